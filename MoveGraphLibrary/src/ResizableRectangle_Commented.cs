using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
  /// <summary>
  /// ResizableRectangle carrying a list of comments that follow it and are saved and restored with
  /// it.
  /// </summary>
  public class ResizableRectangle_Commented: ResizableRectangle
  {
    /// <summary>
    /// Prefix of the registry value names this class writes besides those of ResizableRectangle.
    /// </summary>
    private const string nameMain = "ResizableRectangle_Commented_";

    // Список связанных комментариев
    private List<CommentToRect> m_comments = new List<CommentToRect>();

    // Разные конструкторы
    public ResizableRectangle_Commented(RectangleF rect,
      SizeF sizeMin, SizeF sizeMax, int rad, int half,
      Delegate_Draw drawmethod, Delegate_NoParams changemethod)
      : base(rect, sizeMin, sizeMax, rad, half, drawmethod, changemethod)
    {
    }

    public ResizableRectangle_Commented(RectangleF rect,
      SizeF sizeMin, SizeF sizeMax, int rad, int half, Delegate_Draw drawmethod)
      : base(rect, sizeMin, sizeMax, rad, half, drawmethod)
    {
    }

    public ResizableRectangle_Commented(RectangleF rect,
      SizeF sizeMin, SizeF sizeMax, Delegate_Draw drawmethod)
      : base(rect, sizeMin, sizeMax, drawmethod)
    {
    }

    public ResizableRectangle_Commented(RectangleF rect, Delegate_Draw drawmethod)
      : base(rect, drawmethod)
    {
    }

    public ResizableRectangle_Commented(RectangleF rect, SizeF sizeMin, SizeF sizeMax,
      Delegate_Draw drawmethod, Delegate_NoParams changemethod)
      : base(rect, sizeMin, sizeMax, drawmethod, changemethod)
    {
    }

    public ResizableRectangle_Commented(RectangleF rect,
      Delegate_Draw drawmethod, Delegate_NoParams changemethod)
      : base(rect, drawmethod, changemethod)
    {
    }

    private ResizableRectangle_Commented(ResizableRectangle rr)
      : base(rr)
    {
    }

    public override void Draw(Graphics grfx)
    {
      // Сначала прямоугольник
      base.Draw(grfx);

      // А потом связанные комментарии в обратном порядке
      for (int i = m_comments.Count - 1; i >= 0; i--)
      {
        // Going from the end to the start paints comment 0 last, so it lies over the others. The
        // rectangle is always painted before any comment.
        m_comments[i].Draw(grfx);
      }
    }

    public override RectangleF RectAround
    {
      get
      {
        RectangleF rectF = Rectangle;
        foreach (CommentToRect comment in m_comments)
        {
          // With no comments the result is just the main rectangle.
          rectF = RectangleF.Union(rectF, comment.RectAround);
        }

        return rectF;
      }
    }

    // Сам список комментариев
    public List<CommentToRect> Comments
    {
      get { return m_comments; }
    }

    /// <summary>
    /// The comment gets the current rectangle and ID.
    /// </summary>
    public void AddComment(CommentToRect comment)
    {
      // Прямоугольник для работы
      comment.ParentRect = Rectangle;

      // Всегда нужен родительский ID
      comment.ParentID = ID;

      // Только добавляет в конец
      m_comments.Add(comment);
    }

    public void AddComment(Form frm, double xcoef, double ycoef, string txt)
    {
      // Создаем новый и добавляем в конец списка
      CommentToRect comment = new CommentToRect(frm, Rectangle, xcoef, ycoef, txt);
      comment.ParentID = ID;
      m_comments.Add(comment);
    }

    public void AddComment(Form frm, PointF pt, string txt)
    {
      // Создаем новый и добавляем в конец списка
      CommentToRect comment = new CommentToRect(frm, Rectangle, pt, txt);
      comment.ParentID = ID;
      m_comments.Add(comment);
    }

    public void InsertComment(int iPos, CommentToRect comment)
    {
      // Границы допустимости
      iPos = Math.Min(Math.Max(0, iPos), m_comments.Count);

      // Прямоугольник для работы
      comment.ParentRect = Rectangle;

      // Всегда нужен родительский ID
      comment.ParentID = ID;

      // iPos was clamped to 0..Count, so -3 becomes 0 and 99 with two comments becomes 2.
      m_comments.Insert(iPos, comment);
    }

    // Данный шрифт для всех комментариев
    public Font SameFontAllComments
    {
      set
      {
        // Only comments already in the list get the font.
        foreach (CommentToRect comment in m_comments)
        {
          comment.Font = value;
        }
      }
    }

    // Помещаем в объект движения по позиции
    public void IntoMover(Mover mover, int iPos)
    {
      // A hidden rectangle inserts nothing, not even its comments. An iPos equal to mover.Count
      // appends.
      if (this.Visible)
      {
        // Ошибка - границы превышены
        if (iPos < 0 || mover.Count < iPos)
          return;

        // Сначала помещаем себя
        mover.Insert(iPos, this);

        // А потом все комментарии
        for (int i = m_comments.Count - 1; i >= 0; i--)
        {
          if (m_comments[i].Visible)
          {
            // Inserting each visible comment at the same iPos while going backwards leaves the
            // order comment 0, comment 1, and so on, then the rectangle.
            mover.Insert(iPos, m_comments[i]);
          }
        }
      }
    }

    // Вдруг что изменилось
    protected override void InformRelatedElements()
    {
      base.InformRelatedElements();

      // Комментарии всегда
      foreach (CommentToRect comment in m_comments)
      {
        // Comments get the new rectangle only after the host has been told.
        comment.ParentRect = Rectangle;
      }
    }

    // Работа с Registry
    new public void IntoRegistry(RegistryKey regkey, string strAdd)
    {
      try
      {
        // The rectangle is written by ResizableRectangle; here only the number of comments and
        // the comments themselves. Exceptions are swallowed, so a failure can leave some comments
        // unwritten.
        base.IntoRegistry(regkey, strAdd);
        regkey.SetValue(nameMain + strAdd, m_comments.Count.ToString());

        for (int i = 0; i < m_comments.Count; i++)
        {
          // Each comment's name is built from the same prefix and its index, which FromRegistry
          // rebuilds to find it.
          m_comments[i].IntoRegistry(regkey, nameMain + strAdd + "_cmnt_" + i.ToString());
        }
      }
      catch
      {
      }
    }

    // Восстановление
    public static ResizableRectangle_Commented FromRegistry(Form frm,
      RegistryKey regkey, string strAdd, Delegate_Draw drawmethod, Delegate_NoParams changemethod)
    {
      try
      {
        ResizableRectangle rr = ResizableRectangle.FromRegistry(regkey, strAdd, drawmethod, changemethod);
        object count = regkey.GetValue(nameMain + strAdd);
        if (rr != null && count != null)
        {
          // Создали
          ResizableRectangle_Commented result = new ResizableRectangle_Commented(rr);
          int iNum = Convert.ToInt32(count);
          RectangleF rectF = result.Rectangle;

          // Связанные комментарии
          for (int i = 0; i < iNum; i++)
          {
            CommentToRect comment = CommentToRect.FromRegistry(frm, rectF,
              regkey, nameMain + strAdd + "_cmnt_" + i.ToString());

            // Если все ОК, добавляем комментарий
            if (comment != null)
            {
              // A comment that fails to load is skipped, so the restored list can be shorter
              // than the stored count.
              result.AddComment(comment);
            }
          }

          // Результат работы
          return result;
        }

        // Очевидно что-то не так
        return null;
      }
      catch
      {
        return null;
      }
    }

    // Сохранение
    new public void IntoFile(BinaryWriter bw)
    {
      try
      {
        // Field order must match the reads in FromFile exactly.
        base.IntoFile(bw);
        int iNum = m_comments.Count;
        bw.Write(iNum);
        for (int i = 0; i < iNum; i++)
        {
          m_comments[i].IntoFile(bw);
        }
      }
      catch
      {
      }
    }

    // Восстановление
    public static ResizableRectangle_Commented FromFile(Form frm, BinaryReader br,
      Delegate_Draw drawmethod, Delegate_NoParams changemethod)
    {
      try
      {
        ResizableRectangle rr = ResizableRectangle.FromFile(br, drawmethod, changemethod);
        if (rr != null)
        {
          // Создали
          ResizableRectangle_Commented result = new ResizableRectangle_Commented(rr);
          int iNum = br.ReadInt32();
          RectangleF rectF = result.Rectangle;

          // Связанные комментарии
          for (int i = 0; i < iNum; i++)
          {
            CommentToRect comment = CommentToRect.FromFile(frm, rectF, br);

            // Если все ОК, добавляем комментарий
            if (comment != null)
            {
              result.AddComment(comment);
            }
          }

          // Результат работы
          return result;
        }

        // Что-то непонятное
        return null;
      }
      catch
      {
        // After an error the stream is left wherever reading stopped.
        return null;
      }
    }
  }
}

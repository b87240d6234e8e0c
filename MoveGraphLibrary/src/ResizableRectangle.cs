using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
  /// <summary>
  /// Rectangle that can be moved and resized within fixed limits. Its contents are painted by the
  /// draw delegate, and the change delegate runs after every move or resize. The last node of the
  /// cover is the whole area.
  /// </summary>
  public class ResizableRectangle: GraphicalObject
  {
    /// <summary>
    /// Prefix of every registry value name this class writes.
    /// </summary>
    private const string nameMain = "ResizableRectangle_";

    // Основной прямоугольник
    private RectangleF rc;

    // Разрешения для изменения размеров
    private Resizing resize;

    // Границы возможного изменения размеров
    private float wMin, wMax, hMin, hMax;

    // Угловая округлость и полоса для управления
    private int m_radius, m_halfstrip;

    // Делегаты рисования и извещения об изменениях
    private Delegate_Draw m_draw;
    private Delegate_NoParams m_change;

    // Версия выходных данных
    private int m_version = 701;

    // Дополнительные внутренние переменные
    private float minSide = 10.0F;
    private Cursor cursorArea = Cursors.SizeAll;

    // Разные конструкторы
    public ResizableRectangle(RectangleF rect,
      SizeF sizeMin, SizeF sizeMax, int rad, int half,
      Delegate_Draw drawmethod, Delegate_NoParams changemethod)
    {
      // Корректируем границы
      wMin = Math.Max(sizeMin.Width, minSide);
      // Minima are raised to at least minSide and each maximum to at least its minimum. For
      // example, sizeMin 5x5 with sizeMax 4x200 gives width 10..10 and height 10..200. The
      // rectangle is then clamped into these limits, keeping its corner.
      hMin = Math.Max(sizeMin.Height, minSide);
      wMax = Math.Max(wMin, Math.Max(sizeMax.Width, minSide));
      hMax = Math.Max(hMin, Math.Max(sizeMax.Height, minSide));

      // Корректируем прямоугольник
      rc = new RectangleF(rect.X, rect.Y,
        Math.Min(Math.Max(wMin, rect.Width), wMax),
        Math.Min(Math.Max(hMin, rect.Height), hMax));

      // Разрешения на изменения
      RectRange rr = new RectRange(wMin, wMax, hMin, hMax);
      resize = rr.Resizing;

      // Все остальное
      m_radius = Math.Abs(rad);
      m_halfstrip = Math.Abs(half);
      m_draw = drawmethod;
      m_change = changemethod;
    }

    public ResizableRectangle(RectangleF rect,
      SizeF sizeMin, SizeF sizeMax, int rad, int half, Delegate_Draw drawmethod)
      : this(rect, sizeMin, sizeMax, rad, half, drawmethod, null)
    {
    }

    public ResizableRectangle(RectangleF rect,
      SizeF sizeMin, SizeF sizeMax, Delegate_Draw drawmethod)
      : this(rect, sizeMin, sizeMax, 6, 3, drawmethod)
    {
    }

    /// <summary>
    /// Minimum and maximum are both the given size, so the size is fixed, raised to 10 on a side
    /// that is smaller.
    /// </summary>
    public ResizableRectangle(RectangleF rect, Delegate_Draw drawmethod)
      : this(rect, new SizeF(rect.Width, rect.Height), new SizeF(rect.Width, rect.Height),
           6, 3, drawmethod)
    {
    }

    public ResizableRectangle(RectangleF rect, SizeF sizeMin, SizeF sizeMax,
      Delegate_Draw drawmethod, Delegate_NoParams changemethod)
      : this(rect, sizeMin, sizeMax, 6, 3, drawmethod, changemethod)
    {
    }

    public ResizableRectangle(RectangleF rect,
      Delegate_Draw drawmethod, Delegate_NoParams changemethod)
      : this(rect, drawmethod)
    {
      // The chained constructor leaves the change delegate null, so it is set here.
      m_change = changemethod;
    }

    /// <summary>
    /// Same rectangle, limits, node sizes, delegates, ID and ParentID as src: for the derived
    /// classes that restore themselves from a ResizableRectangle record.
    /// </summary>
    protected ResizableRectangle(ResizableRectangle src)
      : this(src.rc, new SizeF(src.wMin, src.hMin), new SizeF(src.wMax, src.hMax),
           src.m_radius, src.m_halfstrip, src.m_draw, src.m_change)
    {
      ID = src.ID;
      ParentID = src.ParentID;
    }

    public Delegate_Draw DrawMethod
    {
      set { m_draw = value; }
    }

    public Delegate_NoParams ChangeMethod
    {
      get { return m_change; }
      set { m_change = value; }
    }

    public virtual void Draw(Graphics grfx)
    {
      m_draw(grfx);
    }

    // Основная область
    public RectangleF Rectangle
    {
      get { return rc; }
    }

    public float Left { get { return rc.Left; } }
    public float Right { get { return rc.Right; } }
    public float Top { get { return rc.Top; } }
    public float Bottom { get { return rc.Bottom; } }

    public virtual RectangleF RectAround
    {
      get { return rc; }
    }

    // Положение (основное движение выполняется функцией Move)
    public PointF Location
    {
      get { return RectAround.Location; }
      set
      {
        PointF ptInt = RectAround.Location;
        // The target is the top left of RectAround, comments included, not of Rectangle. Offsets
        // become whole pixels, so moving from 10.4 to 20 gives dx 10.
        int dx = Convert.ToInt32(value.X - ptInt.X);
        int dy = Convert.ToInt32(value.Y - ptInt.Y);
        Move(dx, dy);
      }
    }

    // Радиус
    public int Radius
    {
      get { return m_radius; }
      set
      {
        // A negative value is stored as its absolute value, and the cover is rebuilt to follow it.
        m_radius = Math.Abs(value);

        // Переделываем область
        this.DefineCover();
      }
    }

    // Полоса
    public int HalfStrip
    {
      get { return m_halfstrip; }
      set
      {
        m_halfstrip = Math.Abs(value);

        // Переделываем область
        this.DefineCover();
      }
    }

    public Resizing Resizing
    {
      get { return resize; }
    }

    // Курсор в основной области
    public Cursor AreaCursor
    {
      // Takes effect only when DefineCover next rebuilds the cover.
      set { cursorArea = value; }
    }

    // Переопределяем
    public override void DefineCover()
    {
      // The last node of the cover is the area node and gets cursorArea.
      this.cover = new Cover(rc, resize, m_radius, m_halfstrip);

      // В зоне последнего - только движение
      this.cover[this.cover.NodesCount - 1].Cursor = cursorArea;
    }

    // Переопределяем
    public override void Move(int dx, int dy)
    {
      rc.X += dx;
      rc.Y += dy;

      // Нужна коррекция координат у связанных элементов
      InformRelatedElements();
    }

    // Вдруг что изменилось
    protected virtual void InformRelatedElements()
    {
      // Если затрагиваем клиента
      if (m_change != null)
      {
        m_change();
      }
    }

    // Подвижное изменение - перекрывает основной метод
    public override bool MoveNode(int iNode, int dx, int dy, Point ptM, MouseButtons catcher)
    {
      // The change delegate runs inside each border move and once more afterwards, so one corner
      // step can call it three times. Buttons other than the left one change nothing.
      bool fChange = false;
      if (catcher == MouseButtons.Left)
      {
        // Node numbers must match the Cover built in DefineCover. For NS and WE, 0 and 1 are the
        // two borders and 2 is the whole area. For Any, 0 to 3 are the corners, 4 to 7 the sides
        // and 8 the area.
        switch (resize)
        {
          default:
            break;

          case Resizing.None:
            Move(dx, dy);
            break;

          case Resizing.NS:
            if (iNode == 2)
            {
              // Вся область
              Move(dx, dy);
            }
            else if (iNode == 0)
            {
              // Сдвиг верхней границы
              float h = rc.Height - dy;
              // A step that would take the height outside hMin..hMax is refused whole, not
              // clamped, so a fast drag can stop short of the limit. With hMin 10 and height 14,
              // dy 5 gives 9 and the border stays where it was.
              if (hMin <= h && h <= hMax)
              {
                this.MoveBorder_Top(dy);
                fChange = true;
              }
            }
            else if (iNode == 1)
            {
              // Сдвиг нижней границы
              float h = rc.Height + dy;
              if (hMin <= h && h <= hMax)
              {
                this.MoveBorder_Bottom(dy);
                fChange = true;
              }
            }

            break;

          case Resizing.WE:
            if (iNode == 2)
            {
              // Вся область
              Move(dx, dy);
            }
            else if (iNode == 0)
            {
              // Сдвиг левой границы
              float w = rc.Width - dx;
              if (wMin <= w && w <= wMax)
              {
                this.MoveBorder_Left(dx);
                fChange = true;
              }
            }
            else if (iNode == 1)
            {
              // Сдвиг правой границы
              float w = rc.Width + dx;
              if (wMin <= w && w <= wMax)
              {
                this.MoveBorder_Right(dx);
                fChange = true;
              }
            }

            break;

          case Resizing.Any:
            // Не границы
            if (iNode == 8)
            {
              // Только область
              Move(dx, dy);
            }
            else if (iNode == 0)
            {
              // Левый верхний угол - две границы - X и Y
              float h = rc.Height - dy;
              // Each axis is checked on its own, so a corner drag can move one border while the
              // other is refused.
              if (hMin <= h && h <= hMax)
              {
                this.MoveBorder_Top(dy);
                fChange = true;
              }

              float w = rc.Width - dx;
              if (wMin <= w && w <= wMax)
              {
                this.MoveBorder_Left(dx);
                fChange = true;
              }
            }
            else if (iNode == 1)
            {
              // Правый верхний угол - две границы - X и Y
              float h = rc.Height - dy;
              if (hMin <= h && h <= hMax)
              {
                this.MoveBorder_Top(dy);
                fChange = true;
              }

              float w = rc.Width + dx;
              if (wMin <= w && w <= wMax)
              {
                this.MoveBorder_Right(dx);
                fChange = true;
              }
            }
            else if (iNode == 2)
            {
              // Правый нижний угол - две границы - X и Y
              float w = rc.Width + dx;
              if (wMin <= w && w <= wMax)
              {
                this.MoveBorder_Right(dx);
                fChange = true;
              }

              float h = rc.Height + dy;
              if (hMin <= h && h <= hMax)
              {
                this.MoveBorder_Bottom(dy);
                fChange = true;
              }
            }
            else if (iNode == 3)
            {
              // Левый нижний угол - две границы - X и Y
              float h = rc.Height + dy;
              if (hMin <= h && h <= hMax)
              {
                this.MoveBorder_Bottom(dy);
                fChange = true;
              }

              float w = rc.Width - dx;
              if (wMin <= w && w <= wMax)
              {
                this.MoveBorder_Left(dx);
                fChange = true;
              }
            }
            else if (iNode == 4)
            {
              // Левая граница
              float w = rc.Width - dx;
              if (wMin <= w && w <= wMax)
              {
                this.MoveBorder_Left(dx);
                fChange = true;
              }
            }
            else if (iNode == 5)
            {
              // Правая граница
              float w = rc.Width + dx;
              if (wMin <= w && w <= wMax)
              {
                this.MoveBorder_Right(dx);
                fChange = true;
              }
            }
            else if (iNode == 6)
            {
              // Верхняя граница
              float h = rc.Height - dy;
              if (hMin <= h && h <= hMax)
              {
                this.MoveBorder_Top(dy);
                fChange = true;
              }
            }
            else if (iNode == 7)
            {
              // Нижняя граница
              float h = rc.Height + dy;
              if (hMin <= h && h <= hMax)
              {
                this.MoveBorder_Bottom(dy);
                fChange = true;
              }
            }
            break;
        }
      }

      // При изменении размеров
      if (fChange)
      {
        // Нужна коррекция координат у связанных элементов
        InformRelatedElements();
      }

      // A pure move returns false, even though Move has already informed the host and the
      // comments. True means only that a border moved.
      return fChange;
    }

    // Движения границ
    private void MoveBorder_Top(int dy)
    {
      // Y and Height change together so the bottom edge stays put.
      rc.Y += dy;
      rc.Height -= dy;

      // Вдруг надо
      if (m_change != null)
      {
        m_change();
      }
    }

    private void MoveBorder_Bottom(int dy)
    {
      rc.Height += dy;

      // Вдруг надо
      if (m_change != null)
      {
        m_change();
      }
    }

    private void MoveBorder_Left(int dx)
    {
      // X and Width change together so the right edge stays put.
      rc.X += dx;
      rc.Width -= dx;

      // Вдруг надо
      if (m_change != null)
      {
        m_change();
      }
    }

    private void MoveBorder_Right(int dx)
    {
      rc.Width += dx;

      // Вдруг надо
      if (m_change != null)
      {
        m_change();
      }
    }
    // Работа с Registry
    public void IntoRegistry(RegistryKey regkey, string strAdd)
    {
      try
      {
        // Entry order must match the indexes read in FromRegistry.
        regkey.SetValue(nameMain + strAdd, new string[13] { m_version.ToString(), 
          rc.Left.ToString(), rc.Top.ToString(), rc.Width.ToString(), rc.Height.ToString(),
          wMin.ToString(), hMin.ToString(), wMax.ToString(), hMax.ToString(),
          m_radius.ToString(), m_halfstrip.ToString(), ID.ToString(), ParentID.ToString() },
          RegistryValueKind.MultiString);
      }
      catch
      {
      }
    }

    // Восстановление
    public static ResizableRectangle FromRegistry(RegistryKey regkey, string strAdd,
      Delegate_Draw drawmethod, Delegate_NoParams changemethod)
    {
      try
      {
        // Если null - "это конец"
        string[] strs = (string[])regkey.GetValue(nameMain + strAdd);
        // The literal 701 must stay equal to m_version, which IntoRegistry writes first. The 13
        // entries are the version, rectangle (1-4), minimum size (5-6), maximum size (7-8),
        // radius, half strip, ID and ParentID.
        if (strs != null && strs.Length == 13 && Convert.ToInt32(strs[0]) == 701)
        {
          ResizableRectangle result = new ResizableRectangle(
            Auxi_Convert.ToRectangleF(strs, 1), Auxi_Convert.ToSizeF(strs, 5),
            Auxi_Convert.ToSizeF(strs, 7), Convert.ToInt32(strs[9]), Convert.ToInt32(strs[10]),
            drawmethod, changemethod);
          result.ID = Convert.ToInt64(strs[11]);
          result.ParentID = Convert.ToInt64(strs[12]);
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
    public void IntoFile(BinaryWriter bw)
    {
      try
      {
        // Field order must match the reads in FromFile exactly.
        bw.Write(m_version);
        Auxi_IO.Write_RectangleF(bw, rc);
        bw.Write(wMin);
        bw.Write(hMin);
        bw.Write(wMax);
        bw.Write(hMax);
        bw.Write(m_radius);
        bw.Write(m_halfstrip);
        bw.Write(ID);
        bw.Write(ParentID);
      }
      catch
      {
      }
    }

    // Восстановление
    public static ResizableRectangle FromFile(BinaryReader br,
      Delegate_Draw drawmethod, Delegate_NoParams changemethod)
    {
      try
      {
        // Номер версии
        int iVersion = br.ReadInt32();
        if (iVersion == 701)
        {
          ResizableRectangle result = new ResizableRectangle(
            Auxi_IO.Read_RectangleF(br), Auxi_IO.Read_SizeF(br), Auxi_IO.Read_SizeF(br),
            br.ReadInt32(), br.ReadInt32(), drawmethod, changemethod);
          result.ID = br.ReadInt64();
          result.ParentID = br.ReadInt64();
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

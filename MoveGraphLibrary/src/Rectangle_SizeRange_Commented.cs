using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

namespace MoveGraphLibrary
{
  /// <summary>
  /// ResizableRectangle whose sizes are kept inside a RectRange, with an optional comment that
  /// follows every move and resize. The contents are painted by the draw delegate, which usually
  /// reads MainElementArea.
  /// </summary>
  public class Rectangle_SizeRange_Commented: ResizableRectangle
  {
    private const string nameMain = "Rectangle_SizeRange_Commented_";

    private Form m_form;
    private Mover m_supervisor;
    private Comment_ToRectangle m_cmnt = null;

    public Rectangle_SizeRange_Commented(Form frm, Mover mvr, RectangleF rect, RectRange range, Delegate_Draw drawmethod)
      : base(rect, new SizeF(range.MinWidth, range.MinHeight), new SizeF(range.MaxWidth, range.MaxHeight), drawmethod)
    {
      m_form = frm;
      m_supervisor = mvr;
    }

    /// <summary>
    /// The comment is placed on the given side of the rectangle, space away from it.
    /// </summary>
    public Rectangle_SizeRange_Commented(Form frm, Mover mvr, RectangleF rect, RectRange range, Delegate_Draw drawmethod,
      Side side, SideAlignment alignment, float space, string txt, Font fnt, double angleDeg, Color clr)
      : this(frm, mvr, rect, range, drawmethod)
    {
      PointF pt;
      TextBasis basis;
      Auxi_Convert.SideAlignmentIntoPointBase(Rectangle, side, alignment, space, out pt, out basis);
      m_cmnt = new Comment_ToRectangle(frm, mvr, Rectangle, pt, basis, txt, fnt, angleDeg, clr);
      m_cmnt.ParentID = ID;
    }

    private Rectangle_SizeRange_Commented(Form frm, Mover mvr, ResizableRectangle rr)
      : base(rr)
    {
      m_form = frm;
      m_supervisor = mvr;
    }

    // Комментарий (может отсутствовать)
    public Comment_ToRectangle Comment
    {
      get { return m_cmnt; }
    }

    // Основная область
    public RectangleF MainElementArea
    {
      get { return Rectangle; }
    }

    public override RectangleF RectAround
    {
      get
      {
        if (m_cmnt != null && m_cmnt.Visible)
          return RectangleF.Union(Rectangle, m_cmnt.RectAround);
        return Rectangle;
      }
    }

    public override void Draw(Graphics grfx)
    {
      if (Visible)
      {
        base.Draw(grfx);
        if (m_cmnt != null)
          m_cmnt.Draw(grfx);
      }
    }

    /// <summary>
    /// MoveNode works from the mouse shifts alone, so a press has nothing to prepare; both forms
    /// are kept for the callers.
    /// </summary>
    public void Press(Point ptMouse, MouseButtons catcher, int iNode)
    {
    }

    public void Press(Point ptMouse, int iNode)
    {
    }

    /// <summary>
    /// The comment goes at the same position, so it is caught before the rectangle.
    /// </summary>
    public void IntoMover(Mover mv, int iPos)
    {
      if (Visible)
      {
        iPos = Math.Min(Math.Max(0, iPos), mv.Count);
        mv.Insert(iPos, this);
        if (m_cmnt != null && m_cmnt.Visible)
          mv.Insert(iPos, m_cmnt);
      }
    }

    protected override void InformRelatedElements()
    {
      base.InformRelatedElements();
      if (m_cmnt != null)
        m_cmnt.ParentRect = Rectangle;
    }

    // Работа с Registry: the rectangle as a ResizableRectangle record, the comment as a Comment_Adh
    // record, both under this class's prefix.
    new public void IntoRegistry(RegistryKey regkey, string strAdd)
    {
      base.IntoRegistry(regkey, nameMain + strAdd);
      if (m_cmnt != null)
        m_cmnt.IntoRegistry(regkey, nameMain + strAdd);
    }

    /// <summary>
    /// Null when the rectangle cannot be read; a comment that cannot be read is left out.
    /// </summary>
    public static Rectangle_SizeRange_Commented FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd,
      Delegate_Draw drawmethod)
    {
      ResizableRectangle rr = ResizableRectangle.FromRegistry(regkey, nameMain + strAdd, drawmethod, null);
      if (rr == null || frm == null || mvr == null)
        return null;
      Rectangle_SizeRange_Commented result = new Rectangle_SizeRange_Commented(frm, mvr, rr);
      result.m_cmnt = Comment_ToRectangle.FromRegistry(frm, mvr, result.Rectangle, regkey, nameMain + strAdd);
      if (result.m_cmnt != null)
        result.m_cmnt.ParentID = result.ID;
      return result;
    }
  }
}

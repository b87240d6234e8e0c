using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Corner handles that keep the corners inside an area of limit and can be switched off by
    /// Resizable. The form and mover are taken for the same signature as the other _Uni elements.
    /// </summary>
    public class RectCorners_Uni : RectCorners
    {
        private RectangleF m_rcLimit;
        private bool m_bResizable = true;

        public RectCorners_Uni(Form frm, Mover mvr, RectangleF rc, Delegate_Rect onChanged, RectangleF rcLimit)
            : base(rc, onChanged)
        {
            AreaOfLimit = rcLimit;
        }

        public RectangleF AreaOfLimit
        {
            get { return m_rcLimit; }
            set { Auxi_Geometry.LimitationByRectangle(value, out m_rcLimit); }
        }

        public bool Resizable
        {
            get { return m_bResizable; }
            set { m_bResizable = value; DefineCover(); }
        }

        protected override bool CanResize { get { return Movable && m_bResizable; } }

        protected override PointF LimitedPoint(Point pt)
        {
            if (m_rcLimit.IsEmpty) return pt;
            return new PointF(Math.Min(Math.Max(pt.X, m_rcLimit.Left), m_rcLimit.Right),
                              Math.Min(Math.Max(pt.Y, m_rcLimit.Top), m_rcLimit.Bottom));
        }
    }
}

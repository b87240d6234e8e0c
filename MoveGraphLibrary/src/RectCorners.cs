using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Four resize handles at the corners of a rectangle (a plotting area). A corner is dragged,
    /// the opposite corner stays, and the new rectangle goes to the owner through the delegate.
    /// </summary>
    public class RectCorners : GraphicalObject
    {
        protected RectangleF m_rect;
        protected Delegate_Rect m_onChanged;
        protected const int minSize = 16;
        protected const float radius = 5;

        public RectCorners(RectangleF rc, Delegate_Rect onChanged)
        {
            m_rect = rc;
            m_onChanged = onChanged;
        }

        /// <summary>Only the owner sets the rectangle (after its own move); the delegate is not called.</summary>
        public RectangleF Rectangle
        {
            get { return m_rect; }
            set { m_rect = value; DefineCover(); }
        }

        /// <summary>Corners in the order top-left, top-right, bottom-right, bottom-left.</summary>
        public PointF[] Corners
        {
            get { return Auxi_Geometry.Rectangle_Corners(m_rect); }
        }

        protected virtual bool CanResize { get { return Movable; } }

        public override bool ShowCover { get { return false; } }

        public override void DefineCover()
        {
            PointF[] pts = Corners;
            CoverNode[] nodes = new CoverNode[4];
            for (int i = 0; i < 4; i++)
            {
                nodes[i] = new CoverNode(i, pts[i], radius, (i % 2 == 0) ? Cursors.SizeNWSE : Cursors.SizeNESW);
            }
            cover = new Cover(nodes);
            if (!CanResize) cover.SetBehaviour(Behaviour.Frozen);
        }

        /// <summary>The corners move only with their owner, who sets Rectangle.</summary>
        public override void Move(int dx, int dy) { }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left || !CanResize) return false;
            PointF pt = LimitedPoint(ptMouse);
            float l = m_rect.Left, t = m_rect.Top, r = m_rect.Right, b = m_rect.Bottom;
            if (iNode == 0 || iNode == 3) l = Math.Min(pt.X, r - minSize);
            else r = Math.Max(pt.X, l + minSize);
            if (iNode == 0 || iNode == 1) t = Math.Min(pt.Y, b - minSize);
            else b = Math.Max(pt.Y, t + minSize);
            m_rect = RectangleF.FromLTRB(l, t, r, b);
            DefineCover();
            m_onChanged?.Invoke(m_rect);
            return true;
        }

        protected virtual PointF LimitedPoint(Point pt) { return pt; }
    }
}

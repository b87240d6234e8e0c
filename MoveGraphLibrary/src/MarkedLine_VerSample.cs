using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A vertical sample of a MarkedLine in slot Order of Count equal slots across Area. It is
    /// dragged sideways inside the area; the caller reads Xcoor to find the new order.
    /// </summary>
    public class MarkedLine_VerSample : GraphicalObject
    {
        private RectangleF m_area;
        private int m_order, m_count;
        private float m_x;
        private MarkedLine m_line;

        public MarkedLine_VerSample(RectangleF area, int order, int count, MarkedLine line)
        {
            m_area = area;
            m_line = line;
            OrderAndLines(order, count);
        }

        /// <summary>The sample goes back to its slot in the new area.</summary>
        public RectangleF Area
        {
            get { return m_area; }
            set { m_area = value; PlaceInSlot(); }
        }

        public int Order
        {
            get { return m_order; }
            set { m_order = value; PlaceInSlot(); }
        }

        public void OrderAndLines(int order, int count)
        {
            m_count = Math.Max(1, count);
            m_order = Math.Min(Math.Max(0, order), m_count - 1);
            PlaceInSlot();
        }

        private void PlaceInSlot()
        {
            m_x = m_area.Left + (m_order + 0.5f) * m_area.Width / m_count;
            DefineCover();
        }

        public float Xcoor { get { return m_x; } }
        public PointF Center { get { return new PointF(m_x, m_area.Top + m_area.Height / 2); } }
        public MarkedLine MarkedLine { get { return m_line; } }

        private float Top { get { return m_area.Top + 4; } }
        private float Bottom { get { return m_area.Bottom - 4; } }

        public void Draw(Graphics grfx)
        {
            if (m_line.Type != MarkedLineType.Markers)
                grfx.DrawLine(m_line.Pen, m_x, Top, m_x, Bottom);
            if (m_line.Type != MarkedLineType.PureLine)
            {
                // Markers at a quarter, half and three quarters of the height.
                for (int i = 1; i <= 3; i++)
                    m_line.Marker.Draw(grfx, new PointF(m_x, Top + i * (Bottom - Top) / 4));
            }
        }

        public override void DefineCover()
        {
            float half = Math.Max(4, Math.Max(m_line.Pen.Width, 2 * m_line.MarkerHalfSize) / 2);
            cover = new Cover(new CoverNode(0, new PointF(m_x, Top), new PointF(m_x, Bottom), half, Cursors.SizeWE));
        }

        public override void Move(int dx, int dy)
        {
            m_x = Math.Min(Math.Max(m_area.Left, m_x + dx), m_area.Right);
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left) return false;
            m_x = Math.Min(Math.Max(m_area.Left, ptMouse.X), m_area.Right);
            DefineCover();
            return true;
        }
    }
}

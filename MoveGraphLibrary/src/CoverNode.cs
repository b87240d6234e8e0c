using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// One sensitive area of a cover: a circle, a strip (segment widened by a half-width) or a polygon
    /// (a rectangle counts as a polygon). The number becomes Mover.CaughtNode when the node is pressed.
    /// </summary>
    public class CoverNode
    {
        private int m_number;
        private NodeShape m_shape = NodeShape.Polygon;
        private Behaviour m_behaviour = Behaviour.Moveable;
        private Cursor m_cursor = Cursors.SizeAll;
        private bool m_clearance = false;
        private bool m_bEmpty = false;

        private PointF m_center;            // circle
        private float m_radius;
        private PointF m_ptA, m_ptB;        // strip
        private float m_halfWidth;
        private PointF[] m_poly;            // polygon, or the corners of a strip
        private RectangleF m_rect;          // rectangle given as such
        private bool m_bRect = false;

        private const float defaultRadius = 6;
        private const float defaultHalfWidth = 3;

        /// <summary>Empty node: keeps its slot in the array but never catches.</summary>
        public CoverNode(int iNode)
        {
            m_number = iNode;
            m_bEmpty = true;
            m_poly = new PointF[0];
        }

        /// <summary>Circle of the default radius.</summary>
        public CoverNode(int iNode, PointF ptC) : this(iNode, ptC, defaultRadius) { }

        /// <summary>Circle; radius 0 never catches.</summary>
        public CoverNode(int iNode, PointF ptC, double radius)
        {
            m_number = iNode;
            m_shape = NodeShape.Circle;
            m_center = ptC;
            m_radius = (float)Math.Max(0, radius);
        }

        /// <summary>Circle with a cursor.</summary>
        public CoverNode(int iNode, PointF ptC, double radius, Cursor cursor) : this(iNode, ptC, radius)
        {
            m_cursor = cursor;
        }

        /// <summary>Circle with a behaviour.</summary>
        public CoverNode(int iNode, PointF ptC, double radius, Behaviour behaviour) : this(iNode, ptC, radius)
        {
            m_behaviour = behaviour;
        }

        /// <summary>Strip of the default half-width.</summary>
        public CoverNode(int iNode, PointF ptA, PointF ptB) : this(iNode, ptA, ptB, defaultHalfWidth) { }

        /// <summary>Strip: segment AB widened by halfWidth on each side; half-width 0 never catches.</summary>
        public CoverNode(int iNode, PointF ptA, PointF ptB, float halfWidth)
        {
            m_number = iNode;
            m_shape = NodeShape.Strip;
            m_ptA = ptA;
            m_ptB = ptB;
            m_halfWidth = Math.Max(0, halfWidth);
            m_poly = (m_halfWidth > 0 && ptA != ptB) ? Auxi_Geometry.CornersOfStrip(ptA, ptB, m_halfWidth) : new PointF[0];
        }

        /// <summary>Strip with a cursor.</summary>
        public CoverNode(int iNode, PointF ptA, PointF ptB, float halfWidth, Cursor cursor) : this(iNode, ptA, ptB, halfWidth)
        {
            m_cursor = cursor;
        }

        /// <summary>Polygon (convex).</summary>
        public CoverNode(int iNode, PointF[] polygon)
        {
            m_number = iNode;
            m_shape = NodeShape.Polygon;
            m_poly = (polygon == null) ? new PointF[0] : (PointF[])polygon.Clone();
        }

        /// <summary>Polygon with a cursor.</summary>
        public CoverNode(int iNode, PointF[] polygon, Cursor cursor) : this(iNode, polygon)
        {
            m_cursor = cursor;
        }

        /// <summary>Polygon with a behaviour.</summary>
        public CoverNode(int iNode, PointF[] polygon, Behaviour behaviour) : this(iNode, polygon)
        {
            m_behaviour = behaviour;
        }

        /// <summary>Rectangle (a polygon node).</summary>
        public CoverNode(int iNode, RectangleF rc) : this(iNode, Auxi_Geometry.Rectangle_Corners(rc))
        {
            m_rect = rc;
            m_bRect = true;
        }

        /// <summary>Rectangle with a cursor.</summary>
        public CoverNode(int iNode, RectangleF rc, Cursor cursor) : this(iNode, rc)
        {
            m_cursor = cursor;
        }

        /// <summary>Rectangle with a behaviour and a cursor.</summary>
        public CoverNode(int iNode, RectangleF rc, Behaviour behaviour, Cursor cursor) : this(iNode, rc)
        {
            m_behaviour = behaviour;
            m_cursor = cursor;
        }

        /// <summary>Node number (Mover.CaughtNode).</summary>
        public int Number { get { return m_number; } }

        /// <summary>Shape of the node.</summary>
        public NodeShape Shape { get { return m_shape; } }

        /// <summary>Behaviour of the node (Moveable by default).</summary>
        public Behaviour Behaviour { get { return m_behaviour; } }

        /// <summary>Cursor shown over the node (SizeAll by default).</summary>
        public Cursor Cursor
        {
            get { return m_cursor; }
            set { m_cursor = value; }
        }

        /// <summary>Sets behaviour and cursor together.</summary>
        public void SetBehaviourCursor(Behaviour behaviour, Cursor cursor)
        {
            m_behaviour = behaviour;
            m_cursor = cursor;
        }

        internal void SetBehaviour(Behaviour behaviour) { m_behaviour = behaviour; }

        /// <summary>Cleared nodes are filled when the cover is drawn.</summary>
        internal bool Clearance
        {
            get { return m_clearance; }
            set { m_clearance = value; }
        }

        /// <summary>True for a node that never catches.</summary>
        internal bool IsEmpty
        {
            get
            {
                switch (m_shape)
                {
                    case NodeShape.Circle: return m_radius <= 0;
                    case NodeShape.Strip: return m_halfWidth <= 0;
                    default: return m_bEmpty || (m_bRect ? (m_rect.Width <= 0 || m_rect.Height <= 0) : m_poly.Length < 3);
                }
            }
        }

        /// <summary>Is the point inside the node.</summary>
        public bool Contains(Point pt)
        {
            if (IsEmpty)
                return false;
            switch (m_shape)
            {
                case NodeShape.Circle:
                    return Auxi_Geometry.Distance(m_center, pt) <= m_radius;
                case NodeShape.Strip:
                    if (m_ptA == m_ptB)
                        return Auxi_Geometry.Distance(m_ptA, pt) <= m_halfWidth;
                    return Auxi_Geometry.Point_InsideConvexPolygon(pt, m_poly);
                default:
                    return m_bRect ? m_rect.Contains(pt) : Auxi_Geometry.Point_InsideConvexPolygon(pt, m_poly);
            }
        }

        /// <summary>Rectangle around the node.</summary>
        internal RectangleF Bounds
        {
            get
            {
                if (IsEmpty)
                    return RectangleF.Empty;
                if (m_shape == NodeShape.Circle)
                    return new RectangleF(m_center.X - m_radius, m_center.Y - m_radius, 2 * m_radius, 2 * m_radius);
                if (m_shape == NodeShape.Strip && m_ptA == m_ptB)
                    return new RectangleF(m_ptA.X - m_halfWidth, m_ptA.Y - m_halfWidth, 2 * m_halfWidth, 2 * m_halfWidth);
                if (m_bRect)
                    return m_rect;
                float l = m_poly[0].X, r = l, t = m_poly[0].Y, b = t;
                foreach (PointF p in m_poly)
                {
                    l = Math.Min(l, p.X); r = Math.Max(r, p.X);
                    t = Math.Min(t, p.Y); b = Math.Max(b, p.Y);
                }
                return RectangleF.FromLTRB(l, t, r, b);
            }
        }

        /// <summary>Draws the outline (and, if cleared, a light fill) of the node.</summary>
        internal void Draw(Graphics grfx, Pen pen)
        {
            if (IsEmpty)
                return;
            if (m_shape == NodeShape.Circle || (m_shape == NodeShape.Strip && m_ptA == m_ptB))
            {
                RectangleF rc = Bounds;
                if (m_clearance)
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(60, pen.Color)))
                        grfx.FillEllipse(brush, rc);
                grfx.DrawEllipse(pen, rc.X, rc.Y, rc.Width, rc.Height);
            }
            else
            {
                if (m_clearance)
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(60, pen.Color)))
                        grfx.FillPolygon(brush, m_poly);
                grfx.DrawPolygon(pen, m_poly);
            }
        }
    }
}

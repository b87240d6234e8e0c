using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// The set of nodes by which the Mover catches a GraphicalObject. Nodes are tested in array order;
    /// the first node containing the point decides.
    /// </summary>
    public class Cover
    {
        private CoverNode[] m_nodes;

        /// <summary>Cover of the given nodes.</summary>
        public Cover(CoverNode[] nodes)
        {
            m_nodes = nodes ?? new CoverNode[0];
        }

        /// <summary>Cover of a single node.</summary>
        public Cover(CoverNode node) : this(new CoverNode[] { node }) { }

        /// <summary>
        /// Cover of a rectangle with corner circles of radius 6 and border strips of half-width 3.
        /// </summary>
        public Cover(RectangleF rc, Resizing resize) : this(rc, resize, 6, 3) { }

        /// <summary>
        /// Cover of a rectangle. None: [0] area. NS: [0] top, [1] bottom, [2] area. WE: [0] left,
        /// [1] right, [2] area. Any: [0..3] corners LT, RT, RB, LB (circles of rCorner), [4..7] sides
        /// Left, Right, Top, Bottom (strips of halfStrip), [8] area. The area is always the last node.
        /// </summary>
        public Cover(RectangleF rc, Resizing resize, int rCorner, int halfStrip)
            : this(RectangleNodes(rc, resize, rCorner, halfStrip)) { }

        /// <summary>
        /// Cover of the band frameWidth wide around a control whose last pixel column and row are right
        /// and bottom. Nodes run clockwise: 0 TL, 1 T, 2 TR, 3 R, 4 BR, 5 B, 6 BL, 7 L (corners are
        /// squares of nodeSize), 8 the whole frame, which moves the object (Frozen when !bMovable).
        /// NS keeps the corners and 1, 5; WE keeps the corners and 3, 7; None keeps no resizing node.
        /// </summary>
        public Cover(int left, int right, int top, int bottom, Resizing resize, bool bMovable, int nodeSize, int frameWidth)
            : this(FrameNodes(left, right, top, bottom, resize, bMovable, nodeSize, frameWidth)) { }

        private static CoverNode[] RectangleNodes(RectangleF rc, Resizing resize, int rCorner, int halfStrip)
        {
            PointF[] pts = Auxi_Geometry.Rectangle_Corners(rc);     // LT, RT, RB, LB
            switch (resize)
            {
                case Resizing.NS:
                    return new CoverNode[] {
                        new CoverNode(0, pts[0], pts[1], halfStrip, Cursors.SizeNS),
                        new CoverNode(1, pts[3], pts[2], halfStrip, Cursors.SizeNS),
                        new CoverNode(2, rc) };
                case Resizing.WE:
                    return new CoverNode[] {
                        new CoverNode(0, pts[0], pts[3], halfStrip, Cursors.SizeWE),
                        new CoverNode(1, pts[1], pts[2], halfStrip, Cursors.SizeWE),
                        new CoverNode(2, rc) };
                case Resizing.Any:
                    return new CoverNode[] {
                        new CoverNode(0, pts[0], rCorner, Cursors.SizeNWSE),
                        new CoverNode(1, pts[1], rCorner, Cursors.SizeNESW),
                        new CoverNode(2, pts[2], rCorner, Cursors.SizeNWSE),
                        new CoverNode(3, pts[3], rCorner, Cursors.SizeNESW),
                        new CoverNode(4, pts[0], pts[3], halfStrip, Cursors.SizeWE),
                        new CoverNode(5, pts[1], pts[2], halfStrip, Cursors.SizeWE),
                        new CoverNode(6, pts[0], pts[1], halfStrip, Cursors.SizeNS),
                        new CoverNode(7, pts[3], pts[2], halfStrip, Cursors.SizeNS),
                        new CoverNode(8, rc) };
                default:
                    return new CoverNode[] { new CoverNode(0, rc) };
            }
        }

        private static CoverNode[] FrameNodes(int left, int right, int top, int bottom, Resizing resize, bool bMovable, int nodeSize, int frameWidth)
        {
            int fw = Math.Max(0, frameWidth);
            int ns = Math.Max(nodeSize, fw);
            int L = left - fw, T = top - fw, R = right + 1 + fw, B = bottom + 1 + fw;
            bool bNS = resize == Resizing.Any || resize == Resizing.NS;
            bool bWE = resize == Resizing.Any || resize == Resizing.WE;
            Cursor[] curCorner;
            if (resize == Resizing.Any)
                curCorner = new Cursor[] { Cursors.SizeNWSE, Cursors.SizeNESW, Cursors.SizeNWSE, Cursors.SizeNESW };
            else if (resize == Resizing.NS)
                curCorner = new Cursor[] { Cursors.SizeNS, Cursors.SizeNS, Cursors.SizeNS, Cursors.SizeNS };
            else
                curCorner = new Cursor[] { Cursors.SizeWE, Cursors.SizeWE, Cursors.SizeWE, Cursors.SizeWE };
            bool bCorners = bNS || bWE;

            CoverNode[] nodes = new CoverNode[9];
            nodes[0] = bCorners ? new CoverNode(0, new RectangleF(L, T, ns, ns), curCorner[0]) : new CoverNode(0);
            nodes[1] = bNS ? new CoverNode(1, RectangleF.FromLTRB(L + ns, T, R - ns, top), Cursors.SizeNS) : new CoverNode(1);
            nodes[2] = bCorners ? new CoverNode(2, new RectangleF(R - ns, T, ns, ns), curCorner[1]) : new CoverNode(2);
            nodes[3] = bWE ? new CoverNode(3, RectangleF.FromLTRB(right + 1, T + ns, R, B - ns), Cursors.SizeWE) : new CoverNode(3);
            nodes[4] = bCorners ? new CoverNode(4, new RectangleF(R - ns, B - ns, ns, ns), curCorner[2]) : new CoverNode(4);
            nodes[5] = bNS ? new CoverNode(5, RectangleF.FromLTRB(L + ns, bottom + 1, R - ns, B), Cursors.SizeNS) : new CoverNode(5);
            nodes[6] = bCorners ? new CoverNode(6, new RectangleF(L, B - ns, ns, ns), curCorner[3]) : new CoverNode(6);
            nodes[7] = bWE ? new CoverNode(7, RectangleF.FromLTRB(L, T + ns, left, B - ns), Cursors.SizeWE) : new CoverNode(7);
            nodes[8] = bMovable ? new CoverNode(8, RectangleF.FromLTRB(L, T, R, B), Cursors.SizeAll)
                                : new CoverNode(8, RectangleF.FromLTRB(L, T, R, B), Behaviour.Frozen, Cursors.NoMove2D);
            return nodes;
        }

        /// <summary>Node by its index.</summary>
        public CoverNode this[int i] { get { return m_nodes[i]; } }

        /// <summary>Number of nodes.</summary>
        public int NodesCount { get { return m_nodes.Length; } }

        /// <summary>Cursor for all nodes.</summary>
        public void SetCursor(Cursor cursor)
        {
            foreach (CoverNode node in m_nodes)
                if (node != null) node.Cursor = cursor;
        }

        /// <summary>Cursor for the nodes of one shape.</summary>
        public void SetCursor(NodeShape shape, Cursor cursor)
        {
            foreach (CoverNode node in m_nodes)
                if (node != null && node.Shape == shape) node.Cursor = cursor;
        }

        /// <summary>Cursor for one node.</summary>
        public void SetNodeCursor(int iNode, Cursor cursor)
        {
            if (0 <= iNode && iNode < m_nodes.Length && m_nodes[iNode] != null)
                m_nodes[iNode].Cursor = cursor;
        }

        /// <summary>Behaviour for all nodes.</summary>
        public void SetBehaviour(Behaviour behaviour)
        {
            foreach (CoverNode node in m_nodes)
                if (node != null) node.SetBehaviour(behaviour);
        }

        /// <summary>Behaviour for the nodes of one shape.</summary>
        public void SetBehaviour(NodeShape shape, Behaviour behaviour)
        {
            foreach (CoverNode node in m_nodes)
                if (node != null && node.Shape == shape) node.SetBehaviour(behaviour);
        }

        /// <summary>Behaviour and cursor for all nodes.</summary>
        public void SetBehaviourCursor(Behaviour behaviour, Cursor cursor)
        {
            foreach (CoverNode node in m_nodes)
                if (node != null) node.SetBehaviourCursor(behaviour, cursor);
        }

        /// <summary>Clearance (fill when the cover is drawn) for all nodes.</summary>
        public void SetClearance(bool bClear)
        {
            foreach (CoverNode node in m_nodes)
                if (node != null) node.Clearance = bClear;
        }

        /// <summary>Clearance for one node.</summary>
        public void SetNodeClearance(int iNode, bool bClear)
        {
            if (0 <= iNode && iNode < m_nodes.Length && m_nodes[iNode] != null)
                m_nodes[iNode].Clearance = bClear;
        }

        /// <summary>The first node containing the point, or null.</summary>
        internal CoverNode NodeAt(Point pt)
        {
            foreach (CoverNode node in m_nodes)
                if (node != null && node.Contains(pt))
                    return node;
            return null;
        }
    }
}

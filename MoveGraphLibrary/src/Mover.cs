using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Catches, moves and releases the GraphicalObjects registered on a form. Objects are checked
    /// from index 0, so an object with a lower index has priority.
    /// </summary>
    public class Mover
    {
        private Form m_form;
        private List<MoverItem> m_items = new List<MoverItem>();
        private Clipping m_clipping = Clipping.Unsafe;
        private bool m_bClipped = false;
        private bool m_bTraced = true;
        private Point m_ptLast;

        private GraphicalObject m_caught = null;
        private int m_iCaught = -1;
        private int m_iCaughtNode = -1;
        private NodeShape m_shapeCaught;
        private Behaviour m_behaviourCaught;
        private MouseButtons m_catcher = MouseButtons.None;
        private List<CoverNode> m_limits = new List<CoverNode>();

        private GraphicalObject m_released = null;
        private int m_iReleased = -1;
        private int m_iReleasedNode = -1;
        private NodeShape m_shapeReleased;

        /// <summary>Mover for the objects of the form.</summary>
        public Mover(Form form)
        {
            m_form = form;
        }

        /// <summary>Number of registered objects.</summary>
        public int Count { get { return m_items.Count; } }

        /// <summary>Entry by its index.</summary>
        public MoverItem this[int i] { get { return m_items[i]; } }

        /// <summary>Appends the object (lowest priority).</summary>
        public void Add(GraphicalObject obj)
        {
            if (obj != null)
                m_items.Add(new MoverItem(obj));
        }

        /// <summary>Inserts the object at iPos (0..Count; out-of-range values are clamped).</summary>
        public void Insert(int iPos, GraphicalObject obj)
        {
            if (obj != null)
                m_items.Insert(Math.Max(0, Math.Min(iPos, m_items.Count)), new MoverItem(obj));
        }

        /// <summary>Inserts the control at iPos, held by a SolitaryControl.</summary>
        public void Insert(int iPos, Control ctrl)
        {
            Insert(iPos, new SolitaryControl(ctrl));
        }

        /// <summary>Removes all objects.</summary>
        public void Clear()
        {
            m_items.Clear();
        }

        /// <summary>Index of the object with the ID, or -1.</summary>
        public int FoundByID(long id)
        {
            for (int i = 0; i < m_items.Count; i++)
                if (m_items[i].Source.ID == id)
                    return i;
            return -1;
        }

        /// <summary>Safe confines the cursor to the form's client area while an object is caught.</summary>
        public Clipping Clipping
        {
            get { return m_clipping; }
            set
            {
                m_clipping = value;
                if (value == Clipping.Safe)
                    ClipCursor();
                else
                    UnclipCursor();
            }
        }

        /// <summary>
        /// While false Move moves nothing; setting true takes the current cursor position as the last
        /// mouse point, so a cursor jump made by code is not counted as a drag.
        /// </summary>
        public bool MouseTraced
        {
            get { return m_bTraced; }
            set
            {
                m_bTraced = value;
                if (value && m_form != null)
                    m_ptLast = m_form.PointToClient(Cursor.Position);
            }
        }

        /// <summary>Caught object, or null.</summary>
        public GraphicalObject CaughtSource { get { return m_caught; } }

        /// <summary>Index of the caught object, or -1.</summary>
        public int CaughtObject { get { return m_iCaught; } }

        /// <summary>Number of the caught node, or -1.</summary>
        public int CaughtNode { get { return m_iCaughtNode; } }

        /// <summary>Shape of the caught node.</summary>
        public NodeShape CaughtNodeShape { get { return m_shapeCaught; } }

        /// <summary>Object of the last release, or null.</summary>
        public GraphicalObject ReleasedSource { get { return m_released; } }

        /// <summary>Index of the object of the last release, or -1.</summary>
        public int ReleasedObject { get { return m_iReleased; } }

        /// <summary>Tries to catch an object at the point.</summary>
        public bool Catch(Point ptMouse, MouseButtons catcher)
        {
            return Catch(ptMouse, catcher, false);
        }

        /// <summary>
        /// Tries to catch an object at the point: for each object from index 0, the first of its nodes
        /// containing the point decides; a Transparent node passes the press on to the next object.
        /// With bShowCursor the form shows the caught node's cursor at once.
        /// </summary>
        public bool Catch(Point ptMouse, MouseButtons catcher, bool bShowCursor)
        {
            if (m_caught != null)
                Release();
            RenewCovers();      // objects moved by code since the last drag are caught where they are now
            int iObj;
            CoverNode node = NodeUnder(ptMouse, out iObj);
            if (node == null)
                return false;
            m_caught = m_items[iObj].Source;
            m_iCaught = iObj;
            m_iCaughtNode = node.Number;
            m_shapeCaught = node.Shape;
            m_behaviourCaught = node.Behaviour;
            m_catcher = catcher;
            m_ptLast = ptMouse;
            CollectLimits(m_caught.CurrentCover);
            if (m_clipping == Clipping.Safe)
                ClipCursor();
            if (bShowCursor && m_form != null)
                m_form.Cursor = node.Cursor;
            return true;
        }

        /// <summary>
        /// With nothing caught, shows the cursor of the node under the mouse and returns false.
        /// Otherwise moves the caught node (unless Frozen) and returns true.
        /// </summary>
        public bool Move(Point ptMouse)
        {
            if (m_caught == null)
            {
                if (m_form != null)
                {
                    int iObj;
                    CoverNode node = NodeUnder(ptMouse, out iObj);
                    Cursor cursor = (node == null || node.Cursor == null) ? Cursors.Default : node.Cursor;
                    if (m_form.Cursor != cursor)
                        m_form.Cursor = cursor;
                }
                return false;
            }
            if (!m_bTraced)
                return false;
            // Outside the caught object's limit the object waits until the mouse comes back.
            foreach (CoverNode limit in m_limits)
                if (limit.Contains(ptMouse))
                    return true;
            int dx = ptMouse.X - m_ptLast.X;
            int dy = ptMouse.Y - m_ptLast.Y;
            m_ptLast = ptMouse;     // before MoveNode: a cursor jump inside it resynchronises the point
            if (m_behaviourCaught != Behaviour.Frozen && (dx != 0 || dy != 0))
            {
                m_caught.MoveNode(m_iCaughtNode, dx, dy, ptMouse, m_catcher);
                CheckElasticFrames();   // a moved element stretches the frame of its group
                RenewCovers();  // the moved object and whatever moved with it (group members, comments)
            }
            return true;
        }

        /// <summary>Releases the caught object; false when nothing was caught.</summary>
        public bool Release()
        {
            if (m_caught == null)
                return false;
            m_released = m_caught;
            m_iReleased = m_iCaught;
            m_iReleasedNode = m_iCaughtNode;
            m_shapeReleased = m_shapeCaught;
            m_caught = null;
            m_iCaught = -1;
            m_iCaughtNode = -1;
            m_catcher = MouseButtons.None;
            m_limits.Clear();
            UnclipCursor();
            return true;
        }

        /// <summary>Releases the caught object and gives its index and the released node.</summary>
        public bool Release(out int iObject, out int iNode)
        {
            bool bReleased = Release();
            iObject = bReleased ? m_iReleased : -1;
            iNode = bReleased ? m_iReleasedNode : -1;
            return bReleased;
        }

        /// <summary>Releases the caught object and gives its index, the released node and its shape.</summary>
        public bool Release(out int iObject, out int iNode, out NodeShape shape)
        {
            bool bReleased = Release(out iObject, out iNode);
            shape = m_shapeReleased;
            return bReleased;
        }

        /// <summary>Draws the covers of all objects, from the last to the first.</summary>
        public void DrawCovers(Graphics grfx)
        {
            for (int i = m_items.Count - 1; i >= 0; i--)
                m_items[i].Source.DrawCover(grfx, this);
        }

        /// <summary>Fits the frame of each ElasticGroup in the mover around its elements again.</summary>
        public void CheckElasticFrames()
        {
            foreach (MoverItem item in m_items)
                if (item.Source is ElasticGroup)
                    ((ElasticGroup)item.Source).Update();
        }

        private void RenewCovers()
        {
            foreach (MoverItem item in m_items)
                item.Source.DefineCover();
        }

        // The first non-transparent node under the point, scanning objects from index 0.
        private CoverNode NodeUnder(Point pt, out int iObj)
        {
            for (iObj = 0; iObj < m_items.Count; iObj++)
            {
                Cover cvr = m_items[iObj].Source.CurrentCover;
                CoverNode node = (cvr == null) ? null : cvr.NodeAt(pt);
                if (node != null && node.Behaviour != Behaviour.Transparent)
                    return node;
            }
            iObj = -1;
            return null;
        }

        // Transparent nodes lying apart from the rest of the cover (the strips around a limit area)
        // restrict the move; holes inside the object do not.
        private void CollectLimits(Cover cvr)
        {
            m_limits.Clear();
            if (cvr == null)
                return;
            RectangleF rcBody = RectangleF.Empty;
            for (int i = 0; i < cvr.NodesCount; i++)
            {
                CoverNode node = cvr[i];
                if (node != null && !node.IsEmpty && node.Behaviour != Behaviour.Transparent)
                    rcBody = rcBody.IsEmpty ? node.Bounds : RectangleF.Union(rcBody, node.Bounds);
            }
            rcBody.Inflate(-3, -3);
            for (int i = 0; i < cvr.NodesCount; i++)
            {
                CoverNode node = cvr[i];
                if (node != null && !node.IsEmpty && node.Behaviour == Behaviour.Transparent
                    && !node.Bounds.IntersectsWith(rcBody))
                    m_limits.Add(node);
            }
        }

        private void ClipCursor()
        {
            if (m_caught != null && m_form != null)
            {
                Cursor.Clip = m_form.RectangleToScreen(m_form.ClientRectangle);
                m_bClipped = true;
            }
        }

        private void UnclipCursor()
        {
            if (m_bClipped)
            {
                Cursor.Clip = Rectangle.Empty;
                m_bClipped = false;
            }
        }
    }
}

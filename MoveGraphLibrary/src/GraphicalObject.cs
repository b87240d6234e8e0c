using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Base of every object the Mover can catch and move. Each object gets a unique positive ID and
    /// describes its sensitive areas by a Cover built in DefineCover.
    /// </summary>
    public abstract class GraphicalObject
    {
        /// <summary>The cover by which the Mover catches this object.</summary>
        protected Cover cover;

        private long m_id;
        private long m_idParent = 0;
        private bool m_bMovable = true;
        private bool m_bTransparent = false;
        private bool m_bVisible = true;
        private bool m_bVisibleAsMember = true;

        /// <summary>Gives the object a unique positive ID.</summary>
        protected GraphicalObject()
        {
            m_id = Auxi_Common.UniqueID;
        }

        /// <summary>Builds the cover from the current geometry.</summary>
        public abstract void DefineCover();

        /// <summary>Moves the whole object.</summary>
        public abstract void Move(int dx, int dy);

        /// <summary>Moves one node; returns true when the object changed.</summary>
        public abstract bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher);

        /// <summary>Number of nodes of the cover; the last one is usually the body.</summary>
        public int NodesCount { get { return CurrentCover.NodesCount; } }

        /// <summary>Whether DrawCover shows the cover.</summary>
        public virtual bool ShowCover { get { return true; } }

        /// <summary>Unique identifier.</summary>
        public long ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>ID of the parent object; 0 when there is none.</summary>
        public long ParentID
        {
            get { return m_idParent; }
            set { m_idParent = value; }
        }

        /// <summary>Whether the object may be moved; the cover is rebuilt on change.</summary>
        public bool Movable
        {
            get { return m_bMovable; }
            set
            {
                m_bMovable = value;
                RenewCover();
            }
        }

        /// <summary>Whether the Mover passes presses on this object to the objects below; the cover is rebuilt on change.</summary>
        public bool TransparentForMover
        {
            get { return m_bTransparent; }
            set
            {
                m_bTransparent = value;
                RenewCover();
            }
        }

        /// <summary>Visibility of the object.</summary>
        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        /// <summary>Visibility of the object as a member of a group.</summary>
        public bool VisibleAsMember
        {
            get { return m_bVisibleAsMember; }
            set { m_bVisibleAsMember = value; }
        }

        // A cover not yet built means the object is still under construction; it is built on first use.
        private void RenewCover()
        {
            if (cover != null)
                DefineCover();
        }

        /// <summary>The cover, built on first use.</summary>
        internal Cover CurrentCover
        {
            get
            {
                if (cover == null)
                    DefineCover();
                return cover;
            }
        }

        /// <summary>Draws the outlines of the cover nodes (the node caught by the mover in red).</summary>
        public void DrawCover(Graphics grfx, Mover mover)
        {
            if (!ShowCover)
                return;
            Cover cvr = CurrentCover;
            if (cvr == null)
                return;
            bool bCaught = mover != null && mover.CaughtSource == this;
            for (int i = 0; i < cvr.NodesCount; i++)
            {
                CoverNode node = cvr[i];
                if (node == null)
                    continue;
                Color clr;
                if (bCaught && node.Number == mover.CaughtNode)
                    clr = Color.Red;
                else if (node.Behaviour == Behaviour.Transparent)
                    clr = Color.LightGray;
                else if (node.Behaviour == Behaviour.Frozen)
                    clr = Color.DarkGray;
                else
                    clr = Color.Blue;
                using (Pen pen = new Pen(clr))
                    node.Draw(grfx, pen);
            }
        }
    }
}

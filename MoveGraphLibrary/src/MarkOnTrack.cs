using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// The mark of a SideAndAlignment setter: a separate object in the mover that a left drag moves
	/// along the setter's track. The setter draws it and reads its place.
	/// </summary>
	public class MarkOnTrack : GraphicalObject
	{
		private SideAndAlignment m_owner;
		private PointF m_ptC;

		internal MarkOnTrack (SideAndAlignment owner, PointF ptC)
		{
			m_owner = owner;
			m_ptC = ptC;
			ParentID = owner.ID;
		}

		internal PointF Center
		{
			get { return m_ptC; }
			set { m_ptC = value; DefineCover (); }
		}

		/// <summary>
		/// The mark needs nothing prepared for a drag; kept so that forms press it like their other objects.
		/// </summary>
		public void Press (Point ptMouse, MouseButtons catcher, int iNode)
		{
		}

		/// <summary>One node over the mark; frozen while the setter is disabled.</summary>
		public override void DefineCover ()
		{
			float r = SideAndAlignment.MarkHalfSize + 1;
			CoverNode node = (m_owner.MarkType == MarkType.Circle)
				? new CoverNode (0, m_ptC, r, Cursors.Hand)
				: new CoverNode (0, new RectangleF (m_ptC.X - r, m_ptC.Y - r, 2 * r, 2 * r), Cursors.Hand);
			if (!m_owner.Enabled)
				node.SetBehaviourCursor (Behaviour.Frozen, Cursors.NoMove2D);
			cover = new Cover (node);
			if (TransparentForMover)
				cover.SetBehaviour (Behaviour.Transparent);
		}

		public override void Move (int dx, int dy)
		{
			Center = new PointF (m_ptC.X + dx, m_ptC.Y + dy);
		}

		/// <summary>A left drag keeps the mark on the track, at the point nearest to the mouse.</summary>
		public override bool MoveNode (int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left || !m_owner.Enabled)
				return false;
			Center = m_owner.NearestOnTrack (ptMouse);
			return true;
		}
	}
}

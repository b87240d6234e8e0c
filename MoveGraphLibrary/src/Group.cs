using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Plain framed area, moved by any inner point and resized by its sides and corners within a
	/// RectRange (only the sizes the range lets change). The elements inside are the caller's: it
	/// lays them out again in the callback that runs after every move or resize. The title, when
	/// given, is written over the top left of the frame. The group keeps nothing in the registry;
	/// callers save Left, Top, Width and Height and build it anew.
	/// </summary>
	public class Group : GraphicalObject
	{
		private Form m_form;
		private RectangleF m_rc;
		private RectRange m_range;
		private string m_title;
		private Delegate_NoParams MoveResize;

		private Pen m_penFrame = new Pen(Color.DarkGray);

		public Group(Form frm, RectangleF rc, RectRange range, string title, Delegate_NoParams onMoveResize)
		{
			m_form = frm;
			m_range = range;
			m_rc = new RectangleF(rc.Location, new SizeF(Math.Min(Math.Max(range.MinWidth, rc.Width), range.MaxWidth),
														  Math.Min(Math.Max(range.MinHeight, rc.Height), range.MaxHeight)));
			m_title = string.IsNullOrEmpty(title) ? "" : title;
			MoveResize = onMoveResize;
		}

		public RectangleF RectAround { get { return m_rc; } }
		public float Left { get { return m_rc.Left; } }
		public float Top { get { return m_rc.Top; } }
		public float Width { get { return m_rc.Width; } }
		public float Height { get { return m_rc.Height; } }

		public void Draw(Graphics grfx)
		{
			if (!Visible)
				return;
			grfx.DrawRectangle(m_penFrame, m_rc.X, m_rc.Y, m_rc.Width, m_rc.Height);
			if (m_title.Length > 0)
				Auxi_Drawing.Text(grfx, m_title, m_form.Font, 0, m_form.ForeColor, new PointF(m_rc.Left + 6, m_rc.Top), TextBasis.W);
		}

		/// <summary>See Cover(RectangleF, Resizing) for the nodes; the area is the last one.</summary>
		public override void DefineCover()
		{
			cover = new Cover(m_rc, m_range.Resizing);
			if (TransparentForMover)
				cover.SetBehaviour(Behaviour.Transparent);
		}

		public override void Move(int dx, int dy)
		{
			m_rc.X += dx;
			m_rc.Y += dy;
			if (MoveResize != null)
				MoveResize();
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			if (iNode == cover.NodesCount - 1)
			{
				if (!Movable)
					return false;
				Move(dx, dy);
				return true;
			}
			// Which sides the node carries: left, top, right, bottom.
			bool bL = false, bT = false, bR = false, bB = false;
			switch (m_range.Resizing)
			{
				case Resizing.NS:
					bT = iNode == 0; bB = iNode == 1;
					break;
				case Resizing.WE:
					bL = iNode == 0; bR = iNode == 1;
					break;
				case Resizing.Any:
					bL = iNode == 0 || iNode == 3 || iNode == 4;
					bR = iNode == 1 || iNode == 2 || iNode == 5;
					bT = iNode == 0 || iNode == 1 || iNode == 6;
					bB = iNode == 2 || iNode == 3 || iNode == 7;
					break;
			}
			float L = m_rc.Left, T = m_rc.Top, R = m_rc.Right, B = m_rc.Bottom;
			if (bL) L = Math.Min(Math.Max(ptMouse.X, R - m_range.MaxWidth), R - m_range.MinWidth);
			if (bR) R = Math.Min(Math.Max(ptMouse.X, L + m_range.MinWidth), L + m_range.MaxWidth);
			if (bT) T = Math.Min(Math.Max(ptMouse.Y, B - m_range.MaxHeight), B - m_range.MinHeight);
			if (bB) B = Math.Min(Math.Max(ptMouse.Y, T + m_range.MinHeight), T + m_range.MaxHeight);
			RectangleF rcNew = RectangleF.FromLTRB(L, T, R, B);
			if (rcNew == m_rc)
				return false;
			m_rc = rcNew;
			DefineCover();
			if (MoveResize != null)
				MoveResize();
			return true;
		}
	}
}

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Sample for setting the four frame spaces of a group (left, top, right, bottom): a fixed inner
	/// rectangle stands for the elements, and the frame around it is dragged by its corners (nodes
	/// 0..3) and sides (nodes 4..7); each value is shown inside the inner rectangle next to its side.
	/// The object takes the place of the largest frame, so its size does not change with the spaces;
	/// it is moved by its body (node 8). Spaces are kept between GroupGeneralParams'
	/// MinimumFrameSpaces and MaximumFrameSpaces.
	/// </summary>
	public class FrameSpaces_Uni : GraphicalObject
	{
		private const int m_version = 820;

		private Form m_form;
		private Mover m_supervisor;
		private RectangleF m_rcInner;
		private float[] m_spaces;
		private Font m_font;

		private static float minInnerWidth = 90f;
		private static float minInnerHeight = 60f;

		public static int Node_Body = 8;

		public FrameSpaces_Uni(Form frm, Mover mvr, PointF ptLT, float[] spaces)
		{
			m_form = frm;
			m_supervisor = mvr;
			SetDefaultView(ptLT, spaces);
		}

		/// <summary>The form's font, the inner size fitted to it, the object placed at ptLT.</summary>
		public void SetDefaultView(PointF ptLT, float[] spaces)
		{
			m_font = m_form.Font;
			m_spaces = GroupGeneralParams.DefaultFrameSpaces;
			FrameSpaces = spaces;
			float[] max = GroupGeneralParams.MaximumFrameSpaces;
			SizeF sz = InnerSize();
			m_rcInner = new RectangleF(ptLT.X + max[0], ptLT.Y + max[1], sz.Width, sz.Height);
			DefineCover();
		}

		/// <summary>Inner rectangle big enough for the four values in the current font.</summary>
		private SizeF InnerSize()
		{
			SizeF sz = Auxi_Geometry.String_Measure(m_form, "000", m_font);
			return new SizeF(Math.Max(minInnerWidth, 3 * sz.Width + 12), Math.Max(minInnerHeight, 3 * sz.Height + 8));
		}

		/// <summary>Left, top, right, bottom; a copy is returned.</summary>
		public float[] FrameSpaces
		{
			get { return (float[])m_spaces.Clone(); }
			set
			{
				if (value == null || value.Length != 4)
					return;
				float[] min = GroupGeneralParams.MinimumFrameSpaces, max = GroupGeneralParams.MaximumFrameSpaces;
				for (int i = 0; i < 4; i++)
					m_spaces[i] = Math.Min(Math.Max(min[i], value[i]), max[i]);
				if (cover != null)
					DefineCover();
			}
		}

		/// <summary>Font of the values; the size is kept until UpdateToFont.</summary>
		public Font Font
		{
			get { return m_font; }
			set { if (value != null) m_font = value; }
		}

		/// <summary>The inner rectangle is fitted to the current font; Location stays.</summary>
		public void UpdateToFont()
		{
			PointF pt = Location;
			float[] max = GroupGeneralParams.MaximumFrameSpaces;
			SizeF sz = InnerSize();
			m_rcInner = new RectangleF(pt.X + max[0], pt.Y + max[1], sz.Width, sz.Height);
			DefineCover();
		}

		private RectangleF FrameRect
		{
			get { return RectangleF.FromLTRB(m_rcInner.Left - m_spaces[0], m_rcInner.Top - m_spaces[1], m_rcInner.Right + m_spaces[2], m_rcInner.Bottom + m_spaces[3]); }
		}

		/// <summary>Place of the largest frame.</summary>
		public RectangleF RectAround
		{
			get
			{
				float[] max = GroupGeneralParams.MaximumFrameSpaces;
				return RectangleF.FromLTRB(m_rcInner.Left - max[0], m_rcInner.Top - max[1], m_rcInner.Right + max[2], m_rcInner.Bottom + max[3]);
			}
		}

		public PointF Location { get { return RectAround.Location; } }
		public float Right { get { return RectAround.Right; } }
		public float Bottom { get { return RectAround.Bottom; } }

		public void Draw(Graphics grfx)
		{
			if (!Visible)
				return;
			RectangleF rcFrame = FrameRect;
			grfx.FillRectangle(Brushes.White, rcFrame);
			grfx.DrawRectangle(Pens.DarkGray, rcFrame.X, rcFrame.Y, rcFrame.Width, rcFrame.Height);
			grfx.FillRectangle(Brushes.LightGray, m_rcInner);
			PointF ptC = new PointF((m_rcInner.Left + m_rcInner.Right) / 2, (m_rcInner.Top + m_rcInner.Bottom) / 2);
			Color clr = SystemColors.WindowText;
			Auxi_Drawing.Text(grfx, m_spaces[0].ToString("F0"), m_font, 0, clr, new PointF(m_rcInner.Left + 2, ptC.Y), TextBasis.W);
			Auxi_Drawing.Text(grfx, m_spaces[1].ToString("F0"), m_font, 0, clr, new PointF(ptC.X, m_rcInner.Top + 2), TextBasis.N);
			Auxi_Drawing.Text(grfx, m_spaces[2].ToString("F0"), m_font, 0, clr, new PointF(m_rcInner.Right - 2, ptC.Y), TextBasis.E);
			Auxi_Drawing.Text(grfx, m_spaces[3].ToString("F0"), m_font, 0, clr, new PointF(ptC.X, m_rcInner.Bottom - 2), TextBasis.S);
		}

		public void IntoMover(Mover mv, int iPos)
		{
			if (Visible)
				mv.Insert(iPos, this);
		}

		public override void DefineCover()
		{
			PointF[] pts = Auxi_Geometry.Rectangle_Corners(FrameRect);
			CoverNode[] nodes = new CoverNode[Node_Body + 1];
			nodes[0] = new CoverNode(0, pts[0], 5, Cursors.SizeNWSE);
			nodes[1] = new CoverNode(1, pts[1], 5, Cursors.SizeNESW);
			nodes[2] = new CoverNode(2, pts[2], 5, Cursors.SizeNWSE);
			nodes[3] = new CoverNode(3, pts[3], 5, Cursors.SizeNESW);
			nodes[4] = new CoverNode(4, pts[0], pts[3], 3, Cursors.SizeWE);
			nodes[5] = new CoverNode(5, pts[0], pts[1], 3, Cursors.SizeNS);
			nodes[6] = new CoverNode(6, pts[1], pts[2], 3, Cursors.SizeWE);
			nodes[7] = new CoverNode(7, pts[3], pts[2], 3, Cursors.SizeNS);
			nodes[Node_Body] = new CoverNode(Node_Body, FrameRect, Movable ? Cursors.SizeAll : Cursors.NoMove2D);
			cover = new Cover(nodes);
			if (TransparentForMover)
				cover.SetBehaviour(Behaviour.Transparent);
		}

		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
		}

		public override void Move(int dx, int dy)
		{
			m_rcInner.X += dx;
			m_rcInner.Y += dy;
			DefineCover();
		}

		/// <summary>
		/// A corner sets the two spaces of its sides, a side sets its own space, from the mouse
		/// position against the inner rectangle.
		/// </summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			if (iNode == Node_Body)
			{
				if (!Movable)
					return false;
				Move(dx, dy);
				return true;
			}
			float[] sp = FrameSpaces;
			bool bLeft = iNode == 0 || iNode == 3 || iNode == 4;
			bool bTop = iNode == 0 || iNode == 1 || iNode == 5;
			bool bRight = iNode == 1 || iNode == 2 || iNode == 6;
			bool bBottom = iNode == 2 || iNode == 3 || iNode == 7;
			if (bLeft) sp[0] = m_rcInner.Left - ptMouse.X;
			if (bTop) sp[1] = m_rcInner.Top - ptMouse.Y;
			if (bRight) sp[2] = ptMouse.X - m_rcInner.Right;
			if (bBottom) sp[3] = ptMouse.Y - m_rcInner.Bottom;
			FrameSpaces = sp;
			return true;
		}

		/// <summary>10 strings: version, Location, font (3), spaces (4).</summary>
		public void IntoRegistry(RegistryKey regkey, string name)
		{
			try
			{
				PointF pt = Location;
				regkey.SetValue(name, new string[] {
					m_version.ToString(), pt.X.ToString(), pt.Y.ToString(),
					m_font.Name, m_font.SizeInPoints.ToString(), ((int)m_font.Style).ToString(),
					m_spaces[0].ToString(), m_spaces[1].ToString(), m_spaces[2].ToString(), m_spaces[3].ToString() },
					RegistryValueKind.MultiString);
			}
			catch
			{
			}
		}

		public static FrameSpaces_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name)
		{
			try
			{
				string[] strs = (string[])regkey.GetValue(name);
				if (frm == null || mvr == null || strs == null || strs.Length != 10 || Convert.ToInt32(strs[0]) != m_version)
					return null;
				Font fnt = Auxi_Convert.ToFont(strs, 3);
				if (fnt == null)
					return null;
				FrameSpaces_Uni setter = new FrameSpaces_Uni(frm, mvr, Auxi_Convert.ToPointF(strs, 1),
					new float[] { Convert.ToSingle(strs[6]), Convert.ToSingle(strs[7]), Convert.ToSingle(strs[8]), Convert.ToSingle(strs[9]) });
				setter.Font = fnt;
				setter.UpdateToFont();
				return setter;
			}
			catch
			{
				return null;
			}
		}
	}
}

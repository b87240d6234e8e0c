using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Framed and titled group of arbitrary elements, which are measured, drawn, moved and put into
	/// the mover only through the delegates. The frame is the area of the elements widened by the
	/// FrameSpaces of its GroupVisibleParameters; the title sits on the top side. Callers call
	/// Update after any element moved or changed its size. The group is placed by its elements;
	/// set Location to move all of them.
	/// </summary>
	public class ArbitraryGroup : GraphicalObject
	{
		private const string nameMain = "ArbitraryGroup_";
		private const int m_version = 700;

		private Form m_form;
		private GroupVisibleParameters m_params;
		private string m_title;
		private RectangleF m_rcFrame;
		private RectangleF m_rcTitle;

		private Delegate_Bounds CalcElemsArea;
		private Delegate_Draw DrawElems;
		private Delegate_Move SynchroMoveElems;
		private Delegate_IntoMover AllIntoMover;

		private static float spaceTitleSide = 6f;
		private static float minWidth = 40f;
		private static float minHeight = 25f;

		public static int Node_Title = 0;
		public static int Node_Body = 1;

		public ArbitraryGroup(Form frm, GroupVisibleParameters visparams, string title,
							  Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems,
							  Delegate_Move onSynchroMoveElems, Delegate_IntoMover onIntoMoverGroup)
		{
			m_form = frm;
			m_params = visparams;
			m_title = string.IsNullOrEmpty(title) ? "" : title;
			CalcElemsArea = onCalcElemsArea;
			DrawElems = onDrawElems;
			SynchroMoveElems = onSynchroMoveElems;
			AllIntoMover = onIntoMoverGroup;
			CalcFrameAndTitle();
		}

		/// <summary>
		/// The frame is at least as wide as the title needs; the title is a tab on the top side that
		/// starts spaceTitleSide from the left and rises above the frame by half its height.
		/// </summary>
		private void CalcFrameAndTitle()
		{
			RectangleF rcElems = CalcElemsArea();
			int[] sp = m_params.FrameSpaces;
			float L = rcElems.Left - sp[0];
			float T = rcElems.Top - sp[1];
			float R = Math.Max(L + minWidth, rcElems.Right + sp[2]);
			float B = Math.Max(T + minHeight, rcElems.Bottom + sp[3]);
			if (TitleExist)
			{
				SizeF size = Auxi_Geometry.String_Measure(m_form, m_title, m_params.TitleFont);
				R = Math.Max(R, L + 4 * spaceTitleSide + size.Width);
				m_rcTitle = new RectangleF(L + spaceTitleSide, T - size.Height / 2, size.Width + 2 * spaceTitleSide, size.Height);
			}
			m_rcFrame = RectangleF.FromLTRB(L, T, R, B);
		}

		public bool TitleExist { get { return m_title.Length > 0; } }
		public string Title { get { return m_title; } }

		public RectangleF FrameArea { get { return m_rcFrame; } }

		public RectangleF RectAround
		{
			get { return TitleExist ? RectangleF.Union(m_rcFrame, m_rcTitle) : m_rcFrame; }
		}

		/// <summary>Top-left corner of the frame; set it to move the whole group (in whole pixels).</summary>
		public PointF Location
		{
			get { return m_rcFrame.Location; }
			set { Move(Convert.ToInt32(value.X - m_rcFrame.Left), Convert.ToInt32(value.Y - m_rcFrame.Top)); }
		}

		/// <summary>
		/// The group's own object, so a change of its members is the group's change (Update
		/// re-measures); the setter takes the given object itself and re-measures at once.
		/// </summary>
		public GroupVisibleParameters GroupVisibleParameters
		{
			get { return m_params; }
			set
			{
				if (value != null)
				{
					m_params = value;
					Update();
				}
			}
		}

		/// <summary>The group takes a copy of another group's looks ("use as sample").</summary>
		public void VisibleParametersAdjustment(GroupVisibleParameters visparams)
		{
			GroupVisibleParameters = visparams.Copy();
		}

		/// <summary>Frame and title are recalculated around the elements.</summary>
		public void Update()
		{
			CalcFrameAndTitle();
			DefineCover();
		}

		public void Draw(Graphics grfx)
		{
			if (!Visible || !VisibleAsMember)
				return;
			SolidBrush brush = new SolidBrush(m_params.BackColorInUse);
			grfx.FillRectangle(brush, m_rcFrame);
			if (DrawElems != null)
				DrawElems(grfx);
			if (m_params.ShowFrame)
			{
				Pen pen = new Pen(m_params.FrameColor);
				grfx.DrawRectangle(pen, m_rcFrame.X, m_rcFrame.Y, m_rcFrame.Width, m_rcFrame.Height);
				pen.Dispose();
			}
			if (TitleExist)
			{
				grfx.FillRectangle(brush, m_rcTitle);
				Auxi_Drawing.Text(grfx, m_title, m_params.TitleFont, 0, m_params.TitleColor,
								  new PointF(m_rcTitle.Left + spaceTitleSide, m_rcTitle.Top), TextBasis.NW);
			}
			brush.Dispose();
		}

		/// <summary>The delegate puts the group and then its elements at iPos.</summary>
		public void IntoMover(Mover mv, int iPos)
		{
			if (Visible)
				AllIntoMover(mv, iPos);
		}

		public override void DefineCover()
		{
			CoverNode[] nodes = new CoverNode[2];
			nodes[Node_Title] = TitleExist ? new CoverNode(Node_Title, m_rcTitle) : new CoverNode(Node_Title);
			nodes[Node_Body] = new CoverNode(Node_Body, m_rcFrame);
			cover = new Cover(nodes);
			if (!Movable)
				cover.SetCursor(Cursors.NoMove2D);
			if (TransparentForMover)
				cover.SetBehaviour(Behaviour.Transparent);
		}

		public override void Move(int dx, int dy)
		{
			m_rcFrame.X += dx;
			m_rcFrame.Y += dy;
			m_rcTitle.X += dx;
			m_rcTitle.Y += dy;
			SynchroMoveElems(dx, dy);
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left || !Movable)
				return false;
			Move(dx, dy);
			return true;
		}

		/// <summary>
		/// 5 strings: version, title and three flags; the looks go under name + "_params". The frame
		/// is rebuilt from the elements, so they must be restored before the group.
		/// </summary>
		public void IntoRegistry(RegistryKey regkey, string name)
		{
			try
			{
				regkey.SetValue(nameMain + name, new string[] {
					m_version.ToString(), m_title,
					Movable.ToString(), Visible.ToString(), TransparentForMover.ToString() },
					RegistryValueKind.MultiString);
				m_params.IntoRegistry(regkey, nameMain + name + "_params");
			}
			catch
			{
			}
		}

		/// <summary>Null when the value is missing, of another version or unreadable.</summary>
		public static ArbitraryGroup FromRegistry(Form frm, RegistryKey regkey, string name,
												  Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems,
												  Delegate_Move onSynchroMoveElems, Delegate_IntoMover onIntoMoverGroup)
		{
			try
			{
				string[] strs = (string[])regkey.GetValue(nameMain + name);
				if (strs == null || strs.Length != 5 || Convert.ToInt32(strs[0]) != m_version)
					return null;
				GroupVisibleParameters visparams = GroupVisibleParameters.FromRegistry(frm, regkey, nameMain + name + "_params");
				if (visparams == null)
					return null;
				ArbitraryGroup grp = new ArbitraryGroup(frm, visparams, strs[1],
														onCalcElemsArea, onDrawElems, onSynchroMoveElems, onIntoMoverGroup);
				grp.Movable = Convert.ToBoolean(strs[2]);
				grp.Visible = Convert.ToBoolean(strs[3]);
				grp.TransparentForMover = Convert.ToBoolean(strs[4]);
				return grp;
			}
			catch
			{
				return null;
			}
		}
	}
}

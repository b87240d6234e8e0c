using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Group whose frame is not set by the user but follows its elements: the frame is the area of
	/// the elements (Delegate_Bounds) widened by FrameSpaces (left, top, right, bottom), at least
	/// minWidth by minHeight. Callers call Update after any element moved or changed its size. The
	/// elements are measured, drawn, moved and put into the mover only through the delegates. The
	/// body moves the whole group; the title slides along the top.
	/// </summary>
	public class Group_ElasticFrame : GraphicalObject
	{
		private const string nameMain = "Group_ElasticFrame_";
		private int m_version = 823;

		private Form m_form;
		private Mover m_supervisor;
		private GroupGeneralParams m_params;
		private PointF[] m_ptsCorner;

		private string m_strTitle = "";
		private RectangleF m_rcTitle;
		private SizeF m_sizeTitle;
		private float dxTitle;
		private bool m_bTitleMovable = true;

		private Delegate_Bounds CalcElemsArea;
		private Delegate_Draw DrawElems;
		private Delegate_Move SynchroMoveElems;
		private Delegate_IntoMover AllIntoMover;

		private Form_Tuning_Group_ElasticFrame formTuning = null;

		private float m_dxShiftInsideTitle;
		private PointF ptEndLeft;
		private PointF ptEndRight;
		private PointF ptPressed;

		private float rTitle = 5f;
		private float extraTitleHeight = 2f;
		private static float spaceTitleSide = 6f;
		private static float minWidth = 40f;
		private static float minHeight = 25f;

		public static int Node_Title = 0;
		public static int Node_Body = 1;

		/// <summary>
		/// With a non-empty ptLT the group and its elements are moved so that the frame's top-left
		/// corner is at ptLT; an empty point keeps the place the elements define.
		/// </summary>
		public Group_ElasticFrame(Form frm, Mover mvr, PointF ptLT, GroupGeneralParams grp_params, string str_title,
								  Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems,
								  Delegate_Move onSynchroMoveElems, Delegate_IntoMover onIntoMoverGroup)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_params = grp_params;
			m_strTitle = string.IsNullOrEmpty(str_title) ? "" : str_title;
			CalcElemsArea = onCalcElemsArea;
			DrawElems = onDrawElems;
			SynchroMoveElems = onSynchroMoveElems;
			AllIntoMover = onIntoMoverGroup;
			CalcCorners();
			CalcTitleArea();
			if (ptLT != PointF.Empty)
				Location = ptLT;
		}

		public Group_ElasticFrame(Form frm, Mover mvr, PointF ptLT, string str_title,
								  Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems,
								  Delegate_Move onSynchroMoveElems, Delegate_IntoMover onIntoMoverGroup)
			: this(frm, mvr, ptLT, new GroupGeneralParams(frm), str_title,
				   onCalcElemsArea, onDrawElems, onSynchroMoveElems, onIntoMoverGroup)
		{
		}

		private void CalcCorners()
		{
			RectangleF rcElems = CalcElemsArea();
			float[] sp = m_params.FrameSpaces;
			float L = rcElems.Left - sp[0];
			float T = rcElems.Top - sp[1];
			float R = Math.Max(L + minWidth, rcElems.Right + sp[2]);
			float B = Math.Max(T + minHeight, rcElems.Bottom + sp[3]);
			m_ptsCorner = Auxi_Geometry.Rectangle_Corners(L, T, R, B);
		}

		/// <summary>
		/// The title sits above Top; it is the text width plus spaceTitleSide on each side, cut to
		/// the frame width, and it is pulled back inside when dxTitle pushes it past Right.
		/// </summary>
		private void CalcTitleArea()
		{
			if (TitleExist)
			{
				m_sizeTitle = Auxi_Geometry.String_Measure(m_form, m_strTitle, m_params.TitleFont);
				float hTitle = m_sizeTitle.Height + extraTitleHeight;
				m_rcTitle = new RectangleF(Left + dxTitle, Top - hTitle, Math.Min(spaceTitleSide * 2 + m_sizeTitle.Width, Width), hTitle);
				if (m_rcTitle.Right > Right)
					m_rcTitle.X = Right - m_rcTitle.Width;
				dxTitle = m_rcTitle.Left - Left;
			}
		}

		public GroupGeneralParams GeneralParameters { get { return m_params; } }
		public Form ParentForm { get { return m_form; } }

		/// <summary>Top-left corner of the frame; set it to move the whole group (in whole pixels).</summary>
		public PointF Location
		{
			get { return m_ptsCorner[0]; }
			set { Move(Convert.ToInt32(value.X - Left), Convert.ToInt32(value.Y - Top)); }
		}

		public RectangleF FrameArea
		{
			get { return RectangleF.FromLTRB(m_ptsCorner[0].X, m_ptsCorner[0].Y, m_ptsCorner[2].X, m_ptsCorner[2].Y); }
		}

		public RectangleF RectAround
		{
			get
			{
				RectangleF rc = FrameArea;
				if (TitleExist)
					rc = RectangleF.Union(rc, m_rcTitle);
				return rc;
			}
		}

		public float Left { get { return m_ptsCorner[0].X; } }
		public float Right { get { return m_ptsCorner[1].X; } }
		/// <summary>Top of the frame; the title rises above it by TitleProminence.</summary>
		public float Top { get { return m_ptsCorner[0].Y; } }
		public float Bottom { get { return m_ptsCorner[3].Y; } }
		public float Width { get { return Right - Left; } }
		public float Height { get { return Bottom - Top; } }

		public bool TitleExist { get { return !string.IsNullOrEmpty(m_strTitle); } }
		public string Title { get { return TitleExist ? m_strTitle : ""; } }

		public float TitleProminence { get { return Top - RectAround.Top; } }

		public Color TitleColor
		{
			get { return m_params.TitleColor; }
			set { m_params.TitleColor = value; }
		}

		public Font TitleFont
		{
			get { return m_params.TitleFont; }
			set
			{
				m_params.TitleFont = value;
				if (TitleExist)
				{
					CalcTitleArea();
					DefineCover();
				}
			}
		}

		public bool TitleMovable
		{
			get { return m_bTitleMovable; }
			set { m_bTitleMovable = value; DefineCover(); }
		}

		public bool BackAsAround
		{
			get { return m_params.BackAsAround; }
			set { m_params.BackAsAround = value; }
		}

		public Color BackColor_Customized
		{
			get { return m_params.BackColor_Customized; }
			set { m_params.BackColor_Customized = value; }
		}

		public Color FrameColor
		{
			get { return m_params.FrameColor; }
			set { m_params.FrameColor = value; }
		}

		public float FrameLineWidth
		{
			get { return m_params.FrameLineWidth; }
			set { m_params.FrameLineWidth = value; }
		}

		public DashStyle FrameStyle
		{
			get { return m_params.FrameStyle; }
			set { m_params.FrameStyle = value; }
		}

		/// <summary>The frame is rebuilt around the elements with the new spaces.</summary>
		public float[] FrameSpaces
		{
			get { return m_params.FrameSpaces; }
			set
			{
				m_params.FrameSpaces = value;
				Update();
			}
		}

		/// <summary>Frame and title are recalculated around the elements.</summary>
		public void Update()
		{
			CalcCorners();
			CalcTitleArea();
			DefineCover();
		}

		public void Modify(EventHandler onChanged, Point ptScreen)
		{
			// Only one tuning form at a time; the form clears TuningForm when it closes.
			if (TuningForm == null)
			{
				Form_Tuning_Group_ElasticFrame frm = new Form_Tuning_Group_ElasticFrame(ptScreen);
				frm.Owner = ParentForm;
				frm.InitParams(this);
				TuningForm = frm;
				if (onChanged != null)
					frm.Changed += new EventHandler(onChanged);
				frm.Show();
			}
		}

		public Form_Tuning_Group_ElasticFrame TuningForm
		{
			get { return formTuning; }
			set { formTuning = value; }
		}

		public void CloseTuningForm()
		{
			if (formTuning != null)
				formTuning.Close();
		}

		/// <summary>
		/// Background, title background, elements, title text and the frame over them.
		/// </summary>
		public void Draw(Graphics grfx)
		{
			if (!Visible || !VisibleAsMember)
				return;
			SolidBrush brBack = BackAsAround ? m_params.BackBrush_AsAround : m_params.BackBrush_Customized;
			grfx.FillRectangle(brBack, FrameArea);
			if (TitleExist)
				Auxi_Drawing.FillRectangle_Rounded(grfx, brBack, m_rcTitle, rTitle);
			if (DrawElems != null)
				DrawElems(grfx);
			Pen pen = m_params.FramePen;
			if (TitleExist)
			{
				RectangleF rcTextClip = RectangleF.FromLTRB(m_rcTitle.Left + 1, m_rcTitle.Top + 1, m_rcTitle.Right - 1, m_rcTitle.Bottom);
				grfx.SetClip(rcTextClip);
				Auxi_Drawing.Text(grfx, m_strTitle, TitleFont, 0, TitleColor, new PointF(m_rcTitle.Left + spaceTitleSide, m_rcTitle.Top), TextBasis.NW);
				grfx.ResetClip();
				// The part of the top under the title is left open.
				Auxi_Drawing.Rectangle_Rounded_LTRsides(grfx, pen, m_rcTitle, rTitle);
				if (m_rcTitle.Right < Right)
					grfx.DrawLine(pen, m_rcTitle.Right, Top, Right, Top);
				grfx.DrawLine(pen, Right, Top, Right, Bottom);
				grfx.DrawLine(pen, Right, Bottom, Left, Bottom);
				grfx.DrawLine(pen, Left, Bottom, Left, Top);
				if (Left < m_rcTitle.Left)
					grfx.DrawLine(pen, Left, Top, m_rcTitle.Left, Top);
			}
			else
				grfx.DrawRectangle(pen, Left, Top, Width, Height);
		}

		/// <summary>The delegate puts the group and then its elements at iPos.</summary>
		public void IntoMover(Mover mv, int iPos)
		{
			if (Visible)
				AllIntoMover(mv, iPos);
		}

		private void AdjustCursorPosition(PointF pt)
		{
			m_supervisor.MouseTraced = false;
			Cursor.Position = m_form.PointToScreen(Point.Round(pt));
			m_supervisor.MouseTraced = true;
		}

		public override void DefineCover()
		{
			CoverNode[] nodes = new CoverNode[2];
			if (TitleExist)
			{
				nodes[Node_Title] = new CoverNode(Node_Title, m_rcTitle);
				if (m_bTitleMovable)
					nodes[Node_Title].SetBehaviourCursor(Behaviour.Moveable, Cursors.SizeWE);
			}
			else
				nodes[Node_Title] = new CoverNode(Node_Title);
			nodes[Node_Body] = new CoverNode(Node_Body, FrameArea);
			cover = new Cover(nodes);
			if (!Movable)
				cover.SetNodeCursor(Node_Body, Cursors.NoMove2D);
			if (TransparentForMover)
				cover.SetBehaviour(Behaviour.Transparent);
		}

		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			if (catcher == MouseButtons.Left)
			{
				ptPressed = ptMouse;
				if (iNode == Node_Title && m_bTitleMovable)
				{
					// The grab point slides on a segment that keeps the title inside the frame width.
					m_dxShiftInsideTitle = ptMouse.X - m_rcTitle.Left;
					ptEndLeft = new PointF(Left + m_dxShiftInsideTitle, ptMouse.Y);
					ptEndRight = new PointF(Right - m_rcTitle.Width + m_dxShiftInsideTitle, ptMouse.Y);
				}
			}
		}

		public override void Move(int dx, int dy)
		{
			SizeF sz = new SizeF(dx, dy);
			for (int i = 0; i < m_ptsCorner.Length; i++)
				m_ptsCorner[i] += sz;
			if (TitleExist)
			{
				m_rcTitle.X += dx;
				m_rcTitle.Y += dy;
			}
			SynchroMoveElems(dx, dy);
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			if (iNode == Node_Title && TitleExist && m_bTitleMovable)
			{
				PointF ptNew = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndLeft, ptEndRight);
				m_rcTitle.X = ptNew.X - m_dxShiftInsideTitle;
				dxTitle = m_rcTitle.X - Left;
				DefineCover();
				AdjustCursorPosition(ptNew);
				return true;
			}
			if (Movable)
			{
				Move(dx, dy);
				return true;
			}
			AdjustCursorPosition(ptPressed);
			return false;
		}

		/// <summary>
		/// 10 strings: version, Left, Top, title, title shift and five flags; the looks go under
		/// name + "_params". The frame itself is rebuilt from the elements, so they must be
		/// restored before the group.
		/// </summary>
		public void IntoRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				regkey.SetValue(nameMain + strAdd, new string[] {
					m_version.ToString(),
					Left.ToString(),
					Top.ToString(),
					m_strTitle,
					dxTitle.ToString(),
					m_bTitleMovable.ToString(),
					Movable.ToString(),
					Visible.ToString(),
					VisibleAsMember.ToString(),
					TransparentForMover.ToString() },
					RegistryValueKind.MultiString);
				m_params.IntoRegistry(regkey, nameMain + strAdd + "_params");
			}
			catch
			{
			}
		}

		public static Group_ElasticFrame FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd,
													  Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems,
													  Delegate_Move onSynchroMoveElems, Delegate_IntoMover onIntoMoverGroup)
		{
			try
			{
				string[] strs = (string[])regkey.GetValue(nameMain + strAdd);
				if (frm == null || mvr == null || strs == null || strs.Length != 10 || Convert.ToInt32(strs[0]) != 823)
					return null;
				GroupGeneralParams prms = GroupGeneralParams.FromRegistry(frm, regkey, nameMain + strAdd + "_params");
				if (prms == null)
					return null;
				Group_ElasticFrame grp = new Group_ElasticFrame(frm, mvr, Auxi_Convert.ToPointF(strs, 1), prms, strs[3],
																onCalcElemsArea, onDrawElems, onSynchroMoveElems, onIntoMoverGroup);
				grp.dxTitle = Convert.ToSingle(strs[4]);
				grp.CalcTitleArea();
				grp.TitleMovable = Convert.ToBoolean(strs[5]);
				grp.Movable = Convert.ToBoolean(strs[6]);
				grp.Visible = Convert.ToBoolean(strs[7]);
				grp.VisibleAsMember = Convert.ToBoolean(strs[8]);
				grp.TransparentForMover = Convert.ToBoolean(strs[9]);
				return grp;
			}
			catch
			{
				return null;
			}
		}
	}
}

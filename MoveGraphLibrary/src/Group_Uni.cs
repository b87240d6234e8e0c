/*
 * Implements a rectangular group frame with an optional title tab drawn above its top edge, whose
 * contents come entirely through delegates: the owner computes the elements' area, draws them,
 * moves them with the frame and registers them with a Mover. Geometry is four corner points plus a
 * title rectangle whose horizontal offset from the left edge is kept in dxTitle, and many setters
 * rebuild the mouse-sensitive cover through DefineCover after changing it. A mouse drag starts in
 * Press, which records segment ends or a confining rectangle, and continues in repeated MoveNode
 * calls that reshape or move the frame, report it through the frame-change delegate and put the
 * cursor back on allowed positions. The state can be saved to and restored from the registry or a
 * binary stream.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
	public class Group_Uni : GraphicalObject
	{
		/// <summary>
		/// Prefix of the registry value names; the parameters are stored under this prefix plus the
		/// caller's suffix plus "_params".
		/// </summary>
		private const string nameMain = "Group_Uni_";

		private Form m_form;
		/// <summary>
		/// The Mover whose MouseTraced flag is switched off while the cursor is repositioned by
		/// code.
		/// </summary>
		private Mover m_supervisor;
		/// <summary>
		/// Corners in the order left-top, right-top, right-bottom, left-bottom; Left and Top read
		/// index 0, Right index 1, Bottom index 3, and FrameArea spans indices 0 and 2.
		/// </summary>
		private PointF[] m_ptsCorner;
		/// <summary>
		/// Title tab; it sits directly above Top with its bottom on the frame's top line, and is
		/// only used while the title string is non-empty.
		/// </summary>
		private RectangleF m_rcTitle;
		private SizeF m_sizeTitle;
		/// <summary>
		/// Offset of the tab from the frame's left edge; CalcTitleArea places the tab from it and
		/// writes back the clamped value.
		/// </summary>
		private float dxTitle;
		private GroupGeneralParams m_params;
		private AccessType m_accessType;
		private Delegate_Bounds CalcElemsArea;
		private Delegate_Draw DrawElems;
		protected Delegate_Move SynchroMoveElems;
		private Delegate_Rect FrameChanged;
		private Delegate_IntoMover AllIntoMover;
		/// <summary>
		/// Distance between the press point and the tab's left edge, kept during a title drag so
		/// the tab does not jump under the cursor.
		/// </summary>
		private float m_dxShiftInsideTitle;
		/// <summary>
		/// Ends of the segment the cursor may travel along during a border or title drag; set in
		/// Press, read in MoveNode.
		/// </summary>
		private PointF ptEndIn;
		private PointF ptEndOut;
		/// <summary>
		/// Mouse point at press; the cursor is returned here when an unmovable body is dragged.
		/// </summary>
		private PointF ptPressed;
		/// <summary>
		/// Rectangle that confines a dragged corner; filled in Press and read in MoveNode.
		/// </summary>
		private RectangleF rcForPressedMouse;
		/// <summary>
		/// Format number written first in registry and file records; both readers accept only 823.
		/// </summary>
		private int m_version = 823;
		/// <summary>
		/// Corner radius of the rounded title tab.
		/// </summary>
		private float rTitle = 5f;
		private string m_strTitle = "";
		private bool m_bTitleMovable = true;
		private bool bResizable = true;
		private RectangleF m_rcLimit = RectangleF.Empty;
		/// <summary>
		/// Added to the measured text height to get the tab height.
		/// </summary>
		private float extraTitleHeight = 2f;

		/// <summary>
		/// Constructor the others chain to. The frame is stretched to at least the minimum size:
		/// Left 10 and Right 30 give Right = max(10 + 40, 30) = 50. The corners must exist before
		/// CalcTitleArea, which reads Left, Top, Width and Right, and onFrameChange is invoked at
		/// the end, so a null delegate there throws.
		/// </summary>
		public Group_Uni(	Form frm, Mover mvr,
											RectangleF rcFrame,
											GroupGeneralParams grp_params, string str_title, RectangleF rc_limit,
											Delegate_Bounds onCalcElemsArea,
											Delegate_Draw onDrawElems,
											Delegate_Move onSynchroMoveElems,
											Delegate_Rect onFrameChange,
											Delegate_IntoMover onIntoMoverGroup	)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_params = grp_params;
			// A null or empty title leaves m_sizeTitle at zero and no tab is laid out.
			if (string.IsNullOrEmpty(str_title))
				m_strTitle = "";
			else
			{
				m_strTitle = str_title;
				m_sizeTitle = Auxi_Geometry.String_Measure(m_form, m_strTitle, m_params.TitleFont);
			}
			CalcElemsArea = onCalcElemsArea;
			DrawElems = onDrawElems;
			SynchroMoveElems = onSynchroMoveElems;
			FrameChanged = onFrameChange;
			AllIntoMover = onIntoMoverGroup;
			float L = rcFrame.Left;
			float R = Math.Max(L + Group_Uni.minWidth, rcFrame.Right);
			float T = rcFrame.Top;
			float B = Math.Max(T + Group_Uni.minHeight, rcFrame.Bottom);
			m_ptsCorner = Auxi_Geometry.Rectangle_Corners(L, T, R, B);
			CalcTitleArea();
			// LimitationByRectangle returns the access type and also writes into m_rcLimit the
			// limiting rectangle that Draw and DefineCover read.
			m_accessType = Auxi_Geometry.LimitationByRectangle(rc_limit, out m_rcLimit);
			FrameChanged(FrameArea);
		}

		/// <summary>
		/// The shorter constructors fill in defaults: parameters built for the form, an empty
		/// title, or RectangleF.Empty as the limit.
		/// </summary>
		public Group_Uni(	Form frm, Mover mvr,
											RectangleF rcFrame,
											string str_title, RectangleF rc_limit,
											Delegate_Bounds onCalcElemsArea,
											Delegate_Draw onDrawElems,
											Delegate_Move onSynchroMoveElems,
											Delegate_Rect onFrameChange,
											Delegate_IntoMover onIntoMoverGroup	)
			: this(frm, mvr, rcFrame, new GroupGeneralParams(frm), str_title, rc_limit, onCalcElemsArea, onDrawElems, onSynchroMoveElems, onFrameChange, onIntoMoverGroup)
		{
		}

		public Group_Uni(	Form frm, Mover mvr,
											RectangleF rcFrame, RectangleF rc_limit,
											Delegate_Bounds onCalcElemsArea,
											Delegate_Draw onDrawElems,
											Delegate_Move onSynchroMoveElems,
											Delegate_Rect onFrameChange,
											Delegate_IntoMover onIntoMoverGroup	)
			: this(frm, mvr, rcFrame, new GroupGeneralParams(frm), "", rc_limit, onCalcElemsArea, onDrawElems, onSynchroMoveElems, onFrameChange, onIntoMoverGroup)
		{
		}

		public Group_Uni(	Form frm, Mover mvr,
											RectangleF rcFrame,
											GroupGeneralParams grp_params, string str_title,
											Delegate_Bounds onCalcElemsArea,
											Delegate_Draw onDrawElems,
											Delegate_Move onSynchroMoveElems,
											Delegate_Rect onFrameChange,
											Delegate_IntoMover onIntoMoverGroup	)
			: this(frm, mvr, rcFrame, grp_params, str_title, RectangleF.Empty, onCalcElemsArea, onDrawElems, onSynchroMoveElems, onFrameChange, onIntoMoverGroup)
		{
		}

		public Group_Uni(	Form frm, Mover mvr,
											RectangleF rcFrame,
											string str_title,
											Delegate_Bounds onCalcElemsArea,
											Delegate_Draw onDrawElems,
											Delegate_Move onSynchroMoveElems,
											Delegate_Rect onFrameChange,
											Delegate_IntoMover onIntoMoverGroup	)
			: this(frm, mvr, rcFrame, new GroupGeneralParams(frm), str_title, RectangleF.Empty, onCalcElemsArea, onDrawElems, onSynchroMoveElems, onFrameChange, onIntoMoverGroup)
		{
		}

		public Group_Uni(	Form frm, Mover mvr,
											RectangleF rcFrame,
											Delegate_Bounds onCalcElemsArea,
											Delegate_Draw onDrawElems,
											Delegate_Move onSynchroMoveElems,
											Delegate_Rect onFrameChange,
											Delegate_IntoMover onIntoMoverGroup	)
			: this(frm, mvr, rcFrame, new GroupGeneralParams(frm), "", RectangleF.Empty, onCalcElemsArea, onDrawElems, onSynchroMoveElems, onFrameChange, onIntoMoverGroup)
		{
		}

		/// <summary>
		/// The getter returns false and the sealed modifier keeps derived classes from overriding
		/// it.
		/// </summary>
		public sealed override bool ShowCover
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Lays out the tab from dxTitle: its width is the text width plus 6 on each side but never
		/// more than the frame width, and a tab passing the right edge is pushed back. Example:
		/// Left 100, Right 160, text 80 wide and dxTitle 20 give width min(92, 60) = 60 and X 120;
		/// the right edge 180 exceeds 160, so X becomes 100 and dxTitle is rewritten to 0.
		/// </summary>
		private void CalcTitleArea()
		{
			if (!string.IsNullOrEmpty(m_strTitle))
			{
				m_sizeTitle = Auxi_Geometry.String_Measure(m_form, m_strTitle, m_params.TitleFont);
				float hht = m_sizeTitle.Height + this.extraTitleHeight;
				m_rcTitle = new RectangleF(this.Left + this.dxTitle, this.Top - hht, Math.Min(spaceTitleSide * 2 + m_sizeTitle.Width, this.Width), hht);
				if (this.m_rcTitle.Right > this.Right)
					this.m_rcTitle.X = this.Right - this.m_rcTitle.Width;
				this.dxTitle = this.m_rcTitle.Left - this.Left;
			}
		}

		private static float spaceTitleSide = 6f;

		/// <summary>
		/// Computed by the owner's delegate on each read; the group keeps no copy.
		/// </summary>
		public RectangleF ElementsArea
		{
			get
			{
				return CalcElemsArea();
			}
		}

		public GroupGeneralParams GeneralParameters
		{
			get
			{
				return m_params;
			}
		}

		public AccessType AccessType
		{
			get
			{
				return m_accessType;
			}
		}

		public RectangleF AreaOfLimit
		{
			get
			{
				return m_rcLimit;
			}
			// Changing the limit rebuilds the cover, because DefineCover builds the surrounding
			// transparent nodes from m_rcLimit.
			set
			{
				m_accessType = Auxi_Geometry.LimitationByRectangle(value, out m_rcLimit);
				DefineCover();
			}
		}

		public Form ParentForm
		{
			get
			{
				return m_form;
			}
		}

		public Mover Supervisor
		{
			get
			{
				return m_supervisor;
			}
		}

		/// <summary>
		/// Replaces the parameters with the result of src's Copy() while keeping this group's title
		/// text and frame, then lays out the tab again because the title font may differ.
		/// </summary>
		public void CopyView(Group_Uni src)
		{
			m_params = src.GeneralParameters.Copy();
			CalcTitleArea();
			DefineCover();
		}

		/// <summary>
		/// Wraps the frame around the owner's elements, taking DefaultFrameSpaces as left, top,
		/// right and bottom margins while keeping the minimum size. With elements starting at x 50
		/// and a left margin of 10, L is 40 and R is at least 80. The tab is then reset to the left
		/// edge before the cover is rebuilt.
		/// </summary>
		public void FrameByElements()
		{
			RectangleF rcElems = CalcElemsArea();
			float[] spaces = GroupGeneralParams.DefaultFrameSpaces;
			float L = rcElems.Left - spaces[0];
			float T = rcElems.Top - spaces[1];
			float R = Math.Max(L + minWidth, rcElems.Right + spaces[2]);
			float B = Math.Max(T + minHeight, rcElems.Bottom + spaces[3]);
			m_ptsCorner = Auxi_Geometry.Rectangle_Corners(L, T, R, B);
			FrameChanged(FrameArea);
			TitleShift = 0;
			DefineCover();
		}

		/// <summary>
		/// Only passes the current frame to the owner's frame-change delegate.
		/// </summary>
		public void ElementsLimitByFrame()
		{
			FrameChanged(FrameArea);
		}

		/// <summary>
		/// Puts the frame at rc (no minimum check), re-fits the title and reports the new frame.
		/// </summary>
		protected void SetFrame(RectangleF rc)
		{
			m_ptsCorner = Auxi_Geometry.Rectangle_Corners(rc);
			// The tab is clamped before DefineCover because the title node is built from
			// m_rcTitle.
			TitleAreaAdjust();
			DefineCover();
			FrameChanged(FrameArea);
		}

		public PointF Location
		{
			get
			{
				return this.m_ptsCorner[0];
			}
			set
			{
				// Moves by whole pixels through Move: Convert.ToInt32 rounds halves to even, so an
				// offset of 2.5 moves by 2 and the new Location can differ from value by a
				// fraction.
				Move(Convert.ToInt32(value.X - this.Left), Convert.ToInt32(value.Y - this.Top));
			}
		}

		public RectangleF FrameArea
		{
			get
			{
				return RectangleF.FromLTRB(m_ptsCorner[0].X, m_ptsCorner[0].Y, m_ptsCorner[2].X, m_ptsCorner[2].Y);
			}
		}

		/// <summary>
		/// With a title the tab lies above Top, so the union's Top is the tab's top.
		/// </summary>
		public RectangleF RectAround
		{
			get
			{
				RectangleF rc = FrameArea;
				if (TitleExist)
					rc = RectangleF.Union(rc, this.m_rcTitle);
				return rc;
			}
		}

		public float Left
		{
			get
			{
				return this.m_ptsCorner[0].X;
			}
		}

		public float Right
		{
			get
			{
				return this.m_ptsCorner[1].X;
			}
		}

		public float Top
		{
			get
			{
				return this.m_ptsCorner[0].Y;
			}
		}

		public float Bottom
		{
			get
			{
				return this.m_ptsCorner[3].Y;
			}
		}

		public float Width
		{
			get
			{
				return this.Right - this.Left;
			}
			set
			{
				// Values outside 40..4000 are ignored without notice; a valid width moves only the
				// right corners, so the left edge stays put.
				if (minWidth <= value && value <= maxWidth)
				{
					this.m_ptsCorner[1].X = this.m_ptsCorner[2].X = this.m_ptsCorner[0].X + value;
					this.DefineCover();
					ElementsLimitByFrame();
				}
			}
		}

		public float Height
		{
			get
			{
				return this.Bottom - this.Top;
			}
			set
			{
				// Same rule as Width, within 25..4000, moving only the bottom corners.
				if (minHeight <= value && value <= maxHeight)
				{
					this.m_ptsCorner[3].Y = this.m_ptsCorner[2].Y = this.m_ptsCorner[0].Y + value;
					this.DefineCover();
					ElementsLimitByFrame();
				}
			}
		}

		public static float MinimumWidth
		{
			get
			{
				return minWidth;
			}
		}

		public static float MaximumWidth
		{
			get
			{
				return maxWidth;
			}
		}

		public static float MinimumHeight
		{
			get
			{
				return minHeight;
			}
		}

		public static float MaximumHeight
		{
			get
			{
				return maxHeight;
			}
		}

		public bool TitleExist
		{
			get
			{
				return !string.IsNullOrEmpty(m_strTitle);
			}
		}

		public string Title
		{
			get
			{
				if (!TitleExist)
					return "";
				return m_strTitle;
			}
			set
			{
				// Measures the new text and lays out the tab from the current dxTitle; the cover
				// is not rebuilt here.
				m_strTitle = value;
				m_sizeTitle = Auxi_Geometry.String_Measure(m_form, m_strTitle, m_params.TitleFont);
				CalcTitleArea();
			}
		}

		public Color TitleColor
		{
			get
			{
				return m_params.TitleColor;
			}
			set
			{
				m_params.TitleColor = value;
			}
		}

		public Font TitleFont
		{
			get
			{
				return m_params.TitleFont;
			}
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

		/// <summary>
		/// Equals the tab height when a title exists, since the tab's bottom sits on Top, and zero
		/// otherwise.
		/// </summary>
		public float TitleProminence
		{
			get
			{
				return this.Top - this.RectAround.Top;
			}
		}

		public RectangleF TitleArea
		{
			get
			{
				if (TitleExist)
					return m_rcTitle;
				return RectangleF.Empty;
			}
		}

		/// <summary>
		/// The getter reads the tab position even without a title; the setter ignores negative
		/// values and untitled groups, and CalcTitleArea may lower the value to keep the tab inside
		/// the right edge.
		/// </summary>
		public float TitleShift
		{
			get
			{
				return this.m_rcTitle.X - this.Left;
			}
			set
			{
				if (TitleExist && value >= 0)
				{
					this.dxTitle = value;
					CalcTitleArea();
					DefineCover();
				}
			}
		}

		/// <summary>
		/// Tab position as a fraction of its free travel. With Width 200 and tab width 92 the tab
		/// can move 108, so a coefficient of 0.5 puts dxTitle at 54; a tab as wide as the frame
		/// reads as 0, and the setter clamps its input to 0..1.
		/// </summary>
		public double TitleAlignmentCoef
		{
			get
			{
				float cf = 0;
				if (TitleExist && this.Width > this.m_rcTitle.Width)
					cf = (float)((this.dxTitle) / (this.Width - this.m_rcTitle.Width));
				return cf;
			}
			set
			{
				if (TitleExist)
				{
					double cf = Math.Min(Math.Max(0, value), 1);
					this.dxTitle = (float)((this.Width - this.m_rcTitle.Width) * cf);
					CalcTitleArea();
					DefineCover();
				}
			}
		}

		public bool BackAsAround
		{
			get
			{
				return m_params.BackAsAround;
			}
			set
			{
				m_params.BackAsAround = value;
			}
		}

		public SolidBrush BackBrush_Customized
		{
			get
			{
				return m_params.BackBrush_Customized;
			}
			set
			{
				m_params.BackBrush_Customized = value;
			}
		}

		public Color BackColor_Customized
		{
			get
			{
				return m_params.BackColor_Customized;
			}
			set
			{
				m_params.BackColor_Customized = value;
			}
		}

		public SolidBrush BackBrush_byDefault
		{
			get
			{
				return m_params.BackBrush_AsAround;
			}
		}

		/// <summary>
		/// Derived from the customized background's alpha: alpha 255 reads as 0 and alpha 0 as 1.
		/// Setting 0.25 gives alpha Convert.ToInt32(255 * 0.75) = 191 while the RGB components are
		/// kept.
		/// </summary>
		public double Transparency
		{
			get
			{
				return 1 - ((double)this.BackColor_Customized.A) / 255;
			}
			set
			{
				Color cl = this.BackColor_Customized;
				this.BackColor_Customized = Color.FromArgb(Convert.ToInt32(255 * (1 - Math.Min(Math.Max(0, value), 1))), cl.R, cl.G, cl.B);
			}
		}

		public Color FrameColor
		{
			get
			{
				return m_params.FrameColor;
			}
			set
			{
				m_params.FrameColor = value;
			}
		}

		public float FrameLineWidth
		{
			get
			{
				return m_params.FrameLineWidth;
			}
			set
			{
				m_params.FrameLineWidth = value;
			}
		}

		public DashStyle FrameStyle
		{
			get
			{
				return m_params.FrameStyle;
			}
			set
			{
				m_params.FrameStyle = value;
			}
		}

		public bool Resizable
		{
			get
			{
				return bResizable;
			}
			set
			{
				bResizable = value;
				DefineCover();
			}
		}

		public bool TitleMovable
		{
			get
			{
				return m_bTitleMovable;
			}
			set
			{
				m_bTitleMovable = value;
				DefineCover();
			}
		}

		/// <summary>
		/// Declared with new, so the cover is rebuilt only when the property is set through a
		/// Group_Uni-typed reference.
		/// </summary>
		public new bool Movable
		{
			get
			{
				return base.Movable;
			}
			set
			{
				base.Movable = value;
				DefineCover();
			}
		}

		/// <summary>
		/// Virtual, so a Group_UniAdv caught as a Group_Uni still opens its own tuning form.
		/// </summary>
		public virtual void Modify(EventHandler onChanged, Point ptScreen)
		{
			// While TuningForm holds a form, further calls do nothing. The onChanged handler is
			// subscribed to the form's Changed event before the form is shown.
			if (TuningForm == null)
			{
				Form_Tuning_Group_Uni frm = new Form_Tuning_Group_Uni(ptScreen);
				frm.Owner = ParentForm;
				frm.InitParams(this);
				TuningForm = frm;
				if (onChanged != null)
					frm.Changed += new EventHandler(onChanged.Invoke);
				frm.Show();
			}
		}

		private Form_Tuning_Group_Uni formTuning = null;

		public Form_Tuning_Group_Uni TuningForm
		{
			get
			{
				return formTuning;
			}
			set
			{
				formTuning = value;
			}
		}

		/// <summary>
		/// Closes the form but does not clear formTuning itself.
		/// </summary>
		public virtual void CloseTuningForm()
		{
			if (formTuning != null)
				formTuning.Close();
		}

		/// <summary>
		/// Paints in layers: background of frame and tab, the owner's elements clipped to the frame
		/// interior, the title text clipped to the tab interior, then the outline. Each clip is
		/// intersected with AreaOfLimit when one is set, and nothing is drawn unless both Visible
		/// and VisibleAsMember are true.
		/// </summary>
		public void Draw(Graphics grfx)
		{
			if (Visible && VisibleAsMember)
			{
				if (this.AreaOfLimit != RectangleF.Empty)
					grfx.SetClip(this.AreaOfLimit);
				// BackAsAround picks the default brush from the parameters; otherwise the
				// customized brush is used.
				SolidBrush brPaint = this.BackAsAround ? this.BackBrush_byDefault : BackBrush_Customized;
				grfx.FillRectangle(brPaint, this.FrameArea);
				if (this.TitleExist)
					Auxi_Drawing.FillRectangle_Rounded(grfx, brPaint, this.m_rcTitle, this.rTitle);
				if (DrawElems != null)
				{
					// Inset by one pixel so the elements cannot paint over the frame line.
					RectangleF rcDraw = RectangleF.FromLTRB(Left + 1, Top + 1, Right - 1, Bottom - 1);
					if (this.AreaOfLimit == RectangleF.Empty)
						grfx.SetClip(rcDraw);
					else
						grfx.SetClip(RectangleF.Intersect(rcDraw, this.AreaOfLimit));
					DrawElems(grfx);
					grfx.ResetClip();
				}
				if (TitleExist)
				{
					// The bottom is not inset, so the text may reach the frame's top line.
					RectangleF rcDraw = RectangleF.FromLTRB(m_rcTitle.Left + 1, m_rcTitle.Top + 1, m_rcTitle.Right - 1, m_rcTitle.Bottom);
					if (this.AreaOfLimit == RectangleF.Empty)
						grfx.SetClip(rcDraw);
					else
						grfx.SetClip(RectangleF.Intersect(rcDraw, this.AreaOfLimit));
					Auxi_Drawing.Text(grfx, m_strTitle, TitleFont, 0, TitleColor, new PointF(m_rcTitle.Left + Group_Uni.spaceTitleSide, m_rcTitle.Top), TextBasis.NW);
					// The clip goes back to the limit, or is removed, before the outline, which
					// lies outside the inset clip rectangles.
					if (this.AreaOfLimit != RectangleF.Empty)
						grfx.SetClip(AreaOfLimit);
					else
						grfx.ResetClip();
					Auxi_Drawing.Rectangle_Rounded_LTRsides(grfx, this.m_params.FramePen, this.m_rcTitle, this.rTitle);
					// Under the tab the frame's top line is drawn with BoundaryPen; the parts of
					// the top line on either side of the tab use FramePen.
					grfx.DrawLine(this.m_params.BoundaryPen, m_rcTitle.Left, Top, m_rcTitle.Right, Top);
					if (m_rcTitle.Right < Right)
						grfx.DrawLine(this.m_params.FramePen, m_rcTitle.Right, Top, Right, Top);
					grfx.DrawLine(this.m_params.FramePen, Right, Top, Right, Bottom);
					grfx.DrawLine(this.m_params.FramePen, Right, Bottom, Left, Bottom);
					grfx.DrawLine(this.m_params.FramePen, Left, Bottom, Left, Top);
					if (Left < m_rcTitle.Left)
						grfx.DrawLine(this.m_params.FramePen, Left, Top, m_rcTitle.Left, Top);
				}
				else
				{
					if (this.AreaOfLimit != RectangleF.Empty)
						grfx.SetClip(this.AreaOfLimit);
					else
						grfx.ResetClip();
					grfx.DrawRectangle(this.m_params.FramePen, Left, Top, Width, Height);
				}
				grfx.ResetClip();
			}
		}

		public void IntoMover(Mover mv, int iPos)
		{
			// Registration is left wholly to the owner's delegate, and hidden groups are not
			// registered.
			if (Visible)
				AllIntoMover(mv, iPos);
		}

		/// <summary>
		/// MouseTraced is switched off while Cursor.Position is set and then set to true whatever
		/// it was before; pt is in form client coordinates and is rounded to the nearest pixel.
		/// </summary>
		protected void AdjustCursorPosition(PointF pt)
		{
			this.m_supervisor.MouseTraced = false;
			Cursor.Position = m_form.PointToScreen(Point.Round(pt));
			this.m_supervisor.MouseTraced = true;
		}

		/// <summary>
		/// Builds a new cover of 14 nodes: the array first goes to
		/// Nodes_Rectangle_TransparentAround with m_rcLimit, then slots 4..7 get corner circles of
		/// radius 4, 8..11 border strips 3 wide, 12 the title and 13 the body polygon. A
		/// non-resizable group gets nodes built from the index alone in slots 4..11, so the
		/// numbering Press and MoveNode rely on stays the same.
		/// </summary>
		public override void DefineCover()
		{
			CoverNode[] nodes = new CoverNode[Node_Body + 1];
			Auxi_Common.Nodes_Rectangle_TransparentAround(nodes, m_rcLimit);
			if (Resizable)
			{
				float wBorder = 3;
				float rCorner = 4;
				nodes[Group_Uni.Node_Corner_LT] = new CoverNode(Group_Uni.Node_Corner_LT, m_ptsCorner[0], rCorner, Cursors.SizeNWSE);
				nodes[Group_Uni.Node_Corner_RT] = new CoverNode(Group_Uni.Node_Corner_RT, m_ptsCorner[1], rCorner, Cursors.SizeNESW);
				nodes[Group_Uni.Node_Corner_RB] = new CoverNode(Group_Uni.Node_Corner_RB, m_ptsCorner[2], rCorner, Cursors.SizeNWSE);
				nodes[Group_Uni.Node_Corner_LB] = new CoverNode(Group_Uni.Node_Corner_LB, m_ptsCorner[3], rCorner, Cursors.SizeNESW);
				nodes[Group_Uni.Node_Border_Left] = new CoverNode(Group_Uni.Node_Border_Left, m_ptsCorner[0], m_ptsCorner[3], wBorder, Cursors.SizeWE);
				nodes[Group_Uni.Node_Border_Right] = new CoverNode(Group_Uni.Node_Border_Right, m_ptsCorner[1], m_ptsCorner[2], wBorder, Cursors.SizeWE);
				nodes[Group_Uni.Node_Border_Top] = new CoverNode(Group_Uni.Node_Border_Top, m_ptsCorner[0], m_ptsCorner[1], wBorder, Cursors.SizeNS);
				nodes[Group_Uni.Node_Border_Bottom] = new CoverNode(Group_Uni.Node_Border_Bottom, m_ptsCorner[3], m_ptsCorner[2], wBorder, Cursors.SizeNS);
			}
			else
				for (int i = Node_Corner_LT; i <= Node_Border_Bottom; i++)
					nodes[i] = new CoverNode(i);
			// The title gets its own node only while the tab is narrower than the frame, since a
			// full-width tab has no room to slide; an unmovable title keeps the node with the
			// NoMove2D cursor.
			if (this.TitleExist && this.m_rcTitle.Width < this.Width)
				nodes[Group_Uni.Node_Title] = new CoverNode(Group_Uni.Node_Title, m_rcTitle, this.m_bTitleMovable ? Cursors.SizeWE : Cursors.NoMove2D);
			else
				nodes[Group_Uni.Node_Title] = new CoverNode(Group_Uni.Node_Title);
			nodes[Node_Body] = new CoverNode(Node_Body, m_ptsCorner);
			cover = new Cover(nodes);
			// Applied after the Cover is built, so a non-movable body and TransparentForMover hold
			// through each rebuild.
			if (!Movable)
				cover.SetNodeCursor(Node_Body, Cursors.NoMove2D);
			if (this.TransparentForMover)
				this.cover.SetBehaviour(Behaviour.Transparent);
		}

		/// <summary>
		/// Prepares the drag that MoveNode continues; only the left button does anything.
		/// </summary>
		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			if (catcher == MouseButtons.Left)
			{
				if (iNode < Node_Title)
				{
					PointF ptNrst;
					// Nodes 4..11 map to RectBorderPart 0..7, corners first and then borders.
					// Rectangle_BorderPress receives the size limits and fills ptEndIn, ptEndOut
					// and rcForPressedMouse for MoveNode, and the cursor is then placed on ptNrst.
					RectBorderPart part = (RectBorderPart)(iNode - Node_Corner_LT);
					RectRange limits = new RectRange(minWidth, maxWidth, minHeight, maxHeight);
					Auxi_Geometry.Rectangle_BorderPress(ptMouse, part, m_ptsCorner, limits, out ptNrst, out ptEndIn, out ptEndOut, out rcForPressedMouse);
					AdjustCursorPosition(ptNrst);
				}
				else if (iNode == Node_Title)
				{
					ptPressed = ptMouse;
					if (this.m_rcTitle.Width < this.Width)
					{
						if (this.m_bTitleMovable)
						{
							// The segment covers each tab position from the left edge to the right
							// edge. Example: Left 100, Right 300, a tab 92 wide starting at 110
							// and a press at 130 give a shift of 20 and a segment from x 120 to x
							// 228.
							this.m_dxShiftInsideTitle = ptMouse.X - m_rcTitle.Left;
							this.ptEndIn = new PointF(this.Left + this.m_dxShiftInsideTitle, ptMouse.Y);
							this.ptEndOut = new PointF(this.Right - this.m_rcTitle.Width + this.m_dxShiftInsideTitle, ptMouse.Y);
						}
					}
					else
						ptEndIn = ptEndOut = ptPressed;
				}
				else
					ptPressed = ptMouse;
			}
		}

		/// <summary>
		/// Shifts corners and tab by whole pixels, then asks the owner to move its elements and
		/// passes on the new frame; the cover is not rebuilt here.
		/// </summary>
		public override void Move(int dx, int dy)
		{
			SizeF sz = new SizeF(dx, dy);
			for (int i = 0; i < 4; i++)
				m_ptsCorner[i] = m_ptsCorner[i] + sz;
			if (TitleExist)
			{
				m_rcTitle.X += dx;
				m_rcTitle.Y += dy;
			}
			SynchroMoveElems(dx, dy);
			FrameChanged(FrameArea);
		}

		/// <summary>
		/// Returns true when the frame moved or changed size; a title slide returns false, as do
		/// other buttons and a drag of an unmovable body.
		/// </summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			bool isChanged = false;
			if (catcher == MouseButtons.Left)
			{
				PointF ptNrst;
				int iCorner = iNode - Node_Corner_LT;
				if (iNode < Node_Border_Left)
				{
					// Inside the rectangle set at press the corner follows the mouse; outside it,
					// the corner goes to the nearest point on that rectangle's border and the
					// cursor is moved there.
					bool bKeep = rcForPressedMouse.Contains(ptMouse);
					if (bKeep)
						m_ptsCorner[iCorner] = ptMouse;
					else
						m_ptsCorner[iCorner] = Auxi_Geometry.Polyline_NearestPoint(ptMouse, Auxi_Geometry.Rectangle_Border(rcForPressedMouse));
					// iCorner 0..3 is both the index into m_ptsCorner and the matching
					// RectBorderPart; Rectangle_AdjustToCornerMove then updates the corner array
					// for the moved corner.
					Auxi_Geometry.Rectangle_AdjustToCornerMove((RectBorderPart)iCorner, m_ptsCorner);
					TitleAreaAdjust();
					DefineCover();
					if (!bKeep)
						AdjustCursorPosition(m_ptsCorner[iCorner]);
					FrameChanged(FrameArea);
					isChanged = true;
				}
				else if (iNode < Node_Title)
				{
					// The border follows the point of the press-time segment nearest the mouse,
					// and the cursor is put on that point so it stays on the border.
					ptNrst = Auxi_Geometry.Segment_NearestPoint(ptMouse, this.ptEndIn, this.ptEndOut);
					Auxi_Geometry.Rectangle_AdjustToSideMove((RectBorderPart)iCorner, ptNrst, m_ptsCorner);
					TitleAreaAdjust();
					DefineCover();
					AdjustCursorPosition(ptNrst);
					FrameChanged(FrameArea);
					isChanged = true;
				}
				else if (iNode == Node_Title && this.m_bTitleMovable)
				{
					// With the example from Press, a mouse at x 250 is held at 228, so the tab's X
					// becomes 208 and its right edge meets the frame's right edge at 300.
					ptNrst = Auxi_Geometry.Segment_NearestPoint(ptMouse, this.ptEndIn, this.ptEndOut);
					this.m_rcTitle.X = ptNrst.X - this.m_dxShiftInsideTitle;
					dxTitle = this.m_rcTitle.X - this.Left;
					DefineCover();
					AdjustCursorPosition(ptNrst);
				}
				else if (Movable)
				{
					Move(dx, dy);
					isChanged = true;
				}
				else
					AdjustCursorPosition(ptPressed);
			}
			return isChanged;
		}

		/// <summary>
		/// Unlike CalcTitleArea, keeps the tab's current X and clamps it on both sides after a
		/// resize, places the tab again directly above the new Top and stores the resulting offset
		/// in dxTitle.
		/// </summary>
		private void TitleAreaAdjust()
		{
			if (TitleExist)
			{
				m_rcTitle.Y = this.Top - (m_sizeTitle.Height + this.extraTitleHeight);
				m_rcTitle.Width = Math.Min(Group_Uni.spaceTitleSide * 2 + m_sizeTitle.Width, this.Width);
				if (this.m_rcTitle.Left < this.Left)
					this.m_rcTitle.X = this.Left;
				else if (this.m_rcTitle.Right > this.Right)
					this.m_rcTitle.X = this.Right - this.m_rcTitle.Width;
				this.dxTitle = this.m_rcTitle.X - this.Left;
			}
		}

		/// <summary>
		/// Writes one multi-string value of 17 entries: version, left, top, width, height, title,
		/// the limit's left, top, width and height, then the title shift and flags; parameters go
		/// to a second value. FromRegistry reads entries by these positions, so order and count
		/// must match, and any exception here is swallowed.
		/// </summary>
		public void IntoRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				// A null title is replaced by an empty string before writing.
				if (string.IsNullOrEmpty(this.m_strTitle))
					this.m_strTitle = "";
				regkey.SetValue(Group_Uni.nameMain + strAdd, new string[] {
																																								this.m_version.ToString(),
																																								this.Left.ToString(),
																																								this.Top.ToString(),
																																								this.Width.ToString(),
																																								this.Height.ToString(),
																																								this.m_strTitle,
																																								this.m_rcLimit.Left.ToString(),
																																								this.m_rcLimit.Top.ToString(),
																																								this.m_rcLimit.Width.ToString(),
																																								this.m_rcLimit.Height.ToString(),
																																								this.TitleShift.ToString(),
																																								this.TitleMovable.ToString(),
																																								this.Resizable.ToString(),
																																								this.Movable.ToString(),
																																								this.Visible.ToString(),
																																								this.VisibleAsMember.ToString(),
																																								this.TransparentForMover.ToString()
																																						},
									RegistryValueKind.MultiString);
				this.m_params.IntoRegistry(regkey, Group_Uni.nameMain + strAdd + "_params");
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds a plain Group_Uni through the protected overload, which does the reading and
		/// applies the flags.
		/// </summary>
		public static Group_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd, Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems, Delegate_Move onSynchroMoveElems, Delegate_Rect onFrameChange, Delegate_IntoMover onIntoMoverGroup)
		{
			return FromRegistry(frm, regkey, strAdd, (rcFrame, prams, title, rcLimit) =>
				new Group_Uni(frm, mvr, rcFrame, prams, title, rcLimit, onCalcElemsArea, onDrawElems, onSynchroMoveElems, onFrameChange, onIntoMoverGroup));
		}

		/// <summary>
		/// Reads the record and lets create build the group (this class or a derived one) from the
		/// frame, parameters, title and limit; the flags are then set on it.
		/// </summary>
		protected static Group_Uni FromRegistry(Form frm, RegistryKey regkey, string strAdd, Func<RectangleF, GroupGeneralParams, string, RectangleF, Group_Uni> create)
		{
			try
			{
				// A record of the wrong length or version gives null, as do missing parameters and
				// any exception.
				string[] st = (string[])regkey.GetValue(Group_Uni.nameMain + strAdd);
				if (st != null && st.Length == 17 && Convert.ToInt32(st[0]) == 823)
				{
					GroupGeneralParams prams = GroupGeneralParams.FromRegistry(frm, regkey, Group_Uni.nameMain + strAdd + "_params");
					if (prams == null)
						return null;
					// Entries 1..4 give the frame and 6..9 the limit through
					// Auxi_Convert.ToRectangleF, and entry 5 the title.
					Group_Uni grp = create(Auxi_Convert.ToRectangleF(st, 1), prams, st[5], Auxi_Convert.ToRectangleF(st, 6));
					if (grp != null)
					{
						// Flags go through the setters after construction, so TitleShift is
						// clamped to the new frame and Movable rebuilds the cover.
						grp.TitleShift = Convert.ToSingle(st[10]);
						grp.TitleMovable = Convert.ToBoolean(st[11]);
						grp.Resizable = Convert.ToBoolean(st[12]);
						grp.Movable = Convert.ToBoolean(st[13]);
						grp.Visible = Convert.ToBoolean(st[14]);
						grp.VisibleAsMember = Convert.ToBoolean(st[15]);
						grp.TransparentForMover = Convert.ToBoolean(st[16]);
					}
					return grp;
				}
				else
					return null;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Writes parameters first, then version, frame, title, limit, title shift and six flags;
		/// FromFile reads them back in this order and any exception here is swallowed.
		/// </summary>
		public void IntoFile(BinaryWriter bw)
		{
			try
			{
				if (string.IsNullOrEmpty(this.m_strTitle))
					this.m_strTitle = "";
				m_params.IntoFile(bw);
				bw.Write(this.m_version);
				Auxi_IO.Write_RectangleF(bw, this.FrameArea);
				bw.Write(this.m_strTitle);
				Auxi_IO.Write_RectangleF(bw, this.m_rcLimit);
				bw.Write(this.TitleShift);
				bw.Write(this.TitleMovable);
				bw.Write(this.Resizable);
				bw.Write(this.Movable);
				bw.Write(this.Visible);
				bw.Write(this.VisibleAsMember);
				bw.Write(this.TransparentForMover);
			}
			catch
			{
			}
		}

		public static Group_Uni FromFile(Form frm, Mover mvr, BinaryReader br, Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems, Delegate_Move onSynchroMoveElems, Delegate_Rect onFrameChange, Delegate_IntoMover onIntoMoverGroup)
		{
			try
			{
				if (frm == null || mvr == null)
					return null;
				// The parameters precede the version in the stream, so they are read before the
				// version is checked.
				GroupGeneralParams prams = GroupGeneralParams.FromFile(frm, br);
				int iVersion = br.ReadInt32();
				if (prams != null && iVersion == 823)
				{
					Group_Uni grp = null;
					// C# evaluates arguments left to right, so frame, title and limit are read in
					// the order IntoFile wrote them.
					grp = new Group_Uni(frm, mvr, Auxi_IO.Read_RectangleF(br), prams, br.ReadString(), Auxi_IO.Read_RectangleF(br), onCalcElemsArea, onDrawElems, onSynchroMoveElems, onFrameChange, onIntoMoverGroup);
					if (grp != null)
					{
						grp.TitleShift = br.ReadSingle();
						grp.TitleMovable = br.ReadBoolean();
						grp.Resizable = br.ReadBoolean();
						grp.Movable = br.ReadBoolean();
						grp.Visible = br.ReadBoolean();
						grp.VisibleAsMember = br.ReadBoolean();
						grp.TransparentForMover = br.ReadBoolean();
					}
					return grp;
				}
				else
					return null;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Size limits for the Width and Height setters and the press-time drag limits; the
		/// constructor and FrameByElements apply only the minimums.
		/// </summary>
		private static float minWidth = 40f;
		private static float minHeight = 25f;
		private static float maxWidth = 4000f;
		private static float maxHeight = 4000f;
		/// <summary>
		/// Node numbers shared by DefineCover, Press and MoveNode, whose drag code relies on their
		/// order: corners 4..7 in the same order as m_ptsCorner, borders 8..11, title 12 and body
		/// 13, the last fixing the node count at 14.
		/// </summary>
		private static int Node_Corner_LT = 4;
		private static int Node_Corner_RT = 5;
		private static int Node_Corner_RB = 6;
		private static int Node_Corner_LB = 7;
		private static int Node_Border_Left = 8;
		private static int Node_Border_Right = 9;
		private static int Node_Border_Top = 10;
		private static int Node_Border_Bottom = 11;
		private static int Node_Title = 12;
		private static int Node_Body = 13;
	}
}

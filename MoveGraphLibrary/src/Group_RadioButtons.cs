using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	public class Group_RadioButtons : GraphicalObject
	{
		/// <summary>
		/// This prefix is used for the registry value names of the group, its parameters and its
		/// buttons.
		/// </summary>
		private const string nameMain = "Group_RadioButtons_";

		private Form m_form;
		private Mover m_supervisor;

		/// <summary>
		/// Only version 811 is accepted by FromRegistry and FromFile.
		/// </summary>
		private int m_version = 811;

		private List<RadioButton_GR> m_elements = new List<RadioButton_GR>();
		private RadioGroupType m_typeGroup;

		private PointF[] ptsCorner;

		private string m_strTitle = "";
		private float rTitle = 5;
		private RectangleF m_rcTitle;
		private SizeF m_sizeTitle;
		private float dxTitle; // x shift of title left side in relation to the group (in title position calculation)

		private bool m_bTitleMovable = true;

		private GroupGeneralParams m_params;

		private Form_Tuning_Group_RadioButtons formTuning;

		// title moving
		private float m_dxShiftInsideTitle;
		private PointF ptEndLeft;
		private PointF ptEndRight;
		private PointF ptPressed;

		// title settings
		private float extraTitleHeight = 2f; // to the measured size
		/// <summary>
		/// This is the horizontal padding on each side of the title text, and it is also the text
		/// offset when drawing.
		/// </summary>
		private static float spaceTitleSide = 6;
		// service parameters
		private static float minWidth = 40;
		private static float minHeight = 25;

		public Group_RadioButtons(Form frm, Mover mvr, PointF ptFrame,
			GroupGeneralParams grp_params, string str_title,
			List<RadioButton_GR> elems, int iSwitched)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_params = grp_params;

			if (String.IsNullOrEmpty(str_title))
                m_strTitle = "";
			else
			{
				m_strTitle = str_title;
				m_sizeTitle = Auxi_Geometry.String_Measure(m_form, m_strTitle, m_params.TitleFont);
			}

            m_elements = elems;
            m_typeGroup = RadioGroupType.Normal;
            for (int e = 0; e < m_elements.Count; e++)
                m_elements[e].ButtonType = RadioButtonType.Normal;

            // -1 means no button is selected. With 5 buttons, 9 becomes 4 and -3 becomes -1.
            iSwitched = Math.Min(Math.Max(-1, iSwitched), m_elements.Count - 1);
            SelectButton(iSwitched);

			CalcCorners();
			CalcTitleArea();

			// Buttons record the group's ID as their parent.
			for (int e = 0; e < m_elements.Count; e++) m_elements[e].ParentID = ID;

			// An empty point keeps the position the buttons already define. Otherwise everything
			// is shifted so the frame's top-left lands on ptFrame.
			if (ptFrame != PointF.Empty) Location = ptFrame;
		}
		public Group_RadioButtons(Form frm, Mover mvr, PointF ptFrame,
			string str_title, List<RadioButton_GR> elems,
			int iSwitched) : this(frm, mvr, ptFrame, new GroupGeneralParams(frm),
			str_title, elems, iSwitched) { }
		public Group_RadioButtons(Form frm, Mover mvr, PointF ptFrame,
			GroupGeneralParams grp_params, string str_title, string[] strs,
			Font fntElems, int iSwitched): this(frm, mvr, ptFrame, grp_params,
			str_title, StringsToRadioButtons(frm, mvr, strs, fntElems), iSwitched) { }
		public Group_RadioButtons(Form frm, Mover mvr, PointF ptFrame,
			string str_title, string[] strs, Font fntElems,
			int iSwitched): this(frm, mvr, ptFrame, new GroupGeneralParams(frm),
			str_title, strs, fntElems, iSwitched) { }

		private static List<RadioButton_GR> StringsToRadioButtons(
			Form frm, Mover mvr, string[] strs, Font fnt)
		{
			List<RadioButton_GR> el = new List<RadioButton_GR>();
			// The row pitch comes from the first string's height plus 6. A height of 15 places the
			// rows at y 100, 121, 142. strs must not be empty.
			SizeF sz = Auxi_Geometry.String_Measure(frm, strs[0], fnt);
			float
				x0 = 100, y0 = 100,
				dy = sz.Height + 6;
			for (int e = 0; e < strs.Length; e++)
				el.Add(new RadioButton_GR(frm, mvr,
					new PointF(x0, y0 + e * dy), strs[e], fnt));

			return el;
		}

		private void CalcCorners()
		{
			RectangleF rcElems = CalcElemsArea;
			float[] sp = m_params.FrameSpaces;
			// The frame is the union of the buttons, widened by FrameSpaces in left, top, right,
			// bottom order, and is at least minWidth by minHeight. Buttons spanning x 10..70 with
			// spaces of 5 give a frame from 5 to 75.
			float
				xLeft = rcElems.Left - sp[0],
				yTop = rcElems.Top - sp[1],
				xRight = Math.Max(xLeft + minWidth,
					rcElems.Right + sp[2]),
				yBottom = Math.Max(yTop + minHeight,
					rcElems.Bottom + sp[3]);
			ptsCorner = Auxi_Geometry.Rectangle_Corners(xLeft, yTop,
				xRight, yBottom);
		}
		private void CalcTitleArea()
		{
			if (!String.IsNullOrEmpty(m_strTitle))
			{
				m_sizeTitle = Auxi_Geometry.String_Measure(m_form,
					m_strTitle, m_params.TitleFont);
				float hTitle = m_sizeTitle.Height + extraTitleHeight;

				// The title sits above the frame top and is the text width plus spaceTitleSide on
				// each side, capped at the frame width. With a frame width of 100, text width 50
				// and dxTitle 60, the width is 62 and it would overrun, so X becomes Right − 62
				// and dxTitle becomes 38.
				m_rcTitle = new RectangleF(Left + dxTitle, Top - hTitle,
					Math.Min(spaceTitleSide * 2 + m_sizeTitle.Width, Width), hTitle);
				if (m_rcTitle.Right > Right) m_rcTitle.X = Right - m_rcTitle.Width;
				dxTitle = m_rcTitle.Left - Left;
			}
		}

		private RectangleF CalcElemsArea
		{
			get
			{
				// At least one element is required, or indexing [0] throws.
				RectangleF rc = m_elements[0].RectAround;
				for (int e = 1; e < m_elements.Count; e++)
					rc = RectangleF.Union(rc, m_elements[e].RectAround);
				return rc;
			}
		}

		public GroupGeneralParams GeneralParameters { get { return m_params; } }

		/// <summary>
		/// Gets the parent form of the group
		/// </summary>
		public Form ParentForm { get { return m_form; } }
		/// <summary>
		/// Gets the supervisor of the group
		/// </summary>
		public Mover Supervisor { get { return m_supervisor; } }

		/// <summary>
		/// Gets or sets the location of the object
		/// </summary>
		public PointF Location
		{
			// Left and Top come from corner 0, Right from corner 1 and Bottom from corner 3.
			// FrameArea uses corners 0 and 2.
			get { return ptsCorner[0]; }
			// The shift is converted to whole pixels, and Convert.ToInt32 rounds halves to even,
			// so an offset of 2.5 moves by 2.
			set { Move(Convert.ToInt32(value.X - Left),
				Convert.ToInt32(value.Y - Top)); }
		}
		/// <summary>
		/// Gets the frame area of the group
		/// </summary>
		public RectangleF FrameArea { get
        {
			return RectangleF.FromLTRB(
                ptsCorner[0].X,
                ptsCorner[0].Y,
                ptsCorner[2].X,
                ptsCorner[2].Y);
        } }
		/// <summary>
		/// Gets the area around of the object
		/// </summary>
		public RectangleF RectAround { get {
			// The area around the group includes the title, which lies above Top.
			RectangleF rc = FrameArea;
			if (TitleExist) rc = RectangleF.Union(rc, m_rcTitle);
			return rc; } }

		// x
		/// <summary>
		/// Gets the left side position
		/// </summary>
		public float Left { get { return ptsCorner[0].X; } }
		/// <summary>
		/// Gets the right side position
		/// </summary>
		public float Right { get { return ptsCorner[1].X; } }
		// y
		/// <summary>
		/// Gets the top position
		/// </summary>
		public float Top { get { return ptsCorner[0].Y; } }
		/// <summary>
		/// Gets the bottom position
		/// </summary>
		public float Bottom { get { return ptsCorner[3].Y; } }
		/// <summary>
		/// Gets width
		/// </summary>
		public float Width { get { return Right - Left; } }
		/// <summary>
		/// Gets height
		/// </summary>
		public float Height { get { return Bottom - Top; } }

		// title
		/// <summary>
		/// Gets the title existence
		/// </summary>
		public bool TitleExist { get { return !String.IsNullOrEmpty(m_strTitle); } }
		/// <summary>
		/// Gets the title
		/// </summary>
		public string Title
		{
			get { return (!TitleExist) ? "" : m_strTitle; }
		}
		/// <summary>
		/// Gets or sets the title color
		/// </summary>
		public Color TitleColor
		{
			get { return m_params.TitleColor; }
			set { m_params.TitleColor = value; }
		}
		/// <summary>
		/// Gets or sets the title font
		/// </summary>
		public Font TitleFont
		{
			get { return m_params.TitleFont; }
			set
			{
				m_params.TitleFont = value;
				if (TitleExist)
				{
					// Only the title area changes here, because the frame does not depend on the
					// title font.
					CalcTitleArea();
					DefineCover();
				}
			}
		}
		/// <summary>
		/// Gets the excess of title height
		/// </summary>
		public float TitleProminence
		{ get { return Top - RectAround.Top; } }
		/// <summary>
		/// Gets the title area
		/// </summary>
		public RectangleF TitleArea
		{ get { return (TitleExist) ? m_rcTitle : RectangleF.Empty; } }

		/// <summary>
		/// Gets or sets the title shift
		/// </summary>
		public float TitleShift
		{
			get { return m_rcTitle.X - Left; }
			set
			{
				// Negative shifts are ignored. A shift that is too large is pulled back inside the
				// frame by CalcTitleArea.
				if (TitleExist && value >= 0)
				{
					dxTitle = value;
					CalcTitleArea();
					DefineCover();
				}
			}
		}
		/// <summary>
		/// Gets or sets the title alignment coefficient
		/// </summary>
		public double TitleAlignmentCoef
		{
			get
			{
				float res = 0;
				// 0 means the title is at the left edge and 1 means it is at the right edge. With
				// Width 100, title 62 and dxTitle 19, the coefficient is 0.5. It returns 0 when
				// the title fills the whole width, which avoids dividing by zero.
				if (TitleExist && Width > m_rcTitle.Width)
					res = dxTitle / (Width - m_rcTitle.Width);
				return res;
			}
			set
			{
				if (TitleExist)
				{
					double val = Math.Min(Math.Max(0, value), 1);
					dxTitle = (float)((Width - m_rcTitle.Width) * val);
					CalcTitleArea();
					DefineCover();
				}
			}
		}

		/// <summary>
		/// Gets or sets the flag of using the default background
		/// </summary>
		public bool BackAsAround
		{
			get { return m_params.BackAsAround; }
			set { m_params.BackAsAround = value; }
		}
		/// <summary>
		/// Gets or sets the background brush in case of not around position
		/// </summary>
		public SolidBrush BackBrush_Customized
		{
			get { return m_params.BackBrush_Customized; }
			set { m_params.BackBrush_Customized = value; }
		}
		/// <summary>
		/// Gets or sets the background color in case of not around position
		/// </summary>
		public Color BackColor_Customized
		{
			get { return m_params.BackColor_Customized; }
			set { m_params.BackColor_Customized = value; }
		}
		/// <summary>
		/// Gets the background brush by default
		/// </summary>
		public SolidBrush BackBrush_byDefault { get { return m_params.BackBrush_AsAround; } }

		/// <summary>
		/// Gets or sets the transparency of the group
		/// </summary>
		public double Transparency
		{
			get { return (1 - BackColor_Customized.A / 255.0); }
			set
			{
				Color e = BackColor_Customized;
				// Transparency maps to alpha, so 0.25 gives 255 × 0.75 = 191.25, stored as 191.
				BackColor_Customized = Color.FromArgb(Convert.ToInt32(255.0 * (1 - Math.Min(Math.Max(0, value), 1))),
					e.R, e.G, e.B);
			}
		}
		/// <summary>
		/// Gets or sets the color of a frame
		/// </summary>
		public Color FrameColor
		{
			get { return m_params.FrameColor; }
			set { m_params.FrameColor = value; }
		}
		/// <summary>
		/// Gets or sets the width of a frame
		/// </summary>
		public float FrameLineWidth
		{
			get { return m_params.FrameLineWidth; }
			set { m_params.FrameLineWidth = value; }
		}
		/// <summary>
		/// Gets or sets the style of lines of a frame
		/// </summary>
		public DashStyle FrameStyle
		{
			get { return m_params.FrameStyle; }
			set { m_params.FrameStyle = value; }
		}
		/// <summary>
		/// Gets or sets the frame spaces indentations
		/// </summary>
		public float[] FrameSpaces
		{
			get { return m_params.FrameSpaces; }
			set
			{
				m_params.FrameSpaces = value;

				// Corners come first because the title position depends on Left, Top and Right.
				CalcCorners();
				CalcTitleArea();
				DefineCover();
			}
		}
		/// <summary>
		/// Sets the object font
		/// </summary>
		public Font Font { set {
			if (value != null)
			{
				// ElementsFont calls Update, which resizes the frame before the title is measured
				// against the new width.
				ElementsFont = value;
				TitleFont = value;
			}
		} }

		/// <summary>
		/// Gets minimum frame spaces possible
		/// </summary>
		public static float[] MinimumFrameSpaces { get { return GroupGeneralParams.MinimumFrameSpaces; } }
		/// <summary>
		/// Gets maximum frame spaces possible
		/// </summary>
		public static float[] MaximumFrameSpaces { get { return GroupGeneralParams.MaximumFrameSpaces; } }
		/// <summary>
		/// Gets default frame spaces parameters
		/// </summary>
		public static Single[] DefaultFrameSpaces { get { return GroupGeneralParams.DefaultFrameSpaces; } }

		/// <summary>
		/// Gets or sets the type of the group
		/// </summary>
		public RadioGroupType GroupType
        {
            get { return m_typeGroup; }
            set
            {
                if (value == RadioGroupType.Normal)
                {
                    for (int e = 0; e < m_elements.Count; e++)
                        m_elements[e].ButtonType = RadioButtonType.Normal;
                }
                else
                {
                    for (int e = 0; e < m_elements.Count; e++)
                        m_elements[e].ButtonType = RadioButtonType.Light;

                    // The Light type lines up every circle centre on the first button's X. Shifts
                    // are whole pixels.
                    float newX;
                    newX = m_elements[0].CircleCenter.X;
                    for (int e = 0; e < m_elements.Count; e++)
                        m_elements[e].Move(
                            Convert.ToInt32(newX - m_elements[e].CircleCenter.X), 0);
                    Update();
                }

                m_typeGroup = value;
            }
        }
        /// <summary>
        /// Gets the elements of the group
        /// </summary>
        public List<RadioButton_GR> Elements { get { return m_elements; } }

        /// <summary>
        /// The radial button searching by passed string
        /// </summary>
        /// <param name="str">A string for searching</param>
        /// <returns>Index of a searching button</returns>
        public int ButtonSearch(string str)
        {
            int e;
            // The search runs backwards, so a duplicate text returns the last match and a miss
            // returns -1. str must not be null.
            for (e = m_elements.Count - 1; e >= 0; e--)
                if (str.Equals(m_elements[e].Text)) break;
            return e;
        }
        /// <summary>
        /// The radial button searching by passed ID
        /// </summary>
        /// <param name="idSearch">ID for searching</param>
        /// <returns>Index of a searching button</returns>
        public int ButtonSearch(long idSearch)
        {
            int e;
            for (e = m_elements.Count - 1; e >= 0; e--)
                if (idSearch == m_elements[e].ID) break;
            return e;
        }
        /// <summary>
        /// Selects a radial button by its index
        /// </summary>
        /// <param name="iSel">The index of a selected button</param>
        public void SelectButton(int iSel)
        {
            // An out-of-range index is clamped, and -1 clears every button.
            iSel = Math.Min(Math.Max(-1, iSel), m_elements.Count - 1);
            for (int e = 0; e < m_elements.Count; e++)
                m_elements[e].Switched = (e == iSel);
        }
        /// <summary>
        /// Gets the index of the selected radial button
        /// </summary>
        public int SelectedButton
        {
            get
            {
                // This returns the first switched button, or -1 when none is switched.
                int res = -1;
                for (int e = 0; e < m_elements.Count; e++)
                {
                    if (m_elements[e].Switched)
                    {
                        res = e;
                        break;
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Gets or sets the mobility of title
        /// </summary>
        public bool TitleMovable
        {
            get { return m_bTitleMovable; }
            // The cover is rebuilt because the title node's behaviour and cursor depend on this
            // flag.
            set { m_bTitleMovable = value; DefineCover(); }
        }
        /// <summary>
		/// Get or set the object mobility
		/// </summary>
		public new bool Movable
        {
            get { return base.Movable; }
            set
			{
				// Mobility is shared by the buttons, and the cover is rebuilt to set the body
				// cursor.
				base.Movable = value;
				for (int e = m_elements.Count - 1; e >= 0; e--)
					m_elements[e].Movable = value;
				DefineCover();
			}
        }
        /// <summary>
		/// Gets or sets the elements mobility
		/// </summary>
		public bool ElementsMovable { get { return Movable; } set { Movable = value; } }
		/// <summary>
		/// Sets the transparency of the whole group for a mover cursor
		/// </summary>
		public bool TransparentForMover_Entirely
		{
			set
			{
				TransparentForMover = value;
				for (int e = m_elements.Count - 1; e >= 0; e--)
					m_elements[e].TransparentForMover = value;
				DefineCover();
			}
		}
		/// <summary>
		/// Sets the color of the radio buttons
		/// </summary>
		public Color ElementsColor
		{
			set { for (int e = 0; e < m_elements.Count; e++) m_elements[e].Color = value; }
		}
		/// <summary>
		/// Sets the font of the radio buttons
		/// </summary>
		public Font ElementsFont
		{
			set { for (int e = 0; e < m_elements.Count; e++) m_elements[e].Font = value; Update(); }
		}
		/// <summary>
		/// Sets the side position and the alignment of texts of the radio buttons
		/// </summary>
		/// <param name="sideNew">New side position</param>
		/// <param name="alignNew">New alignment</param>
		public void ElementsTextPosition(Side sideNew, SideAlignment alignNew)
		{ for (int e = 0; e < m_elements.Count; e++) m_elements[e].SetTextPosition(sideNew, alignNew); Update(); }
		/// <summary>
		/// Sets the text alignment of the radio buttons
		/// </summary>
		/// <param name="align">New text aligntment</param>
		public void ElementsTextAlignment(StringAlignment align)
		{ for (int e = 0; e < m_elements.Count; e++) m_elements[e].TextAlignment = align; Update(); }

        /// <summary>
        /// Opens parameters setting form
        /// </summary>
		/// <param name="onChanged">A method that we want to active after parameters change</param>
		/// <param name="ptScreen">Screen location of the form</param>
		public void Modify(EventHandler onChanged, Point ptScreen)
		{
			// While TuningForm is non-null, Modify does nothing, so only one tuning form is open
			// at a time.
			if (TuningForm == null)
			{
				Form_Tuning_Group_RadioButtons frmTune = new Form_Tuning_Group_RadioButtons(ptScreen);
				frmTune.Owner = ParentForm;
				frmTune.InitParams(this);
				TuningForm = frmTune;
				if (onChanged != null)
					frmTune.Changed += new EventHandler(onChanged);
				frmTune.Show();
			}
		}
		/// <summary>
		/// Gets or sets the tuning group radio buttons form
		/// </summary>
		public Form_Tuning_Group_RadioButtons TuningForm
        {
            get { return formTuning; }
            set { formTuning = value; }
        }
        /// <summary>
        /// Closes the tuning form
        /// </summary>
		public void CloseTuningForm()
		{
			if (formTuning != null) formTuning.Close();
		}

		// drawing
		/// <summary>
		/// Draws the object
		/// </summary>
		/// <param name="grfx">Graphics</param>
		public void Draw(Graphics grfx)
		{
			// Drawing order is background, title background, buttons, then frame lines on top.
			SolidBrush brBack = (BackAsAround) ? BackBrush_byDefault : BackBrush_Customized;

			// back
			grfx.FillRectangle(brBack, FrameArea);
			// title
			if (TitleExist) Auxi_Drawing.FillRectangle_Rounded(grfx, brBack, m_rcTitle, rTitle);
			// buttons
			for (int e = m_elements.Count - 1; e >= 0; e--) m_elements[e].Draw(grfx);
			// frame
			if (TitleExist)
			{
				// The clip is inset by 1 px on the left, top and right so capped or long text
				// cannot paint over the rounded title outline.
				RectangleF rcTextClip = RectangleF.FromLTRB(m_rcTitle.Left + 1, m_rcTitle.Top + 1, m_rcTitle.Right - 1, m_rcTitle.Bottom);
				grfx.SetClip(rcTextClip);
				Auxi_Drawing.Text(grfx, m_strTitle, TitleFont, 0, TitleColor, new PointF(m_rcTitle.Left + spaceTitleSide, m_rcTitle.Top), TextBasis.NW);
				grfx.ResetClip();

				// The frame's top edge is drawn only outside the title span, so the title outline
				// replaces that part of the line.
				Auxi_Drawing.Rectangle_Rounded_LTRsides(grfx, m_params.FramePen, m_rcTitle, rTitle);
				if (m_rcTitle.Right < Right) grfx.DrawLine(m_params.FramePen, m_rcTitle.Right, Top, Right, Top);
				grfx.DrawLine(m_params.FramePen, Right, Top, Right, Bottom);
				grfx.DrawLine(m_params.FramePen, Right, Bottom, Left, Bottom);
				grfx.DrawLine(m_params.FramePen, Left, Bottom, Left, Top);
				if (Left < m_rcTitle.Left) grfx.DrawLine(m_params.FramePen, Left, Top, m_rcTitle.Left, Top);
			}
			else grfx.DrawRectangle(m_params.FramePen, Left, Top, Width, Height);
		}
		/// <summary>
		/// Updates the object
		/// </summary>
		public void Update()
		{
			CalcCorners();
			CalcTitleArea();

			DefineCover();
		}

		/// <summary>
		/// Adds the group and its buttons to the mover
		/// </summary>
		/// <param name="mvr">Mover</param>
		/// <param name="iPos">Position in the mover</param>
		public void IntoMover(Mover mvr, int iPos)
        {
            // Each button is inserted at the same iPos from last to first, and that pushes the
            // group down. The final order is button 0, button 1, …, last button, then the group.
            // An invisible group is not added at all, and iPos must be in 0..Count.
            if (Visible)
            {
                if (iPos < 0 || mvr.Count < iPos) return;
                mvr.Insert(iPos, this);
                for (int e = m_elements.Count - 1; e >= 0; e--)
                    m_elements[e].IntoMover(mvr, iPos);
            }
        }
		/// <summary>
		/// Adjusts cursor position that mouse traced would not work.
		/// </summary>
		/// <param name="pt">New cursor location</param>
		private void AdjustCursorPosition(PointF pt)
		{
			// set mouse trace false
			m_supervisor.MouseTraced = false;
			// set new position
			Cursor.Position = m_form.PointToScreen(Point.Round(pt));
			// set mouse trace true
			m_supervisor.MouseTraced = true;
		}

		// mover members' methods
		/// <summary>
		/// Defines the cover of the group in the current state
		/// </summary>
		public override void DefineCover()
		{
			CoverNode[] nds = new CoverNode[2];
			if (TitleExist)
			{
				// The title node always exists, even without a rectangle, so Node_Body keeps index
				// 1.
				nds[Node_Title] = new CoverNode(Node_Title, m_rcTitle);
				if (m_bTitleMovable) nds[Node_Title].SetBehaviourCursor(Behaviour.Moveable, Cursors.SizeWE);
			}
			else nds[Node_Title] = new CoverNode(Node_Title);
			nds[Node_Body] = new CoverNode(Node_Body, this.FrameArea);

			cover = new Cover(nds);

			// The body cursor marks a group that cannot be moved.
			if (!Movable) cover.SetNodeCursor(Node_Body, Cursors.NoMove2D);
			if (TransparentForMover) cover.SetBehaviour(Behaviour.Transparent);
		}
		/// <summary>
		/// Remembers parameters before moving start
		/// </summary>
		/// <param name="ptMouse">Mouse location</param>
		/// <param name="catcher">Pressed button</param>
		/// <param name="iNode">Cover node type index</param>
		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			if (catcher == MouseButtons.Left)
			{
				ptPressed = ptMouse;
				if (iNode == Node_Title && m_bTitleMovable)
				{
					m_dxShiftInsideTitle = ptMouse.X - m_rcTitle.Left;

					// This is the segment the grab point may slide along so the title stays within
					// the frame width. With Left 0, Right 100, title width 62 and a grab 10 px
					// inside the title, the segment runs from x 10 to x 48.
					ptEndLeft = new PointF(Left + m_dxShiftInsideTitle, ptMouse.Y);
					ptEndRight = new PointF(Right - m_rcTitle.Width + m_dxShiftInsideTitle, ptMouse.Y);
				}
				AdjustCursorPosition(ptPressed);
			}
		}
		/// <summary>
		/// Moves the object
		/// </summary>
		/// <param name="dx">Horizontal shift</param>
		/// <param name="dy">Vertical shift</param>
		public override void Move(int dx, int dy)
		{
			SizeF sz = new SizeF(dx, dy);
			for (int e = 0; e < ptsCorner.Length; e++) ptsCorner[e] += sz;
			if (TitleExist)
			{
				m_rcTitle.X += dx; m_rcTitle.Y += dy;
			}
			for (int e = 0; e < m_elements.Count; e++) m_elements[e].Move(dx, dy);
		}
		/// <summary>
		/// Moves a cover node
		/// </summary>
		/// <param name="iNode">Cover node index</param>
		/// <param name="dx">Horizontal shift</param>
		/// <param name="dy">Vertical shift</param>
		/// <param name="ptMouse">Mouse location</param>
		/// <param name="catcher">Mouse button trying moving node</param>
		/// <returns>Opportunity of cover redefining</returns>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			bool res = false;
			if (catcher == MouseButtons.Left)
			{
				if (iNode == Node_Title)
				{
					if (TitleExist)
					{
						if (m_bTitleMovable)
						{
							// The mouse is projected onto the segment and the cursor is snapped
							// there, so the title slides only horizontally. dxTitle is kept in
							// step so that later recalculations keep this shift.
							PointF ptNew = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndLeft, ptEndRight);
							m_rcTitle.X = ptNew.X - m_dxShiftInsideTitle;
							dxTitle = (m_rcTitle.X - Left);
							DefineCover();
							AdjustCursorPosition(ptNew);
							res = true;
						}
						else
						{
							// A fixed title acts as a handle for the whole group. When the group
							// is not movable, the cursor is returned to the press point.
							if (Movable) { Move(dx, dy); res = true; }
							else { AdjustCursorPosition(ptPressed); res = false; }
						}
					}
				}
				else
				{
					if (Movable) { Move(dx, dy); res = true; }
					else { AdjustCursorPosition(ptPressed); res = false; }
				}
			}

			return res;
		}

		/// <summary>
		/// Puts parameters to registry
		/// </summary>
		/// <param name="regkey">Registry key</param>
		/// <param name="strAdd">Additional string for subkeys</param>
		public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
			try
			{
				// Array indexes here must match those read in FromRegistry. Booleans are written
				// as "True" or "False", which Convert.ToBoolean reads back. Any exception is
				// swallowed, so a write can stop partway.
				regkey.SetValue(nameMain + strAdd, new string[]{ m_version.ToString(),
				Left.ToString(),
				Top.ToString(),
					m_strTitle,
					m_elements.Count.ToString(),
					SelectedButton.ToString(),
					((int)m_typeGroup).ToString(),
					m_bTitleMovable.ToString(),
					Movable.ToString(),
					Visible.ToString(),
					VisibleAsMember.ToString(),
					TransparentForMover.ToString()},
				RegistryValueKind.MultiString);

				m_params.IntoRegistry(regkey, nameMain + strAdd + "_params");
				// components parameters
				for (int e = 0; e < m_elements.Count; e++)
					m_elements[e].IntoRegistry(regkey, nameMain + strAdd + "_elem_" + e.ToString());
			}
			catch { }
		}
		/// <summary>
		/// Reads parameters from registry
		/// </summary>
		/// <param name="frm">Parent form</param>
		/// <param name="mvr">Mover</param>
		/// <param name="regkey">Registry key</param>
		/// <param name="strAdd">Additional string for subkeys</param>
		/// <returns>Defined Group_RadioButtons object or null if there is an error</returns>
		public static Group_RadioButtons FromRegistry(Form frm, Mover mvr,
			RegistryKey regkey, string strAdd)
        {
			try
			{
				// The value must hold exactly 12 strings with version 811, in the order
				// IntoRegistry writes them. Left and Top are at indexes 1 and 2.
				string[] vals = (string[])regkey.GetValue(nameMain + strAdd);
				if (frm == null || mvr == null || vals == null || vals.Length != 12 ||
					Convert.ToInt32(vals[0]) != 811) return null;

				GroupGeneralParams gp = GroupGeneralParams.FromRegistry(frm, regkey, nameMain + strAdd + "_params");
				if (gp == null) return null;

				int nAct = Convert.ToInt32(vals[4]);
				// A group saved with fewer than two buttons is rejected. The same rule applies in
				// FromFile.
				if (nAct < 2) return null;
				List<RadioButton_GR> elems = new List<RadioButton_GR>();
				for (int e = 0; e < nAct; e++)
				{
					RadioButton_GR el = RadioButton_GR.FromRegistry(frm, mvr, regkey, nameMain + strAdd + "_elem_" + e.ToString());
					if (el == null) return null;
					elems.Add(el);
				}

				// The constructor forces the Normal type, so the saved group type and flags are
				// applied only after construction.
				Group_RadioButtons grb = new Group_RadioButtons(frm, mvr,
					Auxi_Convert.ToPointF(vals, 1),
					gp, vals[3], elems, Convert.ToInt32(vals[5]));
				if (grb != null)
				{
					grb.GroupType = (RadioGroupType)Convert.ToInt32(vals[6]);

					grb.TitleMovable = Convert.ToBoolean(vals[7]);
					grb.Movable = Convert.ToBoolean(vals[8]);
					grb.Visible = Convert.ToBoolean(vals[9]);
					grb.VisibleAsMember = Convert.ToBoolean(vals[10]);
					grb.TransparentForMover = Convert.ToBoolean(vals[11]);
				}
				return grb;
			}
			catch { return null; }
		}

		/// <summary>
		/// Puts parameters to input-output file
		/// </summary>
		/// <param name="bw">Binary output file</param>
		public void IntoFile(BinaryWriter bw)
        {
			try
			{
				if (String.IsNullOrEmpty(m_strTitle)) m_strTitle = "";

				// The write order is button count, buttons, general parameters, version, location,
				// title, selected index, group type and five flags. FromFile reads exactly this
				// order, so both methods must change together.
				bw.Write(m_elements.Count);
				for (int e = 0; e < m_elements.Count; e++)
					m_elements[e].IntoFile(bw);

				m_params.IntoFile(bw);

				bw.Write(m_version);
				Auxi_IO.Write_PointF(bw, Location);
				bw.Write(m_strTitle);
				bw.Write(SelectedButton);
				bw.Write((int)m_typeGroup);

				bw.Write(m_bTitleMovable);
				bw.Write(Movable);
				bw.Write(Visible);
				bw.Write(VisibleAsMember);
				bw.Write(TransparentForMover);
			}
			catch { }
		}
		/// <summary>
		/// Reads parameters from input-output file
		/// </summary>
		/// <param name="frm">Parent form</param>
		/// <param name="mvr">Mover</param>
		/// <param name="br">Binary input file</param>
		/// <returns>Defined Group_RadioButtons object or null if there is an error</returns>
		public static Group_RadioButtons FromFile(Form frm, Mover mvr, BinaryReader br)
        {
			try
			{
				int nAct = br.ReadInt32();
				if (frm == null || mvr == null || nAct < 2) return null;
				List<RadioButton_GR> elems = new List<RadioButton_GR>();
				for (int e = 0; e < nAct; e++)
				{
					RadioButton_GR el = RadioButton_GR.FromFile(frm, mvr, br);
					if (el == null) return null;
					elems.Add(el);
				}

				GroupGeneralParams gp = GroupGeneralParams.FromFile(frm, br);
				// The version comes after the buttons and parameters in the stream, so a wrong
				// version is detected only after those have been read.
				int ver = br.ReadInt32();
				if (gp != null && ver == 811)
				{
					Group_RadioButtons grb = null;
					// Arguments are evaluated left to right, so the point, the title and the
					// selected index are read in the same order IntoFile writes them. Reordering
					// these arguments would misread the stream.
					grb = new Group_RadioButtons(frm, mvr, Auxi_IO.Read_PointF(br),
						gp, br.ReadString(), elems, br.ReadInt32());
					if (grb != null)
					{
						grb.GroupType = (RadioGroupType)br.ReadInt32();

						grb.TitleMovable = br.ReadBoolean();
						grb.Movable = br.ReadBoolean();
						grb.Visible = br.ReadBoolean();
						grb.VisibleAsMember = br.ReadBoolean();
						grb.TransparentForMover = br.ReadBoolean();
					}
					return grb;
				}
				else return null;
			}
			catch { return null; }
		}

		// number of cover nodes
		/// <summary>
		/// Index of title cover node
		/// </summary>
		public new static int Node_Title = 0;
		/// <summary>
		/// Index of body cover node
		/// </summary>
		public new static int Node_Body = 1;
	}
}

/*
 * Builds a framed, movable group around elements that the caller draws and moves through
 * delegates, with an optional title sitting on the frame's top edge. CalcFrameAndTitle asks the
 * bounds delegate for the elements' area, pads it by the GroupParameters frame spaces, widens it
 * if the title needs more room, and places the title. DefineCover turns the frame and title
 * rectangles into the two cover nodes the Mover uses for hit testing and cursors. Press records
 * the grab point so MoveNode can either slide the title along the top edge or shift everything
 * through Move, which forwards each offset to the elements' delegate. State is saved to the
 * registry or a binary stream, and FromRegistry or FromFile rebuild it through the constructor
 * before reapplying the stored flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    /// <summary>
    /// Active group which has Frame-Rectangle, Title, Private parameters.
    /// It can draw arbitrary elements as group members with any drawing realization. 
    /// </summary>
    public class Group_ArbitraryElements : GraphicalObject {
        /// <summary>
        /// Owner of the drawing surface; used for text measuring and, when no tab page is set, for
        /// screen conversion and the surrounding colour.
        /// </summary>
        private Form m_form;
        /// <summary>
        /// When set, the tab page replaces the form as the source of the surrounding colour and of
        /// screen coordinates.
        /// </summary>
        private TabPage m_tabpage;
        /// <summary>
        /// Mover whose MouseTraced flag is switched off while the cursor is repositioned.
        /// </summary>
        private Mover m_supervisor;
        /// <summary>
        /// Frame rectangle; its location is the group's Location, and the title rectangle is
        /// derived from it.
        /// </summary>
        private RectangleF m_rcFrame;
        private RectangleF m_rcTitle;
        /// <summary>
        /// Shared view settings: spaces, font, colours, title alignment coefficient and frame
        /// visibility.
        /// </summary>
        private GroupParameters m_paramsSet;
        private string m_title;

        // Delegates with the methods which are defined by user.
        private Delegate_Bounds CalcElemsArea;
        /// <summary>
        /// Optional; Draw skips it when null.
        /// </summary>
        private Delegate_Draw DrawElems;
        /// <summary>
        /// Called by every Move with the same integer offset, so elements stay aligned with the
        /// frame.
        /// </summary>
        protected Delegate_Move SynchroMoveElems;
        /// <summary>
        /// Invoked by IntoMover to register the group's parts with a Mover at a given position.
        /// </summary>
        private Delegate_IntoMover AllIntoMover;

        /// <summary>
        /// At most one tuning dialog at a time; Modify and ParametersDialog open nothing while this
        /// is non-null.
        /// </summary>
        private Form_Tuning_ArbitraryGroup formGroupParams;
        /// <summary>
        /// Horizontal distance from the title's left edge to the mouse at press time, kept while
        /// the title is dragged.
        /// </summary>
        private float m_dxShiftInsideTitle;
        /// <summary>
        /// Left end of the segment the cursor may travel while the title is dragged, set by Press.
        /// </summary>
        private PointF ptEndLeft;
        /// <summary>
        /// Right end of the same segment; a cursor there puts the title at its rightmost allowed
        /// spot.
        /// </summary>
        private PointF ptEndRight;
        /// <summary>
        /// Press point, used to put the cursor back when a drag is refused.
        /// </summary>
        private PointF ptPressed;
        /// <summary>
        /// Written to storage; the readers accept versions from 801 upward.
        /// </summary>
        private int m_version = 802;
        private bool m_bTitleMovable = true;
        /// <summary>
        /// Placeholder size, replaced by the measured text size whenever a title exists.
        /// </summary>
        private SizeF m_sizeTitle = new SizeF(10f, 10f);
        /// <summary>
        /// Smallest gap kept between the title and either side of the frame.
        /// </summary>
        private float m_minTitleToSide = 8f;

        /// <summary>
        /// Node indices into the cover array built by DefineCover and passed back to MoveNode and
        /// Press.
        /// </summary>
        public static int Node_Title = 0;
        public static int Node_Body = 1;

        /// <summary>
        /// CalcElemsArea must be valid here, because CalcFrameAndTitle calls it during
        /// construction.
        /// </summary>
        public Group_ArbitraryElements(Form frm, Mover mvr, PointF ptFrame, GroupParameters viewparams, string strTitle,
                             Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems,
                             Delegate_Move onSynchroMoveElems, Delegate_IntoMover onIntoMoverGroup) {
            m_form = frm;
            m_supervisor = mvr;
            m_paramsSet = viewparams;

            // A null or empty title means no title: TitleExist becomes false and only the frame is
            // sized.
            if (string.IsNullOrEmpty(strTitle)) {
                m_title = ""; }
            else {
                m_title = strTitle;
                m_sizeTitle = Auxi_Geometry.String_Measure(m_form, m_title, m_paramsSet.TitleFont);
            }

            // Delegates.
            this.CalcElemsArea = onCalcElemsArea;
            this.DrawElems = onDrawElems;
            this.SynchroMoveElems = onSynchroMoveElems;
            this.AllIntoMover = onIntoMoverGroup;

            // After settings of initial parameters and assigning of delegates.
            CalcFrameAndTitle();

            // Position.
            if (ptFrame != PointF.Empty) {
                this.Location = ptFrame; }
        }

        /// <summary>
        /// Same as the main constructor but with default GroupParameters created for the form.
        /// </summary>
        public Group_ArbitraryElements(Form frm, Mover mvr, PointF ptFrame, string strTitle,
                                        Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems,
                                        Delegate_Move onSynchroMoveElems, Delegate_IntoMover onIntoMoverGroup)
            : this(frm, mvr, ptFrame, new GroupParameters(frm), strTitle,
                    onCalcElemsArea, onDrawElems,
                    onSynchroMoveElems, onIntoMoverGroup) { }

        // Calculation of frame and title.
        private void CalcFrameAndTitle() {
            // Raw area of all elements.
            RectangleF rcElemsArea = CalcElemsArea();

            // Spaces are read as left, top, right, bottom padding around the element area.
            float[] arrSpaces = m_paramsSet.FrameSpaces;

            if (TitleExist) {
                m_sizeTitle = Auxi_Geometry.String_Measure(m_form, m_title, m_paramsSet.TitleFont);
                // Three extra pixels of width for the title box.
                m_sizeTitle.Width += 3;

                // Example: title 50 wide after padding, gap 8 gives 66; elements 100 wide with
                // spaces of 10 give 120, so the frame is 120 wide.
                float wdtTitleWish = 2f * m_minTitleToSide + m_sizeTitle.Width;
                float wdtElemsWish = arrSpaces[0] + rcElemsArea.Width + arrSpaces[2];

                // Left coordinate is the same to Elements and Title.
                float fLeft = rcElemsArea.Left - arrSpaces[0];

                // Frame.
                m_rcFrame = RectangleF.FromLTRB(fLeft, rcElemsArea.Top - arrSpaces[1],
                                              fLeft + Math.Max(wdtTitleWish, wdtElemsWish), rcElemsArea.Bottom + arrSpaces[3]);

                // Over width. Non-negative width of Title-Space on Frame.
                if (wdtElemsWish > wdtTitleWish) {
                    // Elements set the width, so the stored coefficient decides where the title
                    // sits along the spare room.
                    CalculateTitleArea(m_paramsSet.TitleAlignmentCoef); }
                else {
                    // The center of elements is the same to the Center of Title.
                    CalculateTitleArea(0d); }
            }
            else {
                // Without a title, the frame is just the element area plus the four spaces.
                m_rcFrame = RectangleF.FromLTRB(rcElemsArea.Left - arrSpaces[0], rcElemsArea.Top - arrSpaces[1],
                                                rcElemsArea.Right + arrSpaces[2], rcElemsArea.Bottom + arrSpaces[3]);
            }
        }

        /// <summary>
        /// Calculates rectangle of Title on Frame with Alignment.
        /// coef has meanining 0 ... 1 or 0d means "the center position" for Title.
        /// </summary>
        /// <param name="coef">coef indicates the position of title.</param>
        private void CalculateTitleArea(double coef) {
            // xLeft and xRight bound the title's left edge; when the frame width equals the
            // title's wish, they coincide, which is why CalcFrameAndTitle can pass 0 then.
            if (TitleExist) {
                float xLeft = m_rcFrame.Left + m_minTitleToSide;
                float xRight = m_rcFrame.Right - (m_minTitleToSide + m_sizeTitle.Width);
                float xTitle = Auxi_Geometry.CoorByCoefficient(xLeft, xRight, coef);

                Font font = m_paramsSet.TitleFont;
                FontFamily ff = font.FontFamily;
                int intDescent = ff.GetCellDescent(font.Style);
                // Scales the family's design-unit descent to the font size.
                float fFontDescent = font.Size * intDescent / ff.GetEmHeight(font.Style);

                // The title's top is raised by its height less twice the descent, so the box
                // straddles the frame's top line.
                m_rcTitle = new RectangleF(new PointF(xTitle, m_rcFrame.Top - m_sizeTitle.Height + 2f * fFontDescent), m_sizeTitle);
            }
        }

        public GroupParameters GroupParameters {
            get { return m_paramsSet; }
        }

        #region Basic Observation

        public bool TitleExist {
            get { return !string.IsNullOrEmpty(m_title); }
        }

        public string Title {
            get {
                if (TitleExist) {
                    return m_title; }
                else {
                    return ""; }
            }
        }

        public PointF Location {
            get { return m_rcFrame.Location; }
            // Moves by the difference rounded to integers, so fractional targets are snapped and
            // the elements move through Move as well.
            set { this.Move(Convert.ToInt32(value.X - m_rcFrame.Left), Convert.ToInt32(value.Y - m_rcFrame.Top)); }
        }

        public Form ParentForm {
            get { return m_form; }
        }

        public TabPage TabPage {
            get { return m_tabpage; }
            set { m_tabpage = value;  }
        }

        public Color ColorAround {
            get {
                // Surrounding colour comes from the tab page when one is set, otherwise from the
                // form.
                if (m_tabpage != null) return m_tabpage.BackColor;
                else return m_form.BackColor;
            }
        }

        public bool BackAsAround {
            get { return m_paramsSet.BackAsAround; }
            // Setting true copies the surrounding colour into BackColor; setting false leaves the
            // colour as it is.
            set {
                m_paramsSet.BackAsAround = value;
                if(value) m_paramsSet.BackColor = ColorAround;
            }
        }

        private void UpdateBackAsAroundFlag() {
            // Flag follows colour equality, so choosing the surrounding colour by hand also turns
            // it on.
            m_paramsSet.BackAsAround = Auxi_Colours.EqualColors(m_paramsSet.BackColor, ColorAround);
        }

        public Color BackColor {
            get { return m_paramsSet.BackColor; }
            set {
                m_paramsSet.BackColor = value;
                UpdateBackAsAroundFlag();
            }
        }

        public Color TitleColor {
            get { return m_paramsSet.TitleColor; }
            set { m_paramsSet.TitleColor = value; }
        }

        public Font TitleFont {
            get { return m_paramsSet.TitleFont; }
            set {
                m_paramsSet.TitleFont = value;
                // A new font changes the title size, so the frame and title are recalculated; the
                // cover nodes are rebuilt only when DefineCover runs, for example through Update.
                CalcFrameAndTitle();
            }
        }

        public double Transparency {
            get { return m_paramsSet.Transparency; }
            set {
                m_paramsSet.Transparency = value;

                // After a transparency change the flag is recomputed from the stored background
                // colour.
                UpdateBackAsAroundFlag();
            }
        }

        public bool TitleMovable {
            get { return m_bTitleMovable; }
            set {
                m_bTitleMovable = value;
                // Cover is rebuilt so the title node gains or loses its SizeWE moving behaviour.
                DefineCover();
            }
        }

        public new bool Movable {
            get { return base.Movable; }
            set {
                // Setting the group's movability also overwrites title movability, so TitleMovable
                // must be set after it to differ.
                base.Movable = value;
                m_bTitleMovable = value;
                DefineCover();
            }
        }

        #endregion

        #region Special Observation

        public RectangleF FrameArea {
            get { return m_rcFrame; }
        }

        public RectangleF RectAround {
            // Rectangle around of all area of group (not each members). 
            get {
                if (TitleExist) {
                    // Spans from the title's top, which lies above the frame, down to the frame
                    // bottom.
                    return RectangleF.FromLTRB(m_rcFrame.Left, m_rcTitle.Top,
                                        m_rcFrame.Right, m_rcFrame.Bottom); }
                else {
                    return m_rcFrame; }
            }
        }

        public float Left { get { return m_rcFrame.Left; } }

        public float Right { get { return m_rcFrame.Right; } }

        public float Bottom {get { return m_rcFrame.Bottom; }}

        public float Top {
            get {
                // With a title, the group's top is the title's top rather than the frame's top.
                if (TitleExist) {
                    return m_rcTitle.Top; }
                else {
                    return m_rcFrame.Top; }
            }
        }

        public float Width { get { return m_rcFrame.Width; } }

        /// <summary>
        /// How far the title sticks out above the frame; zero without a title.
        /// </summary>
        public float TitleProminence { get { return m_rcFrame.Top - this.Top; } }

        #endregion

        #region Properties

        /// <summary>
        /// Modifies parameters of viewing by its own parameters dialog.
        /// </summary>
        public void Modify(EventHandler onChanged, Point ptScreen) {
            // Tuning.
            if (TuningForm == null) {
                // Dialog is shown modeless at the given screen point and owned by the group's
                // parent form.
                Form_Tuning_ArbitraryGroup frm = new Form_Tuning_ArbitraryGroup(ptScreen);

                frm.Owner = this.ParentForm;
                frm.InitParams(this);

                this.TuningForm = frm;
                // Caller's handler is attached to the dialog's Changed event, if one is given.
                if (onChanged != null) frm.Changed += new EventHandler(onChanged);
                frm.Show();               
            }
        }

        public void ParametersDialog(Form formOwner, EventHandler onChanged, Point ptScreen) {
            // Tuning.
            if (TuningForm == null) {
                Form_Tuning_ArbitraryGroup frm = new Form_Tuning_ArbitraryGroup(ptScreen);

                // Differs from Modify only in letting the caller choose the dialog's owner.
                frm.Owner = formOwner;
                frm.InitParams(this);

                this.TuningForm = frm;
                if (onChanged != null) frm.Changed += new EventHandler(onChanged);
                frm.Show();
            }
        }

        public Form_Tuning_ArbitraryGroup TuningForm {
            set { formGroupParams = value; }
            get { return formGroupParams; }
        }

        /// <summary>
        /// Alias.
        /// </summary>
        public Form_Tuning_ArbitraryGroup ParamsForm {
            get { return TuningForm; }
            set { TuningForm = value; }
        }

        public void CloseTuningForm() {
            // Closes the tuning dialog if one is held; the field itself is not cleared here.
            if (formGroupParams != null) formGroupParams.Close();
        }

        #endregion

        #region Drawing And Calculation

        public void Draw(Graphics grfx) {
            // Drawn only when visible both as an object and as a member.
            if (Visible && VisibleAsMember) {
                System.Drawing.SolidBrush brush = m_paramsSet.BackBrush;
                // Order matters: background first, then frame and title, then the elements on top.
                grfx.FillRectangle(brush, m_rcFrame);

                if (TitleExist) {
                    // Fills just the part of the title box above the frame, since the rest already
                    // lies inside the filled frame.
                    grfx.FillRectangle(brush, RectangleF.FromLTRB(m_rcTitle.Left, m_rcTitle.Top,
                                                                  m_rcTitle.Right, m_rcFrame.Top));

                    // Frame with gap on Title top.
                    if (m_paramsSet.ShowFrame) {
                        Auxi_Drawing.CurvedFrameWithGap(grfx, m_rcFrame, m_paramsSet.FramePen, m_rcTitle); }

                    // Title.
                    Auxi_Drawing.Text(grfx, m_title, m_paramsSet.TitleFont, 0, m_paramsSet.TitleColor,
                                        new PointF(m_rcTitle.Right, m_rcTitle.Top), TextBasis.NE);
                }
                else {
                    if (m_paramsSet.ShowFrame) {
                        Auxi_Drawing.CurvedFrame(grfx, m_rcFrame, m_paramsSet.FramePen); }
                }

                // Members.
                if (DrawElems != null) DrawElems(grfx);
            }
        }

        public void CentralRay_OutsideToFrame(Graphics grfx, PointF ptOut, Pen pn) {
            // No line is drawn from a point inside the frame.
            if (m_rcFrame.Contains(ptOut)) {
                return; }

            // End point is where the ray toward the frame's centre meets its border.
            PointF ptFrame = Auxi_Geometry.Crossing_RectangleCentralRay(m_rcFrame, ptOut);

           // Calculations for Title.
            if (TitleExist) {
                if (m_rcTitle.Contains(ptOut)) {
                    return; }

                PointF ptCrossTitle;

                // Upper edge with NW-node and NE-node.
                if (Auxi_Geometry.Crossing_Segments(ptOut, ptFrame, m_rcTitle.Location, new PointF(m_rcTitle.Right, m_rcTitle.Top), out ptCrossTitle)) {
                    ptFrame = ptCrossTitle; }
            }

            // Line.
            grfx.DrawLine(pn, ptOut, ptFrame);
        }

        public void Update() {
            // Recomputes geometry and then rebuilds the cover so hit areas match; call after
            // elements change size or place.
            CalcFrameAndTitle();
            DefineCover();
        }

        public void IntoMover(Mover mv, int iPos) {
            // Hidden groups register nothing.
            if (Visible) {
                AllIntoMover(mv, iPos);
            }
        }

        // For Cursor-Adjustment
        private void AdjustCursorPosition(PointF pt) {
            // Mover tracing is switched off during the jump and restored after it.
            m_supervisor.MouseTraced = false;

            // Point is converted from tab page or form client coordinates, rounded to whole
            // pixels.
            if (m_tabpage != null) 
                Cursor.Position = m_tabpage.PointToScreen(Point.Round(pt));            
            else            
                Cursor.Position = m_form.PointToScreen(Point.Round(pt));
            
            m_supervisor.MouseTraced = true;
        }

        #endregion

        #region Cursor in real time

        public override void DefineCover() {
            // There are always two nodes; without a title, the title node is created without an
            // area.
            CoverNode[] arrNodes = new CoverNode[2];

            if(TitleExist) {
                arrNodes[Node_Title] = new CoverNode(Node_Title, m_rcTitle);
                // A movable title gets horizontal-resize cursor and Moveable behaviour; otherwise
                // it only has its area.
                if (m_bTitleMovable)
                    arrNodes[Node_Title].SetBehaviourCursor(Behaviour.Moveable, Cursors.SizeWE); }
            else {
                arrNodes[Node_Title] = new CoverNode(Node_Title); }

            arrNodes[Node_Body] = new CoverNode(Node_Body, m_rcFrame);
            
            cover = new Cover(arrNodes);

            // A fixed group shows a no-move cursor over the body.
            if (!Movable) cover.SetNodeCursor(Node_Body, Cursors.NoMove2D);

            // A transparent group lets the Mover see through the whole cover.
            if (TransparentForMover) cover.SetBehaviour(Behaviour.Transparent);
        }

        #endregion

        #region Action

        /// <summary>
        /// For Title moveability.
        /// </summary>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode) {
            // Only the left button prepares a title drag.
            if (catcher == MouseButtons.Left) {
                Press(ptMouse, iNode); }
        }

        // For Title moveability.
        public void Press(Point ptMouse, int iNode) {
            // Stored for every press, not only on the title, so refused moves can return the
            // cursor.
            ptPressed = (PointF) ptMouse;

            // Maintains title moveability.
            if (iNode == Node_Title && m_bTitleMovable) {
                // Example: frame from 100 to 300, title 60 wide, gap 8, pressed 20 px into the
                // title: ends are at x 128 and 300-68+20 = 252.
                m_dxShiftInsideTitle = ptMouse.X - m_rcTitle.Left;

                // Both ends keep the mouse's Y, so the drag segment is horizontal.
                ptEndLeft = new PointF(m_rcFrame.Left + m_minTitleToSide + m_dxShiftInsideTitle, ptMouse.Y);
                ptEndRight = new PointF(m_rcFrame.Right - (m_minTitleToSide + m_rcTitle.Width) + m_dxShiftInsideTitle, ptMouse.Y);
            }
        }

        /// <summary>
        /// Active move dx horizontal, dy vertical and calls SynchroMoveElems delegate.
        /// </summary>
        public override void Move(int dx, int dy) {
            // Frame and title move together; the delegate then moves the elements and is called
            // without a null check.
            m_rcFrame.X += dx; m_rcFrame.Y += dy;
            if (TitleExist) {
                m_rcTitle.X += dx; m_rcTitle.Y += dy; }

            SynchroMoveElems(dx, dy);
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptM, MouseButtons catcher) {
            bool result = false;

            // Other buttons move nothing and return false.
            if (catcher == MouseButtons.Left) {
                if (iNode == Node_Title) {
                    // On a group without a title, the title node moves nothing.
                    if (TitleExist) {
                        // Title.
                        if (m_bTitleMovable) {
                            // Title shifting.
                            PointF point = Auxi_Geometry.Segment_NearestPoint(ptM, ptEndLeft, ptEndRight);
                            AdjustCursorPosition(point);

                            // Title's left edge follows the cursor at the offset kept from Press.
                            m_rcTitle.X = point.X - m_dxShiftInsideTitle;

                            // Coefficient is stored so recalculation keeps the dragged spot; a
                            // collapsed segment gives 0.
                            if (ptEndLeft.X < ptEndRight.X && ptEndLeft.X <= point.X && point.X <= ptEndRight.X)
                                m_paramsSet.TitleAlignmentCoef = Auxi_Geometry.CoefficientByCoor(ptEndLeft.X, ptEndRight.X, point.X);
                            else
                                m_paramsSet.TitleAlignmentCoef = 0d;

                            result = true;
                        }

                        // Alien control point.
                        // except Node_Title when [Title] && not [TitleMovable].
                        else {
                            // A non-movable title acts like the body: it moves the whole group
                            // when allowed.
                            if (Movable) {
                                Move(dx, dy);
                                result = true;
                            }
                            else {
                                // Refused move puts the cursor back at the press point and reports
                                // no change.
                                AdjustCursorPosition(ptPressed);
                                result = false;
                            }
                        }
                    }
                }
                else {
                    // Movement by common way.
                    if (Movable) {
                        // Any node other than the title moves the whole group.
                        Move(dx, dy);
                        result = true;
                    }
                    else {
                        AdjustCursorPosition(ptPressed);
                        result = false;
                    }
                }
            }

            return result;
        }

        #endregion

        #region IO

        public void IntoRegistry(RegistryKey regkey, string name) {
            try {
                // Seven strings: version, left, top, title, title movable, movable, transparent;
                // order must match FromRegistry.
                regkey.SetValue(name,
                    new string[]{
                        m_version.ToString(),
                        m_rcFrame.Left.ToString(),
                        m_rcFrame.Top.ToString(),
                        m_title,
                        m_bTitleMovable.ToString(),
                        Movable.ToString(),
                        TransparentForMover.ToString()
                        },
                    RegistryValueKind.MultiString);

                // View parameters go under a separate value named with the suffix _params.
                m_paramsSet.IntoRegistry(regkey, name + "_params");
            }
            catch (Exception ) {
            }
        }

        public static Group_ArbitraryElements FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name, 
                                          Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems, 
                                          Delegate_Move onSynchroMoveElems, Delegate_IntoMover onIntoMoverGroup) {
            try {
                string[] arrSrings = (string[]) regkey.GetValue(name);
                GroupParameters tsmp = GroupParameters.FromRegistry(regkey, name + "_params");

                // Exactly seven strings and a version of at least 801 are required; anything else
                // gives null.
                if (frm != null && mvr != null && arrSrings != null && arrSrings.Length == 7
                        && Convert.ToInt32(arrSrings[0]) >= 801 && tsmp != null) {
                    // Indices 1 and 2 give the frame location; index 3 is the title.
                    Group_ArbitraryElements vwp = new Group_ArbitraryElements(frm, mvr, Auxi_Convert.ToPointF(arrSrings, 1), tsmp, arrSrings[3],
                                                                        onCalcElemsArea, onDrawElems,
                                                                        onSynchroMoveElems, onIntoMoverGroup);
                    if (vwp != null) {
                        // Movable is applied before TitleMovable because its setter overwrites
                        // title movability.
                        vwp.Movable = Convert.ToBoolean(arrSrings[5]);
                        vwp.TitleMovable = Convert.ToBoolean(arrSrings[4]);
                        vwp.TransparentForMover = Convert.ToBoolean(arrSrings[6]);
                    }

                    return vwp;
                }
                else
                    return null;
            }
            catch(Exception ) {
                // Any read or conversion error yields null instead of an exception.
                return null;
            }
        }

        public void IntoFile(BinaryWriter bw) {
            try {
                // Stream order is parameters, version, location, title, movable, title movable,
                // transparent; FromFile must read the same order.
                m_paramsSet.IntoFile(bw);

                bw.Write(m_version);
                Auxi_IO.Write_PointF(bw, m_rcFrame.Location);
                bw.Write(m_title);
                bw.Write(Movable);
                bw.Write(m_bTitleMovable);
                bw.Write(TransparentForMover);
            }
            catch (Exception ) {
            }
        }

        public static Group_ArbitraryElements FromFile(Form frm, Mover mvr, BinaryReader br,
                                          Delegate_Bounds onCalcElemsArea, Delegate_Draw onDrawElems,
                                          Delegate_Move onSynchroMoveElems, Delegate_IntoMover onIntoMoverGroup) {
            try {
                // Without a form and a mover nothing is read from the stream.
                if (frm == null || mvr == null) return null;

                Group_ArbitraryElements result = null;
                GroupParameters tsmp = GroupParameters.FromFile(br);
                int version = br.ReadInt32();

                if (tsmp != null && version >= 801) {
                    // Arguments are evaluated left to right, so the location is read before the
                    // title, matching IntoFile.
                    result = new Group_ArbitraryElements(frm, mvr, Auxi_IO.Read_PointF(br), tsmp,
                                                                                br.ReadString(),
                                                                                onCalcElemsArea, onDrawElems,
                                                                                onSynchroMoveElems, onIntoMoverGroup);
                    if(result != null) {
                        // Flags are read in the written order, with Movable first so TitleMovable
                        // can then override title movability.
                        result.Movable = br.ReadBoolean();
                        result.TitleMovable = br.ReadBoolean();
                        result.TransparentForMover = br.ReadBoolean();
                    }

                    return result;
                }
                else
                    return null;
            }
            catch (Exception ) {
                // A truncated or malformed stream yields null.
                return null;
            }
        }

        #endregion
    }
}

/*
 * A dialog that edits copies of a Plot's lines and color map and writes them back to the plot only
 * when SaveColorParams is called. The constructor copies the color-map values. OnLoad then
 * restores the layout from the registry, or builds the default one, copies the plot's lines into
 * draggable samples and loads the controls from the selected sample. Every movable piece (two
 * groups, three resizable rectangles, the solitary controls, each sample and the info text) is
 * registered in one Mover by RenewMover, and the mouse handlers catch, move and release objects
 * through it. The field iLineWithTrio marks the sample that the triangle, the style and marker
 * areas and the numeric controls all read and edit. The layout is saved to the registry on
 * closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MoveGraphLibrary {
    public class Form_PlotColorParams : Form {
        /// <summary>
        /// Written as the first entry of the registry record; RestoreFromRegistry accepts only a
        /// record whose first entry is 701.
        /// </summary>
        int m_version;
        /// <summary>
        /// Appended to the executable-defined registry path to form this dialog's subkey.
        /// </summary>
        const string strAddRegKey = "Form_PlotClrParams";
        /// <summary>
        /// Name of the multi-string registry value holding version, client size, info visibility,
        /// font and two rectangles.
        /// </summary>
        const string nameSizes = "Sizes";
        private Button buttonLogo;
        private TextBox textMaxValue;
        private TextBox textMinValue;
        private Button btnClr_Max;
        private Button btnClr_Min;
        private Button btnOK;
        private NumericUpDown numericLineWidth;
        private NumericUpDown numericMarkerSize;
        private Button btnClr_Marker;
        private Button btnClr_Line;
        private ToolTip toolTip1;
        /// <summary>
        /// ptMouse_Down gives the drag distance that separates clicks from moves; ptMouse_Up is
        /// where a context menu is shown.
        /// </summary>
        private Point ptMouse_Down, ptMouse_Up;
        private Mover mover;
        private ContextMenuStrip menuOnLines;
        private ToolStripMenuItem miDuplicateSample;
        private ToolStripMenuItem miDeleteSample;
        private SolitaryControl scHelp;
        private ContextMenuStrip menuOnEmpty;
        private ToolStripMenuItem miDefaultView;
        private ToolStripMenuItem miFont;
        private ToolStripSeparator toolStripSeparator1;
        private Button btnHelp;
        private Plot plot;
        /// <summary>
        /// iLineWithTrio is the index in lineSamples of the selected sample. iTouchedSample is the
        /// index of the sample last caught or right-clicked, and is set to -1 after a menu action
        /// on it.
        /// </summary>
        int iLineWithTrio, iTouchedSample;
        /// <summary>
        /// Working copies; the min and max values are shown and edited as text, and only the text
        /// is read back in SaveColorParams.
        /// </summary>
        double fMin, fMax;
        Color clrMin, clrMax;
        /// <summary>
        /// Editable copies of the plot's lines; their list order is the order in which
        /// SaveColorParams writes them back.
        /// </summary>
        List<MarkedLine_VerSample> lineSamples = new List<MarkedLine_VerSample>();
        ResizableRectangle rrLineSamples, rrStyles, rrMarkers;
        SolitaryControl scLineClr, scLineWidth, scMarkerClr, scMarkerSize, scOK;
        ArbitraryGroup groupLines, groupClrMap;
        Font fntSelected;
        /// <summary>
        /// rcTriangle is the strip just above the samples area where the red selection mark is
        /// drawn.
        /// </summary>
        Rectangle rcTriangle, rcClrMap, rcTextMax, rcTextMin;
        /// <summary>
        /// Index 0 is the color map group title; indexes 1 and 2 are the labels placed after the
        /// max and min text boxes.
        /// </summary>
        string[] strsClrMap = new string[] { "Color map", "Max", "Min", };
        /// <summary>
        /// Offsets from the styles or markers rectangle to its color button and numeric control,
        /// captured on mouse down so both follow the rectangle while it moves.
        /// </summary>
        Size sizeToButton, sizeToNumeric;
        /// <summary>
        /// Set in OnLoad when the plot's underlayer is not fully transparent; the sample, style and
        /// marker areas are then filled with its back color.
        /// </summary>
        bool bDrawUnderlayer;
        SolidBrush brushUnderlayer;
        InfoOnRequest info;
        string txtInfo =
	        "Line samples can be reordered by moving them inside area.\n" +
	        "Left click any line to select.  For selected line,\n" +
	        "you can change line width, color, and dash style.\n" +
	        "Also color, size, and type of markers can be changed.\n" +
	        "Menu exactly on lines allows to duplicate or delete them.\n" +
	        "There is another menu at empty places outside groups.\n" +
	        "Left double click on this information opens its tuning form."
        ;
        /// <summary>
        /// bAfterInit stays false until OnLoad ends; the draw methods and the marker size handler
        /// do nothing before that. bRestored is set only when every part of the registry restore
        /// succeeds.
        /// </summary>
        bool bAfterInit, bRestored;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only the color-map values are copied here; lines are copied in OnLoad. G5 shows at most
        /// five significant digits, so 0.1234567 appears as 0.12346. iLn is not checked here; it is
        /// used as an index into the samples in OnLoad.
        /// </summary>
        public Form_PlotColorParams(Plot plotSrc, int iLn) {
	        m_version = 701;
	        InitializeComponent();
	        mover = new Mover(this);
	        plot = plotSrc;
	        iLineWithTrio = iLn;
	        fMin = plot.ColorMapMinValue;
	        fMax = plot.ColorMapMaxValue;
	        clrMin = plot.ColorMapMinColor;
	        clrMax = plot.ColorMapMaxColor;
	        textMinValue.Text = fMin.ToString("G5");
	        textMaxValue.Text = fMax.ToString("G5");
        }

        void OnLoad(object sender, EventArgs e) {
	        // Layout comes first because LineSamplesFromSource reads the samples rectangle that
	        // either the restore or DefaultView creates.
	        RestoreFromRegistry();
	        if (!bRestored)
		        DefaultView();
	        bDrawUnderlayer = plot.Underlayer.Transparency < 1.0;
	        if (bDrawUnderlayer)
		        brushUnderlayer = new SolidBrush(plot.Underlayer.BackColor);
	        LineSamplesFromSource();
	        // iLineWithTrio must be a valid index into the plot's lines, or this indexing throws.
	        MarkedLine mln = lineSamples[iLineWithTrio].MarkedLine;
	        numericLineWidth.Value = Convert.ToDecimal(mln.Width);
	        // The control shows the full marker size, twice the half size: a half size of 4 shows
	        // 8. Both values must lie inside the controls' ranges (1 to 6 for width, 6 to 24 for
	        // marker size), or the Value setter throws.
	        numericMarkerSize.Value = 2 * mln.MarkerHalfSize;
	        toolTip1.SetToolTip(btnClr_Line, Auxi_Convert.ClrToStr(mln.Color, ColorStr.IN_ROWS));
	        toolTip1.SetToolTip(btnClr_Marker, Auxi_Convert.ClrToStr(mln.MarkerColor, ColorStr.IN_ROWS));
	        toolTip1.SetToolTip(btnClr_Min, Auxi_Convert.ClrToStr(clrMin, ColorStr.IN_ROWS));
	        toolTip1.SetToolTip(btnClr_Max, Auxi_Convert.ClrToStr(clrMax, ColorStr.IN_ROWS));
	        btnHelp.Enabled = !info.Visible;
	        RenewMover();
	        // Set last, so painting of the samples, triangle, styles and markers starts only when
	        // samples exist.
	        bAfterInit = true;
        }

        void OnFormClosing(object sender, FormClosingEventArgs e) {
	        // Runs on every close, whatever the dialog result.
	        SaveInfoToRegistry();
        }

        /// <summary>
        /// Builds the whole layout from fixed pixel sizes. The samples area is 96 + gap + 251 wide
        /// and 71 high, with the 11-pixel triangle strip one pixel above it. The line button and
        /// width control go below it, the styles area below them, and the marker controls and
        /// markers area to the right of the styles. The lines group forms around these, the color
        /// map group goes below it, and the help button, OK button and info text follow. Every
        /// object is created anew, so references held elsewhere must be refreshed afterwards.
        /// </summary>
        void DefaultView() {
	        fntSelected = this.Font;
	        Spaces spaces = new Spaces(this);
	        Size sizeStr = Auxi_Geometry.String_RoundMeasure(this, "String");
	        int[] frameSpaces = ElasticGroup.DefaultFrameSpaces();

	        int widthToSamples = 96;
	        int gap = spaces.Hor_betweenFrames;
	        int widthOfSamples = 251;
	        int widthOfGroup1 = widthToSamples + gap + widthOfSamples;
	        int heightTriangle = 11;
	        int widthTriangle = widthOfGroup1;
	        int heightOfSamples = 71;
	        int hTopMargin = 62;
	        int leftX = 18, topY = 33;
	        rcTriangle = new Rectangle(leftX, topY, widthTriangle, heightTriangle);
	        Rectangle rcDrawingArea = new Rectangle(leftX, rcTriangle.Bottom + 1, widthOfGroup1, heightOfSamples);
	        // The samples area can be resized only between 100 x 44 and 700 x 120 pixels.
	        rrLineSamples = new ResizableRectangle(rcDrawingArea, new Size(100, 44), new Size(700, 120), Draw_Samples);

	        btnClr_Line.Location = new Point(leftX, rcDrawingArea.Bottom + spaces.Ver_betweenFrames);
	        numericLineWidth.Location = new Point(btnClr_Line.Right + spaces.HorMin,
		        btnClr_Line.Top + btnClr_Line.Height / 2 - numericLineWidth.Height / 2);
	        scLineClr = new SolitaryControl(btnClr_Line);
	        scLineWidth = new SolitaryControl(numericLineWidth);
	        Rectangle rcStyles = new Rectangle(leftX, btnClr_Line.Bottom + spaces.VerMin,
		        widthToSamples, hTopMargin);
	        rrStyles = new ResizableRectangle(rcStyles, Draw_Styles);
	        rrStyles.AreaCursor = Cursors.Hand;

	        int leftMarkers = rcStyles.Right + gap;
	        btnClr_Marker.Location = new Point(leftMarkers, btnClr_Line.Top);
	        numericMarkerSize.Location = new Point(btnClr_Marker.Right + spaces.HorMin, numericLineWidth.Top);
	        scMarkerClr = new SolitaryControl(btnClr_Marker);
	        scMarkerSize = new SolitaryControl(numericMarkerSize);
	        Rectangle rcMarkers = new Rectangle(leftMarkers, rcStyles.Top, widthOfSamples, hTopMargin);
	        rrMarkers = new ResizableRectangle(rcMarkers, Draw_Markers);
	        rrMarkers.AreaCursor = Cursors.Hand;

	        groupLines = new ArbitraryGroup(this, new GroupVisibleParameters(this, true), "Lines for functions",
		        ElemsArea_groupLines, DrawElems_groupLines, SynchroMove_groupLines, IntoMover_groupLines);
	        RectangleF rcf = groupLines.FrameArea;
	        // The color map square is pushed below the lines group's frame by the frame gap, half
	        // a text height and a frame space, leaving room for the new group's title and frame.
	        topY = Convert.ToInt32(rcf.Bottom + spaces.Ver_betweenFrames + sizeStr.Height / 2 + frameSpaces[1]);
	        // The square's side is 2.5 button heights in integer arithmetic: a 30-pixel button
	        // gives 30 * 5 / 2 = 75.
	        int widthClrMap = btnClr_Max.Height * 5 / 2;
	        rcClrMap = new Rectangle(leftX, topY, widthClrMap, widthClrMap);
	        CreateClrMapGroup();

// Help button
	        btnHelp.Location = Point.Round(new PointF(groupLines.FrameArea.Right - btnHelp.Width, groupClrMap.FrameArea.Top));
	        scHelp = new SolitaryControl(btnHelp);
// OK button
	        btnOK.Location = Point.Round(new PointF(
		        Math.Max(groupClrMap.FrameArea.Right + spaces.Hor_betweenFrames, groupLines.FrameArea.Right - btnOK.Width),
		        groupClrMap.FrameArea.Bottom - btnOK.Height));
	        scOK = new SolitaryControl(btnOK);
// Information
	        info = new InfoOnRequest(this, btnHelp, RenewMover,
		        new PointF(3 * spaces.FormSideSpace, groupClrMap.FrameArea.Bottom + 2 * spaces.Ver_betweenFrames),
		        txtInfo, fntSelected, this.ForeColor, Color.Yellow);
// finalize creation
	        this.ClientSize = new Size(Math.Max(info.AreaRound.Right, btnOK.Right) + spaces.FormSideSpace,
		        info.AreaRound.Bottom + spaces.FormBtmSpace);
        }

        /// <summary>
        /// Places the max button at the top of the square and the min button at its bottom, each
        /// text box vertically centered on its button, and the labels 4 pixels east of the text
        /// boxes. The labels are measured with fntSelected, then a new group is built around them.
        /// rcClrMap must already be set. A font change calls this again so the labels are
        /// remeasured.
        /// </summary>
        void CreateClrMapGroup() {
	        Spaces spaces = new Spaces(this);
	        int lTxt1 = rcClrMap.Right + 2 * spaces.HorMin;
	        btnClr_Max.Location = new Point(lTxt1, rcClrMap.Top);
	        btnClr_Min.Location = new Point(lTxt1, rcClrMap.Bottom - btnClr_Min.Height);
	        int lTxt2 = btnClr_Max.Right + spaces.HorMin;
	        textMaxValue.Location = new Point(lTxt2, btnClr_Max.Top + btnClr_Max.Height / 2 - textMaxValue.Height / 2);
	        textMinValue.Location = new Point(lTxt2, btnClr_Min.Top + btnClr_Min.Height / 2 - textMinValue.Height / 2);

	        Size[] szStr = Auxi_Geometry.Strings_RoundMeasure(this, strsClrMap, fntSelected);
	        rcTextMax = Auxi_Geometry.RectangleToRectangleSide(textMaxValue.Bounds, Side.E, szStr[1], 4);
	        rcTextMin = Auxi_Geometry.RectangleToRectangleSide(textMinValue.Bounds, Side.E, szStr[2], 4);
	        GroupVisibleParameters gvp = new GroupVisibleParameters(this, true);
	        gvp.TitleFont = fntSelected;
	        groupClrMap = new ArbitraryGroup(this, gvp, strsClrMap[0],
		        ElemsArea_groupClrMap, DrawElems_groupClrMap,
		        SynchroMove_groupClrMap, IntoMover_groupClrMap);

        }

        /// <summary>
        /// Rebuilds the mover's list from scratch: the two groups at the front, then OK and help
        /// inserted ahead of them, and the info object appended at the end. It must run after any
        /// change that replaces or adds a movable object, or that object cannot be caught.
        /// </summary>
        void RenewMover() {
	        mover.Clear();
	        groupLines.IntoMover(mover, 0);
	        groupClrMap.IntoMover(mover, 0);
	        mover.Insert(0, scOK);
	        mover.Insert(0, scHelp);
	        info.IntoMover(mover, mover.Count);
	        if (bAfterInit)
		        Invalidate();
        }

        /// <summary>
        /// The group's frame is computed around this union of the triangle strip, the three
        /// rectangles and the four controls.
        /// </summary>
        RectangleF ElemsArea_groupLines() {
	        RectangleF rcElems = RectangleF.Union(rcTriangle, rrLineSamples.Rectangle);
	        rcElems = RectangleF.Union(rcElems, rrStyles.Rectangle);
	        rcElems = RectangleF.Union(rcElems, rrMarkers.Rectangle);
	        rcElems = RectangleF.Union(rcElems, btnClr_Line.Bounds);
	        rcElems = RectangleF.Union(rcElems, btnClr_Marker.Bounds);
	        rcElems = RectangleF.Union(rcElems, numericLineWidth.Bounds);
	        rcElems = RectangleF.Union(rcElems, numericMarkerSize.Bounds);
	        return rcElems;
        }

        void DrawElems_groupLines(Graphics grfx) {
	        Draw_Triangle(grfx);
	        Draw_Samples(grfx);
	        Draw_Styles(grfx);
	        Draw_Markers(grfx);
        }

        /// <summary>
        /// Moving the group shifts every element by the same delta; the samples' areas are reset to
        /// the moved rectangle so they follow it.
        /// </summary>
        void SynchroMove_groupLines(int dx, int dy) {
	        Size szDelta = new Size(dx, dy);
	        rcTriangle.Location += szDelta;

	        rrLineSamples.Move(dx, dy);
	        foreach (MarkedLine_VerSample vs in lineSamples)
		        vs.Area = rrLineSamples.Rectangle;
	        rrStyles.Move(dx, dy);
	        rrMarkers.Move(dx, dy);
	        scLineClr.Move(dx, dy);
	        scLineWidth.Move(dx, dy);
	        scMarkerClr.Move(dx, dy);
	        scMarkerSize.Move(dx, dy);
        }

        /// <summary>
        /// Each Insert at iPos pushes earlier entries back, so the final order starts with the
        /// marker size control and ends with the group itself. The samples are inserted from last
        /// to first so that sample 0 comes first among them.
        /// </summary>
        void IntoMover_groupLines(Mover mv, int iPos) {
	        mover.Insert(iPos, groupLines);
	        mover.Insert(iPos, rrLineSamples);
	        mover.Insert(iPos, rrStyles);
	        mover.Insert(iPos, rrMarkers);
	        for (int ix = lineSamples.Count - 1; ix >= 0; ix--)
		        mover.Insert(iPos, lineSamples[ix]);
	        mover.Insert(iPos, scLineClr);
	        mover.Insert(iPos, scLineWidth);
	        mover.Insert(iPos, scMarkerClr);
	        mover.Insert(iPos, scMarkerSize);
        }

        /// <summary>
        /// A downward triangle, 12 pixels wide, with its point on the strip's bottom at the
        /// selected sample's center X.
        /// </summary>
        void Draw_Triangle(Graphics grfx) {
	        if (bAfterInit) {
		        PointF cenMarked = lineSamples[iLineWithTrio].Center;
		        PointF ptBase = new PointF(cenMarked.X, rcTriangle.Bottom);
		        grfx.FillPolygon(Brushes.Red, new PointF[] {
			        ptBase, new PointF(ptBase.X - 6, rcTriangle.Top), new PointF(ptBase.X + 6, rcTriangle.Top)});
	        }
        }

        void Draw_Samples(Graphics grfx) {
	        if (!bAfterInit)
		        return;
	        Rectangle rectIn = Rectangle.Round(rrLineSamples.Rectangle);
	        if (bDrawUnderlayer) 
		        grfx.FillRectangle(brushUnderlayer, rectIn);
	        // Drawn from last to first, so lower-indexed samples paint over higher ones.
	        for (int ix = lineSamples.Count - 1; ix >= 0; ix--)
		        lineSamples[ix].Draw(grfx);
	        ControlPaint.DrawBorder3D(grfx, rectIn, Border3DStyle.Sunken);
        }

        /// <summary>
        /// The current dash style and whether a line is drawn at all (any type except Markers) set
        /// the highlighted strip; the click handling in OnMouseUp reads these strips as 6 vertical
        /// stripes.
        /// </summary>
        void Draw_Styles(Graphics grfx) {
	        if (!bAfterInit)
		        return;
	        Rectangle rcDraw = Rectangle.Round(rrStyles.Rectangle);
	        if (bDrawUnderlayer)
		        grfx.FillRectangle(brushUnderlayer, rcDraw);
	        MarkedLine ln = lineSamples[iLineWithTrio].MarkedLine;
	        Auxi_Drawing.LineStyles_WithEmptyPosition(grfx, rcDraw, (int)(ln.DashStyle),
		        ln.Type != MarkedLineType.Markers, LineDir.Ver);
	        ControlPaint.DrawBorder3D(grfx, rcDraw, Border3DStyle.Sunken);
        }

        /// <summary>
        /// A grid of 2 rows by 9 cells. With an area of 251 x 62, each cell is 27 x 31. The first
        /// row shows marker types 0 to 8 and the second shows 9 onward. A PureLine line highlights
        /// the last cell of the second row. Otherwise the marker type's index picks the cell: type
        /// 11 is row 1, cell 2.
        /// </summary>
        void Draw_Markers(Graphics grfx) {
	        if (!bAfterInit)
		        return;
	        Rectangle rcDraw = Rectangle.Round(rrMarkers.Rectangle);
	        if (bDrawUnderlayer)
		        grfx.FillRectangle(brushUnderlayer, rcDraw);
	        int iMarkRow1 = rcDraw.Top + rcDraw.Height / 4;
	        int iMarkRow2 = rcDraw.Top + rcDraw.Height * 3 / 4;
	        int iMarkTypeCount = Enum.GetNames(typeof(MarkerType)).Length;
	        const int iMarkPerRow = 9;
	        int iCell = rcDraw.Width / iMarkPerRow;
	        int iCell2 = rcDraw.Height / 2;
	        int CurrentRow, CurrentCell;
	        MarkedLine mln = lineSamples[iLineWithTrio].MarkedLine;
	        if (mln.Type == MarkedLineType.PureLine) {
		        CurrentRow = 1;
		        CurrentCell = iMarkPerRow - 1;
	        }
	        else {
		        int iCurrentLine = (int)mln.MarkerType;
		        CurrentRow = iCurrentLine / iMarkPerRow;
		        CurrentCell = iCurrentLine % iMarkPerRow;
	        }
	        // White background of the highlighted cell, painted before the markers so they stay
	        // visible on it.
	        grfx.FillRectangle(Brushes.White, new Rectangle(rcDraw.Left + iCell * CurrentCell,
		        rcDraw.Top + iCell2 * CurrentRow, iCell, iCell2));
	        for (int ix = 0; ix < iMarkPerRow; ix++)
		        Auxi_Drawing.Marker(grfx, new Point(rcDraw.Left + iCell / 2 + ix * iCell, iMarkRow1), (MarkerType)ix, Color.Blue, 2 * Marker.MinHalfSize);
	        for (int ix = iMarkPerRow, row = 0; ix < iMarkTypeCount; ix++, row++)
		        Auxi_Drawing.Marker(grfx, new Point(rcDraw.Left + iCell / 2 + row * iCell, iMarkRow2), (MarkerType)ix, Color.Blue, 2 * Marker.MinHalfSize);
	        ControlPaint.DrawBorder3D(grfx, rcDraw, Border3DStyle.Sunken);
        }

        /// <summary>
        /// Spans from the square's left and top to the furthest label's right edge, and down to
        /// whichever is lower, the square or the min label.
        /// </summary>
        RectangleF ElemsArea_groupClrMap() {
	        return RectangleF.FromLTRB(rcClrMap.Left, rcClrMap.Top, Math.Max(rcTextMax.Right, rcTextMin.Right), Math.Max(rcClrMap.Bottom, rcTextMin.Bottom));
        }

        void DrawElems_groupClrMap(Graphics grfx) {
	        Draw_ClrMap(grfx);
	        Auxi_Drawing.Text(grfx, strsClrMap[1], fntSelected, 0, this.ForeColor, rcTextMax.Location, TextBasis.NW);
	        Auxi_Drawing.Text(grfx, strsClrMap[2], fntSelected, 0, this.ForeColor, rcTextMin.Location, TextBasis.NW);
        }

        /// <summary>
        /// An 8-pixel band of the max color at the top and one of the min color at the bottom, with
        /// a polygon between them whose top corners get the max color and bottom corners the min
        /// color.
        /// </summary>
        void Draw_ClrMap(Graphics grfx) {
	        int hMaxMin = 8;
	        grfx.FillRectangle(new SolidBrush(clrMax), Rectangle.FromLTRB(rcClrMap.Left, rcClrMap.Top, rcClrMap.Right, rcClrMap.Top + hMaxMin));
	        grfx.FillRectangle(new SolidBrush(clrMin), Rectangle.FromLTRB(rcClrMap.Left, rcClrMap.Bottom - hMaxMin, rcClrMap.Right, rcClrMap.Bottom));
	        Rectangle rcColors = new Rectangle(new Point(rcClrMap.Left, rcClrMap.Top + hMaxMin), new Size(rcClrMap.Width, rcClrMap.Height - 2 * hMaxMin));
	        Point[] pts = new Point[] {
		        new Point(rcColors.Left, rcColors.Top), new Point(rcColors.Right, rcColors.Top),
		        new Point(rcColors.Right, rcColors.Bottom), new Point(rcColors.Left, rcColors.Bottom) };
	        Color[] clrs = new Color[] { clrMax, clrMax, clrMin, clrMin};
	        Auxi_Drawing.FillChatoyantPolygon(grfx, new Point((rcColors.Left + rcColors.Right) / 2, rcColors.Bottom), pts, clrMin, clrs);
	        ControlPaint.DrawBorder3D(grfx, rcClrMap, Border3DStyle.Sunken);
        }

        /// <summary>
        /// Shifts the buttons, text boxes, square and label rectangles together, so
        /// ElemsArea_groupClrMap stays consistent with the moved controls.
        /// </summary>
        void SynchroMove_groupClrMap(int dx, int dy) {
	        Size szDelta = new Size(dx, dy);
	        textMaxValue.Location += szDelta;
	        textMinValue.Location += szDelta;
	        btnClr_Max.Location += szDelta;
	        btnClr_Min.Location += szDelta;
	        rcClrMap.Location += szDelta;
	        rcTextMax.Location += szDelta;
	        rcTextMin.Location += szDelta;
        }

        void IntoMover_groupClrMap(Mover mv, int iPos) {
	        // Only the group is registered; its controls are not separate movers and move only
	        // with the group.
	        mover.Insert(iPos, groupClrMap);
        }

        /// <summary>
        /// Replaces the plot's lines with the samples' MarkedLine objects in their current order,
        /// then copies the colors. Each value is changed only when its text parses as a double;
        /// otherwise the plot keeps its old value.
        /// </summary>
        public void SaveColorParams() {
	        plot.Lines.Clear();
	        for (int ix = 0; ix < lineSamples.Count; ix++)
		        plot.AddLine(lineSamples[ix].MarkedLine);
	        plot.ColorMapMinColor = clrMin;
	        plot.ColorMapMaxColor = clrMax;
	        double fRec;
	        if (Auxi_Convert.GetDouble(textMinValue.Text, "Minimum value for ColorMap is not changed", out fRec, true))
		        plot.ColorMapMinValue = fRec;
	        if (Auxi_Convert.GetDouble(textMaxValue.Text, "Maximum value for ColorMap is not changed", out fRec, true))
		        plot.ColorMapMaxValue = fRec;
        }

        /// <summary>
        /// Each plot line is copied with MarkedLine.Copy, so edits reach the plot only through
        /// SaveColorParams. Each sample gets its index, the total count and the samples area.
        /// </summary>
        void LineSamplesFromSource() {
	        List<MarkedLine> lnSam = new List<MarkedLine>();
	        for (int ix = 0; ix < plot.Lines.Count; ix++)
		        lnSam.Add(MarkedLine.Copy(plot.Lines[ix]));

	        Rectangle rcAreaOut = Rectangle.Round(rrLineSamples.Rectangle);
	        lineSamples.Clear();
	        for (int ix = 0; ix < lnSam.Count; ix++)
		        lineSamples.Add(new MarkedLine_VerSample(rcAreaOut, ix, lnSam.Count, lnSam[ix]));
        }

        private void Opening_menuOnLines(object sender, CancelEventArgs e) {
	        // Delete is offered only for an identified sample and only while more than
	        // Plot.MinLines samples remain.
	        menuOnLines.Items["miDeleteSample"].Enabled = iTouchedSample >= 0 && lineSamples.Count > Plot.MinLines;
        }

        /// <summary>
        /// The duplicate gets a new pen with the same color, width and dash style, is appended at
        /// the end, and the mover is rebuilt so it can be caught.
        /// </summary>
        private void Click_miDuplicateSample(object sender, EventArgs e) {
	        MarkedLine markedLine = lineSamples[iTouchedSample].MarkedLine;
	        Pen pen = new Pen(markedLine.Color, markedLine.Width);
	        pen.DashStyle = markedLine.DashStyle;
	        MarkedLine toADD = new MarkedLine(markedLine.Type, pen, markedLine.Marker);
	        Rectangle rcAreaOut = Rectangle.Round(rrLineSamples.Rectangle);
	        lineSamples.Add(new MarkedLine_VerSample(rcAreaOut, lineSamples.Count, lineSamples.Count + 1, toADD));
	        SamplesOrderAndLines();
	        RenewMover();
	        iTouchedSample = -1;
        }

        /// <summary>
        /// Tells every sample its current position and the total count; it is needed after any add,
        /// remove or reorder.
        /// </summary>
        void SamplesOrderAndLines() {
	        for (int ix = 0; ix < lineSamples.Count; ix++)
		        lineSamples[ix].OrderAndLines(ix, lineSamples.Count);
        }

        /// <summary>
        /// Keeps the same sample selected after removal. With 4 samples and sample 3 selected,
        /// deleting sample 1 makes it 2. Deleting the selected last sample clamps the selection to
        /// the new last one.
        /// </summary>
        private void Click_miDeleteSample(object sender, EventArgs e) {
	        if (iTouchedSample >= 0 && lineSamples.Count > Plot.MinLines) {
		        lineSamples.RemoveAt(iTouchedSample);
		        SamplesOrderAndLines();
		        if (iTouchedSample < iLineWithTrio)
			        iLineWithTrio--;
		        iLineWithTrio = Math.Min(iLineWithTrio, lineSamples.Count - 1);
		        RenewMover();
		        iTouchedSample = -1;
	        }
        }

        /// <summary>
        /// Changes the selected sample's copy in place; the plot changes only in SaveColorParams.
        /// </summary>
        private void Click_btnPenClr(object sender, EventArgs e) {
	        ColorDialog dlgClr = new ColorDialog();
	        MarkedLine lnM = lineSamples[iLineWithTrio].MarkedLine;
	        dlgClr.Color = lnM.Color;
	        if (dlgClr.ShowDialog() == DialogResult.OK) {
		        lnM.Color = dlgClr.Color;
		        Invalidate();
		        toolTip1.SetToolTip(btnClr_Line, Auxi_Convert.ClrToStr(lnM.Color, ColorStr.IN_ROWS));
	        }
        }

        private void ValueChanged_numericLineWidth(object sender, EventArgs e) {
	        NumericUpDown nudClrWidth = sender as NumericUpDown;
	        lineSamples[iLineWithTrio].MarkedLine.Width = Convert.ToSingle(nudClrWidth.Value);
	        Invalidate();
        }

        private void Click_btnMarkerClr(object sender, EventArgs e) {
	        ColorDialog dlgClr = new ColorDialog();
	        MarkedLine lnM = lineSamples[iLineWithTrio].MarkedLine;
	        dlgClr.Color = lnM.MarkerColor;
	        if (dlgClr.ShowDialog() == DialogResult.OK) {
		        lnM.MarkerColor = dlgClr.Color;
		        Invalidate();
		        toolTip1.SetToolTip(btnClr_Marker, Auxi_Convert.ClrToStr(lnM.MarkerColor, ColorStr.IN_ROWS));
	        }
        }

        /// <summary>
        /// Skipped during OnLoad. The size is halved by integer division, so 10 gives a half size
        /// of 5; the control's step of 2 from 6 keeps values even.
        /// </summary>
        private void ValueChanged_numericMarkerSize(object sender, EventArgs e) {
	        if (bAfterInit) {
		        NumericUpDown nudMarkerSize = (sender as NumericUpDown);
		        int iDesired = Convert.ToInt32(nudMarkerSize.Value);
		        lineSamples[iLineWithTrio].MarkedLine.MarkerHalfSize = iDesired / 2;
		        Invalidate();
	        }
        }

        void InvalidateLinesPart() {
        }

        /// <summary>
        /// Changes only the working color used for drawing and later saving.
        /// </summary>
        private void Click_btnMinClr(object sender, EventArgs e) {
	        ColorDialog dlgClr = new ColorDialog();
	        dlgClr.Color = clrMin;
	        if (dlgClr.ShowDialog() == DialogResult.OK) {
		        clrMin = dlgClr.Color;
		        Invalidate();
		        toolTip1.SetToolTip(btnClr_Min, Auxi_Convert.ClrToStr(clrMin, ColorStr.IN_ROWS));
	        }
        }

        private void Click_btnMaxClr(object sender, EventArgs e) {
	        ColorDialog dlgClr = new ColorDialog();
	        dlgClr.Color = clrMax;
	        if (dlgClr.ShowDialog() == DialogResult.OK) {
		        clrMax = dlgClr.Color;
		        Invalidate();
		        toolTip1.SetToolTip(btnClr_Max, Auxi_Convert.ClrToStr(clrMax, ColorStr.IN_ROWS));
	        }
        }

        /// <summary>
        /// The same drawing as Draw_ClrMap, but in the sender panel's own coordinates from (0, 0)
        /// to its width and height.
        /// </summary>
        private void Paint_panelColorMap(object sender, PaintEventArgs e) {
	        Graphics grfx = e.Graphics;
	        Panel current = (sender as Panel);
	        int width = current.Width, height = current.Height;

	        int hMaxMin = 8;
	        grfx.FillRectangle(new SolidBrush(clrMax), 0, 0, width, hMaxMin);
	        grfx.FillRectangle(new SolidBrush(clrMin), 0, height - hMaxMin, width, height);
	        Rectangle rcColors = new Rectangle(new Point(0, hMaxMin), new Size(width, height - 2 * hMaxMin));
	        Point[] pts = new Point[] { new Point(rcColors.Left, rcColors.Top), new Point(rcColors.Right, rcColors.Top),
		        new Point(rcColors.Right, rcColors.Bottom), new Point(rcColors.Left, rcColors.Bottom) };
	        Color[] clrs = new Color[] { clrMax, clrMax, clrMin, clrMin};
	        Auxi_Drawing.FillChatoyantPolygon(grfx, new Point((rcColors.Left + rcColors.Right) / 2, rcColors.Bottom), pts, clrMin, clrs);
	        ControlPaint.DrawBorder3D(grfx, 0, 0, width, height, Border3DStyle.Sunken);

        }
        private void Click_logo(object sender, EventArgs e) {
	        // The about form gets the screen point at the middle of the logo button.
	        Form_AboutLibrary ab = new Form_AboutLibrary(this.PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
	        ab.ShowDialog();
        }

        /// <summary>
        /// The info text is drawn first, so either group paints over it where they overlap.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e) {
	        Graphics grfx = e.Graphics;
	        info.Draw(grfx);
	        groupLines.Draw(grfx);
	        groupClrMap.Draw(grfx);
        }

        /// <summary>
        /// Clearing the menu at the start of every press lets MouseUp set a menu again and trigger
        /// OnContextMenuChanged.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e) {
	        ptMouse_Down = e.Location;
	        if (mover.Catch(e.Location, e.Button)) {
		        GraphicalObject grobCaught = mover.CaughtSource;
		        long id = grobCaught.ID;
		        if (grobCaught is ResizableRectangle) {
			        // Offsets recorded now keep the button and numeric control at the same place
			        // relative to the rectangle while it moves.
			        if (id == rrStyles.ID) {
				        sizeToButton = Size.Round(new SizeF(btnClr_Line.Left - rrStyles.Left, btnClr_Line.Top - rrStyles.Top));
				        sizeToNumeric = Size.Round(new SizeF(numericLineWidth.Left - rrStyles.Left, numericLineWidth.Top - rrStyles.Top));
			        }
			        else if (id == rrMarkers.ID) {
				        sizeToButton = Size.Round(new SizeF(btnClr_Marker.Left - rrMarkers.Left, btnClr_Marker.Top - rrMarkers.Top));
				        sizeToNumeric = Size.Round(new SizeF(numericMarkerSize.Left - rrMarkers.Left, numericMarkerSize.Top - rrMarkers.Top));
			        }
		        }
		        else if (grobCaught is MarkedLine_VerSample) {
			        // line sample may be catched for reordering by vertical but
			        // for right mouse button info should be presented
			        MarkedLine_VerSample mov = grobCaught as MarkedLine_VerSample;
			        MarkedLine mln = mov.MarkedLine;
			        // The caught sample's index is found by ID from the end; it stays -1 if no
			        // sample matches.
			        iTouchedSample = lineSamples.Count - 1;
			        while (iTouchedSample >= 0) {
				        if (id == lineSamples[iTouchedSample].ID)
					        break;
				        iTouchedSample--;
			        }
			        if (e.Button == MouseButtons.Left) {
				        iLineWithTrio = iTouchedSample;
				        // Setting these values fires the ValueChanged handlers, which write the
				        // same width and half size back into the newly selected line.
				        numericLineWidth.Value = Convert.ToDecimal(mln.Width);
				        numericMarkerSize.Value = 2 * mln.MarkerHalfSize;
				        Invalidate();
			        }
		        }
	        }
	        ContextMenuStrip = null;
        }

        private void OnMouseUp(object sender, MouseEventArgs e) {
	        ptMouse_Up = e.Location;
	        double fDistMoved = Auxi_Geometry.Distance(ptMouse_Down, e.Location);
	        int iMatch, iTrianEdge;
	        if (mover.Release(out iMatch, out iTrianEdge)) {
		        GraphicalObject grobReleased = mover.ReleasedSource;
		        long id = grobReleased.ID;
		        if (e.Button == MouseButtons.Left) {
			        if (grobReleased is MarkedLine_VerSample) {
				        // The dragged sample's new index comes from its X coordinate. The first
				        // loop finds the first earlier sample at or right of it. If none is found,
				        // the second loop scans from the end down for the last sample left of it.
				        // With samples at X 20, 60, 100 and 140, dragging sample 0 to 110 stops
				        // the second loop at index 2, so the new order is 1, 2, 0, 3.
				        float coorMoved = lineSamples[iTouchedSample].Xcoor;
				        int iNewPos = 0;
				        for (; iNewPos < iTouchedSample; iNewPos++) {
					        if (coorMoved <= lineSamples[iNewPos].Xcoor)
						        break;
				        }
				        if (iNewPos == iTouchedSample) {
					        iNewPos = lineSamples.Count - 1;
					        for (; iNewPos > iTouchedSample; iNewPos--) {
						        if (coorMoved > lineSamples[iNewPos].Xcoor)
							        break;
					        }
				        }
				        if (iTouchedSample != iNewPos) {
					        MarkedLine_VerSample toMove = lineSamples[iTouchedSample];
					        lineSamples.RemoveAt(iTouchedSample);
					        lineSamples.Insert(iNewPos, toMove);
					        SamplesOrderAndLines();
					        RenewMover();
				        }
				        else
					        lineSamples[iTouchedSample].Order = iTouchedSample;
				        // The moved sample stays selected at its new index.
				        iLineWithTrio = iNewPos;
				        Invalidate();
			        }
			        else if (grobReleased is ResizableRectangle && fDistMoved <= 3 &&
					        iTrianEdge == (grobReleased as ResizableRectangle).NodesCount - 1) {
				        MarkedLine mrkL = lineSamples[iLineWithTrio].MarkedLine;
				        Rectangle rcStripes = Rectangle.Round((grobReleased as ResizableRectangle).Rectangle);
				        if (id == rrStyles.ID) {
					        // Six strips: 0 to 4 cast directly to DashStyle values (Solid through
					        // DashDotDot), and a line that had markers only becomes line plus
					        // markers. Strip 5 turns the line off, leaving markers only.
					        int iClickedSt = Auxi_Geometry.StripOfPointInRectangle(
						        rcStripes, 6, LineDir.Ver, e.Location);
					        if (iClickedSt < 5) {
						        mrkL.DashStyle = (DashStyle)iClickedSt;
						        if (mrkL.Type == MarkedLineType.Markers)
							        mrkL.Type = MarkedLineType.LinePlusMarkers;
					        }
					        else
						        mrkL.Type = MarkedLineType.Markers;
				        }
				        else if (id == rrMarkers.ID) {
					        int iMarkTypeCount = Enum.GetNames(typeof(MarkerType)).Length;
					        int rowMarked, cellMarked;
					        // The cell in the 2 x 9 grid gives the marker index row * 9 + cell, so
					        // row 1, cell 2 selects type 11; cells past the last type make the
					        // line PureLine.
					        Auxi_Geometry.CellOfPointInRectangle(rcStripes, 2, 9,
							        e.Location, out rowMarked, out cellMarked);
					        int indMarkerAsked = rowMarked * 9 + cellMarked;
					        if (indMarkerAsked < iMarkTypeCount) {
						        if (mrkL.Type == MarkedLineType.PureLine)
							        mrkL.Type = MarkedLineType.LinePlusMarkers;
						        mrkL.MarkerType = (MarkerType)indMarkerAsked;
					        }
					        else
						        mrkL.Type = MarkedLineType.PureLine;
				        }
			        }
			        Invalidate();
		        }
		        else if (e.Button == MouseButtons.Right && fDistMoved <= 3 && grobReleased is MarkedLine_VerSample) {
			        // A right click on a sample sets menuOnLines, which OnContextMenuChanged then
			        // shows at the mouse-up point.
			        iTouchedSample = lineSamples.Count - 1;
			        while (iTouchedSample >= 0) {
				        if (id == lineSamples[iTouchedSample].ID) {
					        ContextMenuStrip = menuOnLines;
					        break;
				        }
				        iTouchedSample--;
			        }
		        }
	        }
	        else {
		        // A right click outside every movable object offers the font and default-view
		        // menu.
		        if (e.Button == MouseButtons.Right && fDistMoved <= 3)
			        ContextMenuStrip = menuOnEmpty;
	        }
        }

        private void OnMouseMove(object sender, MouseEventArgs e) {
	        if (mover.Move(e.Location)) {
		        GraphicalObject grobCaught = mover.CaughtSource;
		        long id = grobCaught.ID;
		        if (grobCaught is ArbitraryGroup || grobCaught is SolitaryControl)
			        Update();	// time of minor operations should be extremely small
		        else if (grobCaught is ResizableRectangle) {
			        if (id == rrLineSamples.ID) {
				        // Resizing or moving the samples area resets every sample's area and keeps
				        // the triangle strip one pixel above it.
				        foreach (MarkedLine_VerSample s in lineSamples)
					        s.Area = rrLineSamples.Rectangle;
				        rcTriangle.Location = Point.Round(new PointF(rrLineSamples.Left, rrLineSamples.Top - (rcTriangle.Height + 1)));
			        }
			        else if (id == rrStyles.ID) {
				        btnClr_Line.Location = Point.Round(new PointF(rrStyles.Left + sizeToButton.Width, rrStyles.Top + sizeToButton.Height));
				        numericLineWidth.Location = Point.Round(new PointF(rrStyles.Left + sizeToNumeric.Width, rrStyles.Top + sizeToNumeric.Height));
			        }
			        else if (id == rrMarkers.ID) {
				        btnClr_Marker.Location = Point.Round(new PointF(rrMarkers.Left + sizeToButton.Width, rrMarkers.Top + sizeToButton.Height));
				        numericMarkerSize.Location = Point.Round(new PointF(rrMarkers.Left + sizeToNumeric.Width, rrMarkers.Top + sizeToNumeric.Height));
			        }
		        }
		        // Both frames are recomputed after any move, since a moved or resized element can
		        // change a group's area.
		        groupLines.Update();
		        groupClrMap.Update();
		        Invalidate();
	        }
        }

        private void OnMouseDoubleClick(object sender, MouseEventArgs e) {
	        if (e.Button == MouseButtons.Left) {
		        // A left double-click on the info text opens its tuning dialog; RenewMover and
		        // ParamsChanged are the callbacks that dialog receives.
		        if (mover.Release() && mover.ReleasedSource is InfoOnRequest)
			        info.ParametersDialog(this, RenewMover, ParamsChanged,
				        PointToScreen(e.Location));
	        }
	        else
		        ContextMenuStrip = null;
        }

        private void OnContextMenuChanged(object sender, EventArgs e) {
	        // Fires also when MouseDown clears the menu, hence the null check; the menu opens at
	        // the screen position of the last mouse-up.
	        if (ContextMenuStrip != null)
		        ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
        }

        void ParamsChanged(object sender, EventArgs ea) {
	        Invalidate();
        }

        /// <summary>
        /// The info text becomes visible and movable; the button stays disabled until it is enabled
        /// again elsewhere.
        /// </summary>
        private void Click_btnHelp(object sender, EventArgs e) {
	        info.Visible = true;
	        btnHelp.Enabled = false;
	        RenewMover();
        }

        /// <summary>
        /// DefaultView replaces the samples rectangle and resets the font to the form's font, so
        /// the samples get the new area and the mover is rebuilt.
        /// </summary>
        private void Click_miDefaultView(object sender, EventArgs e) {
	        DefaultView();
	        foreach (MarkedLine_VerSample vs in lineSamples)
		        vs.Area = rrLineSamples.Rectangle;
	        RenewMover();
        }

        /// <summary>
        /// The chosen font goes to the numeric controls, the lines group title and the text boxes.
        /// The color map group is rebuilt so its labels are remeasured, and the mover is rebuilt
        /// because that group is a new object.
        /// </summary>
        private void Click_miFont(object sender, EventArgs e) {
	        FontDialog fntd = new FontDialog();
	        fntd.Font = fntSelected;
	        if (fntd.ShowDialog() == DialogResult.OK) {	// replace it
		        fntSelected = fntd.Font;
		        numericLineWidth.Font = fntSelected;
		        numericMarkerSize.Font = fntSelected;
		        GroupVisibleParameters gvp = groupLines.GroupVisibleParameters;
		        gvp.TitleFont = fntSelected;
		        groupLines.GroupVisibleParameters = gvp;
		        groupLines.Update();
		        textMaxValue.Font = fntSelected;
		        textMinValue.Font = fntSelected;
		        textMaxValue.Update();
		        textMinValue.Update();
		        CreateClrMapGroup();
		        scOK.Font = fntSelected;
		        RenewMover();
	        }
        }

        void SaveInfoToRegistry() {
	        string strKey = Auxi_DLL_Internal.PathDefinedByExecutable();
	        strKey += strAddRegKey;
	        Microsoft.Win32.RegistryKey rgKey = null;
	        try {
		        rgKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
		        if (rgKey != null) {
			        // 15 strings in a fixed order: version, client width and height, info
			        // visibility, font name, size and style, then rcClrMap and rcTriangle as left,
			        // top, width and height. RestoreFromRegistry reads them by these positions.
			        rgKey.SetValue(nameSizes, new string[] {
				        m_version.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString(),
				        info.Visible.ToString(),
				        fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)(fntSelected.Style)).ToString(),
				        rcClrMap.Left.ToString(), rcClrMap.Top.ToString(), rcClrMap.Width.ToString(), rcClrMap.Height.ToString(),
				        rcTriangle.Left.ToString(), rcTriangle.Top.ToString(), rcTriangle.Width.ToString(), rcTriangle.Height.ToString()},
				        Microsoft.Win32.RegistryValueKind.MultiString
			        );
			        scHelp.IntoRegistry(rgKey, "scHelp");
			        info.IntoRegistry(rgKey, "Info");
			        scLineClr.IntoRegistry(rgKey, "LineClr");
			        scLineWidth.IntoRegistry(rgKey, "LineWidth");
			        scMarkerClr.IntoRegistry(rgKey, "MarkerClr");
			        scMarkerSize.IntoRegistry(rgKey, "MarkerSize");
			        rrLineSamples.IntoRegistry(rgKey, "RR_Lines");
			        groupLines.IntoRegistry(rgKey, "groupLines");
			        rrStyles.IntoRegistry(rgKey, "RR_Styles");
			        rrMarkers.IntoRegistry(rgKey, "RR_Markers");
			        scOK.IntoRegistry(rgKey, "scOK");
		        }
	        }
	        catch { }
	        finally {
		        if (rgKey != null)
			        rgKey.Close();
	        }
        }

        /// <summary>
        /// Restores objects in dependency order. The font and rcClrMap come before
        /// CreateClrMapGroup, and the three rectangles come before the lines group, whose area
        /// callback reads them. Any missing part returns early with bRestored still false, and
        /// OnLoad then builds the default view, replacing whatever was already set.
        /// </summary>
        void RestoreFromRegistry() {
	        string strKey = Auxi_DLL_Internal.PathDefinedByExecutable();
	        strKey += strAddRegKey;
	        Microsoft.Win32.RegistryKey rgKey = null;
	        try {
		        rgKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
		        if (rgKey != null) {
			        string[] sizes = rgKey.GetValue(nameSizes) as string[];
			        // A malformed first entry makes Convert.ToInt32 throw; the empty catch then
			        // leaves bRestored false.
			        if (sizes != null && sizes.Length == 15 && Convert.ToInt32(sizes[0]) == 701) {
				        // Positions 1 and 2 hold the width and height; the font starts at position
				        // 4, rcClrMap at 7 and rcTriangle at 11.
				        ClientSize = Auxi_Convert.ToSize(sizes, 1);
				        scHelp = SolitaryControl.FromRegistry(rgKey, "scHelp", btnHelp);
				        info = InfoOnRequest.FromRegistry(this, rgKey, "Info", Convert.ToBoolean(sizes[3]), btnHelp, RenewMover);
				        if (scHelp == null || info == null) return;
				        fntSelected = Auxi_Convert.ToFont(sizes, 4);
				        scLineClr = SolitaryControl.FromRegistry(rgKey, "LineClr", btnClr_Line);
				        scLineWidth = SolitaryControl.FromRegistry(rgKey, "LineWidth", numericLineWidth);
				        scMarkerClr = SolitaryControl.FromRegistry(rgKey, "MarkerClr", btnClr_Marker);
				        scMarkerSize = SolitaryControl.FromRegistry(rgKey, "MarkerSize", numericMarkerSize);
				        if (scLineClr == null || scLineWidth == null || scMarkerClr == null || scMarkerSize == null) return;
				        rcTriangle = Auxi_Convert.ToRectangle(sizes, 11);
				        rcClrMap = Auxi_Convert.ToRectangle(sizes, 7);
				        textMaxValue.Font = fntSelected;
				        textMinValue.Font = fntSelected;
				        CreateClrMapGroup();
				        if (groupClrMap == null) return;
				        rrLineSamples = ResizableRectangle.FromRegistry(rgKey, "RR_Lines", Draw_Samples, null);
				        if (rrLineSamples == null) return;
				        rrStyles = ResizableRectangle.FromRegistry(rgKey, "RR_Styles", Draw_Styles, null);
				        if (rrStyles != null) rrStyles.AreaCursor = Cursors.Hand; else return;
				        rrMarkers = ResizableRectangle.FromRegistry(rgKey, "RR_Markers", Draw_Markers, null);
				        if (rrMarkers != null) rrMarkers.AreaCursor = Cursors.Hand; else return;
				        groupLines = ArbitraryGroup.FromRegistry(this, rgKey, "groupLines",
					        ElemsArea_groupLines, DrawElems_groupLines, SynchroMove_groupLines, IntoMover_groupLines);
				        if (groupLines == null) return;
				        groupLines.Update();
				        scOK = SolitaryControl.FromRegistry(rgKey, "scOK", btnOK);
				        if (scOK == null) return;
				        numericLineWidth.Font = fntSelected;
				        numericMarkerSize.Font = fntSelected;
				        textMaxValue.Font = fntSelected;
				        textMinValue.Font = fntSelected;
				        bRestored = true;
			        }
			        rgKey.Close();
		        }
	        }
	        catch { }
	        finally {
		        if (rgKey != null)
			        rgKey.Close();
	        }
        }

        #region Windows Form Designer generated code

		/// <summary>
		/// Disposes the container that owns the tooltip and both context menus.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

        /// <summary>
        /// Creates the controls and wires every handler. It sets the ranges that OnLoad and the
        /// mouse handlers rely on: line width 1 to 6, and marker size 6 to 24 in steps of 2. OK
        /// carries DialogResult.OK, so pressing it closes the dialog with that result.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.buttonLogo = new System.Windows.Forms.Button();
            this.textMaxValue = new System.Windows.Forms.TextBox();
            this.textMinValue = new System.Windows.Forms.TextBox();
            this.btnClr_Max = new System.Windows.Forms.Button();
            this.btnClr_Min = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.numericLineWidth = new System.Windows.Forms.NumericUpDown();
            this.numericMarkerSize = new System.Windows.Forms.NumericUpDown();
            this.btnClr_Marker = new System.Windows.Forms.Button();
            this.btnClr_Line = new System.Windows.Forms.Button();
            this.menuOnLines = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miDuplicateSample = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeleteSample = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMarkerSize)).BeginInit();
            this.menuOnLines.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonLogo
            // 
            this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
            this.buttonLogo.Location = new System.Drawing.Point(0, 367);
            this.buttonLogo.Name = "buttonLogo";
            this.buttonLogo.Size = new System.Drawing.Size(22, 22);
            this.buttonLogo.TabIndex = 83;
            this.buttonLogo.UseVisualStyleBackColor = true;
            this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
            // 
            // textMaxValue
            // 
            this.textMaxValue.Location = new System.Drawing.Point(186, 264);
            this.textMaxValue.Name = "textMaxValue";
            this.textMaxValue.Size = new System.Drawing.Size(80, 22);
            this.textMaxValue.TabIndex = 4;
            // 
            // textMinValue
            // 
            this.textMinValue.Location = new System.Drawing.Point(186, 309);
            this.textMinValue.Name = "textMinValue";
            this.textMinValue.Size = new System.Drawing.Size(80, 22);
            this.textMinValue.TabIndex = 3;
            // 
            // btnClr_Max
            // 
            this.btnClr_Max.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnClr_Max.Location = new System.Drawing.Point(152, 261);
            this.btnClr_Max.Name = "btnClr_Max";
            this.btnClr_Max.Size = new System.Drawing.Size(30, 30);
            this.btnClr_Max.TabIndex = 2;
            this.btnClr_Max.UseVisualStyleBackColor = true;
            this.btnClr_Max.Click += new System.EventHandler(this.Click_btnMaxClr);
            // 
            // btnClr_Min
            // 
            this.btnClr_Min.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnClr_Min.Location = new System.Drawing.Point(152, 306);
            this.btnClr_Min.Name = "btnClr_Min";
            this.btnClr_Min.Size = new System.Drawing.Size(30, 30);
            this.btnClr_Min.TabIndex = 1;
            this.btnClr_Min.UseVisualStyleBackColor = true;
            this.btnClr_Min.Click += new System.EventHandler(this.Click_btnMinClr);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(147, 349);
            this.btnOK.MaximumSize = new System.Drawing.Size(200, 200);
            this.btnOK.MinimumSize = new System.Drawing.Size(20, 20);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 81;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // numericLineWidth
            // 
            this.numericLineWidth.Location = new System.Drawing.Point(52, 132);
            this.numericLineWidth.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericLineWidth.MaximumSize = new System.Drawing.Size(70, 0);
            this.numericLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLineWidth.MinimumSize = new System.Drawing.Size(40, 0);
            this.numericLineWidth.Name = "numericLineWidth";
            this.numericLineWidth.Size = new System.Drawing.Size(46, 22);
            this.numericLineWidth.TabIndex = 8;
            this.numericLineWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericLineWidth.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericLineWidth.ValueChanged += new System.EventHandler(this.ValueChanged_numericLineWidth);
            // 
            // numericMarkerSize
            // 
            this.numericMarkerSize.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericMarkerSize.Location = new System.Drawing.Point(160, 132);
            this.numericMarkerSize.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numericMarkerSize.MaximumSize = new System.Drawing.Size(70, 0);
            this.numericMarkerSize.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericMarkerSize.MinimumSize = new System.Drawing.Size(40, 0);
            this.numericMarkerSize.Name = "numericMarkerSize";
            this.numericMarkerSize.Size = new System.Drawing.Size(46, 22);
            this.numericMarkerSize.TabIndex = 7;
            this.numericMarkerSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericMarkerSize.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericMarkerSize.ValueChanged += new System.EventHandler(this.ValueChanged_numericMarkerSize);
            // 
            // btnClr_Marker
            // 
            this.btnClr_Marker.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnClr_Marker.Location = new System.Drawing.Point(126, 128);
            this.btnClr_Marker.Name = "btnClr_Marker";
            this.btnClr_Marker.Size = new System.Drawing.Size(30, 30);
            this.btnClr_Marker.TabIndex = 5;
            this.btnClr_Marker.UseVisualStyleBackColor = true;
            this.btnClr_Marker.Click += new System.EventHandler(this.Click_btnMarkerClr);
            // 
            // btnClr_Line
            // 
            this.btnClr_Line.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnClr_Line.Location = new System.Drawing.Point(18, 128);
            this.btnClr_Line.Name = "btnClr_Line";
            this.btnClr_Line.Size = new System.Drawing.Size(30, 30);
            this.btnClr_Line.TabIndex = 2;
            this.btnClr_Line.UseVisualStyleBackColor = true;
            this.btnClr_Line.Click += new System.EventHandler(this.Click_btnPenClr);
            // 
            // menuOnLines
            // 
            this.menuOnLines.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDuplicateSample,
            this.miDeleteSample});
            this.menuOnLines.Name = "contextMenuOnLines";
            this.menuOnLines.ShowImageMargin = false;
            this.menuOnLines.Size = new System.Drawing.Size(176, 70);
            this.menuOnLines.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnLines);
            // 
            // miDuplicateSample
            // 
            this.miDuplicateSample.Name = "miDuplicateSample";
            this.miDuplicateSample.Size = new System.Drawing.Size(175, 22);
            this.miDuplicateSample.Text = "Duplicate sample";
            this.miDuplicateSample.Click += new System.EventHandler(this.Click_miDuplicateSample);
            // 
            // miDeleteSample
            // 
            this.miDeleteSample.Name = "miDeleteSample";
            this.miDeleteSample.Size = new System.Drawing.Size(175, 22);
            this.miDeleteSample.Text = "Delete sample";
            this.miDeleteSample.Click += new System.EventHandler(this.Click_miDeleteSample);
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator1,
            this.miDefaultView});
            this.menuOnEmpty.Name = "contextMenuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(146, 54);
            // 
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size(145, 22);
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler(this.Click_miFont);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(142, 6);
            // 
            // miDefaultView
            // 
            this.miDefaultView.Name = "miDefaultView";
            this.miDefaultView.Size = new System.Drawing.Size(145, 22);
            this.miDefaultView.Text = "Default view";
            this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.Location = new System.Drawing.Point(353, 207);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(30, 30);
            this.btnHelp.TabIndex = 151;
            this.btnHelp.Text = "?";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.Click_btnHelp);
            // 
            // Form_PlotColorParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(395, 389);
            this.Controls.Add(this.numericLineWidth);
            this.Controls.Add(this.textMaxValue);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.textMinValue);
            this.Controls.Add(this.buttonLogo);
            this.Controls.Add(this.btnClr_Max);
            this.Controls.Add(this.numericMarkerSize);
            this.Controls.Add(this.btnClr_Min);
            this.Controls.Add(this.btnClr_Marker);
            this.Controls.Add(this.btnClr_Line);
            this.Controls.Add(this.btnOK);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_PlotColorParams";
            this.ShowIcon = false;
            this.Text = "Pens, markers, and color maps";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.numericLineWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMarkerSize)).EndInit();
            this.menuOnLines.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
    }
}

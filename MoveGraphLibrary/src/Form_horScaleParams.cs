/*
 * A settings window for a horizontal scale object. It edits the scale's end values, grid rule,
 * number and comment visibility, ticks, colours and fonts, and draws a small sketch of the scale
 * with a movable, rotatable "Sample" text. The form's own controls are arranged into three
 * ElasticGroup frames ("Numbers", "Line and ticks", "Comments"). A Mover drags these groups, the
 * sketch, the sample, the help button and the info block. Every change is written straight into
 * the scale and announced through the Changed event. The layout and chosen font are saved to the
 * current user's registry on closing and read back on the next load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	
	/// <summary>
	/// Must be built with the scale it edits, then shown. OnLoad finishes the setup, because layout
	/// depends on registry data and measured fonts.
	/// </summary>
	public class Form_HorScaleParams: System.Windows.Forms.Form
	{
		#region INITIALIZATION
		#region DESIGN
		private System.Windows.Forms.Button btnSwapValues;
		private System.Windows.Forms.CheckBox checkAdjustRB;
		private System.Windows.Forms.Panel panelOrigin;
		private System.Windows.Forms.RadioButton radioMinLines;
		private System.Windows.Forms.RadioButton radioStep;
		private System.Windows.Forms.Button btnClr_Numbers;
		private System.Windows.Forms.TextBox textRB;
		private System.Windows.Forms.CheckBox checkAdjustLT;
		private System.Windows.Forms.TextBox textMinLines;
		private System.Windows.Forms.TextBox textLT;
		private System.Windows.Forms.TextBox textStep;
		private System.Windows.Forms.CheckBox checkNumRB;
		private System.Windows.Forms.CheckBox checkNumInner;
		private System.Windows.Forms.CheckBox checkNumLT;
		private System.Windows.Forms.NumericUpDown numericSubIntervals;
		private PositiveIntTextBox posintSubTicksLen;
		private PositiveIntTextBox posintTicksLen;
		private System.Windows.Forms.CheckBox checkEndTicks;
		private System.Windows.Forms.CheckBox checkInnerTicks;
		private System.Windows.Forms.CheckBox checkMainLine;
		private System.Windows.Forms.Button btnClr_Line;
		private System.Windows.Forms.Button buttonLogo;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button btnClr_Comment;
		private System.Windows.Forms.Button btnFont_Comment;
		private System.Windows.Forms.TextBox textNewComment;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnModify;
		private System.Windows.Forms.ListView listComments;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnFlipTicks;
		private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
		private System.Windows.Forms.ToolStripMenuItem miFormDefaultView;   
		private System.Windows.Forms.ContextMenuStrip menuOnGroupLines;	
		private System.Windows.Forms.ToolStripMenuItem miMainLine;
		private System.Windows.Forms.ToolStripMenuItem miInnerTicks;
		private System.Windows.Forms.ToolStripMenuItem miEndTicks;
		private System.Windows.Forms.ToolStripMenuItem miTicksLength;
		private System.Windows.Forms.ToolStripMenuItem miSubticksLength;
		private System.Windows.Forms.ToolStripMenuItem miSubintervals;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem miShowAllElements;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem miFixUnfixElements_groupLines;
		private System.Windows.Forms.ToolStripMenuItem miDefaultView_groupLines;
		private System.Windows.Forms.ToolStripMenuItem miFont;
		private System.Windows.Forms.Button btnSelectFormat;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.ContextMenuStrip menuOnGroupComments;
		private System.Windows.Forms.ToolStripMenuItem miFixUnfixElements_groupComments;
		private System.Windows.Forms.ToolStripMenuItem miDefaultView_groupComments;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		
		/// <summary>
		/// Container owned by the designer code; Dispose releases it together with the tool tip and
		/// context menus created in it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion DESIGN

		// ----------------------------------------

		public event EventHandler Changed;
		#region PROPERTIES
		/// <summary>
		/// Appended to the executable-defined registry path to form this form's own key; nameSizes
		/// is the multi-string value inside it.
		/// </summary>
		private const string strAddRegKey = "Form_HorScaleParams";
		private const string nameSizes = "Sizes";

		/// <summary>
		/// The edited scale; its fields are read and written directly, with no copy, so changes
		/// take effect immediately.
		/// </summary>
		private Scale scale;
		/// <summary>
		/// May be null; then ViewByMoverStatus disables the whole comments group, and
		/// MoverRenewAttempt does nothing.
		/// </summary>
		private Delegate_NoParams RenewParentMover;
		/// <summary>
		/// Screen point handed to Auxi_Common.FormPosition in OnLoad to place the window.
		/// </summary>
		private Point ptInit;
		/// <summary>
		/// Font and colour for the next added comment; they are replaced by the selected comment's
		/// values whenever the list selection changes.
		/// </summary>
		private Font fntComment;
		private Color clrComment;

		/// <summary>
		/// Moves every graphical object of this form; rebuilt from scratch by RenewMover whenever
		/// any of them is replaced or changes visibility.
		/// </summary>
		private Mover mover;
		/// <summary>
		/// Down and up points of the last click; their distance decides whether a right release
		/// counts as a click (at most 3 pixels) that opens a menu.
		/// </summary>
		private Point ptMouse_Down;
		private Point ptMouse_Up;
		
		/// <summary>
		/// Wraps btnHelp so the button can be dragged like the other objects.
		/// </summary>
		private SolitaryControl scHelp;
		private ElasticGroup groupNumbers;
		/// <summary>
		/// Control arrays are passed to ElasticGroup.FromRegistry when restoring, and
		/// ctrlsGroupLines is also indexed by position in DefaultView_groupLines.
		/// </summary>
		private Control[] ctrlsGroupNumbers;
		private ElasticGroup groupComments;
		private Control[] ctrlsGroupComments;
		/// <summary>
		/// Designer sizes captured in the constructor, before any layout changes them, so
		/// DefaultView_groupComments can reset the list and text box to them.
		/// </summary>
		private Size size_default_listComments;
		private Size size_default_textNewComment;
			
		/// <summary>
		/// Sketch of a horizontal scale line; its Anchor plus the scale's rotation-centre shifts
		/// gives the position of spottedSample.
		/// </summary>
		private ScaleSketch sketch;
		private Text_SpottedSample spottedSample;
		private ElasticGroup groupLines;
		private Control[] ctrlsGroupLines;

		/// <summary>
		/// Measured with fntSelected; remeasured in OnLoad and Click_miFont, because the group
		/// layout is computed from these sizes.
		/// </summary>
		private Size[] sizeStrsNumbers; //0 - "Numbers", 1 - "Left", 2 - "Adjuct to grid", etc
		/// <summary>
		/// Spacing values for the layout; DefaultView_groupNumbers replaces them with ones derived
		/// from the height of the "Numbers" text.
		/// </summary>
		private Spaces spaces;
		private Font fntSelected; //must be not null after initialisation
		private int[] spacesFrame;
		/// <summary>
		/// Help text block; its visibility and btnHelp.Enabled are kept opposite in OnLoad and
		/// Click_btnHelp.
		/// </summary>
		private InfoOnRequest info;

		/// <summary>
		/// Stored as the first registry string; RestoreFromRegistry ignores saved data whose
		/// version differs.
		/// </summary>
		private int m_version = 701;
		/// <summary>
		/// Stays false until OnLoad has the sketch ready; CreateSpottedSample does nothing before
		/// that.
		/// </summary>
		private bool bSourceDeclared;
		private bool bAfterInit; // all components were created
		private bool bRestored;	// registry data obtained and may be applied
		
		/// <summary>
		/// Indices used elsewhere: 0 titles the numbers group, 1–3 and 6–7 label the check boxes,
		/// and 4 and 5 are painted beside the two radio buttons.
		/// </summary>
		private string[] strsNumbers = {"Numbers", "Left", "Adjust to grid", "Inner", "step", "lines", "Right", "Adjust to grid"};
		/// <summary>
		/// Index i labels ctrlsGroupLines[i + 2]: the three check boxes, then the ticks length,
		/// subticks length and subintervals controls.
		/// </summary>
		private string[] strsLines = {"Main line", "Inner ticks", "End ticks", "Ticks", "Subticks", "Subintervals"};

		string txtInfo =	
		"There are menus at empty places and on groups \"Comments\" and \"Line\".\n" +
		"Elements inside \"Line\" group can be hidden/unveiled via menu.\n" +
		"Scale has 6 different parts; at least one must be drawn; 63 variants\n"+
		"are regulated by check boxes in \"Numbers\" and \"Line\" groups.\n"+
		"Movement and rotation of Sample causes identical move by all scale numbers.\n"+
		"Lining (and rotation center) is marked in red; click any violet spot\n"+
		"to change this center.  Sample is moved by any point inside its frame.\n"+
		"Left double click on groups or information opens a tuning form.";
		#endregion PROPERTIES

		#region CONSTRUCTOR
		/// <summary>
		/// Only creates controls, the mover and the group control arrays. Groups, sketch, sample
		/// and info are created later, in OnLoad, either from the registry or by DefaultView.
		/// </summary>
		public Form_HorScaleParams(Scale scaleSrc, string strTitle, Delegate_NoParams moverRenew, Point ptScreen)
		{
			InitializeComponent();

			mover = new Mover(this); mover.Clipping = Clipping.Safe; 

			scale = scaleSrc; 
			this.Text = strTitle; 
			RenewParentMover = moverRenew; ptInit = ptScreen;
			 
			// groups of controls...
			ctrlsGroupNumbers = new Control[]
			{checkNumLT, textLT, checkAdjustLT, checkNumInner, panelOrigin, textStep, textMinLines, checkNumRB, textRB, checkAdjustRB, btnSwapValues, btnClr_Numbers, btnFont_Numbers,btnSelectFormat};

			ctrlsGroupLines = new Control[]
			{btnClr_Line, btnFlipTicks, checkMainLine, checkInnerTicks, checkEndTicks, posintTicksLen, posintSubTicksLen, numericSubIntervals};

			ctrlsGroupComments = new Control[]
			{listComments, btnDelete, btnClr_Comment, btnFont_Comment, textNewComment, btnModify, btnAdd};

			size_default_listComments = new Size(listComments.Width, listComments.Height);
			size_default_textNewComment = new Size(textNewComment.Width, textNewComment.Height);

			// Defaults for new comments until the user picks others or selects an existing
			// comment.
			fntComment = this.Font; clrComment = this.ForeColor; //List font and color
			// Replaced with the value Auxi_Colours.TransparentColor returns, so only the two radio
			// buttons inside the panel show over the drawn group frame.
			panelOrigin.BackColor = Auxi_Colours.TransparentColor(panelOrigin.BackColor, 1);

			fntSelected = this.Font;
			spacesFrame = ElasticGroup.DefaultFrameSpaces();
			sizeStrsNumbers = Auxi_Geometry.Strings_RoundMeasure(this, strsNumbers, fntSelected);
			spaces = new Spaces(this);
		}
		/// <summary>
		/// The order matters. The restore runs first, and the strings are remeasured with the
		/// possibly restored font. The default layout is built only if the restore failed. After
		/// that the sample can be created, because it needs the sketch. bAfterInit is set last, so
		/// list check events raised while filling are ignored.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			RestoreFromRegistry();
			sizeStrsNumbers = Auxi_Geometry.Strings_RoundMeasure(this, strsNumbers, fntSelected);
			// On a failed or partial restore, DefaultView rebuilds every group, the sketch, info
			// and scHelp, replacing anything the restore did assign.
			if (!bRestored) DefaultView();
			
			bSourceDeclared = true;
			CreateSpottedSample();
			FillCommentsList();
			
			toolTip1.SetToolTip(btnClr_Line, Auxi_Convert.ClrToStr(scale.LineColor, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(btnClr_Numbers, Auxi_Convert.ClrToStr(scale.NumbersColor, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(btnFont_Numbers, Auxi_Convert.FontInDetails(scale.Font));
			toolTip1.SetToolTip(btnClr_Comment, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(btnFont_Comment, Auxi_Convert.FontInDetails(fntComment));
			toolTip1.SetToolTip(btnSelectFormat, scale.ValuesFormat);
			toolTip1.SetToolTip(buttonLogo, Auxi_Common.LogoText); 
			
			// Registers this form with the scale; OnFormClosing sets it back to null.
			scale.HorParamsForm = this; 
			this.Location = Auxi_Common.FormPosition(this, ptInit, SystemInformation.PrimaryMonitorSize.Width*3/4, SystemInformation.PrimaryMonitorSize.Height*3/4, 0);
			
			// Whichever way info was created, the help button is usable only while the info text
			// is hidden.
			btnHelp.Enabled = !info.Visible; 
			RenewMover();
			CommentButtonsView();
			ViewByMoverStatus(); ViewByImmutableParams();

			ShowPhysParams();
			// Changing a radio button runs CheckedChanged_GridCalcType, which also enables only
			// the text box for the active grid rule.
			radioStep.Checked = (scale.GridOrigin == GridOrigin.ByStep);
			radioMinLines.Checked = (scale.GridOrigin == GridOrigin.ByMinLines);
			checkNumLT.Checked = scale.ShowNumLT;
			checkNumInner.Checked = scale.ShowNumInner; checkNumRB.Checked = scale.ShowNumRB;
			FillGroupLines();

			bAfterInit = true;
		}
		/// <summary>
		/// Unregisters from the scale and saves the layout; SaveInfoToRegistry swallows any
		/// registry error, so closing is never blocked by it.
		/// </summary>
		private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			scale.HorParamsForm = null; SaveInfoToRegistry();
		}
		/// <summary>
		/// Rebuilds the mover's list in a fixed order. The three groups go in, each passed position
		/// 0. The sample and sketch are added at the end, scHelp is inserted at the front, and info
		/// goes after everything else.
		/// </summary>
		private void RenewMover()
		{
			mover.Clear();
			groupComments.IntoMover(mover, 0);
			groupLines.IntoMover(mover, 0);
			groupNumbers.IntoMover(mover, 0);
			mover.Add(spottedSample); mover.Add(sketch);
			mover.Insert(0, scHelp);
			info.IntoMover(mover, mover.Count);

			// Skipped during OnLoad; after that, a repaint is needed to show objects whose
			// visibility changed.
			if (bAfterInit) this.Invalidate();
		}

		/// <summary>
		/// Builds the whole default layout from fntSelected. The numbers group goes top-left,
		/// comments below it, and lines to the right of comments. The sketch sits 2*delta px right
		/// of the lines group, at its vertical middle, and the info block goes below both lower
		/// groups.
		/// </summary>
		private void DefaultView()
		{
			if (fntSelected == null) fntSelected = this.Font;
			DefaultView_groupNumbers(); 
			groupNumbers.Location = new PointF(spaces.FormSideSpace, spaces.FormTopSpace);

			DefaultView_groupComments(); groupComments.Font = fntSelected;
			groupComments.Location = new PointF(groupNumbers.FrameArea.Left, groupNumbers.FrameArea.Bottom + spaces.Ver_betweenFrames);

			DefaultView_groupLines();
			groupLines.Location = new PointF(groupComments.FrameArea.Right + spaces.Hor_betweenFrames, groupComments.FrameArea.Top);
			// delta is both the gap around the sketch and the value passed to ScaleSketch after
			// the anchor; the client width also reserves delta px past the sketch's right end.
			int delta = 30;
			sketch = new ScaleSketch(ScaleSketchOrigin.NumScale, LineDir.Hor, new PointF(groupLines.FrameArea.Right + 2*delta, Auxi_Geometry.Middle(groupLines.FrameArea).Y), delta, 0, scale.LineColor);
			SetSketchTicks();
			info = new InfoOnRequest(this, btnHelp, RenewMover, new PointF(3*spaces.FormSideSpace, Math.Max(groupComments.FrameArea.Bottom, groupLines.FrameArea.Bottom) + spaces.Ver_betweenFrames), txtInfo, fntSelected, ForeColor, Color.Yellow);

			// Client width is the larger of the numbers group's right edge and the sketch end;
			// height reaches the info block's bottom plus bottom spacing.
			ClientSize = Size.Round( new SizeF(Math.Max(groupNumbers.RectAround.Right + spaces.FormSideSpace, sketch.LineEnds[1].X + delta), info.AreaRound.Bottom + spaces.FormBtmSpace ) );

			// Example: a client width of 656, a 30 px button and 10 px side space give left = 616.
			// The button goes in the top-right corner only if the numbers frame ends at least one
			// gap before x = 616; otherwise it drops to the top of the lines group.
			int left = this.ClientRectangle.Width - (btnHelp.Width + spaces.FormSideSpace) ;
			if ( groupNumbers.FrameArea.Right + spaces.Hor_betweenFrames <= left)
				btnHelp.Location = new Point(left, spaces.FormTopSpace); // top right corner
			else btnHelp.Location = new Point(left, Convert.ToInt32(groupLines.FrameArea.Top));
			
			scHelp = new SolitaryControl(btnHelp);
		}
		/// <summary>
		/// Lays out three frameless sub-groups side by side (left end, inner numbers, right end),
		/// each transparent for the mover so they move only as part of groupNumbers. Below them is
		/// a row of four buttons, and all of it is wrapped into the new groupNumbers.
		/// </summary>
		private void DefaultView_groupNumbers()
		{
			// h is the measured height of the "Numbers" text; Spaces built from it sets every gap
			// below.
			int h = sizeStrsNumbers[0].Height; spaces = new Spaces(h);

			Control[] tiWLeft = {checkNumLT, textLT, checkAdjustLT};
			Control[] tiWInner = {checkNumInner, panelOrigin, textStep, textMinLines};
			Control[] tiWRight = {checkNumRB, textRB, checkAdjustRB};
			foreach(Control tiw in tiWLeft) tiw.Font = fntSelected;
			foreach(Control tiw in tiWInner) tiw.Font = fntSelected;
			foreach(Control tiw in tiWRight) tiw.Font = fntSelected;
			btnSelectFormat.Font = fntSelected;

			// left end numbers group
			CommentedControlLTP commCheckLT = new CommentedControlLTP(this, checkNumLT, strsNumbers[1], fntSelected); 
			int x = checkNumLT.Right + spaces.HorMin/2;
			// The text boxes start below the check box or below a text-high label centred on it,
			// whichever is lower, plus VerMin. The same y is reused for textStep, so both end
			// values and the step line up.
			int y = Math.Max(checkNumLT.Bottom, (checkNumLT.Top + checkNumLT.Bottom)/2 + h/2) + spaces.VerMin; // y for 'textLT' and 'adjust LT'
			textLT.Location = new Point(x, y);
			// Centres checkAdjustLT within a row as tall as the larger of the box and the text
			// height, one VerMin below textLT.
			checkAdjustLT.Location = new Point(x, textLT.Bottom + spaces.VerMin + ( Math.Max(checkAdjustLT.Height, h) / 2) - checkAdjustLT.Height/2);
			CommentedControlLTP commCheckAdjLT = new CommentedControlLTP(this, checkAdjustLT, strsNumbers[2], fntSelected);
			ElasticGroup groupLeft = new ElasticGroup(this, new ElasticGroupElement[] {new ElasticGroupElement (commCheckLT), new ElasticGroupElement (textLT), new ElasticGroupElement (commCheckAdjLT)});
			groupLeft.ShowFrame = false; groupLeft.TransparentForMover_Entirely = true;
			// "inner" group
			checkNumInner.Location = new Point (Convert.ToInt32(groupLeft.RectAround.Right) + 2*spaces.HorMin, checkNumLT.Top);
			CommentedControlLTP commChInner = new CommentedControlLTP(this, checkNumInner, strsNumbers[3], fntSelected);
			int left1 = checkNumInner.Right + spaces.HorMin/2;
			int left2 = left1 + panelOrigin.Width + 2;
			// The step and lines text boxes start after the wider of the "step" and "lines"
			// labels, which OnPaint draws just right of panelOrigin.
			int left3 = left2 + Math.Max(sizeStrsNumbers[4].Width, sizeStrsNumbers[5].Width) + spaces.HorMin;
			textStep.Location = new Point (left3, y);
			textMinLines.Location = new Point (left3, textStep.Bottom + spaces.VerMin);
			// The panel spans both text boxes, and the radio buttons are placed at the vertical
			// middles of the two boxes, so each button sits beside its box.
			panelOrigin.Location = new Point(left1, textStep.Top); panelOrigin.Height = textMinLines.Bottom - textStep.Top;
			radioStep.Top = textStep.Height/2 - radioStep.Height/2;
			radioMinLines.Top = radioStep.Top + (textMinLines.Top - textStep.Top);

			ElasticGroup groupInner = new ElasticGroup(this, new ElasticGroupElement[] {new ElasticGroupElement (commChInner), new ElasticGroupElement (panelOrigin), new ElasticGroupElement (textStep), new ElasticGroupElement (textMinLines)});
			groupInner.ShowFrame = false; groupInner.TransparentForMover_Entirely = true;
			
			// "right" group
			checkNumRB.Location = new Point(Convert.ToInt32(groupInner.RectAround.Right) + 2*spaces.HorMin, checkNumLT.Top);
			CommentedControlLTP commCheckRB = new CommentedControlLTP(this, checkNumRB, strsNumbers[6], fntSelected);
			x = checkNumRB.Right + spaces.HorMin/2;
			textRB.Location = new Point(x, textLT.Top);
			checkAdjustRB.Location = new Point(x, checkAdjustLT.Top);
			CommentedControlLTP commCheckAdjRB = new CommentedControlLTP(this, checkAdjustRB, strsNumbers[7], fntSelected);
			ElasticGroup groupRight = new ElasticGroup(this, new ElasticGroupElement[] {new ElasticGroupElement (commCheckRB), new ElasticGroupElement (textRB), new ElasticGroupElement (commCheckAdjRB)});
			groupRight.ShowFrame = false; groupRight.TransparentForMover_Entirely = true;

			// last row
			int lastRow = textMinLines.Bottom + 2*spaces.VerMin;
			btnSwapValues.Location = new Point(textLT.Right, lastRow);
			btnClr_Numbers.Location = new Point(btnSwapValues.Right, lastRow);
			btnFont_Numbers.Location = new Point (btnClr_Numbers.Right, lastRow);
			// The format button is placed one button-width past the font button, leaving a gap of
			// that size.
			btnSelectFormat.Location = new Point(btnFont_Numbers.Right + btnFont_Numbers.Width, lastRow); 
			
			groupNumbers = new ElasticGroup(this, new ElasticGroupElement[] {new ElasticGroupElement (groupLeft), new ElasticGroupElement (groupInner), new ElasticGroupElement (groupRight),
			new ElasticGroupElement (btnSwapValues), new ElasticGroupElement (btnClr_Numbers), new ElasticGroupElement (btnFont_Numbers), new ElasticGroupElement(btnSelectFormat)}, strsNumbers[0]);
			groupNumbers.TitleFont = fntSelected; 
		}
		/// <summary>
		/// Restores the list to its designer size and stacks three buttons to its right. The list
		/// height then becomes the height of that column, and the modify and add buttons go below.
		/// The new-comment box spans the list's width beside those two buttons. Each side is
		/// wrapped as a DominantControl.
		/// </summary>
		private void DefaultView_groupComments()
		{
			Spaces spAux = new Spaces(this, fntSelected);

			Control[] ctrlsLeft = {listComments, btnDelete, btnClr_Comment, btnFont_Comment};
			Control[] ctrlsRight = {textNewComment, btnModify, btnAdd};
			
			listComments.Size = size_default_listComments;
			int left = listComments.Right + spAux.Hor_betweenFrames;
			btnDelete.Location = new Point(left, listComments.Top);
			btnClr_Comment.Location = new Point(left, btnDelete.Bottom);
			btnFont_Comment.Location = new Point(left,  btnClr_Comment.Bottom);
			listComments.Height = btnFont_Comment.Bottom - btnDelete.Top; // width and height are fixed
			btnModify.Location = new Point(left, btnFont_Comment.Bottom + spAux.Ver_betweenFrames);
			btnAdd.Location = new Point(left, btnModify.Bottom);
			textNewComment.Bounds = Rectangle.FromLTRB(listComments.Left, btnModify.Top, listComments.Right, btnAdd.Bottom);

			groupComments = new ElasticGroup(this, new ElasticGroupElement[] {new ElasticGroupElement(new DominantControl(ctrlsLeft)), new ElasticGroupElement(new DominantControl(ctrlsRight))}, "Comments", fntSelected);
		}
		/// <summary>
		/// Makes all eight line controls visible and stacks them in one column under checkMainLine.
		/// The colour and flip buttons are placed to the right, beyond the width of the "Inner
		/// ticks" label. Only the last six get text labels; the three numeric controls are labelled
		/// on their east side.
		/// </summary>
		private void DefaultView_groupLines()
		{
			Spaces spAux = new Spaces(this, fntSelected);
			for (int i=0; i<ctrlsGroupLines.Length; i++) ctrlsGroupLines[i].Visible = true;
			int left = ctrlsGroupLines[2].Left;
			int rowHeight, newTiTop, x, y;
			Size auxSize = Auxi_Geometry.String_RoundMeasure(this, strsLines[0],  fntSelected);
			// Row step for the check boxes is the larger of the text height and the check box
			// height, plus VerMin; the three numeric controls use their own height plus VerMin.
			rowHeight = auxSize.Height; newTiTop = Math.Max(rowHeight, ctrlsGroupLines[2].Height) + spAux.VerMin; // line height + text height
			for (int j=3; j<=5; j++) ctrlsGroupLines[j].Location = new Point(left, ctrlsGroupLines[j-1].Top + newTiTop);

			newTiTop = ctrlsGroupLines[5].Height + spAux.VerMin;
			ctrlsGroupLines[6].Location = new Point(left, ctrlsGroupLines[5].Top + newTiTop);
			ctrlsGroupLines[7].Location = new Point(left, ctrlsGroupLines[6].Top + newTiTop);
			x = ctrlsGroupLines[2].Right + 4;

			auxSize = Auxi_Geometry.String_RoundMeasure(this, strsLines[1],  fntSelected);
			// y holds the buttons' left edge: 4 px past the check box, plus the label width and
			// four HorMin gaps.
			y = x + auxSize.Width + 4*spAux.HorMin ; 
			ctrlsGroupLines[0].Location = new Point (y, ctrlsGroupLines[2].Top); 
			ctrlsGroupLines[1].Location = new Point (y, ctrlsGroupLines[0].Bottom + spAux.VerMin);

			groupLines = new ElasticGroup(this, new ElasticGroupElement[] {
			new ElasticGroupElement(ctrlsGroupLines[0]), new ElasticGroupElement(ctrlsGroupLines[1]), // first - by hand
			new ElasticGroupElement(new CommentedControlLTP(this, ctrlsGroupLines[2], strsLines[0], fntSelected)), 
			new ElasticGroupElement(new CommentedControlLTP(this, ctrlsGroupLines[3], strsLines[1], fntSelected)),
			new ElasticGroupElement(new CommentedControlLTP(this, ctrlsGroupLines[4], strsLines[2], fntSelected)),
			new ElasticGroupElement(new CommentedControlLTP(this, ctrlsGroupLines[5], Side.E, strsLines[3], fntSelected)), 
			new ElasticGroupElement(new CommentedControlLTP(this, ctrlsGroupLines[6], Side.E, strsLines[4], fntSelected)),
			new ElasticGroupElement(new CommentedControlLTP(this, ctrlsGroupLines[7], Side.E, strsLines[5], fntSelected))},
			"Line and ticks", fntSelected);
		}
		/// <summary>
		/// Signed tick length for the sketch. Example: TicksLen 8 with TicksSide N gives -8, and
		/// any side but N gives +8; with both end and inner ticks hidden the sketch gets 0.
		/// </summary>
		private void SetSketchTicks()
		{
			int len = scale.TicksLen;
			if (scale.TicksSide == Side.N) len*= -1;
			if (!scale.ShowEndTicks && !scale.ShowInnerTicks) len = 0;
			sketch.TicksLen = len;
		}
		/// <summary>
		/// Places the sample at the sketch anchor shifted by the scale's stored rotation-centre
		/// offsets, with the scale's rotation centre and numbers angle, so it mirrors how the
		/// scale's numbers are drawn.
		/// </summary>
		private void CreateSpottedSample()
		{
			if (bSourceDeclared)
				spottedSample = new Text_SpottedSample(this, 
				sketch.Anchor + new SizeF(scale.RotCenterXshift, scale.RotCenterYshift), scale.RotationCenter, "Sample", new Font("Courier", 12), scale.NumbersAngle, Color.Black);
		}
		private void MoverRenewAttempt()
		{
			if (RenewParentMover != null) RenewParentMover();
		}
		private void ViewByMoverStatus()
		{
			if (RenewParentMover == null) DisableGroupComments();
		}
		/// <summary>
		/// Each flag set in the scale's ImmutableParams disables its controls; there is no branch
		/// that enables them again here.
		/// </summary>
		private void ViewByImmutableParams()
		{
			if ((scale.ImmutableParams & Immutable.ValueLT) != 0) {textLT.Enabled = false; checkAdjustLT.Enabled = false;}
 			if ((scale.ImmutableParams & Immutable.ValueRB) != 0) {textRB.Enabled = false; checkAdjustRB.Enabled = false;}
			if ((scale.ImmutableParams & Immutable.ValuesSwap) != 0) btnSwapValues.Enabled = false;
			if ((scale.ImmutableParams & Immutable.Comments) != 0) DisableGroupComments();

		}
		private void DisableGroupComments()
		{
			listComments.Enabled = false; textNewComment.Enabled = false;
			btnDelete.Enabled = false; btnClr_Comment.Enabled = false; btnFont_Comment.Enabled = false;
			btnModify.Enabled = false; btnAdd.Enabled = false;
		}
		#endregion CONSTRUCTOR

		// -------------------------------------------

		#region INTERNAL_METHODS
		public void RefreshView()
		{
		 	ShowPhysParams();
		 	checkNumLT.Checked = scale.ShowNumLT;
		 	checkNumInner.Checked = scale.ShowNumInner; checkNumRB.Checked = scale.ShowNumRB;
		 	FillGroupLines();
			FillCommentsList(); CommentButtonsView();
			ViewByMoverStatus(); ViewByImmutableParams();
		}
		
		private void FillGroupLines()
		{
			checkMainLine.Checked = scale.ShowLine;
			checkInnerTicks.Checked = scale.ShowInnerTicks; checkEndTicks.Checked = scale.ShowEndTicks;
			posintTicksLen.Text = scale.TicksLen.ToString();
			posintSubTicksLen.Text = scale.SubTicksLen.ToString();
			numericSubIntervals.Value = scale.SubIntervals;
		}
		/// <summary>
		/// Rebuilds the list in the same order as scale.Comments, so list indices are used directly
		/// as comment indices elsewhere. Line breaks are shown as spaces, and each check box
		/// mirrors the comment's visibility.
		/// </summary>
		private void FillCommentsList()
		{
			listComments.Items.Clear();
			foreach(CommentToRect ctr in scale.Comments)
			{
				string[] subitem = new string[1]; subitem[0] = ctr.Text.Replace("\r\n", " ");
				ListViewItem lvi = new ListViewItem(subitem);
				lvi.Checked = ctr.Visible; 
				listComments.Items.Add(lvi);
			}
		}
		/// <summary>
		/// Modify, delete, colour and font apply to a selected comment, so they are enabled only
		/// while one is selected; Add is not touched.
		/// </summary>
		private void CommentButtonsView()
		{
			bool bIsSelected = listComments.Items.Count > 0 && listComments.SelectedIndices.Count > 0;
			btnModify.Enabled = bIsSelected; btnDelete.Enabled = bIsSelected; btnClr_Comment.Enabled = bIsSelected; btnFont_Comment.Enabled = bIsSelected;
		}
		
		public void RedrawSketch()
		{
			CreateSpottedSample(); RenewMover();
		}
		/// <summary>
		/// Formats the three real values with the scale's format string; the min lines count is an
		/// integer and has no format.
		/// </summary>
		private void ShowPhysParams()
		{
			textLT.Text = scale.ValueLT.ToString(scale.ValuesFormat);
			textRB.Text = scale.ValueRB.ToString(scale.ValuesFormat);
			textStep.Text = scale.GridStep.ToString(scale.ValuesFormat);
			textMinLines.Text = scale.MinGridLines.ToString();
			checkAdjustLT.Checked = scale.AdjustLT; checkAdjustRB.Checked = scale.AdjustRB;
		}
		#endregion INTERNAL_METHODS	

		#region UPDATING_VIEW
		/// <summary>
		/// Drawing order sets overlap: info first, then sketch and sample, then the groups. The
		/// "step" and "lines" labels are drawn by hand at each radio button's vertical middle, just
		/// right of panelOrigin.
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			info.Draw(g);
			sketch.Draw(g);
			spottedSample.Draw(g);
			groupNumbers.Draw(g);
			int right = panelOrigin.Right + 2;
			Auxi_Drawing.Text(g, strsNumbers[4], fntSelected, 0f, ForeColor, new Point(right, panelOrigin.Top + radioStep.Top + radioStep.Height/2), TextBasis.W);
			Auxi_Drawing.Text(g, strsNumbers[5], fntSelected, 0f, ForeColor, new Point(right, panelOrigin.Top + radioMinLines.Top + radioMinLines.Height/2), TextBasis.W);
			groupLines.Draw(g);
			groupComments.Draw(g);
		}
		/// <summary>
		/// Clearing ContextMenuStrip on every press lets OnMouseUp assign a menu later as a real
		/// change, so OnContextMenuChanged fires and shows it.
		/// </summary>
		private void OnMouseDown(object sender, MouseEventArgs e)
		{	
			ptMouse_Down = e.Location;
			if (mover.Catch(e.Location, e.Button, true))
			{
				if (e.Button == MouseButtons.Left)
				if (mover.CaughtSource is Text_SpottedSample)
				{
					// A caught node index below the number of TextBasis names is treated as that
					// TextBasis: the sample's basis changes, and the scale's rotation centre is
					// set relative to the sketch anchor.
					var nLabel = mover.CaughtNode;
					if (nLabel < Enum.GetNames(typeof(TextBasis)).Length)
					{			
						PointF ptSampleAnchor = sketch.Anchor;
						spottedSample.TextBasis = (TextBasis)nLabel;
						scale.SetRotationCenter((TextBasis)nLabel, e.X - ptSampleAnchor.X, e.Y - ptSampleAnchor.Y);
						UpdateSourceForm();	this.Invalidate();
					}
				}
			}
			this.ContextMenuStrip = null;
		}
		/// <summary>
		/// Left release after dragging a comment-group control makes it check its subordinates or
		/// location, then the comments group is refit. A right release within 3 px of the press
		/// picks the menu: the lines or comments group menu on a group, or the empty-place menu
		/// when nothing was caught. Example: press at (10,10) and release at (12,12) is about 2.8
		/// px away, so it counts.
		/// </summary>
		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ptMouse_Up = e.Location;
			double delta = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

			if (mover.Release())
			{
				GraphicalObject goSrc = mover.ReleasedSource; long ID = goSrc.ID;
				if (e.Button == MouseButtons.Left)
				{
					if (goSrc is DominantControl) 
					{
						((DominantControl)goSrc).CheckSubordinates();
						groupComments.Update();
					}
					else if (goSrc is SubordinateControl)
					{
						((SubordinateControl)goSrc).CheckLocation();
						groupComments.Update();
					}
				}
				else if (e.Button == MouseButtons.Right && delta<=3)
				{
					if (goSrc is ElasticGroup)
					{
						if (ID == groupLines.ID) this.ContextMenuStrip = menuOnGroupLines;
						else if (ID == groupComments.ID) this.ContextMenuStrip = menuOnGroupComments;
					}
				}
			}
			else if (e.Button == MouseButtons.Right && delta <=3) this.ContextMenuStrip = menuOnEmpty;
		}

		/// <summary>
		/// Every handler that writes a scale property calls this so the owner learns of the change.
		/// </summary>
		private void UpdateSourceForm()
		{
			if (Changed != null) Changed(this, new EventArgs());
		}

		/// <summary>
		/// Each successful move refits groupLines. A moved sketch carries the sample along at the
		/// stored offsets. A sample moved with the left button stores its new offset in the scale,
		/// and one turned with the right button stores its new angle.
		/// </summary>
		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (mover.Move(e.Location))
			{
				groupLines.Update();
				GraphicalObject goSrc = mover.CaughtSource;
				if (goSrc is ScaleSketch) 
				{
					PointF pt = sketch.Anchor;
					PointF ptSpotNew = new PointF(pt.X+scale.RotCenterXshift, pt.Y+scale.RotCenterYshift);
					spottedSample.Relocate(ptSpotNew, spottedSample.TextBasis, spottedSample.Angle_Degree);
				}
				else if (goSrc is Text_SpottedSample)
				{
					if (e.Button == MouseButtons.Left)
					{
						PointF pt = sketch.Anchor;
						scale.RotCenterXshift = spottedSample.AnchorPoint.X - pt.X;
						scale.RotCenterYshift = spottedSample.AnchorPoint.Y - pt.Y;
					}
					else if (e.Button == MouseButtons.Right)
					{
						scale.NumbersAngle_Radian = spottedSample.Angle;
					}
					UpdateSourceForm();
				}
				this.Update(); this.Invalidate();
			}
		}
		/// <summary>
		/// A left double click on the info block or any group opens that object's tuning dialog;
		/// ParamsChanged repaints afterwards.
		/// </summary>
		private void OnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (mover.Release())
				{
					Point ptScreen = this.PointToScreen(e.Location);
					GraphicalObject goSrc = mover.ReleasedSource;
					if (goSrc is InfoOnRequest)
					{
						info.ParametersDialog(this, RenewMover, ParamsChanged, ptScreen);
					}
					else if (goSrc is ElasticGroup)
					{
						((ElasticGroup)goSrc).ParametersDialog(this, ParamsChanged, ptScreen, false);
					}
				}
			}
			else this.ContextMenuStrip = null;
		}
		/// <summary>
		/// Fires for every assignment, including the null set at mouse down; only a real menu is
		/// shown, at the last release point in screen coordinates.
		/// </summary>
		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			if (this.ContextMenuStrip != null) this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
		}
		private void ParamsChanged (object sender, EventArgs ea)
		{
			this.Invalidate();
		}

		private void Click_btnHelp(object sender, EventArgs e)
		{
			info.Visible = true;
			btnHelp.Enabled = false; RenewMover();
		}
		private void Click_miFormDefaultView(object sender, EventArgs e)
		{
			// Rebuilds the layout, then the sample (it depends on the new sketch), then the mover,
			// which must see the new objects.
			DefaultView(); CreateSpottedSample(); RenewMover();
		}
		/// <summary>
		/// A new font rebuilds only the numbers group's layout; the lines and comments groups get
		/// the font, and RenewMover picks up the new groupNumbers instance.
		/// </summary>
		private void Click_miFont(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.Font = fntSelected;
			if (fd.ShowDialog() == DialogResult.OK)
			{
				fntSelected = fd.Font;
				sizeStrsNumbers = Auxi_Geometry.Strings_RoundMeasure(this, strsNumbers, fd.Font);
				spaces = new Spaces(sizeStrsNumbers[0].Height);
				DefaultView_groupNumbers();
				groupLines.Font = fntSelected; groupComments.Font = fntSelected;
				RenewMover();
			}
		}
		/// <summary>
		/// Shared by both radio buttons. The checked one sets the scale's grid rule, enables only
		/// its own text box, and under the step rule refreshes the step shown.
		/// </summary>
		private void CheckedChanged_GridCalcType(object sender, EventArgs e)
		{
			if (radioStep.Checked) scale.GridOrigin = GridOrigin.ByStep; else scale.GridOrigin = GridOrigin.ByMinLines;
			textStep.Enabled = scale.GridOrigin == GridOrigin.ByStep;
 			textMinLines.Enabled = scale.GridOrigin == GridOrigin.ByMinLines;
 			if (scale.GridOrigin == GridOrigin.ByStep) textStep.Text = scale.GridStep.ToString(scale.ValuesFormat);
 			UpdateSourceForm();
		}
		private void Click_btnSwapValues(object sender, EventArgs e)
		{
			// Equal end values leave nothing to swap; the text boxes change only when
			// SwapEndValues reports success.
			if (scale.ValueLT != scale.ValueRB)
			{
				if (scale.SwapEndValues())
				{
					textLT.Text = scale.ValueLT.ToString(scale.ValuesFormat);
					textRB.Text = scale.ValueRB.ToString(scale.ValuesFormat);
					UpdateSourceForm();
				}
			}
		}
		/// <summary>
		/// Acts only on Enter. The input must parse and must differ from the right value, or the
		/// scale is not changed. The box is always rewritten from the scale, so rejected input
		/// reverts. Example: right value 100, typing 100 shows the error and restores the old left
		/// value.
		/// </summary>
		private void KeyPress_textLT(object sender, KeyPressEventArgs e)
		{
			TextBox txt = (TextBox)sender;
			if (e.KeyChar == '\r')
			{
				double d; 
				if (Auxi_Convert.GetDouble(txt.Text, "Left value", out d, true))
				{
					if (d != scale.ValueRB)
					{
						scale.ValueLT = d;
						UpdateSourceForm();
					}
					else MessageBox.Show("Values on two ends must be different", "New range", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				txt.Text = scale.ValueLT.ToString(scale.ValuesFormat);
			}
		}
		private void KeyPress_textRB(object sender, KeyPressEventArgs e)
		{
			TextBox txt = (TextBox)sender;
			if (e.KeyChar == '\r')
			{
				double d; 
				if (Auxi_Convert.GetDouble(txt.Text, "Right value", out d, true))
				{
					if (d != scale.ValueLT)
					{
						scale.ValueRB = d; 
						UpdateSourceForm();
					}
					else MessageBox.Show("Values on two ends must be different", "New range", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				txt.Text = scale.ValueRB.ToString(scale.ValuesFormat);
			}
		}
		/// <summary>
		/// Accepts only a positive step; ShowPhysParams runs because setting the step may change
		/// other values the form shows.
		/// </summary>
		private void KeyPress_Step(object sender, KeyPressEventArgs e)
		{
			TextBox txt = (TextBox)sender;
			if (e.KeyChar == '\r')
			{
				double d;
				if (Auxi_Convert.GetDouble(txt.Text, "Step value", out d, true))
				{
					if (d>0) 
					{
						scale.GridStep = d; 
						ShowPhysParams(); UpdateSourceForm();
					}
					else MessageBox.Show("Grid step must be > 0","Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				txt.Text = scale.GridStep.ToString(scale.ValuesFormat);			
			}
		}
		/// <summary>
		/// Requires an integer of at least 2; text that does not parse gets its own message.
		/// </summary>
		private void KeyPress_MinLines(object sender, KeyPressEventArgs e)
		{
			TextBox txt = (TextBox)sender;
			if (e.KeyChar == '\r')
			{
				int i;
				if (int.TryParse(txt.Text, out i))
				{
					if (i>=2)
					{
						scale.MinGridLines = i; ShowPhysParams(); UpdateSourceForm();
					}
					else MessageBox.Show("Min number of Grid lines must be >= 2", "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else MessageBox.Show("Error with number of Grid lines", "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txt.Text = scale.MinGridLines.ToString();
			}
		}
		private void CheckChanged_AdjustLT(object sender, EventArgs e)
		{
			scale.AdjustLT = ((CheckBox)sender).Checked;
			ShowPhysParams(); UpdateSourceForm();
		}
		private void CheckChanged_AdjustRB(object sender, EventArgs e)
		{
			scale.AdjustRB = ((CheckBox)sender).Checked;
			ShowPhysParams(); UpdateSourceForm();
		}
		/// <summary>
		/// Together with the click handlers below it, enforces that at least one of the six scale
		/// parts stays drawn. Each handler runs after the box has toggled and accepts the new state
		/// only if another part is still checked. Otherwise it re-checks the box and shows this
		/// warning.
		/// </summary>
		private void DisappearanceWarning()
		{
			MessageBox.Show("You can't delete the only visible part of the scale.\r\nTo make the scale invisible, use the tuning form of the main area.",
			"An attempt to erase the scale", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void MouseClick_checkMainLine(object sender, MouseEventArgs e)
		{
			if (checkNumLT.Checked || checkNumInner.Checked || checkNumRB.Checked || checkInnerTicks.Checked || checkEndTicks.Checked)
			{
		 		scale.ShowLine = ((CheckBox)sender).Checked;
		 		UpdateSourceForm();
			}
			else {((CheckBox)sender).Checked = true; DisappearanceWarning();}
		}
		/// <summary>
		/// Besides the visibility rule, ticks changes also refresh the sketch's tick length.
		/// </summary>
		private void MouseClick_checkInnerTicks(object sender, MouseEventArgs e)
		{
			if (checkNumLT.Checked || checkNumInner.Checked || checkNumRB.Checked || checkMainLine.Checked || checkEndTicks.Checked)
			{
				scale.ShowInnerTicks = ((CheckBox)sender).Checked;
				UpdateSourceForm();
			}
			else {((CheckBox)sender).Checked = true; DisappearanceWarning();}
			SetSketchTicks(); this.Invalidate();
		}
		private void MouseClick_checkEndTicks(object sender, MouseEventArgs e)
		{
			if (checkNumLT.Checked || checkNumInner.Checked || checkNumRB.Checked || checkMainLine.Checked || checkInnerTicks.Checked)
			{
				scale.ShowEndTicks = ((CheckBox)sender).Checked;
				UpdateSourceForm();
			}
			else {((CheckBox)sender).Checked = true; DisappearanceWarning();}
			SetSketchTicks(); this.Invalidate();
		}
		private void Click_btnClr_Line (object sender, EventArgs e)
		{
			ColorDialog cd = new ColorDialog(); cd.Color = scale.LineColor;
			if (cd.ShowDialog() == DialogResult.OK)
			{
				scale.LineColor = cd.Color; sketch.Color = cd.Color;
				toolTip1.SetToolTip(btnClr_Line, Auxi_Convert.ClrToStr(scale.LineColor, ColorStr.IN_ROWS));
				this.Invalidate(); UpdateSourceForm();
			}
		}
		private void Click_FlipTicks (object sender, EventArgs e)
		{
			scale.FlipTicks();
			SetSketchTicks(); this.Invalidate(); UpdateSourceForm();
		}
		/// <summary>
		/// Empty text counts as 0. Subticks are clamped to the new ticks length; for example, ticks
		/// 5 with subticks 7 leaves subticks at 5. Writing posintSubTicksLen.Text runs that box's
		/// own handler, which clamps again.
		/// </summary>
		private void TextChanged_numericTicksLen (object sender, EventArgs e)
		{
			string str = ((PositiveIntTextBox)sender).Text;
			int len1 = 0;
			if (!string.IsNullOrEmpty(str)) len1 = Convert.ToInt32(str);
			scale.TicksLen = len1;
			scale.SubTicksLen = Math.Min(len1, scale.SubTicksLen);
			SetSketchTicks();
			posintSubTicksLen.Text = scale.SubTicksLen.ToString();
			((PositiveIntTextBox)sender).Text = scale.TicksLen.ToString();
			this.Invalidate(); UpdateSourceForm();
		}
		/// <summary>
		/// Limits subticks to the current ticks length and writes the clamped value back into the
		/// box.
		/// </summary>
		private void TextChanged_numercSubTicksLen(object sender, EventArgs e)
		{
			string str = ((PositiveIntTextBox)sender).Text;
			int len2 =0;
			if (!string.IsNullOrEmpty(str)) len2 =Convert.ToInt32(str);
			len2 = Math.Min(len2, scale.TicksLen);
			scale.SubTicksLen = len2;
			((PositiveIntTextBox)sender).Text = scale.SubTicksLen.ToString();
			UpdateSourceForm();
		}
		private void ValueChanged_numericSubIntervals(object sender, EventArgs e)
		{
			int i = (int)((NumericUpDown)sender).Value;
			scale.SubIntervals = i;
			UpdateSourceForm();
		}
		private void MouseClick_checkNumLT(object sender, MouseEventArgs e)
		{
			if (checkNumInner.Checked || checkNumRB.Checked || checkMainLine.Checked || checkInnerTicks.Checked || checkEndTicks.Checked)
			{
				scale.ShowNumLT = ((CheckBox)sender).Checked;
				UpdateSourceForm();
			}
			else {((CheckBox)sender).Checked = true; DisappearanceWarning();}
		}
		private void MouseClick_checkNumInner(object sender, MouseEventArgs e)
		{
			if (checkNumLT.Checked || checkNumRB.Checked || checkMainLine.Checked || checkInnerTicks.Checked || checkEndTicks.Checked)
			{
				scale.ShowNumInner = ((CheckBox)sender).Checked;
				UpdateSourceForm();
			}
			else {((CheckBox)sender).Checked = true; DisappearanceWarning();}
		}
		private void MouseClick_checkNumRB(object sender, MouseEventArgs e)
		{
			if (checkNumLT.Checked || checkNumInner.Checked || checkMainLine.Checked || checkInnerTicks.Checked || checkEndTicks.Checked)
			{
		 		scale.ShowNumRB = ((CheckBox)sender).Checked;
		 		UpdateSourceForm();
			}
			else {((CheckBox)sender).Checked = true; DisappearanceWarning();}
		}
		
		/// <summary>
		/// The format list dialog is modal; a negative SelectedIndex means nothing was chosen, and
		/// the format stays.
		/// </summary>
		private void Click_btnSelectFormat(object sender, EventArgs e)
		{
			Form_NumbersFormat form = new Form_NumbersFormat(scale.ValuesFormat);
			form.ShowDialog();
			if (form.SelectedIndex >= 0)
			{
				scale.ValuesFormat = Auxi_Convert.valueformats[form.SelectedIndex];
				toolTip1.SetToolTip(btnSelectFormat, scale.ValuesFormat);
				UpdateSourceForm();
			}
		}
		private void Click_btnFont_Numbers(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog(); fd.Font = scale.Font;
			if (fd.ShowDialog() == DialogResult.OK)
			{
				scale.Font = fd.Font;
				toolTip1.SetToolTip(btnFont_Numbers, Auxi_Convert.FontInDetails(scale.Font));
				UpdateSourceForm();
			}
		}
		private void Click_btnClr_Numbers(object sender, EventArgs e)
		{
			ColorDialog cd = new ColorDialog(); cd.Color = scale.NumbersColor;
			if (cd.ShowDialog() == DialogResult.OK)
			{
				scale.NumbersColor = cd.Color;
				toolTip1.SetToolTip(btnClr_Numbers, Auxi_Convert.ClrToStr(scale.NumbersColor, ColorStr.IN_ROWS));
				UpdateSourceForm();
			}
		}
		
		/// <summary>
		/// The chosen colour is kept for future comments even with no selection; it is applied to
		/// the selected comment, and Changed is raised only if that comment is visible.
		/// </summary>
		private void Click_btnClr_Comment(object sender, EventArgs e)
		{
			ColorDialog cd = new ColorDialog(); cd.Color = clrComment;
			if (cd.ShowDialog() == DialogResult.OK)
			{
				clrComment = cd.Color; 
				toolTip1.SetToolTip(btnClr_Comment, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
				if (listComments.SelectedIndices.Count > 0) 
				{
					int selected = listComments.SelectedIndices[0]; 
					scale.Comments[selected].Color = clrComment;
					if (scale.Comments[selected].Visible) UpdateSourceForm();
				}
			}
		}
		/// <summary>
		/// Like the colour handler, but a font change can change the comment's size, so the
		/// parent's mover is renewed too.
		/// </summary>
		private void Click_btnFont_Comment(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog(); fd.Font = fntComment;
			if (fd.ShowDialog() == DialogResult.OK)
			{
				fntComment = fd.Font;
				toolTip1.SetToolTip(btnFont_Comment, Auxi_Convert.FontInDetails(fntComment));
				if (listComments.SelectedIndices.Count > 0)
				{
					int selected = listComments.SelectedIndices[0]; 
					scale.Comments[selected].Font = fntComment;
					MoverRenewAttempt();
					if (scale.Comments[selected].Visible) UpdateSourceForm();
				}
			}
		}
		/// <summary>
		/// Removes the comment at the selected list index, renews the parent mover and rebuilds the
		/// list so indices match the scale again.
		/// </summary>
		private void Click_btnDeleteComment(object sender, EventArgs ea)
		{
			if (listComments.SelectedIndices.Count > 0)
			{
				int selected = listComments.SelectedIndices[0];
				scale.RemoveComment(selected);
				MoverRenewAttempt(); UpdateSourceForm();
				FillCommentsList();
			}
			else MessageBox.Show ("Comment to delete is not selected", "Delete comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		/// <summary>
		/// Maps the list row straight to scale.Comments; before bAfterInit is set, checks caused by
		/// filling the list are ignored.
		/// </summary>
		private void ItemCheck_listTexts (object sender, ItemCheckEventArgs e)
		{
			if (bAfterInit)
			{
			 	scale.Comments[e.Index].Visible = (e.NewValue == CheckState.Checked);
			 	scale.DefineCover();
			 	MoverRenewAttempt();
			 	UpdateSourceForm();
			}
		}
		/// <summary>
		/// Trailing white space is trimmed; text that becomes empty is refused, so a comment never
		/// gets empty text.
		/// </summary>
		private void Click_btnModifyComment(object sender, EventArgs ea)
		{
			if (listComments.SelectedIndices.Count > 0)
			{
				int selected = listComments.SelectedIndices[0];
				string str = textNewComment.Text.TrimEnd();
				if (!string.IsNullOrEmpty(str)) 
				{
					scale.Comments[selected].Text = str;
					scale.Comments[selected].DefineCover();
					UpdateSourceForm(); FillCommentsList();
				}
				else MessageBox.Show ("Text of comment cannot be modified to an empty string.", "Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else MessageBox.Show ("Comment to modify is not selected", "Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		/// <summary>
		/// A new comment is anchored 10 px outside the scale frame, on the side where the numbers
		/// area lies beyond the line's middle. Example: line middle (200,100) and numbers top 110,
		/// with neither horizontal case true, gives an anchor 10 px above the frame top. If the
		/// middle lies inside the numbers area, the line's middle itself is used. Text is at 0
		/// degrees on a horizontal line, otherwise 90.
		/// </summary>
		private void Click_btnAddComment(object sender, EventArgs ea)
		{
			string str = textNewComment.Text.TrimEnd();
			if (string.IsNullOrEmpty(str)) 
			{
				MessageBox.Show ("Text of the new comment is not ready", "Add comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			RectangleF rf = scale.LineRect;
			int angle = scale.LineDirection == LineDir.Hor ? 0 : 90;
			
			PointF ptLineMid = Auxi_Geometry.Middle(rf);
			RectangleF rfNums = scale.RelatedRect;
			RectangleF rfFrame = scale.Frame;
			PointF ptAnchor;
			if (ptLineMid.X <= rfNums.Left) 
			ptAnchor = new PointF (rfFrame.Left - 10, ptLineMid.Y);
			else if (rfNums.Right <= ptLineMid.X) 
			ptAnchor = new PointF (rfFrame.Right + 10, ptLineMid.Y);
			else if (ptLineMid.Y <= rfNums.Top) 
			ptAnchor = new PointF (ptLineMid.X, rfFrame.Top - 10);
			else if (rfNums.Bottom <= ptLineMid.Y) 
			ptAnchor = new PointF (ptLineMid.X, rfFrame.Bottom + 10);
			else ptAnchor = ptLineMid;

			CommentToRect ctr = new CommentToRect(scale.ParentForm, rf, ptAnchor, str, fntComment, angle, clrComment);
			scale.AddComment(ctr);
			MoverRenewAttempt(); UpdateSourceForm();
			FillCommentsList();
		}
		/// <summary>
		/// Loads the selected comment's text, font and colour into the editor, so Modify, colour
		/// and font start from that comment; button states are refreshed on every selection change.
		/// </summary>
		private void SelectedIndexChanged_listTexts (object sender, EventArgs e)
		{
			ListView lView = sender as ListView;
			if  (lView.SelectedIndices.Count>0)
			{
				int selected = lView.SelectedIndices[0];
				CommentToRect ctr = scale.Comments[selected];
				fntComment = ctr.Font; clrComment = ctr.Color;
				textNewComment.Text = ctr.Text;
				toolTip1.SetToolTip(btnFont_Comment, Auxi_Convert.FontInDetails(fntComment));
				toolTip1.SetToolTip(btnClr_Comment, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
			}
			CommentButtonsView();
		}
		/// <summary>
		/// Keeps the only column as wide as the list minus a scroll bar and 4 px, so its text is
		/// not cut off.
		/// </summary>
		private void ClientSizeChanged_listComments (object sender, EventArgs e)
		{
			listComments.Columns[0].Width = listComments.Width - (SystemInformation.VerticalScrollBarWidth + 4);
		}
		
		private void Click_logo(object sender, System.EventArgs e)
		{
			Form_AboutLibrary form = new Form_AboutLibrary(this.PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
			form.ShowDialog();
		}
		/// <summary>
		/// Menu items 2–7 match group elements 2–7 (the six labelled controls), so their check
		/// marks show those elements' visibility. Element 0's mover transparency chooses the
		/// fix/unfix caption.
		/// </summary>
		private void Opening_menuOnGroupLines(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ToolStripItemCollection tsic = menuOnGroupLines.Items; 
			bool bTranspar = groupLines.Elements[0].TransparentForMover;
			tsic["miFixUnfixElements_groupLines"].Text = bTranspar ? "Unfix group elements": "Fix group elements";
			for (int i=2; i<8; i++) ((ToolStripMenuItem)tsic[i]).Checked = groupLines.Elements[i].Visible;
			tsic["miShowAllElements"].Enabled = groupLines.ElementsInvisibleNumber > 0;
		}
		/// <summary>
		/// The new transparency is the opposite of element 0's and is applied to all elements; the
		/// mover is rebuilt to reflect it.
		/// </summary>
		private void Click_miFixUnfixElements_groupLines(object sender, EventArgs e)
		{
			groupLines.ElementsTransparencyForMover = ! groupLines.Elements[0].TransparentForMover;
			RenewMover();
		}
		private void Click_miMainLine(object sender, EventArgs ea)
		{
			SwitchVisibility(2);
		}
		private void Click_miInnerTicks(object sender, EventArgs ea)
		{
			SwitchVisibility(3);
		}
		private void Click_miEndTicks(object sender, EventArgs ea)
		{
			SwitchVisibility(4);
		}
		private void Click_miTicksLength(object sender, EventArgs ea)
		{
			SwitchVisibility(5);
		}
		private void Click_miSubticksLength(object sender, EventArgs ea)
		{
			SwitchVisibility(6);
		}
		private void Click_miSubintervals(object sender, EventArgs ea)
		{
			SwitchVisibility(7);
 		}
		/// <summary>
		/// The argument is both the menu item's index and the group element's index; the group is
		/// refit and the mover rebuilt after the toggle.
		/// </summary>
		private void SwitchVisibility (int iLineInMenu)
		{
			int i = iLineInMenu; groupLines.Elements[i].Visible = !groupLines.Elements[i].Visible;
			groupLines.Update();
			RenewMover();
		}
		private void Click_miShowAllElements(object sender, EventArgs e)
		{
			for (int i=0; i<groupLines.Elements.Count; i++) groupLines.Elements[i].Visible = true;
			groupLines.Update();
			RenewMover();
		}
		/// <summary>
		/// Resets only the inner layout of the group and keeps it where the user moved it.
		/// </summary>
		private void Click_miDefaultView_groupLines(object sender, EventArgs e)
		{
			PointF ptLocation = groupLines.Location; 
			DefaultView_groupLines(); groupLines.Location = ptLocation;
			RenewMover();
		}
		
		private void Opening_menuOnGroupComments(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ToolStripItemCollection tsic = menuOnGroupComments.Items; 
			bool bTranspar = groupComments.Elements[0].TransparentForMover;
			tsic["miFixUnfixElements_groupComments"].Text = bTranspar ? "Unfix group elements": "Fix group elements";
		}
		private void Click_miFixUnfixElements_groupComments(object sender, EventArgs e)
		{
			groupComments.ElementsTransparencyForMover = ! groupComments.Elements[0].TransparentForMover;
			RenewMover();
		}
		private void Click_miDefaultView_groupComments(object sender, EventArgs e)
		{
			PointF ptLocation = groupComments.Location; 
			DefaultView_groupComments(); groupComments.Location = ptLocation;
			RenewMover();
		}
		#endregion UPDATING_VIEW

		#region REGISTRY
		/// <summary>
		/// Writes seven strings (version, client width and height, info visibility, font name, size
		/// and style), then each movable object under its own name. Any exception is swallowed.
		/// </summary>
		private void SaveInfoToRegistry()
		{
			string regPath = Auxi_DLL_Internal.PathDefinedByExecutable();
			regPath += strAddRegKey;
			RegistryKey rkTop = null;
			try
			{
				rkTop =  Registry.CurrentUser.CreateSubKey(regPath); 
				if (rkTop != null)
				{
					rkTop.SetValue(nameSizes, 
					new string [] {m_version.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString(), info.Visible.ToString(), 
					fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString()}, 
					RegistryValueKind.MultiString);
					scHelp.IntoRegistry(rkTop, "scHelp");
					info.IntoRegistry(rkTop, "Info");
					groupNumbers.IntoRegistry(rkTop, "GroupNumbers");
					groupLines.IntoRegistry(rkTop, "GroupLines");
					groupComments.IntoRegistry(rkTop, "GroupComments");
					sketch.IntoRegistry(rkTop, "Sk");
				} 
			}  
			catch {}
			finally {if (rkTop != null) rkTop.Close();}
		}
		/// <summary>
		/// Succeeds only if the seven strings exist with the current version and every object
		/// restores; only then is bRestored set. Any early return or exception leaves it false, so
		/// OnLoad falls back to DefaultView.
		/// </summary>
		private void RestoreFromRegistry()
		{
			string regPath = Auxi_DLL_Internal.PathDefinedByExecutable();
			regPath += strAddRegKey;
			RegistryKey rkTop = null;
			try
			{
				rkTop =  Registry.CurrentUser.OpenSubKey(regPath);
				if (rkTop != null)
				{
					string[] arrStr = (string[])rkTop.GetValue(nameSizes); 
					if (arrStr != null && arrStr.Length == 7 && Convert.ToInt32(arrStr[0]) == m_version)
					{
						ClientSize = Auxi_Convert.ToSize(arrStr, 1);
						scHelp = SolitaryControl.FromRegistry(rkTop, "scHelp", btnHelp);
						info = InfoOnRequest.FromRegistry(this, rkTop, "Info", Convert.ToBoolean(arrStr[3]), btnHelp, RenewMover);
						if (scHelp == null || info == null) return;
						// Font is rebuilt from strings 4–6; a null result keeps the current font.
						fntSelected = Auxi_Convert.ToFont(arrStr, 4) ?? fntSelected; 
						groupNumbers = ElasticGroup.FromRegistry(this, rkTop, "GroupNumbers", ctrlsGroupNumbers);
						groupLines = ElasticGroup.FromRegistry(this, rkTop, "GroupLines", ctrlsGroupLines);
						groupComments = ElasticGroup.FromRegistry(this, rkTop, "GroupComments", ctrlsGroupComments);
						sketch = ScaleSketch.FromRegistry(rkTop, "Sk");
						if (groupNumbers == null || groupLines == null || groupComments == null || sketch == null) return; 
						bRestored = true;
					}
					rkTop.Close();
				}
			}  
			catch {}
			finally {if (rkTop != null) rkTop.Close();}
		}
		#endregion REGISTRY
		#region DESIGNER
		private System.Windows.Forms.Button btnFont_Numbers;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Designer code: creates the controls and menus, sets their initial sizes and positions
		/// (later replaced by the layout code), and wires every event handler used above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			checkAdjustRB = new System.Windows.Forms.CheckBox();
			this.panelOrigin = new System.Windows.Forms.Panel();
			this.radioMinLines = new System.Windows.Forms.RadioButton();
			this.radioStep = new System.Windows.Forms.RadioButton();
			this.textRB = new System.Windows.Forms.TextBox();
			checkAdjustLT = new System.Windows.Forms.CheckBox();
			this.textMinLines = new System.Windows.Forms.TextBox();
			this.textLT = new System.Windows.Forms.TextBox();
			this.textStep = new System.Windows.Forms.TextBox();
			checkNumRB = new System.Windows.Forms.CheckBox();
			checkNumInner = new System.Windows.Forms.CheckBox();
			checkNumLT = new System.Windows.Forms.CheckBox();
			this.numericSubIntervals = new System.Windows.Forms.NumericUpDown();
			checkEndTicks = new System.Windows.Forms.CheckBox();
			checkInnerTicks = new System.Windows.Forms.CheckBox();
			checkMainLine = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnFlipTicks = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnSwapValues = new System.Windows.Forms.Button();
			this.btnModify = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.textNewComment = new System.Windows.Forms.TextBox();
			this.listComments = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.btnClr_Line = new System.Windows.Forms.Button();
			this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.miFormDefaultView = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonLogo = new System.Windows.Forms.Button();
			this.btnClr_Comment = new System.Windows.Forms.Button();
			this.btnFont_Comment = new System.Windows.Forms.Button();
			this.btnFont_Numbers = new System.Windows.Forms.Button();
			this.btnClr_Numbers = new System.Windows.Forms.Button();
			this.menuOnGroupLines = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFixUnfixElements_groupLines = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.miMainLine = new System.Windows.Forms.ToolStripMenuItem();
			this.miInnerTicks = new System.Windows.Forms.ToolStripMenuItem();
			this.miEndTicks = new System.Windows.Forms.ToolStripMenuItem();
			this.miTicksLength = new System.Windows.Forms.ToolStripMenuItem();
			this.miSubticksLength = new System.Windows.Forms.ToolStripMenuItem();
			this.miSubintervals = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miShowAllElements = new System.Windows.Forms.ToolStripMenuItem();
			this.miDefaultView_groupLines = new System.Windows.Forms.ToolStripMenuItem();
			this.btnSelectFormat = new System.Windows.Forms.Button();
			this.posintTicksLen = new MoveGraphLibrary.PositiveIntTextBox();
			this.posintSubTicksLen = new MoveGraphLibrary.PositiveIntTextBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.menuOnGroupComments = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFixUnfixElements_groupComments = new System.Windows.Forms.ToolStripMenuItem();
			this.miDefaultView_groupComments = new System.Windows.Forms.ToolStripMenuItem();
			this.panelOrigin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericSubIntervals)).BeginInit();
			this.menuOnEmpty.SuspendLayout();
			this.menuOnGroupLines.SuspendLayout();
			this.menuOnGroupComments.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkAdjustRB
			// 
			checkAdjustRB.AutoSize = true;
			checkAdjustRB.Location = new System.Drawing.Point(367, 96);
			checkAdjustRB.Name = "checkAdjustRB";
			checkAdjustRB.Size = new System.Drawing.Size(18, 17);
			checkAdjustRB.TabIndex = 11;
			checkAdjustRB.CheckedChanged += new System.EventHandler(this.CheckChanged_AdjustRB);
			// 
			// panelOrigin
			// 
			this.panelOrigin.Controls.Add(this.radioMinLines);
			this.panelOrigin.Controls.Add(this.radioStep);
			this.panelOrigin.Location = new System.Drawing.Point(189, 60);
			this.panelOrigin.Name = "panelOrigin";
			this.panelOrigin.Size = new System.Drawing.Size(17, 50);
			this.panelOrigin.TabIndex = 13;
			// 
			// radioMinLines
			// 
			this.radioMinLines.AutoSize = true;
			this.radioMinLines.Location = new System.Drawing.Point(0, 32);
			this.radioMinLines.Name = "radioMinLines";
			this.radioMinLines.Size = new System.Drawing.Size(17, 16);
			this.radioMinLines.TabIndex = 1;
			this.radioMinLines.TabStop = true;
			this.radioMinLines.UseVisualStyleBackColor = true;
			this.radioMinLines.CheckedChanged += new System.EventHandler(this.CheckedChanged_GridCalcType);
			// 
			// radioStep
			// 
			this.radioStep.AutoSize = true;
			this.radioStep.Location = new System.Drawing.Point(0, 2);
			this.radioStep.Name = "radioStep";
			this.radioStep.Size = new System.Drawing.Size(17, 16);
			this.radioStep.TabIndex = 0;
			this.radioStep.TabStop = true;
			this.radioStep.UseVisualStyleBackColor = true;
			this.radioStep.CheckedChanged += new System.EventHandler(this.CheckedChanged_GridCalcType);
			// 
			// textRB
			// 
			this.textRB.Location = new System.Drawing.Point(367, 60);
			this.textRB.MaxLength = 9;
			this.textRB.Name = "textRB";
			this.textRB.Size = new System.Drawing.Size(90, 22);
			this.textRB.TabIndex = 8;
			this.textRB.Text = "textRB";
			this.textRB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_textRB);
			// 
			// checkAdjustLT
			// 
			checkAdjustLT.AutoSize = true;
			checkAdjustLT.Location = new System.Drawing.Point(65, 96);
			checkAdjustLT.Name = "checkAdjustLT";
			checkAdjustLT.Size = new System.Drawing.Size(18, 17);
			checkAdjustLT.TabIndex = 10;
			checkAdjustLT.CheckedChanged += new System.EventHandler(this.CheckChanged_AdjustLT);
			// 
			// textMinLines
			// 
			this.textMinLines.Location = new System.Drawing.Point(243, 88);
			this.textMinLines.MaxLength = 6;
			this.textMinLines.Name = "textMinLines";
			this.textMinLines.Size = new System.Drawing.Size(47, 22);
			this.textMinLines.TabIndex = 6;
			this.textMinLines.Text = "textMinLines";
			this.textMinLines.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_MinLines);
			// 
			// textLT
			// 
			this.textLT.Location = new System.Drawing.Point(65, 60);
			this.textLT.MaxLength = 9;
			this.textLT.Name = "textLT";
			this.textLT.Size = new System.Drawing.Size(90, 22);
			this.textLT.TabIndex = 1;
			this.textLT.Text = "textLT";
			this.textLT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_textLT);
			// 
			// textStep
			// 
			this.textStep.Location = new System.Drawing.Point(243, 60);
			this.textStep.MaxLength = 9;
			this.textStep.Name = "textStep";
			this.textStep.Size = new System.Drawing.Size(90, 22);
			this.textStep.TabIndex = 4;
			this.textStep.Text = "textStep";
			this.textStep.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Step);
			// 
			// checkNumRB
			// 
			checkNumRB.AutoSize = true;
			checkNumRB.Location = new System.Drawing.Point(351, 40);
			checkNumRB.Name = "checkNumRB";
			checkNumRB.Size = new System.Drawing.Size(18, 17);
			checkNumRB.TabIndex = 2;
			checkNumRB.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkNumRB);
			// 
			// checkNumInner
			// 
			checkNumInner.AutoSize = true;
			checkNumInner.Location = new System.Drawing.Point(173, 40);
			checkNumInner.Name = "checkNumInner";
			checkNumInner.Size = new System.Drawing.Size(18, 17);
			checkNumInner.TabIndex = 1;
			checkNumInner.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkNumInner);
			// 
			// checkNumLT
			// 
			checkNumLT.AutoSize = true;
			checkNumLT.Location = new System.Drawing.Point(49, 40);
			checkNumLT.Name = "checkNumLT";
			checkNumLT.Size = new System.Drawing.Size(18, 17);
			checkNumLT.TabIndex = 0;
			checkNumLT.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkNumLT);
			// 
			// numericSubIntervals
			// 
			this.numericSubIntervals.Location = new System.Drawing.Point(49, 352);
			this.numericSubIntervals.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numericSubIntervals.MaximumSize = new System.Drawing.Size(70, 0);
			this.numericSubIntervals.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericSubIntervals.MinimumSize = new System.Drawing.Size(40, 0);
			this.numericSubIntervals.Name = "numericSubIntervals";
			this.numericSubIntervals.Size = new System.Drawing.Size(46, 22);
			this.numericSubIntervals.TabIndex = 31;
			this.numericSubIntervals.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericSubIntervals.ValueChanged += new System.EventHandler(this.ValueChanged_numericSubIntervals);
			// 
			// checkEndTicks
			// 
			checkEndTicks.AutoSize = true;
			checkEndTicks.Location = new System.Drawing.Point(49, 261);
			checkEndTicks.Name = "checkEndTicks";
			checkEndTicks.Size = new System.Drawing.Size(18, 17);
			checkEndTicks.TabIndex = 22;
			checkEndTicks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkEndTicks);
			// 
			// checkInnerTicks
			// 
			checkInnerTicks.AutoSize = true;
			checkInnerTicks.Location = new System.Drawing.Point(49, 238);
			checkInnerTicks.Name = "checkInnerTicks";
			checkInnerTicks.Size = new System.Drawing.Size(18, 17);
			checkInnerTicks.TabIndex = 21;
			checkInnerTicks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkInnerTicks);
			// 
			// checkMainLine
			// 
			checkMainLine.AutoSize = true;
			checkMainLine.Location = new System.Drawing.Point(49, 215);
			checkMainLine.Name = "checkMainLine";
			checkMainLine.Size = new System.Drawing.Size(18, 17);
			checkMainLine.TabIndex = 20;
			checkMainLine.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClick_checkMainLine);
			// 
			// btnFlipTicks
			// 
			this.btnFlipTicks.Image = global::MoveGraphLibrary.Properties.Resources.FlipVerTicks;
			this.btnFlipTicks.Location = new System.Drawing.Point(168, 250);
			this.btnFlipTicks.Name = "btnFlipTicks";
			this.btnFlipTicks.Size = new System.Drawing.Size(30, 30);
			this.btnFlipTicks.TabIndex = 32;
			this.toolTip1.SetToolTip(this.btnFlipTicks, "Flip ticks");
			this.btnFlipTicks.UseVisualStyleBackColor = true;
			this.btnFlipTicks.Click += new System.EventHandler(this.Click_FlipTicks);
			// 
			// btnAdd
			// 
			this.btnAdd.Image = global::MoveGraphLibrary.Properties.Resources.Plus;
			this.btnAdd.Location = new System.Drawing.Point(458, 339);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(30, 30);
			this.btnAdd.TabIndex = 4;
			this.toolTip1.SetToolTip(this.btnAdd, "Add new comment");
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.Click_btnAddComment);
			// 
			// btnSwapValues
			// 
			this.btnSwapValues.Image = global::MoveGraphLibrary.Properties.Resources.FlipVerScale;
			this.btnSwapValues.Location = new System.Drawing.Point(137, 129);
			this.btnSwapValues.Name = "btnSwapValues";
			this.btnSwapValues.Size = new System.Drawing.Size(30, 30);
			this.btnSwapValues.TabIndex = 14;
			this.toolTip1.SetToolTip(this.btnSwapValues, "Swap end values");
			this.btnSwapValues.UseVisualStyleBackColor = true;
			this.btnSwapValues.Click += new System.EventHandler(this.Click_btnSwapValues);
			// 
			// btnModify
			// 
			this.btnModify.Image = global::MoveGraphLibrary.Properties.Resources.Change;
			this.btnModify.Location = new System.Drawing.Point(458, 305);
			this.btnModify.Name = "btnModify";
			this.btnModify.Size = new System.Drawing.Size(30, 30);
			this.btnModify.TabIndex = 3;
			this.toolTip1.SetToolTip(this.btnModify, "Modify selected comment");
			this.btnModify.UseVisualStyleBackColor = true;
			this.btnModify.Click += new System.EventHandler(this.Click_btnModifyComment);
			// 
			// btnDelete
			// 
			this.btnDelete.Image = global::MoveGraphLibrary.Properties.Resources.DELETE;
			this.btnDelete.Location = new System.Drawing.Point(458, 215);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(30, 30);
			this.btnDelete.TabIndex = 0;
			this.toolTip1.SetToolTip(this.btnDelete, "Delete selected comment");
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.Click_btnDeleteComment);
			// 
			// textNewComment
			// 
			this.textNewComment.Location = new System.Drawing.Point(252, 305);
			this.textNewComment.MaximumSize = new System.Drawing.Size(700, 700);
			this.textNewComment.MinimumSize = new System.Drawing.Size(70, 30);
			this.textNewComment.Multiline = true;
			this.textNewComment.Name = "textNewComment";
			this.textNewComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textNewComment.Size = new System.Drawing.Size(200, 62);
			this.textNewComment.TabIndex = 5;
			// 
			// listComments
			// 
			this.listComments.CheckBoxes = true;
			this.listComments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
			this.listComments.FullRowSelect = true;
			this.listComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listComments.HideSelection = false;
			this.listComments.Location = new System.Drawing.Point(252, 215);
			this.listComments.MaximumSize = new System.Drawing.Size(700, 700);
			this.listComments.MinimumSize = new System.Drawing.Size(70, 40);
			this.listComments.MultiSelect = false;
			this.listComments.Name = "listComments";
			this.listComments.Size = new System.Drawing.Size(200, 84);
			this.listComments.TabIndex = 2;
			this.listComments.UseCompatibleStateImageBehavior = false;
			this.listComments.View = System.Windows.Forms.View.Details;
			this.listComments.ClientSizeChanged += new System.EventHandler(this.ClientSizeChanged_listComments);
			this.listComments.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listTexts);
			this.listComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listTexts);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Text";
			this.columnHeader2.Width = 175;
			// 
			// btnClr_Line
			// 
			this.btnClr_Line.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnClr_Line.Location = new System.Drawing.Point(168, 218);
			this.btnClr_Line.Name = "btnClr_Line";
			this.btnClr_Line.Size = new System.Drawing.Size(30, 30);
			this.btnClr_Line.TabIndex = 19;
			this.btnClr_Line.Click += new System.EventHandler(this.Click_btnClr_Line);
			// 
			// menuOnEmpty
			// 
			this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator2,
            this.miFormDefaultView});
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
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(142, 6);
			// 
			// miFormDefaultView
			// 
			this.miFormDefaultView.Name = "miFormDefaultView";
			this.miFormDefaultView.Size = new System.Drawing.Size(145, 22);
			this.miFormDefaultView.Text = "Default view";
			this.miFormDefaultView.Click += new System.EventHandler(this.Click_miFormDefaultView);
			// 
			// buttonLogo
			// 
			this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
			this.buttonLogo.Location = new System.Drawing.Point(0, 407);
			this.buttonLogo.Name = "buttonLogo";
			this.buttonLogo.Size = new System.Drawing.Size(22, 22);
			this.buttonLogo.TabIndex = 54;
			this.buttonLogo.UseVisualStyleBackColor = true;
			this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
			// 
			// btnClr_Comment
			// 
			this.btnClr_Comment.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnClr_Comment.Location = new System.Drawing.Point(458, 243);
			this.btnClr_Comment.Name = "btnClr_Comment";
			this.btnClr_Comment.Size = new System.Drawing.Size(30, 30);
			this.btnClr_Comment.TabIndex = 33;
			this.btnClr_Comment.Click += new System.EventHandler(this.Click_btnClr_Comment);
			// 
			// btnFont_Comment
			// 
			this.btnFont_Comment.Image = global::MoveGraphLibrary.Properties.Resources.Font;
			this.btnFont_Comment.Location = new System.Drawing.Point(458, 271);
			this.btnFont_Comment.Name = "btnFont_Comment";
			this.btnFont_Comment.Size = new System.Drawing.Size(30, 30);
			this.btnFont_Comment.TabIndex = 32;
			this.btnFont_Comment.Click += new System.EventHandler(this.Click_btnFont_Comment);
			// 
			// btnFont_Numbers
			// 
			this.btnFont_Numbers.Image = global::MoveGraphLibrary.Properties.Resources.Font;
			this.btnFont_Numbers.Location = new System.Drawing.Point(204, 129);
			this.btnFont_Numbers.Name = "btnFont_Numbers";
			this.btnFont_Numbers.Size = new System.Drawing.Size(30, 30);
			this.btnFont_Numbers.TabIndex = 36;
			this.btnFont_Numbers.Click += new System.EventHandler(this.Click_btnFont_Numbers);
			// 
			// btnClr_Numbers
			// 
			this.btnClr_Numbers.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnClr_Numbers.Location = new System.Drawing.Point(173, 129);
			this.btnClr_Numbers.Name = "btnClr_Numbers";
			this.btnClr_Numbers.Size = new System.Drawing.Size(30, 30);
			this.btnClr_Numbers.TabIndex = 37;
			this.btnClr_Numbers.Click += new System.EventHandler(this.Click_btnClr_Numbers);
			// 
			// menuOnGroupLines
			// 
			this.menuOnGroupLines.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFixUnfixElements_groupLines,
            this.toolStripSeparator6,
            this.miMainLine,
            this.miInnerTicks,
            this.miEndTicks,
            this.miTicksLength,
            this.miSubticksLength,
            this.miSubintervals,
            this.toolStripSeparator1,
            this.miShowAllElements,
            this.miDefaultView_groupLines});
			this.menuOnGroupLines.Name = "menuOnGroupLines";
			this.menuOnGroupLines.Size = new System.Drawing.Size(312, 214);
			this.menuOnGroupLines.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnGroupLines);
			// 
			// miFixUnfixElements_groupLines
			// 
			this.miFixUnfixElements_groupLines.Name = "miFixUnfixElements_groupLines";
			this.miFixUnfixElements_groupLines.Size = new System.Drawing.Size(311, 22);
			this.miFixUnfixElements_groupLines.Text = "Fix/unfix elements";
			this.miFixUnfixElements_groupLines.Click += new System.EventHandler(this.Click_miFixUnfixElements_groupLines);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(308, 6);
			// 
			// miMainLine
			// 
			this.miMainLine.Name = "miMainLine";
			this.miMainLine.Size = new System.Drawing.Size(311, 22);
			this.miMainLine.Text = "Element in group - Main line";
			this.miMainLine.Click += new System.EventHandler(this.Click_miMainLine);
			// 
			// miInnerTicks
			// 
			this.miInnerTicks.Name = "miInnerTicks";
			this.miInnerTicks.Size = new System.Drawing.Size(311, 22);
			this.miInnerTicks.Text = "Element in group - Inner ticks";
			this.miInnerTicks.Click += new System.EventHandler(this.Click_miInnerTicks);
			// 
			// miEndTicks
			// 
			this.miEndTicks.Name = "miEndTicks";
			this.miEndTicks.Size = new System.Drawing.Size(311, 22);
			this.miEndTicks.Text = "Element in group - End ticks";
			this.miEndTicks.Click += new System.EventHandler(this.Click_miEndTicks);
			// 
			// miTicksLength
			// 
			this.miTicksLength.Name = "miTicksLength";
			this.miTicksLength.Size = new System.Drawing.Size(311, 22);
			this.miTicksLength.Text = "Element in group - Ticks length";
			this.miTicksLength.Click += new System.EventHandler(this.Click_miTicksLength);
			// 
			// miSubticksLength
			// 
			this.miSubticksLength.Name = "miSubticksLength";
			this.miSubticksLength.Size = new System.Drawing.Size(311, 22);
			this.miSubticksLength.Text = "Element in group - Subticks length";
			this.miSubticksLength.Click += new System.EventHandler(this.Click_miSubticksLength);
			// 
			// miSubintervals
			// 
			this.miSubintervals.Name = "miSubintervals";
			this.miSubintervals.Size = new System.Drawing.Size(311, 22);
			this.miSubintervals.Text = "Element in group - Subintervals";
			this.miSubintervals.Click += new System.EventHandler(this.Click_miSubintervals);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(308, 6);
			// 
			// miShowAllElements
			// 
			this.miShowAllElements.Name = "miShowAllElements";
			this.miShowAllElements.Size = new System.Drawing.Size(311, 22);
			this.miShowAllElements.Text = "Show all inner elements";
			this.miShowAllElements.Click += new System.EventHandler(this.Click_miShowAllElements);
			// 
			// miDefaultView_groupLines
			// 
			this.miDefaultView_groupLines.Name = "miDefaultView_groupLines";
			this.miDefaultView_groupLines.Size = new System.Drawing.Size(311, 22);
			this.miDefaultView_groupLines.Text = "Group default view";
			this.miDefaultView_groupLines.Click += new System.EventHandler(this.Click_miDefaultView_groupLines);
			// 
			// btnSelectFormat
			// 
			this.btnSelectFormat.Location = new System.Drawing.Point(240, 129);
			this.btnSelectFormat.MaximumSize = new System.Drawing.Size(200, 200);
			this.btnSelectFormat.MinimumSize = new System.Drawing.Size(20, 20);
			this.btnSelectFormat.Name = "btnSelectFormat";
			this.btnSelectFormat.Size = new System.Drawing.Size(90, 30);
			this.btnSelectFormat.TabIndex = 55;
			this.btnSelectFormat.Text = "Format";
			this.btnSelectFormat.UseVisualStyleBackColor = true;
			this.btnSelectFormat.Click += new System.EventHandler(this.Click_btnSelectFormat);
			// 
			// posintTicksLen
			// 
			this.posintTicksLen.Location = new System.Drawing.Point(49, 296);
			this.posintTicksLen.MaximumSize = new System.Drawing.Size(70, 50);
			this.posintTicksLen.MinimumSize = new System.Drawing.Size(30, 20);
			this.posintTicksLen.Name = "posintTicksLen";
			this.posintTicksLen.ShortcutsEnabled = false;
			this.posintTicksLen.Size = new System.Drawing.Size(46, 22);
			this.posintTicksLen.TabIndex = 29;
			this.posintTicksLen.TextChanged += new System.EventHandler(this.TextChanged_numericTicksLen);
			// 
			// posintSubTicksLen
			// 
			this.posintSubTicksLen.Location = new System.Drawing.Point(49, 324);
			this.posintSubTicksLen.MaximumSize = new System.Drawing.Size(70, 50);
			this.posintSubTicksLen.MinimumSize = new System.Drawing.Size(30, 20);
			this.posintSubTicksLen.Name = "posintSubTicksLen";
			this.posintSubTicksLen.ShortcutsEnabled = false;
			this.posintSubTicksLen.Size = new System.Drawing.Size(46, 22);
			this.posintSubTicksLen.TabIndex = 30;
			this.posintSubTicksLen.TextChanged += new System.EventHandler(this.TextChanged_numercSubTicksLen);
			// 
			// btnHelp
			// 
			this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnHelp.Location = new System.Drawing.Point(614, 12);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(30, 30);
			this.btnHelp.TabIndex = 150;
			this.btnHelp.Text = "?";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.Click_btnHelp);
			// 
			// menuOnGroupComments
			// 
			this.menuOnGroupComments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFixUnfixElements_groupComments,
            this.miDefaultView_groupComments});
			this.menuOnGroupComments.Name = "menuOnGroupLines";
			this.menuOnGroupComments.ShowImageMargin = false;
			this.menuOnGroupComments.Size = new System.Drawing.Size(188, 48);
			this.menuOnGroupComments.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnGroupComments);
			// 
			// miFixUnfixElements_groupComments
			// 
			this.miFixUnfixElements_groupComments.Name = "miFixUnfixElements_groupComments";
			this.miFixUnfixElements_groupComments.Size = new System.Drawing.Size(187, 22);
			this.miFixUnfixElements_groupComments.Text = "Fix/unfix elements";
			this.miFixUnfixElements_groupComments.Click += new System.EventHandler(this.Click_miFixUnfixElements_groupComments);
			// 
			// miDefaultView_groupComments
			// 
			this.miDefaultView_groupComments.Name = "miDefaultView_groupComments";
			this.miDefaultView_groupComments.Size = new System.Drawing.Size(187, 22);
			this.miDefaultView_groupComments.Text = "Group default view";
			this.miDefaultView_groupComments.Click += new System.EventHandler(this.Click_miDefaultView_groupComments);
			// 
			// Form_HorScaleParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(656, 429);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.buttonLogo);
			this.Controls.Add(this.btnClr_Comment);
			this.Controls.Add(this.btnSelectFormat);
			this.Controls.Add(this.btnFont_Comment);
			this.Controls.Add(this.textNewComment);
			this.Controls.Add(this.btnSwapValues);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(checkAdjustRB);
			this.Controls.Add(this.panelOrigin);
			this.Controls.Add(this.btnModify);
			this.Controls.Add(this.textRB);
			this.Controls.Add(this.listComments);
			this.Controls.Add(checkAdjustLT);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.textMinLines);
			this.Controls.Add(this.textLT);
			this.Controls.Add(this.btnFont_Numbers);
			this.Controls.Add(this.textStep);
			this.Controls.Add(this.btnClr_Numbers);
			this.Controls.Add(checkNumRB);
			this.Controls.Add(checkNumInner);
			this.Controls.Add(checkNumLT);
			this.Controls.Add(this.btnClr_Line);
			this.Controls.Add(this.btnFlipTicks);
			this.Controls.Add(checkMainLine);
			this.Controls.Add(checkInnerTicks);
			this.Controls.Add(checkEndTicks);
			this.Controls.Add(this.posintTicksLen);
			this.Controls.Add(this.posintSubTicksLen);
			this.Controls.Add(this.numericSubIntervals);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_HorScaleParams";
			this.ShowIcon = false;
			this.Text = "Form_HorScaleParams";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.panelOrigin.ResumeLayout(false);
			this.panelOrigin.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericSubIntervals)).EndInit();
			this.menuOnEmpty.ResumeLayout(false);
			this.menuOnGroupLines.ResumeLayout(false);
			this.menuOnGroupComments.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion DESIGNER
		#endregion INITIALIZATION
	}
}

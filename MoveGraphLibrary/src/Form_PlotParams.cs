/*
 * Edits the visual parameters of a Plot: the order and look of its function lines, its comments,
 * which scales are shown, which border segments are drawn and in what style, grid styles and
 * colors, and the background color and transparency. Every element on the form is a movable object
 * registered in a Mover, and the mouse handlers dispatch on the caught object's type and ID either
 * to rearrange the form or to write a new value into the plot. Each change to the plot is
 * announced through the Changed event, and through the owner's mover-renewal delegate where
 * comments or scales change. At load the layout is read from the current user's registry when a
 * matching record exists, otherwise DefaultView builds it; closing writes it back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
public class Form_PlotParams : Form
{
	/// <summary>
	/// Written as the first entry of the saved record; RestoreFromRegistry accepts a record only if
	/// that entry equals 701.
	/// </summary>
	private int m_version = 701;
	/// <summary>
	/// Appended to the executable-defined registry path to form this form's own subkey.
	/// </summary>
	private const string strAddRegKey = "Form_PlotParams";
	
	private IContainer components;
	private Button buttonLogo;
	private Button btnClr_Comment;
	private Button btnClr_HorGrid;
	private Button btnFont_Comment;
	private TextBox textNewComment;
	private Button btnClr_Border;
	private Button btnAdd;
	private Button btnModify;
	private ListView listComments;
	private ColumnHeader columnHeader1;
	private Button btnDelete;
	private Button btnClr_VerGrid;
	private Button btnClr_Background;
	private ListView listScales;
	private ColumnHeader columnHeader4;
	private ColumnHeader columnHeader2;
	private ColumnHeader columnHeader3;
	private ToolTip toolTip1;
	private ContextMenuStrip menuOnLines;
	private ToolStripMenuItem miAddSample;
	private ToolStripMenuItem miModifySamples;
	private ToolStripMenuItem miDeleteSample;
	private ContextMenuStrip menuOnEmpty;
	private ToolStripMenuItem miDefaultView;
	private ToolStripMenuItem miFont_ForAll;
	private Button btnHelp;
	private ContextMenuStrip menuOnListScales;
	private ToolStripMenuItem miFont_listScales;
	private ContextMenuStrip menuOnElasticGroup;
	private ToolStripMenuItem miModifyGroup_Elastic;
	private ToolStripMenuItem miUseAsSample_Elastic;
	private ContextMenuStrip menuOnArbitraryGroup;
	private ToolStripMenuItem miModifyGroup_Arbitrary;
	private ToolStripMenuItem miUseAsSample_Arbitrary;
	private ToolStripSeparator toolStripSeparator1;
	private ToolStripSeparator toolStripSeparator2;
	private ToolStripMenuItem miFixUnfixElements_Elastic;
	private ToolStripMenuItem miGroupDefaultView_Elastic;
	
	/// <summary>
	/// Holds every movable object of the form; RenewMover rebuilds its contents whenever the set of
	/// objects changes.
	/// </summary>
	private Mover mover;      // all elements that should be moved by pointer
	/// <summary>
	/// Backing delegate of the Changed event; UpdateSourceForm invokes it after each change written
	/// into the plot.
	/// </summary>
	private EventHandler bc;  // for visual changes

	/// <summary>
	/// Screen point from the constructor, used in OnLoad to position the form.
	/// </summary>
	private Point ptInit;
	/// <summary>
	/// Press point, compared with the release point in OnMouseUp so that a move of at most 3 pixels
	/// counts as a click.
	/// </summary>
	private Point ptMouse_Down;
	/// <summary>
	/// Release point; context menus open here and dialogs opened from menus are positioned here.
	/// </summary>
	private Point ptMouse_Up;
	private Plot plot;
	/// <summary>
	/// May be null; in that case ViewByMoverStatus disables the whole comments group.
	/// </summary>
	private Delegate_NoParams RenewParentMover;
	/// <summary>
	/// One draggable sample per plot line, in the same order as plot.Lines; CreateLineSamples
	/// rebuilds the list from copies of the lines.
	/// </summary>
	private List<MarkedLine_VerSample> lineSamples = new List<MarkedLine_VerSample>();
	/// <summary>
	/// Relative position of a color button inside its resizable rectangle, captured on mouse down
	/// and reapplied on each move so the button follows the rectangle.
	/// </summary>
	private double coefBtnX;
	private double coefBtnY;
	/// <summary>
	/// Same kind of relative position, used for rrSketch while rrBorderStyles is dragged or
	/// resized.
	/// </summary>
	private double coef_X2;
	private double coef_Y2;
	/// <summary>
	/// Index in lineSamples of the sample under the last right click or double click; -1 means no
	/// sample, only the empty samples area.
	/// </summary>
	private int iTouchedSample = -1;
	private InfoOnRequest info;
	
	private SolitaryControl scHelp;
	private ArbitraryGroup groupLines;
		private ResizableRectangle rrLineSamples;
		private ResizableRectangle rrMap;
	private ElasticGroup groupComments;
		Control[] ctrlsCommentGroup;
	private SolitaryControl scScales;
	private ArbitraryGroup groupBorders;
		private ResizableRectangle rrBorderStyles;
		private ResizableRectangle rrSketch;
		private SolidBrush brushOnBorderSketch;
		private Pen penOnBorderSketch;
		/// <summary>
		/// Thickness in pixels of each border strip drawn in the sketch; a 32x32 sketch leaves
		/// 16-pixel-long side strips.
		/// </summary>
		private int dwStrip = 8;
		/// <summary>
		/// Rebuilt on every Draw_Sketch and used for hit testing in OnMouseUp, so clicks are tested
		/// against the geometry last painted.
		/// </summary>
		private Rectangle[] rcBorder = new Rectangle[4];
	private ArbitraryGroup groupGrids;
		private ResizableRectangle rrVerGrid;
		private ResizableRectangle rrHorGrid;
	private ArbitraryGroup groupArea;
		private Trackbar trackbarTransparency;
		
		/// <summary>
		/// Font and color applied to a new comment; selecting a comment loads its values here, and
		/// the font and color dialogs update them.
		/// </summary>
		private Font fontComment;
		private Color clrComment;
		
		/// <summary>
		/// The group under the last right click, read by the handlers of the group menus that open
		/// afterwards.
		/// </summary>
		private ElasticGroup groupPressed_Elastic;
		private ArbitraryGroup groupPressed_Arbitrary;
		
		/// <summary>
		/// Set once in OnLoad: when the plot background is not fully opaque (transparency below 1),
		/// sample areas are first filled with the plot's background brush.
		/// </summary>
		private bool bDrawUnderlayer;
		private SolidBrush brushUnderlayer;
		
		/// <summary>
		/// Width of the "Dir" column, wide enough for "Hor" or "Ver" in the form font plus 8
		/// pixels.
		/// </summary>
		private int nTypeColumnWidth;
		/// <summary>
		/// Designer sizes captured in the constructor before any registry restore, so "Default
		/// view" can return to them.
		/// </summary>
		private int[] width_default_Cols = new int[3];
		private Size size_default_listComments, size_default_textNewComment, size_default_listScales;
		private const string nameMain = "Main";
		private string txtInfo = "By changing the order of lines inside \"Lines\" group you change\nthe lines of shown functions.  Left double click or menu \ninside line samples area allow to modify and add samples of lines.\nClick small parts of the sketch inside \"Borders\" group to select\nthose border segments which must be shown.\nIn \"Comments\" group you can modify or add comments.\nScales can be hidden or unveiled by using check boxes in the List.\nThere are menus inside groups and at empty places outside groups.\nLeft double click on any group or information opens a tuning form.";
		
		/// <summary>
		/// Guards CreateLineSamples so it does nothing until OnLoad has the layout ready.
		/// </summary>
		private bool bSourceDeclared = false;  // parameters of the plot are defined
		/// <summary>
		/// Until set at the end of OnLoad, checkbox handlers do not write into the plot and
		/// RenewMover does not repaint.
		/// </summary>
		private bool bAfterInit = false;       // form initiated and moved on the given place on the screen
		/// <summary>
		/// Set only when every object was read from the registry; otherwise OnLoad falls back to
		/// DefaultView.
		/// </summary>
		private bool bRestored = false;        // information from the registry is got
	
		/// <summary>
		/// Raised through UpdateSourceForm after each change to the plot; add and remove are
		/// synchronized on the instance.
		/// </summary>
		public event EventHandler Changed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { bc += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { bc -= value; }
		}
	
		/// <summary>
		/// Disposes designer components such as the tooltip and context menus before base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		if(disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
		}
	
		/// <summary>
		/// Designer layout: creates the controls, menus and tooltip, wires their events, and hooks
		/// the form's mouse, paint, load, closing and context-menu-changed handlers.
		/// </summary>
		private void InitializeComponent()
		{
		components = new Container();
		buttonLogo = new Button();
		textNewComment = new TextBox();
		btnAdd = new Button();
		listComments = new ListView();
		columnHeader1 = new ColumnHeader();
		listScales = new ListView();
		columnHeader4 = new ColumnHeader();
		columnHeader2 = new ColumnHeader();
		columnHeader3 = new ColumnHeader();
		menuOnListScales = new ContextMenuStrip(components);
		miFont_listScales = new ToolStripMenuItem();
		btnClr_Comment = new Button();
		btnClr_HorGrid = new Button();
		btnFont_Comment = new Button();
		btnClr_Border = new Button();
		btnModify = new Button();
		btnDelete = new Button();
		btnClr_VerGrid = new Button();
		btnClr_Background = new Button();
		toolTip1 = new ToolTip(components);
		menuOnLines = new ContextMenuStrip(components);
		miAddSample = new ToolStripMenuItem();
		miModifySamples = new ToolStripMenuItem();
		miDeleteSample = new ToolStripMenuItem();
		menuOnEmpty = new ContextMenuStrip(components);
		miFont_ForAll = new ToolStripMenuItem();
		toolStripSeparator1 = new ToolStripSeparator();
		miDefaultView = new ToolStripMenuItem();
		btnHelp = new Button();
		menuOnElasticGroup = new ContextMenuStrip(components);
		miModifyGroup_Elastic = new ToolStripMenuItem();
		miUseAsSample_Elastic = new ToolStripMenuItem();
		menuOnArbitraryGroup = new ContextMenuStrip(components);
		miModifyGroup_Arbitrary = new ToolStripMenuItem();
		miUseAsSample_Arbitrary = new ToolStripMenuItem();
		toolStripSeparator2 = new ToolStripSeparator();
		miFixUnfixElements_Elastic = new ToolStripMenuItem();
		miGroupDefaultView_Elastic = new ToolStripMenuItem();
		menuOnListScales.SuspendLayout();
		menuOnLines.SuspendLayout();
		menuOnEmpty.SuspendLayout();
		menuOnElasticGroup.SuspendLayout();
		menuOnArbitraryGroup.SuspendLayout();
		SuspendLayout();
		// buttonLogo
		buttonLogo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		buttonLogo.Image = MoveGraphLibrary.Properties.Resources.Logo;
		buttonLogo.Location = new Point(0, 392);
		buttonLogo.Name = "buttonLogo";
		buttonLogo.Size = new Size(22, 22);
		buttonLogo.TabIndex = 100;
		buttonLogo.UseVisualStyleBackColor = true;
		buttonLogo.Click += new EventHandler(Click_logo);
		// textNewComment
		textNewComment.Location = new Point(22, 186);
		textNewComment.MaximumSize = new Size(700, 700);
		textNewComment.MinimumSize = new Size(70, 30);
		textNewComment.Multiline = true;
		textNewComment.Name = "textNewComment";
		textNewComment.ScrollBars = ScrollBars.Vertical;
		textNewComment.Size = new Size(200, 66);
		textNewComment.TabIndex = 92;
		// btnAdd
		btnAdd.Image = MoveGraphLibrary.Properties.Resources.Plus;
		btnAdd.Location = new Point(228, 222);
		btnAdd.Name = "btnAdd";
		btnAdd.Size = new Size(30, 30);
		btnAdd.TabIndex = 91;
		btnAdd.UseVisualStyleBackColor = true;
		btnAdd.Click += new EventHandler(Click_btnAddComment);
		// listComments
		listComments.CheckBoxes = true;
		listComments.Columns.AddRange(new ColumnHeader[] {columnHeader1});
		listComments.FullRowSelect = true;
		listComments.HeaderStyle = ColumnHeaderStyle.None;
		listComments.HideSelection = false;
		listComments.Location = new Point(22, 78);
		listComments.MaximumSize = new Size(700, 700);
		listComments.MinimumSize = new Size(70, 40);
		listComments.MultiSelect = false;
		listComments.Name = "listComments";
		listComments.Size = new Size(200, 102);
		listComments.TabIndex = 89;
		listComments.UseCompatibleStateImageBehavior = false;
		listComments.View = View.Details;
		listComments.SelectedIndexChanged += new EventHandler(SelectedIndexChanged_listComments);
		listComments.SizeChanged += new EventHandler(ClientSizeChanged_listComments);
		listComments.ItemCheck += new ItemCheckEventHandler(ItemCheck_listComments);
		// columnHeader1
		columnHeader1.Text = "Text";
		columnHeader1.Width = 175;
		// listScales
		listScales.CheckBoxes = true;
		listScales.Columns.AddRange(new ColumnHeader[] {columnHeader4, columnHeader2, columnHeader3});
		listScales.ContextMenuStrip = menuOnListScales;
		listScales.FullRowSelect = true;
		listScales.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		listScales.HideSelection = false;
		listScales.Location = new Point(48, 304);
		listScales.MaximumSize = new Size(400, 400);
		listScales.MinimumSize = new Size(70, 30);
		listScales.MultiSelect = false;
		listScales.Name = "listScales";
		listScales.Size = new Size(234, 82);
		listScales.TabIndex = 99;
		listScales.UseCompatibleStateImageBehavior = false;
		listScales.View = View.Details;
		listScales.SelectedIndexChanged += new EventHandler(SelectedIndexChanged_listScales);
		listScales.ItemCheck += new ItemCheckEventHandler(ItemCheck_listScales);
		// columnHeader4
		columnHeader4.Text = "   ";
		columnHeader4.Width = 30;
		// columnHeader2
		columnHeader2.Text = "Dir";
		columnHeader2.Width = 41;
		// columnHeader3
		columnHeader3.Text = "Scale";
		columnHeader3.Width = 117;
		// menuOnListScales
		menuOnListScales.Items.AddRange(new ToolStripItem[] {miFont_listScales});
		menuOnListScales.Name = "menuOnListScales";
		menuOnListScales.ShowImageMargin = false;
		menuOnListScales.Size = new Size(111, 26);
		// miFont_listScales
		miFont_listScales.Name = "miFont_listScales";
		miFont_listScales.Size = new Size(110, 22);
		miFont_listScales.Text = "Font...";
		miFont_listScales.Click += new EventHandler(Click_miFont_listScales);
		// btnClr_Comment
		btnClr_Comment.Image = MoveGraphLibrary.Properties.Resources.palette_;
		btnClr_Comment.Location = new Point(228, 114);
		btnClr_Comment.Name = "btnClr_Comment";
		btnClr_Comment.Size = new Size(30, 30);
		btnClr_Comment.TabIndex = 98;
		btnClr_Comment.Click += new EventHandler(Click_btnClr_Comment);
		// btnClr_HorGrid
		btnClr_HorGrid.Image = MoveGraphLibrary.Properties.Resources.palette_;
		btnClr_HorGrid.Location = new Point(404, 283);
		btnClr_HorGrid.Name = "btnClr_HorGrid";
		btnClr_HorGrid.Size = new Size(30, 30);
		btnClr_HorGrid.TabIndex = 95;
		btnClr_HorGrid.Click += new EventHandler(Click_btnClr_HorGrid);
		// btnFont_Comment
		btnFont_Comment.Image = MoveGraphLibrary.Properties.Resources.Font;
		btnFont_Comment.Location = new Point(228, 150);
		btnFont_Comment.Name = "btnFont_Comment";
		btnFont_Comment.Size = new Size(30, 30);
		btnFont_Comment.TabIndex = 97;
		btnFont_Comment.Click += new EventHandler(Click_btnFont_Comment);
		// btnClr_Border
		btnClr_Border.Image = MoveGraphLibrary.Properties.Resources.palette_;
		btnClr_Border.Location = new Point(404, 131);
		btnClr_Border.Name = "btnClr_Border";
		btnClr_Border.Size = new Size(30, 30);
		btnClr_Border.TabIndex = 94;
		btnClr_Border.Click += new EventHandler(Click_btnClr_Border);
		// btnModify
		btnModify.Image = MoveGraphLibrary.Properties.Resources.Change;
		btnModify.Location = new Point(228, 186);
		btnModify.Name = "btnModify";
		btnModify.Size = new Size(30, 30);
		btnModify.TabIndex = 90;
		btnModify.UseVisualStyleBackColor = true;
		btnModify.Click += new EventHandler(Click_btnModifyComment);
		// btnDelete
		btnDelete.Image = MoveGraphLibrary.Properties.Resources.DELETE;
		btnDelete.Location = new Point(228, 78);
		btnDelete.Name = "btnDelete";
		btnDelete.Size = new Size(30, 30);
		btnDelete.TabIndex = 88;
		btnDelete.UseVisualStyleBackColor = true;
		btnDelete.Click += new EventHandler(Click_btnDeleteComment);
		// btnClr_VerGrid
		btnClr_VerGrid.Image = MoveGraphLibrary.Properties.Resources.palette_;
		btnClr_VerGrid.Location = new Point(404, 216);
		btnClr_VerGrid.Name = "btnClr_VerGrid";
		btnClr_VerGrid.Size = new Size(30, 30);
		btnClr_VerGrid.TabIndex = 96;
		btnClr_VerGrid.Click += new EventHandler(Click_btnClr_VerGrid);
		// btnClr_Background
		btnClr_Background.Image = MoveGraphLibrary.Properties.Resources.palette_;
		btnClr_Background.Location = new Point(404, 372);
		btnClr_Background.Name = "btnClr_Background";
		btnClr_Background.Size = new Size(30, 30);
		btnClr_Background.TabIndex = 93;
		btnClr_Background.Click += new EventHandler(Click_btnClr_Background);
		// menuOnLines
		menuOnLines.Items.AddRange(new ToolStripItem[] {miAddSample, miModifySamples, miDeleteSample});
		menuOnLines.Name = "contextMenuOnClrSample";
		menuOnLines.ShowImageMargin = false;
		menuOnLines.Size = new Size(183, 70);
		menuOnLines.Opening += new CancelEventHandler(Opening_menuOnLines);
		// miAddSample
		miAddSample.Name = "miAddSample";
		miAddSample.Size = new Size(182, 22);
		miAddSample.Text = "Add sample...";
		miAddSample.Click += new EventHandler(Click_miAddSample);
		// miModifySamples
		miModifySamples.Name = "miModifySamples";
		miModifySamples.Size = new Size(182, 22);
		miModifySamples.Text = "Modify samples...";
		miModifySamples.Click += new EventHandler(Click_miModifySamples);
		// miDeleteSample
		miDeleteSample.Name = "miDeleteSample";
		miDeleteSample.Size = new Size(182, 22);
		miDeleteSample.Text = "Delete sample";
		miDeleteSample.Click += new EventHandler(Click_miDeleteSample);
		// menuOnEmpty
		menuOnEmpty.Items.AddRange(new ToolStripItem[] {miFont_ForAll, toolStripSeparator1, miDefaultView});
		menuOnEmpty.Name = "contextMenuOnEmpty";
		menuOnEmpty.ShowImageMargin = false;
		menuOnEmpty.Size = new Size(146, 54);
		// miFont_ForAll
		miFont_ForAll.Name = "miFont_ForAll";
		miFont_ForAll.Size = new Size(145, 22);
		miFont_ForAll.Text = "Font...";
		miFont_ForAll.Click += new EventHandler(Click_miFont_ForAll);
		// toolStripSeparator1
		toolStripSeparator1.Name = "toolStripSeparator1";
		toolStripSeparator1.Size = new Size(142, 6);
		// miDefaultView
		miDefaultView.Name = "miDefaultView";
		miDefaultView.Size = new Size(145, 22);
		miDefaultView.Text = "Default view";
		miDefaultView.Click += new EventHandler(Click_miDefaultView);
		// btnHelp
		btnHelp.Font = new Font("Microsoft Sans Serif", 10.8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
		btnHelp.Location = new Point(12, 293);
		btnHelp.Name = "btnHelp";
		btnHelp.Size = new Size(30, 30);
		btnHelp.TabIndex = 148;
		btnHelp.Text = "?";
		btnHelp.UseVisualStyleBackColor = true;
		btnHelp.Click += new EventHandler(Click_btnHelp);
		// menuOnElasticGroup
		menuOnElasticGroup.Items.AddRange(new ToolStripItem[] {miModifyGroup_Elastic, miUseAsSample_Elastic, toolStripSeparator2, miFixUnfixElements_Elastic, miGroupDefaultView_Elastic});
		menuOnElasticGroup.Name = "menuOnElasticGroup";
		menuOnElasticGroup.ShowImageMargin = false;
		menuOnElasticGroup.Size = new Size(188, 120);
		menuOnElasticGroup.Opening += new CancelEventHandler(Opening_menuOnElasticGroup);
		// miModifyGroup_Elastic
		miModifyGroup_Elastic.Name = "miModifyGroup_Elastic";
		miModifyGroup_Elastic.Size = new Size(187, 22);
		miModifyGroup_Elastic.Text = "Modify group...";
		miModifyGroup_Elastic.Click += new EventHandler(Click_miModifyGroup_Elastic);
		// miUseAsSample_Elastic
		miUseAsSample_Elastic.Name = "miUseAsSample_Elastic";
		miUseAsSample_Elastic.Size = new Size(187, 22);
		miUseAsSample_Elastic.Text = "Use as sample";
		miUseAsSample_Elastic.Click += new EventHandler(Click_miUseAsSample_Elastic);
		// menuOnArbitraryGroup
		menuOnArbitraryGroup.Items.AddRange(new ToolStripItem[] {miModifyGroup_Arbitrary, miUseAsSample_Arbitrary});
		menuOnArbitraryGroup.Name = "menuOnElasticGroup";
		menuOnArbitraryGroup.ShowImageMargin = false;
		menuOnArbitraryGroup.Size = new Size(167, 48);
		// miModifyGroup_Arbitrary
		miModifyGroup_Arbitrary.Name = "miModifyGroup_Arbitrary";
		miModifyGroup_Arbitrary.Size = new Size(166, 22);
		miModifyGroup_Arbitrary.Text = "Modify group...";
		miModifyGroup_Arbitrary.Click += new EventHandler(Click_miModifyGroup_Arbitrary);
		// miUseAsSample_Arbitrary
		miUseAsSample_Arbitrary.Name = "miUseAsSample_Arbitrary";
		miUseAsSample_Arbitrary.Size = new Size(166, 22);
		miUseAsSample_Arbitrary.Text = "Use as sample";
		miUseAsSample_Arbitrary.Click += new EventHandler(Click_miUseAsSample_Arbitrary);
		// toolStripSeparator2
		toolStripSeparator2.Name = "toolStripSeparator2";
		toolStripSeparator2.Size = new Size(184, 6);
		// miFixUnfixElements_Elastic
		miFixUnfixElements_Elastic.Name = "miFixUnfixElements_Elastic";
		miFixUnfixElements_Elastic.Size = new Size(187, 22);
		miFixUnfixElements_Elastic.Text = "Fix/unfix elements";
		miFixUnfixElements_Elastic.Click += new EventHandler(Click_miFixUnfixElements_Elastic);
		// miGroupDefaultView_Elastic
		miGroupDefaultView_Elastic.Name = "miGroupDefaultView_Elastic";
		miGroupDefaultView_Elastic.Size = new Size(187, 22);
		miGroupDefaultView_Elastic.Text = "Group default view";
		miGroupDefaultView_Elastic.Click += new EventHandler(Click_miGroupDefaultView_Elastic);
		// Form_PlotParams
		AutoScaleDimensions = new SizeF(8f, 16f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(454, 414);
		Controls.Add(btnHelp);
		Controls.Add(buttonLogo);
		Controls.Add(btnClr_Comment);
		Controls.Add(btnClr_HorGrid);
		Controls.Add(btnFont_Comment);
		Controls.Add(textNewComment);
		Controls.Add(btnClr_Border);
		Controls.Add(btnAdd);
		Controls.Add(btnModify);
		Controls.Add(listComments);
		Controls.Add(btnDelete);
		Controls.Add(btnClr_VerGrid);
		Controls.Add(btnClr_Background);
		Controls.Add(listScales);
		DoubleBuffered = true;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "Form_PlotParams";
		ShowIcon = false;
		Text = "Plot parameters";
		Load += new EventHandler(OnLoad);
		MouseUp += new MouseEventHandler(OnMouseUp);
		MouseDoubleClick += new MouseEventHandler(OnMouseDoubleClick);
		Paint += new PaintEventHandler(OnPaint);
		ContextMenuStripChanged += new EventHandler(OnContextMenuChanged);
		MouseDown += new MouseEventHandler(OnMouseDown);
		FormClosing += new FormClosingEventHandler(OnFormClosing);
		MouseMove += new MouseEventHandler(OnMouseMove);
		menuOnListScales.ResumeLayout(false);
		menuOnLines.ResumeLayout(false);
		menuOnEmpty.ResumeLayout(false);
		menuOnElasticGroup.ResumeLayout(false);
		menuOnArbitraryGroup.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
		}
	
		/// <summary>
		/// Takes the plot to edit, the form title, the owner's mover-renewal delegate (may be null)
		/// and the screen point used for positioning. The graphical objects themselves are created
		/// only in OnLoad.
		/// </summary>
		public Form_PlotParams(Plot plotSrc, string strTitle, Delegate_NoParams moverRenew, Point ptScreen)
		{
		// Designer controls must exist before their sizes and the comment-group array are captured
		// below.
		InitializeComponent();

		mover = new Mover(this);
		// Safe clipping for the mover, relaxed to Unsafe only while a group-parameters dialog is
		// open.
		mover.Clipping = Clipping.Safe;

		plot = plotSrc;
		Text = strTitle;
		RenewParentMover = moverRenew;
		ptInit = ptScreen;
		
		// constants of the form inizialization
		ctrlsCommentGroup = new Control[] {listComments, btnDelete, btnClr_Comment, btnFont_Comment, textNewComment, btnModify, btnAdd};
		// Kept as designer values so Click_miDefaultView and DefaultView_groupComments can restore
		// them.
		size_default_listComments = new Size(listComments.Width, listComments.Height);
		size_default_textNewComment = new Size(textNewComment.Width, textNewComment.Height);
		size_default_listScales = new Size(listScales.Width, listScales.Height);
		for(int iCol=0; iCol<3; iCol++)
		{
			width_default_Cols[iCol] = listScales.Columns[iCol].Width;
		}
		// Measures "Hor" and "Ver" in the form font and takes the wider; this overrides the
		// designer width of column 1 as its default.
		nTypeColumnWidth = Convert.ToInt32(Math.Max(Auxi_Geometry.String_Measure(this, "Hor", this.Font).Width, Auxi_Geometry.String_Measure(this, "Ver", this.Font).Width)) + 8;
		width_default_Cols[1] = nTypeColumnWidth;
		fontComment = this.Font;
		clrComment = this.ForeColor;
		
		// Sketch strips use a color 0.8 of the way between the form background and its darker
		// shade, so they stay visible against the form.
		Color clrBack = Auxi_Colours.IntermediateColor(0.8, this.BackColor, ControlPaint.Dark(this.BackColor));
		brushOnBorderSketch = new SolidBrush(clrBack);
		penOnBorderSketch = new Pen(clrBack);
		}
		
		/// <summary>
		/// Load order matters: layout objects must exist (from the registry or DefaultView) before
		/// line samples, the trackbar value and the mover are built from them.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
		RestoreFromRegistry();
		// A partial or rejected registry record leaves bRestored false, and DefaultView then
		// rebuilds every object from scratch.
		if(!bRestored)  DefaultView();
		bDrawUnderlayer = plot.Underlayer.Transparency < 1;
		if(bDrawUnderlayer)  brushUnderlayer = new SolidBrush(plot.Underlayer.BackColor);
		// Only now can CreateLineSamples build samples, because rrLineSamples exists.
		bSourceDeclared = true;
		CreateLineSamples();
		// Sets the slider from the alpha of the current background color rather than from any
		// saved slider position.
		trackbarTransparency.SliderPositionCoefficient = Auxi_Colours.Transparency(plot.Underlayer.BackColor);
		FillCommentsList();
		ScalesInList();

		toolTip1.SetToolTip(btnClr_Background, Auxi_Convert.Clr_RGBTransparency(plot.Underlayer.BackColor, ColorStr.IN_ROWS_WITH_LETTERS));
		toolTip1.SetToolTip(btnClr_Border, Auxi_Convert.ClrToStr(plot.Underlayer.BorderColor, ColorStr.IN_ROWS_WITH_LETTERS));
		toolTip1.SetToolTip(btnClr_HorGrid, Auxi_Convert.ClrToStr(plot.Underlayer.HorGridColor, ColorStr.IN_ROWS_WITH_LETTERS));
		toolTip1.SetToolTip(btnClr_VerGrid, Auxi_Convert.ClrToStr(plot.Underlayer.VerGridColor, ColorStr.IN_ROWS_WITH_LETTERS));
		toolTip1.SetToolTip(btnClr_Comment, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS_WITH_LETTERS));
		toolTip1.SetToolTip(btnFont_Comment, Auxi_Convert.FontInDetails(fontComment));
		toolTip1.SetToolTip(buttonLogo, Auxi_Common.LogoText);
		// Registers this form with the plot; OnFormClosing clears it.
		plot.ParamsForm = this;

		// Places the form relative to ptInit, passing three quarters of the primary monitor size
		// as a bound.
		Location = Auxi_Common.FormPosition(this, ptInit, (SystemInformation.PrimaryMonitorSize.Width*3)/4, (SystemInformation.PrimaryMonitorSize.Height*3)/4, 0);
		btnHelp.Enabled = !info.Visible;
		RenewMover();
		CommentButtonsView();
		ViewByMoverStatus();
		ViewByImmutableParams();
		// Set last so that RenewMover above does not invalidate and setup actions are not taken as
		// user changes.
		bAfterInit = true;  // any change from now will be obtained after any moves
		}
		
		/// <summary>
		/// Detaches from the plot, then saves the layout before the controls are disposed.
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
		plot.ParamsForm = null;
		SaveInfoToRegistry();
		}
		
		/// <summary>
		/// Builds every layout object from fixed positions and sizes: the Lines group at the top
		/// left, Comments below it, the help button and scale list below that, and Borders, Grids
		/// and Main area stacked in a second column; the client size is then set to enclose
		/// everything plus margins.
		/// </summary>
		private void DefaultView()
		{
		Spaces spaces = new Spaces(this);
		DefaultView_groupComments();
		int by = 40;
		// Width of the samples area chosen so that samples, one gap and the 40-pixel map together
		// span the comments list plus its button column.
		int bw = btnDelete.Right - listComments.Left - (spaces.Hor_betweenFrames + by);
		Rectangle rc0 = new Rectangle(50, 50, bw, by);
		// Samples area can be resized from 60x40 up to 600x80.
		rrLineSamples = new ResizableRectangle(rc0, new Size(60, by), new Size(600, 2*by), Draw_Lines);
		rrLineSamples.AreaCursor = Cursors.Hand;
		// Map is a square of side by placed one gap to the right, resizable from 40 to 80.
		Rectangle rc1 = new Rectangle(rc0.Right + spaces.Hor_betweenFrames, rc0.Top, by, by);
		rrMap = new ResizableRectangle(rc1, new Size(by, by), new Size(2*by, 2*by), Draw_Map);
		rrMap.AreaCursor = Cursors.Hand;
		
		// The four callbacks give the group its element area, its drawing, how its elements follow
		// a group move, and how they are registered in the mover.
		groupLines = new ArbitraryGroup(this, new GroupVisibleParameters(this, true), "Lines for functions", ElemsArea_groupLines, DrawElems_groupLines, SynchroMove_groupLines, IntoMover_groupLines);
		groupLines.Location = new Point(spaces.FormSideSpace, spaces.FormTopSpace);
		
		groupComments.Location = new PointF(spaces.FormSideSpace, groupLines.FrameArea.Bottom + spaces.Ver_betweenFrames);
		
		btnHelp.Location = new Point(spaces.FormSideSpace, Convert.ToInt32(groupComments.FrameArea.Bottom) + spaces.Ver_betweenFrames);
		scHelp = new SolitaryControl(btnHelp);
		
		// Scale list starts one gap right of the help button and ends at the right edge of the
		// Comments frame.
		int iScalesLft = btnHelp.Right + spaces.Hor_betweenFrames;
		listScales.Width = Convert.ToInt32(groupComments.FrameArea.Right) - iScalesLft;
		listScales.Location = new Point(iScalesLft, btnHelp.Top);
		scScales = new SolitaryControl(listScales);

		// "Borders" group
		Rectangle rcBS = new Rectangle(200, Convert.ToInt32(rrLineSamples.Top), 79, 52);
		// Style-selection rectangle; its five vertical strips map to the five styles chosen in
		// OnMouseUp.
		rrBorderStyles = new ResizableRectangle(rcBS, new Size(40, 34), new Size(200, 120), Draw_BorderStyles);
		rrBorderStyles.AreaCursor = Cursors.Hand;
		Rectangle rc2 = new Rectangle(rcBS.Right + 12, rcBS.Top, 32, 32);
		// The sketch uses the constructor without size limits; its four strips toggle the border
		// segments.
		rrSketch = new ResizableRectangle(rc2, Draw_Sketch);
		rrSketch.AreaCursor = Cursors.Hand;
		btnClr_Border.Location = Point.Round(new PointF(rrSketch.Rectangle.Right + 12, rrSketch.Rectangle.Top));
	
		groupBorders = new ArbitraryGroup(this, new GroupVisibleParameters(this, true), "Borders", ElemsArea_groupBorders, DrawElems_groupBorders, SynchroMove_groupBorders, IntoMover_groupBorders);
		groupBorders.Location = new PointF(groupLines.FrameArea.Right + spaces.Hor_betweenFrames, groupLines.FrameArea.Top);
		
		// "Grids" group
		int iWGrids = Convert.ToInt32(rrSketch.Right - rrBorderStyles.Left);
		Rectangle rc4 = new Rectangle(Convert.ToInt32(rrBorderStyles.Left), 200, iWGrids, 52);
		rrVerGrid = new ResizableRectangle(rc4, new Size(40, 34), new Size(240, 240), Draw_VerGrid);
		rrVerGrid.AreaCursor = Cursors.Hand;
		btnClr_VerGrid.Location = Point.Round(new PointF(rrVerGrid.Rectangle.Right + 12, rrVerGrid.Rectangle.Top));
		RectangleF rcFmVG = rrVerGrid.Rectangle;
		// Horizontal-grid rectangle sits below the vertical-grid one, 2*VerMin lower, with height
		// 90.
		Rectangle rc5 = Rectangle.Round(new RectangleF(rcFmVG.Left, rrVerGrid.Rectangle.Bottom + 2*spaces.VerMin, rrVerGrid.Rectangle.Width, 90));
		rrHorGrid = new ResizableRectangle(rc5, new Size(40, 34), new Size(240, 240), Draw_HorGrid);
		rrHorGrid.AreaCursor = Cursors.Hand;
		btnClr_HorGrid.Location = new Point(btnClr_VerGrid.Left, Convert.ToInt32(rrHorGrid.Rectangle.Top));
		
		groupGrids = new ArbitraryGroup(this, new GroupVisibleParameters(this, true), "Grids", ElemsArea_groupGrids, DrawElems_groupGrids, SynchroMove_groupGrids, IntoMover_groupGrids);
		groupGrids.Location = new PointF(groupBorders.FrameArea.Left, groupBorders.FrameArea.Bottom + spaces.Ver_betweenFrames);

		// "Main area" group
		int BorderWidth = 4;
		int TrackHeight = 6;
		int iTransparencyTop = 400;
		// Slider track runs across the horizontal-grid rectangle's width, inset by the border
		// width at each end, at y = 400, starting at the plot's transparency.
		TrackbarSlider trackSlider = new TrackbarSlider(Side.N, new PointF(rrHorGrid.Left + BorderWidth, iTransparencyTop), new PointF(rrHorGrid.Right - BorderWidth, iTransparencyTop), plot.Underlayer.Transparency);
		trackbarTransparency = new Trackbar(this, trackSlider, true, BorderWidth, TrackHeight, 11, Draw_Transparency);
		int iHeightOfEmp = Auxi_Geometry.String_RoundMeasure(this, "String").Height;
		int iHeightOfEmpHalf = iHeightOfEmp/2;
		// Labels at positions 0.5, 0 and 1 of the track; Click_miFont_ForAll relies on this order,
		// with "0" at index 1 and "1" at index 2.
		trackbarTransparency.AddComment(0.5, iHeightOfEmpHalf, "Transparency", this.Font, 0, this.ForeColor);
		trackbarTransparency.AddComment(0, iHeightOfEmpHalf, "0", this.Font, 0, this.ForeColor);
		trackbarTransparency.AddComment(1, iHeightOfEmpHalf, "1", this.Font, 0, this.ForeColor);
		btnClr_Background.Location = new Point(btnClr_HorGrid.Left, iTransparencyTop);
		
		groupArea = new ArbitraryGroup(this, new GroupVisibleParameters(this, true), "Main area", ElemsArea_AreaGroup, DrawElems_AreaGroup, SynchroMove_AreaGroup, IntoMover_AreaGroup);
		groupArea.Location = new PointF(groupGrids.FrameArea.Left, groupGrids.FrameArea.Bottom + spaces.Ver_betweenFrames);

		// "Info" element
		info = new InfoOnRequest(this, btnHelp, RenewMover, new PointF(2*spaces.FormSideSpace, Math.Max(listScales.Bottom, groupArea.FrameArea.Bottom) + spaces.Ver_betweenFrames), txtInfo);
		info.BackColor = Color.Yellow;
		
		// Client size covers the rightmost of the Main area frame and the info block, and the info
		// block's bottom, plus form margins.
		ClientSize = Size.Round(new SizeF(Math.Max(groupArea.FrameArea.Right, info.AreaRound.Right) + spaces.FormSideSpace, info.AreaRound.Bottom + spaces.FormBtmSpace));
		}
	
		/// <summary>
		/// Lays out the comment controls in two dominant blocks (list with delete, color and font
		/// buttons; text box with modify and add buttons) and creates a new ElasticGroup around
		/// them. Called again by the group's "default view" menu.
		/// </summary>
		private void DefaultView_groupComments()
		{
		Spaces spaces = new Spaces(this);
		Control[] ctrlsLabel = {listComments, btnDelete, btnClr_Comment, btnFont_Comment};
		Control[] ctrlsAdd = {textNewComment, btnModify, btnAdd};
		listComments.Size = size_default_listComments;
		// X of the button column, one gap to the right of the list.
		int iX0Green = listComments.Right + spaces.Hor_betweenFrames;
		
		btnDelete.Location = new Point(iX0Green, listComments.Top);
		btnClr_Comment.Location = new Point(iX0Green, btnDelete.Bottom);
		btnFont_Comment.Location = new Point(iX0Green, btnClr_Comment.Bottom);
		// List height stretched to match the three stacked buttons, e.g. 3 x 30 = 90 pixels.
		listComments.Height = btnFont_Comment.Bottom - btnDelete.Top;
		btnModify.Location = new Point(iX0Green, btnFont_Comment.Bottom + spaces.Ver_betweenFrames);
		btnAdd.Location = new Point(iX0Green, btnModify.Bottom);
		// Text box spans the list's width and the height of the modify and add buttons.
		textNewComment.Bounds = Rectangle.FromLTRB(listComments.Left, btnModify.Top, listComments.Right, btnAdd.Bottom);
		
		groupComments = new ElasticGroup(this, new ElasticGroupElement[2] {new ElasticGroupElement(new DominantControl(ctrlsLabel)),
			new ElasticGroupElement(new DominantControl(ctrlsAdd))}, "Comments");
		}
		
		/// <summary>
		/// Rebuilds one sample per plot line from copies of the lines, so dragging or recoloring a
		/// sample does not touch the plot until a change is confirmed.
		/// </summary>
		private void CreateLineSamples()
		{
		if(bSourceDeclared)
		{
			List<MarkedLine> lines = new List<MarkedLine>();  // copy of Plot.Lines
			for(int i=0; i<plot.Lines.Count; i++)  lines.Add(MarkedLine.Copy(plot.Lines[i]));
			lineSamples.Clear();
			// Each sample gets the area, its index and the total count, from which its horizontal
			// place in the area follows.
			for(int i=0; i<lines.Count; i++)  lineSamples.Add(new MarkedLine_VerSample(rrLineSamples.Rectangle, i, lines.Count, lines[i]));
		}
		}
	
		/// <summary>
		/// Element area of the Lines group: the union of the samples area and the map.
		/// </summary>
		private RectangleF ElemsArea_groupLines()
		{
		return RectangleF.Union(rrLineSamples.Rectangle, rrMap.Rectangle);
		}
		
		private void DrawElems_groupLines(Graphics grfx)
		{
		Draw_Map(grfx);
		Draw_Lines(grfx);
		}
		/// <summary>
		/// Samples are drawn from the last to the first, so sample 0 ends up on top where they
		/// overlap.
		/// </summary>
		private void Draw_Lines(Graphics grfx)
		{
		if(bDrawUnderlayer)  grfx.FillRectangle(brushUnderlayer, rrLineSamples.Rectangle);
		for(int i=lineSamples.Count-1; i>=0; i--)  lineSamples[i].Draw(grfx);
		ControlPaint.DrawBorder3D(grfx, Rectangle.Round(rrLineSamples.Rectangle), Border3DStyle.Sunken);
		}
		/// <summary>
		/// Draws a 6-pixel band of the map's maximum color at the top and one of its minimum color
		/// at the bottom, fills the rest with a gradient from the max color at the top corners to
		/// the min color at the bottom (centered at the bottom middle), and frames it. A 40x40 map
		/// leaves a 40x28 gradient.
		/// </summary>
		private void Draw_Map(Graphics grfx)
		{
		Rectangle rc = Rectangle.Round(rrMap.Rectangle);
		int w = rc.Width;
		int h = rc.Height;
		int halfH = 6;  // height of bordering rows
		
		// Border rows
		grfx.FillRectangle(new SolidBrush(plot.ColorMapMaxColor), rc.Left, rc.Top, w, halfH);
		grfx.FillRectangle(new SolidBrush(plot.ColorMapMinColor), rc.Left, rc.Bottom - halfH, w, halfH);
		
		// Information
		rc.Inflate(0, -halfH);
		Point[] ptsTriangle = {new Point(rc.Left, rc.Top), new Point(rc.Right, rc.Top), new Point(rc.Right, rc.Bottom), new Point(rc.Left, rc.Bottom)};
		Color[] clrs = {plot.ColorMapMaxColor, plot.ColorMapMaxColor, plot.ColorMapMinColor, plot.ColorMapMinColor};
		Auxi_Drawing.FillChatoyantPolygon(grfx, new Point((rc.Left + rc.Right)/2, rc.Bottom), ptsTriangle, plot.ColorMapMinColor, clrs);
		
		// Delineation
		ControlPaint.DrawBorder3D(grfx, Rectangle.Round(rrMap.Rectangle), Border3DStyle.Sunken);
		}
		
		/// <summary>
		/// Moves the group's elements with the group; sample areas are refreshed because samples
		/// keep their own copy of the area rectangle.
		/// </summary>
		private void SynchroMove_groupLines(int dx, int dy)
		{
		rrLineSamples.Move(dx, dy);
		foreach(MarkedLine_VerSample mlvSampl in lineSamples)  mlvSampl.Area = rrLineSamples.Rectangle;
		rrMap.Move(dx, dy);
		}
		/// <summary>
		/// Insertions at the same position push earlier ones back, so the final order is the
		/// samples (index 0 first), rrLineSamples, rrMap, then the group itself.
		/// </summary>
		private void IntoMover_groupLines(Mover mv, int iPos)
		{
		mover.Insert(iPos, groupLines);
		mover.Insert(iPos, rrMap);
		mover.Insert(iPos, rrLineSamples);
		for(int j=lineSamples.Count-1; j>=0; j--)  mover.Insert(iPos, lineSamples[j]);
		}
		
		private RectangleF ElemsArea_groupBorders()
		{
		return RectangleF.Union(RectangleF.Union(rrBorderStyles.Rectangle, rrSketch.Rectangle), btnClr_Border.Bounds);
		}
		
		private void DrawElems_groupBorders(Graphics grfx)
		{
		Draw_Sketch(grfx);
		Draw_BorderStyles(grfx);
		}
		/// <summary>
		/// Builds four strips along the sketch edges, in the order left, top, right, bottom,
		/// matching the order of ShowBorders. A strip is filled when its segment is shown, and all
		/// are outlined.
		/// </summary>
		private void Draw_Sketch(Graphics grfx)
		{
		Rectangle rc = Rectangle.Round(rrSketch.Rectangle);
		rcBorder = new Rectangle[4]
		{
			new Rectangle(rc.Left, rc.Top + dwStrip, dwStrip, rc.Height - 2*dwStrip),
			new Rectangle(rc.Left + dwStrip, rc.Top, rc.Width - 2*dwStrip, dwStrip),
			new Rectangle(rc.Right - dwStrip, rc.Top + dwStrip, dwStrip, rc.Height - 2*dwStrip),
			new Rectangle(rc.Left + dwStrip, rc.Bottom - dwStrip, rc.Width - 2*dwStrip, dwStrip)
		};
		bool[] bs = plot.Underlayer.ShowBorders;
		for(int i=0; i<rcBorder.Length; i++)  if(bs[i])  grfx.FillRectangle(brushOnBorderSketch, rcBorder[i]);
		grfx.DrawRectangles(penOnBorderSketch, rcBorder);
		}
		private void Draw_BorderStyles(Graphics grfx)
		{
		if(bDrawUnderlayer)  grfx.FillRectangle(brushUnderlayer, rrBorderStyles.Rectangle);
		// Draws the style samples as vertical strips, marking the plot's current border style.
		Auxi_Drawing.LineStyles(grfx, Rectangle.Round(rrBorderStyles.Rectangle), (int)plot.Underlayer.BorderStyle, true, LineDir.Ver);
		}
		/// <summary>
		/// Border-group elements, including the color button control, follow a group move by the
		/// same offset.
		/// </summary>
		private void SynchroMove_groupBorders(int dx, int dy)
		{
		rrBorderStyles.Move(dx, dy);
		rrSketch.Move(dx, dy);
		btnClr_Border.Left += dx;
		btnClr_Border.Top += dy;
		}
		/// <summary>
		/// Final order: color button, style rectangle, sketch, group.
		/// </summary>
		private void IntoMover_groupBorders(Mover mv, int iPos)
		{
		mover.Insert(iPos, groupBorders);
		mover.Insert(iPos, rrSketch);
		mover.Insert(iPos, rrBorderStyles);
		mover.Insert(iPos, btnClr_Border);
		}
		
		private RectangleF ElemsArea_groupGrids()
		{
		return RectangleF.Union(RectangleF.Union(RectangleF.Union(rrVerGrid.Rectangle, rrHorGrid.Rectangle), btnClr_VerGrid.Bounds), btnClr_HorGrid.Bounds);
		}
		
		private void DrawElems_groupGrids(Graphics grfx)
		{
		Draw_VerGrid(grfx);
		Draw_HorGrid(grfx);
		}
		private void Draw_VerGrid(Graphics grfx)
		{
		if(bDrawUnderlayer)  grfx.FillRectangle(brushUnderlayer, rrVerGrid.Rectangle);
		// Draws the styles plus an empty position, which stands for "grid hidden"; the current
		// style or the empty position is marked from ShowVerGrid.
		Auxi_Drawing.LineStyles_WithEmptyPosition(grfx, Rectangle.Round(rrVerGrid.Rectangle), (int)plot.Underlayer.VerGridStyle, plot.Underlayer.ShowVerGrid, LineDir.Ver);
		}
		private void Draw_HorGrid(Graphics grfx)
		{
		if(bDrawUnderlayer)  grfx.FillRectangle(brushUnderlayer, rrHorGrid.Rectangle);
		Auxi_Drawing.LineStyles_WithEmptyPosition(grfx, Rectangle.Round(rrHorGrid.Rectangle), (int)plot.Underlayer.HorGridStyle, plot.Underlayer.ShowHorGrid, LineDir.Hor);
		}
		private void SynchroMove_groupGrids(int dx, int dy)
		{
		rrVerGrid.Move(dx, dy);
		rrHorGrid.Move(dx, dy);
		btnClr_VerGrid.Left += dx;
		btnClr_VerGrid.Top += dy;
		btnClr_HorGrid.Left += dx;
		btnClr_HorGrid.Top += dy;
		}
		private void IntoMover_groupGrids(Mover mv, int iPos)
		{
		mover.Insert(iPos, groupGrids);
		mover.Insert(iPos, rrVerGrid);
		mover.Insert(iPos, rrHorGrid);
		mover.Insert(iPos, btnClr_VerGrid);
		mover.Insert(iPos, btnClr_HorGrid);
		}
		
		/// <summary>
		/// Draws a 4-pixel sunken groove 10 pixels below the top of the slider area as the visible
		/// track.
		/// </summary>
		public void Draw_Transparency(Graphics grfx)
		{
		Rectangle rc = trackbarTransparency.SliderArea;
		rc.Y += 10;
		rc.Height = 4;
		ControlPaint.DrawBorder3D(grfx, rc, Border3DStyle.SunkenOuter);
		}
		private RectangleF ElemsArea_AreaGroup()
		{
		return RectangleF.Union(trackbarTransparency.RectAround, btnClr_Background.Bounds);
		}
		private void DrawElems_AreaGroup(Graphics grfx)
		{
		Draw_Transparency(grfx);
		trackbarTransparency.Draw(grfx);
		}
		private void SynchroMove_AreaGroup(int dx, int dy)
		{
		trackbarTransparency.Move(dx, dy);
		btnClr_Background.Left += dx;
		btnClr_Background.Top += dy;
		}
		/// <summary>
		/// The trackbar registers its own parts; the background color button is inserted last and
		/// ends up first.
		/// </summary>
		private void IntoMover_AreaGroup(Mover mv, int iPos)
		{
		mover.Insert(iPos, groupArea);
		trackbarTransparency.IntoMover(mv, iPos);
		mover.Insert(iPos, btnClr_Background);
		}
		
		/// <summary>
		/// Rebuilds the comments list from plot.Comments in order, so row index equals comment
		/// index; line breaks are shown as spaces, and the checkbox mirrors visibility.
		/// </summary>
		private void FillCommentsList()
		{
		listComments.Items.Clear();
		foreach(CommentToRect comment in plot.Comments)
		{
			ListViewItem listItem = new ListViewItem(new string[] {comment.Text.Replace("\r\n", " ")});
			listItem.Checked = comment.Visible;
			listComments.Items.Add(listItem);
		}
		}
		
		/// <summary>
		/// Lists horizontal scales first, then vertical ones, so a row index below HorScalesCount
		/// is a horizontal scale and the rest are vertical scales offset by that count; the
		/// selected horizontal scale's row is then selected and scrolled into view.
		/// </summary>
		private void ScalesInList()
		{
		listScales.Items.Clear();
		foreach(Scale sc in plot.HorScales) 
		{
			// An empty or null title is shown as blanks.
			ListViewItem listItem = new ListViewItem(new string[] {"   ", "Hor", sc.Title != null && sc.Title.Length > 0 ? sc.Title : "   "});
			listItem.Checked = sc.Visible;
			listScales.Items.Add(listItem);
		}
		foreach(Scale sc in plot.VerScales) 
		{
			ListViewItem listItem = new ListViewItem(new string[] {"   ", "Ver", sc.Title != null && sc.Title.Length > 0 ? sc.Title : "   "});
			listItem.Checked = sc.Visible;
			listScales.Items.Add(listItem);
		}
		listScales.Items[plot.HorScaleSelected].Selected = true;
		listScales.EnsureVisible(plot.HorScaleSelected);
		}
		
		/// <summary>
		/// Empties the mover and registers all objects again. Each insertion at 0 pushes earlier
		/// entries back, so the final order is the help button, the scale list, then the Main area,
		/// Grids, Borders, Comments and Lines objects, with the info block appended last.
		/// </summary>
		private void RenewMover()
		{
		mover.Clear();
		groupLines.IntoMover(mover, 0);
		groupComments.IntoMover(mover, 0);
		groupBorders.IntoMover(mover, 0);
		groupGrids.IntoMover(mover, 0);
		groupArea.IntoMover(mover, 0);
		mover.Insert(0, scScales);
		mover.Insert(0, scHelp);
		info.IntoMover(mover, mover.Count);
		// No repaint during OnLoad; the form paints itself when shown.
		if(bAfterInit)  Invalidate();
		}
		
		/// <summary>
		/// Modify, delete, color and font act on the selected comment, so they are enabled only
		/// while a row is selected.
		/// </summary>
		private void CommentButtonsView()
		{
		bool bLogic = listComments.Items.Count > 0 && listComments.SelectedIndices.Count > 0;
		btnModify.Enabled = bLogic;
		btnDelete.Enabled = bLogic;
		btnClr_Comment.Enabled = bLogic;
		btnFont_Comment.Enabled = bLogic;
		}
		
		private void MoverRenewAttempt()
		{
		if(RenewParentMover != null)  RenewParentMover();
		}
		
		/// <summary>
		/// Without the owner's renewal delegate, comment changes could not refresh the owner's
		/// mover, so the comments group is disabled.
		/// </summary>
		private void ViewByMoverStatus()
		{
		if(RenewParentMover == null)
		{
			DisableGroupComments();
		}
		}
	
		/// <summary>
		/// Plots that declare comments immutable get the comments group disabled too.
		/// </summary>
		private void ViewByImmutableParams()
		{
		if((plot.ImmutableParams & Immutable.Comments) != 0)
		{
			DisableGroupComments();
		}
		}
	
		private void DisableGroupComments()
		{
		listComments.Enabled = false;
		textNewComment.Enabled = false;
		btnDelete.Enabled = false;
		btnClr_Comment.Enabled = false;
		btnFont_Comment.Enabled = false;
		btnModify.Enabled = false;
		btnAdd.Enabled = false;
		}
	
		/// <summary>
		/// Public resync after the plot was changed elsewhere: reloads the lists, trackbar and
		/// samples, reapplies the disabled states and rebuilds the mover.
		/// </summary>
		public void RefreshView()
		{
		trackbarTransparency.SliderPositionCoefficient = Auxi_Colours.Transparency(plot.Underlayer.BackColor);
		FillCommentsList();
		ScalesInList();
		CommentButtonsView();
		ViewByMoverStatus();
		ViewByImmutableParams();
		CreateLineSamples();
		RenewMover();
		Invalidate();
		}
		
		/// <summary>
		/// Info first, then the groups, so groups paint over the info block where they overlap.
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
		Graphics grfx = e.Graphics;
		info.Draw(grfx);
		groupLines.Draw(grfx);
		groupComments.Draw(grfx);
		groupBorders.Draw(grfx);
		groupGrids.Draw(grfx);
		groupArea.Draw(grfx);
		}
		
		/// <summary>
		/// Grabs an object in the mover; if a resizable rectangle with an attached button or sketch
		/// is grabbed, stores their relative positions so OnMouseMove can keep them in place as it
		/// moves or resizes.
		/// </summary>
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
		ptMouse_Down = e.Location;
		if(mover.Catch(e.Location, e.Button) && mover.CaughtSource is ResizableRectangle)
		{
			ResizableRectangle rr = mover.CaughtSource as ResizableRectangle;
			long ID_Rr = mover.CaughtSource.ID;
			if(ID_Rr == rrBorderStyles.ID)  // if grabbed rectangle for styles of borders
			{
				Auxi_Geometry.CoefficientsByLocation(rr.Rectangle, btnClr_Border.Location, out coefBtnX, out coefBtnY);
				Auxi_Geometry.CoefficientsByLocation(rr.Rectangle, rrSketch.Location, out coef_X2, out coef_Y2);
			}
			else if(ID_Rr == rrVerGrid.ID)  // if grabbed rectangle for styles of vertical grid
				Auxi_Geometry.CoefficientsByLocation(rr.Rectangle, btnClr_VerGrid.Location, out coefBtnX, out coefBtnY);
			else if(ID_Rr == rrHorGrid.ID)  // if grabbed rectangle for styles of horizontal grid
				Auxi_Geometry.CoefficientsByLocation(rr.Rectangle, btnClr_HorGrid.Location, out coefBtnX, out coefBtnY);
		}
		// Cleared on each press so that assigning a menu on release is always a property change,
		// which raises ContextMenuStripChanged and opens the menu.
		ContextMenuStrip = null;
		}
		
		/// <summary>
		/// Handles release: left clicks on style rectangles or the sketch change plot styles, drops
		/// reorder lines or snap overlapping elements apart, the slider sets transparency; right
		/// clicks choose which context menu to open. Clipping is reset to safe at the end.
		/// </summary>
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
		ptMouse_Up = e.Location;
		// Despite the name this is the plain distance; 3 pixels or less counts as a click rather
		// than a drag.
		double dSquare = Auxi_Geometry.Distance(ptMouse_Down, e.Location);
		
		int iSource, iPosDestination;
		if(mover.Release(out iSource, out iPosDestination))
		{
			GraphicalObject grobj = mover.ReleasedSource;
			long nID = grobj.ID;
			
			if(e.Button == MouseButtons.Left)
			{
				if(grobj is ResizableRectangle)
				{
					// A click without dragging that lands on the last node of the rectangle, which
					// is the node for its body.
					if(dSquare <= 3 && iPosDestination == (grobj as ResizableRectangle).NodesCount - 1)  // not dragged, click to the last node
					{
						Rectangle rc = Rectangle.Round((grobj as ResizableRectangle).Rectangle);
						if(nID == rrBorderStyles.ID)
						{
							// Picks one of 5 vertical strips; the strip index becomes the
							// DashStyle, so strip 0 gives Solid and strip 4 DashDotDot.
							plot.Underlayer.BorderStyle = (DashStyle)Auxi_Geometry.StripOfPointInRectangle(rc, 5, LineDir.Ver, e.Location);
						}
						else if(nID == rrVerGrid.ID)
						{
							// Six strips: indexes 0 to 4 set the style and show the grid; 5 is the
							// empty position, which hides the grid and keeps the old style.
							int iStyle = Auxi_Geometry.StripOfPointInRectangle(rc, 6, LineDir.Ver, e.Location);
							if(iStyle < 5)  plot.Underlayer.VerGridStyle = (DashStyle)iStyle;
							plot.Underlayer.ShowVerGrid = iStyle < 5;
						}
						else if(nID == rrHorGrid.ID)
						{
							int iStyle = Auxi_Geometry.StripOfPointInRectangle(rc, 6, LineDir.Hor, e.Location);  // position of the point e.Location relative the last rectangle (0-5)
							if(iStyle < 5)  plot.Underlayer.HorGridStyle = (DashStyle)iStyle;  // empty position corresponds number 5
							plot.Underlayer.ShowHorGrid = iStyle < 5;
						}
						else if(nID == rrSketch.ID)
						{
							// Toggles only the first strip containing the point; the array is
							// written back so the underlayer receives the change through its
							// setter.
							for(int i=0; i<4; i++)  if(rcBorder[i].Contains(e.Location))
							{
								bool[] bs = plot.Underlayer.ShowBorders;
								bs[i] = !bs[i];
								plot.Underlayer.ShowBorders = bs;
								break;
							}
						}
						UpdateSourceForm();
					}
					// When the sketch ends up overlapping the style rectangle (either element
					// released), the sketch is moved to 8 pixels right of it, top aligned.
					if(nID == rrSketch.ID)
					{
						RectangleF rcBC = rrBorderStyles.Rectangle;
						if(rcBC.IntersectsWith(rrSketch.Rectangle))
						{
							rrSketch.Move(Convert.ToInt32(rrBorderStyles.Rectangle.Right + 8 - rrSketch.Location.X), Convert.ToInt32(rrBorderStyles.Rectangle.Top - rrSketch.Location.Y));
							groupBorders.Update();
						}
					}
					else if(nID == rrBorderStyles.ID)
					{
						RectangleF rcSk = rrBorderStyles.Rectangle;
						if(rcSk.IntersectsWith(rrSketch.Rectangle))
						{
							rrSketch.Move(Convert.ToInt32(rrBorderStyles.Rectangle.Right + 8 - rrSketch.Location.X), Convert.ToInt32(rrBorderStyles.Rectangle.Top - rrSketch.Location.Y));
							groupBorders.Update();
						}
					}
				}
				else if(grobj is TrackbarSlider)
				{
					// The slider's position coefficient (0 to 1) becomes the underlayer
					// transparency; the tooltip is renewed because the background color text
					// includes its transparency.
					plot.Underlayer.Transparency = (grobj as TrackbarSlider).PositionCoefficient;
					toolTip1.SetToolTip(btnClr_Background, Auxi_Convert.Clr_RGBTransparency(plot.Underlayer.BackColor, ColorStr.IN_ROWS_WITH_LETTERS));
					UpdateSourceForm();
				}
				else if(grobj is MarkedLine_VerSample)
				{
					int iSource1 = 0;
					for(; iSource1<lineSamples.Count; iSource1++)  if(nID == lineSamples[iSource1].ID)  break;
					float x0 = lineSamples[iSource1].Xcoor;
					int iDest1 = 0;
					for(; iDest1<iSource1; iDest1++)  if(x0 <= lineSamples[iDest1].Xcoor)  break;
					if(iDest1 == iSource1)
					{
						iDest1 = lineSamples.Count-1;
						for(; iDest1>iSource1; iDest1--)  if(x0 > lineSamples[iDest1].Xcoor)  break;
					}
					// A real reorder changes the plot and rebuilds the samples; otherwise the
					// sample is put back in its slot.
					if(iSource1 != iDest1)
					{
						plot.MoveLine(iSource1, iDest1);
						CreateLineSamples();
						RenewMover();
						UpdateSourceForm();
					}
					else
					{
						lineSamples[iSource1].Order = iSource1;  // restored the initial position of the line sample
					}
				}
				else if(grobj is DominantControl)
				{
					(grobj as DominantControl).CheckSubordinates();
					groupComments.Update();
				}
				else if(grobj is SubordinateControl)
				{
					(grobj as SubordinateControl).CheckLocation();
					groupComments.Update();
				}
				else if(grobj is SolitaryControl)
				{
					Control ctrl = (grobj as SolitaryControl).Control;
					Rectangle rc = ctrl.Bounds;
					if(ctrl == btnClr_Border)
					{
						RectangleF rcBS = rrBorderStyles.Rectangle;
						if(rcBS.IntersectsWith(rc))
						{
							btnClr_Border.Location = Point.Round(new PointF(rrBorderStyles.Rectangle.Right + 8, rrBorderStyles.Rectangle.Top));
							groupBorders.Update();
						}
					}
					else if(ctrl == btnClr_VerGrid)
					{
						RectangleF rcVF = rrVerGrid.Rectangle;
						if(rcVF.IntersectsWith(rc))
						{
							btnClr_VerGrid.Location = Point.Round(new PointF(rrVerGrid.Rectangle.Right + 8, rrVerGrid.Rectangle.Top));
							groupGrids.Update();
						}
					}
					else if(ctrl == btnClr_HorGrid)
					{
						RectangleF rcHF = rrHorGrid.Rectangle;
						if(rcHF.IntersectsWith(rc))
						{
							btnClr_HorGrid.Location = Point.Round(new PointF(rrHorGrid.Rectangle.Right + 8, rrHorGrid.Rectangle.Top));
							groupGrids.Update();
						}
					}
				}
				Invalidate();
			}
			else if(e.Button == MouseButtons.Right && dSquare <= 3)
			{
				if(grobj is MarkedLine_VerSample)
				{
					OrderOfTouchedSample(grobj);
					ContextMenuStrip = menuOnLines;
				}
				else if(grobj is ResizableRectangle && nID == rrLineSamples.ID)
				{
					iTouchedSample = -1;
					ContextMenuStrip = menuOnLines;					
				}
				else if(grobj is ElasticGroup)
				{
					groupPressed_Elastic = grobj as ElasticGroup;
					ContextMenuStrip = menuOnElasticGroup;
				}
				else if(grobj is ArbitraryGroup)
				{
					groupPressed_Arbitrary = grobj as ArbitraryGroup;
					ContextMenuStrip = menuOnArbitraryGroup;
				}
			}
		}
		else if(e.Button == MouseButtons.Right && dSquare <= 3)
		{
			ContextMenuStrip = menuOnEmpty;
		}
		
		mover.Clipping = Clipping.Safe;
		}
		
		/// <summary>
		/// Raises Changed so the owner redraws the plot; does nothing when nobody is subscribed.
		/// </summary>
		private void UpdateSourceForm()
		{
		if(bc != null)  bc(this, new EventArgs());
		}
		
		/// <summary>
		/// While dragging, moves dependent parts along with the caught object: samples follow the
		/// samples area, buttons and the sketch keep their stored relative place in a resized
		/// rectangle, and the slider updates the plot's transparency live. The four frames are then
		/// recalculated and the form repainted.
		/// </summary>
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
		if(mover.Move(e.Location))  // mouse was dragged
		{
			GraphicalObject grobj = mover.CaughtSource;
			if(grobj is DominantControl || grobj is SubordinateControl || grobj is ElasticGroup || grobj is ArbitraryGroup || grobj is SolitaryControl)
			{
				// Control-based objects move real controls, so pending painting is flushed at
				// once.
				Update();
			}
			else if(grobj is TrackbarSlider)
			{
				plot.Underlayer.Transparency = (grobj as TrackbarSlider).PositionCoefficient;
				// A new brush is needed because the background alpha changes with the
				// transparency.
				brushUnderlayer = new SolidBrush(plot.Underlayer.BackColor);
			}
			else if(grobj is ResizableRectangle)
			{
				long nID = grobj.ID;
				ResizableRectangle rcMoved = grobj as ResizableRectangle;
				if(nID == rrLineSamples.ID)
				{
					foreach(MarkedLine_VerSample mlvSampl in lineSamples)  mlvSampl.Area = rrLineSamples.Rectangle;
				}
				else if(nID == rrBorderStyles.ID)  // if grabbed rectangle for styles of borders
				{
					btnClr_Border.Location = Point.Round(Auxi_Geometry.LocationByCoefficients(rcMoved.Rectangle, coefBtnX, coefBtnY));
					Point ptMoveTo2 = Point.Round(Auxi_Geometry.LocationByCoefficients(rcMoved.Rectangle, coef_X2, coef_Y2));
					// Moves the sketch by the offset between its current top left and the point
					// derived from the stored coefficients.
					rrSketch.Move(Convert.ToInt32(ptMoveTo2.X - rrSketch.Left),Convert.ToInt32(ptMoveTo2.Y - rrSketch.Top));
				}
				else if(nID == rrVerGrid.ID)  // if grabbed rectangle for styles of vertical grid
					btnClr_VerGrid.Location = Point.Round(Auxi_Geometry.LocationByCoefficients(rcMoved.Rectangle, coefBtnX, coefBtnY));
				else if(nID == rrHorGrid.ID)  // if grabbed rectangle for styles of horizontal grid
					btnClr_HorGrid.Location = Point.Round(Auxi_Geometry.LocationByCoefficients(rcMoved.Rectangle, coefBtnX, coefBtnY));
			}

			groupLines.Update();
			groupBorders.Update();
			groupGrids.Update();
			groupArea.Update();
			Invalidate();
		}
		}
		
		private void OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
		if(e.Button == MouseButtons.Left)
		{
			// The press of the double click caught an object; it is released here before a dialog
			// is shown.
			if(mover.Release())
			{
				Point ptMouse = PointToScreen(e.Location);
				GraphicalObject grobj = mover.ReleasedSource;
				if(grobj is MarkedLine_VerSample)
				{
					OrderOfTouchedSample(grobj);
					TuneColorParams(iTouchedSample);
				}
				else if(grobj is ResizableRectangle)
				{
					if(grobj.ID == rrLineSamples.ID)
					{
						TuneColorParams(0);
					}
				}
				else if(grobj is ElasticGroup)
				{
					groupComments.ParametersDialog(this, new EventHandler(ParamsChanged), ptMouse, false);
				}
				else if(grobj is InfoOnRequest)
				{
					info.ParametersDialog(this, RenewMover, new EventHandler(ParamsChanged), ptMouse);
				}
				else if(grobj is ArbitraryGroup)
				{
					mover.Clipping = Clipping.Unsafe;
					groupPressed_Arbitrary = grobj as ArbitraryGroup;
					// The dialog edits a copy; the group gets the new parameters only on OK.
					GroupVisibleParameters gvpClone = groupPressed_Arbitrary.GroupVisibleParameters.Copy();
					Form_ArbitraryGroupParams form_AGP = new Form_ArbitraryGroupParams(gvpClone, groupPressed_Arbitrary.Title, ptMouse);
					if(DialogResult.OK == form_AGP.ShowDialog())// modifications are confirmed
					{
						groupPressed_Arbitrary.GroupVisibleParameters = gvpClone;
						groupPressed_Arbitrary.Update();
						Invalidate();
					}
					mover.Clipping = Clipping.Safe;
				}
			}
		}
		else
		{
			// Any other button clears the menu so it does not open on this double click.
			ContextMenuStrip = null;
		}
		}
		
		/// <summary>
		/// Opens whatever menu was just assigned at the release point, converted to screen
		/// coordinates.
		/// </summary>
		private void OnContextMenuChanged(object sender, EventArgs e)
		{
		if(ContextMenuStrip != null)  ContextMenuStrip.Show((sender as Control).PointToScreen(ptMouse_Up));
		}
		
		/// <summary>
		/// Searches from the last sample down for the matching ID; leaves -1 when none matches.
		/// </summary>
		private void OrderOfTouchedSample(GraphicalObject grobj)
		{
		long ID_Sample = grobj.ID;
		iTouchedSample = lineSamples.Count - 1;
		while(iTouchedSample >= 0)
		{
			if(ID_Sample == lineSamples[iTouchedSample].ID)  break;
			iTouchedSample--;
		}
		}
		
		private void ParamsChanged(object sender, EventArgs ea)
		{
		Invalidate();
		}

		// Click for the Help button
		private void Click_btnHelp(object sender, EventArgs e)
		{
		info.Visible = true;
		btnHelp.Enabled = false;
		RenewMover();
		}
		
		// Click to restore the default view
		private void Click_miDefaultView(object sender, EventArgs e)
		{
		listComments.Width = size_default_listComments.Width;
		listComments.Height = size_default_listComments.Height;
		textNewComment.Width = size_default_textNewComment.Width;
		textNewComment.Height = size_default_textNewComment.Height;
		listScales.Width = size_default_listScales.Width;
		listScales.Height = size_default_listScales.Height;
		for(int i=0; i<3; i++)
		{
			listScales.Columns[i].Width = width_default_Cols[i];
		}
		listComments.Font = Font;
		textNewComment.Font = Font;
		listScales.Font = Font;
		DefaultView();
		CreateLineSamples();
		RenewMover();
		Invalidate();
		}
		
		// Click to set one font for the titles of groups, the comments group,
		// the table of scales and the labels on the transparency slider
		private void Click_miFont_ForAll(object sender, EventArgs e)
		{
		FontDialog fontDlg = new FontDialog();
		fontDlg.Font = Font;
		if(fontDlg.ShowDialog() == DialogResult.OK)
		{
			groupLines.GroupVisibleParameters.TitleFont = fontDlg.Font;
			groupComments.Font = fontDlg.Font;
			scScales.Font = fontDlg.Font;
			groupBorders.GroupVisibleParameters.TitleFont = fontDlg.Font;
			groupGrids.GroupVisibleParameters.TitleFont = fontDlg.Font;
			trackbarTransparency.CommentsFont = fontDlg.Font;
			Size szEmp = Auxi_Geometry.String_RoundMeasure(this, "Transparency", fontDlg.Font);
			int iHeightOfEmpHalf = szEmp.Height/2;
			// Removes index 2 before 1 so the first removal does not shift the other; the
			// "Transparency" label at index 0 is kept, and the end labels are re-added with the
			// new font, half a string height from the track.
			trackbarTransparency.Comments.RemoveAt(2);
			trackbarTransparency.Comments.RemoveAt(1);
			trackbarTransparency.AddComment(0, iHeightOfEmpHalf, "0", fontDlg.Font, 0, this.ForeColor);
			trackbarTransparency.AddComment(1, iHeightOfEmpHalf, "1", fontDlg.Font, 0, this.ForeColor);
			groupArea.GroupVisibleParameters.TitleFont = fontDlg.Font;
			UpdateSourceForm();
			Invalidate();
		}
		}
		
		/// <summary>
		/// Trailing whitespace is dropped; an empty result is refused with a warning.
		/// </summary>
		private void Click_btnAddComment(object sender, EventArgs ea)
		{
		// The new text of the comment inside the textbox
		string strText = textNewComment.Text.TrimEnd();
		if(string.IsNullOrEmpty(strText))  // empty string
		{
			MessageBox.Show("Text of the new comment is not ready", "Add comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		
		double dX = 0.5, dY = 0.5;  // relative coordinates of the anchor point
		plot.AddComment(dX, dY, strText, fontComment, 0, clrComment);
		// Renews the owner's mover because the plot now has a new comment.
		MoverRenewAttempt();
		UpdateSourceForm();
		FillCommentsList();
		// Selects the last row, which FillCommentsList fills from the last comment in the plot.
		int nIndex = listComments.Items.Count - 1;
		listComments.Items[nIndex].Selected = true;
		listComments.EnsureVisible(nIndex);
		}
		
		/// <summary>
		/// Replaces the selected comment's text with the text box contents; DefineCover is called
		/// after the text is set. Row index equals comment index, as FillCommentsList keeps them
		/// aligned.
		/// </summary>
		private void Click_btnModifyComment(object sender, EventArgs ea)
		{
		if(listComments.SelectedIndices.Count > 0)
		{
			int nIndex = listComments.SelectedIndices[0];
			string strText = textNewComment.Text.TrimEnd();
			if(!string.IsNullOrEmpty(strText))  // non empty string
			{
				plot.Comments[nIndex].Text = strText;
				plot.Comments[nIndex].DefineCover();
				UpdateSourceForm();
				FillCommentsList();
				listComments.Items[nIndex].Selected = true;
				listComments.EnsureVisible(nIndex);
			}
			else
			{
				MessageBox.Show("The comment's text cannot be modified to an empty string.", "Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		else
		{
			MessageBox.Show("Comment to modify is not selected", "Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		}
		
		/// <summary>
		/// NewValue is used because ItemCheck is raised before the checkbox state changes.
		/// </summary>
		private void ItemCheck_listComments(object sender, ItemCheckEventArgs e)
		{
		if(bAfterInit)
		{
			plot.Comments[e.Index].Visible = e.NewValue == CheckState.Checked;
			plot.DefineCover();
			MoverRenewAttempt();
			UpdateSourceForm();
		}		
		}
		
		/// <summary>
		/// Loads the selected comment's text, font and color into the editing fields, so Add and
		/// Modify start from them.
		/// </summary>
		private void SelectedIndexChanged_listComments(object sender, EventArgs e)
		{
		ListView listView = sender as ListView;
		if(!(listView.SelectedIndices.Count > 0))  // unselected item
		{
			CommentButtonsView();
			return;
		}
		int nIndex = listView.SelectedIndices[0];
		CommentToRect ctr = plot.Comments[nIndex];
		fontComment = ctr.Font;
		clrComment = ctr.Color;
		textNewComment.Text = ctr.Text;
		toolTip1.SetToolTip(btnFont_Comment, Auxi_Convert.FontInDetails(fontComment));
		toolTip1.SetToolTip(btnClr_Comment, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS_WITH_LETTERS));
		CommentButtonsView();
		}
		
		/// <summary>
		/// Removes the comment under the selected row; with nothing selected a warning is shown.
		/// </summary>
		private void Click_btnDeleteComment(object sender, EventArgs ea)
		{
		if(listComments.SelectedIndices.Count > 0)
		{
			int nIndex = listComments.SelectedIndices[0];
			plot.RemoveComment(nIndex);
			MoverRenewAttempt();
			UpdateSourceForm();
			FillCommentsList();
		}
		else
		{
			MessageBox.Show("Comment to delete is not selected", "Delete comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		}
		
		/// <summary>
		/// The chosen color becomes the color for new comments and, when a row is selected, that
		/// comment's color; the owner is told only if the comment is visible.
		/// </summary>
		private void Click_btnClr_Comment(object sender, EventArgs ea)
		{
		// choice of  color
		ColorDialog ColorDlg = new ColorDialog();
		ColorDlg.Color = clrComment;
		if(ColorDlg.ShowDialog() == DialogResult.OK)
		{
			clrComment = ColorDlg.Color;
			toolTip1.SetToolTip(btnClr_Comment, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS_WITH_LETTERS));
			if(listComments.SelectedIndices.Count > 0)
			{
				int nIndex = listComments.SelectedIndices[0];
				plot.Comments[nIndex].Color = clrComment;
				if(plot.Comments[nIndex].Visible)  UpdateSourceForm();
			}
		}
		}
		
		/// <summary>
		/// Same flow for the font; the owner's mover is renewed because a new font changes the
		/// comment's size.
		/// </summary>
		private void Click_btnFont_Comment(object sender, EventArgs e)
		{
		FontDialog fntDialog = new FontDialog();
		fntDialog.Font = fontComment;
		if(fntDialog.ShowDialog() == DialogResult.OK)
		{
			fontComment = fntDialog.Font;
			toolTip1.SetToolTip(btnFont_Comment, Auxi_Convert.FontInDetails(fontComment));
			if(listComments.SelectedIndices.Count > 0)
			{
				int nIndex = listComments.SelectedIndices[0];
				plot.Comments[nIndex].Font = fontComment;
				MoverRenewAttempt();
				if(plot.Comments[nIndex].Visible)  UpdateSourceForm();
			}
		}
		}
		
		/// <summary>
		/// Fits the single column to the list minus a vertical scroll bar and 4 pixels, e.g. width
		/// 200 with a 17-pixel scroll bar gives 179.
		/// </summary>
		private void ClientSizeChanged_listComments(object sender, EventArgs e)
		{
		int nWidthOfColumn0 = listComments.Width - (SystemInformation.VerticalScrollBarWidth + 4);
		listComments.Columns[0].Width = nWidthOfColumn0;
		}
		
		/// <summary>
		/// Row index selects a horizontal scale when below HorScalesCount, else the vertical scale
		/// at index minus that count; the plot's cover is then redefined.
		/// </summary>
		private void ItemCheck_listScales(object sender, ItemCheckEventArgs e)
		{
		if(bAfterInit)
		{
			bool b;
			int nIndex = e.Index;
			if(nIndex < plot.HorScalesCount)
			{
				plot.HorScale(nIndex, out b).Visible = e.NewValue == CheckState.Checked;
			}
			else
			{
				plot.VerScale(nIndex - plot.HorScalesCount, out b).Visible = e.NewValue == CheckState.Checked;
			}
			plot.DefineCover();
			MoverRenewAttempt();
			UpdateSourceForm();
		}
		}
		/// <summary>
		/// Makes the selected row the plot's selected horizontal or vertical scale, depending on
		/// which half of the list it is in.
		/// </summary>
		private void SelectedIndexChanged_listScales(object sender, EventArgs e)
		{
		ListView listView = sender as ListView;
		int nIndex = 0;
		if(listView.SelectedIndices.Count > 0)
		{
			nIndex = listView.SelectedIndices[0];
			if(nIndex < plot.HorScalesCount)  plot.HorScaleSelected = nIndex;
			else if(nIndex < plot.HorScalesCount + plot.VerScalesCount)  plot.VerScaleSelected = nIndex - plot.HorScalesCount;
			UpdateSourceForm();
		}
		}
		
		private void Click_btnClr_Border(object sender, EventArgs ea)
		{
		// choice of  color
		ColorDialog ColorDlg = new ColorDialog();
		ColorDlg.Color = plot.Underlayer.BorderColor;
		if(ColorDlg.ShowDialog() == DialogResult.OK)
		{
			plot.Underlayer.BorderColor = ColorDlg.Color;
			toolTip1.SetToolTip(btnClr_Border, Auxi_Convert.ClrToStr(plot.Underlayer.BorderColor, ColorStr.IN_ROWS_WITH_LETTERS));
			UpdateSourceForm();
		}
		}
		
		private void Click_btnClr_VerGrid(object sender, EventArgs ea)
		{
		// choice of  color
		ColorDialog ColorDlg = new ColorDialog();
		ColorDlg.Color = plot.Underlayer.VerGridColor;
		if(ColorDlg.ShowDialog() == DialogResult.OK)
		{
			plot.Underlayer.VerGridColor = ColorDlg.Color;
			toolTip1.SetToolTip(btnClr_VerGrid, Auxi_Convert.ClrToStr(plot.Underlayer.VerGridColor, ColorStr.IN_ROWS_WITH_LETTERS));
			UpdateSourceForm();
		}
		}
		
		private void Click_btnClr_HorGrid(object sender, EventArgs ea)
		{
		// choice of  color
		ColorDialog ColorDlg = new ColorDialog();
		ColorDlg.Color = plot.Underlayer.HorGridColor;
		if(ColorDlg.ShowDialog() == DialogResult.OK)
		{
			plot.Underlayer.HorGridColor = ColorDlg.Color;
			toolTip1.SetToolTip(btnClr_HorGrid, Auxi_Convert.ClrToStr(plot.Underlayer.HorGridColor, ColorStr.IN_ROWS_WITH_LETTERS));
			UpdateSourceForm();
		}
		}
		
		/// <summary>
		/// The dialog shows the opaque version of the background; the chosen color is set as the
		/// basic color, and the tooltip then reports the resulting background with its
		/// transparency.
		/// </summary>
		private void Click_btnClr_Background(object sender, EventArgs e)
		{
		// choice of  color
		ColorDialog ColorDlg = new ColorDialog();
		ColorDlg.Color = Auxi_Colours.NontransparentColor(plot.Underlayer.BackColor);
		if(ColorDlg.ShowDialog() == DialogResult.OK)
		{
			plot.Underlayer.BasicBackColor = ColorDlg.Color;
			toolTip1.SetToolTip(btnClr_Background, Auxi_Convert.Clr_RGBTransparency(plot.Underlayer.BackColor, ColorStr.IN_ROWS_WITH_LETTERS));
			if(bDrawUnderlayer)  brushUnderlayer = new SolidBrush(plot.Underlayer.BackColor);
			UpdateSourceForm();
			Invalidate();
		}
		}
		
		private void Click_logo(object sender, EventArgs e)
		{
		Point ptScreen = PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds));  // to open the 'About' form under the logo
		Form_AboutLibrary form_AL = new Form_AboutLibrary(ptScreen);
		form_AL.ShowDialog();
		}
		
		// For the form Line samples
		private void Opening_menuOnLines(object sender, System.ComponentModel.CancelEventArgs e)
		{
		// Deleting needs a touched sample and more lines than the plot's minimum.
		menuOnLines.Items["miDeleteSample"].Enabled = (iTouchedSample >= 0 && plot.Lines.Count > Plot.MinLines);
		}
		private void Click_miAddSample(object sender, EventArgs e)
		{
		// The predefined color is picked by the current line count, before the new line is added.
		Color clrFree = Auxi_Colours.ColorPredefined(plot.Lines.Count);  // number of lines does not change yet
		plot.AddLine(new MarkedLine(MarkedLineType.PureLine, new Pen(clrFree), new Marker(MarkerType.Circle, clrFree, 2*Marker.MinHalfSize)));
		UpdateSourceForm();  // change of plot properties outside the form is send for the 'Changed' event
		CreateLineSamples();
		RenewMover();
		Invalidate();
		// The new line is last, so its tuning dialog opens right away.
		TuneColorParams(plot.Lines.Count - 1);
		}
		private void Click_miModifySamples(object sender, EventArgs e)
		{
		int nLine = Math.Min(Math.Max(0, iTouchedSample), lineSamples.Count-1);  // if there are no lines presented - parameters of line are not available
		TuneColorParams(nLine);
		}
		private void Click_miDeleteSample(object sender, EventArgs e)
		{
		if(plot.Lines.Count > Plot.MinLines)
		{
			plot.RemoveLine(iTouchedSample);
			UpdateSourceForm();  // change of plot properties outside the form is send for the 'Changed' event
			CreateLineSamples();
			RenewMover();
			Invalidate();
			iTouchedSample = -1;
		}
		}
		/// <summary>
		/// Opens the color dialog for one line; on OK the dialog writes into the plot and the
		/// samples are rebuilt, which also puts a dragged sample back in its slot.
		/// </summary>
		private void TuneColorParams(int iLine)
		{
		// New dialog to correct this line
		Form_PlotColorParams form_PCP = new Form_PlotColorParams(plot, iLine);
		if(DialogResult.OK == form_PCP.ShowDialog())
		{
			form_PCP.SaveColorParams();  // update the correspondent line on the plot
			UpdateSourceForm();
			// The restored sample goes to the source position in the collection!
			CreateLineSamples();
			RenewMover();
			Invalidate();
		}
		}
		
		// For the table of scales
		private void Click_miFont_listScales(object sender, EventArgs e)
		{
		FontDialog fontDlg = new FontDialog();
		fontDlg.Font = listScales.Font;
		if(fontDlg.ShowDialog() == DialogResult.OK)
		{
			scScales.Font = fontDlg.Font;
		}
		}
		
		// ElasticGroup with comments
		private void Opening_menuOnElasticGroup(object sender, System.ComponentModel.CancelEventArgs e)
		{
		ToolStripItemCollection tsic = menuOnElasticGroup.Items;
		// The first element's state stands for the whole group when labeling the fix/unfix item.
		bool bFixedElem = groupComments.Elements[0].TransparentForMover;
		tsic["miFixUnfixElements_Elastic"].Text = bFixedElem ? "Unfix group elements" : "Fix group elements";
		}
		private void Click_miModifyGroup_Elastic(object sender, EventArgs e)
		{
		Point ptMouse = PointToScreen(ptMouse_Up);
		groupComments.ParametersDialog(this, new EventHandler(ParamsChanged), ptMouse, false);
		}
		private void Click_miUseAsSample_Elastic(object sender, EventArgs e)
		{
		// Copies the pressed group's visible parameters to the four arbitrary groups.
		GroupVisibleParameters gvp = groupPressed_Elastic.GroupVisibleParameters;
		groupLines.VisibleParametersAdjustment(gvp);
		groupBorders.VisibleParametersAdjustment(gvp);
		groupGrids.VisibleParametersAdjustment(gvp);
		groupArea.VisibleParametersAdjustment(gvp);
		RenewMover();
		}
		private void Click_miFixUnfixElements_Elastic(object sender, EventArgs e)
		{
		groupComments.ElementsTransparencyForMover = !groupComments.Elements[0].TransparentForMover;
		RenewMover();
		}
		private void Click_miGroupDefaultView_Elastic(object sender, EventArgs e)
		{
		// Rebuilding the group makes a new ElasticGroup, so its location is kept across the
		// rebuild.
		PointF ptGroup = groupComments.Location;
		DefaultView_groupComments();
		groupComments.Location = ptGroup;
		RenewMover();
		}
		
		// Click for the menu over an arbitrary group inside the plot's form
		private void Click_miModifyGroup_Arbitrary(object sender, EventArgs e)
		{
		// Same confirm-on-OK flow as the double click, positioned at the release point.
		mover.Clipping = Clipping.Unsafe;
		GroupVisibleParameters gvpClone = groupPressed_Arbitrary.GroupVisibleParameters.Copy();
		Point ptMouse = PointToScreen(ptMouse_Up);
		Form_ArbitraryGroupParams form_AGP = new Form_ArbitraryGroupParams(gvpClone, groupPressed_Arbitrary.Title, ptMouse);
		if(DialogResult.OK == form_AGP.ShowDialog())  // modifications are confirmed
		{
			groupPressed_Arbitrary.GroupVisibleParameters = gvpClone;
			groupPressed_Arbitrary.Update();
			Invalidate();
		}
		mover.Clipping = Clipping.Safe;
		}
		private void Click_miUseAsSample_Arbitrary(object sender, EventArgs e)
		{
		GroupVisibleParameters gvp = groupPressed_Arbitrary.GroupVisibleParameters;
		groupComments.VisibleParametersAdjustment(gvp);
		groupLines.VisibleParametersAdjustment(gvp);
		groupBorders.VisibleParametersAdjustment(gvp);
		groupGrids.VisibleParametersAdjustment(gvp);
		groupArea.VisibleParametersAdjustment(gvp);
		RenewMover();
		}
		
		/// <summary>
		/// Writes one multi-string record (version, client size, info visibility, the four color
		/// buttons' left and top, three column widths; 15 entries), then each object under its own
		/// name. Any exception is swallowed, and the key is closed in finally.
		/// </summary>
		private void SaveInfoToRegistry()
		{
		string strSubKeyPath = Auxi_DLL_Internal.PathDefinedByExecutable();
		strSubKeyPath += strAddRegKey;
		RegistryKey key = null;
		try
		{
			key = Registry.CurrentUser.CreateSubKey(strSubKeyPath);
			if(key != null)
			{
			key.SetValue(nameMain, new string[]
				{ m_version.ToString(),
				ClientSize.Width.ToString(),
				ClientSize.Height.ToString(),
				info.Visible.ToString(),
				btnClr_Border.Left.ToString(),
				btnClr_Border.Top.ToString(),
				btnClr_VerGrid.Left.ToString(),
				btnClr_VerGrid.Top.ToString(),
				btnClr_HorGrid.Left.ToString(),
				btnClr_HorGrid.Top.ToString(),
				btnClr_Background.Left.ToString(),
				btnClr_Background.Top.ToString(),
				listScales.Columns[0].Width.ToString(),
				listScales.Columns[1].Width.ToString(),
				listScales.Columns[2].Width.ToString()
				}, RegistryValueKind.MultiString);
			
			scHelp.IntoRegistry(key, "scHelp");
			info.IntoRegistry(key, "Info");

			rrLineSamples.IntoRegistry(key, "rrLineSamples");
			rrMap.IntoRegistry(key, "rrMap");
			groupLines.IntoRegistry(key, "groupLines");
			
			groupComments.IntoRegistry(key, "groupComments");
			
			scScales.IntoRegistry(key, "scScales");
			
			rrBorderStyles.IntoRegistry(key, "rrBorderStyles");
			rrSketch.IntoRegistry(key, "rrSketch");
			groupBorders.IntoRegistry(key, "groupBorders");
			
			rrVerGrid.IntoRegistry(key, "rrVerGrid");
			rrHorGrid.IntoRegistry(key, "rrHorGrid");
			groupGrids.IntoRegistry(key, "groupGrids");
			
			trackbarTransparency.IntoRegistry(key, "Track");
			groupArea.IntoRegistry(key, "groupArea");
			}
		}
		catch {}
		finally
		{
			if(key != null)  key.Close();
		}
		}
		
		/// <summary>
		/// Reads the record back only if it has exactly 15 entries and version 701; positions map
		/// as written in SaveInfoToRegistry. Objects are rebuilt with the same callbacks
		/// DefaultView uses, and any missing one returns early with bRestored still false, so
		/// OnLoad rebuilds everything with DefaultView. Exceptions are swallowed.
		/// </summary>
		private void RestoreFromRegistry()
		{
		string strSubKeyPath = Auxi_DLL_Internal.PathDefinedByExecutable();
		strSubKeyPath += strAddRegKey;
		RegistryKey key = null;
		try
		{
			key = Registry.CurrentUser.OpenSubKey(strSubKeyPath);
			if(key != null)
			{
			string[] strings = (string[])key.GetValue(nameMain);
			if(strings != null && strings.Length == 15 && Convert.ToInt32(strings[0]) == 701)
				{
				ClientSize = Auxi_Convert.ToSize(strings, 1);
				
				scHelp = SolitaryControl.FromRegistry(key, "scHelp", btnHelp);
				info = InfoOnRequest.FromRegistry(this, key, "Info", Convert.ToBoolean(strings[3]), btnHelp, RenewMover);
				// The help button and info block are required before anything else is read.
				if(scHelp == null || info == null) return;  // incorrect information, but new status of the complex can be created
				
				btnClr_Border.Location = Auxi_Convert.ToPoint(strings, 4);
				btnClr_VerGrid.Location = Auxi_Convert.ToPoint(strings, 6);
				btnClr_HorGrid.Location = Auxi_Convert.ToPoint(strings, 8);
				btnClr_Background.Location = Auxi_Convert.ToPoint(strings, 10);
				listScales.Columns[0].Width = Convert.ToInt32(strings[12]);
				listScales.Columns[1].Width = Convert.ToInt32(strings[13]);
				listScales.Columns[2].Width = Convert.ToInt32(strings[14]);
				
				rrLineSamples = ResizableRectangle.FromRegistry(key, "rrLineSamples", Draw_Lines, null);
				if(rrLineSamples != null)  rrLineSamples.AreaCursor = Cursors.Hand;
				rrMap = ResizableRectangle.FromRegistry(key, "rrMap", Draw_Map, null);
				if(rrMap != null)  rrMap.AreaCursor = Cursors.Hand;
				groupLines = ArbitraryGroup.FromRegistry(this, key, "groupLines", ElemsArea_groupLines, DrawElems_groupLines, SynchroMove_groupLines, IntoMover_groupLines);
				
				// The array order must match the control order the group was saved with.
				groupComments = ElasticGroup.FromRegistry(this, key, "groupComments", ctrlsCommentGroup);
				
				scScales = SolitaryControl.FromRegistry(key, "scScales", listScales);
				
				rrBorderStyles = ResizableRectangle.FromRegistry(key, "rrBorderStyles", Draw_BorderStyles, null);
				if(rrBorderStyles != null)  rrBorderStyles.AreaCursor = Cursors.Hand;
				rrSketch = ResizableRectangle.FromRegistry(key, "rrSketch", Draw_Sketch, null);
				if(rrSketch != null)  rrSketch.AreaCursor = Cursors.Hand;
				groupBorders = ArbitraryGroup.FromRegistry(this, key, "groupBorders", ElemsArea_groupBorders, DrawElems_groupBorders, SynchroMove_groupBorders, IntoMover_groupBorders);
				
				rrVerGrid = ResizableRectangle.FromRegistry(key, "rrVerGrid", Draw_VerGrid, null);
				if(rrVerGrid != null)  rrVerGrid.AreaCursor = Cursors.Hand;
				rrHorGrid = ResizableRectangle.FromRegistry(key, "rrHorGrid", Draw_HorGrid, null);
				if(rrHorGrid != null)  rrHorGrid.AreaCursor = Cursors.Hand;
				groupGrids = ArbitraryGroup.FromRegistry(this, key, "groupGrids", ElemsArea_groupGrids, DrawElems_groupGrids, SynchroMove_groupGrids, IntoMover_groupGrids);
				
				trackbarTransparency = Trackbar.FromRegistry(this, key, "Track", Draw_Transparency);
				
				groupArea = ArbitraryGroup.FromRegistry(this, key, "groupArea", ElemsArea_AreaGroup, DrawElems_AreaGroup, SynchroMove_AreaGroup, IntoMover_AreaGroup);
				// Any object missing from the record leaves bRestored false.
				if(rrLineSamples == null || rrMap == null || groupLines == null || groupComments == null || scScales == null || rrBorderStyles == null || rrSketch == null || groupBorders == null || rrVerGrid == null || rrHorGrid == null || groupGrids == null || trackbarTransparency == null || groupArea == null)
					return;  // incorrect information, but new status of the complex can be created
				
				bRestored = true;
				}
			key.Close();
			}
		}
		catch {}
		finally
		{
			if(key != null)  key.Close();
		}
		}
		
	}
}

/*
 * Provides a form for tuning a PieChart: sector colors and their order, sector texts, free
 * comments, borders, number formats and text angle options. Each edit is written straight into the
 * chart object and announced through the Changed event. Edits that alter the chart's movable parts
 * also call the parent's mover-renew delegate. Inside the form, controls sit in three ElasticGroup
 * containers, a Group of color samples and an InfoOnRequest block, all registered in a Mover so
 * they can be dragged and resized; RenewMover rebuilds that registration. OnLoad restores the
 * layout from the registry or builds a default one, and OnFormClosing saves it back.
 */
namespace MoveGraphLibrary
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;

	/// <summary>
	/// Form for setting up parameters of the pie chart.
	/// </summary>
	public class Form_PieChartParams : Form
	{
		/// <summary>
		/// Suffix appended to the executable-defined registry path, giving the subkey under
		/// HKEY_CURRENT_USER where this form's layout is saved and restored.
		/// </summary>
		private const string strAddRegKey = "Form_PieChartParams";
		/// <summary>
		/// Name of the multi-string registry value holding the eleven layout entries written by
		/// SaveInfoToRegistry and read by RestoreFromRegistry.
		/// </summary>
		private const string nameSizes = "Sizes";
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonLogo;
		private System.Windows.Forms.Button btnClr_Comment;
		private System.Windows.Forms.Button btnFont_Comment;
		private System.Windows.Forms.TextBox textNewComment;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnModify_Comment;
		private System.Windows.Forms.ListView listComments;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.ListView listSectorTexts;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.TextBox textSector_New;
		private System.Windows.Forms.Button btnModify_SectorText;
		private System.Windows.Forms.Button btnFont_SectorText;
		private System.Windows.Forms.Button btnClr_SectorText;
		private System.Windows.Forms.CheckBox checkBorders;
		private System.Windows.Forms.Button btnClr_Border;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox checkFixedAngles;
		private System.Windows.Forms.CheckBox checkEasyToReadAngle;
		private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
		private System.Windows.Forms.ToolStripMenuItem miDefaultView;
		private System.Windows.Forms.ToolStripMenuItem miFont;
		private System.Windows.Forms.Button btnFormatValues;
		private System.Windows.Forms.Button btnFormatPercents;
		private System.Windows.Forms.ToolStripMenuItem miFontPlusDefaultView;
		private System.Windows.Forms.ContextMenuStrip menuOnGroup;
		private System.Windows.Forms.ToolStripMenuItem miModifyGroup;
		private System.Windows.Forms.ToolStripMenuItem miFixUnfixElements;
		private System.Windows.Forms.Button btnHelp;

        #region Containers and structures
		/// <summary>
		/// Holds every movable object of the form; its contents are rebuilt from scratch by
		/// RenewMover whenever samples, groups or the info block change.
		/// </summary>
		private Mover mover;					// mover in the form
		/// <summary>Event to be raised when the chart is being changed.</summary>
		public event System.EventHandler Changed; // to be raised when form is changing immedidately
        private Point ptInit;           // forms initial location, associated with the initial mouse location
        private Point ptMouse_Down;     // mouse on moving down
        private Point ptMouse_Up;     // mouse on moving up
        private PieChart piechart;              // pie chart given to tune
        private Delegate_NoParams RenewParentMover; // to renew before-form mover
		/// <summary>
		/// Written as the first registry entry; RestoreFromRegistry accepts saved data only when
		/// that entry equals 701.
		/// </summary>
		private int  m_version = 701;	// to identify version of registry addition
        /// <summary>
        /// Rebuilt from the chart by CreateColorSamples, one sample per sector in sector order, so
        /// index i of this list always refers to sector i.
        /// </summary>
        private List<RectSample> rcSamples;     // color samples along the diameter of the pie chart, corresponding to sectors colors
		private SolitaryControl scHelp;	// to control btnHelp
		private Group groupColors;		// group for color samples
		private Size sizeSample;		// size of color sample
		private ElasticGroup groupSectors;  // group of sector comments
		/// <summary>
		/// Passed to ElasticGroup.FromRegistry so a restored group is bound to these same controls;
		/// the arrays are built in the constructor, before OnLoad restores anything.
		/// </summary>
		private Control[] ctrlsSectorGroup;// group of controls for group of sector comments
		private ElasticGroup groupComments; // group of comments
		private Control[] ctrlsCommentGroup; // group of controls for group of comments
		private ElasticGroup groupBorders;	// group for 'borders' controls
		private Control[] ctrlsBorderGroup; // group of controls for 'borders' controls
		/// <summary>
		/// Set by a right click or left double click on an elastic group; the group context menu
		/// handlers act on whichever group this holds.
		/// </summary>
		private ElasticGroup groupPressed;	// group pressed by the mouse
		private Font fontSelectedSector;	// font of selected sector text
		private Color clrSelectedSectorText;// color of selected sector text
		private Font fntSelected;			// selected font
        private Font fontComment;       // font of selected comment
        private Color clrComment;       // color of selected comment
		private Spaces spaces;			// spaces in the form between the form and the border of the selected font
		private Size size_default_listSectorTexts; // default size of listSectorTexts
		private Size size_default_textSector_New;  // default size of textSector_New
		private Size size_default_btnFormatValues;	// default size of btnFormatValues
		private Size size_default_btnFormatPercents; // default size of btnFormatPercents
		private Size size_default_listComments;	// default size of listComments
		private Size size_default_textNewComment; // default size of textNewComment
		private InfoOnRequest info;	// info appearing on request
		/// <summary>
		/// Stays false until OnLoad has chosen the final font; ColorsGroupMoveResize returns early
		/// while it is false because spaces is not yet set.
		/// </summary>
		private bool bSourceDeclared;	// spaces and samples sizes are already defined
		/// <summary>
		/// Gates the list ItemCheck handlers and the repaint inside RenewMover, so the setup work
		/// done in OnLoad neither writes back to the chart nor invalidates early.
		/// </summary>
		private bool bAfterInit;		// form loading is finished
		/// <summary>
		/// Set only at the end of a complete RestoreFromRegistry; when still false, OnLoad builds
		/// the layout with DefaultView instead.
		/// </summary>
		private bool bRestored;			// view was restored from registry
		#endregion
		/// <summary>
		/// Text shown in the InfoOnRequest block created by DefaultView; a restored block gets its
		/// content from the registry instead.
		/// </summary>
		private string txtInfo = "Order of sector colors is changed by moving color samples.\n" +
			"Use left double click on a sample to change sector color.\n" +
			"There are menus inside groups (except the one with samples)\nand at empty places outside groups.\n" +
			"Left double click on this information or a group\n(except the one with samples) opens a tuning form.";
		/// <summary>Constructor.</summary>
		/// <param name="chartSrc">Pie chart object with parameters to be modified.</param>
		/// <param name="strTitle">Title at the form top bar.</param>
		/// <param name="moverRenew">Parent mover renew method. It is called after pie chart has been modified.</param>
		/// <param name="ptScreen">Initial location of mouse screen.</param>
		public Form_PieChartParams(PieChart chartSrc, string strTitle, Delegate_NoParams moverRenew, Point ptScreen)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

            // The mover must exist before OnLoad, because RenewMover clears and refills it there.
            mover = new Mover(this);		// auxiliary to control dragging of labels
            mover.Clipping = Clipping.Safe;	// to prevent beyond-group dragging
            piechart = chartSrc;				// pie chart used
            this.Text = strTitle;				// assign title for the form
			RenewParentMover = moverRenew;		// assign parent mover renew method
            ptInit = ptScreen;					// assign initial mouse location - by the pie chart sector

			// groups of GUI elements contained in pseudocontainers
			ctrlsSectorGroup = new Control[] { listSectorTexts, btnClr_SectorText, btnFont_SectorText, 
				textSector_New, btnModify_SectorText, btnFormatValues, btnFormatPercents, checkFixedAngles, checkEasyToReadAngle} ;
			// Order of controls in these arrays matters to ElasticGroup.FromRegistry when a saved
			// layout is restored onto them.
			ctrlsCommentGroup = new Control[] { listComments, btnDelete, btnClr_Comment, btnFont_Comment,
				textNewComment, btnModify_Comment, btnAdd };
			// Designer sizes are captured next, before any restored or default layout resizes
			// these controls, so ControlsDefaultSizes can later reset them.
			ctrlsBorderGroup = new Control[] { checkBorders, btnClr_Border };

			// sizes defaults
			size_default_listSectorTexts =  listSectorTexts.Size;
			// Only the resizable controls are recorded; the fixed 30x30 buttons keep their
			// designer size.
			size_default_textSector_New = textSector_New.Size;
			size_default_listComments = listComments.Size;
			size_default_textNewComment = textNewComment.Size;
			size_default_btnFormatValues = btnFormatValues.Size;
			size_default_btnFormatPercents = btnFormatPercents.Size;

			// initializations
            rcSamples = new List<RectSample>();		// create empty list of color samples
			// Form font serves as the starting value for all selected fonts; RestoreFromRegistry
			// may replace fntSelected before it is used for layout.
			fntSelected = this.Font;			// selected fnt to be used everywhere
            fontComment = this.Font;			// font of selected comment
            clrComment = this.ForeColor;		// color of selected comment
			// DefaultView needs a sample size to place groupSectors, so it is measured here once
			// with the form font and measured again in OnLoad after the font is final.
			sizeSample = Auxi_Geometry.String_RoundMeasure(this, "99%", fntSelected);
			fontSelectedSector = this.Font;		// font of selected sector text
			clrSelectedSectorText = this.ForeColor;	// color of selected sector text
		}

		/// <summary>Cleans up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer container, which owns the tooltip and both context menus
			// created in InitializeComponent.
			if (disposing && (components != null))
			{
                components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Forms Designer generated code
		/// <summary>Required method for Designer support - do not modify.</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.textNewComment = new System.Windows.Forms.TextBox();
			this.listComments = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.checkFixedAngles = new System.Windows.Forms.CheckBox();
			this.textSector_New = new System.Windows.Forms.TextBox();
			this.listSectorTexts = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.checkBorders = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnModify_Comment = new System.Windows.Forms.Button();
			this.checkEasyToReadAngle = new System.Windows.Forms.CheckBox();
			this.btnClr_Comment = new System.Windows.Forms.Button();
			this.btnFont_Comment = new System.Windows.Forms.Button();
			this.btnClr_Border = new System.Windows.Forms.Button();
			this.btnModify_SectorText = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnFont_SectorText = new System.Windows.Forms.Button();
			this.buttonLogo = new System.Windows.Forms.Button();
			this.btnClr_SectorText = new System.Windows.Forms.Button();
			this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont = new System.Windows.Forms.ToolStripMenuItem();
			this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
			this.miFontPlusDefaultView = new System.Windows.Forms.ToolStripMenuItem();
			this.btnFormatValues = new System.Windows.Forms.Button();
			this.btnFormatPercents = new System.Windows.Forms.Button();
			this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModifyGroup = new System.Windows.Forms.ToolStripMenuItem();
			this.miFixUnfixElements = new System.Windows.Forms.ToolStripMenuItem();
			this.btnHelp = new System.Windows.Forms.Button();
			this.menuOnEmpty.SuspendLayout();
			this.menuOnGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// textNewComment
			// 
			this.textNewComment.Location = new System.Drawing.Point(423, 136);
			this.textNewComment.MaximumSize = new System.Drawing.Size(700, 700);
			this.textNewComment.MinimumSize = new System.Drawing.Size(70, 30);
			this.textNewComment.Multiline = true;
			this.textNewComment.Name = "textNewComment";
			this.textNewComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textNewComment.Size = new System.Drawing.Size(200, 66);
			this.textNewComment.TabIndex = 5;
			// 
			// listComments
			// 
			this.listComments.CheckBoxes = true;
			this.listComments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.listComments.FullRowSelect = true;
			this.listComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listComments.HideSelection = false;
			this.listComments.Location = new System.Drawing.Point(423, 30);
			this.listComments.MaximumSize = new System.Drawing.Size(700, 700);
			this.listComments.MinimumSize = new System.Drawing.Size(70, 40);
			this.listComments.MultiSelect = false;
			this.listComments.Name = "listComments";
			this.listComments.Size = new System.Drawing.Size(200, 102);
			this.listComments.TabIndex = 2;
			this.listComments.UseCompatibleStateImageBehavior = false;
			this.listComments.View = System.Windows.Forms.View.Details;
			this.listComments.ClientSizeChanged += new System.EventHandler(this.ClientSizeChanged_listComments);
			this.listComments.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listComments);
			this.listComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listComments);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Text";
			this.columnHeader1.Width = 175;
			// 
			// checkFixedAngles
			// 
			this.checkFixedAngles.AutoSize = true;
			this.checkFixedAngles.Location = new System.Drawing.Point(112, 242);
			this.checkFixedAngles.Name = "checkFixedAngles";
			this.checkFixedAngles.Size = new System.Drawing.Size(18, 17);
			this.checkFixedAngles.TabIndex = 36;
			this.checkFixedAngles.UseVisualStyleBackColor = true;
			this.checkFixedAngles.CheckedChanged += new System.EventHandler(this.CheckedChanged_checkFixedAngle);
			// 
			// textSector_New
			// 
			this.textSector_New.Location = new System.Drawing.Point(112, 137);
			this.textSector_New.MaximumSize = new System.Drawing.Size(700, 700);
			this.textSector_New.MinimumSize = new System.Drawing.Size(70, 30);
			this.textSector_New.Multiline = true;
			this.textSector_New.Name = "textSector_New";
			this.textSector_New.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textSector_New.Size = new System.Drawing.Size(200, 53);
			this.textSector_New.TabIndex = 1;
			// 
			// listSectorTexts
			// 
			this.listSectorTexts.CheckBoxes = true;
			this.listSectorTexts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
			this.listSectorTexts.FullRowSelect = true;
			this.listSectorTexts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listSectorTexts.HideSelection = false;
			this.listSectorTexts.Location = new System.Drawing.Point(112, 30);
			this.listSectorTexts.MaximumSize = new System.Drawing.Size(700, 700);
			this.listSectorTexts.MinimumSize = new System.Drawing.Size(70, 40);
			this.listSectorTexts.MultiSelect = false;
			this.listSectorTexts.Name = "listSectorTexts";
			this.listSectorTexts.Size = new System.Drawing.Size(200, 102);
			this.listSectorTexts.TabIndex = 0;
			this.listSectorTexts.UseCompatibleStateImageBehavior = false;
			this.listSectorTexts.View = System.Windows.Forms.View.Details;
			this.listSectorTexts.ClientSizeChanged += new System.EventHandler(this.ClientSizeChanged_listSectorComments);
			this.listSectorTexts.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listSectorComments);
			this.listSectorTexts.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listSectorComments);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Text";
			this.columnHeader2.Width = 175;
			// 
			// checkBorders
			// 
			this.checkBorders.AutoSize = true;
			this.checkBorders.Location = new System.Drawing.Point(423, 246);
			this.checkBorders.Name = "checkBorders";
			this.checkBorders.Size = new System.Drawing.Size(18, 17);
			this.checkBorders.TabIndex = 81;
			this.checkBorders.UseVisualStyleBackColor = true;
			this.checkBorders.CheckedChanged += new System.EventHandler(this.CheckedChanged_checkBorders);
			// 
			// btnAdd
			// 
			this.btnAdd.Image = global::MoveGraphLibrary.Properties.Resources.Plus;
			this.btnAdd.Location = new System.Drawing.Point(629, 172);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(30, 30);
			this.btnAdd.TabIndex = 4;
			this.toolTip1.SetToolTip(this.btnAdd, "Add comment");
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.Click_btnAddComment);
			// 
			// btnModify_Comment
			// 
			this.btnModify_Comment.Image = global::MoveGraphLibrary.Properties.Resources.Change;
			this.btnModify_Comment.Location = new System.Drawing.Point(629, 136);
			this.btnModify_Comment.Name = "btnModify_Comment";
			this.btnModify_Comment.Size = new System.Drawing.Size(30, 30);
			this.btnModify_Comment.TabIndex = 3;
			this.toolTip1.SetToolTip(this.btnModify_Comment, "Change comment");
			this.btnModify_Comment.UseVisualStyleBackColor = true;
			this.btnModify_Comment.Click += new System.EventHandler(this.Click_btnModify_Comment);
			// 
			// checkEasyToReadAngle
			// 
			this.checkEasyToReadAngle.AutoSize = true;
			this.checkEasyToReadAngle.Location = new System.Drawing.Point(112, 269);
			this.checkEasyToReadAngle.Name = "checkEasyToReadAngle";
			this.checkEasyToReadAngle.Size = new System.Drawing.Size(18, 17);
			this.checkEasyToReadAngle.TabIndex = 83;
			this.checkEasyToReadAngle.UseVisualStyleBackColor = true;
			this.checkEasyToReadAngle.CheckedChanged += new System.EventHandler(this.CheckedChanged_checkEasyToReadAngle);
			// 
			// btnClr_Comment
			// 
			this.btnClr_Comment.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnClr_Comment.Location = new System.Drawing.Point(629, 66);
			this.btnClr_Comment.Name = "btnClr_Comment";
			this.btnClr_Comment.Size = new System.Drawing.Size(30, 30);
			this.btnClr_Comment.TabIndex = 33;
			this.btnClr_Comment.Click += new System.EventHandler(this.Click_btnClr_Comment);
			// 
			// btnFont_Comment
			// 
			this.btnFont_Comment.Image = global::MoveGraphLibrary.Properties.Resources.Font;
			this.btnFont_Comment.Location = new System.Drawing.Point(629, 102);
			this.btnFont_Comment.Name = "btnFont_Comment";
			this.btnFont_Comment.Size = new System.Drawing.Size(30, 30);
			this.btnFont_Comment.TabIndex = 32;
			this.btnFont_Comment.Click += new System.EventHandler(this.Click_btnFont_Comment);
			// 
			// btnClr_Border
			// 
			this.btnClr_Border.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnClr_Border.Location = new System.Drawing.Point(513, 238);
			this.btnClr_Border.Name = "btnClr_Border";
			this.btnClr_Border.Size = new System.Drawing.Size(30, 30);
			this.btnClr_Border.TabIndex = 34;
			this.btnClr_Border.Click += new System.EventHandler(this.Click_btnClr_Border);
			// 
			// btnModify_SectorText
			// 
			this.btnModify_SectorText.Image = global::MoveGraphLibrary.Properties.Resources.Change;
			this.btnModify_SectorText.Location = new System.Drawing.Point(318, 137);
			this.btnModify_SectorText.Name = "btnModify_SectorText";
			this.btnModify_SectorText.Size = new System.Drawing.Size(30, 30);
			this.btnModify_SectorText.TabIndex = 34;
			this.btnModify_SectorText.UseVisualStyleBackColor = true;
			this.btnModify_SectorText.Click += new System.EventHandler(this.Click_btnModify_SectorText);
			// 
			// btnDelete
			// 
			this.btnDelete.Image = global::MoveGraphLibrary.Properties.Resources.DELETE;
			this.btnDelete.Location = new System.Drawing.Point(629, 30);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(30, 30);
			this.btnDelete.TabIndex = 0;
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.Click_btnDelete);
			// 
			// btnFont_SectorText
			// 
			this.btnFont_SectorText.Image = global::MoveGraphLibrary.Properties.Resources.Font;
			this.btnFont_SectorText.Location = new System.Drawing.Point(318, 66);
			this.btnFont_SectorText.Name = "btnFont_SectorText";
			this.btnFont_SectorText.Size = new System.Drawing.Size(30, 30);
			this.btnFont_SectorText.TabIndex = 34;
			this.btnFont_SectorText.Click += new System.EventHandler(this.Click_btnFont_SectorText);
			// 
			// buttonLogo
			// 
			this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
			this.buttonLogo.Location = new System.Drawing.Point(0, 367);
			this.buttonLogo.Name = "buttonLogo";
			this.buttonLogo.Size = new System.Drawing.Size(22, 22);
			this.buttonLogo.TabIndex = 78;
			this.buttonLogo.UseVisualStyleBackColor = true;
			this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
			// 
			// btnClr_SectorText
			// 
			this.btnClr_SectorText.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnClr_SectorText.Location = new System.Drawing.Point(318, 30);
			this.btnClr_SectorText.Name = "btnClr_SectorText";
			this.btnClr_SectorText.Size = new System.Drawing.Size(30, 30);
			this.btnClr_SectorText.TabIndex = 34;
			this.btnClr_SectorText.Click += new System.EventHandler(this.Click_btnClr_SectorText);
			// 
			// menuOnEmpty
			// 
			this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.miDefaultView,
            this.miFontPlusDefaultView});
			this.menuOnEmpty.Name = "menuOnEmpty";
			this.menuOnEmpty.ShowImageMargin = false;
			this.menuOnEmpty.Size = new System.Drawing.Size(209, 70);
			// 
			// miFont
			// 
			this.miFont.Name = "miFont";
			this.miFont.Size = new System.Drawing.Size(208, 22);
			this.miFont.Text = "Font...";
			this.miFont.Click += new System.EventHandler(this.Click_miFont);
			// 
			// miDefaultView
			// 
			this.miDefaultView.Name = "miDefaultView";
			this.miDefaultView.Size = new System.Drawing.Size(208, 22);
			this.miDefaultView.Text = "Default view";
			this.miDefaultView.Click += new System.EventHandler(this.Click_miFormDefaultView);
			// 
			// miFontPlusDefaultView
			// 
			this.miFontPlusDefaultView.Name = "miFontPlusDefaultView";
			this.miFontPlusDefaultView.Size = new System.Drawing.Size(208, 22);
			this.miFontPlusDefaultView.Text = "Font + default view...";
			this.miFontPlusDefaultView.Click += new System.EventHandler(this.Click_miFontPlusFormDefaultView);
			// 
			// btnFormatValues
			// 
			this.btnFormatValues.Location = new System.Drawing.Point(112, 202);
			this.btnFormatValues.MaximumSize = new System.Drawing.Size(200, 200);
			this.btnFormatValues.MinimumSize = new System.Drawing.Size(20, 20);
			this.btnFormatValues.Name = "btnFormatValues";
			this.btnFormatValues.Size = new System.Drawing.Size(120, 28);
			this.btnFormatValues.TabIndex = 84;
			this.btnFormatValues.Text = "Format values";
			this.btnFormatValues.UseVisualStyleBackColor = true;
			this.btnFormatValues.Click += new System.EventHandler(this.Click_btnFormatValues);
			// 
			// btnFormatPercents
			// 
			this.btnFormatPercents.Location = new System.Drawing.Point(246, 202);
			this.btnFormatPercents.MaximumSize = new System.Drawing.Size(200, 200);
			this.btnFormatPercents.MinimumSize = new System.Drawing.Size(20, 20);
			this.btnFormatPercents.Name = "btnFormatPercents";
			this.btnFormatPercents.Size = new System.Drawing.Size(100, 28);
			this.btnFormatPercents.TabIndex = 85;
			this.btnFormatPercents.Text = "Format %";
			this.btnFormatPercents.UseVisualStyleBackColor = true;
			this.btnFormatPercents.Click += new System.EventHandler(this.Click_btnFormatPercents);
			// 
			// menuOnGroup
			// 
			this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModifyGroup,
            this.miFixUnfixElements});
			this.menuOnGroup.Name = "menuOnGroup";
			this.menuOnGroup.ShowImageMargin = false;
			this.menuOnGroup.Size = new System.Drawing.Size(196, 48);
			this.menuOnGroup.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnGroup);
			// 
			// miModifyGroup
			// 
			this.miModifyGroup.Name = "miModifyGroup";
			this.miModifyGroup.Size = new System.Drawing.Size(195, 22);
			this.miModifyGroup.Text = "Modify group...";
			this.miModifyGroup.Click += new System.EventHandler(this.Click_miModifyGroup);
			// 
			// miFixUnfixElements
			// 
			this.miFixUnfixElements.Name = "miFixUnfixElements";
			this.miFixUnfixElements.Size = new System.Drawing.Size(195, 22);
			this.miFixUnfixElements.Text = "Fix / unfix elements";
			this.miFixUnfixElements.Click += new System.EventHandler(this.Click_miFixUnfixElements);
			// 
			// btnHelp
			// 
			this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnHelp.Location = new System.Drawing.Point(12, 12);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(30, 30);
			this.btnHelp.TabIndex = 149;
			this.btnHelp.Text = "?";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.Click_btnHelp);
			// 
			// Form_PieChartParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(733, 389);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnFormatPercents);
			this.Controls.Add(this.btnFormatValues);
			this.Controls.Add(this.checkEasyToReadAngle);
			this.Controls.Add(this.checkFixedAngles);
			this.Controls.Add(this.btnModify_SectorText);
			this.Controls.Add(this.btnClr_Comment);
			this.Controls.Add(this.buttonLogo);
			this.Controls.Add(this.btnClr_Border);
			this.Controls.Add(this.btnFont_Comment);
			this.Controls.Add(this.checkBorders);
			this.Controls.Add(this.btnFont_SectorText);
			this.Controls.Add(this.textNewComment);
			this.Controls.Add(this.textSector_New);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnModify_Comment);
			this.Controls.Add(this.listSectorTexts);
			this.Controls.Add(this.btnClr_SectorText);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.listComments);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_PieChartParams";
			this.ShowIcon = false;
			this.Text = "Form_PieChartParams";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.menuOnEmpty.ResumeLayout(false);
			this.menuOnGroup.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Event handlers

		/// <summary>Load event hanlder.</summary>
		private void OnLoad(Object sender, EventArgs e)
		{
			// restore last appearance
			RestoreFromRegistry();
			// if not restored, set minimal variant
			if (!bRestored)
				DefaultView();

			// source form is accepted only after the font has been assigned - initialize spaces
			bSourceDeclared = true;
			// Spaces are derived from the height of a measured three-digit string in the final
			// font, so every gap in the color group scales with that font.
			spaces = new Spaces(
				Auxi_Geometry.String_RoundMeasure(this, "154", fntSelected).Height);

			// size of samples
			sizeSample = Auxi_Geometry.String_RoundMeasure(this, "99%", fntSelected);

			// construct color samples
			CreateColorSamples();

			// get pie chart options values
			checkFixedAngles.Checked = piechart.FixedSectorTextsAngles;
			// Checking these boxes raises their CheckedChanged handlers, which write the same
			// values back into the chart and raise Changed.
			checkEasyToReadAngle.Checked = piechart.EasyToReadOnRotation;
			// Easy-to-read rotation applies only when angles are not fixed, so the option is
			// disabled while fixed angles are on.
			checkEasyToReadAngle.Enabled = !piechart.FixedSectorTextsAngles;
			checkBorders.Checked = piechart.ShowBorders;
			// The border color button is usable only while borders are shown;
			// CheckedChanged_checkBorders keeps the same rule later.
			btnClr_Border.Enabled = piechart.ShowBorders;

			// write sector comments in list box
			FillSectorCommentsList();
			// write comments in list box
			FillCommentsList();
			// show font and color of selected sector text in tooltip of sector text buttons
			toolTip1.SetToolTip(btnClr_SectorText, Auxi_Convert.ClrToStr(clrSelectedSectorText, ColorStr.IN_ROWS));
			// Sector text tooltips show the current selected font and color, which start as the
			// form's own until a sector is selected.
			toolTip1.SetToolTip(btnFont_SectorText, Auxi_Convert.FontInDetails(fontSelectedSector));
			// show values format in tooltip of the values format button
			toolTip1.SetToolTip(btnFormatValues /* values */ , piechart.ValuesFormat);
			// show values percents format in tooltip of the values percents format button
			toolTip1.SetToolTip(btnFormatPercents /* values */ , piechart.PercentsFormat);
			// show font and color of selected comment in tooltip of comment buttons
			toolTip1.SetToolTip(btnClr_Comment, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
			// Comment tooltips follow the same scheme as the sector tooltips, using fontComment
			// and clrComment.
			toolTip1.SetToolTip(btnFont_Comment, Auxi_Convert.FontInDetails(fontComment));
			// show color in tooltip of color button
			toolTip1.SetToolTip(btnClr_Border, Auxi_Convert.ClrToStr(piechart.BorderColor,
				ColorStr.IN_ROWS));
			// show Logo text in tooltip of logo button
			toolTip1.SetToolTip(buttonLogo, Auxi_Common.LogoText);

			// Registers this form on the chart while it is open; OnFormClosing clears the
			// reference. The form is then positioned near ptInit within three quarters of the
			// primary screen size.
			piechart.ParamsForm = this;

			// show form near the original sample
            Location = Auxi_Common.FormPosition(this, ptInit,
                (int)(SystemInformation.PrimaryMonitorSize.Width * 3 / 4), 
                (int)(SystemInformation.PrimaryMonitorSize.Height * 3 / 4), 0);

			// create mover on pie chart pattern
			RenewMover();
			// view the comment buttons in proper states
			CommentButtonsView();
			// check combinations of states to view controls in their proper states
			ViewByMoverStatus();
			// Both status checks can only disable the comments group, never enable it, so either
			// condition alone is enough to lock comment editing.
			ViewByImmutableParams();
			// from now RenewMover repaints the form
			bAfterInit = true;
		}
		/// <summary>
		/// Detaches from the chart first, then saves the current layout so the next opening can
		/// restore it.
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			piechart.ParamsForm = null;
			// remember geometry of controls
			SaveInfoToRegistry();
		}
		/// <summary>Construct the window's default variant.</summary>
		private void DefaultView()
		{
			// Null checks let this method run both at first load and later from the menu items,
			// which may already have set a font.
			if (fntSelected == null)
				fntSelected = this.Font;
			if (fontComment == null)
				fontComment = this.Font;
			// intervals
			Spaces s = new Spaces(this);
			// Width of the column reserved for color samples: frame padding on both sides plus one
			// sample's width; groupSectors starts to the right of it.
			int dist_between_groups = s.Left_inFrame + sizeSample.Width + s.Right_inFrame;
			// groups
			DefaultView_groupSectors();
			// The three groups are built before being positioned, since later placement reads
			// their FrameArea and RectAround.
			DefaultView_groupComments();
			DefaultView_groupBorders();
			// groups location
			groupSectors.Location = new PointF(
				s.FormSideSpace + dist_between_groups + s.Hor_betweenFrames,
				s.FormTopSpace);
			// groupComments sits to the right of groupSectors on the same top line; groupBorders
			// goes under groupComments, left-aligned with it.
			groupComments.Location = new PointF(
				groupSectors.FrameArea.Right + s.Hor_betweenFrames,
				s.FormTopSpace);
			// The info block below is placed under the lower of groupSectors and groupBorders, so
			// it never overlaps either column.
			groupBorders.Location = new PointF(groupComments.FrameArea.Left,
				groupComments.FrameArea.Bottom + s.Ver_betweenFrames);
			// place help button at top left corner
			btnHelp.Location = new Point(s.FormSideSpace, s.FormTopSpace);
			// solitary control
			scHelp = new SolitaryControl(btnHelp);
			// initialize information on call
			info = new InfoOnRequest(this, btnHelp, new Delegate_NoParams(RenewMover),
				new PointF(
				groupSectors.FrameArea.Left,
				Math.Max(groupSectors.FrameArea.Bottom, groupBorders.FrameArea.Bottom) + s.Ver_betweenFrames),
				txtInfo);
			// Client size is then fitted to the right edge of groupComments and the bottom of the
			// info block, plus form margins.
			info.BackColor = Color.Yellow;
			// initialize form client rectangle
			ClientSize = Size.Round( new SizeF(
				groupComments.RectAround.Right + s.FormSideSpace,
				info.RectAround.Bottom + s.FormBtmSpace) );
			// color group - group of color samples
			RectangleF rcColorGroup = RectangleF.FromLTRB(
				s.FormSideSpace,
				btnHelp.Bottom + s.Ver_betweenFrames,
				groupSectors.FrameArea.Left - s.Hor_betweenFrames,
				info.RectAround.Bottom - btnHelp.Height);
			// The color group fills the space left of groupSectors, from below the help button
			// down to the info bottom less one button height; its move/resize callback relocates
			// the samples.
			groupColors = new Group(this, rcColorGroup,
				new RectRange(rcColorGroup.Width, rcColorGroup.Width, 170, 700), null,
				new Delegate_NoParams(ColorsGroupMoveResize));
		}
		/// <summary>
		/// Lays out the sector-text controls in a fixed top-down order below listSectorTexts; every
		/// position depends on the one before, so the order of assignments matters.
		/// </summary>
		private void DefaultView_groupSectors()
		{
			Spaces s = new Spaces(this);
			// get controls
			Control[] ctrlGroup1 = { listSectorTexts, btnClr_SectorText, btnFont_SectorText };
			// The two arrays become DominantControl elements, so moving the list or text box
			// carries the buttons next to them.
			Control[] ctrlGroup2 = { textSector_New, btnModify_SectorText };
			// default size
			listSectorTexts.Size = size_default_listSectorTexts;
			textSector_New.Size = size_default_textSector_New;
			// arrange controls inside the group
			int xLeft = listSectorTexts.Left;
			// Column of buttons to the right of listSectorTexts, reused for the modify button
			// beside textSector_New.
			int xRight = listSectorTexts.Right + s.Hor_betweenFrames;
			// 1st rectangular group
			btnClr_SectorText.Location = new Point(xRight, listSectorTexts.Top);
			btnFont_SectorText.Location = new Point(xRight, btnClr_SectorText.Bottom + s.VerMin);
			// 2nd rectangular group
			textSector_New.Location = new Point(xLeft, listSectorTexts.Bottom + s.Ver_betweenFrames);
			btnModify_SectorText.Location = new Point(xRight, textSector_New.Top);
			// format for values
			btnFormatValues.Location = new Point(xLeft, textSector_New.Bottom + s.Ver_betweenFrames);
			// Percent format button sits on the same row as the values format button, one
			// horizontal gap to its right.
			btnFormatPercents.Location = new Point(btnFormatValues.Right + s.Hor_betweenFrames, btnFormatValues.Top);
			// angle controls
			checkFixedAngles.Location = new Point(xLeft, btnFormatValues.Bottom + s.Ver_betweenFrames);
			// Both check boxes get a text label on their east side through CommentedControlLTP,
			// drawn with the selected font.
			checkEasyToReadAngle.Location = new Point(xLeft, checkFixedAngles.Bottom + s.Ver_betweenFrames);
			// group container
			groupSectors = new ElasticGroup(this,
				new ElasticGroupElement[]
                           { 
                               new ElasticGroupElement(new DominantControl(ctrlGroup1)),
                               new ElasticGroupElement(new DominantControl(ctrlGroup2)),
                               new ElasticGroupElement(new SolitaryControl(btnFormatValues)),
                               new ElasticGroupElement(new SolitaryControl(btnFormatPercents)),
                               new ElasticGroupElement(new CommentedControlLTP(this, checkFixedAngles, Side.E,
                                    "Fix angles on rotation", fntSelected)),
                               new ElasticGroupElement(new CommentedControlLTP(this, checkEasyToReadAngle, Side.E,
                                    "\"Easy to read\" angle", fntSelected))}, "Sector texts");
			// Title font is set explicitly because the group constructor receives only the title
			// text.
			groupSectors.TitleFont = fntSelected;

		}
		/// <summary>
		/// Lays out the comments group: a column of three buttons beside listComments, then a text
		/// box with modify and add buttons below.
		/// </summary>
		private void DefaultView_groupComments()
		{
			Spaces s = new Spaces(this);
			// get controls
			Control[] ctrlGroup1 = { listComments, btnDelete, btnClr_Comment, btnFont_Comment };
			// Three-button column to the right of the list; gaps inside a column use VerMin, gaps
			// between blocks use Ver_betweenFrames.
			Control[] ctrlGroup2 = { textNewComment, btnModify_Comment, btnAdd };
			// default size
			listComments.Size = size_default_listComments;
            // arrange controls inside the group
			int xRight = listComments.Right + s.Hor_betweenFrames;
			// 1st rectangular group
			btnDelete.Location = new Point(xRight, listComments.Top);
			btnClr_Comment.Location = new Point(xRight, btnDelete.Bottom + s.VerMin);
			// List height is then set to span from the delete button top to the font button
			// bottom, e.g. three 30-pixel buttons with two VerMin gaps.
			btnFont_Comment.Location = new Point(xRight, btnClr_Comment.Bottom + s.VerMin);
			// decrease height of the list of comments to align its bottom border with 'btnFont_Comment'
			listComments.Height = btnFont_Comment.Bottom - btnDelete.Top;
			// 2nd rectangular group
			btnModify_Comment.Location = new Point(xRight, btnFont_Comment.Bottom + s.Ver_betweenFrames);
			// The text box is stretched to the list's width and to the vertical span of the modify
			// and add buttons beside it.
			btnAdd.Location = new Point(xRight, btnModify_Comment.Bottom + s.VerMin);
			textNewComment.Bounds = Rectangle.FromLTRB(
				listComments.Left, btnModify_Comment.Top, listComments.Right, btnAdd.Bottom);
			// create container
			groupComments = new ElasticGroup(this, new ElasticGroupElement[] 
			   { new ElasticGroupElement(new DominantControl(ctrlGroup1)),
  				 new ElasticGroupElement(new DominantControl(ctrlGroup2)) }, "Comments");
		}
		/// <summary>
		/// Builds the borders group from the labelled check box and the border color button.
		/// </summary>
		private void DefaultView_groupBorders()
		{
			// Button sits two HorMin gaps right of the label and is vertically centered on the
			// check box: with heights 17 and 30, its top is checkBorders.Top + 8 - 15, that is 7
			// pixels above the box.
			Spaces s = new Spaces(this);
			// get comments around controls
			CommentedControlLTP ccBorders = new CommentedControlLTP(this,
				checkBorders, Side.E, "Borders", fntSelected);
			// assign location
			btnClr_Border.Location = new Point(Convert.ToInt32(ccBorders.RectAround.Right) + 2 * s.HorMin,
				checkBorders.Top + checkBorders.Height / 2 - btnClr_Border.Height / 2);
			// create container
			groupBorders = new ElasticGroup(this, new ElasticGroupElement[]
				{ new ElasticGroupElement(ccBorders),
  				 new ElasticGroupElement(new SolitaryControl(btnClr_Border))});
		}

		/// <summary>Create group of color samples.</summary>
		private void CreateColorSamples()
		{
			// Needs groupColors and spaces to be set, so it can run only after OnLoad has restored
			// or built the layout and measured spaces.
			int iSectors = piechart.Sectors;
			// dependent measures
			Color extrnClr = System.Windows.Forms.ControlPaint.Dark(this.BackColor);
			RectangleF rcGroup = groupColors.RectAround;
			// Sample centers run from half a sample below the group's top padding to half a sample
			// above its bottom padding.
			float dy_top_min = rcGroup.Top + spaces.Top_inFrame + sizeSample.Height / 2;
			float dy_btm_max = rcGroup.Bottom - (spaces.Btm_inFrame + sizeSample.Height / 2);
			float dy = dy_btm_max - dy_top_min;
			float xGroupCenter = (rcGroup.Left + rcGroup.Right) / 2;
			// Percent values are read once; index i matches sector i, the same index used for
			// colors and sector comments.
			double[] percents = piechart.Percents;
			// create samples
			rcSamples.Clear();
			// Centers are spread evenly: with top 10, bottom 110 and 5 sectors, sample 2 lands at
			// 10 + 100*2/4 = 60. A single sector gives divisor 1, putting its sample at the top.
			for (int i = 0; i < iSectors; i++)
			{
                rcSamples.Add(new RectSample(new PointF(xGroupCenter,
						dy_top_min + dy * i / Math.Max(iSectors - 1, 1)),	// center
						sizeSample.Width, sizeSample.Height,	// width and height
						piechart.Colors[i],						// colors
						piechart.SectorComments[i].Color,
						extrnClr, true));
				// descriptive features
                rcSamples[i].Font = fntSelected;					// sample font
                // Sample text is the percentage rounded to a whole number, e.g. 12.6 becomes
                // "13%"; the sample text color mirrors the sector comment color.
                rcSamples[i].Text = Convert.ToInt32(percents[i]).ToString() + "%";	// sample text = % of value
			}
		}
		/// <summary>Group of colors are resized.</summary>
		private void ColorsGroupMoveResize()
		{
			// Called when groupColors is moved or resized; before OnLoad sets spaces there is
			// nothing to relocate.
			if (!bSourceDeclared)
				return;
			// get group dimensions
			Rectangle rcGroup = Rectangle.Round(groupColors.RectAround);
			int dy_top_min = rcGroup.Top + spaces.Top_inFrame + sizeSample.Height / 2;
			int dy_btm_max = rcGroup.Bottom - (spaces.Btm_inFrame + sizeSample.Height / 2);
			// Same spacing as CreateColorSamples but in integer arithmetic, so dy * i / (n - 1) is
			// truncated; e.g. dy 100, n 4, i 1 gives 33.
			int dy = dy_btm_max - dy_top_min;
			int xGroupCenter = (rcGroup.Left + rcGroup.Right) / 2;
			// relocate samples
            int iSectors = piechart.Sectors;
			// Only centers change here; sample sizes, colors and texts stay as CreateColorSamples
			// set them.
			for (int i = 0; i < iSectors; i++)
			{
				// change location
                rcSamples[i].Center = new PointF(
					xGroupCenter,			// center
					dy_top_min + dy * i / Math.Max(iSectors - 1, 1));
			}
			// invalidate the group area
			this.Invalidate(rcGroup);
		}

		/// <summary>Renew all the information from the pie chart.</summary>
		public void RefreshInformation()
		{
			// Re-reads every chart setting into the controls, then rebuilds the mover so samples
			// reflect the chart's current colors and percents.
			FillSectorCommentsList();
			btnModify_SectorText.Enabled = listSectorTexts.SelectedIndices.Count > 0;
			checkFixedAngles.Checked = piechart.FixedSectorTextsAngles;
			checkEasyToReadAngle.Checked = piechart.EasyToReadOnRotation;
			FillCommentsList();
			CommentButtonsView();
			checkBorders.Checked = piechart.ShowBorders;
			btnClr_Border.Enabled = piechart.ShowBorders;
			// Status checks run after CommentButtonsView, which may have enabled comment buttons
			// that must stay disabled.
			ViewByMoverStatus();
			ViewByImmutableParams();
			RenewMover();
		}
		/// <summary>
		/// Without a parent renew delegate, comment changes could not be propagated to the parent's
		/// mover, so comment editing is switched off.
		/// </summary>
		private void ViewByMoverStatus()
		{
			// without parent mover comments can't be changed
			if (RenewParentMover == null)
				DisableGroupComments();
		}
		private void ViewByImmutableParams()
		{
			// Bit test on the chart's immutable flags; any set Comments bit locks the comments
			// group.
			if ((piechart.ImmutableParams & Immutable.Comments) != 0)
				DisableGroupComments();
		}
		/// <summary>
		/// Disables every control of ctrlsCommentGroup, including the list and the add button.
		/// </summary>
		private void DisableGroupComments()
		{
			foreach (Control ctrl in ctrlsCommentGroup)
			{
				ctrl.Enabled = false;
			}
		}
		/// <summary>
		/// Lets the parent rebuild its own mover after comment visibility, fonts or the set of
		/// comments change; skipped when no delegate was given.
		/// </summary>
		private void MoverRenewAttempt()
		{
			if (RenewParentMover != null)
				RenewParentMover();
		}
		/// <summary>
		/// Samples are rebuilt from the chart first, then each movable object is registered again;
		/// samples are added ahead of groupColors, and scHelp is inserted at position 0.
		/// </summary>
		private void RenewMover()
		{
			CreateColorSamples();
			mover.Clear();
			foreach (RectSample sample in rcSamples)
			{
				mover.Add(sample);
			}
			mover.Add(groupColors);
			info.IntoMover(mover, 0);
			groupSectors.IntoMover(mover, 0);
			groupComments.IntoMover(mover, 0);
			groupBorders.IntoMover(mover, 0);
			mover.Insert(0, scHelp);
			// During OnLoad the first paint follows anyway, so invalidation is left until
			// initialization has finished.
			if (bAfterInit)
				this.Invalidate();
		}
		/// <summary>Renew information and redraw the form.</summary>
		public void RefreshView()
		{
			// Invalidates after RefreshInformation, which repaints only when RenewMover runs after
			// initialization.
			RefreshInformation();
			this.Invalidate();
		}
		/// <summary>Renew the controls of one part of the form.</summary>
		public void RefreshViewPart(ViewPart part)
		{
			// Refreshes just the check boxes of one part; parts other than Angles and Border are
			// ignored.
			switch (part)
			{
				case ViewPart.Angles:
					checkFixedAngles.Checked = piechart.FixedSectorTextsAngles;
					checkEasyToReadAngle.Checked = piechart.EasyToReadOnRotation;
					break;
				case ViewPart.Border:
					checkBorders.Checked = piechart.ShowBorders;
					btnClr_Border.Enabled = piechart.ShowBorders;
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Each row shows the sector text on one line plus its percent in the chart's percent
		/// format; with format "F1", text "North\r\nzone" at 12.5 reads "North zone (12.5%)". Row
		/// check state mirrors comment visibility.
		/// </summary>
		private void FillSectorCommentsList()
		{
			double[] percents = piechart.Percents;
			listSectorTexts.Items.Clear();
			for (int i = 0; i < piechart.SectorComments.Count; i++)
			{
				CommentToCircleSector cmnt = piechart.SectorComments[i];
				ListViewItem item = new ListViewItem(new string[] {
					cmnt.PureText.Replace("\r\n", " ") + " (" + percents[i].ToString(piechart.PercentsFormat) + "%)" });
				item.Checked = cmnt.Visible;
				listSectorTexts.Items.Add(item);
			}
		}
		/// <summary>
		/// One row per chart comment in chart order, so list index and comment index coincide for
		/// the handlers below.
		/// </summary>
		private void FillCommentsList()
		{
			listComments.Items.Clear();
			foreach (CommentToCircle cmnt in piechart.Comments)
			{
				ListViewItem item = new ListViewItem(new string[] { cmnt.Text.Replace("\r\n", " ") });
				item.Checked = cmnt.Visible;
				listComments.Items.Add(item);
			}
		}
		/// <summary>
		/// Modify, delete, color and font buttons act on the selected comment and are enabled only
		/// when one is selected.
		/// </summary>
		private void CommentButtonsView()
		{
			bool bSelected = listComments.Items.Count > 0 && listComments.SelectedIndices.Count > 0;
			btnModify_Comment.Enabled = bSelected;
			btnDelete.Enabled = bSelected;
			btnClr_Comment.Enabled = bSelected;
			btnFont_Comment.Enabled = bSelected;
		}
		/// <summary>
		/// Changes the font used by group titles, labels and spacing, then raises Changed.
		/// </summary>
		private void Click_miFont(object sender, EventArgs e)
		{
			FontDialog dlg = new FontDialog();
			dlg.Font = fntSelected;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				fntSelected = dlg.Font;
				ChangeFont(fntSelected);
				UpdateSourceForm();
				this.Invalidate();
			}
		}
		/// <summary>
		/// Spacing and sample size are recomputed from the new font before the group fonts are set.
		/// </summary>
		private void ChangeFont(Font fnt)
		{
			spaces = new Spaces(Auxi_Geometry.String_RoundMeasure(this, "154", fnt).Height);
			sizeSample = Auxi_Geometry.String_RoundMeasure(this, "99%", fnt);
			groupSectors.Font = fnt;
			groupComments.Font = fnt;
			groupBorders.Font = fnt;
		}
		/// <summary>
		/// Resets to the form font, original control sizes and the default arrangement, then
		/// rebuilds the mover for the new objects.
		/// </summary>
		private void Click_miFormDefaultView(object sender, EventArgs e)
		{
			fntSelected = this.Font;
			ChangeFont(fntSelected);
			ControlsDefaultSizes();
			DefaultView();
			RenewMover();
		}
		private void ControlsDefaultSizes()
		{
			listSectorTexts.Size = size_default_listSectorTexts;
			textSector_New.Size = size_default_textSector_New;
			listComments.Size = size_default_listComments;
			textNewComment.Size = size_default_textNewComment;
			btnFormatValues.Size = size_default_btnFormatValues;
			btnFormatPercents.Size = size_default_btnFormatPercents;
		}
		/// <summary>
		/// Same as the default view item, but with a font chosen in a dialog; nothing changes if
		/// the dialog is cancelled.
		/// </summary>
		private void Click_miFontPlusFormDefaultView(object sender, EventArgs e)
		{
			FontDialog dlg = new FontDialog();
			dlg.Font = fntSelected;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				fntSelected = dlg.Font;
				ChangeFont(fntSelected);
				ControlsDefaultSizes();
				UpdateSourceForm();
				DefaultView();
				RenewMover();
			}
		}
		/// <summary>
		/// ItemCheck arrives before the check state changes, so e.NewValue holds the state about to
		/// be set and is copied into the comment's visibility.
		/// </summary>
		private void ItemCheck_listSectorComments(object sender, ItemCheckEventArgs e)
		{
			if (bAfterInit)
			{
				piechart.SectorComments[e.Index].Visible = e.NewValue == CheckState.Checked;
				MoverRenewAttempt();
				UpdateSourceForm();
			}
		}
		/// <summary>
		/// Selecting a sector loads its font, color and text into the editing controls and
		/// tooltips; the modify button follows the selection.
		/// </summary>
		private void SelectedIndexChanged_listSectorComments(object sender, EventArgs e)
		{
			ListView list = sender as ListView;
			if (list.SelectedIndices.Count > 0)
			{
				int iSector = list.SelectedIndices[0];
				CommentToCircleSector cmnt = piechart.SectorComments[iSector];
				fontSelectedSector = cmnt.Font;
				clrSelectedSectorText = cmnt.Color;
				textSector_New.Text = cmnt.PureText;
				toolTip1.SetToolTip(btnClr_SectorText, Auxi_Convert.ClrToStr(clrSelectedSectorText, ColorStr.IN_ROWS));
				toolTip1.SetToolTip(btnFont_SectorText, Auxi_Convert.FontInDetails(fontSelectedSector));
			}
			btnModify_SectorText.Enabled = listSectorTexts.SelectedIndices.Count > 0;
		}
		/// <summary>
		/// Keeps the single column as wide as the list minus a vertical scroll bar and 4 pixels, so
		/// rows fit without horizontal scrolling.
		/// </summary>
		private void ClientSizeChanged_listSectorComments(object sender, EventArgs e)
		{
			listSectorTexts.Columns[0].Width = listSectorTexts.Width - (SystemInformation.VerticalScrollBarWidth + 4);
		}
		/// <summary>Select the text of the sector in the list.</summary>
		public void SelectSector(int iSector)
		{
			if (0 <= iSector && iSector < piechart.Sectors)
			{
				listSectorTexts.Items[iSector].Selected = true;
				listSectorTexts.Items[iSector].EnsureVisible();
			}
		}
		/// <summary>Select the comment in the list.</summary>
		public void SelectComment(int iCmnt)
		{
			if (0 <= iCmnt && iCmnt < piechart.Comments.Count)
			{
				listComments.Items[iCmnt].Selected = true;
				listComments.Items[iCmnt].EnsureVisible();
			}
		}
		/// <summary>
		/// Trailing whitespace is dropped; text that is empty after trimming is rejected with a
		/// message.
		/// </summary>
		private void Click_btnModify_SectorText(object sender, EventArgs e)
		{
			if (listSectorTexts.SelectedIndices.Count > 0)
			{
				int iSector = listSectorTexts.SelectedIndices[0];
				string strText = textSector_New.Text.TrimEnd();
				if (!string.IsNullOrEmpty(strText))
				{
					piechart.SectorComments[iSector].PureText = strText;
					FillSectorCommentsList();
					UpdateSourceForm();
				}
				else
				{
					MessageBox.Show("Comment with empty string is not allowed", "Modify sector comment",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				MessageBox.Show("Comment to modify is not selected", "Modify sector comment",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		/// <summary>
		/// The chosen color is kept even without a selection, for the tooltip and later use; with a
		/// selection it goes to both the sector comment and its sample text.
		/// </summary>
		private void Click_btnClr_SectorText(object sender, EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = clrSelectedSectorText;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				clrSelectedSectorText = dlg.Color;
				toolTip1.SetToolTip(btnClr_SectorText, Auxi_Convert.ClrToStr(clrSelectedSectorText, ColorStr.IN_ROWS));
				if (listSectorTexts.SelectedIndices.Count > 0)
				{
					int iSector = listSectorTexts.SelectedIndices[0];
					piechart.SectorComments[iSector].Color = clrSelectedSectorText;
					rcSamples[iSector].TextColor = clrSelectedSectorText;
					this.Invalidate(Rectangle.Round(rcSamples[iSector].RectAround));
					// Changed is raised only for a visible comment, since a hidden comment's color
					// does not show in the chart.
					if (piechart.SectorComments[iSector].Visible)
						UpdateSourceForm();
				}
			}
		}
		/// <summary>
		/// A font change can alter the comment's size, so the parent mover is renewed before
		/// notifying.
		/// </summary>
		private void Click_btnFont_SectorText(object sender, EventArgs e)
		{
			FontDialog dlg = new FontDialog();
			dlg.Font = fontSelectedSector;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				fontSelectedSector = dlg.Font;
				toolTip1.SetToolTip(btnFont_SectorText, Auxi_Convert.FontInDetails(fontSelectedSector));
				if (listSectorTexts.SelectedIndices.Count > 0)
				{
					int iSector = listSectorTexts.SelectedIndices[0];
					piechart.SectorComments[iSector].Font = fontSelectedSector;
					MoverRenewAttempt();
					if (piechart.SectorComments[iSector].Visible)
						UpdateSourceForm();
				}
			}
		}
		/// <summary>
		/// Same as the sector list handler, applied to free comments.
		/// </summary>
		private void ItemCheck_listComments(object sender, ItemCheckEventArgs e)
		{
			if (bAfterInit)
			{
				piechart.Comments[e.Index].Visible = e.NewValue == CheckState.Checked;
				MoverRenewAttempt();
				UpdateSourceForm();
			}
		}
		/// <summary>
		/// Loads the selected comment's font, color and full text into the editing controls, then
		/// updates the comment buttons.
		/// </summary>
		private void SelectedIndexChanged_listComments(object sender, EventArgs e)
		{
			ListView list = sender as ListView;
			if (list.SelectedIndices.Count > 0)
			{
				int iCmnt = list.SelectedIndices[0];
				CommentToCircle cmnt = piechart.Comments[iCmnt];
				fontComment = cmnt.Font;
				clrComment = cmnt.Color;
				textNewComment.Text = cmnt.Text;
				toolTip1.SetToolTip(btnFont_Comment, Auxi_Convert.FontInDetails(fontComment));
				toolTip1.SetToolTip(btnClr_Comment, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
			}
			CommentButtonsView();
		}
		/// <summary>
		/// Same column sizing rule as for the sector list.
		/// </summary>
		private void ClientSizeChanged_listComments(object sender, EventArgs e)
		{
			listComments.Columns[0].Width = listComments.Width - (SystemInformation.VerticalScrollBarWidth + 4);
		}
		/// <summary>
		/// After removal the parent mover is renewed and the list refilled, so list indices again
		/// match chart indices.
		/// </summary>
		private void Click_btnDelete(object sender, EventArgs ea)
		{
			if (listComments.SelectedIndices.Count > 0)
			{
				int iCmnt = listComments.SelectedIndices[0];
				piechart.RemoveComment(iCmnt);
				MoverRenewAttempt();
				UpdateSourceForm();
				FillCommentsList();
			}
			else
			{
				MessageBox.Show("Comment to delete is not selected", "Delete comment",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		/// <summary>
		/// A new comment uses the chart's center and radius together with the current comment font
		/// and color; empty text after trimming is rejected.
		/// </summary>
		private void Click_btnAddComment(object sender, EventArgs ea)
		{
			string strText = textNewComment.Text.TrimEnd();
			if (string.IsNullOrEmpty(strText))
			{
				MessageBox.Show("Text of the new comment is not ready", "Add comment",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			CommentToCircle cmnt = new CommentToCircle(piechart.ParentForm, piechart.Center, piechart.Radius,
				-90.0, 20.0, strText, fontComment, 0.0, clrComment);
			piechart.AddComment(cmnt);
			MoverRenewAttempt();
			UpdateSourceForm();
			FillCommentsList();
		}
		/// <summary>
		/// Leading and trailing whitespace is trimmed; DefineCover is called after the text changes
		/// and before Changed is raised.
		/// </summary>
		private void Click_btnModify_Comment(object sender, EventArgs ea)
		{
			if (listComments.SelectedIndices.Count > 0)
			{
				int iCmnt = listComments.SelectedIndices[0];
				string strText = textNewComment.Text.Trim();
				if (!string.IsNullOrEmpty(strText))
				{
					piechart.Comments[iCmnt].Text = strText;
					piechart.Comments[iCmnt].DefineCover();
					UpdateSourceForm();
					FillCommentsList();
				}
				else
				{
					MessageBox.Show("Comment with empty string is not allowed", "Modify comment",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				MessageBox.Show("Comment to modify is not selected", "Modify comment",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		/// <summary>
		/// Like the sector color button: the color is kept for later use, and the chart is notified
		/// only for a visible selected comment.
		/// </summary>
		private void Click_btnClr_Comment(object sender, EventArgs ea)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = clrComment;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				clrComment = dlg.Color;
				toolTip1.SetToolTip(btnClr_Comment, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
				if (listComments.SelectedIndices.Count > 0)
				{
					int iCmnt = listComments.SelectedIndices[0];
					piechart.Comments[iCmnt].Color = clrComment;
					if (piechart.Comments[iCmnt].Visible)
						UpdateSourceForm();
				}
			}
		}
		private void Click_btnFont_Comment(object sender, EventArgs e)
		{
			FontDialog dlg = new FontDialog();
			dlg.Font = fontComment;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				fontComment = dlg.Font;
				toolTip1.SetToolTip(btnFont_Comment, Auxi_Convert.FontInDetails(fontComment));
				if (listComments.SelectedIndices.Count > 0)
				{
					int iCmnt = listComments.SelectedIndices[0];
					piechart.Comments[iCmnt].Font = fontComment;
					MoverRenewAttempt();
					if (piechart.Comments[iCmnt].Visible)
						UpdateSourceForm();
				}
			}
		}
		/// <summary>
		/// Border color is editable only while borders are shown.
		/// </summary>
		private void CheckedChanged_checkBorders(object sender, EventArgs e)
		{
			piechart.ShowBorders = ((CheckBox)sender).Checked;
			btnClr_Border.Enabled = piechart.ShowBorders;
			UpdateSourceForm();
		}
		private void Click_btnClr_Border(object sender, EventArgs ea)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = piechart.BorderColor;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				piechart.BorderColor = dlg.Color;
				toolTip1.SetToolTip(btnClr_Border, Auxi_Convert.ClrToStr(piechart.BorderColor, ColorStr.IN_ROWS));
				UpdateSourceForm();
			}
		}
		/// <summary>
		/// Draw order puts the color group under its samples, then the info block and the three
		/// elastic groups.
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			groupColors.Draw(grfx);
			foreach (RectSample sample in rcSamples)
			{
				sample.Draw(grfx);
			}
			info.Draw(grfx);
			groupSectors.Draw(grfx);
			groupComments.Draw(grfx);
			groupBorders.Draw(grfx);
		}
		/// <summary>
		/// Dragging a color sample clips the cursor to the color group's screen area. The menu is
		/// cleared so that assigning one on mouse up raises ContextMenuStripChanged again, even for
		/// the same menu.
		/// </summary>
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			ptMouse_Down = e.Location;
			if (mover.Catch(e.Location, e.Button) && e.Button == MouseButtons.Left &&
				mover.CaughtSource is RectSample)
			{
				// samples can be moved only inside their group
				Cursor.Clip = RectangleToScreen(Rectangle.Round(groupColors.RectAround));
			}
			ContextMenuStrip = null;
		}
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			ptMouse_Up = e.Location;
			// Mouse travel between press and release; a right button release counts as a click
			// only within 3 pixels.
			double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
			Cursor.Clip = Rectangle.Empty;
			if (e.Button == MouseButtons.Left)
			{
				if (mover.Release())
				{
					GraphicalObject grobj = mover.ReleasedSource;
					long id = grobj.ID;
					if (grobj is RectSample)
					{
						// find the released sample
						int iFrom = rcSamples.Count - 1;
						for ( ; iFrom >= 0; iFrom--)
						{
							if (id == rcSamples[iFrom].ID)
								break;
						}
						// find its new place among other samples
						int iTo = 0;
						for ( ; iTo < iFrom; iTo++)
						{
							if (rcSamples[iFrom].Y <= rcSamples[iTo].Y)
								break;
						}
						if (iTo == iFrom)
						{
							for (iTo = rcSamples.Count - 1; iTo > iFrom; iTo--)
							{
								if (rcSamples[iFrom].Y > rcSamples[iTo].Y)
									break;
							}
						}
						if (iFrom != iTo)
						{
							// Chart colors are reordered only when the position really changed;
							// RenewMover then rebuilds all samples in even spacing.
							piechart.MoveSectorColors(iFrom, iTo);
							UpdateSourceForm();
						}
						RenewMover();
					}
					else if (grobj is Group)
					{
						RenewMover();
					}
					else if (grobj is DominantControl)
					{
						(grobj as DominantControl).CheckSubordinates();
						// After a dominant or subordinate control is released, groupComments is
						// updated, whichever group the control belongs to.
						groupComments.Update();
					}
					else if (grobj is SubordinateControl)
					{
						(grobj as SubordinateControl).CheckLocation();
						groupComments.Update();
					}
				}
			}
			else if (e.Button == MouseButtons.Right && dist <= 3)
			{
				// A right click on an elastic group opens the group menu for it; a click on any
				// other movable object shows no menu, and a click on empty space shows
				// menuOnEmpty.
				if (mover.Release())
				{
					GraphicalObject grobj = mover.ReleasedSource;
					if (grobj is ElasticGroup)
					{
						groupPressed = grobj as ElasticGroup;
						ContextMenuStrip = menuOnGroup;
					}
				}
				else
				{
					ContextMenuStrip = menuOnEmpty;
				}
			}
		}
		/// <summary>
		/// Raises Changed so listeners can redraw the chart after any edit made here.
		/// </summary>
		private void UpdateSourceForm()
		{
			if (Changed != null)
				Changed(this, new EventArgs());
		}
		/// <summary>
		/// Moving a real control forces pending paint work to run before the form is invalidated
		/// again.
		/// </summary>
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (mover.Move(e.Location))
			{
				GraphicalObject grobj = mover.CaughtSource;
				if (grobj is SolitaryControl || grobj is ElasticGroup ||
					grobj is DominantControl || grobj is SubordinateControl)
				{
					Update();
				}
				Invalidate();
			}
		}
		/// <summary>
		/// A double click on a group or the info block opens its tuning dialog; on a color sample
		/// it opens a color dialog for that sector.
		/// </summary>
		private void OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
			Cursor.Clip = Rectangle.Empty;
			if (e.Button == MouseButtons.Left)
			{
				if (mover.Release())
				{
					Point ptScreen = PointToScreen(e.Location);
					GraphicalObject grobj = mover.ReleasedSource;
					if (grobj is ElasticGroup)
					{
						groupPressed = grobj as ElasticGroup;
						groupPressed.ParametersDialog(this, new EventHandler(ParamsChanged), ptScreen, false);
						return;
					}
					if (grobj is InfoOnRequest)
					{
						info.ParametersDialog(this, new Delegate_NoParams(RenewMover), new EventHandler(ParamsChanged), ptScreen);
						return;
					}
					for (int i = 0; i < rcSamples.Count; i++)
					{
						if (rcSamples[i].Inside(e.Location))
						{
							ColorDialog dlg = new ColorDialog();
							dlg.Color = piechart.Colors[i];
							if (dlg.ShowDialog() == DialogResult.OK)
							{
								// RenewMover rebuilds the samples, so the changed color shows in
								// its sample.
								piechart.ChangeColor(i, dlg.Color);
								UpdateSourceForm();
								RenewMover();
							}
							return;
						}
					}
				}
			}
			else
			{
				ContextMenuStrip = null;
			}
		}
		/// <summary>
		/// Shows whichever menu was just assigned, at the point where the mouse button was
		/// released.
		/// </summary>
		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			if (ContextMenuStrip != null)
				ContextMenuStrip.Show(PointToScreen(ptMouse_Up));
		}
		private void ParamsChanged(object sender, EventArgs ea)
		{
			Invalidate();
		}
		/// <summary>
		/// Shows the info block and disables the help button until the block is hidden again; the
		/// mover is rebuilt to include the block.
		/// </summary>
		private void Click_btnHelp(object sender, EventArgs e)
		{
			info.Visible = true;
			btnHelp.Enabled = false;
			RenewMover();
		}
		/// <summary>
		/// A negative selected index leaves the format unchanged; otherwise the format string is
		/// taken from the shared list by index.
		/// </summary>
		private void Click_btnFormatValues(object sender, EventArgs e)
		{
			Form_NumbersFormat form = new Form_NumbersFormat(piechart.ValuesFormat);
			form.ShowDialog();
			if (form.SelectedIndex >= 0)
			{
				piechart.ValuesFormat = Auxi_Convert.valueformats[form.SelectedIndex];
				toolTip1.SetToolTip(btnFormatValues, piechart.ValuesFormat);
				FillSectorCommentsList();
				UpdateSourceForm();
			}
		}
		private void Click_btnFormatPercents(object sender, EventArgs e)
		{
			Form_NumbersFormat form = new Form_NumbersFormat(piechart.PercentsFormat);
			form.ShowDialog();
			if (form.SelectedIndex >= 0)
			{
				piechart.PercentsFormat = Auxi_Convert.valueformats[form.SelectedIndex];
				toolTip1.SetToolTip(btnFormatPercents, piechart.PercentsFormat);
				FillSectorCommentsList();
				UpdateSourceForm();
			}
		}
		/// <summary>
		/// Fixing angles disables the easy-to-read option, which only matters for unfixed angles.
		/// </summary>
		private void CheckedChanged_checkFixedAngle(object sender, EventArgs e)
		{
			piechart.FixedSectorTextsAngles = ((CheckBox)sender).Checked;
			checkEasyToReadAngle.Enabled = !piechart.FixedSectorTextsAngles;
			UpdateSourceForm();
		}
		private void CheckedChanged_checkEasyToReadAngle(object sender, EventArgs e)
		{
			piechart.EasyToReadOnRotation = ((CheckBox)sender).Checked;
			UpdateSourceForm();
		}
		/// <summary>
		/// Menu text reflects the first element of the pressed group and is used as the state of
		/// the whole group.
		/// </summary>
		private void Opening_menuOnGroup(object sender, CancelEventArgs e)
		{
			menuOnGroup.Items["miFixUnfixElements"].Text =
				groupPressed.Elements[0].TransparentForMover ? "Unfix elements" : "Fix elements";
		}
		private void Click_miModifyGroup(object sender, EventArgs e)
		{
			groupPressed.ParametersDialog(this, new EventHandler(GroupParametersChanged), PointToScreen(ptMouse_Up));
		}
		private void GroupParametersChanged(object sender, EventArgs ea)
		{
			groupPressed.Update();
			Invalidate();
		}
		private void Click_miFixUnfixElements(object sender, EventArgs e)
		{
			// All elements of the group take the opposite of the first element's state, making
			// them movable or fixed together; the mover is then rebuilt.
			groupPressed.ElementsTransparencyForMover = !groupPressed.Elements[0].TransparentForMover;
			RenewMover();
		}
		private void Click_logo(object sender, EventArgs e)
		{
			Form_AboutLibrary form = new Form_AboutLibrary(PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
			form.ShowDialog();
		}
		#endregion

		#region Registry
		/// <summary>
		/// Saves the eleven layout entries, then each movable part under its own name; registry
		/// errors are ignored, so closing the form never fails here.
		/// </summary>
		private void SaveInfoToRegistry()
		{
			string strkey = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;
			RegistryKey regkey = null;
			try
			{
				regkey = Registry.CurrentUser.CreateSubKey(strkey);
				if (regkey != null)
				{
					// Entry order: version, client width and height, info visibility, font name,
					// size and style, then color group left, top, width and height.
					string[] strSizes = {
						m_version.ToString(),
						ClientSize.Width.ToString(),
						ClientSize.Height.ToString(),
						info.Visible.ToString(),
						fntSelected.Name,
						fntSelected.SizeInPoints.ToString(),
						((int)fntSelected.Style).ToString(),
						groupColors.Left.ToString(),
						groupColors.Top.ToString(),
						groupColors.Width.ToString(),
						groupColors.Height.ToString() };
					regkey.SetValue(nameSizes, strSizes, RegistryValueKind.MultiString);
					scHelp.IntoRegistry(regkey, "scHelp");
					info.IntoRegistry(regkey, "Info");
					groupSectors.IntoRegistry(regkey, "groupSectors");
					groupComments.IntoRegistry(regkey, "groupComments");
					groupBorders.IntoRegistry(regkey, "groupBorders");
				}
			}
			catch
			{
			}
			finally
			{
				if (regkey != null)
					regkey.Close();
			}
		}
		private void RestoreFromRegistry()
		{
			string strkey = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;
			RegistryKey regkey = null;
			try
			{
				regkey = Registry.CurrentUser.OpenSubKey(strkey);
				if (regkey != null)
				{
					string[] strSizes = (string[]) regkey.GetValue(nameSizes);
					// Saved data is used only with exactly eleven entries and version 701;
					// otherwise nothing is restored and OnLoad falls back to DefaultView.
					if (strSizes != null && strSizes.Length == 11 && Convert.ToInt32(strSizes[0]) == 701)
					{
						ClientSize = Auxi_Convert.ToSize(strSizes, 1);
						scHelp = SolitaryControl.FromRegistry(regkey, "scHelp", btnHelp);
						info = InfoOnRequest.FromRegistry(this, regkey, "Info", Convert.ToBoolean(strSizes[3]),
							btnHelp, new Delegate_NoParams(RenewMover));
						// Any part that cannot be read ends the restore early with bRestored still
						// false, so OnLoad builds the default layout.
						if (scHelp == null || info == null)
							return;
						// Font entries start at index 4 and color group entries at index 7,
						// matching the order written by SaveInfoToRegistry; an unreadable font
						// keeps the current one.
						fntSelected = Auxi_Convert.ToFont(strSizes, 4) ?? fntSelected;
						RectangleF rcColorGroup = Auxi_Convert.ToRectangleF(strSizes, 7);
						groupColors = new Group(this, rcColorGroup,
							new RectRange(rcColorGroup.Width, rcColorGroup.Width, 170, 700), null,
							new Delegate_NoParams(ColorsGroupMoveResize));
						groupSectors = ElasticGroup.FromRegistry(this, regkey, "groupSectors", ctrlsSectorGroup);
						groupComments = ElasticGroup.FromRegistry(this, regkey, "groupComments", ctrlsCommentGroup);
						groupBorders = ElasticGroup.FromRegistry(this, regkey, "groupBorders", ctrlsBorderGroup);
						if (groupColors == null || groupSectors == null || groupComments == null || groupBorders == null)
							return;
						bRestored = true;
					}
					regkey.Close();
				}
			}
			catch
			{
			}
			finally
			{
				if (regkey != null)
					regkey.Close();
			}
		}
		#endregion
   	}
}

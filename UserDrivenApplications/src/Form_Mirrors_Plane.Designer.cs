namespace UserDrivenApplications {
  partial class Form_Mirrors_Plane {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.menuMain = new System.Windows.Forms.MenuStrip();
      this.miView = new System.Windows.Forms.ToolStripMenuItem();
      this.miRestoreFromFile_View = new System.Windows.Forms.ToolStripMenuItem();
      this.miSaveInFile_View = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
      this.miSelect_View = new System.Windows.Forms.ToolStripMenuItem();
      this.miSaveAs_View = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
      this.miClear_View = new System.Windows.Forms.ToolStripMenuItem();
      this.miDelete_ViewName = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnMirror = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_Mirror = new System.Windows.Forms.ToolStripMenuItem();
      this.miVisualParamsAsSample = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.miSetAngle_Mirror = new System.Windows.Forms.ToolStripMenuItem();
      this.miHor_Mirror = new System.Windows.Forms.ToolStripMenuItem();
      this.miVer_Mirror = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.miDelete_Mirror = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnFlashlight = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miSetPosition_Flashlight = new System.Windows.Forms.ToolStripMenuItem();
      this.miSetAngle_Flashlight = new System.Windows.Forms.ToolStripMenuItem();
      this.miHor_Flashlight = new System.Windows.Forms.ToolStripMenuItem();
      this.miVer_Flashlight = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnListBox = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miFont_ListBox = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnListView = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_ListView = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
      this.miDefaultView_ListView = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
      this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
      this.miHorizontal_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnCircle = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miColor_Circle = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_Group = new System.Windows.Forms.ToolStripMenuItem();
      this.miFrameByElements = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
      this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miAddMirror = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.miRotatableMirrors = new System.Windows.Forms.ToolStripMenuItem();
      this.miShowNames = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.miRayWidth = new System.Windows.Forms.ToolStripMenuItem();
      this.miRayWidth_1 = new System.Windows.Forms.ToolStripMenuItem();
      this.miRayWidth_2 = new System.Windows.Forms.ToolStripMenuItem();
      this.miRayColor = new System.Windows.Forms.ToolStripMenuItem();
      this.miShowArrows = new System.Windows.Forms.ToolStripMenuItem();
      this.miMarkSelectedPoint = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.miFont = new System.Windows.Forms.ToolStripMenuItem();
      this.miShowGrid = new System.Windows.Forms.ToolStripMenuItem();
      this.miGridPen = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.miReverseRoute = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
      this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMain.SuspendLayout();
      this.menuOnMirror.SuspendLayout();
      this.menuOnFlashlight.SuspendLayout();
      this.menuOnListBox.SuspendLayout();
      this.menuOnListView.SuspendLayout();
      this.menuOnComment.SuspendLayout();
      this.menuOnCircle.SuspendLayout();
      this.menuOnGroup.SuspendLayout();
      this.menuOnEmpty.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuMain
      // 
      this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miView});
      this.menuMain.Location = new System.Drawing.Point(0, 0);
      this.menuMain.Name = "menuMain";
      this.menuMain.Size = new System.Drawing.Size(918, 26);
      this.menuMain.TabIndex = 90;
      this.menuMain.Text = "menuStrip1";
      // 
      // miView
      // 
      this.miView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRestoreFromFile_View,
            this.miSaveInFile_View,
            this.toolStripSeparator14,
            this.miSelect_View,
            this.miSaveAs_View,
            this.toolStripSeparator15,
            this.miClear_View,
            this.miDelete_ViewName});
      this.miView.Name = "miView";
      this.miView.Size = new System.Drawing.Size(49, 22);
      this.miView.Text = "View";
      this.miView.DropDownOpening += new System.EventHandler(this.DropDownOpening_miView);
      // 
      // miRestoreFromFile_View
      // 
      this.miRestoreFromFile_View.Name = "miRestoreFromFile_View";
      this.miRestoreFromFile_View.Size = new System.Drawing.Size(284, 22);
      this.miRestoreFromFile_View.Text = "Restore from file...";
      this.miRestoreFromFile_View.Click += new System.EventHandler(this.Click_miRestoreFromFile_View);
      // 
      // miSaveInFile_View
      // 
      this.miSaveInFile_View.Name = "miSaveInFile_View";
      this.miSaveInFile_View.Size = new System.Drawing.Size(284, 22);
      this.miSaveInFile_View.Text = "Save in file...";
      this.miSaveInFile_View.Click += new System.EventHandler(this.Click_miSaveInFile_View);
      // 
      // toolStripSeparator14
      // 
      this.toolStripSeparator14.Name = "toolStripSeparator14";
      this.toolStripSeparator14.Size = new System.Drawing.Size(281, 6);
      // 
      // miSelect_View
      // 
      this.miSelect_View.Name = "miSelect_View";
      this.miSelect_View.Size = new System.Drawing.Size(284, 22);
      this.miSelect_View.Text = "Select...";
      this.miSelect_View.Click += new System.EventHandler(this.Click_miSelect_View);
      // 
      // miSaveAs_View
      // 
      this.miSaveAs_View.Name = "miSaveAs_View";
      this.miSaveAs_View.Size = new System.Drawing.Size(284, 22);
      this.miSaveAs_View.Text = "Save As...";
      this.miSaveAs_View.Click += new System.EventHandler(this.Click_miSaveAs_View);
      // 
      // toolStripSeparator15
      // 
      this.toolStripSeparator15.Name = "toolStripSeparator15";
      this.toolStripSeparator15.Size = new System.Drawing.Size(281, 6);
      // 
      // miClear_View
      // 
      this.miClear_View.Name = "miClear_View";
      this.miClear_View.Size = new System.Drawing.Size(284, 22);
      this.miClear_View.Text = "Clear";
      this.miClear_View.Click += new System.EventHandler(this.Click_miClear_View);
      // 
      // miDelete_ViewName
      // 
      this.miDelete_ViewName.Name = "miDelete_ViewName";
      this.miDelete_ViewName.Size = new System.Drawing.Size(284, 22);
      this.miDelete_ViewName.Text = "Delete view name from List...";
      this.miDelete_ViewName.Click += new System.EventHandler(this.Click_miDelete_ViewName);
      // 
      // menuOnMirror
      // 
      this.menuOnMirror.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Mirror,
            this.miVisualParamsAsSample,
            this.toolStripSeparator1,
            this.miSetAngle_Mirror,
            this.miHor_Mirror,
            this.miVer_Mirror,
            this.toolStripSeparator2,
            this.miDelete_Mirror});
      this.menuOnMirror.Name = "menuOnMirror";
      this.menuOnMirror.Size = new System.Drawing.Size(279, 148);
      this.menuOnMirror.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnMirror);
      // 
      // miModify_Mirror
      // 
      this.miModify_Mirror.Name = "miModify_Mirror";
      this.miModify_Mirror.Size = new System.Drawing.Size(278, 22);
      this.miModify_Mirror.Text = "Modify...";
      this.miModify_Mirror.Click += new System.EventHandler(this.Click_miModify_Mirror);
      // 
      // miVisualParamsAsSample
      // 
      this.miVisualParamsAsSample.Name = "miVisualParamsAsSample";
      this.miVisualParamsAsSample.Size = new System.Drawing.Size(278, 22);
      this.miVisualParamsAsSample.Text = "Visual parameters as sample";
      this.miVisualParamsAsSample.Click += new System.EventHandler(this.Click_miVisualParamsAsSample);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(275, 6);
      // 
      // miSetAngle_Mirror
      // 
      this.miSetAngle_Mirror.Name = "miSetAngle_Mirror";
      this.miSetAngle_Mirror.Size = new System.Drawing.Size(278, 22);
      this.miSetAngle_Mirror.Text = "Set angle...";
      this.miSetAngle_Mirror.Click += new System.EventHandler(this.Click_miSetAngle_Mirror);
      // 
      // miHor_Mirror
      // 
      this.miHor_Mirror.Name = "miHor_Mirror";
      this.miHor_Mirror.Size = new System.Drawing.Size(278, 22);
      this.miHor_Mirror.Text = "Horizontal";
      this.miHor_Mirror.Click += new System.EventHandler(this.Click_miHor_Mirror);
      // 
      // miVer_Mirror
      // 
      this.miVer_Mirror.Name = "miVer_Mirror";
      this.miVer_Mirror.Size = new System.Drawing.Size(278, 22);
      this.miVer_Mirror.Text = "Vertical";
      this.miVer_Mirror.Click += new System.EventHandler(this.Click_miVer_Mirror);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(275, 6);
      // 
      // miDelete_Mirror
      // 
      this.miDelete_Mirror.Name = "miDelete_Mirror";
      this.miDelete_Mirror.Size = new System.Drawing.Size(278, 22);
      this.miDelete_Mirror.Text = "Delete";
      this.miDelete_Mirror.Click += new System.EventHandler(this.Click_miDelete_Mirror);
      // 
      // menuOnFlashlight
      // 
      this.menuOnFlashlight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSetPosition_Flashlight,
            this.miSetAngle_Flashlight,
            this.miHor_Flashlight,
            this.miVer_Flashlight});
      this.menuOnFlashlight.Name = "menuOnFlashlight";
      this.menuOnFlashlight.Size = new System.Drawing.Size(181, 92);
      this.menuOnFlashlight.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnFlashlight);
      // 
      // miSetPosition_Flashlight
      // 
      this.miSetPosition_Flashlight.Name = "miSetPosition_Flashlight";
      this.miSetPosition_Flashlight.Size = new System.Drawing.Size(180, 22);
      this.miSetPosition_Flashlight.Text = "Set position...";
      this.miSetPosition_Flashlight.Click += new System.EventHandler(this.Click_miSetPosition_Flashlight);
      // 
      // miSetAngle_Flashlight
      // 
      this.miSetAngle_Flashlight.Name = "miSetAngle_Flashlight";
      this.miSetAngle_Flashlight.Size = new System.Drawing.Size(180, 22);
      this.miSetAngle_Flashlight.Text = "Set angle...";
      this.miSetAngle_Flashlight.Click += new System.EventHandler(this.Click_miSetAngle_Flashlight);
      // 
      // miHor_Flashlight
      // 
      this.miHor_Flashlight.Name = "miHor_Flashlight";
      this.miHor_Flashlight.Size = new System.Drawing.Size(180, 22);
      this.miHor_Flashlight.Text = "Horizontal";
      this.miHor_Flashlight.Click += new System.EventHandler(this.Click_miHor_Flashlight);
      // 
      // miVer_Flashlight
      // 
      this.miVer_Flashlight.Name = "miVer_Flashlight";
      this.miVer_Flashlight.Size = new System.Drawing.Size(180, 22);
      this.miVer_Flashlight.Text = "Vertical";
      this.miVer_Flashlight.Click += new System.EventHandler(this.Click_miVer_Flashlight);
      // 
      // menuOnListBox
      // 
      this.menuOnListBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_ListBox});
      this.menuOnListBox.Name = "menuOnListBox";
      this.menuOnListBox.ShowImageMargin = false;
      this.menuOnListBox.Size = new System.Drawing.Size(111, 26);
      // 
      // miFont_ListBox
      // 
      this.miFont_ListBox.Name = "miFont_ListBox";
      this.miFont_ListBox.Size = new System.Drawing.Size(110, 22);
      this.miFont_ListBox.Text = "Font...";
      this.miFont_ListBox.Click += new System.EventHandler(this.Click_miFont_ListBox);
      // 
      // menuOnListView
      // 
      this.menuOnListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_ListView,
            this.toolStripSeparator9,
            this.miDefaultView_ListView});
      this.menuOnListView.Name = "menuOnListView";
      this.menuOnListView.ShowImageMargin = false;
      this.menuOnListView.Size = new System.Drawing.Size(179, 54);
      // 
      // miModify_ListView
      // 
      this.miModify_ListView.Name = "miModify_ListView";
      this.miModify_ListView.Size = new System.Drawing.Size(178, 22);
      this.miModify_ListView.Text = "Modify...";
      this.miModify_ListView.Click += new System.EventHandler(this.Click_miModify_ListView);
      // 
      // toolStripSeparator9
      // 
      this.toolStripSeparator9.Name = "toolStripSeparator9";
      this.toolStripSeparator9.Size = new System.Drawing.Size(175, 6);
      // 
      // miDefaultView_ListView
      // 
      this.miDefaultView_ListView.Name = "miDefaultView_ListView";
      this.miDefaultView_ListView.Size = new System.Drawing.Size(178, 22);
      this.miDefaultView_ListView.Text = "Default view (list)";
      this.miDefaultView_ListView.Click += new System.EventHandler(this.Click_miDefaultView_ListView);
      // 
      // menuOnComment
      // 
      this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_Cmnt,
            this.miColor_Cmnt,
            this.toolStripSeparator8,
            this.miHorizontal_Cmnt});
      this.menuOnComment.Name = "menuOnComment";
      this.menuOnComment.ShowCheckMargin = true;
      this.menuOnComment.ShowImageMargin = false;
      this.menuOnComment.Size = new System.Drawing.Size(222, 76);
      this.menuOnComment.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnComment);
      // 
      // miFont_Cmnt
      // 
      this.miFont_Cmnt.Name = "miFont_Cmnt";
      this.miFont_Cmnt.Size = new System.Drawing.Size(221, 22);
      this.miFont_Cmnt.Text = "Font...";
      this.miFont_Cmnt.Click += new System.EventHandler(this.Click_miFont_Cmnt);
      // 
      // miColor_Cmnt
      // 
      this.miColor_Cmnt.Name = "miColor_Cmnt";
      this.miColor_Cmnt.Size = new System.Drawing.Size(221, 22);
      this.miColor_Cmnt.Text = "Color...";
      this.miColor_Cmnt.Click += new System.EventHandler(this.Click_miColor_Cmnt);
      // 
      // toolStripSeparator8
      // 
      this.toolStripSeparator8.Name = "toolStripSeparator8";
      this.toolStripSeparator8.Size = new System.Drawing.Size(218, 6);
      // 
      // miHorizontal_Cmnt
      // 
      this.miHorizontal_Cmnt.Name = "miHorizontal_Cmnt";
      this.miHorizontal_Cmnt.Size = new System.Drawing.Size(221, 22);
      this.miHorizontal_Cmnt.Text = "Horizontal comment";
      this.miHorizontal_Cmnt.Click += new System.EventHandler(this.Click_miHorizontal_Cmnt);
      // 
      // menuOnCircle
      // 
      this.menuOnCircle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miColor_Circle});
      this.menuOnCircle.Name = "menuOnComment";
      this.menuOnCircle.ShowImageMargin = false;
      this.menuOnCircle.Size = new System.Drawing.Size(162, 26);
      // 
      // miColor_Circle
      // 
      this.miColor_Circle.Name = "miColor_Circle";
      this.miColor_Circle.Size = new System.Drawing.Size(161, 22);
      this.miColor_Circle.Text = "Color (circle)...";
      this.miColor_Circle.Click += new System.EventHandler(this.Click_miColor_Circle);
      // 
      // menuOnGroup
      // 
      this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Group,
            this.miFrameByElements,
            this.toolStripSeparator7,
            this.miDefaultView_Group});
      this.menuOnGroup.Name = "menuOnGroup";
      this.menuOnGroup.ShowImageMargin = false;
      this.menuOnGroup.Size = new System.Drawing.Size(200, 76);
      // 
      // miModify_Group
      // 
      this.miModify_Group.Name = "miModify_Group";
      this.miModify_Group.Size = new System.Drawing.Size(199, 22);
      this.miModify_Group.Text = "Modify group...";
      this.miModify_Group.Click += new System.EventHandler(this.Click_miModify_Group);
      // 
      // miFrameByElements
      // 
      this.miFrameByElements.Name = "miFrameByElements";
      this.miFrameByElements.Size = new System.Drawing.Size(199, 22);
      this.miFrameByElements.Text = "Frame by elements";
      this.miFrameByElements.Click += new System.EventHandler(this.Click_miFrameByElements);
      // 
      // toolStripSeparator7
      // 
      this.toolStripSeparator7.Name = "toolStripSeparator7";
      this.toolStripSeparator7.Size = new System.Drawing.Size(196, 6);
      // 
      // miDefaultView_Group
      // 
      this.miDefaultView_Group.Name = "miDefaultView_Group";
      this.miDefaultView_Group.Size = new System.Drawing.Size(199, 22);
      this.miDefaultView_Group.Text = "Default view (group)";
      this.miDefaultView_Group.Click += new System.EventHandler(this.Click_miDefaultView_group);
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAddMirror,
            this.toolStripSeparator3,
            this.miRotatableMirrors,
            this.miShowNames,
            this.toolStripSeparator4,
            this.miRayWidth,
            this.miRayColor,
            this.miShowArrows,
            this.miMarkSelectedPoint,
            this.toolStripSeparator5,
            this.miFont,
            this.miShowGrid,
            this.miGridPen,
            this.toolStripSeparator6,
            this.miReverseRoute,
            this.toolStripSeparator10,
            this.miDefaultView});
      this.menuOnEmpty.Name = "menuOnEmpty";
      this.menuOnEmpty.ShowCheckMargin = true;
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new System.Drawing.Size(221, 320);
      this.menuOnEmpty.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnEmpty);
      // 
      // miAddMirror
      // 
      this.miAddMirror.Name = "miAddMirror";
      this.miAddMirror.Size = new System.Drawing.Size(220, 22);
      this.miAddMirror.Text = "Add mirror";
      this.miAddMirror.Click += new System.EventHandler(this.Click_miAddMirror);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(217, 6);
      // 
      // miRotatableMirrors
      // 
      this.miRotatableMirrors.Name = "miRotatableMirrors";
      this.miRotatableMirrors.Size = new System.Drawing.Size(220, 22);
      this.miRotatableMirrors.Text = "Rotatable mirrors";
      this.miRotatableMirrors.Click += new System.EventHandler(this.Click_miRotatableMirrors);
      // 
      // miShowNames
      // 
      this.miShowNames.Name = "miShowNames";
      this.miShowNames.Size = new System.Drawing.Size(220, 22);
      this.miShowNames.Text = "Show names";
      this.miShowNames.Click += new System.EventHandler(this.Click_miShowNames);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new System.Drawing.Size(217, 6);
      // 
      // miRayWidth
      // 
      this.miRayWidth.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRayWidth_1,
            this.miRayWidth_2});
      this.miRayWidth.Name = "miRayWidth";
      this.miRayWidth.Size = new System.Drawing.Size(220, 22);
      this.miRayWidth.Text = "Ray width";
      this.miRayWidth.DropDownOpening += new System.EventHandler(this.DropDownOpening_miRayWidth);
      // 
      // miRayWidth_1
      // 
      this.miRayWidth_1.Name = "miRayWidth_1";
      this.miRayWidth_1.Size = new System.Drawing.Size(104, 22);
      this.miRayWidth_1.Text = " 1";
      this.miRayWidth_1.Click += new System.EventHandler(this.Click_miRayWidth_1);
      // 
      // miRayWidth_2
      // 
      this.miRayWidth_2.Name = "miRayWidth_2";
      this.miRayWidth_2.Size = new System.Drawing.Size(104, 22);
      this.miRayWidth_2.Text = " 2";
      this.miRayWidth_2.Click += new System.EventHandler(this.Click_miRayWidth_2);
      // 
      // miRayColor
      // 
      this.miRayColor.Name = "miRayColor";
      this.miRayColor.Size = new System.Drawing.Size(220, 22);
      this.miRayColor.Text = "Ray color...";
      this.miRayColor.Click += new System.EventHandler(this.Click_miColor_Ray);
      // 
      // miShowArrows
      // 
      this.miShowArrows.Name = "miShowArrows";
      this.miShowArrows.Size = new System.Drawing.Size(220, 22);
      this.miShowArrows.Text = "Show arrows on ray";
      this.miShowArrows.Click += new System.EventHandler(this.Click_miShowArrows);
      // 
      // miMarkSelectedPoint
      // 
      this.miMarkSelectedPoint.Name = "miMarkSelectedPoint";
      this.miMarkSelectedPoint.Size = new System.Drawing.Size(220, 22);
      this.miMarkSelectedPoint.Text = "Mark selected point";
      this.miMarkSelectedPoint.Click += new System.EventHandler(this.Click_miMarkSelectedPoint);
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      this.toolStripSeparator5.Size = new System.Drawing.Size(217, 6);
      // 
      // miFont
      // 
      this.miFont.Name = "miFont";
      this.miFont.Size = new System.Drawing.Size(220, 22);
      this.miFont.Text = "Font (general)...";
      this.miFont.Click += new System.EventHandler(this.Click_miFont);
      // 
      // miShowGrid
      // 
      this.miShowGrid.Name = "miShowGrid";
      this.miShowGrid.Size = new System.Drawing.Size(220, 22);
      this.miShowGrid.Text = "Show grid";
      this.miShowGrid.Click += new System.EventHandler(this.Click_miShowGrid);
      // 
      // miGridPen
      // 
      this.miGridPen.Name = "miGridPen";
      this.miGridPen.Size = new System.Drawing.Size(220, 22);
      this.miGridPen.Text = "Grid pen...";
      this.miGridPen.Click += new System.EventHandler(this.Click_miGridPen);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new System.Drawing.Size(217, 6);
      // 
      // miReverseRoute
      // 
      this.miReverseRoute.Name = "miReverseRoute";
      this.miReverseRoute.Size = new System.Drawing.Size(220, 22);
      this.miReverseRoute.Text = "Reverse route";
      this.miReverseRoute.Click += new System.EventHandler(this.Click_miReverseRoute);
      // 
      // toolStripSeparator10
      // 
      this.toolStripSeparator10.Name = "toolStripSeparator10";
      this.toolStripSeparator10.Size = new System.Drawing.Size(217, 6);
      // 
      // miDefaultView
      // 
      this.miDefaultView.Name = "miDefaultView";
      this.miDefaultView.Size = new System.Drawing.Size(220, 22);
      this.miDefaultView.Text = "Default view";
      this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);
      // 
      // Form_Mirrors_Plane
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(918, 548);
      this.Controls.Add(this.menuMain);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_Mirrors_Plane";
      this.ShowIcon = false;
      this.Text = "Plane mirrors";
      this.Load += new System.EventHandler(this.OnLoad);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
      this.menuMain.ResumeLayout(false);
      this.menuMain.PerformLayout();
      this.menuOnMirror.ResumeLayout(false);
      this.menuOnFlashlight.ResumeLayout(false);
      this.menuOnListBox.ResumeLayout(false);
      this.menuOnListView.ResumeLayout(false);
      this.menuOnComment.ResumeLayout(false);
      this.menuOnCircle.ResumeLayout(false);
      this.menuOnGroup.ResumeLayout(false);
      this.menuOnEmpty.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.MenuStrip menuMain;
    private System.Windows.Forms.ToolStripMenuItem miView;
    private System.Windows.Forms.ToolStripMenuItem miRestoreFromFile_View;
    private System.Windows.Forms.ToolStripMenuItem miSaveInFile_View;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
    private System.Windows.Forms.ToolStripMenuItem miSelect_View;
    private System.Windows.Forms.ToolStripMenuItem miSaveAs_View;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
    private System.Windows.Forms.ToolStripMenuItem miClear_View;
    private System.Windows.Forms.ToolStripMenuItem miDelete_ViewName;
    private System.Windows.Forms.ContextMenuStrip menuOnMirror;
    private System.Windows.Forms.ToolStripMenuItem miModify_Mirror;
    private System.Windows.Forms.ToolStripMenuItem miVisualParamsAsSample;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem miSetAngle_Mirror;
    private System.Windows.Forms.ToolStripMenuItem miHor_Mirror;
    private System.Windows.Forms.ToolStripMenuItem miVer_Mirror;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem miDelete_Mirror;
    private System.Windows.Forms.ContextMenuStrip menuOnFlashlight;
    private System.Windows.Forms.ToolStripMenuItem miSetPosition_Flashlight;
    private System.Windows.Forms.ToolStripMenuItem miSetAngle_Flashlight;
    private System.Windows.Forms.ToolStripMenuItem miHor_Flashlight;
    private System.Windows.Forms.ToolStripMenuItem miVer_Flashlight;
    private System.Windows.Forms.ContextMenuStrip menuOnListBox;
    private System.Windows.Forms.ToolStripMenuItem miFont_ListBox;
    private System.Windows.Forms.ContextMenuStrip menuOnListView;
    private System.Windows.Forms.ToolStripMenuItem miModify_ListView;
    private System.Windows.Forms.ContextMenuStrip menuOnComment;
    private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
    private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
    private System.Windows.Forms.ContextMenuStrip menuOnCircle;
    private System.Windows.Forms.ToolStripMenuItem miColor_Circle;
    private System.Windows.Forms.ContextMenuStrip menuOnGroup;
    private System.Windows.Forms.ToolStripMenuItem miModify_Group;
    private System.Windows.Forms.ToolStripMenuItem miFrameByElements;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
    private System.Windows.Forms.ToolStripMenuItem miDefaultView_Group;
    private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
    private System.Windows.Forms.ToolStripMenuItem miAddMirror;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem miRotatableMirrors;
    private System.Windows.Forms.ToolStripMenuItem miShowNames;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem miRayWidth;
    private System.Windows.Forms.ToolStripMenuItem miRayWidth_1;
    private System.Windows.Forms.ToolStripMenuItem miRayWidth_2;
    private System.Windows.Forms.ToolStripMenuItem miRayColor;
    private System.Windows.Forms.ToolStripMenuItem miShowArrows;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripMenuItem miFont;
    private System.Windows.Forms.ToolStripMenuItem miShowGrid;
    private System.Windows.Forms.ToolStripMenuItem miGridPen;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
    private System.Windows.Forms.ToolStripMenuItem miDefaultView;
    private System.Windows.Forms.ToolStripMenuItem miMarkSelectedPoint;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
    private System.Windows.Forms.ToolStripMenuItem miHorizontal_Cmnt;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
    private System.Windows.Forms.ToolStripMenuItem miDefaultView_ListView;
    private System.Windows.Forms.ToolStripMenuItem miReverseRoute;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
  }
}

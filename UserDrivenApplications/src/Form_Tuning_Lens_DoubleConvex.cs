/*
 * Lets the user edit how a Lens_DoubleConvex is displayed: which point names and marks are shown,
 * the axis options, symmetry, and colors and the names' font. Every control is a graphical object
 * from MoveGraphLibrary that OnPaint draws and that is registered with a Mover for catching and
 * dragging. Four Group_ElasticFrame frames wrap these controls through delegates for bounds,
 * drawing, moving and mover insertion. On load the layout is restored from the registry or else
 * built by DefaultView, the checkboxes are synced from the source, and the mover is filled; on
 * closing the layout is saved. Each edit is written straight into the source object, and the
 * Changed event is raised so the owner can react.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace UserDrivenApplications {

  /// <summary>
  /// Tuning form for a single lens; InitParams must be called before the form loads, because OnLoad
  /// reads the source object's flags.
  /// </summary>
  public class Form_Tuning_Lens_DoubleConvex : Form {
    /// <summary>
    /// Appended to Form_Main.strRegKey to build this form's subkey under HKEY_CURRENT_USER.
    /// </summary>
    private const string strAddRegKey = "Form_Tuning_Lens_DoubleConvex";
    /// <summary>
    /// Registry value name for the six-string array of form-level parameters written by
    /// SaveIntoRegistry.
    /// </summary>
    private const string nameMain = "Main";
    /// <summary>
    /// Written as the first item of the Main value; RestoreFromRegistry accepts the stored set only
    /// when that item parses to 817.
    /// </summary>
    private int m_version = 817; // current internal version
    private IContainer components;
    /// <summary>
    /// Screen point passed to the constructor; OnLoad uses it to place the form.
    /// </summary>
    private Point ptMouseInit;

    // Event

    public event EventHandler Changed;

    /// <summary>
    /// The four context menus are never shown directly: OnMouseUp assigns one to ContextMenuStrip,
    /// and that change fires OnContextMenuChanged, which shows it.
    /// </summary>
    private ContextMenuStrip menuOnGroup;
    private ToolStripMenuItem miModify_Group;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem miDefaultView_Group;
    private ContextMenuStrip menuOnCheckBox;
    private ToolStripMenuItem miModify_CheckBox;
    private ContextMenuStrip menuOnInfo;
    private ToolStripMenuItem miModify_Info;
    private ContextMenuStrip menuOnEmpty;
    private ToolStripMenuItem miFont;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem miDefaultView_Form;

    /// <summary>
    /// Draws the grid lines between letter cells in DrawCells_groupNames and DrawCells_groupMarks.
    /// </summary>
    private Pen penAuxi = new Pen(Color.DarkGray);
    /// <summary>
    /// Read and written directly by the checkboxes, cells and dialogs; it has no value until
    /// InitParams sets it.
    /// </summary>
    private Lens_DoubleConvex elemSrc; // source of data for form
    /// <summary>
    /// Holds every movable object; RenewMover rebuilds its contents whenever objects are recreated,
    /// because it keeps references to the old instances.
    /// </summary>
    private Mover mover;
    /// <summary>
    /// Press and release points: a distance of at most 3 between them counts as a click rather than
    /// a drag; the press point also positions context menus.
    /// </summary>
    private Point ptMouse_Down;
    private Point ptMouse_Up;
    /// <summary>
    /// Font for all texts on the form; replaced by the Font menu item or the registry, and saved on
    /// closing.
    /// </summary>
    private Font fntSelected;
    private Font fntTitleDefault;
    /// <summary>
    /// Side of one square letter cell, set by FontRelatedCalculations and never less than 30.
    /// </summary>
    private float m_sizeCell;

    /// <summary>
    /// Objects caught by the last mouse press; the release logic and menu handlers act on them.
    /// </summary>
    private Button_GR btnPressed;
    private CheckBox_GR chboxPressed;
    /// <summary>
    /// Side in pixels of every square color or font button.
    /// </summary>
    private int nBtnSize = 30;

    /// <summary>
    /// Last frame caught on a press; the group menu items act on it.
    /// </summary>
    private Group_ElasticFrame groupPressed;
    private Rectangle_CellsInView rectcellsPressed;

    /// <summary>
    /// Letters for the name cells; index i matches CellArea(i) and the ShowName_A..ShowName_N order
    /// used when drawing and toggling.
    /// </summary>
    private string[] strNames = new string[5] {
      "A", "B", "K", "M", "N"
    };
    /// <summary>
    /// Letters for the mark cells, indexed the same way as strNames against the ShowMark_ flags.
    /// </summary>
    private string[] strMarks = new string[5] {
      "A", "B", "K", "M", "N"
    };
 
    private Group_ElasticFrame groupNames;
    private Group_ElasticFrame groupMarks;
    private Group_ElasticFrame groupBody;
    private Group_ElasticFrame groupAxis;
    
    /// <summary>
    /// The unselected brush uses the form's back color at construction time, so cells that are off
    /// blend with the form.
    /// </summary>
    private SolidBrush brushCell_Unselected;
    private SolidBrush brushCell_Selected;
    private Color clrLettersInCells;

    /// <summary>
    /// Help text shown in the resizable info area created by DefaultView.
    /// </summary>
    private string txtInfo = "Rectangle with letters is resizable \n" +
      "by its right and bottom sides\n" +
      "and by the bottom-right corner.\n" +
      "Menu can be called anywhere except\n" +
      "buttons and rectangles with letters.";

    private CheckBox_GR chboxNamesAll;
    private Rectangle_CellsInView cellsNames;
    private Button_Drawing btnFont;
    private Button_Drawing btnClr_Names;
    
    private CheckBox_GR chboxMarksAll;
    private Rectangle_CellsInView cellsMarks;
    private Button_Drawing btnClr_Marks;

    private Button_Drawing btnClr_Body;
    private CheckBox_GR chboxSymmetric;

    private Button_Drawing btnClr_Axis;
    private CheckBox_GR chboxAxisLong;
    private CheckBox_GR chboxAxisInside;

    private Info_Resizable info;

    /// <summary>
    /// Stays false until OnLoad finishes, so RenewMover does not invalidate during the first
    /// layout.
    /// </summary>
    private bool bAfterInit = false;
    /// <summary>
    /// Set only when every object has been restored from the registry; otherwise OnLoad builds the
    /// default view.
    /// </summary>
    private bool bRestored = false;

    /// <summary>
    /// Prepares only the shared state (mover, fonts, brushes); the graphical objects are created
    /// later, in OnLoad.
    /// </summary>
    public Form_Tuning_Lens_DoubleConvex(Point ptMouseScreen) {
      InitializeComponent();

      ptMouseInit = ptMouseScreen; 

      mover = new Mover(this);

      // fntSelected must be set before FontRelatedCalculations, which derives the title font and
      // cell size from it.
      fntSelected = this.Font;
      FontRelatedCalculations();

      brushCell_Unselected = new SolidBrush(this.BackColor);
      brushCell_Selected = new SolidBrush(Color.LightGreen);
      clrLettersInCells = this.ForeColor;
    }

    /// <summary>
    /// Links both ways: the source learns its tuning form, and OnFormClosing clears that link
    /// again.
    /// </summary>
    public void InitParams(Lens_DoubleConvex lens_src) {
      elemSrc = lens_src;
      elemSrc.TuningForm = this;
    }

    /// <summary>
    /// Order matters: restore or build the objects, push the source's flags into the checkboxes
    /// (overriding any saved checked state), fill the mover, and only then allow repaints.
    /// </summary>
    private void OnLoad(object sender, EventArgs e) { // after InitializeComponent
      RestoreFromRegistry();
      if (! bRestored) {DefaultView();}
      UpdateFormView();
      RenewMover();

      bAfterInit = true;

      // Passes three quarters of the primary monitor's width and height together with the initial
      // mouse point; on a 1920x1080 screen that gives 1440 and 810.
      Location = Auxi_Common.FormPosition(this, ptMouseInit, 
        SystemInformation.PrimaryMonitorSize.Width * 3 / 4, 
        SystemInformation.PrimaryMonitorSize.Height * 3 / 4,
        0);
    }
    /// <summary>
    /// Drops the source's reference to this form, closes any modify dialogs opened by inner
    /// objects, then saves the layout.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e) {
      elemSrc.TuningForm = null;
      CloseTuningForms();

      SaveIntoRegistry();
    }

    // the following procedure is used several times

    private void FontRelatedCalculations() {
      // Title font is 10% larger than the selected one and bold italic; for example 9 pt gives 9.9
      // pt.
      fntTitleDefault = new Font(fntSelected.FontFamily, 
        fntSelected.SizeInPoints * 1.1f, 
        FontStyle.Bold | FontStyle.Italic);
      // Cell side is the larger dimension of a measured "W" plus 6, with a floor of 30: a 15x18
      // measure gives 24, raised to 30, while 25x30 gives 36.
      SizeF sizeCell = Auxi_Geometry.String_Measure(this, "W", fntSelected);
      m_sizeCell = Math.Max(30, Math.Max(sizeCell.Height, sizeCell.Width) + 6);
    }

    // Form appearance, applied at each program start

    private void UpdateFormView() {
      // Refreshes only the checked states from the source; positions and sizes are untouched.
      UpdateBySource_groupNames();
      UpdateBySource_groupMarks();
      UpdateBySource_groupBody();
      UpdateBySource_groupAxis();
    }

    /// <summary>
    /// Rebuilds every object from scratch: Body at the top left, Axis below it, Names to the right
    /// of the wider of the two, Marks below Names, and info below the lower column; finally the
    /// client area is sized to fit.
    /// </summary>
    private void DefaultView() {
      if (fntSelected == null) {fntSelected = this.Font;}

      Spaces spaces = new Spaces(this, fntSelected);
      float x0 = spaces.FormSideSpace;

      // Body is built at a provisional point and then moved down by its own TitleProminence, which
      // is known only once the group exists.
      DefaultView_groupBody(new PointF(x0, 20));
      groupBody.Location = new PointF(x0, spaces.FormTopSpace 
        + groupBody.TitleProminence);
      // Vertical step between stacked frames: the normal gap plus the height by which a title
      // rises above its frame.
      float 
        ubfc = spaces.Ver_betweenFrames + groupBody.TitleProminence;

      DefaultView_groupAxis(new PointF(x0, groupBody.Bottom + ubfc));


      // Names frame starts right of whichever of Body or Axis reaches further right, with its top
      // level with Body's frame area.
      DefaultView_groupNames(
        new PointF(Math.Max(groupBody.Right, groupAxis.Right) 
        + spaces.Hor_betweenFrames, 
        groupBody.FrameArea.Top));
      DefaultView_groupMarks(
        new PointF(groupNames.Left, groupNames.Bottom + ubfc));

      info = new Info_Resizable(
        this, mover, 
        new PointF(x0, Math.Max(groupAxis.Bottom, groupMarks.Bottom) 
           + spaces.Ver_betweenFrames),
        txtInfo, fntSelected, Color.LightYellow);

      // Client size reaches the rightmost right edge plus side space, and the info bottom plus
      // bottom space.
      ClientSize = Size.Round(new SizeF(
        Math.Max(Math.Max(groupNames.Right, groupMarks.Right), info.Right)  
         + spaces.FormSideSpace, 
        info.Bottom + spaces.FormBtmSpace));
    }

    /// <summary>
    /// Places the color button at ptLT and the Symmetric checkbox 20 pixels to its right, then
    /// wraps both in a frame.
    /// </summary>
    private void DefaultView_groupBody(PointF ptLT) {
      btnClr_Body = new Button_Drawing(this, mover, 
        new RectangleF(ptLT.X, ptLT.Y, nBtnSize, nBtnSize),
        Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Body.Resizing = Resizing.None;                   

      // Subtracting half the square side from the button's middle Y centers the checkbox square
      // vertically on the button.
      chboxSymmetric = new CheckBox_GR(this, mover, new PointF(
        btnClr_Body.Right + 20, 
        Auxi_Geometry.Middle(btnClr_Body.RectAround).Y
           - CheckBox_GR.SquareSide / 2), "Symmetric", fntSelected);

      // creating object of type "Group_ElasticFrame"
     
      groupBody = new Group_ElasticFrame(this, mover, 
        ptLT, 
        new GroupGeneralParams(this, fntTitleDefault),
        "Body",
        new Delegate_Bounds(ElemsArea_groupBody), 
        new Delegate_Draw(DrawElems_groupBody), 
        new Delegate_Move(SynchroMove_groupBody), 
        new Delegate_IntoMover(IntoMover_groupBody));
      // Syncing here also covers a single group rebuilt from its context menu.
      UpdateBySource_groupBody();     
    }
       private void UpdateBySource_groupBody() {
      chboxSymmetric.Checked = elemSrc.Symmetric;
    }

    /// <summary>
    /// Long is placed beside the color button with tops aligned; Inside lens goes below Long,
    /// separated by the between-frames gap.
    /// </summary>
    private void DefaultView_groupAxis(PointF ptLT) {
      Spaces spaces = new Spaces(this, fntSelected);

      btnClr_Axis = new Button_Drawing(this, mover, 
        new RectangleF(ptLT.X, ptLT.Y, nBtnSize, nBtnSize),
        Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Axis.Resizing = Resizing.None;                   

      chboxAxisLong = new CheckBox_GR(this, mover, new PointF(
        btnClr_Axis.Right + 20, btnClr_Axis.Top), "Long", fntSelected);
      chboxAxisInside = new CheckBox_GR(this, mover, new PointF(
        chboxAxisLong.Left, 
        chboxAxisLong.RectAround.Bottom + spaces.Ver_betweenFrames), 
        "Inside lens", fntSelected);

      // creating object of type "Group_ElasticFrame"
     
      groupAxis = new Group_ElasticFrame(this, mover, 
        ptLT, 
        new GroupGeneralParams(this, fntTitleDefault),
        "Axis",
        new Delegate_Bounds(ElemsArea_groupAxis), 
        new Delegate_Draw(DrawElems_groupAxis), 
        new Delegate_Move(SynchroMove_groupAxis), 
        new Delegate_IntoMover(IntoMover_groupAxis));
      UpdateBySource_groupAxis();     
    }
       private void UpdateBySource_groupAxis() {
      chboxAxisLong.Checked = elemSrc.Show_AxisBetweenCenters;
      chboxAxisInside.Checked = elemSrc.Show_AxisInside;
    }

    /// <summary>
    /// Checkbox at an offset of (10, 10); below it is a one-row strip of five cells; the color
    /// button is 20 pixels right of the strip, and the font button sits under the color button.
    /// </summary>
    private void DefaultView_groupNames(PointF ptLT) {
      Spaces spaces = new Spaces(this, fntSelected);

      chboxNamesAll = new CheckBox_GR(this, mover, 
        new PointF(ptLT.X + 10, ptLT.Y + 10), "All", fntSelected);
      int nRows = 1;
      int nCols = strNames.Length;
      // Two extra pixels leave room for the border; with a cell side of 30 the view is 152 by 32.
      RectangleF viewCells = new RectangleF(
        chboxNamesAll.Left, chboxNamesAll.Bottom + spaces.VerMin, 
        nCols * m_sizeCell + 2, nRows * m_sizeCell + 2);
      cellsNames = new Rectangle_CellsInView(this, mover, viewCells, 
        strNames.Length, m_sizeCell, m_sizeCell, DrawCells_groupNames);
      btnClr_Names = new Button_Drawing(this, mover, 
        new RectangleF(
        viewCells.Right + 20, chboxNamesAll.Top, nBtnSize, nBtnSize), 
        Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Names.Resizing = Resizing.None;                   
      btnFont = new Button_Drawing(this, mover, 
        new RectangleF(
        btnClr_Names.Left, btnClr_Names.Bottom + spaces.VerMin, 
        nBtnSize, nBtnSize), 
        Auxi_Drawing.ButtonTop_Letters);
      btnFont.Resizing = Resizing.None;      

      groupNames = new Group_ElasticFrame(this, mover, 
        ptLT, 
        new GroupGeneralParams(this, fntTitleDefault),
        "Names",
        new Delegate_Bounds(ElemsArea_groupNames), 
        new Delegate_Draw(DrawElems_groupNames), 
        new Delegate_Move(SynchroMove_groupNames), 
        new Delegate_IntoMover(IntoMover_groupNames));

      UpdateBySource_groupNames();     
    }
      private void UpdateBySource_groupNames() {
      chboxNamesAll.Checked = elemSrc.ShowNames_All;
    }

    /// <summary>
    /// Same layout as the Names group without a font button.
    /// </summary>
    private void DefaultView_groupMarks(PointF ptLT) {
      Spaces spaces = new Spaces(this, fntSelected);

      chboxMarksAll = new CheckBox_GR(this, mover, 
        new PointF(ptLT.X + 10, ptLT.Y + 10), "All", fntSelected);
      int nRows = 1;
      int nCols = strMarks.Length;
      RectangleF viewCells = new RectangleF(
        chboxMarksAll.Left, chboxMarksAll.Bottom + spaces.VerMin, 
        nCols * m_sizeCell + 2, nRows * m_sizeCell + 2);
      cellsMarks = new Rectangle_CellsInView(this, mover, viewCells, 
        strMarks.Length, m_sizeCell, m_sizeCell, DrawCells_groupMarks);

      btnClr_Marks = new Button_Drawing(this, mover, 
        new RectangleF(
        viewCells.Right + 20, chboxMarksAll.Top, nBtnSize, nBtnSize), 
        Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Marks.Resizing = Resizing.None;      

      groupMarks = new Group_ElasticFrame(this, mover, 
        ptLT, 
        new GroupGeneralParams(this, fntTitleDefault),
        "Marks",
        new Delegate_Bounds(ElemsArea_groupMarks), 
        new Delegate_Draw(DrawElems_groupMarks), 
        new Delegate_Move(SynchroMove_groupMarks), 
        new Delegate_IntoMover(IntoMover_groupMarks));

      UpdateBySource_groupMarks();     
    }
      private void UpdateBySource_groupMarks() {
      chboxMarksAll.Checked = elemSrc.ShowMarks_All;
   }

    // Frame "groupBody"

    private RectangleF ElemsArea_groupBody() {
      // Frame bounds are the union of the inner elements' rectangles, so the frame wraps whatever
      // they cover.
      return RectangleF.Union(chboxSymmetric.RectAround, 
        btnClr_Body.RectAround);
    }

    /// <summary>
    /// Called when the frame is dragged so its elements keep their places inside it; a new element
    /// must be added here as well as to the bounds, draw and mover methods.
    /// </summary>
    private void SynchroMove_groupBody(int dx, int dy) {
      chboxSymmetric.Move(dx, dy);
      btnClr_Body.Move(dx, dy);
    }

    private void DrawElems_groupBody(Graphics grfx) {
      chboxSymmetric.Draw(grfx);
      btnClr_Body.Draw(grfx);
    }
    /// <summary>
    /// Each element is inserted at the same index after the frame, pushing the frame back, so in
    /// the mover's list every element comes ahead of its frame.
    /// </summary>
    private void IntoMover_groupBody(Mover mv, int iPos) {
      mv.Insert(iPos, groupBody);
      chboxSymmetric.IntoMover(mv, iPos); 
      btnClr_Body.IntoMover(mv, iPos); 
    }

    // Frame "groupAxis"

    private RectangleF ElemsArea_groupAxis() {
      // Union of both checkboxes and the color button.
      return RectangleF.Union(RectangleF.Union(
        chboxAxisLong.RectAround, chboxAxisInside.RectAround), 
        btnClr_Axis.RectAround);
    }

    /// <summary>
    /// Moves all three Axis elements by the frame's offset.
    /// </summary>
    private void SynchroMove_groupAxis(int dx, int dy) {
      chboxAxisLong.Move(dx, dy);
      chboxAxisInside.Move(dx, dy);
      btnClr_Axis.Move(dx, dy);
    }

    private void DrawElems_groupAxis(Graphics grfx) {
      chboxAxisLong.Draw(grfx);
      chboxAxisInside.Draw(grfx);
      btnClr_Axis.Draw(grfx);
    }
    /// <summary>
    /// Frame first, then its elements at the same index, so the elements precede it in the list.
    /// </summary>
    private void IntoMover_groupAxis(Mover mv, int iPos) {
      mv.Insert(iPos, groupAxis);
      chboxAxisLong.IntoMover(mv, iPos); 
      chboxAxisInside.IntoMover(mv, iPos); 
      btnClr_Axis.IntoMover(mv, iPos); 
    }

    // Frame "groupNames"

    private RectangleF ElemsArea_groupNames() {
      // Union of the checkbox, the cells and both buttons, so the frame grows when the cells are
      // resized.
      return RectangleF.Union(RectangleF.Union(RectangleF.Union(
        chboxNamesAll.RectAround, cellsNames.RectAround),
        btnClr_Names.RectAround), btnFont.RectAround);
    }

    /// <summary>
    /// Keeps all four Names elements fixed relative to the frame during a drag.
    /// </summary>
    private void SynchroMove_groupNames(int dx, int dy) {
      chboxNamesAll.Move(dx, dy);
      cellsNames.Move(dx, dy);
      btnClr_Names.Move(dx, dy);
      btnFont.Move(dx, dy);
    }

    private void DrawElems_groupNames(Graphics grfx) {
      chboxNamesAll.Draw(grfx);
      cellsNames.Draw(grfx);
      btnClr_Names.Draw(grfx);
      btnFont.Draw(grfx);
    }
    /// <summary>
    /// Same insertion pattern as the other groups, with four elements.
    /// </summary>
    private void IntoMover_groupNames(Mover mv, int iPos) {
      mv.Insert(iPos, groupNames);
      chboxNamesAll.IntoMover(mv, iPos); 
      cellsNames.IntoMover(mv, iPos); 
      btnClr_Names.IntoMover(mv, iPos);
      btnFont.IntoMover(mv, iPos);
    }

    // Frame "groupMarks"

    private RectangleF ElemsArea_groupMarks() {
      // Union of the checkbox, the cells and the color button.
      return RectangleF.Union(RectangleF.Union(chboxMarksAll.RectAround,
        cellsMarks.RectAround), btnClr_Marks.RectAround);
    }

    /// <summary>
    /// Moves the three Marks elements together with the frame.
    /// </summary>
    private void SynchroMove_groupMarks(int dx, int dy) {
      chboxMarksAll.Move(dx, dy);
      cellsMarks.Move(dx, dy);
      btnClr_Marks.Move(dx, dy);
    }

    private void DrawElems_groupMarks(Graphics grfx) {
      chboxMarksAll.Draw(grfx);
      cellsMarks.Draw(grfx);
      btnClr_Marks.Draw(grfx);
   }
    /// <summary>
    /// Frame, then its three elements, all at index iPos.
    /// </summary>
    private void IntoMover_groupMarks(Mover mv, int iPos) {
      mv.Insert(iPos, groupMarks);
      chboxMarksAll.IntoMover(mv, iPos); 
      cellsMarks.IntoMover(mv, iPos); 
      btnClr_Marks.IntoMover(mv, iPos);
    }

    // mover

    private void RenewMover() {
      // Every insertion is at index 0, so after this the order is Axis, Body, Marks, Names, then
      // info last.
      mover.Clear();

      info.IntoMover(mover, 0);
      
      groupNames.IntoMover(mover, 0);
      groupMarks.IntoMover(mover, 0);

      groupBody.IntoMover(mover, 0);
      groupAxis.IntoMover(mover, 0);

      // Before load completes the first paint happens anyway, so no invalidate is needed.
      if (bAfterInit) {Invalidate();}
    }

    private void OnPaint(object sender, PaintEventArgs e) {
      Graphics grfx = e.Graphics;

      // Painted first so that any frame overlapping it is drawn on top.
      info.Draw(grfx); // must be first

      groupNames.Draw(grfx);
      groupMarks.Draw(grfx);

      groupBody.Draw(grfx);
      groupAxis.Draw(grfx);
    }

    /// <summary>
    /// Fills every cell with the background, greens each cell whose ShowName_ flag is set, draws
    /// the grid and a sunken border, and then writes the letters.
    /// </summary>
    public void DrawCells_groupNames(Graphics grfx) {
      PointF ptLT = cellsNames.Location;
      int nRows = cellsNames.Rows;
      int nCols = cellsNames.Columns;
      int minCells = cellsNames.MinCellsInView;
      float sizeCell = cellsNames.CellWidth;

      // Uses the cells object's current rows and columns, which can change when the user resizes
      // the rectangle.
      RectangleF cells = new RectangleF(ptLT.X, ptLT.Y, 
        nCols * sizeCell, nRows * sizeCell);
      grfx.FillRectangle(brushCell_Unselected, cells);

      if (elemSrc.ShowName_A) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(0)); 
      if (elemSrc.ShowName_B) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(1)); 
      if (elemSrc.ShowName_K) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(2)); 
      if (elemSrc.ShowName_M) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(3)); 
      if (elemSrc.ShowName_N) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(4));  
      
      float x_pos, y_pos; 
      // Starting at 1 draws the line after each cell, including the last; the left edge comes from
      // the 3D border.
      for (int col = 1; col <= nCols; col++) { 
        x_pos = ptLT.X + col * sizeCell; 
        grfx.DrawLine(penAuxi, x_pos, cells.Top, x_pos, cells.Bottom); 
      } 
      for (int row = 1; row <= nRows; row++) { 
        y_pos = ptLT.Y + row * sizeCell; 
        grfx.DrawLine(penAuxi, cells.Left, y_pos, cells.Right, y_pos); 
      } 
      ControlPaint.DrawBorder3D(grfx, Rectangle.Round(
        cellsNames.Area), Border3DStyle.Sunken); 

      // Letters are written only into the cells the view reports as visible.
      for (int i = 0; i < minCells; i++) {
        Auxi_Drawing.Text(grfx, strNames[i], fntSelected, 0, 
          clrLettersInCells,
          Auxi_Geometry.Middle(cellsNames.CellArea(i)),
          TextBasis.M);
      }
    }

    /// <summary>
    /// Same drawing as the Names cells, driven by the ShowMark_ flags.
    /// </summary>
    public void DrawCells_groupMarks(Graphics grfx) {
      PointF ptLT = cellsMarks.Location;
      int nRows = cellsMarks.Rows;
      int nCols = cellsMarks.Columns;
      int minCells = cellsMarks.MinCellsInView;
      float sizeCell = cellsMarks.CellWidth;

      RectangleF cells = new RectangleF(ptLT.X, ptLT.Y, 
        nCols * sizeCell, nRows * sizeCell);
      grfx.FillRectangle(brushCell_Unselected, cells);

      if (elemSrc.ShowMark_A) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(0)); 
      if (elemSrc.ShowMark_B) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(1)); 
      if (elemSrc.ShowMark_K) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(2)); 
      if (elemSrc.ShowMark_M) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(3)); 
      if (elemSrc.ShowMark_N) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(4));  
      
      float x_pos, y_pos; 
      for (int col = 1; col <= nCols; col++) { 
        x_pos = ptLT.X + col * sizeCell; 
        grfx.DrawLine(penAuxi, x_pos, cells.Top, x_pos, cells.Bottom); 
      } 
      for (int row = 1; row <= nRows; row++) { 
        y_pos = ptLT.Y + row * sizeCell; 
        grfx.DrawLine(penAuxi, cells.Left, y_pos, cells.Right, y_pos); 
      } 
      ControlPaint.DrawBorder3D(grfx, Rectangle.Round(
        cellsMarks.Area), Border3DStyle.Sunken); 

      for (int i = 0; i < minCells; i++) {
        Auxi_Drawing.Text(grfx, strMarks[i], fntSelected, 0, 
          clrLettersInCells,
          Auxi_Geometry.Middle(cellsMarks.CellArea(i)),
          TextBasis.M);
      }
    }


    /// <summary>
    /// Asks the mover what lies under the cursor, remembers the caught object by type for the
    /// release and menu handlers, and presses it.
    /// </summary>
    private void OnMouseDown(object sender, MouseEventArgs e) {
      ptMouse_Down = e.Location;
      if (mover.Catch(e.Location, e.Button)) {
        GraphicalObject carrier = mover.CaughtSource;
        int nNode = mover.CaughtNode;
        
        if (carrier is Group_ElasticFrame) {
          groupPressed = (carrier as Group_ElasticFrame);
          groupPressed.Press(e.Location, e.Button, nNode);
        }
        else if (carrier is Rectangle_CellsInView) {
          rectcellsPressed = (carrier as Rectangle_CellsInView);
          rectcellsPressed.Press(e.Location, e.Button, nNode);
        }
        else if (carrier is CheckBox_GR) {          
          chboxPressed = (carrier as CheckBox_GR);
          chboxPressed.Press(e.Location, e.Button, nNode);
        }
        else if (carrier is Button_GR) {          
          btnPressed = (carrier as Button_GR);
          btnPressed.Press(e.Location, e.Button, nNode);
          // Repaints so the button shows its pressed state.
          Invalidate();
        }
        else if (carrier is Info_Resizable) {
          info.Press(e.Location, e.Button, nNode);
        }
        
      }
      // Resetting here makes a later assignment in OnMouseUp a real change, so the menu shows even
      // when the same one is chosen twice.
      ContextMenuStrip = null;
    }
    /// <summary>
    /// A click is a release within 3 pixels of the press: a press at (10,10) released at (12,12) is
    /// 2.83 away and counts, while (13,12) is 3.61 away and counts as a drag.
    /// </summary>
    private void OnMouseUp(object sender, MouseEventArgs e) {
      ptMouse_Up = e.Location;
      double distMouse_DownUp = Auxi_Geometry.Distance(ptMouse_Down, 
        ptMouse_Up);

      int btnCode, nodeCode;
      if (mover.Release(out btnCode, out nodeCode)) {
        GraphicalObject carrier = mover.ReleasedSource;
        long id = carrier.ID;    

        if (e.Button == MouseButtons.Left) {
          // A button acts only on a click inside its body node, but pressed state is cleared,
          // Changed is raised and the mover renewed in either case.
          if ((carrier is Button_GR) && btnPressed.Enabled) {
            if (nodeCode == Button_GR.Node_Body 
                && distMouse_DownUp <= 3) {
              
              if (id == btnFont.ID) {ChangeFont_PointNames();}
              else if (id == btnClr_Names.ID) {ChangeColor_PointNames();} 
              else if (id == btnClr_Marks.ID) {ChangeColor_PointMarks();} 
              else if (id == btnClr_Axis.ID) {ChangeColor_Axis();} 
              else if (id == btnClr_Body.ID) {ChangeColor_Body();} 
            }  
            btnPressed.Pressed = false;  
            UpdateSourceForm(); 
            RenewMover();
          }
          else if ((carrier is CheckBox_GR) && distMouse_DownUp <= 3) {                   
            if (id == chboxNamesAll.ID) { 
              // The chained assignment flips the checkbox and stores the same new value in the
              // source.
              elemSrc.ShowNames_All = 
                chboxNamesAll.Checked = ! chboxNamesAll.Checked;
            }
            else if (id == chboxMarksAll.ID) { 
              elemSrc.ShowMarks_All = 
                chboxMarksAll.Checked = ! chboxMarksAll.Checked;
            }
            else if (id == chboxAxisLong.ID) { 
              elemSrc.Show_AxisBetweenCenters = 
                chboxAxisLong.Checked = ! chboxAxisLong.Checked;
            }
            else if (id == chboxAxisInside.ID) { 
              elemSrc.Show_AxisInside = 
                chboxAxisInside.Checked = ! chboxAxisInside.Checked;
            }
            else if (id == chboxSymmetric.ID) { 
              elemSrc.Symmetric = 
                chboxSymmetric.Checked = ! chboxSymmetric.Checked;
            }
            UpdateSourceForm(); 
            Invalidate();
          }
          else if ((carrier is Rectangle_CellsInView) 
            && distMouse_DownUp <= 3) {
            // Any cells rectangle other than the names one is taken to be the marks one.
            if (id == cellsNames.ID) {ChangeShownNames();}
            else {ChangeShownMarks();}
          }
        }
        else if (e.Button == MouseButtons.Right && distMouse_DownUp <= 3) {
          if (carrier is Group_ElasticFrame) {
            ContextMenuStrip = menuOnGroup;
          }
          else if (carrier is CheckBox_GR) {
            ContextMenuStrip = menuOnCheckBox;
          }
          else if (carrier is Info_Resizable) {
            ContextMenuStrip = menuOnInfo;
          }
        } 
      }
      else if (e.Button == MouseButtons.Right && distMouse_DownUp <= 3) {
        // A right click on empty space offers the form-level font and default-view menu.
        ContextMenuStrip = menuOnEmpty;
      }     
   }

    private void UpdateSourceForm() {         
      // Lets the owner react after the source object has been changed.
      if (Changed != null) {Changed(this, new EventArgs());}
    }

    private void OnMouseMove(object sender, MouseEventArgs e) {
      // Repaints only when the mover reports that something actually moved.
      if (mover.Move(e.Location)) Invalidate();
    }


    /// <summary>
    /// Recomputes each frame from its elements after a modify dialog changed them.
    /// </summary>
    private void GroupsUpdate() {
      groupNames.Update();
      groupMarks.Update();
      groupBody.Update();
      groupAxis.Update();
    }

    // context menu call/appearance/closing

    private void OnContextMenuChanged(object sender, EventArgs e) {
      // Also fires when OnMouseDown resets the property to null, hence the check; the menu appears
      // at the screen position of the press.
      if (ContextMenuStrip != null) {
        CloseTuningForms();
        ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
      }
    }

    /// <summary>
    /// Closes the modify dialogs that the info area, the checkboxes or the groups may have opened.
    /// </summary>
    private void CloseTuningForms() {
      info.CloseTuningForm();

      chboxNamesAll.CloseTuningForm();
      chboxMarksAll.CloseTuningForm();

      chboxSymmetric.CloseTuningForm();

      chboxAxisLong.CloseTuningForm();
      chboxAxisInside.CloseTuningForm();

      groupNames.CloseTuningForm();
      groupMarks.CloseTuningForm();
      groupBody.CloseTuningForm();
      groupAxis.CloseTuningForm();
    }

    /// <summary>
    /// Callback handed to the Modify dialogs so that each change refreshes the frames and repaints.
    /// </summary>
    private void ParamsChanged(object sender, EventArgs ea) {
      GroupsUpdate();
      Invalidate();      
    }


    private void ChangeShownNames() {
      // A negative result means the release point is outside every cell; a release in the third
      // cell gives 2 and toggles ShowName_K.
      int num = cellsNames.OccupiedCell(ptMouse_Up);
      if (num >= 0) {
        switch (num) {
          case 0 : elemSrc.ShowName_A = ! elemSrc.ShowName_A; break;
          case 1 : elemSrc.ShowName_B = ! elemSrc.ShowName_B; break;
          case 2 : elemSrc.ShowName_K = ! elemSrc.ShowName_K; break;
          case 3 : elemSrc.ShowName_M = ! elemSrc.ShowName_M; break;
          case 4 : elemSrc.ShowName_N = ! elemSrc.ShowName_N; break;
        }
        UpdateSourceForm();     
        // Re-reads ShowNames_All into the All checkbox after the single-letter change.
        UpdateBySource_groupNames(); 
        Invalidate();
      }
    }

     private void ChangeShownMarks() {
      int num = cellsMarks.OccupiedCell(ptMouse_Up);
      if (num >= 0) {
        switch (num) {
          case 0 : elemSrc.ShowMark_A = ! elemSrc.ShowMark_A; break;
          case 1 : elemSrc.ShowMark_B = ! elemSrc.ShowMark_B; break;
          case 2 : elemSrc.ShowMark_K = ! elemSrc.ShowMark_K; break;
          case 3 : elemSrc.ShowMark_M = ! elemSrc.ShowMark_M; break;
          case 4 : elemSrc.ShowMark_N = ! elemSrc.ShowMark_N; break;
        }
        UpdateSourceForm(); 
        UpdateBySource_groupMarks(); 
        Invalidate();
      }
    }

    /// <summary>
    /// The dialog starts with the current color; only OK writes the new one back and raises
    /// Changed, while Cancel changes nothing.
    /// </summary>
    private void ChangeColor_PointNames() {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = elemSrc.Color_PointNames;
      if (dlg.ShowDialog() == DialogResult.OK) {
        elemSrc.Color_PointNames = dlg.Color;
        UpdateSourceForm(); 
      }
    }

    private void ChangeColor_PointMarks() {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = elemSrc.Color_PointMarks;
      if (dlg.ShowDialog() == DialogResult.OK) {
        elemSrc.Color_PointMarks = dlg.Color;
        UpdateSourceForm(); 
      }
    }

    private void ChangeColor_Axis() {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = elemSrc.Color_Axis;
      if (dlg.ShowDialog() == DialogResult.OK) {
        elemSrc.Color_Axis = dlg.Color;
        UpdateSourceForm(); 
      }
    }

    /// <summary>
    /// The source's plain Color is the lens body color, edited through the Body group's button.
    /// </summary>
    private void ChangeColor_Body() {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = elemSrc.Color;
      if (dlg.ShowDialog() == DialogResult.OK) {
        elemSrc.Color = dlg.Color;
        UpdateSourceForm(); 
      }
    }

    /// <summary>
    /// Only the font of point names in the source changes; the form's own font is untouched.
    /// </summary>
    private void ChangeFont_PointNames() {
      FontDialog dlg = new FontDialog();
      dlg.Font = elemSrc.Font_PointNames;
      if (dlg.ShowDialog() == DialogResult.OK) {
        elemSrc.Font_PointNames = dlg.Font;
        UpdateSourceForm(); 
      }
    }

    // menu handling

    private void Click_miModify_Group(object sender, EventArgs e) {
      // Opens the tuning dialog for the frame caught on the right-button press, placed at the
      // release point.
      groupPressed.Modify(new EventHandler(ParamsChanged), 
        PointToScreen(ptMouse_Up));
    }

    /// <summary>
    /// Rebuilds just the chosen group at its current location, matched by ID, with Axis taken as
    /// the remaining case, and then refills the mover with the new objects.
    /// </summary>
    private void Click_miDefaultView_Group(object sender, EventArgs e) {
      long id = groupPressed.ID;
      PointF ptLT = groupPressed.Location;

      if (id == groupNames.ID) {DefaultView_groupNames(ptLT);}
      else if (id == groupMarks.ID) {DefaultView_groupMarks(ptLT);}
      else if (id == groupBody.ID) {DefaultView_groupBody(ptLT);}
      else {DefaultView_groupAxis(ptLT);}

      RenewMover();
    }

    private void Click_miModify_CheckBox(object sender, EventArgs e) {
     // Opens the modify dialog for the checkbox caught on the press.
     chboxPressed.Modify(new EventHandler(ParamsChanged), 
        PointToScreen(ptMouse_Up));
    }

    private void Click_miModify_Info(object sender, EventArgs e) {
      // Opens the modify dialog for the info area at the release point.
      info.Modify(new EventHandler(ParamsChanged), 
        PointToScreen(ptMouse_Up));
    }

    /// <summary>
    /// Applies the chosen font to the checkboxes, the group titles and the info area, updates each
    /// frame, and refills the mover; the recalculated cell size applies to cell rectangles built
    /// later by a default view.
    /// </summary>
    private void Click_miFont(object sender, EventArgs e) {
      FontDialog dlg = new FontDialog();
      dlg.Font = fntSelected;
      if (dlg.ShowDialog() == DialogResult.OK) {
        fntSelected = dlg.Font;
        FontRelatedCalculations();

        chboxNamesAll.Font = fntSelected;
        groupNames.TitleFont = fntSelected;
        groupNames.Update();

        chboxMarksAll.Font = fntSelected;
        groupMarks.TitleFont = fntSelected;
        groupMarks.Update();

        chboxSymmetric.Font = fntSelected;
        groupBody.TitleFont = fntSelected;
        groupBody.Update();

        chboxAxisLong.Font = fntSelected;
        chboxAxisInside.Font = fntSelected;
        groupAxis.TitleFont = fntSelected;
        groupAxis.Update();

        info.Font = fntSelected;
        RenewMover();
      }
    }

    /// <summary>
    /// Rebuilds every object and resizes the form, then refills the mover.
    /// </summary>
    private void Click_miDefaultView(object sender, EventArgs e) {      
      DefaultView();
      RenewMover();
    }

    // The form's state into registry and restoring

    private void SaveIntoRegistry() {
      // Same key path as RestoreFromRegistry, so saved and restored data meet.
      string appKey = Form_Main.strRegKey + strAddRegKey; 
      RegistryKey regKey = null;
      try {
        regKey = Registry.CurrentUser.CreateSubKey(appKey);
        if (regKey != null) {
          // Six strings: version, client width, client height, font name, size in points, and
          // style as an int; the restore side requires exactly six.
          string[] strsParams = new string[] { 
            m_version.ToString(),
            ClientSize.Width.ToString(),
            ClientSize.Height.ToString(),
            fntSelected.Name.ToString(),
            fntSelected.SizeInPoints.ToString(),
            ((int)fntSelected.Style).ToString()
          };        
          regKey.SetValue(nameMain, strsParams, RegistryValueKind.MultiString);

          // Each object writes under its own name, and these names must match the ones read in
          // RestoreFromRegistry.
          info.IntoRegistry(regKey, "Info");

          btnClr_Body.IntoRegistry(regKey, "btnClr_Body");
          chboxSymmetric.IntoRegistry(regKey, "chboxSymmetric");

          chboxNamesAll.IntoRegistry(regKey, "chboxNamesAll");
          cellsNames.IntoRegistry(regKey, "cellsNames");
          btnFont.IntoRegistry(regKey, "btnFont");
          btnClr_Names.IntoRegistry(regKey, "btnClr_Names");
          groupNames.IntoRegistry(regKey, "groupNames");

          chboxMarksAll.IntoRegistry(regKey, "chboxMarksAll");
          cellsMarks.IntoRegistry(regKey, "cellsMarks");
          btnClr_Marks.IntoRegistry(regKey, "btnClr_Marks");
          groupMarks.IntoRegistry(regKey, "groupMarks");

          btnClr_Body.IntoRegistry(regKey, "btnClr_Body");
          chboxSymmetric.IntoRegistry(regKey, "chboxSymmetric");
          groupBody.IntoRegistry(regKey, "groupBody");

          chboxAxisLong.IntoRegistry(regKey, "chboxAxisLong");
          chboxAxisInside.IntoRegistry(regKey, "chboxAxisInside");

          btnClr_Axis.IntoRegistry(regKey, "btnClr_Axis");
          groupAxis.IntoRegistry(regKey, "groupAxis");
        }
      }
      catch {}
      finally {
        if (regKey != null) {regKey.Close();}
      }
    }
    ////////////////////////////////////////////////////
    private void RestoreFromRegistry() {
      string appKey = Form_Main.strRegKey + strAddRegKey;
      RegistryKey regKey = null;
      try {
        // A missing key leaves bRestored false and leads to the default view.
        regKey = Registry.CurrentUser.OpenSubKey(appKey);
        if (regKey != null) {
          // A value of another kind makes the cast throw, which the empty catch absorbs, leaving
          // bRestored false.
          string[] strsParams = (string[])regKey.GetValue(nameMain);
          if (strsParams != null 
            && strsParams.Length == 6    // "this" common view  
            && Convert.ToInt32(strsParams[0]) == 817) {
            // Width and height are read from items 1 and 2, and the font from items 3 to 5.
            ClientSize = Auxi_Convert.ToSize(strsParams, 1);

            fntSelected = Auxi_Convert.ToFont(strsParams, 3);

            info = Info_Resizable.FromRegistry(
              this, mover, regKey, "Info");             
            // Each stage returns on a null, leaving bRestored false, so OnLoad builds a full
            // default view that replaces any objects already restored.
            if (fntSelected == null || info == null) {return;}
            // Recomputed before the cells and groups are restored, since they depend on the
            // restored font.
            FontRelatedCalculations();            
  
            chboxNamesAll = CheckBox_GR.FromRegistry( 
              this, mover, regKey, "chboxNamesAll");
            // Drawing delegates are supplied again here because the registry holds only data.
            cellsNames = Rectangle_CellsInView.FromRegistry(
              this, mover, regKey, "cellsNames",
              new Delegate_Draw(DrawCells_groupNames));            
            btnFont = Button_Drawing.FromRegistry( 
              this, mover, regKey, "btnFont",
              new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));               
            btnClr_Names = Button_Drawing.FromRegistry( 
              this, mover, regKey, "btnClr_Names",
              new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));             
            if (chboxNamesAll == null 
              || cellsNames == null || btnFont == null 
              || btnClr_Names == null) {return;}           
            // Groups are restored after their elements, since the frame delegates read those
            // elements.
            groupNames = Group_ElasticFrame.FromRegistry(this, mover, regKey, "groupNames",
              new Delegate_Bounds(ElemsArea_groupNames),
              new Delegate_Draw(DrawElems_groupNames),
              new Delegate_Move(SynchroMove_groupNames),
              new Delegate_IntoMover(IntoMover_groupNames));
            if (groupNames == null) {return;}

            chboxMarksAll = CheckBox_GR.FromRegistry( 
              this, mover, regKey, "chboxMarksAll");
            cellsMarks = Rectangle_CellsInView.FromRegistry(
              this, mover, regKey, "cellsMarks",
              new Delegate_Draw(DrawCells_groupMarks));            
            btnClr_Marks = Button_Drawing.FromRegistry( 
              this, mover, regKey, "btnClr_Marks",
              new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));            
            if (chboxMarksAll == null 
              || cellsMarks == null || btnClr_Marks == null) {return;}
            groupMarks = Group_ElasticFrame.FromRegistry(this, mover, regKey, "groupMarks",
              new Delegate_Bounds(ElemsArea_groupMarks),
              new Delegate_Draw(DrawElems_groupMarks),
              new Delegate_Move(SynchroMove_groupMarks),
              new Delegate_IntoMover(IntoMover_groupMarks));
            if (groupMarks == null) {return;}

            btnClr_Body = Button_Drawing.FromRegistry(this, mover, 
              regKey, "btnClr_Body",
              new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow)); 
            chboxSymmetric = CheckBox_GR.FromRegistry( 
              this, mover, regKey, "chboxSymmetric");
            if (btnClr_Body == null || chboxSymmetric == null) {return;} 
            groupBody = Group_ElasticFrame.FromRegistry(
              this, mover, regKey, "groupBody",
              new Delegate_Bounds(ElemsArea_groupBody), 
              new Delegate_Draw(DrawElems_groupBody), 
              new Delegate_Move(SynchroMove_groupBody), 
              new Delegate_IntoMover(IntoMover_groupBody));
            if (groupBody == null) {return;}

            chboxAxisLong = CheckBox_GR.FromRegistry( 
              this, mover, regKey, "chboxAxisLong");
            chboxAxisInside = CheckBox_GR.FromRegistry( 
              this, mover, regKey, "chboxAxisInside");
            btnClr_Axis = Button_Drawing.FromRegistry(this, mover, 
              regKey, "btnClr_Axis",
              new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow)); 
            if (chboxAxisLong == null || chboxAxisInside == null 
              || btnClr_Axis == null) {return;}
            groupAxis = Group_ElasticFrame.FromRegistry(this, mover, regKey, "groupAxis",
              new Delegate_Bounds(ElemsArea_groupAxis), 
              new Delegate_Draw(DrawElems_groupAxis), 
              new Delegate_Move(SynchroMove_groupAxis), 
              new Delegate_IntoMover(IntoMover_groupAxis));
            if (groupAxis == null) {return;}

            // Reached only when every object came back non-null.
            bRestored = true;
          }
        }
      }
      catch {}
      finally {    
        if (regKey != null) {regKey.Close();}
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // Releases the designer container, which owns the four context menus.
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_Group = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miFont = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnGroup.SuspendLayout();
      this.menuOnCheckBox.SuspendLayout();
      this.menuOnInfo.SuspendLayout();
      this.menuOnEmpty.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuOnGroup
      //       
      this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Group,
            this.toolStripSeparator1,
            this.miDefaultView_Group});
      this.menuOnGroup.Name = "menuOnGroup";
      this.menuOnGroup.ShowImageMargin = false;
      this.menuOnGroup.Size = new System.Drawing.Size(200, 54);
      // 
      // miModify_Group
      // 
      this.miModify_Group.Name = "miModify_Group";
      this.miModify_Group.Size = new System.Drawing.Size(199, 22);
      this.miModify_Group.Text = "Modify group...";
      this.miModify_Group.Click += new System.EventHandler(this.Click_miModify_Group);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(196, 6);
      // 
      // miDefaultView_Group
      // 
      this.miDefaultView_Group.Name = "miDefaultView_Group";
      this.miDefaultView_Group.Size = new System.Drawing.Size(199, 22);
      this.miDefaultView_Group.Text = "Default view (group)";
      this.miDefaultView_Group.Click += new System.EventHandler(this.Click_miDefaultView_Group);
      // 
      // menuOnCheckBox
      // 
      this.menuOnCheckBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_CheckBox});
      this.menuOnCheckBox.Name = "menuOnCheckBox";
      this.menuOnCheckBox.ShowImageMargin = false;
      this.menuOnCheckBox.Size = new System.Drawing.Size(125, 26);
      // 
      // miModify_CheckBox
      // 
      this.miModify_CheckBox.Name = "miModify_CheckBox";
      this.miModify_CheckBox.Size = new System.Drawing.Size(124, 22);
      this.miModify_CheckBox.Text = "Modify...";
      this.miModify_CheckBox.Click += new System.EventHandler(this.Click_miModify_CheckBox);
      // 
      // menuOnInfo
      // 
      this.menuOnInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Info});
      this.menuOnInfo.Name = "menuOnListView";
      this.menuOnInfo.ShowImageMargin = false;
      this.menuOnInfo.Size = new System.Drawing.Size(125, 26);
      // 
      // miModify_Info
      // 
      this.miModify_Info.Name = "miModify_Info";
      this.miModify_Info.Size = new System.Drawing.Size(124, 22);
      this.miModify_Info.Text = "Modify...";
      this.miModify_Info.Click += new System.EventHandler(this.Click_miModify_Info);
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator2,
            this.miDefaultView_Form});
      this.menuOnEmpty.Name = "menuOnEmpty";
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new System.Drawing.Size(194, 76);
      // 
      // miFont
      // 
      this.miFont.Name = "miFont";
      this.miFont.Size = new System.Drawing.Size(193, 22);
      this.miFont.Text = "Font...";
      this.miFont.Click += new System.EventHandler(this.Click_miFont);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(190, 6);
      // 
      // miDefaultView_Form
      // 
      this.miDefaultView_Form.Name = "miDefaultView_Form";
      this.miDefaultView_Form.Size = new System.Drawing.Size(193, 22);
      this.miDefaultView_Form.Text = "Default view (form)";
      this.miDefaultView_Form.Click += new System.EventHandler(this.Click_miDefaultView);
      // 
      // Form_Tuning_Lens_DoubleConvex
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(631, 412);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_Tuning_Lens_DoubleConvex";
      this.ShowIcon = false;
      this.Text = "Tuning double convex lens";
      this.Load += new System.EventHandler(this.OnLoad);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
      this.menuOnGroup.ResumeLayout(false);
      this.menuOnCheckBox.ResumeLayout(false);
      this.menuOnInfo.ResumeLayout(false);
      this.menuOnEmpty.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}

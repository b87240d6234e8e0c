/*
 * Lets the user set how a Lens_PlanoConcave object is drawn: its body color, whether the axis is
 * shown and in what color, which of five point names and marks are shown, and the names' font and
 * colors. Every element is a graphical object that OnPaint draws and that sits in a Mover.
 * OnMouseDown catches an object; OnMouseUp uses the button and the press-to-release distance to
 * decide whether it was a click, then toggles a lens property or opens a dialog and raises
 * Changed. On load the layout comes from the current user's registry or from DefaultView, and it
 * is saved again on closing. InitParams must run before the form loads, because the load path
 * reads the lens.
 */
using MoveGraphLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UserDrivenApplications
{
  /// <summary>
  /// Every element is held in its own field, and the same fields are read by painting, mouse
  /// handling, menu handlers and registry code.
  /// </summary>
  public class Form_Tuning_Lens_ConcaveMeniscus : Form
  {
    /// <summary>
    /// Appended to Form_Main.strRegKey to build the subkey under the current user's hive.
    /// </summary>
    private const string strAddRegKey = "Form_Tuning_Lens_ConcaveMeniscus";
    /// <summary>
    /// Name of the multi-string value that holds the version, client size and font.
    /// </summary>
    private const string nameMain = "Main";

    /// <summary>
    /// Saved with the layout; a stored layout with a different number is not restored.
    /// </summary>
    private int m_version = 817;
    /// <summary>
    /// Screen point given to the constructor; OnLoad places the form near it.
    /// </summary>
    private Point ptMouseInit;
    private IContainer components;
    private ContextMenuStrip menuOnGroup;
    private ToolStripMenuItem miModify_Group;
    private ToolStripSeparator toolStripSeparator1;
    /// <summary>
    /// Backing delegate for the Changed event; UpdateSourceForm invokes it.
    /// </summary>
    private EventHandler changedHandler;
    private ToolStripMenuItem miDefaultView_Group;

    /// <summary>
    /// Each context menu is assigned to ContextMenuStrip in OnMouseUp, according to the type of
    /// object released.
    /// </summary>
    private ContextMenuStrip menuOnCheckBox;
    private ToolStripMenuItem miModify_CheckBox;
    private ContextMenuStrip menuOnComment;
    private ToolStripMenuItem miFont_CommentedControl;
    private ToolStripMenuItem miColor_Comment;
    private ContextMenuStrip menuOnInfo;
    private ToolStripMenuItem miModify_Info;
    private ContextMenuStrip menuOnEmpty;
    private ToolStripMenuItem miFont;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem miDefaultView_Form;

    /// <summary>
    /// The lens being tuned; it stays null until InitParams, yet the load path, the cell drawing
    /// and the click handlers all dereference it.
    /// </summary>
    private Lens_PlanoConcave elemSrc = null;
    /// <summary>
    /// Pen for the grid lines in both letter tables.
    /// </summary>
    private Pen penAuxi = new Pen(Color.DarkGray);  //используется при отображении таблиц символов

    /// <summary>
    /// Holds the movable objects; the position at which each is inserted decides which object
    /// catches the mouse first.
    /// </summary>
    private Mover mover;
    /// <summary>
    /// The distance between these two points separates a click from a drag; ptMouse_Up also picks
    /// the clicked cell and places the tuning forms, while ptMouse_Down places the context menu.
    /// </summary>
    private Point ptMouse_Down, ptMouse_Up;
    /// <summary>
    /// The order of the letters fixes which lens property each cell index toggles.
    /// </summary>
    private string[] strNames = new string[] { "A", "B", "D", "E", "M" };
    /// <summary>
    /// Same order as strNames; its indices match the cases in ChangeShownMarks.
    /// </summary>
    private string[] strMarks = new string[] { "A", "B", "D", "E", "M" };
    /// <summary>
    /// fntSelected is the shared font for all texts; fntTitleDefault is derived from it and used
    /// for group titles when groups are built by default.
    /// </summary>
    private Font fntSelected, fntTitleDefault;
    /// <summary>
    /// Side of a square cell in both letter tables, set by FontRelatedCalculations.
    /// </summary>
    private float m_sizeCell;
    /// <summary>
    /// Set in OnMouseDown and read later by the menu handlers; each keeps the last pressed object
    /// of its kind until another one replaces it.
    /// </summary>
    private Button_GR         btnPressed;
    private CheckBox_GR       chboxPressed;
    private Group_ElasticFrame groupPressed;
    private Rectangle_CellsInView rectcellsPressed;
    private Comment_ToRectangle  cmntPressed;

    /// <summary>
    /// Text shown in the resizable info area.
    /// </summary>
    private string txtInfo = "Rectangle with letters is resizable \nby its right and bottom sides\nand by the bottom-right corner." +
                             "\nMenu can be called anywhere except\nbuttons and rectangles with letters.";

    private Group_ElasticFrame groupAxis, groupNames, groupMarks;
    /// <summary>
    /// Cells whose letter is shown are filled with the selected brush; all other cells get the
    /// form's background color.
    /// </summary>
    private SolidBrush brushCell_Unselected, brushCell_Selected;
    /// <summary>
    /// Color of the letters in both tables, taken from the form's fore color at construction.
    /// </summary>
    private Color clrLettersInCells;

    private Button_Drawing btnClr_Body;
    private CheckBox_GR chboxAxis;
    private Button_Drawing btnClr_Axis;

    private CheckBox_GR chboxNamesAll;
    private Rectangle_CellsInView cellsNames;
    private Button_Drawing btnFont;
    private Button_Drawing btnClr_Names;

    private CheckBox_GR chboxMarksAll;
    private Rectangle_CellsInView cellsMarks;
    private Button_Drawing btnClr_Marks;

    /// <summary>
    /// Side in pixels of every square color and font button.
    /// </summary>
    private int nBtnSize = 30;
    private Info_Resizable info;
    /// <summary>
    /// False until the end of OnLoad.
    /// </summary>
    private bool bAfterInit;
    /// <summary>
    /// True only after RestoreFromRegistry has read every element.
    /// </summary>
    private bool bRestored;

    /// <summary>
    /// Raised after a change to the lens, through UpdateSourceForm.
    /// </summary>
    public event EventHandler Changed
    {
      add { changedHandler += value; }
      remove { changedHandler -= value; }
    }

    /// <summary>
    /// Only the menus, the mover and the font-derived sizes are prepared here; the elements are
    /// created later, in OnLoad.
    /// </summary>
    public Form_Tuning_Lens_ConcaveMeniscus(Point ptMouseScreen)
    {
      InitializeComponent();
		
      ptMouseInit = ptMouseScreen;
      mover = new Mover(this);
      fntSelected = this.Font;
      // Needed before DefaultView, which uses m_sizeCell and fntTitleDefault.
      FontRelatedCalculations();
      brushCell_Unselected = new SolidBrush(this.BackColor);
      brushCell_Selected = new SolidBrush(Color.LightGreen);
      // The cell colors are fixed from the form's colors at this point and are not updated later.
      clrLettersInCells = this.ForeColor;
    }

    /// <summary>
    /// Creates the five context menus with their click handlers and wires the form's load, paint,
    /// mouse, closing and menu-change events.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this.menuOnGroup = new ContextMenuStrip(this.components);
      this.miModify_Group = new ToolStripMenuItem();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.miDefaultView_Group = new ToolStripMenuItem();
      this.menuOnCheckBox = new ContextMenuStrip(this.components);
      this.miModify_CheckBox = new ToolStripMenuItem();
      this.menuOnComment = new ContextMenuStrip(this.components);
      this.miFont_CommentedControl = new ToolStripMenuItem();
      this.miColor_Comment = new ToolStripMenuItem();
      this.menuOnInfo = new ContextMenuStrip(this.components);
      this.miModify_Info = new ToolStripMenuItem();
      this.menuOnEmpty = new ContextMenuStrip(this.components);
      this.miFont = new ToolStripMenuItem();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.miDefaultView_Form = new ToolStripMenuItem();
      this.menuOnGroup.SuspendLayout();
      this.menuOnCheckBox.SuspendLayout();
      this.menuOnComment.SuspendLayout();
      this.menuOnInfo.SuspendLayout();
      this.menuOnEmpty.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuOnGroup
      // 
      this.menuOnGroup.Items.AddRange(new ToolStripItem[] {
            this.miModify_Group,
            this.toolStripSeparator1,
            this.miDefaultView_Group});
      this.menuOnGroup.Name = "menuOnGroup";
      this.menuOnGroup.ShowImageMargin = false;
      this.menuOnGroup.Size = new Size(200, 54);
      // 
      // miModify_Group
      // 
      this.miModify_Group.Name = "miModify_Group";
      this.miModify_Group.Size = new Size(199, 22);
      this.miModify_Group.Text = "Modify group...";
      this.miModify_Group.Click += new EventHandler(this.Click_miModify_Group);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new Size(196, 6);
      // 
      // miDefaultView_Group
      // 
      this.miDefaultView_Group.Name = "miDefaultView_Group";
      this.miDefaultView_Group.Size = new Size(199, 22);
      this.miDefaultView_Group.Text = "Default view (group)";
      this.miDefaultView_Group.Click += new EventHandler(this.Click_miDefaultView_Group);
      // 
      // menuOnCheckBox
      // 
      this.menuOnCheckBox.Items.AddRange(new ToolStripItem[] {
            this.miModify_CheckBox});
      this.menuOnCheckBox.Name = "menuOnCheckBox";
      this.menuOnCheckBox.ShowImageMargin = false;
      this.menuOnCheckBox.Size = new Size(125, 26);
      // 
      // miModify_CheckBox
      // 
      this.miModify_CheckBox.Name = "miModify_CheckBox";
      this.miModify_CheckBox.Size = new Size(124, 22);
      this.miModify_CheckBox.Text = "Modify...";
      this.miModify_CheckBox.Click += new EventHandler(this.Click_miModify_CheckBox);
      // 
      // menuOnComment
      // 
      this.menuOnComment.Items.AddRange(new ToolStripItem[] {
            this.miFont_CommentedControl,
            this.miColor_Comment});
      this.menuOnComment.Name = "menuOnComment";
      this.menuOnComment.ShowImageMargin = false;
      this.menuOnComment.Size = new Size(114, 48);
      // 
      // miFont_CommentedControl
      // 
      this.miFont_CommentedControl.Name = "miFont_CommentedControl";
      this.miFont_CommentedControl.Size = new Size(113, 22);
      this.miFont_CommentedControl.Text = "Font...";
      this.miFont_CommentedControl.Click += new EventHandler(this.Click_miFont_Cmnt);
      // 
      // miColor_Comment
      // 
      this.miColor_Comment.Name = "miColor_Comment";
      this.miColor_Comment.Size = new Size(113, 22);
      this.miColor_Comment.Text = "Color...";
      this.miColor_Comment.Click += new EventHandler(this.Click_miColor_Cmnt);
      // 
      // menuOnInfo
      // 
      this.menuOnInfo.Items.AddRange(new ToolStripItem[] {
            this.miModify_Info});
      this.menuOnInfo.Name = "menuOnListView";
      this.menuOnInfo.ShowImageMargin = false;
      this.menuOnInfo.Size = new Size(125, 26);
      // 
      // miModify_Info
      // 
      this.miModify_Info.Name = "miModify_Info";
      this.miModify_Info.Size = new Size(124, 22);
      this.miModify_Info.Text = "Modify...";
      this.miModify_Info.Click += new EventHandler(this.Click_miModify_Info);
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange(new ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator2,
            this.miDefaultView_Form});
      this.menuOnEmpty.Name = "menuOnEmpty";
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new Size(194, 76);
      // 
      // miFont
      // 
      this.miFont.Name = "miFont";
      this.miFont.Size = new Size(193, 22);
      this.miFont.Text = "Font...";
      this.miFont.Click += new EventHandler(this.Click_miFont);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new Size(190, 6);
      // 
      // miDefaultView_Form
      // 
      this.miDefaultView_Form.Name = "miDefaultView_Form";
      this.miDefaultView_Form.Size = new Size(193, 22);
      this.miDefaultView_Form.Text = "Default view (form)";
      this.miDefaultView_Form.Click += new EventHandler(this.Click_miDefaultView);
      // 
      // Form_Tuning_Lens_ConcaveMeniscus
      // 
      this.AutoScaleDimensions = new SizeF(8F, 16F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(568, 396);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_Tuning_Lens_ConcaveMeniscus";
      this.ShowIcon = false;
      this.Text = "Tuning concave meniscus lens";
      this.Load += new EventHandler(this.OnLoad);
      this.MouseUp += new MouseEventHandler(this.OnMouseUp);
      this.Paint += new PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new MouseEventHandler(this.OnMouseMove);
      this.menuOnGroup.ResumeLayout(false);
      this.menuOnCheckBox.ResumeLayout(false);
      this.menuOnComment.ResumeLayout(false);
      this.menuOnInfo.ResumeLayout(false);
      this.menuOnEmpty.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Links the form and the lens both ways; the lens's TuningForm points back here until the form
    /// closes.
    /// </summary>
    public void InitParams(Lens_PlanoConcave elem_src)
    {
      elemSrc = elem_src;
      elemSrc.TuningForm = this;
    }

    private void OnLoad(object sender, EventArgs e)
    {
      // Restore runs first; DefaultView is needed only when the saved layout is missing, stale or
      // incomplete.
      RestoreFromRegistry();
      if (!bRestored)
        DefaultView();

      // Restored check boxes carry whatever state was saved, so they are overwritten with the
      // lens's current values here.
      UpdateFormView();
      // Fills the mover from the elements just built or restored; until then nothing can be
      // caught.
      RenewMover();
      // From here on RenewMover also repaints; during loading the form is painted anyway.
      bAfterInit = true;

      // Placement near the mouse point passed to the constructor, limited to three quarters of the
      // primary monitor size.
      Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
                                                             SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
    }

    /// <summary>
    /// Tuning forms opened from elements are closed before the layout is saved.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
      // Detaches this form from the lens so the lens no longer refers to a closed window.
      elemSrc.TuningForm = null;
      CloseTuningForms();
      SaveIntoRegistry();
    }

    /// <summary>
    /// Releases the container that owns the context menus, then the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void FontRelatedCalculations()
    {
      // The title font is 1.1 times the selected size, bold and italic; a 10-point font gives an
      // 11-point title.
      fntTitleDefault = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, FontStyle.Bold | FontStyle.Italic);
		SizeF size = Auxi_Geometry.String_Measure(this, "W", fntSelected);
      // A cell is at least 30 pixels and otherwise the larger side of a "W" plus 6; with a "W" of
      // 15 by 20 pixels the cell is 30, with 28 by 26 it is 34.
      m_sizeCell = Math.Max(30F, Math.Max(size.Height, size.Width) + 6);
    }

    /// <summary>
    /// Copies the lens's flags into the three check boxes; the cells need no copy because they read
    /// the lens each time they are painted.
    /// </summary>
    private void UpdateFormView()
    {
      UpdateBySource_groupNames();
      UpdateBySource_groupMarks();
      UpdateBySource_groupAxis();
    }

    /// <summary>
    /// Builds every element anew from the selected font and fixed offsets, replacing whatever
    /// objects the fields held before.
    /// </summary>
    private void DefaultView()
    {
      if (fntSelected == null)
        fntSelected = this.Font;

      // Spaces provides the margins and gaps, which depend on the font.
      Spaces spaces = new Spaces(this, fntSelected);
      float leftSpace = spaces.FormSideSpace;

      // The body button is the only one with a text comment, "Body", and it is placed 20 pixels in
      // from the top and left.
      btnClr_Body = new Button_Drawing(this, mover,
                                       new RectangleF(20, 20, nBtnSize, nBtnSize),
                                       Auxi_Drawing.ButtonTop_Rainbow,
                                       "Body", fntSelected);
      btnClr_Body.Resizing = Resizing.None;

      // The axis group starts two button widths to the right of the body button; with a right edge
      // of 50 that is x = 110.
      DefaultView_groupAxis(new PointF(btnClr_Body.RectAround.Right + 2 * nBtnSize, 20));
      // The group is moved down by its title height so the title drawn above the frame stays
      // inside the form.
      groupAxis.Location = new PointF(groupAxis.Left, spaces.FormTopSpace + groupAxis.TitleProminence);

      // The title height is added again so the Names title does not overlap the Axis frame above
      // it.
      DefaultView_groupNames(new PointF(leftSpace, groupAxis.Bottom + spaces.Ver_betweenFrames + groupAxis.TitleProminence));
      // Names and Marks frames share the same top edge, with a horizontal gap between them.
      DefaultView_groupMarks(new PointF(groupNames.Right + spaces.Hor_betweenFrames, groupNames.FrameArea.Top));

      // The info area goes under whichever of the two table groups ends lower.
      info = new Info_Resizable(this, mover,
                                new PointF(leftSpace, Math.Max(groupNames.Bottom, groupMarks.Bottom) + spaces.Ver_betweenFrames),
                                txtInfo, fntSelected, Color.LightYellow);

      // The client area is sized to the rightmost and lowest element plus the side and bottom
      // margins.
      ClientSize = Size.Round(
        new SizeF(Math.Max(Math.Max(groupAxis.Right, groupMarks.Right), info.Right) + spaces.FormSideSpace,
        info.Bottom + spaces.FormBtmSpace));
    }

    /// <summary>
    /// The color button and the check box are created first, then the group is built around them
    /// through four delegates.
    /// </summary>
    private void DefaultView_groupAxis(PointF ptLT)
    {
      // The button's starting rectangle does not depend on ptLT.
      btnClr_Axis = new Button_Drawing(this, mover, new RectangleF(200, 100, nBtnSize, nBtnSize),
                                       Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Axis.Resizing = Resizing.None;

      // The check box is centred vertically on the color button.
      chboxAxis = new CheckBox_GR(this, mover,new PointF(btnClr_Axis.Right + 20,
                                  Auxi_Geometry.Middle(btnClr_Axis.RectAround).Y - CheckBox_GR.SquareSide / 2), "Show",
                                  fntSelected);

      // The four delegates give the group its elements' area, their drawing, their synchronous
      // move and their insertion into a mover.
      groupAxis = new Group_ElasticFrame(this, mover, ptLT, new GroupGeneralParams(this, fntTitleDefault), "Axis",
                                         ElemsArea_groupAxis, DrawElems_groupAxis, SynchroMove_groupAxis,
                                         IntoMover_groupAxis);

      UpdateBySource_groupAxis();
    }

    private void UpdateBySource_groupAxis()
    {
      chboxAxis.Checked = elemSrc.ShowAxis;
    }

    /// <summary>
    /// Builds the Names group: an "All" check box, the letter table, a color button and a font
    /// button.
    /// </summary>
    private void DefaultView_groupNames(PointF ptLT)
    {
      Spaces spaces = new Spaces(this, fntSelected);
      // The check box is placed 10 pixels right of and below the group's corner.
      chboxNamesAll = new CheckBox_GR(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "All", fntSelected);

      int rows = 2;
      int columns = 3;
      // Two rows by three columns hold the five letters; the extra 2 pixels leave room for the
      // sunken border.
      RectangleF areaCells = new RectangleF(chboxNamesAll.Left, chboxNamesAll.Bottom + spaces.VerMin,
                                            columns * m_sizeCell + 2, rows * m_sizeCell + 2);

      // The table is given five cells, one per letter, and its painting is done by
      // DrawCells_groupNames.
      cellsNames = new Rectangle_CellsInView(this, mover, areaCells, strNames.Length,
                                             m_sizeCell, m_sizeCell, DrawCells_groupNames);

      // The color button sits 20 pixels right of the table and is level with the check box.
      btnClr_Names = new Button_Drawing(this, mover,
                                       new RectangleF(areaCells.Right + 20, chboxNamesAll.Top, nBtnSize, nBtnSize),
                                       Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Names.Resizing = Resizing.None;

      // The font button goes directly under the color button, separated by the minimal vertical
      // gap.
      btnFont = new Button_Drawing(this, mover,
                                       new RectangleF(btnClr_Names.Left, btnClr_Names.Bottom + spaces.VerMin, nBtnSize, nBtnSize),
                                       Auxi_Drawing.ButtonTop_Letters);
      btnFont.Resizing = Resizing.None;

      groupNames = new Group_ElasticFrame(this, mover, ptLT, new GroupGeneralParams(this, fntTitleDefault), "Names",
                                         ElemsArea_groupNames, DrawElems_groupNames, SynchroMove_groupNames,
                                         IntoMover_groupNames);

      UpdateBySource_groupNames();
    }

    /// <summary>
    /// Fills the whole grid with the background, highlights the cells of letters the lens shows,
    /// then draws grid lines, the border and the letters.
    /// </summary>
    public void DrawCells_groupNames(Graphics grfx)
    {
      PointF ptLocationCells = cellsNames.Location;
      int rows = cellsNames.Rows;
      int columns = cellsNames.Columns;
      // Only this many cells are labelled, so the letter index never goes past the five entries of
      // strNames while at least five cells are in view.
      int szCells = cellsNames.MinCellsInView;
      // Cells are square, so the width serves as the height as well.
      float sizeCell = cellsNames.CellWidth;

      // The filled area follows the table's current rows and columns; 3 columns by 2 rows of
      // 30-pixel cells gives 90 by 60 pixels.
      RectangleF arCells = new RectangleF(ptLocationCells.X, ptLocationCells.Y,  columns * sizeCell,
                                          rows * sizeCell);
      grfx.FillRectangle(brushCell_Unselected, arCells);

      // Cell indices 0 to 4 follow the order of strNames: A, B, D, E, M; ChangeShownNames uses the
      // same order.
      if (elemSrc.ShowName_A)
        grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(0));

      if (elemSrc.ShowName_B)
        grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(1));

      if (elemSrc.ShowName_D)
        grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(2));

      if (elemSrc.ShowName_E)
        grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(3));

      if (elemSrc.ShowName_M)
        grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(4));

      float x, y;
      // Lines start at i = 1, so the left and top edges get no grid line and the sunken border
      // outlines them.
      for (int i = 1; i <= columns; i++)
      {
        x = ptLocationCells.X + i * sizeCell;
        grfx.DrawLine(penAuxi, x, arCells.Top, x, arCells.Bottom);
      }

      for (int i = 1; i <= rows; i++)
      {
        y = ptLocationCells.Y + i * sizeCell;
        grfx.DrawLine(penAuxi, arCells.Left, y, arCells.Right, y);
      }
      // The border is drawn after the grid lines so it stays on top of them.
      ControlPaint.DrawBorder3D(grfx, Rectangle.Round(cellsNames.Area), Border3DStyle.Sunken);

      // Each label is centred in its cell.
      for (int i = 0; i < szCells; i++)
        Auxi_Drawing.Text(grfx, strNames[i], fntSelected, 0d, clrLettersInCells, Auxi_Geometry.Middle(cellsNames.CellArea(i)),
                          TextBasis.M);
    }

    /// <summary>
    /// Only the "All" check box takes state from the lens here.
    /// </summary>
    private void UpdateBySource_groupNames()
    {
      chboxNamesAll.Checked = elemSrc.ShowNames_All;
    }

    /// <summary>
    /// Same layout as the Names group, without a font button.
    /// </summary>
    private void DefaultView_groupMarks(PointF ptLT)
    {
      Spaces spaces = new Spaces(this, fntSelected);
      chboxMarksAll = new CheckBox_GR(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "All", fntSelected);

      int rows = 2;
      int columns = 3;
      RectangleF areaCells = new RectangleF(chboxMarksAll.Left, chboxMarksAll.Bottom + spaces.VerMin,
                                            columns * m_sizeCell + 2, rows * m_sizeCell + 2);

      // The table gets five cells and is painted by DrawCells_groupMarks.
      cellsMarks = new Rectangle_CellsInView(this, mover, areaCells, strMarks.Length,
                                             m_sizeCell, m_sizeCell, DrawCells_groupMarks);

      btnClr_Marks = new Button_Drawing(this, mover,
                                       new RectangleF(areaCells.Right + 20, chboxMarksAll.Top, nBtnSize, nBtnSize),
                                       Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Marks.Resizing = Resizing.None;

      groupMarks = new Group_ElasticFrame(this, mover, ptLT, new GroupGeneralParams(this, fntTitleDefault), "Marks",
                                         ElemsArea_groupMarks, DrawElems_groupMarks, SynchroMove_groupMarks,
                                         IntoMover_groupMarks);

      UpdateBySource_groupMarks();
    }

    /// <summary>
    /// Draws the Marks table in the same way as DrawCells_groupNames, using the lens's mark flags
    /// and strMarks.
    /// </summary>
    public void DrawCells_groupMarks(Graphics grfx)
    {
      PointF ptLocationCells = cellsMarks.Location;
      int rows = cellsMarks.Rows;
      int columns = cellsMarks.Columns;
      // Labels go only to cells within this count, as in the Names table.
      int szCells = cellsMarks.MinCellsInView;
      float sizeCell = cellsMarks.CellWidth;

      RectangleF arCells = new RectangleF(ptLocationCells.X, ptLocationCells.Y,  columns * sizeCell,
                                          rows * sizeCell);
      grfx.FillRectangle(brushCell_Unselected, arCells);

      // Cell indices 0 to 4 follow the order of strMarks and match the cases in ChangeShownMarks.
      if (elemSrc.ShowMark_A)
        grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(0));

      if (elemSrc.ShowMark_B)
        grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(1));

      if (elemSrc.ShowMark_D)
        grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(2));

      if (elemSrc.ShowMark_E)
        grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(3));

      if (elemSrc.ShowMark_M)
        grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(4));

      float x, y;
      for (int i = 1; i <= columns; i++)
      {
        x = ptLocationCells.X + i * sizeCell;
        grfx.DrawLine(penAuxi, x, arCells.Top, x, arCells.Bottom);
      }

      for (int i = 1; i <= rows; i++)
      {
        y = ptLocationCells.Y + i * sizeCell;
        grfx.DrawLine(penAuxi, arCells.Left, y, arCells.Right, y);
      }
      ControlPaint.DrawBorder3D(grfx, Rectangle.Round(cellsMarks.Area), Border3DStyle.Sunken);

      for (int i = 0; i < szCells; i++)
        Auxi_Drawing.Text(grfx, strMarks[i], fntSelected, 0d, clrLettersInCells, Auxi_Geometry.Middle(cellsMarks.CellArea(i)),
                          TextBasis.M);
    }

    private void UpdateBySource_groupMarks()
    {
      chboxMarksAll.Checked = elemSrc.ShowMarks_All;
    }

    /// <summary>
    /// The group's frame is placed around the union of its four elements' rectangles.
    /// </summary>
    private RectangleF ElemsArea_groupNames()
    {
      return RectangleF.Union(RectangleF.Union(RectangleF.Union(chboxNamesAll.RectAround, 
             cellsNames.RectAround), btnClr_Names.RectAround), btnFont.RectAround);
    }

    /// <summary>
    /// Moves every element by the group's offset; an element added to the group must also be added
    /// here and in the area, drawing, mover and registry code.
    /// </summary>
    private void SynchroMove_groupNames(int dx, int dy)
    {
      chboxNamesAll.Move(dx, dy);
      cellsNames.Move(dx, dy);
      btnClr_Names.Move(dx, dy);
      btnFont.Move(dx, dy);
    }

    /// <summary>
    /// Elements are drawn in this order, so the font button is drawn last.
    /// </summary>
    private void DrawElems_groupNames(Graphics grfx)
    {
      chboxNamesAll.Draw(grfx);
      cellsNames.Draw(grfx);
      btnClr_Names.Draw(grfx);
      btnFont.Draw(grfx);
    }

    private void IntoMover_groupNames(Mover mv, int iPos)
    {
      // The group is inserted at iPos first and its elements after it at the same position, so
      // each element lands ahead of the frame and is caught before it.
      mv.Insert(iPos, groupNames);
      chboxNamesAll.IntoMover(mv, iPos);
      cellsNames.IntoMover(mv, iPos);
      btnClr_Names.IntoMover(mv, iPos);
      btnFont.IntoMover(mv, iPos);
    }

    /// <summary>
    /// Union of the three element rectangles of the Marks group.
    /// </summary>
    private RectangleF ElemsArea_groupMarks()
    {
      return RectangleF.Union(RectangleF.Union(chboxMarksAll.RectAround, cellsMarks.RectAround), btnClr_Marks.RectAround);
    }

    /// <summary>
    /// Keeps the Marks elements in place relative to their frame when the group is dragged.
    /// </summary>
    private void SynchroMove_groupMarks(int dx, int dy)
    {
      chboxMarksAll.Move(dx, dy);
      cellsMarks.Move(dx, dy);
      btnClr_Marks.Move(dx, dy);
    }

    /// <summary>
    /// Draws the Marks group's elements in the order they are listed.
    /// </summary>
    private void DrawElems_groupMarks(Graphics grfx)
    {
      chboxMarksAll.Draw(grfx);
      cellsMarks.Draw(grfx);
      btnClr_Marks.Draw(grfx);
    }

    /// <summary>
    /// Puts the Marks frame and then its elements at iPos, following the order of
    /// IntoMover_groupNames.
    /// </summary>
    private void IntoMover_groupMarks(Mover mv, int iPos)
    {
      mv.Insert(iPos, groupMarks);
      chboxMarksAll.IntoMover(mv, iPos);
      cellsMarks.IntoMover(mv, iPos);
      btnClr_Marks.IntoMover(mv, iPos);
    }

    /// <summary>
    /// The Axis frame encloses only its check box and color button.
    /// </summary>
    private RectangleF ElemsArea_groupAxis()
    {
      return RectangleF.Union(chboxAxis.RectAround, btnClr_Axis.RectAround);
    }

    /// <summary>
    /// Moves both Axis elements along with their frame.
    /// </summary>
    private void SynchroMove_groupAxis(int dx, int dy)
    {
      chboxAxis.Move(dx, dy);
      btnClr_Axis.Move(dx, dy);
    }

    /// <summary>
    /// Draws the check box first, then the color button.
    /// </summary>
    private void DrawElems_groupAxis(Graphics grfx)
    {
      chboxAxis.Draw(grfx);
      btnClr_Axis.Draw(grfx);
    }

    /// <summary>
    /// Puts the Axis frame and then its two elements at iPos.
    /// </summary>
    private void IntoMover_groupAxis(Mover mv, int iPos)
    {
      mv.Insert(iPos, groupAxis);
      chboxAxis.IntoMover(mv, iPos);
      btnClr_Axis.IntoMover(mv, iPos);
    }

    /// <summary>
    /// Must run again whenever element objects are replaced, because the mover keeps the old
    /// objects otherwise.
    /// </summary>
    private void RenewMover()
    {
      // Objects inserted later at position 0 are caught first, so the body button is caught before
      // the groups and the info area is caught last.
      mover.Clear();
      info.IntoMover(mover, 0);
      groupNames.IntoMover(mover, 0);
      groupMarks.IntoMover(mover, 0);
      groupAxis.IntoMover(mover, 0);
      btnClr_Body.IntoMover(mover, 0);

      if (bAfterInit)
        this.Invalidate();
    }

    /// <summary>
    /// Objects are painted in the reverse of their catching order: the info area is painted first
    /// and the body button last, on top.
    /// </summary>
    private void OnPaint(object sender, PaintEventArgs e)
    {
      Graphics grfx = e.Graphics;

      info.Draw(grfx);
      groupNames.Draw(grfx);
      groupMarks.Draw(grfx);
      groupAxis.Draw(grfx);
      btnClr_Body.Draw(grfx);
    }

    /// <summary>
    /// Only one of the pressed fields is updated, matching the type of the caught object.
    /// </summary>
    private void OnMouseDown(object sender, MouseEventArgs e)
    {
      ptMouse_Down = e.Location;

      // The pressed object is remembered by type so that the context menu handlers know which
      // element to modify.
      if (mover.Catch(e.Location, e.Button))
      {
        GraphicalObject src = mover.CaughtSource;
        int comp = mover.CaughtNode;

        if (src is Group_ElasticFrame)
        {
          groupPressed = src as Group_ElasticFrame;
          groupPressed.Press(e.Location, e.Button, comp);
        }
        else if (src is Rectangle_CellsInView)
        {
          rectcellsPressed = src as Rectangle_CellsInView;
          rectcellsPressed.Press(e.Location, e.Button, comp);
        }
        else if (src is CheckBox_GR)
        {
          chboxPressed = src as CheckBox_GR;
          chboxPressed.Press(e.Location, e.Button, comp);
        }
        else if (src is Button_GR)
        {
          btnPressed = src as Button_GR;
          btnPressed.Press(e.Location, e.Button, comp);
          // Only a button press repaints at once.
          this.Invalidate();
        }
        else if (src is Comment_ToRectangle)
        {
          cmntPressed = src as Comment_ToRectangle;
          cmntPressed.Press(e.Location, e.Button, comp);
        }
        else if (src is Info_Resizable)
          info.Press(e.Location, e.Button, comp);
      }

      // The menu is cleared on every press; OnMouseUp sets it again only for a short right click,
      // and the change of ContextMenuStrip is what shows it.
      this.ContextMenuStrip = null;
    }

    /// <summary>
    /// Left clicks act on buttons, check boxes and cells; right clicks choose a context menu.
    /// </summary>
    private void OnMouseUp(object sender, MouseEventArgs e)
    {
      ptMouse_Up = e.Location;
      // A press and release no more than 3 pixels apart counts as a click; a longer distance is a
      // drag and triggers no action.
      double length = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

      int comp, index;
      // Release returns false when nothing was caught; then a short right click opens the form's
      // general menu.
      if (mover.Release(out comp, out index))
      {
        GraphicalObject src = mover.ReleasedSource;
        // The released object is identified by comparing its ID with the ID of each known element.
        long id = src.ID;

        if (e.Button == MouseButtons.Left)
        {
          // btnPressed was set in OnMouseDown for the same object the mover releases now.
          if (src is Button_GR && btnPressed.Enabled)
          {
            // Pressing at (10,10) and releasing at (12,12) is 2.83 pixels apart, a click;
            // releasing at (14,10) is 4 apart, a drag that changes nothing.
            if (index == Button_GR.Node_Body && length <= 3 )
            {
              if (id == btnFont.ID)
                ChangeFont_PointNames();
              else if (id == btnClr_Names.ID )
                ChangeColor_PointNames();
              else if (id == btnClr_Marks.ID)
                ChangeColor_PointMarks();
              else if (id == btnClr_Axis.ID)
                ChangeColor_Axis();
              else if (id == btnClr_Body.ID)
                ChangeColor_Body();
            }
            
            // The button is unpressed even after a drag, so it never stays drawn as pressed.
            btnPressed.Pressed = false;
            // Changed is raised after any left release on an enabled button, even when no dialog
            // was shown; RenewMover repaints since bAfterInit is set.
            UpdateSourceForm();
            RenewMover();
          }
          else if (src is CheckBox_GR && length <= 3)
          {
            // One assignment toggles the check box and writes the same value to the lens.
            if (id == chboxNamesAll.ID)
              elemSrc.ShowNames_All = chboxNamesAll.Checked = !chboxNamesAll.Checked;
            else if (id == chboxMarksAll.ID)
              elemSrc.ShowMarks_All = chboxMarksAll.Checked = !chboxMarksAll.Checked;
            else if (id == chboxAxis.ID)
              elemSrc.ShowAxis = chboxAxis.Checked = !chboxAxis.Checked;
            
            UpdateSourceForm();
            this.Invalidate();
          }
          else if (src is Rectangle_CellsInView && length <= 3)
          {
            // Any cells object other than cellsNames is taken as cellsMarks, since only these two
            // exist.
            if ( id == cellsNames.ID)
              ChangeShownNames();
            else
              ChangeShownMarks();
          }
        }
        else if (e.Button == MouseButtons.Right && length <= 3)
        {
          // Buttons and cells have no menu; a short right click on them leaves the menu cleared.
          if (src is Group_ElasticFrame)
            this.ContextMenuStrip = menuOnGroup;
          else if (src is CheckBox_GR)
            this.ContextMenuStrip = menuOnCheckBox;
          else if (src is Comment_ToRectangle)
            this.ContextMenuStrip = menuOnComment;
          else if (src is Info_Resizable)
            this.ContextMenuStrip = menuOnInfo;
        }
      }
      else if (e.Button == MouseButtons.Right && length <= 3)
        this.ContextMenuStrip = menuOnEmpty;
    }

    /// <summary>
    /// Nothing happens when the event has no subscribers.
    /// </summary>
    private void UpdateSourceForm()
    {
      if (changedHandler != null)
        changedHandler(this, new EventArgs());
    }

    /// <summary>
    /// The mover moves whatever was caught; the form is repainted only when it reports a move.
    /// </summary>
    private void OnMouseMove(object sender, MouseEventArgs e)
    {
      if (mover.Move(e.Location))
        this.Invalidate();
    }

    /// <summary>
    /// Calls Update on all three groups.
    /// </summary>
    private void GroupsUpdate()
    {
      groupNames.Update();
      groupMarks.Update();
      groupAxis.Update();
    }

    private void OnContextMenuChanged(object sender, EventArgs e)
    {
      // Only a non-null menu is shown; setting it to null in OnMouseDown also raises this event.
      if (this.ContextMenuStrip != null)
      {
        // Any open element tuning form is closed before a menu is shown.
        CloseTuningForms();
        // The menu opens where the mouse was pressed, not at the current cursor.
        this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
      }
    }

    /// <summary>
    /// Closes the tuning forms of the info area, the three check boxes and the three groups;
    /// buttons and cells are not included.
    /// </summary>
    private void CloseTuningForms()
    {
      info.CloseTuningForm();
      chboxNamesAll.CloseTuningForm();
      chboxMarksAll.CloseTuningForm();
      chboxAxis.CloseTuningForm();
      groupNames.CloseTuningForm();
      groupMarks.CloseTuningForm();
      groupAxis.CloseTuningForm();
    }

    /// <summary>
    /// Callback passed to the Modify calls, so edits made in a tuning form are redrawn on this
    /// form.
    /// </summary>
    private void ParamsChanged(object sender, EventArgs ea)
    {
      GroupsUpdate();
      this.Invalidate();
    }

    private void ChangeShownNames()
    {
      // A negative result means the release point is not on a cell, and nothing changes.
      int nCell = cellsNames.OccupiedCell(ptMouse_Up);
      if (nCell >= 0)
      {
        // The cell labelled "B" in DrawCells_groupNames has index 1, so a click on it toggles
        // ShowName_B.
        switch (nCell)
        {
          case 0:
            elemSrc.ShowName_A = !elemSrc.ShowName_A;
          break;

          case 1:
            elemSrc.ShowName_B = !elemSrc.ShowName_B;
          break;

          case 2:
            elemSrc.ShowName_D = !elemSrc.ShowName_D;
          break;

          case 3:
            elemSrc.ShowName_E = !elemSrc.ShowName_E;
          break;

          case 4:
            elemSrc.ShowName_M = !elemSrc.ShowName_M;
          break;
        }

        // Changed is raised first, then the check box is synced and the table repainted.
        UpdateSourceForm();
        // Clicking single cells can change the "All" state on the lens, so the check box is reread
        // from it.
        UpdateBySource_groupNames();
        this.Invalidate();
      }
    }

    /// <summary>
    /// Same steps as ChangeShownNames, applied to the mark flags.
    /// </summary>
    private void ChangeShownMarks()
    {
      int nCell = cellsMarks.OccupiedCell(ptMouse_Up);
      if (nCell >= 0)
      {
        switch (nCell)
        {
          case 0:
            elemSrc.ShowMark_A = !elemSrc.ShowMark_A;
            break;

          case 1:
            elemSrc.ShowMark_B = !elemSrc.ShowMark_B;
            break;

          case 2:
            elemSrc.ShowMark_D = !elemSrc.ShowMark_D;
            break;

          case 3:
            elemSrc.ShowMark_E = !elemSrc.ShowMark_E;
            break;

          case 4:
            elemSrc.ShowMark_M = !elemSrc.ShowMark_M;
            break;
        }

        UpdateSourceForm();
        UpdateBySource_groupMarks();
        this.Invalidate();
      }
    }

    /// <summary>
    /// The dialog opens with the lens's current names color; Cancel changes nothing and raises no
    /// event.
    /// </summary>
    private void ChangeColor_PointNames()
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = elemSrc.Color_PointNames;

      if (cd.ShowDialog() == DialogResult.OK)
      {
        elemSrc.Color_PointNames = cd.Color;
        UpdateSourceForm();
      }
    }

    /// <summary>
    /// Edits the marks color the same way as the names color.
    /// </summary>
    private void ChangeColor_PointMarks()
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = elemSrc.Color_PointMarks;

      if (cd.ShowDialog() == DialogResult.OK)
      {
        elemSrc.Color_PointMarks = cd.Color;
        UpdateSourceForm();
      }
    }

    /// <summary>
    /// Edits the axis color; Changed is raised only on OK.
    /// </summary>
    private void ChangeColor_Axis()
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = elemSrc.Color_Axis;

      if (cd.ShowDialog() == DialogResult.OK)
      {
        elemSrc.Color_Axis = cd.Color;
        UpdateSourceForm();
      }
    }

    /// <summary>
    /// Edits the lens's main Color, the one the "Body" button stands for.
    /// </summary>
    private void ChangeColor_Body()
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = elemSrc.Color;

      if (cd.ShowDialog() == DialogResult.OK)
      {
        elemSrc.Color = cd.Color;
        UpdateSourceForm();
      }
    }

    /// <summary>
    /// The dialog opens with the lens's names font; the new font is passed to the lens only on OK.
    /// </summary>
    private void ChangeFont_PointNames()
    {
      FontDialog fd = new FontDialog();
      fd.Font = elemSrc.Font_PointNames;

      if (fd.ShowDialog() == DialogResult.OK)
      {
        elemSrc.Font_PointNames = fd.Font;
        UpdateSourceForm();
      }
    }

    /// <summary>
    /// groupPressed is the group pressed most recently; its tuning form opens at the release point.
    /// </summary>
    private void Click_miModify_Group(object sender, EventArgs e)
    {
      groupPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
    }

    private void Click_miDefaultView_Group(object sender, EventArgs e)
    {
      // The Axis case is the fallback, reached for any group that is neither Names nor Marks.
      long id_Pr = groupPressed.ID;
      PointF ptLT = groupPressed.Location;

      // The restored group keeps its current top-left corner instead of the default position.
      if (id_Pr == groupNames.ID)
        DefaultView_groupNames(ptLT);
      else if (id_Pr == groupMarks.ID)
        DefaultView_groupMarks(ptLT);
      else
        DefaultView_groupAxis(ptLT);

      // Default view creates new element objects, so the mover must be filled again to refer to
      // them.
      RenewMover();
    }

    /// <summary>
    /// Opens the tuning form of the check box pressed most recently.
    /// </summary>
    private void Click_miModify_CheckBox(object sender, EventArgs e)
    {
      chboxPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
    }

    /// <summary>
    /// Uses cmntPressed; RenewMover is called after the font changes and also repaints.
    /// </summary>
    private void Click_miFont_Cmnt(object sender, EventArgs e)
    {
      FontDialog fd = new FontDialog();
      fd.Font = cmntPressed.Font;

      if (fd.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.Font = fd.Font;
        RenewMover();
      }
    }

    /// <summary>
    /// Only a repaint is needed after a color change, so the mover is left as it is.
    /// </summary>
    private void Click_miColor_Cmnt(object sender, EventArgs e)
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = cmntPressed.Color;

      if (cd.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.Color = cd.Color;
        this.Invalidate();
      }
    }

    /// <summary>
    /// Opens the info area's tuning form; ParamsChanged handles the redraw.
    /// </summary>
    private void Click_miModify_Info(object sender, EventArgs e)
    {
      info.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
    }

    /// <summary>
    /// One font is applied to every text element on the form.
    /// </summary>
    private void Click_miFont(object sender, EventArgs e)
    {
      FontDialog fd = new FontDialog();
      fd.Font = fntSelected;

      if (fd.ShowDialog() == DialogResult.OK)
      {
        fntSelected = fd.Font;
        FontRelatedCalculations();
        // The cell size and title font are recalculated, but existing cell rectangles keep their
        // old size until the default view is rebuilt.
        btnClr_Body.Comment.Font = fntSelected;

        chboxNamesAll.Font = fntSelected;
        // Group titles take fntSelected itself, not the bold italic fntTitleDefault used by the
        // default view.
        groupNames.TitleFont = fntSelected;
        groupNames.Update();

        chboxMarksAll.Font = fntSelected;
        groupMarks.TitleFont = fntSelected;
        groupMarks.Update();

        chboxAxis.Font = fntSelected;
        groupAxis.TitleFont = fntSelected;
        groupAxis.Update();

        // The info area gets the new font as well.
        info.Font = fntSelected;

        RenewMover();
      }
    }

    /// <summary>
    /// Rebuilds every element; the registry is not written until the form closes.
    /// </summary>
    private void Click_miDefaultView(object sender, EventArgs e)
    {
      DefaultView();
      RenewMover();
    }

    private void SaveIntoRegistry()
    {
      // The key is the main application's key with this form's name appended, so every tuning form
      // keeps its own subkey.
      string keyName = Form_Main.strRegKey + Form_Tuning_Lens_ConcaveMeniscus.strAddRegKey;
      Microsoft.Win32.RegistryKey regKey = null;
      // Any error while writing is ignored, so closing goes on without saving the layout.
      try
      {
        regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName);
        if (regKey != null)
        {
          string[] str = { m_version.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString(),
                           fntSelected.Name.ToString(), fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString() };
          // Six strings: version, client width, client height, font name, size in points, style;
          // RestoreFromRegistry reads the size from index 1 and the font from index 3.
          regKey.SetValue(nameMain, str, Microsoft.Win32.RegistryValueKind.MultiString);

          // Each element writes under its own name; these names must match the ones
          // RestoreFromRegistry reads.
          info.IntoRegistry(regKey, "Info");

          // The body button is stored on its own, outside any group.
          btnClr_Body.IntoRegistry(regKey, "btnClr_Body");

          // Each group's elements are stored before the group itself.
          chboxNamesAll.IntoRegistry(regKey, "chboxNamesAll");
          cellsNames.IntoRegistry(regKey, "cellsNames");
          btnFont.IntoRegistry(regKey, "btnFont");
          btnClr_Names.IntoRegistry(regKey, "btnClr_Names");
          groupNames.IntoRegistry(regKey, "groupNames");

          chboxMarksAll.IntoRegistry(regKey, "chboxMarksAll");
          cellsMarks.IntoRegistry(regKey, "cellsMarks");
          btnClr_Marks.IntoRegistry(regKey, "btnClr_Marks");
          groupMarks.IntoRegistry(regKey, "groupMarks");

          chboxAxis.IntoRegistry(regKey, "chboxAxis");
          btnClr_Axis.IntoRegistry(regKey, "btnClr_Axis");
          groupAxis.IntoRegistry(regKey, "groupAxis");
        }
      }
      catch { }
      finally
      {
        if (regKey != null)
          regKey.Close();
      }
    }

    /// <summary>
    /// Reads the layout saved by SaveIntoRegistry and sets bRestored only when every element was
    /// read.
    /// </summary>
    private void RestoreFromRegistry()
    {
      string keyName = Form_Main.strRegKey + Form_Tuning_Lens_ConcaveMeniscus.strAddRegKey;
      Microsoft.Win32.RegistryKey regKey = null;
      try
      {
        regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName);
        if (regKey != null)
        {
          // A value that is not a string array, or a version that is not a number, throws; the
          // exception is caught and bRestored stays false.
          string[] str = (string[])regKey.GetValue(nameMain);
          // The stored value must have exactly six entries and carry the same m_version; any other
          // layout is ignored, so changing the saved field list needs a new m_version value.
          if (str != null && str.Length == 6 && Convert.ToInt32(str[0]) == m_version)
          {
            // The size is read from entries 1 and 2, and the font from entries 3 to 5 in the order
            // they were saved.
            ClientSize = Auxi_Convert.ToSize(str, 1);
            fntSelected = Auxi_Convert.ToFont(str, 3);

            // The info area is read first, matching the order of saving.
            info = Info_Resizable.FromRegistry(this, mover, regKey, "Info");

            btnClr_Body = Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Body", Auxi_Drawing.ButtonTop_Rainbow);
            // Any null restored part returns before bRestored is set, so OnLoad falls back to
            // DefaultView and rebuilds every element from scratch.
            if (fntSelected == null || info == null || btnClr_Body == null)
              return;

            // Cell size depends on fntSelected, so it has to be recomputed after the restored font
            // is read and before cellsNames and cellsMarks are drawn.
            FontRelatedCalculations();

            chboxNamesAll = CheckBox_GR.FromRegistry(this, mover, regKey, "chboxNamesAll");
            // The cell painting delegate is passed again on restore.
            cellsNames = Rectangle_CellsInView.FromRegistry(this, mover, regKey, "cellsNames", DrawCells_groupNames);
            btnFont = Button_Drawing.FromRegistry(this, mover, regKey, "btnFont", Auxi_Drawing.ButtonTop_Letters);
            btnClr_Names = Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Names", Auxi_Drawing.ButtonTop_Rainbow);
            if (chboxNamesAll == null || cellsNames == null || btnFont == null || btnClr_Names == null)
              return;

            // Each group is read after its elements and receives the same four delegates that
            // DefaultView gives it.
            groupNames = Group_ElasticFrame.FromRegistry(this, mover, regKey, "groupNames",
                                                       ElemsArea_groupNames, DrawElems_groupNames, SynchroMove_groupNames,
                                                       IntoMover_groupNames);
            if (groupNames == null)
              return;

            chboxMarksAll = CheckBox_GR.FromRegistry(this, mover, regKey, "chboxMarksAll");
            cellsMarks = Rectangle_CellsInView.FromRegistry(this, mover, regKey, "cellsMarks", DrawCells_groupMarks);
            btnClr_Marks = Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Marks", Auxi_Drawing.ButtonTop_Rainbow);
            if (chboxMarksAll == null || cellsMarks == null || btnClr_Marks == null)
              return;

            // The Marks group gets its delegates again in the same way.
            groupMarks = Group_ElasticFrame.FromRegistry(this, mover, regKey, "groupMarks",
                                                       ElemsArea_groupMarks, DrawElems_groupMarks, SynchroMove_groupMarks,
                                                       IntoMover_groupMarks);
            if (groupMarks == null)
              return;

            chboxAxis = CheckBox_GR.FromRegistry(this, mover, regKey, "chboxAxis");
            btnClr_Axis = Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Axis", Auxi_Drawing.ButtonTop_Rainbow);
            if (chboxAxis == null || btnClr_Axis == null)
              return;

            // The Axis group is read last; its success completes the restore.
            groupAxis = Group_ElasticFrame.FromRegistry(this, mover, regKey, "groupAxis",
                                            ElemsArea_groupAxis, DrawElems_groupAxis, SynchroMove_groupAxis,
                                            IntoMover_groupAxis);
            if (groupAxis == null)
              return;

            // Set only after every element was read; a partial restore leaves this false.
            bRestored = true;
          }
        }
      }
      catch { }
      finally
      {
        // The key is closed whether reading succeeded, stopped early or failed.
        if (regKey != null)
          regKey.Close();
      }
    }
  }
}

/*
 * Lets the user tune how a Lens_PlanoConvex is drawn: colors of body, axis, point names and marks,
 * the names' font, and which point names and marks are shown. Every control is a graphical object
 * painted in OnPaint and registered in one Mover, so mouse presses, moves and releases pass
 * through the mover and are dispatched by the type and ID of the caught object. Each change is
 * written straight into the source lens and announced through the Changed event. InitParams must
 * be called before the form loads, because OnLoad reads the source; layout and font are restored
 * from the registry on load, or else built by DefaultView, and saved on close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using MoveGraphLibrary;





namespace UserDrivenApplications
  {
  /// <summary>
  /// Keeps a two-way link with its source: InitParams stores the lens and sets the lens's
  /// TuningForm to this form, and OnFormClosing sets that back to null.
  /// </summary>
  public class Form_Tuning_Lens_PlanoConvex : Form
    {
/////////////////////////////////////////////////
// Object-source lifetime connection............
/////////////////////////////////////////////////
    const string strAddRegKey = "Form_Tuning_Lens_PlanoConvex";

    /// <summary>
    /// Saved as the first string of the "Main" value; RestoreFromRegistry accepts saved data only
    /// when that string equals this number, so changing it makes every earlier saved layout fall
    /// back to DefaultView.
    /// </summary>
    private int m_version = 817; // для IntoRegistry and FromRegistry

    /// <summary>
    /// Name of the registry value that holds the six-string array of version, client size and font.
    /// </summary>
    const string nameMain = "Main";

    /// <summary>
    /// Screen point passed in by the caller and used only in OnLoad to place the form.
    /// </summary>
    Point ptMouseInit;


    /// <summary>
    /// Raised by UpdateSourceForm after the source lens has been changed, and only if someone has
    /// subscribed.
    /// </summary>
    public event EventHandler Changed;

    /// <summary>
    /// Set by InitParams; read during load, painting and every click, so it must not be null once
    /// the form is shown.
    /// </summary>
    private Lens_PlanoConvex elemSrc;

    /// <summary>
    /// Holds every movable object of the form; rebuilt from scratch by RenewMover whenever objects
    /// are created or replaced.
    /// </summary>
    Mover mover;

    /// <summary>
    /// Stored on each press; the context menu is shown at this point and its distance to ptMouse_Up
    /// decides click versus drag.
    /// </summary>
    Point ptMouse_Down;
    /// <summary>
    /// Stored on each release; used to find the clicked cell and to place tuning forms opened from
    /// the menus.
    /// </summary>
    Point ptMouse_Up;

    /// <summary>
    /// Letters drawn in the name cells; index n labels cell n, and the same order (A, B, C, D, M)
    /// is hard-coded in DrawCells_groupNames and ChangeShownNames, so the three must change
    /// together.
    /// </summary>
    string[] strNames = { "A", "B", "C", "D", "M" };
    /// <summary>
    /// Letters of the mark cells, with the same index-to-cell rule as strNames and
    /// ChangeShownMarks.
    /// </summary>
    string[] strMarks = { "A", "B", "C", "D", "M" };

    /// <summary>
    /// Font of all texts on the form; changed from the empty-place menu and saved to the registry.
    /// </summary>
    Font fntSelected;
    Font fntTitleDefault;
    /// <summary>
    /// Side of one square cell in the letter grids, set by FontRelatedCalculations and used only
    /// when new cell rectangles are built.
    /// </summary>
    float m_sizeCell;

    /// <summary>
    /// The objects pressed most recently, one field per kind; they keep their value after release,
    /// so the menu handlers opened by a right click can act on them.
    /// </summary>
    Button_GR btnPressed;
    CheckBox_GR chboxPressed;
    Group_ElasticFrame groupPressed;
    Rectangle_CellsInView rectcellsPressed;
    Comment_ToRectangle cmntPressed;

    /// <summary>
    /// The three groups, each wrapping its own check box, buttons and, for names and marks, a grid
    /// of letter cells.
    /// </summary>
    Group_ElasticFrame groupAxis;
    Group_ElasticFrame groupNames;
    Group_ElasticFrame groupMarks;

    /// <summary>
    /// Draws the lines between cells in both grids.
    /// </summary>
    Pen penAuxi = new Pen(Color.DarkGray);

    /// <summary>
    /// Fills for cells whose item is hidden (form background) or shown (light green).
    /// </summary>
    SolidBrush brushCell_Unselected;
    SolidBrush brushCell_Selected;
    Color clrLettersInCells;

    /// <summary>
    /// Stays false until OnLoad has finished, so RenewMover does not invalidate during the first
    /// build.
    /// </summary>
    bool bAfterInit = false;
    /// <summary>
    /// Set only when every object has been read back from the registry; otherwise OnLoad builds the
    /// default view.
    /// </summary>
    bool bRestored = false;



    public Form_Tuning_Lens_PlanoConvex(Point ptMouseScreen)
      {
      // Must run first: it creates the menus and wires the Load, Paint and mouse handlers used by
      // everything below.
      InitializeComponent();

      this.ptMouseInit = ptMouseScreen;
      mover = new Mover(this);
      fntSelected = this.Font;
      // Needs fntSelected, so it comes after the font is taken from the form.
      FontRelatedCalculations();

      brushCell_Unselected = new SolidBrush(this.BackColor);
      brushCell_Selected = new SolidBrush(Color.LightGreen);
      clrLettersInCells = this.ForeColor;
      }



    /// <summary>
    /// Call before the form is shown; OnLoad reads ShowAxis and the other flags from this source.
    /// </summary>
    public void InitParams(Lens_PlanoConvex elem_src)
      {
      elemSrc = elem_src;
      elemSrc.TuningForm = this;
      }



    private void OnLoad(object sender, EventArgs e)
      {
      // On success this replaces all objects and sets bRestored; on any failure DefaultView
      // rebuilds everything, so partly restored objects are never used.
      RestoreFromRegistry();

      if (!bRestored)
        {
        DefaultView();
        }
      // Copies the check-box states from the source, since saved check boxes may not match the
      // lens's current flags.
      UpdateFormView();

      // Objects exist only now, whether restored or default, so they can be registered for mouse
      // handling.
      RenewMover();

      this.bAfterInit = true;

      // Places the form through Auxi_Common.FormPosition from the initial mouse point with three
      // quarters of the primary monitor size; on a 1920 x 1080 screen that is 1440 and 810.
      this.Location = Auxi_Common.FormPosition(this, ptMouseInit,
        SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
        SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
      }



    private void OnFormClosing(object sender, FormClosingEventArgs e)
      {
      // Breaks the link set in InitParams before anything else, so the lens no longer points at a
      // closing form.
      this.elemSrc.TuningForm = null;

      // Closes any tuning forms still open for the inner objects before the layout is saved.
      CloseTuningForms();

      SaveIntoRegistry();
      }





///////////////////////////////////////////////////



    Button_Drawing btnClr_Body;

    CheckBox_GR chboxAxis;
    Button_Drawing btnClr_Axis;

    CheckBox_GR chboxNamesAll;
    Rectangle_CellsInView cellsNames;
    Button_Drawing btnFont;
    Button_Drawing btnClr_Names;

    CheckBox_GR chboxMarksAll;
    Rectangle_CellsInView cellsMarks;
    Button_Drawing btnClr_Marks;

    /// <summary>
    /// Resizable information block shown below the groups with txtInfo.
    /// </summary>
    Info_Resizable info;

    string txtInfo = "Rectangle with letters is resizable " +
      "\n" +
      "by its right and bottom sides" +
      "\n" +
      "and by the bottom-right corner." +
      "\n" +
      "Menu can be called anywhere except" +
      "\n" +
      "buttons and rectangles with letters.";



    /// <summary>
    /// Derives the bold italic group title font at 1.1 times the selected size (10 pt gives 11 pt)
    /// and the cell side from the size of "W".
    /// </summary>
    private void FontRelatedCalculations()
      {
      fntTitleDefault = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, 
        FontStyle.Bold | FontStyle.Italic);

      SizeF szMeasureW = Auxi_Geometry.String_Measure(this, "W", fntSelected);
      // The cell side is the larger side of "W" plus 6, but at least 30: a 12 x 16 measure gives
      // max(30, 22) = 30, a 28 x 30 measure gives 36.
      m_sizeCell = (float)Math.Max(30, Math.Max(szMeasureW.Height, szMeasureW.Width) + 6);
      }



    /// <summary>
    /// Side in pixels of every square color or font button.
    /// </summary>
    int nBtnSize = 30;


    /// <summary>
    /// Syncs only the three "All" check boxes with the source; the cells read their state from the
    /// source each time they are painted.
    /// </summary>
    private void UpdateFormView()
      {
      UpdateBySource_groupNames();
      UpdateBySource_groupMarks();
      UpdateBySource_groupAxis();
      }



    /// <summary>
    /// Builds every object anew at its default place and sizes the client area to hold them; order
    /// matters because each group is placed from the bounds of the one built before it.
    /// </summary>
    private void DefaultView()
      {
      if (fntSelected == null)
        {
        // fntSelected can be null after a failed registry read, which may have assigned it.
        fntSelected = Font;
        }

      Spaces spcs = new Spaces(this, fntSelected);
      float xLeft = spcs.FormSideSpace;

      btnClr_Body = new Button_Drawing(this, mover, new RectangleF(20, 20, nBtnSize, nBtnSize),
        Auxi_Drawing.ButtonTop_Rainbow, "Body", fntSelected);
      btnClr_Body.Resizing = Resizing.None;

      // Axis group starts two button widths to the right of the body button.
      DefaultView_groupAxis(new PointF(btnClr_Body.RectAround.Right + 2 * nBtnSize, 20));
      // Keeps the group's Left but moves it down so its title, which rises above the frame, stays
      // below the form's top space.
      groupAxis.Location = new PointF(groupAxis.Left, spcs.FormTopSpace + groupAxis.TitleProminence);

      // Names group goes below the axis group at the left side space.
      DefaultView_groupNames(new PointF(xLeft, groupAxis.Bottom + spcs.Ver_betweenFrames + groupAxis.TitleProminence));

      // Marks group goes right of the names group with its frame top aligned to the names frame.
      DefaultView_groupMarks(new PointF(groupNames.Right + spcs.Hor_betweenFrames, groupNames.FrameArea.Top));

      // The info block goes below whichever of the two lower groups reaches further down.
      info = new Info_Resizable(this, mover, new PointF(xLeft, Math.Max(groupNames.Bottom, groupMarks.Bottom) + spcs.Ver_betweenFrames), txtInfo, fntSelected, Color.LightYellow);

      // Client width reaches the right-most of axis group, marks group and info; height reaches
      // the info bottom; both add the form margins.
      ClientSize = Size.Round(new SizeF(Math.Max(Math.Max(groupAxis.Right, groupMarks.Right), info.Right) + spcs.FormSideSpace, info.Bottom + spcs.FormBtmSpace));
      }



    /// <summary>
    /// Creates the axis color button and "Show" check box, then the group that frames them via the
    /// four delegates passed to it.
    /// </summary>
    private void DefaultView_groupAxis(PointF ptLT)
      {
      btnClr_Axis = new Button_Drawing(this, mover, new RectangleF(200, 100, nBtnSize, nBtnSize),
        Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Axis.Resizing = Resizing.None;

      // Places the check box 20 pixels right of the button and centers its square vertically on
      // the button's middle.
      chboxAxis = new CheckBox_GR(this, mover, new PointF(btnClr_Axis.Right + 20,
        (Auxi_Geometry.Middle(btnClr_Axis.RectAround)).Y - CheckBox_GR.SquareSide / 2),
        "Show", fntSelected);

      groupAxis = new Group_ElasticFrame(this, mover, ptLT, new GroupGeneralParams(this, fntTitleDefault), "Axis",
        ElemsArea_groupAxis, DrawElems_groupAxis, SynchroMove_groupAxis, IntoMover_groupAxis);

      // Needs elemSrc, so the source must be set before any default view is built.
      UpdateBySource_groupAxis();
      }



    private void UpdateBySource_groupAxis()
      {
      // Only the check box is synced; the axis color is read from the source when the color dialog
      // opens.
      chboxAxis.Checked = elemSrc.ShowAxis;
      }



    private void DefaultView_groupNames(PointF ptLT)
      {
      Spaces spcs = new Spaces(this, fntSelected);

      chboxNamesAll = new CheckBox_GR(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "All",
        fntSelected);

      // Grid of 2 x 3 = 6 cells for 5 letters, so one cell stays empty; the 2 extra pixels add
      // room around the cells, e.g. with a 30 cell the rectangle is 92 x 62.
      const int nRows = 2;
      const int nColumns = 3;
      RectangleF rectcells = new RectangleF(chboxNamesAll.Left, chboxNamesAll.Bottom + spcs.VerMin,
         nColumns * m_sizeCell + 2, nRows * m_sizeCell + 2);
      // strNames.Length gives the count of cells that get a letter; DrawCells_groupNames paints
      // them.
      this.cellsNames = new Rectangle_CellsInView(this, mover, rectcells, strNames.Length, m_sizeCell, m_sizeCell, DrawCells_groupNames);

      // The color button stands 20 pixels right of the grid, level with the check box, and the
      // font button below it.
      btnClr_Names = new Button_Drawing(this, mover, new RectangleF(rectcells.Right + 20, chboxNamesAll.Top, nBtnSize, nBtnSize),
        Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Names.Resizing = Resizing.None;

      btnFont = new Button_Drawing(this, mover, new RectangleF(btnClr_Names.Left, btnClr_Names.Bottom + spcs.VerMin,
        nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Letters);
      btnFont.Resizing = Resizing.None;


      // The group gets four delegates: one returns the bounds of its elements, one draws them, one
      // moves them with the frame and one registers them in the mover.
      groupNames = new Group_ElasticFrame(this, mover, ptLT, new GroupGeneralParams(this, fntTitleDefault), "Names",
        ElemsArea_groupNames, DrawElems_groupNames, SynchroMove_groupNames, IntoMover_groupNames);

      UpdateBySource_groupNames();
      }



    private void UpdateBySource_groupNames()
      {
      chboxNamesAll.Checked = elemSrc.ShowNames_All;
      }



    /// <summary>
    /// Same layout as the names group but without a font button.
    /// </summary>
    private void DefaultView_groupMarks(PointF ptLT)
      {
      Spaces spcs = new Spaces(this, fntSelected);

      chboxMarksAll = new CheckBox_GR(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10),
        "All", fntSelected);

      // Same 2 x 3 grid as for names: 5 letters in 6 cells.
      const int nRows = 2;
      const int nColumns = 3;
      RectangleF rectcells = new RectangleF(chboxMarksAll.Left, chboxMarksAll.Bottom + spcs.VerMin,
         nColumns * m_sizeCell + 2, nRows * m_sizeCell + 2);
      this.cellsMarks = new Rectangle_CellsInView(this, mover, rectcells, strMarks.Length, m_sizeCell,
        m_sizeCell, DrawCells_groupMarks);

      btnClr_Marks = new Button_Drawing(this, mover, new RectangleF(rectcells.Right + 20, chboxMarksAll.Top, nBtnSize, nBtnSize),
        Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Marks.Resizing = Resizing.None;

 
      groupMarks = new Group_ElasticFrame(this, mover, ptLT, new GroupGeneralParams(this, fntTitleDefault), "Marks",
        ElemsArea_groupMarks, DrawElems_groupMarks, SynchroMove_groupMarks, IntoMover_groupMarks);

      UpdateBySource_groupMarks();
      }



    private void UpdateBySource_groupMarks()
      {
      chboxMarksAll.Checked = elemSrc.ShowMarks_All;
      }



    /// <summary>
    /// Paint callback of the name grid: fills all cells unselected, marks the shown names in green,
    /// draws the lines and border, then centers a letter in each cell.
    /// </summary>
    public void DrawCells_groupNames(Graphics grfx)
      {
      PointF pt = this.cellsNames.Location;
      int nRows = this.cellsNames.Rows;
      int nColumns = this.cellsNames.Columns;
      // Count of cells that get letters; strNames[n] below needs this to be no more than the 5
      // letters.
      int nTotal = this.cellsNames.MinCellsInView;

      float sizeCell = cellsNames.CellWidth;
      RectangleF rect = new RectangleF(pt.X, pt.Y, nColumns * sizeCell, nRows * sizeCell);
      grfx.FillRectangle(brushCell_Unselected, rect);

      if (elemSrc.ShowName_A)
        {
        // Cell indices 0 to 4 map to A, B, C, D, M, the same order ChangeShownNames uses when
        // toggling.
        grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(0));
        }

      if (elemSrc.ShowName_B)
        {
        grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(1));
        }

      if (elemSrc.ShowName_C)
        {
        grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(2));
        }

      if (elemSrc.ShowName_D)
        {
        grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(3));
        }

      if (elemSrc.ShowName_M)
        {
        grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(4));
        }


      float x, y;
      // Loops start at 1, so the lines are drawn at the right and bottom of each column and row,
      // including the outer edge under the 3D border.
      for (int iColumn = 1; iColumn <= nColumns; iColumn++)
        {
        x = pt.X + iColumn * sizeCell;
        grfx.DrawLine(penAuxi, x, rect.Top, x, rect.Bottom);
        }
      for (int iRow = 1; iRow <= nRows; iRow++)
        {
        y = pt.Y + iRow * sizeCell;
        grfx.DrawLine(penAuxi, rect.Left, y, rect.Right, y);
        }

      ControlPaint.DrawBorder3D(grfx, Rectangle.Round(cellsNames.Area), Border3DStyle.Sunken);


      // Letters are drawn last so that the fills and lines do not cover them.
      for (int n = 0; n < nTotal; n++)
        {
        Auxi_Drawing.Text(grfx, strNames[n], fntSelected, 0.0, clrLettersInCells,
          Auxi_Geometry.Middle(cellsNames.CellArea(n)), TextBasis.M);
        }
      }



    /// <summary>
    /// Paint callback of the mark grid, the same steps as DrawCells_groupNames but reading the
    /// ShowMark flags and strMarks.
    /// </summary>
    public void DrawCells_groupMarks(Graphics grfx)
      {
      PointF pt = this.cellsMarks.Location;
      int nRows = this.cellsMarks.Rows;
      int nColumns = this.cellsMarks.Columns;
      int nTotal = this.cellsMarks.MinCellsInView;

      float sizeCell = cellsMarks.CellWidth;
      RectangleF rect = new RectangleF(pt.X, pt.Y, nColumns * sizeCell, nRows * sizeCell);
      grfx.FillRectangle(brushCell_Unselected, rect);

      // Indices 0 to 4 map to A, B, C, D, M, the same order ChangeShownMarks uses.
      if (elemSrc.ShowMark_A)
        {
        grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(0));
        }

      if (elemSrc.ShowMark_B)
        {
        grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(1));
        }

      if (elemSrc.ShowMark_C)
        {
        grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(2));
        }

      if (elemSrc.ShowMark_D)
        {
        grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(3));
        }

      if (elemSrc.ShowMark_M)
        {
        grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(4));
        }


      float x, y;
      for (int iColumn = 1; iColumn <= nColumns; iColumn++)
        {
        x = pt.X + iColumn * sizeCell;
        grfx.DrawLine(penAuxi, x, rect.Top, x, rect.Bottom);
        }
      for (int iRow = 1; iRow <= nRows; iRow++)
        {
        y = pt.Y + iRow * sizeCell;
        grfx.DrawLine(penAuxi, rect.Left, y, rect.Right, y);
        }

      ControlPaint.DrawBorder3D(grfx, Rectangle.Round(cellsMarks.Area), Border3DStyle.Sunken);


      for (int n = 0; n < nTotal; n++)
        {
        Auxi_Drawing.Text(grfx, strMarks[n], fntSelected, 0.0, clrLettersInCells,
          Auxi_Geometry.Middle(cellsMarks.CellArea(n)), TextBasis.M);
        }
      }



    /// <summary>
    /// Bounds of all four elements of the names group, which the frame uses to wrap around them.
    /// </summary>
    private RectangleF ElemsArea_groupNames()
      {
      return RectangleF.Union(RectangleF.Union(RectangleF.Union(chboxNamesAll.RectAround, cellsNames.RectAround),
        btnClr_Names.RectAround), btnFont.RectAround);
      }



    /// <summary>
    /// Shifts every element by the same offset as the frame, so the group moves as one piece; a new
    /// element must be added here and in the three sibling methods.
    /// </summary>
    private void SynchroMove_groupNames(int dx, int dy)
      {
      chboxNamesAll.Move(dx, dy);

      cellsNames.Move(dx, dy);

      btnClr_Names.Move(dx, dy);
      btnFont.Move(dx, dy);
      }



    private void DrawElems_groupNames(Graphics grfx)
      {
      chboxNamesAll.Draw(grfx);

      cellsNames.Draw(grfx);

      btnClr_Names.Draw(grfx);
      btnFont.Draw(grfx);
      }



    /// <summary>
    /// Inserts the group first and then each element at the same position, so every element lands
    /// ahead of the group in the mover's list.
    /// </summary>
    private void IntoMover_groupNames(Mover mv, int iPos)
      {
      mv.Insert(iPos, groupNames);

      chboxNamesAll.IntoMover(mv, iPos);

      cellsNames.IntoMover(mv, iPos);

      btnClr_Names.IntoMover(mv, iPos);
      btnFont.IntoMover(mv, iPos);
      }



    /// <summary>
    /// Union of the three marks-group elements; unlike the names group there is no font button.
    /// </summary>
    private RectangleF ElemsArea_groupMarks()
      {
      return RectangleF.Union(RectangleF.Union(chboxMarksAll.RectAround, cellsMarks.RectAround),
        btnClr_Marks.RectAround);
      }



    private void SynchroMove_groupMarks(int dx, int dy)
      {
      chboxMarksAll.Move(dx, dy);

      cellsMarks.Move(dx, dy);

      btnClr_Marks.Move(dx, dy);
      }



    private void DrawElems_groupMarks(Graphics grfx)
      {
      chboxMarksAll.Draw(grfx);

      cellsMarks.Draw(grfx);

      btnClr_Marks.Draw(grfx);
      }



    private void IntoMover_groupMarks(Mover mv, int iPos)
      {
      mv.Insert(iPos, groupMarks);

      chboxMarksAll.IntoMover(mv, iPos);

      cellsMarks.IntoMover(mv, iPos);

      btnClr_Marks.IntoMover(mv, iPos);
      }



    private RectangleF ElemsArea_groupAxis()
      {
      return RectangleF.Union(chboxAxis.RectAround, btnClr_Axis.RectAround);
      }



    private void SynchroMove_groupAxis(int dx, int dy)
      {
      chboxAxis.Move(dx, dy);

      btnClr_Axis.Move(dx, dy);
      }



    private void DrawElems_groupAxis(Graphics grfx)
      {
      chboxAxis.Draw(grfx);

      btnClr_Axis.Draw(grfx);
      }



    private void IntoMover_groupAxis(Mover mv, int iPos)
      {
      mv.Insert(iPos, groupAxis);

      chboxAxis.IntoMover(mv, iPos);

      btnClr_Axis.IntoMover(mv, iPos);
      }



    /// <summary>
    /// Because every call inserts at position 0, objects registered later sit ahead of earlier ones
    /// in the mover's list; here btnClr_Body ends up in front and info at the end.
    /// </summary>
    private void RenewMover()
      {
      mover.Clear();

      info.IntoMover(mover, 0);

      groupNames.IntoMover(mover, 0);
      groupMarks.IntoMover(mover, 0);
      groupAxis.IntoMover(mover, 0);

      btnClr_Body.IntoMover(mover, 0);

      // Before load has finished the form is not yet painted, so invalidation is skipped.
      if (bAfterInit)
        {
        Invalidate();
        }
      }



    /// <summary>
    /// Draws in the reverse of the mover order, so the objects drawn last (the body button) are the
    /// ones first in the mover list.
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



    private void OnMouseDown(object sender, MouseEventArgs e)
      {
      ptMouse_Down = e.Location;

      // When the mover catches an object, it is pressed and, by its type, remembered for the menus
      // and the release handler.
      if (mover.Catch(e.Location, e.Button))
        {
        GraphicalObject elemCaught = mover.CaughtSource;
        int iCaught = mover.CaughtNode;

        if (elemCaught is Group_ElasticFrame)
          {
          groupPressed = (Group_ElasticFrame)elemCaught;
          groupPressed.Press(e.Location, e.Button, iCaught);
          }
        else if (elemCaught is Rectangle_CellsInView)
          {
          rectcellsPressed = (Rectangle_CellsInView)elemCaught;
          rectcellsPressed.Press(e.Location, e.Button, iCaught);
          }
        else if (elemCaught is CheckBox_GR)
          {
          chboxPressed = (CheckBox_GR)elemCaught;
          chboxPressed.Press(e.Location, e.Button, iCaught);
          }
        else if (elemCaught is Button_GR) // NB: последние классы в списке дерева наследования
          {
          btnPressed = (Button_GR)elemCaught;
          btnPressed.Press(e.Location, e.Button, iCaught);
          // Repaint shows the pressed state of the button at once.
          Invalidate();
          }
        else if (elemCaught is Comment_ToRectangle)
          {
          cmntPressed = (Comment_ToRectangle)elemCaught;
          cmntPressed.Press(e.Location, e.Button, iCaught);
          }
        else if (elemCaught is Info_Resizable)
          {
          this.info.Press(e.Location, e.Button, iCaught);
          }
        }

      // Clearing the menu here makes the assignment in OnMouseUp a real change each time, so
      // ContextMenuStripChanged fires and the menu opens even when the same menu is chosen twice.
      ContextMenuStrip = null;
      }



    private void OnMouseUp(object sender, MouseEventArgs e)
      {
      ptMouse_Up = e.Location;

      // A press and release within 3 pixels counts as a click: from (10,10) to (12,12) is about
      // 2.83 and clicks, to (13,12) is about 3.61 and counts as a drag.
      double dblMove = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
     
      // The first out value is discarded; iUpic is the node at which the object was released.
      if (mover.Release(out int _, out int iUpic)) // out: idxSrc, iRelease
        {
        GraphicalObject elemReleased = mover.ReleasedSource;
        long id = elemReleased.ID;

        if (e.Button == MouseButtons.Left)
          {
          // Only a click on the button body opens a dialog, but the pressed state is cleared,
          // Changed is raised and the mover rebuilt after any left release of an enabled button.
          if (elemReleased is Button_GR && btnPressed.Enabled)
            {
            if (iUpic == Button_GR.Node_Body && dblMove <= 3)
              {
              if (id == btnFont.ID)
                {
                ChangeFont_PointNames();
                }
              else if (id == btnClr_Names.ID)
                {
                ChangeColor_PointNames();
                }
              else if (id == btnClr_Marks.ID)
                {
                ChangeColor_PointMarks();
                }
              else if (id == btnClr_Axis.ID)
                {
                ChangeColor_Axis();
                }
              else if (id == btnClr_Body.ID)
                {
                ChangeColor_Body();
                }
              }
            btnPressed.Pressed = false;

            UpdateSourceForm();

            RenewMover();

            return;
            }
          else if (elemReleased is CheckBox_GR && dblMove <= 3)
            {
            if (id == chboxNamesAll.ID)
              {
              // The chained assignment flips the check box and writes the same new value into the
              // source in one step.
              this.elemSrc.ShowNames_All = chboxNamesAll.Checked = !chboxNamesAll.Checked;
              }
            else if (id == chboxMarksAll.ID)
              {
              this.elemSrc.ShowMarks_All = chboxMarksAll.Checked = !chboxMarksAll.Checked;
              }
            else if (id == chboxAxis.ID)
              {
              this.elemSrc.ShowAxis = chboxAxis.Checked = !chboxAxis.Checked;
              }

            UpdateSourceForm();

            Invalidate();

            return;
            }
          else if (elemReleased is Rectangle_CellsInView && dblMove <= 3)
            {
            // Any other cell rectangle is taken to be cellsMarks, the only other one on the form.
            if (id == cellsNames.ID)
              {
              ChangeShownNames();
              }
            else
              {
              ChangeShownMarks();
              }
            return;
            }
          }
        else if (e.Button == MouseButtons.Right && dblMove <= 3)
          {
          // A right click picks the menu by the released object's type; buttons and cell grids get
          // none, so the menu stays null.
          if (elemReleased is Group_ElasticFrame)
            {
            ContextMenuStrip = menuOnGroup;
            return;
            }
          else if (elemReleased is CheckBox_GR)
            {
            ContextMenuStrip = menuOnCheckBox;
            return;
            }
          else if (elemReleased is Comment_ToRectangle)
            {
            ContextMenuStrip = menuOnComment;
            return;
            }
          else if (elemReleased is Info_Resizable)
            {
            ContextMenuStrip = menuOnInfo;
            return;
            }
          }
        }
      else if (e.Button == MouseButtons.Right && dblMove <= 3)
        {
        // Nothing was caught, so the menu for the empty part of the form is used.
        ContextMenuStrip = menuOnEmpty;
        }
      }



    /// <summary>
    /// Notifies subscribers that the source lens changed so they can redraw it.
    /// </summary>
    private void UpdateSourceForm()
      {
      if (Changed != null)
        {
        Changed(this, new EventArgs());
        }
      }



    private void OnMouseMove(object sender, MouseEventArgs e)
      {
      // The mover reports whether something was moved or resized; only then is the form repainted.
      if (mover.Move(e.Location))
        {
        Invalidate();
        }
      }



    void GroupsUpdate()
      {
      groupNames.Update();
      groupMarks.Update();
      groupAxis.Update();
      }



    /// <summary>
    /// Fires for both the null set in OnMouseDown and the menu set in OnMouseUp; only the second
    /// one opens a menu, at the press point.
    /// </summary>
    private void OnContextMenuChanged(object sender, EventArgs e)
      {
      if (ContextMenuStrip != null)
        {
        CloseTuningForms(); // попробуй - удобно, когда открыто несколько form_tuning-ов

        ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
        }
      }



    /// <summary>
    /// Closes tuning forms opened from the menus for info, the check boxes and the groups.
    /// </summary>
    void CloseTuningForms()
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
    /// Callback handed to the tuning forms of groups, check boxes and info: groups recompute their
    /// frames, then the form repaints.
    /// </summary>
    void ParamsChanged(object sender, EventArgs ea)
      {
      GroupsUpdate();

      Invalidate();
      }



    /// <summary>
    /// Finds the cell under the release point; a negative result, outside any lettered cell,
    /// changes nothing.
    /// </summary>
    private void ChangeShownNames()
      {
      int icell = cellsNames.OccupiedCell(ptMouse_Up);

      if (icell >= 0)
        {
        // Cases 0 to 4 must match the letter order in strNames and DrawCells_groupNames.
        switch (icell)
          {
          case 0:
            this.elemSrc.ShowName_A = !this.elemSrc.ShowName_A;
            break;
          case 1:
            this.elemSrc.ShowName_B = !this.elemSrc.ShowName_B;
            break;
          case 2:
            this.elemSrc.ShowName_C = !this.elemSrc.ShowName_C;
            break;
          case 3:
            this.elemSrc.ShowName_D = !this.elemSrc.ShowName_D;
            break;
          case 4:
            this.elemSrc.ShowName_M = !this.elemSrc.ShowName_M;
            break;
          }

        UpdateSourceForm();
        // The "All" check box is re-read from the source after a single name was toggled.
        UpdateBySource_groupNames();

        Invalidate();
        }
      }



    /// <summary>
    /// Same as ChangeShownNames but for marks; the case order must match strMarks and
    /// DrawCells_groupMarks.
    /// </summary>
    private void ChangeShownMarks()
      {
      int icell = cellsMarks.OccupiedCell(ptMouse_Up);

      if (icell >= 0)
        {
        switch (icell)
          {
          case 0:
            this.elemSrc.ShowMark_A = !this.elemSrc.ShowMark_A;
            break;
          case 1:
            this.elemSrc.ShowMark_B = !this.elemSrc.ShowMark_B;
            break;
          case 2:
            this.elemSrc.ShowMark_C = !this.elemSrc.ShowMark_C;
            break;
          case 3:
            this.elemSrc.ShowMark_D = !this.elemSrc.ShowMark_D;
            break;
          case 4:
            this.elemSrc.ShowMark_M = !this.elemSrc.ShowMark_M;
            break;
          }

        UpdateSourceForm();
        UpdateBySource_groupMarks();

        Invalidate();
        }
      }



    /// <summary>
    /// The dialog starts at the source's current color; only OK writes back and raises Changed.
    /// </summary>
    private void ChangeColor_PointNames()
      {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = elemSrc.Color_PointNames;
      if (dlg.ShowDialog() == DialogResult.OK)
        {
        elemSrc.Color_PointNames = dlg.Color;
        UpdateSourceForm();
        }
      }



    private void ChangeColor_PointMarks()
      {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = elemSrc.Color_PointMarks;
      if (dlg.ShowDialog() == DialogResult.OK)
        {
        elemSrc.Color_PointMarks = dlg.Color;
        UpdateSourceForm();
        }
      }



    private void ChangeColor_Axis()
      {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = elemSrc.Color_Axis;
      if (dlg.ShowDialog() == DialogResult.OK)
        {
        elemSrc.Color_Axis = dlg.Color;
        UpdateSourceForm();
        }
      }



    private void ChangeColor_Body()
      {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = elemSrc.Color;
      if (dlg.ShowDialog() == DialogResult.OK)
        {
        elemSrc.Color = dlg.Color;
        UpdateSourceForm();
        }
      }



    /// <summary>
    /// Only OK replaces the source's point-name font and raises Changed.
    /// </summary>
    private void ChangeFont_PointNames()
      {
      FontDialog dlg = new FontDialog();
      dlg.Font = elemSrc.Font_PointNames;
      if (dlg.ShowDialog() == DialogResult.OK)
        {
        elemSrc.Font_PointNames = dlg.Font;
        UpdateSourceForm();
        }
      }
 ////////////////////////////////////////////////////////////////// menu
    private void Click_miModify_Group(object sender, EventArgs e)
      {
      // groupPressed was stored by the last press; the group's tuning form opens at the release
      // point and calls ParamsChanged on changes.
      groupPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
      }



    /// <summary>
    /// Rebuilds only the pressed group with new elements at its current location; anything other
    /// than names or marks is taken as the axis group.
    /// </summary>
    private void Click_miDefaultView_Group(object sender, EventArgs e)
      {
      long id = groupPressed.ID;
      PointF ptGroupLoc = groupPressed.Location;

      if (id == groupNames.ID)
        {
        DefaultView_groupNames(ptGroupLoc);
        }
      else if (id == groupMarks.ID)
        {
        DefaultView_groupMarks(ptGroupLoc);
        }
      else // groupAxis.ID
        {
        DefaultView_groupAxis(ptGroupLoc);
        }

      // The old elements of the group are replaced, so the mover must be refilled with the new
      // ones.
      RenewMover();
      }



    private void Click_miModify_CheckBox(object sender, EventArgs e)
      {
      chboxPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
      }



    /// <summary>
    /// Changing the comment font changes its size, so the mover is refilled; a color change needs
    /// only a repaint.
    /// </summary>
    private void Click_miFont_Cmnt(object sender, EventArgs e)
      {
      FontDialog dlg = new FontDialog();
      dlg.Font = cmntPressed.Font;
      if (dlg.ShowDialog() == DialogResult.OK)
        {
        cmntPressed.Font = dlg.Font;
        RenewMover();
        }
      }



    private void Click_miColor_Cmnt(object sender, EventArgs e)
      {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = cmntPressed.Color;
      if (dlg.ShowDialog() == DialogResult.OK)
        {
        cmntPressed.Color = dlg.Color;
        Invalidate();
        }
      }



    private void Click_miModify_Info(object sender, EventArgs e)
      {
      info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
      }



    /// <summary>
    /// Applies the new font to every text on the form and recomputes the derived fonts and cell
    /// side.
    /// </summary>
    private void Click_miFont(object sender, EventArgs e)
      {
      FontDialog dlg = new FontDialog();
      dlg.Font = fntSelected;
      if (dlg.ShowDialog() == DialogResult.OK)
        {
        fntSelected = dlg.Font;

        // The new m_sizeCell is used only when the grids are built again by a default view; the
        // existing cell rectangles keep their size.
        FontRelatedCalculations();

        btnClr_Body.Comment.Font = fntSelected;

        chboxNamesAll.Font = fntSelected;
        groupNames.TitleFont = fntSelected;
        groupNames.Update();

        chboxMarksAll.Font = fntSelected;
        groupMarks.TitleFont = fntSelected;
        groupMarks.Update();

        chboxAxis.Font = fntSelected;
        groupAxis.TitleFont = fntSelected;
        groupAxis.Update();

        info.Font = fntSelected;

        // Text sizes changed, so the mover is refilled and the form repainted.
        RenewMover();
        }
      }



    /// <summary>
    /// Discards the current layout, including saved positions, and rebuilds every object at its
    /// default place.
    /// </summary>
    private void Click_miDefaultView(object sender, EventArgs e)
      {
      DefaultView();
      RenewMover();
      }



    /// <summary>
    /// Writes the version, client size and font as six strings under "Main", then each object under
    /// its own name; the names must match those read in RestoreFromRegistry.
    /// </summary>
    private void SaveIntoRegistry()
      {
      string strAddressApp = Form_Main.strRegKey + strAddRegKey;

      Microsoft.Win32.RegistryKey keyParent = null;
      try
        {
        keyParent = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strAddressApp);

        if (keyParent != null)
          {
          string[] x = new string[6];
          x[0] = m_version.ToString();

          x[1] = ClientSize.Width.ToString();
          x[2] = ClientSize.Height.ToString();

          x[3] = fntSelected.Name.ToString();
          x[4] = fntSelected.SizeInPoints.ToString();
          // The font style is stored as the integer value of its flags.
          x[5] = ((int)(fntSelected.Style)).ToString();

          keyParent.SetValue(nameMain, x, Microsoft.Win32.RegistryValueKind.MultiString);

          info.IntoRegistry(keyParent, "Info");
          btnClr_Body.IntoRegistry(keyParent, "btnClr_Body");

          chboxNamesAll.IntoRegistry(keyParent, "chboxNamesAll");
          cellsNames.IntoRegistry(keyParent, "cellsNames");
          btnFont.IntoRegistry(keyParent, "btnFont");
          btnClr_Names.IntoRegistry(keyParent, "btnClr_Names");
          groupNames.IntoRegistry(keyParent, "groupNames");

          chboxMarksAll.IntoRegistry(keyParent, "chboxMarksAll");
          cellsMarks.IntoRegistry(keyParent, "cellsMarks");
          btnClr_Marks.IntoRegistry(keyParent, "btnClr_Marks");
          groupMarks.IntoRegistry(keyParent, "groupMarks");

          chboxAxis.IntoRegistry(keyParent, "chboxAxis");
          btnClr_Axis.IntoRegistry(keyParent, "btnClr_Axis");
          groupAxis.IntoRegistry(keyParent, "groupAxis");
          }
        }
      catch
        {
        }
      finally
        {
        // Any exception above is swallowed, so a failed save only loses the layout; the key is
        // closed in every case.
        keyParent?.Close();
        }
      }



    /// <summary>
    /// Reads back in a fixed order and stops at the first object that is missing; bRestored is set
    /// only after the last group, so any early return or exception leaves OnLoad to build the
    /// default view.
    /// </summary>
    private void RestoreFromRegistry()
      {
      string strAddressApp = Form_Main.strRegKey + strAddRegKey;

      Microsoft.Win32.RegistryKey keyParent = null;
      try
        {
        keyParent = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strAddressApp);

        if (keyParent != null)
          {
          string[] x = (string[])keyParent.GetValue(nameMain);
          // Needs exactly six strings and a matching version; a non-numeric first string throws
          // and is swallowed by the catch below.
          if (x != null && x.Length == 6 && Convert.ToInt32(x[0]) == m_version)
            {
            ClientSize = Auxi_Convert.ToSize(x, 1);
            // The font is read before FontRelatedCalculations, which derives the title font and
            // cell side from it.
            fntSelected = Auxi_Convert.ToFont(x, 3);

            info = Info_Resizable.FromRegistry(this, mover, keyParent, "Info");
            btnClr_Body = Button_Drawing.FromRegistry(this, mover, keyParent, 
              "btnClr_Body", Auxi_Drawing.ButtonTop_Rainbow);

            if (fntSelected == null || info == null || btnClr_Body == null)
              {
              return;
              }

            FontRelatedCalculations();
     
            chboxNamesAll = CheckBox_GR.FromRegistry(this, mover, keyParent, "chboxNamesAll");
            cellsNames = Rectangle_CellsInView.FromRegistry(this, mover, keyParent, 
              "cellsNames", DrawCells_groupNames);
            btnFont = Button_Drawing.FromRegistry(this, mover, keyParent, 
              "btnFont", Auxi_Drawing.ButtonTop_Letters);
            btnClr_Names = Button_Drawing.FromRegistry(this, mover, keyParent,
              "btnClr_Names", Auxi_Drawing.ButtonTop_Rainbow);

            if (chboxNamesAll == null || cellsNames == null || btnFont == null || btnClr_Names == null)
              {
              return;
              }

            // Each group is read after its elements, since its delegates refer to those element
            // fields.
            groupNames = Group_ElasticFrame.FromRegistry(this, mover, keyParent, 
              "groupNames", 
              ElemsArea_groupNames, DrawElems_groupNames, SynchroMove_groupNames, IntoMover_groupNames);
            if (groupNames == null)
              {
              return;
              }

            chboxMarksAll = CheckBox_GR.FromRegistry(this, mover, keyParent, "chboxMarksAll");
            cellsMarks = Rectangle_CellsInView.FromRegistry(this, mover, keyParent, 
              "cellsMarks", DrawCells_groupMarks);
            btnClr_Marks = Button_Drawing.FromRegistry(this, mover, keyParent,
              "btnClr_Marks", Auxi_Drawing.ButtonTop_Rainbow);

            if (chboxMarksAll == null || cellsMarks == null || btnClr_Marks == null)
              {
              return;
              }

            groupMarks = Group_ElasticFrame.FromRegistry(this, mover, keyParent, 
              "groupMarks",
              ElemsArea_groupMarks, DrawElems_groupMarks, SynchroMove_groupMarks, IntoMover_groupMarks);
            if (groupMarks == null)
              {
              return;
              }

            chboxAxis = CheckBox_GR.FromRegistry(this, mover, keyParent, "chboxAxis");
            btnClr_Axis = Button_Drawing.FromRegistry(this, mover, keyParent,
              "btnClr_Axis", Auxi_Drawing.ButtonTop_Rainbow);

            if (chboxAxis == null || btnClr_Axis == null)
              {
              return;
              }

            groupAxis = Group_ElasticFrame.FromRegistry(this, mover, keyParent,
              "groupAxis",
              ElemsArea_groupAxis, DrawElems_groupAxis, SynchroMove_groupAxis, IntoMover_groupAxis);
            if (groupAxis == null)
              {
              return;
              }
            bRestored = true;
            }
          }
        }
      catch
        {
        }
      finally
        {
        if (keyParent != null)
          {
          keyParent.Close();
          }
        }
      }



#region Windows Form Designer generated code

    /// <summary>
    /// Holds the designer-created context menus so they are disposed with the form.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
      {
      if (disposing && (components != null))
        {
        components.Dispose();
        }
      base.Dispose(disposing);
      }





    /// <summary>
    /// Context menus chosen in OnMouseUp by the type of the released object and shown by
    /// OnContextMenuChanged.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip menuOnGroup;
    private System.Windows.Forms.ToolStripMenuItem miModify_Group;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem miDefaultView_Group;

    private System.Windows.Forms.ContextMenuStrip menuOnCheckBox;
    private System.Windows.Forms.ToolStripMenuItem miModify_CheckBox;

    private System.Windows.Forms.ContextMenuStrip menuOnComment;
    private System.Windows.Forms.ToolStripMenuItem miFont_CommentedControl;
    private System.Windows.Forms.ToolStripMenuItem miColor_Comment;

    private System.Windows.Forms.ContextMenuStrip menuOnInfo;
    private System.Windows.Forms.ToolStripMenuItem miModify_Info;

    /// <summary>
    /// Menu for a right click where no object is caught: change the form font or rebuild the
    /// default view.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
    private System.Windows.Forms.ToolStripMenuItem miFont;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem miDefaultView_Form;




    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
      {
      this.components = new System.ComponentModel.Container();
      this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_Group = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miFont_CommentedControl = new System.Windows.Forms.ToolStripMenuItem();
      this.miColor_Comment = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miFont = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnGroup.SuspendLayout();
      this.menuOnCheckBox.SuspendLayout();
      this.menuOnComment.SuspendLayout();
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
      // menuOnComment
      // 
      this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_CommentedControl,
            this.miColor_Comment});
      this.menuOnComment.Name = "menuOnComment";
      this.menuOnComment.ShowImageMargin = false;
      this.menuOnComment.Size = new System.Drawing.Size(114, 48);
      // 
      // miFont_CommentedControl
      // 
      this.miFont_CommentedControl.Name = "miFont_CommentedControl";
      this.miFont_CommentedControl.Size = new System.Drawing.Size(113, 22);
      this.miFont_CommentedControl.Text = "Font...";
      this.miFont_CommentedControl.Click += new System.EventHandler(this.Click_miFont_Cmnt);
      // 
      // miColor_Comment
      // 
      this.miColor_Comment.Name = "miColor_Comment";
      this.miColor_Comment.Size = new System.Drawing.Size(113, 22);
      this.miColor_Comment.Text = "Color...";
      this.miColor_Comment.Click += new System.EventHandler(this.Click_miColor_Cmnt);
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
      // Form_Tuning_Lens_PlanoConvex
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(647, 439);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_Tuning_Lens_PlanoConvex";
      this.ShowIcon = false;
      this.Text = "Tuning planoconvex lens";
      this.Load += new System.EventHandler(this.OnLoad);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
      this.menuOnGroup.ResumeLayout(false);
      this.menuOnCheckBox.ResumeLayout(false);
      this.menuOnComment.ResumeLayout(false);
      this.menuOnInfo.ResumeLayout(false);
      this.menuOnEmpty.ResumeLayout(false);
      this.ResumeLayout(false);

      }

    #endregion
    }
  }

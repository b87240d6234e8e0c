/*
 * Runs a tuning dialog for a convex mirror element. The user shows, hides and colors its axis,
 * auxiliary lines, point names and point marks, and colors its body and reflective side; each
 * change is written straight into the Mirror_Convex given to InitParams and announced through the
 * Changed event. Every visible object is a movable graphical object registered in one Mover. A
 * mouse press catches an object, and the release either turns a short press into a click or
 * right-click menu or ends a drag. On load the layout is read from the registry when it can be
 * fully restored, otherwise DefaultView builds it, and closing saves it back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections.Generic;
using MoveGraphLibrary;

namespace UserDrivenApplications
{
	/// <summary>
	/// Holds one element in elemSrc. The cell grids read its flags on every paint, while the four
	/// checkboxes hold copies that the UpdateBySource methods refresh.
	/// </summary>
	public class Form_Tuning_Mirror_Convex : Form
    {
        #region Fields - Constants
        /// <summary>
        /// Appended to Form_Main.strRegKey to form the subkey under HKEY_CURRENT_USER where this
        /// dialog's layout is saved and restored.
        /// </summary>
        private const string strAddRegKey = "Form_Tuning_Mirror_Convex";
        /// <summary>
        /// Name of the multi-string value that holds the version, client size and font. Every other
        /// object is stored under its own name in the same key.
        /// </summary>
        private const string nameMain = "Main";
        #endregion

        #region Fields
        /// <summary>
        /// Written as the first item of the main value. RestoreFromRegistry accepts saved data only
        /// when that item equals 817, so data saved with any other number is skipped and the
        /// default layout is built.
        /// </summary>
        private int m_version = 817;
        #endregion

        #region Fields - Events
        /// <summary>
        /// Raised by UpdateSourceForm after each edit of the element so a subscriber can react to
        /// it. It is null when nobody has subscribed.
        /// </summary>
        public event System.EventHandler Changed;
        #endregion

        #region Fields - For initialization
        /// <summary>
        /// Screen point passed to the constructor. OnLoad uses it to place the form near the spot
        /// where the dialog was called.
        /// </summary>
        private Point ptMouseInit;
        #endregion

        #region Fields - Appearance
        /// <summary>
        /// Gray pen for the inner grid lines of both cell rectangles.
        /// </summary>
        private Pen penAuxi = new Pen(Color.DarkGray);
        /// <summary>
        /// Labels of the eight name cells in cell order. Index i must match the ShowName flag
        /// filled for cell i in DrawCells_groupNames and toggled for cell i in ChangeShownNames;
        /// for example, index 3 is E and pairs with ShowName_E.
        /// </summary>
        private string[] strNames = { "A", "B", "C", "E", "F", "G", "M", "N" };
        /// <summary>
        /// Labels of the six mark cells. As with strNames, index i pairs with the same ShowMark
        /// flag in DrawCells_groupMarks and ChangeShownMarks; for example, index 3 is F and pairs
        /// with ShowMark_F.
        /// </summary>
        private string[] strMarks = { "A", "B", "C", "F", "M", "N" };
        /// <summary>
        /// Font of every text in the dialog. It is replaced by the Font menu item or by the value
        /// restored from the registry, and it is saved on closing.
        /// </summary>
        private Font fntSelected;
        /// <summary>
        /// Italic font 1.1 times the size of fntSelected, given to groups as their title font when
        /// DefaultView builds them.
        /// </summary>
        private Font fntTitleDefault;
        /// <summary>
        /// Help text shown in the info area that DefaultView creates.
        /// </summary>
        private string txtInfo = "Rectangle with letters is resizable \n" +
            "by its right and bottom sides\n" +
            "and by the bottom-right corner.\n" +
            "Menu can be called anywhere except\n" +
            "buttons and rectangles with letters.";
        /// <summary>
        /// Side of one square cell in the names and marks grids. FontRelatedCalculations recomputes
        /// it whenever fntSelected changes.
        /// </summary>
        private float m_sizeCell;
        /// <summary>
        /// Side in pixels of every square color and font button.
        /// </summary>
        private int nBtnSize = 30;
        #endregion

        #region Fields - Objects in the dialog
        /// <summary>
        /// Objects caught by the last press of each kind. The mouse-up code and the context-menu
        /// handlers act on them, so they stay set after the press ends.
        /// </summary>
        private Button_GR btnPressed;
        private CheckBox_GR chboxPressed;
        private Group_ElasticFrame groupPressed;
        private Rectangle_CellsInView rectcellsPressed;
        private Comment_ToRectangle cmntPressed;

        /// <summary>
        /// The four framed groups. Each is built with four callbacks, defined below, that report
        /// the area of its members, draw them, move them and register them in the mover.
        /// </summary>
        private Group_ElasticFrame groupAxis;
        private Group_ElasticFrame groupAuxiLines;
        private Group_ElasticFrame groupNames;
        private Group_ElasticFrame groupMarks;
        /// <summary>
        /// Brushes for hidden and shown cells. The hidden brush uses the form's background color.
        /// </summary>
        private SolidBrush brushCell_Unselected;
        private SolidBrush brushCell_Selected;
        /// <summary>
        /// Color of the cell letters, taken from the form's fore color.
        /// </summary>
        private Color clrLettersInCells;

        /// <summary>
        /// Controls of the dialog, each made by DefaultView or by RestoreFromRegistry. All of them
        /// except the body and reflective-side buttons belong to one of the four groups.
        /// </summary>
        private Button_Drawing btnClr_Body;
        private Button_Drawing btnClr_Reflective;
        private CheckBox_GR chboxAxis;
        private Button_Drawing btnClr_Axis;
        private CheckBox_GR chboxAuxiLines;
        private Button_Drawing btnClr_AuxiLines;
        private CheckBox_GR chboxNamesAll;
        /// <summary>
        /// Grid of eight name cells. Clicking a cell toggles the matching name on the element.
        /// </summary>
        private Rectangle_CellsInView cellsNames;
        private Button_Drawing btnFont;
        private Button_Drawing btnClr_Names;
        private CheckBox_GR chboxMarksAll;
        private Rectangle_CellsInView cellsMarks;
        private Button_Drawing btnClr_Marks;
        /// <summary>
        /// Resizable area that shows txtInfo.
        /// </summary>
        private Info_Resizable info;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds only the menus, the mover, the font and the brushes. The visible objects are made
        /// later in OnLoad, which reads elemSrc, so InitParams must be called before the form
        /// loads.
        /// </summary>
        public Form_Tuning_Mirror_Convex(Point ptMouseScreen)
        {
            InitializeComponent();

            ptMouseInit = ptMouseScreen;

            // The mover must exist before any graphical object is made, because every constructor
            // and FromRegistry call below receives it.
            mover = new Mover(this);

            fntSelected = this.Font;
            // Sets the title font and the cell side from the form's font before any layout code
            // needs them.
            FontRelatedCalculations();

            brushCell_Unselected = new SolidBrush(this.BackColor);
            brushCell_Selected = new SolidBrush(Color.LightGreen);
            clrLettersInCells = this.ForeColor;
        }
        #endregion

        #region Data
        /// <summary>
        /// Element being tuned. InitParams sets it, and the drawing, update and click code all read
        /// it or write into it.
        /// </summary>
        private Mirror_Convex elemSrc;
        #endregion

        #region Methods
        /// <summary>
        /// Links the two objects both ways: the form keeps the element, and the element's
        /// TuningForm points back at this form until OnFormClosing sets it to null.
        /// </summary>
        public void InitParams(Mirror_Convex elem_src)
        {
            elemSrc = elem_src;
            elemSrc.TuningForm = this;
        } // void InitParams( Mirror_Convex elem_src )
        #endregion

        /// <summary>
        /// Исключительно графическая функция
        /// </summary>
        private void FontRelatedCalculations()
        {
            fntTitleDefault = new Font(
                fntSelected.FontFamily,
                fntSelected.SizeInPoints * 1.1f,
                FontStyle.Italic );

            SizeF szW = Auxi_Geometry.String_Measure(this, "W", fntSelected);
            m_sizeCell = Math.Max(30, Math.Max(szW.Height, szW.Width) + 6);
        } // void FontRelatedCalculations()

        #region Mover
        private Mover mover;
        private bool bAfterInit;
        private bool bRestored;
        #endregion

        #region Events: forms
        /// <summary>
        /// Исключительно графическая функция
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            RestoreFromRegistry();

            // RestoreFromRegistry sets bRestored only after every object has been read back.
            // Otherwise the whole layout is rebuilt here, and any partly restored objects are
            // replaced.
            if (!bRestored)
            {
                DefaultView();
            } // if (!bRestored)

            // Brings all four checkbox states in line with the element's current flags, whichever
            // path built the objects.
            UpdateFormView();

            // Registers the objects before bAfterInit is set, so this first RenewMover does not
            // call Invalidate.
            RenewMover();

            bAfterInit = true;
            
            // Places the form near the mouse point within limits of three quarters of the primary
            // monitor, for example 1440 by 810 on a 1920 by 1080 screen. The multiplication runs
            // before the integer division, so the result is not cut down first.
            Location = Auxi_Common.FormPosition(
                this,
                ptMouseInit,
                SystemInformation.PrimaryMonitorSize.Width  * 3/4,
                SystemInformation.PrimaryMonitorSize.Height * 3/4,
                0);
        } // void OnLoad( object sender, EventArgs e )

        /// <summary>
        /// Clears the element's back link first so the element no longer refers to a closing form.
        /// It then closes any tuning forms opened from inner objects and saves the layout.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            elemSrc.TuningForm = null;

            CloseTuningForms();

            SaveIntoRegistry();
        } // void OnFormClosing( object sender, FormClosingEventArgs e )

        /// <summary>
        /// Sets the four checkboxes from the element's flags. Each DefaultView method for a group
        /// also does this for its own checkbox.
        /// </summary>
        private void UpdateFormView()
        {
            UpdateBySource_groupNames();
            UpdateBySource_groupMarks();
            UpdateBySource_groupAxis();
            UpdateBySource_groupAuxiLines();
        } // void UpdateFormView()

        /// <summary>
        /// Builds every object anew in a fixed order, because each later position is measured from
        /// objects placed earlier, and ends by fitting ClientSize around them. The old objects are
        /// only replaced in the fields, so RenewMover must follow before the mover sees the new
        /// ones.
        /// </summary>
        private void DefaultView()
        {
            // RestoreFromRegistry may leave fntSelected null, which its own null check allows for,
            // so this falls back to the form's font.
            if (fntSelected == null)
            {
                fntSelected = this.Font;
            }

            // Margins and gaps between frames, derived from the form and the chosen font.
            Spaces spcs = new Spaces(this, fntSelected);
            float fSideFormSpace = spcs.FormSideSpace;

            btnClr_Body = new Button_Drawing(
                this,
                mover,
                new RectangleF(fSideFormSpace, spcs.FormTopSpace, nBtnSize, nBtnSize),
                Auxi_Drawing.ButtonTop_Rainbow,
                "Body",
                fntSelected);
            // Color buttons keep a fixed size.
            btnClr_Body.Resizing = Resizing.None;
            btnClr_Reflective = new Button_Drawing(
                this,
                mover,
                new RectangleF(
                    btnClr_Body.Left, btnClr_Body.Bottom + spcs.Ver_betweenFrames, nBtnSize, nBtnSize),
                Auxi_Drawing.ButtonTop_Rainbow,
                "Reflective\nside",
                fntSelected);
            btnClr_Reflective.Resizing = Resizing.None;

            // The Axis group starts two button widths to the right of the reflective-side button.
            DefaultView_groupAxis(new PointF(btnClr_Reflective.RectAround.Right + 2 * nBtnSize, 20));
            // Resets the group's top to the form's top margin plus its TitleProminence and keeps
            // its left edge.
            groupAxis.Location = new PointF(groupAxis.Left, spcs.FormTopSpace + groupAxis.TitleProminence);

            // Auxiliary lines sits to the right of Axis, with its frame top level with the Axis
            // frame top.
            DefaultView_groupAuxiLines(
                new PointF(groupAxis.Right + spcs.Hor_betweenFrames, groupAxis.FrameArea.Top));

            // Names starts below the lower of the reflective-side button and the Axis group, plus
            // a gap and the Axis TitleProminence.
            DefaultView_groupNames(
                new PointF(
                    fSideFormSpace,
                    Math.Max(btnClr_Reflective.RectAround.Bottom, groupAxis.Bottom)
                    + spcs.Ver_betweenFrames + groupAxis.TitleProminence));

            // Marks sits to the right of Names, with the same frame top.
            DefaultView_groupMarks(
                new PointF(
                    groupNames.Right + spcs.Hor_betweenFrames,
                    groupNames.FrameArea.Top));

            // The info area goes under the lower of Names and Marks.
            info = new Info_Resizable(
                this, mover,
                new PointF(
                    fSideFormSpace,
                    Math.Max(groupNames.Bottom, groupMarks.Bottom) + spcs.Ver_betweenFrames ),
                txtInfo,
                fntSelected,
                Color.LightYellow );

            // The client width reaches the rightmost of Auxiliary lines, Marks and info, plus the
            // side margin. The height reaches the bottom of info plus the bottom margin.
            ClientSize = Size.Round(
                new SizeF(
                    Math.Max( Math.Max(groupAuxiLines.Right, groupMarks.Right), info.Right ) + spcs.FormSideSpace,
                    info.Bottom + spcs.FormBtmSpace));
        } // void DefaultView()

        /// <summary>
        /// Creates the axis color button and checkbox, then the group around them. The group's
        /// callbacks read chboxAxis and btnClr_Axis, so both fields must be set before the group is
        /// built.
        /// </summary>
        private void DefaultView_groupAxis(PointF ptLT)
        {
            btnClr_Axis = new Button_Drawing(
                this,
                mover,
                new RectangleF(200, 100, nBtnSize, nBtnSize),
                Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Axis.Resizing = Resizing.None;
            // The checkbox sits 20 pixels right of the button and is centered on it vertically:
            // its top is the button's middle Y minus half the square side.
            chboxAxis = new CheckBox_GR(
                this,
                mover,
                new PointF(
                    btnClr_Axis.Right + 20,
                    Auxi_Geometry.Middle(btnClr_Axis.RectAround).Y - CheckBox_GR.SquareSide / 2 ),
                "Show",
                fntSelected);
            groupAxis = new Group_ElasticFrame(
                this,
                mover,
                ptLT,
                new GroupGeneralParams(this, fntTitleDefault),
                "Axis",
                ElemsArea_groupAxis,
                DrawElems_groupAxis,
                SynchroMove_groupAxis,
                IntoMover_groupAxis);

            UpdateBySource_groupAxis();
        } // void DefaultView_groupAxis(PointF ptLT)

        /// <summary>
        /// Copies the element's axis flag into the checkbox. Clicking the checkbox changes the
        /// element only through OnMouseUp.
        /// </summary>
        private void UpdateBySource_groupAxis()
        {
            chboxAxis.Checked = elemSrc.ShowAxis;
        } // void UpdateBySource_groupAxis()

        /// <summary>
        /// Builds the auxiliary-lines group the same way as the Axis group, with its button and
        /// checkbox made before the group.
        /// </summary>
        private void DefaultView_groupAuxiLines(PointF ptLT)
        {
            btnClr_AuxiLines = new Button_Drawing(
                this,
                mover,
                new RectangleF(200, 100, nBtnSize, nBtnSize),
                Auxi_Drawing.ButtonTop_Rainbow );
            btnClr_AuxiLines.Resizing = Resizing.None;
            chboxAuxiLines = new CheckBox_GR(
                this,
                mover,
                new PointF(
                    btnClr_AuxiLines.Right + 20,
                    Auxi_Geometry.Middle(btnClr_AuxiLines.RectAround).Y - CheckBox_GR.SquareSide / 2),
                "Show",
                fntSelected);
            groupAuxiLines = new Group_ElasticFrame(
                this,
                mover,
                ptLT,
                new GroupGeneralParams(this, fntTitleDefault),
                "Auxiliary lines",
                ElemsArea_groupAuxiLines,
                DrawElems_groupAuxiLines,
                SynchroMove_groupAuxiLines,
                IntoMover_groupAuxiLines);

            UpdateBySource_groupAuxiLines();
        } // void DefaultView_groupAuxiLines(PointF ptLT)

        private void UpdateBySource_groupAuxiLines()
        {
            chboxAuxiLines.Checked = elemSrc.ShowAuxiLines;
        } // void UpdateBySource_groupAuxiLines()

        /// <summary>
        /// Builds the names group. The All checkbox sits 10 pixels inside the group corner, a 2 by
        /// 4 grid goes under it, and the color and font buttons stand right of the grid. The grid
        /// is 4 cells plus 2 wide and 2 cells plus 2 high, so with 30-pixel cells it measures 122
        /// by 62.
        /// </summary>
        private void DefaultView_groupNames(PointF ptLT)
        {
            Spaces spcs = new Spaces(this, fntSelected);
            chboxNamesAll = new CheckBox_GR(
                this,
                mover,
                new PointF(ptLT.X + 10, ptLT.Y + 10),
                "All",
                fntSelected);
            int nRows = 2;
            int nCols = 4;
            RectangleF rectNamesCells = new RectangleF(
                chboxNamesAll.Left, chboxNamesAll.Bottom + spcs.VerMin,
                nCols * m_sizeCell + 2, nRows * m_sizeCell + 2);

            // The cell count comes from strNames, and each cell is m_sizeCell square.
            cellsNames = new Rectangle_CellsInView(
                this,
                mover,
                rectNamesCells,
                strNames.Length,
                m_sizeCell,
                m_sizeCell,
                DrawCells_groupNames);
            btnClr_Names = new Button_Drawing(
                this,
                mover,
                new RectangleF(rectNamesCells.Right + 20, chboxNamesAll.Top, nBtnSize, nBtnSize),
                Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Names.Resizing = Resizing.None;
            // The font button sits under the names color button, separated by the minimum vertical
            // gap.
            btnFont = new Button_Drawing(
                this,
                mover,
                new RectangleF(
                    btnClr_Names.Left, btnClr_Names.Bottom + spcs.VerMin, nBtnSize, nBtnSize),
                Auxi_Drawing.ButtonTop_Letters);
            btnFont.Resizing = Resizing.None;
            groupNames = new Group_ElasticFrame(
                this,
                mover,
                ptLT,
                new GroupGeneralParams(this, fntTitleDefault),
                "Names",
                ElemsArea_groupNames,
                DrawElems_groupNames,
                SynchroMove_groupNames,
                IntoMover_groupNames);

            UpdateBySource_groupNames();
        } // void DefaultView_groupNames(PointF ptLT)

        /// <summary>
        /// All is checked only when all eight name flags are true. If even one name is hidden, for
        /// example N, the box shows unchecked.
        /// </summary>
        private void UpdateBySource_groupNames()
        {
            chboxNamesAll.Checked =
                elemSrc.ShowName_A && elemSrc.ShowName_B && elemSrc.ShowName_C && elemSrc.ShowName_E &&
                elemSrc.ShowName_F && elemSrc.ShowName_G && elemSrc.ShowName_M && elemSrc.ShowName_N;
        } // void UpdateBySource_groupNames()

        /// <summary>
        /// Builds the marks group with the same layout as names, but with a 2 by 3 grid for six
        /// marks and no font button. With 30-pixel cells the grid measures 92 by 62.
        /// </summary>
        private void DefaultView_groupMarks(PointF ptLT)
        {
            Spaces spcs = new Spaces(this, fntSelected);
            chboxMarksAll = new CheckBox_GR(
                this,
                mover,
                new PointF(ptLT.X + 10, ptLT.Y + 10),
                "All",
                fntSelected);
            int nRows = 2;
            int nCols = 3;
            RectangleF rectMarksCells = new RectangleF(
                chboxMarksAll.Left, chboxMarksAll.Bottom + spcs.VerMin,
                nCols * m_sizeCell + 2, nRows * m_sizeCell + 2);
            cellsMarks = new Rectangle_CellsInView(
                this,
                mover,
                rectMarksCells,
                strMarks.Length,
                m_sizeCell,
                m_sizeCell,
                DrawCells_groupMarks);
            btnClr_Marks = new Button_Drawing(
                this,
                mover,
                new RectangleF(rectMarksCells.Right + 20, chboxMarksAll.Top, nBtnSize, nBtnSize),
                Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Marks.Resizing = Resizing.None;
            groupMarks = new Group_ElasticFrame(
                this,
                mover,
                ptLT,
                new GroupGeneralParams(this, fntTitleDefault),
                "Marks",
                ElemsArea_groupMarks,
                DrawElems_groupMarks,
                SynchroMove_groupMarks,
                IntoMover_groupMarks);

            UpdateBySource_groupMarks();
        } // void DefaultView_groupMarks(PointF ptLT)

        /// <summary>
        /// All is checked only when all six mark flags are true.
        /// </summary>
        private void UpdateBySource_groupMarks()
        {
            chboxMarksAll.Checked =
                elemSrc.ShowMark_A && elemSrc.ShowMark_B && elemSrc.ShowMark_C &&
                elemSrc.ShowMark_F && elemSrc.ShowMark_M && elemSrc.ShowMark_N;
        } // void UpdateBySource_groupMarks()

        /// <summary>
        /// Paint callback of cellsNames. It fills the whole grid as hidden, overlays the shown
        /// cells, draws the inner lines and a sunken border, then writes each letter centered in
        /// its cell. Rows, columns and cell size are read from cellsNames on each call rather than
        /// taken from fixed numbers.
        /// </summary>
        public void DrawCells_groupNames(Graphics grfx)
        {
            PointF ptLT = cellsNames.Location;
            int nRows = cellsNames.Rows;
            int nCols = cellsNames.Columns;
            int nCells = cellsNames.MinCellsInView;
            float sizeCell = cellsNames.CellWidth;
            RectangleF rectCells = new RectangleF(
                ptLT.X, ptLT.Y, nCols * sizeCell, nRows * sizeCell);

            // The background is painted first so that the shown-cell fills end up on top of it.
            grfx.FillRectangle(brushCell_Unselected, rectCells);
            if (elemSrc.ShowName_A) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(0));
            if (elemSrc.ShowName_B) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(1));
            if (elemSrc.ShowName_C) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(2));
            if (elemSrc.ShowName_E) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(3));
            if (elemSrc.ShowName_F) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(4));
            if (elemSrc.ShowName_G) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(5));
            if (elemSrc.ShowName_M) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(6));
            if (elemSrc.ShowName_N) grfx.FillRectangle(brushCell_Selected, cellsNames.CellArea(7));

            float x1, y1;
            // Lines run along each cell's right and bottom edge from c = 1. The outer left and top
            // edges come from the 3D border drawn afterwards.
            for (int c = 1; c <= nCols; c++)
            {
                x1 = ptLT.X + c * sizeCell;
                grfx.DrawLine(
                    penAuxi, x1, rectCells.Top, x1, rectCells.Bottom );
            } // for c

            for (int r = 1; r <= nRows; r++)
            {
                y1 = ptLT.Y + r * sizeCell;
                grfx.DrawLine(
                    penAuxi, rectCells.Left, y1, rectCells.Right, y1 );
            } // for r

            ControlPaint.DrawBorder3D(
                grfx,
                Rectangle.Round(cellsNames.Area),
                Border3DStyle.Sunken);

            // Letters are drawn last so no fill covers them. nCells comes from the rectangle's
            // MinCellsInView and indexes strNames, so it must not exceed that array's length.
            for (int i = 0; i < nCells; i++)
            {
                Auxi_Drawing.Text(
                    grfx,
                    strNames[ i ],
                    fntSelected,
                    0,
                    clrLettersInCells,
                    Auxi_Geometry.Middle(cellsNames.CellArea(i)),
                    TextBasis.M);
            } // for i
        } // void DrawCells_groupNames(Graphics grfx)

        /// <summary>
        /// Draws the marks grid the same way as the names grid, with cell i tied to strMarks[i] and
        /// to the matching ShowMark flag.
        /// </summary>
        public void DrawCells_groupMarks(Graphics grfx)
        {
            PointF ptLT = cellsMarks.Location;
            int nRows = cellsMarks.Rows;
            int nCols = cellsMarks.Columns;
            int nCells = cellsMarks.MinCellsInView;
            float sizeCell = cellsMarks.CellWidth;
            RectangleF rectCells = new RectangleF(
                ptLT.X, ptLT.Y, nCols * sizeCell, nRows * sizeCell);

            grfx.FillRectangle(brushCell_Unselected, rectCells);
            if (elemSrc.ShowMark_A) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(0));
            if (elemSrc.ShowMark_B) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(1));
            if (elemSrc.ShowMark_C) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(2));
            if (elemSrc.ShowMark_F) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(3));
            if (elemSrc.ShowMark_M) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(4));
            if (elemSrc.ShowMark_N) grfx.FillRectangle(brushCell_Selected, cellsMarks.CellArea(5));

            float x1, y1;
            for (int c = 1; c <= nCols; c++)
            {
                x1 = ptLT.X + c * sizeCell;
                grfx.DrawLine(
                    penAuxi, x1, rectCells.Top, x1, rectCells.Bottom);
            } // for c

            for (int r = 1; r <= nRows; r++)
            {
                y1 = ptLT.Y + r * sizeCell;
                grfx.DrawLine(
                    penAuxi, rectCells.Left, y1, rectCells.Right, y1);
            } // for r

            ControlPaint.DrawBorder3D(
                grfx,
                Rectangle.Round(cellsMarks.Area),
                Border3DStyle.Sunken);

            for (int i = 0; i < nCells; i++)
            {
                Auxi_Drawing.Text(
                    grfx,
                    strMarks[ i ],
                    fntSelected,
                    0,
                    clrLettersInCells,
                    Auxi_Geometry.Middle( cellsMarks.CellArea ( i ) ),
                    TextBasis.M);
            } // for i
        } // void DrawCells_groupMarks(Graphics grfx)

        /// <summary>
        /// Content bounds that the names group receives through this callback: the union of the
        /// checkbox, grid, color button and font button rectangles.
        /// </summary>
        private RectangleF ElemsArea_groupNames()
        {
            return RectangleF.Union(
                RectangleF.Union(
                    RectangleF.Union(
                        chboxNamesAll.RectAround,
                        cellsNames.RectAround),
                    btnClr_Names.RectAround),
                btnFont.RectAround);
        } // RectangleF ElemsArea_groupNames()

        /// <summary>
        /// Called with the group's offset so that every member moves by the same dx and dy and
        /// keeps its place inside the group.
        /// </summary>
        private void SynchroMove_groupNames(int dx, int dy)
        {
            chboxNamesAll.Move( dx, dy );
            cellsNames.Move( dx, dy );
            btnClr_Names.Move( dx, dy );
            btnFont.Move( dx, dy );
        } // void SynchroMove_groupNames(int dx, int dy)

        /// <summary>
        /// Draws the group's members when the group draws itself.
        /// </summary>
        private void DrawElems_groupNames(Graphics grfx)
        {
            chboxNamesAll.Draw(grfx);
            cellsNames.Draw(grfx);
            btnClr_Names.Draw(grfx);
            btnFont.Draw( grfx );
        } // void DrawElems_groupNames(Graphics grfx)

        /// <summary>
        /// Inserts the group and then each member at the same position iPos. A new member of this
        /// group must also be added to SynchroMove, DrawElems and ElemsArea, or it will be left out
        /// of those steps.
        /// </summary>
        private void IntoMover_groupNames(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupNames);
            chboxNamesAll.IntoMover( mv, iPos );
            cellsNames.IntoMover( mv, iPos );
            btnClr_Names.IntoMover( mv, iPos );
            btnFont.IntoMover( mv, iPos );
        } // void IntoMover_groupNames(Mover mv, int iPos)

        /// <summary>
        /// Content bounds of the marks group: the checkbox, grid and color button.
        /// </summary>
        private RectangleF ElemsArea_groupMarks()
        {
            return RectangleF.Union(
                RectangleF.Union(
                    chboxMarksAll.RectAround,
                    cellsMarks.RectAround),
                btnClr_Marks.RectAround );
        } // RectangleF ElemsArea_groupMarks()

        private void SynchroMove_groupMarks(int dx, int dy)
        {
            chboxMarksAll.Move( dx, dy );
            cellsMarks.Move( dx, dy );
            btnClr_Marks.Move( dx, dy );
        } // void SynchroMove_groupMarks(int dx, int dy)

        private void DrawElems_groupMarks(Graphics grfx)
        {
            chboxMarksAll.Draw( grfx );
            cellsMarks.Draw( grfx );
            btnClr_Marks.Draw( grfx );
        } // void DrawElems_groupMarks(Graphics grfx)

        /// <summary>
        /// Registers the marks group and its three members at the same position.
        /// </summary>
        private void IntoMover_groupMarks(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupMarks);
            chboxMarksAll.IntoMover( mv, iPos );
            cellsMarks.IntoMover( mv, iPos );
            btnClr_Marks.IntoMover( mv, iPos );
        } // void IntoMover_groupMarks(Mover mv, int iPos)

        /// <summary>
        /// Content bounds of the Axis group: the checkbox and the color button.
        /// </summary>
        private RectangleF ElemsArea_groupAxis()
        {
            return RectangleF.Union(
                chboxAxis.RectAround,
                btnClr_Axis.RectAround );
        } // RectangleF ElemsArea_groupAxis()

        private void SynchroMove_groupAxis(int dx, int dy)
        {
            chboxAxis.Move( dx, dy );
            btnClr_Axis.Move( dx, dy );
        } // void SynchroMove_groupAxis(int dx, int dy)

        private void DrawElems_groupAxis(Graphics grfx)
        {
            chboxAxis.Draw( grfx );
            btnClr_Axis.Draw( grfx );
        } // void DrawElems_groupAxis(Graphics grfx)

        /// <summary>
        /// Registers the Axis group and its two members at the same position.
        /// </summary>
        private void IntoMover_groupAxis(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupAxis);
            chboxAxis.IntoMover( mv, iPos );
            btnClr_Axis.IntoMover( mv, iPos );
        } // void IntoMover_groupAxis(Mover mv, int iPos)

        /// <summary>
        /// Content bounds of the auxiliary-lines group: the checkbox and the color button.
        /// </summary>
        private RectangleF ElemsArea_groupAuxiLines()
        {
            return RectangleF.Union(
                chboxAuxiLines.RectAround,
                btnClr_AuxiLines.RectAround );
        } // RectangleF ElemsArea_groupAuxiLines()

        private void SynchroMove_groupAuxiLines(int dx, int dy)
        {
            chboxAuxiLines.Move( dx, dy );
            btnClr_AuxiLines.Move( dx, dy );
        } // void SynchroMove_groupAuxiLines(int dx, int dy)

        private void DrawElems_groupAuxiLines(Graphics grfx)
        {
            chboxAuxiLines.Draw( grfx );
            btnClr_AuxiLines.Draw( grfx );
        } // void DrawElems_groupAuxiLines(Graphics grfx)

        private void IntoMover_groupAuxiLines(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupAuxiLines);
            chboxAuxiLines.IntoMover( mv, iPos );
            btnClr_AuxiLines.IntoMover( mv, iPos );
        } // void IntoMover_groupAuxiLines(Mover mv, int iPos)

        /// <summary>
        /// Rebuilds the mover's list from the objects now held in the fields. It is needed whenever
        /// an object is replaced or its font changes, because until then the mover keeps the old
        /// objects. During OnLoad, bAfterInit is still false, so no repaint is requested.
        /// </summary>
        private void RenewMover()
        {
            mover.Clear();

            info.IntoMover( mover, 0 );
            groupNames.IntoMover(mover, 0);
            groupMarks.IntoMover(mover, 0);
            groupAxis.IntoMover(mover, 0);
            groupAuxiLines.IntoMover(mover, 0);
            btnClr_Body.IntoMover( mover, 0 );
            btnClr_Reflective.IntoMover( mover, 0 );

            if (bAfterInit)
            {
                Invalidate();
            }
        } // void RenewMover()

        /// <summary>
        /// Исключительно графическая функция.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;

            info.Draw(grfx);
            groupNames.Draw(grfx);
            groupMarks.Draw(grfx);
            groupAxis.Draw(grfx);
            groupAuxiLines.Draw(grfx);
            btnClr_Body.Draw(grfx);
            btnClr_Reflective.Draw(grfx);
        } // void OnPaint(object sender, PaintEventArgs e)

        /// <summary>
        /// Press point. OnMouseUp uses it for the click test, and OnContextMenuChanged opens menus
        /// at it.
        /// </summary>
        private Point ptMouse_Down;
        /// <summary>
        /// Release point. It is used to find the clicked cell and to place the tuning forms opened
        /// from the menus.
        /// </summary>
        private Point ptMouse_Up;
        /// <summary>
        /// Lets the mover catch the object under the cursor, then remembers that object by its type
        /// for the mouse-up and menu code.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;

            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject objCaught = mover.CaughtSource;
                // Index of the caught node inside the object, passed on to its Press.
                int m_nNode = mover.CaughtNode;

                if (objCaught is Group_ElasticFrame)
                {
                    groupPressed = objCaught as Group_ElasticFrame;
                    groupPressed.Press(e.Location, e.Button, m_nNode);
                } 
                else if (objCaught is Rectangle_CellsInView)
                {
                    rectcellsPressed = objCaught as Rectangle_CellsInView;
                    rectcellsPressed.Press(e.Location, e.Button, m_nNode);
                } 
                else if (objCaught is CheckBox_GR)
                {
                    chboxPressed = objCaught as CheckBox_GR;
                    chboxPressed.Press(e.Location, e.Button, m_nNode);
                } 
                else if (objCaught is Button_GR)
                {
                    btnPressed = objCaught as Button_GR;
                    btnPressed.Press(e.Location, e.Button, m_nNode);
                    // Only the button branch repaints at once.
                    Invalidate();
                }
                else if (objCaught is Comment_ToRectangle)
                {
                    // The comment is pressed through its Comment_Adh type.
                    cmntPressed = objCaught as Comment_ToRectangle;
                    (cmntPressed as Comment_Adh).Press(e.Location, e.Button, m_nNode);
                }
                else if (objCaught is Info_Resizable)
                {
                    info.Press(e.Location, e.Button, m_nNode);
                }
            } // if

            // Clearing the menu here makes the assignment in OnMouseUp a real change, so
            // ContextMenuStripChanged fires even when the same menu is chosen twice in a row.
            ContextMenuStrip = null;
        } // void OnMouseDown(object sender, MouseEventArgs e)

        /// <summary>
        /// Treats a release within 3 of the press point as a click. Left clicks run button actions
        /// or toggle checkboxes and cells; right clicks pick a context menu by object type, or the
        /// empty-area menu when nothing was caught. A longer move counts as a drag and starts no
        /// click action.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            double distMouse_DownUp = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            int dummy, m_nNode;
            if (mover.Release(out dummy, out m_nNode))
            {
                GraphicalObject objReleased = mover.ReleasedSource;
                long m_nID = objReleased.ID;

                if (e.Button == MouseButtons.Left)
                {
                    // A button action needs an enabled button released on its body node after a
                    // short press. A release on another node, or after a drag, still resets
                    // Pressed and refreshes below.
                    if ((objReleased is Button_GR) && btnPressed.Enabled)
                    {
                        if (m_nNode == Button_GR.Node_Body && distMouse_DownUp <= 3)
                        {
                            if (m_nID == btnFont.ID)
                            {
                                ChangeFont_PointNames();
                            }
                            else if (m_nID == btnClr_Names.ID)
                            {
                                ChangeColor_PointNames();
                            }
                            else if (m_nID == btnClr_Marks.ID)
                            {
                                ChangeColor_PointMarks();
                            }
                            else if (m_nID == btnClr_Axis.ID)
                            {
                                ChangeColor_Axis();
                            }
                            else if (m_nID == btnClr_AuxiLines.ID)
                            {
                                ChangeColor_AuxiLines();
                            }
                            else if (m_nID == btnClr_Body.ID)
                            {
                                ChangeColor_Body();
                            }
                            else if (m_nID == btnClr_Reflective.ID)
                            {
                                ChangeColor_ReflectiveSide();
                            }
                        }

                        // Reset on every left release of an enabled button, whether it was clicked
                        // or dragged.
                        btnPressed.Pressed    = false;

                        // Raised here even when the color or font dialog was cancelled.
                        UpdateSourceForm();
                        RenewMover();
                    } 
                    else if ((objReleased is CheckBox_GR) && distMouse_DownUp <= 3)
                    {
                        if (m_nID == chboxNamesAll.ID)
                        {
                            // The chained assignment flips the checkbox and writes the same new
                            // value into the element; for example, an unchecked box becomes
                            // checked and ShowNames_All becomes true.
                            elemSrc.ShowNames_All = chboxNamesAll.Checked = !chboxNamesAll.Checked;
                        }
                        else if (m_nID == chboxMarksAll.ID)
                        {
                            elemSrc.ShowMarks_All = chboxMarksAll.Checked = !chboxMarksAll.Checked;
                        }
                        else if (m_nID == chboxAxis.ID)
                        {
                            elemSrc.ShowAxis = chboxAxis.Checked = !chboxAxis.Checked;
                        }
                        else if (m_nID == chboxAuxiLines.ID)
                        {
                            elemSrc.ShowAuxiLines = chboxAuxiLines.Checked = !chboxAuxiLines.Checked;
                        }

                        UpdateSourceForm();
                        Invalidate();
                    } 
                    else if ( objReleased is Rectangle_CellsInView && distMouse_DownUp <= 3 )
                    {
                        // Any cells rectangle other than cellsNames is taken to be cellsMarks.
                        if (m_nID == cellsNames.ID)
                        {
                            ChangeShownNames();
                        }
                        else
                        {
                            ChangeShownMarks();
                        }
                    }
                } // if Left
                else if (e.Button == MouseButtons.Right && distMouse_DownUp <= 3)
                {
                    // A right click released on a button or on a cell grid sets no menu.
                    if (objReleased is Group_ElasticFrame)
                    {
                        ContextMenuStrip = menuOnGroup;
                    }
                    else if (objReleased is CheckBox_GR)
                    {
                        ContextMenuStrip = menuOnCheckBox;
                    }
                    else if (objReleased is Comment_ToRectangle)
                    {
                        ContextMenuStrip = menuOnComment;
                    }
                    else if (objReleased is Info_Resizable)
                    {
                        ContextMenuStrip = menuOnInfo;
                    }
                } // else if
            }
            else if (e.Button == MouseButtons.Right && distMouse_DownUp <= 3)
            {
                // No object was caught under the press, so the form-wide menu with Font and
                // Default view is offered.
                ContextMenuStrip = menuOnEmpty;
            } // else if
        } // void OnMouseUp(object sender, MouseEventArgs e)

        /// <summary>
        /// Raises Changed with the form as sender; it is called after each edit of the element.
        /// </summary>
        private void UpdateSourceForm()
        {
            if (Changed != null)
            {
                Changed(this, new EventArgs());
            }
        } // void UpdateSourceForm()

        /// <summary>
        /// During a drag the mover moves the caught object, and a repaint follows only when the
        /// mover reports a move.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mover.Move(e.Location))
            {
                Invalidate();
            }
        } // void OnMouseMove(object sender, MouseEventArgs e)

        /// <summary>
        /// Calls Update on the four groups after a tuning form has changed something.
        /// </summary>
        private void GroupsUpdate()
        {
            groupNames.Update();
            groupMarks.Update();
            groupAxis.Update();
            groupAuxiLines.Update();
        } // void GroupsUpdate()

        /// <summary>
        /// Opens the newly set menu at the press point in screen coordinates, closing any open
        /// tuning forms first. Setting the menu to null in OnMouseDown also raises this event, and
        /// the null test skips that case.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (ContextMenuStrip != null)
            {
                CloseTuningForms();
                ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
            }
        } // OnContextMenuChanged(object sender, EventArgs e)

        /// <summary>
        /// Closes any tuning forms opened from info, the four checkboxes or the four groups.
        /// </summary>
        private void CloseTuningForms()
        {
            info.CloseTuningForm();

            chboxNamesAll.CloseTuningForm();
            chboxMarksAll.CloseTuningForm();
            chboxAxis.CloseTuningForm();
            chboxAuxiLines.CloseTuningForm();

            groupNames.CloseTuningForm();
            groupMarks.CloseTuningForm();
            groupAxis.CloseTuningForm();
            groupAuxiLines.CloseTuningForm();
        } // void CloseTuningForms()

        /// <summary>
        /// Change handler passed to each Modify call, so every change made in a tuning form updates
        /// the groups and repaints the dialog.
        /// </summary>
        private void ParamsChanged(object sender, EventArgs ea)
        {
            GroupsUpdate();
            this.Invalidate();
        } // void ParamsChanged( object sender, EventArgs ea)

        /// <summary>
        /// Finds the cell under the release point and flips the matching name flag. Cell numbers
        /// follow strNames, so 0 is A, 3 is E and 7 is N. A negative number means no cell, and
        /// nothing changes.
        /// </summary>
        private void ChangeShownNames()
        {
            int nCell = cellsNames.OccupiedCell(ptMouse_Up);
            if (nCell >= 0)
            {
                switch (nCell)
                {
                    case 0:
                        elemSrc.ShowName_A = !elemSrc.ShowName_A;
                        break;
                    case 1:
                        elemSrc.ShowName_B = !elemSrc.ShowName_B;
                        break;
                    case 2:
                        elemSrc.ShowName_C = !elemSrc.ShowName_C;
                        break;
                    case 3:
                        elemSrc.ShowName_E = !elemSrc.ShowName_E;
                        break;
                    case 4:
                        elemSrc.ShowName_F = !elemSrc.ShowName_F;
                        break;
                    case 5:
                        elemSrc.ShowName_G = !elemSrc.ShowName_G;
                        break;
                    case 6:
                        elemSrc.ShowName_M = !elemSrc.ShowName_M;
                        break;
                    case 7:
                        elemSrc.ShowName_N = !elemSrc.ShowName_N;
                        break;
                } // switch( nCell )

                // After the flip the owner is notified, the All checkbox is recomputed (for
                // example, it turns unchecked when one name is hidden), and the grid is repainted.
                UpdateSourceForm();
                UpdateBySource_groupNames();
                this.Invalidate();
            } // if ( nCell >= 0 )
        } // void ChangeShownNames()

        /// <summary>
        /// Same as ChangeShownNames for the six marks: cell 0 is A, 3 is F and 5 is N.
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
                        elemSrc.ShowMark_C = !elemSrc.ShowMark_C;
                        break;
                    case 3:
                        elemSrc.ShowMark_F = !elemSrc.ShowMark_F;
                        break;
                    case 4:
                        elemSrc.ShowMark_M = !elemSrc.ShowMark_M;
                        break;
                    case 5:
                        elemSrc.ShowMark_N = !elemSrc.ShowMark_N;
                        break;
                } // switch( nCell )

                UpdateSourceForm();
                UpdateBySource_groupMarks();
                this.Invalidate();
            } // if ( nCell >= 0 )
        } // void ChangeShownMarks()

        /// <summary>
        /// Opens a color dialog preset to the current name color and writes the chosen color into
        /// the element. On Cancel nothing changes and no event is raised.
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
        } // void ChangeColor_PointNames()

        /// <summary>
        /// Same pattern as ChangeColor_PointNames, for the mark color.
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
        } // void ChangeColor_PointMarks()

        /// <summary>
        /// Same pattern, for the axis color.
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
        } // void ChangeColor_Axis()

        /// <summary>
        /// Same pattern, for the auxiliary-lines color.
        /// </summary>
        private void ChangeColor_AuxiLines()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = elemSrc.Color_AuxiLines;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                elemSrc.Color_AuxiLines = cd.Color;
                UpdateSourceForm();
            }
        } // void ChangeColor_AuxiLines()

        /// <summary>
        /// Same pattern, for the body color.
        /// </summary>
        private void ChangeColor_Body()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = elemSrc.Color_Body;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                elemSrc.Color_Body = cd.Color;
                UpdateSourceForm();
            }
        } // void ChangeColor_Body()

        /// <summary>
        /// Same pattern, for the reflective-side color.
        /// </summary>
        private void ChangeColor_ReflectiveSide()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = elemSrc.Color_ReflectiveSide;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                elemSrc.Color_ReflectiveSide = cd.Color;
                UpdateSourceForm();
            }
        } // void ChangeColor_ReflectiveSide()

        /// <summary>
        /// Opens a font dialog preset to the element's name font and writes the chosen font into
        /// the element.
        /// </summary>
        private void ChangeFont_PointNames()
        {
            FontDialog ftd = new FontDialog();
            ftd.Font = elemSrc.Font_PointNames;
            if (ftd.ShowDialog() == DialogResult.OK)
            {
                elemSrc.Font_PointNames = ftd.Font;
                UpdateSourceForm();
            }
        } // void ChangeFont_PointNames()

        /// <summary>
        /// Opens the tuning form of the right-clicked group at the release point, with
        /// ParamsChanged as its change handler.
        /// </summary>
        private void Click_miModify_Group(object sender, EventArgs e)
        {
            groupPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        } // void Click_miModify_Group(object sender, EventArgs e)

        /// <summary>
        /// Rebuilds the right-clicked group with its default contents at its current top-left
        /// corner. Any group other than the first three is taken to be Auxiliary lines. RenewMover
        /// then swaps the new objects into the mover.
        /// </summary>
        private void Click_miDefaultView_Group(object sender, EventArgs e)
        {
            long m_nID = groupPressed.ID;
            PointF ptLT = groupPressed.Location;

            if (m_nID == groupNames.ID) 
            { 
                DefaultView_groupNames(ptLT); 
            }
            else if (m_nID == groupMarks.ID) 
            { 
                DefaultView_groupMarks(ptLT); 
            }
            else if (m_nID == groupAxis.ID) 
            { 
                DefaultView_groupAxis(ptLT); 
            }
            else
            { 
                DefaultView_groupAuxiLines(ptLT); 
            }

            RenewMover();
        } // void Click_miDefaultView_Group(object sender, EventArgs e)

        /// <summary>
        /// Opens the tuning form of the right-clicked checkbox at the release point.
        /// </summary>
        private void Click_miModify_CheckBox(object sender, EventArgs e)
        {
            chboxPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        } // void Click_miModify_CheckBox(object sender, EventArgs e)

        /// <summary>
        /// Changes the font of the pressed comment, then re-registers the objects, since the
        /// comment's area can change with its font.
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
        } // void Click_miFont_Cmnt(object sender, EventArgs e)

        /// <summary>
        /// Changes the color of the pressed comment; only a repaint follows.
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
        } // void Click_miColor_Cmnt(object sender, EventArgs e)

        /// <summary>
        /// Opens the tuning form of the info area at the release point.
        /// </summary>
        private void Click_miModify_Info(object sender, EventArgs e)
        {
            info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        } // void Click_miModify_Info(object sender, EventArgs e)

        /// <summary>
        /// Applies a newly chosen font across the dialog. It recomputes the cell size and title
        /// font, sets the font on the body button comments, the checkboxes, the group titles and
        /// info, updates each group, and re-registers everything.
        /// </summary>
        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = fntSelected;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                fntSelected = fd.Font;

                // The new cell size is used when a grid is next built by a default view; the grids
                // that exist now keep their current cells.
                FontRelatedCalculations();

                btnClr_Body.Comment.Font = fntSelected;
                btnClr_Reflective.Comment.Font = fntSelected;

                chboxNamesAll.Font = fntSelected;
                // Group titles take fntSelected itself, not the italic title font computed above.
                groupNames.TitleFont = fntSelected;
                groupNames.Update();
                chboxMarksAll.Font = fntSelected;
                groupMarks.TitleFont = fntSelected;
                groupMarks.Update();
                chboxAxis.Font = fntSelected;
                groupAxis.TitleFont = fntSelected;
                groupAxis.Update();
                chboxAuxiLines.Font = fntSelected;
                groupAuxiLines.TitleFont = fntSelected;
                groupAuxiLines.Update();

                info.Font = fntSelected;

                RenewMover();
            }
        } // void Click_miFont(object sender, EventArgs e)

        /// <summary>
        /// Rebuilds the whole layout, client size included, and re-registers it.
        /// </summary>
        private void Click_miDefaultView(object sender, EventArgs e)
        {
            DefaultView();
            RenewMover();
        } // void Click_miDefaultView(object sender, EventArgs e)
        #endregion

        #region Load - Save
        #region Methods
        /// <summary>
        /// Writes the layout under HKEY_CURRENT_USER: first a six-string main value, then each
        /// object under its own name. Any exception is swallowed, so a failed save stays silent,
        /// and the key is closed in finally.
        /// </summary>
        private void SaveIntoRegistry()
        {
            string strKey = Form_Main.strRegKey + strAddRegKey;
            Microsoft.Win32.RegistryKey rk = null;
            try
            {
                // CreateSubKey opens the key, or creates it when it does not exist.
                rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                if (rk != null)
                {
                    // The order matters: RestoreFromRegistry expects the version in item 0, the
                    // client size in items 1 and 2, and the font name, size in points and style
                    // (as an integer) in items 3 to 5.
                    string[] str_items = new string[]
                    {
                        m_version.ToString(),
                        ClientSize.Width.ToString(),
                        ClientSize.Height.ToString(),
                        fntSelected.Name.ToString(),
                        fntSelected.SizeInPoints.ToString(),
                        ((int)fntSelected.Style).ToString()
                    };
                    rk.SetValue(nameMain, str_items, Microsoft.Win32.RegistryValueKind.MultiString);

                    info.IntoRegistry( rk, "Info" );

                    btnClr_Body.IntoRegistry( rk, "btnClr_Body" );
                    btnClr_Reflective.IntoRegistry( rk, "btnClr_Reflective" );

                    chboxNamesAll.IntoRegistry( rk, "chboxNamesAll" );
                    cellsNames.IntoRegistry( rk, "cellsNames" );
                    btnFont.IntoRegistry( rk, "btnFont" );
                    btnClr_Names.IntoRegistry( rk, "btnClr_Names" );
                    groupNames.IntoRegistry( rk, "groupNames" );

                    chboxMarksAll.IntoRegistry( rk, "chboxMarksAll" );
                    cellsMarks.IntoRegistry( rk, "cellsMarks" );
                    btnClr_Marks.IntoRegistry( rk, "btnClr_Marks" );
                    groupMarks.IntoRegistry( rk, "groupMarks" );

                    chboxAxis.IntoRegistry( rk, "chboxAxis" );
                    btnClr_Axis.IntoRegistry( rk, "btnClr_Axis" );
                    groupAxis.IntoRegistry( rk, "groupAxis" );

                    chboxAuxiLines.IntoRegistry( rk, "chboxAuxiLines" );
                    btnClr_AuxiLines.IntoRegistry( rk, "btnClr_AuxiLines" );
                    groupAuxiLines.IntoRegistry( rk, "groupAuxiLines" );
                } 
            }
            catch { }
            finally
            {
                if (rk != null)
                {
                    rk.Close();
                }
            } // finally
        } // void SaveIntoRegistry()

        /// <summary>
        /// Reads the layout back only when the main value has six items and version 817. Objects
        /// are then rebuilt in dependency order: each group only after all its members were read,
        /// and each group only after the one before it. bRestored becomes true only when the last
        /// group succeeds; any null or exception stops the chain, and OnLoad then builds the
        /// default layout.
        /// </summary>
        private void RestoreFromRegistry()
        {
            string strKey = Form_Main.strRegKey + strAddRegKey;
            Microsoft.Win32.RegistryKey rk = null;
            try
            {
                rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                if (rk != null)
                {
                    string[] str_items = rk.GetValue(nameMain) as string[];
                    // For example, six items starting with 817 pass; five items, or any other
                    // version, skip the restore. A first item that is not a number throws, and the
                    // catch below absorbs it.
                    if (str_items != null && str_items.Length == 6 && Convert.ToInt32(str_items[0]) == 817)
                    {
                        ClientSize = Auxi_Convert.ToSize(str_items, 1);
                        fntSelected = Auxi_Convert.ToFont(str_items, 3);

                        // These fields are assigned before the null checks, so they may hold
                        // restored objects even when a later step fails; in that case DefaultView
                        // replaces them.
                        info = Info_Resizable.FromRegistry( this, mover, rk, "Info");

                        btnClr_Body = Button_Drawing.FromRegistry( this, mover, rk, "btnClr_Body", Auxi_Drawing.ButtonTop_Rainbow );
                        btnClr_Reflective = Button_Drawing.FromRegistry( this, mover, rk, "btnClr_Reflective", Auxi_Drawing.ButtonTop_Rainbow );

                        if (   fntSelected    != null 
                            && info           != null 
                            && btnClr_Body    != null 
                            && btnClr_Reflective != null
                           )
                        {
                            // Derives the title font and the cell size from the restored font.
                            FontRelatedCalculations();

                            chboxNamesAll = CheckBox_GR.FromRegistry( this, mover, rk, "chboxNamesAll" );
                            // The grid's paint callback is passed in here, and the groups'
                            // callbacks are passed in the same way below.
                            cellsNames = Rectangle_CellsInView.FromRegistry( this, mover, rk, "cellsNames", DrawCells_groupNames );
                            btnFont = Button_Drawing.FromRegistry( this, mover, rk, "btnFont", Auxi_Drawing.ButtonTop_Letters );
                            btnClr_Names = Button_Drawing.FromRegistry( this, mover, rk, "btnClr_Names", Auxi_Drawing.ButtonTop_Rainbow );

                            if (   chboxNamesAll != null
                                && cellsNames    != null
                                && btnFont       != null
                                && btnClr_Names  != null
                               )
                            {
                                // The callbacks read the member fields, which are all set and
                                // non-null at this point.
                                groupNames = Group_ElasticFrame.FromRegistry(
                                    this, mover, rk, "groupNames",
                                    ElemsArea_groupNames, 
                                    DrawElems_groupNames,
                                    SynchroMove_groupNames,
                                    IntoMover_groupNames );

                                if (groupNames != null)
                                {
                                    chboxMarksAll = CheckBox_GR.FromRegistry( this, mover, rk, "chboxMarksAll" );
                                    cellsMarks = Rectangle_CellsInView.FromRegistry( this, mover, rk, "cellsMarks", DrawCells_groupMarks );
                                    btnClr_Marks = Button_Drawing.FromRegistry( this, mover, rk, "btnClr_Marks", Auxi_Drawing.ButtonTop_Rainbow );

                                    if (   chboxMarksAll != null
                                        && cellsMarks    != null
                                        && btnClr_Marks  != null )
                                    {
                                        groupMarks = Group_ElasticFrame.FromRegistry(
                                            this, mover, rk, "groupMarks",
                                            ElemsArea_groupMarks, 
                                            DrawElems_groupMarks,
                                            SynchroMove_groupMarks,
                                            IntoMover_groupMarks );

                                        if (groupMarks != null)
                                        {
                                            chboxAxis = CheckBox_GR.FromRegistry( this, mover, rk, "chboxAxis" );
                                            btnClr_Axis = Button_Drawing.FromRegistry( this, mover, rk, "btnClr_Axis", Auxi_Drawing.ButtonTop_Rainbow );

                                            if (   chboxAxis    != null
                                                && btnClr_Axis  != null )
                                            {
                                                groupAxis = Group_ElasticFrame.FromRegistry(
                                                    this, mover, rk, "groupAxis",
                                                    ElemsArea_groupAxis, 
                                                    DrawElems_groupAxis,
                                                    SynchroMove_groupAxis,
                                                    IntoMover_groupAxis );

                                                if (groupAxis != null)
                                                {
                                                    chboxAuxiLines = CheckBox_GR.FromRegistry( this, mover, rk, "chboxAuxiLines" );
                                                    btnClr_AuxiLines = Button_Drawing.FromRegistry( this, mover, rk, "btnClr_AuxiLines", Auxi_Drawing.ButtonTop_Rainbow );

                                                    if (   chboxAuxiLines    != null
                                                        && btnClr_AuxiLines  != null )
                                                    {
                                                        groupAuxiLines = Group_ElasticFrame.FromRegistry(
                                                            this, mover, rk, "groupAuxiLines",
                                                            ElemsArea_groupAuxiLines, 
                                                            DrawElems_groupAuxiLines,
                                                            SynchroMove_groupAuxiLines,
                                                            IntoMover_groupAuxiLines );

                                                        if (groupAuxiLines != null)
                                                        {
                                                            bRestored = true;
                                                        }
                                                    } // if
                                                } // if
                                            } // if
                                        } // if
                                    } // if
                                } // if
                            } // if
                        } // if
                    } // if
                } // if rk != null
            }
            catch { }
            finally
            {
                if (rk != null)
                {
                    rk.Close();
                }
            } // finally
        } // void RestoreFromRegistry()
        #endregion
        #endregion

        #region Dispose - If added
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the five context menus.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Container that owns the context menus created in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Menus that OnMouseUp picks by what was right-clicked: a group, a checkbox, a comment,
        /// the info area or empty space.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip menuOnGroup;
        private System.Windows.Forms.ToolStripMenuItem miModify_Group;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_Group;
        private System.Windows.Forms.ContextMenuStrip menuOnCheckBox;
        private System.Windows.Forms.ToolStripMenuItem miModify_CheckBox;
        private System.Windows.Forms.ContextMenuStrip menuOnComment;
        /// <summary>
        /// Items of the comment menu; they act on cmntPressed.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miFont_CommentedControl;
        private System.Windows.Forms.ToolStripMenuItem miColor_Comment;
        private System.Windows.Forms.ContextMenuStrip menuOnInfo;
        private System.Windows.Forms.ToolStripMenuItem miModify_Info;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        /// <summary>
        /// Items of the empty-space menu; they change the dialog font and restore the default
        /// layout.
        /// </summary>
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
            // Form_Tuning_Mirror_Convex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 521);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_Mirror_Convex";
            this.ShowIcon = false;
            this.Text = "Tuning convex mirror";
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

        } // void InitializeComponent()
        #endregion

    } // class Form_Tuning_Mirror_Convex
} // namespace

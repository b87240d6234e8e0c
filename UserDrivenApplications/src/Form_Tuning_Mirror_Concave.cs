/*
 * Provides the tuning window for a Mirror_Concave. It builds movable groups of check boxes,
 * letter-cell grids and drawing buttons; the user's clicks are written straight into the source
 * object's Show*, Color_* and Font_* properties, and then the Changed event is raised. The
 * expected order is: the constructor, then InitParams (which must run before the form loads), then
 * OnLoad. OnLoad either restores the whole layout from the registry or builds DefaultView, then
 * syncs the check boxes and registers every object in the mover. All mouse handling goes through
 * the one mover and shares the ptMouse_Down/ptMouse_Up points and the *Pressed fields, which later
 * context-menu clicks rely on. Closing unlinks the form from its source and saves the layout back
 * to the registry.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    //=================================================================================
    /// <summary>
    /// The form that appears on the screen when tuning concave mirror.
    /// </summary>  
    public partial class Form_Tuning_Mirror_Concave : Form
    {
        /// <summary>
        /// Written as the first entry of the saved "Main" array. RestoreFromRegistry accepts only
        /// an array whose first entry converts to 817, so this field and that literal must be kept
        /// equal; otherwise every saved layout is ignored and the default view is built.
        /// </summary>
        private int m_version = 817;
        /// <summary>
        /// Appended to Form_Main.strRegKey to form the subkey under HKEY_CURRENT_USER that both
        /// SaveIntoRegistry and RestoreFromRegistry use.
        /// </summary>
        private const string strAddRegKey = "Form_Tuning_Mirror_Concave";
        /// <summary>
        /// Value name of the six-string array that holds the version, the client size and the
        /// selected font.
        /// </summary>
        private const string nameMain = "Main";

        /// <summary>
        /// The event that can notify the source of form if source is not afraid 
        /// to notify form that source has been changed.
        /// </summary>     
        public event EventHandler Changed;

        /// <summary>
        /// Draws the inner grid lines of both cell grids in DrawCells_groupNames and
        /// DrawCells_groupMarks.
        /// </summary>
        private Pen penAuxi = new Pen(Color.DarkGray);
        /// <summary>
        /// The position in this array is the cell index. Letter i is printed in cell i,
        /// DrawCells_groupNames highlights cell i from the matching ShowName_* flag, and
        /// ChangeShownNames toggles that flag for case i. Reordering the array means changing all
        /// three places together.
        /// </summary>
        private string[] strNames = { "A", "B", "C", "E", "F", "G", "H", "M", "N" };
        /// <summary>
        /// Seven marks, indexed the same way as strNames. The same cell index is used by
        /// DrawCells_groupMarks for highlighting and by ChangeShownMarks for toggling the matching
        /// ShowMark_* flag.
        /// </summary>
        private string[] strMarks = { "A", "B", "C", "F", "H", "M", "N" };


        #region For info - const, etc.

        /// <summary>
        /// The \n characters split the text into lines. This text is used only when DefaultView
        /// creates the info object; on the restore path, info is built from registry data instead.
        /// </summary>
        private string txtInfo = "Rectangle with letters is resizable \nby its right and bottom sides\nand by the bottom-right corner.\nMenu can be called anywhere except\nbuttons and rectangles with letters.";

        #endregion // For info - const, etc.



        #region Private constants
        /// <summary>
        /// Side of the square buttons built in the default views. For example, 30 gives a 30×30
        /// rectangle, and its Resizing is then set to None so it stays that size.
        /// </summary>
        private int nBtnSize = 30;
        #endregion // Private constants


        #region Construction, initialization, finalization

        /// <summary>
        /// Constructor takes the initial mouse position on the screen.
        /// </summary>
        public Form_Tuning_Mirror_Concave(Point ptMouseScreen)
        {
            // Must come first, because it creates the context menus and wires the Load, Paint and
            // mouse handlers that the rest of the class depends on.
            this.InitializeComponent();

            // Kept until OnLoad, which uses it to place the form near this screen point.
            this.ptMouseInit = ptMouseScreen;

            // The mover is created here because every user-driven object built later, in
            // DefaultView or RestoreFromRegistry, takes it as a constructor argument.
            mover = new global::MoveGraphLibrary.Mover(this);

            // Values to those parameters which depend on client area:
            this.fntSelected = this.Font;
            // fntSelected starts as the form's own font. This call derives fntTitleDefault and
            // m_sizeCell from it. RestoreFromRegistry may later replace fntSelected and repeat the
            // calculation.
            this.FontRelatedCalculations();

            // Colors and brushes:
            brushCell_Unselected = new SolidBrush(this.BackColor);
            // Fill for cells whose show flag in the source is true; every other cell gets
            // brushCell_Unselected, which is the form's background color.
            brushCell_Selected = new SolidBrush(Color.LightGreen);
            // Letter color in both grids, taken from ForeColor once at construction.
            clrLettersInCells = this.ForeColor;
        }//Constructor

        /// <summary>
        /// Links the form and its source both ways. This must be called before the form loads,
        /// because OnLoad, the default views and UpdateFormView all read elemSrc. OnFormClosing
        /// sets TuningForm back to null.
        /// </summary>
        public void InitParams(Mirror_Concave elem_src)
        {
            this.elemSrc = elem_src;
            this.elemSrc.TuningForm = this;
        }// InitParams


        /// <summary>
        /// Disposes the designer container, which holds the context menus created with it, and then
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Construction, initialization, finalization


        /// <summary>
        /// Intial form load.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // Geometry and parameters of form and user-driven objects 
            // are allowed to restore from registry:
            this.RestoreFromRegistry();

            // If no data in registry, default view is applied:
            if (!this.bRestored)
                this.DefaultView();

            // Initilization of form controls by params taken from source:
            this.UpdateFormView();

            // Creation of mover:
            this.RenewMover();

            // Initial location of form:
            this.bAfterInit = true;
            // Places the form using the saved mouse point, with limits of three quarters of the
            // primary monitor size; for example, 1920×1080 gives 1440 and 810. bAfterInit is
            // already true by this point, so every later RenewMover call also repaints.
            this.Location = global::MoveGraphLibrary.Auxi_Common.FormPosition(this, this.ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, 
                                                                                              SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
        }//OnLoad

        /// <summary>
        /// Actions before the form is closed.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Necessary actions with user-driven objects of the form:
            this.elemSrc.TuningForm = null;

            // Closing of all tuning forms on buttons (if any opened):
            this.CloseTuningForms();

            // Saving of form geometry and all user-driven
            // object geometry and properties to registry:
            this.SaveIntoRegistry();
        }//OnFormClosing

        #region Initialization and default view primitives

        /// <summary>
        /// Font calculation based on client area.
        /// </summary>
        private void FontRelatedCalculations()
        {
            // Title font for groups built by the default views: the same family in italics, 5%
            // larger. For example, a 10 pt font gives 10.5 pt.
            this.fntTitleDefault = new Font(this.fntSelected.FontFamily, this.fntSelected.SizeInPoints * 1.05f, FontStyle.Italic);

            // Size of cell in view of rectangle_cells:
            SizeF sizeTemp = Auxi_Geometry.String_Measure(this, "W", this.fntSelected);
            // Cell side is the larger of the measured width and height of "W" plus 6, but never
            // below 30. For example, a 14×18 "W" gives 24, which is raised to 30; a 28×32 "W"
            // gives 38.
            this.m_sizeCell = Math.Max(30f, Math.Max(sizeTemp.Height, sizeTemp.Width) + 6f);
        }//FontRelatedCalculations

        /// <summary>
        /// Updates form in accordance with parameters of the source:
        /// </summary>
        private void UpdateFormView()
        {
            // Only the four check boxes need syncing here; the cell highlights read the source
            // flags on every paint.
            this.UpdateBySource_groupNames();
            this.UpdateBySource_groupMarks();
            this.UpdateBySource_groupAxis();
            this.UpdateBySource_groupAuxiLines();
        }//UpdateFormView


        /// <summary>
        /// Creates form default view.
        /// </summary>
        private void DefaultView()
        {
            // For sure:
            if (this.fntSelected == null)
                this.fntSelected = this.Font;

            // Spaces in form:
            global::MoveGraphLibrary.Spaces spaces = new MoveGraphLibrary.Spaces(this, fntSelected);
            // Shared left margin for the left column: both color buttons, the Names group and the
            // info block.
            float xCoord = spaces.FormSideSpace;


            // Buttons to open forms with color tuning:
            this.btnClr_Body = new MoveGraphLibrary.Button_Drawing(this, mover,
                                                                    new RectangleF(xCoord, spaces.FormTopSpace, this.nBtnSize, this.nBtnSize),
                                                                    MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow, "Body", fntSelected);
            // A fixed size keeps the button at nBtnSize × nBtnSize.
            this.btnClr_Body.Resizing = MoveGraphLibrary.Resizing.None;
            // Placed directly under the Body button, one Ver_betweenFrames lower, with the same
            // left edge.
            this.btnClr_Reflective = new MoveGraphLibrary.Button_Drawing(this, mover,
                                                                    new RectangleF(this.btnClr_Body.Left, this.btnClr_Body.Bottom + spaces.Ver_betweenFrames, this.nBtnSize, this.nBtnSize),
                                                                    MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow, "Reflective\nside", fntSelected);
            this.btnClr_Reflective.Resizing = MoveGraphLibrary.Resizing.None;


            // "Axis" group:
            this.DefaultView_groupAxis(new PointF(this.btnClr_Reflective.RectAround.Right + 2 * spaces.Hor_betweenFrames, 20));
            // The group was built at y = 20; here only its vertical position is replaced, by
            // FormTopSpace plus the title prominence. The x coordinate stays where
            // DefaultView_groupAxis put it.
            this.groupAxis.Location = new PointF(this.groupAxis.Left, spaces.FormTopSpace + groupAxis.TitleProminence);

            // "Auxi lines" group:
            this.DefaultView_groupAuxiLines(new PointF(groupAxis.Right + spaces.Hor_betweenFrames, this.groupAxis.FrameArea.Top));


            // "Names" group:
            this.DefaultView_groupNames(new PointF(xCoord, (float)Math.Max(this.btnClr_Reflective.RectAround.Bottom, this.groupAxis.Bottom) + spaces.Ver_betweenFrames + this.groupAxis.TitleProminence));

            // "Marks" group:
            this.DefaultView_groupMarks(new PointF(groupNames.Right + spaces.Hor_betweenFrames, this.groupNames.FrameArea.Top));


            // Info:
            this.info = new global::MoveGraphLibrary.Info_Resizable(this, mover, new PointF(xCoord, Math.Max(groupNames.Bottom, groupMarks.Bottom) + spaces.Ver_betweenFrames), 
                                                                                          this.txtInfo, this.fntSelected, Color.LightYellow);

            
            // Size of client area:
            this.ClientSize = Size.Round(new SizeF((float)Math.Max(Math.Max(this.groupAuxiLines.Right, this.groupMarks.Right), this.info.Right) + spaces.FormSideSpace,
                                                                    this.info.Bottom + spaces.FormBtmSpace));
        }//DefaultView

        /// <summary>
        /// Default view of the group "Axis".
        /// </summary>
        /// <param name="ptLT"></param>
        private void DefaultView_groupAxis(PointF ptLT)
        {
            // Button to open form with color tuning:
            this.btnClr_Axis = new MoveGraphLibrary.Button_Drawing(this, mover, new RectangleF(200, 100, this.nBtnSize, this.nBtnSize), 
                                                                   MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow);
            // A fixed size for the color button of the Axis group.
            this.btnClr_Axis.Resizing = MoveGraphLibrary.Resizing.None;


            // CheckBox to show axis of mirror or not:
            this.chboxAxis = new global::MoveGraphLibrary.CheckBox_GR(this, mover,
                                                                   new PointF(btnClr_Axis.Right + 20, global::MoveGraphLibrary.Auxi_Geometry.Middle(btnClr_Axis.RectAround).Y -
                                                                                                                                   MoveGraphLibrary.CheckBox_GR.SquareSide / 2),
                                                                    "Show", fntSelected);


            // Group "Axis":
            this.groupAxis = new MoveGraphLibrary.Group_ElasticFrame(this, mover, ptLT, new MoveGraphLibrary.GroupGeneralParams(this, this.fntTitleDefault),
                                                                "Axis", ElemsArea_groupAxis, DrawElems_groupAxis, SynchroMove_groupAxis, IntoMover_groupAxis);

            // Update by source params:
            this.UpdateBySource_groupAxis();

        }//DefaultView_groupAxis

        /// <summary>
        /// Update the group "Axis" params by source.
        /// </summary>
        private void UpdateBySource_groupAxis()
        {
            // Mirrors the source flag; called from DefaultView_groupAxis and from UpdateFormView
            // after a restore.
            this.chboxAxis.Checked = this.elemSrc.ShowAxis;
        }//UpdateBySource_groupAxis


        /// <summary>
        /// Default view of the group "Auxi lines".
        /// </summary>
        /// <param name="ptLT"></param>
        private void DefaultView_groupAuxiLines(PointF ptLT)
        {
            // Button to open form with color tuning:
            this.btnClr_AuxiLines = new MoveGraphLibrary.Button_Drawing(this, mover, new RectangleF(200, 100, this.nBtnSize, this.nBtnSize),
                                                                   MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow);
            // A fixed size for the color button of the auxiliary-lines group.
            this.btnClr_AuxiLines.Resizing = MoveGraphLibrary.Resizing.None;


            // CheckBox to show auxiliary lines or not:
            this.chboxAuxiLines = new global::MoveGraphLibrary.CheckBox_GR(this, mover,
                                                                   new PointF(btnClr_AuxiLines.Right + 20, global::MoveGraphLibrary.Auxi_Geometry.Middle(btnClr_AuxiLines.RectAround).Y -
                                                                                                                                                 MoveGraphLibrary.CheckBox_GR.SquareSide / 2),
                                                                    "Show", fntSelected);


            // Group "AuxiLines":
            this.groupAuxiLines = new MoveGraphLibrary.Group_ElasticFrame(this, mover, ptLT, new MoveGraphLibrary.GroupGeneralParams(this, this.fntTitleDefault),
                                                                "Auxiliary lines", ElemsArea_groupAuxiLines, DrawElems_groupAuxiLines, 
                                                                                                             SynchroMove_groupAuxiLines, IntoMover_groupAuxiLines);

            // Update by source params:
            this.UpdateBySource_groupAuxiLines();

        }//DefaultView_groupAuxiLines

        /// <summary>
        /// Update the group "AuxiLines" params by source.
        /// </summary>
        private void UpdateBySource_groupAuxiLines()
        {
            // Mirrors ShowAuxiLines of the source in the group's check box.
            this.chboxAuxiLines.Checked = this.elemSrc.ShowAuxiLines;
        }//UpdateBySource_groupAuxiLines



        /// <summary>
        /// Default view of the group "Names".
        /// </summary>
        /// <param name="ptLT"></param>
        private void DefaultView_groupNames(PointF ptLT)
        {
            // Spaces in form:
            global::MoveGraphLibrary.Spaces spaces = new MoveGraphLibrary.Spaces(this, this.fntSelected);


            // "All are shown" button:
            this.chboxNamesAll = new global::MoveGraphLibrary.CheckBox_GR(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "All", this.fntSelected);


            // Cells to view names:
            int nRows = 2, nColumns = 5;
            // A 2-row by 5-column block plus 2 for the border. With m_sizeCell 30 this gives
            // 152×62. The ten cells hold the nine names, so one cell stays empty.
            RectangleF rectCells = new RectangleF(this.chboxNamesAll.Left, this.chboxNamesAll.Bottom + spaces.VerMin,
                                                                            nColumns * this.m_sizeCell + 2, nRows * this.m_sizeCell + 2);
            // The cell count comes from strNames.Length (9), and painting of the cells is
            // delegated to DrawCells_groupNames.
            this.cellsNames = new MoveGraphLibrary.Rectangle_CellsInView(this, mover, rectCells, this.strNames.Length, 
                                                                             this.m_sizeCell, this.m_sizeCell, this.DrawCells_groupNames);


            // Button to open form with color tuning:
            this.btnClr_Names = new MoveGraphLibrary.Button_Drawing(this, mover, new RectangleF(rectCells.Right + 20, this.chboxNamesAll.Top, this.nBtnSize, this.nBtnSize),
                                                                    MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow);
            // The color button sits 20 to the right of the cell block, level with the All check
            // box.
            this.btnClr_Names.Resizing = MoveGraphLibrary.Resizing.None;


            // Button to open font tuning form:
            this.btnFont = new MoveGraphLibrary.Button_Drawing(this, mover,
                                                                    new RectangleF(this.btnClr_Names.Left, this.btnClr_Names.Bottom + spaces.VerMin, this.nBtnSize, this.nBtnSize),
                                                                    MoveGraphLibrary.Auxi_Drawing.ButtonTop_Letters);
            // The font button sits under the Names color button, VerMin lower. It uses the letters
            // face so it differs from the rainbow color buttons.
            this.btnFont.Resizing = MoveGraphLibrary.Resizing.None;


            // Group "Names":
            this.groupNames = new MoveGraphLibrary.Group_ElasticFrame(this, mover, ptLT, new MoveGraphLibrary.GroupGeneralParams(this, this.fntTitleDefault),
                                                                "Names", this.ElemsArea_groupNames, this.DrawElems_groupNames, 
                                                                                          this.SynchroMove_groupNames, this.IntoMover_groupNames);

            // Update by source params:
            this.UpdateBySource_groupNames();
        }//DefaultView_groupNames

        /// <summary>
        /// Update the group "Names" params by source.
        /// </summary>
        private void UpdateBySource_groupNames()
        {
            // "All" is checked only when every one of the nine name flags is true; a single false
            // flag clears it. ChangeShownNames calls this after each cell toggle to keep it in
            // step.
            this.chboxNamesAll.Checked = this.elemSrc.ShowName_A && this.elemSrc.ShowName_B && this.elemSrc.ShowName_C &&
                                             this.elemSrc.ShowName_E && this.elemSrc.ShowName_F && this.elemSrc.ShowName_G 
                                         && this.elemSrc.ShowName_H && this.elemSrc.ShowName_M && this.elemSrc.ShowName_N;
        }//UpdateBySource_groupNames


        /// <summary>
        /// Default view of the group "Marks".
        /// </summary>
        /// <param name="ptLT"></param>
        private void DefaultView_groupMarks(PointF ptLT)
        {
            // Spaces in form:
            global::MoveGraphLibrary.Spaces spaces = new MoveGraphLibrary.Spaces(this, this.fntSelected);


            // "All are shown" button:
            this.chboxMarksAll = new global::MoveGraphLibrary.CheckBox_GR(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "All", this.fntSelected);


            // Cells to view names:
            int nRows = 2, nColumns = 4;
            // A 2-row by 4-column block for the seven marks plus 2 for the border. With m_sizeCell
            // 30 this gives 122×62, leaving one cell empty.
            RectangleF rectCells = new RectangleF(this.chboxMarksAll.Left, this.chboxMarksAll.Bottom + spaces.VerMin,
                                                                            nColumns * this.m_sizeCell + 2, nRows * this.m_sizeCell + 2);
            // Seven cells, from strMarks.Length, drawn by DrawCells_groupMarks.
            this.cellsMarks = new MoveGraphLibrary.Rectangle_CellsInView(this, mover, rectCells, this.strMarks.Length,
                                                                             this.m_sizeCell, this.m_sizeCell, this.DrawCells_groupMarks);


            // Button to open form with color tuning:
            this.btnClr_Marks = new MoveGraphLibrary.Button_Drawing(this, mover, new RectangleF(rectCells.Right + 20, this.chboxMarksAll.Top, this.nBtnSize, this.nBtnSize),
                                                                    MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow);
            // A fixed size for the Marks color button.
            this.btnClr_Marks.Resizing = MoveGraphLibrary.Resizing.None;




            // Group "Marks":
            this.groupMarks = new MoveGraphLibrary.Group_ElasticFrame(this, mover, ptLT, new MoveGraphLibrary.GroupGeneralParams(this, this.fntTitleDefault),
                                                                "Marks", this.ElemsArea_groupMarks, this.DrawElems_groupMarks, 
                                                                                           this.SynchroMove_groupMarks, this.IntoMover_groupMarks);

            // Update by source params:
            this.UpdateBySource_groupMarks();
        }//DefaultView_groupMarks

        /// <summary>
        /// Update the group "Marks" params by source.
        /// </summary>
        private void UpdateBySource_groupMarks()
        {
            // Same rule as for names, over the seven mark flags; there is no E or G mark.
            this.chboxMarksAll.Checked = this.elemSrc.ShowMark_A && this.elemSrc.ShowMark_B && this.elemSrc.ShowMark_C &&
                                                             this.elemSrc.ShowMark_F && this.elemSrc.ShowMark_H && this.elemSrc.ShowMark_M 
                                                         && this.elemSrc.ShowMark_N;
        }//UpdateBySource_groupMarks

        #endregion //Initialization and default view primitives


        #region Drawing of view: cell grids

        /// <summary>
        /// Paints the Names grid in layers: background, selected cells, inner grid lines, sunken
        /// border, then letters. It reads the source flags on each paint, so toggling a flag needs
        /// only an Invalidate.
        /// </summary>
        public void DrawCells_groupNames(Graphics grfx)
        {
            PointF ptLocation = this.cellsNames.Location;
            // The grid size comes from the object itself, because the user can resize the
            // rectangle. The letter loop runs up to MinCellsInView and indexes strNames, so that
            // count must not exceed strNames.Length.
            int nRows = this.cellsNames.Rows, nColumns = this.cellsNames.Columns, nMinCellsInView = this.cellsNames.MinCellsInView;

            float sizeCell = this.cellsNames.CellWidth;
            // The bounding box of all visible cells. For example, 3 columns × 3 rows at 30 gives a
            // 90×90 box at Location.
            RectangleF rectAroundCells = new RectangleF(ptLocation.X, ptLocation.Y, nColumns * sizeCell, nRows * sizeCell);

            // Painting behind the letters:
            grfx.FillRectangle(this.brushCell_Unselected, rectAroundCells);
            #region Paint selected cells
            // Cell indices here must follow the order of strNames and of the cases in
            // ChangeShownNames.
            if (this.elemSrc.ShowName_A)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsNames.CellArea(0));
            if (this.elemSrc.ShowName_B)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsNames.CellArea(1));
            if (this.elemSrc.ShowName_C)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsNames.CellArea(2));
            if (this.elemSrc.ShowName_E)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsNames.CellArea(3));
            if (this.elemSrc.ShowName_F)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsNames.CellArea(4));
            if (this.elemSrc.ShowName_G)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsNames.CellArea(5));
            if (this.elemSrc.ShowName_H)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsNames.CellArea(6));
            if (this.elemSrc.ShowName_M)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsNames.CellArea(7));
            if (this.elemSrc.ShowName_N)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsNames.CellArea(8));
            #endregion // Paint selected cells

            // Painting cell grids in rectCells:
            float x, y;
            // Draws a line at each column boundary from the first inner one out to the right edge.
            // For 5 columns at 30 this gives x = Location.X + 30, 60, 90, 120 and 150; the left
            // edge is left to the 3D border.
            for (int jClmn = 1 ; jClmn <= nColumns ; jClmn++)
            {
                x = ptLocation.X + jClmn * sizeCell;
                grfx.DrawLine(this.penAuxi, x, rectAroundCells.Top, x, rectAroundCells.Bottom);
            }//for jClmn

            for (int iRow = 1 ; iRow <= nRows ; iRow++)
            {
                y = ptLocation.Y + iRow * sizeCell;
                grfx.DrawLine(this.penAuxi, rectAroundCells.Left, y, rectAroundCells.Right, y);
            }//for iRow

            // Drawn after the fill and the grid, so the sunken frame is painted over their outer
            // edges.
            ControlPaint.DrawBorder3D(grfx, Rectangle.Round(this.cellsNames.Area), Border3DStyle.Sunken);

            // Printing of names:
            for (int i = 0 ; i < nMinCellsInView ; i++)
                global::MoveGraphLibrary.Auxi_Drawing.Text(grfx, this.strNames[i], this.fntSelected, 0, this.clrLettersInCells, 
                                                            global::MoveGraphLibrary.Auxi_Geometry.Middle(this.cellsNames.CellArea(i)), MoveGraphLibrary.TextBasis.M);
        }//DrawCells_groupNames


        /// <summary>
        /// Same layering as DrawCells_groupNames, driven by the seven ShowMark_* flags and
        /// strMarks.
        /// </summary>
        public void DrawCells_groupMarks(Graphics grfx)
        {
            PointF ptLocation = this.cellsMarks.Location;
            // Rows and columns follow the user's current resizing; MinCellsInView bounds the
            // letter loop over strMarks.
            int nRows = this.cellsMarks.Rows, nColumns = this.cellsMarks.Columns, nMinCellsInView = this.cellsMarks.MinCellsInView;

            float sizeCell = this.cellsMarks.CellWidth;
            // The box covering every visible cell, used for the background fill and the grid-line
            // lengths.
            RectangleF rectAroundCells = new RectangleF(ptLocation.X, ptLocation.Y, nColumns * sizeCell, nRows * sizeCell);

            // Painting behind the letters:
            grfx.FillRectangle(this.brushCell_Unselected, rectAroundCells);
            #region Paint selected cells
            // Cell indices 0..6 follow strMarks order A, B, C, F, H, M, N, matching
            // ChangeShownMarks.
            if (this.elemSrc.ShowMark_A)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsMarks.CellArea(0));
            if (this.elemSrc.ShowMark_B)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsMarks.CellArea(1));
            if (this.elemSrc.ShowMark_C)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsMarks.CellArea(2));
            if (this.elemSrc.ShowMark_F)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsMarks.CellArea(3));
            if (this.elemSrc.ShowMark_H)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsMarks.CellArea(4));
            if (this.elemSrc.ShowMark_M)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsMarks.CellArea(5));
            if (this.elemSrc.ShowMark_N)
                grfx.FillRectangle(this.brushCell_Selected, this.cellsMarks.CellArea(6));
            #endregion // Paint selected cells

            // Painting cell grids in rectCells:
            float x, y;
            // One vertical line per column boundary, including the right edge; the left edge is
            // covered by the border.
            for (int jClmn = 1 ; jClmn <= nColumns ; jClmn++)
            {
                x = ptLocation.X + jClmn * sizeCell;
                grfx.DrawLine(this.penAuxi, x, rectAroundCells.Top, x, rectAroundCells.Bottom);
            }//for jClmn

            for (int iRow = 1 ; iRow <= nRows ; iRow++)
            {
                y = ptLocation.Y + iRow * sizeCell;
                grfx.DrawLine(this.penAuxi, rectAroundCells.Left, y, rectAroundCells.Right, y);
            }//for iRow

            // The sunken border over the grid's full area is drawn last, before the letters.
            ControlPaint.DrawBorder3D(grfx, Rectangle.Round(this.cellsMarks.Area), Border3DStyle.Sunken);

            // Printing of names:
            for (int i = 0 ; i < nMinCellsInView ; i++)
                global::MoveGraphLibrary.Auxi_Drawing.Text(grfx, this.strMarks[i], this.fntSelected, 0, this.clrLettersInCells,
                                                            global::MoveGraphLibrary.Auxi_Geometry.Middle(this.cellsMarks.CellArea(i)), MoveGraphLibrary.TextBasis.M);
        }//DrawCells_groupMarks

        #endregion // Drawing of view: cell grids


        #region Drawing of view: groups

        #region groupNames
        /// <summary>
        /// The group frame wraps this union of its four elements. Adding an element to the group
        /// means updating this method, SynchroMove, DrawElems and IntoMover together.
        /// </summary>
        private RectangleF ElemsArea_groupNames()
        {
            return RectangleF.Union(RectangleF.Union(RectangleF.Union(this.chboxNamesAll.RectAround, this.cellsNames.RectAround), this.btnClr_Names.RectAround), this.btnFont.RectAround);
        }//ElemsArea_groupNames

        /// <summary>
        /// Called when the frame is dragged, so that every element shifts by the same dx, dy as the
        /// frame.
        /// </summary>
        private void SynchroMove_groupNames(int dx, int dy)
        {
            this.chboxNamesAll.Move(dx, dy);
            this.cellsNames.Move(dx, dy);
            this.btnClr_Names.Move(dx, dy);
            this.btnFont.Move(dx, dy);
        }//SynchroMove_groupNames

        /// <summary>
        /// Draws the group's elements, called by the group when it is drawn.
        /// </summary>
        private void DrawElems_groupNames(Graphics grfx)
        {
            this.chboxNamesAll.Draw(grfx);
            this.cellsNames.Draw(grfx);
            this.btnClr_Names.Draw(grfx);
            this.btnFont.Draw(grfx);
        }//DrawElems_groupNames


        /// <summary>
        /// Inserts the frame and then each element at the same position iPos, so the group's parts
        /// are registered together in the mover.
        /// </summary>
        private void IntoMover_groupNames(global::MoveGraphLibrary.Mover mv, int iPos)
        {
            mv.Insert(iPos, this.groupNames);
            this.chboxNamesAll.IntoMover(mv, iPos);
            this.cellsNames.IntoMover(mv, iPos);
            this.btnClr_Names.IntoMover(mv, iPos);
            this.btnFont.IntoMover(mv, iPos);
        }//IntoMover_groupNames
        #endregion // groupNames

        #region groupMarks
        /// <summary>
        /// Union of the three Marks elements that the frame wraps.
        /// </summary>
        private RectangleF ElemsArea_groupMarks()
        {
            return RectangleF.Union(RectangleF.Union(this.chboxMarksAll.RectAround, this.cellsMarks.RectAround), this.btnClr_Marks.RectAround);
        }//ElemsArea_groupMarks

        /// <summary>
        /// Shifts the three Marks elements with the frame.
        /// </summary>
        private void SynchroMove_groupMarks(int dx, int dy)
        {
            this.chboxMarksAll.Move(dx, dy);
            this.cellsMarks.Move(dx, dy);
            this.btnClr_Marks.Move(dx, dy);
        }//SynchroMove_groupMarks

        /// <summary>
        /// Draws the Marks elements for the group.
        /// </summary>
        private void DrawElems_groupMarks(Graphics grfx)
        {
            this.chboxMarksAll.Draw(grfx);
            this.cellsMarks.Draw(grfx);
            this.btnClr_Marks.Draw(grfx);
        }//DrawElems_groupMarks


        /// <summary>
        /// Inserts the Marks frame, then its elements, at iPos.
        /// </summary>
        private void IntoMover_groupMarks(global::MoveGraphLibrary.Mover mv, int iPos)
        {
            mv.Insert(iPos, this.groupMarks);
            this.chboxMarksAll.IntoMover(mv, iPos);
            this.cellsMarks.IntoMover(mv, iPos);
            this.btnClr_Marks.IntoMover(mv, iPos);
        }//IntoMover_groupMarks
        #endregion // groupMarks

        #region groupAxis
        /// <summary>
        /// The Axis frame wraps only its check box and color button.
        /// </summary>
        private RectangleF ElemsArea_groupAxis()
        {
            return RectangleF.Union(this.chboxAxis.RectAround, this.btnClr_Axis.RectAround);
        }//ElemsArea_groupAxis

        /// <summary>
        /// Moves both Axis elements with the frame.
        /// </summary>
        private void SynchroMove_groupAxis(int dx, int dy)
        {
            this.chboxAxis.Move(dx, dy);
            this.btnClr_Axis.Move(dx, dy);
        }//SynchroMove_groupAxis

        /// <summary>
        /// Draws both Axis elements.
        /// </summary>
        private void DrawElems_groupAxis(Graphics grfx)
        {
            this.chboxAxis.Draw(grfx);
            this.btnClr_Axis.Draw(grfx);
        }//DrawElems_groupAxis


        /// <summary>
        /// Inserts the Axis frame and its two elements at iPos.
        /// </summary>
        private void IntoMover_groupAxis(global::MoveGraphLibrary.Mover mv, int iPos)
        {
            mv.Insert(iPos, this.groupAxis);
            this.chboxAxis.IntoMover(mv, iPos);
            this.btnClr_Axis.IntoMover(mv, iPos);
        }//IntoMover_groupAxis
        #endregion // groupAxis

        #region groupAuxiLines
        /// <summary>
        /// The auxiliary-lines frame wraps its check box and color button.
        /// </summary>
        private RectangleF ElemsArea_groupAuxiLines()
        {
            return RectangleF.Union(this.chboxAuxiLines.RectAround, this.btnClr_AuxiLines.RectAround);
        }//ElemsArea_groupAuxiLines

        /// <summary>
        /// Moves both elements with the frame.
        /// </summary>
        private void SynchroMove_groupAuxiLines(int dx, int dy)
        {
            this.chboxAuxiLines.Move(dx, dy);
            this.btnClr_AuxiLines.Move(dx, dy);
        }//SynchroMove_groupAuxiLines

        /// <summary>
        /// Draws both elements of the auxiliary-lines group.
        /// </summary>
        private void DrawElems_groupAuxiLines(Graphics grfx)
        {
            this.chboxAuxiLines.Draw(grfx);
            this.btnClr_AuxiLines.Draw(grfx);
        }//DrawElems_groupAuxiLines


        /// <summary>
        /// Inserts the auxiliary-lines frame and its elements at iPos.
        /// </summary>
        private void IntoMover_groupAuxiLines(global::MoveGraphLibrary.Mover mv, int iPos)
        {
            mv.Insert(iPos, this.groupAuxiLines);
            this.chboxAuxiLines.IntoMover(mv, iPos);
            this.btnClr_AuxiLines.IntoMover(mv, iPos);
        }//IntoMover_groupAuxiLines
        #endregion // groupAuxiLines

        #endregion //Drawing of view: groups


        #region Renew mover
        /// <summary>
        /// Registers all user-driven objects in mover.
        /// </summary>
        private void RenewMover()
        {
            // The mover is emptied and refilled whenever objects are replaced (default view,
            // restore, font change). Without this it would keep catching the old, discarded
            // objects.
            this.mover.Clear();

            // Objects on the form have to inserted into the mover
            // according to its display order (from background to the foreground).
            this.info.IntoMover(mover, 0);
            // Each object is inserted at position 0, so the order of these calls decides their
            // relative order in the mover. Keep it in step with the drawing order in OnPaint.
            this.groupNames.IntoMover(mover, 0);
            this.groupMarks.IntoMover(mover, 0);
            this.groupAxis.IntoMover(mover, 0);
            this.groupAuxiLines.IntoMover(mover, 0);
            this.btnClr_Body.IntoMover(mover, 0);
            this.btnClr_Reflective.IntoMover(mover, 0);

            // bAfterInit is false during OnLoad until the location is set, so no repaint is
            // requested before the form is placed.
            if (this.bAfterInit)
                this.Invalidate();
        }//RenewMover
        #endregion // Renew mover


        #region Mouse handlers
        /// <summary>
        /// Paints the view.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;

            // Objects drawn later are painted over earlier ones: info first, then the groups, with
            // the two color buttons last.
            this.info.Draw(grfx);
            this.groupNames.Draw(grfx);
            this.groupMarks.Draw(grfx);
            this.groupAxis.Draw(grfx);
            this.groupAuxiLines.Draw(grfx);
            this.btnClr_Body.Draw(grfx);
            this.btnClr_Reflective.Draw(grfx);
        }//OnPaint

        /// <summary>
        /// Saves the press point, lets the mover catch an object, and stores it in a field chosen
        /// by its type. Those fields are read later by OnMouseUp and by the context-menu click
        /// handlers.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Saving of mouse down location is necessary 
            // to check whether was there mouse tremble.
            this.ptMouse_Down = e.Location;

            // Mouse down can find some user-driven object on itself:
            if (mover.Catch(e.Location, e.Button))
            {
                // The caught object and the node under the cursor are handed to that object's
                // Press method.
                GraphicalObject objTemp = mover.CaughtSource;
                int nNode = mover.CaughtNode;

                // User-driven object has been caught,
                // so we are trying to drag one:
                if (objTemp is global::MoveGraphLibrary.Group_ElasticFrame)
                {
                    // Kept for Click_miModify_Group and Click_miDefaultView_Group.
                    this.groupPressed = objTemp as global::MoveGraphLibrary.Group_ElasticFrame;
                    this.groupPressed.Press(e.Location, e.Button, nNode);
                }//if objTemp is Group_ElasticFrame

                else if (objTemp is global::MoveGraphLibrary.Rectangle_CellsInView)
                {
                    // The pressed cell grid is stored, so it can be dragged or resized like the
                    // other objects.
                    this.rectcellsPressed = objTemp as global::MoveGraphLibrary.Rectangle_CellsInView;
                    this.rectcellsPressed.Press(e.Location, e.Button, nNode);
                }//if objTemp is Rectangle_CellsInView

                else if (objTemp is global::MoveGraphLibrary.CheckBox_GR)
                {
                    // Kept for Click_miModify_CheckBox.
                    this.chboxPressed = objTemp as global::MoveGraphLibrary.CheckBox_GR;
                    this.chboxPressed.Press(e.Location, e.Button, nNode);
                }//if objTemp is CheckBox_GR


                else if (objTemp is global::MoveGraphLibrary.Button_GR)
                {
                    // Kept so that OnMouseUp can check Enabled and reset Pressed; the repaint
                    // shows the pressed look right away.
                    this.btnPressed = objTemp as global::MoveGraphLibrary.Button_GR;
                    this.btnPressed.Press(e.Location, e.Button, nNode);
                    this.Invalidate();
                }//if objTemp is Button_GR


                else if (objTemp is global::MoveGraphLibrary.Comment_ToRectangle)
                {
                    // Kept for the comment font and color menu handlers.
                    this.cmntPressed = objTemp as global::MoveGraphLibrary.Comment_ToRectangle;
                    this.cmntPressed.Press(e.Location, e.Button, nNode);
                }//if objTemp is Comment_ToRectangle


                else if (objTemp is global::MoveGraphLibrary.Info_Resizable)
                {
                    // The form has a single info object, so it is pressed through its own field.
                    this.info.Press(e.Location, e.Button, nNode);
                }//if objTemp is Info_Resizable
            }//if cursor has stepped into piece of space occupied by user-driven object

            // Clearing the menu on each press means that assigning one in OnMouseUp always changes
            // the property. This fires ContextMenuStripChanged even when the same menu is chosen
            // twice in a row.
            this.ContextMenuStrip = null;

        }//OnMouseDown

        /// <summary>
        /// A release is treated as a click only when it lands at most 3 from the press point. For
        /// example, (10,10) to (12,12) is about 2.8 and counts as a click; (10,10) to (14,10) is 4
        /// and counts as a drag.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Saved for ChangeShownNames and ChangeShownMarks, which look up the cell under it,
            // and for the Modify menus, which open at it.
            Point ptMouse_Up = this.ptMouse_Up = e.Location;
            double dDistance = global::MoveGraphLibrary.Auxi_Geometry.Distance(this.ptMouse_Down, ptMouse_Up);

            int nRadiantObjNumber_Common, nRadiantObjNumber_Detail;
            // The detail number tells which node of the released object was under the cursor. When
            // nothing is released, a right click in empty space gets menuOnEmpty.
            if (mover.Release(out nRadiantObjNumber_Common, out nRadiantObjNumber_Detail))
            {
                global::MoveGraphLibrary.GraphicalObject objTemp = mover.ReleasedSource;

                #region Left button released
                // Left button: runs the action tied to the released object's type.
                if (e.Button == MouseButtons.Left)
                {
                    // Actions depend on class that mover_MouseUp object is:

                    if (objTemp is Button_GR && this.btnPressed.Enabled)
                    {
                        #region If user has clicked the button
                        // A button counts as clicked only when released on its body node without
                        // dragging; the object ID then picks the dialog to open.
                        if (nRadiantObjNumber_Detail == Button_GR.Node_Body && dDistance <= 3)
                        {
                            if (objTemp.ID == this.btnFont.ID)
                                this.ChangeFont_PointNames();
                            else if (objTemp.ID == this.btnClr_Names.ID)
                                this.ChangeColor_PointNames();
                            else if (objTemp.ID == this.btnClr_Marks.ID)
                                this.ChangeColor_PointMarks();
                            else if (objTemp.ID == this.btnClr_Axis.ID)
                                this.ChangeColor_Axis();
                            else if (objTemp.ID == this.btnClr_AuxiLines.ID)
                                this.ChangeColor_AuxiLines();
                            else if (objTemp.ID == this.btnClr_Body.ID)
                                this.ChangeColor_Body();
                            else if (objTemp.ID == this.btnClr_Reflective.ID)
                                this.ChangeColor_ReflectiveSide();
                        }//if user has clicked at button's body
                        #endregion // If user has clicked the button

                        // To make no pressure drawn:
                        this.btnPressed.Pressed = false;

                        // Changed is raised after every left release on an enabled button, whether
                        // or not a dialog ran.
                        this.UpdateSourceForm();

                        // To refresh view:
                        this.RenewMover();
                    }//if objTemp is Button_GR

                    #region CheckBox_GR
                    else if (objTemp is global::MoveGraphLibrary.CheckBox_GR && dDistance <= 3)
                    {
                        // Flips the check box and writes the new value into the source in one
                        // assignment. The All boxes set every flag of their kind at once, and the
                        // cells pick this up on the next paint.
                        if (objTemp.ID == this.chboxNamesAll.ID)
                            this.elemSrc.ShowNames_All = (this.chboxNamesAll.Checked = !this.chboxNamesAll.Checked);
                        else if (objTemp.ID == this.chboxMarksAll.ID)
                            this.elemSrc.ShowMarks_All = (this.chboxMarksAll.Checked = !this.chboxMarksAll.Checked);
                        else if (objTemp.ID == this.chboxAxis.ID)
                            this.elemSrc.ShowAxis = (this.chboxAxis.Checked = !this.chboxAxis.Checked);
                        else if (objTemp.ID == this.chboxAuxiLines.ID)
                            this.elemSrc.ShowAuxiLines = (this.chboxAuxiLines.Checked = !this.chboxAuxiLines.Checked);

                        // The source is notified before the form repaints.
                        this.UpdateSourceForm();

                        // To refresh view:
                        this.Invalidate();
                    }//if objTemp is CheckBox_GR
                    #endregion // CheckBox_GR

                    #region Rectangle_CellsInView
                    else if (objTemp is global::MoveGraphLibrary.Rectangle_CellsInView && dDistance <= 3)
                    {
                        // Only two cell grids exist, so any grid other than cellsNames is the
                        // Marks grid.
                        if (objTemp.ID == this.cellsNames.ID)
                            this.ChangeShownNames();
                        else
                            this.ChangeShownMarks();
                    }//if objTemp is Rectangle_CellsInView
                    #endregion // Rectangle_CellsInView
                }//if pressed was left button
                #endregion // Left button released

                #region Right button released
                else if (e.Button == MouseButtons.Right && dDistance <= 3)
                {
                    #region Associate context menu with found object
                    // Setting ContextMenuStrip raises OnContextMenuChanged, which shows the menu.
                    // Buttons and cell grids get no menu here.
                    if (objTemp is global::MoveGraphLibrary.Group_ElasticFrame)
                        this.ContextMenuStrip = this.menuOnGroup;
                    else if (objTemp is global::MoveGraphLibrary.CheckBox_GR)
                        this.ContextMenuStrip = this.menuOnCheckBox;
                    else if (objTemp is global::MoveGraphLibrary.Comment_ToRectangle)
                        this.ContextMenuStrip = this.menuOnComment;
                    else if (objTemp is global::MoveGraphLibrary.Info_Resizable)
                        this.ContextMenuStrip = this.menuOnInfo;
                    #endregion // Associate context menu with found object
                }//if pressed was right button
                #endregion // Right button released

            }//if object has been found and released

            #region Right button released into empty space
            else if (e.Button == MouseButtons.Right && dDistance <= 3)
                this.ContextMenuStrip = this.menuOnEmpty;
            #endregion // Right button released into empty space
        }//OnMouseUp

        /// <summary>
        /// Invokes event "Changed" in the typed source of the form
        /// to inform the source that some params of the form have been
        /// changed by user through the form.
        /// </summary>
        private void UpdateSourceForm()
        {
            // Raised only when something is subscribed; the sender is this form.
            if (this.Changed != null)
                this.Changed(this, new EventArgs());
        }//UpdateSourceForm


        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The mover reports whether it moved anything, so the form repaints only while
            // dragging.
            if (mover.Move(e.Location))
                this.Invalidate();
        }//OnMouseMove
        #endregion // Mouse handlers


        #region Common handlers
        /// <summary>
        /// Recomputes each group frame around its elements. Used after a Modify dialog has changed
        /// element sizes.
        /// </summary>
        private void GroupsUpdate()
        {
            this.groupNames.Update();
            this.groupMarks.Update();
            this.groupAxis.Update();
            this.groupAuxiLines.Update();
        }//GroupsUpdate


        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            // A non-null value was just set in OnMouseUp. Open tuning forms of objects are closed,
            // then the menu is shown at the press point converted to screen coordinates.
            if (this.ContextMenuStrip != null)
            {
                this.CloseTuningForms();

                this.ContextMenuStrip.Show(this.PointToScreen(this.ptMouse_Down));
            }//if nonempty value
        }//OnContextMenuChanged


        /// <summary>
        /// Closes tuning windows of the info object, the four check boxes and the four groups.
        /// Called before any context menu is shown and when the form closes.
        /// </summary>
        private void CloseTuningForms()
        {
            this.info.CloseTuningForm();
            this.chboxNamesAll.CloseTuningForm();
            this.chboxMarksAll.CloseTuningForm();
            this.chboxAxis.CloseTuningForm();
            this.chboxAuxiLines.CloseTuningForm();
            this.groupNames.CloseTuningForm();
            this.groupMarks.CloseTuningForm();
            this.groupAxis.CloseTuningForm();
            this.groupAuxiLines.CloseTuningForm();
        }//CloseTuningForms
        #endregion // Common handlers


        #region Handlers of params changed event from other object
        /// <summary>
        /// Handles event "Changed" from any kind of object to
        /// response to change so that to create appropriate redrawing of form
        /// with properly updated geometry.
        /// </summary>
        private void ParamsChanged(object sender, EventArgs ea)
        {
            // Passed as the callback to Modify dialogs; the groups are refitted because their
            // elements may have changed size.
            this.GroupsUpdate();
            this.Invalidate();
        }//ParamsChanged
        #endregion // Handlers of params changed event from other object


        #region Changing params of visualization
        /// <summary>
        /// Finds the cell under the release point; a negative result means no cell. For example,
        /// the second cell of the first row gives 1, which toggles ShowName_B.
        /// </summary>
        private void ChangeShownNames()
        {
            int nPressedCell = this.cellsNames.OccupiedCell(this.ptMouse_Up);
            if (nPressedCell >= 0)
            {
                switch (nPressedCell)
                {
                    case 0: this.elemSrc.ShowName_A = !this.elemSrc.ShowName_A; break;
                    case 1: this.elemSrc.ShowName_B = !this.elemSrc.ShowName_B; break;
                    case 2: this.elemSrc.ShowName_C = !this.elemSrc.ShowName_C; break;

                    case 3: this.elemSrc.ShowName_E = !this.elemSrc.ShowName_E; break;
                    case 4: this.elemSrc.ShowName_F = !this.elemSrc.ShowName_F; break;
                    case 5: this.elemSrc.ShowName_G = !this.elemSrc.ShowName_G; break;
                    case 6: this.elemSrc.ShowName_H = !this.elemSrc.ShowName_H; break;

                    case 7: this.elemSrc.ShowName_M = !this.elemSrc.ShowName_M; break;
                    case 8: this.elemSrc.ShowName_N = !this.elemSrc.ShowName_N; break;
                }//switch

                // The source is notified, then the All check box is recomputed from the flags,
                // then the grid repaints.
                this.UpdateSourceForm();

                // To update checkbox "All are shown":
                this.UpdateBySource_groupNames();

                // Force refreshing view:
                this.Invalidate();
            }//if cell has been pressed
        }//ChangeShownNames

        /// <summary>
        /// Same scheme as ChangeShownNames. For example, cell 3 toggles ShowMark_F, because the
        /// marks have no E.
        /// </summary>
        private void ChangeShownMarks()
        {
            int nPressedCell = this.cellsMarks.OccupiedCell(this.ptMouse_Up);
            if (nPressedCell >= 0)
            {
                switch (nPressedCell)
                {
                    case 0: this.elemSrc.ShowMark_A = !this.elemSrc.ShowMark_A; break;
                    case 1: this.elemSrc.ShowMark_B = !this.elemSrc.ShowMark_B; break;
                    case 2: this.elemSrc.ShowMark_C = !this.elemSrc.ShowMark_C; break;

                    case 3: this.elemSrc.ShowMark_F = !this.elemSrc.ShowMark_F; break;
                    case 4: this.elemSrc.ShowMark_H = !this.elemSrc.ShowMark_H; break;

                    case 5: this.elemSrc.ShowMark_M = !this.elemSrc.ShowMark_M; break;
                    case 6: this.elemSrc.ShowMark_N = !this.elemSrc.ShowMark_N; break;
                }//switch

                // Notifies the source before refreshing All and repainting.
                this.UpdateSourceForm();

                // To update checkbox "All are shown":
                this.UpdateBySource_groupMarks();

                // Force refreshing view:
                this.Invalidate();
            }//if cell has been pressed
        }//ChangeShownMarks
        #endregion // Changing params of visualization


        #region Changing colors
        /// <summary>
        /// The dialog opens with the current source color. The source is changed and notified only
        /// on OK; on cancel nothing changes.
        /// </summary>
        private void ChangeColor_PointNames()
        {
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = this.elemSrc.Color_PointNames;
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                this.elemSrc.Color_PointNames = dlgColor.Color;
                this.UpdateSourceForm();
            }//if choice was confirmed
        }//ChangeColor_PointNames

        /// <summary>
        /// Same dialog pattern, for the mark color of the source.
        /// </summary>
        private void ChangeColor_PointMarks()
        {
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = this.elemSrc.Color_PointMarks;
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                this.elemSrc.Color_PointMarks = dlgColor.Color;
                this.UpdateSourceForm();
            }//if choice was confirmed
        }//ChangeColor_PointMarks

        /// <summary>
        /// Same dialog pattern, for the axis color.
        /// </summary>
        private void ChangeColor_Axis()
        {
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = this.elemSrc.Color_Axis;
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                this.elemSrc.Color_Axis = dlgColor.Color;
                this.UpdateSourceForm();
            }//if choice was confirmed
        }//ChangeColor_Axis

        /// <summary>
        /// Same dialog pattern, for the auxiliary-line color.
        /// </summary>
        private void ChangeColor_AuxiLines()
        {
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = this.elemSrc.Color_AuxiLines;
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                this.elemSrc.Color_AuxiLines = dlgColor.Color;
                this.UpdateSourceForm();
            }//if choice was confirmed
        }//ChangeColor_AuxiLines

        /// <summary>
        /// Same dialog pattern, for the mirror body color.
        /// </summary>
        private void ChangeColor_Body()
        {
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = this.elemSrc.Color_Body;
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                this.elemSrc.Color_Body = dlgColor.Color;
                this.UpdateSourceForm();
            }//if choice was confirmed
        }//ChangeColor_Body 

        /// <summary>
        /// Same dialog pattern, for the reflective-side color.
        /// </summary>
        private void ChangeColor_ReflectiveSide()
        {
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = this.elemSrc.Color_ReflectiveSide;
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                this.elemSrc.Color_ReflectiveSide = dlgColor.Color;
                this.UpdateSourceForm();
            }//if choice was confirmed
        }//ChangeColor_ReflectiveSide 
        #endregion // Changing colors

        #region Changing fonts
        /// <summary>
        /// The font dialog opens with the source's point-name font; the font is written and Changed
        /// raised only on OK.
        /// </summary>
        private void ChangeFont_PointNames()
        {
            FontDialog dlgFont = new FontDialog();
            dlgFont.Font = this.elemSrc.Font_PointNames;
            if (dlgFont.ShowDialog() == DialogResult.OK)
            {
                this.elemSrc.Font_PointNames = dlgFont.Font;
                this.UpdateSourceForm();
            }//if choice was confirmed
        }//ChangeFont_PointNames
        #endregion // Changing fonts


        #region Click handlers for context menus
        /// <summary>
        /// Acts on the group caught at the last mouse press. The Modify window opens at the release
        /// point, and ParamsChanged refits the groups afterwards.
        /// </summary>
        private void Click_miModify_Group(object sender, EventArgs e)
        {
            this.groupPressed.Modify(new EventHandler(this.ParamsChanged), this.PointToScreen(this.ptMouse_Up));
        }//Click_miModify_Group

        /// <summary>
        /// Rebuilds only the chosen group at its current location. The group and its elements are
        /// replaced by new objects, so the mover is refilled. Any group other than Names, Marks or
        /// Axis is taken to be the auxiliary-lines group.
        /// </summary>
        private void Click_miDefaultView_Group(object sender, EventArgs e)
        {
            long bCalledGroupID = this.groupPressed.ID;
            PointF ptGroup = this.groupPressed.Location;

            if (bCalledGroupID == this.groupNames.ID)
                this.DefaultView_groupNames(ptGroup);
            else if (bCalledGroupID == this.groupMarks.ID)
                this.DefaultView_groupMarks(ptGroup);
            else if (bCalledGroupID == this.groupAxis.ID)
                this.DefaultView_groupAxis(ptGroup);
            else
                this.DefaultView_groupAuxiLines(ptGroup);

            // Mover pierce needed:
            this.RenewMover();
        }//Click_miDefaultView_Group

        /// <summary>
        /// Acts on the check box caught at the last mouse press; ParamsChanged refits the groups
        /// after modification.
        /// </summary>
        private void Click_miModify_CheckBox(object sender, EventArgs e)
        {
            this.chboxPressed.Modify(new EventHandler(this.ParamsChanged), this.PointToScreen(this.ptMouse_Up));
        }//Click_miModify_CheckBox

        /// <summary>
        /// A new font can change the comment's size, so the mover is refilled as well as repainted.
        /// </summary>
        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog dlgFont = new FontDialog();
            dlgFont.Font = this.cmntPressed.Font;
            if (dlgFont.ShowDialog() == DialogResult.OK)
            {
                this.cmntPressed.Font = dlgFont.Font;

                // Mover pierce needed:
                this.RenewMover();
            }//if the setted font is confirmed by user
        }//Click_miFont_Cmnt

        /// <summary>
        /// Only the color changes, so a repaint is enough.
        /// </summary>
        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog dlgClr = new ColorDialog();
            dlgClr.Color = this.cmntPressed.Color;
            if (dlgClr.ShowDialog() == DialogResult.OK)
            {
                this.cmntPressed.Color = dlgClr.Color;

                // To refresh view:
                this.Invalidate();
            }//if the setted color is confirmed by user
        }//Click_miColor_Cmnt


        /// <summary>
        /// Modifies the single info object; ParamsChanged refits the groups afterwards.
        /// </summary>
        private void Click_miModify_Info(object sender, EventArgs e)
        {
            this.info.Modify(new EventHandler(this.ParamsChanged), this.PointToScreen(this.ptMouse_Up));
        }//Click_miModify_Info


        /// <summary>
        /// Applies the chosen font to the form's own objects. m_sizeCell and fntTitleDefault are
        /// recomputed, but only objects built later by the default views read them; the existing
        /// objects receive the font directly below.
        /// </summary>
        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog dlgFont = new FontDialog();
            dlgFont.Font = this.fntSelected;
            if (dlgFont.ShowDialog() == DialogResult.OK)
            {
                this.fntSelected = dlgFont.Font;
                this.FontRelatedCalculations();

                // Apply new font to all controls:
                ((Comment_Adh)this.btnClr_Body.Comment).Font = this.fntSelected;
                ((Comment_Adh)this.btnClr_Reflective.Comment).Font = this.fntSelected;

                // For each group, the check box font and the title font are set, then Update
                // refits the frame to the new element sizes.
                this.chboxNamesAll.Font = this.fntSelected;
                this.groupNames.TitleFont = this.fntSelected;
                this.groupNames.Update();

                this.chboxMarksAll.Font = this.fntSelected;
                this.groupMarks.TitleFont = this.fntSelected;
                this.groupMarks.Update();

                this.chboxAxis.Font = this.fntSelected;
                this.groupAxis.TitleFont = this.fntSelected;
                this.groupAxis.Update();

                this.chboxAuxiLines.Font = this.fntSelected;
                this.groupAuxiLines.TitleFont = this.fntSelected;
                this.groupAuxiLines.Update();

                // The info object gets the new font too; the mover is then refilled because sizes
                // may have changed.
                this.info.Font = this.fntSelected;

                // Mover pierce needed:
                this.RenewMover();
            }//if the chosen font is confirmed by the user
        }//Click_miFont

        /// <summary>
        /// Rebuilds every object and the client size from scratch, then registers the new objects.
        /// </summary>
        private void Click_miDefaultView(object sender, EventArgs e)
        {
            this.DefaultView();

            // Mover pierce needed:
            this.RenewMover();
        }//Click_miDefaultView
        #endregion // Click handlers for context menus


        #region Saving/restoring geometry and user-driven object related params
        /// <summary>
        /// Saves the layout. "Main" holds six strings: version, client width, client height, font
        /// name, size in points and the style as an integer. Each object then writes itself under
        /// its own name. Any exception is swallowed, and the key is always closed.
        /// </summary>
        private void SaveIntoRegistry()
        {
            string strKey = Form_Main.strRegKey + strAddRegKey;

            RegistryKey regkey = null;
            try
            {
                // CreateSubKey opens the key if it exists and creates it otherwise.
                regkey = Registry.CurrentUser.CreateSubKey(strKey);
                if (regkey != null)
                {
                    string[] arr = new string[]
                    {
                        this.m_version.ToString(),
                        this.ClientSize.Width.ToString(), this.ClientSize.Height.ToString(),
                        this.fntSelected.Name.ToString(), this.fntSelected.SizeInPoints.ToString(), ((int)this.fntSelected.Style).ToString()
                    };
                    // Stored as a multi-string value; RestoreFromRegistry expects exactly these
                    // six entries in this order.
                    regkey.SetValue(nameMain, arr, RegistryValueKind.MultiString);

                    // These value names must match the ones RestoreFromRegistry reads back.
                    this.info.IntoRegistry(regkey, "Info");
                    this.btnClr_Body.IntoRegistry(regkey, "btnClr_Body");
                    this.btnClr_Reflective.IntoRegistry(regkey, "btnClr_Reflective");
                    this.chboxNamesAll.IntoRegistry(regkey, "chboxNamesAll");
                    this.cellsNames.IntoRegistry(regkey, "cellsNames");
                    this.btnFont.IntoRegistry(regkey, "btnFont");
                    this.btnClr_Names.IntoRegistry(regkey, "btnClr_Names");
                    this.groupNames.IntoRegistry(regkey, "groupNames");
                    this.chboxMarksAll.IntoRegistry(regkey, "chboxMarksAll");
                    this.cellsMarks.IntoRegistry(regkey, "cellsMarks");
                    this.btnClr_Marks.IntoRegistry(regkey, "btnClr_Marks");
                    this.groupMarks.IntoRegistry(regkey, "groupMarks");
                    this.chboxAxis.IntoRegistry(regkey, "chboxAxis");
                    this.btnClr_Axis.IntoRegistry(regkey, "btnClr_Axis");
                    this.groupAxis.IntoRegistry(regkey, "groupAxis");
                    this.chboxAuxiLines.IntoRegistry(regkey, "chboxAuxiLines");
                    this.btnClr_AuxiLines.IntoRegistry(regkey, "btnClr_AuxiLines");
                    this.groupAuxiLines.IntoRegistry(regkey, "groupAuxiLines");
                }//if no exceptions while creating key
            }
            catch
            {
            }
            finally
            {
                if (regkey != null)
                    regkey.Close();
            }// finally            
        }//SaveIntoRegistry

        /// <summary>
        /// Rebuilds the objects from the registry in dependency order. Any missing piece returns
        /// early with bRestored still false, so OnLoad falls back to DefaultView, which replaces
        /// everything restored so far, including the client size.
        /// </summary>
        private void RestoreFromRegistry()
        {
            string strKey = Form_Main.strRegKey + strAddRegKey;

            RegistryKey regkey = null;
            try
            {
                regkey = Registry.CurrentUser.OpenSubKey(strKey);
                if (regkey != null)
                {
                    // A value of another kind makes the cast throw; the empty catch then leaves
                    // bRestored false.
                    string[] arr = (string[])regkey.GetValue(Form_Tuning_Mirror_Concave.nameMain);
                    // Needs exactly six entries, with the first equal to 817.
                    if (arr != null && arr.Length == 6 && Convert.ToInt32(arr[0]) == 817)
                    {
                        // Form client area:
                        this.ClientSize = global::MoveGraphLibrary.Auxi_Convert.ToSize(arr, 1);
                        // Parameters of form:
                        this.fntSelected = global::MoveGraphLibrary.Auxi_Convert.ToFont(arr, 3);

                        // User-driven object:
                        this.info = global::MoveGraphLibrary.Info_Resizable.FromRegistry(this, mover, regkey, "Info");
                        this.btnClr_Body = global::MoveGraphLibrary.Button_Drawing.FromRegistry(this, mover, regkey, "btnClr_Body",
                                                                                                MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow);
                        this.btnClr_Reflective = global::MoveGraphLibrary.Button_Drawing.FromRegistry(this, mover, regkey, "btnClr_Reflective",
                                                                                                 MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow);
                        // The font and the top-level objects are checked first; without them the
                        // rest is not attempted.
                        if (this.fntSelected == null || this.info == null || this.btnClr_Body == null || this.btnClr_Reflective == null)
                            return;

                        // Recomputes the title font and cell size from the restored font.
                        this.FontRelatedCalculations();                            


                        // Each group's elements are restored before the group, because the
                        // callbacks passed to the group read these element fields.
                        this.chboxNamesAll = global::MoveGraphLibrary.CheckBox_GR.FromRegistry(this, mover, regkey, "chboxNamesAll");
                        this.cellsNames = global::MoveGraphLibrary.Rectangle_CellsInView.FromRegistry(this, mover, regkey, "cellsNames",
                                                                                                      this.DrawCells_groupNames);
                        this.btnFont = global::MoveGraphLibrary.Button_Drawing.FromRegistry(this, mover, regkey, "btnFont",
                                                                                                     MoveGraphLibrary.Auxi_Drawing.ButtonTop_Letters);
                        this.btnClr_Names = global::MoveGraphLibrary.Button_Drawing.FromRegistry(this, mover, regkey, "btnClr_Names",
                                                                                                 MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow);
                        // Stops the restore if any Names element is missing.
                        if (this.chboxNamesAll == null || this.cellsNames == null || this.btnFont == null || this.btnClr_Names == null)
                            return;
                        // The Names group is rebuilt with the same four callbacks that
                        // DefaultView_groupNames passes.
                        this.groupNames = global::MoveGraphLibrary.Group_ElasticFrame.FromRegistry(this, mover, regkey, "groupNames", 
                                                                                                this.ElemsArea_groupNames, this.DrawElems_groupNames, 
                                                                                                this.SynchroMove_groupNames, this.IntoMover_groupNames);
                        // Stops the restore if the Names group itself is missing.
                        if (this.groupNames == null)
                            return;


                        // Restores the Marks elements before their group.
                        this.chboxMarksAll = global::MoveGraphLibrary.CheckBox_GR.FromRegistry(this, mover, regkey, "chboxMarksAll");
                        this.cellsMarks = global::MoveGraphLibrary.Rectangle_CellsInView.FromRegistry(this, mover, regkey, "cellsMarks",
                                                                                                      this.DrawCells_groupMarks);
                        this.btnClr_Marks = global::MoveGraphLibrary.Button_Drawing.FromRegistry(this, mover, regkey, "btnClr_Marks",
                                                                                                 MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow);
                        // Stops the restore if any Marks element is missing.
                        if (this.chboxMarksAll == null || this.cellsMarks == null || this.btnClr_Marks == null)
                            return;
                        // The Marks group gets the same callbacks as in its default view.
                        this.groupMarks = global::MoveGraphLibrary.Group_ElasticFrame.FromRegistry(this, mover, regkey, "groupMarks",
                                                                                                this.ElemsArea_groupMarks, this.DrawElems_groupMarks,
                                                                                                this.SynchroMove_groupMarks, this.IntoMover_groupMarks);
                        // Stops the restore if the Marks group is missing.
                        if (this.groupMarks == null)
                            return;


                        // Restores the Axis elements before their group.
                        this.chboxAxis = global::MoveGraphLibrary.CheckBox_GR.FromRegistry(this, mover, regkey, "chboxAxis");
                        this.btnClr_Axis = global::MoveGraphLibrary.Button_Drawing.FromRegistry(this, mover, regkey, "btnClr_Axis",
                                                                                                 MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow);
                        // Stops the restore if either Axis element is missing.
                        if (this.chboxAxis == null || this.btnClr_Axis == null)
                            return;
                        // The Axis group gets the same callbacks as in its default view.
                        this.groupAxis = global::MoveGraphLibrary.Group_ElasticFrame.FromRegistry(this, mover, regkey, "groupAxis",
                                                                                                this.ElemsArea_groupAxis, this.DrawElems_groupAxis,
                                                                                                this.SynchroMove_groupAxis, this.IntoMover_groupAxis);
                        // Stops the restore if the Axis group is missing.
                        if (this.groupAxis == null)
                            return;


                        // Restores the auxiliary-lines elements before their group.
                        this.chboxAuxiLines = global::MoveGraphLibrary.CheckBox_GR.FromRegistry(this, mover, regkey, "chboxAuxiLines");
                        this.btnClr_AuxiLines = global::MoveGraphLibrary.Button_Drawing.FromRegistry(this, mover, regkey, "btnClr_AuxiLines",
                                                                                                 MoveGraphLibrary.Auxi_Drawing.ButtonTop_Rainbow);
                        // Stops the restore if either auxiliary-lines element is missing.
                        if (this.chboxAuxiLines == null || this.btnClr_AuxiLines == null)
                            return;
                        // The auxiliary-lines group gets the same callbacks as in its default
                        // view.
                        this.groupAuxiLines = global::MoveGraphLibrary.Group_ElasticFrame.FromRegistry(this, mover, regkey, "groupAuxiLines",
                                                                                                this.ElemsArea_groupAuxiLines, this.DrawElems_groupAuxiLines,
                                                                                                this.SynchroMove_groupAuxiLines, this.IntoMover_groupAuxiLines);
                        // Stops the restore if the auxiliary-lines group is missing.
                        if (this.groupAuxiLines == null)
                            return;


                        // Set only when every object has been restored; OnLoad then skips
                        // DefaultView.
                        this.bRestored = true;
                    }//if we have correct array of length 6 with version equal to 817
                }//if open subkey
            }//try
            catch
            {
            }//catch
            finally
            {
                if (regkey != null)
                    regkey.Close();
            }// finally            
        }//RestoreFromRegistry
        #endregion // Saving/restoring geometry and user-driven object related params


        #region Other data fields of the class

        #region Mover stuff
        /// <summary>
        /// Screen point given to the constructor, used once in OnLoad to place the form.
        /// </summary>
        private Point ptMouseInit;
        /// <summary>
        /// The mirror being tuned. Set by InitParams and read and written by almost every handler.
        /// </summary>
        private Mirror_Concave elemSrc;
        /// <summary>
        /// Holds every user-driven object for hit testing and dragging; refilled by RenewMover.
        /// </summary>
        private Mover mover;
        /// <summary>
        /// Press and release points in client coordinates. Their distance separates clicks from
        /// drags, and ptMouse_Up also locates cells and Modify windows.
        /// </summary>
        private Point ptMouse_Down, ptMouse_Up;
        #endregion // Mover stuff

        #region Colors, brushes, fonts
        /// <summary>
        /// fntSelected is the font applied to the form's objects; fntTitleDefault is its italic
        /// variant for new group titles.
        /// </summary>
        private Font fntSelected, fntTitleDefault;

        /// <summary>
        /// Side of one grid cell, at least 30, from FontRelatedCalculations.
        /// </summary>
        private float m_sizeCell;
        #endregion // Colors, brushes, fonts

        #region Special stuff
        /// <summary>
        /// Object caught at the last mouse press; the context-menu handlers act on these.
        /// </summary>
        private Button_GR btnPressed;
        private CheckBox_GR chboxPressed;
        private Group_ElasticFrame groupPressed;
        private Rectangle_CellsInView rectcellsPressed;

        /// <summary>
        /// Set only when a comment is caught at a press, and then used by both comment menu
        /// handlers.
        /// </summary>
        private Comment_ToRectangle cmntPressed;
        #endregion // Special stuff

        #region Components
        /// <summary>
        /// Groups in the top row, beside the two color buttons.
        /// </summary>
        private Group_ElasticFrame groupAxis, groupAuxiLines;

        /// <summary>
        /// Groups under the top row; the brushes and the letter color are used only in the cell
        /// drawing methods.
        /// </summary>
        private Group_ElasticFrame groupNames, groupMarks;
        private SolidBrush brushCell_Unselected, brushCell_Selected;
        private Color clrLettersInCells;

        /// <summary>
        /// Color buttons for the mirror body and its reflective side; they belong to no group.
        /// </summary>
        private Button_Drawing btnClr_Body, btnClr_Reflective;

        /// <summary>
        /// Elements of the Axis and auxiliary-lines groups.
        /// </summary>
        private CheckBox_GR chboxAxis;
        private Button_Drawing btnClr_Axis;
        private CheckBox_GR chboxAuxiLines;
        private Button_Drawing btnClr_AuxiLines;


        /// <summary>
        /// Elements of the Names group.
        /// </summary>
        private CheckBox_GR chboxNamesAll;
        private Rectangle_CellsInView cellsNames;
        private Button_Drawing btnFont, btnClr_Names;

        /// <summary>
        /// Elements of the Marks group.
        /// </summary>
        private CheckBox_GR chboxMarksAll;
        private Rectangle_CellsInView cellsMarks;
        private Button_Drawing btnClr_Marks;

        /// <summary>
        /// Resizable text block drawn first, behind everything else.
        /// </summary>
        private Info_Resizable info;
        #endregion // Components

        #region Service
        /// <summary>
        /// bAfterInit lets RenewMover repaint once OnLoad has placed the form; bRestored tells
        /// OnLoad whether the restore succeeded.
        /// </summary>
        private bool bAfterInit, bRestored;
        #endregion // Service
        #endregion // Other data fields of the class
    }//Form_Tuning_Mirror_Concave
}//UserDrivenApplications

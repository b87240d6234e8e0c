using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
   #region Class Form_Tuning_ScaleLinearVer (built-in control)
   /// <summary>
   /// To call the tuning panel which changes view and physical properties of <see cref="Scale_Linear_Uni"/>.
   /// </summary>
   public class Form_Tuning_ScaleLinearVer : Form
   {
      #region Constants and parameters (inc. standard variables and constants)
      /// <summary>
      /// Registry key for serialisation
      /// </summary>
      const string strAddRegKey = "Form_Tuning_ScaleLinearVer";
      /// <summary>
      /// Registry variable name for serialisation
      /// </summary>
      const string nameMain = "Main";

      /// <summary>
      /// Written as the first item of the "Main" registry value. A saved layout is restored only if
      /// its stored number equals this one, so changing it makes every saved layout be ignored in
      /// favour of DefaultView. The leading zero has no meaning in C#; the value is 816.
      /// </summary>
      private int m_version = 0816;                      // actual version of panel - for save/restore into/from registry
      private Point ptMouseInit;                         // screen coordinates for panel location
      private Scale_Linear_Uni scaleSrc;                     // source linear vertical scale that is tuned from that panel

      /// <summary>
      /// The title colour of the outer groups, Values and Lines.
      /// </summary>
      Color clrTitleDefault = SystemColors.Highlight;    // title's color default

      /// <summary>
      /// Takes e.Location, so the point is in client coordinates. It is converted with
      /// PointToScreen wherever a screen point is needed.
      /// </summary>
      private Point ptMouse_Down;                        // mouse location (screen coordinates) when Down is pressed
      /// <summary>
      /// Also in client coordinates. The Modify forms open at this point converted to screen.
      /// </summary>
      private Point ptMouse_Up;                          // mouse location (screen coordinates) when Up is released
      #endregion

      #region Fonts
      private Font fntSelected;                          // selected font for all text on the panel

      private Font fntTitle_Inner;                       // font for inner titles
      private Font fntTitle_Outside;                     // font for outside titles
      #endregion

      #region Groups, buttons, checkboxes, numerics, comments
      /// <summary>
      /// The group is pressed
      /// </summary>
      Group_Uni groupPressed_Uni = null;

      /// <summary>
      /// The group is pressed
      /// </summary>
      Group_UniAdv groupPressed_Adv = null;

      /// <summary>
      /// The checkbox is pressed
      /// </summary>
      CheckBox_Uni checkboxPressed = null;

      /// <summary>
      /// The button is pressed
      /// </summary>
      Button_Uni btnPressed = null;

      /// <summary>
      /// The button is pressed
      /// </summary>
      Button_Text_Uni btnTextPressed = null;

      /// <summary>
      /// The numeric is pressed
      /// </summary>
      NumericUpDown_Uni numericPressed = null;

      /// <summary>
      /// The control (TextBox, ComboBox or other) is pressed
      /// </summary>
      System.Windows.Forms.Control ctrlPressed = null;

      /// <summary>
      /// The solitary control (TextBox, ComboBox or other) is pressed
      /// </summary>
      Control_Solitary_Uni scPressed = null;

      /// <summary>
      /// The solitary comment is pressed
      /// </summary>
      Comment_toRectangle_Uni cmntPressed = null;
      #endregion

      #region Elements
      #region Group: "Values"
      #region Declaration
      /// <summary>
      /// all objects inside
      /// </summary>
      Group_UniAdv groupValues;
      /// <summary>
      /// button "Clr"
      /// </summary>
      Button_Drawing_Uni btnClr_Values;
      /// <summary>
      /// button "Font"
      /// </summary>
      Button_Drawing_Uni btnFont_Values;
      /// <summary>
      /// buttons "Format"
      /// </summary>
      Button_Text_Uni btnFormat;
      /// <summary>
      /// button "Set values"
      /// </summary>
      Button_Text_Uni btnSetValues;

      #region groupTop
      /// <summary>
      /// all objects inside
      /// </summary>
      Group_UniAdv groupTop;
      /// <summary>
      /// control comment 'Top value'
      /// </summary>
      CheckBox_Uni checkboxShow_Top;
      /// <summary>
      /// control scValue_Top
      /// </summary>
      Control_Solitary_Uni scValue_Top;
      #endregion
      #region groupBtm
      /// <summary>
      /// all objects inside
      /// </summary>
      Group_UniAdv groupBtm;
      /// <summary>
      /// control comment 'Bottom value'
      /// </summary>
      CheckBox_Uni checkboxShow_Btm;
      /// <summary>
      /// control scValue_Btm
      /// </summary>
      Control_Solitary_Uni scValue_Btm;
      #endregion
      #region groupInner
      /// <summary>
      /// all objects inside
      /// </summary>
      Group_UniAdv groupInner;
      /// <summary>
      /// control comment 'Step'
      /// </summary>
      CheckBox_Uni checkboxShow_Inner;
      /// <summary>
      /// control ccStep
      /// </summary>
      Control_FreeComment_Uni ccStep;
      #endregion
      #endregion
      #region Group: "Lines"
      /// <summary>
      /// all objects inside
      /// </summary>
      Group_Uni groupLines;
      /// <summary>
      /// button "Clr"
      /// </summary>
      Button_Drawing_Uni btnClr_Lines;
      /// <summary>
      /// button "Flip ticks horizontal"
      /// </summary>
      Button_Drawing_Uni btnFlipTicks_Hor;

      /// <summary>
      /// control to change the tick length
      /// </summary>
      NumericUpDown_Uni numLength_Ticks;
      /// <summary>
      /// control to change the tick length
      /// </summary>
      NumericUpDown_Uni numLength_Subticks;
      /// <summary>
      /// control to change the number of subintervals
      /// </summary>
      NumericUpDown_Uni numSubIntervals;
      #endregion

      /// <summary>
      /// Sample to set the text positioning
      /// </summary>
      TextPositioning positioningSample;

      /// <summary>
      /// Font for sample of text
      /// </summary>
      Font m_fntSample;
      /// <summary>
      /// Standard sizes of control;
      /// to be maximized in ...Uni
      /// </summary>
      Size sizeValueLT_default;
      Size sizeStep_default;
      Size sizeValueRB_default;

      /// <summary>
      /// The symbol of library - to call the information form about library
      /// </summary>
      Button_Drawing_Uni btnLogo;
      #endregion

      #region View
      /// <summary>
      /// The side of every square drawing button, 30 x 30. The 4 and 5 px offsets in
      /// DrawFlipTicks_Hor_onBtn are sized for it.
      /// </summary>
      int nBtnSize = 30;                								      // button size for basic controls
      SolidBrush brushOnBtns = new SolidBrush(SystemColors.MenuHighlight);    // brush for inside drawings on buttons
      Pen penOnBtns_2 = new Pen(SystemColors.MenuHighlight, 2.0f);            // pen for wide line drawings on btn's surface
      Pen penOnBtns_1 = new Pen(SystemColors.MenuHighlight);                  // pen for thin line drawings on btn's surface
      #endregion

      #region Mover
      /// <summary>
      /// Object about all possible changes of panel view
      /// </summary>
      Mover mover;
      #endregion

      #region Info
      // constants for Logo and half-line
      // ................................
      float halfline = 50;                                               // half line on the logo
      /// <summary>
      /// The logo is a 20 x 20 square, 1 px from the left and bottom edges.
      /// </summary>
      float fLogoSide = 20;                                               // side of logo's square, in pixels

      /// <summary>
      /// Information text, shown on the panel
      /// </summary>
      string txtInfo = "The view can be changed by moving elements and frames.\n" +
                        "Not needed elements disappear beyond the frame, but\n" +
                        "ordinary controls of the Values group are always visible.\n" +
                        "Movement and rotation of the SAMPLE causes\n" +
                        "the identical move of all values along the scale.\n" +
                        "Lining (and rotation center) is marked in red;\n" +
                        "click any violet spot to change this center.\n" +
                        "Menu can be called everywhere except nonresizable buttons.";
      
      /// <summary>
      /// Information shown on the panel
      /// </summary>
      Info_Resizable info;
      #endregion

      #region Variables for activity flow
      /// <summary>
      /// True after OnLoad
      /// </summary>
      bool bAfterInit = false;

      /// <summary>
      /// True if the form has been restored from the registry
      /// </summary>
      bool bRestored = false;
      #endregion

      #region Events for change
      /// <summary>
      /// Event to change source form
      /// </summary>
      public event System.EventHandler Changed;
      #endregion

      #region Context menus
      private Container components = null;
      private System.Windows.Forms.ContextMenuStrip menuOnControl;
      private System.Windows.Forms.ToolStripMenuItem miFont_Control;
      private System.Windows.Forms.ContextMenuStrip menuOnGroup_Uni;
      private System.Windows.Forms.ToolStripMenuItem miModify_groupUni;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
      private System.Windows.Forms.ToolStripMenuItem miDefaultView_groupUni;
      private System.Windows.Forms.ContextMenuStrip menuOnGroup_UniAdv;
      private System.Windows.Forms.ToolStripMenuItem miModify_groupAdvanced;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
      private System.Windows.Forms.ToolStripMenuItem miDefaultView_groupAdvanced;
      private System.Windows.Forms.ContextMenuStrip menuOnSample;
      private System.Windows.Forms.ToolStripMenuItem miHor_Sample;
      private System.Windows.Forms.ToolStripMenuItem miVer_Sample;
      private System.Windows.Forms.ContextMenuStrip menuOnButton;
      private System.Windows.Forms.ToolStripMenuItem miModify_btnFormat;
      private System.Windows.Forms.ContextMenuStrip menuOnCheckBox;
      private System.Windows.Forms.ToolStripMenuItem miModify_CheckBox;
      private System.Windows.Forms.ContextMenuStrip menuOnNumeric;
      private System.Windows.Forms.ToolStripMenuItem miModify_Numeric;
      private System.Windows.Forms.ContextMenuStrip menuOnComment;
      private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
      private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
      private System.Windows.Forms.ContextMenuStrip menuOnInfo;
      private System.Windows.Forms.ToolStripMenuItem miModify_Info;
      private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
      private System.Windows.Forms.ToolStripMenuItem miFont;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
      private System.Windows.Forms.ToolStripMenuItem miDefaultView_Form;
      /// <summary>
      /// The designer gives all three TextBoxes the same limits: 20 characters, and a size from 30
      /// x 20 to 100 x 50.
      /// </summary>
      private System.Windows.Forms.TextBox textStep;
      private System.Windows.Forms.TextBox textRB;
      private System.Windows.Forms.TextBox textLT;
      #endregion
      #endregion

      #region Constructor, dispose
      /// <summary>
      /// Constructor of the panel to set types
      /// </summary>
      /// <param name="scale_src">vertical linear scale</param>
      /// <param name="ptScreen">mouse location (screen coordinates), to be a general corner of the form</param>
      public Form_Tuning_ScaleLinearVer(Scale_Linear_Uni scale_src, System.Drawing.Point ptScreen)
      {
         // Must run first, because the TextBoxes read below and the context menus exist only after
         // it.
         InitializeComponent();
         // to initialize "mover"
         mover = new Mover(this);
         // to accept source vertical scale
         scaleSrc = scale_src;
         // mouse location to accept sizes and positions
         ptMouseInit = ptScreen;

         // to save default sizes of textBots
         sizeValueLT_default = textLT.Size;
         // Captured right after InitializeComponent, so these are the designer sizes (90 x 22).
         // Each default view resets the TextBoxes to them, even after the user has resized one.
         sizeStep_default = textStep.Size;
         sizeValueRB_default = textRB.Size;

         // to initialize fonts: to set standard
         fntSelected = this.Font;
         // DefaultView uses fntTitle_Inner and fntTitle_Outside, so they must exist before OnLoad.
         TitleFonts();

         // Used only when DefaultView creates the sample. A restored sample is read from the
         // registry instead.
         m_fntSample = new Font("Courier", 12);
      }
      #endregion

      #region Event handlers from Form, to get and to refresh view - main part
      /// <summary>
      /// Actions after loading of the panel
      /// </summary>
      /// <param name="sender">systeme param</param>
      /// <param name="e">systeme param</param>
      private void OnLoad(object sender, System.EventArgs e)
      {
         // restoration of the work area position, etc. from registry
         RestoreFromRegistry();

         // if part or all elements are absent...
         if (!bRestored)
         {
            // to create the panel from the set of standard objects
            DefaultView();
         }

         // for logo - location can be changed after resize
         btnLogo = new Button_Drawing_Uni(this, mover, new RectangleF(1f, (float)(this.ClientSize.Height - (fLogoSide + 1)), fLogoSide, fLogoSide), Auxi_Drawing.Draw_Logo);
         // Created after both the restore and the default view, and never saved. It sits at the
         // bottom-left corner of whatever ClientSize they set.
         btnLogo.Resizing = Resizing.None;
         // Fixed in place; OnClientSizeChanged moves it when the height changes.
         btnLogo.Movable = false;

         // to link form and scale
         scaleSrc.VerParamsForm = this;

         // to set whole form location
         this.Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);

         // pull from objects with 'Move' - needed for the mover
         RenewMover();
         // update view by related scale
         UpdateViewByScale();
         // OnLoad is finished
         bAfterInit = true;
      }
      /// <summary>
      /// Dependent forms are closed and the scale unlinked before the layout is saved. The save
      /// reads every element, and all of them still exist at this point.
      /// </summary>
      private void OnFormClosing(object sender, FormClosingEventArgs e)
      {
         // to close dependent forms
         CloseTuningForms();

         // to unlink form and scale
         scaleSrc.VerParamsForm = null;
         // to save work area position, etc. into registry
         SaveIntoRegistry();
      }
      /// <summary>
      /// Actions after client area is resized
      /// </summary>
      /// <param name="sender">systeme param</param>
      /// <param name="e">systeme param</param>
      private void OnClientSizeChanged(object sender, System.EventArgs e)
      {
         // ClientSize is set by RestoreFromRegistry and DefaultView before btnLogo exists. This
         // guard keeps those changes from touching a null btnLogo.
         if (bAfterInit)
         {
            // Keeps the logo 1 px from the left and bottom edges. With a client height of 504 and
            // fLogoSide 20, its top is at 504 - 21 = 483.
            btnLogo.Location = new PointF(1, (float)(this.ClientSize.Height - (fLogoSide + 1)));
            this.Invalidate();
         }
      }

      /// <summary>
      /// Title fonts recalculation after changing of basis font
      /// </summary>
      private void TitleFonts()
      {
         // For a 10 pt base font, inner titles are 11 pt bold and outer titles 11.5 pt bold
         // italic.
         fntTitle_Inner = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, FontStyle.Bold);
         fntTitle_Outside = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.15f, FontStyle.Bold | FontStyle.Italic);
      }

      /// <summary>
      /// Update view according to the source vertical scale
      /// </summary>
      private void UpdateViewByScale()
      {
         // showing the state background
         ShowPhysParams();                                // panel properties according to the physical properties of the axis
         // Sets the numerics from the scale, then tightens the subtick limit to the scale's tick
         // length.
         FillGroupLines();
         checkboxShow_Top.Checked = scaleSrc.ShowNumberLT;
         checkboxShow_Inner.Checked = scaleSrc.ShowNumbersInner;
         checkboxShow_Btm.Checked = scaleSrc.ShowNumberRB;

         // Depends on the three checkboxes, so it must follow the lines above.
         EnableStatus_AllElements();

         // state of text positioning
         ViewByImmutableParams();
         // The sample takes basis, angle and distance from the scale, so a restored or default
         // sample still matches the current scale.
         positioningSample.UpdateView(scaleSrc.AngleToTextBasis, scaleSrc.DistanceToTextBasis, scaleSrc.TextBasis, scaleSrc.TextAngle);
      }

      /// <summary>
      /// The base panel view, based on the standard font and controls
      /// (to set the location of elements, as well as natural size of clent area)
      /// </summary>
      private void DefaultView()
      {
         // RestoreFromRegistry can leave fntSelected null when it returns early.
         if (fntSelected == null)
         {
            fntSelected = this.Font;
         }
         Spaces spFrm = new Spaces(this, fntSelected);

         float xStart = spFrm.FormSideSpace;                         // X of the first point of windows
         // The group is built at a provisional point and moved on the next line, once its
         // TitleProminence is known, so that its title fits below the form's top space.
         DefaultView_groupValues(new PointF(xStart, 30));
         groupValues.Location = new PointF(xStart, spFrm.FormTopSpace + groupValues.TitleProminence);
         // Lines sits to the right of Values, with the same top.
         DefaultView_groupLines(new PointF(groupValues.Right + spFrm.Hor_betweenFrames, groupValues.Top));
         info = new Info_Resizable(this, mover, new PointF(40, groupValues.Bottom + spFrm.Ver_betweenFrames), txtInfo, fntSelected, this.ForeColor, Color.LightYellow);

         // The sample is centred under Lines, halfway between the bottoms of Lines and Values.
         PointF ctrl = new PointF((groupLines.Left + groupLines.Right) / 2, (groupLines.Bottom + groupValues.Bottom) / 2);
         positioningSample = new TextPositioning(this, mover, ctrl, scaleSrc.LineDirection, halfline, Color.Black, scaleSrc.AngleToTextBasis, scaleSrc.DistanceToTextBasis, scaleSrc.TextBasis, "SAMPLE", m_fntSample, scaleSrc.TextAngle, this.ForeColor);

         // The client area fits the rightmost of Lines and the sample, and the bottom of info;
         // fractions are rounded.
         this.ClientSize = Size.Round(new SizeF(Math.Max(groupLines.Right, positioningSample.RectAround.Right) + spFrm.FormSideSpace, info.Bottom + spFrm.FormBtmSpace));
      }
      /// <summary>
      /// Creation of group "Values"
      /// </summary>
      /// <param name="ptLT">left-top point of the group</param>
      private void DefaultView_groupValues(PointF ptLT)
      {
         Spaces spGroup = new Spaces(this, fntSelected);
         // X of the first point fo elements inside the group
         float xStart = ptLT.X + 20;

         // group for top value
         DefaultView_groupTop(new PointF(xStart, ptLT.Y + 20));
         // The gap between stacked groups includes the title height, so a group's title does not
         // overlap the frame above it.
         float interGroup = spGroup.Ver_betweenFrames + groupTop.TitleProminence;

         // group for inner numbers
         DefaultView_groupInner(new PointF(xStart, groupTop.Bottom + interGroup));

         // group for bottom value
         DefaultView_groupBtm(new PointF(xStart, groupInner.Bottom + interGroup));

         // buttons for color, font, and text formatting
         float yStart = groupTop.Top;
         // button: color
         btnClr_Values = new Button_Drawing_Uni(this, mover, new RectangleF(groupTop.Right + 20, yStart, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
         btnClr_Values.Resizing = Resizing.None;

         // button: font
         btnFont_Values = new Button_Drawing_Uni(this, mover, new RectangleF(btnClr_Values.Right + spGroup.HorMin, yStart, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Letters);
         btnFont_Values.Resizing = Resizing.None;

         // button: format of numbers
         btnFormat = new Button_Text_Uni(this, mover, new RectangleF(btnClr_Values.Left, btnClr_Values.Bottom + spGroup.Ver_betweenFrames, 100f, nBtnSize), "Format", fntSelected);

         // button: to set range by direct values in numerics
         btnSetValues = new Button_Text_Uni(this, mover, new RectangleF(groupBtm.Right + 20, groupBtm.Bottom - nBtnSize, 110f, nBtnSize), "Set values", fntSelected);

         // group of three value numerics
         RectangleF area = ElemsArea_groupValues();
         // Adds a 12 px margin on each side: a 100 x 80 element area becomes a 124 x 104 frame.
         area.Inflate(12f, 12f);
         groupValues = new Group_UniAdv(this, mover, area, "Values", new Delegate_Bounds(this.ElemsArea_groupValues), new Delegate_Bounds(AreaInView_groupValues), new Delegate_Draw(this.DrawElems_groupValues),
                                          new Delegate_Move(this.SynchroMove_groupValues), new Delegate_Rect(FrameChanged_groupValues), new Delegate_IntoMover(this.IntoMover_groupValues));
         groupValues.TitleFont = fntTitle_Outside;
         groupValues.TitleColor = clrTitleDefault;
         groupValues.TitleShift = 100f;
         // to arrange title in centre
         groupValues.TitleAlignmentCoef = 0.5;

         // IDs exist only after the group is created, so the parents are set here.
         groupTop.ParentID = groupBtm.ParentID = groupInner.ParentID =
            btnFormat.ParentID = btnClr_Values.ParentID = btnFont_Values.ParentID = btnSetValues.ParentID = groupValues.ID;
         // to limit all elements movements by frame borders
         groupValues.ElementsLimitByFrame();

         // Placed at ptLT last, after all elements and links exist.
         groupValues.Location = ptLT;
      }
      /// <summary>
      /// Creation of group "Lines"
      /// </summary>
      /// <param name="ptLT">left-top point of the group</param>
      private void DefaultView_groupLines(PointF ptLT)
      {
         Spaces spGroup = new Spaces(this, fntSelected);
         // first X and Y of elements inside the group
         float xStart = ptLT.X + 20;
         float yStart = ptLT.Y + 20;

         // button: color
         btnClr_Lines = new Button_Drawing_Uni(this, mover, new RectangleF(xStart, yStart, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
         btnClr_Lines.Resizing = Resizing.None;

         // button: flip ticks and labels horizontally
         btnFlipTicks_Hor = new Button_Drawing_Uni(this, mover, new RectangleF(btnClr_Lines.Right + spGroup.Hor_betweenFrames, btnClr_Lines.Top, nBtnSize, nBtnSize), DrawFlipTicks_Hor_onBtn);
         btnFlipTicks_Hor.Resizing = Resizing.None;

         // One size, 50 x 20, is used for all three numerics.
         float numberWidth = 50;
         float numberHeight = 20;
         // to change height of ticks
         numLength_Ticks = new NumericUpDown_Uni(this, mover, new RectangleF(xStart, btnClr_Lines.Bottom + spGroup.Ver_betweenFrames, numberWidth, numberHeight), fntSelected, Scale_Linear_Uni.MinimumTicksLength, Scale_Linear_Uni.MaximumTicksLength, 10, 1);
         numLength_Ticks.SetComment("Length (ticks)", fntSelected);
         numLength_Ticks.SliderColor = Color.LightCyan;
         numLength_Ticks.Comment.Rotatable = false;
         // to change height of subticks
         numLength_Subticks = new NumericUpDown_Uni(this, mover, new RectangleF(xStart, numLength_Ticks.Bottom + spGroup.VerMin, numberWidth, numberHeight), fntSelected, Scale_Linear_Uni.MinimumSubTicksLength, numLength_Ticks.MaximumValue - Scale_Linear_Uni.MinimumDifferenceTicksSubticks, numLength_Ticks.Value / 2, 1);
         numLength_Subticks.SetComment("Length (subticks)", fntSelected);
         numLength_Subticks.SliderColor = Color.LightPink;
         numLength_Subticks.Comment.Rotatable = false;
         // Tightens the subtick maximum to the current tick value.
         SubticksRegulationByTicks();
         // to change number of subintervals - in respect of axis logic type
         numSubIntervals = new NumericUpDown_Uni(this, mover, new RectangleF(xStart, numLength_Subticks.Bottom + spGroup.VerMin, numberWidth, numberHeight), fntSelected, Scale_Linear_Uni.MinimumSubIntervals, Scale_Linear_Uni.MaximumSubIntervals, 2, 1);
         numSubIntervals.SetComment("Subintervals", fntSelected);
         numSubIntervals.SliderColor = Color.LightBlue;
         numSubIntervals.Comment.Rotatable = false;

         // group of all buttons and numerics
         RectangleF area = ElemsArea_groupLines();
         // Adds 14 px left and right, 12 px top and bottom.
         area.Inflate(14f, 12f);
         groupLines = new Group_Uni(this, mover, area, "Lines", new Delegate_Bounds(this.ElemsArea_groupLines), new Delegate_Draw(this.DrawElems_groupLines),
                                          new Delegate_Move(this.SynchroMove_groupLines), new Delegate_Rect(FrameChanged_groupLines),
                                          new Delegate_IntoMover(this.IntoMover_groupLines));
         groupLines.TitleFont = fntTitle_Outside;
         groupLines.TitleColor = clrTitleDefault;

         numLength_Ticks.ParentID = numLength_Subticks.ParentID = numSubIntervals.ParentID =
            btnClr_Lines.ParentID = btnFlipTicks_Hor.ParentID = groupLines.ID;
         // to limit all elements movements by frame borders
         groupLines.ElementsLimitByFrame();

         groupLines.Location = ptLT;
      }
      /// <summary>
      /// Creation of group "Top value"
      /// </summary>
      /// <param name="ptLT">left-top point of the group</param>
      private void DefaultView_groupTop(PointF ptLT)
      {
         Spaces spGroup = new Spaces(this, fntSelected);
         // control 'Top value'
         checkboxShow_Top = new CheckBox_Uni(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "Show", fntSelected);
         // text box for value
         this.textLT.Font = fntSelected;
         // The TextBox goes under the checkbox, starting at the right edge of its main area, at
         // the designer size saved in the constructor.
         this.textLT.Bounds = new Rectangle(Point.Round(new PointF(checkboxShow_Top.MainElementArea.Right, checkboxShow_Top.Bottom + spGroup.VerMin)), sizeValueLT_default);
         // Wraps the form's existing textLT, so every default view wraps the same control again.
         scValue_Top = new Control_Solitary_Uni(this, mover, textLT);

         #region group
         // finally, to create the group
         RectangleF area = ElemsArea_groupTop();
         area.Inflate(12f, 12f);
         groupTop = new Group_UniAdv(this, mover, area, "Top", new Delegate_Bounds(this.ElemsArea_groupTop), new Delegate_Bounds(this.AreaInView_groupTop), new Delegate_Draw(this.DrawElems_groupTop),
                                          new Delegate_Move(this.SynchroMove_groupTop), new Delegate_Rect(FrameChanged_groupTop), new Delegate_IntoMover(this.IntoMover_groupTop));
         groupTop.TitleFont = fntTitle_Inner;
         groupTop.TitleColor = SystemColors.Highlight;

         checkboxShow_Top.ParentID = scValue_Top.ParentID = groupTop.ID;
         // to limit all elements movements by frame borders
         groupTop.ElementsLimitByFrame();
         #endregion

         groupTop.Location = ptLT;
      }
      /// <summary>
      /// Creation of group "Bottom value"
      /// </summary>
      /// <param name="ptLT">left-top point of the group</param>
      private void DefaultView_groupBtm(PointF ptLT)
      {
         Spaces spGroup = new Spaces(this, fntSelected);
         // control 'Bottom value'
         checkboxShow_Btm = new CheckBox_Uni(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "Show", fntSelected);
         // text box for value
         this.textRB.Font = fntSelected;
         this.textRB.Bounds = new Rectangle(Point.Round(new PointF(checkboxShow_Btm.MainElementArea.Right, checkboxShow_Btm.Bottom + spGroup.VerMin)), sizeValueRB_default);
         scValue_Btm = new Control_Solitary_Uni(this, mover, textRB);

         #region group
         // finally, to create the group
         RectangleF area = ElemsArea_groupBtm();
         area.Inflate(12f, 12f);
         groupBtm = new Group_UniAdv(this, mover, area, "Bottom", new Delegate_Bounds(this.ElemsArea_groupBtm), new Delegate_Bounds(this.AreaInView_groupBtm), new Delegate_Draw(this.DrawElems_groupBtm),
                                          new Delegate_Move(this.SynchroMove_groupBtm), new Delegate_Rect(FrameChanged_groupBtm), new Delegate_IntoMover(this.IntoMover_groupBtm));
         groupBtm.TitleFont = fntTitle_Inner;
         groupBtm.TitleColor = SystemColors.Highlight;

         checkboxShow_Btm.ParentID = scValue_Btm.ParentID = groupBtm.ID;
         // to limit all elements movements by frame borders
         groupBtm.ElementsLimitByFrame();
         #endregion

         groupBtm.Location = ptLT;
      }
      /// <summary>
      /// Creation of group "Step"
      /// </summary>
      /// <param name="ptLT">left-top point of the group</param>
      private void DefaultView_groupInner(PointF ptLT)
      {
         Spaces spGroup = new Spaces(this, fntSelected);
         // control 'Step'
         checkboxShow_Inner = new CheckBox_Uni(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "Show", fntSelected);
         // text box for value
         this.textStep.Font = fntSelected;
         this.textStep.Bounds = new Rectangle(Point.Round(new PointF(checkboxShow_Inner.MainElementArea.Right, checkboxShow_Inner.Bottom + spGroup.VerMin)), sizeStep_default);
         // The "Step" comment is placed on the east side of textStep, centred.
         ccStep = new Control_FreeComment_Uni(this, mover, textStep, Side.E, SideAlignment.Center, 4, "Step");

         #region group
         // finally, to create the group
         RectangleF area = ElemsArea_groupInner();
         area.Inflate(12f, 12f);
         groupInner = new Group_UniAdv(this, mover, area, "Inner", new Delegate_Bounds(this.ElemsArea_groupInner), new Delegate_Bounds(this.AreaInView_groupInner), new Delegate_Draw(this.DrawElems_groupInner),
                                          new Delegate_Move(this.SynchroMove_groupInner), new Delegate_Rect(FrameChanged_groupInner), new Delegate_IntoMover(this.IntoMover_groupInner));
         groupInner.TitleFont = fntTitle_Inner;
         groupInner.TitleColor = SystemColors.Highlight;

         checkboxShow_Inner.ParentID = ccStep.ParentID = groupInner.ID;
         // to limit all elements movements by frame borders
         groupInner.ElementsLimitByFrame();
         #endregion

         groupInner.Location = ptLT;
      }

      /// <summary>
      /// Area, which contains all elements of group "Values" (with delta around)
      /// </summary>
      /// <returns>found rectangle</returns>
      private RectangleF ElemsArea_groupValues()
      {
         // Every element of the group must be in this union. The same set must appear in
         // DrawElems, SynchroMove, FrameChanged and IntoMover of this group, or an element falls
         // outside the frame or stays behind when the group moves.
         RectangleF rc = RectangleF.Union(
            RectangleF.Union(
               RectangleF.Union(
                  RectangleF.Union(
                     RectangleF.Union(
                        RectangleF.Union(
                           groupTop.RectAround, groupInner.RectAround),
                        groupBtm.RectAround), btnSetValues.RectAround), btnFormat.RectAround), btnClr_Values.RectAround), btnFont_Values.RectAround);
         return rc;
      }
      /// <summary>
      /// Bounds in view for group "Values"
      /// </summary>
      /// <returns></returns>
      private RectangleF AreaInView_groupValues()
      {
         // Only the three TextBoxes count here, not the buttons or checkboxes.
         return RectangleF.Union(RectangleF.Union((RectangleF)scValue_Top.Control.Bounds, (RectangleF)scValue_Btm.Control.Bounds), (RectangleF)ccStep.Control.Bounds);
      }
      /// <summary>
      /// to draw all elements inside group "Values"
      /// </summary>
      /// <param name="grfx">where to draw</param>
      private void DrawElems_groupValues(Graphics grfx)
      {
         // The inner groups are drawn first. The TextBoxes are real controls and paint themselves,
         // not here.
         groupTop.Draw(grfx);
         groupInner.Draw(grfx);
         groupBtm.Draw(grfx);

         btnSetValues.Draw(grfx);
         btnFormat.Draw(grfx);
         btnClr_Values.Draw(grfx);
         btnFont_Values.Draw(grfx);
      }
      /// <summary>
      /// to move all elements of group "Values"
      /// </summary>
      /// <param name="dx">shift by X</param>
      /// <param name="dy">shift by Y</param>
      private void SynchroMove_groupValues(int dx, int dy)
      {
         btnClr_Values.Move(dx, dy);
         btnFont_Values.Move(dx, dy);
         btnSetValues.Move(dx, dy);
         btnFormat.Move(dx, dy);

         groupTop.Move(dx, dy);
         groupInner.Move(dx, dy);
         groupBtm.Move(dx, dy);
      }
      /// <summary>
      /// to assign with new limit area for all elements of group "Values"
      /// </summary>
      /// <param name="rc">new limit area</param>
      private void FrameChanged_groupValues(RectangleF rc)
      {
         // general elements
         groupTop.AreaOfLimit = rc;
         groupInner.AreaOfLimit = rc;
         groupBtm.AreaOfLimit = rc;

         btnSetValues.AreaOfLimit = rc;
         btnFormat.AreaOfLimit = rc;
         btnClr_Values.AreaOfLimit = rc;
         btnFont_Values.AreaOfLimit = rc;

         // An inner group's elements are limited to its frame when that frame lies wholly inside
         // rc. Otherwise they are limited to the overlap of both, so they cannot leave either
         // frame.
         if (rc.Contains(groupTop.FrameArea))
         {
            // more bounds - for top value
            checkboxShow_Top.AreaOfLimit = groupTop.FrameArea;
            scValue_Top.AreaOfLimit = groupTop.FrameArea;
         }
         else
         {
            RectangleF rcMore = RectangleF.Intersect(rc, groupTop.FrameArea);
            checkboxShow_Top.AreaOfLimit = rcMore;
            scValue_Top.AreaOfLimit = rcMore;
         }

         if (rc.Contains(groupBtm.FrameArea))
         {
            // more bounds - for bottom value
            checkboxShow_Btm.AreaOfLimit = groupBtm.FrameArea;
            scValue_Btm.AreaOfLimit = groupBtm.FrameArea;
         }
         else
         {
            RectangleF rcMore = RectangleF.Intersect(rc, groupBtm.FrameArea);
            checkboxShow_Btm.AreaOfLimit = rcMore;
            scValue_Btm.AreaOfLimit = rcMore;
         }

         if (rc.Contains(groupInner.FrameArea))
         {
            // more bounds - for inner numbers
            checkboxShow_Inner.AreaOfLimit = groupInner.FrameArea;
            ccStep.AreaOfLimit = groupInner.FrameArea;
         }
         else
         {
            RectangleF rcMore = RectangleF.Intersect(rc, groupInner.FrameArea);
            checkboxShow_Inner.AreaOfLimit = rcMore;
            ccStep.AreaOfLimit = rcMore;
         }
      }
      /// <summary>
      /// to serve the mover - to pull all elements with same method 'Move' into it 
      /// </summary>
      /// <param name="mv">mover to add elements</param>
      /// <param name="iPos">position to insert</param>
      private void IntoMover_groupValues(Mover mv, int iPos)
      {
         // The group is inserted first and its elements after it at the same position, so the
         // elements end up ahead of the group in the mover.
         mv.Insert(iPos, (GraphicalObject)groupValues);

         groupTop.IntoMover(mv, iPos);
         groupInner.IntoMover(mv, iPos);
         groupBtm.IntoMover(mv, iPos);

         btnSetValues.IntoMover(mv, iPos);
         btnFormat.IntoMover(mv, iPos);
         btnClr_Values.IntoMover(mv, iPos);
         btnFont_Values.IntoMover(mv, iPos);
      }

      /// <summary>
      /// Area, which contains all elements of group "Top" (with delta around)
      /// </summary>
      /// <returns>found rectangle</returns>
      private RectangleF ElemsArea_groupTop()
      {
         return RectangleF.Union(checkboxShow_Top.RectAround, scValue_Top.RectAround);
      }
      /// <summary>
      /// Margins of group "Top" in the client window
      /// </summary>
      /// <returns></returns>
      private RectangleF AreaInView_groupTop()
      {
         return (RectangleF)scValue_Top.Control.Bounds;
      }
      /// <summary>
      /// to draw all elements inside group "Top"
      /// </summary>
      /// <param name="grfx">where to draw</param>
      private void DrawElems_groupTop(Graphics grfx)
      {
         // scValue_Top wraps a TextBox, which paints itself.
         checkboxShow_Top.Draw(grfx);
      }
      /// <summary>
      /// to move all elements of group "Top"
      /// </summary>
      /// <param name="dx">shift by X</param>
      /// <param name="dy">shift by Y</param>
      private void SynchroMove_groupTop(int dx, int dy)
      {
         checkboxShow_Top.Move(dx, dy);
         scValue_Top.Move(dx, dy);
      }
      /// <summary>
      /// to assign with new limit area for all elements of group "Top"
      /// </summary>
      /// <param name="rc">new limit area</param>
      private void FrameChanged_groupTop(RectangleF rc)
      {
         checkboxShow_Top.AreaOfLimit = rc;
         scValue_Top.AreaOfLimit = rc;
      }
      /// <summary>
      /// to serve the mover - to pull all elements with same method 'Move' into it 
      /// </summary>
      /// <param name="mv">mover to add elements</param>
      /// <param name="iPos">position to insert</param>
      private void IntoMover_groupTop(Mover mv, int iPos)
      {
         mv.Insert(iPos, (GraphicalObject)groupTop);

         checkboxShow_Top.IntoMover(mv, iPos);
         scValue_Top.IntoMover(mv, iPos);
      }

      /// <summary>
      /// Area, which contains all elements of group "Bottom" (with delta around)
      /// </summary>
      /// <returns>found rectangle</returns>
      private RectangleF ElemsArea_groupBtm()
      {
         return RectangleF.Union(checkboxShow_Btm.RectAround, scValue_Btm.RectAround);
      }
      /// <summary>
      /// Margins of group "Bottom" in the client window
      /// </summary>
      /// <returns></returns>
      private RectangleF AreaInView_groupBtm()
      {
         return (RectangleF)scValue_Btm.Control.Bounds;
      }
      /// <summary>
      /// to draw all elements inside group "Bottom"
      /// </summary>
      /// <param name="grfx">where to draw</param>
      private void DrawElems_groupBtm(Graphics grfx)
      {
         checkboxShow_Btm.Draw(grfx);
      }
      /// <summary>
      /// to move all elements of group "Bottom"
      /// </summary>
      /// <param name="dx">shift by X</param>
      /// <param name="dy">shift by Y</param>
      private void SynchroMove_groupBtm(int dx, int dy)
      {
         checkboxShow_Btm.Move(dx, dy);
         scValue_Btm.Move(dx, dy);
      }
      /// <summary>
      /// to assign with new limit area for all elements of group "Bottom"
      /// </summary>
      /// <param name="rc">new limit area</param>
      private void FrameChanged_groupBtm(RectangleF rc)
      {
         checkboxShow_Btm.AreaOfLimit = rc;
         scValue_Btm.AreaOfLimit = rc;
      }
      /// <summary>
      /// to serve the mover - to pull all elements with same method 'Move' into it 
      /// </summary>
      /// <param name="mv">mover to add elements</param>
      /// <param name="iPos">position to insert</param>
      private void IntoMover_groupBtm(Mover mv, int iPos)
      {
         mv.Insert(iPos, (GraphicalObject)groupBtm);

         checkboxShow_Btm.IntoMover(mv, iPos);
         scValue_Btm.IntoMover(mv, iPos);
      }


      /// <summary>
      /// Area, which contains all elements of group "Step" (with delta around)
      /// </summary>
      /// <returns>found rectangle</returns>
      private RectangleF ElemsArea_groupInner()
      {
         return RectangleF.Union(checkboxShow_Inner.RectAround, ccStep.RectAround);
      }
      /// <summary>
      /// Margins of group "Step" in the client window
      /// </summary>
      /// <returns></returns>
      private RectangleF AreaInView_groupInner()
      {
         return (RectangleF)ccStep.Control.Bounds;
      }
      /// <summary>
      /// to draw all elements inside group "Step"
      /// </summary>
      /// <param name="grfx">where to draw</param>
      private void DrawElems_groupInner(Graphics grfx)
      {
         checkboxShow_Inner.Draw(grfx);
         ccStep.Draw(grfx);
      }
      /// <summary>
      /// to move all elements of group "Step"
      /// </summary>
      /// <param name="dx">shift by X</param>
      /// <param name="dy">shift by Y</param>
      private void SynchroMove_groupInner(int dx, int dy)
      {
         checkboxShow_Inner.Move(dx, dy);
         ccStep.Move(dx, dy);
      }
      /// <summary>
      /// to assign with new limit area for all elements of group "Step"
      /// </summary>
      /// <param name="rc">new limit area</param>
      private void FrameChanged_groupInner(RectangleF rc)
      {
         checkboxShow_Inner.AreaOfLimit = rc;
         ccStep.AreaOfLimit = rc;
      }
      /// <summary>
      /// to serve the mover - to pull all elements with same method 'Move' into it 
      /// </summary>
      /// <param name="mv">mover to add elements</param>
      /// <param name="iPos">position to insert</param>
      private void IntoMover_groupInner(Mover mv, int iPos)
      {
         mv.Insert(iPos, (GraphicalObject)groupInner);

         checkboxShow_Inner.IntoMover(mv, iPos);
         ccStep.IntoMover(mv, iPos);
      }

      /// <summary>
      /// Area, which contains all elements of group "Lines" (with delta around)
      /// </summary>
      /// <returns>found rectangle</returns>
      private RectangleF ElemsArea_groupLines()
      {
         RectangleF rc = RectangleF.Union(
            RectangleF.Union(
               RectangleF.Union(
                  RectangleF.Union(btnClr_Lines.RectAround, btnFlipTicks_Hor.RectAround),
                  numLength_Ticks.RectAround), numLength_Subticks.RectAround), numSubIntervals.RectAround);
         return rc;
      }
      /// <summary>
      /// to draw all elements inside group "Lines"
      /// </summary>
      /// <param name="grfx">where to draw</param>
      private void DrawElems_groupLines(Graphics grfx)
      {
         numLength_Ticks.Draw(grfx);
         numLength_Subticks.Draw(grfx);
         numSubIntervals.Draw(grfx);

         btnClr_Lines.Draw(grfx);
         btnFlipTicks_Hor.Draw(grfx);
      }
      /// <summary>
      /// to move all elements of group "Lines"
      /// </summary>
      /// <param name="dx">shift by X</param>
      /// <param name="dy">shift by Y</param>
      private void SynchroMove_groupLines(int dx, int dy)
      {
         numLength_Ticks.Move(dx, dy);
         numLength_Subticks.Move(dx, dy);
         numSubIntervals.Move(dx, dy);

         btnClr_Lines.Move(dx, dy);
         btnFlipTicks_Hor.Move(dx, dy);
      }
      /// <summary>
      /// to assign with new limit area for all elements of group "Lines"
      /// </summary>
      /// <param name="rc">new limit area</param>
      private void FrameChanged_groupLines(RectangleF rc)
      {
         numLength_Ticks.AreaOfLimit = rc;
         numLength_Subticks.AreaOfLimit = rc;
         numSubIntervals.AreaOfLimit = rc;

         btnClr_Lines.AreaOfLimit = rc;
         btnFlipTicks_Hor.AreaOfLimit = rc;
      }
      /// <summary>
      /// to serve the mover - to pull all elements with same method 'Move' into it 
      /// </summary>
      /// <param name="mv">mover to add elements</param>
      /// <param name="iPos">position to insert</param>
      private void IntoMover_groupLines(Mover mv, int iPos)
      {
         mv.Insert(iPos, (GraphicalObject)groupLines);

         numLength_Ticks.IntoMover(mv, iPos);
         numLength_Subticks.IntoMover(mv, iPos);
         numSubIntervals.IntoMover(mv, iPos);

         btnClr_Lines.IntoMover(mv, iPos);
         btnFlipTicks_Hor.IntoMover(mv, iPos);
      }

      /// <summary>
      /// To draw picture on the button (to flip ticks horizontal) 
      /// </summary>
      /// <param name="grfx">where to draw</param>
      /// <param name="rc">drawing rectangle</param>
      public void DrawFlipTicks_Hor_onBtn(Graphics grfx, RectangleF rc)
      {
         // For a 30 x 30 button at (0, 0), the arrow runs at y = 22.5 between tips at x = 3 and x
         // = 26. The tick stands at x = 15, from y = 3 to y = 17.5.
         float y = rc.Top + rc.Height * 3 / 4;

         float y_m = y - 4;
         float y_p = y + 4;

         float x_l = rc.Left + 4;
         float x_l_in = x_l + 4;
         
         float x_r = rc.Right - 4;
         float x_r_in = x_r - 4;

         // horizontal line
         grfx.FillPolygon(brushOnBtns, new PointF[] { new PointF(x_l - 1, y), new PointF(x_l_in, y_m - 1), new PointF(x_l_in, y_p + 1) });
         grfx.FillPolygon(brushOnBtns, new PointF[] { new PointF(x_r, y), new PointF(x_r_in, y_p), new PointF(x_r_in, y_m) });
         grfx.DrawLine(penOnBtns_2, x_l_in, y, x_r_in + 1, y);
         
         // top vertical
         float y_ch = rc.Top + 3;
         // Leaves 5 px between the top of the arrow area and the end of the tick.
         float y_ch_min = y - 5;
         float x_m = (rc.Left + rc.Right) / 2;
         grfx.DrawLine(penOnBtns_2, x_m, y_ch, x_m, y_ch_min);
         
         // for vertical notch
         // ..................
         float yMin_j_2 = y_ch + (y_ch_min - y_ch)/3;
         // Two notches, each 5 px long to the left, split the tick in thirds: at about 7.8 and
         // 12.7 in the example above.
         grfx.DrawLine(penOnBtns_1, x_m, yMin_j_2, x_m - 5, yMin_j_2);
         float yMin_j_3 = y_ch_min - (y_ch_min - y_ch)/3;
         grfx.DrawLine(penOnBtns_1, x_m, yMin_j_3, x_m - 5, yMin_j_3);
      }
      #endregion

      #region Logics between controls and numbers on scale
      // .................................................. upper and lower are related
      /// <summary>
      /// To move subtick slider and number in according to the ticks slider and number
      /// </summary>
      private void SubticksRegulationByTicks()
      {
         // Keeps subticks at least MinimumDifferenceTicksSubticks shorter than ticks. Lowering the
         // value first keeps it within the maximum set next, and the maximum grows again when
         // ticks get longer.
         int iSubmax = numLength_Ticks.Value - Scale_Linear_Uni.MinimumDifferenceTicksSubticks;
         if (iSubmax < numLength_Subticks.Value)
         {
            numLength_Subticks.Value = iSubmax;
         }
         numLength_Subticks.MaximumValue = iSubmax;
      }
      #endregion

      #region Drawing and update
      /// <summary>
      /// To keep the mover with elements for move, similar ones
      /// </summary>
      void RenewMover()
      {
         // The mover keeps references to element objects. DefaultView, RestoreFromRegistry and the
         // default-view menu items replace those objects, so after any of them the mover must be
         // cleared and refilled here, or it would keep working with the old objects.
         mover.Clear();
         // Every item goes in at position 0, so the mover holds them in the reverse of these
         // calls: groupValues ends at the front and info at the back. OnPaint draws in the call
         // order, so the element painted last stands first in the mover.
         info.IntoMover(mover, 0);
         btnLogo.IntoMover(mover, 0);
         positioningSample.IntoMover(mover, 0);
         groupLines.IntoMover(mover, 0);
         groupValues.IntoMover(mover, 0);
         
         // During OnLoad this runs before bAfterInit is set, and the first paint of the form
         // follows anyway.
         if (bAfterInit)
         {
            this.Invalidate();
         }
      }

      /// <summary>
      /// Painting the client area of the panel (background)
      /// </summary>
      /// <param name="sender">systeme param</param>
      /// <param name="e">systeme param</param>
      private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
      {
         Graphics grfx = e.Graphics;
         // Painting runs bottom to top, so groupValues is painted last, over everything else.
         info.Draw(grfx);
         btnLogo.Draw(grfx);
         positioningSample.Draw(grfx);
         groupLines.Draw(grfx);
         groupValues.Draw(grfx);
      }

      // ................................................ measurements and view
      /// <summary>
      /// Unchangeable properties - to prohibit
      /// </summary>
      void ViewByImmutableParams()
      {
         // Only disables, never re-enables. textStep is never disabled here.
         if ((scaleSrc.ImmutableParams & Immutable.ValueLT) != 0)
         {
            textLT.Enabled = false;
         }
         if ((scaleSrc.ImmutableParams & Immutable.ValueRB) != 0)
         {
            textRB.Enabled = false;
         }
      }
      /// <summary>
      /// To refresh view according to ticks, subticks and subintervals
      /// </summary>
      private void FillGroupLines()
      {
         numLength_Ticks.Value = scaleSrc.TicksLength;
         numLength_Subticks.Value = scaleSrc.SubTicksLength;
         numSubIntervals.Value = scaleSrc.SubIntervals;
         SubticksRegulationByTicks();
      }
      /// <summary>
      /// To show main physical parameters (value) of the axis in the related controls; formats - only for first
      /// </summary>
      private void ShowPhysParams()
      {
         // All three texts use the scale's ValuesFormat, and Trio_Correct parses them back from
         // these boxes.
         textLT.Text = scaleSrc.ValueLT.ToString(scaleSrc.ValuesFormat);
         textRB.Text = scaleSrc.ValueRB.ToString(scaleSrc.ValuesFormat);
         textStep.Text = scaleSrc.GridStep.ToString(scaleSrc.ValuesFormat);
      }

      /// <summary>
      /// To refresh enabled/disabled parameters, which depending on some other ones
      /// </summary>
      void EnableStatus_AllElements()
      {
         // The four Values buttons are enabled while at least one of the three "Show" boxes is
         // checked.
         btnFormat.Enabled = btnSetValues.Enabled = btnClr_Values.Enabled = btnFont_Values.Enabled = 
            checkboxShow_Top.Checked || checkboxShow_Inner.Checked || checkboxShow_Btm.Checked;
      }
      #endregion

      #region Actions on mouse
      /// <summary>
      /// Some actions after mouse pressing, which is caught by anyone of elements (mover)
      /// </summary>
      /// <param name="sender">systeme param</param>
      /// <param name="e">systeme param</param>
      private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         // to accept coordinates
         ptMouse_Down = e.Location;
         // to catch mouse action by anyone of elements (and to call method 'Catch' inside)
         if (mover.Catch(e.Location, e.Button))
         {
            GraphicalObject goSource_down = mover.CaughtSource;
            int iNode = mover.CaughtNode;
            if (goSource_down is Group_UniAdv)
            {
               groupPressed_Adv = goSource_down as Group_UniAdv;
               groupPressed_Adv.Press(e.Location, e.Button, iNode);
            }
            else if (goSource_down is Group_Uni)
            {
               groupPressed_Uni = goSource_down as Group_Uni;
               groupPressed_Uni.Press(e.Location, e.Button, iNode);
            }
            else if (goSource_down is Button_Uni)
            {
               btnPressed = goSource_down as Button_Uni;
               btnPressed.Press(e.Location, e.Button, iNode);
               this.Invalidate();
            }
            else if (goSource_down is CheckBox_Uni)
            {
               checkboxPressed = goSource_down as CheckBox_Uni;
               checkboxPressed.Press(e.Location, e.Button, iNode);
            }
            else if (goSource_down is NumericUpDown_Uni)
            {
               numericPressed = goSource_down as NumericUpDown_Uni;
               numericPressed.Press(e.Location, e.Button, iNode);
            }
            else if (goSource_down is Comment_toRectangle_Uni)
            {
               cmntPressed = goSource_down as Comment_toRectangle_Uni;
               cmntPressed.Press(e.Location, e.Button, iNode);
            }
            else if (goSource_down is Control_Solitary_Uni)
            {
               scPressed = goSource_down as Control_Solitary_Uni;
               scPressed.Press(e.Location, e.Button, iNode);
            }
            else if (goSource_down is Control_FreeComment_Uni)
            {
               // On this panel only ccStep is a Control_FreeComment_Uni, so it is pressed
               // directly.
               ccStep.Press(e.Location, e.Button, iNode);
            }
            else if (goSource_down is TextPositioning)
            {
               positioningSample.Press(e.Location, e.Button, iNode);
               // Node numbers below Node_Text are the basis spots of the sample, and the number is
               // cast straight to TextBasis. Those node numbers and the TextBasis values must
               // therefore keep the same order. Only a left press changes the basis; a right press
               // is left to rotation.
               if (iNode < TextPositioning.Node_Text && e.Button == MouseButtons.Left)
               {
                  // set pinpoint of text to another up-down straight line
                  positioningSample.TextBasis = (TextBasis)iNode;

                  // to recalculate main characteristics depending on the text basis change
                  scaleSrc.TextPositioning(positioningSample.AngleAnchorToBasis, positioningSample.DistanceAnchorToBasis, positioningSample.TextBasis);

                  // The new basis goes to the scale and the source form at once, on the press
                  // itself, without waiting for a drag.
                  UpdateSourceForm();
                  this.Invalidate();
               }
            }
            else if (goSource_down is Info_Resizable)
            {
               info.Press(e.Location, e.Button, iNode);
            }
         }
         // Cleared on every press so that the next menu assignment in OnMouseUp is always a real
         // change of the property. Only a change raises ContextMenuStripChanged, and
         // OnContextMenuChanged is what shows the menu. Without this, a second right-click on the
         // same kind of element would show nothing.
         this.ContextMenuStrip = null;
      }
      /// <summary>
      /// Some actions after mouse releasing, which is catched by anyone of elements (mover)
      /// </summary>
      /// <param name="sender">systeme param</param>
      /// <param name="e">systeme param</param>
      private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         // to accept coordinates
         ptMouse_Up = e.Location;

         // L-button (check buttons) - if the mouse didn't be moved from 'down' state
         const double deltaMax = 3;
         // A release counts as a click only if the pointer moved at most 3 px from the press. A
         // press at (10,10) and a release at (12,12) gives about 2.83, a click. A release at
         // (13,12) gives about 3.61, a drag that triggers no action.
         double delta = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

         int iS, iN;
         // to find the caught source
         if (mover.Release(out iS, out iN))
         {
            GraphicalObject goSource_up = mover.ReleasedSource;
            long iID = goSource_up.ID;
            // reaction
            if (e.Button == MouseButtons.Left)
            {
               // Enabled is read from btnPressed, the button caught on the press. The action then
               // follows the ID of the released object.
               if (goSource_up is Button_Uni && btnPressed.Enabled)
               {
                  // Only a release on the button body within 3 px runs an action. A drag still
                  // reaches the Pressed reset below.
                  if (iN == Button_Uni.Node_Body && delta <= deltaMax)
                  {
                     if (iID == btnSetValues.ID)
                     {
                        Trio_Correct();
                     }
                     else if (iID == btnClr_Values.ID)
                     {
                        ChangeNumbersColor();
                     }
                     else if (iID == btnFont_Values.ID)
                     {
                        ChangeNumbersFont();
                     }
                     else if (iID == btnFormat.ID)
                     {
                        SelectNumbersFormat();
                     }
                     else if (iID == btnClr_Lines.ID)
                     {
                        ChangeLinesColor();
                     }
                     else if (iID == btnFlipTicks_Hor.ID)
                     {
                        FlipTicks();
                     }
                     else if (iID == btnLogo.ID)
                     {
                        ShowAboutLibrary();
                     }
                  }
                  // Runs after every left release on a button, click or drag, so the pressed look
                  // never stays.
                  btnPressed.Pressed = false;
                  RenewMover();
               }
               else if (goSource_up is CheckBox_Uni && checkboxPressed.Enabled && delta <= deltaMax)
               {
                  // displayed types
                  bool bChecked = checkboxPressed.Checked = !checkboxPressed.Checked;
                  if (iID == checkboxShow_Top.ID)
                  {
                     scaleSrc.ShowNumberLT = bChecked;
                  }
                  else if (iID == checkboxShow_Inner.ID)
                  {
                     scaleSrc.ShowNumbersInner = bChecked;
                  }
                  else if (iID == checkboxShow_Btm.ID)
                  {
                     scaleSrc.ShowNumberRB = bChecked;
                  }
                  EnableStatus_AllElements();
                  UpdateSourceForm();
                  this.Invalidate();
               }
               else if (goSource_up is NumericUpDown_Uni && numericPressed.Enabled)
               {
                  // numLength_Ticks, numLength_Subticks, numSubIntervals
                  if (iN == NumericUpDown_Uni.Node_Slider || iN == NumericUpDown_Uni.Node_ArrowUp || iN == NumericUpDown_Uni.Node_ArrowDown)
                  {
                     numericPressed.Release();
                     // to correct data in the scale class
                     if (iID == numLength_Ticks.ID)
                     {
                        scaleSrc.TicksLength = numLength_Ticks.Value;
                        // Shorter ticks may push the subtick limit below the current subtick
                        // value. This call lowers the subtick numeric and its maximum.
                        SubticksRegulationByTicks();
                     }
                     else if (iID == numLength_Subticks.ID)
                     {
                        scaleSrc.SubTicksLength = numLength_Subticks.Value;
                     }
                     else if (iID == numSubIntervals.ID)
                     {
                        scaleSrc.SubIntervals = numSubIntervals.Value;
                     }
                     UpdateSourceForm();
                     this.Invalidate();
                  }
               }
               else if (goSource_up is TextPositioning)
               {
                  positioningSample.Release();
               }
            }
            else if (e.Button == MouseButtons.Right)
            {
               // just to use great menu features for related items
               if (goSource_up is TextPositioning)
               {
                  // to release
                  positioningSample.Release();
               }
               // but there is no context menu after mouse moving (with pressed button) outside of the item
               if (delta <= deltaMax)
               {
                  if (goSource_up is Button_Uni)
                  {
                     // Only the two text buttons have a menu. The drawing buttons and the logo get
                     // none, as the info text says.
                     if (iID == btnFormat.ID || iID == btnSetValues.ID)
                     {
                        // Both IDs belong to Button_Text_Uni objects, so this cast yields the
                        // button that Click_miModify_Button uses later.
                        btnTextPressed = goSource_up as Button_Text_Uni;
                        this.ContextMenuStrip = menuOnButton;
                     }
                  }
                  else 
                  {
                     if (goSource_up is Group_UniAdv)
                     {
                        // works for all advanced groups
                        this.ContextMenuStrip = menuOnGroup_UniAdv;
                     }
                     else if (goSource_up is Group_Uni)
                     {
                        // works for all groups
                        this.ContextMenuStrip = menuOnGroup_Uni;
                     }
                     else if (goSource_up is CheckBox_Uni)
                     {
                        // works for all checkboxes
                        this.ContextMenuStrip = menuOnCheckBox;
                     }
                     else if (goSource_up is NumericUpDown_Uni)
                     {
                        // works for all numerics
                        this.ContextMenuStrip = menuOnNumeric;
                     }
                     else if (goSource_up is Comment_toRectangle_Uni)
                     {
                        // works for all solitary comments
                        this.ContextMenuStrip = menuOnComment;
                     }
                     else if (goSource_up is TextPositioning)
                     {
                        // works for a sample
                        this.ContextMenuStrip = menuOnSample;
                     }
                     else if (goSource_up is Info_Resizable)
                     {
                        // works for info
                        this.ContextMenuStrip = menuOnInfo;
                     }
                  }
               }
            }
         }
         else if (e.Button == MouseButtons.Right && delta <= deltaMax)
         {
            // for empty area
            this.ContextMenuStrip = menuOnEmpty;
         }
      }

      /// <summary>
      /// To repaint the source form
      /// </summary>
      private void UpdateSourceForm()
      {
         if (Changed != null)
         {
            Changed(this, new EventArgs());
         }
      }
      /// <summary>
      /// Some actions after mouse moving (with pressed button), which is catched by anyone of elements (mover)
      /// </summary>
      /// <param name="sender">systeme param</param>
      /// <param name="e">systeme param</param>
      private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         if (mover.Move(e.Location))
         {
            GraphicalObject goSource_move = mover.CaughtSource;
            int iNode = mover.CaughtNode;

            if (goSource_move is TextPositioning)
            {
               // needed reaction while moving
               if (e.Button == MouseButtons.Left)
               {
                  // Unlike on press, Node_Text itself is included here. Dragging the text body
                  // also changes the angle and distance to the basis.
                  if (iNode <= TextPositioning.Node_Text)
                  {
                     // to recalculate main characteristics depending on the text basis change
                     scaleSrc.TextPositioning(positioningSample.AngleAnchorToBasis, positioningSample.DistanceAnchorToBasis, positioningSample.TextBasis);
                  }
               }
               else if (e.Button == MouseButtons.Right)
               {
                  // A right drag rotates the sample, and only its angle goes to the scale.
                  scaleSrc.TextAngle = positioningSample.Angle;
               }
               // Raised on every move step, so the source form follows the drag live.
               UpdateSourceForm();
            }
            // needed reaction after any moving
            else
            {
               // find group for value and group for numbers between them
               if (RectangleF.Intersect(groupTop.FrameArea, groupValues.FrameArea) != RectangleF.Empty)
               {
                  // more bounds - for top value
                  RectangleF rcOfPanel = RectangleF.Intersect(groupTop.FrameArea, groupValues.FrameArea);
                  checkboxShow_Top.AreaOfLimit = rcOfPanel;
                  scValue_Top.AreaOfLimit = rcOfPanel;
               }
               else
               {
                  // less bounds - for top value stick to the panel
                  checkboxShow_Top.AreaOfLimit = groupValues.FrameArea;
                  scValue_Top.AreaOfLimit = groupValues.FrameArea;
               }

               if (RectangleF.Intersect(groupBtm.FrameArea, groupValues.FrameArea) != RectangleF.Empty)
               {
                  // more bounds - for bottom value
                  RectangleF rcOfPanel = RectangleF.Intersect(groupBtm.FrameArea, groupValues.FrameArea);
                  checkboxShow_Btm.AreaOfLimit = rcOfPanel;
                  scValue_Btm.AreaOfLimit = rcOfPanel;
               }
               else
               {
                  // less bounds - for bottom value stick to the panel
                  checkboxShow_Btm.AreaOfLimit = groupValues.FrameArea;
                  scValue_Btm.AreaOfLimit = groupValues.FrameArea;
               }

               if (RectangleF.Intersect(groupInner.FrameArea, groupValues.FrameArea) != RectangleF.Empty)
               {
                  // more bounds - for inner numbers
                  RectangleF rcOfPanel = RectangleF.Intersect(groupInner.FrameArea, groupValues.FrameArea);
                  checkboxShow_Inner.AreaOfLimit = rcOfPanel;
                  ccStep.AreaOfLimit = rcOfPanel;
               }
               else
               {
                  // less bounds - for inner numbers stick to the panel
                  checkboxShow_Inner.AreaOfLimit = groupValues.FrameArea;
                  ccStep.AreaOfLimit = groupValues.FrameArea;
               }
            }

            // Inner groups come first: groupValues computes its frame from their RectAround, so it
            // must update after them.
            UpdateAllGroups();
            this.Invalidate();
         }
      }
      /// <summary>
      /// To update all groups after some changes
      /// </summary>
      void UpdateAllGroups()
      {
         // Same order rule here: groupValues goes last, after the three groups it encloses.
         groupTop.Update();
         groupInner.Update();
         groupBtm.Update();
         groupValues.Update();
      }
      /// <summary>
      /// After call local menu - to close dependent forms
      /// </summary>
      /// <param name="sender">systeme param</param>
      /// <param name="e">systeme param</param>
      private void OnContextMenuChanged(object sender, System.EventArgs e)
      {
         // The property is also set to null on every mouse press, which raises this event as well,
         // so only a non-null menu is shown.
         if (this.ContextMenuStrip != null)
         {
            // Every element's tuning form is closed before the menu appears, so a form opened from
            // this menu is the only one open.
            CloseTuningForms();
            // ptMouse_Down holds client coordinates, so the menu appears at the press point
            // converted to screen.
            this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
         }
      }

      /// <summary>
      /// To close dependent forms - except "About library"
      /// </summary>
      private void CloseTuningForms()
      {
         // all single ones
         info.CloseTuningForm();
         // About is shown with ShowDialog, so it cannot be open while this runs, and it is not in
         // this list.
         checkboxShow_Top.CloseTuningForm();
         checkboxShow_Inner.CloseTuningForm();
         checkboxShow_Btm.CloseTuningForm();
         btnSetValues.CloseTuningForm();
         btnFormat.CloseTuningForm();
         numLength_Ticks.CloseTuningForm();
         numLength_Subticks.CloseTuningForm();
         numSubIntervals.CloseTuningForm();

         // all other ones
         groupTop.CloseTuningForm();
         groupInner.CloseTuningForm();
         groupBtm.CloseTuningForm();
         groupValues.CloseTuningForm();
         groupLines.CloseTuningForm();
      }
      /// <summary>
      /// Positioning has been changed in local form for something -
      /// EventHandler for local forms
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="ea">system 'EventArgs'</param>
      private void ParamsChanged(object sender, System.EventArgs ea)
      {
         // Passed to every Modify call. A tuning form may change an element's size, so the frames
         // are recomputed.
         UpdateAllGroups();
         this.Invalidate();
      }
      #endregion

      #region Actions on control (TextBox or other standard control)
      /// <summary>
      /// To recognize the control (not to catch like with mover)
      /// </summary>
      /// <param name="sender">control, where mouse is pressed</param>
      /// <param name="e">system 'MouseEventArgs'</param>
      private void MouseDown_Control(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         // Mouse events on a TextBox go to the TextBox, not to the form's OnMouseDown. This
         // handler records which TextBox the "Font (control)" menu refers to; the designer gives
         // all three TextBoxes menuOnControl.
         ctrlPressed = sender as System.Windows.Forms.Control;
      }
      #endregion

      #region Response to user
      /// <summary>
      /// To show the "About library" form
      /// </summary>
      private void ShowAboutLibrary()
      {
         // the form is modal
         Form_AboutLibrary fOther = new Form_AboutLibrary(this.PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
         // Modal; it opens at the middle of the logo, in screen coordinates.
         fOther.ShowDialog();
      }

      /// <summary>
      /// To change the trio of values - Top, Bottom, Step;
      /// with their checking, and test correctness
      /// </summary>
      private void Trio_Correct()
      {
         // to check the first value - double with '.'
         double dTop;
         // All three texts are parsed before anything changes. The first bad one stops here, and
         // the scale keeps its old values.
         if (!Auxi_Convert.GetDouble(textLT.Text, "Top value", out dTop, true))
         {
            // not a value - not to change; "GetDouble" warns for the case
            return;
         }

         // to check the last value - double with '.'
         double dRB;
         if (!Auxi_Convert.GetDouble(textRB.Text, "Bottom value", out dRB, true))
         {
            // not a value - not to change; "GetDouble" warns for the case
            return;
         }

         // to check the step - double with '.'
         double dStep;
         if (!Auxi_Convert.GetDouble(textStep.Text, "Step value", out dStep, true))
         {
            // not a value - not to change; "GetDouble" warns for the case
            return;
         }

         // to check the same - discard change
         if (dTop == dRB)
         {
            // The ends may be in either order, top above or below bottom; only equal ends are
            // rejected.
            MessageBox.Show("Values on two ends must be different", "New range", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         // to check the step usability - discard change
         if (dStep <= 0)
         {
            MessageBox.Show("Step must be positive", "Step", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }
         // Abs makes the next check work whichever end is larger.
         double range = Math.Abs(dTop - dRB);
         // At most 20 steps may fit the range. 0 to 100 with step 5 gives 20 and passes; step 4
         // gives 25 and is rejected.
         if (range / dStep > 20)
         {
            MessageBox.Show("Step is too small for this range", "Step", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         // to change the axis physical properties
         scaleSrc.SetPhysTrio(dTop, dRB, dStep);

         // to redraw view of the source form
         UpdateSourceForm();
      }

      /// <summary>
      /// To change the color of numbers and their grid on the scale
      /// </summary>
      void ChangeNumbersColor()
      {
         // to activate the framework's dialog
         ColorDialog dlgClr = new ColorDialog();
         // The dialog opens on the current colour, and Cancel leaves the scale unchanged.
         dlgClr.Color = scaleSrc.TextColor;

         // to check the dialog result
         if (dlgClr.ShowDialog() == DialogResult.OK)
         {
            // to change the axis view
            scaleSrc.TextColor = dlgClr.Color;

            // to redraw view of the source form
            UpdateSourceForm();
         }
      }
      /// <summary>
      /// To change the font of numbers on the scale
      /// </summary>
      void ChangeNumbersFont()
      {
         // to activate the framework's dialog
         FontDialog dlgFont = new FontDialog();
         dlgFont.Font = scaleSrc.Font;

         // to check the dialog result
         if (dlgFont.ShowDialog() == DialogResult.OK)
         {
            // to change the axis view
            scaleSrc.Font = dlgFont.Font;

            // to redraw view of the source form
            UpdateSourceForm();
         }
      }
      /// <summary>
      /// To select the format of numbers on the scale
      /// </summary>
      void SelectNumbersFormat()
      {
         Form_NumbersFormat_GR formFormat = new Form_NumbersFormat_GR(scaleSrc.ValuesFormat);
         formFormat.ShowDialog();
         // A negative index means no format was chosen, and the scale keeps its format.
         if (formFormat.SelectedIndex >= 0)
         {
            // SelectedIndex indexes Auxi_Convert.valueformats, so the dialog must list formats in
            // the same order as that array.
            scaleSrc.ValuesFormat = Auxi_Convert.valueformats[formFormat.SelectedIndex];

            // to redraw view of the source form
            UpdateSourceForm();
         }
      }
      /// <summary>
      /// To change the color of ticks
      /// </summary>
      void ChangeLinesColor()
      {
         // to activate the framework's dialog
         ColorDialog dlgClr = new ColorDialog();
         dlgClr.Color = scaleSrc.LineColor;

         // to check the dialog result
         if (dlgClr.ShowDialog() == DialogResult.OK)
         {
            // to change the axis view
            scaleSrc.LineColor = dlgClr.Color;

            // to redraw view of the source form
            UpdateSourceForm();
         }
      }
      /// <summary>
      /// To flip ticks on arbitrary scale
      /// (numbers are changed same)
      /// </summary>
      void FlipTicks()
      {
         scaleSrc.FlipTicks();

         // to redraw view of the source form
         UpdateSourceForm();
      }

      /// <summary>
      /// To change font for controls
      /// (from control's menu)
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Click_miFont_Control(object sender, System.EventArgs e)
      {
         // activate the framework's dialog
         FontDialog dlgC = new FontDialog();
         // ctrlPressed is set by MouseDown_Control, which runs on the press that opens this menu.
         dlgC.Font = ctrlPressed.Font;

         // to check the dialog result
         if (dlgC.ShowDialog() == DialogResult.OK)
         {
            ctrlPressed.Font = dlgC.Font;
            // A new font may change the TextBox size, so the group frames are recomputed around
            // it.
            UpdateAllGroups();
            this.Invalidate();
         }
      }

      /// <summary>
      /// To call modal form (Form_Tuning_GrpUni) to modify with the group
      /// (from 'groupUni' menu)
      /// </summary>
      /// <param name="sender">not possible</param>
      /// <param name="e">not possible</param>
      private void Click_miModify_groupUni(object sender, System.EventArgs e)
      {
         groupPressed_Uni.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
      }
      /// <summary>
      /// to refresh the panel to make all possible groups visible
      /// (from 'groupUni' menu)
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Click_miDefaultView_groupUni(object sender, System.EventArgs e)
      {
         // The only Group_Uni on the panel is groupLines, so this branch covers every case.
         long IDGroup = groupPressed_Uni.ID;
         PointF ptLT = groupPressed_Uni.Location;

         if (IDGroup == groupLines.ID)
         {
            // Rebuilt at the same place with new objects. The new numerics start at 10, 5 and 2,
            // so UpdateViewByScale below reloads the scale's values, and RenewMover replaces the
            // old objects in the mover.
            DefaultView_groupLines(ptLT);
         }

         // update the view according to scale
         UpdateViewByScale();

         // to keep the mover with elements for move, similar ones
         RenewMover();
      }

      /// <summary>
      /// To call modal form (Form_Tuning_GrpUniAdv) to modify with the group
      /// (from 'groupUniAdv' menu)
      /// </summary>
      /// <param name="sender">not possible</param>
      /// <param name="e">not possible</param>
      private void Click_miModify_groupAdvanced(object sender, System.EventArgs e)
      {
         groupPressed_Adv.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
      }
      /// <summary>
      /// to refresh the panel to make all possible groups visible
      /// (from 'groupUniAdv' menu)
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Click_miDefaultView_groupAdvanced(object sender, System.EventArgs e)
      {
         long IDGroup = groupPressed_Adv.ID;
         PointF ptLT = groupPressed_Adv.Location;

         if (IDGroup == groupTop.ID)
         {
            DefaultView_groupTop(ptLT);
            // groupValues reaches the new groupTop because its delegates are methods that read the
            // field on each call. Update recomputes its frame around the rebuilt group.
            groupValues.Update();
         }
         else if (IDGroup == groupInner.ID)
         {
            DefaultView_groupInner(ptLT);
            groupValues.Update();
         }
         else if (IDGroup == groupBtm.ID)
         {
            DefaultView_groupBtm(ptLT);
            groupValues.Update();
         }
         else if (IDGroup == groupValues.ID)
         {
            // This rebuilds the three inner groups and the four buttons as well. UpdateViewByScale
            // below restores the checkbox states and the texts.
            DefaultView_groupValues(ptLT);
         }
         // update the view according to scale
         UpdateViewByScale();

         // to keep the mover with elements for move, similar ones
         RenewMover();
      }


      /// <summary>
      /// To call modal form (Form_Tuning_MenuBtn) to modify text and color of the button
      /// </summary>
      /// <param name="sender">not possible</param>
      /// <param name="e">not possible</param>
      private void Click_miModify_Button(object sender, System.EventArgs e)
      {
         btnTextPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
      }
      /// <summary>
      /// To call modal form (Form_Tuning_MenuCheckBox) to modify text and color of the checkbox
      /// </summary>
      /// <param name="sender">not possible</param>
      /// <param name="e">not possible</param>
      private void Click_miModify_CheckBox(object sender, System.EventArgs e)
      {
         checkboxPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
      }

      /// <summary>
      /// To call modal form (Form_Tuning_MenuNumeric) to modify text and color of the numeric
      /// </summary>
      /// <param name="sender">not possible</param>
      /// <param name="e">not possible</param>
      private void Click_miModify_Numeric(object sender, System.EventArgs e)
      {
         numericPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
      }

      /// <summary>
      /// To change font for comment
      /// (from local menu)
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Click_miFont_Cmnt(object sender, System.EventArgs e)
      {
         // to load panel on the displayed font
         FontDialog dlgFont = new FontDialog();
         dlgFont.Font = cmntPressed.Font;
         
         // to check the dialog result
         if (dlgFont.ShowDialog() == DialogResult.OK)
         {
            cmntPressed.Font = dlgFont.Font;
            this.Invalidate();
         }
      }
      /// <summary>
      /// To change color for comment
      /// (from local menu)
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Click_miColor_Cmnt(object sender, System.EventArgs e)
      {
         // to activate the framework's dialog
         ColorDialog dlgClr = new ColorDialog();
         dlgClr.Color = cmntPressed.Color;
         
         // to check the dialog result
         if (dlgClr.ShowDialog() == DialogResult.OK)
         {
            cmntPressed.Color = dlgClr.Color;

            // to redraw the form
            this.Invalidate();
         }
      }

      /// <summary>
      /// To prepare the sample-related local menu on its opening
      /// (just to enable or disable some items)
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Opening_menuOnSample(object sender, System.ComponentModel.CancelEventArgs e)
      {
         // to flip flags properly; rounded angle - just for lee way (fence-to-fence division)
         ToolStripItemCollection items = menuOnSample.Items;
         // Convert.ToInt32 rounds to the nearest whole degree, with halves going to even. So 89.6
         // counts as 90, and 89.4 does not.
         int a90 = Convert.ToInt32(this.positioningSample.Angle_Degree);
         // 0, 180, -180 and 360 give remainder 0, so the sample counts as horizontal.
         bool bHor = a90 % 180 == 0;
               // Adding 90 turns vertical angles into multiples of 180: 90 + 90 = 180 and -90 + 90
               // = 0.
               a90 = Convert.ToInt32(this.positioningSample.Angle_Degree + 90);
         bool bVer = a90 % 180 == 0;

         (items["miHor_Sample"] as ToolStripMenuItem).Checked = bHor;
         // The item for the state the sample is already in is checked and disabled. At any other
         // angle both items are enabled.
         items["miHor_Sample"].Enabled = !bHor;
         (items["miVer_Sample"] as ToolStripMenuItem).Checked = bVer;
         items["miVer_Sample"].Enabled = !bVer;
      }
      /// <summary>
      /// To set horizontal sample by menu
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Click_miHor_Sample(object sender, System.EventArgs e)
      {
         // The sample sets its own angle, and the scale then takes that angle so the two agree.
         positioningSample.Horizontal = true;
         this.scaleSrc.TextAngle = positioningSample.Angle;

         // repaint the form
         UpdateSourceForm();
         this.Invalidate();
      }
      /// <summary>
      /// To set vertical sample by menu
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Click_miVer_Sample(object sender, System.EventArgs e)
      {
         positioningSample.Vertical = true;
         this.scaleSrc.TextAngle = positioningSample.Angle;

         // repaint the form
         UpdateSourceForm();
         this.Invalidate();
      }

      /// <summary>
      /// To modify the 'Info' from the local menu
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Click_miModify_Info(object sender, System.EventArgs e)
      {
         info.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
      }

      /// <summary>
      /// To call the dialog 'Font', to select new font on the form
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Click_miFont(object sender, System.EventArgs e)
      {
         // to load panel on the displayed font
         FontDialog dlgFont = new FontDialog();
         dlgFont.Font = fntSelected;
         // to check the framework's dialog result
         if (dlgFont.ShowDialog() == DialogResult.OK)
         {
            // The base font for every text. Title fonts are recomputed from it before they are
            // assigned below.
            fntSelected = dlgFont.Font;
            TitleFonts();

            // for all texts (inc. on comments)
            // ................................
            checkboxShow_Top.Font = fntSelected;
            scValue_Top.Control.Font = fntSelected;
            groupTop.TitleFont = fntTitle_Inner;

            checkboxShow_Inner.Font = fntSelected;
            ccStep.Control.Font = fntSelected;
            groupInner.TitleFont = fntTitle_Inner;

            checkboxShow_Btm.Font = fntSelected;
            scValue_Btm.Control.Font = fntSelected;
            groupBtm.TitleFont = fntTitle_Inner;

            // The drawing buttons carry no text, so only the two text buttons get the font.
            btnSetValues.Font = fntSelected;
            btnFormat.Font = fntSelected;
            groupValues.TitleFont = fntTitle_Outside;

            numLength_Ticks.Font = fntSelected;
            numLength_Subticks.Font = fntSelected;
            numSubIntervals.Font = fntSelected;
            groupLines.TitleFont = fntTitle_Outside;

            info.Font = fntSelected;

            UpdateAllGroups();
            // RenewMover also repaints the panel, since bAfterInit is true by now.
            RenewMover();
         }
      }

      /// <summary>
      /// To set standard positions and view to all controls of the panel
      /// </summary>
      /// <param name="sender">system param</param>
      /// <param name="e">system param</param>
      private void Click_miDefaultView(object sender, System.EventArgs e)
      {
         // DefaultView uses the current fntSelected, so the default layout is built at the font
         // last chosen, not the designer font. It also sets a new ClientSize, and
         // OnClientSizeChanged then moves btnLogo.
         this.DefaultView();

         // update panel view according to scale
         UpdateViewByScale();
         // to keep the mover with elements for move, similar ones
         RenewMover();
      }
      #endregion

      #region Serialization in registry
      /// <summary>
      /// To save some view characteristic into registry
      /// </summary>
      private void SaveIntoRegistry()
      {
         string path = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;

         RegistryKey regKey = null;
         try
         {
            // The key name is strAddRegKey appended to the path from
            // Auxi_DLL_Internal.PathDefinedByExecutable, under the current user. CreateSubKey
            // opens the key or creates it.
            regKey = Registry.CurrentUser.CreateSubKey(path);
            if (regKey != null)
            {
               // version and font
               string[] strMain = new string[6];
               // The six items must keep this order and count. RestoreFromRegistry demands exactly
               // 6 and reads the size from items 1 and 2 and the font from item 3 on.
               strMain[0] = m_version.ToString();
               strMain[1] = this.ClientSize.Width.ToString();
               strMain[2] = this.ClientSize.Height.ToString();
               strMain[3] = fntSelected.Name;
               strMain[4] = fntSelected.SizeInPoints.ToString();
               strMain[5] = ((int)(fntSelected.Style)).ToString();
               regKey.SetValue(nameMain, strMain, RegistryValueKind.MultiString);

               // Each name here must equal the name read back in RestoreFromRegistry. Otherwise
               // that element fails to restore and the whole panel falls back to the default view.
               info.IntoRegistry(regKey, "Info");

               checkboxShow_Top.IntoRegistry(regKey, "checkboxShow_Top");
               scValue_Top.IntoRegistry(regKey, "scValue_Top");
               groupTop.IntoRegistry(regKey, "groupTop");

               checkboxShow_Inner.IntoRegistry(regKey, "checkboxShow_Inner");
               ccStep.IntoRegistry(regKey, "ccStep");
               groupInner.IntoRegistry(regKey, "groupInner");

               checkboxShow_Btm.IntoRegistry(regKey, "checkboxShow_Btm");
               scValue_Btm.IntoRegistry(regKey, "scValue_Btm");
               groupBtm.IntoRegistry(regKey, "groupBtm");

               btnSetValues.IntoRegistry(regKey, "btnSetValues");
               btnClr_Values.IntoRegistry(regKey, "btnClr_Values");
               btnFont_Values.IntoRegistry(regKey, "btnFont_Values");
               btnFormat.IntoRegistry(regKey, "btnFormat");
               groupValues.IntoRegistry(regKey, "groupValues");

               numLength_Ticks.IntoRegistry(regKey, "numLength_Ticks");
               numLength_Subticks.IntoRegistry(regKey, "numLength_Subticks");
               numSubIntervals.IntoRegistry(regKey, "numSubIntervals");

               btnClr_Lines.IntoRegistry(regKey, "btnClr_Lines"); 
               btnFlipTicks_Hor.IntoRegistry(regKey, "btnFlipTicks_Hor"); 
               groupLines.IntoRegistry(regKey, "groupLines");

               // btnLogo is not saved, because OnLoad creates it anew each time.
               positioningSample.IntoRegistry(regKey, "positioningSample");
            }
         }
         catch
         {
            // Any failure while writing ends the save silently. The key is still closed in
            // finally.
            return;
         }
         finally
         {
            if (regKey != null)
            {
               regKey.Close();
            }
         }
      }
      /// <summary>
      /// To take view characteristic from before saved into registry
      /// </summary>
      private void RestoreFromRegistry()
      {
         string path = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;

         // key and version
         // ...............
         RegistryKey regKey = null;
         try
         {
            regKey = Registry.CurrentUser.OpenSubKey(path);
            if (regKey != null)
            {
               // check the version
               string[] strMain = (string[])regKey.GetValue(nameMain);
               // Null and length are tested first so that strMain[0] exists. A wrong count or
               // another version skips restoring and leaves bRestored false. A non-numeric first
               // item throws and ends in the catch below with the same result.
               if (strMain != null && strMain.Length == 6  && Convert.ToInt32(strMain[0]) == m_version)
               {
                  // first items
                  ClientSize = Auxi_Convert.ToSize(strMain, 1);
                  fntSelected = Auxi_Convert.ToFont(strMain, 3);

                  #region Restoration - common and groupbox
                  // common
                  // ......
                  info = Info_Resizable.FromRegistry(this, mover, regKey, "Info");
                  // Each early return leaves bRestored false while some fields may already hold
                  // restored objects and fntSelected may be null. OnLoad then calls DefaultView,
                  // which rebuilds every element and falls back to the form font.
                  if (fntSelected == null || info == null) { return; }
                  // DefaultView and the per-group default views take their title fonts from these
                  // fields, so they must follow the restored base font.
                  TitleFonts();

                  // groupTop
                  checkboxShow_Top = CheckBox_Uni.FromRegistry(this, mover, regKey, "checkboxShow_Top");
                  // Wraps the designer TextBox textLT, which is passed in; no new TextBox is made.
                  scValue_Top = Control_Solitary_Uni.FromRegistry(this, mover, regKey, "scValue_Top", textLT);
                  if (checkboxShow_Top == null || scValue_Top == null) { return; }
                  groupTop = Group_UniAdv.FromRegistry(this, mover, regKey, "groupTop", 
                     new Delegate_Bounds(this.ElemsArea_groupTop), new Delegate_Bounds(this.AreaInView_groupTop), new Delegate_Draw(this.DrawElems_groupTop),
                     new Delegate_Move(this.SynchroMove_groupTop), new Delegate_Rect(FrameChanged_groupTop), new Delegate_IntoMover(this.IntoMover_groupTop));
                  if (groupTop == null) { return; }

                  // groupInner
                  checkboxShow_Inner = CheckBox_Uni.FromRegistry(this, mover, regKey, "checkboxShow_Inner");
                  ccStep = Control_FreeComment_Uni.FromRegistry(this, mover, regKey, "ccStep", this.textStep);
                  if (checkboxShow_Inner == null || ccStep == null) { return; }
                  groupInner = Group_UniAdv.FromRegistry(this, mover, regKey, "groupInner",
                     new Delegate_Bounds(this.ElemsArea_groupInner), new Delegate_Bounds(this.AreaInView_groupInner), new Delegate_Draw(this.DrawElems_groupInner),
                     new Delegate_Move(this.SynchroMove_groupInner), new Delegate_Rect(FrameChanged_groupInner), new Delegate_IntoMover(this.IntoMover_groupInner));
                  if (groupInner == null) { return; }

                  // groupBtm
                  checkboxShow_Btm = CheckBox_Uni.FromRegistry(this, mover, regKey, "checkboxShow_Btm");
                  scValue_Btm = Control_Solitary_Uni.FromRegistry(this, mover, regKey, "scValue_Btm", this.textRB);
                  if (checkboxShow_Btm == null || scValue_Btm == null) { return; }
                  groupBtm = Group_UniAdv.FromRegistry(this, mover, regKey, "groupBtm",
                     new Delegate_Bounds(this.ElemsArea_groupBtm), new Delegate_Bounds(this.AreaInView_groupBtm), new Delegate_Draw(this.DrawElems_groupBtm),
                     new Delegate_Move(this.SynchroMove_groupBtm), new Delegate_Rect(FrameChanged_groupBtm), new Delegate_IntoMover(this.IntoMover_groupBtm));
                  if (groupBtm == null) { return; }

                  // groupValues
                  btnSetValues = Button_Text_Uni.FromRegistry(this, mover, regKey, "btnSetValues");
                  btnClr_Values = Button_Drawing_Uni.FromRegistry(this, mover, regKey, "btnClr_Values", Auxi_Drawing.ButtonTop_Rainbow);
                  btnFont_Values = Button_Drawing_Uni.FromRegistry(this, mover, regKey, "btnFont_Values", Auxi_Drawing.ButtonTop_Letters);
                  btnFormat = Button_Text_Uni.FromRegistry(this, mover, regKey, "btnFormat");
                  if (btnSetValues == null || btnClr_Values == null || btnFont_Values == null || btnFormat == null) { return; }
                  groupValues = Group_UniAdv.FromRegistry(this, mover, regKey, "groupValues",
                     new Delegate_Bounds(this.ElemsArea_groupValues), new Delegate_Bounds(this.AreaInView_groupValues), new Delegate_Draw(this.DrawElems_groupValues),
                     new Delegate_Move(this.SynchroMove_groupValues), new Delegate_Rect(FrameChanged_groupValues), new Delegate_IntoMover(this.IntoMover_groupValues));
                  if (groupValues == null) { return; }

                  // groupLines
                  numLength_Ticks = NumericUpDown_Uni.FromRegistry(this, mover, regKey, "numLength_Ticks");
                  numLength_Subticks = NumericUpDown_Uni.FromRegistry(this, mover, regKey, "numLength_Subticks");
                  numSubIntervals = NumericUpDown_Uni.FromRegistry(this, mover, regKey, "numSubIntervals");
                  btnClr_Lines = Button_Drawing_Uni.FromRegistry(this, mover, regKey, "btnClr_Lines", Auxi_Drawing.ButtonTop_Rainbow);
                  btnFlipTicks_Hor = Button_Drawing_Uni.FromRegistry(this, mover, regKey, "btnFlipTicks_Hor", DrawFlipTicks_Hor_onBtn);
                  if (numLength_Ticks == null || numLength_Subticks == null || numSubIntervals == null || btnClr_Lines == null || btnFlipTicks_Hor == null) { return; }
                  groupLines = Group_Uni.FromRegistry(this, mover, regKey, "groupLines",
                     new Delegate_Bounds(this.ElemsArea_groupLines), new Delegate_Draw(this.DrawElems_groupLines),
                     new Delegate_Move(this.SynchroMove_groupLines), new Delegate_Rect(FrameChanged_groupLines), new Delegate_IntoMover(this.IntoMover_groupLines));
                  if (groupLines == null) { return; }
                  #endregion

                  positioningSample = TextPositioning.FromRegistry(this, mover, regKey, "positioningSample");
                  if (positioningSample == null) { return; }

                  // to inform outside
                  bRestored = true;
               }
               regKey.Close();
            }
         }
         catch
         {
            // Any exception during restore, including a "Main" value of another registry kind
            // failing the cast, leaves bRestored false, so OnLoad builds the default view.
            return;
         }
         finally
         {
            if (regKey != null)
            {
               regKey.Close();
            }
         }
      }
      #endregion

      #region Dispose and InitializeComponent
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            // components holds the designer context menus.
            if (components != null) 
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.menuOnControl = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.miFont_Control = new System.Windows.Forms.ToolStripMenuItem();
         this.menuOnGroup_Uni = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.miModify_groupUni = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
         this.miDefaultView_groupUni = new System.Windows.Forms.ToolStripMenuItem();
         this.menuOnGroup_UniAdv = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.miModify_groupAdvanced = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         this.miDefaultView_groupAdvanced = new System.Windows.Forms.ToolStripMenuItem();
         this.menuOnSample = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.miHor_Sample = new System.Windows.Forms.ToolStripMenuItem();
         this.miVer_Sample = new System.Windows.Forms.ToolStripMenuItem();
         this.menuOnButton = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.miModify_btnFormat = new System.Windows.Forms.ToolStripMenuItem();
         this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
         this.menuOnNumeric = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.miModify_Numeric = new System.Windows.Forms.ToolStripMenuItem();
         this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
         this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
         this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
         this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.miFont = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
         this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
         this.textStep = new System.Windows.Forms.TextBox();
         this.textRB = new System.Windows.Forms.TextBox();
         this.textLT = new System.Windows.Forms.TextBox();
         this.menuOnControl.SuspendLayout();
         this.menuOnGroup_Uni.SuspendLayout();
         this.menuOnGroup_UniAdv.SuspendLayout();
         this.menuOnSample.SuspendLayout();
         this.menuOnButton.SuspendLayout();
         this.menuOnCheckBox.SuspendLayout();
         this.menuOnNumeric.SuspendLayout();
         this.menuOnComment.SuspendLayout();
         this.menuOnInfo.SuspendLayout();
         this.menuOnEmpty.SuspendLayout();
         this.SuspendLayout();
         // 
         // menuOnControl
         // 
         this.menuOnControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                        this.miFont_Control});
         this.menuOnControl.Name = "menuOnControl_FuncText";
         this.menuOnControl.ShowImageMargin = false;
         this.menuOnControl.Size = new System.Drawing.Size(171, 26);
         // 
         // miFont_Control
         // 
         this.miFont_Control.Name = "miFont_Control";
         this.miFont_Control.Size = new System.Drawing.Size(170, 22);
         this.miFont_Control.Text = "Font (control)...";
         this.miFont_Control.Click += new System.EventHandler(this.Click_miFont_Control);
         // 
         // menuOnGroup_Uni
         // 
         this.menuOnGroup_Uni.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                          this.miModify_groupUni,
                                                                                          this.toolStripSeparator4,
                                                                                          this.miDefaultView_groupUni});
         this.menuOnGroup_Uni.Name = "menuOnGroupArbitrary";
         this.menuOnGroup_Uni.ShowImageMargin = false;
         this.menuOnGroup_Uni.Size = new System.Drawing.Size(200, 54);
         // 
         // miModify_groupUni
         // 
         this.miModify_groupUni.Name = "miModify_groupUni";
         this.miModify_groupUni.Size = new System.Drawing.Size(199, 22);
         this.miModify_groupUni.Text = "Modify...";
         this.miModify_groupUni.Click += new System.EventHandler(this.Click_miModify_groupUni);
         // 
         // toolStripSeparator4
         // 
         this.toolStripSeparator4.Name = "toolStripSeparator4";
         this.toolStripSeparator4.Size = new System.Drawing.Size(196, 6);
         // 
         // miDefaultView_groupUni
         // 
         this.miDefaultView_groupUni.Name = "miDefaultView_groupUni";
         this.miDefaultView_groupUni.Size = new System.Drawing.Size(199, 22);
         this.miDefaultView_groupUni.Text = "Default view (group)";
         this.miDefaultView_groupUni.Click += new System.EventHandler(this.Click_miDefaultView_groupUni);
         // 
         // menuOnGroup_UniAdv
         // 
         this.menuOnGroup_UniAdv.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                             this.miModify_groupAdvanced,
                                                                                             this.toolStripSeparator2,
                                                                                             this.miDefaultView_groupAdvanced});
         this.menuOnGroup_UniAdv.Name = "menuOnGroupArbitrary";
         this.menuOnGroup_UniAdv.ShowImageMargin = false;
         this.menuOnGroup_UniAdv.Size = new System.Drawing.Size(200, 54);
         // 
         // miModify_groupAdvanced
         // 
         this.miModify_groupAdvanced.Name = "miModify_groupAdvanced";
         this.miModify_groupAdvanced.Size = new System.Drawing.Size(199, 22);
         this.miModify_groupAdvanced.Text = "Modify...";
         this.miModify_groupAdvanced.Click += new System.EventHandler(this.Click_miModify_groupAdvanced);
         // 
         // toolStripSeparator2
         // 
         this.toolStripSeparator2.Name = "toolStripSeparator2";
         this.toolStripSeparator2.Size = new System.Drawing.Size(196, 6);
         // 
         // miDefaultView_groupAdvanced
         // 
         this.miDefaultView_groupAdvanced.Name = "miDefaultView_groupAdvanced";
         this.miDefaultView_groupAdvanced.Size = new System.Drawing.Size(199, 22);
         this.miDefaultView_groupAdvanced.Text = "Default view (group)";
         this.miDefaultView_groupAdvanced.Click += new System.EventHandler(this.Click_miDefaultView_groupAdvanced);
         // 
         // menuOnSample
         // 
         this.menuOnSample.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                       this.miHor_Sample,
                                                                                       this.miVer_Sample});
         this.menuOnSample.Name = "menuOnSample";
         this.menuOnSample.Size = new System.Drawing.Size(155, 48);
         this.menuOnSample.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnSample);
         // 
         // miHor_Sample
         // 
         this.miHor_Sample.Name = "miHor_Sample";
         this.miHor_Sample.Size = new System.Drawing.Size(154, 22);
         this.miHor_Sample.Text = "Horizontal";
         this.miHor_Sample.Click += new System.EventHandler(this.Click_miHor_Sample);
         // 
         // miVer_Sample
         // 
         this.miVer_Sample.Name = "miVer_Sample";
         this.miVer_Sample.Size = new System.Drawing.Size(154, 22);
         this.miVer_Sample.Text = "Vertical";
         this.miVer_Sample.Click += new System.EventHandler(this.Click_miVer_Sample);
         // 
         // menuOnButton
         // 
         this.menuOnButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                      this.miModify_btnFormat});
         this.menuOnButton.Name = "menuOnCmnt";
         this.menuOnButton.ShowImageMargin = false;
         this.menuOnButton.Size = new System.Drawing.Size(125, 26);
         // 
         // miModify_btnFormat
         // 
         this.miModify_btnFormat.Name = "miModify_btnFormat";
         this.miModify_btnFormat.Size = new System.Drawing.Size(124, 22);
         this.miModify_btnFormat.Text = "Modify...";
         this.miModify_btnFormat.Click += new System.EventHandler(this.Click_miModify_Button);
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
         // menuOnNumeric
         // 
         this.menuOnNumeric.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                       this.miModify_Numeric});
         this.menuOnNumeric.Name = "menuOnCheckBox";
         this.menuOnNumeric.ShowImageMargin = false;
         this.menuOnNumeric.Size = new System.Drawing.Size(125, 26);
         // 
         // miModify_Numeric
         // 
         this.miModify_Numeric.Name = "miModify_Numeric";
         this.miModify_Numeric.Size = new System.Drawing.Size(124, 22);
         this.miModify_Numeric.Text = "Modify...";
         this.miModify_Numeric.Click += new System.EventHandler(this.Click_miModify_Numeric);
         // 
         // menuOnComment
         // 
         this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                       this.miFont_Cmnt,
                                                                                       this.miColor_Cmnt});
         this.menuOnComment.Name = "menuOnCmnt";
         this.menuOnComment.ShowImageMargin = false;
         this.menuOnComment.Size = new System.Drawing.Size(114, 48);
         // 
         // miFont_Cmnt
         // 
         this.miFont_Cmnt.Name = "miFont_Cmnt";
         this.miFont_Cmnt.Size = new System.Drawing.Size(113, 22);
         this.miFont_Cmnt.Text = "Font...";
         this.miFont_Cmnt.Click += new System.EventHandler(this.Click_miFont_Cmnt);
         // 
         // miColor_Cmnt
         // 
         this.miColor_Cmnt.Name = "miColor_Cmnt";
         this.miColor_Cmnt.Size = new System.Drawing.Size(113, 22);
         this.miColor_Cmnt.Text = "Color...";
         this.miColor_Cmnt.Click += new System.EventHandler(this.Click_miColor_Cmnt);
         // 
         // menuOnInfo
         // 
         this.menuOnInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                    this.miModify_Info});
         this.menuOnInfo.Name = "menuOnInfo";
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
                                                                                     this.toolStripSeparator6,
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
         // toolStripSeparator6
         // 
         this.toolStripSeparator6.Name = "toolStripSeparator6";
         this.toolStripSeparator6.Size = new System.Drawing.Size(190, 6);
         // 
         // miDefaultView_Form
         // 
         this.miDefaultView_Form.Name = "miDefaultView_Form";
         this.miDefaultView_Form.Size = new System.Drawing.Size(193, 22);
         this.miDefaultView_Form.Text = "Default view (form)";
         this.miDefaultView_Form.Click += new System.EventHandler(this.Click_miDefaultView);
         // 
         // textStep
         // 
         this.textStep.ContextMenuStrip = this.menuOnControl;
         this.textStep.Location = new System.Drawing.Point(105, 156);
         this.textStep.MaximumSize = new System.Drawing.Size(100, 50);
         this.textStep.MaxLength = 20;
         this.textStep.MinimumSize = new System.Drawing.Size(30, 20);
         this.textStep.Name = "textStep";
         this.textStep.Size = new System.Drawing.Size(90, 22);
         this.textStep.TabIndex = 135;
         this.textStep.Text = "textStep";
         this.textStep.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
         // 
         // textRB
         // 
         this.textRB.ContextMenuStrip = this.menuOnControl;
         this.textRB.Location = new System.Drawing.Point(105, 218);
         this.textRB.MaximumSize = new System.Drawing.Size(100, 50);
         this.textRB.MaxLength = 20;
         this.textRB.MinimumSize = new System.Drawing.Size(30, 20);
         this.textRB.Name = "textRB";
         this.textRB.Size = new System.Drawing.Size(90, 22);
         this.textRB.TabIndex = 136;
         this.textRB.Text = "textRB";
         this.textRB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
         // 
         // textLT
         // 
         this.textLT.ContextMenuStrip = this.menuOnControl;
         this.textLT.Location = new System.Drawing.Point(105, 74);
         this.textLT.MaximumSize = new System.Drawing.Size(100, 50);
         this.textLT.MaxLength = 20;
         this.textLT.MinimumSize = new System.Drawing.Size(30, 20);
         this.textLT.Name = "textLT";
         this.textLT.Size = new System.Drawing.Size(90, 22);
         this.textLT.TabIndex = 134;
         this.textLT.Text = "textLT";
         this.textLT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
         // 
         // Form_Tuning_ScaleLinearVer
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(697, 504);
         this.Controls.Add(this.textStep);
         this.Controls.Add(this.textRB);
         this.Controls.Add(this.textLT);
         this.DoubleBuffered = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "Form_Tuning_ScaleLinearVer";
         this.ShowIcon = false;
         this.Text = "Vertical scale";
         this.Load += new System.EventHandler(this.OnLoad);
         this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
         this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
         this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
         this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
         this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
         this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
         this.menuOnControl.ResumeLayout(false);
         this.menuOnGroup_Uni.ResumeLayout(false);
         this.menuOnGroup_UniAdv.ResumeLayout(false);
         this.menuOnSample.ResumeLayout(false);
         this.menuOnButton.ResumeLayout(false);
         this.menuOnCheckBox.ResumeLayout(false);
         this.menuOnNumeric.ResumeLayout(false);
         this.menuOnComment.ResumeLayout(false);
         this.menuOnInfo.ResumeLayout(false);
         this.menuOnEmpty.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion
      #endregion
   }
   #endregion
}

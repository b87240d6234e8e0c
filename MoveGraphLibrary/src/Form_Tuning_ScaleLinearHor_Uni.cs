/*
 * Lets the user tune a horizontal linear scale (Scale_Linear_Uni) on screen: end values and step,
 * which numbers are shown, tick lengths, subinterval count, colours, fonts, number format, and
 * where and at what angle the number text sits, which is set by dragging a SAMPLE text. Every
 * on-screen element is a movable graphical object held in one Mover; groups get delegates that
 * report their bounds, draw their children, move them together, limit them to the frame and
 * register them in the Mover. Mouse down, move and up handlers send the caught object to press,
 * drag or release logic. Each change is written into scaleSrc and then the Changed event is
 * raised. Layout comes from the registry on load, or from DefaultView if that fails, and is saved
 * when the form closes.
 */
namespace MoveGraphLibrary
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.ComponentModel;
    using System.Drawing;

    public partial class Form_Tuning_ScaleLinearHor_Uni : Form
    {
        #region Constants
        /// <summary>
        /// Appended to the path from Auxi_DLL_Internal.PathDefinedByExecutable to form the registry
        /// subkey for this form; the designer also uses it as the form's Name.
        /// </summary>
        private const string strAddRegKey = "Form_Tuning_ScaleLinearHor"; // additional key
        // секции в системном реестре
        private const string nameMain = "Main";
        #endregion


        #region Fields for Attributes
        // r/o
        private int m_version = 816;
        /// <summary>
        /// Screen point given to the constructor; OnLoad uses it to place the form, so it has no
        /// effect before the form loads.
        /// </summary>
        private Point ptMouseInit;
        /// <summary>
        /// The scale being tuned. Every handler writes its change straight into this object and
        /// then calls UpdateSourceForm.
        /// </summary>
        private Scale_Linear_Uni scaleSrc;
        /// <summary>
        /// Backing delegate for Changed; UpdateSourceForm invokes it only when at least one handler
        /// is attached.
        /// </summary>
        private EventHandler au;
        #endregion


        #region Properties and events
        /// <summary>
        /// Raised after every change written into the scale, with this form as sender and an empty
        /// EventArgs, so the owner can redraw the scale.
        /// </summary>
        public event EventHandler Changed
        {
            add { au += value; }
            remove { au -= value; }
        }
        #endregion


        #region Fields for Visualization
        /// <summary>
        /// Holds every object that can be caught by the mouse. RenewMover clears and refills it,
        /// and it must be refilled whenever an element object is replaced, because the Mover keeps
        /// the old instances.
        /// </summary>
        private Mover mover;
        /// <summary>
        /// Set on each mouse down. OnMouseUp measures the drag distance from it, and
        /// OnContextMenuChanged shows menus at this point after converting it to screen
        /// coordinates.
        /// </summary>
        private Point ptMouse_Down;
        /// <summary>
        /// Set on each mouse up; the Modify menu commands open their tuning dialogs at this point
        /// converted to screen coordinates.
        /// </summary>
        private Point ptMouse_Up;

        /// <summary>
        /// Base font for checkboxes, text boxes, buttons, numerics and info. TitleFonts derives the
        /// two title fonts from it, and SaveIntoRegistry stores its name, size and style.
        /// </summary>
        private Font fntSelected;
        private Font fntTitle_Inner; // Inner titles: bold
        private Font fntTitle_Outside; // Outside titles bold, italic

        /// <summary>
        /// The *Pressed fields remember the object caught at the last mouse down or up, because
        /// menu commands run later and need to know which element to act on; nothing resets them to
        /// null.
        /// </summary>
        private Group_Uni groupPressed_Uni;
        private Group_UniAdv groupPressed_Adv;
        private CheckBox_Uni checkboxPressed;
        private Button_Uni btnPressed;
        private Button_Text_Uni btnTextPressed;
        private NumericUpDown_Uni numericPressed;
        private Control ctrlPressed;
        private Control_Solitary_Uni scPressed;
        private Comment_toRectangle_Uni cmntPressed;

        /// <summary>
        /// Title colour given to the two outer groups in the default view.
        /// </summary>
        private Color clrTitleDefault = SystemColors.Highlight;
        /// <summary>
        /// Side of the square drawing buttons and height of the text buttons in the default layout,
        /// in pixels.
        /// </summary>
        private int nBtnSize = 30; // Standard button dimension
        /// <summary>
        /// Brush and the two pens are used only by DrawFlipTicks_Ver_onBtn: the brush fills the
        /// arrowheads, the 2-pixel pen draws the shafts and the 1-pixel pen draws the small ticks.
        /// </summary>
        private SolidBrush brushOnBtns = new SolidBrush(SystemColors.MenuHighlight); // Кисть на кнопках для изображения стрелок и линий
        private Pen penOnBtns_2 = new Pen(SystemColors.MenuHighlight, 2f);
        private Pen penOnBtns_1 = new Pen(SystemColors.MenuHighlight);

        #region Group Values
        /// <summary>
        /// Outer group holding groupLeft, groupRight, groupInner and the four buttons; its
        /// delegates reach those children through these fields, so replacing a child field is
        /// picked up without rebuilding the outer group.
        /// </summary>
        private Group_UniAdv groupValues;
        private Button_Drawing_Uni btnClr_Values;
        private Button_Drawing_Uni btnFont_Values;
        private Button_Text_Uni btnFormat;
        private Button_Text_Uni btnSetValues;

        #region Inner frames
        /// <summary>
        /// Frames around the left end value, the right end value and the inner step value; each
        /// pairs a "Show" checkbox with a wrapper around one of the designer's TextBoxes.
        /// </summary>
        private Group_UniAdv groupLeft;
        private CheckBox_Uni checkboxShow_Left;
        private Control_Solitary_Uni scValue_Left;

        private Group_UniAdv groupRight;
        private CheckBox_Uni checkboxShow_Right;
        private Control_Solitary_Uni scValue_Right;

        private Group_UniAdv groupInner;
        private CheckBox_Uni checkboxShow_Inner;
        /// <summary>
        /// Wraps textStep together with its "Step" label; it is the only Control_FreeComment_Uni on
        /// the form.
        /// </summary>
        private Control_FreeComment_Uni ccStep; // for text inside a frame
        #endregion
        #endregion

        #region Group Lines
        private Group_Uni groupLines;
        /// <summary>
        /// Drawing buttons of the Lines group: one opens a colour dialog for the scale lines, the
        /// other flips the ticks.
        /// </summary>
        private Button_Drawing_Uni btnClr_Lines, btnFlipTicks_Ver;
        /// <summary>
        /// Sliders for tick length, subtick length and the number of subintervals; the subtick
        /// maximum is kept below the tick value by SubticksRegulationByTicks.
        /// </summary>
        private NumericUpDown_Uni numLength_Ticks, numLength_Subticks, numSubIntervals;
        #endregion

        #region Group Sample
        /// <summary>
        /// Draggable and rotatable SAMPLE text; its angle, distance and basis relative to the
        /// anchor are copied into the scale while it is dragged.
        /// </summary>
        private TextPositioning positioningSample;
        /// <summary>
        /// Font of the SAMPLE text only; it is not changed by the form font command and is not
        /// saved with the Main entry.
        /// </summary>
        private Font m_fntSample;
        #endregion

        /// <summary>
        /// Designer sizes of the three TextBoxes, taken in the constructor, so every default view
        /// gives the boxes the same starting size whatever was done to them later.
        /// </summary>
        private Size sizeValueLT_default;
        private Size sizeStep_default;
        private Size sizeValueRB_default;

        /// <summary>
        /// Passed to the TextPositioning constructor together with the scale's LineDirection when
        /// the SAMPLE is built.
        /// </summary>
        private float halfline = 50f;

        #region Logo
        /// <summary>
        /// Built in OnLoad, not movable and not resizable, kept at the bottom-left corner; clicking
        /// it opens the library's about form.
        /// </summary>
        private Button_Drawing_Uni btnLogo;
        /// <summary>
        /// Side of the logo square; with a 476-pixel client height the logo's top is 476 - 21 =
        /// 455.
        /// </summary>
        private float fLogoSide = 20;
        #endregion

        #region Info
        /// <summary>
        /// Resizable panel showing txtInfo; it is restored from or saved to the registry like the
        /// other elements.
        /// </summary>
        private Info_Resizable info;
        private String txtInfo =
            "The view can be changed by moving elements and frames.\nNot needed elements disappear beyond the frame," +
             " but\nordinary controls of the Values group are always visible." +
             "\nMovement and rotation of the SAMPLE causes\nthe identical move of all values along the scale." +
             "\nLining (and rotation center) is marked in red;" +
             "\nclick any violet spot to change this center." +
             "\nMenu can be called everywhere except nonresizable buttons.";
        #endregion

        #endregion


        #region Events
        /// <summary>
        /// False until OnLoad has built every element. ClientSizeChanged fires while DefaultView or
        /// RestoreFromRegistry set ClientSize, before btnLogo exists, so handlers check this flag
        /// first.
        /// </summary>
        private bool bAfterInit = false; // для визуализации

        /// <summary>
        /// Only stores the scale and screen point, keeps the default TextBox sizes and prepares
        /// fonts; the graphical elements are created later in OnLoad.
        /// </summary>
        public Form_Tuning_ScaleLinearHor_Uni(Scale_Linear_Uni scale_src, Point ptScreen)
        {
            // Must run first: textLT, textRB and textStep, whose sizes are read below, are created
            // here.
            this.InitializeComponent();

            // Created before any element, because every element constructor and FromRegistry call
            // receives this Mover.
            this.mover = new Mover(this);

            this.scaleSrc = scale_src;
            this.ptMouseInit = ptScreen;

            this.sizeValueLT_default = this.textLT.Size;
            this.sizeStep_default = this.textStep.Size;
            this.sizeValueRB_default = this.textRB.Size;

            // TitleFonts reads fntSelected, so it must be set before that call.
            fntSelected = Font;
            TitleFonts();
            m_fntSample = new System.Drawing.Font("Courier", 12f);
        }

        #region Loading / Closing
        /// <summary>
        /// Set only at the very end of RestoreFromRegistry, after every element has been read
        /// without a null.
        /// </summary>
        private bool bRestored = false;
        /// <summary>
        /// Builds the layout, places the form, registers it with the scale and loads the scale's
        /// values into the controls; bAfterInit is set last so earlier size changes don't touch the
        /// missing logo.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // Any failure inside the restore leaves bRestored false, and DefaultView then rebuilds
            // every element, replacing whatever was partly read from the registry.
            RestoreFromRegistry();
            if (!bRestored)
            {
                DefaultView();
            }

            // The logo is not saved, so it is created on every load at (1, ClientSize.Height - 21)
            // for the 20-pixel side.
            btnLogo = new Button_Drawing_Uni(this, mover, new RectangleF(1, this.ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide),
                             new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;

            // Registers this form with the scale; OnFormClosing sets the property back to null.
            this.scaleSrc.HorParamsForm = this;
            // Passes three quarters of the primary monitor's width and height; on a 1920 x 1080
            // monitor these are 1440 and 810.
            this.Location = Auxi_Common.FormPosition(this, this.ptMouseInit,
                SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
            // Runs while bAfterInit is still false, so RenewMover skips its Invalidate here.
            RenewMover();
            // Copies the scale's current values into the controls, which were built with default
            // values.
            UpdateViewByScale();
            bAfterInit = true;
        }

        /// <summary>
        /// Closes any open element tuning dialogs, detaches the form from the scale, then saves the
        /// layout while all elements still exist.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            this.CloseTuningForms();
            this.scaleSrc.HorParamsForm = null;
            SaveIntoRegistry();
        }
        #endregion

        #region Painting

        /// <summary>
        /// Keeps the logo at the bottom-left after a resize: for a new client height of 500 its top
        /// becomes 500 - 21 = 479.
        /// </summary>
        private void OnClientSizeChanged(Object sender, EventArgs e)
        {
            if (bAfterInit)
            {
                btnLogo.Location = new PointF(1, this.ClientSize.Height - (fLogoSide + 1));
                this.Invalidate();
            }
        }
        // Инициализация шрифтов титулов
        private void TitleFonts()
        {
            // Inner titles: bold
            fntTitle_Inner = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.10f, FontStyle.Bold);
            // Outside titles bold, italic
            fntTitle_Outside = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.15f, FontStyle.Bold | FontStyle.Italic);

        }

        // Обновление отображения значений согласно данным из привязанной шкалы
        private void UpdateViewByScale()
        {
            // Fills the text boxes and sliders, then sets the checkboxes. EnableStatus_AllElements
            // reads those checkboxes, so it has to come after them.
            ShowPhysParams();
            FillGroupLines();
            // группы
            checkboxShow_Left.Checked = this.scaleSrc.ShowNumberLT;
            checkboxShow_Inner.Checked = this.scaleSrc.ShowNumbersInner;
            checkboxShow_Right.Checked = this.scaleSrc.ShowNumberRB;
            EnableStatus_AllElements();

            // This call can only disable the text boxes for immutable ends; nothing on this path
            // enables them again.
            ViewByImmutableParams(); // режимы неизменности значений концов значений
            // Moves and rotates the SAMPLE to the scale's current text basis, angle and distance.
            this.positioningSample.UpdateView(scaleSrc.AngleToTextBasis, scaleSrc.DistanceToTextBasis, scaleSrc.TextBasis, scaleSrc.TextAngle);
        }

        #region DefaultView
        /// <summary>
        /// Rebuilds every element from scratch. Groups are placed one after another, each relative
        /// to an earlier one, so the order of these calls cannot change.
        /// </summary>
        private void DefaultView()
        {
            // Guards the case where fntSelected was left null, for example by a registry read that
            // produced no font.
            if (fntSelected == null)
            {
                fntSelected = this.Font;
            }

            // Spacing values taken from the form and the selected font.
            Spaces spaces = new Spaces(this, fntSelected);
            float fSideSpace = spaces.FormSideSpace; // отступ группы от края формы

            // groupValues is first built at (side, 30) and then moved down so its title, which
            // rises above the frame by TitleProminence, stays below the top space.
            DefaultView_groupValues(new PointF(fSideSpace, 30));
            groupValues.Location = new PointF(fSideSpace, spaces.FormTopSpace + groupValues.TitleProminence);
            // The Lines group is placed to the right of Values with their tops aligned.
            DefaultView_groupLines(new PointF(groupValues.Right + spaces.Hor_betweenFrames, groupValues.Top));
            // The info panel goes under the Values group at x = 40.
            info = new Info_Resizable(this, mover, new PointF(40, groupValues.Bottom + spaces.Ver_betweenFrames), this.txtInfo,
                        fntSelected, this.ForeColor, Color.LightYellow);

            // The SAMPLE anchor is horizontally centred under groupLines and vertically halfway
            // between the bottoms of groupLines and groupValues; with bottoms 200 and 300 it sits
            // at y = 250.
            PointF ptLocationSample = new PointF((groupLines.Left + groupLines.Right) / 2, (groupLines.Bottom + groupValues.Bottom) / 2);
            positioningSample = new TextPositioning(this, mover, ptLocationSample, scaleSrc.LineDirection, halfline, Color.Black,
                scaleSrc.AngleToTextBasis, scaleSrc.DistanceToTextBasis, scaleSrc.TextBasis, "SAMPLE", m_fntSample, scaleSrc.TextAngle,
                this.ForeColor);

            // The client area is sized to fit: width is the greater of groupLines' right and the
            // SAMPLE's right plus the side space, height is the info bottom plus the bottom space;
            // with rights 600 and 580 and a side space of 10 the width is 610.
            ClientSize = Size.Round(new SizeF(Math.Max(groupLines.Right, positioningSample.RectAround.Right) + spaces.FormSideSpace, info.Bottom + spaces.FormBtmSpace));
        }

        /// <summary>
        /// Builds the three inner frames and four buttons first, because the outer frame's
        /// rectangle is computed from their areas.
        /// </summary>
        private void DefaultView_groupValues(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, fntSelected);
            // Inner elements are indented 20 pixels from the given left edge.
            float fLeft = ptLT.X + 20; // горизонтальный отступ контроля в группе
            // Inside top
            DefaultView_groupLeft(new PointF(fLeft, ptLT.Y + 20));
            // The Right frame starts 40 pixels to the right of the Left frame, with their tops
            // aligned.
            DefaultView_groupRight(new PointF(groupLeft.Right + 40, groupLeft.Top));
            // The Inner frame goes under the Left frame, leaving room for its own title above the
            // frame.
            DefaultView_groupInner(new PointF(fLeft, groupLeft.Bottom + spaces.Ver_betweenFrames + groupLeft.TitleProminence));
            // On right side
            float fTop = groupInner.RectAround.Top;
            // Colour and font buttons sit to the right of the Inner frame, level with its top; the
            // Format button is placed under the colour button.
            btnClr_Values = new Button_Drawing_Uni(this, mover, new RectangleF(groupInner.Right + 20, fTop, nBtnSize, nBtnSize),
                        new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Values.Resizing = Resizing.None;
            btnFont_Values = new Button_Drawing_Uni(this, mover, new RectangleF(btnClr_Values.Right + spaces.HorMin, fTop, nBtnSize, nBtnSize),
                        new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
            btnFont_Values.Resizing = Resizing.None;
            // Bottom
            btnFormat = new Button_Text_Uni(this, mover, new RectangleF(btnClr_Values.Left, btnClr_Values.Bottom + spaces.VerMin, 100, nBtnSize), "Format", fntSelected);
            // Set values is first placed under the Inner frame and centred horizontally once the
            // group area is known.
            btnSetValues = new Button_Text_Uni(this, mover, new RectangleF(groupInner.Left, groupInner.Bottom + spaces.Ver_betweenFrames, 110, nBtnSize),
                        "Set values", fntSelected);
            // The area around all children is grown by 12 pixels on every side, so a 300 x 150
            // union becomes 324 x 174.
            RectangleF rcArea = ElemsArea_groupValues();
            rcArea.Inflate(12, 12);
            // Centres the button in the area: with an area from x = 10 to x = 334 and a width of
            // 110 the button's left is (10 + 334 - 110) / 2 = 117.
            btnSetValues.Location = new PointF((rcArea.Left + rcArea.Right - btnSetValues.Width) / 2, btnSetValues.Top);

            // Six callbacks connect the group to this form: children bounds, the area that must
            // stay in view, drawing, synchronous moving, reaction to frame changes and
            // registration in the Mover.
            groupValues = new Group_UniAdv(this, mover, rcArea, "Values",
                    new Delegate_Bounds(ElemsArea_groupValues), new Delegate_Bounds(AreaInView_groupValues),
                    new Delegate_Draw(DrawElems_groupValues), new Delegate_Move(SynchroMove_groupValues),
                    new Delegate_Rect(FrameChanged_groupValues), new Delegate_IntoMover(IntoMover_groupValues));
            groupValues.TitleFont = fntTitle_Outside;
            groupValues.TitleColor = clrTitleDefault;
            groupValues.TitleAlignmentCoef = 0.5; // horizontal center
            // Every direct child receives the group's ID as ParentID; the elements of the inner
            // frames keep their own frame's ID instead.
            groupLeft.ParentID = groupRight.ParentID = groupInner.ParentID =
                btnFormat.ParentID = btnClr_Values.ParentID = btnFont_Values.ParentID = btnSetValues.ParentID =
                    groupValues.ID;
            // Location is set last, after the children have been limited by the frame.
            groupValues.ElementsLimitByFrame();
            groupValues.Location = ptLT;
        }

        /// <summary>
        /// Builds the Lines group: two drawing buttons in a row, then three sliders stacked under
        /// them.
        /// </summary>
        private void DefaultView_groupLines(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, fntSelected);
            float fLeft = ptLT.X + 20;
            float fTop = ptLT.Y + 20;
            btnClr_Lines = new Button_Drawing_Uni(this, mover, new RectangleF(fLeft, fTop, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Lines.Resizing = Resizing.None;
            // The flip button sits to the right of the colour button and is painted by
            // DrawFlipTicks_Ver_onBtn.
            btnFlipTicks_Ver = new Button_Drawing_Uni(this, mover, new RectangleF(btnClr_Lines.Right + spaces.Hor_betweenFrames, btnClr_Lines.Top, nBtnSize, nBtnSize),
                        new Delegate_DrawInRect(DrawFlipTicks_Ver_onBtn));
            btnFlipTicks_Ver.Resizing = Resizing.None;

            // Width and height shared by the three sliders.
            float fWidth = 50;
            float fHeight = 20;
            // Ticks
            numLength_Ticks = new NumericUpDown_Uni(this, mover, new RectangleF(fLeft, btnClr_Lines.Bottom + spaces.Ver_betweenFrames,
                        fWidth, fHeight), fntSelected,
                        Scale_Linear_Uni.MinimumTicksLength, Scale_Linear_Uni.MaximumTicksLength, 10, 1);
            // The tick slider spans the scale's MinimumTicksLength to MaximumTicksLength, with 10
            // and 1 as its last two constructor arguments; its label cannot be rotated.
            numLength_Ticks.SetComment("Length (ticks)", fntSelected);
            numLength_Ticks.SliderColor = Color.LightCyan;
            numLength_Ticks.Comment.Rotatable = false;
            // Подштрихи
            numLength_Subticks = new NumericUpDown_Uni(this, mover, new RectangleF(fLeft, numLength_Ticks.Bottom + spaces.VerMin,
                        fWidth, fHeight), fntSelected,
                        Scale_Linear_Uni.MinimumSubTicksLength, numLength_Ticks.MaximumValue - Scale_Linear_Uni.MinimumDifferenceTicksSubticks,
                        numLength_Ticks.Value / 2, 1);
            // The subtick maximum is first the tick maximum minus MinimumDifferenceTicksSubticks
            // and starts at half the tick value; the call below then narrows it to the current
            // tick value.
            numLength_Subticks.SetComment("Length (subticks)", fntSelected);
            numLength_Subticks.SliderColor = Color.LightPink;
            numLength_Subticks.Comment.Rotatable = false;
            // The subtick slider must exist before this call, since it changes that slider's value
            // and maximum.
            SubticksRegulationByTicks();
            // Number of subtick intervals
            numSubIntervals = new NumericUpDown_Uni(this, mover, new RectangleF(fLeft, numLength_Subticks.Bottom + spaces.VerMin,
                        fWidth, fHeight), fntSelected,
                        Scale_Linear_Uni.MinimumSubIntervals, Scale_Linear_Uni.MaximumSubIntervals, 2, 1);
            // Subintervals range from the scale's MinimumSubIntervals to MaximumSubIntervals, with
            // 2 and 1 as the last two constructor arguments.
            numSubIntervals.SetComment("Subintervals", fntSelected);
            numSubIntervals.SliderColor = Color.LightBlue;
            numSubIntervals.Comment.Rotatable = false;

            RectangleF rcArea = ElemsArea_groupLines();
            // The Lines area grows by 14 pixels horizontally and 12 vertically, so a 200 x 150
            // union becomes 228 x 174.
            rcArea.Inflate(14, 12); // Горизонтальный +; на это расширение реагирует метод ElementsLimitByFrame

            // Lines is a Group_Uni, so unlike the Values frames it gets no area-in-view callback.
            groupLines = new Group_Uni(this, mover, rcArea, "Lines", new Delegate_Bounds(ElemsArea_groupLines),
                        new Delegate_Draw(DrawElems_groupLines), new Delegate_Move(SynchroMove_groupLines),
                        new Delegate_Rect(FrameChanged_groupLines), new Delegate_IntoMover(IntoMover_groupLines));
            groupLines.TitleFont = fntTitle_Outside;
            groupLines.TitleColor = clrTitleDefault;
            // All five controls of the Lines group get the group's ID as ParentID.
            numLength_Ticks.ParentID = numLength_Subticks.ParentID = numSubIntervals.ParentID = btnClr_Lines.ParentID = btnFlipTicks_Ver.ParentID = groupLines.ID;
            groupLines.ElementsLimitByFrame();
            groupLines.Location = ptLT;
        }

        /// <summary>
        /// The checkbox sits 10 pixels in from the frame corner; the text box goes under it, its
        /// left at the right edge of the checkbox's main element, with the designer size.
        /// </summary>
        private void DefaultView_groupLeft(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, fntSelected);
            checkboxShow_Left = new CheckBox_Uni(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "Show", fntSelected);
            textLT.Font = fntSelected;
            textLT.Bounds = new Rectangle(Point.Round(new PointF(checkboxShow_Left.MainElementArea.Right,
                        checkboxShow_Left.Bottom + spaces.VerMin)), sizeValueLT_default);
            // Wraps the real textLT so the Mover can move and limit it like a drawn element.
            scValue_Left = new Control_Solitary_Uni(this, mover, textLT);

            RectangleF rcArea = ElemsArea_groupLeft();
            rcArea.Inflate(12, 12);
            groupLeft = new Group_UniAdv(this, mover, rcArea, "Left",
                    new Delegate_Bounds(ElemsArea_groupLeft), new Delegate_Bounds(AreaInView_groupLeft),
                    new Delegate_Draw(DrawElems_groupLeft), new Delegate_Move(SynchroMove_groupLeft),
                    new Delegate_Rect(FrameChanged_groupLeft), new Delegate_IntoMover(IntoMover_groupLeft));
            // Inner frames use the bold title font made by TitleFonts and the system highlight
            // colour.
            groupLeft.TitleFont = fntTitle_Inner;
            groupLeft.TitleColor = Color.FromKnownColor(KnownColor.Highlight);
            checkboxShow_Left.ParentID = scValue_Left.ParentID = groupLeft.ID;
            groupLeft.ElementsLimitByFrame();
            groupLeft.Location = ptLT;
        }

        /// <summary>
        /// Same layout as the Left frame, built around textRB.
        /// </summary>
        private void DefaultView_groupRight(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, fntSelected);
            checkboxShow_Right = new CheckBox_Uni(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "Show", fntSelected);
            this.textRB.Font = fntSelected;
            this.textRB.Bounds = new Rectangle(Point.Round(new PointF(checkboxShow_Right.MainElementArea.Right,
                            checkboxShow_Right.Bottom + spaces.VerMin)), sizeValueRB_default);
            scValue_Right = new Control_Solitary_Uni(this, mover, textRB);

            RectangleF rcArea = ElemsArea_groupRight();
            rcArea.Inflate(12, 12);
            groupRight = new Group_UniAdv(this, mover, rcArea, "Right",
                    new Delegate_Bounds(ElemsArea_groupRight), new Delegate_Bounds(AreaInView_groupRight),
                    new Delegate_Draw(DrawElems_groupRight), new Delegate_Move(SynchroMove_groupRight),
                    new Delegate_Rect(FrameChanged_groupRight), new Delegate_IntoMover(IntoMover_groupRight));
            groupRight.TitleFont = fntTitle_Inner;
            groupRight.TitleColor = Color.FromKnownColor(KnownColor.Highlight);
            // Title aligned to the right edge of the frame.
            groupRight.TitleAlignmentCoef = 1; // по правой границе
            checkboxShow_Right.ParentID = scValue_Right.ParentID = groupRight.ID;
            groupRight.ElementsLimitByFrame();
            groupRight.Location = ptLT;
        }

        /// <summary>
        /// Same layout as the Left frame, but textStep is wrapped together with a "Step" label.
        /// </summary>
        private void DefaultView_groupInner(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, fntSelected);
            checkboxShow_Inner = new CheckBox_Uni(this, mover, new PointF(ptLT.X + 10, ptLT.Y + 10), "Show", fntSelected);
            this.textStep.Font = fntSelected;
            this.textStep.Bounds = new Rectangle(Point.Round(new PointF(checkboxShow_Inner.MainElementArea.Right,
                            checkboxShow_Inner.Bottom + spaces.VerMin)), sizeStep_default);
            // The label "Step" sits on the east side of textStep, centred on that side, with 4
            // passed as the gap argument.
            ccStep = new Control_FreeComment_Uni(this, mover, textStep, Side.E, SideAlignment.Center, 4, "Step", fntSelected);

            RectangleF rcArea = ElemsArea_groupInner();
            rcArea.Inflate(12, 12);
            groupInner = new Group_UniAdv(this, mover, rcArea, "Inner",
                    new Delegate_Bounds(ElemsArea_groupInner), new Delegate_Bounds(AreaInView_groupInner),
                    new Delegate_Draw(DrawElems_groupInner), new Delegate_Move(SynchroMove_groupInner),
                    new Delegate_Rect(FrameChanged_groupInner), new Delegate_IntoMover(IntoMover_groupInner));
            groupInner.TitleFont = fntTitle_Inner;
            groupInner.TitleColor = Color.FromKnownColor(KnownColor.Highlight);
            groupInner.TitleAlignmentCoef = 0.5; // по горизонтальному центру
            checkboxShow_Inner.ParentID = ccStep.ParentID = groupInner.ID;
            groupInner.ElementsLimitByFrame();
            groupInner.Location = ptLT;
        }

        // Проекция минимального прямоугольника, включающего все элементы группы
        private RectangleF ElemsArea_groupValues()
        {
            // Union of the RectAround of the three inner frames and the four buttons; the group
            // takes it as the smallest rectangle its frame has to cover.
            RectangleF rc = RectangleF.Union(
                                    RectangleF.Union(
                                     RectangleF.Union(
                                      RectangleF.Union(
                                       RectangleF.Union(
                                        RectangleF.Union(groupLeft.RectAround, groupInner.RectAround), groupRight.RectAround), btnSetValues.RectAround), btnFormat.RectAround), btnClr_Values.RectAround), btnFont_Values.RectAround);

            return rc;
        }

        // Площадь, занимая которой элементы группы заведомо полностью будут видимы
        // (так как площадь каркаса не должна быть меньше этой)
        private RectangleF AreaInView_groupValues()
        {
            // Only the bounds of the three real TextBoxes go into this area, so painted checkboxes
            // and buttons may be hidden beyond the frame while the TextBoxes stay inside it.
            return RectangleF.Union(
        RectangleF.Union(scValue_Left.Control.Bounds, scValue_Right.Control.Bounds), ccStep.Control.Bounds);
        }

        /// <summary>
        /// Children are drawn one after another on the same Graphics; the TextBoxes are real
        /// controls and draw themselves.
        /// </summary>
        private void DrawElems_groupValues(Graphics grfx)
        { // Graphics
            groupLeft.Draw(grfx);
            groupInner.Draw(grfx);
            groupRight.Draw(grfx);
            btnSetValues.Draw(grfx);
            btnFormat.Draw(grfx);
            btnClr_Values.Draw(grfx);
            btnFont_Values.Draw(grfx);
        }

        /// <summary>
        /// Moves every direct child by the same offset; each inner frame then moves its own
        /// checkbox and text box through its own SynchroMove delegate.
        /// </summary>
        private void SynchroMove_groupValues(int dx, int dy)
        {
            btnClr_Values.Move(dx, dy);
            btnFont_Values.Move(dx, dy);
            btnSetValues.Move(dx, dy);
            btnFormat.Move(dx, dy);
            groupLeft.Move(dx, dy);
            groupInner.Move(dx, dy);
            groupRight.Move(dx, dy);
        }

        /// <summary>
        /// Direct children are limited by the new frame. Elements of an inner frame are limited by
        /// that frame when it lies wholly inside, otherwise by the overlap: an inner frame from x =
        /// 20 to 120 in an outer frame from 0 to 100 limits them to 20..100.
        /// </summary>
        private void FrameChanged_groupValues(RectangleF rc)
        {
            groupLeft.AreaOfLimit = groupInner.AreaOfLimit = groupRight.AreaOfLimit = btnSetValues.AreaOfLimit = btnFormat.AreaOfLimit = btnClr_Values.AreaOfLimit = btnFont_Values.AreaOfLimit = rc;
            if (rc.Contains(groupLeft.FrameArea))
            { // контролы целиком в Rectangle
                checkboxShow_Left.AreaOfLimit = scValue_Left.AreaOfLimit = groupLeft.FrameArea;
            }
            else
            { // только функциональная часть в Rectangle
                RectangleF rc2 = RectangleF.Intersect(rc, groupLeft.FrameArea);
                checkboxShow_Left.AreaOfLimit = scValue_Left.AreaOfLimit = rc2;
            }

            if (rc.Contains(groupRight.FrameArea))
            { // контролы целиком в Rectangle
                checkboxShow_Right.AreaOfLimit = scValue_Right.AreaOfLimit = groupRight.FrameArea;
            }
            else
            { // только функциональная часть в Rectangle
                RectangleF rc2 = RectangleF.Intersect(rc, groupRight.FrameArea);
                checkboxShow_Right.AreaOfLimit = scValue_Right.AreaOfLimit = rc2;
            }

            if (rc.Contains(groupInner.FrameArea))
            { // контролы целиком в Rectangle
                checkboxShow_Inner.AreaOfLimit = ccStep.AreaOfLimit = groupInner.FrameArea;
            }
            else
            { // только функциональная часть в Rectangle
                RectangleF rc2 = RectangleF.Intersect(rc, groupInner.FrameArea);
                checkboxShow_Inner.AreaOfLimit = ccStep.AreaOfLimit = rc2;
            }
        }

        /// <summary>
        /// The group is inserted at iPos before its children, and each child frame then inserts
        /// itself and its own elements at the same position.
        /// </summary>
        private void IntoMover_groupValues(Mover mv, int iPos) // непереопределяемый
        {
            mv.Insert(iPos, groupValues); // вернуть this - значение Insert
            groupLeft.IntoMover(mv, iPos);
            groupInner.IntoMover(mv, iPos);
            groupRight.IntoMover(mv, iPos);
            btnSetValues.IntoMover(mv, iPos);
            btnFormat.IntoMover(mv, iPos);
            btnClr_Values.IntoMover(mv, iPos);
            btnFont_Values.IntoMover(mv, iPos);
        }
        //
        // groupLeft
        //
        // Проекция минимального прямоугольника, включающего все элементы группы
        private RectangleF ElemsArea_groupLeft()
        {
            // The area of the Left frame's contents is the union of the checkbox and the text box
            // wrapper.
            return RectangleF.Union(checkboxShow_Left.RectAround, scValue_Left.RectAround);

        }

        // Площадь, занимая которой элементы группы заведомо полностью будут видимы
        // (так как площадь каркаса не должна быть меньше этой)
        private RectangleF AreaInView_groupLeft()
        {
            // Only the TextBox must stay visible; the checkbox may be pushed beyond the frame.
            return scValue_Left.Control.Bounds;
        }

        /// <summary>
        /// Only the checkbox is painted here; the TextBox is a child control of the form and paints
        /// itself.
        /// </summary>
        private void DrawElems_groupLeft(Graphics grfx)
        { // Graphics
            checkboxShow_Left.Draw(grfx);
        }

        /// <summary>
        /// The checkbox and the text box wrapper move together with the frame.
        /// </summary>
        private void SynchroMove_groupLeft(int dx, int dy)
        {
            checkboxShow_Left.Move(dx, dy);
            scValue_Left.Move(dx, dy);
        }

        /// <summary>
        /// Both elements of the Left frame are limited by the frame's new rectangle.
        /// </summary>
        private void FrameChanged_groupLeft(RectangleF rc)
        {
            checkboxShow_Left.AreaOfLimit = scValue_Left.AreaOfLimit = rc;
        }

        /// <summary>
        /// The frame is inserted first, then its checkbox and text box at the same position.
        /// </summary>
        private void IntoMover_groupLeft(Mover mv, int iPos) // непереопределяемый
        {
            mv.Insert(iPos, groupLeft); // to return this
            checkboxShow_Left.IntoMover(mv, iPos);
            scValue_Left.IntoMover(mv, iPos);
        }
        //
        // groupRight
        //
        // Проекция минимального прямоугольника, включающего все элементы группы
        private RectangleF ElemsArea_groupRight()
        {
            // The same pattern as the Left frame, with the right end value's elements.
            return RectangleF.Union(checkboxShow_Right.RectAround, scValue_Right.RectAround);

        }

        // Площадь, занимая которой элементы группы заведомо полностью будут видимы
        // (так как площадь каркаса не должна быть меньше этой)
        private RectangleF AreaInView_groupRight()
        {
            // Only the TextBox of the right end must stay visible.
            return scValue_Right.Control.Bounds;
        }

        /// <summary>
        /// Only the checkbox is painted; textRB paints itself.
        /// </summary>
        private void DrawElems_groupRight(Graphics grfx)
        { // Graphics
            checkboxShow_Right.Draw(grfx);
        }

        /// <summary>
        /// The checkbox and the text box wrapper move together with the frame.
        /// </summary>
        private void SynchroMove_groupRight(int dx, int dy)
        {
            checkboxShow_Right.Move(dx, dy);
            scValue_Right.Move(dx, dy);
        }

        /// <summary>
        /// Both elements of the Right frame are limited by the frame's new rectangle.
        /// </summary>
        private void FrameChanged_groupRight(RectangleF rc)
        {
            checkboxShow_Right.AreaOfLimit = scValue_Right.AreaOfLimit = rc;
        }

        /// <summary>
        /// The frame is inserted first, then its checkbox and text box.
        /// </summary>
        private void IntoMover_groupRight(Mover mv, int iPos) // непереопределяемый
        {
            mv.Insert(iPos, groupRight); // to return this
            checkboxShow_Right.IntoMover(mv, iPos);
            scValue_Right.IntoMover(mv, iPos);
        }
        //
        // groupInner
        //
        // Проекция минимального прямоугольника, включающего все элементы группы
        private RectangleF ElemsArea_groupInner()
        {
            // ccStep's RectAround covers the text box and its "Step" label, so the label widens
            // the Inner frame.
            return RectangleF.Union(checkboxShow_Inner.RectAround, ccStep.RectAround);
        }

        // Площадь, занимая которой элементы группы заведомо полностью будут видимы
        // (так как площадь каркаса не должна быть меньше этой)
        private RectangleF AreaInView_groupInner()
        {
            // Only textStep must stay in view; the "Step" label may be pushed out.
            return ccStep.Control.Bounds;
        }

        /// <summary>
        /// ccStep is drawn here for its label; the TextBox inside it paints itself.
        /// </summary>
        private void DrawElems_groupInner(Graphics grfx)
        { // Graphics
            checkboxShow_Inner.Draw(grfx);
            ccStep.Draw(grfx);
        }

        /// <summary>
        /// The checkbox and ccStep move together with the frame.
        /// </summary>
        private void SynchroMove_groupInner(int dx, int dy)
        {
            checkboxShow_Inner.Move(dx, dy);
            ccStep.Move(dx, dy);
        }

        /// <summary>
        /// Both elements of the Inner frame are limited by the frame's new rectangle.
        /// </summary>
        private void FrameChanged_groupInner(RectangleF rc)
        {
            checkboxShow_Inner.AreaOfLimit = ccStep.AreaOfLimit = rc;
        }

        /// <summary>
        /// The frame is inserted first, then its checkbox and ccStep.
        /// </summary>
        private void IntoMover_groupInner(Mover mv, int iPos) // непереопределяемый
        {
            mv.Insert(iPos, groupInner); // to return this
            checkboxShow_Inner.IntoMover(mv, iPos);
            ccStep.IntoMover(mv, iPos);
        }

        // Проекция минимального прямоугольника, включающего все элементы группы
        private RectangleF ElemsArea_groupLines()
        {
            // Union of both buttons and all three sliders, used as the Lines group's children
            // area.
            RectangleF rc =
                RectangleF.Union(
                    RectangleF.Union(
                     RectangleF.Union(
                      RectangleF.Union(btnClr_Lines.RectAround, btnFlipTicks_Ver.RectAround),
                        numLength_Ticks.RectAround), numLength_Subticks.RectAround), numSubIntervals.RectAround);
            return rc;
        }

        /// <summary>
        /// Sliders are drawn first, buttons after them.
        /// </summary>
        private void DrawElems_groupLines(Graphics grfx)
        {
            numLength_Ticks.Draw(grfx);
            numLength_Subticks.Draw(grfx);
            numSubIntervals.Draw(grfx);
            btnClr_Lines.Draw(grfx);
            btnFlipTicks_Ver.Draw(grfx);
        }

        /// <summary>
        /// All five controls of the Lines group move by the same offset.
        /// </summary>
        private void SynchroMove_groupLines(int dx, int dy)
        {
            numLength_Ticks.Move(dx, dy);
            numLength_Subticks.Move(dx, dy);
            numSubIntervals.Move(dx, dy);
            btnClr_Lines.Move(dx, dy);
            btnFlipTicks_Ver.Move(dx, dy);
        }

        /// <summary>
        /// All five controls of the Lines group share the frame's rectangle as their limit.
        /// </summary>
        private void FrameChanged_groupLines(RectangleF rc)
        {
            numLength_Ticks.AreaOfLimit = numLength_Subticks.AreaOfLimit = numSubIntervals.AreaOfLimit =
                        btnClr_Lines.AreaOfLimit = btnFlipTicks_Ver.AreaOfLimit = rc;
        }

        /// <summary>
        /// The group is inserted at iPos, then its five controls at the same position.
        /// </summary>
        private void IntoMover_groupLines(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupLines);
            numLength_Ticks.IntoMover(mv, iPos);
            numLength_Subticks.IntoMover(mv, iPos);
            numSubIntervals.IntoMover(mv, iPos);
            btnClr_Lines.IntoMover(mv, iPos);
            btnFlipTicks_Ver.IntoMover(mv, iPos);
        }

        //
        // функции для обратного вызова (callBack) процедуры исполняемой частью библиотеки
        //
        public void DrawFlipTicks_Ver_onBtn(Graphics grfx, RectangleF rc)
        {
            // Paints the flip button: a vertical two-headed arrow at three quarters of the width
            // and, to its left, a horizontal line with two short upward ticks. For a 30 x 30 rect
            // at the origin the arrow is at x = 22.5, its heads span y 3..8 and 22..26, the line
            // runs from x = 3 to 17.5 at y = 15, and the ticks rise to y = 10 at x ≈ 7.8 and x ≈
            // 12.7.
            float fDown = rc.Left + rc.Width * 3 / 4;
            float fUp = fDown - 4;
            float fUp2 = fDown + 4;
            float fDouble = rc.Top + 4;
            float fDouble2 = fDouble + 4;
            float fTripple = rc.Bottom - 4;
            float fTripple2 = fTripple - 4;


            // The top head points up: its tip is at (fDown, fDouble - 1) and its base is one pixel
            // wider on each side.
            PointF[] pts = new PointF[] {new PointF(fUp2 + 1, fDouble2), new PointF(fDown, fDouble - 1), new PointF(fUp - 1, fDouble2)};
            grfx.FillPolygon(brushOnBtns, pts);

            // The bottom head points down with its tip at (fDown, fTripple).
            pts = new PointF[] {new PointF(fUp, fTripple2), new PointF(fDown, fTripple),new PointF(fUp2, fTripple2)};
            grfx.FillPolygon(brushOnBtns, pts);

            // The shaft stops one pixel short of each tip so it doesn't cover them.
            grfx.DrawLine(this.penOnBtns_2, fDown, fDouble + 1, fDown, fTripple - 1);

            float a, b, x1, y1, x3, y3;
            // The horizontal line runs from 3 pixels inside the left edge to 5 pixels before the
            // arrow, and the two ticks divide it into thirds.
            a = rc.Left + 3;
            b = fDown - 5;
            y1 = (rc.Top + rc.Bottom) / 2;
            grfx.DrawLine(this.penOnBtns_2, a, y1, b, y1);
            y3 = y1 - 5;
            x1 = a + (b - a) / 3;
            grfx.DrawLine(this.penOnBtns_1, x1, y1, x1, y3);
            x3 = b - (b - a) / 3;
            grfx.DrawLine(this.penOnBtns_1, x3, y1, x3, y3);
        }

        /// <summary>
        /// Keeps subticks shorter than ticks by at least MinimumDifferenceTicksSubticks. The value
        /// is lowered before the maximum is set. With ticks at 12 and a difference of 2, the
        /// maximum becomes 10 and a subtick value of 11 drops to 10.
        /// </summary>
        private void SubticksRegulationByTicks()
        {
            int nMaxPermitted = numLength_Ticks.Value - Scale_Linear_Uni.MinimumDifferenceTicksSubticks;
            if (nMaxPermitted < numLength_Subticks.Value)
            {
                numLength_Subticks.Value = nMaxPermitted;
            }
            numLength_Subticks.MaximumValue = nMaxPermitted;
        }

        /// <summary>
        /// Empties the Mover and inserts every top-level element at position 0; each group then
        /// adds its own children. It must be called after any element object is replaced.
        /// </summary>
        private void RenewMover()
        {
            this.mover.Clear();
            this.info.IntoMover(mover, 0); // добавить в список объектов-хозяев данной формы
            this.btnLogo.IntoMover(mover, 0); // добавить в список объектов-хозяев данной формы
            this.positioningSample.IntoMover(mover, 0);
            this.groupLines.IntoMover(mover, 0);
            this.groupValues.IntoMover(mover, 0);
            // Before OnLoad finishes there is nothing to repaint yet, so Invalidate is skipped.
            if (bAfterInit)
            {
                this.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Elements are painted in a fixed order, info first and groupValues last, so later ones
        /// are drawn over earlier ones where they overlap.
        /// </summary>
        private void OnPaint(Object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            this.info.Draw(grfx);
            this.btnLogo.Draw(grfx);
            this.positioningSample.Draw(grfx);
            this.groupLines.Draw(grfx);
            this.groupValues.Draw(grfx);
        }
        #endregion
        #endregion

        #region Values / Colors / Formats

        // Проверка режимов неизменности
        // По окончании хотя бы один из режимов неизменности концов диапазона может быть активен
        private void ViewByImmutableParams()
        {
            // Режимы неизменности значений концов диапазона
            if ((scaleSrc.ImmutableParams & Immutable.ValueLT) != 0)
            {
                // ImmutableParams is a set of flags; each immutable end disables its text box, and
                // the step box is never disabled here.
                textLT.Enabled = false;
            }
            if ((scaleSrc.ImmutableParams & Immutable.ValueRB) != 0)
            {
                this.textRB.Enabled = false;
            }
        }

        /// <summary>
        /// Copies tick length, subtick length and subinterval count from the scale, then recomputes
        /// the subtick maximum from the tick value just loaded.
        /// </summary>
        private void FillGroupLines()
        {
            // Ticks
            this.numLength_Ticks.Value = this.scaleSrc.TicksLength;
            this.numLength_Subticks.Value = this.scaleSrc.SubTicksLength;
            this.numSubIntervals.Value = this.scaleSrc.SubIntervals;

            SubticksRegulationByTicks();
        }

        /// <summary>
        /// All three values are formatted with the scale's ValuesFormat, so changing that format
        /// changes how the text boxes show them.
        /// </summary>
        private void ShowPhysParams()
        {
            this.textLT.Text = this.scaleSrc.ValueLT.ToString(scaleSrc.ValuesFormat);
            this.textRB.Text = this.scaleSrc.ValueRB.ToString(scaleSrc.ValuesFormat);
            this.textStep.Text = this.scaleSrc.GridStep.ToString(scaleSrc.ValuesFormat);
        }
        /// <summary>
        /// The four Values buttons are enabled while at least one of the three Show checkboxes is
        /// checked and all four are disabled when none is.
        /// </summary>
        private void EnableStatus_AllElements()
        {
            if (checkboxShow_Left.Checked || checkboxShow_Inner.Checked || checkboxShow_Right.Checked)
            {
                btnFormat.Enabled = btnSetValues.Enabled = btnClr_Values.Enabled = btnFont_Values.Enabled = true;
            }
            else
            {
                btnFormat.Enabled = btnSetValues.Enabled = btnClr_Values.Enabled = btnFont_Values.Enabled = false;
            }
        }
        #endregion

        #region Mouse Interface

        /// <summary>
        /// Records the point, asks the Mover whether anything is caught and calls Press on the
        /// caught object with the node number. Group_UniAdv is tested before Group_Uni, so an
        /// object matching both always takes the first branch.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            this.ptMouse_Down = e.Location;
            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject go = mover.CaughtSource;
                int ret = mover.CaughtNode;

                if (go is Group_UniAdv)
                {
                    this.groupPressed_Adv = go as Group_UniAdv;
                    this.groupPressed_Adv.Press(e.Location, e.Button, ret);
                }
                else if (go is Group_Uni)
                {
                    this.groupPressed_Uni = go as Group_Uni;
                    this.groupPressed_Uni.Press(e.Location, e.Button, ret);
                }
                else if (go is Button_Uni)
                {
                    this.btnPressed = go as Button_Uni;
                    this.btnPressed.Press(e.Location, e.Button, ret);
                    // Only a button press repaints at once.
                    this.Invalidate();
                }
                else if (go is CheckBox_Uni)
                {
                    this.checkboxPressed = go as CheckBox_Uni;
                    this.checkboxPressed.Press(e.Location, e.Button, ret);
                }
                else if (go is NumericUpDown_Uni)
                {
                    this.numericPressed = go as NumericUpDown_Uni;
                    this.numericPressed.Press(e.Location, e.Button, ret);
                }
                else if (go is Comment_toRectangle_Uni)
                {
                    this.cmntPressed = go as Comment_toRectangle_Uni;
                    this.cmntPressed.Press(e.Location, e.Button, ret);
                }
                else if (go is Control_Solitary_Uni)
                {
                    this.scPressed = go as Control_Solitary_Uni;
                    this.scPressed.Press(e.Location, e.Button, ret);
                }
                else if (go is Control_FreeComment_Uni)
                {
                    // ccStep is the only object of this type, so it is pressed directly.
                    ccStep.Press(e.Location, e.Button, ret);
                }
                else if (go is TextPositioning)
                {
                    this.positioningSample.Press(e.Location, e.Button, ret);

                    // Nodes numbered below Node_Text are the text basis points; a left click on
                    // one sets that basis, sends the new position to the scale and notifies the
                    // owner.
                    if (ret < TextPositioning.Node_Text)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            this.positioningSample.TextBasis = (TextBasis)ret;
                            this.scaleSrc.TextPositioning(this.positioningSample.AngleAnchorToBasis, this.positioningSample.DistanceAnchorToBasis, this.positioningSample.TextBasis);
                            UpdateSourceForm();
                            this.Invalidate();
                        }
                    }
                }
                else if (go is Info_Resizable)
                {
                    info.Press(e.Location, e.Button, ret);
                }
            }
            // Cleared on every press, so assigning a menu in OnMouseUp is always a change and
            // raises ContextMenuStripChanged, even when the same menu is chosen twice in a row.
            this.ContextMenuStrip = null;
        }

        /// <summary>
        /// A release within 3 pixels of the press counts as a click: from (100, 100) to (102, 102)
        /// the distance is about 2.83, so it is a click; to (104, 100) it is a drag.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            this.ptMouse_Up = e.Location;
            double dbDisplacement = Auxi_Geometry.Distance(this.ptMouse_Down, this.ptMouse_Up);

            int iCaught, iCaughtMode;
            // Release reports true only when an object was caught at mouse down; otherwise a right
            // click on empty space opens the form menu.
            if (this.mover.Release(out iCaught, out iCaughtMode))
            { // Захват, затем отпускание - произошло одно из этого
                GraphicalObject go = mover.ReleasedSource;
                long nNumberUnique = go.ID;

                if (e.Button == MouseButtons.Left)
                {
                    #region ЕСЛИ ЗАХВАЧЕН ЭЛЕМЕНТ - КУРСОРНЫЕ КНОПКИ
                    // A button acts only when it is enabled and clicked on its body without
                    // dragging; the released object's ID chooses the action.
                    if (go is Button_Uni)
                    {
                        if (btnPressed.Enabled)
                        {
                            if (iCaughtMode == Button_Uni.Node_Body && dbDisplacement <= 3)
                            {
                                if (nNumberUnique == btnSetValues.ID)
                                {
                                    Trio_Correct();
                                }
                                else if (nNumberUnique == btnClr_Values.ID)
                                {
                                    ChangeNumbersColor();
                                }
                                else if (nNumberUnique == btnFont_Values.ID)
                                {
                                    ChangeNumbersFont();
                                }
                                else if (nNumberUnique == btnFormat.ID)
                                {
                                    SelectNumbersFormat();
                                }
                                else if (nNumberUnique == btnClr_Lines.ID)
                                {
                                    ChangeLinesColor();
                                }
                                else if (nNumberUnique == btnFlipTicks_Ver.ID)
                                {
                                    FlipTicks();
                                }
                                else if (nNumberUnique == btnLogo.ID)
                                {
                                    ShowAboutLibrary();
                                }
                            }
                            // The pressed state is always cleared and the Mover refilled, also
                            // after a drag, then handling stops.
                            btnPressed.Pressed = false;
                            RenewMover();
                        }
                        return;
                    }
                    // ЕСЛИ НАЖАТ ЭЛЕМЕНТ CheckBox
                    else if (go is CheckBox_Uni)
                    {
                        // A click toggles the checkbox and writes the new visibility into the
                        // scale; the Values buttons are then enabled or disabled to match.
                        if (checkboxPressed.Enabled && dbDisplacement <= 3)
                        {
                            bool _b = checkboxPressed.Checked = !checkboxPressed.Checked;
                           if (nNumberUnique == checkboxShow_Left.ID)
                            {
                                scaleSrc.ShowNumberLT = _b;
                            }
                            else if (nNumberUnique == checkboxShow_Inner.ID)
                            {
                                scaleSrc.ShowNumbersInner = _b;
                            }
                           else if (nNumberUnique == checkboxShow_Right.ID)
                            {
                                scaleSrc.ShowNumberRB = _b;
                            }
                            EnableStatus_AllElements();
                            UpdateSourceForm();
                            this.Invalidate();
                        }
                        return;
                    }
                    // ЕСЛИ НАЖАТ ЭЛЕМЕНТ Slider
                    else if (go is NumericUpDown_Uni)
                    {
                        // Values are taken only when the release was on the slider or on an arrow;
                        // a new tick length also narrows the subtick limit.
                        if (numericPressed.Enabled)
                        {
                            if (iCaughtMode == NumericUpDown_Uni.Node_Slider
                                || iCaughtMode == NumericUpDown_Uni.Node_ArrowUp || iCaughtMode == NumericUpDown_Uni.Node_ArrowDown)
                            {
                                numericPressed.Release();
                                if (nNumberUnique == numLength_Ticks.ID)
                                {
                                    scaleSrc.TicksLength = numLength_Ticks.Value;
                                    SubticksRegulationByTicks();
                                }
                                else if (nNumberUnique == numLength_Subticks.ID)
                                {
                                    scaleSrc.SubTicksLength = numLength_Subticks.Value;
                                }
                                else
                                     if (nNumberUnique == numSubIntervals.ID)
                                {
                                    scaleSrc.SubIntervals = numSubIntervals.Value;
                                }

                                UpdateSourceForm();
                                this.Invalidate();
                            }
                        }
                        return;
                    }
                    else if (go is TextPositioning)
                    {
                        // A left release of the SAMPLE only ends its drag; the position was
                        // already sent during the move.
                        this.positioningSample.Release();
                        return;
                    }
                    #endregion
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // A right release first ends any rotation of the SAMPLE; only a click then
                    // opens a menu chosen by the type of the released object.
                    if (go is TextPositioning)
                    {
                        this.positioningSample.Release();
                    }
                    if (dbDisplacement <= 3)
                    {
                        #region ЕСЛИ ЗАХВАЧЕН ЭЛЕМЕНТ УПРАВЛЕНИЯ - КУРСОРНЫЕ КНОПКИ
                        if (go is Button_Uni)
                        {
                            // Only the two text buttons have a menu; drawing buttons and the logo
                            // get none.
                            if (nNumberUnique == btnFormat.ID || nNumberUnique == btnSetValues.ID)
                            {
                                // Remembered so the Modify command knows which text button to
                                // tune.
                                this.btnTextPressed = go as Button_Text_Uni;
                                this.ContextMenuStrip = menuOnButton;
                                return;
                            }
                        }
                        else if (go is Group_UniAdv)
                        {
                            this.ContextMenuStrip = menuOnGroup_UniAdv;
                            return;
                        }
                        else if (go is Group_Uni)
                        {
                            this.ContextMenuStrip = menuOnGroup_Uni;
                            return;
                        }
                        else if (go is CheckBox_Uni)
                        {
                            this.ContextMenuStrip = menuOnCheckBox;
                            return;
                        }
                        else if (go is NumericUpDown_Uni)
                        {
                            this.ContextMenuStrip = menuOnNumeric;
                            return;
                        }
                        else if (go is Comment_toRectangle_Uni)
                        {
                            this.ContextMenuStrip = menuOnComment;
                            return;
                        }
                        else if (go is TextPositioning)
                        {
                            this.ContextMenuStrip = menuOnSample;
                            return;
                        }
                        else if (go is Info_Resizable)
                        {
                            this.ContextMenuStrip = menuOnInfo;
                            return;
                        }
                        #endregion
                    }
                }
            }
            else if (e.Button == MouseButtons.Right && dbDisplacement <= 3)
            {
                // Right click on empty space, with nothing caught, opens the form menu.
                this.ContextMenuStrip = menuOnEmpty;
            }
        }

        /// <summary>
        /// Notifies the owner that the scale changed; called after every change written into
        /// scaleSrc.
        /// </summary>
        private void UpdateSourceForm()
        {
            if (au != null)
            {
                au(this, new EventArgs());
            }
        }

        // Независимо от нажатых панелей
        // Необходимо учитывать, что элементы иногда должны удаляться и возвращаться за пределы окна
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Runs only while the Mover is dragging something. A left drag of the SAMPLE on the
            // text or a basis node (node up to Node_Text) copies its position into the scale; a
            // right drag copies its angle.
            if (mover.Move(e.Location))
            {
                GraphicalObject go = mover.CaughtSource;
                int ret = mover.CaughtNode;

                #region ЕСЛИ ЗАХВАЧЕН ЭЛЕМЕНТ-ТЕКСТ
                if (go is TextPositioning)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        if (ret <= TextPositioning.Node_Text)
                        {
                            this.scaleSrc.TextPositioning(this.positioningSample.AngleAnchorToBasis, this.positioningSample.DistanceAnchorToBasis, this.positioningSample.TextBasis);
                        }
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        this.scaleSrc.TextAngle = this.positioningSample.Angle;
                    }
                    this.UpdateSourceForm();
                }
                else
                {
                    #endregion
                    // Intersect
                    RectangleF rcLimit;
                    // Each inner frame's elements are limited by its overlap with the outer frame:
                    // a Left frame from x = 50 to 150 in an outer frame from 0 to 100 limits them
                    // to 50..100; with no overlap the whole outer frame is used.
                    if (RectangleF.Intersect(groupLeft.FrameArea, groupValues.FrameArea) != RectangleF.Empty)
                    {
                        rcLimit = RectangleF.Intersect(groupLeft.FrameArea, groupValues.FrameArea);
                        checkboxShow_Left.AreaOfLimit = scValue_Left.AreaOfLimit = rcLimit;
                    }
                    else
                    {
                        checkboxShow_Left.AreaOfLimit = scValue_Left.AreaOfLimit = groupValues.FrameArea;
                    }
                    if (RectangleF.Intersect(groupRight.FrameArea, groupValues.FrameArea) != RectangleF.Empty)
                    {
                        rcLimit = RectangleF.Intersect(groupRight.FrameArea, groupValues.FrameArea);
                        checkboxShow_Right.AreaOfLimit = scValue_Right.AreaOfLimit = rcLimit;
                    }
                    else
                    {
                        checkboxShow_Right.AreaOfLimit = scValue_Right.AreaOfLimit = groupValues.FrameArea;
                    }
                    if (RectangleF.Intersect(groupInner.FrameArea, groupValues.FrameArea) != RectangleF.Empty)
                    {
                        rcLimit = RectangleF.Intersect(groupInner.FrameArea, groupValues.FrameArea);
                        checkboxShow_Inner.AreaOfLimit = ccStep.AreaOfLimit = rcLimit;
                    }
                    else
                    {
                        checkboxShow_Inner.AreaOfLimit = ccStep.AreaOfLimit = groupValues.FrameArea;
                    }
                }
                // After any drag all groups recalculate and the form repaints.
                UpdateAllGroups();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Inner frames update before groupValues, so the outer group works with their updated
        /// state.
        /// </summary>
        private void UpdateAllGroups()
        {
            groupLeft.Update();
            groupInner.Update();
            groupRight.Update();
            groupValues.Update();
        }

        /// <summary>
        /// Only a non-null menu is shown, at the mouse-down point on the screen; open tuning
        /// dialogs are closed first.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (this.ContextMenuStrip != null)
            {
                CloseTuningForms();
                this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
            }
        }

        /// <summary>
        /// Closes the tuning dialogs of every element that has a Modify command; the drawing
        /// buttons and the text box wrappers are not in this list.
        /// </summary>
        private void CloseTuningForms()
        {
            info.CloseTuningForm();
            checkboxShow_Left.CloseTuningForm();
            checkboxShow_Inner.CloseTuningForm();
            checkboxShow_Right.CloseTuningForm();
            btnSetValues.CloseTuningForm();
            btnFormat.CloseTuningForm();
            numLength_Ticks.CloseTuningForm();
            numLength_Subticks.CloseTuningForm();
            numSubIntervals.CloseTuningForm();
            groupLeft.CloseTuningForm();
            groupInner.CloseTuningForm();
            groupRight.CloseTuningForm();
            groupValues.CloseTuningForm();
            groupLines.CloseTuningForm();
        }

        /// <summary>
        /// Callback passed to every Modify dialog: after a change of an element's look the groups
        /// are recalculated and the form repainted.
        /// </summary>
        private void ParamsChanged(Object sender, EventArgs ea)
        {
            UpdateAllGroups();
            this.Invalidate();
        }
        #endregion

        #region Actions

        /// <summary>
        /// Hooked to all three TextBoxes, so the font command in their menu knows which box was
        /// clicked last.
        /// </summary>
        private void MouseDown_Control(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ctrlPressed = sender as Control;
        }

        private void ShowAboutLibrary()
        {
            // The about form is placed at the screen point at the centre of the logo.
            var frm = new Form_AboutLibrary(PointToScreen(Point.Round(Auxi_Geometry.Middle(this.btnLogo.MainElementArea))));
            frm.ShowDialog();
        }

        /// <summary>
        /// Reads the left, right and step values; any failed read stops without changing the scale.
        /// The ends must differ, the step must be positive, and the range may hold at most 20
        /// steps: 0 to 100 with step 4 gives 25 and is rejected, with step 5 it gives 20 and is
        /// accepted.
        /// </summary>
        private void Trio_Correct()
        {
            #region Проверка, что значения на обоих концах шкалы и шаг заданы корректно
            double dbCurrentLT;
            if (!Auxi_Convert.GetDouble(this.textLT.Text, "Left value", out dbCurrentLT, true))
            { // Нет численного значения в Edit или невалидно
                return;
            }

            double dbCurrentRB;
            if (!Auxi_Convert.GetDouble(this.textRB.Text, "Right value", out dbCurrentRB, true))
            { // Нет численного значения в Edit или невалидно
                return;
            }

            double dbCurrentStep;
            if (!Auxi_Convert.GetDouble(this.textStep.Text, "Step value", out dbCurrentStep, true))
            { // Нет численного значения в Edit или невалидно
                return;
            }

            if (dbCurrentLT == dbCurrentRB)
            {
                MessageBox.Show("Values on two ends must be different", "New range", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (dbCurrentStep <= 0)
            {
                MessageBox.Show("Step must be positive", "Step", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The absolute difference allows the left end to be greater than the right.
            double dbRange = Math.Abs(dbCurrentLT - dbCurrentRB);
            if (dbRange / dbCurrentStep > 20)
            {
                MessageBox.Show("Step is too small for this range", "Step", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            #endregion
            // All three values are set on the scale in one call, then the owner is notified.
            scaleSrc.SetPhysTrio(dbCurrentLT, dbCurrentRB, dbCurrentStep);
            this.UpdateSourceForm();
        }

        private void ChangeNumbersColor()
        {
            // The dialog starts with the scale's current number colour; Cancel changes nothing.
            ColorDialog cd = new ColorDialog();
            cd.Color = scaleSrc.TextColor;
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                scaleSrc.TextColor = cd.Color;
                UpdateSourceForm();
            }
        }

        private void ChangeNumbersFont()
        {
            // The dialog starts with the scale's current number font; Cancel changes nothing.
            FontDialog fd = new FontDialog();
            fd.Font = scaleSrc.Font;
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                scaleSrc.Font = fd.Font;
                UpdateSourceForm();
            }
        }

        private void SelectNumbersFormat()
        {
            // A negative SelectedIndex means no format was chosen; otherwise it indexes
            // Auxi_Convert.valueformats.
            var frm = new Form_NumbersFormat_GR(this.scaleSrc.ValuesFormat);
            frm.ShowDialog();
            if (frm.SelectedIndex >= 0)
            {
                this.scaleSrc.ValuesFormat = Auxi_Convert.valueformats[frm.SelectedIndex];
                this.UpdateSourceForm();
            }
        }

        private void ChangeLinesColor()
        {
            // The dialog starts with the scale's current line colour; Cancel changes nothing.
            System.Windows.Forms.ColorDialog dlgColor = new System.Windows.Forms.ColorDialog();
            dlgColor.Color = this.scaleSrc.LineColor;
            if (dlgColor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.scaleSrc.LineColor = dlgColor.Color;
                this.UpdateSourceForm();
            }
        }

        private void FlipTicks()
        {
            // The flip itself is done by the scale; the form only notifies the owner afterwards.
            this.scaleSrc.FlipTicks();
            this.UpdateSourceForm();
        }
        #endregion

        #region Menu Commands

        /// <summary>
        /// Changes the font of the TextBox remembered by MouseDown_Control; groups are recalculated
        /// because the box may change size.
        /// </summary>
        private void Click_miFont_Control(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = ctrlPressed.Font;
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ctrlPressed.Font = fd.Font;
                UpdateAllGroups();
                this.Invalidate();
            }
        }
        private void Click_miModify_groupUni(object sender, EventArgs e)
        {
            // Opens the tuning dialog of the caught group at the mouse-up point on the screen,
            // with ParamsChanged as the callback.
            groupPressed_Uni.Modify(new EventHandler(ParamsChanged), this.PointToScreen(this.ptMouse_Up));
        }

        /// <summary>
        /// groupLines is the only Group_Uni, so only it is rebuilt, at its current location. New
        /// sliders start with default values, so they are reloaded from the scale, and the Mover is
        /// refilled with the new objects.
        /// </summary>
        private void Click_miDefaultView_groupUni(object sender, EventArgs e)
        {
            long nID = groupPressed_Uni.ID;
            PointF pt = groupPressed_Uni.Location;

            if (nID == groupLines.ID)
            {
                DefaultView_groupLines(pt);
            }

            UpdateViewByScale();
            RenewMover();
        }

        private void Click_miModify_groupAdvanced(Object sender, EventArgs e)
        {// ContextMenuStrip - menuOnGroup_UniAdv
            // Opens the tuning dialog of the caught frame at the mouse-up point on the screen,
            // with ParamsChanged as the callback.
            groupPressed_Adv.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// A rebuilt inner frame replaces its field, and groupValues reaches it through its
        /// delegates, so only Update is needed; rebuilding groupValues rebuilds all three inner
        /// frames as well.
        /// </summary>
        private void Click_miDefaultView_groupAdvanced(Object sender, EventArgs e)
        {
            long nID = groupPressed_Adv.ID;
            PointF pt = groupPressed_Adv.Location;

            if (nID == groupLeft.ID)
            {
                DefaultView_groupLeft(pt);
                groupValues.Update();
            }
            else if (nID == groupInner.ID)
            {
                DefaultView_groupInner(pt);
                groupValues.Update();
            }
            else if (nID == groupRight.ID)
            {
                DefaultView_groupRight(pt);
                groupValues.Update();
            }
            else if (nID == groupValues.ID)
            {
                DefaultView_groupValues(pt);
            }
            // New checkboxes and text boxes hold default content, so the scale's values are loaded
            // again and the Mover refilled.
            UpdateViewByScale();
            RenewMover();
        }

        private void Click_miModify_Button(Object sender, EventArgs e)
        {// ContextMenuStrip - menuOnButton
            // btnTextPressed was set by the right click that opened this menu.
            btnTextPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(this.ptMouse_Up));
        }
        private void Click_miModify_CheckBox(Object sender, EventArgs e)
        {// ContextMenuStrip - menuOnCheckBox
            // checkboxPressed was set by the press that preceded this menu.
            checkboxPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(this.ptMouse_Up));
        }
        private void Click_miModify_Numeric(Object sender, EventArgs e)
        {// ContextMenuStrip - menuOnNumeric
            // numericPressed was set by the press that preceded this menu.
            numericPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(this.ptMouse_Up));
        }
        /// <summary>
        /// cmntPressed is set only when a Comment_toRectangle_Uni is caught at mouse down.
        /// </summary>
        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = cmntPressed.Font;
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                cmntPressed.Font = fd.Font;
                this.Invalidate();
            }
        }

        private void Click_miColor_Cmnt(object sender, System.EventArgs ea)
        {
            ColorDialog cd = new ColorDialog();
            // The dialog starts with the comment's current colour; Cancel changes nothing.
            cd.Color = this.cmntPressed.Color;
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.cmntPressed.Color = cd.Color;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The angle is rounded to whole degrees: it counts as horizontal when a multiple of 180
        /// and vertical when angle + 90 is, so 90, 270 and -90 are vertical. The item for the
        /// current orientation is checked and disabled; items are found by their Name.
        /// </summary>
        private void Opening_menuOnSample(object sender, CancelEventArgs e)
        {
            ToolStripItemCollection ms = this.menuOnSample.Items;
            bool bSampleHorizontal = (Convert.ToInt32(this.positioningSample.Angle_Degree) % 180) == 0;
            bool bSampleVertical = (Convert.ToInt32(this.positioningSample.Angle_Degree + 90) % 180) == 0;

            ((ToolStripMenuItem)(ms["miHor_Sample"])).Checked = bSampleHorizontal;
            ms["miHor_Sample"].Enabled = !bSampleHorizontal;
            ((ToolStripMenuItem)(ms["miVer_Sample"])).Checked = bSampleVertical;
            ms["miVer_Sample"].Enabled = !bSampleVertical;
        }

        private void Click_miHor_Sample(Object sender, EventArgs e)
        {
            // The orientation is set on the SAMPLE first and its resulting angle is then copied
            // into the scale.
            this.positioningSample.Horizontal = true;
            this.scaleSrc.TextAngle = this.positioningSample.Angle;
            this.UpdateSourceForm();
            this.Invalidate();
        }

        private void Click_miVer_Sample(object sender, System.EventArgs ea)
        {
            // The orientation is set on the SAMPLE first and its resulting angle is then copied
            // into the scale.
            this.positioningSample.Vertical = true;
            this.scaleSrc.TextAngle = this.positioningSample.Angle;
            this.UpdateSourceForm();
            this.Invalidate();
        }

        private void Click_miModify_Info(Object sender, EventArgs e)
        {// ContextMenuStrip - menuOnInfo
            // Opens the info panel's tuning dialog at the mouse-up point on the screen.
            info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// Makes the chosen font the base font, rebuilds the title fonts and applies the font to
        /// every checkbox, text box, text button, slider and group title and to the info panel; the
        /// SAMPLE keeps its own font.
        /// </summary>
        private void Click_miFont(Object sender, EventArgs e)
        {// ContextMenuStrip - menuOnEmpty
            FontDialog fd = new FontDialog();
            fd.Font = this.fntSelected;
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fntSelected = fd.Font;
                TitleFonts();

                // Интерактивные элементы полей исходных величин
                this.checkboxShow_Left.Font = this.fntSelected;
                this.scValue_Left.Control.Font = this.fntSelected;
                this.groupLeft.TitleFont = this.fntSelected;

                this.checkboxShow_Inner.Font = this.fntSelected;
                this.ccStep.Control.Font = this.fntSelected;
                this.groupInner.TitleFont = this.fntSelected;

                this.checkboxShow_Right.Font = this.fntSelected;
                this.scValue_Right.Control.Font = this.fntSelected;
                this.groupRight.TitleFont = this.fntSelected;
                this.btnSetValues.Font = this.fntSelected;
                this.btnFormat.Font = this.fntSelected;
                this.groupValues.TitleFont = this.fntSelected;

                this.numLength_Ticks.Font = this.fntSelected;
                this.numLength_Subticks.Font = this.fntSelected;
                this.numSubIntervals.Font = this.fntSelected;
                this.groupLines.TitleFont = this.fntSelected;

                this.info.Font = this.fntSelected;

                UpdateAllGroups();
                // RenewMover is called here for its repaint, since the form is already
                // initialised.
                RenewMover();
            }
        }

        private void Click_miDefaultView(Object sender, EventArgs e)
        {// ContextMenuStrip - menuOnEmpty
            // Rebuilds every element, reloads the scale's values into them and refills the Mover
            // with the new objects.
            DefaultView();
            UpdateViewByScale();
            RenewMover();
        }

        #endregion

        #region Registry
        /// <summary>
        /// Writes the layout under the current user's registry hive: a Main string list, then one
        /// entry per element under its field name. Any exception is swallowed, and the key is
        /// closed in finally.
        /// </summary>
        private void SaveIntoRegistry()
        {
            String strPath = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;
            RegistryKey rkMain = null; // путь для сохранения системных параметров
            try
            {
                rkMain = Registry.CurrentUser.CreateSubKey(strPath);
                if (rkMain != null)
                {
                    // Six strings in fixed order: version, client width, client height, font name,
                    // font size in points and font style as an integer; RestoreFromRegistry reads
                    // them by these positions.
                    rkMain.SetValue(nameMain, new string[] {m_version.ToString(),  // версия, размеры главной формы окна
                                this.ClientSize.Width.ToString(), this.ClientSize.Height.ToString(), fntSelected.Name,
                                fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString()}, RegistryValueKind.MultiString);

                    info.IntoRegistry(rkMain, "Info");

                    #region Группа ряда значений
                    checkboxShow_Left.IntoRegistry(rkMain, "checkboxShow_Left");
                    scValue_Left.IntoRegistry(rkMain, "scValue_Left");
                    groupLeft.IntoRegistry(rkMain, "groupLeft");

                    checkboxShow_Inner.IntoRegistry(rkMain, "checkboxShow_Inner");
                    ccStep.IntoRegistry(rkMain, "ccStep");
                    groupInner.IntoRegistry(rkMain, "groupInner");

                    checkboxShow_Right.IntoRegistry(rkMain, "checkboxShow_Right");
                    scValue_Right.IntoRegistry(rkMain, "scValue_Right");
                    groupRight.IntoRegistry(rkMain, "groupRight");

                    btnSetValues.IntoRegistry(rkMain, "btnSetValues");
                    btnClr_Values.IntoRegistry(rkMain, "btnClr_Values");
                    btnFont_Values.IntoRegistry(rkMain, "btnFont_Values");
                    btnFormat.IntoRegistry(rkMain, "btnFormat");
                    groupValues.IntoRegistry(rkMain, "groupValues");
                    #endregion

                    #region Группа линий
                    // "Длина штрихов", "Длина промежуточных штрихов", "Число промежутков на одном основном интервале"
                    numLength_Ticks.IntoRegistry(rkMain, "numLength_Ticks");
                    numLength_Subticks.IntoRegistry(rkMain, "numLength_Subticks");
                    numSubIntervals.IntoRegistry(rkMain, "numSubIntervals");

                    btnClr_Lines.IntoRegistry(rkMain, "btnClr_Lines");
                    btnFlipTicks_Ver.IntoRegistry(rkMain, "btnFlipTicks_Ver");
                    groupLines.IntoRegistry(rkMain, "groupLines");
                    #endregion

                    // Надпись-образец
                    positioningSample.IntoRegistry(rkMain, "positioningSample");
                }
            }
            catch { }
            finally
            {
                if (rkMain != null)
                {
                    rkMain.Close();
                }
            }
        }

        /// <summary>
        /// Reads the layout only when Main holds exactly six strings and the version is 816. Every
        /// element must be read without a null; on the first null it returns with bRestored still
        /// false. Elements are read before the groups whose delegates refer to them.
        /// </summary>
        private void RestoreFromRegistry()
        {
            String strPath = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;
            RegistryKey rkMain = null;
            try
            {
                rkMain = Registry.CurrentUser.OpenSubKey(strPath);
                if (rkMain != null)
                {
                    string[] sMain = (string[])rkMain.GetValue(nameMain);
                    if (sMain != null && sMain.Length == 6)
                    {
                        // версия - в первой ячейке
                        if (Convert.ToInt32(sMain[0]) == 816)
                        {
                            // Width and height start at index 1 and the font at index 3, matching
                            // the order written by SaveIntoRegistry.
                            this.ClientSize = Auxi_Convert.ToSize(sMain, 1);
                            // Шрифт
                            this.fntSelected = Auxi_Convert.ToFont(sMain, 3);

                            // Info is read before the check, so a missing panel also stops the
                            // restore.
                            info = Info_Resizable.FromRegistry(this, mover, rkMain, "Info");

                            if (fntSelected == null || info == null)
                            {
                                return;
                            }
                            // Title fonts depend on the font just read, so they are rebuilt before
                            // any group is created.
                            TitleFonts();

                            #region Группа ряда значений
                            checkboxShow_Left = CheckBox_Uni.FromRegistry(this, mover, rkMain, "checkboxShow_Left");
                            // The wrappers are rebuilt around the designer's existing TextBoxes,
                            // which are passed in.
                            scValue_Left = Control_Solitary_Uni.FromRegistry(this, mover, rkMain, "scValue_Left", textLT);
                            if (checkboxShow_Left == null || scValue_Left == null) return;
                            groupLeft = Group_UniAdv.FromRegistry(this, mover, rkMain, "groupLeft", new Delegate_Bounds(ElemsArea_groupLeft), new Delegate_Bounds(AreaInView_groupLeft),
                                        new Delegate_Draw(DrawElems_groupLeft), new Delegate_Move(SynchroMove_groupLeft),
                                        new Delegate_Rect(FrameChanged_groupLeft), new Delegate_IntoMover(IntoMover_groupLeft));
                            if (groupLeft == null) return;

                            checkboxShow_Inner = CheckBox_Uni.FromRegistry(this, mover, rkMain, "checkboxShow_Inner");
                            ccStep = Control_FreeComment_Uni.FromRegistry(this, mover, rkMain, "ccStep", textStep);
                            if (checkboxShow_Inner == null || ccStep == null) return;
                            groupInner = Group_UniAdv.FromRegistry(this, mover, rkMain, "groupInner", new Delegate_Bounds(ElemsArea_groupInner), new Delegate_Bounds(AreaInView_groupInner),
                                        new Delegate_Draw(DrawElems_groupInner), new Delegate_Move(SynchroMove_groupInner),
                                        new Delegate_Rect(FrameChanged_groupInner), new Delegate_IntoMover(IntoMover_groupInner));
                            if (groupInner == null) return;

                            checkboxShow_Right = CheckBox_Uni.FromRegistry(this, mover, rkMain, "checkboxShow_Right");
                            scValue_Right = Control_Solitary_Uni.FromRegistry(this, mover, rkMain, "scValue_Right", textRB);
                            if (checkboxShow_Right == null || scValue_Right == null) return;
                            groupRight = Group_UniAdv.FromRegistry(this, mover, rkMain, "groupRight", new Delegate_Bounds(ElemsArea_groupRight), new Delegate_Bounds(AreaInView_groupRight),
                               new Delegate_Draw(DrawElems_groupRight), new Delegate_Move(SynchroMove_groupRight),
                               new Delegate_Rect(FrameChanged_groupRight), new Delegate_IntoMover(IntoMover_groupRight));
                            if (groupRight == null) return;

                            btnSetValues = Button_Text_Uni.FromRegistry(this, mover, rkMain, "btnSetValues");
                            btnClr_Values = Button_Drawing_Uni.FromRegistry(this, mover, rkMain, "btnClr_Values", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                            btnFont_Values = Button_Drawing_Uni.FromRegistry(this, mover, rkMain, "btnFont_Values", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
                            btnFormat = Button_Text_Uni.FromRegistry(this, mover, rkMain, "btnFormat");
                            if (btnSetValues == null || btnClr_Values == null || btnFont_Values == null || btnFormat == null) return;
                            groupValues = Group_UniAdv.FromRegistry(this, mover, rkMain, "groupValues", new Delegate_Bounds(ElemsArea_groupValues), new Delegate_Bounds(AreaInView_groupValues),
                                new Delegate_Draw(DrawElems_groupValues), new Delegate_Move(SynchroMove_groupValues),
                                new Delegate_Rect(FrameChanged_groupValues), new Delegate_IntoMover(IntoMover_groupValues));
                            if (groupValues == null) return;
                            #endregion

                            #region Группа линий
                            numLength_Ticks = NumericUpDown_Uni.FromRegistry(this, mover, rkMain, "numLength_Ticks");
                            numLength_Subticks = NumericUpDown_Uni.FromRegistry(this, mover, rkMain, "numLength_Subticks");
                            numSubIntervals = NumericUpDown_Uni.FromRegistry(this, mover, rkMain, "numSubIntervals");

                            btnClr_Lines = Button_Drawing_Uni.FromRegistry(this, mover, rkMain, "btnClr_Lines", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                            // The flip button gets its drawing callback again here, since a
                            // delegate is not stored in the registry.
                            btnFlipTicks_Ver = Button_Drawing_Uni.FromRegistry(this, mover, rkMain, "btnFlipTicks_Ver", new Delegate_DrawInRect(DrawFlipTicks_Ver_onBtn));
                            if (numLength_Ticks == null || numLength_Subticks == null || numSubIntervals == null || btnClr_Lines == null || btnFlipTicks_Ver == null) return;

                            groupLines = Group_Uni.FromRegistry(this, mover, rkMain, "groupLines", new Delegate_Bounds(ElemsArea_groupLines),
                                        new Delegate_Draw(DrawElems_groupLines), new Delegate_Move(SynchroMove_groupLines),
                                        new Delegate_Rect(FrameChanged_groupLines), new Delegate_IntoMover(IntoMover_groupLines));
                            if (groupLines == null) return;
                            #endregion

                            positioningSample = TextPositioning.FromRegistry(this, mover, rkMain, "positioningSample");
                            if (positioningSample == null) return;

                            // Reached only when every element was read, so OnLoad skips
                            // DefaultView.
                            bRestored = true;
                        }
                    }
                    rkMain.Close();
                }
            }
            catch { }
            finally
            {
                // Also runs when an exception was swallowed, so the key is closed on that path
                // too.
                if (rkMain != null)
                {
                    rkMain.Close();
                }
            }
        }
        #endregion
    }
}

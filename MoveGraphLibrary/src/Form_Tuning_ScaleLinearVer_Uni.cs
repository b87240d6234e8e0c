/*
 * Lets the user tune a vertical linear scale in a dialog where every element can be moved and
 * resized. The dialog holds text boxes for the top value, bottom value and step, checkboxes that
 * show or hide values, buttons for color, font, format and flipping ticks, numerics for tick
 * lengths and subintervals, and a draggable SAMPLE that sets where and at what angle values are
 * drawn. Parameter actions write straight into the Scale_Linear_Uni given to the constructor and
 * then raise Changed so the owner can redraw. All movable objects sit in one Mover: mouse down,
 * move and up find the caught object, store it in a matching field and act by comparing IDs, and a
 * right click with little movement assigns a context menu whose change event shows it. The layout
 * is restored from the current user's registry on load, or built as a default view if that fails,
 * and it is saved back on closing.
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
    /// Keeps one field per visual element so handlers can tell objects apart by ID. The *Pressed
    /// fields remember what the last mouse down caught, so later mouse-up and menu handlers act on
    /// that object.
    /// </summary>
    public class Form_Tuning_ScaleLinearVer_Uni : Form
    {
        /// <summary>
        /// Written as the first entry of the saved Main value. RestoreFromRegistry accepts saved
        /// data only when that entry equals 0x337, which is 823, so this value and that check must
        /// stay equal for a saved layout to load.
        /// </summary>
        private int m_version = 823;
        private const string strAddRegKey = "Form_Tuning_ScaleLinearVer_Uni";
        private const string nameMain = "Main";
        private IContainer components = null;
        private ContextMenuStrip menuOnControl;
        private ToolStripMenuItem miFont_Control;
        private ContextMenuStrip menuOnGroup_Uni;
        private ToolStripMenuItem miModify_groupUni;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem miDefaultView_groupUni;
        private ContextMenuStrip menuOnGroup_UniAdv;
        private ToolStripMenuItem miModify_groupAdvanced;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miDefaultView_groupAdvanced;
        private ContextMenuStrip menuOnButton;
        private ToolStripMenuItem miModify_btnFormat;
        private ContextMenuStrip menuOnCheckBox;
        private ToolStripMenuItem miModify_CheckBox;
        private ContextMenuStrip menuOnNumeric;
        private ToolStripMenuItem miModify_Numeric;
        private ContextMenuStrip menuOnComment;
        private ToolStripMenuItem miFont_Cmnt;
        private ToolStripMenuItem miColor_Cmnt;
        private ContextMenuStrip menuOnInfo;
        private ToolStripMenuItem miModify_Info;
        private ContextMenuStrip menuOnEmpty;
        private ToolStripMenuItem miFont;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem miDefaultView_Form;
        private TextBox textStep;
        private TextBox textRB;
        private TextBox textLT;
        private ContextMenuStrip menuOnSample;
        private ToolStripMenuItem miHor_Sample;
        private ToolStripMenuItem miVer_Sample;
        /// <summary>
        /// Title color given to the Values group in the default view. The inner groups and Lines
        /// use SystemColors.Highlight directly.
        /// </summary>
        private Color clrTitleDefault = SystemColors.Highlight;
        /// <summary>
        /// Raised by UpdateSourceForm after each change written into scaleSrc, so a subscriber can
        /// redraw the scale.
        /// </summary>
        public event EventHandler Changed;
        /// <summary>
        /// Side in pixels of the square drawing buttons and height of the text buttons in the
        /// default view.
        /// </summary>
        private int nBtnSize = 30;
        /// <summary>
        /// Screen point from the constructor. On load, Auxi_Common.FormPosition places the form
        /// relative to it.
        /// </summary>
        private Point ptMouseInit;
        /// <summary>
        /// The scale being edited. UpdateViewByScale reads from it and the handlers write to it.
        /// Its VerParamsForm is set to this form on load and cleared on closing.
        /// </summary>
        private Scale_Linear_Uni scaleSrc;
        /// <summary>
        /// The brush and the two pens below are shared by DrawFlipTicks_Hor_onBtn: arrowheads are
        /// filled with the brush, main strokes use the 2-pixel pen and short marks use the 1-pixel
        /// pen.
        /// </summary>
        private SolidBrush brushOnBtns = new SolidBrush(SystemColors.MenuHighlight);
        private Pen penOnBtns_2 = new Pen(SystemColors.MenuHighlight, 2);
        private Pen penOnBtns_1 = new Pen(SystemColors.MenuHighlight);
        /// <summary>
        /// Holds every movable object. The order of registration in RenewMover and the IntoMover_*
        /// methods sets the order of objects inside it.
        /// </summary>
        private Mover mover;
        /// <summary>
        /// Client point of the last mouse down. OnMouseUp measures its distance to ptMouse_Up, and
        /// a distance of 3 pixels or less counts as a click rather than a drag.
        /// OnContextMenuChanged also shows menus at this point.
        /// </summary>
        private Point ptMouse_Down;
        /// <summary>
        /// Client point of the last mouse up. The Modify menu handlers turn it into the screen
        /// point where each tuning dialog opens.
        /// </summary>
        private Point ptMouse_Up;
        /// <summary>
        /// Main font for checkboxes, text boxes, buttons, numerics and info. It can be null after a
        /// failed registry read, which DefaultView handles by falling back to the form font.
        /// </summary>
        private Font fntSelected;
        /// <summary>
        /// Bold title font for the Top, Inner and Bottom groups; TitleFonts derives it and the next
        /// field from fntSelected.
        /// </summary>
        private Font fntTitle_Inner;
        private Font fntTitle_Outside;
        /// <summary>
        /// Passed to the TextPositioning constructor together with the scale's line direction when
        /// the default view builds the sample.
        /// </summary>
        private float halfline = 50f;
        /// <summary>
        /// The caught-object fields below are filled by OnMouseDown by object type. The context
        /// menu handlers read them later, so each one holds the object under the cursor when its
        /// menu was requested.
        /// </summary>
        private Group_Uni groupPressed_Uni;
        private Group_UniAdv groupPressed_Adv;
        private CheckBox_Uni checkboxPressed;
        private Button_Uni btnPressed;
        private Button_Text_Uni btnTextPressed;
        private NumericUpDown_Uni numericPressed;
        /// <summary>
        /// Set by MouseDown_Control when one of the real text boxes is pressed, so the control font
        /// menu knows its target.
        /// </summary>
        private Control ctrlPressed;
        private Control_Solitary_Uni scPressed;
        private Comment_toRectangle_Uni cmntPressed;
        /// <summary>
        /// Side of the square logo button drawn in the bottom-left corner.
        /// </summary>
        private float fLogoSide = 20f;
        private Group_UniAdv groupValues;
        private Button_Drawing_Uni btnClr_Values;
        private Button_Drawing_Uni btnFont_Values;
        private Button_Text_Uni btnFormat;
        private Button_Text_Uni btnSetValues;
        private Group_UniAdv groupTop;
        private CheckBox_Uni checkboxShow_Top;
        private Control_Solitary_Uni scValue_Top;
        private Group_UniAdv groupBtm;
        private CheckBox_Uni checkboxShow_Btm;
        private Control_Solitary_Uni scValue_Btm;
        private Group_UniAdv groupInner;
        private CheckBox_Uni checkboxShow_Inner;
        private Control_FreeComment_Uni ccStep;
        private Group_Uni groupLines;
        private Button_Drawing_Uni btnClr_Lines;
        private Button_Drawing_Uni btnFlipTicks_Hor;
        private NumericUpDown_Uni numLength_Ticks;
        private NumericUpDown_Uni numLength_Subticks;
        private NumericUpDown_Uni numSubIntervals;
        /// <summary>
        /// The draggable SAMPLE. Its anchor-to-basis angle, distance, basis and text angle are
        /// copied into scaleSrc when it is dragged, clicked or rotated.
        /// </summary>
        private TextPositioning positioningSample;
        private Font m_fntSample;
        /// <summary>
        /// Designer sizes of the three text boxes, captured in the constructor so each group's
        /// default view can return its text box to that size.
        /// </summary>
        private Size sizeValueLT_default;
        private Size sizeStep_default;
        private Size sizeValueRB_default;
        /// <summary>
        /// Not saved in the registry. It is rebuilt on each load at the bottom-left corner, where
        /// OnClientSizeChanged keeps it.
        /// </summary>
        private Button_Drawing_Uni btnLogo;
        private Info_Resizable info;
        private string txtInfo = "The view can be changed by moving elements and frames.\nNot needed elements disappear beyond the frame, but\nordinary controls of the Values group are always visible.\nMovement and rotation of the SAMPLE causes\nthe identical move of all values along the scale.\nLining (and rotation center) is marked in red;\nclick any violet spot to change this center.\nMenu can be called everywhere except nonresizable buttons.";
        /// <summary>
        /// Becomes true only at the end of the Load handler. Until then, OnClientSizeChanged and
        /// RenewMover skip work that needs btnLogo or a finished layout.
        /// </summary>
        private bool bAfterInit;
        /// <summary>
        /// Set by RestoreFromRegistry only when every element was read; otherwise Load builds the
        /// default view.
        /// </summary>
        private bool bRestored;

        // Methods
        public Form_Tuning_ScaleLinearVer_Uni(Scale_Linear_Uni scale_src, Point ptScreen)
        {
            // Runs first because the lines below read the designer-made text box sizes and the
            // form font.
            this.InitializeComponent();
            this.mover = new Mover(this);
            this.scaleSrc = scale_src;
            this.ptMouseInit = ptScreen;
            this.sizeValueLT_default = this.textLT.Size;
            this.sizeStep_default = this.textStep.Size;
            this.sizeValueRB_default = this.textRB.Size;
            // TitleFonts needs fntSelected, so this assignment must come before it.
            this.fntSelected = this.Font;
            this.TitleFonts();
            // Fixed font for the SAMPLE text, used only when the default view builds
            // positioningSample.
            this.m_fntSample = new Font("Courier", 12f);
        }

        /// <summary>
        /// Opens the numbers-format dialog with the scale's current format. The chosen index picks
        /// an entry of Auxi_Convert.valueformats, and a negative SelectedIndex leaves the format
        /// unchanged with no Changed event.
        /// </summary>
        private void SelectNumbersFormat()
        {
            Form_NumbersFormat_GR gr = new Form_NumbersFormat_GR(this.scaleSrc.ValuesFormat);
            gr.ShowDialog();
            if (gr.SelectedIndex >= 0)
            {
                this.scaleSrc.ValuesFormat = Auxi_Convert.valueformats[gr.SelectedIndex];
                this.UpdateSourceForm();
            }
        }

        /// <summary>
        /// Enables the four Values buttons together when at least one of the three Show checkboxes
        /// is checked. For example, with only Bottom checked, (false || false) || true is true, so
        /// all four are enabled; with none checked, all four are disabled.
        /// </summary>
        private void EnableStatus_AllElements()
        {
            this.btnFormat.Enabled = ((this.btnSetValues.Enabled = (this.btnClr_Values.Enabled = this.btnFont_Values.Enabled = (this.checkboxShow_Top.Checked || this.checkboxShow_Inner.Checked) || this.checkboxShow_Btm.Checked)));
        }

        /// <summary>
        /// Shows a color dialog seeded with the scale's line color. Only OK writes the new color
        /// and raises Changed; Cancel leaves the scale untouched.
        /// </summary>
        private void ChangeLinesColor()
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = this.scaleSrc.LineColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.scaleSrc.LineColor = dialog.Color;
                this.UpdateSourceForm();
            }
        }

        /// <summary>
        /// Same pattern as ChangeLinesColor, applied to the color of the scale's numbers.
        /// </summary>
        private void ChangeNumbersColor()
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = this.scaleSrc.TextColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.scaleSrc.TextColor = dialog.Color;
                this.UpdateSourceForm();
            }
        }

        /// <summary>
        /// Changes the font the scale uses for its numbers, not the font of this form; Cancel
        /// changes nothing.
        /// </summary>
        private void ChangeNumbersFont()
        {
            FontDialog dialog = new FontDialog();
            dialog.Font = this.scaleSrc.Font;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.scaleSrc.Font = dialog.Font;
                this.UpdateSourceForm();
            }
        }

        /// <summary>
        /// Closes the tuning form of each listed element. It is called before a context menu is
        /// shown and when the form closes. The drawing buttons and the comment are not in the list.
        /// </summary>
        private void CloseTuningForms()
        {
            this.info.CloseTuningForm();
            this.checkboxShow_Top.CloseTuningForm();
            this.checkboxShow_Inner.CloseTuningForm();
            this.checkboxShow_Btm.CloseTuningForm();
            this.btnSetValues.CloseTuningForm();
            this.btnFormat.CloseTuningForm();
            this.numLength_Ticks.CloseTuningForm();
            this.numLength_Subticks.CloseTuningForm();
            this.numSubIntervals.CloseTuningForm();
            this.groupTop.CloseTuningForm();
            this.groupInner.CloseTuningForm();
            this.groupBtm.CloseTuningForm();
            this.groupValues.CloseTuningForm();
            this.groupLines.CloseTuningForm();
        }

        /// <summary>
        /// Rebuilds every element from scratch with default geometry and sizes the client area to
        /// fit. It is used on load when no layout was restored, and from the form's Default view
        /// menu.
        /// </summary>
        private void DefaultView()
        {
            // RestoreFromRegistry may have left the font null when the saved font could not be
            // read, so the form's own font is used then.
            if (this.fntSelected == null)
            {
                this.fntSelected = base.Font;
            }
            Spaces spaces = new Spaces(this, this.fntSelected);
            float formSideSpace = spaces.FormSideSpace;
            // The Values group is first built at a fixed y of 30 and then moved so its top sits
            // below the form's top space plus the height of its title, which is drawn above the
            // frame.
            this.DefaultView_groupValues(new PointF(formSideSpace, 30f));
            this.groupValues.Location = new PointF(formSideSpace, spaces.FormTopSpace + this.groupValues.TitleProminence);
            this.DefaultView_groupLines(new PointF(this.groupValues.Right + spaces.Hor_betweenFrames, this.groupValues.Top));
            // Info is created below the Values group at a fixed x of 40, replacing any object a
            // partial registry read may have left.
            this.info = new Info_Resizable(this, this.mover, new PointF(40f, this.groupValues.Bottom + spaces.Ver_betweenFrames), this.txtInfo, this.fntSelected, base.ForeColor, Color.LightYellow);
            // Horizontal center of the Lines group, vertically halfway between the bottoms of
            // Lines and Values. For example, Lines spanning x 300 to 460 and bottoms at 250 and
            // 400 give a sample at (380, 325).
            PointF location = new PointF((this.groupLines.Left + this.groupLines.Right) / 2f, (this.groupLines.Bottom + this.groupValues.Bottom) / 2f);
            this.positioningSample = new TextPositioning(this, this.mover, location, this.scaleSrc.LineDirection, this.halfline, Color.Black, this.scaleSrc.AngleToTextBasis, this.scaleSrc.DistanceToTextBasis, this.scaleSrc.TextBasis, "SAMPLE", this.m_fntSample, this.scaleSrc.TextAngle, base.ForeColor);
            // Width reaches the rightmost of the Lines group and the sample, and height reaches
            // the bottom of info, each plus the form margin.
            base.ClientSize = Size.Round(new SizeF(Math.Max(this.groupLines.Right, this.positioningSample.RectAround.Right) + spaces.FormSideSpace, this.info.Bottom + spaces.FormBtmSpace));
        }

        /// <summary>
        /// Builds the Bottom group: a Show checkbox, the bottom-value text box just under it
        /// starting at the checkbox's main element's right edge, and a frame 12 pixels wider than
        /// the elements on every side. The elements are created before the group because the frame
        /// is computed from their area. Location is assigned last, once parent IDs and frame limits
        /// are in place.
        /// </summary>
        private void DefaultView_groupBtm(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, this.fntSelected);
            this.checkboxShow_Btm = new CheckBox_Uni(this, this.mover, new PointF(ptLT.X + 10f, ptLT.Y + 10f), "Show", this.fntSelected);
            this.textRB.Font = this.fntSelected;
            // The text box goes back to its designer size, so an earlier user resize is undone by
            // the default view.
            this.textRB.Bounds = new Rectangle(Point.Round(new PointF(this.checkboxShow_Btm.MainElementArea.Right, this.checkboxShow_Btm.Bottom + spaces.VerMin)), this.sizeValueRB_default);
            this.scValue_Btm = new Control_Solitary_Uni(this, this.mover, this.textRB);
            RectangleF bounds = this.ElemsArea_groupBtm();
            bounds.Inflate(12f, 12f);
            this.groupBtm = new Group_UniAdv(this, this.mover, bounds, "Bottom", new Delegate_Bounds(this.ElemsArea_groupBtm), new Delegate_Bounds(this.AreaInView_groupBtm), new Delegate_Draw(this.DrawElems_groupBtm), new Delegate_Move(this.SynchroMove_groupBtm), new Delegate_Rect(this.FrameChanged_groupBtm), new Delegate_IntoMover(this.IntoMover_groupBtm));
            this.groupBtm.TitleFont = this.fntTitle_Inner;
            this.groupBtm.TitleColor = SystemColors.Highlight;
            // Tags both elements with the group ID so they are known as its members.
            this.checkboxShow_Btm.ParentID = this.scValue_Btm.ParentID = this.groupBtm.ID;
            this.groupBtm.ElementsLimitByFrame();
            this.groupBtm.Location = ptLT;
        }

        /// <summary>
        /// Same construction as the Bottom group, but the step text box is wrapped with a "Step"
        /// comment placed on its E side, centered and 4 pixels away.
        /// </summary>
        private void DefaultView_groupInner(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, this.fntSelected);
            this.checkboxShow_Inner = new CheckBox_Uni(this, this.mover, new PointF(ptLT.X + 10f, ptLT.Y + 10f), "Show", this.fntSelected);
            this.textStep.Font = this.fntSelected;
            this.textStep.Bounds = new Rectangle(Point.Round(new PointF(this.checkboxShow_Inner.MainElementArea.Right, this.checkboxShow_Inner.Bottom + spaces.VerMin)), this.sizeStep_default);
            this.ccStep = new Control_FreeComment_Uni(this, this.mover, this.textStep, Side.E, SideAlignment.Center, 4f, "Step");
            RectangleF bounds = this.ElemsArea_groupInner();
            bounds.Inflate(12f, 12f);
            this.groupInner = new Group_UniAdv(this, this.mover, bounds, "Inner", new Delegate_Bounds(this.ElemsArea_groupInner), new Delegate_Bounds(this.AreaInView_groupInner), new Delegate_Draw(this.DrawElems_groupInner), new Delegate_Move(this.SynchroMove_groupInner), new Delegate_Rect(this.FrameChanged_groupInner), new Delegate_IntoMover(this.IntoMover_groupInner));
            this.groupInner.TitleFont = this.fntTitle_Inner;
            this.groupInner.TitleColor = SystemColors.Highlight;
            this.checkboxShow_Inner.ParentID = this.ccStep.ParentID = this.groupInner.ID;
            this.groupInner.ElementsLimitByFrame();
            this.groupInner.Location = ptLT;
        }

        /// <summary>
        /// Builds the Lines group. A row of two fixed-size buttons (line color, flip ticks) sits 20
        /// pixels inside the given corner, three numerics are stacked below, and the frame is
        /// inflated 14 pixels horizontally and 12 pixels vertically around them.
        /// </summary>
        private void DefaultView_groupLines(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, this.fntSelected);
            float x = ptLT.X + 20f;
            float y = ptLT.Y + 20f;
            this.btnClr_Lines = new Button_Drawing_Uni(this, this.mover, new RectangleF(x, y, (float)this.nBtnSize, (float)this.nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            this.btnClr_Lines.Resizing = Resizing.None;
            this.btnFlipTicks_Hor = new Button_Drawing_Uni(this, this.mover, new RectangleF(this.btnClr_Lines.Right + spaces.Hor_betweenFrames, this.btnClr_Lines.Top, (float)this.nBtnSize, (float)this.nBtnSize), new Delegate_DrawInRect(this.DrawFlipTicks_Hor_onBtn));
            this.btnFlipTicks_Hor.Resizing = Resizing.None;
            float height = 20f;
            float width = 50f;
            // Tick length ranges over the scale's allowed limits and starts at 10 with a step of
            // 1.
            this.numLength_Ticks = new NumericUpDown_Uni(this, this.mover, new RectangleF(x, this.btnClr_Lines.Bottom + spaces.Ver_betweenFrames, width, height), this.fntSelected, Scale_Linear_Uni.MinimumTicksLength, Scale_Linear_Uni.MaximumTicksLength, 10, 1);
            this.numLength_Ticks.SetComment("Length (ticks)", this.fntSelected);
            this.numLength_Ticks.SliderColor = Color.LightCyan;
            // Comments on the numerics are made non-rotatable, so a right drag on them cannot turn
            // them.
            this.numLength_Ticks.Comment.Rotatable = false;
            // Subtick length starts at half the ticks value (5 for the initial 10). Its upper
            // bound leaves the minimum tick/subtick difference below the largest tick length; the
            // next call then tightens that bound to the current tick length.
            this.numLength_Subticks = new NumericUpDown_Uni(this, this.mover, new RectangleF(x, this.numLength_Ticks.Bottom + spaces.VerMin, width, height), this.fntSelected, Scale_Linear_Uni.MinimumSubTicksLength, this.numLength_Ticks.MaximumValue - Scale_Linear_Uni.MinimumDifferenceTicksSubticks, this.numLength_Ticks.Value / 2, 1);
            this.numLength_Subticks.SetComment("Length (subticks)", this.fntSelected);
            this.numLength_Subticks.SliderColor = Color.LightPink;
            this.numLength_Subticks.Comment.Rotatable = false;
            this.SubticksRegulationByTicks();
            this.numSubIntervals = new NumericUpDown_Uni(this, this.mover, new RectangleF(x, this.numLength_Subticks.Bottom + spaces.VerMin, width, height), this.fntSelected, Scale_Linear_Uni.MinimumSubIntervals, Scale_Linear_Uni.MaximumSubIntervals, 2, 1);
            this.numSubIntervals.SetComment("Subintervals", this.fntSelected);
            this.numSubIntervals.SliderColor = Color.LightBlue;
            this.numSubIntervals.Comment.Rotatable = false;
            RectangleF bounds = this.ElemsArea_groupLines();
            bounds.Inflate(14f, 12f);
            this.groupLines = new Group_Uni(this, this.mover, bounds, "Lines", new Delegate_Bounds(this.ElemsArea_groupLines), new Delegate_Draw(this.DrawElems_groupLines), new Delegate_Move(this.SynchroMove_groupLines), new Delegate_Rect(this.FrameChanged_groupLines), new Delegate_IntoMover(this.IntoMover_groupLines));
            this.groupLines.TitleFont = this.fntTitle_Outside;
            this.groupLines.TitleColor = SystemColors.Highlight;
            // All five elements get the Lines group ID as their parent.
            this.numLength_Ticks.ParentID = this.numLength_Subticks.ParentID = this.numSubIntervals.ParentID = this.btnClr_Lines.ParentID = this.btnFlipTicks_Hor.ParentID = this.groupLines.ID;
            this.groupLines.ElementsLimitByFrame();
            this.groupLines.Location = ptLT;
        }

        /// <summary>
        /// Same construction as the Bottom group, applied to the top-value text box and its Show
        /// checkbox.
        /// </summary>
        private void DefaultView_groupTop(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, this.fntSelected);
            this.checkboxShow_Top = new CheckBox_Uni(this, this.mover, new PointF(ptLT.X + 10f, ptLT.Y + 10f), "Show", this.fntSelected);
            this.textLT.Font = this.fntSelected;
            this.textLT.Bounds = new Rectangle(Point.Round(new PointF(this.checkboxShow_Top.MainElementArea.Right, this.checkboxShow_Top.Bottom + spaces.VerMin)), this.sizeValueLT_default);
            this.scValue_Top = new Control_Solitary_Uni(this, this.mover, this.textLT);
            RectangleF bounds = this.ElemsArea_groupTop();
            bounds.Inflate(12f, 12f);
            this.groupTop = new Group_UniAdv(this, this.mover, bounds, "Top", new Delegate_Bounds(this.ElemsArea_groupTop), new Delegate_Bounds(this.AreaInView_groupTop), new Delegate_Draw(this.DrawElems_groupTop), new Delegate_Move(this.SynchroMove_groupTop), new Delegate_Rect(this.FrameChanged_groupTop), new Delegate_IntoMover(this.IntoMover_groupTop));
            this.groupTop.TitleFont = this.fntTitle_Inner;
            this.groupTop.TitleColor = SystemColors.Highlight;
            this.checkboxShow_Top.ParentID = this.scValue_Top.ParentID = this.groupTop.ID;
            this.groupTop.ElementsLimitByFrame();
            this.groupTop.Location = ptLT;
        }

        /// <summary>
        /// Builds the Values group: the Top, Inner and Bottom subgroups stacked 20 pixels inside
        /// the corner, color and font buttons to the right of Top, Format below the color button,
        /// and Set values bottom-aligned with the Bottom group. The frame encloses all of these
        /// with a 12-pixel margin.
        /// </summary>
        private void DefaultView_groupValues(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, this.fntSelected);
            float ptLT_X = ptLT.X + 20f;
            this.DefaultView_groupTop(new PointF(ptLT_X, ptLT.Y + 20f));
            // Gap between stacked subgroups; the title height is added because each subgroup's
            // title sits above its frame and would otherwise overlap the group above.
            float num3 = spaces.Ver_betweenFrames + this.groupTop.TitleProminence;
            this.DefaultView_groupInner(new PointF(ptLT_X, this.groupTop.Bottom + num3));
            this.DefaultView_groupBtm(new PointF(ptLT_X, this.groupInner.Bottom + num3));
            float top = this.groupTop.Top;
            this.btnClr_Values = new Button_Drawing_Uni(this, this.mover, new RectangleF(this.groupTop.Right + 20f, top, (float)this.nBtnSize, (float)this.nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            this.btnClr_Values.Resizing = Resizing.None;
            this.btnFont_Values = new Button_Drawing_Uni(this, this.mover, new RectangleF(this.btnClr_Values.Right + spaces.HorMin, top, (float)this.nBtnSize, (float)this.nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
            this.btnFont_Values.Resizing = Resizing.None;
            this.btnFormat = new Button_Text_Uni(this, this.mover, new RectangleF(this.btnClr_Values.Left, this.btnClr_Values.Bottom + spaces.Ver_betweenFrames, 100f, (float)this.nBtnSize), "Format", this.fntSelected);
            // Bottom edge aligned with the Bottom group, since its top is that group's bottom
            // minus the button height.
            this.btnSetValues = new Button_Text_Uni(this, this.mover, new RectangleF(this.groupBtm.Right + 20f, this.groupBtm.Bottom - this.nBtnSize, 110f, (float)this.nBtnSize), "Set values", this.fntSelected);
            RectangleF bounds = this.ElemsArea_groupValues();
            bounds.Inflate(12f, 12f);
            this.groupValues = new Group_UniAdv(this, this.mover, bounds, "Values", new Delegate_Bounds(this.ElemsArea_groupValues), new Delegate_Bounds(this.AreaInView_groupValues), new Delegate_Draw(this.DrawElems_groupValues), new Delegate_Move(this.SynchroMove_groupValues), new Delegate_Rect(this.FrameChanged_groupValues), new Delegate_IntoMover(this.IntoMover_groupValues));
            this.groupValues.TitleFont = this.fntTitle_Outside;
            this.groupValues.TitleColor = this.clrTitleDefault;
            // Title shifted 100 pixels with an alignment coefficient of 0.5, as read by
            // Group_UniAdv.
            this.groupValues.TitleShift = 100f;
            this.groupValues.TitleAlignmentCoef = 0.5;
            // The three subgroups and four buttons become children of Values, so they move with it
            // and are limited by its frame.
            this.groupTop.ParentID = this.groupBtm.ParentID = this.groupInner.ParentID = this.btnFormat.ParentID = this.btnClr_Values.ParentID = this.btnFont_Values.ParentID = this.btnSetValues.ParentID = this.groupValues.ID;
            this.groupValues.ElementsLimitByFrame();
            this.groupValues.Location = ptLT;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Group draw callbacks: each paints only the graphical elements of its group, while the
        /// real text boxes paint themselves as controls.
        /// </summary>
        private void DrawElems_groupBtm(Graphics grfx)
        {
            this.checkboxShow_Btm.Draw(grfx);
        }

        private void DrawElems_groupInner(Graphics grfx)
        {
            this.checkboxShow_Inner.Draw(grfx);
            this.ccStep.Draw(grfx);
        }

        private void DrawElems_groupLines(Graphics grfx)
        {
            this.numLength_Ticks.Draw(grfx);
            this.numLength_Subticks.Draw(grfx);
            this.numSubIntervals.Draw(grfx);
            this.btnClr_Lines.Draw(grfx);
            this.btnFlipTicks_Hor.Draw(grfx);
        }

        private void DrawElems_groupTop(Graphics grfx)
        {
            this.checkboxShow_Top.Draw(grfx);
        }

        /// <summary>
        /// Subgroups are drawn before the buttons, so the buttons appear over any subgroup frame
        /// they overlap.
        /// </summary>
        private void DrawElems_groupValues(Graphics grfx)
        {
            this.groupTop.Draw(grfx);
            this.groupInner.Draw(grfx);
            this.groupBtm.Draw(grfx);
            this.btnSetValues.Draw(grfx);
            this.btnFormat.Draw(grfx);
            this.btnClr_Values.Draw(grfx);
            this.btnFont_Values.Draw(grfx);
        }

        /// <summary>
        /// Paints the flip-ticks button face: a horizontal double-headed arrow at three quarters of
        /// the height, and above it a vertical stroke with two short marks pointing left. For a
        /// 30x30 rect at the origin, the arrow runs along y 22.5 from x 4 to 26, the stroke is at x
        /// 15 from y 3 to 17.5, and the marks sit near y 7.8 and 12.7, each 5 pixels long.
        /// </summary>
        public void DrawFlipTicks_Hor_onBtn(Graphics grfx, RectangleF rc)
        {
            float num4 = rc.Top + ((rc.Height * 3f) / 4f);
            float num3 = num4 - 4f;
            float num5 = num4 + 4f;
            float num9 = rc.Left + 4f;
            float num8 = num9 + 4f;
            float num11 = rc.Right - 4f;
            float num10 = num11 - 4f;
            // Left arrowhead, widened by one pixel on each side; the right one below uses the
            // exact coordinates.
            grfx.FillPolygon(this.brushOnBtns, new PointF[] { new PointF(num9 - 1f, num4), new PointF(num8, num3 - 1f), new PointF(num8, num5 + 1f) });
            grfx.FillPolygon(this.brushOnBtns, new PointF[] { new PointF(num11, num4), new PointF(num10, num5), new PointF(num10, num3) });
            grfx.DrawLine(this.penOnBtns_2, num8, num4, num10 + 1f, num4);
            // Named x but holds a y coordinate: the top of the vertical stroke, 3 pixels below the
            // rect top.
            float x = rc.Top + 3f;
            float num12 = num4 - 5f;
            float num13 = (rc.Left + rc.Right) / 2f;
            grfx.DrawLine(this.penOnBtns_2, num13, x, num13, num12);
            float y = x + ((num12 - x) / 3f);
            grfx.DrawLine(this.penOnBtns_1, num13, y, num13 - 5f, y);
            y = num12 - ((num12 - x) / 3f);
            grfx.DrawLine(this.penOnBtns_1, num13, y, num13 - 5f, y);
        }

        /// <summary>
        /// Copies tick lengths and subinterval count from the scale into the numerics, then re-caps
        /// subtick length against the loaded tick length.
        /// </summary>
        private void FillGroupLines()
        {
            this.numLength_Ticks.Value = this.scaleSrc.TicksLength;
            this.numLength_Subticks.Value = this.scaleSrc.SubTicksLength;
            this.numSubIntervals.Value = this.scaleSrc.SubIntervals;
            this.SubticksRegulationByTicks();
        }

        /// <summary>
        /// The scale flips its own ticks; this form only raises Changed so the owner redraws.
        /// </summary>
        private void FlipTicks()
        {
            this.scaleSrc.FlipTicks();
            this.UpdateSourceForm();
        }

        /// <summary>
        /// The order matters. Layout is restored or built first; the logo depends on the final
        /// client height; the scale is told about this form; the form is positioned; the mover is
        /// filled; the controls are filled from the scale. bAfterInit turns true last.
        /// </summary>
        private void Form_Tuning_ScaleLinearVer_Uni_Load(object sender, EventArgs e)
        {
            this.RestoreFromRegistry();
            if (!this.bRestored)
            {
                this.DefaultView();
            }
            // The logo is 20 pixels square, 1 pixel from the left and bottom edges. Making it
            // non-resizable and immovable means only clicking it has any effect.
            this.btnLogo = new Button_Drawing_Uni(this, this.mover, new RectangleF(1f, (float)(base.ClientSize.Height - (this.fLogoSide + 1f)), this.fLogoSide, this.fLogoSide), new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
            this.btnLogo.Resizing = Resizing.None;
            this.btnLogo.Movable = false;
            this.scaleSrc.VerParamsForm = this;
            // Position is computed from the constructor's screen point and three quarters of the
            // primary screen's width and height.
            base.Location = Auxi_Common.FormPosition(this, this.ptMouseInit, (int)((Screen.PrimaryScreen.Bounds.Width * 3) / 4), (int)((Screen.PrimaryScreen.Bounds.Height * 3) / 4), 0);
            this.RenewMover();
            this.UpdateViewByScale();
            this.bAfterInit = true;
        }

        /// <summary>
        /// Frame-change callbacks pass a group's new frame to its elements as their limit area, so
        /// an element moved or squeezed beyond the frame disappears from view.
        /// </summary>
        private void FrameChanged_groupBtm(RectangleF rc)
        {
            this.checkboxShow_Btm.AreaOfLimit = rc;
            this.scValue_Btm.AreaOfLimit = rc;
        }

        private void FrameChanged_groupInner(RectangleF rc)
        {
            this.checkboxShow_Inner.AreaOfLimit = rc;
            this.ccStep.AreaOfLimit = rc;
        }

        private void FrameChanged_groupLines(RectangleF rc)
        {
            this.numLength_Ticks.AreaOfLimit = rc;
            this.numLength_Subticks.AreaOfLimit = rc;
            this.numSubIntervals.AreaOfLimit = rc;
            this.btnClr_Lines.AreaOfLimit = rc;
            this.btnFlipTicks_Hor.AreaOfLimit = rc;
        }

        private void FrameChanged_groupTop(RectangleF rc)
        {
            this.checkboxShow_Top.AreaOfLimit = rc;
            this.scValue_Top.AreaOfLimit = rc;
        }

        /// <summary>
        /// Besides limiting its direct children, the outer frame limits each subgroup's own
        /// elements by both frames. If a subgroup frame lies inside rc, that frame is used.
        /// Otherwise the overlap is used: for example rc (0,0,100,300) and a Top frame
        /// (20,20,150,80) give (20,20,80,80).
        /// </summary>
        private void FrameChanged_groupValues(RectangleF rc)
        {
            this.groupTop.AreaOfLimit = rc;
            this.groupInner.AreaOfLimit = rc;
            this.groupBtm.AreaOfLimit = rc;
            this.btnSetValues.AreaOfLimit = rc;
            this.btnFormat.AreaOfLimit = rc;
            this.btnClr_Values.AreaOfLimit = rc;
            this.btnFont_Values.AreaOfLimit = rc;
            if (rc.Contains(this.groupTop.FrameArea))
            {
                this.checkboxShow_Top.AreaOfLimit = this.groupTop.FrameArea;
                this.scValue_Top.AreaOfLimit = this.groupTop.FrameArea;
            }
            else
            {
                RectangleF rg = RectangleF.Intersect(rc, this.groupTop.FrameArea);
                this.checkboxShow_Top.AreaOfLimit = rg;
                this.scValue_Top.AreaOfLimit = rg;
            }
            if (rc.Contains(this.groupBtm.FrameArea))
            {
                this.checkboxShow_Btm.AreaOfLimit = this.groupBtm.FrameArea;
                this.scValue_Btm.AreaOfLimit = this.groupBtm.FrameArea;
            }
            else
            {
                RectangleF ef2 = RectangleF.Intersect(rc, this.groupBtm.FrameArea);
                this.checkboxShow_Btm.AreaOfLimit = ef2;
                this.scValue_Btm.AreaOfLimit = ef2;
            }
            if (rc.Contains(this.groupInner.FrameArea))
            {
                this.checkboxShow_Inner.AreaOfLimit = this.groupInner.FrameArea;
                this.ccStep.AreaOfLimit = this.groupInner.FrameArea;
            }
            else
            {
                RectangleF ef3 = RectangleF.Intersect(rc, this.groupInner.FrameArea);
                this.checkboxShow_Inner.AreaOfLimit = ef3;
                this.ccStep.AreaOfLimit = ef3;
            }
        }

        /// <summary>
        /// Drawn in this order, so later items cover earlier ones: info, logo, sample, then the
        /// Lines and Values groups.
        /// </summary>
        private void Form_Tuning_ScaleLinearVer_Uni_Paint(object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            this.info.Draw(grfx);
            this.btnLogo.Draw(grfx);
            this.positioningSample.Draw(grfx);
            this.groupLines.Draw(grfx);
            this.groupValues.Draw(grfx);
        }

        /// <summary>
        /// Each group registers itself at iPos and then asks its elements to register at the same
        /// position. Elements inserted later at that position end up ahead of the group frame in
        /// the mover's order.
        /// </summary>
        private void IntoMover_groupBtm(Mover mv, int iPos)
        {
            mv.Insert(iPos, this.groupBtm);
            this.checkboxShow_Btm.IntoMover(mv, iPos);
            this.scValue_Btm.IntoMover(mv, iPos);
        }

        private void IntoMover_groupInner(Mover mv, int iPos)
        {
            mv.Insert(iPos, this.groupInner);
            this.checkboxShow_Inner.IntoMover(mv, iPos);
            this.ccStep.IntoMover(mv, iPos);
        }

        private void IntoMover_groupLines(Mover mv, int iPos)
        {
            mv.Insert(iPos, this.groupLines);
            this.numLength_Ticks.IntoMover(mv, iPos);
            this.numLength_Subticks.IntoMover(mv, iPos);
            this.numSubIntervals.IntoMover(mv, iPos);
            this.btnClr_Lines.IntoMover(mv, iPos);
            this.btnFlipTicks_Hor.IntoMover(mv, iPos);
        }

        private void IntoMover_groupTop(Mover mv, int iPos)
        {
            mv.Insert(iPos, this.groupTop);
            this.checkboxShow_Top.IntoMover(mv, iPos);
            this.scValue_Top.IntoMover(mv, iPos);
        }

        /// <summary>
        /// The Values group registers itself, its three subgroups (each bringing its own elements)
        /// and its four buttons.
        /// </summary>
        private void IntoMover_groupValues(Mover mv, int iPos)
        {
            mv.Insert(iPos, this.groupValues);
            this.groupTop.IntoMover(mv, iPos);
            this.groupInner.IntoMover(mv, iPos);
            this.groupBtm.IntoMover(mv, iPos);
            this.btnSetValues.IntoMover(mv, iPos);
            this.btnFormat.IntoMover(mv, iPos);
            this.btnClr_Values.IntoMover(mv, iPos);
            this.btnFont_Values.IntoMover(mv, iPos);
        }

        /// <summary>
        /// Designer-built setup. It creates the context menus and wires their items to the Click_*
        /// handlers. It gives the three text boxes menuOnControl and MouseDown_Control, and wires
        /// the form's load, paint, mouse, resize, menu-change and closing events.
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
            this.menuOnSample = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miHor_Sample = new System.Windows.Forms.ToolStripMenuItem();
            this.miVer_Sample = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnControl.SuspendLayout();
            this.menuOnGroup_Uni.SuspendLayout();
            this.menuOnGroup_UniAdv.SuspendLayout();
            this.menuOnButton.SuspendLayout();
            this.menuOnCheckBox.SuspendLayout();
            this.menuOnNumeric.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.menuOnSample.SuspendLayout();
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
            this.miModify_Info.Size = new System.Drawing.Size(127, 22);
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
            this.menuOnEmpty.Size = new System.Drawing.Size(194, 54);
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
            this.textStep.Location = new System.Drawing.Point(80, 151);
            this.textStep.MaximumSize = new System.Drawing.Size(100, 50);
            this.textStep.MaxLength = 20;
            this.textStep.MinimumSize = new System.Drawing.Size(30, 20);
            this.textStep.Name = "textStep";
            this.textStep.Size = new System.Drawing.Size(90, 22);
            this.textStep.TabIndex = 126;
            this.textStep.Text = "textStep";
            this.textStep.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
            // 
            // textRB
            // 
            this.textRB.ContextMenuStrip = this.menuOnControl;
            this.textRB.Location = new System.Drawing.Point(80, 213);
            this.textRB.MaximumSize = new System.Drawing.Size(100, 50);
            this.textRB.MaxLength = 20;
            this.textRB.MinimumSize = new System.Drawing.Size(30, 20);
            this.textRB.Name = "textRB";
            this.textRB.Size = new System.Drawing.Size(90, 22);
            this.textRB.TabIndex = 127;
            this.textRB.Text = "textRB";
            this.textRB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
            // 
            // textLT
            // 
            this.textLT.ContextMenuStrip = this.menuOnControl;
            this.textLT.Location = new System.Drawing.Point(80, 69);
            this.textLT.MaximumSize = new System.Drawing.Size(100, 50);
            this.textLT.MaxLength = 20;
            this.textLT.MinimumSize = new System.Drawing.Size(30, 20);
            this.textLT.Name = "textLT";
            this.textLT.Size = new System.Drawing.Size(90, 22);
            this.textLT.TabIndex = 125;
            this.textLT.Text = "textLT";
            this.textLT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
            // 
            // menuOnSample
            // 
            this.menuOnSample.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHor_Sample,
            this.miVer_Sample});
            this.menuOnSample.Name = "menuOnSample";
            this.menuOnSample.Size = new System.Drawing.Size(155, 48);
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
            // Form_Tuning_ScaleLinearVer_Uni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 511);
            this.Controls.Add(this.textStep);
            this.Controls.Add(this.textRB);
            this.Controls.Add(this.textLT);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_ScaleLinearVer_Uni";
            this.ShowIcon = false;
            this.Text = "Vertical scale";
            this.Load += new System.EventHandler(this.Form_Tuning_ScaleLinearVer_Uni_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form_Tuning_ScaleLinearVer_Uni_Paint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnControl.ResumeLayout(false);
            this.menuOnGroup_Uni.ResumeLayout(false);
            this.menuOnGroup_UniAdv.ResumeLayout(false);
            this.menuOnButton.ResumeLayout(false);
            this.menuOnCheckBox.ResumeLayout(false);
            this.menuOnNumeric.ResumeLayout(false);
            this.menuOnComment.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnSample.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Remembers which real text box was pressed. Its right-click opens menuOnControl, whose
        /// font item then edits this control.
        /// </summary>
        private void MouseDown_Control(object sender, MouseEventArgs e)
        {
            this.ctrlPressed = sender as Control;
        }

        /// <summary>
        /// Keeps the logo pinned to the bottom-left corner. The guard matters because ClientSize is
        /// set during restore and default view, before btnLogo exists.
        /// </summary>
        private void OnClientSizeChanged(object sender, EventArgs e)
        {
            if (this.bAfterInit)
            {
                this.btnLogo.Location = new PointF(1f, (float)(base.ClientSize.Height - (this.fLogoSide + 1f)));
                base.Invalidate();
            }
        }

        /// <summary>
        /// Assigning a menu to ContextMenuStrip is how mouse-up requests a menu; this handler then
        /// closes any open tuning forms and shows the menu at the screen point of the mouse down.
        /// Clearing it to null also raises this event, which the null test ignores.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (base.ContextMenuStrip != null)
            {
                this.CloseTuningForms();
                base.ContextMenuStrip.Show(this.PointToScreen(this.ptMouse_Down));
            }
        }

        /// <summary>
        /// Closes open tuning forms, detaches from the scale so it no longer refers to this form,
        /// and stores the current layout for the next opening.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            this.CloseTuningForms();
            this.scaleSrc.VerParamsForm = null;
            this.SaveIntoRegistry();
        }

        /// <summary>
        /// Stores the press point, lets the mover find an object under it, and dispatches by object
        /// type to the matching field and its Press. The first matching type test wins, so the
        /// order of these tests decides which field an object lands in. The menu is always cleared
        /// at the end, so the next assignment in OnMouseUp is a real change and raises
        /// OnContextMenuChanged even if it is the same menu.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            this.ptMouse_Down = e.Location;
            if (this.mover.Catch(e.Location, e.Button))
            {
                GraphicalObject caughtSource = this.mover.CaughtSource;
                int caughtNode = this.mover.CaughtNode;
                if (caughtSource is Group_UniAdv)
                {
                    this.groupPressed_Adv = caughtSource as Group_UniAdv;
                    this.groupPressed_Adv.Press(e.Location, e.Button, caughtNode);
                }
                else if (caughtSource is Group_Uni)
                {
                    this.groupPressed_Uni = caughtSource as Group_Uni;
                    this.groupPressed_Uni.Press(e.Location, e.Button, caughtNode);
                }
                else if (caughtSource is Button_Uni)
                {
                    this.btnPressed = caughtSource as Button_Uni;
                    this.btnPressed.Press(e.Location, e.Button, caughtNode);
                    // Repaints at once so the pressed button shows its pressed look.
                    Invalidate();
                }
                else if (caughtSource is CheckBox_Uni)
                {
                    this.checkboxPressed = caughtSource as CheckBox_Uni;
                    this.checkboxPressed.Press(e.Location, e.Button, caughtNode);
                }
                else if (caughtSource is NumericUpDown_Uni)
                {
                    this.numericPressed = caughtSource as NumericUpDown_Uni;
                    this.numericPressed.Press(e.Location, e.Button, caughtNode);
                }
                else if (caughtSource is Comment_toRectangle_Uni)
                {
                    this.cmntPressed = caughtSource as Comment_toRectangle_Uni;
                    this.cmntPressed.Press(e.Location, e.Button, caughtNode);
                }
                else if (caughtSource is Control_Solitary_Uni)
                {
                    this.scPressed = caughtSource as Control_Solitary_Uni;
                    this.scPressed.Press(e.Location, e.Button, caughtNode);
                }
                else if (caughtSource is Control_FreeComment_Uni)
                {
                    this.ccStep.Press(e.Location, e.Button, caughtNode);
                }
                else if (caughtSource is TextPositioning)
                {
                    this.positioningSample.Press(e.Location, e.Button, caughtNode);
                    // A left click on one of the sample's nodes numbered below Node_Text picks
                    // that node as the new text basis. The node number is cast straight into
                    // TextBasis, and the new anchor-to-basis angle, distance and basis are copied
                    // into the scale.
                    if ((caughtNode < TextPositioning.Node_Text) && (e.Button == MouseButtons.Left))
                    {
                        this.positioningSample.TextBasis = (TextBasis)caughtNode;
                        this.scaleSrc.TextPositioning(this.positioningSample.AngleAnchorToBasis, this.positioningSample.DistanceAnchorToBasis, this.positioningSample.TextBasis);
                        this.UpdateSourceForm();
                        Invalidate();
                    }
                }
                else if (caughtSource is Info_Resizable)
                {
                    this.info.Press(e.Location, e.Button, caughtNode);
                }
            }
            // Runs for every mouse down, caught object or not.
            base.ContextMenuStrip = null;
        }

        /// <summary>
        /// Only acts while the mover is dragging something. Moving the sample copies its geometry
        /// into the scale, and everything else re-limits subgroup elements and refits all groups.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (this.mover.Move(e.Location))
            {
                GraphicalObject caughtSource = this.mover.CaughtSource;
                int caughtNode = this.mover.CaughtNode;
                if (caughtSource is TextPositioning)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // A left drag of the basis nodes or the text itself moves the text
                        // relative to the anchor, so the scale gets the new angle, distance and
                        // basis.
                        if (caughtNode <= TextPositioning.Node_Text)
                        {
                            this.scaleSrc.TextPositioning(this.positioningSample.AngleAnchorToBasis, this.positioningSample.DistanceAnchorToBasis, this.positioningSample.TextBasis);
                        }
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        // A right drag rotates the sample; its angle becomes the angle of the
                        // scale's numbers.
                        this.scaleSrc.TextAngle = this.positioningSample.Angle;
                    }
                    this.UpdateSourceForm();
                }
                else
                {
                    RectangleF ef;
                    // RectangleF.Intersect gives RectangleF.Empty when frames do not overlap. In
                    // that case the Values frame alone limits the subgroup's elements; otherwise
                    // the overlap of the two frames does.
                    if (RectangleF.Intersect(this.groupTop.FrameArea, this.groupValues.FrameArea) != RectangleF.Empty)
                    {
                        ef = RectangleF.Intersect(this.groupTop.FrameArea, this.groupValues.FrameArea);
                        this.checkboxShow_Top.AreaOfLimit = ef;
                        this.scValue_Top.AreaOfLimit = ef;
                    }
                    else
                    {
                        this.checkboxShow_Top.AreaOfLimit = this.groupValues.FrameArea;
                        this.scValue_Top.AreaOfLimit = this.groupValues.FrameArea;
                    }
                    if (RectangleF.Intersect(this.groupBtm.FrameArea, this.groupValues.FrameArea) != RectangleF.Empty)
                    {
                        ef = RectangleF.Intersect(this.groupBtm.FrameArea, this.groupValues.FrameArea);
                        this.checkboxShow_Btm.AreaOfLimit = ef;
                        this.scValue_Btm.AreaOfLimit = ef;
                    }
                    else
                    {
                        this.checkboxShow_Btm.AreaOfLimit = this.groupValues.FrameArea;
                        this.scValue_Btm.AreaOfLimit = this.groupValues.FrameArea;
                    }
                    if (RectangleF.Intersect(this.groupInner.FrameArea, this.groupValues.FrameArea) != RectangleF.Empty)
                    {
                        ef = RectangleF.Intersect(this.groupInner.FrameArea, this.groupValues.FrameArea);
                        this.checkboxShow_Inner.AreaOfLimit = ef;
                        this.ccStep.AreaOfLimit = ef;
                    }
                    else
                    {
                        this.checkboxShow_Inner.AreaOfLimit = this.groupValues.FrameArea;
                        this.ccStep.AreaOfLimit = this.groupValues.FrameArea;
                    }
                }
                this.UpdateAllGroups();
                Invalidate();
            }
        }

        /// <summary>
        /// Releases the mover and acts by button. A left click on buttons, checkboxes and numerics
        /// runs their action; a right click assigns the context menu for the released object's
        /// type, or the form's empty-area menu when nothing was caught. Clicks count only when the
        /// pointer moved at most 3 pixels, so a drag never triggers an action or a menu.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            this.ptMouse_Up = e.Location;
            double num = Auxi_Geometry.Distance(this.ptMouse_Down, this.ptMouse_Up);
            int iNode;
            int iPart;
            if (this.mover.Release(out iNode, out iPart))
            {
                GraphicalObject releasedSource = this.mover.ReleasedSource;
                long iD = releasedSource.ID;
                if (e.Button == MouseButtons.Left)
                {
                    // Uses btnPressed, the button OnMouseDown stored, for the enabled test. The
                    // action runs only for a release on the button body, and the IDs decide which
                    // action.
                    if ((releasedSource is Button_Uni) && this.btnPressed.Enabled)
                    {
                        if ((iPart == Button_Uni.Node_Body) && (num <= 3.0))
                        {
                            if (iD == this.btnSetValues.ID)
                            {
                                this.Trio_Correct();
                            }
                            else if (iD == this.btnClr_Values.ID)
                            {
                                this.ChangeNumbersColor();
                            }
                            else if (iD == this.btnFont_Values.ID)
                            {
                                this.ChangeNumbersFont();
                            }
                            else if (iD == this.btnFormat.ID)
                            {
                                this.SelectNumbersFormat();
                            }
                            else if (iD == this.btnClr_Lines.ID)
                            {
                                this.ChangeLinesColor();
                            }
                            else if (iD == this.btnFlipTicks_Hor.ID)
                            {
                                this.FlipTicks();
                            }
                            else if (iD == this.btnLogo.ID)
                            {
                                this.ShowAboutLibrary();
                            }
                        }
                        // The pressed look is cleared and the mover rebuilt after any left release
                        // on an enabled button, dragged or not.
                        this.btnPressed.Pressed = false;
                        this.RenewMover();
                    }
                    else if ((releasedSource is CheckBox_Uni) && (this.checkboxPressed.Enabled && (num <= 3.0)))
                    {
                        // The checkbox state is flipped here rather than by the checkbox itself.
                        // The new state goes to the matching show flag of the scale, and then the
                        // Values buttons are re-enabled or disabled.
                        bool flag = this.checkboxPressed.Checked = !this.checkboxPressed.Checked;
                        if (iD == this.checkboxShow_Top.ID)
                        {
                            this.scaleSrc.ShowNumberLT = flag;
                        }
                        else if (iD == this.checkboxShow_Inner.ID)
                        {
                            this.scaleSrc.ShowNumbersInner = flag;
                        }
                        else if (iD == this.checkboxShow_Btm.ID)
                        {
                            this.scaleSrc.ShowNumberRB = flag;
                        }
                        this.EnableStatus_AllElements();
                        this.UpdateSourceForm();
                        Invalidate();
                    }
                    else if ((releasedSource is NumericUpDown_Uni) && this.numericPressed.Enabled)
                    {
                        // Only releases on the slider or the arrows change a value. For ticks, the
                        // subtick cap is then recomputed so subticks stay the required amount
                        // shorter.
                        if (((iPart == NumericUpDown_Uni.Node_Slider) || (iPart == NumericUpDown_Uni.Node_ArrowUp)) || (iPart == NumericUpDown_Uni.Node_ArrowDown))
                        {
                            this.numericPressed.Release();
                            if (iD == this.numLength_Ticks.ID)
                            {
                                this.scaleSrc.TicksLength = this.numLength_Ticks.Value;
                                this.SubticksRegulationByTicks();
                            }
                            else if (iD == this.numLength_Subticks.ID)
                            {
                                this.scaleSrc.SubTicksLength = this.numLength_Subticks.Value;
                            }
                            else if (iD == this.numSubIntervals.ID)
                            {
                                this.scaleSrc.SubIntervals = this.numSubIntervals.Value;
                            }
                            this.UpdateSourceForm();
                            Invalidate();
                        }
                    }
                    else if (releasedSource is TextPositioning)
                    {
                        this.positioningSample.Release();
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // The sample is released on any right release; menus follow only when the
                    // movement was small.
                    if (releasedSource is TextPositioning)
                    {
                        this.positioningSample.Release();
                    }
                    if (num <= 3.0)
                    {
                        if (releasedSource is Button_Uni)
                        {
                            Button_Uni uni = releasedSource as Button_Uni;
                            // Only the two text buttons get a menu; the drawing buttons and the
                            // logo have none.
                            if ((iD == this.btnFormat.ID) || (iD == this.btnSetValues.ID))
                            {
                                this.btnTextPressed = uni as Button_Text_Uni;
                                base.ContextMenuStrip = this.menuOnButton;
                            }
                        }
                        else if (releasedSource is Group_UniAdv)
                        {
                            base.ContextMenuStrip = this.menuOnGroup_UniAdv;
                        }
                        else if (releasedSource is Group_Uni)
                        {
                            base.ContextMenuStrip = this.menuOnGroup_Uni;
                        }
                        else if (releasedSource is CheckBox_Uni)
                        {
                            base.ContextMenuStrip = this.menuOnCheckBox;
                        }
                        else if (releasedSource is NumericUpDown_Uni)
                        {
                            base.ContextMenuStrip = this.menuOnNumeric;
                        }
                        else if (releasedSource is Comment_toRectangle_Uni)
                        {
                            base.ContextMenuStrip = this.menuOnComment;
                        }
                        else if (releasedSource is TextPositioning)
                        {
                            base.ContextMenuStrip = this.menuOnSample;
                        }
                        else if (releasedSource is Info_Resizable)
                        {
                            base.ContextMenuStrip = this.menuOnInfo;
                        }
                    }
                }
            }
            else if ((e.Button == MouseButtons.Right) && (num <= 3.0))
            {
                base.ContextMenuStrip = this.menuOnEmpty;
            }
        }

        /// <summary>
        /// Checks and disables Horizontal when the sample angle, rounded to whole degrees, is a
        /// multiple of 180, and does the same for Vertical when the angle plus 90 is. For example,
        /// 0 and 180 count as horizontal, while 90 and 270 count as vertical since 180 and 360 are
        /// multiples of 180.
        /// </summary>
        private void Opening_menuOnSample(object sender, CancelEventArgs e)
        {
            ToolStripItemCollection items = this.menuOnSample.Items;
            bool flag = (Convert.ToInt32(this.positioningSample.Angle_Degree) % 180) == 0;
            bool flag2 = (Convert.ToInt32((double)(this.positioningSample.Angle_Degree + 90.0)) % 180) == 0;
            ((ToolStripMenuItem)items["miHor_Sample"]).Checked = flag;
            items["miHor_Sample"].Enabled = !flag;
            ((ToolStripMenuItem)items["miVer_Sample"]).Checked = flag2;
            items["miVer_Sample"].Enabled = !flag2;
        }

        /// <summary>
        /// Callback handed to every Modify dialog. It refits all Values groups and repaints after
        /// the dialog changes an element.
        /// </summary>
        private void ParamsChanged(object sender, EventArgs ea)
        {
            this.UpdateAllGroups();
            base.Invalidate();
        }

        /// <summary>
        /// Empties the mover and registers the top-level objects, each at position 0. Later calls
        /// therefore sit ahead of earlier ones: the Values group with its contents comes first and
        /// info last. The repaint is skipped during load.
        /// </summary>
        private void RenewMover()
        {
            this.mover.Clear();
            this.info.IntoMover(this.mover, 0);
            this.btnLogo.IntoMover(this.mover, 0);
            this.positioningSample.IntoMover(this.mover, 0);
            this.groupLines.IntoMover(this.mover, 0);
            this.groupValues.IntoMover(this.mover, 0);
            if (this.bAfterInit)
            {
                base.Invalidate();
            }
        }

        /// <summary>
        /// Reads the layout saved by SaveIntoRegistry: client size and font from Main, then each
        /// element by name. Each stage runs only if everything before it was read; groups are read
        /// after their elements because their delegates refer to those elements. bRestored becomes
        /// true only when the sample, read last, is present. Any exception leaves bRestored false,
        /// and Load then builds the default view, which recreates every element.
        /// </summary>
        private void RestoreFromRegistry()
        {
            string str = Auxi_DLL_Internal.PathDefinedByExecutable();
            str = str + "Form_Tuning_ScaleLinearVer_Uni";
            RegistryKey key = null;
            try
            {
                key = Registry.CurrentUser.OpenSubKey(str);
                if (key != null)
                {
                    string[] strArray = (string[])key.GetValue("Main");
                    // The Main value must hold exactly the six entries SaveIntoRegistry writes:
                    // version, width, height, font name, size and style.
                    if (((strArray != null) && (strArray.Length == 6)) && (Convert.ToInt32(strArray[0]) == 0x337))
                    {
                        // Size is read from entries 1 and 2 and the font from entries 3 onward,
                        // matching the order SaveIntoRegistry writes them.
                        base.ClientSize = Auxi_Convert.ToSize(strArray, 1);
                        this.fntSelected = Auxi_Convert.ToFont(strArray, 3);
                        this.info = Info_Resizable.FromRegistry(this, this.mover, key, "Info");
                        // The title fonts are rebuilt from the restored font before any group is
                        // read.
                        if ((this.fntSelected != null) && (this.info != null))
                        {
                            this.TitleFonts();
                            this.checkboxShow_Top = CheckBox_Uni.FromRegistry(this, this.mover, key, "checkboxShow_Top");
                            this.scValue_Top = Control_Solitary_Uni.FromRegistry(this, this.mover, key, "scValue_Top", this.textLT);
                            if ((this.checkboxShow_Top != null) && (this.scValue_Top != null))
                            {
                                this.groupTop = Group_UniAdv.FromRegistry(this, this.mover, key, "groupTop", new Delegate_Bounds(this.ElemsArea_groupTop), new Delegate_Bounds(this.AreaInView_groupTop), new Delegate_Draw(this.DrawElems_groupTop), new Delegate_Move(this.SynchroMove_groupTop), new Delegate_Rect(this.FrameChanged_groupTop), new Delegate_IntoMover(this.IntoMover_groupTop));
                                if (this.groupTop != null)
                                {
                                    this.checkboxShow_Inner = CheckBox_Uni.FromRegistry(this, this.mover, key, "checkboxShow_Inner");
                                    this.ccStep = Control_FreeComment_Uni.FromRegistry(this, this.mover, key, "ccStep", this.textStep);
                                    if ((this.checkboxShow_Inner != null) && (this.ccStep != null))
                                    {
                                        this.groupInner = Group_UniAdv.FromRegistry(this, this.mover, key, "groupInner", new Delegate_Bounds(this.ElemsArea_groupInner), new Delegate_Bounds(this.AreaInView_groupInner), new Delegate_Draw(this.DrawElems_groupInner), new Delegate_Move(this.SynchroMove_groupInner), new Delegate_Rect(this.FrameChanged_groupInner), new Delegate_IntoMover(this.IntoMover_groupInner));
                                        if (this.groupInner != null)
                                        {
                                            this.checkboxShow_Btm = CheckBox_Uni.FromRegistry(this, this.mover, key, "checkboxShow_Btm");
                                            this.scValue_Btm = Control_Solitary_Uni.FromRegistry(this, this.mover, key, "scValue_Btm", this.textRB);
                                            if ((this.checkboxShow_Btm != null) && (this.scValue_Btm != null))
                                            {
                                                this.groupBtm = Group_UniAdv.FromRegistry(this, this.mover, key, "groupBtm", new Delegate_Bounds(this.ElemsArea_groupBtm), new Delegate_Bounds(this.AreaInView_groupBtm), new Delegate_Draw(this.DrawElems_groupBtm), new Delegate_Move(this.SynchroMove_groupBtm), new Delegate_Rect(this.FrameChanged_groupBtm), new Delegate_IntoMover(this.IntoMover_groupBtm));
                                                if (this.groupBtm != null)
                                                {
                                                    this.btnSetValues = Button_Text_Uni.FromRegistry(this, this.mover, key, "btnSetValues");
                                                    this.btnClr_Values = Button_Drawing_Uni.FromRegistry(this, this.mover, key, "btnClr_Values", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                                                    this.btnFont_Values = Button_Drawing_Uni.FromRegistry(this, this.mover, key, "btnFont_Values", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
                                                    this.btnFormat = Button_Text_Uni.FromRegistry(this, this.mover, key, "btnFormat");
                                                    if (((this.btnSetValues != null) && (this.btnClr_Values != null)) && ((this.btnFont_Values != null) && (this.btnFormat != null)))
                                                    {
                                                        this.groupValues = Group_UniAdv.FromRegistry(this, this.mover, key, "groupValues", new Delegate_Bounds(this.ElemsArea_groupValues), new Delegate_Bounds(this.AreaInView_groupValues), new Delegate_Draw(this.DrawElems_groupValues), new Delegate_Move(this.SynchroMove_groupValues), new Delegate_Rect(this.FrameChanged_groupValues), new Delegate_IntoMover(this.IntoMover_groupValues));
                                                        if (this.groupValues != null)
                                                        {
                                                            this.numLength_Ticks = NumericUpDown_Uni.FromRegistry(this, this.mover, key, "numLength_Ticks");
                                                            this.numLength_Subticks = NumericUpDown_Uni.FromRegistry(this, this.mover, key, "numLength_Subticks");
                                                            this.numSubIntervals = NumericUpDown_Uni.FromRegistry(this, this.mover, key, "numSubIntervals");
                                                            this.btnClr_Lines = Button_Drawing_Uni.FromRegistry(this, this.mover, key, "btnClr_Lines", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                                                            this.btnFlipTicks_Hor = Button_Drawing_Uni.FromRegistry(this, this.mover, key, "btnFlipTicks_Hor", new Delegate_DrawInRect(this.DrawFlipTicks_Hor_onBtn));
                                                            if ((((this.numLength_Ticks != null) && (this.numLength_Subticks != null)) && (this.numSubIntervals != null)) && ((this.btnClr_Lines != null) && (this.btnFlipTicks_Hor != null)))
                                                            {
                                                                this.groupLines = Group_Uni.FromRegistry(this, this.mover, key, "groupLines", new Delegate_Bounds(this.ElemsArea_groupLines), new Delegate_Draw(this.DrawElems_groupLines), new Delegate_Move(this.SynchroMove_groupLines), new Delegate_Rect(this.FrameChanged_groupLines), new Delegate_IntoMover(this.IntoMover_groupLines));
                                                                if (this.groupLines != null)
                                                                {
                                                                    this.positioningSample = TextPositioning.FromRegistry(this, this.mover, key, "positioningSample");
                                                                    if (this.positioningSample != null)
                                                                    {
                                                                        this.bRestored = true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    key.Close();
                }
            }
            catch
            {
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }

        /// <summary>
        /// Passed to each Group_UniAdv as its second bounds delegate. It returns the real text
        /// box's bounds, while ElemsArea_* returns the graphical elements' area.
        /// </summary>
        private RectangleF AreaInView_groupBtm()
        {
            return this.scValue_Btm.Control.Bounds;
        }

        private RectangleF AreaInView_groupInner()
        {
            return this.ccStep.Control.Bounds;
        }

        private RectangleF AreaInView_groupTop()
        {
            return this.scValue_Top.Control.Bounds;
        }

        /// <summary>
        /// Union of the three text boxes, so the Values group gets the area taken by all ordinary
        /// controls inside it.
        /// </summary>
        private RectangleF AreaInView_groupValues()
        {
            return RectangleF.Union(RectangleF.Union((RectangleF)this.scValue_Top.Control.Bounds, (RectangleF)this.scValue_Btm.Control.Bounds), (RectangleF)this.ccStep.Control.Bounds);
        }

        /// <summary>
        /// Area of a group's elements, used at creation to size the frame and passed to the group
        /// as its element-bounds delegate.
        /// </summary>
        private RectangleF ElemsArea_groupBtm()
        {
            return RectangleF.Union(this.checkboxShow_Btm.RectAround, this.scValue_Btm.RectAround);
        }

        private RectangleF ElemsArea_groupInner()
        {
            return RectangleF.Union(this.checkboxShow_Inner.RectAround, this.ccStep.RectAround);
        }

        private RectangleF ElemsArea_groupLines()
        {
            return RectangleF.Union(RectangleF.Union(RectangleF.Union(RectangleF.Union(this.btnClr_Lines.RectAround, this.btnFlipTicks_Hor.RectAround), this.numLength_Ticks.RectAround), this.numLength_Subticks.RectAround), this.numSubIntervals.RectAround);
        }

        private RectangleF ElemsArea_groupTop()
        {
            return RectangleF.Union(this.checkboxShow_Top.RectAround, this.scValue_Top.RectAround);
        }

        /// <summary>
        /// The three subgroups enter through their own RectAround, so their frames and titles
        /// count, not just their inner elements.
        /// </summary>
        private RectangleF ElemsArea_groupValues()
        {
            return RectangleF.Union(RectangleF.Union(RectangleF.Union(RectangleF.Union(RectangleF.Union(RectangleF.Union(this.groupTop.RectAround, this.groupInner.RectAround), this.groupBtm.RectAround), this.btnSetValues.RectAround), this.btnFormat.RectAround), this.btnClr_Values.RectAround), this.btnFont_Values.RectAround);
        }

        /// <summary>
        /// Writes the layout under the current user's key named after the executable path plus the
        /// form name. Main stores version, client width and height, font name, size in points and
        /// style as a multi-string. Every element is then saved under the name RestoreFromRegistry
        /// reads. Exceptions are swallowed, so closing proceeds even if saving fails.
        /// </summary>
        private void SaveIntoRegistry()
        {
            string str = MoveGraphLibrary.Auxi_DLL_Internal.PathDefinedByExecutable();
            str = str + "Form_Tuning_ScaleLinearVer_Uni";
            RegistryKey key = null;
            try
            {
                key = Registry.CurrentUser.CreateSubKey(str);
                if (key != null)
                {
                    key.SetValue("Main", new string[] { this.m_version.ToString(), base.ClientSize.Width.ToString(), base.ClientSize.Height.ToString(), this.fntSelected.Name, this.fntSelected.SizeInPoints.ToString(), ((int)this.fntSelected.Style).ToString() }, RegistryValueKind.MultiString);
                    this.info.IntoRegistry(key, "Info");
                    this.checkboxShow_Top.IntoRegistry(key, "checkboxShow_Top");
                    this.scValue_Top.IntoRegistry(key, "scValue_Top");
                    this.groupTop.IntoRegistry(key, "groupTop");
                    this.checkboxShow_Inner.IntoRegistry(key, "checkboxShow_Inner");
                    this.ccStep.IntoRegistry(key, "ccStep");
                    this.groupInner.IntoRegistry(key, "groupInner");
                    this.checkboxShow_Btm.IntoRegistry(key, "checkboxShow_Btm");
                    this.scValue_Btm.IntoRegistry(key, "scValue_Btm");
                    this.groupBtm.IntoRegistry(key, "groupBtm");
                    this.btnSetValues.IntoRegistry(key, "btnSetValues");
                    this.btnClr_Values.IntoRegistry(key, "btnClr_Values");
                    this.btnFont_Values.IntoRegistry(key, "btnFont_Values");
                    this.btnFormat.IntoRegistry(key, "btnFormat");
                    this.groupValues.IntoRegistry(key, "groupValues");
                    this.numLength_Ticks.IntoRegistry(key, "numLength_Ticks");
                    this.numLength_Subticks.IntoRegistry(key, "numLength_Subticks");
                    this.numSubIntervals.IntoRegistry(key, "numSubIntervals");
                    this.btnClr_Lines.IntoRegistry(key, "btnClr_Lines");
                    this.btnFlipTicks_Hor.IntoRegistry(key, "btnFlipTicks_Hor");
                    this.groupLines.IntoRegistry(key, "groupLines");
                    this.positioningSample.IntoRegistry(key, "positioningSample");
                }
            }
            catch
            {
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }

        /// <summary>
        /// The info tuning dialog opens at the screen point of the mouse release that requested the
        /// menu.
        /// </summary>
        private void Click_miModify_Info(object sender, EventArgs e)
        {
            this.info.Modify(new EventHandler(this.ParamsChanged), PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// Applies the chosen font to every text element and the info. It rebuilds the title fonts,
        /// but assigns the plain selected font to the group titles here. Groups are refitted to the
        /// new text sizes, and the mover is renewed because elements changed size.
        /// </summary>
        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog dialog = new FontDialog();
            dialog.Font = this.fntSelected;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.fntSelected = dialog.Font;
                this.TitleFonts();
                this.checkboxShow_Top.Font = this.fntSelected;
                this.scValue_Top.Control.Font = this.fntSelected;
                this.groupTop.TitleFont = this.fntSelected;
                this.checkboxShow_Inner.Font = this.fntSelected;
                this.ccStep.Control.Font = this.fntSelected;
                this.groupInner.TitleFont = this.fntSelected;
                this.checkboxShow_Btm.Font = this.fntSelected;
                this.scValue_Btm.Control.Font = this.fntSelected;
                this.groupBtm.TitleFont = this.fntSelected;
                this.btnSetValues.Font = this.fntSelected;
                this.btnFormat.Font = this.fntSelected;
                this.groupValues.TitleFont = this.fntSelected;
                this.numLength_Ticks.Font = this.fntSelected;
                this.numLength_Subticks.Font = this.fntSelected;
                this.numSubIntervals.Font = this.fntSelected;
                this.groupLines.TitleFont = this.fntSelected;
                this.info.Font = this.fntSelected;
                this.UpdateAllGroups();
                this.RenewMover();
            }
        }

        /// <summary>
        /// Makes the sample horizontal and copies its angle into the scale as the text angle; the
        /// Vertical item below does the same for a vertical sample.
        /// </summary>
        private void Click_miHor_Sample(object sender, EventArgs e)
        {
            this.positioningSample.Horizontal = true;
            this.scaleSrc.TextAngle = this.positioningSample.Angle;
            this.UpdateSourceForm();
            Invalidate();
        }

        private void Click_miVer_Sample(object sender, EventArgs e)
        {
            this.positioningSample.Vertical = true;
            this.scaleSrc.TextAngle = this.positioningSample.Angle;
            this.UpdateSourceForm();
            Invalidate();
        }

        /// <summary>
        /// Builds the whole default layout, refills it from the scale, and registers the new
        /// objects in the mover, since DefaultView replaces every element.
        /// </summary>
        private void Click_miDefaultView(object sender, EventArgs e)
        {
            this.DefaultView();
            this.UpdateViewByScale();
            this.RenewMover();
        }

        /// <summary>
        /// Uses the text box stored by MouseDown_Control. Groups are refitted because a font change
        /// can resize the text box.
        /// </summary>
        private void Click_miFont_Control(object sender, EventArgs e)
        {
            FontDialog dialog = new FontDialog();
            dialog.Font = this.ctrlPressed.Font;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.ctrlPressed.Font = dialog.Font;
                this.UpdateAllGroups();
                Invalidate();
            }
        }

        private void Click_miModify_groupUni(object sender, EventArgs e)
        {
            groupPressed_Uni.Modify(new EventHandler(this.ParamsChanged), PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// Only the Lines group is handled: it is rebuilt at its current location. The controls are
        /// then refilled from the scale because new numerics start with default values.
        /// </summary>
        private void Click_miDefaultView_groupUni(object sender, EventArgs e)
        {
            long iD = this.groupPressed_Uni.ID;
            PointF tf = this.groupPressed_Uni.Location;
            if (iD == this.groupLines.ID)
            {
                this.DefaultView_groupLines(tf);
            }
            this.UpdateViewByScale();
            this.RenewMover();
        }

        private void Click_miModify_groupAdvanced(object sender, EventArgs e)
        {
            groupPressed_Adv.Modify(new EventHandler(this.ParamsChanged), PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// Rebuilds the chosen group at its current location. For a subgroup, the Values group is
        /// refitted around the new frame. The controls are then refilled from the scale and the
        /// mover is renewed, since new objects replaced the old ones.
        /// </summary>
        private void Click_miDefaultView_groupAdvanced(object sender, EventArgs e)
        {
            long iD = this.groupPressed_Adv.ID;
            PointF tf = this.groupPressed_Adv.Location;
            if (iD == this.groupTop.ID)
            {
                this.DefaultView_groupTop(tf);
                this.groupValues.Update();
            }
            else if (iD == this.groupInner.ID)
            {
                this.DefaultView_groupInner(tf);
                this.groupValues.Update();
            }
            else if (iD == this.groupBtm.ID)
            {
                this.DefaultView_groupBtm(tf);
                this.groupValues.Update();
            }
            else if (iD == this.groupValues.ID)
            {
                this.DefaultView_groupValues(tf);
            }
            this.UpdateViewByScale();
            this.RenewMover();
        }

        /// <summary>
        /// btnTextPressed is set only for the Format and Set values buttons, the only ones given
        /// menuOnButton.
        /// </summary>
        private void Click_miModify_Button(object sender, EventArgs e)
        {
            this.btnTextPressed.Modify(new EventHandler(this.ParamsChanged), PointToScreen(ptMouse_Up));
        }

        private void Click_miModify_CheckBox(object sender, EventArgs e)
        {
            checkboxPressed.Modify(new EventHandler(this.ParamsChanged), PointToScreen(ptMouse_Up));
        }

        private void Click_miModify_Numeric(object sender, EventArgs e)
        {
            numericPressed.Modify(new EventHandler(this.ParamsChanged), PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// Font and color edits on a comment change only its drawing, so a repaint is enough.
        /// </summary>
        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog dialog = new FontDialog();
            dialog.Font = this.cmntPressed.Font;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.cmntPressed.Font = dialog.Font;
                Invalidate();
            }
        }

        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = this.cmntPressed.Color;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.cmntPressed.Color = dialog.Color;
                Invalidate();
            }
        }

        private void ShowAboutLibrary()
        {
            // The about dialog is given the screen point of the logo's middle.
            Form_AboutLibrary library = new Form_AboutLibrary(this.PointToScreen(Point.Round(Auxi_Geometry.Middle(this.btnLogo.MainElementArea))));
            library.ShowDialog();
        }

        /// <summary>
        /// Shows the scale's top value, bottom value and grid step in the text boxes, each
        /// formatted with the scale's current format string.
        /// </summary>
        private void ShowPhysParams()
        {
            this.textLT.Text = this.scaleSrc.ValueLT.ToString(this.scaleSrc.ValuesFormat);
            this.textRB.Text = this.scaleSrc.ValueRB.ToString(this.scaleSrc.ValuesFormat);
            this.textStep.Text = this.scaleSrc.GridStep.ToString(this.scaleSrc.ValuesFormat);
        }

        /// <summary>
        /// Keeps subticks at least MinimumDifferenceTicksSubticks shorter than ticks. A value over
        /// the new cap is lowered before the cap is set. For example, ticks at 10 and a difference
        /// d give a cap of 10 - d, so a subtick value above that drops to it.
        /// </summary>
        private void SubticksRegulationByTicks()
        {
            int val = this.numLength_Ticks.Value - Scale_Linear_Uni.MinimumDifferenceTicksSubticks;
            if (val < this.numLength_Subticks.Value)
            {
                this.numLength_Subticks.Value = val;
            }
            this.numLength_Subticks.MaximumValue = val;
        }

        /// <summary>
        /// Group move callbacks: each shifts every element of its group by the same offset, so the
        /// elements keep their places inside the frame.
        /// </summary>
        private void SynchroMove_groupBtm(int dx, int dy)
        {
            this.checkboxShow_Btm.Move(dx, dy);
            this.scValue_Btm.Move(dx, dy);
        }

        private void SynchroMove_groupInner(int dx, int dy)
        {
            this.checkboxShow_Inner.Move(dx, dy);
            this.ccStep.Move(dx, dy);
        }

        private void SynchroMove_groupLines(int dx, int dy)
        {
            this.numLength_Ticks.Move(dx, dy);
            this.numLength_Subticks.Move(dx, dy);
            this.numSubIntervals.Move(dx, dy);
            this.btnClr_Lines.Move(dx, dy);
            this.btnFlipTicks_Hor.Move(dx, dy);
        }

        private void SynchroMove_groupTop(int dx, int dy)
        {
            this.checkboxShow_Top.Move(dx, dy);
            this.scValue_Top.Move(dx, dy);
        }

        /// <summary>
        /// Moving the Values group moves its buttons and subgroups, and each subgroup in turn moves
        /// its own elements through its own callback.
        /// </summary>
        private void SynchroMove_groupValues(int dx, int dy)
        {
            this.btnClr_Values.Move(dx, dy);
            this.btnFont_Values.Move(dx, dy);
            this.btnSetValues.Move(dx, dy);
            this.btnFormat.Move(dx, dy);
            this.groupTop.Move(dx, dy);
            this.groupInner.Move(dx, dy);
            this.groupBtm.Move(dx, dy);
        }

        /// <summary>
        /// Title fonts follow the selected font's family at a larger size. For example, a 10-point
        /// font gives 11-point bold for inner titles and 11.5-point bold italic for outer titles.
        /// </summary>
        private void TitleFonts()
        {
            this.fntTitle_Inner = new Font(this.fntSelected.FontFamily, this.fntSelected.SizeInPoints * 1.1f, FontStyle.Bold);
            this.fntTitle_Outside = new Font(this.fntSelected.FontFamily, this.fntSelected.SizeInPoints * 1.15f, FontStyle.Bold | FontStyle.Italic);
        }

        /// <summary>
        /// Reads top, bottom and step from the text boxes; a value that fails to parse stops the
        /// method. The ends must differ, the step must be positive, and the range may hold at most
        /// 20 steps. For example, ends 0 and 100 accept a step of 5 (100 / 5 = 20) but reject a
        /// step of 4 (25). Only a trio passing every check is written to the scale, followed by
        /// Changed.
        /// </summary>
        private void Trio_Correct()
        {
            double num;
            double num2;
            double num3;
            if (!Auxi_Convert.GetDouble(this.textLT.Text, "Top value", out num, true))
            {
                return;
            }
            if (!Auxi_Convert.GetDouble(this.textRB.Text, "Bottom value", out num2, true))
            {
                return;
            }
            if (!Auxi_Convert.GetDouble(this.textStep.Text, "Step value", out num3, true))
            {
                return;
            }
            if (num == num2)
            {
                MessageBox.Show("Values on two ends must be different", "New range", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (num3 <= 0.0)
            {
                MessageBox.Show("Step must be positive", "Step", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                double num4 = Math.Abs((double)(num - num2));
                if ((num4 / num3) > 20.0)
                {
                    MessageBox.Show("Step is too small for this range", "Step", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    this.scaleSrc.SetPhysTrio(num, num2, num3);
                    this.UpdateSourceForm();
                }
            }
        }

        /// <summary>
        /// Inner groups are updated before Values, so the outer frame is fitted to their refreshed
        /// frames. The Lines group is not updated here.
        /// </summary>
        private void UpdateAllGroups()
        {
            this.groupTop.Update();
            this.groupInner.Update();
            this.groupBtm.Update();
            this.groupValues.Update();
        }

        /// <summary>
        /// The only place Changed is raised. Without a subscriber nothing happens.
        /// </summary>
        private void UpdateSourceForm()
        {
            if (Changed != null)
            {
                this.Changed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Fills every control from the scale: the text values, the Lines numerics, the three Show
        /// checkboxes with the button enabling that follows them, the disabling of immutable
        /// values, and the sample's position and angle. It is needed after any rebuild because new
        /// elements start with default values.
        /// </summary>
        private void UpdateViewByScale()
        {
            this.ShowPhysParams();
            this.FillGroupLines();
            this.checkboxShow_Top.Checked = this.scaleSrc.ShowNumberLT;
            this.checkboxShow_Inner.Checked = this.scaleSrc.ShowNumbersInner;
            this.checkboxShow_Btm.Checked = this.scaleSrc.ShowNumberRB;
            this.EnableStatus_AllElements();
            this.ViewByImmutableParams();
            this.positioningSample.UpdateView(this.scaleSrc.AngleToTextBasis, this.scaleSrc.DistanceToTextBasis, this.scaleSrc.TextBasis, this.scaleSrc.TextAngle);
        }

        /// <summary>
        /// Disables a value's text box when the scale marks it immutable. Only the top and bottom
        /// values are checked; the step box is left as it is, and nothing here re-enables a box.
        /// </summary>
        private void ViewByImmutableParams()
        {
            if ((this.scaleSrc.ImmutableParams & Immutable.ValueLT) != 0)
            {
                this.textLT.Enabled = false;
            }
            if ((this.scaleSrc.ImmutableParams & Immutable.ValueRB) != 0)
            {
                this.textRB.Enabled = false;
            }
        }
    }
}

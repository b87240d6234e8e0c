/*
 * Lets the user edit the settings of a Scale_Text and writes each edited setting into that scale
 * at once. Apart from one real text box, the form's content is movable graphical elements:
 * checkboxes, buttons, a numeric, a list, a commented text box, a text-positioning sample and an
 * info block. OnLoad either restores them from the registry or lays them out with DefaultView,
 * then registers them with a single Mover in RenewMover. Mouse down, move and up go through that
 * mover and are handled by the type of the caught object, and a short right click picks a context
 * menu that is shown as soon as it is assigned. Every change written into the scale raises
 * Changed, and closing the form detaches the scale and saves the layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Tuning of scale with text.
    /// </summary>
    public partial class Form_Tuning_ScaleText : Form
    {
        /// <summary>
        /// Appended to the path defined by the executable, so this form's layout is kept in its own
        /// subkey under the current user.
        /// </summary>
        private const string strAddRegKey = "Form_Tuning_ScaleText";
        /// <summary>
        /// Name of the multi-string registry value that holds the version, the client size and the
        /// font.
        /// </summary>
        private const string nameMain = "Main";
        /// <summary>
        /// Saved as the first entry of the main registry value; RestoreFromRegistry accepts saved
        /// data only when that entry equals this number, so with 805 here, data saved under 804 is
        /// ignored and the default layout is built instead.
        /// </summary>
        private int m_version = 805;
        /// <summary>
        /// Screen point given to the constructor; OnLoad passes it to Auxi_Common.FormPosition when
        /// placing the form.
        /// </summary>
        private Point ptMouseInit;
        /// <summary>
        /// Subscribers are kept in the private delegate an; UpdateSourceForm invokes them after
        /// each change written into the scale.
        /// </summary>
        public event EventHandler Changed
        {
            add { an += value; }
            remove { an -= value; }
        }

        /// <summary>
        /// The scale being tuned: UpdateViewByScale reads its settings, the handlers write them,
        /// and its ParamsForm points to this form from the end of OnLoad until closing.
        /// </summary>
        private Scale_Text scaleSrc;
        /// <summary>
        /// With the value 50, DefaultView places the sample anchor 2 * 50 = 100 pixels right of the
        /// text group and 100 pixels below the lines group.
        /// </summary>
        private float halfline = 50; // Half length of sample line.
        /// <summary>
        /// The logo button is a square of this side, one pixel from the left and bottom edges; with
        /// 20 and a client height of 539 its top is at 539 - 21 = 518.
        /// </summary>
        private float fLogoSide = 20; // Side of logo button.

        /// <summary>
        /// Backing delegate of Changed; it is null while nobody subscribes, which UpdateSourceForm
        /// checks before invoking it.
        /// </summary>
        private EventHandler an;
        private Mover mover;
        /// <summary>
        /// Their distance separates a click (3 pixels or less) from a drag; the down point also
        /// places a shown context menu, and the up point places tuning forms opened from menus.
        /// </summary>
        private Point ptMouse_Down;
        private Point ptMouse_Up;

        private Font fntSelected; // Nominal font assigned by user.
        private Font fntTitleDefault; // Default italic font.

        /// <summary>
        /// OnMouseDown sets these to the objects caught last; OnMouseUp and the menu handlers then
        /// act on them, so a menu command always works on the element pressed just before the menu
        /// opened.
        /// </summary>
        private Group_ArbitraryElements groupPressed;
        private CheckBox_GR checkboxPressed;
        private Button_GR btnPressed;
        private Comment_ToRectangle cmntPressed;
        private Group_ArbitraryElements groupLines;
        private Group_ArbitraryElements groupText;

        private CheckBox_GR checkMainLine;
        private CheckBox_GR checkTicks;
        private NumericUpDown_GR numLength_Ticks;
        private Button_Drawing btnClr_Lines;
        private Button_Drawing btnFlipTicks;
        /// <summary>
        /// Chosen in the constructor from the scale's line direction and used both when the flip
        /// button is built by default and when it is restored from the registry.
        /// </summary>
        private Delegate_DrawInRect DrawMethod_btnFlipTicks;

        private CheckBox_GR checkText;
        private Button_Drawing btnClr_Text;
        private Button_Drawing btnFont_Text;
        private ListBox_GR listboxText;
        /// <summary>
        /// Designer size of the text box, taken before any layout so that DefaultView_groupText can
        /// reset the box to it each time the text group is rebuilt.
        /// </summary>
        private Size sizeTextNew_default;
        private Control_FreeComment ccTextNew;
        /// <summary>
        /// Must exist before UpdateViewByScale runs, because that method keeps this object's anchor
        /// point while it recreates the sample from the scale.
        /// </summary>
        private TextPositioning positioningSample;
        private Font m_fntSample; // For displaying TextPositining.
        private Button_Drawing btnLogo;

        private Info_Resizable info;
        private string txtInfo = "Movement and rotation of SAMPLE causes"
            + "\nthe identical move of scale text."
            + "\nLining (and rotation center) is marked in red;"
            + "\nclick any violet spot to change this center."
            + "\nSAMPLE can be moved and rotated."
            + "\nMenu can be called on many elements and"
            + "\nat empty places inside and outside groups.";

        /// <summary>
        /// Becomes true only at the end of OnLoad; before that btnLogo does not exist, so
        /// OnClientSizeChanged does nothing and RenewMover does not repaint.
        /// </summary>
        private bool bAfterInit = false;
        /// <summary>
        /// Set only when RestoreFromRegistry reaches its end with every element read; otherwise
        /// OnLoad builds the default layout.
        /// </summary>
        private bool bRestored = false;

        /// <summary>
        /// Side in pixels of the square buttons, and also the gap left between the checkboxes and
        /// the first button to their right.
        /// </summary>
        private int nBtnSize = 30;
        /// <summary>
        /// Brush and pens of the two flip-ticks pictures: the 2-pixel pen draws the main strokes
        /// and the 1-pixel pen the small tick marks.
        /// </summary>
        private SolidBrush brushOnBtns = new SolidBrush(SystemColors.MenuHighlight);
        private Pen penOnBtns_2 = new Pen(SystemColors.MenuHighlight, 2.0f);
        private Pen penOnBtns_1 = new Pen(SystemColors.MenuHighlight, 1.0f);

        /// <summary>
        /// Total constructor.
        /// </summary>
        /// <param name="scale_src">Initial scale.</param>
        /// <param name="ptScreen">Mouse point in screen coordinates.</param>
        public Form_Tuning_ScaleText(Scale_Text scale_src, Point ptScreen)
        {
            // Must come first, because the text box size and the menus it creates are used below.
            InitializeComponent();

            // One mover serves the whole form; each graphical element receives it when built, and
            // RenewMover refills it.
            mover = new Mover(this);

            scaleSrc = scale_src;
            ptMouseInit = ptScreen;

            sizeTextNew_default = this.textboxNew.Size;

            // Starts as the form's own font; RestoreFromRegistry may replace it before any element
            // is built.
            this.fntSelected = this.Font;
            FontTitleDefault();
            // Created here so that it exists before OnLoad builds or restores the sample and
            // before UpdateViewByScale recreates it.
            this.m_fntSample = new Font("Courier", 12);

            // The button picture follows the scale orientation: a vertical scale gets the
            // vertical-line drawing, and every other direction gets the horizontal one.
            if(scaleSrc.LineDirection == LineDir.Ver)
                DrawMethod_btnFlipTicks = new Delegate_DrawInRect(DrawFlipTicks_Ver_onBtn);
            else
                DrawMethod_btnFlipTicks = new Delegate_DrawInRect(DrawFlipTicks_Hor_onBtn);
        }

        /// <summary>
        /// On the form loading.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // A restore can stop partway and leave some fields assigned; DefaultView then rebuilds
            // the groups, the sample and the info block, so the layout ends up either fully
            // restored or fully default.
            RestoreFromRegistry();
            if(!bRestored) // Nothing from the Registry.
                DefaultView();

            // The logo button is never saved to the registry; it is created after the layout and
            // kept at the bottom-left corner.
            this.btnLogo = new Button_Drawing(this, mover,
                new RectangleF(1, this.ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide),
                new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;

            scaleSrc.ParamsForm = this; // After all initializations: the scale will be controlled.

            // Display the form and refresh all.
            Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);

            // Control states are loaded from the scale only after the layout exists, and
            // RenewMover must follow, because UpdateViewByScale replaces the positioning sample
            // with a new object.
            UpdateViewByScale();
            RenewMover();

            // From here on, size changes move the logo and RenewMover repaints.
            bAfterInit = true;
        }

        /// <summary>
        /// Close all tuning forms.
        /// Remove external reference.
        /// Save settings in Windows registry.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            CloseTuningForms();
            scaleSrc.ParamsForm = null; // External reference.

            SaveIntoRegistry();
        }

        /// <summary>
        /// Logo button movement and window repainting.
        /// </summary>
        private void OnClientSizeChanged(object sender, EventArgs e)
        {
            // The guard matters because DefaultView and RestoreFromRegistry both assign ClientSize
            // before btnLogo is created, so without it this handler would use a null button.
            if(bAfterInit)
            {
                btnLogo.Location = new PointF(1, this.ClientSize.Height - (fLogoSide + 1));
                this.Invalidate();
            }
        }

        /// <summary>
        /// Default italic font.
        /// </summary>
        private void FontTitleDefault()
        {
            // The title font is italic and 1.1 times the selected size, so a 10-point selected
            // font gives an 11-point title. Call this again whenever fntSelected changes.
            this.fntTitleDefault = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, FontStyle.Italic);
        }

        /// <summary>
        /// Refreshing views of identical elements by scale.
        /// </summary>
        private void UpdateViewByScale()
        {
            // List of texts.
            List<string> lstStr = new List<string>();
            // Copies the scale texts into a new list, so the list box gets its own list rather
            // than the scale's array.
            for (int i = 0; i < scaleSrc.Text.Length; i++)
                lstStr.Add(scaleSrc.Text[i]);
            // After the items are replaced the first one is selected, so KeyPress_textNew has a
            // line to replace from the start.
            listboxText.Items = lstStr;
            listboxText.SelectedIndex = 0;

            checkMainLine.Checked = scaleSrc.ShowLine;
            checkTicks.Checked = scaleSrc.ShowTicks;
            numLength_Ticks.Value = scaleSrc.TicksLength;
            bool bh = checkMainLine.Checked || checkTicks.Checked;
            // Line color, flipping and tick length can be used only while the main line or the
            // ticks are shown; with both hidden all three are disabled.
            btnClr_Lines.Enabled = btnFlipTicks.Enabled = numLength_Ticks.Enabled = bh;

            checkText.Checked = scaleSrc.ShowText;
            // The text box is a real control, so disabling it also stops typing while the texts
            // are hidden.
            btnClr_Text.Enabled = btnFont_Text.Enabled = listboxText.Enabled = textboxNew.Enabled = scaleSrc.ShowText;

            // Must run after all three Checked values are set, because it counts them.
            EnableStatus_ThreeCheckers();

            // TextPositioning for sample material
            PointF ptAnchor = this.positioningSample.AnchorPoint;
            // Recreated with the kept anchor, so the sample stays in place while its direction,
            // basis, distance and angle follow the scale.
            this.positioningSample = new TextPositioning(this, mover, ptAnchor,
                scaleSrc.LineDirection, halfline, Color.Black,
                scaleSrc.AngleToTextBasis, scaleSrc.DistanceToTextBasis,
                scaleSrc.TextBasis, "SAMPLE", m_fntSample, scaleSrc.TextAngle, ForeColor); // Necessarily after this.m_fntSample intitalization.
        }

        /// <summary>
        /// The last checker mustn't be disabled!
        /// </summary>
        private void EnableStatus_ThreeCheckers()
        {
            // Counts the shown parts so that the last one can never be switched off; OnMouseUp
            // toggles only enabled checkboxes.
            int nTrue = 0;
            if(checkMainLine.Checked)
                nTrue++;
            if(checkTicks.Checked)
                nTrue++;
            if(checkText.Checked)
                nTrue++;
            // Example: with only Ticks checked, nTrue is 1, so Ticks is disabled and the other two
            // keep their current state. With two or three checked, or with none, all three are
            // enabled.
            if(nTrue == 1) // Only one checker is selected; this checker must be disabled.
            {
                if(checkMainLine.Checked)
                    checkMainLine.Enabled = false;
                if(checkTicks.Checked)
                    checkTicks.Enabled = false;
                if(checkText.Checked)
                    checkText.Enabled = false;
            }
            else
            {
                checkMainLine.Enabled = true;
                checkTicks.Enabled = true;
                checkText.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the default layout: the text group at the left, the lines group to its right, the
        /// sample below and to the right, the info block below them all, and then sizes the window
        /// around everything.
        /// </summary>
        private void DefaultView()
        {
            // fntSelected can be null here after a restore that failed while reading the font.
            if(fntSelected == null)
                fntSelected = Font;

            // Margins and gaps come from Spaces, which is computed from the selected font.
            Spaces spaces = new Spaces(this, fntSelected);
            float fLeftMargin = spaces.FormSideSpace;

            // Built at a temporary top of 30, then moved so that its title clears the form top
            // space; the move uses the title height the group has measured.
            DefaultView_groupText(new PointF(fLeftMargin, 30));
            groupText.Location = new PointF(fLeftMargin, spaces.FormTopSpace + groupText.TitleProminence);

            // The lines group starts one horizontal gap right of the text group, level with the
            // text group's frame top.
            DefaultView_groupLines(new PointF(groupText.Right + spaces.Hor_betweenFrames, groupText.FrameArea.Top));

            // TextPositining for sample
            PointF ptAnchor = new PointF(groupText.Right + 2 * halfline, groupLines.Bottom + 2 * halfline);
            // The info block and the window size below depend on this sample's RectAround, so it
            // must be built before them.
            this.positioningSample = new TextPositioning(this, mover, ptAnchor,
                scaleSrc.LineDirection, halfline, Color.Black,
                scaleSrc.AngleToTextBasis, scaleSrc.DistanceToTextBasis,
                scaleSrc.TextBasis, "SAMPLE", m_fntSample, scaleSrc.TextAngle, ForeColor);

            // Embedded info.
            this.info = new Info_Resizable(this, mover, new PointF(40, Math.Max(groupText.Bottom, this.positioningSample.RectAround.Bottom) + spaces.Ver_betweenFrames),
                txtInfo, fntSelected, ForeColor, Color.LightYellow);

            // Window size.
            ClientSize = Size.Round(new SizeF(Math.Max(Math.Max(groupLines.Right, info.Right), this.positioningSample.RectAround.Right) + spaces.FormSideSpace, info.Bottom + spaces.FormBtmSpace));
        }

        /// <summary>
        /// Builds the lines group around its controls; the controls are created first because the
        /// group's bounds delegate, ElemsArea_groupLines, reads them.
        /// </summary>
        private void DefaultView_groupLines(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, fntSelected);

            // The elements sit 20 pixels inside the left-top point given for the group.
            float fLeftMargin = ptLT.X + 20;
            checkMainLine = new CheckBox_GR(this, mover,
                new PointF(fLeftMargin, ptLT.Y + 20), "Main line", fntSelected);
            checkTicks = new CheckBox_GR(this, mover,
                new PointF(fLeftMargin, checkMainLine.Bottom + spaces.Ver_betweenFrames), "Ticks", fntSelected);
            numLength_Ticks = new NumericUpDown_GR(this, mover,
                new RectangleF(fLeftMargin, checkTicks.Bottom + spaces.Ver_betweenFrames, 50, 20),
                fntSelected, Scale_Text.MinimumTicksLength, Scale_Text.MaximumTicksLength, 10, 1, "Length (ticks)");
            numLength_Ticks.SliderColor = Color.LightCyan;
            numLength_Ticks.Comment.Rotatable = false;

            // Right column of repainting buttons.
            fLeftMargin = Math.Max(checkMainLine.Right, checkTicks.Right) + nBtnSize;
            // The buttons start one button width right of the wider checkbox: if a checkbox ends
            // at 100, the color button spans 130 to 160, and the flip button starts one horizontal
            // gap after that.
            btnClr_Lines = new Button_Drawing(this, mover, new RectangleF(fLeftMargin, checkMainLine.Top, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Lines.Resizing = Resizing.None;
            btnFlipTicks = new Button_Drawing(this, mover, new RectangleF(btnClr_Lines.Right + spaces.Hor_betweenFrames, btnClr_Lines.Top, nBtnSize, nBtnSize), DrawMethod_btnFlipTicks);
            btnFlipTicks.Resizing = Resizing.None;

            // The four delegates let the group measure, draw, move and register the five controls
            // handled in the methods below.
            this.groupLines = new Group_ArbitraryElements(this, mover, ptLT,
                new GroupParameters(this, fntTitleDefault), "Lines",
                new Delegate_Bounds(ElemsArea_groupLines), new Delegate_Draw(DrawElems_groupLines), new Delegate_Move(SynchroMove_groupLines), new Delegate_IntoMover(IntoMover_groupLines));

            // Special nesting of a comment into control.
            numLength_Ticks.ParentID = groupLines.ID;
        }

        /// <summary>
        /// Calling this again at the same point, as the group's default-view menu does, replaces
        /// every element of the text group with a new one.
        /// </summary>
        private void DefaultView_groupText(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, fntSelected);

            float fLeftMargin = ptLT.X + 10;
            checkText = new CheckBox_GR(this, mover, new PointF(fLeftMargin, ptLT.Y + 10), "Show", fntSelected);
            float fTopOfButtons = checkText.Top;
            btnClr_Text = new Button_Drawing(this, mover, new RectangleF(checkText.Right + nBtnSize, fTopOfButtons, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Text.Resizing = Resizing.None;
            btnFont_Text = new Button_Drawing(this, mover, new RectangleF(btnClr_Text.Right + spaces.Hor_betweenFrames, fTopOfButtons, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Letters);
            btnFont_Text.Resizing = Resizing.None;
            listboxText = new ListBox_GR(this, mover,
                new RectangleF(fLeftMargin, Math.Max(checkText.Bottom, btnClr_Text.Bottom) + spaces.Ver_betweenFrames, 150, 100), scaleSrc.Text, fntSelected, 0);
            // The real text box is given its designer size again and placed two vertical gaps
            // below the list box; it is positioned as a control, not drawn.
            this.textboxNew.Bounds = new Rectangle((int)fLeftMargin, (int)(listboxText.Bottom + 2 * spaces.Ver_betweenFrames), sizeTextNew_default.Width, sizeTextNew_default.Height);
            this.textboxNew.Font = fntSelected;
            // Attaches a comment on the east side of the text box, centered, 2 pixels away.
            ccTextNew = new Control_FreeComment(this, mover, textboxNew, Side.E, SideAlignment.Center, 2, "New text part", fntSelected);
            ccTextNew.Comment.Rotatable = false;

            this.groupText = new Group_ArbitraryElements(this, mover, ptLT,
                new GroupParameters(this, fntTitleDefault), "Text",
                new Delegate_Bounds(ElemsArea_groupText), new Delegate_Draw(DrawElems_groupText), new Delegate_Move(SynchroMove_groupText), new Delegate_IntoMover(IntoMover_groupText));
        }

        /// <summary>
        /// Union of the five elements' RectAround values. An element added to the group must also
        /// be added here and in the draw, move and mover methods that follow.
        /// </summary>
        private RectangleF ElemsArea_groupText()
        {
            RectangleF rcArea = RectangleF.Union(
                RectangleF.Union(
                    RectangleF.Union(
                        RectangleF.Union(listboxText.RectAround, checkText.RectAround), btnClr_Text.RectAround), btnFont_Text.RectAround), ccTextNew.RectAround);
            return rcArea;
        }

        private void DrawElems_groupText(Graphics grfx)
        {
            listboxText.Draw(grfx);
            checkText.Draw(grfx);
            btnClr_Text.Draw(grfx);
            btnFont_Text.Draw(grfx);
            ccTextNew.Draw(grfx);
        }

        /// <summary>
        /// Moves every element by the same offset when the group is dragged, so their layout inside
        /// the group is kept.
        /// </summary>
        private void SynchroMove_groupText(int dx, int dy)
        {
            listboxText.Move(dx, dy);
            checkText.Move(dx, dy);
            btnClr_Text.Move(dx, dy);
            btnFont_Text.Move(dx, dy);
            ccTextNew.Move(dx, dy);
        }

        private void IntoMover_groupText(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupText);
            listboxText.IntoMover(mv, 0);
            checkText.IntoMover(mv, iPos);
            btnClr_Text.IntoMover(mv, iPos);
            btnFont_Text.IntoMover(mv, iPos);
            ccTextNew.IntoMover(mv, iPos);
        }
        //==========
        private RectangleF ElemsArea_groupLines()
        {
            // Same union for the lines group's five controls; it also covers the numeric's comment
            // area only as far as the numeric's RectAround includes it.
            RectangleF rcArea = RectangleF.Union(
                RectangleF.Union(
                    RectangleF.Union(
                        RectangleF.Union(checkMainLine.RectAround, checkTicks.RectAround), numLength_Ticks.RectAround), btnClr_Lines.RectAround), btnFlipTicks.RectAround);
            return rcArea;
        }

        private void DrawElems_groupLines(Graphics grfx)
        {
            checkMainLine.Draw(grfx);
            checkTicks.Draw(grfx);
            numLength_Ticks.Draw(grfx);
            btnClr_Lines.Draw(grfx);
            btnFlipTicks.Draw(grfx);
        }

        private void SynchroMove_groupLines(int dx, int dy)
        {
            checkMainLine.Move(dx, dy);
            checkTicks.Move(dx, dy);
            numLength_Ticks.Move(dx, dy);
            btnClr_Lines.Move(dx, dy);
            btnFlipTicks.Move(dx, dy);
        }

        private void IntoMover_groupLines(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupLines);
            checkMainLine.IntoMover(mv, iPos);
            checkTicks.IntoMover(mv, iPos);
            numLength_Ticks.IntoMover(mv, iPos);
            btnClr_Lines.IntoMover(mv, iPos);
            btnFlipTicks.IntoMover(mv, iPos);
        }
        //======================

        /// <summary>
        /// Picture of vertical line on button.
        /// </summary>
        public void DrawFlipTicks_Ver_onBtn(Graphics grfx, RectangleF rc)
        {
            // Draws a vertical line with arrowheads at both ends at three quarters of the width,
            // and to its left a short horizontal line with two tick marks. In a 30 by 30 rectangle
            // at the origin the line is at x = 22.5 from y 5 to 25, the arrowheads span x 18.5 to
            // 26.5, and the horizontal line runs from x 3 to 17.5 at y 15.
            float line_x = rc.Left + rc.Width * 3 / 4;
            float left_x = line_x - 4;
            float right_x = line_x + 4;
            float top_y = rc.Top + 4;
            float topIn_y = top_y + 4;
            float bottom_y = rc.Bottom - 4;
            float bottomIn_y = bottom_y - 4;

            grfx.FillPolygon(brushOnBtns, new PointF[] { new PointF(right_x + 1, topIn_y), new PointF(line_x, top_y - 1), new PointF(left_x - 1, topIn_y) });
            grfx.FillPolygon(brushOnBtns, new PointF[] { new PointF(left_x, bottomIn_y), new PointF(line_x, bottom_y), new PointF(right_x, bottomIn_y) });
            grfx.DrawLine(penOnBtns_2, line_x, top_y + 1, line_x, bottom_y - 1);

            float left_h = rc.Left + 3;
            float right_h = line_x - 5;
            float middle_y = (rc.Top + rc.Bottom) / 2;
            grfx.DrawLine(penOnBtns_2, left_h, middle_y, right_h, middle_y);
            // The ticks sit at one third and two thirds of the horizontal line and rise 5 pixels;
            // for a line from 3 to 17.5 they are at about 7.8 and 12.7.
            float one_third_x = left_h + (right_h - left_h) / 3;
            grfx.DrawLine(penOnBtns_1, one_third_x, middle_y, one_third_x, middle_y - 5);
            one_third_x = right_h - (right_h - left_h) / 3;
            grfx.DrawLine(penOnBtns_1, one_third_x, middle_y, one_third_x, middle_y - 5);
        }

        /// <summary>
        /// Picture of horizontal line on button.
        /// </summary>
        public void DrawFlipTicks_Hor_onBtn(Graphics grfx, RectangleF rc)
        {
            // Mirror of the vertical picture: a horizontal line with side arrowheads at three
            // quarters of the height, and a short vertical line above it at the middle. In a 30 by
            // 30 rectangle at the origin the line is at y = 22.5, and the vertical line runs from
            // y 3 to 17.5 at x 15.
            float line_y = rc.Top + rc.Height * 3 / 4;
            float top_y = line_y - 4;
            float bottom_y = line_y + 4;
            float left_x = rc.Left + 4;
            float leftIn_x = left_x + 4;
            float right_x = rc.Right - 4;
            float rightIn_x = right_x - 4;

            grfx.FillPolygon(brushOnBtns, new PointF[] { new PointF(left_x - 1, line_y), new PointF(leftIn_x, top_y - 1), new PointF(leftIn_x, bottom_y + 1) });
            grfx.FillPolygon(brushOnBtns, new PointF[] { new PointF(right_x, line_y), new PointF(rightIn_x, bottom_y), new PointF(rightIn_x,top_y) });
            grfx.DrawLine(penOnBtns_2, leftIn_x, line_y, rightIn_x + 1, line_y);

            float left_h = rc.Top + 3;
            float right_h = line_y - 5;
            float middle_x = (rc.Left + rc.Right) / 2;
            grfx.DrawLine(penOnBtns_2, middle_x, left_h, middle_x, right_h);
            // The ticks sit at one third and two thirds of the vertical line and extend 5 pixels
            // to the left.
            float one_third_y = left_h + (right_h - left_h) / 3;
            grfx.DrawLine(penOnBtns_1, middle_x, one_third_y, middle_x - 5, one_third_y);
            one_third_y = right_h - (right_h - left_h) / 3;
            grfx.DrawLine(penOnBtns_1, middle_x, one_third_y, middle_x - 5, one_third_y);
        }

        /// <summary>
        /// Rebuilds the mover registration from scratch; it is called after elements are replaced
        /// or their fonts change, because otherwise the mover would keep the old objects.
        /// </summary>
        private void RenewMover()
        {
            mover.Clear();
            info.IntoMover(mover, 0);
            btnLogo.IntoMover(mover, 0);

            positioningSample.IntoMover(mover, 0);
            groupLines.IntoMover(mover, 0);
            groupText.IntoMover(mover, 0);

            if(bAfterInit)
                Invalidate();
        }

        /// <summary>
        /// Draws from back to front: info and logo first, then the sample, then the two groups.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;

            info.Draw(grfx);
            btnLogo.Draw(grfx);

            positioningSample.Draw(grfx);
            groupLines.Draw(grfx);
            groupText.Draw(grfx);
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Kept for the click-or-drag test in OnMouseUp and as the screen point where a context
            // menu opens.
            ptMouse_Down = e.Location;
            // The caught object is pressed according to its type. For the numeric, list, commented
            // control, sample and info block the form presses its own field, because each of these
            // exists only once.
            if(mover.Catch(e.Location, e.Button))
            {
                GraphicalObject goCaught = mover.CaughtSource;
                int iNodeCaught = mover.CaughtNode;

                if (goCaught is Group_ArbitraryElements)
                {
                    groupPressed = goCaught as Group_ArbitraryElements;
                    groupPressed.Press(e.Location, e.Button, iNodeCaught);
                }
                else if (goCaught is Button_GR)
                {
                    btnPressed = goCaught as Button_GR;
                    btnPressed.Press(e.Location, e.Button, iNodeCaught);
                    Invalidate();
                }
                else if (goCaught is CheckBox_GR)
                {
                    checkboxPressed = goCaught as CheckBox_GR;
                    checkboxPressed.Press(e.Location, e.Button, iNodeCaught);
                }
                else if (goCaught is NumericUpDown_GR)
                {
                    numLength_Ticks.Press(e.Location, e.Button, iNodeCaught);
                }
                else if (goCaught is ListBox_GR)
                {
                    listboxText.Press(e.Location, e.Button, iNodeCaught);
                }
                else if (goCaught is Control_FreeComment)
                {
                    ccTextNew.Press(e.Location, e.Button, iNodeCaught);
                }
                else if (goCaught is Comment_ToRectangle)
                {
                    cmntPressed = goCaught as Comment_ToRectangle;
                    cmntPressed.Press(e.Location, e.Button, iNodeCaught);
                }
                else if (goCaught is TextPositioning)
                {
                    positioningSample.Press(e.Location, e.Button, iNodeCaught);
                    if (e.Button == MouseButtons.Left)
                    {
                        // If control button TextBasis is pressed then set new anchor.
                        if (iNodeCaught < Enum.GetNames(typeof(TextBasis)).Length)
                        {
                            // A left press on a node whose index is below the number of TextBasis
                            // names selects that basis: the index is cast to TextBasis, the scale
                            // gets the sample's angle, distance and basis, and Changed is raised.
                            this.positioningSample.TextBasis = (TextBasis)iNodeCaught;
                            scaleSrc.TextPositioning(this.positioningSample.AngleAnchorToBasis, this.positioningSample.DistanceAnchorToBasis, this.positioningSample.TextBasis);
                            UpdateSourceForm();
                            Invalidate();
                        }
                    }
                }
                else if (goCaught is Info_Resizable)
                {
                    info.Press(e.Location, e.Button, iNodeCaught);
                }
            }

            // Cleared on every press so that the assignment in OnMouseUp always changes the
            // property, even when the same menu is chosen again; the change raises
            // ContextMenuStripChanged, which shows the menu.
            this.ContextMenuStrip = null;
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            // A distance of 3 pixels or less counts as a click: down at (10, 10) and up at (12,
            // 11) gives about 2.24, a click, while up at (15, 10) gives 5, a drag.
            double dDistance = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            int iNodeReleased, iSourceReleased;
            if (mover.Release(out iSourceReleased, out iNodeReleased))
            {
                GraphicalObject foSource = mover.ReleasedSource;
                long lID = foSource.ID;
                if (e.Button == MouseButtons.Left)
                {
                    // Buttons, checkboxes, the numeric and the list react only while enabled; the
                    // button and checkbox tests use the objects saved at mouse down.
                    if (foSource is Button_GR && btnPressed.Enabled)
                    {
                        // An action runs only for a short left click released on the button body;
                        // a longer drag starts none of them.
                        if (iNodeReleased == Button_GR.Node_Body && dDistance <= 3)
                        {
                            if (lID == btnClr_Text.ID)
                            {
                                this.ChangeTextsColor();
                            }
                            else if (lID == btnFont_Text.ID)
                            {
                                this.ChangeTextsFont();
                            }
                            else if (lID == btnClr_Lines.ID)
                            {
                                this.ChangeLinesColor();
                            }
                            else if (lID == btnFlipTicks.ID)
                            {
                                this.FlipTicks();
                            }
                            else if (lID == this.btnLogo.ID)
                            {
                                this.ShowAboutLibrary();
                            }
                        }
                        // The pressed state is cleared after every release of a button, clicked or
                        // not, and the mover is then renewed.
                        btnPressed.Pressed = false;
                        RenewMover();
                    }
                    else if (foSource is CheckBox_GR && checkboxPressed.Enabled)
                    {
                        if (dDistance <= 3)
                        {
                            // The checkbox is toggled here, and its new state is copied into the
                            // matching scale flag; the last branch covers checkText.
                            checkboxPressed.Checked = !checkboxPressed.Checked;
                            if (lID == checkMainLine.ID)
                            {
                                scaleSrc.ShowLine = checkMainLine.Checked;

                                // Control of buttons status.
                                bool bh = checkMainLine.Checked || checkTicks.Checked;
                                btnClr_Lines.Enabled = btnFlipTicks.Enabled = numLength_Ticks.Enabled = bh;
                            }
                            else if (lID == checkTicks.ID)
                            {
                                scaleSrc.ShowTicks = checkTicks.Checked;

                                // Control of buttons status.
                                bool bv = checkMainLine.Checked || checkTicks.Checked;
                                btnClr_Lines.Enabled = btnFlipTicks.Enabled = numLength_Ticks.Enabled = bv;
                            }
                            else
                            {
                                scaleSrc.ShowText = checkText.Checked;

                                // Control of buttons status.
                                btnClr_Text.Enabled = btnFont_Text.Enabled = listboxText.Enabled = textboxNew.Enabled = scaleSrc.ShowText;
                            }

                            // Subscribers are notified first; then the checkbox rule is applied
                            // again to the new states.
                            UpdateSourceForm();
                            EnableStatus_ThreeCheckers();

                            Invalidate();
                        }
                    }
                    else if (foSource is NumericUpDown_GR && numLength_Ticks.Enabled)
                    {
                        // Only the slider and the arrow nodes change the value; the new value is
                        // copied into the scale's tick length.
                        if (iNodeReleased == NumericUpDown_GR.Node_Slider
                            || iNodeReleased == NumericUpDown_GR.Node_ArrowUp
                            || iNodeReleased == NumericUpDown_GR.Node_ArrowDown)
                        {
                            numLength_Ticks.Release();
                            scaleSrc.TicksLength = numLength_Ticks.Value;

                            UpdateSourceForm();
                            Invalidate();
                        }
                    }
                    else if (foSource is ListBox_GR && listboxText.Enabled)
                    {
                        // A short click on the list body selects the line under the pointer; that
                        // line is the one that pressing Enter in the text box replaces.
                        if (dDistance <= 3
                            && iNodeReleased == ListBox_GR.Node_Body) // Select line by LBM.
                        {
                            listboxText.SelectByPoint(e.Location);
                        }
                        Invalidate();
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // A right drag on the sample rotates it, so its release is handled here before
                    // the click test.
                    if(foSource is TextPositioning)
                        this.positioningSample.Release();

                    // Only a short right click picks a menu, and the assignment fires
                    // OnContextMenuChanged, which shows it. Buttons, the list and the sample have
                    // no menu here.
                    if (dDistance <= 3)
                    {
                        if (foSource is Group_ArbitraryElements)
                        {
                            ContextMenuStrip = menuOnGroup;
                        }
                        else if (foSource is CheckBox_GR)
                        {
                            ContextMenuStrip = menuOnCheckBox;
                        }
                        else if (foSource is NumericUpDown_GR)
                        {
                            ContextMenuStrip = menuOnNumeric;
                        }
                        else if (foSource is Control_FreeComment)
                        {
                            ContextMenuStrip = menuOnCommentedControl;
                        }
                        else if (foSource is Comment_ToRectangle)
                        {
                            ContextMenuStrip = menuOnComment;
                        }
                        else if (foSource is Info_Resizable)
                        {
                            ContextMenuStrip = menuOnInfo;
                        }
                    }
                }
            }
            else // Outside any valid point.
            {
                // A short right click on empty space opens the form menu with the font and
                // default-view commands.
                if (e.Button == MouseButtons.Right && dDistance <= 3)
                {
                    ContextMenuStrip = menuOnEmpty;
                }
            }
        }

        /// <summary>
        /// Scale changed, notification is invoked.
        /// </summary>
        private void UpdateSourceForm()
        {
            // Subscribers receive the form as sender and empty event args.
            if (an != null)
                an(this, new EventArgs());
        }

        /// <summary>
        /// Registered movements are processed as object changing.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The scale and the groups are updated only when the mover reports that it moved a
            // caught object.
            if(mover.Move(e.Location))
            {
                GraphicalObject foCaught = mover.CaughtSource;
                int iNodeCaught = mover.CaughtNode;

                if (foCaught is TextPositioning)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // A left drag on nodes numbered up to 9 copies the sample's angle,
                        // distance and basis into the scale, and a right drag copies the sample's
                        // angle into the scale's text angle. Changed is raised for either button.
                        if (iNodeCaught <= 9)
                            scaleSrc.TextPositioning(this.positioningSample.AngleAnchorToBasis,
                                this.positioningSample.DistanceAnchorToBasis,
                                this.positioningSample.TextBasis);
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        scaleSrc.TextAngle = this.positioningSample.Angle;
                    }
                    UpdateSourceForm();
                }
                else if (foCaught is Control_FreeComment)
                {
                    // The text box is a real control, so Update makes the form repaint its invalid
                    // areas at once while the box moves with its comment.
                    Update();
                }

                // The groups recompute their frames so that they follow elements moved inside
                // them.
                UpdateAllGroups();
                Invalidate();
            }
        }

        /// <summary>
        /// Call of defined context menu or closing of all opened tuning forms.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            // Setting the property to null in OnMouseDown also raises this event, hence the null
            // check; open tuning forms are closed before the menu is shown.
            if(this.ContextMenuStrip != null)
            {
                this.CloseTuningForms();
                ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
            }
        }

        /// <summary>
        /// Close all display forms for tuning.
        /// </summary>
        private void CloseTuningForms()
        {
            info.CloseTuningForm();
            checkMainLine.CloseTuningForm();
            checkTicks.CloseTuningForm();
            checkText.CloseTuningForm();
            numLength_Ticks.CloseTuningForm();
            groupLines.CloseTuningForm();
            groupText.CloseTuningForm();
        }

        /// <summary>
        /// Tuning forms management.
        /// </summary>
        private void ParamsChanged(object sender, EventArgs ea)
        {
            // Callback given to the Modify calls: after a tuning form changes an element, the
            // group frames are recomputed and the form is repainted.
            UpdateAllGroups();
            Invalidate();
        }

        private void UpdateAllGroups()
        {
            groupLines.Update();
            groupText.Update();
        }

        private void ShowAboutLibrary()
        {
            // The about dialog is placed at the center of the logo button, converted to screen
            // coordinates.
            Form_AboutLibrary formAbout = new Form_AboutLibrary(this.PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
            formAbout.ShowDialog();
        }

        /// <summary>
        /// Color of all texts.
        /// </summary>
        private void ChangeTextsColor()
        {
            // Each of these dialogs changes the scale only on OK; Cancel leaves the scale as it
            // was and raises nothing.
            ColorDialog colorDialog = new ColorDialog();

            // Current color.
            colorDialog.Color = scaleSrc.TextColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                scaleSrc.TextColor = colorDialog.Color;
                UpdateSourceForm();
            }
        }

        /// <summary>
        /// Font of all texts.
        /// </summary>
        private void ChangeTextsFont()
        {
            // The dialog opens with the scale's current text font preselected.
            FontDialog fontDialog = new FontDialog();

            // Current font.
            fontDialog.Font = scaleSrc.Font;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                scaleSrc.Font = fontDialog.Font;
                UpdateSourceForm();
            }
        }

        /// <summary>
        /// Color of all lines.
        /// </summary>
        private void ChangeLinesColor()
        {
            ColorDialog colorDialog = new ColorDialog();

            // Current color.
            colorDialog.Color = scaleSrc.LineColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                scaleSrc.LineColor = colorDialog.Color;
                UpdateSourceForm();
            }
        }

        /// <summary>
        /// Flipping of ticks side.
        /// </summary>
        private void FlipTicks()
        {
            // The scale flips the ticks itself; the form only notifies subscribers.
            scaleSrc.FlipTicks();
            UpdateSourceForm();
        }
        //=======================================================
        //=======================================================
        //=======================================================
        /// <summary>
        ///     Replacing string into list of texts by pressing Enter.
        /// </summary>
        private void KeyPress_textNew(object sender, KeyPressEventArgs e)
        {
            // The Enter key arrives as a carriage return.
            if(e.KeyChar == '\r')
            {
                int iSel = listboxText.SelectedIndex;
                // The index is checked against the scale's own array, because the scale is changed
                // at the same index.
                if (iSel < 0 || iSel >= scaleSrc.Text.Length)
                {
                    MessageBox.Show("Text to be replaced is not selected", "No selection", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // The trimmed text must not be empty: "  10 km " becomes "10 km", while a
                    // string of spaces only is rejected. The trimmed text is written back to the
                    // box and into both the list and the scale at the same index, so the two stay
                    // parallel.
                    string strTextNew = textboxNew.Text.Trim();
                    if(string.IsNullOrEmpty(strTextNew))
                    {
                        MessageBox.Show("New text is not defined", "Undefined text", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        textboxNew.Text = strTextNew;
                        listboxText.ChangeString(iSel, strTextNew);
                        scaleSrc.ChangeText(iSel, strTextNew);
                        UpdateSourceForm();
                        Invalidate();
                    }
                }
            }
        }

        //=======================================================
        //=======================================================
        //=======================================================
        private void Click_miModify_group(object sender, EventArgs e)
        {
            // Works on the group caught at the last mouse down; the tuning form is placed at the
            // mouse-up point.
            groupPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        private void Click_miDefaultView_group(object sender, EventArgs e)
        {
            // Rebuilds only the pressed group at its current location; any group other than the
            // lines group is treated as the text group.
            long lID = groupPressed.ID;
            PointF ptGroup = groupPressed.Location;
            if (lID == this.groupLines.ID)
            {
                DefaultView_groupLines(ptGroup);
            }
            else
            {
                DefaultView_groupText(ptGroup);
            }
            // Control states are reloaded from the scale.
            UpdateViewByScale();
            // The new elements start in their default states, so UpdateViewByScale reloads them
            // from the scale, and RenewMover registers the new objects in place of the old ones.
            RenewMover();
        }
        //=======================================================
        //=======================================================
        //=======================================================
        private void Click_miModify_CheckBox(object sender, EventArgs e)
        {
            checkboxPressed.Modify(new EventHandler(ParamsChanged),
                PointToScreen(ptMouse_Up));
        }

        private void Click_miModify_Numeric(object sender, EventArgs e)
        {
            numLength_Ticks.Modify(new EventHandler(ParamsChanged),
                PointToScreen(ptMouse_Up));
        }

        /// <summary>
        ///     Change of control and comment font.
        /// </summary>
        private void Click_miFont_CommentedControl(object sender, EventArgs e)
        {
            // The dialog opens with the text box font; the chosen font goes to both the control
            // and its comment, then the text group frame is recomputed and the mover renewed.
            FontDialog fontDialog = new FontDialog();

            // Current font.
            fontDialog.Font = ccTextNew.ControlFont;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                ccTextNew.Font = fontDialog.Font;

                groupText.Update();
                RenewMover();
            }
        }

        /// <summary>
        ///     Change of comment font.
        /// </summary>
        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog fontDialog = new FontDialog();

            // Current font.
            fontDialog.Font = cmntPressed.Font;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                // A comment whose parent ID is the numeric's gets the font directly, followed by a
                // lines-group update; any other comment is treated as the text box comment.
                if(cmntPressed.ParentID == this.numLength_Ticks.ID)
                {
                    cmntPressed.Font = fontDialog.Font;
                    groupLines.Update();
                }
                else
                {
                    ccTextNew.CommentFont = fontDialog.Font;
                    groupText.Update();
                }
                Invalidate();
            }
        }

        /// <summary>
        ///     Change of comment color.
        /// </summary>
        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();

            // Current color.
            colorDialog.Color = cmntPressed.Color;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // A color change does not alter sizes, so only a repaint follows.
                cmntPressed.Color = colorDialog.Color;

                Invalidate();
            }
        }

        private void Click_miModify_Info(object sender, EventArgs e)
        {
            info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        /// <summary>
        ///      Call of window for setting new font for form.
        /// </summary>
        private void Click_miFont(object sender, EventArgs e)
        {
            // Changes the font of the form layout: the three checkboxes, the numeric, the list,
            // the commented text box, both group titles and the info block get the new font, while
            // the buttons and the sample keep theirs.
            FontDialog fontDlg = new FontDialog();
            fontDlg.Font = fntSelected;
            if (fontDlg.ShowDialog() == DialogResult.OK)
            {
                // Stored first, so that FontTitleDefault and later registry saves use the new
                // font.
                fntSelected = fontDlg.Font;

                // Changing fonts into child objects.
                FontTitleDefault();

                // In group "lines":
                checkMainLine.Font = fntSelected;
                checkTicks.Font = fntSelected;
                numLength_Ticks.Font = fntSelected;

                // In group "Text":
                checkText.Font = fntSelected;
                listboxText.Font = fntSelected;
                ccTextNew.Font = fntSelected;

                groupLines.GroupParameters.TitleFont = fntSelected;
                groupLines.Update();
                groupText.GroupParameters.TitleFont = fntSelected;
                groupText.Update();
                info.Font = fntSelected;

                // Renewed once all sizes have changed; since bAfterInit is true by now, RenewMover
                // also repaints.
                RenewMover();
            }
        }
        //=======================================================
        //=======================================================
        //=======================================================
        private void Click_miDefaultView(object sender, EventArgs e)
        {
            // Rebuilds every element and resets the window size, then reloads the control states
            // from the scale and registers the new objects.
            DefaultView();
            UpdateViewByScale();
            RenewMover();
        }
        //=======================================================
        //=======================================================
        //=======================================================
        /// <summary>
        /// Save position of all elements and definitions.
        /// </summary>
        private void SaveIntoRegistry()
        {
            // The main path under current user.
            string strPath = Auxi_DLL_Internal.PathDefinedByExecutable();
            // The key is the path defined by the executable plus this form's name, under the
            // current user.
            strPath += strAddRegKey;

            RegistryKey regKey = null;
            try
            {
                // Definition of all parameters in Windows Register.
                regKey = Registry.CurrentUser.CreateSubKey(strPath);
                // Six strings in this order, read back by RestoreFromRegistry: version, client
                // width, client height, font name, font size in points and font style as an
                // integer; for example, a bold font stores its style as "1".
                if (regKey != null)
                {
                    // Version, client size and font.
                    regKey.SetValue(nameMain,
                        new string[] {
                            this.m_version.ToString(),
                            this.ClientSize.Width.ToString(),
                            this.ClientSize.Height.ToString(),
                            this.fntSelected.Name,
                            this.fntSelected.SizeInPoints.ToString(),
                            ((int)(this.fntSelected.Style)).ToString()
                        }, RegistryValueKind.MultiString);

                    // Elements.
                    info.IntoRegistry(regKey, "Info");

                    // Each element saves itself under its own name, and RestoreFromRegistry must
                    // use the same names.
                    checkMainLine.IntoRegistry(regKey, "checkMainLine");
                    checkTicks.IntoRegistry(regKey, "checkTicks");
                    numLength_Ticks.IntoRegistry(regKey, "numLength_Ticks");
                    btnClr_Lines.IntoRegistry(regKey, "btnClr_Lines");
                    btnFlipTicks.IntoRegistry(regKey, "btnFlipTicks");
                    groupLines.IntoRegistry(regKey, "groupLines");

                    checkText.IntoRegistry(regKey, "checkText");
                    btnClr_Text.IntoRegistry(regKey, "btnClr_Text");
                    btnFont_Text.IntoRegistry(regKey, "btnFont_Text");
                    listboxText.IntoRegistry(regKey, "listboxText");
                    ccTextNew.IntoRegistry(regKey, "ccTextNew");
                    groupText.IntoRegistry(regKey, "groupText");

                    positioningSample.IntoRegistry(regKey, "positioningSample");
                }
            }
            catch { } // If something is wrong: position and size of all elements won't be saved.
            finally
            {
                // The key is closed whether or not saving failed; errors are swallowed, so a
                // failed save only loses the layout.
                if(regKey != null)
                    regKey.Close();
            }
        }

        /// <summary>
        /// Attempt of all elements and form restoring.
        /// </summary>
        private void RestoreFromRegistry()
        {
            string strPath = Auxi_DLL_Internal.PathDefinedByExecutable();
            strPath += strAddRegKey;

            RegistryKey regKey = null;
            try
            {
                // Opened read-only; a missing key leaves bRestored false.
                regKey = Registry.CurrentUser.OpenSubKey(strPath);
                if (regKey != null)
                {
                    // Read main elements.
                    string[] sData = (string[])regKey.GetValue(nameMain);
                    if(sData != null)
                    {
                        // Accepted only with exactly six entries and a matching version; a
                        // non-numeric first entry throws, and the catch below turns that into a
                        // plain failure to restore.
                        if(sData.Length == 6  // Version, client size and font (size and style).
                            && Convert.ToInt32(sData[0]) == this.m_version)
                        {
                            // The size comes from entries 1 and 2, and the font from entries 3 to
                            // 5.
                            this.ClientSize = Auxi_Convert.ToSize(sData, 1);
                            this.fntSelected = Auxi_Convert.ToFont(sData, 3);

                            // No success definition of main parameters: data are not enough.
                            this.info = Info_Resizable.FromRegistry(this, mover, regKey, "Info");
                            // Each failed read returns early with bRestored still false; fields
                            // already assigned are then replaced when OnLoad calls DefaultView.
                            if (fntSelected == null || info == null)
                                return;

                            // The title font is recomputed from the restored font.
                            FontTitleDefault();

                            checkMainLine = CheckBox_GR.FromRegistry(this, mover, regKey, "checkMainLine");
                            checkTicks = CheckBox_GR.FromRegistry(this, mover, regKey, "checkTicks");
                            numLength_Ticks = NumericUpDown_GR.FromRegistry(this, mover, regKey, "numLength_Ticks");
                            btnClr_Lines = Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Lines", Auxi_Drawing.ButtonTop_Rainbow);
                            this.btnFlipTicks = Button_Drawing.FromRegistry(this, mover, regKey, "btnFlipTicks", this.DrawMethod_btnFlipTicks);
                            if (checkMainLine == null || checkTicks == null || numLength_Ticks == null
                                || btnClr_Lines == null || btnFlipTicks == null)
                                return;

                            // The group is restored after its five controls, because its delegates
                            // refer to them.
                            this.groupLines = Group_ArbitraryElements.FromRegistry(this, this.mover, regKey, "groupLines",
                                new Delegate_Bounds(this.ElemsArea_groupLines), new Delegate_Draw(this.DrawElems_groupLines), new Delegate_Move(this.SynchroMove_groupLines), new Delegate_IntoMover(this.IntoMover_groupLines));
                            if (groupLines == null)
                                return;

                            // Special nesting of comment into control.
                            numLength_Ticks.ParentID = groupLines.ID;

                            checkText = CheckBox_GR.FromRegistry(this, mover, regKey, "checkText");
                            btnClr_Text = Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Text", Auxi_Drawing.ButtonTop_Rainbow);
                            btnFont_Text = Button_Drawing.FromRegistry(this, mover, regKey, "btnFont_Text", Auxi_Drawing.ButtonTop_Letters);
                            listboxText = ListBox_GR.FromRegistry(this, mover, regKey, "listboxText");
                            ccTextNew = Control_FreeComment.FromRegistry(this, mover, regKey, "ccTextNew", this.textboxNew);
                            if (checkText == null || btnClr_Text == null || btnFont_Text == null || listboxText == null || ccTextNew == null)
                                return;

                            groupText = Group_ArbitraryElements.FromRegistry(this, this.mover, regKey, "groupText",
                                new Delegate_Bounds(this.ElemsArea_groupText), new Delegate_Draw(this.DrawElems_groupText), new Delegate_Move(this.SynchroMove_groupText), new Delegate_IntoMover(this.IntoMover_groupText));
                            if (groupText == null)
                                return;

                            // The sample is restored last; only when it succeeds is bRestored set.
                            positioningSample = TextPositioning.FromRegistry(this, mover, regKey, "positioningSample");
                            if (positioningSample == null)
                                return;

                            // This point is attained after proper restoring.
                            this.bRestored = true;
                        }
                    }
                    regKey.Close();
                }
            }
            catch { } // Saved keys are not correct and are not used.
            finally
            {
                // Also closes the key after an exception or an early return, which skip the close
                // inside the try.
                if(regKey != null)
                    regKey.Close();
            }
        }
    }
}

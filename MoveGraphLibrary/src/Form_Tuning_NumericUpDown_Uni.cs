/*
 * Provides a tuning window for one NumericUpDown_Uni. The form builds a local preview copy of the
 * source control and three framed groups of controls: value font and alignment, comment color and
 * font, and slider visibility, color, side and shape. Every choice made with them is written to
 * both the preview and the source, after which the Changed event is raised. All visible objects
 * are drawn by the form itself and registered in one Mover, and mouse down, move and up go through
 * that mover to find which object was pressed, dragged or clicked. InitParams must be called
 * before the form loads, because OnLoad reads the source. On load the layout is restored from the
 * current user's registry or built by DefaultView, and on closing it is saved back with a version
 * number that gates later restores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Form whose lifetime is tied to the source control through its TuningForm property, which is
    /// set in InitParams and cleared in OnFormClosing.
    /// </summary>
    public class Form_Tuning_NumericUpDown_Uni : Form
    {
        /// <summary>
        /// Suffix appended to the executable-defined registry path, so this form's saved layout has
        /// its own subkey.
        /// </summary>
        const string strAddRegKey = "Form_Tuning_NumericUpDown_Uni";
        /// <summary>
        /// Name of the multi-string value holding the form-level settings: version, client width,
        /// client height, font name, font size in points and font style.
        /// </summary>
        const string nameMain = "Main";
        /// <summary>
        /// Written as the first item of the saved settings; RestoreFromRegistry ignores a stored
        /// layout whose first item differs from it.
        /// </summary>
        const int m_version = 823;

        /// <summary>
        /// Screen point passed to the constructor, used in OnLoad to place the form.
        /// </summary>
        Point ptMouseInit;
        /// <summary>
        /// Pen for the lines OnPaint draws from a group frame to the part of the preview that group
        /// tunes.
        /// </summary>
        Pen pnLink = new Pen(Color.Blue);
        /// <summary>
        /// Raised through UpdateSourceForm after each change that is written to the source control.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Side of the square logo button in the lower left corner, in pixels.
        /// </summary>
        const float fLogoSide = 20;
        /// <summary>
        /// Side of the square color and font buttons, in pixels.
        /// </summary>
        const int nBtnSize = 30;

        /// <summary>
        /// numericSrc is the control being tuned; numericLocal is the preview drawn on this form,
        /// and every setting chosen here is assigned to both.
        /// </summary>
        NumericUpDown_Uni numericSrc, numericLocal;
        Group_ArbitraryElements groupValue, groupCmnt, groupSlider;
        Button_Drawing btnLogo, btnFont_Value, btnClr_Cmnt, btnFont_Cmnt, btnClr_Slider;
        /// <summary>
        /// Remembered in OnMouseDown when a button is caught, so OnMouseUp can check its Enabled
        /// state and reset its Pressed flag.
        /// </summary>
        Button_GR btnPressed;
        ComboBox_DDList comboAlignment, comboSide_Slider, comboShape_Slider;
        /// <summary>
        /// Set in OnMouseDown only when a combo is caught; OnMouseUp and Click_miModify_Combo act
        /// on it.
        /// </summary>
        ComboBox_DDList comboPressed;
        CheckBox_GR checkSliderShow;

        /// <summary>
        /// Holds every movable object of the form; RenewMover empties and refills it whenever
        /// objects are recreated.
        /// </summary>
        Mover mover;
        /// <summary>
        /// Press and release points; their distance separates a click (3 pixels or less) from a
        /// drag, and they anchor context menus and modify dialogs.
        /// </summary>
        Point ptMouse_Down, ptMouse_Up;
        /// <summary>
        /// Font for the form's own controls; changed through the empty-area context menu and saved
        /// with the layout.
        /// </summary>
        Font fntSelected;
        /// <summary>
        /// Italic title font for group frames, derived from fntSelected by FontTitleDefault.
        /// </summary>
        Font fntTitleDefault;
        /// <summary>
        /// Comment caught at the last mouse down; the comment context menu handlers change it.
        /// </summary>
        Comment_ToRectangle cmntPressed;
        /// <summary>
        /// Group caught at the last mouse down; the group context menu handlers act on it.
        /// </summary>
        Group_ArbitraryElements groupPressed;

        /// <summary>
        /// bRestored is set only when every object was read back from the registry; bAfterInit
        /// blocks handlers that need objects created during OnLoad.
        /// </summary>
        bool bRestored, bAfterInit = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public Form_Tuning_NumericUpDown_Uni(Point ptMouseScreen)
        {
            // Designer menus are created first, because OnMouseUp assigns them later.
            InitializeComponent();
            ptMouseInit = ptMouseScreen;

            // The mover exists before OnLoad, so restored or default objects can be built with it.
            mover = new Mover(this);

            // Starts from the form's own font; RestoreFromRegistry may replace it before any
            // control is built.
            fntSelected = Font;
            FontTitleDefault();
        }

        /// <summary>
        /// Init form parameters
        /// </summary>
        public void InitParams(NumericUpDown_Uni numeric_src)
        {
            // Keeps the source and gives it a reference back to this form; OnFormClosing clears
            // that reference again.
            numericSrc = numeric_src;
            numericSrc.TuningForm = this;
        }

        // ============================================================================
        #region Default view
        // ----------------------------------------------------------------------------
        private void OnLoad(object sender, EventArgs e)
        {
            // Restoring comes first so a saved layout wins; any failure leaves bRestored false,
            // and DefaultView then builds the whole view afresh, replacing anything partly
            // restored.
            RestoreFromRegistry();
            if (!bRestored)
            {
                DefaultView();
            }
            // In both cases the preview and the controls are then matched to the source as it is
            // now, since the source may differ from what was saved.
            UpdateLocalNumeric();
            UpdateFormView();

            // Objects must be in the mover before bAfterInit is set; with bAfterInit still false,
            // RenewMover skips Invalidate here.
            RenewMover();
            bAfterInit = true;
            // Position is computed from the initial mouse point, passing three quarters of the
            // primary monitor width and height, e.g. 1440 and 810 on a 1920 by 1080 screen.
            Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
        }

        // ----------------------------------------------------------------------------
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Child tuning forms are closed first, then the source is detached from this closing
            // form, and finally the current layout is saved.
            CloseTuningForms();
            numericSrc.TuningForm = null;

            SaveIntoRegistry();
        }

        // ----------------------------------------------------------------------------
        private void DefaultView()
        {
            // Gaps in pixels: 16 horizontally and as the outer margin, 30 as the first vertical
            // offset.
            float hor_betweenFrames = 16, ver_betweenFrames = 30;

            // The slider group is built first because the preview and the comment group are placed
            // relative to it.
            DefaultView_groupSlider(new PointF(hor_betweenFrames, ver_betweenFrames));

            // The group is then shifted so its title clears the form top, at y = TitleProminence +
            // 10.
            groupSlider.Location = new PointF(hor_betweenFrames, groupSlider.TitleProminence + 10);

            // Preview rectangle is 100 by 36 pixels, 40 pixels right of the slider group and 10
            // pixels below the middle of its frame; range, value, increment and slider side come
            // from the source.
            numericLocal = new NumericUpDown_Uni(this, mover, new RectangleF(groupSlider.Right + 40, Auxi_Geometry.Middle(groupSlider.FrameArea).Y + 10, 100, 36), 
                numericSrc.MinimumValue, numericSrc.MaximumValue, numericSrc.Value, numericSrc.Increment, 
                numericSrc.SliderSide);
            // The preview always gets a comment so it can be shown or hidden later; it copies font
            // and color only when the source's comment is in view, and otherwise it starts hidden.
            if (numericSrc.CommentInView)
            {
                numericLocal.SetComment(Side.N, SideAlignment.Left, "Comment", numericSrc.Comment.Font, numericSrc.Comment.Color);
            }
            else
            {
                numericLocal.SetComment(Side.N, SideAlignment.Left, "Comment");
                numericLocal.Comment.Visible = false;
            }
            // The preview's comment is kept from rotating; UpdateLocalNumeric also resets its
            // angle to 0.
            numericLocal.Comment.Rotatable = false;
            UpdateLocalNumeric();

            // The comment group sits 30 pixels right of the preview, level with the slider frame
            // top, and the value group goes 30 pixels below it.
            DefaultView_groupCmnt(new PointF(numericLocal.Right + 30, groupSlider.FrameArea.Top));

            DefaultView_groupValue(new PointF(groupCmnt.Left, groupCmnt.Bottom + 30));

            // Client size fits the rightmost and lowest groups plus a 16-pixel margin; e.g. a
            // rightmost edge of 500 and a lowest bottom of 300 give 516 by 316.
            ClientSize = Size.Round(new SizeF(Math.Max(groupCmnt.Right, groupValue.Right) + hor_betweenFrames, Math.Max(groupSlider.Bottom, groupValue.Bottom) + hor_betweenFrames));

        }

        // ----------------------------------------------------------------------------
        private void UpdateLocalNumeric()
        {
            // Copies the source's view onto the preview, then matches comment visibility; comment
            // font and color are copied only when the source's comment is in view, with the angle
            // forced to 0.
            numericLocal.CopyView_MainElement_notSizes(numericSrc);
            numericLocal.Comment.Visible = numericSrc.CommentInView;
            if (numericSrc.CommentInView)
            {
                numericLocal.Comment.Angle = 0;
                numericLocal.Comment.Copy_FontColor(numericSrc.Comment);
            }
        }


        // ----------------------------------------------------------------------------
        private void UpdateFormView()
        {
            // A new logo button is made on each call, 1 pixel from the left and bottom edges; e.g.
            // a client height of 444 puts its top at 423. It neither resizes nor moves.
            btnLogo = new Button_Drawing(this, mover, new RectangleF(1, ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide), Auxi_Drawing.Draw_Logo);
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;

            // The alignment combo index is the SideAlignment value cast to int, and OnMouseUp
            // casts it back the same way.
            comboAlignment.SelectedIndex = (int)numericSrc.ValueAlignment;
            Side sd = numericSrc.SliderSide;
            // Combo index and Side value differ. Side.W and Side.N keep their own number as index,
            // and every other side drops by one; e.g. Side value 3 gives index 2. This must mirror
            // the reverse map in OnMouseUp and the map in DefaultView_groupSlider.
            comboSide_Slider.SelectedIndex = (sd == Side.W || sd == Side.N) ? (int)sd : (int)sd - 1;

            // The shape combo index equals the NumericSliderShape value.
            comboShape_Slider.SelectedIndex = (int)numericSrc.SliderShape;

            checkSliderShow.Checked = numericSrc.ShowSlider;
            // Side, shape and slider color controls are usable only while the slider is shown.
            comboSide_Slider.Enabled = comboShape_Slider.Enabled = btnClr_Slider.Enabled = checkSliderShow.Checked;

            // Comment buttons are enabled only when the source has a comment.
            btnClr_Cmnt.Enabled = btnFont_Cmnt.Enabled = numericSrc.CommentExist;

        }
 

        // ----------------------------------------------------------------------------
        private void OnClientSizeChanged(object sender, EventArgs e)
        {
            // Before OnLoad finishes, btnLogo may not exist yet, so size changes are ignored until
            // bAfterInit is set; afterwards the logo follows the bottom edge.
            if (bAfterInit)
            {
                btnLogo.Location = new PointF(1, ClientSize.Height - (fLogoSide + 1));
                Invalidate();
            }
        }

        // ----------------------------------------------------------------------------
        private void FontTitleDefault()
        {
            // Title font is the selected family at 1.1 times its point size in italic, e.g. 10 pt
            // gives 11 pt.
            fntTitleDefault = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, FontStyle.Italic);
        }

        // ----------------------------------------------------------------------------
        private void DefaultView_groupValue(PointF ptLT)
        {
            // Spaces supplies spacing values for the selected font; HorMin separates the button
            // from the combo.
            Spaces spc = new Spaces(this, fntSelected);

            // Set up elements

            btnFont_Value = new Button_Drawing(this, mover, new RectangleF(100, 100, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Letters);
            btnFont_Value.Resizing = Resizing.None;

            int temp;
            string[] strs = new string[3] { "Left", "Center", "Right" };
            // Combo width is the longest item text plus a vertical scroll bar width and 8 pixels,
            // e.g. 40 + 17 + 8 = 65; the 60-pixel height is then replaced by OptimalHeight.
            float fComboWidth = Auxi_Geometry.Strings_MeasureLongest(this, strs, fntSelected, out temp).Width + SystemInformation.VerticalScrollBarWidth + 8;
            comboAlignment = new ComboBox_DDList(this, mover, new RectangleF(btnFont_Value.Right + 2 * spc.HorMin, btnFont_Value.Top, fComboWidth, 60),
                true, strs, fntSelected, (int)numericSrc.ValueAlignment);
            comboAlignment.OptimalHeight();
            // Clicking an item keeps the list open, because OnMouseUp closes it only when this
            // flag is set.
            comboAlignment.AutoHideOnClickSelect = false;
            comboAlignment.SetComment(Side.N, SideAlignment.Left, 2, "Alignment", fntSelected, 0, ForeColor);

            // Prepare view

            groupValue = new Group_ArbitraryElements(this, mover, ptLT, "",
                ElemsArea_groupValue, DrawElems_groupValue, SynchroMove_groupValue, IntoMover_groupValue);
        }

        // ----------------------------------------------------------------------------
        private void DefaultView_groupCmnt(PointF ptLT)
        {
            Spaces spc = new Spaces(this, fntSelected);

            // Set up elements

            float fYElems = ptLT.Y + 10;
            
            // Color and font buttons sit side by side, 10 pixels in from the group's top-left
            // point.
            btnClr_Cmnt = new Button_Drawing(this, mover, new RectangleF(ptLT.X + 10, fYElems, nBtnSize, nBtnSize), 
                Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Cmnt.Resizing = Resizing.None;
            
            btnFont_Cmnt = new Button_Drawing(this, mover, new RectangleF(btnClr_Cmnt.Right + spc.Hor_betweenFrames, fYElems, nBtnSize, nBtnSize),
                Auxi_Drawing.ButtonTop_Letters);
            btnFont_Cmnt.Resizing = Resizing.None;

            // Prepare view

            GroupParameters prmGroup = new GroupParameters(this, new float[4] { 16, 16, 16, 16 }, fntTitleDefault);

            // The group gets 16-pixel spaces on each side and the italic title font; its four
            // callbacks supply the area, drawing, synchronous move and mover registration of its
            // two buttons.
            groupCmnt = new Group_ArbitraryElements(this, mover, ptLT, prmGroup, "Comment",
                ElemsArea_groupCmnt, DrawElems_groupCmnt, SynchroMove_groupCmnt, IntoMover_groupCmnt);

            // Comment buttons start disabled when the source has no comment.
            btnClr_Cmnt.Enabled = btnFont_Cmnt.Enabled = numericSrc.CommentExist;
        }

        // ----------------------------------------------------------------------------
        private void DefaultView_groupSlider(PointF ptLT)
        {
            Spaces spc = new Spaces(this, fntSelected);

            // --------------------------
            btnClr_Slider = new Button_Drawing(this, mover, new RectangleF(ptLT.X, ptLT.Y, nBtnSize, nBtnSize),
                Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Slider.Resizing = Resizing.None;

            PointF ptMiddle_Btn = Auxi_Geometry.Middle(btnClr_Slider.MainElementArea);
            // The check box is placed two button widths right of the color button, with its square
            // centered on the button's vertical middle.
            checkSliderShow = new CheckBox_GR(this, mover, new PointF(btnClr_Slider.Right + 2 * nBtnSize, ptMiddle_Btn.Y - CheckBox_GR.SquareSide / 2),
                "Show", fntSelected);

            // --------------------------
            SizeF sz = Auxi_Geometry.MeasureString(this, "Title", fntSelected);
            float fTitleHeight = sz.Height;
            // The combo row starts below the taller of the button and the check box, plus spacing
            // and one text line for the combo's own comment above it.
            float fYFirstRow = Math.Max(checkSliderShow.Bottom, btnClr_Slider.Bottom) + spc.Ver_betweenFrames + fTitleHeight;

            int nSel;
            Side sd = numericSrc.SliderSide;
            // With the slider hidden, no side is preselected (-1); otherwise the side maps to an
            // index as in UpdateFormView.
            if (numericSrc.ShowSlider)
            {
                nSel = (sd == Side.W || sd == Side.N) ? (int)sd : (int)sd - 1;
            }
            else
            {
                nSel = -1;
            }

            // Three sides are offered; OnMouseUp turns index 2 into Side value 3.
            string[] strs = new string[3] { "Left", "Top", "Bottom" };
            int temp;
            SizeF szLongest = Auxi_Geometry.Strings_MeasureLongest(this, strs, fntSelected, out temp);
            float fComboWidth = szLongest.Width + SystemInformation.VerticalScrollBarWidth + 8;
            comboSide_Slider = new ComboBox_DDList(this, mover, new RectangleF(btnClr_Slider.Left, fYFirstRow, fComboWidth, 60),
                true, strs, fntSelected, nSel);
            comboSide_Slider.OptimalHeight();
            comboSide_Slider.AutoHideOnClickSelect = false;
            comboSide_Slider.SetComment(Side.N, SideAlignment.Left, 2, "Side", fntSelected, 0, ForeColor);

            strs = new string[3] { "Circle", "Rectangle", "Strip" };
            fComboWidth = Auxi_Geometry.Strings_MeasureLongest(this, strs, fntSelected, out temp).Width + SystemInformation.VerticalScrollBarWidth + 8;
            // The shape combo stands right of the side combo, with its top aligned to the side
            // combo's main area.
            comboShape_Slider = new ComboBox_DDList(this, mover, new RectangleF(comboSide_Slider.RectAround.Right + spc.Hor_betweenFrames, comboSide_Slider.MainElementArea.Top, fComboWidth, 60),
                true, strs, fntSelected, (int)numericSrc.SliderShape);
            comboShape_Slider.OptimalHeight();
            comboShape_Slider.AutoHideOnClickSelect = false;
            comboShape_Slider.SetComment(Side.N, SideAlignment.Left, 2, "Shape", fntSelected, 0, ForeColor);

            groupSlider = new Group_ArbitraryElements(this, mover, ptLT, new GroupParameters(this, fntTitleDefault), "Slider",
                ElemsArea_groupSlider, DrawElems_groupSlider, SynchroMove_groupSlider, IntoMover_groupSlider);

            // Check state and enabling are set after the group exists, matching UpdateFormView.
            checkSliderShow.Checked = numericSrc.ShowSlider;
            comboSide_Slider.Enabled = comboShape_Slider.Enabled = btnClr_Slider.Enabled = checkSliderShow.Checked;
        }


        // ----------------------------------------------------------------------------        
        #region Sic Parva Itential
        RectangleF ElemsArea_groupValue()
        {
            // The group frame is fitted around this union, so any element added to a group must
            // also appear in all four of its callbacks.
            return RectangleF.Union(btnFont_Value.RectAround, comboAlignment.RectAround);
        }

        /// <summary>
        /// Called by the group when it moves, so its elements travel by the same offset.
        /// </summary>
        void SynchroMove_groupValue(int dx, int dy)
        {
            btnFont_Value.Move(dx, dy);
            comboAlignment.Move(dx, dy);
        }

        /// <summary>
        /// The combo is drawn first and the button over it.
        /// </summary>
        void DrawElems_groupValue(Graphics grfx)
        {
            comboAlignment.Draw(grfx);
            btnFont_Value.Draw(grfx);
        }

        /// <summary>
        /// The group is inserted at iPos and then each element at the same iPos, so the elements
        /// end up ahead of the frame in the mover's list.
        /// </summary>
        void IntoMover_groupValue(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupValue);
            comboAlignment.IntoMover(mv, iPos);
            btnFont_Value.IntoMover(mv, iPos);
        }


        // ----------------------------------------------------------------------------
        RectangleF ElemsArea_groupCmnt()
        {
            // Frame of the comment group wraps both buttons.
            return RectangleF.Union(btnFont_Cmnt.RectAround, btnClr_Cmnt.RectAround);
        }

        /// <summary>
        /// Both comment buttons move with their group by the same offset.
        /// </summary>
        void SynchroMove_groupCmnt(int dx, int dy)
        {
            btnClr_Cmnt.Move(dx, dy);
            btnFont_Cmnt.Move(dx, dy);
        }

        void DrawElems_groupCmnt(Graphics grfx)
        {
            btnClr_Cmnt.Draw(grfx);
            btnFont_Cmnt.Draw(grfx);
        }

        /// <summary>
        /// As with the value group, the buttons are inserted ahead of their frame.
        /// </summary>
        void IntoMover_groupCmnt(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupCmnt);
            btnClr_Cmnt.IntoMover(mv, iPos);
            btnFont_Cmnt.IntoMover(mv, iPos);
        }

        // ----------------------------------------------------------------------------
        RectangleF ElemsArea_groupSlider()
        {
            // Nested unions cover all four slider elements.
            return RectangleF.Union(RectangleF.Union(RectangleF.Union(checkSliderShow.RectAround,
                btnClr_Slider.RectAround), comboSide_Slider.RectAround), comboShape_Slider.RectAround);
        }

        /// <summary>
        /// Every slider element must move here, or it would be left behind when the group is
        /// dragged.
        /// </summary>
        void SynchroMove_groupSlider(int dx, int dy)
        {
            checkSliderShow.Move(dx, dy);
            btnClr_Slider.Move(dx, dy);
            comboSide_Slider.Move(dx, dy);
            comboShape_Slider.Move(dx, dy);
        }

        void DrawElems_groupSlider(Graphics grfx)
        {
            // The button and check box are drawn last, so they lie over the combos.
            comboShape_Slider.Draw(grfx);
            comboSide_Slider.Draw(grfx);
            checkSliderShow.Draw(grfx);
            btnClr_Slider.Draw(grfx);
        }

        void IntoMover_groupSlider(Mover mv, int iPos)
        {
            // The frame is inserted first and each element after it at the same position, placing
            // all four ahead of the frame.
            mv.Insert(iPos, groupSlider);
            comboShape_Slider.IntoMover(mv, iPos);
            comboSide_Slider.IntoMover(mv, iPos);
            checkSliderShow.IntoMover(mv, iPos);
            btnClr_Slider.IntoMover(mv, iPos);
        }
        #endregion


        #endregion
        // ============================================================================
        #region Work view
        // ----------------------------------------------------------------------------
        private void RenewMover()
        {
            // The mover is emptied and refilled because default views and restoring replace
            // objects; the replaced ones must not remain registered.
            mover.Clear();

            // Each object goes to position 0, so the last inserted, groupSlider with its elements,
            // ends first in the list and btnLogo last.
            btnLogo.IntoMover(mover, 0);

            numericLocal.IntoMover(mover, 0);

            groupValue.IntoMover(mover, 0);
            groupCmnt.IntoMover(mover, 0);
            groupSlider.IntoMover(mover, 0);

            if (bAfterInit)
            {
                Invalidate();
            }
        }

        // ----------------------------------------------------------------------------
        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Objects are drawn in a fixed order, and later ones cover earlier ones.
            Graphics grfx = e.Graphics;
            // Draw logo
            btnLogo.Draw(grfx);

            // Draw local numeric
            numericLocal.Draw(grfx);

            // Draw Value parameters
            groupValue.Draw(grfx);

            // The link from the value group to the preview's value area is drawn only when the two
            // rectangles do not overlap; Intersect returns Empty when they are apart.
            if (RectangleF.Intersect(numericLocal.RectAround, groupValue.RectAround) == RectangleF.Empty)
            {
                groupValue.CentralRay_OutsideToFrame(grfx, Auxi_Geometry.Middle(numericLocal.ValueArea), pnLink);
            }


            // Draw Comment
            groupCmnt.Draw(grfx);

            // The comment link also requires the source's comment to be in view.
            if (numericSrc.CommentInView && RectangleF.Intersect(numericLocal.RectAround, groupCmnt.RectAround) == RectangleF.Empty)
            {
                groupCmnt.CentralRay_OutsideToFrame(grfx, Auxi_Geometry.Middle(numericLocal.Comment.RectAround), pnLink);
            }

            // Draw Slider
            groupSlider.Draw(grfx);

            // The slider link is drawn only when the preview shows its slider and lies clear of
            // the group.
            if (numericLocal.ShowSlider && RectangleF.Intersect(numericLocal.RectAround, groupSlider.RectAround) == RectangleF.Empty)
            {
                groupSlider.CentralRay_OutsideToFrame(grfx, Auxi_Geometry.Middle(numericLocal.SliderArea), pnLink);
            }
        }

        #region Mouse event handler
        // ----------------------------------------------------------------------------
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Stored for the click-or-drag test in OnMouseUp and as the point where context menus
            // open.
            ptMouse_Down = e.Location;

            // Catch reports whether a registered object is under the point; the caught object's
            // type picks the branch below, and some branches keep the object for OnMouseUp.
            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject source = mover.CaughtSource;

                int nCaughtNode = mover.CaughtNode;
                if (source is NumericUpDown_Uni)
                {
                    // nCaughtNode tells which part of the object was hit, so Press can react per
                    // part.
                    numericLocal.Press(e.Location, e.Button, nCaughtNode);

                    Invalidate();
                }
                else if (source is Comment_toRectangle_Uni)
                {
                    (source as Comment_toRectangle_Uni).Press(e.Location, e.Button, nCaughtNode);
                }
                else if (source is Group_ArbitraryElements)
                {
                    // Remembered for the group context menu items.
                    groupPressed = source as Group_ArbitraryElements;
                    groupPressed.Press(e.Location, e.Button, nCaughtNode);
                }
                else if (source is Button_GR)
                {
                    btnPressed = source as Button_GR;
                    btnPressed.Press(e.Location, e.Button, nCaughtNode);
                    Invalidate();
                }
                else if (source is CheckBox_GR)
                {
                    // The form's only check box is checkSliderShow, so it is pressed directly.
                    checkSliderShow.Press(e.Location, nCaughtNode);
                }
                else if (source is ComboBox_DDList)
                {
                    // Remembered for OnMouseUp, which needs the pressed combo when the list or
                    // arrow is released.
                    comboPressed = source as ComboBox_DDList;
                    comboPressed.Press(e.Location, nCaughtNode);
                    Invalidate();
                }
                //----------
                else if (source is Comment_ToRectangle)
                {
                    // Remembered for the comment context menu items.
                    cmntPressed = source as Comment_ToRectangle;
                    cmntPressed.Press(e.Location, e.Button, nCaughtNode);
                }
            }

            // Clearing the menu on every press makes a later assignment in OnMouseUp a real
            // change, so ContextMenuStripChanged fires even when the same menu is chosen twice.
            ContextMenuStrip = null;  // no context menu
        }

        // ----------------------------------------------------------------------------
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            // Distance in pixels between press and release; 3 or less counts as a click.
            double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            // Release returns false when nothing was caught at mouse down; then only a right click
            // can open the empty-area menu.
            if (mover.Release(out int nPressedIndex, out int nReleasedNode))
            {
                GraphicalObject srcReleased = mover.ReleasedSource;
                // IDs tell apart objects of the same type, such as the five buttons or three
                // combos.
                long nID_Released = srcReleased.ID;

                if (e.Button == MouseButtons.Left)
                {
                    //--------------------------------------------------
                    if (srcReleased is Button_GR && btnPressed.Enabled)  // button
                    {
                        // An action runs only for a click on the button body; a drag or another
                        // node just releases the button.
                        if (nReleasedNode == Button_GR.Node_Body && dist <= 3)
                        {
                            if (nID_Released == btnClr_Slider.ID)
                            {
                                ChangeSliderColor();
                            }
                            else if (nID_Released == btnFont_Value.ID)
                            {
                                ChangeValueFont();
                            }
                            else if (nID_Released == btnClr_Cmnt.ID)
                            {
                                ChangeCommentColor();
                            }
                            else if (nID_Released == btnFont_Cmnt.ID)
                            {
                                ChangeCommentFont();
                            }
                            else if (nID_Released == btnLogo.ID)
                            {
                                ShowAboutLibrary();
                            }
                        }

                        // The button is unpressed and the mover rebuilt after every release,
                        // whatever was clicked.
                        btnPressed.Pressed = false;
                        RenewMover();
                        return;
                    }

                    //--------------------------------------------------
                    if (srcReleased is CheckBox_GR && dist <= 3)  // CheckBox
                    {
                        // A click toggles the box; the new state goes to preview and source and
                        // enables or disables the slider controls.
                        checkSliderShow.Checked = !checkSliderShow.Checked;

                        numericLocal.ShowSlider = numericSrc.ShowSlider = checkSliderShow.Checked;
                        comboSide_Slider.Enabled = comboShape_Slider.Enabled = btnClr_Slider.Enabled = checkSliderShow.Checked;

                        UpdateSourceForm();
                        Invalidate();
                        return;
                    }

                    //--------------------------------------------------
                    if (srcReleased is ComboBox_DDList)  // ComboBox
                    {
                        // Releasing on the arrow only clears the arrow's pressed look.
                        if (nReleasedNode == ComboBox_DDList.Node_Arrow)
                        {
                            comboPressed.ArrowPressed = false;
                            Invalidate();
                            return;
                        }

                        if (nReleasedNode == ComboBox_DDList.Node_List)
                        {
                            if (comboPressed.Enabled && dist <= 3)
                            {
                                // SelectByPoint picks the item under the release point, and the
                                // index is then read back.
                                comboPressed.SelectByPoint(e.Location);
                                int nSel = comboPressed.SelectedIndex;
                                if (comboPressed.AutoHideOnClickSelect)
                                {
                                    comboPressed.DroppedDown = false;
                                }

                                if (nID_Released == comboAlignment.ID)
                                {
                                    // Index order Left, Center, Right is cast directly to
                                    // SideAlignment.
                                    numericLocal.ValueAlignment = numericSrc.ValueAlignment = (SideAlignment)nSel;
                                }
                                else if (nID_Released == comboSide_Slider.ID)
                                {
                                    // Indices 0 and 1 keep their value and index 2 becomes Side
                                    // value 3, reversing the map in UpdateFormView.
                                    numericLocal.SliderSide = numericSrc.SliderSide = (Side)(nSel < 2 ? nSel : 3);
                                }
                                else
                                {
                                    // Any other combo is treated as the shape combo, with its
                                    // index cast to NumericSliderShape.
                                    numericLocal.SliderShape = numericSrc.SliderShape = (NumericSliderShape)nSel;
                                }
                                UpdateSourceForm();
                            }
                            // The form repaints even for a disabled combo or a drag, so the list's
                            // look stays current.
                            Invalidate();
                            return;
                        }
                    }
                }
                else if (e.Button == MouseButtons.Right && dist <= 3)  // Show context menu
                {
                    // A right click without drag assigns the menu for the released type, and
                    // OnContextMenuChanged then shows it.
                    if (srcReleased is Group_ArbitraryElements)
                    {
                        ContextMenuStrip = menuOnGroup;
                    }
                    else if (srcReleased is CheckBox_GR)
                    {
                        ContextMenuStrip = menuOnCheckBox;
                    }
                    else if (srcReleased is ComboBox_DDList)
                    {
                        ContextMenuStrip = menuOnCombo;
                    }
                    else if (srcReleased is Comment_ToRectangle)
                    {
                        ContextMenuStrip = menuOnComment;
                    }
                }
            }
            else if (e.Button == MouseButtons.Right && dist <= 3)
            {
                // A right click on no object offers the form-wide font and default view.
                ContextMenuStrip = menuOnEmpty;
            }
        }

        private void UpdateSourceForm()
        {
            // Changed is raised only when it has subscribers.
            if (Changed != null)
            {
                Changed(this, new EventArgs());
            }
        }

        // ----------------------------------------------------------------------------
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Move returns true when an object is being dragged, and only then is a repaint
            // needed.
            if (mover.Move(e.Location))
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Groups refit their frames after element sizes change, e.g. after a font change.
        /// </summary>
        private void UpdateAllGroups()
        {
            groupValue.Update();
            groupSlider.Update();
            groupCmnt.Update();
        }

        // ----------------------------------------------------------------------------
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            // A non-null menu is shown at the mouse-down point, after any open tuning forms are
            // closed.
            if (ContextMenuStrip != null) // Force Context Menu
            {
                CloseTuningForms();
                ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
            }
        }

        private void CloseTuningForms()
        {
            // Tuning forms opened through Modify are closed for each group, combo and the check
            // box.
            groupValue.CloseTuningForm();

            comboAlignment.CloseTuningForm();
            groupSlider.CloseTuningForm();
            checkSliderShow.CloseTuningForm();
            comboSide_Slider.CloseTuningForm();
            comboShape_Slider.CloseTuningForm();
            groupCmnt.CloseTuningForm();
        }

        /// <summary>
        /// Passed to the Modify dialogs as their change handler, so frames refit and the form
        /// repaints after each change.
        /// </summary>
        private void ParamsChanged(object sender, EventArgs ea)
        {
            UpdateAllGroups();
            Invalidate();
        }

        /// <summary>
        /// The dialog starts from the source's color; on OK the color goes to preview and source
        /// and Changed is raised, and on cancel nothing changes.
        /// </summary>
        private void ChangeSliderColor()
        {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = numericSrc.SliderColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                numericLocal.SliderColor = numericSrc.SliderColor = dlg.Color;
                UpdateSourceForm();
            }
        }

        private void ChangeValueFont()
        {
            FontDialog dlg = new FontDialog();
            // Same pattern as the color change: the dialog starts from the source and a new font
            // goes to both controls.
            dlg.Font = numericSrc.ValueFont;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                numericLocal.ValueFont = numericSrc.ValueFont = dlg.Font;
                UpdateSourceForm();
            }
        }

        private void ChangeCommentColor()
        {
            ColorDialog dlg = new ColorDialog();
            // The comment color is read from and written to the source's comment and the preview's
            // comment together.
            dlg.Color = numericSrc.Comment.Color;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                numericLocal.Comment.Color = numericSrc.Comment.Color = dlg.Color;
                UpdateSourceForm();
            }
        }

        private void ChangeCommentFont()
        {
            FontDialog dlg = new FontDialog();
            // The comment font is changed on both comments, then Changed is raised.
            dlg.Font = numericSrc.Comment.Font;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                numericLocal.Comment.Font = numericSrc.Comment.Font = dlg.Font;
                UpdateSourceForm();
            }
        }

        private void ShowAboutLibrary()
        {
            // The About form is created with the logo's middle point in screen coordinates.
            Form_AboutLibrary frm = new Form_AboutLibrary(PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
            frm.ShowDialog();
        }

        #endregion
        #region Context menu handler
        // ----------------------------------------------------------------------------
        private void Click_miModify_Group(object sender, EventArgs e)
        {
            // The group caught at the last mouse down is modified, with the dialog placed at the
            // mouse-up point.
            groupPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        private void Click_miDefaultView_Group(object sender, EventArgs e)
        {
            // The group is rebuilt at its current top-left with fresh elements; RenewMover then
            // registers the new objects instead of the old ones.
            long nID_Group = groupPressed.ID;
            PointF ptLT_Group = groupPressed.Location;
            if (nID_Group == groupValue.ID)
            {
                DefaultView_groupValue(ptLT_Group);
            }
            else if (nID_Group == groupCmnt.ID)
            {
                DefaultView_groupCmnt(ptLT_Group);
            }
            else if (nID_Group == groupSlider.ID)
            {
                DefaultView_groupSlider(ptLT_Group);
            }

            RenewMover();
        }

        // ----------------------------------------------------------------------------
        private void Click_miModify_CheckBox(object sender, EventArgs e)
        {
            // The check box dialog opens at the mouse-up point and reports changes through
            // ParamsChanged.
            checkSliderShow.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        // ----------------------------------------------------------------------------
        private void Click_miModify_Combo(object sender, EventArgs e)
        {
            // The combo caught at the last mouse down is modified in the same way.
            comboPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        // ----------------------------------------------------------------------------
        private void Opening_menuOnComment(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The check mark shows the pressed comment's horizontal state each time the menu
            // opens.
            ToolStripItemCollection miCollection = menuOnComment.Items;
            (miCollection["miHorizontal_Cmnt"] as ToolStripMenuItem).Checked = cmntPressed.Horizontal;
        }

        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            // The dialog starts from the pressed comment's font.
            dlg.Font = cmntPressed.Font;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // A new font changes the comment's size, so the groups refit their frames.
                cmntPressed.Font = dlg.Font;
                UpdateAllGroups();
                Invalidate();
            }
        }

        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            // Only the color changes, so no frame update is needed before repainting.
            dlg.Color = cmntPressed.Color;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Color = dlg.Color;
                Invalidate();
            }
        }

        private void Click_miAnchorPoint(object sender, EventArgs e)
        {
            // The selection form starts at the current text basis, and on OK the chosen basis is
            // applied.
            Form_BasisPointSelection frm = new Form_BasisPointSelection(PointToScreen(ptMouse_Up), cmntPressed.TextBasis);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.TextBasis = frm.SelectedBasis;
            }
        }

        private void Click_miHorizontal_Cmnt(object sender, EventArgs e)
        {
            // The comment is only ever set horizontal here; the item does not switch it back.
            cmntPressed.Horizontal = true;
            UpdateAllGroups();
            Invalidate();
        }

        // ----------------------------------------------------------------------------
        private void Click_miFont(object sender, EventArgs e)
        {
            // The dialog starts from the font used by the form's own controls.
            FontDialog dlg = new FontDialog();
            dlg.Font = fntSelected;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The title font is re-derived and the new font goes to the combos and the check
                // box; the slider and comment group titles take the selected font itself.
                fntSelected = dlg.Font;
                FontTitleDefault();
                comboAlignment.Font = fntSelected;
                checkSliderShow.Font = fntSelected;
                comboSide_Slider.Font = fntSelected;
                comboShape_Slider.Font = fntSelected;

                groupSlider.TitleFont = fntSelected;
                groupCmnt.TitleFont = fntSelected;

                UpdateAllGroups();
                Invalidate();
            }
        }

        // ----------------------------------------------------------------------------
        private void Click_miDefaultView(object sender, EventArgs e)
        {
            // The whole view is rebuilt with new objects, the controls are matched to the source
            // again, and the mover is refilled.
            DefaultView();
            UpdateFormView();
            RenewMover();
        }


        #endregion
        #endregion
        #region Registry
        // ============================================================================
        private void SaveIntoRegistry()
        {
            // The key path is the executable-defined prefix plus this form's suffix, under the
            // current user hive.
            string strFullKey = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;


            RegistryKey rkView = null;
            try
            {
                rkView = Registry.CurrentUser.CreateSubKey(strFullKey);
                if (rkView != null)
                {
                    // Form settings go into one multi-string in a fixed order that
                    // RestoreFromRegistry reads by index: 0 version, 1 and 2 client size, 3 to 5
                    // font.
                    rkView.SetValue(nameMain, new string[] { m_version.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString(),
                        fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString() }, RegistryValueKind.MultiString);
                    // Each object writes its own values under its name inside the same key.
                    numericLocal.IntoRegistry(rkView, "numericLocal");
                    groupValue.IntoRegistry(rkView, "groupValue");
                    btnFont_Value.IntoRegistry(rkView, "btnFont_Value");
                    comboAlignment.IntoRegistry(rkView, "comboAlignment");
                    groupCmnt.IntoRegistry(rkView, "groupCmnt");
                    btnClr_Cmnt.IntoRegistry(rkView, "btnClr_Cmnt");
                    btnFont_Cmnt.IntoRegistry(rkView, "btnFont_Cmnt");
                    groupSlider.IntoRegistry(rkView, "groupSlider");
                    checkSliderShow.IntoRegistry(rkView, "checkSliderShow");
                    comboSide_Slider.IntoRegistry(rkView, "comboSide_Slider");
                    comboShape_Slider.IntoRegistry(rkView, "comboShape_Slider");
                    btnClr_Slider.IntoRegistry(rkView, "btnClr_Slider");
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The key is closed whether or not writing succeeded, and exceptions during saving
                // are ignored so closing goes on.
                if (rkView != null)
                {
                    rkView.Close();
                }
            }
        }

        // ----------------------------------------------------------------------------
        private void RestoreFromRegistry()
        {
            string strFullKey = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;


            RegistryKey rkDefaultView = null;
            try
            {
                // OpenSubKey returns null when no layout was saved, and bRestored then stays
                // false.
                rkDefaultView = Registry.CurrentUser.OpenSubKey(strFullKey);
                if (rkDefaultView != null)
                {
                    string[] strs = (string[])rkDefaultView.GetValue(nameMain);

                    // Only a six-item value whose first item matches m_version is used.
                    if (strs != null && strs.Length == 6)  // six parameters in all
                    {
                        if (Convert.ToInt32(strs[0]) == m_version)
                        {
                            // Client size and font are applied first; a font that cannot be read
                            // keeps the current one.
                            ClientSize = Auxi_Convert.ToSize(strs, 1);
                            fntSelected = Auxi_Convert.ToFont(strs, 3) ?? fntSelected;
                            // Objects are read one after another; any null stops restoring with
                            // bRestored still false, and OnLoad then builds everything by default.
                            numericLocal = NumericUpDown_Uni.FromRegistry(this, mover, rkDefaultView, "numericLocal");
                            if (fntSelected == null || numericLocal == null)
                            {
                                return;
                            }

                            // The title font is re-derived from the restored font before the
                            // groups are read.
                            FontTitleDefault();
                            btnFont_Value = Button_Drawing.FromRegistry(this, mover, rkDefaultView, "btnFont_Value", Auxi_Drawing.ButtonTop_Letters);
                            comboAlignment = ComboBox_DDList.FromRegistry(this, mover, rkDefaultView, "comboAlignment");
                            if (btnFont_Value == null || comboAlignment == null)
                            {
                                return;
                            }

                            // Groups are read after their elements and get the same callbacks as
                            // in the default view, and those callbacks use the elements just read.
                            groupValue = Group_ArbitraryElements.FromRegistry(this, mover, rkDefaultView, "groupValue",
                                ElemsArea_groupValue, DrawElems_groupValue, SynchroMove_groupValue, IntoMover_groupValue);
                            if (groupValue == null)
                            {
                                return;
                            }

                            btnFont_Cmnt = Button_Drawing.FromRegistry(this, mover, rkDefaultView, "btnFont_Cmnt", Auxi_Drawing.ButtonTop_Letters);
                            btnClr_Cmnt = Button_Drawing.FromRegistry(this, mover, rkDefaultView, "btnClr_Cmnt", Auxi_Drawing.ButtonTop_Rainbow);
                            if (btnFont_Cmnt == null || btnClr_Cmnt == null)
                            {
                                return;
                            }

                            groupCmnt = Group_ArbitraryElements.FromRegistry(this, mover, rkDefaultView, "groupCmnt",
                                ElemsArea_groupCmnt, DrawElems_groupCmnt, SynchroMove_groupCmnt, IntoMover_groupCmnt);
                            if (groupCmnt == null)
                            {
                                return;
                            }

                            checkSliderShow = CheckBox_GR.FromRegistry(this, mover, rkDefaultView, "checkSliderShow");
                            btnClr_Slider = Button_Drawing.FromRegistry(this, mover, rkDefaultView, "btnClr_Slider", Auxi_Drawing.ButtonTop_Rainbow);
                            comboSide_Slider = ComboBox_DDList.FromRegistry(this, mover, rkDefaultView, "comboSide_Slider");
                            comboShape_Slider = ComboBox_DDList.FromRegistry(this, mover, rkDefaultView, "comboShape_Slider");
                            if (checkSliderShow == null || btnClr_Slider == null || comboSide_Slider == null || comboShape_Slider == null)
                            {
                                return;
                            }

                            groupSlider = Group_ArbitraryElements.FromRegistry(this, mover, rkDefaultView, "groupSlider", 
                                ElemsArea_groupSlider, DrawElems_groupSlider, SynchroMove_groupSlider, IntoMover_groupSlider);
                            if (groupSlider == null)
                            {
                                return;
                            }

                            // Reached only when every object was read successfully.
                            bRestored = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The key is closed on every path, including early returns and exceptions.
                if (rkDefaultView != null)
                {
                    rkDefaultView.Close();
                }
            }
        }

        #endregion

        // ============================================================================
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the designer's context menus, so disposing it releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One context menu per kind of right-clicked object plus one for the empty area; OnMouseUp
        /// chooses among them.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip menuOnGroup;
        private System.Windows.Forms.ToolStripMenuItem miModify_group;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_group;
        private System.Windows.Forms.ContextMenuStrip menuOnCheckBox;
        private System.Windows.Forms.ToolStripMenuItem miModify_CheckBox;
        private System.Windows.Forms.ContextMenuStrip menuOnCombo;
        private System.Windows.Forms.ToolStripMenuItem miModify_Combo;
        private System.Windows.Forms.ContextMenuStrip menuOnComment;
        private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
        private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
        private System.Windows.Forms.ToolStripMenuItem miBasis;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem miHorizontal_Cmnt;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miFont;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_Form;

        /// <summary>
        /// Builds the five context menus with their items and click handlers, sets the form's
        /// initial size and double buffering, and connects the form's load, paint, mouse, resize,
        /// menu and closing events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_group = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_group = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCombo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Combo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miBasis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miHorizontal_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnGroup.SuspendLayout();
            this.menuOnCheckBox.SuspendLayout();
            this.menuOnCombo.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnGroup
            // 
            this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_group,
            this.toolStripSeparator3,
            this.miDefaultView_group});
            this.menuOnGroup.Name = "menuOnGroup";
            this.menuOnGroup.ShowImageMargin = false;
            this.menuOnGroup.Size = new System.Drawing.Size(200, 54);
            // 
            // miModify_group
            // 
            this.miModify_group.Name = "miModify_group";
            this.miModify_group.Size = new System.Drawing.Size(199, 22);
            this.miModify_group.Text = "Modify...";
            this.miModify_group.Click += new System.EventHandler(this.Click_miModify_Group);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
            // 
            // miDefaultView_group
            // 
            this.miDefaultView_group.Name = "miDefaultView_group";
            this.miDefaultView_group.Size = new System.Drawing.Size(199, 22);
            this.miDefaultView_group.Text = "Default view (group)";
            this.miDefaultView_group.Click += new System.EventHandler(this.Click_miDefaultView_Group);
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
            // menuOnCombo
            // 
            this.menuOnCombo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Combo});
            this.menuOnCombo.Name = "menuOnCombo";
            this.menuOnCombo.ShowImageMargin = false;
            this.menuOnCombo.Size = new System.Drawing.Size(125, 26);
            // 
            // miModify_Combo
            // 
            this.miModify_Combo.Name = "miModify_Combo";
            this.miModify_Combo.Size = new System.Drawing.Size(124, 22);
            this.miModify_Combo.Text = "Modify...";
            this.miModify_Combo.Click += new System.EventHandler(this.Click_miModify_Combo);
            // 
            // menuOnComment
            // 
            this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_Cmnt,
            this.miColor_Cmnt,
            this.miBasis,
            this.toolStripSeparator4,
            this.miHorizontal_Cmnt});
            this.menuOnComment.Name = "menuOnCmnt";
            this.menuOnComment.ShowCheckMargin = true;
            this.menuOnComment.ShowImageMargin = false;
            this.menuOnComment.Size = new System.Drawing.Size(222, 120);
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
            // miBasis
            // 
            this.miBasis.Name = "miBasis";
            this.miBasis.Size = new System.Drawing.Size(221, 22);
            this.miBasis.Text = "Basis...";
            this.miBasis.Click += new System.EventHandler(this.Click_miAnchorPoint);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(218, 6);
            // 
            // miHorizontal_Cmnt
            // 
            this.miHorizontal_Cmnt.Name = "miHorizontal_Cmnt";
            this.miHorizontal_Cmnt.Size = new System.Drawing.Size(221, 22);
            this.miHorizontal_Cmnt.Text = "Horizontal comment";
            this.miHorizontal_Cmnt.Click += new System.EventHandler(this.Click_miHorizontal_Cmnt);
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator2,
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
            // Form_Tuning_NumericUpDown_Uni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(646, 444);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_NumericUpDown_Uni";
            this.ShowIcon = false;
            this.Text = "NumericUpDown tuning";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnGroup.ResumeLayout(false);
            this.menuOnCheckBox.ResumeLayout(false);
            this.menuOnCombo.ResumeLayout(false);
            this.menuOnComment.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

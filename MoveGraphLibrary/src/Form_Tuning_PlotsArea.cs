/*
 * Tuning dialog for one PlotsArea, built entirely from movable graphical elements registered in a
 * single Mover rather than from standard controls. After the constructor, InitParams must run
 * before the form paints: it rebuilds the layout from the registry or, if that fails, from
 * DefaultView, then copies the current plot values into the elements and fills the mover. A mouse
 * press records which element was caught in the pressed-element fields. The release then writes
 * the matching change straight into plotSrc and raises Changed, or picks a context menu whose item
 * handlers act on the recorded element. Closing the form shuts child tuning windows, detaches it
 * from the plot and saves the layout into the registry.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    public partial class Form_Tuning_PlotsArea : Form
    {
        // VALUE of VERSION
        private int m_version = 816;

        /// <summary>
        /// Appended to the path from Auxi_DLL_Internal.PathDefinedByExecutable; SaveIntoRegistry
        /// and RestoreFromRegistry build the same key from it, so both must keep using this
        /// constant.
        /// </summary>
        private const string strAddRegKey = "Form_Tuning_PlotsArea";

        /// <summary>
        /// Name of the multi-string value holding six entries: version, client width, client
        /// height, font name, font size in points and font style as an integer.
        /// </summary>
        private const string nameMain = "Main";

        // Maximal distance between mouse pressing and releasing for a click
        private const int nMaxDistance = 3;

        /// <summary>
        /// Screen point given to the constructor; OnLoad uses it to place the form.
        /// </summary>
        private Point ptMouseInit;

        /// <summary>
        /// Plot being tuned; every accepted change is written directly into it, and OnFormClosing
        /// clears its TuningForm link.
        /// </summary>
        private PlotsArea plotSrc;

        // Occurs when a value of parameters has been changed.
        // It may be used in order to control need of a graph updating.
        public event EventHandler Changed;

        // Movings of graphical elements of a dialog form
        private Mover mover;

        // Point where a mouse moved down
        private Point ptMouse_Down = new Point();

        // Point where a mouse moved up
        private Point ptMouse_Up = new Point();

        // Selected font for all comments of a form
        private Font fntSelected;
        // Font of group titles
        private Font fntTitleDefault;
        // Color of group titles
        private Color clrTitleDefault = SystemColors.Highlight;

        // Pressed elements of interface
        private Group_Uni groupPressed;
        /// <summary>
        /// Caught button from the last press; OnMouseUp checks its Enabled flag and always clears
        /// its Pressed flag on release.
        /// </summary>
        private Button_Uni btnPressed;
        /// <summary>
        /// Caught checkbox; it is toggled on a left click and is also the target of the "Modify..."
        /// item of menuOnCheckBox.
        /// </summary>
        private CheckBox_Uni checkboxPressed;
        /// <summary>
        /// Caught style selector; on release its RectAround and strip layout are used to turn the
        /// press point into a dash style index.
        /// </summary>
        private LineStyleSelector_Uni selectorPressed;
        /// <summary>
        /// Caught comment; the font and color items of menuOnComment change this object, so it must
        /// stay set from the press that opened the menu.
        /// </summary>
        private Comment_toRectangle_Uni cmntPressed;
        /// <summary>
        /// Caught radio button; on release only its Enabled flag is read, the selection itself is
        /// resolved by ID through groupSegments.
        /// </summary>
        private RadioButton_GR radiobtnPressed;

        // Button "Logo"
        private Button_Drawing_Uni btnLogo;
        /// <summary>
        /// Side of the square logo button kept at the bottom-left corner, 1 pixel from both edges;
        /// with a client height of 488 its top is at 488 - 21 = 467.
        /// </summary>
        private float fLogoSide = 20f;

        // Size of color buttons
        private int nBtnSize = 30;

        // Tuning of background
        private Group_Uni groupBack;
        /// <summary>
        /// Opens a color dialog for plotSrc.BackColor; it is disabled while "As around" is checked.
        /// </summary>
        private Button_Drawing_Uni btnClr_Back;
        /// <summary>
        /// Slider whose Coefficient mirrors the transparency of plotSrc.BackColor; dragging its
        /// slider recomputes the back color live in OnMouseMove.
        /// </summary>
        private Trackbar_Uni trackbar;
        /// <summary>
        /// When checked, the plot background copies plotSrc.ColorAround and the color button and
        /// trackbar are disabled.
        /// </summary>
        private CheckBox_Uni checkboxAsAround_Back;
        /// <summary>
        /// Strip of pen color samples; nodes with an index below PensNumber are the samples, the
        /// last node is the space between them.
        /// </summary>
        private PensReordering pensReorder;
        /// <summary>
        /// Index of the pen sample that was right-clicked, saved just before menuOnLine is shown
        /// and used by its change-color and delete items.
        /// </summary>
        private int iLinePressed;

        // Border
        private Group_Uni groupFrame;
        /// <summary>
        /// Acts as the frame group's title (the group is built with an empty title) and enables or
        /// disables the frame button and style selector.
        /// </summary>
        private CheckBox_Uni checkboxFrame;
        private Button_Drawing_Uni btnClr_Frame;
        private LineStyleSelector_Uni selectorStyle_Frame;

        // Grid
        private Group_Uni groupVerGrid;
        /// <summary>
        /// Same role for the vertical grid as checkboxFrame has for the frame; the vertical and
        /// horizontal groups are built and handled in the same way.
        /// </summary>
        private CheckBox_Uni checkboxVerGrid;
        private Button_Drawing_Uni btnClr_VerGrid;
        private LineStyleSelector_Uni selectorStyle_VerGrid;
        private Group_Uni groupHorGrid;
        private CheckBox_Uni checkboxHorGrid;
        private Button_Drawing_Uni btnClr_HorGrid;
        private LineStyleSelector_Uni selectorStyle_HorGrid;

        // Segments to draw
        private Group_RadioButtons groupSegments;

        /// <summary>
        /// Text of the info element only when DefaultView builds it; a restored info element brings
        /// its own content from the registry.
        /// </summary>
        private string txtInfo = "Color samples can be moved and changed;\n" +
            "this changes the view of functions.\n" +
            "Menu can be called on many elements and\n" +
            "at empty places.  There are different menus\n" +
            "for color samples and between them.";
        /// <summary>
        /// Resizable information panel; it is the first object drawn and the last one in the mover
        /// order.
        /// </summary>
        private Info_Resizable info;

        /// <summary>
        /// Set only at the end of a complete registry restore; if any element fails to load it
        /// stays false and InitParams rebuilds everything through DefaultView.
        /// </summary>
        private bool bRestored;
        /// <summary>
        /// Stays false until InitParams ends, because DefaultView and RestoreFromRegistry set
        /// ClientSize before btnLogo exists, and the ClientSizeChanged handler would otherwise
        /// dereference it.
        /// </summary>
        private bool bAfterInit;

        /// <summary>
        /// Only prepares the form; no graphical element exists until InitParams is called.
        /// </summary>
        public Form_Tuning_PlotsArea(
            Point ptMouseScreen)
        {
            // Must run first: it creates the context menus and attaches the Paint, mouse, Load and
            // closing handlers.
            InitializeComponent();

            ptMouseInit = ptMouseScreen;

            // Single mover shared by every element; each element constructor and FromRegistry call
            // receives it.
            mover = new Mover(this);

            // Fonts definition
            fntSelected = Font;
            // Title font is derived from the form font, so it scales with whatever font the form
            // starts with.
            FontTitleDefault();
        }

        /// <summary>
        /// Must be called once before the form is shown. A partial registry restore can leave
        /// ClientSize and fntSelected already replaced before DefaultView runs, and DefaultView
        /// then lays out with that font.
        /// </summary>
        public void InitParams(PlotsArea plot_src)
        {
            plotSrc = plot_src;

            // Tries to rebuild all elements, with their positions and sizes, from the saved
            // layout.
            RestoreFromRegistry();
            if (!bRestored)
            {
                // Rebuilds every element from scratch, overwriting anything a failed restore
                // created.
                DefaultView();
            }

            // Copies the plot's current values into the elements, overriding checkbox and selector
            // states that came from the registry, and creates the logo button.
            UpdateFormView();

            // Registers all elements in the mover; before this no element can be caught.
            RenewMover();
            // From here on size changes and RenewMover repaint the form.
            bAfterInit = true;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Width and height limits are three quarters of the primary monitor size in integer
            // arithmetic; for 1366 x 768 they are 1024 and 576.
            Location = Auxi_Common.FormPosition(this, ptMouseInit,
                SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
                SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
        }

        /// <summary>
        /// Runs after either DefaultView or a restore, so the element values always reflect plotSrc
        /// rather than what was saved.
        /// </summary>
        private void UpdateFormView()
        {
            // The logo is created anew on every call and is never saved, so its position depends
            // only on the current client height.
            btnLogo = new Button_Drawing_Uni(this, mover,
                new RectangleF( 1, ClientSize.Height - (fLogoSide + 1),
                fLogoSide, fLogoSide),
                new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
            // A fixed-size, immovable logo; OnClientSizeChanged keeps it at the bottom-left
            // corner.
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;

            // Tuning of background
            trackbar.Coefficient =
                Auxi_Colours.Transparency(plotSrc.BackColor);
            // Color button and trackbar are enabled exactly when "As around" is not checked.
            checkboxAsAround_Back.Checked = plotSrc.BackAsAround;
            btnClr_Back.Enabled = trackbar.Enabled =
                !checkboxAsAround_Back.Checked;

            // Frame tuning
            selectorStyle_Frame.SelectedStrip = (int)plotSrc.FrameStyle;
            // Frame color button and style selector follow the frame checkbox.
            checkboxFrame.Checked = plotSrc.ShowFrame;
            btnClr_Frame.Enabled = selectorStyle_Frame.Enabled =
                checkboxFrame.Checked;

            // Grids
            checkboxVerGrid.Checked = plotSrc.ShowVerGrid;
            // Same rule for each grid: its color button and selector are enabled only while the
            // grid is shown.
            btnClr_VerGrid.Enabled = selectorStyle_VerGrid.Enabled =
                checkboxVerGrid.Checked;
            checkboxHorGrid.Checked = plotSrc.ShowHorGrid;
            btnClr_HorGrid.Enabled = selectorStyle_HorGrid.Enabled =
                checkboxHorGrid.Checked;

            // Pens
            pensReorder.SetPens(plotSrc.Pens);
        }

        /// <summary>
        /// Child tuning forms are closed before the form goes away, then the plot link is cleared
        /// and the layout saved.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            CloseTuningForms();
            plotSrc.TuningForm = null;

            // Saving happens on every close, so the next opening restores this layout if the
            // version matches.
            SaveIntoRegistry();
        }

        private void OnClientSizeChanged(object sender, EventArgs e)
        {
            // Size changes raised while ClientSize is being set during initialization are ignored.
            if (bAfterInit)
            {
                // Logo button
                btnLogo.Location = new PointF(1, ClientSize.Height - (fLogoSide + 1));

                // Whole form is repainted because the logo has moved.
                Invalidate();
            }
        }

        /// <summary>
        /// Title font is the selected font scaled by 1.1 and made bold italic; a 10-point selected
        /// font gives an 11-point title.
        /// </summary>
        private void FontTitleDefault()
        {
            fntTitleDefault = new Font(fntSelected.FontFamily,
                fntSelected.SizeInPoints * 1.1f,
                FontStyle.Bold | FontStyle.Italic);
        }

        /// <summary>
        /// Definition of default view (an initial state of all elements
        /// of the form).
        /// </summary>
        private void DefaultView()
        {
            // Spacing values derived from the form and the selected font; all default positions
            // below come from them.
            Spaces sp = new Spaces(this, fntSelected);

            // Background
            float x = sp.FormSideSpace;
            // Provisional top; the group is moved again once its title height is known.
            float y = 30;

            DefaultView_groupBack(new PointF(x, y));

            // Segments to draw
            float fTitleProminence = groupBack.TitleProminence;
            // Vertical gap under the background group, including room for the next group's title
            // above its frame.
            float y_base = sp.Ver_betweenFrames + fTitleProminence;
            // Moves the group so its title, which rises above the frame, ends FormTopSpace below
            // the form top.
            groupBack.Location = new PointF(x, sp.FormTopSpace + fTitleProminence);

            // Radio group sits under the background group in the left column.
            DefaultView_groupSegments(new PointF(x, groupBack.Bottom + y_base));

            // Right column starts after the wider of the two left groups plus the horizontal gap.
            float x_right = Math.Max(groupBack.Right, groupSegments.Right) + sp.Hor_betweenFrames;

            // Frame
            DefaultView_groupFrame(new PointF(x_right, groupBack.RectAround.Top));

            // Grid
            DefaultView_groupHorGrid(new PointF(x_right, groupFrame.Bottom + sp.Ver_betweenFrames));
            // Vertical grid is placed under the horizontal grid, which is under the frame group,
            // all at x_right.
            DefaultView_groupVerGrid(new PointF(x_right, groupHorGrid.Bottom + sp.Ver_betweenFrames));

            // Pens
            float w = 60;
            // Strip of pens, 60 high and as wide as the background group; its top is the lower of
            // "just below the segments" and "60 above the vertical grid bottom". With segments
            // bottom plus gap at 300 and grid bottom at 400, top is 340 and bottom 400.
            pensReorder = new PensReordering(this, mover,
                new RectangleF(
                x, Math.Max(groupSegments.Bottom + sp.Ver_betweenFrames,
                groupVerGrid.Bottom - w),
                groupBack.Width, w),
                new RectRange(60, 400, 40f, 400), null);

            // Information
            info = new Info_Resizable(this, mover,
                new PointF(40, Math.Max(pensReorder.Bottom, groupVerGrid.Bottom) +
                sp.Ver_betweenFrames),
                txtInfo, fntSelected, ForeColor, Color.Yellow);

            // Client size is fitted around the layout: width from the farther of the horizontal
            // grid group and the info panel, height from the info panel's bottom.
            ClientSize = Size.Round(
                new SizeF(
                Math.Max(groupHorGrid.Right, info.Right) + sp.FormSideSpace,
                info.Bottom + sp.FormBtmSpace));
        }

        /// <summary>
        /// Elements are built at provisional spots, wrapped into a group whose frame is derived
        /// from them, and only then is the group placed at ptLT.
        /// </summary>
        private void DefaultView_groupBack(PointF ptLT)
        {
            // Spacing is recomputed here because this method is also called alone from the group's
            // "Default view" menu item.
            Spaces sp = new Spaces(this, fntSelected);

            // Tuning of trackbar "Transparency"
            double d_back = Auxi_Colours.Transparency(plotSrc.BackColor);
            // Provisional position; only relative positions inside the group matter.
            PointF ptTrack = new PointF(60, 100);
            trackbar = new Trackbar_Uni(this, mover, Side.N,
                ptTrack, 140, d_back);
            // Labels are placed at positions 0, 1 and 0.5 of the scale, the middle one being the
            // caption.
            trackbar.AddComment(0, 6, TextBasis.N, "0", fntSelected, 0, ForeColor);
            trackbar.AddComment(1, 6, TextBasis.N, "1", fntSelected, 0, ForeColor);
            trackbar.AddComment(0.5, 6, TextBasis.N, "Transparency",
                fntSelected, 0, ForeColor);
            // The trackbar comments are fixed in orientation; they can still be caught as comments
            // for the font and color menu.
            foreach (Comment_toRectangle_Uni rc in trackbar.Comments)
            {
                rc.Rotatable = false;
            }

            // Button "Set color..."
            btnClr_Back = new Button_Drawing_Uni(this, mover,
                new RectangleF(trackbar.FrameArea.Left - nBtnSize * 3 / 2, trackbar.FrameArea.Top,
                nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            // Color buttons keep their fixed size.
            btnClr_Back.Resizing = Resizing.None;

            // Checkbox "As around"
            checkboxAsAround_Back = new CheckBox_Uni(this, mover,
                new PointF(btnClr_Back.RectAround.Left,
                trackbar.RectAround.Bottom + sp.Ver_betweenFrames),
                "As around", fntSelected);

            // Group of controls for tuning of background
            RectangleF arEl = ElemsArea_groupBack();
            arEl.Inflate(12, 12);
            // Group receives five callbacks defined below for its elements: their bounds, drawing,
            // synchronized moves, frame-limit updates and registration in the mover.
            groupBack = new Group_Uni(this, mover, arEl, "Background",
                new Delegate_Bounds(ElemsArea_groupBack),
                new Delegate_Draw(DrawElems_groupBack),
                new Delegate_Move(SynchroMove_groupBack),
                new Delegate_Rect(FrameChanged_groupBack),
                new Delegate_IntoMover(IntoMover_groupBack));
            // Only the background group has a visible title; the other three Group_Uni groups use
            // their checkbox as title.
            groupBack.TitleFont = fntTitleDefault;
            groupBack.TitleColor = clrTitleDefault;

            // State is taken from the plot here as well, because this method is also used to reset
            // the single group.
            checkboxAsAround_Back.Checked = plotSrc.BackAsAround;
            btnClr_Back.Enabled = trackbar.Enabled =
                !checkboxAsAround_Back.Checked;

            // Definition of parents of elements
            btnClr_Back.ParentID = trackbar.ParentID =
                checkboxAsAround_Back.ParentID = groupBack.ID;

            // Called after the parents are set and before the group is placed.
            groupBack.ElementsLimitByFrame();
            // Placement of a group into dialog form
            groupBack.Location = ptLT;
        }

        /// <summary>
        /// Frame group without a title text; the checkbox, drawn in the title font and color, takes
        /// its place.
        /// </summary>
        private void DefaultView_groupFrame(PointF ptLT)
        {
            // Recomputed because this method is also called alone from the group's "Default view"
            // item.
            Spaces sp = new Spaces(this, fntSelected);

            // Checkbox "Frame"
            checkboxFrame = new CheckBox_Uni(this, mover,
                new PointF(50, 120), "Frame", fntTitleDefault);
            checkboxFrame.Color = clrTitleDefault;

            // Selection of style
            selectorStyle_Frame = new LineStyleSelector_Uni(this, mover,
                new RectangleF(checkboxFrame.Right + sp.Hor_betweenFrames, checkboxFrame.Top,
                100, checkboxFrame.Height + sp.VerMin + nBtnSize),
                new RectRange(50, 240, 40, 240),
                LineDir.Ver, 5, (int)plotSrc.FrameStyle);

            // Button "Set color..."
            btnClr_Frame = new Button_Drawing_Uni(this, mover,
                new RectangleF(checkboxFrame.MainElementArea.Right,
                checkboxFrame.Bottom + sp.VerMin, nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            // Fixed-size color button.
            btnClr_Frame.Resizing = Resizing.None;

            // Group of controls for tuning of frame
            RectangleF arEl = ElemsArea_groupFrame();
            arEl.Inflate(12, 12);
            // Empty title string; the checkbox acts as the heading.
            groupFrame = new Group_Uni(this, mover, arEl, "",
                new Delegate_Bounds(ElemsArea_groupFrame),
                new Delegate_Draw(DrawElems_groupFrame),
                new Delegate_Move(SynchroMove_groupFrame),
                new Delegate_Rect(FrameChanged_groupFrame),
                new Delegate_IntoMover(IntoMover_groupFrame));

            // State taken from the plot so that the group's default view also matches current
            // values.
            checkboxFrame.Checked = plotSrc.ShowFrame;
            btnClr_Frame.Enabled = selectorStyle_Frame.Enabled =
                checkboxFrame.Checked;

            // Definition of parents of elements
            btnClr_Frame.ParentID = selectorStyle_Frame.ParentID =
                checkboxFrame.ParentID = groupFrame.ID;

            // Called after the parents are set and before the group is placed.
            groupFrame.ElementsLimitByFrame();
            // Placement of a group into dialog form
            groupFrame.Location = ptLT;
        }

        /// <summary>
        /// Built like the frame group, except that the selector strips run horizontally in a fixed
        /// 100 x 70 box.
        /// </summary>
        private void DefaultView_groupHorGrid(PointF ptLT)
        {
            Spaces sp = new Spaces(this, fntSelected);

            // Checkbox "Horizontal grid"
            checkboxHorGrid = new CheckBox_Uni(this, mover,
                new PointF(50, 120), "Horizontal\ngrid", fntTitleDefault);
            checkboxHorGrid.Color = clrTitleDefault;

            // Selection of style
            selectorStyle_HorGrid = new LineStyleSelector_Uni(this, mover,
                new RectangleF(checkboxHorGrid.Right + sp.Hor_betweenFrames, checkboxHorGrid.Top,
                100, 70),
                new RectRange(50, 240, 40, 240),
                LineDir.Hor, 5, (int)plotSrc.HorGridStyle);

            // Button "Set color..."
            btnClr_HorGrid = new Button_Drawing_Uni(this, mover,
                new RectangleF(checkboxHorGrid.MainElementArea.Right,
                checkboxHorGrid.Bottom + sp.VerMin, nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_HorGrid.Resizing = Resizing.None;

            // Group of controls for tuning of horizontal grid
            RectangleF arEl = ElemsArea_groupHorGrid();
            arEl.Inflate(12, 12);
            groupHorGrid = new Group_Uni(this, mover, arEl, "",
                new Delegate_Bounds(ElemsArea_groupHorGrid),
                new Delegate_Draw(DrawElems_groupHorGrid),
                new Delegate_Move(SynchroMove_groupHorGrid),
                new Delegate_Rect(FrameChanged_groupHorGrid),
                new Delegate_IntoMover(IntoMover_groupHorGrid));

            // Checkbox state and enabled flags follow the plot.
            checkboxHorGrid.Checked = plotSrc.ShowHorGrid;
            btnClr_HorGrid.Enabled = selectorStyle_HorGrid.Enabled =
                checkboxHorGrid.Checked;

            // Definition of parents of elements
            btnClr_HorGrid.ParentID = selectorStyle_HorGrid.ParentID =
                checkboxHorGrid.ParentID = groupHorGrid.ID;

            // Called after the parents are set and before the group is placed.
            groupHorGrid.ElementsLimitByFrame();
            // Placement of a group into dialog form
            groupHorGrid.Location = ptLT;
        }

        /// <summary>
        /// Built exactly like the frame group, with vertical strips sized to the checkbox plus
        /// button height.
        /// </summary>
        private void DefaultView_groupVerGrid(PointF ptLT)
        {
            Spaces sp = new Spaces(this, fntSelected);

            // Checkbox "Vertical grid"
            checkboxVerGrid = new CheckBox_Uni(this, mover,
                new PointF(50, 120), "Vertical\ngrid", fntTitleDefault);
            checkboxVerGrid.Color = clrTitleDefault;
            // Selection of style
            selectorStyle_VerGrid = new LineStyleSelector_Uni(this, mover,
                new RectangleF(checkboxVerGrid.Right + sp.Hor_betweenFrames, checkboxVerGrid.Top,
                100, checkboxVerGrid.Height + sp.VerMin + nBtnSize),
                new RectRange(50, 240, 40, 240),
                LineDir.Ver, 5, (int)plotSrc.VerGridStyle);

            // Button "Set color..."
            btnClr_VerGrid = new Button_Drawing_Uni(this, mover,
                new RectangleF(checkboxVerGrid.MainElementArea.Right,
                checkboxVerGrid.Bottom + sp.VerMin, nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_VerGrid.Resizing = Resizing.None;

            // Group of controls for tuning of vertical grid
            RectangleF arEl = ElemsArea_groupVerGrid();
            arEl.Inflate(12, 12);
            groupVerGrid = new Group_Uni(this, mover, arEl, "",
                new Delegate_Bounds(ElemsArea_groupVerGrid),
                new Delegate_Draw(DrawElems_groupVerGrid),
                new Delegate_Move(SynchroMove_groupVerGrid),
                new Delegate_Rect(FrameChanged_groupVerGrid),
                new Delegate_IntoMover(IntoMover_groupVerGrid));

            // Checkbox state and enabled flags follow the plot.
            checkboxVerGrid.Checked = plotSrc.ShowVerGrid;
            btnClr_VerGrid.Enabled = selectorStyle_VerGrid.Enabled =
                checkboxVerGrid.Checked;

            // Definition of parents of elements
            btnClr_VerGrid.ParentID = selectorStyle_VerGrid.ParentID =
                checkboxVerGrid.ParentID = groupVerGrid.ID;

            // Called after the parents are set and before the group is placed.
            groupVerGrid.ElementsLimitByFrame();
            // Placement of a group into dialog form
            groupVerGrid.Location = ptLT;
        }

        /// <summary>
        /// Radio group is created directly at ptLT; its selected index is the integer value of
        /// plotSrc.SegmentsToShow, and OnMouseUp casts the index back the same way, so string order
        /// and enum values must stay aligned.
        /// </summary>
        private void DefaultView_groupSegments(PointF ptLT)
        {
            // General elements of the group with radio buttons
            GroupGeneralParams gp =
                new GroupGeneralParams(this, fntTitleDefault, clrTitleDefault);

            // Group with radio buttons of demanded segments
            groupSegments = new Group_RadioButtons(this, mover, ptLT,
                gp, "Segments to show",
                new string[] { "Both ends in view", 
                    "At least one end in view", "All" }, fntSelected,
                (int)plotSrc.SegmentsToShow);
        }

        /// <summary>
        /// Used both for the initial frame and as the group's bounds callback; it returns the
        /// smallest rectangle covering the three elements.
        /// </summary>
        private RectangleF ElemsArea_groupBack()
        {
            return RectangleF.Union(RectangleF.Union(
                btnClr_Back.RectAround, trackbar.RectAround),
                checkboxAsAround_Back.RectAround);
        }

        /// <summary>
        /// Group moves its elements by the same offset it moved itself, keeping the layout inside
        /// the frame.
        /// </summary>
        private void SynchroMove_groupBack(int dx, int dy)
        {
            btnClr_Back.Move(dx, dy);
            checkboxAsAround_Back.Move(dx, dy);
            trackbar.Move(dx, dy);
        }

        /// <summary>
        /// Later drawing covers earlier, so the button is painted over the trackbar where they
        /// overlap.
        /// </summary>
        private void DrawElems_groupBack(Graphics grfx)
        {
            trackbar.Draw(grfx);
            checkboxAsAround_Back.Draw(grfx);
            btnClr_Back.Draw(grfx);
        }

        /// <summary>
        /// Each element is confined to the group's new frame rectangle.
        /// </summary>
        private void FrameChanged_groupBack(RectangleF rc)
        {
            btnClr_Back.AreaOfLimit = rc;
            trackbar.AreaOfLimit = rc;
            checkboxAsAround_Back.AreaOfLimit = rc;
        }

        /// <summary>
        /// Group is inserted first at iPos and each element is then inserted at the same position,
        /// so the elements end up ahead of their group in the mover list.
        /// </summary>
        private void IntoMover_groupBack(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupBack);

            trackbar.IntoMover(mv, iPos);
            checkboxAsAround_Back.IntoMover(mv, iPos);
            btnClr_Back.IntoMover(mv, iPos);
        }

        /// <summary>
        /// Bounds of the frame group's elements, used for the frame and as bounds callback.
        /// </summary>
        private RectangleF ElemsArea_groupFrame()
        {
            return RectangleF.Union(RectangleF.Union(
                checkboxFrame.RectAround, btnClr_Frame.RectAround),
                selectorStyle_Frame.RectAround);
        }

        /// <summary>
        /// Keeps the frame elements aligned with their group during a move.
        /// </summary>
        private void SynchroMove_groupFrame(int dx, int dy)
        {
            checkboxFrame.Move(dx, dy);

            btnClr_Frame.Move(dx, dy);
            selectorStyle_Frame.Move(dx, dy);
        }

        /// <summary>
        /// Selector is drawn first, then checkbox and button over it.
        /// </summary>
        private void DrawElems_groupFrame(Graphics grfx)
        {
            selectorStyle_Frame.Draw(grfx);
            checkboxFrame.Draw(grfx);

            btnClr_Frame.Draw(grfx);
        }

        /// <summary>
        /// Confines each frame element to the group's new frame.
        /// </summary>
        private void FrameChanged_groupFrame(RectangleF rc)
        {
            selectorStyle_Frame.AreaOfLimit = rc;
            checkboxFrame.AreaOfLimit = rc;

            btnClr_Frame.AreaOfLimit = rc;
        }

        /// <summary>
        /// Elements are inserted at iPos after the group, so they precede it in the mover list.
        /// </summary>
        private void IntoMover_groupFrame(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupFrame);

            selectorStyle_Frame.IntoMover(mv, iPos);
            checkboxFrame.IntoMover(mv, iPos);
            btnClr_Frame.IntoMover(mv, iPos);
        }

        /// <summary>
        /// Bounds of the horizontal grid elements.
        /// </summary>
        private RectangleF ElemsArea_groupHorGrid()
        {
            return RectangleF.Union(RectangleF.Union(
                checkboxHorGrid.RectAround, btnClr_HorGrid.RectAround),
                selectorStyle_HorGrid.RectAround);
        }

        /// <summary>
        /// Keeps the horizontal grid elements aligned with their group.
        /// </summary>
        private void SynchroMove_groupHorGrid(int dx, int dy)
        {
            checkboxHorGrid.Move(dx, dy);

            btnClr_HorGrid.Move(dx, dy);
            selectorStyle_HorGrid.Move(dx, dy);
        }

        /// <summary>
        /// Selector first, then checkbox and button.
        /// </summary>
        private void DrawElems_groupHorGrid(Graphics grfx)
        {
            selectorStyle_HorGrid.Draw(grfx);
            checkboxHorGrid.Draw(grfx);

            btnClr_HorGrid.Draw(grfx);
        }

        /// <summary>
        /// Confines the horizontal grid elements to the new frame.
        /// </summary>
        private void FrameChanged_groupHorGrid(RectangleF rc)
        {
            selectorStyle_HorGrid.AreaOfLimit = rc;
            checkboxHorGrid.AreaOfLimit = rc;

            btnClr_HorGrid.AreaOfLimit = rc;
        }

        /// <summary>
        /// Group first, then its elements ahead of it at the same index.
        /// </summary>
        private void IntoMover_groupHorGrid(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupHorGrid);

            selectorStyle_HorGrid.IntoMover(mv, iPos);
            checkboxHorGrid.IntoMover(mv, iPos);
            btnClr_HorGrid.IntoMover(mv, iPos);
        }

        /// <summary>
        /// Bounds of the vertical grid elements.
        /// </summary>
        private RectangleF ElemsArea_groupVerGrid()
        {
            return RectangleF.Union(RectangleF.Union(
                checkboxVerGrid.RectAround, btnClr_VerGrid.RectAround),
                selectorStyle_VerGrid.RectAround);
        }

        /// <summary>
        /// Keeps the vertical grid elements aligned with their group.
        /// </summary>
        private void SynchroMove_groupVerGrid(int dx, int dy)
        {
            checkboxVerGrid.Move(dx, dy);

            btnClr_VerGrid.Move(dx, dy);
            selectorStyle_VerGrid.Move(dx, dy);
        }

        /// <summary>
        /// Selector first, then checkbox and button.
        /// </summary>
        private void DrawElems_groupVerGrid(Graphics grfx)
        {
            selectorStyle_VerGrid.Draw(grfx);
            checkboxVerGrid.Draw(grfx);

            btnClr_VerGrid.Draw(grfx);
        }

        /// <summary>
        /// Confines the vertical grid elements to the new frame.
        /// </summary>
        private void FrameChanged_groupVerGrid(RectangleF rc)
        {
            selectorStyle_VerGrid.AreaOfLimit = rc;
            checkboxVerGrid.AreaOfLimit = rc;

            btnClr_VerGrid.AreaOfLimit = rc;
        }

        /// <summary>
        /// Group first, then its elements ahead of it at the same index.
        /// </summary>
        private void IntoMover_groupVerGrid(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupVerGrid);

            selectorStyle_VerGrid.IntoMover(mv, iPos);
            checkboxVerGrid.IntoMover(mv, iPos);
            btnClr_VerGrid.IntoMover(mv, iPos);
        }

        /// <summary>
        /// Must be called after any element object is replaced (default views, font change,
        /// initialization), since the mover otherwise still holds the old objects. The resulting
        /// order is pens, segments, horizontal grid, vertical grid, frame, background, logo, info.
        /// </summary>
        private void RenewMover()
        {
            mover.Clear();

            // Renew order of graphical objects in this way, 
            // because each new object is placed
            // at the first position.

            info.IntoMover(mover, 0);

            btnLogo.IntoMover(mover, 0);

            groupBack.IntoMover(mover, 0);

            groupFrame.IntoMover(mover, 0);

            groupVerGrid.IntoMover(mover, 0);

            groupHorGrid.IntoMover(mover, 0);

            groupSegments.IntoMover(mover, 0);

            pensReorder.IntoMover(mover, 0);

            // No repaint during InitParams, because the form is not yet ready.
            if (bAfterInit)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Painting order is the reverse of the mover order, so objects drawn later lie over
        /// earlier ones.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;

            info.Draw(grfx);

            btnLogo.Draw(grfx);

            groupBack.Draw(grfx);

            groupFrame.Draw(grfx);

            groupVerGrid.Draw(grfx);

            groupHorGrid.Draw(grfx);

            groupSegments.Draw(grfx);

            pensReorder.Draw(grfx);
        }

        /// <summary>
        /// Processing of mouse button down for all elements of the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Press point is kept for the click-distance test, for the position of a context menu
            // and for finding the clicked selector strip.
            ptMouse_Down = e.Location;

            // Nothing else happens on a press that catches no element.
            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject goCaught = mover.CaughtSource;
                int iCaughtNode = mover.CaughtNode;

                if (goCaught is Group_Uni)
                {
                    // Group is remembered for the group menu items, which act on the last caught
                    // group.
                    groupPressed = goCaught as Group_Uni;

                    // Processing of mouse button pressing
                    // with definition of readiness to move (or not)
                    groupPressed.Press(e.Location, e.Button, iCaughtNode);
                }
                else if (goCaught is Button_Uni)
                {
                    btnPressed = goCaught as Button_Uni;
                    btnPressed.Press(e.Location, e.Button, iCaughtNode);
                    // Repaint so the pressed state of the button shows immediately.
                    Invalidate();
                }
                else if (goCaught is Trackbar_Uni)
                {
                    // Only one trackbar, radio group, pen strip and info panel exist, so their
                    // fields are used directly.
                    trackbar.Press(e.Location, e.Button, iCaughtNode);
                }
                else if (goCaught is CheckBox_Uni)
                {
                    checkboxPressed = goCaught as CheckBox_Uni;
                    checkboxPressed.Press(e.Location, e.Button, iCaughtNode);
                }
                else if (goCaught is LineStyleSelector_Uni)
                {
                    selectorPressed = goCaught as LineStyleSelector_Uni;
                    selectorPressed.Press(e.Location, e.Button, iCaughtNode);
                }
                else if (goCaught is Comment_toRectangle_Uni)
                {
                    cmntPressed = goCaught as Comment_toRectangle_Uni;
                    cmntPressed.Press(e.Location, e.Button, iCaughtNode);
                }
                else if (goCaught is Group_RadioButtons)
                {
                    groupSegments.Press(e.Location, e.Button, iCaughtNode);
                }
                else if (goCaught is RadioButton_GR)
                {
                    radiobtnPressed = goCaught as RadioButton_GR;
                    radiobtnPressed.Press(e.Location, e.Button, iCaughtNode);
                }
                else if (goCaught is PensReordering)
                {
                    pensReorder.Press(e.Location, e.Button, iCaughtNode);
                }
                else if (goCaught is Info_Resizable)
                {
                    info.Press(e.Location, e.Button, iCaughtNode);
                }
            }

            // Clearing the menu here makes the assignment in OnMouseUp a real change, since
            // ContextMenuStripChanged, which shows the menu, fires only when the property value
            // changes.
            ContextMenuStrip = null;
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Release point is also the screen anchor for the Modify dialogs opened from menus.
            ptMouse_Up = e.Location;

            // Distance from position of mouse pressing
            double d_mouse = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            int iReleasedNode;
            int iChar;

            // Release reports the released object and node; every branch below works only when
            // some object was caught.
            if (mover.Release(out iChar, out iReleasedNode))
            {
                GraphicalObject goReleased = mover.ReleasedSource;
                // Buttons, checkboxes and selectors are told apart by comparing this ID with each
                // field's ID.
                long lID_released = goReleased.ID;

                // Left button
                if (e.Button == MouseButtons.Left)
                {
                    // Pensil for line permutation
                    if (goReleased is PensReordering)
                    {
                        // Pen order is copied to the plot only when the strip reports a change; a
                        // pen release needs no click test.
                        if (pensReorder.Release(iReleasedNode))
                        {
                            // Plot gets the whole reordered pen set, then DefineCover is called
                            // before Changed is raised.
                            plotSrc.Pens = pensReorder.Pens;

                            // Call of tuning form modifying
                            plotSrc.DefineCover();
                            UpdateSourceForm();
                        }

                        Invalidate();
                        return;
                    }

                    // Release of button and actions connected with it 
                    if (goReleased is Button_Uni && btnPressed.Enabled)
                    {
                        // Action runs only for a short click on the button body; dragging a button
                        // never triggers its dialog.
                        if (iReleasedNode == Button_Uni.Node_Body &&
                            d_mouse <= nMaxDistance)
                        {
                            if (lID_released == btnClr_Back.ID)
                            {
                                // Each color button opens a dialog that writes back into the plot
                                // and raises Changed on OK.
                                ChangeBackColor();
                            }
                            else if (lID_released == btnClr_Frame.ID)
                            {
                                ChangeFrameColor();
                            }
                            else if (lID_released == btnClr_VerGrid.ID)
                            {
                                ChangeVerGridColor();
                            }
                            else if (lID_released == btnClr_HorGrid.ID)
                            {
                                ChangeHorGridColor();
                            }
                            else if (lID_released == btnLogo.ID)
                            {
                                ShowAboutLibrary();
                            }
                        }

                        // Pressed state is cleared on every left release of a button, click or
                        // not.
                        btnPressed.Pressed = false;

                        // Mover is refilled after any button release.
                        RenewMover();
                        return;
                    }

                    // Checkbox release
                    if (goReleased is CheckBox_Uni && checkboxPressed.Enabled &&
                        d_mouse <= nMaxDistance)
                    {
                        // New checkbox value is kept in b_val and drives the enabled flags and the
                        // plot setting below.
                        bool b_val = checkboxPressed.Checked =
                            !checkboxPressed.Checked;

                        if (lID_released == checkboxAsAround_Back.ID)
                        {
                            // Checking disables the color button and trackbar; unchecking only
                            // enables them again and leaves BackColor as it is.
                            btnClr_Back.Enabled = trackbar.Enabled = !b_val;
                            plotSrc.BackAsAround = b_val;

                            // Changed is raised in this branch only when the box becomes checked
                            // and the around color is copied into the plot background.
                            if (checkboxAsAround_Back.Checked)
                            {
                                plotSrc.BackColor = plotSrc.ColorAround;

                                double d_color =
                                    Auxi_Colours.Transparency(plotSrc.BackColor);
                                // Trackbar follows the transparency of the copied color.
                                trackbar.Coefficient = d_color;

                                UpdateSourceForm();
                            }
                        }
                        else if (lID_released == checkboxFrame.ID)
                        {
                            // Frame button and selector follow the checkbox, and the plot shows or
                            // hides its frame.
                            btnClr_Frame.Enabled = selectorStyle_Frame.Enabled =
                                b_val;

                            plotSrc.ShowFrame = b_val;

                            UpdateSourceForm();
                        }
                        else if (lID_released == checkboxVerGrid.ID)
                        {
                            // Vertical grid controls and the plot's ShowVerGrid follow the
                            // checkbox.
                            btnClr_VerGrid.Enabled = selectorStyle_VerGrid.Enabled =
                                b_val;

                            plotSrc.ShowVerGrid = b_val;

                            UpdateSourceForm();
                        }
                        else if (lID_released == checkboxHorGrid.ID)
                        {
                            // Horizontal grid controls and the plot's ShowHorGrid follow the
                            // checkbox.
                            btnClr_HorGrid.Enabled = selectorStyle_HorGrid.Enabled =
                                b_val;

                            plotSrc.ShowHorGrid = b_val;

                            UpdateSourceForm();
                        }

                        Invalidate();
                        return;
                    }

                    // Selection of a line style of graph
                    int iBorderDash;
                    int iSelected;
                    if (goReleased is LineStyleSelector_Uni &&
                        selectorPressed.Enabled && d_mouse <= nMaxDistance)
                    {
                        // Only a click on the selector body chooses a style; other nodes fall
                        // through without action.
                        if (iReleasedNode == LineStyleSelector_Uni.Node_Body)
                        {
                            // Strip index is computed from the press point, not the release point,
                            // inside the selector's rounded rectangle.
                            iBorderDash = Auxi_Geometry.StripOfPointInRectangle(
                                Rectangle.Round(selectorPressed.RectAround),
                                selectorPressed.StripsNumber,
                                selectorPressed.LineDirection,
                                ptMouse_Down);

                            // Index is clamped to 0..4, the five DashStyle values from Solid to
                            // DashDotDot; a result of -1 becomes Solid and 7 becomes DashDotDot.
                            iBorderDash = Math.Min(Math.Max(0, iBorderDash), 4);

                            // Selected style goes to whichever of the three selectors was
                            // released.
                            if (lID_released == selectorStyle_Frame.ID)
                            {
                                plotSrc.FrameStyle = (System.Drawing.Drawing2D.DashStyle)
                                    iBorderDash;
                            }
                            else if (lID_released == selectorStyle_VerGrid.ID)
                            {
                                plotSrc.VerGridStyle = (System.Drawing.Drawing2D.DashStyle)
                                    iBorderDash;
                            }
                            else if (lID_released == selectorStyle_HorGrid.ID)
                            {
                                plotSrc.HorGridStyle = (System.Drawing.Drawing2D.DashStyle)
                                    iBorderDash;
                            }

                            UpdateSourceForm();

                            // Selector highlight is updated after the plot has been told of the
                            // change.
                            selectorPressed.SelectedStrip = iBorderDash;
                            Invalidate();
                            return;
                        }
                    }
                    else if (goReleased is RadioButton_GR &&
                        radiobtnPressed.Enabled && d_mouse <= nMaxDistance)
                    {
                        // Index of the released radio button within the group, used both as
                        // SegmentLocation value and as the new selection.
                        iSelected = groupSegments.ButtonSearch(lID_released);

                        plotSrc.SegmentsToShow = (SegmentLocation)iSelected;
                        UpdateSourceForm();

                        groupSegments.SelectButton(iSelected);

                        Invalidate();
                        return;
                    }
                }
                // Releasing of a right button of a mouse
                else if (e.Button == MouseButtons.Right &&
                    d_mouse <= nMaxDistance)
                {
                    // Right click only chooses the menu; OnContextMenuChanged shows it because
                    // OnMouseDown cleared the property.
                    if (goReleased is Group_Uni)
                    {
                        ContextMenuStrip = menuOnUniGroup;
                        return;
                    }
                    else if (goReleased is Group_RadioButtons)
                    {
                        ContextMenuStrip = menuOnRadioGroup;
                        return;
                    }
                    else if (goReleased is PensReordering)
                    {
                        // Right click on a pen sample remembers its index for menuOnLine; a click
                        // on the last node, between samples, offers adding a pen.
                        if (iReleasedNode < pensReorder.PensNumber)
                        {
                            iLinePressed = iReleasedNode;
                            ContextMenuStrip = menuOnLine;
                            return;
                        }
                        else if (iReleasedNode == pensReorder.NodesCount - 1)
                        {
                            ContextMenuStrip = menuBetweenLines;
                            return;
                        }
                    }
                    else if (goReleased is CheckBox_Uni)
                    {
                        // Checkbox menu acts on checkboxPressed, set by the same click's press.
                        ContextMenuStrip = menuOnCheckBox;
                        return;
                    }
                    else if (goReleased is Comment_toRectangle_Uni)
                    {
                        // Comment menu acts on cmntPressed.
                        ContextMenuStrip = menuOnComment;
                        return;
                    }
                    else if (goReleased is Info_Resizable)
                    {
                        // Info menu opens the info panel's Modify dialog.
                        ContextMenuStrip = menuOnInfo;
                        return;
                    }
                }
            }
            // Releasing of a right button on an empty place
            // (not on any graphical element)
            else if (e.Button == MouseButtons.Right &&
                d_mouse <= nMaxDistance)
            {
                // Right click on empty space offers form font and form default view.
                ContextMenuStrip = menuOnEmpty;
            }
        }

        /// <summary>
        /// Raises Changed with empty arguments; when nobody has subscribed, nothing happens.
        /// </summary>
        private void UpdateSourceForm()
        {
            if (Changed != null)
            {
                Changed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Mover moves whatever is caught and returns true only when something is being moved; the
        /// form is repainted only then.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mover.Move(e.Location))
            {
                GraphicalObject goCaught = mover.CaughtSource;
                int iCaughtNode = mover.CaughtNode;

                // Dragging the trackbar slider reapplies its coefficient to the plot's current
                // back color and notifies on every mouse move.
                if (goCaught is Trackbar_Uni && iCaughtNode ==
                    Trackbar_Uni.Node_Slider)
                {
                    Color clrSource = Auxi_Colours.TransparentColor(
                        plotSrc.BackColor, trackbar.Coefficient);
                    plotSrc.BackColor = clrSource;
                    UpdateSourceForm();
                }
                else if (goCaught is RadioButton_GR)
                {
                    // Moving a radio button makes the group recompute its layout.
                    groupSegments.Update();
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Opens whatever menu was just assigned at the press point, after closing all open child
        /// tuning forms.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (ContextMenuStrip != null)
            {
                CloseTuningForms();
                ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
            }
        }

        /// <summary>
        /// Closes child tuning forms of the info panel, the four checkboxes and the five groups.
        /// </summary>
        private void CloseTuningForms()
        {
            info.CloseTuningForm();

            checkboxAsAround_Back.CloseTuningForm();
            checkboxFrame.CloseTuningForm();
            checkboxVerGrid.CloseTuningForm();
            checkboxHorGrid.CloseTuningForm();

            groupBack.CloseTuningForm();
            groupSegments.CloseTuningForm();
            groupFrame.CloseTuningForm();
            groupVerGrid.CloseTuningForm();
            groupHorGrid.CloseTuningForm();
        }

        /// <summary>
        /// Callback given to Modify dialogs: groups recompute their layout and the form repaints.
        /// </summary>
        private void ParamsChanged(object sender, EventArgs ea)
        {
            UpdateAllGroups();
            Invalidate();
        }

        // For all groups they give their own elements sizes in them
        private void UpdateAllGroups()
        {
            // Only the radio group needs recomputing.
            groupSegments.Update();
        }

        private void ShowAboutLibrary()
        {
            // About dialog is placed at the centre of the logo button in screen coordinates and
            // shown modally.
            Form_AboutLibrary fm = new Form_AboutLibrary(
                PointToScreen(Point.Round(
                Auxi_Geometry.Middle(btnLogo.MainElementArea))));
            fm.ShowDialog();
        }

        /// <summary>
        /// Definition of color of the background tuner.
        /// </summary>
        private void ChangeBackColor()
        {
            // Chosen color gets the trackbar's current transparency, so picking a new color keeps
            // the transparency level.
            ColorDialog dlg = new ColorDialog();

            dlg.Color = plotSrc.BackColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Color clr = dlg.Color;

                Color clrTransparent = Auxi_Colours.TransparentColor(clr,
                    trackbar.Coefficient);

                plotSrc.BackColor = clrTransparent;

                UpdateSourceForm();
            }
        }

        /// <summary>
        /// Definition of color of the frame tuner.
        /// </summary>
        private void ChangeFrameColor()
        {
            // Frame color is taken as chosen, with no transparency applied.
            ColorDialog dlg = new ColorDialog();

            dlg.Color = plotSrc.FrameColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                plotSrc.FrameColor = dlg.Color;
                UpdateSourceForm();
            }
        }

        /// <summary>
        /// Definition of color of the vertical grid.
        /// </summary>
        private void ChangeVerGridColor()
        {
            // Vertical grid color is taken as chosen.
            ColorDialog dlg = new ColorDialog();

            dlg.Color = plotSrc.VerGridColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                plotSrc.VerGridColor = dlg.Color;
                UpdateSourceForm();
            }
        }

        /// <summary>
        /// Definition of color of the horizontal grid.
        /// </summary>
        private void ChangeHorGridColor()
        {
            // Horizontal grid color is taken as chosen.
            ColorDialog dlg = new ColorDialog();

            dlg.Color = plotSrc.HorGridColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                plotSrc.HorGridColor = dlg.Color;
                UpdateSourceForm();
            }
        }

        // Modifying of uni-group
        private void Click_miModify_groupUni(object sender, EventArgs e)
        {
            // Opens the modify dialog of the last caught group at the release point; ParamsChanged
            // reacts to its changes.
            groupPressed.Modify(new EventHandler(ParamsChanged),
                PointToScreen(ptMouse_Up));
        }

        // Default view of uni-group
        private void Click_miDefaultView_groupUni(object sender, EventArgs e)
        {
            // Group is rebuilt as a new object at its current location; only these four Group_Uni
            // groups are handled.
            long lGroupID = groupPressed.ID;
            PointF pt = groupPressed.Location;

            if (lGroupID == groupBack.ID)
            {
                DefaultView_groupBack(pt);
            }
            else if (lGroupID == groupFrame.ID)
            {
                DefaultView_groupFrame(pt);
            }
            else if (lGroupID == groupVerGrid.ID)
            {
                DefaultView_groupVerGrid(pt);
            }
            else if (lGroupID == groupHorGrid.ID)
            {
                DefaultView_groupHorGrid(pt);
            }

            // Mover must be refilled because the old group and element objects were replaced.
            RenewMover();
        }

        // Modifying of a group with radio buttons
        private void Click_miModify_groupRadio(object sender, EventArgs e)
        {
            // Modify dialog for the radio group; its changes only need a repaint.
            groupSegments.Modify(new EventHandler(RadioGroupChanged),
                PointToScreen(ptMouse_Up));
        }

        private void RadioGroupChanged(object sender, EventArgs ea)
        {
            Invalidate();
        }

        // Default view of a group with radio buttons
        private void Click_miDefaultView_groupRadio(object sender, EventArgs e)
        {
            // Radio group is rebuilt at its current location with the selection from the plot.
            PointF pt = groupSegments.Location;

            DefaultView_groupSegments(pt);

            RenewMover();
        }

        private void Click_miChangeColor_Line(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();

            // Dialog starts from the color of the pen under the right click.
            dlg.Color = pensReorder.GetPenColor(iLinePressed);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Color is set in both the strip and the plot at the same index, which holds as
                // long as the plot's pens were copied from the strip.
                pensReorder.SetPenColor(iLinePressed, dlg.Color);
                plotSrc.ChangePen(iLinePressed, dlg.Color);

                Invalidate();
                UpdateSourceForm();
            }
        }

        private void Click_miDelete_Line(object sender, EventArgs e)
        {
            // Pen is removed at the remembered index, then the full set is copied to the plot.
            pensReorder.RemovePen(iLinePressed);

            Invalidate();

            plotSrc.Pens = pensReorder.Pens;

            // Call of tuning form modifying
            plotSrc.DefineCover();
            UpdateSourceForm();
        }

        private void Click_miAdd_Line(object sender, EventArgs e)
        {
            // New pen is added only when the dialog is confirmed.
            ColorDialog dlg = new ColorDialog();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Position of a point of mouse moved down
                int iPosition = pensReorder.OrderByCoordinate(ptMouse_Down.X);

                pensReorder.InsertPen(iPosition, dlg.Color);

                Invalidate();

                // Full pen set is copied to the plot, DefineCover is called, then Changed is
                // raised.
                plotSrc.Pens = pensReorder.Pens;

                // Call of tuning form modifying
                plotSrc.DefineCover();
                UpdateSourceForm();
            }
        }

        // Remodifying of a checkbox
        private void Click_miModify_CheckBox(object sender, EventArgs e)
        {
            // Opens the modify dialog of the checkbox caught by the last press.
            checkboxPressed.Modify(new EventHandler(ParamsChanged),
                PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// Definition of font of a comment.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();

            // Changes only the caught comment's font, not the form font.
            dlg.Font = cmntPressed.Font;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Font = dlg.Font;
                Invalidate();
            }
        }

        /// <summary>
        /// Definition of color of a comment.
        /// </summary>
        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();

            // Changes only the caught comment's color.
            dlg.Color = cmntPressed.Color;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Color = dlg.Color;
                Invalidate();
            }
        }

        // Re-modifying of a comment
        private void Click_miModify_Info(object sender, EventArgs e)
        {
            // Modify dialog of the info panel, anchored at the release point.
            info.Modify(new EventHandler(ParamsChanged),
                PointToScreen(ptMouse_Up));
        }

        // Modifying a font of comments
        private void Click_miFont(object sender, EventArgs e)
        {
            // Applies the chosen font to the info panel, checkboxes, trackbar labels, radio items
            // and group titles.
            FontDialog dlg = new FontDialog();

            dlg.Font = fntSelected;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                fntSelected = dlg.Font;

                // Definition of a font for titles
                FontTitleDefault();

                info.Font = fntSelected;
                checkboxAsAround_Back.Font = fntSelected;
                checkboxFrame.Font = fntSelected;
                checkboxHorGrid.Font = fntSelected;
                checkboxVerGrid.Font = fntSelected;
                trackbar.CommentsFont = fntSelected;
                groupSegments.ElementsFont = fntSelected;

                groupBack.TitleFont = fntSelected;
                groupFrame.TitleFont = fntSelected;
                groupVerGrid.TitleFont = fntSelected;
                groupHorGrid.TitleFont = fntSelected;
                groupSegments.TitleFont = fntSelected;

                // Radio group layout is recomputed for the new font before the mover is refilled.
                UpdateAllGroups();

                RenewMover();
            }
        }

        // Default view of the form
        private void Click_miDefaultView_form(object sender, EventArgs e)
        {
            // Rebuilds every element, then reloads values from the plot and refills the mover, the
            // same sequence InitParams uses.
            DefaultView();

            UpdateFormView();

            RenewMover();
        }

        private void SaveIntoRegistry()
        {
            // Key path is the executable-based path plus strAddRegKey, under the current user.
            string strTemp = Auxi_DLL_Internal.PathDefinedByExecutable();
            strTemp += strAddRegKey;

            RegistryKey RKey = null;
            try
            {
                // Creates the key if it is absent.
                RKey = Registry.CurrentUser.CreateSubKey(strTemp);

                if (RKey != null)
                {
                    // With version 816 and a 642 x 488 client area the value starts "816", "642",
                    // "488", followed by the font name, its point size and its style as an integer
                    // (1 for bold).
                    RKey.SetValue(nameMain, new string[] { m_version.ToString(),
                            ClientSize.Width.ToString(),
                            ClientSize.Height.ToString(),
                            fntSelected.Name,
                            fntSelected.SizeInPoints.ToString(),
                            ((int) fntSelected.Style).ToString() },
                        RegistryValueKind.MultiString);

                    // Each element writes under its own name; these names must match those read in
                    // RestoreFromRegistry.
                    info.IntoRegistry(RKey, "Info");

                    // Tuning of background
                    groupBack.IntoRegistry(RKey, "groupBack");
                    btnClr_Back.IntoRegistry(RKey, "btnClr_Back");
                    trackbar.IntoRegistry(RKey, "trackbar");
                    checkboxAsAround_Back.IntoRegistry(RKey, "checkboxAsAround_Back");

                    // Border
                    groupFrame.IntoRegistry(RKey, "groupFrame");
                    checkboxFrame.IntoRegistry(RKey, "checkboxFrame");
                    btnClr_Frame.IntoRegistry(RKey, "btnClr_Frame");
                    selectorStyle_Frame.IntoRegistry(RKey, "selectorStyle_Frame");

                    // Grid
                    groupVerGrid.IntoRegistry(RKey, "groupVerGrid");
                    checkboxVerGrid.IntoRegistry(RKey, "checkboxVerGrid");
                    btnClr_VerGrid.IntoRegistry(RKey, "btnClr_VerGrid");
                    selectorStyle_VerGrid.IntoRegistry(RKey, "selectorStyle_VerGrid");

                    groupHorGrid.IntoRegistry(RKey, "groupHorGrid");
                    checkboxHorGrid.IntoRegistry(RKey, "checkboxHorGrid");
                    btnClr_HorGrid.IntoRegistry(RKey, "btnClr_HorGrid");
                    selectorStyle_HorGrid.IntoRegistry(RKey, "selectorStyle_HorGrid");

                    // Pens
                    pensReorder.IntoRegistry(RKey, "_ER");

                    groupSegments.IntoRegistry(RKey, "groupSegments");
                }
            }
            catch
            {
            }
            finally
            {
                // Any exception during saving is swallowed; the key is still closed here.
                if (RKey != null)
                {
                    RKey.Close();
                }
            }
        }

        /// <summary>
        /// Restores parameters from the register.
        /// </summary>
        private void RestoreFromRegistry()
        {
            // Reads back what SaveIntoRegistry wrote, creating new objects in the same fields; the
            // first missing piece ends the restore with bRestored still false.
            string strTemp = Auxi_DLL_Internal.PathDefinedByExecutable();
            strTemp += strAddRegKey;

            RegistryKey RKey = null;
            try
            {
                // Opened read-only; a missing key means no restore.
                RKey = Registry.CurrentUser.OpenSubKey(strTemp);

                if (RKey != null)
                {
                    string[] strParams = (string[])RKey.GetValue(nameMain);

                    // Saved data is used only if it has exactly six entries and its version equals
                    // m_version, so changing m_version discards old layouts.
                    if (strParams != null && strParams.Length == 6 &&
                        Convert.ToInt32(strParams[0]) == m_version)
                    {
                        // Entries 1 and 2 give the client width and height.
                        ClientSize = Auxi_Convert.ToSize(strParams, 1);

                        // Entries 3 to 5 give the font; a failed conversion keeps the current
                        // font.
                        fntSelected = Auxi_Convert.ToFont(strParams, 3) ?? fntSelected;

                        // Comment
                        info = Info_Resizable.FromRegistry(this, mover, RKey,
                            "Info");
                        // Any missing object stops the restore; fields already replaced keep their
                        // new values.
                        if (fntSelected == null || info == null)
                        {
                            return;
                        }

                        // Definition of a font for titles
                        FontTitleDefault();

                        // Background
                        btnClr_Back = Button_Drawing_Uni.FromRegistry(this, mover,
                            RKey, "btnClr_Back",
                            new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                        trackbar = Trackbar_Uni.FromRegistry(this, mover,
                            RKey, "trackbar");
                        checkboxAsAround_Back = CheckBox_Uni.FromRegistry(
                            this, mover, RKey, "checkboxAsAround_Back");
                        if (btnClr_Back == null ||
                            trackbar == null || checkboxAsAround_Back == null)
                        {
                            return;
                        }

                        // Group of controls for tuning of background
                        groupBack = Group_Uni.FromRegistry(this, mover, RKey,
                            "groupBack",
                            new Delegate_Bounds(ElemsArea_groupBack),
                            new Delegate_Draw(DrawElems_groupBack),
                            new Delegate_Move(SynchroMove_groupBack),
                            new Delegate_Rect(FrameChanged_groupBack),
                            new Delegate_IntoMover(IntoMover_groupBack));

                        if (groupBack == null)
                        {
                            return;
                        }

                        // Frame elements are read before their group.
                        checkboxFrame = CheckBox_Uni.FromRegistry(this, mover,
                            RKey, "checkboxFrame");
                        btnClr_Frame = Button_Drawing_Uni.FromRegistry(this, mover,
                            RKey, "btnClr_Frame",
                            new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                        selectorStyle_Frame = LineStyleSelector_Uni.FromRegistry(
                            this, mover, RKey, "selectorStyle_Frame");
                        if (checkboxFrame == null ||
                            btnClr_Frame == null || selectorStyle_Frame == null)
                        {
                            return;
                        }

                        // Group of controls for tuning of frame
                        groupFrame = Group_Uni.FromRegistry(this, mover, RKey,
                            "groupFrame",
                            new Delegate_Bounds(ElemsArea_groupFrame),
                            new Delegate_Draw(DrawElems_groupFrame),
                            new Delegate_Move(SynchroMove_groupFrame),
                            new Delegate_Rect(FrameChanged_groupFrame),
                            new Delegate_IntoMover(IntoMover_groupFrame));

                        if (groupFrame == null)
                        {
                            return;
                        }

                        // Grid
                        checkboxVerGrid = CheckBox_Uni.FromRegistry(this, mover,
                            RKey, "checkboxVerGrid");
                        btnClr_VerGrid = Button_Drawing_Uni.FromRegistry(this, mover, RKey,
                            "btnClr_VerGrid",
                            new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                        selectorStyle_VerGrid = LineStyleSelector_Uni.FromRegistry(
                            this, mover, RKey, "selectorStyle_VerGrid");
                        if (checkboxVerGrid == null ||
                            btnClr_VerGrid == null || selectorStyle_VerGrid == null)
                        {
                            return;
                        }

                        // Vertical grid group with its callbacks.
                        groupVerGrid = Group_Uni.FromRegistry(this, mover, RKey,
                            "groupVerGrid",
                            new Delegate_Bounds(ElemsArea_groupVerGrid),
                            new Delegate_Draw(DrawElems_groupVerGrid),
                            new Delegate_Move(SynchroMove_groupVerGrid),
                            new Delegate_Rect(FrameChanged_groupVerGrid),
                            new Delegate_IntoMover(IntoMover_groupVerGrid));

                        if (groupVerGrid == null)
                        {
                            return;
                        }

                        // Horizontal grid elements are read before their group.
                        checkboxHorGrid = CheckBox_Uni.FromRegistry(this, mover,
                            RKey, "checkboxHorGrid");
                        btnClr_HorGrid = Button_Drawing_Uni.FromRegistry(this, mover,
                            RKey, "btnClr_HorGrid",
                            new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                        selectorStyle_HorGrid = LineStyleSelector_Uni.FromRegistry(
                            this, mover, RKey, "selectorStyle_HorGrid");
                        if (checkboxHorGrid == null ||
                            btnClr_HorGrid == null || selectorStyle_HorGrid == null)
                        {
                            return;
                        }

                        // Horizontal grid group with its callbacks.
                        groupHorGrid = Group_Uni.FromRegistry(this, mover, RKey,
                            "groupHorGrid",
                            new Delegate_Bounds(ElemsArea_groupHorGrid),
                            new Delegate_Draw(DrawElems_groupHorGrid),
                            new Delegate_Move(SynchroMove_groupHorGrid),
                            new Delegate_Rect(FrameChanged_groupHorGrid),
                            new Delegate_IntoMover(IntoMover_groupHorGrid));

                        if (groupHorGrid == null)
                        {
                            return;
                        }

                        // Pens
                        pensReorder = PensReordering.FromRegistry(this, mover,
                            RKey, "_ER");

                        groupSegments = Group_RadioButtons.FromRegistry(this,
                            mover, RKey, "groupSegments");

                        if (pensReorder == null || groupSegments == null)
                        {
                            return;
                        }

                        // Reached only when every element was restored.
                        bRestored = true;
                    }

                    RKey.Close();
                }
            }
            catch
            {
            }
            finally
            {
                if (RKey != null)
                {
                    RKey.Close();
                }
            }
        }
    }
}

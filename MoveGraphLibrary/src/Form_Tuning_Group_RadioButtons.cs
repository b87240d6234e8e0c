/*
 * Lets the user edit the look of a Group_RadioButtons given through InitParams: title colour and
 * font, background colour and transparency, frame colour, dash style, line width and spaces, and
 * the side, alignment, font and colour of the element texts. Its editing controls are graphical
 * objects registered in a Mover and wrapped in four Group_ElasticFrame groups, plus a spaces
 * setter, an info block and a logo button. Mouse down, move and up handlers pass the caught object
 * to Press, apply live changes, detect clicks and pick context menus. Each change to the source
 * group goes through UpdateSourceForm, which raises Changed for the owning form. The layout and
 * font are saved to the current user's registry on closing and restored on load, and DefaultView
 * builds the layout when restoring fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
    /// Universal parameters of RadioGroup
    /// </summary>
    public partial class Form_Tuning_Group_RadioButtons : Form
	{
		#region Fields
        /// <summary>
        /// Appended to the path from Auxi_DLL_Internal to form the registry key; SaveIntoRegistry
        /// and RestoreFromRegistry must build the same key.
        /// </summary>
        private const string strAddRegKey = "Form_Tuning_Group_RadioButtons_Uni";
        /// <summary>
        /// Name of the multi-string registry value that holds the version, client size and font.
        /// </summary>
        private const string nameMain = "Main";
        /// <summary>
        /// Written as the first entry of the main registry value; RestoreFromRegistry ignores a
        /// saved record whose first entry differs, so changing this number discards earlier saved
        /// layouts.
        /// </summary>
        int m_version = 823;

        // The starting point of the window to be created
        private Point ptMouseInit;

        /// <summary>
        /// Event to alert the source form
        /// </summary>
        private EventHandler al;
        //
        // Parameters to tune
        //
        private Group_RadioButtons groupSrc;

        /// <summary>
        /// Holds every movable object of the form. Catch searches it in order, so the order set by
        /// RenewMover decides which of two overlapping objects is caught.
        /// </summary>
        private Mover mover;

        // Initial and final points when any mouse button is pressed
        private Point ptMouse_Down = new Point();
        /// <summary>
        /// Release point of the last mouse button; the Modify menu handlers open their tuning forms
        /// at this point, while context menus are shown at ptMouse_Down.
        /// </summary>
        private Point ptMouse_Up = new Point();

        // Default color of the group titles
        private Color clrTitleDefault = SystemColors.Highlight;

        // Font, assigned to the selected controls and comments
        // (checkbox, trackbar, spacesSetter)
        private Font fntSelected;
        /// <summary>
        /// Default font to group's title can differ Form's font
        /// </summary>
        private Font fntTitleDefault;

        // Pressed objects
        private Group_ElasticFrame groupPressed = null;
        /// <summary>
        /// Kept from OnMouseDown so OnMouseUp can check its Enabled state and clear its Pressed
        /// flag.
        /// </summary>
        private Button_GR btnPressed = null;
        /// <summary>
        /// Comment from the latest press on a comment; the comment font and colour menu items edit
        /// this one.
        /// </summary>
        private Comment_ToRectangle cmntPressed = null;
        /// <summary>
        /// Tells OnMouseUp which of the two list boxes should select the clicked line.
        /// </summary>
        private ListBox_GR listboxPressed = null;

        // to inform about the Library
        private Button_Drawing btnLogo;
        /// <summary>
        /// Side of the logo square, which sits 1 pixel in from the left and bottom edges; with a
        /// client height of 509 its top is at 509 - 21 = 488.
        /// </summary>
        private float fLogoSide = 20f;

        // Controls to edit the title
        private Group_ElasticFrame groupTitle;
        /// <summary>
        /// Both buttons are enabled only when the source group has a title.
        /// </summary>
        private Button_Drawing btnClr_Title, btnFont_Title;

        // Controls to set the back color
        private Group_ElasticFrame groupBack;
        /// <summary>
        /// Disabled together with the trackbar while the "As around" checkbox is checked.
        /// </summary>
        private Button_Drawing btnClr_Back;
        /// <summary>
        /// Its Coefficient is the transparency applied to the customized back colour; labels mark
        /// the 0 and 1 ends.
        /// </summary>
        private Trackbar_GR trackbar;
        private CheckBox_GR checkboxAsAround_Back;

        // Controls to set the spaces of the frame
        private FrameSpaces_Uni spacesSetter;

        // Controls to set params of the frame param
        private Group_ElasticFrame groupFrame;
        private Button_Drawing btnClr_Frame;
        private LineStyleSelector  selectorFrameStyle;
        /// <summary>
        /// Line index i stands for frame width i + 1, so index 2 ("3") sets a width of 3.
        /// </summary>
        private string[] strWidth = { "1", "2", "3" };
        private ListBox_GR listboxWidth;

        // Controls to set params of the text
        private Group_ElasticFrame groupButtons;
        private Button_Drawing btnClr_Texts;
        private Button_Drawing btnFont_Texts;
        /// <summary>
        /// Its MarkPosition is read as a 3 by 3 grid: row = position / 3, column = position % 3.
        /// </summary>
        private SideAndAlignment saa;
        /// <summary>
        /// Order matches StringAlignment (Near = 0, Center = 1, Far = 2), since the selected index
        /// is cast to it.
        /// </summary>
        private string[] strAlign = { "Near", "Center", "Far" };
        private ListBox_GR listboxAlignment;

        // Editable comment
        private Info_Resizable info;
        /// <summary>
        /// Default text of the info block created by DefaultView.
        /// </summary>
        private string txtInfo =
            "Menu can be called on many elements and\n" +
            "at empty places inside and outside groups.";

        // Geometries of button size
        private int nBtnSize = 30;

        // Some signals
        private bool bRestored = false;
        /// <summary>
        /// Set at the end of OnLoad. Until then OnClientSizeChanged does nothing, because
        /// RestoreFromRegistry sets ClientSize before btnLogo exists, and RenewMover skips
        /// Invalidate.
        /// </summary>
        private bool bAfterInit = false;

        #endregion
        #region Properties
        /// <summary>
        /// Event to alert the source form
        /// </summary>
        public event EventHandler Changed
        {
            // Subscribers are combined into the private delegate al, which UpdateSourceForm
            // invokes.
            add
            {
                // Locking on the form instance keeps concurrent add and remove calls from losing a
                // subscriber.
                lock(this)
                {
                    this.al += value;
                }
            }
            remove
            {
                lock(this)
                {
                    this.al -= value;
                }
            }
        }
        #endregion
        /// <summary>
        /// Tuning form for a frame-style radio group
        /// </summary>
		public Form_Tuning_Group_RadioButtons(Point ptMouseScreen)
		{
			// Builds the context menus and hooks the form's load, paint, mouse, resize and closing
			// handlers.
			InitializeComponent();

            // Kept until OnLoad, which positions the form relative to this screen point.
            ptMouseInit = ptMouseScreen;
            // The mover must exist before any graphical object, because every constructor and
            // FromRegistry call receives it.
            mover = new Mover(this);

            //
            // When assigned a default font is the form's font
            //
            fntSelected = this.Font;
            // Derives the italic title font from the form's font; RestoreFromRegistry and
            // Click_miFont derive it again after fntSelected changes.
            FontTitleDefault();
        }
        #region Update view
        /// <summary>
        /// Must be called before the form is loaded, because OnLoad, DefaultView and UpdateFormView
        /// all read groupSrc. The link set here is cleared in OnFormClosing.
        /// </summary>
        public void InitParams(Group_RadioButtons group_src)
        {
            groupSrc = group_src;
            groupSrc.TuningForm = this;
        }
        private void OnLoad(object sender, EventArgs e)
        {
            // Any failure while restoring leaves bRestored false, and DefaultView then rebuilds
            // every control, replacing whatever was partly restored.
            RestoreFromRegistry();
            if(!bRestored)
            {
                DefaultView();
                
            }
            // Runs on both paths, so restored positions still show the source group's current
            // values.
            UpdateFormView();
            // Registration must follow UpdateFormView, which creates a new btnLogo each time.
            RenewMover();

            bAfterInit = true;
            // Places the form relative to the mouse point given to the constructor, passing three
            // quarters of the primary monitor's width and height.
            Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
        }
        /// <summary>
        /// Creates the logo button and copies the source group's current values into the controls;
        /// fields that DefaultView or RestoreFromRegistry have not set would fail here.
        /// </summary>
        private void UpdateFormView()
        {
            //
            // Controls
            //
            btnLogo = new Button_Drawing(this, mover, new RectangleF(1, ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide), new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
            // The logo can be neither resized nor moved, so OnClientSizeChanged alone keeps it in
            // the corner.
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;

            selectorFrameStyle.SelectedStrip = (int)groupSrc.FrameStyle;
            // FrameLineWidth 1 to 3 maps to index 0 to 2; a width of 2 selects the line "2".
            listboxWidth.SelectedIndex = (int)groupSrc.FrameLineWidth - 1;

            // Transparency is read back from the alpha of the customized back colour, so the
            // trackbar shows the stored value.
            trackbar.Coefficient = Auxi_Colours.Transparency(groupSrc.BackColor_Customized);
            checkboxAsAround_Back.Checked= groupSrc.BackAsAround;
            // Same rule as in the checkbox click handler: with "As around" checked, colour and
            // transparency cannot be edited.
            btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;

            spacesSetter.FrameSpaces = groupSrc.FrameSpaces;

            bool bTitleExist = groupSrc.TitleExist;
            btnClr_Title.Enabled = btnFont_Title.Enabled = bTitleExist;
            // The window caption quotes the title when there is one.
            if(bTitleExist) { Text = "Group \"" + groupSrc.Title + "\""; }
            else { Text = "Group without title"; }

            // Taken from the first element, so the source group needs at least one element.
            saa.MarkPosition = groupSrc.Elements[0].CirclePosition;
            // Text position can be edited only for RadioGroupType.Normal groups.
            saa.Enabled = groupSrc.GroupType == RadioGroupType.Normal;

            // The alignment list is enabled when at least one element has multi-line text; the
            // loop stops at the first such element.
            bool bMultipleLinesText = false;
            for (int i = 0; i < groupSrc.Elements.Count; i++)
            {
                if(groupSrc.Elements[i].MultipleLinesText)
                {
                    bMultipleLinesText = true;
                    break;
                }
            }
            listboxAlignment.Enabled = bMultipleLinesText;
        }
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Tuning forms of the info block and the checkbox are closed before the link to the
            // source group is dropped.
            CloseTuningForms();
            groupSrc.TuningForm = null;

            // Saves the layout on every close, so the next form opens as this one was left.
            SaveIntoRegistry();
        }
        #endregion
        #region Operations of drawing
        private void OnClientSizeChanged(object sender, EventArgs e)
        {
            if(bAfterInit)
            {
                // Keeps the logo glued to the bottom-left corner as the height changes.
                btnLogo.Location = new PointF(1, ClientSize.Height - (fLogoSide + 1));

                Invalidate();
            }
        }
        private void FontTitleDefault()
        {
            // Same family and size as fntSelected, only italic.
            fntTitleDefault = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints, FontStyle.Italic);
        }
        /// <summary>
        /// Builds every control from scratch: title group at the top left, spaces setter below it,
        /// frame group to their right, background group below the frame group, text group further
        /// right, info below all, then fits the client size.
        /// </summary>
        private void DefaultView()
        {
            Spaces spc = new Spaces(this, fntSelected);
            float fFormLeftSpace = spc.FormSideSpace;
            // The title group is first built at y = 30 and relocated on the next steps, once its
            // TitleProminence is known, so its title stays below the form's top space.
            DefaultView_groupTitle(new PointF(fFormLeftSpace, 30));

            float fRightMax;
            PointF ptGroup;

            float fTitleHeight = groupTitle.TitleProminence;
            groupTitle.Location = new PointF(fFormLeftSpace, spc.FormTopSpace + fTitleHeight);
            // Two vertical gaps below the title group, starting with the source group's current
            // frame spaces.
            spacesSetter = new FrameSpaces_Uni(this, mover, new PointF(fFormLeftSpace, groupTitle.Bottom + spc.Ver_betweenFrames * 2), groupSrc.FrameSpaces);
            spacesSetter.Font = fntSelected;
            // Right edge of the left column; the frame and background groups start one horizontal
            // gap beyond it.
            fRightMax = Math.Max(groupTitle.Right, spacesSetter.Right);

            ptGroup = new PointF(fRightMax + spc.Hor_betweenFrames, groupTitle.Top);

            DefaultView_groupFrame(ptGroup);

            // The extra fTitleHeight leaves room for the background group's own title below the
            // frame group.
            DefaultView_groupBack(new PointF(fRightMax + spc.Hor_betweenFrames, groupFrame.Bottom + spc.Ver_betweenFrames + fTitleHeight));
            // To the right of the wider of the frame and background groups, aligned with the frame
            // group's top.
            DefaultView_groupButtons(new PointF(Math.Max(groupFrame.Right, groupBack.Right) + spc.Hor_betweenFrames, groupFrame.Top));

            // Placed at x = 40 below whichever is lower, the background group or the spaces
            // setter.
            info = new Info_Resizable(this, mover, new PointF(40, Math.Max(groupBack.Bottom, spacesSetter.Bottom) + spc.Ver_betweenFrames), txtInfo, fntSelected, Color.LightCyan);
            // The client area ends one side space beyond the text group and one bottom space below
            // the info block.
            ClientSize = Size.Round(new SizeF(groupButtons.Right + spc.FormSideSpace, info.Bottom + spc.FormBtmSpace));
        }
        /// <summary>
        /// Builds the title colour and font buttons first and then the group, because the group's
        /// delegates read the buttons' rectangles.
        /// </summary>
        private void DefaultView_groupTitle(PointF ptLT)
        {
            Spaces spc = new Spaces(this, fntSelected);

            float dy_title = 10;
            float y_set = ptLT.Y + dy_title;
            // The colour button sits 10 pixels right of and below the group's top-left point; the
            // font button follows one horizontal gap to its right.
            btnClr_Title = new Button_Drawing(this, mover, new RectangleF(ptLT.X + dy_title, y_set, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Title.Resizing = Resizing.None;

            btnFont_Title = new Button_Drawing(this, mover, new RectangleF(btnClr_Title.Right + spc.Hor_betweenFrames, y_set, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
            btnFont_Title.Resizing = Resizing.None;

            // The four delegates give the group its element area, drawing, synchronous moving and
            // mover registration, so the frame follows the union of the buttons.
            groupTitle = new Group_ElasticFrame(this, mover, ptLT, "Title", new Delegate_Bounds(ElemsArea_groupTitle), new Delegate_Draw(DrawElems_groupTitle), new Delegate_Move(SynchroMove_groupTitle), new Delegate_IntoMover(IntoMover_groupTitle));
            groupTitle.TitleColor = clrTitleDefault;
            groupTitle.TitleFont = fntTitleDefault;

            // Title buttons are usable only if the source group has a title.
            btnClr_Title.Enabled = btnFont_Title.Enabled = groupSrc.TitleExist;
        }
        /// <summary>
        /// Builds the trackbar at a fixed point, places the colour button and checkbox relative to
        /// it and wraps all three in groupBack.
        /// </summary>
        private void DefaultView_groupBack(PointF ptLT)
        {
            Spaces spc = new Spaces(this, fntSelected);

            // Initial slider value is the transparency of the current customized back colour.
            double ds = Auxi_Colours.Transparency(groupSrc.BackColor_Customized);
            trackbar = new Trackbar_GR(this, mover, Side.N, new PointF(60, 100), 140, ds);
            Auxi_Geometry.MeasureString(this, "Transparency", fntSelected);
            // Labels at slider positions 0, 1 and 0.5, each 6 pixels off the track on the north
            // side.
            trackbar.AddComment(0, 6, TextBasis.N, "0", fntSelected);
            trackbar.AddComment(1, 6, TextBasis.N, "1", fntSelected);
            trackbar.AddComment(.5, 6, TextBasis.N, "Transparency", fntSelected);
            // Labels stay horizontal when the trackbar is tuned.
            foreach (Comment_ToRectangle cmnt in trackbar.Comments) { cmnt.Rotatable = false; }

            // With a side of 30 the button's left edge is 45 pixels left of the trackbar's frame
            // area, leaving a 15 pixel gap.
            btnClr_Back = new Button_Drawing(this, mover, new RectangleF(trackbar.FrameArea.Left - nBtnSize * 1.5f, trackbar.FrameArea.Top, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Back.Resizing = Resizing.None;

            // Below the trackbar's full area, aligned with the colour button's left edge.
            checkboxAsAround_Back = new CheckBox_GR(this, mover, new PointF(btnClr_Back.RectAround.Left, trackbar.RectAround.Bottom + spc.Ver_betweenFrames), "As around", fntSelected);

            groupBack = new Group_ElasticFrame(this, mover, ptLT, "Background", new Delegate_Bounds(ElemsArea_groupBack), new Delegate_Draw(DrawElems_groupBack), new Delegate_Move(SynchroMove_groupBack), new Delegate_IntoMover(IntoMover_groupBack));
            groupBack.TitleColor = clrTitleDefault;
            groupBack.TitleFont = fntTitleDefault;

            // The checkbox state and the enabled state of colour button and trackbar are both
            // taken from the source group.
            checkboxAsAround_Back.Checked = groupSrc.BackAsAround;
            btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;
        }
        private void DefaultView_groupFrame(PointF ptLT) 
        {
            Spaces spc = new Spaces(this, fntSelected);

            // Colour button 12 pixels inside the group's top-left point.
            btnClr_Frame = new Button_Drawing(this, mover, new RectangleF(ptLT.X + 12, ptLT.Y + 12, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Frame.Resizing = Resizing.None;
            
            // Vertical line samples in five strips; the selected strip starts at the source
            // group's frame style.
            selectorFrameStyle = new LineStyleSelector(this, mover, new RectangleF(btnClr_Frame.Right + spc.Hor_betweenFrames, btnClr_Frame.Top, 100, 80), new RectRange(50, 240, 40, 240), LineDir.Ver, 5, (int)groupSrc.FrameStyle);

            // Starts with index FrameLineWidth - 1 selected and is sized to fit its three lines.
            listboxWidth = new ListBox_GR(this, mover, new RectangleF(selectorFrameStyle.Right + spc.Hor_betweenFrames, selectorFrameStyle.Top + 20, 50, 70), strWidth, fntSelected, (int)groupSrc.FrameLineWidth - 1);
            listboxWidth.MaximumHeightLimit = ListMaxHeight.Optimal;
            listboxWidth.OptimalHeight();
            listboxWidth.SetComment("Width");

            // Moves the list so its full area, comment included, starts at the selector's top: if
            // the comment adds 18 pixels above the list, Top becomes selector.Top + 18.
            listboxWidth.Location = new PointF(listboxWidth.Left, selectorFrameStyle.Top + (listboxWidth.Top - listboxWidth.RectAround.Top));

            groupFrame = new Group_ElasticFrame(this, mover, ptLT, "Frame", new Delegate_Bounds(ElemsArea_groupFrame), new Delegate_Draw(DrawElems_groupFrame), new Delegate_Move(SynchroMove_groupFrame), new Delegate_IntoMover(IntoMover_groupFrame));
            groupFrame.TitleColor = clrTitleDefault;
            groupFrame.TitleFont = fntTitleDefault;
        }
        /// <summary>
        /// Builds the text controls: colour and font buttons, side and alignment setter and
        /// alignment list, then wraps them in groupButtons.
        /// </summary>
        private void DefaultView_groupButtons(PointF ptLT) 
        {
            Spaces spc = new Spaces(this, fntSelected);

            btnClr_Texts = new Button_Drawing(this, mover, new RectangleF(ptLT.X + 20, ptLT.Y + 20, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Texts.Resizing = Resizing.None;
            btnFont_Texts = new Button_Drawing(this, mover, new RectangleF(btnClr_Texts.Right + spc.Hor_betweenFrames, btnClr_Texts.Top, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
            btnFont_Texts.Resizing = Resizing.None;

            // saa receives the side opposite to the elements' TextSide; OnMouseUp applies
            // OppositeSide again when writing back, so the two conversions must stay paired.
            saa = new SideAndAlignment(this, mover, new PointF(btnClr_Texts.Left, btnClr_Texts.Bottom + 30), 4, "Text", fntSelected, ForeColor, Auxi_Common.OppositeSide(groupSrc.Elements[0].TextSide), groupSrc.Elements[0].PartsAlignment, MarkType.Circle);
            saa.MarkColor = Color.Blue;
            // Gap between the colour button's bottom and saa's full area; the move makes it
            // exactly one vertical gap, for example dy = 34 with a gap of 12 moves saa up 22.
            float dy = saa.RectAround.Top - btnClr_Texts.Bottom;
            saa.Move(0, (int)(spc.Ver_betweenFrames - dy));
            saa.Enabled = groupSrc.GroupType == RadioGroupType.Normal;

            // Index -1 starts the list with no line selected.
            listboxAlignment = new ListBox_GR(this, mover, new RectangleF(saa.RectAround.Left, saa.RectAround.Bottom + 40, 80, 70), strAlign, fntSelected, -1);
            listboxAlignment.MaximumHeightLimit = ListMaxHeight.Optimal;
            listboxAlignment.OptimalHeight();
            listboxAlignment.SetComment("Alignment");

            // Same full-area alignment as the width list, one vertical gap below saa.
            listboxAlignment.Location = new PointF(listboxAlignment.Left, saa.RectAround.Bottom + spc.Ver_betweenFrames + (listboxAlignment.Top - listboxAlignment.RectAround.Top));

            groupButtons = new Group_ElasticFrame(this, mover, ptLT, "Buttons", new Delegate_Bounds(ElemsArea_groupButtons), new Delegate_Draw(DrawElems_groupButtons), new Delegate_Move(SynchroMove_groupButtons), new Delegate_IntoMover(IntoMover_groupButtons));
            groupButtons.TitleColor = clrTitleDefault;
            groupButtons.TitleFont = fntTitleDefault;
            saa.Enabled = groupSrc.GroupType == RadioGroupType.Normal;
        }
        /// <summary>
        /// Area the elastic frame wraps; the group's frame is drawn around it.
        /// </summary>
        private RectangleF ElemsArea_groupTitle()
        {
            return RectangleF.Union(btnFont_Title.RectAround, btnClr_Title.RectAround);
        }
        /// <summary>
        /// Called when the group is dragged, so both buttons follow the same offset.
        /// </summary>
        private void SynchroMove_groupTitle(int dx, int dy)
        {
            btnClr_Title.Move(dx, dy);
            btnFont_Title.Move(dx, dy);
        }
        /// <summary>
        /// Elements are drawn in this order, so the later one is on top.
        /// </summary>
        private void DrawElems_groupTitle(Graphics grfx)
        {
            btnClr_Title.Draw(grfx);
            btnFont_Title.Draw(grfx);
        }
        /// <summary>
        /// The group goes in first, then each element at the same index, so the elements end up
        /// ahead of their group and are caught before it.
        /// </summary>
        private void IntoMover_groupTitle(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupTitle);

            btnClr_Title.IntoMover(mv, iPos);
            btnFont_Title.IntoMover(mv, iPos);
        }
        private RectangleF ElemsArea_groupBack()
        {
            // Union of all three elements, so the frame covers the trackbar's labels and the
            // checkbox text.
            RectangleF rf = RectangleF.Union(btnClr_Back.RectAround, trackbar.RectAround);
            rf = RectangleF.Union(rf, checkboxAsAround_Back.RectAround);
            return rf;
        }
        private void SynchroMove_groupBack(int dx, int dy)
        {
            btnClr_Back.Move(dx, dy);
            checkboxAsAround_Back.Move(dx, dy);
            trackbar.Move(dx, dy);
        }
        private void DrawElems_groupBack(Graphics grfx)
        {
            // The colour button is drawn last, on top of the trackbar.
            trackbar.Draw(grfx);
            checkboxAsAround_Back.Draw(grfx);
            btnClr_Back.Draw(grfx);
        }
        private void IntoMover_groupBack(Mover mv, int iPos)
        {
            // Same ordering as the other groups: elements inserted after the group land ahead of
            // it.
            mv.Insert(iPos, groupBack);

            trackbar.IntoMover(mv, iPos);
            checkboxAsAround_Back.IntoMover(mv, iPos);

            btnClr_Back.IntoMover(mv, iPos);
        }
        private RectangleF ElemsArea_groupFrame()
        {
            // Includes the list's full area, so its "Width" comment stays inside the frame.
            RectangleF rf = RectangleF.Union(btnClr_Frame.RectAround, selectorFrameStyle.RectAround);
            rf = RectangleF.Union(rf, listboxWidth.RectAround);
            return rf;
        }
        private void SynchroMove_groupFrame(int dx, int dy)
        {
            btnClr_Frame.Move(dx, dy);
            selectorFrameStyle.Move(dx, dy);
            listboxWidth.Move(dx, dy);
        }
        private void DrawElems_groupFrame(Graphics grfx)
        {
            // The colour button is drawn last and stays visible over its neighbours.
            listboxWidth.Draw(grfx);
            selectorFrameStyle.Draw(grfx);
            btnClr_Frame.Draw(grfx);
        }
        private void IntoMover_groupFrame(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupFrame);

            // Elements inserted after the group precede it in the mover.
            listboxWidth.IntoMover(mv, iPos);
            selectorFrameStyle.IntoMover(mv, iPos);
            btnClr_Frame.IntoMover(mv, iPos);
        }
        private RectangleF ElemsArea_groupButtons()
        {
            // Union of all four elements, including the alignment list's comment.
            RectangleF rf = RectangleF.Union(btnClr_Texts.RectAround, btnFont_Texts.RectAround);
            rf = RectangleF.Union(rf, saa.RectAround);
            rf = RectangleF.Union(rf, listboxAlignment.RectAround);
            return rf;
        }
        private void SynchroMove_groupButtons(int dx, int dy)
        {
            // Each element gets the same offset so the group moves as one piece.
            btnClr_Texts.Move(dx, dy);
            btnFont_Texts.Move(dx, dy);
            saa.Move(dx, dy);
            listboxAlignment.Move(dx, dy);
        }
        private void DrawElems_groupButtons(Graphics grfx)
        {
            // The two buttons are drawn last, on top of the setter and the list.
            saa.Draw(grfx);
            listboxAlignment.Draw(grfx);
            btnClr_Texts.Draw(grfx);
            btnFont_Texts.Draw(grfx);
        }
        private void IntoMover_groupButtons(Mover mv, int iPos)
        {
            // Group inserted first; its four elements then go ahead of it.
            mv.Insert(iPos, groupButtons);

            saa.IntoMover(mv, iPos);
            listboxAlignment.IntoMover(mv, iPos);
            btnClr_Texts.IntoMover(mv, iPos);
            btnFont_Texts.IntoMover(mv, iPos);
        }
        /// <summary>
        /// Gather controls in mover.
        /// </summary>
        private void RenewMover()
        {
            // Clearing first drops objects replaced by DefaultView, Click_miDefaultView_Group or
            // UpdateFormView.
            mover.Clear();

            // Each insert goes to index 0, so the order ends reversed: groupButtons first, the
            // logo last, and groupButtons wins a catch where objects overlap.
            btnLogo.IntoMover(mover, 0);
            info.IntoMover(mover, 0);
            spacesSetter.IntoMover(mover, 0);
            groupBack.IntoMover(mover, 0);
            groupFrame.IntoMover(mover, 0);
            groupTitle.IntoMover(mover, 0);
            groupButtons.IntoMover(mover, 0);

            // Skipped during OnLoad, before the form is shown.
            if (bAfterInit) { Invalidate(); }
        }
        /// <summary>
        /// The method of drawing graphic objects.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Paint order is the reverse of the mover order, so the object caught first is drawn
            // last, on top.
            Graphics grfx = e.Graphics;

			btnLogo.Draw(grfx);
            info.Draw(grfx);
            spacesSetter.Draw(grfx);
            groupBack.Draw(grfx);
            groupFrame.Draw(grfx);
            groupTitle.Draw(grfx);
            groupButtons.Draw(grfx);	
        }
        #endregion
        #region Processing of mouse
        /// <summary>
        /// If the original mouse click to fall on the control,
        /// analyze, whether the click occur in the "catch" area
        /// of a control. Also identify its belonging to the group.
        /// 
        /// Pressing the mouse is only a preliminary state of the process.
        /// The next operation completes it with moving, clicking
        /// without any mouse movement or canceling the operation,
        /// when the mouse moves out of the client area.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Kept for the click test in OnMouseUp, the dash-strip choice and the context menu
            // position.
            ptMouse_Down = e.Location;
            // Catch returns false when no object is under the point, and then nothing is pressed.
            if(mover.Catch(e.Location, e.Button)) 
            {
                GraphicalObject ghobj = mover.CaughtSource;
                int iNode = mover.CaughtNode;

				// Objects with several instances are stored in the Pressed fields for later
				// handlers; single-instance objects are pressed through their own fields.
				if(ghobj is Group_ElasticFrame) 
				{
					// Click_miDefaultView_Group later resets the group stored here.
					groupPressed = ghobj as Group_ElasticFrame;
					groupPressed.Press(e.Location, e.Button, iNode);
				}
				else if(ghobj is Button_GR) 
				{
					// Kept so OnMouseUp can test Enabled and clear Pressed.
					btnPressed = ghobj as Button_GR;
					btnPressed.Press(e.Location, e.Button, iNode);

                    // Redraws so the button shows its pressed state at once.
                    Invalidate();
				}
                else if(ghobj is Trackbar_GR) { trackbar.Press(e.Location, e.Button, iNode); }
                else if (ghobj is LineStyleSelector) { selectorFrameStyle.Press(e.Location, e.Button, iNode); }
                else if(ghobj is ListBox_GR) 
                {
                    // OnMouseUp selects in this list and tells it apart from the other by ID.
                    listboxPressed = ghobj as ListBox_GR;
                    listboxPressed.Press(e.Location, e.Button, iNode);
                }  
				else if(ghobj is CheckBox_GR) { checkboxAsAround_Back.Press(e.Location, e.Button, iNode); }
				else if(ghobj is Comment_ToRectangle) 
				{
					// The comment menu items act on the comment stored here.
					cmntPressed = ghobj as Comment_ToRectangle;
					cmntPressed.Press(e.Location,e.Button,iNode);
				}
                else if(ghobj is FrameSpaces_Uni) { spacesSetter.Press(e.Location, e.Button, iNode); }
                else if(ghobj is MarkOnTrack) { (ghobj as MarkOnTrack).Press(e.Location, e.Button, iNode); }
                else if(ghobj is SideAndAlignment)  { saa.Press(e.Location, e.Button, iNode); }
                else if(ghobj is Info_Resizable) { info.Press(e.Location, e.Button, iNode); }
            }

            // Each press clears the menu; OnMouseUp may assign a new one, which
            // OnContextMenuChanged then shows, so the same menu can open again.
            ContextMenuStrip = null;
        }
        /// <summary>
        /// If press-operation does not fallout and the button is released in the client
        /// area of the window, occurs "click".
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Distance between press and release; 3 pixels or less counts as a click rather than a
            // drag.
            ptMouse_Up = e.Location;
            double dds = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
            int iSource, iNode;
            // Release returns false when nothing was caught by the preceding press.
            if(mover.Release(out iSource, out iNode)) 
            {
                GraphicalObject ghobjReleased = mover.ReleasedSource;
				// Buttons and lists are told apart by comparing this ID with each field's ID.
				long lID = ghobjReleased.ID;

                if(e.Button == MouseButtons.Left)
                {
					// A disabled button gets no action on release.
					if(ghobjReleased is Button_GR && btnPressed.Enabled) 
					{
                        // Only a click on the button body within 3 pixels starts an action; a drag
                        // only moves the button.
                        if(iNode == Button_GR.Node_Body && dds <= 3) 
                        {
                            if(lID == btnClr_Back.ID) { ChangeBackColor(); }
                            else if(lID == btnClr_Frame.ID) { ChangeFrameColor(); }
                            else if(lID == btnClr_Title.ID) { ChangeTitleColor(); }
                            else if(lID == btnFont_Title.ID) { ChangeTitleFont(); }
                            
                            else if(lID == btnClr_Texts.ID) { ChangeTextsColor(); }
                            else if(lID == btnFont_Texts.ID) { ChangeTextsFont(); }
                            else if(lID == btnLogo.ID) { ShowAboutLibrary(); }
                        }
                        // Pressed is cleared even after a drag, then the mover is rebuilt and the
                        // form redrawn.
                        btnPressed.Pressed = false;

                        RenewMover();
                        return;
                    }
                    else if(ghobjReleased is CheckBox_GR && dds <= 3) 
                    {
                        // Toggles the box, updates the two dependent controls and writes the new
                        // state into the source group.
                        checkboxAsAround_Back.Checked = !checkboxAsAround_Back.Checked;
                        btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;

                        groupSrc.BackAsAround = checkboxAsAround_Back.Checked;

                        UpdateSourceForm();

                        Invalidate();
                        return;
                    }
                    else if(ghobjReleased is ListBox_GR && dds <= 3)
                    {
                        // Clicks on a disabled list or outside its body change nothing but still
                        // redraw.
                        if(listboxPressed.Enabled && iNode == ListBox_GR.Node_Body)
                        {
                            listboxPressed.SelectByPoint(e.Location);

                            // Width index + 1 is the line width; for the alignment list the index
                            // is cast, so "Center" (1) becomes StringAlignment.Center.
                            if(listboxPressed.ID == listboxWidth.ID) { groupSrc.FrameLineWidth = listboxWidth.SelectedIndex + 1; }
                            else { groupSrc.ElementsTextAlignment((StringAlignment)listboxAlignment.SelectedIndex); }

                            UpdateSourceForm();
                        }
                        Invalidate();
                        return;
                    }
                    else if(ghobjReleased is LineStyleSelector && selectorFrameStyle.Enabled && dds <= 3) 
                    {
                        // Only a click on the selector body changes the style.
                        if(iNode == LineStyleSelector.Node_Body)
                        {
                            // The strip comes from the press point, not the release point, so a
                            // short slip of the mouse keeps the intended strip.
                            int iStrip = Auxi_Geometry.StripOfPointInRectangle(Rectangle.Round(selectorFrameStyle.RectAround), selectorFrameStyle.StripsNumber, selectorFrameStyle.LineDirection, ptMouse_Down);

                            // Clamped to 0..4, which as DashStyle values run from Solid to
                            // DashDotDot; strip 2 gives DashStyle.Dot.
                            iStrip = Math.Min(Math.Max(0, iStrip), 4);
                            groupSrc.FrameStyle = (System.Drawing.Drawing2D.DashStyle)iStrip;

                            UpdateSourceForm();

                            selectorFrameStyle.SelectedStrip = iStrip;
                            Invalidate();
                            return;
                        }
                    }
                    else if(ghobjReleased is MarkOnTrack) 
                    {
                        // The mark is settled first so MarkPosition is read at its final place.
                        saa.AdjustMarkPosition();
                        int iPos = saa.MarkPosition;

                        // Example: position 5 gives row 5 / 3 = 1 and column 5 % 3 = 2.
                        int i_side = iPos / 3;    // from top to bottom: 0, 1, 2
                        int i_align = iPos % 3;    // from left to right: 0, 1, 2

                        // The row is turned back into the opposite side, undoing the conversion
                        // made when saa was built.
                        groupSrc.ElementsTextPosition(Auxi_Common.OppositeSide((Side)i_side), (SideAlignment)i_align);

                        UpdateSourceForm();
                        Invalidate();
                        return;
                    }
				}
                else if(e.Button == MouseButtons.Right) 
				{
					// A right click within 3 pixels picks the menu by object type; assigning
					// ContextMenuStrip raises OnContextMenuChanged, which shows it.
					if(dds <= 3) 
                    {
                        // One menu serves all four groups; its handler uses groupPressed to tell
                        // them apart.
                        if (ghobjReleased is Group_ElasticFrame)
                        {
                            //
                            // Mouse right button was released on one of groups. 
                            // No matter, which group has been touched
                            // 
                            ContextMenuStrip = menuOnGroup;
                        }
                        else if(ghobjReleased is CheckBox_GR) { ContextMenuStrip = menuOnCheckBox; }
                        else if(ghobjReleased is Trackbar_GR) { ContextMenuStrip = menuOnTrackbar; }
                        else if(ghobjReleased is FrameSpaces_Uni) { ContextMenuStrip = menuOnSpacesSetter; }
                        else if(ghobjReleased is Comment_ToRectangle) { ContextMenuStrip = menuOnComment; }
                        else if(ghobjReleased is SideAndAlignment && iNode == SideAndAlignment.Node_Text) { ContextMenuStrip = menuOnAlingmentSetter; }
                        else if(ghobjReleased is Info_Resizable) { ContextMenuStrip = menuOnInfo; }
                    }
                }
            }
            else
            {
                // A right click on no object opens the menu for the whole form.
                if(e.Button == MouseButtons.Right)
                {
                    if(dds <= 3) { ContextMenuStrip = menuOnEmpty; }
                }
            }
        }
        /// <summary>
        /// Does nothing while no handler has subscribed to Changed.
        /// </summary>
        private void UpdateSourceForm()
        {
            // raising form changed event
            if(al != null) { al.Invoke(this, new EventArgs()); }
        }
        /// <summary>
        /// The situation involves moving the mouse and at
        /// the same time holding down one of its buttons.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Move returns true only while an object caught by OnMouseDown is being dragged.
            if(mover.Move(e.Location)) 
            {
                GraphicalObject ghobj = mover.CaughtSource;
                int iNode = mover.CaughtNode;

                // moving controls
				if(ghobj is Trackbar_GR && iNode == Trackbar_GR.Node_Slider)
				{
                    // Each slider step rebuilds the back colour with the new transparency and
                    // sends it to the source form.
                    Color clr = Auxi_Colours.TransparentColor(groupSrc.BackColor_Customized, trackbar.Coefficient);
                    groupSrc.BackColor_Customized = clr;

                    UpdateSourceForm();
                }
                else if(ghobj is FrameSpaces_Uni)
                {
                    // Spaces are copied on every move and the source group recalculates its layout
                    // before the owner is alerted.
                    groupSrc.FrameSpaces = spacesSetter.FrameSpaces;
                    groupSrc.Update();
                    UpdateSourceForm();
                }
                // Any moved element can change its group's bounds, so all four frames are
                // refitted.
                UpdateAllGroups();
                Invalidate();
            }
        }
		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			// Setting null in OnMouseDown also raises this event, so null is ignored here.
			if(ContextMenuStrip != null)
            {
				// Open tuning forms are closed before the menu appears.
				CloseTuningForms();
				// The menu opens at the press point in screen coordinates.
				ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
            }
		}
        private void CloseTuningForms()
        {
            // Closes the tuning forms opened for the info block and the checkbox.
            info.CloseTuningForm();
            checkboxAsAround_Back.CloseTuningForm();
        }
        /// <summary>
        /// Event processing for modified controls, which isn't a part of correspondent groups.
        /// </summary>
        private void ParamsChanged(object sender, EventArgs ea)
        {
            UpdateAllGroups();
            Invalidate();
        }
        private void UpdateAllGroups()
        {
            groupBack.Update();
            groupFrame.Update();
            groupTitle.Update();
            groupButtons.Update();
        }
        #endregion
        #region Context menu
        /// <summary>
        /// The chosen colour gets the trackbar's current transparency, so picking a colour keeps
        /// the transparency already set.
        /// </summary>
        private void ChangeBackColor()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = groupSrc.BackColor_Customized;
            if (cd.ShowDialog() == DialogResult.OK) 
            {
                Color clr = cd.Color;
                Color clr_trsp = Auxi_Colours.TransparentColor(clr, trackbar.Coefficient);
                groupSrc.BackColor_Customized =  clr_trsp;

                UpdateSourceForm();
            }
        }
        /// <summary>
        /// Writes the chosen colour as the frame colour; a cancelled dialog changes nothing.
        /// </summary>
        private void ChangeFrameColor()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = groupSrc.FrameColor;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                groupSrc.FrameColor = cd.Color;
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// Writes the chosen colour as the title colour; a cancelled dialog changes nothing.
        /// </summary>
        private void ChangeTitleColor()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = groupSrc.TitleColor;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                groupSrc.TitleColor = cd.Color;
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// After a new title font the source group recalculates its layout, as the title's size may
        /// change.
        /// </summary>
        private void ChangeTitleFont()
        {
            FontDialog fd = new FontDialog();
            fd.Font = groupSrc.TitleFont;
            if(fd.ShowDialog() == DialogResult.OK)
            {
                groupSrc.TitleFont = fd.Font;
                groupSrc.Update();
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// The dialog starts from the first element's font and the result goes to all elements
        /// through ElementsFont.
        /// </summary>
        private void ChangeTextsFont()
        {
            FontDialog fd = new FontDialog();
            fd.Font = groupSrc.Elements[0].Font;
            if(fd.ShowDialog() == DialogResult.OK)
            {
                groupSrc.ElementsFont = fd.Font;
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// The dialog starts from the first element's colour and the result goes to all elements.
        /// </summary>
        private void ChangeTextsColor()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = groupSrc.Elements[0].Color;
            if(cd.ShowDialog() == DialogResult.OK)
            {
                groupSrc.ElementsColor = cd.Color;
                UpdateSourceForm();
            }
        }
        private void ShowAboutLibrary()
        {
            // The about form is placed at the middle of the logo button.
            Form_AboutLibrary frm = new Form_AboutLibrary(this.PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
            frm.ShowDialog();
        }
		/// <summary>
		/// Rebuilds only the group that was pressed, at its current location; new objects replace
		/// the fields and RenewMover registers them in place of the old ones.
		/// </summary>
		private void Click_miDefaultView_Group(System.Object sender, System.EventArgs e)
		{
            long lID = groupPressed.ID;
            PointF ptLT = groupPressed.Location;
            if(lID == groupBack.ID) { DefaultView_groupBack(ptLT); }
            else if(lID == groupFrame.ID) { DefaultView_groupFrame(ptLT); }
            else if(lID == groupTitle.ID) { DefaultView_groupTitle(ptLT); }
            else if(lID == groupButtons.ID) { DefaultView_groupButtons(ptLT); }

            RenewMover();
		}
		/// <summary>
		/// The tuning form opens at the release point and calls ParamsChanged after changes.
		/// </summary>
		private void Click_miModify_CheckBox(object sender, EventArgs e) { checkboxAsAround_Back.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up)); }
        private void Click_miModify_Trackbar(object sender, EventArgs e) { trackbar.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up)); }
        /// <summary>
        /// A new font can resize the comment, so the groups are refitted; the colour change below
        /// needs only a redraw.
        /// </summary>
        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = cmntPressed.Font;
            if(fd.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Font = fd.Font;

                UpdateAllGroups();
				Invalidate();
            }
        }
        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = cmntPressed.Color;
            if(cd.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Color = cd.Color;
                Invalidate();
            }
        }
        /// <summary>
        /// Changes only the spaces setter's font; its size is changed by
        /// Click_miUpdateToFont_SpacesSetter.
        /// </summary>
        private void Click_miFont_SpacesSetter(object sender, EventArgs e)
        {
            FontDialog fontDialog = new FontDialog();
            fontDialog.Font = spacesSetter.Font;
            if(fontDialog.ShowDialog() == DialogResult.OK)
            {
                spacesSetter.Font = fontDialog.Font;
                Invalidate();
            }
        }
        private void Click_miUpdateToFont_SpacesSetter(object sender, EventArgs e)
        {
            spacesSetter.UpdateToFont();
            Invalidate();
        }
        private void Click_miDefaultView_SpacesSetter(object sender, EventArgs e)
        {
            // Resets the setter at its current place, keeping its current frame spaces.
            spacesSetter.SetDefaultView(spacesSetter.Location, spacesSetter.FrameSpaces);
            Invalidate();
        }
        /// <summary>
        /// The font and colour items of this menu act on saa's text only.
        /// </summary>
        private void Click_miFont_InnerText(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = saa.Font;
            if(fd.ShowDialog() == DialogResult.OK)
            {
                saa.Font = fd.Font;
                Invalidate();
            }
        }
        private void Click_miColor_InnerText(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = saa.TextColor;
            if(cd.ShowDialog() == DialogResult.OK)
            {
                saa.TextColor = cd.Color;
                Invalidate();
            }
        }
        private void Click_miModify_Info(object sender, EventArgs e)
        {
            info.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
        }
        /// <summary>
        /// Applies the chosen font to all font-bearing controls and the four group titles, then
        /// refits the groups.
        /// </summary>
        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = fntSelected;
            if(fd.ShowDialog() == DialogResult.OK)
            {
                fntSelected = fd.Font;
                // fntTitleDefault is rebuilt so later DefaultView calls use the italic form of the
                // new font; the titles here get fntSelected itself.
                FontTitleDefault();

                checkboxAsAround_Back.Font = fntSelected;
                trackbar.CommentsFont = fntSelected;
                spacesSetter.Font = fntSelected;
                listboxWidth.Font = fntSelected;
                saa.Font = fntSelected;
                listboxAlignment.Font = fntSelected;

                groupBack.TitleFont = fntSelected;
                groupFrame.TitleFont = fntSelected;
                groupTitle.TitleFont = fntSelected;
                groupButtons.TitleFont = fntSelected;

                UpdateAllGroups();
                 Invalidate();
            }
        }
        /// <summary>
        /// Rebuilds the whole layout, refreshes values and the logo, then reregisters everything in
        /// the mover.
        /// </summary>
        private void Click_miDefaultView_Form(object sender, EventArgs e)
        {
            DefaultView();
            UpdateFormView();

            RenewMover();
        }
        #endregion
        #region Processing of registry
        private void SaveIntoRegistry()
        {
            // Key under HKEY_CURRENT_USER: the path from Auxi_DLL_Internal followed by
            // strAddRegKey.
            string strKey = Auxi_DLL_Internal.PathDefinedByExecutable();
            strKey += strAddRegKey;
            Microsoft.Win32.RegistryKey key = null;
            try
            {
                key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
                if (key != null)
                {
                    // Six strings: version, client width and height, font name, size and style;
                    // RestoreFromRegistry requires exactly six.
                    key.SetValue(nameMain, new String[] {m_version.ToString(),
                        ClientSize.Width.ToString(), ClientSize.Height.ToString(),
                        fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString() },
                            Microsoft.Win32.RegistryValueKind.MultiString);

                    // Each object writes under its own name, which must match the name
                    // RestoreFromRegistry reads.
                    info.IntoRegistry(key, "Info");

                    groupBack.IntoRegistry(key, "groupBack");
                    btnClr_Back.IntoRegistry(key, "btnClr_Back");
                    trackbar.IntoRegistry(key, "trackbar");
                    checkboxAsAround_Back.IntoRegistry(key, "checkboxAsAround_Back");

                    groupTitle.IntoRegistry(key, "groupTitle");
                    btnClr_Title.IntoRegistry(key, "btnClr_Title");
                    btnFont_Title.IntoRegistry(key, "btnFont_Title");
                    
                    groupFrame.IntoRegistry(key, "groupFrame");
                    btnClr_Frame.IntoRegistry(key, "btnClr_Frame");
                    selectorFrameStyle.IntoRegistry(key, "selectorFrameStyle");
                    listboxWidth.IntoRegistry(key, "listboxWidth");
                    
                    spacesSetter.IntoRegistry(key, "spacesSetter");
                    
                    groupButtons.IntoRegistry(key, "groupButtons");
                    btnClr_Texts.IntoRegistry(key, "btnClr_Texts");
                    btnFont_Texts.IntoRegistry(key, "btnFont_Texts");
                    saa.IntoRegistry(key, "saa");
                    listboxAlignment.IntoRegistry(key, "listboxAlignment");
                }
            }
            catch { }
            finally
            {
                // Any exception is swallowed, and the key is closed whether or not writing
                // succeeded.
                if (key != null)
                    key.Close();
            }
        }
        /// <summary>
        /// Restores objects in a fixed order and returns at the first missing one, leaving
        /// bRestored false so OnLoad calls DefaultView to rebuild everything.
        /// </summary>
        private void RestoreFromRegistry()
        {
            string strKey = Auxi_DLL_Internal.PathDefinedByExecutable();
            strKey += strAddRegKey;
            Microsoft.Win32.RegistryKey key = null;
            try
            {
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
                if (key != null)
                {
                    string[] ss = (string[])key.GetValue(nameMain);
                    // A missing value, a count other than six or another version number, such as a
                    // record written before m_version changed, stops restoring.
                    if (ss == null || ss.Length != 6 || Convert.ToInt32(ss[0]) != m_version) return;

                    // Width and height start at index 1 and the font at index 3; a font that
                    // cannot be built keeps the current one.
                    ClientSize = Auxi_Convert.ToSize(ss, 1);
                    fntSelected = Auxi_Convert.ToFont(ss, 3) ?? fntSelected;

                    // The info block is restored first; without it nothing else is restored.
                    info = Info_Resizable.FromRegistry(this, mover, key, "Info");
                    if(info == null || fntSelected == null) return;
                    // Title font recomputed from the restored font before any group is built.
                    FontTitleDefault();

                    // Elements are restored before their group, because the group's delegates read
                    // the element fields.
                    btnClr_Back = Button_Drawing.FromRegistry(this, mover, key, "btnClr_Back", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                    trackbar = Trackbar_GR.FromRegistry(this, mover, key, "trackbar");
                    checkboxAsAround_Back = CheckBox_GR.FromRegistry(this, mover, key, "checkboxAsAround_Back");
                    if(btnClr_Back == null || trackbar == null || checkboxAsAround_Back == null) return;

                    // The group receives the same four delegates as in DefaultView_groupBack.
                    groupBack = Group_ElasticFrame.FromRegistry(this, mover, key, "groupBack", new Delegate_Bounds(ElemsArea_groupBack), new Delegate_Draw(DrawElems_groupBack), new Delegate_Move(SynchroMove_groupBack), new Delegate_IntoMover(IntoMover_groupBack));
                    if(groupBack == null) return;

                    btnClr_Title = Button_Drawing.FromRegistry(this, mover, key, "btnClr_Title", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                    btnFont_Title = Button_Drawing.FromRegistry(this, mover, key, "btnFont_Title", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
                    if(btnClr_Title == null || btnFont_Title == null) return;

                    groupTitle = Group_ElasticFrame.FromRegistry(this, mover, key, "groupTitle", new Delegate_Bounds(ElemsArea_groupTitle), new Delegate_Draw(DrawElems_groupTitle), new Delegate_Move(SynchroMove_groupTitle), new Delegate_IntoMover(IntoMover_groupTitle));
                    if(groupTitle == null) return;

                    btnClr_Frame = Button_Drawing.FromRegistry(this, mover, key, "btnClr_Frame", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                    selectorFrameStyle = LineStyleSelector.FromRegistry(this, mover, key, "selectorFrameStyle");
                    listboxWidth = ListBox_GR.FromRegistry(this, mover, key, "listboxWidth");
                    if(btnClr_Frame == null || selectorFrameStyle == null || listboxWidth == null) return;

                    groupFrame = Group_ElasticFrame.FromRegistry(this, mover, key, "groupFrame", new Delegate_Bounds(ElemsArea_groupFrame), new Delegate_Draw(DrawElems_groupFrame), new Delegate_Move(SynchroMove_groupFrame), new Delegate_IntoMover(IntoMover_groupFrame));
                    if(groupFrame == null) return;

                    // The spaces setter belongs to no group and is restored on its own.
                    spacesSetter = FrameSpaces_Uni.FromRegistry(this, mover, key, "spacesSetter");
                    if(spacesSetter == null) return;

                    btnClr_Texts = Button_Drawing.FromRegistry(this, mover, key, "btnClr_Texts", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                    btnFont_Texts = Button_Drawing.FromRegistry(this, mover, key, "btnFont_Texts", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
                    saa = SideAndAlignment.FromRegistry(this, mover, key, "saa");
                    listboxAlignment = ListBox_GR.FromRegistry(this, mover, key, "listboxAlignment");
                    if(btnClr_Texts == null || btnFont_Texts == null || saa == null || listboxAlignment == null) return;

                    groupButtons = Group_ElasticFrame.FromRegistry(this, mover, key, "groupButtons", new Delegate_Bounds(ElemsArea_groupButtons), new Delegate_Draw(DrawElems_groupButtons), new Delegate_Move(SynchroMove_groupButtons), new Delegate_IntoMover(IntoMover_groupButtons));
                    if(groupButtons == null) return;

                    // Set only after every object was restored; btnLogo is not saved and is
                    // created by UpdateFormView.
                    bRestored = true;
                }
            }
            catch { }
            finally
            {
                // Exceptions during restoring are swallowed, and the key is closed on every path.
                if (key != null)
                    key.Close();
            }
		}
        #endregion
    }
}

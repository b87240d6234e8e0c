/*
 * Provides a window for tuning a Trackbar_Uni: tick settings, frame, slider shape, direction and
 * size, and the color and font of the trackbar's comments. Every control is a graphical object
 * registered in one Mover. OnMouseDown catches an object and remembers it. OnMouseUp treats a
 * release within 3 pixels of the press as a click: it writes the new value into trackbarSrc and
 * raises Changed, or it picks a context menu for a right click. The layout is read from the
 * registry under a key built from the executable path, or built by DefaultView when that fails,
 * and it is saved again on closing. InitParams must be called before the form loads, because
 * OnLoad and the layout code read trackbarSrc.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    public partial class Form_Tuning_Trackbar_Uni : Form
    {
        /// <summary>
        /// Appended to the path from Auxi_DLL_Internal.PathDefinedByExecutable to form the registry
        /// key used by both SaveIntoRegistry and RestoreFromRegistry.
        /// </summary>
        private const String strAddRegKey = "Form_Tuning_Trackbar_Uni";
        /// <summary>
        /// Name of the multi-string value holding six items: version, client width, client height,
        /// font name, font size in points and font style.
        /// </summary>
        private const String nameMain = "Main";

        /// <summary>
        /// Raised through UpdateSourceForm each time a value has been written into trackbarSrc, so
        /// subscribers can redraw the trackbar being tuned.
        /// </summary>
        public event EventHandler Changed
        {
            add { changed += value; }
            remove { changed -= value; }
        }

        /// <summary>
        /// Screen point given to the constructor; OnLoad uses it to place the form.
        /// </summary>
        private Point ptMouseInit;
        /// <summary>
        /// Backing delegate for Changed; null while nobody is subscribed.
        /// </summary>
        private EventHandler            changed;
        /// <summary>
        /// The trackbar being tuned. It is set only by InitParams, and every value the form shows
        /// is read from it and written back to it.
        /// </summary>
        private Trackbar_Uni         trackbarSrc;
        /// <summary>
        /// Holds every movable element of the form. RenewMover rebuilds it whenever elements are
        /// recreated, because only inserted objects can be caught.
        /// </summary>
        private Mover                           mover;
        /// <summary>
        /// Client points of the last press and release. Their distance separates clicks (3 pixels
        /// or less) from drags. ptMouse_Down places context menus, and ptMouse_Up places the
        /// dialogs opened from those menus.
        /// </summary>
        private Point               ptMouse_Down , ptMouse_Up;
        /// <summary>
        /// Font of all control texts. It is changed from the empty-area menu and saved as items 3
        /// to 5 of the main registry value.
        /// </summary>
        private Font                            fntSelected;
        /// <summary>
        /// Italic title font, 1.1 times the size of fntSelected; the Frame and Slider groups are
        /// built with it.
        /// </summary>
        private Font                 fntTitleDefault;

        /// <summary>
        /// Set in OnMouseDown and read later by the group menu handlers.
        /// </summary>
        private Group_ArbitraryElements      groupPressed;
        /// <summary>
        /// Set in OnMouseDown; OnMouseUp reads its Enabled state and clears Pressed.
        /// </summary>
        private Button_GR                         btnPressed;
        /// <summary>
        /// Drawn in the lower left corner. It is not saved in the registry; UpdateFormView creates
        /// it anew each time.
        /// </summary>
        private Button_Drawing           btnLogo;
        /// <summary>
        /// Written as the first string of the main registry value. RestoreFromRegistry accepts
        /// saved data only when that string converts to 823.
        /// </summary>
        private Int32 m_version = 823;
        /// <summary>
        /// Side of the square logo button, which sits 1 pixel from the left and bottom edges.
        /// </summary>
        private Single fLogoSide = 20;

        /// <summary>
        /// Side of each color and font button in pixels, also used to space the check boxes and
        /// numerics from those buttons.
        /// </summary>
        private Int32 nBtnSize = 30;

        /// <summary>
        /// Group holding the tick controls; checkboxShowTicks enables or disables the other four
        /// tick elements.
        /// </summary>
        private Group_ArbitraryElements groupTicks;
        private CheckBox_GR     checkboxPressed , checkboxShowTicks;
        private Button_Drawing      btnClr_Ticks;
        /// <summary>
        /// Each numeric writes one trackbar property when its slider or arrows are released. The
        /// last pressed one is kept in numericPressed for its context menu.
        /// </summary>
        private NumericUpDown_GR  numericPressed , numericNum_Ticks , numericLen_Ticks ,
                                      numericSpaceTo_Ticks , numericWidth_Slider , numericBodyLength_Slider;
       
        /// <summary>
        /// Group holding the frame check box and the frame color button.
        /// </summary>
        private Group_ArbitraryElements groupFrame;
        private CheckBox_GR  checkboxShowFrame;
         private Button_Drawing btnClr_Frame;
       
        /// <summary>
        /// Group holding the shape and direction lists, the slider numerics and the slider color
        /// button.
        /// </summary>
        private Group_ArbitraryElements groupSlider;
        /// <summary>
        /// The selected item index of listboxShape is cast to and from SliderShape.
        /// listboxDirection shows two items whose text depends on the slider's orientation.
        /// </summary>
        private ListBox_GR   listboxPressed, listboxShape , listboxDirection;
        private Button_Drawing                btnClr_Slider;
       
        /// <summary>
        /// Group holding the color and font buttons that act on all trackbar comments at once.
        /// </summary>
        private Group_ArbitraryElements          groupCmnts;
        /// <summary>
        /// Set when a Comment_ToRectangle is caught; every comment menu item acts on it.
        /// </summary>
        private Comment_ToRectangle     cmntPressed;
        private Button_Drawing btnClr_Cmnts , btnFont_Cmnts;
 
        /// <summary>
        /// Text of the info panel built by DefaultView.
        /// </summary>
        private String                      txtInfo = "Menu can be called anywhere\nexcept buttons and list boxes.";
        private Info_Resizable                   info;

        /// <summary>
        /// bRestored becomes true only when every element came back from the registry. bAfterInit
        /// becomes true at the end of OnLoad and guards handlers that would touch btnLogo or
        /// repaint before the elements exist.
        /// </summary>
        private Boolean                     bRestored , bAfterInit;

        public Form_Tuning_Trackbar_Uni(Point ptMouseScreen)
        {
            // Builds the designer menus first; every other element is created later, in OnLoad.
            InitializeComponent();
            ptMouseInit = ptMouseScreen;
            mover = new Mover(this);
            // The form's own font is the starting font, unless the registry supplies another one.
            fntSelected = Font;
            // Derives fntTitleDefault now so that it exists before any group is built.
            FontTitleDefault();
        }



        /// <summary>
        /// Links the form and the trackbar in both directions. OnFormClosing clears TuningForm
        /// again.
        /// </summary>
        public void InitParams( Trackbar_Uni trackbar_src )
        {
            trackbarSrc = trackbar_src;
            trackbarSrc.TuningForm = this;
        }



        /// <summary>
        /// Builds all elements. Either RestoreFromRegistry succeeds, or DefaultView rebuilds
        /// everything; fields half-assigned by an abandoned restore are overwritten. DefaultView
        /// then uses whatever fntSelected holds at that point, which may already be the restored
        /// font.
        /// </summary>
        private void OnLoad(Object sender, EventArgs e )
        {
            RestoreFromRegistry();
            if ( !bRestored )
            {
                DefaultView();
            }
            
            // Runs even after a successful restore, because restored controls hold the values that
            // were saved, not the current trackbar's values; this also creates btnLogo.
            UpdateFormView();
            // Registers the final set of objects. bAfterInit is still false here, so RenewMover
            // does not repaint.
            RenewMover();

            bAfterInit = true;

            // Places the form relative to the mouse point, passing three quarters of the primary
            // monitor's width and height to Auxi_Common.FormPosition.
            Location = Auxi_Common.FormPosition( this, ptMouseInit, 
                SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0 );
        }



        /// <summary>
        /// Closes the element tuning forms first, then detaches from the trackbar, then saves the
        /// layout while all elements still exist.
        /// </summary>
        private void OnFormClosing( Object sender, FormClosingEventArgs e)
        {
            CloseTuningForms();
            trackbarSrc.TuningForm = null;
            SaveIntoRegistry();
        }



        /// <summary>
        /// Recreates the logo at the current client height and copies each trackbar property into
        /// its control. OnLoad and Click_miDefaultView call it after the elements exist.
        /// </summary>
        private void UpdateFormView()
        {
            btnLogo = new Button_Drawing( this, mover, new RectangleF( 1, ClientSize.Height - (fLogoSide+1), fLogoSide, fLogoSide), 
                Auxi_Drawing.Draw_Logo );
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;

            numericNum_Ticks.Value = trackbarSrc.TicksNumber;
            numericLen_Ticks.Value = trackbarSrc.TicksLength;
            numericSpaceTo_Ticks.Value = trackbarSrc.SpaceToTicks;
            // Chained assignment: ShowTicks sets the check box first, and the same value then
            // enables or disables the three tick numerics and the tick color button.
            btnClr_Ticks.Enabled =
                numericNum_Ticks.Enabled =
                numericLen_Ticks.Enabled =
                numericSpaceTo_Ticks.Enabled =
                checkboxShowTicks.Checked = trackbarSrc.ShowTicks;



            // The frame color button is usable only while the frame is shown.
            btnClr_Frame.Enabled = checkboxShowFrame.Checked = trackbarSrc.ShowFrame;



            listboxShape.SelectedIndex = (Int32)trackbarSrc.SliderShape;
            // The direction list shows Up and Down for a slider heading N or S, and Left and Right
            // otherwise.
            if ( trackbarSrc.SliderHeadSide == Side.N || trackbarSrc.SliderHeadSide == Side.S )
            {
                listboxDirection.ChangeText( new String[] { "Up", "Down" } );
            }
            else
            {
                listboxDirection.ChangeText( new String[] { "Left", "Right" } );
            }
            // Integer division by 2 gives the item index. OnMouseUp maps back with index*2 for W
            // or E and index*2+1 for N or S; for example, a side value of 3 gives item 1, and
            // 1*2+1 gives 3 again.
            listboxDirection.SelectedIndex = (Int32)trackbarSrc.SliderHeadSide / 2;
            numericBodyLength_Slider.Value = trackbarSrc.SliderBodyLength;
            numericWidth_Slider.Value = trackbarSrc.SliderWidth;



            // The comment buttons are enabled only when the trackbar has comments. The color and
            // font handlers read Comments[0], and OnMouseUp runs them only for an enabled button.
            btnClr_Cmnts.Enabled = btnFont_Cmnts.Enabled = trackbarSrc.Comments.Count > 0;
        }



        /// <summary>
        /// ClientSize is also set by DefaultView and RestoreFromRegistry before btnLogo exists,
        /// hence the bAfterInit guard.
        /// </summary>
        private void OnClientSizeChanged(Object sender, EventArgs e)
        {
            if (bAfterInit)
            {
                // Keeps the logo 1 pixel above the bottom edge; for a client height of 435 and a
                // side of 20, its top is at 414.
                btnLogo.Location = new PointF(1, ClientSize.Height - (fLogoSide + 1));

                Invalidate();
            }
        }



        private void FontTitleDefault()
        {
            // For a 10-point font, the title font is 11-point italic.
            fntTitleDefault = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, FontStyle.Italic);
        }



        /// <summary>
        /// Builds all four groups and the info panel, then sizes the client area to hold them. The
        /// Ticks group is first built at y 30 only to learn its title height, then moved down so
        /// that its title clears the top space. Frame goes below Ticks, Slider to the right of
        /// Ticks at the same frame top, and Comments below Slider.
        /// </summary>
        private void DefaultView()
        {
            Spaces spaces = new Spaces( this, fntSelected );
            Single svs = spaces.FormSideSpace;
            DefaultView_groupTicks( new PointF( svs, 30 ) );
            Single fTitleHeight = groupTicks.TitleProminence;
            groupTicks.Location = new PointF( svs, spaces.FormTopSpace + fTitleHeight );
            DefaultView_groupFrame( new PointF( svs, groupTicks.Bottom + spaces.VerMin + fTitleHeight ) );
            DefaultView_groupSlider( new PointF( groupTicks.Right + spaces.Hor_betweenFrames, groupTicks.FrameArea.Top ) );
            DefaultView_groupCmnts( new PointF( groupSlider.Left, groupSlider.Bottom + spaces.VerMin + fTitleHeight ) );
            // Shifts the Comments group so its right edge lines up with the Slider group's right
            // edge, keeping its top where it was built.
            groupCmnts.Location = new PointF( groupSlider.Right - groupCmnts.Width, groupCmnts.FrameArea.Top );

            info = new Info_Resizable( this, mover, new PointF( 40, groupFrame.Bottom + spaces.Ver_betweenFrames ), txtInfo );
            info.BackColor = Color.LightYellow;
            // The client area reaches the Slider frame's right edge plus the side space, and the
            // info panel's bottom plus the bottom space.
            ClientSize = Size.Round( new SizeF( groupSlider.FrameArea.Right + spaces.FormSideSpace, info.Bottom + spaces.FormBtmSpace ) );
        }



        /// <summary>
        /// Builds the tick elements around ptLT and then their group. The check box sits 1.5 button
        /// sides to the right of the color button and is centered on it vertically: with nBtnSize
        /// 30, its left is 45 pixels past the button's right edge, and its centre is 15 pixels
        /// below the button's top.
        /// </summary>
        private void DefaultView_groupTicks( PointF ptLT )
        {
            Spaces spaces = new Spaces( this, fntSelected );

            btnClr_Ticks = new Button_Drawing( this, mover, new RectangleF( ptLT.X, ptLT.Y, nBtnSize, nBtnSize ), Auxi_Drawing.ButtonTop_Rainbow );
            btnClr_Ticks.Resizing = Resizing.None;
            checkboxShowTicks = new CheckBox_GR( this, mover,
                new PointF( btnClr_Ticks.Right + nBtnSize * 3 / 2, btnClr_Ticks.Top + nBtnSize / 2 - CheckBox_GR.SquareSide / 2 ), "Show", fntSelected );

            // The numerics form a column that starts one vertical gap below the lower of the check
            // box and the button.
            Single x_ = btnClr_Ticks.Left , y_ = Math.Max( checkboxShowTicks.Bottom, btnClr_Ticks.Bottom ) + spaces.Ver_betweenFrames;
            Single wNumerics = 56 , hNumerics = 26;
            // Ranges come from Trackbar_GR limits, and the starting value from the trackbar.
            numericNum_Ticks = new NumericUpDown_GR( this, mover, new RectangleF( x_, y_, wNumerics, hNumerics ), fntSelected,
                Trackbar_GR.MinimumTicksNumber, Trackbar_GR.MaximumTicksNumber, trackbarSrc.TicksNumber, 1, "Number" );
            numericLen_Ticks = new NumericUpDown_GR( this, mover, new RectangleF( x_, numericNum_Ticks.Bottom + spaces.Ver_betweenFrames, wNumerics, hNumerics ), fntSelected,
                Trackbar_GR.MinimumTicksLength, Trackbar_GR.MaximumTicksLength, trackbarSrc.TicksLength, 1, "Length" );
            // The space to the slider may be 0, unlike the lower limits of the other two tick
            // numerics.
            numericSpaceTo_Ticks = new NumericUpDown_GR( this, mover,
                new RectangleF( x_, numericLen_Ticks.Bottom + spaces.Ver_betweenFrames, wNumerics, hNumerics ), fntSelected, 0, Trackbar_GR.MaximumSpaceToTicks, trackbarSrc.SpaceToTicks, 1, "Space to slider" );

            // Same formula as FontTitleDefault, built as a separate Font for this group.
            Font fntTitle = new Font( fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, FontStyle.Italic );
            GroupParameters grprmsTitle = new GroupParameters( this, fntTitle );
            // The four delegates let the group find the area of its elements, draw them, move them
            // along with the frame and register them in a mover.
            groupTicks = new Group_ArbitraryElements( this, mover, ptLT, grprmsTitle, "Ticks",
                new Delegate_Bounds( ElemsArea_groupTicks ), new Delegate_Draw( DrawElems_groupTicks ), new Delegate_Move( SynchroMove_groupTicks ), new Delegate_IntoMover( IntoMover_groupTicks ) );

            // Tick controls start disabled when ticks are hidden, matching what UpdateFormView and
            // OnMouseUp do.
            checkboxShowTicks.Checked = trackbarSrc.ShowTicks;
            numericNum_Ticks.Enabled = numericLen_Ticks.Enabled = numericSpaceTo_Ticks.Enabled = btnClr_Ticks.Enabled = checkboxShowTicks.Checked;
        }



        /// <summary>
        /// Builds the frame color button and the Show check box at ptLT, then their group, with
        /// titles in fntTitleDefault.
        /// </summary>
        private void DefaultView_groupFrame( PointF ptLT )
        {
            Spaces spaces = new Spaces( this, fntSelected );

            btnClr_Frame = new Button_Drawing( this, mover, new RectangleF( ptLT.X, ptLT.Y, nBtnSize, nBtnSize ), Auxi_Drawing.ButtonTop_Rainbow );
            btnClr_Frame.Resizing = Resizing.None;
            checkboxShowFrame = new CheckBox_GR( this, mover,
                new PointF( btnClr_Frame.Right + nBtnSize * 3 / 2, btnClr_Frame.Top + nBtnSize / 2 - CheckBox_GR.SquareSide / 2 ), "Show", fntSelected );

            GroupParameters grprmsTitle = new GroupParameters( this, fntTitleDefault );
            groupFrame = new Group_ArbitraryElements( this, mover, ptLT, grprmsTitle, "Frame",
                new Delegate_Bounds( ElemsArea_groupFrame ), new Delegate_Draw( DrawElems_groupFrame ), new Delegate_Move( SynchroMove_groupFrame ), new Delegate_IntoMover( IntoMover_groupFrame ) );

            checkboxShowFrame.Checked = trackbarSrc.ShowFrame;
            btnClr_Frame.Enabled = checkboxShowFrame.Checked;
        }



        /// <summary>
        /// Builds both lists, the slider color button and two numerics, then the Slider group at
        /// ptLT. Both lists share one width, measured from the shape names.
        /// </summary>
        private void DefaultView_groupSlider( PointF ptLT )
        {
            Spaces spaces = new Spaces( this, fntSelected );
            // Receives the index of the longest string, which is not needed here.
            Int32 _unused;
            // The item order must follow the SliderShape values, because the selected index is
            // cast straight to and from the shape.
            String[] strs = { "Triangle", "Pentagon" };
            // List width is the longest item's width plus a vertical scroll bar's width plus 8
            // pixels.
            Single wMax = Auxi_Geometry.Strings_MeasureLongest( this, strs, fntSelected, out _unused ).Width + SystemInformation.VerticalScrollBarWidth + 8;
            // The lists are created at x 200 and y 100, independent of ptLT.
            Single x_ = 200;
            listboxShape = new ListBox_GR( this, mover,
                new RectangleF( x_, 100, wMax, 70 ), strs, fntSelected, (Int32)trackbarSrc.SliderShape );
            // Limits each list to its optimal height and applies that height at once.
            listboxShape.MaximumHeightLimit = ListMaxHeight.Optimal;
            listboxShape.OptimalHeight();
            // Puts the label "Shape" on the list's east side.
            listboxShape.SetComment( Side.E, SideAlignment.Left, 4f, "Shape", fntSelected, 0, ForeColor );

            String[] strsHeadSide;
            if ( trackbarSrc.SliderHeadSide == Side.N || trackbarSrc.SliderHeadSide == Side.S )
            {
                strsHeadSide = new String[] { "Up" , "Down" };
            }
            else
            {
                strsHeadSide = new String[] { "Left" , "Right" };
            }

            // Same index mapping as in UpdateFormView.
            Int32 iItem = (Int32)trackbarSrc.SliderHeadSide / 2;
            listboxDirection = new ListBox_GR( this, mover,
                new RectangleF( x_, listboxShape.Bottom + spaces.Ver_betweenFrames, wMax, 70 ), strsHeadSide, fntSelected, iItem );
            listboxDirection.MaximumHeightLimit = ListMaxHeight.Optimal;
            listboxDirection.OptimalHeight();
            listboxDirection.SetComment( Side.E, SideAlignment.Left, 4f, "Direction", fntSelected, 0, ForeColor );

            Single wNumerics = 56 , hNumerics = 26;
            btnClr_Slider = new Button_Drawing( this, mover, new RectangleF( listboxDirection.Left, listboxDirection.Bottom + spaces.Ver_betweenFrames, nBtnSize, nBtnSize ), Auxi_Drawing.ButtonTop_Rainbow );
            btnClr_Slider.Resizing = Resizing.None;
            // The numerics start one button side to the right of the slider color button, with the
            // body length numeric level with the button's top.
            x_ = btnClr_Slider.Right + nBtnSize;
            numericBodyLength_Slider = new NumericUpDown_GR( this, mover,
                new RectangleF( x_, btnClr_Slider.Top, wNumerics, hNumerics ), fntSelected, Trackbar_Uni.MinimumSliderBody, Trackbar_Uni.MaximumSliderBody,
                trackbarSrc.SliderBodyLength, 1, "Body\nlength" );
            numericWidth_Slider = new NumericUpDown_GR( this, mover,
                new RectangleF( x_, numericBodyLength_Slider.Bottom + spaces.Ver_betweenFrames, wNumerics, hNumerics ), fntSelected, Trackbar_Uni.MinimumSliderWidth,
                Trackbar_Uni.MaximumSliderWidth, trackbarSrc.SliderWidth, 2, "Width" );

            groupSlider = new Group_ArbitraryElements( this, mover, ptLT, new GroupParameters( this, fntTitleDefault ), "Slider",
                new Delegate_Bounds( ElemsArea_groupSlider ), new Delegate_Draw( DrawElems_groupSlider ), new Delegate_Move( SynchroMove_groupSlider ), new Delegate_IntoMover( IntoMover_groupSlider ) );
        }



        /// <summary>
        /// Builds the comment color and font buttons 10 pixels inside ptLT, side by side, then
        /// their group with the same 1.1 times italic title font.
        /// </summary>
        private void DefaultView_groupCmnts( PointF ptLT )
        {
            Spaces spaces = new Spaces( this, fntSelected );

            Single yBtns = ptLT.Y + 10;
            btnClr_Cmnts = new Button_Drawing( this, mover, 
                new RectangleF( ptLT.X + 10, yBtns, nBtnSize, nBtnSize ), Auxi_Drawing.ButtonTop_Rainbow );
            btnClr_Cmnts.Resizing = Resizing.None;
            btnFont_Cmnts = new Button_Drawing( this, mover,
                new RectangleF( btnClr_Cmnts.Right + spaces.Hor_betweenFrames, yBtns, nBtnSize, nBtnSize ), Auxi_Drawing.ButtonTop_Letters );
            btnFont_Cmnts.Resizing = Resizing.None;

            Font fntFurtherCommentsTitle = new Font( fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, FontStyle.Italic );
            GroupParameters grprmsFurtherComments =
                new GroupParameters( this, new Single[] { 16, 16, 16, 16 }, fntFurtherCommentsTitle );
            groupCmnts = new Group_ArbitraryElements( this, mover, ptLT, grprmsFurtherComments, "Comments",
                new Delegate_Bounds( ElemsArea_groupCmnts ), new Delegate_Draw( DrawElems_groupCmnts ), new Delegate_Move( SynchroMove_groupCmnts ), new Delegate_IntoMover( IntoMover_groupCmnts ) );

            // With no comments on the trackbar, both buttons start disabled.
            btnClr_Cmnts.Enabled = btnFont_Cmnts.Enabled = trackbarSrc.Comments.Count > 0;
        }



        /// <summary>
        /// The Slider group frames the union of the RectAround rectangles of its five elements. Any
        /// element added to the group must also be added to this method, SynchroMove, DrawElems and
        /// IntoMover.
        /// </summary>
        private RectangleF ElemsArea_groupSlider()
        {
            RectangleF rcfRes = RectangleF.Union(
                RectangleF.Union( RectangleF.Union( RectangleF.Union( listboxShape.RectAround, listboxDirection.RectAround ), numericBodyLength_Slider.RectAround ), numericWidth_Slider.RectAround ), btnClr_Slider.RectAround );
            return rcfRes;
        }



        /// <summary>
        /// Moves each element by the same offset as the group frame, so the layout inside the group
        /// is kept while it is dragged.
        /// </summary>
        private void SynchroMove_groupSlider( Int32 dx , Int32 dy )
        {
            listboxShape.Move( dx , dy );
            listboxDirection.Move( dx , dy );
            numericBodyLength_Slider.Move( dx , dy );
            numericWidth_Slider.Move( dx , dy );
            btnClr_Slider.Move( dx, dy );
        }



        /// <summary>
        /// Called by the group's Draw to paint the elements inside its frame.
        /// </summary>
        private void DrawElems_groupSlider( Graphics grfx)
        {
            listboxShape.Draw( grfx );
            listboxDirection.Draw( grfx );
            numericBodyLength_Slider.Draw( grfx );
            numericWidth_Slider.Draw( grfx );
            btnClr_Slider.Draw( grfx );
        }



        /// <summary>
        /// Inserts the group itself at iPos and then each element at the same position. RenewMover
        /// passes 0.
        /// </summary>
        private void IntoMover_groupSlider( Mover mv , Int32 iPos )
        {
            mv.Insert( iPos, groupSlider );
            listboxShape.IntoMover( mv , iPos );
            listboxDirection.IntoMover( mv, iPos );
            numericBodyLength_Slider.IntoMover( mv, iPos );
            numericWidth_Slider.IntoMover( mv, iPos );
            btnClr_Slider.IntoMover( mv, iPos );
        }



        /// <summary>
        /// Area of the five tick elements; the Ticks group frame is drawn around it.
        /// </summary>
        private RectangleF ElemsArea_groupTicks()
        {
            RectangleF rcfRes = RectangleF.Union( 
                RectangleF.Union( RectangleF.Union( RectangleF.Union( checkboxShowTicks.RectAround, btnClr_Ticks.RectAround ), numericNum_Ticks.RectAround ), numericLen_Ticks.RectAround ), numericSpaceTo_Ticks.RectAround ); 
            return rcfRes;
        }



        /// <summary>
        /// Moves the tick elements with the Ticks group.
        /// </summary>
        private void SynchroMove_groupTicks( Int32 dx , Int32 dy )
        {
            checkboxShowTicks.Move( dx , dy );
            btnClr_Ticks.Move( dx, dy );
            numericNum_Ticks.Move( dx , dy );
            numericLen_Ticks.Move( dx , dy );
            numericSpaceTo_Ticks.Move( dx , dy );
        }



        /// <summary>
        /// Draws the tick elements for the Ticks group.
        /// </summary>
        private void DrawElems_groupTicks( Graphics grfx)
        {
            numericNum_Ticks.Draw( grfx );
            numericLen_Ticks.Draw( grfx );
            numericSpaceTo_Ticks.Draw( grfx );
            checkboxShowTicks.Draw( grfx );
            btnClr_Ticks.Draw( grfx );
        }


        /// <summary>
        /// Registers the Ticks group and its five elements at iPos.
        /// </summary>
        private void IntoMover_groupTicks( Mover mv , Int32 iPos )
        {
            mv.Insert( iPos, groupTicks );
            numericNum_Ticks.IntoMover( mv , iPos );
            numericLen_Ticks.IntoMover( mv , iPos );
            numericSpaceTo_Ticks.IntoMover( mv , iPos );
            checkboxShowTicks.IntoMover( mv , iPos );
            btnClr_Ticks.IntoMover( mv, iPos );
        }



        /// <summary>
        /// Area of the frame check box and the frame color button.
        /// </summary>
        private RectangleF ElemsArea_groupFrame()
        {
            RectangleF rcfRes = RectangleF.Union( checkboxShowFrame.RectAround, btnClr_Frame.RectAround );
            return rcfRes;
        }



        /// <summary>
        /// Moves both frame elements with the Frame group.
        /// </summary>
        private void SynchroMove_groupFrame( Int32 dx , Int32 dy )
        {
            checkboxShowFrame.Move( dx , dy );
            btnClr_Frame.Move( dx, dy );
        }



        /// <summary>
        /// Draws both frame elements for the Frame group.
        /// </summary>
        private void DrawElems_groupFrame( Graphics grfx)
        {
            checkboxShowFrame.Draw( grfx );
            btnClr_Frame.Draw( grfx );
        }



        /// <summary>
        /// Registers the Frame group and its two elements at iPos.
        /// </summary>
        private void IntoMover_groupFrame( Mover mv , Int32 iPos )
        {
            mv.Insert( iPos, groupFrame );
            checkboxShowFrame.IntoMover( mv , iPos );
            btnClr_Frame.IntoMover( mv , iPos );
        }



        /// <summary>
        /// Area of the two comment buttons.
        /// </summary>
        private RectangleF ElemsArea_groupCmnts()
        {
            RectangleF rcfRes = RectangleF.Union( btnFont_Cmnts.RectAround, btnClr_Cmnts.RectAround );
            return rcfRes;
        }



        /// <summary>
        /// Moves both comment buttons with the Comments group.
        /// </summary>
        private void SynchroMove_groupCmnts( Int32 dx , Int32 dy )
        {
            btnClr_Cmnts.Move( dx , dy );
            btnFont_Cmnts.Move( dx , dy );
        }



        /// <summary>
        /// Draws both comment buttons for the Comments group.
        /// </summary>
        private void DrawElems_groupCmnts( Graphics grfx)
        {
            btnClr_Cmnts.Draw( grfx );
            btnFont_Cmnts.Draw( grfx );
        }



        /// <summary>
        /// Registers the Comments group and its two buttons at iPos.
        /// </summary>
        private void IntoMover_groupCmnts( Mover mv , Int32 iPos )
        {
            mv.Insert( iPos, groupCmnts );
            btnClr_Cmnts.IntoMover( mv , iPos );
            btnFont_Cmnts.IntoMover( mv , iPos );
        }



        /// <summary>
        /// Empties the mover and reinserts the logo, info panel and all four groups; each group
        /// also inserts its own elements. This must run after any element object is replaced, or
        /// the new object cannot be caught.
        /// </summary>
        private void RenewMover()
        {
            mover.Clear();

            btnLogo.IntoMover( mover, 0 );
            info.IntoMover( mover, 0 );
            groupTicks.IntoMover( mover, 0 );
            groupFrame.IntoMover( mover, 0 );
            groupSlider.IntoMover( mover, 0 );
            groupCmnts.IntoMover( mover, 0 );

            if (bAfterInit)
            {
                Invalidate();
            }
        }



        /// <summary>
        /// Groups draw their own elements through the DrawElems delegates, so only the logo, the
        /// info panel and the four groups are drawn here.
        /// </summary>
        private void OnPaint(Object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            btnLogo.Draw( grfx );

            info.Draw( grfx );
            groupTicks.Draw( grfx );
            groupFrame.Draw( grfx );
            groupSlider.Draw( grfx );
            groupCmnts.Draw( grfx );
        }



        /// <summary>
        /// Catches the object under the cursor, remembers it in the field for its type and passes
        /// it the press. The stored field is what OnMouseUp and the context menu handlers later act
        /// on.
        /// </summary>
        private void OnMouseDown(Object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;

            if ( mover.Catch( e.Location, e.Button ) )
            {
                GraphicalObject         goCaught = mover.CaughtSource;
                Int32                   iNodeCaught = mover.CaughtNode;
                if ( goCaught is Group_ArbitraryElements)
                {
                    groupPressed = goCaught as Group_ArbitraryElements;
                    groupPressed.Press( e.Location , e.Button , iNodeCaught );
                }
                else if ( goCaught is Button_GR )
                {
                    btnPressed = goCaught as Button_GR;
                    btnPressed.Press( e.Location, e.Button, iNodeCaught );
                    Invalidate();
                }
                else if ( goCaught is CheckBox_GR)
                {
                    checkboxPressed = goCaught as CheckBox_GR;
                    checkboxPressed.Press( e.Location, e.Button , iNodeCaught );
                }
                else if ( goCaught is ListBox_GR )
                {
                    listboxPressed = goCaught as ListBox_GR;
                    listboxPressed.Press( e.Location, e.Button , iNodeCaught );
                }
                else if ( goCaught is NumericUpDown_GR)
                {
                    numericPressed = goCaught as NumericUpDown_GR;
                    numericPressed.Press( e.Location , e.Button , iNodeCaught );
                    Invalidate();
                }
                else if (goCaught is Comment_ToRectangle)
                {
                    cmntPressed = goCaught as Comment_ToRectangle;
                    cmntPressed.Press( e.Location, e.Button, iNodeCaught );
                }
                else if (goCaught is Info_Resizable )
                {
                    info.Press( e.Location, e.Button, iNodeCaught );
                }
             }

            // Reset on every press, so that assigning a menu in OnMouseUp changes the property and
            // raises ContextMenuStripChanged even when the same menu is chosen twice in a row.
            ContextMenuStrip = null;
        }



        /// <summary>
        /// Decides what a release means. Release returns true when an object was caught. A left
        /// release within 3 pixels on a button body, list body or check box is a click that changes
        /// a setting. A numeric reacts to its slider or arrows at any distance. A right release
        /// within 3 pixels picks a context menu, which OnContextMenuChanged shows.
        /// </summary>
        private void OnMouseUp( Object sender, MouseEventArgs e )
        {
            ptMouse_Up = e.Location;
            Double dDistanceTraversed = Auxi_Geometry.Distance( ptMouse_Down, ptMouse_Up );

            Int32 n, iNode;
            Boolean bClick = mover.Release( out n, out iNode );
            if (bClick)
            {
                GraphicalObject     goReleased  = mover.ReleasedSource;
                Int64               iReleased   = goReleased.ID;

                if ( e.Button == MouseButtons.Left )
                {
                    if ( goReleased is Button_GR && btnPressed.Enabled )
                    {
                        // Only a press and release on the button body, at most 3 pixels apart,
                        // counts; a drag of the button does nothing here. The button is found by
                        // comparing IDs.
                        if ( iNode == Button_GR.Node_Body && dDistanceTraversed <= 3.0 )
                        {
                            if ( iReleased == btnClr_Ticks.ID )
                            {
                                ChangeColor_Ticks();
                            }
                            else if ( iReleased == btnClr_Frame.ID )
                            {
                                ChangeColor_Border();
                            }
                            else if ( iReleased == btnClr_Slider.ID )
                            {
                                ChangeColor_Slider();
                            }
                            else if ( iReleased == btnClr_Cmnts.ID )
                            {
                                ChangeColor_Comments();
                            }
                            else if ( iReleased == btnFont_Cmnts.ID )
                            {
                                ChangeFont_Comments();
                            }
                            else if ( iReleased == btnLogo.ID )
                            {
                                ShowAboutLibrary();
                            }
                        }

                        // The pressed look is cleared for any left release on an enabled button,
                        // whether or not it counted as a click.
                        btnPressed.Pressed = false;
                        RenewMover();
                    }
                    else if ( goReleased is ListBox_GR )
                    {
                        if ( listboxPressed.Enabled && iNode == ListBox_GR.Node_Body && dDistanceTraversed <= 3.0 )
                        {
                            listboxPressed.SelectByPoint( e.Location );
                            Int32 iSelected = listboxPressed.SelectedIndex;
                            if ( iReleased == listboxShape.ID )
                            {
                                // The shape is written only when the selection differs, but
                                // UpdateSourceForm below is called either way.
                                if ( iSelected != (Int32)trackbarSrc.SliderShape )
                                {
                                    trackbarSrc.SliderShape = (SliderShape)iSelected;
                                }
                            }
                            else
                            {
                                // The current orientation is kept. A W or E slider gets index*2,
                                // any other gets index*2+1; choosing item 0 for an N or S slider
                                // gives the side value 1.
                                if ( trackbarSrc.SliderHeadSide == Side.W || trackbarSrc.SliderHeadSide == Side.E)
                                {
                                    trackbarSrc.SliderHeadSide = (Side)( iSelected * 2 );
                                }
                                else
                                {
                                    trackbarSrc.SliderHeadSide = (Side)( iSelected * 2 + 1 );
                                }
                            }
                            UpdateSourceForm();
                        }

                        Invalidate();
                    }
                    else if ( goReleased is NumericUpDown_GR )
                    {
                        if ( numericPressed.Enabled )
                        {
                            // Release ends the numeric's drag whatever node was pressed. A value
                            // change is copied only for the slider node or an arrow node.
                            numericPressed.Release();
                            if ( iNode == NumericUpDown_GR.Node_Slider ||
                                iNode == NumericUpDown_GR.Node_ArrowUp ||
                                iNode == NumericUpDown_GR.Node_ArrowDown)
                            {
                                Invalidate();

                                if (iReleased == numericNum_Ticks.ID)
                                {
                                    trackbarSrc.TicksNumber = numericNum_Ticks.Value;
                                }
                                else if (iReleased == numericLen_Ticks.ID)
                                {
                                    trackbarSrc.TicksLength = numericLen_Ticks.Value;
                                }
                                else if (iReleased == numericSpaceTo_Ticks.ID)
                                {
                                    trackbarSrc.SpaceToTicks = numericSpaceTo_Ticks.Value;
                                }
                                else if (iReleased == numericBodyLength_Slider.ID)
                                {
                                    trackbarSrc.SliderBodyLength = numericBodyLength_Slider.Value;
                                }
                                else
                                {
                                    trackbarSrc.SliderWidth = numericWidth_Slider.Value;
                                }

                                UpdateSourceForm();
                            }
                        }
                    }
                    else if ( goReleased is CheckBox_GR && dDistanceTraversed <= 3.0 )
                    {
                        // The check box state is toggled here, not by CheckBox_GR itself; the new
                        // state drives both the trackbar and the enabled state of the related
                        // controls.
                        Boolean bNowChecked = checkboxPressed.Checked = !( checkboxPressed.Checked );

                        if ( iReleased == checkboxShowTicks.ID )
                        {
                            numericSpaceTo_Ticks.Enabled = 
                                numericLen_Ticks.Enabled = 
                                numericNum_Ticks.Enabled = 
                                btnClr_Ticks.Enabled = bNowChecked;

                            trackbarSrc.ShowTicks = bNowChecked;
                        }
                        else
                        {
                            btnClr_Frame.Enabled = bNowChecked;

                            trackbarSrc.ShowFrame = bNowChecked;
                        }

                        UpdateSourceForm();
                        Invalidate();
                    }
                }
                else if ( e.Button == MouseButtons.Right && dDistanceTraversed <= 3.0 )
                {
                    // Buttons and list boxes get no menu, as the info text says.
                    if (goReleased is Group_ArbitraryElements)
                    {
                        this.ContextMenuStrip = menuOnGroup;
                    }
                    else if ( goReleased is CheckBox_GR )
                    {
                        this.ContextMenuStrip = menuOnCheckBox;
                    }
                    else if ( goReleased is NumericUpDown_GR )
                    {
                        this.ContextMenuStrip = menuOnNumeric;
                    }
                    else if ( goReleased is Comment_ToRectangle )
                    {
                        this.ContextMenuStrip = menuOnComment;
                    }
                    else if ( goReleased is Info_Resizable )
                    {
                        this.ContextMenuStrip = menuOnInfo;
                    }
                }
            }
            else if ( e.Button == MouseButtons.Right && dDistanceTraversed <= 3.0 )
            {
                // A right click on empty space opens the font and default-view menu.
                this.ContextMenuStrip = menuOnEmpty;
            }
        }
 


        /// <summary>
        /// Raises Changed with the form as sender; with no subscribers nothing happens.
        /// </summary>
        private void UpdateSourceForm()
        {
            if ( changed != null )
            {
                changed( this, new EventArgs() );
            }
        }



        /// <summary>
        /// Move returns true only while an object is being dragged, so the form is repainted only
        /// then.
        /// </summary>
        private void OnMouseMove(Object sender, MouseEventArgs e)
        {
            if (mover.Move(e.Location))
            {
                Invalidate();
            }
        }



        /// <summary>
        /// Each group recalculates its frame from its elements' current areas; needed after an
        /// element's font or size changes.
        /// </summary>
        private void UpdateAllGroups()
        {
            groupTicks.Update();

            groupSlider.Update();

            groupFrame.Update();

            groupCmnts.Update();
        }



        /// <summary>
        /// Shows the menu at the press point in screen coordinates. Null, set on each mouse down,
        /// is ignored. Open element tuning forms are closed first.
        /// </summary>
        private void OnContextMenuChanged( Object sender, EventArgs e )
        {
            if (ContextMenuStrip != null)
            {
                CloseTuningForms();
                ContextMenuStrip.Show( this.PointToScreen( ptMouse_Down ) );
            }
        }



        /// <summary>
        /// Closes tuning forms opened through Modify for the info panel, check boxes, numerics and
        /// groups; the lists and buttons open none here.
        /// </summary>
        private void CloseTuningForms()
        {
            info.CloseTuningForm();
            checkboxShowTicks.CloseTuningForm();
            numericNum_Ticks.CloseTuningForm();
            numericLen_Ticks.CloseTuningForm();
            numericSpaceTo_Ticks.CloseTuningForm();
            checkboxShowFrame.CloseTuningForm();
            numericBodyLength_Slider.CloseTuningForm();
            numericWidth_Slider.CloseTuningForm();
            groupTicks.CloseTuningForm();
            groupSlider.CloseTuningForm();
            groupFrame.CloseTuningForm();
            groupCmnts.CloseTuningForm();
        }



        /// <summary>
        /// Passed to every Modify call, so each change made in a tuning form refits the group
        /// frames and repaints.
        /// </summary>
        private void ParamsChanged( Object sender, EventArgs ea )
        {
            UpdateAllGroups();
            Invalidate();
        }



        /// <summary>
        /// The dialog starts at the current tick pen color; on Cancel the trackbar is left
        /// untouched and Changed is not raised.
        /// </summary>
        private void ChangeColor_Ticks()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = trackbarSrc.TicksPen.Color;

            if ( cd.ShowDialog() == DialogResult.OK )
            {
                trackbarSrc.TicksPen.Color = cd.Color;
                UpdateSourceForm();
            }
        }



        /// <summary>
        /// Same pattern for the frame color.
        /// </summary>
        private void ChangeColor_Border()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = trackbarSrc.FrameColor;

            if ( cd.ShowDialog() == DialogResult.OK )
            {
                trackbarSrc.FrameColor = cd.Color;
                UpdateSourceForm();
            }
        }



        /// <summary>
        /// Same pattern for the slider color.
        /// </summary>
        private void ChangeColor_Slider()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = trackbarSrc.SliderColor;

            if ( cd.ShowDialog() == DialogResult.OK )
            {
                trackbarSrc.SliderColor = cd.Color;
                UpdateSourceForm();
            }
        }



        /// <summary>
        /// Starts from the first comment's color and applies the chosen color to every comment.
        /// Reached only while the button is enabled, which requires at least one comment.
        /// </summary>
        private void ChangeColor_Comments()
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = trackbarSrc.Comments[0].Color;

            if ( cd.ShowDialog() == DialogResult.OK )
            {
                foreach ( Comment_toRectangle_Uni cmnt in trackbarSrc.Comments )
                {
                    cmnt.Color = cd.Color;
                }
                UpdateSourceForm();
            }
        }



        /// <summary>
        /// Starts from the first comment's font and applies the chosen font to every comment; same
        /// precondition as the color handler.
        /// </summary>
        private void ChangeFont_Comments()
        {
            FontDialog fd = new FontDialog();
            fd.Font = trackbarSrc.Comments[0].Font;

            if ( fd.ShowDialog() == DialogResult.OK )
            {
                foreach ( Comment_toRectangle_Uni cmnt in trackbarSrc.Comments )
                {
                    cmnt.Font = fd.Font;
                }
                UpdateSourceForm();
            }
        }



        /// <summary>
        /// Opens the library's about box modally at the logo centre, converted to screen
        /// coordinates.
        /// </summary>
        private void ShowAboutLibrary()
        {
            Form_AboutLibrary faboutLibrary = new Form_AboutLibrary(PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
            faboutLibrary.ShowDialog();
        }



        /// <summary>
        /// Opens the tuning form of the group caught at the last press, at the release point.
        /// </summary>
        private void Click_miModify_Group( Object sender, EventArgs e )
        {
            groupPressed.Modify( new EventHandler( ParamsChanged ), PointToScreen( ptMouse_Up ) );
        }



        /// <summary>
        /// Rebuilds the pressed group and its elements at the group's current location, replacing
        /// the field objects, then reregisters everything so that the new objects can be caught. A
        /// group that is not Ticks, Frame or Slider is taken to be Comments.
        /// </summary>
        private void Click_miDefaultView_Group( Object sender, EventArgs e )
        {
            Int64 iGroup = groupPressed.ID;
            PointF ptLT = groupPressed.Location;
            if ( iGroup == groupTicks.ID )
            {
                DefaultView_groupTicks( ptLT );
            }
            else if ( iGroup == groupFrame.ID )
            {
                DefaultView_groupFrame( ptLT );
            }
            else if ( iGroup == groupSlider.ID )
            {
                DefaultView_groupSlider( ptLT );
            }
            else
            {
                DefaultView_groupCmnts( ptLT );
            }

            RenewMover();
        }



        /// <summary>
        /// Updates the groups and repaints once more after Modify returns, besides the updates made
        /// through ParamsChanged.
        /// </summary>
        private void Click_miModify_CheckBox( Object sender, EventArgs e )
        {
            checkboxPressed.Modify( new EventHandler( ParamsChanged ), PointToScreen( ptMouse_Up ) );
            UpdateAllGroups();
            Invalidate();
        }



        /// <summary>
        /// Same as the check box case, for the numeric caught at the last press.
        /// </summary>
        private void Click_miModify_Numeric( Object sender, EventArgs e )
        {
            numericPressed.Modify( new EventHandler( ParamsChanged ), PointToScreen( ptMouse_Up ) );
            UpdateAllGroups();
            Invalidate();
        }



        /// <summary>
        /// Sets the check mark from the pressed comment each time the menu opens; the item is found
        /// by its designer name.
        /// </summary>
        private void Opening_menuOnComment( Object sender, System.ComponentModel.CancelEventArgs e )
        {
            ToolStripItemCollection tsic = menuOnComment.Items;
            ( tsic[ "miHorizontal_Cmnt" ] as ToolStripMenuItem ).Checked = cmntPressed.Horizontal;
        }


        
        /// <summary>
        /// A new font can change the comment's size, so the group frames are refitted before
        /// repainting.
        /// </summary>
        private void Click_miFont_Cmnt( Object sender, EventArgs e )
        {
            FontDialog fd = new FontDialog();
            fd.Font = cmntPressed.Font;

            if ( fd.ShowDialog() == DialogResult.OK )
            {
                cmntPressed.Font = fd.Font;
                UpdateAllGroups();
                Invalidate();
            }
        }



        /// <summary>
        /// Color does not change size, so only a repaint is needed.
        /// </summary>
        private void Click_miColor_Cmnt( Object sender, EventArgs e )
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = cmntPressed.Color;

            if ( cd.ShowDialog() == DialogResult.OK )
            {
                cmntPressed.Color = cd.Color;
                Invalidate();
            }
        }



        /// <summary>
        /// Opens the basis selection at the release point, starting from the comment's current text
        /// basis; Cancel keeps the old one.
        /// </summary>
        private void Click_miAnchorPoint( object sender, EventArgs e )
        {
            Form_BasisPointSelection formAnchorPoint = new Form_BasisPointSelection( PointToScreen( ptMouse_Up ), cmntPressed.TextBasis );
            if ( formAnchorPoint.ShowDialog() == DialogResult.OK )
            {
                cmntPressed.TextBasis = formAnchorPoint.SelectedBasis;
            }
        }



        /// <summary>
        /// Only sets the comment horizontal; the item never turns it back.
        /// </summary>
        private void Click_miHorizontal_Cmnt( object sender, EventArgs e )
        {
            cmntPressed.Horizontal = true;
            UpdateAllGroups();
            Invalidate();
        }



        private void Click_miModify_Info(object sender, EventArgs e)
        {
            info.Modify( new EventHandler( ParamsChanged ), PointToScreen( ptMouse_Up ) );
        }



        /// <summary>
        /// Applies the chosen font to the info panel, check boxes, numerics, lists and all group
        /// titles; the buttons show no text. The titles receive fntSelected itself, while the
        /// recomputed fntTitleDefault is used by groups built later through the per-group default
        /// view.
        /// </summary>
        private void Click_miFont( object sender, EventArgs e )
        {
            FontDialog fd = new FontDialog();
            fd.Font = fntSelected;

            if ( fd.ShowDialog() == DialogResult.OK )
            {
                fntSelected = fd.Font;
                FontTitleDefault();
                info.Font = fntSelected;
                checkboxShowTicks.Font = fntSelected;
                numericNum_Ticks.Font = fntSelected;
                numericLen_Ticks.Font = fntSelected;
                numericSpaceTo_Ticks.Font = fntSelected;
                checkboxShowFrame.Font = fntSelected;
                listboxShape.Font = fntSelected;
                listboxDirection.Font = fntSelected;
                numericBodyLength_Slider.Font = fntSelected;
                numericWidth_Slider.Font = fntSelected;
                groupTicks.TitleFont = fntSelected;
                groupFrame.TitleFont = fntSelected;
                groupSlider.TitleFont = fntSelected;
                groupCmnts.TitleFont = fntSelected;
                UpdateAllGroups();
                Invalidate();
            }
        }



        /// <summary>
        /// The same sequence as OnLoad without the registry step: rebuild, copy the trackbar
        /// values, reregister.
        /// </summary>
        private void Click_miDefaultView( object sender, EventArgs e )
        {
            DefaultView();
            UpdateFormView();
            RenewMover();
        }



        /// <summary>
        /// Writes the layout under HKEY_CURRENT_USER. The main value comes first, then each element
        /// under its own name; these names must match those RestoreFromRegistry reads. Any
        /// exception is swallowed, so a failed save only means the default view next time. The key
        /// is closed in the finally block.
        /// </summary>
        private void SaveIntoRegistry()
        {
            String keyPath =Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;

            RegistryKey  rk = null;
            try
            {
                rk = Registry.CurrentUser.CreateSubKey(keyPath);
                if ( rk != null )
                {
                    // For example: "823", "637", "435", then the font name, its size in points and
                    // its style as an integer.
                    rk.SetValue( nameMain, new String[] { m_version.ToString(), ClientSize.Width.ToString() , ClientSize.Height.ToString() ,
                                                          fntSelected.Name , fntSelected.SizeInPoints.ToString() ,((Int32)fntSelected.Style).ToString()},
                                           RegistryValueKind.MultiString );

                    //Values of Info
                    info.IntoRegistry( rk, "Info" );

                    //Values of Ticks
                    groupTicks.IntoRegistry( rk , "groupTicks");
                    checkboxShowTicks.IntoRegistry( rk , "checkboxShowTicks");
                    btnClr_Ticks.IntoRegistry( rk, "btnClr_Ticks");
                    numericNum_Ticks.IntoRegistry( rk, "numericNum_Ticks");
                    numericLen_Ticks.IntoRegistry( rk, "numericLen_Ticks");
                    numericSpaceTo_Ticks.IntoRegistry( rk, "numericSpaceTo_Ticks");

                    //Values of Frame
                    groupFrame.IntoRegistry( rk , "groupFrame");
                    checkboxShowFrame.IntoRegistry( rk, "checkboxShowFrame");
                    btnClr_Frame.IntoRegistry( rk, "btnClr_Frame");

                    //Values of Slider
                    groupSlider.IntoRegistry( rk , "groupSlider");
                    listboxShape.IntoRegistry( rk , "listboxShape");
                    listboxDirection.IntoRegistry( rk , "listboxDirection");
                    numericBodyLength_Slider.IntoRegistry( rk, "numericBodyLength_Slider");
                    numericWidth_Slider.IntoRegistry( rk, "numericWidth_Slider");
                    btnClr_Slider.IntoRegistry( rk, "btnClr_Slider" );

                    //Values of Comments
                    groupCmnts.IntoRegistry( rk , "groupCmnts");
                    btnClr_Cmnts.IntoRegistry( rk , "btnClr_Cmnts");
                    btnFont_Cmnts.IntoRegistry( rk , "btnFont_Cmnts");
                }
            }
            catch
            {
            }
            finally
            {
                if (rk != null)
                {
                    rk.Close();
                }
            }
        }



        /// <summary>
        /// Rebuilds every element from the registry. It returns at the first missing or invalid
        /// piece and leaves bRestored false, so OnLoad falls back to DefaultView. A first string
        /// that does not convert to a number throws, and the catch below leads to the same outcome.
        /// </summary>
        private void RestoreFromRegistry()
        {
            String keyPath =Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;

            RegistryKey rk = null;
            try
            {
                rk = Registry.CurrentUser.OpenSubKey(keyPath);
                if ( rk != null )
                {
                    String[] strMain = (String[])rk.GetValue( nameMain );

                    // Saved data is rejected unless it has exactly six strings and the version
                    // 823.
                    if ( strMain == null || strMain.Length != 6 || Convert.ToInt32( strMain[ 0 ] ) != 823 )
                    {
                        return;
                    }

                    // Items 1 and 2 give the client size; the font is read starting at item 3.
                    ClientSize = Auxi_Convert.ToSize( strMain, 1 );
                    Font fntRestored = Auxi_Convert.ToFont( strMain, 3 );

                    //Restoring Info
                    info = Info_Resizable.FromRegistry( this, mover, rk, "Info" );
                    if (info == null || fntRestored == null )
                    {
                        return;
                    }
                    // fntSelected is replaced only after both the info panel and the font came
                    // back.
                    fntSelected = fntRestored;

                    // Recomputed so that groups rebuilt later from the group menu get titles
                    // matching the restored font.
                    FontTitleDefault();

                    //Restoring Ticks
                    checkboxShowTicks = CheckBox_GR.FromRegistry( this, mover, rk, "checkboxShowTicks");
                    btnClr_Ticks = Button_Drawing.FromRegistry( this, mover, rk, "btnClr_Ticks", Auxi_Drawing.ButtonTop_Rainbow );
                    numericNum_Ticks = NumericUpDown_GR.FromRegistry( this, mover, rk, "numericNum_Ticks");
                    numericLen_Ticks = NumericUpDown_GR.FromRegistry( this, mover, rk, "numericLen_Ticks");
                    numericSpaceTo_Ticks = NumericUpDown_GR.FromRegistry( this, mover, rk, "numericSpaceTo_Ticks");
                    // The tick elements are checked before their group is read, so the group is
                    // built only when all five exist.
                    if ( checkboxShowTicks == null || btnClr_Ticks == null || numericNum_Ticks == null || numericLen_Ticks == null || numericSpaceTo_Ticks == null )
                    {
                        return;
                    }
                    groupTicks = Group_ArbitraryElements.FromRegistry( this, mover, rk , "groupTicks",
                        new Delegate_Bounds( ElemsArea_groupTicks ), new Delegate_Draw( DrawElems_groupTicks ), new Delegate_Move( SynchroMove_groupTicks ), new Delegate_IntoMover( IntoMover_groupTicks ) );
                    // The group's delegates read the element fields assigned just above.
                    if ( groupTicks == null ){ return; }

                    //Restoring Frame
                    checkboxShowFrame = CheckBox_GR.FromRegistry( this, mover, rk, "checkboxShowFrame");
                    btnClr_Frame = Button_Drawing.FromRegistry( this, mover, rk, "btnClr_Frame", Auxi_Drawing.ButtonTop_Rainbow );
                    if ( checkboxShowFrame == null || btnClr_Frame == null )
                    {
                        return;
                    }
                    groupFrame = Group_ArbitraryElements.FromRegistry( this, mover, rk , "groupFrame",
                        new Delegate_Bounds( ElemsArea_groupFrame ), new Delegate_Draw( DrawElems_groupFrame ), new Delegate_Move( SynchroMove_groupFrame ), new Delegate_IntoMover( IntoMover_groupFrame ) );
                    if ( groupFrame == null ) { return; }

                    //Restoring Slider
                    listboxShape = ListBox_GR.FromRegistry( this, mover, rk , "listboxShape");
                    listboxDirection = ListBox_GR.FromRegistry( this, mover, rk , "listboxDirection");
                    numericBodyLength_Slider = NumericUpDown_GR.FromRegistry( this, mover, rk, "numericBodyLength_Slider");
                    numericWidth_Slider = NumericUpDown_GR.FromRegistry( this, mover, rk, "numericWidth_Slider");
                    btnClr_Slider = Button_Drawing.FromRegistry( this, mover, rk, "btnClr_Slider", Auxi_Drawing.ButtonTop_Rainbow );
                    // All five slider elements must exist before the Slider group is read.
                    if ( listboxShape == null || listboxDirection == null || numericBodyLength_Slider == null || numericWidth_Slider == null || btnClr_Slider == null )
                    {
                        return;
                    }
                    groupSlider = Group_ArbitraryElements.FromRegistry( this, mover, rk , "groupSlider",
                        new Delegate_Bounds( ElemsArea_groupSlider ), new Delegate_Draw( DrawElems_groupSlider ), new Delegate_Move( SynchroMove_groupSlider ), new Delegate_IntoMover( IntoMover_groupSlider ) );
                    if ( groupSlider == null ) { return; }

                    //Restoring further comments
                    btnClr_Cmnts = Button_Drawing.FromRegistry( this, mover, rk, "btnClr_Cmnts", Auxi_Drawing.ButtonTop_Rainbow );
                    btnFont_Cmnts = Button_Drawing.FromRegistry( this, mover, rk, "btnFont_Cmnts", Auxi_Drawing.ButtonTop_Letters );
                    groupCmnts = Group_ArbitraryElements.FromRegistry( this, mover, rk, "groupCmnts",
                        new Delegate_Bounds( ElemsArea_groupCmnts ), new Delegate_Draw( DrawElems_groupCmnts ), new Delegate_Move( SynchroMove_groupCmnts ), new Delegate_IntoMover( IntoMover_groupCmnts ) );
                    if ( groupCmnts == null ) { return; }

                    // Reached only when every group came back; OnLoad then skips DefaultView.
                    bRestored = true;
                }
            }
            catch
            {
            }
            finally
            {
                if (rk != null)
                {
                    // The key is closed on every path, including the early returns.
                    rk.Close();
                }
            }
        }
    }
}

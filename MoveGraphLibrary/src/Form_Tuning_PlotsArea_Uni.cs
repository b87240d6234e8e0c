/*
 * Lets the user tune how a PlotsArea_Uni looks: background color and transparency, the frame, the
 * horizontal and vertical grids, which segments are shown, and the ordered list of pen colors.
 * Every element on the form is a movable graphical object registered in one Mover. OnMouseDown
 * catches an object through the mover. OnMouseUp then acts on it by type and ID: it either writes
 * a new value into plotSrc and raises Changed, or assigns a context menu, which
 * OnContextMenuChanged then shows. InitParams must follow the constructor, since it builds or
 * restores every element, and OnFormClosing saves the layout back to the current user's registry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
  public class Form_Tuning_PlotsArea_Uni : Form
  {
    /// <summary>
    /// Written as the first item of the "Main" registry value; RestoreFromRegistry accepts saved
    /// data only when that item equals this number exactly, so changing it makes every earlier
    /// saved layout fall back to DefaultView.
    /// </summary>
    int m_version = 823; /* Form_Tuning_PlotsArea_Univerm != 8.23  --- restoring from registry is impossible... */
    /// <summary>
    /// Appended to the path from Auxi_DLL_Internal.PathDefinedByExecutable to form the HKCU subkey
    /// that both SaveIntoRegistry and RestoreFromRegistry use, so the two must agree on it.
    /// </summary>
    const String strAddRegKey = "Form_Tuning_PlotsArea_Uni";
    /// <summary>
    /// Name of a multi-string value with exactly six items: version, client width, client height,
    /// font name, font size in points and font style as an integer.
    /// </summary>
    const String nameMain = "Main";

    /// <summary>
    /// Title color for the Background and Segments group titles and for the three checkboxes that
    /// head the frame and grid groups in the default view.
    /// </summary>
    Color clrTitleDefault = SystemColors.Highlight;
    /// <summary>
    /// Side in pixels of the square logo button, which sits 1 pixel from the left and bottom edges
    /// of the client area.
    /// </summary>
    const float fLogoSide = 20;
    /// <summary>
    /// Screen point passed to the constructor; OnLoad uses it to place the form.
    /// </summary>
    Point ptMouseInit;
    const String txtInfo =
                        "Color samples can be moved and changed;\n" +
                        "this changes the view of functions.\n" +
                        "Menu can be called on many elements and\n" +
                        "at empty places.  There are different menus\n" +
                        "for color samples and between them.";
    /// <summary>
    /// Side in pixels of every color button; also used for offsets, e.g. the background color
    /// button starts nBtnSize * 3 / 2 = 45 pixels left of the trackbar frame.
    /// </summary>
    const int nBtnSize = 30;
    /// <summary>
    /// Number of dash style strips; OnMouseUp also clamps the strip index of all three selectors
    /// with this value, which matches stripsNumGrid.
    /// </summary>
    const int stripsNumFrame = 5;
    const int stripsNumGrid = 5;
    /// <summary>
    /// Largest distance in pixels between mouse down and mouse up that still counts as a click
    /// rather than a drag; down at (10,10) and up at (12,12) gives about 2.83, a click, while up at
    /// (13,13) gives about 4.24, not a click.
    /// </summary>
    const double maxDistance = 3;

    /// <summary>
    /// Raised by UpdateSourceForm after each change written into plotSrc, so the owner can redraw
    /// the plot area.
    /// </summary>
    public event EventHandler Changed;

    /// <summary>
    /// The plot area being tuned; set by InitParams, read by UpdateFormView and written by the
    /// mouse and menu handlers.
    /// </summary>
    PlotsArea_Uni plotSrc;
    /// <summary>
    /// fntSelected is the font for texts and layout spacing, starting as the form font and changed
    /// by the Font menu item; fntTitleDefault is always derived from it by FontTitleDefault.
    /// </summary>
    Font fntSelected, fntTitleDefault;
    /// <summary>
    /// Holds every movable object of the form; RenewMover refills it whenever elements are
    /// recreated.
    /// </summary>
    Mover mover;
    /// <summary>
    /// ptMouse_Down serves the click distance, the strip choice, the menu position and the pen
    /// insertion index; ptMouse_Up places the tuning forms opened from menus.
    /// </summary>
    Point ptMouse_Down, ptMouse_Up;

    //                         captured by mouse children
    Group_Uni groupPressed;
    Button_Uni btnPressed;
    CheckBox_Uni checkboxPressed;
    LineStyleSelector_Uni selectorPressed;
    Comment_toRectangle_Uni cmntPressed;
    RadioButton_GR radiobtnPressed;
    //                         ------------------------

    Button_Drawing_Uni btnLogo;          

    /// <summary>
    /// Background group: a color button, a trackbar holding the transparency coefficient, and a
    /// checkbox that ties the background to the surrounding color and disables the other two when
    /// checked.
    /// </summary>
    Group_Uni groupBack;
    Button_Drawing_Uni btnClr_Back;
    Trackbar_Uni trackbar;
    CheckBox_Uni checkboxAsAround_Back;

    /// <summary>
    /// Editable row of pen color samples; every structural change to it is copied into
    /// plotSrc.Pens.
    /// </summary>
    PensReordering pensReorder;
    /// <summary>
    /// Index of the pen sample that was right-clicked; the change color and delete menu items use
    /// it.
    /// </summary>
    int iLinePressed;

    /// <summary>
    /// Frame group; its checkbox switches the frame on and enables the color button and the dash
    /// style selector together.
    /// </summary>
    Group_Uni groupFrame;
    CheckBox_Uni checkboxFrame;
    Button_Drawing_Uni btnClr_Frame;
    LineStyleSelector_Uni selectorStyle_Frame;

    Group_Uni groupVerGrid;
    CheckBox_Uni checkboxVerGrid;
    Button_Drawing_Uni btnClr_VerGrid;
    LineStyleSelector_Uni selectorStyle_VerGrid;

    Group_Uni groupHorGrid;
    CheckBox_Uni checkboxHorGrid;
    Button_Drawing_Uni btnClr_HorGrid;
    LineStyleSelector_Uni selectorStyle_HorGrid;

    /// <summary>
    /// Radio buttons whose selected index is cast directly to SegmentLocation.
    /// </summary>
    Group_RadioButtons groupSegments;

    Info_Resizable info;

    /// <summary>
    /// bRestored becomes true only when every element was read from the registry. bAfterInit
    /// becomes true at the end of InitParams and guards OnClientSizeChanged and the repaint in
    /// RenewMover, because ClientSize is set in DefaultView and in restore before btnLogo exists.
    /// </summary>
    bool bRestored, bAfterInit;

    /// <summary>
    /// Owns the context menus, so Dispose releases them with the form.
    /// </summary>
    System.ComponentModel.IContainer components;
    /// <summary>
    /// One context menu per kind of object; OnMouseUp assigns the matching one to ContextMenuStrip
    /// and OnContextMenuChanged shows it.
    /// </summary>
    ContextMenuStrip menuOnGroup;
    ToolStripMenuItem miModify_GroupArbitrary;
    ToolStripSeparator toolStripSeparator3;
    ToolStripMenuItem miDefaultView_GroupArbitrary;
    ContextMenuStrip menuOnRadioGroup;
    ToolStripMenuItem miModify_groupRadio;
    ToolStripSeparator toolStripSeparator4;
    ToolStripMenuItem miDefaultView_GroupRadio;
    ContextMenuStrip menuOnLine;
    ToolStripMenuItem miChangeColor_Line;
    ToolStripMenuItem miDelete_Line;
    ContextMenuStrip menuBetweenLines;
    ToolStripMenuItem miAdd_Line;
    ContextMenuStrip menuOnCheckBox;
    ToolStripMenuItem miModify_CheckBox;
    ContextMenuStrip menuOnComment;
    ToolStripMenuItem miFont_Cmnt;
    ToolStripMenuItem miColor_Cmnt;
    ContextMenuStrip menuOnInfo;
    ToolStripMenuItem miModify_Info;
    ContextMenuStrip menuOnEmpty;
    ToolStripMenuItem miFont;
    ToolStripSeparator toolStripSeparator1;
    ToolStripMenuItem miDefaultView_Form;

    /// <summary>
    /// Builds only the menus and the empty mover. The visible elements are created later by
    /// InitParams, which has to run before the form is painted, because OnPaint draws those
    /// elements.
    /// </summary>
    public Form_Tuning_PlotsArea_Uni(Point ptMouseScreen)
    {      
      InitializeComponent();
      ptMouseInit = ptMouseScreen;
      mover = new Mover(this);
      fntSelected = this.Font;
      // Derives the title font from the form font, since fntTitleDefault is used by the default
      // view of every group.
      FontTitleDefault();
    }

    /// <summary>
    /// The order matters. Restore first. If any element is missing, DefaultView builds all of them
    /// anew. UpdateFormView then overwrites element states with the current plotSrc values. Last,
    /// the mover is filled.
    /// </summary>
    public void InitParams(PlotsArea_Uni plot_src)
    {
      plotSrc = plot_src;
      // May stop midway and leave some fields assigned; in that case bRestored stays false and
      // DefaultView replaces every element.
      RestoreFromRegistry();
      if (!bRestored)
      {
        DefaultView();
      }
      // Runs after both branches, so values stored in the registry for checkboxes, trackbar and
      // selectors never override the actual state of plotSrc.
      UpdateFormView();
      RenewMover();
      bAfterInit = true;
    }

    void OnLoad(object sender, EventArgs e)
    {
      // Passes the mouse point and three quarters of the primary monitor size to
      // Auxi_Common.FormPosition; on a 1920 by 1080 monitor that is 1440 by 810.
      this.Location = Auxi_Common.FormPosition(this, ptMouseInit, 
                                SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
                                SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
    }

    //                                       ----------------------------

    void UpdateFormView()//          "after initialization or result of default view"
    {
      // Recreated on every call and anchored to the current client height; with a height of 481
      // its top is 481 - 21 = 460.
      btnLogo = new Button_Drawing_Uni(this, mover, new RectangleF(1, ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide), Auxi_Drawing.Draw_Logo);
      btnLogo.Resizing = Resizing.None;
      btnLogo.Movable = false;      
      // "groupBack"
      trackbar.Coefficient = Auxi_Colours.Transparency(plotSrc.BackColor);
      checkboxAsAround_Back.Checked = plotSrc.BackAsAround;
      // The background color and transparency are editable only while the "As around" checkbox is
      // cleared.
      btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;
      // "groupFrame"
      selectorStyle_Frame.SelectedStrip = (int)plotSrc.FrameStyle;
      checkboxFrame.Checked = plotSrc.ShowFrame;
      // The color button and style selector follow the checkbox, so a hidden frame cannot be
      // edited.
      btnClr_Frame.Enabled = selectorStyle_Frame.Enabled = checkboxFrame.Checked;
      // "groupVerGrid"
      checkboxVerGrid.Checked = plotSrc.ShowVerGrid;
      btnClr_VerGrid.Enabled = selectorStyle_VerGrid.Enabled = checkboxVerGrid.Checked;
      // "groupHorGrid"
      checkboxHorGrid.Checked = plotSrc.ShowHorGrid;
      btnClr_HorGrid.Enabled = selectorStyle_HorGrid.Enabled = checkboxHorGrid.Checked;
      // "pensReorder"
      pensReorder.SetPens(plotSrc.Pens);      
    }

    /// <summary>
    /// Closes the child tuning forms first, then clears the plot's reference to this form, then
    /// saves the layout while every element still exists.
    /// </summary>
    void OnFormClosing(object sender, FormClosingEventArgs e)
    {
      CloseTuningForms();

      plotSrc.TuningForm = null;
      SaveIntoRegistry();
    }

    //                                       ------------------------

    void OnClientSizeChanged(object sender, EventArgs e)
    {
      // ClientSize is changed in DefaultView and in restore before btnLogo is created, so the
      // handler must do nothing until InitParams has finished.
      if (bAfterInit)
      {
        // Keeps the logo pinned to the lower left corner when the form is resized.
        btnLogo.Location = new PointF(1, ClientSize.Height - (fLogoSide + 1));
        this.Invalidate(); // on Paint
      }
    }

    void FontTitleDefault()
    {
      // Ten percent larger than fntSelected and bold italic; a 10 point font gives an 11 point
      // title font.
      fntTitleDefault = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, FontStyle.Bold | FontStyle.Italic);
    }

    //                                       ------------------------
    //                          DefaultView() set positions with fntSelected font

    void DefaultView()
    {
      // Lays out a left column (Background, Segments, pens) and a right column (Frame, Horizontal
      // grid, Vertical grid), then puts the info element below both and sizes the client area
      // around everything.
      Spaces ss = new Spaces(this, fntSelected);
      float xLeft = ss.FormSideSpace;

      // The Background group is first built at a provisional point only to learn its title
      // prominence, then moved so that its title clears the form top space.
      DefaultView_groupBack(new PointF(xLeft, 30));
      float frameTitleProminence = groupBack.TitleProminence;
      // The vertical gap adds the title prominence so the next group's title, which stands above
      // its frame, does not overlap the group above.
      float verInterval = ss.Ver_betweenFrames + frameTitleProminence;
      groupBack.Location = new PointF(xLeft, ss.FormTopSpace + frameTitleProminence);
      DefaultView_groupSegments(new PointF(xLeft, groupBack.Bottom + verInterval));
      // The right column starts at the right edge of the wider of the two left groups plus the
      // horizontal gap.
      float horInterval = Math.Max(groupBack.Right, groupSegments.Right) + ss.Hor_betweenFrames;
      DefaultView_groupFrame(new PointF(horInterval, groupBack.RectAround.Top));
      DefaultView_groupHorGrid(new PointF(horInterval, groupFrame.Bottom + ss.Ver_betweenFrames));
      DefaultView_groupVerGrid(new PointF(horInterval, groupHorGrid.Bottom + ss.Ver_betweenFrames));
      // The pens row is 60 pixels high. Its top is the lower of two points: just below the
      // Segments group, or 60 pixels above the bottom of the Vertical grid group, which lines its
      // bottom up with that group.
      float dy = 60;
      pensReorder = new PensReordering(this, mover,
        new RectangleF(xLeft, Math.Max(groupSegments.Bottom + ss.Ver_betweenFrames, groupVerGrid.Bottom - dy), groupBack.Width, dy),
        new RectRange(60, 400, 40, 400), null);
      // The info element starts at x = 40, below whichever of the pens row and the Vertical grid
      // group ends lower.
      info = new Info_Resizable(this, mover, new PointF(40, Math.Max(pensReorder.Bottom, groupVerGrid.Bottom) + ss.Ver_betweenFrames), txtInfo, fntSelected, ForeColor, Color.Yellow);
      // Width reaches the farther right of the Horizontal grid group and the info element; height
      // reaches the bottom of the info element, each plus the form margins.
      ClientSize = Size.Round(new SizeF(
        Math.Max(groupHorGrid.Right, info.Right) + ss.FormSideSpace,
        info.Bottom + ss.FormBtmSpace ));
    }

    /// <summary>
    /// Elements are created at arbitrary points, the group frame is computed around them, and the
    /// whole group is placed at ptLT last.
    /// </summary>
    void DefaultView_groupBack(PointF ptLT)
    {
      Spaces ss = new Spaces(this, fntSelected);
      double coefTransp = Auxi_Colours.Transparency(plotSrc.BackColor);
      // Trackbar at (60,100), 140 pixels long, starting at the current transparency of the
      // background color.
      trackbar = new Trackbar_Uni(this, mover, Side.N, new PointF(60, 100), 140, coefTransp);
      // Labels at the coefficient positions 0 and 1 and a title at 0.5, all in fntSelected.
      trackbar.AddComment(0, 6, TextBasis.N, "0", fntSelected, 0, ForeColor);
      trackbar.AddComment(1, 6, TextBasis.N, "1", fntSelected, 0, ForeColor);
      trackbar.AddComment(0.5, 6, TextBasis.N, "Transparency", fntSelected, 0, ForeColor);
      // Trackbar labels are kept from rotating.
      foreach (Comment_toRectangle_Uni cmt in trackbar.Comments) { cmt.Rotatable = false; }
      // Color button of nBtnSize square, its top level with the trackbar frame and its left edge
      // 45 pixels left of it.
      btnClr_Back = new Button_Drawing_Uni(this, mover,
        new RectangleF(trackbar.FrameArea.Left - nBtnSize * 3 / 2, trackbar.FrameArea.Top, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Back.Resizing = Resizing.None;
      checkboxAsAround_Back = new CheckBox_Uni(this, mover, new PointF(btnClr_Back.RectAround.Left, trackbar.RectAround.Bottom + ss.Ver_betweenFrames), "As around", fntSelected);
      {
        // The elements must already exist here, because the frame is the union of their areas,
        // widened by 12 pixels on each side by Inflate.
        RectangleF rcDrivingArea = ElemsArea_groupBack();
        rcDrivingArea.Inflate(12, 12);
        // The group is given five delegates from this form, which it uses to measure, draw, move,
        // limit and register its elements.
        groupBack = new Group_Uni(this, mover, rcDrivingArea, "Background",
                                  ElemsArea_groupBack, DrawElems_groupBack, SynchroMove_groupBack, FrameChanged_groupBack, IntoMover_groupBack);
        // Only this group and the Segments group have a visible title; the other three pass an
        // empty title and use their heading checkbox instead.
        groupBack.TitleFont = fntTitleDefault;
        groupBack.TitleColor = clrTitleDefault;
      }
      checkboxAsAround_Back.Checked = plotSrc.BackAsAround;
      btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;
      // Marks the three elements as children of this group by its ID.
      btnClr_Back.ParentID = trackbar.ParentID = checkboxAsAround_Back.ParentID = groupBack.ID;
      groupBack.ElementsLimitByFrame();
      groupBack.Location = ptLT;
    }

    void DefaultView_groupFrame(PointF ptLT)
    {
      Spaces ss = new Spaces(this, fntSelected);
      // Created at an arbitrary point, in the title font and color, because it serves as the
      // group's heading.
      checkboxFrame = new CheckBox_Uni(this, mover, new PointF(50, 120), "Frame", fntTitleDefault);
      checkboxFrame.Color = clrTitleDefault;
      // Selector just right of the checkbox, 100 pixels wide, and tall enough to cover the
      // checkbox height, a minimal gap and one color button.
      selectorStyle_Frame = new LineStyleSelector_Uni(this, mover, 
        new RectangleF(checkboxFrame.Right + ss.Hor_betweenFrames, checkboxFrame.Top, 100, checkboxFrame.Height + ss.VerMin + nBtnSize),
        new RectRange(50, 240, 40, 240), LineDir.Ver, stripsNumFrame, (int)plotSrc.FrameStyle);
      // Color button under the checkbox: its bottom matches the selector's bottom and it ends one
      // gap left of the selector.
      btnClr_Frame = new Button_Drawing_Uni(this, mover,
        new RectangleF(selectorStyle_Frame.Left - (nBtnSize + ss.Hor_betweenFrames), selectorStyle_Frame.Bottom - nBtnSize, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Frame.Resizing = Resizing.None;
      {
        RectangleF rcDrivingArea = ElemsArea_groupFrame();
        rcDrivingArea.Inflate(12, 12);
        // Empty title, since the checkbox acts as the heading.
        groupFrame = new Group_Uni(this, mover, rcDrivingArea, "", ElemsArea_groupFrame, DrawElems_groupFrame, SynchroMove_groupFrame, FrameChanged_groupFrame, IntoMover_groupFrame);
      }
      checkboxFrame.Checked = plotSrc.ShowFrame;
      btnClr_Frame.Enabled = selectorStyle_Frame.Enabled = checkboxFrame.Checked;
      btnClr_Frame.ParentID = selectorStyle_Frame.ParentID = checkboxFrame.ParentID = groupFrame.ID;
      groupFrame.ElementsLimitByFrame();
      groupFrame.Location = ptLT;
    }

    void DefaultView_groupHorGrid(PointF ptLT)
    {
      Spaces ss = new Spaces(this, fntSelected);
      checkboxHorGrid = new CheckBox_Uni(this, mover, new PointF(50, 120), "Horizontal\ngrid", fntTitleDefault);
      checkboxHorGrid.Color = clrTitleDefault;
      // Unlike the other two selectors, this one is a fixed 100 by 70 and uses horizontal lines.
      selectorStyle_HorGrid = new LineStyleSelector_Uni(this, mover,
        new RectangleF(checkboxHorGrid.Right + ss.Hor_betweenFrames, checkboxHorGrid.Top, 100, 70),
        new RectRange(50, 240, 40, 240), LineDir.Hor, stripsNumGrid, (int)plotSrc.HorGridStyle);
      // The button top is whichever is lower: just under the checkbox, or the selector bottom
      // minus one button size; this keeps it from overlapping the two-line checkbox text.
      btnClr_HorGrid = new Button_Drawing_Uni(this, mover,
        new RectangleF(selectorStyle_HorGrid.Left - (nBtnSize + ss.Hor_betweenFrames),
        Math.Max(checkboxHorGrid.Bottom + ss.VerMin, selectorStyle_HorGrid.Bottom - nBtnSize), nBtnSize, nBtnSize),
        Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_HorGrid.Resizing = Resizing.None;
      {
        RectangleF rcDrivingArea = ElemsArea_groupHorGrid();
        rcDrivingArea.Inflate(12, 12);
        groupHorGrid = new Group_Uni(this, mover, rcDrivingArea, "", ElemsArea_groupHorGrid, DrawElems_groupHorGrid, SynchroMove_groupHorGrid, FrameChanged_groupHorGrid, IntoMover_groupHorGrid);
      }
      checkboxHorGrid.Checked = plotSrc.ShowHorGrid;
      btnClr_HorGrid.Enabled = selectorStyle_HorGrid.Enabled = checkboxHorGrid.Checked;
      btnClr_HorGrid.ParentID = selectorStyle_HorGrid.ParentID = checkboxHorGrid.ParentID = groupHorGrid.ID;
      groupHorGrid.ElementsLimitByFrame();
      groupHorGrid.Location = ptLT;
    }
    void DefaultView_groupVerGrid(PointF ptLT)
    {
      Spaces ss = new Spaces(this, fntSelected);
      checkboxVerGrid = new CheckBox_Uni(this, mover, new PointF(50, 120), "Vertical\ngrid", fntTitleDefault);
      checkboxVerGrid.Color = clrTitleDefault;
      // Sized and placed like the frame selector, with vertical lines and the current vertical
      // grid style selected.
      selectorStyle_VerGrid = new LineStyleSelector_Uni(this, mover,
        new RectangleF(checkboxVerGrid.Right + ss.Hor_betweenFrames, checkboxVerGrid.Top, 100, checkboxVerGrid.Height + ss.VerMin + nBtnSize),
        new RectRange(50, 240, 40, 240), LineDir.Ver, stripsNumGrid, (int)plotSrc.VerGridStyle);
      btnClr_VerGrid = new Button_Drawing_Uni(this, mover,
        new RectangleF(selectorStyle_VerGrid.Left - (nBtnSize + ss.Hor_betweenFrames), selectorStyle_VerGrid.Bottom - nBtnSize, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_VerGrid.Resizing = Resizing.None;
      {
        RectangleF rcDrivingArea = ElemsArea_groupVerGrid();
        rcDrivingArea.Inflate(12, 12);
        groupVerGrid = new Group_Uni(this, mover, rcDrivingArea, "", ElemsArea_groupVerGrid, DrawElems_groupVerGrid, SynchroMove_groupVerGrid, FrameChanged_groupVerGrid, IntoMover_groupVerGrid);
      }
      checkboxVerGrid.Checked = plotSrc.ShowVerGrid;
      btnClr_VerGrid.Enabled = selectorStyle_VerGrid.Enabled = checkboxVerGrid.Checked;
      btnClr_VerGrid.ParentID = selectorStyle_VerGrid.ParentID = checkboxVerGrid.ParentID = groupVerGrid.ID;
      groupVerGrid.ElementsLimitByFrame();
      groupVerGrid.Location = ptLT;
    }

    void DefaultView_groupSegments(PointF ptLT)
    {
      GroupGeneralParams ggp_Seg = new GroupGeneralParams(this, fntTitleDefault, clrTitleDefault);
      // The string order fixes the index mapping: 0 for both ends in view, 1 for at least one end,
      // 2 for all; the initial choice comes from plotSrc.SegmentsToShow.
      groupSegments = new Group_RadioButtons(this, mover, ptLT, ggp_Seg, "Segments to show", new String[] {"Both ends in view", "At least one end in view", "All" }, fntSelected, (int)plotSrc.SegmentsToShow);
    }

    //                                       ------------------------

    RectangleF ElemsArea_groupBack() { return RectangleF.Union(RectangleF.Union(btnClr_Back.RectAround, trackbar.RectAround), checkboxAsAround_Back.RectAround); }
    /// <summary>
    /// Shifts all three elements by the same offset so the group moves as one piece.
    /// </summary>
    void SynchroMove_groupBack(int dx, int dy) { btnClr_Back.Move(dx, dy); checkboxAsAround_Back.Move(dx, dy); trackbar.Move(dx, dy); }
    void DrawElems_groupBack(Graphics grfx) { trackbar.Draw(grfx); checkboxAsAround_Back.Draw(grfx); btnClr_Back.Draw(grfx); }
    /// <summary>
    /// Gives each element the new frame rectangle as its limit area.
    /// </summary>
    void FrameChanged_groupBack(RectangleF rc) { btnClr_Back.AreaOfLimit = rc; trackbar.AreaOfLimit = rc; checkboxAsAround_Back.AreaOfLimit = rc; }
    /// <summary>
    /// Registers the group and its three elements at the same position iPos.
    /// </summary>
    void IntoMover_groupBack(Mover mv, int iPos) { mv.Insert(iPos, groupBack); trackbar.IntoMover(mv, iPos); checkboxAsAround_Back.IntoMover(mv, iPos); btnClr_Back.IntoMover(mv, iPos); }

    /// <summary>
    /// The Frame, Horizontal grid and Vertical grid groups repeat the Background pattern, each with
    /// its checkbox, color button and style selector.
    /// </summary>
    RectangleF ElemsArea_groupFrame() { return RectangleF.Union(RectangleF.Union(checkboxFrame.RectAround, btnClr_Frame.RectAround), selectorStyle_Frame.RectAround); }
    void SynchroMove_groupFrame(int dx, int dy) { checkboxFrame.Move(dx, dy); btnClr_Frame.Move(dx, dy); selectorStyle_Frame.Move(dx, dy); }
    void DrawElems_groupFrame(Graphics grfx) { selectorStyle_Frame.Draw(grfx); checkboxFrame.Draw(grfx); btnClr_Frame.Draw(grfx); }
    void FrameChanged_groupFrame(RectangleF rc) { selectorStyle_Frame.AreaOfLimit = rc; checkboxFrame.AreaOfLimit = rc; btnClr_Frame.AreaOfLimit = rc; }    
    void IntoMover_groupFrame(Mover mv, int iPos) { mv.Insert(iPos, groupFrame); selectorStyle_Frame.IntoMover(mv, iPos); checkboxFrame.IntoMover(mv, iPos); btnClr_Frame.IntoMover(mv, iPos); }

    RectangleF ElemsArea_groupHorGrid() { return RectangleF.Union(RectangleF.Union(checkboxHorGrid.RectAround, btnClr_HorGrid.RectAround), selectorStyle_HorGrid.RectAround); }
    void SynchroMove_groupHorGrid(int dx, int dy) { checkboxHorGrid.Move(dx, dy); btnClr_HorGrid.Move(dx, dy); selectorStyle_HorGrid.Move(dx, dy); }
    void DrawElems_groupHorGrid(Graphics grfx) { selectorStyle_HorGrid.Draw(grfx); checkboxHorGrid.Draw(grfx); btnClr_HorGrid.Draw(grfx); }
    void FrameChanged_groupHorGrid(RectangleF rc) { selectorStyle_HorGrid.AreaOfLimit = rc; checkboxHorGrid.AreaOfLimit = rc; btnClr_HorGrid.AreaOfLimit = rc; }
    void IntoMover_groupHorGrid(Mover mv, int iPos) { mv.Insert(iPos, groupHorGrid); selectorStyle_HorGrid.IntoMover(mv, iPos); checkboxHorGrid.IntoMover(mv, iPos); btnClr_HorGrid.IntoMover(mv, iPos); }

    RectangleF ElemsArea_groupVerGrid() { return RectangleF.Union(RectangleF.Union(checkboxVerGrid.RectAround, btnClr_VerGrid.RectAround), selectorStyle_VerGrid.RectAround); }
    void SynchroMove_groupVerGrid(int dx, int dy) { checkboxVerGrid.Move(dx, dy); btnClr_VerGrid.Move(dx, dy); selectorStyle_VerGrid.Move(dx, dy); }
    void DrawElems_groupVerGrid(Graphics grfx) { selectorStyle_VerGrid.Draw(grfx); checkboxVerGrid.Draw(grfx); btnClr_VerGrid.Draw(grfx); }
    void FrameChanged_groupVerGrid(RectangleF rc) { selectorStyle_VerGrid.AreaOfLimit = rc; checkboxVerGrid.AreaOfLimit = rc; btnClr_VerGrid.AreaOfLimit = rc; }  
    void IntoMover_groupVerGrid(Mover mv, int iPos) { mv.Insert(iPos, groupVerGrid); selectorStyle_VerGrid.IntoMover(mv, iPos); checkboxVerGrid.IntoMover(mv, iPos); btnClr_VerGrid.IntoMover(mv, iPos); }

    //                                       ------------------------

    void RenewMover()
    {
      // Elements are recreated by default view, restore and font changes, so the mover is cleared
      // and every top-level object is inserted again at position 0.
      mover.Clear();
      info.IntoMover(mover, 0);
      btnLogo.IntoMover(mover, 0);
      groupBack.IntoMover(mover, 0);
      groupFrame.IntoMover(mover, 0);
      groupVerGrid.IntoMover(mover, 0);
      groupHorGrid.IntoMover(mover, 0);
      groupSegments.IntoMover(mover, 0);
      pensReorder.IntoMover(mover, 0);
      // Skipped during InitParams, which runs before the form is shown.
      if (bAfterInit) { this.Invalidate(); }
    }

    /// <summary>
    /// Draws the same eight top-level objects that RenewMover registers; each group draws its own
    /// elements through its DrawElems delegate.
    /// </summary>
    void OnPaint(object sender, PaintEventArgs e)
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

    //                                       ------------------------

    void OnMouseDown(object sender, MouseEventArgs e)
    {
      // Kept for the click distance in OnMouseUp and as the anchor for context menus.
      ptMouse_Down = e.Location;
      // When an object is caught, CaughtSource gives the object and CaughtNode the part of it
      // under the cursor.
      if (mover.Catch(e.Location, e.Button))
      {
        GraphicalObject go = mover.CaughtSource;
        int iNode = mover.CaughtNode;

        if (go is Group_Uni)
        {
          // Stored for the group menu items, which act on the group pressed last.
          groupPressed = go as Group_Uni; 
          groupPressed.Press(e.Location, e.Button, iNode);
        }

        else if (go is Button_Uni)
        {
          btnPressed = go as Button_Uni; 
          btnPressed.Press(e.Location, e.Button, iNode);         
          // Repaints at once because a pressed button is drawn differently.
          this.Invalidate();
        }

        else if (go is Trackbar_Uni)
        {
          // The form has only one trackbar, one radio group, one pens row and one info element, so
          // those branches use the fields directly.
          trackbar.Press(e.Location, e.Button, iNode);
        }

        else if (go is CheckBox_Uni)
        {
          checkboxPressed = go as CheckBox_Uni; 
          checkboxPressed.Press(e.Location, e.Button, iNode);
        }

        else if (go is LineStyleSelector_Uni)
        {
          selectorPressed = go as LineStyleSelector_Uni; 
          selectorPressed.Press(e.Location, e.Button, iNode);
        }

        else if (go is Comment_toRectangle_Uni)
        {
          cmntPressed = go as Comment_toRectangle_Uni;
          cmntPressed.Press(e.Location, e.Button, iNode);
        }

        else if (go is Group_RadioButtons)
        {
          groupSegments.Press(e.Location, e.Button, iNode);
        }

        else if (go is RadioButton_GR)
        {
          radiobtnPressed = go as RadioButton_GR;
          radiobtnPressed.Press(e.Location, e.Button, iNode);
        }

        else if (go is PensReordering)
        {
          pensReorder.Press(e.Location, e.Button, iNode);
        }

        else if (go is Info_Resizable)
        {
          info.Press(e.Location, e.Button, iNode);
        }
      }

      // Cleared on every press so that the assignment in OnMouseUp always changes the property and
      // raises ContextMenuStripChanged; the null change is ignored by the handler.
      this.ContextMenuStrip = null;
    }

    void OnMouseUp(object sender, MouseEventArgs e)
    {
      ptMouse_Up = e.Location;
      // Straight-line distance between press and release, compared with maxDistance to tell a
      // click from a drag.
      double distMove = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

      int iNodeReleased, iNodePressedNow;
      // Returns false when nothing was caught; the right-click branch at the end then offers the
      // menu for empty places.
      if (mover.Release(out iNodeReleased, out iNodePressedNow))
      {
        GraphicalObject go = mover.ReleasedSource;
        long goID = go.ID;

        if (e.Button == MouseButtons.Left)
        {
          //                                     move
          if (go is PensReordering)
          {
            // When this returns true the plot receives the new pen list, DefineCover is called on
            // the plot and Changed is raised; the row is repainted either way.
            if (pensReorder.Release(iNodePressedNow))        
            {
              plotSrc.Pens = pensReorder.Pens;
              plotSrc.DefineCover();
              UpdateSourceForm();
            }
            this.Invalidate();
            return;            
          }

          //                                     click
          if (go is Button_Uni && btnPressed.Enabled)
          {
            // Only a release on the button body within maxDistance counts as a click; the button
            // ID then picks the action.
            if (iNodePressedNow == Button_Uni.Node_Body && distMove <= maxDistance)
            {
              if (goID == btnClr_Back.ID) { ChangeBackColor();}
              else if (goID == btnClr_Frame.ID) { ChangeFrameColor(); }
              else if (goID == btnClr_VerGrid.ID) { ChangeVerGridColor(); }
              else if (goID == btnClr_HorGrid.ID) { ChangeHorGridColor(); }
              else if (goID == btnLogo.ID) { ShowAboutLibrary(); }              
            }
            // The pressed state is cleared even when the release was not a click, and RenewMover
            // repaints.
            btnPressed.Pressed = false;
            RenewMover();
            return;
          }

          if (go is CheckBox_Uni && checkboxPressed.Enabled && distMove <= maxDistance)
          {
            // Toggles the checkbox and keeps the new state for the branch chosen by ID.
            bool bChecked = checkboxPressed.Checked = !checkboxPressed.Checked;
            if (goID == checkboxAsAround_Back.ID)
            {           
              btnClr_Back.Enabled = trackbar.Enabled = !bChecked;
              plotSrc.BackAsAround = bChecked;
              // When checked, the background takes the surrounding color and the trackbar is moved
              // to that color's transparency; Changed is raised only in this case.
              if (checkboxAsAround_Back.Checked)
              {
                plotSrc.BackColor = plotSrc.ColorAround;
                double dTransp = Auxi_Colours.Transparency(plotSrc.BackColor);
                trackbar.Coefficient = dTransp;
                UpdateSourceForm();
              }
            }
            else if (goID == checkboxFrame.ID)
            {             
              // Each of the three heading checkboxes enables or disables its own color button and
              // selector and switches the matching line on the plot.
              btnClr_Frame.Enabled = selectorStyle_Frame.Enabled = bChecked;
              plotSrc.ShowFrame = bChecked;
              UpdateSourceForm();
            }
            else if (goID == checkboxVerGrid.ID)
            {             
              btnClr_VerGrid.Enabled = selectorStyle_VerGrid.Enabled = bChecked;
              plotSrc.ShowVerGrid = bChecked;
              UpdateSourceForm();
            }
            else if (goID == checkboxHorGrid.ID)
            {              
              btnClr_HorGrid.Enabled = selectorStyle_HorGrid.Enabled = bChecked;
              plotSrc.ShowHorGrid = bChecked;
              UpdateSourceForm();
            }
            this.Invalidate();
            return;
          }

          if (go is LineStyleSelector_Uni && selectorPressed.Enabled && distMove <= maxDistance)
          {
            // Only the selector body picks a style; the strip is computed from the press point,
            // not the release point.
            if (iNodePressedNow == LineStyleSelector_Uni.Node_Body)
            {
              int iStrip = Auxi_Geometry.StripOfPointInRectangle(Rectangle.Round(selectorPressed.RectAround), selectorPressed.StripsNumber, selectorPressed.LineDirection, ptMouse_Down);
              // Clamps the index to 0 through 4, so a point on the edge that yields -1 or 5 still
              // gives Solid or DashDotDot and never reaches DashStyle.Custom.
              iStrip = Math.Min(Math.Max(0, iStrip), stripsNumFrame - 1);
              if (goID == selectorStyle_Frame.ID) { plotSrc.FrameStyle = (System.Drawing.Drawing2D.DashStyle)iStrip; }
              else if (goID == selectorStyle_VerGrid.ID) { plotSrc.VerGridStyle = (System.Drawing.Drawing2D.DashStyle)iStrip; }
              else if (goID == selectorStyle_HorGrid.ID) { plotSrc.HorGridStyle = (System.Drawing.Drawing2D.DashStyle)iStrip; }
              UpdateSourceForm();
              // The selection is updated after the plot, so the drawn strip always matches the
              // stored style.
              selectorPressed.SelectedStrip = iStrip;
              this.Invalidate();
              return;
            }
          }

          if (go is RadioButton_GR && radiobtnPressed.Enabled  && distMove <= maxDistance)
          {            
            // Finds the clicked button's index in the group by its ID; clicking "All" gives 2.
            int iRadioBtn = groupSegments.ButtonSearch(goID);
            plotSrc.SegmentsToShow = (SegmentLocation)iRadioBtn;
            UpdateSourceForm();
            groupSegments.SelectButton(iRadioBtn);
            this.Invalidate();
            return;
          }
        }

        else if (e.Button == MouseButtons.Right && distMove <= maxDistance)
        {        
          // Right clicks pick a menu by object type; groups are tested first, so a click on a
          // group frame never gets an element menu.
          if (go is Group_Uni) { this.ContextMenuStrip = menuOnGroup; return; }
          if (go is Group_RadioButtons) { this.ContextMenuStrip = menuOnRadioGroup; return; }
          if (go is PensReordering)
          {
            // Nodes below PensNumber are the pen samples themselves and get the line menu; only
            // the last node gets the insert menu, and any other node gets none. With 4 pens, nodes
            // 0 to 3 open the line menu.
            if (iNodePressedNow < pensReorder.PensNumber) { iLinePressed = iNodePressedNow; this.ContextMenuStrip = menuOnLine; return; }
            if (iNodePressedNow == pensReorder.NodesCount - 1) { this.ContextMenuStrip = menuBetweenLines; return; }
          }
          else
          {
            if (go is CheckBox_Uni) { this.ContextMenuStrip = menuOnCheckBox; return; }
            if (go is Comment_toRectangle_Uni) { this.ContextMenuStrip = menuOnComment; return; }
            if (go is Info_Resizable) { this.ContextMenuStrip = menuOnInfo; return; }
          }
        }
      }

      else if (e.Button == MouseButtons.Right && distMove <= maxDistance)
      {        
        // A right click on no object offers the font and whole-form default view menu.
        this.ContextMenuStrip = menuOnEmpty; 
      }
    }

    /// <summary>
    /// Tells the owner that plotSrc has just been changed.
    /// </summary>
    void UpdateSourceForm()
    {
      if (Changed != null) { Changed(this, new EventArgs()); }
    }
    
    void OnMouseMove(object sender, MouseEventArgs e)
    {
      // True only while an object is caught and has moved.
      if (mover.Move(e.Location))
      {
        GraphicalObject go = mover.CaughtSource;
        int iNode = mover.CaughtNode;
        // While the slider is dragged the background alpha is recomputed from the trackbar
        // coefficient and sent to the plot, so it updates live.
        if (go is Trackbar_Uni && iNode == Trackbar_Uni.Node_Slider)
        {
          Color colorNew = Auxi_Colours.TransparentColor(plotSrc.BackColor, trackbar.Coefficient);
          plotSrc.BackColor = colorNew;
          UpdateSourceForm();
        }
        else if (go is RadioButton_GR) { groupSegments.Update(); }
        this.Invalidate();
      }
    }

    //                                       ------------------------

    void OnContextMenuChanged(object sender, EventArgs e)
    {
      // Closes open tuning forms and shows the menu at the press point, converted to screen
      // coordinates.
      if (this.ContextMenuStrip != null) { CloseTuningForms(); this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down)); }
      // 'this.ContextMenuStrip' is reset (null) before showing context menu; due to security (closing it when run out of menu/form)
    }

    // Form_Tuning_PlotsArea_Uni-specific      --------------------

    void CloseTuningForms()
    {
      // Closes the tuning forms of the info element, the four checkboxes and the five groups.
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
    /// Passed as the callback to the Modify calls, so the form redraws when a tuning form changes
    /// an element.
    /// </summary>
    void ParamsChanged(object sender, EventArgs ea) // call from tuning forms; out of 'On Paint''
    {
      UpdateAllGroups();
      this.Invalidate();
    }

    void UpdateAllGroups()
    {
      // Of all groups, only the radio group needs an update after a font or parameter change.
      groupSegments.Update();
    }

    //                                       ------------------------

    void ShowAboutLibrary()
    {
      // Opens the library's about dialog modally, centered on the logo button.
      Form_AboutLibrary frmAbout = new Form_AboutLibrary(this.PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
      frmAbout.ShowDialog();
    }

    void ChangeBackColor()
    {
      ColorDialog clrDialog = new ColorDialog();      
      clrDialog.Color = plotSrc.BackColor; // so, default color (when there's no choice) will be current  OR  default transparency
      if (clrDialog.ShowDialog() == DialogResult.OK)
      {
        Color colorChosen = clrDialog.Color;
        // The chosen color gets the transparency currently set on the trackbar, so picking a color
        // does not reset the transparency.
        Color colorNew = Auxi_Colours.TransparentColor(colorChosen, trackbar.Coefficient);
        plotSrc.BackColor = colorNew;
        UpdateSourceForm();
      }
    }

    void ChangeFrameColor()
    {
      ColorDialog clrDialog = new ColorDialog();
      // Frame and grid colors are copied as chosen, with no transparency applied.
      clrDialog.Color = plotSrc.FrameColor;
      if (clrDialog.ShowDialog() == DialogResult.OK)
      {
        plotSrc.FrameColor = clrDialog.Color;
        UpdateSourceForm();
      }
    }

    void ChangeVerGridColor()
    {
      ColorDialog clrDialog = new ColorDialog();
      clrDialog.Color = plotSrc.VerGridColor;
      if (clrDialog.ShowDialog() == DialogResult.OK)
      {
        plotSrc.VerGridColor = clrDialog.Color;
        UpdateSourceForm();
      }
    }

    void ChangeHorGridColor()
    {
      ColorDialog clrDialog = new ColorDialog();
      clrDialog.Color = plotSrc.HorGridColor;
      if (clrDialog.ShowDialog() == DialogResult.OK)
      {
        plotSrc.HorGridColor = clrDialog.Color;
        UpdateSourceForm();
      }
    }

    void Click_miModify_group(object sender, EventArgs e)
    {
      // Opens the tuning form of the group pressed last, placed at the release point.
      groupPressed.Modify(ParamsChanged, this.PointToScreen(ptMouse_Up));      
    }

    /// <summary>
    /// Rebuilds only the pressed group, keeping its current location; the Segments group has its
    /// own handler.
    /// </summary>
    void Click_miDefaultView_group(object sender, EventArgs e)
    {
      long goID = groupPressed.ID;
      PointF ptLT = groupPressed.Location;
      if (goID == groupBack.ID) { DefaultView_groupBack(ptLT); }
      else if (goID == groupFrame.ID) { DefaultView_groupFrame(ptLT); }
      else if (goID == groupVerGrid.ID) { DefaultView_groupVerGrid(ptLT); }
      else if (goID == groupHorGrid.ID) { DefaultView_groupHorGrid(ptLT); }
      // The group and its elements are new objects, so the mover must be refilled.
      RenewMover();
    }

    void Click_miModify_groupRadio(object sender, EventArgs e)
    {
      // Changes here only need a repaint, not the update that ParamsChanged performs.
      groupSegments.Modify(RadioGroupChanged, this.PointToScreen(ptMouse_Up));
    }

    void RadioGroupChanged(object sender, EventArgs ea)
    {
      this.Invalidate();
    }

    void Click_miDefaultView_groupRadio(object sender, EventArgs e)
    {
      PointF ptLT = groupSegments.Location;
      // Rebuilds the radio group at its current place with the plot's current choice selected.
      DefaultView_groupSegments(ptLT);
      RenewMover();
    }
    
    void Click_miChangeColor_Line(object sender, EventArgs e)
    {
      ColorDialog clrDialog = new ColorDialog();
      // Starts the dialog with the color of the pen sample that was right-clicked.
      clrDialog.Color = pensReorder.GetPenColor(iLinePressed);
      if (clrDialog.ShowDialog() == DialogResult.OK)
      {
        pensReorder.SetPenColor(iLinePressed, clrDialog.Color);
        // A color change goes through ChangePen and leaves the pen count alone, so DefineCover is
        // not called here, unlike delete and add.
        plotSrc.ChangePen(iLinePressed, clrDialog.Color);
        this.Invalidate();
        UpdateSourceForm();
      }
    }
    
    void Click_miDelete_Line(object sender, EventArgs e)
    {      
      // Removes the sample that was right-clicked; the shorter list then replaces plotSrc.Pens.
      pensReorder.RemovePen(iLinePressed);
      this.Invalidate();
      plotSrc.Pens = pensReorder.Pens;
      plotSrc.DefineCover();
      UpdateSourceForm();
    }
   
    void Click_miAdd_Line(object sender, EventArgs e)
    {            
      ColorDialog clrDialog = new ColorDialog();
      if (clrDialog.ShowDialog() == DialogResult.OK)
      {
        // The insertion index comes from the x coordinate of the press point, so the new color
        // lands where the user right-clicked between samples.
        int idx = pensReorder.OrderByCoordinate(ptMouse_Down.X);
        pensReorder.InsertPen(idx, clrDialog.Color);
        this.Invalidate();
        plotSrc.Pens = pensReorder.Pens;
        plotSrc.DefineCover();
        UpdateSourceForm();
      }
    }

    void Click_miModify_CheckBox(object sender, EventArgs e)
    {
      // Opens the tuning form of the checkbox pressed last.
      checkboxPressed.Modify(ParamsChanged, this.PointToScreen(ptMouse_Up));     
    }

    void Click_miFont_Cmnt(object sender, EventArgs e)
    {      
      FontDialog fntDialog = new FontDialog();
      // Font and color of a single comment change only that comment, and only on this form.
      fntDialog.Font = cmntPressed.Font;
      if (fntDialog.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.Font = fntDialog.Font;
        this.Invalidate();        
      }
    }

    void Click_miColor_Cmnt(object sender, EventArgs e)
    {      
      ColorDialog clrDialog = new ColorDialog();
      clrDialog.Color = cmntPressed.Color;
      if (clrDialog.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.Color = clrDialog.Color;
        this.Invalidate();        
      }
    }
   
    void Click_miModify_Info(object sender, EventArgs e)
    {
      // Opens the tuning form of the info element near the release point.
      info.Modify(ParamsChanged, this.PointToScreen(ptMouse_Up));
    }

    void Click_miFont(object sender, EventArgs e)
    {
      FontDialog fntDialog = new FontDialog();
      fntDialog.Font = fntSelected;
      if (fntDialog.ShowDialog() == DialogResult.OK)
      {
        // The new font goes to all text elements, and the title font is recomputed. Group titles
        // get fntSelected itself rather than the larger bold title font, and the mover is refilled
        // because sizes may change.
        fntSelected = fntDialog.Font;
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
        UpdateAllGroups();
        RenewMover();
      }
    }

    void Click_miDefaultView_form(object sender, EventArgs e)
    {
      // Recreates every element, copies the plot values back into them, and refills the mover.
      DefaultView();
      UpdateFormView();
      RenewMover();
    }

    //                                       ------------------------

    void SaveIntoRegistry()
    {
      // Same subkey as RestoreFromRegistry: executable-defined path plus strAddRegKey under HKCU.
      String strSubKey = Auxi_DLL_Internal.PathDefinedByExecutable();
      strSubKey += strAddRegKey;
      Microsoft.Win32.RegistryKey Key_Main = null;
      try
      {
        Key_Main = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strSubKey);
        if (Key_Main != null)
        {          
          // Six strings; a 626 by 481 client area gives "823", "626", "481" followed by the font
          // name, size and style.
          Key_Main.SetValue(nameMain, new String[] {m_version.ToString(), 
                            ClientSize.Width.ToString(), ClientSize.Height.ToString(), fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString()},
                            Microsoft.Win32.RegistryValueKind.MultiString);
          // Each element writes itself under its own name, and RestoreFromRegistry reads back the
          // same names.
          info.IntoRegistry(Key_Main, "Info");
          groupBack.IntoRegistry(Key_Main, "groupBack");
          btnClr_Back.IntoRegistry(Key_Main, "btnClr_Back");
          trackbar.IntoRegistry(Key_Main, "trackbar");
          checkboxAsAround_Back.IntoRegistry(Key_Main, "checkboxAsAround_Back");
          groupFrame.IntoRegistry(Key_Main, "groupFrame");
          checkboxFrame.IntoRegistry(Key_Main, "checkboxFrame");
          btnClr_Frame.IntoRegistry(Key_Main, "btnClr_Frame");
          selectorStyle_Frame.IntoRegistry(Key_Main, "selectorStyle_Frame");
          groupVerGrid.IntoRegistry(Key_Main, "groupVerGrid");
          checkboxVerGrid.IntoRegistry(Key_Main, "checkboxVerGrid");
          btnClr_VerGrid.IntoRegistry(Key_Main, "btnClr_VerGrid");
          selectorStyle_VerGrid.IntoRegistry(Key_Main, "selectorStyle_VerGrid");
          groupHorGrid.IntoRegistry(Key_Main, "groupHorGrid");
          checkboxHorGrid.IntoRegistry(Key_Main, "checkboxHorGrid");
          btnClr_HorGrid.IntoRegistry(Key_Main, "btnClr_HorGrid");
          selectorStyle_HorGrid.IntoRegistry(Key_Main, "selectorStyle_HorGrid");
          pensReorder.IntoRegistry(Key_Main, "_ER");
          groupSegments.IntoRegistry(Key_Main, "groupSegments");
        }     
      }
      catch { }
      finally
      {
        // Any exception during the save is swallowed and leaves it partly written; the key is
        // closed in every case.
        if (Key_Main != null) Key_Main.Close();
      }
    }

    /// <summary>
    /// Each element is read in turn, and the method returns at the first one that comes back null,
    /// leaving bRestored false so that InitParams falls back to DefaultView.
    /// </summary>
    void RestoreFromRegistry()
    {     
      String strSubKey = Auxi_DLL_Internal.PathDefinedByExecutable();
      strSubKey += strAddRegKey;
      Microsoft.Win32.RegistryKey Key_Main = null;
      try
      {
        Key_Main = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strSubKey);
        if (Key_Main != null)
        {
          String[] strsMain = (String[])Key_Main.GetValue(nameMain);
          // Accepts only a value with exactly six items whose first item equals m_version.
          if (strsMain != null && strsMain.Length == 6 && Convert.ToInt32(strsMain[0]) == m_version)
          {            
            // Items 1 and 2 give the client size and items 3 to 5 the font.
            ClientSize = Auxi_Convert.ToSize(strsMain, 1);
            Font fntRead = Auxi_Convert.ToFont(strsMain, 3);
            if (fntRead != null) fntSelected = fntRead;
            info = Info_Resizable.FromRegistry(this, mover, Key_Main, "Info");
            // Without a font or an info element the restore stops; FontTitleDefault runs only
            // after a font was read.
            if (fntRead == null || info == null) return;
            FontTitleDefault();
            btnClr_Back = Button_Drawing_Uni.FromRegistry(this, mover, Key_Main, "btnClr_Back", Auxi_Drawing.ButtonTop_Rainbow);
            trackbar = Trackbar_Uni.FromRegistry(this, mover, Key_Main, "trackbar");
            checkboxAsAround_Back = CheckBox_Uni.FromRegistry(this, mover, Key_Main, "checkboxAsAround_Back");
            if (btnClr_Back == null || trackbar == null || checkboxAsAround_Back == null) return;            
            // A group is read after its elements because its delegates measure and move those
            // elements.
            groupBack = Group_Uni.FromRegistry(this, mover, Key_Main, "groupBack",
                                  ElemsArea_groupBack, DrawElems_groupBack, SynchroMove_groupBack, FrameChanged_groupBack, IntoMover_groupBack);
            
            if (groupBack == null) return;            
            checkboxFrame = CheckBox_Uni.FromRegistry(this, mover, Key_Main, "checkboxFrame");
            btnClr_Frame = Button_Drawing_Uni.FromRegistry(this, mover, Key_Main, "btnClr_Frame", Auxi_Drawing.ButtonTop_Rainbow);
            selectorStyle_Frame = LineStyleSelector_Uni.FromRegistry(this, mover, Key_Main, "selectorStyle_Frame");
            if (checkboxFrame == null || btnClr_Frame == null || selectorStyle_Frame == null) return;
            groupFrame = Group_Uni.FromRegistry(this, mover, Key_Main, "groupFrame", 
                                  ElemsArea_groupFrame, DrawElems_groupFrame, SynchroMove_groupFrame, FrameChanged_groupFrame, IntoMover_groupFrame);
            if (groupFrame == null) return;           
            checkboxVerGrid = CheckBox_Uni.FromRegistry(this, mover, Key_Main, "checkboxVerGrid");
            btnClr_VerGrid = Button_Drawing_Uni.FromRegistry(this, mover, Key_Main, "btnClr_VerGrid", Auxi_Drawing.ButtonTop_Rainbow);
            selectorStyle_VerGrid = LineStyleSelector_Uni.FromRegistry(this, mover, Key_Main, "selectorStyle_VerGrid");
            if (checkboxVerGrid == null || btnClr_VerGrid == null || selectorStyle_VerGrid == null) return;
            groupVerGrid = Group_Uni.FromRegistry(this, mover, Key_Main, "groupVerGrid",
                                  ElemsArea_groupVerGrid, DrawElems_groupVerGrid, SynchroMove_groupVerGrid, FrameChanged_groupVerGrid, IntoMover_groupVerGrid);
            if (groupVerGrid == null) return;
            checkboxHorGrid = CheckBox_Uni.FromRegistry(this, mover, Key_Main, "checkboxHorGrid");
            btnClr_HorGrid = Button_Drawing_Uni.FromRegistry(this, mover, Key_Main, "btnClr_HorGrid", Auxi_Drawing.ButtonTop_Rainbow);
            selectorStyle_HorGrid = LineStyleSelector_Uni.FromRegistry(this, mover, Key_Main, "selectorStyle_HorGrid");
            if (checkboxHorGrid == null || btnClr_HorGrid == null || selectorStyle_HorGrid == null) return;
            groupHorGrid = Group_Uni.FromRegistry(this, mover, Key_Main, "groupHorGrid",
                                  ElemsArea_groupHorGrid, DrawElems_groupHorGrid, SynchroMove_groupHorGrid, FrameChanged_groupHorGrid, IntoMover_groupHorGrid);
            if (groupHorGrid == null) return;
            pensReorder = PensReordering.FromRegistry(this, mover, Key_Main, "_ER"); 
            groupSegments = Group_RadioButtons.FromRegistry(this, mover, Key_Main, "groupSegments");
            if (pensReorder == null || groupSegments == null) return;
                        
            // Set only after every element was read successfully.
            bRestored = true;
          }
          Key_Main.Close();
        }        
      }
      catch { }
      finally
      {
        if (Key_Main != null) Key_Main.Close();
      }     
    }
    //                                       ---------------

    protected override void Dispose(bool disposing)
    {
      // Releases the components container, which holds the context menus.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the eight context menus and their items, and wires every form event handler; the
    /// menus hang from components.
    /// </summary>
    void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      menuOnGroup = new ContextMenuStrip(components);
      miModify_GroupArbitrary = new ToolStripMenuItem();
      toolStripSeparator3 = new ToolStripSeparator();
      miDefaultView_GroupArbitrary = new ToolStripMenuItem();
      menuOnRadioGroup = new ContextMenuStrip(components);
      miModify_groupRadio = new ToolStripMenuItem();
      toolStripSeparator4 = new ToolStripSeparator();
      miDefaultView_GroupRadio = new ToolStripMenuItem();
      menuOnLine = new ContextMenuStrip(components);
      miChangeColor_Line = new ToolStripMenuItem();
      miDelete_Line = new ToolStripMenuItem();
      menuBetweenLines = new ContextMenuStrip(components);
      miAdd_Line = new ToolStripMenuItem();
      menuOnCheckBox = new ContextMenuStrip(components);
      miModify_CheckBox = new ToolStripMenuItem();
      menuOnComment = new ContextMenuStrip(components);
      miFont_Cmnt = new ToolStripMenuItem();
      miColor_Cmnt = new ToolStripMenuItem();
      menuOnInfo = new ContextMenuStrip(components);
      miModify_Info = new ToolStripMenuItem();
      menuOnEmpty = new ContextMenuStrip(components);
      miFont = new ToolStripMenuItem();
      toolStripSeparator1 = new ToolStripSeparator();
      miDefaultView_Form = new ToolStripMenuItem();
      menuOnGroup.SuspendLayout();
      menuOnRadioGroup.SuspendLayout();
      menuOnLine.SuspendLayout();
      menuBetweenLines.SuspendLayout();
      menuOnCheckBox.SuspendLayout();
      menuOnComment.SuspendLayout();
      menuOnInfo.SuspendLayout();
      menuOnEmpty.SuspendLayout();
      this.SuspendLayout();
      // menuOnGroup
      menuOnGroup.Items.AddRange(new ToolStripItem[] { miModify_GroupArbitrary, toolStripSeparator3, miDefaultView_GroupArbitrary });
      menuOnGroup.Name = "menuOnGroup";
      menuOnGroup.ShowImageMargin = false;
      menuOnGroup.Size = new Size(200, 54);
      // miModify_GroupArbitrary
      miModify_GroupArbitrary.Name = "miModify_GroupArbitrary";
      miModify_GroupArbitrary.Size = new Size(199, 22);
      miModify_GroupArbitrary.Text = "Modify (group)...";
      miModify_GroupArbitrary.Click += new EventHandler(Click_miModify_group);
      // toolStripSeparator3
      toolStripSeparator3.Name = "toolStripSeparator3";
      toolStripSeparator3.Size = new Size(196, 6);
      // miDefaultView_GroupArbitrary
      miDefaultView_GroupArbitrary.Name = "miDefaultView_GroupArbitrary";
      miDefaultView_GroupArbitrary.Size = new Size(199, 22);
      miDefaultView_GroupArbitrary.Text = "Default view (group)";
      miDefaultView_GroupArbitrary.Click += new EventHandler(Click_miDefaultView_group);
      // menuOnRadioGroup
      menuOnRadioGroup.Items.AddRange(new ToolStripItem[] { miModify_groupRadio, toolStripSeparator4, miDefaultView_GroupRadio });
      menuOnRadioGroup.Name = "menuOnGroup";
      menuOnRadioGroup.ShowImageMargin = false;
      menuOnRadioGroup.Size = new Size(200, 54);
      // miModify_groupRadio
      miModify_groupRadio.Name = "miModify_groupRadio";
      miModify_groupRadio.Size = new Size(199, 22);
      miModify_groupRadio.Text = "Modify (group)...";
      miModify_groupRadio.Click += new EventHandler(Click_miModify_groupRadio);
      // toolStripSeparator4
      toolStripSeparator4.Name = "toolStripSeparator4";
      toolStripSeparator4.Size = new Size(196, 6);
      // miDefaultView_GroupRadio
      miDefaultView_GroupRadio.Name = "miDefaultView_GroupRadio";
      miDefaultView_GroupRadio.Size = new Size(199, 22);
      miDefaultView_GroupRadio.Text = "Default view (group)";
      miDefaultView_GroupRadio.Click += new EventHandler(Click_miDefaultView_groupRadio);
      // menuOnLine
      menuOnLine.Items.AddRange(new ToolStripItem[] { miChangeColor_Line, miDelete_Line });
      menuOnLine.Name = "menuOnLine";
      menuOnLine.ShowImageMargin = false;
      menuOnLine.Size = new Size(166, 48);
      // miChangeColor_Line
      miChangeColor_Line.Name = "miChangeColor_Line";
      miChangeColor_Line.Size = new Size(165, 22);
      miChangeColor_Line.Text = "Change color...";
      miChangeColor_Line.Click += new EventHandler(Click_miChangeColor_Line);
      // miDelete_Line
      miDelete_Line.Name = "miDelete_Line";
      miDelete_Line.Size = new Size(165, 22);
      miDelete_Line.Text = "Delete color";
      miDelete_Line.Click += new EventHandler(Click_miDelete_Line);
      // menuBetweenLines
      menuBetweenLines.Items.AddRange(new ToolStripItem[] { miAdd_Line });
      menuBetweenLines.Name = "menuAmongLines";
      menuBetweenLines.ShowImageMargin = false;
      menuBetweenLines.Size = new Size(142, 26);
      // miAdd_Line
      miAdd_Line.Name = "miAdd_Line";
      miAdd_Line.Size = new Size(141, 22);
      miAdd_Line.Text = "Add color...";
      miAdd_Line.Click += new EventHandler(Click_miAdd_Line);
      // menuOnCheckBox
      menuOnCheckBox.Items.AddRange(new ToolStripItem[] { miModify_CheckBox });
      menuOnCheckBox.Name = "menuOnCheckBox";
      menuOnCheckBox.ShowImageMargin = false;
      menuOnCheckBox.Size = new Size(125, 26);
      // miModify_CheckBox
      miModify_CheckBox.Name = "miModify_CheckBox";
      miModify_CheckBox.Size = new Size(127, 22);
      miModify_CheckBox.Text = "Modify...";
      miModify_CheckBox.Click += new EventHandler(Click_miModify_CheckBox);
      // menuOnComment
      menuOnComment.Items.AddRange(new ToolStripItem[] { miFont_Cmnt, miColor_Cmnt });
      menuOnComment.Name = "menuOnCmnt";
      menuOnComment.ShowImageMargin = false;
      menuOnComment.Size = new Size(114, 48);
      // miFont_Cmnt
      miFont_Cmnt.Name = "miFont_Cmnt";
      miFont_Cmnt.Size = new Size(113, 22);
      miFont_Cmnt.Text = "Font...";
      miFont_Cmnt.Click += new EventHandler(Click_miFont_Cmnt);
      // miColor_Cmnt
      miColor_Cmnt.Name = "miColor_Cmnt";
      miColor_Cmnt.Size = new Size(113, 22);
      miColor_Cmnt.Text = "Color...";
      miColor_Cmnt.Click += new EventHandler(Click_miColor_Cmnt);
      // menuOnInfo
      menuOnInfo.Items.AddRange(new ToolStripItem[] { miModify_Info });
      menuOnInfo.Name = "menuOnInfo";
      menuOnInfo.ShowImageMargin = false;
      menuOnInfo.Size = new Size(125, 26);
      // miModify_Info
      miModify_Info.Name = "miModify_Info";
      miModify_Info.Size = new Size(127, 22);
      miModify_Info.Text = "Modify...";
      miModify_Info.Click += new EventHandler(Click_miModify_Info);
      // menuOnEmpty
      menuOnEmpty.Items.AddRange(new ToolStripItem[] { miFont, toolStripSeparator1, miDefaultView_Form });
      menuOnEmpty.Name = "menuOnEmpty";
      menuOnEmpty.ShowImageMargin = false;
      menuOnEmpty.Size = new Size(194, 76);
      // miFont
      miFont.Name = "miFont";
      miFont.Size = new Size(193, 22);
      miFont.Text = "Font...";
      miFont.Click += new EventHandler(Click_miFont);
      // toolStripSeparator1
      toolStripSeparator1.Name = "toolStripSeparator1";
      toolStripSeparator1.Size = new Size(190, 6);
      // miDefaultView_Form
      miDefaultView_Form.Name = "miDefaultView_Form";
      miDefaultView_Form.Size = new Size(193, 22);
      miDefaultView_Form.Text = "Default view (form)";
      miDefaultView_Form.Click += new EventHandler(Click_miDefaultView_form);
      // Form_Tuning_PlotsArea_Uni
      this.AutoScaleDimensions = new SizeF(8F, 16F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(626, 481);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_Tuning_PlotsArea_Uni";
      this.ShowIcon = false;
      this.Text = "Plots area tuning";
      this.Load += new EventHandler(OnLoad);
      this.MouseUp += new MouseEventHandler(OnMouseUp);
      this.ClientSizeChanged += new EventHandler(OnClientSizeChanged);
      this.Paint += new PaintEventHandler(OnPaint);
      this.ContextMenuStripChanged += new EventHandler(OnContextMenuChanged);
      this.MouseDown += new MouseEventHandler(OnMouseDown);
      this.FormClosing += new FormClosingEventHandler(OnFormClosing);
      this.MouseMove += new MouseEventHandler(OnMouseMove);
      menuOnGroup.ResumeLayout(false);
      menuOnRadioGroup.ResumeLayout(false);
      menuOnLine.ResumeLayout(false);
      menuBetweenLines.ResumeLayout(false);
      menuOnCheckBox.ResumeLayout(false);
      menuOnComment.ResumeLayout(false);
      menuOnInfo.ResumeLayout(false);
      menuOnEmpty.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}

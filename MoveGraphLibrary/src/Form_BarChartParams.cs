/*
 * Lets the user edit a BarChart's look in a form whose layout can itself be rearranged with the
 * mouse. Windows controls and painted previews are bundled into elastic and arbitrary groups.
 * RenewMover registers all of them with one Mover, and the mouse handlers catch, drag and release
 * those objects, turning short clicks on the painted strips into border, grid, transparency and
 * color changes on the chart's Underlayer. Each edit that alters the chart raises Changed through
 * UpdateSourceForm. OnLoad restores the layout from the current user's registry, falls back to
 * DefaultView when that fails, and OnFormClosing saves it again; both paths must create every
 * group before RenewMover, OnPaint or the mouse handlers touch them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
public partial class Form_BarChartParams : Form
{
/// <summary>
/// Appended to the executable-defined registry path to form this form's subkey; InitializeComponent
/// also uses it as the form's Name and initial Text.
/// </summary>
private const string strAddRegKey = "Form_BarChartParams";
/// <summary>
/// Name of the multi-string registry value that holds the version, client size, help visibility,
/// the four color-button positions and the selected font.
/// </summary>
private const string nameSizes = "Sizes";

/// <summary>
/// Raised only through UpdateSourceForm, after edits that change how the chart is drawn, so the
/// owner can repaint it.
/// </summary>
public event EventHandler Changed;

/// <summary>
/// Chart being edited; every change is written straight into it, so there is nothing to apply or
/// cancel when the form closes.
/// </summary>
private BarChart barchart;
/// <summary>
/// Owner's callback for rebuilding its own mover; MoverRenewAttempt skips it when null, and
/// ViewByMoverStatus then disables the whole comments group.
/// </summary>
private Delegate_NoParams RenewParentMover;
/// <summary>
/// Screen point passed in by the owner, used once in OnLoad to place the form.
/// </summary>
private Point ptInit;
private Mover mover;
/// <summary>
/// Compared with the release point in OnMouseUp; a move of 3 pixels or less counts as a click
/// rather than a drag.
/// </summary>
private Point ptMouse_Down;
/// <summary>
/// Release point, reused to place context menus and the group parameter dialog opened from a menu.
/// </summary>
private Point ptMouse_Up;
private SolitaryControl scHelp;
/// <summary>
/// Elastic group under the last right click or double click, read later by the elastic-group menu
/// handlers.
/// </summary>
private ElasticGroup groupPressed_Elastic;
/// <summary>
/// Arbitrary group under the last right click or double click, read by the arbitrary-group menu
/// handlers.
/// </summary>
private ArbitraryGroup groupPressed_Arbitrary;

/// <summary>
/// Group that frames rrSamples (one small rectangle per chart color) and rrFilling (the
/// TwoEndFiller strip).
/// </summary>
private ArbitraryGroup groupColors;
private ResizableRectangle rrSamples;
private ResizableRectangle rrFilling;
/// <summary>
/// Shows the chart's EmptyStartPart and ColoredPart; OnMouseMove writes its LeftEmpty and
/// FilledPart back into the chart while it is dragged.
/// </summary>
private TwoEndFiller filler;

private ElasticGroup groupComments;
/// <summary>
/// Same controls DefaultView_groupComments splits into two dominant controls; passed to
/// ElasticGroup.FromRegistry so a restored group can find them again.
/// </summary>
private Control [] ctrlsCommentGroup;
private ElasticGroup groupScales;
private Control [] ctrlsScales;
/// <summary>
/// Base-level text box with its comment; a right click on it opens menuOnComment.
/// </summary>
private CommentedControlLTP ccBaseLevel;

private ArbitraryGroup groupBorders;
/// <summary>
/// Preview of the five dash styles; a click picks the chart's BorderStyle.
/// </summary>
private ResizableRectangle rrBorderStyles;
/// <summary>
/// Sketch of four border strips; a click on a strip toggles that border.
/// </summary>
private ResizableRectangle rrSketch;
/// <summary>
/// Brush and pen for the sketch strips, both in an intermediate color computed from BackColor and
/// its dark shade with coefficient 0.8.
/// </summary>
private SolidBrush brushOnBorderSketch;
private Pen penOnBorderSketch;

private ArbitraryGroup groupGrids;
private ResizableRectangle rrVerGrid;
private ResizableRectangle rrHorGrid;

private ArbitraryGroup groupArea;
/// <summary>
/// Slider whose position coefficient becomes Underlayer.Transparency.
/// </summary>
private Trackbar trackbarTransparency;

/// <summary>
/// Relative position of a color button inside the rectangle being resized, captured in OnMouseDown
/// so OnMouseMove can keep the button at the same relative spot as the rectangle changes size.
/// </summary>
private double coefBtnX;
private double coefBtnY;
/// <summary>
/// Same kind of relative position, but for rrSketch while rrBorderStyles is resized.
/// </summary>
private double coef_X2;
private double coef_Y2;
/// <summary>
/// Font for group titles, control comments and the three text controls; saved to and restored from
/// the registry.
/// </summary>
private Font fntSelected;
/// <summary>
/// Font and color handed to new comments and applied to the selected one; they change when a list
/// item is selected.
/// </summary>
private Font fontComment;
private Color clrComment;
/// <summary>
/// True when Underlayer.Transparency is below 1.0; only then are the previews filled with
/// brushUnderlayer.
/// </summary>
private bool bDrawUnderlayer;
private SolidBrush brushUnderlayer;
/// <summary>
/// Designer sizes, captured in the constructor and reapplied by the default-view command.
/// </summary>
private Size size_default_listComments;
private Size size_default_textNewComment;
private Size size_default_textBaseLevel;
private InfoOnRequest info;
/// <summary>
/// CreateRectSamples does nothing while this is false, so the DefaultView call inside OnLoad
/// creates no samples; OnLoad sets it just before building them.
/// </summary>
private bool bSourceDeclared;
/// <summary>
/// Set last in OnLoad; until then ItemCheck events do not write to the chart and RenewMover does
/// not invalidate.
/// </summary>
private bool bAfterInit;
/// <summary>
/// Set only at the very end of RestoreFromRegistry, after every piece has been read; any early
/// return leaves it false and OnLoad runs DefaultView.
/// </summary>
private bool bRestored;

/// <summary>
/// Written as the first registry entry; RestoreFromRegistry accepts saved data only when that entry
/// equals 701 and there are exactly 15 entries.
/// </summary>
private int m_version = 701;
/// <summary>
/// One RectInsideRect per chart color, index i showing barchart.Colors[i]; OnMouseUp relies on this
/// match when it reorders colors.
/// </summary>
private List<RectInsideRect> samples = new List<RectInsideRect> ();
/// <summary>
/// Filler geometry: 10 pixels of margin above and below, a 4-pixel strip and 6 pixels for ticks, so
/// rrFilling is 10 + 4 + 6 + 10 = 30 pixels high.
/// </summary>
private int spaceAroundFiller = 10;
private int hFiller = 4;
private int hTicks = 6;
/// <summary>
/// Sample index under the last right click, or -1 when the click was on an empty part of rrSamples;
/// the sample menu uses it to enable Modify and Delete.
/// </summary>
private int iTouchedSample = -1;
/// <summary>
/// Thickness of each strip in the border sketch.
/// </summary>
private int dwStrip = 8;
/// <summary>
/// Strip rectangles rebuilt by each Draw_Sketch; OnMouseUp hit-tests clicks against the strips from
/// the most recent paint.
/// </summary>
private Rectangle [] rcBorder = new Rectangle [4];
private string txtInfo = "Only small buttons are non-resizable.\nThere are menus inside and outside groups,\non color samples and their area, and on comment\nto control.  Left double click on any group\nor this information opens a tuning form.";

// -------------------------------------------------
public Form_BarChartParams (BarChart chartSrc, string strTitle, Delegate_NoParams moverRenew, Point ptScreen)
{
    // Must run first, because the lines below read the sizes and fonts of the designer's controls.
    InitializeComponent ();
    mover = new Mover (this);
    // Safe clipping is the normal mode; double-click and menu dialogs switch to Unsafe while they
    // are open and then set Safe again.
    mover .Clipping = Clipping .Safe;

    barchart = chartSrc;
    Text = strTitle;
    RenewParentMover = moverRenew;
    ptInit = ptScreen;

    // Kept for ElasticGroup.FromRegistry; DefaultView_groupComments lists the same controls split
    // into a top row and a bottom row.
    ctrlsCommentGroup = new Control [] { listComments, btnDelete, btnClr_Comment, btnFont_Comment,
                                         textNewComment, btnModify, btnAdd };
    ctrlsScales = new Control [] { checkTextScale, checkNumScale };
    size_default_listComments = listComments .Size;
    size_default_textNewComment = textNewComment .Size;
    size_default_textBaseLevel = textBaseLevel .Size;
    // All fonts and the comment color start from the form's own values until a restore or a dialog
    // replaces them.
    fntSelected = Font;
    fontComment = Font;
    clrComment = ForeColor;

    // One color serves both the fill of visible border strips and the outline of all strips, so
    // hidden borders still show as empty frames.
    Color clrSketch = Auxi_Colours .IntermediateColor (0.8, BackColor, ControlPaint .Dark (BackColor));
    brushOnBorderSketch = new SolidBrush (clrSketch);
    penOnBorderSketch = new Pen (clrSketch);
}
// -------------------------------------------------        OnLoad
private void OnLoad (object sender, EventArgs e)
{
    // Tries the saved layout first; DefaultView builds every group and preview from scratch only
    // when the restore did not finish.
    RestoreFromRegistry ();
    if (!bRestored)
    {
        DefaultView ();
    }
    // With Transparency at 1.0 no underlayer brush is created, and the Draw methods skip the fill
    // because of this flag.
    bDrawUnderlayer = barchart .Underlayer .Transparency < 1.0;
    if (bDrawUnderlayer)
    {
        brushUnderlayer = new SolidBrush (barchart .Underlayer .BackColor);
    }
    // Samples and filler are rebuilt from the current chart whichever path built the layout, so
    // stale colors never survive a restore.
    bSourceDeclared = true;
    CreateRectSamples ();
    Rectangle rc = Rectangle .Round (rrFilling .Rectangle);
    int cy = rc .Top + spaceAroundFiller;
    // Strip sits at the top of rrFilling, inset by spaceAroundFiller: with rrFilling at (100, 152)
    // and 200 wide, the strip is LTRB (110, 162, 290, 166).
    CreateFiller (RectangleF .FromLTRB (rc .Left + spaceAroundFiller, cy, rc .Right - spaceAroundFiller, cy + hFiller));

    checkTextScale .Checked = barchart .ShowTextScale;
    checkNumScale .Checked = barchart .ShowNumScale;
    // Base level is shown in the same format as the numeric scale values, and
    // KeyDown_textBaseLevel formats it again after each edit.
    textBaseLevel .Text = barchart .BaseLevel .ToString (barchart .NumScale .ValuesFormat);
    // Slider position is read from the transparency of the underlayer's BackColor, not from the
    // Transparency property the DefaultView slider used.
    trackbarTransparency .SliderPositionCoefficient = Auxi_Colours .Transparency (barchart .Underlayer .BackColor);
    FillCommentsList ();

    toolTip1 .SetToolTip (btnClr_Background, Auxi_Convert .Clr_RGBTransparency (barchart .Underlayer .BackColor, ColorStr .IN_ROWS_WITH_LETTERS));
    toolTip1 .SetToolTip (btnClr_Border, Auxi_Convert .ClrToStr (barchart .Underlayer .BorderColor, ColorStr .IN_ROWS_WITH_LETTERS));
    toolTip1 .SetToolTip (btnClr_VerGrid, Auxi_Convert .ClrToStr (barchart .Underlayer .VerGridColor, ColorStr .IN_ROWS_WITH_LETTERS));
    toolTip1 .SetToolTip (btnClr_HorGrid, Auxi_Convert .ClrToStr (barchart .Underlayer .HorGridColor, ColorStr .IN_ROWS_WITH_LETTERS));
    toolTip1 .SetToolTip (btnClr_Comment, Auxi_Convert .ClrToStr (clrComment, ColorStr .IN_ROWS_WITH_LETTERS));
    toolTip1 .SetToolTip (btnFont_Comment, Auxi_Convert .FontInDetails (fontComment));
    toolTip1 .SetToolTip (buttonLogo, Auxi_Common .LogoText);

    // Links the chart to this form; OnFormClosing sets it back to null.
    barchart .ParamsForm = this;
    // Placement is computed from the owner's point together with three quarters of the primary
    // monitor's width and height.
    Location = Auxi_Common .FormPosition (this, ptInit, SystemInformation .PrimaryMonitorSize .Width * 3 / 4,
                                                       SystemInformation .PrimaryMonitorSize .Height * 3 / 4, 0);
    // Help button stays disabled while the info panel is visible; Click_btnHelp shows the panel
    // and disables it again.
    btnHelp .Enabled = !info .Visible;
    // Mover is filled before the button states are set; both ViewBy calls run after
    // CommentButtonsView, so their disabling overrides its enabling.
    RenewMover ();
    CommentButtonsView ();
    ViewByMoverStatus ();
    ViewByImmutableParams ();
    // Set last, so the ItemCheck events raised while the list was filled above do not write back
    // into the chart.
    bAfterInit = true;
}
// -------------------------------------------------        OnFormClosing
private void OnFormClosing (object sender, FormClosingEventArgs e)
{
    // Unlinks the form from the chart before the layout is saved.
    barchart .ParamsForm = null;
    SaveInfoToRegistry ();
}
// -------------------------------------------------        DefaultView
private void DefaultView ()
{
    // Guards against a null font from an earlier restore; the form's own font is the fallback.
    if (fntSelected == null)
    {
        fntSelected = Font;
    }
    Spaces spaces = new Spaces (this);

    // Comments group comes first, and the other groups are placed relative to its frame.
    DefaultView_groupComments ();
    groupComments .Location = new Point (spaces .FormSideSpace, spaces .FormTopSpace);

    // Samples area takes the width of the comment list plus its button column and is 40 high; it
    // can shrink to a third of that width and half the height, or grow to double both (width 240
    // gives minimum 80x20 and maximum 480x80).
    float hSamples = 40;
    float wSamples = btnClr_Comment .Right - listComments .Left;
    // Starting point (100, 100) is temporary; setting the group Location later shifts the whole
    // group.
    RectangleF rcSamples = new RectangleF (100, 100, wSamples, hSamples);
    rrSamples = new ResizableRectangle (rcSamples, new SizeF (wSamples / 3, hSamples / 2), new SizeF (wSamples * 2, hSamples * 2),
                                        new Delegate_Draw (Draw_RR_Samples));
    rrSamples .AreaCursor = Cursors .Hand;
    // No effect during OnLoad, because bSourceDeclared is still false; when called from the
    // default-view menu it rebuilds samples in the new rectangle.
    CreateRectSamples ();

    // Minimum and maximum height are both hFilling (30), so this rectangle can only be widened or
    // narrowed, between a third and double the samples width.
    float hFilling = spaceAroundFiller + hFiller + hTicks + spaceAroundFiller;
    RectangleF rcFilling = new RectangleF (rcSamples .Left, rcSamples .Bottom + 12, rcSamples .Width, hFilling);
    rrFilling = new ResizableRectangle (rcFilling, new SizeF (wSamples / 3, hFilling), new SizeF (wSamples * 2, hFilling),
                                        new Delegate_Draw (Draw_RR_Filling), new Delegate_NoParams (Change_RR_Filling));
    float cyFiller = rcFilling .Top + spaceAroundFiller;
    CreateFiller (RectangleF .FromLTRB (rcFilling .Left + spaceAroundFiller, cyFiller, rcFilling .Right - spaceAroundFiller, cyFiller + hFiller));
    groupColors = new ArbitraryGroup (this, new GroupVisibleParameters (this, true), "Colors and filling",
                                      new Delegate_Bounds (ElemsArea_groupColors), new Delegate_Draw (DrawElems_groupColors),
                                      new Delegate_Move (SynchroMove_groupColors), new Delegate_IntoMover (IntoMover_groupColors));
    // Each group is placed below or beside an earlier one, separated by the standard gaps from
    // Spaces.
    groupColors .Location = new PointF (groupComments .FrameArea .Left, groupComments .FrameArea .Bottom + spaces .Ver_betweenFrames);

    btnHelp .Location = new Point (spaces .FormSideSpace, (int) groupColors .FrameArea .Bottom + spaces .Ver_betweenFrames);
    // Help button becomes a single movable control and goes below the colors group.
    scHelp = new SolitaryControl (btnHelp);

    // Number checkbox goes under the text checkbox before both are wrapped with their comments in
    // the Scales group.
    checkNumScale .Location = new Point (checkTextScale .Left, checkTextScale .Bottom + spaces .Ver_betweenFrames);
    groupScales = new ElasticGroup (this, new CommentedControlLTP [] {
                                          new CommentedControlLTP (this, checkTextScale, "Texts", fntSelected),
                                          new CommentedControlLTP (this, checkNumScale, "Numbers", fntSelected) }, "Scales");
    groupScales .TitleFont = fntSelected;
    groupScales .Location = new PointF (btnHelp .Right + 2 * spaces .Hor_betweenFrames, groupColors .FrameArea .Bottom + spaces .Ver_betweenFrames);

    // Styles preview is 79x52 and can range from 40x34 to 200x120; its start position is
    // temporary, as with the samples.
    RectangleF rcStyles = new RectangleF (200, 200, 79, 52);
    rrBorderStyles = new ResizableRectangle (rcStyles, new SizeF (40, 34), new SizeF (200, 120), new Delegate_Draw (Draw_BorderStyles));
    rrBorderStyles .AreaCursor = Cursors .Hand;
    // Sketch is a fixed 32x32 square 12 pixels right of the styles; the border color button goes
    // another 12 pixels to the right.
    RectangleF rcSketch = new RectangleF (rcStyles .Right + 12, rcStyles .Top, 32, 32);
    rrSketch = new ResizableRectangle (rcSketch, new Delegate_Draw (Draw_Sketch));
    rrSketch .AreaCursor = Cursors .Hand;
    btnClr_Border .Location = Point .Round (new PointF (rrSketch .Rectangle .Right + 12, rrSketch .Rectangle .Top));
    groupBorders = new ArbitraryGroup (this, new GroupVisibleParameters (this, true), "Borders",
                                       new Delegate_Bounds (ElemsArea_groupBorders), new Delegate_Draw (DrawElems_groupBorders),
                                       new Delegate_Move (SynchroMove_groupBorders), new Delegate_IntoMover (IntoMover_groupBorders));
    // Frame is recomputed from the current element area before the group is moved to its place
    // beside the comments group.
    groupBorders .Update ();
    groupBorders .Location = new PointF (groupComments .FrameArea .Right + spaces .Hor_betweenFrames, groupComments .FrameArea .Top);

    // Both grid previews are as wide as the styles preview and sketch together, so the right
    // column lines up.
    float wGrid = rrSketch .Rectangle .Right - rrBorderStyles .Rectangle .Left;
    RectangleF rcVerGrid = new RectangleF (300, 300, wGrid, 52);
    rrVerGrid = new ResizableRectangle (rcVerGrid, new SizeF (40, 34), new SizeF (240, 240), new Delegate_Draw (Draw_VerGrid));
    rrVerGrid .AreaCursor = Cursors .Hand;
    btnClr_VerGrid .Location = Point .Round (new PointF (rrVerGrid .Rectangle .Right + 12, rrVerGrid .Rectangle .Top));
    // Horizontal-grid preview sits 12 pixels under the vertical one, with the same width and 71
    // high.
    RectangleF rcHorGrid = new RectangleF (rcVerGrid .Left, rcVerGrid .Bottom + 12, rcVerGrid .Width, 71);
    rrHorGrid = new ResizableRectangle (rcHorGrid, new SizeF (40, 34), new SizeF (240, 240), new Delegate_Draw (Draw_HorGrid));
    rrHorGrid .AreaCursor = Cursors .Hand;
    btnClr_HorGrid .Location = Point .Round (new PointF (rrHorGrid .Rectangle .Right + 12, rrHorGrid .Rectangle .Top));
    groupGrids = new ArbitraryGroup (this, new GroupVisibleParameters (this, true), "Grids",
                                     new Delegate_Bounds (ElemsArea_groupGrids), new Delegate_Draw (DrawElems_groupGrids),
                                     new Delegate_Move (SynchroMove_groupGrids), new Delegate_IntoMover (IntoMover_groupGrids));
    groupGrids .Location = new PointF (groupBorders .FrameArea .Left, groupBorders .FrameArea .Bottom + spaces .Ver_betweenFrames);

    // Slider runs across the horizontal-grid width, 4 pixels in from each side, starting at the
    // current Transparency; yTrack is temporary, like the other start positions.
    int xLeft = Convert .ToInt32 (rrHorGrid .Rectangle .Left) + 4;
    int xRight = Convert .ToInt32 (rrHorGrid .Rectangle .Right) - 4;
    float yTrack = 500;
    TrackbarSlider slider = new TrackbarSlider (Side .N, new PointF (xLeft, yTrack), new PointF (xRight, yTrack),
                                                barchart .Underlayer .Transparency);
    trackbarTransparency = new Trackbar (this, slider, true, 4, 6, 11, new Delegate_Draw (Draw_Transparency));
    // Slider comments sit half a text height away; index 0 is "Transparency", 1 is "0", 2 is "1",
    // and Click_miFont depends on this order.
    float hText = Auxi_Geometry .String_RoundMeasure (this, "String") .Height;
    float distComment = hText / 2;
    trackbarTransparency .AddComment (0.5, distComment, "Transparency", Font, 0.0, ForeColor);
    trackbarTransparency .AddComment (0.0, distComment, "0", Font, 0.0, ForeColor);
    trackbarTransparency .AddComment (1.0, distComment, "1", Font, 0.0, ForeColor);
    btnClr_Background .Location = new Point (xRight + 12, (int) yTrack);
    groupArea = new ArbitraryGroup (this, new GroupVisibleParameters (this, true), "Main area",
                                    new Delegate_Bounds (ElemsArea_groupArea), new Delegate_Draw (DrawElems_groupArea),
                                    new Delegate_Move (SynchroMove_groupArea), new Delegate_IntoMover (IntoMover_groupArea));
    groupArea .Location = new PointF (groupGrids .FrameArea .Left, groupGrids .FrameArea .Bottom + spaces .Ver_betweenFrames);

    // Base-level box goes under the Main area group with the default gap.
    textBaseLevel .Location = Point .Round (new PointF (groupArea .FrameArea .Left, groupArea .FrameArea .Bottom + spaces .Ver_betweenFrames));
    ccBaseLevel = new CommentedControlLTP (this, textBaseLevel, "Base level", fntSelected);

    // Info panel goes right of the Scales group and below the base-level comment; its callback
    // refreshes the mover when the panel changes.
    info = new InfoOnRequest (this, btnHelp, new Delegate_NoParams (RenewMover),
                              new PointF (groupScales .FrameArea .Right + spaces .Hor_betweenFrames, ccBaseLevel .RectAround .Bottom + spaces .Ver_betweenFrames),
                              txtInfo);
    info .BackColor = Color .Yellow;

    // Client area is sized to reach past the rightmost of the borders column and the info panel,
    // and down to the info panel's bottom, plus the form margins.
    ClientSize = Size .Round (new SizeF (Math .Max (groupBorders .FrameArea .Right, info .RectAround .Right) + spaces .FormSideSpace,
                                         info .RectAround .Bottom + spaces .FormBtmSpace));
}
// -------------------------------------------------        DefaultView_groupComments
private void DefaultView_groupComments ()
{
    Spaces spaces = new Spaces (this);
    // Top row is the list with three buttons stacked beside it; bottom row is the edit box with
    // Modify and Add beside it.
    Control [] ctrlsTop = new Control [] { listComments, btnDelete, btnClr_Comment, btnFont_Comment };
    Control [] ctrlsBottom = new Control [] { textNewComment, btnModify, btnAdd };

    listComments .Size = size_default_listComments;
    int cxBtns = listComments .Right + spaces .Hor_betweenFrames;
    btnDelete .Location = new Point (cxBtns, listComments .Top);
    btnClr_Comment .Location = new Point (cxBtns, btnDelete .Bottom + spaces .VerMin);
    btnFont_Comment .Location = new Point (cxBtns, btnClr_Comment .Bottom + spaces .VerMin);
    // List height is stretched to span the three stacked buttons, so its bottom lines up with the
    // font button.
    listComments .Height = btnFont_Comment .Bottom - btnDelete .Top;
    btnModify .Location = new Point (cxBtns, btnFont_Comment .Bottom + spaces .Ver_betweenFrames);
    btnAdd .Location = new Point (cxBtns, btnModify .Bottom);
    // Edit box spans the list's width and the height from the top of Modify to the bottom of Add.
    textNewComment .Bounds = Rectangle .FromLTRB (listComments .Left, btnModify .Top, listComments .Right, btnAdd .Bottom);

    // Replaces groupComments with a new object; Click_miGroupDefaultView_Elastic saves the old
    // location and applies it to the new group.
    groupComments = new ElasticGroup (this, new ElasticGroupElement [] {
                                            new ElasticGroupElement (new DominantControl (ctrlsTop)),
                                            new ElasticGroupElement (new DominantControl (ctrlsBottom)) }, "Comments");
}
// -------------------------------------------------        Draw_RR_Samples
private void Draw_RR_Samples (Graphics grfx)
{
    // Underlayer color is shown behind previews only when it is not fully transparent.
    if (bDrawUnderlayer)
    {
        grfx .FillRectangle (brushUnderlayer, rrSamples .Rectangle);
    }
    // Drawn from last to first, so samples[0] is painted on top; IntoMover_groupColors also puts
    // samples[0] ahead of the others.
    for (int i = samples .Count - 1; i >= 0; i--)
    {
        samples [i] .Draw (grfx);
    }
    ControlPaint .DrawBorder3D (grfx, Rectangle .Round (rrSamples .Rectangle), Border3DStyle .Sunken);
}
// -------------------------------------------------        Draw_RR_Filling
private void Draw_RR_Filling (Graphics grfx)
{
    filler .Draw (grfx);
    ControlPaint .DrawBorder3D (grfx, Rectangle .Round (rrFilling .Rectangle), Border3DStyle .Sunken);
}
// -------------------------------------------------        Change_RR_Filling
private void Change_RR_Filling ()
{
    // Keeps the filler inset by spaceAroundFiller on every side as rrFilling is resized: a 30-high
    // rectangle gives a 10-high strip.
    RectangleF rc = rrFilling .Rectangle;
    filler .Rectangle = RectangleF .FromLTRB (rc .Left + spaceAroundFiller, rc .Top + spaceAroundFiller,
                                              rc .Right - spaceAroundFiller, rc .Bottom - spaceAroundFiller);
}
// -------------------------------------------------        CreateRectSamples
private void CreateRectSamples ()
{
    // Skipped until OnLoad has set bSourceDeclared.
    if (bSourceDeclared)
    {
        Rectangle rc = Rectangle .Round (rrSamples .Rectangle);
        // Samples are 10 wide, 6 pixels shorter than the area, centered vertically and spread
        // evenly: width 240 with 3 colors gives dist 60 and left edges at 55, 115 and 175 from the
        // area's left.
        int cy = (rc .Top + rc .Bottom) / 2;
        int wSample = 10;
        int hSample = rc .Height - 6;
        int nColors = barchart .Colors .Count;
        int dist = rc .Width / (nColors + 1);
        // Old samples are dropped, so reordered or deleted colors never leave stale rectangles.
        samples .Clear ();
        for (int i = 0; i < nColors; i++)
        {
            samples .Add (new RectInsideRect (rc, new Point (rc .Left + dist * (i + 1) - wSample / 2, cy - hSample / 2),
                                              wSample, hSample, barchart .Colors [i], Color .Black, true));
        }
    }
}
// -------------------------------------------------        SamplesStandardPlaces
private void SamplesStandardPlaces ()
{
    // Moves every sample back to its evenly spaced slot using the current area, after a resize or
    // a drag that did not change the order.
    Rectangle rc = Rectangle .Round (rrSamples .Rectangle);
    int cy = (rc .Top + rc .Bottom) / 2;
    // Size is read from samples[0], so at least one sample must exist.
    int wSample = samples [0] .Width;
    int hSample = samples [0] .Height;
    int nSamples = samples .Count;
    int dist = rc .Width / (nSamples + 1);
    for (int i = 0; i < nSamples; i++)
    {
        samples [i] .Location = new Point (rc .Left + dist * (i + 1) - wSample / 2, cy - hSample / 2);
    }
}
// -------------------------------------------------        CreateFiller
private void CreateFiller (RectangleF rcStrip)
{
    // New filler built from the chart's current empty and colored parts, replacing any filler the
    // mover still holds until RenewMover runs.
    filler = new TwoEndFiller (rcStrip, barchart .EmptyStartPart, barchart .ColoredPart);
}
// -------------------------------------------------        ElemsArea_groupColors
private RectangleF ElemsArea_groupColors ()
{
    // Group frame wraps both rectangles, and the group's Update uses this area.
    return (RectangleF .Union (rrSamples .Rectangle, rrFilling .Rectangle));
}
// -------------------------------------------------        DrawElems_groupColors
private void DrawElems_groupColors (Graphics grfx)
{
    Draw_RR_Samples (grfx);
    Draw_RR_Filling (grfx);
}
// -------------------------------------------------        SynchroMove_groupColors
private void SynchroMove_groupColors (int dx, int dy)
{
    // Each sample's bounding area is reset to the moved samples rectangle before the sample moves
    // with it.
    rrSamples .Move (dx, dy);
    foreach (RectInsideRect sample in samples)
    {
        sample .Areal = Rectangle .Round (rrSamples .Rectangle);
        sample .Move (dx, dy);
    }
    rrFilling .Move (dx, dy);
}
// -------------------------------------------------        IntoMover_groupColors
private void IntoMover_groupColors (Mover mv, int iPos)
{
    // Each insert at iPos pushes earlier inserts back, so the final order is filler, rrFilling,
    // samples[0] to samples[n-1], rrSamples, then the group frame.
    mover .Insert (iPos, groupColors);
    mover .Insert (iPos, rrSamples);
    for (int i = samples .Count - 1; i >= 0; i--)
    {
        mover .Insert (iPos, samples [i]);
    }
    mover .Insert (iPos, rrFilling);
    mover .Insert (iPos, filler);
}
// -------------------------------------------------        ElemsArea_groupBorders
private RectangleF ElemsArea_groupBorders ()
{
    // Frame wraps both previews and the border color button.
    return (RectangleF .Union (RectangleF .Union (rrBorderStyles .Rectangle, rrSketch .Rectangle), btnClr_Border .Bounds));
}
// -------------------------------------------------        DrawElems_groupBorders
private void DrawElems_groupBorders (Graphics grfx)
{
    Draw_Sketch (grfx);
    Draw_BorderStyles (grfx);
}
// -------------------------------------------------        Draw_Sketch
private void Draw_Sketch (Graphics grfx)
{
    Rectangle rc = Rectangle .Round (rrSketch .Rectangle);
    // Strips in order left, top, right, bottom, each dwStrip thick with the corners left out: a
    // 32x32 sketch gives an 8x16 left strip and a 16x8 top strip.
    rcBorder = new Rectangle [] {
                   new Rectangle (rc .Left, rc .Top + dwStrip, dwStrip, rc .Height - 2 * dwStrip),
                   new Rectangle (rc .Left + dwStrip, rc .Top, rc .Width - 2 * dwStrip, dwStrip),
                   new Rectangle (rc .Right - dwStrip, rc .Top + dwStrip, dwStrip, rc .Height - 2 * dwStrip),
                   new Rectangle (rc .Left + dwStrip, rc .Bottom - dwStrip, rc .Width - 2 * dwStrip, dwStrip) };
    // ShowBorders index i governs rcBorder[i], so the order above must match the underlayer's
    // order.
    bool [] bShow = barchart .Underlayer .ShowBorders;
    for (int i = 0; i < rcBorder .Length; i++)
    {
        if (bShow [i])
        {
            grfx .FillRectangle (brushOnBorderSketch, rcBorder [i]);
        }
    }
    // Every strip is outlined, so hidden borders show as empty frames that can be clicked to turn
    // them back on.
    grfx .DrawRectangles (penOnBorderSketch, rcBorder);
}
// -------------------------------------------------        Draw_BorderStyles
private void Draw_BorderStyles (Graphics grfx)
{
    if (bDrawUnderlayer)
    {
        grfx .FillRectangle (brushUnderlayer, rrBorderStyles .Rectangle);
    }
    // Current border style is passed as an index; OnMouseUp maps clicks onto the same five
    // vertical strips.
    Auxi_Drawing .LineStyles (grfx, Rectangle .Round (rrBorderStyles .Rectangle), (int) barchart .Underlayer .BorderStyle, true, LineDir .Ver);
}
// -------------------------------------------------        SynchroMove_groupBorders
private void SynchroMove_groupBorders (int dx, int dy)
{
    rrBorderStyles .Move (dx, dy);
    rrSketch .Move (dx, dy);
    btnClr_Border .Left += dx;
    btnClr_Border .Top += dy;
}
// -------------------------------------------------        IntoMover_groupBorders
private void IntoMover_groupBorders (Mover mv, int iPos)
{
    mover .Insert (iPos, groupBorders);
    mover .Insert (iPos, rrSketch);
    mover .Insert (iPos, rrBorderStyles);
    mover .Insert (iPos, btnClr_Border);
}
// -------------------------------------------------        ElemsArea_groupGrids
private RectangleF ElemsArea_groupGrids ()
{
    return (RectangleF .Union (RectangleF .Union (RectangleF .Union (rrVerGrid .Rectangle, rrHorGrid .Rectangle),
                                                  btnClr_VerGrid .Bounds), btnClr_HorGrid .Bounds));
}
// -------------------------------------------------        DrawElems_groupGrids
private void DrawElems_groupGrids (Graphics grfx)
{
    Draw_VerGrid (grfx);
    Draw_HorGrid (grfx);
}
// -------------------------------------------------        Draw_VerGrid
private void Draw_VerGrid (Graphics grfx)
{
    if (bDrawUnderlayer)
    {
        grfx .FillRectangle (brushUnderlayer, rrVerGrid .Rectangle);
    }
    // Grid previews include an extra empty position for "no grid"; OnMouseUp splits them into six
    // strips, the sixth hiding the grid.
    Auxi_Drawing .LineStyles_WithEmptyPosition (grfx, Rectangle .Round (rrVerGrid .Rectangle), (int) barchart .Underlayer .VerGridStyle,
                                                barchart .Underlayer .ShowVerGrid, LineDir .Ver);
}
// -------------------------------------------------        Draw_HorGrid
private void Draw_HorGrid (Graphics grfx)
{
    if (bDrawUnderlayer)
    {
        grfx .FillRectangle (brushUnderlayer, rrHorGrid .Rectangle);
    }
    Auxi_Drawing .LineStyles_WithEmptyPosition (grfx, Rectangle .Round (rrHorGrid .Rectangle), (int) barchart .Underlayer .HorGridStyle,
                                                barchart .Underlayer .ShowHorGrid, LineDir .Hor);
}
// -------------------------------------------------        SynchroMove_groupGrids
private void SynchroMove_groupGrids (int dx, int dy)
{
    rrVerGrid .Move (dx, dy);
    rrHorGrid .Move (dx, dy);
    btnClr_VerGrid .Left += dx;
    btnClr_VerGrid .Top += dy;
    btnClr_HorGrid .Left += dx;
    btnClr_HorGrid .Top += dy;
}
// -------------------------------------------------        IntoMover_groupGrids
private void IntoMover_groupGrids (Mover mv, int iPos)
{
    mover .Insert (iPos, groupGrids);
    mover .Insert (iPos, rrVerGrid);
    mover .Insert (iPos, rrHorGrid);
    mover .Insert (iPos, btnClr_VerGrid);
    mover .Insert (iPos, btnClr_HorGrid);
}
// -------------------------------------------------        Draw_Transparency
public void Draw_Transparency (Graphics grfx)
{
    // Groove is a 4-pixel sunken band 10 pixels below the top of the slider area.
    Rectangle rc = trackbarTransparency .SliderArea;
    rc .Y += 10;
    rc .Height = 4;
    ControlPaint .DrawBorder3D (grfx, rc, Border3DStyle .SunkenOuter);
}
// -------------------------------------------------        ElemsArea_groupArea
private RectangleF ElemsArea_groupArea ()
{
    // Frame wraps the trackbar with its comments and the background color button.
    return (RectangleF .Union (trackbarTransparency .RectAround, btnClr_Background .Bounds));
}
// -------------------------------------------------        DrawElems_groupArea
private void DrawElems_groupArea (Graphics grfx)
{
    Draw_Transparency (grfx);
    trackbarTransparency .Draw (grfx);
}
// -------------------------------------------------        SynchroMove_groupArea
private void SynchroMove_groupArea (int dx, int dy)
{
    trackbarTransparency .Move (dx, dy);
    btnClr_Background .Left += dx;
    btnClr_Background .Top += dy;
}
// -------------------------------------------------        IntoMover_groupArea
private void IntoMover_groupArea (Mover mv, int iPos)
{
    mover .Insert (iPos, groupArea);
    // Trackbar adds its own parts at iPos, between the group frame and the color button.
    trackbarTransparency .IntoMover (mv, iPos);
    mover .Insert (iPos, btnClr_Background);
}
// -------------------------------------------------        MoverRenewAttempt
private void MoverRenewAttempt ()
{
    if (RenewParentMover != null)
    {
        RenewParentMover ();
    }
}
// -------------------------------------------------        ViewByMoverStatus
private void ViewByMoverStatus ()
{
    if (RenewParentMover == null)
    {
        DisableGroupComments ();
    }
}
// -------------------------------------------------        ViewByImmutableParams
private void ViewByImmutableParams ()
{
    // Bit test against the chart's immutable flags; when comments are immutable, every comment
    // control is disabled.
    if ((barchart .ImmutableParams & Immutable .Comments) != 0)
    {
        DisableGroupComments ();
    }
}
// -------------------------------------------------        DisableGroupComments
private void DisableGroupComments ()
{
    listComments .Enabled = false;
    textNewComment .Enabled = false;
    btnDelete .Enabled = false;
    btnClr_Comment .Enabled = false;
    btnFont_Comment .Enabled = false;
    btnModify .Enabled = false;
    btnAdd .Enabled = false;
}
// -------------------------------------------------        RefreshView
public void RefreshView ()
{
    // Reloads every chart-bound value into the form and rebuilds samples, filler and mover, so the
    // form matches changes made to the chart elsewhere.
    trackbarTransparency .SliderPositionCoefficient = Auxi_Colours .Transparency (barchart .Underlayer .BackColor);
    FillCommentsList ();
    CommentButtonsView ();
    ViewByMoverStatus ();
    ViewByImmutableParams ();
    checkTextScale .Checked = barchart .ShowTextScale;
    checkNumScale .Checked = barchart .ShowNumScale;
    CreateRectSamples ();
    Rectangle rc = Rectangle .Round (rrFilling .Rectangle);
    int cy = rc .Top + spaceAroundFiller;
    // Same inset rule as in OnLoad: the strip sits spaceAroundFiller below the top of rrFilling
    // and is hFiller high.
    CreateFiller (Rectangle .FromLTRB (rc .Left + spaceAroundFiller, cy, rc .Right - spaceAroundFiller, cy + hFiller));
    RenewMover ();
}
// -------------------------------------------------        FillCommentsList
private void FillCommentsList ()
{
    listComments .Items .Clear ();
    foreach (CommentToRect comment in barchart .Comments)
    {
        // Line breaks become spaces so a multiline comment fits one row; row i matches
        // barchart.Comments[i], which every comment handler relies on.
        ListViewItem item = new ListViewItem (new string [] { comment .Text .Replace ("\r\n", " ") });
        item .Checked = comment .Visible;
        listComments .Items .Add (item);
    }
}
// -------------------------------------------------        CommentButtonsView
private void CommentButtonsView ()
{
    // Edit, delete, color and font buttons need a selected comment; Add is left alone.
    bool bEnable = listComments .Items .Count > 0 && listComments .SelectedIndices .Count > 0;
    btnModify .Enabled = bEnable;
    btnDelete .Enabled = bEnable;
    btnClr_Comment .Enabled = bEnable;
    btnFont_Comment .Enabled = bEnable;
}
// -------------------------------------------------        RenewMover
private void RenewMover ()
{
    // Rebuilt from scratch after any change to the set of movable objects; each insert at 0 goes
    // to the front, so scHelp ends first and the colors group last.
    mover .Clear ();
    groupColors .IntoMover (mover, 0);
    info .IntoMover (mover, 0);
    groupComments .IntoMover (mover, 0);
    groupScales .IntoMover (mover, 0);
    ccBaseLevel .IntoMover (mover, 0);
    groupBorders .IntoMover (mover, 0);
    groupGrids .IntoMover (mover, 0);
    groupArea .IntoMover (mover, 0);
    mover .Insert (0, scHelp);
    // Before OnLoad finishes, the first paint is left to the form showing itself.
    if (bAfterInit)
    {
        Invalidate ();
    }
}
// -------------------------------------------------        Click_miDefaultView
private void Click_miDefaultView (object sender, EventArgs e)
{
    // Resets fonts and control sizes first, because DefaultView lays out the groups from the
    // current control sizes.
    fntSelected = Font;
    listComments .Font = fntSelected;
    textNewComment .Font = fntSelected;
    textBaseLevel .Font = fntSelected;
    listComments .Size = size_default_listComments;
    textNewComment .Size = size_default_textNewComment;
    textBaseLevel .Size = size_default_textBaseLevel;
    DefaultView ();
    // Rebuilds samples and filler for the rectangles DefaultView has just replaced, then
    // re-registers everything.
    CreateRectSamples ();
    Rectangle rc = Rectangle .Round (rrFilling .Rectangle);
    int cy = rc .Top + spaceAroundFiller;
    CreateFiller (Rectangle .FromLTRB (rc .Left + spaceAroundFiller, cy, rc .Right - spaceAroundFiller, cy + hFiller));
    RenewMover ();
}
// -------------------------------------------------        Click_miFont
private void Click_miFont (object sender, EventArgs e)
{
    // Font applies to every group title and control comment and is saved to the registry on
    // closing.
    FontDialog dlg = new FontDialog ();
    dlg .Font = fntSelected;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        fntSelected = dlg .Font;
        groupColors .GroupVisibleParameters .TitleFont = fntSelected;
        groupComments .Font = fntSelected;
        groupScales .Font = fntSelected;
        ccBaseLevel .Font = fntSelected;
        groupBorders .GroupVisibleParameters .TitleFont = fntSelected;
        groupGrids .GroupVisibleParameters .TitleFont = fntSelected;
        trackbarTransparency .CommentsFont = fntSelected;
        // Comment distance is half the height of the text in the new font.
        Size sizeText = Auxi_Geometry .String_RoundMeasure (this, "Transparency", fntSelected);
        int distComment = sizeText .Height / 2;
        // Removes index 2 ("1") before index 1 ("0") so the first removal does not shift the
        // second; the "Transparency" comment at index 0 stays and takes CommentsFont.
        trackbarTransparency .Comments .RemoveAt (2);
        trackbarTransparency .Comments .RemoveAt (1);
        trackbarTransparency .AddComment (0.0, distComment, "0", fntSelected, 0.0, ForeColor);
        trackbarTransparency .AddComment (1.0, distComment, "1", fntSelected, 0.0, ForeColor);
        groupArea .GroupVisibleParameters .TitleFont = fntSelected;
        UpdateSourceForm ();
        Invalidate ();
    }
}
// -------------------------------------------------        OnMouseDown
private void OnMouseDown (object sender, MouseEventArgs e)
{
    // Press point kept so OnMouseUp can tell a click from a drag.
    ptMouse_Down = e .Location;
    if (mover .Catch (e .Location, e .Button))
    {
        if (mover .CaughtSource is ResizableRectangle)
        {
            ResizableRectangle rr = mover .CaughtSource as ResizableRectangle;
            long id = mover .CaughtSource .ID;
            // When a preview rectangle is caught, the relative positions of its attached button
            // (and of the sketch, for the styles preview) are saved for OnMouseMove.
            if (id == rrBorderStyles .ID)
            {
                Auxi_Geometry .CoefficientsByLocation (rr .Rectangle, btnClr_Border .Location, out coefBtnX, out coefBtnY);
                Auxi_Geometry .CoefficientsByLocation (rr .Rectangle, rrSketch .Location, out coef_X2, out coef_Y2);
            }
            else if (id == rrVerGrid .ID)
            {
                Auxi_Geometry .CoefficientsByLocation (rr .Rectangle, btnClr_VerGrid .Location, out coefBtnX, out coefBtnY);
            }
            else if (id == rrHorGrid .ID)
            {
                Auxi_Geometry .CoefficientsByLocation (rr .Rectangle, btnClr_HorGrid .Location, out coefBtnX, out coefBtnY);
            }
        }
        else if (mover .CaughtSource is RectInsideRect)
        {
            (mover .CaughtSource as RectInsideRect) .StartMove (e .Location);
        }
    }
    // Cleared on every press, so assigning a menu in OnMouseUp raises ContextMenuStripChanged,
    // which shows it.
    ContextMenuStrip = null;
}
// -------------------------------------------------        OnMouseUp
private void OnMouseUp (object sender, MouseEventArgs e)
{
    ptMouse_Up = e .Location;
    // Drag distance; at 3 pixels or less the release is treated as a click.
    double dist = Auxi_Geometry .Distance (ptMouse_Down, e .Location);
    int iObject, iNode;
    if (mover .Release (out iObject, out iNode))
    {
        GraphicalObject grobj = mover .ReleasedSource;
        long id = grobj .ID;
        if (e .Button == MouseButtons .Left)
        {
            if (grobj is ResizableRectangle)
            {
                ResizableRectangle rr = grobj as ResizableRectangle;
                // Click on a preview counts only for the rectangle's last node, not its other
                // nodes, and only when the mouse barely moved.
                if (dist <= 3 && iNode == rr .NodesCount - 1)
                {
                    Rectangle rc = Rectangle .Round (rr .Rectangle);
                    if (id == rrBorderStyles .ID)
                    {
                        // Five vertical strips, with the strip index cast straight to DashStyle: 0
                        // Solid, 1 Dash, 2 Dot, 3 DashDot, 4 DashDotDot.
                        barchart .Underlayer .BorderStyle = (DashStyle) Auxi_Geometry .StripOfPointInRectangle (rc, 5, LineDir .Ver, e .Location);
                    }
                    else if (id == rrVerGrid .ID)
                    {
                        // Six strips: 0 to 4 set the style, and strip 5 only hides the grid,
                        // keeping the last style for when it is shown again.
                        int iStrip = Auxi_Geometry .StripOfPointInRectangle (rc, 6, LineDir .Ver, e .Location);
                        if (iStrip < 5)
                        {
                            barchart .Underlayer .VerGridStyle = (DashStyle) iStrip;
                        }
                        barchart .Underlayer .ShowVerGrid = iStrip < 5;
                    }
                    else if (id == rrHorGrid .ID)
                    {
                        int iStrip = Auxi_Geometry .StripOfPointInRectangle (rc, 6, LineDir .Hor, e .Location);
                        if (iStrip < 5)
                        {
                            barchart .Underlayer .HorGridStyle = (DashStyle) iStrip;
                        }
                        barchart .Underlayer .ShowHorGrid = iStrip < 5;
                    }
                    else if (id == rrSketch .ID)
                    {
                        // First strip containing the click is toggled; the whole array is assigned
                        // back so the property setter receives the change.
                        for (int i = 0; i < 4; i++)
                        {
                            if (rcBorder [i] .Contains (e .Location))
                            {
                                bool [] bShow = barchart .Underlayer .ShowBorders;
                                bShow [i] = !bShow [i];
                                barchart .Underlayer .ShowBorders = bShow;
                                break;
                            }
                        }
                    }
                    // Raised for any accepted click here, including a sketch click that hit no
                    // strip.
                    UpdateSourceForm ();
                }
                // After a move or resize, a sketch overlapping the styles preview is moved 8
                // pixels right of it with the tops aligned.
                if (id == rrSketch .ID || id == rrBorderStyles .ID)
                {
                    if (rrBorderStyles .Rectangle .IntersectsWith (rrSketch .Rectangle))
                    {
                        rrSketch .Move (Convert .ToInt32 (rrBorderStyles .Rectangle .Right + 8 - rrSketch .Location .X),
                                        Convert .ToInt32 (rrBorderStyles .Rectangle .Top - rrSketch .Location .Y));
                        groupBorders .Update ();
                    }
                }
                else if (id == rrSamples .ID || id == rrFilling .ID)
                {
                    // Likewise, an overlapping filling rectangle is moved 12 pixels below the
                    // samples with the left edges aligned.
                    if (rrSamples .Rectangle .IntersectsWith (rrFilling .Rectangle))
                    {
                        rrFilling .Move (Convert .ToInt32 (rrSamples .Left - rrFilling .Left),
                                         Convert .ToInt32 (rrSamples .Bottom + 12 - rrFilling .Top));
                        groupColors .Update ();
                    }
                }
            }
            else if (grobj is TrackbarSlider)
            {
                // Transparency has already been updated live in OnMouseMove; here the tooltip is
                // refreshed and the owner notified.
                barchart .Underlayer .Transparency = (grobj as TrackbarSlider) .PositionCoefficient;
                toolTip1 .SetToolTip (btnClr_Background, Auxi_Convert .Clr_RGBTransparency (barchart .Underlayer .BackColor, ColorStr .IN_ROWS_WITH_LETTERS));
                UpdateSourceForm ();
            }
            else if (grobj is RectInsideRect)
            {
                // Finds the dragged sample's index; its new x decides where its color goes.
                int iFrom = 0;
                for ( ; iFrom < samples .Count; iFrom++)
                {
                    if (id == samples [iFrom] .ID)
                    {
                        break;
                    }
                }
                int xNew = samples [iFrom] .Location .X;
                int iTo = 0;
                // Searches left first for the first sample at or right of the new x; if none,
                // searches from the right for the last sample left of it. With x at 60, 120, 180,
                // 240, dropping sample 3 at 100 gives iTo 1, and dropping sample 0 at 200 gives
                // iTo 2.
                for ( ; iTo < iFrom; iTo++)
                {
                    if (xNew <= samples [iTo] .Location .X)
                    {
                        break;
                    }
                }
                if (iTo == iFrom)
                {
                    for (iTo = samples .Count - 1; iTo > iFrom; iTo--)
                    {
                        if (xNew > samples [iTo] .Location .X)
                        {
                            break;
                        }
                    }
                }
                if (iFrom != iTo)
                {
                    // Order changes in the chart's color list, and samples are rebuilt from it
                    // rather than moved.
                    barchart .MoveColor (iFrom, iTo);
                    CreateRectSamples ();
                    RenewMover ();
                    UpdateSourceForm ();
                }
                else
                {
                    // Same position: the sample snaps back to its slot.
                    SamplesStandardPlaces ();
                }
            }
            else if (grobj is DominantControl)
            {
                (grobj as DominantControl) .CheckSubordinates ();
                // Ensures the dropped control's subordinates are in valid places, then refits the
                // comments group frame.
                groupComments .Update ();
            }
            else if (grobj is SubordinateControl)
            {
                (grobj as SubordinateControl) .CheckLocation ();
                groupComments .Update ();
            }
            else if (grobj is SolitaryControl)
            {
                // A dropped color button that overlaps its own preview is moved 8 pixels right of
                // it with the tops aligned.
                Control ctrl = (grobj as SolitaryControl) .Control;
                Rectangle rcCtrl = ctrl .Bounds;
                if (ctrl == btnClr_Border && rrBorderStyles .Rectangle .IntersectsWith (rcCtrl))
                {
                    btnClr_Border .Location = Point .Round (new PointF (rrBorderStyles .Rectangle .Right + 8, rrBorderStyles .Rectangle .Top));
                    groupBorders .Update ();
                }
                else if (ctrl == btnClr_VerGrid && rrVerGrid .Rectangle .IntersectsWith (rcCtrl))
                {
                    btnClr_VerGrid .Location = Point .Round (new PointF (rrVerGrid .Rectangle .Right + 8, rrVerGrid .Rectangle .Top));
                    groupGrids .Update ();
                }
                else if (ctrl == btnClr_HorGrid && rrHorGrid .Rectangle .IntersectsWith (rcCtrl))
                {
                    btnClr_HorGrid .Location = Point .Round (new PointF (rrHorGrid .Rectangle .Right + 8, rrHorGrid .Rectangle .Top));
                    groupGrids .Update ();
                }
            }
            Invalidate ();
        }
        else if (e .Button == MouseButtons .Right && dist <= 3)
        {
            if (grobj is RectInsideRect)
            {
                // Searches for the right-clicked sample; return leaves iTouchedSample at its index
                // and skips the other cases.
                for (iTouchedSample = samples .Count - 1; iTouchedSample >= 0; iTouchedSample--)
                {
                    if (id == samples [iTouchedSample] .ID)
                    {
                        ContextMenuStrip = menuOnSamples;
                        return;
                    }
                }
            }
            else if (grobj is ResizableRectangle && id == rrSamples .ID)
            {
                // Right click on the empty samples area offers Add and Reverse only, since
                // OnOpening_menuOnSamples disables the rest for -1.
                iTouchedSample = -1;
                ContextMenuStrip = menuOnSamples;
            }
            else if (grobj is ElasticGroup)
            {
                // Group kept so the elastic-group menu knows which group to act on.
                groupPressed_Elastic = grobj as ElasticGroup;
                ContextMenuStrip = menuOnElasticGroup;
            }
            else if (grobj is ArbitraryGroup)
            {
                groupPressed_Arbitrary = grobj as ArbitraryGroup;
                ContextMenuStrip = menuOnArbitraryGroup;
            }
            else if (grobj is CommentedControlLTP && id == ccBaseLevel .ID)
            {
                // Only the base-level comment has its own menu.
                ContextMenuStrip = menuOnComment;
            }
        }
    }
    else if (e .Button == MouseButtons .Right && dist <= 3)
    {
        // Right click on empty space opens the form-wide font and default-view menu.
        ContextMenuStrip = menuOnEmpty;
    }
}
// -------------------------------------------------        MoveSample
private bool MoveSample (int iFrom, int iTo)
{
    // Reorders the samples list alone; out-of-range or equal indices leave it unchanged and return
    // false.
    if (0 <= iFrom && iFrom < samples .Count && 0 <= iTo && iTo < samples .Count && iFrom != iTo)
    {
        RectInsideRect sample = samples [iFrom];
        samples .RemoveAt (iFrom);
        samples .Insert (iTo, sample);
        return (true);
    }
    return (false);
}
// -------------------------------------------------        UpdateSourceForm
private void UpdateSourceForm ()
{
    // No effect when nobody subscribes.
    if (Changed != null)
    {
        Changed (this, new EventArgs ());
    }
}
// -------------------------------------------------        OnMouseMove
private void OnMouseMove (object sender, MouseEventArgs e)
{
    // Move returns true only while an object is caught, so hovering does nothing.
    if (mover .Move (e .Location))
    {
        GraphicalObject grobj = mover .CaughtSource;
        if (grobj is DominantControl || grobj is SubordinateControl || grobj is ElasticGroup ||
            grobj is ArbitraryGroup || grobj is SolitaryControl || grobj is CommentedControl)
        {
            // Update repaints at once for moved controls, whose old positions would otherwise
            // leave traces until the next paint.
            Update ();
        }
        else if (grobj is TrackbarSlider)
        {
            // Transparency is applied live and the brush rebuilt from the resulting BackColor, so
            // the previews follow the slider.
            barchart .Underlayer .Transparency = (grobj as TrackbarSlider) .PositionCoefficient;
            brushUnderlayer = new SolidBrush (barchart .Underlayer .BackColor);
        }
        else if (grobj is TwoEndFiller)
        {
            // Dragging the filler updates the chart's fill coefficients live and notifies the
            // owner on every move.
            barchart .FillCoefficients (filler .LeftEmpty, filler .FilledPart);
            UpdateSourceForm ();
        }
        else if (grobj is ResizableRectangle)
        {
            long id = grobj .ID;
            ResizableRectangle rr = grobj as ResizableRectangle;
            if (id == rrSamples .ID)
            {
                // Resizing the samples area changes each sample's bounding area and height (area
                // height minus 6), then spreads them evenly.
                foreach (RectInsideRect sample in samples)
                {
                    sample .Areal = Rectangle .Round (rrSamples .Rectangle);
                    sample .Height = sample .Areal .Height - 6;
                }
                SamplesStandardPlaces ();
            }
            else if (id == rrBorderStyles .ID)
            {
                // Attached button follows the resize at its saved relative position; the sketch is
                // moved by the difference between its current and computed corners.
                btnClr_Border .Location = Point .Round (Auxi_Geometry .LocationByCoefficients (rr .Rectangle, coefBtnX, coefBtnY));
                Point ptSketch = Point .Round (Auxi_Geometry .LocationByCoefficients (rr .Rectangle, coef_X2, coef_Y2));
                rrSketch .Move (Convert .ToInt32 (ptSketch .X - rrSketch .Left), Convert .ToInt32 (ptSketch .Y - rrSketch .Top));
            }
            else if (id == rrVerGrid .ID)
            {
                btnClr_VerGrid .Location = Point .Round (Auxi_Geometry .LocationByCoefficients (rr .Rectangle, coefBtnX, coefBtnY));
            }
            else if (id == rrHorGrid .ID)
            {
                btnClr_HorGrid .Location = Point .Round (Auxi_Geometry .LocationByCoefficients (rr .Rectangle, coefBtnX, coefBtnY));
            }
        }
        // Every arbitrary group refits its frame on each move, whatever was dragged.
        groupColors .Update ();
        groupBorders .Update ();
        groupGrids .Update ();
        groupArea .Update ();
        Invalidate ();
    }
}
// -------------------------------------------------        OnMouseDoubleClick
private void OnMouseDoubleClick (object sender, MouseEventArgs e)
{
    if (e .Button == MouseButtons .Left)
    {
        // Double click acts on whatever the preceding press caught.
        if (mover .Release ())
        {
            Point ptScreen = PointToScreen (e .Location);
            GraphicalObject grobj = mover .ReleasedSource;
            if (grobj is ElasticGroup)
            {
                groupPressed_Elastic = grobj as ElasticGroup;
                groupPressed_Elastic .ParametersDialog (this, new EventHandler (ParamsChanged), ptScreen, false);
            }
            else if (grobj is InfoOnRequest)
            {
                info .ParametersDialog (this, new Delegate_NoParams (RenewMover), new EventHandler (ParamsChanged), ptScreen);
            }
            else if (grobj is ArbitraryGroup)
            {
                // Clipping is relaxed while the modal dialog is open and set back to Safe
                // afterward; the group gets the edited copy only on OK.
                mover .Clipping = Clipping .Unsafe;
                groupPressed_Arbitrary = grobj as ArbitraryGroup;
                GroupVisibleParameters visparams = groupPressed_Arbitrary .GroupVisibleParameters .Copy ();
                Form_ArbitraryGroupParams form = new Form_ArbitraryGroupParams (visparams, groupPressed_Arbitrary .Title, ptScreen);
                if (DialogResult .OK == form .ShowDialog ())
                {
                    groupPressed_Arbitrary .GroupVisibleParameters = visparams;
                    groupPressed_Arbitrary .Update ();
                    Invalidate ();
                }
                mover .Clipping = Clipping .Safe;
            }
        }
    }
    else
    {
        // Other buttons clear any menu set by the preceding clicks.
        ContextMenuStrip = null;
    }
}
// -------------------------------------------------        OnContextMenuChanged
private void OnContextMenuChanged (object sender, EventArgs e)
{
    if (ContextMenuStrip != null)
    {
        // Menu appears at the last release point, converted to screen coordinates.
        ContextMenuStrip .Show (PointToScreen (ptMouse_Up));
    }
}
// -------------------------------------------------        ParamsChanged
private void ParamsChanged (object sender, EventArgs ea)
{
    Invalidate ();
}
// -------------------------------------------------        OnPaint
private void OnPaint (object sender, PaintEventArgs e)
{
    Graphics grfx = e .Graphics;
    // Paint order sets the stacking: groups painted later cover earlier ones.
    groupColors .Draw (grfx);
    info .Draw (grfx);
    groupComments .Draw (grfx);
    groupScales .Draw (grfx);
    ccBaseLevel .Draw (grfx);
    groupBorders .Draw (grfx);
    groupGrids .Draw (grfx);
    groupArea .Draw (grfx);
}
// -------------------------------------------------        Click_btnHelp
private void Click_btnHelp (object sender, EventArgs e)
{
    // Info panel becomes visible and joins the mover; the button stays disabled until the panel is
    // hidden and OnLoad runs again.
    info .Visible = true;
    btnHelp .Enabled = false;
    RenewMover ();
}
// -------------------------------------------------        OnOpening_menuOnSamples
private void OnOpening_menuOnSamples (object sender, CancelEventArgs e)
{
    // Modify and Delete need a touched sample; Delete also needs more colors than data sets, so
    // the chart keeps at least one color per set.
    menuOnSamples .Items ["miModifyColor"] .Enabled = iTouchedSample >= 0;
    menuOnSamples .Items ["miDeleteColor"] .Enabled = iTouchedSample >= 0 && barchart .SetsNumber < barchart .Colors .Count;
}
// -------------------------------------------------        Click_miAddColor
private void Click_miAddColor (object sender, EventArgs e)
{
    ColorDialog dlg = new ColorDialog ();
    // Dialog starts from the last sample's color, so this needs at least one sample.
    dlg .Color = samples [samples .Count - 1] .Color;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        barchart .Colors .Add (dlg .Color);
        CreateRectSamples ();
        RenewMover ();
    }
}
// -------------------------------------------------        Click_miModifyColor
private void Click_miModifyColor (object sender, EventArgs e)
{
    ColorDialog dlg = new ColorDialog ();
    dlg .Color = samples [iTouchedSample] .Color;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        barchart .ChangeColor (iTouchedSample, dlg .Color);
        UpdateSourceForm ();
        CreateRectSamples ();
        RenewMover ();
    }
}
// -------------------------------------------------        Click_miDeleteColor
private void Click_miDeleteColor (object sender, EventArgs e)
{
    // Index is valid here because the menu enables Delete only for a touched sample.
    barchart .Colors .RemoveAt (iTouchedSample);
    UpdateSourceForm ();
    CreateRectSamples ();
    RenewMover ();
}
// -------------------------------------------------        Click_miReverseColors
private void Click_miReverseColors (object sender, EventArgs e)
{
    barchart .Colors .Reverse ();
    UpdateSourceForm ();
    CreateRectSamples ();
    RenewMover ();
}
// -------------------------------------------------        Opening_menuOnElasticGroup
private void Opening_menuOnElasticGroup (object sender, CancelEventArgs e)
{
    ToolStripItemCollection items = menuOnElasticGroup .Items;
    // Only the comments group supports fixing its elements and restoring its default layout; the
    // item text shows the state of the group's first element.
    if (groupPressed_Elastic .ID == groupComments .ID)
    {
        items ["miFixUnfixElements_Elastic"] .Enabled = true;
        items ["miGroupDefaultView_Elastic"] .Enabled = true;
        bool bFixed = groupComments .Elements [0] .TransparentForMover;
        items ["miFixUnfixElements_Elastic"] .Text = bFixed ? "Unfix group elements" : "Fix group elements";
    }
    else
    {
        items ["miFixUnfixElements_Elastic"] .Enabled = false;
        items ["miGroupDefaultView_Elastic"] .Enabled = false;
    }
}
// -------------------------------------------------        Click_miModifyGroup_Elastic
private void Click_miModifyGroup_Elastic (object sender, EventArgs e)
{
    groupPressed_Elastic .ParametersDialog (this, new EventHandler (ParamsChanged), PointToScreen (ptMouse_Up), false);
}
// -------------------------------------------------        Click_miUseAsSample_Elastic
private void Click_miUseAsSample_Elastic (object sender, EventArgs e)
{
    GroupVisibleParameters visparams = groupPressed_Elastic .GroupVisibleParameters;
    // Style of the pressed elastic group is copied to the other elastic group and all four
    // arbitrary groups.
    ElasticGroup groupOther = groupComments .ID == groupPressed_Elastic .ID ? groupScales : groupComments;
    groupOther .VisibleParametersAdjustment (visparams);
    groupColors .VisibleParametersAdjustment (visparams);
    groupBorders .VisibleParametersAdjustment (visparams);
    groupGrids .VisibleParametersAdjustment (visparams);
    groupArea .VisibleParametersAdjustment (visparams);
    RenewMover ();
}
// -------------------------------------------------        Click_miFixUnfixElements_Elastic
private void Click_miFixUnfixElements_Elastic (object sender, EventArgs e)
{
    // Flips the state read from the first element and applies it to every element at once.
    groupComments .ElementsTransparencyForMover = !groupComments .Elements [0] .TransparentForMover;
    RenewMover ();
}
// -------------------------------------------------        Click_miGroupDefaultView_Elastic
private void Click_miGroupDefaultView_Elastic (object sender, EventArgs e)
{
    // Location is saved first because DefaultView_groupComments creates a new group at the default
    // spot.
    PointF ptLT = groupComments .Location;
    DefaultView_groupComments ();
    groupComments .Location = ptLT;
    RenewMover ();
}
// -------------------------------------------------        Click_miModifyGroup_Arbitrary
private void Click_miModifyGroup_Arbitrary (object sender, EventArgs e)
{
    mover .Clipping = Clipping .Unsafe;
    // Dialog edits a copy; the group gets it only on OK.
    GroupVisibleParameters visparams = groupPressed_Arbitrary .GroupVisibleParameters .Copy ();
    Form_ArbitraryGroupParams form = new Form_ArbitraryGroupParams (visparams, groupPressed_Arbitrary .Title, PointToScreen (ptMouse_Up));
    if (DialogResult .OK == form .ShowDialog ())
    {
        groupPressed_Arbitrary .GroupVisibleParameters = visparams;
        groupPressed_Arbitrary .Update ();
        Invalidate ();
    }
    mover .Clipping = Clipping .Safe;
}
// -------------------------------------------------        Click_miUseAsSample_Arbitrary
private void Click_miUseAsSample_Arbitrary (object sender, EventArgs e)
{
    GroupVisibleParameters visparams = groupPressed_Arbitrary .GroupVisibleParameters;
    groupComments .VisibleParametersAdjustment (visparams);
    groupScales .VisibleParametersAdjustment (visparams);
    groupColors .VisibleParametersAdjustment (visparams);
    groupBorders .VisibleParametersAdjustment (visparams);
    groupGrids .VisibleParametersAdjustment (visparams);
    groupArea .VisibleParametersAdjustment (visparams);
    RenewMover ();
}
// -------------------------------------------------        Click_miCommentFont
private void Click_miCommentFont (object sender, EventArgs e)
{
    FontDialog dlg = new FontDialog ();
    // Font and color of the base-level comment only; chart comments are edited elsewhere.
    dlg .Font = ccBaseLevel .CommentFont;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        ccBaseLevel .Font = dlg .Font;
        Invalidate ();
    }
}
// -------------------------------------------------        Click_miCommentColor
private void Click_miCommentColor (object sender, EventArgs e)
{
    ColorDialog dlg = new ColorDialog ();
    dlg .Color = ccBaseLevel .CommentColor;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        ccBaseLevel .CommentColor = dlg .Color;
        Invalidate ();
    }
}
// -------------------------------------------------        Click_btnClr_Border
private void Click_btnClr_Border (object sender, EventArgs ea)
{
    ColorDialog dlg = new ColorDialog ();
    dlg .Color = barchart .Underlayer .BorderColor;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        // Tooltip shows the new color, and the owner is told so the chart redraws.
        barchart .Underlayer .BorderColor = dlg .Color;
        toolTip1 .SetToolTip (btnClr_Border, Auxi_Convert .ClrToStr (barchart .Underlayer .BorderColor, ColorStr .IN_ROWS_WITH_LETTERS));
        UpdateSourceForm ();
    }
}
// -------------------------------------------------        Click_btnClr_Background
private void Click_btnClr_Background (object sender, EventArgs e)
{
    ColorDialog dlg = new ColorDialog ();
    dlg .Color = barchart .Underlayer .BackColor;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        // Writes BasicBackColor, then reads BackColor for the tooltip and brush, so both show the
        // value the underlayer now reports.
        barchart .Underlayer .BasicBackColor = dlg .Color;
        toolTip1 .SetToolTip (btnClr_Background, Auxi_Convert .Clr_RGBTransparency (barchart .Underlayer .BackColor, ColorStr .IN_ROWS_WITH_LETTERS));
        if (bDrawUnderlayer)
        {
            brushUnderlayer = new SolidBrush (barchart .Underlayer .BackColor);
        }
        UpdateSourceForm ();
        Invalidate ();
    }
}
// -------------------------------------------------        Click_checkTextScale
private void Click_checkTextScale (object sender, EventArgs e)
{
    // After a scale is shown or hidden, the owner is notified and asked to rebuild its mover.
    barchart .ShowTextScale = ((CheckBox) sender) .Checked;
    UpdateSourceForm ();
    MoverRenewAttempt ();
}
// -------------------------------------------------        Click_checkNumScale
private void Click_checkNumScale (object sender, EventArgs e)
{
    barchart .ShowNumScale = ((CheckBox) sender) .Checked;
    UpdateSourceForm ();
    MoverRenewAttempt ();
}
// -------------------------------------------------        Click_btnClr_VerGrid
private void Click_btnClr_VerGrid (object sender, EventArgs ea)
{
    ColorDialog dlg = new ColorDialog ();
    dlg .Color = barchart .Underlayer .VerGridColor;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        barchart .Underlayer .VerGridColor = dlg .Color;
        toolTip1 .SetToolTip (btnClr_VerGrid, Auxi_Convert .ClrToStr (barchart .Underlayer .VerGridColor, ColorStr .IN_ROWS_WITH_LETTERS));
        UpdateSourceForm ();
    }
}
// -------------------------------------------------        Click_btnClr_HorGrid
private void Click_btnClr_HorGrid (object sender, EventArgs ea)
{
    ColorDialog dlg = new ColorDialog ();
    dlg .Color = barchart .Underlayer .HorGridColor;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        barchart .Underlayer .HorGridColor = dlg .Color;
        toolTip1 .SetToolTip (btnClr_HorGrid, Auxi_Convert .ClrToStr (barchart .Underlayer .HorGridColor, ColorStr .IN_ROWS_WITH_LETTERS));
        UpdateSourceForm ();
    }
}
// -------------------------------------------------        KeyDown_textBaseLevel
private void KeyDown_textBaseLevel (object sender, KeyEventArgs kea)
{
    TextBox textbox = (TextBox) sender;
    // Only Enter commits; GetDouble reports unreadable text itself, and the chart is left
    // unchanged.
    if (kea .KeyCode == Keys .Return)
    {
        double fVal;
        if (Auxi_Convert .GetDouble (textbox .Text, "Base level", out fVal, true))
        {
            barchart .BaseLevel = fVal;
            // Text is rewritten from the stored value in the numeric scale's format.
            textbox .Text = barchart .BaseLevel .ToString (barchart .NumScale .ValuesFormat);
            UpdateSourceForm ();
        }
    }
}
// -------------------------------------------------        SelectedIndexChanged_listTexts
private void SelectedIndexChanged_listTexts (object sender, EventArgs e)
{
    ListView list = sender as ListView;
    if (list .SelectedIndices .Count > 0)
    {
        // Selected comment's font, color and text become the editing values, so the buttons start
        // from them.
        int iComment = list .SelectedIndices [0];
        CommentToRect comment = barchart .Comments [iComment];
        fontComment = comment .Font;
        clrComment = comment .Color;
        textNewComment .Text = comment .Text;
        toolTip1 .SetToolTip (btnFont_Comment, Auxi_Convert .FontInDetails (fontComment));
        toolTip1 .SetToolTip (btnClr_Comment, Auxi_Convert .ClrToStr (clrComment, ColorStr .IN_ROWS_WITH_LETTERS));
    }
    // Runs even when the selection was cleared, to disable the buttons that need one.
    CommentButtonsView ();
}
// -------------------------------------------------        ItemCheck_listComments
private void ItemCheck_listComments (object sender, ItemCheckEventArgs e)
{
    if (bAfterInit)
    {
        // NewValue is used because Checked still holds the old state while ItemCheck runs; the
        // chart's cover is redefined and the owner's mover renewed.
        barchart .Comments [e .Index] .Visible = e .NewValue == CheckState .Checked;
        barchart .DefineCover ();
        MoverRenewAttempt ();
        UpdateSourceForm ();
    }
}
// -------------------------------------------------        ClientSizeChanged_listComments
private void ClientSizeChanged_listComments (object sender, EventArgs e)
{
    // Single column fills the list width minus a vertical scrollbar and 4 pixels, so rows never
    // need a horizontal scrollbar.
    listComments .Columns [0] .Width = listComments .Width - (SystemInformation .VerticalScrollBarWidth + 4);
}
// -------------------------------------------------        Click_btnClr_Comment
private void Click_btnClr_Comment (object sender, EventArgs ea)
{
    ColorDialog dlg = new ColorDialog ();
    dlg .Color = clrComment;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        // Color is kept even with no selection, so it applies to the next added comment; the owner
        // is notified only if the edited comment is visible.
        clrComment = dlg .Color;
        toolTip1 .SetToolTip (btnClr_Comment, Auxi_Convert .ClrToStr (clrComment, ColorStr .IN_ROWS_WITH_LETTERS));
        if (listComments .SelectedIndices .Count > 0)
        {
            int iComment = listComments .SelectedIndices [0];
            barchart .Comments [iComment] .Color = clrComment;
            if (barchart .Comments [iComment] .Visible)
            {
                UpdateSourceForm ();
            }
        }
    }
}
// -------------------------------------------------        Click_btnFont_Comment
private void Click_btnFont_Comment (object sender, EventArgs e)
{
    FontDialog dlg = new FontDialog ();
    dlg .Font = fontComment;
    if (dlg .ShowDialog () == DialogResult .OK)
    {
        fontComment = dlg .Font;
        toolTip1 .SetToolTip (btnFont_Comment, Auxi_Convert .FontInDetails (fontComment));
        if (listComments .SelectedIndices .Count > 0)
        {
            int iComment = listComments .SelectedIndices [0];
            barchart .Comments [iComment] .Font = fontComment;
            // Font changes the comment's size, so the owner's mover is renewed whether or not the
            // comment is visible.
            MoverRenewAttempt ();
            if (barchart .Comments [iComment] .Visible)
            {
                UpdateSourceForm ();
            }
        }
    }
}
// -------------------------------------------------        Click_btnDeleteComment
private void Click_btnDeleteComment (object sender, EventArgs ea)
{
    if (listComments .SelectedIndices .Count > 0)
    {
        int iComment = listComments .SelectedIndices [0];
        // Comment is removed by its list index, then the list is refilled so rows match the chart
        // again.
        barchart .RemoveComment (iComment);
        MoverRenewAttempt ();
        UpdateSourceForm ();
        FillCommentsList ();
    }
    else
    {
        MessageBox .Show ("Comment to delete is not selected", "Delete comment", MessageBoxButtons .OK, MessageBoxIcon .Exclamation);
    }
}
// -------------------------------------------------        Click_AddComment
private void Click_AddComment (object sender, EventArgs ea)
{
    // Trailing whitespace is trimmed; text that is empty after trimming is rejected.
    string strText = textNewComment .Text .TrimEnd ();
    if (string .IsNullOrEmpty (strText))
    {
        MessageBox .Show ("Text of the new comment is not ready", "Add comment", MessageBoxButtons .OK, MessageBoxIcon .Exclamation);
        return;
    }
    // New comment takes the current fontComment and clrComment.
    barchart .AddComment (0.5, 0.5, strText, fontComment, 0.0, clrComment);
    MoverRenewAttempt ();
    UpdateSourceForm ();
    FillCommentsList ();
}
// -------------------------------------------------        Click_btnModifyComment
private void Click_btnModifyComment (object sender, EventArgs ea)
{
    if (listComments .SelectedIndices .Count > 0)
    {
        int iComment = listComments .SelectedIndices [0];
        string strText = textNewComment .Text .TrimEnd ();
        if (!string .IsNullOrEmpty (strText))
        {
            barchart .Comments [iComment] .Text = strText;
            // Cover is redefined because the new text can change the comment's size.
            barchart .Comments [iComment] .DefineCover ();
            UpdateSourceForm ();
            FillCommentsList ();
        }
        else
        {
            MessageBox .Show ("The comment's text cannot be modified to an empty string.", "Modify comment",
                              MessageBoxButtons .OK, MessageBoxIcon .Exclamation);
        }
    }
    else
    {
        MessageBox .Show ("Comment to modify is not selected", "Modify comment", MessageBoxButtons .OK, MessageBoxIcon .Exclamation);
    }
}
// -------------------------------------------------        Click_logo
private void Click_logo (object sender, EventArgs e)
{
    // About form opens centered on the logo button.
    Form_AboutLibrary form = new Form_AboutLibrary (PointToScreen (Auxi_Geometry .Middle (buttonLogo .Bounds)));
    form .ShowDialog ();
}
// -------------------------------------------------        SaveInfoToRegistry
private void SaveInfoToRegistry ()
{
    // Key lives under HKEY_CURRENT_USER at the executable-defined path plus strAddRegKey.
    string strkey = Auxi_DLL_Internal .PathDefinedByExecutable ();
    strkey += strAddRegKey;
    RegistryKey regkey = null;
    try
    {
        regkey = Registry .CurrentUser .CreateSubKey (strkey);
        if (regkey != null)
        {
            // Fifteen entries in fixed order; RestoreFromRegistry reads them by these same indices
            // (size at 1, buttons at 4 to 11, font at 12 to 14).
            regkey .SetValue (nameSizes, new string [] { m_version .ToString (),
                                                         ClientSize .Width .ToString (),
                                                         ClientSize .Height .ToString (),
                                                         info .Visible .ToString (),
                                                         btnClr_Border .Left .ToString (),
                                                         btnClr_Border .Top .ToString (),
                                                         btnClr_VerGrid .Left .ToString (),
                                                         btnClr_VerGrid .Top .ToString (),
                                                         btnClr_HorGrid .Left .ToString (),
                                                         btnClr_HorGrid .Top .ToString (),
                                                         btnClr_Background .Left .ToString (),
                                                         btnClr_Background .Top .ToString (),
                                                         fntSelected .Name,
                                                         fntSelected .SizeInPoints .ToString (),
                                                         ((int) fntSelected .Style) .ToString () },
                              RegistryValueKind .MultiString);
            // Each object saves its own layout under its own name; RestoreFromRegistry reads them
            // back by the same names.
            scHelp .IntoRegistry (regkey, "scHelp");
            info .IntoRegistry (regkey, "Info");
            rrSamples .IntoRegistry (regkey, "RR_Samples");
            rrFilling .IntoRegistry (regkey, "RR_Filling");
            groupColors .IntoRegistry (regkey, "groupColors");
            groupComments .IntoRegistry (regkey, "groupComments");
            groupScales .IntoRegistry (regkey, "groupScales");
            ccBaseLevel .IntoRegistry (regkey, "ccBaseLevel");
            rrBorderStyles .IntoRegistry (regkey, "RR_BorderStyles");
            rrSketch .IntoRegistry (regkey, "RR_Sketch");
            groupBorders .IntoRegistry (regkey, "Borders");
            rrVerGrid .IntoRegistry (regkey, "RR_VerGrid");
            rrHorGrid .IntoRegistry (regkey, "RR_HorGrid");
            groupGrids .IntoRegistry (regkey, "Grids");
            trackbarTransparency .IntoRegistry (regkey, "Track");
            groupArea .IntoRegistry (regkey, "Area");
        }
    }
    catch
    {
    }
    finally
    {
        // Key is closed on every path; any exception is swallowed, so closing the form never fails
        // over the registry.
        if (regkey != null) regkey .Close ();
    }
}
// -------------------------------------------------        RestoreFromRegistry
private void RestoreFromRegistry ()
{
    string strkey = Auxi_DLL_Internal .PathDefinedByExecutable ();
    strkey += strAddRegKey;
    RegistryKey regkey = null;
    try
    {
        regkey = Registry .CurrentUser .OpenSubKey (strkey);
        if (regkey != null)
        {
            string [] strSizes = (string []) regkey .GetValue (nameSizes);
            // Saved data is used only with exactly 15 entries and version 701; otherwise nothing
            // is restored and DefaultView runs.
            if (strSizes != null && strSizes .Length == 15 && Convert .ToInt32 (strSizes [0]) == 701)
            {
                // Size is read from entries 1 and 2.
                ClientSize = Auxi_Convert .ToSize (strSizes, 1);
                scHelp = SolitaryControl .FromRegistry (regkey, "scHelp", btnHelp);
                info = InfoOnRequest .FromRegistry (this, regkey, "Info", Convert .ToBoolean (strSizes [3]), btnHelp, new Delegate_NoParams (RenewMover));
                // Every early return leaves bRestored false, and OnLoad then calls DefaultView,
                // which rebuilds every object.
                if (scHelp == null || info == null)
                {
                    return;
                }
                // Buttons take their saved positions before their groups are restored, so each
                // group finds its elements where they were.
                btnClr_Border .Location = Auxi_Convert .ToPoint (strSizes, 4);
                btnClr_VerGrid .Location = Auxi_Convert .ToPoint (strSizes, 6);
                btnClr_HorGrid .Location = Auxi_Convert .ToPoint (strSizes, 8);
                btnClr_Background .Location = Auxi_Convert .ToPoint (strSizes, 10);
                fntSelected = Auxi_Convert .ToFont (strSizes, 12);

                rrSamples = ResizableRectangle .FromRegistry (regkey, "RR_Samples", new Delegate_Draw (Draw_RR_Samples), null);
                if (rrSamples == null)
                {
                    return;
                }
                rrSamples .AreaCursor = Cursors .Hand;
                rrFilling = ResizableRectangle .FromRegistry (regkey, "RR_Filling", new Delegate_Draw (Draw_RR_Filling), new Delegate_NoParams (Change_RR_Filling));
                if (rrFilling == null)
                {
                    return;
                }
                rrFilling .AreaCursor = Cursors .Hand;
                groupColors = ArbitraryGroup .FromRegistry (this, regkey, "groupColors",
                                                            new Delegate_Bounds (ElemsArea_groupColors), new Delegate_Draw (DrawElems_groupColors),
                                                            new Delegate_Move (SynchroMove_groupColors), new Delegate_IntoMover (IntoMover_groupColors));
                groupComments = ElasticGroup .FromRegistry (this, regkey, "groupComments", ctrlsCommentGroup);
                groupScales = ElasticGroup .FromRegistry (this, regkey, "groupScales", ctrlsScales);
                ccBaseLevel = CommentedControlLTP .FromRegistry (this, regkey, "ccBaseLevel", textBaseLevel);

                rrBorderStyles = ResizableRectangle .FromRegistry (regkey, "RR_BorderStyles", new Delegate_Draw (Draw_BorderStyles), null);
                if (rrBorderStyles == null)
                {
                    return;
                }
                rrBorderStyles .AreaCursor = Cursors .Hand;
                rrSketch = ResizableRectangle .FromRegistry (regkey, "RR_Sketch", new Delegate_Draw (Draw_Sketch), null);
                if (rrSketch == null)
                {
                    return;
                }
                rrSketch .AreaCursor = Cursors .Hand;
                groupBorders = ArbitraryGroup .FromRegistry (this, regkey, "Borders",
                                                             new Delegate_Bounds (ElemsArea_groupBorders), new Delegate_Draw (DrawElems_groupBorders),
                                                             new Delegate_Move (SynchroMove_groupBorders), new Delegate_IntoMover (IntoMover_groupBorders));

                rrVerGrid = ResizableRectangle .FromRegistry (regkey, "RR_VerGrid", new Delegate_Draw (Draw_VerGrid), null);
                if (rrVerGrid == null)
                {
                    return;
                }
                rrVerGrid .AreaCursor = Cursors .Hand;
                rrHorGrid = ResizableRectangle .FromRegistry (regkey, "RR_HorGrid", new Delegate_Draw (Draw_HorGrid), null);
                if (rrHorGrid == null)
                {
                    return;
                }
                rrHorGrid .AreaCursor = Cursors .Hand;
                groupGrids = ArbitraryGroup .FromRegistry (this, regkey, "Grids",
                                                           new Delegate_Bounds (ElemsArea_groupGrids), new Delegate_Draw (DrawElems_groupGrids),
                                                           new Delegate_Move (SynchroMove_groupGrids), new Delegate_IntoMover (IntoMover_groupGrids));

                trackbarTransparency = Trackbar .FromRegistry (this, regkey, "Track", new Delegate_Draw (Draw_Transparency));
                if (trackbarTransparency == null)
                {
                    return;
                }
                groupArea = ArbitraryGroup .FromRegistry (this, regkey, "Area",
                                                          new Delegate_Bounds (ElemsArea_groupArea), new Delegate_Draw (DrawElems_groupArea),
                                                          new Delegate_Move (SynchroMove_groupArea), new Delegate_IntoMover (IntoMover_groupArea));
                // Groups read without a null check above are all checked here before the restore
                // is marked complete.
                if (groupColors == null || groupComments == null || groupScales == null || ccBaseLevel == null ||
                    groupBorders == null || groupGrids == null || groupArea == null)
                {
                    return;
                }
                bRestored = true;
            }
        }
    }
    catch
    {
    }
    finally
    {
        // Key is closed in every case; an exception while reading also leaves bRestored false.
        if (regkey != null) regkey .Close ();
    }
}
} //Class Form_BarChartParams
} //Namespace MoveGraphLibrary

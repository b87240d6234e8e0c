/*
 * Hosts an editor for a Skyscrapers object and the XYZcoordinates it is drawn in, with six
 * movable, resizable frames of controls and graphic samples. InitParams binds the data objects and
 * builds the samples, so it must run before the form paints or takes mouse input. Mouse handlers
 * go through a Mover: dragging towers reorders row colors, dragging fillers changes density
 * coefficients, and dragging or rotating text samples sets label positions and angles. Each change
 * is written straight into the Skyscrapers object and then announced through the Changed event.
 * Frame rectangles are saved to the registry on closing and read back in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
public partial class Form_SkyscrapersParams : Form
	{
	#region Graphical Structure

	/// <summary>
	/// Subscribers get no details about what changed; they are expected to reread the Skyscrapers
	/// object. The add and remove accessors are synchronized so parallel subscriptions cannot lose
	/// a handler.
	/// </summary>
	public event EventHandler Changed
		{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add { bh += value; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove { bh -= value; }
		}
	/// <summary>
	/// Backing delegate for Changed; UpdateSourceForm invokes it only when it is not null.
	/// </summary>
	private EventHandler  bh;			// invokes update in the parent

	private Skyscrapers	skyScraper;
	private XYZcoordinates xyzSrc;
	/// <summary>
	/// Stored as the first registry item. RestoreFromRegistry accepts any value of 503 or more, but
	/// reads the basic-view button position only when the value is 508 or more.
	/// </summary>
	private int  version = 508;			// contains registry information schema and the components that should be restored
	private const  string  strAddRegKey = "Form_SkyscraperParams";
	private const  string  nameSizes = "Sizes";
	/// <summary>
	/// Frame titles in index order: direction, density, colors, left texts, right texts. The checks
	/// frame has no title.
	/// </summary>
	private  string[]  strTitles = { "Values flow", "Density", "Colors", "Left texts", "Right texts" };
	private  string[]  strForChecks = { "Edges", "Numbers", "Axes and planes" };
	/// <summary>
	/// Measured in the form font in the constructor. The first title's height sets the Spaces
	/// metrics, and the widths drive the frame layout.
	/// </summary>
	private SizeF[]  sizefTitles;
	private SizeF[]  sizefForChecks;		// width and height
	private Point    ptMouse_Up;
	private Mover  mover;
	private Text_SpottedSample  spottedTextLeft, spottedTextRight;
	private GroupBoxMR  groupDirection, groupChecks, groupDensity, groupColors, groupLeftTexts, groupRightTexts;
	private IContainer components;
	/// <summary>
	/// Loaded from the registry or computed by DefaultGroupsPosition. They only seed SetGroups;
	/// once the GroupBoxMR objects exist, their RectAround values are what count.
	/// </summary>
	private Rectangle  rcDirection, rcChecks, rcDensity, rcColors, rcLeftTexts, rcRightTexts;	// last instance current rectangle
	/// <summary>
	/// Minimum and maximum frame sizes given to the resizable GroupBoxMR frames. The direction and
	/// checks frames get none.
	/// </summary>
	private RectRange  rangeFrameDensity, rangeFrameColors, rangeFrameTexts;
	/// <summary>
	/// towerDensityMax is drawn only by its lower plane edge, as the outline at full coefficients.
	/// towerDensity is the same tower with its left and right offsets scaled by the current
	/// coefficients.
	/// </summary>
	private ThreeColorTower  towerDensity, towerDensityMax;
	private Point  ptTop_towerDensityMax;
	/// <summary>
	/// Bottom-vertex offsets of the full-size density tower. dy is fixed at 18; dx follows the
	/// density frame width.
	/// </summary>
	private int dx_toL_towerDensityMax, dy_toL_towerDensityMax, dx_toR_towerDensityMax, dy_toR_towerDensityMax;
	private int  h_towerDensityMax;
	private OneEndFiller  leftFiller, rightFiller;
	private Point  ptStart_leftFiller, ptEnd_leftFiller;
	private Point  ptStart_rightFiller, ptEnd_rightFiller;
	/// <summary>
	/// Offsets of the color sample towers; these stay at 12 and 6, while h_towerSample is
	/// recomputed from the colors frame height.
	/// </summary>
	private int dx_toL_towerSample, dy_toL_towerSample, dx_toR_towersample, dy_toR_towerSample;
	private int  h_towerSample;
	/// <summary>
	/// Index i matches row i of the Skyscrapers colors. RenewMover puts these towers at Mover
	/// positions 0..Count-1, so a Mover object index can be used directly as a tower index.
	/// </summary>
	private List<ThreeColorTower>  towers = new List<ThreeColorTower>();
	/// <summary>
	/// Reference points inside the text frames; the text samples' anchors are stored as offsets
	/// from these points.
	/// </summary>
	private Point  ptBlueAnchorLeft, ptBlueAnchorRight;
	private Spaces  spaces;
	private bool  bRestoredFromRegistry = false;
	private bool  bShowCovers = false;
	#endregion

	#region Initialization / Dispose
	/// <summary>
	/// The order matters: sizes and tower sample metrics must be set before DefaultGroupsPosition
	/// uses them. The density offsets read groupDensity, so they can only be set after SetGroups.
	/// </summary>
	public Form_SkyscrapersParams()
		{
		InitializeComponent();
		mover = new Mover(this);
		mover.Clipping = Clipping.Safe;
		sizefTitles = Auxi_Geometry.Strings_Measure(this, strTitles);
		sizefForChecks = Auxi_Geometry.Strings_Measure(this, strForChecks);
		spaces = new Spaces( Convert.ToInt32(sizefTitles[0].Height) );
		rangeFrameDensity = new RectRange(100, 300, 80, 200);
		rangeFrameColors = new RectRange(100, 800, 120, 300);
		rangeFrameTexts = new RectRange(178, 360, 150, 500);
		dx_toL_towerSample = dx_toR_towersample = 12;
		dy_toL_towerSample = dy_toR_towerSample = 6;
		h_towerSample = 30;
		RestoreFromRegistry();
		if ( ! bRestoredFromRegistry )
			DefaultGroupsPosition();
		SetGroups();
		dy_toL_towerDensityMax = dy_toR_towerDensityMax = 18;
		// The sample tower spreads almost half the frame width on each side. Example: width 160
		// and Right_inFrame 10 give 160/2 - 20 = 60.
		dx_toL_towerDensityMax = dx_toR_towerDensityMax = groupDensity.Width / 2 - 2 * spaces.Right_inFrame;
		}
	void OnFormClosing(object sender, FormClosingEventArgs e)
		{
		// Unlinks the form from the Skyscrapers object first; InitParams had linked it.
		skyScraper.ParamsForm = null;
		SaveInfoToRegistry();
		}

	/// <summary>
	/// Lays out frames from top-left, each placed from the previous one's edges. Checks and density
	/// share a row, colors spans below them, and the two text frames split the next row. The client
	/// size is then fitted around all of them.
	/// </summary>
	private void DefaultGroupsPosition()
		{
		btnBasicView.Location = new Point(1, 1);
		Point  ptd = new Point(spaces.FormSideSpace, btnBasicView.Bottom + spaces.Ver_betweenFrames + Convert.ToInt32(sizefTitles[0].Height / 2.0));
		int  w = spaces.Left_inFrame + btnRowsAlongX.Width + spaces.HorMin + btnRowsAlongY.Width + spaces.Right_inFrame;
		int  h = spaces.Top_inFrame + btnRowsAlongX.Height + spaces.Btm_inFrame;
		rcDirection = new Rectangle(ptd, new Size(w, h));
		Point  ptc = new Point(rcDirection.Right + spaces.Hor_betweenFrames, spaces.FormTopSpace );
		// Label column width is the wider of "Edges" and "Numbers" plus a margin on each side.
		// This keeps the color buttons aligned in both rows.
		int  wl = spaces.HorMin + Convert.ToInt32(Math.Max(sizefForChecks[0].Width, sizefForChecks[1].Width)) + spaces.HorMin;
		// The checks frame takes the wider of the two rows: label plus the color and font buttons,
		// or the combo box.
		w = spaces.Left_inFrame + checkShowNumbers.Width + Math.Max(wl + btnNumbersClr.Width + spaces.HorMin + btnNumbersFont.Width,
				spaces.HorMin + comboNumbersView.Width) + spaces.Right_inFrame;
		h = spaces.Top_inFrame + btnEdgesClr.Height + spaces.VerMin + btnNumbersClr.Height + spaces.VerMin
				+ comboNumbersView.Height + spaces.VerMin + Math.Max(checkAxes.Height, Convert.ToInt32(sizefForChecks[2].Height))
				+ spaces.Btm_inFrame;
		rcChecks = new Rectangle(ptc, new Size(w, h));
		// The density frame is a square whose side equals the checks frame height.
		rcDensity = new Rectangle( (rcChecks.Right + spaces.Ver_betweenFrames), rcChecks.Top, h, h );

		// The colors frame spans from the left margin to the density frame's right edge. Its
		// height fits one sample tower of h_towerSample plus the top and bottom offsets.
		rcColors = new Rectangle(spaces.FormSideSpace, rcChecks.Bottom + spaces.Ver_betweenFrames, rcDensity.Right - spaces.FormSideSpace,
				spaces.Top_inFrame + (h_towerSample + 2 * dy_toL_towerSample) + spaces.Btm_inFrame);
		// Example: colors width 500 and a 10-pixel gap give text frames 245 wide and 196 high,
		// since the height is four fifths of the width.
		w = (rcColors.Width - spaces.Hor_betweenFrames) / 2;
		h = w * 4 / 5;
		rcLeftTexts = new Rectangle(spaces.FormSideSpace, rcColors.Bottom + spaces.Ver_betweenFrames, w, h);
		rcRightTexts = new Rectangle(rcLeftTexts.Right + spaces.Ver_betweenFrames, rcLeftTexts.Top, w, h);
		this.ClientSize = new Size(rcRightTexts.Right + spaces.FormSideSpace,	rcRightTexts.Bottom + spaces.FormBtmSpace);
		}
	/// <summary>
	/// Re-creates all six frames from the rc fields. Each frame gets a callback that repositions
	/// its contents whenever the frame moves or resizes. Frames made earlier are dropped, so
	/// RenewMover must follow to register the new ones.
	/// </summary>
	private void SetGroups()
		{
		groupDirection = new GroupBoxMR(this, rcDirection, strTitles[0], MoveGroupDirection);
		groupChecks = new GroupBoxMR(this, rcChecks, null, MoveGroupChecks);
		groupDensity = new GroupBoxMR(this, rcDensity,  rangeFrameDensity, strTitles[1], MoveGroupDensity);
		groupColors = new GroupBoxMR(this, rcColors, rangeFrameColors, strTitles[2], MoveGroupColors);
		groupLeftTexts = new GroupBoxMR(this, rcLeftTexts, rangeFrameTexts, strTitles[3], MoveGroupLeftTexts);
		groupRightTexts = new GroupBoxMR(this, rcRightTexts, rangeFrameTexts, strTitles[4], MoveGroupRightTexts);
		}
	private void MoveGroupDirection()
		{
		Rectangle  rc = groupDirection.RectAround;
		btnRowsAlongX.Location = new Point(rc.Left + spaces.Left_inFrame, rc.Top + spaces.Top_inFrame );
		btnRowsAlongY.Location = new Point(btnRowsAlongX.Right + spaces.HorMin, btnRowsAlongX.Top);
		}
	/// <summary>
	/// Recomputes the checks layout from the frame's current corner. Check boxes are centred
	/// vertically on their buttons, and the axes box is centred on the height of its label text.
	/// </summary>
	private void MoveGroupChecks()
		{
		Rectangle  rc = groupChecks.RectAround;
		int  l_ = rc.Left + spaces.Left_inFrame;
		int  wl = spaces.HorMin + Convert.ToInt32(Math.Max(sizefForChecks[0].Width, sizefForChecks[1].Width)) + spaces.HorMin;
		int  l__ = l_ + checkShowEdges.Width + wl;
		btnEdgesClr.Location = new Point(l__, rc.Top + spaces.Top_inFrame);
		btnNumbersClr.Location = new Point(btnEdgesClr.Left, btnEdgesClr.Bottom + spaces.VerMin);
		btnNumbersFont.Location = new Point(btnNumbersClr.Right + spaces.HorMin, btnNumbersClr.Top);
		checkShowEdges.Location = new Point(l_, btnEdgesClr.Top + btnEdgesClr.Height / 2 - checkShowEdges.Height / 2);
		checkShowNumbers.Location = new Point(l_, btnNumbersClr.Top + btnNumbersClr.Height / 2 - checkShowNumbers.Height / 2);
		comboNumbersView.Location = new Point(checkShowNumbers.Right + spaces.HorMin, btnNumbersClr.Bottom + spaces.VerMin);
		checkAxes.Location = new Point(l_, comboNumbersView.Bottom + spaces.VerMin
				+ Convert.ToInt32(sizefForChecks[2].Height / 2.0) - checkAxes.Height / 2);
		Update();
		}
	/// <summary>
	/// Recomputes the tower geometry first, then moves the existing towers and fillers. Nothing is
	/// recreated, so the fillers keep their filled parts.
	/// </summary>
	private void MoveGroupDensity()
		{
		DensityMaxCoordinates();
		DensityFillerCoordinates();
		towerDensity.Height = h_towerDensityMax;
		towerDensity.Top = ptTop_towerDensityMax;
		towerDensityMax.Height = h_towerDensityMax;
		towerDensityMax.Top = ptTop_towerDensityMax;
		leftFiller.Relocate(ptStart_leftFiller, ptEnd_leftFiller);
		rightFiller.Relocate(ptStart_rightFiller, ptEnd_rightFiller);
		}
	/// <summary>
	/// Spaces the towers evenly, without rebuilding them. Example: width 400 and 3 rows give wb =
	/// 100, so towers sit at Left+100, +200 and +300.
	/// </summary>
	private void MoveGroupColors()
		{
		Rectangle  rc = groupColors.RectAround;
		int  cnt = skyScraper.Rows;
		int  wb = rc.Width / (cnt + 1);
		for (int  i = 0; i < cnt; i++)
			towers[i].Top = new PointF(rc.Left + wb * (i + 1), rc.Top + spaces.Top_inFrame);
		}
	/// <summary>
	/// The anchor sits at 5/8 of the width and 3/8 of the height. The sample is then placed at the
	/// anchor plus the stored offset, so it keeps its position within the frame.
	/// </summary>
	private void MoveGroupLeftTexts()
		{
		Rectangle  rc = groupLeftTexts.RectAround;
		ptBlueAnchorLeft = new Point(rc.Left + rc.Width * 5 / 8, rc.Top + rc.Height * 3 / 8);
		Point  ptc = ptBlueAnchorLeft + skyScraper.AnchorToRotCenter_Left;
		spottedTextLeft.Relocate(ptc, spottedTextLeft.TextBasis, spottedTextLeft.Angle_Degree);
		checkLeftTexts.Location = new Point(rc.Left + spaces.Left_inFrame, rc.Top + spaces.Top_inFrame);
		checkParallelAxis_Left.Location = new Point(rc.Left + spaces.Left_inFrame, rc.Bottom - (spaces.Btm_inFrame + checkParallelAxis_Left.Height));
		btnLeftFont.Location = new Point(rc.Right - (spaces.Right_inFrame + btnLeftFont.Width), rc.Bottom - (spaces.Btm_inFrame + btnLeftFont.Height));
		btnLeftTextsClr.Location = new Point(btnLeftFont.Left - btnLeftTextsClr.Width, btnLeftFont.Top);
		}
	private void MoveGroupRightTexts()
		{
		Rectangle  rc = groupRightTexts.RectAround;
		// The right frame mirrors the left one, with its anchor at 3/8 of the width.
		ptBlueAnchorRight = new Point(rc.Left + rc.Width * 3 / 8, rc.Top + rc.Height * 3 / 8);
		Point  ptc = ptBlueAnchorRight + skyScraper.AnchorToRotCenter_Right;
		spottedTextRight.Relocate(ptc, spottedTextRight.TextBasis, spottedTextRight.Angle_Degree);
		checkRightTexts.Location = new Point(rc.Left + spaces.Left_inFrame, rc.Top + spaces.Top_inFrame);
		checkParallelAxis_Right.Location = new Point(rc.Left + spaces.Left_inFrame, rc.Bottom - (spaces.Btm_inFrame + checkParallelAxis_Right.Height));
		btnRightFont.Location = new Point(rc.Right - (spaces.Right_inFrame + btnRightFont.Width), rc.Bottom - (spaces.Btm_inFrame + btnRightFont.Height));
		btnRightTextsClr.Location = new Point(btnRightFont.Left - btnRightTextsClr.Width, btnRightFont.Top);
		}

	/// <summary>
	/// Must be called once after construction. It binds the data, builds every sample from the
	/// current frames, places the controls, and loads the check and combo states. Finally it
	/// registers this form on the Skyscrapers object and fills the Mover.
	/// </summary>
	public void InitParams(Skyscrapers skySrc, XYZcoordinates Coor, string strTitle)
		{
		skyScraper = skySrc;
		xyzSrc = Coor;
		if (strTitle != null)
			Text =  strTitle;
		CreateColorSamples();
		CreateSpottedTexts();
		CreateDensityMaxTower();
		CreateDensityTower();
		CreateDensityFillers();
		MoveGroupDirection();
		MoveGroupChecks();
		MoveGroupDensity();
		MoveGroupColors();
		MoveGroupLeftTexts();
		MoveGroupRightTexts();
		checkShowNumbers.Checked = skyScraper.ShowNumbers;
		// The combo items follow the SkyscrapersNumbersDrawing values in order; the cast relies on
		// that.
		comboNumbersView.SelectedIndex = (int)skyScraper.NumbersDrawing;
		EnableNumbersControls();
		checkShowEdges.Checked = skyScraper.ShowEdges;
		EnableEdgesControls();
		checkAxes.Checked =  (xyzSrc.LinesInView == XYZcoordinates.LineInView.DefaultView);
		SetTextsControls();
		SetToolTips();
		skySrc.ParamsForm = this;
		toolTip1.SetToolTip(buttonLogo, Auxi_Common.LogoText);
		RenewMover();
		}
	/// <summary>
	/// Rebuilds one tower per row from the current colors. The tower height fills the frame minus
	/// its margins and the bottom offsets, so it grows and shrinks with the frame. Zero rows leave
	/// the list empty.
	/// </summary>
	private void CreateColorSamples()
		{
		Rectangle  rc = groupColors.RectAround;
		int  t = rc.Top + spaces.Top_inFrame;
		// With the default frame height this gives back 30. The frame height was built as
		// Top_inFrame + 30 + 2*6 + Btm_inFrame.
		h_towerSample = rc.Height - (spaces.Top_inFrame + spaces.Btm_inFrame) - (dy_toL_towerSample + dy_toR_towerSample);
		int  cnt = skyScraper.Rows;
		int  wb = rc.Width / (cnt + 1);
		towers.Clear();
		for (int  i = 0; i < cnt; i++)
			towers.Add( new ThreeColorTower(new PointF(rc.Left + wb * (i + 1), t),
					dx_toL_towerSample, dy_toL_towerSample, dx_toR_towersample, dy_toR_towerSample, h_towerSample,
					skyScraper.ColorTop(i), skyScraper.ColorFace(i), skyScraper.ColorSide(i)) );
		}
	private void CreateSpottedTexts()
		{
		Rectangle  rc = groupLeftTexts.RectAround;
		ptBlueAnchorLeft = new Point(rc.Left + rc.Width * 5 / 8, rc.Top + rc.Height * 3 / 8);
		Point  ptd = ptBlueAnchorLeft + skyScraper.AnchorToRotCenter_Left;
		// The sample takes the rotation center's text basis from the Skyscrapers object. The
		// stored angle in radians is converted to degrees for the sample.
		spottedTextLeft = new Text_SpottedSample(this, ptd, skyScraper.RotationCenter_Left, "Sample", new Font("Courier", 12.0f),
				Auxi_Convert.RadianToDegree(skyScraper.TextsAngle_Left), Color.Black);
		rc = groupRightTexts.RectAround;
		ptBlueAnchorRight = new Point(rc.Left + rc.Width * 3 / 8, rc.Top + rc.Height * 3 / 8);
		ptd = ptBlueAnchorRight + skyScraper.AnchorToRotCenter_Right;
		spottedTextRight = new Text_SpottedSample(this, ptd, skyScraper.RotationCenter_Right, "Sample", new Font("Courier", 12.0f),
				Auxi_Convert.RadianToDegree(skyScraper.TextsAngle_Right), Color.Black);
		}
	private void CreateDensityMaxTower()
		{
		DensityMaxCoordinates();
		towerDensityMax = new ThreeColorTower(ptTop_towerDensityMax, dx_toL_towerDensityMax, dy_toL_towerDensityMax, dx_toR_towerDensityMax, dy_toR_towerDensityMax, h_towerDensityMax,
				skyScraper.ColorTop(0), skyScraper.ColorFace(0), skyScraper.ColorSide(0));
		}
	/// <summary>
	/// Scales the left offsets by dh and the right offsets by dw. The pairing of coefficients to
	/// sides swaps with the draw order. Example: RowAlongX, InRowCoef 0.5 and dx_toL 60 give a left
	/// offset of 30.
	/// </summary>
	private void CreateDensityTower()
		{
		double  dw, dh;
		if ( skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX )
			{ dw = skyScraper.AcrossRowCoef; dh = skyScraper.InRowCoef; }
		else
			{ dw = skyScraper.InRowCoef; dh = skyScraper.AcrossRowCoef; }
		towerDensity = new ThreeColorTower(ptTop_towerDensityMax, dx_toL_towerDensityMax * dh, dy_toL_towerDensityMax * dh,
				dx_toR_towerDensityMax * dw, dy_toR_towerDensityMax * dw, h_towerDensityMax,
				skyScraper.ColorTop(0), skyScraper.ColorFace(0), skyScraper.ColorSide(0));
		}
	/// <summary>
	/// Tower top is centred at the frame's top margin. The height leaves room for twice the bottom
	/// margin plus both bottom offsets, so the lowest vertex stays inside the frame.
	/// </summary>
	private void DensityMaxCoordinates()
		{
		Rectangle  rc = groupDensity.RectAround;
		ptTop_towerDensityMax = new Point(rc.Left + rc.Width / 2, rc.Top + spaces.Top_inFrame);
		int  ymax = rc.Bottom - 2 * spaces.Btm_inFrame;
		h_towerDensityMax = ymax - ptTop_towerDensityMax.Y - (dy_toL_towerDensityMax + dy_toR_towerDensityMax);
		}
	/// <summary>
	/// pd is the bottom front vertex and p9 the bottom left vertex of the full tower. The left
	/// filler starts on that line at ratio (dx + Left_inFrame) / dx, which is above 1 whenever
	/// Left_inFrame is positive. The right filler starts at the frame's right margin, at the same
	/// height.
	/// </summary>
	private void DensityFillerCoordinates()
		{
		Rectangle  rc = groupDensity.RectAround;
		Point  pd = new Point(ptTop_towerDensityMax.X, ptTop_towerDensityMax.Y + h_towerDensityMax);
		Point  p9 = new Point(pd.X - dx_toL_towerDensityMax, pd.Y + dy_toL_towerDensityMax);
		ptStart_leftFiller = Auxi_Geometry.PointOnLine(pd, p9,
				Convert.ToDouble(dx_toL_towerDensityMax + spaces.Left_inFrame) / Convert.ToDouble(dx_toL_towerDensityMax) );
		ptStart_rightFiller = new Point(rc.Right - spaces.Right_inFrame, ptStart_leftFiller.Y);
		ptEnd_leftFiller = new Point(ptStart_leftFiller.X + dx_toL_towerDensityMax, ptStart_leftFiller.Y + dy_toL_towerDensityMax) ;
		ptEnd_rightFiller = new Point(ptStart_rightFiller.X - dx_toR_towerDensityMax, ptEnd_leftFiller.Y);
		}
	/// <summary>
	/// With RowAlongX the left filler carries AcrossRowCoef, which scales the tower's right side,
	/// and the right filler carries InRowCoef. OnMouseMove uses the same mapping.
	/// </summary>
	private void CreateDensityFillers()
		{
		double  a, b;
		if ( skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX )
			{ a = skyScraper.AcrossRowCoef; b = skyScraper.InRowCoef; }
		else
			{ a = skyScraper.InRowCoef; b = skyScraper.AcrossRowCoef; }
		DensityFillerCoordinates();
		leftFiller = new OneEndFiller(ptStart_leftFiller, ptEnd_leftFiller, a);
		rightFiller = new OneEndFiller(ptStart_rightFiller, ptEnd_rightFiller, b);
		}

	/// <summary>
	/// Frames go in first; every later Insert(0) goes ahead of them. Towers end up at the front in
	/// index order, because they are inserted from last to first. Call this again whenever frames,
	/// towers or samples are recreated.
	/// </summary>
	private void RenewMover()
		{
		mover.Clear();
		mover.Add(groupDirection);
		mover.Add(groupChecks);
		mover.Add(groupDensity);
		mover.Add(groupColors);
		mover.Add(groupLeftTexts);
		mover.Add(groupRightTexts);
		mover.Insert(0, spottedTextLeft);
		mover.Insert(0, spottedTextRight);
		mover.Insert(0, leftFiller);
		mover.Insert(0, rightFiller);
		mover.Insert(0, btnBasicView);
		for (int  i = towers.Count - 1; i >= 0; i--)
			mover.Insert(0, towers[i]);
		}
	/// <summary>
	/// The left text buttons show row settings under RowAlongX and column settings otherwise, and
	/// the right buttons show the opposite. Click handlers use the same swap.
	/// </summary>
	private void SetToolTips()
		{
		toolTip1.SetToolTip(btnEdgesClr, Auxi_Convert.ClrToStr(skyScraper.ColorEdges, ColorStr.IN_ROWS));
		toolTip1.SetToolTip(btnNumbersClr, Auxi_Convert.ClrToStr(skyScraper.ColorNumbers, ColorStr.IN_ROWS) );
		toolTip1.SetToolTip(btnNumbersFont, Auxi_Convert.FontInDetails(skyScraper.FontNumbers));
		if (skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX)
			{
			toolTip1.SetToolTip(btnLeftTextsClr, Auxi_Convert.ClrToStr(skyScraper.ColorTextsRows, ColorStr.IN_ROWS) );
			toolTip1.SetToolTip(btnRightTextsClr, Auxi_Convert.ClrToStr(skyScraper.ColorTextsCols, ColorStr.IN_ROWS) );
			toolTip1.SetToolTip(btnLeftFont, Auxi_Convert.FontInDetails(skyScraper.FontTextsRows));
			toolTip1.SetToolTip(btnRightFont, Auxi_Convert.FontInDetails(skyScraper.FontTextsCols));
			}
		else
			{
			toolTip1.SetToolTip(btnLeftTextsClr, Auxi_Convert.ClrToStr(skyScraper.ColorTextsCols, ColorStr.IN_ROWS) );
			toolTip1.SetToolTip(btnRightTextsClr, Auxi_Convert.ClrToStr(skyScraper.ColorTextsRows, ColorStr.IN_ROWS) );
			toolTip1.SetToolTip(btnLeftFont, Auxi_Convert.FontInDetails(skyScraper.FontTextsCols));
			toolTip1.SetToolTip(btnRightFont, Auxi_Convert.FontInDetails(skyScraper.FontTextsRows));
			}
		}
	
	
	#endregion
	#region View
	/// <summary>
	/// Call when the coordinate axes change. Only samples locked parallel to an axis follow the new
	/// angle; the others keep their own angles.
	/// </summary>
	public void UpdateView()
		{
		if (skyScraper.ParallelAxis_Left )
			spottedTextLeft.Angle = xyzSrc.XAxisAngle_Radian;
		if (skyScraper.ParallelAxis_Right )
			spottedTextRight.Angle = -xyzSrc.YAxisAngle_Radian;
		Invalidate();
		}

	private void OnPaint(object sender, PaintEventArgs e)
		{
		Graphics  g = e.Graphics;
		groupDirection.Draw(g);
		groupChecks.Draw(g);
		Auxi_Drawing.TextToControl(g, checkShowEdges, Side.E, 4, strForChecks[0], Font, ForeColor);
		Auxi_Drawing.TextToControl(g, checkShowNumbers, Side.E, 4, strForChecks[1], Font, ForeColor);
		Auxi_Drawing.TextToControl(g, checkAxes, Side.E, 4, strForChecks[2], Font, ForeColor);
		groupDensity.Draw(g);
		// Only the base outline of the full-size tower is drawn, with the scaled tower inside it.
		towerDensityMax.Draw_LowerPlaneEdge(g);
		towerDensity.Draw(g);
		leftFiller.Draw(g);
		rightFiller.Draw(g);
		groupColors.Draw(g);
		// Painting from last to first leaves tower 0 on top, which matches its front place in the
		// Mover list.
		for (int  i = towers.Count - 1; i >= 0; i--)
			towers[i].Draw(g);
		groupLeftTexts.Draw(g);
		groupRightTexts.Draw(g);
		// A darker shade of the background, used for 60-pixel guide lines, 30 each way through
		// each blue anchor.
		Pen  pen = new Pen(ControlPaint.Dark(BackColor));
		Point  pL1, pL2;
		if (checkLeftTexts.Checked)
			{
			pL1 = Auxi_Geometry.PointToPoint(ptBlueAnchorLeft, -xyzSrc.YAxisAngle_Radian, 30);
			pL2 = Auxi_Geometry.PointToPoint(ptBlueAnchorLeft, -xyzSrc.YAxisAngle_Radian + Math.PI, 30);
			g.DrawLine(pen, pL1, pL2);
			Auxi_Drawing.TextToControl(g, checkParallelAxis_Left, Side.E, 4, "Along axis", Font, ForeColor);
			Auxi_Drawing.FillCircle(g, ptBlueAnchorLeft, 2, Color.Blue);
			spottedTextLeft.Draw(g);
			}
		if (checkRightTexts.Checked)
			{
			pL1 = Auxi_Geometry.PointToPoint(ptBlueAnchorRight, xyzSrc.XAxisAngle_Radian, 30);
			pL2 = Auxi_Geometry.PointToPoint(ptBlueAnchorRight, xyzSrc.XAxisAngle_Radian + Math.PI, 30);
			g.DrawLine(pen, pL1, pL2);
			Auxi_Drawing.FillCircle(g, ptBlueAnchorRight, 2, Color.Blue);
			Auxi_Drawing.TextToControl(g, checkParallelAxis_Right, Side.E, 4, "Along axis", Font, ForeColor);
			spottedTextRight.Draw(g);
			}
		if ( bShowCovers )
			mover.DrawCovers(g);
		}
	#endregion

	#region Mouse and Menu
	/// <summary>
	/// Left press clips the cursor to the frame of the caught object. Catching a text sample at one
	/// of its basis nodes also moves the rotation center there. Right press on a text sample starts
	/// rotation and clears the parallel-axis lock, because a hand-set angle no longer follows the
	/// axis. The context menu is always cleared so the next mouse-up can attach it again.
	/// </summary>
	private void OnMouseDown(object sender, MouseEventArgs e)
		{
		if (mover.Catch(e.Location, e.Button, true) )
			{
			int  iCaught = mover.CaughtObject;
			if (e.Button == MouseButtons.Left)
				{
				if (mover[iCaught].Source is ThreeColorTower  )
					Cursor.Clip = RectangleToScreen(groupColors.RectAround);
				else if (mover[iCaught].Source is Text_SpottedSample)
					{
					Text_SpottedSample txtSample = mover[iCaught].Source as Text_SpottedSample;
					if (txtSample.ID == spottedTextLeft.ID)
						Cursor.Clip = RectangleToScreen(groupLeftTexts.RectAround);
					else
						Cursor.Clip = RectangleToScreen(groupRightTexts.RectAround);
					int  iNode = mover.CaughtNode;
					// Node numbers below the count of TextBasis names are treated as basis nodes
					// and cast straight to the enum. Higher nodes fall through without changing
					// the basis.
					if (iNode < Enum.GetNames(typeof(TextBasis)).Length)
						{
						txtSample.TextBasis = (TextBasis)iNode;
						if (txtSample.ID == spottedTextLeft.ID)
							skyScraper.SetRotationCenter_Left( (TextBasis)iNode, Size.Round( 
									new SizeF(txtSample.AnchorPoint.X - ptBlueAnchorLeft.X, txtSample.AnchorPoint.Y - ptBlueAnchorLeft.Y) ) );
						else
							skyScraper.SetRotationCenter_Right( (TextBasis)iNode, Size.Round( 
									new SizeF(txtSample.AnchorPoint.X - ptBlueAnchorRight.X, txtSample.AnchorPoint.Y - ptBlueAnchorRight.Y) ) );
						UpdateSourceForm();
						}
					}		// texts samples
				else if (mover[iCaught].Source is OneEndFiller)
					Cursor.Clip = RectangleToScreen(groupDensity.RectAround);
				}
			else if (e.Button == MouseButtons.Right)
				{
				if (mover[iCaught].Source is Text_SpottedSample)
					{
					Text_SpottedSample txtSample = mover[iCaught].Source as Text_SpottedSample;
					if (txtSample.ID == spottedTextLeft.ID)
						{
						Cursor.Clip = RectangleToScreen(groupLeftTexts.RectAround);
						skyScraper.ParallelAxis_Left = false;
						checkParallelAxis_Left.Checked = skyScraper.ParallelAxis_Left;
						}
					else
						{
						Cursor.Clip = RectangleToScreen(groupRightTexts.RectAround);
						skyScraper.ParallelAxis_Right = false;
						checkParallelAxis_Right.Checked = skyScraper.ParallelAxis_Right;
						}
					txtSample.StartRotation(e.Location);
					}
				}
			}
		ContextMenuStrip  = null;
		}
	/// <summary>
	/// Saves the release point for the context menu and frees the cursor clip. On a left release of
	/// a tower, its new place among the others decides the new color order.
	/// </summary>
	private void OnMouseUp(object sender, MouseEventArgs e)
		{
		ptMouse_Up = e.Location;
		Cursor.Clip = Rectangle.Empty;
		if (e.Button == MouseButtons.Left)
			{
			if ( mover.Release() )
				{
				int  iReleased = mover.ReleasedObject;
				if (mover[iReleased].Source is ThreeColorTower  )
					{
					// Searches left for the first tower at or right of the released one. If none
					// is found, it searches right for the last tower still to its left. Example:
					// towers at 100, 200 and 300 with tower 2 dropped at 150 give i = 1. Tower 0
					// dropped at 250 also gives i = 1.
					int  i = 0;
					for ( ; i < iReleased; i++)
						if (towers[iReleased].Top.X <= towers[i].Top.X)
							break;
					if (i == iReleased)
						{
						i = towers.Count - 1;
						for ( ; i > iReleased; i--)
							if (towers[iReleased].Top.X > towers[i].Top.X)
								break;
						}
					if (iReleased != i)
						{
						Color  newColorTop = skyScraper.ColorTop(iReleased), newColorFace = skyScraper.ColorFace(iReleased),
								newColorSide = skyScraper.ColorSide(iReleased);
						// Shifts the colors between the old and new index by one place, then puts
						// the moved colors at i. In the first example above, colors 0,1,2 become
						// 0,2,1.
						if (i < iReleased)
							{
							for (int  j = iReleased; j > i; j--)
								{
								skyScraper.SetColorTop(j, skyScraper.ColorTop(j - 1));
								skyScraper.SetColorFace(j, skyScraper.ColorFace(j - 1));
								skyScraper.SetColorSide(j, skyScraper.ColorSide(j - 1));
								}
							}
						else
							{
							for (int  j = iReleased; j < i; j++)
								{
								skyScraper.SetColorTop(j, skyScraper.ColorTop(j + 1));
								skyScraper.SetColorFace(j, skyScraper.ColorFace(j + 1));
								skyScraper.SetColorSide(j, skyScraper.ColorSide(j + 1));
								}
							}
						skyScraper.SetColorTop(i, newColorTop);
						skyScraper.SetColorFace(i, newColorFace);
						skyScraper.SetColorSide(i, newColorSide);
						UpdateSourceForm();
						// Towers are rebuilt in slot order, so the Mover must be refilled with the
						// new objects.
						CreateColorSamples();
						RenewMover();
						}
					else
						MoveGroupColors();
					Invalidate();
					return;
					}
				}
			}		// left button
		else if (e.Button == MouseButtons.Right)
			{
			// A right release over empty space attaches the menu. The change event then shows it
			// at ptMouse_Up.
			if ( ! mover.Release() )
				ContextMenuStrip = menuOnEmpty;
			}
		}
	private void UpdateSourceForm()
		{
		if (bh != null)
			bh(this, new EventArgs());
		}
	/// <summary>
	/// Left drags of a filler set one density coefficient and rebuild the density tower with both
	/// current values. Left drags of a text sample store its new offset from the blue anchor. Right
	/// drags store the rotation angle, in radians, into the Skyscrapers object.
	/// </summary>
	private void OnMouseMove(object sender, MouseEventArgs e)
		{
		if ( mover.Move(e.Location) )
			{
			int  iCaught = mover.CaughtObject;
			if (e.Button == MouseButtons.Left)
				{
				if (mover[iCaught].Source is OneEndFiller  )
					{
					OneEndFiller  ofill = mover[iCaught].Source as OneEndFiller;
					double  cMoved = ofill.FilledPart;
					double  cToR, cToL;
					if (ofill.ID == leftFiller.ID)
						{
						if (skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX)
							{ cToR = skyScraper.AcrossRowCoef = cMoved; cToL = skyScraper.InRowCoef; }
						else
							{ cToR = skyScraper.InRowCoef = cMoved; cToL = skyScraper.AcrossRowCoef; }
						}
					else
						{
						if (skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX)
							{ cToL = skyScraper.InRowCoef = cMoved; cToR = skyScraper.AcrossRowCoef; }
						else
							{ cToL = skyScraper.AcrossRowCoef = cMoved; cToR = skyScraper.InRowCoef; }
						}
					UpdateSourceForm();
					towerDensity = new ThreeColorTower(ptTop_towerDensityMax, dx_toL_towerDensityMax * cToL, dy_toL_towerDensityMax * cToL,
							dx_toR_towerDensityMax * cToR, dy_toR_towerDensityMax * cToR, h_towerDensityMax,
							skyScraper.ColorTop(0), skyScraper.ColorFace(0), skyScraper.ColorSide(0));
					}
				else if (mover[iCaught].Source is Text_SpottedSample)
					{
					Text_SpottedSample txtSample = mover[iCaught].Source as Text_SpottedSample;
					if (txtSample.ID == spottedTextLeft.ID)
						skyScraper.AnchorToRotCenter_Left = Size.Round(
								new SizeF(txtSample.AnchorPoint.X - ptBlueAnchorLeft.X, txtSample.AnchorPoint.Y - ptBlueAnchorLeft.Y ) );
					else
						skyScraper.AnchorToRotCenter_Right = Size.Round(
								new SizeF(txtSample.AnchorPoint.X - ptBlueAnchorRight.X, txtSample.AnchorPoint.Y - ptBlueAnchorRight.Y) );
					UpdateSourceForm();
					}
				}
			else if (e.Button == MouseButtons.Right)
				{
				if (mover[iCaught].Source is Text_SpottedSample )
					{
					Text_SpottedSample txtSample = mover[iCaught].Source as Text_SpottedSample;
					if (txtSample.ID == spottedTextLeft.ID)
						skyScraper.TextsAngle_Left = txtSample.Angle;
					else
						skyScraper.TextsAngle_Right = txtSample.Angle;
					UpdateSourceForm();
					}
				}
			Invalidate();
			}
		}
	/// <summary>
	/// Double click on a tower edits one color: node 0 is the top, node 1 the face (the tower's
	/// left color), and any other node the side.
	/// </summary>
	private void OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
		Cursor.Clip = Rectangle.Empty;
		if (e.Button == MouseButtons.Left)
			{
			if ( mover.Release() )
				{
				int  iReleased = mover.ReleasedObject;
				if (mover[iReleased].Source is ThreeColorTower  )
					{
					Cursor.Clip = Rectangle.Empty;
					int  iNode = mover.CaughtNode;
					Color  clr;
					if (iNode == 0)
						clr = skyScraper.ColorTop(iReleased);
					else if (iNode == 1)
						clr = skyScraper.ColorFace(iReleased);
					else
						clr = skyScraper.ColorSide(iReleased);
					ColorDialog  cd = new ColorDialog();
					cd.Color = clr;
					if (cd.ShowDialog() == DialogResult.OK)
						{
						clr = cd.Color;
						if (iNode == 0)
							{
							skyScraper.SetColorTop(iReleased, clr);
							towers[iReleased].TopColor = clr;
							}
						else if (iNode == 1)
							{
							skyScraper.SetColorFace(iReleased, clr);
							towers[iReleased].LeftColor = clr;
							}
						else
							{
							skyScraper.SetColorSide(iReleased, clr);
							towers[iReleased].RightColor = clr;
							}
						UpdateSourceForm();
						Invalidate();
						}
					}
				}
			}
		}
	/// <summary>
	/// Fires both on the null assignment in OnMouseDown and on the menu assignment in OnMouseUp.
	/// Only the non-null case shows the menu.
	/// </summary>
	private void OnContextMenuChanged(object sender, EventArgs e)
		{
		if (ContextMenuStrip != null)
			ContextMenuStrip.Show( PointToScreen(ptMouse_Up) );
			}
		private void Click_miRestoreFormDefaultView(object sender, EventArgs e)
		{
		FormBasicView();
		}
	private void Click_btnBasicView(object sender, EventArgs e)
		{
		FormBasicView();
		}

	/// <summary>
	/// Discards user sizes and positions and rebuilds the default layout. Frames are recreated, so
	/// the contents are moved and the Mover refilled. The samples, towers and fillers are reused as
	/// they are.
	/// </summary>
	private void FormBasicView()
		{
		DefaultGroupsPosition();
		SetGroups();
		MoveGroupDirection();
		MoveGroupChecks();
		MoveGroupDensity();
		MoveGroupColors();
		MoveGroupLeftTexts();
		MoveGroupRightTexts();
		RenewMover();
		 Invalidate();
		}
	/// <summary>
	/// Toggles drawing of the Mover's cover outlines, which show the areas the mouse can catch.
	/// </summary>
	private void Click_miCoversSwitch(object sender, EventArgs e)
		{
		bShowCovers = ! bShowCovers;
		Invalidate();
		}
	#endregion

	#region Controls Handlers
	/// <summary>
	/// Acts only on a real change of order. Texts controls, tooltips, fillers and the density tower
	/// all depend on the order, so they are rebuilt, and the Mover is refilled with the new
	/// fillers.
	/// </summary>
	private void Click_RowsAlongX(object sender, EventArgs e)
		{
		if (skyScraper.DrawOrder !=  SkyscrapersDrawing.RowAlongX)
			{
			skyScraper.DrawOrder = SkyscrapersDrawing.RowAlongX;
			UpdateSourceForm();
			SetTextsControls();
			SetToolTips();
			CreateDensityFillers();
			CreateDensityTower();
			RenewMover();
			}
		}
	private void Click_RowsAlongY(object sender, EventArgs e)
		{
		if (skyScraper.DrawOrder != SkyscrapersDrawing.RowAlongY)
			{
			skyScraper.DrawOrder = SkyscrapersDrawing.RowAlongY;
			UpdateSourceForm();
			SetTextsControls();
			SetToolTips();
			CreateDensityFillers();
			CreateDensityTower();
			RenewMover();
			}
		}
	/// <summary>
	/// Left and right check boxes swap between rows and columns with the draw order. Setting
	/// Checked here can raise the CheckedChanged handlers, which write the same values back.
	/// </summary>
	private void SetTextsControls()
		{
		if(skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX)
			{
			checkLeftTexts.Checked = skyScraper.ShowTextsRows;
			checkRightTexts.Checked = skyScraper.ShowTextsCols;
			}
		else
			{
			checkLeftTexts.Checked = skyScraper.ShowTextsCols;
			checkRightTexts.Checked = skyScraper.ShowTextsRows;
			}
		checkParallelAxis_Left.Checked = skyScraper.ParallelAxis_Left;
		checkParallelAxis_Right.Checked = skyScraper.ParallelAxis_Right;
		EnableLeftTextsControls();
		EnableRightTextsControls();
		}
	private void EnableLeftTextsControls()
		{
		btnLeftTextsClr.Enabled = checkLeftTexts.Checked;
		btnLeftFont.Enabled = checkLeftTexts.Checked;
		checkParallelAxis_Left.Enabled = checkLeftTexts.Checked;
		}
	private void EnableRightTextsControls()
		{
		btnRightTextsClr.Enabled = checkRightTexts.Checked;
		btnRightFont.Enabled = checkRightTexts.Checked;
		checkParallelAxis_Right.Enabled = checkRightTexts.Checked;
		}
	private void CheckChanged_showEdges(object sender, EventArgs e)
		{
		skyScraper.ShowEdges = checkShowEdges.Checked;
		UpdateSourceForm();
		EnableEdgesControls();
		}
	/// <summary>
	/// Reads the state from the Skyscrapers object, not from the check box, so it also works from
	/// InitParams.
	/// </summary>
	private void EnableNumbersControls()
		{
		btnNumbersClr.Enabled = skyScraper.ShowNumbers;
		btnNumbersFont.Enabled = skyScraper.ShowNumbers;
		comboNumbersView.Enabled = skyScraper.ShowNumbers;
		}
	private void EnableEdgesControls()
		{
		btnEdgesClr.Enabled = skyScraper.ShowEdges;
		}
	private void Click_btnEdgesClr(object sender, EventArgs e)
		{
		ColorDialog  cd = new ColorDialog();
		cd.Color = skyScraper.ColorEdges;
		if ( cd.ShowDialog() == DialogResult.OK )
			{
			skyScraper.ColorEdges = cd.Color;
			UpdateSourceForm();
			SetToolTips();
			}
		}
	private void CheckChanged_showNumbers(object sender, EventArgs e)
		{
		skyScraper.ShowNumbers = checkShowNumbers.Checked;
		UpdateSourceForm();
		EnableNumbersControls();
		}
	private void Click_btnNumbersClr(object sender, EventArgs e)
		{
		ColorDialog  cd = new ColorDialog();
		cd.Color = skyScraper.ColorNumbers;
		if ( cd.ShowDialog() == DialogResult.OK )
			{
			skyScraper.ColorNumbers = cd.Color;
			UpdateSourceForm();
			SetToolTips();
			}
		}
	private void Click_btnNumbersFont(object sender, EventArgs e)
		{
		FontDialog  fd = new FontDialog();
		fd.Font = skyScraper.FontNumbers;
		if (fd.ShowDialog() == DialogResult.OK)
			{
			skyScraper.FontNumbers = fd.Font;
			UpdateSourceForm();
			SetToolTips();
			}
		}
	private void SelectedIndexChanged_comboNumbersView(object sender, EventArgs e)
		{
		// Relies on the combo items matching the enum values in order.
		skyScraper.NumbersDrawing = (SkyscrapersNumbersDrawing)(sender as ComboBox).SelectedIndex;
		UpdateSourceForm();
		}
	/// <summary>
	/// Checked means the default set of lines; unchecked hides all lines.
	/// </summary>
	private void CheckChanged_showAxes(object sender, EventArgs e)
		{
		bool  bChecked = (sender as CheckBox).Checked;
		if (bChecked)
			xyzSrc.LinesInView = XYZcoordinates.LineInView.DefaultView;
		else
			xyzSrc.LinesInView = XYZcoordinates.LineInView.None;
		UpdateSourceForm();
		}
	private void CheckChanged_showLeftTexts(object sender, EventArgs e)
		{
		if (skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX)
			skyScraper.ShowTextsRows = (sender as CheckBox).Checked;
		else
			skyScraper.ShowTextsCols = (sender as CheckBox).Checked;
		UpdateSourceForm();
		EnableLeftTextsControls();
		Invalidate();
		}
	private void CheckChanged_showRightTexts(object sender, EventArgs e)
		{
		if (skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX)
			skyScraper.ShowTextsCols = (sender as CheckBox).Checked;
		else
			skyScraper.ShowTextsRows = (sender as CheckBox).Checked;
		UpdateSourceForm();
		EnableRightTextsControls();
		Invalidate();
		}
	/// <summary>
	/// Locking makes the sample follow the X axis angle at once; unlocking keeps its current angle.
	/// </summary>
	private void CheckChanged_parallelLeftAxis(object sender, EventArgs e)
		{
		skyScraper.ParallelAxis_Left = (sender as CheckBox).Checked;
		UpdateSourceForm();
		if (skyScraper.ParallelAxis_Left)
			spottedTextLeft.Angle = xyzSrc.XAxisAngle_Radian;
		}
	/// <summary>
	/// The right sample follows the Y axis angle, negated.
	/// </summary>
	private void CheckChanged_parallelRightAxis(object sender, EventArgs e)
		{
		skyScraper.ParallelAxis_Right = (sender as CheckBox).Checked;
		UpdateSourceForm();
		if (skyScraper.ParallelAxis_Right)
			spottedTextRight.Angle = -xyzSrc.YAxisAngle_Radian;
		}
	private void Click_btnLeftTextsClr(object sender, EventArgs e)
		{
		ColorDialog  cd = new ColorDialog();
		cd.Color = skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX ? skyScraper.ColorTextsRows : skyScraper.ColorTextsCols;
		if ( cd.ShowDialog() == DialogResult.OK )
			{
			if (skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX)
				skyScraper.ColorTextsRows = cd.Color;
			else 
				skyScraper.ColorTextsCols = cd.Color;
			UpdateSourceForm();
			SetToolTips();
			}
		}
	private void Click_btnRightTextsClr(object sender, EventArgs e)
		{
		ColorDialog  cd = new ColorDialog();
		cd.Color = skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX ? skyScraper.ColorTextsCols : skyScraper.ColorTextsRows;
		if (cd.ShowDialog() == DialogResult.OK)
			{
			if (skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX)
				skyScraper.ColorTextsCols = cd.Color;
			else
				skyScraper.ColorTextsRows = cd.Color;
			UpdateSourceForm();
			SetToolTips();
			}
		}
	private void Click_btnFontLeft(object sender, EventArgs e)
		{
		FontDialog fd = new FontDialog();
		fd.Font = skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX ? skyScraper.FontTextsRows : skyScraper.FontTextsCols;
		if ( fd.ShowDialog() == DialogResult.OK )
			{
			if (skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX)
				skyScraper.FontTextsRows = fd.Font;
			else
				skyScraper.FontTextsCols = fd.Font;
			UpdateSourceForm();
			SetToolTips();
			}
		}
	private void Click_btnFontRight(object sender, EventArgs e)
		{
		FontDialog  fd = new FontDialog();
		fd.Font = skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX ? skyScraper.FontTextsCols : skyScraper.FontTextsRows;
		if ( fd.ShowDialog() == DialogResult.OK )
			{
			if (skyScraper.DrawOrder == SkyscrapersDrawing.RowAlongX)
				skyScraper.FontTextsCols = fd.Font;
			else
				skyScraper.FontTextsRows = fd.Font;
			UpdateSourceForm();
			SetToolTips();
			}
		}

	private void Click_logo(object sender, EventArgs e)
		{
		 Form_AboutLibrary  aboutForm = new Form_AboutLibrary(PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
		 aboutForm.ShowDialog();
		}
	#endregion

	#region Registry
	/// <summary>
	/// Stores one multi-string value: version, font name and size, then client size. Next come
	/// Left, Top, Width, Height for the six frames (items 5 to 28), then the basic-view button
	/// position (29 and 30). Errors are ignored, so closing never fails on registry access.
	/// </summary>
	private void SaveInfoToRegistry()
		{
		string  strPathKey = Auxi_DLL_Internal.PathDefinedByExecutable();	// full path key to HKEY_CUR_U..>Software>
		strPathKey += strAddRegKey;
		RegistryKey  rk = null;
		try
			{
			rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strPathKey);
			if (rk != null)
				rk.SetValue(nameSizes, new string[] {  version.ToString(),
						Font.Name, Font.SizeInPoints.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString(),
						groupDirection.Left.ToString(), groupDirection.Top.ToString(), groupDirection.Width.ToString(), groupDirection.Height.ToString(),
						groupChecks.Left.ToString(), groupChecks.Top.ToString(), groupChecks.Width.ToString(), groupChecks.Height.ToString(),
						groupDensity.Left.ToString(), groupDensity.Top.ToString(), groupDensity.Width.ToString(), groupDensity.Height.ToString(),
						groupColors.Left.ToString(), groupColors.Top.ToString(), groupColors.Width.ToString(), groupColors.Height.ToString(),
						groupLeftTexts.Left.ToString(), groupLeftTexts.Top.ToString(), groupLeftTexts.Width.ToString(), groupLeftTexts.Height.ToString(),
						groupRightTexts.Left.ToString(), groupRightTexts.Top.ToString(), groupRightTexts.Width.ToString(), groupRightTexts.Height.ToString(),
						btnBasicView.Left.ToString(), btnBasicView.Top.ToString()
						} , RegistryValueKind.MultiString);
			}
		catch (Exception)
			{ }
		finally
			{
			if (rk != null)
				rk.Close();
			}
		}

	/// <summary>
	/// Layout is restored only if the version is 503 or more and the saved font matches the current
	/// one. Saved sizes come from text measured in that font. On any mismatch or error,
	/// bRestoredFromRegistry stays false and the constructor falls back to the default layout.
	/// </summary>
	private void RestoreFromRegistry()
		{
		string  strPathKey = Auxi_DLL_Internal.PathDefinedByExecutable();	// full path key to HKEY_CUR_U..>Software>
		strPathKey += strAddRegKey;
		RegistryKey  rk = null;
		try
			{
			rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strPathKey);
			if (rk != null)
				{
				string[]  strs = (string[])rk.GetValue(nameSizes);
				// 29 items cover the version, font, client size and six rectangles. The two button
				// items are optional and are read only from version 508.
				if (strs != null && strs.Length >= 29)
					{
					int  v = Convert.ToInt32(strs[0]);
					if (v >= 503 && Font.Name == strs[1] && Font.SizeInPoints == Convert.ToSingle(strs[2]) )
						{
						ClientSize = Auxi_Convert.ToSize(strs, 3);
						rcDirection = Auxi_Convert.ToRectangle(strs, 5);
						rcChecks = Auxi_Convert.ToRectangle(strs, 9);
						rcDensity = Auxi_Convert.ToRectangle(strs, 13);
						rcColors = Auxi_Convert.ToRectangle(strs, 17);
						rcLeftTexts = Auxi_Convert.ToRectangle(strs, 21);
						rcRightTexts = Auxi_Convert.ToRectangle(strs, 25);
						if (v >= 508 && strs.Length >= 31)
							btnBasicView.Location = Auxi_Convert.ToPoint(strs, 29);
						bRestoredFromRegistry = true;
						}
					}
				rk.Close();
				}
			}
		catch (Exception)
			{ }
		finally
			{
			if (rk != null)
				rk.Close();
			}
		}
	#endregion
	}
}

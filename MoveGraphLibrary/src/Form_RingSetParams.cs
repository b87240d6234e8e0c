/*
 * Edits the parameters of one RingSet in place. Draggable colour samples set the order and colour
 * of the current ring's sectors, and three control groups handle sector texts, free ring comments
 * and border rings. The samples, the groups, the help button and an information panel all sit in
 * one Mover, which RenewMover rebuilds whenever those objects are recreated, and the mouse
 * handlers drive it through Catch, Move and Release. Every edit writes straight into the ringset
 * and then raises Changed through UpdateSourceForm so the owner can redraw. On load the layout is
 * restored from the registry if the stored version matches, and DefaultView builds it otherwise;
 * on closing it is saved, and the ItemCheck handlers only start writing back once OnLoad has set
 * bAfterInit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using MoveGraphLibrary.Properties;
using Microsoft.Win32;

namespace MoveGraphLibrary {

	/// <summary>
	/// While open, the form registers itself as ringset.ParamsForm and clears that link on closing,
	/// so the owner can reach RefreshView, RefreshViewPart, SelectRingAndSector and SelectComment
	/// only during that time.
	/// </summary>
	public class Form_RingSetParams: Form {
	/// <summary>
	/// Written as the first string of the saved registry array; RestoreFromRegistry accepts stored
	/// data only when that string equals this value, so a change in the saved layout format needs a
	/// new value here or old data will be misread.
	/// </summary>
	private int m_version = 701;

	/// <summary>
	/// Raised by UpdateSourceForm, with this form as sender, after each change to the ringset; the
	/// accessors keep the handlers in bi.
	/// </summary>
	public event EventHandler Changed
	{
		add { bi += value; }
		remove { bi -= value; }
	}

	/// <summary>
	/// Catch, Move and Release in the mouse handlers act only on the objects RenewMover last added,
	/// so anything newly created must pass through RenewMover before it can be dragged.
	/// </summary>
	private Mover mover;
	/// <summary>
	/// One sample per sector of the current ring; index i matches ring.Colors[i] and
	/// ring.Comments[i], and mouse-up code relies on the list staying sorted by Y from top to
	/// bottom.
	/// </summary>
	private List<RectSample> rcSamples = new List<RectSample>();
	private EventHandler bi;
	/// <summary>
	/// ptInit places the form on load; the down and up points give the drag distance that tells a
	/// right click from a drag, and ptMouse_Up is also where context menus and the group dialog
	/// open.
	/// </summary>
	private Point ptInit, ptMouse_Down, ptMouse_Up;

	private RingSet ringset;
	/// <summary>
	/// May be null; then MoverRenewAttempt does nothing and ViewByMoverStatus disables the whole
	/// comments group.
	/// </summary>
	private Delegate_NoParams RenewParentMover;

	/// <summary>
	/// Registry subkey suffix appended to the executable-based path, and the name of the
	/// multi-string value holding the form's own data.
	/// </summary>
	private const string
		strAddRegKey = "Form_RingSetParams",
		nameSizes = "Sizes";
	
	/// <summary>
	/// Wraps btnHelp so it can be dragged; RenewMover puts it at index 0 of the mover rather than
	/// at the end.
	/// </summary>
	private SolitaryControl scHelp;

	/// <summary>
	/// Frame around the colour samples; its move/resize callback is ColorsGroupMoveResize, and its
	/// width range is pinned to its own width at creation, so only the height can change, between
	/// 170 and 700.
	/// </summary>
	private Group groupColors;
	/// <summary>
	/// Recomputed from the font as the measured size of the text "99%", so the samples grow with
	/// fntSelected.
	/// </summary>
	private Size sizeSample; // размер демонстрационных цветных прямоугольников
	private ElasticGroup groupSectors;
	/// <summary>
	/// These control arrays are handed to ElasticGroup.FromRegistry so restored groups bind to the
	/// same live controls; ctrlsCommentGroup is also what DisableGroupComments switches off.
	/// </summary>
	private Control[] ctrlsSectorGroup; // управляющие элементы группы опций,
	// относящихся к секторам
	private ElasticGroup groupComments;
	private Control[] ctrlsCommentGroup; // управляющие элементы группы опций,
	// относящихся к комментариям
	private ElasticGroup groupBorders;
	private Control[] ctrlsBorderGroup; // управляющие элементы группы опций,
	// относящихся к граничным кольцам
	private ElasticGroup groupPressed; // чтобы запомнить нажатую группу

	// Для комментариев к секторам
	private Font fontSelectedSector; // шрифт секторного комментария, выделенного
	// курсором в списке
	private Color clrSelectedSectorText; // цвет секторного комментария,
	// выделенного курсором в списке

	// Для комментариев к кольцевой зоне
	private Font
		fntSelected, // шрифт для элементов формы
		fontComment; // шрифт комментария, выделенного курсором в списке
	/// <summary>
	/// Together with fontComment, the colour used for the next added comment; both are loaded from
	/// whichever comment gets selected.
	/// </summary>
	private Color clrComment; // цвет комментария, выделенного курсором в списке

	/// <summary>
	/// Rebuilt from the measured height of "154" in the current font; its inner top and bottom
	/// margins decide where the first and last colour samples sit.
	/// </summary>
	private Spaces spaces; // worked space around and between compound image elements
				// (sample rectangle plus accompanying label)
	private Size size_default_listSectorTexts,
		size_default_textSector_New,
		size_default_btnFormatValues, size_default_btnFormatPercents,	
		size_default_listComments,
		size_default_textNewComment; // default client size;
		// used for ajusting controls to font size

	private InfoOnRequest info; // опция появления информации о пользовании паспортом
	/// <summary>
	/// Text shown in the InfoOnRequest panel that DefaultView or RestoreFromRegistry create.
	/// </summary>
	private string txtInfo =
		"Order of sector colors is changed by moving color samples.\n" +
		"Use left double click on a sample to change sector color.\n" +
		"There are menus inside groups (except the one with samples)\n" +
		"and at empty places outside groups.\n" +
		"Left double click on this information or a group\n" +
		"(except the one with samples) opens a tuning form.";

	/// <summary>
	/// ColorsGroupMoveResize ignores callbacks until OnLoad sets this, so a resize arriving before
	/// the samples exist does not index an empty rcSamples.
	/// </summary>
	private bool bSourceDeclared = false; // for pereodic visaulisation adjusting
	/// <summary>
	/// Stays false until OnLoad ends; while false, the ItemCheck handlers do not write checkbox
	/// states back into the ringset and RenewMover does not invalidate.
	/// </summary>
	private bool bAfterInit = false; // для обхода обработки событий

	// Variable for FormRestoreFromRegistry
	private bool bRestored = false;

	private System.ComponentModel.IContainer components = null;
	private CheckBox checkEasyToReadAngle;
	private Button btnClr_Comment;
	private CheckBox checkFixedAngles;
	private Button btnFont_Comment;
	private Button btnClr_Border;
	private TextBox textNewComment;
	private Button btnAdd;
	private CheckBox checkBorders;
	private Button btnModify_Comment;
	private Button btnModify_SectorText;
	private ListView listComments;
	private ColumnHeader columnHeader1;
	private Button btnDelete;
	private Button btnFont_SectorText;
	private Button btnClr_SectorText;
	private TextBox textSector_New;
	private ListView listSectorTexts;
	private ColumnHeader columnHeader2;
	private NumericUpDown numericUD_Ring;
	private Button buttonLogo;
	private ToolTip toolTip1;
	private ContextMenuStrip menuOnEmpty;
	private ToolStripMenuItem miDefaultView;
	private ToolStripMenuItem miFont;
	private Button btnFormatPercents;
	private Button btnFormatValues;
	private ToolStripMenuItem miFontPlusDefaultView;
	private ToolStripSeparator toolStripSeparator1;
	private Button btnHelp;
	private ContextMenuStrip menuOnGroup;
	private ToolStripMenuItem miModifyGroup;
	private ToolStripMenuItem miFixUnfixElements;
		
	/// <summary>
	/// The constructor only stores its arguments and measures the font; nothing is laid out until
	/// OnLoad, which needs the restored or default groups first.
	/// </summary>
	public Form_RingSetParams(RingSet ringsetSrc,
		string strTitle, Delegate_NoParams moverRenew,
		Point ptScreen) {
		
		InitializeComponent();
		
		mover = new Mover(this);
		mover.Clipping = Clipping.Safe;
		
		ringset = ringsetSrc;
		Text = strTitle; RenewParentMover = moverRenew;
		ptInit = ptScreen;

		// Controls' arrays define
		ctrlsSectorGroup = new Control[] { // секторный комментарий
			numericUD_Ring, // номер кольцевой зоны для секторного комментария
			listSectorTexts, // контроль группы секторных комментариев
			btnClr_SectorText, // изменение цвета выделенного ---''---
			btnFont_SectorText, // изменение шрифта ---''---
			textSector_New, // контроль для заголовка нового секторного
			// комментария
			btnModify_SectorText, // модификация выделенного секторного
			// комментария
			btnFormatValues, // выбор формата значений величин
			btnFormatPercents, // выбор формата процентов
			checkFixedAngles, // фиксация угла при вращении диаграммы
			checkEasyToReadAngle // учет удобочитаемости угла при вращении диаграммы
		};
		ctrlsCommentGroup = new Control[] { // комментарии к кольцу
			listComments, // контроль группы комментариев
			btnDelete, // удаление выделенного комментария
			btnClr_Comment, // изменение цвета выделенного комментария
			btnFont_Comment, // изменение шрифта выделенного комментария
			textNewComment, // контроль для заголовка нового комментария
			btnModify_Comment, // модификация выделенного комментария
			btnAdd // добавление нового комментария
		};
		ctrlsBorderGroup = new Control[] { // опции управления граничными кольцами
			checkBorders, // разрешение/запрещение выдачи граничных колец
			btnClr_Border // цвет граничных колец
		};

		// Save default controls' sizes
		size_default_listSectorTexts = listSectorTexts.Size;
		// Default sizes are captured before any font change, so ControlsDefaultSizes and the
		// DefaultView_ methods can always return to the designer sizes.
		size_default_textSector_New = textSector_New.Size;
		size_default_listComments = listComments.Size;
		size_default_textNewComment = textNewComment.Size;
		size_default_btnFormatValues = btnFormatValues.Size;
		size_default_btnFormatPercents = btnFormatPercents.Size;

		// Выбранные для работы объекты:
		fntSelected = Font;
		fontComment = Font; clrComment = ForeColor;

		// Простые расчеты размеров, используемых при создании опций:
		spaces = new Spaces( // worked space around and between mixed images
			// Space size depends on font on which aims the considered mixed image
			Auxi_Geometry.String_RoundMeasure(this, "154", fntSelected).Height);
		// Provisional values; OnLoad measures again after the registry may have replaced
		// fntSelected.
		sizeSample = Auxi_Geometry.String_RoundMeasure(this, "99%", fntSelected);
		fontSelectedSector = Font; clrSelectedSectorText = ForeColor;
	}

	/// <summary>
	/// Order matters: restore or DefaultView must create groupColors before CreateColorSamples
	/// reads its rectangle, and bAfterInit is set only at the very end, so the list fills and
	/// checkbox assignments above do not count as user edits.
	/// </summary>
	private void OnLoad(object sender, EventArgs e) {
		RestoreFromRegistry();
		if(!bRestored) DefaultView();
		
		// Set before CreateColorSamples so later move/resize callbacks of groupColors re-space the
		// samples that are about to exist.
		bSourceDeclared = true;

		// Вычисление размеров образца
		spaces = new Spaces(Auxi_Geometry.String_RoundMeasure(this, "154", fntSelected).Height);
		sizeSample = Auxi_Geometry.String_RoundMeasure(this, "99%", fntSelected);
		
		CreateColorSamples();
		RingArea ring = CurrentRing;
		
		checkFixedAngles.Checked = ring.FixedSectorTextsAngles;
		checkEasyToReadAngle.Checked = ring.EasyToReadOnRotation;
		checkEasyToReadAngle.Enabled = !ring.FixedSectorTextsAngles;

		checkBorders.Checked = ringset.ShowBorders;
		btnClr_Border.Enabled = ringset.ShowBorders;

		FillSectorCommentsList();
		FillCommentsList();

		// Данные для кнопок отображения информации к источнику
		toolTip1.SetToolTip(btnClr_SectorText,
			Auxi_Convert.ClrToStr(clrSelectedSectorText, ColorStr.IN_ROWS));
		toolTip1.SetToolTip(btnFont_SectorText,
			Auxi_Convert.FontInDetails(fontSelectedSector));
		toolTip1.SetToolTip(btnFormatValues, ring.ValuesFormat);
		toolTip1.SetToolTip(btnFormatPercents, ring.PercentsFormat);
		
		toolTip1.SetToolTip(btnClr_Comment,
			Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
		toolTip1.SetToolTip(btnFont_Comment,
			Auxi_Convert.FontInDetails(fontComment));

		toolTip1.SetToolTip(btnClr_Border,
			Auxi_Convert.ClrToStr(ringset.BorderColor, ColorStr.IN_ROWS));

		toolTip1.SetToolTip(buttonLogo, Auxi_Common.LogoText);

		// The owner finds this form through ringset.ParamsForm; OnFormClosing sets it back to
		// null.
		ringset.ParamsForm = this; // link setting

		Location = Auxi_Common.FormPosition(this, // cursor location
			ptInit, SystemInformation.PrimaryMonitorSize.Width*3/4,
			SystemInformation.PrimaryMonitorSize.Height*3/4, 0);

		// RenewMover() actions
		RenewMover();

		// Refreshing
		RefreshInformation();
		CommentButtonsView();
		ViewByMoverStatus();
		ViewByImmutableParams();
		// From here on, checkbox events in the two lists are treated as user edits.
		bAfterInit = true;
	}

	/// <summary>
	/// Breaks the owner's link first so no refresh call reaches a closing form, then saves the
	/// layout.
	/// </summary>
	private void OnFormClosing(object sender, FormClosingEventArgs e)
	{
		ringset.ParamsForm = null; // link breaking
		SaveInfoToRegistry();
	}

	// View's default definition
	private void DefaultView()
	{
		#region For diagramm parms populated by chain of methods
		// Fonts are reset only when null, so a font chosen by the user or restored from the
		// registry survives a default layout.
		if(fntSelected == null) fntSelected = Font;
		if(fontComment == null) fontComment = Font;
		#endregion

		// worked space around and between compound image elements
		// (sample rectangle plus accompanying label)
		Spaces zoneSp = new Spaces(this);
		// Width of the sample column: inner left margin plus sample width plus inner right margin;
		// for example 6 + 30 + 6 gives 42 pixels before the sector group starts.
		int
			w_image_and_comment = zoneSp.Left_inFrame + sizeSample.Width +
				zoneSp.Right_inFrame;
		
		// All three groups are built before any placing because each placement below reads the
		// FrameArea of the one before it.
		DefaultView_groupSectors(); // сначала - группа секторных комментариев
		DefaultView_groupComments(); // комментарии, их шрифты и цвета
		DefaultView_groupBorders(); // опции рисования граничных колец

		// Размещение групп и опций
		groupSectors.Location = new PointF( // параметры секторных комментариев
			(float)(zoneSp.FormSideSpace + w_image_and_comment + zoneSp.Hor_betweenFrames),
				(float)(zoneSp.FormTopSpace));
		// Comments group sits to the right of the sector group, top-aligned with it.
		groupComments.Location = new PointF( // комментарии к кольцу
			groupSectors.FrameArea.Right + zoneSp.Hor_betweenFrames,
			(float)(zoneSp.FormTopSpace));
		// Borders group goes under the comments group, left edges aligned.
		groupBorders.Location = new PointF( // граничные кольца
			groupComments.FrameArea.Left, groupComments.FrameArea.Bottom + zoneSp.Ver_betweenFrames);
		
		btnHelp.Location = new Point(zoneSp.FormSideSpace, zoneSp.FormTopSpace);
		scHelp = new SolitaryControl(btnHelp);
		
		// The information panel starts under whichever of the sector and border groups reaches
		// lower.
		info = new InfoOnRequest(this, btnHelp, RenewMover, // information on request
			new PointF(groupSectors.FrameArea.Left, Math.Max(
				groupSectors.FrameArea.Bottom, groupBorders.FrameArea.Bottom) + zoneSp.Ver_betweenFrames),
			txtInfo);
		info.BackColor = Color.Yellow;

		// Evaluation and installation of the client size
		ClientSize = Size.Round(new SizeF(
			groupComments.RectAround.Right + zoneSp.FormSideSpace,
			info.RectAround.Bottom + zoneSp.FormBtmSpace));

		// Color sample group creation
		RectangleF rcColorsGroup = RectangleF.FromLTRB(zoneSp.FormSideSpace,
			btnHelp.Bottom + zoneSp.Ver_betweenFrames,
			groupSectors.FrameArea.Left - zoneSp.Hor_betweenFrames,
			info.RectAround.Bottom - btnHelp.Height);
		// The colour frame fills the strip from under the help button down to the information
		// panel's bottom less one help-button height, left of the sector group; it must be created
		// after info because it reads info.RectAround.
		groupColors = new Group(this, rcColorsGroup,
			new RectRange(rcColorsGroup.Width, rcColorsGroup.Width, 170f, 700f),
			null, ColorsGroupMoveResize);
	}

	// Field for sectors definition
	private void DefaultView_groupSectors() {
		// Controls are reset to their designer sizes first, then placed in a chain from
		// numericUD_Ring's left edge, each row one Ver_betweenFrames below the previous one.
		Spaces zoneSp = new Spaces(this);
		Control[] configA = new Control[] {
			listSectorTexts, btnClr_SectorText, btnFont_SectorText },
			configB = new Control[] { textSector_New, btnModify_SectorText };
		// Изменение размеров в соответствии с текущим шрифтом
		listSectorTexts.Size = size_default_listSectorTexts;
		textSector_New.Size = size_default_textSector_New;

		// Список секторных комментариев
		int org = numericUD_Ring.Left;
		// The buttons' column x is taken from the list's right edge, so it has to be computed
		// after the list is placed.
		listSectorTexts.Location = new Point(org,
			numericUD_Ring.Bottom + zoneSp.Ver_betweenFrames);
		int x = listSectorTexts.Right + zoneSp.Hor_betweenFrames;
		btnClr_SectorText.Location = new Point(x, listSectorTexts.Top);
		btnFont_SectorText.Location = new Point(x, btnClr_SectorText.Bottom + zoneSp.VerMin);

		// Для комментариев к секторам
		textSector_New.Location = new Point(org,
			listSectorTexts.Bottom + zoneSp.Ver_betweenFrames);
		btnModify_SectorText.Location = new Point(x, textSector_New.Top);

		// Для выбора формата численных значений
		btnFormatValues.Location = new Point(org,
			textSector_New.Bottom + zoneSp.Ver_betweenFrames);
		btnFormatPercents.Location = new Point(
			btnFormatValues.Right + zoneSp.Hor_betweenFrames,
			btnFormatValues.Top);
			
		// Для управления углами,под которыми выдаются секторные комментарии
		checkFixedAngles.Location = new Point(org,
			btnFormatValues.Bottom + zoneSp.Ver_betweenFrames);
		checkEasyToReadAngle.Location = new Point(
			org, checkFixedAngles.Bottom + zoneSp.Ver_betweenFrames);

		// Простановка привязок
		groupSectors = new ElasticGroup(this, new ElasticGroupElement[] {
			new ElasticGroupElement(new CommentedControlLTP(this, numericUD_Ring, Side.E,
				"Ring", fntSelected)), // Условимся, что только для кольца
				// назначен такой комментарий
			new ElasticGroupElement(new DominantControl(configA)),
			new ElasticGroupElement(new DominantControl(configB)),
			new ElasticGroupElement(new SolitaryControl(btnFormatValues)),
			new ElasticGroupElement(new SolitaryControl(btnFormatPercents)),
			new ElasticGroupElement(new CommentedControlLTP(this, checkFixedAngles, Side.E,
				"Fix angles on rotation", fntSelected)),
			new ElasticGroupElement(new CommentedControlLTP(this, checkEasyToReadAngle, Side.E,
				"\"Easy to read\" angle", fntSelected))
			},
			"Sector texts");
		// The group title uses the same font as the comments attached to its controls.
		groupSectors.TitleFont = fntSelected;
	}

	// Field for internal comments definition
	private void DefaultView_groupComments()
	{
		// The three buttons are stacked beside the list, and the list's height is then set to
		// their span; with 30-pixel buttons and a VerMin of 6 that is 3*30 + 2*6 = 102.
		Spaces zoneSp = new Spaces(this);
		Control[]
			configA = new Control[] { listComments, btnDelete, btnClr_Comment, btnFont_Comment },
			configB = new Control[] { textNewComment, btnModify_Comment, btnAdd };
		// Restoring of the size to which it is adapted for default font
		listComments.Size = size_default_listComments; 

		int org = listComments.Right + zoneSp.Hor_betweenFrames;
		btnDelete.Location = new Point(org, listComments.Top);
		btnClr_Comment.Location = new Point(org, btnDelete.Bottom + zoneSp.VerMin);
		btnFont_Comment.Location = new Point(org, btnClr_Comment.Bottom + zoneSp.VerMin);
		// adjust position of the list's bottom
		listComments.Height = btnFont_Comment.Bottom - btnDelete.Top; 

		btnModify_Comment.Location = new Point(
			org, btnFont_Comment.Bottom + zoneSp.Ver_betweenFrames);
		btnAdd.Location = new Point(
			org, btnModify_Comment.Bottom + zoneSp.VerMin);

		// The new-comment box takes the list's width and stretches from the top of the modify
		// button to the bottom of the add button.
		textNewComment.Bounds = Rectangle.FromLTRB(
			listComments.Left, btnModify_Comment.Top,
			listComments.Right, btnAdd.Bottom);

		groupComments = new ElasticGroup(this, new ElasticGroupElement[] {
			new ElasticGroupElement(new DominantControl(configA)),
			new ElasticGroupElement(new DominantControl(configB))
			},
			"Comments");
	}

	// Field for border rings definition
	private void DefaultView_groupBorders()
	{
		Spaces zoneSp = new Spaces(this);

		// Built first because its RectAround gives the x of the colour button placed after it.
		CommentedControlLTP comment_borders = new CommentedControlLTP(
			this, checkBorders, Side.E,
			"Borders", fntSelected);

		// Button centred vertically on the checkbox: with the checkbox at 254 and height 17, and a
		// 30-pixel button, y = 254 + 8 - 15 = 247.
		btnClr_Border.Location = new Point(
			Convert.ToInt32(comment_borders.RectAround.Right) + 2 * zoneSp.HorMin,
			checkBorders.Top + checkBorders.Height/2 - btnClr_Border.Height/2);

		groupBorders = new ElasticGroup(this, new ElasticGroupElement[] {
			new ElasticGroupElement(comment_borders),
			new ElasticGroupElement(new SolitaryControl(btnClr_Border))
			}
			);
	}

	// Adjuster for ring selector visualisation
	private void RingSelectorView()
	{
		// The ring selector is only usable when there is more than one ring.
		numericUD_Ring.Enabled = (ringset.Rings.Count > 1);
	}

	// Создание цветовых образцов
	private void CreateColorSamples()
	{
		// Sample centres are spread evenly from top to btm; with 4 sectors, top 50 and btm 200,
		// gap is 150 and centres fall at 50, 100, 150, 200. Math.Max keeps a single sector from
		// dividing by zero and puts it at top.
		RingArea ring = CurrentRing;
		int cnt = ring.Sectors;
		// Darkened form background, passed to every sample.
		Color clr_cntr = System.Windows.Forms.ControlPaint.Dark(BackColor);
		
		RectangleF rcGrp = groupColors.RectAround;
		float
			top = rcGrp.Top + spaces.Top_inFrame + sizeSample.Height/2,
			btm = rcGrp.Bottom - (spaces.Btm_inFrame + sizeSample.Height/2),
			gap = btm - top;
		float mx = (rcGrp.Left + rcGrp.Right)/2;
		double[] prc = ring.Percents;

		// Every sample is replaced by a new object, so any caller must follow this with a mover
		// rebuild, as RenewMover does.
		rcSamples.Clear();
		for(int i = 0; i < cnt; i++)
		{
			rcSamples.Add(new RectSample(
				new PointF(mx, top + gap*(i)/Math.Max(cnt - 1, 1)),
				sizeSample.Width, sizeSample.Height,
				ring.Colors[i],
				ring.Comments[i].Color, // цвет комментариев к секторам
				clr_cntr, true));
			rcSamples[i].Font = fntSelected;
			// Convert.ToInt32 rounds to the nearest even integer on ties, so 12.5 percent shows as
			// "12%" and 13.5 as "14%".
			rcSamples[i].Text = Convert.ToInt32(prc[i]).ToString() + "%";
		}
	}

	// Color samples adjuster
	private void ColorsGroupMoveResize()
	{
		// Uses the same spacing formula as CreateColorSamples but only moves the existing samples,
		// so it relies on rcSamples holding exactly ring.Sectors entries.
		if(bSourceDeclared)
		{
			RingArea ring = CurrentRing;
			RectangleF rcGrp = groupColors.RectAround;
			float
				top = rcGrp.Top + spaces.Top_inFrame + sizeSample.Height/2,
				btm = rcGrp.Bottom - (spaces.Btm_inFrame + sizeSample.Height/2),
				gap = btm - top;
			float mx = (rcGrp.Left + rcGrp.Right)/2;
			int cnt = ring.Sectors;

			for(int i = 0; i < cnt; i++)
				rcSamples[i].Center = new PointF(mx, top + gap*(i)/Math.Max(cnt - 1, 1));
			
			// Only the group rectangle is repainted.
			Invalidate(Rectangle.Round(rcGrp)); // at picture resizing a background is erased
		}
	}

	/// <summary>
	/// Resets the selector to ring 1 with the maximum set to the ring count; assigning Value raises
	/// ValueChanged_ringNum only when the value actually changes, so RingInformation is also called
	/// directly here.
	/// </summary>
	public void RefreshInformation()
	{
		numericUD_Ring.Maximum = ringset.Rings.Count;
		numericUD_Ring.Value = numericUD_Ring.Minimum;
		
		RingInformation();
		
		FillCommentsList();
		CommentButtonsView();
		
		checkBorders.Checked = ringset.ShowBorders;
		btnClr_Border.Enabled = ringset.ShowBorders;
		
		ViewByMoverStatus();
		ViewByImmutableParams();

		RenewMover();
	}

	/// <summary>
	/// Brings the sector half of the form in line with the selected ring: selector state, sector
	/// list, angle checkboxes and fresh colour samples.
	/// </summary>
	private void RingInformation()
	{
		RingArea ring = CurrentRing;
		
		// Привязка элемента управления числом колец
		RingSelectorView();
		
		FillSectorCommentsList();
		btnModify_SectorText.Enabled = (listSectorTexts.SelectedIndices.Count > 0);

		checkFixedAngles.Checked = ring.FixedSectorTextsAngles;
		checkEasyToReadAngle.Checked = ring.EasyToReadOnRotation;
		checkEasyToReadAngle.Enabled = !ring.FixedSectorTextsAngles;
		
		CreateColorSamples();
	}

	// Управление множествами кольцевых зон
	public int CurrentRingNumber
		{ get { return Convert.ToInt32(numericUD_Ring.Value) - 1; } }

	// Кольцевая зона, работа с которой разрешена:

	private RingArea CurrentRing
	{
		get
		{
			// The selector is 1-based and Rings is 0-based, so a value of 1 means Rings[0].
			int iRing = Convert.ToInt32(numericUD_Ring.Value) - 1;
			return ringset.Rings[iRing];
		}
	}

	#region Параметры формы

	private void ViewByMoverStatus()
	{
		// Without a parent renew callback, comment edits could not be followed by a renewal of the
		// owner's mover, so the comments group is disabled.
		if(RenewParentMover == null) DisableGroupComments();
	}

	private void ViewByImmutableParams()
	{
		// Bit test on the ringset's immutable flags; if the Comments bit is set the whole comments
		// group is disabled.
		if((ringset.ImmutableParams & Immutable.Comments) != 0) DisableGroupComments();
	}

	private void DisableGroupComments()
	{
		foreach(Control ctrl in ctrlsCommentGroup)
			ctrl.Enabled = false;
	}

	#endregion

	// Service functions

	#region MoverRenewAttempt()

	private void MoverRenewAttempt()
	{
		// Used after edits that change comment visibility or font, so the owner's own mover can be
		// renewed.
		if(RenewParentMover != null) RenewParentMover();
	}

	#endregion

	#region RenewMover()

	/// <summary>
	/// Перекомпановывает Mover, перерисовывает рисунок.
	/// </summary>
	private void RenewMover()
	{
		// Samples are recreated first, and the mover list is then rebuilt from scratch so it holds
		// the new sample objects and whichever group and info objects are current.
		CreateColorSamples();
		mover.Clear();
		foreach(RectSample samp in rcSamples) mover.Add(samp);
		mover.Add(groupColors);

		info.IntoMover(mover, 0);
		
		groupSectors.IntoMover(mover, 0);
		groupComments.IntoMover(mover, 0);
		groupBorders.IntoMover(mover, 0);

		mover.Insert(0, scHelp);
		
		// Skipped during OnLoad, since the form has not been shown yet.
		if(bAfterInit) Invalidate();
	}

	#endregion

	// Calls from parental
	public void RefreshView()
	{
		// Full refresh used by the owner after it has changed the ringset itself.
		RefreshInformation();
		Invalidate();
	}

	/// <summary>
	/// Lighter refresh; if a value differs, assigning Checked raises the matching CheckedChanged
	/// handler, which writes the same value back and raises Changed.
	/// </summary>
	public void RefreshViewPart(ViewPart part)
	{
		switch(part)
		{
			case ViewPart.Angles:
				checkFixedAngles.Checked = CurrentRing.FixedSectorTextsAngles;
				checkEasyToReadAngle.Checked = CurrentRing.EasyToReadOnRotation;
				break;
			case ViewPart.Border:
				checkBorders.Checked = ringset.ShowBorders;
				btnClr_Border.Enabled = ringset.ShowBorders;
				break;
		}
	}

	/// <summary>
	/// Rows follow ring.Comments; line breaks become spaces, and the percent is appended using
	/// PercentsFormat, so "North\r\nzone" at 12.345 with a format such as "F1" shows as "North zone
	/// (12.3%)".
	/// </summary>
	private void FillSectorCommentsList() // заполняет список секторных комментариев
		// значениями, взятыми из текущей кольцевой зоны
	{
		RingArea ring = CurrentRing;
		double[] prc = ring.Percents;
		listSectorTexts.Items.Clear();
		for(int i = 0; i < ring.Comments.Count; i++)
		{
			CommentToRingSector cmnt = ring.Comments[i];
			string[] data = new string[] { cmnt.PureText.Replace("\r\n", " ") + // без перевода строки
				" (" + prc[i].ToString(CurrentRing.PercentsFormat) + "%)" };
			ListViewItem item = new ListViewItem(data);
			item.Checked = cmnt.Visible;
			listSectorTexts.Items.Add(item);
		}
	}

	/// <summary>
	/// Rebuilds the ring-comment list from ringset.Comments, with each checkbox showing Visible.
	/// </summary>
	private void FillCommentsList()
	{
		listComments.Items.Clear();
		foreach(CommentToRing cmnt in ringset.Comments)
		{
			string[] data = new string[] { cmnt.Text.Replace("\r\n", " ") };
			ListViewItem item = new ListViewItem(data);
			item.Checked = cmnt.Visible;
			listComments.Items.Add(item);
		}
	}

	/// <summary>
	/// The four edit buttons are enabled only while a comment row is selected.
	/// </summary>
	private void CommentButtonsView()
	{
		bool b = (listComments.Items.Count > 0 && listComments.SelectedIndices.Count > 0);

		btnModify_Comment.Enabled = b;
		btnDelete.Enabled = b;
		btnClr_Comment.Enabled = b;
		btnFont_Comment.Enabled = b;
	}

	#region menu

	#region Definitions

	#region - Вызываемые из опций

	#region +++ Fonts and sizes

	/// <summary>
	/// Only the groups and spacing take the new font; their positions are left as they are.
	/// </summary>
	private void Click_miFont(object sender, EventArgs e) // change for general items
		// and secondary items to default and defined value
	{
		FontDialog fntdlg = new FontDialog();
		fntdlg.Font = fntSelected;
		if(fntdlg.ShowDialog() == DialogResult.OK)
		{
			fntSelected = fntdlg.Font;
			ChangeFont(fntSelected);
			UpdateSourceForm();
			Invalidate(); // for color samples' fonts visualisation
		}
	}
	/// <summary>
	/// Spaces and sample size are measured in the new font before the groups get it, so the next
	/// CreateColorSamples uses matching sizes.
	/// </summary>
	private void ChangeFont(Font fnt)
	{
		// recalculation
		spaces = new Spaces(Auxi_Geometry.String_RoundMeasure(this, "154", fnt).Height);
		sizeSample = Auxi_Geometry.String_RoundMeasure(this, "99%", fnt);

		groupSectors.Font = fnt;
		groupComments.Font = fnt;
		groupBorders.Font = fnt;
	}
	/// <summary>
	/// DefaultView creates new group, info and help objects, so RenewMover must follow to put those
	/// objects into the mover.
	/// </summary>
	private void Click_miFormDefaultView(object sender, EventArgs e)
	{
		fntSelected = Font;
		ChangeFont(fntSelected);

		ControlsDefaultSizes(); // not adapted to font size
		
		DefaultView();
		RenewMover();
	}
	/// <summary>
	/// Undoes any font-driven resizing of the list, text box and format button controls.
	/// </summary>
	private void ControlsDefaultSizes()
	{
		listSectorTexts.Size = size_default_listSectorTexts;
		textSector_New.Size = size_default_textSector_New;

		listComments.Size = size_default_listComments;
		textNewComment.Size = size_default_textNewComment;

		btnFormatValues.Size = size_default_btnFormatValues;
		btnFormatPercents.Size = size_default_btnFormatPercents;
	}
	/// <summary>
	/// Same as the font item, but the layout is then rebuilt from defaults in the new font.
	/// </summary>
	private void Click_miFontPlusFormDefaultView(object sender, EventArgs e)
	{
		FontDialog fntdlg = new FontDialog();
		fntdlg.Font = fntSelected;
		if(fntdlg.ShowDialog() == DialogResult.OK)
		{
			fntSelected = fntdlg.Font;
			ChangeFont(fntSelected);

			ControlsDefaultSizes();
			
			UpdateSourceForm();
			DefaultView();

			RenewMover();
		}
	}

	#endregion

	#region +++ For RingArea methods access

	/// <summary>
	/// Switching ring refills the sector list and samples, and then re-registers the new samples in
	/// the mover.
	/// </summary>
	private void ValueChanged_ringNum(object sender, EventArgs e)
	{
		RingInformation();
		RenewMover();
	}

	#endregion

	#region +++ For sector comments

	/// <summary>
	/// e.NewValue is the state about to be applied; it becomes the comment's Visible flag, but only
	/// after load, so the initial fill is not written back.
	/// </summary>
	private void ItemCheck_listSectorComments(object sender, ItemCheckEventArgs e)
	{
		if(bAfterInit)
		{
			CurrentRing.Comments[e.Index].Visible = (e.NewValue == CheckState.Checked);
			
			MoverRenewAttempt();
			UpdateSourceForm(); // To visualize repair
		}
	}
	/// <summary>
	/// MultiSelect is off, so index 0 is the only selection. The comment's font, colour and text
	/// become the values for the edit buttons; with no selection, the previous values stay and only
	/// the modify button is disabled.
	/// </summary>
	private void SelectedIndexChanged_listSectorComments(object sender, EventArgs e)
	{
		ListView lst = sender as ListView;
		if(lst.SelectedIndices.Count > 0)
		{
			int ind = lst.SelectedIndices[0];
			CommentToRingSector cmnt = CurrentRing.Comments[ind];

			fontSelectedSector = cmnt.Font;
			clrSelectedSectorText = cmnt.Color;
			textSector_New.Text = cmnt.PureText;

			toolTip1.SetToolTip(btnClr_SectorText,
				Auxi_Convert.ClrToStr(clrSelectedSectorText, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(btnFont_SectorText,
				Auxi_Convert.FontInDetails(fontSelectedSector));
		}
		btnModify_SectorText.Enabled = (listSectorTexts.SelectedIndices.Count>0);
	}
	/// <summary>
	/// Keeps the single column inside the list: a 200-pixel list with a 17-pixel scroll bar gives
	/// 200 - 21 = 179.
	/// </summary>
	private void ClientSizeChanged_listSectorComments(object sender, EventArgs e)
	{
		listSectorTexts.Columns[0].Width = listSectorTexts.Width
			- (SystemInformation.VerticalScrollBarWidth + 4);
	}
	
	// Parameters from the main form's tree
	public void SelectRingAndSector(int iRing, int iSector)
	{
		// Out-of-range indices are ignored. Changing Value refills the list for that ring through
		// ValueChanged_ringNum before the row is selected, and selecting raises
		// SelectedIndexChanged, which loads the edit fields.
		if(iRing >= 0 && iRing < ringset.Rings.Count)
		{
			numericUD_Ring.Value = iRing + 1;
			
			RingArea ring = ringset.Rings[iRing];
			if(iSector >= 0 && iSector < ring.Sectors)
			{
				listSectorTexts.Items[iSector].Selected = true;
				listSectorTexts.Items[iSector].EnsureVisible();
			}
		}
	}
	// Parameters from the main form's tree
	public void SelectComment(int iCmnt) // для выделения комментария при обращении
		// извне формы (для редактирования комментария, ассоциированного с объектом)
	{
		// Selecting the row raises SelectedIndexChanged_listComments, which loads that comment
		// into the edit fields and enables its buttons.
		if(iCmnt >= 0 && iCmnt < ringset.Comments.Count)
		{
			listComments.Items[iCmnt].Selected = true;
			listComments.Items[iCmnt].EnsureVisible();
		}
	}
	/// <summary>
	/// Only trailing white space is trimmed. Refilling the list drops the selection, so the row is
	/// selected again by index, which works because the comment count does not change.
	/// </summary>
	private void Click_btnModify_SectorText(object sender, EventArgs ea)
	{
		if(listSectorTexts.SelectedIndices.Count > 0)
		{
			int ind = listSectorTexts.SelectedIndices[0];
			string txt = textSector_New.Text.TrimEnd();
			if(!string.IsNullOrEmpty(txt))
			{
				CurrentRing.Comments[ind].PureText = txt;
				FillSectorCommentsList(); // new text; ring is hold
				listSectorTexts.Items[ind].Selected = true; // but lost
				listSectorTexts.Items[ind].EnsureVisible();
				UpdateSourceForm();
			}
			else MessageBox.Show("Comment with empty string is not allowed", "Modify sector comment",
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		else MessageBox.Show("Comment to be modified is not selected", "Modify sector comment",
			MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}
	/// <summary>
	/// The chosen colour is kept for later even with no row selected; with a selection, it also
	/// goes to the comment and to that sector's sample text, and only that sample is repainted.
	/// Changed is raised only if the comment is visible.
	/// </summary>
	private void Click_btnClr_SectorText(object sender, EventArgs ea)
	{
		ColorDialog clrdlg = new ColorDialog();
		clrdlg.Color = clrSelectedSectorText;
		if(clrdlg.ShowDialog() == DialogResult.OK)
		{
			clrSelectedSectorText = clrdlg.Color;
			toolTip1.SetToolTip(btnClr_SectorText,
				Auxi_Convert.ClrToStr(clrSelectedSectorText, ColorStr.IN_ROWS));
			if(listSectorTexts.SelectedIndices.Count > 0)
			{
				int ind = listSectorTexts.SelectedIndices[0];
				RingArea ring = CurrentRing;
				ring.Comments[ind].Color = clrSelectedSectorText;
				rcSamples[ind].TextColor = clrSelectedSectorText;
				Invalidate(Rectangle.Round(rcSamples[ind].RectAround));
				if(ring.Comments[ind].Visible) UpdateSourceForm();
			}
		}
	}
	/// <summary>
	/// The chosen font is kept for later even with no row selected; with a selection, the comment
	/// gets it, the owner is asked to renew its mover, and Changed is raised only if the comment is
	/// visible.
	/// </summary>
	private void Click_btnFont_SectorText(object sender, EventArgs e)
	{
		FontDialog fntdlg = new FontDialog();
		fntdlg.Font = fontSelectedSector;
		if(fntdlg.ShowDialog() == DialogResult.OK)
		{
			fontSelectedSector = fntdlg.Font;
			toolTip1.SetToolTip(btnFont_SectorText,
				Auxi_Convert.FontInDetails(fontSelectedSector));
			if(listSectorTexts.SelectedIndices.Count > 0)
			{
				int ind = listSectorTexts.SelectedIndices[0];
				RingArea ring = CurrentRing;
				ring.Comments[ind].Font = fontSelectedSector;
				MoverRenewAttempt();
				if(ring.Comments[ind].Visible) UpdateSourceForm();
			}
		}
	}
	#endregion

	#region +++ For ring comments

	/// <summary>
	/// Same guard as the sector list: only user clicks after load change Visible.
	/// </summary>
	private void ItemCheck_listComments(object sender, ItemCheckEventArgs e)
	{
		if(bAfterInit)
		{
			ringset.Comments[e.Index].Visible = (e.NewValue == CheckState.Checked);
			MoverRenewAttempt();
			UpdateSourceForm(); // для визуализации проведенного изменения
		}
	}
	/// <summary>
	/// Loads the selected comment's font, colour and text as the values for the next add or modify,
	/// then updates the button states.
	/// </summary>
	private void SelectedIndexChanged_listComments(object sender, EventArgs e)
	{
		ListView lst = sender as ListView;
		if(lst.SelectedIndices.Count > 0)
		{
			int ind = lst.SelectedIndices[0];
			CommentToRing cmnt = ringset.Comments[ind];

			fontComment = cmnt.Font;
			clrComment = cmnt.Color;
			textNewComment.Text = cmnt.Text;

			toolTip1.SetToolTip(btnFont_Comment,
				Auxi_Convert.FontInDetails(fontComment));
			toolTip1.SetToolTip(btnClr_Comment,
				Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
		}
		CommentButtonsView();
	}
	private void ClientSizeChanged_listComments(object sender, EventArgs e)
	{
		listComments.Columns[0].Width = listComments.Width
			- (SystemInformation.VerticalScrollBarWidth + 4);
	}

	/// <summary>
	/// The list is refilled after removal, so row indices match ringset.Comments again.
	/// </summary>
	private void Click_btnDelete(object sender, EventArgs ea)
	{
		if(listComments.SelectedIndices.Count > 0)
		{
			int ind = listComments.SelectedIndices[0];
			ringset.RemoveComment(ind);
			MoverRenewAttempt();
			UpdateSourceForm();
			FillCommentsList();
		}
		else MessageBox.Show("Comment to delete is not selected", "Delete comment",
			MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	/// <summary>
	/// Rejected if the text is empty after trailing white space is cut; otherwise it is added with
	/// the current fontComment and clrComment, then the list is rebuilt.
	/// </summary>
	private void Click_btnAddComment(object sender, EventArgs ea)
	{
		string txt = textNewComment.Text.TrimEnd();
		if(!string.IsNullOrEmpty(txt))
		{
			ringset.AddComment(-90, 20, txt, fontComment, 0, clrComment);
			MoverRenewAttempt();
			UpdateSourceForm(); // Plus the main window must be renewed
			FillCommentsList();
		}
		else MessageBox.Show("Text of the new comment is not ready", "Add comment",
			MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	/// <summary>
	/// Text is trimmed at both ends here, unlike the sector modify, and DefineCover is called after
	/// the text is set.
	/// </summary>
	private void Click_btnModify_Comment(object sender, EventArgs ea)
	{
		if(listComments.SelectedIndices.Count > 0)
		{
			int ind = listComments.SelectedIndices[0];
			string txt = textNewComment.Text.Trim();
			if(!string.IsNullOrEmpty(txt))
			{
				ringset.Comments[ind].Text = txt;
				ringset.Comments[ind].DefineCover(); // due configuration of the new text
				UpdateSourceForm();
				FillCommentsList();
			}
			else MessageBox.Show("The comment's text cannot be modified to an empty string.",
				"Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		else MessageBox.Show("Comment to modify is not selected",
			"Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}
	/// <summary>
	/// As with sector colours, the colour is kept even without a selection; Changed is raised only
	/// for a visible comment.
	/// </summary>
	private void Click_btnClr_Comment(object sender, EventArgs ea)
	{
		ColorDialog clrdlg = new ColorDialog();
		clrdlg.Color = clrComment;
		if(clrdlg.ShowDialog() == DialogResult.OK)
		{
			clrComment = clrdlg.Color;
			toolTip1.SetToolTip(btnClr_Comment,
				Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
			if(listComments.SelectedIndices.Count > 0)
			{
				int ind = listComments.SelectedIndices[0];
				ringset.Comments[ind].Color = clrComment;
				if(ringset.Comments[ind].Visible) UpdateSourceForm();
			}
		}
	}

	/// <summary>
	/// The selected comment takes the font, the owner's mover is renewed, and Changed follows only
	/// when the comment is visible.
	/// </summary>
	private void Click_btnFont_Comment(object sender, EventArgs e)
	{
		FontDialog fntdlg = new FontDialog();
		fntdlg.Font = fontComment;
		if(fntdlg.ShowDialog() == DialogResult.OK)
		{
			fontComment = fntdlg.Font;
			toolTip1.SetToolTip(btnFont_Comment,
				Auxi_Convert.FontInDetails(fontComment));
			if(listComments.SelectedIndices.Count > 0)
			{
				int ind = listComments.SelectedIndices[0];
				ringset.Comments[ind].Font = fontComment;
				MoverRenewAttempt();
				if(ringset.Comments[ind].Visible) UpdateSourceForm();
			}
		}
	}

	#endregion

	#region +++ For border rings

	/// <summary>
	/// Also runs when OnLoad or a refresh assigns Checked with a new value; the border colour
	/// button is enabled only while borders are shown.
	/// </summary>
	private void CheckedChanged_checkBorders(object sender, EventArgs e)
	{
		ringset.ShowBorders = ((CheckBox)sender).Checked;
		btnClr_Border.Enabled = ringset.ShowBorders;
		UpdateSourceForm();
	}

	/// <summary>
	/// The dialog starts from the current border colour; both the tooltip and the ringset are
	/// updated only on OK.
	/// </summary>
	private void Click_btnClr_Border(object sender, EventArgs ea)
	{
		ColorDialog clrdlg = new ColorDialog();
		clrdlg.Color = ringset.BorderColor;
		if(clrdlg.ShowDialog() == DialogResult.OK)
		{
			ringset.BorderColor = clrdlg.Color;
			toolTip1.SetToolTip(btnClr_Border,
				Auxi_Convert.ClrToStr(ringset.BorderColor, ColorStr.IN_ROWS));
			UpdateSourceForm();
		}
	}

	#endregion

	#endregion

	#endregion

	#region - Вызываемые непосредственно из объектов, Mover'а

	#region + Painting

	/// <summary>
	/// The colour frame is drawn before the samples so they appear on top of it.
	/// </summary>
	private void OnPaint(object sender, PaintEventArgs e)
	{
		Graphics grfx = e.Graphics;
		groupColors.Draw(grfx);
		foreach(RectSample rcsmp in rcSamples) rcsmp.Draw(grfx);
		info.Draw(grfx);

		groupSectors.Draw(grfx);
		groupComments.Draw(grfx);
		groupBorders.Draw(grfx);
	}

	#endregion

	#region + Mouse use

	/// <summary>
	/// A left press on a sample clips the cursor to the colour frame in screen coordinates, so it
	/// cannot be dragged out; MouseUp and MouseDoubleClick remove the clip. Clearing
	/// ContextMenuStrip ensures the next assignment in MouseUp is a change and fires
	/// OnContextMenuChanged.
	/// </summary>
	private void OnMouseDown(object sender, MouseEventArgs e)
	{
		ptMouse_Down = e.Location;
		if(mover.Catch(e.Location, e.Button))
			if(e.Button == MouseButtons.Left) if(mover.CaughtSource is RectSample)
			{
				Cursor.Clip = RectangleToScreen(Rectangle.Round(groupColors.RectAround));
			}
		ContextMenuStrip = null;
	}

	private void OnMouseUp(object sender, MouseEventArgs e)
	{
		ptMouse_Up = e.Location;
		// A right release counts as a click only if the cursor moved at most 3 pixels from the
		// press.
		double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

		Cursor.Clip = Rectangle.Empty; // removing of the restriciton of movings
		
		if(e.Button == MouseButtons.Left)
		{
			if(mover.Release())
			{
				GraphicalObject grobj = mover.ReleasedSource;
				long id = grobj.ID;
				
				if(grobj is RectSample) // Color samples handling
				{
					// The moved sample is found by ID and the first loop looks for the first
					// sample above it that now lies at or below it. With Y 50,100,150,200,250,
					// dragging index 3 to 90 stops at index 1, so MoveSectorColors(3,1). If none
					// is found, the second loop searches from the bottom, so dragging index 1 to
					// 210 gives index 3.
					int ind_mov = rcSamples.Count - 1;
					for( ; ind_mov >= 0; ind_mov--)
						if(id == rcSamples[ind_mov].ID) break;
					
					int ind_pres = 0; // index of the sample in front of which the moved one is placed
					for( ; ind_pres < ind_mov; ind_pres++)
					{
						// Если встретился образец ниже момента отпускания мыши, то выход 
						if(rcSamples[ind_mov].Y <= rcSamples[ind_pres].Y) break;
					}
					
					if(ind_pres == ind_mov)
						for(ind_pres = rcSamples.Count - 1; ind_pres > ind_mov; ind_pres--)
							if(rcSamples[ind_mov].Y > rcSamples[ind_pres].Y) break;

					if(ind_pres != ind_mov)
					{
						CurrentRing.MoveSectorColors(ind_mov, ind_pres);
						UpdateSourceForm(); // До Invalidate()
					}
					// Runs even when no reorder happened, so a sample dropped between its
					// neighbours snaps back to even spacing.
					RenewMover();
				}
				else if(grobj is Group) RenewMover();
				else if(grobj is DominantControl) // to restore subordinate location
				{
					(grobj as DominantControl).CheckSubordinates();
					groupComments.Update();
				}
				else if(grobj is SubordinateControl) // to check location
				{
					(grobj as SubordinateControl).CheckLocation();
					groupComments.Update();
				}
			}
		}

		else if(e.Button == MouseButtons.Right && dist <= 3) // if there is no vibration
			if(mover.Release())
			{
				// Only an ElasticGroup under the cursor gets the group menu; a release over empty
				// space gives the general menu, and other objects get none.
				GraphicalObject src = mover.ReleasedSource;
				if(src is ElasticGroup)
				{
					groupPressed = src as ElasticGroup;
					ContextMenuStrip = menuOnGroup;
				}
			}
			else ContextMenuStrip = menuOnEmpty; // Empty space
	}

	/// <summary>
	/// Central notification point; every edit handler calls it after changing the ringset.
	/// </summary>
	private void UpdateSourceForm()
	{
		if(bi != null) bi(this, new EventArgs());
	}

	/// <summary>
	/// When a dragged object carries real controls, Update makes the form paint now instead of
	/// waiting, then the whole form is invalidated.
	/// </summary>
	private void OnMouseMove(object sender, MouseEventArgs e)
	{
		if(mover.Move(e.Location))
		{
			GraphicalObject src = mover.CaughtSource;
			if(	src is CommentedControlLTP ||
				src is SolitaryControl ||
				src is ElasticGroup ||
				src is DominantControl ||
				src is SubordinateControl)
				Update();
			Invalidate();
		}
	}

	/// <summary>
	/// A double click on a sample opens a colour dialog for that sector; the loop stops at the
	/// first sample hit. After a colour change, RenewMover rebuilds the samples with the new
	/// colour.
	/// </summary>
	private void OnMouseDoubleClick(object sender, MouseEventArgs e)
	{
		Cursor.Clip = Rectangle.Empty;
		
		if(e.Button == MouseButtons.Left)
		{
			if(mover.Release())
			{
				Point ptScreen = PointToScreen(e.Location); // экранные координаты
					// для диалога выбора
				GraphicalObject src = mover.ReleasedSource;
				if(src is ElasticGroup)
				{
					groupPressed = src as ElasticGroup;
					groupPressed.ParametersDialog(
						this, ParamsChanged, ptScreen, false);
				}
				else if(src is InfoOnRequest)
					info.ParametersDialog(this, RenewMover, ParamsChanged, ptScreen);
				else // color samples
					for(int i = 0; i < rcSamples.Count; i++)
						if(rcSamples[i].Inside(e.Location))
						{
							ColorDialog clrdlg = new ColorDialog();
							clrdlg.Color = CurrentRing.Colors[i];
							if(clrdlg.ShowDialog() == DialogResult.OK)
							{
								CurrentRing.ChangeColor(i, clrdlg.Color);
								UpdateSourceForm();
								RenewMover(); // samples are refreshed
								Invalidate(); // for new samples visualization
							}
							break;
						}
			}
		}
		else ContextMenuStrip = null;
	}

	/// <summary>
	/// Fires whenever MouseUp assigns a menu; it is shown at the release point in screen
	/// coordinates.
	/// </summary>
	private void OnContextMenuChanged(object sender, EventArgs e)
	{
		if(ContextMenuStrip != null) ContextMenuStrip.Show(PointToScreen(ptMouse_Up));
	}

	private void ParamsChanged(object sender, EventArgs ea) { Invalidate(); }
	
	// from button help
	private void Click_btnHelp(object sender, EventArgs e)
	{
		// Showing the panel also disables the help button, and RenewMover adds the now-visible
		// panel to the mover.
		info.Visible = true;
		btnHelp.Enabled = false;
		RenewMover();
	}
	
	// For values format changing
	private void Click_btnFormatValues(object sender, EventArgs e)
	{
		// A negative SelectedIndex means the dialog was not confirmed; otherwise it indexes
		// Auxi_Convert.valueformats, the same list the percent button uses.
		Form_NumbersFormat frm = new Form_NumbersFormat(CurrentRing.ValuesFormat);
		frm.ShowDialog();
		if(frm.SelectedIndex >= 0) // has been confirmed
		{
			CurrentRing.ValuesFormat = Auxi_Convert.valueformats[frm.SelectedIndex]; // new format
			toolTip1.SetToolTip(btnFormatValues, CurrentRing.ValuesFormat); // new tooltip
			FillSectorCommentsList(); // to correct text in sector comments group
			UpdateSourceForm();
		}
	}
	// For percents format changing
	private void Click_btnFormatPercents(object sender, EventArgs e)
	{
		Form_NumbersFormat frm = new Form_NumbersFormat(CurrentRing.PercentsFormat);
		frm.ShowDialog();
		if(frm.SelectedIndex >= 0) // has been confirmed
		{
			CurrentRing.PercentsFormat = Auxi_Convert.valueformats[frm.SelectedIndex]; // new format
			toolTip1.SetToolTip(btnFormatPercents, CurrentRing.PercentsFormat); // new tooltip
			FillSectorCommentsList();
			UpdateSourceForm();
		}
	}

	// Sector texts' fixation and readability parameters
	private void CheckedChanged_checkFixedAngle(object sender, EventArgs e)
	{
		// The easy-to-read option is meaningful only for rotating texts, so it is disabled while
		// angles are fixed.
		RingArea ring = CurrentRing;
		
		ring.FixedSectorTextsAngles = ((CheckBox)sender).Checked;
		checkEasyToReadAngle.Enabled = !ring.FixedSectorTextsAngles;

		UpdateSourceForm();
	}
	private void CheckedChanged_checkEasyToReadAngle(object sender, EventArgs e)
	{
		CurrentRing.EasyToReadOnRotation = ((CheckBox)sender).Checked;

		UpdateSourceForm();
	}

	// Opening of context menu for the group of parameters
	private void Opening_menuOnGroup(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// The item is looked up by the Name given in InitializeComponent; the first element's
		// state stands for the whole group.
		ToolStripItemCollection tsic = menuOnGroup.Items;
		tsic["miFixUnfixElements"].Text =
			groupPressed.Elements[0].TransparentForMover ? "Unfix elements" : "Fix elements";
	}

	private void Click_miModifyGroup(object sender, EventArgs e)
	{
		// The dialog opens at the right-click release point, and GroupParametersChanged updates
		// and redraws the group afterwards.
		groupPressed.ParametersDialog(this, GroupParametersChanged, PointToScreen(ptMouse_Up));
	}

	private void GroupParametersChanged(object sender, EventArgs ea)
	{
		groupPressed.Update();
		Invalidate();
	}

	/// <summary>
	/// All elements are set to the opposite of the first element's state, and the mover is rebuilt
	/// so the new transparency takes effect.
	/// </summary>
	private void Click_miFixUnfixElements(object sender, EventArgs e)
	{
		groupPressed.ElementsTransparencyForMover =
			!groupPressed.Elements[0].TransparentForMover;
		RenewMover();
	}

	// Обработка щелчка по логотипу
	private void Click_logo(object sender, EventArgs e)
	{
		Form_AboutLibrary frmLogo = new Form_AboutLibrary(
			PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
		frmLogo.ShowDialog();
	}

	#endregion

	#endregion
	#endregion
	#region SaveInfoToRegistry() & RestoreFromRegistry()
	
	/// <summary>
	/// Saves 11 strings under the current user's key: version, client width and height, info
	/// visibility, font name, size and style, and the colour frame's left, top, width and height.
	/// Any exception is swallowed, and the key is closed in finally.
	/// </summary>
	private void SaveInfoToRegistry()
	{
		string
			str = Auxi_DLL_Internal.PathDefinedByExecutable();
			str += strAddRegKey;
		RegistryKey rgK = null;
		try
		{
			rgK = Registry.CurrentUser.CreateSubKey(str);
			if(rgK != null)
			{
				// Form
				rgK.SetValue(nameSizes, new string[] {
					m_version.ToString(),
					ClientSize.Width.ToString(), 	ClientSize.Height.ToString(),
					// информация
					info.Visible.ToString(),
					// fntSelected
					fntSelected.Name,
					fntSelected.SizeInPoints.ToString(),
					((int)fntSelected.Style).ToString(),
					// rcColorsGroup
					groupColors.Left.ToString(), groupColors.Top.ToString(),
					groupColors.Width.ToString(), groupColors.Height.ToString()
					}, RegistryValueKind.MultiString);

				// Controls
				scHelp.IntoRegistry(rgK, "scHelp");

				// Information on request
				info.IntoRegistry(rgK, "Info");

				// Groups
				groupSectors.IntoRegistry(rgK, "groupSectors");
				groupComments.IntoRegistry(rgK, "groupComments");
				groupBorders.IntoRegistry(rgK, "groupBorders");
			}
		}
		catch
		{
			;
		}
		finally
		{
			if(rgK != null) rgK.Close();
		}
	}

	// Restoring of the form
	private void RestoreFromRegistry()
	{
		// bRestored stays false on any mismatch, failed read or early return, so OnLoad falls back
		// to DefaultView; a font already read here is kept there, since DefaultView resets fonts
		// only when they are null.
		string
			str = Auxi_DLL_Internal.PathDefinedByExecutable();
			str += strAddRegKey;
		RegistryKey rgK = null;
		try
		{
			rgK = Registry.CurrentUser.OpenSubKey(str);
			if(rgK != null)
			{
				#region Обработка информации о текущей сессии в программе
				// checking restoration possibility by the version value
				string[] sva = (string[])rgK.GetValue(nameSizes);
				// Index offsets must match SaveInfoToRegistry: size from 1, visibility at 3, font
				// from 4, colour frame from 7.
				if(sva != null && sva.Length == 11 && Convert.ToInt32(sva[0]) == m_version)
				{
					ClientSize = Auxi_Convert.ToSize(sva, 1);

					scHelp = SolitaryControl.FromRegistry(rgK, "scHelp", btnHelp);

					info = InfoOnRequest.FromRegistry(this, rgK, "Info",
						Convert.ToBoolean(sva[3]), btnHelp, RenewMover);
					// The help and info objects are needed by every later layout step, so
					// restoring stops here if either could not be built.
					if(scHelp == null || info == null) return;
					
					// Mixed image elements
					fntSelected = Auxi_Convert.ToFont(sva, 4) ?? fntSelected;

					// rcColorsGroup
					RectangleF rcColorGroup = Auxi_Convert.ToRectangleF(sva, 7);
					groupColors = new Group(this, rcColorGroup,
						new RectRange(rcColorGroup.Width, rcColorGroup.Width, 170f, 700f),
						null, ColorsGroupMoveResize);

					// groups
					groupSectors = ElasticGroup.FromRegistry(this, rgK, "groupSectors", ctrlsSectorGroup);
					groupComments = ElasticGroup.FromRegistry(this, rgK, "groupComments", ctrlsCommentGroup);
					groupBorders = ElasticGroup.FromRegistry(this, rgK, "groupBorders", ctrlsBorderGroup);
					
					if(groupColors == null || groupSectors == null ||
						groupComments == null || groupBorders == null) return;

					bRestored = true;
				}
				#endregion
				rgK.Close();
			}
		}
		catch
		{
			;
		}
		finally
		{
			if(rgK != null) rgK.Close();
		}
	}
	#endregion

	protected override void Dispose(bool disposing)
	{
		if(disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Designer setup. The ring selector starts at minimum 1 and value 1, and its maximum is set to
	/// the ring count by RefreshInformation; every form event handler used above is attached here.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.checkEasyToReadAngle = new System.Windows.Forms.CheckBox();
		this.checkFixedAngles = new System.Windows.Forms.CheckBox();
		this.textNewComment = new System.Windows.Forms.TextBox();
		this.checkBorders = new System.Windows.Forms.CheckBox();
		this.listComments = new System.Windows.Forms.ListView();
		this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
		this.textSector_New = new System.Windows.Forms.TextBox();
		this.listSectorTexts = new System.Windows.Forms.ListView();
		this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
		this.numericUD_Ring = new System.Windows.Forms.NumericUpDown();
		this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		this.buttonLogo = new System.Windows.Forms.Button();
		this.btnClr_Comment = new System.Windows.Forms.Button();
		this.btnFont_Comment = new System.Windows.Forms.Button();
		this.btnClr_Border = new System.Windows.Forms.Button();
		this.btnAdd = new System.Windows.Forms.Button();
		this.btnModify_Comment = new System.Windows.Forms.Button();
		this.btnModify_SectorText = new System.Windows.Forms.Button();
		this.btnDelete = new System.Windows.Forms.Button();
		this.btnFont_SectorText = new System.Windows.Forms.Button();
		this.btnClr_SectorText = new System.Windows.Forms.Button();
		this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.miFont = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
		this.miFontPlusDefaultView = new System.Windows.Forms.ToolStripMenuItem();
		this.btnFormatPercents = new System.Windows.Forms.Button();
		this.btnFormatValues = new System.Windows.Forms.Button();
		this.btnHelp = new System.Windows.Forms.Button();
		this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.miModifyGroup = new System.Windows.Forms.ToolStripMenuItem();
		this.miFixUnfixElements = new System.Windows.Forms.ToolStripMenuItem();
		((System.ComponentModel.ISupportInitialize)(this.numericUD_Ring)).BeginInit();
		this.menuOnEmpty.SuspendLayout();
		this.menuOnGroup.SuspendLayout();
		this.SuspendLayout();
		// 
		// checkEasyToReadAngle
		// 
		this.checkEasyToReadAngle.AutoSize = true;
		this.checkEasyToReadAngle.Location = new System.Drawing.Point(88, 314);
		this.checkEasyToReadAngle.Name = "checkEasyToReadAngle";
		this.checkEasyToReadAngle.Size = new System.Drawing.Size(18, 17);
		this.checkEasyToReadAngle.TabIndex = 119;
		this.checkEasyToReadAngle.UseVisualStyleBackColor = true;
		this.checkEasyToReadAngle.CheckedChanged += new System.EventHandler(this.CheckedChanged_checkEasyToReadAngle);
		// 
		// checkFixedAngles
		// 
		this.checkFixedAngles.AutoSize = true;
		this.checkFixedAngles.Location = new System.Drawing.Point(88, 287);
		this.checkFixedAngles.Name = "checkFixedAngles";
		this.checkFixedAngles.Size = new System.Drawing.Size(18, 17);
		this.checkFixedAngles.TabIndex = 117;
		this.checkFixedAngles.UseVisualStyleBackColor = true;
		this.checkFixedAngles.CheckedChanged += new System.EventHandler(this.CheckedChanged_checkFixedAngle);
		// 
		// textNewComment
		// 
		this.textNewComment.Location = new System.Drawing.Point(409, 154);
		this.textNewComment.MaximumSize = new System.Drawing.Size(700, 700);
		this.textNewComment.MinimumSize = new System.Drawing.Size(70, 30);
		this.textNewComment.Multiline = true;
		this.textNewComment.Name = "textNewComment";
		this.textNewComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.textNewComment.Size = new System.Drawing.Size(200, 66);
		this.textNewComment.TabIndex = 109;
		// 
		// checkBorders
		// 
		this.checkBorders.AutoSize = true;
		this.checkBorders.Location = new System.Drawing.Point(529, 254);
		this.checkBorders.Name = "checkBorders";
		this.checkBorders.Size = new System.Drawing.Size(18, 17);
		this.checkBorders.TabIndex = 118;
		this.checkBorders.UseVisualStyleBackColor = true;
		this.checkBorders.CheckedChanged += new System.EventHandler(this.CheckedChanged_checkBorders);
		// 
		// listComments
		// 
		this.listComments.CheckBoxes = true;
		this.listComments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1});
		this.listComments.FullRowSelect = true;
		this.listComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.listComments.HideSelection = false;
		this.listComments.Location = new System.Drawing.Point(409, 46);
		this.listComments.MaximumSize = new System.Drawing.Size(700, 700);
		this.listComments.MinimumSize = new System.Drawing.Size(70, 40);
		this.listComments.MultiSelect = false;
		this.listComments.Name = "listComments";
		this.listComments.Size = new System.Drawing.Size(200, 102);
		this.listComments.TabIndex = 106;
		this.listComments.UseCompatibleStateImageBehavior = false;
		this.listComments.View = System.Windows.Forms.View.Details;
		this.listComments.ClientSizeChanged += new System.EventHandler(this.ClientSizeChanged_listComments);
		this.listComments.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listComments);
		this.listComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listComments);
		// 
		// columnHeader1
		// 
		this.columnHeader1.Text = "Text";
		this.columnHeader1.Width = 175;
		// 
		// textSector_New
		// 
		this.textSector_New.Location = new System.Drawing.Point(88, 171);
		this.textSector_New.MaximumSize = new System.Drawing.Size(700, 700);
		this.textSector_New.MinimumSize = new System.Drawing.Size(70, 30);
		this.textSector_New.Multiline = true;
		this.textSector_New.Name = "textSector_New";
		this.textSector_New.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.textSector_New.Size = new System.Drawing.Size(200, 53);
		this.textSector_New.TabIndex = 105;
		// 
		// listSectorTexts
		// 
		this.listSectorTexts.CheckBoxes = true;
		this.listSectorTexts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader2});
		this.listSectorTexts.FullRowSelect = true;
		this.listSectorTexts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.listSectorTexts.HideSelection = false;
		this.listSectorTexts.Location = new System.Drawing.Point(88, 64);
		this.listSectorTexts.MaximumSize = new System.Drawing.Size(700, 700);
		this.listSectorTexts.MinimumSize = new System.Drawing.Size(70, 40);
		this.listSectorTexts.MultiSelect = false;
		this.listSectorTexts.Name = "listSectorTexts";
		this.listSectorTexts.Size = new System.Drawing.Size(200, 102);
		this.listSectorTexts.TabIndex = 104;
		this.listSectorTexts.UseCompatibleStateImageBehavior = false;
		this.listSectorTexts.View = System.Windows.Forms.View.Details;
		this.listSectorTexts.ClientSizeChanged += new System.EventHandler(this.ClientSizeChanged_listSectorComments);
		this.listSectorTexts.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listSectorComments);
		this.listSectorTexts.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listSectorComments);
		// 
		// columnHeader2
		// 
		this.columnHeader2.Text = "Text";
		this.columnHeader2.Width = 175;
		// 
		// numericUD_Ring
		// 
		this.numericUD_Ring.Location = new System.Drawing.Point(88, 26);
		this.numericUD_Ring.MaximumSize = new System.Drawing.Size(90, 0);
		this.numericUD_Ring.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
		this.numericUD_Ring.MinimumSize = new System.Drawing.Size(36, 0);
		this.numericUD_Ring.Name = "numericUD_Ring";
		this.numericUD_Ring.Size = new System.Drawing.Size(44, 22);
		this.numericUD_Ring.TabIndex = 121;
		this.numericUD_Ring.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.numericUD_Ring.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
		this.numericUD_Ring.ValueChanged += new System.EventHandler(this.ValueChanged_ringNum);
		// 
		// buttonLogo
		// 
		this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.buttonLogo.Image = Resources.Logo;
		this.buttonLogo.Location = new System.Drawing.Point(0, 405);
		this.buttonLogo.Name = "buttonLogo";
		this.buttonLogo.Size = new System.Drawing.Size(22, 22);
		this.buttonLogo.TabIndex = 122;
		this.buttonLogo.UseVisualStyleBackColor = true;
		this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
		// 
		// btnClr_Comment
		// 
		this.btnClr_Comment.Image = Resources.palette_;
		this.btnClr_Comment.Location = new System.Drawing.Point(615, 82);
		this.btnClr_Comment.Name = "btnClr_Comment";
		this.btnClr_Comment.Size = new System.Drawing.Size(30, 30);
		this.btnClr_Comment.TabIndex = 111;
		this.btnClr_Comment.Click += new System.EventHandler(this.Click_btnClr_Comment);
		// 
		// btnFont_Comment
		// 
		this.btnFont_Comment.Image = Resources.Font;
		this.btnFont_Comment.Location = new System.Drawing.Point(615, 118);
		this.btnFont_Comment.Name = "btnFont_Comment";
		this.btnFont_Comment.Size = new System.Drawing.Size(30, 30);
		this.btnFont_Comment.TabIndex = 110;
		this.btnFont_Comment.Click += new System.EventHandler(this.Click_btnFont_Comment);
		// 
		// btnClr_Border
		// 
		this.btnClr_Border.Image = Resources.palette_;
		this.btnClr_Border.Location = new System.Drawing.Point(615, 249);
		this.btnClr_Border.Name = "btnClr_Border";
		this.btnClr_Border.Size = new System.Drawing.Size(30, 30);
		this.btnClr_Border.TabIndex = 115;
		this.btnClr_Border.Click += new System.EventHandler(this.Click_btnClr_Border);
		// 
		// btnAdd
		// 
		this.btnAdd.Image = Resources.Plus;
		this.btnAdd.Location = new System.Drawing.Point(615, 190);
		this.btnAdd.Name = "btnAdd";
		this.btnAdd.Size = new System.Drawing.Size(30, 30);
		this.btnAdd.TabIndex = 108;
		this.btnAdd.UseVisualStyleBackColor = true;
		this.btnAdd.Click += new System.EventHandler(this.Click_btnAddComment);
		// 
		// btnModify_Comment
		// 
		this.btnModify_Comment.Image = Resources.Change;
		this.btnModify_Comment.Location = new System.Drawing.Point(615, 154);
		this.btnModify_Comment.Name = "btnModify_Comment";
		this.btnModify_Comment.Size = new System.Drawing.Size(30, 30);
		this.btnModify_Comment.TabIndex = 107;
		this.btnModify_Comment.UseVisualStyleBackColor = true;
		this.btnModify_Comment.Click += new System.EventHandler(this.Click_btnModify_Comment);
		// 
		// btnModify_SectorText
		// 
		this.btnModify_SectorText.Image = Resources.Change;
		this.btnModify_SectorText.Location = new System.Drawing.Point(294, 171);
		this.btnModify_SectorText.Name = "btnModify_SectorText";
		this.btnModify_SectorText.Size = new System.Drawing.Size(30, 30);
		this.btnModify_SectorText.TabIndex = 114;
		this.btnModify_SectorText.UseVisualStyleBackColor = true;
		this.btnModify_SectorText.Click += new System.EventHandler(this.Click_btnModify_SectorText);
		// 
		// btnDelete
		// 
		this.btnDelete.Image = Resources.DELETE;
		this.btnDelete.Location = new System.Drawing.Point(615, 46);
		this.btnDelete.Name = "btnDelete";
		this.btnDelete.Size = new System.Drawing.Size(30, 30);
		this.btnDelete.TabIndex = 103;
		this.btnDelete.UseVisualStyleBackColor = true;
		this.btnDelete.Click += new System.EventHandler(this.Click_btnDelete);
		// 
		// btnFont_SectorText
		// 
		this.btnFont_SectorText.Image = Resources.Font;
		this.btnFont_SectorText.Location = new System.Drawing.Point(294, 98);
		this.btnFont_SectorText.Name = "btnFont_SectorText";
		this.btnFont_SectorText.Size = new System.Drawing.Size(30, 30);
		this.btnFont_SectorText.TabIndex = 112;
		this.btnFont_SectorText.Click += new System.EventHandler(this.Click_btnFont_SectorText);
		// 
		// btnClr_SectorText
		// 
		this.btnClr_SectorText.Image = Resources.palette_;
		this.btnClr_SectorText.Location = new System.Drawing.Point(294, 64);
		this.btnClr_SectorText.Name = "btnClr_SectorText";
		this.btnClr_SectorText.Size = new System.Drawing.Size(30, 30);
		this.btnClr_SectorText.TabIndex = 113;
		this.btnClr_SectorText.Click += new System.EventHandler(this.Click_btnClr_SectorText);
		// 
		// menuOnEmpty
		// 
		this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miFont,
			this.toolStripSeparator1,
			this.miDefaultView,
			this.miFontPlusDefaultView});
		this.menuOnEmpty.Name = "contextMenuOnEmpty";
		this.menuOnEmpty.ShowImageMargin = false;
		this.menuOnEmpty.Size = new System.Drawing.Size(209, 76);
		// 
		// miFont
		// 
		this.miFont.Name = "miFont";
		this.miFont.Size = new System.Drawing.Size(208, 22);
		this.miFont.Text = "Font...";
		this.miFont.Click += new System.EventHandler(this.Click_miFont);
		// 
		// toolStripSeparator1
		// 
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new System.Drawing.Size(205, 6);
		// 
		// miDefaultView
		// 
		this.miDefaultView.Name = "miDefaultView";
		this.miDefaultView.Size = new System.Drawing.Size(208, 22);
		this.miDefaultView.Text = "Default view";
		this.miDefaultView.Click += new System.EventHandler(this.Click_miFormDefaultView);
		// 
		// miFontPlusDefaultView
		// 
		this.miFontPlusDefaultView.Name = "miFontPlusDefaultView";
		this.miFontPlusDefaultView.Size = new System.Drawing.Size(208, 22);
		this.miFontPlusDefaultView.Text = "Font + default view...";
		this.miFontPlusDefaultView.Click += new System.EventHandler(this.Click_miFontPlusFormDefaultView);
		// 
		// btnFormatPercents
		// 
		this.btnFormatPercents.Location = new System.Drawing.Point(222, 240);
		this.btnFormatPercents.MaximumSize = new System.Drawing.Size(200, 200);
		this.btnFormatPercents.MinimumSize = new System.Drawing.Size(20, 20);
		this.btnFormatPercents.Name = "btnFormatPercents";
		this.btnFormatPercents.Size = new System.Drawing.Size(100, 28);
		this.btnFormatPercents.TabIndex = 124;
		this.btnFormatPercents.Text = "Format %";
		this.btnFormatPercents.UseVisualStyleBackColor = true;
		this.btnFormatPercents.Click += new System.EventHandler(this.Click_btnFormatPercents);
		// 
		// btnFormatValues
		// 
		this.btnFormatValues.Location = new System.Drawing.Point(88, 240);
		this.btnFormatValues.MaximumSize = new System.Drawing.Size(200, 200);
		this.btnFormatValues.MinimumSize = new System.Drawing.Size(20, 20);
		this.btnFormatValues.Name = "btnFormatValues";
		this.btnFormatValues.Size = new System.Drawing.Size(120, 28);
		this.btnFormatValues.TabIndex = 123;
		this.btnFormatValues.Text = "Format values";
		this.btnFormatValues.UseVisualStyleBackColor = true;
		this.btnFormatValues.Click += new System.EventHandler(this.Click_btnFormatValues);
		// 
		// btnHelp
		// 
		this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnHelp.Location = new System.Drawing.Point(12, 12);
		this.btnHelp.Name = "btnHelp";
		this.btnHelp.Size = new System.Drawing.Size(30, 30);
		this.btnHelp.TabIndex = 150;
		this.btnHelp.Text = "?";
		this.btnHelp.UseVisualStyleBackColor = true;
		this.btnHelp.Click += new System.EventHandler(this.Click_btnHelp);
		// 
		// menuOnGroup
		// 
		this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miModifyGroup,
			this.miFixUnfixElements});
		this.menuOnGroup.Name = "menuOnGroup";
		this.menuOnGroup.ShowImageMargin = false;
		this.menuOnGroup.Size = new System.Drawing.Size(196, 70);
		this.menuOnGroup.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnGroup);
		// 
		// miModifyGroup
		// 
		this.miModifyGroup.Name = "miModifyGroup";
		this.miModifyGroup.Size = new System.Drawing.Size(195, 22);
		this.miModifyGroup.Text = "Modify group...";
		this.miModifyGroup.Click += new System.EventHandler(this.Click_miModifyGroup);
		// 
		// miFixUnfixElements
		// 
		this.miFixUnfixElements.Name = "miFixUnfixElements";
		this.miFixUnfixElements.Size = new System.Drawing.Size(195, 22);
		this.miFixUnfixElements.Text = "Fix / unfix elements";
		this.miFixUnfixElements.Click += new System.EventHandler(this.Click_miFixUnfixElements);
		// 
		// Form_RingSetParams
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(679, 427);
		this.Controls.Add(this.btnHelp);
		this.Controls.Add(this.btnFormatPercents);
		this.Controls.Add(this.btnFormatValues);
		this.Controls.Add(this.buttonLogo);
		this.Controls.Add(this.checkEasyToReadAngle);
		this.Controls.Add(this.btnClr_Comment);
		this.Controls.Add(this.checkFixedAngles);
		this.Controls.Add(this.btnFont_Comment);
		this.Controls.Add(this.numericUD_Ring);
		this.Controls.Add(this.btnClr_Border);
		this.Controls.Add(this.textNewComment);
		this.Controls.Add(this.btnAdd);
		this.Controls.Add(this.checkBorders);
		this.Controls.Add(this.btnModify_Comment);
		this.Controls.Add(this.btnModify_SectorText);
		this.Controls.Add(this.listComments);
		this.Controls.Add(this.btnDelete);
		this.Controls.Add(this.btnFont_SectorText);
		this.Controls.Add(this.btnClr_SectorText);
		this.Controls.Add(this.textSector_New);
		this.Controls.Add(this.listSectorTexts);
		this.DoubleBuffered = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "Form_RingSetParams";
		this.ShowIcon = false;
		this.Text = "Form_RingSetParams";
		this.Load += new System.EventHandler(this.OnLoad);
		this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
		this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
		this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
		this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
		this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
		this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
		((System.ComponentModel.ISupportInitialize)(this.numericUD_Ring)).EndInit();
		this.menuOnEmpty.ResumeLayout(false);
		this.menuOnGroup.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion
	}
}

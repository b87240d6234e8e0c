/*
 * Runs a tuning window for a bar chart object: graphical controls in five groups edit the chart's
 * background, bar colors, filling range, frame and two grids, and each edit is written straight
 * into the chart and announced through the Changed event. The caller constructs the form with a
 * screen point and must then call InitParams, which rebuilds every control from the registry or
 * lays them out by DefaultView, syncs them with the chart by UpdateFormView and registers them in
 * the mover. Mouse down, move and up are routed through the mover to the object under the cursor:
 * short clicks act, drags move, and right clicks pick a context menu that OnContextMenuChanged
 * shows. On closing, the layout and font are saved to the registry under the current user.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic; // для List<T>.

using Microsoft.Win32; // Для Registry, RegistryKey.

namespace MoveGraphLibrary
{
	/// <summary>
	/// Holds a reference to the chart being tuned and sets its properties directly; the chart's
	/// TuningForm is cleared when this form closes.
	/// </summary>
	public class Form_Tuning_BarChart: Form
	{
		 // Добавок к пути в ветви реестра, задающий место для сохранения - 
		 //  восстановлениия данных формы.
		const string strAddRegKey = "Form_Tuning_BarChart";

		/// <summary>
		/// Name of the multi-string registry value that keeps version, client size and font; every
		/// other object is stored under its own name beside it.
		/// </summary>
		const string nameMain = "Main";

		/// <summary>
		/// Written first into the saved data; RestoreFromRegistry accepts saved data only when that
		/// item equals 801, so the two must agree.
		/// </summary>
		int m_version = 801;
		/// <summary>
		/// Side in pixels of the square logo button pinned to the lower left corner.
		/// </summary>
		float fLogoSide = 20f;

		/// <summary>
		/// Help text shown by the resizable info area.
		/// </summary>
		string txtInfo = "Color samples can be moved and changed;\nthis changes the colors in the bar chart.\nFilling of the bar chart area is regulated\nby moving the ends of horizontal bar.\nMenu can be called on many elements and\nat empty places inside and outside groups.";
		/// <summary>
		/// Side in pixels of the square color buttons; several layout offsets below are derived
		/// from it.
		/// </summary>
		int nBtnSize = 30;

		System.ComponentModel.IContainer components;
		ContextMenuStrip menuOnGroup;
		ToolStripMenuItem miDefaultView_Group;
		ContextMenuStrip menuOnColorSample;
		ToolStripMenuItem miChangeColor;
		ToolStripMenuItem miDeleteColor;
		ContextMenuStrip menuBetweenColors;
		ToolStripMenuItem miInsertColor;
		ContextMenuStrip menuOnEmpty;
		ToolStripMenuItem miFont;
		ToolStripSeparator toolStripSeparator1;
		ToolStripMenuItem miDefaultView_Form;
		ContextMenuStrip menuOnCheckBox;
		ToolStripMenuItem miModify_CheckBox;
		ToolStripMenuItem miModify_Group;
		ContextMenuStrip menuOnInfo;
		ToolStripMenuItem miModify_Info;
		ToolStripSeparator toolStripSeparator3;
		ContextMenuStrip menuOnComment;
		ToolStripMenuItem miFont_Cmnt;
		ToolStripMenuItem miColor_Cmnt;

		/// <summary>
		/// Screen point passed to the constructor and used in OnLoad to place the window.
		/// </summary>
		Point ptMouseInit;
		/// <summary>
		/// Chart whose properties every control reads and writes; set only in InitParams, so
		/// anything running before that finds it null.
		/// </summary>
		BarChart_Adh barchartSrc;

		/// <summary>
		/// Raised by UpdateSourceForm after each change written into barchartSrc, so the owner can
		/// redraw the chart.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// Point of the last mouse press; it anchors context menus, picks the clicked strip of a
		/// style selector and the insertion place of a new color.
		/// </summary>
		Point ptMouse_Down;
		/// <summary>
		/// Point of the last release; the Modify dialogs open at it.
		/// </summary>
		Point ptMouse_Up;

		/// <summary>
		/// Font for all texts of the form; group titles get a larger italic variant made by
		/// FontTitleDefault.
		/// </summary>
		Font fntSelected;
		Font fntTitleDefault;

		/// <summary>
		/// Finds the object under the cursor and drags it; its list is rebuilt by RenewMover
		/// whenever objects are recreated.
		/// </summary>
		Mover mover;
		 // Элементы, проходящие через Mover.
		Group_ArbitraryElements groupPressed;
		 // Видимые элементы.
		 // ~ 1.
		Button_GR btnPressed;
		/// <summary>
		/// Set at mouse down and read at mouse up and by menu handlers; each keeps the last pressed
		/// object of its type.
		/// </summary>
		CheckBox_GR checkboxPressed;
		LineStyleSelector selectorPressed;
		Comment_ToRectangle cmntPressed;
		Button_Drawing btnLogo;
		 // ~ 2.
		Group_ArbitraryElements groupBack;
		Button_Drawing btnClr_Back;
		Trackbar_GR trackbar; // - Для прозрачности заливки фона.
		CheckBox_GR checkboxAsAround_Back; // - Связывает цвет фона с окружением.
		 // ~ 3.
		Group_ArbitraryElements groupColors;
		ColorsReordering clrsReorder; // - Для задания цветов столбиков.
		int iColorPressed; // - От 0 до count-1 или 0 до count, если было нажатие над образцом.
		TwoEndFiller_Adh filler; // - Для задания заливки области диаграмм (столбиков).
		 // ~ 4.
		Group_ArbitraryElements groupFrame;
		CheckBox_GR checkboxShow_Frame; // - Показать сетку (рамку),
		 //  обрамляющую область столбиков.
		Button_Drawing btnClr_Frame; // - Кнопка выбора цвета рамки.
		LineStyleSelector selectorStyle_Frame; // - Для задания стиля линии рамки.
		 // ~ 5.
		Group_ArbitraryElements groupGridFromTexts;
		CheckBox_GR checkboxShow_GridFromTexts;
		Button_Drawing btnClr_GridFromTexts;
		LineStyleSelector selectorStyle_GridFromTexts;
		 // ~ 6.
		Group_ArbitraryElements groupGridFromNumbers;
		CheckBox_GR checkboxShow_GridFromNumbers;
		Button_Drawing btnClr_GridFromNumbers;
		LineStyleSelector selectorStyle_GridFromNumbers;
		 // ~ 7.
		Info_Resizable info; // - Справка по работе с формой.

		 // Флаги.
		bool bRestored; // - Произведено восстановление из реестра.
		bool bAfterInit; // - Первый Invalidate сделан.

		/// <summary>
		/// Only creates the menus, the mover and the title font; the graphical objects don't exist
		/// until InitParams runs, and painting before that would reach null fields.
		/// </summary>
		public Form_Tuning_BarChart(Point ptMouseScreen)
		{
			InitializeComponent();

			ptMouseInit = ptMouseScreen;
			mover = new Mover(this);
			fntSelected = Font;
			// The title font is derived from fntSelected, so it is made after that is set.
			FontTitleDefault();
		}

		/// <summary>
		/// Order matters: restore or default layout creates all objects, UpdateFormView then copies
		/// the chart's present values into them whatever was restored, and RenewMover registers
		/// them. bAfterInit is set last so size changes made during these steps don't touch the
		/// logo before it exists.
		/// </summary>
		public void InitParams(BarChart_Adh barchart_src)
		{
			barchartSrc = barchart_src;

			RestoreFromRegistry();
			// Restoring is all or nothing: if any object could not be read, the whole default
			// layout is built, replacing whatever was read.
			if (!bRestored) DefaultView();

			UpdateFormView();
			RenewMover();

			bAfterInit = true;
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// The size hint is three quarters of the primary monitor; on a 1920 by 1080 screen
			// that is 1440 by 810.
			Location = Auxi_Common.FormPosition
				(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width*3/4, SystemInformation.PrimaryMonitorSize.Height*3/4, 0);
		}

		/// <summary>
		/// Creates the logo at the lower left and copies the chart's values into the existing
		/// controls; each color button and selector is enabled by its checkbox, e.g. with ShowFrame
		/// false the frame color button and style selector are disabled.
		/// </summary>
		private void UpdateFormView()
		{
			// Логотип.
			btnLogo = new Button_Drawing(this, mover,
				new RectangleF(1, this.ClientSize.Height - (fLogoSide+1), fLogoSide, fLogoSide),
				Auxi_Drawing.Draw_Logo);
			btnLogo.Resizing = Resizing.None;
			btnLogo.Movable = false; // - Логотип неперемещаемый.
			// groupBack.
			clrsReorder.Colors = barchartSrc.Colors;
			filler.SetFilling(barchartSrc.FillingFrom, barchartSrc.FillingTo);

			// The trackbar position is the transparency of the chart's background color.
			trackbar.Coefficient = Auxi_Colours.Transparency(barchartSrc.BackColor);
			checkboxAsAround_Back.Checked = barchartSrc.BackAsAround;
			// With 'As around' checked the background follows the surrounding color, so its own
			// color button and transparency trackbar are disabled.
			btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;
			// groupFrame.
			selectorStyle_Frame.SelectedStrip = (int)barchartSrc.FrameStyle;
			checkboxShow_Frame.Checked = barchartSrc.ShowFrame;
			btnClr_Frame.Enabled = selectorStyle_Frame.Enabled = checkboxShow_Frame.Checked;
			// groupGridFromTexts.
			checkboxShow_GridFromTexts.Checked = barchartSrc.ShowGridFromText;
			btnClr_GridFromTexts.Enabled = selectorStyle_GridFromTexts.Enabled = checkboxShow_GridFromTexts.Checked;
			// groupGridFromNumbers.
			checkboxShow_GridFromNumbers.Checked = barchartSrc.ShowGridFromNumbers;
			btnClr_GridFromNumbers.Enabled = selectorStyle_GridFromNumbers.Enabled = checkboxShow_GridFromNumbers.Checked;
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Tuning forms opened from the elements are closed first, then the chart is detached
			// and the layout saved.
			CloseTuningForms();
			 // При закрытии формы этот член класса в исходном объекте ссылается на null.
			barchartSrc.TuningForm = null;
			SaveIntoRegistry();
		}

		private void OnClientSizeChanged(object sender, EventArgs e)
		{
			// RestoreFromRegistry and DefaultView set ClientSize before UpdateFormView creates
			// btnLogo, so without this guard the handler would reach a null logo.
			if (bAfterInit)
			{
				// Keeps the logo one pixel from the left and bottom edges: with a client height of
				// 566 its top is 566 - 21 = 545.
				btnLogo.Location = new PointF(1, this.ClientSize.Height - (fLogoSide+1));
				Invalidate();
			}
		}

		private void FontTitleDefault()
		{
			// Title font is the selected family at 1.1 times its size, italic; a 10 pt font gives
			// 11 pt titles.
			fntTitleDefault = new Font(fntSelected.FontFamily,
				fntSelected.SizeInPoints*1.1F, FontStyle.Italic);
		}

		//%%. DefaultView ... - Размещение элементов (settings, View) и задание параметров
		//  создаваемых элементов

		const int FormSpace = 30; // - Отступ окна формы от элементов.

		/// <summary>
		/// Builds all five groups anew from the chart's values and sizes the form around them:
		/// background and colors in the left column, frame and both grids in the right column, help
		/// text below both columns.
		/// </summary>
		private void DefaultView()
		{
			Spaces spcs = new Spaces(this, fntSelected);

			float x0 = spcs.FormSideSpace;
			// groupBack is first built at a temporary point; its location is set just after, once
			// its title height is known.
			DefaultView_groupBack(new PointF(x0, FormSpace));

			float fTitle = groupBack.TitleProminence;
			// Vertical gap between groups includes the title height so the next group's title fits
			// above its frame.
			float dY = spcs.VerMin + fTitle;
			// Shifts the group down by its title height so the title lies below the top margin.
			groupBack.Location = new PointF(x0, spcs.FormTopSpace + fTitle);
			
			DefaultView_groupColors(new PointF(x0, groupBack.Bottom + dY));

			// The right column starts past the wider of the two left groups plus the horizontal
			// gap.
			float x2 = Math.Max(groupBack.Right, groupColors.Right) + spcs.Hor_betweenFrames;

			// The frame group is aligned with the top of the background group's frame area.
			DefaultView_groupFrame(new PointF(x2, groupBack.FrameArea.Top));
			DefaultView_groupGridFromTexts(new PointF(x2, groupFrame.Bottom + dY));
			DefaultView_groupGridFromNumbers(new PointF(x2, groupGridFromTexts.Bottom + dY));
			
			// Help text starts at x = 40, one vertical gap under the lower of the two columns.
			info = new Info_Resizable(this, mover,
				new PointF(40, Math.Max(groupColors.Bottom, groupGridFromNumbers.Bottom) + spcs.Ver_betweenFrames), txtInfo, fntSelected,
				 // Цвета - в областях допустимого значения для Resize,
				 //  т. е. цвет фона не должен полностью закрывать текст.
				 //  Нередактируемые текстовые области не видны, поэтому цвет для них не важен.
				ForeColor, Color.Yellow);

			// Client area reaches the rightmost of the right column and the help text plus the
			// side margin, and the help text's bottom plus the bottom margin.
			this.ClientSize = Size.Round
				(new SizeF(Math.Max(groupGridFromNumbers.Right, info.Right) + spcs.FormSideSpace, info.Bottom + spcs.FormBtmSpace));
		}

		//%%.%%.  Ф-ия DefaultView_group...(): группы и элементы в них.

		private void DefaultView_groupBack(PointF ptLT)
		{
			// Builds the trackbar with its three comments, the color button and checkbox placed
			// from the trackbar's rectangles, then the group that owns them; the group receives
			// the four callbacks through which it gets the elements' area, draws, moves and
			// registers them.
			Spaces spcs = new Spaces(this, fntSelected);
			
			double dTransparency = Auxi_Colours.Transparency(barchartSrc.BackColor);
			trackbar = new Trackbar_GR(this, mover, Side.N,
				new PointF(60, 100), 140, dTransparency);
			// Comments at 0 and 1 mark the ends of the scale and the title sits at 0.5, all under
			// the slider.
			trackbar.AddComment(0, 6, TextBasis.N, "0", fntSelected, 0, ForeColor);
			 // - Для комментариев под бегунком TextBasis.N :
			 //  отрицательное dY смещает вверх - как для TextOut.
			trackbar.AddComment(1, 6, TextBasis.N, "1", fntSelected, 0, ForeColor);
			trackbar.AddComment(0.5, 6, TextBasis.N, "Transparency", fntSelected, 0, ForeColor);
			foreach (Comment_ToRectangle cmnt in trackbar.Comments) cmnt.Rotatable = false;

			// Button's left edge is one and a half button sides left of the trackbar frame: with
			// nBtnSize 30 that is 45 pixels, leaving a 15 pixel gap to the trackbar.
			btnClr_Back = new Button_Drawing(this, mover, new RectangleF(
				trackbar.FrameArea.Left - ((nBtnSize*3)/2), trackbar.FrameArea.Top,
				nBtnSize, nBtnSize ), Auxi_Drawing.ButtonTop_Rainbow );
			btnClr_Back.Resizing = Resizing.None;

			checkboxAsAround_Back = new CheckBox_GR(this, mover,
				new PointF(btnClr_Back.RectAround.Left, trackbar.RectAround.Bottom + spcs.Ver_betweenFrames),
				"As around", fntSelected);

			groupBack = new Group_ArbitraryElements(this, mover, ptLT,
				new GroupParameters(this, fntTitleDefault), "Background",
				ElemsArea_groupBack, DrawElems_groupBack, SynchroMove_groupBack, IntoMover_groupBack
				);

			// Values come from the chart only after the group exists; the enabled states follow
			// the checkbox as in UpdateFormView.
			checkboxAsAround_Back.Checked = barchartSrc.BackAsAround;
			btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;
		}

		private void DefaultView_groupColors(PointF ptLT)
		{
			// Needs groupBack to exist, because the color strip's width is that group's width less
			// two side spaces; both DefaultView and the group default view call it after groupBack
			// has been built.
			Spaces spcs = new Spaces(this, fntSelected);

			clrsReorder = new ColorsReordering(this, mover,
				new RectangleF(ptLT.X + 10, ptLT.Y + 10, groupBack.Width - 2*spcs.FormSideSpace, 40),
				new RectRange(50, 300, 40, 200),
				barchartSrc.Colors);

			 // - Высота clrsReorder, т. е. высота верхнего блока.
			RectangleF rect = clrsReorder.RectAround;
			// Filler bar lies one vertical gap below the color strip, with the same left edge and
			// width and a height of 10.
			RectangleF rect1 = new RectangleF(rect.Left, rect.Bottom + spcs.Ver_betweenFrames, rect.Width, 10);
			filler = new TwoEndFiller_Adh(this, mover, rect1,
				new RectRange(40, 400, rect1.Height, rect1.Height),
				barchartSrc.FillingFrom, barchartSrc.FillingTo);

			groupColors = new Group_ArbitraryElements(this, mover, ptLT,
				new GroupParameters(this, fntTitleDefault), "Colors and filling",
				ElemsArea_groupColors, DrawElems_groupColors, SynchroMove_groupColors, IntoMover_groupColors
				);
		}

		private void DefaultView_groupFrame(PointF ptLT)
		{
			// Places the checkbox first; the style selector sits right of it and the color button
			// under the checkbox, left of the selector.
			Spaces spcs = new Spaces(this, fntSelected);

			checkboxShow_Frame = new CheckBox_GR(this, mover,
				new PointF(50, 120), "Show",
				fntSelected
				);

			// Selector height is checkbox height + VerMin + nBtnSize, so the button placed at the
			// selector's bottom (top = bottom - nBtnSize) starts exactly VerMin below the
			// checkbox. The selector has five strips of vertical lines, and the chart's frame dash
			// style picks the selected one.
			selectorStyle_Frame= new LineStyleSelector(this, mover,
				new RectangleF(
					checkboxShow_Frame.Right + spcs.Hor_betweenFrames, checkboxShow_Frame.Top,
					100, checkboxShow_Frame.Height + spcs.VerMin + nBtnSize),
				new RectRange(50, 240, 40, 240),
				LineDir.Ver, 5, (int)barchartSrc.FrameStyle
				);

			btnClr_Frame = new Button_Drawing(this, mover,
				new RectangleF(
					selectorStyle_Frame.Left - (nBtnSize + spcs.Hor_betweenFrames),
					selectorStyle_Frame.Bottom - nBtnSize,
					nBtnSize, nBtnSize ), Auxi_Drawing.ButtonTop_Rainbow
				);
			btnClr_Frame.Resizing = Resizing.None;

			 //..... Создание группы для элементов.
			groupFrame = new Group_ArbitraryElements(this, mover, ptLT,
				new GroupParameters(this, fntTitleDefault), "Frame",
				ElemsArea_groupFrame, DrawElems_groupFrame, SynchroMove_groupFrame, IntoMover_groupFrame
				);

			checkboxShow_Frame.Checked = barchartSrc.ShowFrame;
			btnClr_Frame.Enabled = selectorStyle_Frame.Enabled = checkboxShow_Frame.Checked;
		}

		private void DefaultView_groupGridFromTexts(PointF ptLT)
		{
			// Same layout as the frame group, but the selector's height is fixed at 70.
			Spaces spcs = new Spaces(this, fntSelected);

			checkboxShow_GridFromTexts = new CheckBox_GR(this, mover,
				new PointF(50, 120), "Show",
				fntSelected
				);

			// Selector lines run across the text scale: a horizontal scale gives vertical sample
			// lines, any other direction horizontal ones.
			LineDir lineDir = (barchartSrc.TextScale.LineDirection == LineDir.Hor) ? LineDir.Ver : LineDir.Hor;
			selectorStyle_GridFromTexts = new LineStyleSelector(this, mover,
				new RectangleF(
					checkboxShow_GridFromTexts.Right + spcs.Hor_betweenFrames, checkboxShow_GridFromTexts.Top,
					100, 70), new RectRange(50, 240, 40, 240),
				lineDir, 5, (int)barchartSrc.GridFromText_Style
				);

			// The button goes below the checkbox or flush with the selector's bottom, whichever is
			// lower: with checkbox top 120, height 20, VerMin 6 and selector bottom 190, the
			// candidates are 146 and 160, so its top is 160.
			btnClr_GridFromTexts = new Button_Drawing(this, mover,
				new RectangleF(selectorStyle_GridFromTexts.Left - (nBtnSize + spcs.Hor_betweenFrames),
					Math.Max(checkboxShow_GridFromTexts.Bottom + spcs.VerMin, selectorStyle_GridFromTexts.Bottom - nBtnSize),
					nBtnSize, nBtnSize ), Auxi_Drawing.ButtonTop_Rainbow
				);
			btnClr_GridFromTexts.Resizing = Resizing.None;

			 //..... Создание группы для элементов.
			groupGridFromTexts = new Group_ArbitraryElements(this, mover, ptLT,
				new GroupParameters(this, fntTitleDefault), "Grid from texts",
				ElemsArea_groupGridFromTexts, DrawElems_groupGridFromTexts, SynchroMove_groupGridFromTexts, IntoMover_groupGridFromTexts
				);

			checkboxShow_GridFromTexts.Checked = barchartSrc.ShowGridFromText;
			btnClr_GridFromTexts.Enabled = selectorStyle_GridFromTexts.Enabled = checkboxShow_GridFromTexts.Checked;
		}

		private void DefaultView_groupGridFromNumbers(PointF ptLT)
		{
			// Mirror of the grid-from-texts group, built from the numbers scale and the numbers
			// grid style.
			Spaces spcs = new Spaces(this, fntSelected);

			checkboxShow_GridFromNumbers = new CheckBox_GR(this, mover,
				new PointF(50, 120), "Show",
				fntSelected
				);

			LineDir lineDir = (barchartSrc.NumbersScale.LineDirection == LineDir.Hor) ? LineDir.Ver : LineDir.Hor;
			selectorStyle_GridFromNumbers = new LineStyleSelector(this, mover,
				new RectangleF(
					checkboxShow_GridFromNumbers.Right + spcs.Hor_betweenFrames, checkboxShow_GridFromNumbers.Top,
					100, 70), new RectRange(50, 240, 40, 240),
				lineDir, 5, (int)barchartSrc.GridFromNumbers_Style
				);

			btnClr_GridFromNumbers = new Button_Drawing(this, mover,
				new RectangleF(selectorStyle_GridFromNumbers.Left - (nBtnSize + spcs.Hor_betweenFrames),
					Math.Max(checkboxShow_GridFromNumbers.Bottom + spcs.VerMin, selectorStyle_GridFromNumbers.Bottom - nBtnSize),
					nBtnSize, nBtnSize ), Auxi_Drawing.ButtonTop_Rainbow
				);
			btnClr_GridFromNumbers.Resizing = Resizing.None;

			 //..... Создание группы для элементов.
			groupGridFromNumbers = new Group_ArbitraryElements(this, mover, ptLT,
				new GroupParameters(this, fntTitleDefault), "Grid from numbers",
				ElemsArea_groupGridFromNumbers, DrawElems_groupGridFromNumbers, SynchroMove_groupGridFromNumbers, IntoMover_groupGridFromNumbers
				);

			checkboxShow_GridFromNumbers.Checked = barchartSrc.ShowGridFromNumbers;
			btnClr_GridFromNumbers.Enabled = selectorStyle_GridFromNumbers.Enabled = checkboxShow_GridFromNumbers.Checked;
		}

		//%%.%%. ElemsArea...() - вернуть общую область элементов, передаваемых в группу,
		//  в качестве параметра в ее создании.

		private RectangleF ElemsArea_groupBack()
		{
			// Union of the three elements' outer rectangles, handed to the group as the common
			// area of its elements.
			RectangleF rc = RectangleF.Union(btnClr_Back.RectAround, trackbar.RectAround);
			return RectangleF.Union(rc, checkboxAsAround_Back.RectAround);
		}

		private RectangleF ElemsArea_groupColors()
		{
			// Only the color strip and the filler belong to this group.
			return RectangleF.Union(clrsReorder.RectAround, filler.RectAround);
		}

		private RectangleF ElemsArea_groupFrame()
		{
			RectangleF rc = RectangleF.Union(checkboxShow_Frame.RectAround, btnClr_Frame.RectAround);
			return RectangleF.Union(rc, selectorStyle_Frame.RectAround);
		}

		private RectangleF ElemsArea_groupGridFromTexts()
		{
			RectangleF rc = RectangleF.Union(checkboxShow_GridFromTexts.RectAround, btnClr_GridFromTexts.RectAround);
			return RectangleF.Union(rc, selectorStyle_GridFromTexts.RectAround);
		}

		private RectangleF ElemsArea_groupGridFromNumbers()
		{
			RectangleF rc = RectangleF.Union(checkboxShow_GridFromNumbers.RectAround, btnClr_GridFromNumbers.RectAround);
			return RectangleF.Union(rc, selectorStyle_GridFromNumbers.RectAround);
		}

		//%%.%%. SynchroMove...() - Синхронизация перемещения для элементов группы.
		//  В этих ф-ях вызываются посылки Move(dx, dy) элементам.

		private void SynchroMove_groupBack(int dx, int dy)
		{
			// Moves every element of the group by the same offset; an element left out here would
			// stay behind when the group is dragged.
			btnClr_Back.Move(dx, dy);
			checkboxAsAround_Back.Move(dx, dy);
			trackbar.Move(dx, dy);
		}

		private void SynchroMove_groupColors(int dx, int dy)
		{
			clrsReorder.Move(dx, dy);
			filler.Move(dx, dy);
		}

		private void SynchroMove_groupFrame(int dx, int dy)
		{
			checkboxShow_Frame.Move(dx, dy);
			btnClr_Frame.Move(dx, dy);
			selectorStyle_Frame.Move(dx, dy);
		}

		private void SynchroMove_groupGridFromTexts(int dx, int dy)
		{
			checkboxShow_GridFromTexts.Move(dx, dy);
			btnClr_GridFromTexts.Move(dx, dy);
			selectorStyle_GridFromTexts.Move(dx, dy);
		}

		private void SynchroMove_groupGridFromNumbers(int dx, int dy)
		{
			checkboxShow_GridFromNumbers.Move(dx, dy);
			btnClr_GridFromNumbers.Move(dx, dy);
			selectorStyle_GridFromNumbers.Move(dx, dy);
		}

		//%%.%%.%%  Отрисовка элементов групп.

		private void DrawElems_groupBack(Graphics grfx)
		{
			// Called by the group to draw its elements.
			trackbar.Draw(grfx);
			checkboxAsAround_Back.Draw(grfx);
			btnClr_Back.Draw(grfx);
		}

		private void DrawElems_groupColors(Graphics grfx)
		{
			clrsReorder.Draw(grfx);
			filler.Draw(grfx);
		}

		private void DrawElems_groupFrame(Graphics grfx)
		{
			// Selector is drawn before the checkbox and button, so where they overlap those two
			// appear on top.
			selectorStyle_Frame.Draw(grfx);
			checkboxShow_Frame.Draw(grfx);
			btnClr_Frame.Draw(grfx);
		}

		private void DrawElems_groupGridFromTexts(Graphics grfx)
		{
			selectorStyle_GridFromTexts.Draw(grfx);
			checkboxShow_GridFromTexts.Draw(grfx);
			btnClr_GridFromTexts.Draw(grfx);
		}

		private void DrawElems_groupGridFromNumbers(Graphics grfx)
		{
			selectorStyle_GridFromNumbers.Draw(grfx);
			checkboxShow_GridFromNumbers.Draw(grfx);
			btnClr_GridFromNumbers.Draw(grfx);
		}

		//%%. IntoMover_group...() - Последоват. расписывание групп (затем их элементов)
		//  с позиции в Mover, переданной в параметрах.

		//%%..%%  Эти ф-ии (Group_...()) пишутся для каждой группы. В каждой ф-ии - 
		//  списки всех групповых элементов.

		private void IntoMover_groupBack(Mover mv, int iPos)
		{
			// Registers the group and then each of its elements at the same position iPos; these
			// lists cover the same elements as the group's other callbacks.
			mv.Insert(iPos, groupBack);
			trackbar.IntoMover(mv, iPos);
			checkboxAsAround_Back.IntoMover(mv, iPos);
			btnClr_Back.IntoMover(mv, iPos);
		}

		private void IntoMover_groupColors(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupColors);
			// The color strip is inserted directly, the filler through its own IntoMover.
			mv.Insert(iPos, clrsReorder);
			filler.IntoMover(mv, iPos);
		}

		private void IntoMover_groupFrame(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupFrame);
			selectorStyle_Frame.IntoMover(mv, iPos);
			checkboxShow_Frame.IntoMover(mv, iPos);
			btnClr_Frame.IntoMover(mv, iPos);
		}

		private void IntoMover_groupGridFromTexts(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupGridFromTexts);
			selectorStyle_GridFromTexts.IntoMover(mv, iPos);
			checkboxShow_GridFromTexts.IntoMover(mv, iPos);
			btnClr_GridFromTexts.IntoMover(mv, iPos);
		}

		private void IntoMover_groupGridFromNumbers(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupGridFromNumbers);
			selectorStyle_GridFromNumbers.IntoMover(mv, iPos);
			checkboxShow_GridFromNumbers.IntoMover(mv, iPos);
			btnClr_GridFromNumbers.IntoMover(mv, iPos);
		}

		//%%. RenewMover() - Очистка и заполнение заново Mover для элементов формы.
		private void RenewMover()
		{
			// Mover is emptied and refilled from the current fields, so objects recreated by a
			// default view or a restore replace the old ones; every object goes in at position 0,
			// in the order info, logo, then the five groups.
			mover.Clear();

			info.IntoMover(mover, 0);
			btnLogo.IntoMover(mover, 0);
			groupBack.IntoMover(mover, 0);
			groupColors.IntoMover(mover, 0);
			groupFrame.IntoMover(mover, 0);
			groupGridFromTexts.IntoMover(mover, 0);
			groupGridFromNumbers.IntoMover(mover, 0);

			// During InitParams no repaint is requested.
			if (bAfterInit) Invalidate();
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			// Paints info and logo first and the groups over them.
			Graphics grfx = e.Graphics;
			info.Draw(grfx);
			btnLogo.Draw(grfx);
			groupBack.Draw(grfx);
			groupColors.Draw(grfx);
			groupFrame.Draw(grfx);
			groupGridFromTexts.Draw(grfx);
			groupGridFromNumbers.Draw(grfx);
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Kept for the click test at release, where a move of more than 3 pixels counts as a
			// drag.
			ptMouse_Down = e.Location;

			// Press is passed to the caught object, chosen by its type; groups, buttons,
			// checkboxes, selectors and comments are also remembered in the xPressed fields for
			// the release and menu handlers.
			if (mover.Catch(e.Location, e.Button))
			{
				GraphicalObject goSource = mover.CaughtSource;
				int iNode = mover.CaughtNode;

				if (goSource is Group_ArbitraryElements)
				{
					groupPressed = goSource as Group_ArbitraryElements;
					groupPressed.Press(e.Location, e.Button, iNode);
				}
				else if (goSource is Button_GR)
				{
					btnPressed = goSource as Button_GR;
					btnPressed.Press(e.Location, e.Button, iNode);
					Invalidate();
				}
				else if (goSource is Trackbar_GR)
				{
					trackbar.Press(e.Location, e.Button, iNode);
				}
				else if (goSource is CheckBox_GR)
				{
					checkboxPressed = goSource as CheckBox_GR;
					checkboxPressed.Press(e.Location, e.Button, iNode);
				}
				else if (goSource is LineStyleSelector)
				{
					selectorPressed = goSource as LineStyleSelector;
					selectorPressed.Press(e.Location, e.Button, iNode);
				}
				else if (goSource is Comment_ToRectangle)
				{
					cmntPressed = goSource as Comment_ToRectangle;
					cmntPressed.Press(e.Location, e.Button, iNode);
				}
				else if (goSource is ColorsReordering)
				{
					clrsReorder.Press(e.Location, e.Button, iNode);
				}
				else if (goSource is TwoEndFiller_Adh)
				{
					filler.Press(e.Location, e.Button, iNode);
				}
				else if (goSource is Info_Resizable)
				{
					info.Press(e.Location, e.Button, iNode);
				}
			}

			// Cleared on each press so that setting a menu at release always changes the property
			// and fires ContextMenuStripChanged, even when the same menu was used last time.
			ContextMenuStrip = null;
		}
		
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			ptMouse_Up = e.Location;
			// Distance between press and release; up to 3 pixels counts as a click, more as a
			// drag.
			double d = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

			int iSrc, iNode;
			// Release returns false when nothing was caught; then only a right click on empty
			// space opens a menu.
			if (mover.Release(out iSrc, out iNode))
			{
				GraphicalObject goSource = mover.ReleasedSource;
				long srcID = goSource.ID;

				if (e.Button == MouseButtons.Left)
				{
					if (goSource is ColorsReordering)
					{
						// A color sample dropped in a new place reorders the strip; only when
						// Release reports a change are the new colors written to the chart.
						if (clrsReorder.Release(iNode))
						{
							barchartSrc.Colors = clrsReorder.Colors;
							UpdateSourceForm();
						}
						Invalidate();
						return;
					}
					else if (goSource is Button_GR && btnPressed.Enabled)
					{
						// Acts only when the body was clicked without dragging, the button being
						// found by ID; Pressed is cleared and the mover rebuilt in this branch
						// also after a drag.
						if (iNode == Button_GR.Node_Body && d <= 3)
						{
							if (srcID == btnClr_Back.ID) ChangeColor_Back();
							else if (srcID == btnClr_Frame.ID) ChangeColor_Frame();
							else if (srcID == btnClr_GridFromTexts.ID) ChangeColor_GridFromTexts();
							else if (srcID == btnClr_GridFromNumbers.ID) ChangeColor_GridFromNumbers();
							else if (srcID == btnLogo.ID) ShowAboutLibrary();
						}
						btnPressed.Pressed = false;
						RenewMover();
						return;
					}
					else if (goSource is LineStyleSelector && selectorPressed.Enabled && d <= 3 
						&& iNode == LineStyleSelector.Node_Body)
					{
						// The strip under the press point becomes the style index, clamped to 0..4
						// for the five strips, which map to DashStyle Solid, Dash, Dot, DashDot
						// and DashDotDot; a press in the third strip gives 2, Dot.
						int i = Auxi_Geometry.StripOfPointInRectangle(Rectangle.Round(selectorPressed.RectAround),
							selectorPressed.StripsNumber, selectorPressed.LineDirection, ptMouse_Down);
						i = Math.Min(Math.Max(0, i), 4);
						if (srcID == selectorStyle_Frame.ID) barchartSrc.FrameStyle = (System.Drawing.Drawing2D.DashStyle)i;
						else if (srcID == selectorStyle_GridFromTexts.ID) barchartSrc.GridFromText_Style = (System.Drawing.Drawing2D.DashStyle)i;
						else if (srcID == selectorStyle_GridFromNumbers.ID) barchartSrc.GridFromNumbers_Style = (System.Drawing.Drawing2D.DashStyle)i;

						// Chart is updated before the selector shows the new strip.
						UpdateSourceForm();

						selectorPressed.SelectedStrip = i;

						Invalidate();
						return;
					}
					else if (goSource is CheckBox_GR && checkboxPressed.Enabled && d <= 3)
					{
						// The checkbox is flipped here, and the dependent controls and chart
						// property follow its new state.
						checkboxPressed.Checked = !checkboxPressed.Checked;

						if (srcID == checkboxAsAround_Back.ID)
						{
							btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;
							barchartSrc.BackAsAround = checkboxAsAround_Back.Checked;
							// Checking 'As around' copies the surrounding color into the
							// background and moves the trackbar to its transparency; unchecking
							// only re-enables the controls and sets BackAsAround, raising no
							// Changed event.
							if (checkboxAsAround_Back.Checked)
							{
								barchartSrc.BackColor = barchartSrc.ColorAround;
								double d1 = Auxi_Colours.Transparency(barchartSrc.BackColor);
								trackbar.Coefficient = d1;
								UpdateSourceForm();
							}
						}
						else if (srcID == checkboxShow_Frame.ID)
						{
							btnClr_Frame.Enabled = selectorStyle_Frame.Enabled = checkboxShow_Frame.Checked;
							barchartSrc.ShowFrame = checkboxShow_Frame.Checked;
							UpdateSourceForm();
						}
						else if (srcID == checkboxShow_GridFromTexts.ID)
						{
							btnClr_GridFromTexts.Enabled = selectorStyle_GridFromTexts.Enabled = checkboxShow_GridFromTexts.Checked;
							barchartSrc.ShowGridFromText = checkboxShow_GridFromTexts.Checked;
							UpdateSourceForm();
						}
						else if (srcID == checkboxShow_GridFromNumbers.ID)
						{
							btnClr_GridFromNumbers.Enabled = selectorStyle_GridFromNumbers.Enabled = checkboxShow_GridFromNumbers.Checked;
							barchartSrc.ShowGridFromNumbers = checkboxShow_GridFromNumbers.Checked;
							UpdateSourceForm();
						}

						Invalidate();
						return;
					}
				}
				else if (e.Button == MouseButtons.Right && d <= 3)
				{
					if (goSource is Group_ArbitraryElements)
					{
						ContextMenuStrip = menuOnGroup;
						return;
					}
					else if (goSource is ColorsReordering)
					{
						// Nodes below BrushesNumber are color samples and open the sample menu
						// with the index saved in iColorPressed; the last node opens the insert
						// menu; other nodes open nothing.
						if (iNode < clrsReorder.BrushesNumber)
						{
							iColorPressed = iNode;
							ContextMenuStrip = menuOnColorSample;
							return;
						}
						else if (iNode == clrsReorder.NodesCount-1)
						{
							ContextMenuStrip = menuBetweenColors;
							return;
						}
					}
					else if (goSource is CheckBox_GR)
					{
						ContextMenuStrip = menuOnCheckBox;
						return;
					}
					else if (goSource is Comment_ToRectangle)
					{
						ContextMenuStrip = menuOnComment;
						return;
					}
					else if (goSource is Info_Resizable)
					{
						ContextMenuStrip = menuOnInfo;
						return;
					}
				}
			}
			else if (e.Button == MouseButtons.Right && d <= 3)
			{
				// Right click on empty space, away from every object.
				ContextMenuStrip = menuOnEmpty;
				return;
			}
		}

		private void UpdateSourceForm()
		{
			// Changed is raised with this form as sender; nothing happens without subscribers.
			if (Changed != null) Changed(this, new EventArgs());
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			// Move reports true while an object is being dragged; each drag step repaints.
			if (mover.Move(e.Location))
			{
				GraphicalObject goSource = mover.CaughtSource;
				int iNode = mover.CaughtNode;

				if (goSource is Trackbar_GR && iNode == Trackbar_GR.Node_Slider)
				{
					// The chart's background gets a color built from its current color and the
					// slider's coefficient.
					Color c = Auxi_Colours.TransparentColor(barchartSrc.BackColor, trackbar.Coefficient);
					barchartSrc.BackColor = c;
					UpdateSourceForm();
				}
				else if (goSource is TwoEndFiller_Adh)
				{
					// Each end of the filler updates only its own end of the chart's filling
					// range.
					if (iNode == TwoEndFiller_Adh.Node_minFilling)
					{
						barchartSrc.FillingFrom = filler.FillingFrom;
						UpdateSourceForm();
					}
					else if (iNode == TwoEndFiller_Adh.Node_maxFilling)
					{
						barchartSrc.FillingTo = filler.FillingTo;
						UpdateSourceForm();
					}
				}

				Invalidate();
			}
		}
		
		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			// Fires whenever the form's ContextMenuStrip changes; the null set at mouse down is
			// ignored, and tuning forms are closed before the menu appears at the press point.
			if (ContextMenuStrip != null)
			{
				CloseTuningForms();
				ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
			}
		}

		//%%. Кнопки 'Apply' в настр. формах закр. поля вноса данных; перед задействов.
		//  команд по Update() объекта закрывают эти формы.

		 //~~.
		void CloseTuningForms()
		{
			// Asks each object that can open a tuning form to close it; called before a context
			// menu is shown and when the form closes.
			info.CloseTuningForm();
			checkboxAsAround_Back.CloseTuningForm();
			checkboxShow_Frame.CloseTuningForm();
			checkboxShow_GridFromNumbers.CloseTuningForm();
			checkboxShow_GridFromTexts.CloseTuningForm();
			groupBack.CloseTuningForm();
			groupColors.CloseTuningForm();
			groupFrame.CloseTuningForm();
			groupGridFromNumbers.CloseTuningForm();
			groupGridFromTexts.CloseTuningForm();
		}

		private void ParamsChanged(object sender, EventArgs ea)
		{
			// Called back by the Modify dialogs: groups are updated and the form repainted so
			// changed sizes or fonts show up.
			UpdateAllGroups();
			Invalidate();
		}

		private void UpdateAllGroups()
		{
			// Each of the five groups is updated, e.g. after fonts change.
			groupBack.Update();
			groupColors.Update();
			groupFrame.Update();
			groupGridFromTexts.Update();
			groupGridFromNumbers.Update();
		}

		private void ShowAboutLibrary()
		{
			// About window is given the screen point of the logo's middle and shown modally.
			Form_AboutLibrary frmAbtLbr = new Form_AboutLibrary(
			   PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))) );
			frmAbtLbr.ShowDialog();
		}
		
		private void ChangeColor_Back()
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = barchartSrc.BackColor;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Color c = dlg.Color;
				// The chosen color receives the current trackbar transparency, so picking a color
				// keeps that transparency.
				Color c1 = Auxi_Colours.TransparentColor(c, trackbar.Coefficient);
				barchartSrc.BackColor = c1;
				UpdateSourceForm();
			}
		}

		private void ChangeColor_Frame()
		{
			ColorDialog dlg = new ColorDialog();
			// Dialog starts with the current frame color; Cancel leaves the chart unchanged.
			dlg.Color = barchartSrc.FrameColor;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				barchartSrc.FrameColor = dlg.Color;
				UpdateSourceForm();
			}
		}

		private void ChangeColor_GridFromTexts()
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = barchartSrc.GridFromText_Color;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				barchartSrc.GridFromText_Color = dlg.Color;
				UpdateSourceForm();
			}
		}

		private void ChangeColor_GridFromNumbers()
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = barchartSrc.GridFromNumbers_Color;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				barchartSrc.GridFromNumbers_Color = dlg.Color;
				UpdateSourceForm();
			}
		}

		//%%.+. Обработчики выбора выборов пунктов меню.
		//%%.%%. Menu on Group...

		private void Click_miModify_Group(object sender, EventArgs e)
		{
			// Modify dialog for the last pressed group opens at the release point; ParamsChanged
			// refreshes the form when it reports a change.
			groupPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
		}
		
		private void Click_miDefaultView_Group(object sender, EventArgs e)
		{
			// Rebuilds only the pressed group at its present location, found by ID; a group
			// matching none of the four IDs is taken as the colors group.
			long serID = groupPressed.ID;
			PointF ptLT = groupPressed.Location;
			if (serID == groupBack.ID) DefaultView_groupBack(ptLT);
			else if (serID == groupFrame.ID) DefaultView_groupFrame(ptLT);
			else if (serID == groupGridFromTexts.ID) DefaultView_groupGridFromTexts(ptLT);
			else if (serID == groupGridFromNumbers.ID) DefaultView_groupGridFromNumbers(ptLT);
			else DefaultView_groupColors(ptLT);

			// The rebuilt group and its elements are new objects, so the mover is refilled.
			RenewMover();
		}

		//%%.%%. Menu oColorSample. Меню на образце цвета (в блоке выставления цветов).

		private void Opening_menuOnColorSample(object sender, System.ComponentModel.CancelEventArgs e)
		{
			 // Группа цветов должна содержать минимум 1 элемент.
			menuOnColorSample.Items["miDeleteColor"].Enabled = barchartSrc.Bars.GetLength(0) < barchartSrc.Colors.Count;		
		}

		private void Click_miChangeColor(object sender, EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			// iColorPressed was saved by the right click on a sample, so it indexes an existing
			// color.
			dlg.Color = barchartSrc.Colors[iColorPressed];
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Chart and color strip are changed together, keeping both lists equal.
				barchartSrc.ChangeColor(iColorPressed, dlg.Color);
				clrsReorder.ChangeColor(iColorPressed, dlg.Color);
				UpdateSourceForm();
				RenewMover();
			}
		}

		private void Click_miDeleteColor(object sender, EventArgs e)
		{
			// After deleting from the chart, the strip is reloaded from the chart's colors.
			barchartSrc.DeleteColor(iColorPressed);
			clrsReorder.Colors = barchartSrc.Colors;
			UpdateSourceForm();
			RenewMover();
		}

		//%%.%%. Menu betweenColors. Вставка цвета.

		private void Click_miInsertColor(object sender, EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Insertion place follows the X of the press that opened the menu; the chart then
				// takes the strip's colors.
				int n = clrsReorder.OrderByCoordinate(ptMouse_Down.X);
				clrsReorder.InsertColor(n, dlg.Color);
				barchartSrc.Colors = clrsReorder.Colors;
				UpdateSourceForm();
				RenewMover();
			}
		}

		//%%.%%. Menu onCheckBox...

		private void Click_miModify_CheckBox(object sender, EventArgs e)
		{
			// Modify dialog for the last pressed checkbox, opened at the release point.
			checkboxPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
		}

		//%%.%%. menu on comment.

		private void Click_miFont_Cmnt(object sender, EventArgs e)
		{
			FontDialog dlg = new FontDialog();
			// groupBack, which holds the trackbar and its comments, is updated after the font
			// change so the group fits the resized text.
			dlg.Font = cmntPressed.Font;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				cmntPressed.Font = dlg.Font;
				groupBack.Update();
				Invalidate();
			}
		}
		
		private void Click_miColor_Cmnt(object sender, EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			// Only the color changes, so no group update is needed.
			dlg.Color = cmntPressed.Color;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				cmntPressed.Color = dlg.Color;
				Invalidate();
			}
		}

		//%%.%%. Всплывающие меню, вызываемые в полях mover.

		private void Click_miModify_Info(object sender, EventArgs e)
		{
			// Modify dialog for the help text, opened at the release point.
			info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
		}

		//%%.%%. Menu onEmpty. Кнопки меню, вызываемого в незанятом месте формы.

		private void Click_miFont(object sender, EventArgs e)
		{
			// New font goes to the help text, trackbar comments, checkboxes and all group titles;
			// the titles get the plain selected font, not the italic variant recalculated here.
			// Groups are updated for the new sizes and the mover is refilled.
			FontDialog dlg = new FontDialog();
			dlg.Font = fntSelected;	
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				fntSelected = dlg.Font;
				FontTitleDefault();

				info.Font = fntSelected;
				trackbar.CommentsFont = fntSelected;
				checkboxAsAround_Back.Font = fntSelected;
				groupBack.GroupParameters.TitleFont = fntSelected;

				checkboxShow_Frame.Font = fntSelected;
				checkboxShow_GridFromTexts.Font = fntSelected;
				checkboxShow_GridFromNumbers.Font = fntSelected;

				groupBack.GroupParameters.TitleFont = fntSelected;
				groupColors.GroupParameters.TitleFont = fntSelected;
				groupFrame.GroupParameters.TitleFont = fntSelected;
				groupGridFromTexts.GroupParameters.TitleFont = fntSelected;
				groupGridFromNumbers.GroupParameters.TitleFont = fntSelected;

				UpdateAllGroups();
				RenewMover();
			}
		}

		/// <summary>
		/// Full reset: all objects are rebuilt, filled from the chart and registered again.
		/// </summary>
		private void Click_miDefaultView_form(object sender, EventArgs e)
		{
			DefaultView();
			UpdateFormView();
			RenewMover();
		}

		//%%. Ф-ии сохранения и восстановления формы из реестра.

		private void SaveIntoRegistry()
		{
			// Key path is the executable-defined path plus this form's suffix, under the current
			// user.
			string strWay = Auxi_DLL_Internal.PathDefinedByExecutable();
			strWay += strAddRegKey;
			RegistryKey rk = null;
			try
			{
				// CreateSubKey opens the key or creates it if absent.
				rk = Registry.CurrentUser.CreateSubKey(strWay);
				if (rk != null)
				{
					// Main value holds six strings in fixed order: version, client width, client
					// height, font name, size in points and style as an integer;
					// RestoreFromRegistry reads them by these positions.
					rk.SetValue(nameMain, new string[]
						{
							(m_version).ToString(),
							ClientSize.Width.ToString(),
							ClientSize.Height.ToString(),
							fntSelected.Name,
							fntSelected.SizeInPoints.ToString(),
							((int)fntSelected.Style).ToString()
						}, RegistryValueKind.MultiString );
					// Each object writes under its own name; these names match the ones
					// RestoreFromRegistry reads.
					info.IntoRegistry(rk, "Info");
					groupBack.IntoRegistry(rk, "groupBack");
					btnClr_Back.IntoRegistry(rk, "btnClr_Back");
					trackbar.IntoRegistry(rk, "trackbar");
					checkboxAsAround_Back.IntoRegistry(rk, "checkboxAsAround_Back");
					groupColors.IntoRegistry(rk, "groupColors");
					clrsReorder.IntoRegistry(rk, "_CR");
					filler.IntoRegistry(rk, "_FL");
					groupFrame.IntoRegistry(rk, "groupFrame");
					checkboxShow_Frame.IntoRegistry(rk, "checkboxShow_Frame");
					btnClr_Frame.IntoRegistry(rk, "btnClr_Frame");
					selectorStyle_Frame.IntoRegistry(rk, "selectorStyle_Frame");
					groupGridFromTexts.IntoRegistry(rk, "groupGridFromTexts");
					checkboxShow_GridFromTexts.IntoRegistry(rk, "checkboxShow_GridFromTexts");
					btnClr_GridFromTexts.IntoRegistry(rk, "btnClr_GridFromTexts");
					selectorStyle_GridFromTexts.IntoRegistry(rk, "selectorStyle_GridFromTexts");
					groupGridFromNumbers.IntoRegistry(rk, "groupGridFromNumbers");
					checkboxShow_GridFromNumbers.IntoRegistry(rk, "checkboxShow_GridFromNumbers");
					btnClr_GridFromNumbers.IntoRegistry(rk, "btnClr_GridFromNumbers");
					selectorStyle_GridFromNumbers.IntoRegistry(rk, "selectorStyle_GridFromNumbers");
				}
			}
			catch { } // - Ошибка ввода в реестр (нет прав на ввод?) - ничего не делать.
			finally
			{
				if (rk != null) rk.Close();
			}
		}

		private void RestoreFromRegistry()
		{
			string strWay = Auxi_DLL_Internal.PathDefinedByExecutable();
			strWay += strAddRegKey;
			RegistryKey rk = null;
			try
			{
				// OpenSubKey returns null when the key is missing, which leaves bRestored false.
				rk = Registry.CurrentUser.OpenSubKey(strWay);
				if (rk != null)
				{
					string[] strsMain = (string[])rk.GetValue(nameMain);
					// Accepted only with exactly six items and version 801; a non-numeric version
					// throws and ends in the catch.
					if (strsMain != null && strsMain.Length == 6 && Convert.ToInt32(strsMain[0]) == 801)
					{
						// Items 1 and 2 give the client size, items 3 to 5 the font; a font that
						// can't be built leaves the current one.
						ClientSize = Auxi_Convert.ToSize(strsMain, 1);
						fntSelected = Auxi_Convert.ToFont(strsMain, 3) ?? fntSelected;
						// Objects are read group by group, elements first and then the group with
						// its callbacks; each step runs only when everything before it was read.
						info = Info_Resizable.FromRegistry(this, mover, rk, "Info");
						if (fntSelected != null && info != null)
						{
							FontTitleDefault();

							btnClr_Back = Button_Drawing.FromRegistry(this, mover, rk, "btnClr_Back", Auxi_Drawing.ButtonTop_Rainbow);
							trackbar = Trackbar_GR.FromRegistry(this, mover, rk, "trackbar");
							checkboxAsAround_Back = CheckBox_GR.FromRegistry(this, mover, rk, "checkboxAsAround_Back");
							if (btnClr_Back != null && trackbar != null && checkboxAsAround_Back != null)
							{
								// The group is read after its elements because its callbacks refer
								// to them.
								groupBack = Group_ArbitraryElements.FromRegistry(this, mover, rk, "groupBack",
									ElemsArea_groupBack, DrawElems_groupBack, SynchroMove_groupBack, IntoMover_groupBack);
								if (groupBack != null)
								{
										clrsReorder = ColorsReordering.FromRegistry(this, mover, rk, "_CR");
										filler = TwoEndFiller_Adh.FromRegistry(this, mover, rk, "_FL");
										if (clrsReorder != null && filler != null)
										{
											groupColors = Group_ArbitraryElements.FromRegistry(this, mover, rk, "groupColors",
												ElemsArea_groupColors, DrawElems_groupColors, SynchroMove_groupColors, IntoMover_groupColors);
											if (groupColors != null)
											{
												checkboxShow_Frame = CheckBox_GR.FromRegistry(this, mover, rk, "checkboxShow_Frame");
												btnClr_Frame = Button_Drawing.FromRegistry(this, mover, rk, "btnClr_Frame", Auxi_Drawing.ButtonTop_Rainbow);
												selectorStyle_Frame = LineStyleSelector.FromRegistry(this, mover, rk, "selectorStyle_Frame");
												if (checkboxShow_Frame != null && btnClr_Frame != null && selectorStyle_Frame != null)
												{
													groupFrame = Group_ArbitraryElements.FromRegistry(this, mover, rk, "groupFrame",
														ElemsArea_groupFrame, DrawElems_groupFrame, SynchroMove_groupFrame, IntoMover_groupFrame);
													if (groupFrame != null)
													{
														checkboxShow_GridFromTexts = CheckBox_GR.FromRegistry(this, mover, rk, "checkboxShow_GridFromTexts");
														btnClr_GridFromTexts = Button_Drawing.FromRegistry(this, mover, rk, "btnClr_GridFromTexts", Auxi_Drawing.ButtonTop_Rainbow);
														selectorStyle_GridFromTexts = LineStyleSelector.FromRegistry(this, mover, rk, "selectorStyle_GridFromTexts");
														if (checkboxShow_GridFromTexts != null && btnClr_GridFromTexts != null && selectorStyle_GridFromTexts != null)
														{
															groupGridFromTexts = Group_ArbitraryElements.FromRegistry(this, mover, rk, "groupGridFromTexts",
																ElemsArea_groupGridFromTexts, DrawElems_groupGridFromTexts, SynchroMove_groupGridFromTexts, IntoMover_groupGridFromTexts);
															if (groupGridFromTexts != null)
															{
																checkboxShow_GridFromNumbers = CheckBox_GR.FromRegistry(this, mover, rk, "checkboxShow_GridFromNumbers");
																btnClr_GridFromNumbers = Button_Drawing.FromRegistry(this, mover, rk, "btnClr_GridFromNumbers", Auxi_Drawing.ButtonTop_Rainbow);
																selectorStyle_GridFromNumbers = LineStyleSelector.FromRegistry(this, mover, rk, "selectorStyle_GridFromNumbers");
																if (checkboxShow_GridFromNumbers != null && btnClr_GridFromNumbers != null && selectorStyle_GridFromNumbers != null)
																{
																	groupGridFromNumbers = Group_ArbitraryElements.FromRegistry(this, mover, rk, "groupGridFromNumbers",
																		ElemsArea_groupGridFromNumbers, DrawElems_groupGridFromNumbers, SynchroMove_groupGridFromNumbers, IntoMover_groupGridFromNumbers);
																	if (groupGridFromNumbers != null)
																	{
																		// Reached only when every object was read.
																		bRestored = true;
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
					} // - Неверная версия.
					rk.Close();
				}
			}
			catch { } // - Ошибка вывода из реестра - ничего не делать.
			finally
			{
				if (rk != null) rk.Close();
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns the context menus.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Creates seven context menus inside components and wires each item to its Click handler;
		/// the sample menu's Opening handler looks up its delete item by the Name 'miDeleteColor',
		/// so that name must stay. Form events for load, paint, mouse, resize, menu change and
		/// closing are attached here.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			menuOnGroup = new System.Windows.Forms.ContextMenuStrip(components);
			miModify_Group = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
			menuOnColorSample = new System.Windows.Forms.ContextMenuStrip(components);
			miChangeColor = new System.Windows.Forms.ToolStripMenuItem();
			miDeleteColor = new System.Windows.Forms.ToolStripMenuItem();
			menuBetweenColors = new System.Windows.Forms.ContextMenuStrip(components);
			miInsertColor = new System.Windows.Forms.ToolStripMenuItem();
			menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(components);
			miFont = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
			menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(components);
			miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
			menuOnInfo = new System.Windows.Forms.ContextMenuStrip(components);
			miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
			menuOnComment = new System.Windows.Forms.ContextMenuStrip(components);
			miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
			miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnGroup.SuspendLayout();
			this.menuOnColorSample.SuspendLayout();
			this.menuBetweenColors.SuspendLayout();
			this.menuOnEmpty.SuspendLayout();
			this.menuOnCheckBox.SuspendLayout();
			this.menuOnInfo.SuspendLayout();
			this.menuOnComment.SuspendLayout();
			this.SuspendLayout();
			 // 
			 // menuOnGroup
			 // 
			this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miModify_Group,
			this.toolStripSeparator3,
			this.miDefaultView_Group});
			this.menuOnGroup.Name = "menuOnGroup";
			this.menuOnGroup.ShowImageMargin = false;
			this.menuOnGroup.Size = new System.Drawing.Size(200, 54);
			 // 
			 // miModify_Group
			 // 
			this.miModify_Group.Name = "miModify_Group";
			this.miModify_Group.Size = new System.Drawing.Size(199, 22);
			this.miModify_Group.Text = "Modify group...";
			this.miModify_Group.Click += new System.EventHandler(this.Click_miModify_Group);
			 // 
			 // toolStripSeparator3
			 // 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
			 // 
			 // miDefaultView_Group
			 // 
			this.miDefaultView_Group.Name = "miDefaultView_Group";
			this.miDefaultView_Group.Size = new System.Drawing.Size(199, 22);
			this.miDefaultView_Group.Text = "Default view (group)";
			this.miDefaultView_Group.Click += new System.EventHandler(this.Click_miDefaultView_Group);
			 // 
			 // menuOnColorSample
			 // 
			this.menuOnColorSample.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miChangeColor,
			this.miDeleteColor});
			this.menuOnColorSample.Name = "menuOnLine";
			this.menuOnColorSample.ShowImageMargin = false;
			this.menuOnColorSample.Size = new System.Drawing.Size(166, 48);
			this.menuOnColorSample.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnColorSample);
			 // 
			 // miChangeColor
			 // 
			this.miChangeColor.Name = "miChangeColor";
			this.miChangeColor.Size = new System.Drawing.Size(165, 22);
			this.miChangeColor.Text = "Change color...";
			this.miChangeColor.Click += new System.EventHandler(this.Click_miChangeColor);
			 // 
			 // miDeleteColor
			 // 
			this.miDeleteColor.Name = "miDeleteColor";
			this.miDeleteColor.Size = new System.Drawing.Size(165, 22);
			this.miDeleteColor.Text = "Delete color";
			this.miDeleteColor.Click += new System.EventHandler(this.Click_miDeleteColor);
			 // 
			 // menuBetweenColors
			 // 
			this.menuBetweenColors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miInsertColor});
			this.menuBetweenColors.Name = "menuAmongLines";
			this.menuBetweenColors.ShowImageMargin = false;
			this.menuBetweenColors.Size = new System.Drawing.Size(156, 26);
			 // 
			 // miInsertColor
			 // 
			this.miInsertColor.Name = "miInsertColor";
			this.miInsertColor.Size = new System.Drawing.Size(155, 22);
			this.miInsertColor.Text = "Insert color...";
			this.miInsertColor.Click += new System.EventHandler(this.Click_miInsertColor);
			 // 
			 // menuOnEmpty
			 // 
			this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miFont,
			this.toolStripSeparator1,
			this.miDefaultView_Form});
			this.menuOnEmpty.Name = "menuOnEmpty";
			this.menuOnEmpty.ShowImageMargin = false;
			this.menuOnEmpty.Size = new System.Drawing.Size(194, 76);
			 // 
			 // miFont
			 // 
			this.miFont.Name = "miFont";
			this.miFont.Size = new System.Drawing.Size(193, 22);
			this.miFont.Text = "Font...";
			this.miFont.Click += new System.EventHandler(this.Click_miFont);
			 // 
			 // toolStripSeparator1
			 // 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(190, 6);
			 // 
			 // miDefaultView_Form
			 // 
			this.miDefaultView_Form.Name = "miDefaultView_Form";
			this.miDefaultView_Form.Size = new System.Drawing.Size(193, 22);
			this.miDefaultView_Form.Text = "Default view (form)";
			this.miDefaultView_Form.Click += new System.EventHandler(this.Click_miDefaultView_form);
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
			this.miModify_Info.Size = new System.Drawing.Size(124, 22);
			this.miModify_Info.Text = "Modify...";
			this.miModify_Info.Click += new System.EventHandler(this.Click_miModify_Info);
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
			 // Form_Tuning_BarChart
			 // 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(877, 566);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Tuning_BarChart";
			this.ShowIcon = false;
			this.Text = "Bar chart tuning";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.ClientSizeChanged += new System.EventHandler(OnClientSizeChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.menuOnGroup.ResumeLayout(false);
			this.menuOnColorSample.ResumeLayout(false);
			this.menuBetweenColors.ResumeLayout(false);
			this.menuOnEmpty.ResumeLayout(false);
			this.menuOnCheckBox.ResumeLayout(false);
			this.menuOnInfo.ResumeLayout(false);
			this.menuOnComment.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

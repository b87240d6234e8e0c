/*
 * Runs a tuning window for a Lens_DoubleConcave held in elemSrc. Four movable frame groups (Body,
 * Axis, Names, Marks) hold check boxes, colour and font buttons, and one-row cell strips whose
 * cells switch which point names and marks the lens shows. InitParams must be called before the
 * form loads, because layout, painting and every click read or write elemSrc. On load the layout
 * is rebuilt from the registry or, failing that, from DefaultView, and then each element is
 * registered with the shared Mover, which decides what a mouse press catches. Mouse-up handlers
 * change the lens and raise Changed, and closing saves the layout back to the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
	public class Form_Tuning_Lens_DoubleConcave : Form
	{
		/// <summary>
		/// Appended to Form_Main.strRegKey to build this form's registry subkey, and also used as
		/// the form's Name.
		/// </summary>
		private const string strAddRegKey = "Form_Tuning_Lens_DoubleConcave";
		/// <summary>
		/// Name of the multi-string registry value that holds the version, the client size and the
		/// font.
		/// </summary>
		private const string nameMain = "Main";
		
		/// <summary>
		/// Written as the first entry of the saved multi-string. RestoreFromRegistry accepts saved
		/// data only when that entry equals 817, the number held here, so the two must change
		/// together or saved layouts are ignored.
		/// </summary>
		int m_version = 817;

		Pen penAuxi = new Pen(Color.DarkGray);

		/// <summary>
		/// Letters drawn in the Names cells, where index i labels cell i. Cells 0 to 4 map to
		/// ShowName_A, B, D, E and M in DrawCells_groupNames and ChangeShownNames, so this order
		/// must match those. The length sets the strip's column count and is checked against a
		/// restored strip.
		/// </summary>
		string[] strNames = { "A", "B", "D", "E", "M" };
		/// <summary>
		/// Letters for the Marks strip, kept in the same order as the ShowMark flags in
		/// DrawCells_groupMarks and ChangeShownMarks.
		/// </summary>
		string[] strMarks = { "A", "B", "D", "E", "M" };

		string txtInfo = "Rectangle with letters is resizable \n"
					   + "by its right and bottom sides\n"
					   + "and by the bottom-right corner.\n"
					   + "Menu can be called anywhere except\n"
					   + "buttons and rectangles with letters.";

		/// <summary>
		/// Side in pixels of each square colour or font button.
		/// </summary>
		int nBtnSize = 30;

		/// <summary>
		/// Screen point passed to the constructor; OnLoad uses it only to place the form.
		/// </summary>
		Point ptMouseInit;
		/// <summary>
		/// Backing delegate of the Changed event, invoked by UpdateSourceForm.
		/// </summary>
		EventHandler ac;
		Lens_DoubleConcave elemSrc;

		Mover mover;
		/// <summary>
		/// The distance between these two points, at most 3 pixels, separates a click from a drag.
		/// ptMouse_Up also picks the clicked cell and positions sub-forms opened from the menus.
		/// </summary>
		Point ptMouse_Down, ptMouse_Up;

		Font fntSelected, fntTitleDefault;
		/// <summary>
		/// Side of each cell in both strips, set from fntSelected by FontRelatedCalculations.
		/// </summary>
		float m_sizeCell;

		/// <summary>
		/// Set by OnMouseDown to the caught object. Menu handlers act on groupPressed and
		/// chboxPressed, which still hold the object from the press that opened the menu.
		/// </summary>
		Button_GR btnPressed;
		CheckBox_GR chboxPressed;
		Group_ElasticFrame groupPressed;
		Rectangle_CellsInView rectcellsPressed;

		Group_ElasticFrame groupNames, groupMarks, groupBody, groupAxis;

		/// <summary>
		/// Unselected cells use the form's back colour and selected cells use light green.
		/// </summary>
		SolidBrush brushCell_Unselected, brushCell_Selected;
		Color clrLettersInCells;

		CheckBox_GR chboxNamesAll;
		Rectangle_CellsInView cellsNames;
		Button_Drawing btnClr_Names, btnFont;

		CheckBox_GR chboxMarksAll;
		Rectangle_CellsInView cellsMarks;
		Button_Drawing btnClr_Marks;

		Button_Drawing btnClr_Body;
		CheckBox_GR chboxSymmetric;

		Button_Drawing btnClr_Axis;
		CheckBox_GR chboxAxisLong;

		Info_Resizable info;

		/// <summary>
		/// bAfterInit keeps RenewMover from invalidating during OnLoad. bRestored becomes true only
		/// when every element was rebuilt from the registry.
		/// </summary>
		bool bAfterInit, bRestored;


		public Form_Tuning_Lens_DoubleConcave( Point ptMouseScreen )
		{
			// After InitializeComponent, Font is the form font. FontRelatedCalculations then sets
			// the title font and the cell size before any layout needs them.
			InitializeComponent();

			ptMouseInit = ptMouseScreen;

			// Every element built later receives this one Mover in its constructor.
			mover = new Mover( this );

			fntSelected = Font;
			FontRelatedCalculations();

			brushCell_Unselected = new SolidBrush( BackColor );
			brushCell_Selected = new SolidBrush( Color.LightGreen );
			clrLettersInCells = ForeColor;
		}


		/// <summary>
		/// Raised through UpdateSourceForm each time a control here changes the lens.
		/// </summary>
		public event EventHandler Changed
		{
			add    { ac += value; }
			remove { ac -= value; }
		}

		public void InitParams( Lens_DoubleConcave lens_src )
		{
			elemSrc = lens_src;
			// Links the lens back to this form; OnFormClosing clears the link again.
			elemSrc.TuningForm = this;
		}


		#region Processing events-----------------------------------------------

		void OnLoad( object sender, EventArgs e )
		{
			// A restore can stop part way and leave some fields rebuilt. DefaultView then creates
			// every group and the info area anew.
			RestoreFromRegistry();
			if( ! bRestored )
				DefaultView();

			// Sets the check boxes from the lens, because restored boxes come back with their
			// saved states.
			UpdateFormView();
			// Registers every element. bAfterInit is still false here, so no Invalidate is issued.
			RenewMover();

			bAfterInit = true;

			// Placement comes last, so the ClientSize set by the restore or by DefaultView is
			// already final.
			Location = Auxi_Common.FormPosition(
								this,
								ptMouseInit,
								SystemInformation.PrimaryMonitorSize.Width * 3/4,
								SystemInformation.PrimaryMonitorSize.Height * 3/4,
								0 );
		}

		void OnFormClosing( object sender, FormClosingEventArgs e )
		{
			// The lens link is cleared first. Element sub-forms are then closed, and the layout is
			// saved while all elements still exist.
			elemSrc.TuningForm = null;
			CloseTuningForms();
			SaveIntoRegistry();
		}


		/// <summary>
		/// The title font is 1.1 times fntSelected, bold italic. The cell side is the larger
		/// dimension of a measured "W" plus 6, but never below 30. A "W" of 14 by 20 gives max(30,
		/// 26) = 30, and one of 30 by 28 gives 36.
		/// </summary>
		void FontRelatedCalculations()
		{
			fntTitleDefault = new Font( fntSelected.FontFamily,
										fntSelected.SizeInPoints * 1.1f,
										FontStyle.Bold | FontStyle.Italic );

			SizeF szMeasure = Auxi_Geometry.String_Measure( this, "W", fntSelected );
			m_sizeCell = Math.Max( 30, Math.Max( szMeasure.Height, szMeasure.Width ) + 6 );
		}


		/// <summary>
		/// Copies the lens's four flags into the check boxes. The cell strips need no copying,
		/// because their draw methods read the lens on every paint.
		/// </summary>
		void UpdateFormView()
		{
			UpdateBySource_groupNames();
			UpdateBySource_groupMarks();
			UpdateBySource_groupBody();
			UpdateBySource_groupAxis();
		}

		/// <summary>
		/// Builds all four groups and the info area from scratch and sizes the form around them.
		/// The order matters. Body and Axis form the first column, and the second column's x
		/// depends on their right edges. Marks sits under Names, and the info area sits under the
		/// lower of Axis and Marks.
		/// </summary>
		void DefaultView()
		{
			if( fntSelected == null )
				fntSelected = Font;

			Spaces spc = new Spaces( this, fntSelected );

			float xFirstFrame = spc.FormSideSpace;

			// First groupBody, then groupAxis, then groupNames, groupMarks

			DefaultView_groupBody( new PointF( xFirstFrame, 20 ) );

			// The group is built at y 20 and then re-placed, so the frame top lies TitleProminence
			// below the top margin.
			groupBody.Location = new PointF(
											xFirstFrame,
											spc.FormTopSpace
												+ groupBody.TitleProminence
											);

			// Axis starts under Body, with TitleProminence added again for its own title.
			DefaultView_groupAxis(
							new PointF( xFirstFrame,
										groupBody.Bottom
											+ spc.Hor_betweenFrames
											+ groupBody.TitleProminence )
											 );

			// Main horizontal position of 2nd column's frames
			float xSecondColumn = Math.Max( groupBody.Right, groupAxis.Right )
									+ spc.Hor_betweenFrames;

			// Names is top-aligned with Body in the second column.
			DefaultView_groupNames( new PointF( xSecondColumn, groupBody.Top ) );

			// Marks goes under Names, with the same spacing used between Body and Axis.
			DefaultView_groupMarks(
								new PointF( xSecondColumn,
										 groupNames.Bottom
											+ spc.Hor_betweenFrames
											+ groupBody.TitleProminence ) );

			// Info
			info = new Info_Resizable( this,
										mover,
										new PointF( 20,
												Math.Max( groupAxis.Bottom,
														  groupMarks.Bottom )
													+ spc.Ver_betweenFrames ),
										txtInfo,
										fntSelected,
										Color.LightYellow );

			// Form
			ClientSize = Size.Round(new SizeF( Math.Max( groupNames.Right,
														 groupMarks.Right )
												+ spc.FormSideSpace,
												info.Bottom + spc.FormBtmSpace ) );
		}

		#endregion Processing events



		#region Processing groups-----------------------------------------------

		/// <summary>
		/// Creates the body colour button at ptLT and the Symmetric check box 20 pixels to its
		/// right, vertically centred on the button. It then creates the frame group, whose four
		/// delegates measure, draw, move and register exactly those two elements. The group's
		/// "Default view" menu item also calls this with the group's current location.
		/// </summary>
		private void DefaultView_groupBody( PointF ptLT )
		{
			// btnClr_Body
			btnClr_Body = new Button_Drawing( this,
												mover,
												new RectangleF(ptLT.X, ptLT.Y, nBtnSize, nBtnSize),
												Auxi_Drawing.ButtonTop_Rainbow );
			btnClr_Body.Resizing = 0;

			// chboxSymmetric
			chboxSymmetric = new CheckBox_GR( this,
												mover,
												new PointF(btnClr_Body.Right + 20,
														Auxi_Geometry.Middle(btnClr_Body.RectAround).Y
															- CheckBox_GR.SquareSide/2 ),
												"Symmetric",
												fntSelected );

			// groupBody
			groupBody = new Group_ElasticFrame( this,
												mover,
												ptLT,
												new GroupGeneralParams(this, fntTitleDefault),
												"Body",
												new Delegate_Bounds( ElemsArea_groupBody ),
												new Delegate_Draw( DrawElems_groupBody ),
												new Delegate_Move( SynchroMove_groupBody ),
												new Delegate_IntoMover( IntoMover_groupBody ) );

			// The check box state comes from the lens, not from a default.
			UpdateBySource_groupBody();
		}

		void UpdateBySource_groupBody()
		{
			chboxSymmetric.Checked = elemSrc.Symmetric;
		}

		/// <summary>
		/// Same layout as groupBody: the axis colour button, then the check box 20 pixels to its
		/// right, then the frame around both.
		/// </summary>
		private void DefaultView_groupAxis( PointF ptLT )
		{
			// btnClr
			btnClr_Axis = new Button_Drawing( this,
												mover,
												new RectangleF(ptLT.X, ptLT.Y, nBtnSize, nBtnSize),
												Auxi_Drawing.ButtonTop_Rainbow );
			btnClr_Axis.Resizing = 0;

			// chboxAxisLong
			chboxAxisLong = new CheckBox_GR( this,
											 mover,
											 new PointF( btnClr_Axis.Right + 20,
														 Auxi_Geometry.Middle(btnClr_Axis.RectAround).Y
															- CheckBox_GR.SquareSide/2 ),
											 "Between two centers", fntSelected );

			// groupAxis
			groupAxis = new Group_ElasticFrame( this,
												mover,
												ptLT,
												new GroupGeneralParams(this, fntTitleDefault),
												"Axis",
												new Delegate_Bounds( ElemsArea_groupAxis ),
												new Delegate_Draw( DrawElems_groupAxis ),
												new Delegate_Move( SynchroMove_groupAxis ),
												new Delegate_IntoMover( IntoMover_groupAxis ) );

			UpdateBySource_groupAxis();
		}

		void UpdateBySource_groupAxis()
		{
			chboxAxisLong.Checked = elemSrc.Show_AxisBetweenCenters;
		}

		/// <summary>
		/// Places the All check box 10 pixels in from ptLT and the cell strip under it. The colour
		/// and font buttons are stacked 20 pixels to the right of the strip. With m_sizeCell 30 and
		/// five names, the strip's rectangle is 5*30+2 = 152 by 1*30+2 = 32.
		/// </summary>
		private void DefaultView_groupNames( PointF ptLT )
		{
			Spaces spc = new Spaces( this, fntSelected );

			// chboxNamesAll
			chboxNamesAll = new CheckBox_GR( this,
											 mover,
											 new PointF( ptLT.X + 10, ptLT.Y + 10),
											 "All", fntSelected );

			// cellsNames
			int	rowsNames = 1,
				colsNames = strNames.Length;

			RectangleF rectSize = new RectangleF( chboxNamesAll.Left,
												  chboxNamesAll.Bottom + spc.VerMin,
												  colsNames * m_sizeCell + 2,
												  rowsNames * m_sizeCell + 2 );

			// strNames.Length is passed as the cell count. A restored strip is rejected when its
			// MinCellsInView differs from this length.
			cellsNames = new Rectangle_CellsInView( this,
													mover,
													rectSize,
													strNames.Length,
													m_sizeCell, m_sizeCell,
													new Delegate_Draw( DrawCells_groupNames ) );

			// btnClr_Names
			btnClr_Names = new Button_Drawing( this,
												mover,
												new RectangleF(rectSize.Right + 20,
															   chboxNamesAll.Top,
															   nBtnSize, nBtnSize),
												Auxi_Drawing.ButtonTop_Rainbow );
			btnClr_Names.Resizing = 0;

			// btnFont
			btnFont = new Button_Drawing( this,
										   mover,
										   new RectangleF( btnClr_Names.Left,
														   btnClr_Names.Bottom
																+ spc.VerMin,
														   nBtnSize, nBtnSize),
										   Auxi_Drawing.ButtonTop_Letters );
			btnFont.Resizing = 0;

			// groupNames
			groupNames = new Group_ElasticFrame( this,
												mover,
												ptLT,
												new GroupGeneralParams(this, fntTitleDefault),
												"Names",
												new Delegate_Bounds( ElemsArea_groupNames ),
												new Delegate_Draw( DrawElems_groupNames ),
												new Delegate_Move( SynchroMove_groupNames ),
												new Delegate_IntoMover( IntoMover_groupNames ) );

			UpdateBySource_groupNames();
		}

		void UpdateBySource_groupNames()
		{
			chboxNamesAll.Checked = elemSrc.ShowNames_All;
		}


		/// <summary>
		/// Same as the Names layout, but without a font button.
		/// </summary>
		void DefaultView_groupMarks( PointF ptLT )
		{
			Spaces spc = new Spaces( this, fntSelected );

			// chboxMarksAll
			chboxMarksAll = new CheckBox_GR( this,
											 mover,
											 new PointF( ptLT.X + 10, ptLT.Y + 10 ),
											 "All", fntSelected );

			// cellsMarks
			int	rowsMarks = 1,
				colsMarks = strMarks.Length;

			RectangleF rectSize = new RectangleF( chboxMarksAll.Left,
												  chboxMarksAll.Bottom + spc.VerMin,
												  colsMarks * m_sizeCell + 2,
												  rowsMarks * m_sizeCell + 2 );

			cellsMarks = new Rectangle_CellsInView( this,
													mover,
													rectSize,
													strMarks.Length,
													m_sizeCell, m_sizeCell,
													new Delegate_Draw( DrawCells_groupMarks ) );

			// btnClr_Marks
			btnClr_Marks = new Button_Drawing( this,
												mover,
												new RectangleF(rectSize.Right + 20,
															   chboxMarksAll.Top,
															   nBtnSize, nBtnSize),
												Auxi_Drawing.ButtonTop_Rainbow );
			btnClr_Marks.Resizing = 0;

			// groupMarks
			groupMarks = new Group_ElasticFrame( this,
												mover,
												ptLT,
												new GroupGeneralParams(this, fntTitleDefault),
												"Marks",
												new Delegate_Bounds( ElemsArea_groupMarks ),
												new Delegate_Draw( DrawElems_groupMarks ),
												new Delegate_Move( SynchroMove_groupMarks ),
												new Delegate_IntoMover( IntoMover_groupMarks ) );

			UpdateBySource_groupMarks();
		}

		void UpdateBySource_groupMarks()
		{
			chboxMarksAll.Checked = elemSrc.ShowMarks_All;
		}


		/// <summary>
		/// These are the bounds, move, draw and register callbacks for groupBody. All four must
		/// list the same elements, or an element could be framed but not moved, or drawn but not
		/// catchable.
		/// </summary>
		RectangleF ElemsArea_groupBody()
		{
			return RectangleF.Union( chboxSymmetric.RectAround,
									 btnClr_Body.RectAround );
		}
		void SynchroMove_groupBody( int dx, int dy )
		{
			chboxSymmetric.Move( dx, dy );
			btnClr_Body.Move( dx, dy );
		}
		void DrawElems_groupBody( Graphics grfx )
		{
			chboxSymmetric.Draw( grfx );
			btnClr_Body.Draw( grfx );
		}
		void IntoMover_groupBody( Mover mv, int iPos )
		{
			// The group goes in at iPos first. Each element is then inserted at the same iPos,
			// which puts the elements ahead of their frame in the Mover's list.
			mv.Insert( iPos, groupBody );
			chboxSymmetric.IntoMover( mv, iPos );
			btnClr_Body.IntoMover( mv, iPos );
		}


		RectangleF ElemsArea_groupAxis()
		{
			return RectangleF.Union( chboxAxisLong.RectAround,
									 btnClr_Axis.RectAround );
		}
		void SynchroMove_groupAxis( int dx, int dy )
		{
			chboxAxisLong.Move( dx, dy );
			btnClr_Axis.Move( dx, dy );
		}
		void DrawElems_groupAxis( Graphics grfx )
		{
			chboxAxisLong.Draw( grfx );
			btnClr_Axis.Draw( grfx );
		}
		void IntoMover_groupAxis( Mover mv, int iPos )
		{
			mv.Insert( iPos, groupAxis );
			chboxAxisLong.IntoMover( mv, iPos );
			btnClr_Axis.IntoMover( mv, iPos );
		}


		/// <summary>
		/// The frame of groupNames encloses the check box, the strip and both buttons.
		/// </summary>
		RectangleF ElemsArea_groupNames()
		{
			RectangleF rect = RectangleF.Union(
									RectangleF.Union(
												RectangleF.Union( chboxNamesAll.RectAround,
																  cellsNames.RectAround ),
												btnClr_Names.RectAround ),
									btnFont.RectAround );
			return rect;
		}

		void SynchroMove_groupNames( int dx, int dy )
		{
			chboxNamesAll.Move( dx, dy );
			cellsNames.Move( dx, dy );
			btnClr_Names.Move( dx, dy );
			btnFont.Move( dx, dy );
		}

		void DrawElems_groupNames( Graphics grfx )
		{
			chboxNamesAll.Draw( grfx );
			cellsNames.Draw( grfx );
			btnClr_Names.Draw( grfx );
			btnFont.Draw( grfx );
		}

		/// <summary>
		/// Registers the group, then its four elements, each at iPos, as in IntoMover_groupBody.
		/// </summary>
		void IntoMover_groupNames( Mover mv, int iPos )
		{
			mv.Insert( iPos, groupNames );
			chboxNamesAll.IntoMover( mv, iPos );
			cellsNames.IntoMover( mv, iPos );
			btnClr_Names.IntoMover( mv, iPos );
			btnFont.IntoMover( mv, iPos );
		}


		RectangleF ElemsArea_groupMarks()
		{
			return RectangleF.Union( RectangleF.Union( chboxMarksAll.RectAround,
													   cellsMarks.RectAround ),
									 btnClr_Marks.RectAround );
		}
		void SynchroMove_groupMarks( int dx, int dy )
		{
			chboxMarksAll.Move( dx, dy );
			cellsMarks.Move( dx, dy );
			btnClr_Marks.Move( dx, dy );
		}
		void DrawElems_groupMarks( Graphics grfx )
		{
			chboxMarksAll.Draw( grfx );
			cellsMarks.Draw( grfx );
			btnClr_Marks.Draw( grfx );
		}
		void IntoMover_groupMarks( Mover mv, int iPos )
		{
			mv.Insert( iPos, groupMarks );
			chboxMarksAll.IntoMover( mv, iPos );
			cellsMarks.IntoMover( mv, iPos );
			btnClr_Marks.IntoMover( mv, iPos );
		}


		/// <summary>
		/// Fills the whole grid as unselected, then overlays light green on each cell whose
		/// ShowName flag is on. It then draws the grid lines and the sunken border, and draws the
		/// letters last so the text stays on top. Cell indexes 0 to 4 are tied to A, B, D, E and M.
		/// </summary>
		public void DrawCells_groupNames( Graphics grfx )
		{
			PointF ptLT = cellsNames.Location;
			int rows = cellsNames.Rows;
			int columns = cellsNames.Columns;
			int min = cellsNames.MinCellsInView;
			float sizeCell = cellsNames.CellWidth;

			RectangleF rectGrid = new RectangleF( ptLT.X, ptLT.Y,
												  columns * sizeCell,
												  rows * sizeCell );
			grfx.FillRectangle( brushCell_Unselected, rectGrid );

			if( elemSrc.ShowName_A )
				grfx.FillRectangle( brushCell_Selected, cellsNames.CellArea(0) );

			if( elemSrc.ShowName_B )
				grfx.FillRectangle( brushCell_Selected, cellsNames.CellArea(1) );

			if( elemSrc.ShowName_D )
				grfx.FillRectangle( brushCell_Selected, cellsNames.CellArea(2) );

			if( elemSrc.ShowName_E )
				grfx.FillRectangle( brushCell_Selected, cellsNames.CellArea(3) );

			if( elemSrc.ShowName_M )
				grfx.FillRectangle( brushCell_Selected, cellsNames.CellArea(4) );

			float x, y;
			// One line is drawn at the right edge of each column, from i = 1 to columns. With 5
			// columns of 30 starting at x 10, the lines fall at 40, 70, 100, 130 and 160, and the
			// last one lies on the grid's right edge.
			for( int i = 1; i <= columns; i++ )
			{
				x = ptLT.X + i * sizeCell;
				grfx.DrawLine( penAuxi, x, rectGrid.Top, x, rectGrid.Bottom );
			}
			for( int i = 1; i <= rows; i++ )
			{
				y = ptLT.Y + i * sizeCell;
				grfx.DrawLine( penAuxi, rectGrid.Left, y, rectGrid.Right, y );
			}

			ControlPaint.DrawBorder3D( grfx, Rectangle.Round( cellsNames.Area ),
											Border3DStyle.Sunken );

			// Draws only the first MinCellsInView letters. Indexing strNames by i relies on that
			// count matching strNames.Length, which the restore checks.
			for( int i = 0; i < min; i++ )
				Auxi_Drawing.Text( grfx, strNames[i], fntSelected, 0,
									clrLettersInCells, Auxi_Geometry.Middle( cellsNames.CellArea(i) ),
									TextBasis.M );
		}

		/// <summary>
		/// Draws the Marks strip the same way, driven by the ShowMark flags.
		/// </summary>
		public void DrawCells_groupMarks( Graphics grfx )
		{
			PointF ptLT = cellsMarks.Location;
			int rows = cellsMarks.Rows;
			int columns = cellsMarks.Columns;
			int min = cellsMarks.MinCellsInView;
			float sizeCell = cellsMarks.CellWidth;

			RectangleF rectGrid = new RectangleF( ptLT.X, ptLT.Y,
												  columns * sizeCell,
												  rows * sizeCell );
			grfx.FillRectangle( brushCell_Unselected, rectGrid );

			if( elemSrc.ShowMark_A )
				grfx.FillRectangle( brushCell_Selected, cellsMarks.CellArea(0) );

			if( elemSrc.ShowMark_B )
				grfx.FillRectangle( brushCell_Selected, cellsMarks.CellArea(1) );

			if( elemSrc.ShowMark_D )
				grfx.FillRectangle( brushCell_Selected, cellsMarks.CellArea(2) );

			if( elemSrc.ShowMark_E )
				grfx.FillRectangle( brushCell_Selected, cellsMarks.CellArea(3) );

			if( elemSrc.ShowMark_M )
				grfx.FillRectangle( brushCell_Selected, cellsMarks.CellArea(4) );

			float x, y;
			for( int i = 1; i <= columns; i++ )
			{
				x = ptLT.X + i * sizeCell;
				grfx.DrawLine( penAuxi, x, rectGrid.Top, x, rectGrid.Bottom );
			}
			for( int i = 1; i <= rows; i++ )
			{
				y = ptLT.Y + i * sizeCell;
				grfx.DrawLine( penAuxi, rectGrid.Left, y, rectGrid.Right, y );
			}

			ControlPaint.DrawBorder3D( grfx, Rectangle.Round( cellsMarks.Area ),
											Border3DStyle.Sunken );

			for( int i = 0; i < min; i++ )
				Auxi_Drawing.Text( grfx, strMarks[i], fntSelected, 0, clrLettersInCells,
									Auxi_Geometry.Middle( cellsMarks.CellArea(i) ),
									TextBasis.M );
		}
		#endregion Processing groups



		#region Processing Mover------------------------------------------------

		/// <summary>
		/// Rebuilds the Mover's list after elements are created, recreated or resized. Each item is
		/// inserted at index 0, so groupAxis and its elements end up ahead of the other groups, and
		/// info comes last. This order decides which element is caught where elements overlap.
		/// </summary>
		private void RenewMover()
		{
			mover.Clear();

			info.IntoMover( mover, 0 );

			groupNames.IntoMover( mover, 0 );
			groupMarks.IntoMover( mover, 0 );
			groupBody.IntoMover( mover, 0 );
			groupAxis.IntoMover( mover, 0 );

			// Skipped during OnLoad, before the form is shown.
			if( bAfterInit )
				Invalidate();
		}

		void OnPaint( object sender, PaintEventArgs e )
		{
			Graphics grfx = e.Graphics;

			// Info is drawn first, so the groups paint over it where they overlap.
			info.Draw( grfx );

			groupNames.Draw( grfx );
			groupMarks.Draw( grfx );
			groupBody.Draw( grfx );
			groupAxis.Draw( grfx );
		}


		/// <summary>
		/// Records the press point and passes the press to whatever the Mover caught. The caught
		/// object is kept in the matching Pressed field for the mouse-up and menu handlers.
		/// </summary>
		void OnMouseDown( object sender, MouseEventArgs e )
		{
			ptMouse_Down = e.Location;

			if( mover.Catch( e.Location, e.Button ) )
			{
				GraphicalObject go = mover.CaughtSource;
				int iLink = mover.CaughtNode;

				if( go is Group_ElasticFrame )
				{
					groupPressed = go as Group_ElasticFrame;
					groupPressed.Press( e.Location, e.Button, iLink );
				}
				else if( go is Rectangle_CellsInView )
				{
					rectcellsPressed = go as Rectangle_CellsInView;
					rectcellsPressed.Press( e.Location, e.Button, iLink );
				}
				else if( go is CheckBox_GR )
				{
					chboxPressed = go as CheckBox_GR;
					chboxPressed.Press( e.Location, e.Button, iLink );
				}
				else if( go is Button_GR )
				{
					btnPressed = go as Button_GR;
					btnPressed.Press( e.Location, e.Button, iLink );
					Invalidate();
				}
				else if( go is Info_Resizable )
					info.Press( e.Location, e.Button, iLink );
			}

			// Clearing the menu on every press lets OnMouseUp assign one again. The assignment
			// raises ContextMenuStripChanged, and OnContextMenuChanged shows the menu. Assigning
			// the same menu twice without this reset would raise no change.
			ContextMenuStrip = null;
		}

		/// <summary>
		/// A release counts as a click only within 3 pixels of the press. On a left click, a button
		/// body runs its colour or font dialog, a check box flips along with its lens flag, and a
		/// strip toggles one cell. On a right click, the menu is chosen by the type of the released
		/// object.
		/// </summary>
		void OnMouseUp( object sender, MouseEventArgs e )
		{
			ptMouse_Up = e.Location;
			double dDistFromDown = Auxi_Geometry.Distance( ptMouse_Down, ptMouse_Up );

			int iLinkReleasedUp,
				iLinkReleasedDown;
			if( mover.Release( out iLinkReleasedUp, out iLinkReleasedDown ) )
			{
				GraphicalObject go = mover.ReleasedSource;
				long id = go.ID;

				if( e.Button == MouseButtons.Left )
				{
					if( go is Button_GR && btnPressed.Enabled )
					{
						if( iLinkReleasedDown == Button_GR.Node_Body
								&& dDistFromDown <= 3 )
						{
							if( id == btnFont.ID )
								ChangeFont_PointNames();
							else if( id == btnClr_Names.ID )
								ChangeColor_PointNames();
							else if( id == btnClr_Marks.ID )
								ChangeColor_PointMarks();
							else if( id == btnClr_Axis.ID )
								ChangeColor_Axis();
							else if( id == btnClr_Body.ID )
								ChangeColor_Body();
						}
						// These steps run for any left release on an enabled button, drag or
						// click. The pressed state is cleared and Changed fires either way.
						btnPressed.Pressed = false;
						UpdateSourceForm();
						RenewMover();
					}
					else if( go is CheckBox_GR && dDistFromDown <= 3 )
					{
						// The chained assignment flips the check box and copies the new value into
						// the lens in one step.
						if( id == chboxNamesAll.ID )
							elemSrc.ShowNames_All = chboxNamesAll.Checked =
													! chboxNamesAll.Checked;
						else if( id == chboxMarksAll.ID )
							elemSrc.ShowMarks_All = chboxMarksAll.Checked =
													! chboxMarksAll.Checked;
						else if( id == chboxAxisLong.ID )
							elemSrc.Show_AxisBetweenCenters = chboxAxisLong.Checked =
													! chboxAxisLong.Checked;
						else if( id == chboxSymmetric.ID )
							elemSrc.Symmetric = chboxSymmetric.Checked =
													! chboxSymmetric.Checked;
						UpdateSourceForm();
						Invalidate();
					}
					else if( go is Rectangle_CellsInView && dDistFromDown <= 3 )
					{
						// Any cell strip other than cellsNames is taken to be cellsMarks.
						if( id == cellsNames.ID )
							ChangeShownNames();
						else
							ChangeShownMarks();
					}
				}
				else if( e.Button == MouseButtons.Right && dDistFromDown <= 3 )
				{
					if( go is Group_ElasticFrame )
						ContextMenuStrip = menuOnGroup;
					else if( go is CheckBox_GR )
						ContextMenuStrip = menuOnCheckBox;
					else if( go is Info_Resizable )
						ContextMenuStrip = menuOnInfo;
				}
			}
			else
			{
				// A right click over empty space opens the form-wide menu.
				if( e.Button == MouseButtons.Right && dDistFromDown <= 3 )
					ContextMenuStrip = menuOnEmpty;
			}
		}

		/// <summary>
		/// Raises Changed with this form as sender; nothing happens when there are no subscribers.
		/// </summary>
		void UpdateSourceForm()
		{
			if( ac != null )
				ac( this, new EventArgs() );
		}

		void OnMouseMove( object sender, MouseEventArgs e )
		{
			// Repaints only when the Mover reports that the move changed something.
			if( mover.Move( e.Location ) )
				Invalidate();
		}

		/// <summary>
		/// Makes each group refit its frame to its elements. ParamsChanged calls this after a
		/// sub-form changes an element.
		/// </summary>
		void GroupsUpdate()
		{
			groupNames.Update();
			groupMarks.Update();
			groupBody.Update();
			groupAxis.Update();
		}


		/// <summary>
		/// Also fires when OnMouseDown sets the menu to null, hence the null check. Open sub-forms
		/// close before the menu appears at the press point.
		/// </summary>
		void OnContextMenuChanged( object sender, EventArgs e )
		{
			if( ContextMenuStrip != null )
			{
				CloseTuningForms();
				ContextMenuStrip.Show( PointToScreen(ptMouse_Down) );
			}
		}

		void CloseTuningForms()
		{
			// Closes every sub-form that the Modify menu items may have opened for info, the check
			// boxes or the groups.
			info.CloseTuningForm();

			chboxNamesAll.CloseTuningForm();
			chboxMarksAll.CloseTuningForm();
			chboxSymmetric.CloseTuningForm();
			chboxAxisLong.CloseTuningForm();

			groupNames.CloseTuningForm();
			groupMarks.CloseTuningForm();
			groupBody.CloseTuningForm();
			groupAxis.CloseTuningForm();
		}

		/// <summary>
		/// Passed as the callback to every Modify call, so that each change made in a sub-form
		/// refits the frames and repaints.
		/// </summary>
		void ParamsChanged( object sender, EventArgs ea )
		{
			GroupsUpdate();
			Invalidate();
		}


		/// <summary>
		/// Finds the cell under the release point; a negative result changes nothing. Cells 0 to 4
		/// switch the A, B, D, E and M flags. The All box is then re-read from the lens's
		/// ShowNames_All.
		/// </summary>
		private void ChangeShownNames()
		{
			int cell = cellsNames.OccupiedCell( ptMouse_Up );
			if( cell >= 0 )
			{
				switch( cell )
				{
				case 0: elemSrc.ShowName_A = ! elemSrc.ShowName_A; break;
				case 1: elemSrc.ShowName_B = ! elemSrc.ShowName_B; break;
				case 2: elemSrc.ShowName_D = ! elemSrc.ShowName_D; break;
				case 3: elemSrc.ShowName_E = ! elemSrc.ShowName_E; break;
				case 4: elemSrc.ShowName_M = ! elemSrc.ShowName_M; break;
				}

				UpdateSourceForm();
				UpdateBySource_groupNames();

				Invalidate();
			}
		}

		/// <summary>
		/// Switches one Marks flag in the same way and re-reads ShowMarks_All.
		/// </summary>
		private void ChangeShownMarks()
		{
			int cell = cellsMarks.OccupiedCell( ptMouse_Up );
			if( cell >= 0 )
			{
				switch( cell )
				{
				case 0: elemSrc.ShowMark_A = ! elemSrc.ShowMark_A; break;
				case 1: elemSrc.ShowMark_B = ! elemSrc.ShowMark_B; break;
				case 2: elemSrc.ShowMark_D = ! elemSrc.ShowMark_D; break;
				case 3: elemSrc.ShowMark_E = ! elemSrc.ShowMark_E; break;
				case 4: elemSrc.ShowMark_M = ! elemSrc.ShowMark_M; break;
				}

				UpdateSourceForm();
				UpdateBySource_groupMarks();

				Invalidate();
			}
		}

		private void ChangeColor_PointNames()
		{
			// The dialog opens at the current colour. Only OK writes the colour back and raises
			// Changed; Cancel leaves the lens unchanged.
			ColorDialog dlgClr = new ColorDialog();
			dlgClr.Color = elemSrc.Color_PointNames;

			if( dlgClr.ShowDialog() == DialogResult.OK )
			{
				elemSrc.Color_PointNames = dlgClr.Color;
				UpdateSourceForm();
			}
		}

		private void ChangeColor_PointMarks()
		{
			ColorDialog dlgClr = new ColorDialog();
			dlgClr.Color = elemSrc.Color_PointMarks;

			if( dlgClr.ShowDialog() == DialogResult.OK )
			{
				elemSrc.Color_PointMarks = dlgClr.Color;
				UpdateSourceForm();
			}
		}

		/// <summary>
		/// Same pattern for the axis colour.
		/// </summary>
		private void ChangeColor_Axis()
		{
			ColorDialog dlgClr = new ColorDialog();
			dlgClr.Color = elemSrc.Color_Axis;

			if( dlgClr.ShowDialog() == DialogResult.OK )
			{
				elemSrc.Color_Axis = dlgClr.Color;
				UpdateSourceForm();
			}
		}

		/// <summary>
		/// Same pattern for the lens body colour.
		/// </summary>
		private void ChangeColor_Body()
		{
			ColorDialog dlgClr = new ColorDialog();
			dlgClr.Color = elemSrc.Color;

			if( dlgClr.ShowDialog() == DialogResult.OK )
			{
				elemSrc.Color = dlgClr.Color;
				UpdateSourceForm();
			}
		}

		private void ChangeFont_PointNames()
		{
			// Same pattern with a font dialog for the point-name font.
			FontDialog dlgFnt = new FontDialog();
			dlgFnt.Font = elemSrc.Font_PointNames;

			if( dlgFnt.ShowDialog() == DialogResult.OK )
			{
				elemSrc.Font_PointNames = dlgFnt.Font;
				UpdateSourceForm();
			}
		}
		#endregion Processing Mover


		
		#region Processing menu-------------------------------------------------

		void Click_miModify_Group( object sender, EventArgs e )
		{
			// Opens the pressed group's sub-form at the release point, with ParamsChanged as its
			// callback.
			groupPressed.Modify(
					new EventHandler( ParamsChanged ),
					PointToScreen( ptMouse_Up ) );
		}

		/// <summary>
		/// Rebuilds the pressed group at its current top-left; any group that is not Names, Marks
		/// or Body is treated as Axis. The new elements replace the old fields, so RenewMover must
		/// follow to swap the Mover's entries.
		/// </summary>
		void Click_miDefaultView_Group( object sender, EventArgs e )
		{
			long id = groupPressed.ID;

			PointF ptLT = groupPressed.Location;

			if( id == groupNames.ID )
				DefaultView_groupNames( ptLT );
			else if( id == groupMarks.ID )
				DefaultView_groupMarks( ptLT );
			else if( id == groupBody.ID )
				DefaultView_groupBody( ptLT );
			else
				DefaultView_groupAxis( ptLT );

			RenewMover();
		}


		void Click_miModify_CheckBox( object sender, EventArgs e )
		{
			chboxPressed.Modify(
					new EventHandler( ParamsChanged ),
					PointToScreen( ptMouse_Up ) );
		}


		void Click_miModify_Info( object sender, EventArgs e )
		{
			info.Modify(
					new EventHandler( ParamsChanged ),
					PointToScreen( ptMouse_Up ) );
		}


		/// <summary>
		/// A new font updates the title font and m_sizeCell, then each check box, group title and
		/// the info text. Each group's Update refits its frame. The new m_sizeCell takes effect
		/// only when a cell strip is next built by a default view.
		/// </summary>
		void Click_miFont( object sender, EventArgs e )
		{
			FontDialog dlgFnt = new FontDialog();
			dlgFnt.Font = fntSelected;

			if( dlgFnt.ShowDialog() == DialogResult.OK )
			{
				fntSelected = dlgFnt.Font;
				FontRelatedCalculations();

				chboxNamesAll.Font = fntSelected;
				groupNames.TitleFont = fntSelected;
				groupNames.Update();

				chboxMarksAll.Font = fntSelected;
				groupMarks.TitleFont = fntSelected;
				groupMarks.Update();

				chboxSymmetric.Font = fntSelected;
				groupBody.TitleFont = fntSelected;
				groupBody.Update();

				chboxAxisLong.Font = fntSelected;
				groupAxis.TitleFont = fntSelected;
				groupAxis.Update();

				info.Font = fntSelected;

				RenewMover();
			}
		}


		/// <summary>
		/// Rebuilds the whole layout, then re-registers everything with the Mover.
		/// </summary>
		void Click_miDefaultView( object sender, EventArgs e )
		{
			DefaultView();
			RenewMover();
		}

		#endregion Processing menu



		#region Processing registry---------------------------------------------

		/// <summary>
		/// Writes under HKEY_CURRENT_USER, storing the main multi-string and then each element
		/// under its own name. Those names must match the ones RestoreFromRegistry reads. Any
		/// exception is caught so that closing goes on, and the key is closed in finally.
		/// </summary>
		private void SaveIntoRegistry()
		{
			string strFullRegKey = Form_Main.strRegKey + strAddRegKey;
			RegistryKey keyCurSession = null;

			try
			{
				keyCurSession = Registry.CurrentUser.CreateSubKey( strFullRegKey );

				if( keyCurSession != null )
				{
					// Entry order: 0 is the version, 1 and 2 the client size, 3 to 5 the font
					// name, size in points and style. RestoreFromRegistry reads the size from
					// index 1 and the font from index 3.
					string[] astr = { m_version.ToString(),
									  ClientSize.Width.ToString(),
									  ClientSize.Height.ToString(),
									  fntSelected.Name.ToString(),
									  fntSelected.SizeInPoints.ToString(),
									  ((int)fntSelected.Style).ToString() };
					keyCurSession.SetValue( nameMain, astr,
																RegistryValueKind.MultiString );

					info.IntoRegistry( keyCurSession, "Info" );

					chboxNamesAll.IntoRegistry( keyCurSession, "chboxNamesAll" );
					cellsNames.IntoRegistry( keyCurSession, "cellsNames" );
					btnFont.IntoRegistry( keyCurSession, "btnFont" );
					btnClr_Names.IntoRegistry( keyCurSession, "btnClr_Names" );
					groupNames.IntoRegistry( keyCurSession, "groupNames" );

					chboxMarksAll.IntoRegistry( keyCurSession, "chboxMarksAll" );
					cellsMarks.IntoRegistry( keyCurSession, "cellsMarks" );
					btnClr_Marks.IntoRegistry( keyCurSession, "btnClr_Marks" );
					groupMarks.IntoRegistry( keyCurSession, "groupMarks" );

					btnClr_Body.IntoRegistry( keyCurSession, "btnClr_Body" );
					chboxSymmetric.IntoRegistry( keyCurSession, "chboxSymmetric" );
					groupBody.IntoRegistry( keyCurSession, "groupBody" );

					chboxAxisLong.IntoRegistry( keyCurSession, "chboxAxisLong" );
					btnClr_Axis.IntoRegistry( keyCurSession, "btnClr_Axis" );
					groupAxis.IntoRegistry( keyCurSession, "groupAxis" );
				}
			}
			catch
			{
			}
			finally
			{
				if( keyCurSession != null )
					keyCurSession.Close();
			}
		}


		/// <summary>
		/// Opens the key read-only; a missing key or value leaves bRestored false. The data is
		/// accepted only with six entries and a first entry of 817. Elements are rebuilt group by
		/// group, and a null result returns at once, so bRestored becomes true only after all four
		/// groups load. A non-numeric first entry throws in Convert.ToInt32 and lands in the catch
		/// with the same result.
		/// </summary>
		private void RestoreFromRegistry()
		{
			string strFullRegKey = Form_Main.strRegKey + strAddRegKey;
			RegistryKey keyCurSession = null;

			try
			{
				keyCurSession = Registry.CurrentUser.OpenSubKey( strFullRegKey );

				if( keyCurSession != null )
				{
					string[] astr = ( string[] ) keyCurSession.GetValue( nameMain );

					if( astr != null && astr.Length == 6
										&& Convert.ToInt32( astr[0] ) == 817 )
					{
						// 1 - clientSize
						ClientSize = Auxi_Convert.ToSize( astr, 1 );
						// 3 - fntSelected
						fntSelected = Auxi_Convert.ToFont( astr, 3 );

						info = Info_Resizable.FromRegistry( this, mover,
															keyCurSession, "Info" );

						// The font must exist before FontRelatedCalculations, and info before any
						// later layout.
						if( fntSelected == null || info == null )
							return;
						FontRelatedCalculations();

						// groupNames
						chboxNamesAll = CheckBox_GR.FromRegistry( this, mover,
																 keyCurSession,
																 "chboxNamesAll" );

						cellsNames =
									Rectangle_CellsInView.FromRegistry(
														this, mover,
														keyCurSession, "cellsNames",
														new Delegate_Draw( DrawCells_groupNames ) );
						// A saved strip must hold exactly strNames.Length cells, the count the
						// drawing code and the cell switch expect.
						if( cellsNames != null
								&& cellsNames.MinCellsInView != strNames.Length )
							return;
						
						btnFont = Button_Drawing.FromRegistry(
														this, mover,
														keyCurSession, "btnFont",
														Auxi_Drawing.ButtonTop_Letters) ;

						btnClr_Names = Button_Drawing.FromRegistry(
														this, mover,
														keyCurSession, "btnClr_Names",
														Auxi_Drawing.ButtonTop_Rainbow );

						if( chboxNamesAll == null || cellsNames == null
													 || btnFont == null
													 || btnClr_Names == null )
							return;

						// Each group is restored after its elements, because its delegates read
						// those element fields.
						groupNames = Group_ElasticFrame.FromRegistry(
													this, mover,
													keyCurSession, "groupNames",
													new Delegate_Bounds( ElemsArea_groupNames ),
													new Delegate_Draw( DrawElems_groupNames ),
													new Delegate_Move( SynchroMove_groupNames ),
													new Delegate_IntoMover( IntoMover_groupNames ) );
						if( groupNames == null )
							return;

						// groupMarks
						chboxMarksAll = CheckBox_GR.FromRegistry( this, mover,
																 keyCurSession,
																 "chboxMarksAll" );
						cellsMarks = Rectangle_CellsInView.FromRegistry(
														this, mover,
														keyCurSession, "cellsMarks",
														new Delegate_Draw( DrawCells_groupMarks ) );
						// Same cell-count check for the Marks strip against strMarks.
						if( cellsMarks != null
								&& cellsMarks.MinCellsInView != strMarks.Length )
							return;

						btnClr_Marks = Button_Drawing.FromRegistry(
														this, mover,
														keyCurSession, "btnClr_Marks",
														Auxi_Drawing.ButtonTop_Rainbow );
						if( chboxMarksAll == null || cellsMarks == null
													 || btnClr_Marks == null )
							return;

						groupMarks = Group_ElasticFrame.FromRegistry(
													this, mover,
													keyCurSession, "groupMarks",
													new Delegate_Bounds( ElemsArea_groupMarks ),
													new Delegate_Draw( DrawElems_groupMarks ),
													new Delegate_Move( SynchroMove_groupMarks ),
													new Delegate_IntoMover( IntoMover_groupMarks ) );
						if( groupMarks == null )
							return;

						// groupBody
						btnClr_Body = Button_Drawing.FromRegistry(
														this, mover,
														keyCurSession, "btnClr_Body",
														Auxi_Drawing.ButtonTop_Rainbow );
						chboxSymmetric = CheckBox_GR.FromRegistry(
														this, mover,
														keyCurSession, "chboxSymmetric" );

						if( btnClr_Body == null
								|| chboxSymmetric == null )
							return;

						groupBody = Group_ElasticFrame.FromRegistry(
													this, mover,
													keyCurSession, "groupBody",
													new Delegate_Bounds( ElemsArea_groupBody ),
													new Delegate_Draw( DrawElems_groupBody ),
													new Delegate_Move( SynchroMove_groupBody ),
													new Delegate_IntoMover( IntoMover_groupBody ) );
						if( groupBody == null )
							return;

						// groupAxis
						chboxAxisLong = CheckBox_GR.FromRegistry( this, mover,
																	  keyCurSession,
																	  "chboxAxisLong" );
						btnClr_Axis = Button_Drawing.FromRegistry(
														this, mover,
														keyCurSession, "btnClr_Axis",
														Auxi_Drawing.ButtonTop_Rainbow );
						if( chboxAxisLong == null || btnClr_Axis == null )
							return;

						groupAxis = Group_ElasticFrame.FromRegistry(
													this, mover,
													keyCurSession, "groupAxis",
													new Delegate_Bounds( ElemsArea_groupAxis ),
													new Delegate_Draw( DrawElems_groupAxis ),
													new Delegate_Move( SynchroMove_groupAxis ),
													new Delegate_IntoMover( IntoMover_groupAxis ) );
						if( groupAxis == null )
							return;

						// Reached only when every element and all four groups were restored.
						bRestored = true;
					}
				}
			}
			catch
			{
			}
			finally
			{
				if( keyCurSession != null )
					keyCurSession.Close();
			}
		}

		#endregion Processing registry



		#region Windows Form Designer generated code----------------------------

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Non-auto generated code

		private IContainer components;
		ContextMenuStrip menuOnGroup;
		ToolStripMenuItem miModify_Group;
		ToolStripSeparator toolStripSeparator1;
		ToolStripMenuItem miDefaultView_Group;
		ContextMenuStrip menuOnCheckBox;
		ToolStripMenuItem miModify_CheckBox;
		ContextMenuStrip menuOnInfo;
		ToolStripMenuItem miModify_Info;
		ContextMenuStrip menuOnEmpty;
		ToolStripMenuItem miFont;
		ToolStripSeparator toolStripSeparator2;
		ToolStripMenuItem miDefaultView_Form;
		#endregion

		/// <summary>
		/// Builds four context menus and wires the form's events. No menu is attached here;
		/// OnMouseUp assigns one to ContextMenuStrip on each right click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_Group = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnGroup.SuspendLayout();
			this.menuOnCheckBox.SuspendLayout();
			this.menuOnInfo.SuspendLayout();
			this.menuOnEmpty.SuspendLayout();
			this.SuspendLayout();

			this.menuOnGroup.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
								this.miModify_Group,
								this.toolStripSeparator1,
								this.miDefaultView_Group} );
			this.menuOnGroup.Name = "menuOnGroup";
			this.menuOnGroup.ShowImageMargin = false;
			this.menuOnGroup.Size = new System.Drawing.Size(200, 54);

			this.miModify_Group.Name = "miModify_Group";
			this.miModify_Group.Size = new System.Drawing.Size(199, 22);
			this.miModify_Group.Text = "Modify group...";
			this.miModify_Group.Click += new System.EventHandler(Click_miModify_Group);

			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(196, 6);

			this.miDefaultView_Group.Name = "miDefaultView_Group";
			this.miDefaultView_Group.Size = new System.Drawing.Size(199, 22);
			this.miDefaultView_Group.Text = "Default view (group)";
			this.miDefaultView_Group.Click += new System.EventHandler(Click_miDefaultView_Group);
			
			this.menuOnCheckBox.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
								this.miModify_CheckBox} );
			this.menuOnCheckBox.Name = "menuOnCheckBox";
			this.menuOnCheckBox.ShowImageMargin = false;
			this.menuOnCheckBox.Size = new System.Drawing.Size(125, 26);
			
			this.miModify_CheckBox.Name = "miModify_CheckBox";
			this.miModify_CheckBox.Size = new System.Drawing.Size(124, 22);
			this.miModify_CheckBox.Text = "Modify...";
			this.miModify_CheckBox.Click += new System.EventHandler(Click_miModify_CheckBox);
			
			this.menuOnInfo.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
								this.miModify_Info} );
			this.menuOnInfo.Name = "menuOnListView";
			this.menuOnInfo.ShowImageMargin = false;
			this.menuOnInfo.Size = new System.Drawing.Size(125, 26);
			
			this.miModify_Info.Name = "miModify_Info";
			this.miModify_Info.Size = new System.Drawing.Size(124, 22);
			this.miModify_Info.Text = "Modify...";
			this.miModify_Info.Click += new System.EventHandler(Click_miModify_Info);
			
			this.menuOnEmpty.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[] {
								this.miFont,
								this.toolStripSeparator2,
								this.miDefaultView_Form} );
			this.menuOnEmpty.Name = "menuOnEmpty";
			this.menuOnEmpty.ShowImageMargin = false;
			this.menuOnEmpty.Size = new System.Drawing.Size(194, 76);
			
			this.miFont.Name = "miFont";
			this.miFont.Size = new System.Drawing.Size(193, 22);
			this.miFont.Text = "Font...";
			this.miFont.Click += new System.EventHandler(Click_miFont);

			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(190, 6);
			
			this.miDefaultView_Form.Name = "miDefaultView_Form";
			this.miDefaultView_Form.Size = new System.Drawing.Size(193, 22);
			this.miDefaultView_Form.Text = "Default view (form)";
			this.miDefaultView_Form.Click += new System.EventHandler(Click_miDefaultView);			

			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(645, 384);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = strAddRegKey;
			this.ShowIcon = false;
			this.Text = "Tuning double concave lens";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.menuOnGroup.ResumeLayout(false);
			this.menuOnCheckBox.ResumeLayout(false);
			this.menuOnInfo.ResumeLayout(false);
			this.menuOnEmpty.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

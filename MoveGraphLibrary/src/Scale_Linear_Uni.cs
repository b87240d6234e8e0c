using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace MoveGraphLibrary
{
	// Шкала с равномерно расположенными ненумерованными отметками, которая может иметь направление "Hor" и "Ver"
	public class Scale_Linear_Uni:GraphicalObject 
	{
		private const string nameMain = "Scale_Linear_Uni_";

		// Основные параметры шкалы с равномерным распределением
		//
		private static int minLength = 16; // Минимально возможная длина при изменении размеров; используется также для задания минимально диапазона измерения
		private static int minLengthTicks = 6;
		private static int maxLengthTicks = 20;
		private static int minLengthSubTicks = 3;
		/// <summary>
		/// Sub-ticks always stay at least this much shorter than ticks.
		/// </summary>
		private static int minDifferenceTicksSubticks = 2;
		private static int minSubIntervals = 1;
		private static int maxSubIntervals = 10;
		/// <summary>
		/// Through the minimum grid step, this caps the grid at about this many values.
		/// </summary>
		private static int maxGridValues = 20;
		//
		private Form m_form; // Форма, на которой размещена шкала
		private Mover m_supervisor; // Объект, управляющий визуализацией объектов на форме
		//
		private RectangleF m_rcParent; // Координаты прямоугольника, по которому выполняется привязка шкалы

		private PointF m_ptLT; // Левый или верхний конец линии
		private PointF m_ptRB; // Правый или нижний конец линии

		private double m_coefPosition; // Коэффициент, определяющий положение шкалы относительно родительского прямоугольника

		private AccessType m_accessType; // Тип разрешения взаимодействия с графическими объектами: вне области, внутри и на границе области
		private RectangleF m_rcLimit; // Область ограничения, в пределе которой могут размещаться графические объекты

		// Основные параметры интерпретации шкалы как физической, измерительной
		//
		private double m_fLT; // Значение шкалы на месте левого или верхнего конца линии
		private double m_fRB; // Значение шкалы на месте правого или нижнего конца линии

		private List<double> m_fGrid = new List<double>(); // Значения на местах делений шкалы
		private double m_fGridStep; // Разность величин (длина между двумя соседними местами деления)

		// Вспомогательные параметры для отображения шкалы
		//
		private Side m_sideTicks; // Сторона для отображения делений

		private int m_nTicksLen   = 6; // Длина отметки - длина деления шкалы
		private int m_nSubTicksLen= 3; // Длина подотметки
		private int m_nSubIntervals = 1; // Количество равных интервалов, на которые надо разбивать каждый основной интервал

		private Pen m_pen = new Pen( Color.Black ); // Перо для рисования осевой линии шкалы, всех отметок и подотметок

		private bool m_bShow_LT = true; // Отображать ли число на месте левого или верхнего конца линии
		private bool m_bShow_RB = true; // Отображать ли число на месте правого или нижнего конца линии
		private bool m_bShow_Inner = true; // Отображать ли числа на тех местах, где отсутствуют отметки

		private Font  m_fntNumbers = new Font( "Times New Roman", 9 ); // Шрифт для рисования чисел
		private Color m_clrNumbers = Color.Black; // Цвет чисел

		// Вспомогательные параметры, определяющие размещение чисел
		// 
		private double m_angleToTextBasis; // Угол между опорной точкой числа и точкой привязки числа
		private double m_distToTextBasis; // Расстояние между опорной точкой числа и точкой привязки числа
		private double m_angleText; // Угол поворота текста
		private TextBasis m_basisText; // Анкор - способ выравнивания текста

		private string m_formatValues = "G4"; // Формат чисел (значений на шкале), которые отображаются у линии

		private RectangleF m_frame; // Координаты прямоугольника, охватывающего отметки, деления и числа

		// Вспомогательные графические объекты: комментарии
		// 
		private RectangleF m_rcWithComments; // Координаты прямоугольника, включающего в себя не только рамку, но и все комментарии

		private List<Comment_toRectangle_Uni> m_comments = new List<Comment_toRectangle_Uni>(); // Комментарии, связанные с линией

		// Необходимые дополнительные параметры
		//
		private Immutable m_immutableParams; // Перечень неизменяемых пользователем параметров

		// Формы для настройки индивидуальных параметров отрезка линии
		//
		private Form_Tuning_ScaleLinearHor_Uni m_formHorParams = null;
		private Form m_formVerParams = null;

		// Переменные, используемые для выполнения сдвига
		//
		private PointF ptPressed; // Положение курсора мыши в момент нажатия кнопки
		
		/// <summary>
		/// This is written first by IntoRegistry and IntoFile, and the readers accept only 823.
		/// </summary>
		private int m_version = 823; // Текущая версия программы: 8.23

		// Конструкторы класса

		public Scale_Linear_Uni( Form frm, Mover mvr, RectangleF rc_parent,
			LineDir linedir, double coefPos, double fLT, double fRB, double gridStep,
			double angleToTextBasis, double distToTextBasis, TextBasis basis_txt, double angleText, RectangleF rc_limit )
		{
			m_form= frm;
			m_supervisor = mvr;

			// An empty parent rectangle is replaced by a fixed default. Otherwise its width and
			// height are raised to at least minLength.
			if ( rc_parent.IsEmpty == true )
			{
				m_rcParent = new RectangleF( 100, 100, 200, 160 );
			}
			else
			{
				m_rcParent = new RectangleF( rc_parent.Left, rc_parent.Top, 
					Math.Max( minLength, rc_parent.Width ), Math.Max( minLength, rc_parent.Height ) );
			}

			m_coefPosition = coefPos;

			if ( linedir == LineDir.Hor ) // Tuning the position in compliance with the given conditions
			{
				float fBaw = Auxi_Geometry.CoorByCoefficient( m_rcParent.Top, m_rcParent.Bottom, m_coefPosition );
				m_ptLT = new PointF( m_rcParent.Left, fBaw );
				m_ptRB = new PointF( m_rcParent.Right, fBaw );
				// The ticks point into the parent rectangle. A line in the lower half (coefficient
				// 0.5 or more) gets ticks on side N, and one in the upper half gets them on side
				// S. Example: coefficient 1 puts the line on the bottom edge with its ticks
				// pointing up.
				m_sideTicks = ( m_coefPosition >= 0.5 ? Side.N : Side.S );
			}
			else
			{
				float fPort = Auxi_Geometry.CoorByCoefficient( m_rcParent.Left, m_rcParent.Right, m_coefPosition );
				m_ptLT = new PointF( fPort, m_rcParent.Top );
				m_ptRB = new PointF( fPort, m_rcParent.Bottom );
				// The same rule applies to a vertical line: in the right half the ticks go west,
				// in the left half they go east.
				m_sideTicks = ( m_coefPosition >= 0.5 ? Side.W : Side.E );
			}

			// Equal end values cannot define a scale, so defaults are used instead. The vertical
			// default puts the larger value at the top end.
			if ( fLT != fRB )
			{
				SetPhysTrio( fLT, fRB, gridStep );
			}
			else
			{
				if ( linedir == LineDir.Hor )
				{
					SetPhysTrio( -100, 200, 50 );
				}
				else
				{
					SetPhysTrio( 200, -100, 50 );
				}
			}

			// Исходна установка параметров условных обозначений шкалы
			//
			this.m_bShow_LT = this.m_bShow_RB = this.m_bShow_Inner = true;

			this.m_fntNumbers = new Font( "Times New Roman", 9 );
			this.m_clrNumbers = Color.Black;
 
			this.m_formatValues = "G4";

			m_angleToTextBasis = Auxi_Common.LimitedRadian( angleToTextBasis );
			m_distToTextBasis = distToTextBasis;
			m_basisText = basis_txt;
			m_angleText = Auxi_Common.LimitedRadian( angleText );

			// Вспомогательные вычисляемые параметры
			// 
			CalcFrames();

			// Расчет допустимых ограничений для мобильности объекта
			//
			m_accessType = Auxi_Geometry.LimitationByRectangle( rc_limit, out m_rcLimit );
		}

		public Scale_Linear_Uni( Form frm, Mover mvr, RectangleF rc_parent,
			Side sideForLine, double fLT, double fRB, double gridStep,
			RectangleF rc_limit ):
			this( frm, mvr, rc_parent,
				LineDir_BySide( sideForLine ), Coef_BySide( sideForLine ), fLT, fRB, gridStep, 
				AngleToTextBasis_BySide( sideForLine ), DistanceToTextBasis_BySide( sideForLine ), 
				TextBasis_BySide( sideForLine ), TextAngle_BySide( sideForLine ),
				rc_limit )
		{
		}

		public Scale_Linear_Uni( Form frm, Mover mvr, RectangleF rc_parent,
			LineDir linedir, double coefPos, double fLT, double fRB, double gridStep,
			double angleToTextBasis, double distToTextBasis, TextBasis basis_txt, double angleText ):
			this( frm, mvr, rc_parent,
				linedir, coefPos, fLT, fRB, gridStep, 
				angleToTextBasis, distToTextBasis, basis_txt, angleText,
				RectangleF.Empty )
		{
		}

		public Scale_Linear_Uni( Form frm, Mover mvr, RectangleF rc_parent,
			Side sideForLine, double fLT, double fRB, double gridStep ):
			this( frm, mvr, rc_parent,
				sideForLine, fLT, fRB, gridStep,
				RectangleF.Empty )
		{
		}

		// Параметры, которые не могут быть изменены
		// 

		public sealed override bool ShowCover // Особое внешнее отображение элемента под курсором (не используется)
		{
			get
			{
				return false;
			}
		}

		public AccessType AccessType // Тип разрешения взаимодействия с графическими объектами: вне области, внутри и на границе области
		{
			get
			{
				return m_accessType;
			}
		}

		public RectangleF AreaOfLimit // Область ограничения, в пределе которой могут размещаться графические объекты
		{
			get
			{
				return m_rcLimit;
			}
			set
			{
				// The limit is recalculated, the cover is rebuilt, and the same limit is passed to
				// every comment.
				m_accessType = Auxi_Geometry.LimitationByRectangle( value, out m_rcLimit );

				DefineCover();

				foreach ( Comment_toRectangle_Uni cmnt in m_comments ) // Обработка всех примыкающих комментариев
				{
					cmnt.AreaOfLimit = m_rcLimit;
				}
			}
		}

		public Form ParentForm // В каком окне происходит вывод данного графического объекта
		{
			get
			{
				return m_form;
			}
		}
		public Mover Supervisor
		{
			get
			{
				return m_supervisor;
			}
		}

		// Параметры перевода значения координаты непосредственно в значение измеряемой величины, и наоборот
		//

		public void SetPhysTrio( double fLT, double fRB, double step )
		{
			// Equal ends are ignored and leave the previous values and grid untouched.
			if ( fLT != fRB )
			{
				m_fLT = fLT;
				m_fRB = fRB;

				double fullRange = Math.Abs( fLT - fRB );

				// The step is at least a twentieth of the range, which keeps the grid to about
				// twenty values. Example: a range of 300 with a requested step of 5 gives a step
				// of 15, and so does a step of 0. A negative step is used by its absolute value.
				m_fGridStep = Math.Max( fullRange / maxGridValues, Math.Abs( step ) ); 

				CalculateGrid();
			}
		}

		public double[] GetPhysTrio()
		{
			double[] trio = new double[ 3 ];

			trio[ 0 ] = m_fLT;
			trio[ 1 ] = m_fRB;
			trio[ 2 ] = m_fGridStep;

			return trio;
		}

		private void CalculateGrid() // Предполагается правильное задание m_fLT, m_fRB, m_fGridStep
		{ // Рассчитывается распределение на числовой оси
			m_fGrid.Clear();

			double fFirstGrid;

			// The grid is always built in ascending order, whichever end holds the larger value.
			// Sub-tick drawing in Draw relies on this: it treats the first item as the smallest
			// and the last as the largest.
			if ( m_fLT < m_fRB )
			{
				// The first grid value is the smallest multiple of the step strictly above the
				// lower end, so neither end ever gets a grid value. Example: ends -100 and 200
				// with step 50 give Ceiling(-2)*50 = -100, which equals the end, so the grid is
				// -50, 0, 50, 100, 150.
				fFirstGrid = Math.Ceiling( m_fLT / m_fGridStep ) * m_fGridStep;

				if ( fFirstGrid <= m_fLT )
				{
					fFirstGrid += m_fGridStep;
				}

				// When no multiple of the step lies strictly between the ends, the grid stays
				// empty. Draw then shows only the two end ticks and no sub-ticks.
				if ( m_fLT < fFirstGrid && fFirstGrid < m_fRB )
				{
					double fVal = fFirstGrid;
					while ( fVal < m_fRB )
					{
						m_fGrid.Add(fVal);
						fVal += m_fGridStep;
					}
				}
			}
			else
			{
				// This mirrors the branch above with the ends swapped: the search starts from the
				// smaller value m_fRB and runs up to m_fLT. Example: ends 200 and -100 with step
				// 50 give the same -50 … 150.
				fFirstGrid = Math.Ceiling( m_fRB / m_fGridStep ) * m_fGridStep;

				if ( fFirstGrid <= m_fRB )
				{
					fFirstGrid += m_fGridStep;
				}

				if ( m_fLT > fFirstGrid && fFirstGrid > m_fRB )
				{
					double fVal = fFirstGrid;
					while ( fVal < m_fLT )
					{
						m_fGrid.Add(fVal);
						fVal += m_fGridStep;
					}
				}
			}
			return;
		}

		// Копирование
		//

		public Scale_Linear_Uni Copy( Form frm, Mover mvr ) // Получение копии объекта (без связи с родителями)
		{
			Scale_Linear_Uni cln = new Scale_Linear_Uni( frm, mvr, this.RelatedRect, this.LineDirection, this.PositionCoefficient, 
				this.ValueLT, this.ValueRB, this.GridStep,
				this.AngleToTextBasis, this.DistanceToTextBasis, this.TextBasis, this.TextAngle,
				this.AreaOfLimit );

			cln.CopyLineParams( this );
			cln.CopyNumParams( this );
			cln.CopyComments( this );

			// The ID is not copied here; only ParentID is carried over.
			cln.ParentID = this.ParentID;
			cln.Visible = this.Visible;
			cln.Movable = this.Movable;
			cln.ImmutableParams = this.ImmutableParams;

			return cln;
		}
		public void CopyView( Scale_Linear_Uni src ) // Копирование определённых параметров из другого объекта
		{
			// Copying from an object with the same ID, which covers copying from itself, is
			// skipped.
			if ( this.ID != src.ID )
			{
				this.SetPhysTrio( src.ValueLT, src.ValueRB, src.GridStep ); // Только значения координат

				this.CopyLineParams( src );
				this.CopyNumParams( src );

				this.CopyCommentsView( src );

				DefineCover();
			}
		}
		public void CopyLineParams( Scale_Linear_Uni src )
		{
			// The side is taken from the source only when it fits this line's orientation. A
			// source of the other orientation leaves the current side in place.
			if ( m_sideTicks == src.TicksSide || m_sideTicks == Auxi_Common.OppositeSide( src.TicksSide ) )
			{
				// Коллизии в случае некорректного задания длины деления и положения стороны не должно возникнуть
				m_sideTicks = src.TicksSide;  // Обязательно стоит запомнить перед TicksLength
			}

			// TicksLength must be set before SubTicksLength. The sub-tick setter clamps to the
			// current tick length minus 2, so a longer sub-tick copied first would be cut by the
			// old tick length. Example: with current ticks of 6 and a source with ticks 20 and
			// sub-ticks 10, the reverse order would leave sub-ticks at 4.
			this.TicksLength = src.TicksLength;
			this.SubTicksLength = src.SubTicksLength;
			this.SubIntervals = src.SubIntervals;

			this.LineColor = src.LineColor;
		}
		public void CopyNumParams( Scale_Linear_Uni src )
		{
			this.ShowNumberLT = src.ShowNumberLT;
			this.ShowNumberRB = src.ShowNumberRB;
			this.ShowNumbersInner = src.ShowNumbersInner;

			this.Font = src.Font;
			this.TextColor = src.TextColor;

			this.TextPositioning( src.AngleToTextBasis, src.DistanceToTextBasis, src.TextBasis );
			this.TextAngle = src.TextAngle;

			this.ValuesFormat = string.Copy( src.ValuesFormat );
		}
		public void CopyComments( Scale_Linear_Uni src )
		{
			m_comments.Clear();

			for ( int i = 0; i < src.Comments.Count; ++i )
			{
				// Each copy is bound to this object's form and supervisor, not to the source's.
				this.AddComment( Comment_toRectangle_Uni.Copy( m_form, m_supervisor, TicksRect, src.Comments[ i ] ) ); // Создаём новые объекты
			}
		}
		public void CopyCommentsView( Scale_Linear_Uni src )
		{
			// Comments are paired by index, and extra comments on either side are left untouched.
			for ( int i = 0; i < Math.Min( m_comments.Count, src.Comments.Count ); ++i )
			{
				this.m_comments[ i ].CopyView( src.Comments[ i ] );
			}

			DefineCover();
		}
		
		// Вспомогательные локальные функции ввода направления и расчёта указанных переменных
		//
		private static LineDir LineDir_BySide( Side sideForLine )
		{
			switch ( sideForLine )
			{
				case Side.N:
				case Side.S:
					return LineDir.Hor;

				default: // Side.E, Side.W
					return LineDir.Ver;
			}
		}
		private static double Coef_BySide( Side sideForLine )
		{
			// Sides N and W put the line on the top or left edge; S and E put it on the bottom or
			// right edge.
			if ( sideForLine == Side.N || sideForLine == Side.W  )
				return 0;
			else
				return 1;
		}
		private static double AngleToTextBasis_BySide( Side sideForLine )
		{
			if ( sideForLine == Side.N )
				return (-Math.PI) / 2;
			else if ( sideForLine == Side.S )
				return Math.PI / 2;
			else if ( sideForLine == Side.E )
				return 0;
			else
				return Math.PI;
		}
		/// <summary>
		/// For every side the labels sit 4 units from the line, and TextAngle_BySide leaves them
		/// unrotated.
		/// </summary>
		private static double DistanceToTextBasis_BySide( Side sideForLine )
		{
			return 4;
		}
		/// <summary>
		/// Each side of the line is paired with the opposite text anchor.
		/// </summary>
		private static TextBasis TextBasis_BySide( Side sideForLine )
		{
			if ( sideForLine == Side.N ) 
				return TextBasis.S;
			else if ( sideForLine == Side.S )
				return TextBasis.N;
			else if ( sideForLine == Side.E )
				return TextBasis.W;
			else // if ( sideForLine == Side.W )
				return TextBasis.E;
		}
		private static double TextAngle_BySide( Side sideForLine )
		{
			return 0;
		}

		// Вспомогательные функции вычислений при использовании существующих полей объекта
		//
		private void CalcFrames()
		{
			// Frame starts from TicksRect and grows by the bounding box of each label that is
			// shown. Labels are measured with m_form, so a form is needed here.
			m_frame = TicksRect;

			PointF ptNumbers;
			RectangleF rcText;
			string strVal;
			PointF[] vertexes;
			
			if ( m_bShow_LT == true  )
			{
				double fVal = ValueLT;
				strVal = fVal.ToString( m_formatValues );
				ptNumbers = Auxi_Geometry.PointToPoint( m_ptLT, m_angleToTextBasis, m_distToTextBasis );
				vertexes = Auxi_Geometry.StringsRectangle_SpecialPoints( Auxi_Geometry.String_Measure( m_form, strVal, m_fntNumbers ), 
					m_angleText, ptNumbers, m_basisText );
				rcText = Auxi_Geometry.RectangleAroundPoints( vertexes );
				m_frame = RectangleF.Union( m_frame, rcText );
			}
			if ( m_bShow_RB == true )
			{
				double fVal = ValueRB;
				strVal = fVal.ToString( m_formatValues );
				ptNumbers = Auxi_Geometry.PointToPoint( m_ptRB, m_angleToTextBasis, m_distToTextBasis );
				vertexes = Auxi_Geometry.StringsRectangle_SpecialPoints( Auxi_Geometry.String_Measure( m_form, strVal, m_fntNumbers ),
					m_angleText, ptNumbers, m_basisText );
				rcText = Auxi_Geometry.RectangleAroundPoints( vertexes );
				m_frame = RectangleF.Union( m_frame, rcText );
			}
			if ( m_bShow_Inner == true )
			{
				for ( int i = 0; i < m_fGrid.Count; ++i )
				{
					strVal = m_fGrid[ i ].ToString( m_formatValues );
					PointF ptOnLine = Auxi_Geometry.ValToCoor_Linear( m_ptLT, m_ptRB, m_fLT, m_fRB, m_fGrid[ i ] );
					ptNumbers = Auxi_Geometry.PointToPoint( ptOnLine, m_angleToTextBasis, m_distToTextBasis );
					vertexes = Auxi_Geometry.StringsRectangle_SpecialPoints( Auxi_Geometry.String_Measure( m_form, strVal, m_fntNumbers ),
						m_angleText, ptNumbers, m_basisText );
					rcText = Auxi_Geometry.RectangleAroundPoints( vertexes );
					m_frame = RectangleF.Union( m_frame, rcText );
				}
			}

			// Включение всекх комментариев в общий внешний контур модуля
			//
			m_rcWithComments = m_frame;

			// Hidden comments do not widen the outer rectangle.
			foreach ( Comment_toRectangle_Uni cmnt in m_comments )
			{
				if ( cmnt.Visible == true )
				{
					m_rcWithComments = RectangleF.Union( m_rcWithComments, cmnt.RectAround );
				}
			}
		}

		// Параметры, определяющие поведение графического объекта независимо от основных пользовательских параметров
		//

		public new bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				base.Visible = value;

				// Comments follow the scale's visibility through VisibleAsMember, and hiding the
				// scale also closes any open tuning dialog.
				foreach ( Comment_toRectangle_Uni cmnt in m_comments )
				{
					cmnt.VisibleAsMember = value;
				}

				if ( value == false ) // Окно настройки должно быть закрыто
				{
					CloseTuningForm();
				}
			}
		}
		public new bool VisibleAsMember
		{
			get
			{
				return base.VisibleAsMember;
			}
			set
			{
				base.VisibleAsMember = value;

				// A comment is shown only while the scale is both visible and visible as a member.
				bool bVis = ( base.Visible == true && base.VisibleAsMember == true );

				foreach ( Comment_toRectangle_Uni cmnt in m_comments )
				{
					cmnt.VisibleAsMember = bVis;
				}

				if ( value == false ) // Окно настройки должно быть закрыто
				{
					CloseTuningForm();
				}
			}
		}
		public new bool Movable
		{
			get
			{
				return base.Movable;
			}
			set
			{
				// Comments are updated first, then the scale itself.
				for ( int i = 0; i < m_comments.Count; ++i )
				{
					m_comments[ i ].Movable = value;
				}

				base.Movable = value;
			}
		}

		public new long ID
		{
			get
			{
				return base.ID;
			}
			set
			{
				base.ID = value;

				// Comments keep their ParentID equal to the scale's ID.
				foreach ( Comment_toRectangle_Uni cmnt in m_comments )
				{
					cmnt.ParentID = value;
				}
			}
		}
		public void ChangeIDs( long idNew )
		{
			this.ID = idNew;

			foreach ( Comment_toRectangle_Uni cmnt in Comments )
			{
				// Each comment gets a fresh ID after its ParentID has been updated by the ID
				// setter above.
				cmnt.ID = Auxi_Common.UniqueID; // Должно срабатывать при ParentID = this.ID
			}
		}

		// Параметры, определяющие положение точек привязки
		// 

		public RectangleF RelatedRect
		{
			get
			{
				return m_rcParent;
			}
			set
			{
				if ( value.IsEmpty == false )
				{
					// Only the size along the line is checked against minLength. The line is then
					// placed in the new rectangle by the stored position coefficient, and its
					// orientation and tick side are kept.
					if ( this.LineDirection == LineDir.Hor && value.Width >= minLength || 
						this.LineDirection == LineDir.Ver && value.Height >= minLength )
					{
						m_rcParent = value; // Новое "зеркальное" значение

						if ( this.LineDirection == LineDir.Hor ) // Корректировка координат линии в соответствии с новыми размерами родительской области
						{
							float fBaw = Auxi_Geometry.CoorByCoefficient( m_rcParent.Top, m_rcParent.Bottom, m_coefPosition );
							this.EndPoints = new PointF[ 2 ]{ new PointF( m_rcParent.Left, fBaw ), new PointF( m_rcParent.Right, fBaw ) };
						}
						else
						{
							float fPort = Auxi_Geometry.CoorByCoefficient( m_rcParent.Left, m_rcParent.Right, m_coefPosition );
							this.EndPoints = new PointF[ 2 ]{ new PointF( fPort, m_rcParent.Top ), new PointF( fPort, m_rcParent.Bottom ) };
						}

						CommentsNotification();
						DefineCover();
					}
				}
			}
		}
		private void CommentsNotification()
		{
			foreach ( Comment_toRectangle_Uni cmnt in m_comments )
			{
				cmnt.ParentRect = this.TicksRect; // Привязка к области, связанной с линией
			}
		}

		public double PositionCoefficient
		{
			get
			{
				return m_coefPosition;
			}
		}
		
		public double ValueLT // Значение на месте левого или верхнего конца
		{
			get
			{
				return m_fLT;
			}
		}
		public double ValueRB // Значение на месте правого или нижнего конца
		{
			get
			{
				return m_fRB;
			}
		}
		public double GridStep // Шаг между значениями
		{
			get
			{
				return m_fGridStep;
			}
		}

		public PointF PointLT
		{
			get
			{
				return m_ptLT;
			}
		}
		public PointF PointRB
		{
			get
			{
				return m_ptRB;
			}
		}
		private void OnPointChange() // Для отслеживания необходимости уточнения связанных параметров
		{
			CommentsNotification();
			DefineCover();
		}

		// Положение линии на плоскости
		//

		public PointF[] EndPoints
		{
			get
			{
				return new PointF[ 2 ]{ m_ptLT, m_ptRB }; 
			}
			private set
			{
				if ( value != null && value.Length >= 2 )
				{
					PointF pt1 = value[ 0 ];
					PointF pt2 = value[ 1 ];

					// A segment shorter than minLength, or one that is neither horizontal nor
					// vertical, is ignored and nothing changes.
					float fLimitationValue = System.Convert.ToSingle( Auxi_Geometry.Distance( pt1, pt2 ) );

					if ( fLimitationValue >= minLength )
					{
						if ( pt1.X == pt2.X || pt1.Y == pt2.Y ) // Горизонтальная или вертикальная линия
						{
							Side newSdTicks;
							
							if ( pt1.X == pt2.X ) ///// Вертикальная линия /////
							{
								// Сортировка координат
								//
								if ( pt1.Y > pt2.Y )
								{
									// The ends are sorted so that m_ptLT is always the top end, or
									// the left end for a horizontal line. TicksRect, LineDirection
									// and Move assume this.
									Auxi_Common.Swap( ref pt1, ref pt2 ); // В этом случае Y-координата не остаётся на месте
								}

								// The test uses the previous ends, which are still stored at this
								// point. The tick side is kept when the orientation does not
								// change; otherwise it falls back to E for a vertical line and S
								// for a horizontal one.
								if ( m_ptLT.X == m_ptRB.X ) // Предыдущий отрезок был вертикальным
								{
									newSdTicks = m_sideTicks; // Не изменяется сторона для размещения результата
								}
								else // Был горизонтальным
								{
									newSdTicks = Side.E; // Меняется сторона для размещения результата - по умолчанию принимается сторона размещения словной обозначения при другой ориентации
								}
							}
							else // if( pt1.Y == pt2.Y ) ///// Горизонтальная линия /////
							{
								// Сортировка координат
								//
								if ( pt1.X > pt2.X )
								{
									Auxi_Common.Swap( ref pt1, ref pt2 ); // В этом случае Y-координата остаётся на месте
								}

								if ( m_ptLT.Y == m_ptRB.Y ) // Предыдущий отрезок был горизонтальным
								{
									newSdTicks = m_sideTicks; // Не изменяется сторона для размещения результата
								}
								else // Был вертикальным
								{
									newSdTicks = Side.S; // Меняется сторона для размещения результата - по умолчанию принимается сторона размещения условной обозначения при другой ориентации
								}
							}

							// Ends and side are stored together before OnPointChange, because
							// OnPointChange reads TicksRect.
							m_ptLT = pt1;
							m_ptRB = pt2;
							m_sideTicks = newSdTicks;

							OnPointChange(); // Обязательное обновление
						}
					}
				}
			}
		}
		
		public bool SetEndPoints( PointF ptLT, PointF ptRB, Side sdTicks ) // Задание координат концевых точек отрезка + принудительная установка положения осевой линии + стороны для расположения рисок
		{
			bool bSetted = false;

			double fLimitationValue = Auxi_Geometry.Distance( ptLT, ptRB );

			if ( fLimitationValue >= minLength )
			{
				// The side must match the orientation: W or E for a vertical line, N or S for a
				// horizontal one. Otherwise nothing changes and false is returned. Unlike
				// EndPoints, the ends are stored in the order given, without sorting.
				if ( ptLT.X == ptRB.X && ( sdTicks == Side.W || sdTicks == Side.E ) ||
					ptLT.Y == ptRB.Y && ( sdTicks == Side.N || sdTicks == Side.S ) )
				{
					m_ptLT = ptLT;
					m_ptRB = ptRB;
					m_sideTicks = sdTicks;

					OnPointChange(); // Обязательное обновление

					bSetted = true;
				}
			}

			return bSetted;
		}

		public static int MinimumLength // Минимальная длина, которую допускает изменить данный объект
		{
			get
			{
				return minLength;
			}
		}

		public float LineLength // Длина обеих проекций линии
		{
			get
			{
				// The line is horizontal or vertical, so its larger projection equals its length.
				return Math.Max( Math.Abs( m_ptLT.X - m_ptRB.X ), Math.Abs( m_ptLT.Y - m_ptRB.Y ) );
			}
		}

		// Параметры оттисовки основных отметок шкалы (обозначений равномерной дискретизации)
		//

		public LineDir LineDirection
		{
			get
			{
				// The orientation is derived from the ends: equal X means vertical.
				if ( m_ptLT.X == m_ptRB.X )
					return LineDir.Ver;
				else
					return LineDir.Hor;
			}
		}

		public RectangleF TicksRect // Координаты прямоугольника, который описывает риски, расширяя соответствующую сторону родительского прямоугольника
		{ // Привязка всегда выполняется по левой или верхней координатам
			get
			{
				// Example: a horizontal line at y 100 from x 50 to 250, with ticks on side N and
				// length 6, gives a rectangle from (50, 94) to (250, 100). On a vertical line any
				// side other than W is treated as E; on a horizontal line any side other than N is
				// treated as S.
				if ( m_ptLT.X == m_ptRB.X )
				{
					if ( m_sideTicks == Side.W )
						return RectangleF.FromLTRB( m_ptLT.X - m_nTicksLen, m_ptLT.Y, 
							m_ptLT.X, m_ptRB.Y );
					else // if ( m_sideTicks == Side.E )
						return RectangleF.FromLTRB( m_ptLT.X, m_ptLT.Y, m_ptLT.X + m_nTicksLen, 
							m_ptRB.Y );
				}
				else if ( m_sideTicks == Side.N )
					return RectangleF.FromLTRB( m_ptLT.X, m_ptLT.Y - m_nTicksLen, 
						m_ptRB.X, m_ptRB.Y );
				else // if ( m_sideTicks == Side.S )
					return RectangleF.FromLTRB( m_ptLT.X, m_ptLT.Y, m_ptRB.X, 
						m_ptRB.Y + m_nTicksLen );
			}
		}
		public void FlipTicks()
		{
			Auxi_Common.Flip( ref m_sideTicks );

			DefineCover(); // Необходимое обновление
			CommentsNotification(); // TicksRect изменился
		}
		public Side TicksSide
		{
			get
			{
				return m_sideTicks;
			}
			set
			{
				if ( this.LineDirection == LineDir.Hor && ( value == Side.N || value == Side.S ) ||
					this.LineDirection == LineDir.Ver && ( value == Side.E || value == Side.W ) )
				{
					m_sideTicks = value;

					DefineCover(); // Обязательное обновление
					CommentsNotification();
				}
			}
		}
		public int TicksLength
		{
			get
			{
				return m_nTicksLen;
			}
			set
			{
				// Out-of-range tick lengths are ignored, not clamped. After a change, the sub-tick
				// length is shortened where needed to stay at least 2 below the new tick length.
				if ( minLengthTicks <= value && value <= maxLengthTicks )
				{
					m_nTicksLen = value;
					m_nSubTicksLen = Math.Min( m_nSubTicksLen, m_nTicksLen - MinimumDifferenceTicksSubticks );

					DefineCover(); // Особенность длины деления заключается в том, что она влияет на TicksRect, в отличие от подотметок деления или толщины линии, что и требует необходимой коррекции
					CommentsNotification();
				}
			}
		}
		public int SubTicksLength
		{
			get
			{
				return m_nSubTicksLen;
			}
			set
			{
				// Sub-ticks are clamped to the range 3 to (tick length - 2). Tick length is at
				// least 6, so the upper bound is at least 4 and the range is never empty. Example:
				// ticks of 6 allow sub-ticks of 3 or 4, and a request of 10 gives 4.
				m_nSubTicksLen = Math.Min( Math.Max( minLengthSubTicks, value ), m_nTicksLen - minDifferenceTicksSubticks );
			}
		}

		public static int MinimumTicksLength
		{
			get
			{
				return minLengthTicks;
			}
		}
		public static int MaximumTicksLength
		{
			get
			{
				return maxLengthTicks;
			}
		}
		public static int MinimumSubTicksLength
		{
			get
			{
				return minLengthSubTicks;
			}
		}
		public static int MinimumDifferenceTicksSubticks
		{
			get
			{
				return minDifferenceTicksSubticks;
			}
		}

		public RectangleF Frame // Координаты прямоугольника, охватывающего отметки и числа
		{
			get
			{
				return m_frame;
			}
		}
		public RectangleF RectAround // Координаты прямоугольника всего объекта - линии шкалы, всех надписей и комментариев
		{
			get
			{
				// The rectangle is rebuilt on every call, measuring every shown label, so it
				// reflects the current labels and comments.
				CalcFrames();
				return m_rcWithComments;
			}
		}
		
		// Параметры отрисовки подотметок деления
		//
		public int SubIntervals
		{
			get
			{
				return m_nSubIntervals;
			}
			set
			{
				// The count is clamped to 1..10. A value of 1 means Draw shows no sub-ticks.
				m_nSubIntervals = Math.Min( Math.Max( minSubIntervals, value ), maxSubIntervals );
			}
		}
		public static int MinimumSubIntervals
		{
			get
			{
				return minSubIntervals;
			}
		}
		public static int MaximumSubIntervals
		{
			get
			{
				return maxSubIntervals;
			}
		}

		public Color LineColor
		{
			get
			{
				return m_pen.Color;
			}
			set
			{
				m_pen.Color = value;
			}
		}
				
		// Параметры отображения числовых обозначений
		//	
		public bool ShowNumberLT
		{
			get
			{
				return m_bShow_LT;
			}
			set
			{
				m_bShow_LT = value;
			}
		}
		public bool ShowNumberRB
		{
			get
			{
				return m_bShow_RB;
			}
			set
			{
				m_bShow_RB = value;
			}
		}
		public bool ShowNumbersInner
		{
			get
			{
				return m_bShow_Inner;
			}
			set
			{
				m_bShow_Inner = value;
			}
		}
		public Font Font
		{
			get
			{
				return m_fntNumbers;
			}
			set
			{
				m_fntNumbers = value;
			}
		}
		public Color TextColor
		{
			get
			{
				return m_clrNumbers;
			}
			set
			{
				m_clrNumbers = value;
			}
		}
		public TextBasis TextBasis
		{
			get
			{
				return m_basisText;
			}
			set
			{
				m_basisText = value;
				DefineCover();
			}
		}
		public void TextPositioning( double angleToTextBasis, double distToTextBasis, TextBasis basis_txt )
		{
			m_angleToTextBasis = angleToTextBasis;
			m_distToTextBasis = distToTextBasis;
			m_basisText = basis_txt;

			DefineCover();
		}
		public double AngleToTextBasis
		{
			get
			{
				return m_angleToTextBasis;
			}
		}
		public double DistanceToTextBasis
		{
			get
			{
				return m_distToTextBasis;
			}
		}
		public double TextAngle
		{
			get
			{
				return m_angleText;
			}
			set
			{
				m_angleText = value;
				DefineCover();
			}
		}
		public void FlipNumbers()
		{
			// This moves the labels to the other side of the line. For a horizontal line the angle
			// is negated. For a vertical line it is reflected across the vertical as π - θ or -π -
			// θ, which keeps its sign. Example: 0 becomes π and -π/4 becomes -3π/4.
			m_basisText = Auxi_Common.MirrorBasicPoint( m_basisText, LineDirection );

			if ( LineDirection == LineDir.Hor )
			{
				m_angleToTextBasis = -m_angleToTextBasis;
			}
			else
			{
				if ( m_angleToTextBasis >= 0 )
				{
					m_angleToTextBasis = Math.PI - m_angleToTextBasis;
				}
				else // ( m_angleToTextBasis < 0 )
				{
					m_angleToTextBasis = - Math.PI - m_angleToTextBasis;
				}
			}

			m_angleText = -m_angleText;
		}
		public string ValuesFormat
		{
			get
			{
				return m_formatValues;
			}
			set
			{
				// A format not found in Auxi_Convert.valueformats is ignored, and the old format
				// stays.
				foreach ( string str in Auxi_Convert.valueformats )
				{
					if ( str == value )
					{
						m_formatValues = value;
						return;
					}
				}
			}
		}
		
		// Работа с комментариями
		//
		public List<Comment_toRectangle_Uni> Comments
		{
			get
			{
				return m_comments;
			}
		}
		public bool CommentsVisibility
		{
			set
			{
				foreach ( Comment_toRectangle_Uni cmnt in m_comments )
				{
					cmnt.Visible = value;
				}
			}
		}
		public bool ExistVisibleComments
		{
			get
			{
				foreach ( Comment_toRectangle_Uni cmnt in m_comments )
				{
					if ( cmnt.Visible == true )
					{
						return true;
					}
				}
					  
				return false;
			}
		}
		public bool ExistHiddenComments
		{ 
			get
			{
				foreach ( Comment_toRectangle_Uni cmnt in m_comments )
				{
					if ( cmnt.Visible == false )
					{
						return true;
					}
				}

				return false;
			}
		}
		public void AddComment( Comment_toRectangle_Uni cmnt ) // Без проверок
		{
			if ( cmnt != null )
			{
				// The comment receives the scale's ID, TicksRect and limit area before it is added
				// to the list.
				cmnt.ParentID = this.ID;
				cmnt.ParentRect = this.TicksRect; // Привязка к области, связанной с линией
				cmnt.AreaOfLimit = this.AreaOfLimit;
				m_comments.Add( cmnt );
			}
		}
		public void AddComment( double xcoef, double ycoef, string txt, Font fnt, double ang_Deg, Color clr )
		{
			// Null or empty text adds nothing. The TicksRect passed to the constructor serves as
			// the comment's parent rectangle.
			if ( string.IsNullOrEmpty( txt ) == false )
			{
				Comment_toRectangle_Uni cmnt = new Comment_toRectangle_Uni( m_form, m_supervisor, this.TicksRect, xcoef, ycoef, txt, fnt, ang_Deg, clr, AreaOfLimit );
				cmnt.ParentID = this.ID;
				m_comments.Add( cmnt );
			}
		}
		public void InsertComment( int iPos, Comment_toRectangle_Uni cmnt )
		{
			if ( cmnt != null )
			{
				// iPos is clamped to 0..Count, so any index is accepted.
				iPos = Math.Min( Math.Max( 0, iPos ), m_comments.Count );
				
				cmnt.ParentID = this.ID;
				cmnt.ParentRect = this.TicksRect;
				cmnt.AreaOfLimit = this.AreaOfLimit;
				m_comments.Insert( iPos, cmnt );
			}
		}
		public void InsertComment( int iPos, PointF pt, TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr )
		{
			// Расчёт точки привязки
			//
			Graphics grfx = m_form.CreateGraphics();
			PointF[] vertexes;
			Auxi_Drawing.Text( grfx, txt, fnt, Auxi_Convert.DegreeToRadian( ang_Deg ), clr, pt, basis_txt, out vertexes );
			grfx.Dispose();

			// Получение из результирующих данных
			double xcoef;
			double ycoef;

			Auxi_Geometry.CoefficientsByLocation( TicksRect, vertexes[ 4 ], out xcoef, out ycoef );

			Comment_toRectangle_Uni cmnt = new Comment_toRectangle_Uni( m_form, m_supervisor, TicksRect, xcoef, ycoef, txt, fnt, ang_Deg, clr, AreaOfLimit );
			this.InsertComment( iPos, cmnt );
		}
		public void RemoveComment( int iComment )
		{
			if ( 0 <= iComment && iComment < m_comments.Count )
			{
				m_comments.RemoveAt( iComment );
			}
		}
		public void HideComment( int iComment )
		{
			if ( 0 <= iComment && iComment < m_comments.Count )
			{
				m_comments[ iComment ].Visible = false;
			}
		}
		public int CommentOrderByID( long idComment )
		{
			int iPos;

			// The search runs from the end, so when IDs repeat the last match is returned.
			for ( iPos = m_comments.Count - 1; iPos >= 0; --iPos )
			{
				if ( m_comments[ iPos ].ID == idComment )
				{
					break;
				}
			}

			return iPos; // -1 при неудаче и корректный индекс при успехе
		}

		// Работа с неизменяемыми параметрами
		// 

		public Immutable ImmutableParams
		{
			get
			{
				return m_immutableParams;
			}
			set
			{
				m_immutableParams = value;
			}
		}

		// Вспомогательные локальные функции, используемые при корректировках
		//

		private double CoorToValue( float coor ) // Перерасчёт величины из координаты
		{
			double fVal = 0.0;

			// Returns 0 when the line is neither vertical nor horizontal.
			if ( m_ptLT.X == m_ptRB.X ) // Вертикальная линия
			{
				fVal = Auxi_Geometry.CoorToVal_Linear( m_ptLT.Y, m_ptRB.Y, m_fLT, m_fRB, coor );
			}
			else if ( m_ptLT.Y == m_ptRB.Y ) // Горизонтальная линия
			{
				fVal = Auxi_Geometry.CoorToVal_Linear( m_ptLT.X, m_ptRB.X, m_fLT, m_fRB, coor );
			}
			
			return fVal;
		}

		private float ValueToCoor( double fVal ) // Перерасчёт координаты из величины
		{
			float coor = 0.0f;

			if ( m_ptLT.X == m_ptRB.X ) // Вертикальная линия
			{
				coor = Auxi_Geometry.ValToCoor_Linear( m_ptLT.Y, m_ptRB.Y, m_fLT, m_fRB, fVal );
			}
			else if ( m_ptLT.Y == m_ptRB.Y ) // Горизонтальная линия
			{
				coor = Auxi_Geometry.ValToCoor_Linear( m_ptLT.X, m_ptRB.X, m_fLT, m_fRB, fVal );
			}

			return coor;
		}

		// Команды автоматической корректировки объекта
		// 

		public void Flip() // Перевернуть шкалу на 180 градусов
		{
			PointF ptLocation;

			double newCoefPos;

			// The new coefficient mirrors the position across the parent rectangle. Examples: 0.2
			// gives 0.8; any value from -1 to 0 gives 1; values from 1 up to 2 give 0; -1.5 gives
			// 1.5; 3 gives -3.
			if ( m_coefPosition < -1 )
			{
				newCoefPos = -m_coefPosition;
			}
			else if ( m_coefPosition <= 0 )
			{
				newCoefPos = 1;
			}
			else if ( m_coefPosition >= 2 )
			{
				newCoefPos = -m_coefPosition;
			}
			else if ( m_coefPosition >= 1 )
			{
				newCoefPos = 0;
			}
			else
			{
				newCoefPos = 1 - m_coefPosition;
			}

			// Смещение в положение, определяемое нормированным коэффициентом
			//
			if ( this.LineDirection == LineDir.Ver )
			{
				ptLocation = Auxi_Geometry.LocationByCoefficients( m_rcParent, newCoefPos, 0 );
				// The offset is truncated to whole pixels. Move then recalculates m_coefPosition
				// from the place actually reached, so it can differ slightly from newCoefPos.
				this.Move( (int)( ptLocation.X - m_ptLT.X ), 0 );
			}
			else
			{
				ptLocation = Auxi_Geometry.LocationByCoefficients( m_rcParent, 0, newCoefPos );
				this.Move( 0, (int)( ptLocation.Y - m_ptLT.Y ) );
			}

			this.FlipNumbers(); // Важно соблюдать порядок: сначала - числа, а затем - риски, т.к. FlipTicks формирует необходимое обновление, которое не выполняется методом FlipNumbers()
			this.FlipTicks();

			// Перенос всех комментариев
			//
			foreach ( Comment_toRectangle_Uni cmnt in m_comments )
			{
				// Each comment is rebound to the flipped TicksRect before it is mirrored.
				cmnt.ParentRect = TicksRect;

				if ( this.LineDirection == LineDir.Ver ) // После FlipTicks() - т.к. используется их обновлённое состояние
				{
					cmnt.Mirror_Hor();
				}
				else
				{
					cmnt.Mirror_Ver();
				}
			}

			DefineCover(); // Обновление (выполняется необходимое обновление при построении деления в соответствии с длиной)
		}

		// Параметры для установки корректировки положения графического объекта пользователем
		// 

		public Form_Tuning_ScaleLinearHor_Uni HorParamsForm
		{
			get
			{
				return m_formHorParams;
			}
			set
			{
				m_formHorParams = value;
			}
		}
		public Form VerParamsForm
		{
			get
			{
				return m_formVerParams;
			}
			set
			{
				m_formVerParams = value;
			}
		}

		public void Modify( EventHandler onChanged, Point ptScreen )
		{
			switch ( LineDirection )
			{
				case LineDir.Hor:
					// A new dialog opens only while the matching field is null; the field itself
					// is filled through HorParamsForm or VerParamsForm.
					if ( m_formHorParams == null )
					{
						Form_Tuning_ScaleLinearHor_Uni frmHor = new Form_Tuning_ScaleLinearHor_Uni( this, ptScreen );
						frmHor.Owner = this.ParentForm;
						if ( onChanged != null )
						{
							frmHor.Changed += new EventHandler( onChanged );
						}
						frmHor.Show();
					}
					break;
				case LineDir.Ver:
					if ( m_formVerParams == null )
					{
						Form_Tuning_ScaleLinearVer_Uni frmVer = new Form_Tuning_ScaleLinearVer_Uni( this, ptScreen );
						frmVer.Owner = this.ParentForm;
						if ( onChanged != null )
						{
							frmVer.Changed += new EventHandler( onChanged );
						}
						frmVer.Show();
					}
					break;
				default:
					break;
			}
		}
		public void CloseTuningForm()
		{
			if ( m_formHorParams != null )
			{
				m_formHorParams.Close();
				// The field is cleared after Close so that Modify can open a new dialog later.
				m_formHorParams = null;
			}
			if ( m_formVerParams != null )
			{
				m_formVerParams.Close();
				m_formVerParams = null;
			}
		}

		// Координаты точек деления
		// 
		public int TicksNumber // Число точек деления
		{
			get
			{
				return m_fGrid.Count;
			}
		}
		public PointF[] TickPoints // Координаты точек деления
		{
			get
			{
				// Returns null rather than an empty array when the grid is empty.
				if ( this.TicksNumber > 0 )
				{
					int N = m_fGrid.Count;
					PointF[] points = new PointF [ N ];

					for ( int i = 0; i < N; ++i )
					{
						points[ i ] = Auxi_Geometry.ValToCoor_Linear( m_ptLT, m_ptRB, m_fLT, m_fRB, m_fGrid[ i ] );
					}

					return points;
				}
				else
				{
					return null;
				}
			}
		}

		// Вывод объекта в окно
		// 
		public void Draw( Graphics grfx )
		{
			if ( Visible == true && VisibleAsMember == true )
			{
				// The scale is clipped to the limit area only when one is set. The clip is reset
				// at the end in either case.
				if ( AreaOfLimit != RectangleF.Empty )
				{
					grfx.SetClip( AreaOfLimit );
				}

				// Отображение осевой линии
				//
				grfx.DrawLine( m_pen, m_ptLT, m_ptRB );

				// Обозначения основных отметок разметки, присоединённые к осевой линии
				//
				float coorTicks = 0.0f;

				if ( this.LineDirection == LineDir.Ver )
				{
					coorTicks = TicksSide == Side.E ? 
						m_ptLT.X + TicksLength : m_ptLT.X - TicksLength;
					// Full ticks at both ends are always drawn, because the grid never contains
					// the end values.
					grfx.DrawLine( m_pen, m_ptLT.X, m_ptLT.Y, coorTicks, m_ptLT.Y );
					grfx.DrawLine( m_pen, m_ptRB.X, m_ptRB.Y, coorTicks, m_ptRB.Y );
				}
				else
				{
					coorTicks = TicksSide == Side.S ? 
						m_ptLT.Y + TicksLength : m_ptLT.Y - TicksLength;
					grfx.DrawLine( m_pen, m_ptLT.X, m_ptLT.Y, m_ptLT.X, coorTicks );
					grfx.DrawLine( m_pen, m_ptRB.X, m_ptRB.Y, m_ptRB.X, coorTicks );
				}

				// Отображение обозначений деления
				//
				PointF[] ticks = new PointF[2]{ new PointF(0, 0), new PointF(0, 0) };
				if ( TicksNumber > 0 )
				{
					ticks = TickPoints; // Рассчитываем и получаем координаты

					// Отображение отметок основных интервалов
					//
					if ( this.LineDirection == LineDir.Ver )
					{
						for ( int i = 0; i < ticks.Length; ++i )
						{
							grfx.DrawLine( m_pen, ticks[ i ].X, ticks[ i ].Y, coorTicks, ticks[ i ].Y );
						}
					}
					else
					{
						for ( int i = 0; i < ticks.Length; ++i )
						{
							grfx.DrawLine( m_pen, ticks[ i ].X, ticks[ i ].Y, ticks[ i ].X, coorTicks );
						}
					}
				}

				// Отображение подотметок всех интервалов
				//
				if ( TicksNumber > 0 && SubIntervals > 1 )
				{
					// Sub-ticks are spaced at the grid step divided by the sub-interval count.
					// Example: a step of 50 with 5 sub-intervals gives a sub-tick every 10.
					double subDelta = m_fGridStep / this.SubIntervals;
					double low = Math.Min( m_fLT, m_fRB );
					double high = Math.Max( m_fLT, m_fRB );

					if ( this.LineDirection == LineDir.Ver )
					{
						float coorSubTicks = TicksSide == Side.E ? 
							m_ptLT.X + SubTicksLength : m_ptLT.X - SubTicksLength;

						// Отображение подотметок основных интервалов
						//
						for ( int i = 0; i < TicksNumber - 1; ++i ) // Подотметки между соседними точками деления
						{
							for ( int j = 1; j < SubIntervals; ++j )
							{
								double val = m_fGrid[ i ] + j * subDelta;

								PointF pt = Auxi_Geometry.ValToCoor_Linear( m_ptLT, m_ptRB, m_fLT, m_fRB, val );

								grfx.DrawLine( m_pen, pt.X, pt.Y, coorSubTicks, pt.Y );
							}
						}

						// Отображение подотметок после последней точки деления
						//
						for ( int j = 1; j < SubIntervals; ++j )
						{
							// Sub-ticks past the last grid value continue toward the end of the
							// scale and stop before reaching it; the end itself carries a full
							// tick.
							double val = m_fGrid[ TicksNumber - 1 ] + j * subDelta;

							if ( val >= high ) // Выход за последнюю границу - можно не вычислять дополнительные
							{
								break;
							}

							PointF pt = Auxi_Geometry.ValToCoor_Linear( m_ptLT, m_ptRB, m_fLT, m_fRB, val );

							grfx.DrawLine( m_pen, pt.X, pt.Y, coorSubTicks, pt.Y );
						}

						// Отображение подотметок перед первой точкой деления
						//
						for ( int j = 1; j < SubIntervals; ++j )
						{
							double val = m_fGrid[ 0 ] - j * subDelta;

							if ( val <= low ) // Выход за первую границу - можно не вычислять дополнительные
							{
								break;
							}

							PointF pt = Auxi_Geometry.ValToCoor_Linear( m_ptLT, m_ptRB, m_fLT, m_fRB, val );

							grfx.DrawLine( m_pen, pt.X, pt.Y, coorSubTicks, pt.Y );
						}
					}
					else
					{
						float coorSubTicks = TicksSide == Side.S ? 
							m_ptLT.Y + SubTicksLength : m_ptLT.Y - SubTicksLength;

						// Отображение подотметок основных интервалов
						//
						for ( int i = 0; i < TicksNumber - 1; ++i ) // Подотметки между соседними точками деления
						{
							for ( int j = 1; j < SubIntervals; ++j )
							{
								double val = m_fGrid[ i ] + j * subDelta;

								PointF pt = Auxi_Geometry.ValToCoor_Linear( m_ptLT, m_ptRB, m_fLT, m_fRB, val );

								grfx.DrawLine( m_pen, pt.X, pt.Y, pt.X, coorSubTicks );
							}
						}

						// Отображение подотметок после последней точки деления
						//
						for ( int j = 1; j < SubIntervals; ++j )
						{
							double val = m_fGrid[ TicksNumber - 1 ] + j * subDelta;

							if ( val >= high ) // Выход за последнюю границу - можно не вычислять дополнительные
							{
								break;
							}

							PointF pt = Auxi_Geometry.ValToCoor_Linear( m_ptLT, m_ptRB, m_fLT, m_fRB, val );

							grfx.DrawLine( m_pen, pt.X, pt.Y, pt.X, coorSubTicks );
						}

						// Отображение подотметок перед первой точкой деления
						//
						for ( int j = 1; j < SubIntervals; ++j )
						{
							double val = m_fGrid[ 0 ] - j * subDelta;

							if ( val <= low ) // Выход за первую границу - можно не вычислять дополнительные
							{
								break;
							}

							PointF pt = Auxi_Geometry.ValToCoor_Linear( m_ptLT, m_ptRB, m_fLT, m_fRB, val );

							grfx.DrawLine( m_pen, pt.X, pt.Y, pt.X, coorSubTicks );
						}
					}
				}

				// Отображение числовых обозначений
				//
				string strVal;
				PointF ptNumbers;
				if ( m_bShow_LT == true  )
				{
					double fVal = ValueLT;
					strVal = fVal.ToString( m_formatValues );
					ptNumbers = Auxi_Geometry.PointToPoint( m_ptLT, m_angleToTextBasis, m_distToTextBasis );
					Auxi_Drawing.Text( grfx, strVal, m_fntNumbers, m_angleText, m_clrNumbers, ptNumbers, m_basisText );
				}
				if ( m_bShow_RB == true  )
				{
					double fVal = ValueRB;
					strVal = fVal.ToString( m_formatValues );
					ptNumbers = Auxi_Geometry.PointToPoint( m_ptRB, m_angleToTextBasis, m_distToTextBasis );
					Auxi_Drawing.Text( grfx, strVal, m_fntNumbers, m_angleText, m_clrNumbers, ptNumbers, m_basisText );
				}
				if ( m_bShow_Inner == true  && (TicksNumber > 0))
				{
					for ( int i = 0; i < m_fGrid.Count; ++ i )
					{
						strVal = m_fGrid[ i ].ToString( m_formatValues );
						// Here ticks holds TickPoints in the same order as m_fGrid, because this
						// branch requires at least one grid value.
						ptNumbers = Auxi_Geometry.PointToPoint( ticks[ i ], m_angleToTextBasis, m_distToTextBasis );
						Auxi_Drawing.Text( grfx, strVal, m_fntNumbers, m_angleText, m_clrNumbers, ptNumbers, m_basisText );
					}
				}

				// Надписи к линии
				// 
				for ( int i = m_comments.Count - 1; i >= 0; --i )
				{
					Comment_toRectangle_Uni cmnt = m_comments[ i ];

					// Comments are drawn from last to first, so the first comment in the list ends
					// up on top.
					if ( cmnt.Visible == true && cmnt.VisibleAsMember == true )
					{
						Auxi_Drawing.Text( grfx, cmnt.Text, cmnt.Font, cmnt.Angle, cmnt.Color, cmnt.AnchorPoint, cmnt.TextBasis );
					}
				}

				grfx.ResetClip();
			}
		}
		public void IntoMover( Mover mvr, int iPos )
		{
			if ( this.Visible == true )
			{
				// iPos may equal mvr.Count, which appends. Any value outside 0..Count inserts
				// nothing, and a hidden scale is never inserted.
				if ( iPos < 0 || mvr.Count < iPos )
				{
					return;
				}

				mvr.Insert( iPos, this ); // Вставка в позицию, указанную в параметрах

				// Each visible comment is inserted at iPos and pushes the earlier insertions down.
				// At the end the comments stand in their list order ahead of the scale. Example:
				// comments A and B at iPos 3 end with A at 3, B at 4 and the scale at 5.
				for ( int i = m_comments.Count - 1; i >= 0; --i )
				{
					if ( m_comments[ i ].Visible == true )
					{
						mvr.Insert( iPos, m_comments[ i ] ); // Вставка в позицию идущую	следом за индексом указанной позиции объекта
					}
				}
			}
		}
		
		// Непосредственно перемещение и определение его параметров 
		// 

		protected void AdjustCursorPosition( PointF pt )
		{
			// Tracing is switched off only for the cursor jump, so the jump itself is not traced.
			m_supervisor.MouseTraced = false;
			Cursor.Position = m_form.PointToScreen( Point.Round( pt ) );
			m_supervisor.MouseTraced = true;
		}

		public override void DefineCover() // Особое внешнее отображение элемента под курсором: определение собственных областей вне активных зон объекта
		{
			Cursor curs;

			if ( Movable == false )
			{
				// The cursor shows the only direction the scale can move: vertical for a
				// horizontal line, horizontal for a vertical one.
				curs = ( this.LineDirection == LineDir.Hor ? Cursors.NoMoveVert : Cursors.NoMoveHoriz );
			}
			else
			{
				curs = ( this.LineDirection == LineDir.Hor ? Cursors.SizeNS : Cursors.SizeWE );
			}

			// Frames are recalculated first because the body node covers Frame.
			CalcFrames();
			int N = Node_Body + 1;
			CoverNode[] mvNodes = new CoverNode[ N ];
			// Nodes 0 to 3 come from the limit area. The body is node Node_Body, so the array has
			// Node_Body + 1 items.
			Auxi_Common.Nodes_Rectangle_TransparentAround( mvNodes, m_rcLimit );
			mvNodes[ Node_Body ] = new CoverNode( Node_Body, Frame, curs ); // Body

			cover = new Cover( mvNodes );

			if ( TransparentForMover == true )
			{
				cover.SetBehaviour( Behaviour.Transparent );
			}
		}
		/// <summary>
		/// Index of the body node; the nodes below it come from the limit area.
		/// </summary>
		public static int Node_Body = 4;

		public void Press( Point ptMouse, MouseButtons catcher, int iNode )
		{
			if ( catcher == MouseButtons.Left )
			{
				// Only a left-button press records the point that MoveNode uses to pin the cursor.
				ptPressed = ptMouse; // Укачзания позиции курсора
			}
		}
		public override void Move( int dx, int dy )
		{
			if ( this.LineDirection == LineDir.Hor ) // Горизонтальная линия перемещается только по вертикали
			{
				// A horizontal line moves only vertically, so any dx passed in is dropped.
				dx = 0;

				m_ptLT.Y += dy;
				m_ptRB.Y += dy;

				// The frames are shifted along with the line instead of being recomputed, so a
				// drag does no text measuring.
				m_frame.Y += dy;
				m_rcWithComments.Y += dy;

				// The coefficient is recalculated from the new place, so a later change of
				// RelatedRect, or a Flip, starts from where the line now is.
				m_coefPosition = Auxi_Geometry.CoefficientByCoor( m_rcParent.Top, m_rcParent.Bottom, m_ptLT.Y ); // Обновление указанного параметра!
			}
			else // Вертикальная линия перемещается только по горизонтали
			{
				dy = 0;

				m_ptLT.X += dx;
				m_ptRB.X += dx;

				m_frame.X += dx;
				m_rcWithComments.X += dx;

				m_coefPosition = Auxi_Geometry.CoefficientByCoor( m_rcParent.Left, m_rcParent.Right, m_ptLT.X ); // Обновление указанного параметра!
			}

			this.CommentsNotification();
		}
		public override bool MoveNode( int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher )
		{
			bool moved = false;

			if ( catcher == MouseButtons.Left )
			{
				if ( Movable == true )
				{
					if ( this.LineDirection == LineDir.Hor )
					{
						// The cursor is pinned to the X of the press point, so it stays over the
						// line while only Y follows the mouse.
						AdjustCursorPosition( new PointF( ptPressed.X, ptMouse.Y ) );
						Move( 0, dy );
					}
					else // if ( this.LineDirection == LineDir.Ver )
					{
						AdjustCursorPosition( new PointF( ptMouse.X, ptPressed.Y ) );
						Move( dx, 0 );
					}
					moved = true;
				}
				else
				{
					// An immovable scale keeps returning the cursor to the point where the button
					// was pressed.
					AdjustCursorPosition( ptPressed );
				}
			}

			return moved;
		}

		// Работа с реестром
		//

		public void IntoRegistry( Microsoft.Win32.RegistryKey regkey, string strAdd )
		{
			try
			{
				Microsoft.Win32.RegistryKey rk = regkey;
				string mvrParentID = nameMain + strAdd;

				// The count of 45 items and their order form the stored layout. FromRegistry reads
				// the items by fixed index, so both sides must change together.
				string[] sValues = new string[ 45 ] {
					m_version.ToString(),
					RelatedRect.X.ToString(), RelatedRect.Y.ToString(), RelatedRect.Width.ToString(), RelatedRect.Height.ToString(),
					( (int)( this.LineDirection ) ).ToString(),
					PositionCoefficient.ToString(),
					ValueLT.ToString(), ValueRB.ToString(), GridStep.ToString(), 
					m_angleToTextBasis.ToString(), m_distToTextBasis.ToString(), ( (int)( m_basisText ) ).ToString(), m_angleText.ToString(),
					m_rcLimit.Left.ToString(), m_rcLimit.Top.ToString(), m_rcLimit.Width.ToString(), m_rcLimit.Height.ToString(),
					( (int)( TicksSide ) ).ToString(),
					TicksLength.ToString(),
					SubTicksLength.ToString(),
					SubIntervals.ToString(),
					LineColor.A.ToString(),
					LineColor.R.ToString(), LineColor.G.ToString(), LineColor.B.ToString(),
					ShowNumberLT.ToString(), ShowNumbersInner.ToString(), ShowNumberRB.ToString(),
					Font.Name.ToString(), Font.SizeInPoints.ToString(), ( (int)( Font.Style ) ).ToString(),
					TextColor.A.ToString(), TextColor.R.ToString(), TextColor.G.ToString(), TextColor.B.ToString(),
					ValuesFormat,
					( (int)( ImmutableParams ) ).ToString(),
					m_comments.Count.ToString(),
					ID.ToString(),
					ParentID.ToString(), 
					Movable.ToString(), Visible.ToString(), VisibleAsMember.ToString(), TransparentForMover.ToString()
				};

				// Numbers are written with the current culture's formatting, and FromRegistry
				// parses them back the same way.
				rk.SetValue( mvrParentID, sValues, Microsoft.Win32.RegistryValueKind.MultiString );

				// Комментарии
				//
				for ( int i = 0; i < m_comments.Count; ++i )
				{
					m_comments[ i ].IntoRegistry( regkey, nameMain + strAdd + "_comment_" + i.ToString() );
				}
			}
			catch
			{
			}
		}
		public static Scale_Linear_Uni FromRegistry( Form frm, Mover mvr, Microsoft.Win32.RegistryKey regkey, string strAdd )
		{
			try
			{
				string[] sValues = (string[])( regkey.GetValue( nameMain + strAdd ) );

				if ( frm == null || mvr == null || 
					sValues == null || sValues.Length != 45 )
				{
					return null;
				}

				// Only data written with version 823 is accepted, and this literal must match
				// m_version.
				if ( Convert.ToInt32( sValues[ 0 ] ) != 823 )
				{
					return null;
				}

				Scale_Linear_Uni axis = null;

				axis = new Scale_Linear_Uni( frm, mvr, 
					Auxi_Convert.ToRectangleF( sValues, 1 ), 
					(LineDir)( Convert.ToInt32( sValues[ 5 ] ) ), 
					Convert.ToDouble( sValues[ 6 ] ),
					Convert.ToDouble( sValues[ 7 ] ), Convert.ToDouble( sValues[ 8 ] ), Convert.ToDouble( sValues[ 9 ] ), 
					Convert.ToDouble( sValues[ 10 ] ), Convert.ToDouble( sValues[ 11 ] ), (TextBasis)( Convert.ToInt32( sValues[ 12 ] ) ), Convert.ToDouble( sValues[ 13 ] ),
					Auxi_Convert.ToRectangleF( sValues, 14 ) );

				if ( axis == null )
				{
					return null;
				}

				// The order here is the same as in CopyLineParams: side, then tick length, then
				// sub-tick length, because each setter depends on the value set before it.
				axis.TicksSide = (Side)( Convert.ToInt32( sValues[ 18 ] ) );
				axis.TicksLength = Convert.ToInt32( sValues[ 19 ] );
				axis.SubTicksLength = Convert.ToInt32( sValues[ 20 ] );
				axis.SubIntervals = Convert.ToInt32( sValues[ 21 ] );
				axis.LineColor = Auxi_Convert.ToColor( sValues, 22 );

				axis.ShowNumberLT = Convert.ToBoolean( sValues[ 26 ] );
				axis.ShowNumbersInner = Convert.ToBoolean( sValues[ 27 ] );
				axis.ShowNumberRB = Convert.ToBoolean( sValues[ 28 ] );

				axis.Font = Auxi_Convert.ToFont( sValues, 29 );
				axis.TextColor = Auxi_Convert.ToColor( sValues, 32 );

				axis.ValuesFormat = sValues[ 36 ];

				axis.ImmutableParams = (Immutable)( Convert.ToInt32( sValues[ 37 ] ) );

				// Комментарии
				//
				int numComments = Convert.ToInt32( sValues[ 38 ] );
				for ( int i = 0; i < numComments; ++i )
				{
					Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromRegistry( frm, mvr, regkey, nameMain + strAdd + "_comment_" + i.ToString() );
					if ( cmnt != null )
					{
						axis.AddComment( cmnt );
					}
					else
					{
						// If any one comment fails to load, the whole scale is discarded.
						return null;
					}				
				}

				// Item 39, the stored ID, is not read back, so the new object keeps its own ID.
				// Movable and the visibility flags are set after the comments are added because
				// their setters pass the values on to the comments.
				axis.ParentID = Convert.ToInt64( sValues[ 40 ] );
				axis.Movable = Convert.ToBoolean( sValues[ 41 ] );
				axis.Visible = Convert.ToBoolean( sValues[ 42 ] );
				axis.VisibleAsMember = Convert.ToBoolean( sValues[ 43 ] );
				axis.TransparentForMover = Convert.ToBoolean( sValues[ 44 ] );

				return axis;
			}
			catch
			{
				return null;
			}
		}

		// Работа с файлом
		// 

		public void IntoFile( BinaryWriter bw )
		{
			try
			{
				// The write order here must match FromFile exactly, because the stream carries no
				// names or markers.
				bw.Write( m_version );

				Auxi_IO.Write_RectangleF( bw, RelatedRect );
				bw.Write( (int)( LineDirection ) );
				bw.Write( PositionCoefficient );
				bw.Write( ValueLT );
				bw.Write( ValueRB );
				bw.Write( GridStep );

				bw.Write( m_angleToTextBasis );
				bw.Write( m_distToTextBasis );
				bw.Write( (int)( m_basisText ) );
				bw.Write( m_angleText );

				Auxi_IO.Write_RectangleF( bw, AreaOfLimit );

				bw.Write( (int)( TicksSide ) );
				bw.Write( TicksLength );
				bw.Write( SubTicksLength );
				bw.Write( SubIntervals );
				Auxi_IO.Write_Color( bw, LineColor );

				bw.Write( ShowNumberLT );
				bw.Write( ShowNumbersInner );
				bw.Write( ShowNumberRB );
				Auxi_IO.Write_Font( bw, Font );
				Auxi_IO.Write_Color( bw, TextColor );
				bw.Write( ValuesFormat );

				bw.Write( (int)( ImmutableParams ) );

				// Комментарии
				//
				bw.Write( m_comments.Count );

				for ( int i = 0; i < m_comments.Count; ++i )
				{
					m_comments[ i ].IntoFile( bw );
				}

				bw.Write( ID );
				bw.Write( ParentID );
				bw.Write( Movable );
				bw.Write( Visible );
				bw.Write( VisibleAsMember );
				bw.Write( TransparentForMover );
			}
			catch
			{
			}

		}
		public static Scale_Linear_Uni FromFile( Form frm, Mover mvr, BinaryReader br )
		{
			try
			{
				int nVersion = br.ReadInt32();

				// The version is read before the other checks, so the stream has advanced 4 bytes
				// even when null is returned.
				if ( frm == null || mvr == null || nVersion != 823 )
				{
					return null;
				}

				Scale_Linear_Uni axis = null;

				axis = new Scale_Linear_Uni( frm, mvr, 
					Auxi_IO.Read_RectangleF( br ), 
					(LineDir)( br.ReadInt32() ), 
					br.ReadDouble(), 
					br.ReadDouble(), br.ReadDouble(), br.ReadDouble(),
					br.ReadDouble(), br.ReadDouble(), (TextBasis)( br.ReadInt32() ), br.ReadDouble(), 
					Auxi_IO.Read_RectangleF( br ) );

				if ( axis == null )
				{
					return null;
				}

				// The order is side, tick length, then sub-tick length, for the same reason as in
				// FromRegistry.
				axis.TicksSide = (Side)( br.ReadInt32() );
				axis.TicksLength = br.ReadInt32();
				axis.SubTicksLength = br.ReadInt32();
				axis.SubIntervals = br.ReadInt32();
				axis.LineColor = Auxi_IO.Read_Color( br );

				axis.ShowNumberLT = br.ReadBoolean();
				axis.ShowNumbersInner = br.ReadBoolean();
				axis.ShowNumberRB = br.ReadBoolean();

				axis.Font = Auxi_IO.Read_Font( br );
				axis.TextColor = Auxi_IO.Read_Color( br );

				axis.ValuesFormat = br.ReadString();

				axis.ImmutableParams = (Immutable)( br.ReadInt32() );

				// Комментарии
				//
				int numComments = br.ReadInt32();

				if ( numComments > 0 )
				{
					for ( int i = 0; i < numComments; ++i )
					{
						Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromFile( frm, mvr, br );

						if ( cmnt != null )
						{
							axis.AddComment( cmnt );
						}
						else
						{
							return null;
						}				
					}
				}

				// This reads and discards the stored ID to keep the stream in step; the new object
				// keeps its own ID.
				br.ReadInt64(); // Для обратной совместимости
				axis.ParentID = br.ReadInt64();
				axis.Movable = br.ReadBoolean();
				// Movable and visibility are set after the comments are added, so their setters
				// reach the comments too.
				axis.Visible = br.ReadBoolean();
				axis.VisibleAsMember = br.ReadBoolean();
				axis.TransparentForMover = br.ReadBoolean();

				return axis;
			}
			catch
			{
				return null;
			}
		}
	}
}

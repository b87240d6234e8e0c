using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A horizontal or vertical numeric scale that keeps its end values, its grid of tick values,
    /// its tick and label settings and its attached comments. Geometry setters keep the line
    /// axis-aligned and at least MinSize pixels long. Value setters reject equal ends.
    /// </summary>
    public class Scale_Numbers : GraphicalObject
    {
        #region ОБЪЯВЛЕНИЕ: КОНСТАНТЫ

        /// <summary>
        /// Prefix of the registry value names. Comments append "_comment_" and their index to the
        /// full name.
        /// </summary>
        private const string nameMain = "Scale_Numbers_";

        #endregion

        #region ОБЪЯВЛЕНИЕ: ПОЛЯ И СВОЙСТВА

        //Ссылка на надформу
        private Form m_form;

        //Ссылка на вкладку, где рисуется сущность
        private TabPage m_tabpage;

        //Объект, рисующий сущность
        private Mover m_supervisor = null;

        // A scale made without a mover (a plot's Scale) is given the one that it is put into.
        protected Mover Supervisor { set { m_supervisor = value; } }

        //Версия
        private int m_version = 801;


        //Область, в которую "упакована" линия со шкалой
        private RectangleF m_rcRelated;
        //Координаты концевых точек линии со шкалой
        private PointF m_ptLT;
        /// <summary>
        /// Invariant: m_ptLT is left of or above m_ptRB, the two share X or Y, and they are at
        /// least MinSize apart. The point setters and EndPoints keep this.
        /// </summary>
        private PointF m_ptRB;
        //Относительная позиция линии со шкалой
        private double m_coefPosition;


        //Величина на левом/верхнем конце линии со шкалой
        private double m_fLT;
        //Величина на правом/нижнем конце линии
        private double m_fRB;
        //Способ продолжения шкалы за концы
        private GridOrigin m_gridOrigin;
        //Шаг линии
        private double m_fGridStep;
        //Величина на первом внутреннем делении
        private double m_fGridStart;
        //Минимум делений между концами линии
        private int m_nMinGridLines;
        //Равенство концевого и ближайшего от него значений при m_bAdjust
        private bool m_bAdjust_LT;
        private bool m_bAdjust_RB;

        //Собственно, величины на делениях: размерность = число рисуемых делений, выбранных в таблице настройки
        //Метод GetGridValues() заполняет массив
        private double[] m_fGridValues;

        //Сторона линии со штрихами
        private Side m_sideTicks;
        //Длина штриха
        private int m_nTicksLen;
        //Длина подштриха
        private int m_nSubTicksLen;
        //Число подделений
        private int m_nSubIntervals;
        //"Вкл"/"Выкл" вывода линии
        private bool m_bShowLine;
        //"Вкл"/"Выкл" Отрисовки внутренних штрихов
        private bool m_bShowTicks_Inner;
        //"Вкл"/"Выкл" Отрисовки концевых штрихов
        private bool m_bShowTicks_End;
        //Цвет линии со штрихами
        private Color m_clrLine;

        //Показывать ли текст на левом/верхнем концевом штрихе
        private bool m_bShowNum_LT;
        //На правом/нижнем
        private bool m_bShowNum_RB;
        //На внутренних
        private bool m_bShowNum_Inner;
        //Шрифт текста
        private Font m_fntNumbers;
        //Цвет текста
        private Color m_clrNumbers;
        //Пара параметров, определяющих положение текста: угол к базовой точке + дистанция от координат штриха
        private double m_angleToTextBasis;
        private double m_distToTextBasis;
        //Угол текста
        private double m_angleTexts;
        //Базовая точка текста
        private TextBasis m_basisTexts;
        //Формат записи величин из перечня поддерживаемых
        private string m_formatValues;


        //Ограничивающий прямоугольник без комментариев
        private RectangleF m_frame;
        //...и с комментариями
        private RectangleF m_frameWithComments;

        //Флаги запрета трансформаций
        private Immutable m_immutableParams;

        //Вектор -- лист комментариев
        private List<CommentToRect> m_comments = new List<CommentToRect>();


        //--------------------------------
        //  Формы настройки параметров
        //--------------------------------

        //Форма для горизонтальной шкалы
        protected Form_Tuning_ScaleNumbersHor m_formHorParams;
        //Форма для вертикальной шкалы
        protected Form_Tuning_ScaleNumbersVer m_formVerParams;

        #endregion

        #region ИНИЦИАЛИЗАЦИЯ

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="frm">Экземпляр формы, на которой рисуется шкала</param>
        /// <param name="mvr">Ссылка на объект, ведущий отрисовку графических примитивов на форме</param>
        /// <param name="fLT">Левая/Верхняя величина на линии</param>
        /// <param name="fRB">Правая/Нижняя величина на линии</param>
        /// <param name="grorigin">Способ построения шага шкалы</param>
        /// <param name="griddef">Шаг линии</param>
        /// <param name="bAdjustLT">Выравнивание левой/верхней величины в таблице отрисовки с ближайшей от нее шагом fGridStep</param>
        /// <param name="bAdjustRB">Выравнивание правой/нижней величины с шагом fGridStep</param>
        /// <param name="rc">Область, в которую "упакована" (PackedIn) линия со шкалой</param>
        /// <param name="coefPos">Положение линии одной из своих координат в рамках области rc</param>
        /// <param name="angleToTextBasis">Угол базовой точки текста (если привязки к линии нет)</param>
        /// <param name="distToTextBasis">Дистанция от базовой точки текста до ближайшей точки линии</param>
        /// <param name="text_basis">Базовая точка текста</param>
        /// <param name="angleText">Угол наклона текстов величин</param>
        public Scale_Numbers(Form frm, Mover mvr,
                             double fLT, double fRB,
                             GridOrigin grorigin, double griddef,
                             bool bAdjustLT, bool bAdjustRB,
                             RectangleF rc, LineDir linedir,
                             double coefPos,
                             double angleToTextBasis, double distToTextBasis,
                             TextBasis text_basis, double angleText)
        {
            //Присвоение главным полям сущности 
            m_form = frm;
            m_supervisor = mvr;
            m_rcRelated = CheckedRectangle(rc);
            m_coefPosition = coefPos;

            // Equal ends cannot define a scale. The default scale -100..200 with step 50 is used
            // instead, and both adjust flags are off.
            if (fLT != fRB)
            {
                m_fLT = fLT;
                m_fRB = fRB;
                m_gridOrigin = grorigin;
                if (grorigin == GridOrigin.ByMinLines)
                {
                    // The count is rounded by Convert.ToInt32, taken as absolute, and raised to at
                    // least 2. For example, 3.6 gives 4 and -1 gives 2.
                    m_nMinGridLines = Math.Max(2, Math.Abs(Convert.ToInt32(griddef)));
                }
                else
                {
                    // The step is never smaller than a fiftieth of the range. For 0..1000 a
                    // requested step of 5 becomes 20, so there are at most about 50 intervals.
                    m_fGridStep = Math.Max(Math.Abs(griddef), Math.Abs((fLT - fRB) / 50));
                }
                m_bAdjust_LT = bAdjustLT;
                m_bAdjust_RB = bAdjustRB;
            }
            else
            {
                m_fLT = -100;
                m_fRB = 200;
                m_gridOrigin = GridOrigin.ByStep;
                m_fGridStep = 50;
                m_nMinGridLines = 7;
                m_bAdjust_LT = false;
                m_bAdjust_RB = false;
            }

            //Физические параметры
            UpdatePhysParams();

            //Параметры линии
            InitialPoints(linedir);

            // A line in the second half of the area (coefficient 0.5 or more) gets ticks on N or
            // W; otherwise they go on S or E.
            if (linedir == LineDir.Hor)
            {
                m_sideTicks = m_coefPosition >= 0.5 ? Side.N : Side.S;
            }
            else
            {
                m_sideTicks = m_coefPosition >= 0.5 ? Side.W : Side.E;
            }

            // Tick length 6 gives a sub tick length of min(max(1, 18/5), 5) = 3 with integer
            // division.
            DefaultLineParams();

            // Label font, format and placement must be set before the CalcFrames call at the end,
            // which measures the labels.
            DefaultNumbersParams();
            //Параметры величин на делениях
            m_angleToTextBasis = Auxi_Common.LimitedRadian(angleToTextBasis);
            m_distToTextBasis = distToTextBasis;
            m_basisTexts = text_basis;
            m_angleTexts = Auxi_Common.LimitedRadian(angleText);

            //Формы параметров
            m_formHorParams = null;
            m_formVerParams = null;

            //Дополнительные вычисления
            CalcFrames();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="frm">Экземпляр формы, на которой рисуется шкала</param>
        /// <param name="mvr">Ссылка на объект, ведущий отрисовку графических примитивов на форме</param>
        /// <param name="fLT">Левая/Верхняя величина на линии</param>
        /// <param name="fRB">Правая/Нижняя величина на линии</param>
        /// <param name="grorigin">Способ построения шага шкалы</param>
        /// <param name="griddef">Шаг линии</param>
        /// <param name="rc">Область, в которую "упакована" (PackedIn) линия со шкалой</param>
        /// <param name="sideForLine">Сторона области, на которой размещается линия</param>
        public Scale_Numbers(Form frm, Mover mvr,
                             double fLT, double fRB,
                             GridOrigin grorigin, double griddef,
                             RectangleF rc, Side sideForLine
                             ) : this(frm, mvr, fLT, fRB, grorigin, griddef,
                                      false, false,
                                      rc, LineDir_BySide(sideForLine), Coef_BySide(sideForLine),
                                      AngleToTextBasis_BySide(sideForLine), DistanceToTextBasis_BySide(sideForLine),
                                      TextBasis_BySide(sideForLine), TextAngle_BySide(sideForLine))
        { }

        /// <summary>
        /// Вкладка, в которой размеcтить элемент
        /// </summary>
        public TabPage TabPage
        {
            get { return m_tabpage; }
            set { m_tabpage = value; }
        }

        /// <summary>
        /// Проверка прямоугольника, которую содержит линия
        /// </summary>
        /// <param name="rc">Исходный прямоугольник</param>
        /// <returns>Исходный, либо прямоугольник по умолчанию, если исходный пуст или меньше МинРазмера</returns>
        RectangleF CheckedRectangle(RectangleF rc)
        {
            // RectangleF.IsEmpty is true when width or height is zero or negative; such an area is
            // replaced by the default one. Otherwise each side is raised to MinSize, so 10×300
            // becomes 16×300.
            if (rc.IsEmpty)
            {
                return new RectangleF(100f, 100f, 200f, 160f);
            }
            else
            {
                return new RectangleF(rc.Left, rc.Top,
                                      Math.Max((float)Scale_Numbers.MinSize, rc.Width),
                                      Math.Max((float)Scale_Numbers.MinSize, rc.Height));
            }
        }
        
        /// <summary>
        /// Вычисление шага и первого значения, если включен режим автоматического определения шага, на основе минимума делений
        /// </summary>
        void UpdatePhysParams()
        {
            // Run this after any change of the ends, the step, the mode or the adjust flags. It
            // may move m_fLT and m_fRB when adjustment is on. It rebuilds only the grid; Frame and
            // the cover change only when DefineCover runs.
            if (m_gridOrigin == GridOrigin.ByMinLines)
            {
                // In ByMinLines mode the step is recomputed from the ends, the adjust flags and
                // m_nMinGridLines on every call. This replaces any step stored earlier while that
                // mode stays on.
                m_fGridStep = Auxi_Geometry.AutoStep(m_fLT, m_fRB,
                                                     m_bAdjust_LT, m_bAdjust_RB, m_nMinGridLines);
            }

            double fLT = m_fLT;
            double fRB = m_fRB;

            //Приращения
            double increment, fForward;
            // increment points from the LT end toward the RB end and fForward points back toward
            // LT. Both have magnitude m_fGridStep, so a descending scale (LT > RB) steps with
            // negative increments.
            if (m_fLT < m_fRB)
            {
                fForward = -m_fGridStep;
                increment = m_fGridStep;
            }
            else
            {
                fForward = m_fGridStep;
                increment = -m_fGridStep;
            }

            //Сначала ищем первое значение на внутренних делениях
            double fCandidat;
            // The candidate is the nearest multiple of the step lying strictly past fLT in the
            // scale's direction. Ascending 0.5..9 with step 2 gives ceil(0.25)*2 = 2. With fLT =
            // 0, ceil gives 0, which is not past fLT, so it becomes 2. Descending 9..0.5 gives
            // floor(4.5)*2 = 8.
            if (increment > 0)
            {
                fCandidat = Math.Ceiling(m_fLT / m_fGridStep) * m_fGridStep;
                if (fCandidat <= m_fLT)
                {
                    fCandidat += m_fGridStep;
                }
            }
            else
            {
                fCandidat = Math.Floor(m_fLT / m_fGridStep) * m_fGridStep;
                if (fCandidat >= m_fLT)
                {
                    fCandidat -= m_fGridStep;
                }
            }

            //Внутри ли начального/конечного
            if (Auxi_Common.ValueInRange(fCandidat, m_fLT, m_fRB, ValueInRangeMask.INCLUDE_BOTH))
            {
                //Проверка оставшихся внутренних делений по направлению к левому/верхнему концу
                while (Auxi_Common.ValueInRange(fCandidat + fForward, m_fLT, m_fRB, ValueInRangeMask.INCLUDE_BOTH))
                {
                    // The candidate is the first multiple strictly past fLT, so this walk can only
                    // reach fLT itself, and only when fLT lies exactly on a multiple. With fLT = 0
                    // and step 2 the candidate goes from 2 back to 0, and the first grid value
                    // then equals the end value.
                    fCandidat += fForward;
                }

                //Если левый/верхний конец не смещен на деление, отступаем через деление
                if (m_bAdjust_LT && fCandidat != m_fLT)
                {
                    // With LT adjustment on, an end that is not on a multiple moves one step
                    // outward to the previous multiple. For 0.5..9 with step 2, fLT becomes 0 and
                    // the grid starts at 0. The stored end value is overwritten, so turning the
                    // flag off later does not bring back 0.5.
                    fCandidat += fForward;
                    fLT = fCandidat;
                    m_fLT = fLT;
                }

                //Координата первого равномерного внутреннего деления
                m_fGridStart = fCandidat;

                //На правом/нижнем конце
                if (m_bAdjust_RB)
                {
                    // Walk from the first grid value to the last one still inside the range. For
                    // start 0, step 2 and fRB 9 this stops at 8.
                    fCandidat = m_fGridStart;
                    while (Auxi_Common.ValueInRange(fCandidat + increment, m_fLT, m_fRB, ValueInRangeMask.INCLUDE_BOTH))
                    {
                        fCandidat += increment;
                    }

                    if (fCandidat != m_fRB)
                    {
                        // The RB end is extended to the next multiple past the last inner value,
                        // so 9 becomes 10. An end that already equals the last value, such as 8,
                        // is left alone.
                        fRB = fCandidat + increment;
                        m_fRB = fRB;
                    }
                }
            }
            else
            {
                // The first multiple past fLT already lies beyond fRB. For example, 0.5..1.5 with
                // step 2 gives candidate 2. GetGridValues then finds no value inside the range and
                // returns an empty array.
                m_fGridStart = fCandidat;
            }

            //Деления
            m_fGridValues = GetGridValues();
        }

        /// <summary>
        /// Координаты начальной и конечной точек линии
        /// </summary>
        /// <param name="linedir">Способ размещения: горизонтальный или вертикальный</param>
        void InitialPoints(LineDir linedir)
        {
            if (linedir == LineDir.Hor)
            {
                float y = Auxi_Geometry.CoorByCoefficient(m_rcRelated.Top, m_rcRelated.Bottom, m_coefPosition);
                m_ptLT = new PointF(m_rcRelated.Left, y);
                m_ptRB = new PointF(m_rcRelated.Right, y);
            }
            else //Вертикальный
            {
                float x = Auxi_Geometry.CoorByCoefficient(m_rcRelated.Left, m_rcRelated.Right, m_coefPosition);
                m_ptLT = new PointF(x, m_rcRelated.Top);
                m_ptRB = new PointF(x, m_rcRelated.Bottom);
            }
        }

        /// <summary>
        /// Параметры линии (не связанные с физическими и числового отображения величин)
        /// </summary>
        void DefaultLineParams()
        {
            m_nTicksLen = 6;
            m_nSubTicksLen = Math.Min(Math.Max(minLengthSubTicks, (3 * m_nTicksLen) / 5),
                                      m_nTicksLen - 1);
            m_nSubIntervals = 2;

            m_bShowLine = true;
            m_bShowTicks_Inner = true;
            m_bShowTicks_End = true;

            m_clrLine = Color.Black;
        }

        /// <summary>
        /// Параметры числовых отображений и зазора от линии
        /// </summary>
        void DefaultNumbersParams()
        {
            m_bShowNum_LT = true;
            m_bShowNum_RB = true;
            m_bShowNum_Inner = true;

            m_fntNumbers = new Font("Times New Roman", 9);
            m_clrNumbers = Color.Black;

            m_formatValues = "G4";
        }

        /// <summary>
        /// Направление линии в зависимости от положения
        /// </summary>
        /// <param name="sideForLine">Выбранная сторона</param>
        /// <returns>Горизонтальная для сторон N и S, иначе вертикальная</returns>
        static LineDir LineDir_BySide(Side sideForLine)
        {
            if (sideForLine == Side.N || sideForLine == Side.S)
            {
                return LineDir.Hor;
            }
            else //sideForLine == Side.W || sideForLine == Side.E
            {
                return LineDir.Ver;
            }
        }

        /// <summary>
        /// Положение линии на выбранной стороне зоны рисования сплошной шкалы (Scale_Continuous)
        /// </summary>
        /// <param name="sideForLine">Сторона зоны сплошной шкалы</param>
        /// <returns>Коэффициент положения: 0, если значение выбранной стороны "W" или "N", и 1 в противоположном случае</returns>
        static double Coef_BySide(Side sideForLine)
        {
            if (sideForLine == Side.W || sideForLine == Side.N)
            {
                return 0;
            }
            else //sideForLine == Side.E || sideForLine == Side.S
            {
                return 1;
            }
        }

        /// <summary>
        /// Угол базового положения текста относительно линии в соответствии со стороной
        /// </summary>
        /// <param name="sideForLine">Положение линии</param>
        /// <returns>Значение угла в радианах</returns>
        static double AngleToTextBasis_BySide(Side sideForLine)
        {
            switch (sideForLine)
            {
                case (Side.N): { return (-Math.PI / 2); }
                case (Side.S): { return (Math.PI / 2); }
                case (Side.E): { return 0; }
                default: { return Math.PI; }
            }
        }

        /// <summary>
        /// Дистанция от линии до базового положения текста в соответствии со стороной
        /// </summary>
        /// <param name="sideForLine">Положение линии</param>
        /// <returns>Значение 0.0</returns>
        static double DistanceToTextBasis_BySide(Side sideForLine)
        {
            return 0.0;
        }

        /// <summary>
        /// Базовая позиция относительно точки привязки в соответствии со стороной
        /// </summary>
        /// <param name="sideForLine">Положение линии</param>
        /// <returns>Положение базовой точки</returns>
        static TextBasis TextBasis_BySide(Side sideForLine)
        {
            switch (sideForLine)
            {
                case (Side.N): { return TextBasis.S; }
                case (Side.S): { return TextBasis.N; }
                case (Side.E): { return TextBasis.W; }
                default: { return TextBasis.E; }
            }
        }

        /// <summary>
        /// Угол наклона текстов в соответствии со стороной
        /// </summary>
        /// <param name="sideForLine">Положение линии</param>
        /// <returns>Значение 0.0</returns>
        static double TextAngle_BySide(Side sideForLine)
        {
            return 0.0;
        }

        /// <summary>
        /// Определяет прямоугольник, содержащий линию и все атрибуты, кроме комментариев
        /// </summary>
        void CalcFrames()
        {
            // Frame starts as the line with its ticks and grows by the rotated rectangle of every
            // shown label. Rerun this after any change to the points, values, tick settings, font
            // or text placement; DefineCover does so. Move only shifts the stored frames.
            m_frame = TicksRect;

            //Для определения области каждого значения на линии, выделяем полный прямоугольник, вмещающий текст
            //С помощью функции Auxi_Geometry.StringsRectangle_SpecialPoints определяем прямогульник строки для заданной позиции,
            //учитывая значения всех параметров, зависящих от базового положения текста,
            //После этого находим объединение с прямоугольником линии со штрихами
            PointF ptInner;
            RectangleF rcString;
            string strValue;
            // ValueLT is the end value after any adjustment, so the printed end label shows the
            // extended value.
            if (ShowNumLT)
            {
                strValue = ValueLT.ToString(ValuesFormat);
                PointF ptBasic_Near = Auxi_Geometry.PointToPoint(m_ptLT, m_angleToTextBasis, m_distToTextBasis);
                PointF[] corner_points_LT = Auxi_Geometry.StringsRectangle_SpecialPoints(
                                                                Auxi_Geometry.String_Measure(m_form, strValue, m_fntNumbers), m_angleTexts,
                                                                ptBasic_Near, m_basisTexts);
                rcString = Auxi_Geometry.RectangleAroundPoints(corner_points_LT);
                m_frame = RectangleF.Union(m_frame, rcString);
            }
            if (ShowNumRB)
            {
                strValue = ValueRB.ToString(ValuesFormat);
                PointF ptBasic_Near = Auxi_Geometry.PointToPoint(m_ptRB, m_angleToTextBasis, m_distToTextBasis);
                PointF[] corner_points_RB = Auxi_Geometry.StringsRectangle_SpecialPoints(
                                                                Auxi_Geometry.String_Measure(m_form, strValue, m_fntNumbers), m_angleTexts,
                                                                ptBasic_Near, m_basisTexts);
                rcString = Auxi_Geometry.RectangleAroundPoints(corner_points_RB);
                m_frame = RectangleF.Union(m_frame, rcString);
            }
            if (ShowNumInner)
            {
                for (int i = 0; i < m_fGridValues.Length; i++)
                {
                    strValue = m_fGridValues[i].ToString(ValuesFormat);
                    ptInner = Auxi_Geometry.ValToCoor_Linear(m_ptLT, m_ptRB,
                                                             m_fLT, m_fRB,
                                                             m_fGridValues[i]);
                    PointF ptBasic_Near = Auxi_Geometry.PointToPoint(ptInner, m_angleToTextBasis, m_distToTextBasis);
                    PointF[] corner_points_ptInner = Auxi_Geometry.StringsRectangle_SpecialPoints(
                                                                Auxi_Geometry.String_Measure(m_form, strValue, m_fntNumbers), m_angleTexts,
                                                                ptBasic_Near, m_basisTexts);
                    rcString = Auxi_Geometry.RectangleAroundPoints(corner_points_ptInner);
                    m_frame = RectangleF.Union(m_frame, rcString);
                }
            }

            // Only visible comments widen the outer rectangle. Frame itself never includes
            // comments.
            m_frameWithComments = m_frame;
            foreach (CommentToRect cmn in m_comments)
            {
                if (cmn.Visible)
                {
                    m_frameWithComments = RectangleF.Union(m_frameWithComments, cmn.RectAround);
                }
            }
        }

        #endregion

        #region СВОЙСТВА ОБЩИЕ

        /// <summary>
        /// Форма родителя
        /// </summary>
        public Form ParentForm
        {
            get { return m_form; }
        }

        /// <summary>
        /// Видимость сущности
        /// Если false, прорисовка невозможна обоими способами: и Draw, и корневой группой (VisibleAsMember)
        /// </summary>
        public new bool Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;
                foreach (CommentToRect cmn in m_comments)
                {
                    // Comments get VisibleAsMember rather than Visible, so their own visibility
                    // flags survive hiding and showing the scale.
                    cmn.VisibleAsMember = value;
                }
                if (!value)
                {
                    CloseTuningForm();
                }
            }
        }

        /// <summary>
        /// Видимость отдельного элемента в части вхождения в члены группы
        /// Обеспечивает прорисовку через корневую группу при переключении закладок
        /// </summary>
        public new bool VisibleAsMember
        {
            get { return base.VisibleAsMember; }
            set
            {
                base.VisibleAsMember = value;
                // Comments show as members only while the scale is both visible and visible as a
                // member.
                bool bFlag = base.Visible && base.VisibleAsMember;
                foreach (CommentToRect cmn in m_comments)
                {
                    cmn.VisibleAsMember = bFlag;
                }
                // Hiding the scale, either way, also closes any open tuning dialog.
                if (!value)
                {
                    CloseTuningForm();
                }
            }
        }

        /// <summary>
        /// Доступность пользователю для перемещения
        /// </summary>
        public new bool Movable
        {
            get { return base.Movable; }
            set
            {
                // Comments always follow the scale's movability.
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].Movable = value;
                }
                base.Movable = value;
            }
        }

        /// <summary>
        /// Идентификатор
        /// </summary>
        public new long ID
        {
            get { return base.ID; }
            set
            {
                base.ID = value;
                foreach (CommentToRect cmn in m_comments)
                {
                    cmn.ParentID = value;
                }
            }
        }

        /// <summary>
        /// Присвоение нового идентификатора объекту, вызывается при вставке объектов внутрь
        /// контейнера, что может привести к одинаковым идентификаторам объектов извне и внутри контейнера
        /// </summary>
        /// <param name="idNew">Новый идентификатор</param>
        public void ChangeIDs(long idNew)
        {
            // The ID setter passes the new ID to every comment as ParentID before the comments get
            // fresh IDs of their own.
            ID = idNew;
            foreach (CommentToRect cmn in this.Comments)
            {
                cmn.ID = Auxi_Common.UniqueID;
            }
        }

        #endregion

        #region СВОЙСТВА ИЗ ОБЛАСТИ ПРИВЯЗКИ

        /// <summary>
        /// Область привязки линии
        /// </summary>
        public RectangleF RelatedRect
        {
            get { return m_rcRelated; }
            set
            {
                //Проверка корректности значения
                if (value.IsEmpty) return;

                // Only the length along the line is checked against MinSize; the other side may be
                // narrower.
                if (LineDirection == LineDir.Hor && value.Width >= m_minsize ||
                    LineDirection == LineDir.Ver && value.Height >= m_minsize)
                {
                    m_rcRelated = value;
                    //Координаты начала и конца линии
                    if (LineDirection == LineDir.Hor)
                    {
                        float y = Auxi_Geometry.CoorByCoefficient(m_rcRelated.Top, m_rcRelated.Bottom, m_coefPosition);
                        // The direction is unchanged, so the EndPoints setter keeps the tick side
                        // and already runs OnPointChange.
                        this.EndPoints = new PointF[] { new PointF(m_rcRelated.Left, y), new PointF(m_rcRelated.Right, y) };
                    }
                    else //Вертикальный
                    {
                        float x = Auxi_Geometry.CoorByCoefficient(m_rcRelated.Left, m_rcRelated.Right, m_coefPosition);
                        this.EndPoints = new PointF[] { new PointF(x, m_rcRelated.Top), new PointF(x, m_rcRelated.Bottom) };
                    }
                    CommentsNotification();
                    DefineCover();
                }
            }
        }

        void CommentsNotification()
        {
            foreach (CommentToRect cmn in m_comments)
            {
                cmn.ParentRect = LineRect;
            }
        }

        /// <summary>
        /// Коэффициент положения оси в области привязки
        /// </summary>
        public double PositionCoefficient
        {
            get { return m_coefPosition; }
        }

        #endregion

        #region СВОЙСТВА ФИЗИЧЕСКИЕ

        /// <summary>
        /// Величина на левом/верхнем конце оси координат
        /// </summary>
        public double ValueLT
        {
            get { return m_fLT; }
            set
            {
                // Setting an end equal to the other end is ignored without notice.
                if (value != m_fRB)
                {
                    m_fLT = value;
                    UpdatePhysParams();
                }
            }
        }

        /// <summary>
        /// Величина на правом/нижнем конце
        /// </summary>
        public double ValueRB
        {
            get { return m_fRB; }
            set
            {
                if (value != m_fLT)
                {
                    m_fRB = value;
                    UpdatePhysParams();
                }
            }
        }

        /// <summary>
        /// Обращение порядка величин концах линии
        /// </summary>
        /// <returns>true, если значения изменены</returns>
        public bool SwapEndValues()
        {
            if (m_fLT != m_fRB)
            {
                Auxi_Common.Swap<double>(ref m_fLT, ref m_fRB);
                UpdatePhysParams();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Величины в концевых точках
        /// </summary>
        public double[] Values
        {
            get
            {
                return new double[] { m_fLT, m_fRB };
            }
            set
            {
                if (value != null && value.Length == 2)
                {
                    if (value[0] != value[1])
                    {
                        m_fLT = value[0];
                        m_fRB = value[1];
                        UpdatePhysParams();
                    }
                }
            }
        }

        /// <summary>
        /// Присвоение физических значений делениям на оси координат
        /// </summary>
        /// <param name="fLT">Целевое значение левого/верхнего конца линии</param>
        /// <param name="fRB">Целевое значение правого/нижнего конца линии</param>
        /// <param name="grorigin">Способ привязки к целевым значениям линии</param>
        /// <param name="griddef">Если выбран режим, задаваемый числом делений, то - требуемое количество делений, иначе - шаг</param>
        public void Grid(double fLT, double fRB, GridOrigin grorigin, double griddef)
        {
            if (fLT != fRB)
            {
                m_fLT = fLT;
                m_fRB = fRB;
                m_gridOrigin = grorigin;
                if (grorigin == GridOrigin.ByMinLines)
                {
                    m_nMinGridLines = Math.Max(2, Math.Abs(Convert.ToInt32(griddef)));
                }
                else
                {
                    m_fGridStep = Math.Max(Math.Abs(griddef), Math.Abs((fLT - fRB) / 50));
                }
                UpdatePhysParams();
            }
        }

        /// <summary>
        /// Построение деления на координатной оси по заданным рамкам
        /// </summary>
        /// <param name="fLT">Левый верхний конец линии</param>
        /// <param name="fRB">Правый нижний конец линии</param>
        /// <param name="step">Шаг разметки</param>
        public void SetPhysTrio(double fLT, double fRB, double step)
        {
            if (fLT != fRB)
            {
                m_fLT = fLT;
                m_fRB = fRB;
                m_fGridStep = Math.Max(Math.Abs(step), Math.Abs((fLT - fRB) / 50));
                m_gridOrigin = GridOrigin.ByStep;
                UpdatePhysParams();
            }
        }

        /// <summary>
        /// Способ построения шага шкалы
        /// </summary>
        public GridOrigin GridOrigin
        {
            get { return m_gridOrigin; }
            set
            {
                // Switching to ByStep keeps the last computed step, including one computed by
                // AutoStep. Switching to ByMinLines uses the stored m_nMinGridLines.
                m_gridOrigin = value;
                UpdatePhysParams();
            }
        }

        /// <summary>
        /// Шаг разметки физических координат
        /// </summary>
        public double GridStep
        {
            get { return m_fGridStep; }
            set
            {
                double nCopy = Math.Abs(value);
                // A step below a fiftieth of the current range is ignored rather than raised. For
                // 0..1000 a value of 10 is dropped. A valid value also switches the mode to
                // ByStep.
                if (nCopy >= Math.Abs((ValueLT - ValueRB) / 50))
                {
                    m_fGridStep = nCopy;
                    m_gridOrigin = GridOrigin.ByStep;
                    UpdatePhysParams();
                }
            }
        }

        /// <summary>
        /// Шаг разметки физических координат -- запись без прямого изменения способа определения шага
        /// </summary>
        public double GridStep_Store
        {
            set
            {
                // Stored only in ByMinLines mode and without recalculation. The next
                // UpdatePhysParams in that mode replaces it with the AutoStep result, so the
                // stored step only matters after a switch to ByStep through GridOrigin.
                if (m_gridOrigin == GridOrigin.ByMinLines)
                {
                    double nCopy = Math.Abs(value);
                    if (nCopy >= Math.Abs((ValueLT - ValueRB) / 50))
                    {
                        m_fGridStep = nCopy;
                    }
                }
            }
        }

        /// <summary>
        /// Минимум делений, получаемых при автоматическом расчете физического шага шкалы
        /// </summary>
        public int MinGridLines
        {
            get { return m_nMinGridLines; }
            set
            {
                // Fewer than two lines is ignored. A valid value switches the mode to ByMinLines.
                if (value >= 2)
                {
                    m_nMinGridLines = value;
                    m_gridOrigin = GridOrigin.ByMinLines;
                    UpdatePhysParams();
                }

            }
        }

        /// <summary>
        /// Минимум делений, получаемых при автоматическом расчете физического шага шкалы - запись без прямого изменения способа определения шага
        /// </summary>
        public int MinGridLines_Store
        {
            set
            {
                // Stored only in ByMinLines mode and without recalculation; the count takes effect
                // at the next UpdatePhysParams.
                if (m_gridOrigin == GridOrigin.ByMinLines && value >= 2)
                {
                    m_nMinGridLines = value;
                }

            }
        }

        /// <summary>
        /// Признак начала линии с ближайшей к его координате отметки шага на шкале
        /// </summary>
        public bool AdjustLT
        {
            get { return m_bAdjust_LT; }
            set
            {
                // Turning adjustment on can extend the end value. Turning it off keeps the already
                // extended value.
                m_bAdjust_LT = value;
                UpdatePhysParams();
            }
        }

        /// <summary>
        /// Признак окончания линии с ближайшей к его координате отметки шага на шкале
        /// </summary>
        public bool AdjustRB
        {
            get { return m_bAdjust_RB; }
            set
            {
                m_bAdjust_RB = value;
                UpdatePhysParams();
            }
        }

        /// <summary>
        /// Регулирует выравниваение до ближайшей величины с делением в конечных точках
        /// </summary>
        /// <param name="AdjustLT">Регулирует начальную</param>
        /// <param name="AdjustRB">Регулирует конечную</param>
        public void AdjustEnds(bool AdjustLT, bool AdjustRB)
        {
            m_bAdjust_LT = AdjustLT;
            m_bAdjust_RB = AdjustRB;
            UpdatePhysParams();
        }

        #endregion

        #region СВОЙСТВА ГЕОМЕТРИЧЕСКИЕ ЛИНИИ

        /// <summary>
        /// Координаты левой/верхней точки линии
        /// </summary>
        public PointF PointLT
        {
            get { return m_ptLT; }
            set
            {
                // Only a point on the line's own axis is accepted, and it must stay at least
                // MinSize from the other end. For LT (0,50) and RB (100,50), a new LT of (120,50)
                // is accepted and then swapped, giving LT (100,50) and RB (120,50).
                if (m_ptLT.X == m_ptRB.X && m_ptLT.X == value.X)
                {
                    if (Auxi_Geometry.Distance(value, m_ptRB) >= m_minsize)
                    {
                        m_ptLT = value;
                        OnPointChange();
                    }
                }
                else if (m_ptLT.Y == m_ptRB.Y && m_ptLT.Y == value.Y)
                {
                    if (Auxi_Geometry.Distance(value, m_ptRB) >= m_minsize)
                    {
                        m_ptLT = value;
                        OnPointChange();
                    }
                }
            }
        }

        /// <summary>
        /// Координаты правой/нижней точки линии
        /// </summary>
        public PointF PointRB
        {
            get { return m_ptRB; }
            set
            {
                if (m_ptLT.X == m_ptRB.X && m_ptLT.X == value.X)
                {
                    if (Auxi_Geometry.Distance(value, m_ptLT) >= m_minsize)
                    {
                        m_ptRB = value;
                        OnPointChange();
                    }
                }
                else if (m_ptLT.Y == m_ptRB.Y && m_ptLT.Y == value.Y)
                {
                    if (Auxi_Geometry.Distance(value, m_ptLT) >= m_minsize)
                    {
                        m_ptRB = value;
                        OnPointChange();
                    }
                }
            }
        }

        /// <summary>
        /// Завершение операции присвоения для одного или двух концевых узлов
        /// </summary>
        void OnPointChange()
        {
            // Only the coordinates swap. m_fLT and m_fRB stay with the left/top and right/bottom
            // ends.
            if (m_ptLT.X > m_ptRB.X || m_ptLT.Y > m_ptRB.Y)
            {
                Auxi_Common.Swap(ref m_ptLT, ref m_ptRB);
            }

            CommentsNotification();
            DefineCover();
        }

        /// <summary>
        ///Две точки линии
        /// </summary>
        public PointF[] EndPoints
        {
            get { return new PointF[] { m_ptLT, m_ptRB }; }
            set
            {
                if (value != null && value.Length >= 2)
                {
                    Side newSide;
                    PointF ptLT = value[0];
                    PointF ptRB = value[1];
                    // The pair is dropped when the points are closer than MinSize or not
                    // axis-aligned.
                    float fDist = Convert.ToSingle(Auxi_Geometry.Distance(ptLT, ptRB));
                    if (fDist >= m_minsize)
                    {
                        if (ptLT.X == ptRB.X || ptLT.Y == ptRB.Y)
                        {
                            if (ptLT.X == ptRB.X) //Вертикальный
                            {
                                if (ptLT.Y > ptRB.Y)
                                {
                                    Auxi_Common.Swap(ref ptLT, ref ptRB);
                                }
                                // The old points tell whether the orientation changed. Kept
                                // orientation keeps the tick side; a change resets it to E for a
                                // new vertical line or S for a new horizontal one.
                                if (m_ptLT.X == m_ptRB.X) //Осталась вертикальной
                                {
                                    newSide = m_sideTicks;
                                }
                                else //Была горизонтальной
                                {
                                    newSide = Side.E;
                                }
                            }
                            else //Горизонтальный
                            {
                                if (ptLT.X > ptRB.X)
                                {
                                    Auxi_Common.Swap(ref ptLT, ref ptRB);
                                }
                                if (m_ptLT.Y == m_ptRB.Y) //Осталась горизонтальной, возможно, смещалась вдоль оси координат
                                {
                                    newSide = m_sideTicks;
                                }
                                else //Была вертикальной
                                {
                                    newSide = Side.S;
                                }
                            }

                            m_ptLT = ptLT;
                            m_ptRB = ptRB;
                            m_sideTicks = newSide;
                            OnPointChange();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Установка обеих точек линии с заданной ориентацией
        /// </summary>
        /// <param name="ptLT">Левая/верхняя точка</param>
        /// <param name="ptRB">Правая/нижняя точка</param>
        /// <param name="sdTicks">Требуемое размещение штрихов</param>
        /// <returns>true, если точки изменены</returns>
        public bool SetEndPoints(PointF ptLT, PointF ptRB, Side sdTicks)
        {
            bool bEndPointsChanged = false;
            double fDistance = Auxi_Geometry.Distance(ptLT, ptRB);
            if (fDistance >= m_minsize)
            {
                // The tick side must suit the orientation, W or E for vertical and N or S for
                // horizontal. Otherwise nothing changes and false is returned.
                if (ptLT.X == ptRB.X) //Вертикальная линия
                {
                    if (sdTicks == Side.W || sdTicks == Side.E)
                    {
                        m_ptLT = ptLT;
                        m_ptRB = ptRB;
                        m_sideTicks = sdTicks;
                        OnPointChange();
                        bEndPointsChanged = true;
                    }
                }
                else if (ptLT.Y == ptRB.Y) //Горизонтальная линия
                {
                    if (sdTicks == Side.N || sdTicks == Side.S)
                    {
                        m_ptLT = ptLT;
                        m_ptRB = ptRB;
                        m_sideTicks = sdTicks;
                        OnPointChange();
                        bEndPointsChanged = true;
                    }
                }
            }
            return bEndPointsChanged;
        }

        /// <summary>
        /// Минимальный размер объектов (габаритных прямоугольников)
        /// </summary>
        public static int MinSize
        {
            get { return Scale_Numbers.m_minsize; }
        }

        /// <summary>
        /// Длина линии на экране в пикселях
        /// </summary>
        public float LineLength
        {
            get
            {
                // For an axis-aligned line, the larger coordinate difference is its length.
                return Math.Max(Math.Abs(m_ptLT.X - m_ptRB.X), Math.Abs(m_ptLT.Y - m_ptRB.Y));
            }
        }

        /// <summary>
        /// Горизонтальная/вертикальная
        /// </summary>
        public LineDir LineDirection
        {
            get
            {
                // Any line whose ends share X counts as vertical; every other line counts as
                // horizontal.
                if (m_ptLT.X == m_ptRB.X)
                {
                    return LineDir.Ver;
                }
                else
                {
                    return LineDir.Hor;
                }
            }
        }

        /// <summary>
        /// Габаритный прямоугольник линии без делений
        /// </summary>
        public RectangleF LineRect
        {
            get
            {
                PointF[] curPoints = this.EndPoints;
                // The rectangle has zero height for a horizontal line and zero width for a
                // vertical one. Width and height are non-negative because LT is left of or above
                // RB.
                return new RectangleF(curPoints[0].X, curPoints[0].Y, curPoints[1].X - curPoints[0].X, curPoints[1].Y - curPoints[0].Y);
            }
        }

        #endregion

        #region СВОЙСТВА ГЕОМЕТРИЧЕСКИЕ ДЕЛЕНИЙ

        /// <summary>
        /// Перенос штрихов на противоположную сторону линии
        /// </summary>
        public void FlipTicks()
        {
            Auxi_Common.Flip<Side>(ref m_sideTicks);
            DefineCover();
        }

        /// <summary>
        /// Положение штрихов
        /// </summary>
        public Side TicksSide
        {
            get { return m_sideTicks; }
            set
            {
                if ((LineDirection == LineDir.Hor && (value == Side.N || value == Side.S)) ||
                    (LineDirection == LineDir.Ver && (value == Side.W || value == Side.E)))
                {
                    m_sideTicks = value;
                    DefineCover();
                }
            }
        }

        /// <summary>
        /// Длина основного штриха
        /// </summary>
        public int TicksLength
        {
            get { return m_nTicksLen; }
            set
            {
                if (Scale_Numbers.minLengthTicks <= value && value <= Scale_Numbers.maxLengthTicks)
                {
                    m_nTicksLen = value;
                    // Sub ticks are kept shorter than main ticks. Shortening ticks from 6 to 3
                    // cuts sub ticks from 3 to 2.
                    m_nSubTicksLen = Math.Min(m_nSubTicksLen, m_nTicksLen - 1);
                    DefineCover();
                }
            }
        }

        /// <summary>
        /// Длина промежуточного штриха
        /// </summary>
        public int SubTicksLength
        {
            get { return m_nSubTicksLen; }
            set
            {
                // Clamped to 1 .. TicksLength-1. Sub ticks never reach past main ticks, so Frame
                // does not change and no cover rebuild is needed.
                m_nSubTicksLen = Math.Min(Math.Max(minLengthSubTicks, value), m_nTicksLen - 1);
            }
        }

        /// <summary>
        /// Длина промежуточного штриха
        /// </summary>
        public int SubTicksLen
        {
            get { return this.SubTicksLength; }
            set { this.SubTicksLength = value; }
        }

        /// <summary>
        /// Минимальная длина основных штрихов
        /// </summary>
        public static int MinTicksLength
        {
            get { return Scale_Numbers.minLengthTicks; }
        }

        /// <summary>
        /// Максимальная длина основных штрихов
        /// </summary>
        public static int MaxTicksLength
        {
            get { return Scale_Numbers.maxLengthTicks; }
        }

        /// <summary>
        /// Минимальная длина промежуточных штрихов
        /// </summary>
        public static int MinSubTicksLength
        {
            get { return Scale_Numbers.minLengthSubTicks; }
        }

        /// <summary>
        /// Габаритный прямоугольник линии с делениями
        /// </summary>
        public RectangleF TicksRect
        {
            get
            {
                RectangleF rcResult = LineRect;
                // With both end and inner ticks hidden, the rectangle is the bare line.
                if (ShowEndTicks || ShowInnerTicks)
                {
                    //Расширение габаритного прямоугольника
                    int t = TicksLength;
                    switch (TicksSide)
                    {
                        case Side.N: { rcResult.Y -= t; rcResult.Height += t; break; }
                        case Side.S: { rcResult.Height += t; break; }
                        case Side.W: { rcResult.X -= t; rcResult.Width += t; break; }
                        case Side.E: { rcResult.Width += t; break; }
                    }
                }
                return rcResult;
            }
        }

        /// <summary>
        /// Ограничивающий прямоугольник линии вместе с числами
        /// </summary>
        public RectangleF Frame
        {
            get { return m_frame; }
        }

        /// <summary>
        /// Габаритный прямоугольник, включающий все элементы графической сущности
        /// </summary>
        public RectangleF RectAround
        {
            get { return m_frameWithComments; }
        }

        /// <summary>
        /// Величины на всех делениях линии
        /// </summary>
        double[] GetGridValues()
        {
            int nMeasure = 0;
            double fIncrement = m_fGridStep;
            if (m_fLT > m_fRB)
            {
                fIncrement = -m_fGridStep;
            }

            double fVal = m_fGridStart;
            // Values are counted from m_fGridStart in the scale's direction while they stay within
            // the closed range. The array holds start + i*increment. For start 0, step 2 and range
            // 0..10 that gives 0, 2, 4, 6, 8, 10: both ends are included.
            while (Auxi_Common.ValueInRange(fVal, m_fLT, m_fRB, ValueInRangeMask.INCLUDE_BOTH))
            {
                nMeasure++;
                fVal += fIncrement;
            }

            double[] Result = new double[nMeasure];
            for (int i = 0; i < nMeasure; i++)
            {
                Result[i] = m_fGridStart + i * fIncrement;
            }
            return Result;
        }

        /// <summary>
        /// Экранные координаты делений линии
        /// </summary>
        public float[] TickCoordinates
        {
            get
            {
                // Recomputed from the current grid. Each entry is the single coordinate along the
                // line axis: X for horizontal, Y for vertical.
                double[] fValues = GetGridValues();
                float[] Result = new float[fValues.Length];
                for (int i = 0; i < Result.Length; i++)
                {
                    Result[i] = ValueToCoor(fValues[i]);
                }
                return Result;
            }
        }

        /// <summary>
        /// Число подделений между ближайшими числами шкалы
        /// </summary>
        public int SubIntervals
        {
            get { return m_nSubIntervals; }
            set
            {
                // Clamped to 1..10. A value of 1 means no sub ticks, since DrawLines draws them
                // only for more than one interval.
                m_nSubIntervals = Math.Min(Math.Max(Scale_Numbers.minSubIntervals, value), Scale_Numbers.maxSubIntervals);
            }
        }

        /// <summary>
        /// Минимальное число подделений
        /// </summary>
        public static int MinSubIntervals
        {
            get { return minSubIntervals; }
        }

        /// <summary>
        /// Максимальное число подделений
        /// </summary>
        public static int MaxSubIntervals
        {
            get { return maxSubIntervals; }
        }

        /// <summary>
        /// Показывать ли линию
        /// </summary>
        public bool ShowLine
        {
            get { return m_bShowLine; }
            set { m_bShowLine = value; }
        }

        /// <summary>
        /// Показывать ли внутренние штрихи
        /// </summary>
        public bool ShowInnerTicks
        {
            get { return m_bShowTicks_Inner; }
            // Tick visibility changes TicksRect, but Frame and the cover are updated only when
            // DefineCover runs.
            set { m_bShowTicks_Inner = value; }
        }

        /// <summary>
        /// Показывать ли концевые штрихи
        /// </summary>
        public bool ShowEndTicks
        {
            get { return m_bShowTicks_End; }
            set { m_bShowTicks_End = value; }
        }

        /// <summary>
        ///Цвет линии
        /// </summary>
        public Color LineColor
        {
            get { return m_clrLine; }
            set { m_clrLine = value; }
        }

        #endregion

        #region СВОЙСТВА ЧИСЛОВЫЕ ДЕЛЕНИЙ

        /// <summary>
        /// Показывать ли значение на левом/верхнем концевом штрихе
        /// </summary>
        public bool ShowNumLT
        {
            get { return m_bShowNum_LT; }
            set { m_bShowNum_LT = value; }
        }

        /// <summary>
        /// Показывать ли значение на правом/нижнем концевом штрихе
        /// </summary>
        public bool ShowNumRB
        {
            get { return m_bShowNum_RB; }
            set { m_bShowNum_RB = value; }
        }

        /// <summary>
        /// Показывать ли значения на внутренних штрихах
        /// </summary>
        public bool ShowNumInner
        {
            get { return m_bShowNum_Inner; }
            set { m_bShowNum_Inner = value; }
        }

        /// <summary>
        /// Шрифт отображения текста
        /// </summary>
        public Font Font
        {
            get { return m_fntNumbers; }
            // The same Font instance is kept. Frame measured with the old font stays until
            // DefineCover runs.
            set { m_fntNumbers = value; }
        }

        /// <summary>
        /// Цвет текста
        /// </summary>
        public Color TextsColor
        {
            get { return m_clrNumbers; }
            set { m_clrNumbers = value; }
        }

        /// <summary>
        /// Базовая точка вертикально/горизонтально ориентированного текста относительно точки пересечения его вектора и линии
        /// </summary>
        public TextBasis TextsBasis
        {
            get { return m_basisTexts; }
            set
            {
                m_basisTexts = value;
                DefineCover();
            }
        }

        /// <summary>
        /// Дополнительные параметры к базовой, задающие расстояние надписи до линии
        /// </summary>
        /// <param name="angleToTextBasis">Угол вектора, к которому привязаны фрагменты текста</param>
        /// <param name="distToTextBasis">Дистанция до координаты деления</param>
        /// <param name="text_basis">Базовая точка, в зависимости от которой выполняются расчеты</param>
        public void TextsPositioning(double angleToTextBasis, double distToTextBasis, TextBasis text_basis)
        {
            m_angleToTextBasis = angleToTextBasis;
            m_distToTextBasis = distToTextBasis;
            m_basisTexts = text_basis;

            DefineCover();
        }

        /// <summary>
        /// Угол базового положения текста
        /// </summary>
        public double AngleToTextBasis
        {
            get { return m_angleToTextBasis; }
        }
        
        /// <summary>
        /// Дистанция от оси координат до базового положения текста
        /// </summary>
        public double DistanceToTextBasis
        {
            get { return m_distToTextBasis; }
        }

        /// <summary>
        /// Угол наклона текстов величин
        /// </summary>
        public double TextsAngle
        {
            get { return m_angleTexts; }
            set
            {
                m_angleTexts = value;
                DefineCover();
            }
        }

        /// <summary>
        /// Перенос чисел на противоположную сторону линии
        /// </summary>
        public void FlipNumbers()
        {
            // Labels are mirrored across the line. A horizontal line negates the angle to the
            // anchor. A vertical one maps θ to π − θ and keeps the sign: π/3 becomes 2π/3, and
            // −π/4 becomes −3π/4. Frame is not rebuilt here.
            m_basisTexts = Auxi_Common.MirrorBasicPoint(m_basisTexts, LineDirection);
            if (LineDirection == LineDir.Hor)
            {
                m_angleToTextBasis = -m_angleToTextBasis;
            }
            else
            {
                if (m_angleToTextBasis >= 0)
                {
                    m_angleToTextBasis = Math.PI - m_angleToTextBasis;
                }
                else
                {
                    m_angleToTextBasis = -Math.PI - m_angleToTextBasis;
                }
            }
            // The text tilt is negated in both directions so that rotated labels mirror as well.
            m_angleTexts = -m_angleTexts;
        }

        /// <summary>
        /// Формат текстового вывода подписей на шкалах
        /// </summary>
        public string ValuesFormat
        {
            get { return m_formatValues; }
            set
            {
                // Only formats from Auxi_Convert.valueformats are taken; anything else leaves the
                // current format.
                foreach (string strFormat in Auxi_Convert.valueformats)
                {
                    if (strFormat == value)
                    {
                        m_formatValues = value;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Значения на концах, преобразованные к строкам в выбранном формате
        /// </summary>
        public string[] EndValuesInDefinedFormat
        {
            get
            {
                return new string[] { ValueLT.ToString(ValuesFormat), ValueRB.ToString(ValuesFormat) };
            }
        }

        #endregion

        #region  СВОЙСТВА КОММЕНТАРИИ

        /// <summary>
        /// Объекты CommentToRect, относящиеся к рассматриваемому экземпляру
        /// </summary>
        public List<CommentToRect> Comments
        {
            get { return m_comments; }
        }

        /// <summary>
        /// Доступные или нет элементы вектора комментариев
        /// </summary>
        public bool CommentsVisibility
        {
            set
            {
                foreach (CommentToRect cmn in m_comments)
                {
                    cmn.Visible = value;
                }
            }
        }

        /// <summary>
        /// Есть ли среди комментариев видимые
        /// </summary>
        public bool ExistVisibleComments
        {
            get
            {
                foreach (CommentToRect cmn in m_comments)
                {
                    if (cmn.Visible)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Есть ли среди комментариев невидимые
        /// </summary>
        public bool ExistHiddenComments
        {
            get
            {
                foreach (CommentToRect cmn in m_comments)
                {
                    if (!cmn.Visible)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Добавляет с проверкой комментарий, привязывая его к линии
        /// </summary>
        /// <param name="cmnt">Присоединяемый комментарий</param>
        public void AddComment(CommentToRect cmnt)
        {
            if (cmnt != null)
            {
                // The comment is bound to this scale's ID and current line rectangle. The outer
                // rectangle includes it only after the next CalcFrames.
                cmnt.ParentID = ID;
                cmnt.ParentRect = this.LineRect;
                m_comments.Add(cmnt);
            }
        }

        /// <summary>
        /// Добавляет с проверкой комментарий, создавая его внутри себя
        /// </summary>
        /// <param name="xcoef">Коэффициент положения по горизонтали</param>
        /// <param name="ycoef">Коэффициент положения по вертикали</param>
        /// <param name="txt">Текст</param>
        /// <param name="fnt">Шрифт</param>
        /// <param name="ang_Deg">Угол</param>
        /// <param name="clr">Цвет</param>
        public void AddComment(double xcoef, double ycoef,
                               string txt, Font fnt,
                               double ang_Deg, Color clr)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                CommentToRect cmnt = new CommentToRect(m_form, this.LineRect,
                                                       xcoef, ycoef,
                                                       txt, fnt,
                                                       ang_Deg, clr);
                cmnt.ParentID = ID;
                m_comments.Add(cmnt);
            }
        }

        /// <summary>
        /// Вставляет с проверкой комментарий по индексу в листе комментариев
        /// </summary>
        /// <param name="iComment">Номер в учетной таблице комментариев</param>
        /// <param name="cmnt">Присоединяемый комментарий</param>
        public void InsertComment(int iComment, CommentToRect cmnt)
        {
            if (cmnt != null)
            {
                // The index is clamped to 0..Count, so an out-of-range index inserts at the start
                // or the end.
                iComment = Math.Min(Math.Max(0, iComment), m_comments.Count);
                cmnt.ParentID = ID;
                cmnt.ParentRect = this.LineRect;
                m_comments.Insert(iComment, cmnt);
            }
        }

        /// <summary>
        /// Удаляет комментарий
        /// </summary>
        /// <param name="iComment">Индекс в учетной таблице комментариев</param>
        public void RemoveComment(int iComment)
        {
            if (0 <= iComment && iComment < m_comments.Count)
            {
                m_comments.RemoveAt(iComment);
            }
        }

        /// <summary>
        /// Делает недоступным комментарий, не удаляя его
        /// </summary>
        /// <param name="iComment">Номер комментария</param>
        public void HideComment(int iComment)
        {
            if (0 <= iComment && iComment < m_comments.Count)
            {
                m_comments[iComment].Visible = false;
            }
        }

        /// <summary>
        /// Поиск номера комментария по идентификатору -- с конца
        /// </summary>
        /// <param name="idComment">Идентификатор комментария</param>
        /// <returns>Номер комментария в учетной таблице, либо -1</returns>
        public int CommentOrderByID(long idComment)
        {
            int i;
            for (i = m_comments.Count - 1; i >= 0; i--)
            {
                if (m_comments[i].ID == idComment)
                {
                    break;
                }
            }
            // When no comment matches, the loop runs past 0 and returns -1. With duplicate IDs,
            // the one with the highest index is found.
            return i;
        }

        #endregion

        #region СВОЙСТВА ОГРАНИЧИТЕЛЬНЫЕ

        /// <summary>
        /// Запреты на трансформации
        /// </summary>
        public Immutable ImmutableParams
        {
            get { return m_immutableParams; }
            set { m_immutableParams = value; }
        }

        #endregion

        #region СЛУЖЕБНЫЕ ФУНКЦИИ

        /// <summary>
        /// Вычисление величины по указанной координате
        /// </summary>
        /// <param name="coor">Координата точки на линии</param>
        /// <returns>Величина в точке</returns>
        double CoorToValue(float coor)
        {
            double result = 0;
            // A line that is neither vertical nor horizontal gives 0.
            if (m_ptLT.X == m_ptRB.X)
            {
                result = Auxi_Geometry.CoorToVal_Linear(m_ptLT.Y, m_ptRB.Y, m_fLT, m_fRB, coor);
            }
            else if (m_ptLT.Y == m_ptRB.Y)
            {
                result = Auxi_Geometry.CoorToVal_Linear(m_ptLT.X, m_ptRB.X, m_fLT, m_fRB, coor);
            }
            return result;
        }

        /// <summary>
        /// Координаты точки, в которой отмерено заданное значение
        /// </summary>
        /// <param name="fVal">Величина в точке</param>
        /// <returns>Координата точки</returns>
        float ValueToCoor(double fVal)
        {
            float result = 0;
            if (m_ptLT.X == m_ptRB.X)
            {
                result = Auxi_Geometry.ValToCoor_Linear(m_ptLT.Y, m_ptRB.Y, m_fLT, m_fRB, fVal);
            }
            else if (m_ptLT.Y == m_ptRB.Y)
            {
                result = Auxi_Geometry.ValToCoor_Linear(m_ptLT.X, m_ptRB.X, m_fLT, m_fRB, fVal);
            }
            return result;
        }

        #endregion

        #region ОТОБРАЖЕНИЕ

        /// <summary>
        /// Зеркальное перемещение линии в области привязки с переносом штрихов, чисел и комментариев
        /// </summary>
        public void Flip()
        {
            // Mapping of the position coefficient. Inside (0, 1) it mirrors: 0.25 becomes 0.75. 0
            // or anything down to -1 becomes 1. [1, 2) becomes 0. 2 and above, or below -1, change
            // sign: 3 becomes -3 and -2 becomes 2.
            double newCoef;
            if (m_coefPosition < -1)
            {
                newCoef = -m_coefPosition;
            }
            else if (m_coefPosition <= 0)
            {
                newCoef = 1;
            }
            else if (m_coefPosition >= 2)
            {
                newCoef = -m_coefPosition;
            }
            else if (m_coefPosition >= 1)
            {
                newCoef = 0;
            }
            else
            {
                newCoef = 1.0 - m_coefPosition;
            }

            PointF ptNewLocation;
            if (this.LineDirection == LineDir.Ver)
            {
                ptNewLocation = Auxi_Geometry.LocationByCoefficients(m_rcRelated, newCoef, 0);
                // The shift is truncated to whole pixels. Move then recomputes m_coefPosition from
                // the actual position, so it can differ slightly from newCoef.
                Move((int)(ptNewLocation.X - m_ptLT.X), 0);

            }
            else //Горизонтальная
            {
                ptNewLocation = Auxi_Geometry.LocationByCoefficients(m_rcRelated, 0, newCoef);
                Move(0, (int)(ptNewLocation.Y - m_ptLT.Y));
            }

            // Labels and ticks change sides so that they face the same way relative to the area
            // after the line has crossed it.
            FlipNumbers();
            FlipTicks();
            foreach (CommentToRect cmt in m_comments)
            {
                cmt.ParentRect = LineRect;
                cmt.Mirror();
            }

            // One cover rebuild after the move, the label and tick flips and the comment
            // mirroring, since all of them change Frame.
            DefineCover();
        }

        /// <summary>
        /// Отрисовка линии со шкалой и комментариями
        /// </summary>
        /// <param name="grfx">Графический объект</param>
        public void Draw(Graphics grfx)
        {
            if (Visible && VisibleAsMember)
            {
                // Lines, then numbers, then comments: each layer paints over the one before.
                DrawLines(grfx);
                DrawNumbers(grfx);
                DrawComments(grfx);
            }
        }

        /// <summary>
        /// Отрисовка линии и штрихов
        /// </summary>
        /// <param name="grfx">Графический контекст приложения</param>
        void DrawLines(Graphics grfx)
        {
            // While the grid has no values, nothing in this method is drawn, including the line
            // and the end ticks.
            if (m_fGridValues.Length > 0)
            {
                //Инструмент
                Pen penLine = new Pen(m_clrLine);

                //Координаты делений
                PointF[] ptGridCoor = new PointF[m_fGridValues.Length];
                for (int i = 0; i < m_fGridValues.Length; i++)
                {
                    ptGridCoor[i] = Auxi_Geometry.ValToCoor_Linear(m_ptLT, m_ptRB,
                                                                   m_fLT, m_fRB,
                                                                   m_fGridValues[i]);
                }

                //Линия
                if (m_bShowLine)
                {
                    grfx.DrawLine(penLine, m_ptLT, m_ptRB);
                }

                float x;
                float x2;
                float y;
                float x0;
                //Горизонтальная
                if (m_ptLT.Y == m_ptRB.Y)
                {
                    // In the horizontal branch x and x2 hold the Y of the main and sub tick tips,
                    // and y is the line's own Y. Ticks on N extend toward smaller Y, upward on
                    // screen.
                    y = m_ptLT.Y;
                    Side curSide = m_sideTicks;
                    if (curSide == Side.N) //штрихи вверх
                    {
                        x = y - TicksLength;
                        x2 = y - SubTicksLength;
                    }
                    else //штрихи вниз
                    {
                        x = y + m_nTicksLen;
                        x2 = y + SubTicksLength;
                    }
                    if (ShowEndTicks) //Левый/Верхний, Правый/Нижний штрихи
                    {
                        x0 = m_ptLT.X;
                        grfx.DrawLine(penLine, x0, x, x0, y);
                        x0 = m_ptRB.X;
                        grfx.DrawLine(penLine, x0, x, x0, y);
                    }

                    if (ShowInnerTicks) //Все остальные штрихи
                    {
                        for (int i = 0; i < ptGridCoor.Length; i++)
                        {
                            x0 = ptGridCoor[i].X;
                            // && binds tighter than ||. With end ticks hidden, a grid value
                            // landing exactly on an end X is skipped, so no tick appears there.
                            // With them shown, it is drawn over the end tick.
                            if (x0 != m_ptLT.X && x0 != m_ptRB.X || ShowEndTicks)
                            {
                                grfx.DrawLine(penLine, x0, x, x0, y);
                            }
                        }
                    }

                    if (ShowInnerTicks && SubIntervals > 1 && m_fGridValues != null)
                    {
                        // Sub tick spacing is the step split into SubIntervals parts, with the
                        // sign of the scale's direction. Step 10 with 2 sub intervals gives 5, or
                        // -5 when LT > RB.
                        double dIncrementOrigin = m_fGridStep / SubIntervals;
                        if (m_fLT > m_fRB)
                        {
                            dIncrementOrigin = -dIncrementOrigin;
                        }

                        // Sub ticks go forward from each grid value. The inner loop stops at the
                        // first one outside the range, so none are drawn past the RB end.
                        for (int i = 0; i < m_fGridValues.Length; i++)
                        {
                            for (int n = 1; n < SubIntervals; n++)
                            {
                                double fC = m_fGridValues[i] + n * dIncrementOrigin;
                                if (!Auxi_Common.ValueInRange(fC, m_fLT, m_fRB, ValueInRangeMask.INCLUDE_BOTH))
                                {
                                    break;
                                }
                                PointF ptC = Auxi_Geometry.Point_OnLine_Uniform(m_ptLT, m_ptRB,
                                                                                m_fLT, m_fRB,
                                                                                fC);
                                grfx.DrawLine(penLine, ptC.X, x2, ptC.X, y);
                            }
                        }
                        // Going back from the first grid value fills the stretch between the LT
                        // end and the first tick. For range 3..27, step 10 and 2 sub intervals,
                        // the grid is 10, 20. The forward pass draws 15 and 25, this pass draws 5,
                        // and 30 and 0 are cut off.
                        for (int n = 1; n < SubIntervals; n++)
                        {
                            double fC = m_fGridValues[0] - n * dIncrementOrigin;
                            if (!Auxi_Common.ValueInRange(fC, m_fLT, m_fRB, ValueInRangeMask.INCLUDE_BOTH))
                            {
                                break;
                            }
                            PointF ptC = Auxi_Geometry.Point_OnLine_Uniform(m_ptLT, m_ptRB,
                                                                            m_fLT, m_fRB,
                                                                            fC);
                            grfx.DrawLine(penLine, ptC.X, x2, ptC.X, y);
                        }
                    }
                }
                else if (m_ptLT.X == m_ptRB.X) //Вертикальная
                {
                    // In the vertical branch the roles are swapped: y and y2 hold the X of the
                    // tick tips, x is the line's X, and each DrawLine runs from the tip to the
                    // line at the same Y.
                    x = m_ptLT.X;
                    float y0;
                    float y2;

                    Side curSide = m_sideTicks;
                    if (curSide == Side.W) //штрихи влево
                    {
                        y = x - m_nTicksLen;
                        y2 = x - SubTicksLength;
                    }
                    else //штрихи вправо
                    {
                        y = x + m_nTicksLen;
                        y2 = x + SubTicksLength;
                    }

                    if (ShowEndTicks) //Левый/Верхний, Правый/нижний штрихи
                    {
                        y0 = m_ptLT.Y;
                        grfx.DrawLine(penLine, y, y0, x, y0);
                        y0 = m_ptRB.Y;
                        grfx.DrawLine(penLine, y, y0, x, y0);
                    }

                    if (ShowInnerTicks) //Все остальные штрихи
                    {
                        for (int i = 0; i < ptGridCoor.Length; i++)
                        {
                            y0 = ptGridCoor[i].Y;
                            if (y0 != m_ptLT.Y && y0 != m_ptRB.Y || ShowEndTicks)
                            {
                                grfx.DrawLine(penLine, y, y0, x, y0);
                            }
                        }
                    }

                    if (ShowInnerTicks && SubIntervals > 1 && m_fGridValues != null)
                    {
                        double dIncrementOrigin = m_fGridStep / SubIntervals;
                        if (m_fLT > m_fRB)
                        {
                            dIncrementOrigin = -dIncrementOrigin;
                        }

                        for (int i = 0; i < m_fGridValues.Length; i++)
                        {
                            for (int n = 1; n < SubIntervals; n++)
                            {
                                double fC = m_fGridValues[i] + n * dIncrementOrigin;
                                if (!Auxi_Common.ValueInRange(fC, m_fLT, m_fRB, ValueInRangeMask.INCLUDE_BOTH))
                                {
                                    break;
                                }
                                PointF ptC = Auxi_Geometry.Point_OnLine_Uniform(m_ptLT, m_ptRB,
                                                                                m_fLT, m_fRB,
                                                                                fC);
                                grfx.DrawLine(penLine, y2, ptC.Y, x, ptC.Y);
                            }
                        }
                        for (int n = 1; n < SubIntervals; n++)
                        {
                            double fC = m_fGridValues[0] - n * dIncrementOrigin;
                            if (!Auxi_Common.ValueInRange(fC, m_fLT, m_fRB, ValueInRangeMask.INCLUDE_BOTH))
                            {
                                break;
                            }
                            PointF ptC = Auxi_Geometry.Point_OnLine_Uniform(m_ptLT, m_ptRB,
                                                                            m_fLT, m_fRB,
                                                                            fC);
                            grfx.DrawLine(penLine, y2, ptC.Y, x, ptC.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Отображение чисел линии
        /// </summary>
        /// <param name="grfx">Графический объект</param>
        void DrawNumbers(Graphics grfx)
        {
            // Label anchors and text rectangles here must be computed the same way as in
            // CalcFrames. That method measures these strings at these anchors to size Frame, the
            // area the cover uses.
            if (ShowNumLT)
            {
                string strValue = ValueLT.ToString(ValuesFormat);
                PointF ptBasic_Near = Auxi_Geometry.PointToPoint(m_ptLT, m_angleToTextBasis, m_distToTextBasis);
                Auxi_Drawing.Text(grfx, strValue,
                                  m_fntNumbers, m_angleTexts, m_clrNumbers,
                                  ptBasic_Near, m_basisTexts);
            }

            if (ShowNumRB)
            {
                string strValue = ValueRB.ToString(ValuesFormat);
                PointF ptBasic_Near = Auxi_Geometry.PointToPoint(m_ptRB, m_angleToTextBasis, m_distToTextBasis);
                Auxi_Drawing.Text(grfx, strValue,
                                  m_fntNumbers, m_angleTexts, m_clrNumbers,
                                  ptBasic_Near, m_basisTexts);
            }

            if (ShowNumInner)
            {
                //Значения на внутренних делениях
                for (int i = 0; i < m_fGridValues.Length; i++)
                {
                    string strValue = m_fGridValues[i].ToString(ValuesFormat);
                    PointF ptInner = Auxi_Geometry.ValToCoor_Linear(m_ptLT, m_ptRB,
                                                                    m_fLT, m_fRB,
                                                                    m_fGridValues[i]);
                    PointF ptBasic_Near = Auxi_Geometry.PointToPoint(ptInner, m_angleToTextBasis, m_distToTextBasis);
                    Auxi_Drawing.Text(grfx, strValue,
                                    m_fntNumbers, m_angleTexts, m_clrNumbers,
                                    ptBasic_Near, m_basisTexts);
                }
            }
        }

        /// <summary>
        /// Отображение комментариев
        /// </summary>
        /// <param name="grfx">Графический объект</param>
        void DrawComments(Graphics grfx)
        {
            //Обратный порядок, чтобы первый комментарий в таблице рисовался последним (поверх предыдущих)
            for (int i = m_comments.Count - 1; i >= 0; i--)
            {
                // Comments are drawn after lines and numbers, so they appear on top of them.
                m_comments[i].Draw(grfx);
            }
        }

        #endregion

        #region СОЗДАНИЕ И РАБОТА С ФОРМОЙ ОКОННОГО ИНТЕРФЕЙСА

        /// <summary>
        /// Свойство доступа Формы параметров для шкалы, ориентированной горизонтально
        /// </summary>
        public Form_Tuning_ScaleNumbersHor HorParamsForm
        {
            get { return m_formHorParams; }
            set { m_formHorParams = value; }
        }

        /// <summary>
        /// Свойство доступа Формы параметров для шкалы, ориентированной вертикально
        /// </summary>
        public Form_Tuning_ScaleNumbersVer VerParamsForm
        {
            get { return m_formVerParams; }
            set { m_formVerParams = value; }
        }

        /// <summary>
        /// Открыта ли форма параметров
        /// </summary>
        public bool ParamsFormOpened
        {
            get { return HorParamsForm != null || VerParamsForm != null; }
        }

        /// <summary>
        /// Метод для вызова из надформы при переключении в режим корректировки сущности
        /// </summary>
        /// <param name="onChanged">Событийный метод, вызывающийся при обозначении изменений, когда требуется перерисовка объекта</param>
        /// <param name="ptScreen">Координаты предпочтительного размещения формы параметров</param>
        public void Modify(EventHandler onChanged, Point ptScreen)
        {
            switch (this.LineDirection)
            {
                case (LineDir.Hor):
                    {
                        // A dialog opens only when none is recorded for the current direction.
                        // Later calls do nothing.
                        if (m_formHorParams == null)
                        {
                            Form_Tuning_ScaleNumbersHor fTuningHor = new Form_Tuning_ScaleNumbersHor(this, ptScreen);
                            fTuningHor.Owner = ParentForm;
                            if (onChanged != null)
                            {
                                fTuningHor.Changed += onChanged.Invoke;
                            }
                            fTuningHor.Show();
                        }
                        break;
                    }
                case (LineDir.Ver):
                    {
                        if (m_formVerParams == null)
                        {
                            Form_Tuning_ScaleNumbersVer fTuningVer = new Form_Tuning_ScaleNumbersVer(this, ptScreen);
                            fTuningVer.Owner = ParentForm;
                            if (onChanged != null)
                            {
                                fTuningVer.Changed += onChanged.Invoke;
                            }
                            fTuningVer.Show();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Вызов диалога параметров из формы, отличной от той, на которой расположен объект
        /// </summary>
        /// <param name="formOwner">"Хозяин" создаваемой формы диалога</param>
        /// <param name="onChanged">Событийный метод, вызывающийся при обозначении изменений, когда требуется перерисовка объекта</param>
        /// <param name="ptScreen">Координаты предпочтительного размещения формы параметров</param>
        public void ParametersDialog(Form formOwner, EventHandler onChanged, Point ptScreen)
        {
            switch (this.LineDirection)
            {
                case (LineDir.Hor):
                    {
                        if (m_formHorParams == null)
                        {
                            Form_Tuning_ScaleNumbersHor fTuningHor = new Form_Tuning_ScaleNumbersHor(this, ptScreen);
                            // Same as Modify, except that the dialog's owner is the given form
                            // rather than the scale's parent form.
                            fTuningHor.Owner = formOwner;
                            if (onChanged != null)
                            {
                                fTuningHor.Changed += onChanged.Invoke;
                            }
                            fTuningHor.Show();
                        }
                        break;
                    }
                case (LineDir.Ver):
                    {
                        if (m_formVerParams == null)
                        {
                            Form_Tuning_ScaleNumbersVer fTuningVer = new Form_Tuning_ScaleNumbersVer(this, ptScreen);
                            fTuningVer.Owner = formOwner;
                            if (onChanged != null)
                            {
                                fTuningVer.Changed += onChanged.Invoke;
                            }
                            fTuningVer.Show();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Закрытие формы параметров
        /// </summary>
        public void CloseTuningForm()
        {
            if (m_formHorParams != null)
            {
                // Each dialog is closed and its field cleared, so ParamsFormOpened becomes false.
                m_formHorParams.Close();
                m_formHorParams = null;
            }
            if (m_formVerParams != null)
            {
                m_formVerParams.Close();
                m_formVerParams = null;
            }
        }

        #endregion

        #region КОПИРОВАНИЕ И ПЕРЕНОС

        /// <summary>
        /// Копирует сущность и ее внутренний список объектов
        /// </summary>
        /// <param name="frm">Форма для конструктора</param>
        /// <param name="mvr">Прорисовщик для конструктора</param>
        /// <returns>Копия сущности</returns>
        public Scale_Numbers Copy(Form frm, Mover mvr)
        {
            double fMin;
            // The constructor receives the line count or the step to match the mode.
            // CopyPhysParams then restores both values exactly.
            if (GridOrigin == GridOrigin.ByMinLines)
            {
                fMin = MinGridLines;
            }
            else
            {
                fMin = GridStep;
            }
            Scale_Numbers numberResult = new Scale_Numbers(frm, mvr,
                                      ValueLT, ValueRB,
                                      GridOrigin, fMin,
                                      AdjustLT, AdjustRB,
                                      RelatedRect, LineDirection,
                                      PositionCoefficient,
                                      AngleToTextBasis, DistanceToTextBasis,
                                      TextsBasis, TextsAngle);
            //Физические параметры
            numberResult.CopyPhysParams(this);

            //Параметры линии
            numberResult.CopyLineParams(this);

            //Параметры числовых отображений и зазора от линии
            numberResult.CopyNumParams(this);

            //Комментарии
            numberResult.CopyComments(this);

            //Общие параметры
            numberResult.ParentID = this.ParentID;                      //Идентификатор родительской группы
            // The ID is not copied; the copy keeps its own.
            numberResult.Visible = this.Visible;                        //Доступность элемента на экране и для рисования
            numberResult.Movable = this.Movable;                        //Доступность изменений положения, масштаба, значений
            numberResult.ImmutableParams = this.ImmutableParams;        //Запреты на трансформации

            return numberResult;
        }

        /// <summary>
        /// Копирует сущность, кроме ID
        /// </summary>
        /// <param name="src">Копируемая сущность</param>
        public void CopyView(Scale_Numbers src)
        {
            // A scale with the same ID as the source is left unchanged.
            if (ID != src.ID)
            {
                //Физические параметры
                CopyPhysParams(src);

                //Параметры линии
                CopyLineParams(src);

                //Параметры числовых отображений и зазора от линии
                CopyNumParams(src);

                //Комментарии
                CopyCommentsView(src);

                DefineCover();
            }
        }

        /// <summary>
        /// Копирует физические параметры шкалы
        /// </summary>
        /// <param name="src">Источник копирования</param>
        public void CopyPhysParams(Scale_Numbers src)
        {
            //Физические параметры
            this.Values = src.Values;
            // Values are set first, so the GridStep check runs against the source's range. The
            // value of the inactive mode is stored directly, and the active one goes through its
            // setter, which switches the mode and recalculates.
            if (src.GridOrigin == GridOrigin.ByMinLines)
            {
                m_fGridStep = src.GridStep;
                this.MinGridLines = src.MinGridLines;
            }
            else
            {
                m_nMinGridLines = src.MinGridLines;
                this.GridStep = src.GridStep;
            }
            this.AdjustLT = src.AdjustLT;
            this.AdjustRB = src.AdjustRB;
        }

        /// <summary>
        /// Копирует параметры линии и штрихов
        /// </summary>
        /// <param name="src">Источник копирования</param>
        public void CopyLineParams(Scale_Numbers src)
        {
            //Параметры линии
            if (m_sideTicks == src.TicksSide || m_sideTicks == Auxi_Common.OppositeSide(src.TicksSide))
            {
                // The tick side is taken only when it fits this line's orientation, that is, when
                // it equals the current side or its opposite.
                m_sideTicks = src.TicksSide;
            }
            // TicksLength is set before SubTicksLength so the sub tick clamp uses the new tick
            // length.
            this.TicksLength = src.TicksLength;
            this.SubTicksLength = src.SubTicksLength;
            this.SubIntervals = src.SubIntervals;

            this.ShowLine = src.ShowLine;
            this.ShowInnerTicks = src.ShowInnerTicks;
            this.ShowEndTicks = src.ShowEndTicks;
            this.LineColor = src.LineColor;
        }

        /// <summary>
        /// Параметры числовых отображений и зазора от линии
        /// </summary>
        /// <param name="src">Источник</param>
        public void CopyNumParams(Scale_Numbers src)
        {
            this.ShowNumLT = src.ShowNumLT;
            this.ShowNumRB = src.ShowNumRB;
            this.ShowNumInner = src.ShowNumInner;
            // The Font instance is shared with the source, not cloned.
            this.Font = src.Font;
            this.TextsColor = src.TextsColor;
            this.TextsPositioning(src.AngleToTextBasis, src.DistanceToTextBasis, src.TextsBasis);
            this.TextsAngle = src.TextsAngle;
            this.ValuesFormat = string.Copy(src.ValuesFormat);
        }

        /// <summary>
        /// Копирование комментариев
        /// </summary>
        /// <param name="src">Источник копирования</param>
        public void CopyComments(Scale_Numbers src)
        {
            // Existing comments are dropped. Each source comment is copied for this form and
            // rebound to this scale through AddComment.
            m_comments.Clear();
            for (int i = 0; i < src.Comments.Count; i++)
            {
                AddComment(src.Comments[i].Copy(this.m_form));
            }
        }

        /// <summary>
        /// Копирование параметров отображения комментариев
        /// </summary>
        /// <param name="src">Источник копирования</param>
        public void CopyCommentsView(Scale_Numbers src)
        {
            // Comments are paired by index up to the shorter list. Extra comments on either side
            // are left as they are.
            int nCommentsToCopy = Math.Min(this.m_comments.Count, src.Comments.Count);
            for (int i = 0; i < nCommentsToCopy; i++)
            {
                this.m_comments[i].CopyView(src.Comments[i]);
            }

            DefineCover();
        }

        /// <summary>
        /// Вставка сущности в вектор сущностей в определенную позицию с учетом комментариев и их упорядочения
        /// </summary>
        /// <param name="mvr">В вектор чего вставить</param>
        /// <param name="iPos">Позиция  в упорядоченной коллекции объектов</param>
        public void IntoMover(Mover mvr, int iPos)
        {
            if (Visible)
            {
                // An invisible scale is not inserted. A position outside 0..Count is ignored.
                if (iPos < 0 || mvr.Count < iPos)
                {
                    return;
                }

                //Вставка самого объекта
                mvr.Insert(iPos, this);

                //Вставка видимых объектов в обратном порядке, так как Insert смещает подобъекты при вставке, чтобы сохранить порядок
                for (int i = m_comments.Count - 1; i >= 0; i--)
                {
                    if (m_comments[i].Visible)
                    {
                        // Inserting from the last comment down at the same position leaves the
                        // visible comments in list order at iPos, with the scale right after them.
                        mvr.Insert(iPos, m_comments[i]);
                    }
                }
            }
        }

        #endregion

        #region УПРАВЛЕНИЕ ОКНОМ И КУРСОРОМ

        /// <summary>
        /// Перемещает курсор мыши, временно отключая отслеживание мыши
        /// </summary>
        /// <param name="pt">Координаты в клиентской области формы</param>
        void AdjustCursorPosition(PointF pt)
        {
            //Отключение отслеживания мыши
            m_supervisor.MouseTraced = false;
            // The point is in client coordinates of the tab page when the scale sits on one, and
            // of the form otherwise.
            if (m_tabpage != null) //Если элемент расположен на закладке
            {
                Cursor.Position = m_tabpage.PointToScreen(Point.Round(pt));
            }
            else//Элемент какой-то дочерней формы
            {
                Cursor.Position = m_form.PointToScreen(Point.Round(pt));
            }

            // Tracing is switched back on only after the cursor jump, so the jump itself is not
            // traced.
            m_supervisor.MouseTraced = true;
        }

        /// <summary>
        /// Определение покрывающих элементов, обновление ограничивающего прямоугольника
        /// с комментариями и границ рабочего поля
        /// </summary>
        public override void DefineCover()
        {
            Cursor curCursor;
            // A horizontal line moves only vertically and a vertical one only horizontally. The
            // cursor shows that direction, or the matching no-move cursor when movement is off.
            if (!this.Movable)
            {
                curCursor = (LineDirection == LineDir.Hor) ? Cursors.NoMoveVert : Cursors.NoMoveHoriz;
            }
            else
            {
                curCursor = (LineDirection == LineDir.Hor) ? Cursors.SizeNS : Cursors.SizeWE;
            }

            // Frame must be current before it is used as the single sensitive area.
            CalcFrames();

            // The one node covers Frame; comments are not part of this cover.
            cover = new Cover(new CoverNode(0, Frame, curCursor));

            if (this.TransparentForMover)
            {
                cover.SetBehaviour(Behaviour.Transparent);
            }
        }

        /// <summary>
        /// Фиксация текущих координат перемещаемой сущности
        /// </summary>
        /// <param name="ptMouse">Положение мыши на экранной форме</param>
        /// <param name="catcher">Клавиша мыши</param>
        /// <param name="iNode">Номер "ручки"</param>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            // Only the left button records the press point; the node number is not used.
            if (catcher == MouseButtons.Left)
            {
                Press(ptMouse, iNode);
            }
        }

        /// <summary>
        /// Фиксация координат нажатия
        /// </summary>
        /// <param name="ptMouse">Координаты нажатия</param>
        public void Press(Point ptMouse)
        {
            this.ptPressed = ptMouse;
        }

        //Координаты мыши при нажатии
        private PointF ptPressed;

        /// <summary>
        /// Фиксация координат нажатия для заданной "ручки"
        /// </summary>
        /// <param name="ptMouse">Координаты мыши при нажатии</param>
        /// <param name="iNode">Номер "ручки"</param>
        public void Press(Point ptMouse, int iNode)
        {
            Press(ptMouse);
        }

        /// <summary>
        /// Перемещение по горизонтали и вертикали
        /// </summary>
        /// <param name="dx">Смещение по горизонтали</param>
        /// <param name="dy">Смещение по вертикали</param>
        public override void Move(int dx, int dy)
        {
            if (LineDirection == LineDir.Hor)
            {
                // Movement across the line only: dx is discarded for a horizontal line and dy for
                // a vertical one.
                dx = 0;
                this.m_ptLT.Y += dy;
                this.m_ptRB.Y += dy;
                // The frames are shifted in place instead of recomputed, because a pure
                // translation keeps their size.
                this.m_frame.Y += dy;
                this.m_frameWithComments.Y += dy;
                // The coefficient follows the actual position and can leave 0..1 when the line is
                // dragged past the area; Flip handles such values.
                m_coefPosition = Auxi_Geometry.CoefficientByCoor(m_rcRelated.Top, m_rcRelated.Bottom, this.m_ptLT.Y);
            }
            else
            {
                dy = 0;
                this.m_ptLT.X += dx;
                this.m_ptRB.X += dx;
                this.m_frame.X += dx;
                this.m_frameWithComments.X += dx;
                m_coefPosition = Auxi_Geometry.CoefficientByCoor(m_rcRelated.Left, m_rcRelated.Right, this.m_ptLT.X);
            }
            CommentsNotification();
        }

        /// <summary>
        /// Обработчик перемещения мыши
        /// </summary>
        /// <param name="iNode">Номер "ручки" - для совместимости с классом Cover - не используется</param>
        /// <param name="dx">Смещение по горизонтали, рассчитанное вызывающим методом</param>
        /// <param name="dy">Смещение по вертикали, рассчитанное вызывающим методом</param>
        /// <param name="ptMouse">Положение мыши для возможности перемещения курсора в соответствии с величиной и направлением отображения</param>
        /// <param name="catcher">Клавиша мыши</param>
        /// <returns>true, если перемещение проведено</returns>
        public override bool MoveNode(int iNode,
                                      int dx, int dy,
                                      Point ptMouse, MouseButtons catcher)
        {
            bool moved = false;
            if (catcher == MouseButtons.Left)
            {
                if (Movable)
                {
                    if (LineDirection == LineDir.Hor)
                    {
                        // The cursor is held at the press point along the line's axis and follows
                        // the mouse only across it, so it stays over the scale while dragging.
                        AdjustCursorPosition(new PointF(ptPressed.X, ptMouse.Y));
                        Move(0, dy);
                    }
                    else
                    {
                        AdjustCursorPosition(new PointF(ptMouse.X, ptPressed.Y));
                        Move(dx, 0);
                    }
                    moved = true;
                }
                else
                {
                    // When movement is off, the cursor is put back at the press point after every
                    // step.
                    AdjustCursorPosition(ptPressed);
                }
            }
            return moved;
        }
       
        #endregion

        #region РАБОТА С ГРУППАМИ

        /// <summary>
        /// Копия шкалы, повернутая на прямой угол и размещенная в новом прямоугольнике
        /// </summary>
        /// <param name="rotation">Направление поворота</param>
        /// <param name="rcNew">Относительно какого прямоугольника</param>
        /// <returns>Копия объекта, измененная в соответствии со вновь присвоенным прямоугольником и направлением поворота</returns>
        public Scale_Numbers RotatedScale(Rotation rotation, RectangleF rcNew)
        {
            //Положение линии
            LineDir lnNew = (this.LineDirection == LineDir.Ver) ? LineDir.Hor : LineDir.Ver;

            //Шаг разметки координат
            double griddef = (GridOrigin == GridOrigin.ByStep) ? m_fGridStep : m_nMinGridLines;

            double valLT;
            double valRB;
            bool bLT;
            bool bRB;
            double precoef;
            // Rotating on screen moves top to right, right to bottom, bottom to left and left to
            // top. Clockwise, a horizontal line's left end becomes the top end, so values keep
            // their order, and a line at the top edge ends up at the right edge, so the
            // coefficient is mirrored as in Flip.
            if (rotation == Rotation.Clockwise)
            {
                if (LineDirection == LineDir.Hor)
                {
                    valLT = m_fLT;
                    valRB = m_fRB;
                    bLT = m_bAdjust_LT;
                    bRB = m_bAdjust_RB;
                    if (m_coefPosition < -1)
                    {
                        precoef = -m_coefPosition;
                    }
                    else if (m_coefPosition <= 0)
                    {
                        precoef = 1;
                    }
                    else if (m_coefPosition >= 2)
                    {
                        precoef = -m_coefPosition;
                    }
                    else if (m_coefPosition >= 1)
                    {
                        precoef = 0;
                    }
                    else
                    {
                        precoef = 1.0 - m_coefPosition;
                    }
                }
                else
                {
                    // Clockwise, a vertical line's top end becomes the right end, so the end
                    // values and their adjust flags swap. A line at the left edge goes to the top
                    // edge, so the coefficient is kept.
                    valLT = m_fRB;
                    valRB = m_fLT;
                    bLT = m_bAdjust_RB;
                    bRB = m_bAdjust_LT;
                    precoef = m_coefPosition;
                }
            }
            else
            {
                // Counterclockwise the roles are reversed. A horizontal line's left end becomes
                // the bottom end, so its values swap. A vertical line's top end becomes the left
                // end, so its values keep their order and its coefficient is mirrored.
                if (LineDirection == LineDir.Hor)
                {
                    valLT = m_fRB;
                    valRB = m_fLT;
                    bLT = m_bAdjust_RB;
                    bRB = m_bAdjust_LT;
                    precoef = m_coefPosition;
                }
                else
                {
                    valLT = m_fLT;
                    valRB = m_fRB;
                    bLT = m_bAdjust_LT;
                    bRB = m_bAdjust_RB;
                    if (m_coefPosition < -1)
                    {
                        precoef = -m_coefPosition;
                    }
                    else if (m_coefPosition <= 0)
                    {
                        precoef = 1;
                    }
                    else if (m_coefPosition >= 2)
                    {
                        precoef = -m_coefPosition;
                    }
                    else if (m_coefPosition >= 1)
                    {
                        precoef = 0;
                    }
                    else
                    {
                        precoef = 1.0 - m_coefPosition;
                    }
                }
            }

            double angleToTextBasisNew;
            double angleTextsNew;
            if (rotation == Rotation.Clockwise)
            {
                // Both text angles turn by a quarter turn in the rotation's sense and are brought
                // back to the LimitedRadian range, as the constructor does.
                angleToTextBasisNew = Auxi_Common.LimitedRadian(m_angleToTextBasis - Math.PI / 2.0);
                angleTextsNew = Auxi_Common.LimitedRadian(m_angleTexts - Math.PI / 2.0);
            }
            else
            {
                angleToTextBasisNew = Auxi_Common.LimitedRadian(m_angleToTextBasis + Math.PI / 2.0);
                angleTextsNew = Auxi_Common.LimitedRadian(m_angleTexts + Math.PI / 2.0);
            }

            //Копия и видоизменение
            Scale_Numbers groupResult = new Scale_Numbers(m_form, m_supervisor,
                                                          valLT, valRB,
                                                          m_gridOrigin, griddef,
                                                          bLT, bRB,
                                                          rcNew, lnNew,
                                                          precoef,
                                                          angleToTextBasisNew, m_distToTextBasis,
                                                          m_basisTexts, angleTextsNew);
            //Новое положение штрихов
            groupResult.TicksSide = Auxi_Common.Rotate(m_sideTicks, rotation);

            //Параметры линии
            groupResult.TicksLength = TicksLength;
            groupResult.LineColor = LineColor;
            groupResult.ShowLine = ShowLine;
            groupResult.ShowEndTicks = ShowEndTicks;
            groupResult.ShowInnerTicks = ShowInnerTicks;

            //Параметры числовых отображений и зазора от линии
            groupResult.ShowNumLT = ShowNumLT;
            groupResult.ShowNumRB = ShowNumRB;
            groupResult.ShowNumInner = ShowNumInner;
            groupResult.TextsColor = TextsColor;
            groupResult.Font = Font;

            //Общие параметры
            groupResult.ID = ID;          //Собственный уникальный идентификатор
            // The result takes the same ID and ParentID as the source.
            groupResult.ParentID = ParentID;  //Идентификатор родительской группы
            groupResult.Visible = Visible;    //Доступность элемента на экране и для рисования
            groupResult.VisibleAsMember = VisibleAsMember; 
            groupResult.Movable = Movable;    //Доступность изменений положения, масштаба, значений
            groupResult.ImmutableParams = ImmutableParams;

            //Доработка: комментарии должны быть рассчитаны по преобразованному прямоугольнику
            double dx;
            double dy;

            // Comments turn by the same quarter turn as the labels: −π/2 clockwise, +π/2
            // otherwise.
            double angleAdd = (rotation == Rotation.Clockwise) ? -Math.PI / 2.0 : Math.PI / 2.0;
            foreach (CommentToRect cmt in m_comments)
            {
                // The source's own comment objects are recomputed against rcNew and added to the
                // result. The source list still refers to these same, now rotated, instances.
                cmt.CoefficientsAfterRotation(rotation, out dx, out dy);
                cmt.ParentRect = rcNew;
                cmt.NewLocationByCoefficients(dx, dy);
                cmt.Angle += angleAdd;
                groupResult.AddComment(cmt);
            }

            return groupResult;
        }

        #endregion

        #region СЕРИАЛИЗАЦИЯ

        /// <summary>
        /// Запись параметров в реестр, добавляя когерентную информацию к строке ключа
        /// </summary>
        /// <param name="regkey">Ключ</param>
        /// <param name="strAdd">Добавочная информация в имени записи</param>
        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            // Any exception ends the write silently. Comments after the point of failure are not
            // written.
            try
            {
                int i;
                // The multi-string has 46 entries at fixed positions: 0 version, 1–7 physical
                // values, 8–11 area, 12–17 line and text placement, 18–28 ticks and line color,
                // 29–39 labels, 40 restrictions, 41 comment count, 42 ID, 43 ParentID, 44 Visible,
                // 45 Movable. FromRegistry reads by these indices.
                regkey.SetValue(nameMain + strAdd,
                                new string[] {
                                    m_version.ToString(),                               //m_version -- для упрощения чтения

                                    //Физические параметры
                                    ValueLT.ToString(),                                 //ValueLT
                                    ValueRB.ToString(),                                 //ValueRB
                                    ((int)GridOrigin).ToString(),                       //GridOrigin
                                    GridStep.ToString(),                                //GridStep
                                    MinGridLines.ToString(),                            //MinGridLines
                                    AdjustLT.ToString(),                                //AdjustLT
                                    AdjustRB.ToString(),                                //AdjustRB

                                    //Геометрические параметры линии со шкалой
                                    RelatedRect.X.ToString(),                           //RelatedRect.X
                                    RelatedRect.Y.ToString(),                           //RelatedRect.Y
                                    RelatedRect.Width.ToString(),                       //RelatedRect.Width
                                    RelatedRect.Height.ToString(),                      //RelatedRect.Height

                                    ((int)LineDirection).ToString(),                    //LineDirection
                                    PositionCoefficient.ToString(),                     //PositionCoefficient
                                    m_angleToTextBasis.ToString(),                      //AngleToTextBasis
                                    m_distToTextBasis.ToString(),                       //DistanceToTextBasis

                                    ((int)m_basisTexts).ToString(),                     //TextsBasis
                                    m_angleTexts.ToString(),                            //TextsAngle
                                    ((int)TicksSide).ToString(),                        //TicksSide
                                    TicksLength.ToString(),                             //TicksLength
                                    SubTicksLength.ToString(),                          //SubTicksLength
                                    SubIntervals.ToString(),                            //SubIntervals
                                    ShowLine.ToString(),                                //ShowLine
                                    ShowInnerTicks.ToString(),                          //ShowInnerTicks
                                    ShowEndTicks.ToString(),                            //ShowEndTicks
                                    LineColor.A.ToString(),                             //LineColor.A
                                    LineColor.R.ToString(),                             //LineColor.R
                                    LineColor.G.ToString(),                             //LineColor.G
                                    LineColor.B.ToString(),                             //LineColor.B

                                    //Числовые параметры
                                    ShowNumLT.ToString(),                               //ShowNumLT
                                    ShowNumInner.ToString(),                            //ShowNumInner
                                    ShowNumRB.ToString(),                               //ShowNumRB
                                    Font.Name.ToString(),                               //Font.Name
                                    Font.SizeInPoints.ToString(),                       //Font.SizeInPoints
                                    ((int)Font.Style).ToString(),                       //Font.Style
                                    TextsColor.A.ToString(),                            //TextsColor.A
                                    TextsColor.R.ToString(),                            //TextsColor.R
                                    TextsColor.G.ToString(),                            //TextsColor.G
                                    TextsColor.B.ToString(),                            //TextsColor.B
                                    ValuesFormat,                                                   //ValuesFormat

                                    ((int)m_immutableParams).ToString(),                            //ImmutableParams

                                    //Комментарии
                                    m_comments.Count.ToString(),                                    //Comments.Count

                                    //Общие
                                    ID.ToString(),                                       //ID
                                    ParentID.ToString(),                                 //ParentID
                                    Visible.ToString(),                                  //Visible
                                    Movable.ToString(),                                  //Movable
                                },
                                RegistryValueKind.MultiString);

                //Комментарии
                for (i = 0; i < m_comments.Count; i++)
                {
                    // Each comment goes under its own value name: the scale's name plus
                    // "_comment_" and its index. The reader builds the same names from the stored
                    // count.
                    m_comments[i].IntoRegistry(regkey, nameMain + strAdd + "_comment_" + i.ToString());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Чтение параметров из реестра по состоявшемуся ключу
        /// </summary>
        /// <param name="frm">Форма для конструктора</param>
        /// <param name="mvr">Прорисовщик для конструктора</param>
        /// <param name="regkey">Ключ</param>
        /// <param name="strAdd">Добавочная информация в имени записи</param>
        /// <returns>Если ключ не открыт, возвращает null</returns>
        public static Scale_Numbers FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            try
            {
                string[] strData = (string[])regkey.GetValue(nameMain + strAdd);
                // Data is rejected when it is missing, has fewer than the 46 entries written by
                // IntoRegistry, or has a version below 707.
                if (frm == null || mvr == null || strData == null || strData.Length < 46 || Convert.ToInt32(strData[0]) < 707)
                {
                    return null;
                }

                //Физические параметры
                GridOrigin grorigin = (GridOrigin)Convert.ToInt32(strData[3]);
                double fGridStep = Convert.ToDouble(strData[4]);
                int nMinGridLines = Convert.ToInt32(strData[5]);
                // The constructor receives either the line count or the step, depending on the
                // stored mode.
                double fMin = (grorigin == GridOrigin.ByMinLines) ? nMinGridLines : fGridStep;

                //Параметры линии
                RectangleF rcRel = Auxi_Convert.ToRectangleF(strData, 8);
                LineDir lnDir = (LineDir)Convert.ToInt32(strData[12]);
                double coefPosition = Convert.ToDouble(strData[13]);
                double angleToTextBasis = Convert.ToDouble(strData[14]);
                double distToTextBasis = Convert.ToDouble(strData[15]);
                TextBasis text_basis = (TextBasis)Convert.ToInt32(strData[16]);
                double angleText = Convert.ToDouble(strData[17]);

                Scale_Numbers numberResult = new Scale_Numbers(frm, mvr,
                                                               Convert.ToDouble(strData[1]), Convert.ToDouble(strData[2]),
                                                               grorigin, fMin,
                                                               Convert.ToBoolean(strData[6]), Convert.ToBoolean(strData[7]),
                                                               rcRel, lnDir, coefPosition,
                                                               angleToTextBasis, distToTextBasis,
                                                               text_basis, angleText);

                if (numberResult == null)
                {
                    return null;
                }

                //Положение штрихов
                numberResult.TicksSide = (Side)Convert.ToInt32(strData[18]);
                numberResult.TicksLength = Convert.ToInt32(strData[19]);
                numberResult.SubTicksLength = Convert.ToInt32(strData[20]);
                numberResult.SubIntervals = Convert.ToInt32(strData[21]);
                numberResult.ShowLine = Convert.ToBoolean(strData[22]);
                numberResult.ShowInnerTicks = Convert.ToBoolean(strData[23]);
                numberResult.ShowEndTicks = Convert.ToBoolean(strData[24]);
                numberResult.LineColor = Auxi_Convert.ToColor(strData, 25);
                //Числовые параметры
                numberResult.ShowNumLT = Convert.ToBoolean(strData[29]);
                numberResult.ShowNumInner = Convert.ToBoolean(strData[30]);
                numberResult.ShowNumRB = Convert.ToBoolean(strData[31]);
                numberResult.Font = Auxi_Convert.ToFont(strData, 32);
                numberResult.TextsColor = Auxi_Convert.ToColor(strData, 35);
                // A format not in the supported list is ignored, and the constructor's default
                // stays.
                numberResult.ValuesFormat = strData[39];

                numberResult.ImmutableParams = (Immutable)Convert.ToInt32(strData[40]);

                //Комментарии
                int cmntCount = Convert.ToInt32(strData[41]);
                // Comments are restored against the line rectangle of the scale just built. One
                // that fails to load is skipped, so fewer comments than the stored count can come
                // back.
                RectangleF curLineRect = numberResult.LineRect;
                for (int i = 0; i < cmntCount; i++)
                {
                    CommentToRect curComnt = CommentToRect.FromRegistry(frm, curLineRect, regkey, nameMain + strAdd + "_comment_" + i.ToString());
                    if (curComnt != null)
                    {
                        numberResult.AddComment(curComnt);
                    }
                }

                //Общие параметры
                numberResult.ParentID = Convert.ToInt64(strData[43]);    //Идентификатор родительской группы
                // Entry 42, the saved ID, is not read, so the restored scale keeps the ID it got
                // on creation.
                numberResult.Visible = Convert.ToBoolean(strData[44]);   //Доступность элемента на экране и для рисования
                numberResult.Movable = Convert.ToBoolean(strData[45]);   //Доступность изменений положения, масштаба, значений
                return numberResult;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Запись параметров в двоичный файл с контролем версии
        /// </summary>
        /// <param name="bw">Двоичный поток</param>
        public void IntoFile(BinaryWriter bw)
        {
            // The write order must match FromFile field for field. An exception stops writing part
            // way and leaves a partial record in the stream.
            try
            {
                //Версия для контроля
                bw.Write(m_version);

                //Физические параметры
                bw.Write(ValueLT);
                bw.Write(ValueRB);
                bw.Write((int)GridOrigin);
                bw.Write(GridStep);
                bw.Write(MinGridLines);
                bw.Write(AdjustLT);
                bw.Write(AdjustRB);

                //Геометрические параметры линии со шкалой
                Auxi_IO.Write_RectangleF(bw, RelatedRect);
                bw.Write((int)LineDirection);
                bw.Write(PositionCoefficient);
                bw.Write(m_angleToTextBasis);
                bw.Write(m_distToTextBasis);

                //Параметры текстов и штрихов
                bw.Write((int)m_basisTexts);
                bw.Write(m_angleTexts);
                bw.Write((int)TicksSide);
                bw.Write(TicksLength);
                bw.Write(SubTicksLength);
                bw.Write(SubIntervals);
                bw.Write(ShowLine);
                bw.Write(ShowInnerTicks);
                bw.Write(ShowEndTicks);
                Auxi_IO.Write_Color(bw, LineColor);

                //Числовые параметры
                bw.Write(ShowNumLT);
                bw.Write(ShowNumInner);
                bw.Write(ShowNumRB);
                Auxi_IO.Write_Font(bw, Font);
                Auxi_IO.Write_Color(bw, TextsColor);
                bw.Write(ValuesFormat);
                bw.Write((int)ImmutableParams);

                //Комментарии
                bw.Write(m_comments.Count);
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].IntoFile(bw);
                }

                //Общие параметры
                bw.Write(ID);
                bw.Write(ParentID);
                bw.Write(Visible);
                bw.Write(Movable);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Чтение параметров из двоичного файла с контролем версии
        /// </summary>
        /// <param name="frm">Форма для конструктора</param>
        /// <param name="mvr">Прорисовщик для конструктора</param>
        /// <param name="br">Двоичный поток</param>
        /// <returns>Сущность, при ошибке null</returns>
        public static Scale_Numbers FromFile(Form frm, Mover mvr, BinaryReader br)
        {
            try
            {
                // The version is read first and checked before anything else; versions below 707
                // give null.
                int version = br.ReadInt32();
                if (frm == null || mvr == null || version < 707)
                {
                    return null;
                }

                //Физические параметры
                double fVal_L = br.ReadDouble();
                double fVal_R = br.ReadDouble();
                GridOrigin origin = (GridOrigin)br.ReadInt32();
                double fGridStep = br.ReadDouble();
                int nMinGridLines = br.ReadInt32();
                double fMin = (origin == GridOrigin.ByMinLines) ? nMinGridLines : fGridStep;

                //Параметры линии
                bool bAdjustLT = br.ReadBoolean();
                bool bAdjustRB = br.ReadBoolean();
                RectangleF rcRelated = Auxi_IO.Read_RectangleF(br);
                LineDir lnDir = (LineDir)br.ReadInt32();
                double coefPos = br.ReadDouble();
                double angleToTextBasis = br.ReadDouble();
                double distToTextBasis = br.ReadDouble();
                TextBasis text_basis = (TextBasis)br.ReadInt32();
                double angleText = br.ReadDouble();

                Scale_Numbers numberResult = new Scale_Numbers(frm, mvr,
                                                               fVal_L, fVal_R,
                                                               origin, fMin,
                                                               bAdjustLT, bAdjustRB,
                                                               rcRelated, lnDir, coefPos,
                                                               angleToTextBasis, distToTextBasis,
                                                               text_basis, angleText);
                if (numberResult == null)
                {
                    return null;
                }

                if (origin == GridOrigin.ByMinLines)
                {
                    numberResult.MinGridLines_Store = nMinGridLines;
                }
                else
                {
                    numberResult.GridStep_Store = fGridStep;
                }

                //Положение штрихов
                numberResult.TicksSide = (Side)br.ReadInt32();
                numberResult.TicksLength = br.ReadInt32();
                numberResult.SubTicksLength = br.ReadInt32();
                numberResult.SubIntervals = br.ReadInt32();
                numberResult.ShowLine = br.ReadBoolean();
                numberResult.ShowInnerTicks = br.ReadBoolean();
                numberResult.ShowEndTicks = br.ReadBoolean();
                numberResult.LineColor = Auxi_IO.Read_Color(br);

                //Числовые параметры
                numberResult.ShowNumLT = br.ReadBoolean();
                numberResult.ShowNumInner = br.ReadBoolean();
                numberResult.ShowNumRB = br.ReadBoolean();
                numberResult.Font = Auxi_IO.Read_Font(br);
                numberResult.TextsColor = Auxi_IO.Read_Color(br);
                numberResult.ValuesFormat = br.ReadString();
                numberResult.ImmutableParams = (Immutable)br.ReadInt32();

                //Комментарии
                int cmntCount = br.ReadInt32();
                if (cmntCount > 0)
                {
                    RectangleF curLineRect = numberResult.LineRect;
                    for (int i = 0; i < cmntCount; i++)
                    {
                        CommentToRect curComnt = CommentToRect.FromFile(frm, curLineRect, br);
                        if (curComnt != null)
                        {
                            numberResult.AddComment(curComnt);
                        }
                    }
                }

                //Общие параметры
                br.ReadInt64();
                // The saved ID read just above is discarded, so the restored scale keeps the ID it
                // got on creation.
                numberResult.ParentID = br.ReadInt64();     //Идентификатор родительской группы
                numberResult.Visible = br.ReadBoolean();    //Доступность элемента на экране и для рисования
                numberResult.Movable = br.ReadBoolean();    //Доступность изменений положения, масштаба, значений
                return numberResult;
            }
            catch
            {
                // On any read error the result is null, and the reader is left wherever the
                // failure happened.
                return null;
            }
        }
        #endregion

        #region КОНСТАНТЫ
        //геометрические константы
        static int m_minsize = 16;
        /// <summary>
        /// Main tick length range used by the TicksLength setter. m_minsize above is the minimum
        /// line length and minimum area side, in pixels.
        /// </summary>
        static int minLengthTicks = 3;
        static int maxLengthTicks = 20;
        /// <summary>
        /// Sub ticks are at least 1 pixel long and at most one less than the main ticks.
        /// </summary>
        static int minLengthSubTicks = 1;

        //Константы
        static int minSubIntervals = 1;
        /// <summary>
        /// Sub interval range used by the SubIntervals setter.
        /// </summary>
        static int maxSubIntervals = 10;
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
namespace MoveGraphLibrary
{
    public class Plot : GraphicalObject
    {
        #region Вспомогательные константы - номера узлов
        /// <summary>
        /// Numbers of the cover nodes built in DefineCover and tested in MoveNode. The two must
        /// agree.
        /// </summary>
        public static int Node_Border_Left = 0;        //Узел на левой границе
        public static int Node_Border_Right = 1;       //Узел на правой границе
        public static int Node_Border_Top = 2;         //Узел на верхней границе
        public static int Node_Border_Bottom = 3;      //Узел на нижней границе
        public static int Node_Body = 4;               //Узел в теле
        #endregion

        //Номер версии
        private int m_version = 701;
        //Список шкал соподчинения для горизонтальных линий
        private List<Scale> scalesHor = new List<Scale>();
        //Список шкал соподчинения для вертикальных линий
        private List<Scale> scalesVer = new List<Scale>();
        //Минимальное число линий
        private const int m_minLines = 8;
        //Подложка - рисует саму область графика и экранирует "лишнюю" информацию :-)
        private RectCorners m_rectcorners;
        private Underlayer m_underlayer;
        //Комментарии (строки, привязанные к прямоугольникам)
        private List<CommentToRect> m_comments = new List<CommentToRect>();
            //Номера выбранных горизонтальных и вертикальных шкал соподчинения
        private int iSelHorScale;
        private int iSelVerScale;
        //Линии
        private List<MarkedLine> m_lines = new List<MarkedLine>();
        //Параметры графика
        private Form_PlotParams formParams;  //Форма с параметрами
        private Form formParent;             //Форма - владелец
        //Исходные команды, передаваемые объекту
        private Immutable m_immutableParams; 
        //Сопоставление диапазона возможных значений цветам
        private double fMin_ColorMap;
        private double fMax_ColorMap;
        private Color clrmin_ColorMap;
        private Color clrmax_ColorMap;

        //===Имена объектов в реестре===
        private const string namePlotAuxi = "Plot_Auxi_";
        /// <summary>
        /// Registry value names. The key prefix strP is appended to each.
        /// </summary>
        private const string nameLines = "Plot_Lines";
        private const string nameColorMap = "Plot_ColorMap";
        #region Конструкторы
        public Plot(Form frm, RectangleF rc, Side sideHsc, double fL, double fR, GridOrigin originVerGrid, double paramVerGrid, 
            Side sideVsc, double fT, double fB, GridOrigin originHorGrid, double paramHorGrid)
        {
            //Форма
            formParent = frm;
            //Фон
            m_underlayer = new Underlayer(rc);

            //Горизонтальная шкала соподчинения
            TextBasis tbasis;
            //Проверка стороны вывода горизонтальной шкалы соподчинения
            CheckHorScaleSide(ref sideHsc, out tbasis);
            //Координата в %
            double dv;
            // dv 0.0 places the scale on the top or left edge, and 1.0 on the bottom or right
            // edge. The scale's side is the opposite one.
            if (sideHsc == Side.N) dv = 0.0;       //Выводится сверху
            else dv = 1.0;                         //Выводится снизу            
            //Шкала соподчинения
            Scale s = new Scale(frm, fL, fR, originVerGrid, paramVerGrid, false, false, m_underlayer.Area, LineDir.Hor, dv, Auxi_Common.OppositeSide(sideHsc),
                new Lining(tbasis, 0.0f, 0.0f, 0));    //Без смещения
            //Добавление в список шкал
            AddHorScale(s);

            //Вертикальная шкала соподчинения
            //Проверка стороны вывода вертикальной шкалы соподчинения
            CheckVerScaleSide(ref sideVsc, out tbasis);
            //Координата в %
            if (sideVsc == Side.W) dv = 0.0;       //Выводится слева
            else dv = 1.0;                         //Выводится справа
            //Шкала соподчинения
            s = new Scale(frm, fT, fB, originHorGrid, paramHorGrid, false, false, m_underlayer.Area, LineDir.Ver, dv, Auxi_Common.OppositeSide(sideVsc),
                new Lining(tbasis, 0.0f, 0.0f, 0));
            //Добавление в список шкал
            AddVerScale(s);

            //Остальные параметры - базовые
            NewGeneralParams();
            //Ограничивающий прямоугольник
            m_rectcorners = new RectCorners(m_underlayer.Area, new Delegate_Rect(CornersRelocated));
            // The corner object carries the plot ID so it can be tied back to this plot.
            m_rectcorners.ParentID = this.ID;
        }
        /// <summary>
        /// The default plot has a horizontal scale along the bottom running from 0 to 100. Its
        /// vertical scale on the left runs from 10 at the top to -10 at the bottom.
        /// </summary>
        public Plot(Form frm, RectangleF rc) : this(frm, rc, Side.S, 0.0, 100.0, GridOrigin.ByMinLines, 6.0, Side.W, 10.0, -10.0, GridOrigin.ByMinLines, 4)
        {
        }
        public Plot(Form frm, Scale horScale, Scale verScale)
        {
            // This constructor requires a horizontal-line scale, a vertical-line scale, and one
            // shared RelatedRect. When the check fails, nothing is assigned, including the
            // underlayer and the rectangle corners. FromRegistry and FromFile test the same
            // conditions before calling it.
            if ((horScale.LineDirection == LineDir.Hor) && (verScale.LineDirection == LineDir.Ver) && (horScale.RelatedRect == verScale.RelatedRect))
            {
                //Форма - владелец
                formParent = frm;
                //Подложка
                m_underlayer = new Underlayer(horScale.RelatedRect);
                //Горизонтальная шкала соподчинения
                AddHorScale(horScale);
                //Вертикальная шкала соподчинения
                AddVerScale(verScale);
                //Остальные параметры - базовые
                NewGeneralParams();
                //Ограничивающий прямоугольник
                m_rectcorners = new RectCorners(m_underlayer.Area, new Delegate_Rect(CornersRelocated));
                m_rectcorners.ParentID = this.ID;
            }
        }
        #endregion

        #region Начальная и вспомогательные подготовки
        /// <summary>
        /// Resets the selection, comments, lines and colour map to their defaults. The constructors
        /// call it after the first two scales are added.
        /// </summary>
        private void NewGeneralParams()
        {
            //Номера выбранных горизонтальных и вертикальных шкал соподчинения
            iSelHorScale = 0;
            iSelVerScale = 0;
            //Комментарии
            m_comments = new List<CommentToRect>();
            //Линии
            Color[] allc = new Color[] { Color.Blue, Color.Red, Color.DarkGreen, Color.BlueViolet, Color.Lime, Color.Firebrick, Color.DarkOrange, Color.Black };//Цвета для линий
            m_lines = new List<MarkedLine>();
            for (int k = 0; k < m_minLines; k++)
            {
                // Colours repeat if m_minLines exceeds the palette size.
                Color clrFinal = allc[k % allc.Length];
                m_lines.Add(new MarkedLine(MarkedLineType.PureLine, new Pen(clrFinal), new Marker(MarkerType.Circle, clrFinal, 2 * Marker.MinHalfSize)));
            }
            // The last two default lines also get markers, taking MarkerType values 0 and 1.
            int j = m_minLines - 2;
            for (int k = 0; j < m_minLines; k++, j++)
            {
                m_lines[j].Type = MarkedLineType.LinePlusMarkers;
                m_lines[j].MarkerType = (MarkerType)k;
            }
            //Сопоставление диапазона возможных значений цветам
            fMin_ColorMap = 0.0;
            fMax_ColorMap = 1.0;
            clrmin_ColorMap = Color.Blue;
            clrmax_ColorMap = Color.Red;
        }
        /// <summary>
        /// Only a south-side horizontal scale is kept. Any other side is forced to north, and the
        /// text basis is set to match.
        /// </summary>
        private void CheckHorScaleSide(ref Side sideHor, out TextBasis basis)
        {
            if (sideHor == Side.S)
            {
                basis = TextBasis.N;//Надписи выходят за верхнюю границу
                return;
            }
            //Надписи должны выводиться сверху
            sideHor = Side.N;
            basis = TextBasis.S;    //Надписи выходят за нижнюю границу
        }
        /// <summary>
        /// Only an east-side vertical scale is kept. Any other side is forced to west.
        /// </summary>
        private void CheckVerScaleSide(ref Side sideVer, out TextBasis basis)
        {
            if (sideVer == Side.E)
            {
                basis = TextBasis.W;    //Надписи выходят за левую границу
                return;
            }
            //Надписи должны выводиться слева
            sideVer = Side.W;
            basis = TextBasis.E;        //Надписи выходят за правую границу
        }
        #endregion

        #region Свойства
        /// <summary>
        /// Признак, что объектом является "сплошное" покрытие данной экранной области.
        /// </summary>
        public sealed override bool ShowCover
        {
            //Данный объект НЕ является таковым, поэтому всегда возвращается "ложь"
            get { return false; }
        }
        /// <summary>
        /// Число линий, которое не может уменьшать число элементов в массиве Lines.
        /// Соответственно, удаление линейного цвета доступно только в случае Lines.Count > MinLines.
        /// Заметьте: данный параметр не задает число допустимых цветов.
        /// </summary>
        public static int MinLines
        {
            get { return m_minLines; }
        }
        /// <summary>
        /// Подложка со всем, что размещено на ней - координатными сетками,
        /// комментариями и кривыми
        /// </summary>
        public Underlayer Underlayer { get { return m_underlayer; } }
        /// <summary>
        /// Возвращает рабочий прямоугольник.
        /// </summary>
        public RectCorners RectCorners { get  { return m_rectcorners; } }
        /// <summary>
        /// Форма - владелец.
        /// </summary>
        public Form ParentForm
        {
            set { formParent = value; }
            get { return formParent; }
        }
        /// <summary>
        /// Признак видимости объекта типа Plot.
        /// Включить - выключить видимость.
        /// </summary>
        public bool Visible
        {
            get { return base.Visible; }
            // Hiding the plot closes its settings forms and hides every scale and comment as a
            // member.
            set
            {   //Включить - выключить видимость:
                //1) объекта типа Plot
                base.Visible = value;
                //Если выключение, то закрыть форму параметрической настройки
                //и все подчиненные формы с параметрическими настройками
                if (!value) CloseTuningForms();
                //2) подчиненных объектов типа Scale
                foreach (Scale s in scalesHor)
                {
                    s.VisibleAsMember = value;
                }
                //3) подчиненных объектов типа Scale
                foreach (Scale s in scalesVer)
                {
                    s.VisibleAsMember = value;
                }
                //4) подчиненных объектов типа CommentToRect
                foreach (CommentToRect cm in m_comments)
                {
                    cm.VisibleAsMember = value;
                }
            }
        }
        /// <summary>
        /// Признак видимости объекта как подчиненного.
        /// Включить - выключить видимость.
        /// </summary>
        public bool VisibleAsMember
        {
            get { return base.VisibleAsMember; }
            set
            {
                base.VisibleAsMember = value;
                // A member is shown only when the plot is both visible and visible as a member.
                bool b = this.Visible && this.VisibleAsMember;
                //1) подчиненных объектов типа Scale
                foreach (Scale s in scalesHor)
                {
                    s.VisibleAsMember = b;
                }
                //2) подчиненных объектов типа Scale
                foreach (Scale s in scalesVer)
                {
                    s.VisibleAsMember = b;
                }
                //3) подчиненных объектов типа CommentToRect
                foreach (CommentToRect cm in m_comments)
                {
                    cm.VisibleAsMember = b;
                }
                //Если выключение, то закрыть форму параметрической настройки
                //и все подчиненные формы с параметрическими настройками
                if (!value)
                {
                    CloseTuningForms();
                }
            }
        }
        /// <summary>
        /// Массив шкал соподчинения для горизонтальных линий.
        /// </summary>
        public List<Scale> HorScales { get { return scalesHor; } }
        /// <summary>
        /// Массив шкал соподчинения для вертикальных линий.
        /// </summary>
        public List<Scale> VerScales { get { return scalesVer; } }
        /// <summary>
        /// Массив шкал соподчинения по заданному направлению линий.
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public List<Scale> ScalesByDirection(LineDir dir)
        {
            // Any value other than LineDir.Hor returns the vertical list.
            if (dir == LineDir.Hor) return scalesHor;
            return scalesVer;
        }
        /// <summary>
        /// Число объектов Scale координационной сетки горизонтальных линий сетки.
        /// Первый объект типа Scale - все равно, что масштаб по умолчанию (используется для построения вертикальных линий).
        /// </summary>
        public int HorScalesCount { get { return scalesHor.Count; } }
        /// <summary>
        /// Число объектов Scale координационной сетки вертикальных линий сетки.
        /// Первый объект типа Scale - все равно, что масштаб по умолчанию (используется для построения горизонтальных линий).
        /// </summary>
        public int VerScalesCount { get { return scalesVer.Count; } }
        /// <summary>
        /// Число объектов Scale координационной сетки горизонтальных линий сетки,
        /// которые одновременно видимы:
        /// 1) видим объект сетки и 2) видим объект шкалы.
        /// </summary>
        public int HorScalesVisible
        {
            get
            {
                int k = 0;
                foreach (Scale s in scalesHor)
                {
                    if (s.Visible && s.VisibleAsMember) k++;
                }
                return k;
            }
        }
        /// <summary>
        /// Число объектов Scale координационной сетки вертикальных линий сетки,
        /// которые одновременно видимы:
        /// 1) видим объект сетки и 2) видим объект шкалы.
        /// </summary>
        public int VerScalesVisible
        {
            get
            {
                int k = 0;
                foreach (Scale s in scalesVer)
                {
                    if (s.Visible && s.VisibleAsMember) k++;
                }
                return k;
            }
        }
        /// <summary>
        /// Номер выбранной (по умолчанию!) горизонтальной шкалы
        /// </summary>
        public int HorScaleSelected
        {
            get { return iSelHorScale; }
            set
            {   //Проверка
                // An out-of-range index is ignored, and the previous selection stays.
                if (0 <= value && value < scalesHor.Count) iSelHorScale = value;
            }
        }
        /// <summary>
        /// Номер выбранной (по умолчанию!) вертикальной шкалы
        /// </summary>
        public int VerScaleSelected
        {
            get { return iSelVerScale; }
            set
            {   //Проверка
                if (0 <= value && value < scalesVer.Count) iSelVerScale = value;
            }
        }
        /// <summary>
        /// Получить текущую (по умолчанию!) горизонтальную шкалу соподчинения (для управления вертикальными линиями сетки).
        /// </summary>
        public Scale VerGridController { get { return scalesHor[iSelHorScale]; } }
        /// <summary>
        /// Получить текущую (по умолчанию!) вертикальную шкалу соподчинения (для управления горизонтальными линиями сетки).
        /// </summary>
        public Scale HorGridController { get { return scalesVer[iSelVerScale]; } }
        /// <summary>
        /// Назначить выбранную (по умолчанию!) горизонтальную шкалу соподчинения (для управления вертикальными линиями сетки).
        /// Возвращаемое значение - номер выбранной горизонтальной шкалы соподчинения, -1 - при неудаче.
        /// </summary>
        /// <param name="iHorSel">
        /// Номер выбранной горизонтальной шкалы соподчинения (для управления вертикальными линиями сетки).
        /// </param>
        public int SetVerGridController(int iHorSel)
        {
            if (0 <= iHorSel && iHorSel < scalesHor.Count)
            {
                iSelHorScale = iHorSel;
                return iSelHorScale;
            }
            return -1;
        }
        /// <summary>
        /// Назначить выбранную (по умолчанию!) вертикальную шкалу соподчинения (для управления горизонтальными линиями сетки).
        /// Возвращаемое значение - номер выбранной вертикальной шкалы соподчинения, -1 - при неудаче.
        /// </summary>
        /// <param name="iVerSel">
        /// Номер выбранной вертикальной шкалы соподчинения (для управления горизонтальными линиями сетки).
        /// </param>
        public int SetHorGridController(int iVerSel)
        {
            if (0 <= iVerSel && iVerSel < scalesVer.Count)
            {
                iSelVerScale = iVerSel;
                return iSelVerScale;
            }
            return -1;
        }
        /// <summary>
        /// Экранные условия для графика в целом.
        /// </summary>
        public ValuesOnBorders ControllersValuesOnBorders
        {
            get
            {
                // Unlike ValuesOnBorders, the first pair here comes from HorGridController, which
                // is the selected vertical scale. The second pair comes from the selected
                // horizontal scale.
                return new ValuesOnBorders(this.HorGridController.ValueLT, this.HorGridController.ValueRB,
                    this.VerGridController.ValueLT, this.VerGridController.ValueRB);
            }
        }
        /// <summary>
        /// Горизонтальная шкала соподчинения. Для линий, выводимых в горизонтальных координатах = constant, 
        /// возвращается i-я горизонтальная шкала, если 0 &lt;= i &lt; HorScalesCount. В случае неудачи присваивается 
        /// значение VerGridController, а bFound = false.
        /// </summary>
        /// <param name="i">Индекс шкалы.</param>
        public Scale HorScale(int i, out bool bFound)
        {
            if (0 <= i && i < scalesHor.Count)
            {
                bFound = true;
                return scalesHor[i];
            }
            // An index out of range is reported through bFound. The selected horizontal scale is
            // returned, so the caller still gets a usable scale.
            bFound = false;
            return this.VerGridController;
        }
        /// <summary>
        /// Вертикальная шкала соподчинения. Для линий, выводимых в вертикальных координатах = constant, 
        /// возвращается i-я вертикальная шкала, если 0 &lt;= i &lt; VerScalesCount. В случае неудачи присваивается 
        /// значение HorGridController, а bFound = false.
        /// </summary>
        /// <param name="i">Индекс шкалы.</param>
        public Scale VerScale(int i, out bool bFound)
        {
            if (0 <= i && i < scalesVer.Count)
            {
                bFound = true;
                return scalesVer[i];
            }
            bFound = false;
            return this.HorGridController;
        }
        /// <summary>
        /// Определяет порядковый номер горизонтальной шкалы соподчинения по ее id.
        /// </summary>
        /// <returns>
        /// Порядковый номер, под которым шкала с указанным id входит в перечень
        /// горизонтальных шкал соподчинения.
        /// -1 - при неудаче.
        /// </returns>
        public int HorScaleOrder(long id)
        {
            // The search runs from the end, so among duplicate IDs the last one wins. If none
            // matches, the loop leaves k at -1.
            int k = scalesHor.Count - 1;
            for (; k >= 0; k--)
            {
                if (id == scalesHor[k].ID) break;
            }
            return k;
        }
        /// <summary>
        /// Определяет порядковый номер вертикальной шкалы соподчинения по ее id.
        /// </summary>
        /// <returns>
        /// Порядковый номер, под которым шкала с указанным id входит в перечень
        /// вертикальных шкал соподчинения.
        /// -1 - при неудаче.
        /// </returns>
        public int VerScaleOrder(long id)
        {
            int k = scalesVer.Count - 1;
            for (; k >= 0; k--)
            {
                if (id == scalesVer[k].ID) break;
            }
            return k;
        }
        /// <summary>
        /// Добавление шкалы соподчинения.
        /// </summary>
        /// <param name="formSrc">Форма-владелец.</param>
        /// <param name="sideOfRect">Сторона для вывода шкалы соподчинения.</param>
        /// <param name="fDist">Расстояние от стороны.</param>
        /// <param name="fLT">Значение для левого/верхнего  края  шкалы.</param>
        /// <param name="fRB">Значение для правого/нижнего края  шкалы.</param>
        /// <param name="originGrid">Как задается начало деления.</param>
        /// <param name="paramGrid">Параметр начала координат.</param>
        public void AddScale(Form formSrc, Side sideOfRect, int fDist, double fLT, double fRB,  GridOrigin originGrid, double paramGrid)
        {
            //Координата в %
            double dv = CoefPosBySideAndDistance(sideOfRect, fDist);
            //Сторона соподчинения (для направления линии выше)
            Side side = Auxi_Common.OppositeSide(sideOfRect);
            //Сформировать новую шкалу
            //Направление шкалы и пр.
            LineDir ld;
            TextBasis tb;
            switch (sideOfRect)
            {
                case Side.N:
                    ld = LineDir.Hor; //Линии вертикальные
                    tb = TextBasis.S; //Читается сверху
                    break;
                case Side.S:
                    ld = LineDir.Hor; //Линии вертикальные
                    tb = TextBasis.N; //Читается снизу
                    break;
                case Side.W:
                    ld = LineDir.Ver; //Линии горизонтальные
                    tb = TextBasis.E; //Читается справа
                    break;
                default: //case Side.E
                    ld = LineDir.Ver; //Линии горизонтальные
                    tb = TextBasis.W; //Читается слева
                    break;
            }
           // North and south scales go into the horizontal list, and east and west scales into the
           // vertical list. The text is placed on the side opposite the edge.
           Scale s = new Scale(formSrc, fLT, fRB, originGrid, paramGrid, false, false, 
                this.m_underlayer.Area, ld, dv, side, new Lining(tb, 0.0F, 0.0F, 0));
            s.ParentID = this.ID;   //Owner
            //Добавить ее в перечень шкал соподчинения
            switch (sideOfRect)
            {
                case Side.N:
                case Side.S:
                    this.scalesHor.Add(s);
                    break;
                default: //Side.E, Side.W
                    this.scalesVer.Add(s);
                    break;
            }
            //Определить зону покрытия
            DefineCover();
        }
        /// <summary>
        /// Функция добавляет шкалу соподчинения для горизонтальных линий.
        /// Подразумевается, что она полностью готова к использованию (id определены).
        /// При удачном добавлении возвращается true, в противном случае - false.
        /// </summary>
        public bool AddHorScale(Scale scale)
        {
            // A scale is refused if it belongs to another rectangle or controls the other line
            // direction. The cover is not rebuilt here.
            if (scale.RelatedRect != m_underlayer.Area) return false;
            if (scale.LineDirection != LineDir.Hor) return false;
            scale.ParentID = ID;   //Владелец - данный объект
            scalesHor.Add(scale);
            return true;
        }
        /// <summary>
        /// Функция добавляет шкалу соподчинения для вертикальных линий.
        /// Подразумевается, что она полностью готова к использованию (id определены).
        /// При удачном добавлении возвращается true, в противном случае - false.
        /// </summary>
        public bool AddVerScale(Scale scale)
        {
            if (scale.RelatedRect != m_underlayer.Area) return false;
            if (scale.LineDirection != LineDir.Ver) return false;
            scale.ParentID = ID;   //Владелец - данный объект
            scalesVer.Add(scale);
            return true;
        }
        /// <summary>
        /// Returns one of two kinds of value, depending on dist. A dist inside the area becomes a
        /// fraction of its size. A dist outside the area becomes a pixel offset beyond the nearest
        /// edge. With Width 200 on side W: dist 50 gives 0.25, dist -20 gives -20, and dist 230
        /// gives 30. On side E: dist -50 gives (200 - 50) / 200 = 0.75, dist 10 gives 10, and dist
        /// -230 gives -30.
        /// </summary>
        private double CoefPosBySideAndDistance(Side side, int dist)
        {
            double dv = 0.0;
            System.Drawing.RectangleF rc = m_underlayer.Area;
            switch (side)
            {
                case Side.W:
                    // A dist of 0 or less lies outside the area on the left and is kept as a pixel
                    // offset.
                    if (dist <= 0)  //Снаружи слева
                        dv = dist;
                    else if (dist > rc.Width)   //Снаружи справа
                        dv = dist - rc.Width;
                    else dv = dist / rc.Width;  //Изнутри слева
                    break;
                case Side.E:
                    // On the east side, a positive dist lies outside the area on the right. A dist
                    // between -Width and 0 lies inside.
                    if (dist > 0)
                        dv = dist;
                    else if (dist < -rc.Width)
                        dv = dist + rc.Width;
                    else
                        dv = (rc.Width + dist) / rc.Width;
                    break;
                case Side.N:
                    if (dist <= 0)
                        dv = dist;
                    else if (dist > rc.Height)
                        dv = dist - rc.Height;
                    else
                        dv = dist / rc.Height;
                    break;
                case Side.S:
                    if (dist > 0)
                        dv = dist;
                    else if (dist < -rc.Height)
                        dv = dist + rc.Height;
                    else
                        dv = (rc.Height + dist) / rc.Height;
                    break;
            }
            return dv;
        }
        /// <summary>
        /// Функция удаляет одну из шкал соподчинения для горизонтальных линий.
        /// </summary>
        /// <param name="iRemove">Индекс удаляемой шкалы.</param>
        public bool RemoveHorScale(int iRemove)
        {//Ограничение: оставить одну шкалу
            // At least one scale always remains, so the first scale and the selected index stay
            // valid.
            if (1 < scalesHor.Count && 0 <= iRemove && iRemove < scalesHor.Count)
            {
                scalesHor.RemoveAt(iRemove);
                DefineCover();
                //Текущий индекс
                if (iRemove < iSelHorScale)
                {
                    // A scale removed before the selected one shifts the selection down, so the
                    // selection keeps pointing at the same scale.
                    iSelHorScale--;
                }
                else if (iRemove == iSelHorScale)
                {
                    // When the selected scale is removed, the index stays in place and now points
                    // at the next scale. At the end of the list it is clamped. For example, with 3
                    // scales and index 2 selected, removing 2 leaves 1 selected.
                    iSelHorScale = Math.Min(iSelHorScale, scalesHor.Count - 1);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Функция удаляет одну из шкал соподчинения для вертикальных линий.
        /// </summary>
        /// <param name="iRemove">Индекс удаляемой шкалы.</param>
        public bool RemoveVerScale(int iRemove)
        {//Ограничение: оставить одну шкалу
            if (1 < scalesVer.Count && 0 <= iRemove && iRemove < scalesVer.Count)
            {
                scalesVer.RemoveAt(iRemove);
                DefineCover();
                //Текущий индекс
                if (iRemove < iSelVerScale)
                {
                    iSelVerScale--;
                }
                else if (iRemove == iSelVerScale)
                {
                    iSelVerScale = Math.Min(iSelVerScale, scalesVer.Count - 1);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Задать или определить значение аргумента для левой границы графика (возможно, будет проигнорировано!).
        /// </summary>
        public double ValueLeft { set { if (HorScales.Count == 1 && value != HorScales[0].ValueRB) HorScales[0].ValueLT = value; } get { return HorScales[HorScaleSelected].ValueLT; } }
        /// <summary>
        /// Задать или определить значение аргумента для правой границы графика (возможно, будет проигнорировано!).
        /// </summary>
        public double ValueRight { set { if (HorScales.Count == 1 && value != HorScales[0].ValueLT) HorScales[0].ValueRB = value; } get { return HorScales[HorScaleSelected].ValueRB; } }
        /// <summary>
        /// Задать или определить значение величины для верхней границы графика (возможно, будет проигнорировано!).
        /// </summary>
        public double ValueTop { set { if (VerScales.Count == 1 && value != VerScales[0].ValueRB) VerScales[0].ValueLT = value; } get { return VerScales[VerScaleSelected].ValueLT; } }
        /// <summary>
        /// Задать или определить значение величины для нижней границы графика (возможно, будет проигнорировано!).
        /// </summary>
        public double ValueBottom { set { if (VerScales.Count == 1 && value != VerScales[0].ValueLT) VerScales[0].ValueRB = value; } get { return VerScales[VerScaleSelected].ValueRB; } }
        /// <summary>
        /// Функция задает диапазон значений для графика, возможно, будет проигнорирована.
        /// </summary>
        public void SetGrid(LineDir linedir, double fLT, double fRB, GridOrigin grorigin, double griddef)
        {
            // A range for horizontal lines is applied to the vertical scale, and the reverse for
            // vertical lines. It takes effect only while that list holds a single scale.
            if (linedir == LineDir.Hor)
            {
                if (VerScales.Count == 1) VerScales[0].Grid(fLT, fRB, grorigin, griddef);
            }
            else
            {
                if (HorScales.Count == 1) HorScales[0].Grid(fLT, fRB, grorigin, griddef);
            }
        }
        /// <summary>
        /// Функция устанавливает, попадает ли точка в область прорисовки графика.
        /// </summary>
        public bool InsideMainArea(PointF pt)
        {
            return m_underlayer.Area.Contains(pt);
        }
        /// <summary>
        /// Функция устанавливает, попадает ли точка в область действия какой-либо из горизонтальных шкал соподчинения.
        /// </summary>
        public bool InsideAnyHorScale(PointF pt)
        {
            return InsideTypeOfScales(pt, this.scalesHor);
        }
        /// <summary>
        /// Функция устанавливает, попадает ли точка в область действия какой-либо из вертикальных шкал соподчинения.
        /// </summary>
        public bool InsideAnyVerScale(PointF pt)
        {
            return InsideTypeOfScales(pt, this.scalesVer);
        }
        /// <summary>
        /// Функция устанавливает, попадает ли точка в область действия любого из элементов графика.
        /// </summary>
        public bool InsideSensitive(PointF pt)
        {
            return InsideMainArea(pt) || InsideAnyHorScale(pt) || InsideAnyVerScale(pt);
        }
        /// <summary>
        /// Функция устанавливает, попадает ли точка в область действия какой-либо из горизонтальных шкал соподчинения.
        /// Параметры:
        /// pt       - экранные координаты точки;
        /// iInside  - индекс шкалы, в область действия которой попадает точка;
        /// bResult  = true - если такая шкала в результате была найдена.
        /// </summary>
        public bool InsideAnyHorScale(PointF pt, out int iInside)
        {
            return InsideTypeOfScales(pt, this.scalesHor, out iInside);
        }
        /// <summary>
        /// Функция устанавливает, попадает ли точка в область действия какой-либо из вертикальных шкал соподчинения.
        /// Параметры:
        /// pt       - экранные координаты точки;
        /// iInside  - индекс шкалы, в область действия которой попадает точка;
        /// bResult  = true - если такая шкала в результате была найдена.
        /// </summary>
        public bool InsideAnyVerScale(PointF pt, out int iInside)
        {
            return InsideTypeOfScales(pt, this.scalesVer, out iInside);
        }
        private bool InsideTypeOfScales(PointF pt, List<Scale> scales)
        {
            foreach (Scale s in scales)
            {
                // The lowest-indexed visible scale whose frame holds the point wins.
                if (s.Frame.Contains(pt) && s.Visible) return true;
            }
            return false;
        }
        private bool InsideTypeOfScales(PointF pt, List<Scale> scales, out int iInside)
        {
            for (int i = 0; i < scales.Count; i++)
            {
                if (scales[i].Frame.Contains(pt) && scales[i].Visible)
                {
                    iInside = i;
                    return true;
                }
            }
            iInside = -1;
            return false;
        }
        /// <summary>
        /// Функция устанавливает, попадает ли точка в область выбранной окрашивающей (действующей на линии горизонтальных координат) шкалы.
        /// Параметры:
        /// pt       -  экранные координаты точки для проверки;
        /// iHor     -  индекс в массиве HorScales выбранной окрашивающей шкалы.
        /// </summary>
        public bool InsideHorScale(PointF pt, int iHor)
        {
            // The test goes through the scale's own Inside check, not its frame.
            return (0 <= iHor && iHor < scalesHor.Count && scalesHor[iHor].Visible) ? scalesHor[iHor].Inside(pt) : false;
        }
        /// <summary>
        /// Функция устанавливает, попадает ли точка в область выбранной окрашивающей (действующей на линии вертикальных координат) шкалы.
        /// Параметры:
        /// pt       -  экранные координаты точки для проверки;
        /// iVer     -  индекс в массиве VerScales выбранной окрашивающей шкалы.
        /// </summary>
        public bool InsideVerScale(PointF pt, int iVer)
        {
            return (0 <= iVer && iVer < scalesVer.Count && scalesVer[iVer].Visible) ? scalesVer[iVer].Inside(pt) : false;
        }
        /// <summary>
        /// Функция меняет на обратное направление движения горизонтальной шкалы
        /// для управления линиями вертикальных координат.
        /// При удаче возвращается true, в противном случае - false.
        /// </summary>
        /// <param name="iHorScale">Индекс массива с горизонтальными шкалами.</param>
        public bool FlipHorScale(int iHorScale)
        {
            if (0 <= iHorScale && iHorScale < scalesHor.Count)
            {
                scalesHor[iHorScale].Flip();
                DefineCover();
                // Redraws the sketch in an open settings form so it shows the new direction.
                if (scalesHor[iHorScale].HorParamsForm != null)
                {
                    scalesHor[iHorScale].HorParamsForm.RedrawSketch();
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Функция меняет на обратное направление движения вертикальной шкалы
        /// для управления линиями горизонтальных координат.
        /// При удаче возвращается true, в противном случае - false.
        /// </summary>
        /// <param name="iVerScale">Индекс массива с вертикальными шкалами.</param>
        public bool FlipVerScale(int iVerScale)
        {
            if (0 <= iVerScale && iVerScale < scalesVer.Count)
            {
                scalesVer[iVerScale].Flip();
                DefineCover();
                if (scalesVer[iVerScale].VerParamsForm != null)
                {
                    scalesVer[iVerScale].VerParamsForm.RedrawSketch();
                }
                return true;
            }
            return false;
        }
        //Область графика (чтение)
        public RectangleF PlottingArea { get { return m_underlayer.Area; } }
        //Геометрический фон графика (чтение)
        public RectangleF Frame
        {
            get
            {
                // Hidden scales do not enlarge the frame.
                RectangleF rc = this.m_underlayer.Area;
                foreach (Scale s in scalesHor)
                {
                    if (s.Visible) rc = RectangleF.Union(rc, s.Frame);
                }
                foreach (Scale s in scalesVer)
                {
                    if (s.Visible) rc = RectangleF.Union(rc, s.Frame);
                }
                return rc;
            }
        }
        /// <summary>
        /// Область покрытия с учетом комментариев, линеек и шкал соподчинения.
        /// </summary>
        public RectangleF RectAround
        {
            get
            {
                // RectAround also takes in visible comments and the outer rectangles of the
                // visible scales.
                RectangleF rc = Frame;
                //Комментарии
                foreach (CommentToRect cm in m_comments)
                {
                    if (cm.Visible) rc = RectangleF.Union(rc, cm.RectAround);
                }
                //Cочлененные шкалы
                foreach (Scale s in this.HorScales)
                {
                    if (s.Visible) rc = RectangleF.Union(rc, s.RectAround);
                }
                foreach (Scale s in this.VerScales)
                {
                    if (s.Visible) rc = RectangleF.Union(rc, s.RectAround);
                }
                return rc;
            }
        }
        /// <summary>
        /// Исходные условия для создания данного объекта.
        /// </summary>
        public Immutable ImmutableParams
        {
            get { return m_immutableParams; }
            set { m_immutableParams = value; }
        }
        /// <summary>
        /// Полная копия.
        /// </summary>
        public Plot Copy(Form frm)
        {
            //Копировать первую горизонтальную и первую вертикальную шкалу соподчинения
            Scale scaleHor = this.HorScales[0].Copy(frm);
            Scale scaleVer = this.VerScales[0].Copy(frm);
            //Новая копия
            Plot res = new Plot(frm, scaleHor, scaleVer);
            //Дополнительные шкалы соподчинения (для горизонтальных линий)
            for (int i = 1; i < this.HorScales.Count; i++)
            {
                res.AddHorScale(this.HorScales[i].Copy(frm));
            }
            //Дополнительные шкалы соподчинения (для вертикальных линий)
            for (int i = 1; i < this.VerScales.Count; i++)
            {
                res.AddVerScale(this.VerScales[i].Copy(frm));
            }
            //Все по комментариям
            res.CopyComments(this);
            //Все остальные (настройки, сами комментарии, видимость).
            res.CopyView(this);
            // CopyComments ran before CopyView because CopyCommentsView, called from CopyView,
            // only restyles comments that already exist, pairing them by index up to the shorter
            // list.
            res.DefineCover();
            res.Visible = this.Visible;
            return res;
        }
        /// <summary>
        /// Копия, размером с прямоугольный фон rc. Сам src не изменяется.
        /// </summary>
        public static Plot Copy(Form frm, RectangleF rc, Plot src)
        {
            //Копировать первую горизонтальную и первую вертикальную шкалу соподчинения
            Scale scaleHor = Scale.Copy(frm, rc, src.HorScales[0]);
            // Later copies are built on the rectangle that the first copied scale actually got.
            // AddHorScale and AddVerScale reject any scale whose RelatedRect differs from the new
            // plot's area.
            rc = scaleHor.RelatedRect;
            Scale scaleVer = Scale.Copy(frm, rc, src.VerScales[0]);
            //Новая копия
            Plot res = new Plot(frm, scaleHor, scaleVer);
            //Дополнительные шкалы соподчинения (для горизонтальных линий)
            for (int i = 1; i < src.HorScales.Count; i++)
            {
                res.AddHorScale(Scale.Copy(frm, rc, src.HorScales[i]));
            }
            //Дополнительные шкалы соподчинения (для вертикальных линий)
            for (int i = 1; i < src.VerScales.Count; i++)
            {
                res.AddVerScale(Scale.Copy(frm, rc, src.VerScales[i]));
            }
            //Все по комментариям
            res.CopyComments(src);
            //Все остальные (настройки, сами комментарии, видимость).
            res.CopyView(src);
            res.DefineCover();
            res.Visible = src.Visible;
            return res;
        }
        /// <summary>
        /// Копировать внешний вид из src (ID не копируется).
        /// </summary>
        public void CopyView(Plot src)
        {
            //Подложка (цвет фона, цвета сеток, толщина линий, видимость меток) - копируем, размер - усекаем/дополняем
            m_underlayer.CopyView(src.Underlayer);
            // The view and size are copied first, then pushed to the existing scales and comments
            // before their own views are copied.
            m_underlayer.CopySize(src.Underlayer);
            //Обо всем нужно проинформировать!
            InformRelatedElements();
            //Комментарии
            CopyCommentsView(src);
            //Шкалы = для первой - копировать, остальные - усекать/дополнять
            for (int i = 0; i < Math.Min(scalesHor.Count, src.HorScales.Count); i++)
            {
                scalesHor[i].CopyView(src.HorScales[i]);
            }
            for (int i = 0; i < Math.Min(scalesVer.Count, src.VerScales.Count); i++)
            {
                scalesVer[i].CopyView(src.VerScales[i]);
            }
            //Цвета и пр.
            m_lines.Clear();
            // The lines are replaced by copies made through src.LineCopy, so the list keeps the
            // source's length and order.
            for (int i = 0; i < src.Lines.Count; i++) m_lines.Add(src.LineCopy(i));
            ColorMapMinValue = src.ColorMapMinValue;
            ColorMapMaxValue = src.ColorMapMaxValue;
            ColorMapMinColor = src.ColorMapMinColor;
            ColorMapMaxColor = src.ColorMapMaxColor;
            DefineCover();//Область покрытия
        }
        /// <summary>
        /// Полное копирование новых комментариев из src. Все ранее числившиеся на объекте
        /// комментарии до копирования - пропадают для данного объекта безвозвратно.
        /// </summary>
        /// <param name="src"></param>
        public void CopyComments(Plot src)
        {
            // Existing comments are dropped. New ones are built on this plot's own form and area,
            // keeping only the relative position and text style.
            m_comments.Clear();
            CommentToRect c;
            foreach (CommentToRect cSrc in src.Comments)
            {
                c = new CommentToRect(formParent, 
                    this.Underlayer.Area,
                    cSrc.XCoefficient, cSrc.YCoefficient, string.Copy(cSrc.Text), cSrc.Font, cSrc.Angle_Degree, cSrc.Color);
                AddComment(c);
            }
            DefineCover();
        }
        /// <summary>
        /// Полное назначение видимости и характеристик позиционирования для всех комментариев,
        /// возможно ужимаются до необходимого числа. Общий список комментариев - не изменяется.
        /// </summary>
        /// <param name="src"></param>
        public void CopyCommentsView(Plot src)
        {
            // Comments are paired by index, and extras on either side are left unchanged.
            for (int i = 0; i < Math.Min(m_comments.Count, src.Comments.Count); i++)
            {
                m_comments[i].CopyView(src.Comments[i]);
            }
            DefineCover();
        }
        /// <summary>
        /// Экранные условия для графика в целом.
        /// </summary>
        public ValuesOnBorders ValuesOnBorders
        {
            // Left and Right come from the selected horizontal scale. Top and Bottom come from the
            // selected vertical scale.
            get { return new ValuesOnBorders(VerGridController.ValueLT, VerGridController.ValueRB,
                    HorGridController.ValueLT, HorGridController.ValueRB); }
        }
        /// <summary>
        /// Преобразование аргумента в экранную горизонтальную координату.
        /// </summary>
        /// <param name="arg">Аргумент.</param>
        /// <returns>Результат.</returns>
        public float ArgToCoor(double arg)
        {
            RectangleF rc = this.Underlayer.Area;
            // The horizontal mapping always uses the selected horizontal scale and the current
            // area. Other horizontal scales do not affect it.
            return Auxi_Geometry.ValToCoor_Linear(rc.Left, this.Underlayer.Area.Right, VerGridController.ValueLT, VerGridController.ValueRB, arg);
        }
        /// <summary>
        /// Преобразование экранной горизонтальной координаты в аргумент.
        /// </summary>
        /// <param name="cx">Горизонтальная координата.</param>
        /// <returns>Результат.</returns>
        public double CoorToArg(float cx)
        {
            RectangleF rc = this.Underlayer.Area;
            return Auxi_Geometry.CoorToVal_Linear(rc.Left, this.Underlayer.Area.Right, VerGridController.ValueLT, VerGridController.ValueRB, cx);
        }
        /// <summary>
        /// Преобразование значения в экранную вертикальную координату.
        /// </summary>
        /// <param name="val">Значение.</param>
        /// <returns>Результат.</returns>
        public float ValToCoor(double val)
        {
            RectangleF rc = this.Underlayer.Area;
            // The vertical mapping always uses the selected vertical scale and the current area.
            return Auxi_Geometry.ValToCoor_Linear(rc.Top, this.Underlayer.Area.Bottom, HorGridController.ValueLT, HorGridController.ValueRB, val);
        }
        /// <summary>
        /// Преобразование экранной вертикальной координаты в значение.
        /// </summary>
        /// <param name="cy">Вертикальная координата.</param>
        /// <returns>Результат.</returns>
        public double CoorToVal(float cy)
        {
            RectangleF rc = this.Underlayer.Area;
            return Auxi_Geometry.CoorToVal_Linear(rc.Top, this.Underlayer.Area.Bottom, HorGridController.ValueLT, HorGridController.ValueRB, cy);
        }
        /// <summary>
        /// Перевод значений аргумента и физической величины в экранные координаты.
        /// </summary>
        public PointF PhysToPoint(double arg, double val)
        {
            return new PointF(ArgToCoor(arg), ValToCoor(val));
        }
        /// <summary>
        /// Перевод экранных координат в значения аргумента и функции.
        /// </summary>
        public void PointToPhys(PointF pt, out double arg, out double val)
        {
            arg = CoorToArg(pt.X);
            val = CoorToVal(pt.Y);
        }
        /// <summary>
        /// Линии. Всегда присутствует минимальный набор линий,
        /// который задается статической константой m_minLines.
        /// </summary>
        public List<MarkedLine> Lines
        {
            get { return m_lines; }
            set
            {
                // null is ignored. A shorter list is padded up to m_minLines, so the list given
                // here is itself extended.
                if (value != null)
                {
                    m_lines = value;
                    //Попытка восстановить веденный минимум
                    for (int i = m_lines.Count; i < m_minLines; i++)
                    {
                        Color clrFinal = Auxi_Colours.ColorPredefined(i);
                        m_lines.Add(new MarkedLine(MarkedLineType.PureLine, new Pen(clrFinal), new Marker(MarkerType.Circle, clrFinal, 2 * Marker.MinHalfSize)));
                    }
                }
            }
        }
        private void ClearLines()
        {
            m_lines.Clear();
        }
        public MarkedLine LineCopy(int iLine)
        {
            iLine = iLine % m_lines.Count;
            return MarkedLine.Copy(m_lines[iLine]);
        }
        public void AddLine(MarkedLine line)
        {
            m_lines.Add(line);
        }
        public bool RemoveLine(int iLine)
        {
            if (0 <= iLine && iLine < m_lines.Count)
            {
                m_lines.RemoveAt(iLine);
                return true;
            }
            return false;
        }
        public bool InsertLine(int iPos, MarkedLine line)
        {
            // iPos may equal Count, which appends the line.
            if (0 <= iPos && iPos <= m_lines.Count)
            {
                m_lines.Insert(iPos, line);
                return true;
            }
            return false;
        }
        public bool ChangeLine(int iPos, MarkedLine line)
        {
            if (0 <= iPos && iPos < m_lines.Count)
            {
                m_lines[iPos] = line;
                return true;
            }
            return false;
        }
        public bool MoveLine(int iFrom, int iTo)
        {
            // iFrom and iTo both refer to positions in the list before the move.
            if (0 <= iFrom && iFrom < m_lines.Count && 0 <= iTo && iTo < m_lines.Count && iFrom != iTo)
            {
                MarkedLine ml = m_lines[iFrom];
                m_lines.RemoveAt(iFrom);
                m_lines.Insert(iTo, ml);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Минимальное значение на сопоставлении с цветами (левая граница).
        /// </summary>
        public double ColorMapMinValue
        {
            get { return fMin_ColorMap; }
            set { fMin_ColorMap = value; }
        }
        /// <summary>
        /// Максимальное значение на сопоставлении с цветами (правая граница).
        /// </summary>
        public double ColorMapMaxValue
        {
            get { return fMax_ColorMap; }
            set { fMax_ColorMap = value; }
        }
        /// <summary>
        /// Минимальный цвет в сопоставлении с цветами (левая граница).
        /// </summary>
        public Color ColorMapMinColor
        {
            get { return clrmin_ColorMap; }
            set { clrmin_ColorMap = value; }
        }
        /// <summary>
        /// Максимальный цвет в сопоставлении с цветами (правая граница).
        /// </summary>
        public Color ColorMapMaxColor
        {
            get { return clrmax_ColorMap; }
            set { clrmax_ColorMap = value; }
        }
        /// <summary>
        /// Чтение содержимого списка комментариев.
        /// </summary>
        public List<CommentToRect> Comments { get { return m_comments; } }
        /// <summary>
        /// Установка общего видимости для всех комментариев графика.
        /// </summary>
        public bool CommentsVisibility
        {
            set
            {
                foreach (CommentToRect ctr in m_comments) ctr.Visible = value;
                RefreshParamsForm();
            }
        }
        /// <summary>
        /// Проверить наличие видимых (!) комментариев.
        /// </summary>
        public bool ExistVisibleComments
        {
            get
            {
                foreach (CommentToRect ctr in m_comments)
                {
                    if (ctr.Visible && ctr.VisibleAsMember) return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Проверить наличие скрытых комментариев.
        /// </summary>
        public bool ExistHiddenComments
        {
            get
            {
                foreach (CommentToRect ctr in m_comments)
                {
                    if (!ctr.Visible || !ctr.VisibleAsMember) return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Функция удаляет указанный комментарий.
        /// Параметры:
        /// iCmnt  - номер комментария для удаления;
        /// При удаче - возвращается true, в противном случае - false.
        /// </summary>
        public bool RemoveComment(int iCmnt)
        {
            if (0 <= iCmnt && iCmnt < m_comments.Count)
            {
                m_comments.RemoveAt(iCmnt);
                RefreshParamsForm();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Удаление всех комментариев.
        /// </summary>
        public void RemoveAllComments()
        {
            // Removal runs from the end so indices stay valid. The settings form is refreshed
            // after each removal.
            for (int i = m_comments.Count - 1; i >= 0; i--) RemoveComment(i);
        }
        /// <summary>
        /// Функция скрывает указанный комментарий.
        /// Параметры:
        /// iCmnt  - номер комментария для скрытия;
        /// При удаче - возвращается true, в противном случае - false.
        /// </summary>
        public bool HideComment(int iCmnt)
        {
            if (0 <= iCmnt && iCmnt < m_comments.Count)
            {
                m_comments[iCmnt].Visible = false;
                RefreshParamsForm();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Скрытие всех комментариев.
        /// </summary>
        public void HideAllComments()
        {
            for (int i = m_comments.Count - 1; i >= 0; i--) HideComment(i);
        }
        /// <summary>
        /// Определяет требуемый порядок расположения комментария
        /// по его id в списке объектов графика (массиве).
        /// </summary>
        /// <param name="idComment">Идентификатор комментария.</param>
        /// <returns>
        /// Порядковый номер, под которым размещен комментарий с указанным id в
        /// массиве комментариев.
        /// -1 - при неудаче.
        /// </returns>
        public int CommentOrderByID(long idComment)
        {
            // This returns -1 when no comment matches. With duplicate IDs, the last match is
            // returned.
            int k = m_comments.Count - 1;
            for (; k >= 0; k--)
            {
                if (m_comments[k].ID == idComment) break;
            }
            return k;
        }
        /// <summary>
        /// Функция добавляет комментарий для графика - переназначает ему владельца, ParentRect и ParentID.
        /// </summary>
        /// <param name="comment">Добавляемый в график комментарий.</param>
        public void AddComment(CommentToRect comment)
        {
            // Rebinds the comment to this plot's area and ID, whatever it held before.
            comment.ParentRect = this.Underlayer.Area;
            comment.ParentID = ID;
            m_comments.Add(comment);
            //Обновить форму параметров (если она есть), сообщив о добавлении комментария
            if (ParamsForm != null)
            {
                ParamsForm.RefreshView();
            }
        }
        /// <summary>
        /// Функция добавляет комментарий для графика по относительным координатам.
        /// </summary>
        public void AddComment(double xcoef, double ycoef, string txt, System.Drawing.Font fnt, double ang_Deg, System.Drawing.Color clr)
        {
            CommentToRect c = new CommentToRect(formParent, this.Underlayer.Area, xcoef, ycoef, txt, fnt, ang_Deg, clr);
            c.ParentID = this.ID;
            m_comments.Add(c);
            //Обновить форму параметров (если она есть), сообщив о добавлении комментария
            if (ParamsForm != null) 
            {
                ParamsForm.RefreshView();
            }
        }
        /// <summary>
        /// Функция добавляет комментарий для графика. В отличие от "заготовок"
        /// координаты комментария задаются в экранных координатах с учетом точки
        /// компоновки комментария относительно экранной области графика. 
        /// Рассчитывает все необходимые коэффициенты и передает функциональности 
        /// формирования объекта.
        /// </summary>
        /// <param name="pt">Точка компоновки.</param>
        /// <param name="txt">Комментарий.</param>
        /// <param name="fnt">Шрифт.</param>
        /// <param name="ang_Deg">Угол в градусах.</param>
        /// <param name="clr">Цвет.</param>
        public void AddComment(PointF pt, TextBasis textbasis, string txt, Font fnt, double ang_Deg, Color clr)
        {
            PointF[] ptsBorders;
            // A temporary Graphics from the owner form is used only to lay out the text, so
            // formParent must be set. The fifth returned point is converted into the relative
            // position stored in the comment.
            Graphics grfx = formParent.CreateGraphics();
            Auxi_Drawing.Text(grfx, txt, fnt, Auxi_Convert.DegreeToRadian(ang_Deg), clr, pt, textbasis, out ptsBorders);
            grfx.Dispose();
            double xcoef, ycoef;
            Auxi_Geometry.CoefficientsByLocation(this.Underlayer.Area, ptsBorders[4], out xcoef, out ycoef);
            this.AddComment(xcoef, ycoef, txt, fnt, ang_Deg, clr);
        }
        /// <summary>
        /// Функция вставляет комментарий для графика в заданную позицию - переназначает ему владельца и ParentRect.
        /// </summary>
        public void InsertComment(int iPos, CommentToRect comment)
        {
            // The position is clamped to the list. For example, -3 becomes 0, and 99 with 4
            // comments becomes 4.
            iPos = Math.Min(Math.Max(0, iPos), m_comments.Count);
            comment.ParentRect = this.Underlayer.Area;
            comment.ParentID = ID;
            m_comments.Insert(iPos, comment);
            //Обновить форму параметров (если она есть), сообщив о добавлении комментария
            if (ParamsForm != null)
            {
                ParamsForm.RefreshView();
            }
        }
        /// <summary>
        /// Заголовок графика.
        /// </summary>
        public string Title
        {
            get
            {
                if (m_comments.Count > 0)
                {
                    // The title is the text of the first comment, with line breaks turned into
                    // spaces and the result trimmed. For example, "Line one\r\nline two" becomes
                    // "Line one line two". With no comments, the title is null.
                    string s = m_comments[0].Text.Replace("\r\n", " ");
                    return s.Trim();
                }
                return null;
            }
        }
        /// <summary>
        /// Перерисовать форму параметрического управления (если она существует).
        /// </summary>
        private void RefreshParamsForm()
        {
            if (ParamsForm != null) ParamsForm.RefreshView();
        }
        /// <summary>
        /// Изменение размера рабочей области.
        /// </summary>
        /// <param name="rc"></param>
        private void CornersRelocated(RectangleF rc)
        {
            // Called through the delegate given to RectCorners when the corners are dragged.
            m_underlayer.Area = rc;
            DefineCover();
            InformRelatedElements();
        }
        /// <summary>
        /// Заморозить элементы (запретить их перемещение).
        /// </summary>
        public void Freese()
        {
            for (int i = 0; i < m_comments.Count; i++) m_comments[i].Movable = false;
            for (int i = 0; i < scalesHor.Count; i++) scalesHor[i].Freese();
            for (int i = 0; i < scalesVer.Count; i++) scalesVer[i].Freese();
            // DefineCover reads Movable, so the cover cursor changes only when the cover is next
            // rebuilt.
            this.Movable = false;
        }
        /// <summary>
        /// Восстановить возможность перезда.
        /// </summary>
        public void Defreese()
        {
            for (int i = 0; i < m_comments.Count; i++) m_comments[i].Movable = true;
            for (int i = 0; i < scalesHor.Count; i++) scalesHor[i].Defreese();
            for (int i = 0; i < scalesVer.Count; i++) scalesVer[i].Defreese();
            this.Movable = true;
        }
        /// <summary>
        /// Формирует область зоны покрытия - при смещении фона.
        /// </summary>
        public override void DefineCover()
        {
            //Подчиненные объекты типа Underlayer и Comment - не отслеживаются
            //при заполнении массива cover
            #region
            //---I---
            RectangleF rc = this.Underlayer.Area;
            // Each border gets a strip 6 pixels wide, centred on the edge, so it overlaps the body
            // by 3 pixels. For example, Left 100, Top 50 and Height 200 give a left strip covering
            // x 97 to 103 and y 50 to 250. The node numbers must match the Node_ constants used by
            // MoveNode.
            float l = rc.Left, r = rc.Right, t = rc.Top, b = rc.Bottom, w = rc.Width, h = rc.Height;
            //Размер чувствительной зоны для границ - перемещения и растяжки.
            int BorderSensitivity = 3;  //Толщина наружу и внутрь по 3 пикселя
            cover = new Cover(new CoverNode[] {
                //Границы графика
                new CoverNode(Plot.Node_Border_Left, new RectangleF(l - BorderSensitivity, t, 2 * BorderSensitivity, h), Cursors.SizeWE),
                new CoverNode(Plot.Node_Border_Right, new RectangleF(r - BorderSensitivity, t, 2 * BorderSensitivity, h), Cursors.SizeWE),
                new CoverNode(Plot.Node_Border_Top, new RectangleF(l, t - BorderSensitivity, w, 2 * BorderSensitivity), Cursors.SizeNS),
                new CoverNode(Plot.Node_Border_Bottom, new RectangleF(l, b - BorderSensitivity, w, 2 * BorderSensitivity), Cursors.SizeNS),
                new CoverNode(Plot.Node_Body, rc)
                });
            // A frozen plot shows the Hand cursor. Its corner object follows the same Movable
            // state.
            if (!this.Movable) cover.SetBehaviourCursor(Behaviour.Frozen, Cursors.Hand);
            m_rectcorners.Movable = this.Movable;
            #endregion
        }
        public override void Move(int dx, int dy)
        {
            m_underlayer.Move(dx, dy);
            InformRelatedElements();
        }
        /// <summary>
        /// Функция извещает всех подчиненных, что их прямоугольные области изменились
        /// (без внесения изменений в свойства с экранным масштабом).
        /// </summary>
        private void InformRelatedElements()
        {
            // Pushes the current area to every comment, every scale and the corner object, so they
            // all follow a move or resize.
            RectangleF rc = m_underlayer.Area;
            foreach (CommentToRect c in m_comments)
            {
                c.ParentRect = rc;
            }
            foreach (Scale s in scalesHor)
            {
                s.RelatedRect = rc;
            }
            foreach (Scale s in scalesVer)
            {
                s.RelatedRect = rc;
            }
            m_rectcorners.Rectangle = rc;
        }
        /// <summary>
        /// Функция перемещает один из имеющихся узлов. Возвращает true, если перемещение было произведено.
        /// </summary>
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            // Only a left-button drag acts. A border drag is refused when the new width or height
            // would be below Underlayer.MinSize.
            bool bResult = false;
            if (catcher == MouseButtons.Left)
            {
                RectangleF rc = m_underlayer.Area;
                int iMinSize = Underlayer.MinSize;
                if (iNode == Node_Border_Left)
                {
                    // The left and top drags keep the opposite edge fixed. For example, X 100 with
                    // Width 200 and dx 10 gives X 110 and Width 190, so the right edge stays at
                    // 300.
                    if (rc.Width - dx >= iMinSize)
                    {
                        MoveBorder_Left(dx);
                        bResult = true;
                    }
                }
                else if (iNode == Node_Border_Right)
                {
                    if (rc.Width + dx >= iMinSize)
                    {
                        MoveBorder_Right(dx);
                        bResult = true;
                    }
                }
                else if (iNode == Node_Border_Top)
                {
                    if (rc.Height - dy >= iMinSize)
                    {
                        MoveBorder_Top(dy);
                        bResult = true;
                    }
                }
                else if (iNode == Node_Border_Bottom)
                {
                    if (rc.Height + dy >= iMinSize)
                    {
                        MoveBorder_Bottom(dy);
                        bResult = true;
                    }
                }
                else
                {   //Простое перемещение
                    // Any node other than the four borders moves the whole plot. The result stays
                    // false, even though the plot moved.
                    Move(dx, dy);
                }
            }
            return bResult;
        }
        //Функции сдвигов фиксированной границы (идут на "растяжку" подложки)
        private void MoveBorder_Top(int cy)
        {
            RectangleF rc = m_underlayer.Area;
            rc.Y += cy;
            rc.Height -= cy;
            m_underlayer.Area = rc;
            InformRelatedElements();
        }
        private void MoveBorder_Bottom(int cy)
        {
            RectangleF rc = m_underlayer.Area;
            rc.Height += cy;
            m_underlayer.Area = rc;
            InformRelatedElements();
        }
        private void MoveBorder_Left(int cx)
        {
            RectangleF rc = m_underlayer.Area;
            rc.X += cx;
            rc.Width -= cx;
            m_underlayer.Area = rc;
            InformRelatedElements();
        }
        private void MoveBorder_Right(int cx)
        {
            RectangleF rc = m_underlayer.Area;
            rc.Width += cx;
            m_underlayer.Area = rc;
            InformRelatedElements();
        }
        /// <summary>
        /// Уникальный номер объекта.
        /// </summary>
        public new long ID
        {
            get { return base.ID; }
            set
            {
                base.ID = value;
                // The ID setter rewrites the owner ID on the corner object, every scale and every
                // comment. FromRegistry and FromFile rely on this when they later compare a
                // member's ParentID with res.ID.
                m_rectcorners.ParentID = value;
                foreach (Scale s in scalesHor) s.ParentID = value;
                foreach (Scale s in scalesVer) s.ParentID = value;
                foreach (CommentToRect cm in Comments) cm.ParentID = value;
            }
        }
        /// <summary>
        /// Используется при клонировании графиков - меняются лишь уникальный id данного объекта
        /// и id объектов комментариев и подчиненных шкал соподчинения.
        /// НЕ ИЗМЕНЯЕТСЯ:
        /// 1) Underlayer    - фон;
        /// 2) Lines         = это цвета линий;
        /// 3) Comments.     = это комментарии;
        /// 4) horScale, verScale - это шкалы соподчинения;
        /// 5) formParams    - не изменяется.
        /// </summary>
        /// <param name="idNew">Значение нового ID.</param>
        public void ChangeIDs(long idNew)
        {
            //id данного объекта
            ID = idNew;
            //id объектов комментариев и подчиненных шкал соподчинения.
            foreach (Scale s in scalesHor) s.ChangeIDs(Auxi_Common.UniqueID);
            // The scales and comments get fresh unique IDs, while their ParentID already follows
            // the new plot ID through the ID setter.
            foreach (Scale s in scalesVer) s.ChangeIDs(Auxi_Common.UniqueID);
            foreach (CommentToRect c in Comments) c.ID = Auxi_Common.UniqueID;
        }
        /// <summary>
        /// Рисование всего объекта.
        /// </summary>
        /// <param name="grfx">Объект для управления рисованием.</param>
        public void Draw(Graphics grfx)
        {
            // Drawing order is grids, then comments, then scales, so the scales end up on top.
            if (this.Visible)
            {
                //Координационные сетки
                float[] cy = VerGridController.TickCoordinates;   //Вертикальные горизонталные линии
                float[] cx = HorGridController.TickCoordinates;   //Горизонтальные вертикальные линии
                m_underlayer.Draw(grfx, cy, cx);
                //Комментарии
                DrawComments(grfx);
                foreach (Scale scl in scalesHor)
                {
                    scl.Draw(grfx);
                }
                foreach (Scale scl in scalesVer)
                {
                    scl.Draw(grfx);
                }
            }
        }
        /// <summary>
        /// Функция помещает объекты типа Plot и все подчиненные - в указанную позицию.
        /// </summary>
        /// <param name="mover">Перечень "перемещаемых" объектов.</param>
        /// <param name="iPos">Индекс для вставки.</param>
        public void IntoMover(Mover mover, int iPos)
        {
            if (this.Visible)
            {
                // The order of the inserts matters. Every insert goes in at the same iPos, so each
                // later insert lands ahead of the earlier ones. The final order from iPos onward
                // is m_rectcorners, then the vertical and horizontal scales, then the visible
                // comments, and the Plot itself last of its group. An iPos equal to mover.Count is
                // accepted and appends the whole group.
                if (iPos < 0 || mover.Count < iPos) return;
                //План трансформации перечня сформирован в порядке снижения иерархии:
                //сначала обрабатывается головной объект (текущий), затем подчиненные ему (комментарии),
                //затем шкалы соподчинения и т.д.
                //Помещение головного объекта
                mover.Insert(iPos, this);
                //Помещение подчиненных объектов объекта ctr типа CommentToRect - только тех, которые видимы.
                foreach (CommentToRect ctr in Comments)
                {
                    if (ctr.Visible) mover.Insert(iPos, ctr);
                }
                //Помещение подчиненных объектов типа Scale
                foreach (Scale s in HorScales)
                {
                    if (s.Visible) s.IntoMover(mover, iPos);
                }
                foreach (Scale s in VerScales)
                {
                    if (s.Visible) s.IntoMover(mover, iPos);
                }
                //Чувствительные узлы
                mover.Insert(iPos, m_rectcorners);
            }
        }
        /// <summary>
        /// Функция рисует только горизонтальную координационную сетку.
        /// </summary>
        public void DrawHorGrid(Graphics grfx)
        {
            m_underlayer.DrawHorGrid(grfx, HorGridController.TickCoordinates);
        }
        /// <summary>
        /// Функция рисует только вертикальную координационную сетку.
        /// </summary>
        public void DrawVerGrid(Graphics grfx)
        {
            m_underlayer.DrawVerGrid(grfx, VerGridController.TickCoordinates);
        }
        /// <summary>
        /// Функция рисует только координационные сетки (горизонтальную и вертикальную).
        /// </summary>
        public void DrawGrids(Graphics grfx)
        {
            m_underlayer.DrawGrids(grfx, VerGridController.TickCoordinates, HorGridController.TickCoordinates);
        }
        /// <summary>
        /// Рисование только комментариев.
        /// </summary>
        /// <param name="grfx">Объект для управления рисованием.</param>
        public void DrawComments(Graphics grfx)
        {
            // Comments are drawn from last to first, so comment 0, which also supplies Title, ends
            // up on top.
            for (int i = m_comments.Count - 1; i >= 0; i--) m_comments[i].Draw(grfx);
        }
        /// <summary>
        /// Функция рисует y = f(x), если оба массива - определены.
        /// Для рисования берется определение счетных условий из шкал, заданных в auxi.
        /// Параметры:
        /// grfx     - средство формирования рисунка;
        /// auxi     - вспомогательные параметры рисования;
        /// fx       - массив значений для горизонтальных координат рисуемой кривой;
        /// fy       - массив значений для вертикальных координат рисуемой кривой;
        /// nDot     - число точек для пересчета, если число корректно 
        ///            (меньше предельного размера одного из массивов), 
        ///            в противном случае - берется размерность массива fx или fy.
        /// </summary>
        public void DrawYofX(Graphics grfx, PlotAuxi auxi,  double[] fx, double[] fy, int nDot)
        {
            //Рисуемая линия
            MarkedLine ln = LineByAuxiDraw(auxi);
            //Известные условия шкал для x и y
            Scale scaleHor = HorScaleByAuxiDraw(auxi), scaleVer = VerScaleByAuxiDraw(auxi);
            //А теперь - рисуем :)
            Auxi_Drawing.XYcurve(grfx, m_underlayer.Area, ln, scaleHor.ValueLT, scaleHor.ValueRB,
                scaleVer.ValueLT, scaleVer.ValueRB, fx, fy, nDot, auxi.SegmentLocation);
        }
        /// <summary>
        /// Функция рисует y = f(x) по спискам значений fx и fy.
        /// Для рисования берется определение счетных условий из шкал, заданных в auxi.
        /// Параметры:
        /// grfx     - средство формирования рисунка;
        /// auxi     - вспомогательные параметры рисования;
        /// fx, fy   - значения для горизонтальных и вертикальных координат кривой;
        /// nDot     - число точек для пересчета.
        /// </summary>
        public void DrawYofX(Graphics grfx, PlotAuxi auxi, List<double> fx, List<double> fy, int nDot)
        {
            //Рисуемая линия
            MarkedLine ln = LineByAuxiDraw(auxi);
            //Известные условия шкал для x и y
            Scale scaleHor = HorScaleByAuxiDraw(auxi), scaleVer = VerScaleByAuxiDraw(auxi);
            //А теперь - рисуем :)
            Auxi_Drawing.XYcurve(grfx, m_underlayer.Area, ln, scaleHor.ValueLT, scaleHor.ValueRB,
                scaleVer.ValueLT, scaleVer.ValueRB, fx, fy, nDot, auxi.SegmentLocation);
        }
        /// <summary>
        /// Функция рисует кривую, описываемую выражением y = function(x).
        /// Для рисования берется определение счетных условий из шкал, заданных в auxi.
        /// Параметры:
        /// grfx     - средство формирования рисунка;
        /// auxi     - вспомогательные параметры рисования.
        /// func     - функция для пересчета аргумента.
        /// </summary>
        public void DrawYofX(Graphics grfx, PlotAuxi auxi, Delegate_DblOfDbl func)
        {
            //Рисуемая линия
            MarkedLine ln = LineByAuxiDraw(auxi);
            //Известные условия шкал для x и y
            Scale scaleHor = HorScaleByAuxiDraw(auxi), scaleVer = VerScaleByAuxiDraw(auxi);
            // The x range comes from the scale chosen through auxi. This can be a different scale
            // from the one that controls the grid.
            double valLeft = scaleHor.ValueLT;
            double valRight = scaleHor.ValueRB;
            //Количество точек для пересчета
            RectangleF rect = m_underlayer.Area;
            // One sample is taken per pixel column, starting at the left edge. For example, Width
            // 200.4 gives 200 samples at Left + 0 through Left + 199.
            int n = Convert.ToInt32(rect.Width);
            //Две координаты
            float wwl = rect.Left;
            float[] vectorCoor = new float[n];
            double dd;//Преобразуем к математической правой части выражения
            double[] vectorPhys = new double[n];
            for (int i = 0; i < n; i++)
            {
                vectorCoor[i] = wwl + i;
                dd = Auxi_Geometry.CoorToVal_Linear(rect.Left, rect.Right, valLeft, valRight, wwl + i); 
                vectorPhys[i] = func(dd);
            }
            //А теперь - рисуем :)
            XYcurveOnCoordinates(grfx, rect, ln, scaleHor.ValueLT, 
                scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB, vectorCoor, vectorPhys, n, auxi.SegmentLocation);
        }
        /// <summary>
        /// Функция рисует кривую, описываемую выражением y = function(x).
        /// Для рисования берется определение счетных условий из шкал, заданных в auxi.
        /// Параметры:
        /// grfx     - средство формирования рисунка;
        /// auxi     - вспомогательные параметры рисования.
        /// func     - функция для пересчета аргумента.
        /// </summary>
        public void DrawYofX(Graphics grfx, PlotAuxi auxi, Delegate_DblOfArray func, double[] fParam)
        {
            //Рисуемая линия
            MarkedLine ln = LineByAuxiDraw(auxi);
            //Известные условия шкал для x и y
            Scale scaleHor = HorScaleByAuxiDraw(auxi), scaleVer = VerScaleByAuxiDraw(auxi);
            double valLeft = scaleHor.ValueLT;
            double valRight = scaleHor.ValueRB;
            //Количество точек для пересчета
            RectangleF rect = m_underlayer.Area;
            int n = Convert.ToInt32(rect.Width);
            //Две координаты
            float wwl = rect.Left;
            float[] vectorCoor = new float[n];
            double dd;//Преобразуем к математической правой части выражения
            double[] vectorPhys = new double[n];
            for (int i = 0; i < n; i++)
            {
                vectorCoor[i] = wwl + i;
                dd = Auxi_Geometry.CoorToVal_Linear(rect.Left, rect.Right, valLeft, valRight, wwl + i);
                vectorPhys[i] = func(dd, fParam);
            }
            //А теперь - рисуем :)
            XYcurveOnCoordinates(grfx, rect, ln, scaleHor.ValueLT,
                scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB, vectorCoor, vectorPhys, n, auxi.SegmentLocation);
        }
        /// <summary>
        /// Функция рисует кривую, описываемую выражением y = function(x).
        /// Для рисования берется определение счетных условий из шкал, заданных в auxi.
        /// Параметры:
        /// grfx     - средство формирования рисунка;
        /// auxi     - вспомогательные параметры рисования.
        /// func     - выражение для пересчета аргумента.
        /// </summary>
        public void DrawYofX(Graphics grfx, PlotAuxi auxi, List<Elem> polishY)
        {
            //Рисуемая линия
            MarkedLine ln = LineByAuxiDraw(auxi);
            //Известные условия шкал для x и y
            Scale scaleHor = HorScaleByAuxiDraw(auxi), scaleVer = VerScaleByAuxiDraw(auxi);
            double valLeft = scaleHor.ValueLT;
            double valRight = scaleHor.ValueRB;
            //Количество точек для пересчета
            RectangleF rect = m_underlayer.Area;
            int n = Convert.ToInt32(rect.Width);
            //Две координаты
            float wwl = rect.Left;
            float[] vectorCoor = new float[n];
            double dd;//Преобразуем к математической правой части выражения
            double[] vectorPhys = new double[n];
            for (int i = 0; i < n; i++)
            {
                vectorCoor[i] = wwl + i;
                dd = Auxi_Geometry.CoorToVal_Linear(rect.Left, rect.Right, valLeft, valRight, wwl + i);
                FunctionInterpreter.Calculate(polishY, dd, ref vectorPhys[i]);
            }
            //А теперь - рисуем :)
            XYcurveOnCoordinates(grfx, rect, ln, scaleHor.ValueLT,
                scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB, vectorCoor, vectorPhys, n, auxi.SegmentLocation);
        }
        /// <summary>
        /// Функция возвращает линию для рисования согласно Auxi.
        /// </summary>
        private MarkedLine LineByAuxiDraw(PlotAuxi auxi)
        {
            return m_lines[auxi.LineNumber % m_lines.Count];
        }
        /// <summary>
        /// Функция возвращает линию для рисования.
        /// </summary>
        public MarkedLine Line(int iLine)
        {
            return m_lines[iLine % m_lines.Count];
        }
        /// <summary>
        /// Функция возвращает шкалу соподчинения для рисования согласно Auxi.
        /// </summary>
        private Scale HorScaleByAuxiDraw(PlotAuxi auxi)
        {
            Scale scl;
            switch (auxi.HorScaleDeclaration)
            {
                case ScaleDeclaration.Order:
                    // A scale chosen by order wraps around the list. For example, order 5 with 2
                    // horizontal scales selects index 1.
                    scl = scalesHor[auxi.HorScaleOrder % scalesHor.Count];
                    break;
                default:    //ScaleDeclaration.Default
                    scl = VerGridController;
                    break;
            }
            return scl;
        }
        /// <summary>
        /// Функция возвращает шкалу соподчинения для рисования.
        /// </summary>
        private Scale VerScaleByAuxiDraw(PlotAuxi auxi)
        {
            Scale scl;
            switch (auxi.VerScaleDeclaration)
            {
                case ScaleDeclaration.Order:
                    scl = scalesVer[auxi.VerScaleOrder % scalesVer.Count];
                    break;
                default:    //ScaleDeclaration.Default
                    scl = HorGridController;
                    break;
            }
            return scl;
        }
        /// <summary>
        /// Самый главный закрытый метод! Рисует y(x), когда она нужна в экранных координатах.
        /// </summary>
        private void XYcurveOnCoordinates(Graphics grfx, RectangleF rc, MarkedLine line, double argLeft, double argRight,
            double valTop, double valBottom, float[] cx, double[] fy, int nDot, SegmentLocation segments)
        {
            // An nDot below 2 means use all points. Any nDot is cut to the shorter of cx and fy.
            // For example, nDot 0 with 50 x values and 40 y values draws 40 points. Fewer than 2
            // points draws nothing.
            if (nDot < 2) nDot = Math.Min(cx.Length, fy.Length);
            else nDot = Math.Min(Math.Min(nDot, cx.Length), fy.Length);
            if (nDot >= 2)
            {
                float left = rc.Left, right = rc.Right, top = rc.Top, bottom = rc.Bottom;
                //Переводим координаты точек и помечаем координаты, которые могут быть нарисованы,
                //исключаем бесконечные значения и то, что проходит гипотетически за пределы Int32
                PointF[] pt = new PointF[nDot];
                bool[] bok = new bool[nDot];

                for (int i = 0; i < nDot; i++)
                {
                    // A NaN or infinite value makes its point unusable. Segments on either side of
                    // it are dropped and no marker is drawn, so the curve shows a gap rather than
                    // a jump.
                    if (double.IsNaN(fy[i]) || double.IsInfinity(fy[i]))
                    {
                        bok[i] = false;
                    }
                    else
                    {
                        bok[i] = true;
                        pt[i] = new PointF(cx[i], Auxi_Geometry.ValToCoor_Linear(top, bottom, valTop, valBottom, fy[i]));
                        // Screen Y is bounded to the range -9000 to 10000. An extreme value then
                        // still yields a finite point, and a segment to it leaves the area in the
                        // right direction before clipping.
                        pt[i].Y = Math.Min(Math.Max(-9000.0f, pt[i].Y), +10000.0f);
                    }
                }
                //Предварительно готовим вектор с установкой возможности соединения отрезками смежных значений
                int nDotNew = nDot - 1;
                bool[] bByDot = new bool[nDotNew];
                for (int i = 0; i < nDotNew; i++)
                {
                    // A segment is drawn only between two consecutive usable points. The
                    // SegmentLocation test runs only when both ends are usable.
                    bByDot[i] = bok[i] && bok[i + 1];
                    if (bByDot[i])
                    {   //Следующие условия на сегменты уже проверяются только если это действительно нужно
                        switch (segments)
                        {
                            case SegmentLocation.Anywhere:
                                break;
                            case SegmentLocation.Fully_Inside:
                                // Fully_Inside needs both ends inside the area. Partly_Inside,
                                // below, needs at least one end inside. Anywhere keeps every
                                // segment between usable points.
                                if (!rc.Contains(pt[i]) || !rc.Contains(pt[i + 1])) bByDot[i] = false;
                                break;
                            case SegmentLocation.Partly_Inside:
                                if (!rc.Contains(pt[i]) && !rc.Contains(pt[i + 1])) bByDot[i] = false;
                                break;
                        }
                    }
                }
                //Рисуем
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                // The clip is set to the plot area and removed by ResetClip at the end. Any clip
                // the caller had set on grfx is lost after this call.
                path.AddRectangle(rc);
                grfx.SetClip(path);
                //Рисуем
                if (line.Type != MarkedLineType.Markers)
                {
                    Pen pen = line.Pen;
                    for (int i = 0; i < nDotNew; i++)
                    {
                        if (bByDot[i])
                        {
                            grfx.DrawLine(pen, pt[i], pt[i + 1]);
                        }
                    }
                }
                if (line.Type != MarkedLineType.PureLine)
                {
                    for (int i = 0; i < nDot; i++)
                    {
                        // Markers go on every usable point, including points whose segments were
                        // filtered out. Points outside the area are cut by the clip.
                        if (bok[i]) line.Marker.Draw(grfx, pt[i]);
                    }
                }
                grfx.ResetClip();
            }
        }

        /// <summary>
        /// Функция рисует параметрически заданную функцию. Для рисования берется 
        /// определение счетных условий из шкал, заданных в auxi.
        /// Параметры:
        /// grfx  - средство формирования рисунка;
        /// auxi  - вспомогательные параметры рисования.
        /// funcX - делегат, рассчитывающий координату x.
        /// funcY - делегат, рассчитывающий координату y.
        /// </summary>
        public void DrawParamFunc(Graphics grfx, PlotAuxi auxi, Delegate_DblOfArray funcX, double[] fXParam, Delegate_DblOfArray funcY, double[] fYParam)
        {
            //Рисуемая линия
            MarkedLine ln = LineByAuxiDraw(auxi);
            //Известные условия шкал для x и y
            Scale scaleHor = HorScaleByAuxiDraw(auxi), scaleVer = VerScaleByAuxiDraw(auxi);
            //Количество точек для пересчета
            int n = (int)((auxi.ParamTo - auxi.ParamFrom) / auxi.ParamStep) + 1;
            //Рисуем, если n > 0 (нет ошибки в параметрах)
            if (n > 0)
            {
                //Рассчитаем значения в физических координатах в вещественном формате
                double[] pv = new double[n];
                double[] pw = new double[n];
                double dv;
                for (int i = 0; i < n; i++)
                {
                    // Parameter samples run from ParamFrom in steps of ParamStep. For example,
                    // ParamFrom 0, ParamTo 1 and ParamStep 0.25 give 5 samples: 0, 0.25, 0.5, 0.75
                    // and 1. A reversed range such as 1 to 0 with a positive step gives a count
                    // below 1, so nothing is drawn.
                    dv = auxi.ParamFrom + i * auxi.ParamStep;
                    pv[i] = funcX(dv, fXParam);
                    pw[i] = funcY(dv, fYParam);
                }
                Auxi_Drawing.XYcurve(grfx, m_underlayer.Area, ln, scaleHor.ValueLT, scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB,
                    pv, pw, n, auxi.SegmentLocation);
            }
        }
        /// <summary>
        /// Функция рисует параметрически заданную функцию. Для рисования берется 
        /// определение счетных условий из шкал, заданных в auxi.
        /// Параметры:
        /// grfx  - средство формирования рисунка;
        /// auxi  - вспомогательные параметры рисования.
        /// calcX - делегат, рассчитывающий координату x.
        /// calcY - делегат, рассчитывающий координату y.
        /// </summary>
        public void DrawParamFunc(Graphics grfx, PlotAuxi auxi, Delegate_DblOfDbl calcX, Delegate_DblOfDbl calcY)
        {
            //Рисуемая линия
            MarkedLine ln = LineByAuxiDraw(auxi);
            //Известные условия шкал для x и y
            Scale scaleHor = HorScaleByAuxiDraw(auxi), scaleVer = VerScaleByAuxiDraw(auxi);
            //Количество точек для пересчета
            int n = (int)((auxi.ParamTo - auxi.ParamFrom) / auxi.ParamStep) + 1;
            //Рисуем, если n > 0 (нет ошибки в параметрах)
            if (n > 0)
            {
                //Рассчитаем значения в физических координатах в вещественном формате
                double[] pv = new double[n];
                double[] pw = new double[n];
                for (int i = 0; i < n; i++)
                {
                    double dv = auxi.ParamFrom + i * auxi.ParamStep;
                    pv[i] = calcX(dv);
                    pw[i] = calcY(dv);
                }
                Auxi_Drawing.XYcurve(grfx, m_underlayer.Area, ln, scaleHor.ValueLT, scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB,
                    pv, pw, n, auxi.SegmentLocation);
            }
        }
        /// <summary>
        /// Функция рисует параметрически заданную функцию. Для рисования берется 
        /// определение счетных условий из шкал, заданных в auxi.
        /// Параметры:
        /// grfx  - средство формирования рисунка;
        /// auxi  - вспомогательные параметры рисования.
        /// PolishX - выражение, рассчитывающее координату x.
        /// PolishY - выражение, рассчитывающее координату y.
        /// </summary>
        public void DrawParamFunc(Graphics grfx, PlotAuxi auxi, List<Elem> PolishX, List<Elem> PolishY)
        {
            //Рисуемая линия
            MarkedLine ln = LineByAuxiDraw(auxi);
            //Известные условия шкал для x и y
            Scale scaleHor = HorScaleByAuxiDraw(auxi), scaleVer = VerScaleByAuxiDraw(auxi);
            //Количество точек для пересчета
            int n = (int)((auxi.ParamTo - auxi.ParamFrom) / auxi.ParamStep) + 1;
            //Рисуем, если n > 0 (нет ошибки в параметрах)
            if (n > 0)
            {
                //Рассчитаем значения в физических координатах в вещественном формате
                double[] pv = new double[n];
                double[] pw = new double[n];
                for (int i = 0; i < n; i++)
                {
                    double dv = auxi.ParamFrom + i * auxi.ParamStep;
                    FunctionInterpreter.Calculate(PolishX, dv, ref pv[i]);
                    FunctionInterpreter.Calculate(PolishY, dv, ref pw[i]);
                }
                Auxi_Drawing.XYcurve(grfx, m_underlayer.Area, ln, scaleHor.ValueLT, scaleHor.ValueRB, scaleVer.ValueLT, scaleVer.ValueRB,
                    pv, pw, n, auxi.SegmentLocation);
            }
        }
        /// <summary>
        /// Приведение, массива значений с относительными координатами к экранным.
        /// Размерность координатных массивов на один длиннее, чем размерность val и show.
        /// Крайние точки координатного массива должны обязательно размещаться за рамкой прорисовки.
        /// Считается, что координаты углов есть центры ячеек, т.е. ArgToCoor(x[0,0]) либо ValToCoor(y[0,0]) - уже 
        /// не экранные координаты, а грязные цифры (относительные), хотя и пересчитанные в экранные функциями 
        /// Axis.ArgToCoor() и Axis.ValToCoor().
        /// Параметры:
        /// x       -  относительные координаты (аргументы) горизонтальных координат верхней/нижней линий;
        ///            в случае, если x[0] &gt; x[1] - то x[0] - присваиваются правый край графика, 
        ///            x[x.Length-1] - левый.
        /// y       -  относительные координаты (аргументы) вертикальных координат левой/правой линий;
        ///            в случае, если y[0] &gt; y[1] - то y[0] - присваиваются нижний край графика,
        ///            y[y.Length-1] - верхний.
        /// </summary>
        private void CoordinateNet(double[] fX, double[] fY, RectValuePlace valueplace, out float[] cx, out float[] cy)
        {
            // In any mode other than InMiddle, each value maps to one screen coordinate, and a
            // cell spans between two neighbouring values.
            if (valueplace != RectValuePlace.InMiddle)
            {   //Каждая точка массива - есть центр одной из прямоугольных зон
                cx = new float[fX.Length];
                cy = new float[fY.Length];
                for (int i = 0; i < fY.Length; i++) cy[i] = ValToCoor(fY[i]);
                for (int j = 0; j < fX.Length; j++) cx[j] = ArgToCoor(fX[j]);
            }
            else
            {   //Первый элемент - в левом верхнем углу, остальные - между элементами fX, fY
                // In InMiddle mode, each value is the centre of a cell. The inner boundaries lie
                // halfway between neighbouring values, and the outer two are pinned to the area
                // edges. For example, fX {0, 1, 3} gives boundaries at the left edge, at
                // ArgToCoor(0.5), at ArgToCoor(2) and at the right edge.
                cx = new float[fX.Length + 1];
                cy = new float[fY.Length + 1];
                for (int i = 1; i < cy.Length - 1; i++)
                {
                    cy[i] = ValToCoor(0.5 * (fY[i - 1] + fY[i]));
                }
                // The outer edges follow the on-screen direction of the values, so the first
                // boundary lands on the edge next to the first value.
                if (cy[1] < cy[cy.Length - 2])
                {   //Значения fY возрастают: cy[0] < cy[last]
                    cy[0] = m_underlayer.Area.Top;
                    cy[cy.Length - 1] = m_underlayer.Area.Bottom;
                }
                else
                {   //Значения fY убывают: cy[0] > cy[last]
                    cy[0] = m_underlayer.Area.Bottom;
                    cy[cy.Length - 1] = m_underlayer.Area.Top;
                }
                for (int j = 1; j < cx.Length - 1; j++) cx[j] = ArgToCoor(0.5 * (fX[j - 1] + fX[j]));
                if (cx[1] < cx[cx.Length - 2])
                {   //Значения fX возрастают: cx[0] < cx[last]
                    cx[0] = m_underlayer.Area.Left;
                    cx[cx.Length - 1] = m_underlayer.Area.Right;
                }
                else
                {   //Значения fX убывают: cx[0] > cx[last]
                    cx[0] = m_underlayer.Area.Right;
                    cx[cx.Length - 1] = m_underlayer.Area.Left;
                }
            }
        }
        /// <summary>
        /// Рисование "цветовой" карты. Смену цветов можно задавать дополнительно
        /// с помощью property ColorMap.
        /// Параметры:
        /// grfx    -   формирователь результата;
        /// brushes -   двумерный массив со значениями кистей;
        /// </summary>
        public void DrawColorMap(Graphics grfx, SolidBrush[,] brushes)
        {
            if (brushes == null || brushes.GetLength(0) < 1 || brushes.GetLength(1) < 1) return;
            //Область графика
            RectangleF rc = m_underlayer.Area;
            //Пределы числа "цветов"
            int ny = brushes.GetLength(0);    //Строк
            int nx = brushes.GetLength(1);    //Столбцов
            float[] cx = new float[nx + 1];
            float[] cy = new float[ny + 1];
            // The area is split into equal cells. The last edge is set to Right and Bottom
            // directly so rounding leaves no gap. For example, Width 200 with 3 columns gives
            // edges at +0, +66.67, +133.33 and Right.
            cx[0] = rc.Left;
            for (int i = 1; i < nx; i++)
            {
                cx[i] = rc.Left + Convert.ToSingle(rc.Width * (double)i / nx);
            }
            cx[nx] = rc.Right;
            cy[0] = rc.Top;
            for (int i = 1; i < ny; i++)
            {
                cy[i] = rc.Top + Convert.ToSingle(rc.Height * (double)i / ny);
            }
            cy[ny] = rc.Bottom;
            //Рисование
            grfx.SetClip(rc);
            for (int i = 0; i < ny; i++)
            {   //Строка ячеек
                float dtop = cy[i];
                float dh = cy[i + 1] - dtop;
                for (int j = 0; j < nx; j++)
                {   //Отдельная ячейка
                    grfx.FillRectangle(brushes[i, j], cx[j], dtop, cx[j + 1] - cx[j], dh);
                }
            }
            grfx.ResetClip();
        }
        /// <summary>
        /// Рисование "цветовой" карты. Размер прямоугольных элементов задается dw, dh.
        /// Смену цветов можно задавать дополнительно с помощью property ColorMap.
        /// Параметры:
        /// grfx    -   формирователь результата;
        /// dw      -   ширина прямоугольного элемента;
        /// dh      -   высота прямоугольного элемента;
        /// brushes -   двумерный массив со значениями кистей.
        /// </summary>
        public void DrawColorMap(Graphics grfx, int dw, int dh, SolidBrush[,] brushes)
        {
            if (brushes == null || brushes.GetLength(0) < 1 || brushes.GetLength(1) < 1) return;
            //Область графика
            RectangleF rc = m_underlayer.Area;
            //Определим размеры прямоугольного элемента
            dw = Math.Max(1, Math.Abs(dw));
            // Sizes are taken as absolute values with a minimum of 1, so zero or negative sizes
            // still fill cells.
            dh = Math.Max(1, Math.Abs(dh));
            //Пределы числа "цветов"
            int nx = Convert.ToInt32(Math.Min(brushes.GetLength(1), rc.Width / dw + 1));  //Столбцов
            // The count of cells is the smaller of the array size and enough cells to cover the
            // area, with one extra. For example, Width 205 with dw 10 gives 21.5, which
            // Convert.ToInt32 rounds to 22. The clip cuts the overhang.
            int ny = Convert.ToInt32(Math.Min(brushes.GetLength(0), rc.Height / dh + 1));   //Строк
            //Рисование
            grfx.SetClip(rc);
            for (int i = 0; i < ny; i++)
            {   //строка ячеек
                float dtop = rc.Top + i * dh;
                for (int j = 0; j < nx; j++)
                {   //отдельная ячейка
                    grfx.FillRectangle(brushes[i, j], rc.Left + j * dw, dtop, dw, dh);
                }
            }
            grfx.ResetClip();
        }
        /// <summary>
        /// Рисование "цветовой" карты. Размер прямоугольных элементов задается dw, dh.
        /// Смену цветов можно задавать дополнительно с помощью property ColorMap.
        /// Параметры:
        /// grfx    -   формирователь результата;
        /// dw      -   ширина прямоугольного элемента;
        /// dh      -   высота прямоугольного элемента;
        /// brushes -   двумерный массив со значениями кистей;
        /// show    -   показ ячейки (если false - ячейка на рисунке отсутствует).
        /// </summary>
        public void DrawColorMap(Graphics grfx, int dw, int dh, SolidBrush[,] brushes, bool[,] show)
        {
            if (brushes == null || brushes.GetLength(0) < 1 || brushes.GetLength(1) < 1 || show.GetLength(0) < 1 || show.GetLength(1) < 1) return;
            //Область графика
            RectangleF rc = m_underlayer.Area;
            //Определим размеры прямоугольного элемента
            dw = Math.Max(1, Math.Abs(dw));
            dh = Math.Max(1, Math.Abs(dh));
            //Пределы числа "цветов"
            int nx = Convert.ToInt32(Math.Min(show.GetLength(1), Math.Min(brushes.GetLength(1), rc.Width / dw + 1)));  //Столбцов
            int ny = Convert.ToInt32(Math.Min(show.GetLength(0), Math.Min(brushes.GetLength(0), rc.Height / dh + 1)));   //Строк
            if (nx <= show.GetLength(1) && ny <= show.GetLength(0))
            {
                //Рисование
                grfx.SetClip(rc);
                for (int i = 0; i < ny; i++)
                {   //строка ячеек
                    float dtop = rc.Top + i * dh;
                    for (int j = 0; j < nx; j++)
                    {   //отдельная ячейка
                        if (show[i, j]) grfx.FillRectangle(brushes[i, j], rc.Left + j * dw, dtop, dw, dh);
                    }
                }
                grfx.ResetClip();
            }
        }
        /// <summary>
        /// Рисование "цветовой" карты. Смену цветов можно задавать дополнительно
        /// с помощью property ColorMap.
        /// Параметры:
        /// grfx   - формирователь результата;
        /// fX     - относительные горизонтальные координаты;
        /// fY     - относительные вертикальные координаты;
        /// brushes- массив с кистями;
        /// valueplace - положение значения из fX, fY.
        /// </summary>
        public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, SolidBrush[,] brushes, RectValuePlace valueplace)
        {
            if (fX == null || fY == null || fX.Length < 2 || fY.Length < 2 ||
                brushes == null || brushes.GetLength(0) < 1 || brushes.GetLength(1) < 1) return;
            float[] cx, cy;
            CoordinateNet(fX, fY, valueplace, out cx, out cy);
            // There is one cell fewer than boundaries. Extra rows or columns of brushes beyond the
            // boundary count are ignored.
            if (cx == null || cy == null || cx.Length < 2 || cy.Length < 2) return;
            RectangleF rc = m_underlayer.Area;
            int ny = Convert.ToInt32(Math.Min(brushes.GetLength(0), cy.Length - 1));
            int nx = Convert.ToInt32(Math.Min(brushes.GetLength(1), cx.Length - 1));
            float[] arrx = new float[nx];
            float[] arrxw = new float[nx];
            for (int i = 0; i < nx; i++)
            {
                // Cells are built from the smaller edge with an absolute width, so values that
                // decrease on screen still give positive rectangles.
                arrx[i] = Math.Min(cx[i], cx[i + 1]);
                arrxw[i] = Math.Abs(cx[i + 1] - cx[i]);
            }
            float[] arry = new float[ny];
            float[] arryw = new float[ny];
            for (int i = 0; i < ny; i++)
            {
                arry[i] = Math.Min(cy[i], cy[i + 1]);
                arryw[i] = Math.Abs(cy[i + 1] - cy[i]);
            }
            grfx.SetClip(rc);
            for (int i = 0; i < ny; i++)
            {   //строка
                for (int j = 0; j < nx; j++)
                {   //отдельная ячейка
                    grfx.FillRectangle(brushes[i, j], arrx[j], arry[i], arrxw[j], arryw[i]);
                }
            }
            grfx.ResetClip();
        }
        /// <summary>
        /// Рисование "цветовой" карты.
        /// Смену цветов можно задавать дополнительно с помощью property ColorMap.
        /// Параметры:
        /// grfx     -  формирователь результата;
        /// fX       -  относительные горизонтальные координаты;
        /// fY       -  относительные вертикальные координаты (fX.Length > 1, fY.Length > 1);
        /// brushes  -  двумерный массив со значениями кистей;
        /// show     -  показ ячейки (если false - ячейка на рисунке отсутствует);
        /// valueplace  - положение значения из fX, fY.
        /// </summary>
        public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, SolidBrush[,] brushes, bool[,] show, RectValuePlace valueplace)
        {
            if (fX == null || fY == null || fX.Length < 2 || fY.Length < 2 ||
                brushes == null || brushes.GetLength(0) < 1 || brushes.GetLength(1) < 1 ||
                show == null || show.GetLength(0) < 1 || show.GetLength(1) < 1) return;
            float[] cx, cy;
            CoordinateNet(fX, fY, valueplace, out cx, out cy);
            if (cx == null || cy == null || cx.Length < 2 || cy.Length < 2) return;
            RectangleF rc = m_underlayer.Area;
            int ny = Convert.ToInt32(Math.Min(show.GetLength(0), Math.Min(brushes.GetLength(0), cy.Length - 1)));
            int nx = Convert.ToInt32(Math.Min(show.GetLength(1), Math.Min(brushes.GetLength(1), cx.Length - 1)));
            float[] arrx = new float[nx];
            float[] arrxw = new float[nx];
            for (int i = 0; i < nx; i++)
            {
                arrx[i] = Math.Min(cx[i], cx[i + 1]);
                arrxw[i] = Math.Abs(cx[i + 1] - cx[i]);
            }
            float[] arry = new float[ny];
            float[] arryw = new float[ny];
            for (int i = 0; i < ny; i++)
            {
                arry[i] = Math.Min(cy[i], cy[i + 1]);
                arryw[i] = Math.Abs(cy[i + 1] - cy[i]);
            }
            grfx.SetClip(rc);
            for (int i = 0; i < ny; i++)
            {   //строка
                for (int j = 0; j < nx; j++)
                {   //отдельная ячейка
                    if (show[i, j]) grfx.FillRectangle(brushes[i, j], arrx[j], arry[i], arrxw[j], arryw[i]);
                }
            }
            grfx.ResetClip();
        }
        /// <summary>
        /// Функция рисует "цветовую" карту в координатах fX, fY относительно значений,
        /// соответствующих каждой ячейке fVal.
        /// </summary>
        /// <param name="grfx">Герерация графики.</param>
        /// <param name="fX">Аргументы координатной сетки слева и справа.</param>
        /// <param name="fY">Аргументы координатной сетки сверху и снизу.</param>
        /// <param name="fVal">Значения функции в центре каждого элемента координатной сетки.</param>
        /// <param name="fLevels">Предельные значения fVal - задают диапазон цветов. Затем рисуются
        /// значения fVal для: 1) fVal &lt;= fLevel[0], ..., n) fLevel[n-2] &lt; fVal &lt;= fLevel[n-1], ...; fLevels.Length + 1) fVal &gt; fLevel[n - 1].
        /// Обратите внимание, что функция работает только если fLevels.Length &lt; brushes.Length!!!</param>
        /// <param name="brushScale">Массив из Length+1 кисти, задающих цветовую гамму.</param>
        public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal, double[] fLevels, SolidBrush[] brushScale)
        {
            // brushScale must be longer than fLevels. Values are matched to levels in list order,
            // so fLevels is expected to be ascending.
            if (fX == null || fY == null || fX.Length < 2 || 
                fY.Length < 2 || fVal == null || fVal.GetLength(0) < 1 ||
                fVal.GetLength(1) < 1 ||
                fLevels == null || fLevels.Length < 1 ||
                brushScale == null || brushScale.Length <= fLevels.Length) return;
            double valMax = fLevels[fLevels.Length - 1];
            SolidBrush[,] brushes = new SolidBrush[fVal.GetLength(0), fVal.GetLength(1)];
            for (int i = 0; i < fVal.GetLength(0); i++)
            {
                for (int j = 0; j < fVal.GetLength(1); j++)
                {
                    // Every value above the last level takes the final brush, which is
                    // brushScale[brushScale.Length - 1], whatever the count of levels. With levels
                    // {1, 2} and 3 brushes: 0.5 takes brush 0, 2 takes brush 1, and 3 takes brush
                    // 2.
                    if (fVal[i, j] > valMax)
                    {
                        brushes[i, j] = brushScale[brushScale.Length - 1];
                    }
                    else
                    {
                        // The first level that is at least the value selects the brush with the
                        // same index. A value on a boundary belongs to the lower band.
                        for (int k = 0; k < fLevels.Length; k++)
                        {
                            if (fVal[i, j] <= fLevels[k])
                            {
                                brushes[i, j] = brushScale[k];
                                break;
                            }
                        }
                    }
                }
            }
            DrawColorMap(grfx, fX, fY, brushes, RectValuePlace.InMiddle);
        }
        /// <summary>
        /// Функция рисует "цветовую" карту в координатах fX, fY относительно значений,
        /// соответствующих каждой ячейке fVal, со свойством показа для каждой ячейки.
        /// </summary>
        /// <param name="grfx">Герерация графики.</param>
        /// <param name="fX">Аргументы координатной сетки слева и справа.</param>
        /// <param name="fY">Аргументы координатной сетки сверху и снизу.</param>
        /// <param name="fVal">Значения функции в центре каждого элемента координатной сетки.</param>
        /// <param name="show">Показ или не показ очередной ячейки.</param>
        /// <param name="fLevels">Предельные значения fVal - задают диапазон цветов. Затем рисуются
        /// значения fVal для: 1) fVal &lt;= fLevel[0], ..., n) fLevel[n-2] &lt; fVal &lt;= fLevel[n-1], ...; fLevels.Length + 1) fVal &gt; fLevel[n - 1].
        /// Обратите внимание, что функция работает только если fLevels.Length &lt; brushes.Length!!!</param>
        /// <param name="brushScale">Массив из Length+1 кисти, задающих цветовую гамму.</param>
        public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal, bool[,] show, double[] fLevels, SolidBrush[] brushScale)
        {
            if (fX == null || fY == null || fX.Length < 2 || 
                fY.Length < 2 || fVal == null || fVal.GetLength(0) < 1 ||
                fVal.GetLength(1) < 1 || show == null || show.GetLength(0) < 1 || show.GetLength(1) < 1 ||
                fLevels == null || fLevels.Length < 1 ||
                brushScale == null || brushScale.Length <= fLevels.Length) return;
            double valMax = fLevels[fLevels.Length - 1];
            SolidBrush[,] brushes = new SolidBrush[fVal.GetLength(0), fVal.GetLength(1)];
            for (int i = 0; i < fVal.GetLength(0); i++)
            {
                for (int j = 0; j < fVal.GetLength(1); j++)
                {
                    // Hidden cells get no brush. The show-aware overload called at the end never
                    // fills them.
                    if (show[i, j]) 
                    {
                        if (fVal[i, j] > valMax)
                        {
                            brushes[i, j] = brushScale[brushScale.Length - 1];
                        }
                        else
                        {
                            for (int k = 0; k < fLevels.Length; k++)
                            {
                                if (fVal[i, j] <= fLevels[k])
                                {
                                    brushes[i, j] = brushScale[k];
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            DrawColorMap(grfx, fX, fY, brushes, show, RectValuePlace.InMiddle);
        }
        /// <summary>
        /// Функция рисует "цветовую" карту в координатах fX, fY относительно значений,
        /// соответствующих каждой ячейке fVal, градации цвета для диапазона значений.
        /// </summary>
        /// <param name="grfx">Герерация графики.</param>
        /// <param name="fX">Аргументы координатной сетки слева и справа.</param>
        /// <param name="fY">Аргументы координатной сетки сверху и снизу.</param>
        /// <param name="fVal">Значения функции в центре каждого элемента координатной сетки.</param>
        /// <param name="brushScale">Массив из Length >= 2 кисти, задающих цветовую гамму.</param>
        public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal, SolidBrush[] brushScale)
        {
            if (fX == null || fY == null || fX.Length < 2 ||
                fY.Length < 2 || fVal == null || fVal.GetLength(0) < 1 ||
                fVal.GetLength(1) < 1 || brushScale == null || brushScale.Length < 2) return;
            double rMin, rMax;
            Auxi_Common.Range(fVal, true, out rMin, out rMax);
            //rMin = alpha, (rMax - rMin) / brushScale.Length - hsigma
            double[] fLevels = new double[brushScale.Length - 1];
            // The levels split the value range into brushScale.Length equal bands. For example, a
            // range of 0 to 10 with 5 brushes gives hsigma 2 and levels 2, 4, 6 and 8. Values in
            // (8, 10] then take brush 4.
            double hsigma = (rMax - rMin) / brushScale.Length;
            for (int i = 0; i < fLevels.Length; i++)
            {
                fLevels[i] = rMin + ((i + 1) * hsigma);
            }
            DrawColorMap(grfx, fX, fY, fVal, fLevels, brushScale);
        }
        /// <summary>
        /// Функция рисует "цветовую" карту в координатах fX, fY относительно значений,
        /// соответствующих каждой ячейке fVal, со свойством показа для каждой ячейки.
        /// Окрашивание - градиентом цветов для диапазона значений.
        /// </summary>
        /// <param name="grfx">Герерация графики.</param>
        /// <param name="fX">Аргументы координатной сетки слева и справа.</param>
        /// <param name="fY">Аргументы координатной сетки сверху и снизу.</param>
        /// <param name="fVal">Значения функции в центре каждого элемента координатной сетки.</param>
        /// <param name="show">Показ или не показ очередной ячейки.</param>
        /// <param name="brushScale">Массив из Length >= 2 кисти, задающих цветовую гамму.</param>
        public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal, bool[,] show, SolidBrush[] brushScale)
        {
            if (fX == null || fY == null || fX.Length < 2 ||
                fY.Length < 2 || fVal == null || fVal.GetLength(0) < 1 ||
                fVal.GetLength(1) < 1 || show == null || show.GetLength(0) < 1 || show.GetLength(1) < 1 || 
                brushScale == null || brushScale.Length < 2) return;
            double rMin, rMax;
            Auxi_Common.Range(fVal, true, out rMin, out rMax);
            //rMin = alpha, (rMax - rMin) / brushScale.Length - hsigma
            double[] fLevels = new double[brushScale.Length - 1];
            double hsigma = (rMax - rMin) / brushScale.Length;
            for (int i = 0; i < fLevels.Length; i++)
            {
                fLevels[i] = rMin + ((i + 1) * hsigma);
            }
            DrawColorMap(grfx, fX, fY, fVal, show, fLevels, brushScale);
        }
        /// <summary>
        /// Функция рисует "цветовую" карту в координатах fX, fY относительно значений,
        /// соответствующих каждой ячейке fVal, градации цвета для диапазона значений как
        /// градиент между двумя контрастными цветами.
        /// </summary>
        /// <param name="grfx">Герерация графики.</param>
        /// <param name="fX">Аргументы координатной сетки слева и справа.</param>
        /// <param name="fY">Аргументы координатной сетки сверху и снизу.</param>
        /// <param name="fVal">Значения функции в центре каждого элемента координатной сетки.</param>
        /// <param name="nClrs">Число сменяющихся цветов.</param>
        /// <param name="clrForMin">Цвет для минимума.</param>
        /// <param name="clrForMax">Цвет для максимума.</param>
        public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal, int nClrs, Color clrForMin, Color clrForMax)
        {
            if (fX == null || fY == null || fX.Length < 2 ||
                fY.Length < 2 || fVal == null || fVal.GetLength(0) < 1 ||
                fVal.GetLength(1) < 1 || nClrs < 2) return;
            //Градиентные цвета
            Color[] gradientColors = Auxi_Colours.SmoothChangedColors(nClrs, clrForMin, clrForMax);
            //Градиентные кисти
            SolidBrush[] gradientBrushes = new SolidBrush[gradientColors.Length];
            for (int i = 0; i < gradientColors.Length; i++) gradientBrushes[i] = new SolidBrush(gradientColors[i]);
            //Рисование
            DrawColorMap(grfx, fX, fY, fVal, gradientBrushes);
        }
        /// <summary>
        /// Функция рисует "цветовую" карту в координатах fX, fY относительно значений,
        /// соответствующих каждой ячейке fVal, со свойством показа для каждой ячейки.
        /// Окрашивание - градиентом цветов для диапазона значений.
        /// </summary>
        /// <param name="grfx">Герерация графики.</param>
        /// <param name="fX">Аргументы координатной сетки слева и справа.</param>
        /// <param name="fY">Аргументы координатной сетки сверху и снизу.</param>
        /// <param name="fVal">Значения функции в центре каждого элемента координатной сетки.</param>
        /// <param name="show">Показ или не показ очередной ячейки.</param>
        /// <param name="nClrs">Число сменяющихся цветов.</param>
        /// <param name="clrForMin">Цвет для минимума.</param>
        /// <param name="clrForMax">Цвет для максимума.</param>
        public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal, bool[,] show, int nClrs, Color clrForMin, Color clrForMax)
        {
            if (fX == null || fY == null || fX.Length < 2 ||
                fY.Length < 2 || fVal == null || fVal.GetLength(0) < 1 ||
                fVal.GetLength(1) < 1 || show == null || show.GetLength(0) < 1 || show.GetLength(1) < 1 || nClrs < 2) return;
            Color[] arrclr = Auxi_Colours.SmoothChangedColors(nClrs, clrForMin, clrForMax);
            SolidBrush[] gradientBrushes = new SolidBrush[arrclr.Length];
            for (int i = 0; i < arrclr.Length; i++) gradientBrushes[i] = new SolidBrush(arrclr[i]);
            //Рисование
            DrawColorMap(grfx, fX, fY, fVal, show, gradientBrushes);
        }
        /// <summary>
        /// Функция рисует "цветовую" карту в координатах fX, fY относительно значений,
        /// соответствующих каждой ячейке fVal.
        /// Пусть r = (value - this.ColorMapMinValue)/(this.ColorMapMaxValue - this.ColorMapMinValue), 
        /// 0 &lt;= r &lt;= 1; пусть r1, g1, b1) и r2, g2, b2) - цветовые координаты остаточно этих цветов согласно 
        /// Argb-формату, тогда цвет в точке value рассчитывается следующим образом:
        /// r(value) = r1 + (r2-r1)*r, g(value) = g1 + (g2-g1)*r, b(value) = b1 + (b2-b1)*r, 
        /// где для чего-то меньшего, чем this.ColorMapMinValue, цвет равен ColorMapMinColor,
        /// а для чего-то большего ColorMapMaxValue - ColorMapMaxColor.
        /// Параметры:
        /// grfx    - формирователь результата;
        /// fX      - относительные горизонтальные координаты углов ячеек;
        /// fY      - относительные вертикальные координаты углов ячеек;
        /// fVal    - значения для вывода "цветов" - в центре элемента.
        /// </summary>
        public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal)
        {
            if (fX == null || fY == null || fX.Length < 2 ||
                fY.Length < 2 || fVal == null || fVal.GetLength(0) < 1 ||
                fVal.GetLength(1) < 1) return;
            SolidBrush sbMin = new SolidBrush(clrmin_ColorMap);
            SolidBrush sbMax = new SolidBrush(clrmax_ColorMap);
            // If ColorMapMinValue is not below ColorMapMaxValue, every value falls into one of the
            // first two branches. diff is then never used as a divisor.
            double diff = fMax_ColorMap - fMin_ColorMap;
            SolidBrush[,] brushes = new SolidBrush[fVal.GetLength(0), fVal.GetLength(1)];
            for (int i = 0; i < fVal.GetLength(0); i++)
            {   //Строка
                for (int j = 0; j < fVal.GetLength(1); j++)
                {   //Построение ячейки
                    if (fVal[i, j] <= fMin_ColorMap)
                    {
                        brushes[i, j] = sbMin;
                    }
                    else if (fVal[i, j] >= fMax_ColorMap)
                    {
                        brushes[i, j] = sbMax;
                    }
                    else
                    {
                        // The fraction runs from 0 to 1 across the open range. For example, with
                        // limits 0 and 1, a value of 0.25 is passed to IntermediateColor as 0.25.
                        brushes[i, j] = new SolidBrush(Auxi_Colours.IntermediateColor((fVal[i, j] - fMin_ColorMap) / diff, clrmin_ColorMap, clrmax_ColorMap));
                    }
                }
            }
            DrawColorMap(grfx, fX, fY, brushes, RectValuePlace.InMiddle);
        }
        /// <summary>
        /// Функция рисует "цветовую" карту в координатах fX, fY относительно значений,
        /// соответствующих каждой ячейке fVal.
        /// Пусть r = (value - this.ColorMapMinValue)/(this.ColorMapMaxValue - this.ColorMapMinValue), 
        /// 0 &lt;= r &lt;= 1; пусть r1, g1, b1) и r2, g2, b2) - цветовые координаты остаточно этих цветов согласно 
        /// Argb-формату, тогда цвет в точке value рассчитывается следующим образом:
        /// r(value) = r1 + (r2-r1)*r, g(value) = g1 + (g2-g1)*r, b(value) = b1 + (b2-b1)*r, 
        /// где для чего-то меньшего, чем this.ColorMapMinValue, цвет равен ColorMapMinColor,
        /// а для чего-то большего ColorMapMaxValue - ColorMapMaxColor.
        /// Параметры:
        /// grfx    - формирователь результата;
        /// fX      - относительные горизонтальные координаты углов ячеек;
        /// fY      - относительные вертикальные координаты углов ячеек;
        /// fVal    - значения для вывода "цветов" - в центре элемента;
        /// show    - определяет, показывается ячейка или нет.
        /// </summary>
        public void DrawColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal, bool[,] show)
        {
            if (fX == null || fY == null || fX.Length < 2 || fY.Length < 2 ||
                fVal == null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1 ||
                show == null || show.GetLength(0) < 1 || show.GetLength(1) < 1 || 
                fVal.GetLength(0) != show.GetLength(0) || fVal.GetLength(1) != show.GetLength(1)) return;
            SolidBrush sbMin = new SolidBrush(clrmin_ColorMap);
            SolidBrush sbMax = new SolidBrush(clrmax_ColorMap);
            double diff = fMax_ColorMap - fMin_ColorMap;
            SolidBrush[,] brushes = new SolidBrush[fVal.GetLength(0), fVal.GetLength(1)];
            for (int i = 0; i < fVal.GetLength(0); i++)
            {   //Строка
                for (int j = 0; j < fVal.GetLength(1); j++)
                {   //Построение ячейки
                    if (show[i, j])
                    {
                        if (fVal[i, j] <= fMin_ColorMap)
                        {
                            brushes[i, j] = sbMin;
                        }
                        else if (fVal[i, j] >= fMax_ColorMap)
                        {
                            brushes[i, j] = sbMax;
                        }
                        else
                        {
                            brushes[i, j] = new SolidBrush(Auxi_Colours.IntermediateColor((fVal[i, j] - fMin_ColorMap) / diff, clrmin_ColorMap, clrmax_ColorMap));
                        }
                    }
                }
            }
            DrawColorMap(grfx, fX, fY, brushes, show, RectValuePlace.InMiddle);
        }
        /// <summary>
        /// Функция рисует "цветовую" карту в координатах fX, fY относительно значений,
        /// соответствующих каждой ячейке fVal,
        /// с произведением линейной интерполяции между элементами массивов.
        /// Пусть r = (value - this.ColorMapMinValue)/(this.ColorMapMaxValue - this.ColorMapMinValue), 
        /// 0 &lt;= r &lt;= 1; пусть r1, g1, b1) и r2, g2, b2) - цветовые координаты остаточно этих цветов согласно 
        /// Argb-формату, тогда цвет в точке value рассчитывается следующим образом:
        /// r(value) = r1 + (r2-r1)*r, g(value) = g1 + (g2-g1)*r, b(value) = b1 + (b2-b1)*r, 
        /// где для чего-то меньшего, чем this.ColorMapMinValue, цвет равен ColorMapMinColor,
        /// а для чего-то большего ColorMapMaxValue - ColorMapMaxColor.
        /// Параметры:
        /// grfx    - формирователь результата;
        /// fX      - относительные горизонтальные координаты углов ячеек;
        /// fY      - относительные вертикальные координаты углов ячеек;
        /// fVal    - значения для вывода "цветов" - в центре элемента.
        /// </summary>
        public void DrawPixelColorMap(Graphics grfx, double[] fX, double[] fY, double[,] fVal)
        {
            if (fX == null || fY == null || fX.Length < 2 || fY.Length < 2 ||
                fVal == null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1) return;
            SolidBrush sbMin = new SolidBrush(clrmin_ColorMap);
            SolidBrush sbMax = new SolidBrush(clrmax_ColorMap);
            double diff = fMax_ColorMap - fMin_ColorMap;
            SolidBrush sbr;
            //Левый/правый края графика трансформируется к первой/последней координатной линии сетки
            double kx1, kx2;
            Auxi_Common.Range(fX, true, out kx1, out kx2);
            double ky1, ky2;
            Auxi_Common.Range(fY, true, out ky1, out ky2);
            double valX, valY, v1, v2;
            int i1, i2, jx1, jx2, jy1, jy2;
            // One 1 x 1 rectangle is filled per screen pixel. Only pixels whose data coordinates
            // fall inside the fX and fY ranges are drawn, so the rest of the area keeps whatever
            // was drawn before.
            for (float cx = m_underlayer.Area.Left; cx <= m_underlayer.Area.Right; cx += 1.0f)
            {
                valX = CoorToArg(cx);
                if (kx1 <= valX && valX <= kx2)
                {   //Попали в зону координатной сетки по x
                    this.LimitingValues(valX, fX, out i1, out i2);
                    // The bracket is reordered by the direction of the selected horizontal scale.
                    // The first index of fVal follows fY, and the second follows fX.
                    if (this.ValuesOnBorders.Left < this.ValuesOnBorders.Right)
                    {
                        jx1 = i1;
                        jx2 = i2;
                    }
                    else
                    {
                        jx1 = i2;
                        jx2 = i1;
                    }
                    double kx1n = fX[jx1];
                    double kx2n = fX[jx2];
                    for (float cy = m_underlayer.Area.Top; cy <= m_underlayer.Area.Bottom; cy += 1.0f)
                    {
                        valY = CoorToVal(cy);
                        if (ky1 <= valY && valY <= ky2)
                        {   //Попали в зону координатной сетки по y
                            this.LimitingValues(valY, fY, out i1, out i2);
                            if (this.ValuesOnBorders.Top > this.ValuesOnBorders.Bottom)
                            {
                                jy1 = i2;
                                jy2 = i1;
                            }
                            else
                            {
                                jy1 = i1;
                                jy2 = i2;
                            }
                            double ky1n = fY[jy1];
                            double ky2n = fY[jy2];
                            //Интерполяция по x на строках jy1 и jy2
                            v1 = fVal[jy1, jx1] + (fVal[jy1, jx2] - fVal[jy1, jx1]) * (valX - fX[jx1]) / (fX[jx2] - fX[jx1]);
                            // Linear interpolation gives the same value with jx1 and jx2 swapped,
                            // so the swap above only affects which corner is named first. The same
                            // holds for jy1 and jy2.
                            v2 = fVal[jy2, jx1] + (fVal[jy2, jx2] - fVal[jy2, jx1]) * (valX - fX[jx1]) / (fX[jx2] - fX[jx1]);
                            //Линейно промежуточное значение value
                            double dv = v1 + (v2 - v1) * (valY - fY[jy1]) / (fY[jy2] - fY[jy1]);
                            //Кисть
                            if (dv <= fMin_ColorMap) 
                            {
                                sbr = sbMin;
                            }
                            else if (dv >= fMax_ColorMap)
                            {
                                sbr = sbMax;
                            }
                            else
                            {
                                // This creates a new brush for each pixel that lies strictly
                                // between the two limits.
                                sbr = new SolidBrush(Auxi_Colours.IntermediateColor((dv - fMin_ColorMap) / diff, clrmin_ColorMap, clrmax_ColorMap));
                            }
                            //Рисование на грани ячейки
                            grfx.FillRectangle(sbr, cx, cy, 1.0f, 1.0f);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the drawing methods, fx and fy here are data values, not screen coordinates. The
        /// method returns false for input arrays that are missing or mismatched, for a point
        /// outside the fX or fY range, or when any of the four surrounding points is hidden. val is
        /// 0.0 in all of these cases.
        /// </summary>
        public bool PixelColorMapValue(double[] fX, double[] fY, double[,] fVal, bool[,] show, double fx, double fy, out double val)
        {
            //Входные данные не в порядке?
            val = 0.0;
            if (fX == null || fY == null || fX.Length < 2 || fY.Length < 2 ||
                fVal == null || fVal.GetLength(0) < 1 || fVal.GetLength(1) < 1 ||
                show == null || show.GetLength(0) < 1 || show.GetLength(1) < 1 ||
                fVal.GetLength(0) != show.GetLength(0) || fVal.GetLength(1) != show.GetLength(1)) return false;
            //Определить диапазоны аргументов:
            double kx1, kx2;
            Auxi_Common.Range(fX, true, out kx1, out kx2);
            double ky1, ky2;
            Auxi_Common.Range(fY, true, out ky1, out ky2);
            //fx, fy - внутри сетки?
            if (kx1 <= fx && fx <= kx2 && ky1 <= fy && fy <= ky2)
            {   //По сетке есть попадание: определить 4 точки охвата
                int i1, i2, jx1, jx2, jy1, jy2;
                LimitingValues(fx, fX, out i1, out i2);
                if (ValuesOnBorders.Left < ValuesOnBorders.Right)
                {
                    jx1 = i1;
                    jx2 = i2;
                }
                else
                {
                    jx1 = i2;
                    jx2 = i1;
                }
                double kx1n = fX[jx1];
                double kx2n = fX[jx2];
                LimitingValues(fy, fY, out i1, out i2);
                if (ValuesOnBorders.Top > ValuesOnBorders.Bottom)
                {
                    jy1 = i2;
                    jy2 = i1;
                }
                else
                {
                    jy1 = i1;
                    jy2 = i2;
                }
                double ky1n = fY[jy1];
                double ky2n = fY[jy2];
                // All four bracketing points must be shown. A single hidden neighbour makes the
                // whole cell unusable for interpolation.
                if (show[jy1, jx1] && show[jy1, jx2] && show[jy2, jx1] && show[jy2, jx2])
                {   //Интерполяция по x на строке jy1
                    double v1 = fVal[jy1, jx1] + (fVal[jy1, jx2] - fVal[jy1, jx1]) * (fx - fX[jx1]) / (fX[jx2] - fX[jx1]);
                    //Интерполяция по x на строке jy2
                    double v2 = fVal[jy2, jx1] + (fVal[jy2, jx2] - fVal[jy2, jx1]) * (fx - fX[jx1]) / (fX[jx2] - fX[jx1]);
                    //Линейно промежуточное значение value
                    val = v1 + (v2 - v1) * (fy - fY[jy1]) / (fY[jy2] - fY[jy1]);
                }
                else return false;
            }
            else return false;
            return true;
        }
        private SolidBrush LinearScaleBrush(double val, SolidBrush brushMin, SolidBrush brushMax)
        {
            if (val <= fMin_ColorMap) return brushMin;
            if (val >= fMax_ColorMap) return brushMax;
            return new SolidBrush(Auxi_Colours.IntermediateColor((val - fMin_ColorMap) / (fMax_ColorMap - fMin_ColorMap), clrmin_ColorMap, clrmax_ColorMap));
        }
        /// <summary>
        /// Finds the two neighbouring indices of fValues that bracket val. For ascending {0, 1, 2}
        /// and val 1.5, the result is (1, 2). For descending {2, 1, 0} and val 1.5, it is lesser 1
        /// and bigger 0. When no element qualifies, the defaults (0, 1) are kept.
        /// </summary>
        private void LimitingValues(double val, double[] fValues, out int iLesser, out int iBigger)
        {
            iLesser = 0;
            iBigger = 1;
            // Equal first and last values take the descending branch.
            if (fValues[0] < fValues[fValues.Length - 1])
            {   //Значения возрастают
                for (int i = 1; i <= fValues.Length - 1; i++)
                {
                    if (val <= fValues[i])
                    {
                        iLesser = i - 1;
                        iBigger = i;
                        break;
                    }
                }
            }
            else
            {   //Значения убывают
                for (int i = fValues.Length - 2; i >= 0; i--)
                {
                    if (val <= fValues[i])
                    {
                        iBigger = i;
                        iLesser = i + 1;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// This is the same bilinear interpolation as PixelColorMapValue, without a show mask. A
        /// point outside the grid returns false with val set to 0.0.
        /// </summary>
        private bool ValueInsideGrid(double[] fX, double[] fY, double[,] fVal, double fx, double fy, out double val)
        {
            //Определить диапазоны аргументов:
            double kx1, kx2;
            Auxi_Common.Range(fX, true, out kx1, out kx2);
            double ky1, ky2;
            Auxi_Common.Range(fY, true, out ky1, out ky2);
            //fx, fy - внутри сетки?
            if (kx1 <= fx && fx <= kx2 && ky1 <= fy && fy <= ky2)
            {   //По сетке есть попадание: определить 4 точки охвата
                int i1, i2, jx1, jx2, jy1, jy2;
                LimitingValues(fx, fX, out i1, out i2);
                if (ValuesOnBorders.Left < ValuesOnBorders.Right)
                {
                    jx1 = i1;
                    jx2 = i2;
                }
                else
                {
                    jx1 = i2;
                    jx2 = i1;
                }
                LimitingValues(fy, fY, out i1, out i2);
                if (ValuesOnBorders.Top > ValuesOnBorders.Bottom)
                {
                    jy1 = i2;
                    jy2 = i1;
                }
                else
                {
                    jy1 = i1;
                    jy2 = i2;
                }
                //Интерполяция по x на строке jy1
                double v1 = fVal[jy1, jx1] + (fVal[jy1, jx2] - fVal[jy1, jx1]) * (fx - fX[jx1]) / (fX[jx2] - fX[jx1]);
                //Интерполяция по x на строке jy2
                double v2 = fVal[jy2, jx1] + (fVal[jy2, jx2] - fVal[jy2, jx1]) * (fx - fX[jx1]) / (fX[jx2] - fX[jx1]);
                //Линейно промежуточное значение value
                val = v1 + (v2 - v1) * (fy - fY[jy1]) / (fY[jy2] - fY[jy1]);
                return true;
            }
            val = 0.0;
            return false;
        }
        /// <summary>
        /// Попиксельное рисование изолинии по значениям, возвращаемым из fVal. Размерность двумерного массива - fVal[fX.Length-1; fY.Length-1].
        /// Опорные точки представляют собой сетку с центром в точках.
        /// Параметры:
        /// grfx    - формирователь результата;
        /// auxi    - здесь - цвет;
        /// fIso    - значение изолинии;
        /// fX      - относительные горизонтальные координаты углов ячеек;
        /// fY      - относительные вертикальные координаты углов ячеек;
        /// fVal    - значения для вывода "цветов" - в центре элемента.
        /// </summary>
        public void DrawPixelIsoline(Graphics grfx, PlotAuxi auxi, double fIso, double[] fX, double[] fY, double[,] fVal)
        {
            int rw = Convert.ToInt32(m_underlayer.Area.Width);
            int rh = Convert.ToInt32(m_underlayer.Area.Height);
            double[] valX = new double[rw + 1];
            double[] valY = new double[rh + 1];
            // One sample is taken per pixel, with both ends included. For example, Width 200, Left
            // value 0 and Right value 100 give dd 0.5 and 201 values in valX, from 0 to 100.
            double dd = (ValuesOnBorders.Right - ValuesOnBorders.Left) / rw;
            double dh = (ValuesOnBorders.Bottom - ValuesOnBorders.Top) / rh;
            for (int i = 0; i <= rh; i++) valY[i] = ValuesOnBorders.Top + i * dh;
            for (int i = 0; i <= rw; i++) valX[i] = ValuesOnBorders.Left + i * dd;
            //Положение сетки fX, fY, fVal в аргументах
            double kx1, kx2;
            Auxi_Common.Range(fX, true, out kx1, out kx2);
            double ky1, ky2;
            Auxi_Common.Range(fY, true, out ky1, out ky2);
            //Номера индексов для дальнейшего перебора
            int ii1, ii2, ij1, ij2;
            for (ii1 = 0; ii1 < valX.Length; ii1++)
            {
                if (Auxi_Common.ValueInRange(valX[ii1], ValuesOnBorders.Left, ValuesOnBorders.Right, ValueInRangeMask.INCLUDE_BOTH))
                    break;
            }
            for (ii2 = valX.Length - 1; ii2 >= 0; ii2--)
            {
                if (Auxi_Common.ValueInRange(valX[ii2], ValuesOnBorders.Left, ValuesOnBorders.Right, ValueInRangeMask.INCLUDE_BOTH))
                    break;
            }
            for (ij1 = 0; ij1 < valY.Length; ij1++)
            {
                if (Auxi_Common.ValueInRange(valY[ij1], ValuesOnBorders.Top, ValuesOnBorders.Bottom, ValueInRangeMask.INCLUDE_BOTH))
                    break;
            }
            for (ij2 = valY.Length - 1; ij2 >= 0; ij2--)
            {
                if (Auxi_Common.ValueInRange(valY[ij2], ValuesOnBorders.Top, ValuesOnBorders.Bottom, ValueInRangeMask.INCLUDE_BOTH))
                    break;
            }
            //Перебор только внутреннего множества
            if (! (ii1 < ii2 && ij1 < ij2)) return;
            MarkedLine ln = LineByAuxiDraw(auxi);           //Линия (определен цвет)
            SolidBrush sb = new SolidBrush(ln.Color);       //Кисть для рисования
            //Двухфазное рассчитывание очередной точки
            double v11, v21, v31, v41;
            double v12, v22, v32, v42;
            // A pixel is marked when fIso lies between its value and the value one sample to the
            // right, or between its value and the value one sample below. Samples outside the grid
            // come from ValueInsideGrid as 0.0, and that 0.0 takes part in these comparisons.
            for (int m = ij1; m < ij2 - 1; m++)
            {
                ValueInsideGrid(fX, fY, fVal, valX[ii1], valY[m], out v11);
                ValueInsideGrid(fX, fY, fVal, valX[ii1 + 1], valY[m], out v21);
                ValueInsideGrid(fX, fY, fVal, valX[ii1], valY[m + 1], out v31);
                ValueInsideGrid(fX, fY, fVal, valX[ii1 + 1], valY[m + 1], out v41);
                for (int k = ii1; k < ii2 - 1; k++)
                {
                    if (Auxi_Common.ValueInRange(fIso, v11, v21, ValueInRangeMask.EXCLUDE_SECOND) || Auxi_Common.ValueInRange(fIso, v11, v31, ValueInRangeMask.EXCLUDE_SECOND))
                    {   //Прорисовать пиксельную интерполяцию
                        grfx.FillRectangle(sb, m_underlayer.Area.Left + k, m_underlayer.Area.Top + m, 1.0f, 1.0f);
                    }
                    // The right-hand pair becomes the left-hand pair for the next pixel. Only the
                    // two new right-hand samples are computed, at column k + 2.
                    v12 = v21; v22 = v41;
                    v11 = v12; v31 = v22;
                    ValueInsideGrid(fX, fY, fVal, valX[k + 2], valY[m], out v21);
                    ValueInsideGrid(fX, fY, fVal, valX[k + 2], valY[m + 1], out v41);
                }
            }
        }

        /// <summary>
        /// Изолинии по значениям, возвращаемым из fVal. Размерность двумерного массива - fVal[fX.Length-1; fY.Length-1].
        /// Опорные точки представляют собой сетку с центром в точках.
        /// Параметры:
        /// grfx    - формирователь результата;
        /// auxi    - здесь - цвет;
        /// fIso    - значение изолинии;
        /// fX      - относительные горизонтальные координаты углов ячеек;
        /// fY      - относительные вертикальные координаты углов ячеек;
        /// fVal    - значения для вывода "цветов" - в центре элемента.
        /// </summary>
        public void DrawIsoline(Graphics grfx, PlotAuxi auxi, double fIso, double[] fX, double[] fY, double[,] fVal)
        {
            if (fX == null || fY == null || fX.Length < 2 ||
                fY.Length < 2 || fVal == null || fVal.GetLength(0) < 1 ||
                fVal.GetLength(1) < 1) return;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddRectangle(m_underlayer.Area);
            grfx.SetClip(path);
            //Линия (определен цвет)
            MarkedLine ln = LineByAuxiDraw(auxi);
            // Slot 4 repeats slot 0, so edge i always runs from corner i to corner i + 1. This
            // closes the cell at edge 3, from the lower-left corner back to the upper-left one.
            double[] fV = new double[5];    //на standard - 5-я - равно 1-й
            PointF[] pt = new PointF[5];    //на standard - 5-я - равно 1-й
            bool[] bIso = new bool[4];
            PointF[] ptIso = new PointF[4];
            for (int m = 0; m < fY.Length - 1; m++)
            {
                for (int k = 0; k < fX.Length - 1; k++)
                {
                    // fVal is indexed [fY index, fX index], and the loops read up to
                    // fVal[fY.Length - 1, fX.Length - 1]. fVal therefore needs at least fY.Length
                    // rows and fX.Length columns.
                    fV[0] = fVal[m, k];
                    fV[1] = fVal[m, k + 1];
                    fV[2] = fVal[m + 1, k + 1];
                    fV[3] = fVal[m + 1, k];
                    fV[4] = fV[0];
                    pt[0] = PhysToPoint(fX[k], fY[m]);      //Ячейка (m, k) - левый верхний
                    pt[1] = PhysToPoint(fX[k + 1], fY[m]);  //Ячейка (m, k + 1) - правый верхний
                    pt[2] = PhysToPoint(fX[k + 1], fY[m + 1]);  //Ячейка (m + 1, k + 1) - правый нижний
                    pt[3] = PhysToPoint(fX[k], fY[m + 1]);  //Ячейка (m + 1, k) - левый нижний
                    pt[4] = pt[0];
                    //Координаты пересечений с горизонтальными или вертикальными линиями
                    int iNot = 0;   //Количество найденных пересечений
                    for (int i = 0; i < 4; i++)
                    {
                        // The test includes both ends, so an fIso equal to a corner value counts
                        // on both edges that meet at that corner.
                        if (Auxi_Common.ValueInRange(fIso, fV[i], fV[i + 1], ValueInRangeMask.INCLUDE_BOTH))
                        {
                            bIso[i] = true;
                            iNot++;
                            PointF ptIs = Auxi_Geometry.Point_OnLine_Uniform(pt[i], pt[i + 1], fV[i], fV[i + 1], fIso);
                            ptIso[i] = ptIs;
                        }
                        else bIso[i] = false;
                    }
                    //Нанесение координат 
                    if (iNot == 2 || iNot == 3)
                    {
                        // With 2 crossings, one segment joins them. With 3 crossings, every pair
                        // is joined, giving up to three segments. With 1 or 4 crossings, nothing
                        // is drawn in this cell. For example, corners 0, 1, 1, 0 with fIso 0.5 are
                        // crossed on edges 0 and 2, giving one segment.
                        for (int i = 0; i < 3; i++)
                        {
                            if (bIso[i])
                            {
                                for (int j = i + 1; j < 4; j++)
                                {
                                    if (bIso[j]) grfx.DrawLine(ln.Pen, ptIso[i], ptIso[j]);
                                }
                            }
                        }
                    }
                }
            }
            grfx.ResetClip();
        }
        /// <summary>
        /// Изолинии по значениям, возвращаемым из fVal. Размерность двумерного массива - fVal[fX.Length-1; fY.Length-1].
        /// Опорные точки представляют собой сетку с центром в точках.
        /// Параметры:
        /// grfx    - формирователь результата;
        /// auxi    - здесь - цвет;
        /// fIso    - значение изолинии;
        /// fX      - относительные горизонтальные координаты углов ячеек;
        /// fY      - относительные вертикальные координаты углов ячеек;
        /// fVal    - значения для вывода "цветов" - в центре элемента;
        /// show    - определяет, показывается ячейка или нет.
        /// </summary>
        public void DrawIsoline(Graphics grfx, PlotAuxi auxi, double fIso, double[] fX, double[] fY, double[,] fVal, bool[,] show)
        {
            if (fX == null || fY == null || fX.Length < 2 ||
                fY.Length < 2 || fVal == null || fVal.GetLength(0) < 1 ||
                fVal.GetLength(1) < 1) return;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddRectangle(m_underlayer.Area);
            grfx.SetClip(path);
            //Линия (определен цвет)
            MarkedLine ln = LineByAuxiDraw(auxi);
            double[] fV = new double[5];    //на standard - 5-я - равно 1-й
            PointF[] pt = new PointF[5];    //на standard - 5-я - равно 1-й
            bool[] bIso = new bool[4];
            PointF[] ptIso = new PointF[4];
            for (int m = 0; m < fY.Length - 1; m++)
            {
                for (int k = 0; k < fX.Length - 1; k++)
                {
                    // A cell is contoured only when all four of its corner points are shown. show
                    // is indexed like fVal, and its size is not checked here.
                    if (show[m, k] && show[m, k + 1] && show[m + 1, k + 1] && show[m + 1, k])
                    {
                        fV[0] = fVal[m, k];
                        fV[1] = fVal[m, k + 1];
                        fV[2] = fVal[m + 1, k + 1];
                        fV[3] = fVal[m + 1, k];
                        fV[4] = fV[0];
                        pt[0] = PhysToPoint(fX[k], fY[m]);      //Ячейка (m, k) - левый верхний
                        pt[1] = PhysToPoint(fX[k + 1], fY[m]);  //Ячейка (m, k + 1) - правый верхний
                        pt[2] = PhysToPoint(fX[k + 1], fY[m + 1]);  //Ячейка (m + 1, k + 1) - правый нижний
                        pt[3] = PhysToPoint(fX[k], fY[m + 1]);  //Ячейка (m + 1, k) - левый нижний
                        pt[4] = pt[0];
                        //Координаты пересечений с горизонтальными или вертикальными линиями
                        int iNot = 0;   //Количество найденных пересечений
                        for (int i = 0; i < 4; i++)
                        {
                            if (Auxi_Common.ValueInRange(fIso, fV[i], fV[i + 1], ValueInRangeMask.INCLUDE_BOTH))
                            {
                                bIso[i] = true;
                                iNot++;
                                PointF ptIs = Auxi_Geometry.Point_OnLine_Uniform(pt[i], pt[i + 1], fV[i], fV[i + 1], fIso);
                                ptIso[i] = ptIs;
                            }
                            else bIso[i] = false;
                        }
                        //Нанесение координат 
                        if (iNot == 2 || iNot == 3)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                if (bIso[i])
                                {
                                    for (int j = i + 1; j < 4; j++)
                                    {
                                        if (bIso[j]) grfx.DrawLine(ln.Pen, ptIso[i], ptIso[j]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            grfx.ResetClip();
        }
        /// <summary>
        /// Открытие формы с параметрическими настройками для объекта.
        /// Форма появляется в указанном месте на экране.
        /// После закрытия формы вызывается 1) Invalidate(), 2) moverRenew, 
        /// 3) onChanged - если не null, 4) onClosed - если не null.
        /// Если формы нет или форма закрывается, то onChanged не вызывается. 
        /// </summary>
        /// <param name="moverRenew">Вызывается, когда требуется передвинуть объект в начало.</param>
        /// <param name="onChanged">Вызывается при Apply или OK, может быть задано null.</param>
        /// <param name="ptScreen">Точка размещения формы на экране.</param>
        public void Modify(Delegate_NoParams moverRenew, EventHandler onChanged, Point ptScreen)
        {
            this.Modify(moverRenew, onChanged, null, null, ptScreen);
        }
        /// <summary>
        /// Открытие формы с параметрическими настройками для объекта.
        /// Форма появляется в указанном месте на экране.
        /// После закрытия формы вызывается 1) Invalidate(), 2) moverRenew, 
        /// 3) onChanged - если не null, 4) onClosed - если не null.
        /// Если формы нет или форма закрывается, то onChanged не вызывается. 
        /// Дополнительно strTitle - текст для заголовка формы.
        ///Если strTitle = "" или strTitle = null, то вместо заголовка используется "Plot area".
        /// </summary>
        public void Modify(Delegate_NoParams moverRenew, EventHandler onChanged, EventHandler onClosed, string strTitle, Point ptScreen)
        {
            // Only one settings form at a time. Nothing happens while ParamsForm is set. The form
            // is shown without blocking the caller.
            if (ParamsForm == null)
            {
                if (string.IsNullOrEmpty(strTitle)) strTitle = "Plot area";
                Form_PlotParams frm = new Form_PlotParams(this, strTitle, moverRenew, ptScreen);
                // This overload uses ParentForm as owner, while ParametersDialog takes the owner
                // as an argument.
                frm.Owner = this.ParentForm;
                if (onChanged != null) frm.Changed += new EventHandler(onChanged);
                if (onClosed != null) frm.Closed += new EventHandler(onClosed);
                frm.Show();
            }
        }
        /// <summary>
        /// Открытие формы с параметрическими настройками для объекта.
        /// Форма появляется в указанном месте на экране.
        /// После закрытия формы вызывается 1) Invalidate(), 2) moverRenew, 
        /// 3) onChanged - если не null, 4) onClosed - если не null.
        /// Если формы нет или форма закрывается, то onChanged не вызывается. 
        /// </summary>
        /// <param name="moverRenew">Вызывается, когда требуется передвинуть объект в начало.</param>
        /// <param name="onChanged">Вызывается при Apply или OK, может быть задано null.</param>
        /// <param name="ptScreen">Точка размещения формы на экране.</param>
        public void ParametersDialog(Form formOwner, Delegate_NoParams moverRenew, EventHandler onChanged, Point ptScreen)
        {
            this.ParametersDialog(formOwner, moverRenew, onChanged, null, null, ptScreen);
        }
        /// <summary>
        /// Открытие формы с параметрическими настройками для объекта.
        /// Форма появляется в указанном месте на экране.
        /// После закрытия формы вызывается 1) Invalidate(), 2) moverRenew, 
        /// 3) onChanged - если не null, 4) onClosed - если не null.
        /// Если формы нет или форма закрывается, то onChanged не вызывается. 
        /// Дополнительно strTitle - текст для заголовка формы.
        ///Если strTitle = "" или strTitle = null, то вместо заголовка используется "Plot area".
        /// </summary>
        public void ParametersDialog(Form formOwner, Delegate_NoParams moverRenew, EventHandler onChanged, EventHandler onClosed, string strTitle, Point ptScreen)
        {
            if (ParamsForm == null)
            {
                if (string.IsNullOrEmpty(strTitle)) strTitle = "Plot area";
                Form_PlotParams frm = new Form_PlotParams(this, strTitle, moverRenew, ptScreen);
                frm.Owner = formOwner;
                if (onChanged != null) frm.Changed += new EventHandler(onChanged);
                if (onClosed != null) frm.Closed += new EventHandler(onClosed);
                frm.Show();
            }
        }
        /// <summary>
        /// Форма для управления внешним видом графика.
        /// </summary>
        public Form_PlotParams ParamsForm
        {
            get { return formParams; }
            set { formParams = value; }
        }
        /// <summary>
        /// Принудительное обновление формы с параметрическими настройками (даже если она не видна).
        /// </summary>
        public void UpdateTuningForm()
        {
            if (formParams != null) formParams.RefreshView();
        }
        /// <summary>
        /// Закрытие всех форм - подчиненных текущему объекту на параметрической настройке.
        /// </summary>
        public void CloseTuningForms()
        {
            //Subject
            if (formParams != null) formParams.Close();
            //Two down
            foreach (Scale s in scalesHor) s.CloseTuningForm();
            foreach (Scale s in scalesVer) s.CloseTuningForm();
        }
        /// <summary>
        /// Копирование изображения графика в Clipboard в виде растрового рисунка.
        /// </summary>
        /// <param name="plotDraw">Способ рисования графика.</param>
        /// <param name="copy">Место копирования.</param>
        /// <param name="clrPlotBack">Цвет подложки по умолчанию для области графика и окантовки</param>
        /// <param name="clrPaper">Цвет бумаги по умолчанию.</param>
        public void IntoClipboard(Delegate_Draw plotDraw, CopyPart copy, Color clrPlotBack, Color clrPaper)
        {
            // Nothing is copied for FullClientRect.
            if (copy == CopyPart.FullClientRect) return;
            //Область для копирования 
            Rectangle rcPlotArea = Rectangle.Round(m_underlayer.Area);
            Rectangle rcAround = Rectangle.Round(this.RectAround);
            //Сместим область графика так, чтобы начало его координат = (0, 0)
            switch (copy)
            {
                case CopyPart.PlotArea:
                    // The plot is moved so the copied region starts at (0, 0). The bitmap is then
                    // sized from RectAround after the move.
                    this.Move(-rcPlotArea.X, -rcPlotArea.Y);
                    break;
                default:
                    this.Move(-rcAround.X, -rcAround.Y);
                    break;
            }
            Rectangle rc = Rectangle.Round(RectAround);
            //Временный холст для размещения графика
            Bitmap bmpTemp = new Bitmap(rc.Width, rc.Height);
            Graphics grfx = Graphics.FromImage(bmpTemp);
            grfx.Clear(clrPaper);
            //Размещение графика на временном холсте
            RectangleF rcf = RectangleF.Empty;
            switch (copy)
            {
                case CopyPart.PlotArea:
                    plotDraw(grfx);
                    rcf = m_underlayer.Area;
                    break;
                case CopyPart.FullPlotArea:
                    // The background colour is swapped only for the drawing and then put back.
                    Color clrTemp = m_underlayer.BackColor;
                    m_underlayer.BackColor = clrPlotBack;
                    plotDraw(grfx);
                    m_underlayer.BackColor = clrTemp;
                    rcf = this.RectAround;
                    break;
            }
            //Копирование в буфер обмена
            Rectangle rcTemp = Rectangle.Round(rcf);
            Bitmap bmpClip = new Bitmap(rcTemp.Width, rcTemp.Height);
            Graphics grfxClip = Graphics.FromImage(bmpClip);
            grfxClip.Clear(Color.White);
            // Only the chosen region is cut from the temporary bitmap onto a white background.
            grfxClip.DrawImage(bmpTemp, 0.0F, 0.0F, rcf, GraphicsUnit.Pixel);
            grfxClip.Dispose();
            grfx.Dispose();
            Clipboard.Clear();
            // true keeps the picture on the clipboard after the application exits.
            Clipboard.SetDataObject(bmpClip, true);
            //Возвращение графика на прежнее место
            switch (copy)
            {
                // The plot is moved back by the same offset it was moved by above.
                case CopyPart.PlotArea:
                    this.Move(rcPlotArea.X, rcPlotArea.Y);
                    break;
                default:
                    this.Move(rcAround.X, rcAround.Y);
                    break;
            }
        }

        /// <summary>
        /// Функция записывает описание самого объекта в реестр
        /// (ключу с дополнительным префиксом strP).
        /// </summary>
        public void IntoRegistry(Microsoft.Win32.RegistryKey regkey, string strP)
        {
            // Any exception ends the write silently, and values already written stay in the key.
            try
            {
                //Общие параметры (кроме подложки)
                string[] asPlot ={ m_version.ToString(), ID.ToString(), ((int)ImmutableParams).ToString(),
                                   scalesHor.Count.ToString(), scalesVer.Count.ToString(),
                                   iSelHorScale.ToString(), iSelVerScale.ToString(), m_comments.Count.ToString(),
                                   this.Visible.ToString()};
                // Nine strings, in this order: version, ID, Immutable, horizontal scale count,
                // vertical scale count, selected horizontal index, selected vertical index,
                // comment count and visibility. FromRegistry reads them by the same positions.
                regkey.SetValue(namePlotAuxi + strP, asPlot, Microsoft.Win32.RegistryValueKind.MultiString);
                //Подложка
                m_underlayer.IntoRegistry(regkey, "Underlayer_" + strP);
                //Шкалы отбора
                for (int i = 0; i < scalesHor.Count; i++)
                    scalesHor[i].IntoRegistry(regkey, strP + "Plot_Hsc_" + i.ToString());
                for (int i = 0; i < scalesVer.Count; i++)
                    scalesVer[i].IntoRegistry(regkey, strP + "Plot_Vsc_" + i.ToString());
                //Элементы прямоугольника: комментарии
                for (int i = 0; i < m_comments.Count; i++)
                    m_comments[i].IntoRegistry(regkey, strP + "Plot_Cm_" + i.ToString());
                //Вид линий
                int iCnt = m_lines.Count, iLength = 13;
                // There are 13 strings per line, in this order: type, colour A R G B, width, dash
                // style, marker type, marker colour A R G B and marker half-size. FromRegistry
                // reads them with the same stride.
                string[] asLn = new string[iCnt * iLength];
                for (int i = 0; i < iCnt; i++)
                {
                    asLn[i * iLength] = ((int)m_lines[i].Type).ToString();
                    Color clr = m_lines[i].Color;
                    asLn[i * iLength + 1] = clr.A.ToString();
                    asLn[i * iLength + 2] = clr.R.ToString();
                    asLn[i * iLength + 3] = clr.G.ToString();
                    asLn[i * iLength + 4] = clr.B.ToString();
                    asLn[i * iLength + 5] = m_lines[i].Width.ToString();
                    asLn[i * iLength + 6] = ((int)m_lines[i].DashStyle).ToString();
                    asLn[i * iLength + 7] = ((int)m_lines[i].MarkerType).ToString();
                    clr = m_lines[i].MarkerColor;
                    asLn[i * iLength + 8] = clr.A.ToString();
                    asLn[i * iLength + 9] = clr.R.ToString();
                    asLn[i * iLength + 10] = clr.G.ToString();
                    asLn[i * iLength + 11] = clr.B.ToString();
                    asLn[i * iLength + 12] = m_lines[i].MarkerHalfSize.ToString();
                }
                regkey.SetValue(nameLines + strP, asLn, Microsoft.Win32.RegistryValueKind.MultiString);
                //ColorMap
                string[] asCM1 = { fMin_ColorMap.ToString(), fMax_ColorMap.ToString(), clrmin_ColorMap.A.ToString(), clrmin_ColorMap.R.ToString(),
                                     clrmin_ColorMap.G.ToString(), clrmin_ColorMap.B.ToString(), clrmax_ColorMap.A.ToString(), clrmax_ColorMap.R.ToString(),
                                     clrmax_ColorMap.G.ToString(), clrmax_ColorMap.B.ToString()};
                string[] asCM = asCM1;
                regkey.SetValue(nameColorMap + strP, asCM, Microsoft.Win32.RegistryValueKind.MultiString);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Создание графика из описанного в реестре.
        /// Форма-владелец frm не может быть null.
        /// strP - префикс для сформированного ключа.
        /// Если что-нибудь не так - возвращается null.
        /// </summary>
        public static Plot FromRegistry(Form frm, Microsoft.Win32.RegistryKey regkey, string strP)
        {
            try
            {
                string[] asPlot;
                //Основное внешнее определение
                asPlot = (string[])regkey.GetValue(namePlotAuxi + strP);
                // The header must hold at least the nine strings IntoRegistry writes. Any
                // conversion error below is caught and returns null.
                if (frm == null || asPlot == null || asPlot.Length < 9) return null;
                // Only version 701 is read, and at least one scale is needed in each direction.
                if ((frm == null) || (Convert.ToInt32(asPlot[0]) != 701)
                    || (Convert.ToInt32(asPlot[3]) <= 0) ||
                    (Convert.ToInt32(asPlot[4]) <= 0)) return null;
                int nVer = Convert.ToInt32(asPlot[0]);
                //Подложка
                Underlayer und = Underlayer.FromRegistry(regkey, "Underlayer_" + strP);
                if (und == null) return null;
                // Scale value names put strP before the fixed part, while the plot's own values
                // put strP after it. Both sides must build the names the same way.
                Scale sHsc = Scale.FromRegistry(frm, regkey, strP + "Plot_Hsc_0"); 
                Scale sVsc = Scale.FromRegistry(frm, regkey, strP + "Plot_Vsc_0");
                Plot res = null;
                //Попробуем создать заготовку и сам график
                if (sHsc != null && sHsc.LineDirection == LineDir.Hor && sVsc != null
                     && sVsc.LineDirection == LineDir.Ver && sHsc.RelatedRect == sVsc.RelatedRect
                    && sHsc.RelatedRect == und.Area)
                {   //Основные шкалы определены корректно - создаем график
                    res = new Plot(frm, sHsc, sVsc);
                }
                //Удача со всем?
                if (res == null) return null;
                //Дополняем графики общими данными из графика-заготовки из реестра
                res.Underlayer.CopySize(und);
                // The stored underlayer size and view replace the ones built from the first scale.
                res.Underlayer.CopyView(und);
                res.ID = Convert.ToInt64(asPlot[1]);
                res.ImmutableParams = (Immutable)Convert.ToInt32(asPlot[2]);
                //Перечень шкал горизонтальных и вертикальных, если уже создали основные
                int iCount = Convert.ToInt32(asPlot[3]);                    //Число сочетанных с ним шкал для горизонтальных линий
                int i;
                for (i = 1; i < iCount; i++)
                {
                    Scale s = Scale.FromRegistry(frm, regkey, strP + "Plot_Hsc_" + i.ToString());
                    // An extra scale is taken only if its ParentID equals the ID just assigned to
                    // res. The ID setter has already pushed that ID into the two main scales, so
                    // the saved extra scales must carry the same owner ID. A scale that fails any
                    // check is skipped without an error.
                    if (s != null && s.ParentID == res.ID && s.RelatedRect == und.Area && s.LineDirection == LineDir.Hor)
                        res.AddHorScale(s);
                }
                iCount = Convert.ToInt32(asPlot[4]);                    //Число сочетанных с ним шкал для вертикальных линий
                for (i = 1; i < iCount; i++)
                {
                    Scale s = Scale.FromRegistry(frm, regkey, strP + "Plot_Vsc_" + i.ToString());
                    if (s != null && s.ParentID == res.ID && s.RelatedRect == und.Area && s.LineDirection == LineDir.Ver)
                        res.AddVerScale(s);
                }
                // The selections are restored after the extra scales are added, so a saved index
                // can point at one of them. The setters ignore an index outside the list, and the
                // selection then stays at 0.
                res.HorScaleSelected = Convert.ToInt32(asPlot[5]);
                res.VerScaleSelected = Convert.ToInt32(asPlot[6]);
                //Перечень комментариев
                iCount = Convert.ToInt32(asPlot[7]);
                for (i = 0; i < iCount; i++)
                {
                    CommentToRect cm = CommentToRect.FromRegistry(frm, und.Area, regkey, strP + "Plot_Cm_" + i.ToString());
                    // Comments are accepted only if they carry this plot's ID and the stored area.
                    if (cm != null && cm.ParentID == res.ID && cm.ParentRect == und.Area) res.AddComment(cm);
                }
                //Перечень функциональных кривых
                string[] asLn = (string[])regkey.GetValue(nameLines + strP);
                // The count of lines is the string count divided by 13, and any leftover strings
                // are ignored.
                int iLength = 13, nCnt = asLn.Length / iLength;
                // ClearLines and AddLine bypass the Lines setter. The restored list therefore
                // holds exactly the saved number of lines, even fewer than MinLines. A missing
                // line value makes asLn null, and the resulting exception returns null from the
                // catch.
                res.ClearLines();
                for (i = 0; i < nCnt; i++)
                {
                    MarkedLineType type = (MarkedLineType)Convert.ToInt32(asLn[i * iLength + 0]);
                    Pen pen = Auxi_Convert.ToPen(asLn, i * iLength + 1);
                    Marker mrk = new Marker((MarkerType)Convert.ToInt32(asLn[i * iLength + 7]), 
                        Auxi_Convert.ToColor(asLn, i * iLength + 8), Convert.ToInt32(asLn[i * iLength + 12]));
                    res.AddLine(new MarkedLine(type, pen, mrk));
                }
                //Массив цветов
                string[] asCM = (string[])regkey.GetValue(nameColorMap + strP);
                // The colour map is restored only from exactly 10 strings. Otherwise the defaults
                // set by NewGeneralParams stay: 0.0 to 1.0, Blue to Red. Visibility is applied
                // after this, so the Visible setter reaches every scale and comment that was
                // added.
                if (asCM != null && asCM.Length == 10)
                {
                    res.ColorMapMinValue = Convert.ToDouble(asCM[0]);
                    res.ColorMapMaxValue = Convert.ToDouble(asCM[1]);
                    res.ColorMapMinColor = Auxi_Convert.ToColor(asCM, 2);
                    res.ColorMapMaxColor = Auxi_Convert.ToColor(asCM, 6);
                }
                //Видимость объекта
                res.Visible = Convert.ToBoolean(asPlot[8]);
                //Результат
                return res;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Функция записывает описание объекта в бинарный файл.
        /// </summary>
        public void IntoFile(System.IO.BinaryWriter bw)
        {
            // Any exception ends the write silently, and whatever was already written stays in the
            // stream.
            try
            {   //Целочисленные параметры
                // The write order here is the read order of FromFile: header integers, underlayer,
                // first horizontal scale, first vertical scale, extra horizontal scales, extra
                // vertical scales, comments, line count and lines, colour map, and the visibility
                // flag. Changing one side alone shifts every later field.
                bw.Write(m_version);    //версия
                bw.Write(ID);
                bw.Write((int)ImmutableParams);
                bw.Write(scalesHor.Count);
                bw.Write(scalesVer.Count);
                bw.Write(iSelHorScale);
                bw.Write(iSelVerScale);
                bw.Write(m_comments.Count);
                //Подложка
                m_underlayer.IntoFile(bw);
                //Основные шкалы, затем дополнительные
                scalesHor[0].IntoFile(bw);      //Горизонтальная шкала соподчинения в общем случае 
                scalesVer[0].IntoFile(bw);      //Вертикальная шкала соподчинения в общем случае
                for (int i = 1; i < scalesHor.Count; i++) scalesHor[i].IntoFile(bw);        //Горизонтальные шкалы (дополнительные) соподчинения
                for (int i = 1; i < scalesVer.Count; i++) scalesVer[i].IntoFile(bw);        //Вертикальные шкалы (дополнительные) соподчинения
                //Комментарии
                for (int i = 0; i < m_comments.Count; i++) m_comments[i].IntoFile(bw);
                //Вид линий
                bw.Write(m_lines.Count);
                for (int i = 0; i < m_lines.Count; i++)
                {   //Тип линии и перо
                    bw.Write(Convert.ToInt32(m_lines[i].Type));
                    Auxi_IO.Write_Pen(bw, m_lines[i].Pen);
                    //Маркер
                    bw.Write(Convert.ToInt32(m_lines[i].MarkerType));
                    Auxi_IO.Write_Color(bw, m_lines[i].MarkerColor);
                    bw.Write(m_lines[i].MarkerHalfSize);                    
                }
                //Цвет
                bw.Write(fMin_ColorMap);
                bw.Write(fMax_ColorMap);
                Auxi_IO.Write_Color(bw, clrmin_ColorMap);
                Auxi_IO.Write_Color(bw, clrmax_ColorMap);
                //Признак видимости объекта типа Plot
                bw.Write(this.Visible);
            }
            catch
            {
            }
        }
        public static Plot FromFile(Form frm, System.IO.BinaryReader br, bool bRestoreID)
        {
            try
            {   //Номер версии
                // The version is read before frm is checked, so a null form still consumes those 4
                // bytes. Only version 701 is accepted.
                int nVer = br.ReadInt32();
                //Внешнее определение
                if(frm == null || nVer != 701) return null;
                //Заготовка
                long lID = br.ReadInt64();
                Immutable immp = (Immutable)br.ReadInt32();
                int iHorScaleCount = br.ReadInt32();
                int iVerScaleCount = br.ReadInt32();
                // At least one scale in each direction is required, because the Plot constructor
                // needs a first horizontal and a first vertical scale.
                if (iHorScaleCount <= 0 || iVerScaleCount <= 0) return null;
                int iSelHor = br.ReadInt32();
                int iSelVer = br.ReadInt32();
                int iComCount = br.ReadInt32();
                //Подложка
                Underlayer und = Underlayer.FromFile(br);
                //Шкалы - одна стандартная и больше через цикл
                Scale shor = Scale.FromFile(frm, br, bRestoreID);
                Scale svert = Scale.FromFile(frm, br, bRestoreID);
                Plot res = null;
                // These are the same three conditions the Plot(Form, Scale, Scale) constructor
                // checks, plus a match with the stored underlayer area. Checking them here lets a
                // mismatch return null instead of leaving an unbuilt Plot.
                if (shor != null && shor.LineDirection == LineDir.Hor && svert != null
                    && svert.LineDirection == LineDir.Ver && shor.RelatedRect == svert.RelatedRect
                    && shor.RelatedRect == und.Area)
                {   //Основные шкалы определены корректно - создаем график
                    res = new Plot(frm, shor, svert);
                }
                if (res == null) return null;
                //Соответствие графика - заготовки
                res.Underlayer.CopySize(und);
                res.Underlayer.CopyView(und);
                // Assigning ID goes through the ID setter, which rewrites ParentID on the
                // rectangle corners, the two main scales and any comments.
                res.ID = lID;
                res.ImmutableParams = immp;
                //Scale
                Scale s;
                for (int i = 1; i < iHorScaleCount; i++)
                {   //Отдельная шкала
                    s = Scale.FromFile(frm, br, bRestoreID);
                    // Each extra scale is read from the stream even when it is then rejected, so
                    // the reader stays aligned with the fixed order IntoFile wrote. A scale is
                    // accepted only if its ParentID matches the restored plot ID, its rectangle
                    // matches the stored underlayer, and its direction matches the list.
                    if (s != null && s.ParentID == res.ID && s.RelatedRect == und.Area && s.LineDirection == LineDir.Hor)
                        res.AddHorScale(s);
                }
                for (int i = 1; i < iVerScaleCount; i++)
                {   //Отдельная шкала
                    s = Scale.FromFile(frm, br, bRestoreID);
                    if (s != null && s.ParentID == res.ID && s.RelatedRect == und.Area && s.LineDirection == LineDir.Ver)
                        res.AddVerScale(s);
                }
                res.HorScaleSelected = iSelHor;
                res.VerScaleSelected = iSelVer;
                //Комментарии
                CommentToRect cm;
                for (int i = 0; i < iComCount; i++)
                {   //Отдельный комментарий
                    cm = CommentToRect.FromFile(frm, und.Area, br, bRestoreID);
                    if (cm != null && cm.ParentID == res.ID && cm.ParentRect == und.Area) res.AddComment(cm);
                }
                //Перечень кривых
                int iLinesCount = br.ReadInt32();
                // As with the registry, the line list is rebuilt without the MinLines refill that
                // the Lines setter would do.
                res.ClearLines();
                //Перечень линий
                MarkedLineType type;
                Pen pen;
                Marker mrk;
                for (int i = 0; i < iLinesCount; i++)
                {
                    type = (MarkedLineType)br.ReadInt32();              //MarkedLineType
                    pen = Auxi_IO.Read_Pen(br);
                    mrk = new Marker((MarkerType)br.ReadInt32(), Auxi_IO.Read_Color(br), br.ReadInt32());
                    res.AddLine(new MarkedLine(type, pen, mrk));
                }
                //Массив цветов
                res.ColorMapMinValue = br.ReadDouble();
                res.ColorMapMaxValue = br.ReadDouble();
                res.ColorMapMinColor = Auxi_IO.Read_Color(br);
                // The visibility flag is the last value in the record and is applied after all
                // members exist, so the setter propagates to them.
                res.ColorMapMaxColor = Auxi_IO.Read_Color(br);
                //Признак видимости объекта типа Plot
                res.Visible = br.ReadBoolean();
                return res;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Чтение объекта из бинарного файла без восстановления идентификаторов.
        /// </summary>
        public static Plot FromFile(Form frm, System.IO.BinaryReader br)
        {
            return FromFile(frm, br, false);
        }
        #endregion
    }
}

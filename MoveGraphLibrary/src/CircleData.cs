using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Круговая диаграмма
    /// </summary>                          
    public class CircleData
    {
        #region Базовый класс <CircleData>, конструкторы

        const string nameMain = "CircleData_";                        // Имя в окне регистра
        private int m_version = 701;

        private static float minRadius = 20f;         // Минимальный радиус круговой диаграммы   
        private PointF m_center;              // Координаты центра окружности
        private float m_radius;                  // Радиус 
        private double m_angle;                 //  Начальный угол (в радианах) отсчитанный от оси Х       
        private double[] m_vals;                //  Массив пропорциональных чисел (величин)

        private double[] m_angleSector;    // Массив углов секторов (каждый со знаком направления построения)

        private Rotation m_dirDrawing;  // Направление построения кругового сектора - по часовой стрелке или против

        private bool m_bShowBorder;     // Признак, что надо рамку отображать
        private bool m_bShowPartitions; // Признак, что надо линии разбиения секторов - отображать
        private Pen m_penBorder;      // Карандаш отображения границы сектора
        private Pen m_penPartitions; // Карандаш отображения линий разбиения окружности
        private List<Color> m_clrs = new List<Color>();     // Список цветов секторов круговой диаграммы

        // ----------------------------------------------------
        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="ptC">Координаты центра окружности</param>
        /// <param name="rad">Радиус окружности</param>
        /// <param name="angleDegree">Угол в градусах</param>
        /// <param name="fVals">Массив пропорциональных чисел (величин)</param>
        public CircleData(PointF ptC, float rad, double angleDegree, double[] fVals)
        {
            m_center = ptC;
            // A radius below the minimum is raised to it here. Example: a radius of 5 becomes 20.
            m_radius = Math.Max(rad, minRadius);
            m_angle = Auxi_Convert.DegreeToRadian(angleDegree);
            // Direction must be set before CheckedValues, because CalculateSectorAngles reads it
            // to choose the sign of each sector.
            m_dirDrawing = Rotation.Clockwise;
            // Values are checked before DefaultColors, which creates one colour per value.
            CheckedValues(fVals); //  Проверка и корректировка массива пропорциональных чисел (величин)

            // Цвета выбираются в соответствии с Массивом пропорциональных чисел (величин)
            DefaultColors(); 

            m_bShowBorder = true;
            m_penBorder = new Pen(Color.DarkGray);
            m_bShowPartitions = true;
            m_penPartitions = new Pen(Color.DarkGray);
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="ptC">Координаты центра окружности</param>
        /// <param name="rad">Радиус окружности</param>
        /// <param name="angleDegree">Угол в градусах</param>
        /// <param name="fVals">Массив пропорциональных чисел (величин)</param>
        /// <param name="colors">Массив цветов</param>
        public CircleData(PointF ptC, float rad, double angleDegree, double[] fVals, Color[] colors)
            : this(ptC, rad, angleDegree, fVals)
        { 
            // Применяется массив полученных цветов
            this.SetColors(colors);
        }                              
           
        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="ptC">Координаты центра окружности</param>
        /// <param name="rad">Радиус окружности</param>
        /// <param name="clr">Цвет окружности</param>
        public CircleData(PointF ptC, float rad, System.Drawing.Color clr)
            : this(ptC, rad, 0.0f, new double[] { 5 })
        {
            // A single value of 5 gives one sector covering the whole circle, so its colour
            // replaces the default one.
            m_clrs[0] = clr;
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="ptC">Координаты центра окружности</param>
        /// <param name="rad">Радиус окружности</param>
        /// <param name="fVals">Массив пропорциональных чисел (величин)</param>
        /// <param name="clr_0">Первый цвет радуги</param>
        /// <param name="clr_1">Последний цвет радуги</param>
        public CircleData(PointF ptC, float rad, double[] fVals, Color clr_0, Color clr_1)  
            : this(ptC, rad, 0.0, fVals)
        {
            // Применяется радуга полученных цветов
            this.SetColors(Auxi_Colours.SmoothChangedColors(fVals.Length, clr_0, clr_1));
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="ptC">Координаты центра окружности</param>
        /// <param name="rad">Радиус окружности</param>
        /// <param name="nSectors">Число секторов окружности</param>
        /// <param name="clr_0">Первый цвет радуги</param>
        /// <param name="clr_1">Последний цвет радуги</param>
        public CircleData(PointF ptC, float rad, int nSectors, Color clr_0, Color clr_1)  
            : this(ptC, rad, Auxi_Common.ArrayOfEqualValues(Math.Max(1, nSectors), 2.0), clr_0, clr_1)
        {                              // Т.о. массив пропорциональных чисел (величин) = число секторов
        }
 
        // ------------------------------------------------------------ 
        /// <summary>
        /// Проверка и корректировка массива пропорциональных чисел (величин)
        /// </summary>
        /// <param name="fVals">Массив пропорциональных чисел (величин)</param>
        private void CheckedValues(double[] fVals)
        {                                   // Проверка - это ненулевой массив положительных чисел
            bool bNormal = true;
            // Null, an empty array or a zero sum falls back to the default values.
            if (fVals == null || fVals.Length < 1 || Auxi_Common.SumArray(fVals, true) == 0)
                bNormal = false;
            else
            {
                foreach (double val in fVals)
                {                           // Проверка - это ненулевой массив положительных чисел
                    // A single zero or negative value rejects the whole array, so mixed input
                    // never gives a partial chart.
                    if (val <= 0)
                    {
                        bNormal = false;
                        break;
                    }
                }
            }
            if (!bNormal)         // Если был неправильный входной массив пропорциональных чисел (величин)
                m_vals = new double[] { 1, 2, 3, 4 };          // Построить диаграмму для 1:2:3:4
            else
            {
                // The input is copied, so later changes to the caller's array do not change this
                // chart.
                m_vals = new double[fVals.Length];
                for (int i = 0; i < m_vals.Length; i++)
                    m_vals[i] = fVals[i];
            }
            // The angle array must be allocated with the final length before the angles are
            // calculated.
            m_angleSector = new double[m_vals.Length];
            CalculateSectorAngles();
        }

        /// <summary>
        /// //  Цвета выбираются в соответствии с Массивом пропорциональных чисел (величин)
        /// </summary>
        public void DefaultColors()
        {
            m_clrs.Clear();
            for (int i = 0; i < m_vals.Length; i++)
                m_clrs.Add(Auxi_Colours.ColorPredefined(i));
        }
           
        /// <summary>
        /// Вычисление углов секторов (с учётом направления)
        /// </summary>
        private void CalculateSectorAngles()
        {
            // Each sector gets its share of a full turn. Example: values 1:2:3:4 sum to 10, giving
            // 0.2π, 0.4π, 0.6π and 0.8π, together 2π.
            double dAllSum = Auxi_Common.SumArray(m_vals, false);
            for (int i = 0; i < m_vals.Length; i++)
                m_angleSector[i] = 2 * Math.PI * m_vals[i] / dAllSum;

            // -----------------------------------------
            if (m_dirDrawing == Rotation.Counterclock)
                for (int i = 0; i < m_vals.Length; i++)
                    m_angleSector[i] *= -1.0;
            // -----------------------------------------
            return;
        }

        /// <summary>
        /// Создать копию объекта (НО НЕ ССЫЛКУ на объект)
        /// </summary>
        /// <returns>Копия объекта</returns>
        public CircleData Copy()
        {
            int nC = this.SectorsNumber; 
            double[] fV = new double[nC];
            Color[] clrs = new Color[nC];
            for (int i = 0; i < nC; i++)
            {
                fV[i] = m_vals[i];
                clrs[i] = this.SectorColor(i);
            }
            
            // The constructor takes degrees, so the stored radians are converted back.
            CircleData  circleData = 
                new CircleData(this.Center, this.Radius, Auxi_Convert.RadianToDegree(this.Angle), fV, clrs);
            // Direction is set after construction so the copied angles get the right sign.
            circleData.DrawingDirection = this.DrawingDirection;

            // A new pen is built so the copy does not share the border pen with this object.
            Pen pen = new Pen(this.BorderPen.Color, this.BorderPen.Width);
            pen.DashStyle = this.BorderPen.DashStyle;
            circleData.BorderPen = pen;

            // The setter copies colour, width and dash style into the copy's own pen, not the
            // reference.
            circleData.PartitionsPen = this.PartitionsPen;

            circleData.ShowBorder = this.ShowBorder;
            circleData.ShowPartitions = this.ShowPartitions;
            return circleData;
        }


        #endregion
           // <---------- Базовый класс <CircleData>, конструкторы

        #region Свойства

        // ------------------------------------------------------------------
        /// <summary>
        /// Массив углов секторов 
        /// </summary>
        public double[] Angles_Sectors
        {
            get
            {
                return m_angleSector;
            }
        }

        /// <summary>
        /// Массив углов секторов 
        /// </summary>
        public double[] SectorAngles
        {
            get
            {
                return Angles_Sectors;
            }
        }

        /// <summary>
        /// Получение начального угла сектора
        /// </summary>
        /// <param name="iSector">Индекс сектора</param>
        /// <returns>Угол (в радианах)</returns>
        public double SectorStartAngle(int iSector)
        {
            // The index wraps around the sector count. Example: with four sectors, index 5 gives
            // the start of sector 1.
            iSector %= m_angleSector.Length;
            
            double res = m_angle;
            for (int i = 0; i < iSector; i++) 
                res += m_angleSector[i];
            return res;
        }

        /// <summary>
        /// Получение угла сектора
        /// </summary>
        /// <param name="iSector">Индекс сектора</param>
        /// <returns>Угол (в радианах)</returns>
        public double SectorAngle(int iSector)
        {
            return m_angleSector[iSector % m_angleSector.Length];
        }

        // ------------------------------------------------------------------
        /// <summary>
        /// Массив углов секторов полный (с линиями разбиения)
        /// </summary>
        public double[] Angles_Partitions
        {
            get
            {
                int nC = m_angleSector.Length;
                double[] fRes = new double[nC + 1];

                // The result has one more entry than there are sectors; the last equals the start
                // angle plus or minus 2π.
                fRes[0] = m_angle;
                for (int i = 0; i < nC; i++)
                    fRes[i + 1] = fRes[i] + m_angleSector[i];

                return fRes;
            }
        }

        /// <summary>
        /// Массив углов секторов полный (с линиями разбиения) 
        /// </summary>
        public double[] PartitionAngles
        {
            get
            {
                return Angles_Partitions;
            }
        }

        // ------------------------------------------------------------------
        /// <summary>
        /// Массив углов биссектрис
        /// </summary>
        public double[] Angles_Bisectors
        {
            get
            {
                double[] angles = Angles_Partitions;
                double[] res = new double[SectorsNumber];

                for (int i = 0; i < res.Length; i++)
                    res[i] = angles[i] + m_angleSector[i] / 2.0;

                return res;
            }
        }

        /// <summary>
        /// Массив углов биссектрис
        /// </summary>
        public double[] BisectorAngles
        {
            get
            {
                return Angles_Bisectors;
            }
        }

        // ------------------------------------------------------------------
        /// <summary>
        /// Минимальный радиус кругового сектора
        /// </summary>
        public static float MinimumRadius
        {
            get
            {
                return minRadius;
            }
        }

        /// <summary>
        /// Координаты центра окружности, к которой принадлежит сектор
        /// </summary>
        public PointF Center
        {
            get
            {
                return m_center;
            }
            set
            {
                m_center = value;
            }
        }

        /// <summary>
        /// Радиус окружности, к которой принадлежит сектор
        /// </summary>
        public float Radius
        {
            get
            {
                return m_radius;
            }
            set
            {
                // Unlike the constructor, smaller values are not raised to the minimum; the
                // assignment is ignored and the old radius stays.
                if (CircleData.minRadius <= value)
                    m_radius = value;
            }
        }

        /// <summary>
        /// Проверить, содержится ли точка в окружности сектора
        /// </summary>
        /// <param name="pt">Точка</param>
        /// <returns>Да/нет</returns>
        public bool Contains(PointF pt)
        {
            float dDist = Convert.ToSingle(Auxi_Geometry.Distance(m_center, pt));
            // Points exactly on the circle count as inside.
            return dDist <= m_radius;
        }

        /// <summary>
        /// Получить прямоугольник, описывающий круговой сектор
        /// </summary>
        public RectangleF RectAround
        {
            get
            {
                return new RectangleF(m_center.X - m_radius, m_center.Y - m_radius, 2 * m_radius, 2 * m_radius);
            }
        }

        /// <summary>
        /// Начальный угол (в радианах) отсчитанный от оси Х       
        /// </summary>
        public double Angle
        {
            get
            {
                return m_angle;
            }
            set
            {
                // Values set here pass through LimitedRadian; the constructor assigns the
                // converted angle directly.
                m_angle = Auxi_Common.LimitedRadian(value);
            }
        }

        /// <summary>
        /// Список цветов секторов круговой диаграммы
        /// </summary>
        public List<Color> Colors
        {
            get
            {
                // The live list is returned; changing its length breaks the invariant that colours
                // and values have equal counts.
                return m_clrs;
            }
        }

        /// <summary>
        /// Установить массив цветов
        /// </summary>
        /// <param name="colors">Массив цветов</param>
        public void SetColors(List<Color> colors)
        {
            // A list shorter than the number of sectors is repeated across them.
            for (int i = 0; i < m_clrs.Count; i++)
                this.m_clrs[i] = colors[i % colors.Count];
        }

        /// <summary>
        /// Установить цвета в секторах круговой диаграммы
        /// </summary>
        /// <param name="colors">Цвета для каждого сектора</param>
        public void SetColors(Color[] colors)
        {
            // An array of any other length is ignored, so the current colours stay.
            if (this.m_clrs.Count == colors.Length)
                for (int i = 0; i < this.m_clrs.Count; i++)
                    this.m_clrs[i] = colors[i];
        }

        /// <summary>
        /// Установить цвета радугой в секторах круговой диаграммы
        /// </summary>
        /// <param name="clr_0">Первый цвет радуги</param>
        /// <param name="clr_1">Второй цвет радуги</param>
        public void SetColors(Color clr_0, Color clr_1)
        {
            // With fewer than two sectors no gradient is built and the single sector just gets the
            // first colour.
            if (this.m_clrs.Count >= 2)
            {   // Если этого не сделателать, то получится "радуга" вырожденного цвета !!! 
                Color[] colors = Auxi_Colours.SmoothChangedColors(this.m_clrs.Count, clr_0, clr_1);
            
                // Если это сделать одной командой, то цвета секторов будут копиями !!! 
                for (int i = 0; i < this.m_clrs.Count; i++)
                    this.m_clrs[i] = colors[i];
            }
            else                            // Круг из одного сектора
                this.m_clrs[0] = clr_0;
        }

        /// <summary>
        /// Получить цвет данного сектора
        /// </summary>
        /// <param name="iSector">Индекс сектора</param>
        /// <returns></returns>
        public System.Drawing.Color SectorColor(int iSector)
        {
            // The index wraps around the colour count, so any non-negative index is accepted.
            return this.m_clrs[iSector % this.m_clrs.Count];
        }
       
        /// <summary>
        /// Установить цвет данного сектора
        /// </summary>
        /// <param name="iSector">Индекс сектора</param>
        public void SetSectorColor(int iSector, System.Drawing.Color color)
        {
            this.m_clrs[iSector % this.m_clrs.Count] = color;
        }     

        /// <summary>
        /// Направление построения кругового сектора
        /// </summary>
        public CircularDirection CircularDirection
        {
            get
            {
                // The cast between the two enums relies on their numeric values matching.
                return (CircularDirection) m_dirDrawing;
            }
            set
            {
                m_dirDrawing =  (Rotation) value;
                // Sector angles are recomputed so their signs follow the new direction.
                CalculateSectorAngles();
            }
        }

        /// <summary>
        /// Направление построения кругового сектора
        /// </summary>
        public Rotation DrawingDirection
        {
            get
            {
                return m_dirDrawing;
            }
            set
            {
                m_dirDrawing = value;
                CalculateSectorAngles(); 
            }
        }

        /// <summary>
        /// Сменить направление построения кругового сектора
        /// </summary>
        public void ChangeDrawingDirection()
        {
            this.ChangeCircularDirection();
        }

        /// <summary>
        /// Сменить направление построения кругового сектора
        /// </summary>
        public void ChangeCircularDirection()
        {
            // Toggles between the two directions and recomputes the signed angles.
            m_dirDrawing = (m_dirDrawing == Rotation.Clockwise) ? Rotation.Counterclock : Rotation.Clockwise;
            CalculateSectorAngles();
        }

        /// <summary>
        /// Признак, что надо рамку отображать
        /// </summary>
        public bool ShowBorder
        {
            get
            {
                return m_bShowBorder;
            }
            set
            {
                m_bShowBorder = value;
            }
        }

        /// <summary>
        /// Признак, что надо линии разбиения секторов - отображать
        /// </summary>
        public bool ShowPartitions
        {
            get
            {
                return m_bShowPartitions;
            }
            set
            {
                m_bShowPartitions = value;
            }
        }

        /// <summary>
        /// Признаки, что надо рамку - отображать
        /// </summary>
        public bool ShowAllBorders
        {
            set
            {
                m_bShowBorder = m_bShowPartitions = value;
            }
        }

        /// <summary>
        /// Цвет границы сектора
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return m_penBorder.Color;
            }
            set
            {
                m_penBorder.Color = value;
            }
        }

        /// <summary>
        /// Карандаш отображения границы кругового сектора
        /// </summary>
        public Pen BorderPen
        {
            get
            {
                return m_penBorder;
            }
            set
            {
                // Properties are copied into the existing pen, so the caller's pen is not kept or
                // shared.
                m_penBorder.Color = value.Color;
                m_penBorder.Width = value.Width;
                m_penBorder.DashStyle = value.DashStyle;
            }
        }

        /// <summary>
        /// Цвет линий разбиения секторов
        /// </summary>
        public Color PartitionsColor
        {
            get
            {
                return m_penPartitions.Color;
            }
            set
            {
                m_penPartitions.Color = value;
            }
        }

        /// <summary>
        /// Карандаш отображения линий разбиения кругового сектора
        /// </summary>
        public Pen PartitionsPen
        {
            get
            {
                return m_penPartitions;
            }
            set
            {
                // Properties are copied into the existing pen, so the caller's pen is not kept or
                // shared.
                m_penPartitions.Color = value.Color;
                m_penPartitions.Width = value.Width;
                m_penPartitions.DashStyle = value.DashStyle;
            }
        }

        /// <summary>
        /// Массив пропорциональных чисел (величин)
        /// </summary>
        public double[] Values
        {
            get
            {
                // The internal array is returned; changing its elements does not recompute the
                // sector angles until Values is assigned again.
                return m_vals;
            }
            set
            {                    // Длина массива м.б. только такой, как была
                // An array of a different length is ignored, keeping the number of sectors equal
                // to the number of colours.
                if (m_vals.Length == value.Length)
                {
                    m_vals = value;
                    CalculateSectorAngles();
                }
            }
        }

        /// <summary>
        /// Количество секторов круговой диаграммы
        /// </summary>
        public int SectorsNumber
        {
            get
            {
                return m_vals.Length;
            }
        }

        #endregion

        #region Прорисовка графического объекта

        /// <summary>
        /// Прорисовка кругового сектора
        /// </summary>
        /// <param name="grfx">Чем рисуем</param>
        public void Draw(Graphics grfx)
        {
            Rectangle rect = Rectangle.Round(this.RectAround);
           
            // FillPie measures degrees clockwise, so the stored radians are negated on conversion;
            // the sign convention of m_angle and m_angleSector is the reverse of GDI+'s.
            float fStartDegree = 
                    -(float)Auxi_Convert.RadianToDegree(m_angle);
            // The loop runs over the colours but indexes the sector angles, which relies on the
            // invariant that the colour list, values and sector angles always have the same
            // length.
            for (int i = 0; i < m_clrs.Count; i++)
            {
                float fDegree = -(float)Auxi_Convert.RadianToDegree(m_angleSector[i]);
                grfx.FillPie(new SolidBrush(m_clrs[i]),
                             rect, fStartDegree, fDegree);
                fStartDegree += fDegree;
            }
            if (m_bShowPartitions)
            {
                double dAngle = m_angle;
                // Each line is drawn at the end of sector i, so the last one falls on the start
                // angle again after a full turn.
                for (int i = 0; i < m_angleSector.Length; i++)
                {
                    dAngle += m_angleSector[i];
                    grfx.DrawLine( m_penPartitions, m_center,
                                   Auxi_Geometry.PointToPoint(m_center, dAngle, m_radius) );
                }
            }
            // The border is drawn last so it lies over the sector fills and partition lines.
            if (m_bShowBorder)
                grfx.DrawEllipse(m_penBorder, rect);
        }

        #endregion

        #region Методы

        /// <summary>
        /// Запись в регистр
        /// </summary>
        /// <param name="regkey">Ключ записи</param>
        /// <param name="strAdd">Доп-я строка имени ключа</param>
        public void IntoRegistry(Microsoft.Win32.RegistryKey regkey, string strAdd)
        {
            // Any exception is swallowed, so a failure partway can leave some registry values
            // written and others not.
            try
            {
                // Numbers are written with ToString in the current culture and read back with
                // Convert in the current culture, so both sides must run under the same culture
                // settings.
                regkey.SetValue(nameMain + strAdd,
                        new string[]{
                                     m_version.ToString(),                                        // m_version = 701c
                                     m_center.X.ToString(),                                       // m_center.X
                                     m_center.Y.ToString(),                                       // m_center.Y
                                     m_radius.ToString(),                                         // m_radius
                                     m_angle.ToString(),                                          // m_angle

                                     ((int) this.DrawingDirection).ToString(),                    // Rotation

                                     m_bShowBorder.ToString(),                                    // m_bShowBorder
                                     this.BorderColor.A.ToString(),                               // m_penBorder
                                     this.BorderColor.R.ToString(),
                                     this.BorderColor.G.ToString(),
                                     this.BorderColor.B.ToString(),

                                     m_penBorder.Width.ToString(),
                                     ((int) m_penBorder.DashStyle).ToString(),


                                     m_bShowPartitions.ToString(),                                // m_bShowPartitions
                                     this.PartitionsColor.A.ToString(),                           // m_penPartitions
                                     this.PartitionsColor.R.ToString(),
                                     this.PartitionsColor.G.ToString(),
                                     this.PartitionsColor.B.ToString(),

                                     m_penPartitions.Width.ToString(),
                                     ((int) m_penPartitions.DashStyle).ToString(),                               
                        }, 
                        Microsoft.Win32.RegistryValueKind.MultiString);

                // -------------------
                string[] vals = new string[ m_vals.Length ];
                for (int i = 0; i < m_vals.Length; i++ )
                    vals[i] = m_vals[i].ToString();
                regkey.SetValue(nameMain + strAdd + "_values",
                            vals,
                            Microsoft.Win32.RegistryValueKind.MultiString);

                // -------------------
                string[] clrs = new string[ m_clrs.Count * 4 ];
                // Each colour takes four consecutive strings in the order A, R, G, B, which
                // FromRegistry reads back in steps of four.
                for (int i = 0; i < m_clrs.Count; i++ )
                {
                    clrs[i * 4] = m_clrs[i].A.ToString();
                    clrs[i * 4 + 1] = m_clrs[i].R.ToString();
                    clrs[i * 4 + 2] = m_clrs[i].G.ToString();
                    clrs[i * 4 + 3] = m_clrs[i].B.ToString();
                }
                regkey.SetValue(nameMain + strAdd + "_colors",
                            clrs,
                            Microsoft.Win32.RegistryValueKind.MultiString);
            }
            catch { }

            return;
        }

        /// <summary>
        /// Восстановление из регистра
        /// </summary>
        /// <param name="regkey">Ключ записи</param>
        /// <param name="strAdd">Доп-я строка имени ключа</param>
        /// <returns>Полученный объект или null</returns>
        static public CircleData FromRegistry(Microsoft.Win32.RegistryKey regkey, string strAdd)
        {
            try
            {  
                // A missing value returns null from GetValue; any exception, including a failed
                // number or boolean conversion, makes the method return null.
                string[] sa1 = (string[]) regkey.GetValue(nameMain + strAdd);
                string[] sa_vals = (string[]) regkey.GetValue(nameMain + strAdd + "_values");
                string[] sa_clrs = (string[]) regkey.GetValue(nameMain + strAdd + "_colors");

                // The main array holds 20 strings: version, centre X and Y, radius, angle,
                // direction, border flag, border ARGB at 7 to 10, border width and dash style,
                // partition flag at 13, partition ARGB at 14 to 17, partition width and dash
                // style. Colours are four strings per sector, so their count must be exactly four
                // times the value count.
                if ( sa1 != null && sa1.Length >= 20 && 
                     Convert.ToInt32(sa1[0]) >= 701 && sa_vals != null && sa_clrs != null && sa_clrs.Length == sa_vals.Length * 4)
                {
                    double[] vals = new double[sa_vals.Length];
                    for (int i = 0; i < sa_vals.Length; i++)
                        vals[i] = Convert.ToDouble( sa_vals[i] );

                    Color[] clrs = new Color[sa_clrs.Length / 4];
                    for (int i = 0; i < clrs.Length; i++)
                        clrs[i] = Auxi_Convert.ToColor(sa_clrs, i*4);

                    CircleData res = new CircleData(Auxi_Convert.ToPointF(sa1, 1),
                                                    Convert.ToSingle(sa1[3]), 
                                                    Auxi_Convert.RadianToDegree(Convert.ToDouble(sa1[4])), 
                                                    vals, clrs);
                    if (res != null)
                    {
                        res.DrawingDirection = (Rotation) Convert.ToInt32(sa1[5]);
                       
                        res.ShowBorder = Convert.ToBoolean(sa1[6]);
                        res.BorderPen = Auxi_Convert.ToPen(sa1, 7);

                        res.ShowPartitions = Convert.ToBoolean(sa1[13]);
                        res.PartitionsPen = Auxi_Convert.ToPen(sa1, 14);
                    }

                    return res;
                }

                return null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Запись в файл
        /// </summary>
        /// <param name="bw">Binary writer</param>
        public void IntoFile(System.IO.BinaryWriter bw)
        {
            // Any exception is swallowed, so a failure can leave the stream partly written.
            try
            {
                // The version is written first so FromFile can reject other layouts before reading
                // anything else.
                bw.Write(m_version);                     // m_version = 701c

                bw.Write(m_vals.Length);                 // Кол-во значений массива
                for (int i = 0; i < m_vals.Length; i++)
                    bw.Write(m_vals[i]);                 // Значения

                bw.Write(m_clrs.Count);                  // Кол-во значений массива
                for (int i = 0; i < m_clrs.Count; i++)
                    Auxi_IO.Write_Color(bw, m_clrs[i]);  // Цвета

                Auxi_IO.Write_PointF(bw, m_center);      // m_center

                bw.Write(m_radius);                      // m_radius
                bw.Write(m_angle);                       // m_angle
                
                bw.Write((int) this.DrawingDirection);        // Rotation

                // ---------
                bw.Write(m_bShowBorder);                 // m_bShowBorder
                Auxi_IO.Write_Pen(bw, m_penBorder);                // m_penBorder

                // ---------
                bw.Write(m_bShowPartitions);             // m_bShowPartitions
                Auxi_IO.Write_Pen(bw, m_penPartitions);            // m_penPartitions
            }
            catch { }

            return;
        }

        /// <summary>
        /// Чтение из файла
        /// </summary>
        /// <param name="br">Binary reader</param>
        /// <returns>Объект, иначе - null</returns>
        static public CircleData FromFile(System.IO.BinaryReader br)
        {
            try
            {
                // The read order must mirror IntoFile: version, value count and values, colour
                // count and colours, centre, radius, angle, direction, border flag and pen,
                // partition flag and pen. Only version 701 is accepted here, while FromRegistry
                // accepts 701 or higher.
                int nC = br.ReadInt32();                 // m_version = 701c
                if (nC != 701)
                    return null;

                int nCV = br.ReadInt32();                // Кол-во значений массива
                double[] vals = new double[nCV];
                for (int i = 0; i < nCV; i++)
                    vals[i] = br.ReadDouble();           // Значения

                int nCCs = br.ReadInt32();
                Color[] clrs = new Color[nCCs];
                for (int i = 0; i < nCCs; i++)
                    clrs[i] = Auxi_IO.Read_Color(br);    // Цвета

                // C# evaluates these arguments left to right, so the centre, radius and angle are
                // read in exactly the order IntoFile wrote them; reordering the arguments would
                // misread the stream.
                CircleData res = new CircleData(Auxi_IO.Read_PointF(br), 
                                                br.ReadSingle(), 
                                                Auxi_Convert.RadianToDegree(br.ReadDouble()), 
                                                vals, clrs);
                // ---------
                if (res != null)
                {
                    // Direction is applied after construction because the constructor always
                    // starts clockwise; the setter recomputes the signed sector angles.
                    res.DrawingDirection = (Rotation) br.ReadInt32();

                    res.ShowBorder = br.ReadBoolean();        // m_bShowBorder
                    res.BorderPen = Auxi_IO.Read_Pen(br);               // m_penBorder

                    // ---------
                    res.ShowPartitions = br.ReadBoolean();             // m_bShowPartitions
                    res.PartitionsPen = Auxi_IO.Read_Pen(br);                     // m_penPartitions
                }
                return res;
            }
            catch { return null; }
        }
        
        #endregion
    }
}

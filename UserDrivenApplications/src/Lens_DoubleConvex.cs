using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MoveGraphLibrary;
using Microsoft.Win32;

namespace UserDrivenApplications
    {
    /// <summary>
    /// Класс двояковыпуклой линзы: от MoreGraphLibrary.Lens_PlanoConvex,
    /// один элемент класса Lens_PlanoConvex выпуклостью смотрит влево,
    /// второй- вправо, они совмещены основаниями.
    /// A, B- точки краев выпуклых поверхностей, k- точка, где толщина на оси максимальна,
    /// m центр диаметра, n- внутренний конец основания
    /// </summary>
    public class Lens_DoubleConvex
        {
        const string nameMain = "Lens_DoubleConvex_";
        Lens_PlanoConvex lens_R; //выпуклая в правую сторону
        Lens_PlanoConvex lens_L; //выпуклая в левую сторону
        #region Поля для отрисовки
        bool bShow_nameA;
        bool bShow_nameB;
        bool bShow_nameK;
        bool bShow_nameM;
        bool bShow_nameN;
        bool bShow_markA;
        bool bShow_markB;
        bool bShow_markK;
        bool bShow_markM;
        bool bShow_markN;
        bool bShow_AxisBetweenCenters; //а-ля осевая линия между центрами сферических поверхностей
        bool bShow_AxisInside; //а-ля осевая линия, от вершин внутри
        Pen m_penAxis;
        Font fntPointNames;
        Color clrPointNames;
        Color clrPointMarks;
        double shiftLetters; //размеры метки точки
        #endregion
        Form_Tuning_Lens_DoubleConvex formTuning;
        int m_version = 817; //текущая версэя класса (для IntoRegistry/FromRegistry)
        #region Конструкторы
        //задание 5 геометрических параметров - для расчетной линзы
        public Lens_DoubleConvex(Form frm, Mover mvr, PointF ptLensCenter, double rCurve, double diameter, double angleDegree_R, Color clr)
            {
            lens_R = new Lens_PlanoConvex(frm, mvr, ptLensCenter, rCurve, diameter, angleDegree_R, clr);
            lens_R.SymmetricWithPairedLens = true;
            // The left half reuses the right half's radius and diameter, as already accepted by
            // its constructor, so both halves start from identical values. It faces the opposite
            // way, at 180 degrees added to the right half's angle.
            lens_L = new Lens_PlanoConvex(frm, mvr, ptLensCenter, lens_R.RadiusCurvature, lens_R.Diameter,
                Auxi_Common.LimitedDegree(angleDegree_R + 180d), clr);
            lens_L.SymmetricWithPairedLens = true;
            // Each half is linked to the other so that a change to one can be mirrored to its pair
            // when SymmetricWithPairedLens is set.
            lens_R.Lens_Paired = lens_L;
            lens_L.Lens_Paired = lens_R;
            StadardInitiation(frm);
            }
        public Lens_DoubleConvex(Form frm, Mover mvr, PointF ptLensCenter, double rCurve_Left, double rCurve_Right, double diameter, double angleDegree_R, Color clr)
            {
            lens_R = new Lens_PlanoConvex(frm, mvr, ptLensCenter, rCurve_Right, diameter, angleDegree_R, clr);
            lens_R.SymmetricWithPairedLens = false;
            // In the asymmetric form, each half gets its own radius, but the diameter still comes
            // from the right half.
            lens_L = new Lens_PlanoConvex(frm, mvr, ptLensCenter, rCurve_Left, lens_R.Diameter,
                Auxi_Common.LimitedDegree(angleDegree_R + 180d), clr);
            lens_L.SymmetricWithPairedLens = false;
            lens_R.Lens_Paired = lens_L;
            lens_L.Lens_Paired = lens_R;
            StadardInitiation(frm);
            }

        /// <summary>
        /// This must run after both halves exist, because Reconfigurable and Rotatable forward to
        /// both of them.
        /// </summary>
        private void StadardInitiation(Form frm)
            {
            //наборы полей
            ShowNames_All = false;
            ShowMarks_All = false;
            bShow_AxisBetweenCenters = false;
            bShow_AxisInside = false;
            //Pens
            m_penAxis = new Pen(Color.DarkBlue);
            //Fonts
            clrPointMarks = m_penAxis.Color;
            fntPointNames = new Font("Times New Roman", 12);
            clrPointNames = Color.DarkGray;
            // The label offset is 0.7 of the larger side of a "W" in the current font. Example: if
            // "W" measures 18 by 14, the offset is 12.6 pixels.
            SizeF szfMeasure = Auxi_Geometry.String_Measure(frm, "W", fntPointNames);
            shiftLetters = 0.7 * Math.Max(szfMeasure.Height, szfMeasure.Width);
            Reconfigurable = true;
            Rotatable = true;
            } 
        #endregion

        #region Свойства только для чтения
        /// <summary>
        /// Массив точек: A, B, m, k, n, O, 0
        /// </summary>
        public PointF[] BasicPoints
            {
            get
                {
                // The order is A, B, M, K, N, then the centres of the right and left surfaces.
                // Callers index this array by position.
                PointF[] aptf = new PointF[7];
                aptf[0] = lens_R.Point_A;
                aptf[1] = lens_R.Point_B;
                aptf[2] = lens_R.Point_M;
                aptf[3] = lens_R.Point_D;
                aptf[4] = lens_L.Point_D;
                aptf[5] = lens_R.Center;
                aptf[6] = lens_L.Center;
                return aptf;
                }
            }
        /// <summary>
        /// Возвращает подчиненную линзу со стороны меньших значений координаты Х 
        /// </summary>
        public Lens_PlanoConvex Lens_Left
            {
            get { return lens_L; }
            }
        /// <summary>
        /// Возвращает подчиненную линзу со стороны больших значений координаты Х 
        /// </summary>
        public Lens_PlanoConvex Lens_Right
            {
            get { return lens_R; }
            }
        /// <summary>
        /// Точка A - край выпуклой поверхности
        /// </summary>
        public PointF Point_A
            {
            get { return lens_R.Point_A; }
            }
        /// <summary>
        /// Точка B - край выпуклой поверхности
        /// </summary>
        public PointF Point_B
            {
            get { return lens_R.Point_B; }
            }
        /// <summary>
        /// Точка K - точка на оси наибольшей толщины
        /// </summary>
        public PointF Point_K
            {
            get { return lens_R.Point_D; }
            }
        /// <summary>
        /// Точка M - центр диаметра основания
        /// </summary>
        public PointF Point_M //точка центра диаметра
            {
            get { return lens_R.Point_M; }
            }
        /// <summary>
        /// Точка N - конец внутренняя граница основания
        /// </summary>
        public PointF Point_N
            {
            get { return lens_L.Point_D; }
            }
        /// <summary>
        /// Прямоугольник, описанный вокруг линзы
        /// </summary>
        public RectangleF RectAround
            {
            get
                {
                return RectangleF.Union(lens_R.RectAround, lens_L.RectAround);
                }
            }
        /// <summary>
        /// Вершины четырхугольника, описанного вокруг линзы
        /// </summary>
        public PointF[] Polygon_Around
            {
            get
                {
                PointF[] aptf = new PointF[4];
                // The corners lie at A and B, extended by the left thickness against the axis
                // direction and by the right thickness along it.
                aptf[0] = Auxi_Geometry.PointToPoint(lens_R.Point_A, lens_R.Angle - Math.PI, lens_L.Thickness);
                aptf[1] = Auxi_Geometry.PointToPoint(lens_R.Point_A, lens_R.Angle, lens_R.Thickness);
                aptf[2] = Auxi_Geometry.PointToPoint(lens_R.Point_B, lens_R.Angle, lens_R.Thickness);
                aptf[3] = Auxi_Geometry.PointToPoint(lens_R.Point_B, lens_R.Angle - Math.PI, lens_L.Thickness);
                return aptf;
                }
            }
        #endregion
        #region Общие свойства (чтение-запись)
        /// <summary>
        /// Точка M - центр диаметра основания
        /// </summary>
        public PointF Location
            {
            get { return Point_M; }
            set
                {
                // Only the right half is moved. The left half is expected to follow through its
                // pairing. StorePosition and RestorePosition also act on the right half only.
                lens_R.Location = value;
                }
            }
        /// <summary>
        /// Синоним свойства Location
        /// </summary>
        public PointF Center
            {
            get { return Location; }
            set { Location = value; }
            }
        /// <summary>
        /// Возвращает центр кривизны выпуклой со стороны больших значений Х
        /// поверхности
        /// </summary>
        public PointF Center_lens_R
            {
            get { return lens_R.Center; }
            }
        /// <summary>
        /// Возвращает центр кривизны выпуклой со стороны меньших значений Х
        /// поверхности
        /// </summary>
        public PointF Center_lens_L
            {
            get { return lens_L.Center; }
            }
        /// <summary>
        /// Угол в РАДИАНАХ между осью и направлением от центра диаметра к краю выпуклой поверхности
        /// </summary>
        public double Angle
            {
            get { return lens_R.Angle; }
            }
        /// <summary>
        /// Радиус кривизны выпуклой со стороны больших значений Х
        /// поверхности
        /// </summary>
        public double Radius_lens_R
            {
            get { return lens_R.RadiusCurvature; }
            }
        /// <summary>
        /// Радиус кривизны выпуклой со стороны меньших значений Х
        /// поверхности
        /// </summary>
        public double Radius_lens_L
            {
            get { return lens_L.RadiusCurvature; }
            }
        /// <summary>
        /// Толщина в середине диаметра
        /// </summary>
        public double Thickness
            {
            get { return lens_R.Thickness + lens_L.Thickness; }
            }
        /// <summary>
        /// Диаметр выпуклых поверхностей - только задав достаточно большим, можно получить линзу,
        /// у которой выпуклые поверхности будут пересекаться. 
        /// При этом обратную диагональ можно получить наименьшим диаметром.
        /// </summary>
        public double Diameter
            {
            get { return lens_R.Diameter; }
            set
                {
                // The new diameter is applied only if both halves can keep their current thickness
                // at that diameter. Otherwise the assignment is silently dropped and both halves
                // keep the old diameter, so they never end up with different diameters.
                if (value >= lens_R.MinimumDiameterForCurrentThickness && value >= lens_L.MinimumDiameterForCurrentThickness)
                    {
                    lens_R.SetDiameter_forFixedThickness = value;
                    lens_L.SetDiameter_forFixedThickness = value;
                    }
                }
            }
        #endregion
        #region Ход лучей
        /// <summary>
        /// фокусное расстояние оптической системы из 1 линзы и окружающей области
        /// </summary>
        /// <param name="indexOutside">показатель преломления во внешней области</param>
        /// <param name="indexInside">показатель прелмоления внутри линзы</param>
        /// <returns>1/[(n2/n1-1)(1/Ra+1/Rb)], где Ra, Rb- радиусы кривизны поверхностей</returns>
        public double Focus(double indexOutside, double indexInside)
            {
            // With indexInside equal to indexOutside, dlt is 0 and the result is infinity. Both
            // radii enter as reciprocals, so a zero radius also gives infinity. Example: with
            // indices 1 and 1.5 and radii 100 and 100, dlt = 0.5 * 0.02 = 0.01, and the focus is
            // 100.
            double dlt = (indexInside / indexOutside - 1) * (1 / Radius_lens_L + 1 / Radius_lens_R);
            double val = 1 / dlt;
            return val;
            }
        /// <summary>
        /// модуль Focus, но в FLOAT
        /// </summary>
        /// <param name="indexOutside"></param>
        /// <param name="indexInside"></param>
        /// <returns></returns>
        public float FocalLength(double indexOutside, double indexInside)
            {
            double fd = Focus(indexOutside, indexInside);
            return (float)Math.Abs(fd);
            }

        /// <summary>
        /// Вычисляет координату точки изображения и его размер по известным величинам
        /// для точки предмета.
        /// </summary>
        /// <param name="indexOutside">показатель преломления во внешней области</param>
        /// <param name="indexInside">показатель преломления внутри линзы</param>;
        /// <param name="d_object">расстояние от предмета до оптического центра линзы</param>;
        /// <param name="h_object">размер предмета</param>;
        /// <param name="d_image">расстояние от изображения до оптического центра линзы</param>;
        /// <param name="h_image">размер изображения</param>
        /// <returns>true- если изображение есть, false- если изображение на бесконечности</returns>
        public bool ImageByEquations(double indexOutside, double indexInside,
            float d_object, float h_object,
            out float d_image, out float h_image)
            {
            bool boolRes = true;
            double dFocus = Focus(indexOutside, indexInside);
            //предмет на фокусном расстоянии
            if (d_object == (float)dFocus)
                {
                // These large sentinel values stand in for an image at infinity. The caller should
                // rely on the false return value, not on these numbers.
                d_image = -100000f;
                h_image = 100000f;
                boolRes = false;
                }
            else
                {
                // This is the thin-lens relation 1/d_image = 1/f - 1/d_object. Example: with f =
                // 100 and d_object = 150, d_image = 300 and h_image = -2*h_object, an inverted
                // image twice the size. A d_object of 0 gives d_image of 0 and an h_image that is
                // not a number.
                d_image = (float)(1 / (1 / dFocus - (1 / d_object)));
                h_image = -h_object * d_image / d_object;
                }
            return boolRes;
            }
        #endregion
        #region Отрисовка и интерфейс
        public Color Color
            {
            get { return lens_R.Color; }
            set
                {
                lens_R.Color = value;
                lens_L.Color = value;
                }
            }
        public Pen PenAxis
            {
            get { return m_penAxis; }
            set
                {
                m_penAxis.Color = value.Color;
                m_penAxis.Width = value.Width;
                m_penAxis.DashStyle = value.DashStyle;
                }
            }
        public Color Color_Axis
            {
            get { return m_penAxis.Color; }
            set
                {
                m_penAxis.Color = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать одновременно названия всех определяющих точек -
        /// или установить эту политику во всех. В случае чтения - true, если относятся ко всем
        /// 5 точкам
        /// </summary>
        public bool ShowNames_All
            {
            get
                {
                return (ShowName_A && ShowName_B && ShowName_K && ShowName_M && ShowName_N);
                }
            set
                {
                bShow_nameA = value;
                bShow_nameB = value;
                bShow_nameK = value;
                bShow_nameM = value;
                bShow_nameN = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать одновременно метки всех определяющих точек -
        /// или установить эту политику во всех. В случае чтения - true, если меткиотносятся ко всем
        /// 5 точкам
        /// </summary>
        public bool ShowMarks_All
            {
            get
                {
                return (ShowMark_A && ShowMark_B && ShowMark_K && ShowMark_M && ShowMark_N);
                }
            set
                {
                bShow_markA = value;
                bShow_markB = value;
                bShow_markK = value;
                bShow_markM = value;
                bShow_markN = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать название точки А
        /// </summary>
        public bool ShowName_A
            {
            get { return bShow_nameA; }
            set
                {
                bShow_nameA = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать название точки B
        /// </summary>
        public bool ShowName_B
            {
            get { return bShow_nameB; }
            set
                {
                bShow_nameB = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать название точки K
        /// </summary>
        public bool ShowName_K
            {
            get { return bShow_nameK; }
            set
                {
                bShow_nameK = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать название точки M
        /// </summary>
        public bool ShowName_M
            {
            get { return bShow_nameM; }
            set
                {
                bShow_nameM = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать название точки N
        /// </summary>
        public bool ShowName_N
            {
            get { return bShow_nameN; }
            set
                {
                bShow_nameN = value;
                }
            }

        /// <summary>
        /// Показывать или не показывать метку точки А
        /// </summary>
        public bool ShowMark_A
            {
            get { return bShow_markA; }
            set
                {
                bShow_markA = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать метку точки B
        /// </summary>
        public bool ShowMark_B
            {
            get { return bShow_markB; }
            set
                {
                bShow_markB = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать метку точки K
        /// </summary>
        public bool ShowMark_K
            {
            get { return bShow_markK; }
            set
                {
                bShow_markK = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать метку точки M
        /// </summary>
        public bool ShowMark_M
            {
            get { return bShow_markM; }
            set
                {
                bShow_markM = value;
                }
            }
        /// <summary>
        /// Показывать или не показывать метку точки N
        /// </summary>
        public bool ShowMark_N
            {
            get { return bShow_markN; }
            set
                {
                bShow_markN = value;
                }
            }
        public bool Show_AxisBetweenCenters
            {
            get { return bShow_AxisBetweenCenters; }
            set
                {
                bShow_AxisBetweenCenters = value;
                }
            }
        public bool Show_AxisInside
            {
            get { return bShow_AxisInside; }
            set
                {
                bShow_AxisInside = value;
                }
            }
        /// <summary>
        /// Шрифт, используемый для обозначения точек - с отражением размера на рисунке в пикселах
        /// </summary>
        public Font Font_PointNames
            {
            get { return fntPointNames; }
            set
                {
                fntPointNames = value;
                lens_L.Font_PointNames = fntPointNames;
                lens_R.Font_PointNames = fntPointNames;
                shiftLetters = lens_L.LettersShift;
                }
            }
        /// <summary>
        /// цвет для отображения имен точек
        /// </summary>
        public Color Color_PointNames
            {
            get { return clrPointNames; }
            set { clrPointNames = value; }
            }
        /// <summary>
        /// цвет для отображения меток точек
        /// </summary>
        public Color Color_PointMarks
            {
            get { return clrPointMarks; }
            set { clrPointMarks = value; }
            }

        /// <summary>
        /// Симметрична ли вторая линза? Если да, то даже изменение параметров правой линзы
        /// отразится на левой, а если нет- то геометрия двояковыпуклой линзы согласно сведениям
        /// о ней в этом классе может получиться плосковыпуклой. Таким она и будет графически, 
        /// хотя в классе останется точным описание двояковыпуклой линзы с радиусами кривизны 
        /// со стороны большего и меньшего значения Х - Radius_lens_R, Radius_lens_L.
        /// </summary>
        public bool Symmetric
            {
            get { return lens_R.SymmetricWithPairedLens; }
            set
                {
                // Both halves take the assigned value.
                bool bBothChange = value;
                lens_R.SymmetricWithPairedLens = bBothChange;
                lens_L.SymmetricWithPairedLens = bBothChange;
                // On switching to symmetric, the left half takes the right half's thickness so
                // that the lens keeps its drawn thickness.
                if (bBothChange)
                    lens_L.Thickness = lens_R.Thickness; //чтобы толщина не изменялась при прорисовке
                }
            }
        /// <summary>
        /// Принадлежит ли точка линза с учетом всех печений
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool Contains(PointF pt)
            {
            return (lens_R.Contains(pt) || lens_L.Contains(pt));
            }
        /// <summary>
        /// Состав и положение параметров можно изменять
        /// </summary>
        public bool Reconfigurable
            {
            get { return lens_R.Reconfigurable; }
            set
                {
                lens_R.Reconfigurable = value;
                lens_L.Reconfigurable = value;
                }
            }
        /// <summary>
        /// Угол поворота можно менять
        /// </summary>
        public bool Rotatable
            {
            get { return lens_R.Rotatable; }
            set
                {
                lens_R.Rotatable = value;
                lens_L.Rotatable = value;
                }
            }
        /// <summary>
        /// Линзу можно перемещать
        /// </summary>
        public bool Movable
            {
            get { return lens_R.Movable; }
            set
                {
                lens_R.Movable = value;
                lens_L.Movable = value;
                }
            }
        /// <summary>
        /// Запоминает параметры положения для возможности восстановить их RestorePosition
        /// </summary>
        public void StorePosition()
            {
            lens_R.StorePosition();
            }
        /// <summary>
        /// Восcтанавливает предыдущий (до вызова StorePosition) набор текущих параметров положения
        /// </summary>
        public void RestorePosition()
            {
            lens_R.RestorePosition();
            }
        /// <summary>
        /// Вызывает интерфейсную форму, позволяющую в интерактивном режиме изменить форму объекта
        /// </summary>
        /// <param name="onChanged">метод, который надо запустить после закрытия формы - с выполнением 
        /// всех назначенных в него действий, если таковые были (напр, сооружение точки на пересечении 
        /// с другим обхектом и т.п.)
        /// </param>
        /// <param name="ptScreen">экранная точка для запуска формы</param>
        public void Modify(EventHandler onChanged, Point ptScreen)
            {
            if (TuningForm == null)
                {
                Form_Tuning_Lens_DoubleConvex frm = new Form_Tuning_Lens_DoubleConvex(ptScreen);
                frm.Owner = lens_L.ParentForm;
                frm.InitParams(this);
                if (onChanged != null)
                    frm.Changed += new EventHandler(onChanged);
                frm.Show();
                }
            }

        public Form_Tuning_Lens_DoubleConvex TuningForm
            {
            get { return formTuning; }
            set { formTuning = value; }
            }
        /// <summary>
        /// Закрывает интерактивную форму для настройки линзы, если она осталась открытой
        /// </summary>
        public void CloseTuningForm()
            {
            if (formTuning != null)
                formTuning.Close();
            }

        /// <summary>
        /// Отрисовывает объект
        /// </summary>
        /// <param name="grfx">Контекст вывода</param>
        public void Draw(Graphics grfx)
            {
            lens_R.Draw(grfx);
            lens_L.Draw(grfx);
            // The axis between the centres takes priority. The inner axis is drawn only when the
            // centre axis is off.
            if (bShow_AxisBetweenCenters)
                grfx.DrawLine(m_penAxis, lens_R.Center, lens_L.Center);
            else
                if (bShow_AxisInside)
                    grfx.DrawLine(m_penAxis, lens_R.Point_D, lens_L.Point_D);
            if (bShow_markA)
                Auxi_Drawing.FillCircle(grfx, lens_R.Point_A, 2, clrPointMarks);
            if (bShow_markB)
                Auxi_Drawing.FillCircle(grfx, lens_R.Point_B, 2, clrPointMarks);
            if (bShow_markM)
                Auxi_Drawing.FillCircle(grfx, lens_R.Point_M, 2, clrPointMarks);
            if (bShow_markK)
                Auxi_Drawing.FillCircle(grfx, lens_R.Point_D, 2, clrPointMarks);
            if (bShow_markN)
                Auxi_Drawing.FillCircle(grfx, lens_L.Point_D, 2, clrPointMarks);
            if (bShow_nameA)
                Auxi_Drawing.Text(grfx, "A", fntPointNames, 0d, clrPointNames,
                    Auxi_Geometry.PointToPoint(lens_R.Point_A, lens_R.Angle + Math.PI / 2, shiftLetters), TextBasis.M);
            if (bShow_nameB)
                Auxi_Drawing.Text(grfx, "B", fntPointNames, 0d, clrPointNames,
                    Auxi_Geometry.PointToPoint(lens_R.Point_B, lens_R.Angle - Math.PI / 2, shiftLetters), TextBasis.M);
            // The "M" label is skipped when the lens is thinner than three label offsets.
            // RectAround_withAuxi never reserves space for the "M" label.
            if (bShow_nameM && Thickness > 3 * shiftLetters)
                Auxi_Drawing.Text(grfx, "M", fntPointNames, 0d, clrPointNames,
                    Auxi_Geometry.PointToPoint(Location, Angle - Math.PI / 2, shiftLetters), TextBasis.M);
            if (bShow_nameN)
                Auxi_Drawing.Text(grfx, "N", fntPointNames, 0d, clrPointNames,
                    Auxi_Geometry.PointToPoint(lens_L.Point_D, lens_R.Angle - 3 * Math.PI / 4, shiftLetters), TextBasis.M);
            if (bShow_nameK)
                Auxi_Drawing.Text(grfx, "K", fntPointNames, 0d, clrPointNames,
                    Auxi_Geometry.PointToPoint(lens_R.Point_D, lens_R.Angle - Math.PI / 4, shiftLetters), TextBasis.M);
            }
        /// <summary>
        /// Прямоугольник, описывающий объект с учетом его поименования
        /// </summary>
        /// <returns>прямоугольник MXXB (м.б. пустой, если объект состоит из одних нулей)</returns>
        public RectangleF RectAround_withAuxi()
            {
            RectangleF rctfRes = RectAround;
            SizeF szf = lens_L.LettersSize;
            if (bShow_nameA)
                rctfRes = RectangleF.Union(rctfRes, Auxi_Geometry.RectangleAroundPoints(Auxi_Geometry.StringsRectangle_SpecialPoints(szf, 0,
                    Auxi_Geometry.PointToPoint(lens_R.Point_A, lens_R.Angle + Math.PI / 2, shiftLetters), TextBasis.M)));
            if (bShow_nameB)
                rctfRes = RectangleF.Union(rctfRes, Auxi_Geometry.RectangleAroundPoints(Auxi_Geometry.StringsRectangle_SpecialPoints(szf, 0,
                    Auxi_Geometry.PointToPoint(lens_R.Point_B, lens_R.Angle - Math.PI / 2, shiftLetters), TextBasis.M)));
            if (bShow_nameK)
                rctfRes = RectangleF.Union(rctfRes, Auxi_Geometry.RectangleAroundPoints(Auxi_Geometry.StringsRectangle_SpecialPoints(szf, 0,
                    Auxi_Geometry.PointToPoint(lens_R.Point_D, lens_R.Angle - Math.PI / 4, shiftLetters), TextBasis.M)));
            if (bShow_nameN)
                rctfRes = RectangleF.Union(rctfRes, Auxi_Geometry.RectangleAroundPoints(Auxi_Geometry.StringsRectangle_SpecialPoints(szf, 0,
                    Auxi_Geometry.PointToPoint(lens_L.Point_D, lens_R.Angle - 3 * Math.PI / 4, shiftLetters), TextBasis.M)));
            // When the centre axis is shown, the bounds are widened by both halves' own bounds
            // with names, so that an axis line reaching the curvature centres is not clipped.
            if (bShow_AxisBetweenCenters)
                {
                rctfRes = RectangleF.Union(rctfRes, lens_L.RectAround_withPointNames());
                rctfRes = RectangleF.Union(rctfRes, lens_R.RectAround_withPointNames());
                }
            return rctfRes;
            }

        #endregion
        #region Mover
        /// <summary>
        /// Добавление в объект mvr
        /// </summary>
        /// <param name="mvr">добавляемый объект</param>
        /// <param name="iPos">позиция для добавляемого объекта массиве mvr</param>
        public void IntoMover(Mover mvr, int iPos)
            {
            // An index of 0 up to mvr.Count, that is inserting at the end, is allowed; anything
            // else is ignored. The right half is inserted after the left at the same index, so it
            // ends up in front of the left one.
            if (iPos < 0 || mvr.Count < iPos)
                return;
            lens_L.IntoMover(mvr, iPos);
            lens_R.IntoMover(mvr, iPos);
            }
        #endregion
        #region IntoRegistry, FromReistry
        /// <summary>
        /// Добавляет объект в реестр Windows
        /// </summary>
        /// <param name="regkey">ключ, относительно которого будет сделана запись</param>
        /// <param name="strAdd">добавка к общему седержательному имени параметра</param>
        public void IntoRegistry(RegistryKey regkey, string strAdd)
            {
            try
                {
                // The entry order written here is the contract with FromRegistry. Inserting,
                // removing or moving an entry changes the count of 44 and the index of every later
                // entry, so both methods must change together along with the version number.
                regkey.SetValue(nameMain + strAdd,
                    new string[]
                    {
                    //0 параметр: номер версии программы
                    m_version.ToString(), 
                    //1 наиболее важный параметр - 1й из Location
                    Location.X.ToString(),
                    //2 наиболее важный параметр - 2й из Location
                    Location.Y.ToString(),
                    //3 созданная симметричной или нет
                    lens_R.SymmetricWithPairedLens.ToString(),
                    //4 радиус кривизны левой выпуклости
                    lens_L.RadiusCurvature.ToString(),
                    //5 радиус кривизны правой выпуклости
                    lens_R.RadiusCurvature.ToString(),
                    //6 параметр: диаметр
                    Diameter.ToString(),
                    //7 параметр: угол
                    Angle.ToString(),
                    //8 параметр: alpha - цвета
                    Color.A.ToString(),
                    //9 параметр: red - цвета
                    Color.R.ToString(),
                    //10 параметр: green - цвета
                    Color.G.ToString(),
                    //11 параметр: blue - цвета
                    Color.B.ToString(),
                    //12 параметр: показывать или не показывать ось между точками вершин
                    bShow_AxisBetweenCenters.ToString(),
                    //13 параметр: показывать или не показывать ось внутри
                    bShow_AxisInside.ToString(),
                    //14 параметр устанавливающие ось: alpha - цвета
                    m_penAxis.Color.A.ToString(),
                    //15 параметр устанавливающие ось: red - цвета
                    m_penAxis.Color.R.ToString(),
                    //16 параметр устанавливающие ось: green - цвета
                    m_penAxis.Color.G.ToString(),
                    //17 параметр устанавливающие ось: blue - цвета
                    m_penAxis.Color.B.ToString(),
                    //18 параметр устанавливающие ось: толщина
                    m_penAxis.Width.ToString(),
                    //19 параметр устанавливающие ось: стиль
                    ((int)m_penAxis.DashStyle).ToString(),
                    //20 параметр: установка показа метки для точки А или нет
                    bShow_markA.ToString(),
                    //21 параметр: установка показа метки для точки B или нет
                    bShow_markB.ToString(),
                    //22 параметр: установка показа метки для точки K или нет
                    bShow_markK.ToString(),
                    //23 параметр: установка показа метки для точки M или нет
                    bShow_markM.ToString(),
                    //24 параметр: установка показа метки для точки N или нет
                    bShow_markN.ToString(),
                    //25 параметр: alpha - цвета для меток
                    clrPointMarks.A.ToString(),
                    //26 параметр: red - цвета для меток
                    clrPointMarks.R.ToString(),
                    //27 параметр: green - цвета для меток
                    clrPointMarks.G.ToString(),
                    //28 параметр: blue - цвета для меток
                    clrPointMarks.B.ToString(),
                    //29 параметр: установка показа имени для точки А или нет
                    bShow_nameA.ToString(),
                    //30 параметр: установка показа имени для точки B или нет
                    bShow_nameB.ToString(),
                    //31 параметр: установка показа имени для точки K или нет
                    bShow_nameK.ToString(),
                    //32 параметр: установка показа имени для точки M или нет
                    bShow_nameM.ToString(),
                    //33 параметр: установка показа имени для точки N или нет
                    bShow_nameN.ToString(),
                    //34 параметр: alpha - цвета для имен точек
                    clrPointNames.A.ToString(),
                    //35 параметр: red - цвета для имен точек
                    clrPointNames.R.ToString(),
                    //36 параметр: green - цвета для имен точек
                    clrPointNames.G.ToString(),
                    //37 параметр: blue - цвета для имен точек
                    clrPointNames.B.ToString(),
                    //38 параметр: установка гарнитуры шрифта, используемого для обозначения точек
                    fntPointNames.Name, 
                    //39 параметр: установка размера шрифта в ПУНКТАХ(!), используемого для обозначения точек
                    fntPointNames.SizeInPoints.ToString(),
                    //40 параметр: установка стиля (нормальный, жирный,курсив, подчеркнутый,...) шрифта, 
                    //используемого для обозначения точек
                    ((int)fntPointNames.Style).ToString(),
                    //41: параметр разрешения изменения конфигурации
                    Reconfigurable.ToString(),
                    //42: параметр разрешения поворота
                    Rotatable.ToString(),
                    //43: параметр разрешения перемещения
                    Movable.ToString(),
                    },
                    RegistryValueKind.MultiString);
                }
            catch { }
            }
        /// <summary>
        /// Создает объект из реестра Windows
        /// </summary>
        /// <param name="frm">форма для объкта</param>
        /// <param name="mvr">совокупность объектов</param>
        /// <param name="regkey">ключ, относительно которого будет сделана запись</param>
        /// <param name="strAdd">добавка к общему седержательному имени параметра</param>
        /// <returns>Созданный объект или null при неудаче</returns>
        public static Lens_DoubleConvex FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
            {
            // Any failure inside, such as a missing value, a value that is not a string array, or
            // a number or bool that does not parse, returns null instead of throwing. The caller
            // has to treat null as "nothing restored".
            try
                {
                string[] astrPar = (string[])regkey.GetValue(nameMain + strAdd);
                // Only a record of exactly 44 strings whose first entry equals 817 is read; any
                // other length or version gives null. The check uses the literal 817, not
                // m_version, so raising m_version alone makes every newly saved record unreadable.
                if (frm != null && mvr != null && astrPar != null &&
                    astrPar.Length == 44 && Convert.ToInt32(astrPar[0]) == 817)
                    {
                    // Entry 3 chooses the constructor. A symmetric lens is rebuilt from the left
                    // radius (entry 4) only, and entry 5 is ignored. This works because both radii
                    // were written from halves that share one radius.
                    bool symmetric = Convert.ToBoolean(astrPar[3]);
                    Lens_DoubleConvex lens_DC;
                    if (symmetric)
                        lens_DC = new Lens_DoubleConvex(frm, mvr,
                            Auxi_Convert.ToPointF(astrPar, 1), //PointF ptLensCenter
                            Convert.ToDouble(astrPar[4]), //double rCurve
                            Convert.ToDouble(astrPar[6]), //double diameter
                            Auxi_Convert.RadianToDegree(Convert.ToDouble(astrPar[7])),//double angleDegree_R
                            Auxi_Convert.ToColor(astrPar, 8));//Color clr
                    else
                        lens_DC = new Lens_DoubleConvex(frm, mvr,
                           Auxi_Convert.ToPointF(astrPar, 1), //PointF ptLensCenter
                           Convert.ToDouble(astrPar[4]), //double rCurve_Left
                           Convert.ToDouble(astrPar[5]), //double rCurve_Right
                           Convert.ToDouble(astrPar[6]), //double diameter
                           Auxi_Convert.RadianToDegree(Convert.ToDouble(astrPar[7])),//double angleDegree_R
                           Auxi_Convert.ToColor(astrPar, 8));//Color clr
                    // A constructor never returns null, so this block always runs once either
                    // branch has been taken.
                    if (lens_DC != null)
                        {
                        lens_DC.Show_AxisBetweenCenters = Convert.ToBoolean(astrPar[12]);
                        lens_DC.Show_AxisInside = Convert.ToBoolean(astrPar[13]);
                        lens_DC.PenAxis = Auxi_Convert.ToPen(astrPar, 14);
                        lens_DC.ShowMark_A = Convert.ToBoolean(astrPar[20]);
                        lens_DC.ShowMark_B = Convert.ToBoolean(astrPar[21]);
                        lens_DC.ShowMark_K = Convert.ToBoolean(astrPar[22]);
                        lens_DC.ShowMark_M = Convert.ToBoolean(astrPar[23]);
                        lens_DC.ShowMark_N = Convert.ToBoolean(astrPar[24]);
                        lens_DC.Color_PointMarks = Auxi_Convert.ToColor(astrPar, 25);
                        lens_DC.ShowName_A = Convert.ToBoolean(astrPar[29]);
                        lens_DC.ShowName_B = Convert.ToBoolean(astrPar[30]);
                        lens_DC.ShowName_K = Convert.ToBoolean(astrPar[31]);
                        lens_DC.ShowName_M = Convert.ToBoolean(astrPar[32]);
                        lens_DC.ShowName_N = Convert.ToBoolean(astrPar[33]);
                        lens_DC.Color_PointNames = Auxi_Convert.ToColor(astrPar, 34);
                        // The Font_PointNames setter also recomputes shiftLetters from the halves.
                        // That is why the font is restored through the property and not through
                        // the field.
                        lens_DC.Font_PointNames = Auxi_Convert.ToFont(astrPar, 38);
                        lens_DC.Reconfigurable = Convert.ToBoolean(astrPar[41]);
                        lens_DC.Rotatable = Convert.ToBoolean(astrPar[42]);
                        lens_DC.Movable = Convert.ToBoolean(astrPar[43]);
                        }
                    return lens_DC;
                    }
                return null;
                }
            catch
                {
                return null;
                }
            }
        #endregion
        }
    }

using System;
using System.Drawing;
using System.Windows.Forms;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// Plano-convex lens: the flat face A–B is centred on M, the convex face is an arc of radius R
    /// around C with its vertex D on the axis, Thickness (the sagitta MD) away from M. The lens can be
    /// moved, rotated (right button) and reconfigured: D changes the thickness, A and B the diameter.
    /// Two lenses paired face to face (Lens_DoubleConvex) share M, A, B and the axis, move and turn
    /// together, and with SymmetricWithPairedLens also share the thickness.
    /// </summary>
    public class Lens_PlanoConvex : GraphicalObject
    {
        private Form m_form;
        private Mover m_supervisor;

        public static double minDiameter = 50;
        public static double minThickness = 4;

        private PointF ptM;
        private double m_angle;
        private double m_diameter;
        private double m_thickness;
        private double m_rCurvature, m_alpha;
        private PointF ptA, ptB, ptC, ptD;

        private Lens_PlanoConvex m_paired;
        private bool bSymmetric;

        private bool bReconfigurable = true, bRotatable = true;
        private SolidBrush m_brush;
        private Pen penBorder = new Pen(Color.DarkBlue);
        private bool bShowAxis;
        private Pen m_penAxis = new Pen(Color.DarkBlue);
        // names and marks of the points A, B, C, D, M
        private bool[] bNames = new bool[5], bMarks = new bool[5];
        private Font fntPointNames;
        private Color clrPointNames = Color.DarkGray, clrPointMarks = Color.DarkBlue;
        private double shiftLetters;

        private PointF ptM_stored;
        private double angle_stored, diameter_stored, thickness_stored;
        private double compensation;

        public static int Node_Point_D = 0, Node_Point_A = 1, Node_Point_B = 2, Node_Body = 3;

        private Form_Tuning_Lens_PlanoConvex formTuning;

        /// <summary>
        /// ptM: centre of the flat face; angleDeg: direction of the axis from M to the convex side.
        /// The radius is kept between d/2 (a hemisphere) and the radius that gives minThickness.
        /// </summary>
        public Lens_PlanoConvex(Form frm, Mover mvr, PointF ptM_init, double rCurve, double diameter, double angleDeg, Color clr)
        {
            m_form = frm;
            m_supervisor = mvr;
            ptM = ptM_init;
            m_angle = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(angleDeg));
            m_diameter = Math.Max(minDiameter, diameter);
            double h = m_diameter / 2;
            double r = Math.Max(h, rCurve);
            m_thickness = Math.Max(minThickness, r - Math.Sqrt(r * r - h * h));
            CalcMainPoints();
            m_brush = new SolidBrush(clr);
            Font_PointNames = new Font("Times New Roman", 12);
        }

        /// <summary>
        /// Points of a circular arc of radius R across a chord of length d, with its vertex at
        /// ptVertex and the axis going from the centre C through the vertex at angle: C, the chord
        /// foot H, and the chord ends A (at +π/2 of the axis) and B. Shared by the convex lens and
        /// the concave mirror.
        /// </summary>
        public static void ArcPoints(PointF ptVertex, double angle, double R, double d,
                                     out PointF ptCenter, out PointF ptH, out PointF ptEndA, out PointF ptEndB)
        {
            double h = d / 2;
            double s = R - Math.Sqrt(Math.Max(0, R * R - h * h));
            ptCenter = Auxi_Geometry.PointToPoint(ptVertex, angle + Math.PI, R);
            ptH = Auxi_Geometry.PointToPoint(ptVertex, angle + Math.PI, s);
            ptEndA = Auxi_Geometry.PointToPoint(ptH, angle + Math.PI / 2, h);
            ptEndB = Auxi_Geometry.PointToPoint(ptH, angle - Math.PI / 2, h);
        }

        private void CalcMainPoints()
        {
            double h = m_diameter / 2;
            m_rCurvature = (h * h + m_thickness * m_thickness) / (2 * m_thickness);
            m_alpha = Math.Asin(Math.Min(1, h / m_rCurvature));
            ptD = Auxi_Geometry.PointToPoint(ptM, m_angle, m_thickness);
            PointF ptH;
            ArcPoints(ptD, m_angle, m_rCurvature, m_diameter, out ptC, out ptH, out ptA, out ptB);
        }

        // Sets the state shared by both halves and rebuilds this one.
        private void SetShape(PointF pt, double angle, double diameter)
        {
            ptM = pt;
            m_angle = Auxi_Common.LimitedRadian(angle);
            m_diameter = diameter;
            CalcMainPoints();
            DefineCover();
        }

        private void SetShapeOfBoth(PointF pt, double angle, double diameter)
        {
            SetShape(pt, angle, diameter);
            if (m_paired != null)
                m_paired.SetShape(pt, angle + Math.PI, diameter);
        }

        public Form ParentForm
        {
            get { return m_form; }
        }

        public Lens_PlanoConvex Lens_Paired
        {
            get { return m_paired; }
            set { m_paired = value; }
        }

        /// <summary>With a paired lens, a change of thickness goes to both.</summary>
        public bool SymmetricWithPairedLens
        {
            get { return bSymmetric; }
            set { bSymmetric = value; }
        }

        /// <summary>Centre of the flat face; setting it moves the paired lens as well.</summary>
        public PointF Location
        {
            get { return ptM; }
            set { SetShapeOfBoth(value, m_angle, m_diameter); }
        }

        public PointF Point_A { get { return ptA; } }
        public PointF Point_B { get { return ptB; } }
        public PointF Point_D { get { return ptD; } }
        public PointF Point_M { get { return ptM; } }

        /// <summary>Centre of curvature.</summary>
        public PointF Center { get { return ptC; } }

        /// <summary>Direction of the axis from M to D (radians).</summary>
        public double Angle { get { return m_angle; } }

        /// <summary>Half the angle of the arc as seen from the centre.</summary>
        public double AlphaAngle { get { return m_alpha; } }

        /// <summary>Start of the arc for drawing and ray tracing; the arc sweeps −2·AlphaAngle to B.</summary>
        public double AngleCenterToA { get { return Auxi_Geometry.Angle(ptC, ptA); } }

        public double RadiusCurvature { get { return m_rCurvature; } }

        public double Diameter { get { return m_diameter; } }

        /// <summary>Sagitta of the convex face, MD. Setting it keeps the diameter.</summary>
        public double Thickness
        {
            get { return m_thickness; }
            set
            {
                m_thickness = Math.Min(Math.Max(minThickness, value), m_diameter / 2);
                CalcMainPoints();
                DefineCover();
                if (bSymmetric && m_paired != null && m_paired.m_thickness != m_thickness)
                {
                    m_paired.m_thickness = m_thickness;
                    m_paired.CalcMainPoints();
                    m_paired.DefineCover();
                }
            }
        }

        public double MinimumDiameterForCurrentThickness
        {
            get { return Math.Max(minDiameter, 2 * m_thickness); }
        }

        /// <summary>New diameter with the thickness kept; a value below the minimum is ignored.</summary>
        public double SetDiameter_forFixedThickness
        {
            set
            {
                if (value >= MinimumDiameterForCurrentThickness)
                    SetShape(ptM, m_angle, value);
            }
        }

        /// <summary>Points of the outline: A, the arc through D, B.</summary>
        public PointF[] Outline
        {
            get
            {
                int n = 40;
                PointF[] pts = new PointF[n + 1];
                double a0 = AngleCenterToA;
                for (int i = 0; i <= n; i++)
                    pts[i] = Auxi_Geometry.PointToPoint(ptC, a0 - 2 * m_alpha * i / n, m_rCurvature);
                return pts;
            }
        }

        public RectangleF RectAround
        {
            get { return Auxi_Geometry.RectangleAroundPoints(Outline); }
        }

        public RectangleF RectAround_withPointNames()
        {
            RectangleF rc = RectAround;
            if (bShowAxis || bNames[2] || bMarks[2])
                rc = RectangleF.Union(rc, Auxi_Geometry.RectangleAroundPoints(new PointF[] { ptC, ptD }));
            if (Array.IndexOf(bNames, true) >= 0)
                rc.Inflate((float)shiftLetters + LettersSize.Width, (float)shiftLetters + LettersSize.Height);
            return rc;
        }

        public bool Contains(PointF pt)
        {
            return Auxi_Geometry.Distance(ptC, pt) <= m_rCurvature &&
                   Math.Cos(Auxi_Geometry.Angle(ptM, pt) - m_angle) >= 0;
        }

        public Color Color
        {
            get { return m_brush.Color; }
            set { m_brush.Color = value; }
        }

        public bool ShowAxis
        {
            get { return bShowAxis; }
            set { bShowAxis = value; }
        }

        public Color Color_Axis
        {
            get { return m_penAxis.Color; }
            set { m_penAxis.Color = value; }
        }

        public bool ShowName_A { get { return bNames[0]; } set { bNames[0] = value; } }
        public bool ShowName_B { get { return bNames[1]; } set { bNames[1] = value; } }
        public bool ShowName_C { get { return bNames[2]; } set { bNames[2] = value; } }
        public bool ShowName_D { get { return bNames[3]; } set { bNames[3] = value; } }
        public bool ShowName_M { get { return bNames[4]; } set { bNames[4] = value; } }
        public bool ShowMark_A { get { return bMarks[0]; } set { bMarks[0] = value; } }
        public bool ShowMark_B { get { return bMarks[1]; } set { bMarks[1] = value; } }
        public bool ShowMark_C { get { return bMarks[2]; } set { bMarks[2] = value; } }
        public bool ShowMark_D { get { return bMarks[3]; } set { bMarks[3] = value; } }
        public bool ShowMark_M { get { return bMarks[4]; } set { bMarks[4] = value; } }

        public bool ShowNames_All
        {
            get { return Array.IndexOf(bNames, false) < 0; }
            set { for (int i = 0; i < bNames.Length; i++) bNames[i] = value; }
        }

        public bool ShowMarks_All
        {
            get { return Array.IndexOf(bMarks, false) < 0; }
            set { for (int i = 0; i < bMarks.Length; i++) bMarks[i] = value; }
        }

        public Font Font_PointNames
        {
            get { return fntPointNames; }
            set
            {
                fntPointNames = value;
                SizeF sz = LettersSize;
                shiftLetters = Math.Max(sz.Height, sz.Width) * 0.7;
            }
        }

        /// <summary>Distance of a point name from its point.</summary>
        public double LettersShift { get { return shiftLetters; } }

        public SizeF LettersSize
        {
            get { return Auxi_Geometry.String_Measure(m_form, "W", fntPointNames); }
        }

        public Color Color_PointNames
        {
            get { return clrPointNames; }
            set { clrPointNames = value; }
        }

        public Color Color_PointMarks
        {
            get { return clrPointMarks; }
            set { clrPointMarks = value; }
        }

        public bool Reconfigurable
        {
            get { return bReconfigurable; }
            set
            {
                bReconfigurable = value;
                DefineCover();
            }
        }

        public bool Rotatable
        {
            get { return bRotatable; }
            set { bRotatable = value; }
        }

        /// <summary>Opens the tuning form, which sets TuningForm while it is open.</summary>
        public void Modify(EventHandler onChanged, Point ptScreen)
        {
            if (formTuning == null)
            {
                Form_Tuning_Lens_PlanoConvex frm = new Form_Tuning_Lens_PlanoConvex(ptScreen);
                frm.Owner = m_form;
                frm.InitParams(this);
                if (onChanged != null)
                    frm.Changed += onChanged;
                frm.Show();
            }
        }

        public Form_Tuning_Lens_PlanoConvex TuningForm
        {
            get { return formTuning; }
            set { formTuning = value; }
        }

        public void CloseTuningForm()
        {
            if (formTuning != null)
                formTuning.Close();
        }

        private void StoreOwn()
        {
            ptM_stored = ptM;
            angle_stored = m_angle;
            diameter_stored = m_diameter;
            thickness_stored = m_thickness;
        }

        private void RestoreOwn()
        {
            ptM = ptM_stored;
            m_angle = angle_stored;
            m_diameter = diameter_stored;
            m_thickness = thickness_stored;
            CalcMainPoints();
            DefineCover();
        }

        /// <summary>Stores the position and shape of this lens and of the paired one.</summary>
        public void StorePosition()
        {
            StoreOwn();
            if (m_paired != null)
                m_paired.StoreOwn();
        }

        public void RestorePosition()
        {
            RestoreOwn();
            if (m_paired != null)
                m_paired.RestoreOwn();
        }

        public void Draw(Graphics grfx)
        {
            PointF[] pts = Outline;
            grfx.FillPolygon(m_brush, pts);
            // the flat face is drawn only for a single lens; a pair hides it between the halves
            if (m_paired == null)
                grfx.DrawPolygon(penBorder, pts);
            else
                grfx.DrawLines(penBorder, pts);
            if (bShowAxis)
                grfx.DrawLine(m_penAxis, ptC, ptD);
            PointF[] ptsNamed = { ptA, ptB, ptC, ptD, ptM };
            string[] names = { "A", "B", "C", "D", "M" };
            double[] dirs = { m_angle + Math.PI * 3 / 4, m_angle - Math.PI * 3 / 4, m_angle + Math.PI / 2, m_angle + Math.PI / 4, m_angle + Math.PI * 3 / 4 };
            for (int i = 0; i < ptsNamed.Length; i++)
            {
                if (bMarks[i])
                    Auxi_Drawing.FillCircle(grfx, ptsNamed[i], 2, clrPointMarks);
                if (bNames[i])
                    Auxi_Drawing.Text(grfx, names[i], fntPointNames, 0, clrPointNames,
                                      Auxi_Geometry.PointToPoint(ptsNamed[i], dirs[i], shiftLetters), TextBasis.M);
            }
        }

        public void IntoMover(Mover mv, int iPos)
        {
            if (iPos < 0 || mv.Count < iPos)
                return;
            mv.Insert(iPos, this);
        }

        public override void DefineCover()
        {
            CoverNode[] nodes = new CoverNode[Node_Body + 1];
            if (bReconfigurable)
            {
                nodes[Node_Point_D] = new CoverNode(Node_Point_D, ptD, 5);
                nodes[Node_Point_A] = new CoverNode(Node_Point_A, ptA, 5);
                nodes[Node_Point_B] = new CoverNode(Node_Point_B, ptB, 5);
            }
            else
            {
                for (int i = Node_Point_D; i < Node_Body; i++)
                    nodes[i] = new CoverNode(i);
            }
            nodes[Node_Body] = new CoverNode(Node_Body, Outline);
            cover = new Cover(nodes);
            // the vertex moves along the axis, the ends across it
            Cursor cursAlong = Math.Abs(Math.Cos(m_angle)) > 0.7 ? Cursors.SizeWE : Cursors.SizeNS;
            cover.SetCursor(NodeShape.Circle, cursAlong == Cursors.SizeWE ? Cursors.SizeNS : Cursors.SizeWE);
            cover.SetNodeCursor(Node_Point_D, cursAlong);
            if (!Movable)
                cover.SetCursor(NodeShape.Polygon, Cursors.NoMove2D);
            if (TransparentForMover)
                cover.SetBehaviour(Behaviour.Transparent);
        }

        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            StorePosition();
            if (catcher == MouseButtons.Right && bRotatable)
                compensation = Auxi_Common.LimitedRadian(Auxi_Geometry.Angle(ptM, ptMouse) - m_angle);
        }

        /// <summary>Moves this lens and the paired one.</summary>
        public override void Move(int dx, int dy)
        {
            SetShapeOfBoth(new PointF(ptM.X + dx, ptM.Y + dy), m_angle, m_diameter);
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            if (catcher == MouseButtons.Left)
            {
                if (iNode == Node_Point_D)
                {
                    // the projection of the mouse on the axis gives the thickness
                    double along = Auxi_Geometry.Distance(ptM, ptMouse) * Math.Cos(Auxi_Geometry.Angle(ptM, ptMouse) - m_angle);
                    Thickness = along;
                    return true;
                }
                if (iNode == Node_Point_A || iNode == Node_Point_B)
                {
                    // the distance of the mouse from the axis gives half the diameter
                    double across = Math.Abs(Auxi_Geometry.Distance(ptM, ptMouse) * Math.Sin(Auxi_Geometry.Angle(ptM, ptMouse) - m_angle));
                    double dMin = Math.Max(MinimumDiameterForCurrentThickness,
                                           m_paired != null ? m_paired.MinimumDiameterForCurrentThickness : 0);
                    SetShapeOfBoth(ptM, m_angle, Math.Max(dMin, 2 * across));
                    return true;
                }
                if (Movable)
                {
                    Move(dx, dy);
                    return true;
                }
                return false;
            }
            if (catcher == MouseButtons.Right && bRotatable)
            {
                SetShapeOfBoth(ptM, Auxi_Geometry.Angle(ptM, ptMouse) - compensation, m_diameter);
                return true;
            }
            return false;
        }
    }
}

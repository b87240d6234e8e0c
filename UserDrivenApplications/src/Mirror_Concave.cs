/*
 * Models a concave spherical mirror as a graphical object that the user can drag, reshape and turn
 * with the mouse. Four stored values (the vertex M, the axis angle, the radius and the diameter)
 * are the whole shape; CalcMainPoints derives every named point from them, and Reshape always
 * follows it with DefineCover so the cover nodes sit on the new points. Press stores the position
 * and a rotation offset, then MoveNode acts on the node that was caught: the circles at A and B
 * change the sagitta, the strips along the end sides change the diameter, and the body moves the
 * mirror or, with the right button, turns it around M. IntoRegistry saves the settings as one
 * multi-string value of 40 strings, and FromRegistry reads them back through a constructor
 * delegate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// Concave spherical mirror. The reflective arc A–M–B has radius R around C, its vertex M on the
    /// axis which goes from C through M; H is the foot of the chord AB (sagitta s = HM), F the focal
    /// point R/2 from M. The body lies behind the arc, up to a back arc of radius R + Thickness with
    /// the ends G (behind A), E (behind B) and the vertex N. A and B move along the axis and change
    /// the sagitta, the end sides A–G and B–E move across it and change the diameter, the body moves
    /// the mirror and turns it around M (right button).
    /// </summary>
    public class Mirror_Concave : GraphicalObject
    {
        /// <summary>
        /// Prefix of the registry value name; the strAdd passed to IntoRegistry and FromRegistry is
        /// appended, so several mirrors can be saved under one key.
        /// </summary>
        private const string nameMain = "Mirror_Concave_";
        /// <summary>
        /// Saved as the first registry string; FromRegistry accepts only data whose first string is
        /// 817.
        /// </summary>
        private int m_version = 817;

        private Form m_form;
        private Mover m_supervisor;

        /// <summary>
        /// Lower limits kept by the constructor and by MoveNode; minSagitta also caps the radius,
        /// since the flattest allowed arc over a chord is the one with this sagitta.
        /// </summary>
        public static double minDiameter = 50;
        public static double minSagitta = 4;
        /// <summary>
        /// Static, so all mirrors share one body width; it is not saved to the registry.
        /// </summary>
        private static double m_thickness = 12;

        private PointF ptM;
        private double m_angle;
        private double m_rCurvature, m_diameter;
        /// <summary>
        /// Both are derived from the radius and the diameter in CalcMainPoints; nothing else
        /// assigns them.
        /// </summary>
        private double m_sagitta, m_alpha;
        /// <summary>
        /// H is the foot of chord AB, F the focal point, G, E and N the ends and vertex of the back
        /// arc; all are recalculated in CalcMainPoints.
        /// </summary>
        private PointF ptA, ptB, ptC, ptH, ptG, ptE, ptN, ptF;

        private bool bReconfigurable = true, bRotatable = true;
        private SolidBrush m_brush;
        private Pen penReflective = new Pen(Color.Blue, 2);
        private bool bShowAxis = true, bShowAuxiLines = true;
        private Pen penAxis = new Pen(Color.DarkGray);
        private Pen penAuxi = new Pen(Color.LightGray);
        // names of A, B, C, E, F, G, H, M, N; marks of A, B, C, F, H, M, N
        private bool[] bNames = { true, true, true, true, true, true, true, true, true };
        private bool[] bMarks = { true, true, true, true, true, true, true };
        private Font fntPointNames;
        private Color clrPointNames = Color.DarkBlue, clrPointMarks = Color.DarkBlue;
        private double shiftLetters;

        private PointF ptM_stored;
        private double angle_stored, radius_stored, diameter_stored;
        private double compensation;

        /// <summary>
        /// Node numbers double as indices into the array built in DefineCover, so Node_Body = 5
        /// sizes it to six nodes.
        /// </summary>
        public static int Node_Point_A = 0, Node_Point_B = 1, Node_End_AG = 2, Node_End_BE = 3;
        private static int Node_Transp = 4;
        public static int Node_Body = 5;

        private Form formTuning;

        /// <summary>
        /// ptM: vertex of the reflective arc; angleDeg: direction of the axis from C to M. The radius
        /// is kept between d/2 and the radius that gives the minimum sagitta.
        /// </summary>
        public Mirror_Concave(Form frm, Mover mvr, PointF ptM_init, double R, double diameter, double angleDeg, Color clr)
        {
            m_form = frm;
            m_supervisor = mvr;
            ptM = ptM_init;
            m_angle = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(angleDeg));
            m_diameter = Math.Max(minDiameter, diameter);
            double h = m_diameter / 2;
            // Example: diameter 100 gives h = 50 and an upper limit of (2500 + 16) / 8 = 314.5, so
            // R stays in [50, 314.5] and the sagitta between 4 and 50.
            m_rCurvature = Math.Min(Math.Max(h, R), (h * h + minSagitta * minSagitta) / (2 * minSagitta));
            CalcMainPoints();
            m_brush = new SolidBrush(clr);
            // Setting the property, not the field, also computes shiftLetters from the form's
            // font.
            Font_PointNames = frm.Font;
        }

        private void CalcMainPoints()
        {
            double h = m_diameter / 2;
            // Example: R = 100 and d = 100 give h = 50 and s = 100 − √7500 ≈ 13.4.
            m_sagitta = m_rCurvature - Math.Sqrt(m_rCurvature * m_rCurvature - h * h);
            // Min(1) keeps Asin defined when rounding pushes h/R just above 1, as with a
            // hemisphere where R equals h; for R = 100, h = 50 the half angle is 30°.
            m_alpha = Math.Asin(Math.Min(1, h / m_rCurvature));
            // With the axis pointing from C to M, ArcPoints puts C a full radius and H a sagitta
            // behind M, and A and B half a diameter to either side of H.
            Lens_PlanoConvex.ArcPoints(ptM, m_angle, m_rCurvature, m_diameter, out ptC, out ptH, out ptA, out ptB);
            // G and E lie on the radii through A and B, Back further from C, so the end sides A–G
            // and B–E point at the centre.
            ptG = Auxi_Geometry.PointToPoint(ptC, Auxi_Geometry.Angle(ptC, ptA), m_rCurvature + Back);
            ptE = Auxi_Geometry.PointToPoint(ptC, Auxi_Geometry.Angle(ptC, ptB), m_rCurvature + Back);
            // N is the back arc's vertex, Back beyond M on the axis.
            ptN = Auxi_Geometry.PointToPoint(ptM, m_angle, Back);
            // F is midway between M and C, the focal length R/2.
            ptF = Auxi_Geometry.PointToPoint(ptM, m_angle + Math.PI, m_rCurvature / 2);
        }

        private void Reshape()
        {
            // The points must come first, because DefineCover places its nodes on A, B, G, E and
            // C.
            CalcMainPoints();
            DefineCover();
        }

        /// <summary>Width of the body behind the reflective arc.</summary>
        public static double Thickness
        {
            get { return m_thickness; }
        }

        /// <summary>
        /// Signed distance of the back arc from the reflective arc: Thickness away from C here; a
        /// convex mirror has its body on the side of C.
        /// </summary>
        protected virtual double Back
        {
            get { return m_thickness; }
        }

        protected Form ParentForm { get { return m_form; } }

        public PointF Center { get { return ptC; } }
        public double RadiusReflective { get { return m_rCurvature; } }
        public double Diameter { get { return m_diameter; } }
        public double Sagitta { get { return m_sagitta; } }
        public double Focus { get { return m_rCurvature / 2; } }
        public PointF FocalPoint { get { return ptF; } }
        public double Angle { get { return m_angle; } }
        public double AlphaAngle { get { return m_alpha; } }

        /// <summary>Start of the reflective arc; it sweeps −2·AlphaAngle to B.</summary>
        public double AngleCenterToA { get { return Auxi_Geometry.Angle(ptC, ptA); } }

        public PointF Point_A { get { return ptA; } }
        public PointF Point_B { get { return ptB; } }
        public PointF Point_G { get { return ptG; } }
        public PointF Point_E { get { return ptE; } }
        public PointF Point_M { get { return ptM; } }

        /// <summary>A, B, G, E, H, N, then the axis points C, F, M.</summary>
        public PointF[] BasicPoints
        {
            get { return new PointF[] { ptA, ptB, ptG, ptE, ptH, ptN, ptC, ptF, ptM }; }
        }

        public PointF Location
        {
            get { return ptM; }
            set
            {
                // Only the vertex moves; angle, radius and diameter stay, and Reshape rebuilds
                // every derived point around the new M.
                ptM = value;
                Reshape();
            }
        }

        /// <summary>
        /// n + 1 points at the same angles for any radius, from the direction of A sweeping
        /// −2·alpha; with radius R + Back the first point is G and the last is E.
        /// </summary>
        private PointF[] ArcPoints(double radius, int n)
        {
            PointF[] pts = new PointF[n + 1];
            double a0 = AngleCenterToA;
            for (int i = 0; i <= n; i++)
                pts[i] = Auxi_Geometry.PointToPoint(ptC, a0 - 2 * m_alpha * i / n, radius);
            return pts;
        }

        /// <summary>Outline of the body: the reflective arc from A to B, then the back arc from E to G.</summary>
        public PointF[] Outline
        {
            get
            {
                // 41 points on each arc; the back arc uses the signed Back, so its side follows
                // the sign.
                PointF[] inner = ArcPoints(m_rCurvature, 40), outer = ArcPoints(m_rCurvature + Back, 40);
                // Reversed, the back arc runs E to G, so the polygon goes A…B, then E…G and closes
                // from G to A along the side A–G.
                Array.Reverse(outer);
                PointF[] pts = new PointF[inner.Length + outer.Length];
                inner.CopyTo(pts, 0);
                outer.CopyTo(pts, inner.Length);
                return pts;
            }
        }

        public RectangleF RectAround
        {
            get { return Auxi_Geometry.RectangleAroundPoints(Outline); }
        }

        public Color Color_Body
        {
            get { return m_brush.Color; }
            set { m_brush.Color = value; }
        }

        public Color Color_ReflectiveSide
        {
            get { return penReflective.Color; }
            set { penReflective.Color = value; }
        }

        public bool ShowAxis { get { return bShowAxis; } set { bShowAxis = value; } }
        public Color Color_Axis { get { return penAxis.Color; } set { penAxis.Color = value; } }
        public bool ShowAuxiLines { get { return bShowAuxiLines; } set { bShowAuxiLines = value; } }
        public Color Color_AuxiLines { get { return penAuxi.Color; } set { penAuxi.Color = value; } }

        public bool ShowName_A { get { return bNames[0]; } set { bNames[0] = value; } }
        public bool ShowName_B { get { return bNames[1]; } set { bNames[1] = value; } }
        public bool ShowName_C { get { return bNames[2]; } set { bNames[2] = value; } }
        public bool ShowName_E { get { return bNames[3]; } set { bNames[3] = value; } }
        public bool ShowName_F { get { return bNames[4]; } set { bNames[4] = value; } }
        public bool ShowName_G { get { return bNames[5]; } set { bNames[5] = value; } }
        public bool ShowName_H { get { return bNames[6]; } set { bNames[6] = value; } }
        public bool ShowName_M { get { return bNames[7]; } set { bNames[7] = value; } }
        public bool ShowName_N { get { return bNames[8]; } set { bNames[8] = value; } }
        public bool ShowMark_A { get { return bMarks[0]; } set { bMarks[0] = value; } }
        public bool ShowMark_B { get { return bMarks[1]; } set { bMarks[1] = value; } }
        public bool ShowMark_C { get { return bMarks[2]; } set { bMarks[2] = value; } }
        public bool ShowMark_F { get { return bMarks[3]; } set { bMarks[3] = value; } }
        public bool ShowMark_H { get { return bMarks[4]; } set { bMarks[4] = value; } }
        public bool ShowMark_M { get { return bMarks[5]; } set { bMarks[5] = value; } }
        public bool ShowMark_N { get { return bMarks[6]; } set { bMarks[6] = value; } }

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
                // Labels stand 0.7 of the larger side of a "W" away from their points.
                SizeF sz = Auxi_Geometry.String_Measure(m_form, "W", fntPointNames);
                shiftLetters = Math.Max(sz.Height, sz.Width) * 0.7;
            }
        }

        public Color Color_PointNames { get { return clrPointNames; } set { clrPointNames = value; } }
        public Color Color_PointMarks { get { return clrPointMarks; } set { clrPointMarks = value; } }

        public bool Reconfigurable
        {
            get { return bReconfigurable; }
            set
            {
                bReconfigurable = value;
                // The cover is rebuilt because this flag decides whether A, B and the end sides
                // get active nodes.
                DefineCover();
            }
        }

        public bool Rotatable { get { return bRotatable; } set { bRotatable = value; } }

        public void StorePosition()
        {
            // The radius is stored, not the sagitta; RestorePosition derives the sagitta again
            // through Reshape.
            ptM_stored = ptM;
            angle_stored = m_angle;
            radius_stored = m_rCurvature;
            diameter_stored = m_diameter;
        }

        public void RestorePosition()
        {
            ptM = ptM_stored;
            m_angle = angle_stored;
            m_rCurvature = radius_stored;
            m_diameter = diameter_stored;
            Reshape();
        }

        /// <summary>Opens the tuning form, which sets TuningForm while it is open.</summary>
        public virtual void Modify(EventHandler onChanged, Point ptScreen)
        {
            if (formTuning == null)
            {
                Form_Tuning_Mirror_Concave frm = new Form_Tuning_Mirror_Concave(ptScreen);
                frm.Owner = m_form;
                frm.InitParams(this);
                if (onChanged != null)
                    frm.Changed += onChanged;
                frm.Show();
            }
        }

        public Form TuningForm
        {
            get { return formTuning; }
            set { formTuning = value; }
        }

        public void CloseTuningForm()
        {
            if (formTuning != null)
                formTuning.Close();
        }

        public void Draw(Graphics grfx)
        {
            // Fill first, so the reflective arc is drawn over the edge of the body.
            grfx.FillPolygon(m_brush, Outline);
            grfx.DrawLines(penReflective, ArcPoints(m_rCurvature, 40));
            if (bShowAxis)
                grfx.DrawLine(penAxis, ptC, ptN);
            if (bShowAuxiLines)
            {
                grfx.DrawLine(penAuxi, ptC, ptA);
                grfx.DrawLine(penAuxi, ptC, ptB);
                // The chord AB, whose foot H is marked on the axis.
                grfx.DrawLine(penAuxi, ptA, ptB);
            }
            // Order must match bMarks: A, B, C, F, H, M, N.
            PointF[] ptsMarked = { ptA, ptB, ptC, ptF, ptH, ptM, ptN };
            for (int i = 0; i < ptsMarked.Length; i++)
                if (bMarks[i])
                    Auxi_Drawing.FillCircle(grfx, ptsMarked[i], 3, clrPointMarks);
            PointF[] ptsNamed = { ptA, ptB, ptC, ptE, ptF, ptG, ptH, ptM, ptN };
            string[] names = { "A", "B", "C", "E", "F", "G", "H", "M", "N" };
            // Directions are relative to the axis and added to m_angle, so each label keeps its
            // side of its point as the mirror turns.
            double[] dirs = { Math.PI * 3 / 4, -Math.PI * 3 / 4, Math.PI / 2, -Math.PI / 4, Math.PI / 2, Math.PI / 4, Math.PI * 3 / 4, Math.PI * 3 / 4, Math.PI / 4 };
            for (int i = 0; i < ptsNamed.Length; i++)
                if (bNames[i])
                    Auxi_Drawing.Text(grfx, names[i], fntPointNames, 0, clrPointNames,
                                      Auxi_Geometry.PointToPoint(ptsNamed[i], m_angle + dirs[i], shiftLetters), TextBasis.M);
        }

        public void IntoMover(Mover mv, int iPos)
        {
            // Inserts only at a position from 0 to Count; any other position leaves the mover
            // unchanged.
            if (iPos < 0 || mv.Count < iPos)
                return;
            mv.Insert(iPos, this);
        }

        public override void DefineCover()
        {
            CoverNode[] nodes = new CoverNode[Node_Body + 1];
            if (bReconfigurable)
            {
                nodes[Node_Point_A] = new CoverNode(Node_Point_A, ptA, 5);
                nodes[Node_Point_B] = new CoverNode(Node_Point_B, ptB, 5);
                nodes[Node_End_AG] = new CoverNode(Node_End_AG, ptA, ptG);
                nodes[Node_End_BE] = new CoverNode(Node_End_BE, ptB, ptE);
            }
            else
            {
                // Nodes carrying only their number fill slots 0–3, so the transparent and body
                // nodes keep numbers 4 and 5.
                for (int i = Node_Point_A; i <= Node_End_BE; i++)
                    nodes[i] = new CoverNode(i);
            }
            // the hollow inside the body lets presses through to the objects below
            nodes[Node_Transp] = new CoverNode(Node_Transp, ptC, Math.Min(m_rCurvature, m_rCurvature + Back), Behaviour.Transparent);
            // The outer arc is the back arc for positive Back and the reflective arc for negative
            // Back; 13 points are enough for the cover.
            PointF[] outer = ArcPoints(Math.Max(m_rCurvature, m_rCurvature + Back), 12);
            PointF[] body = new PointF[outer.Length + 2];
            outer.CopyTo(body, 0);
            // The body polygon closes along the inner arc's ends: back arc G…E then B, A; or
            // reflective arc A…B then E, G.
            body[outer.Length] = (Back > 0) ? ptB : ptE;
            body[outer.Length + 1] = (Back > 0) ? ptA : ptG;
            nodes[Node_Body] = new CoverNode(Node_Body, body);
            cover = new Cover(nodes);
            // |cos| > 0.7 means the axis is within about 45° of horizontal.
            bool bAxisHor = Math.Abs(Math.Cos(m_angle)) > 0.7;
            // Circles at A and B move along the axis and strips A–G and B–E across it, hence the
            // crossed cursors.
            cover.SetCursor(NodeShape.Circle, bAxisHor ? Cursors.SizeWE : Cursors.SizeNS);
            cover.SetCursor(NodeShape.Strip, bAxisHor ? Cursors.SizeNS : Cursors.SizeWE);
            if (!Movable)
                cover.SetCursor(NodeShape.Polygon, Cursors.NoMove2D);
            if (TransparentForMover)
                cover.SetBehaviour(Behaviour.Transparent);
        }

        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            // Kept so RestorePosition can undo the change that follows.
            StorePosition();
            // The offset between the pressed point's direction from M and the axis; MoveNode
            // subtracts it so the axis turns with the mouse without first jumping to it.
            if (catcher == MouseButtons.Right && bRotatable)
                compensation = Auxi_Common.LimitedRadian(Auxi_Geometry.Angle(ptM, ptMouse) - m_angle);
        }

        public override void Move(int dx, int dy)
        {
            ptM = new PointF(ptM.X + dx, ptM.Y + dy);
            Reshape();
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            // Polar position of the mouse around M, with ang measured from the axis direction.
            double dist = Auxi_Geometry.Distance(ptM, ptMouse), ang = Auxi_Geometry.Angle(ptM, ptMouse) - m_angle;
            if (catcher == MouseButtons.Left)
            {
                double h = m_diameter / 2;
                if (iNode == Node_Point_A || iNode == Node_Point_B)
                {
                    // the distance of the mouse behind M along the axis is the new sagitta; the
                    // diameter stays, so the radius follows
                    double s = Math.Min(Math.Max(minSagitta, -dist * Math.Cos(ang)), h);
                    m_rCurvature = (h * h + s * s) / (2 * s);
                    Reshape();
                    return true;
                }
                if (iNode == Node_End_AG || iNode == Node_End_BE)
                {
                    // the distance of the mouse from the axis is the new half-diameter; the sagitta stays
                    double hNew = Math.Max(Math.Max(minDiameter / 2, m_sagitta), Math.Abs(dist * Math.Sin(ang)));
                    m_diameter = 2 * hNew;
                    // Example: sagitta 10, mouse 80 from the axis gives diameter 160 and R = (6400
                    // + 100) / 20 = 325.
                    m_rCurvature = (hNew * hNew + m_sagitta * m_sagitta) / (2 * m_sagitta);
                    Reshape();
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
                // ang + m_angle is the mouse's absolute direction; example: pressed at 90° with
                // the axis at 0° gives compensation 90°, and moving the mouse to 120° turns the
                // axis to 30°.
                m_angle = Auxi_Common.LimitedRadian(ang + m_angle - compensation);
                Reshape();
                return true;
            }
            return false;
        }

        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                string names = "", marks = "";
                // Each flag is one character, "1" or "0", in the order of its array.
                foreach (bool b in bNames) names += b ? "1" : "0";
                foreach (bool b in bMarks) marks += b ? "1" : "0";
                // Layout: 0 version, 1–2 M, 3 radius, 4 diameter, 5 angle in degrees, 6–29 six
                // colours as A, R, G, B, 30–32 font, 33–34 axis and lines flags, 35–36 name and
                // mark strings, 37–39 reconfigurable, rotatable, movable.
                regkey.SetValue(nameMain + strAdd, new string[] {
                    m_version.ToString(), ptM.X.ToString(), ptM.Y.ToString(),
                    m_rCurvature.ToString(), m_diameter.ToString(), Auxi_Convert.RadianToDegree(m_angle).ToString(),
                    Color_Body.A.ToString(), Color_Body.R.ToString(), Color_Body.G.ToString(), Color_Body.B.ToString(),
                    Color_ReflectiveSide.A.ToString(), Color_ReflectiveSide.R.ToString(), Color_ReflectiveSide.G.ToString(), Color_ReflectiveSide.B.ToString(),
                    Color_Axis.A.ToString(), Color_Axis.R.ToString(), Color_Axis.G.ToString(), Color_Axis.B.ToString(),
                    Color_AuxiLines.A.ToString(), Color_AuxiLines.R.ToString(), Color_AuxiLines.G.ToString(), Color_AuxiLines.B.ToString(),
                    clrPointNames.A.ToString(), clrPointNames.R.ToString(), clrPointNames.G.ToString(), clrPointNames.B.ToString(),
                    clrPointMarks.A.ToString(), clrPointMarks.R.ToString(), clrPointMarks.G.ToString(), clrPointMarks.B.ToString(),
                    fntPointNames.Name, fntPointNames.SizeInPoints.ToString(), ((int)fntPointNames.Style).ToString(),
                    bShowAxis.ToString(), bShowAuxiLines.ToString(), names, marks,
                    bReconfigurable.ToString(), bRotatable.ToString(), Movable.ToString() }, RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static Mirror_Concave FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            // The delegate makes a plain Mirror_Concave; the generic method below does the
            // reading.
            return FromRegistry(frm, mvr, regkey, strAdd,
                                (pt, R, diameter, angleDeg, clr) => new Mirror_Concave(frm, mvr, pt, R, diameter, angleDeg, clr));
        }

        /// <summary>Restores a mirror of this or a derived type, which the given constructor makes.</summary>
        protected static T FromRegistry<T>(Form frm, Mover mvr, RegistryKey regkey, string strAdd,
                                           Func<PointF, double, double, double, Color, T> create) where T : Mirror_Concave
        {
            try
            {
                string[] vals = (string[])regkey.GetValue(nameMain + strAdd);
                // Missing form or mover, no saved value, a count other than 40 or another version
                // all give null.
                if (frm == null || mvr == null || vals == null || vals.Length != 40 || Convert.ToInt32(vals[0]) != 817)
                    return null;
                // The delegate gets M, radius, diameter, angle in degrees and the body colour from
                // strings 6–9; the constructor clamps radius and diameter again.
                T mirror = create(Auxi_Convert.ToPointF(vals, 1), Convert.ToDouble(vals[3]),
                                  Convert.ToDouble(vals[4]), Convert.ToDouble(vals[5]), Auxi_Convert.ToColor(vals, 6));
                mirror.Color_ReflectiveSide = Auxi_Convert.ToColor(vals, 10);
                mirror.Color_Axis = Auxi_Convert.ToColor(vals, 14);
                mirror.Color_AuxiLines = Auxi_Convert.ToColor(vals, 18);
                mirror.Color_PointNames = Auxi_Convert.ToColor(vals, 22);
                mirror.Color_PointMarks = Auxi_Convert.ToColor(vals, 26);
                mirror.Font_PointNames = Auxi_Convert.ToFont(vals, 30);
                mirror.ShowAxis = Convert.ToBoolean(vals[33]);
                mirror.ShowAuxiLines = Convert.ToBoolean(vals[34]);
                // A flag string shorter than its array throws, and the catch below then returns
                // null.
                for (int i = 0; i < mirror.bNames.Length; i++) mirror.bNames[i] = vals[35][i] == '1';
                for (int i = 0; i < mirror.bMarks.Length; i++) mirror.bMarks[i] = vals[36][i] == '1';
                // Setting the property rather than the field rebuilds the cover for the restored
                // flag.
                mirror.Reconfigurable = Convert.ToBoolean(vals[37]);
                mirror.Rotatable = Convert.ToBoolean(vals[38]);
                mirror.Movable = Convert.ToBoolean(vals[39]);
                return mirror;
            }
            catch
            {
                // Any exception while reading gives null instead of a partly restored mirror.
                return null;
            }
        }
    }
}

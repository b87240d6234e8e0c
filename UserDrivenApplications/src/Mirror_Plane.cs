/*
 * Models a mirror as a rectangle of four corners. Corners 0 and 1 bound the reflective edge, and
 * corners 2 and 3 sit one thickness away, perpendicular to that edge. With the left button the
 * user drags the end points or the short sides to resize, or drags the body to move it; with the
 * right button the user rotates it around the centre of the reflective edge. Press must run before
 * the MoveNode calls of each drag, because it stores the position, pivot, opposite corner and
 * length track that MoveNode reads. The state is saved as 28 registry strings or as a binary
 * record, each starting with version 811, and is read back in the same order.
 */
using System;

using System.IO;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;


namespace UserDrivenApplications
{
    public class Mirror_Plane : GraphicalObject
    {
        /// <summary>
        /// Prefix of the registry value name; strAdd is appended so that several mirrors can share
        /// one key.
        /// </summary>
        private const string nameMain = "Mirror_Plane_";	

        private Form m_form;
        /// <summary>
        /// Used only by AdjustCursorPosition, which switches its MouseTraced flag off while the
        /// cursor is repositioned.
        /// </summary>
        private Mover m_supervisor;

        /// <summary>
        /// Lower bound for the reflector length, used by both constructors, the Length setter, the
        /// corner drag and the side-drag track. It is static, so changing it affects every
        /// instance.
        /// </summary>
        public static double minLength = 20.0F;
        public static int ReflectiveSide = 0;
        /// <summary>
        /// Written first by both IntoRegistry and IntoFile; FromRegistry and FromFile accept only
        /// 811.
        /// </summary>
        private int m_version = 811;

        /// <summary>
        /// Node numbers double as indexes into the cover array built by DefineCover. Press relies
        /// on the corners being 0 and 1, since it takes the opposite corner as 1 - iNode and treats
        /// iNode &lt; Node_Side_A as a corner. Node_Body must stay last, because the array size is
        /// Node_Body + 1.
        /// </summary>
        public static int Node_Corner_A = 0;
        public static int Node_Corner_B = 1;
        public static int Node_Side_A = 2;
        public static int Node_Side_B = 3;
        public static int Node_Body = 4;

        /// <summary>
        /// Direction in radians from corner 0 to corner 1; corners 2 and 3 are offset along m_angle
        /// + PI/2.
        /// </summary>
        private double m_angle;
        /// <summary>
        /// Order 0-1-2-3 runs around the rectangle (2 lies off corner 1, 3 lies off corner 0), so
        /// the array can be filled as a polygon and used as a cover polygon directly.
        /// </summary>
        private PointF[] ptsCorner = new PointF[4];
        /// <summary>
        /// Fixed at 10; nothing in this class changes it, and Thickness has only a getter.
        /// </summary>
        private float m_thickness = 10;
        string m_name;

        private SolidBrush m_brush;
        /// <summary>
        /// Draws the reflective edge from corner 0 to corner 1 on top of the filled body.
        /// </summary>
        private Pen penReflector = new Pen(Color.White, 2);

        //***** Параметры визульных эффектов: *****
        private bool bResizable;
        private bool bRotatable;
        private bool bShowName;
        private Font fntName;
        private Color clrName;
        //******************************************

        //***** Переменные участвующие в интерактиве: *****
        private PointF ptC_stored;
        private double length_stored;
        private double angle_stored;
        //*************************************************

        private double shiftName;
        /// <summary>
        /// Offset between the mouse direction from the pivot and m_angle at the moment of the
        /// press, so rotation starts without a jump. Example: m_angle 0, mouse at 0.5 rad from the
        /// pivot gives 0.5; when the mouse later reaches 0.8 rad, m_angle becomes 0.3.
        /// </summary>
        private double compensation;
        /// <summary>
        /// Rotation pivot, taken as the reflector centre in Press.
        /// </summary>
        private PointF ptC;

        /// <summary>
        /// Ends of the track a side drag is projected onto. The track runs from the point on the
        /// opposite side, along the reflector line, between minLength and maxLength away, so this
        /// projection keeps the length within those bounds.
        /// </summary>
        private PointF ptEndIn;
        private PointF ptEndOut;
        /// <summary>
        /// Corner that stays fixed while the other end point is dragged.
        /// </summary>
        private PointF ptBase;
        private PointF ptOnOppositeSide;
        /// <summary>
        /// Press point to which the cursor is returned when the object may not move or rotate.
        /// </summary>
        private PointF ptPressed;
        private float maxLength = 4000;

        /// <summary>
        /// Read through TuningForm; Modify opens a new tuning form only while it is null.
        /// </summary>
        private Form_Tuning_Mirror_Plane formTuning;


        /// <summary>
        /// Builds the mirror from two end points: the angle runs from A to B, the length is at
        /// least minLength, and the centre lies len/2 from A. Example: A (0,0) and B (10,0) give
        /// length 20 and centre (10,0), so corner 0 is (0,0) and corner 1 is (20,0); B itself is
        /// not kept.
        /// </summary>
        public Mirror_Plane(Form frm, Mover mvr, PointF ptA, PointF ptB, 
                            string name, Color clr)
            : base()
        {
            m_form = frm;
            m_supervisor = mvr;

            m_angle = Auxi_Geometry.Angle(ptA, ptB);
            double len = Math.Max(Mirror_Plane.minLength,
                                  Auxi_Geometry.Distance(ptA, ptB));
            // This local ptC is separate from the field ptC used as the rotation pivot.
            PointF ptC = Auxi_Geometry.PointToPoint(ptA, m_angle, len / 2);

            CalcCorners(ptC, len);

            m_name = CheckedName(name);
            m_brush = new SolidBrush(clr);

            // Must follow the creation of m_brush, because the name colour is copied from the body
            // colour.
            StandardSetOfParams();
        }

        public Mirror_Plane(Form frm, Mover mvr, PointF ptA, PointF ptB,
                            string name)
            : this(frm, mvr, ptA, ptB, name, Color.CornflowerBlue)
        {
        }

        /// <summary>
        /// Builds the mirror from its reflector centre, length and angle in degrees. The degree
        /// value is limited before conversion, and the length is raised to minLength if it is
        /// shorter.
        /// </summary>
        public Mirror_Plane(Form frm, Mover mvr, PointF center_reflector,
                            double len, double angleDegree, 
                            string name, Color clr)
            : base()
        {
            m_form = frm;
            m_supervisor = mvr;

            m_angle = Auxi_Convert.DegreeToRadian(
                          Auxi_Common.LimitedDegree(angleDegree));            

            len = Math.Max(Mirror_Plane.minLength, len);
            CalcCorners(center_reflector, len);

            m_name = CheckedName(name);
            m_brush = new SolidBrush(clr);

            StandardSetOfParams();
        }

        public Mirror_Plane(Form frm, Mover mvr, PointF center_reflector,
                                     double len, double angleDegree, string name)
            : this(frm, mvr, center_reflector, len, angleDegree, name, Color.CornflowerBlue)
        {
        }

        /// <summary>
        /// Reads m_angle, so callers set the angle first. Corner 0 goes half a length back from the
        /// centre and corner 1 a full length forward from corner 0; then both are offset by the
        /// thickness. The cover is not rebuilt here; callers that need it call DefineCover next.
        /// </summary>
        private void CalcCorners(PointF center_reflector, double len)
        {
            ptsCorner[0] = Auxi_Geometry.PointToPoint(
                               center_reflector, m_angle + Math.PI, len / 2);
            ptsCorner[1] = Auxi_Geometry.PointToPoint(
                               ptsCorner[0], m_angle, len);
            ptsCorner[2] = Auxi_Geometry.PointToPoint(
                               ptsCorner[1], m_angle + Math.PI / 2, m_thickness);
            ptsCorner[3] = Auxi_Geometry.PointToPoint(
                               ptsCorner[0], m_angle + Math.PI / 2, m_thickness);
        }

        /// <summary>
        /// Null or empty names become "U", so m_name is never empty.
        /// </summary>
        private string CheckedName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "U";
            }
            return name;
        }

        private void StandardSetOfParams()
        {
            bResizable = true;
            bRotatable = true;
            bShowName = true;
            // Bold version of the form's font at the same point size.
            fntName = new Font(m_form.Font.FontFamily, 
                               m_form.Font.SizeInPoints,
                               FontStyle.Bold);
            clrName = m_brush.Color;
            // Recomputed in the Font_Name setter whenever the font changes.
            shiftName = Auxi_Geometry.String_Measure(m_form, "W", fntName).Height * 0.6;
        }

        public Form ParentForm
        {
            get { return m_form; }
        }

        /// <summary>
        /// Copies only appearance, not geometry or the Resizable, Rotatable and Movable flags. The
        /// font is cloned, so the two mirrors do not share one Font object.
        /// </summary>
        public void CopyVisualParams(Mirror_Plane src)
        {	
            Color_Body = src.Color_Body;
            ShowName = src.ShowName;
            Color_Reflector = src.Color_Reflector;
            Font_Name = (Font)(src.Font_Name.Clone());
            Color_Name = src.Color_Name;
        }

        public void CopyView(Mirror_Plane src)
        {
            CopyVisualParams(src);
            // Keeps this mirror's own centre and angle and takes only the length of src.
            CalcCorners(this.ReflectorCenter, src.Length);
            DefineCover();
        }

        //*********************************************
        //    Наружные методы для установочных данных 
        //*********************************************
        public PointF[] Corners
        {
            // Returns the internal array itself, so changing its elements changes this mirror's
            // corners without rebuilding the cover.
            get
            {
                return ptsCorner;
            }
        }

        /// <summary>
        /// New five-point array with corner 0 repeated at the end, which closes the outline.
        /// </summary>
        public PointF[] BorderLoop
        {
            get
            {
                PointF[] pts = new PointF[5];
                pts[0] = ptsCorner[0];
                pts[1] = ptsCorner[1];
                pts[2] = ptsCorner[2];
                pts[3] = ptsCorner[3];
                pts[4] = ptsCorner[0];
                return pts;
            }
        }

        /// <summary>
        /// Length is measured along the reflective edge only, from corner 0 to corner 1.
        /// </summary>
        public double Length
        {
            get
            {
                return Auxi_Geometry.Distance(ptsCorner[0], ptsCorner[1]);
            }
            set
            {
                // Values below minLength are ignored silently. A valid value rebuilds the corners
                // around the current centre and angle.
                if (value >= Mirror_Plane.minLength)
                {
                    CalcCorners(this.ReflectorCenter, value);
                    DefineCover();
                }
            }
        }

        public double Thickness
        {
            get
            {
                return m_thickness;
            }
        }

        /// <summary>
        /// Midpoint of the reflective edge, not of the whole rectangle.
        /// </summary>
        public PointF ReflectorCenter
        {
            get
            {
                return Auxi_Geometry.Middle(ptsCorner[0], ptsCorner[1]);
            }
            set
            {
                // Moves by whole-pixel deltas from Convert.ToInt32, so the new centre can differ
                // from value by up to half a pixel on each axis.
                PointF ptOld = ReflectorCenter;
                Move(Convert.ToInt32(value.X - ptOld.X), Convert.ToInt32(value.Y - ptOld.Y));
            }
        }

        /// <summary>
        /// Lies on the body side of the reflector, perpendicular to it, at thickness + shiftName
        /// from the reflector centre.
        /// </summary>
        private PointF NameCenter
        {
            get
            {
                return Auxi_Geometry.PointToPoint(
                           this.ReflectorCenter,
                           m_angle + Math.PI / 2,
                           m_thickness + shiftName);
            }
        }

        public static double MinimumLength
        {
            get
            {
                return Mirror_Plane.minLength;
            }
        }

        /// <summary>
        /// Axis-aligned bounds of the four corners; the name is not included.
        /// </summary>
        public RectangleF RectAround
        {
            get
            {
                return Auxi_Geometry.RectangleAroundPoints(ptsCorner);
            }
        }

        /// <summary>
        /// Adds the name rectangle only while the name is shown.
        /// </summary>
        public RectangleF RectAround_withName()
        {
            RectangleF rectAreaOtherwise = this.RectAround;
            if (this.bShowName)
            {
                rectAreaOtherwise = RectangleF.Union(
                                        rectAreaOtherwise, this.NameArea);
            }
            return rectAreaOtherwise;
        }

        /// <summary>
        /// Measures the name at angle 0 around NameCenter with TextBasis.M, the same placement Draw
        /// uses, so the area matches the drawn text.
        /// </summary>
        public RectangleF NameArea
        {
            get
            {
                SizeF size = Auxi_Geometry.String_Measure(m_form, this.Name, fntName);
                return Auxi_Geometry.RectangleAroundPoints(
                                         Auxi_Geometry.StringsRectangle_SpecialPoints(
                                              size,
                                              0,
                                              this.NameCenter,
                                              TextBasis.M));
            }
        }

        /// <summary>
        /// The location is corner 0, one end of the reflector.
        /// </summary>
        public PointF Location
        {
            get
            {
                return ptsCorner[0];
            }
            set
            {
                // Uses the same integer rounding as the ReflectorCenter setter.
                Move(Convert.ToInt32(value.X - ptsCorner[0].X), Convert.ToInt32(value.Y - ptsCorner[0].Y));
            }
        }

        public double Angle
        {
            get
            {
                // The getter recomputes m_angle from the corners and stores it, which brings the
                // field back in line after direct corner edits.
                m_angle = Auxi_Geometry.Angle(ptsCorner[0], ptsCorner[1]);
                return m_angle;
            }
            set
            {
                // Rotates around the current reflector centre and keeps the current length.
                m_angle = Auxi_Common.LimitedRadian(value);
                CalcCorners(this.ReflectorCenter, this.Length);
                DefineCover();
            }
        }

        /// <summary>
        /// Converts in both directions and limits degree values before they reach Angle.
        /// </summary>
        public double Angle_Degree
        {
            get { return Auxi_Convert.RadianToDegree(this.Angle); }
            set { this.Angle = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(value)); }
        }

        /// <summary>
        /// Exact float comparison of the two end points' Y. Setting true snaps to 0 or PI,
        /// whichever keeps the edge direction nearer (for example, 2.0 rad snaps to PI). Setting
        /// false does nothing.
        /// </summary>
        public bool Horizontal
        {
            get { return ptsCorner[0].Y == ptsCorner[1].Y; }
            set
            {
                if (value)
                {
                    if (-Math.PI / 2 <= this.m_angle && this.m_angle <= Math.PI / 2)
                    {
                        this.Angle = 0;
                    }
                    else
                    {
                        this.Angle = Math.PI;
                    }
                }
            }
        }

        /// <summary>
        /// Setting true snaps to PI/2 when m_angle is at least 0, otherwise to -PI/2; setting false
        /// does nothing. It reads the field, not the Angle getter.
        /// </summary>
        public bool Vertical
        {
            get { return ptsCorner[0].X == ptsCorner[1].X; }
            set
            {
                if (value)
                {
                    if (this.m_angle >= 0)
                    {
                        this.Angle = Math.PI / 2;
                    }
                    else
                    {
                        this.Angle = -Math.PI / 2;
                    }
                }
            }
        }

        /// <summary>
        /// Reflects a direction about the mirror line as 2 * m_angle - angleRay, then limits it.
        /// Example: mirror at 0.5 rad and ray at 0.2 rad give 0.8 rad.
        /// </summary>
        public double Angle_Reflection(double angleRay)
        {
            return Auxi_Common.LimitedRadian(2 * m_angle - angleRay);
        }

        /// <summary>
        /// Changes the colour of the existing brush in place.
        /// </summary>
        public Color Color_Body
        {
            get { return m_brush.Color; }
            set { m_brush.Color = value; }
        }

        public Color Color_Reflector
        {
            get { return penReflector.Color; }
            set { penReflector.Color = value; }
        }

        /// <summary>
        /// Null or empty values are ignored, so the previous name stays.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    m_name = value;
                }
            }
        }

        public bool ShowName
        {
            get { return bShowName; }
            set { bShowName = value; }
        }

        public Font Font_Name
        {
            get { return fntName; }
            set
            {
                this.fntName = value;
                // Keeps the name gap proportional to the new font's height.
                this.shiftName = Auxi_Geometry.String_Measure(m_form, "W", fntName).Height * 0.6;
            }
        }

        public Color Color_Name
        {
            get { return clrName; }
            set { clrName = value; }
        }

        /// <summary>
        /// The node set in DefineCover depends on this flag, so the cover is rebuilt; Rotatable
        /// needs no rebuild, because Press and MoveNode check it directly.
        /// </summary>
        public bool Resizable
        {
            get { return bResizable; }
            set
            {
                bResizable = value;
                DefineCover();
            }
        }

        public bool Rotatable
        {
            get { return bRotatable; }
            set { bRotatable = value; }
        }

        //*********************************************
        //    Наружные методы Мультиинтерактива 
        //*********************************************
        public void StorePosition()
        {
            // The snapshot is taken on every Press, not only for rotation.
            ptC_stored = ReflectorCenter;
            length_stored = Length;
            angle_stored = Angle;
        }

        /// <summary>
        /// The order matters: the centre moves first, then Length rebuilds around it, then Angle
        /// rotates around that centre with the restored length.
        /// </summary>
        public void RestorePosition()
        {
            ReflectorCenter = ptC_stored;
            Length = length_stored;
            Angle = angle_stored;
        }

        public void Modify(EventHandler onChanged, Point ptScreen)
        {
            // Only one tuning form is opened at a time, judged by TuningForm.
            if (TuningForm == null)
            {
                Form_Tuning_Mirror_Plane frm = new Form_Tuning_Mirror_Plane(ptScreen);
                frm.Owner = m_form;
                frm.InitParams(this);
                if (onChanged != null)
                {
                    // The caller's handler is wrapped so that it fires on the tuning form's
                    // Changed event.
                    frm.Changed += new EventHandler(onChanged.Invoke);
                }
                frm.Show();
            }
        }

        public Form_Tuning_Mirror_Plane TuningForm
        {
            get
            {
                return formTuning;
            }
            set
            {
                formTuning = value;
            }
        }

        /// <summary>
        /// Closes the form but leaves formTuning set here.
        /// </summary>
        public void CloseTuningForm()
        {
            if (formTuning != null)
            {
                this.formTuning.Close();
            }
        }

        /// <summary>
        /// Inserts this mirror into the mover at index iPos.
        /// </summary>
        public void IntoMover(Mover mv, int iPos)
        {
            mv.Insert(iPos, this);
        }

        public void Draw(Graphics grfx)
        {
            grfx.FillPolygon(m_brush, this.Corners);
            // The reflector line is drawn after the fill so the body does not cover it; the name
            // is drawn last, unrotated.
            grfx.DrawLine(penReflector, ptsCorner[0], ptsCorner[1]);
            if (bShowName)
            {
                Auxi_Drawing.Text(grfx,
                                  this.Name,
                                  this.fntName,
                                  0,
                                  this.clrName,
                                  this.NameCenter,
                                  TextBasis.M);
            }
        }

        /// <summary>
        /// The point is in form coordinates; it is rounded to a pixel and converted to screen
        /// coordinates. The supervisor's MouseTraced flag is off only while the cursor is moved.
        /// </summary>
        private void AdjustCursorPosition(PointF pt)
        {
            m_supervisor.MouseTraced = false;
            Cursor.Position = m_form.PointToScreen(Point.Round(pt));
            m_supervisor.MouseTraced = true;
        }

        //*********************************************
        //    Переопределение базовых виртуальных методов
        //*********************************************
        public override void DefineCover()
        {
            // Always builds five nodes. When resizable, the nodes are the two reflector ends and
            // the two short sides, which are strips between corner pairs; otherwise they are
            // number-only nodes, so the node numbers used by Press and MoveNode keep their
            // meaning. The body polygon is always last.
            CoverNode[] nodes = new CoverNode[Mirror_Plane.Node_Body + 1];
            if (this.Resizable)
            {
                nodes[Mirror_Plane.Node_Corner_A]
                                 = new CoverNode(Mirror_Plane.Node_Corner_A, ptsCorner[0]);
                nodes[Mirror_Plane.Node_Corner_B]
                                 = new CoverNode(Mirror_Plane.Node_Corner_B, ptsCorner[1]);
                nodes[Mirror_Plane.Node_Side_A]
                                 = new CoverNode(Mirror_Plane.Node_Side_A,
                                                 ptsCorner[0],
                                                 ptsCorner[3]);
                nodes[Mirror_Plane.Node_Side_B]
                                 = new CoverNode(Mirror_Plane.Node_Side_B,
                                                 ptsCorner[1],
                                                 ptsCorner[2]);
            }
            else
            {
                for (int i = Mirror_Plane.Node_Corner_A; i <= Mirror_Plane.Node_Side_B; i++)
                {
                    nodes[i] = new CoverNode(i);
                }
            }
            nodes[Mirror_Plane.Node_Body]
                             = new CoverNode(Mirror_Plane.Node_Body, ptsCorner);
            cover = new Cover(nodes);

            // For a horizontal reflector the side strips get a left-right cursor, and for a
            // vertical one an up-down cursor; otherwise the defaults remain.
            if (Horizontal)
            {
                cover.SetCursor(NodeShape.Strip, Cursors.SizeWE);
            }
            else if (Vertical)
            {
                cover.SetCursor(NodeShape.Strip, Cursors.SizeNS);
            }
            // Marks the body as not movable with the NoMove2D cursor.
            if (!Movable)
            {
                cover.SetCursor(NodeShape.Polygon, Cursors.NoMove2D);
            }
            if (TransparentForMover)
            {
                cover.SetBehaviour(Behaviour.Transparent);
            }
        }

        /// <summary>
        /// Prepares one drag for MoveNode. For each case it sets the reference points that MoveNode
        /// will read, and it always calls StorePosition first.
        /// </summary>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            PointF pt;
            this.StorePosition();

            if (catcher.Equals(MouseButtons.Left))
            {
                if (iNode == Node_Body)
                {
                    this.ptPressed = ptMouse;
                    return;
                }
                else if (iNode < Node_Side_A)
                {
                    // 1 - iNode picks the other end: node 0 uses corner 1 as the base, and node 1
                    // uses corner 0.
                    this.ptBase = ptsCorner[1 - iNode];
                    pt = ptsCorner[iNode];
                }
                else if (iNode == Node_Side_A)
                {
                    // Side A is the short side 0-3; the grip point is taken on it, and its
                    // counterpart on side 1-2 anchors the length track.
                    pt = Auxi_Geometry.Segment_NearestPoint(ptMouse,
                                                            ptsCorner[0],
                                                            ptsCorner[3]);
                    ptOnOppositeSide = Auxi_Geometry.Segment_NearestPoint(ptMouse,
                                                                          ptsCorner[1],
                                                                          ptsCorner[2]);
                    // The track runs back along m_angle + PI from the opposite side. Example: with
                    // m_angle 0 and the opposite side at x = 100, it spans x = 80 to x = -3900.
                    ptEndIn = Auxi_Geometry.PointToPoint(ptOnOppositeSide,
                                                         m_angle + Math.PI,
                                                         Mirror_Plane.minLength);
                    ptEndOut = Auxi_Geometry.PointToPoint(ptOnOppositeSide,
                                                         m_angle + Math.PI,
                                                         maxLength);
                }
                else
                {
                    pt = Auxi_Geometry.Segment_NearestPoint(ptMouse,
                                                            ptsCorner[1],
                                                            ptsCorner[2]);
                    ptOnOppositeSide = Auxi_Geometry.Segment_NearestPoint(ptMouse,
                                                                          ptsCorner[0],
                                                                          ptsCorner[3]);
                    ptEndIn = Auxi_Geometry.PointToPoint(ptOnOppositeSide,
                                                         m_angle,
                                                         Mirror_Plane.minLength);
                    ptEndOut = Auxi_Geometry.PointToPoint(ptOnOppositeSide,
                                                         m_angle,
                                                         maxLength);
                }
                // Snaps the cursor onto the grip point, so the first MoveNode starts exactly there
                // and there is no jump.
                AdjustCursorPosition(pt);
            }
            else if (catcher.Equals(MouseButtons.Right))
            {
                if (Rotatable)
                {
                    ptC = ReflectorCenter;
                    double angle = Auxi_Geometry.Angle(ptC, ptMouse);
                    // Compensation is stored relative to the pivot ptC, which MoveNode reuses.
                    compensation = Auxi_Common.LimitedRadian(angle - m_angle);
                }
                else
                {
                    // The non-rotatable case only remembers where to return the cursor.
                    ptPressed = ptMouse;
                }
            }
        }

        /// <summary>
        /// A pure translation of all four corners; the angle and length stay unchanged.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            SizeF dPos = new SizeF((float)dx, (float)dy);
            for (int i = 0; i < 4; i++)
            {
                this.ptsCorner[i] += dPos;
            }
        }

        public override bool MoveNode(int iNode,
                                      int dx, int dy,
                                      Point ptMouse,
                                      MouseButtons catcher)
        {
            // The return value tells the caller whether the mirror changed and needs redrawing.
            bool bRedraw = false;

            if (catcher.Equals(MouseButtons.Left))
            {
                // An end-point drag both resizes and rotates, because the angle is recomputed from
                // the new corners.
                if (iNode < Node_Side_A)
                {
                    // Shorter than minLength from the fixed corner is clamped. Example: base
                    // (0,0), mouse (12,0) and minLength 20 place the corner at (20,0) and move the
                    // cursor there.
                    if (Auxi_Geometry.Distance(ptBase, ptMouse) >= Mirror_Plane.minLength)
                    {
                        ptsCorner[iNode] = ptMouse;
                    }
                    else
                    {
                        ptsCorner[iNode] = Auxi_Geometry.PointToPoint(ptBase,
                                                                      Auxi_Geometry.Angle(
                                                                          ptBase, ptMouse),
                                                                      Mirror_Plane.minLength);
                        AdjustCursorPosition(ptsCorner[iNode]);
                    }
                    // Recomputes the angle, then rebuilds only the two thickness corners from the
                    // new reflector ends.
                    this.m_angle = Auxi_Geometry.Angle(ptsCorner[0],
                                                       ptsCorner[1]);
                    ptsCorner[2] = Auxi_Geometry.PointToPoint(
                                       ptsCorner[1], m_angle + Math.PI / 2, m_thickness);
                    ptsCorner[3] = Auxi_Geometry.PointToPoint(
                                       ptsCorner[0], m_angle + Math.PI / 2, m_thickness);
                    this.DefineCover();
                    bRedraw = true;
                }
                else if (iNode < Node_Body)
                {
                    // Projecting onto the track keeps the grip on the reflector line and within
                    // minLength to maxLength.
                    PointF pt = Auxi_Geometry.Segment_NearestPoint(ptMouse,
                                                                   ptEndIn,
                                                                   ptEndOut);
                    // The opposite side is perpendicular to the reflector, so the distance from
                    // its point equals the new length along the edge.
                    double hL = Auxi_Geometry.Distance(pt, ptOnOppositeSide);
                    // A side drag keeps the angle and the opposite end fixed and rebuilds only the
                    // moved end and its thickness corner.
                    if (iNode == Node_Side_A)
                    {
                        ptsCorner[0] = Auxi_Geometry.PointToPoint(
                                           ptsCorner[1], m_angle + Math.PI, hL);
                        ptsCorner[3] = Auxi_Geometry.PointToPoint(
                                           ptsCorner[0], m_angle + Math.PI / 2, m_thickness);
                    }
                    else
                    {
                        ptsCorner[1] = Auxi_Geometry.PointToPoint(
                                           ptsCorner[0], m_angle, hL);
                        ptsCorner[2] = Auxi_Geometry.PointToPoint(
                                           ptsCorner[1], m_angle + Math.PI / 2, m_thickness);
                    }
                    // Pulls the cursor back onto the track so that it stays on the side being
                    // dragged.
                    AdjustCursorPosition(pt);
                    this.DefineCover();
                    bRedraw = true;
                }
                else if (this.Movable)
                {
                    // Body drag with the left button; when the mirror is not movable, the cursor
                    // is held at the press point instead.
                    Move(dx, dy);
                    bRedraw = true;
                }
                else
                {
                    AdjustCursorPosition(ptPressed);
                }
            }
            else if (catcher.Equals(MouseButtons.Right))
            {
                if (Rotatable)
                {
                    double angle = Auxi_Geometry.Angle(ptC, ptMouse);
                    // The result is not limited to a range here; the Angle getter later recomputes
                    // it from the corners.
                    this.m_angle = angle - compensation;
                    // The corners are rebuilt from the snapshot, so rotation is around the centre
                    // and length at press time.
                    this.CalcCorners(this.ptC_stored, this.length_stored);
                    this.DefineCover();
                    bRedraw = true;
                }
                else
                {
                    // Returns the cursor to the press point, so a non-rotatable mirror ignores
                    // right-button drags.
                    AdjustCursorPosition(ptPressed);
                    bRedraw = false;
                }
            }
            return bRedraw;
        }

        //*********************************************
        //    Сохранение атрибутов элемента:
        //*********************************************
        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            // Any exception is swallowed, so a failed save reports nothing.
            try
            {
                RegistryKey localMachine = regkey;
                string name = nameMain + strAdd;
                // The index order must match FromRegistry: 0 version, 1-2 centre, 3 length, 4
                // angle in degrees, 5 name, 6-9 body ARGB, 10 show name, 11-14 name ARGB, 15-17
                // font name, size and style, 18-21 reflector ARGB, and 22-27 the six flags.
                string[] valList = new string[] {
                       m_version.ToString(),
                       ReflectorCenter.X.ToString(),
                       ReflectorCenter.Y.ToString(),
                       Length.ToString(),
                       Angle_Degree.ToString(),
                       m_name,
                       Color_Body.A.ToString(),
                       Color_Body.R.ToString(),
                       Color_Body.G.ToString(),
                       Color_Body.B.ToString(),
                       bShowName.ToString(),
                       clrName.A.ToString(),
                       clrName.R.ToString(),
                       clrName.G.ToString(),
                       clrName.B.ToString(),
                       fntName.Name,
                       fntName.SizeInPoints.ToString(),
                       ((int)fntName.Style).ToString(),
                       Color_Reflector.A.ToString(),
                       Color_Reflector.R.ToString(),
                       Color_Reflector.G.ToString(),
                       Color_Reflector.B.ToString(),
                       Resizable.ToString(),
                       Rotatable.ToString(),
                       Movable.ToString(),
                       Visible.ToString(),
                       VisibleAsMember.ToString(),
                       TransparentForMover.ToString()
                             };
                // Stored as a single multi-string value under nameMain + strAdd.
                localMachine.SetValue(name, valList, RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static Mirror_Plane FromRegistry(Form frm, Mover mvr,
                                                RegistryKey regkey, string strAdd)
        {
            try
            {
                // The cast throws if the value is not a string array; the catch below then returns
                // null.
                string[] valList = (string[])regkey.GetValue(nameMain + strAdd);
                // Exactly 28 entries are required, the count IntoRegistry writes.
                if (frm == null || mvr == null || valList == null || valList.Length != 28)
                {
                    return null;
                }
                int version = Convert.ToInt32(valList[0]);
                if (version != 811)
                {
                    return null;
                }
                // The degree-based centre constructor matches how the centre, length and angle
                // were saved.
                Mirror_Plane mo = new Mirror_Plane(frm,
                                                   mvr,
                                                   Auxi_Convert.ToPointF(valList, 1),
                                                   Convert.ToDouble(valList[3]),
                                                   Convert.ToDouble(valList[4]),
                                                   valList[5],
                                                   Auxi_Convert.ToColor(valList, 6));
                if (mo != null)
                {
                    // The appearance is applied after construction. Setting Font_Name also
                    // recomputes the name gap, and setting Resizable rebuilds the cover.
                    mo.ShowName = Convert.ToBoolean(valList[10]);
                    mo.Color_Name = Auxi_Convert.ToColor(valList, 11);
                    mo.Font_Name = Auxi_Convert.ToFont(valList, 15);
                    mo.Color_Reflector = Auxi_Convert.ToColor(valList, 18);

                    mo.Resizable = Convert.ToBoolean(valList[22]);
                    mo.Rotatable = Convert.ToBoolean(valList[23]);
                    mo.Movable = Convert.ToBoolean(valList[24]);
                    mo.Visible = Convert.ToBoolean(valList[25]);
                    mo.VisibleAsMember = Convert.ToBoolean(valList[26]);
                    mo.TransparentForMover = Convert.ToBoolean(valList[27]);
                }
                return mo;
            }
            catch
            {
                return null;
            }
        }

        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                // The write order must match FromFile exactly, starting with the version. Errors
                // are swallowed.
                bw.Write(m_version);

                // The centre is written as floats, while the length and angle are written as
                // doubles.
                bw.Write(ReflectorCenter.X);
                bw.Write(ReflectorCenter.Y);
                bw.Write(Length);
                bw.Write(Angle_Degree);
                bw.Write(m_name);
                Auxi_IO.Write_Color(bw, Color_Body);
                bw.Write(bShowName);
                Auxi_IO.Write_Color(bw, Color_Name);
                Auxi_IO.Write_Font(bw, fntName);
                Auxi_IO.Write_Color(bw, Color_Reflector);

                bw.Write(Resizable);
                bw.Write(Rotatable);
                bw.Write(Movable);
                bw.Write(Visible);
                bw.Write(VisibleAsMember);
                bw.Write(TransparentForMover);
            }
            catch { }
        }

        public static Mirror_Plane FromFile(Form frm, Mover mvr, BinaryReader br)
        {
            try
            {
                // A version mismatch returns null after reading only the version.
                int version = br.ReadInt32();
                if (version != 811)
                {
                    return null;
                }
                // C# evaluates arguments left to right, so the stream is read in the same order
                // IntoFile wrote it.
                Mirror_Plane mo = new Mirror_Plane(frm,
                                                   mvr,
                                                   Auxi_IO.Read_PointF(br),
                                                   br.ReadDouble(),
                                                   br.ReadDouble(),
                                                   br.ReadString(),
                                                   Auxi_IO.Read_Color(br));
                if (mo != null)
                {
                    // The remaining fields are read in write order; any read failure returns null.
                    mo.ShowName = br.ReadBoolean();
                    mo.Color_Name = Auxi_IO.Read_Color(br);
                    mo.Font_Name = Auxi_IO.Read_Font(br);
                    mo.Color_Reflector = Auxi_IO.Read_Color(br);

                    mo.Resizable = br.ReadBoolean();
                    mo.Rotatable = br.ReadBoolean();
                    mo.Movable = br.ReadBoolean();
                    mo.Visible = br.ReadBoolean();
                    mo.VisibleAsMember = br.ReadBoolean();
                    mo.TransparentForMover = br.ReadBoolean();
                }
                return mo;
            }
            catch
            {
                return null;
            }
        }
    }
}

/*
 * Keeps a broken line as a list of points and lets a Mover drag it. DefineCover rebuilds the node
 * list from the points and pen width after every change. MoveNode then uses the node index to move
 * one point or the whole line. A right press with a RotationCenter just set saves each point's
 * angle and radius around that centre. Each later right move places every point from those saved
 * values plus the mouse's turn since the press. IntoRegistry writes the pen, marks, flags and
 * points as one multi-string value, and FromRegistry reads it back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// A broken line. Cover: nodes 0..N-1 are circles on the points, nodes N..2N-2 are strips on the
    /// segments (segment i runs from point i to point i + 1). A point is moved by its circle; the whole
    /// line is moved by a segment when Movable, and turned by a right drag when a RotationCenter was
    /// set just before the press.
    /// </summary>
    public class Polyline : GraphicalObject
    {
        protected Form m_form;
        protected Mover m_supervisor;
        /// <summary>
        /// Points hands out this list itself. Move, MoveNode and the rotation rewrite its entries
        /// in place and then rebuild the cover.
        /// </summary>
        protected List<PointF> m_points;
        private Pen m_pen;
        /// <summary>
        /// Ends are the first and last points and joints are the rest; Draw uses these colours only
        /// while the matching mark flag is set.
        /// </summary>
        private Color clrEnds = Color.Black;
        private Color clrJoints = Color.DarkGray;
        private bool bMarkEnds = true;
        private bool bMarkJoints = true;

        /// <summary>
        /// A one-shot centre: the next Press reads it and clears it, whether or not a rotation
        /// starts.
        /// </summary>
        private PointF? ptRotCenter = null;
        private bool bRotation = false;
        /// <summary>
        /// A snapshot taken at a right press. anglesPoints[i] and radiiPoints[i] hold point i's
        /// polar position around ptCenter_Rotation, so the rotation must not add or remove points.
        /// </summary>
        private PointF ptCenter_Rotation;
        private double angleMouse_Press;
        private double[] anglesPoints, radiiPoints;

        /// <summary>
        /// Written as the first string of the saved value; FromRegistry accepts only the value 801.
        /// </summary>
        private int m_version = 801;

        public Polyline(Form frm, Mover mvr, List<PointF> points, Pen pen)
        {
            m_form = frm;
            m_supervisor = mvr;
            m_points = new List<PointF>(points);     // the caller's list stays its own
            // The clone lets the Color, DashStyle and Width setters change this line's pen without
            // touching the pen the caller passed.
            m_pen = (Pen)pen.Clone();
        }

        public static int MaximumWidth
        {
            // The Width setter clamps to this upper limit.
            get { return 10; }
        }

        public List<PointF> Points
        {
            get { return m_points; }
        }

        public int PointsNumber
        {
            get { return m_points.Count; }
        }

        public PointF Head
        {
            // With no points, the list indexer throws here and in Tail.
            get { return m_points[0]; }
        }

        public PointF Tail
        {
            get { return m_points[m_points.Count - 1]; }
        }

        public RectangleF RectAround
        {
            get { return Auxi_Geometry.RectangleAroundPoints(m_points.ToArray()); }
        }

        /// <summary>Radius of the circle nodes on the points.</summary>
        public float NodeRadius
        {
            // For example, width 2 gives 2 / 2 + 3 = 4, raised to 5; width 10 gives 8.
            get { return Math.Max(5, m_pen.Width / 2 + 3); }
        }

        /// <summary>Centre for the turn started by the next right press.</summary>
        public PointF RotationCenter
        {
            set { ptRotCenter = value; }
        }

        public Color Color
        {
            get { return m_pen.Color; }
            // Colour and dash do not change the cover, which depends only on points and width, so
            // these setters do not rebuild it.
            set { m_pen.Color = value; }
        }

        public DashStyle DashStyle
        {
            get { return m_pen.DashStyle; }
            set { m_pen.DashStyle = value; }
        }

        public float Width
        {
            get { return m_pen.Width; }
            set
            {
                // Clamped to 1..MaximumWidth, so 0.5 becomes 1 and 15 becomes 10. The cover is
                // rebuilt because node radius and strip width follow the pen width.
                m_pen.Width = Math.Min(Math.Max(1, value), MaximumWidth);
                DefineCover();
            }
        }

        public Color Color_Ends
        {
            get { return clrEnds; }
            set { clrEnds = value; }
        }

        public Color Color_Joints
        {
            get { return clrJoints; }
            set { clrJoints = value; }
        }

        public bool MarkEnds
        {
            get { return bMarkEnds; }
            set { bMarkEnds = value; }
        }

        public bool MarkJoints
        {
            get { return bMarkJoints; }
            set { bMarkJoints = value; }
        }

        /// <summary>Takes the look of src (pen and marks); the points stay.</summary>
        public void CopyView(Polyline src)
        {
            m_pen = (Pen)src.m_pen.Clone();
            clrEnds = src.Color_Ends;
            clrJoints = src.Color_Joints;
            bMarkEnds = src.MarkEnds;
            bMarkJoints = src.MarkJoints;
            // The copied pen may have another width, so the cover is rebuilt.
            DefineCover();
        }

        public virtual void Draw(Graphics grfx)
        {
            // DrawLines is given only two or more points; a single point shows only its mark.
            if (m_points.Count > 1)
            {
                grfx.DrawLines(m_pen, m_points.ToArray());
            }
            // Marks are at least 3 pixels in radius and grow with the pen. They are drawn after
            // the lines, so they sit on top.
            float r = Math.Max(3, m_pen.Width);
            for (int i = 0; i < m_points.Count; i++)
            {
                // A line of one point treats it as an end, so the ends' colour and flag apply.
                bool bEnd = i == 0 || i == m_points.Count - 1;
                if (bEnd ? bMarkEnds : bMarkJoints)
                {
                    Auxi_Drawing.FillCircle(grfx, m_points[i], r, bEnd ? clrEnds : clrJoints);
                }
            }
        }

        public void IntoMover(Mover mv, int iPos)
        {
            mv.Insert(iPos, this);
        }

        public override void DefineCover()
        {
            int nPts = m_points.Count;
            // Half the strip's thickness: width 1 gives 1.5, raised to 3; width 8 gives 5.
            float halfStrip = Math.Max(3, m_pen.Width / 2 + 1);
            // For N points there are N circles and N - 1 strips; with 4 points, nodes 0..3 are
            // circles and 4..6 are strips.
            CoverNode[] nodes = new CoverNode[2 * nPts - 1];
            for (int i = 0; i < nPts; i++)
            {
                nodes[i] = new CoverNode(i, m_points[i], NodeRadius, Cursors.Hand);
            }
            for (int i = 0; i < nPts - 1; i++)
            {
                nodes[nPts + i] = new CoverNode(nPts + i, m_points[i], m_points[i + 1], halfStrip, Cursors.SizeAll);
                // A frozen strip cannot drag the line, but its Hand cursor still shows there.
                if (!Movable)
                {
                    nodes[nPts + i].SetBehaviourCursor(Behaviour.Frozen, Cursors.Hand);
                }
            }
            cover = new Cover(nodes);
            // Set after the nodes are built, so the whole cover takes the transparent behaviour at
            // once.
            if (TransparentForMover)
            {
                cover.SetBehaviour(Behaviour.Transparent);
            }
        }

        public override void Move(int dx, int dy)
        {
            for (int i = 0; i < m_points.Count; i++)
            {
                m_points[i] = new PointF(m_points[i].X + dx, m_points[i].Y + dy);
            }
            DefineCover();
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            // A right drag only turns the line. If Press did not start a rotation, it reports no
            // move.
            if (catcher == MouseButtons.Right)
            {
                if (!bRotation)
                {
                    return false;
                }
                // The turn is measured from the mouse angle at the press and applied to the saved
                // angles, so each move recomputes from the snapshot rather than adding up steps.
                // For example, a mouse at 30° at the press and at 50° now turns every point 20°
                // from where it was at the press.
                double dAngle = Auxi_Geometry.Angle(ptCenter_Rotation, ptMouse) - angleMouse_Press;
                for (int i = 0; i < m_points.Count; i++)
                {
                    m_points[i] = Auxi_Geometry.PointToPoint(ptCenter_Rotation, anglesPoints[i] + dAngle, radiiPoints[i]);
                }
                DefineCover();
                return true;
            }
            // Circle nodes carry the point's own index, so the node number picks the point.
            if (iNode < m_points.Count)
            {
                m_points[iNode] = new PointF(m_points[iNode].X + dx, m_points[iNode].Y + dy);
                DefineCover();
                return true;
            }
            // Any other node is a strip, which drags the whole line only when Movable.
            if (Movable)
            {
                Move(dx, dy);
                return true;
            }
            return false;
        }

        /// <summary>A right press starts a turn around the RotationCenter set just before it.</summary>
        public virtual void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            // A rotation needs the right button, a Movable line and a centre set since the last
            // Press.
            bRotation = catcher == MouseButtons.Right && Movable && ptRotCenter.HasValue;
            if (bRotation)
            {
                ptCenter_Rotation = ptRotCenter.Value;
                angleMouse_Press = Auxi_Geometry.Angle(ptCenter_Rotation, ptMouse);
                anglesPoints = new double[m_points.Count];
                radiiPoints = new double[m_points.Count];
                for (int i = 0; i < m_points.Count; i++)
                {
                    anglesPoints[i] = Auxi_Geometry.Angle(ptCenter_Rotation, m_points[i]);
                    radiiPoints[i] = Auxi_Geometry.Distance(ptCenter_Rotation, m_points[i]);
                }
            }
            // Cleared on every press, so the next right press needs RotationCenter set again.
            ptRotCenter = null;
        }

        /// <summary>
        /// 20 strings and two per point: version, ID, pen (A, R, G, B, width, dash), colours of ends and
        /// joints, both marks, Movable, number of points, the points.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                // Twenty fixed strings; point i then takes positions 20 + 2i and 21 + 2i, so 3
                // points give 26 strings. Any exception while writing is swallowed.
                List<string> strs = new List<string> { m_version.ToString(), ID.ToString(),
                    m_pen.Color.A.ToString(), m_pen.Color.R.ToString(), m_pen.Color.G.ToString(), m_pen.Color.B.ToString(),
                    m_pen.Width.ToString(), ((int)m_pen.DashStyle).ToString(),
                    clrEnds.A.ToString(), clrEnds.R.ToString(), clrEnds.G.ToString(), clrEnds.B.ToString(),
                    clrJoints.A.ToString(), clrJoints.R.ToString(), clrJoints.G.ToString(), clrJoints.B.ToString(),
                    bMarkEnds.ToString(), bMarkJoints.ToString(), Movable.ToString(), m_points.Count.ToString() };
                foreach (PointF pt in m_points)
                {
                    strs.Add(pt.X.ToString());
                    strs.Add(pt.Y.ToString());
                }
                regkey.SetValue(name, strs.ToArray(), RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static Polyline FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name)
        {
            // Derived classes call the generic FromRegistry with their own constructor; this
            // overload builds a plain Polyline.
            return FromRegistry(regkey, name, (pts, pen) => new Polyline(frm, mvr, pts, pen));
        }

        /// <summary>Reads what IntoRegistry wrote; create makes the object of the wanted class.</summary>
        protected static T FromRegistry<T>(RegistryKey regkey, string name, Func<List<PointF>, Pen, T> create) where T : Polyline
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                // 24 strings is the header plus two points, so a saved line with fewer points is
                // rejected, as is any other version number.
                if (strs == null || strs.Length < 24 || Convert.ToInt32(strs[0]) != 801)
                {
                    return null;
                }
                int nPts = Convert.ToInt32(strs[19]);
                // The count must match exactly; extra or missing coordinates return null.
                if (strs.Length != 20 + 2 * nPts)
                {
                    return null;
                }
                List<PointF> pts = new List<PointF>();
                for (int i = 0; i < nPts; i++)
                {
                    pts.Add(Auxi_Convert.ToPointF(strs, 20 + 2 * i));
                }
                // The pen is read from the six strings 2..7: A, R, G, B, width and dash style.
                T line = create(pts, Auxi_Convert.ToPen(strs, 2));
                line.ID = Convert.ToInt64(strs[1]);     // connections find their buses by ID
                // Ends use strings 8..11 and joints 12..15, each as A, R, G, B.
                line.clrEnds = Auxi_Convert.ToColor(strs, 8);
                line.clrJoints = Auxi_Convert.ToColor(strs, 12);
                line.bMarkEnds = Convert.ToBoolean(strs[16]);
                line.bMarkJoints = Convert.ToBoolean(strs[17]);
                line.Movable = Convert.ToBoolean(strs[18]);
                return line;
            }
            catch
            {
                // Any string that fails to parse also returns null.
                return null;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>End of a bus: Head is point 0, Tail the last point.</summary>
    public enum EndType { Head, Tail }

    /// <summary>
    /// How a connection follows a change of its host bus: Soft keeps its place on its segment (same
    /// segment, same share of its length); Hard puts it on the host point nearest to where it is,
    /// for changes that renumber the segments.
    /// </summary>
    public enum PositionUpdate { Soft, Hard }

    /// <summary>
    /// A polyline that carries connections. Other buses' ends may lie on it (hosted connections, which
    /// follow every change of this bus), and its own ends may lie on other buses (then the end only
    /// slides along its host and the bus cannot be movable as a whole). A bus is created not movable:
    /// then a segment is not dragged and the form adds a joint on it instead.
    /// </summary>
    public class Bus : Polyline
    {
        private List<BusConnection> connsHosted = new List<BusConnection>();
        private BusConnection[] connsEnds = new BusConnection[2];   // by EndType
        private bool bInforming = false;

        public Bus(Form frm, Mover mvr, List<PointF> points, Pen pen)
            : base(frm, mvr, points, pen)
        {
            Movable = false;
        }

        public new static Bus FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name)
        {
            return FromRegistry(regkey, name, (pts, pen) => new Bus(frm, mvr, pts, pen));
        }

        /// <summary>False while an end of this bus is attached to another bus.</summary>
        public bool CanBeMovable
        {
            get { return connsEnds[0] == null && connsEnds[1] == null; }
        }

        public PointF NearestPointOnSegment(PointF pt, int iSegment)
        {
            return Auxi_Geometry.Segment_NearestPoint(pt, m_points[iSegment], m_points[iSegment + 1]);
        }

        /// <summary>Registers a connection that lies on this bus.</summary>
        public void AddConnection(BusConnection con)
        {
            if (!connsHosted.Contains(con))
            {
                connsHosted.Add(con);
            }
        }

        internal void AttachEnd(EndType end, BusConnection con)
        {
            connsEnds[(int)end] = con;
            Movable = false;
        }

        internal int EndIndex(EndType end)
        {
            return end == EndType.Head ? 0 : m_points.Count - 1;
        }

        /// <summary>
        /// Tells the hosted connections that points iFrom..iTo changed; with Hard all of them are put
        /// again on the nearest point of the bus.
        /// </summary>
        public void InformConnections(PositionUpdate update, int iFrom, int iTo)
        {
            if (bInforming)     // buses attached to each other in a loop
            {
                return;
            }
            bInforming = true;
            foreach (BusConnection con in connsHosted)
            {
                if (update == PositionUpdate.Hard || (con.Segment <= iTo && con.Segment + 1 >= iFrom))
                {
                    con.Update(update);
                }
            }
            bInforming = false;
        }

        public void InsertPoint(int iPos, PointF pt)
        {
            m_points.Insert(iPos, pt);
            DefineCover();
            InformConnections(PositionUpdate.Hard, 0, m_points.Count - 1);
        }

        /// <summary>Removes an inner joint; the ends stay.</summary>
        public void RemovePoint(int iPoint)
        {
            if (0 < iPoint && iPoint < m_points.Count - 1)
            {
                m_points.RemoveAt(iPoint);
                DefineCover();
                InformConnections(PositionUpdate.Hard, 0, m_points.Count - 1);
            }
        }

        public void RemoveAllJoints()
        {
            if (m_points.Count > 2)
            {
                m_points.RemoveRange(1, m_points.Count - 2);
                DefineCover();
                InformConnections(PositionUpdate.Hard, 0, 1);
            }
        }

        public void ChangePoint(int iPoint, PointF pt)
        {
            m_points[iPoint] = pt;
            DefineCover();
            InformConnections(PositionUpdate.Soft, iPoint, iPoint);
        }

        /// <summary>The line, then a dot in the colour of the attached bus on each hosted connection.</summary>
        public override void Draw(Graphics grfx)
        {
            base.Draw(grfx);
            foreach (BusConnection con in connsHosted)
            {
                Auxi_Drawing.FillCircle(grfx, con.Location, Math.Max(4, Width + 1), con.BusWithEnd.Color);
            }
        }

        public override void Move(int dx, int dy)
        {
            base.Move(dx, dy);
            InformConnections(PositionUpdate.Soft, 0, m_points.Count - 1);
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            BusConnection conEnd = ConnectionOnEnd(iNode);
            if (conEnd != null)
            {
                return conEnd.MoveNode(0, dx, dy, ptMouse, catcher);
            }
            if (!base.MoveNode(iNode, dx, dy, ptMouse, catcher))
            {
                return false;
            }
            if (iNode < m_points.Count)
            {
                InformConnections(PositionUpdate.Soft, iNode, iNode);
            }
            else
            {
                InformConnections(PositionUpdate.Soft, 0, m_points.Count - 1);
            }
            return true;
        }

        public override void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            BusConnection conEnd = ConnectionOnEnd(iNode);
            if (conEnd != null)
            {
                conEnd.Press(ptMouse, catcher, 0);
            }
            base.Press(ptMouse, catcher, iNode);
        }

        // The connection that holds the end caught as iNode, or null.
        private BusConnection ConnectionOnEnd(int iNode)
        {
            if (iNode == 0)
            {
                return connsEnds[(int)EndType.Head];
            }
            return iNode == m_points.Count - 1 ? connsEnds[(int)EndType.Tail] : null;
        }
    }
}

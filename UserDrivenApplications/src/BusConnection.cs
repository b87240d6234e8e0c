using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// An end of one bus placed on another bus (the host). The connection is a single circle node; it
    /// slides only along the host and carries the end with it, and it follows the host when the host
    /// changes (Bus.InformConnections). The host draws it.
    /// </summary>
    public class BusConnection : GraphicalObject
    {
        private Form m_form;
        private Mover m_supervisor;
        private Bus busWithEnd;
        private EndType m_end;
        private Bus busHost;
        private PointF m_pt;
        private float m_radius;
        private int iSegment;
        private double m_coef;      // share of the segment from its first point
        private SizeF offsetMouse;

        private int m_version = 801;

        public BusConnection(Form frm, Mover mvr, PointF pt, float radius, Bus bus_withEnd, EndType end, Bus bus_host)
        {
            m_form = frm;
            m_supervisor = mvr;
            m_radius = radius;
            busWithEnd = bus_withEnd;
            m_end = end;
            busHost = bus_host;
            busWithEnd.AttachEnd(end, this);
            SlideTo(pt);
        }

        public BusConnection(Form frm, Mover mvr, PointF pt, Bus bus_withEnd, EndType end, Bus bus_host)
            : this(frm, mvr, pt, Math.Max(bus_withEnd.NodeRadius, bus_host.NodeRadius), bus_withEnd, end, bus_host)
        {
        }

        internal PointF Location
        {
            get { return m_pt; }
        }

        internal Bus BusWithEnd
        {
            get { return busWithEnd; }
        }

        internal int Segment
        {
            get { return iSegment; }
        }

        // Puts the connection on the host point nearest to pt and the end of the bus on it.
        private void SlideTo(PointF pt)
        {
            double dist;
            m_pt = Auxi_Geometry.Polyline_NearestPoint(pt, busHost.Points, out dist, out iSegment, out m_coef);
            PlaceEnd();
        }

        private void PlaceEnd()
        {
            busWithEnd.ChangePoint(busWithEnd.EndIndex(m_end), m_pt);
            DefineCover();
        }

        /// <summary>Follows a change of the host.</summary>
        internal void Update(PositionUpdate update)
        {
            List<PointF> pts = busHost.Points;
            if (update == PositionUpdate.Hard || iSegment >= pts.Count - 1)
            {
                SlideTo(m_pt);
                return;
            }
            PointF pt0 = pts[iSegment];
            PointF pt1 = pts[iSegment + 1];
            m_pt = new PointF((float)(pt0.X + m_coef * (pt1.X - pt0.X)), (float)(pt0.Y + m_coef * (pt1.Y - pt0.Y)));
            PlaceEnd();
        }

        public void IntoMover(Mover mv, int iPos)
        {
            mv.Insert(iPos, this);
        }

        public override void DefineCover()
        {
            cover = new Cover(new CoverNode(0, m_pt, m_radius, Cursors.Hand));
        }

        public override void Move(int dx, int dy)
        {
            SlideTo(new PointF(m_pt.X + dx, m_pt.Y + dy));
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
            {
                return false;
            }
            SlideTo(PointF.Add(ptMouse, offsetMouse));
            return true;
        }

        /// <summary>Keeps the offset from the mouse, so the connection does not jump under it.</summary>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            offsetMouse = new SizeF(m_pt.X - ptMouse.X, m_pt.Y - ptMouse.Y);
        }

        /// <summary>Version, ID of the bus with the end, the end, ID of the host, point, radius.</summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                regkey.SetValue(name, new string[] { m_version.ToString(), busWithEnd.ID.ToString(), ((int)m_end).ToString(),
                    busHost.ID.ToString(), m_pt.X.ToString(), m_pt.Y.ToString(), m_radius.ToString() },
                    RegistryValueKind.MultiString);
            }
            catch { }
        }

        /// <summary>Finds both buses in the list by their IDs and registers the connection with its host.</summary>
        public static BusConnection FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name, List<Bus> buses)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                if (strs == null || strs.Length != 7 || Convert.ToInt32(strs[0]) != 801)
                {
                    return null;
                }
                long idEnd = Convert.ToInt64(strs[1]);
                long idHost = Convert.ToInt64(strs[3]);
                Bus busEnd = buses.Find(bus => bus.ID == idEnd);
                Bus busHost = buses.Find(bus => bus.ID == idHost);
                if (busEnd == null || busHost == null)
                {
                    return null;
                }
                BusConnection con = new BusConnection(frm, mvr, Auxi_Convert.ToPointF(strs, 4), Convert.ToSingle(strs[6]),
                                                      busEnd, (EndType)Convert.ToInt32(strs[2]), busHost);
                busHost.AddConnection(con);
                return con;
            }
            catch
            {
                return null;
            }
        }
    }
}

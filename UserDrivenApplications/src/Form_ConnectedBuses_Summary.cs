/*
 * Shows three buses drawn as polylines: two stand alone, and the third has its head and tail
 * snapped onto them through BusConnection objects. Mouse presses go through the Mover to whatever
 * object it catches; a left press on a segment strip of a non-movable bus inserts a new joint
 * there and keeps dragging it. A right click with almost no movement picks a context menu by what
 * was released (segment, inner joint, info area or empty space), and assigning ContextMenuStrip
 * raises OnContextMenuChanged, which shows it. The menu handlers act on busPressed,
 * iPressedSegment, iPressedPoint and ptMouse_Up, which OnMouseUp sets. On load the layout comes
 * from the registry or from DefaultView, and it is saved on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MoveGraphLibrary;
using Microsoft.Win32;

namespace UserDrivenApplications {
    public partial class Form_ConnectedBuses_Summary : Form {
        //==========================

        public Form_ConnectedBuses_Summary() {
            // InitializeComponent runs first so the menus and event hookups exist before the mover
            // and the random source are set up.
            InitializeComponent();
            // Every object that can be grabbed must be registered with this mover, which
            // RenewMover does after each rebuild of the scene.
            mover = new Mover(this);
            rand = Auxi_Common.Random;
        }

        //==========================
        // For persistence
        public static string strAddRegKey = "Form_ConnectedBuses_Summary";
        /// <summary>
        /// Name of the multi-string value that holds the version followed by the client width and
        /// height.
        /// </summary>
        private const string nameMain = "Main";

        /// <summary>
        /// Saved as the first entry of the main value; restore accepts stored data only when that
        /// entry equals this field, so a changed number makes old saves fall back to the default
        /// view.
        /// </summary>
        private int m_version = 801;

        //==========================
        List<Bus> buses = new List<Bus>();
        /// <summary>
        /// Replaced through the out parameter of ConnectedBus each time the default view is built
        /// or the layout is restored.
        /// </summary>
        List<BusConnection> connections = new List<BusConnection>();
        private Mover mover;
        /// <summary>
        /// Grid cells from SubRects in row-major order; the cell indices given to
        /// Points_QuasiRandom count in this order.
        /// </summary>
        List<RectangleF> rects = new List<RectangleF>();

        /// <summary>
        /// Together with ptMouse_Up it gives the click distance; ptMouse_Up also places the context
        /// menu and the tuning dialogs.
        /// </summary>
        private Point ptMouse_Down;
        private Point ptMouse_Up;

        /// <summary>
        /// Set when a right click is released over a bus; every bus menu handler works on this bus.
        /// </summary>
        private Bus busPressed;
        /// <summary>
        /// iPressedPoint is an inner joint index; iPressedSegment is a segment index, where segment
        /// k runs from point k to point k + 1.
        /// </summary>
        private int iPressedPoint, iPressedSegment;
        private Random rand;
        private float dw, dh;   // Diminsions of subrects

        //========================================
        private Info_Resizable info;
        private string txtInfo = "Menu can be called anywhere\nexcept the end points of buses.\nFor buses, different menus are\ncalled on segments and joints.";
        //========================================

        // Form load/close
        private void OnLoad(object sender, EventArgs e) {
            // Sets bRestored only when every stored part was read back.
            RestoreFromRegistry();
            if(!bRestored) { DefaultView(); }
            // bAfterInit is still false here, so this first registration does not invalidate the
            // form.
            RenewMover();
            bAfterInit = true;
        }
        private void OnFormClosing(object sender, FormClosingEventArgs e) { SaveIntoRegistry(); }
        //================
        private bool bRestored, bAfterInit;
        //================

        // Other tools
        private void DefaultView() {
            Spaces spaces = new Spaces(this);

            ClientSize = new Size(650, 500);

            info = new Info_Resizable(this, mover, new PointF(spaces.FormSideSpace, ClientSize.Height * 2 / 5), txtInfo, Color.LightCyan);

            // Keeps a 30 pixel margin; for a 650 x 500 client area rc is 590 x 440, and
            // SubRects(rc, 4, 5) makes 20 cells of 118 x 110.
            RectangleF rc = new RectangleF(30, 30, this.ClientRectangle.Width - 60, this.ClientRectangle.Height - 60);
            SubRects(rc, 4, 5);
            //
            buses.Clear();
            // With 5 columns, cells 0, 1, 3, 4 lie in the top row and 15, 17, 19 in the bottom
            // row; cells 2, 7, 13, 18 run from the top row to the bottom one, so the brown bus
            // spans from the green bus to the blue bus.
            buses.Add(new Bus(this, mover, Points_QuasiRandom(new int[] { 0, 1, 3, 4 }), new Pen(Color.Green, 3)));
            buses.Add(new Bus(this, mover, Points_QuasiRandom(new int[] { 15, 17, 19 }), new Pen(Color.Blue, 3)));
            buses.Add(ConnectedBus(this, mover, new Pen(Color.Brown, 3), buses[0], buses[1], Points_QuasiRandom(new int[] { 2, 7, 13, 18 }), out connections));
        }

        /// <summary>
        /// One random point per listed cell, kept in the given order, so the order of cells sets
        /// the order of the polyline points.
        /// </summary>
        private List<PointF> Points_QuasiRandom(int[] nums) {
            List<PointF> list = new List<PointF>();

            for(int i = 0; i < nums.Length; ++i) { list.Add(RandomPointInSubrect(nums[i])); }
            return list;
        }

        /// <summary>
        /// Clearing first keeps objects from a replaced scene out of the mover; buses, then
        /// connections, then info are registered.
        /// </summary>
        private void RenewMover() {
            mover.Clear();
            foreach(Bus b in buses) { b.IntoMover(mover, 0); }
            foreach(BusConnection c in connections) { c.IntoMover(mover, 0); }
            info.IntoMover(mover, 0);

            if(bAfterInit) { this.Invalidate(); }
        }

        private void SubRects(RectangleF rc, int nRows, int nCols) {
            rects.Clear();

            // Both counts are clamped to 1..10, so 0 becomes 1 and 12 becomes 10.
            nRows = Math.Min(Math.Max(1, nRows), 10);
            nCols = Math.Min(Math.Max(1, nCols), 10);

            dw = rc.Width / nCols;
            dh = rc.Height / nRows;

            for(int i = 0; i < nRows; ++i) {
                for(int j = 0; j < nCols; ++j) { rects.Add(new RectangleF(rc.Left + j * dw, rc.Top + i * dh, dw, dh)); }
            }
        }

        private PointF RandomPointInSubrect(int iRect) {
            // The index is clamped into 0..Count-1, so any value past the last cell picks the last
            // cell.
            iRect = Math.Min(Math.Max(0, iRect), rects.Count - 1);
            RectangleF rc = rects[iRect];
            // The int modulo a float gives a float in [0, dw), so the point stays inside its cell;
            // with dw = 118 and Next() = 1000 the offset is 56.
            return new PointF(rc.Left + rand.Next() % dw, rc.Top + rand.Next() % dh);
        }

        /// <summary>
        /// Moves the first and last entries of the passed list onto the nearest points of the head
        /// and tail buses, builds the bus, and creates one BusConnection for each non-null end,
        /// registering it with the bus it lands on; a null bus leaves that end free and adds no
        /// connection.
        /// </summary>
        public Bus ConnectedBus(Form frm, Mover mvr, Pen pn, Bus busHeadConnected, Bus busTailConnected, List<PointF> points, out List<BusConnection> cons) {
            List<BusConnection> cs = new List<BusConnection>();

            double d, d1, d2;
            int i, i1, i2;
            int iTail = points.Count - 1;

            if(busHeadConnected != null) { points[0] = Auxi_Geometry.Polyline_NearestPoint(points[0], busHeadConnected.Points, out d, out i, out d1); }
            if(busTailConnected != null) { points[iTail] = Auxi_Geometry.Polyline_NearestPoint(points[iTail], busTailConnected.Points, out d, out i1, out d2); }

            Bus bus = new Bus(frm, mvr, points, pn);

            if(busHeadConnected != null) {
                // The connection node uses the larger node radius of the two buses it joins.
                BusConnection conn = new BusConnection(frm, mvr, points[0], Math.Max(busHeadConnected.NodeRadius, bus.NodeRadius), bus, EndType.Head, busHeadConnected);
                busHeadConnected.AddConnection(conn);
                cs.Add(conn);
            }
            if(busTailConnected != null) {
                BusConnection conn = new BusConnection(frm, mvr, points[iTail], Math.Max(busTailConnected.NodeRadius, bus.NodeRadius), bus, EndType.Tail, busTailConnected);
                busTailConnected.AddConnection(conn);
                cs.Add(conn);
            }

            cons = cs;
            return bus;
        }

        private void OnPaint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            foreach(Bus b in buses) { b.Draw(g); }

            info.Draw(g);
        }

        /// <summary>
        /// Presses go to the caught object with the node number the mover reports for it.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e) {
            ptMouse_Down = e.Location;
            if(mover.Catch(e.Location, e.Button)) {
                GraphicalObject gobj = mover.CaughtSource;
                int iNode = mover.CaughtNode;

                if(gobj is BusConnection) { (gobj as BusConnection).Press(e.Location, e.Button, iNode); }
                else if(gobj is Bus) {
                    Bus b = gobj as Bus;
                    b.Press(e.Location, e.Button, iNode);
                    if(e.Button == MouseButtons.Left &&
                       mover.CaughtNodeShape == NodeShape.Strip && 
                       !b.Movable) {
                        // Strip nodes are numbered after the point nodes, so a bus with 4 points
                        // caught on node 5 gives segment 1, between points 1 and 2.
                        int iSegment = iNode - b.Points.Count;
                        PointF pt = b.NearestPointOnSegment((PointF)e.Location, iSegment);
                        // Inserting a point renumbers the nodes, so the bus is released, changed
                        // and caught again at the same spot to go on dragging the new joint.
                        mover.Release();
                        b.InsertPoint(iSegment + 1, pt);
                        this.Invalidate();
                        mover.Catch(e.Location, e.Button);
                        // The connections are told about a hard update across the whole point
                        // range, from 0 to the last index.
                        b.InformConnections(PositionUpdate.Hard, 0, b.Points.Count - 1);
                    }
                }
                else if(gobj is Info_Resizable) { info.Press(e.Location, e.Button, iNode); }
            }
            // All configuaration changes (delay until button is up
            this.ContextMenuStrip = null;
        }
        private void OnMouseUp(object sender, MouseEventArgs e) {
            ptMouse_Up = e.Location;
            int i, j;
            NodeShape sh;
            // A menu opens only when the mouse moved at most 3 pixels between press and release,
            // so right-button drags do not open one.
            double dd = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            if(mover.Release(out i, out j, out sh)) {
                GraphicalObject gobj = mover.ReleasedSource;
                if(e.Button == MouseButtons.Right && dd <= 3.0) {
                    if(gobj is Bus) {
                        busPressed = gobj as Bus;
                        int iTail = busPressed.PointsNumber - 1;
                        if(sh == NodeShape.Strip) {
                            // The same strip numbering as in OnMouseDown turns the node into a
                            // segment index.
                            iPressedSegment = j - busPressed.PointsNumber;
                            this.ContextMenuStrip = menuOnSegment;
                        }
                        else if(1 <= j && j <= iTail - 1) {
                            iPressedPoint = j;
                            this.ContextMenuStrip = menuOnJoint;
                        }
                    }
                    else if(gobj is Info_Resizable) { this.ContextMenuStrip = menuOnInfo; }
                }
            }
            else if(e.Button == MouseButtons.Right && dd <= 3.0) { this.ContextMenuStrip = menuOnEmpty; }
        }
        private void OnMouseMove(object sender, MouseEventArgs e) { if(mover.Move(e.Location)) { this.Invalidate(); } }
        /// <summary>
        /// The menu is shown at the mouse-up point, after any open tuning form of the info area is
        /// closed.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e) {
            if(ContextMenuStrip != null) {
                CloseTuningForms();
                this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
            }
        }
        private void CloseTuningForms() {
            info.CloseTuningForm();
        }

        private void ParamsChanged(object sender, EventArgs ea) { this.Invalidate(); }

        // Call back menu functions
        private void Opening_menuOnSegment(object sender, CancelEventArgs e) {
            // Runs on each opening, so checks and enabled states always reflect busPressed as it
            // is now.
            ToolStripItemCollection coll = menuOnSegment.Items;

            List<PointF> pts = busPressed.Points;
            PointF pt0 = pts[iPressedSegment];
            PointF pt1 = pts[iPressedSegment + 1];

            (coll["miMovableBus"] as ToolStripMenuItem).Checked = busPressed.Movable;
            (coll["miMovableBus"] as ToolStripMenuItem).Enabled = busPressed.CanBeMovable;

            (coll["miRemoveAllJoints"] as ToolStripMenuItem).Enabled = pts.Count > 2;

            (coll["miHorSegment"] as ToolStripMenuItem).Checked = (pt0.Y == pt1.Y);
            (coll["miVerSegment"] as ToolStripMenuItem).Checked = (pt0.X == pt1.X);

            (coll["miHorSegment"] as ToolStripMenuItem).Enabled = !busPressed.Movable && pts.Count > 2 && Math.Abs(pt0.X - pt1.X) >= 10;
            (coll["miVerSegment"] as ToolStripMenuItem).Enabled = !busPressed.Movable && pts.Count > 2 && Math.Abs(pt0.Y - pt1.Y) >= 10;
        }

        private void Click_miModify_Bus(object sender, EventArgs e) {
            Form_Tuning_Polyline dl = new Form_Tuning_Polyline(this.PointToScreen(ptMouse_Up), busPressed);
            if(DialogResult.OK == dl.ShowDialog()) {
                Polyline sample = dl.Line;
                busPressed.CopyView(sample);
                this.Invalidate();
            }
        }

        private void Click_miMovableBus(object sender, EventArgs e) {
            busPressed.Movable = !busPressed.Movable;
            this.Invalidate();
        }

        private void Click_miRemoveAllJoints(object sender, EventArgs e) {
            busPressed.RemoveAllJoints();
            this.Invalidate();
        }

        private void Click_miHorSegment(object sender, EventArgs e) {
            // If the segment ends on an inner joint, that joint takes the start point's Y; for the
            // last segment (4 points, segment 2) the start point moves instead, so the tail end
            // stays where it is.
            if(iPressedSegment + 1 < busPressed.Points.Count - 1)
                busPressed.ChangePoint(iPressedSegment + 1, new PointF(busPressed.Points[iPressedSegment + 1].X, busPressed.Points[iPressedSegment].Y));
            else
                busPressed.ChangePoint(iPressedSegment, new PointF(busPressed.Points[iPressedSegment].X, busPressed.Points[iPressedSegment + 1].Y));
            this.Invalidate();
        }

        private void Click_miVerSegment(object sender, EventArgs e) {
            // Same choice as for horizontal, but the moved point takes the other point's X.
            if(iPressedSegment + 1 < busPressed.Points.Count - 1)
                busPressed.ChangePoint(iPressedSegment + 1, new PointF(busPressed.Points[iPressedSegment].X, busPressed.Points[iPressedSegment + 1].Y));
            else
                busPressed.ChangePoint(iPressedSegment, new PointF(busPressed.Points[iPressedSegment + 1].X, busPressed.Points[iPressedSegment].Y));
            this.Invalidate();
        }

        /// <summary>
        /// OnMouseUp sets iPressedPoint only to an inner joint, so an end point is never removed
        /// here.
        /// </summary>
        private void Click_miRemoveJoint(object sender, EventArgs e) {
            busPressed.RemovePoint(iPressedPoint); 
            this.Invalidate();
        }

        private void Click_miModify_Info(object sender, EventArgs e) {
            // ParamsChanged repaints the form whenever the info parameters are changed.
            info.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
        }

        private void Click_miDefaultView(object sender, EventArgs e) {
            // The scene is rebuilt first, then RenewMover registers the new objects and repaints.
            DefaultView();
            RenewMover();
        }

        /// <summary>
        /// Writes the version and size, the info area and three buses under fixed names; exceptions
        /// are ignored, and the key is closed in finally.
        /// </summary>
        private void SaveIntoRegistry() {
            string keyName = Form_Main.strRegKey + strAddRegKey;
            RegistryKey mainKey = null;
            try {
                mainKey = Registry.CurrentUser.CreateSubKey(keyName);
                if(mainKey != null) {
                    string[] strMain = new string[] { m_version.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString() };
                    mainKey.SetValue(nameMain, strMain, RegistryValueKind.MultiString);

                    info.IntoRegistry(mainKey, "Info");

                    buses[0].IntoRegistry(mainKey, "bus_0");
                    buses[1].IntoRegistry(mainKey, "bus_1");
                    buses[2].IntoRegistry(mainKey, "bus_2");
                }
            }
            catch { }
            finally {
                if(mainKey != null) { mainKey.Close(); }
            }
        }

        private void RestoreFromRegistry() {
            string keyName = Auxi_DLL_Internal.PathDefinedByExecutable();
            keyName += strAddRegKey;

            RegistryKey mainKey = null;
            try {
                mainKey = Registry.CurrentUser.OpenSubKey(keyName);
                if(mainKey != null) {
                    string[] strMain = (string[])mainKey.GetValue(nameMain);
                    // Stored data is used only with exactly three entries and the current version
                    // number.
                    if(strMain != null && strMain.Length == 3 && Convert.ToInt32(strMain[0]) == m_version) {
                        ClientSize = Auxi_Convert.ToSize(strMain, 1);

                        //=======================
                        Info_Resizable infoRestored = Info_Resizable.FromRegistry(this, mover, mainKey, "Info");

                        Bus b0 = Bus.FromRegistry(this, mover, mainKey, "bus_0");
                        Bus b1 = Bus.FromRegistry(this, mover, mainKey, "bus_1");
                        Bus b2 = Bus.FromRegistry(this, mover, mainKey, "bus_2");

                        // If any part fails to load, the method returns before changing buses or
                        // connections, and OnLoad builds the default view.
                        if(infoRestored == null || b0 == null || b1 == null || b2 == null) { return; }

                        connections.Clear();
                        // The third bus is rebuilt from b2's points through ConnectedBus so its
                        // ends snap onto b0 and b1 again and the connections are recreated; b2's
                        // look is then copied onto it.
                        Bus busConnected = ConnectedBus(this, mover, new Pen(Color.Brown, 3), b0, b1, b2.Points, out connections);
                        if(busConnected == null) { return; }
                        busConnected.CopyView(b2);

                        info = infoRestored;
                        buses.Clear();
                        buses.Add(b0);
                        buses.Add(b1);
                        buses.Add(busConnected);

                        bRestored = true;

                        //=======================
                    }
                    mainKey.Close();
                }
            }
            catch { }
            finally {
                if(mainKey != null) { mainKey.Close(); }
            }
        }
    }
}

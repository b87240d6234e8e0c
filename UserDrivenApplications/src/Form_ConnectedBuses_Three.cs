/*
 * Builds a demo form with three drawn buses: a green one, a blue one and a brown one whose ends
 * are attached to the other two through BusConnection objects. On load, the state saved in the
 * registry is restored when its version matches; otherwise a default layout is built from a grid
 * of cells that seeds quasi-random points. Every time the buses, connections or info panel are
 * replaced, RenewMover must run so the Mover holds the current objects. Mouse handlers pass
 * presses on to the caught object, insert new joints into buses, and pick one of two context menus
 * on a short right click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
  public partial class Form_ConnectedBuses_Three : Form
  {
    public Form_ConnectedBuses_Three() {
      // The designer handles initialization first.
      InitializeComponent();

      // Initialize the "class-instance level" variables.
      mover = new MoveGraphLibrary.Mover(this);
      // Shared generator used by RandomPointInSubrect.
      rand = Auxi_Common.Random;
    }

    /// <summary>
    /// RenewMover relies on busFrom, busTo, busLink, connections and info already existing, so
    /// either the restore or DefaultView must have filled them before it runs.
    /// </summary>
    private void OnLoad(object sender, EventArgs e) {
      // Order of actions is important.
      RestoreFromRegistry();
      if (!bRestored) {
        // Also runs when the restore stopped partway, because bRestored stays false unless every
        // object was read back.
        DefaultView();
      }
      // bAfterInit is still false here, so RenewMover does not invalidate during loading.
      RenewMover(); // In case were new buses readed from registry in "RestoreFromRegistry()".
      bAfterInit = true;
    }

    // Helpers.
    private void OnFormClosing(object sender, FormClosingEventArgs e) {
      // To save the form current state and user preferences.
      SaveIntoRegistry();
    }
    /// <summary>
    /// The client size is set before DefaultBuses because SubRects measures cells from
    /// ClientRectangle.
    /// </summary>
    private void DefaultView() {
      Spaces spaces = new Spaces(this);

      // The form layout.
      ClientSize = new Size(650, 500);

      // Drawn objects.
      DefaultBuses();

      // Info (tool-tips).
      info = new Info_Resizable(this, mover, new PointF(spaces.FormSideSpace, 100), txtInfo, Color.LightCyan);
      // Centers the panel vertically; with a height of 500 and a panel height of 100 the top
      // becomes 200.
      info.Location = new PointF(info.Left, (ClientSize.Height - info.Height) / 2);
    }
    /// <summary>
    /// A 4×5 grid gives cells 0–19 numbered row by row, so busFrom sits in the top row, busTo in
    /// the bottom row and busLink runs down through the middle; the out argument replaces the
    /// connections list.
    /// </summary>
    private void DefaultBuses() {
      SubRects(4, 5);
      busFrom = new Bus(this, mover, Points_QuasiRandom(new int[] { 0, 1, 3, 4 }), new Pen(Color.Green, 3));
      busTo   = new Bus(this, mover, Points_QuasiRandom(new int[] { 15, 17, 19 }), new Pen(Color.Blue, 3));
      busLink = ConnectedBus(this, mover, new Pen(Color.Brown, 3), busFrom, busTo, Points_QuasiRandom(new int[] { 2, 7, 13, 18 }), out connections);
    }
    /// <summary>
    /// Returns one point for each cell index, in the given order, so the order sets the sequence of
    /// the bus joints.
    /// </summary>
    private List<PointF> Points_QuasiRandom(int[] nums) {
      List<PointF> pts = new List<PointF>();
      for (int i = 0; i < nums.Length; i++) { pts.Add(RandomPointInSubrect(nums[i])); }
      return pts;
    }
    /// <summary>
    /// Row and column counts are clamped to 1..10. Example: a 650×500 client area with spaceSide 10
    /// gives rcCells 630×480, so 5 columns make dwCell 126 and 4 rows make dhCell 120.
    /// </summary>
    private void SubRects(int rows, int columns) {
      nRows = Math.Min(Math.Max(1, rows), 10);
      nCols = Math.Min(Math.Max(1, columns), 10);
      rcCells = new RectangleF(spaceSide, spaceSide, ClientRectangle.Width - 2 * spaceSide, ClientRectangle.Height - 2 * spaceSide);
      dwCell = rcCells.Width / nCols;
      dhCell = rcCells.Height / nRows;

      rects.Clear();
      for (int iRow = 0; iRow < nRows; iRow++) {
        for (int iCol = 0; iCol < nCols; iCol++) {
          rects.Add(new RectangleF(rcCells.Left + iCol * dwCell, rcCells.Top + iRow * dhCell, dwCell, dhCell));
        }
      }
    }
    /// <summary>
    /// An out-of-range index is clamped to the first or last cell. The int-by-float remainder gives
    /// an offset in [0, dwCell); for example 1000 % 126 = 118.
    /// </summary>
    private PointF RandomPointInSubrect(int iRect) {
      iRect = Math.Min(Math.Max(0, iRect), rects.Count - 1);
      RectangleF rc1 = rects[iRect];
      return new PointF(rc1.Left + rand.Next() % dwCell, rc1.Top + rand.Next() % dhCell);
    }
    /// <summary>
    /// Changes the caller's points list in place: the first point is snapped onto the head bus and
    /// the last onto the tail bus. When either bus is given, the list needs at least one point.
    /// </summary>
    public Bus ConnectedBus(Form frm, Mover mvr, Pen pn, Bus busHeadConnected, Bus busTailConnected, List<PointF> points, out List<BusConnection> cons) {
      List<BusConnection> conns = new List<BusConnection>();
      int iLast = points.Count - 1;

      // In-place corrections.
      if (busHeadConnected != null) {
        points[0] = Auxi_Geometry.Polyline_NearestPoint(points[0], busHeadConnected.Points);
      }
      if (busTailConnected != null) {
        points[iLast] = Auxi_Geometry.Polyline_NearestPoint(points[iLast], busTailConnected.Points);
      }

      // Now is the main object.
      Bus busLink = new Bus(frm, mvr, points, pn);

      // Create connections.
      if (busHeadConnected != null) {
        // The connection radius is the larger node radius of the two joined buses, and the
        // connection is registered with the bus it attaches to.
        BusConnection conHead = new BusConnection(frm, mvr, points[0], Math.Max(busHeadConnected.NodeRadius, busLink.NodeRadius), busLink, EndType.Head, busHeadConnected);
        busHeadConnected.AddConnection(conHead);
        conns.Add(conHead);
      }
      if (busTailConnected != null) {
        BusConnection conTail = new BusConnection(frm, mvr, points[iLast], Math.Max(busTailConnected.NodeRadius, busLink.NodeRadius), busLink, EndType.Tail, busTailConnected);
        busTailConnected.AddConnection(conTail);
        conns.Add(conTail);
      }

      // The out list holds zero, one or two connections, head first.
      cons = conns;
      return busLink;
    }
    /// <summary>
    /// Rebuilds the Mover from scratch, so objects that were dropped or replaced no longer respond
    /// to the mouse.
    /// </summary>
    private void RenewMover() {
      mover.Clear();
      busFrom.IntoMover(mover, 0);
      busTo.IntoMover(mover, 0);
      busLink.IntoMover(mover, 0);
      foreach (BusConnection con in connections) { con.IntoMover(mover, 0); }
      info.IntoMover(mover, 0);

      // Skipped during OnLoad, before the form is first shown.
      if (bAfterInit) { Invalidate(); }
    }

    // Graphics.
    private void OnPaint(object sender, PaintEventArgs e) {
      Graphics g = e.Graphics;

      // Cells.
      if (bShowCells) { Auxi_Drawing.Cells(g, rcCells, nRows, nCols, pnCells); }

      // Buses.
      busFrom.Draw(g);
      busTo.Draw(g);
      busLink.Draw(g);

      // Info panel.
      info.Draw(g);
    }
    private void OnMouseDown(object sender, MouseEventArgs e) {
      ptMouse_Down = e.Location;
      if (mover.Catch(e.Location, e.Button)) {
        GraphicalObject go = mover.CaughtSource;
        int iNode = mover.CaughtNode;

        // CaughtNode is passed on so each object can tell which of its own nodes was pressed.
        if (go is BusConnection) {
          (go as BusConnection).Press(e.Location, e.Button, iNode);
        } else if (go is Bus) {
          Bus bus = go as Bus;
          bus.Press(e.Location, e.Button, iNode);

          // Strip nodes come after the point nodes, so subtracting the point count gives the
          // segment. Example: with 4 points, node 5 is segment 1 and the new joint is inserted at
          // index 2.
          if (e.Button == MouseButtons.Left && mover.CaughtNodeShape == NodeShape.Strip && !bus.Movable) {
            // Add a point.
            int iSegment = iNode - bus.Points.Count;
            PointF pt = bus.NearestPointOnSegment(e.Location, iSegment);
            // The catch is released before inserting because adding a point changes the bus's node
            // set.
            mover.Release();
            bus.InsertPoint(iSegment + 1, pt);
            Invalidate();

            // One more catch to be able move the node without repressing a button.
            mover.Catch(e.Location, e.Button);

            // Hard updating of bus.
            bus.InformConnections(PositionUpdate.Hard, 0, bus.Points.Count - 1);
          }
        } else if (go is Info_Resizable) {
          info.Press(e.Location, e.Button, iNode);
        }
      }

      // Cancell the context menu.
      ContextMenuStrip = null;
    }
    private void OnMouseUp(object sender, MouseEventArgs e) {
      ptMouse_Up = e.Location;
      double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
      if (mover.Release()) {
        // A right press and release no more than 3 pixels apart counts as a click; a right click
        // on a bus opens no menu.
        if (e.Button == MouseButtons.Right && dist <= 3 && mover.ReleasedSource is Info_Resizable) {
          ContextMenuStrip = menuOnInfo;
        }
      } else {
        if (e.Button == MouseButtons.Right && dist <= 3) { ContextMenuStrip = menuOnEmpty; }
      }
    }
    private void OnMouseMove(object sender, MouseEventArgs e) {
      if (mover.Move(e.Location)) { Invalidate(); }
    }

    // Context menus.
    private void OnContextMenuChanged(object sender, EventArgs e) {
      // Setting the property to null also raises this event, and that case is ignored.
      if (ContextMenuStrip != null) {
        // Close the tuning form.
        info.CloseTuningForm();

        // Show the context menu.
        ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
      }
    }

    // On-info.
    private void ParamsChanged(object sender, EventArgs ea) {
      Invalidate();
    }
    private void Click_miModify_Info(object sender, EventArgs e) {
      info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
    }

    // On-empty.
    private void Opening_menuOnEmpty(object sender, CancelEventArgs e) {
      // Syncs the check mark with bShowCells each time the menu opens.
      ToolStripItemCollection items = menuOnEmpty.Items;
      ((ToolStripMenuItem)items["miShowCells"]).Checked = bShowCells;
    }
    private void Click_miNewBuses(object sender, EventArgs e) {
      // DefaultBuses replaces the bus objects and the connections list, so the Mover has to be
      // refilled.
      DefaultBuses();
      RenewMover();
    }
    private void Click_miShowCells(object sender, EventArgs e) {
      bShowCells = !bShowCells;
      Invalidate();
    }
    private void Click_miDefaultView(object sender, EventArgs e) {
      DefaultView();
      RenewMover();
    }

    // Registry.
    public static string strAddRegKey = "Form_ConnectedBuses_Three";
    /// <summary>
    /// A stored value is restored only when its first entry equals this number, so changing it
    /// discards saved states.
    /// </summary>
    private int m_version = 817;
    /// <summary>
    /// Writes a five-entry Main array (version, width, height, cells flag, connection count)
    /// followed by named subvalues; any exception is swallowed, so closing the form is never
    /// interrupted.
    /// </summary>
    private void SaveIntoRegistry() {
      string keyName = Form_Main.strRegKey + strAddRegKey;
      RegistryKey app = null;
      try {
        app = Registry.CurrentUser.CreateSubKey(keyName);
        if (app != null) {
          // Form properties.
          string[] ar = new string[] { m_version.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString(),
            bShowCells.ToString(), connections.Count.ToString() };
          app.SetValue(nameMain, ar, RegistryValueKind.MultiString);

          // Info.
          info.IntoRegistry(app, "Info");

          // Buses.
          busFrom.IntoRegistry(app, "busFrom");
          busTo.IntoRegistry(app, "busTo");
          busLink.IntoRegistry(app, "busLink");

          // Connections.
          for (int i = 0; i < connections.Count; i++) { connections[i].IntoRegistry(app, "connection_" + i.ToString()); }
        }
      } catch { }
      finally {
        if (app != null) { app.Close(); }
      }
    }
    private void RestoreFromRegistry() {
      string keyName = Auxi_DLL_Internal.PathDefinedByExecutable();
      keyName += strAddRegKey;
      RegistryKey app = null;
      try {
        app = Registry.CurrentUser.OpenSubKey(keyName);
        if (app != null) {
          // Form properties.
          string[] ar = (string[])(app.GetValue(nameMain));
          // The length and version checks protect the indexed reads below; if either fails,
          // bRestored stays false and defaults are built.
          if (ar != null && ar.Length == 5 && Convert.ToInt32(ar[0]) == m_version) {
            ClientSize = Auxi_Convert.ToSize(ar, 1);
            // Recomputes the cells for the restored size using the current nRows and nCols field
            // values.
            SubRects(nRows, nCols);
            bShowCells = Convert.ToBoolean(ar[3]);

            // Info.
            info = Info_Resizable.FromRegistry(this, mover, app, "Info");

            // Buses.
            busFrom = Bus.FromRegistry(this, mover, app, "busFrom");
            busTo = Bus.FromRegistry(this, mover, app, "busTo");
            busLink = Bus.FromRegistry(this, mover, app, "busLink");
            // Returns before bRestored is set, so OnLoad falls back to DefaultView.
            if (info == null || busFrom == null || busTo == null || busLink == null) { return; }
            List<Bus> buses = new List<Bus>();
            buses.Add(busFrom);
            buses.Add(busTo);
            buses.Add(busLink);

            // Connections.
            int num = Convert.ToInt32(ar[4]);
            connections.Clear();
            for (int i = 0; i < num; i++) {
              // Each connection is resolved against the three restored buses; entries that fail to
              // read are skipped.
              BusConnection con = BusConnection.FromRegistry(this, mover, app, "connection_" + i.ToString(), buses);
              if (con != null) { AddConnection(con); }
            }

            // Final trigger.
            bRestored = true;
          }

          app.Close();
        }
      } catch { }
      finally {
        if (app != null) { app.Close(); }
      }
    }
    /// <summary>
    /// Ignores a connection whose ID is already in the list.
    /// </summary>
    private void AddConnection(BusConnection conNew) {
      foreach (BusConnection con in connections) {
        if (conNew.ID == con.ID) { return; }
      }
      connections.Add(conNew);
    }

    // Data members.
    List<BusConnection> connections = new List<BusConnection>();
    float spaceSide = 10; // To the client boundary.
    int nRows = 4;
    int nCols = 5;
    Pen pnCells = new Pen(Color.DarkGray);
    bool bShowCells = true;
    /// <summary>
    /// Grid cells in row-major order, filled by SubRects.
    /// </summary>
    List<RectangleF> rects = new List<RectangleF>();

    const string nameMain = "Main";
    string txtInfo = "New joints can be added to any bus.\n" +
      "Special points of all buses are movable.\n" +
      "End points of the brown bus can be moved\nonly along the green and blue buses.\n" +
      "Menu can be called anywhere except buses.";

    Mover mover;
    Point ptMouse_Down;
    Point ptMouse_Up;
    Bus busFrom;
    Bus busTo;
    Bus busLink;

    float dwCell;
    float dhCell;
    RectangleF rcCells;
    Random rand;
    Info_Resizable info;
    bool bRestored = false;
    /// <summary>
    /// Set at the end of OnLoad; from then on RenewMover also repaints.
    /// </summary>
    bool bAfterInit = false;
  }
}

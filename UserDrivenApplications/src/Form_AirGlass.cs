/*
 * Shows a window where a ray from a draggable flashlight meets a draggable glass rectangle. Each
 * boundary hit refracts or reflects the ray until it leaves the scene or strikes the flashlight
 * body. The mover catches the mouse, and mouse handlers call RayRoute after each change. RayRoute
 * rebuilds the ray polyline and its table of angles; placements where the flashlight and glass
 * overlap are rolled back on release. On load, settings and objects come from the registry, or
 * DefaultView builds them. On closing, they are written back. Context menus are chosen on mouse-up
 * by the kind of object released.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MoveGraphLibrary;

namespace UserDrivenApplications {
  public class Form_AirGlass : System.Windows.Forms.Form {


    #region Fields
    /// <summary>
    /// names of stored values
    /// </summary>
    private const string strAddRegKey = "Form_AirGlass";
    /// <summary>
    /// Name of the registry value that holds the 14-item multi-string written by SaveIntoRegistry
    /// and read by RestoreFromRegistry.
    /// </summary>
    private const string nameMain = "MainParams";
    private MoveGraphLibrary.Mover mover;
    private Point ptMouse_Down;
    private Point ptMouse_Up;
    private Font fntSelected;
    /// <summary>
    /// The glass, the flashlight, both lists and info are all replaced either by DefaultView or by
    /// RestoreFromRegistry, and RenewMover must run afterwards to register the new instances.
    /// </summary>
    private GlassRect m_glass;
    private Flashlight m_source;
    private MoveGraphLibrary.ListView_GR listParams;
    private MoveGraphLibrary.ListView_GR listRay;
    /// <summary>
    /// Set in OnMouseDown when a list is pressed; the list menu handlers act on this object, so
    /// they rely on the press having happened before the menu opened.
    /// </summary>
    private MoveGraphLibrary.ListView_GR listPressed;
    private MoveGraphLibrary.Comment_ToRectangle cmntPressed;
    private Info_Resizable info;
    /// <summary>
    /// <c>true</c> after window was opened
    /// </summary>
    private bool bAfterInit;
    /// <summary>
    /// <c>true</c> in case of successfull deserialization after loading this window
    /// </summary>
    private bool bRestored;
    /// <summary>
    /// Stored as the first saved item; a saved record whose first item differs is ignored on
    /// restore, and the default view is built instead.
    /// </summary>
    private int m_version = 817;
    /// <summary>
    /// Vertices of the ray polyline: the flashlight point, each boundary touch point, then the
    /// final end point. OnPaint draws a segment between each pair of neighbours.
    /// </summary>
    private System.Collections.Generic.List<PointF> ptsRay = new System.Collections.Generic.List<PointF>();
    private Pen penRay = new Pen(Color.Red, 2);
    // big enough value
    private double lenLong = 5000;
    /// <summary>
    /// Name/value pairs shown by listParams in two columns; item 5 is left blank here and filled
    /// with the computed critical angle in the constructor.
    /// </summary>
    private string[] strsParams = { "Index of refraction (air)", "1.0003", "Index of refraction (glass)", "1.5",
                                    "Glass - air critical angle", "   " };

    private double indexRefraction_Air = 1.0003;
    private double indexRefraction_CrownGlass = 1.5;
    /// <summary>
    /// Flat table for listRay: three strings per boundary hit (point, incidence angle, outgoing
    /// angle), padded to whole rows by FillListRay.
    /// </summary>
    private System.Collections.Generic.List<string> strWay = new List<string>();
    private bool bShowGrid = true;
    private Pen penGrid = new Pen(Color.DarkGray);
    private string txtInfo = "Glass is shown as a colored rectangle.\n" +
                             "Menu can be called at any place.";
    private System.ComponentModel.IContainer components;
    private ContextMenuStrip menuOnGlass;
    private ToolStripMenuItem miColor_Glass;
    private ContextMenuStrip menuOnFlashlight;
    private ToolStripMenuItem miSetPosition_Flashlight;
    private ToolStripMenuItem miSetAngle_Degree;
    private ToolStripMenuItem miHor_Flashlight;
    private ToolStripMenuItem miVer_Flashlight;
    private ContextMenuStrip menuOnListView;
    private ToolStripMenuItem miModify_ListView;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem miDefaultView_ListView;
    private ContextMenuStrip menuOnComment;
    private ToolStripMenuItem miFont_Cmnt;
    private ToolStripMenuItem miColor_Cmnt;
    private ContextMenuStrip menuOnInfo;
    private ToolStripMenuItem miModify_Info;
    private ContextMenuStrip menuOnEmpty;
    private ToolStripMenuItem miFont;
    private ToolStripMenuItem miRayWidth;
    private ToolStripMenuItem miRayWidth_1;
    private ToolStripMenuItem miRayWidth_2;
    private ToolStripMenuItem miDefaultView;
    private ToolStripMenuItem miShowGrid;
    private ToolStripMenuItem miGridPen;
    private ToolStripSeparator toolStripSeparator2;

    #endregion // Fields


    #region Constructors
    /// <summary>
    /// Constructor of the main window of the program
    /// </summary>
    public Form_AirGlass() {
      InitializeComponent();

      mover = new MoveGraphLibrary.Mover(this);
      fntSelected = this.Font;
      // Critical angle = asin(n_air / n_glass) in degrees; with 1.0003 and 1.5 that is
      // asin(0.66687), about 41.83, shown as "41.83".
      double alpha1 = Auxi_Convert.RadianToDegree(Math.Asin(indexRefraction_Air / indexRefraction_CrownGlass));
      strsParams[5] = alpha1.ToString("F2");
    }
    #endregion // Constructors


    #region Other windows methods
    private void OnLoad(object sender, EventArgs e) {
      // Order matters: objects must exist before RayRoute (which reads glass, flashlight and
      // listRay) and RenewMover. bAfterInit is set last, so this first RenewMover does not
      // invalidate.
      RestoreFromRegistry();
      if (!bRestored)
        DefaultView();
      RayRoute();
      RenewMover();

      bAfterInit = true;
    }
    private void OnFormClosing(object sender, FormClosingEventArgs e) {
      CloseTuningForms();
      SaveIntoRegistry();
    }
    #endregion // Other windows methods


    #region UI - PaintEvents
    /// <summary>
    /// Create all on-window elements in their default positions
    /// </summary>
    private void DefaultView() {
      // Fixed layout: info at (20,20), the parameter list 100 px to its right, and the glass (40 x
      // 240) at x = 320, 40 px below info. The flashlight sits at x = 190, three quarters of the
      // way down the glass. The ray table goes 40 px below the lower of the two.
      ClientSize = new Size(900, 650);
      info = new Info_Resizable(this, mover, new PointF(20, 20), txtInfo, fntSelected);
      info.BackColor = Color.LightYellow;

      ListParams_default_view(new PointF(info.Right + 100, info.Top));

      m_glass = new GlassRect(this, mover, new RectangleF(320, info.Bottom + 40, 40, 240),
                              indexRefraction_CrownGlass, Color.LightCyan);
      m_source = new Flashlight(this, mover, new PointF(190, m_glass.Top + m_glass.Height * 3 / 4), 25);

      ListRay_default_view(new PointF(20, Math.Max(m_glass.RectAround.Bottom, m_source.RectAround.Bottom) + 40));
    }

    /// <summary>
    /// Rebuilds listParams from strsParams at the given top-left corner, then lets it pick its
    /// optimal height and width with no height limit.
    /// </summary>
    private void ListParams_default_view(PointF ptLT) {
      listParams = new ListView_GR(this, mover, new RectangleF(ptLT.X, ptLT.Y, 300, 200), 2, strsParams, fntSelected);
      listParams.MaximumHeightLimit = ListMaxHeight.Unlimited;
      listParams.OptimalHeight();
      listParams.OptimalWidth();
      listParams.ShowVerGrid = true;
    }
    private void ListRay_default_view(PointF ptLT) {
      // Each column is as wide as its italic header plus 6 px, and the list is the sum plus 20.
      // For headers measuring 90, 95 and 160 px, the columns are 96, 101 and 166, and the width is
      // 383.
      string[] strsHead = { " Boundary\n point", " Angle of\n incidence", " Angle of refraction\n (or reflection)" };
      Font fntItalic = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints, FontStyle.Italic);
      SizeF[] szHead = Auxi_Geometry.Strings_Measure(this, strsHead, fntItalic);
      float[] wks = new float[szHead.Length];
      for (int j = 0; j < wks.Length; j++)
        wks[j] = szHead[j].Width + 6;

      float wTotal = 0;
      for (int j = 0; j < wks.Length; j++)
        wTotal += wks[j];
      wTotal += 20;
      listRay = new ListView_GR(this, mover, new RectangleF(ptLT.X, ptLT.Y, wTotal, 160), strsHead, fntItalic,
                                null, fntSelected);
      for (int j = 0; j < wks.Length; j++)
        listRay.SetColumnWidth(j, wks[j]);

      listRay.DefaultHeadTextColor = false;
      listRay.HeadTextColor = Color.Blue;

      // Attaches a non-rotatable comment centred under the list, 3 px away; this comment is the
      // Comment_ToRectangle that OnMouseDown can catch.
      listRay.SetComment(Side.S, SideAlignment.Center, 3, "Angles are in degrees", fntSelected, 0, ForeColor);
      listRay.Comment.Rotatable = false;
    }
    /// <summary>
    /// Registers all graphical objects in mover
    /// </summary>
    public void RenewMover() {
      // The mover is emptied and refilled so that it holds only the current instances; called
      // after any object is recreated.
      mover.Clear();
      m_glass.IntoMover(mover, 0);
      m_source.IntoMover(mover, 0);
      listParams.IntoMover(mover, 0);
      listRay.IntoMover(mover, 0);
      info.IntoMover(mover, 0);

      if (bAfterInit)
        Invalidate();
    }
    /// <summary>
    /// Paint a grid, glass, source, comment, matrix and way of the ray
    /// </summary>
    private void OnPaint(object sender, PaintEventArgs e) {
      Graphics g = e.Graphics;
      // Grid lines every 100 px in both directions, drawn first so every other element paints over
      // them.
      if (bShowGrid)
        Auxi_Drawing.Grid(g, ClientRectangle, 100, 100, penGrid);
      m_glass.Draw(g);
      m_source.Draw(g);
      // With fewer than two points (ptsRay is cleared while an overlapping drag is in progress) no
      // segment is drawn.
      for (int i = 0; i < ptsRay.Count - 1; i++)
        g.DrawLine(penRay, ptsRay[i], ptsRay[i + 1]);
      listParams.Draw(g);
      listRay.Draw(g);
      info.Draw(g);
    }
    #endregion // UI - PaintEvents

    #region UI - mouse events
    /// <summary>
    /// To drag the desired graphical object if any
    /// </summary>
    private void OnMouseDown(object sender, MouseEventArgs e) {
      // Stored for two uses: OnMouseUp measures against it to tell a click from a drag, and
      // OnContextMenuChanged opens menus at this point.
      ptMouse_Down = e.Location;
      if (mover.Catch(e.Location, e.Button)) {
        GraphicalObject goSource = mover.CaughtSource;
        int iCaught = mover.CaughtNode;
        if (goSource is GlassRect)
          m_glass.Press(e.Location, e.Button, iCaught);
        else if (goSource is Flashlight)
          m_source.Press(e.Location, e.Button, iCaught);
        else if (goSource is ListView_GR) {
          listPressed = goSource as ListView_GR;
          listPressed.Press(e.Location, e.Button, iCaught);
        }
        else if (goSource is Comment_ToRectangle) {
          cmntPressed = goSource as Comment_ToRectangle;
          cmntPressed.Press(e.Location, e.Button, iCaught);
        }
        else if(goSource is Info_Resizable)
          info.Press(e.Location, e.Button, iCaught);
      }
      // Clearing the menu on every press guarantees that a menu assigned in OnMouseUp changes the
      // property and so fires OnContextMenuChanged, which shows it.
      ContextMenuStrip = null;
    }
    /// <summary>
    /// To drop the desired graphical object if any
    /// </summary>
    private void OnMouseUp(object sender, MouseEventArgs e) {
      ptMouse_Up = e.Location;
      // A release within 3 px of the press counts as a click; only clicks with the right button
      // open a context menu.
      double distMousePosition = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

      int iCaughtBeforeRelease, iCaughtAfterRelease;
      if (mover.Release(out iCaughtBeforeRelease, out iCaughtAfterRelease)) {
        GraphicalObject goReleased = mover.ReleasedSource;
        if (e.Button == MouseButtons.Left) {
          // After a left drag, an overlapping placement is undone and the ray recomputed; an
          // allowed placement needs nothing more, since OnMouseMove already routed the ray.
          if (ForcedRelocation()) {
            RayRoute();
            Invalidate();
          }
        }
        else if (e.Button == MouseButtons.Right) {
          if (ForcedRelocation()) {
            RayRoute();
            Invalidate();
          }
          else if (distMousePosition <= 3d) {
            if (goReleased is ListView_GR)
              ContextMenuStrip = menuOnListView;
            else if (goReleased is Comment_ToRectangle)
              ContextMenuStrip = menuOnComment;
            else if (goReleased is Flashlight)
              ContextMenuStrip = menuOnFlashlight;
            else if (goReleased is GlassRect)
              ContextMenuStrip = menuOnGlass;
            else if (goReleased is Info_Resizable)
              ContextMenuStrip = menuOnInfo;
          }
        }
      }
      else if (e.Button == MouseButtons.Right && distMousePosition <= 3d)
          ContextMenuStrip = menuOnEmpty;
    }
    /// <summary>
    /// To move the desired graphical object if any
    /// </summary>
    private void OnMouseMove(object sender, MouseEventArgs e) {
      if (mover.Move(e.Location)) {
        // While dragging into an overlap, the ray is hidden instead of routed, and the drop in
        // OnMouseUp later restores the old position.
        if (!AllowedPosition())
          ptsRay.Clear();
        else
          RayRoute();

        Invalidate();
      }
    }
    #endregion // UI - mouse events

    #region Geometric methods with ray
    /// <summary>
    /// In case of source intersects with the glass, it returns to the previous position
    /// </summary>
    /// <returns><c>true</c> in case of returning to the previous position</returns>
    public bool ForcedRelocation() {
      // Only the flashlight or the glass is moved back, whichever the mover last released; for
      // other objects the flag is still returned as true when the current placement overlaps.
      bool bRestored = false;
      object oSource = mover.ReleasedSource;
      if (!AllowedPosition()) {
        if (oSource is Flashlight)
          m_source.RestorePosition();
        else if (oSource is GlassRect)
          m_glass.RestorePosition();
        bRestored = true;
      }
      return bRestored;
    }
    /// <summary>
    /// Check on the working area position of the source of the ray
    /// </summary>
    /// <returns><c>true</c> if position is any except last tow configurations: 
    /// cross at any point or the source inside glass</returns>
    private bool AllowedPosition() {
      // Returns false when the flashlight border crosses the glass border or the first flashlight
      // border point lies inside the glass; otherwise true.
      bool bOverlapping = true;
      PointF ptCrossing = new PointF();
      PointF[] ptsBorderSource = m_source.BorderLoop;
      PointF[] ptsBorderGlass = m_glass.BorderLoop;
      if (Auxi_Geometry.Crossing_Polylines(ptsBorderSource, ptsBorderGlass, out ptCrossing) ||
          Auxi_Geometry.PointInsideConvexPolygon(ptsBorderSource[0], m_glass.Corners))
        bOverlapping = false;

      return bOverlapping;
    }
    /// <summary>
    /// Summarizes glass and source borders and returns array of distances from the point to corresponding crossings
    /// </summary>
    /// <returns>item iMin belongs to the best crossing or <paramref name="dLong"/></returns>
    public double[] DistancesToCrossings(PointF ptSource, PointF ptEnd) {
      // Result has 12 slots: 0 to 3 for the glass sides and 4 to 11 for the flashlight sides. Each
      // holds the distance to that side's crossing, or lenLong + 1 when there is none.
      double dLong = lenLong + 1;
      double dPossible;
      PointF ptProposed = new PointF();
      // Side i runs from border point i to i + 1, so the glass loop must hold at least 5 points
      // and the flashlight loop at least 9.
      const int Sides_Glass = 4;
      const int Sides_Source = 8;
      PointF[] ptsBorderGlass = m_glass.BorderLoop;
      PointF[] ptsBorderSource = m_source.BorderLoop;
      
      double[] dCrossing = new double[Sides_Glass + Sides_Source];
      for (int i = 0; i < dCrossing.Length; i++)
        dCrossing[i] = dLong;
      
      // intersection in 4 sides of glass
      for (int i = 0; i < Sides_Glass; i++)
        if (Auxi_Geometry.Crossing_Segments(ptSource, ptEnd, ptsBorderGlass[i], ptsBorderGlass[i + 1], out ptProposed)) {
          dPossible = Auxi_Geometry.Distance(ptSource, ptProposed);
          // Crossings within 1 px are dropped so the border point the ray currently starts from is
          // not found again as the next hit.
          if(dPossible > 1)
            dCrossing[i] = dPossible;
        }
      // intersection in 8 sides of source
      for (int i = 0; i < Sides_Source; i++)
        if (Auxi_Geometry.Crossing_Segments(ptSource, ptEnd, ptsBorderSource[i], ptsBorderSource[i + 1], out ptProposed)) {
          dPossible = Auxi_Geometry.Distance(ptSource, ptProposed);
          if (dPossible > 1)
            dCrossing[Sides_Glass + i] = dPossible;
        }

      return dCrossing;
    }
    /// <summary>
    /// The only method - generates a list of points of interacting with borders of glass and source,
    /// calculates angles of incidence, refraction, reflection
    /// </summary>
    public void RayRoute() {
      // Each pass casts the ray from the current point and takes the nearest side it crosses. A
      // flashlight side absorbs the ray and ends the route; a glass side yields a touch point and
      // a new direction. No crossing within lenLong ends the route at the far end of the cast
      // segment.
      PointF ptSource = m_source.RaySource;
      double dAngle = m_source.Angle;
      double dLong;
      PointF ptPossibleExit;
      ptsRay.Clear();
      ptsRay.Add(ptSource);
      // Flashlight - names of points : P0-P1-P2-P3-P4
      // Glass - names of points : G0-G1-G2-G3
      // cycle of interactions
      PointF[] ptsBorderG = m_glass.BorderLoop;
      PointF[] ptsBorderS = m_source.BorderLoop;
      strWay.Clear();
      int iMin;
      for (; ; ) {
        dLong = lenLong + 1;
        ptPossibleExit = Auxi_Geometry.PointToPoint(ptSource, dAngle, dLong);
        double[] dDistances = DistancesToCrossings(ptSource, ptPossibleExit);

        // This branch can be processed only in case everything is right - source is outside the glass
        if (Auxi_Common.MinValue(dDistances, false, out iMin) < lenLong) {
          // Slots 4 and up are flashlight sides, so iMin - 4 indexes the flashlight border; the
          // ray stops at the touch point there.
          if (iMin >= 4) {
            int iMinSProposed = iMin - 4;
            OpticalBorder obExit = new OpticalBorder(ptsBorderS[iMinSProposed], ptsBorderS[iMinSProposed + 1],
                                                     OpticalType.Absorption);
            RayBorderInteraction rbiExit = obExit.Interaction(ptSource, dAngle, dLong);
            PointF ptExit = rbiExit.TouchPoint;

            ptsRay.Add(ptExit);
            break;
          }
          else if (iMin < 4) { // G0-G1 : type of first interaction is determined by difference in angles
            // Every glass side is built with the air index first and the glass index second, and
            // the border object decides between refraction and reflection.
            OpticalBorder obG01 = new OpticalBorder(ptsBorderG[iMin], ptsBorderG[iMin + 1],
                                                    indexRefraction_Air, indexRefraction_CrownGlass);
            RayBorderInteraction rbi01 = obG01.Interaction(ptSource, dAngle, dLong);
            ptSource = rbi01.TouchPoint;
            ptsRay.Add(ptSource);
            if (rbi01.InteractionType == InteractionType.Refraction) {
              dAngle = rbi01.AngleOut;
              strWay.Add(Auxi_Convert.PointToStr(ptSource));
              strWay.Add(Auxi_Convert.RadianToDegree(Math.Abs(obG01.Alpha)).ToString("F2"));
              strWay.Add(Auxi_Convert.RadianToDegree(Math.Abs(obG01.Beta)).ToString("F2"));
            }
            else { // reflection 
              // On reflection the outgoing angle equals the incidence angle, so Alpha is written
              // twice into the table.
              dAngle = obG01.Angle_Reflection(dAngle);
              strWay.Add(Auxi_Convert.PointToStr(ptSource));
              strWay.Add(Auxi_Convert.RadianToDegree(Math.Abs(obG01.Alpha)).ToString("F2"));
              strWay.Add(Auxi_Convert.RadianToDegree(Math.Abs(obG01.Alpha)).ToString("F2"));
            }
          }
        }
        else {
          ptsRay.Add(ptPossibleExit);
          break;
        }
      }
      // Called on every route, including an empty one, so listRay always shows the current hits.
      FillListRay();
    }
    /// <summary>
    /// Completes the last row of "listRay" with empty items (or adds one empty row), then the list is refreshed
    /// </summary>
    private void FillListRay() {
      // Pads to a whole number of rows; with three columns, 7 strings gain 2 blanks to make 9. An
      // empty route becomes one blank row so the list is never empty.
      if (strWay.Count > 0) {
        while (strWay.Count % listRay.ColumnsNumber != 0)
          strWay.Add("   ");
      }
      else {
        for (int k = 0; k < listRay.ColumnsNumber; k++)
          strWay.Add("   ");
      }
      listRay.RenewText(strWay.ToArray());
    }
    #endregion // Geometric methods with ray
    #region UI - Menu - Handlers

    #region all
    private void OnContextMenuChanged(object sender, EventArgs e) {
      // Fires both when OnMouseDown clears the menu and when OnMouseUp assigns one; only an
      // assigned menu is shown, after any open tuning form is closed.
      if (ContextMenuStrip != null) {
        CloseTuningForms();
        ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
      }
    }
    private void CloseTuningForms() {
      listParams.CloseTuningForm();
      listRay.CloseTuningForm();
      info.CloseTuningForm();
    }
    #endregion //all

    #region Glass
    private void Click_miColor_Glass(object sender, EventArgs e) {
      ColorDialog cd = new ColorDialog();
      cd.Color = m_glass.Color;
      if (cd.ShowDialog() == DialogResult.OK) {
        m_glass.Color = cd.Color;
        Invalidate();
      }
    }
    #endregion // Glass
    #region ListView_Gr (2 kinds - "listParams" and "listRay")
    private void Click_miModify_ListView(object sender, EventArgs e) {
        // ptMouse_Up places the tuning form where the right button was released; ParamsChanged
        // repaints the window when the list reports changes.
        listPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
    }
    private void ParamsChanged(object sender, EventArgs ea) {
      Invalidate();
    }
    private void Click_miDefaultView_ListView(object sender, EventArgs e) {
        // IDs tell which list the menu was opened on; the chosen list is rebuilt in place at its
        // current location. RayRoute refills a rebuilt listRay, and RenewMover registers the new
        // instance.
        if (listPressed.ID == listParams.ID)
          ListParams_default_view(listParams.Location);
        else
          ListRay_default_view(listRay.Location);
        RayRoute();
        RenewMover();
    }
    #endregion // ListView_Gr
    #region Comment - to ListView_GR
    private void Click_miFont_Cmnt(object sender, EventArgs e) {
      FontDialog fntdlg = new FontDialog();
      // cmntPressed was set in OnMouseDown; the comment menu is only assigned when a
      // Comment_ToRectangle was released, so it is not null here.
      fntdlg.Font = cmntPressed.Font;
      if (fntdlg.ShowDialog() == DialogResult.OK) {
        cmntPressed.Font = fntdlg.Font;
        Invalidate();
      }
    }
    private void Click_miColor_Cmnt(object sender, EventArgs e) {
      ColorDialog cd = new ColorDialog();
      cd.Color = cmntPressed.Color;
      if (cd.ShowDialog() == DialogResult.OK) {
        cmntPressed.Color = cd.Color;
        Invalidate();
      }
    }
    #endregion //Common - to ListView_GR

    #region Flashlight
    private void Opening_menuOnFlashlight(object sender, CancelEventArgs e) {
      // Check marks come from the flashlight's current state each time the menu opens, so they are
      // never stale.
      ToolStripItemCollection itmsFlashlight = menuOnFlashlight.Items;
      (itmsFlashlight["miHor_Flashlight"] as ToolStripMenuItem).Checked = m_source.Horizontal;
      (itmsFlashlight["miVer_Flashlight"] as ToolStripMenuItem).Checked = m_source.Vertical;
    }
    private void Click_miSetPosition_Flashlight(object sender, EventArgs e) {
      PointF ptCurrentCenter = m_source.RaySource;
      // The new point is limited to at least 30 px inside each client edge, and fractional
      // coordinates are rounded only for placing the dialog.
      Form_Set_Position fsp = new Form_Set_Position(PointToScreen(Point.Round(ptCurrentCenter)),
                              "Set position", ptCurrentCenter,
                              30, ClientRectangle.Width - 30,30, ClientRectangle.Height - 30, "F2");
      if (DialogResult.OK == fsp.ShowDialog()) {
        m_source.RaySource = fsp.NewValue;
        CheckProposedConfiguration();
      }
    }
    private void CheckProposedConfiguration() {
      // ForcedRelocation acts on mover.ReleasedSource, which is the flashlight here because this
      // menu is assigned only after a flashlight release. An overlapping change is undone before
      // the ray is rerouted and the warning shown.
      bool bOverlapping = ForcedRelocation();
      RayRoute();
      RenewMover();
      if (bOverlapping)
        MessageBox.Show("Operation is blocked because of the overlapping", "Not allowed at this point", 
                         MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

    }
    private void Click_miSetAngle_Degree(object sender, EventArgs e) {
      // The angle is edited in degrees within [-180, 180] and shown with three decimals.
      Form_Set_Value fsp = new Form_Set_Value(PointToScreen(ptMouse_Up), "Set angle (degrees)",
                                              m_source.Angle_Degree, -180, 180, "F3", "From [-180, 180] range");
      if (DialogResult.OK == fsp.ShowDialog()) {
        m_source.Angle_Degree = fsp.NewValue;
        CheckProposedConfiguration();
      }
    }
    private void Click_miHor_Flashlight(object sender, EventArgs e) {
      m_source.Horizontal = true;
      CheckProposedConfiguration();
    }
    private void Click_miVer_Flashlight(object sender, EventArgs e) {
      m_source.Vertical = true;
      CheckProposedConfiguration();
    }

    #endregion // Common - to Flashlight

    #region Info
    private void Click_miModify_Info(object sender, EventArgs e) {
      info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
    }
    #endregion // Info

    #region empty - click "miShowGrid" at first
    private void Opening_menuOnEmpty(object sender, CancelEventArgs e) {
      ToolStripItemCollection itmc = menuOnEmpty.Items;
      (itmc["miShowGrid"] as ToolStripMenuItem).Checked = bShowGrid;
      // Grid pen is greyed out whenever the grid is hidden.
      itmc["miGridPen"].Enabled = bShowGrid;
    }
    private void Click_miFont(object sender, EventArgs e) {
      FontDialog fntdlg = new FontDialog();
      fntdlg.Font = fntSelected;
      if (fntdlg.ShowDialog() == DialogResult.OK) {
        fntSelected = fntdlg.Font;
        // Only listRay and info take the new font; it is also kept in fntSelected for saving and
        // for lists built later.
        listRay.Font = fntSelected;
        info.Font = fntSelected;
        Invalidate();
      }
    }
    private void Click_miShowGrid(object sender, EventArgs e) {
      bShowGrid = !bShowGrid;
      Invalidate();
    }
    private void Click_miGridPen(object sender, EventArgs e) {
      Form_Tuning_Grid fdlg = new Form_Tuning_Grid(PointToScreen(ptMouse_Up), penGrid);
      if (fdlg.ShowDialog() == DialogResult.OK) {
        // Only colour and dash style are copied into the existing pen; its width is left
        // unchanged.
        penGrid.Color = fdlg.Pen.Color;
        penGrid.DashStyle = fdlg.Pen.DashStyle;
        Invalidate();
      }
    }
    private void DropDownOpening_miRayWidth(object sender, EventArgs e) {
      ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
      ToolStripItemCollection col = tsmi.DropDownItems;
      (col[0] as ToolStripMenuItem).Checked = (int)penRay.Width == 1;
      (col[1] as ToolStripMenuItem).Checked = (int)penRay.Width == 2;
    }
    private void Click_miRayWidth_1(object sender, EventArgs e) {
      penRay.Width = 1;
      Invalidate();
    }
    private void Click_miRayWidth_2(object sender, EventArgs e) {
      penRay.Width = 2;
      Invalidate();
    }
    private void Click_miDefaultView(object sender, EventArgs e) {
      // Rebuilds every object at default positions, so the ray must be rerouted and the mover
      // refilled with the new instances.
      DefaultView();
      RayRoute();
      RenewMover();
    }
    #endregion // empty

    #endregion // UI - Menu - Handlers
    /// <summary>
    /// Before closing the file, the current program settings are saved into registry
    /// </summary>
    private void SaveIntoRegistry() {
      // The key is per user: the main form's key name plus "Form_AirGlass". Any exception is
      // swallowed, and the key is closed in finally.
      string strRegKeyGraph = Form_Main.strRegKey + strAddRegKey;
      Microsoft.Win32.RegistryKey regKey = null;
      try {
        regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strRegKeyGraph);
        if (regKey != null) {
          // Item order fixes the restore indices: 0 version, 1 and 2 client size, 3 to 5 font, 6
          // ray width, 7 grid flag, 8 to 13 grid pen (ARGB, width, dash style).
          regKey.SetValue(nameMain, new string[] {
            m_version.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString(),
            fntSelected.Name.ToString(), fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString(),
            penRay.Width.ToString(), bShowGrid.ToString(), penGrid.Color.A.ToString(),   // fld-9
            penGrid.Color.R.ToString(), penGrid.Color.G.ToString(), penGrid.Color.B.ToString(), // fld-12
            penGrid.Width.ToString(), ((int)penGrid.DashStyle).ToString()}, // fld-14
          Microsoft.Win32.RegistryValueKind.MultiString);
          info.IntoRegistry(regKey, "Info");
          m_glass.IntoRegistry(regKey, "glass");
          m_source.IntoRegistry(regKey, "source");
          listParams.IntoRegistry(regKey, "listParams");
          listRay.IntoRegistry(regKey, "listRay");
        }
      }
      catch { }
      finally {
        if (regKey != null)
          regKey.Close();
      }
    }
    /// <summary>
    /// In case the deserialization is successful the flag "bRestored" is set to <c>true</c>
    /// </summary>
    private void RestoreFromRegistry() {
      string strRegKeyGraph = Form_Main.strRegKey + strAddRegKey;
      Microsoft.Win32.RegistryKey regKey = null;
      try {
        regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegKeyGraph);
        if (regKey != null) {
          string[] strsSerPars = regKey.GetValue(nameMain) as string[];
          // The record is used only when it has exactly 14 items and its version matches;
          // otherwise bRestored stays false and OnLoad builds the default view.
          if (strsSerPars != null && strsSerPars.Length == 14 && Convert.ToInt32(strsSerPars[0]) == m_version)
          {
            ClientSize = Auxi_Convert.ToSize(strsSerPars, 1);
            fntSelected = Auxi_Convert.ToFont(strsSerPars, 3) ?? fntSelected;
            // Ray width is clamped into [1, 2], the range the ray width menu offers.
            penRay.Width = Math.Min(Math.Max(1, Convert.ToSingle(strsSerPars[6])), 2);
            bShowGrid = Convert.ToBoolean(strsSerPars[7]);
            penGrid = Auxi_Convert.ToPen(strsSerPars, 8) ?? penGrid;

            info = Info_Resizable.FromRegistry(this, mover, regKey, "Info");
            m_glass = GlassRect.FromRegistry(this, mover, regKey, "glass");
            m_source = Flashlight.FromRegistry(this, mover, regKey, "source");
            listParams = ListView_GR.FromRegistry(this, mover, regKey, "listParams");
            listRay = ListView_GR.FromRegistry(this, mover, regKey, "listRay");
            // If any object fails to load, bRestored stays false, so OnLoad's DefaultView replaces
            // whatever was partly restored; parse errors end in the empty catch with the same
            // result.
            if (fntSelected == null || penGrid == null || info == null || m_glass == null || m_source == null 
              || listParams == null || listRay == null)
              return;
            bRestored = true;
          }
        }
      }
      catch { }
      finally {
        if (regKey != null)
          regKey.Close();
      }
    }
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container, which owns the context menus.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Builds the context menus and connects them and the form's load, paint, mouse and closing
    /// events to the handlers above. Double buffering is turned on for the constant repaints during
    /// drags.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.menuOnGlass = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miColor_Glass = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnFlashlight = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miSetPosition_Flashlight = new System.Windows.Forms.ToolStripMenuItem();
      this.miSetAngle_Degree = new System.Windows.Forms.ToolStripMenuItem();
      this.miHor_Flashlight = new System.Windows.Forms.ToolStripMenuItem();
      this.miVer_Flashlight = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnListView = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_ListView = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.miDefaultView_ListView = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
      this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miFont = new System.Windows.Forms.ToolStripMenuItem();
      this.miShowGrid = new System.Windows.Forms.ToolStripMenuItem();
      this.miGridPen = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.miRayWidth = new System.Windows.Forms.ToolStripMenuItem();
      this.miRayWidth_1 = new System.Windows.Forms.ToolStripMenuItem();
      this.miRayWidth_2 = new System.Windows.Forms.ToolStripMenuItem();
      this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnGlass.SuspendLayout();
      this.menuOnFlashlight.SuspendLayout();
      this.menuOnListView.SuspendLayout();
      this.menuOnComment.SuspendLayout();
      this.menuOnInfo.SuspendLayout();
      this.menuOnEmpty.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuOnGlass
      // 
      this.menuOnGlass.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miColor_Glass});
      this.menuOnGlass.Name = "menuOnGlass";
      this.menuOnGlass.ShowImageMargin = false;
      this.menuOnGlass.Size = new System.Drawing.Size(114, 26);
      // 
      // miColor_Glass
      // 
      this.miColor_Glass.Name = "miColor_Glass";
      this.miColor_Glass.Size = new System.Drawing.Size(113, 22);
      this.miColor_Glass.Text = "Color...";
      this.miColor_Glass.Click += new System.EventHandler(this.Click_miColor_Glass);
      // 
      // menuOnFlashlight
      // 
      this.menuOnFlashlight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSetPosition_Flashlight,
            this.miSetAngle_Degree,
            this.miHor_Flashlight,
            this.miVer_Flashlight});
      this.menuOnFlashlight.Name = "menuOnFlashlight";
      this.menuOnFlashlight.Size = new System.Drawing.Size(236, 92);
      this.menuOnFlashlight.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnFlashlight);
      // 
      // miSetPosition_Flashlight
      // 
      this.miSetPosition_Flashlight.Name = "miSetPosition_Flashlight";
      this.miSetPosition_Flashlight.Size = new System.Drawing.Size(235, 22);
      this.miSetPosition_Flashlight.Text = "Set position...";
      this.miSetPosition_Flashlight.Click += new System.EventHandler(this.Click_miSetPosition_Flashlight);
      // 
      // miSetAngle_Degree
      // 
      this.miSetAngle_Degree.Name = "miSetAngle_Degree";
      this.miSetAngle_Degree.Size = new System.Drawing.Size(235, 22);
      this.miSetAngle_Degree.Text = "Set angle (degrees)...";
      this.miSetAngle_Degree.Click += new System.EventHandler(this.Click_miSetAngle_Degree);
      // 
      // miHor_Flashlight
      // 
      this.miHor_Flashlight.Name = "miHor_Flashlight";
      this.miHor_Flashlight.Size = new System.Drawing.Size(235, 22);
      this.miHor_Flashlight.Text = "Horizontal";
      this.miHor_Flashlight.Click += new System.EventHandler(this.Click_miHor_Flashlight);
      // 
      // miVer_Flashlight
      // 
      this.miVer_Flashlight.Name = "miVer_Flashlight";
      this.miVer_Flashlight.Size = new System.Drawing.Size(235, 22);
      this.miVer_Flashlight.Text = "Vertical";
      this.miVer_Flashlight.Click += new System.EventHandler(this.Click_miVer_Flashlight);
      // 
      // menuOnListView
      // 
      this.menuOnListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_ListView,
            this.toolStripSeparator1,
            this.miDefaultView_ListView});
      this.menuOnListView.Name = "menuOnListView";
      this.menuOnListView.ShowImageMargin = false;
      this.menuOnListView.Size = new System.Drawing.Size(179, 54);
      // 
      // miModify_ListView
      // 
      this.miModify_ListView.Name = "miModify_ListView";
      this.miModify_ListView.Size = new System.Drawing.Size(178, 22);
      this.miModify_ListView.Text = "Modify...";
      this.miModify_ListView.Click += new System.EventHandler(this.Click_miModify_ListView);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
      // 
      // miDefaultView_ListView
      // 
      this.miDefaultView_ListView.Name = "miDefaultView_ListView";
      this.miDefaultView_ListView.Size = new System.Drawing.Size(178, 22);
      this.miDefaultView_ListView.Text = "Default view (list)";
      this.miDefaultView_ListView.Click += new System.EventHandler(this.Click_miDefaultView_ListView);
      // 
      // menuOnComment
      // 
      this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
      this.miFont_Cmnt,
      this.miColor_Cmnt});
      this.menuOnComment.Name = "menuOnComment";
      this.menuOnComment.ShowImageMargin = false;
      this.menuOnComment.Size = new System.Drawing.Size(114, 48);
      // 
      // miFont_Cmnt
      // 
      this.miFont_Cmnt.Name = "miFont_Cmnt";
      this.miFont_Cmnt.Size = new System.Drawing.Size(113, 22);
      this.miFont_Cmnt.Text = "Font...";
      this.miFont_Cmnt.Click += new System.EventHandler(this.Click_miFont_Cmnt);
      // 
      // miColor_Cmnt
      // 
      this.miColor_Cmnt.Name = "miColor_Cmnt";
      this.miColor_Cmnt.Size = new System.Drawing.Size(113, 22);
      this.miColor_Cmnt.Text = "Color...";
      this.miColor_Cmnt.Click += new System.EventHandler(this.Click_miColor_Cmnt);
      // 
      // menuOnInfo
      // 
      this.menuOnInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Info});
      this.menuOnInfo.Name = "menuOnInfo";
      this.menuOnInfo.ShowImageMargin = false;
      this.menuOnInfo.Size = new System.Drawing.Size(125, 26);
      // 
      // miModify_Info
      // 
      this.miModify_Info.Name = "miModify_Info";
      this.miModify_Info.Size = new System.Drawing.Size(124, 22);
      this.miModify_Info.Text = "Modify...";
      this.miModify_Info.Click += new System.EventHandler(this.Click_miModify_Info);
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.miShowGrid,
            this.miGridPen,
            this.miRayWidth,
            this.toolStripSeparator2,
            this.miDefaultView});
      this.menuOnEmpty.Name = "menuOnEmpty";
      this.menuOnEmpty.ShowCheckMargin = true;
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new System.Drawing.Size(171, 142);
      this.menuOnEmpty.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnEmpty);
      // 
      // miFont
      // 
      this.miFont.Name = "miFont";
      this.miFont.Size = new System.Drawing.Size(170, 22);
      this.miFont.Text = "Font...";
      this.miFont.Click += new System.EventHandler(this.Click_miFont);
      // 
      // miShowGrid
      // 
      this.miShowGrid.Name = "miShowGrid";
      this.miShowGrid.Size = new System.Drawing.Size(170, 22);
      this.miShowGrid.Text = "Show grid";
      this.miShowGrid.Click += new System.EventHandler(this.Click_miShowGrid);
      // 
      // miGridPen
      // 
      this.miGridPen.Name = "miGridPen";
      this.miGridPen.Size = new System.Drawing.Size(170, 22);
      this.miGridPen.Text = "Grid pen...";
      this.miGridPen.Click += new System.EventHandler(this.Click_miGridPen);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(167, 6);
      // 
      // miRayWidth
      // 
      this.miRayWidth.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRayWidth_1,
            this.miRayWidth_2});
      this.miRayWidth.Name = "miRayWidth";
      this.miRayWidth.Size = new System.Drawing.Size(170, 22);
      this.miRayWidth.Text = "Ray width";
      this.miRayWidth.DropDownOpening += new System.EventHandler(this.DropDownOpening_miRayWidth);
      // 
      // miRayWidth_1
      // 
      this.miRayWidth_1.Name = "miRayWidth_1";
      this.miRayWidth_1.Size = new System.Drawing.Size(104, 22);
      this.miRayWidth_1.Text = " 1";
      this.miRayWidth_1.Click += new System.EventHandler(this.Click_miRayWidth_1);
      // 
      // miRayWidth_2
      // 
      this.miRayWidth_2.Name = "miRayWidth_2";
      this.miRayWidth_2.Size = new System.Drawing.Size(104, 22);
      this.miRayWidth_2.Text = " 2";
      this.miRayWidth_2.Click += new System.EventHandler(this.Click_miRayWidth_2);
      // 
      // miDefaultView
      // 
      this.miDefaultView.Name = "miDefaultView";
      this.miDefaultView.Size = new System.Drawing.Size(170, 22);
      this.miDefaultView.Text = "Default view";
      this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);
      // 
      // Form_AirGlass
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(628, 487);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_AirGlass";
      this.ShowIcon = false;
      this.Text = "Ray through glass";
      this.Load += new System.EventHandler(this.OnLoad);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
      this.menuOnGlass.ResumeLayout(false);
      this.menuOnFlashlight.ResumeLayout(false);
      this.menuOnListView.ResumeLayout(false);
      this.menuOnComment.ResumeLayout(false);
      this.menuOnInfo.ResumeLayout(false);
      this.menuOnEmpty.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}

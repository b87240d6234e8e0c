/*
 * Shows a light ray from a draggable source hitting a circular droplet, where it refracts on
 * entry, reflects once inside and refracts out again, traced separately for a red and a blue index
 * of refraction. The Mover handles catching and dragging of the circle, source, two lists and info
 * panel, and every move re-runs AllRoutes, which refreshes the object list and rebuilds both point
 * lists through RayRoute. A release that puts the source outline inside the circle is undone by
 * ForbiddenPlacement. OnLoad first tries the saved layout under the current user's registry and
 * falls back to DefaultView, then fills the routes and the Mover; closing saves everything back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
  public class Form_Droplet_Dispersion : Form
  {
    private const string strAddRegKey = "Form_Droplet_Dispersion";
    /// <summary>
    /// Saved as the first string of the settings array; RestoreFromRegistry ignores data whose
    /// first string differs, so changing this number discards every previously saved layout.
    /// </summary>
    int m_version = 817;
    /// <summary>
    /// Name of the multi-string registry value that holds the form-level settings.
    /// </summary>
    private const string nameMain = "MainParams";
    /// <summary>
    /// Drawn last over the first blue segment; both rays share the source point and angle, so this
    /// white line covers the common incoming part of both.
    /// </summary>
    Pen penSource = new Pen(Color.White, 2f);
    Pen penRed = new Pen(Color.Red); 
    Pen penBlue = new Pen(Color.Blue);
    /// <summary>
    /// Air and the two water indices are handed to every OpticalBorder; the blue value is slightly
    /// higher, so the blue ray bends more at each refraction.
    /// </summary>
    double indexRefraction_Air = 1.0003;
    double indexRefraction_Water_Red = 1.33;
    double indexRefraction_Water_Blue = 1.341;
    bool bShowGrid = true;
    Pen penGrid = new Pen(Color.DarkGray);
    /// <summary>
    /// Points of each ray in drawing order; OnPaint draws nothing while either list has fewer than
    /// two points, which is how OnMouseMove hides the rays.
    /// </summary>
    List<PointF> ptsRay_Red = new List<PointF>();
    List<PointF> ptsRay_Blue = new List<PointF>();
    Mover mover;
    /// <summary>
    /// Stays false until OnLoad ends, so RenewMover does not invalidate during startup.
    /// </summary>
    bool bAfterInit = false;
    /// <summary>
    /// Set only when every restored object and setting came back non-null; otherwise OnLoad builds
    /// the default view.
    /// </summary>
    bool bRestored = false;
    
    string txtInfo =
    "Only two rays are shown in this example: red and blue." + "\n" +
    "The red - violet pair has slightly bigger deviation," + "\n" +
    "but the red - blue pair is better for visualization." + "\n" +
    "Menu can be called at any place." + "\n";

    #region Windows Form Designer generated code

    private IContainer components = null;
    private ContextMenuStrip menuOnCircle;
    private ToolStripMenuItem miColor_Circle;
    private ContextMenuStrip menuOnListView;
    private ToolStripMenuItem miModify_ListView;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem miDefaultView_ListView;
    private ContextMenuStrip menuOnComment;
    private ToolStripMenuItem miFont_Cmnt;
    private ToolStripMenuItem miColor_Cmnt;
    private ContextMenuStrip menuOnFlashlight;
    private ToolStripMenuItem miSetAngle_Flashlight;
    private ToolStripMenuItem miHor_Flashlight;
    private ToolStripMenuItem miVer_Flashlight;
    private ContextMenuStrip menuOnInfo;
    private ToolStripMenuItem miModify_Info;
    private ContextMenuStrip menuOnEmpty;
    private ToolStripMenuItem miFont;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItem miDefaultView;
    private ToolStripMenuItem miShowGrid;
    private ToolStripMenuItem miGridPen;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      this.menuOnCircle = new ContextMenuStrip(this.components);
      this.miColor_Circle = new ToolStripMenuItem();
      this.menuOnListView = new ContextMenuStrip(this.components);
      this.miModify_ListView = new ToolStripMenuItem();
      this.toolStripSeparator3 = new ToolStripSeparator();
      this.miDefaultView_ListView = new ToolStripMenuItem();
      this.menuOnComment = new ContextMenuStrip(this.components);
      this.miFont_Cmnt = new ToolStripMenuItem();
      this.miColor_Cmnt = new ToolStripMenuItem();
      this.menuOnFlashlight = new ContextMenuStrip(this.components);
      this.miSetAngle_Flashlight = new ToolStripMenuItem();
      this.miHor_Flashlight = new ToolStripMenuItem();
      this.miVer_Flashlight = new ToolStripMenuItem();
      this.menuOnInfo = new ContextMenuStrip(this.components);
      this.miModify_Info = new ToolStripMenuItem();
      this.menuOnEmpty = new ContextMenuStrip(this.components);
      this.miFont = new ToolStripMenuItem();
      this.miShowGrid = new ToolStripMenuItem();
      this.miGridPen = new ToolStripMenuItem();
      this.toolStripSeparator4 = new ToolStripSeparator();
      this.miDefaultView = new ToolStripMenuItem();
      this.menuOnCircle.SuspendLayout();
      this.menuOnListView.SuspendLayout();
      this.menuOnComment.SuspendLayout();
      this.menuOnFlashlight.SuspendLayout();
      this.menuOnInfo.SuspendLayout();
      this.menuOnEmpty.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuOnCircle
      // 
      this.menuOnCircle.Items.AddRange(new ToolStripItem[] {
        this.miColor_Circle });
      this.menuOnCircle.Name = "menuOnPrism";
      this.menuOnCircle.ShowImageMargin = false;
      this.menuOnCircle.Size = new Size(114, 26);
      // 
      // miColor_Circle
      // 
      this.miColor_Circle.Name = "miColor_Circle";
      this.miColor_Circle.Size = new Size(113, 22);
      this.miColor_Circle.Text = "Color...";
      this.miColor_Circle.Click += new EventHandler(this.Click_miColor_Circle);
      // 
      // menuOnListView
      // 
      this.menuOnListView.Items.AddRange(new ToolStripItem[] {
        this.miModify_ListView,
        this.toolStripSeparator3,
        this.miDefaultView_ListView });
      this.menuOnListView.Name = "menuOnListView";
      this.menuOnListView.ShowImageMargin = false;
      this.menuOnListView.Size = new Size(179, 54);
      // 
      // miModify_ListView
      // 
      this.miModify_ListView.Name = "miModify_ListView";
      this.miModify_ListView.Size = new Size(178, 22);
      this.miModify_ListView.Text = "Modify...";
      this.miModify_ListView.Click += new EventHandler(this.Click_miModify_ListView);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new Size(175, 6);
      // 
      // miDefaultView_ListView
      // 
      this.miDefaultView_ListView.Name = "miDefaultView_ListView";
      this.miDefaultView_ListView.Size = new Size(178, 22);
      this.miDefaultView_ListView.Text = "Default view (list)";
      this.miDefaultView_ListView.Click += new EventHandler(this.Click_miDefaultView_ListView);
      // 
      // menuOnComment
      // 
      this.menuOnComment.Items.AddRange(new ToolStripItem[] {
        this.miFont_Cmnt,
        this.miColor_Cmnt });
      this.menuOnComment.Name = "menuOnComment";
      this.menuOnComment.ShowImageMargin = false;
      this.menuOnComment.Size = new Size(114, 48);
      // 
      // miFont_Cmnt
      // 
      this.miFont_Cmnt.Name = "miFont_Cmnt";
      this.miFont_Cmnt.Size = new Size(113, 22);
      this.miFont_Cmnt.Text = "Font...";
      this.miFont_Cmnt.Click += new EventHandler(this.Click_miFont_Cmnt);
      // 
      // miColor_Cmnt
      // 
      this.miColor_Cmnt.Name = "miColor_Cmnt";
      this.miColor_Cmnt.Size = new Size(113, 22);
      this.miColor_Cmnt.Text = "Color...";
      this.miColor_Cmnt.Click += new EventHandler(this.Click_miColor_Cmnt);
      // 
      // menuOnFlashlight
      // 
      this.menuOnFlashlight.Items.AddRange(new ToolStripItem[] {
        this.miSetAngle_Flashlight,
        this.miHor_Flashlight,
        this.miVer_Flashlight });
      this.menuOnFlashlight.Name = "menuOnFlashlight";
      this.menuOnFlashlight.Size = new Size(236, 70);
      this.menuOnFlashlight.Opening += new CancelEventHandler(this.Opening_menuOnFlashlight);
      // 
      // miSetAngle_Flashlight
      // 
      this.miSetAngle_Flashlight.Name = "miSetAngle_Flashlight";
      this.miSetAngle_Flashlight.Size = new Size(235, 22);
      this.miSetAngle_Flashlight.Text = "Set angle (degrees)...";
      this.miSetAngle_Flashlight.Click += new EventHandler(this.Click_miSetAngle_Flashlight);
      // 
      // miHor_Flashlight
      // 
      this.miHor_Flashlight.Name = "miHor_Flashlight";
      this.miHor_Flashlight.Size = new Size(235, 22);
      this.miHor_Flashlight.Text = "Horizontal";
      this.miHor_Flashlight.Click += new EventHandler(this.Click_miHor_Flashlight);
      // 
      // miVer_Flashlight
      // 
      this.miVer_Flashlight.Name = "miVer_Flashlight";
      this.miVer_Flashlight.Size = new Size(235, 22);
      this.miVer_Flashlight.Text = "Vertical";
      this.miVer_Flashlight.Click += new EventHandler(this.Click_miVer_Flashlight);
      // 
      // menuOnInfo
      // 
      this.menuOnInfo.Items.AddRange(new ToolStripItem[] {
        this.miModify_Info });
      this.menuOnInfo.Name = "menuOnInfo";
      this.menuOnInfo.ShowImageMargin = false;
      this.menuOnInfo.Size = new Size(125, 26);
      // 
      // miModify_Info
      // 
      this.miModify_Info.Name = "miModify_Info";
      this.miModify_Info.Size = new Size(124, 22);
      this.miModify_Info.Text = "Modify...";
      this.miModify_Info.Click += new EventHandler(this.Click_miModify_Info);
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange(new ToolStripItem[] {
        this.miFont,
        this.miShowGrid,
        this.miGridPen,
        this.toolStripSeparator4,
        this.miDefaultView });
      this.menuOnEmpty.Name = "menuOnEmpty";
      this.menuOnEmpty.ShowCheckMargin = true;
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new Size(171, 98);
      this.menuOnEmpty.Opening += new CancelEventHandler(this.Opening_menuOnEmpty);
      // 
      // miFont
      // 
      this.miFont.Name = "miFont";
      this.miFont.Size = new Size(170, 22);
      this.miFont.Text = "Font...";
      this.miFont.Click += new EventHandler(this.Click_miFont);
      // 
      // miShowGrid
      // 
      this.miShowGrid.Name = "miShowGrid";
      this.miShowGrid.Size = new Size(170, 22);
      this.miShowGrid.Text = "Show grid";
      this.miShowGrid.Click += new EventHandler(this.Click_miShowGrid);
      // 
      // miGridPen
      // 
      this.miGridPen.Name = "miGridPen";
      this.miGridPen.Size = new Size(170, 22);
      this.miGridPen.Text = "Grid pen...";
      this.miGridPen.Click += new EventHandler(this.Click_miGridPen);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new Size(167, 6);
      // 
      // miDefaultView
      // 
      this.miDefaultView.Name = "miDefaultView";
      this.miDefaultView.Size = new Size(170, 22);
      this.miDefaultView.Text = "Default view";
      this.miDefaultView.Click += new EventHandler(this.Click_miDefaultView);
      // 
      // Form_Droplet_Dispersion
      // 
      this.AutoScaleDimensions = new SizeF(8F, 16F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(774, 478);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_Droplet_Dispersion";
      this.ShowIcon = false;
      this.Text = "Dispersion in droplet";
      this.Load += new EventHandler(this.OnLoad);
      this.MouseUp += new MouseEventHandler(this.OnMouseUp);
      this.Paint += new PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new MouseEventHandler(this.OnMouseMove);
      this.menuOnCircle.ResumeLayout(false);
      this.menuOnListView.ResumeLayout(false);
      this.menuOnComment.ResumeLayout(false);
      this.menuOnFlashlight.ResumeLayout(false);
      this.menuOnInfo.ResumeLayout(false);
      this.menuOnEmpty.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    public Form_Droplet_Dispersion()
    {
      // Initialization
      InitializeComponent();
      // The Mover must exist before DefaultView or RestoreFromRegistry, because every graphical
      // object is built with it.
      mover = new Mover(this);
      // The form font is the starting default; a restored font may replace it.
      fntSelected = Font;
    }
    //=========================
    private void OnLoad(object sender, EventArgs e)
    {
      // Restore has to run first; only if it fails do the objects get their default positions.
      RestoreFromRegistry();
      if (!bRestored) {
        DefaultView();
      }
      // Routes are computed before RenewMover so the lists already hold ray values when they
      // become movable.
      AllRoutes();
      RenewMover();
      bAfterInit = true;
    }
    //=========================
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
      // Open tuning forms are closed before the lists and info are saved.
      CloseTuningForms();
      SaveIntoRegistry();
    }
    //==========================
    private void DefaultView()
    {
      // Info
      info = new Info_Resizable(this, mover, new PointF(20f, 20f), txtInfo, fntSelected);
      // Info panel at (20, 20) with the explanatory text.
      info.BackColor = Color.LightYellow;

      // Circle
      m_circle = new Circle_Unicolored(this, mover, new PointF(300f, 300f), 140f, Color.LightCyan);
      // The circle is fixed in orientation and does not show its angle or radius markers.
      m_circle.Rotatable = false;
      m_circle.ShowAngleRadius = false;

      // Flashlight
      m_source = new Flashlight(
        this, 
        mover, 
        new PointF(m_circle.RectAround.Left - 40f, m_circle.RectAround.Top + 20f), 
        0
      );
      
      // Lists start 40 px right of the info panel or 100 px right of the circle, whichever is
      // farther to the right.
      float x_Right = Math.Max(info.Right + 40f, m_circle.RectAround.Right + 100f);

      // List
      ListObjects_default_view(new PointF(x_Right, 20f));

      // List
      ListRays_default_view(new PointF(x_Right, listObjects.Bottom + 50f));

      // Form size
      ClientSize = Size.Round(new SizeF(
        Math.Max(listRays.Right, listObjects.Right) + 20f,
        Math.Max(m_circle.RectAround.Bottom + 100f, listRays.Bottom + 30f)));
    }
    //==========================
    private void ListObjects_default_view(PointF ptLT)
    {
      // Two header columns: names and values.
      string[] arTexts = { " Ray source and droplet", "   " };
      PointF pt = m_source.RaySource;
      double alpha = Auxi_Convert.RadianToDegree(m_source.Angle);
      // Name/value pairs in row order; rows 0 to 3 are rewritten by ListObjects_Update, while the
      // three index rows keep these values.
      string[] arParams = {
        "Source point", Auxi_Convert.PointToStr(pt),
        "Source angle", alpha.ToString("F2"),
        "Circle center", Auxi_Convert.PointToStr(m_circle.Center),
        "Circle radius", m_circle.Radius.ToString("F0"),
        "Index of refraction (air)", indexRefraction_Air.ToString("F4"),
        "Index of refraction (water, red color)", indexRefraction_Water_Red.ToString("F3"),
        "Index of refraction (water, blue color)", indexRefraction_Water_Blue.ToString("F3")
      };
      // Italic copy of the selected font, used for the header row.
      Font fntCommon = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints, FontStyle.Italic);
      
      listObjects = new ListView_GR(this, mover, new RectangleF(ptLT.X, ptLT.Y, 300f, 200f),
        arTexts, fntCommon, arParams, fntSelected);
      // With unlimited height, OptimalHeight can fit every row without scrolling.
      listObjects.MaximumHeightLimit = ListMaxHeight.Unlimited;
      listObjects.OptimalHeight();
      listObjects.OptimalWidth();
      listObjects.ShowVerGrid = true;
      listObjects.UnderlinedItems = new int[] { 1, 3 };
      listObjects.DefaultHeadTextColor = false;
      listObjects.HeadTextColor = Color.Blue;
    }
    //==========================
    private void ListObjects_Update()
    {
      // Subitem(row, column, text) writes into the value column; the rows must follow the order of
      // arParams in ListObjects_default_view.
      listObjects.Subitem(0, 1, Auxi_Convert.PointToStr(m_source.RaySource));
      listObjects.Subitem(1, 1, Auxi_Convert.RadianToDegree(m_source.Angle).ToString("F2"));
      listObjects.Subitem(2, 1, Auxi_Convert.PointToStr(m_circle.Center));
      listObjects.Subitem(3, 1, m_circle.Radius.ToString("F0"));
    }
    //==========================
    private void ListRays_default_view(PointF ptLT)
    {
      // Column 1 holds red values and column 2 blue values, matching the jCol arguments passed by
      // AllRoutes.
      string[] arTexts = { " Parameter\n (angles in degrees)", " Red ray", " Blue ray" };
      // Six rows left blank here; RayRoute fills or clears them for each color.
      string[] arParams = { 
        "Impact parameter", "  ", "  ",
        "Impact parameter / radius", "  ", "  ",
        "Angle of incidence", "  ", "  ",
        "Angle of refraction", "  ", "  ",
        "Angle of emerging ray", "  ", "  ",
        "Scattering angle", "  ", "  "
      };
      Font fntCommon = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints, FontStyle.Italic);
      
      listRays = new ListView_GR(this, mover, new RectangleF(ptLT.X, ptLT.Y, 300f, 200f),
        arTexts, fntCommon, arParams, fntSelected);
      listRays.MaximumHeightLimit = ListMaxHeight.Unlimited;
      listRays.OptimalHeight();
      listRays.OptimalWidth();
      listRays.ShowVerGrid = true;
      listRays.UnderlinedItems = new int[] { 2 };
      listRays.DefaultHeadTextColor = false;
      listRays.HeadTextColor = Color.Blue;

      // Comment
      Font fnt = Auxi_Common.FontZoomed(fntSelected, 1.1);
      // Green comment attached to the west side of the list, centered, 3 px away.
      listRays.SetComment(Side.W, SideAlignment.Center, 3f, "Two rays",
        fnt, 0, Color.Green);
      listRays.Comment.Rotatable = false;
    }
    //===================
    public void RenewMover()
    {
      // The Mover keeps references to objects, so after any object is recreated (default view,
      // restore, list reset) it must be cleared and refilled, or it would drag the discarded ones.
      mover.Clear();
      m_circle.IntoMover(mover, 0);
      m_source.IntoMover(mover, 0);
      listObjects.IntoMover(mover, 0);
      listRays.IntoMover(mover, 0);
      info.IntoMover(mover, 0);

      // Before load finishes, painting comes from the form's first show.
      if (bAfterInit) {
        Invalidate();
      }
    }
    //==================
    private void OnPaint(object sender, PaintEventArgs e)
    {
      Graphics g = e.Graphics;
      if (bShowGrid) {
        // Grid lines every 100 px in both directions.
        Auxi_Drawing.Grid(g, ClientRectangle, 100f, 100f, penGrid, true, fntSelected);
      }

      m_circle.Draw(g);
      m_source.Draw(g);

      // Red is drawn fully first and blue over it, so on the shared first segment only the white
      // source pen shows.
      if (ptsRay_Red.Count >= 2 && ptsRay_Blue.Count >= 2) {
        for (int j = 0; j < ptsRay_Red.Count - 1; j++) {
          g.DrawLine(Pens.Red, ptsRay_Red[j], ptsRay_Red[j + 1]);
        }
        for (int j = 0; j < ptsRay_Blue.Count - 1; j++) {
          g.DrawLine(Pens.Blue, ptsRay_Blue[j], ptsRay_Blue[j + 1]);
        }
        g.DrawLine(penSource, ptsRay_Blue[0], ptsRay_Blue[1]);
      }

      listObjects.Draw(g);
      listRays.Draw(g);
      info.Draw(g);
    }
    //==========================
    #region MOUSE_EVENTS

    Point ptMouse_Down;
    Point ptMouse_Up;
    Font fntSelected;
    Flashlight m_source;
    Circle_Unicolored m_circle;
    ListView_GR listObjects;
    ListView_GR listRays;
    ListView_GR listPressed;
    Comment_ToRectangle cmntPressed;
    Info_Resizable info;

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
      // Kept for the click-versus-drag test in OnMouseUp and as the screen position of any context
      // menu.
      ptMouse_Down = e.Location;

      // The caught object gets its own Press; the pressed list or comment is remembered because
      // later menu commands act on it.
      if (mover.Catch(e.Location, e.Button)) {
        GraphicalObject go = mover.CaughtSource;
        int id_Node = mover.CaughtNode;

        if (go is Circle_Unicolored) {
          m_circle.Press(e.Location, e.Button, id_Node);
        } else if (go is Flashlight) {
          m_source.Press(e.Location, e.Button, id_Node);
        } else if (go is ListView_GR) {
          listPressed = go as ListView_GR;
          listPressed.Press(e.Location, e.Button, id_Node);
        } else if (go is Comment_ToRectangle) {
          cmntPressed = go as Comment_ToRectangle;
          cmntPressed.Press(e.Location, e.Button, id_Node);
        } else if (go is Info_Resizable) {
          info.Press(e.Location, e.Button, id_Node);
        }
      }

      // Clearing the menu on every press lets the assignment in OnMouseUp change the property
      // again, which raises ContextMenuStripChanged and shows the menu.
      ContextMenuStrip = null;
    }
    //=================
    private void OnMouseUp(object sender, MouseEventArgs e)
    {
      ptMouse_Up = e.Location;
      // A release within 3 px of the press counts as a click; only clicks open context menus.
      double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
      int iWasObject, iWasNode;
      if (mover.Release(out iWasObject, out iWasNode)) {
        GraphicalObject go = mover.ReleasedSource;

        if (e.Button == MouseButtons.Left) {
          // After a drag, a rejected placement has already been undone inside ForbiddenPlacement,
          // so only the routes need recomputing.
          if (ForbiddenPlacement()) {
            AllRoutes();
            Invalidate();
            return;
          }
        } else if (e.Button == MouseButtons.Right) {
          if (ForbiddenPlacement()) {
            AllRoutes();
            Invalidate();
            return;
          }
          if (dist <= 3) {
            if (go is Circle_Unicolored) {
              ContextMenuStrip = menuOnCircle;
            } else if (go is ListView_GR) {
              ContextMenuStrip = menuOnListView;
            } else if (go is Comment_ToRectangle) {
              ContextMenuStrip = menuOnComment;
            } else if (go is Flashlight) {
              ContextMenuStrip = menuOnFlashlight;
            } else if (go is Info_Resizable) {
              ContextMenuStrip = menuOnInfo;
            }
          }
        }
      } else if (e.Button == MouseButtons.Right && dist <= 3) {
        ContextMenuStrip = menuOnEmpty;
      }
    }
    //===================
    private void OnMouseMove(object sender, MouseEventArgs e)
    {
      // Move returns true only when an object was dragged; with the source point at or inside the
      // circle radius no route is computed and both rays vanish.
      if (mover.Move(e.Location)) {
        if (Auxi_Geometry.Distance(m_source.RaySource, m_circle.Center) <= m_circle.Radius) {
          ptsRay_Red.Clear();
          ptsRay_Blue.Clear();
        } else {
          AllRoutes();
        }
        Invalidate();
      }
    }
    //==========================
    private void OnContextMenuChanged(object sender, EventArgs e)
    {
      // Fires on every assignment; the null set in OnMouseDown is skipped, and a real menu appears
      // at the press point.
      if (ContextMenuStrip != null) {
        CloseTuningForms();
        ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
      }
    }

    //---------------
    private void CloseTuningForms()
    {
      listObjects.CloseTuningForm();
      listRays.CloseTuningForm();
      info.CloseTuningForm();
    }
    //----------------
    public bool ForbiddenPlacement()
    {
      bool bForbidden = false;
      PointF[] arPtLoop = m_source.BorderLoop;
      GraphicalObject go = mover.ReleasedSource;
      for (var j = 0; j < arPtLoop.Length - 1; j++) {
        if (Auxi_Geometry.Distance(m_circle.Center, arPtLoop[j]) <= m_circle.Radius) {
          if (go is Flashlight) {
            m_source.RestorePosition();
          } else if (go is Circle_Unicolored) {
            m_circle.RestorePosition();
          }
          bForbidden = true;
          break;
        }
      }
      return bForbidden;
    }
    //----------------
    public void AllRoutes()
    {
      // Object values first, then red into column 1 and blue into column 2.
      ListObjects_Update();
      ptsRay_Red = RayRoute(indexRefraction_Water_Red, 1);
      ptsRay_Blue = RayRoute(indexRefraction_Water_Blue, 2);
    }
    //=========
    public List<PointF> RayRoute(double indexRefraction, int jCol)
    {
      Rectangle rect = ClientRectangle;
      PointF ptSt = m_source.RaySource;
      double alfa = m_source.Angle;
      // Width plus height exceeds the client diagonal, so a segment of this length always leaves
      // the visible area; for 774 × 478 it is 1252 px.
      double len = rect.Width + rect.Height;
      PointF cntr = m_circle.Center;
      float R = m_circle.Radius;

      float x_distance_inside = 70;
      OpticalBorder[] arBday = new OpticalBorder[3];
      List<PointF> pts = new List<PointF>();
      pts.Add(ptSt);
      PointF ptOut;

      PointF p1 = PointF.Empty, p2 = PointF.Empty, pt;
      double tau;

      // The ray
      ptOut = Auxi_Geometry.PointToPoint(ptSt, alfa, len);
      // Distance from the center to the ray segment; above R the ray misses the droplet.
      double distCenter = Auxi_Geometry.Distance_PointSegment(cntr, ptSt, ptOut);
      if (distCenter > R) {
        pts.Add(ptOut);
        listRays.Subitem(0, jCol, "  ");
        listRays.Subitem(1, jCol, "  ");
        listRays.Subitem(2, jCol, "  ");
        listRays.Subitem(3, jCol, "  ");
        listRays.Subitem(4, jCol, "  ");
        listRays.Subitem(5, jCol, "  ");
      } else {
        listRays.Subitem(0, jCol, distCenter.ToString("F2"));
        // Impact parameter relative to the radius, e.g. 70 / 140 gives 0.50.
        listRays.Subitem(1, jCol, (distCenter / R).ToString("F2"));

        // Border 0 and refraction
        Auxi_Geometry.Crossing_LineCircle(ptSt, ptOut, cntr, R, out p1, out p2);
        // Of the two line-circle crossings, the one nearer the source is the entry point.
        pt = Auxi_Geometry.Distance(ptSt, p1) < Auxi_Geometry.Distance(ptSt, p2) ? p1 : p2;
        pts.Add(pt);

        tau = m_circle.Tangent(pt);
        arBday[0] = new OpticalBorder("Border_0", pt, tau, x_distance_inside,
          indexRefraction_Air, indexRefraction);
        RayBorderInteraction inter = arBday[0].Interaction(ptSt, alfa, len);

        if (inter.InteractionType == InteractionType.Refraction) {
          listRays.Subitem(2, jCol, Auxi_Convert.RadianToDegree(arBday[0].Alpha).ToString("F2"));
          listRays.Subitem(3, jCol, Auxi_Convert.RadianToDegree(arBday[0].Beta).ToString("F2"));
          
          double alfa_In = inter.AngleOut;
          ptSt = pt;
          alfa = alfa_In;
          ptOut = Auxi_Geometry.PointToPoint(ptSt, alfa, len);

          // Border 1 and reflection
          Auxi_Geometry.Crossing_LineCircle(ptSt, ptOut, cntr, R, out p1, out p2);
          // Starting at the entry point, one crossing is that point itself, so the farther one is
          // the back wall.
          if (Auxi_Geometry.Distance(ptSt, p1) > Auxi_Geometry.Distance(ptSt, p2)) {
            pt = p1;
          } else {
            pt = p2;
          }
          pts.Add(pt);

          tau = m_circle.Tangent(pt);
          arBday[1] = new OpticalBorder("Border_1", pt, tau, x_distance_inside,
            indexRefraction_Air, indexRefraction);
          inter = arBday[1].Interaction(ptSt, alfa, len);

          if (inter.InteractionType == InteractionType.Refraction) {
            // Ray leaving through the back wall; this point is kept only until the reflected path
            // is found.
            ptOut = Auxi_Geometry.PointToPoint(pt, inter.AngleOut, len);
            pts.Add(ptOut);

            // The ray after reflection
            ptSt = pt;
            // The route continues along the internal reflection at the back wall.
            alfa = arBday[1].Alpha_Reflection;
            List<PointF> pts2 = new List<PointF>();
            pts2.Add(ptSt);
            ptOut = Auxi_Geometry.PointToPoint(ptSt, alfa, len);

            // Border 2 and refraction
            Auxi_Geometry.Crossing_LineCircle(ptSt, ptOut, cntr, R, out p1, out p2);
            // Again the far crossing, since the near one is the reflection point itself.
            pt = Auxi_Geometry.Distance(ptSt, p1) > Auxi_Geometry.Distance(ptSt, p2) ? p1 : p2;
            pts2.Add(pt);

            tau = m_circle.Tangent(pt);
            arBday[2] = new OpticalBorder("Border_2", pt, tau, x_distance_inside,
              indexRefraction_Air, indexRefraction);
            inter = arBday[2].Interaction(ptSt, alfa, len);

            if (inter.InteractionType == InteractionType.Refraction) {
              double alfa_Out = inter.AngleOut;
              listRays.Subitem(4, jCol, Auxi_Convert.RadianToDegree(alfa_Out).ToString("F2"));

              ptSt = pt;
              alfa = alfa_Out;
              ptOut = Auxi_Geometry.PointToPoint(ptSt, alfa, len);
              pts2.Add(ptOut);

              // Work out the points
              pts.RemoveAt(3);
              pts2.RemoveAt(0);
              pts.AddRange(pts2);

              // Work out the scattering angle
              PointF ptCr;
              // Incoming and outgoing lines meet at ptCr; the scattering angle is 180 minus the
              // angle between them there, e.g. 180 − 138 = 42.
              Auxi_Geometry.Line_Crossing(pts[0], pts[1], pts[3], pts[4], out ptCr);
              double alpha_scattered = 180d - 
                Auxi_Convert.RadianToDegree(Auxi_Geometry.AngleBetweenLines(pts[0], ptCr, pts[4]));
              listRays.Subitem(5, jCol, alpha_scattered.ToString("F2"));
            }
          }
        }
      }
      return pts;
    }
    //=======================
    #region COMMON_SUBMENUS
    //--------------
    private void Click_miColor_Circle(object sender, EventArgs e)
    {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = m_circle.Color;
      if (dlg.ShowDialog() == DialogResult.OK) {
        m_circle.Color = dlg.Color;
        Invalidate();
      }
    }
    //=======================
    private void Click_miModify_ListView(object sender, EventArgs e)
    {
      // The list's tuning form calls ParamsChanged on each change so the form repaints.
      listPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
    }
    //-------
    private void ParamsChanged(object sender, EventArgs ea)
    {
      Invalidate();
    }

    //====================
    private void Click_miDefaultView_ListView(object sender, EventArgs e)
    {
      // Only the pressed list is rebuilt, at its current location; AllRoutes refills its values
      // and RenewMover swaps in the new object.
      if (listPressed.ID == listRays.ID) {
        ListRays_default_view(listRays.Location);
      } else {
        ListObjects_default_view(listObjects.Location);
      }
      AllRoutes();
      RenewMover();
    }
    //==================
    private void Click_miFont_Cmnt(object sender, EventArgs e)
    {
      FontDialog dlg = new FontDialog();
      dlg.Font = cmntPressed.Font;

      if (dlg.ShowDialog() == DialogResult.OK) {
        cmntPressed.Font = dlg.Font;
        Invalidate();
      }
    }
    //----------
    private void Click_miColor_Cmnt(object sender, EventArgs e)
    {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = cmntPressed.Color;

      if (dlg.ShowDialog() == DialogResult.OK) {
        cmntPressed.Color = dlg.Color;
        Invalidate();
      }
    }
    //============
    private void Opening_menuOnFlashlight(object sender, CancelEventArgs e)
    {
      // Check marks show whether the source is currently horizontal or vertical.
      ToolStripItemCollection menuItems = menuOnFlashlight.Items;
      var miHor = (ToolStripMenuItem)menuItems["miHor_Flashlight"];
      miHor.Checked = m_source.Horizontal;
      var miVer = (ToolStripMenuItem)menuItems["miVer_Flashlight"];
      miVer.Checked = m_source.Vertical;
    }
    //---------------
    private void Click_miSetAngle_Flashlight(object sender, EventArgs e)
    {
      // Value is limited to [-180, 180] and shown with three decimals.
      Form_Set_Value dlg = new Form_Set_Value(PointToScreen(ptMouse_Up),
        "Set angle (degrees)", m_source.Angle_Degree, -180, 180, 
        "F3", "From [-180, 180] range");
      if (DialogResult.OK == dlg.ShowDialog()) {
        m_source.Angle_Degree = dlg.NewValue;
        CheckProposedConfiguration();
      }
    }
    //------
    private void CheckProposedConfiguration()
    {
      // Placement is checked before the routes are recomputed, so a rejected change is drawn at
      // its restored position; the warning comes after the refresh.
      bool bProblem = ForbiddenPlacement();
      AllRoutes();
      RenewMover();
      if (bProblem) {
        MessageBox.Show("Operation is blocked because of the overlapping",
          "Not allowed at this point", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
    }
    //------
    private void Click_miHor_Flashlight(object sender, EventArgs e)
    {
      m_source.Horizontal = true;
      CheckProposedConfiguration();
    }
    //------
    private void Click_miVer_Flashlight(object sender, EventArgs e)
    {
      m_source.Vertical = true;
      CheckProposedConfiguration();
    }
    //================
    private void Click_miModify_Info(object sender, EventArgs e)
    {
      info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
    }

    //---------------
    private void Opening_menuOnEmpty(object sender, CancelEventArgs e)
    {
      ToolStripItemCollection menuItems = menuOnEmpty.Items;
      var miGrid = (ToolStripMenuItem)menuItems["miShowGrid"];
      miGrid.Checked = bShowGrid;
      // Grid pen is editable only while the grid is shown.
      menuItems["miGridPen"].Enabled = bShowGrid;
    }
    //--------------
    private void Click_miFont(object sender, EventArgs e)
    {
      FontDialog dlg = new FontDialog();
      dlg.Font = fntSelected;
      if (dlg.ShowDialog() == DialogResult.OK) {
        // New font goes to both lists and the info panel.
        fntSelected = dlg.Font;
        listObjects.Font = fntSelected;
        listRays.Font = fntSelected;
        info.Font = fntSelected;
        Invalidate();
      }
    }
    //---------------
    private void Click_miShowGrid(object sender, EventArgs e)
    {
      bShowGrid = !bShowGrid;
      Invalidate();
    }
    //---------
    private void Click_miGridPen(object sender, EventArgs e)
    {
      Form_Tuning_Grid dlg = new Form_Tuning_Grid(PointToScreen(ptMouse_Up), penGrid);
      if (DialogResult.OK == dlg.ShowDialog()) {
        // Only color and dash style are copied, so the grid pen keeps its width.
        penGrid.Color = dlg.Pen.Color;
        penGrid.DashStyle = dlg.Pen.DashStyle;
        Invalidate();
      }
    }
    //-------------
    private void Click_miDefaultView(object sender, EventArgs e)
    {
      // Rebuilds every object, so routes and Mover must be refreshed afterwards.
      DefaultView();
      AllRoutes();
      RenewMover();
    }
    #endregion COMMON_SUBMENUS

    #endregion MOUSE_EVENTS
    //=============================
    #region SAVING_IN_REGISTRY

    private void SaveIntoRegistry()
    {
      // Settings live under the current user's hive, in a subkey named after this form.
      string strKey = Form_Main.strRegKey + strAddRegKey;
      Microsoft.Win32.RegistryKey rk = null;
      try {
        rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
        if (rk != null) {
          // Thirteen strings in fixed order: version, width, height, font name, size, style, grid
          // flag, grid color A, R, G, B, pen width, dash style; RestoreFromRegistry reads them by
          // these positions.
          rk.SetValue(nameMain, new string[] {
          m_version.ToString(),
          ClientSize.Width.ToString(),
          ClientSize.Height.ToString(),
          fntSelected.Name.ToString(),
          fntSelected.SizeInPoints.ToString(),
          ((int)fntSelected.Style).ToString(),
          bShowGrid.ToString(),
          penGrid.Color.A.ToString(),
          penGrid.Color.R.ToString(),
          penGrid.Color.G.ToString(),
          penGrid.Color.B.ToString(),
          penGrid.Width.ToString(),
          ((int)penGrid.DashStyle).ToString()
          },
          Microsoft.Win32.RegistryValueKind.MultiString);
          // Each object writes its own values under the given name, which must match the name used
          // when restoring.
          info.IntoRegistry(rk, "Info");
          m_circle.IntoRegistry(rk, "circle");
          m_source.IntoRegistry(rk, "source");
          listObjects.IntoRegistry(rk, "listObjects");
          listRays.IntoRegistry(rk, "listRays");
        }
      } catch {
        // Silence is golden
      } finally {
        if (rk != null) {
          rk.Close();
        }
      }
    }
    //-------
    private void RestoreFromRegistry()
    {
      string strKey = Form_Main.strRegKey + strAddRegKey;
      Microsoft.Win32.RegistryKey rk = null;
      try {
        rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
        if (rk != null) {
          string[] arStr = (string[])rk.GetValue(nameMain);
          // A missing value, a different count or another version leaves bRestored false and the
          // defaults are used.
          if (arStr != null && arStr.Length == 13 && Convert.ToInt32(arStr[0]) == m_version) {
            ClientSize = Auxi_Convert.ToSize(arStr, 1);
            // A failed conversion returns null and the current font or pen is kept.
            fntSelected = Auxi_Convert.ToFont(arStr, 3) ?? fntSelected;
            bShowGrid = Convert.ToBoolean(arStr[6]);
            penGrid = Auxi_Convert.ToPen(arStr, 7) ?? penGrid;

            info = Info_Resizable.FromRegistry(this, mover, rk, "Info");
            m_circle = Circle_Unicolored.FromRegistry(this, mover, rk, "circle");
            m_source = Flashlight.FromRegistry(this, mover, rk, "source");
            listObjects = ListView_GR.FromRegistry(this, mover, rk, "listObjects");
            listRays = ListView_GR.FromRegistry(this, mover, rk, "listRays");

            // Any object that failed to load blocks the restore, and OnLoad then rebuilds every
            // object through DefaultView.
            if (fntSelected != null && penGrid != null && info != null && m_circle != null &&
              m_source != null && listObjects != null && listRays != null) {
              bRestored = true;
            }
          }
        }
      } catch {
        // Silence is golden
      } finally {
        if (rk != null) {
          rk.Close();
        }
      }
    }
    #endregion SAVING_IN_REGISTRY

  }
}

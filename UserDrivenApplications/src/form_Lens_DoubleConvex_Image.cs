/*
 * Simulates how rays pass through a double convex lens to form the image of a vertical arrow, and
 * lets the user drag the lens, the arrow, two lists and an info label. Every draggable object is
 * registered in a Mover; the mouse handlers pass grabs and drags to the caught object. After each
 * change, AllRays rebuilds the four ray paths with RayRoute, and ListRaysUpdate compares the
 * crossings of their outgoing segments with the image computed from the lens equations. OnPaint
 * only draws state that these methods have already computed. Settings and objects are restored
 * from the registry on load and saved there on closing; if restoring fails, DefaultView builds the
 * scene.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using UserDrivenApplications;

namespace UserDrivenApplications
    {
    public partial class Form_Lens_DoubleConvex_Image : Form
        {
        /// <summary>
        /// Written as the first string of the saved settings; RestoreFromRegistry accepts saved
        /// data only when that string equals 817.
        /// </summary>
        private   int     m_version     =  817;
        /// <summary>
        /// Appended to Form_Main.strRegKey to make the registry subkey for this form.
        /// </summary>
        private const string strAddRegKey = "Form_Lens_DoubleConvex_Image";
        private const string nameMain     = "MainParams";

        /// <summary>
        /// Holds every draggable object; RenewMover must run whenever one of them is replaced by a
        /// new instance, or the old instance stays the one that is caught.
        /// </summary>
        private Mover mover;
        private Point ptMouse_Down;
        private Point ptMouse_Up;
        private Font fntSelected;
        private Pen  penAuxi = new Pen(Color.DarkGray);
        private Pen  penRay  = new Pen(Color.Red);
        /// <summary>
        /// Length of the two short sides of the direction triangle drawn on a ray by ArrowOnRay.
        /// </summary>
        private double sideTriangle =  12.0;
        private bool   bDirectionMarks = true;
        /// <summary>
        /// Dashed in the constructor; DrawRay uses it to extend a ray's final segment backwards
        /// when the arrow is inside the focal length.
        /// </summary>
        private Pen  penRayImaginable = new Pen(Color.Blue);

        private Lens_DoubleConvex  m_lens;
        private Arrow_Vertical     m_arrow;
        private ListView_GR        listLens;
        private ListView_GR        listRays;
        /// <summary>
        /// The list last pressed in OnMouseDown; the list menu items act on it.
        /// </summary>
        private ListView_GR        listPressed;

        private Color  clrImage;
        private Color  clrFocus;
        /// <summary>
        /// Fills the direction triangles; every place that changes penRay.Color also copies the
        /// colour here, so triangles match the rays.
        /// </summary>
        private SolidBrush brushTriangles;
        /// <summary>
        /// Length of each trial segment that RayRoute launches; a surface crossing counts only if
        /// it lies closer than this.
        /// </summary>
        private double lenLong = 5000.0;
        /// <summary>
        /// True when the lens equations gave an image; OnPaint draws the ideal image arrow only
        /// then, and OnMouseMove clears it while the arrow stands over the lens.
        /// </summary>
        private bool bImageTheory;
        private float distArrow;
        private float hArrow;
        private float dist_ImageTheory;
        private float h_ImageTheory;
        /// <summary>
        /// Signed copy of the ideal image distance shown in the list: positive when the arrow is
        /// closer than the focal length, negative otherwise. UpdateListRow gives its own distances
        /// the same sign.
        /// </summary>
        private float distTheoryForList;
        /// <summary>
        /// Horizontal screen position of the ideal image, measured from the lens centre on the side
        /// opposite the arrow tip.
        /// </summary>
        private float cxImage;
        /// <summary>
        /// Sign of the ideal image height; UpdateListRow multiplies its measured heights by it, so
        /// both rows use the same sign.
        /// </summary>
        private int coef_hImage = 1;

        /// <summary>
        /// Ray paths built by RayRoute: source, one point for each refraction, then a far end
        /// point. A path with fewer than three points is not drawn.
        /// </summary>
        private List<PointF>  ptsRay_1_Horizontal  = new List<PointF>();
        private List<PointF>  ptsRay_2_ToLensCenter = new List<PointF>();
        private List<PointF>  ptsRay_3_ToNearFocus = new List<PointF>();
        private List<PointF>  ptsRay_4_ToFarFocus  = new List<PointF>();
        /// <summary>
        /// Image points from the crossing of each pair of rays, set by UpdateListRow. The pair is
        /// named in the field name, and (-1, -1) means that one of the two rays was incomplete.
        /// </summary>
        private PointF ptCross_12;
        private PointF ptCross_13;
        private PointF ptCross_14;
        private PointF ptCross_23;
        private PointF ptCross_24;
        private PointF ptCross_34;
        /// <summary>
        /// Row of listRays whose crossing lies horizontally nearest to the ideal image; -1 when
        /// there is none.
        /// </summary>
        private int  iRow_NearestImage = -1;
        /// <summary>
        /// Large starting value for the nearest-image search, so that the first real crossing
        /// always replaces it.
        /// </summary>
        private float dxMin = 4000;
        private PointF ptImageNearestToTheory;

        /// <summary>
        /// Refractive indices passed to every focal length, border and image calculation. Changing
        /// one changes every ray and the ideal image.
        /// </summary>
        private double indexRefraction_Air   = 1.0003;
        private double indexRefraction_Glass = 1.5;

        private bool   bShowGrid   = true;
        private Pen  penGrid     = new Pen(Color.DarkGray);
        private Info_Resizable info;
        private string txtInfo = "Lens can be changed by moving the ends\nand the central points of the curves.\nMenu can be called at any place.";

        /// <summary>
        /// Stays false until OnLoad ends, so RenewMover does not call Invalidate while the form is
        /// still being built.
        /// </summary>
        private bool  bAfterInit;
        /// <summary>
        /// Set by RestoreFromRegistry only when every saved object and pen was read back; otherwise
        /// OnLoad builds the default scene.
        /// </summary>
        private bool bRestored = false;

        public Form_Lens_DoubleConvex_Image()
            {
            InitializeComponent();

            // The Mover needs the form before any object can be registered, so it is created
            // before OnLoad builds or restores the objects.
            mover = new Mover(this);

            fntSelected = this.Font;

            penRay = new Pen(Color.Red);
            brushTriangles = new SolidBrush(penRay.Color);
            // Imaginable rays are drawn dashed, to tell them from the solid real rays.
            penRayImaginable.DashStyle = DashStyle.Dash;
            clrFocus = Color.Blue;
            }

        /// <summary>
        /// Order matters: the objects must exist before AllRays reads the lens, arrow and listRays,
        /// and before RenewMover registers them. bAfterInit is set last, so RenewMover does not
        /// invalidate here.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
            {
            RestoreFromRegistry();

            // When restoring fails, DefaultView rebuilds the lens, arrow, lists and info. Pens,
            // font and flags already read from the registry are kept, except the ray colour, which
            // DefaultView sets to red.
            if (!bRestored)
                DefaultView();

            AllRays();

            RenewMover();

            bAfterInit = true;
            }

        /// <summary>
        /// Tuning forms are closed before the current state is saved.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
            {
            CloseTuningForms();

            SaveIntoRegistry();
            }

        /// <summary>
        /// Builds the default scene. The lens is 255 across and 240 thick, and its centre is placed
        /// at (650, 170), because dist = 240 / 2 + 50 = 170. That y value is the optical axis.
        /// </summary>
        private void DefaultView()
            {
            penRay.Color = Color.Red;
            brushTriangles.Color = penRay.Color;

            double diameter = 255.0;
            float thickness = 240.0f;
            float dist = thickness / 2.0f + 50.0f;
            m_lens = new Lens_DoubleConvex(this, mover, new PointF(650.0f, dist), diameter, thickness, 0.0f, Color.LightBlue);
            m_lens.Rotatable = false;
            m_lens.Show_AxisBetweenCenters = false;
            m_lens.ShowNames_All = false;
            m_lens.ShowMark_M = false;

            float focal = m_lens.FocalLength(indexRefraction_Air, indexRefraction_Glass);
            // The arrow goes halfway between the left edge and the left 2F point, but never closer
            // than 40 to the edge. For example, with the lens centre at 650 and a focal length of
            // 100: (650 - 200) / 2 = 225.
            float x  = Math.Max(40, (m_lens.Center.X - focal * 2) / 2 );

            Color clrError = Color.Blue;
            // The ideal image is drawn in a colour halfway between the arrow colour and white.
            clrImage = Auxi_Colours.IntermediateColor(0.5, clrError, Color.White);
            float hh = 60;
            // Placed at x, 60 above the axis at y = 170, with the axis level as the third
            // argument.
            m_arrow = new Arrow_Vertical(this, mover, new PointF(x, dist - hh), dist, clrError);

            // The list is placed near the lens bottom, and the info label right under that list.
            ListRays_default_view(new PointF(20, m_lens.RectAround.Bottom - 30));
            info = new Info_Resizable(this, mover, new PointF(20, listRays.Bottom + 20), txtInfo, fntSelected);
            info.BackColor = Color.LightYellow;
            ListLens_default_view(new PointF(m_lens.Center.X + 100, m_lens.RectAround.Bottom));
            // Moves listLens down, if needed, so that its bottom is not above the info label's
            // bottom.
            listLens.Location = new PointF(listLens.Left, Math.Max(listLens.Top, info.Bottom - listLens.Height));

            // Wide enough to show the right 2F point plus a margin of 30, and tall enough for the
            // lowest of the info label and listLens.
            ClientSize = Size.Round(new SizeF(m_lens.Center.X + focal * 2 + 30, Math.Max(info.Bottom, listLens.Bottom) + 30));
            }

        /// <summary>
        /// Builds a two-column list of ten lens parameters; the header font is the italic version
        /// of the selected font.
        /// </summary>
        private void ListLens_default_view(PointF ptLT)
            {
            string[] strsItem = new string[] { " Lens", "   " };
            string[] strsSubitem = new string[] { "Radius (left curvature)", "  ",
                                                  "Thickness (left part)", "  ",
                                                  "Radius (right curvature)", "  ",
                                                  "Thickness (right part)", "  ",
                                                  "Diameter", "  ",
                                                  "Symmetric", "  ",
                                                  "Focal length (ideal)", "  ",
                                                  "Thickness (along axis)", "  ",
                                                  "Index of refraction (air)", "  ",
                                                  "Index of refraction (glass)", "  " };
            Font  fntSelectedCurrent = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints, FontStyle.Italic);
            listLens = new ListView_GR(this, mover,
                                       new RectangleF(ptLT.X, ptLT.Y, 300, 200), strsItem, fntSelectedCurrent, strsSubitem, fntSelected);
            // Values are filled in before OptimalWidth, so the column widths fit the numbers as
            // well as the labels.
            ListLensUpdate();
            listLens.MaximumHeightLimit = ListMaxHeight.Optimal;
            listLens.OptimalHeight();
            listLens.OptimalWidth();
            listLens.Width = listLens.ColumnsSumWidth + 20f;
            listLens.ShowVerGrid = true;
            // Marks rows 1, 3 and 7 as underlined.
            listLens.UnderlinedItems = new int[] { 1, 3, 7 };
            listLens.DefaultHeadTextColor = false;
            listLens.HeadTextColor = Color.Blue;
            }

        /// <summary>
        /// Fills column 1 of listLens, row by row, in the label order used in
        /// ListLens_default_view. It must be called again after any change to the lens.
        /// </summary>
        private void ListLensUpdate()
            {
            listLens.Subitem(0, 1, m_lens.Radius_lens_L.ToString("F2"));
            listLens.Subitem(1, 1, m_lens.Lens_Left.Thickness.ToString("F2"));
            listLens.Subitem(2, 1, m_lens.Radius_lens_R.ToString("F2"));
            listLens.Subitem(3, 1, m_lens.Lens_Right.Thickness.ToString("F2"));

            listLens.Subitem(4, 1, m_lens.Diameter.ToString("F2"));
            listLens.Subitem(5, 1, m_lens.Lens_Right.SymmetricWithPairedLens.ToString());
            listLens.Subitem(6, 1, m_lens.Focus(indexRefraction_Air, indexRefraction_Glass).ToString("F2"));
            listLens.Subitem(7, 1, m_lens.Thickness.ToString("F2"));

            // The air index is shown with four decimals, since two decimals would show 1.0003 as
            // 1.00.
            listLens.Subitem(8, 1, indexRefraction_Air.ToString("F4"));
            listLens.Subitem(9, 1, indexRefraction_Glass.ToString("F2"));
            }

        /// <summary>
        /// Builds the ray list: row 0 is the arrow, row 1 the ideal image, and rows 2 to 7 the six
        /// pairwise crossings of the four rays. Columns are distance, height and the nearest-image
        /// mark, all blank here and filled by ListRaysUpdate.
        /// </summary>
        private void ListRays_default_view(PointF ptLT)
            {
            string[] strsItem = new string[] { " Arrow and image", " Distance from\n lens center", " Height", " Nearest\n to ideal" };
            string[] strsSubitem = new string[] { "Arrow", "   ", "   ", "   ",
                                                  "Image (ideal)", "   ", "   ", "   ",
                                                  "Image (by rays 1 - 2)", "   ", "   ",  "   ",
                                                  "Image (by rays 1 - 3)", "   ", "   ",  "   ",
                                                  "Image (by rays 1 - 4)", "   ", "   ",  "   ",
                                                  "Image (by rays 2 - 3)", "   ", "   ",  "   ",
                                                  "Image (by rays 2 - 4)", "   ", "   ",  "   ",
                                                  "Image (by rays 3 - 4)", "   ", "   ",  "   " };
            Font  fntSelectedCurrent = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints, FontStyle.Italic);
            listRays = new ListView_GR(this, mover,
                                       new RectangleF(ptLT.X, ptLT.Y, 300, 200), strsItem, fntSelectedCurrent, strsSubitem, fntSelected);
            listRays.MaximumHeightLimit = ListMaxHeight.Optimal;
            listRays.OptimalHeight();
            listRays.OptimalWidth();
            listRays.Width = listRays.ColumnsSumWidth + 16f;
            listRays.ShowVerGrid = true;
            listRays.UnderlinedItems = new int[] { 1 };
            listRays.DefaultHeadTextColor = false;
            listRays.HeadTextColor = Color.Blue;
            }

        /// <summary>
        /// Empties the Mover and registers the current lens, arrow, both lists and the info label
        /// again. Needed after any of them is replaced by a new instance.
        /// </summary>
        public void RenewMover()
            {
            mover.Clear();
            m_lens.IntoMover(mover, 0);
            m_arrow.IntoMover(mover, 0);;
            listLens.IntoMover(mover, 0);
            listRays.IntoMover(mover, 0);
            info.IntoMover(mover, 0);

            if (bAfterInit)
                Invalidate();
            }

        /// <summary>
        /// Drawing order sets what is on top: grid, lens, axis, focal points, rays, ideal image,
        /// arrow, and last the lists and info.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
            {
            Graphics grfx = e.Graphics;

            // Grid lines every 100 pixels in both directions.
            if (bShowGrid)
                Auxi_Drawing.Grid(grfx, ClientRectangle, 100, 100, penGrid,
                                  true, fntSelected);

            m_lens.Draw(grfx);

            // The optical axis is a full-width horizontal line at the lens's y position.
            float y0 = m_lens.Location.Y;
            grfx.DrawLine(penAuxi, 0, y0, ClientSize.Width, y0);
            float focal = m_lens.FocalLength(indexRefraction_Air, indexRefraction_Glass);

            // Marks F and 2F on both sides of the lens centre, using the same focal length formula
            // that AllRays uses.
            SpecPointOnAxis(grfx, new PointF(m_lens.Location.X - focal, y0), "F");
            SpecPointOnAxis(grfx, new PointF(m_lens.Location.X - focal * 2, y0), "2F");
            SpecPointOnAxis(grfx, new PointF(m_lens.Location.X + focal, y0), "F");
            SpecPointOnAxis(grfx, new PointF(m_lens.Location.X + focal * 2, y0), "2F");

            DrawRay(grfx, ptsRay_1_Horizontal, "1");
            DrawRay(grfx, ptsRay_2_ToLensCenter, "2");
            DrawRay(grfx, ptsRay_3_ToNearFocus, "3");
            DrawRay(grfx, ptsRay_4_ToFarFocus, "4");


            float hh;
            if (bImageTheory)
                {
                // The ideal image is drawn on the same side of the axis as the arrow tip when
                // h_ImageTheory is positive, and on the opposite side when it is negative.
                PointF pt4 = m_arrow.TipPoint;
                if (pt4.Y < m_lens.Location.Y)
                    hh = y0 - h_ImageTheory;
                else
                    hh = y0 + h_ImageTheory;
                PointF ptBase = new PointF(cxImage, hh);
                Arrow_ImageVer arrow = new Arrow_ImageVer(ptBase, y0, clrImage);
                arrow.Draw(grfx);
                }

            m_arrow.Draw(grfx);

            listLens.Draw(grfx);
            listRays.Draw(grfx);

            info.Draw(grfx);
            }

        private void SpecPointOnAxis(Graphics grfx, PointF pt, string str)
            {
            Auxi_Drawing.FillCircle(grfx, pt, 3.0f, clrFocus);
            Auxi_Drawing.Text(grfx, str, fntSelected, 0.0, clrFocus, new PointF(pt.X, pt.Y + 4), TextBasis.N);
            }

        /// <summary>
        /// Paths of two points or fewer come from rays that never entered the lens, so they are
        /// skipped.
        /// </summary>
        private void DrawRay(Graphics grfx, List<PointF> pts, string strName)
            {
            int count = pts.Count;
            double angle;
            double displayLenFromEdge = 30.0;

            if (count > 2)
                {
                for (int i1 = 0; i1 < count - 1; i1++)
                    grfx.DrawLine(penRay, pts[i1], pts[i1 + 1]);
                PointF pt0 = pts[0];

                // The ray number is drawn 30 px back from the first surface point toward the
                // source, only when the first segment spans at least 60 px horizontally, so the
                // label does not sit on the lens.
                if (Math.Abs(pt0.X - pts[1].X) >= 2.0 * displayLenFromEdge)
                    {
                    PointF pt = Auxi_Geometry.PointToPoint(pts[1], Auxi_Geometry.Angle(pts[1], pts[0]), displayLenFromEdge);
                    Auxi_Drawing.Text(grfx, strName, fntSelected, 0, penRay.Color, pt, TextBasis.S);
                    }

                // The direction triangle is drawn at the middle of the first segment, only when
                // that segment is longer than 60.
                if (bDirectionMarks && Auxi_Geometry.Distance(pts[0], pts[1]) > 2.0 * displayLenFromEdge)
                    ArrowOnRay(grfx, pts[0], pts[1], 0.5);


                PointF pt9 = pts[0];
                // When the source lies within one focal length of the lens centre, the final
                // segment is extended 2000 px backwards from its start, to show the imaginable
                // ray.
                if (Math.Abs(pt9.X - m_lens.Location.X) < m_lens.FocalLength(indexRefraction_Air, indexRefraction_Glass))
                    {
                    angle = Auxi_Geometry.Angle(pts[count - 1], pts[count - 2]);
                    grfx.DrawLine(penRayImaginable, pts[count - 2], Auxi_Geometry.PointToPoint(pts[count - 2], angle, 2000.0));
                    }
                }
            }

        /// <summary>
        /// The tip of the triangle sits at fraction coefAlong of the way from ptFrom to ptTo. The
        /// other two corners lie sideTriangle away, at 160 degrees on either side of the ray
        /// direction, so they trail behind the tip and point it along the ray.
        /// </summary>
        private void ArrowOnRay(Graphics grfx, PointF ptFrom, PointF ptTo, double coefAlong)
            {
            double distFromTo = Auxi_Geometry.Distance(ptFrom, ptTo);
            double angleFromTo = Auxi_Geometry.Angle(ptFrom, ptTo);

            PointF pt = Auxi_Geometry.PointOnLine(ptFrom, ptTo, coefAlong);

            PointF[] pts = { pt, Auxi_Geometry.PointToPoint(pt, angleFromTo + Auxi_Convert.DegreeToRadian(160.0), sideTriangle),
                                 Auxi_Geometry.PointToPoint(pt, angleFromTo - Auxi_Convert.DegreeToRadian(160.0), sideTriangle)};
            grfx.FillPolygon(brushTriangles, pts);
            }

        private void OnMouseDown(object sender, MouseEventArgs e)
            {
            // Kept for the click-versus-drag test in OnMouseUp and as the screen point where
            // context menus appear.
            ptMouse_Down = e.Location;

            if (mover.Catch(e.Location, e.Button))
                {
                GraphicalObject goSource = mover.CaughtSource;
                int iNode = mover.CaughtNode;

                if (goSource is Lens_PlanoConvex)
                    {
                    // The arrow position is saved before a lens drag, because OnMouseMove moves
                    // the arrow's base level with the lens.
                    m_arrow.StorePosition();
                    (goSource as Lens_PlanoConvex).Press(e.Location, e.Button, iNode);
                    }
                else if (goSource is Arrow_Vertical)
                    m_arrow.Press(e.Location, e.Button, iNode);
                else if (goSource is ListView_GR)
                    {
                    listPressed = goSource as ListView_GR;
                    listPressed.Press(e.Location, e.Button, iNode);
                    }
                else if (goSource is Info_Resizable)
                    info.Press(e.Location, e.Button, iNode);
                }

            // Reset on every press, so that setting a menu in OnMouseUp is always a change and
            // fires ContextMenuStripChanged, even for the same menu twice in a row.
            ContextMenuStrip = null;
            }

        private void OnMouseUp(object sender, MouseEventArgs e)
            {
            ptMouse_Up = e.Location;
            double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            int iZ, iN;
            // Release reports whether an object was held; the released object decides which menu
            // opens.
            if (mover.Release(out iZ, out iN))
                {
                GraphicalObject goSource = mover.ReleasedSource;

                if (e.Button == MouseButtons.Left)
                    {
                    // Checked on left-button release only: if the move put the arrow's base inside
                    // the lens, the moved object is put back, and the arrow's level and the rays
                    // are synced again.
                    if (ForbiddenPlacement())
                        {
                        m_arrow.BaseLevel = m_lens.Location.Y;
                        AllRays();
                        Invalidate();
                        }
                    }
                else if (e.Button == MouseButtons.Right && dist <= 3.0)
                    {
                    if (goSource is Lens_PlanoConvex)
                        ContextMenuStrip = menuOnLens;
                    else if (goSource is ListView_GR)
                        ContextMenuStrip = menuOnListView;
                    else if (goSource is Arrow_Vertical)
                        ContextMenuStrip = menuOnArrow;
                    else if (goSource is Info_Resizable)
                        ContextMenuStrip = menuOnInfo;
                    }
                }
            else if (e.Button == MouseButtons.Right && dist <= 3.0)
                ContextMenuStrip = menuOnEmpty;
            }

        private void OnMouseMove(object sender, MouseEventArgs e)
            {
            // Runs only while the Mover is dragging something.
            if (mover.Move(e.Location))
                {
                RectangleF rect = m_lens.RectAround;
                float x0 = m_arrow.BasePoint.X;

                GraphicalObject goSource = mover.CaughtSource;
                if (goSource is Lens_PlanoConvex)
                    {
                    // The arrow stands on the optical axis, so its base level follows the lens's y
                    // position during a lens drag.
                    m_arrow.BaseLevel = m_lens.Location.Y;
                    ListLensUpdate();
                    AllRays();
                    }
                else if (goSource is Arrow_Vertical)
                    AllRays();

                // While the arrow's base is within the lens's horizontal span, the ideal image is
                // hidden. OnMouseUp then undoes that placement.
                if (rect.Left <= x0 && x0 <= rect.Right)
                    bImageTheory = false;

                Invalidate();
                }
            }

        /// <summary>
        /// Fires when OnMouseUp sets a menu. Tuning forms are closed first, then the menu is shown
        /// at the press point.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e)
            {
            if (ContextMenuStrip != null)
                {
                CloseTuningForms();
                ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
                }
            }

        private void CloseTuningForms()
            {
            m_lens.CloseTuningForm();
            listLens.CloseTuningForm();
            listRays.CloseTuningForm();
            info.CloseTuningForm();
            }

        /// <summary>
        /// Returns true when the arrow's base x lies within the horizontal span of the lens
        /// rectangle. It then moves back whichever of the arrow or lens was just released, using
        /// the positions saved when it was pressed.
        /// </summary>
        public bool ForbiddenPlacement()
            {
            bool bTroubles = false;
            RectangleF   rect = m_lens.RectAround;

            float x0 = m_arrow.BasePoint.X;

            GraphicalObject goSource = mover.ReleasedSource;
            if (rect.Left <= x0 && x0 <= rect.Right)
                {
                if (goSource is Arrow_Vertical)
                    m_arrow.RestorePosition();
                else if (goSource is Lens_PlanoConvex)
                    m_lens.RestorePosition();
                bTroubles = true;
                }
            return bTroubles;
            }

        /// <summary>
        /// Recomputes the four ray paths and the ray list from the current lens and arrow tip. Each
        /// call starts from cleared paths and blanked list cells.
        /// </summary>
        private void AllRays()
            {
            float arrow_x = m_arrow.TipPoint.X;
            float arrow_y = m_arrow.TipPoint.Y;
            PointF ptArrowTip = m_arrow.TipPoint;
            RectangleF rect = m_lens.RectAround;
            float focal = m_lens.FocalLength(indexRefraction_Air, indexRefraction_Glass);
            PointF ptLensCenter = m_lens.Location;
            PointF ptFocusLeft = new PointF(ptLensCenter.X - focal, ptLensCenter.Y);
            PointF ptFocusRight = new PointF(ptLensCenter.X + focal, ptLensCenter.Y);

            ptsRay_1_Horizontal.Clear();
            ptsRay_2_ToLensCenter.Clear();
            ptsRay_3_ToNearFocus.Clear();
            ptsRay_4_ToFarFocus.Clear();

            for (int i1 = 0; i1 < listRays.ItemsNumber; i1++)
                for (int i2 = 1; i2 < listRays.ColumnsNumber; i2++)
                    listRays.Subitem(i1, i2, "  ");

            // A tip inside the lens rectangle leaves all rays empty and the whole list blank,
            // including the arrow row.
            if (rect.Contains(m_arrow.TipPoint))
                return;
            // The rays head toward the lens from the arrow's side; the near focus is the one on
            // the arrow's side.
            if (arrow_x < rect.Left)
                {
                // Ray 1 leaves the tip parallel to the axis (angle 0), only when the tip is within
                // the lens's vertical span; otherwise it stays empty.
                if (rect.Top < arrow_y && arrow_y < rect.Bottom)
                    ptsRay_1_Horizontal = RayRoute(ptArrowTip, 0.0);
                ptsRay_2_ToLensCenter = RayRoute(ptArrowTip, Auxi_Geometry.Angle(ptArrowTip, ptLensCenter));
                PointF ptCross;
                // Ray 3 is built only when the line through the tip and the near focus crosses the
                // segment between Point_A and Point_B strictly between their y values.
                if (Auxi_Geometry.Line_Crossing(ptArrowTip, ptFocusLeft, m_lens.Point_A, m_lens.Point_B, out ptCross) &&
                     m_lens.Point_A.Y < ptCross.Y && ptCross.Y < m_lens.Point_B.Y)
                    {
                    // Beyond the focus, the ray aims at the focus. Between the focus and the lens,
                    // it uses the direction from the focus to the tip, so it still heads toward
                    // the lens along the same line.
                    if (arrow_x < ptFocusLeft.X)
                        ptsRay_3_ToNearFocus = RayRoute(ptArrowTip, Auxi_Geometry.Angle(ptArrowTip, ptFocusLeft));
                    else
                        ptsRay_3_ToNearFocus = RayRoute(ptArrowTip, Auxi_Geometry.Angle(ptFocusLeft, ptArrowTip));
                    }
                ptsRay_4_ToFarFocus = RayRoute(ptArrowTip, Auxi_Geometry.Angle(ptArrowTip, ptFocusRight));
                }
            else
                {
                // The same construction mirrored for an arrow to the right of the lens: ray 1 uses
                // angle PI, and the near and far foci swap.
                if (rect.Top < arrow_y && arrow_y < rect.Bottom)
                    ptsRay_1_Horizontal = RayRoute(ptArrowTip, Math.PI);
                ptsRay_2_ToLensCenter = RayRoute(ptArrowTip, Auxi_Geometry.Angle(ptArrowTip, ptLensCenter));
                PointF ptCross;
                if (Auxi_Geometry.Line_Crossing(ptArrowTip, ptFocusRight, m_lens.Point_A, m_lens.Point_B, out ptCross) &&
                     m_lens.Point_A.Y < ptCross.Y && ptCross.Y < m_lens.Point_B.Y)
                    {
                    if (arrow_x > ptFocusRight.X)
                        ptsRay_3_ToNearFocus = RayRoute(ptArrowTip, Auxi_Geometry.Angle(ptArrowTip, ptFocusRight));
                    else
                        ptsRay_3_ToNearFocus = RayRoute(ptArrowTip, Auxi_Geometry.Angle(ptFocusRight, ptArrowTip));
                    }
                ptsRay_4_ToFarFocus = RayRoute(ptArrowTip, Auxi_Geometry.Angle(ptArrowTip, ptFocusLeft));
                }
            // The list is updated only after all four paths are complete, since its rows compare
            // pairs of them.
            ListRaysUpdate();
            }

        /// <summary>
        /// Returns the distances from ptSource to the first crossing with the left and the right
        /// lens surface arcs, along the segment to ptEnd. A miss leaves the value at lenLong + 1,
        /// so RayRoute's test against lenLong always rejects it. The crossing points are returned
        /// through the out parameters, or (0, 0) on a miss.
        /// </summary>
        public double[] DistancesToCrossings(PointF ptSource, PointF ptEnd,
                                             out PointF ptOnCurve_L, out PointF ptOnCurve_R)
            {
            double lenLong = this.lenLong + 1d;
            PointF ptLeft, ptRight;
            int i2;
            double[] distances = new double[2];
            for (int i1 = 0; i1 < distances.Length; i1++)
                distances[i1] = lenLong;

            ptOnCurve_L = new PointF(0, 0);
            ptOnCurve_R = new PointF(0, 0);

            // Each arc is defined by its centre and radius, a start angle in degrees from the
            // centre to point A, and a sweep of minus twice AlphaAngle. Only the first crossing in
            // order along the ray, ptLeft, is used.
            Auxi_Geometry.RayArc_CrossingsInOrder(ptSource, ptEnd,
                                                  m_lens.Center_lens_L, m_lens.Radius_lens_L,
                                                  Auxi_Convert.RadianToDegree(m_lens.Lens_Left.AngleCenterToA),
                                                  Auxi_Convert.RadianToDegree(-2.0 * m_lens.Lens_Left.AlphaAngle),
                                                  out i2, out ptLeft, out ptRight);
            if (i2 > 0)
                {
                distances[0] = Auxi_Geometry.Distance(ptSource, ptLeft);
                ptOnCurve_L = ptLeft;
                }

            Auxi_Geometry.RayArc_CrossingsInOrder(ptSource, ptEnd,
                                                  m_lens.Center_lens_R, m_lens.Radius_lens_R,
                                                  Auxi_Convert.RadianToDegree(m_lens.Lens_Right.AngleCenterToA),
                                                  Auxi_Convert.RadianToDegree(-2.0 * m_lens.Lens_Right.AlphaAngle),
                                                  out i2, out ptLeft, out ptRight);
            if (i2 > 0)
                {
                distances[1] = Auxi_Geometry.Distance(ptSource, ptLeft);
                ptOnCurve_R = ptLeft;
                }

            return distances;
            }

        /// <summary>
        /// Traces a ray from ptSource at angleRay through the lens. In each pass, a long segment is
        /// launched, the nearer surface crossing is found, and Snell refraction at that border
        /// gives a new start point and angle. The loop stops when no crossing lies closer than
        /// lenLong. The result is the source, each refraction point, and the far end of the last
        /// segment. A ray refracted twice therefore has four points, which UpdateListRow requires.
        /// </summary>
        public List<PointF>  RayRoute(PointF ptSource, double angleRay)
            {
            PointF ptDeparture, ptOnCurve_L, ptOnCurve_R, pt;
            int nEdge;
            double len, am;
            double[] distances;
            OpticalBorder ob;
            RayBorderInteraction ri;
            List<PointF>  ptsResult = new List<PointF>();

            ptsResult.Add(ptSource);
            while (true)
                {
                len = lenLong + 1d;
                ptDeparture = Auxi_Geometry.PointToPoint(ptSource, angleRay, len);
                distances = DistancesToCrossings(ptSource, ptDeparture, out ptOnCurve_L, out ptOnCurve_R);

                // nEdge gets the index of the smaller distance: 0 for the left surface, 1 for the
                // right.
                if (!(Auxi_Common.MinValue(distances, false, out nEdge) < lenLong))
                    break;
                if (nEdge == 0)
                    {
                    // The surface direction at the crossing is the radius direction turned by a
                    // quarter turn, kept in range by LimitedRadian.
                    am = Auxi_Common.LimitedRadian(Auxi_Geometry.Angle(m_lens.Center_lens_L, ptOnCurve_L) - Math.PI * 0.5);
                    ob = new OpticalBorder(ptOnCurve_L, am, indexRefraction_Air, indexRefraction_Glass);
                    }
                else
                    {
                    am = Auxi_Common.LimitedRadian(Auxi_Geometry.Angle(m_lens.Center_lens_R, ptOnCurve_R) - Math.PI * 0.5);
                    ob = new OpticalBorder(ptOnCurve_R, am, indexRefraction_Air, indexRefraction_Glass);
                    }
                // The interaction is computed from the current start point and angle; its touch
                // point and outgoing angle become the next start point and angle.
                ri = ob.Interaction(ptSource, angleRay, len);
                pt = ri.TouchPoint;
                ptsResult.Add(pt);
                angleRay = ri.AngleOut;
                ptSource = pt;
                }
            // Ends the path at the far end of the last launched segment, which found no surface.
            ptsResult.Add(ptDeparture);

            return ptsResult;
            }

        /// <summary>
        /// Fills the list from the current rays. Row 0 holds the arrow, row 1 the ideal image from
        /// the lens equations, and rows 2 to 7 the crossings of each pair of rays. The crossing
        /// nearest to the ideal image is marked.
        /// </summary>
        public void ListRaysUpdate()
            {
            // Horizontal distance from the lens centre to the arrow base; its sign is dropped, so
            // both sides of the lens give the same value.
            distArrow = Math.Abs(m_lens.Location.X - m_arrow.BasePoint.X);
            hArrow = m_arrow.Length;
            listRays.Subitem(0, 1, distArrow.ToString("F2"));
            listRays.Subitem(0, 2, hArrow.ToString("F2"));
            bImageTheory = m_lens.ImageByEquations(indexRefraction_Air, indexRefraction_Glass,
                                                   distArrow, hArrow,
                                                   out dist_ImageTheory, out h_ImageTheory);
            if (bImageTheory)
                {
                PointF ptCur = m_arrow.TipPoint;
                // The image x is measured from the lens centre on the side opposite the arrow tip.
                if (ptCur.X < m_lens.Location.X)
                    cxImage = m_lens.Location.X + dist_ImageTheory;
                else
                    cxImage = m_lens.Location.X - dist_ImageTheory;
                // Example: with a focal length of 100 and the arrow at 150, the list shows the
                // image distance as negative; at 80 it shows it as positive.
                distTheoryForList = distArrow < m_lens.FocalLength(indexRefraction_Air, indexRefraction_Glass) ? Math.Abs(dist_ImageTheory) : -Math.Abs(dist_ImageTheory);
                listRays.Subitem(1, 1, distTheoryForList.ToString("F2"));
                listRays.Subitem(1, 2, h_ImageTheory.ToString("F2"));
                coef_hImage = Math.Sign(h_ImageTheory);
                }
            else
                {
                listRays.Subitem(1, 1, "  ");
                listRays.Subitem(1, 2, "  ");
                }

            // Resets the nearest-image search before the six rows are compared.
            iRow_NearestImage = -1;
            dxMin = 4000f;
            UpdateListRow(2, ptsRay_1_Horizontal, ptsRay_2_ToLensCenter, out ptCross_12);
            UpdateListRow(3, ptsRay_1_Horizontal, ptsRay_3_ToNearFocus, out ptCross_13);
            UpdateListRow(4, ptsRay_1_Horizontal, ptsRay_4_ToFarFocus, out ptCross_14);
            UpdateListRow(5, ptsRay_2_ToLensCenter, ptsRay_3_ToNearFocus, out ptCross_23);
            UpdateListRow(6, ptsRay_2_ToLensCenter, ptsRay_4_ToFarFocus, out ptCross_24);
            UpdateListRow(7, ptsRay_3_ToNearFocus, ptsRay_4_ToFarFocus, out ptCross_34);

            // Each UpdateListRow call blanks column 3 of its own row, so only the final winner
            // keeps the mark.
            if (iRow_NearestImage >= 0)
                listRays.Subitem(iRow_NearestImage, 3, "  * ");
            }

        /// <summary>
        /// Writes one row for a pair of rays. Both paths must have exactly four points, i.e. both
        /// refracted twice. The crossing used is that of the two outgoing segments (points 2 to 3),
        /// taken as infinite lines, so it may lie behind the lens. Any other case blanks the row,
        /// and only the case with fewer points sets ptCross to (-1, -1).
        /// </summary>
        public void UpdateListRow(int iRow, List<PointF> ptsA, List<PointF> ptsB, out PointF ptCross)
            {
            if (ptsA.Count == 4 && ptsB.Count == 4)
                {
                if (Auxi_Geometry.Line_Crossing(ptsA[2], ptsA[3], ptsB[2], ptsB[3], out ptCross))
                    {
                    // The distance gets the same sign as the ideal image distance in row 1, and
                    // the height the same sign as the ideal height, so the rows can be compared
                    // directly.
                    float dx = Math.Abs(m_lens.Location.X - ptCross.X);
                    if (distTheoryForList < 0)
                        dx *= -1;
                    listRays.Subitem(iRow, 1, dx.ToString("F2"));
                    listRays.Subitem(iRow, 2, (coef_hImage * Math.Abs(m_lens.Location.Y - ptCross.Y)).ToString("F2"));
                    if (bImageTheory)
                        {
                        // Only horizontal distance to the ideal image counts when picking the
                        // nearest crossing; on ties, the earlier row stays.
                        float dx_2 = Math.Abs(cxImage - ptCross.X);
                        if (dxMin > dx_2)
                            {
                            dxMin = dx_2;
                            ptImageNearestToTheory = new PointF(ptCross.X, ptCross.Y);
                            iRow_NearestImage = iRow;
                            }
                        }
                    }
                else
                    {
                    listRays.Subitem(iRow, 1, "  ");
                    listRays.Subitem(iRow, 2, "  ");
                    }
                }
            else
                {
                listRays.Subitem(iRow, 1, "  ");
                listRays.Subitem(iRow, 2, "  ");
                ptCross = new PointF(-1, -1);
                }
            listRays.Subitem(iRow, 3, "  ");
            }

        #region The Menu On The Lens (menuOnLens)
        private void Click_miModify_Lens(object sender, EventArgs e)
            {
            // The user menu for modification is called out.
            m_lens.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
            }

        /// <summary>
        /// Shared callback for the lens, list and info modification dialogs. It refreshes the lens
        /// list and the rays, and registers the objects in the Mover again.
        /// </summary>
        private void ParamsChanged(object sender, EventArgs ea)
            {
            ListLensUpdate();
            AllRays();
            RenewMover();
            }
        #endregion

        #region The Menu On The Arrow (menuOnArrow)
        /// <summary>
        /// Enables precise positioning only when the room on the arrow's side exceeds half the lens
        /// thickness plus 1. On the left the room is lensX - 10; on the right it is the client
        /// width - lensX - 10. Example: thickness 240 and lens at 650 give 121 &lt; 640, so the
        /// item is enabled.
        /// </summary>
        private void Opening_menuOnArrow(object sender, CancelEventArgs e)
            {
            ToolStripItemCollection itmsCollect = menuOnArrow.Items;
            double thicknessAddition = m_lens.Thickness / 2.0 + 1.0;
            double distance;
            // Use the Lens parameters to determine maximum allowable
            // distance from the origin.
            PointF ptArrowTip = m_arrow.TipPoint;
            if (ptArrowTip.X < m_lens.Location.X)
                distance = m_lens.Location.X - 10.0f;
            else
                distance = ClientSize.Width - m_lens.Location.X - 10.0f;
            itmsCollect["miPrecisePositioning_Arrow"].Enabled = thicknessAddition < distance ? true : false;
            }

        private void Click_miArrow_Color(object sender, EventArgs e)
            {
            // The user dialog for selecting a color is called up.
            ColorDialog dlg = new ColorDialog();
            dlg.Color = m_arrow.Color;
            if (dlg.ShowDialog() == DialogResult.OK)
                {
                // If the user changed the color of the Color object,
                // set the property to the returned value.
                m_arrow.Color = dlg.Color;
                // Keeps the ideal image colour halfway between the new arrow colour and white.
                clrImage = Auxi_Colours.IntermediateColor(0.5, m_arrow.Color, Color.White);
                Invalidate();
                }
            }

        /// <summary>
        /// Lets the user type the arrow's distance from the lens centre. The range runs from that
        /// lens half's thickness plus 3 to 10 px short of the form edge on the arrow's side.
        /// </summary>
        private void Click_miArrow_PrecisePositioning(object sender, EventArgs e)
            {
            // The user moves the arrow using dialog box.
            double minThickness, maxThickness;
            PointF ptArrowBase = m_arrow.BasePoint;
            float distanceFromAxis = Math.Abs(m_lens.Location.X - m_arrow.BasePoint.X);
            if (ptArrowBase.X < m_lens.Location.X)
                {
                minThickness = m_lens.Lens_Left.Thickness + 3.0;
                maxThickness = m_lens.Location.X - 10.0f;
                String stringRangeRestriction = "From [" + minThickness.ToString("F3") + ", " + maxThickness.ToString("F3") + "] range";
                Form_Set_Value dlg = new Form_Set_Value(PointToScreen(ptMouse_Up), "Set distance from lens center",
                    distanceFromAxis, minThickness, maxThickness,
                    "F3", stringRangeRestriction);
                if (dlg.ShowDialog() == DialogResult.OK)
                    {
                    // The value is a distance, so it is subtracted from the lens centre on the
                    // left side and added to it on the right.
                    m_arrow.TipPoint = new PointF(m_lens.Location.X - (float)dlg.NewValue, m_arrow.TipPoint.Y);
                    AllRays();
                    Invalidate();        // The Form is redrawn.
                    }
                }
            else
                {
                minThickness = m_lens.Lens_Right.Thickness + 3.0;
                maxThickness = ClientSize.Width - 10.0f - m_lens.Location.X;
                String stringRangeRestriction = "From [" + minThickness.ToString("F3") + ", " + maxThickness.ToString("F3") + "] range";
                Form_Set_Value dlg = new Form_Set_Value(PointToScreen(ptMouse_Up), "Set distance from lens center",
                    distanceFromAxis, minThickness, maxThickness,
                    "F3", stringRangeRestriction);
                if (dlg.ShowDialog() == DialogResult.OK)
                    {
                    m_arrow.TipPoint = new PointF(m_lens.Location.X + (float)dlg.NewValue, m_arrow.TipPoint.Y);
                    AllRays();
                    Invalidate();        // The Form is redrawn.
                    }
                }
            }

        private void Click_miOtherSide_OfAxis(object sender, EventArgs e)
            {
            //  The arrow is mirrored to the other side of the axis.
            float deltaY = m_arrow.TipPoint.Y - m_arrow.BaseLevel;
            m_arrow.TipPoint = new PointF(m_arrow.TipPoint.X, m_arrow.BaseLevel - deltaY);
            AllRays();
            Invalidate();
            }
        #endregion

        #region The Menu On The Listview (menuOnListView)
        private void Click_miModify_ListView(object sender, EventArgs e)
            {
            // The user menu for modification is called out.
            listPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
            }

        /// <summary>
        /// Rebuilds whichever list was pressed, at its current location, matched by ID. The ray
        /// list is filled again at once; a new lens list is filled inside its builder. RenewMover
        /// then swaps the new instance into the Mover.
        /// </summary>
        private void Click_miDefaultView_ListView(object sender, EventArgs e)
            {
            if (listPressed.ID == listRays.ID)
                {
                ListRays_default_view(listRays.Location);
                ListRaysUpdate();
                }
            else
                ListLens_default_view(listLens.Location);

            RenewMover();
            }
        #endregion

        #region The Menu On The Label (menuOnInfo)
        private void Click_miModify_Info(object sender, EventArgs e)
            {
            info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
            }
        #endregion

        #region The Menu On The Empty Place (menuOnEmpty)
        /// <summary>
        /// Syncs the check marks with the current flags each time the menu opens; the grid pen item
        /// is enabled only while the grid is shown.
        /// </summary>
        private void Opening_menuOnEmpty(object sender, CancelEventArgs e)
            {
            ToolStripItemCollection itmsCollect = menuOnEmpty.Items;

            ((ToolStripMenuItem)itmsCollect["miShowGrid"]).Checked = bShowGrid;
            itmsCollect["miGridPen"].Enabled = bShowGrid;

            ((ToolStripMenuItem)itmsCollect["miArrowsOnRays"]).Checked = bDirectionMarks;
            }

        private void Click_miFont(object sender, EventArgs e)
            {
            FontDialog dlg = new FontDialog();
            dlg.Font = fntSelected;

            if (dlg.ShowDialog() == DialogResult.OK)
                {
                // The lens point names, both lists and the info label take the new font; the grid
                // and the F and 2F labels use it at the next paint.
                fntSelected = dlg.Font;

                m_lens.Font_PointNames = fntSelected;
                listLens.Font = fntSelected;
                listRays.Font = fntSelected;
                info.Font = fntSelected;

                Invalidate();
                }
            }

        private void Click_miShowGrid(object sender, EventArgs e)
            {
            bShowGrid = !bShowGrid;
            Invalidate();
            }

        private void Click_miGridPen(object sender, EventArgs e)
            {
            Form_Tuning_Grid dlg = new Form_Tuning_Grid(PointToScreen(ptMouse_Up), penGrid);
            if (dlg.ShowDialog() == DialogResult.OK)
                {
                // Only colour and dash style are copied; the grid pen keeps its width.
                penGrid.Color = dlg.Pen.Color;
                penGrid.DashStyle = dlg.Pen.DashStyle;
                Invalidate();
                }
            }

        private void Click_miArrowsOnRays(object sender, EventArgs e)
            {
            bDirectionMarks = !bDirectionMarks;
            Invalidate();
            }

        /// <summary>
        /// Checks the item that matches the truncated pen width. A restored width of 1.5 checks
        /// "1", and a width of 3 checks neither.
        /// </summary>
        private void DropDownOpening_miRayWidth(object sender, EventArgs e)
            {
            ToolStripMenuItem ddItem = (ToolStripMenuItem)sender;
            ToolStripItemCollection ddItems = ddItem.DropDownItems;
            ((ToolStripMenuItem)ddItems[0]).Checked = (int)penRay.Width == 1;
            ((ToolStripMenuItem)ddItems[1]).Checked = (int)penRay.Width == 2;
            }

        private void Click_miRayWidth_1(object sender, EventArgs e)
            {
            penRay.Width = 1.0f;
            Invalidate();
            }

        private void Click_miRayWidth_2(object sender, EventArgs e)
            {
            penRay.Width = 2.0f;
            Invalidate();
            }

        private void Click_miColor_Ray(object sender, EventArgs e)
            {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = penRay.Color;
            if (dlg.ShowDialog() == DialogResult.OK)
                {
                penRay.Color = dlg.Color;
                // The triangle brush follows the ray colour.
                brushTriangles.Color = penRay.Color;
                Invalidate();
                }
            }

        private void Click_miColor_RayImaginable(object sender, EventArgs e)
            {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = penRayImaginable.Color;
            if (dlg.ShowDialog() == DialogResult.OK)
                {
                penRayImaginable.Color = dlg.Color;
                Invalidate();
                }
            }

        /// <summary>
        /// Rebuilds the whole scene and the client size. Then the rays are recomputed and the new
        /// objects are registered in the Mover.
        /// </summary>
        private void Click_miDefaultView(object sender, EventArgs e)
            {
            DefaultView();
            AllRays();

            RenewMover();
            }
        #endregion

        /// <summary>
        /// Saves 26 strings under one name: version; client width and height; font name, size and
        /// style; the ray pen (ARGB, width, dash) at positions 6 to 11; the direction flag at 12;
        /// the imaginable pen at 13 to 18; the grid flag at 19; and the grid pen at 20 to 25.
        /// Exceptions are swallowed, and the key is always closed.
        /// </summary>
        private void SaveIntoRegistry()
            {
            // Get the Registry key.
            String subKey = Form_Main.strRegKey + strAddRegKey;
            RegistryKey rk = null;
            try
                {
                // Opened, or created if it does not exist.
                rk = Registry.CurrentUser.CreateSubKey(subKey);
                if (!(rk == null))
                    {
                    // Write values, associated with the names.
                    rk.SetValue(nameMain, new string[] { m_version.ToString(),
										ClientSize.Width.ToString(), ClientSize.Height.ToString(),
										fntSelected.Name.ToString(),
										fntSelected.SizeInPoints.ToString(), ((int) fntSelected.Style).ToString(),
										penRay.Color.A.ToString(), penRay.Color.R.ToString(), penRay.Color.G.ToString(), penRay.Color.B.ToString(),
										penRay.Width.ToString(), ((int) penRay.DashStyle).ToString(),
										bDirectionMarks.ToString(),
										penRayImaginable.Color.A.ToString(),
										penRayImaginable.Color.R.ToString(), penRayImaginable.Color.G.ToString(),
										penRayImaginable.Color.B.ToString(),
										penRayImaginable.Width.ToString(), ((int) penRayImaginable.DashStyle).ToString(),
										bShowGrid.ToString(),
										penGrid.Color.A.ToString(), penGrid.Color.R.ToString(),
										penGrid.Color.G.ToString(), penGrid.Color.B.ToString(),
										penGrid.Width.ToString(), ((int) penGrid.DashStyle).ToString() }, RegistryValueKind.MultiString);
                    // I wish you to care about each next line
                    info.IntoRegistry(rk, "Info");
                    // These names must match the ones read back in RestoreFromRegistry.
                    m_lens.IntoRegistry(rk, "lens");
                    m_arrow.IntoRegistry(rk, "arrow");
                    listLens.IntoRegistry(rk, "listLens");
                    listRays.IntoRegistry(rk, "listRays");
                    }
                }
            catch
                {
                }
            finally
                {
                if (rk != null)
                    rk.Close();
                }
            }

        /// <summary>
        /// Reads back what SaveIntoRegistry wrote, only when there are exactly 26 strings and the
        /// version string is 817. Pens and the font fall back to their current values when they
        /// can't be parsed. Any exception is swallowed, leaving bRestored false.
        /// </summary>
        private void RestoreFromRegistry()
            {
            // Get the Registry key.
            String subKey = Form_Main.strRegKey + strAddRegKey;
            RegistryKey rk = null;
            try
                {
                rk = Registry.CurrentUser.OpenSubKey(subKey);
                if (!(rk == null))
                    {
                    // Restore Strings, associated with the names.
                    String[] array = (String[])rk.GetValue(nameMain);
                    if (array != null && array.Length == 26)
                        {
                        if (Convert.ToInt32(array[0]) == 817)
                            {
                            // The size is applied at once, before the objects are read back.
                            ClientSize = Auxi_Convert.ToSize(array, 1);
                            fntSelected = Auxi_Convert.ToFont(array, 3) ?? fntSelected;
                            penRay = Auxi_Convert.ToPen(array, 6) ?? penRay;
                            bDirectionMarks = Convert.ToBoolean(array[12]);
                            penRayImaginable = Auxi_Convert.ToPen(array, 13) ?? penRayImaginable;
                            bShowGrid = Convert.ToBoolean(array[19]);
                            penGrid = Auxi_Convert.ToPen(array, 20) ?? penGrid;

                            // I wish you to care about each next line
                            info = Info_Resizable.FromRegistry(this, mover, rk, "Info");
                            m_lens = Lens_DoubleConvex.FromRegistry(this, mover, rk, "lens");
                            m_arrow = Arrow_Vertical.FromRegistry(this, mover, rk, "arrow");
                            listLens = ListView_GR.FromRegistry(this, mover, rk, "listLens");
                            listRays = ListView_GR.FromRegistry(this, mover, rk, "listRays");

                            // Success requires every object and pen to be read back. Otherwise
                            // OnLoad calls DefaultView, which replaces the objects but keeps the
                            // values set above.
                            if (fntSelected != null &&
                                info != null &&
                                penRay != null &&
                                penRayImaginable != null &&
                                penGrid != null &&
                                m_lens != null &&
                                m_arrow != null &&
                                listLens != null &&
                                listRays != null
                                )
                                {
                                // Brush and image colour are derived from the restored pen and
                                // arrow, since they are not saved themselves.
                                brushTriangles.Color = penRay.Color;

                                clrImage = Auxi_Colours.IntermediateColor(0.5, m_arrow.Color, Color.White);
                                bRestored = true;
                                }
                            }
                        }
                    }
                }
            catch
                {
                }
            finally
                {
                if (rk != null)
                    rk.Close();
                }
            }
        }        // public class Form_Lens_DoubleConvex_Image
    }

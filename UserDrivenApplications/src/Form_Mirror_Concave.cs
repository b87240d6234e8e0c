/*
 * Displays a concave mirror and a movable light source, traces a ray from the source as it
 * reflects off the mirror's inner arc, and lists the mirror's measurements and the ray's values in
 * a table. Mouse handlers pass presses and drags through the Mover to whichever object is caught.
 * Whenever the mirror or source changes, RayRoute rebuilds ptsRay and calls ListParamsUpdate.
 * RenewMover must run after any of the four graphical objects is replaced. The source's bounding
 * rectangle must stay left of mirror point A; moves or menu changes that break this are rolled
 * back. Settings are written to the registry on closing and read back on load, and DefaultView
 * builds the scene when the restore fails.
 */
namespace UserDrivenApplications
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using MoveGraphLibrary;

    public partial class Form_Mirror_Concave : Form
    {
        /// <summary>
        /// Appended to Form_Main.strRegKey to form this form's registry subkey; the designer also
        /// uses it as the form's Name.
        /// </summary>
        private const string strAddRegKey = "Form_Mirror_Concave";
        /// <summary>
        /// Registry value name for the multi-string array of general settings written by
        /// SaveIntoRegistry.
        /// </summary>
        private const string nameMain = "MainParams";

        /// <summary>
        /// Written as the first saved string; RestoreFromRegistry compares that string against the
        /// literal 817, not against this field.
        /// </summary>
        private int m_version = 817;

        /// <summary>
        /// Holds the objects that can be caught by the mouse; RenewMover empties it and registers
        /// the current objects again.
        /// </summary>
        private Mover mover;
        /// <summary>
        /// The down point serves as the click-distance origin and the context menu position; the up
        /// point places the tuning forms.
        /// </summary>
        private Point ptMouse_Down, ptMouse_Up;

        private Font fntSelected;
        /// <summary>
        /// Ray polyline: the source point, then one point for each hit on the reflective arc, then
        /// the final point (a side or border hit, or a far point if nothing is hit). A count above
        /// 2 means the first segment ended on the reflective arc.
        /// </summary>
        private List<PointF> ptsRay = new List<PointF>();
        private Pen penRay = new Pen(Color.Red);
        private Pen penAlongAxis = new Pen(Color.DarkGray);

        /// <summary>
        /// Draws the short segments from each reflection point toward the mirror center.
        /// </summary>
        private Pen penAuxi = new Pen(Color.DarkGray);
        private Mirror_Concave m_mirror;
        private Flashlight m_source;
        private bool bShowGrid = true;
        /// <summary>
        /// Comment caught by the last mouse press; the comment menu's font and color handlers act
        /// on it.
        /// </summary>
        private Comment_ToRectangle cmntPressed;
        private ListView_GR listParams;
        private Info_Resizable info;
        private string txtInfo =
            "Mirror geometry can be changed by moving\n" +
            "    points A and B,\n" +
            "    end border parts near points A and B,\n" +
            "    and the middle part of the mirror.\n" +
            "Menu can be called at any place.";

        /// <summary>
        /// bAfterInit keeps RenewMover from invalidating during OnLoad; bRestored is set only when
        /// every object was read back from the registry.
        /// </summary>
        private bool bAfterInit, bRestored;
        private Pen penGrid = new Pen(Color.DarkGray);

        public Form_Mirror_Concave()
        {
            InitializeComponent();

            // Created before OnLoad because the registry restore and DefaultView both pass this
            // mover to the objects they build.
            mover = new Mover(this);
            fntSelected = Font;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Order matters: restore first, fall back to defaults, then route the ray (this needs
            // the mirror, source and list), then register the objects for mouse handling.
            RestoreFromRegistry();

            if (!bRestored)
                DefaultView();

            RayRoute();

            RenewMover();
            bAfterInit = true;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Tuning forms are closed before the object states are saved.
            CloseTuningForms();
            SaveIntoRegistry();
        }

        /// <summary>
        /// Replaces the info area, mirror, source and list, so callers must run RenewMover
        /// afterwards.
        /// </summary>
        private void DefaultView()
        {
            ClientSize = new Size(900, 650);

            // Either field can be null after a restore that failed partway.
            if (fntSelected == null)
                fntSelected = Font;
            if (penGrid == null)
                penGrid = new Pen(Color.DarkGray);

            info = new Info_Resizable(this, mover, new PointF(20F, 20F), txtInfo, fntSelected);
            info.BackColor = Color.LightYellow;

            penRay = new Pen(Color.Red);
            // Positions below are tied to the mirror center: the source is 60 pixels above it and
            // the list 80 pixels below it, both at X = 110.
            m_mirror = new Mirror_Concave(this, mover, new PointF(700F, 270F), 500, 300, 0, Color.LightBlue);
            m_mirror.Font_PointNames = fntSelected;
            m_mirror.ShowAuxiLines = false;
            m_mirror.ShowName_G = m_mirror.ShowName_N = m_mirror.ShowName_E = false;
            m_mirror.Rotatable = false;

            m_source = new Flashlight(this, mover, new PointF(110F, m_mirror.Center.Y - 60F), 0);

            List_default_view(new PointF(110F, m_mirror.Center.Y + 80F));
        }

        private void List_default_view(PointF ptLT)
        {
            // Values are label/value pairs, one pair per row. ListParamsUpdate writes to rows by
            // index (0 R, 1 AB, 2 s, 3 s/R, 4 source angle, 5 distance, 6 reflected angle, 7 f, 8
            // dX, 9 dX/f), so the order must be kept. Only the radius is filled here; blank
            // entries are placeholders.
            string[] names = new string[] { " Mirror and ray", "   " },
                values = new string[] {
                            "Radius of curvature (R = CM)", m_mirror.RadiusReflective.ToString("F2"),
                            "Mirror diameter (AB)", "   ",
                            "Sagitta (s = HM)", "   ",
                            "s / R ratio", "   ",
                            "Ray source angle", "   ",
                            "Ray distance to principal axis", "   ",
                            "Reflected ray angle", "   ",
                            "Focal length (f = R/2)", "   ",
                            "Deviation from focal point on axis (dX)", "   ",
                            "Relative deviation (dX / f)", "   "
                            };

            // Italic version of the general font, used for the column headers.
            Font fnt = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints, FontStyle.Italic);

            listParams = new ListView_GR(
                this, mover, new RectangleF(ptLT.X, ptLT.Y, 300, 200),
                names, fnt, values, fntSelected, -1);
            // Sizes the list to its content, widens the value column by 20 pixels, and sets the
            // total width to the column sum plus 16.
            listParams.MaximumHeightLimit = ListMaxHeight.Unlimited;
            listParams.OptimalHeight();
            listParams.OptimalWidth();
            listParams.SetColumnWidth(1, listParams.ColumnsWidth[1] + 20);
            listParams.Width = listParams.ColumnsSumWidth + 16;
            listParams.ShowVerGrid = true;
            // Underlines rows 3 and 6, the s/R and reflected-angle rows.
            listParams.UnderlinedItems = new int[] { 3, 6 };
            listParams.DefaultHeadTextColor = false;
            listParams.HeadTextColor = Color.Blue;
            listParams.SetComment(Side.S, SideAlignment.Right, 4, "All angles are in degrees", fntSelected, 0, ForeColor);
        }

        /// <summary>
        /// The mirror rows (0–3, 7) are refreshed on every call. The ray rows depend on ptsRay:
        /// either filled, partly blanked, or fully blanked.
        /// </summary>
        public void ListParamsUpdate()
        {
            listParams.Subitem(0, 1, m_mirror.RadiusReflective.ToString("F2")); // R
            listParams.Subitem(1, 1, m_mirror.Diameter.ToString("F2")); // AB
            listParams.Subitem(2, 1, m_mirror.Sagitta.ToString("F2")); // s
            // Example: sagitta 30 and radius 400 display as 0.075.
            listParams.Subitem(3, 1, (m_mirror.Sagitta / m_mirror.RadiusReflective).ToString("F3")); // s / R
            listParams.Subitem(7, 1, m_mirror.Focus.ToString("F2")); //  f

            if (ptsRay.Count > 2)
            {
                listParams.Subitem(4, 1, m_source.Angle_Degree.ToString("F2")); // source angle
                // Direction of the first reflected segment, from ptsRay[1] to ptsRay[2], converted
                // to degrees and passed through LimitedDegree.
                listParams.Subitem(6, 1, Auxi_Common.LimitedDegree(Auxi_Convert.RadianToDegree(Auxi_Geometry.Angle(ptsRay[1], ptsRay[2]))).ToString("F2")); // reflect angle

                PointF[] ptsOfMirror = m_mirror.BasicPoints;
                PointF ptCross;
                // The axis distance and dX are computed only when the incoming ray is horizontal
                // and heads right, and the first reflected segment crosses the segment between the
                // mirror's basic points 6 and 8.
                if (ptsRay[0].Y == ptsRay[1].Y && ptsRay[0].X < ptsRay[1].X &&
                    Auxi_Geometry.Crossing_Segments(ptsRay[1], ptsRay[2], ptsOfMirror[6], ptsOfMirror[8], out ptCross))
                {
                    listParams.Subitem(5, 1, Math.Abs(ptsRay[0].Y - m_mirror.Point_M.Y).ToString("F2")); // source distance to principal axis

                    // dX is the X gap between the crossing and basic point 7. Example: dX = 3 with
                    // f = 150 gives a relative deviation of 0.020.
                    double dX = Math.Abs(ptsOfMirror[7].X - ptCross.X);
                    listParams.Subitem(8, 1, dX.ToString("F2")); // X-deviation
                    listParams.Subitem(9, 1, (dX / m_mirror.Focus).ToString("F3")); // relative X-deviation

                    return;
                }

                // Ray rows that need the horizontal case are blanked when it does not apply.
                listParams.Subitem(5, 1, "  ");
                listParams.Subitem(8, 1, "  ");
                listParams.Subitem(9, 1, "  ");
                return;
            }

            // No reflection: every ray row is blanked and only the mirror rows keep values.
            listParams.Subitem(4, 1, "  ");
            listParams.Subitem(5, 1, "  ");
            listParams.Subitem(6, 1, "  ");
            listParams.Subitem(8, 1, "  ");
            listParams.Subitem(9, 1, "  ");
        }

        /// <summary>
        /// Must run whenever the mirror, source, list or info object is replaced, so the mover does
        /// not keep catching the old instances. Each object is registered at index 0, so the order
        /// of these calls sets their order in the mover.
        /// </summary>
        public void RenewMover()
        {
            mover.Clear();

            m_mirror.IntoMover(mover, 0);
            m_source.IntoMover(mover, 0);
            listParams.IntoMover(mover, 0);
            info.IntoMover(mover, 0);

            if (bAfterInit)
                Invalidate();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics gr = e.Graphics;

            // The grid is drawn first so the objects, the ray and the tables paint over it.
            if (bShowGrid)
                Auxi_Drawing.Grid(gr, ClientRectangle, 100, 100, penGrid, true, fntSelected);

            m_mirror.Draw(gr);
            m_source.Draw(gr);

            // Each segment of ptsRay is drawn. For i > 0 the segment starts at a reflection point,
            // because the last point only ever ends a segment.
            for (int i = 0; i < ptsRay.Count - 1; i++)
            {
                gr.DrawLine(penRay, ptsRay[i], ptsRay[i + 1]);

                if (i > 0) // additional settings
                {
                    PointF pt = ptsRay[i]; // crossing point
                    // A 40-pixel segment from the reflection point toward the mirror center shows
                    // the normal at that point.
                    gr.DrawLine(penAuxi, pt, Auxi_Geometry.PointToPoint(pt,
                                                                        Auxi_Geometry.Angle(pt, m_mirror.Center), 40)); // centripetal
                }
            }

            listParams.Draw(gr);
            info.Draw(gr);
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Stored for the click-versus-drag test in OnMouseUp and for the menu position in
            // OnContextMenuChanged.
            ptMouse_Down = e.Location;

            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject go = mover.CaughtSource;
                int node = mover.CaughtNode;

                if (go is Mirror_Concave)
                {
                    m_mirror.Press(e.Location, e.Button, node);
                }
                else if (go is Flashlight)
                {
                    m_source.Press(e.Location, e.Button, node);
                }
                else if (go is ListView_GR)
                {
                    listParams.Press(e.Location, e.Button, node);
                }
                else if (go is Comment_ToRectangle)
                {
                    // Kept for the comment menu handlers, which run after the press.
                    cmntPressed = go as Comment_ToRectangle;
                    cmntPressed.Press(e.Location, e.Button, node);
                }
                else if (go is Info_Resizable)
                {
                    info.Press(e.Location, e.Button, node);
                }
            }

            // Resetting to null ensures that assigning a menu in OnMouseUp fires
            // ContextMenuStripChanged even when the same menu is chosen twice in a row.
            ContextMenuStrip = null;
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;

            // A distance of at most 3 pixels between press and release counts as a click and may
            // open a menu; a longer one counts as a drag.
            double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
            int gr_index, gr_node;

            if (mover.Release(out gr_index, out gr_node))
            {
                GraphicalObject go = mover.ReleasedSource;

                if (e.Button == MouseButtons.Left)
                {
                    // If the released object now overlaps the mirror, it is put back and the ray
                    // is re-traced. A normal left release needs no re-trace, because OnMouseMove
                    // already traced the ray during the drag.
                    if (ForcedRelocation())
                    {
                        RayRoute();
                        Invalidate();
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    if (ForcedRelocation())
                    {
                        RayRoute();
                        Invalidate();
                        // A right release that caused a rollback opens no menu.
                        return;
                    }

                    if (dist <= 3)
                    {
                        if (go is Mirror_Concave)
                            ContextMenuStrip = menuOnMirror;
                        else if (go is Flashlight)
                            ContextMenuStrip = menuOnFlashlight;
                        else if (go is ListView_GR)
                            ContextMenuStrip = menuOnListView;
                        else if (go is Comment_ToRectangle)
                            ContextMenuStrip = menuOnComment;
                        else if (go is Info_Resizable)
                            ContextMenuStrip = menuOnInfo;
                    }
                }
            }
            else
            {
                // A right click on an empty spot opens the general menu.
                if (e.Button == MouseButtons.Right && dist <= 3)
                    ContextMenuStrip = menuOnEmpty;
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mover.Move(e.Location))
            {
                GraphicalObject go = mover.CaughtSource;

                // Only mirror and source moves affect the ray. While the source reaches point A,
                // ptsRay is emptied so no ray is drawn, and the list keeps its last values.
                if (go is Mirror_Concave || go is Flashlight)
                {
                    if (m_source.RectAround.Right < m_mirror.Point_A.X)
                        RayRoute();
                    else
                        ptsRay.Clear();
                }

                Invalidate();
            }
        }

        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            // Fires when OnMouseUp assigns a menu. Open tuning forms are closed first, and the
            // menu is shown at the press point.
            if (ContextMenuStrip != null)
            {
                CloseTuningForms();
                ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
            }
        }

        /// <summary>
        /// Closes forms of tuning of object parameters.
        /// </summary>
        private void CloseTuningForms()
        {
            listParams.CloseTuningForm();
            info.CloseTuningForm();

            m_mirror.CloseTuningForm();
        }

        /// <summary>
        /// Uses the complement of the test in OnMouseMove. On overlap, only a released source or
        /// mirror is moved back to its stored position, but the result is true for any released
        /// object.
        /// </summary>
        public bool ForcedRelocation()
        {
            bool bResult = false;
            GraphicalObject go = mover.ReleasedSource;

            if (m_source.RectAround.Right >= m_mirror.Point_A.X)
            {
                if (go is Flashlight)
                    m_source.RestorePosition();
                else if (go is Mirror_Concave)
                    m_mirror.RestorePosition();

                bResult = true;
            }

            return bResult;
        }

        /// <summary>
        /// Starts at the source's ray point and direction (radians). Each pass casts a 5001-pixel
        /// segment and finds the nearest hit. A hit on the reflective arc turns the ray and starts
        /// another pass; any other hit, or no hit, ends the ray with that point.
        /// </summary>
        public void RayRoute()
        {
            PointF
                ptRay1 = m_source.RaySource,
                pt4, ptCrss;
            double
                alpha1 = m_source.Angle,
                dist;

            PointF
                ptCenter = m_mirror.Center;

            double DIST = 5000, distFar;
            PointF ptFar;

            // Slots: 0 reflective arc, 1 side A–G, 2 side B–E, 3 back arc, 4–11 the eight source
            // border edges. Every slot is reset to distFar each pass, meaning no hit.
            double[] dists = new double[1 + 1 + 1 + 1 + 8]; // reflective arc, two sides of mirror, back arc of mirror, sides of source border

            PointF[] ptsCrosses = new PointF[1 + 1 + 1 + 1 + 8];

            PointF ptStart1 = ptRay1, ptFinish1;

            int nIndex_mirror_arc, nIndex;
            PointF[] ptsBorder = m_source.BorderLoop;

            ptsRay.Clear();
            ptsRay.Add(ptRay1);

            while (true)
            {
                distFar = DIST + 1;
                ptFar = Auxi_Geometry.PointToPoint(ptStart1, alpha1, distFar);

                for (int z = 0; z < dists.Length; z++)
                    dists[z] = distFar;

                /// reflective arc
                ptFinish1 = new PointF(0, 0);
                // Arc starting at the direction from the center to A (degrees), spanning
                // -2·AlphaAngle degrees, at the reflective radius.
                Auxi_Geometry.RayArc_CrossingsInOrder(
                    ptStart1, ptFar,
                    ptCenter, m_mirror.RadiusReflective,
                    Auxi_Convert.RadianToDegree(m_mirror.AngleCenterToA),
                    Auxi_Convert.RadianToDegree(-2 * m_mirror.AlphaAngle),
                    out nIndex_mirror_arc,
                    out pt4,
                    out ptCrss);

                if (nIndex_mirror_arc > 0)
                {
                    ptFinish1 = pt4;
                    ptsCrosses[0] = pt4;

                    dists[0] = Auxi_Geometry.Distance(ptStart1, ptFinish1);
                }     

                /// sides of the mirror
                if (Auxi_Geometry.Crossing_Segments(ptStart1, ptFar, m_mirror.Point_A, m_mirror.Point_G, out ptCrss))
                {
                    dist = Auxi_Geometry.Distance(ptStart1, ptCrss);
                    // Side hits within 1 pixel of the start are ignored, so a ray starting on a
                    // surface does not count it again.
                    if (dist > 1)
                    {
                        dists[1] = dist; ptsCrosses[1] = ptCrss;
                    }
                }

                if (Auxi_Geometry.Crossing_Segments(ptStart1, ptFar, m_mirror.Point_B, m_mirror.Point_E, out ptCrss))
                {
                    dist = Auxi_Geometry.Distance(ptStart1, ptCrss);
                    if (dist > 1)
                    {
                        dists[2] = dist; ptsCrosses[2] = ptCrss;
                    }
                }

                // Same angular range at radius plus Thickness, giving the back surface of the
                // mirror.
                Auxi_Geometry.RayArc_CrossingsInOrder(
                    ptStart1, ptFar,
                    ptCenter, m_mirror.RadiusReflective + Mirror_Concave.Thickness,
                    Auxi_Convert.RadianToDegree(m_mirror.AngleCenterToA),
                    Auxi_Convert.RadianToDegree(-2 * m_mirror.AlphaAngle),
                    out nIndex_mirror_arc,
                    out pt4,
                    out ptCrss);
                if (nIndex_mirror_arc > 0)
                {
                    dists[3] = Auxi_Geometry.Distance(ptStart1, pt4); ptsCrosses[3] = pt4;
                }

                // BorderLoop edges j to j+1 for j = 0..7, so the loop needs at least nine points.
                for (int j = 0; j < 8; j++)
                {
                    if (Auxi_Geometry.Crossing_Segments(ptStart1, ptFar, ptsBorder[j], ptsBorder[j + 1], out ptCrss))
                    {
                        dist = Auxi_Geometry.Distance(ptStart1, ptCrss);
                        if (dist > 1)
                        {
                            dists[j + 4] = dist; ptsCrosses[j + 4] = ptCrss;
                        }
                    }
                }

                // A minimum below 5000 means a real hit, because unhit slots hold 5001.
                if (Auxi_Common.MinValue(dists, false, out nIndex) < DIST)
                {
                    if (nIndex == 0) // crossing at reflective arc
                    {
                        ptsRay.Add(ptFinish1); // on border of reflective arc

                        // Angle of the tangent, perpendicular to the radius through the hit point.
                        double alphaNormal = Auxi_Geometry.Angle(ptCenter, ptFinish1) - Math.PI / 2; // tangent to circle arc at crossing point
                        // Reflection across a line at angle t maps a direction a to 2t − a.
                        // Example: with a vertical tangent (t = 90°) and a ray heading right (a =
                        // 0°), the result is 180°, heading back left.
                        double alpha2 = 2 * alphaNormal - alpha1;

                        ptStart1 = ptFinish1; alpha1 = alpha2;
                    }
                    else // crossing at side
                    {
                        // A side, back-arc or source-border hit ends the ray there.
                        ptsRay.Add(ptsCrosses[nIndex]);
                        break;
                    }
                }
                else
                {
                    // With nothing hit, the ray ends 5001 pixels away.
                    ptsRay.Add(ptFar);
                    break;
                }
            }

            // The list is refreshed every time the ray is re-traced.
            ListParamsUpdate();
        }

        private void Click_miModify_Mirror(object sender, EventArgs e)
        {
            // The tuning form opens at the release point. Its change callback only repaints and
            // does not re-trace the ray.
            m_mirror.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        private void Opening_menuOnFlashlight(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ToolStripItemCollection toolMenuItems = menuOnFlashlight.Items;
            PointF ptFocus = m_mirror.FocalPoint;

            (toolMenuItems["miHor_Flashlight"] as ToolStripMenuItem).Checked = m_source.Horizontal;
            (toolMenuItems["miVer_Flashlight"] as ToolStripMenuItem).Checked = m_source.Vertical;
            // Ray-through-focus is offered only while the source's ray point is left of the focal
            // point.
            toolMenuItems["miRayThroughFocus"].Enabled = (m_source.RaySource.X < ptFocus.X);
        }

        private void Click_miHor_Flashlight(object sender, EventArgs e)
        {
            // The position is saved first so CheckProposedConfiguration can roll back the
            // orientation change.
            m_source.StorePosition();
            m_source.Horizontal = true;

            CheckProposedConfiguration();
        }

        private void Click_miVer_Flashlight(object sender, EventArgs e)
        {
            m_source.StorePosition();
            m_source.Vertical = true;

            CheckProposedConfiguration();
        }

        /// <summary>
        /// If the new orientation makes the source reach point A, it is restored. The ray and mover
        /// are refreshed in either case, and the warning is shown only after that refresh.
        /// </summary>
        private void CheckProposedConfiguration()
        {
            bool bPosChanged = false;
            if (m_source.RectAround.Right >= m_mirror.Point_A.X)
            {
                bPosChanged = true;
                m_source.RestorePosition();
            }

            RayRoute();
            RenewMover();

            if (bPosChanged)
            {
                MessageBox.Show("Operation is blocked",
                    "Not allowed at this point",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void Click_miRayThroughFocus(object sender, EventArgs e)
        {
            // Aims from the source's Location, not from RaySource, at the focal point.
            m_source.Angle = Auxi_Geometry.Angle(m_source.Location, m_mirror.FocalPoint);
            RayRoute();

            Invalidate();
        }

        private void Click_miModify_ListView(object sender, EventArgs e)
        {
            listParams.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        private void ParamsChanged(object sender, EventArgs ea)
        {
            Invalidate();
        }

        private void Click_miDefaultView_ListView(object sender, EventArgs e)
        {
            // Builds a new list at the current spot. The new list holds placeholders, so RayRoute
            // refills it, and RenewMover registers it.
            List_default_view(listParams.Location);

            RayRoute();
            RenewMover();
        }

        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog fntDlg = new FontDialog();
            // Uses the comment stored by OnMouseDown; this menu is only assigned after a press on
            // a comment.
            fntDlg.Font = cmntPressed.Font;

            if (fntDlg.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Font = fntDlg.Font;
                Invalidate();
            }
        }

        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog clrDlg = new ColorDialog();
            clrDlg.Color = cmntPressed.Color;

            if (clrDlg.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Color = clrDlg.Color;
                Invalidate();
            }
        }

        private void Click_miModify_Info(object sender, EventArgs e)
        {
            info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        private void Opening_menuOnEmpty(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ToolStripItemCollection toolMenuItems = menuOnEmpty.Items;
            (toolMenuItems["miShowGrid"] as ToolStripMenuItem).Checked = bShowGrid;

            toolMenuItems["miGridPen"].Enabled = bShowGrid;
        }

        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog fntDlg = new FontDialog();
            fntDlg.Font = fntSelected;

            if (fntDlg.ShowDialog() == DialogResult.OK)
            {
                // The new font goes to the point names, the list and the info area.
                fntSelected = fntDlg.Font;
                m_mirror.Font_PointNames = fntSelected;
                listParams.Font = fntSelected;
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
            Form_Tuning_Grid fTun = new Form_Tuning_Grid(PointToScreen(ptMouse_Up), penGrid);

            if (fTun.ShowDialog() == DialogResult.OK)
            {
                // Only the color and dash style are copied from the dialog's pen; the width stays
                // as it was.
                penGrid.Color = fTun.Pen.Color;
                penGrid.DashStyle = fTun.Pen.DashStyle;
                Invalidate();
            }
        }

        private void DropDownOpening_miRayWidth(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            ToolStripItemCollection subMenuItems = tsmi.DropDownItems;

            (subMenuItems["miRayWidth_1"] as ToolStripMenuItem).Checked = ((int)penRay.Width == 1);
            (subMenuItems["miRayWidth_2"] as ToolStripMenuItem).Checked = ((int)penRay.Width == 2);
        }

        private void Click_miRayWidth_1(object sender, EventArgs e)
        {
            penRay.Width = 1; Invalidate();
        }

        private void Click_miRayWidth_2(object sender, EventArgs e)
        {
            penRay.Width = 2; Invalidate();
        }

        private void Click_miColor_Ray(object sender, EventArgs e)
        {
            ColorDialog clrDlg = new ColorDialog();
            clrDlg.Color = penRay.Color;

            if (clrDlg.ShowDialog() == DialogResult.OK)
            {
                penRay.Color = clrDlg.Color;

                Invalidate();
            }
        }

        private void Click_miDefaultView(object sender, EventArgs e)
        {
            // Rebuilds every object, so the ray is re-traced and the mover is renewed.
            DefaultView();
            RayRoute();

            RenewMover();
        }

        private void SaveIntoRegistry()
        {
            string strK = Form_Main.strRegKey + strAddRegKey;
            RegistryKey keyApp = null;

            try
            {
                keyApp = Registry.CurrentUser.CreateSubKey(strK);
                if (keyApp != null)
                {
                    // Nineteen strings: 0 version, 1–2 client size, 3–5 font name, size and style,
                    // 6–11 ray pen ARGB, width and dash, 12 grid flag, 13–18 grid pen.
                    // RestoreFromRegistry reads these same offsets.
                    keyApp.SetValue(nameMain,
                        new string[] {
                            m_version.ToString(),
                            ClientSize.Width.ToString(),
                            ClientSize.Height.ToString(),

                            fntSelected.Name.ToString(),
                            fntSelected.SizeInPoints.ToString(),
                            ((int)fntSelected.Style).ToString(),

                            penRay.Color.A.ToString(),
                            penRay.Color.R.ToString(),
                            penRay.Color.G.ToString(),
                            penRay.Color.B.ToString(),
                            penRay.Width.ToString(),
                            ((int)penRay.DashStyle).ToString(),

                            bShowGrid.ToString(),

                            penGrid.Color.A.ToString(),
                            penGrid.Color.R.ToString(),
                            penGrid.Color.G.ToString(),
                            penGrid.Color.B.ToString(),
                            penGrid.Width.ToString(),
                            ((int)penGrid.DashStyle).ToString()
                        },
                        RegistryValueKind.MultiString);

                    // Each object writes its own values under the given name inside this key.
                    info.IntoRegistry(keyApp, "Info");
                    m_mirror.IntoRegistry(keyApp, "mirror");
                    m_source.IntoRegistry(keyApp, "flashlight");
                    listParams.IntoRegistry(keyApp, "listParams"); 
                }
            }
            catch
            { }
            finally
            {
                if (keyApp != null)
                    keyApp.Close();
            }
        }

        private void RestoreFromRegistry()
        {
            string strK = Form_Main.strRegKey + strAddRegKey;
            RegistryKey keyApp = null;

            try
            {
                keyApp = Registry.CurrentUser.OpenSubKey(strK);
                if (keyApp != null)
                {
                    string[] astr = (string[])keyApp.GetValue(nameMain);

                    // Accepts only an array of exactly 19 strings whose first entry is 817. Any
                    // other layout skips the restore and DefaultView is used.
                    if (astr != null && astr.Length == 19 && Convert.ToInt32(astr[0]) == 817)
                    {
                        ClientSize = Auxi_Convert.ToSize(astr, 1);
                        fntSelected = Auxi_Convert.ToFont(astr, 3);

                        penRay = Auxi_Convert.ToPen(astr, 6);
                        bShowGrid = Convert.ToBoolean(astr[12]);
                        penGrid = Auxi_Convert.ToPen(astr, 13);

                        info = Info_Resizable.FromRegistry(this, mover, keyApp, "Info");
                        m_mirror = Mirror_Concave.FromRegistry(this, mover, keyApp, "mirror");
                        m_source = Flashlight.FromRegistry(this, mover, keyApp, "flashlight");
                        listParams = ListView_GR.FromRegistry(this, mover, keyApp, "listParams");

                        // If any object failed to load, bRestored stays false and DefaultView
                        // replaces everything. Any exception also leaves bRestored false.
                        if (fntSelected == null || penRay == null || penGrid == null || info == null ||
                            m_mirror == null || m_source == null || listParams == null)
                            return;

                        bRestored = true;
                    }
                }
            }
            catch
            { }
            finally
            {
                if (keyApp != null)
                    keyApp.Close();
            }
        }
    }
}

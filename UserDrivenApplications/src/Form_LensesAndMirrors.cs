/*
 * Shows four lenses and a convex mirror on one double-buffered form, and lets the mouse move,
 * reshape and tune them through a shared Mover. OnLoad restores the view from the registry or
 * falls back to DefaultView. RenewMover then registers every element with the Mover, and
 * OnFormClosing closes any open tuning forms and saves the view. A press records the point and
 * passes the caught node to the element's Press, and moves repaint the form. A release decides
 * whether a right click opens the element menu or the empty-space menu. Assigning ContextMenuStrip
 * fires OnContextMenuChanged, which is what actually shows a menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// A plano-convex, a plano-concave, a concave meniscus and a double concave lens and a convex
    /// mirror. Each one is moved by its body, reshaped by its nodes and turned by the right button;
    /// its menu opens its tuning form.
    /// </summary>
    public class Form_LensesAndMirrors : Form
    {
        /// <summary>
        /// Appended to Form_Main.strRegKey to name this form's key under HKEY_CURRENT_USER;
        /// nameMain is the value that holds the version and the client size.
        /// </summary>
        private const string strAddRegKey = "Form_LensesAndMirrors";
        private const string nameMain = "MainParams";

        /// <summary>
        /// Written as the first entry of the main value; RestoreFromRegistry accepts a saved view
        /// only when that entry reads 817.
        /// </summary>
        private int m_version = 817;

        private Mover mover;
        /// <summary>
        /// A menu appears at the press point and a tuning form at the release point; the distance
        /// between the two separates a click from a turn.
        /// </summary>
        private Point ptMouse_Down, ptMouse_Up;
        /// <summary>
        /// The object released after the last caught press; Click_miModify reads its type to decide
        /// which element's tuning form to open.
        /// </summary>
        private GraphicalObject goMenu;

        private Lens_PlanoConvex m_convex;
        private Lens_PlanoConcave m_concave;
        private Lens_ConcaveMeniscus m_meniscus;
        private Lens_DoubleConcave m_double;
        private Mirror_Convex m_mirror;

        private ContextMenuStrip menuOnElement = new ContextMenuStrip();
        private ContextMenuStrip menuOnEmpty = new ContextMenuStrip();
        /// <summary>
        /// bAfterInit stops RenewMover from invalidating during OnLoad; bRestored tells OnLoad
        /// whether every saved element came back.
        /// </summary>
        private bool bAfterInit, bRestored;

        public Form_LensesAndMirrors()
        {
            Text = "Lenses and mirrors";
            DoubleBuffered = true;
            menuOnElement.Items.Add("Modify...", null, Click_miModify);
            menuOnEmpty.Items.Add("Default view", null, Click_miDefaultView);
            menuOnElement.ShowImageMargin = menuOnEmpty.ShowImageMargin = false;
            Load += OnLoad;
            FormClosing += OnFormClosing;
            Paint += OnPaint;
            MouseDown += OnMouseDown;
            MouseMove += OnMouseMove;
            MouseUp += OnMouseUp;
            ContextMenuStripChanged += OnContextMenuChanged;

            // Created in the constructor, before Load, because DefaultView and every FromRegistry
            // call pass it to the elements they build.
            mover = new Mover(this);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // RestoreFromRegistry leaves bRestored false on a missing key, a different version, a
            // null element or any exception, and DefaultView then rebuilds every element.
            RestoreFromRegistry();
            if (!bRestored)
                DefaultView();

            // Needed after either path, because both create new element objects that the Mover
            // does not hold yet.
            RenewMover();
            bAfterInit = true;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            CloseTuningForms();
            SaveIntoRegistry();
        }

        private void DefaultView()
        {
            ClientSize = new Size(820, 560);

            m_convex = new Lens_PlanoConvex(this, mover, new PointF(80, 170), 150, 180, 0, Color.LightBlue);
            m_concave = new Lens_PlanoConcave(this, mover, new PointF(300, 170), 130, 180, 0, Color.LightBlue);
            m_meniscus = new Lens_ConcaveMeniscus(this, mover, new PointF(480, 170), 130, 180, 0, Color.LightBlue);
            m_double = new Lens_DoubleConcave(this, mover, new PointF(660, 170), 150, 180, 0, Color.LightBlue);
            m_convex.ShowName_M = m_concave.ShowName_M = m_meniscus.ShowName_M = m_double.ShowName_M = true;

            m_mirror = new Mirror_Convex(this, mover, new PointF(560, 420), 260, 220, 0, Color.LightSteelBlue);
            m_mirror.ShowAuxiLines = false;
            m_mirror.ShowNames_All = m_mirror.ShowMarks_All = false;
            m_mirror.ShowName_C = m_mirror.ShowName_F = m_mirror.ShowName_M = true;
            m_mirror.ShowMark_C = m_mirror.ShowMark_F = m_mirror.ShowMark_M = true;
        }

        private void RenewMover()
        {
            // Clearing first drops objects replaced by DefaultView or FromRegistry; the five
            // current elements are then added in a fixed order.
            mover.Clear();
            mover.Add(m_convex);
            mover.Add(m_concave);
            mover.Add(m_meniscus);
            mover.Add(m_double);
            mover.Add(m_mirror);

            // During OnLoad the form is about to paint anyway; later calls, such as the one from
            // the Default view menu, need the explicit repaint.
            if (bAfterInit)
                Invalidate();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics gr = e.Graphics;

            // The mirror is drawn first, so the lenses appear on top of it where they overlap.
            m_mirror.Draw(gr);
            m_convex.Draw(gr);
            m_concave.Draw(gr);
            m_meniscus.Draw(gr);
            m_double.Draw(gr);
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;

            // Catch returns false on empty space; nothing is pressed then, but the press point is
            // still kept for the empty-space menu.
            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject go = mover.CaughtSource;
                int node = mover.CaughtNode;

                // The element's Press gets the button and the caught node, so it can prepare for
                // whichever move, reshape or turn follows.
                if (go is Lens_PlanoConvex)
                    (go as Lens_PlanoConvex).Press(e.Location, e.Button, node);
                else if (go is Lens_PlanoConcave)
                    (go as Lens_PlanoConcave).Press(e.Location, e.Button, node);
                else if (go is Mirror_Concave)
                    (go as Mirror_Concave).Press(e.Location, e.Button, node);
            }

            // a later assignment of a menu always changes the property and shows the menu
            ContextMenuStrip = null;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Repainting after each successful Move is what makes a drag visible; DoubleBuffered
            // keeps these repaints from flickering.
            if (mover.Move(e.Location))
                Invalidate();
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Kept for Click_miModify, which opens the tuning form at this point.
            ptMouse_Up = e.Location;

            // a right button is a click, not a turn, within 3 pixels of the press point
            bool bClick = e.Button == MouseButtons.Right && Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up) <= 3;

            // Release returns true when an object was caught at the press; goMenu is set even for
            // a left release, but a menu is assigned only for a right click.
            if (mover.Release())
            {
                goMenu = mover.ReleasedSource;
                if (bClick)
                    ContextMenuStrip = menuOnElement;
            }
            else if (bClick)
                ContextMenuStrip = menuOnEmpty;
        }

        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (ContextMenuStrip != null)
            {
                CloseTuningForms();
                // Shown at the press point rather than the release point, converted to screen
                // coordinates.
                ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
            }
        }

        private void CloseTuningForms()
        {
            // Called both before a menu opens and on closing; by then OnLoad has built every
            // element, so none of these references is null.
            m_convex.CloseTuningForm();
            m_concave.CloseTuningForm();
            m_meniscus.CloseTuningForm();
            m_double.CloseTuningForm();
            m_mirror.CloseTuningForm();
        }

        private void Click_miModify(object sender, EventArgs e)
        {
            Point ptScreen = PointToScreen(ptMouse_Up);

            // The type of goMenu picks the Modify call; ParamsChanged is passed so that each
            // change made in the tuning form repaints this form.
            if (goMenu is Lens_PlanoConvex)
                (goMenu as Lens_PlanoConvex).Modify(ParamsChanged, ptScreen);
            else if (goMenu is Lens_PlanoConcave)
                (goMenu as Lens_PlanoConcave).Modify(ParamsChanged, ptScreen);
            else if (goMenu is Mirror_Concave)
                (goMenu as Mirror_Concave).Modify(ParamsChanged, ptScreen);
        }

        private void ParamsChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void Click_miDefaultView(object sender, EventArgs e)
        {
            // DefaultView builds new elements, and RenewMover swaps them into the Mover and
            // repaints, since bAfterInit is already true.
            DefaultView();
            RenewMover();
        }

        private void SaveIntoRegistry()
        {
            // Declared outside the try so that finally can close the key even when a write throws.
            RegistryKey keyApp = null;

            try
            {
                // CreateSubKey opens the key or creates it; Form_Main.strRegKey ends with a
                // backslash, so the two strings join into one path.
                keyApp = Registry.CurrentUser.CreateSubKey(Form_Main.strRegKey + strAddRegKey);
                if (keyApp != null)
                {
                    // Three strings (version, client width, client height) in the order
                    // RestoreFromRegistry reads them.
                    keyApp.SetValue(nameMain, new string[] {
                                        m_version.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString() },
                                    RegistryValueKind.MultiString);
                    // Each element writes its values under the given suffix, and FromRegistry must
                    // use the same suffix to read them back.
                    m_concave.IntoRegistry(keyApp, "concave");
                    m_meniscus.IntoRegistry(keyApp, "meniscus");
                    m_double.IntoRegistry(keyApp, "double");
                    m_mirror.IntoRegistry(keyApp, "mirror");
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

        // The plano-convex lens has no registry entry: it comes back at its default place.
        private void RestoreFromRegistry()
        {
            RegistryKey keyApp = null;

            try
            {
                // OpenSubKey returns null when nothing has been saved yet, which leaves bRestored
                // false.
                keyApp = Registry.CurrentUser.OpenSubKey(Form_Main.strRegKey + strAddRegKey);
                if (keyApp != null)
                {
                    string[] astr = (string[])keyApp.GetValue(nameMain);
                    // A save is accepted only with exactly three entries and a first entry of 817;
                    // a non-numeric first entry throws and ends in the empty catch.
                    if (astr != null && astr.Length == 3 && Convert.ToInt32(astr[0]) == 817)
                    {
                        // DefaultView runs first so that the plano-convex lens exists; the other
                        // four elements are then replaced by their saved copies.
                        DefaultView();
                        // Rebuilds the size from the saved width and height, which start at index
                        // 1.
                        ClientSize = Auxi_Convert.ToSize(astr, 1);
                        m_concave = Lens_PlanoConcave.FromRegistry(this, mover, keyApp, "concave");
                        m_meniscus = Lens_ConcaveMeniscus.FromRegistry(this, mover, keyApp, "meniscus");
                        m_double = Lens_DoubleConcave.FromRegistry(this, mover, keyApp, "double");
                        m_mirror = Mirror_Convex.FromRegistry(this, mover, keyApp, "mirror");

                        // A single null element makes bRestored false, and OnLoad then runs
                        // DefaultView over the partly restored view.
                        bRestored = m_concave != null && m_meniscus != null && m_double != null && m_mirror != null;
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

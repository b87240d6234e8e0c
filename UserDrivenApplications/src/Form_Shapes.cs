/*
 * Shows an arc, two button sketches and four union shapes on one form, all handled through a
 * shared Mover. OnLoad builds the default view, then lets RestoreFromRegistry replace the arc, the
 * sketches and the size when a complete matching save exists; the shapes always start at their
 * defaults. A press goes to the caught object's Press. A short left click on a sketch's square
 * node toggles its selection, and a short right click opens either a Copy menu for a shape or a
 * Default view menu for empty space. On closing, only the size, the arc and the sketches are
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
	/// <summary>
	/// Free shapes: an arc, two sketches of button layouts and one Element_forUnion of each shape.
	/// </summary>
	public class Form_Shapes : Form
	{
		/// <summary>
		/// Appended to Form_Main.strRegKey to name this form's key; nameMain holds the version and
		/// the client size.
		/// </summary>
		private const string strAddRegKey = "Form_Shapes";
		private const string nameMain = "Main";
		/// <summary>
		/// The first saved entry; RestoreFromRegistry ignores any save whose first entry differs
		/// from it.
		/// </summary>
		private int m_version = 825;

		private Mover mover;
		private Point ptMouse_Down, ptMouse_Up;
		private Arc arc;
		private ButtonsSketch [] sketches;
		private List<Element_forUnion> elems = new List<Element_forUnion> ();
		/// <summary>
		/// The shape element under the last press, or null; Click_miCopy copies it.
		/// </summary>
		private Element_forUnion elemPressed;
		private ContextMenuStrip menuOnElement = new ContextMenuStrip ();
		private ContextMenuStrip menuOnEmpty = new ContextMenuStrip ();
		/// <summary>
		/// Keeps RenewMover from invalidating while OnLoad is still building the view.
		/// </summary>
		private bool bAfterInit;

		// -------------------------------------------------
		public Form_Shapes ()
		{
			Text = "Shapes";
			DoubleBuffered = true;
			mover = new Mover (this);
			menuOnElement.Items.Add ("Copy", null, Click_miCopy);
			menuOnEmpty.Items.Add ("Default view", null, Click_miDefaultView);
			Load += OnLoad;
			FormClosing += OnFormClosing;
			Paint += OnPaint;
			MouseDown += OnMouseDown;
			MouseMove += OnMouseMove;
			MouseUp += OnMouseUp;
			ContextMenuStripChanged += OnContextMenuChanged;
		}
		// -------------------------------------------------        OnLoad
		private void OnLoad (object sender, EventArgs e)
		{
			// DefaultView must run first: it creates the shapes, which are never restored, and
			// gives the arc and the sketches values that remain if restoring fails.
			DefaultView ();
			RestoreFromRegistry ();		// the arc and the sketches; the shapes are not saved
			RenewMover ();
			bAfterInit = true;
		}
		// -------------------------------------------------        OnFormClosing
		private void OnFormClosing (object sender, FormClosingEventArgs e)
		{
			SaveIntoRegistry ();
		}
		// -------------------------------------------------        DefaultView
		private void DefaultView ()
		{
			ClientSize = new Size (760, 520);
			arc = new Arc (this, mover, new PointF (150, 150), 50, 110, 30, 240, Color.Orange);
			sketches = new ButtonsSketch [] {
				new ButtonsSketch (0, false, new Point (340, 40), new int [] { 0, 1, 2 }, new SolidBrush (Color.LightGreen)),
				new ButtonsSketch (1, true, new Point (340, 110), new int [] { 0, 4, 8, 12 }, new SolidBrush (Color.SkyBlue)) };
			// Clearing first makes Default view remove copies as well as the four original shapes.
			elems.Clear ();
			elems.Add (new Element_forUnion (new Circle_forUnion (this, mover, new PointF (110, 400), 60, 0, Color.SteelBlue)));
			elems.Add (new Element_forUnion (new Polygon_Regular_forUnion (this, mover, new PointF (290, 400), 70, 6, 90, Color.SeaGreen)));
			elems.Add (new Element_forUnion (new Rectangle_forUnion (this, mover, new PointF (470, 400), 130, 80, 0, Color.Goldenrod)));
			elems.Add (new Element_forUnion (new Ring_forUnion (this, mover, new PointF (650, 400), 35, 75, 0, Color.IndianRed)));
		}
		// -------------------------------------------------        RenewMover
		private void RenewMover ()
		{
			mover.Clear ();
			foreach (Element_forUnion elem in elems)
				elem.IntoMover (mover, 0);		// the last one drawn is the first one caught
			// Inserting at 0 after the elements places the arc and then each sketch ahead of every
			// shape, matching OnPaint, which draws the shapes first and the sketches last.
			mover.Insert (0, arc);
			foreach (ButtonsSketch sketch in sketches)
				mover.Insert (0, sketch);
			if (bAfterInit)
				Invalidate ();
		}
		// -------------------------------------------------        OnPaint
		private void OnPaint (object sender, PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			foreach (Element_forUnion elem in elems)
				elem.Draw (grfx);
			arc.Draw (grfx);
			foreach (ButtonsSketch sketch in sketches)
				sketch.Draw (grfx);
		}
		// -------------------------------------------------        OnMouseDown
		private void OnMouseDown (object sender, MouseEventArgs e)
		{
			ptMouse_Down = e.Location;
			// Reset on every press, so a click on the arc, a sketch or empty space cannot open the
			// Copy menu for an earlier shape.
			elemPressed = null;
			if (mover.Catch (e.Location, e.Button))
			{
				GraphicalObject go = mover.CaughtSource;
				int iNode = mover.CaughtNode;
				if (go is Arc)
					arc.Press (e.Location, e.Button, iNode);
				else if (go is Circle_forUnion)		// the polygon too: the circle is its circumcircle
					(go as Circle_forUnion).Press (e.Location, e.Button, iNode);
				else if (go is Ring_forUnion)
					(go as Ring_forUnion).Press (e.Location, e.Button, iNode);
				else if (go is Rectangle_forUnion)
					(go as Rectangle_forUnion).Press (e.Location, e.Button, iNode);
				// Stays null unless an element's ID equals the caught object's ID, so a right
				// click on the arc or a sketch opens no menu.
				elemPressed = elems.Find (elem => elem.ID == go.ID);
			}
			// Cleared so that an assignment on release changes the property and fires
			// OnContextMenuChanged.
			ContextMenuStrip = null;
		}
		// -------------------------------------------------        OnMouseMove
		private void OnMouseMove (object sender, MouseEventArgs e)
		{
			if (mover.Move (e.Location))
				Invalidate ();
		}
		// -------------------------------------------------        OnMouseUp
		private void OnMouseUp (object sender, MouseEventArgs e)
		{
			ptMouse_Up = e.Location;
			// Distance in pixels; 3 or less counts as a click, so a drag of, say, 5 pixels neither
			// toggles a sketch nor opens a menu.
			double dist = Auxi_Geometry.Distance (ptMouse_Down, ptMouse_Up);
			int iObj, iNode;
			if (mover.Release (out iObj, out iNode))
			{
				ButtonsSketch sketch = mover.ReleasedSource as ButtonsSketch;
				// A toggle needs a short left click on the sketch's square node; a left click
				// elsewhere on the sketch only ends its move.
				if (e.Button == MouseButtons.Left && sketch != null && iNode == ButtonsSketch.Node_Square && dist <= 3)
				{
					sketch.Selected = !sketch.Selected;
					Invalidate ();
				}
				else if (e.Button == MouseButtons.Right && elemPressed != null && dist <= 3)
					ContextMenuStrip = menuOnElement;
			}
			else if (e.Button == MouseButtons.Right && dist <= 3)
				ContextMenuStrip = menuOnEmpty;
		}
		// -------------------------------------------------        OnContextMenuChanged
		private void OnContextMenuChanged (object sender, EventArgs e)
		{
			// Shown at the press point, converted to screen coordinates.
			if (ContextMenuStrip != null)
				ContextMenuStrip.Show (PointToScreen (ptMouse_Down));
		}
		// -------------------------------------------------        Click_miCopy
		private void Click_miCopy (object sender, EventArgs e)
		{
			// The copy is placed 40 pixels right and down, so a shape centred at (110, 400) gets
			// its copy at (150, 440); RenewMover then adds it to the Mover and repaints.
			elems.Add (elemPressed.Copy (this, mover, new PointF (elemPressed.Center.X + 40, elemPressed.Center.Y + 40)));
			RenewMover ();
		}
		// -------------------------------------------------        Click_miDefaultView
		private void Click_miDefaultView (object sender, EventArgs e)
		{
			DefaultView ();
			RenewMover ();
		}
		// -------------------------------------------------        SaveIntoRegistry
		private void SaveIntoRegistry ()
		{
			try
			{
				// The using block closes the key; any exception is swallowed, so a failed save
				// goes unnoticed.
				using (RegistryKey rk = Registry.CurrentUser.CreateSubKey (Form_Main.strRegKey + strAddRegKey))
				{
					// Version, width and height, in the order RestoreFromRegistry checks them.
					rk.SetValue (nameMain, new string [] { m_version.ToString (), ClientSize.Width.ToString (), ClientSize.Height.ToString () },
								 RegistryValueKind.MultiString);
					arc.IntoRegistry (rk, "Arc");
					// The suffixes Sketch0 and Sketch1 must match RestoreFromRegistry, which reads
					// exactly two sketches.
					for (int i = 0; i < sketches.Length; i++)
						sketches [i].IntoRegistry (rk, "Sketch" + i);
				}
			}
			catch
			{
			}
		}
		// -------------------------------------------------        RestoreFromRegistry
		private void RestoreFromRegistry ()
		{
			try
			{
				// When nothing has been saved, rk is null, and its first use throws into the empty
				// catch, leaving the default view.
				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey (Form_Main.strRegKey + strAddRegKey))
				{
					string [] strs = (string []) rk.GetValue (nameMain);
					if (strs == null || strs.Length != 3 || Convert.ToInt32 (strs [0]) != m_version)
						return;
					// Every part is read into locals first and assigned only when all of them came
					// back, so a partial save never mixes with the defaults.
					Arc arcRestored = Arc.FromRegistry (this, mover, rk, "Arc");
					ButtonsSketch [] sketchesRestored = new ButtonsSketch [] { ButtonsSketch.FromRegistry (rk, "Sketch0"),
																			   ButtonsSketch.FromRegistry (rk, "Sketch1") };
					if (arcRestored == null || Array.IndexOf (sketchesRestored, null) >= 0)
						return;
					// The size comes from the saved width and height, which start at index 1.
					ClientSize = Auxi_Convert.ToSize (strs, 1);
					arc = arcRestored;
					sketches = sketchesRestored;
				}
			}
			catch
			{
			}
		}
	}
}

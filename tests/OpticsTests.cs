/*
 * Tests the optics demonstrations by opening each form through FormDriver and reaching its private
 * objects and ray lists by reflection. Each physics test places the light source or mirror at
 * chosen angles, reruns the form's own route calculation, and checks the ray points against
 * Snell's law, the law of reflection, the rainbow deviation formula, the focus of a concave mirror
 * or the thin-lens equation. Other tests drive dragging, context-menu commands and the saved views
 * of the plane-mirrors form. They answer the modal dialogs those commands show from a WinForms
 * timer that ticks inside the dialog's own message loop. Each test deletes the registry keys it
 * touches before and after.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	public class OpticsTests
	{
		/// <summary>
		/// Screen y grows downward, hence the minus: a step from (0, 0) to (1, -1) gives +π/4.
		/// </summary>
		static double Direction (PointF a, PointF b) { return -Math.Atan2 (b.Y - a.Y, b.X - a.X); }	// counterclockwise, radians

		static Form_AirGlass OpenAirGlass ()
		{
			// Removes the saved layout so every test opening this form starts from its default
			// arrangement.
			FormDriver.DeleteKey (Form_Main.strRegKey + "Form_AirGlass");
			return FormDriver.Open (() => new Form_AirGlass ());
		}

		[Fact]
		public void ARayThroughTheGlassBendsBySnellsLawAndIsReflectedInsidePastTheCriticalAngle ()
		{
			Form_AirGlass form = OpenAirGlass ();
			try
			{
				GlassRect glass = (GlassRect) FormDriver.Field (form, "m_glass");
				Flashlight source = (Flashlight) FormDriver.Field (form, "m_source");
				List<PointF> ray = (List<PointF>) FormDriver.Field (form, "ptsRay");
				// nAir is the air index this test assumes; the glass index comes from the form's
				// own field.
				double nAir = 1.0003, nGlass = (double) FormDriver.Field (form, "indexRefraction_CrownGlass");
				RectangleF rc = glass.RectAround;

				// into the left face at 30 degrees to its normal
				source.Angle_Degree = 30;
				// Middle of the left face. The source sits 120 back along the reversed beam
				// direction, so its ray reaches exactly this point.
				PointF ptHit = new PointF (rc.Left, rc.Top + rc.Height / 2);
				source.RaySource = Auxi_Geometry.PointToPoint (ptHit, Math.PI + source.Angle, 120);
				form.RayRoute ();
				// ray [0] is the source, ray [1] the entry point, ray [2] the exit point and ray
				// [3] a point beyond.
				Assert.Equal (ptHit.X, ray [1].X, 0);
				Assert.Equal (ptHit.Y, ray [1].Y, 0);
				double beta = Direction (ray [1], ray [2]);
				// The left face's normal is horizontal, so β is the angle of refraction. 1.0003 ·
				// sin 30° = 0.50015 must equal nGlass · sin β to 3 decimals.
				Assert.Equal (nAir * Math.Sin (Math.PI / 6), nGlass * Math.Sin (beta), 3);
				Assert.Equal (rc.Right, ray [2].X, 0);		// out through the right face, parallel to the incoming ray
				// Leaving through a face parallel to the entry face, the ray gets back its 30°
				// direction.
				Assert.Equal (Math.PI / 6, Direction (ray [2], ray [3]), 3);

				// steep entry close to the top: inside, the ray meets the top face past the critical angle
				source.Angle_Degree = 72;
				// Ten pixels below the top corner, at 72° the refracted ray reaches the top face
				// before the right one.
				ptHit = new PointF (rc.Left, rc.Top + 10);
				source.RaySource = Auxi_Geometry.PointToPoint (ptHit, Math.PI + source.Angle, 120);
				form.RayRoute ();
				beta = Direction (ray [1], ray [2]);
				Assert.Equal (rc.Top, ray [2].Y, 0);
				// The top face's normal is vertical, so the angle of incidence there is π/2 − β.
				Assert.True (Math.Sin (Math.PI / 2 - beta) > nAir / nGlass);	// incidence on the top face beyond the critical angle
				// Reflection off a horizontal face mirrors the direction, so β becomes −β.
				Assert.Equal (-beta, Direction (ray [2], ray [3]), 3);			// reflected, not refracted out
				Assert.True (ray [3].Y > rc.Top);
			}
			finally { form.Close (); FormDriver.DeleteKey (Form_Main.strRegKey + "Form_AirGlass"); }
		}

		static double DeviationDegrees (List<PointF> ray)		// between the incoming and the outgoing direction
		{
			// Directions of the first and the last segment of the route.
			double a = Direction (ray [0], ray [1]), b = Direction (ray [ray.Count - 2], ray [ray.Count - 1]);
			// cos a cos b + sin a sin b is cos (a − b), so Acos gives the unsigned angle between
			// them, from 0 to 180 degrees.
			return Math.Acos (Math.Cos (a) * Math.Cos (b) + Math.Sin (a) * Math.Sin (b)) * 180 / Math.PI;
		}

		[Fact]
		public void ADropletRefractsReflectsInsideAndSplitsRedFromBlue ()
		{
			FormDriver.DeleteKey (Form_Main.strRegKey + "Form_Droplet_Dispersion");
			Form_Droplet_Dispersion form = FormDriver.Open (() => new Form_Droplet_Dispersion ());
			try
			{
				Circle_Unicolored circle = (Circle_Unicolored) FormDriver.Field (form, "m_circle");
				Flashlight source = (Flashlight) FormDriver.Field (form, "m_source");
				// Angle 0 is a horizontal ray to the right, started 60 pixels short of the
				// circle's left edge.
				source.Angle = 0;
				source.RaySource = new PointF (circle.Center.X - circle.Radius - 60, circle.Center.Y - circle.Radius / 2);	// impact 0.5 R: 30 degrees
				form.AllRoutes ();
				double i = Math.PI / 6;
				foreach (string colour in new [] { "Red", "Blue" })
				{
					double n = (double) FormDriver.Field (form, "indexRefraction_Water_" + colour);
					List<PointF> ray = (List<PointF>) FormDriver.Field (form, "ptsRay_" + colour);
					Assert.Equal (5, ray.Count);		// source, entry, back wall, exit, far point
					// Angle of refraction inside the drop, by Snell's law with air at 1.0003.
					double r = Math.Asin (1.0003 * Math.Sin (i) / n);
					// One inner reflection turns the ray by π + 2i − 4r. For n = 1.33, r ≈ 22.1°,
					// which gives about 180 + 60 − 88.4 ≈ 151.6°.
					Assert.Equal ((Math.PI + 2 * i - 4 * r) * 180 / Math.PI, DeviationDegrees (ray), 1);
				}
				// Blue is refracted more than red, so its deviation must exceed red's by over half
				// a degree.
				Assert.True (DeviationDegrees ((List<PointF>) FormDriver.Field (form, "ptsRay_Blue"))
							 > DeviationDegrees ((List<PointF>) FormDriver.Field (form, "ptsRay_Red")) + 0.5);

				// Two radii above the centre, a horizontal ray passes clear of the circle.
				source.RaySource = new PointF (source.RaySource.X, circle.Center.Y - 2 * circle.Radius);	// now the ray misses the droplet
				form.AllRoutes ();
				// The list's cells are laid out row by row, three per row, so index row · 3 + 1 is
				// the second column.
				List<string> cells = (List<string>) FormDriver.Field (FormDriver.Field (form, "listRays"), "m_cells");
				for (int row = 0; row < 6; row++)
					Assert.Equal ("", cells [row * 3 + 1].Trim ());		// the red ray's column keeps no value of the earlier hit
			}
			finally { form.Close (); FormDriver.DeleteKey (Form_Main.strRegKey + "Form_Droplet_Dispersion"); }
		}

		[Fact]
		public void AMovedGlassComesBackAfterCloseAndReopen ()
		{
			Form_AirGlass form = OpenAirGlass ();
			try
			{
				GlassRect glass = (GlassRect) FormDriver.Field (form, "m_glass");
				RectangleF rc = glass.RectAround;
				Point pt = Point.Round (new PointF (rc.Left + rc.Width / 2, rc.Top + 20));
				FormDriver.Drag (form, pt, new Point (pt.X + 40, pt.Y + 10));
				Assert.Equal (new PointF (rc.Left + 40, rc.Top + 10), glass.RectAround.Location);
				form.Close ();

				form = FormDriver.Open (() => new Form_AirGlass ());
				Assert.Equal (new PointF (rc.Left + 40, rc.Top + 10), ((GlassRect) FormDriver.Field (form, "m_glass")).RectAround.Location);
			}
			finally { form.Close (); FormDriver.DeleteKey (Form_Main.strRegKey + "Form_AirGlass"); }
		}

		[Fact]
		public void TheListMenuModifiesAndResetsThePressedListAndNotTheRayTable ()
		{
			Form_AirGlass form = OpenAirGlass ();
			try
			{
				ListView_GR listParams = (ListView_GR) FormDriver.Field (form, "listParams"), listRay = (ListView_GR) FormDriver.Field (form, "listRay");
				// A right click on listParams presses it, so the menu commands that follow act on
				// that list only.
				FormDriver.Click (form, Middle (listParams.MainElementArea), MouseButtons.Right);
				// Menu handlers are private, so Call invokes them by reflection with the form as
				// sender.
				Call (form, "Click_miModify_ListView", form, EventArgs.Empty);
				// formTuning is set only on the list whose tuning dialog was opened.
				Assert.NotNull (FormDriver.Field (listParams, "formTuning"));
				Assert.Null (FormDriver.Field (listRay, "formTuning"));

				Call (form, "Click_miDefaultView_ListView", form, EventArgs.Empty);
				Assert.NotSame (listParams, FormDriver.Field (form, "listParams"));		// rebuilt in its default view
				// The ray table keeps its instance.
				Assert.Same (listRay, FormDriver.Field (form, "listRay"));
			}
			finally { form.Close (); FormDriver.DeleteKey (Form_Main.strRegKey + "Form_AirGlass"); }
		}

		static void Call (object obj, string method, params object [] args)		// the form's own method, private or not
		{
			// Looks the method up by name alone; an overloaded name would make GetMethod throw
			// AmbiguousMatchException.
			obj.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke (obj, args);
		}

		/// <summary>
		/// For example, 3π/2 becomes −π/2, π stays π, and −π becomes π.
		/// </summary>
		static double Turn (double a)		// into (-pi, pi]
		{
			while (a > Math.PI) a -= 2 * Math.PI;
			while (a <= -Math.PI) a += 2 * Math.PI;
			return a;
		}

		[Fact]
		public void ARayOffAPlaneMirrorLeavesAtTheAngleItCameIn ()
		{
			string key = Form_Main.strRegKey + Form_Mirrors_Plane.strAddRegKey;
			FormDriver.DeleteKey (key);
			Form_Mirrors_Plane form = FormDriver.Open (() => new Form_Mirrors_Plane ());
			try
			{
				// The second mirror in the form's list.
				Mirror_Plane mirror = ((List<Mirror_Plane>) FormDriver.Field (form, "m_mirrors")) [1];
				Flashlight source = (Flashlight) FormDriver.Field (form, "m_source");
				mirror.Angle_Degree = 20;
				// Aiming at the reflector's centre makes the hit point known in advance.
				PointF ptAim = mirror.ReflectorCenter;
				source.Angle_Degree = 70;
				// The source is placed 150 back along the reversed beam, as in the glass test.
				source.RaySource = Auxi_Geometry.PointToPoint (ptAim, source.Angle + Math.PI, 150);
				form.RayRoute ();
				List<PointF> ray = (List<PointF>) FormDriver.Field (form, "ptsRay");
				Assert.Equal (ptAim.X, ray [1].X, 0);
				Assert.Equal (ptAim.Y, ray [1].Y, 0);
				double m = mirror.Angle, aIn = Direction (ray [0], ray [1]), aOut = Direction (ray [1], ray [2]);
				Assert.Equal (Turn (aIn - m), Turn (m - aOut), 3);		// 50 degrees to the mirror on either side
				// Reflection gives 2m − aIn = 40° − 70° = −30°.
				Assert.Equal (-30 * Math.PI / 180, aOut, 3);
			}
			finally { form.Close (); FormDriver.DeleteKey (key); }
		}

		[Fact]
		public void AParallelRayNearTheAxisOfAConcaveMirrorCrossesTheAxisAtTheFocus ()
		{
			FormDriver.DeleteKey (Form_Main.strRegKey + "Form_Mirror_Concave");
			Form_Mirror_Concave form = FormDriver.Open (() => new Form_Mirror_Concave ());
			try
			{
				Mirror_Concave mirror = (Mirror_Concave) FormDriver.Field (form, "m_mirror");
				Flashlight source = (Flashlight) FormDriver.Field (form, "m_source");
				// h is the ray's height above the axis, in pixels.
				double R = mirror.RadiusReflective, h = 40;
				PointF ptM = mirror.Point_M;		// the axis runs from the centre C to the vertex M, here horizontally
				source.Angle = 0;
				// A horizontal ray starting at x 110, h above M, so it runs parallel to the axis.
				source.RaySource = new PointF (110, (float) (ptM.Y - h));
				form.RayRoute ();
				List<PointF> ray = (List<PointF>) FormDriver.Field (form, "ptsRay");
				Assert.True (ray.Count >= 3);
				PointF ptAxis;
				// Where the reflected segment meets the line through C and M.
				Auxi_Geometry.Line_Crossing (ray [1], ray [2], mirror.Center, ptM, out ptAxis);
				double aberration = R / 2 * (1 / Math.Sqrt (1 - h * h / (R * R)) - 1);	// a parallel ray at h crosses at R / (2 cos) from C
				// From M to the crossing is R/2 less the aberration. For R = 400 and h = 40 the
				// aberration is 200 · (1/√0.99 − 1) ≈ 1.008.
				Assert.Equal (R / 2 - aberration, ptM.X - ptAxis.X, 1);
				Assert.True (aberration < 0.01 * R / 2);
				// Two cells per row with the value second, so index 8 · 2 + 1 is row 8's value.
				List<string> table = (List<string>) FormDriver.Field (FormDriver.Field (form, "listParams"), "m_cells");
				Assert.Equal (Math.Abs (mirror.FocalPoint.X - ptAxis.X), double.Parse (table [8 * 2 + 1]), 2);	// row "dX", as the form shows it
			}
			finally { form.Close (); FormDriver.DeleteKey (Form_Main.strRegKey + "Form_Mirror_Concave"); }
		}

		[Fact]
		public void TheRaysThroughAThinLensMeetWhereTheLensEquationPutsTheImage ()
		{
			FormDriver.DeleteKey (Form_Main.strRegKey + "Form_Lens_DoubleConvex_Image");
			Form_Lens_DoubleConvex_Image form = FormDriver.Open (() => new Form_Lens_DoubleConvex_Image ());
			try
			{
				Lens_DoubleConvex lens = (Lens_DoubleConvex) FormDriver.Field (form, "m_lens");
				Arrow_Vertical arrow = (Arrow_Vertical) FormDriver.Field (form, "m_arrow");
				lens.Diameter = 100;				// the default lens is thick (60 across 240); the lens equation is for a thin one
				lens.Lens_Right.Thickness = 5;
				// Lensmaker's equation with the index taken as 1.5 against air at 1.0003: 1/f = (n
				// − 1)(1/R1 + 1/R2).
				double f = 1 / ((1.5 / 1.0003 - 1) * (1 / lens.Radius_lens_L + 1 / lens.Radius_lens_R));
				// An object at 2.3 f gives an image at 1/(1/f − 1/(2.3 f)) = 2.3 f / 1.3 ≈ 1.77 f.
				double d = 2.3 * f, h = 20, dImage = 1 / (1 / f - 1 / d);
				PointF ptO = lens.Location;
				// The arrow tip sits d to the left of the lens centre and h above it.
				arrow.TipPoint = new PointF ((float) (ptO.X - d), (float) (ptO.Y - h));
				// AllRays recomputes both ray paths for the new lens and arrow.
				Call (form, "AllRays");
				List<PointF> ray1 = (List<PointF>) FormDriver.Field (form, "ptsRay_1_Horizontal"),
							 ray2 = (List<PointF>) FormDriver.Field (form, "ptsRay_2_ToLensCenter");
				Assert.Equal (4, ray1.Count);		// source, into the lens, out of it, far point
				Assert.Equal (4, ray2.Count);
				PointF ptImage;
				// The outgoing segments of the horizontal ray and of the ray through the centre
				// cross at the image of the tip.
				Assert.True (Auxi_Geometry.Line_Crossing (ray1 [2], ray1 [3], ray2 [2], ray2 [3], out ptImage));
				// Accepted within 3% of the thin-lens distance.
				Assert.InRange ((ptImage.X - ptO.X) / dImage, 0.97, 1.03);
				Assert.InRange ((ptImage.Y - ptO.Y) / (h * dImage / d), 0.97, 1.03);	// inverted, h d' / d below the axis
			}
			finally { form.Close (); FormDriver.DeleteKey (Form_Main.strRegKey + "Form_Lens_DoubleConvex_Image"); }
		}

		// Answers the modal dialog of type T that open() brings up, as a user would, from a timer running inside its loop.
		static void Answering<T> (Action open, Action<T> answer) where T : Form
		{
			// An exception thrown inside the tick is kept here and rethrown once open() has
			// returned.
			Exception failure = null;
			bool answered = false;
			// A WinForms timer ticks on the UI thread, so its ticks run inside the modal dialog's
			// message loop while open() is blocked.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					T dlg = f as T;
					// Skips forms of other types and a dialog not yet visible; the next tick looks
					// again.
					if (dlg == null || !dlg.Visible) continue;
					// Stopped first so that no later tick can answer the dialog a second time.
					timer.Stop ();
					answered = true;
					try { answer (dlg); }
					catch (Exception ex) { failure = ex; }
					// Closes the dialog if answer left it open, so the modal loop ends and open()
					// returns.
					if (!dlg.IsDisposed && dlg.Visible) dlg.Close ();
					return;
				}
			};
			timer.Start ();
			try { open (); }
			finally { timer.Stop (); timer.Dispose (); }
			if (failure != null) throw failure;
			// Fails if the dialog never appeared while open() ran.
			Assert.True (answered);
		}

		// Answers the file dialog that open() brings up with the file, as a user types its name and presses Open or Save;
		// a message box after it fails the test.
		static void ChoosingFile (Action open, string file)
		{
			bool chosen = false;
			// The title of the first unexpected modal form, reported as the failure.
			string message = null;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form> ().LastOrDefault (form => form.Visible && form.Modal);	// the topmost dialog
				if (f == null) return;
				// Reads a private field named owner from that form; only when it holds a
				// FileDialog is the form treated as the file dialog.
				FieldInfo fiOwner = f.GetType ().GetField ("owner", BindingFlags.Instance | BindingFlags.NonPublic);
				FileDialog dlg = (fiOwner == null) ? null : fiOwner.GetValue (f) as FileDialog;
				// Only the first file dialog gets the name. Any other modal form, or a file dialog
				// seen after the choice, is closed and its title kept.
				if (dlg != null && !chosen)
				{
					chosen = true;
					BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
					((ComboBox) typeof (FileDialog).GetField ("fileNameComboBox", flags).GetValue (dlg)).Text = file;
					Button btn = (Button) typeof (FileDialog).GetField ("openSaveButton", flags).GetValue (dlg);
					f.BeginInvoke ((MethodInvoker) btn.PerformClick);		// after this tick: the timer ticks no more while a tick is running
				}
				else { message = message ?? f.Text; f.Close (); }
			};
			timer.Start ();
			try { open (); }
			finally { timer.Stop (); timer.Dispose (); }
			// Fails if no file dialog appeared, and names any other dialog that did.
			Assert.True (chosen);
			Assert.Null (message);
		}

		/// <summary>
		/// Rounded centre of a rectangle, where the tests click buttons.
		/// </summary>
		static Point Middle (RectangleF rc) { return Point.Round (new PointF (rc.Left + rc.Width / 2, rc.Top + rc.Height / 2)); }

		[Fact]
		public void APlaneMirrorsViewIsSavedByNameSelectedAgainAfterAChangeAndItsNameDeleted ()
		{
			string key = Form_Main.strRegKey + Form_Mirrors_Plane.strAddRegKey;
			// The view dialogs keep registry keys of their own, so all three are cleared before
			// and after.
			string [] keys = { key, Form_Main.strRegKey + "Form_PersonalData_SaveView", Form_Main.strRegKey + "Form_Functions_SelectView" };
			foreach (string k in keys) FormDriver.DeleteKey (k);
			Form_Mirrors_Plane form = FormDriver.Open (() => new Form_Mirrors_Plane ());
			try
			{
				// The form's list of saved view names, checked again after each dialog.
				List<string> names = (List<string>) FormDriver.Field (form, "m_viewNames");
				PointF ptSaved = new PointF (260, 380);
				((Flashlight) FormDriver.Field (form, "m_source")).RaySource = ptSaved;

				// Save As opens the save-view dialog; the answer types a name and clicks Save.
				Answering<Form_PersonalData_SaveView> (() => Call (form, "Click_miSaveAs_View", null, EventArgs.Empty), dlg =>
				{
					((TextBox) FormDriver.Field (dlg, "textboxNewName")).Text = "Dusk";
					FormDriver.Click (dlg, Middle (((Button_GR) FormDriver.Field (dlg, "btnSave")).RectAround));
				});
				Assert.Equal (new [] { "Dusk" }, names);
				Assert.Contains ("Dusk", form.Text);
				// Each saved view gets a subkey View_ followed by its name under the form's key.
				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey (key + "\\View_Dusk")) Assert.NotNull (rk);

				// The default view moves the source away, so the later check proves that selecting
				// the view restored it.
				Call (form, "Click_miDefaultView", null, EventArgs.Empty);
				Assert.NotEqual (ptSaved, ((Flashlight) FormDriver.Field (form, "m_source")).RaySource);

				Answering<Form_Functions_SelectView> (() => Call (form, "Click_miSelect_View", null, EventArgs.Empty), dlg =>
				{
					ListBox_GR list = (ListBox_GR) FormDriver.Field (dlg, "listboxViews");
					// A point 4 below the first line of text selects the first and only name.
					FormDriver.Click (dlg, Point.Round (new PointF (list.Left + 10, list.TextTop + 4)));
					FormDriver.Click (dlg, Middle (((Button_GR) FormDriver.Field (dlg, "btnShow")).RectAround));
				});
				Assert.Equal (ptSaved, ((Flashlight) FormDriver.Field (form, "m_source")).RaySource);
				// The ray is rerouted from the restored source, since its first point is the
				// source.
				Assert.Equal (ptSaved, ((List<PointF>) FormDriver.Field (form, "ptsRay")) [0]);
				Assert.Contains ("Dusk", form.Text);

				// This dialog uses standard list and button controls, so it is answered with
				// SelectedIndex and PerformClick.
				Answering<Form_Mirrors_DeleteViewName> (() => Call (form, "Click_miDelete_ViewName", null, EventArgs.Empty), dlg =>
				{
					((ListBox) FormDriver.Field (dlg, "listNames")).SelectedIndex = 0;
					((Button) FormDriver.Field (dlg, "btnDelete")).PerformClick ();
					((Button) FormDriver.Field (dlg, "btnClose")).PerformClick ();
				});
				Assert.Empty (names);
				// Deleting the name also removes its registry subkey.
				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey (key + "\\View_Dusk")) Assert.Null (rk);
			}
			finally { form.Close (); foreach (string k in keys) FormDriver.DeleteKey (k); }
		}

		[Fact]
		public void PlaneMirrorsReopenedSaveTheirViewInAFileAndRestoreItFromThere ()
		{
			string key = Form_Main.strRegKey + Form_Mirrors_Plane.strAddRegKey;
			string file = System.IO.Path.Combine (System.IO.Path.GetTempPath (), "PlaneMirrorsViewTest.bin");
			FormDriver.DeleteKey (key);
			// Deleted so the save dialog finds no file of that name.
			System.IO.File.Delete (file);		// else the save dialog asks whether to replace it
			// The first instance is closed at once, leaving a saved layout behind.
			FormDriver.Open (() => new Form_Mirrors_Plane ()).Close ();
			Form_Mirrors_Plane form = FormDriver.Open (() => new Form_Mirrors_Plane ());		// its layout from the registry
			try
			{
				PointF ptSaved = new PointF (260, 380);
				((Flashlight) FormDriver.Field (form, "m_source")).RaySource = ptSaved;
				// The save dialog gets the temporary file's name; any message box after it fails
				// the test.
				ChoosingFile (() => Call (form, "Click_miSaveInFile_View", null, EventArgs.Empty), file);
				// Default view first, so the restore must bring back the saved source.
				Call (form, "Click_miDefaultView", null, EventArgs.Empty);
				Assert.NotEqual (ptSaved, ((Flashlight) FormDriver.Field (form, "m_source")).RaySource);

				ChoosingFile (() => Call (form, "Click_miRestoreFromFile_View", null, EventArgs.Empty), file);
				Assert.Equal (ptSaved, ((Flashlight) FormDriver.Field (form, "m_source")).RaySource);
			}
			finally { form.Close (); FormDriver.DeleteKey (key); System.IO.File.Delete (file); }
		}

		[Fact]
		public void APlaneMirrorsViewRenamedIsSelectedUnderItsNewNameWithItsLayoutAndTheOldNameIsGone ()
		{
			string key = Form_Main.strRegKey + Form_Mirrors_Plane.strAddRegKey;
			string [] keys = { key, Form_Main.strRegKey + "Form_PersonalData_SaveView", Form_Main.strRegKey + "Form_Functions_SelectView",
				Form_Main.strRegKey + "Form_Functions_RenameView" };
			foreach (string k in keys) FormDriver.DeleteKey (k);
			Form_Mirrors_Plane form = FormDriver.Open (() => new Form_Mirrors_Plane ());
			try
			{
				List<string> names = (List<string>) FormDriver.Field (form, "m_viewNames");
				string [] saved = { "Dawn", "Dusk" };		// saved in turn: the current view is the second name
				PointF [] pts = { new PointF (260, 380), new PointF (300, 420) };
				for (int i = 0; i < saved.Length; i++)
				{
					((Flashlight) FormDriver.Field (form, "m_source")).RaySource = pts [i];
					// The lambda captures i, but Answering runs it before the loop moves on, so
					// each save gets its own name.
					Answering<Form_PersonalData_SaveView> (() => Call (form, "Click_miSaveAs_View", null, EventArgs.Empty), dlg =>
					{
						((TextBox) FormDriver.Field (dlg, "textboxNewName")).Text = saved [i];
						FormDriver.Click (dlg, Middle (((Button_GR) FormDriver.Field (dlg, "btnSave")).RectAround));
					});
				}
				// Rename acts on the current view, which is Dusk.
				Answering<Form_Functions_RenameView> (() => Call (form, "Click_miRename_View", null, EventArgs.Empty), dlg =>
				{
					((TextBox) FormDriver.Field (dlg, "textboxNewName")).Text = "Aurora";
					FormDriver.Click (dlg, Middle (((Button_GR) FormDriver.Field (dlg, "btnRename")).RectAround));
				});
				// Dusk gives way to Aurora, which is listed ahead of Dawn.
				Assert.Equal (new [] { "Aurora", "Dawn" }, names);
				Assert.Contains ("Aurora", form.Text);
				// The old view's subkey is gone.
				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey (key + "\\View_Dusk")) Assert.Null (rk);

				Call (form, "Click_miDefaultView", null, EventArgs.Empty);
				Answering<Form_Functions_SelectView> (() => Call (form, "Click_miSelect_View", null, EventArgs.Empty), dlg =>
				{
					ListBox_GR list = (ListBox_GR) FormDriver.Field (dlg, "listboxViews");
					// Selecting the first line must bring back the layout saved as Dusk, now under
					// the name Aurora.
					FormDriver.Click (dlg, Point.Round (new PointF (list.Left + 10, list.TextTop + 4)));
					FormDriver.Click (dlg, Middle (((Button_GR) FormDriver.Field (dlg, "btnShow")).RectAround));
				});
				Assert.Equal (pts [1], ((Flashlight) FormDriver.Field (form, "m_source")).RaySource);
				Assert.Contains ("Aurora", form.Text);
			}
			finally { form.Close (); foreach (string k in keys) FormDriver.DeleteKey (k); }
		}
	}
}

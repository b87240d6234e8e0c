/*
 * Opens every demonstration from the main form's buttons, and round-trips colours, fonts and pens
 * through Auxi_Convert. It also checks the endpoint rules of Auxi_Common.ValueInRange. The button
 * test deletes each form's saved settings both before and after opening it, so each form starts
 * from defaults and leaves nothing stored. The conversion tests lay values out in string arrays
 * and read them back from a start index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MoveGraphLibrary;
using UserDrivenApplications;
using Xunit;

namespace UserDrivenApplications.Tests
{
	public class StartAndHelpersTests
	{
		// Form_Main's buttons and the demonstrations they open, one row a button
		static readonly Dictionary<string, Type> demos = new Dictionary<string, Type> {
			{ "Solitary controls", typeof (Form_Control_Solitary) },
			{ "Plane mirrors", typeof (Form_Mirrors_Plane) },
			{ "Concave mirror", typeof (Form_Mirror_Concave) },
			{ "Image in double convex lens", typeof (Form_Lens_DoubleConvex_Image) },
			{ "Ray through glass", typeof (Form_AirGlass) },
			{ "Dispersion in droplet", typeof (Form_Droplet_Dispersion) },
			{ "Three connected buses", typeof (Form_ConnectedBuses_Three) },
			{ "Connected buses (summary)", typeof (Form_ConnectedBuses_Summary) },
			{ "Person with connected bus", typeof (Form_PersonPlusBus) },
			{ "Shapes", typeof (Form_Shapes) },
			{ "Lenses and mirrors", typeof (Form_LensesAndMirrors) },
		};

		[Fact]
		public void EachButtonOfTheMainFormOpensItsDemonstration ()
		{
			// The main form must be shown and its messages pumped before its buttons exist and can
			// be clicked.
			using (Form_Main main = new Form_Main ())
			{
				main.Show ();
				Application.DoEvents ();
				List<Button> buttons = new List<Button> ();
				// Only buttons that sit directly on one of the main form's own controls are
				// collected.
				foreach (Control panel in main.Controls)
					buttons.AddRange (panel.Controls.OfType<Button> ());
				// Comparing the sorted texts catches a missing, extra or renamed button before the
				// dictionary lookup below could throw.
				Assert.Equal (demos.Keys.OrderBy (s => s), buttons.Select (btn => btn.Text).OrderBy (s => s));
				foreach (Button btn in buttons)
				{
					Type type = demos [btn.Text];
					FormDriver.DeleteKey (Form_Main.strRegKey + type.Name);
					btn.PerformClick ();
					Application.DoEvents ();
					// The most recently opened form is the one the click just created.
					Form opened = Application.OpenForms [Application.OpenForms.Count - 1];
					Assert.IsType (type, opened);
					opened.Close ();
					FormDriver.DeleteKey (Form_Main.strRegKey + type.Name);
				}
			}
		}

		[Fact]
		public void ColourFontAndPenWrittenAsTheFormsWriteThemReadBackEqual ()
		{
			Color clr = Color.FromArgb (120, 10, 200, 30);
			Font fnt = new Font ("Arial", 10.5f, FontStyle.Bold | FontStyle.Italic);
			Pen pen = new Pen (Color.FromArgb (255, 1, 2, 3), 3);
			pen.DashStyle = DashStyle.Dot;
			// The colour takes indices 0-3 (A, R, G, B), the font 4-6 (name, size, integer style)
			// and the pen 7-12 (A, R, G, B, width, integer dash style).
			string [] strs = { clr.A.ToString (), clr.R.ToString (), clr.G.ToString (), clr.B.ToString (),
							   fnt.Name, fnt.SizeInPoints.ToString (), ((int) fnt.Style).ToString (),
							   pen.Color.A.ToString (), pen.Color.R.ToString (), pen.Color.G.ToString (), pen.Color.B.ToString (),
							   pen.Width.ToString (), ((int) pen.DashStyle).ToString () };
			Assert.Equal (clr, Auxi_Convert.ToColor (strs, 0));
			Font fntRead = Auxi_Convert.ToFont (strs, 4);
			// Only the size and style are compared; the font name is not checked.
			Assert.Equal (fnt.SizeInPoints, fntRead.SizeInPoints);
			Assert.Equal (fnt.Style, fntRead.Style);
			Pen penRead = Auxi_Convert.ToPen (strs, 7);
			// The pen colour is compared by its ARGB value.
			Assert.Equal (pen.Color.ToArgb (), penRead.Color.ToArgb ());
			Assert.Equal (pen.Width, penRead.Width);
			Assert.Equal (DashStyle.Dot, penRead.DashStyle);
		}

		[Fact]
		public void BadStringsGiveNullFontAndPen ()
		{
			string [] strs = { "Arial", "big", "x", "1", "2", "3", "4", "wide", "0" };
			// Reading from index 0, the size "big" is not a number.
			Assert.Null (Auxi_Convert.ToFont (strs, 0));
			// Reading from index 3, the width "wide" is not a number.
			Assert.Null (Auxi_Convert.ToPen (strs, 3));
			// Only one string is left from index 8, which is too few for a font.
			Assert.Null (Auxi_Convert.ToFont (strs, 8));	// too short
		}

		[Fact]
		public void ValueInRangeIncludesBothEndsOrExcludesTheSecond ()
		{
			Assert.True (Auxi_Common.ValueInRange (2.0, 2.0, 5.0, ValueInRangeMask.INCLUDE_BOTH));
			Assert.True (Auxi_Common.ValueInRange (5.0, 2.0, 5.0, ValueInRangeMask.INCLUDE_BOTH));
			// With the ends reversed, the test still expects 5 to count as inside.
			Assert.True (Auxi_Common.ValueInRange (5.0, 5.0, 2.0, ValueInRangeMask.INCLUDE_BOTH));	// ends in either order
			// A value just 0.0001 past the upper end is already outside.
			Assert.False (Auxi_Common.ValueInRange (5.0001, 2.0, 5.0, ValueInRangeMask.INCLUDE_BOTH));
			// EXCLUDE_SECOND keeps the first end, 2.0, and leaves out only the second, 5.0.
			Assert.True (Auxi_Common.ValueInRange (2.0, 2.0, 5.0, ValueInRangeMask.EXCLUDE_SECOND));
			Assert.False (Auxi_Common.ValueInRange (5.0, 2.0, 5.0, ValueInRangeMask.EXCLUDE_SECOND));
		}
	}
}

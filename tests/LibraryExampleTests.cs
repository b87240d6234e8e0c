/*
 * Checks library objects on the empty form of MoverFormTest. A bar chart is drawn into a bitmap
 * and its pixels are sampled. The pie-chart parameters dialog is opened for a one-sector chart and
 * dragged by its colour group. Plot_Adh's tuning form is clicked once to see that the change
 * reaches the handler given to Modify. Registry keys of the dialogs are deleted before and after.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	// Faults the library's example showed: objects and dialogs that the program itself never uses.
	public class LibraryExampleTests : MoverFormTest
	{
		[Fact]
		public void ABarRisesFromTheBaseLevelTowardItsValue ()
		{
			// One bar of value 4 on a scale of 0 to 5, drawn in a 100 by 100 area at the bitmap's
			// origin.
			BarChart chart = new BarChart (form, new RectangleF (0, 0, 100, 100), new [] { "A" }, new double [,] { { 4 } }, 0, 5,
			                               new List<Color> { Color.Red });
			using (Bitmap bmp = new Bitmap (120, 120))
			{
				using (Graphics g = Graphics.FromImage (bmp))
					chart.Draw (g);
				Assert.Equal (Color.Red.ToArgb (), bmp.GetPixel (50, 90).ToArgb ());		// value 4 of 0..5: the bar spans y 20..100
				// At y 10, above the bar's top at 20, the pixel must not be red.
				Assert.NotEqual (Color.Red.ToArgb (), bmp.GetPixel (50, 10).ToArgb ());
			}
		}

		[Fact]
		public void ThePieChartDialogOfAOneSectorChartPlacesItsSampleAndLetsItsColourGroupBeDragged ()
		{
			string key = Auxi_DLL_Internal.PathDefinedByExecutable () + "Form_PieChartParams";
			FormDriver.DeleteKey (key);
			// A single value, so the dialog has exactly one sample to place.
			PieChart pie = new PieChart (form, new PointF (300, 250), 70, 0, new double [] { 5 }, new [] { "all" });
			Form_PieChartParams dlg = FormDriver.Open (() => new Form_PieChartParams (pie, "Pie", () => { }, new Point (100, 100)));
			try
			{
				Group group = (Group) FormDriver.Field (dlg, "groupColors");
				RectSample sample = ((List<RectSample>) FormDriver.Field (dlg, "rcSamples")) [0];
				Assert.False (float.IsNaN (sample.Center.Y));
				// 8 pixels in from the group's corner, a point on the group itself.
				Point pt = Point.Round (new PointF (group.RectAround.Left + 8, group.RectAround.Top + 8));
				FormDriver.Drag (dlg, pt, new Point (pt.X + 20, pt.Y + 10));
				// The group moves the full 20 to the right; 8 is taken off again because pt
				// started 8 to the right of its left edge.
				Assert.Equal (pt.X + 20 - 8, group.RectAround.Left, 0);
			}
			finally { dlg.Close (); FormDriver.DeleteKey (key); }
		}

		[Fact]
		public void PlotAdhsTuningFormReportsAChangeToTheHandlerGivenToModify ()
		{
			string key = Auxi_DLL_Internal.PathDefinedByExecutable () + "Form_Tuning_Plot";
			FormDriver.DeleteKey (key);
			try
			{
				Plot_Adh plot = new Plot_Adh (form, mover, new RectangleF (100, 100, 250, 150));
				int nChanged = 0;
				plot.Modify ((s, e) => nChanged++, new Point (300, 300));
				Form tuning = plot.TuningForm;
				Application.DoEvents ();
				// Private field of the tuning form, read by reflection.
				CheckBox_GR check = (CheckBox_GR) FormDriver.Field (tuning, "checkboxShow_Frame");
				Point pt = Point.Round (Auxi_Geometry.Middle (check.MainElementArea));
				FormDriver.Click (tuning, pt);
				Assert.False (plot.ShowFrame);
				// Exactly one change report, for the single click.
				Assert.Equal (1, nChanged);
				tuning.Close ();
			}
			finally
			{
				FormDriver.DeleteKey (key);
			}
		}
	}
}

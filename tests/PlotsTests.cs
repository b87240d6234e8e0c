/*
 * Tests a Plot and its scales through the form and mover inherited from MoverFormTest. Each drag
 * goes through Catch, Move and Release in that order. A plot's values go to a registry subkey and
 * are read back, and the subkey is deleted afterwards. The horizontal scale's parameter dialog is
 * driven by clicks on its check boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	public class PlotsTests : MoverFormTest
	{
		/// <summary>
		/// The test fails at once if nothing is caught at ptFrom, so Move and Release only run
		/// after a real catch.
		/// </summary>
		void Drag (Point ptFrom, Point ptTo)
		{
			Assert.True (mover.Catch (ptFrom, MouseButtons.Left));
			mover.Move (ptTo);
			mover.Release ();
		}

		[Fact]
		public void APlotsBorderAndBodyDragsCarryItsScalesAndItsValuesComeBackFromTheRegistry ()
		{
			Plot plot = new Plot (form, new RectangleF (150, 80, 300, 200));
			plot.IntoMover (mover, 0);
			// x 450 is the right edge (150 + 300) at mid-height 180, so moving it 50 to the right
			// widens the area from 300 to 350.
			Drag (new Point (450, 180), new Point (500, 180));		// the right border
			Assert.Equal (new RectangleF (150, 80, 350, 200), plot.PlottingArea);
			// This point is inside the body, so the shift of (-20, +20) moves the corner from
			// (150, 80) to (130, 100) and keeps the size.
			Drag (new Point (300, 180), new Point (280, 200));		// the body
			Assert.Equal (new RectangleF (130, 100, 350, 200), plot.PlottingArea);
			Assert.Equal (plot.PlottingArea, plot.HorScales [0].RelatedRect);
			Assert.Equal (plot.PlottingArea, plot.VerScales [0].RelatedRect);

			string key = Form_Main.strRegKey + "PlotsTests";
			try
			{
				RegistryKey rk = Registry.CurrentUser.CreateSubKey (key);
				plot.ValueRight = 250;
				plot.IntoRegistry (rk, "plot");
				Plot back = Plot.FromRegistry (form, rk, "plot");
				rk.Close ();
				Assert.Equal (plot.PlottingArea, back.PlottingArea);
				// Only ValueRight was changed, and the other three values are expected back as 0,
				// 10 and -10.
				Assert.Equal (new [] { 0.0, 250.0, 10.0, -10.0 }, new [] { back.ValueLeft, back.ValueRight, back.ValueTop, back.ValueBottom });
			}
			finally { FormDriver.DeleteKey (key); }
		}

		[Fact]
		public void TheHorizontalScaleDialogEnablesItsValuesButtonsOnlyWhileSomeNumbersAreShown ()
		{
			PlotsArea_Uni area = new PlotsArea_Uni (form, mover, new RectangleF (70, 90, 250, 150));
			area.HorScale.Modify (null, new Point (0, 0));
			Form dlg = area.HorScale.HorParamsForm;
			try
			{
				Button_Text_Uni btnFormat = (Button_Text_Uni) FormDriver.Field (dlg, "btnFormat");
				List<CheckBox_Uni> shown = new List<CheckBox_Uni> ();
				foreach (string name in new [] { "checkboxShow_Left", "checkboxShow_Inner", "checkboxShow_Right" })
				{
					CheckBox_Uni check = (CheckBox_Uni) FormDriver.Field (dlg, name);
					if (check.Checked) shown.Add (check);
				}
				Assert.NotEmpty (shown);
				foreach (CheckBox_Uni check in shown)
				{
					FormDriver.Click (dlg, Point.Round (Auxi_Geometry.Middle (check.MainElementArea)));
					Assert.False (check.Checked);
					// With two boxes checked, the button stays on after the first click and goes
					// off after the second.
					Assert.Equal (check != shown [shown.Count - 1], btnFormat.Enabled);		// off once no numbers are shown
				}
				FormDriver.Click (dlg, Point.Round (Auxi_Geometry.Middle (shown [0].MainElementArea)));
				Assert.True (btnFormat.Enabled);
			}
			finally { dlg.Close (); }
		}

		[Fact]
		public void APlotsScaleDraggedThroughTheMoverMovesAcrossItsLine ()
		{
			Plot plot = new Plot (form, new RectangleF (150, 80, 300, 200));
			plot.IntoMover (mover, 0);
			Scale scale = plot.HorScales [0];
			RectangleF rc = scale.Frame;
			// The point is at mid-width and 2 pixels above the frame's bottom, so it lies inside
			// the scale.
			Point pt = Point.Round (new PointF (rc.X + rc.Width / 2, rc.Bottom - 2));
			Assert.True (mover.Catch (pt, MouseButtons.Left));
			Assert.Same (scale, mover.CaughtSource);
			// Press gets the node the mover caught, called between Catch and Move as a form would
			// call it.
			scale.Press (pt, MouseButtons.Left, mover.CaughtNode);
			mover.Move (new Point (pt.X + 20, pt.Y + 30));
			mover.Release ();
			// Only the vertical part of the (20, 30) move is applied, so X stays at rc.X.
			Assert.Equal (rc.Y + 30, scale.Frame.Y, 3);
			Assert.Equal (rc.X, scale.Frame.X, 3);
		}
	}
}

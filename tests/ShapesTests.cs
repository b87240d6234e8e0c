/*
 * Checks Form_Shapes and the Arc it uses by driving the mouse. The form tests open the form, act
 * through its handlers, then close and reopen it to see what the registry kept. The arc-limit
 * tests build their own arc on the shared mover and move a pressed node. The form's subkey is
 * deleted before and after each form test, so each one starts from the form's defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	// The arc, the button sketches and the shapes of Element_forUnion: the Shapes form through its own
	// mouse handlers, the arc through Catch, its Press and Move, as that form drives it.
	public class ShapesTests : MoverFormTest
	{
		const string key = "Form_Shapes";

		[Fact]
		public void AMovedArcAndAClickedAndMovedSketchComeBackAfterCloseAndReopen ()
		{
			FormDriver.DeleteKey (Form_Main.strRegKey + key);
			Form_Shapes form = FormDriver.Open (() => new Form_Shapes ());
			try
			{
				Arc arc = (Arc) FormDriver.Field (form, "arc");
				PointF ptC = arc.Center;
				// Half the sweep angle, at the radius halfway between inner and outer, puts the
				// point inside the arc's body, so the drag moves the whole arc by (30, 20).
				Point pt = Point.Round (Auxi_Geometry.PointToPoint (ptC, arc.Angle_Head + arc.Angle_Arc / 2, (arc.RadiusInner + arc.RadiusOuter) / 2));
				FormDriver.Drag (form, pt, new Point (pt.X + 30, pt.Y + 20));
				Assert.Equal (new PointF (ptC.X + 30, ptC.Y + 20), arc.Center);

				ButtonsSketch sketch = ((ButtonsSketch []) FormDriver.Field (form, "sketches")) [0];
				bool bSelected = sketch.Selected;
				Rectangle rc = sketch.RectAround;
				// The test expects a click 11 pixels in from the top-right corner to toggle
				// selection. It expects a drag from near the bottom-left corner to move the sketch
				// by (40, 50).
				Point ptSquare = new Point (rc.Right - 11, rc.Top + 11);
				FormDriver.Click (form, ptSquare);
				Assert.Equal (!bSelected, sketch.Selected);
				FormDriver.Drag (form, new Point (rc.Left + 3, rc.Bottom - 3), new Point (rc.Left + 43, rc.Bottom + 47));
				form.Close ();

				// The reopened form must show the arc, the sketch's place and its selection as
				// they were at closing.
				form = FormDriver.Open (() => new Form_Shapes ());
				Assert.Equal (new PointF (ptC.X + 30, ptC.Y + 20), ((Arc) FormDriver.Field (form, "arc")).Center);
				sketch = ((ButtonsSketch []) FormDriver.Field (form, "sketches")) [0];
				Assert.Equal (new Rectangle (rc.X + 40, rc.Y + 50, rc.Width, rc.Height), sketch.RectAround);
				Assert.Equal (!bSelected, sketch.Selected);
			}
			finally { form.Close (); FormDriver.DeleteKey (Form_Main.strRegKey + key); }
		}

		/// <summary>
		/// The arc has its centre at (300, 250) and radii 40 and 100. The catch must land on iNode
		/// before Press is called with it.
		/// </summary>
		Arc PressedArc (Point pt, int iNode)
		{
			Arc arc = new Arc (form, mover, new PointF (300, 250), 40, 100, 0, 90, Color.Orange);	// head at 0, tail at 90 degrees
			mover.Add (arc);
			Assert.True (mover.Catch (pt, MouseButtons.Left));
			Assert.Equal (iNode, mover.CaughtNode);
			arc.Press (pt, MouseButtons.Left, iNode);
			return arc;
		}

		[Fact]
		public void DraggingTheHeadRoundAndRoundKeepsTheSweepBetween10And350Degrees ()
		{
			// This point is 70 pixels right of the centre, at angle 0 and the mid radius (40 +
			// 100) / 2, so the head is caught.
			Arc arc = PressedArc (new Point (370, 250), Arc.Node_Head);
			double min = 360, max = 0;
			foreach (int step in new int [] { 5, -5 })		// one turn towards the tail, then two turns away from it
				for (int deg = 0; Math.Abs (deg) <= (step > 0 ? 360 : 720); deg += step)
				{
					// Each step puts the mouse at radius 70, 5 degrees further round.
					mover.Move (Point.Round (Auxi_Geometry.PointToPoint (arc.Center, Auxi_Convert.DegreeToRadian (deg), 70)));
					double sweep = Auxi_Convert.RadianToDegree (arc.Angle_Arc);
					Assert.InRange (sweep, 10 - 1e-3, 350 + 1e-3);
					min = Math.Min (min, sweep);
					max = Math.Max (max, sweep);
				}
			mover.Release ();
			// Both limits must actually be reached, not just respected.
			Assert.Equal (10, min, 3);
			Assert.Equal (350, max, 3);
		}

		[Fact]
		public void DraggingTheInnerBorderKeepsTheInnerRadiusAtLeast15AndTheWidthAtLeast10 ()
		{
			Arc arc = PressedArc (Point.Round (Auxi_Geometry.PointToPoint (new PointF (300, 250), Math.PI / 4, 40)), Arc.Node_InnerBorder);
			// The inner radius stops at 15 rather than shrinking to nearly 0.
			mover.Move (new Point (301, 249));		// almost to the centre
			Assert.Equal (15, arc.RadiusInner, 3);
			// Here the inner radius stops at 90, which is 10 short of the unchanged outer radius
			// of 100.
			mover.Move (new Point (500, 50));		// far beyond the outer border
			Assert.Equal (90, arc.RadiusInner, 3);
			Assert.Equal (10, arc.Width, 3);
			Assert.Equal (100, arc.RadiusOuter);
			mover.Release ();
		}

		[Fact]
		public void CopyFromAShapesMenuGivesANewElementOfThatShapeThatMovesWithoutTheOriginal ()
		{
			FormDriver.DeleteKey (Form_Main.strRegKey + key);
			Form_Shapes form = FormDriver.Open (() => new Form_Shapes ());
			try
			{
				List<Element_forUnion> elems = (List<Element_forUnion>) FormDriver.Field (form, "elems");
				Element_forUnion polygon = elems [1];
				PointF ptPolygon = polygon.Center;
				Point pt = Point.Round (ptPolygon);
				FormDriver.Click (form, pt, MouseButtons.Right);
				// A right click at the polygon's centre opens its menu. The first item is expected
				// to add a copy at the end of elems, which then holds 5 elements.
				form.ContextMenuStrip.Items [0].PerformClick ();
				form.ContextMenuStrip.Close ();

				Element_forUnion copy = elems [elems.Count - 1];
				Assert.Equal (5, elems.Count);
				Assert.NotEqual (polygon.ID, copy.ID);
				Assert.Equal (polygon.Shape, copy.Shape);
				Point ptCopy = Point.Round (copy.Center);
				FormDriver.Drag (form, ptCopy, new Point (ptCopy.X + 50, ptCopy.Y + 30));
				Assert.Equal (new PointF (ptCopy.X + 50, ptCopy.Y + 30), copy.Center);
				// The original stays where it was.
				Assert.Equal (ptPolygon, polygon.Center);
			}
			finally { form.Close (); FormDriver.DeleteKey (Form_Main.strRegKey + key); }
		}
	}
}

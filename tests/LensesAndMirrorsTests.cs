/*
 * Checks the lenses and the convex mirror of Form_LensesAndMirrors. One test opens the real form
 * through FormDriver and drags with its own handlers. It checks that a moved and reshaped meniscus
 * is restored when the form is reopened. The other tests build single elements on the shared test
 * form and drag their nodes through the Mover. They check the rules each shape keeps: the back
 * face's bulge and the diameter, the mirrored faces of a symmetric lens, and which side of a face
 * catches a press.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	// The lenses and the convex mirror of Form_LensesAndMirrors: the form through its own handlers,
	// the elements through a Mover with their own Press, as the form drives them.
	public class LensesAndMirrorsTests : MoverFormTest
	{
		/// <summary>
		/// The cast expects every caught element to be a Lens_PlanoConcave or a type derived from
		/// it; for any other type, as gives null and the Press call throws. Unlike the engine
		/// tests, this Drag also releases.
		/// </summary>
		void Drag (Point ptFrom, Point ptTo)
		{
			Assert.True (mover.Catch (ptFrom, MouseButtons.Left));
			(mover.CaughtSource as Lens_PlanoConcave).Press (ptFrom, MouseButtons.Left, mover.CaughtNode);
			mover.Move (ptTo);
			mover.Release ();
		}

		static Point Rounded (PointF pt) { return Point.Round (pt); }

		// With the axis at 0 degrees: how far the chord D-E of the back face lies before its vertex,
		// which is Thickness_OnAxis ahead of M (above 0: the back face bulges).
		static double BackBulge (Lens_PlanoConcave lens)
		{
			// For example, with M.X = 300, a thickness of 2 and D.X = 290, the chord lies 12 px
			// before the vertex.
			return lens.Point_M.X + lens.Thickness_OnAxis - lens.Point_D.X;
		}

		[Fact]
		public void ADraggedAndReshapedMeniscusComesBackAfterCloseAndReopen ()
		{
			string key = Form_Main.strRegKey + "Form_LensesAndMirrors";
			// The form's saved settings are deleted before and after the test, so it opens with
			// its defaults and leaves nothing behind.
			FormDriver.DeleteKey (key);
			Form_LensesAndMirrors form = FormDriver.Open (() => new Form_LensesAndMirrors ());
			try
			{
				Lens_ConcaveMeniscus lens = (Lens_ConcaveMeniscus) FormDriver.Field (form, "m_meniscus");
				PointF ptM = lens.Point_M, ptD = lens.Point_D;
				Point ptBody = Rounded (new PointF (lens.Point_D.X + 1, lens.Point_D.Y + 20));		// between the faces
				// The press falls just behind D, between the two faces, so the whole lens moves by
				// (-30, +40).
				FormDriver.Drag (form, ptBody, new Point (ptBody.X - 30, ptBody.Y + 40));
				Assert.Equal (new PointF (ptM.X - 30, ptM.Y + 40), lens.Point_M);
				FormDriver.Drag (form, Rounded (lens.Point_D), Rounded (new PointF (lens.Point_D.X - 5, lens.Point_D.Y)));
				// D has moved 30 px left with the body and then about 5 px more, so it is now
				// about 35 px left of its starting point.
				Assert.InRange (lens.Point_D.X, ptD.X - 36, ptD.X - 34);
				PointF ptMoved = lens.Point_M, ptReshaped = lens.Point_D;
				form.Close ();

				form = FormDriver.Open (() => new Form_LensesAndMirrors ());
				lens = (Lens_ConcaveMeniscus) FormDriver.Field (form, "m_meniscus");
				Assert.Equal (ptMoved, lens.Point_M);
				// The reshaped point only has to agree to 3 decimals after the save and reload.
				Assert.Equal (ptReshaped.X, lens.Point_D.X, 3);
				Assert.Equal (ptReshaped.Y, lens.Point_D.Y, 3);
			}
			finally { form.Close (); FormDriver.DeleteKey (key); }
		}

		[Fact]
		public void TheMeniscusBackFaceStaysAWeakerArcBehindItsFrontFaceWhenItsNodesAreDragged ()
		{
			Lens_ConcaveMeniscus lens = new Lens_ConcaveMeniscus (form, mover, new PointF (300, 250), 130, 180, 0, Color.LightBlue);
			mover.Add (lens);
			// These checks run after every drag. The back face must bulge more than 0.5 px but
			// stay at least 0.5 px shallower than the front sagitta. Its chord D-E must keep the
			// lens diameter.
			Action weaker = () =>
			{
				Assert.InRange (BackBulge (lens), 0.5, lens.Sagitta - 0.5);
				Assert.Equal (lens.Diameter, Auxi_Geometry.Distance (lens.Point_D, lens.Point_E), 2);
			};
			weaker ();

			// Dragging the middle of the A-D edge up to y = 100 widens the lens.
			Drag (Rounded (Auxi_Geometry.Middle (lens.Point_A, lens.Point_D)), new Point ((int) lens.Point_A.X, 100));	// the diameter
			Assert.True (lens.Diameter > 250);
			weaker ();
			Drag (Rounded (lens.Point_D), new Point (200, (int) lens.Point_D.Y));		// D far past the front face
			Assert.True (BackBulge (lens) > 20);
			weaker ();
			Drag (Rounded (lens.Point_A), new Point ((int) lens.Point_M.X, (int) lens.Point_A.Y));	// the front face nearly flat
			Assert.True (lens.Sagitta < 10);
			weaker ();
			Drag (Rounded (lens.Point_E), new Point (400, (int) lens.Point_E.Y));		// E behind the vertex
			weaker ();
		}

		[Fact]
		public void TheDoubleConcaveLensKeepsItsTwoFacesEqualWhileSymmetric ()
		{
			Lens_DoubleConcave lens = new Lens_DoubleConcave (form, mover, new PointF (300, 250), 150, 180, 0, Color.LightBlue);
			mover.Add (lens);
			Assert.True (lens.Symmetric);
			double s = lens.Sagitta;

			Drag (Rounded (lens.Point_A), new Point ((int) (lens.Point_A.X - 25), (int) lens.Point_A.Y));	// the front face deeper
			// Precision 0 compares to whole pixels: the front face deepens by the 25 px A moved.
			Assert.Equal (s + 25, lens.Sagitta, 0);
			// On a symmetric lens the back chord lies behind its vertex by the front sagitta, so
			// BackBulge is the negated sagitta.
			Assert.Equal (lens.Sagitta, -BackBulge (lens), 3);

			Drag (Rounded (lens.Point_E), new Point ((int) (lens.Point_E.X - 35), (int) lens.Point_E.Y));	// the back face flatter
			// Moving E 35 px flattens both faces, so the sagitta becomes s + 25 - 35 = s - 10.
			Assert.Equal (s - 10, lens.Sagitta, 0);
			Assert.Equal (lens.Sagitta, -BackBulge (lens), 3);
		}

		[Fact]
		public void APressInTheMeniscusHollowFallsThroughAndAPressOnItsGlassCatchesIt ()
		{
			Lens_ConcaveMeniscus lens = new Lens_ConcaveMeniscus (form, mover, new PointF (480, 170), 130, 180, 0, Color.LightBlue);
			mover.Add (lens);
			PointF ptM = lens.Point_M;
			// A point 8 px behind the vertex M lies in the hollow, so no element catches it.
			Assert.False (mover.Catch (Rounded (Auxi_Geometry.PointToPoint (ptM, lens.Angle + Math.PI, 8)), MouseButtons.Left));
			Assert.True (mover.Catch (Rounded (Auxi_Geometry.PointToPoint (ptM, lens.Angle, 1)), MouseButtons.Left));		// the glass is 2 px thick on the axis
			Assert.Equal (Lens_PlanoConcave.Node_Body, mover.CaughtNode);
			mover.Release ();
		}

		[Fact]
		public void TheConvexMirrorsBodyLiesBehindItsReflectiveFaceTowardTheCentre ()
		{
			Mirror_Convex mirror = new Mirror_Convex (form, mover, new PointF (400, 250), 240, 200, 30, Color.LightBlue);
			PointF ptC = mirror.Center, ptM = mirror.Point_M, ptN = mirror.BasicPoints [5];
			// N (basic point 5) lies the mirror thickness behind M.
			Assert.Equal (Mirror_Concave.Thickness, Auxi_Geometry.Distance (ptM, ptN), 2);
			// The distance from M to the centre equals M-N plus N-C, so N lies on the segment from
			// M to the centre.
			Assert.Equal (Auxi_Geometry.Distance (ptM, ptC), Auxi_Geometry.Distance (ptM, ptN) + Auxi_Geometry.Distance (ptN, ptC), 2);
			mover.Add (mirror);
			Assert.True (mover.Catch (Rounded (Auxi_Geometry.PointToPoint (ptM, mirror.Angle + Math.PI, 6)), MouseButtons.Left));
			Assert.Equal (Mirror_Concave.Node_Body, mover.CaughtNode);
			mover.Release ();
			// A point 6 px in front of the reflective face catches nothing.
			Assert.False (mover.Catch (Rounded (Auxi_Geometry.PointToPoint (ptM, mirror.Angle, 6)), MouseButtons.Left));
		}
	}
}

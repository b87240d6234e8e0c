using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	public class OpticsTests
	{
		static double Direction (PointF a, PointF b) { return -Math.Atan2 (b.Y - a.Y, b.X - a.X); }	// counterclockwise, radians

		static Form_AirGlass OpenAirGlass ()
		{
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
				double nAir = 1.0003, nGlass = glass.IndexOfRefraction;
				RectangleF rc = glass.RectAround;

				// into the left face at 30 degrees to its normal
				source.Angle_Degree = 30;
				PointF ptHit = new PointF (rc.Left, rc.Top + rc.Height / 2);
				source.RaySource = Auxi_Geometry.PointToPoint (ptHit, Math.PI + source.Angle, 120);
				form.RayRoute ();
				Assert.Equal (ptHit.X, ray [1].X, 0);
				Assert.Equal (ptHit.Y, ray [1].Y, 0);
				double beta = Direction (ray [1], ray [2]);
				Assert.Equal (nAir * Math.Sin (Math.PI / 6), nGlass * Math.Sin (beta), 3);
				Assert.Equal (rc.Right, ray [2].X, 0);		// out through the right face, parallel to the incoming ray
				Assert.Equal (Math.PI / 6, Direction (ray [2], ray [3]), 3);

				// steep entry close to the top: inside, the ray meets the top face past the critical angle
				source.Angle_Degree = 72;
				ptHit = new PointF (rc.Left, rc.Top + 10);
				source.RaySource = Auxi_Geometry.PointToPoint (ptHit, Math.PI + source.Angle, 120);
				form.RayRoute ();
				beta = Direction (ray [1], ray [2]);
				Assert.Equal (rc.Top, ray [2].Y, 0);
				Assert.True (Math.Sin (Math.PI / 2 - beta) > nAir / nGlass);	// incidence on the top face beyond the critical angle
				Assert.Equal (-beta, Direction (ray [2], ray [3]), 3);			// reflected, not refracted out
				Assert.True (ray [3].Y > rc.Top);
			}
			finally { form.Close (); FormDriver.DeleteKey (Form_Main.strRegKey + "Form_AirGlass"); }
		}

		static double DeviationDegrees (List<PointF> ray)		// between the incoming and the outgoing direction
		{
			double a = Direction (ray [0], ray [1]), b = Direction (ray [ray.Count - 2], ray [ray.Count - 1]);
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
				source.Angle = 0;
				source.RaySource = new PointF (circle.Center.X - circle.Radius - 60, circle.Center.Y - circle.Radius / 2);	// impact 0.5 R: 30 degrees
				form.AllRoutes ();
				double i = Math.PI / 6;
				foreach (string colour in new [] { "Red", "Blue" })
				{
					double n = (double) FormDriver.Field (form, "indexRefraction_Water_" + colour);
					List<PointF> ray = (List<PointF>) FormDriver.Field (form, "ptsRay_" + colour);
					Assert.Equal (5, ray.Count);		// source, entry, back wall, exit, far point
					double r = Math.Asin (1.0003 * Math.Sin (i) / n);
					Assert.Equal ((Math.PI + 2 * i - 4 * r) * 180 / Math.PI, DeviationDegrees (ray), 1);
				}
				Assert.True (DeviationDegrees ((List<PointF>) FormDriver.Field (form, "ptsRay_Blue"))
							 > DeviationDegrees ((List<PointF>) FormDriver.Field (form, "ptsRay_Red")) + 0.5);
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
	}
}

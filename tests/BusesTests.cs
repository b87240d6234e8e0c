/*
 * Opens Form_ConnectedBuses_Three through FormDriver, reaches its private buses by field name and
 * acts on them with mouse drags and clicks. The tests check that an end attached to a host bus
 * stays within 1.5 of the host's polyline when either one is dragged, that a click on a segment
 * adds a joint which RemovePoint takes away again, and that closing and reopening the form brings
 * back the points and two connections. Each test first deletes the form's registry key, so no
 * state saved by another run is read.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	public class BusesTests
	{
		const string key = "Form_ConnectedBuses_Three";

		/// <summary>
		/// Tolerance 1.5 in the tests leaves room for mouse positions being whole pixels.
		/// </summary>
		static double DistanceToBus (PointF pt, Bus bus)
		{
			return Auxi_Geometry.Distance_PointPolyline (pt, bus.Points.ToArray (), false);
		}

		/// <summary>
		/// Rounded because drags and clicks take integer points, so the press lands within half a
		/// pixel of the joint.
		/// </summary>
		static Point Joint (Bus bus, int i) { return Point.Round (bus.Points [i]); }

		static void AssertSamePoints (List<PointF> expected, List<PointF> actual)		// saved as text: equal to a few digits
		{
			Assert.Equal (expected.Count, actual.Count);
			for (int i = 0; i < expected.Count; i++)
				Assert.True (Auxi_Geometry.Distance (expected [i], actual [i]) < 0.01);
		}

		[Fact]
		public void AnAttachedEndStaysOnItsHostWhenTheHostOrTheEndIsDragged ()
		{
			FormDriver.DeleteKey (Form_Main.strRegKey + key);
			Form_ConnectedBuses_Three form = FormDriver.Open (() => new Form_ConnectedBuses_Three ());
			try
			{
				Bus busFrom = (Bus) FormDriver.Field (form, "busFrom");
				Bus busLink = (Bus) FormDriver.Field (form, "busLink");
				Point pt = Joint (busFrom, busFrom.Points.Count - 1);		// the host's last joint
				FormDriver.Drag (form, pt, new Point (pt.X + 30, pt.Y + 20));
				// The expected joint is the rounded start plus the drag offset, so this assumes
				// the joint follows the mouse exactly.
				Assert.Equal (new PointF (pt.X + 30, pt.Y + 20), busFrom.Points [busFrom.Points.Count - 1]);
				Assert.True (DistanceToBus (busLink.Points [0], busFrom) < 1.5);

				pt = Joint (busLink, 0);									// the attached end itself
				FormDriver.Drag (form, pt, new Point (pt.X + 60, pt.Y - 45));
				Assert.True (DistanceToBus (busLink.Points [0], busFrom) < 1.5);
			}
			finally { form.Dispose (); }
		}

		[Fact]
		public void APressOnASegmentInsertsAJointAndRemovingItJoinsTheSegments ()
		{
			FormDriver.DeleteKey (Form_Main.strRegKey + key);
			Form_ConnectedBuses_Three form = FormDriver.Open (() => new Form_ConnectedBuses_Three ());
			try
			{
				Bus busTo = (Bus) FormDriver.Field (form, "busTo");
				List<PointF> before = new List<PointF> (busTo.Points);
				// A click at the middle of the first segment should put the new joint at index 1.
				Point pt = Point.Round (Auxi_Geometry.Middle (before [0], before [1]));
				FormDriver.Click (form, pt);
				Assert.Equal (before.Count + 1, busTo.Points.Count);
				Assert.True (Auxi_Geometry.Distance_PointSegment (busTo.Points [1], before [0], before [1]) < 1.5);

				// Removing that joint must give back the original list exactly.
				busTo.RemovePoint (1);
				Assert.Equal (before, busTo.Points);
			}
			finally { form.Dispose (); }
		}

		[Fact]
		public void BusesAndTheirConnectionsComeBackAfterCloseAndReopen ()
		{
			FormDriver.DeleteKey (Form_Main.strRegKey + key);
			try
			{
				Form_ConnectedBuses_Three form = FormDriver.Open (() => new Form_ConnectedBuses_Three ());
				List<PointF> ptsLink = new List<PointF> (((Bus) FormDriver.Field (form, "busLink")).Points);
				List<PointF> ptsFrom = new List<PointF> (((Bus) FormDriver.Field (form, "busFrom")).Points);
				form.Close ();

				form = FormDriver.Open (() => new Form_ConnectedBuses_Three ());
				Bus busFrom = (Bus) FormDriver.Field (form, "busFrom");
				Bus busLink = (Bus) FormDriver.Field (form, "busLink");
				AssertSamePoints (ptsLink, busLink.Points);
				AssertSamePoints (ptsFrom, busFrom.Points);
				// The connections themselves are read back, not only the buses' points.
				Assert.Equal (2, ((List<BusConnection>) FormDriver.Field (form, "connections")).Count);

				Point pt = Joint (busFrom, busFrom.Points.Count - 1);		// the restored connection still follows its host
				FormDriver.Drag (form, pt, new Point (pt.X - 25, pt.Y + 35));
				Assert.True (DistanceToBus (busLink.Points [0], busFrom) < 1.5);
				form.Dispose ();
			}
			finally { FormDriver.DeleteKey (Form_Main.strRegKey + key); }
		}
	}
}

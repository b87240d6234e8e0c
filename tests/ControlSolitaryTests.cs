/*
 * Drives Form_Control_Solitary through FormDriver as a user would, calling the form's own mouse
 * handlers and reading its private fields by name. One test drags a control by the band above it
 * and checks that the moved bounds come back after closing and reopening. Another switches a
 * control's resizing off and asks for it back. The last tells a click on the cover button apart
 * from a drag of it. The first two tests delete the form's registry key before and after, so each
 * starts from the default layout and leaves nothing saved behind.
 */
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	public class ControlSolitaryTests
	{
		/// <summary>
		/// Subkey under Form_Main.strRegKey where the form's saved layout lives.
		/// </summary>
		const string key = "Form_Control_Solitary";

		[Fact]
		public void AMovedControlComesBackAfterCloseAndReopen ()
		{
			FormDriver.DeleteKey (Form_Main.strRegKey + key);
			try
			{
				Form_Control_Solitary form = FormDriver.Open (() => new Form_Control_Solitary ());
				Control btn = form.Controls ["btnMoveNoResize"];
				// A third of the way across and 3 pixels above the top edge lies outside the
				// control's bounds. For bounds (100, 50, 90, 30) that point is (130, 47).
				Rectangle rc = btn.Bounds;
				Point ptFrame = new Point (rc.Left + rc.Width / 3, rc.Top - 3);	// the frame band above the control
				FormDriver.Drag (form, ptFrame, new Point (ptFrame.X + 25, ptFrame.Y + 15));
				// The drag shifts the control by exactly the mouse offset of (25, 15) and leaves
				// its size as it was.
				Assert.Equal (new Rectangle (rc.X + 25, rc.Y + 15, rc.Width, rc.Height), btn.Bounds);
				form.Close ();

				// Only the registry carries state between the two instances, so the moved bounds
				// must have been saved on close and read on load.
				Form_Control_Solitary again = FormDriver.Open (() => new Form_Control_Solitary ());
				Assert.Equal (new Rectangle (rc.X + 25, rc.Y + 15, rc.Width, rc.Height), again.Controls ["btnMoveNoResize"].Bounds);
				again.Close ();
			}
			finally
			{
				FormDriver.DeleteKey (Form_Main.strRegKey + key);
			}
		}

		[Fact]
		public void AControlResizedOnlyAcrossHasItsResizingTurnedOffAndOnAgain ()
		{
			FormDriver.DeleteKey (Form_Main.strRegKey + key);
			Form_Control_Solitary form = FormDriver.Open (() => new Form_Control_Solitary ());
			try
			{
				// csWE is a private field of the form, so it is reached by reflection.
				Control_Solitary_New csWE = (Control_Solitary_New) FormDriver.Field (form, "csWE");
				// WE is the only direction its size limits allow.
				Assert.Equal (Resizing.WE, csWE.ResizingFromMinMax);
				csWE.Resizing = Resizing.None;
				Assert.Equal (Resizing.None, csWE.Resizing);
				// Asking for Any gives back WE, not Any: the setter cuts the request down to what
				// ResizingFromMinMax allows.
				csWE.Resizing = Resizing.Any;
				Assert.Equal (Resizing.WE, csWE.Resizing);
			}
			finally { form.Close (); FormDriver.DeleteKey (Form_Main.strRegKey + key); }
		}

		[Fact]
		public void AClickOnTheCoverButtonTogglesTheCoversAndADragDoesNot ()
		{
			Form_Control_Solitary form = FormDriver.Open (() => new Form_Control_Solitary ());
			Button_Drawing btnCover = (Button_Drawing) FormDriver.Field (form, "btnCover");
			// The state before the click, whatever the form starts with; the test only checks that
			// it flips.
			bool bShow = (bool) FormDriver.Field (form, "bShowCovers");
			Point pt = Point.Round (Auxi_Geometry.Middle (btnCover.MainElementArea));
			// A down and an up at one point, with no move between, counts as a click.
			FormDriver.Click (form, pt);
			Assert.Equal (!bShow, (bool) FormDriver.Field (form, "bShowCovers"));

			// Down, a move 30 to the right, then up: the button follows the mouse, but the cover
			// state keeps the value the click gave it.
			FormDriver.Drag (form, pt, new Point (pt.X + 30, pt.Y));
			Assert.Equal (!bShow, (bool) FormDriver.Field (form, "bShowCovers"));
			Assert.Equal (pt.X + 30, Point.Round (Auxi_Geometry.Middle (btnCover.MainElementArea)).X);
			form.Dispose ();
		}
	}
}

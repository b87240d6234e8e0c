/*
 * Drives the library's movable objects through a Mover the way a form's mouse handlers do, and
 * checks where each object ends up. The Solitary helper wraps a button of given bounds and size
 * limits, and Drag performs the Catch, Press and Move steps. Each test then calls Release itself,
 * so it can check what the release reports. Mover presses always go to the object at the lowest
 * index that claims the point. A transparent object or an unused point lets the press pass on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	// The Mover with the library's own movable objects, driven as the forms drive it:
	// Catch, the object's Press, Move, Release.
	public class EngineTests : MoverFormTest
	{
		/// <summary>
		/// Wraps a new button with the given bounds and size limits, already on the form, so its
		/// MinimumSize and MaximumSize are the limits a resize must respect.
		/// </summary>
		Control_Solitary_New Solitary (Rectangle rc, Size min, Size max, Resizing resize)
		{
			Button btn = new Button ();
			btn.Bounds = rc;
			btn.MinimumSize = min;
			btn.MaximumSize = max;
			form.Controls.Add (btn);
			return new Control_Solitary_New (form, mover, btn, resize);
		}

		/// <summary>
		/// Leaves the object caught; the caller must Release it. Only a Control_Solitary_New gets
		/// its Press call, and any other caught object is only moved.
		/// </summary>
		void Drag (Point ptFrom, Point ptTo)
		{
			Assert.True (mover.Catch (ptFrom, MouseButtons.Left));
			if (mover.CaughtSource is Control_Solitary_New)
				(mover.CaughtSource as Control_Solitary_New).Press (ptFrom, MouseButtons.Left, mover.CaughtNode);
			mover.Move (ptTo);
		}

		[Fact]
		public void BodyDragMovesTheObjectByTheMouseDistance ()
		{
			Control_Solitary_New cs = Solitary (new Rectangle (100, 100, 80, 30), new Size (40, 20), new Size (200, 100), Resizing.Any);
			mover.Add (cs);
			// The press is 3 px above the control's top edge of 100, and the mouse travels 30 px
			// on each axis.
			Drag (new Point (120, 97), new Point (150, 127));	// the frame band above the control
			Assert.Equal (Control_Solitary_New.Node_Frame, mover.CaughtNode);
			int iObject, iNode;
			Assert.True (mover.Release (out iObject, out iNode));
			Assert.Equal (Control_Solitary_New.Node_Frame, iNode);
			Assert.Same (cs, mover.ReleasedSource);
			// Each side shifts by the mouse distance, from (100, 100) to (130, 130), and the size
			// stays the same.
			Assert.Equal (new Rectangle (130, 130, 80, 30), cs.Control.Bounds);
			// Nothing is caught after the first release, so a second release reports nothing.
			Assert.False (mover.Release ());
		}

		[Fact]
		public void CornerResizesWithinTheControlsLimits ()
		{
			Control_Solitary_New cs = Solitary (new Rectangle (100, 100, 80, 30), new Size (40, 20), new Size (120, 50), Resizing.Any);
			mover.Add (cs);
			// The press is 3 px past the right edge (180) and the bottom edge (130).
			Drag (new Point (183, 133), new Point (400, 400));	// right-bottom corner, far out
			Assert.Equal (Control_Solitary_New.Node_Corner_RB, mover.CaughtNode);
			mover.Release ();
			// The cursor's pull would give a size near 300 by 270, but the button's MaximumSize
			// caps it at 120 by 50.
			Assert.Equal (new Rectangle (100, 100, 120, 50), cs.Control.Bounds);

			Control_Solitary_New csWE = Solitary (new Rectangle (100, 300, 80, 30), new Size (40, 30), new Size (120, 30), Resizing.Any);
			mover.Clear ();
			mover.Add (csWE);
			// The minimum and maximum heights are both 30, so the 67 px drop of the mouse is
			// ignored. The expected width of 50 equals the cursor's final X of 150 minus the left
			// edge of 100.
			Drag (new Point (183, 333), new Point (150, 400));	// only the width may change
			mover.Release ();
			Assert.Equal (new Rectangle (100, 300, 50, 30), csWE.Control.Bounds);
		}

		[Fact]
		public void IndexZeroWinsAndATransparentObjectPassesThePressOn ()
		{
			Control_Solitary_New csBelow = Solitary (new Rectangle (100, 100, 80, 30), Size.Empty, Size.Empty, Resizing.None);
			Control_Solitary_New csAbove = Solitary (new Rectangle (110, 90, 80, 30), Size.Empty, Size.Empty, Resizing.None);
			// csAbove is added first, so it takes index 0 and is offered the press before csBelow.
			mover.Add (csAbove);
			mover.Add (csBelow);
			Point pt = new Point (120, 97);		// in both frames
			Assert.True (mover.Catch (pt, MouseButtons.Left));
			Assert.Same (csAbove, mover.CaughtSource);
			Assert.Equal (0, mover.CaughtObject);
			mover.Release ();

			csAbove.TransparentForMover = true;
			Assert.True (mover.Catch (pt, MouseButtons.Left));
			Assert.Same (csBelow, mover.CaughtSource);
			mover.Release ();
			// No object covers (500, 450), so Catch reports no object.
			Assert.False (mover.Catch (new Point (500, 450), MouseButtons.Left));
		}

		[Fact]
		public void AFrozenNodeIsCaughtButNotMoved ()
		{
			// The viewer is placed at (50, 50) and is 300 px wide.
			FilenameViewer viewer = new FilenameViewer (form, new PointF (50, 50), 300);
			mover.Add (viewer);
			RectangleF rc = viewer.FrameArea;
			Point ptArrow = new Point ((int) rc.Left + 10, (int) (rc.Top + rc.Height / 2));
			Assert.True (mover.Catch (ptArrow, MouseButtons.Left));
			Assert.Equal (0, mover.CaughtNode);
			// Node 0 near the left end is caught, and Move returns true, but the location checked
			// below is unchanged.
			Assert.True (mover.Move (new Point (ptArrow.X + 40, ptArrow.Y + 40)));
			mover.Release ();
			Assert.Equal (new PointF (50, 50), viewer.Location);

			Point ptBody = new Point ((int) rc.Left + 150, (int) (rc.Top + rc.Height / 2));
			Assert.True (mover.Catch (ptBody, MouseButtons.Left));
			// Node 4 in the middle of the body moves the whole viewer by the 40 px drag on each
			// axis, to (90, 90).
			Assert.Equal (4, mover.CaughtNode);
			mover.Move (new Point (ptBody.X + 40, ptBody.Y + 40));
			mover.Release ();
			Assert.Equal (new PointF (90, 90), viewer.Location);
		}
	}
}

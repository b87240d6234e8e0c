/*
 * Tests movable controls by catching and dragging them through the shared mover, as the forms'
 * mouse handlers do. They check slider clamping, comments that follow their buttons, a check box
 * clicked inside a real tuning form, and registry round trips of a text button and a check box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	// Movable controls of the library, caught and dragged by a Mover as the forms do it,
	// or clicked in a real tuning form through its own mouse handlers.
	public class ControlsTests : MoverFormTest
	{
		// Catch, the object's Press, Move and Release, as the forms' mouse handlers do; returns the caught node.
		int Drag (Point ptFrom, Point ptTo)
		{
			Assert.True (mover.Catch (ptFrom, MouseButtons.Left));
			GraphicalObject go = mover.CaughtSource;
			int iNode = mover.CaughtNode;
			// Only these three types get a Press before the move; other objects are dragged by the
			// mover alone.
			if (go is Button_GR)
				(go as Button_GR).Press (ptFrom, MouseButtons.Left, iNode);
			else if (go is Trackbar_GR)
				(go as Trackbar_GR).Press (ptFrom, MouseButtons.Left, iNode);
			else if (go is Comment_ToRectangle)
				(go as Comment_ToRectangle).Press (ptFrom, MouseButtons.Left, iNode);
			mover.Move (ptTo);
			mover.Release ();
			return iNode;
		}

		static void Near (PointF expected, PointF actual)
		{
			Assert.Equal (expected.X, actual.X, 2);
			Assert.Equal (expected.Y, actual.Y, 2);
		}

		[Fact]
		public void AClickOnTheTicksCheckBoxTogglesItAndTheTicksButADragOnlyMovesIt ()
		{
			// The key is removed before and after, so whatever the tuning form keeps under it
			// cannot carry over between runs.
			string key = Auxi_DLL_Internal.PathDefinedByExecutable () + "Form_Tuning_Trackbar_Uni";
			FormDriver.DeleteKey (key);
			try
			{
				Trackbar_GR trackbar = new Trackbar_GR (form, mover, Side.N, new PointF (100, 100), 200, 0.5);
				int nChanged = 0;
				trackbar.Modify ((s, e) => nChanged++, new Point (300, 300));
				Form tuning = trackbar.TuningForm;
				// Lets the newly shown form handle its pending messages before its fields are
				// read.
				Application.DoEvents ();
				CheckBox_GR check = (CheckBox_GR) FormDriver.Field (tuning, "checkboxShowTicks");
				Assert.True (check.Checked);

				Point pt = Point.Round (Auxi_Geometry.Middle (check.MainElementArea));
				FormDriver.Mouse (tuning, "OnMouseDown", MouseButtons.Left, pt);
				// The release is 2 pixels from the press, and the test expects it to be taken as a
				// click that toggles the box.
				FormDriver.Mouse (tuning, "OnMouseUp", MouseButtons.Left, new Point (pt.X + 2, pt.Y + 2));
				Assert.False (check.Checked);
				Assert.False (trackbar.ShowTicks);
				Assert.Equal (1, nChanged);

				// A drag moves the box 20 pixels but does not toggle it again, and no further
				// assertion on nChanged follows it.
				FormDriver.Drag (tuning, pt, new Point (pt.X + 20, pt.Y));
				Assert.False (check.Checked);
				Assert.False (trackbar.ShowTicks);
				Assert.Equal (pt.X + 20, Point.Round (Auxi_Geometry.Middle (check.MainElementArea)).X);
				tuning.Close ();
				Assert.Null (trackbar.TuningForm);
			}
			finally
			{
				FormDriver.DeleteKey (key);
			}
		}

		[Fact]
		public void DraggingTheTrackbarSliderSetsItsCoefficientAlongTheAxisAndStopsAtTheEnds ()
		{
			Trackbar_GR trackbar = new Trackbar_GR (form, mover, Side.N, new PointF (100, 100), 200, 0.25);
			trackbar.IntoMover (mover, 0);
			RectangleF rcFrame = trackbar.FrameArea;
			// The slider at coefficient 0.25 sits at 100 + 0.25 × 200 = 150. Moving to x 200 gives
			// (200 − 100) / 200 = 0.5, and the 33-pixel vertical move is ignored.
			Assert.Equal (Trackbar_GR.Node_Slider, Drag (new Point (150, 107), new Point (200, 140)));	// only the move along the axis counts
			Assert.Equal (0.5, trackbar.Coefficient, 6);
			// Moving to x 450 passes the end at 300, so the coefficient stops at 1.0. The drag
			// from 300 to 0 then stops at 0.0.
			Drag (new Point (200, 107), new Point (450, 107));
			Assert.Equal (1.0, trackbar.Coefficient, 6);
			Drag (new Point (300, 107), new Point (0, 107));
			Assert.Equal (0.0, trackbar.Coefficient, 6);
			// Slider drags leave the frame where it was.
			Assert.Equal (rcFrame, trackbar.FrameArea);
		}

		[Fact]
		public void AButtonsCommentMovesWithItAndKeepsTheOffsetItWasDraggedTo ()
		{
			Button_Drawing btn = new Button_Drawing (form, mover, new RectangleF (100, 100, 40, 30), Auxi_Drawing.ButtonTop_Rainbow, "Colour", form.Font);
			btn.IntoMover (mover, 0);
			Comment_toRectangle_Uni cmnt = btn.Comment;
			PointF ptAnchor = cmnt.AnchorPoint;
			// The drag is (+50, +40), so the button moves from (100, 100) to (150, 140) and its
			// comment's anchor moves by the same amount.
			Assert.Equal (Button_GR.Node_Body, Drag (new Point (120, 115), new Point (170, 155)));
			Assert.Equal (new RectangleF (150, 140, 40, 30), btn.MainElementArea);
			Near (new PointF (ptAnchor.X + 50, ptAnchor.Y + 40), cmnt.AnchorPoint);

			Point ptCmnt = Point.Round (cmnt.Center);
			// Dragging the comment by (+10, +30) leaves the button in place, so the anchor is now
			// (+60, +70) from its start.
			Drag (ptCmnt, new Point (ptCmnt.X + 10, ptCmnt.Y + 30));	// the comment alone
			Assert.Equal (new RectangleF (150, 140, 40, 30), btn.MainElementArea);
			SizeF offset = new SizeF (cmnt.AnchorPoint.X - btn.Left, cmnt.AnchorPoint.Y - btn.Top);
			Near (new PointF (ptAnchor.X + 60, ptAnchor.Y + 70), cmnt.AnchorPoint);

			// The drag is (−70, +45), so the button moves to (80, 185), and the comment keeps the
			// offset recorded after its own drag.
			Drag (new Point (170, 155), new Point (100, 200));
			Assert.Equal (new RectangleF (80, 185, 40, 30), btn.MainElementArea);
			Near (btn.Location + offset, cmnt.AnchorPoint);
		}

		[Fact]
		public void AButtonTextAndACheckBoxComeBackEqualFromTheRegistry ()
		{
			string key = Auxi_DLL_Internal.PathDefinedByExecutable () + "ControlsTests";
			FormDriver.DeleteKey (key);
			try
			{
				Font fnt = new Font (FontFamily.GenericSansSerif, 11, FontStyle.Bold | FontStyle.Italic);
				Button_Text btn = new Button_Text (form, mover, new RectangleF (50, 60, 90, 40), "Save all", fnt);
				btn.TextColor = Color.FromArgb (255, 120, 10, 20);
				btn.BackColor = Color.FromArgb (200, 10, 20, 30);
				btn.BackType = ButtonBackType.Gradient;
				btn.Resizing = Resizing.WE;
				btn.SetComment ("Note", fnt);
				btn.Enabled = false;
				btn.Movable = false;
				CheckBox_GR check = new CheckBox_GR (form, mover, new PointF (300, 220), "Show ticks", fnt);
				check.Color = Color.FromArgb (255, 0, 0, 128);
				check.SetTextPosition (Side.W, SideAlignment.Right);
				check.Space = 7;
				check.Checked = true;
				check.Enabled = false;
				check.AreaOfLimit = new RectangleF (10, 10, 500, 400);
				using (RegistryKey rk = Registry.CurrentUser.CreateSubKey (key))
				{
					btn.IntoRegistry (rk, "btn");
					check.IntoRegistry (rk, "check");
				}

				Button_Text btnBack;
				CheckBox_GR checkBack;
				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey (key))
				{
					btnBack = Button_Text.FromRegistry (form, mover, rk, "btn");
					checkBack = CheckBox_GR.FromRegistry (form, mover, rk, "check");
				}
				Assert.Equal (btn.MainElementArea, btnBack.MainElementArea);
				Assert.Equal ("Save all", btnBack.Text);
				// Fonts are compared by name, size and style rather than as objects.
				Assert.Equal (new object [] { fnt.Name, fnt.SizeInPoints, fnt.Style }, new object [] { btnBack.Font.Name, btnBack.Font.SizeInPoints, btnBack.Font.Style });
				// Colours are compared as ARGB values, because Color equality also compares how
				// the colour was named.
				Assert.Equal (btn.TextColor.ToArgb (), btnBack.TextColor.ToArgb ());
				Assert.Equal (btn.BackColor.ToArgb (), btnBack.BackColor.ToArgb ());
				Assert.Equal (ButtonBackType.Gradient, btnBack.BackType);
				Assert.Equal (Resizing.WE, btnBack.Resizing);
				// Visible was never changed, so it is expected to come back true.
				Assert.Equal (new bool [] { false, false, true }, new bool [] { btnBack.Enabled, btnBack.Movable, btnBack.Visible });
				Assert.Equal ("Note", btnBack.Comment.Text);
				Near (btn.Comment.AnchorPoint, btnBack.Comment.AnchorPoint);

				Assert.Equal (check.MainElementArea, checkBack.MainElementArea);
				Assert.Equal (check.RectAround, checkBack.RectAround);
				Assert.Equal ("Show ticks", checkBack.Text);
				Assert.Equal (check.Color.ToArgb (), checkBack.Color.ToArgb ());
				Assert.Equal (new object [] { Side.W, SideAlignment.Right, 7 }, new object [] { checkBack.TextSide, checkBack.PartsAlignment, checkBack.Space });
				Assert.Equal (new bool [] { true, false }, new bool [] { checkBack.Checked, checkBack.Enabled });
				Assert.Equal (new RectangleF (10, 10, 500, 400), checkBack.AreaOfLimit);
			}
			finally
			{
				FormDriver.DeleteKey (key);
			}
		}
	}
}

/*
 * Tests library groups and tuning dialogs on the empty form of MoverFormTest. The elastic-frame
 * test builds two Button_Drawing objects and a Group_ElasticFrame that reaches them only through
 * the delegates below. It then drags through the Mover as the forms do and checks that the frame
 * keeps wrapping the buttons. The registry test changes many Group_Uni settings, writes the group
 * and compares what comes back. The dialog tests open each object's tuning form with Modify, click
 * its controls at computed points, and check the owner object, the count of reported changes and
 * that closing clears TuningForm.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace UserDrivenApplications.Tests
{
	// Groups built as the tuning forms build them (elements passed through delegates), and the tuning
	// dialogs opened on a real object by its own Modify and clicked through their own mouse handlers.
	public class GroupsTests : MoverFormTest
	{
		/// <summary>
		/// Assigned by the first test; the delegates below read these fields each time the group
		/// calls them.
		/// </summary>
		Button_Drawing btnA, btnB;
		Group_ElasticFrame group;

		/// <summary>
		/// The area the frame must wrap: the union of both buttons' surrounding rectangles.
		/// </summary>
		RectangleF ElemsArea () { return RectangleF.Union (btnA.RectAround, btnB.RectAround); }
		void DrawElems (Graphics grfx) { btnA.Draw (grfx); btnB.Draw (grfx); }
		void SynchroMove (int dx, int dy) { btnA.Move (dx, dy); btnB.Move (dx, dy); }
		/// <summary>
		/// The group goes in first and each element at the same index after it. The drag of btnB in
		/// the first test depends on the button, not the frame, being caught at that point.
		/// </summary>
		void IntoMover (Mover mv, int iPos)
		{
			mv.Insert (iPos, group);
			btnA.IntoMover (mv, iPos);
			btnB.IntoMover (mv, iPos);
		}

		/// <summary>
		/// Replays one mouse drag through the mover as the forms' handlers do: catch, press on
		/// whatever was caught, move, release.
		/// </summary>
		void Drag (Point ptFrom, Point ptTo)
		{
			// Fails the test if nothing catchable lies at ptFrom.
			Assert.True (mover.Catch (ptFrom, MouseButtons.Left));
			GraphicalObject go = mover.CaughtSource;
			// Press is forwarded, with the caught node, only for the two kinds of object this
			// class puts in the mover.
			if (go is Button_GR)
				(go as Button_GR).Press (ptFrom, MouseButtons.Left, mover.CaughtNode);
			else if (go is Group_ElasticFrame)
				(go as Group_ElasticFrame).Press (ptFrom, MouseButtons.Left, mover.CaughtNode);
			mover.Move (ptTo);
			mover.Release ();
			group.Update ();	// the forms update their groups on every move
		}

		void AssertFrameWrapsElements ()
		{
			RectangleF rc = ElemsArea ();
			float [] sp = group.FrameSpaces;
			// The frame is the element area widened by FrameSpaces [0], [1], [2] and [3] on the
			// left, top, right and bottom.
			Assert.Equal (RectangleF.FromLTRB (rc.Left - sp [0], rc.Top - sp [1], rc.Right + sp [2], rc.Bottom + sp [3]), group.FrameArea);
		}

		static Point Row (ListBox_GR list, int i)
		{
			RectangleF rc = list.MainElementArea;
			// Centre of row i when the items share the main area evenly. With a 100-high area and
			// 5 items, row 2 sits at Top + 100 · 2.5 / 5 = Top + 50.
			return Point.Round (new PointF (rc.Left + rc.Width / 2, rc.Top + rc.Height * (i + 0.5f) / list.Items.Count));
		}

		[Fact]
		public void AnElasticFrameWrapsItsElementsFollowsAMovedOneAndCarriesThemAll ()
		{
			btnA = new Button_Drawing (form, mover, new RectangleF (100, 100, 30, 30), Auxi_Drawing.ButtonTop_Rainbow);
			btnB = new Button_Drawing (form, mover, new RectangleF (150, 100, 30, 30), Auxi_Drawing.ButtonTop_Letters);
			// The group's corner at (80, 80) lies above and to the left of both buttons, which
			// start at (100, 100) and (150, 100).
			group = new Group_ElasticFrame (form, mover, new PointF (80, 80), "Title", ElemsArea, DrawElems, SynchroMove, IntoMover);
			group.IntoMover (mover, 0);
			Assert.Equal (new PointF (80, 80), group.Location);
			AssertFrameWrapsElements ();

			Point ptB = Point.Round (Auxi_Geometry.Middle (btnB.MainElementArea));
			// Moves btnB 60 right and 40 down. The group's Update after the release has to stretch
			// the frame so that it still wraps both buttons.
			Drag (ptB, new Point (ptB.X + 60, ptB.Y + 40));
			Assert.Equal (ptB.X + 60, Point.Round (Auxi_Geometry.Middle (btnB.MainElementArea)).X);
			AssertFrameWrapsElements ();
			// The bottom edge now follows the lowered button, one bottom frame space below it.
			Assert.Equal (btnB.Bottom + group.FrameSpaces [3], group.Bottom);

			PointF ptA = btnA.Location, ptFrame = group.Location;
			Point ptEmpty = Point.Round (new PointF (group.Left + 5, group.Bottom - 5));	// inside the frame, off the buttons
			// Pressing inside the frame but off both buttons catches the group. Its move carries
			// btnA by SynchroMove together with the frame.
			Drag (ptEmpty, new Point (ptEmpty.X + 30, ptEmpty.Y + 20));
			Assert.Equal (new PointF (ptFrame.X + 30, ptFrame.Y + 20), group.Location);
			Assert.Equal (new PointF (ptA.X + 30, ptA.Y + 20), btnA.Location);
			AssertFrameWrapsElements ();
		}

		[Fact]
		public void AGroupUniComesBackEqualFromTheRegistry ()
		{
			string key = Auxi_DLL_Internal.PathDefinedByExecutable () + "GroupsTests";
			FormDriver.DeleteKey (key);
			try
			{
				// The delegates do nothing, so only the group's own settings are written and read
				// back.
				Group_Uni grp = new Group_Uni (form, mover, new RectangleF (50, 60, 200, 120), "Positioning",
					() => RectangleF.Empty, g => { }, (dx, dy) => { }, rc => { }, (mv, i) => { });
				grp.TitleFont = new Font (FontFamily.GenericSerif, 13, FontStyle.Italic);
				grp.TitleColor = Color.FromArgb (255, 10, 100, 200);
				grp.BackAsAround = false;
				grp.BackColor_Customized = Color.FromArgb (180, 200, 230, 250);
				grp.FrameColor = Color.FromArgb (255, 90, 0, 0);
				grp.FrameLineWidth = 2;
				grp.FrameStyle = DashStyle.Dash;
				grp.GeneralParameters.FrameSpaces = new float [] { 20, 10, 5, 30 };
				grp.TitleShift = 30;
				grp.TitleMovable = false;
				grp.Resizable = false;
				grp.AreaOfLimit = new RectangleF (0, 0, 500, 400);
				// Written under the value name "grp" in a fresh subkey, then read through a second
				// handle opened only for reading.
				using (RegistryKey rk = Registry.CurrentUser.CreateSubKey (key))
					grp.IntoRegistry (rk, "grp");

				Group_Uni back;
				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey (key))
					back = Group_Uni.FromRegistry (form, mover, rk, "grp", () => RectangleF.Empty, g => { }, (dx, dy) => { }, rc => { }, (mv, i) => { });
				Assert.Equal (grp.FrameArea, back.FrameArea);
				Assert.Equal ("Positioning", back.Title);
				Assert.Equal (grp.TitleArea, back.TitleArea);
				Assert.Equal (30f, back.TitleShift);
				// The font is compared by name, point size and style only.
				Assert.Equal (new object [] { grp.TitleFont.Name, 13f, FontStyle.Italic }, new object [] { back.TitleFont.Name, back.TitleFont.SizeInPoints, back.TitleFont.Style });
				// Colours are compared by ARGB value, because Color equality also weighs how a
				// colour was made, such as whether it is named.
				Assert.Equal (grp.TitleColor.ToArgb (), back.TitleColor.ToArgb ());
				Assert.False (back.BackAsAround);
				Assert.Equal (grp.BackColor_Customized.ToArgb (), back.BackColor_Customized.ToArgb ());
				Assert.Equal (grp.FrameColor.ToArgb (), back.FrameColor.ToArgb ());
				Assert.Equal (2f, back.FrameLineWidth);
				Assert.Equal (DashStyle.Dash, back.FrameStyle);
				Assert.Equal (new float [] { 20, 10, 5, 30 }, back.GeneralParameters.FrameSpaces);
				// Movable was never set, so it must come back as its default of true.
				Assert.Equal (new bool [] { false, false, true }, new bool [] { back.TitleMovable, back.Resizable, back.Movable });
				Assert.Equal (new RectangleF (0, 0, 500, 400), back.AreaOfLimit);
			}
			finally
			{
				FormDriver.DeleteKey (key);
			}
		}

		[Fact]
		public void TheGroupDialogSetsTheFrameWidthAndTheBackgroundOfItsGroup ()
		{
			string key = Auxi_DLL_Internal.PathDefinedByExecutable () + "Form_Tuning_Group_Uni";
			// Cleared so the dialog opens with nothing saved by an earlier run.
			FormDriver.DeleteKey (key);
			try
			{
				Group_Uni grp = new Group_Uni (form, mover, new RectangleF (50, 60, 200, 120), "Positioning",
					() => RectangleF.Empty, g => { }, (dx, dy) => { }, rc => { }, (mv, i) => { });
				// Set to false so the checkbox click below has a state to flip to true.
				grp.BackAsAround = false;
				int nChanged = 0;
				// The handler counts each change that the dialog reports to its owner.
				grp.Modify ((s, e) => nChanged++, new Point (300, 300));
				Form_Tuning_Group_Uni tuning = grp.TuningForm;
				// Lets the dialog load before its fields are read and clicked.
				Application.DoEvents ();

				// Row 2 of the width list stands for a frame line width of 3.
				FormDriver.Click (tuning, Row ((ListBox_GR) FormDriver.Field (tuning, "listboxWidth"), 2));
				Assert.Equal (3f, grp.FrameLineWidth);
				CheckBox_GR check = (CheckBox_GR) FormDriver.Field (tuning, "checkboxAsAround_Back");
				FormDriver.Click (tuning, Point.Round (Auxi_Geometry.Middle (check.MainElementArea)));
				Assert.True (grp.BackAsAround);
				// One report per click: the width, then the background.
				Assert.Equal (2, nChanged);
				tuning.Close ();
				// Closing the dialog clears the owner's reference to it.
				Assert.Null (grp.TuningForm);
			}
			finally
			{
				FormDriver.DeleteKey (key);
			}
		}

		[Fact]
		public void TheButtonTextDialogSetsTheBackTypeOfItsButton ()
		{
			string key = Auxi_DLL_Internal.PathDefinedByExecutable () + "Form_Tuning_Button_Text";
			FormDriver.DeleteKey (key);
			try
			{
				Button_Text btn = new Button_Text (form, mover, new RectangleF (50, 60, 90, 40), "Save");
				int nChanged = 0;
				btn.Modify ((s, e) => nChanged++, new Point (300, 300));
				Form_Tuning_Button_Text_Uni tuning = btn.TuningForm;
				Application.DoEvents ();

				// A new Button_Text starts with a gradient back, and row 0 of the back-type list
				// is Unicolor.
				Assert.Equal (ButtonBackType.Gradient, btn.BackType);
				FormDriver.Click (tuning, Row ((ListBox_GR) FormDriver.Field (tuning, "listboxBackType"), 0));
				Assert.Equal (ButtonBackType.Unicolor, btn.BackType);
				Assert.Equal (1, nChanged);
				tuning.Close ();
				Assert.Null (btn.TuningForm);
			}
			finally
			{
				FormDriver.DeleteKey (key);
			}
		}

		[Fact]
		public void TheCommentDialogMovesTheAnchorOfItsCommentAndLeavesTheText ()
		{
			string key = Auxi_DLL_Internal.PathDefinedByExecutable () + "Form_Tuning_Comment_Adh";
			FormDriver.DeleteKey (key);
			try
			{
				Comment_Adh cmnt = new Comment_Adh (form, mover, new PointF (100, 100), TextBasis.NW, "Comment", form.Font);
				RectangleF rcText = cmnt.RectAround;
				// A null handler: no change handler is given to this dialog.
				cmnt.Modify (null, new Point (300, 300));
				Form_Tuning_Comment_Adh tuning = cmnt.TuningForm;
				Application.DoEvents ();

				RectangleF rc = ((Rectangle_SizeRange_Commented) FormDriver.Field (tuning, "rcAnchor")).MainElementArea;
				// A point five sixths across and down falls in the middle of the last third of
				// each side, which is the lower right cell of a 3 by 3 grid.
				FormDriver.Click (tuning, Point.Round (new PointF (rc.Left + rc.Width * 5 / 6, rc.Top + rc.Height * 5 / 6)));	// the lower right box
				Assert.Equal (TextBasis.SE, cmnt.TextBasis);
				// The text keeps its rectangle; only the basis point moves, to its lower right
				// corner, within two decimals.
				Assert.Equal (rcText, cmnt.RectAround);
				Assert.Equal (rcText.Right, cmnt.AnchorPoint.X, 2);
				Assert.Equal (rcText.Bottom, cmnt.AnchorPoint.Y, 2);
				tuning.Close ();
				Assert.Null (cmnt.TuningForm);
			}
			finally
			{
				FormDriver.DeleteKey (key);
			}
		}
	}
}

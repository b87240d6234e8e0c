/*
 * Builds a single-column tool window from top to bottom through AddCheck, AddNumeric and
 * AddButton; each helper places its control at the running y and advances it by its own step.
 * Every check box and number box shares ParamChanged, which copies all control values into the
 * trackbar together and then calls GeometryChanged. The colour buttons set one colour and only
 * raise Changed. The head switch and the comments' font also renew the mover. Through AutoSize,
 * the form takes its size from its controls, so no size is set by hand.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Modeless dialog for the parameters of a Trackbar: ticks, slider, border and comments' font.
	/// Every change is applied at once; after a change of geometry moverRenew is called (the mover must
	/// take the new covers), and Changed is raised after every change. While the dialog is open it is the
	/// trackbar's ParamsForm, so Trackbar.ParametersDialog opens no second one.
	/// </summary>
	public class Form_TrackbarParams : Form
	{
		private Trackbar trackbar;
		private Delegate_NoParams moverRenew;
		private bool bInit = true;		// no reaction to the controls while they get their first values

		private CheckBox checkTicks, checkBorder;
		private NumericUpDown numTicks, numTickLength, numSpace, numHead, numBody, numTail, numHalfWidth;

		public event EventHandler Changed;

		public Form_TrackbarParams (Trackbar trbar, Delegate_NoParams renew, Point ptScreen)
		{
			trackbar = trbar;
			moverRenew = renew;
			trackbar.ParamsForm = this;

			Text = "Trackbar";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			// GrowAndShrink lets the client area follow the laid-out controls in both directions.
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;

			int y = 10;
			checkTicks = AddCheck ("Show ticks", trackbar.ShowTicks, ref y);
			numTicks = AddNumeric ("Number of ticks", 2, 26, trackbar.TicksNumber, ref y);
			numTickLength = AddNumeric ("Length of ticks", 2, 30, trackbar.TicksLength, ref y);
			numSpace = AddNumeric ("Space to ticks", 0, 20, trackbar.SpaceToTicks, ref y);
			AddButton ("Color of ticks", ClickTicksColor, ref y);
			y += 8;
			AddButton ("Switch slider's head side", ClickSwitchHead, ref y);
			numHead = AddNumeric ("Slider head", 0, 50, trackbar.SliderHeadLength, ref y);
			numBody = AddNumeric ("Slider body", 0, 50, trackbar.SliderBodyLength, ref y);
			numTail = AddNumeric ("Slider tail", 0, 50, trackbar.SliderTailLength, ref y);
			numHalfWidth = AddNumeric ("Slider half width", 2, 30, trackbar.SliderHalfWidth, ref y);
			AddButton ("Color of slider", ClickSliderColor, ref y);
			y += 8;
			checkBorder = AddCheck ("Show border", trackbar.ShowAreaBorder, ref y);
			AddButton ("Color of border", ClickBorderColor, ref y);
			AddButton ("Font of comments", ClickCommentsFont, ref y);
			Location = Auxi_Common.FormPosition (this, ptScreen, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);

			// From here on, any change of a control writes every value into the trackbar.
			bInit = false;
		}

		private CheckBox AddCheck (string txt, bool bChecked, ref int y)
		{
			CheckBox check = new CheckBox ();
			check.Text = txt;
			check.AutoSize = true;
			check.Location = new Point (10, y);
			check.Checked = bChecked;
			check.CheckedChanged += new EventHandler (ParamChanged);
			Controls.Add (check);
			// Row steps differ by control: 26 for a check box, 28 for a number row, 30 for a
			// button.
			y += 26;
			return check;
		}

		private NumericUpDown AddNumeric (string txt, int min, int max, int val, ref int y)
		{
			Label label = new Label ();
			label.Text = txt;
			label.AutoSize = true;
			label.Location = new Point (10, y + 3);
			Controls.Add (label);
			NumericUpDown num = new NumericUpDown ();
			num.Minimum = min;
			// Maximum is raised to the trackbar's value when that is larger, and Value is raised
			// to min when it is smaller, so the assignment never falls outside the range, which
			// would throw. With min 2, max 26 and TicksNumber 40, the range becomes 2..40 showing
			// 40; TicksNumber 0 shows 2. A raised value is not written at once, but the next
			// change of any control writes it, because ParamChanged copies every control.
			num.Maximum = Math.Max (max, val);
			num.Value = Math.Max (min, val);
			num.Width = 60;
			num.Location = new Point (150, y);
			num.ValueChanged += new EventHandler (ParamChanged);
			Controls.Add (num);
			y += 28;
			return num;
		}

		private void AddButton (string txt, EventHandler onClick, ref int y)
		{
			Button btn = new Button ();
			btn.Text = txt;
			btn.Width = 200;
			btn.Location = new Point (10, y);
			btn.Click += onClick;
			Controls.Add (btn);
			y += 30;
		}

		/// <summary>
		/// Any check box or number: all of them are written into the trackbar.
		/// </summary>
		private void ParamChanged (object sender, EventArgs e)
		{
			if (bInit) return;
			trackbar.ShowTicks = checkTicks.Checked;
			// The decimal Value is converted to the int the trackbar takes.
			trackbar.TicksNumber = Convert.ToInt32 (numTicks.Value);
			trackbar.TicksLength = Convert.ToInt32 (numTickLength.Value);
			trackbar.SpaceToTicks = Convert.ToInt32 (numSpace.Value);
			trackbar.SliderHeadLength = Convert.ToInt32 (numHead.Value);
			trackbar.SliderBodyLength = Convert.ToInt32 (numBody.Value);
			trackbar.SliderTailLength = Convert.ToInt32 (numTail.Value);
			trackbar.SliderHalfWidth = Convert.ToInt32 (numHalfWidth.Value);
			trackbar.ShowAreaBorder = checkBorder.Checked;
			// Every check or number change is treated as a geometry change, the border check
			// included, so the mover is always renewed here.
			GeometryChanged ();
		}

		private void GeometryChanged ()
		{
			if (moverRenew != null)
				moverRenew ();
			RaiseChanged ();
		}

		private void RaiseChanged ()
		{
			if (Changed != null)
				Changed (this, EventArgs.Empty);
		}

		private void ClickSwitchHead (object sender, EventArgs e)
		{
			// Switching the head side moves the slider's shape, so the mover must take the new
			// cover.
			trackbar.SwitchSliderHeadSide ();
			GeometryChanged ();
		}

		/// <summary>
		/// Returns null when the dialog is cancelled; callers write and report only when a colour
		/// came back.
		/// </summary>
		private Color? AskColor (Color clr)
		{
			ColorDialog dlg = new ColorDialog ();
			dlg.Color = clr;
			if (dlg.ShowDialog () == DialogResult.OK)
				return dlg.Color;
			return null;
		}

		private void ClickTicksColor (object sender, EventArgs e)
		{
			// The new colour goes into the pen the trackbar exposes; a colour does not change
			// geometry, so only Changed is raised.
			Color? clr = AskColor (trackbar.TicksPen.Color);
			if (clr.HasValue)
			{
				trackbar.TicksPen.Color = clr.Value;
				RaiseChanged ();
			}
		}

		private void ClickSliderColor (object sender, EventArgs e)
		{
			Color? clr = AskColor (trackbar.Slider.Brush.Color);
			if (clr.HasValue)
			{
				trackbar.Slider.Brush.Color = clr.Value;
				RaiseChanged ();
			}
		}

		private void ClickBorderColor (object sender, EventArgs e)
		{
			Color? clr = AskColor (trackbar.BorderColor);
			if (clr.HasValue)
			{
				trackbar.BorderColor = clr.Value;
				RaiseChanged ();
			}
		}

		/// <summary>
		/// The comments' sizes change, so the mover gets the new covers.
		/// </summary>
		private void ClickCommentsFont (object sender, EventArgs e)
		{
			FontDialog dlg = new FontDialog ();
			// The dialog starts from the first comment's font only when at least one comment
			// exists; otherwise it keeps its own default.
			if (trackbar.Comments.Count > 0)
				dlg.Font = trackbar.Comments[0].Font;
			if (dlg.ShowDialog () == DialogResult.OK)
			{
				trackbar.CommentsFont = dlg.Font;
				GeometryChanged ();
			}
		}

		protected override void OnFormClosed (FormClosedEventArgs e)
		{
			// The link is cleared before the base call raises FormClosed, so handlers of that
			// event already see no ParamsForm.
			trackbar.ParamsForm = null;
			base.OnFormClosed (e);
		}
	}
}

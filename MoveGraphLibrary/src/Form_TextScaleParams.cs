/*
 * Edits a TextScale in place from a tool window with show flags, a tick length, five action
 * buttons, and a list of the scale's texts with an edit box for the selected one. The constructor
 * lays out the controls, links itself as the scale's ParamsForm and calls RefreshView to load the
 * scale's values. The bUpdating flag marks stretches where the form itself sets controls, so their
 * change handlers do not write back into the scale. Every edit ends in Report, which renews the
 * mover only when the change can alter the scale's size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Modeless tuning form of a TextScale: line, ticks and texts. Every change is applied to the
	/// scale at once and reported through Changed; RefreshView brings the form back to the scale.
	/// </summary>
	public class Form_TextScaleParams : Form
	{
		private TextScale scale;
		private Delegate_NoParams moverRenew;
		/// <summary>
		/// True while code rather than the user sets control values; the change handlers test it
		/// first, so loading values neither writes them back into the scale nor raises Changed.
		/// </summary>
		private bool bUpdating = false;

		private CheckBox checkLine = new CheckBox();
		private CheckBox checkTicks = new CheckBox();
		private CheckBox checkTexts = new CheckBox();
		private NumericUpDown numTicks = new NumericUpDown();
		private ListBox listTexts = new ListBox();
		private TextBox textEdit = new TextBox();

		public event EventHandler Changed;

		public Form_TextScaleParams(TextScale ts, string title, Delegate_NoParams renew, Point ptScreen)
		{
			scale = ts;
			moverRenew = renew;
			scale.ParamsForm = this;

			Text = title;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			// The form goes exactly at ptScreen, with no adjustment to the screen.
			Location = ptScreen;

			int x = 8, y = 8, w = 130, h = 24;
			checkLine.Text = "Show line";
			checkTicks.Text = "Show ticks";
			checkTexts.Text = "Show texts";
			CheckBox[] checks = new CheckBox[] { checkLine, checkTicks, checkTexts };
			foreach (CheckBox check in checks)
			{
				check.Bounds = new Rectangle(x, y, w, h);
				// All three boxes share ApplyChecks, which writes all three flags at once, so one
				// click copies the whole set.
				check.CheckedChanged += delegate { if (!bUpdating) ApplyChecks(); };
				y += h;
			}

			Label labelTicks = new Label();
			labelTicks.Text = "Ticks length";
			labelTicks.Bounds = new Rectangle(x, y + 3, 80, h);
			numTicks.Bounds = new Rectangle(x + 84, y, 46, h);
			numTicks.Minimum = 1;
			numTicks.Maximum = 20;
			numTicks.ValueChanged += delegate
			{
				if (!bUpdating)
				{
					// NumericUpDown.Value is decimal; it is converted to the int the scale takes,
					// and a new tick length changes the size, so the cover is renewed.
					scale.TicksLen = Convert.ToInt32(numTicks.Value);
					Report(true);
				}
			};
			y += h + 4;

			string[] captions = new string[] { "Flip ticks", "Flip texts", "Line color...", "Texts color...", "Font..." };
			for (int i = 0; i < captions.Length; i++)
			{
				Button btn = new Button();
				btn.Text = captions[i];
				btn.Tag = i;
				btn.Bounds = new Rectangle(x, y, w, h);
				// The Tag is the caption index 0..4, in the same order as the cases of OnButton.
				btn.Click += delegate (object sender, EventArgs e) { OnButton((int)((Button)sender).Tag); };
				Controls.Add(btn);
				y += h + 2;
			}

			int x2 = x + w + 12;
			Label labelTexts = new Label();
			labelTexts.Text = "Texts (select one to edit)";
			labelTexts.Bounds = new Rectangle(x2, 8, 180, h);
			// The height comes from the left column, so the list and the edit box end about level
			// with the last button: with y = 238 after the buttons, the requested height is 238 -
			// 8 - 48 - 8 = 174.
			listTexts.Bounds = new Rectangle(x2, 8 + h, 180, y - 8 - 2 * h - 8);
			listTexts.SelectedIndexChanged += delegate
			{
				if (listTexts.SelectedIndex >= 0)
				{
					// Loading the selected text into the edit box is guarded so it is not taken as
					// an edit of that text.
					bUpdating = true;
					textEdit.Text = scale.Texts[listTexts.SelectedIndex];
					bUpdating = false;
				}
			};
			textEdit.Bounds = new Rectangle(x2, listTexts.Bottom + 4, 180, h);
			textEdit.TextChanged += delegate
			{
				int iText = listTexts.SelectedIndex;
				// The scale decides whether the edit is taken. Only when ChangeText returns true
				// is the list item replaced and the change reported; otherwise the list keeps the
				// old text.
				if (!bUpdating && iText >= 0 && scale.ChangeText(iText, textEdit.Text))
				{
					// The flag covers the list update, so any control events it triggers are not
					// taken as user edits.
					bUpdating = true;
					listTexts.Items[iText] = textEdit.Text;
					bUpdating = false;
					Report(true);
				}
			};

			Controls.AddRange(new Control[] { checkLine, checkTicks, checkTexts, labelTicks, numTicks, labelTexts, listTexts, textEdit });
			ClientSize = new Size(x2 + 180 + 8, Math.Max(y, textEdit.Bottom) + 8);
			// Called only after every handler is attached; the bUpdating guard keeps these first
			// values from being written back.
			RefreshView();
			FormClosed += delegate { scale.ParamsForm = null; };
		}

		/// <summary>Shows the current parameters of the scale.</summary>
		public void RefreshView()
		{
			bUpdating = true;
			checkLine.Checked = scale.ShowLine;
			checkTicks.Checked = scale.ShowTicks;
			checkTexts.Checked = scale.ShowTexts;
			// Setting Value outside Minimum..Maximum throws, so the scale's length is clamped to
			// 1..20 for display; a length of 35 shows as 20.
			numTicks.Value = Math.Max(numTicks.Minimum, Math.Min(numTicks.Maximum, scale.TicksLen));
			int iSel = listTexts.SelectedIndex;
			listTexts.Items.Clear();
			foreach (string str in scale.Texts)
			{
				// A null text shows as an empty item, since ListBox items cannot be null.
				listTexts.Items.Add(str == null ? "" : str);
			}
			// The old selection is restored within the new count. -1 becomes 0. Index 4 in a list
			// now 3 long becomes 2. In an empty list, Min(0, -1) gives -1 and clears the
			// selection.
			listTexts.SelectedIndex = Math.Min(Math.Max(iSel, 0), listTexts.Items.Count - 1);
			textEdit.Text = (listTexts.SelectedIndex >= 0) ? scale.Texts[listTexts.SelectedIndex] : "";
			bUpdating = false;
		}

		private void ApplyChecks()
		{
			scale.ShowLine = checkLine.Checked;
			scale.ShowTicks = checkTicks.Checked;
			scale.ShowTexts = checkTexts.Checked;
			// Showing or hiding parts changes the scale's size, so the cover is renewed.
			Report(true);
		}

		private void OnButton(int iBtn)
		{
			switch (iBtn)
			{
				case 0:
					scale.FlipTicks();
					break;
				case 1:
					scale.FlipTexts();
					break;
				case 2:
				case 3:
					using (ColorDialog dlg = new ColorDialog())
					{
						dlg.Color = (iBtn == 2) ? scale.LineColor : scale.TextsColor;
						if (dlg.ShowDialog(this) != DialogResult.OK)
						{
							return;
						}
						if (iBtn == 2)
						{
							scale.LineColor = dlg.Color;
						}
						else
						{
							scale.TextsColor = dlg.Color;
						}
					}
					break;
				case 4:
					using (FontDialog dlg = new FontDialog())
					{
						dlg.Font = scale.Font;
						if (dlg.ShowDialog(this) != DialogResult.OK)
						{
							return;
						}
						scale.Font = dlg.Font;
					}
					break;
			}
			// Only the colour buttons (2 and 3) leave the size unchanged. Flips and font renew the
			// mover. Cancelled dialogs have already returned, so nothing is reported for them.
			Report(iBtn != 2 && iBtn != 3);
		}

		// A change of the scale's size also changes its cover, so the mover is renewed then.
		private void Report(bool bCoverChanged)
		{
			if (bCoverChanged && moverRenew != null)
			{
				moverRenew();
			}
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}
	}
}

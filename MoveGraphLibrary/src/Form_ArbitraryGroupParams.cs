/*
 * Shows a modal dialog whose controls write straight into the GroupVisibleParameters object passed
 * in. Each handler changes one property of that object and invalidates the sample panel, which
 * repaints a model frame from the same object. The constructor stacks the background, frame and
 * title boxes in a column, with the sample to their right and OK and Cancel below it. It fills the
 * controls from the parameters before any handler is attached, so the initial values are not
 * written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Modal dialog on the looks of a group: back colour or the colour around, frame and its colour,
	/// title font and colour, and the four frame spaces. It changes the given object at once, so
	/// callers give a Copy and take it back only when ShowDialog returns OK.
	/// </summary>
	public class Form_ArbitraryGroupParams : Form
	{
		private GroupVisibleParameters m_params;
		private Point ptScreenInit;

		private CheckBox checkAsAround;
		private Button btnClr_Back;
		private CheckBox checkShowFrame;
		private Button btnClr_Frame;
		private Button btnFont_Title;
		private Button btnClr_Title;
		/// <summary>
		/// The four spin boxes go left, top, right, bottom, the same index order as strSpaces and
		/// FrameSpaces.
		/// </summary>
		private NumericUpDown[] numericSpaces = new NumericUpDown[4];
		private Panel panelSample;

		private static string[] strSpaces = { "Left", "Top", "Right", "Bottom" };

		public Form_ArbitraryGroupParams(GroupVisibleParameters visparams, string groupTitle, Point ptScreen)
		{
			m_params = visparams;
			ptScreenInit = ptScreen;
			Text = string.IsNullOrEmpty(groupTitle) ? "Group parameters" : "Group \"" + groupTitle + "\"";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			AutoScaleMode = AutoScaleMode.Font;

			int x = 12, y = 12, wBtn = 110, hRow = 30;
			GroupBox gbBack = new GroupBox() { Text = "Background", Location = new Point(x, y), Size = new Size(2 * wBtn + 30, 55) };
			checkAsAround = new CheckBox() { Text = "As around", Location = new Point(10, 22), AutoSize = true };
			btnClr_Back = new Button() { Text = "Color...", Location = new Point(wBtn + 20, 18), Width = wBtn };
			gbBack.Controls.AddRange(new Control[] { checkAsAround, btnClr_Back });

			y = gbBack.Bottom + 8;
			GroupBox gbFrame = new GroupBox() { Text = "Frame", Location = new Point(x, y), Size = new Size(gbBack.Width, 55 + 2 * hRow) };
			checkShowFrame = new CheckBox() { Text = "Show frame", Location = new Point(10, 22), AutoSize = true };
			btnClr_Frame = new Button() { Text = "Color...", Location = new Point(wBtn + 20, 18), Width = wBtn };
			gbFrame.Controls.AddRange(new Control[] { checkShowFrame, btnClr_Frame });
			for (int i = 0; i < 4; i++)
			{
				// i % 2 picks the column and i / 2 the row, giving Left and Top in the first row
				// and Right and Bottom in the second. For i = 3, xCol is 10 + 120 = 130 and yRow
				// is 52 + 30 = 82.
				int xCol = 10 + (i % 2) * (wBtn + 10), yRow = 52 + (i / 2) * hRow;
				Label lbl = new Label() { Text = strSpaces[i], Location = new Point(xCol, yRow + 3), Width = 50 };
				numericSpaces[i] = new NumericUpDown() { Location = new Point(xCol + 52, yRow), Width = 50, Minimum = 0, Maximum = 60 };
				gbFrame.Controls.AddRange(new Control[] { lbl, numericSpaces[i] });
			}

			y = gbFrame.Bottom + 8;
			GroupBox gbTitle = new GroupBox() { Text = "Title", Location = new Point(x, y), Size = new Size(gbBack.Width, 55) };
			btnFont_Title = new Button() { Text = "Font...", Location = new Point(10, 18), Width = wBtn };
			btnClr_Title = new Button() { Text = "Color...", Location = new Point(wBtn + 20, 18), Width = wBtn };
			gbTitle.Controls.AddRange(new Control[] { btnFont_Title, btnClr_Title });

			// The sample panel runs from y = 20 down to the bottom of the title box, so it spans
			// the three boxes.
			panelSample = new Panel() { Location = new Point(gbBack.Right + 12, 20), Size = new Size(150, gbTitle.Bottom - 20) };
			panelSample.Paint += new PaintEventHandler(OnPaint_Sample);

			Button btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Width = 75 };
			Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 75 };
			// Cancel lines up with the right edge of the sample, and OK sits 8 pixels to its left.
			btnCancel.Location = new Point(panelSample.Right - btnCancel.Width, gbTitle.Bottom + 12);
			btnOK.Location = new Point(btnCancel.Left - 8 - btnOK.Width, btnCancel.Top);
			AcceptButton = btnOK;
			CancelButton = btnCancel;

			Controls.AddRange(new Control[] { gbBack, gbFrame, gbTitle, panelSample, btnOK, btnCancel });
			ClientSize = new Size(panelSample.Right + 12, btnOK.Bottom + 12);

			// These values are set before the CheckedChanged and ValueChanged handlers are
			// attached, so filling the controls does not change m_params.
			checkAsAround.Checked = m_params.BackAsAround;
			checkShowFrame.Checked = m_params.ShowFrame;
			int[] spaces = m_params.FrameSpaces;
			for (int i = 0; i < 4; i++)
			{
				// NumericUpDown throws on a value outside Minimum and Maximum, so a space of 75 is
				// shown as 60. The stored array keeps 75 until some spin box changes and all four
				// are rewritten.
				numericSpaces[i].Value = Math.Min(Math.Max(spaces[i], 0), 60);
				numericSpaces[i].ValueChanged += new EventHandler(ValueChanged_Spaces);
			}
			// The back colour button only works while the group has a colour of its own.
			btnClr_Back.Enabled = !m_params.BackAsAround;
			checkAsAround.CheckedChanged += new EventHandler(CheckedChanged_AsAround);
			checkShowFrame.CheckedChanged += new EventHandler(CheckedChanged_ShowFrame);
			btnClr_Back.Click += new EventHandler(Click_btnClr_Back);
			btnClr_Frame.Click += new EventHandler(Click_btnClr_Frame);
			btnClr_Title.Click += new EventHandler(Click_btnClr_Title);
			btnFont_Title.Click += new EventHandler(Click_btnFont_Title);
		}

		/// <summary>The dialog opens at the given point of the screen, pushed inside its working area.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The same clamp as the about box keeps the whole dialog inside the working area of
			// the screen that holds the point.
			Rectangle rcWork = Screen.FromPoint(ptScreenInit).WorkingArea;
			Location = new Point(Math.Max(rcWork.Left, Math.Min(ptScreenInit.X, rcWork.Right - Width)),
								 Math.Max(rcWork.Top, Math.Min(ptScreenInit.Y, rcWork.Bottom - Height)));
		}

		/// <summary>A group frame with its title, drawn with the current parameters.</summary>
		private void OnPaint_Sample(object sender, PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			int[] sp = m_params.FrameSpaces;
			SizeF sizeTitle = grfx.MeasureString("Title", m_params.TitleFont);
			// The frame starts half a title height lower, so the title sits across its top line.
			// With a title 20 high, the frame begins at y = 20 and is 30 pixels shorter than the
			// panel.
			RectangleF rcFrame = new RectangleF(10, 10 + sizeTitle.Height / 2, panelSample.Width - 20, panelSample.Height - 20 - sizeTitle.Height / 2);
			// The light grey inner area shows where elements would lie inside the spaces. It is
			// skipped once the spaces leave no positive width or height.
			RectangleF rcElems = RectangleF.FromLTRB(rcFrame.Left + sp[0], rcFrame.Top + sp[1], rcFrame.Right - sp[2], rcFrame.Bottom - sp[3]);
			SolidBrush brush = new SolidBrush(m_params.BackColorInUse);
			grfx.FillRectangle(brush, rcFrame);
			if (rcElems.Width > 0 && rcElems.Height > 0)
				grfx.FillRectangle(Brushes.LightGray, rcElems);
			if (m_params.ShowFrame)
			{
				Pen pen = new Pen(m_params.FrameColor);
				grfx.DrawRectangle(pen, rcFrame.X, rcFrame.Y, rcFrame.Width, rcFrame.Height);
				pen.Dispose();
			}
			RectangleF rcTitle = new RectangleF(rcFrame.Left + 6, 10, sizeTitle.Width + 12, sizeTitle.Height);
			// The title strip is filled with the back brush so that it hides the frame line
			// running under the text.
			grfx.FillRectangle(brush, rcTitle);
			Auxi_Drawing.Text(grfx, "Title", m_params.TitleFont, 0, m_params.TitleColor, new PointF(rcTitle.Left + 6, rcTitle.Top), TextBasis.NW);
			brush.Dispose();
		}

		private void CheckedChanged_AsAround(object sender, EventArgs e)
		{
			m_params.BackAsAround = checkAsAround.Checked;
			btnClr_Back.Enabled = !checkAsAround.Checked;
			panelSample.Invalidate();
		}

		private void CheckedChanged_ShowFrame(object sender, EventArgs e)
		{
			m_params.ShowFrame = checkShowFrame.Checked;
			panelSample.Invalidate();
		}

		private void ValueChanged_Spaces(object sender, EventArgs e)
		{
			// Any one change rebuilds all four spaces from the spin boxes.
			m_params.FrameSpaces = Array.ConvertAll(numericSpaces, num => Convert.ToInt32(num.Value));
			panelSample.Invalidate();
		}

		/// <summary>The colour dialog starts from clr; the new colour is given back on OK.</summary>
		private bool SelectColor(ref Color clr)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = clr;
			// On Cancel, clr is left as it was and nothing is changed.
			if (dlg.ShowDialog() != DialogResult.OK)
				return false;
			clr = dlg.Color;
			return true;
		}

		private void Click_btnClr_Back(object sender, EventArgs e)
		{
			Color clr = m_params.BackColor;
			if (SelectColor(ref clr))
			{
				m_params.BackColor = clr;
				panelSample.Invalidate();
			}
		}

		private void Click_btnClr_Frame(object sender, EventArgs e)
		{
			Color clr = m_params.FrameColor;
			if (SelectColor(ref clr))
			{
				m_params.FrameColor = clr;
				panelSample.Invalidate();
			}
		}

		private void Click_btnClr_Title(object sender, EventArgs e)
		{
			Color clr = m_params.TitleColor;
			if (SelectColor(ref clr))
			{
				m_params.TitleColor = clr;
				panelSample.Invalidate();
			}
		}

		private void Click_btnFont_Title(object sender, EventArgs e)
		{
			FontDialog dlg = new FontDialog();
			dlg.Font = m_params.TitleFont;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// The font is only replaced when the font dialog returns OK.
				m_params.TitleFont = dlg.Font;
				panelSample.Invalidate();
			}
		}
	}
}

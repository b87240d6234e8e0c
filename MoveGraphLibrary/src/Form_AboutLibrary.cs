/*
 * Builds a fixed-size modal box that shows Auxi_Common.LogoText with one OK button under it. The
 * box is sized to fit the text and placed at the given screen point, pushed back into that
 * screen's working area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A plain modal box about the library, opened at a screen point (the centre of the logo).
    /// </summary>
    public class Form_AboutLibrary : Form
    {
        private Label labelText;
        private Button btnOK;

        public Form_AboutLibrary(Point ptScreen)
        {
            Text = "About the library";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;

            labelText = new Label();
            labelText.AutoSize = true;
            // A height of 0 in MaximumSize leaves the height free, so the text wraps at 360 pixels
            // and grows downward.
            labelText.MaximumSize = new Size(360, 0);
            labelText.Location = new Point(12, 12);
            labelText.Text = Auxi_Common.LogoText;
            Controls.Add(labelText);

            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            CancelButton = btnOK;

            Size szText = labelText.GetPreferredSize(labelText.MaximumSize);
            // The box is 12 pixels wider than the text or the button on each side. With a text 300
            // wide and a button 75 wide, cx is 324 and the button's left edge is (324 - 75) / 2 =
            // 124.
            int cx = Math.Max(szText.Width, btnOK.Width) + 24;
            btnOK.Location = new Point((cx - btnOK.Width) / 2, labelText.Top + szText.Height + 12);
            ClientSize = new Size(cx, btnOK.Bottom + 12);

            // Placed at the given point, but kept on the screen.
            Rectangle rcScreen = Screen.FromPoint(ptScreen).WorkingArea;
            // Each coordinate is clamped to the working area. With a right edge of 1920, a width
            // of 350 and X = 1800, the box goes to min(1800, 1570) = 1570.
            Location = new Point(Math.Max(rcScreen.Left, Math.Min(ptScreen.X, rcScreen.Right - Width)),
                                 Math.Max(rcScreen.Top, Math.Min(ptScreen.Y, rcScreen.Bottom - Height)));
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary {
    /// <summary>
    /// Modal dialog for one number: it shows the current value in the given format and the range
    /// text, and closes with OK only when the typed value lies in [min, max]; the value is then in
    /// NewValue.
    /// </summary>
    public class Form_Set_Value : Form {
        private double m_value;
        private TextBox m_box;

        public Form_Set_Value(Point ptScreen, string title, double value, double min, double max,
                              string format, string rangeText) {
            m_value = value;
            Text = title;
            Label lbl = new Label();
            lbl.Text = rangeText;
            lbl.AutoSize = true;
            lbl.Location = new Point(10, 10);
            Controls.Add(lbl);
            m_box = AddBox(this, 10, 34, 200, value, format);
            AddButtons(this, 34 + m_box.Height + 12, delegate {
                double d;
                if (!ReadValue(m_box, min, max, rangeText, out d)) return false;
                m_value = d;
                return true;
            });
            Place(this, ptScreen);
        }
        /// <summary>The accepted value; the initial one until OK is pressed.</summary>
        public double NewValue { get { return m_value; } }

        internal static TextBox AddBox(Form frm, int x, int y, int w, double value, string format) {
            TextBox box = new TextBox();
            box.Bounds = new Rectangle(x, y, w, box.Height);
            box.Text = value.ToString(format);
            frm.Controls.Add(box);
            return box;
        }
        /// <summary>OK and Cancel buttons at y; OK closes the form only when accept returns true.</summary>
        internal static void AddButtons(Form frm, int y, Func<bool> accept) {
            Button btnOK = new Button(), btnCancel = new Button();
            btnOK.Text = "OK";
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK.Location = new Point(10, y);
            btnCancel.Location = new Point(btnOK.Right + 10, y);
            btnOK.Click += delegate { if (accept()) { frm.DialogResult = DialogResult.OK; frm.Close(); } };
            frm.Controls.Add(btnOK);
            frm.Controls.Add(btnCancel);
            frm.AcceptButton = btnOK;
            frm.CancelButton = btnCancel;
        }
        internal static bool ReadValue(TextBox box, double min, double max, string rangeText, out double d) {
            if (double.TryParse(box.Text, out d) && min <= d && d <= max) return true;
            MessageBox.Show("A number is expected: " + rangeText, "Wrong value",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            box.Focus();
            box.SelectAll();
            return false;
        }
        internal static void Place(Form frm, Point ptScreen) {
            frm.FormBorderStyle = FormBorderStyle.FixedDialog;
            frm.MaximizeBox = frm.MinimizeBox = false;
            frm.ShowInTaskbar = false;
            int w = 0, h = 0;
            foreach (Control ctrl in frm.Controls) {
                w = Math.Max(w, ctrl.Right);
                h = Math.Max(h, ctrl.Bottom);
            }
            frm.ClientSize = new Size(Math.Max(w, 200) + 10, h + 10);
            frm.StartPosition = FormStartPosition.Manual;
            frm.Location = Auxi_Common.FormPosition(frm, ptScreen, ptScreen.X, ptScreen.Y, 4);
        }
    }
}

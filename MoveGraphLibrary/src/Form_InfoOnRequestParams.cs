/*
 * Edits an InfoOnRequest in place in a small tool window: each control writes straight into the
 * info as soon as it changes, with no OK or Cancel step. Text and font edits go through
 * SizeChanged_Info, which calls the renew delegate and then raises Changed. Colour and frame edits
 * only raise Changed. The info's ParamsForm link is set at the end of the constructor and cleared
 * again when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary {
    /// <summary>
    /// Modeless editor of an InfoOnRequest: text, font, colours, frame. It registers itself as the
    /// info's ParamsForm while open. Changed is raised after every change, and moverRenew is
    /// called after changes of size (text, font), because the info's cover changes then.
    /// </summary>
    public class Form_InfoOnRequestParams : Form {
        private InfoOnRequest m_info;
        private Delegate_NoParams m_moverRenew;
        public event EventHandler Changed;

        public Form_InfoOnRequestParams(InfoOnRequest info, string title, Delegate_NoParams moverRenew, Point ptScreen) {
            m_info = info;
            m_moverRenew = moverRenew;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            int gap = 6, wBtn = 110, hBtn = 26;
            TextBox box = new TextBox();
            box.Multiline = true;
            box.ScrollBars = ScrollBars.Both;
            box.WordWrap = false;
            // Line ends are first reduced to \n and then all expanded to \r\n, so either kind
            // shows as separate lines in the multiline box; "a\nb\r\nc" becomes "a\r\nb\r\nc".
            box.Text = info.Text.Replace("\r\n", "\n").Replace("\n", "\r\n");
            box.Bounds = new Rectangle(gap, gap, 320, 140);
            // Every keystroke writes the box text back into the info with \r\n reduced to \n, the
            // reverse of the conversion used to fill the box.
            box.TextChanged += delegate {
                // The info keeps its old text while the box is empty.
                info.Text = box.Text.Replace("\r\n", "\n");
                // A text change may alter the info's size, so the mover is renewed before Changed
                // is raised.
                SizeChanged_Info();
            };
            Controls.Add(box);
            int y = box.Bottom + gap;
            string[] captions = { "Font...", "Text color...", "Back color..." };
            for (int i = 0; i < captions.Length; i++) {
                Button btn = new Button();
                btn.Text = captions[i];
                // The Tag is the caption index that Click_btn reads: 0 is font, 1 text colour, 2
                // back colour.
                btn.Tag = i;
                btn.Bounds = new Rectangle(gap + i * (wBtn + gap), y, wBtn, hBtn);
                btn.Click += Click_btn;
                Controls.Add(btn);
            }
            CheckBox chkFrame = new CheckBox();
            chkFrame.Text = "Frame";
            chkFrame.Checked = info.ShowFrame;
            chkFrame.Bounds = new Rectangle(gap, y + hBtn + gap, wBtn, hBtn);
            chkFrame.CheckedChanged += delegate { info.ShowFrame = chkFrame.Checked; RaiseChanged(); };
            Controls.Add(chkFrame);
            // Width is the wider of the text box (right edge 326) and the button row (6 + 3 * 116
            // = 354), plus a gap: 360.
            ClientSize = new Size(Math.Max(box.Right, gap + 3 * (wBtn + gap)) + gap, chkFrame.Bottom + gap);
            StartPosition = FormStartPosition.Manual;
            Location = Auxi_Common.FormPosition(this, ptScreen, ptScreen.X, ptScreen.Y, 4);
            // Registration comes after the form is fully built; the FormClosed handler undoes it
            // so the info does not keep pointing at a closed form.
            info.ParamsForm = this;
            FormClosed += delegate { info.ParamsForm = null; };
        }

        /// <summary>
        /// Cancelling either dialog returns before anything is written or reported. A font change
        /// goes through SizeChanged_Info because it changes the text's size; colours do not, so
        /// they only raise Changed.
        /// </summary>
        private void Click_btn(object sender, EventArgs e) {
            int iParam = (int)((Button)sender).Tag;
            if (iParam == 0) {
                using (FontDialog dlg = new FontDialog()) {
                    dlg.Font = m_info.Font;
                    if (dlg.ShowDialog(this) != DialogResult.OK) return;
                    m_info.Font = dlg.Font;
                }
                SizeChanged_Info();
                return;
            }
            using (ColorDialog dlg = new ColorDialog()) {
                dlg.Color = (iParam == 1) ? m_info.Color : m_info.BackColor;
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                if (iParam == 1) m_info.Color = dlg.Color;
                else m_info.BackColor = dlg.Color;
            }
            RaiseChanged();
        }
        private void SizeChanged_Info() {
            // A null renew delegate is allowed; then only Changed is raised.
            if (m_moverRenew != null) m_moverRenew();
            RaiseChanged();
        }
        private void RaiseChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }
}

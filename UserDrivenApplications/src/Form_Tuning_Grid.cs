/*
 * Edits a clone of the given pen in a small modal dialog. A colour dialog sets its colour, an
 * owner-drawn combo box sets its dash style, and a sample panel repaints after each change. The
 * caller reads the clone from Pen; the pen passed in is never changed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UserDrivenApplications
{
    /// <summary>
    /// Modal dialog for the pen of a grid: its colour and dash style. The edited copy is in Pen once
    /// the dialog closes with OK.
    /// </summary>
    public class Form_Tuning_Grid : Form
    {
        private Pen m_pen;
        private Panel panelSample;
        private Button btnColor;
        private ComboBox comboStyle;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The order must match the combo box item texts, because an item's index selects its style
        /// from this table.
        /// </summary>
        private static DashStyle[] styles = { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot };

        public Form_Tuning_Grid(Point ptScreen, Pen pen)
        {
            // Cloned so that Cancel leaves the caller's pen as it was.
            m_pen = (Pen)pen.Clone();
            InitializeComponent();
            StartPosition = FormStartPosition.Manual;
            Location = ptScreen;
            // A style missing from the table, such as Custom, gives -1 and shows Solid; setting
            // the index fires SelectedIndexChanged, which then sets the clone's style to Solid as
            // well.
            int iStyle = Array.IndexOf(styles, m_pen.DashStyle);
            comboStyle.SelectedIndex = iStyle >= 0 ? iStyle : 0;
        }

        /// <summary>The pen with the colour and dash style chosen in the dialog.</summary>
        public Pen Pen
        {
            get { return m_pen; }
        }

        private void InitializeComponent()
        {
            Text = "Grid pen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowIcon = ShowInTaskbar = false;
            ClientSize = new Size(260, 130);

            panelSample = new Panel { Bounds = new Rectangle(12, 12, 236, 30), BackColor = Color.White, BorderStyle = BorderStyle.FixedSingle };
            panelSample.Paint += (s, e) =>
            {
                int y = panelSample.ClientSize.Height / 2;
                using (Pen pen = new Pen(m_pen.Color, Math.Max(2, m_pen.Width)) { DashStyle = m_pen.DashStyle })
                    e.Graphics.DrawLine(pen, 6, y, panelSample.ClientSize.Width - 6, y);
            };

            btnColor = new Button { Text = "Color...", Bounds = new Rectangle(12, 52, 100, 26) };
            btnColor.Click += (s, e) =>
            {
                ColorDialog dlg = new ColorDialog { Color = m_pen.Color };
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    m_pen.Color = dlg.Color;
                    panelSample.Invalidate();
                }
            };

            comboStyle = new ComboBox { Bounds = new Rectangle(124, 53, 124, 24), DropDownStyle = ComboBoxStyle.DropDownList, DrawMode = DrawMode.OwnerDrawFixed };
            comboStyle.Items.AddRange(new object[] { "Solid", "Dash", "Dot", "DashDot", "DashDotDot" });
            comboStyle.DrawItem += (s, e) =>
            {
                e.DrawBackground();
                if (e.Index >= 0)
                {
                    int y = e.Bounds.Top + e.Bounds.Height / 2;
                    using (Pen pen = new Pen(e.ForeColor, 2) { DashStyle = styles[e.Index] })
                        e.Graphics.DrawLine(pen, e.Bounds.Left + 4, y, e.Bounds.Right - 4, y);
                }
            };
            comboStyle.SelectedIndexChanged += (s, e) =>
            {
                m_pen.DashStyle = styles[Math.Max(0, comboStyle.SelectedIndex)];
                panelSample.Invalidate();
            };

            btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(92, 94, 75, 26) };
            btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(173, 94, 75, 26) };
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            Controls.AddRange(new Control[] { panelSample, btnColor, comboStyle, btnOK, btnCancel });
        }
    }
}

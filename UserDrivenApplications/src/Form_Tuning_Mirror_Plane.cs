/*
 * Edits a plane mirror in a form that can stay open beside it. Buttons ask for colours and a font,
 * and check boxes switch the name, resizing and rotation; each change is written straight to the
 * mirror and followed by Changed. The constructor only builds and places the controls, and
 * InitParams must come next, because every handler works on the mirror it stores. Closing the form
 * clears the mirror's TuningForm link.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UserDrivenApplications
{
    /// <summary>
    /// Modeless tuning of a plane mirror: colours of the body, the reflector and the name, the name's
    /// font and visibility, and whether the mirror may be resized and rotated. Every change goes to
    /// the mirror at once and is announced by Changed.
    /// </summary>
    public class Form_Tuning_Mirror_Plane : Form
    {
        private Mirror_Plane elemSrc;
        public event EventHandler Changed;

        private Button btnBody, btnReflector, btnName, btnFont;
        private CheckBox chkShowName, chkResizable, chkRotatable;
        private Button btnClose;

        public Form_Tuning_Mirror_Plane(Point ptScreen)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.Manual;
            Location = ptScreen;
        }

        /// <summary>
        /// Links the form and the mirror both ways; the link is cleared when the form closes.
        /// </summary>
        public void InitParams(Mirror_Plane mirror)
        {
            elemSrc = mirror;
            // Setting TuningForm lets the mirror reach this form; the FormClosing handler clears
            // it again.
            elemSrc.TuningForm = this;
            Text = "Mirror " + elemSrc.Name;
            // The boxes are set before their handlers are attached, so these starting values
            // neither write back to the mirror nor raise Changed.
            chkShowName.Checked = elemSrc.ShowName;
            chkResizable.Checked = elemSrc.Resizable;
            chkRotatable.Checked = elemSrc.Rotatable;
            chkShowName.CheckedChanged += (s, e) => { elemSrc.ShowName = chkShowName.Checked; DoChanged(); };
            chkResizable.CheckedChanged += (s, e) => { elemSrc.Resizable = chkResizable.Checked; DoChanged(); };
            chkRotatable.CheckedChanged += (s, e) => { elemSrc.Rotatable = chkRotatable.Checked; DoChanged(); };
        }

        private void DoChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        private Color AskColor(Color clr)
        {
            ColorDialog dlg = new ColorDialog { Color = clr };
            // Cancel returns the current colour, so the property is reassigned unchanged, but the
            // caller still raises Changed.
            return dlg.ShowDialog() == DialogResult.OK ? dlg.Color : clr;
        }

        private void InitializeComponent()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(250, 180);

            btnBody = new Button { Text = "Body color...", Bounds = new Rectangle(12, 12, 110, 26) };
            btnBody.Click += (s, e) => { elemSrc.Color_Body = AskColor(elemSrc.Color_Body); DoChanged(); };
            btnReflector = new Button { Text = "Reflector color...", Bounds = new Rectangle(128, 12, 110, 26) };
            btnReflector.Click += (s, e) => { elemSrc.Color_Reflector = AskColor(elemSrc.Color_Reflector); DoChanged(); };
            btnName = new Button { Text = "Name color...", Bounds = new Rectangle(12, 46, 110, 26) };
            btnName.Click += (s, e) => { elemSrc.Color_Name = AskColor(elemSrc.Color_Name); DoChanged(); };
            btnFont = new Button { Text = "Name font...", Bounds = new Rectangle(128, 46, 110, 26) };
            btnFont.Click += (s, e) =>
            {
                FontDialog dlg = new FontDialog { Font = elemSrc.Font_Name };
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    elemSrc.Font_Name = dlg.Font;
                    DoChanged();
                }
            };
            chkShowName = new CheckBox { Text = "Show name", Bounds = new Rectangle(12, 80, 110, 22) };
            chkResizable = new CheckBox { Text = "Resizable", Bounds = new Rectangle(12, 104, 110, 22) };
            chkRotatable = new CheckBox { Text = "Rotatable", Bounds = new Rectangle(128, 104, 110, 22) };
            btnClose = new Button { Text = "Close", Bounds = new Rectangle(163, 144, 75, 26) };
            btnClose.Click += (s, e) => Close();

            Controls.AddRange(new Control[] { btnBody, btnReflector, btnName, btnFont, chkShowName, chkResizable, chkRotatable, btnClose });
            FormClosing += (s, e) =>
            {
                if (elemSrc != null)
                    elemSrc.TuningForm = null;
            };
        }
    }
}

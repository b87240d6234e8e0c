using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Movable multi-line text panel. Its width can be changed by the left and right borders; the
    /// height always follows the text wrapped to that width. Font and colours are tuned by Modify.
    /// </summary>
    public class Info_Resizable : GraphicalObject
    {
        /// <summary>Nodes of the cover (Cover of a rectangle with Resizing.WE).</summary>
        private const int Node_Left = 0, Node_Right = 1, Node_Body = 2;
        private const float space = 6;          // text inset
        private const float minWidth = 60;

        private Form m_form;
        private Mover m_supervisor;
        private RectangleF rc;
        private string m_text;
        private Font m_font;
        private Color clrText, clrBack;
        private Form formTuning = null;

        /// <summary>Panel with the form's font and colours.</summary>
        public Info_Resizable(Form frm, Mover mvr, PointF ptLT, string txt)
            : this(frm, mvr, ptLT, txt, frm.Font, frm.ForeColor, frm.BackColor) { }

        /// <summary>Panel with the form's font and text colour.</summary>
        public Info_Resizable(Form frm, Mover mvr, PointF ptLT, string txt, Color clrBack)
            : this(frm, mvr, ptLT, txt, frm.Font, frm.ForeColor, clrBack) { }

        /// <summary>Panel with the form's colours.</summary>
        public Info_Resizable(Form frm, Mover mvr, PointF ptLT, string txt, Font fnt)
            : this(frm, mvr, ptLT, txt, fnt, frm.ForeColor, frm.BackColor) { }

        /// <summary>Panel with the form's text colour.</summary>
        public Info_Resizable(Form frm, Mover mvr, PointF ptLT, string txt, Font fnt, Color clrBack)
            : this(frm, mvr, ptLT, txt, fnt, frm.ForeColor, clrBack) { }

        /// <summary>Panel with its left-top corner at ptLT, as wide as its longest line.</summary>
        public Info_Resizable(Form frm, Mover mvr, PointF ptLT, string txt, Font fnt, Color clrText, Color clrBack)
        {
            m_form = frm;
            m_supervisor = mvr;
            m_text = txt ?? "";
            m_font = fnt ?? frm.Font;
            this.clrText = clrText;
            this.clrBack = clrBack;
            rc = new RectangleF(ptLT, SizeF.Empty);
            FitToText();
        }

        /// <summary>Text font; the panel is re-fitted to the text.</summary>
        public Font Font
        {
            get { return m_font; }
            set
            {
                if (value != null)
                {
                    m_font = value;
                    FitToText();
                }
            }
        }

        /// <summary>Background colour.</summary>
        public Color BackColor
        {
            get { return clrBack; }
            set { clrBack = value; }
        }

        /// <summary>Left-top corner.</summary>
        public PointF Location
        {
            get { return rc.Location; }
            set
            {
                rc.Location = value;
                DefineCover();
            }
        }

        /// <summary>Left side.</summary>
        public float Left { get { return rc.Left; } }

        /// <summary>Top side.</summary>
        public float Top { get { return rc.Top; } }

        /// <summary>Right side.</summary>
        public float Right { get { return rc.Right; } }

        /// <summary>Bottom side.</summary>
        public float Bottom { get { return rc.Bottom; } }

        /// <summary>Height of the panel.</summary>
        public float Height { get { return rc.Height; } }

        // Width from the longest line, then the height.
        private void FitToText()
        {
            rc.Width = Math.Max(minWidth, MeasureText(0).Width + 2 * space + 1);
            FitHeight();
        }

        // Height of the text wrapped to the current width.
        private void FitHeight()
        {
            rc.Height = MeasureText(rc.Width - 2 * space).Height + 2 * space + 1;
            DefineCover();
        }

        private SizeF MeasureText(float width)
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics grfx = Graphics.FromImage(bmp))
            {
                return (width > 0) ? grfx.MeasureString(m_text, m_font, Convert.ToInt32(width))
                                   : grfx.MeasureString(m_text, m_font);
            }
        }

        /// <summary>Draws the panel.</summary>
        public void Draw(Graphics grfx)
        {
            if (!Visible)
                return;
            using (SolidBrush brush = new SolidBrush(clrBack))
                grfx.FillRectangle(brush, rc);
            grfx.DrawRectangle(Pens.DarkGray, rc.X, rc.Y, rc.Width, rc.Height);
            using (SolidBrush brush = new SolidBrush(clrText))
                grfx.DrawString(m_text, m_font, brush,
                                new RectangleF(rc.X + space, rc.Y + space, rc.Width - 2 * space, rc.Height - 2 * space + 1));
        }

        /// <summary>Cover: [0] left border, [1] right border, [2] the panel.</summary>
        public override void DefineCover()
        {
            cover = new Cover(rc, Resizing.WE);
            if (!Movable)
                cover[Node_Body].Cursor = Cursors.NoMove2D;
            if (TransparentForMover)
                cover.SetBehaviour(Behaviour.Transparent);
        }

        /// <summary>Moves the panel.</summary>
        public override void Move(int dx, int dy)
        {
            rc.X += dx;
            rc.Y += dy;
            DefineCover();
        }

        /// <summary>Left button: the borders change the width (not below 60), the panel moves.</summary>
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
                return false;
            switch (iNode)
            {
                case Node_Left:
                    if (rc.Width - dx < minWidth)
                        return false;
                    rc.X += dx;
                    rc.Width -= dx;
                    FitHeight();
                    return true;
                case Node_Right:
                    if (rc.Width + dx < minWidth)
                        return false;
                    rc.Width += dx;
                    FitHeight();
                    return true;
                default:
                    if (!Movable)
                        return false;
                    Move(dx, dy);
                    return true;
            }
        }

        /// <summary>A left press on a border puts the cursor exactly on that border.</summary>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            if (catcher == MouseButtons.Left && (iNode == Node_Left || iNode == Node_Right)
                && m_supervisor != null && m_form != null)
            {
                float x = (iNode == Node_Left) ? rc.Left : rc.Right;
                m_supervisor.MouseTraced = false;
                Cursor.Position = m_form.PointToScreen(new Point(Convert.ToInt32(x), ptMouse.Y));
                m_supervisor.MouseTraced = true;
            }
        }

        /// <summary>Inserts the visible panel into the mover at iPos (0..Count).</summary>
        public void IntoMover(Mover mover, int iPos)
        {
            if (mover != null && Visible && VisibleAsMember && 0 <= iPos && iPos <= mover.Count)
                mover.Insert(iPos, this);
        }

        /// <summary>
        /// Opens (or activates) a small modeless form with buttons for the font, the text colour and
        /// the back colour; onChanged is called after each change.
        /// </summary>
        public void Modify(EventHandler onChanged, Point ptScreen)
        {
            if (formTuning != null)
            {
                formTuning.Activate();
                return;
            }
            Form frm = new Form();
            frm.Text = "Information";
            frm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            frm.ShowInTaskbar = false;
            frm.StartPosition = FormStartPosition.Manual;
            frm.Location = ptScreen;
            frm.Owner = m_form;

            string[] captions = new string[] { "Font...", "Text color...", "Back color..." };
            int wBtn = 120, hBtn = 26, gap = 6;
            for (int i = 0; i < captions.Length; i++)
            {
                Button btn = new Button();
                btn.Text = captions[i];
                btn.Bounds = new Rectangle(gap, gap + i * (hBtn + gap), wBtn, hBtn);
                btn.Tag = i;
                btn.Click += delegate (object sender, EventArgs e)
                {
                    if (TuneByDialog((int)((Button)sender).Tag) && onChanged != null)
                        onChanged(this, EventArgs.Empty);
                };
                frm.Controls.Add(btn);
            }
            frm.ClientSize = new Size(wBtn + 2 * gap, captions.Length * (hBtn + gap) + gap);
            frm.FormClosed += delegate (object sender, FormClosedEventArgs e) { formTuning = null; };
            formTuning = frm;
            frm.Show();
        }

        // 0 font, 1 text colour, 2 back colour; true when changed.
        private bool TuneByDialog(int iParam)
        {
            if (iParam == 0)
            {
                using (FontDialog dlg = new FontDialog())
                {
                    dlg.Font = m_font;
                    if (dlg.ShowDialog(formTuning) != DialogResult.OK)
                        return false;
                    Font = dlg.Font;
                    return true;
                }
            }
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = (iParam == 1) ? clrText : clrBack;
                if (dlg.ShowDialog(formTuning) != DialogResult.OK)
                    return false;
                if (iParam == 1)
                    clrText = dlg.Color;
                else
                    clrBack = dlg.Color;
                return true;
            }
        }

        /// <summary>Closes the tuning form if it is open.</summary>
        public void CloseTuningForm()
        {
            if (formTuning != null)
                formTuning.Close();
        }

        /// <summary>Saves the panel as a string array under name.</summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                // The text goes last; FromRegistry reads the elements by these indices.
                regkey.SetValue(name, new string[] {
                    rc.Left.ToString(), rc.Top.ToString(), rc.Width.ToString(),
                    m_font.Name, m_font.SizeInPoints.ToString(), ((int)m_font.Style).ToString(),
                    clrText.A.ToString(), clrText.R.ToString(), clrText.G.ToString(), clrText.B.ToString(),
                    clrBack.A.ToString(), clrBack.R.ToString(), clrBack.G.ToString(), clrBack.B.ToString(),
                    m_text }, RegistryValueKind.MultiString);
            }
            catch
            {
            }
        }

        /// <summary>Restores a panel saved by IntoRegistry; null on failure.</summary>
        public static Info_Resizable FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                if (frm == null || strs == null || strs.Length != 15)
                    return null;
                Font fnt = Auxi_Convert.ToFont(strs, 3);
                if (fnt == null)
                    return null;
                Info_Resizable info = new Info_Resizable(frm, mvr,
                    new PointF(Convert.ToSingle(strs[0]), Convert.ToSingle(strs[1])), strs[14],
                    fnt, Auxi_Convert.ToColor(strs, 6), Auxi_Convert.ToColor(strs, 10));
                info.rc.Width = Math.Max(minWidth, Convert.ToSingle(strs[2]));
                info.FitHeight();
                return info;
            }
            catch
            {
                return null;
            }
        }
    }
}

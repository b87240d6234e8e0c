using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    /// <summary>
    /// Label_Uni with a comment given at construction and the names of the GR generation:
    /// BackAsAround and BackColor are Label_Uni's BackByDefault and BackColor_Customized. Its
    /// tuning form is Form_Tuning_Label.
    /// </summary>
    public class Label_GR : Label_Uni {
        private Form_Tuning_Label formTuning;

        public Label_GR(Form frm, Mover mvr, RectangleF rc, string txt, Font fnt, Color clrText,
                        Side side, SideAlignment alignment, float space, string cmnt, Font fntCmnt)
            : base(frm, mvr, rc, txt, fnt, clrText, RectFrameType.Line) {
            SetComment(side, alignment, space, cmnt, fntCmnt, frm.ForeColor);
        }
        private Label_GR(Form frm, Mover mvr, RectangleF rc, string txt, Font fnt, Color clrText, RectFrameType frame)
            : base(frm, mvr, rc, txt, fnt, clrText, frame) { }

        public string Text { set { m_text = value; } }
        /// <summary>Sets the font of the text and of the comment.</summary>
        public new Font Font { get { return LabelFont; }
                               set { LabelFont = value; if (CommentExist && value != null) Comment.Font = value; } }
        /// <summary>True: the label shows the back of its form (ColorAround).</summary>
        public bool BackAsAround { get { return BackByDefault; } set { BackByDefault = value; } }
        public Color BackColor { get { return BackColor_Customized; } set { BackColor_Customized = value; } }
        public Color ColorAround { get { return m_form.BackColor; } }

        public new Form_Tuning_Label TuningForm { get { return formTuning; } set { formTuning = value; } }
        /// <summary>Opens Form_Tuning_Label unless one is open already; the form sets and clears TuningForm.</summary>
        public void Modify(EventHandler onChanged, Point ptScreen) {
            if (formTuning != null) return;
            Form_Tuning_Label form = new Form_Tuning_Label(ptScreen);
            form.Owner = m_form;
            form.InitParams(this);
            if (onChanged != null) form.Changed += onChanged;
            form.Show();
        }
        public void CloseTuningForm() { if (formTuning != null) formTuning.Close(); }

        public new static Label_GR FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name) {
            return FromRegistry(frm, mvr, regkey, name, (rc, txt, fnt, clr, frame) => new Label_GR(frm, mvr, rc, txt, fnt, clr, frame));
        }
    }
}

/*
 * Lets a plots area open a Form_Tuning_PlotsArea as its tuning dialog. The dialog is held in a
 * field typed to that form, behind a TuningForm property that hides the base one, so callers reach
 * the dialog without a cast.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// PlotsArea_Uni tuned by Form_Tuning_PlotsArea instead of Form_Tuning_PlotsArea_Uni.
    /// </summary>
    public class PlotsArea : PlotsArea_Uni
    {
        private Form_Tuning_PlotsArea formTuning;

        public PlotsArea(Form frm, Mover mvr, RectangleF rc)
            : base(frm, mvr, rc)
        { }

        public new Form_Tuning_PlotsArea TuningForm
        {
            get { return formTuning; }
            set { formTuning = value; }
        }

        public new void Modify(EventHandler onChanged, Point ptScreen)
        {
            // A second call while a dialog is still recorded opens nothing new.
            if (TuningForm == null)
            {
                BackColor = BackColor;      // refreshes the BackAsAround flag, as the base Modify does
                Form_Tuning_PlotsArea dlg = new Form_Tuning_PlotsArea(ptScreen);
                // An owned form stays in front of its owner and is minimized with it.
                dlg.Owner = ParentForm;
                dlg.InitParams(this);
                TuningForm = dlg;
                if (onChanged != null)
                    dlg.Changed += onChanged;
                // Show is modeless, so Modify returns while the dialog stays open; onChanged is
                // attached beforehand.
                dlg.Show();
            }
        }
    }
}

/*
 * Lets a plots area open a Form_Tuning_Plot as its tuning dialog. The open dialog is kept in a
 * field of its own, which hides the base TuningForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// PlotsArea_Uni tuned by Form_Tuning_Plot.
    /// </summary>
    public class Plot_Adh : PlotsArea_Uni
    {
        private Form_Tuning_Plot formTuning;

        public Plot_Adh(Form frm, Mover mvr, RectangleF rc)
            : base(frm, mvr, rc)
        { }

        public new Form_Tuning_Plot TuningForm
        {
            get { return formTuning; }
            set { formTuning = value; }
        }

        public void Modify(EventHandler onChanged, Point ptScreen)
        {
            // Only one dialog at a time: while TuningForm is not null, a call does nothing until
            // it is set back to null.
            if (TuningForm == null)
            {
                BackColor = BackColor;      // refreshes the BackAsAround flag, as the base Modify does
                Form_Tuning_Plot dlg = new Form_Tuning_Plot(ptScreen);
                dlg.Owner = ParentForm;
                dlg.InitParams(this);
                TuningForm = dlg;
                // A null handler opens the dialog with no listener attached.
                if (onChanged != null)
                    dlg.Changed += onChanged;
                dlg.Show();
            }
        }
    }
}

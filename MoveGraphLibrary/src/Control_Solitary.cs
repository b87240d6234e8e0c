using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Control_Solitary_Uni without an area of limit: the solitary control of the forms that take
    /// no limit.
    /// </summary>
    public class Control_Solitary : Control_Solitary_Uni
    {
        public Control_Solitary(Form frm, Mover mvr, Control ctrl, Resizing resizeForced)
            : base(frm, mvr, ctrl, resizeForced)
        {
        }
        public Control_Solitary(Form frm, Mover mvr, Control ctrl)
            : base(frm, mvr, ctrl)
        {
        }

        new public static Control_Solitary FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd, Control ctrl)
        {
            return FromRegistry_By(frm, mvr, regkey, strAdd, ctrl,
                (resize, rc_limit) => new Control_Solitary(frm, mvr, ctrl, resize));
        }
    }
}

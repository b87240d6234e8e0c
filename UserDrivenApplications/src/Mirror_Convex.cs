using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// Convex spherical mirror: the reflective arc A–M–B of Mirror_Concave faces away from its centre
    /// C, and the body lies on the side of C, down to a back arc of radius R − Thickness. The focal
    /// point F lies R/2 behind M, on the axis towards C: it is virtual.
    /// </summary>
    public class Mirror_Convex : Mirror_Concave
    {
        public Mirror_Convex(Form frm, Mover mvr, PointF ptM_init, double R, double diameter, double angleDeg, Color clr)
            : base(frm, mvr, ptM_init, R, diameter, angleDeg, clr)
        {
        }

        protected override double Back
        {
            get { return -Thickness; }
        }

        /// <summary>Opens the tuning form of the convex mirror, which sets TuningForm while it is open.</summary>
        public override void Modify(EventHandler onChanged, Point ptScreen)
        {
            if (TuningForm == null)
            {
                Form_Tuning_Mirror_Convex frm = new Form_Tuning_Mirror_Convex(ptScreen);
                frm.Owner = ParentForm;
                frm.InitParams(this);
                if (onChanged != null)
                    frm.Changed += onChanged;
                frm.Show();
            }
        }

        public static new Mirror_Convex FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            return FromRegistry(frm, mvr, regkey, strAdd,
                                (pt, R, diameter, angleDeg, clr) => new Mirror_Convex(frm, mvr, pt, R, diameter, angleDeg, clr));
        }
    }
}

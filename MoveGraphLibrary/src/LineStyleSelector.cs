/*
 * Restores a LineStyleSelector_Uni as this derived type by giving the base restore a factory that
 * builds a LineStyleSelector.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// LineStyleSelector_Uni under the name the tuning forms use; it adds only a FromRegistry that
    /// returns this type.
    /// </summary>
    public class LineStyleSelector : LineStyleSelector_Uni
    {
        public LineStyleSelector(Form frm, Mover mvr, RectangleF rc, RectRange range,
                                 LineDir line_dir, int numStrips, int iSel)
            : base(frm, mvr, rc, range, line_dir, numStrips, iSel) { }
        /// <summary>
        /// Private constructor that takes a limit rectangle; only the factory in FromRegistry uses
        /// it.
        /// </summary>
        private LineStyleSelector(Form frm, Mover mvr, RectangleF rc, RectRange range,
                                  LineDir line_dir, int numStrips, int iSel, RectangleF rc_limit)
            : base(frm, mvr, rc, range, line_dir, numStrips, iSel, rc_limit) { }

        public new static LineStyleSelector FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            // The factory receives every restored value, the limit included, so the result is a
            // LineStyleSelector with its stored limit.
            return FromRegistry(frm, mvr, regkey, strAdd,
                (rc, range, dir, nStrips, iSel, rcLimit) => new LineStyleSelector(frm, mvr, rc, range, dir, nStrips, iSel, rcLimit));
        }
    }
}

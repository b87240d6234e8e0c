using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Check box of the _GR generation; the body is in CheckBox_Uni.
    /// </summary>
    public class CheckBox_GR : CheckBox_Uni
    {
        /// <summary>
        /// The check box with its square's left-top corner at ptSquareLT and the text to the east.
        /// </summary>
        public CheckBox_GR(Form frm, Mover mvr, PointF ptSquareLT, string txt, Font fnt)
            : base(frm, mvr, ptSquareLT, txt, fnt)
        {
        }

        /// <summary>
        /// How far the whole check box reaches above its square (a text taller than the square does);
        /// a box placed at y + Prominence has its top at y.
        /// </summary>
        public float Prominence
        {
            get { return MainElementArea.Top - RectAround.Top; }
        }

        public void Press(Point ptMouse, int iNode)
        {
            Press(ptMouse, MouseButtons.Left, iNode);
        }

        public new static CheckBox_GR FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            return FromRegistry_By(frm, mvr, regkey, strAdd, (pt, txt, fnt) => new CheckBox_GR(frm, mvr, pt, txt, fnt));
        }
    }
}

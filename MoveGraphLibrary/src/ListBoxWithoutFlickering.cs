/*
 * ListBox that double-buffers painting in two ways: the managed DoubleBuffered flag and, at window
 * creation, the composited extended style.
 */
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    public class ListBoxWithoutFlickering : ListBox
    {
        public ListBoxWithoutFlickering()
        {
            this.DoubleBuffered = true;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;   // WS_EX_COMPOSITED: native painting is double-buffered too
                return cp;
            }
        }
    }
}

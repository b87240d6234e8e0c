/*
 * A ListView subclass that switches on double buffering when constructed, so repaints are drawn
 * off-screen first.
 */
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    public class ListViewWithoutFlickering : ListView
    {
        public ListViewWithoutFlickering()
        {
            DoubleBuffered = true;
        }
    }
}

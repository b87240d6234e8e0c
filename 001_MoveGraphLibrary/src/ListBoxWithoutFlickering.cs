using System.Windows.Forms;

namespace MoveGraphLibrary
{
    public class ListBoxWithoutFlickering : ListBox
    {
        public ListBoxWithoutFlickering()
        {
            // Paints through an off-screen buffer so redraws do not flicker.
            this.DoubleBuffered = true;
        }
    }
}

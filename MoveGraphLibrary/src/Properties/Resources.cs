// The images of the original resources are missing from the repository. Every bitmap here is a
// blank (fully transparent) 16 x 16 placeholder created in code, standing in for the missing art.

using System.Drawing;

namespace MoveGraphLibrary.Properties
{
    /// <summary>
    /// Button images of the library: blank placeholder bitmaps.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap Basic { get { return Blank(); } }
        internal static Bitmap Change { get { return Blank(); } }
        internal static Bitmap DELETE { get { return Blank(); } }
        internal static Bitmap FlipVerScale { get { return Blank(); } }
        internal static Bitmap FlipVerTicks { get { return Blank(); } }
        internal static Bitmap Font { get { return Blank(); } }
        internal static Bitmap Logo { get { return Blank(); } }
        internal static Bitmap palette_ { get { return Blank(); } }
        internal static Bitmap Plus { get { return Blank(); } }
        internal static Bitmap RowsAlongX { get { return Blank(); } }
        internal static Bitmap RowsAlongY { get { return Blank(); } }
    }
}

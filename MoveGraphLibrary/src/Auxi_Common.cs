using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Common helpers: angles, ranges, enum turns, cover nodes, form placement and small utilities.
    /// </summary>
    public static class Auxi_Common
    {
        private static long lastID = DateTime.Now.Ticks;
        private static Random random = new Random();

        #region Angles

        /// <summary>
        /// The same angle in (-π, π].
        /// </summary>
        public static double LimitedRadian(double angle)
        {
            angle = Math.IEEERemainder(angle, 2 * Math.PI);
            return (angle <= -Math.PI) ? angle + 2 * Math.PI : angle;
        }

        /// <summary>
        /// The same angle in (-180, 180] degrees.
        /// </summary>
        public static double LimitedDegree(double angle)
        {
            angle = Math.IEEERemainder(angle, 360);
            return (angle <= -180) ? angle + 360 : angle;
        }

        #endregion

        #region Values and arrays

        /// <summary>
        /// Is val between a and b (in either order)? EXCLUDE_SECOND leaves b itself out.
        /// </summary>
        public static bool ValueInRange(double val, double a, double b, ValueInRangeMask mask)
        {
            bool bInRange = (Math.Min(a, b) <= val && val <= Math.Max(a, b));
            if (mask == ValueInRangeMask.EXCLUDE_SECOND && val == b)
            {
                bInRange = false;
            }
            return bInRange;
        }

        private static bool Skipped(double val, bool bSkipNonFinite)
        {
            return bSkipNonFinite && (double.IsNaN(val) || double.IsInfinity(val));
        }

        /// <summary>
        /// Minimum and maximum of the values; with bSkipNonFinite, NaN and infinite values are
        /// ignored. No values give NaN for both.
        /// </summary>
        public static void Range(double[] vals, bool bSkipNonFinite, out double min, out double max)
        {
            min = max = double.NaN;
            foreach (double val in vals)
            {
                if (Skipped(val, bSkipNonFinite)) continue;
                if (double.IsNaN(min) || val < min) min = val;
                if (double.IsNaN(max) || val > max) max = val;
            }
        }

        public static void Range(double[,] vals, bool bSkipNonFinite, out double min, out double max)
        {
            double[] flat = new double[vals.Length];
            int k = 0;
            foreach (double val in vals)
            {
                flat[k++] = val;
            }
            Range(flat, bSkipNonFinite, out min, out max);
        }

        /// <summary>
        /// The smallest value and the index of its first occurrence (-1 and MaxValue for none).
        /// </summary>
        public static double MinValue(double[] vals, bool bSkipNonFinite, out int iMin)
        {
            iMin = -1;
            double min = double.MaxValue;
            for (int i = 0; i < vals.Length; i++)
            {
                if (Skipped(vals[i], bSkipNonFinite)) continue;
                if (iMin < 0 || vals[i] < min)
                {
                    min = vals[i];
                    iMin = i;
                }
            }
            return min;
        }

        public static double SumArray(double[] vals, bool bSkipNonFinite)
        {
            double sum = 0;
            foreach (double val in vals)
            {
                if (!Skipped(val, bSkipNonFinite)) sum += val;
            }
            return sum;
        }

        public static double[] ArrayOfEqualValues(int nValues, double val)
        {
            double[] vals = new double[Math.Max(0, nValues)];
            for (int i = 0; i < vals.Length; i++)
            {
                vals[i] = val;
            }
            return vals;
        }

        public static void Swap<T>(ref T a, ref T b)
        {
            T tmp = a;
            a = b;
            b = tmp;
        }

        #endregion

        #region Sides, bases and directions

        public static Side OppositeSide(Side side)
        {
            switch (side)
            {
                case Side.W: return Side.E;
                case Side.E: return Side.W;
                case Side.N: return Side.S;
                default: return Side.N;
            }
        }

        /// <summary>
        /// The side after a quarter turn: clockwise W, N, E, S.
        /// </summary>
        public static Side Rotate(Side side, Rotation rotation)
        {
            bool bClockwise = (rotation == Rotation.Clockwise);
            switch (side)
            {
                case Side.W: return bClockwise ? Side.N : Side.S;
                case Side.N: return bClockwise ? Side.E : Side.W;
                case Side.E: return bClockwise ? Side.S : Side.N;
                default: return bClockwise ? Side.W : Side.E;
            }
        }

        /// <summary>
        /// Turns a Side into the opposite one.
        /// </summary>
        public static void Flip<T>(ref T val)
        {
            if (!(val is Side))
            {
                throw new ArgumentException("Flip is defined for Side values only");
            }
            val = (T)(object)OppositeSide((Side)(object)val);
        }

        public static TextsDrawingDirection OppositeDirection(TextsDrawingDirection dir)
        {
            return (dir == TextsDrawingDirection.LTtoRB) ? TextsDrawingDirection.RBtoLT : TextsDrawingDirection.LTtoRB;
        }

        /// <summary>
        /// The basis mirrored across a line: a horizontal line swaps the top and bottom rows, a
        /// vertical line the left and right columns.
        /// </summary>
        public static TextBasis MirrorBasicPoint(TextBasis basis, LineDir dir)
        {
            int row = (int)basis / 3, col = (int)basis % 3;
            if (dir == LineDir.Hor)
            {
                row = 2 - row;
            }
            else
            {
                col = 2 - col;
            }
            return (TextBasis)(row * 3 + col);
        }

        #endregion

        #region Cover nodes

        /// <summary>
        /// Nodes 0 to 3 become transparent areas around rcLimit (left, right, top, bottom); an
        /// empty rcLimit gives four empty nodes.
        /// </summary>
        public static void Nodes_Rectangle_TransparentAround(CoverNode[] nodes, RectangleF rcLimit)
        {
            if (rcLimit == RectangleF.Empty)
            {
                for (int i = 0; i < 4; i++)
                {
                    nodes[i] = new CoverNode(i);
                }
                return;
            }
            const float far = 10000;
            float l = rcLimit.Left, r = rcLimit.Right, t = rcLimit.Top, b = rcLimit.Bottom;
            RectangleF[] rects = {
                RectangleF.FromLTRB(l - far, t - far, l, b + far),
                RectangleF.FromLTRB(r, t - far, r + far, b + far),
                RectangleF.FromLTRB(l, t - far, r, t),
                RectangleF.FromLTRB(l, b, r, b + far) };
            for (int i = 0; i < 4; i++)
            {
                nodes[i] = new CoverNode(i, rects[i], Behaviour.Transparent, Cursors.Default);
            }
        }

        /// <summary>
        /// From iFirst, four corner circles (LT, RT, RB, LB) of radius rCorner.
        /// </summary>
        public static void Nodes_RectangleCorners(CoverNode[] nodes, int iFirst, RectangleF rc, float rCorner)
        {
            PointF[] pts = Auxi_Geometry.Rectangle_Corners(rc);
            Cursor[] cursors = { Cursors.SizeNWSE, Cursors.SizeNESW, Cursors.SizeNWSE, Cursors.SizeNESW };
            for (int i = 0; i < 4; i++)
            {
                nodes[iFirst + i] = new CoverNode(iFirst + i, pts[i], rCorner, cursors[i]);
            }
        }

        /// <summary>
        /// From iFirst, four side strips (left, right, top, bottom) of the given half width.
        /// </summary>
        public static void Nodes_RectangleSides(CoverNode[] nodes, int iFirst, RectangleF rc, float halfWidth)
        {
            Nodes_RectangleSides(nodes, iFirst, rc, halfWidth, halfWidth);
        }

        private static void Nodes_RectangleSides(CoverNode[] nodes, int iFirst, RectangleF rc, float wLeftRight, float wTopBottom)
        {
            PointF[] pts = Auxi_Geometry.Rectangle_Corners(rc);
            nodes[iFirst] = new CoverNode(iFirst, pts[0], pts[3], wLeftRight, Cursors.SizeWE);
            nodes[iFirst + 1] = new CoverNode(iFirst + 1, pts[1], pts[2], wLeftRight, Cursors.SizeWE);
            nodes[iFirst + 2] = new CoverNode(iFirst + 2, pts[0], pts[1], wTopBottom, Cursors.SizeNS);
            nodes[iFirst + 3] = new CoverNode(iFirst + 3, pts[3], pts[2], wTopBottom, Cursors.SizeNS);
        }

        /// <summary>
        /// From iFirst, eight nodes in RectBorderPart order: four corner circles, then the left,
        /// right, top and bottom strips. A zero size makes a node inactive.
        /// </summary>
        public static void Nodes_RectangleBorder(CoverNode[] nodes, int iFirst, RectangleF rc,
                                                 float rCorner, float wLeftRight, float wTopBottom)
        {
            Nodes_RectangleCorners(nodes, iFirst, rc, rCorner);
            Nodes_RectangleSides(nodes, iFirst + 4, rc, wLeftRight, wTopBottom);
        }

        #endregion

        #region Forms, fonts, texts and images

        /// <summary>
        /// Location for a form opened at ptScreen: to the right of and below the point, but to the
        /// left of / above it when the point is beyond xLimit / yLimit; kept on the screen.
        /// </summary>
        public static Point FormPosition(Form frm, Point ptScreen, int xLimit, int yLimit, int space)
        {
            int x = (ptScreen.X <= xLimit) ? ptScreen.X + space : ptScreen.X - space - frm.Width;
            int y = (ptScreen.Y <= yLimit) ? ptScreen.Y + space : ptScreen.Y - space - frm.Height;
            Rectangle rcScreen = Screen.FromPoint(ptScreen).WorkingArea;
            x = Math.Max(rcScreen.Left, Math.Min(x, rcScreen.Right - frm.Width));
            y = Math.Max(rcScreen.Top, Math.Min(y, rcScreen.Bottom - frm.Height));
            return new Point(x, y);
        }

        /// <summary>
        /// A bordered label showing text, for example the angle while an object turns.
        /// </summary>
        public static Label CreateInfoLabel(PointF pt, float width, float height, string text)
        {
            Label label = new Label();
            label.Location = Point.Round(pt);
            label.Size = Size.Ceiling(new SizeF(width, height));
            label.BorderStyle = BorderStyle.FixedSingle;
            label.BackColor = SystemColors.Info;
            label.ForeColor = SystemColors.InfoText;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = text;
            return label;
        }

        public static Font FontZoomed(Font fnt, double coef)
        {
            return new Font(fnt.FontFamily, Convert.ToSingle(fnt.Size * coef), fnt.Style, fnt.Unit);
        }

        public static bool TextOfMultipleLines(string text)
        {
            return text != null && text.IndexOf('\n') >= 0;
        }

        /// <summary>
        /// Loads the image of a file; false (with null image) when there is no readable image.
        /// </summary>
        public static bool ImageCheck(string path, out string strFullPath, out Image image, out double ratioWH)
        {
            strFullPath = path;
            image = null;
            ratioWH = 1;
            try
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    return false;
                }
                strFullPath = Path.GetFullPath(path);
                image = Image.FromFile(strFullPath);
                ratioWH = (image.Height > 0) ? (double)image.Width / image.Height : 1;
                return true;
            }
            catch (Exception)
            {
                image = null;
                return false;
            }
        }

        #endregion

        #region Identifiers, random numbers, texts

        /// <summary>
        /// A fresh positive identifier on each read; the counter starts from the current time, so
        /// identifiers restored from an earlier run do not collide with new ones.
        /// </summary>
        public static long UniqueID
        {
            get { return Interlocked.Increment(ref lastID); }
        }

        public static Random Random
        {
            get { return random; }
        }

        /// <summary>
        /// A generator seeded from the current time; maxValue is the upper bound to pass to Next.
        /// </summary>
        public static Random RandomByCurTime(out int maxValue)
        {
            maxValue = int.MaxValue;
            return new Random(unchecked((int)DateTime.Now.Ticks));
        }

        public static string[] strAlphabet = {
            "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M",
            "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

        /// <summary>
        /// The library's short description, shown as the tooltip of the logo and in the about box.
        /// </summary>
        public static string LogoText
        {
            get
            {
                return "Library of movable and resizable graphical objects.\n" +
                       "Every object in the window can be moved and tuned by the user with the mouse.";
            }
        }

        #endregion
    }
}

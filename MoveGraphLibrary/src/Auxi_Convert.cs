using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MoveGraphLibrary{

	/// <summary>
	/// Conversions: angles, values read back from the string arrays kept in the registry, and
	/// texts for tooltips and lists.
	/// Each To* reader takes its strings from iStart on, in the order the registry writers put
	/// them with plain ToString(), so numbers are parsed with the current culture:
	/// colour A,R,G,B; font Name, SizeInPoints, (int)Style; pen A,R,G,B, Width, (int)DashStyle;
	/// point X,Y; size Width,Height; rectangle Left,Top,Width,Height; range wMin,wMax,hMin,hMax.
	/// </summary>
	public static class Auxi_Convert{

		/// <summary>
		/// Number formats offered for scale and chart values. Format dialogs list them in this
		/// order, and their SelectedIndex indexes this array.
		/// </summary>
		public static readonly string[] valueformats = { "F0", "F1", "F2", "F3", "F4",
			"G2", "G3", "G4", "G5", "G6", "E2", "E3", "E4" };

		#region Angles

		public static double RadianToDegree(double angle){
			return angle * 180.0 / Math.PI;
		}

		public static double DegreeToRadian(double angle){
			return angle * Math.PI / 180.0;
		}

		#endregion

		#region Readers of registry strings

		public static Color ToColor(string[] strs, int iStart){
			return Color.FromArgb(Convert.ToInt32(strs[iStart]), Convert.ToInt32(strs[iStart + 1]),
				Convert.ToInt32(strs[iStart + 2]), Convert.ToInt32(strs[iStart + 3]));
		}

		/// <summary>
		/// Font from three strings: name, size in points, (int)style. Null when they cannot be
		/// parsed.
		/// </summary>
		public static Font ToFont(string[] strs, int iStart){
			try{
				return new Font(strs[iStart], Convert.ToSingle(strs[iStart + 1]),
					(FontStyle)Convert.ToInt32(strs[iStart + 2]));
			}
			catch{
				return null;
			}
		}

		/// <summary>
		/// Pen from six strings: A, R, G, B, width, (int)dash style. Null when they cannot be
		/// parsed.
		/// </summary>
		public static Pen ToPen(string[] strs, int iStart){
			Pen pen = null;
			try{
				pen = new Pen(ToColor(strs, iStart), Convert.ToSingle(strs[iStart + 4]));
				pen.DashStyle = (DashStyle)Convert.ToInt32(strs[iStart + 5]);
				return pen;
			}
			catch{
				if (pen != null)
					pen.Dispose();
				return null;
			}
		}

		public static Point ToPoint(string[] strs, int iStart){
			return new Point(Convert.ToInt32(strs[iStart]), Convert.ToInt32(strs[iStart + 1]));
		}

		public static PointF ToPointF(string[] strs, int iStart){
			return new PointF(Convert.ToSingle(strs[iStart]), Convert.ToSingle(strs[iStart + 1]));
		}

		public static Size ToSize(string[] strs, int iStart){
			return new Size(Convert.ToInt32(strs[iStart]), Convert.ToInt32(strs[iStart + 1]));
		}

		public static SizeF ToSizeF(string[] strs, int iStart){
			return new SizeF(Convert.ToSingle(strs[iStart]), Convert.ToSingle(strs[iStart + 1]));
		}

		public static Rectangle ToRectangle(string[] strs, int iStart){
			return new Rectangle(Convert.ToInt32(strs[iStart]), Convert.ToInt32(strs[iStart + 1]),
				Convert.ToInt32(strs[iStart + 2]), Convert.ToInt32(strs[iStart + 3]));
		}

		public static RectangleF ToRectangleF(string[] strs, int iStart){
			return new RectangleF(Convert.ToSingle(strs[iStart]), Convert.ToSingle(strs[iStart + 1]),
				Convert.ToSingle(strs[iStart + 2]), Convert.ToSingle(strs[iStart + 3]));
		}

		public static RectRange ToRectRange(string[] strs, int iStart){
			return new RectRange(Convert.ToSingle(strs[iStart]), Convert.ToSingle(strs[iStart + 1]),
				Convert.ToSingle(strs[iStart + 2]), Convert.ToSingle(strs[iStart + 3]));
		}

		#endregion

		/// <summary>
		/// Parses text as a number in the current culture. On failure val is 0 and the result
		/// false; with bShowMessage an error box with the caption strCaption is shown then.
		/// </summary>
		public static bool GetDouble(string text, string strCaption, out double val, bool bShowMessage){
			if (double.TryParse(text, out val))
				return true;
			if (bShowMessage)
				MessageBox.Show("\"" + text + "\" is not a number", strCaption,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		#region Texts

		/// <summary>
		/// Colour as text, one component per row in the order A, R, G, B.
		/// </summary>
		public static string ClrToStr(Color clr, ColorStr view){
			if (view == ColorStr.IN_ROWS_WITH_LETTERS)
				return "A = " + clr.A + "\nR = " + clr.R + "\nG = " + clr.G + "\nB = " + clr.B;
			return "Alpha = " + clr.A + "\nRed = " + clr.R + "\nGreen = " + clr.G + "\nBlue = " + clr.B;
		}

		/// <summary>
		/// Colour as text: R, G, B in rows, then the transparency (0 opaque, 1 invisible).
		/// </summary>
		public static string Clr_RGBTransparency(Color clr, ColorStr view){
			string strTransparency = "\nTransparency = " + (1.0 - clr.A / 255.0).ToString("F2");
			if (view == ColorStr.IN_ROWS_WITH_LETTERS)
				return "R = " + clr.R + "\nG = " + clr.G + "\nB = " + clr.B + strTransparency;
			return "Red = " + clr.R + "\nGreen = " + clr.G + "\nBlue = " + clr.B + strTransparency;
		}

		/// <summary>
		/// Font as text: name, size in points and style in rows.
		/// </summary>
		public static string FontInDetails(Font fnt){
			if (fnt == null)
				return string.Empty;
			return fnt.Name + "\nSize = " + fnt.SizeInPoints + " pt\nStyle = " + fnt.Style;
		}

		/// <summary>
		/// Point as text "(X, Y)", rounded to whole pixels.
		/// </summary>
		public static string PointToStr(PointF pt){
			return "(" + pt.X.ToString("F0") + ", " + pt.Y.ToString("F0") + ")";
		}

		#endregion

		#region Positions

		/// <summary>
		/// Anchor point and text basis for a text beside rc on the given side, space away from it.
		/// On the W and E sides Left, Center, Right put the text at the top, middle and bottom of
		/// rc; on the N and S sides at its left, centre and right.
		/// </summary>
		public static void SideAlignmentIntoPointBase(RectangleF rc, Side side, SideAlignment align, float space,
			out PointF pt, out TextBasis basis){
			// Row of the text basis: 0 for the top, 1 for the middle, 2 for the bottom point;
			// the same for columns.
			int iAlong = (int)align;
			float x, y;
			int iRow, iCol;
			if (side == Side.W || side == Side.E){
				y = iAlong == 0 ? rc.Top : (iAlong == 1 ? rc.Top + rc.Height / 2 : rc.Bottom);
				iRow = iAlong;
				if (side == Side.W){
					x = rc.Left - space;
					iCol = 2;
				}
				else{
					x = rc.Right + space;
					iCol = 0;
				}
			}
			else{
				x = iAlong == 0 ? rc.Left : (iAlong == 1 ? rc.Left + rc.Width / 2 : rc.Right);
				iCol = iAlong;
				if (side == Side.N){
					y = rc.Top - space;
					iRow = 2;
				}
				else{
					y = rc.Bottom + space;
					iRow = 0;
				}
			}
			pt = new PointF(x, y);
			basis = (TextBasis)(3 * iRow + iCol);
		}

		/// <summary>
		/// The RectBasis point matching a ContentAlignment (TopLeft gives NW, BottomRight SE).
		/// </summary>
		public static RectBasis ContentAlignmentToRectBasic(ContentAlignment alignment){
			switch (alignment){
				case ContentAlignment.TopCenter: return RectBasis.N;
				case ContentAlignment.TopRight: return RectBasis.NE;
				case ContentAlignment.MiddleLeft: return RectBasis.W;
				case ContentAlignment.MiddleCenter: return RectBasis.Center;
				case ContentAlignment.MiddleRight: return RectBasis.E;
				case ContentAlignment.BottomLeft: return RectBasis.SW;
				case ContentAlignment.BottomCenter: return RectBasis.S;
				case ContentAlignment.BottomRight: return RectBasis.SE;
				default: return RectBasis.NW;
			}
		}

		#endregion
	}
}

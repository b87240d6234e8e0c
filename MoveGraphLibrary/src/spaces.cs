/*
 * Holds the pixel gaps used to lay out a split frame and its subframes: the inner margins of each
 * frame, the outer gaps to the form, the gaps between neighbouring frames, and two minimum
 * distances. The vertical values that sit beside a title string come from a text height, given
 * directly or measured for "Title" on a form with its own font or a given one. Every property
 * setter stores the absolute value. The same eleven fields are written and read in one fixed order
 * for both the registry and binary files.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Class of spaces and margins.
	/// There are several spaces between a split frame and its subframes, which are used to
	/// determine the positions of the subframes.
	/// 
	/// Form
	///  |---------------- FormSideSpace -------------|
	///                    |--topstrheight
	///  -------------------                           ---
    /// |xxxxxxxxxxxxxxxxxxx|                          dy_in(dyT_inFrame, equals to 1/2 of string measurement)                                 
    ///  -------------------                           ---
    ///                      --- dy_between(dy_betweenFrames)
    ///    
    ///                              | ---------- |
    ///                              | |          |
    ///                              |d|          |
    ///                              |x|          |
    ///                              |_|          |
    ///                              | |          |
    ///                              | |          |
    ///                              | |          |
    ///                              |d|          |
    ///                              |x|          |
    ///                              |_|          |
    ///                                | ---------- |
    ///                                    
    ///                         ||     |<--------->|
    ///                        dx_in            dx_between
    ///                        (dxL_inFrame,dxR_inFrame)
	/// </summary>
	public class Spaces
	{
		#region Members
		/// <summary>
		/// Prefix of the registry value name; the caller's suffix is appended.
		/// </summary>
		private const string strTitle = "Spaces_";

		//distance between the space border and the string inside the space
		private int dxL_inFrame = 12;
		//distance between the space border and the drawing inside the space
		private int dxR_inFrame = 12;
		//distance between the space border and the string inside the space
		private int dyT_inFrame;
		//distance between the space border and the drawing inside the space
		private int dyB_inFrame = 12;

		//distance between the form border and the outmost frame
		private int dxSideSpace = 12;
		/// <summary>
		/// Set from the text height in the constructor, unlike the fixed defaults around it.
		/// </summary>
		private int dyTopSpace;
		private int dyBtmSpace = 10;

		//distance between two adjacent frames
		private int dx_betweenFrames = 12;
		private int dy_betweenFrames;

		//minmum distance between the horizontal (vertical) border and the string inside the space
		private int dxMin = 6;
		/// <summary>
		/// Field initializers run before the constructor body, so dyMin is already 6 when the
		/// constructor uses it.
		/// </summary>
		private int dyMin = 6;
		#endregion

		#region Constructor
		//Constructor with reference to the string height when extending the split frame area
		public Spaces(int hStr)
		{
			// Half the text height plus the minimum gap, with integer division: hStr 16 gives
			// dyT_inFrame 14, dyTopSpace 16 and dy_betweenFrames 14, while hStr 15 gives 13, 15
			// and 13.
			dyT_inFrame = hStr / 2 + this.dyMin;
			dyTopSpace = hStr;
			dy_betweenFrames = hStr / 2 + this.dyMin;
		}

		//Constructors
		public Spaces(Form form) : this(Auxi_Geometry.String_RoundMeasure(form, "Title").Height) { }
		/// <summary>
		/// Both form constructors measure the word "Title" and pass only its height on to the main
		/// constructor.
		/// </summary>
		public Spaces(Form form, Font fnt) : this(Auxi_Geometry.String_RoundMeasure(form, "Title", fnt).Height) { }
		#endregion

		public int[] FrameSpaces
		{
			get
			{
				// A new array on each call, in the order left, top, right, bottom, so callers may
				// change it without touching this object; the storage methods use a different
				// order, with right before top.
				int[] sps = new int[4];
				sps[0] = this.dxL_inFrame;
				sps[1] = this.dyT_inFrame;
				sps[2] = this.dxR_inFrame;
				sps[3] = this.dyB_inFrame;
				return sps;
			}
		}

		public void Copy(Spaces src)
		{
			// Fields are assigned straight from src's getters, so all eleven values, including the
			// minimums, are copied rather than recomputed.
			this.dxL_inFrame = src.Left_inFrame;
			this.dxR_inFrame = src.Right_inFrame;
			this.dyT_inFrame = src.Top_inFrame;
			this.dyB_inFrame = src.Btm_inFrame;
			this.dxSideSpace = src.FormSideSpace;
			this.dyTopSpace = src.FormTopSpace;
			this.dyBtmSpace = src.FormBtmSpace;
			this.dx_betweenFrames = src.Hor_betweenFrames;
			this.dy_betweenFrames = src.Ver_betweenFrames;
			this.dxMin = src.HorMin;
			this.dyMin = src.VerMin;
		}

		#region Public Properties

		public int Left_inFrame
		{
			get { return this.dxL_inFrame; }
			// Each setter stores Math.Abs of the value, so -5 becomes 5; Math.Abs throws
			// OverflowException for int.MinValue.
			set { this.dxL_inFrame = Math.Abs(value); }
		}
		public int Right_inFrame
		{
			get { return this.dxR_inFrame; }
			set { this.dxR_inFrame = Math.Abs(value); }
		}
		public int Top_inFrame
		{
			get { return this.dyT_inFrame; }
			set { this.dyT_inFrame = Math.Abs(value); }
		}
		public int Btm_inFrame
		{
			get { return this.dyB_inFrame; }
			set { this.dyB_inFrame = Math.Abs(value); }
		}
		public int FormSideSpace
		{
			get { return this.dxSideSpace; }
			set { this.dxSideSpace = Math.Abs(value); }
		}
		public int FormTopSpace
		{
			get { return this.dyTopSpace; }
			set { this.dyTopSpace = Math.Abs(value); }
		}
		public int FormBtmSpace
		{
			get { return this.dyBtmSpace; }
			set { this.dyBtmSpace = Math.Abs(value); }
		}
		public int Hor_betweenFrames
		{
			get { return this.dx_betweenFrames; }
			set { this.dx_betweenFrames = Math.Abs(value); }
		}
		public int Ver_betweenFrames
		{
			get { return this.dy_betweenFrames; }
			set { this.dy_betweenFrames = Math.Abs(value); }
		}
		public int HorMin
		{
			get { return this.dxMin; }
			set { this.dxMin = Math.Abs(value); }
		}
		public int VerMin
		{
			get { return this.dyMin; }
			set { this.dyMin = Math.Abs(value); }
		}

		#endregion

		#region For External Storage

		public void IntoRegistry(RegistryKey regkey, string strAdd)
		{
			// Eleven strings: the left, right, top and bottom inner margins, the side, top and
			// bottom form gaps, the horizontal and vertical gaps between frames, then the two
			// minimums. FromRegistry and the file methods use the same order, and exceptions are
			// not caught here.
			regkey.SetValue(strTitle + strAdd, new string[]{ this.dxL_inFrame.ToString(),
                                                              this.dxR_inFrame.ToString(),
                                                              this.dyT_inFrame.ToString(),
                                                              this.dyB_inFrame.ToString(),
                                                              this.dxSideSpace.ToString(),
                                                              this.dyTopSpace.ToString(),
                                                              this.dyBtmSpace.ToString(),
                                                              this.dx_betweenFrames.ToString(),
                                                              this.dy_betweenFrames.ToString(),
                                                              this.dxMin.ToString(),
                                                              this.dyMin.ToString()},
                            RegistryValueKind.MultiString);
		}

		public void FromRegistry(RegistryKey regkey, string strAdd)
		{
			string[] values;

			values = (string[])regkey.GetValue(strTitle + strAdd);
			// A missing value or fewer than 11 entries leaves the object unchanged, and extra
			// entries are ignored.
			if (values != null)
				if (values.Length >= 11)
				{
					// Values pass through the setters, so stored negatives come back positive; a
					// non-numeric entry throws partway through, leaving the earlier fields already
					// updated.
					this.Left_inFrame = Convert.ToInt32(values[0]);
					this.Right_inFrame = Convert.ToInt32(values[1]);
					this.Top_inFrame = Convert.ToInt32(values[2]);
					this.Btm_inFrame = Convert.ToInt32(values[3]);
					this.FormSideSpace = Convert.ToInt32(values[4]);
					this.FormTopSpace = Convert.ToInt32(values[5]);
					this.FormBtmSpace = Convert.ToInt32(values[6]);
					this.Hor_betweenFrames = Convert.ToInt32(values[7]);
					this.Ver_betweenFrames = Convert.ToInt32(values[8]);
					this.HorMin = Convert.ToInt32(values[9]);
					this.VerMin = Convert.ToInt32(values[10]);
				}
		}

		public void IntoFile(BinaryWriter bw)
		{
			// The order of these writes is the file format and must match FromFile.
			bw.Write(this.Left_inFrame);
			bw.Write(this.Right_inFrame);
			bw.Write(this.Top_inFrame);
			bw.Write(this.Btm_inFrame);
			bw.Write(this.FormSideSpace);
			bw.Write(this.FormTopSpace);
			bw.Write(this.FormBtmSpace);
			bw.Write(this.Hor_betweenFrames);
			bw.Write(this.Ver_betweenFrames);
			bw.Write(this.HorMin);
			bw.Write(this.VerMin);
		}
		public void FromFile(BinaryReader br)
		{
			// Reads in the order IntoFile wrote; a stream that ends early throws
			// EndOfStreamException after some fields are already set.
			this.Left_inFrame = br.ReadInt32();
			this.Right_inFrame = br.ReadInt32();
			this.Top_inFrame = br.ReadInt32();
			this.Btm_inFrame = br.ReadInt32();
			this.FormSideSpace = br.ReadInt32();
			this.FormTopSpace = br.ReadInt32();
			this.FormBtmSpace = br.ReadInt32();
			this.Hor_betweenFrames = br.ReadInt32();
			this.Ver_betweenFrames = br.ReadInt32();
			this.HorMin = br.ReadInt32();
			this.VerMin = br.ReadInt32();
		}

		#endregion
	}
}

/*
 * Two mirrored sketches, one horizontal and one vertical, are each drawn from an anchor point, a
 * half length and a signed tick length. Draw paints the bar and then either three ticks or a dot.
 * DefineCover splits the sketch into two end strips and a body, and MoveNode acts on whichever
 * node index it is given during a left button drag. End strips resize the sketch around a fixed
 * anchor, so both ends move together, while the body moves it. Each sketch can be saved to and
 * rebuilt from a registry multi-string value or a binary stream, and the readers return null on
 * any failure.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Class of a horizontal scale sketch. It is used in ScaleGraph.
	/// This is a graph object which can be moved, and the length can be changed.
	/// It makes it much easier to adjust the coordinate plane. It looks like:
	///    
	///  |                                     
	///  |-------------------------             ^
	///  ||  |  |                  |   Offset   |---ypos
	///  |-------------------------      X---------
	///  ||__|__|__________________|      |
	/// -65-45-25------0-----10----30    xpos
	/// 
	/// </summary>
	public class ScaleSketch_Hor : GraphicalObject
	{
		#region Registry Names
		/// <summary>
		/// Prefix of the registry value name; the caller's suffix is appended, so several
		/// horizontal sketches can share one key.
		/// </summary>
		private const string nameMain = "HorSketch_";
		#endregion

		#region Members

		/// <summary>
		/// Lower bound for nHalfLength, so the bar is never shorter than 12 pixels; as a field
		/// initializer it is already 6 when the constructor body clamps halflen.
		/// </summary>
		private int minhalflength = 6;
		//the original position of the sketch
		private Point ptAnchor;

		//half length of the horizontal graph sketch
		private int nHalfLength;

		//the length of ticks:
		//vertical down means positive and the vertical up means negative
		//when ticks length equals zero, the sketch becomes a cursor
		private int nTicks;

		private Pen pen;    //pen to set color and width of the drawing
		#endregion

		#region Constructor

		public ScaleSketch_Hor(Point ptC, int halflen, int ticks, Color clr)
		{
			ptAnchor = ptC;

			// A smaller or negative halflen becomes 6, and sketches rebuilt from the registry or a
			// file pass through this same clamp.
			nHalfLength = Math.Max(halflen, minhalflength);

			nTicks = ticks;

			pen = new Pen(clr);
		}

		#endregion

		public Point Anchor { get { return ptAnchor; } }

		public int TicksLen
		{
			set { nTicks = value; this.DefineCover(); }
		}

		public Color Color
		{
			get { return pen.Color; }
			set { pen.Color = value; }
		}

		#region implement virtual functions
		public void Draw(Graphics grfx)
		{
			//horizontal line
			grfx.DrawLine(pen, ptAnchor.X - nHalfLength, ptAnchor.Y, ptAnchor.X + nHalfLength, ptAnchor.Y);

			//tick lines
			if (nTicks != 0)
			{
				// End of every tick: below the bar when nTicks is positive, above it when
				// negative; zero draws a dot of radius 2 at the anchor instead.
				int ptY = ptAnchor.Y + nTicks;

				// Ticks stand at the left end, the anchor and the right end, each running from ptY
				// back to the bar.
				grfx.DrawLine(pen, ptAnchor.X - nHalfLength, ptY, ptAnchor.X - nHalfLength, ptAnchor.Y);
				grfx.DrawLine(pen, ptAnchor.X, ptY, ptAnchor.X, ptAnchor.Y);
				grfx.DrawLine(pen, ptAnchor.X + nHalfLength, ptY, ptAnchor.X + nHalfLength, ptAnchor.Y);
			}
			else
				Auxi_Drawing.FillCircle(grfx, ptAnchor, 2, pen.Color);
		}

		public override void DefineCover()
		{
			int dv = 3;

			int xPosL = ptAnchor.X - nHalfLength;
			int xPosR = ptAnchor.X + nHalfLength;
			// The cover always spans at least 3 pixels on each side of the bar and stretches to
			// reach the tick ends; anchor (100,50), half length 20 and ticks 8 give yMin 47, yMax
			// 58, ySize 11, while ticks -8 give yMin 42, yMax 53.
			int yMin = Math.Min(ptAnchor.Y - dv, ptAnchor.Y + nTicks);
			int yMax = Math.Max(ptAnchor.Y + dv, ptAnchor.Y + nTicks);
			int ySize = yMax - yMin;

			CoverNode[] nodes = new CoverNode[3];
			// Nodes 0 and 1 are 6-pixel-wide strips centred on the bar ends (x from 77 and 117 in
			// the example above), node 2 covers the span between them, and these indices are the
			// cases handled in MoveNode.
			nodes[0] = new CoverNode(0, new RectangleF(xPosL - dv, yMin, 2 * dv, ySize), Cursors.SizeWE);
			nodes[1] = new CoverNode(1, new RectangleF(xPosR - dv, yMin, 2 * dv, ySize), Cursors.SizeWE);
			nodes[2] = new CoverNode(2, new RectangleF(xPosL, yMin, xPosR - xPosL, ySize), Cursors.SizeAll );

			cover = new Cover(nodes);
		}

		public override void Move(int dx, int dy)
		{
			// Half length and ticks are relative to the anchor, so shifting it carries the whole
			// drawing.
			ptAnchor.X += dx; ptAnchor.Y += dy;
		}

		/// <summary>
		/// The result is set to true only when a left button drag on an end node changes the half
		/// length.
		/// </summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptM, MouseButtons catcher)
		{
			bool bl = false;

			if (catcher == MouseButtons.Left)
			{
				switch (iNode)
				{
					case 0:
						{
							// Node 0 is the left end, so dragging it left (negative dx) lengthens
							// the bar: half length 20 and dx -5 give 25; a drag that would go
							// below 6 is ignored and the bar keeps its size.
							if (nHalfLength - dx >= minhalflength)
							{
								nHalfLength -= dx;
								bl = true;
							}
						}
						break;
					case 1:
						{
							// Node 1 is the right end, where a positive dx lengthens; the anchor
							// stays put, so the left end moves outward by the same amount.
							if (nHalfLength + dx >= minhalflength)
							{
								nHalfLength += dx;
								bl = true;
							}
						}
						break;
					case 2:
						// Dragging the body shifts the anchor and so the whole sketch.
						this.Move(dx, dy);
						break;
				}
			}

			return bl;
		}
		#endregion

		#region For External Storage

		public void IntoRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				// Eight strings in the order X, Y, half length, ticks, then the colour's A, R, G,
				// B; FromRegistry expects exactly this count and order, and any failure to write
				// is swallowed.
				regkey.SetValue(nameMain + strAdd,
                            new string[]{ this.ptAnchor.X.ToString(),
                                          this.ptAnchor.Y.ToString(),
                                          this.nHalfLength.ToString(),
                                          this.nTicks.ToString(),
                                          this.pen.Color.A.ToString(),
                                          this.pen.Color.R.ToString(),
                                          this.pen.Color.G.ToString(),
                                          this.pen.Color.B.ToString()},
                            RegistryValueKind.MultiString);
			}
			catch
			{ }
		}

		public static ScaleSketch_Hor FromRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				// The cast throws if the stored value is not a string array, and the catch below
				// turns that into null.
				string[] values = (string[])regkey.GetValue(ScaleSketch_Hor.nameMain + strAdd);

				if (values != null)
					if (values.Length == 8)
					{
						// The point is read from index 0 onward and the colour from index 4,
						// matching IntoRegistry; a non-numeric entry throws and ends in null.
						ScaleSketch_Hor sketch = new ScaleSketch_Hor(Auxi_Convert.ToPoint(values, 0),
                                                Convert.ToInt32(values[2]), Convert.ToInt32(values[3]),
												Auxi_Convert.ToColor(values, 4));
						return sketch;
					}
			}
			catch
			{ }
			return null;
		}

		public void IntoFile(BinaryWriter bw)
		{
			try
			{
				// The order of these writes is the file format and must match FromFile.
				Auxi_IO.Write_Point(bw, this.ptAnchor);
				bw.Write(this.nHalfLength);
				bw.Write(this.nTicks);
				Auxi_IO.Write_Color(bw, this.pen.Color);
			}
			catch { }
		}

		public static ScaleSketch_Hor FromFile(BinaryReader br)
		{
			try
			{
				// C# evaluates arguments left to right, so point, half length, ticks and colour
				// are read in the order IntoFile wrote them; a short or bad stream yields null.
				ScaleSketch_Hor sketch = new ScaleSketch_Hor(Auxi_IO.Read_Point(br), br.ReadInt32(), br.ReadInt32(), Auxi_IO.Read_Color(br));
				return sketch;
			}
			catch { return null; }
		}

		#endregion
	}

	/// <summary>
	/// Class of a vertical scale sketch. It is used in ScaleGraph.
	/// This is a graph object which can be moved, and the length can be changed.
	/// It makes it much easier to adjust the coordinate plane. It looks like:
	///  |-            
	///  |--            ^
	///  |  |     Offset|
	///  |--      o------|
	///  |  |            |
	///  |  |           yPos
	///  |  |            |
	///  |--             |
	///  |_ _            v
	///  
	/// xPos
	/// 
	/// </summary>
	public class ScaleSketch_Ver : GraphicalObject
	{
		#region Registry Names
		/// <summary>
		/// A separate prefix, so horizontal and vertical sketches saved with the same suffix do not
		/// overwrite each other.
		/// </summary>
		private const string nameMain = "VerSketch_";
		#endregion

		#region Members

		private int minhalflength = 6;
		//the original position of the sketch
		private Point ptAnchor;

		//half length of the vertical graph sketch
		private int nHalfLength;

		//the length of ticks:
		//horizontal right means positive and the horizontal left means negative
		//when ticks length equals zero, the sketch becomes a cursor
		private int nTicks;

		private Pen pen;    //pen to set color and width of the drawing
		#endregion

		#region Constructors

		public ScaleSketch_Ver(Point ptC, int halflen, int ticks, Color clr)
		{
			ptAnchor = ptC;

			nHalfLength = Math.Max(halflen, minhalflength);

			nTicks = ticks;

			pen = new Pen(clr);
		}

		#endregion

		public Point Anchor { get { return ptAnchor; } }

		public int TicksLen
		{
			set { nTicks = value; this.DefineCover(); }
		}

		public Color Color
		{
			get { return pen.Color; }
			set { pen.Color = value; }
		}

		#region implement virtual functions
		public void Draw(Graphics grfx)
		{
			//vertical line
			grfx.DrawLine(pen, ptAnchor.X, ptAnchor.Y - nHalfLength, ptAnchor.X, ptAnchor.Y + nHalfLength);

			//tick lines
			if (nTicks != 0)
			{
				// Ticks point right of the bar for positive nTicks and left for negative ones;
				// zero draws a dot at the anchor instead.
				int ptX = ptAnchor.X + nTicks;

				grfx.DrawLine(pen, ptX, ptAnchor.Y - nHalfLength, ptAnchor.X, ptAnchor.Y - nHalfLength);
				grfx.DrawLine(pen, ptX, ptAnchor.Y, ptAnchor.X, ptAnchor.Y);
				grfx.DrawLine(pen, ptX, ptAnchor.Y + nHalfLength, ptAnchor.X, ptAnchor.Y + nHalfLength);
			}
			else
				Auxi_Drawing.FillCircle(grfx, ptAnchor, 2, pen.Color);
		}

		public override void DefineCover()
		{
			int dv = 3;

			int yPosL = ptAnchor.Y - nHalfLength;
			int yPosR = ptAnchor.Y + nHalfLength;
			// Same strip logic as the horizontal sketch, turned on its side: anchor (50,100), half
			// length 20 and ticks 8 give xMin 47, xMax 58, xSize 11.
			int xMin = Math.Min(ptAnchor.X - dv, ptAnchor.X + nTicks);
			int xMax = Math.Max(ptAnchor.X + dv, ptAnchor.X + nTicks);
			int xSize = xMax - xMin;

			CoverNode[] nodes = new CoverNode[3];
			// Node 0 is the top end strip and node 1 the bottom end strip, each 6 pixels tall;
			// node 2 covers the bar between them.
			nodes[0] = new CoverNode(0, new RectangleF(xMin, yPosL - dv, xSize, 2 * dv), Cursors.SizeNS);
			nodes[1] = new CoverNode(1, new RectangleF(xMin, yPosR - dv, xSize, 2 * dv), Cursors.SizeNS);
			nodes[2] = new CoverNode(2, new RectangleF(xMin, yPosL, xSize, yPosR - yPosL), Cursors.SizeAll);

			cover = new Cover(nodes);
		}

		public override void Move(int dx, int dy)
		{
			ptAnchor.X += dx; ptAnchor.Y += dy;
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptM, MouseButtons catcher)
		{
			bool bl = false;

			if (catcher == MouseButtons.Left)
			{
				switch (iNode)
				{
					case 0:
						{
							// Node 0 is the top end, so an upward drag (negative dy) lengthens the
							// bar: half length 20 and dy -4 give 24; results under 6 are ignored.
							if (nHalfLength - dy >= minhalflength)
							{
								nHalfLength -= dy;
								bl = true;
							}
						}
						break;
					case 1:
						{
							// At the bottom end a downward drag lengthens the bar, and the top end
							// mirrors it around the fixed anchor.
							if (nHalfLength + dy >= minhalflength)
							{
								nHalfLength += dy;
								bl = true;
							}
						}
						break;
					case 2:
						this.Move(dx, dy);
						break;
				}
			}

			return bl;
		}

		#endregion

		#region For External Storage

		public void IntoRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				// Same eight-string layout as the horizontal sketch, under the vertical prefix.
				regkey.SetValue(nameMain + strAdd,
                            new string[]{ this.ptAnchor.X.ToString(),
                                          this.ptAnchor.Y.ToString(),
                                          this.nHalfLength.ToString(),
                                          this.nTicks.ToString(),
                                          this.pen.Color.A.ToString(),
                                          this.pen.Color.R.ToString(),
                                          this.pen.Color.G.ToString(),
                                          this.pen.Color.B.ToString()},
                            RegistryValueKind.MultiString);
			}
			catch
			{ }
		}

		public static ScaleSketch_Ver FromRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				string[] values = (string[])regkey.GetValue(ScaleSketch_Ver.nameMain + strAdd);

				if (values != null)
					if (values.Length == 8)
					{
						ScaleSketch_Ver sketch = new ScaleSketch_Ver(Auxi_Convert.ToPoint(values, 0),
												Convert.ToInt32(values[2]), Convert.ToInt32(values[3]),
												Auxi_Convert.ToColor(values, 4));
						return sketch;
					}
			}
			catch
			{ }
			return null;
		}

		public void IntoFile(BinaryWriter bw)
		{
			try
			{
				Auxi_IO.Write_Point(bw, this.ptAnchor);
				bw.Write(this.nHalfLength);
				bw.Write(this.nTicks);
				Auxi_IO.Write_Color(bw, this.pen.Color);
			}
			catch { }
		}

		public static ScaleSketch_Ver FromFile(BinaryReader br)
		{
			try
			{
				// Reads in the order IntoFile wrote, relying on left to right argument evaluation;
				// any exception gives null.
				ScaleSketch_Ver sketch = new ScaleSketch_Ver(Auxi_IO.Read_Point(br), br.ReadInt32(), br.ReadInt32(), Auxi_IO.Read_Color(br));
				return sketch;
			}
			catch { return null; }
		}

		#endregion
	}
}

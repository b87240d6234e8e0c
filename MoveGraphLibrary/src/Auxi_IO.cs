/*
 * Pairs of static helpers write System.Drawing values to a BinaryWriter and read them back from a
 * BinaryReader. Each Read_ method consumes exactly the fields its matching Write_ method produced,
 * in the same order and with the same types. A stream must therefore be read back in the order it
 * was written. Nothing marks field boundaries or types, so a reader that gets out of step reads
 * the wrong bytes for everything after that point.
 */
using System;
using System.IO;
using System.Drawing;

namespace MoveGraphLibrary{

	public static class Auxi_IO{

		/// <summary>
		/// Each channel is widened to a four-byte Int32 rather than a byte, so a colour takes 16
		/// bytes, ordered A, R, G, B as Read_Color expects.
		/// </summary>
		public static void Write_Color(BinaryWriter bw, Color clr){
			bw.Write(Convert.ToInt32(clr.A));
			bw.Write(Convert.ToInt32(clr.R));
			bw.Write(Convert.ToInt32(clr.G));
			bw.Write(Convert.ToInt32(clr.B));
		}//Write_Color

		/// <summary>
		/// The layout is the length-prefixed name string, then the size in points as a float, then
		/// the style flags as an int. Read_Font's constructor uses points by default, so a font
		/// defined in another unit comes back with its equivalent point size.
		/// </summary>
		public static void Write_Font(BinaryWriter bw, Font fnt){
			bw.Write(fnt.Name);
			bw.Write(fnt.SizeInPoints);
			bw.Write((int)fnt.Style);
		}//Write_Font

		/// <summary>
		/// Uses the same 16-byte colour layout as Write_Color, followed by the float width and the
		/// dash style as an int. Other pen settings, such as caps or a brush, are not stored.
		/// </summary>
		public static void Write_Pen(BinaryWriter bw, Pen pen){
			bw.Write(Convert.ToInt32(pen.Color.A));
			bw.Write(Convert.ToInt32(pen.Color.R));
			bw.Write(Convert.ToInt32(pen.Color.G));
			bw.Write(Convert.ToInt32(pen.Color.B));
			bw.Write(pen.Width);

			bw.Write((int)pen.DashStyle);
		}//Write_Pen

		public static void Write_Point(BinaryWriter bw, Point pt){
			bw.Write(pt.X);
			bw.Write(pt.Y);
		}//Write_Point

		public static void Write_PointF(BinaryWriter bw, PointF pt){
			bw.Write(pt.X);
			bw.Write(pt.Y);
		}//Write_PointF

		public static void Write_Rectangle(BinaryWriter bw, Rectangle rc){
			bw.Write(rc.Left);
			bw.Write(rc.Top);
			bw.Write(rc.Width);
			bw.Write(rc.Height);
		}//Write_Rectangle

		public static void Write_RectangleF(BinaryWriter bw, RectangleF rc){
			bw.Write(rc.Left);
			bw.Write(rc.Top);
			bw.Write(rc.Width);
			bw.Write(rc.Height);
		}//Write_RectangleF

		public static void Write_Size(BinaryWriter bw, Size size){
			bw.Write(size.Width);
			bw.Write(size.Height);
		}//Write_Size

		public static void Write_SizeF(BinaryWriter bw, SizeF size){
			bw.Write(size.Width);
			bw.Write(size.Height);
		}//Write_SizeF

		/// <summary>
		/// C# evaluates arguments left to right, so the four reads land as alpha, red, green and
		/// blue, matching Write_Color.
		/// </summary>
		public static Color Read_Color(BinaryReader br){
			return Color.FromArgb( br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32() );
		}//Read_Color

		public static Font Read_Font(BinaryReader br){
			return new Font( br.ReadString(), br.ReadSingle(), (FontStyle)br.ReadInt32() );
		}//Read_Font

		public static Pen Read_Pen(BinaryReader br){
			Pen pen=new Pen(Color.FromArgb( br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32() ), br.ReadSingle() );
			pen.DashStyle=(System.Drawing.Drawing2D.DashStyle)br.ReadInt32();
			return pen;
		}//Read_Pen

		public static Point Read_Point(BinaryReader br){
			return new Point(br.ReadInt32(), br.ReadInt32() );
		}//Read_Point

		public static PointF Read_PointF(BinaryReader br){
			return new PointF(br.ReadSingle(), br.ReadSingle() );
		}//Read_PointF

		/// <summary>
		/// Reads x, y, width and height, matching the Left, Top, Width, Height order written by
		/// Write_Rectangle.
		/// </summary>
		public static Rectangle Read_Rectangle(BinaryReader br){
			return new Rectangle(br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32() );
		}//Read_Rectangle

		public static RectangleF Read_RectangleF(BinaryReader br){
			return new RectangleF(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle() );
		}//Read_RectangleF

		public static Size Read_Size(BinaryReader br){
			return new Size(br.ReadInt32(), br.ReadInt32() );
		}//Read_Size

		public static SizeF Read_SizeF(BinaryReader br){
			return new SizeF(br.ReadSingle(), br.ReadSingle() );
		}//Read_SizeF

	}//Auxi_IO
	
}//ns

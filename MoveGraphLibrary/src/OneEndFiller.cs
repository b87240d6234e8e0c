using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A segment filled from its start. The end of the filled part is dragged along the segment to
	/// set FilledPart, the filled share of the length (0..1).
	/// </summary>
	public class OneEndFiller : GraphicalObject
	{
		Point ptStart, ptEnd;
		double coef;

		public OneEndFiller(Point start, Point end, double filled)
		{
			ptStart = start;
			ptEnd = end;
			coef = Math.Min(Math.Max(filled, 0.0), 1.0);
		}

		public double FilledPart { get { return coef; } }

		PointF FilledEnd { get { return Auxi_Geometry.PointOnLine((PointF)ptStart, (PointF)ptEnd, coef); } }

		/// <summary>New ends of the segment; the filled share stays.</summary>
		public void Relocate(Point start, Point end)
		{
			ptStart = start;
			ptEnd = end;
		}

		public void Draw(Graphics grfx)
		{
			PointF ptF = FilledEnd;
			using (Pen pen = new Pen(Color.LightGray, 3))
				grfx.DrawLine(pen, ptStart, ptEnd);
			using (Pen pen = new Pen(Color.Blue, 3))
				grfx.DrawLine(pen, ptStart, ptF);
			Auxi_Drawing.FillCircle(grfx, ptF, 4, Color.Blue);
		}

		/// <summary>One node: the end of the filled part.</summary>
		public override void DefineCover()
		{
			cover = new Cover(new CoverNode(0, FilledEnd, 5, Cursors.Hand));
		}

		/// <summary>The whole segment moves; the filled share stays.</summary>
		public override void Move(int dx, int dy)
		{
			ptStart.Offset(dx, dy);
			ptEnd.Offset(dx, dy);
		}

		/// <summary>The end of the filled part follows the projection of the mouse onto the segment.</summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			double lx = ptEnd.X - ptStart.X, ly = ptEnd.Y - ptStart.Y;
			double len2 = lx * lx + ly * ly;
			if (len2 == 0)
				return false;
			coef = Math.Min(Math.Max(((ptMouse.X - ptStart.X) * lx + (ptMouse.Y - ptStart.Y) * ly) / len2, 0.0), 1.0);
			return true;
		}
	}
}

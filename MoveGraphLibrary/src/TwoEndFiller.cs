using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A horizontal strip with two draggable ends. The part left of the first end is the empty
	/// lead-in (LeftEmpty), the part between the ends is filled (FilledPart); both are shares of
	/// the strip width (0..1). Node 0 is the left end, node 1 the right end.
	/// </summary>
	public class TwoEndFiller : GraphicalObject
	{
		protected RectangleF rcStrip;
		protected double coefFrom, coefTo;
		protected static int radiusEnd = 4;

		public TwoEndFiller(RectangleF strip, double emptyStart, double coloredPart)
		{
			rcStrip = strip;
			SetFilling(emptyStart, emptyStart + coloredPart);
		}

		public RectangleF Rectangle
		{
			get { return rcStrip; }
			set { rcStrip = value; DefineCover(); }
		}

		public double LeftEmpty { get { return coefFrom; } }
		public double FilledPart { get { return coefTo - coefFrom; } }

		/// <summary>Both ends as shares of the width; they are kept inside 0..1 and in order.</summary>
		public void SetFilling(double from, double to)
		{
			coefFrom = Math.Min(Math.Max(from, 0.0), 1.0);
			coefTo = Math.Min(Math.Max(to, coefFrom), 1.0);
			DefineCover();
		}

		protected PointF EndPoint(double coef)
		{
			return new PointF(rcStrip.Left + (float)(coef * rcStrip.Width), rcStrip.Top + rcStrip.Height / 2);
		}

		public void Draw(Graphics grfx)
		{
			PointF ptFrom = EndPoint(coefFrom), ptTo = EndPoint(coefTo);
			grfx.FillRectangle(Brushes.White, rcStrip);
			grfx.FillRectangle(Brushes.Blue, ptFrom.X, rcStrip.Top, ptTo.X - ptFrom.X, rcStrip.Height);
			grfx.DrawRectangle(Pens.DarkGray, rcStrip.Left, rcStrip.Top, rcStrip.Width, rcStrip.Height);
			Auxi_Drawing.FillCircle(grfx, ptFrom, radiusEnd, Color.Red);
			Auxi_Drawing.FillCircle(grfx, ptTo, radiusEnd, Color.Red);
		}

		public override void DefineCover()
		{
			cover = new Cover(new CoverNode[] {
				new CoverNode(0, EndPoint(coefFrom), radiusEnd + 1, Cursors.SizeWE),
				new CoverNode(1, EndPoint(coefTo), radiusEnd + 1, Cursors.SizeWE) });
		}

		public override void Move(int dx, int dy)
		{
			rcStrip.Offset(dx, dy);
		}

		/// <summary>An end follows the mouse x, but never passes the other end nor the strip ends.</summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left || iNode > 1 || rcStrip.Width <= 0)
				return false;
			double coef = (ptMouse.X - rcStrip.Left) / rcStrip.Width;
			if (iNode == 0)
				coefFrom = Math.Min(Math.Max(coef, 0.0), coefTo);
			else
				coefTo = Math.Min(Math.Max(coef, coefFrom), 1.0);
			return true;
		}
	}
}

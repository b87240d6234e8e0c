using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A colour sample that is dragged only inside its Areal. Unlike RectSample it has integer
	/// size and location, a changeable height and a limiting rectangle, so it is not derived from it.
	/// </summary>
	public class RectInsideRect : GraphicalObject
	{
		Rectangle rcAreal;
		Rectangle rc;
		Color clrFill, clrBorder;
		bool bShowBorder;
		Size szMouseShift;     // from the mouse to the Location, fixed by StartMove

		public RectInsideRect(Rectangle areal, Point location, int w, int h, Color fill, Color border, bool showBorder)
		{
			rcAreal = areal;
			rc = new Rectangle(location, new Size(Math.Max(1, w), Math.Max(1, h)));
			clrFill = fill;
			clrBorder = border;
			bShowBorder = showBorder;
		}

		public Rectangle Areal
		{
			get { return rcAreal; }
			set { rcAreal = value; }
		}

		public Point Location
		{
			get { return rc.Location; }
			set { rc.Location = value; DefineCover(); }
		}

		public int Width { get { return rc.Width; } }

		public int Height
		{
			get { return rc.Height; }
			set { rc.Height = Math.Max(1, value); DefineCover(); }
		}

		public Color Color { get { return clrFill; } }

		public void Draw(Graphics grfx)
		{
			using (SolidBrush brush = new SolidBrush(clrFill))
				grfx.FillRectangle(brush, rc);
			if (bShowBorder)
				using (Pen pen = new Pen(clrBorder))
					grfx.DrawRectangle(pen, rc);
		}

		/// <summary>To be called when the sample is caught: the drag keeps this mouse offset.</summary>
		public void StartMove(Point ptMouse)
		{
			szMouseShift = new Size(rc.X - ptMouse.X, rc.Y - ptMouse.Y);
		}

		public override void DefineCover()
		{
			cover = new Cover(new CoverNode(0, rc, Cursors.Hand));
		}

		public override void Move(int dx, int dy)
		{
			rc.Offset(dx, dy);
		}

		/// <summary>The sample follows the mouse, kept wholly inside Areal.</summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			Point pt = ptMouse + szMouseShift;
			rc.X = Math.Min(Math.Max(pt.X, rcAreal.Left), rcAreal.Right - rc.Width);
			rc.Y = Math.Min(Math.Max(pt.Y, rcAreal.Top), rcAreal.Bottom - rc.Height);
			return true;
		}
	}
}

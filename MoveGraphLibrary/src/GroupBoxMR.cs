using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A titled frame drawn like a GroupBox in the rectangle its form gives it. It can be moved and,
	/// when it has a RectRange, resized by the user within that range. After each change it calls
	/// the delegate that places the real controls inside it.
	/// </summary>
	public class GroupBoxMR : GraphicalObject
	{
		Form form;
		Rectangle rc;
		RectRange range;	// null: the size is fixed
		string title;
		Delegate_NoParams onMove;

		/// <summary>A frame of fixed size; title may be null.</summary>
		public GroupBoxMR(Form frm, Rectangle rect, string strTitle, Delegate_NoParams move)
			: this(frm, rect, null, strTitle, move)
		{
		}

		/// <summary>A frame resizable within range (null for a fixed size); title may be null.</summary>
		public GroupBoxMR(Form frm, Rectangle rect, RectRange rangeFrame, string strTitle, Delegate_NoParams move)
		{
			form = frm;
			range = rangeFrame;
			title = strTitle;
			onMove = move;
			rc = rect;
		}

		public Rectangle RectAround { get { return rc; } }
		public int Left { get { return rc.Left; } }
		public int Top { get { return rc.Top; } }
		public int Width { get { return rc.Width; } }
		public int Height { get { return rc.Height; } }

		public void Draw(Graphics grfx)
		{
			Pen pen = new Pen(ControlPaint.Dark(form.BackColor));
			if (String.IsNullOrEmpty(title))
				Auxi_Drawing.CurvedFrame(grfx, rc, pen);
			else
			{
				// The title sits on the top side, which is left out under it.
				SizeF size = grfx.MeasureString(title, form.Font);
				RectangleF rcTitle = new RectangleF(rc.Left + 10, rc.Top - size.Height / 2, size.Width, size.Height);
				Auxi_Drawing.CurvedFrameWithGap(grfx, rc, pen, rcTitle);
				Auxi_Drawing.Text(grfx, title, form.Font, 0, form.ForeColor, rcTitle.Location, TextBasis.NW);
			}
			pen.Dispose();
		}

		/// <summary>
		/// Without a range, one node (the area) moves the frame. With a range: [0..3] corners,
		/// [4..7] sides Left, Right, Top, Bottom, [8] area (see Cover).
		/// </summary>
		public override void DefineCover()
		{
			cover = new Cover(rc, range == null ? Resizing.None : Resizing.Any);
		}

		public override void Move(int dx, int dy)
		{
			rc.Offset(dx, dy);
			onMove?.Invoke();
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			if (range == null || iNode == 8)
			{
				Move(dx, dy);
				return true;
			}
			int l = rc.Left, t = rc.Top, r = rc.Right, b = rc.Bottom;
			bool bL = iNode == 0 || iNode == 3 || iNode == 4;
			bool bR = iNode == 1 || iNode == 2 || iNode == 5;
			bool bT = iNode == 0 || iNode == 1 || iNode == 6;
			bool bB = iNode == 2 || iNode == 3 || iNode == 7;
			if (bL) l = Math.Min(Math.Max(ptMouse.X, r - (int)range.MaxWidth), r - (int)range.MinWidth);
			if (bR) r = Math.Min(Math.Max(ptMouse.X, l + (int)range.MinWidth), l + (int)range.MaxWidth);
			if (bT) t = Math.Min(Math.Max(ptMouse.Y, b - (int)range.MaxHeight), b - (int)range.MinHeight);
			if (bB) b = Math.Min(Math.Max(ptMouse.Y, t + (int)range.MinHeight), t + (int)range.MaxHeight);
			Rectangle rcNew = Rectangle.FromLTRB(l, t, r, b);
			if (rcNew == rc)
				return false;
			rc = rcNew;
			DefineCover();
			onMove?.Invoke();
			return true;
		}
	}
}

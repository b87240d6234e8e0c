using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Sketch of a scale in the tuning forms: a half line on each side of the anchor, horizontal or
	/// vertical, with three ticks (at both ends and at the anchor). The sketch can be moved and its
	/// length changed by its ends. It looks like (horizontal, positive ticks):
	///
	///  -------------------------
	///  |           |           |
	///
	/// Positive tick length points down (horizontal) or right (vertical), negative up or left;
	/// with zero length the sketch shows a dot at the anchor.
	/// </summary>
	public class ScaleSketch : GraphicalObject
	{
		private const string nameMain = "ScaleSketch_";

		private static int minhalflength = 6;

		private ScaleSketchOrigin origin;
		private LineDir dir;
		private PointF ptAnchor;
		private int nHalfLength;
		private int nTicks;
		private Pen pen;

		public ScaleSketch(ScaleSketchOrigin src, LineDir direction, PointF ptC, int halflen, int ticks, Color clr)
		{
			origin = src;
			dir = direction;
			ptAnchor = ptC;
			// A half length below the minimum is raised to it, so the sketch is at least 12 pixels long.
			nHalfLength = Math.Max(halflen, minhalflength);
			nTicks = ticks;
			pen = new Pen(clr);
			DefineCover();
		}

		public PointF Anchor { get { return ptAnchor; } }

		/// <summary>Both ends of the line: [0] left or top, [1] right or bottom.</summary>
		public PointF[] LineEnds
		{
			get
			{
				return (dir == LineDir.Hor)
					? new PointF[] { new PointF(ptAnchor.X - nHalfLength, ptAnchor.Y), new PointF(ptAnchor.X + nHalfLength, ptAnchor.Y) }
					: new PointF[] { new PointF(ptAnchor.X, ptAnchor.Y - nHalfLength), new PointF(ptAnchor.X, ptAnchor.Y + nHalfLength) };
			}
		}

		public int TicksLen
		{
			// The cover depends on the tick length, so it is rebuilt here.
			set { nTicks = value; DefineCover(); }
		}

		public Color Color
		{
			get { return pen.Color; }
			set { pen.Color = value; }
		}

		/// <summary>The line with its ticks, at least 3 pixels on each side of the line.</summary>
		public RectangleF RectAround
		{
			get
			{
				int dv = 3;
				float lo = Math.Min(-dv, nTicks);
				float hi = Math.Max(dv, nTicks);
				return (dir == LineDir.Hor)
					? RectangleF.FromLTRB(ptAnchor.X - nHalfLength, ptAnchor.Y + lo, ptAnchor.X + nHalfLength, ptAnchor.Y + hi)
					: RectangleF.FromLTRB(ptAnchor.X + lo, ptAnchor.Y - nHalfLength, ptAnchor.X + hi, ptAnchor.Y + nHalfLength);
			}
		}

		public void Draw(Graphics grfx)
		{
			PointF[] ends = LineEnds;
			grfx.DrawLine(pen, ends[0], ends[1]);
			if (nTicks != 0)
			{
				SizeF tick = (dir == LineDir.Hor) ? new SizeF(0, nTicks) : new SizeF(nTicks, 0);
				foreach (PointF pt in new PointF[] { ends[0], ptAnchor, ends[1] })
				{
					grfx.DrawLine(pen, pt, pt + tick);
				}
			}
			else
			{
				Auxi_Drawing.FillCircle(grfx, ptAnchor, 2, pen.Color);
			}
		}

		/// <summary>Nodes 0 and 1 are the end grips (6 pixels across each end), node 2 the body.</summary>
		public override void DefineCover()
		{
			int dv = 3;
			RectangleF rc = RectAround;
			PointF[] ends = LineEnds;
			CoverNode[] nodes = new CoverNode[3];
			if (dir == LineDir.Hor)
			{
				nodes[0] = new CoverNode(0, new RectangleF(ends[0].X - dv, rc.Top, 2 * dv, rc.Height), Cursors.SizeWE);
				nodes[1] = new CoverNode(1, new RectangleF(ends[1].X - dv, rc.Top, 2 * dv, rc.Height), Cursors.SizeWE);
			}
			else
			{
				nodes[0] = new CoverNode(0, new RectangleF(rc.Left, ends[0].Y - dv, rc.Width, 2 * dv), Cursors.SizeNS);
				nodes[1] = new CoverNode(1, new RectangleF(rc.Left, ends[1].Y - dv, rc.Width, 2 * dv), Cursors.SizeNS);
			}
			nodes[2] = new CoverNode(2, rc, Cursors.SizeAll);
			cover = new Cover(nodes);
		}

		public override void Move(int dx, int dy)
		{
			ptAnchor.X += dx;
			ptAnchor.Y += dy;
			DefineCover();
		}

		/// <summary>
		/// The anchor stays put, so dragging an end changes both halves: moving an end outwards
		/// lengthens the sketch. A change below the minimum is refused.
		/// </summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptM, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
			{
				return false;
			}
			int d = (dir == LineDir.Hor) ? dx : dy;
			switch (iNode)
			{
				case 0:
					d = -d;
					break;
				case 1:
					break;
				default:
					if (!Movable)
					{
						return false;
					}
					Move(dx, dy);
					return true;
			}
			if (nHalfLength + d < minhalflength)
			{
				return false;
			}
			nHalfLength += d;
			DefineCover();
			return true;
		}

		public void IntoMover(Mover mover, int iPos)
		{
			if (mover != null && 0 <= iPos && iPos <= mover.Count)
			{
				mover.Insert(iPos, this);
			}
		}

		public void IntoRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				regkey.SetValue(nameMain + strAdd,
					new string[] { ((int)origin).ToString(), ((int)dir).ToString(),
					               ptAnchor.X.ToString(), ptAnchor.Y.ToString(),
					               nHalfLength.ToString(), nTicks.ToString(),
					               pen.Color.A.ToString(), pen.Color.R.ToString(), pen.Color.G.ToString(), pen.Color.B.ToString() },
					RegistryValueKind.MultiString);
			}
			catch
			{ }
		}

		/// <summary>Null for a missing value, a wrong count, or any parse error.</summary>
		public static ScaleSketch FromRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				string[] values = (string[])regkey.GetValue(nameMain + strAdd);
				if (values != null && values.Length == 10)
				{
					return new ScaleSketch((ScaleSketchOrigin)Convert.ToInt32(values[0]), (LineDir)Convert.ToInt32(values[1]),
						Auxi_Convert.ToPointF(values, 2), Convert.ToInt32(values[4]), Convert.ToInt32(values[5]),
						Auxi_Convert.ToColor(values, 6));
				}
			}
			catch
			{ }
			return null;
		}
	}
}

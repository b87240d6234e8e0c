using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Sketch of a scale in the tuning forms: a ScaleSketch_Hor or a ScaleSketch_Ver, by the
	/// direction, which draws, moves, changes its length and saves itself. Its anchor is rounded
	/// to whole pixels.
	/// </summary>
	public class ScaleSketch : GraphicalObject
	{
		private ScaleSketch_Hor sketchHor;		// one of the two; the other is null
		private ScaleSketch_Ver sketchVer;

		public ScaleSketch(ScaleSketchOrigin src, LineDir direction, PointF ptC, int halflen, int ticks, Color clr)
		{
			if (direction == LineDir.Hor)
				sketchHor = new ScaleSketch_Hor(Point.Round(ptC), halflen, ticks, clr);
			else
				sketchVer = new ScaleSketch_Ver(Point.Round(ptC), halflen, ticks, clr);
			DefineCover();
		}

		private ScaleSketch(ScaleSketch_Hor hor, ScaleSketch_Ver ver)
		{
			sketchHor = hor;
			sketchVer = ver;
			DefineCover();
		}

		private GraphicalObject Sketch { get { return (sketchHor != null) ? (GraphicalObject)sketchHor : sketchVer; } }

		public PointF Anchor { get { return (sketchHor != null) ? sketchHor.Anchor : sketchVer.Anchor; } }

		/// <summary>Both ends of the line: [0] left or top, [1] right or bottom.</summary>
		public PointF[] LineEnds
		{
			get
			{
				RectangleF rc = RectAround;
				PointF pt = Anchor;
				return (sketchHor != null)
					? new PointF[] { new PointF(rc.Left, pt.Y), new PointF(rc.Right, pt.Y) }
					: new PointF[] { new PointF(pt.X, rc.Top), new PointF(pt.X, rc.Bottom) };
			}
		}

		public int TicksLen
		{
			set
			{
				if (sketchHor != null)
					sketchHor.TicksLen = value;
				else
					sketchVer.TicksLen = value;
				DefineCover();
			}
		}

		public Color Color
		{
			set
			{
				if (sketchHor != null)
					sketchHor.Color = value;
				else
					sketchVer.Color = value;
			}
		}

		/// <summary>The line with its ticks, at least 3 pixels on each side of the line: the body node of the sketch.</summary>
		public RectangleF RectAround { get { return cover[2].Bounds; } }

		public void Draw(Graphics grfx)
		{
			if (sketchHor != null)
				sketchHor.Draw(grfx);
			else
				sketchVer.Draw(grfx);
		}

		/// <summary>The cover of the sketch: nodes 0 and 1 are the end grips, node 2 the body.</summary>
		public override void DefineCover()
		{
			Sketch.DefineCover();
			cover = Sketch.CurrentCover;
		}

		public override void Move(int dx, int dy)
		{
			Sketch.Move(dx, dy);
			DefineCover();
		}

		/// <summary>The ends change the length; the body moves the sketch while it is Movable.</summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptM, MouseButtons catcher)
		{
			if (iNode == 2 && !Movable)
			{
				return false;
			}
			bool bChanged = Sketch.MoveNode(iNode, dx, dy, ptM, catcher);
			DefineCover();
			return bChanged;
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
			if (sketchHor != null)
				sketchHor.IntoRegistry(regkey, strAdd);
			else
				sketchVer.IntoRegistry(regkey, strAdd);
		}

		/// <summary>Null when neither a horizontal nor a vertical sketch is saved under strAdd.</summary>
		public static ScaleSketch FromRegistry(RegistryKey regkey, string strAdd)
		{
			ScaleSketch_Hor hor = ScaleSketch_Hor.FromRegistry(regkey, strAdd);
			ScaleSketch_Ver ver = (hor == null) ? ScaleSketch_Ver.FromRegistry(regkey, strAdd) : null;
			return (hor == null && ver == null) ? null : new ScaleSketch(hor, ver);
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A sample text with nine spots at the basis points of its (turned) rectangle. The anchor is the
	/// spot of the current TextBasis. A left drag moves the sample; a right drag turns it around the
	/// anchor. A press on a spot lets the caller make that spot the new basis (nodes 0..8 are the
	/// spots in TextBasis order, node 9 is the text).
	/// </summary>
	public class Text_SpottedSample : GraphicalObject
	{
		Form form;
		PointF ptAnchor;
		TextBasis basis;
		string text;
		Font font;
		double angle;		// radians, counterclockwise
		Color color;
		SizeF size;
		double compensation;	// angle of the text minus the angle from the anchor to the mouse, during a turn
		Point ptLastTurn = new Point(int.MinValue, int.MinValue);

		static float rSpot = 3;

		public Text_SpottedSample(Form frm, PointF pt, TextBasis tb, string str, Font fnt, double angleDegree, Color clr)
		{
			form = frm;
			ptAnchor = pt;
			basis = tb;
			text = str;
			font = fnt;
			angle = Auxi_Convert.DegreeToRadian(angleDegree);
			color = clr;
			size = Auxi_Geometry.String_Measure(form, text, font);
		}

		/// <summary>Anchor point: the spot of the current basis.</summary>
		public PointF AnchorPoint { get { return ptAnchor; } }

		/// <summary>
		/// The basis spot. The text stays where it is and the anchor moves to the new spot.
		/// </summary>
		public TextBasis TextBasis
		{
			get { return basis; }
			set
			{
				ptAnchor = SpecialPoints[(int)value];
				basis = value;
			}
		}

		/// <summary>Angle in radians, counterclockwise.</summary>
		public double Angle
		{
			get { return angle; }
			set { angle = value; }
		}

		public double Angle_Degree { get { return Auxi_Convert.RadianToDegree(angle); } }

		public RectangleF RectAround { get { return RectangleF.Inflate(Auxi_Geometry.RectangleAroundPoints(SpecialPoints), rSpot, rSpot); } }

		PointF[] SpecialPoints { get { return Auxi_Geometry.StringsRectangle_SpecialPoints(size, angle, ptAnchor, basis); } }

		/// <summary>New anchor point, basis and angle (degrees).</summary>
		public void Relocate(PointF pt, TextBasis tb, double angleDegree)
		{
			ptAnchor = pt;
			basis = tb;
			angle = Auxi_Convert.DegreeToRadian(angleDegree);
		}

		/// <summary>Begins a turn by the mouse pressed at pt: the text keeps its angle to the line from the anchor to the mouse.</summary>
		public void StartRotation(Point pt)
		{
			compensation = angle - Auxi_Geometry.Angle(ptAnchor, pt);
			ptLastTurn = pt;
		}

		public void IntoMover(Mover mv, int iPos)
		{
			mv.Insert(iPos, this);
		}

		public void Draw(Graphics grfx)
		{
			PointF[] pts;
			Auxi_Drawing.Text(grfx, text, font, angle, color, ptAnchor, basis, out pts);
			for (int i = 0; i < pts.Length; i++)
				Auxi_Drawing.FillCircle(grfx, pts[i], rSpot, i == (int)basis ? Color.Red : Color.DarkGray);
		}

		public override void DefineCover()
		{
			PointF[] pts = SpecialPoints;
			CoverNode[] nodes = new CoverNode[10];
			for (int i = 0; i < 9; i++)
				nodes[i] = new CoverNode(i, pts[i], rSpot + 1, Cursors.Hand);
			nodes[9] = new CoverNode(9, new PointF[] { pts[0], pts[2], pts[8], pts[6] }, Cursors.SizeAll);
			cover = new Cover(nodes);
		}

		public override void Move(int dx, int dy)
		{
			ptAnchor += new Size(dx, dy);
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher == MouseButtons.Left)
			{
				Move(dx, dy);
				return true;
			}
			if (catcher == MouseButtons.Right)
			{
				// A turn that was not begun by StartRotation begins at the previous mouse point.
				Point ptPrev = new Point(ptMouse.X - dx, ptMouse.Y - dy);
				if (ptPrev != ptLastTurn)
					StartRotation(ptPrev);
				angle = Auxi_Geometry.Angle(ptAnchor, ptMouse) + compensation;
				ptLastTurn = ptMouse;
				return true;
			}
			return false;
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Three axes in a parallel projection, with the base planes between them. The origin is the
	/// front corner of the base; the X axis goes back and to the right at XAxisAngle_Radian above
	/// the horizontal, the Y axis back and to the left at YAxisAngle_Radian above the horizontal,
	/// and the Z axis straight up. The whole system is moved by its base.
	/// </summary>
	public class XYZcoordinates : GraphicalObject
	{
		public enum LineInView { None, DefaultView }

		PointF ptOrigin;
		double angleX, angleY;
		float lenX, lenY, lenZ;
		LineInView lines = LineInView.DefaultView;

		public XYZcoordinates(PointF origin, double xAxisAngle_Radian, double yAxisAngle_Radian, float xLength, float yLength, float zLength)
		{
			ptOrigin = origin;
			angleX = xAxisAngle_Radian;
			angleY = yAxisAngle_Radian;
			lenX = Math.Max(10, xLength);
			lenY = Math.Max(10, yLength);
			lenZ = Math.Max(10, zLength);
		}

		public LineInView LinesInView { get { return lines; } set { lines = value; } }
		public double XAxisAngle_Radian { get { return angleX; } }
		public double YAxisAngle_Radian { get { return angleY; } }
		public float XLength { get { return lenX; } }
		public float YLength { get { return lenY; } }
		public float ZLength { get { return lenZ; } }

		/// <summary>Screen point of the space point (x, y, z), in pixels along the axes.</summary>
		public PointF SpacePoint(double x, double y, double z)
		{
			return new PointF((float)(ptOrigin.X + x * Math.Cos(angleX) - y * Math.Cos(angleY)),
			                  (float)(ptOrigin.Y - x * Math.Sin(angleX) - y * Math.Sin(angleY) - z));
		}

		PointF[] Base { get { return new PointF[] { SpacePoint(0, 0, 0), SpacePoint(lenX, 0, 0), SpacePoint(lenX, lenY, 0), SpacePoint(0, lenY, 0) }; } }

		public void Draw(Graphics grfx)
		{
			if (lines == LineInView.None)
				return;
			PointF[] pts = Base;
			using (Pen pen = new Pen(Color.LightGray))
			{
				grfx.DrawPolygon(pen, pts);
				// the back walls
				grfx.DrawLine(pen, pts[1], SpacePoint(lenX, 0, lenZ));
				grfx.DrawLine(pen, pts[2], SpacePoint(lenX, lenY, lenZ));
				grfx.DrawLine(pen, pts[3], SpacePoint(0, lenY, lenZ));
			}
			using (Pen pen = new Pen(Color.Black))
			{
				grfx.DrawLine(pen, pts[0], pts[1]);
				grfx.DrawLine(pen, pts[0], pts[3]);
				grfx.DrawLine(pen, pts[0], SpacePoint(0, 0, lenZ));
			}
		}

		/// <summary>One node: the base.</summary>
		public override void DefineCover()
		{
			cover = new Cover(new CoverNode(0, Base, Cursors.SizeAll));
		}

		public override void Move(int dx, int dy)
		{
			ptOrigin += new Size(dx, dy);
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			Move(dx, dy);
			return true;
		}
	}
}

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Filled rectangle that can be turned around its centre. The left button moves it by the body
	/// and resizes it by a side (the opposite side stays) or a corner (the opposite corner stays);
	/// the right button rotates it. It is kept inside the limit area.
	/// </summary>
	public class Rectangle_Uni : GraphicalObject
	{
		static private float minSide = 10.0f;

		static int Node_Corner_First = 4;		// 4..7 corners, 8..11 sides
		static int Node_Side_First = 8;
		static int Node_Body = 12;

		private Form m_form;
		private Mover m_supervisor;

		private PointF m_center;
		private float m_width;
		private float m_height;
		private double m_angle;
		private Color m_color;
		private Pen m_penBorder = new Pen(Color.DarkGray);
		private bool bShowBorder = false;
		private bool bResizable = true;
		private bool bRotatable = true;
		private RectangleF m_rcLimit = RectangleF.Empty;
		private float maxBorderWidth = 3.0f;

		private PointF ptPressed, ptFixed;
		private int signW, signH;
		private double compensation;

		/// <summary>Unturned rectangle with its left-top corner at ptLT.</summary>
		public Rectangle_Uni(Form frm, Mover mvr, PointF ptLT, float w, float h, Color clr, RectangleF rc_limit)
			: this(frm, mvr, new PointF(ptLT.X + Math.Max(minSide, w) / 2, ptLT.Y + Math.Max(minSide, h) / 2), w, h, 0, clr, rc_limit)
		{
		}

		/// <summary>Rectangle around ptC, turned by angleDegree (counterclockwise).</summary>
		public Rectangle_Uni(Form frm, Mover mvr, PointF ptC, float w, float h, double angleDegree, Color clr, RectangleF rc_limit)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_center = ptC;
			m_width = Math.Max(minSide, w);
			m_height = Math.Max(minSide, h);
			m_angle = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(angleDegree));
			m_color = clr;
			Auxi_Geometry.LimitationByRectangle(rc_limit, out m_rcLimit);
		}

		public RectangleF AreaOfLimit
		{
			get { return m_rcLimit; }
			set
			{
				Auxi_Geometry.LimitationByRectangle(value, out m_rcLimit);
				DefineCover();
			}
		}

		public Mover Supervisor { get { return m_supervisor; } }

		public PointF Center
		{
			get { return m_center; }
			set
			{
				m_center = value;
				DefineCover();
			}
		}

		public float Width { get { return m_width; } }
		public float Height { get { return m_height; } }

		public double Angle_Degree
		{
			get { return Auxi_Convert.RadianToDegree(m_angle); }
			set
			{
				m_angle = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(value));
				DefineCover();
			}
		}

		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public Color Border_Color
		{
			get { return m_penBorder.Color; }
			set { m_penBorder.Color = value; }
		}

		/// <summary>Kept between 1 and 3.</summary>
		public float Border_Width
		{
			get { return m_penBorder.Width; }
			set { m_penBorder.Width = Math.Min(Math.Max(1.0f, value), maxBorderWidth); }
		}

		public DashStyle Border_DashStyle
		{
			get { return m_penBorder.DashStyle; }
			set { m_penBorder.DashStyle = value; }
		}

		public Pen Border_Pen
		{
			get { return m_penBorder; }
			set
			{
				m_penBorder = value;
				m_penBorder.Width = Math.Min(Math.Max(1.0f, m_penBorder.Width), maxBorderWidth);
			}
		}

		public bool ShowBorder
		{
			get { return bShowBorder; }
			set { bShowBorder = value; }
		}

		public bool Resizable
		{
			get { return bResizable; }
			set
			{
				bResizable = value;
				DefineCover();
			}
		}

		public bool Rotatable
		{
			get { return bRotatable; }
			set { bRotatable = value; }
		}

		// The point reached from the centre by the coefficients of the half width and half height
		// along the rectangle's own axes: (-1,-1) is the corner left-top before turning.
		private PointF LocalPoint(PointF pt, float kw, float kh)
		{
			PointF ptW = Auxi_Geometry.PointToPoint(pt, m_angle, kw * m_width / 2);
			return Auxi_Geometry.PointToPoint(ptW, m_angle - Math.PI / 2, kh * m_height / 2);
		}

		// Signs of the corners (LT, RT, RB, LB) and of the sides (left, top, right, bottom).
		private static int[] cornerW = { -1, 1, 1, -1 }, cornerH = { -1, -1, 1, 1 };
		private static int[] sideW = { -1, 0, 1, 0 }, sideH = { 0, -1, 0, 1 };

		protected PointF[] Corners
		{
			get
			{
				PointF[] pts = new PointF[4];
				for (int i = 0; i < 4; i++)
					pts[i] = LocalPoint(m_center, cornerW[i], cornerH[i]);
				return pts;
			}
		}

		public void Draw(Graphics grfx)
		{
			if (m_rcLimit != RectangleF.Empty)
				grfx.SetClip(m_rcLimit);
			PointF[] pts = Corners;
			using (SolidBrush brush = new SolidBrush(m_color))
				grfx.FillPolygon(brush, pts);
			if (bShowBorder)
				grfx.DrawPolygon(m_penBorder, pts);
			grfx.ResetClip();
		}

		private void AdjustCursorPosition(PointF pt)
		{
			m_supervisor.MouseTraced = false;
			Cursor.Position = m_form.PointToScreen(Point.Round(pt));
			m_supervisor.MouseTraced = true;
		}

		/// <summary>Nodes 0..3 hold it inside the limit; corners and sides exist only while Resizable.</summary>
		public override void DefineCover()
		{
			CoverNode[] nodes = new CoverNode[13];
			Auxi_Common.Nodes_Rectangle_TransparentAround(nodes, m_rcLimit);
			PointF[] pts = Corners;
			for (int i = 0; i < 4; i++)
			{
				nodes[Node_Corner_First + i] = bResizable ? new CoverNode(Node_Corner_First + i, pts[i], 5, Cursors.Hand)
														  : new CoverNode(Node_Corner_First + i);
				nodes[Node_Side_First + i] = bResizable ? new CoverNode(Node_Side_First + i, pts[i], pts[(i + 3) % 4], 3, Cursors.Hand)
														: new CoverNode(Node_Side_First + i);
			}
			nodes[Node_Body] = new CoverNode(Node_Body, pts, Cursors.SizeAll);
			cover = new Cover(nodes);
			cover.SetClearance(false);
			if (!Movable)
				cover[Node_Body].Cursor = Cursors.NoMove2D;
			if (TransparentForMover)
				cover.SetBehaviour(Behaviour.Transparent);
		}

		/// <summary>
		/// A left press on a corner or side fixes the opposite corner or side; a right press
		/// remembers the angle between the mouse and the rectangle.
		/// </summary>
		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			ptPressed = ptMouse;
			if (catcher == MouseButtons.Left && Node_Corner_First <= iNode && iNode < Node_Body)
			{
				int i = (iNode - Node_Corner_First) % 4;
				// Side node i runs from corner i to corner i+3: left, top, right, bottom.
				bool bCorner = iNode < Node_Side_First;
				signW = bCorner ? cornerW[i] : sideW[i];
				signH = bCorner ? cornerH[i] : sideH[i];
				ptFixed = LocalPoint(m_center, -signW, -signH);
			}
			else if (catcher == MouseButtons.Right && bRotatable)
				compensation = Auxi_Common.LimitedRadian(Auxi_Geometry.Angle(m_center, ptMouse) - m_angle);
		}

		public override void Move(int dx, int dy)
		{
			Center = m_center + new Size(dx, dy);
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher == MouseButtons.Left)
			{
				if (iNode == Node_Body)
				{
					if (Movable)
					{
						Move(dx, dy);
						return true;
					}
					AdjustCursorPosition(ptPressed);
					return false;
				}
				// The mouse is measured from the fixed point along the rectangle's axes.
				double dist = Auxi_Geometry.Distance(ptFixed, ptMouse);
				double angle = Auxi_Geometry.Angle(ptFixed, ptMouse) - m_angle;
				if (signW != 0)
					m_width = Math.Max(minSide, Convert.ToSingle(signW * dist * Math.Cos(angle)));
				if (signH != 0)
					m_height = Math.Max(minSide, Convert.ToSingle(-signH * dist * Math.Sin(angle)));
				Center = LocalPoint(ptFixed, signW, signH);
				return true;
			}
			if (catcher == MouseButtons.Right)
			{
				if (bRotatable)
				{
					Angle_Degree = Auxi_Convert.RadianToDegree(Auxi_Geometry.Angle(m_center, ptMouse) - compensation);
					return true;
				}
				AdjustCursorPosition(ptPressed);
			}
			return false;
		}
	}
}

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Strip with round ends: the straight segment A-B widened by Radius on each side. The left
	/// button moves it by the body, changes the straight length by an end (the other end stays)
	/// and the radius by the long sides; the right button rotates it around its centre. It is kept
	/// inside the limit area.
	/// </summary>
	public class Strip_Uni : GraphicalObject
	{
		static private float minLength = 10.0f;
		static private float minRadius = 5.0f;

		static int Node_Body = 4;
		static int Node_End_A = 5;
		static int Node_End_B = 6;
		static int Node_Border = 7;

		private Form m_form;
		private Mover m_supervisor;

		private PointF m_center;
		private float m_length;
		private float m_radius;
		private double m_angle;
		private Color m_color;
		private Pen m_penBorder = new Pen(Color.DarkGray);
		private Pen m_penSpec = new Pen(Color.White);
		private bool bShowBorder = false;
		private bool bShowSpecLines = false;
		private bool bResizable = true;
		private bool bRotatable = true;
		private RectangleF m_rcLimit = RectangleF.Empty;
		private float maxBorderWidth = 3.0f;

		private PointF ptPressed, ptFixed;
		private double angleEnd;
		private float dlPressed;
		private double compensation;

		/// <summary>Strip from ptA to ptB.</summary>
		public Strip_Uni(Form frm, Mover mvr, PointF ptA, PointF ptB, float rad, Color clr, RectangleF rc_limit)
			: this(frm, mvr, Auxi_Geometry.Middle(ptA, ptB), Auxi_Geometry.Distance(ptA, ptB), rad,
				   Auxi_Convert.RadianToDegree(Auxi_Geometry.Angle(ptA, ptB)), clr, rc_limit)
		{
		}

		/// <summary>Strip around ptC; lenStraight is the whole straight length, so each end is half of it from ptC.</summary>
		public Strip_Uni(Form frm, Mover mvr, PointF ptC, double lenStraight, float rad, double angleDegree, Color clr, RectangleF rc_limit)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_center = ptC;
			m_length = Math.Max(minLength, Convert.ToSingle(lenStraight));
			m_radius = Math.Max(minRadius, rad);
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

		/// <summary>Whole length of the straight part, from A to B.</summary>
		public float StraightLength { get { return m_length; } }
		public float Radius { get { return m_radius; } }

		private PointF PointA { get { return Auxi_Geometry.PointToPoint(m_center, m_angle + Math.PI, m_length / 2); } }
		private PointF PointB { get { return Auxi_Geometry.PointToPoint(m_center, m_angle, m_length / 2); } }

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

		/// <summary>The segment A-B and the diameters across the ends.</summary>
		public bool ShowSpecLines
		{
			get { return bShowSpecLines; }
			set { bShowSpecLines = value; }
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

		public void Draw(Graphics grfx)
		{
			if (m_rcLimit != RectangleF.Empty)
				grfx.SetClip(m_rcLimit);
			PointF ptA = PointA, ptB = PointB;
			using (SolidBrush brush = new SolidBrush(m_color))
				Auxi_Drawing.FillRoundedStrip(grfx, ptA, ptB, m_radius, brush);
			if (bShowSpecLines)
			{
				grfx.DrawLine(m_penSpec, ptA, ptB);
				foreach (PointF pt in new PointF[] { ptA, ptB })
					Auxi_Drawing.Line(grfx, Auxi_Geometry.PointToPoint(pt, m_angle + Math.PI / 2, m_radius),
									  m_angle - Math.PI / 2, 2 * m_radius, m_penSpec);
			}
			if (bShowBorder)
				Auxi_Drawing.RoundedStrip(grfx, ptA, ptB, m_radius, m_penBorder);
			grfx.ResetClip();
		}

		private void AdjustCursorPosition(PointF pt)
		{
			m_supervisor.MouseTraced = false;
			Cursor.Position = m_form.PointToScreen(Point.Round(pt));
			m_supervisor.MouseTraced = true;
		}

		/// <summary>
		/// Nodes 0..3 hold it inside the limit; then the body between the ends, the two round ends
		/// and a band along the long sides. Without Resizable the ends move the strip as the body.
		/// </summary>
		public override void DefineCover()
		{
			float extra = bResizable ? 3 : 0;
			Cursor cursorEnd = bResizable ? Cursors.Hand : Cursors.SizeAll;
			PointF ptA = PointA, ptB = PointB;
			CoverNode[] nodes = new CoverNode[8];
			Auxi_Common.Nodes_Rectangle_TransparentAround(nodes, m_rcLimit);
			nodes[Node_Body] = new CoverNode(Node_Body, ptA, ptB, m_radius - extra, Cursors.SizeAll);
			nodes[Node_End_A] = new CoverNode(Node_End_A, ptA, m_radius + extra, cursorEnd);
			nodes[Node_End_B] = new CoverNode(Node_End_B, ptB, m_radius + extra, cursorEnd);
			nodes[Node_Border] = new CoverNode(Node_Border, ptA, ptB, m_radius + extra, Cursors.Hand);
			cover = new Cover(nodes);
			cover.SetClearance(false);
			if (!Movable)
				cover[Node_Body].Cursor = Cursors.NoMove2D;
			if (TransparentForMover)
				cover.SetBehaviour(Behaviour.Transparent);
		}

		// Length of the projection of pt on the direction angleEnd from ptFixed.
		private float Projection(PointF pt)
		{
			return Convert.ToSingle(Auxi_Geometry.Distance(ptFixed, pt) * Math.Cos(Auxi_Geometry.Angle(ptFixed, pt) - angleEnd));
		}

		/// <summary>
		/// A left press on an end fixes the other end and remembers how far beyond the end the
		/// mouse is; a right press remembers the angle between the mouse and the strip.
		/// </summary>
		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			ptPressed = ptMouse;
			if (catcher == MouseButtons.Left && bResizable && (iNode == Node_End_A || iNode == Node_End_B))
			{
				angleEnd = iNode == Node_End_B ? m_angle : m_angle + Math.PI;
				ptFixed = iNode == Node_End_B ? PointA : PointB;
				dlPressed = Projection(ptMouse) - m_length;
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
				if (iNode == Node_Body || !bResizable)
				{
					if (Movable)
					{
						Move(dx, dy);
						return true;
					}
					AdjustCursorPosition(ptPressed);
					return false;
				}
				if (iNode == Node_Border)
				{
					// The distance from the axis; the axis stays where it is.
					double dist = Auxi_Geometry.Distance(m_center, ptMouse);
					m_radius = Math.Max(minRadius, Convert.ToSingle(Math.Abs(dist * Math.Sin(Auxi_Geometry.Angle(m_center, ptMouse) - m_angle))));
				}
				else
				{
					m_length = Math.Max(minLength, Projection(ptMouse) - dlPressed);
					m_center = Auxi_Geometry.PointToPoint(ptFixed, angleEnd, m_length / 2);
				}
				DefineCover();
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

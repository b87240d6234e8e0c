/*
 * Models a flat ring between two radii around a center, drawn as a filled band with an optional
 * radial line at m_angle and optional border circles, and handled by a Mover. DefineCover turns
 * the center and radii into circular cover nodes; Press records the start of a drag and MoveNode
 * applies it. A left drag on the body moves the ring, a left drag on a border resizes it, and a
 * right drag rotates it. Press must run before MoveNode, because it sets ptEndIn, ptEndOut,
 * ptPressed and compensation. IntoRegistry and FromRegistry store and rebuild the ring as 34
 * strings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	public class Ring_Uni : GraphicalObject
	{
		#region Constants/Variables/Constructors
		private const string nameMain = "Ring_Uni_";
		/// <summary>
		/// The radii keep these minimums: inner radius at least 15 and outer radius at least inner
		/// plus 10, so the outer radius is never below 25.
		/// </summary>
		static private float minRadiusInner = 15.0f;
		static private float minWidth = 10.0f;

		/// <summary>
		/// Cover slots 4 to 7; Node_Hole is lowest, so the slots before it are left to
		/// Nodes_Rectangle_TransparentAround.
		/// </summary>
		static int Node_Hole = 4;
		static public int Node_Border_Inner = 5;
		static public int Node_Body = 6;
		static public int Node_Border_Outer = 7;

		private Form m_form;
		private Mover m_supervisor;

		/// <summary>
		/// Written first by IntoRegistry; FromRegistry accepts only data whose first string parses
		/// to 823.
		/// </summary>
		private int m_version = 823;
		private PointF m_center;
		private float m_radiusInner;
		private float m_radiusOuter;
		private double m_angle;
		private Color m_color;
		private Pen m_penBorder = new Pen(Color.DarkGray);
		private bool bShowBorder;
		private bool bResizable;
		private bool bRotatable;
		/// <summary>
		/// Set by Press: ptEndIn and ptEndOut bound the segment a border drag is held to, and
		/// ptPressed is where the cursor is sent back when a move or rotation is refused.
		/// </summary>
		private PointF ptEndIn, ptEndOut, ptPressed;
		/// <summary>
		/// Mouse angle minus ring angle at the right press, so the ring does not jump when rotation
		/// starts.
		/// </summary>
		private double compensation;
		private Pen penAuxi;
		private bool bShowLine;
		private RectangleF m_rcLimit = RectangleF.Empty;
		private AccessType m_accessType;
		private float maxBorderWidth = 3.0f;

		public Ring_Uni(Form frm, Mover mvr, PointF ptC, float rIn, float rOut, double angleDegree, Color clr,
																									RectangleF rc_limit)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_center = ptC;
			// Clamps the input radii, for example rIn 5 and rOut 20 become 15 and 25.
			m_radiusInner = Math.Max(minRadiusInner, rIn);
			m_radiusOuter = Math.Max(m_radiusInner + minWidth, rOut);
			m_angle = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(angleDegree));
			m_color = clr;
			penAuxi = new Pen(Color.White, 2.0f);
			bShowBorder = false;
			bShowLine = true;
			bResizable = true;
			bRotatable = true;

			m_accessType = Auxi_Geometry.LimitationByRectangle(rc_limit, out m_rcLimit);
		}

		public Ring_Uni(Form frm, Mover mvr, PointF ptC, float rIn, float rOut, double angleDegree, Color clr) : 
																this(frm, mvr, ptC, rIn, rOut, angleDegree, clr, RectangleF.Empty)
		{
		}

		public sealed override bool ShowCover
		{
			get
			{
				return false;
			}
		}

		public AccessType AccessType
		{
			get
			{
				return m_accessType;
			}
		}

		public RectangleF AreaOfLimit
		{
			get
			{
				return m_rcLimit;
			}
			set
			{
				// The cover holds nodes built from m_rcLimit, so it is rebuilt with the new limit.
				m_accessType = Auxi_Geometry.LimitationByRectangle(value, out m_rcLimit);
				DefineCover();
			}
		}

		public Form ParentForm
		{
			get
			{
				return m_form;
			}
		}

		public Mover Supervisor
		{
			get
			{
				return m_supervisor;
			}
		}

		public Ring_Uni Copy(Form frm, Mover mvr, PointF ptC)
		{
			// The constructor clamps the radii again; CopyInto then adds the settings the
			// constructor lacks.
			return CopyInto(new Ring_Uni(frm, mvr, ptC, this.RadiusInner, this.RadiusOuter, this.Angle_Degree,
																										this.Color, this.AreaOfLimit));
		}

		/// <summary>
		/// Gives a copy the settings of this ring besides those of its constructor; the Copy of a derived class uses it too.
		/// </summary>
		protected T CopyInto<T>(T ring) where T : Ring_Uni
		{
			ring.ParentID = this.ParentID;
			ring.Border_Color = this.Border_Color;
			ring.Border_DashStyle = this.Border_DashStyle;
			ring.Border_Width = this.Border_Width;
			ring.ShowBorder = this.ShowBorder;
			ring.Color_Auxi = this.Color_Auxi;
			ring.ShowLine = this.ShowLine;
			ring.Resizable = this.Resizable;
			ring.Rotatable = this.Rotatable;
			ring.Movable = this.Movable;
			ring.TransparentForMover = this.TransparentForMover;
			return ring;
		}

		public static float MinimumRadiusInner
		{
			get
			{
				return minRadiusInner;
			}
		}

		public static float MinimumWidth
		{
			get
			{
				return minWidth;
			}
		}

		public RectangleF RectAround
		{
			get
			{
				return new RectangleF(m_center.X - m_radiusOuter, m_center.Y - m_radiusOuter, 2 * m_radiusOuter, 2 * m_radiusOuter);
			}
		}

		public PointF Center
		{
			get
			{
				return m_center;
			}
			set
			{
				m_center = value;
				// Every ring node is centered here, so the cover must follow the center; Move
				// relies on this.
				DefineCover();
			}
		}

		public float RadiusInner
		{
			get
			{
				return m_radiusInner;
			}
			set
			{
				// The value is kept between 15 and outer minus 10; with outer 50, a value of 45
				// becomes 40 and 5 becomes 15.
				m_radiusInner = Math.Min(Math.Max(minRadiusInner, value), m_radiusOuter - minWidth);
				DefineCover();
			}
		}

		public float RadiusOuter
		{
			get
			{
				return m_radiusOuter;
			}
			set
			{
				// Only a lower bound applies; with inner 40, a value of 30 gives 50.
				m_radiusOuter = Math.Max(m_radiusInner + minWidth, value);
				DefineCover();
			}
		}

		public float Width
		{
			get
			{
				return m_radiusOuter - m_radiusInner;
			}
			set
			{
				// A width below 10 is ignored rather than clamped; the inner radius stays fixed
				// and only the outer radius changes.
				if (minWidth <= value)
				{
					m_radiusOuter = m_radiusInner + value;
					DefineCover();
				}
			}
		}

		public double Angle
		{
			get
			{
				return m_angle;
			}
			set
			{
				// No DefineCover here, since the cover uses only the center and radii and a turn
				// does not change it.
				m_angle = Auxi_Common.LimitedRadian(value);
			}
		}

		public double Angle_Degree
		{
			get
			{
				return Auxi_Convert.RadianToDegree(m_angle);
			}
			set
			{
				m_angle = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(value));
			}
		}

		public Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

		public Color Border_Color
		{
			get
			{
				return m_penBorder.Color;
			}
			set
			{
				m_penBorder.Color = value;
			}
		}

		public float Border_Width
		{
			get
			{
				return m_penBorder.Width;
			}
			set
			{
				// The width is kept between 1 and maxBorderWidth (3).
				m_penBorder.Width = Math.Min(Math.Max(1.0f, value), maxBorderWidth);
			}
		}

		public DashStyle Border_DashStyle
		{
			get
			{
				return m_penBorder.DashStyle;
			}
			set
			{
				m_penBorder.DashStyle = value;
			}
		}

		public Pen Border_Pen
		{
			get
			{
				return m_penBorder;
			}
			set
			{
				// The given Pen object itself is stored, so the width clamp on the next line also
				// changes the caller's pen.
				m_penBorder = value;
				m_penBorder.Width = Math.Min(Math.Max(1.0f, m_penBorder.Width), maxBorderWidth);
			}
		}

		public bool ShowBorder
		{
			get
			{
				return bShowBorder;
			}
			set
			{
				bShowBorder = value;
			}
		}

		public Pen Pen_Auxi
		{
			get
			{
				return penAuxi;
			}
			set
			{
				penAuxi = value;
			}
		}

		public Color Color_Auxi
		{
			get
			{
				return penAuxi.Color;
			}
			set
			{
				// Changes the current auxiliary pen in place, whereas Pen_Auxi swaps in another
				// pen.
				penAuxi.Color = value;
			}
		}

		public bool ShowLine
		{
			get
			{
				return bShowLine;
			}
			set
			{
				bShowLine = value;
			}
		}

		public bool Resizable
		{
			get
			{
				return bResizable;
			}
			set
			{
				bResizable = value;
				// The border bands in DefineCover depend on this flag.
				DefineCover();
			}
		}

		public bool Rotatable
		{
			get
			{
				return bRotatable;
			}
			set
			{
				bRotatable = value;
			}
		}
		#endregion

		#region Render method

		public void Draw(Graphics grfx)
		{
			// Clips drawing to the limit area; ResetClip at the end also clears any clip the
			// caller had set.
			if  (AreaOfLimit != RectangleF.Empty)
			{
				grfx.SetClip(AreaOfLimit);
			}

			FillArea(grfx);
			if (ShowLine)
			{
				// The line starts on the inner circle and runs Width along m_angle, so it ends on
				// the outer circle.
				Auxi_Drawing.Line(grfx, Auxi_Geometry.PointToPoint(m_center, m_angle, m_radiusInner),
																					m_angle, Width, penAuxi);
			}
			if (bShowBorder)
			{
				Auxi_Drawing.Circle(grfx, Center, RadiusInner, Border_Pen);
				Auxi_Drawing.Circle(grfx, Center, RadiusOuter, Border_Pen);
			}

			grfx.ResetClip();
		}

		public void FillArea(Graphics grfx)
		{
			Auxi_Drawing.FillRing(grfx, m_center, m_radiusInner, m_radiusOuter, m_color);
		}
		#endregion

		#region Methods to undertake REALTIME response
		private void AdjustCursorPosition(PointF pt)
		{
			// Mover tracing is switched off while the cursor jumps and switched back on afterward.
			m_supervisor.MouseTraced = false;

			// Following line code moves the cursor, which will rely on the event of MouseMove for the Parent Form of the object.
			Cursor.Position = m_form.PointToScreen(Point.Round(pt));

			m_supervisor.MouseTraced = true;
		}

		public override void DefineCover()
		{
			// When resizable, each border gets a 6-pixel band; with inner 40 and outer 100 the
			// radii are hole 37, inner border 43, body 97 and outer border 103.
			int extra = bResizable ? 3 : 0;
			CoverNode[] nodes = new CoverNode[8];

			Auxi_Common.Nodes_Rectangle_TransparentAround(nodes, m_rcLimit);
			// The hole node is transparent, so presses inside the hole are not taken by the ring.
			nodes[Node_Hole] = new CoverNode(Node_Hole, Center, RadiusInner - extra, Behaviour.Transparent);
			nodes[Node_Border_Inner] = new CoverNode(Node_Border_Inner, Center, RadiusInner + extra);
			nodes[Node_Body] = new CoverNode(Node_Body, Center, RadiusOuter - extra, Cursors.SizeAll);
			nodes[Node_Border_Outer] = new CoverNode(Node_Border_Outer, Center, RadiusOuter + extra);
			cover = new Cover(nodes);
			cover.SetClearance(false);

			if (!Movable)
			{
				cover[Node_Body].Cursor = Cursors.NoMove2D;
			}
			if (TransparentForMover)
			{
				cover.SetBehaviour(Behaviour.Transparent);
			}
		}

		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			ptPressed = ptMouse;
			if (catcher == MouseButtons.Left)		// only applicable for resizing
			{
				double angle = Auxi_Geometry.Angle(Center, ptMouse);
				if (iNode == Node_Border_Inner)
				{
					// The inner border may travel along the ray through the mouse from radius 15
					// to outer minus 10; the cursor is then snapped onto the current inner circle.
					ptEndIn = Auxi_Geometry.PointToPoint(Center, angle, MinimumRadiusInner);
					ptEndOut = Auxi_Geometry.PointToPoint(Center, angle, RadiusOuter - MinimumWidth);
					ptPressed = Auxi_Geometry.PointToPoint(Center, angle, this.m_radiusInner);
					AdjustCursorPosition(ptPressed);
				}
				else if (iNode == Node_Border_Outer)
				{
					ptEndIn = Auxi_Geometry.PointToPoint(Center, angle, RadiusInner + MinimumWidth);
					// The outer border travels from inner plus 10 out to 4000 along the same kind
					// of ray.
					ptEndOut = Auxi_Geometry.PointToPoint(Center, angle, 4000.0);
					ptPressed = Auxi_Geometry.PointToPoint(Center, angle, this.m_radiusOuter);
					AdjustCursorPosition(ptPressed);
				}
			}
			else if (catcher == MouseButtons.Right)	// only applicable for rotating
			{
				// For a right press, the angle offset is recorded only when the ring is rotatable.
				if (bRotatable)
				{
					double angle = Auxi_Geometry.Angle(Center, ptMouse);
					compensation = Auxi_Common.LimitedRadian(angle - this.Angle);
				}
			}
		}

		public override void Move(int dx, int dy)
		{
			Center = Center + new Size(dx, dy);
		}

		/// <summary>
		///		Move specified node of this object.
		/// </summary>
		/// <param name="iNode">index of the node</param>
		/// <param name="dx">dx in delta of X between traces</param>
		/// <param name="dy">dy in delta of Y between traces</param>
		/// <param name="ptMouse">Mouse location</param>
		/// <param name="catcher">KeyCatcher, which can be MouseButtons.Left or MouseButtons.Right</param>
		/// <returns>If the object is changed as a result, returns true; otherwise returns false</returns>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			bool bNewPoint = false;
			
			if (catcher == MouseButtons.Left)
			{
				if (iNode == Node_Body)
				{
					if (Movable)
					{
						Move(dx, dy);
						bNewPoint = true;
					}
					else
					{
						// A fixed ring sends the cursor back to the press point, so it seems to
						// stay put.
						AdjustCursorPosition(ptPressed);
					}
				}
				else
				{
					// The point is held to the ray segment set in Press, which keeps the new
					// radius inside its limits; with inner limits 15 to 90, a drag to distance 120
					// gives radius 90.
					PointF p = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);

					if (iNode == Node_Border_Inner)
					{
						RadiusInner = Convert.ToSingle(Auxi_Geometry.Distance(Center, p));
					}
					else
					{
						RadiusOuter = Convert.ToSingle(Auxi_Geometry.Distance(Center, p));
					}
					// The cursor follows the clamped point, not the raw mouse.
					AdjustCursorPosition(p);
					bNewPoint = true;
				}
			}
			else if (catcher == MouseButtons.Right)
			{
				if (Rotatable)
				{
					double angle = Auxi_Geometry.Angle(Center, ptMouse);
					// The stored offset is subtracted, so a ring at 0.5 rad pressed at mouse angle
					// 1.0 rad has compensation 0.5 and rotates by exactly as much as the mouse
					// turns.
					Angle = angle - compensation;
					bNewPoint = true;
				}
				else
				{
					AdjustCursorPosition(ptPressed);
				}
			}

			return bNewPoint;
		}
		
		public void IntoRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				// Layout: 0 version, 1 to 2 center, 3 to 4 radii, 5 angle in degrees, 6 to 9 fill
				// ARGB, 10 to 13 limit rectangle, 14 to 19 border pen (ARGB, width, dash), 20 to
				// 25 auxiliary pen, 26 to 33 eight flags; FromRegistry reads it with the same
				// indices.
				regkey.SetValue(nameMain + strAdd, new string[] 
						{
						m_version.ToString(),
						Center.X.ToString(),
						Center.Y.ToString(),
						RadiusInner.ToString(),
						RadiusOuter.ToString(),
						Angle_Degree.ToString(),
						m_color.A.ToString(),
						m_color.R.ToString(),
						m_color.G.ToString(),
						m_color.B.ToString(),
						m_rcLimit.Left.ToString(),
						m_rcLimit.Top.ToString(),
						m_rcLimit.Width.ToString(),
						m_rcLimit.Height.ToString(),

						Border_Color.A.ToString(),
						Border_Color.R.ToString(),
						Border_Color.G.ToString(),
						Border_Color.B.ToString(),
						m_penBorder.Width.ToString(),
						((int)m_penBorder.DashStyle).ToString(),

						Color_Auxi.A.ToString(),
						Color_Auxi.R.ToString(),
						Color_Auxi.G.ToString(),
						Color_Auxi.B.ToString(),
						penAuxi.Width.ToString(),
						((int)penAuxi.DashStyle).ToString(),

						ShowBorder.ToString(),
						ShowLine.ToString(),
						Resizable.ToString(),
						Rotatable.ToString(),
						Movable.ToString(),
						Visible.ToString(),
						VisibleAsMember.ToString(),
						TransparentForMover.ToString()
					}, RegistryValueKind.MultiString);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns null when form or mover is null, the value is missing, the count is not 34, the
		/// version is not 823, or any parse throws.
		/// </summary>
		public static Ring_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
		{
			try
			{
				string[] values = (string[])regkey.GetValue(nameMain + strAdd);

				if (frm != null && mvr != null && values != null && values.Length == 34 &&
																			Convert.ToInt32(values[0]) == 823)
				{
					Ring_Uni ring = new Ring_Uni(frm, mvr, Auxi_Convert.ToPointF(values, 1),
								Convert.ToSingle(values[3]), Convert.ToSingle(values[4]),
								Convert.ToDouble(values[5]), Auxi_Convert.ToColor(values, 6),
								Auxi_Convert.ToRectangleF(values, 10));
					if (ring != null)
					{
						// Goes through the Border_Pen setter, so the stored width is clamped to 1
						// to 3 again.
						ring.Border_Pen = Auxi_Convert.ToPen(values, 14);
						ring.Pen_Auxi = Auxi_Convert.ToPen(values, 20);

						ring.ShowBorder = Convert.ToBoolean(values[26]);
						ring.ShowLine = Convert.ToBoolean(values[27]);
						// The Resizable setter rebuilds the cover using the restored flag.
						ring.Resizable = Convert.ToBoolean(values[28]);
						ring.Rotatable = Convert.ToBoolean(values[29]);
						ring.Movable = Convert.ToBoolean(values[30]);
						ring.Visible = Convert.ToBoolean(values[31]);
						ring.VisibleAsMember = Convert.ToBoolean(values[32]);
						ring.TransparentForMover = Convert.ToBoolean(values[33]);
					}
					return ring;
				}
				else
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
		}
		#endregion
	}
}

/*
 * Draws a ring sector (an annular arc) between an inner and an outer radius, from a head angle
 * through a signed sweep, and lets a Mover reshape it by its nodes. DefineCover builds the grab
 * nodes: two end segments, transparent areas beyond the ends, a transparent hole, inner and outer
 * border rings and the body. Press must come before the matching MoveNode calls, because it stores
 * the pressed point and the limits those calls use. For the head or tail, it sets a trail arc and
 * two triangles that stop the end from jumping across the gap. For a border, it sets a radial
 * segment. MoveNode changes angles or radii and puts the cursor back on the allowed point through
 * AdjustCursorPosition. IntoRegistry and FromRegistry store and restore the state as a 17-string
 * value tagged with 823.
 */
#region Using directives

using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using MoveGraphLibrary;

#endregion

namespace UserDrivenApplications
{
	/// <summary>
	/// Part of the plane around an arc: on its plus side, on its minus side, or outside it.
	/// </summary>
	enum SpecArea { Plus, Minus, Outside }

	/// <summary>
	/// Angles are kept in radians, and angleArc is signed: a positive value runs counterclockwise
	/// from angleHead, and the tail always lies at angleHead + angleArc.
	/// </summary>
	public class Arc : GraphicalObject
	{
		//////////////////////////////////////////// Properties
		private int m_version = 823;
		private Form m_form;
		private TabPage m_tabpage;
		/// <summary>
		/// Its MouseTraced flag is switched off around every programmatic cursor jump.
		/// </summary>
		private Mover m_supervisor;
		private PointF m_center; 
		private float rInner;
		private float rOuter;
		/// <summary>
		/// Distance from the center to the point where the head or tail was pressed; it is the
		/// radius of the trail circle that NearestPointOnTrail projects onto.
		/// </summary>
		private double rCursor;
		private double angleHead;
		private double angleArc;
		private double compensation;	// for enabling angle rotation instead of Node_Body
		/// <summary>
		/// MoveNode recomputes angleArc from the moving head to this angle, so the tail stays put
		/// while the head is dragged.
		/// </summary>
		private double angleFixedTail;	// fixed during Node_Head drag

		private SpecArea curArea;
		/// <summary>
		/// Two triangles from the center on each side of a divider ray, set by SetTriangles;
		/// InsideArea uses them to catch a drag that crosses the forbidden gap.
		/// </summary>
		private PointF[] areaPlus = new PointF[3];
		private PointF[] areaMinus = new PointF[3];
		private SolidBrush m_brush;

		private bool bChangeableWidth;
		private bool bMovableHead;
		private bool bMovableTail;
		private bool bRotatable;

		/// <summary>
		/// Ends of the radial segment along which a border drag may move, set in Press.
		/// </summary>
		private PointF ptEndIn;
		private PointF ptEndOut;
		private PointF ptPressed;

		// supervisor for displacenin of Nodes, so that cursor ALWAYS on them
		private CircularDirection m_direction;	// disallowing against-direction drag of Heads above 360 degree
		/// <summary>
		/// Start angle and signed sweep of the trail arc for the dragged end, set in Press.
		/// </summary>
		private double m_angleTrail_Head;
		private double m_angleTrail_Arc;
		private double maxTrailAngle_module;	// lower identification for both Heads' angle
		/// <summary>
		/// Clamping limits: inner radius at least 15, ring width at least 10, sweep magnitude
		/// between 10 and 350 degrees.
		/// </summary>
		private float minRadiusInner = 15;		// special visible size ... just because of availability of minimum inner-area where origin point be inside
		private float minWidth = 10;			// special visible width
		private double minDegree_Arc = 10;
		private double maxDegree_Arc = 350;

		// specific nodes of Cover object
		public static int Node_Head = 0;
		public static int Node_Tail = Node_Head + 1;
		// 2
		// 3
		public static int Node_Hole = Node_Tail + 3;
		public static int Node_InnerBorder = Node_Hole + 1;
		public static int Node_Body = Node_InnerBorder + 1;
		public static int Node_OuterBorder = Node_Body + 1;

		//////////////////////////////////////////// Constructor
		public Arc(Form frm, Mover mvr, PointF ptC, float rIn, float rOut, double angleHead_Degree, double angleArc_Degree, Color clr)
		{
			m_form = frm;
			m_supervisor = mvr;
			// 350 - 10 = 340 degrees, the sweep of the trail an end may travel.
			maxTrailAngle_module = Auxi_Convert.DegreeToRadian(maxDegree_Arc - minDegree_Arc);	// maximum possible amount of angle availble on trail for drag of each Nodes 

			m_center = ptC;
			// Example: rIn 5 and rOut 12 give rInner 15 and rOuter 25.
			rInner = Math.Max(rIn, minRadiusInner);
			rOuter = Math.Max(rOut, rInner + minWidth);
			angleHead = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(angleHead_Degree));
			// The sign of the sweep picks the direction, and its magnitude is clamped to 10..350.
			// Examples: 400 gives 350, -5 gives -10, and 0 counts as counterclockwise and gives
			// 10.
			if (angleArc_Degree >= 0)
			{	// Anti-Clockwise
				angleArc_Degree = Math.Min(Math.Max(minDegree_Arc, angleArc_Degree), maxDegree_Arc);
			}
			else
			{	// Clockwise
				angleArc_Degree = Math.Min(Math.Max(-maxDegree_Arc, angleArc_Degree), -minDegree_Arc);
			}
			angleArc = Auxi_Convert.DegreeToRadian(angleArc_Degree);
			// The direction is fixed here; later drags of the head or tail keep it and only change
			// the magnitude.
			m_direction = ( angleArc > 0 ) ? ( CircularDirection.Counterclockwise ) : ( CircularDirection.Clockwise );

			m_brush = new SolidBrush(clr);

			bChangeableWidth = true;
			bMovableHead = true;
			bMovableTail = true;
			bRotatable = true;
		}

		//////////////////////////////////////////// Properties
		public TabPage TabPage
		{
			get { return m_tabpage; }
			set { m_tabpage = value; }
		}

		/// <summary>
		/// Builds through the constructor at a new center, so the radii and angles pass the same
		/// clamping again; the flags are copied afterward.
		/// </summary>
		public Arc Copy (Form frm, Mover mvr, PointF ptC)
		{
			Arc arcOut = new Arc (frm, mvr, ptC, rInner, rOuter, Auxi_Convert.RadianToDegree(angleHead), Auxi_Convert.RadianToDegree(angleArc), Color);
			arcOut.ChangeableWidth = ChangeableWidth;
			arcOut.MovableHead = MovableHead;
			arcOut.MovableTail = MovableTail;
			arcOut.Rotatable = Rotatable;
			arcOut.Movable = Movable;
			arcOut.TransparentForMover = TransparentForMover;
			return arcOut;
		}

		public RectangleF RectAround
		{
			// Union of the bounds of the outer and the inner arc over the same angles.
			get { return RectangleF.Union(Auxi_Geometry.RectangleAroundArc(m_center, rOuter, angleHead, angleArc), Auxi_Geometry.RectangleAroundArc(m_center, rInner, angleHead, angleArc)); }
		}

		public PointF Center
		{
			get { return m_center; }
			set {	m_center = value;
					DefineCover();	}
		}

		public float RadiusInner
		{
			get { return rInner; }
			// Out-of-range values are silently ignored; for example, with rOuter 60 only 15..50 is
			// accepted.
			set {	if ((minRadiusInner <= value) && (value <= rOuter - minWidth))
					{	rInner = value;
						DefineCover();	}	}
		}

		public float RadiusOuter
		{
			get { return rOuter; }
			set {	if (rInner + minWidth <= value)
					{	rOuter = value;
						DefineCover();	}	}
		}

		public float Width
		{
			get { return (rOuter - rInner); }
			// Keeps rInner and moves rOuter, so the ring grows outward.
			set {	if (minWidth <= value)
					{	rOuter = rInner + value;
						DefineCover();	}	}
		}

		public double Angle_Head
		{
			get { return angleHead; }
		}

		public double Angle_Arc
		{
			get { return angleArc; }
		}
	
		/// <summary>
		/// Reads and writes the color of the brush that Draw fills with.
		/// </summary>
		public Color Color
		{
			get { return m_brush.Color; }
			set { m_brush.Color = value; }
		}

		/// <summary>
		/// Valid only after Press on a border node; these are the ends of the radial drag segment.
		/// </summary>
		public PointF MouseWay_InnerPoint
		{
			get { return ptEndIn; }
		}

		public PointF MouseWay_OuterPoint
		{
			get { return ptEndOut; }
		}

		/// <summary>
		/// These flag setters rebuild the cover because they change node shapes. Rotatable does
		/// not, since it only affects right-button drags.
		/// </summary>
		public bool ChangeableWidth
		{
			get { return bChangeableWidth; }
			set {	bChangeableWidth = value;
					DefineCover();	}
		}

		public bool MovableHead
		{
			get { return bMovableHead; }
			set {	bMovableHead = value;
					DefineCover();	}
		}

		public bool MovableTail
		{
			get { return bMovableTail; }
			set {	bMovableTail = value;
					DefineCover();	}
		}

		public bool Rotatable
		{
			get { return bRotatable; }
			set { bRotatable = value; }
		}

		//////////////////////////////////////////// Methods
		public void Draw(Graphics grfx)
		{
			GraphicsPath gp1 = new GraphicsPath();
			// GDI+ measures angles clockwise in degrees because y grows downward, so the
			// counterclockwise radians are negated.
			float fSA = -(float)Auxi_Convert.RadianToDegree(angleHead);
			float fSW = -(float)Auxi_Convert.RadianToDegree(angleArc);

			// Goes along the inner arc from head to tail, then back along the outer arc from tail
			// to head, which closes the ring sector.
			gp1.AddArc(new RectangleF(m_center.X - rInner, m_center.Y - rInner, 2*rInner, 2*rInner), fSA, fSW);
			gp1.AddArc(new RectangleF(m_center.X - rOuter, m_center.Y - rOuter, 2*rOuter, 2*rOuter), fSA + fSW, -fSW);

			grfx.FillPath(m_brush, gp1);
			gp1.Reset();
		}

		//{823 + supervisor for displacenin of Nodes}
		private void AdjustCursorPosition (PointF pt)
		{
			// Tracing is off while the cursor is set, then back on. The point is in client
			// coordinates of the tab page if one is set, otherwise of the form.
			m_supervisor.MouseTraced = false;
			if ( m_tabpage != null) { Cursor.Position = m_tabpage.PointToScreen (Point.Round(pt)); }
			else { Cursor.Position = m_form.PointToScreen (Point.Round(pt));}
			m_supervisor.MouseTraced = true;
		}

		public override void DefineCover()
		{
			CoverNode[] nodes = new CoverNode[Node_OuterBorder + 1];
			double angleTail = angleHead + angleArc;

			// A movable end is a segment of width 3 along its ray from inner to outer radius.
			// Otherwise a node with only its index keeps the numbering intact.
			if (bMovableHead)
				nodes[Node_Head] = new CoverNode(Node_Head, Auxi_Geometry.PointToPoint(m_center, angleHead, rInner), Auxi_Geometry.PointToPoint(m_center, angleHead, rOuter), 3);
			else
				nodes[Node_Head] = new CoverNode(Node_Head);

			if (bMovableTail)
				nodes[Node_Tail] = new CoverNode(Node_Tail, Auxi_Geometry.PointToPoint(m_center, angleTail, rInner), Auxi_Geometry.PointToPoint(m_center, angleTail, rOuter), 3);
			else
				nodes[Node_Tail] = new CoverNode(Node_Tail);

			double fS;
			PointF ptCurrent, ptMovedBack;
			double angleMin, angleMax;
			PointF[] area1; PointF[] area2; double angleExceed;

			// For sweeps up to 180 degrees, there is one quadrilateral beyond each end, reaching
			// rOuter + 3. For larger sweeps, a single wedge covers the gap between the ends.
			if (Math.Abs(angleArc) <= Math.PI)
			{
				if (angleArc >= 0)
				{	// Anti-Clockwise
					angleMax = angleTail;
					angleMin = angleHead;
				}
				else
				{	// Clockwise
					angleMin = angleTail;
					angleMax = angleHead;
				}
				fS = rOuter + 3;

				ptCurrent = Auxi_Geometry.PointToPoint (m_center, angleMax, fS);
				ptMovedBack = Auxi_Geometry.PointToPoint (ptCurrent, angleMax+Math.PI/2, fS);	// 90 Degree
				area1 = new PointF[4] {	ptCurrent, ptMovedBack,
										Auxi_Geometry.PointToPoint(m_center, angleMax+Math.PI*3/4, fS*Math.Sqrt(2)),	// 45 of 45 Ex
										Auxi_Geometry.PointToPoint(m_center, angleMax-Math.PI, fS)};	// 90 Ex

				ptCurrent = Auxi_Geometry.PointToPoint (m_center, angleMin, fS);
				area2 = new PointF[4] {	ptCurrent,
										Auxi_Geometry.PointToPoint(m_center, angleMin-Math.PI, fS),	// 90 Ex
										Auxi_Geometry.PointToPoint(m_center, angleMin-Math.PI*3/4, fS*Math.Sqrt(2)),	// 45 of 45 Ex
										Auxi_Geometry.PointToPoint(ptCurrent, angleMin-Math.PI/2, fS)};	// ptMovedBack...
			}
			else
			{
				if (angleArc > 0)
				{	// Anti-Clockwise
					// The signed missing part of the circle: a sweep of 270 degrees gives -90, so
					// the wedge runs 90 degrees clockwise from the head.
					angleExceed = angleArc - 2*Math.PI;
				}
				else
				{	// Clockwise
					angleExceed = angleArc + 2*Math.PI;
				}
				fS = (rOuter + 5) * Math.Sqrt(2);

				area1 = new PointF[4] {	m_center,
										Auxi_Geometry.PointToPoint(m_center, angleHead, fS),
										Auxi_Geometry.PointToPoint(m_center, angleHead + angleExceed / 2, fS),
										Auxi_Geometry.PointToPoint(m_center, angleHead + angleExceed, fS)};
				area2 = null;
			}

			nodes[Node_Tail + 1] = new CoverNode(Node_Tail+1, area1, Behaviour.Transparent);
			// Node 3 is an index-only node when the large-sweep case produced a single area.
			nodes[Node_Tail + 2] = ( area2 == null ) ?(new CoverNode(Node_Tail+2)) :(new CoverNode(Node_Tail+2, area2, Behaviour.Transparent));

			int iMargin;
			// With a margin of 3, each radius gets a 6-pixel band to grab. With 0, the inner
			// border ring between the hole and rInner has no width.
			if (bChangeableWidth)
				iMargin = 3;
			else
				iMargin = 0;

			nodes[Node_Hole] = new CoverNode(Node_Hole, m_center, rInner - iMargin, Behaviour.Transparent);
			nodes[Node_InnerBorder] = new CoverNode(Node_InnerBorder, m_center, rInner + iMargin);
			nodes[Node_Body] = new CoverNode(Node_Body, m_center, rOuter - iMargin, Cursors.SizeAll);
			nodes[Node_OuterBorder] = new CoverNode(Node_OuterBorder, m_center, rOuter + iMargin);

			if (!Movable)
			{
				// A fixed body still shows a cursor, but one that signals it cannot move.
				nodes[Node_Body].Cursor = Cursors.NoMove2D;
			}

			cover = new Cover(nodes);
			cover.SetClearance(false);
			if (TransparentForMover)
			{
				cover.SetBehaviour(Behaviour.Transparent);
			}
		}

		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			if (catcher == MouseButtons.Left)
			{
				// Head or tail: the press point is snapped onto the end segment, and its distance
				// becomes the trail radius.
				if (iNode <= Node_Tail)
				{
					double queryAngle;
					if (iNode == Node_Head)
						queryAngle = angleHead;
					else
						queryAngle = angleHead + angleArc;
					ptPressed = Auxi_Geometry.Segment_NearestPoint (ptMouse, Auxi_Geometry.PointToPoint(m_center, queryAngle, rInner), Auxi_Geometry.PointToPoint(m_center, queryAngle, rOuter));
					rCursor = Auxi_Geometry.Distance(m_center, ptPressed);
					AdjustCursorPosition (ptPressed);

					// 360 - 350 = 10 degrees, the smallest gap between head and tail; the divider
					// ray sits in the middle of the gap, 5 degrees from the fixed end.
					double maxAngle_Other = Auxi_Convert.DegreeToRadian(360 - maxDegree_Arc);
					double halfMaxAngle = maxAngle_Other / 2;
					double angleDivider;
					if (iNode == Node_Head)
					{
						angleFixedTail = angleHead + angleArc;
						// Example for a counterclockwise head drag with the tail at 90 degrees:
						// the trail starts at 100 and sweeps 340 to 80, and the divider is at 95.
						// This keeps the sweep within 10..350.
						if (m_direction == CircularDirection.Counterclockwise)
						{
							m_angleTrail_Head = Auxi_Common.LimitedRadian (angleFixedTail + maxAngle_Other);
							m_angleTrail_Arc = maxTrailAngle_module;
							angleDivider = Auxi_Common.LimitedRadian (angleFixedTail + halfMaxAngle);
						}
						else
						{
							m_angleTrail_Head = Auxi_Common.LimitedRadian (angleFixedTail - maxAngle_Other);
							m_angleTrail_Arc = -maxTrailAngle_module;
							angleDivider = Auxi_Common.LimitedRadian (angleFixedTail - halfMaxAngle);
						}
					}
					else
					{
						if (m_direction == CircularDirection.Counterclockwise)
						{
							m_angleTrail_Head = Auxi_Common.LimitedRadian (angleHead - maxAngle_Other);
							m_angleTrail_Arc = -maxTrailAngle_module;
							angleDivider = Auxi_Common.LimitedRadian (angleHead - halfMaxAngle);
						}
						else
						{
							m_angleTrail_Head = Auxi_Common.LimitedRadian (angleHead + maxAngle_Other);
							m_angleTrail_Arc = maxTrailAngle_module;
							angleDivider = Auxi_Common.LimitedRadian (angleHead + halfMaxAngle);
						}
					}
					// The triangles are built around the divider, and the starting side is
					// recorded.
					SetTriangles (angleDivider);
					curArea = InsideArea (ptPressed);
				}
				else
				{
					ptPressed = ptMouse;
					double angle = Auxi_Geometry.Angle(Center, ptMouse);
					// Inner border: the segment runs from radius 15 to rOuter - 10 along the
					// pressed ray, and the cursor jumps onto the current inner circle.
					if (iNode == Node_InnerBorder)
					{
						ptEndIn = Auxi_Geometry.PointToPoint (m_center, angle, minRadiusInner);
						ptEndOut = Auxi_Geometry.PointToPoint (m_center, angle, rOuter - minWidth);
						PointF ptViolating = Auxi_Geometry.PointToPoint(m_center, angle, rInner);
						AdjustCursorPosition (ptViolating);
						ptPressed = ptViolating;
					}
					else if (iNode == Node_OuterBorder)
					{
						ptEndIn = Auxi_Geometry.PointToPoint (m_center, angle, rInner + minWidth);
						// The outer border has no upper limit other than the 4000 far end of the
						// segment.
						ptEndOut = Auxi_Geometry.PointToPoint (m_center, angle, 4000);
						PointF ptViolating = Auxi_Geometry.PointToPoint(m_center, angle, rOuter);
						AdjustCursorPosition (ptViolating);
						ptPressed = ptViolating;
					}
				}
			}
			else if (catcher == MouseButtons.Right)
			{	// for enabling of angle-rotation
				ptPressed = ptMouse;
				if (bRotatable)
				{
					double angle = Auxi_Geometry.Angle (Center, ptMouse);
					// Example: a press at 70 degrees with the head at 30 stores 40, so a cursor at
					// 100 later puts the head at 60.
					compensation = Auxi_Common.LimitedRadian (angle - angleHead);
				}
			}
		}

		/// <summary>
		/// Each triangle has legs of 4000 from the center. Plus spans from the divider to 90
		/// degrees past it, and Minus spans from 90 degrees before it to the divider.
		/// </summary>
		private void SetTriangles (double angleDivider)
		{
			areaPlus[0] = m_center;
			areaPlus[1] = Auxi_Geometry.PointToPoint(m_center, angleDivider, 4000);
			areaPlus[2] = Auxi_Geometry.PointToPoint(m_center, angleDivider + Math.PI/2, 4000);

			areaMinus[0] = m_center;
			areaMinus[1] = Auxi_Geometry.PointToPoint(m_center, angleDivider, 4000);
			areaMinus[2] = Auxi_Geometry.PointToPoint(m_center, angleDivider - Math.PI/2, 4000);
		}

		private SpecArea InsideArea(PointF pt)
		{
			// Plus is tested first, so a point in both counts as Plus.
			if (Auxi_Geometry.Point_InsideConvexPolygon(pt, areaPlus))
				return SpecArea.Plus;
			else if (Auxi_Geometry.Point_InsideConvexPolygon(pt, areaMinus))
				return SpecArea.Minus;
			else
				return SpecArea.Outside;
		}

		public override void Move(int dx, int dy)
		{
			// Only the center shifts; the radii and angles stay.
			m_center += new Size(dx, dy);
		}

		public PointF NearestPointOnTrail(PointF pt)
		{
			PointF ptNearest, ptProjected_OnCircle;
			PointOfSegment placeOnArc;
			double angleHead_Deg = Auxi_Convert.RadianToDegree(m_angleTrail_Head);
			double angleRange_Deg = Auxi_Convert.RadianToDegree(m_angleTrail_Arc);
			// The trail is given in degrees, and the arc is taken at radius rCursor.
			Auxi_Geometry.Distance_PointArc(pt, m_center, (float)rCursor, angleHead_Deg, angleRange_Deg, out ptProjected_OnCircle, out placeOnArc, out ptNearest);

			return ptNearest;
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			bool moveConfirmed = false;
			if (catcher == MouseButtons.Left)
			{
				// direction of drag
				if (iNode == Node_Head)
				{	// {supervisor for displacenin of Node_Head}
					PointF ptNearest = NearestPointOnTrail (ptMouse);

					SpecArea area = InsideArea (ptNearest);
					// A direct switch between Plus and Minus means the nearest trail point jumped
					// from one trail end to the other across the gap. The head stays where it is,
					// and the cursor is put back on it.
					if (((curArea == SpecArea.Plus) && (area == SpecArea.Minus)) || ((curArea == SpecArea.Minus) && (area == SpecArea.Plus)))
					{
						ptNearest = Auxi_Geometry.PointToPoint(m_center, angleHead, rCursor);
						moveConfirmed = false;
					}
					else
					{
						angleHead = Auxi_Geometry.Angle(m_center, ptNearest);
						// The sweep is recomputed from the new head to the fixed tail in the fixed
						// direction.
						angleArc = Auxi_Geometry.ArcAngle (angleHead, angleFixedTail, m_direction);
						curArea = area;
						moveConfirmed = true;
					}
					AdjustCursorPosition (ptNearest);
				}
				else if (iNode == Node_Tail)
				{	// {supervisor for displacenin of Node_Tail}
					PointF ptNearest = NearestPointOnTrail (ptMouse);

					SpecArea area = InsideArea (ptNearest);
					// Same rule for the tail, but here the head stays and only the sweep changes.
					if (((curArea == SpecArea.Plus) && (area == SpecArea.Minus)) || ((curArea == SpecArea.Minus) && (area == SpecArea.Plus)))
					{
						ptNearest = Auxi_Geometry.PointToPoint(m_center, angleHead+angleArc, rCursor);
						moveConfirmed = false;
					}
					else
					{
						double angleTail = Auxi_Geometry.Angle(m_center, ptNearest);
						angleArc = Auxi_Geometry.ArcAngle (angleHead, angleTail, m_direction);
						curArea = area;
						moveConfirmed = true;
					}
					AdjustCursorPosition (ptNearest);
				}
				else if (iNode == Node_Body)
				{
					if (Movable)
					{
						Move (dx, dy);
						moveConfirmed = true;
					}
					else
					{
						// A fixed body returns false and pulls the cursor back to the press point.
						AdjustCursorPosition (ptPressed);
					}
				}
				else	// if : inner or outer border
				{
					// {supervisor for displacenin of relevant Node}
					PointF ptNearest = Auxi_Geometry.Segment_NearestPoint (ptMouse, ptEndIn, ptEndOut);
					// At an end of the way the distance can miss the limit by a rounding error, and the setters ignore such a value.
					float radius = System.Convert.ToSingle (Auxi_Geometry.Distance (Center, ptNearest));
					// The clamp keeps the value within the setter's range; for the inner border
					// that is 15..rOuter-10.
					if (iNode == Node_InnerBorder)
						RadiusInner = Math.Min (Math.Max (minRadiusInner, radius), rOuter - minWidth);
					else
						RadiusOuter = Math.Max (rInner + minWidth, radius);
					AdjustCursorPosition (ptNearest);
					moveConfirmed = true;
				}
			}
			else
			{	// for enabling of angle-rotation instead of Node_Body
				if (catcher == MouseButtons.Right)
				{
					if (Rotatable)
					{
						double angle = Auxi_Geometry.Angle (m_center, ptMouse);
						// Only the head angle changes, and angleArc is kept, so the whole arc
						// turns with the cursor.
						angleHead = angle - compensation;
						moveConfirmed = true;
					}
					else
					{	// avoiding from user to displace Node_Body -> keeping old place of cursor...
						AdjustCursorPosition (ptPressed);
					}
				}
			}

			// False when the drag was blocked or not applied.
			return moveConfirmed;
		}

		public void IntoRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				// Stored in this order: version, center X and Y, both radii, both angles in
				// radians, the ARGB color bytes, then six flags. Any exception is swallowed and
				// nothing is written.
				regkey.SetValue (nameMain + strAdd, new string[] {	m_version.ToString(), m_center.X.ToString(), m_center.Y.ToString(), rInner.ToString(), rOuter.ToString(),
																	angleHead.ToString(), angleArc.ToString(), Color.A.ToString(), Color.R.ToString(), Color.G.ToString(), Color.B.ToString(),
																	bChangeableWidth.ToString(), bMovableHead.ToString(), bMovableTail.ToString(), bRotatable.ToString(), Movable.ToString(), TransparentForMover.ToString()}, RegistryValueKind.MultiString);
			}
			catch
			{}
		}

		public static Arc FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
		{
			try
			{
				string[] strValue = (string[]) regkey.GetValue(nameMain + strAdd);
				// Returns null unless both the form and the mover are given, the value has exactly
				// 17 entries and its version is 823. Any parse failure also returns null.
				if ((frm != null) && (mvr != null) && (strValue != null) && (strValue.Length == 17) && (Convert.ToInt32(strValue[0]) == 823))
				{
					// The stored radians are turned back into degrees for the constructor, which
					// clamps them again.
					Arc arcOut = new Arc (frm, mvr, Auxi_Convert.ToPointF(strValue, 1), Convert.ToSingle(strValue[3]), Convert.ToSingle(strValue[4]), Auxi_Convert.RadianToDegree(Convert.ToDouble(strValue[5])), Auxi_Convert.RadianToDegree(Convert.ToDouble(strValue[6])), Auxi_Convert.ToColor(strValue, 7));
					if (arcOut != null)
					{
						arcOut.ChangeableWidth = Convert.ToBoolean(strValue[11]);
						arcOut.MovableHead = Convert.ToBoolean(strValue[12]);
						arcOut.MovableTail = Convert.ToBoolean(strValue[13]);
						arcOut.Rotatable = Convert.ToBoolean(strValue[14]);
						arcOut.Movable = Convert.ToBoolean(strValue[15]);
						arcOut.TransparentForMover = Convert.ToBoolean(strValue[16]);
					}
					return arcOut;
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
		/// <summary>
		/// Joined with strAdd to form the registry value name, so several arcs can share one key.
		/// </summary>
		private const string nameMain = ("Arc_");		
	}
}

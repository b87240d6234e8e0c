/*
 * Implements a draggable, rotatable straight line that is drawn as a long segment centred on a
 * rotation centre, so it reaches across an ordinary form like an unbounded line. The end-points
 * ptA and ptB sit symmetrically around ptRotCenter, and the Angle, RotationCenter and
 * SetPointAngle setters rebuild both ends from the centre and the angle, then rebuild the cover.
 * The supervising Mover calls Press first: Press snaps the cursor onto the line and, for the right
 * button, records an angular offset. MoveNode then translates the line on a left drag or rotates
 * it on a right drag, and Release can re-centre it on its visible part. All settings round-trip
 * through a 22-field registry multi-string value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	public class Line_Infinite_Uni : GraphicalObject
	{
		#region [  Member Variables  ]

		// name
		private const string nameMain = "Line_Infinite_Uni_";

		// necessary reference
		private Form m_form;		// the reference of parent form
		private Mover m_supervisor;	// the supervisor of this element

		// geometry
		private static float lenHalf = 4000f;	// the half-length of line
		private PointF ptA;				// end-point 1
		private PointF ptRotCenter;		// rotation center
		private PointF ptB;				// end-point 2
		/// <summary>
		/// The line point caught by Press; MoveNode puts the cursor back here when moving or
		/// rotating is disabled.
		/// </summary>
		private PointF ptPressed;
		private bool bUpdateCenter = false;	// update rotation center by middle of visible segment

		/// <summary>
		/// Set by Press: the angle from the centre to the caught point minus the line angle, so
		/// rotation starts without a jump; pressing on the B side gives 0, pressing on the A side
		/// gives about π, as limited by LimitedRadian.
		/// </summary>
		private double compensation;	// compensation value for roation on each angle

		// appearance
		private Pen m_pen;				// pen for the line

		// scope
		public static int Node_Body = 4;
		private AccessType m_accessType;
		/// <summary>
		/// Empty means no limiting area; Draw and RotationCenterAsMiddleOfVisible test for
		/// RectangleF.Empty.
		/// </summary>
		private RectangleF m_rcLimit = RectangleF.Empty;
		# endregion

		# region [  Public Member Variable  ]

		// version
		private int m_version = 823;
		// behavior
		private bool bRotatable = true;
		private bool bShowCenter = true;
		/// <summary>
		/// Upper bound for the pen width; MaximumWidth accepts only values from 3 to 6.
		/// </summary>
		private float maxWidth = 6f;
		#endregion

		# region [  Public Member Function  ]

		/// <summary>
		/// For LineDir.Hor, A is left of B; for any other direction the line is vertical with A at
		/// the smaller Y.
		/// </summary>
		public Line_Infinite_Uni(Form frm, Mover mvr, PointF pt, LineDir dirLine, Pen pn, RectangleF rc_limit)
		{
			m_form = frm;
			m_supervisor = mvr;
			ptRotCenter = pt;
			if (dirLine == LineDir.Hor)
			{
				ptA = new PointF(ptRotCenter.X - lenHalf, ptRotCenter.Y);
				ptB = new PointF(ptRotCenter.X + lenHalf, ptRotCenter.Y);
			}
			else
			{
				ptA = new PointF(ptRotCenter.X, ptRotCenter.Y - lenHalf);
				ptB = new PointF(ptRotCenter.X, ptRotCenter.Y + lenHalf);
			}
			m_pen = pn;
			m_accessType = Auxi_Geometry.LimitationByRectangle(rc_limit, out m_rcLimit);
		}
		/// <summary>
		/// The centre is the midpoint of pt0 and pt1, and B is placed along the pt0→pt1 direction,
		/// so B lies on pt1's side.
		/// </summary>
		public Line_Infinite_Uni(Form frm, Mover mvr, PointF pt0, PointF pt1, Pen pn, RectangleF rc_limit)
		{
				m_form = frm;
			m_supervisor = mvr;
			ptRotCenter = Auxi_Geometry.Middle(pt0, pt1);	// initial center is middle of the 2 points
			double angle = Auxi_Geometry.Angle(pt0, pt1);
			ptB = Auxi_Geometry.PointToPoint(ptRotCenter, angle, lenHalf);
			ptA = Auxi_Geometry.PointToPoint(ptRotCenter, angle + Math.PI, lenHalf);
			m_pen = pn;
			m_accessType = Auxi_Geometry.LimitationByRectangle(rc_limit, out m_rcLimit);
		}
		/// <summary>
		/// B lies at the given angle from pt, A at the opposite angle.
		/// </summary>
		public Line_Infinite_Uni(Form frm, Mover mvr, PointF pt, double angleDegree, Pen pn, RectangleF rc_limit)
		{
			m_form = frm;
			m_supervisor = mvr;
			ptRotCenter = pt;	// initial center is the point of [PointF]
			double angleRadian = Auxi_Convert.DegreeToRadian(angleDegree);
			ptB = Auxi_Geometry.PointToPoint(ptRotCenter, angleRadian, lenHalf);
			ptA = Auxi_Geometry.PointToPoint(ptRotCenter, angleRadian + Math.PI, lenHalf);
			m_pen = pn;
			m_accessType = Auxi_Geometry.LimitationByRectangle(rc_limit, out m_rcLimit);
		}
		/// <summary>
		/// These overloads pass RectangleF.Empty, which means the line has no limiting area.
		/// </summary>
		public Line_Infinite_Uni(Form frm, Mover mvr, PointF pt, LineDir dirLine, Pen pn) : this(frm, mvr, pt, dirLine, pn, RectangleF.Empty) {}
		public Line_Infinite_Uni(Form frm, Mover mvr, PointF pt0, PointF pt1, Pen pn) : this(frm, mvr, pt0, pt1, pn, RectangleF.Empty) {}
		public Line_Infinite_Uni(Form frm, Mover mvr, PointF pt, double angleDegree, Pen pn) : this(frm, mvr, pt, angleDegree, pn, RectangleF.Empty) {}

		public sealed override bool ShowCover {
			get {
				return false;
			}
		}
		public AccessType AccessType {
			get {
				return m_accessType;
			}
		}
		public RectangleF AreaOfLimit {
			get {
				return m_rcLimit;
			}
			set {
				// Re-derives the access type from the new rectangle and rebuilds the cover so the
				// surrounding nodes match it.
				m_accessType = Auxi_Geometry.LimitationByRectangle(value, out m_rcLimit);
				this.DefineCover();
			}
		}
		public Form ParentForm {
			get {
				return m_form;
			}
		}
		public Mover Supervisor {
			get {
				return m_supervisor;
			}
		}
		/// <summary>
		/// The copy is built from the same angle and limit but a new centre. It receives this
		/// line's own Pen object, so colour, width and dash changes made through either line show
		/// on both.
		/// </summary>
		public Line_Infinite_Uni Copy(PointF ptC)
		{
			Line_Infinite_Uni l = new Line_Infinite_Uni(m_form, m_supervisor, ptC, this.Angle_Degree, this.Pen, this.AreaOfLimit);
			l.ParentID = this.ParentID;
			l.ShowCenter = this.ShowCenter;
			l.UpdateCenter = this.UpdateCenter;
			l.MaximumWidth = this.MaximumWidth;
			l.Movable = this.Movable;
			l.Rotatable = this.Rotatable;
			l.TransparentForMover = this.TransparentForMover;
			return l;
		}
		public Line_Infinite_Uni Copy()
		{
			return this.Copy(this.ptRotCenter);
		}
		public PointF Point_A {
			get {
				return ptA;
			}
		}
		public PointF Point_B {
			get {
				return ptB;
			}
		}
		public PointF RotationCenter {
			get {
				return ptRotCenter;
			}
			set {
				double angle = Angle;
				// The stored centre is the point that Distance_PointLine yields on line A–B, not
				// value itself, so the centre stays on the line; the ends are then rebuilt at the
				// unchanged angle.
				Auxi_Geometry.Distance_PointLine(value, ptA, ptB, out ptRotCenter);
				ptB = Auxi_Geometry.PointToPoint(ptRotCenter, angle, lenHalf);
				ptA = Auxi_Geometry.PointToPoint(ptRotCenter, angle + Math.PI, lenHalf);
				this.DefineCover();
			}
		}
		public Color Color {
			get {
				return m_pen.Color;
			}
			set {
				m_pen.Color = value;
			}
		}
		public float Width {
			get {
				return m_pen.Width;
			}
			set {
				// Clamped to [1, MaximumWidth]: with the default maximum, 10 becomes 6 and 0.5
				// becomes 1.
				m_pen.Width = (Math.Min(Math.Max(1f, value), this.MaximumWidth));	// 3f~6f
			}
		}
		public DashStyle DashStyle {
			get {
				return m_pen.DashStyle;
			}
			set {
				m_pen.DashStyle = value;
			}
		}
		public Pen Pen {
			get {
				return m_pen;
			}
			// Copies the properties into the existing pen rather than replacing it; the width is
			// capped by maxWidth but has no lower bound here.
			set {
				m_pen.Color = value.Color;
				m_pen.Width = Math.Min(value.Width, this.maxWidth);
				m_pen.DashStyle = value.DashStyle;
			}
		}
		public float MaximumWidth {
			get {
				return maxWidth;
			}
			set {
				// Values outside 3..6 are ignored silently; lowering the maximum also shrinks a
				// wider pen.
				if (3f <= value && value <= 6f)
				{
					this.maxWidth = value;
					if (m_pen.Width > this.maxWidth) {
						m_pen.Width = this.maxWidth;
					}
				}
			}
		}
		public bool Equation(out double fA, out double fB)
		{
			return Auxi_Geometry.Line_Equation(ptA, ptB, out fA, out fB);
		}
		/// <summary>
		/// Direction from A to B; the setter takes radians and keeps the rotation centre fixed.
		/// </summary>
		public double Angle {
			get {
				return Auxi_Geometry.Angle(ptA, ptB);
			}
			set	// radian value
			{
				ptB = Auxi_Geometry.PointToPoint(ptRotCenter, value, lenHalf);
				ptA = Auxi_Geometry.PointToPoint(ptRotCenter, value + Math.PI, lenHalf);
				this.DefineCover();
			}
		}
		public double Angle_Degree {
			get {
				return Auxi_Convert.RadianToDegree(this.Angle);
			}
			set {
				// The degree value is normalised by LimitedDegree before conversion.
				this.Angle = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(value));
			}
		}
		public bool Horizontal {
			get {
				// Exact float comparison, so a line that is only nearly horizontal reports false.
				return ptA.Y == ptB.Y;
			}
			set {
				if (value)
				{
					double angle = Auxi_Geometry.Angle(ptA, ptB);
					// Picks whichever of 0 and π is nearer the current direction, so A and B keep
					// their sides; for example, 100° becomes π. Setting false does nothing.
					if (-Math.PI / 2 <= angle && angle <= Math.PI / 2) this.Angle = 0;
					else this.Angle = Math.PI;
				}
			}
		}
		public bool Vertical {
			get {
				return ptA.X == ptB.X;
			}
			set {
				if (value)
				{
					double angle = Auxi_Geometry.Angle(ptA, ptB);
					// A non-negative angle snaps to π/2 and a negative one to -π/2; setting false
					// does nothing.
					if (0 <= angle) this.Angle = Math.PI / 2;
					else this.Angle = -Math.PI / 2;
				}
			}
		}
		/// <summary>
		/// Unlike the RotationCenter setter, pt is used as given and is not projected onto the old
		/// line.
		/// </summary>
		public void SetPointAngle(PointF pt, double angleNew)
		{
			double angle = Auxi_Common.LimitedRadian(angleNew);
			ptRotCenter = pt;
			ptB = Auxi_Geometry.PointToPoint(ptRotCenter, angle, lenHalf);
			ptA = Auxi_Geometry.PointToPoint(ptRotCenter, angle + Math.PI, lenHalf);
			this.DefineCover();
		}
		public bool Rotatable {
			get {
				return bRotatable;
			}
			set {
				bRotatable = value;
			}
		}
		/// <summary>
		/// The segment is intersected with the limiting area, or with the form's client rectangle
		/// when there is none. The centre moves to the middle of the crossings only when there are
		/// exactly two; otherwise it stays put.
		/// </summary>
		public void RotationCenterAsMiddleOfVisible()
		{
			List<PointF> pts;
			if (this.AreaOfLimit == RectangleF.Empty) {
				pts = Auxi_Geometry.Crossing_SegmentRectangle(m_form.ClientRectangle, ptA, ptB);
			}
			else {
				pts = Auxi_Geometry.Crossing_SegmentRectangle(this.AreaOfLimit, ptA, ptB);
			}
			if (pts.Count == 2) {
				this.RotationCenter = Auxi_Geometry.Middle(pts[0], pts[1]);
			}
		}
		public bool ShowCenter {
			get {
				return bShowCenter;
			}
			set {
				bShowCenter = value;
			}
		}
		public bool UpdateCenter {
			get {
				return bUpdateCenter;
			}
			set {
				bUpdateCenter = value;
			}
		}
		/// <summary>
		/// Clipping is applied only when a limit exists, and ResetClip afterwards clears whatever
		/// clip the caller had set.
		/// </summary>
		public void Draw(Graphics grfx)
		{
			if (this.AreaOfLimit != RectangleF.Empty) {
				grfx.SetClip(this.AreaOfLimit);
			}
			grfx.DrawLine(m_pen, ptA, ptB);
			// The centre dot, radius 4, appears only when the line is rotatable and ShowCenter is
			// on.
			if (this.Rotatable && bShowCenter) {
				Auxi_Drawing.FillCircle(grfx, ptRotCenter, 4f, this.Color);
			}
			grfx.ResetClip();
		}
		private void AdjustCursorPosition(PointF pt)
		{
			// Mouse tracing is switched off while the cursor is repositioned so that the
			// supervisor does not treat the programmatic jump as a drag; the point is rounded to
			// whole pixels.
			m_supervisor.MouseTraced = false;
			Cursor.Position = m_form.PointToScreen(System.Drawing.Point.Round(pt));
			m_supervisor.MouseTraced = true;
		}
		#endregion

		#region [  Implemented function of abstract class  ]
		/*
		define cover
         */
		public override void DefineCover()
		{
			// Nodes 0..3 come from Nodes_Rectangle_TransparentAround around m_rcLimit, and node
			// Node_Body is a strip along A–B that catches the line itself.
			CoverNode[] nodes = new CoverNode[Node_Body + 1];
			Auxi_Common.Nodes_Rectangle_TransparentAround(nodes, m_rcLimit);
			nodes[Node_Body] = new CoverNode(Node_Body, ptA, ptB);
			cover = new Cover(nodes);
			if (!Movable) {
				cover[Node_Body].Cursor = Cursors.NoMove2D;
			}
			if (this.TransparentForMover) cover.SetBehaviour(Behaviour.Transparent);
		}
		/*
		called when pressed down by mouse
         */
		public PointF Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			// The cursor is moved onto the nearest point of the segment, so later rotation angles
			// are measured from a point on the line.
			ptPressed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptA, ptB);
			AdjustCursorPosition(ptPressed);
			if (catcher == MouseButtons.Right)
			{
				double angleP = Auxi_Geometry.Angle(ptRotCenter, ptPressed);
				compensation = Auxi_Common.LimitedRadian(angleP - Angle);
			}
			return ptPressed;
		}
		/*
		called when released from mouse button
         */
		public void Release()
		{
			// Runs only when UpdateCenter is on, after the drag has finished.
			if (bUpdateCenter) this.RotationCenterAsMiddleOfVisible();
		}
		/*
		called when the mouse-cursor moves
         */
		public override void Move(int dx, int dy)
		{
			// Shifts both ends and the centre by the same offset; the cover is not rebuilt here.
			Size szD = new Size(dx, dy);
			ptA += szD;
			ptB += szD;
			ptRotCenter += szD;
		}
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			// Returns true only after a rotation; a left-button translation still returns false.
			bool changed = false;
			if (catcher == MouseButtons.Left)
			{
				if (Movable)
				{
					Move(dx,dy);
				}
				else this.AdjustCursorPosition(ptPressed);
			}
			else if (catcher == MouseButtons.Right)
			{
				if (this.Rotatable)
				{
					double angle = Auxi_Geometry.Angle(ptRotCenter, ptMouse);
					// Subtracting the stored offset keeps the caught point under the mouse while
					// rotating.
					this.Angle = angle - compensation;
					changed = true;
				}
				else this.AdjustCursorPosition(ptPressed);
			}
			return changed;
		}
		#endregion

		#region [  Registry  ]
		public void IntoRegistry(Microsoft.Win32.RegistryKey regkey, string strAdd)
		{
			try {
				// The 22 strings are written in the order FromRegistry reads them by index; any
				// exception is swallowed, so a failed write leaves no trace.
				regkey.SetValue(nameMain + strAdd, new string[] {
					m_version.ToString(),
					ptRotCenter.X.ToString(),
					ptRotCenter.Y.ToString(),
					this.Angle_Degree.ToString(), 
					this.Color.A.ToString(),
					this.Color.R.ToString(),
					this.Color.G.ToString(),
					this.Color.B.ToString(),
					this.Width.ToString(),
					((int)this.DashStyle).ToString(),
					m_rcLimit.Left.ToString(),
					m_rcLimit.Top.ToString(),
					m_rcLimit.Width.ToString(),
					m_rcLimit.Height.ToString(),
					maxWidth.ToString(),
					bShowCenter.ToString(),
					bUpdateCenter.ToString(),
					bRotatable.ToString(),
					Movable.ToString(),
					Visible.ToString(),
					VisibleAsMember.ToString(),
					TransparentForMover.ToString()
				}
				, Microsoft.Win32.RegistryValueKind.MultiString);
			}
			catch
			{}
		}
		public static Line_Infinite_Uni FromRegistry(Form frm, Mover mvr, Microsoft.Win32.RegistryKey regkey, string strAdd)
		{
			try
			{
				string[] keys = (string[])regkey.GetValue(nameMain + strAdd);
				// Requires 22 fields and version 823. Fields 1–2 are the centre, 3 the angle in
				// degrees, 4–9 the pen, 10–13 the limit rectangle and 14–21 the flags; a parse
				// error in any field returns null through the catch.
				if (frm != null && mvr != null && keys != null && keys.Length == 22 && Convert.ToInt32(keys[0]) == 823) {
					Line_Infinite_Uni li = new Line_Infinite_Uni(
						frm,
						mvr,
						Auxi_Convert.ToPointF(keys, 1),
						Convert.ToDouble(keys[3]),
						Auxi_Convert.ToPen(keys, 4),
						Auxi_Convert.ToRectangleF(keys, 10)
					);
					if (li != null) {
						li.MaximumWidth = Convert.ToSingle(keys[14]);
						li.ShowCenter = Convert.ToBoolean(keys[15]);
						li.UpdateCenter = Convert.ToBoolean(keys[16]);
						li.Rotatable = Convert.ToBoolean(keys[17]);
						li.Movable = Convert.ToBoolean(keys[18]);
						li.Visible = Convert.ToBoolean(keys[19]);
						li.VisibleAsMember = Convert.ToBoolean(keys[20]);
						li.TransparentForMover = Convert.ToBoolean(keys[21]);
					}
					return li;
				}
				else return null;
			}
			catch
			{
				return null;
			}
		}

		#endregion
	}
}

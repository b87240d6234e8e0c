using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Microsoft.Win32;

namespace MoveGraphLibrary
{
	#region Class Circle_Uni
	/// <summary>
	/// Class serving to build a circle with an embedded line identifying its angle, and
	/// moving it all by using Mover.
	/// </summary>
	public class Circle_Uni : GraphicalObject
	{
		#region Constructors
		/// <summary>
		/// Constructs a uni-object to be used inside a display intentionally for moving.
		/// </summary>
		/// <param name="frm">Parent display form.</param>
		/// <param name="mvr">Supervising Mover-object.</param>
		/// <param name="ptC">Center of the circle.</param>
		/// <param name="rad">Radius of the circle.</param>
		/// <param name="angleDegree">Initial angle from a horizontal orientation of the radius towards East in degrees.</param>
		/// <param name="clr">Color of the graphical object.</param>
		/// <param name="rc_limit">Boundary rectangle, determining space where the object may move around in the parent form. Empty rectangle (RectangleF.Empty) provides no boundaries.</param>
		public Circle_Uni( Form frm, Mover mvr, PointF ptC, float rad,
			double angleDegree, Color clr, RectangleF rc_limit )
		{
			m_form = frm;
			m_supervisor = mvr;
			m_center = ptC;
			// The radius never drops below minRadius (20), so a smaller or negative value gives a
			// 20-pixel circle. The Radius setter enforces the same floor.
			m_radius = Math.Max( rad, Circle_Uni.minRadius );
			// The angle is normalized in degrees and then stored in radians. Angle_Degree converts
			// it back on every read.
			m_angle = Auxi_Convert.DegreeToRadian( Auxi_Common.LimitedDegree( angleDegree ) );
			m_color  = clr;

			penAuxi = new Pen( Color.White, 2f );

			bShowBorder = false;
			bShowLine = bResizable = bRotatable = true;

			// This sets both m_rcLimit and the access type from one rectangle. An empty rectangle
			// means no limits on movement.
			m_accessType = Auxi_Geometry.LimitationByRectangle( rc_limit, out m_rcLimit );
		}


		/// <summary>
		/// Constructs a uni-object to be used inside a display form intentionally for moving without any spatial limitations.
		/// </summary>
		/// <param name="frm">Parent display form.</param>
		/// <param name="mvr">Supervising Mover-object.</param>
		/// <param name="ptC">Center of the circle.</param>
		/// <param name="rad">Radius of the circle.</param>
		/// <param name="angleDegree">Initial angle from a horizontal orientation of the radius towards East in degrees.</param>
		/// <param name="clr">Color of the graphical object.</param>
		public Circle_Uni( Form frm, Mover mvr, PointF ptC, float rad,
			double angleDegree, Color clr )
			: this( frm, mvr, ptC, rad, angleDegree, clr, RectangleF.Empty ) { }
		#endregion


		#region Redefinitions
		/// <summary>
		/// The cover is never shown for this object, and derived classes cannot change that.
		/// </summary>
		public sealed override bool ShowCover { get { return false; } }
		#endregion


		#region Accessors
		/// <summary>
		/// Gets the object type of accessibility.
		/// </summary>
		public AccessType AccessType { get { return m_accessType; } }

		/// <summary>
		/// Gets the bounding rectangle of the space for movement and dragging.
		/// </summary>
		public RectangleF AreaOfLimit
		{
			get { return m_rcLimit; }
			set
			{
				// The cover includes nodes built around the limit rectangle, so it must be rebuilt
				// whenever the limit changes.
				m_accessType = Auxi_Geometry.LimitationByRectangle( value, out m_rcLimit );
				DefineCover();
			}
		}
		
		/// <summary>
		/// Gets the parent display form.
		/// </summary>
		public Form ParentForm { get { return m_form; } }

		/// <summary>
		/// Gets the supervisor Mover-object.
		/// </summary>
		public Mover Supervisor { get { return m_supervisor; } }
		#endregion


		#region Interface
		/// <summary>
		/// Copies the uni-object to be moved by another Mover-object and inside another form, for instance.
		/// Thus, the new object may be used independently from this one.
		/// </summary>
		/// <param name="frm">Destination parent form.</param>
		/// <param name="mvr">Destination supervisor Mover-object.</param>
		/// <param name="ptC">Center position for the copy.</param>
		/// <returns>A new uni-object.</returns>
		public Circle_Uni Copy( Form frm, Mover mvr, PointF ptC )
		{
			return CopyInto( new Circle_Uni( frm, mvr, ptC, Radius, this.Angle_Degree, this.Color, this.AreaOfLimit ) );
		}

		/// <summary>
		/// Gives a copy the settings of this object besides those of its constructor; the Copy of a derived class uses it too.
		/// </summary>
		protected T CopyInto<T>( T hCopy ) where T : Circle_Uni
		{
			hCopy.ParentID = ParentID;
			hCopy.Border_Color = Border_Color;
			hCopy.Border_DashStyle = Border_DashStyle;
			hCopy.Border_Width = Border_Width;
			hCopy.ShowBorder = ShowBorder;
			hCopy.Color_Auxi = Color_Auxi;
			hCopy.ShowLine = ShowLine;
			hCopy.Resizable = Resizable;
			hCopy.Rotatable = Rotatable;
			hCopy.Movable = Movable;
			hCopy.TransparentForMover = TransparentForMover;
			return hCopy;
		}

		/// <summary>
		/// Gets the minimal radius common for all objects of this class.
		/// </summary>
		public static float MinimumRadius { get { return minRadius; } }

		/// <summary>
		/// Gets the bounding rectangle for the shown circle.
		/// </summary>
		public RectangleF RectAround { get { return new RectangleF( m_center.X - m_radius,
												m_center.Y - m_radius, 2 * m_radius, 2 * m_radius ); } }

		/// <summary>
		/// Gets or sets the center point of the circle.
		/// </summary>
		public PointF Center
		{
			get { return m_center; }
			// The body and border nodes are centred here, so the cover must be rebuilt when the
			// centre moves.
			set { m_center = value; DefineCover(); }
		}

		/// <summary>
		/// Gets or sets the radius of the circle.
		/// </summary>
		public float Radius
		{
			get { return m_radius; }
			// The floor applies here too, and the cover is rebuilt because both node radii depend
			// on the radius.
			set { m_radius = Math.Max( Circle_Uni.minRadius, value ); DefineCover(); }
		}

		/// <summary>
		/// Gets or sets the direction angle of the inner line representing the angle in radians.
		/// </summary>
		public double Angle
		{
			get { return m_angle; }
			// The cover does not depend on the angle, so no DefineCover call is needed.
			set { m_angle = Auxi_Common.LimitedRadian( value ); }
		}

		/// <summary>
		/// Gets or sets the direction angle of the inner line representing the angle in degrees.
		/// </summary>
		public double Angle_Degree
		{
			get { return Auxi_Convert.RadianToDegree( m_angle ); }
			set { m_angle = Auxi_Convert.DegreeToRadian( Auxi_Common.LimitedDegree( value ) ); }
		}

		/// <summary>
		/// Gets or sets the vessel color.
		/// </summary>
		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		/// <summary>
		/// Gets or sets the border color.
		/// </summary>
		public Color Border_Color
		{
			get { return m_penBorder.Color; }
			set { m_penBorder.Color = value; }
		}

		/// <summary>
		/// Gets or sets the border width.
		/// </summary>
		public float Border_Width
		{
			get { return m_penBorder.Width; }
			// The width is clamped to the range 1 to maxBorderWidth (3). For example, 0.5 becomes
			// 1 and 5 becomes 3.
			set { m_penBorder.Width = Math.Min( Math.Max( 1, value ), maxBorderWidth ); }
		}

		/// <summary>
		/// Gets or sets the border dash style.
		/// </summary>
		public DashStyle Border_DashStyle
		{
			get { return m_penBorder.DashStyle; }
			set { m_penBorder.DashStyle = value; }
		}

		/// <summary>
		/// Gets or sets the Pen object for the border.
		/// </summary>
		public Pen Border_Pen
		{
			get { return m_penBorder; }
			set
			{
				// The given Pen instance itself is kept, and its width is clamped in place on that
				// same object.
				m_penBorder = value;
				m_penBorder.Width = Math.Min( Math.Max( 1, m_penBorder.Width ), maxBorderWidth );
			}
		}

		/// <summary>
		/// Gets or sets the border showing ability.
		/// </summary>
		public bool ShowBorder
		{
			get { return bShowBorder; }
			set { bShowBorder = value; }
		}
		
		/// <summary>
		/// Gets or sets the Pen object for the inner, auxiliary line.
		/// </summary>
		public Pen Pen_Auxi
		{
			get { return penAuxi; }
			// The Pen is stored by reference, so later changes made through Color_Auxi also change
			// the caller's pen.
			set { penAuxi = value; }
		}
		
		/// <summary>
		/// Gets or sets the auxiliary pen color.
		/// </summary>
		public Color Color_Auxi { get { return penAuxi.Color; }	set { penAuxi.Color = value; } }

		/// <summary>
		/// Gets or sets the inner, auxiliary line showing ability.
		/// </summary>
		public bool ShowLine
		{
			get { return bShowLine; }
			set { bShowLine = value; }
		}

		/// <summary>
		/// Gets or sets the circle resizability by its border ability.
		/// </summary>
		public bool Resizable
		{
			get { return bResizable; }
			set { bResizable = value; DefineCover(); }
		}

		/// <summary>
		/// Gets or sets the inner line ability to be rotated around the circle center point.
		/// </summary>
		public bool Rotatable
		{
			get { return bRotatable; }
			set { bRotatable = value; }
		}
		#endregion


		#region Methods
		/// <summary>
		/// Draws the inner auxiliary line and the circle.
		/// </summary>
		/// <param name="grfx">Display graphics context.</param>
		/// 
		public void Draw( Graphics grfx )
		{
			// Drawing is clipped to the limit area only when one is set. The clip is cleared
			// afterwards so later drawing is not affected.
			if ( AreaOfLimit != RectangleF.Empty )
				grfx.SetClip( AreaOfLimit );

			FillArea( grfx );
			if ( ShowLine )
				Auxi_Drawing.Line( grfx, Center, Angle, Radius, penAuxi );
			if ( bShowBorder )
				Auxi_Drawing.Circle( grfx, Center, Radius, Border_Pen );

			grfx.ResetClip();
		}

		/// <summary>
		/// Draws a colored circular vessel.
		/// </summary>
		/// <param name="grfx">Target graphics context.</param>
		public void FillArea( Graphics grfx )
		{
			Auxi_Drawing.FillCircle( grfx, m_center, m_radius, m_color );
		}

		/// <summary>
		/// Tracing is switched off while the cursor is moved by code, so the supervisor does not
		/// treat this jump as a user drag.
		/// </summary>
		private void AdjustCursorPosition( PointF pt )
		{
			m_supervisor.MouseTraced = false;
			System.Windows.Forms.Cursor.Position = m_form.PointToScreen( Point.Round( pt ) );
			m_supervisor.MouseTraced = true;
		}
		#endregion


		#region Redefinitions
		/// <summary>
		/// Defines the object cover by nodes corresponding to each feature.
		/// </summary>
		public override void DefineCover()
		{
			// With a margin of 3 pixels, a ring is left where only the border node can catch the
			// mouse. For radius 50, the body reaches 47 and the border reaches 53. With a margin
			// of 0, both nodes have the same radius and the border has no band of its own.
			int iMargin = Resizable ? 3 : 0;

			// Indices 0 to 3 are filled by the helper from the limit rectangle. That is why
			// Node_Body is 4 and Node_Border is 5.
			CoverNode[] aNodes = new CoverNode[6];

			Auxi_Common.Nodes_Rectangle_TransparentAround( aNodes, m_rcLimit );
			aNodes[Node_Body] = OutlineNode( Node_Body, Radius - iMargin );
			aNodes[Node_Body].Cursor = Cursors.SizeAll;
			aNodes[Node_Border] = OutlineNode( Node_Border, Radius + iMargin );

			cover = new Cover( aNodes );

			// An immovable body still catches the mouse but shows a no-move cursor.
			if ( !Movable )
				cover[Node_Body].Cursor = Cursors.NoMove2D;

			if ( TransparentForMover )
				cover.SetBehaviour( Behaviour.Transparent );
		}


		/// <summary>
		/// The node of the body or the border: a circle of the given radius around the center; a derived shape may give its own outline.
		/// </summary>
		protected virtual CoverNode OutlineNode( int iNode, float radius )
		{
			return new CoverNode( iNode, Center, radius );
		}


		/// <summary>
		/// Signalizes the clicking to the node iNode by a mouse button and point.
		/// </summary>
		/// <param name="ptMouse">Mouse cursor position in a client form.</param>
		/// <param name="catcher">Mouse button.</param>
		/// <param name="iNode">Node identifier.</param>
		public void Press( Point ptMouse, MouseButtons catcher, int iNode )
		{
			if ( catcher == MouseButtons.Left )
			{
				if ( iNode == Circle_Uni.Node_Body )
					ptPressed = ptMouse;
				else if ( iNode == Circle_Uni.Node_Border )
				{
					// The press point is snapped onto the circle along the ray from the centre
					// through the mouse. The cursor is moved there so that resizing starts exactly
					// at the border.
					double ang = Auxi_Geometry.Angle( Center, ptMouse );
					ptPressed = Auxi_Geometry.PointToPoint( Center, ang, Radius );
					AdjustCursorPosition( ptPressed );
					// Resizing is confined to this segment of the ray, from minRadius out to 4000
					// pixels. This keeps the radius between 20 and 4000.
					ptEndIn = Auxi_Geometry.PointToPoint( Center, ang, Circle_Uni.minRadius );
					ptEndOut = Auxi_Geometry.PointToPoint( Center, ang, 4000f );
				}
			}
			else if ( catcher == MouseButtons.Right )
			{
				ptPressed = ptMouse;
				if ( bRotatable )
				{
					double ang = Auxi_Geometry.Angle( Center, ptMouse );
					// This is the offset between the mouse direction and the line, kept so the
					// line does not jump to the cursor on the first move. For example, if the line
					// is at 30° and the press is at 50°, the compensation is 20°.
					compensation = Auxi_Common.LimitedRadian( ang - Angle );
				}
			}
		}

		
		/// <summary>
		/// Moves this UI-element by a predefined distance.
		/// </summary>
		/// <param name="dx">Distance of horizontal movement (in pixels); positive to the right.</param>
		/// <param name="dy">Distance of vertical movement (in pixels); positive upward.</param>
		public override void Move( int dx, int dy )
		{
			// Moving goes through the Center setter, so the cover follows the object.
			Center += new Size( dx, dy );
		}

		/// <summary>
		/// Responses to the node iNode being actively moved by ptMouse and catcher.
		/// </summary>
		/// <param name="iNode">Node identifier.</param>
		/// <param name="dx">Distance of horizontal movement (in pixels); positive to the right.</param>
		/// <param name="dy">Distance of vertical movement (in pixels); positive upward.</param>
		/// <param name="ptMouse">Insignificant in this case.</param>
		/// <param name="catcher">Mouse button of compel.</param>
		/// <returns>Logical flag of whether the moving command will initiate repainting by means of MoveGraph.Mover.VisualStatement.</returns>
		public override bool MoveNode( int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher )
		{
			bool flagRepaint = false;

			if ( catcher == MouseButtons.Left )
			{
				if ( iNode == Circle_Uni.Node_Body )
				{
					if ( Movable )
					{
						Move( dx, dy );
						flagRepaint = true;
					}
					else
						AdjustCursorPosition( ptPressed );
				}
				else if ( iNode == Circle_Uni.Node_Border )
				{
					// The mouse is projected onto the resize segment. Its distance from the centre
					// becomes the radius, and the cursor is moved back onto the border.
					PointF pt = Auxi_Geometry.Segment_NearestPoint( ptMouse, ptEndIn, ptEndOut );
					Radius = Convert.ToSingle( Auxi_Geometry.Distance( Center, pt ) );
					AdjustCursorPosition( pt );
					flagRepaint = true;
				}
			}
			else if ( catcher == MouseButtons.Right )
			{
				if ( Rotatable )
				{
					double ang = Auxi_Geometry.Angle( Center, ptMouse );
					// Subtracting the offset saved in Press keeps the line's original angle
					// relative to the grab point.
					Angle = ang - compensation;
					flagRepaint = true;
				}
				else
					AdjustCursorPosition( ptPressed );
			}

			return flagRepaint;
		}

		/// <summary>
		/// Writes this object attributes into the Windows registry key.
		/// </summary>
		/// <param name="regkey">Registry hierarchy point.</param>
		/// <param name="strAdd">Additive string named as this object.</param>
		public void IntoRegistry( RegistryKey regkey, String strAdd )
		{
			try
			{
				// This writes a 33-entry multi-string value named nameMain plus strAdd. The entry
				// order must stay in line with the indices read in FromRegistry. Any exception is
				// discarded, and the caller gets no signal.
				regkey.SetValue( Circle_Uni.nameMain + strAdd,
					new string[]
					{
						m_version.ToString(),
						Center.X.ToString(), Center.Y.ToString(),
						Radius.ToString(), Angle_Degree.ToString(),
						m_color.A.ToString(), m_color.R.ToString(), m_color.G.ToString(), m_color.B.ToString(),
						m_rcLimit.Left.ToString(), m_rcLimit.Top.ToString(),
						m_rcLimit.Width.ToString(), m_rcLimit.Height.ToString(),
						Border_Color.A.ToString(), Border_Color.R.ToString(), Border_Color.G.ToString(), Border_Color.B.ToString(),
						m_penBorder.Width.ToString(), ((int)(m_penBorder.DashStyle)).ToString(),
						Color_Auxi.A.ToString(), Color_Auxi.R.ToString(), Color_Auxi.G.ToString(), Color_Auxi.B.ToString(), 
						penAuxi.Width.ToString(), ((int)(penAuxi.DashStyle)).ToString(),
						ShowBorder.ToString(), ShowLine.ToString(), Resizable.ToString(),
						Rotatable.ToString(), Movable.ToString(), Visible.ToString(),
						VisibleAsMember.ToString(), TransparentForMover.ToString(),
					},
					RegistryValueKind.MultiString
				);
			}
			catch { }
		}


		/// <summary>
		/// Calls an object constructor by parameters of the Windows registry to build a new self.
		/// </summary>
		/// <param name="frm">Parent form to own the new object.</param>
		/// <param name="mvr">Supervisor Mover-object to be associated with the new object.</param>
		/// <param name="regkey">Registry hierarchy point.</param>
		/// <param name="strAdd">Additive string named as the examinated object.</param>
		/// <returns>A new object with the registry parameters or null otherwise.</returns>
		public static Circle_Uni FromRegistry( Form frm, Mover mvr, RegistryKey regkey, String strAdd )
		{
			try
			{
				string[] strProps = (string[])regkey.GetValue( Circle_Uni.nameMain + strAdd );

				// Only a value with exactly 33 entries and version 823 is accepted. The layout is:
				// 1–2 centre, 3 radius, 4 angle in degrees, 5–8 ARGB colour, 9–12 limit rectangle,
				// 13–18 border pen (ARGB, width, dash), 19–24 auxiliary pen, 25–32 flags.
				if ( frm != null && mvr != null && strProps != null && strProps.Length == 33
					&& Convert.ToInt32( strProps[0] ) == 823 )
				{
					Circle_Uni obj = new Circle_Uni( frm, mvr,
						Auxi_Convert.ToPointF( strProps, 1 ), Convert.ToSingle( strProps[3] ),
						Convert.ToDouble( strProps[4] ), Auxi_Convert.ToColor( strProps, 5 ),
						Auxi_Convert.ToRectangleF( strProps, 9 )
					);
					if ( obj != null )
					{
						// This goes through Border_Pen, so a stored width outside the range 1 to 3
						// is clamped.
						obj.Border_Pen = Auxi_Convert.ToPen( strProps, 13 );
						obj.Pen_Auxi = Auxi_Convert.ToPen( strProps, 19 );
						obj.ShowBorder = Convert.ToBoolean( strProps[25] );
						obj.ShowLine = Convert.ToBoolean( strProps[26] );
						obj.Resizable = Convert.ToBoolean( strProps[27] );
						obj.Rotatable = Convert.ToBoolean( strProps[28] );
						obj.Movable = Convert.ToBoolean( strProps[29] );
						obj.Visible = Convert.ToBoolean( strProps[30] );
						obj.VisibleAsMember = Convert.ToBoolean( strProps[31] );
						obj.TransparentForMover = Convert.ToBoolean( strProps[32] );
					}
					return obj;
				}
				else
					return null;
			}
			catch
			{
				// Any parse or cast failure gives null instead of a partly restored object.
				return null;
			}
		}
		#endregion


		#region Fields
		private Form m_form;
		private Mover m_supervisor;
		private PointF m_center;
		private float m_radius;
		private double m_angle;
		private Color m_color;

		private bool bShowBorder;
		private bool bResizable;
		private bool bRotatable;
		
		private PointF ptEndIn, ptEndOut;
		protected PointF ptPressed;
		private double compensation;

		private Pen penAuxi;
		private bool bShowLine;
		private AccessType m_accessType;
		private const string nameMain = "Circle_Uni_";

		/// <summary>
		/// This must equal the literal 823 checked in FromRegistry.
		/// </summary>
		private int m_version = 823;
		private Pen m_penBorder = new Pen( Color.DarkGray );
		private RectangleF m_rcLimit = RectangleF.Empty;
		private float maxBorderWidth = 3f;

		private static float minRadius = 20f;
		public static int Node_Body = 4;
		public static int Node_Border = 5;
		#endregion
	}
	#endregion
}

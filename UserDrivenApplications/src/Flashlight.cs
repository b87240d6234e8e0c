using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MoveGraphLibrary;
using Microsoft.Win32;
using System.IO;

namespace UserDrivenApplications
{
	/// <summary>
	/// Represents a flashlight-shaped ray which can be moved and rotated by the mouse.
	/// </summary>
	public class Flashlight: GraphicalObject
	{
		// //
		private System.Windows.Forms.Form								m_form;
		private System.Windows.Forms.TabPage							m_tabpage;
		private MoveGraphLibrary.Mover									m_supervisor;
		// //
		private System.Drawing.PointF[]									m_pts = new PointF[8] ;
		private System.Drawing.PointF									ptSource ;
		private System.Drawing.PointF									ptPressed ;
		private double													m_angle ;
		private static float											lenHandle ;
		private static float											lenSlope ;
		private static float											lenNose ;
		private static float											dHandle ;
		private static float											dNose ;
		// //
		private bool													bRotatable ;
		private double													compensation ;
		private System.Drawing.Pen										m_pen ;
		// //
		private System.Drawing.PointF									ptSource_stored ;
		private double													angle_stored ;
		// //
		private int														m_version = 802 ;
		// constant
		private const string nameMain								=	"Flashlight_" ;

		/// <summary>
		/// Creates a new Flashlight
		/// </summary>
		/// <param name="frm">host form of the shape</param>
		/// <param name="mvr">mover with which the shape is associated</param>
		/// <param name="ptS">the location the flashlight comes from (ray's center)</param>
		/// <param name="angleRay_Degree">Ray angle (measured in degree)</param>
		public Flashlight(Form frm, MoveGraphLibrary.Mover mvr, System.Drawing.PointF ptS, double angleRay_Degree)
		{
			// //
			m_form = frm ;
			m_supervisor = mvr ;
			// //
			lenHandle = 36 ;
			// These sizes are static and reset by every constructor, so all flashlights share
			// them; with lenHandle 36 the slope is 12, the nose 6, the handle 9 wide and the nose
			// 18 wide.
			lenSlope = (float) ( lenHandle/3 ) ;
			lenNose = (float) ( lenHandle/6 ) ;
			dHandle = (float) ( lenHandle/4 ) ;
			dNose = (float) dHandle*2 ;
			// //
			ptSource = ptS ;
			m_angle = Auxi_Convert.DegreeToRadian(angleRay_Degree) ;
			CalcMainPoints() ;
			// //
			m_pen = new System.Drawing.Pen( System.Drawing.Color.Black , 2 ) ;
			// //
			bRotatable = true ;
		}

		/// <summary>
		/// Tab page on which the shape is shown (if any)
		/// </summary>
		public TabPage TabPage
		{
			get{return m_tabpage;}
			set{m_tabpage=value;}
		}

		// compute the main points of the ray.
		private void CalcMainPoints()
		{
			// The axis points lie behind ptSource along the reversed ray direction; with lenHandle
			// 36 they sit at 54, 18, 6 and 0 units back from the source.
			System.Drawing.PointF[] mainPts				=	new PointF[4] ;
			// //
			mainPts[0]									=	Auxi_Geometry.PointToPoint( ptSource , m_angle+Math.PI , lenHandle+lenSlope+lenNose ) ;	
			mainPts[1]									=	Auxi_Geometry.PointToPoint( ptSource , m_angle+Math.PI , lenSlope+lenNose ) ;	
			mainPts[2]									=	Auxi_Geometry.PointToPoint( ptSource , m_angle+Math.PI , lenNose ) ;	
			mainPts[3]									=	ptSource ;	
			// // 
			m_pts[0]									=	Auxi_Geometry.PointToPoint( mainPts[0] , m_angle+Math.PI/2 , dHandle/2 ) ;
			m_pts[1]									=	Auxi_Geometry.PointToPoint( mainPts[1] , m_angle+Math.PI/2 , dHandle/2 ) ;
			m_pts[2]									=	Auxi_Geometry.PointToPoint( mainPts[2] , m_angle+Math.PI/2 , dNose/2 ) ;
			m_pts[3]									=	Auxi_Geometry.PointToPoint( mainPts[3] , m_angle+Math.PI/2 , dNose/2 ) ;
			m_pts[4]									=	Auxi_Geometry.PointToPoint( mainPts[3] , m_angle-Math.PI/2 , dNose/2 ) ;
			m_pts[5]									=	Auxi_Geometry.PointToPoint( mainPts[2] , m_angle-Math.PI/2 , dNose/2 ) ;
			m_pts[6]									=	Auxi_Geometry.PointToPoint( mainPts[1] , m_angle-Math.PI/2 , dHandle/2 ) ;
			m_pts[7]									=	Auxi_Geometry.PointToPoint( mainPts[0] , m_angle-Math.PI/2 , dHandle/2 ) ;
		}

		/// <summary>
		/// Flashlight can be rotated or not
		/// </summary>
		public bool Rotatable
		{
			get{return bRotatable;}
			set{bRotatable=value;}
		}

		/// <summary>
		/// Source of ray
		/// </summary>
		public PointF RaySource
		{
			get{return ptSource;}
			set{
				ptSource = value ;
				CalcMainPoints() ;
				DefineCover() ;
			}
		}

		/// <summary>
		/// Length of the handle part
		/// </summary>
		public static float Length_Handle
		{
			get{return lenHandle;}
		}

		/// <summary>
		/// Length of slope part
		/// </summary>
		public static float Length_Slope
		{
			get{return lenSlope;}
		}

		/// <summary>
		/// Length of the wide part
		/// </summary>
		public static float Length_Nose
		{
			get{return lenNose;}
		}

		/// <summary>
		/// Full length
		/// </summary>
		public static float Length_Full
		{
			get{return lenHandle+lenSlope+lenNose;}
		}

		/// <summary>
		/// A rectangle around the shape
		/// </summary>
		public RectangleF RectAround
		{
			get{return Auxi_Geometry.RectangleAroundPoints( m_pts );}
		}

		/// <summary>
		/// Getting/setting location of shape
		/// </summary>
		public PointF Location
		{
			get{return ptSource;}
			set{RaySource=value;}
		}

		/// <summary>
		/// Polygon around border of ray
		/// </summary>
		public PointF[] BorderLoop
		{
			get
			{
				
				// The first point is repeated at the end so the loop closes; for 8 outline points
				// the result holds 9.
				PointF[] pts			=		new PointF[ m_pts.Length + 1 ] ;
				// //
				for( int i = 0 ; i < m_pts.Length ; i++ )
					pts[i]				=		m_pts[i] ;
				// //
				pts[ pts.Length - 1 ]	=		pts[0] ;
				// //
				return pts ;
			}
		}

		/// <summary>
		/// Polygon around handle of ray (which means: handle and collar)
		/// </summary>
		public PointF[] Border_Handle
		{
			get
			{
				PointF[] pts			=		new PointF[4] ;
				pts[0]					=		m_pts[0] ;
				pts[1]					=		m_pts[1] ;
				pts[2]					=		m_pts[6] ;
				pts[3]					=		m_pts[7] ;
				return pts ;
			}
		}

		/// <summary>
		/// Polygon around wide part of ray
		/// </summary>
		public PointF[] Border_WidePart
		{
			get
			{
				PointF[] pts			=		new PointF[6] ;
				pts[0]					=		m_pts[1] ;
				pts[1]					=		m_pts[2] ;
				pts[2]					=		m_pts[3] ;
				pts[3]					=		m_pts[4] ;
				pts[4]					=		m_pts[5] ;
				pts[5]					=		m_pts[6] ;
				return pts ;
			}
		}

		/// <summary>
		/// Polygon around the ray
		/// </summary>
		public PointF[] PolygonAround
		{
			get
			{
				PointF[] pts			=		new PointF[6] ;
				pts[0]					=		m_pts[0] ;
				pts[1]					=		m_pts[2] ;
				pts[2]					=		m_pts[3] ;
				pts[3]					=		m_pts[4] ;
				pts[4]					=		m_pts[5] ;
				pts[5]					=		m_pts[7] ;
				return pts ;
			}
		}

		/// <summary>
		/// Tests whether a point is inside ray
		/// </summary>
		/// <param name="pt">location</param>
		/// <returns>true if the point is inside the ray</returns>
		public bool Contains(PointF pt)
		{
			bool test									=	false ;
			// //
			if( 	Auxi_Geometry.Point_InsideConvexPolygon( pt , Border_Handle )
				||
					Auxi_Geometry.Point_InsideConvexPolygon( pt , Border_WidePart ) )
				test									=	true ;
			// //
			return test ;
		}

		/// <summary>
		/// Getting/setting angle of ray in radian
		/// </summary>
		public double Angle
		{
			get{return m_angle;}
			set{
				m_angle							=	Auxi_Common.LimitedRadian( value ) ;
				CalcMainPoints() ;
				DefineCover() ;
			}
		}

		/// <summary>
		/// Getting/setting angle of ray in degree
		/// </summary>
		public double Angle_Degree
		{
			get{return Auxi_Convert.RadianToDegree( Angle );}
			set{Angle = Auxi_Convert.DegreeToRadian( Auxi_Common.LimitedDegree(value) );}
		}

		/// <summary>
		/// Is ray parallel to the x-axis?
		/// </summary>
		public bool Horizontal
		{
			get{
				// Exact float equality on computed points, so an angle only close to horizontal or
				// vertical reads as false.
				if( m_pts[0].Y == m_pts[1].Y )
					return true ;
				else
					return false ;
			}
			set{
				if( value == true )
				{
					// Normalizing first keeps the comparison valid for angles stored outside the
					// -PI..PI range; the ray snaps to whichever horizontal direction is nearer.
					m_angle						=	Auxi_Common.LimitedRadian( m_angle ) ;
					double angle;					
					if( -Math.PI/2 <= m_angle && m_angle <= Math.PI/2 )
						angle					=	(double) 0 ;
					else
						angle					=	Math.PI ;
					Angle						=	angle ;
				}
			}
		}

		/// <summary>
		/// Is ray parallel to the y-axis?
		/// </summary>
		public bool Vertical
		{
			get{
				if( m_pts[0].X == m_pts[1].X )
					return true ;
				else
					return false ;
			}
			set{
				if( value == true )
				{
					// Angles from 0 to PI snap to PI/2 and negative ones to -PI/2.
					m_angle						=	Auxi_Common.LimitedRadian( m_angle ) ;
					double angle								;					
					if( (double)0 <= m_angle )
						angle					=	Math.PI/2 ;
					else
						angle					=	-Math.PI/2 ;
					Angle						=	angle ;
				}
			}
		}

		/// <summary>
		/// Stores the position of the shape
		/// </summary>
		public void StorePosition()
		{
			ptSource_stored					=	ptSource ;
			angle_stored					=	m_angle ;
		}

		/// <summary>
		/// Restores the position of the shape
		/// </summary>
		public void RestorePosition()
		{
			RaySource						=	ptSource_stored ;
			Angle							=	angle_stored ;		
		}

		/// <summary>
		/// Draws the shape on a Graphics object
		/// </summary>
		/// <param name="grfx">the Graphics object</param>
		public void Draw(Graphics grfx)
		{
			grfx.FillPolygon(System.Drawing.Brushes.DarkGray, new PointF[4] { m_pts[0] , m_pts[1] , m_pts[6] , m_pts[7] } );
			grfx.FillPolygon(System.Drawing.Brushes.LightGray, new PointF[4] { m_pts[1] , m_pts[2] , m_pts[5] , m_pts[6] } );
			grfx.FillPolygon(System.Drawing.Brushes.DarkGray, new PointF[4] { m_pts[2] , m_pts[3] , m_pts[4] , m_pts[5] } );
			grfx.DrawPolygon( m_pen , new PointF[4] { m_pts[0] , m_pts[1] , m_pts[6] , m_pts[7] } );
			grfx.DrawPolygon( m_pen , new PointF[4] { m_pts[1] , m_pts[2] , m_pts[5] , m_pts[6] } );
			grfx.DrawPolygon( m_pen , new PointF[4] { m_pts[2] , m_pts[3] , m_pts[4] , m_pts[5] } );
		}


		// Puts the mouse cursor at the given point of the host without the mover tracing this move.
		private void AdjustCursorPosition(PointF pt)
		{
			// Tracing is turned off while the cursor is repositioned so the move is not taken as a
			// drag; it must be turned back on afterwards or the mover stops following the mouse.
			m_supervisor.MouseTraced				=	false ;
			if( m_tabpage != null )
				Cursor.Position						=	m_tabpage.PointToScreen( Point.Round( pt ) ) ;
			else
				Cursor.Position						=	m_form.PointToScreen( Point.Round( pt ) ) ;
			m_supervisor.MouseTraced				=	true ;
		}

		/// <summary>
		/// Puts the flashlight into the mover at position iPos
		/// </summary>
		public void IntoMover(Mover mv, int iPos)
		{
			mv.Insert(iPos, this);
		}

		/// <summary>
		/// Defines the covering of the shape
		/// </summary>
		public override void DefineCover()
		{
			cover					=	new Cover(
											new CoverNode[] {
																new CoverNode( 0 , Border_Handle ) ,
																new CoverNode( 1 , Border_WidePart ) 
															} ) ;							
			// //
			if( !Movable )
				cover.SetCursor(Cursors.NoMove2D) ;
			// //
			if( TransparentForMover )
				cover.SetBehaviour(Behaviour.Transparent);
		}		

		/// <summary>
		/// Shape is pressed with the left mouse button and can be moved when dragging
		/// or shape is pressed with the right mouse button and can be rotated when dragging 
		/// </summary>
		/// <param name="ptMouse">mouse cursor location</param>
		/// <param name="catcher">which mouse button was pressed</param>
		/// <param name="iNode">number of activated shape node</param>
		public void Press(System.Drawing.Point ptMouse , MouseButtons catcher, int iNode)
		{
			// The position is stored on every press so it can be restored later.
			StorePosition() ;
			ptPressed							=	(PointF) ptMouse ;
			// //
			if( catcher == MouseButtons.Left )
			{
				// The cursor is placed on the pressed point so the first drag step starts from
				// where the shape was caught.
				AdjustCursorPosition( ptPressed );
			}
			else if( catcher == MouseButtons.Right 
					 && bRotatable == true )
			{
				double angle					=	Auxi_Geometry.Angle(ptSource , (PointF) ptMouse );
				// Compensation keeps the offset between the mouse angle and the ray angle, so the
				// ray does not jump to the mouse direction when rotation starts; if the ray is at
				// 0.2 and the mouse at 0.5, compensation is 0.3.
				compensation					=	Auxi_Common.LimitedRadian( angle - Angle ) ;
			}
		}

		/// <summary>
		/// Moves the shape (this method is used internally and should not be called by the user)
		/// </summary>
		/// <param name="dx">horizontal displacement</param>
		/// <param name="dy">vertical displacement</param>
		public override void Move(int dx, int dy)
		{
			// Points are shifted directly instead of recalculated; the cover is not rebuilt here.
			Size shift					=	new Size(dx,dy) ;
			// //
			ptSource					=	ptSource + shift ;
			for( int i = 0 ; i < m_pts.Length ; i++ )
				m_pts[i]				=	m_pts[i] + shift ;
		}

		/// <summary>
		/// Moving or rotating the shape depending on mouse button to catch it mouse button
		/// </summary>
		/// <param name="iNode">node of shape which was grabbed</param>
		/// <param name="dx">right-shift of mouse cursor</param>
		/// <param name="dy">down-shift of mouse cursor</param>
		/// <param name="ptMouse">current mouse location</param>
		/// <param name="catcher">which mouse button is pressed</param>
		/// <returns>Is there any change in the shape?</returns>
		public override bool MoveNode(int iNode,int dx, int dy, Point ptMouse, System.Windows.Forms.MouseButtons catcher)
		{
			bool stA				=	false ;
			// //
			if( catcher == MouseButtons.Left )
			{
				if( Movable )
				{
					Move(dx,dy);
					stA				=	true ;
				}
				else
				{
					// A locked shape pulls the cursor back to the press point so the mouse cannot
					// slide away from the grabbed spot.
					AdjustCursorPosition( ptPressed );
				}
			}
			else if( catcher == MouseButtons.Right )
			{
				if( Rotatable )
				{
					double angle	=	Auxi_Geometry.Angle(ptSource , (PointF) ptMouse );
					// Subtracting the press-time offset makes rotation follow the change of mouse
					// angle, not its absolute value.
					Angle			=	angle - compensation ;
					stA				=	true ;
				}
				else
				{
					AdjustCursorPosition( ptPressed );
				}
			}
			return stA ;
		}

		//
		//registry and file
		//

		/// <summary>
		/// Saves the name of the class and some properties of the object in a registry
		/// </summary>
		/// <param name="regkey">where to save</param>
		/// <param name="strAdd">note that is appended to the name, used for different objects</param>
		public void IntoRegistry(RegistryKey regkey , string strAdd)
		{
			try
			{
				// Order of values is version, X, Y, angle in radians, Rotatable, Movable,
				// TransparentForMover; FromRegistry reads them by these indexes.
				regkey.SetValue(nameMain+strAdd,new string[7]{ m_version.ToString() ,
																ptSource.X.ToString() , ptSource.Y.ToString() ,
																m_angle.ToString() ,
																Rotatable.ToString() ,
																Movable.ToString() ,
																TransparentForMover.ToString() } , RegistryValueKind.MultiString );
			}
			catch
			{
			}
		}

		/// <summary>
		/// Tries to read the name of the class and create a Flashlight object from a registry key
		/// </summary>
		/// <param name="frm">host form of the shape</param>
		/// <param name="mvr">mover with which the shape is associated</param>
		/// <param name="regkey">where to read from</param>
		/// <param name="strAdd">note that is appended to the name, used for different objects</param>
		public static Flashlight FromRegistry(Form frm , Mover mvr , RegistryKey regkey , string strAdd)
		{			
			try
			{
				string [] vals	=	(string[]) regkey.GetValue(nameMain+strAdd ) ;
				// //
				if( frm != null && mvr != null && vals != null && vals.Length == 7 && Convert.ToInt32(vals[0]) >= 708 )
				{
					PointF pt				=	Auxi_Convert.ToPointF(vals,1) ;
					double ang				=	Convert.ToDouble( vals[3] ) ;
					// The angle is stored in radians but the constructor takes degrees, hence the
					// conversion back.
					Flashlight flsh			=	new Flashlight( frm , mvr , pt ,Auxi_Convert.RadianToDegree(ang) ) ;
					// //
					if( flsh != null )
					{
						flsh.Rotatable		=	Convert.ToBoolean( vals[4] ) ;
						flsh.Movable		=	Convert.ToBoolean( vals[5] ) ;
						flsh.TransparentForMover		=	Convert.ToBoolean( vals[6] ) ;
					}
					// //
					return flsh ;
				}
				// //
				return null ;
			}
			catch
			{
				return null ;	
			}			
		}

		/// <summary>
		/// Saves important properties of the object in an output stream
		/// </summary>
		/// <param name="bw">output stream where to write in</param>
		public void IntoFile(BinaryWriter bw)
		{
			try
			{
				// Fields are written in the same order FromFile reads them; changing one side
				// alone breaks loading.
				bw.Write( m_version );
				// // //
				bw.Write( ptSource.X );
				bw.Write( ptSource.Y ) ;
				// //
				bw.Write( m_angle );
				// //
				bw.Write( Rotatable ) ;
				bw.Write( Movable ) ;
				bw.Write( TransparentForMover ) ;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads valid information from an input stream and creates the Flashlight object regarding the version
		/// </summary>
		/// <param name="frm">host form of the shape</param>
		/// <param name="mvr">mover with which the shape is associated</param>
		/// <param name="br">input stream to read from</param>
		public static Flashlight FromFile(Form frm , Mover mvr , BinaryReader br)
		{
			try
			{
				int version				=		br.ReadInt32() ;
				// Older versions are rejected before reading further, so the stream is left just
				// past the version number.
				if( version < 802 )
					return null ;
				// //
				Flashlight ray			=		new Flashlight( frm , mvr , Auxi_IO.Read_PointF( br ) , Auxi_Convert.RadianToDegree(br.ReadDouble()) ) ;
				if( ray != null )
				{
					ray.Rotatable		=		br.ReadBoolean() ;	
					ray.Movable			=		br.ReadBoolean() ;	
					ray.TransparentForMover=		br.ReadBoolean() ;	
				}
				// //
				return ray ;
			}
			catch
			{
				return null ;	
			}			
		}
	}
}

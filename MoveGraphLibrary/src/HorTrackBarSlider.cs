using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using GDI2D = System.Drawing.Drawing2D;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Horizontal sliding button of a track bar 
	/// </summary>
	public class HorTrackBarSlider : GraphicalObject
	{
		private Rectangle rcBar;		// parent rectangle
		private int cxEdge;				// X-coordinate of edge which position defines
		private double coef;			// relative position on the bar
		private int hRoof, hBody, wHalf;
		private Pen m_pen = new Pen( Color.DarkGray );
		private SolidBrush m_brush = new SolidBrush( Color.LightGray );
		private Side sideArrow;
		private int version = 606;
		private bool bShowEdge = true;			// indicates if edge is visible

		private int minRoof = 4;
		private int minBody = 5;
		private int minHalfWidth = 2;

#region constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bar">Bounding rectangle of parent track bar.</param>
		/// <param name="poscoef">Track bar area relative position coefficient [0;1].</param>
		/// <param name="roof">Height of sharp part of figure.</param>
		/// <param name="body">Height of bottom part of figure.</param>
		/// <param name="halfwidth">Half figure width.</param>
		/// <param name="arrowside">Sharp part position.</param>
		/// <param name="idPar">Parent object ID.</param>
		public HorTrackBarSlider( Rectangle bar, double poscoef,
      			int roof, int body, int halfwidth, Side arrowside, long idPar )
		{
			ParentID = idPar;		// parent object ID
			rcBar = new Rectangle( bar.Left, bar.Top, bar.Width, bar.Height );
			coef = Math.Min( Math.Max( 0, poscoef ), 1 );
			// The edge X is rounded from the coefficient, e.g. Left 10, Width 200, coef 0.33 gives
			// 10 + 66 = 76.
			cxEdge = rcBar.Left + Convert.ToInt32( rcBar.Width * coef );
			// Sizes below the minimums are raised to them, so the figure is never smaller than 4,
			// 5 and 2 pixels.
			hRoof = Math.Max( roof, minRoof );
			hBody = Math.Max( body, minBody );
			wHalf = Math.Max( halfwidth, minHalfWidth );
			sideArrow = arrowside;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bar">Bounding rectangle of parent track bar</param>
		/// <param name="poscoef">Track bar position coefficient [0;1].</param>
		/// <param name="idPar">Parent object ID.</param>
		public HorTrackBarSlider( Rectangle bar, double poscoef, long idPar )
			: this( bar, poscoef, 6, 12, 4, Side.N, idPar )
		{
		}
#endregion constructors

#region properties
		/// <summary>
		/// Total height of track bar elevator 
		/// </summary>
		public int Height
		{
			get { return ( hRoof + hBody ); }
		}

		/// <summary>
		/// Height of sharp part of elevator 
		/// </summary>
		public int Roof
		{
			get { return hRoof; }
		}

		/// <summary>
		/// Height of bottom part of elevator 
		/// </summary>
		public int Body
		{
			get { return hBody; }
		}

		/// <summary>
		/// Slider (elevator) half-width
		/// </summary>
		public int HalfWidth
		{
			get { return wHalf; }
		}

		/// <summary>
		/// Position coefficient of track bar elevator [0,1]
		/// </summary>
		public double PositionCoefficient
		{
			get
			{
				return coef;
			}
			set
			{
				coef = Math.Min( Math.Max( 0, value ), 1 );
				cxEdge = rcBar.Left + Convert.ToInt32( rcBar.Width * coef );
				// The cover is rebuilt here because the edge has moved; the constructor does not
				// call DefineCover.
				DefineCover();
			}
		}
		
		/// <summary>
		/// Indicates if edge is visible
		/// </summary>
		public bool ShowEdge
		{
			get { return bShowEdge; }
			set
			{
				bShowEdge = value;
			}
		}
		
		/// <summary>
		/// Pen for edge drawing
		/// </summary>
		public Pen Pen
		{
			get { return m_pen; }
			set
			{
				m_pen = value;
			}
		}
		
		/// <summary>
		/// Edge color
		/// </summary>
		public Color EdgeColor
		{
			get { return m_pen.Color; }
			set
			{
				m_pen.Color = value;
			}
		}
		
		/// <summary>
		/// Elevator interior fill brush
		/// </summary>
		public SolidBrush Brush
		{
			get { return m_brush; }
			set
			{
				m_brush = value;
			}
		}
		
		/// <summary>
		/// Elevator interior color
		/// </summary>
		public Color InnerColor
		{
			get { return m_brush.Color; }
			set
			{
				m_brush.Color = value;
			}
		}
#endregion

#region useful functions
		public void Draw( Graphics grfx )
		{
			PointF[] corners = Corners;

			grfx.FillPolygon( this.m_brush, Corners );
			if ( bShowEdge == true )
			{
				grfx.DrawPolygon( m_pen, corners );
			}
		}

		/// <summary>
		/// Corners of elevator figure
		/// </summary>
		private PointF[] Corners
		{
			get
			{
				int hTop, hRoofBeg, hBodyBeg;

				if ( sideArrow == Side.N )
				{
					// The figure is centred vertically on the bar's top line: half its total
					// height lies above and half below. With roof 6 and body 12, hTop is Top - 9,
					// the roof base is Top - 3 and the body base is Top + 9.
					hTop = rcBar.Top - ( hRoof + hBody ) / 2;
					hRoofBeg = hTop + hRoof;
					hBodyBeg = hRoofBeg + hBody;
				}
				else
				{
					// For any side other than N the figure is mirrored onto the bottom line, with
					// the point below and the body above.
					hTop = rcBar.Bottom + ( hRoof + hBody ) / 2;
					hRoofBeg = hTop - hRoof;
					hBodyBeg = hRoofBeg - hBody;
				}

				// The five points run tip, right roof corner, right bottom, left bottom, left roof
				// corner, giving an arrow with its point at cxEdge.
				PointF[] ptF = new PointF[5];
				ptF[ 0 ] = new PointF( cxEdge, hTop );
				ptF[ 1 ] = new PointF( cxEdge + wHalf, hRoofBeg );
				ptF[ 2 ] = new PointF( cxEdge + wHalf, hBodyBeg );
				ptF[ 3 ] = new PointF( cxEdge - wHalf, hBodyBeg);
				ptF[ 4 ] = new PointF( cxEdge - wHalf, hRoofBeg );

				return ptF;
			}
		}

		/// <summary>
		/// Defines zones for mouse catching
		/// </summary>
		public override void DefineCover()
		{
			// The cover repeats the drawn polygon, so only the visible figure catches the mouse;
			// it has to be rebuilt after every change to cxEdge or rcBar.
			CoverNode[] seq = {	new CoverNode( 0, this.Corners, System.Windows.Forms.Cursors.Hand )	};
				
			this.cover = new Cover( seq );
		}
		
		/// <summary>
		/// Moves elevator
		/// </summary>
		/// <param name="dx">Offset in X-direction.</param>
		/// <param name="dy">Offset in Y-direction.</param>
		public override void Move( int dx, int dy )
		{
			cxEdge += dx;
			// Here coef is recomputed from the pixel edge and is not clamped; it stays in [0,1]
			// only because MoveNode checks the bounds first. A direct Move call can push it
			// outside. With Width 0 this divides by zero and gives infinity or NaN.
			coef = ( double )( cxEdge - rcBar.Left ) / rcBar.Width;
		}
		
		/// <summary>
		/// Parent area (track bar) rectangle
		/// </summary>
		public Rectangle ParentRect
		{
			set
			{
				// Resizing the bar keeps the relative position and moves the pixel edge to match.
				rcBar = new Rectangle( value.Left, value.Top, value.Width, value.Height );
				cxEdge = rcBar.Left + Convert.ToInt32( rcBar.Width * coef );
				DefineCover();
			}
		}

		/// <summary>
		/// Elevator moving handling
		/// </summary>
		/// <param name="iNode">Catching cover node ID</param>
		/// <param name="dx">Offset in X-direction.</param>
		/// <param name="dy">Offset in Y-direction.</param>
		/// <param name="ptM">Catch point</param>
		/// <param name="catcher">What button user presses</param>
		public override bool MoveNode( int iNode, int dx, int dy, Point ptM, System.Windows.Forms.MouseButtons catcher )
		{
			bool bMove = false;
			
			if ( catcher == System.Windows.Forms.MouseButtons.Left )
				if ( ( rcBar.Left <= cxEdge + dx ) && ( cxEdge + dx <= rcBar.Right ) )
				{
					Move( dx, 0 );
					bMove = true;
				}

			return bMove;
		}

		/// <summary>
		/// Saving elevator into registry
		/// </summary>
		/// <param name="regkey">Registry key</param>
		/// <param name="name">Keeping name.</param>
		public void IntoRegistry( RegistryKey regkey, string name )
		{
			try
			{
				// The order of these strings is the layout FromRegistry reads by index: rectangle
				// from 3, coefficient 7, sizes 8 to 10, side 11, edge flag 12, pen from 13, fill
				// color from 19. Any change here must be made there too.
				regkey.SetValue( name,
					new string[] { version.ToString(), ID.ToString(), ParentID.ToString(),
					rcBar.X.ToString(), rcBar.Y.ToString(), rcBar.Width.ToString(), rcBar.Height.ToString(),
					coef.ToString(),
					hRoof.ToString(), hBody.ToString(), wHalf.ToString(),
					((int) sideArrow).ToString(),
					bShowEdge.ToString(),
					m_pen.Color.A.ToString(), m_pen.Color.R.ToString(), m_pen.Color.G.ToString(), m_pen.Color.B.ToString(),
					m_pen.Width.ToString(), ((int) m_pen.DashStyle).ToString(),
					InnerColor.A.ToString(), InnerColor.R.ToString(), InnerColor.G.ToString(), InnerColor.B.ToString()
					}, RegistryValueKind.MultiString );
			}
			catch
			{
			}
		}

		/// <summary>
		/// Loading elevator from registry
		/// </summary>
		/// <param name="regkey">Registry key</param>
		/// <param name="name">Keeping name.</param>
		public static HorTrackBarSlider FromRegistry( RegistryKey regkey, string name )
		{
			try
			{
				string[] str = ( string[] ) regkey.GetValue( name );

				// A value needs all 23 strings written by IntoRegistry, indexes 0 to 22, and a
				// version of at least 606; anything shorter or older gives null instead of a
				// partly built slider.
				if ( ( str == null ) || ( str.Length < 23 ) || ( Convert.ToInt32( str[ 0 ] ) < 606 ) )
					return null;

				HorTrackBarSlider hbt = new HorTrackBarSlider(
						Auxi_Convert.ToRectangle( str, 3 ), Convert.ToDouble( str[7] ),
						Convert.ToInt32( str[8] ), Convert.ToInt32( str[9] ), Convert.ToInt32( str[10] ),
						( Side ) Convert.ToInt32( str[11] ), Convert.ToInt64( str[2] ) );

				hbt.ID = Convert.ToInt64( str[ 1 ] );
				hbt.ShowEdge = Convert.ToBoolean( str[ 12 ] );
				hbt.Pen = Auxi_Convert.ToPen( str, 13 );
				hbt.Brush = new SolidBrush( Auxi_Convert.ToColor( str, 19 ) );

				return hbt;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Saving elevator into file
		/// </summary>
		/// Elevator QQ:
		/// version ID ParentID
		/// X Y Width Height
		/// Coef
		/// hRoof hBody wHalf
		/// Side bShowEdge
		/// Pen
		/// InnerColor
		public void IntoFile( BinaryWriter bw )
		{
			try
			{
				// The write order must match FromFile exactly, since the binary stream has no
				// field markers.
				bw.Write( this.version );
				bw.Write( ID );
				bw.Write( ParentID );
				Auxi_IO.Write_Rectangle( bw, rcBar );
				bw.Write( coef );
				bw.Write( hRoof );
				bw.Write( hBody );
				bw.Write( wHalf );
				bw.Write( ( int ) sideArrow );
				bw.Write( bShowEdge );
				Auxi_IO.Write_Pen( bw, m_pen );
				Auxi_IO.Write_Color( bw, InnerColor );
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Loading elevator from file
		/// </summary>
		/// Elevator QQ:
		/// version ID ParentID
		/// X Y Width Height
		/// Coef
		/// hRoof hBody wHalf
		/// Side bShowEdge
		/// Pen
		/// InnerColor
		public static HorTrackBarSlider FromFile( BinaryReader br )
		{
			// A reading failure returns null, and the reader is left at whatever point it had
			// reached.
			try
			{	// Verification
				int nVer = br.ReadInt32();
				if ( nVer < 606 )
					return null;

				// Reading
				long lID, lParID;
				lID = br.ReadInt64();
				lParID = br.ReadInt64();
				Rectangle rcBar = Auxi_IO.Read_Rectangle( br );
				double coef = br.ReadDouble();
				int roof = br.ReadInt32();
				int body = br.ReadInt32();
				int half = br.ReadInt32();
				Side sidearrow = ( Side ) br.ReadInt32();
				bool bshowedge = br.ReadBoolean();
				Pen pen = Auxi_IO.Read_Pen( br );
				Color color = Auxi_IO.Read_Color( br );

				// Object
				HorTrackBarSlider hbt = new HorTrackBarSlider( rcBar, coef, roof, body, half, sidearrow, lParID );
				
				hbt.ID = lID;
				hbt.ShowEdge = bshowedge;
				hbt.Pen = pen;
				hbt.Brush = new SolidBrush( color );

				return hbt;
			}
			catch
			{
				return null;
			}
		}
#endregion
	}				// class HorTrackBarSlider
}

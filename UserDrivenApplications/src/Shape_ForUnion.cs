/*
 * Wraps exactly one of four union shapes (circle, regular polygon, rectangle, ring) behind one
 * common interface, so code can handle them all alike when it builds or breaks up unions. Each
 * constructor records which kind it holds in m_shape and stores the shape in its matching field,
 * leaving the other three null. Nearly every member after that switches on m_shape and forwards
 * the read, write or call to the stored shape. Rectangle shares its branch with default, so any
 * m_shape value outside the four named cases is treated as a rectangle.
 */
using System;
using MoveGraphLibrary;
using Microsoft.Win32;
using System.Drawing;

namespace UserDrivenApplications
{
	/// <summary>
	/// Which shape, for Union/Decomposition
	/// </summary>
	public enum Shape_forUnion {Circle,Polygon_Regular,Rectangle,Ring} ;

	/// <summary>
	/// Circle,Polygon,Rectangle,Ring
	/// </summary>
	public class Element_forUnion
	{
		// //
		private Shape_forUnion											m_shape ;
		/// <summary>
		/// Copied from the wrapped shape's ID once, at construction; ID returns this stored value
		/// and does not ask the wrapped shape again.
		/// </summary>
		private long													m_id ;
		/// <summary>
		/// Exactly one of these four fields is set, the one matching m_shape; the other three stay
		/// null for the object's whole life because no member reassigns them.
		/// </summary>
		private Circle_forUnion											m_circle ;
		private Polygon_Regular_forUnion								m_poly ;
		private Rectangle_forUnion										m_rect ;
		private Ring_forUnion											m_ring ;
		// //
		private int														m_version = 825 ;

		/// <summary>
		/// Creates a new element
		/// </summary>
		/// <param name="elem">the wrapped circle</param>
		public Element_forUnion(Circle_forUnion elem)
		{
			// The circle must be non-null, because reading its ID right here would otherwise throw
			// a NullReferenceException; the same holds for the other three constructors.
			m_shape						=	Shape_forUnion.Circle ;
			m_circle					=	elem ;
			m_id						=	m_circle.ID ;
		}

		/// <summary>
		/// Creates a new element
		/// </summary>
		/// <param name="elem">the wrapped regular polygon</param>
		public Element_forUnion(Polygon_Regular_forUnion elem)
		{
			m_shape						=	Shape_forUnion.Polygon_Regular ;
			m_poly						=	elem ;
			m_id						=	m_poly.ID ;
		}

		/// <summary>
		/// Creates a new element
		/// </summary>
		/// <param name="elem">the wrapped rectangle</param>
		public Element_forUnion(Rectangle_forUnion elem)
		{
			m_shape						=	Shape_forUnion.Rectangle ;
			m_rect						=	elem ;
			m_id						=	m_rect.ID ;
		}

		/// <summary>
		/// Creates a new element
		/// </summary>
		/// <param name="elem">the wrapped ring</param>
		public Element_forUnion(Ring_forUnion elem)
		{
			m_shape						=	Shape_forUnion.Ring ;
			m_ring						=	elem ;
			m_id						=	m_ring.ID ;
		}

		/// <summary>
		/// Copies the current element with all properties
		/// </summary>
		/// <param name="frm">host form</param>
		/// <param name="mvr">owner mover</param>
		/// <param name="ptC">center of element, shifting the current element</param>
		/// <returns>the copy</returns>
		public Element_forUnion Copy(System.Windows.Forms.Form frm , Mover mvr , PointF ptC)
		{
			// Asks the wrapped shape for its own copy, passing the form, mover and center
			// unchanged, then wraps that copy in a new element of the same kind, whose ID is taken
			// from the copy.
			switch( m_shape )
			{
				case Shape_forUnion.Circle:
					return new Element_forUnion( m_circle.Copy( frm , mvr , ptC ) ) ;					
				case Shape_forUnion.Polygon_Regular:
					return new Element_forUnion( m_poly.Copy( frm , mvr , ptC ) ) ;					
				case Shape_forUnion.Rectangle:
					return new Element_forUnion( m_rect.Copy( frm , mvr , ptC ) ) ;					
				case Shape_forUnion.Ring:
					return new Element_forUnion( m_ring.Copy( frm , mvr , ptC ) ) ;					
				// m_shape only ever holds one of the four named cases, because the constructors
				// set it, so this branch runs only for a value outside the enum; it then copies
				// m_rect like the Rectangle case.
				default:
					return new Element_forUnion( m_rect.Copy( frm , mvr , ptC ) ) ;					
			}
		}

		/// <summary>
		/// Getting the kind of shape
		/// </summary>
		public Shape_forUnion Shape
		{
			get{return m_shape;}
		}

		/// <summary>
		/// ID number
		/// </summary>
		public long ID
		{
			get{return m_id;}
		}

		/// <summary>
		/// Circle element
		/// </summary>
		public Circle_forUnion Circle
		{
			// These four accessors return null for every kind except the one in Shape, so callers
			// should check Shape first.
			get{return m_circle;}
		}

		/// <summary>
		/// Regular polygon element
		/// </summary>
		public Polygon_Regular_forUnion Polygon
		{
			get{return m_poly;}
		}

		/// <summary>
		/// Rectangle element
		/// </summary>
		public Rectangle_forUnion Rectangle
		{
			get{return m_rect;}
		}

		/// <summary>
		/// Ring element
		/// </summary>
		public Ring_forUnion Ring
		{
			get{return m_ring;}
		}

		/// <summary>
		/// The supervising mover
		/// </summary>
		public Mover Supervisor
		{
			get
			{
				// Same dispatch as every following switch: Rectangle and default share one body,
				// and because C# matches case labels before default wherever default is written,
				// Ring still reaches its own branch.
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.Supervisor ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.Supervisor ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.Supervisor ;
					case Shape_forUnion.Ring:
						return m_ring.Supervisor ;
				}
			}
		}

		/// <summary>
		/// Parent element
		/// </summary>
		public long ParentID
		{
			get
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.ParentID ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.ParentID ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.ParentID ;
					case Shape_forUnion.Ring:
						return m_ring.ParentID ;
				}
			}
			set
			{
				// Setters forward the value to the wrapped shape only; this wrapper keeps no copy,
				// so the next get reads it back from that shape.
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						m_circle.ParentID = value ;
						break ;
					case Shape_forUnion.Polygon_Regular:
						m_poly.ParentID = value ;
						break ;
					case Shape_forUnion.Rectangle:
					default:
						m_rect.ParentID = value ;
						break ;
					case Shape_forUnion.Ring:
						m_ring.ParentID = value ;
						break ;
				}
			}
		}

		/// <summary>
		/// Whether being a part of union
		/// </summary>
		public bool UnionPart
		{
			get
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.UnionPart ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.UnionPart ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.UnionPart ;
					case Shape_forUnion.Ring:
						return m_ring.UnionPart ;
				}
			}
			set
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						m_circle.UnionPart = value ;
						break ;
					case Shape_forUnion.Polygon_Regular:
						m_poly.UnionPart = value ;
						break ;
					case Shape_forUnion.Rectangle:
					default:
						m_rect.UnionPart = value ;
						break ;
					case Shape_forUnion.Ring:
						m_ring.UnionPart = value ;
						break ;
				}
			}
		}

		/// <summary>
		/// Index of parent element in Mover.Shapes
		/// </summary>
		public int ParentInMover
		{
			get
			{
				// Starts at -1, and -1 is also the result whenever the element is not part of a
				// union.
				int iPos						=		-1 ;
				// UnionPart is itself forwarded to the wrapped shape, so the wrapped shape's
				// ParentInMover is read only when that shape reports it belongs to a union.
				if( UnionPart )
				{
					switch( m_shape )
					{
						case Shape_forUnion.Circle:
							iPos					=		m_circle.ParentInMover ;
							break ;
						case Shape_forUnion.Polygon_Regular:
							iPos					=		m_poly.ParentInMover ;
							break ;
						case Shape_forUnion.Rectangle:
						default:
							iPos					=		m_rect.ParentInMover ;
							break ;
						case Shape_forUnion.Ring:
							iPos					=		m_ring.ParentInMover ;
							break ;
					}
				}
				return iPos ;
			}
		}

		/// <summary>
		/// LineAsNode flag of the wrapped shape
		/// </summary>
		public bool LineAsNode
		{
			get
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.LineAsNode ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.LineAsNode ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.LineAsNode ;
					case Shape_forUnion.Ring:
						return m_ring.LineAsNode ;
				}
			}
			set
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						m_circle.LineAsNode = value ;
						break ;
					case Shape_forUnion.Polygon_Regular:
						m_poly.LineAsNode = value ;
						break ;
					case Shape_forUnion.Rectangle:
					default:
						m_rect.LineAsNode = value ;
						break ;
					case Shape_forUnion.Ring:
						m_ring.LineAsNode = value ;
						break ;
				}
			}
		}

		/// <summary>
		/// A rectangle around the shape
		/// </summary>
		public RectangleF RectAround
		{
			get
			{
				// The bounding rectangle is computed by the wrapped shape; in the same way, Center
				// and InfoPoint below come from that shape's own geometry.
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.RectAround ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.RectAround ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.RectAround ;
					case Shape_forUnion.Ring:
						return m_ring.RectAround ;
				}
			}
		}

		/// <summary>
		/// color
		/// </summary>
		public Color Color
		{
			get
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.Color ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.Color ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.Color ;
					case Shape_forUnion.Ring:
						return m_ring.Color ;
				}
			}
			set
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						m_circle.Color = value ;
						break ;
					case Shape_forUnion.Polygon_Regular:
						m_poly.Color = value ;
						break ;
					case Shape_forUnion.Rectangle:
					default:
						m_rect.Color = value ;
						break ;
					case Shape_forUnion.Ring:
						m_ring.Color = value ;
						break ;
				}
			}
		}

		/// <summary>
		/// whether size can be changed or not
		/// </summary>
		public bool Resizable
		{
			get
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.Resizable ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.Resizable ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.Resizable ;
					case Shape_forUnion.Ring:
						return m_ring.Resizable ;
				}
			}
			set
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						m_circle.Resizable = value ;
						break ;
					case Shape_forUnion.Polygon_Regular:
						m_poly.Resizable = value ;
						break ;
					case Shape_forUnion.Rectangle:
					default:
						m_rect.Resizable = value ;
						break ;
					case Shape_forUnion.Ring:
						m_ring.Resizable = value ;
						break ;
				}
			}
		}

		/// <summary>
		/// whether rotation of shape can be changed or not
		/// </summary>
		public bool Rotatable
		{
			get
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.Rotatable ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.Rotatable ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.Rotatable ;
					case Shape_forUnion.Ring:
						return m_ring.Rotatable ;
				}
			}
			set
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						m_circle.Rotatable = value ;
						break ;
					case Shape_forUnion.Polygon_Regular:
						m_poly.Rotatable = value ;
						break ;
					case Shape_forUnion.Rectangle:
					default:
						m_rect.Rotatable = value ;
						break ;
					case Shape_forUnion.Ring:
						m_ring.Rotatable = value ;
						break ;
				}
			}
		}

		/// <summary>
		/// whether shape can be moved or not
		/// </summary>
		public bool Movable
		{
			get
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.Movable ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.Movable ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.Movable ;
					case Shape_forUnion.Ring:
						return m_ring.Movable ;
				}
			}
			set
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						m_circle.Movable = value ;
						break ;
					case Shape_forUnion.Polygon_Regular:
						m_poly.Movable = value ;
						break ;
					case Shape_forUnion.Rectangle:
					default:
						m_rect.Movable = value ;
						break ;
					case Shape_forUnion.Ring:
						m_ring.Movable = value ;
						break ;
				}
			}
		}

		/// <summary>
		/// Center of shape
		/// </summary>
		public PointF Center
		{
			get
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.Center ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.Center ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.Center ;
					case Shape_forUnion.Ring:
						return m_ring.Center ;
				}
			}
			// Setting Center moves the wrapped shape; whatever the shape does to its outline or
			// cover when its center changes happens inside its own setter.
			set
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						m_circle.Center = value ;
						break ;
					case Shape_forUnion.Polygon_Regular:
						m_poly.Center = value ;
						break ;
					case Shape_forUnion.Rectangle:
					default:
						m_rect.Center = value ;
						break ;
					case Shape_forUnion.Ring:
						m_ring.Center = value ;
						break ;
				}
			}
		}

		/// <summary>
		/// Point for information
		/// </summary>
		public PointF InfoPoint
		{
			get
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.InfoPoint ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.InfoPoint ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.InfoPoint ;
					case Shape_forUnion.Ring:
						return m_ring.InfoPoint ;
				}
			}
		}

		/// <summary>
		/// Draws element to host element
		/// </summary>
		/// <param name="grfx">Graphics object of host element</param>
		public void Draw(Graphics grfx)
		{
			// Draws only the wrapped shape, and the Visible flag is not checked here.
			switch( m_shape )
			{
				case Shape_forUnion.Circle:
					m_circle.Draw( grfx ) ;
					break ;
				case Shape_forUnion.Polygon_Regular:
					m_poly.Draw( grfx ) ;
					break ;
				case Shape_forUnion.Rectangle:
				default:
					m_rect.Draw( grfx ) ;
					break ;
				case Shape_forUnion.Ring:
					m_ring.Draw( grfx ) ;
					break ;
			}
		}

		/// <summary>
		/// Visibility status
		/// </summary>
		public bool Visible
		{
			get
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						return m_circle.Visible ;
					case Shape_forUnion.Polygon_Regular:
						return m_poly.Visible ;
					case Shape_forUnion.Rectangle:
					default:
						return m_rect.Visible ;
					case Shape_forUnion.Ring:
						return m_ring.Visible ;
				}
			}
			set
			{
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						m_circle.Visible = value ;
						break ;
					case Shape_forUnion.Polygon_Regular:
						m_poly.Visible = value ;
						break ;
					case Shape_forUnion.Rectangle:
					default:
						m_rect.Visible = value ;
						break ;
					case Shape_forUnion.Ring:
						m_ring.Visible = value ;
						break ;
				}
			}
		}

		/// <summary>
		/// Integrates element into a mover
		/// </summary>
		/// <param name="mv">target mover</param>
		/// <param name="iPos">target position</param>
		public void IntoMover(Mover mv,int iPos)
		{
			// An invisible element is skipped and left out of the mover entirely, which means it
			// cannot be grabbed or moved with the mouse.
			if( Visible )
			{
				// Clamps the position into the range 0 to mv.Count so the insert stays within
				// range: with mv.Count 4, an iPos of -3 becomes 0 (front), 10 becomes 4 (end), and
				// 2 stays 2.
				iPos		=	Math.Min( Math.Max( 0 , iPos ) , mv.Count ) ;
				// The wrapped shape inserts itself into the mover, so the mover holds that shape
				// and not this wrapper.
				switch( m_shape )
				{
					case Shape_forUnion.Circle:
						m_circle.IntoMover( mv , iPos ) ;
						break ;
					case Shape_forUnion.Polygon_Regular:
						m_poly.IntoMover( mv , iPos ) ;
						break ;
					case Shape_forUnion.Rectangle:
					default:
						m_rect.IntoMover( mv , iPos) ;
						break ;
					case Shape_forUnion.Ring:
						m_ring.IntoMover( mv , iPos ) ;
						break ;
				}
			}
		}

		/// <summary>
		/// Saves important properties of element into a registry
		/// </summary>
		/// <param name="regkey">registry key</param>
		/// <param name="strAdd">add on to be appended to keys</param>
		public void IntoRegistry(Microsoft.Win32.RegistryKey regkey , string strAdd)
		{
			// Each shape writes its own registry values; strAdd is passed through unchanged, so
			// two elements saved under one key need different strAdd values or the later write
			// replaces the earlier.
			switch( m_shape )
			{
				case Shape_forUnion.Circle:
					m_circle.IntoRegistry( regkey , strAdd ) ;
					break ;
				case Shape_forUnion.Polygon_Regular:
					m_poly.IntoRegistry( regkey , strAdd ) ;
					break ;
				case Shape_forUnion.Rectangle:
				default:
					m_rect.IntoRegistry( regkey , strAdd) ;
					break ;
				case Shape_forUnion.Ring:
					m_ring.IntoRegistry( regkey , strAdd ) ;
					break ;
			}
		}
	}
}

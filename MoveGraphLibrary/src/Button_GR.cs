using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Basic abstract class for single-node Buttons (the base of Button_Uni, Button_Drawing and Button_Text)
	/// </summary>
	public abstract class Button_GR : GraphicalObject
	{
		/// <summary>
		/// MinimumSide clamps sizes in the constructor, makes the size setters ignore smaller
		/// values, and bounds resizing in Press. MaximumSide bounds resizing only.
		/// </summary>
		private static float minSide			= 10;
		private static float maxSide			= 4000;

		/// <summary>
		/// Node numbers are indexes into the 13-entry cover built by DefineCover. Corner nodes 4-7
		/// minus 4 give the ptsCorner index (LT, RT, RB, LB). Press casts nodes 4-11 minus 4 to
		/// RectBorderPart, so this numbering and that enum must keep the same order. Node_Body must
		/// stay the highest number, because Press and MoveNode test ranges with "&lt;".
		/// </summary>
		static public int Node_Corner_LT	= 4;
		static public int Node_Corner_RT	= 5;
		static public int Node_Corner_RB	= 6;
		static public int Node_Corner_LB	= 7;
		static public int Node_Border_Left	= 8;
		static public int Node_Border_Right	= 9;
		static public int Node_Border_Top	= 10;
		static public int Node_Border_Bottom= 11;
		static public int Node_Body			= 12;
		private	int m_version = 805;


		private Form m_form;
		private Mover m_supervisor;
		/// <summary>
		/// Corner order is LT, RT, RB, LB. Left, Right, Bottom and MainElementArea read fixed
		/// indexes, and every edit must keep the four points an axis-aligned rectangle.
		/// </summary>
		private PointF[] ptsCorner;
		protected PointF ptEndIn;		//pair of points for move side-border.
		protected PointF ptEndOut;
		private Resizing m_resize;
		private bool bEnabled;
		private bool bPressed;
		private SolidBrush m_brushVeil = new SolidBrush (Auxi_Colours.TransparentColor (Color.LightGray, 0.35));
		private Comment_toRectangle_Uni m_cmnt;
		private RectangleF m_rcLimit = RectangleF.Empty;
		private AccessType m_accessType;
		protected PointF ptPressed;
		protected RectangleF rcForPressedMouse;

		/// <summary>
		/// The constructor with the limit of region for its appearance (where rectangle is partly or completely hidden).
		/// The area is in the Form's coordinates.
		/// </summary>
		/// <param name="mvr"> it is Mover for the object. </param>
		/// <param name="rc"> it is the button area. </param>
		public Button_GR (Form frm, Mover mvr, RectangleF rc, RectangleF rc_limit)
			: base ()
		{
			m_form = frm;
			m_supervisor = mvr;
			// Sizes below MinimumSide, zero and negative ones included, become MinimumSide. For
			// example, a 4 x 30 rectangle becomes 10 x 30 at the same top-left point. No upper
			// limit is applied here.
			float w = Math.Max (minSide, rc.Width);
			float h = Math.Max (minSide, rc.Height);
			float xLeft = rc.Left;
			float xRight = xLeft + w;
			float yTop = rc.Top;
			float yBottom = yTop + h;
			ptsCorner = Auxi_Geometry.Rectangle_Corners (xLeft, yTop, xRight, yBottom);
			bEnabled = true;
			bPressed = false;
			m_resize = Resizing.Any;

			// An empty rc_limit means the button is not limited.
			m_accessType = Auxi_Geometry.LimitationByRectangle (rc_limit, out m_rcLimit);
		}


		/// <summary>
		/// The constructor without the limitation area for its appearance (where rectangle is partly or completely hidden).
		/// The area is in the Form's coordinates.
		/// </summary>
		/// <param name="mvr"> it is Mover for the object. </param>
		/// <param name="rc"> it is the button area. </param>
		public Button_GR (Form frm, Mover mvr, RectangleF rc)
			: this (frm, mvr, rc, System.Drawing.RectangleF.Empty)
		{

		}


		/// <summary>
		/// Draws the button.
		/// </summary>
		public abstract void Draw (Graphics grfx);

		/// <summary>
		/// Saves the button in Current User-Registry.
		/// </summary>
		public abstract void IntoRegistry (Microsoft.Win32.RegistryKey regkey, string strAdd);


		/// <summary>
		/// It is always false because object has own drawing.
		/// </summary>
		public sealed override bool ShowCover
		{
			get {return false;}
		}

		/// <summary>
		/// Returns AccessType for element.
		/// </summary>
		public AccessType AccessType
		{
			get {return m_accessType;}
		}

		/// <summary>
		/// AreaOfLimit sets area limitation for appearance (for partial appearance or disappearance).
		/// </summary>
		public RectangleF AreaOfLimit
		{
			set
			{
				// The new limit is passed to the comment and the cover is rebuilt, because
				// DefineCover builds its outer nodes from m_rcLimit.
				m_accessType = Auxi_Geometry.LimitationByRectangle (value, out m_rcLimit);
				if (CommentExist)
					m_cmnt.AreaOfLimit = m_rcLimit;
				DefineCover();
			}
			get {return m_rcLimit;}
		}


		/// <summary>
		/// The parent Form.
		/// </summary>
		public Form ParentForm
		{
			get {return m_form;}
		}

		/// <summary>
		/// Mover that is the supervisor of the drawer's components.
		/// </summary>
		public Mover Supervisor
		{
			get {return m_supervisor;}
		}

		/// <summary>
		/// Returns the limitation side for buttons sizes.
		/// </summary>
		static public float MinimumSide
		{
			get {return minSide;}
		}

		/// <summary>
		/// Returns the limitation side for buttons sizes.
		/// </summary>
		static public float MaximumSide
		{
			get {return maxSide;}
		}

		/// <summary>
		/// The background color of the Button drawing by Parent.
		/// </summary>
		public Color Background
		{
			get {return m_form.BackColor;}
		}

		/// <summary>
		/// Allows the buttons valid action.
		/// </summary>
		public bool Enabled
		{
			get {return bEnabled;}
			// Changing this neither rebuilds the cover nor redraws. Draw reads the value each
			// time, so the caller must repaint.
			set {bEnabled = value;}
		}

		/// <summary>
		/// Allows the button's moving.
		/// </summary>
		public new bool Movable
		{
			get {return base.Movable;}
			set
			{
				// The base value is set before DefineCover, because the cover reads Movable to
				// choose the no-move cursor.
				base.Movable = value;
				if (CommentExist)
					m_cmnt.Movable = value;
				DefineCover();
			}
		}

		/// <summary>
		/// The opportunity to see name of mover's component through the object.
		/// </summary>
		public new bool TransparentForMover
		{
			get
			{return base.TransparentForMover;}
			set
			{
				base.TransparentForMover = value;
				if (CommentExist)
					m_cmnt.TransparentForMover = value;
			}
		}

		/// <summary>
		/// Button appearance.
		/// </summary>
		public bool Pressed
		{
			get {return bPressed;}
			set {bPressed = value;}
		}

		/// <summary>
		/// Returns the recommended interval for default Comment location near parent Rectangle side.
		/// </summary>
		static public float Comment_DefaultSpace (Side side_cmnt)
		{
			// A comment on the east or west side gets a 4-pixel gap; the north and south sides get
			// none.
			float flSpace = ((side_cmnt == Side.E) || (side_cmnt == Side.W)) ? 4 : 0;
			return flSpace;
		}


		/// <summary>
		/// The point of the left-top corner of the button (the main moving point).
		/// </summary>
		public PointF Location
		{
			// The offset is truncated to whole pixels. For example, moving from X = 10 to 15.7
			// shifts by 5, leaving the button at 15.
			set {Move ((int)(value.X - ptsCorner[0].X), (int)(value.Y - ptsCorner[0].Y));}
			get {return ptsCorner[0];}
		}

		/// <summary>
		/// The center of the button's rectangle area.
		/// </summary>
		public PointF Center
		{
			set {Location = new PointF (value.X - Width / 2, value.Y - Height / 2);}
			get {return Auxi_Geometry.Middle (MainElementArea);}
		}

		/// <summary>
		/// Returns the points_corners of the button area.
		/// </summary>
		public PointF[] Corners
		{
			// This returns the internal array itself, so changing its points bypasses DefineCover
			// and InformComment.
			get {return ptsCorner;}
		}

		/// <summary>
		/// The left side of the button area.
		/// </summary>
		public float Left
		{
			get {return ptsCorner[0].X;}
		}

		/// <summary>
		/// The right side of the button area.
		/// </summary>
		public float Right
		{
			get {return ptsCorner[1].X;}
		}

		/// <summary>
		/// The top side of the button area.
		/// </summary>
		public float Top
		{
			get {return ptsCorner[0].Y;}
		}

		/// <summary>
		/// The bottom side of the button area.
		/// </summary>
		public float Bottom
		{
			get {return ptsCorner[3].Y;}
		}

		/// <summary>
		/// Rectangle of the button's own drawing area.
		/// </summary>
		public RectangleF MainElementArea
		{
			get {return System.Drawing.RectangleF.FromLTRB (ptsCorner[0].X, ptsCorner[0].Y, ptsCorner[2].X, ptsCorner[2].Y);}
		}

		/// <summary>
		/// The Rectangle occupied by all elements: the button and comment.
		/// </summary>
		public RectangleF RectAround
		{
			get
			{
				RectangleF rc = MainElementArea;

				if (CommentExist && m_cmnt.Visible)
					rc = RectangleF.Union (rc, m_cmnt.RectAround);

				return rc;
			}
		}

		/// <summary>
		/// The width of the button area.
		/// </summary>
		public float Width
		{
			set
			{
				// Values below MinimumSide are silently ignored. The left edge stays and only the
				// right edge moves.
				if (value >= minSide)
				{
					ptsCorner[1].X = ptsCorner[2].X = ptsCorner[0].X + value;
					DefineCover ();
					InformComment ();
				}
			}
			get {return ptsCorner[1].X - ptsCorner[0].X;}
		}

		/// <summary>
		/// The height of the button area.
		/// </summary>
		public float Height
		{
			set
			{
				if (value >= minSide)
				{
					ptsCorner[2].Y = ptsCorner[3].Y = ptsCorner[0].Y + value;
					DefineCover ();
					InformComment ();
				}
			}
			get {return ptsCorner[3].Y - ptsCorner[0].Y;}
		}

		/// <summary>
		/// The size of the button area.
		/// </summary>
		public SizeF Size
		{
			set
			{
				if (value.Width >= minSide && value.Height >= minSide)
				{
					ptsCorner[1].X = ptsCorner[2].X = ptsCorner[0].X + value.Width;
					ptsCorner[2].Y = ptsCorner[3].Y = ptsCorner[0].Y + value.Height;
					DefineCover ();
					InformComment ();
				}
			}
			get {return new SizeF (Width, Height);}
		}

		/// <summary>
		/// It is used to transfer to comment of parent button's coordinates when button moves.
		/// </summary>
		protected void InformComment ()
		{
			if (CommentExist)
				m_cmnt.ParentRect = MainElementArea;
		}

		/// <summary>
		/// Returns "true" if the button's comment is.
		/// </summary>
		public bool CommentExist
		{
			get {return (m_cmnt != null);}
		}

		/// <summary>
		/// The button's comment.
		/// </summary>
		public Comment_toRectangle_Uni Comment
		{
			set
			{
				// Null clears the comment. Only a non-null comment receives the button's ID and
				// limit.
				m_cmnt = value;
				if (value != null)
				{
					m_cmnt.ParentID = (ID);
					m_cmnt.AreaOfLimit = AreaOfLimit;
				}
			}
			get {return m_cmnt;}
		}

		/// <summary>
		/// The button's comment with any location and any basis point of text.
		/// </summary>
		public void SetComment (PointF pt, TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr)
		{
			// Any earlier comment is replaced. The new one takes the current button area and
			// limit, so the button must be placed before this is called.
			m_cmnt = new Comment_toRectangle_Uni (m_form, m_supervisor, MainElementArea, pt, basis_txt, txt, fnt, ang_Deg, clr,
				AreaOfLimit);
			m_cmnt.ParentID = (ID);
		}

		/// <summary>
		/// The button's comment with any location and any basis point of text.
		/// </summary>
		public void SetComment (double xcoef, double ycoef, TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr)
		{
			SetComment (Auxi_Geometry.LocationByCoefficients (MainElementArea, xcoef, ycoef), basis_txt, txt, fnt, ang_Deg, clr);
		}

		/// <summary>
		/// The button's comment.
		/// </summary>
		public void SetComment (Side side, SideAlignment alignment, float space, string txt, Font fnt, double ang_Deg, Color clr)
		{
			PointF pt;
			TextBasis basis_txt;
			Auxi_Convert.SideAlignmentIntoPointBase (MainElementArea, side, alignment, space, out pt, out basis_txt);

			SetComment (pt, basis_txt, txt, fnt, ang_Deg, clr);
		}

		/// <summary>
		/// The button's comment.
		/// </summary>
		public void SetComment (string txt, Font fnt, double ang_Deg, Color clr)
		{
			SetComment (Side.E, SideAlignment.Center, Comment_DefaultSpace (Side.E),
				txt, fnt, ang_Deg, clr);
		}


		/// <summary>
		/// The button's comment.
		/// </summary>
		public void SetComment (string txt, Font fnt)
		{
			SetComment (txt, fnt, 0, m_form.ForeColor);
		}


		/// <summary>
		/// The button's comment.
		/// </summary>
		public void SetComment (string txt, Color clr)
		{
			SetComment (txt, m_form.Font, 0, clr);
		}
		


		/// <summary>
		/// The button's comment.
		/// </summary>
		public void SetComment (string txt)
		{
			SetComment (txt, m_form.Font);
		}


		/// <summary>
		/// Comment's font
		/// </summary>
		public Font CommentFont
		{
			set
			{
				if (CommentExist)
					m_cmnt.Font = value;
			}
			get
			{
				if (CommentExist)
					return m_cmnt.Font;
				return m_form.Font;
			}
		}


		/// <summary>
		/// Veiling bright background when button is Unable.
		/// </summary>
		protected SolidBrush BrushVeil
		{
			get {return m_brushVeil;}
		}


		/// <summary>
		/// The initial embedding of button object to Mover.
		/// </summary>
		public void IntoMover (Mover mv, int iPos)
		{
			// Invisible buttons are not added. The position is clamped to 0..Count, and the
			// comment inserted at the same index ends up just ahead of the button.
			if (Visible)
			{
				iPos = Math.Min (Math.Max (0, iPos), mv.Count);
				mv.Insert (iPos, this);

				if (CommentExist && m_cmnt.Visible)
					mv.Insert (iPos, m_cmnt);
			}
		}

		/// <summary>
		/// The resizing indicator
		/// </summary>
		public Resizing Resizing
		{
			set
			{
				m_resize = value;
				DefineCover ();
			}
			get {return m_resize;}
		}


		/// <summary>
		/// Placing of the mouse in the pressed place.
		/// </summary>
		protected void AdjustCursorPosition (PointF pt)
		{
			m_supervisor.MouseTraced = false;
			// pt is in form coordinates, while Cursor.Position uses screen coordinates.
			Cursor.Position = m_form.PointToScreen (Point.Round (pt));
			m_supervisor.MouseTraced = true;
		}


		/// <summary>
		/// Defind cover for Cursor Reaction.
		/// </summary>
		public override void DefineCover()
		{
			// Resizing.Any gives 4-pixel corner nodes and 3-pixel borders. WE keeps only the left
			// and right borders, NS only the top and bottom. Any other value leaves every resize
			// node at zero width.
			float dc = m_resize == Resizing.Any ? 4 : 0;
			float dWidth = (m_resize == Resizing.Any || m_resize == Resizing.WE) ? 3 : 0;
			float dHeight = (m_resize == Resizing.Any || m_resize == Resizing.NS) ? 3 : 0;

			CoverNode[] nodes = new CoverNode [13];

			//1.What's outside Bounds are transparent for press() and act like restriction () for Move ().
			Auxi_Common.Nodes_Rectangle_TransparentAround (nodes, m_rcLimit);

			//2.Resizing.
			Auxi_Common.Nodes_RectangleCorners (nodes, Node_Corner_LT, MainElementArea, dc);

			nodes [Node_Border_Left] = new CoverNode (Node_Border_Left, ptsCorner[0], ptsCorner[3], dWidth, Cursors.SizeWE);
			nodes [Node_Border_Right] = new CoverNode (Node_Border_Right, ptsCorner[1], ptsCorner[2], dWidth, Cursors.SizeWE);
			nodes [Node_Border_Top] = new CoverNode (Node_Border_Top, ptsCorner[0], ptsCorner[1], dHeight, Cursors.SizeNS);
			nodes [Node_Border_Bottom] = new CoverNode (Node_Border_Bottom, ptsCorner[3], ptsCorner[2], dHeight, Cursors.SizeNS);

			//3.Smooth moving.
			nodes [Node_Body] = new CoverNode (Node_Body, ptsCorner);

			cover = new Cover (nodes);

			// With moving off, the body shows the no-move cursor, and MoveNode sends the mouse
			// back to the press point.
			if (!Movable)
				cover.SetCursor (NodeShape.Polygon, Cursors.NoMove2D);
			if (TransparentForMover)
				cover.SetBehaviour (Behaviour.Transparent);
		}

		/// <summary>
		/// Method Press() for Button: only the left button acts.
		/// </summary>
		public void Press (Point ptMouse, MouseButtons catcher, int iNode)
		{
			if (catcher == MouseButtons.Left)
				Press (ptMouse, iNode);
		}

		/// <summary>
		/// Method Press() for Button, pressed by the left mouse button.
		/// </summary>
		public void Press (Point ptMouse, int iNode)
		{
			PointF ptCatch;

			//1.Ect.Sides.
			if (iNode < Node_Body)
			{
				RectBorderPart part = (RectBorderPart) (iNode - 4);
				// While resizing, each side is held between MinimumSide and MaximumSide.
				RectRange range = new RectRange (minSide, maxSide, minSide, maxSide);

				// From the press, this fixes the area a corner may reach (rcForPressedMouse)
				// and the segment a border may slide along (ptEndIn to ptEndOut). MoveNode
				// relies on both.
				Auxi_Geometry.Rectangle_BorderPress (ptMouse, part, Corners, range,
					out ptCatch, out ptEndIn, out ptEndOut, out rcForPressedMouse);
			}
			//2.Smooth moving.
			else
			{
				// The press point is kept so a non-movable button can return the mouse to it.
				// Only an enabled button shows as pressed.
				ptPressed = ptCatch = ptMouse;
				if (Enabled)
					Pressed = true;
			}

			// The cursor is put on the catch point, so later mouse deltas start from the
			// node's exact position.
			AdjustCursorPosition (ptCatch);
		}

		/// <summary>
		/// Move method for Universal Button
		/// </summary>
		public override void Move (int dx, int dy)
		{
			for (int i = 0; i < 4; i++)
			{
				ptsCorner[i].X += dx;
				ptsCorner[i].Y += dy;
			}
			InformComment ();
		}

		/// <summary>
		/// MoveNode method for Universal Button
		/// </summary>
		public override bool MoveNode (int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			bool bVisualReaction = false;

			if (catcher == MouseButtons.Left)
			{
				//1.Rectangle Side Points
				if (iNode < Node_Border_Left)
				{
					int iSidePt = iNode - 4;
					// Inside the allowed area the corner follows the mouse. Outside it, the corner
					// snaps to the nearest point on that area's border, and the cursor is moved
					// there.
					bool bCatchSidePt = rcForPressedMouse.Contains (ptMouse);

					if (bCatchSidePt)
						ptsCorner[iSidePt] = ptMouse;
					else
						ptsCorner[iSidePt] = Auxi_Geometry.Polyline_NearestPoint (ptMouse, Auxi_Geometry.Rectangle_Border (rcForPressedMouse));

					switch (iSidePt)
					{
						// The two neighbours of the moved corner take its X and Y, so the four
						// points stay a rectangle.
						case 0:	//Interchange 2*((A0-A3), (A1-A2))
							ptsCorner[3].X = ptsCorner[iSidePt].X;
							ptsCorner[1].Y = ptsCorner[iSidePt].Y;
							break;
						case 1:	//Interchange 2*((A0-A3), (A1-A2))
							ptsCorner[2].X = ptsCorner[iSidePt].X;
							ptsCorner[0].Y = ptsCorner[iSidePt].Y;
							break;
						case 2:	//Interchange 2*((A0-A1), (A3-A2))
							ptsCorner[1].X = ptsCorner[iSidePt].X;
							ptsCorner[3].Y = ptsCorner[iSidePt].Y;
							break;
						case 3:	//Interchange 2*((A0-A1), (A3-A2))
							ptsCorner[0].X = ptsCorner[iSidePt].X;
							ptsCorner[2].Y = ptsCorner[iSidePt].Y;
							break;
					}

					DefineCover ();
					if (!bCatchSidePt)
						AdjustCursorPosition (ptsCorner[iSidePt]);
					bVisualReaction = true;
				}

				//2.Rectangle Border Points
				else if (iNode < Node_Body)
				{
					// The border only slides along the segment fixed at Press, which keeps the
					// size in range.
					PointF ptMove = Auxi_Geometry.Segment_NearestPoint (ptMouse, ptEndIn, ptEndOut);

					//Moving the border.
					if (iNode == Node_Border_Left)
						ptsCorner[0].X = ptsCorner[3].X = ptMove.X;
					else if (iNode == Node_Border_Right)
						ptsCorner[1].X = ptsCorner[2].X = ptMove.X;
					else if (iNode == Node_Border_Top)
						ptsCorner[0].Y = ptsCorner[1].Y = ptMove.Y;
					else
						ptsCorner[2].Y = ptsCorner[3].Y = ptMove.Y;

					DefineCover (); 
					AdjustCursorPosition (ptMove);
					bVisualReaction = true;
				}
				
				//3.Rectangle - smooth move.
				else if (Movable)
				{
					Move (dx, dy);
					bVisualReaction = true;
				}
				else
					AdjustCursorPosition (ptPressed);

			}

			// This runs for every branch, so the comment follows resizing as well as moving.
			InformComment ();
			return bVisualReaction;
		}
	}
}

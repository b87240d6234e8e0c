/*
 * Shows an image in a rectangle with a fixed width-to-height ratio, clipped to an optional limit
 * area, and lets a Mover drag it by its body or resize it by its four corners through a cover of
 * corner and body nodes. Press on a corner stores a segment along the diagonal from the opposite
 * corner, and MoveNode projects the mouse onto that segment, so the ratio is kept and the diagonal
 * cannot shrink below minDiagonal. Press must therefore come before MoveNode on a corner. An
 * optional attached comment is kept in step through InformComment and gets the same limit area,
 * movability and transparency. The state can be saved to the registry as a 16-item multi-string
 * and restored from it if the version matches.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	public class Rectangle_Image_Uni : GraphicalObject
	{
		const string nameMain = "Rectangle_Image_Uni_";

		/// <summary>
		/// Written as the first registry item; FromRegistry rejects data whose first item differs
		/// from this value.
		/// </summary>
		private const int m_version = 823;//2015 23/8
		//===========================================
		private Form m_form;
		private Mover m_supervisor;
		/// <summary>
		/// Shared by all instances: the constructor raises the lesser side to at least this value,
		/// and minDiagonal is derived from it.
		/// </summary>
		private static float minSide = 40.0f;//define a minimum for image resizing
		//===========================================
		private bool bResizable = true;
		//===========================================
		private PointF[] ptsCorner;//the 4 corners used as resizing grips

		private double fRatio_WH;//=W/H;
		/// <summary>
		/// Angle between the diagonal and the horizontal side, atan(H/W); for ratio 2 it is
		/// atan(0.5), about 26.57 degrees.
		/// </summary>
		private double angleByRatio;
		/// <summary>
		/// Diagonal length at which the lesser side equals minSide; for ratio 2, 40 / sin(26.57°) ≈
		/// 89.4, giving height 40 and width 80.
		/// </summary>
		private double minDiagonal;
		//===========================================
		private Image m_image;

		private string strImage = "";
		//===================================================
		//limitation area and the type of accesslimitation
		private RectangleF m_rcLimit = RectangleF.Empty;//<--out our RectLimit must contain all the elements that are our child Comments,scrollbars,resizegrips
		//======================================================
		private Comment_toRectangle_Uni m_cmnt = null;
		private AccessType m_accessType;
		//=========================================
		//it is to store the end points of resizing draggline challenge
		private PointF ptEndIn;
		/// <summary>
		/// Together with ptEndIn, the ends of the segment that Press sets along the pressed
		/// corner's diagonal; MoveNode keeps the corner on it.
		/// </summary>
		private PointF ptEndOut;
		//===============================================
		private PointF ptPressed;//we use it to retain the pressed point when attempt to move,but the moving is unable for this object
		//===============================================
		public static int Node_Corner_LT = 4;
		/// <summary>
		/// Corner nodes are numbered 4 to 7 in ptsCorner order, so node minus 4 gives the corner
		/// index.
		/// </summary>
		public static int Node_Corner_RT = 5;
		public static int Node_Corner_RB = 6;
		public static int Node_Corner_LB = 7;
		/// <summary>
		/// Highest node number; the cover array has Node_Body+1 entries, and Press and MoveNode
		/// treat any lower node as a corner.
		/// </summary>
		public static int Node_Body = 8;//the central  node the rectangele as a whole
		
		//============================================================
		//variation the ctor as a function of specified ratioWH
		public Rectangle_Image_Uni(Form frm, Mover mvr, PointF ptLT, float lesserSide, string strFullPath, Image image, double ratioWH, RectangleF rc_limit)
		{
			this.m_form = frm;
			this.m_supervisor = mvr;
			this.strImage = strFullPath;
			this.m_image = image;
			this.fRatio_WH = ratioWH;
			angleByRatio = Math.Atan(1 / fRatio_WH);
			minDiagonal = minSide / Math.Min(Math.Sin(angleByRatio), Math.Cos(angleByRatio));
			// E.g. lesserSide 30 with ratio 2 becomes 40, giving height 40 and width 80; ratio 0.5
			// with 60 gives width 60 and height 120.
			lesserSide = Math.Max(lesserSide, minSide);//check
			float f_width, f_height;
			if (fRatio_WH <= 1.0)
			{
				f_width = lesserSide;
				f_height = (float)(f_width / fRatio_WH);
			}
			else
			{
				f_height = lesserSide;
				f_width = (float)(f_height * fRatio_WH);
			}
			float left = ptLT.X;
			float right = left + f_width;
			float top = ptLT.Y;
			float bottom = top + f_height;
			// The getters below read these corners in the order LT, RT, RB, LB.
			ptsCorner = Auxi_Geometry.Rectangle_Corners(left, top, right, bottom);
			//
			m_accessType = Auxi_Geometry.LimitationByRectangle(rc_limit, out m_rcLimit);
		}
		/// <summary>
		/// Same as above with an empty limit rectangle.
		/// </summary>
		public Rectangle_Image_Uni(Form frm, Mover mvr, PointF ptLT, float lesserSide, string strFullPath, Image image, double ratioWH):this(frm,mvr,ptLT,lesserSide,strFullPath,image,ratioWH,RectangleF.Empty){}
		//
		public override sealed bool ShowCover
		{
			get { return false; }
		}
		public AccessType AccessType
		{
			get { return m_accessType; }
		}
		public RectangleF AreaOfLimit
		{
			get { return m_rcLimit; }
			set
			{
				// The cover is rebuilt because its nodes are built from m_rcLimit.
				m_accessType = Auxi_Geometry.LimitationByRectangle(value,out m_rcLimit);
				if (CommentExist)
				{
					m_cmnt.AreaOfLimit= m_rcLimit;
				}
				DefineCover();
			}
		}
		//
		public Form ParentForm { get { return m_form; } }
		public Mover Supervisor { get{return m_supervisor;}}
		//
		public static float Comment_DefaultSpace(Side side_cmnt)
		{
			// East and west comments get a 4-unit gap from the rectangle; north and south get
			// none.
			float space=(side_cmnt==Side.E || side_cmnt==Side.W)? 4 :0;
			return space;
		}

		public bool Movable
		{
			set
			{
				// The cover is rebuilt so that a non-movable body shows the NoMove2D cursor.
				base.Movable = value;
				if (CommentExist)
				{
					m_cmnt.Movable=value;
				}
				DefineCover();
			}
			get { return base.Movable; }
		}
		public bool TransparentForMover
		{
			set
			{
				base.TransparentForMover = value;
				if (CommentExist)
				{
					m_cmnt.TransparentForMover=value;
				}
			}
			get { return base.TransparentForMover; }
		}
		public bool Resizable
		{
			set { bResizable = value; DefineCover(); }
			get { return bResizable; }
		}
		//
		public PointF Location
		{
			// Offsets are cut to int because Move takes ints, e.g. moving from X 0 to 10.7 shifts
			// by 10.
			set{Move((int)(value.X - ptsCorner[0].X), (int)(value.Y - ptsCorner[0].Y));}
			get{return ptsCorner[0];}
		}
		public PointF[] Corners
		{
			get { return ptsCorner; }
		}
		//3/11/2015
		public float Left
		{
			get { return ptsCorner[0].X; }
		}
		public float Right
		{
			get { return ptsCorner[1].X; }
		}
		public float Top
		{
			get { return ptsCorner[0].Y; }
		}
		public float Bottom
		{
			get { return ptsCorner[3].Y; }
		}
		//3/11/2015
		public RectangleF MainElementArea
		{
			// Built from the LT and RB corners.
			get { return RectangleF.FromLTRB(ptsCorner[0].X, ptsCorner[0].Y, ptsCorner[2].X, ptsCorner[2].Y); }
		}
		public RectangleF RectAround
		{
			get
			{
				RectangleF rc = MainElementArea;
				// The comment widens the area only while it is visible.
				if (CommentExist && m_cmnt.Visible)
				{
					rc = RectangleF.Union( rc ,m_cmnt.RectAround);
				}
				return rc;
			}
		}
		public float Width
		{
			get { return (ptsCorner[1].X - ptsCorner[0].X); }
		}
		public float Height
		{
			get { return (ptsCorner[3].Y - ptsCorner[0].Y); }
		}

		//
		public static float MinimumSide
		{
			get { return minSide; }
		}
		//everytime to be called when a change occurs changes like resize,move,etc.....
		protected void InformComment()
		{
			if (CommentExist)
			{
				// The comment positions itself relative to the new main area.
				m_cmnt.ParentRect = MainElementArea;
			}
		}
		#region comments
		public bool CommentExist
		{
			get{return (!(m_cmnt == null));}
		}
		public Comment_toRectangle_Uni Comment
		{
			set
			{
				// Assigning null detaches the comment.
				m_cmnt = value;
				if(value!=null)
				{
					m_cmnt.ParentID=ID;
					m_cmnt.AreaOfLimit=AreaOfLimit;
				}
			}
			get{return m_cmnt;}
		}
		public void SetComment(PointF pt,TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr)
		{
			// Replaces any existing comment with a new one placed against the current main area.
			m_cmnt = new Comment_toRectangle_Uni(m_form, m_supervisor, MainElementArea,pt,basis_txt, txt, fnt, ang_Deg, clr,AreaOfLimit);
			m_cmnt.ParentID=ID;
		}
		public void SetComment(double xcoef, double ycoef, TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr)
		{
			// The coefficients pick a point relative to the main area.
			SetComment(Auxi_Geometry.LocationByCoefficients(MainElementArea,xcoef,ycoef), basis_txt, txt, fnt, ang_Deg, clr);
		}
		public void SetComment(Side side, SideAlignment alignment,float space,string txt, Font fnt, double ang_Deg, Color clr)
		{
			PointF pt;
			TextBasis vback;
			// The side, alignment and gap are turned into an anchor point and a text basis.
			Auxi_Convert.SideAlignmentIntoPointBase(MainElementArea,side,alignment,space, out pt, out vback);
			SetComment(pt, vback, txt, fnt, ang_Deg, clr);
		}
		public void SetComment(Side side, SideAlignment alignment, string txt)
		{
			SetComment(side,alignment,Comment_DefaultSpace(side),txt, m_form.Font, 0.0, m_form.ForeColor);
		}
		public void SetComment(string txt, Font fnt, double ang_Deg, Color clr)
		{
			SetComment(Side.E, SideAlignment.Center, Comment_DefaultSpace(Side.E),txt, fnt, ang_Deg, clr);
		}

		public void SetComment(string txt, Font fnt)
		{
			SetComment(txt, fnt, 0.0, m_form.ForeColor);
		}
		public void SetComment(string txt, Color clr)
		{
			SetComment(txt, m_form.Font, 0.0, clr);
		}
		public void SetComment(string txt)
		{
			SetComment(txt, m_form.Font);
		}
		//
		public Font CommentFont
		{
			get
			{
				if (!CommentExist)
				{
					return m_form.Font;
				}
				else
				{
					return m_cmnt.Font;
				}
			}
			set
			{
				if (CommentExist)
				{
					m_cmnt.Font=value;
				}
			}
		}
		#endregion comments
		//===========================================
		public void Draw(Graphics grfx)
		{
			// The comment is drawn inside the same clip as the image.
			if (Visible && VisibleAsMember)
			{
				if (AreaOfLimit != RectangleF.Empty)
				{
					grfx.SetClip(AreaOfLimit);
				}
				//
				Auxi_Drawing.ShowImage(grfx,m_image,MainElementArea,SideAlignment.Center,SideAlignment.Center);
				if(CommentExist)
				{
					Comment.Draw(grfx);
				}
				grfx.ResetClip();
			}
		}
		//=========================================
		public void IntoMover(Mover mv,int iPos)
		{
			if (Visible)
			{
				//check  iPos
				iPos = Math.Min(Math.Max(0, iPos), mv.Count);
				// The index is first clamped to 0..Count. The comment is inserted at the same
				// index, so it ends up just before the rectangle in the Mover's list.
				mv.Insert(iPos, this);
				if ((CommentExist) && m_cmnt.Visible)
				{
					mv.Insert(iPos, m_cmnt);
				}
			}
		}
		//========================================
		protected void AdjustCursorPosition(PointF pt)//OBLIGE
		{
			// Tracing is switched off while the cursor is placed programmatically and turned back
			// on afterwards.
			m_supervisor.MouseTraced = false;
			//
			Cursor.Position = m_form.PointToScreen(Point.Round(pt));
			//
			m_supervisor.MouseTraced = true;
		}
		//called at:AreaOfLimit{set},Resizable{set},Movable{set},MoveNode
		public override void DefineCover()
		{
			//maintenance the bound of resizing challenge tracking area 
			// in accordance with the limitation area of this object
			float betweenbound_ResizeChallenge = Resizable ? 4.0f : 0.0f;//<--depand on Resizable property
			//
			CoverNode[] nodes = new CoverNode[Node_Body+1];
			// Nodes from the limit area are filled first. Corners and body then take slots 4 to 8,
			// and the corner grips have radius 4 only when Resizable, otherwise 0.
			Auxi_Common.Nodes_Rectangle_TransparentAround(nodes, m_rcLimit);
			//
			nodes[Node_Corner_LT] = new CoverNode(Node_Corner_LT, ptsCorner[0], betweenbound_ResizeChallenge, Cursors.SizeNWSE);
			nodes[Node_Corner_RT] = new CoverNode(Node_Corner_RT, ptsCorner[1], betweenbound_ResizeChallenge, Cursors.SizeNESW);
			nodes[Node_Corner_RB] = new CoverNode(Node_Corner_RB, ptsCorner[2], betweenbound_ResizeChallenge, Cursors.SizeNWSE);
			nodes[Node_Corner_LB] = new CoverNode(Node_Corner_LB, ptsCorner[3], betweenbound_ResizeChallenge, Cursors.SizeNESW);
			// The body node is the polygon of the four corners.
			nodes[Node_Body] = new CoverNode(Node_Body, ptsCorner);
			cover = new Cover(nodes);
			if (!Movable)
			{
				// A non-movable body still gets pressed, but shows the NoMove2D cursor.
				cover.SetCursor(NodeShape.Polygon, Cursors.NoMove2D);
			}
			//
			if (TransparentForMover)
			{
				cover.SetBehaviour(Behaviour.Transparent);
			}
		}
		//called on the node pressed event
		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			if (catcher == MouseButtons.Left)
			{
				if (iNode < Node_Body)
				{
					//
					int iCorner = iNode - 4;
					// The diagonal partner of corner i is corner (i+2)%4, e.g. LT (0) pairs with
					// RB (2).
					PointF pt = ptsCorner[iCorner];
					PointF ptDiagonal = ptsCorner[(iCorner + 2) % 4];
					//
					double ang = Auxi_Geometry.Angle(ptDiagonal,pt);
					// The segment starts minDiagonal from the fixed opposite corner and reaches
					// 5000 out, so dragging can neither invert nor undersize the rectangle.
					ptEndIn = Auxi_Geometry.PointToPoint(ptDiagonal, ang, minDiagonal);
					ptEndOut = Auxi_Geometry.PointToPoint(ptDiagonal, ang, 5000);

					// The cursor is snapped exactly onto the corner so the drag starts from the
					// grip point.
					AdjustCursorPosition(pt);
				}
				else//body
				{
					// Kept so MoveNode can return the cursor here when the body cannot move.
					ptPressed = ptMouse;
				}
			}
		}
		public override void Move(int dx, int dy)//ex:from the Mover
		{
			for (int i = 0; i < 4; i++)
			{
				ptsCorner[i].X += dx;
				ptsCorner[i].Y += dy;
			}
			InformComment();
		}
		//**************
		//******************************************************
		//Node_Body=8
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			bool bTransformed = false;
			if (catcher == MouseButtons.Left)
			{
				if (iNode < Node_Body)
				{
					int iNd = iNode - 4;
					// The mouse is projected onto the stored diagonal segment, so the W/H ratio is
					// preserved.
					ptsCorner[iNd] = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
					//
					switch (iNd)
					{
						// Each moved corner drags the X of one neighbour and the Y of the other;
						// the opposite corner stays put. E.g. moving LT sets LB.X and RT.Y.
						case 0: ptsCorner[3].X = ptsCorner[iNd].X; ptsCorner[1].Y = ptsCorner[iNd].Y; break;
						case 1: ptsCorner[2].X = ptsCorner[iNd].X; ptsCorner[0].Y = ptsCorner[iNd].Y; break;
						case 2: ptsCorner[1].X = ptsCorner[iNd].X; ptsCorner[3].Y = ptsCorner[iNd].Y; break;
						case 3: ptsCorner[0].X = ptsCorner[iNd].X; ptsCorner[2].Y = ptsCorner[iNd].Y; break;
						default:break;
					}
					// The grip nodes must follow the new corner positions.
					DefineCover();
					//
					AdjustCursorPosition(ptsCorner[iNd]);
					//
					bTransformed = true;
				}
				else if (Movable)
				{
					Move(dx, dy);
					bTransformed = true;
				}
				else
				{
					// A press on a non-movable body holds the cursor at the pressed point.
					AdjustCursorPosition(ptPressed);
				}
			}
			// Runs on every call, even when nothing changed.
			InformComment();
			return bTransformed;
		}
		//added # 2015 23/8
		public void IntoRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				// Stores the lesser side rather than width and height; the constructor rebuilds
				// the other side from the ratio. Any exception is swallowed.
				regkey.SetValue(nameMain + strAdd,
					new string[]
					{
						m_version.ToString(),
						Left.ToString(),Top.ToString(),
						Math.Min(Width, Height).ToString(),
						fRatio_WH.ToString(),
						strImage.ToString(),
						m_rcLimit.Left.ToString(),m_rcLimit.Top.ToString(),
						m_rcLimit.Width.ToString(),m_rcLimit.Height.ToString(),
						CommentExist.ToString(),
						Resizable.ToString(),
						Movable.ToString(),
						Visible.ToString(),
						VisibleAsMember.ToString(),
						TransparentForMover.ToString()
					}, RegistryValueKind.MultiString);

				//
				if (CommentExist)
				{
					// The comment saves its own data under the same name prefix.
					Comment.IntoRegistry(regkey, nameMain + strAdd);
				}
			}
			catch
			{
			}
		}
		public static Rectangle_Image_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
		{
			try
			{
				// Returns null unless the form and Mover are given, the array has exactly 16 items
				// and the version matches.
				string[] sa = (string[])regkey.GetValue(nameMain + strAdd);
				//
				if ((frm != null) && (mvr != null)
					&& (sa != null) && (sa.Length == 16)
					&& (Convert.ToInt32(sa[0]) == m_version))
				{
					//
					string strFullPath;
					Image image_restore;
					double ratioWH_restore;
					//
					bool bOk = Auxi_Common.ImageCheck(sa[5],out strFullPath,out image_restore,out ratioWH_restore);
					if (!bOk)
					{
						return null;
					}
					//
					Rectangle_Image_Uni rect = null;
					//
					rect = new Rectangle_Image_Uni(frm, mvr, Auxi_Convert.ToPointF(sa, 1), Convert.ToSingle(sa[3]), strFullPath, image_restore, ratioWH_restore, Auxi_Convert.ToRectangleF(sa, 6));
					//
					//
					if (rect != null)
					{
						//added in 2014 30/8===
						//Comment
						bool bComment_Exist = Convert.ToBoolean(sa[10]);
						// If a comment was saved but cannot be restored, the whole restore fails
						// with null.
						if (bComment_Exist)
						{
							Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromRegistry(frm, mvr,regkey, nameMain + strAdd);//may be null
							if (cmnt != null)
							{
								rect.Comment = cmnt;
							}
							else
							{
								return null;
							}
						}
						//
						rect.Resizable = Convert.ToBoolean(sa[11]);
						rect.Movable = Convert.ToBoolean(sa[12]);
						rect.Visible = Convert.ToBoolean(sa[13]);
						rect.VisibleAsMember=Convert.ToBoolean(sa[14]);
						rect.TransparentForMover = Convert.ToBoolean(sa[15]);
					}
					return rect;
				}
				else
				{
					return null;
				}
			}
			catch
			{
				// Any parsing or registry exception results in null.
				return null;
			}
		}

	}
}

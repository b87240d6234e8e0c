/*
 * Wraps a Windows Forms control as a GraphicalObject that a Mover can drag by its frame and resize
 * by the frame's nodes, within limits taken from the control's MinimumSize and MaximumSize. The
 * constructor first works out from those sizes which directions can change at all
 * (resizeByAnalysis and m_range), then narrows the requested resizing to them; the Resizing setter
 * keeps the same rule. DefineCover builds the Cover from the control's current bounds, so setters
 * that change frame, node size, font or resizing rebuild it. MoveNode changes the control's bounds
 * directly, one border at a time, each only when the new size stays inside m_range. State goes to
 * a registry multi-string value or a binary stream and comes back through FromRegistry_By or
 * FromFile_By, which restore the control's sizes before creating the object so that the analysis
 * sees them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A control that can be dragged by its frame and resized within a range taken from its own
	/// MinimumSize and MaximumSize. It saves its state to the registry or to a binary stream.
	/// </summary>
	public class SolitaryControl : GraphicalObject
	{
		/// <summary>
		/// Written first by both save methods and checked by both loaders before anything else is
		/// read.
		/// </summary>
		private int m_version=706;
		private Control m_control;
		private int m_nodesize;
		private int m_framewidth;
		/// <summary>
		/// The mode actually in use; it never allows more than resizeByAnalysis.
		/// </summary>
		private Resizing m_resize;
		private RectRange m_range;
		private bool m_bBackColorChanged;
		private bool m_bDrawPrompts;
		private int m_widthPrompts;
		private SolidBrush m_brushPrompts;
		/// <summary>
		/// The most the control's size limits permit, fixed once in the constructor by
		/// ResizingAndRange.
		/// </summary>
		private Resizing resizeByAnalysis;
		/// <summary>
		/// Lower bound for every width and height limit in ResizingAndRange.
		/// </summary>
		private int minsize=10;

		public SolitaryControl(Control ctrl,Resizing resizeForced,bool bMove,int nodewidth,int frwidth)
		{
			m_control=ctrl;
			// Frame width is at least 2 and node size at least the frame width, e.g. nodewidth -4
			// with frwidth 1 gives frame 2 and node 4.
			m_framewidth=Math.Max(Math.Abs(frwidth),2);
			m_nodesize=Math.Max(Math.Abs(nodewidth),m_framewidth);
			Movable=bMove;
			ResizingAndRange();
			// The requested mode only narrows what the sizes allow: with analysis NS or WE only a
			// request for None is taken, so forcing NS on a control that can change only its width
			// still gives WE.
			switch(resizeByAnalysis)
			{
				case Resizing.Any:
					m_resize=resizeForced;
					break;
				case Resizing.NS:
				case Resizing.WE:
					if(resizeForced==Resizing.None)
					{
						m_resize=resizeForced;
					}
					else
					{
						m_resize=resizeByAnalysis;
					}
					break;
				case Resizing.None:
					m_resize=resizeByAnalysis;
					break;
			}
			m_bDrawPrompts=false;
			// With the smallest frame of 2 the prompts are 2 wide, otherwise 3.
			m_widthPrompts=Math.Min(3,m_framewidth);
			m_brushPrompts=new SolidBrush(Color.DarkGray);
			m_bBackColorChanged=false;
		}

		/// <summary>
		/// The shorter constructors default to movable, node 9, frame 6 and Resizing.Any, which
		/// leaves the choice to the size analysis.
		/// </summary>
		public SolitaryControl(Control ctrl,Resizing resizeForced,int nodewidth,int frwidth):this(ctrl,resizeForced,true,nodewidth,frwidth){}
		public SolitaryControl(Control ctrl,Resizing resizeForced,bool bMove):this(ctrl,resizeForced,bMove,9,6){}
		public SolitaryControl(Control ctrl,Resizing resizeForced):this(ctrl,resizeForced,true,9,6){}

		public SolitaryControl(Control ctrl,bool bMove,int nodewidth,int frwidth):this(ctrl,Resizing.Any,bMove,nodewidth,frwidth){}
		public SolitaryControl(Control ctrl,int nodewidth,int frwidth):this(ctrl,Resizing.Any,true,nodewidth,frwidth){}
		public SolitaryControl(Control ctrl,bool bMove):this(ctrl,Resizing.Any,bMove,9,6){}
		public SolitaryControl(Control ctrl):this(ctrl,Resizing.Any,true,9,6){}

		/// <summary>
		/// Raises each lower limit to minsize and each upper limit to at least the lower one, so a
		/// MaximumSize dimension of 0 leaves that dimension fixed. Example: MinimumSize (5,0),
		/// MaximumSize (8,100) gives width 10..10 and height 10..100, so the result is NS.
		/// </summary>
		private void ResizingAndRange()//набор отсутствующих возможностей регулирования и значения допустимых вариаций размеров
		{
			int minw,maxw,minh,maxh,minm,maxm;
			minw=m_control.MinimumSize.Width;
			maxw=m_control.MaximumSize.Width;
			minh=m_control.MinimumSize.Height;
			maxh=m_control.MaximumSize.Height;

			if(minw==maxw)
			{
				if(minh==maxh)
				{
				// Both dimensions fixed: the current width and height, each at least minsize, make
				// a range with nothing to resize.
				resizeByAnalysis=Resizing.None;
				minm=Math.Max(minsize,m_control.Width);
				maxm=Math.Max(minsize,m_control.Height);
				m_range=new RectRange(minm,minm,maxm,maxm);
				}
				else
				{
				// Width is fixed at the minimum width raised to minsize; height can still vary if
				// its clamped limits differ.
				minm=Math.Max(minsize,minw);
				minh=Math.Max(minsize,minh);
				maxh=Math.Max(minh,maxh);
					if(minh<maxh)
					{
						resizeByAnalysis=Resizing.NS;
					}
					else
					{
						resizeByAnalysis=Resizing.None;
					}
				m_range=new RectRange(minm,minm,minh,maxh);
				}
			}
			else
			{
			minw=Math.Max(minsize,minw);
			maxw=Math.Max(minw,maxw);
				if(minh==maxh)
				{
				// Height is fixed at its minimum raised to minsize.
				maxm=Math.Max(minsize,minh);
					if(minw<maxw)
					{
						resizeByAnalysis=Resizing.WE;
					}
					else
					{
						resizeByAnalysis=Resizing.None;
					}
				m_range=new RectRange(minw,maxw,maxm,maxm);
				}
				else
				{
				minh=Math.Max(minsize,minh);
				maxh=Math.Max(minh,maxh);
					// Compared again after clamping, because raising the limits can make them
					// equal.
					if(minw!=maxw)
					{
						if(minh==maxh)
						{
							resizeByAnalysis=Resizing.WE;
						}
						else
						{
							resizeByAnalysis=Resizing.Any;
						}
					}
					else
					{
						if(minh!=maxh)
						{
							resizeByAnalysis=Resizing.NS;
						}
						else
						{
							resizeByAnalysis=Resizing.None;
						}
					}
				m_range=new RectRange(minw,maxw,minh,maxh);
				}
			}
		}

		public int Version{get{return m_version;}}

		public Control Control{get{return m_control;}}

		public new bool Visible
		{
			get{return base.Visible;}
			set
			{
				base.Visible=value;
				// The control is shown only when this object and its membership are both visible.
				m_control.Visible=(base.Visible && base.VisibleAsMember);
			}
		}

		public new bool VisibleAsMember
		{
			get{return base.VisibleAsMember;}
			set
			{
				base.VisibleAsMember=value;
				m_control.Visible=(base.Visible && base.VisibleAsMember);
			}
		}

		public virtual Font Font
		{
			get{return m_control.Font;}
			set
			{
				m_control.Font=value;
				// Rebuilt so the cover matches the control's bounds after the change.
				DefineCover();
			}
		}

		public bool BackColorChanged{get{return m_bBackColorChanged;}}

		public Color BackColor
		{
			get{return m_control.BackColor;}
			set
			{
				m_control.BackColor=value;
				// Recorded so saving writes the flag and loading reapplies the back color only
				// when it was set through this object.
				m_bBackColorChanged=true;
			}
		}

		public Color ControlColor
		{
			get{return BackColor;}
			set{BackColor=value;}
		}

		public Color ForeColor
		{
			get{return m_control.ForeColor;}
			set{m_control.ForeColor=value;}
		}

		public int NodeSize
		{
			get{return m_nodesize;}
			set
			{
				// Never smaller than the frame width, e.g. value -4 with frame 6 gives 6.
				m_nodesize=Math.Max(Math.Abs(value),m_framewidth);
				DefineCover();
			}
		}

		public int FrameWidth
		{
			get{return m_framewidth;}
			set
			{
				m_framewidth=Math.Max(2,Math.Abs(value));
				DefineCover();
				// Resets the prompt width to min(3, frame width), dropping any wider value set
				// through PromptsWidth.
				m_widthPrompts=Math.Min(3,m_framewidth);
			}
		}

		public Resizing Resizing
		{
			get{return m_resize;}
			set
			{
				// With analysis Any any value is taken; with NS or WE only None is taken and other
				// values keep the current mode; with None the mode stays None.
				switch(resizeByAnalysis)
				{
					case Resizing.Any:
						m_resize=value;
						break;
					case Resizing.NS:
					case Resizing.WE:
						if(value==Resizing.None)
						{
							m_resize=Resizing.None;
						}
						break;
					case Resizing.None:
						m_resize=Resizing.None;
						break;
				}
				DefineCover();
			}
		}

		public Point Location
		{
			get{return m_control.Location;}
			set{m_control.Location=value;}
		}

		public Rectangle RectAround
		{
			get{return m_control.Bounds;}
		}

		public int Bottom{get{return m_control.Bottom;}}

		public Rectangle FrameArea
		{
			get
			{
				Rectangle r=m_control.Bounds;
				// Inflate adds the frame width on all four sides: a 100x40 control with frame 6
				// gives a 112x52 area starting 6 left of and 6 above the control.
				r.Inflate(m_framewidth,m_framewidth);
				return r;
			}
		}

		public bool ShowPrompts
		{
			get{return m_bDrawPrompts;}
			set{m_bDrawPrompts=value;}
		}

		public Color PromptsColor
		{
			get{return m_brushPrompts.Color;}
			set{m_brushPrompts.Color=value;}
		}

		public int PromptsWidth
		{
			get{return m_widthPrompts;}
			set
			{
				int w=Math.Abs(value);
				// At least 3 but no wider than the frame: value 1 with frame 6 gives 3, value 10
				// gives 6, and with frame 2 any value gives 2.
				m_widthPrompts=Math.Min(Math.Max(3,w),m_framewidth);
			}
		}

		public void Draw(Graphics grfx)
		{
			// Prompts appear only for a visible, movable object whose cover is not transparent,
			// and only when switched on.
			if((Visible)&&(VisibleAsMember)&&(m_bDrawPrompts)&&(Movable)&&(!TransparentForMover))
			{
				int left=m_control.Left;
				int right=m_control.Right;
				int top=m_control.Top;
				int bottom=m_control.Bottom;
				int middleHor=(left+right)/2;
				int middleVer=(top+bottom)/2;
				const int maxPromptLength=50;
				// Side bars are a fifth of the side, up to 50: a 100x40 control gets a top bar 20
				// long and a side bar 8 long.
				int promptHorWidth=Math.Min((right-left)/5,maxPromptLength);
				int promptVerWidth=Math.Min((bottom-top)/5,maxPromptLength);
				// The edges are pushed outward so the prompts lie in the frame, outside the
				// control.
				left-=m_widthPrompts;
				right+=m_widthPrompts;
				top-=m_widthPrompts;
				bottom+=m_widthPrompts;

				Rectangle[] rectprompts;

				if(m_resize==Resizing.Any)
				{
					// Eight marks clockwise from the top-left corner, corners as squares of side
					// m_widthPrompts+3 and sides as centred bars, in the order MoveNode treats
					// nodes 0 to 7.
					rectprompts=new Rectangle[]
					{
						new Rectangle(left,top,m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(middleHor-promptHorWidth/2,top,promptHorWidth,m_widthPrompts),
						new Rectangle(right-(m_widthPrompts+3),top,m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(right-m_widthPrompts,middleVer-promptVerWidth/2,m_widthPrompts,promptVerWidth),
						new Rectangle(right-(m_widthPrompts+3),bottom-(m_widthPrompts+3),m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(middleHor-promptHorWidth/2,bottom-m_widthPrompts,promptHorWidth,m_widthPrompts),
						new Rectangle(left,bottom-(m_widthPrompts+3),m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(left,middleVer-promptVerWidth/2,m_widthPrompts,promptVerWidth)
					};
				}
				else if(m_resize==Resizing.NS)
				{
					// NS leaves out the right and left bars, since only the top and bottom borders
					// move.
					rectprompts=new Rectangle[]
					{
						new Rectangle(left,top,m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(middleHor-promptHorWidth/2,top,promptHorWidth,m_widthPrompts),
						new Rectangle(right-(m_widthPrompts+3),top,m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(right-(m_widthPrompts+3),bottom-(m_widthPrompts+3),m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(middleHor-promptHorWidth/2,bottom-m_widthPrompts,promptHorWidth,m_widthPrompts),
						new Rectangle(left,bottom-(m_widthPrompts+3),m_widthPrompts+3,m_widthPrompts+3)
					};
				}
				else if(m_resize==Resizing.WE)
				{
					// WE leaves out the top and bottom bars, since only the left and right borders
					// move.
					rectprompts=new Rectangle[]
					{
						new Rectangle(left,top,m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(right-(m_widthPrompts+3),top,m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(right-m_widthPrompts,middleVer-promptVerWidth/2,m_widthPrompts,promptVerWidth),
						new Rectangle(right-(m_widthPrompts+3),bottom-(m_widthPrompts+3),m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(left,bottom-(m_widthPrompts+3),m_widthPrompts+3,m_widthPrompts+3),
						new Rectangle(left,middleVer-promptVerWidth/2,m_widthPrompts,promptVerWidth)
					};
				}
				else
				{
				rectprompts=new Rectangle[]{new Rectangle(middleHor,middleVer,2,2)};
				}
				if(rectprompts.Length>1)
				{
					for(int i=0;i<rectprompts.Length;i++)
					{
						grfx.FillRectangles(m_brushPrompts,rectprompts);
					}
				}
			}

		}

		public override void DefineCover()
		{
			// Right and Bottom lie one past the last pixel of the control, hence the -1.
			cover=new Cover(m_control.Left,m_control.Right-1,m_control.Top,m_control.Bottom-1,
				m_resize,Movable,m_nodesize,m_framewidth);

			// Sets clearance on the first eight nodes, the frame nodes that MoveNode resizes by.
			for(int i=0;i<8;i++)
			{
				cover.SetNodeClearance(i,true);
			}
			if(TransparentForMover)
			{
				cover.SetBehaviour(Behaviour.Transparent);
			}
		}

		public override void Move(int dx,int dy)
		{
			m_control.Left+=dx;
			m_control.Top+=dy;
		}

		/// <summary>
		/// Returns true only when at least one border moved; a whole-object move returns false.
		/// </summary>
		public override bool MoveNode(int iNode,int dx,int dy,Point ptM,MouseButtons catcher)
		{
			bool b=false;
			int h;
			int v;

			// Only the left button acts; any other button leaves the control as it is.
			if(catcher==MouseButtons.Left)
			{
				switch(m_resize)
				{
					case Resizing.Any:
						switch(iNode)
						{
							case 0:
								// Example: height 40 with range 20..100; dy 30 gives 10 and is
								// refused, dy -10 gives 50, so the top rises 10 and height becomes
								// 50. Corner nodes test each axis on its own, so one border can
								// move while the other is blocked.
								v=m_control.Height-dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Top(dy);b=true;}
								h=m_control.Width-dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Left(dx);b=true;}
								break;
							case 1:
								v=m_control.Height-dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Top(dy);b=true;}
								break;
							case 2:
								v=m_control.Height-dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Top(dy);b=true;}
								h=m_control.Width+dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Right(dx);b=true;}
								break;
							case 3:
								h=m_control.Width+dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Right(dx);b=true;}
								break;
							case 4:
								v=m_control.Height+dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Bottom(dy);b=true;}
								h=m_control.Width+dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Right(dx);b=true;}
								break;
							case 5:
								v=m_control.Height+dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Bottom(dy);b=true;}
								break;
							case 6:
								v=m_control.Height+dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Bottom(dy);b=true;}
								h=m_control.Width-dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Left(dx);b=true;}
								break;
							case 7:
								h=m_control.Width-dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Left(dx);b=true;}
								break;
							case 8:
								// Node 8 drags the whole control.
								Move(dx,dy);
								break;
						}
						break;
					case Resizing.NS:
						// In NS the side nodes 3 and 7 do nothing and the corners move only the
						// top or bottom.
						switch(iNode)
						{
							case 0:
								v=m_control.Height-dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Top(dy);b=true;}
								break;
							case 1:
								v=m_control.Height-dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Top(dy);b=true;}
								break;
							case 2:
								v=m_control.Height-dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Top(dy);b=true;}
								break;
							case 4:
								v=m_control.Height+dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Bottom(dy);b=true;}
								break;
							case 5:
								v=m_control.Height+dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Bottom(dy);b=true;}
								break;
							case 6:
								v=m_control.Height+dy;
								if((m_range.MinHeight<=v) && (v<=m_range.MaxHeight))
								{MoveBorder_Bottom(dy);b=true;}
								break;
							case 8:
								Move(dx,dy);
								break;
						}
						break;
					case Resizing.WE:
						// In WE the nodes 1 and 5 do nothing and the corners move only the left or
						// right border.
						switch(iNode)
						{
							case 0:
								h=m_control.Width-dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Left(dx);b=true;}
								break;
							case 2:
								h=m_control.Width+dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Right(dx);b=true;}
								break;
							case 3:
								h=m_control.Width+dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Right(dx);b=true;}
								break;
							case 4:
								h=m_control.Width+dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Right(dx);b=true;}
								break;
							case 6:
								h=m_control.Width-dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Left(dx);b=true;}
								break;
							case 7:
								h=m_control.Width-dx;
								if((m_range.MinWidth<=h) && (h<=m_range.MaxWidth))
								{MoveBorder_Left(dx);b=true;}
								break;
							case 8:
								Move(dx,dy);
								break;
						}
						break;
					case Resizing.None:
						// Without resizing every node drags the whole control.
						Move(dx,dy);
						break;
				}
			}
			return b;
		}

		private void MoveBorder_Top(int dy)
		{
			// Top moves and height shrinks by the same dy, so the bottom border stays in place.
			m_control.Top+=dy;
			m_control.Height-=dy;
		}

		private void MoveBorder_Bottom(int dy)
		{
			m_control.Height+=dy;
		}

		private void MoveBorder_Left(int dx)
		{
			// Left moves and width shrinks by the same dx, so the right border stays in place.
			m_control.Left+=dx;
			m_control.Width-=dx;
		}

		private void MoveBorder_Right(int dx)
		{
			m_control.Width+=dx;
		}

		/// <summary>
		/// A visible control goes into the mover at iPos (clamped to 0..Count).
		/// </summary>
		public void IntoMover(Mover mv,int iPos)
		{
			if(Visible)
			{
				mv.Insert(Math.Min(Math.Max(0,iPos),mv.Count),this);
			}
		}

		/// <summary>
		/// Booleans are stored as the text of bool.ToString and every number as text, which
		/// FromRegistry_By parses back with Convert.
		/// </summary>
		public void IntoRegistry(RegistryKey regkey,string name)
		{
			try
			{
			// FromRegistry reads these 36 entries by index: font 1–3, bounds 4–7, minimum size
			// 8–9, maximum size 10–11, resize, node and frame 12–14, IDs 15–16, back color flag
			// 17, back color 18–21, fore color 22–25, prompts flag and width 26–27, prompts color
			// 28–31, flags 32–35. Any exception leaves the value unwritten.
			string[] aux=new string[]
			{
				m_version.ToString(),
				m_control.Font.Name.ToString(),m_control.Font.SizeInPoints.ToString(),((int)m_control.Font.Style).ToString(),
				m_control.Left.ToString(),m_control.Top.ToString(),m_control.Width.ToString(),m_control.Height.ToString(),
				m_control.MinimumSize.Width.ToString(),m_control.MinimumSize.Height.ToString(),
				m_control.MaximumSize.Width.ToString(),m_control.MaximumSize.Height.ToString(),
				((int)m_resize).ToString(),m_nodesize.ToString(),m_framewidth.ToString(),
				ID.ToString(),ParentID.ToString(),
				m_bBackColorChanged.ToString(),
				BackColor.A.ToString(),BackColor.R.ToString(),BackColor.G.ToString(),BackColor.B.ToString(),
				ForeColor.A.ToString(),ForeColor.R.ToString(),ForeColor.G.ToString(),ForeColor.B.ToString(),
				m_bDrawPrompts.ToString(),m_widthPrompts.ToString(),
				PromptsColor.A.ToString(),PromptsColor.R.ToString(),PromptsColor.G.ToString(),PromptsColor.B.ToString(),
				Movable.ToString(),Visible.ToString(),VisibleAsMember.ToString(),TransparentForMover.ToString()
			};
			regkey.SetValue(name,aux,RegistryValueKind.MultiString);
			}
			catch{}
		}

		public static SolitaryControl FromRegistry(RegistryKey regkey,string name,Control ctrl)
		{
			// The stored resizing is reconciled again by the constructor against the sizes just
			// put on ctrl.
			return FromRegistry_By(regkey,name,ctrl,(resize,node,frame)=>new SolitaryControl(ctrl,resize,node,frame));
		}

		/// <summary>
		/// FromRegistry for this class and the derived ones: create makes the object from the stored
		/// resizing, node size and frame width, after the stored font, bounds and sizes are put on ctrl.
		/// </summary>
		protected static T FromRegistry_By<T>(RegistryKey regkey,string name,Control ctrl,Func<Resizing,int,int,T> create) where T:SolitaryControl
		{
			try
			{
				string[] aux=(string[])regkey.GetValue(name);

				T res=null;
				// Only exactly 36 entries written by version 706 are accepted. Anything else, or
				// any parse failure, returns null, though ctrl may already have taken the font and
				// bounds.
				if(aux!=null && aux.Length==36 && Convert.ToInt32(aux[0])==706)//версия актуальна
				{
					// These go on ctrl before create, because the constructor's ResizingAndRange
					// reads the control's minimum, maximum and current sizes.
					ctrl.Font=Auxi_Convert.ToFont(aux,1);
					ctrl.Bounds=Auxi_Convert.ToRectangle(aux,4);
					ctrl.MinimumSize=Auxi_Convert.ToSize(aux,8);
					ctrl.MaximumSize=Auxi_Convert.ToSize(aux,10);

					res=create((Resizing)Convert.ToInt32(aux[12]),Convert.ToInt32(aux[13]),Convert.ToInt32(aux[14]));
					if(res!=null)
					{
						res.ID=Convert.ToInt64(aux[15]);
						res.ParentID=Convert.ToInt64(aux[16]);
						bool f=Convert.ToBoolean(aux[17]);
						// Setting BackColor through the object also sets its changed flag, so the
						// flag survives another save.
						if(f){res.BackColor=Auxi_Convert.ToColor(aux,18);}
						res.ForeColor=Auxi_Convert.ToColor(aux,22);
						res.ShowPrompts=Convert.ToBoolean(aux[26]);
						// Clamped against the new object's frame width, which came from the stored
						// frame.
						res.PromptsWidth=Convert.ToInt32(aux[27]);
						res.PromptsColor=Auxi_Convert.ToColor(aux,28);
						res.Movable=Convert.ToBoolean(aux[32]);
						res.Visible=Convert.ToBoolean(aux[33]);
						res.VisibleAsMember=Convert.ToBoolean(aux[34]);
						res.TransparentForMover=Convert.ToBoolean(aux[35]);
					}
				}
				return res;
			}
			catch{return null;}
		}

		public void IntoFile(BinaryWriter bw)
		{
			try
			{
				// Written in the order FromFile_By reads; an exception stops writing midway with
				// no signal to the caller.
				bw.Write(m_version);
				Auxi_IO.Write_Font(bw,Font);
				Auxi_IO.Write_Rectangle(bw,m_control.Bounds);
				Auxi_IO.Write_Size(bw,m_control.MinimumSize);
				Auxi_IO.Write_Size(bw,m_control.MaximumSize);
				bw.Write((int)m_resize);
				bw.Write(m_nodesize);
				bw.Write(m_framewidth);
				bw.Write(ID);
				bw.Write(ParentID);
				bw.Write(m_bBackColorChanged);
				// The back color is written even when the flag is false, so the record always has
				// the same layout.
				Auxi_IO.Write_Color(bw,BackColor);
				Auxi_IO.Write_Color(bw,ForeColor);
				bw.Write(m_bDrawPrompts);
				bw.Write(m_widthPrompts);
				Auxi_IO.Write_Color(bw,PromptsColor);
				bw.Write(Movable);
				bw.Write(Visible);
				bw.Write(VisibleAsMember);
				bw.Write(TransparentForMover);
			}
			catch{}
		}

		public static SolitaryControl FromFile(BinaryReader br,Control ctrl)
		{
			// Same pattern as FromRegistry: the stored resize, node size and frame width feed the
			// constructor.
			return FromFile_By(br,ctrl,(resize,node,frame)=>new SolitaryControl(ctrl,resize,node,frame));
		}

		protected static T FromFile_By<T>(BinaryReader br,Control ctrl,Func<Resizing,int,int,T> create) where T:SolitaryControl
		{
			try
			{
				T res=null;
				int version=br.ReadInt32();
				// Any later version is accepted here.
				if(version>=706)
				{
					Font font=Auxi_IO.Read_Font(br);
					// A null font leaves the control's font unchanged.
					if(font!=null){ctrl.Font=font;}
					ctrl.Bounds=Auxi_IO.Read_Rectangle(br);
					ctrl.MinimumSize=Auxi_IO.Read_Size(br);
					ctrl.MaximumSize=Auxi_IO.Read_Size(br);
					// C# evaluates arguments left to right, so the three integers are read as
					// resize, node size and frame width in that order.
					res=create((Resizing)br.ReadInt32(),br.ReadInt32(),br.ReadInt32());
					if(res!=null)
					{
						res.ID=br.ReadInt64();
						res.ParentID=br.ReadInt64();
						bool isBackColor=br.ReadBoolean();
						// Read even when unused so the stream stays aligned with the fields
						// written after it.
						Color backcolor=Auxi_IO.Read_Color(br);
						if(isBackColor){res.BackColor=backcolor;}
						res.ForeColor=Auxi_IO.Read_Color(br);
						res.ShowPrompts=br.ReadBoolean();
						res.PromptsWidth=br.ReadInt32();
						res.PromptsColor=Auxi_IO.Read_Color(br);
						res.Movable=br.ReadBoolean();
						res.Visible=br.ReadBoolean();
						res.VisibleAsMember=br.ReadBoolean();
						res.TransparentForMover=br.ReadBoolean();
					}
				}
				// Null for a version below 706 or for any read failure.
				return res;
			}
			catch{return null;}
		}
	}
}

using Microsoft.Win32;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// 基于 GraphicalObject 的增强版的 Class Comment 数据类
	/// </summary>
	public class Comment_Adh : GraphicalObject
	{
		private const string nameMain = "Comment_Adh_" ;
		/// <summary>
		/// IntoRegistry and IntoFile write this first, and both loaders compare it against the
		/// literal 823 rather than this field, so all three must change together.
		/// </summary>
		private int m_version = 823 ;

		private	Form		m_form ;
		private	TabPage		m_tabpage ; // 允许 TabPage=null
		private Mover m_supervisor ;	// 主管监测器

		private PointF[] m_pts ;	// Anchored Text Rectangle 
		private TextBasis m_basis ;	// Any rotation will be respect to the anchor.
		private string m_text ;
		private SizeF m_size ;
		private Font m_font ;
		private double m_angle = 0.0 ;	// Radian
		private Color m_color ;
		private StringAlignment m_align ; //Near=0,Center=1,Far=2

		private bool m_bRotatable;	// false 表示初始重定位之后禁止旋转，true 任意旋转
		private RectangleF m_rcLimit = RectangleF.Empty ;	// 显示和捕获的限制区域；Empty 表示不限制

		/// <summary>
		/// 标签被鼠标按下时，自其目标移位或变化之时的记录
		/// </summary>
		private PointF ptPressed;	// 标签被鼠标按下时，自其目标移位之时的记录
		private double compensation;	// 包括标签旋转角度在内的角度补偿

		private Label	labelAngle ;
		private Form_Tuning_Comment_Adh m_formTuning ;	// 允许 m_formTuning=null

		/// <summary>
		/// 本类对象的基本形式。
		/// </summary>
		/// <param name="frm">主窗体</param>
		/// <param name="mvr">主管监测器</param>
		/// <param name="ptAnch">锚定点，也是旋转中心</param>
		/// <param name="basisAnchor">锚定点basis</param>
		/// <param name="txt">文本字符串</param>
		/// <param name="fnt">字体</param>
		/// <param name="angleDeg">旋转角度(°)</param>
		/// <param name="clr">颜色</param>
		public Comment_Adh ( Form frm, Mover mvr, PointF ptAnch, TextBasis basisAnchor, string txt, Font fnt, double angleDeg, Color clr )
        {
			m_form = frm ;	// 主窗体
			m_supervisor = mvr ;

			// The text is checked first because the size, and from it the points, depend on it.
			// Null or empty text becomes "Undefined", so m_text is never empty.
			m_text = CheckedText ( txt ) ;
			// A null font falls back to the form's font. frm must be non-null, since it is used
			// for measuring and the chained constructors read its Font and ForeColor.
			m_font = ( fnt == null ) ? m_form.Font : fnt ;
			m_size = Auxi_Geometry.String_Measure ( m_form, m_text, m_font ) ;
			m_angle = Auxi_Common.LimitedRadian ( Auxi_Convert.DegreeToRadian ( angleDeg ) ) ;
			m_basis = basisAnchor ;
			// The points need size, angle and basis, so this line must follow the ones that set
			// them.
			m_pts = Auxi_Geometry.StringsRectangle_SpecialPoints ( m_size, m_angle, ptAnch, m_basis ) ;
			m_color = clr ;

			m_bRotatable = true ;	// 默认情况下，初始重定位之后允许任意旋转
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="frm">主窗体</param>
		/// <param name="mvr">主管监测器</param>
		/// <param name="ptAnch">锚定点，也是旋转中心</param>
		/// <param name="basisAnchor">锚定点basis</param>
		/// <param name="txt">文本字符串</param>
		/// <param name="fnt">字体</param>
		/// <param name="angleDeg">旋转角度(°)</param>
		public Comment_Adh ( Form frm, Mover mvr, PointF ptAnch, TextBasis basisAnchor, string txt, Font fnt, double angleDeg ) :
					this ( frm, mvr, ptAnch, basisAnchor, txt, fnt, angleDeg, frm.ForeColor )	// Contructor
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="frm">主窗体</param>
		/// <param name="mvr">主管监测器</param>
		/// <param name="ptAnch">锚定点，也是旋转中心</param>
		/// <param name="basisAnchor">锚定点basis</param>
		/// <param name="txt">文本字符串</param>
		/// <param name="fnt">字体</param>
		/// <param name="clr">颜色</param>
		public Comment_Adh ( Form frm, Mover mvr, PointF ptAnch, TextBasis basisAnchor, string txt, Font fnt, Color clr ) :
				this ( frm, mvr, ptAnch, basisAnchor, txt, fnt, 0.0, clr )	// Contructor
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="frm">主窗体</param>
		/// <param name="mvr">主管监测器</param>
		/// <param name="ptAnch">锚定点，也是旋转中心</param>
		/// <param name="basisAnchor">锚定点basis</param>
		/// <param name="txt">文本字符串</param>
		/// <param name="angleDeg">旋转角度(°)</param>
		/// <param name="clr">颜色</param>
		public Comment_Adh ( Form frm, Mover mvr, PointF ptAnch, TextBasis basisAnchor, string txt, double angleDeg, Color clr ) :
				this ( frm, mvr, ptAnch, basisAnchor, txt, frm.Font, angleDeg, clr )	// Contructor
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="frm">主窗体</param>
		/// <param name="mvr">主管监测器</param>
		/// <param name="ptAnch">锚定点，也是旋转中心</param>
		/// <param name="basisAnchor">锚定点basis</param>
		/// <param name="txt">文本字符串</param>
		/// <param name="fnt">字体</param>
		public Comment_Adh ( Form frm, Mover mvr, PointF ptAnch, TextBasis basisAnchor, string txt, Font fnt ) :
						this ( frm, mvr, ptAnch, basisAnchor, txt, fnt, 0.0, frm.ForeColor )	// Contructor
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="frm">主窗体</param>
		/// <param name="mvr">主管监测器</param>
		/// <param name="ptAnch">锚定点，也是旋转中心</param>
		/// <param name="basisAnchor">锚定点basis</param>
		/// <param name="txt">文本字符串</param>
		/// <param name="angleDeg">旋转角度(°)</param>
		public Comment_Adh ( Form frm, Mover mvr, PointF ptAnch, TextBasis basisAnchor, string txt, double angleDeg ) :
																this ( frm, mvr, ptAnch, basisAnchor, txt, frm.Font, angleDeg, frm.ForeColor )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="frm">主窗体</param>
		/// <param name="mvr">主管监测器</param>
		/// <param name="ptAnch">锚定点，也是旋转中心</param>
		/// <param name="basisAnchor">锚定点basis</param>
		/// <param name="txt">文本字符串</param>
		/// <param name="clr">颜色</param>
		public Comment_Adh ( Form frm, Mover mvr, PointF ptAnch, TextBasis basisAnchor, string txt, Color clr ) :
																this ( frm, mvr, ptAnch, basisAnchor, txt, frm.Font, 0.0, clr )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="frm">主窗体</param>
		/// <param name="mvr">主管监测器</param>
		/// <param name="ptAnch">锚定点，也是旋转中心</param>
		/// <param name="basisAnchor">锚定点basis</param>
		/// <param name="txt">文本字符串</param>
		public Comment_Adh ( Form frm, Mover mvr, PointF ptAnch, TextBasis basisAnchor, string txt ) :
																	this ( frm, mvr, ptAnch, basisAnchor, txt, frm.Font, 0.0, frm.ForeColor )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="frm">主窗体</param>
		/// <param name="mvr">主管监测器</param>
		/// <param name="ptAnch">锚定点，也是旋转中心</param>
		/// <param name="txt">文本字符串</param>
		public Comment_Adh ( Form frm, Mover mvr, PointF ptAnch, string txt ) :
			this ( frm, mvr, ptAnch, TextBasis.NW, txt, frm.Font, 0.0, frm.ForeColor )
		{
		}

		private static string CheckedText ( string txt )
		{
			if ( String.IsNullOrEmpty(txt) )
				return "Undefined";
			else
				return txt;
		}

		/// <summary>
		/// 外观变化：从本类异体复制文字显示方式（字体、旋转角度、颜色、对齐方式）
		/// </summary>
		/// <param name="src"></param>
		public void CopyView ( Comment_Adh src )
		{
			// Copying from the same object is skipped. Font and Angle both keep the anchor fixed,
			// so the label resizes and turns in place.
			if ( ID != src.ID )
			{
				Font = src.Font ;
				Angle = src.Angle ;
				Color = src.Color ;	// PenColor ;
				Alignment = src.Alignment ;
			}
		}

		/// <summary>
		/// 外观变化：从本类异体复制（更改）字体+（更改）颜色
		/// </summary>
		/// <param name="src"></param>
		public void Copy_FontColor ( Comment_Adh src )
		{
			if ( ID != src.ID )
			{
				Font = src.Font ;
				Color = src.Color ;	// PenColor ;
			}
		}

		/// <summary>
		/// 主窗体
		/// </summary>
		public Form ParentForm
		{
			get { return m_form ; }
			// Null is ignored so m_form stays usable for measuring and cursor placement.
			set { if ( value != null ) m_form = value ; }
		}

		/// <summary>
		/// 标签页
		/// </summary>
		public TabPage TabPage
		{
			get { return m_tabpage ; }
			set { m_tabpage = value ; }
		}

		/// <summary>
		/// 文本
		/// </summary>
		public string Text
		{
			get { return m_text ; }
			set
			{
				// Null or empty input is ignored, which keeps the non-empty rule set in the
				// constructor.
				if ( ! string.IsNullOrEmpty(value) )
				{
					m_text = value ;
					m_size = Auxi_Geometry.String_Measure ( m_form, m_text, m_font ) ;
					// AnchorPoint is read from the old points before m_pts is replaced, so the
					// anchor stays fixed while the rectangle resizes around it.
					m_pts = Auxi_Geometry.StringsRectangle_SpecialPoints ( m_size, m_angle,  AnchorPoint, m_basis ) ;
					DefineCover();
				}
			}
		}

		/// <summary>
		/// m_bRotatable
		/// </summary>
		public bool Rotatable
		{
			get { return m_bRotatable ; }
			set { m_bRotatable = value ; }
		}

		/// <summary>
		/// 描绘基准点。
		/// </summary>
		public TextBasis TextBasis
		{
			get { return m_basis ; }
			// Only the basis changes, not m_pts. The text stays where it is, and AnchorPoint, and
			// with it the rotation centre, becomes a different point of the same rectangle.
			set { m_basis = value ; }
		}

		/// <summary>
		/// 锚定点
		/// </summary>
		public PointF AnchorPoint
		{
			// The basis value is used directly as an index into m_pts.
			get { return m_pts[(int)m_basis] ; }
			set 
			{
				m_pts = Auxi_Geometry.StringsRectangle_SpecialPoints ( m_size, m_angle, value, m_basis ) ;
				DefineCover();
			}
		}

		/// <summary>
		/// 重定位
		/// </summary>
		/// <param name="ptAnch"></param>
		/// <param name="textbasis"></param>
		/// <param name="angleDeg"></param>
		public void Relocate ( PointF ptAnch, TextBasis textbasis, double angleDeg )
		{
			m_basis = textbasis ;
			m_angle = Auxi_Common.LimitedRadian ( Auxi_Convert.DegreeToRadian(angleDeg) ) ;
			m_pts = Auxi_Geometry.StringsRectangle_SpecialPoints ( m_size, m_angle, ptAnch, m_basis ) ;	// m_size不变 ;
			DefineCover();
		}

		/// <summary>
		/// 限制区域：绘制被裁剪于其内，其外的部分不被捕获。Empty（或零宽、零高）表示不限制。
		/// </summary>
		public RectangleF AreaOfLimit
		{
			get { return m_rcLimit ; }
			set
			{
				Auxi_Geometry.LimitationByRectangle ( value, out m_rcLimit ) ;
				DefineCover();
			}
		}

		/// <summary>
		/// 对齐方式
		/// </summary>
		public StringAlignment Alignment
		{
			get { return m_align ; }
			set { m_align = value ; }
		}

		/// <summary>
		/// 字体
		/// </summary>
		public Font Font
		{
			get { return m_font ; }
			set
			{
				if ( value != null )
				{
					m_font = value ;
					m_size = Auxi_Geometry.String_Measure ( m_form, m_text, m_font ) ;
					m_pts = Auxi_Geometry.StringsRectangle_SpecialPoints ( m_size, m_angle, AnchorPoint, m_basis ) ;
					DefineCover();
				}
			}
		}

		/// <summary>
		/// 旋转角度(Radian)
		/// </summary>
		public double Angle
		{
			get { return m_angle ; }
			set
			{
				m_angle = value ;
				// AnchorPoint comes from the current points, so rotation is always about the
				// anchor. The readout label is refreshed as well.
				m_pts = Auxi_Geometry.StringsRectangle_SpecialPoints ( m_size, m_angle, AnchorPoint, m_basis ) ;	// m_size不变 
				DefineCover();
				// Modifying Readbox
				UpdateLabelAngle() ;
			}
		}

		/// <summary>
		/// 旋转角度(Degree)
		/// </summary>
		public double Angle_Degree
		{
			get { return Auxi_Convert.RadianToDegree(m_angle) ; }
			set
			{
				// Unlike Angle, this setter reduces the value with LimitedRadian before storing
				// it.
				Angle = Auxi_Common.LimitedRadian ( Auxi_Convert.DegreeToRadian(value) ) ;
			}
		}

		/// <summary>
		/// 是否处于水平摆放状态
		/// </summary>
		public bool Horizontal
		{
			get
			{
				double dblAngle = Auxi_Common.LimitedRadian ( m_angle ) ;
				// Exact comparison, so only angles that are precisely 0 or ±π count, such as those
				// set by the Horizontal setter. An angle of 0.001 rad reports false.
				return ( dblAngle == -Math.PI || dblAngle == 0.0 || dblAngle == Math.PI ) ;
			}
			set
			{
				if ( value )
				{
					double dblAngle = Auxi_Common.LimitedRadian ( m_angle ) ;	// 化约角度： [-180°,180°]
					// Snaps to the nearest horizontal: 100° becomes 180°, -120° becomes -180° and
					// 60° becomes 0°. Assigning false changes nothing.
					if ( dblAngle > Math.PI / 2 )	// > +90° 第二象限
						Angle = Math.PI ;
					else if ( dblAngle < -Math.PI / 2 )	// < -90° 第三象限
						Angle = - Math.PI ;
					else
						Angle = 0.0 ;
				}
			}
		}

		/// <summary>
		/// 是否处于垂直摆放状态
		/// </summary>
		public bool Vertical
		{
			get
			{
				double dblAngle = Auxi_Common.LimitedRadian ( m_angle ) ;
				return ( dblAngle == -Math.PI / 2 || dblAngle == Math.PI / 2 ) ;
			}
			set
			{
				if ( value )
				{
					double dblAngle = Auxi_Common.LimitedRadian ( m_angle ) ;
					// Every angle at or above zero goes to +90° and every negative one to -90°, so
					// 135° becomes 90° and -10° becomes -90°.
					if ( dblAngle >= 0.0 )	// [0°,+90°]  第一象限
						Angle = Math.PI / 2 ;
					else	// [-90°，0°)  第四象限
						Angle = -Math.PI / 2 ;
				}
			}
		}

		/// <summary>
		/// Size(float x 2 -> .Width, .Height)
		/// </summary>
		public SizeF Size { get { return m_size ; } }

		/// <summary>
		/// 水平宽度
		/// </summary>
		public float Width { get { return m_size.Width ; } }

		/// <summary>
		/// 垂直高度
		/// </summary>
		public float Height { get { return m_size.Height ; } }

		/// <summary>
		/// 对角线长
		/// </summary>
		public double Diagonal { get  { return Math.Sqrt ( Height * Height + Width * Width ) ; } }

		/// <summary>
		/// 返回围绕文字之最小水平矩形左上和右下角点的数据。自动计算。
		/// </summary>
		public RectangleF RectAround
		{
			get { return Auxi_Geometry.RectangleAroundPoints ( m_pts ) ; }
		}

		/// <summary>
		/// 标签文字内容包围框（矩形）的四个角点
		/// </summary>
		public PointF[] Corners
		{
			get
			{
                PointF[] pts=new PointF[4] ;
				// Indices up to 8 are read, so m_pts must hold at least nine points. This order
				// forms the polygon that DefineCover uses.
				pts[0] = m_pts[0] ;	// Checked.
				pts[1] = m_pts[2] ;	// Checked.
				pts[2] = m_pts[8] ;	// Checked.
				pts[3] = m_pts[6] ;	// Checked.
				return pts ;
			}
		}
		/// <summary>
		/// 当前文字矩形的特征点（返回数据）
		/// </summary>
		public PointF[] TextGeometry { get { return Auxi_Geometry.StringsRectangle_SpecialPoints ( m_size, m_angle, AnchorPoint, m_basis ) ; } }
		/// <summary>
		/// 当前文字矩形的中心点（返回数据）
		/// </summary>
		public PointF Center { get { return m_pts[4] ; } }

		/// <summary>
		/// 文字的颜色
		/// </summary>
		public Color Color { get { return m_color ; } set	{ m_color = value ; } }

		/// <summary>
		/// 更新标签上角度的数值
		/// </summary>
		private void UpdateLabelAngle()
		{
			if ( labelAngle != null )
			{
				
				// Convert.ToInt32 rounds halves to even, so 12.5° shows as 12 and 13.5° as 14.
				labelAngle.Text = Convert.ToInt32 ( Auxi_Common.LimitedDegree( Angle_Degree ) ).ToString() ;
				// Repaints at once so the value keeps up during a drag.
				labelAngle.Update();
			}
		}

		/// <summary>
		/// 操作旋转时，是否显示标签
		/// </summary>
		public void AngleLabel ( bool bShowLabel )
		{
			if ( bShowLabel )
			{
				// Sample string that fixes the label's size; 10 and 4 pixels are added as padding.
				string strAngle = "-289" ;
				SizeF arPens = Auxi_Geometry.String_Measure ( m_form, strAngle, m_form.Font ) ;	// m_form.Font 小一点更好
				float fWidth = arPens.Width + 10 ;
				float fHeight = arPens.Height + 4 ;
				float fX, fY ;
				PointF pt = AnchorPoint;

				// The label is placed 40 pixels beside the anchor, on the side facing the form's
				// centre. With a client width of 800, an anchor at x 300 puts the label at x 340.
				if ( pt.X < m_form.ClientSize.Width / 2 )	fX = pt.X + 40 ;	// Left
				else	fX = pt.X - ( 40 + fWidth ) ;	// Right

				// In the lower half the label sits just above the anchor.
				if ( pt.Y < m_form.ClientSize.Height / 2 )	fY = pt.Y  ;	// Upper
				else	fY = pt.Y - fHeight ;	// Lower

				// Angle
				labelAngle = Auxi_Common.CreateInfoLabel ( new PointF ( fX, fY ), fWidth, fHeight, Convert.ToInt32 ( Auxi_Common.LimitedDegree( Angle_Degree ) ).ToString() ) ;
				m_form.Controls.Add ( labelAngle ) ;
				labelAngle.BringToFront();

			}
		}

		/// <summary>
		/// 删除 Readbox
		/// </summary>
		public void Release()
		{
			if ( labelAngle != null )
			{
				m_form.Controls.Remove ( labelAngle ) ;
				labelAngle = null ;
			}
		}

		/// <summary>
		/// Modify
		/// </summary>
		/// <param name="onChanged"></param>
		/// <param name="ptScreen"></param>
		public void Modify ( EventHandler onChanged, Point ptScreen )
		{
			// No dialog is opened while TuningForm holds one.
			if ( TuningForm == null )
			{
				Form_Tuning_Comment_Adh dlg = new Form_Tuning_Comment_Adh ( ptScreen ) ;	// 参数Screen坐标

				// Owner is set before Show, so the dialog opens already owned by this form.
				dlg.Owner = ParentForm ;	// Specify the Main form, Resulting owner and centering issues
				dlg.InitParams ( this ) ;
				if ( onChanged != null )
					dlg.Changed	+= new EventHandler ( onChanged.Invoke ) ;

				dlg.Show();
			}
		}

		/// <summary>
		/// 唤起参数对话窗口
		/// </summary>
		/// <param name="formOwner"></param>
		/// <param name="onChanged"></param>
		/// <param name="ptScreen"></param>
		public void ParametersDialog ( Form formOwner, EventHandler onChanged, Point ptScreen )
		{
			if ( TuningForm == null )
			{
				Form_Tuning_Comment_Adh dlg = new Form_Tuning_Comment_Adh ( ptScreen ) ;	// 参数Screen坐标

				dlg.Owner = formOwner ;	// Specify the Main form, Resulting owner and centering issues
				dlg.InitParams ( this ) ;
				if ( onChanged != null )
					dlg.Changed	+= new EventHandler ( onChanged.Invoke ) ;

				dlg.Show();
			}
		}

		public Form_Tuning_Comment_Adh TuningForm	{ get { return m_formTuning ; }	set { m_formTuning = value ; } }

		/// <summary>
		/// 关闭此标签的调整窗体
		/// </summary>
		public void CloseTuningForm()
		{
			if ( m_formTuning != null )
				m_formTuning.Close();
		}

		/// <summary>
		/// Drawing...
		/// </summary>
		/// <param name="grfx"></param>
		public void Draw ( Graphics grfx )
		{
			// Drawn from AnchorPoint with m_basis and m_angle, the same inputs that define m_pts
			// and the cover.
			if ( Visible )
			{
				if ( m_rcLimit != RectangleF.Empty )
					grfx.SetClip ( m_rcLimit ) ;
				Auxi_Drawing.Text ( grfx, m_text, m_font, m_angle, m_color, AnchorPoint, m_basis, m_align ) ;
				if ( m_rcLimit != RectangleF.Empty )
					grfx.ResetClip();
			}
		}

		/// <summary>
		/// 调节收回光标到指定位置
		/// </summary>
		/// <param name="pt">指定的位置（PointF），(TabPage 或 m_form) 坐标系</param>
		protected void AdjustCursorPosition ( PointF pt )
		{
			// Tracing is switched off while the cursor is repositioned and switched back on
			// afterwards. The point is in TabPage coordinates when a TabPage is set, otherwise in
			// form coordinates.
			m_supervisor.MouseTraced = false ;

			if ( m_tabpage != null )
				Cursor.Position = m_tabpage.PointToScreen ( Point.Round( pt ) ) ;
			else
				Cursor.Position = m_form.PointToScreen ( Point.Round( pt ) ) ;

			m_supervisor.MouseTraced = true ;
		}

		/// <summary>
		/// 由点列定义Cover
		/// </summary>
		public override void DefineCover()
		{
			// The cover is a single node over the four text corners (number 0). With an area of
			// limit, four transparent nodes around that area come first (0 to 3) and the text
			// node is number 4, so the parts outside the area are not caught.
			// A label that cannot move shows the NoMove2D cursor instead of Hand.
			Cursor cursor = Movable ? Cursors.Hand : Cursors.NoMove2D ;
			if ( m_rcLimit == RectangleF.Empty )
				cover = new Cover ( new CoverNode ( 0, Corners, cursor ) ) ;	// 本体的0号位
			else
			{
				CoverNode [] nodes = new CoverNode [5] ;
				Auxi_Common.Nodes_Rectangle_TransparentAround ( nodes, m_rcLimit ) ;
				nodes [4] = new CoverNode ( 4, Corners, cursor ) ;
				cover = new Cover ( nodes ) ;
			}

			if ( TransparentForMover )	// 透明于光标
				cover.SetBehaviour ( Behaviour.Transparent ) ;
		}

		public void Press ( Point ptMouse, MouseButtons catcher, int iNode )
		{
			ptPressed = ptMouse;	// 按键按下之后，自其目标移位之时的记录
			// A right-button press records the rotation offset only when rotation is allowed.
			// Every press keeps the point for snapping the cursor back.
			if ( catcher == MouseButtons.Right && Rotatable )
			{
				double angleRotat = Auxi_Geometry.Angle ( AnchorPoint, ptMouse ) ;
				// Stores the offset between the cursor's angle and the text's angle at the press,
				// so rotation follows the cursor without a jump. Example: text at 30° and cursor
				// at 50° give 20°; dragging the cursor to 80° then sets the text to 60°.
				compensation = Auxi_Common.LimitedRadian ( angleRotat - m_angle ) ;	// 包括标签旋转角度在内的角度补偿
			}
		}

		public void Press ( Point ptMouse )
		{
			ptPressed = ptMouse;	// 按键按下之后，自其目标移位之时的记录
		}

		public void Press ( Point ptMouse, int iNode )
		{
			Press ( ptMouse ) ;
		}

		public void StartRotation ( Point ptMouse )
		{
			ptPressed = ptMouse;	// 按键按下之后，自其目标移位之时的记录
			if ( Rotatable )
			{
				double angleRotat = Auxi_Geometry.Angle ( AnchorPoint, ptMouse ) ;
				// 文字的任何形状均以锚定点为中心旋转
				compensation = Auxi_Common.LimitedRadian ( angleRotat - m_angle ) ;	// 包括标签旋转角度在内的角度补偿
			}
		}

		public override void Move ( int cx, int cy )
		{
			for ( int i = 0 ; i < m_pts.Length ; i++ )
			{
				m_pts[i].X += cx ;
				m_pts[i].Y += cy ;
			}
		}

		public override bool MoveNode ( int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher )
		{
			bool bDrag = false ;
			
			if ( catcher == MouseButtons.Left )	// 左键拖动时
			{
				if ( Movable )
				{
					Move ( dx, dy ) ;
					bDrag = true ;
				}
				else
				{
					// A label that cannot move is not dragged; instead the cursor is pulled back
					// to where the button went down.
					AdjustCursorPosition ( ptPressed ) ;	// 收回光标到鼠标按键按下时的位置
				}

			}
			else if ( catcher == MouseButtons.Right )	// 右键拖动时
			{
				if ( Rotatable )// 如 rotatable = false, 恐怕不会走到这一步
				{
					double angleRotat = Auxi_Geometry.Angle ( AnchorPoint, ptMouse ) ;
					// 文字的任何形状均以锚定点为中心旋转
					Angle = angleRotat - compensation ;
					bDrag = true ;
				}
				else
				{
					AdjustCursorPosition ( ptPressed ) ;	// 收回光标到鼠标按键按下时的位置
				}
			}

			// True only when the label actually moved or rotated.
			return bDrag ;
		}

        /// <summary>
        /// 输入注册表，存储本对象。
        /// </summary>
        /// <param name="regkey"></param>
        /// <param name="strAdd">子键的部分命名（在唯一对象时，允许 strAdd = null）</param>
		public void IntoRegistry ( RegistryKey regkey, string strAdd )
		{
			try
			{
				// A null strAdd concatenates as empty, so a single object can use the bare name.
				// Every value is stored as a string: the angle in degrees, and the font as name,
				// size in points and style.
				regkey.SetValue ( nameMain + strAdd,
					new string[] {
						m_version.ToString(),
						AnchorPoint.X.ToString(),
						AnchorPoint.Y.ToString(),
						( (int) m_basis ).ToString(),
						m_text.ToString(),
						m_font.Name.ToString(),
						m_font.SizeInPoints.ToString(),
						( (int) m_font.Style ).ToString(),
						Angle_Degree.ToString(),
						m_color.A.ToString(),
						m_color.R.ToString(),
						m_color.G.ToString(),
						m_color.B.ToString(),
						ID.ToString(),
						ParentID.ToString(),
						( ( int ) m_align ).ToString(),
						m_bRotatable.ToString(),
						Movable.ToString(),
						Visible.ToString(),
						VisibleAsMember.ToString(),
						TransparentForMover.ToString()
					},
					RegistryValueKind.MultiString
				);
			}
			catch
			{
			}
		}

		public static Comment_Adh FromRegistry ( Form frm, Mover mvr, RegistryKey regkey, string strAdd )
		{
			try
			{
				string[] strary = (string[]) regkey.GetValue ( nameMain + strAdd );
				// Twenty-one entries is the exact count IntoRegistry writes. A record of any other
				// length or version yields null.
				if ( frm != null && mvr != null && strary != null && strary.Length == 21 && Convert.ToInt32 ( strary[0] ) == 823 )
				{
					// The indices follow IntoRegistry: 1-2 anchor, 3 basis, 4 text, 5-7 font name,
					// size and style, 8 angle in degrees, 9-12 colour ARGB, 13 ID, 14 ParentID, 15
					// alignment, 16-20 flags.
					Comment_Adh cmt = new Comment_Adh ( frm, mvr,
																	Auxi_Convert.ToPointF ( strary, 1 ),
																	(TextBasis) Convert.ToInt32 ( strary[3] ),
																	strary[4],
																	Auxi_Convert.ToFont ( strary, 5 ),
																	Convert.ToDouble ( strary[8] ),
																	Auxi_Convert.ToColor ( strary, 9 ) ) ;
					if ( cmt != null )
					{
						cmt.ID = Convert.ToInt64 ( strary[13] ) ;
						cmt.ParentID = Convert.ToInt64 ( strary[14] ) ;
						cmt.Alignment = (StringAlignment) Convert.ToInt32 ( strary[15] ) ;
						cmt.Rotatable = Convert.ToBoolean ( strary[16] ) ;
						cmt.Movable = Convert.ToBoolean ( strary[17] ) ;
						cmt.Visible = Convert.ToBoolean ( strary[18] ) ;
						cmt.VisibleAsMember = Convert.ToBoolean ( strary[19] ) ;
						cmt.TransparentForMover = Convert.ToBoolean ( strary[20] ) ;
					}
					return cmt ;
				}
				else
					return null ;	// 不成功的代价，最合理的解决方案
			}
			catch
			{
				// Any parse or registry failure yields null, the same as a missing or mismatched
				// record.
				return null ;
			}
		}

		/// <summary>
		/// Intofile
		/// </summary>
		/// <param name="bw"></param>
		public void IntoFile ( BinaryWriter bw )
		{
			try
			{
				bw.Write ( m_version ) ;
				Auxi_IO.Write_PointF ( bw, AnchorPoint ) ;	// 基本的锚定数据
				bw.Write ( (int) m_basis ) ;
				bw.Write ( m_text ) ;
				Auxi_IO.Write_Font ( bw, m_font ) ;
				bw.Write ( Angle_Degree ) ;
				Auxi_IO.Write_Color ( bw, m_color ) ;
				bw.Write ( ID ) ;
				bw.Write ( ParentID ) ;
				bw.Write ( (int) Alignment ) ;

				bw.Write ( Rotatable ) ;
				bw.Write ( Movable ) ;
				bw.Write ( Visible ) ;
				bw.Write ( VisibleAsMember ) ;
				bw.Write ( TransparentForMover ) ;
			}
			catch
			{
			}
		}

		public static Comment_Adh FromFile ( Form frm, Mover mvr, BinaryReader br )
		{
			try
			{
				int iTemp = br.ReadInt32();
				if( frm != null && mvr != null && iTemp == 823 )
				{
					// Reads must stay in exactly the order IntoFile writes. The angle is stored in
					// degrees, which matches the constructor's angleDeg parameter.
					Comment_Adh cmt = new Comment_Adh ( frm, mvr,
																		Auxi_IO.Read_PointF ( br ),
																		(TextBasis) br.ReadInt32 (),
																		br.ReadString (),
																		Auxi_IO.Read_Font ( br ),
																		br.ReadDouble (),
																		Auxi_IO.Read_Color( br ) ) ;
					if ( cmt != null )
					{
						// Restores the ID that IntoFile writes after the colour. Without this read
						// every later field would come from the wrong offset.
						cmt.ID = br.ReadInt64 () ;
						cmt.ParentID = br.ReadInt64 () ;
						cmt.Alignment = (StringAlignment)br.ReadInt32 () ;

						cmt.Rotatable = br.ReadBoolean () ;
						cmt.Movable = br.ReadBoolean () ;
						cmt.Visible = br.ReadBoolean () ;
						cmt.VisibleAsMember = br.ReadBoolean () ;
						cmt.TransparentForMover = br.ReadBoolean () ;
					}
					return cmt ;
				}
				else
					return null ;	// 不成功的代价，最合理的解决方案
			}
			catch
			{
				return null ;
			}
		}
	}
}

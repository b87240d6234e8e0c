//==============================================================================
// NumericUpDown_Uni
//==============================================================================
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
//==============================================================================
// NumericUpDown_Uni {class}
//==============================================================================
{public class NumericUpDown_Uni : GraphicalObject
 //=============================================================================
{//-------------------------------------------------------------------------
 // text which create main part of a name of property in Registry
 //-------------------------------------------------------------------------
 private const string nameMain = "NumericUpDown_Uni_";
 //-------------------------------------------------------------------------
 // version of data format
 //-------------------------------------------------------------------------
 private int m_version = 823;
      
 //*************************************************************************
 // numeration of nodes
 //*************************************************************************
 public static int Node_Slider = 4;                                 // slider
 /// <summary>
 /// Nodes_RectangleBorder in DefineCover fills the nodes from Node_Corner_LT onward. The chain of
 /// +1 keeps corners, then borders, then arrows, then body in one run of indices. Press and
 /// MoveNode pick branches with tests such as iNode &lt; Node_Border_Left and iNode &lt;
 /// Node_ArrowUp, so a node put in the middle of this chain would change which branch handles it.
 /// </summary>
 public static int Node_Corner_LT = Node_Slider + 1;               // Left-Top corner
 public static int Node_Corner_RT = Node_Corner_LT + 1;            // Right-Top corner
 public static int Node_Corner_RB = Node_Corner_RT + 1;            // Right-Bottom corner
 public static int Node_Corner_LB = Node_Corner_RB + 1;            // Left-Bottom corner
 public static int Node_Border_Left = Node_Corner_LB + 1;          // Left border
 public static int Node_Border_Right = Node_Border_Left + 1;      // Right border
 public static int Node_Border_Top = Node_Border_Right + 1;        // Top border
 public static int Node_Border_Bottom= Node_Border_Top + 1;        // Bottom border
 public static int Node_ArrowUp = Node_Border_Bottom + 1;          // up arrow
 public static int Node_ArrowDown = Node_ArrowUp + 1;              // down arrow
 /// <summary>
 /// Node_Body is the last index, so DefineCover sizes its node array as Node_Body+1, that is 16
 /// slots (0 to 15).
 /// </summary>
 public static int Node_Body = Node_ArrowDown + 1;                  // body
 //-------------------------------------------------------------------------
 // minimal height of value area (pt)
 //-------------------------------------------------------------------------
 private static float minValueHeight = 14;
 //-------------------------------------------------------------------------
 // maximal height of value area (pt)
 //-------------------------------------------------------------------------
 private static float maxValueHeight = 100;
 //-------------------------------------------------------------------------
 // width of area to display value (pt)
 //-------------------------------------------------------------------------
 private int minValueWidth = 26;
 //-------------------------------------------------------------------------
 // maximal width of whole control (pt)
 //-------------------------------------------------------------------------
 private static float maxWidth = 300;
 //-------------------------------------------------------------------------
 // form, in which control draws
 //-------------------------------------------------------------------------
 private Form m_form;
 //-------------------------------------------------------------------------
 // object, which supervises user actions
 //-------------------------------------------------------------------------
 private Mover m_supervisor;
 //-------------------------------------------------------------------------
 // RectangleF in which controller is allowed to move (!!! form relative !!!)
 //-------------------------------------------------------------------------
 private RectangleF m_rcLimit = RectangleF.Empty;
 //-------------------------------------------------------------------------
 // corner points of graphical object (!!! form relative !!!)
 //-------------------------------------------------------------------------
 private PointF[] ptsCorner; // 0-LT, 1-RT, 2-RB, 3-LB
 //-------------------------------------------------------------------------
 // width of arrow button
 //-------------------------------------------------------------------------
 private int wBtn = SystemInformation.VerticalScrollBarWidth;
 //-------------------------------------------------------------------------
 // resizing behaviour
 //-------------------------------------------------------------------------
 private Resizing m_resize;
 //-------------------------------------------------------------------------
 // slider displaying
 //-------------------------------------------------------------------------
 private bool bSliderShow = true;
 //-------------------------------------------------------------------------
 // half width of slider
 //-------------------------------------------------------------------------
 private float fSliderWidthHalf = 4;
 //-------------------------------------------------------------------------
 // radius of slider
 //-------------------------------------------------------------------------
 private float rSlider = 5;
 //-------------------------------------------------------------------------
 // slider's figure
 //-------------------------------------------------------------------------
 private NumericSliderShape shapeSlider = NumericSliderShape.Rectangle;
 //-------------------------------------------------------------------------
 // slider's brush
 //-------------------------------------------------------------------------
 private SolidBrush m_brushSlider = new SolidBrush(SystemColors.Menu);
 //-------------------------------------------------------------------------
 // minimum value
 //-------------------------------------------------------------------------
 private int minVal;
 //-------------------------------------------------------------------------
 // maximum value
 //-------------------------------------------------------------------------
 private int maxVal;
 //-------------------------------------------------------------------------
 // current value
 //-------------------------------------------------------------------------
 private int curVal;
 //-------------------------------------------------------------------------
 // addition to current value by click on arrow
 //-------------------------------------------------------------------------
 private int stepVal;   
 //-------------------------------------------------------------------------
 // font for displaying of current value
 //-------------------------------------------------------------------------
 private Font m_font;
 //-------------------------------------------------------------------------
 // alignment of value
 //-------------------------------------------------------------------------
 private SideAlignment alignValue;
 //-------------------------------------------------------------------------
 // minimal height of control
 //-------------------------------------------------------------------------
 private float minHeight;
 //-------------------------------------------------------------------------
 // maximal height of control
 //-------------------------------------------------------------------------
 private float maxHeight;
 //-------------------------------------------------------------------------
 // minimal width (real width) of control
 //-------------------------------------------------------------------------
 private float minWidth;
 //-------------------------------------------------------------------------
 // type of access to area by mouse
 //-------------------------------------------------------------------------
 private AccessType m_accessType;
 //-------------------------------------------------------------------------
 // living brush for main region
 //-------------------------------------------------------------------------
 private SolidBrush m_brushBack = new SolidBrush(SystemColors.Menu);
 //-------------------------------------------------------------------------
 // living pen for arrow buttons
 //-------------------------------------------------------------------------
 private Pen penArrow = new Pen(Color.Black,2.0F);
 //-------------------------------------------------------------------------
 // living brush to veil control
 //-------------------------------------------------------------------------
 private SolidBrush brushVeil = new SolidBrush(Auxi_Colours.TransparentColor(Color.LightGray,0.35));
 //-------------------------------------------------------------------------
 // value area transformed into rectangle
 //-------------------------------------------------------------------------
 private RectangleF rcValueArea;
 //-------------------------------------------------------------------------
 // rectangle describing up arrow
 //-------------------------------------------------------------------------
 private RectangleF rcBtnUp;
 //-------------------------------------------------------------------------
 // rectangle describing down arrow
 //-------------------------------------------------------------------------
 private RectangleF rcBtnDown;
 //-------------------------------------------------------------------------
 // rectangle to cube value
 //-------------------------------------------------------------------------
 private RectangleF rcValue;
 //-------------------------------------------------------------------------
 // button of up arrow
 //-------------------------------------------------------------------------
 private Boolean m_bBtnUpPressed;
 //-------------------------------------------------------------------------
 // button of down arrow
 //-------------------------------------------------------------------------
 private Boolean m_bBtnDownPressed;
 //-------------------------------------------------------------------------
 // side which slider displaced is att
 //-------------------------------------------------------------------------
 private Side sideSlider;
 //-------------------------------------------------------------------------
 // coordinate of symmetry slider of center
 //-------------------------------------------------------------------------
 private float coorSliderCenter;
 //-------------------------------------------------------------------------
 // comment to controller
 //-------------------------------------------------------------------------                
 private Comment_toRectangle_Uni m_cmnt = null;
 //-------------------------------------------------------------------------
 // EnabledState flag: TRUE - normal state, FALSE - disabled (blured) state
 //-------------------------------------------------------------------------
 private Boolean m_bEnabled = true;
 //-------------------------------------------------------------------------
 // aux. points which are the ends of slider's segment movement
 //-------------------------------------------------------------------------
 private PointF ptEndIn;
 /// <summary>
 /// Set by Press and read by MoveNode together with ptEndIn. For a slider drag ptEndIn is the track
 /// end mapped to minVal and ptEndOut the end mapped to maxVal. For a border drag ptEndIn is where
 /// the control has its minimum width or height, and ptEndOut where it has its maximum.
 /// </summary>
 private PointF ptEndOut;
 //-------------------------------------------------------------------------
 // immovable point
 //-------------------------------------------------------------------------
 private PointF ptFixed;                               // immovable point
 //-------------------------------------------------------------------------
 // aux. corners of allowed region for scalable node resizing
 //-------------------------------------------------------------------------
 private PointF[] ptsAllowed = new PointF[4];          // 0-LT, 1-RT, 2-RB, 3-LB
 //-------------------------------------------------------------------------
 // aux. corders of border of allowed region
 //-------------------------------------------------------------------------
 private List<PointF> ptsBorderAllowed = new List<PointF>();           // internal
 //-------------------------------------------------------------------------
 // living tuning form
 //-------------------------------------------------------------------------
 private Form_Tuning_NumericUpDown_Uni formTuning = null;      // living tuning form
 //-------------------------------------------------------------------------
 // constructor with detailed parameters
 //-------------------------------------------------------------------------
 public NumericUpDown_Uni(Form frm, Mover mvr, RectangleF rc, Font fnt, int min_val,
                           int max_val, int cur_val, int click_change, Side side_slider, RectangleF rc_limit)
 //-------------------------------------------------------------------------
 {m_form = frm;                        // form, in which control draws
  m_supervisor = mvr;                  // mover
  // The smaller of the two limits becomes the minimum, so limits given in reverse order are
  // swapped, for example (20,5) gives minVal 5 and maxVal 20.
  minVal = Math.Min(min_val,max_val);  
  // maxVal is kept at least one above minVal, so the range is never empty: equal limits such as
  // (10,10) give minVal 10 and maxVal 11.
  maxVal = Math.Max(minVal+1,Math.Max(min_val,max_val));
  // The start value is clamped into the range, so 50 with limits 0 and 20 becomes 20, and -3
  // becomes 0.
  curVal = Math.Min(Math.Max(minVal,cur_val),maxVal);
  // The arrow step is the absolute value of click_change, capped at half the range by integer
  // division and raised to at least 1. For range 0..10 and click_change -7 the result is min(7,5)
  // = 5; for range 0..1 the cap is 0, so the step becomes 1.
  stepVal = Math.Max(1,Math.Min(Math.Abs(click_change),(maxVal - minVal)/2));
  // A null font falls back to the font of the form, so frm is read here whenever fnt is null.
  m_font = (fnt==null) ? frm.Font : fnt;        // default font
  // The east side is never used for the slider, because the arrow buttons fill the right edge;
  // Side.E is turned into Side.W, and every side other than W and N is laid out as the bottom side
  // in Geometry.
  sideSlider = (side_slider==Side.E) ? Side.W : side_slider;	 // default slider position 
  // Field initializers have run by now, so fSliderWidthHalf is 4: minHeight is 1 + 14 + 8 = 23 and
  // maxHeight is 1 + 100 + 8 = 109.
  minHeight = 1 + minValueHeight + 2*fSliderWidthHalf;
  maxHeight = 1 + maxValueHeight + 2*fSliderWidthHalf;
  // The minimum width leaves room for the slider strip, the narrowest value area and one arrow
  // button: 8 + 26 + wBtn + 1. With a scroll bar width of 17 that is 52.
  minWidth = 2*fSliderWidthHalf + minValueWidth + wBtn + 1;
  // Only the height is clamped on both sides here; the width gets just its minimum, so a wide rc
  // is kept. A 40 x 10 rectangle with wBtn 17 becomes 52 x 23.
  float w = Math.Max(minWidth,rc.Width);
  float h = Math.Min(Math.Max(minHeight,rc.Height),maxHeight);
  float l = rc.Left;
  float r = l + w;
  float t = rc.Top;
  float b = t + h;
  // Corners are stored as 0 left-top, 1 right-top, 2 right-bottom, 3 left-bottom, and every other
  // method indexes them in this order.
  ptsCorner = Auxi_Geometry.Rectangle_Corners(l,t,r,b);
  // The corners must exist before Geometry, which reads Height. Geometry must also run before
  // SliderPosition, which reads rcBtnDown for the N and S sides.
  Geometry();                           // calculating of some geometric info
  SliderPosition();                     // defining of position of slider
  alignValue = SideAlignment.Center;	// default alignment of value
  m_resize = Resizing.Any;              // default resizing behaviour
  // The limit rectangle and the mouse access type both come from the helper, and m_rcLimit
  // receives the form-relative area as the helper returns it.
  m_accessType = Auxi_Geometry.LimitationByRectangle(rc_limit,out m_rcLimit);
 }//------------------------------------------------------------------------    
 //*************************************************************************
 // constructor with limit rectangle and default slider side (left)
 //*************************************************************************
 public NumericUpDown_Uni(Form frm, Mover mvr, RectangleF rc, Font fnt, int min_val,
                          int max_val, int cur_val, int click_change, RectangleF rc_limit)
 : this(frm,mvr,rc,fnt,min_val,max_val,cur_val,click_change,Side.W,rc_limit)
 {}
 //*************************************************************************
 // constructor with basic list of parameters              !!! preferable !!!
 //*************************************************************************
 public NumericUpDown_Uni(Form frm, Mover mvr, RectangleF rc, Font fnt, int min_val,
                          int max_val, int cur_val, int click_change, Side side_slider)
 : this(frm,mvr,rc,fnt,min_val,max_val,cur_val,click_change,side_slider,RectangleF.Empty)
 {}
 //*************************************************************************
 // constructor with basic list of parameters with limit rectangle
 //*************************************************************************
 public NumericUpDown_Uni(Form frm, Mover mvr, RectangleF rc, int min_val,
                          int max_val, int cur_val, int click_change, Side side_slider, RectangleF rc_limit)
 : this(frm,mvr,rc,frm.Font,min_val,max_val,cur_val,click_change,side_slider,rc_limit)
 {}
 //*************************************************************************
 // constructor with limit rectangle, default font and slider side (left)
 //*************************************************************************
 public NumericUpDown_Uni(Form frm, Mover mvr, RectangleF rc, int min_val,
                          int max_val, int cur_val, int click_change, RectangleF rc_limit)
 : this(frm,mvr,rc,frm.Font,min_val,max_val,cur_val,click_change,Side.W,rc_limit)
 {}
 //*************************************************************************
 // constructor with basic list of parameters with default slider side (left)
 //*************************************************************************
 public NumericUpDown_Uni(Form frm, Mover mvr, RectangleF rc, Font fnt, int min_val,
                          int max_val, int cur_val, int click_change)
 : this(frm,mvr,rc,fnt,min_val,max_val,cur_val,click_change,Side.W,RectangleF.Empty)
 {}
 //*************************************************************************
 // constructor with basic list of parameters with default font
 //*************************************************************************
 public NumericUpDown_Uni(Form frm, Mover mvr, RectangleF rc, int min_val,
                          int max_val, int cur_val, int click_change, Side side_slider)
 : this(frm,mvr,rc,frm.Font,min_val,max_val,cur_val,click_change,side_slider)
 {}
 //*************************************************************************
 // constructor with basic list of parameters with default font and slider side (left)
 //*************************************************************************
 public NumericUpDown_Uni(Form frm, Mover mvr, RectangleF rc, int min_val,
                          int max_val, int cur_val, int click_change)
 : this(frm,mvr,rc,frm.Font,min_val,max_val,cur_val,click_change,Side.W)
 {}
 //-------------------------------------------------------------------------    
 // view only property
 //-------------------------------------------------------------------------    
 public sealed override Boolean ShowCover
 {get {return false;}
 }
 //-------------------------------------------------------------------------    
 // view only property - access type by mouse
 //-------------------------------------------------------------------------    
 public AccessType AccessType
 {get {return m_accessType;}
 }
 //-------------------------------------------------------------------------
 // property for getting the area of limit for graphical objects
 //-------------------------------------------------------------------------
 public RectangleF AreaOfLimit
 { get 
    {return m_rcLimit;}
   set
   {m_accessType = Auxi_Geometry.LimitationByRectangle(value,out m_rcLimit);     
    // The comment receives the rectangle the helper produced, not the raw value, so both objects
    // share one limit.
    if (CommentExist) m_cmnt.AreaOfLimit = m_rcLimit;
    // The cover is rebuilt because DefineCover hands m_rcLimit to the node helper.
    DefineCover();
   }     
 }
 //-------------------------------------------------------------------------    
 // view-only property
 //-------------------------------------------------------------------------    
 public Form ParentForm                     // parent form
 {get {return m_form;}
 }
 //-------------------------------------------------------------------------    
 // view-only property
 //-------------------------------------------------------------------------    
 public Mover Supervisor                    // supervising mover
 {get {return m_supervisor;}
 }
 //-------------------------------------------------------------------------    
 // geometric calculations
 //-------------------------------------------------------------------------    
 private void Geometry()
//---------------------------------------------------------------------------
 {// button width calculating
  // The arrow buttons sit flush against the right edge, each wBtn wide, so the value area ends one
  // point left of xb.
  float xb = ptsCorner[1].X - wBtn;      // left coordinate of up,down arrow rectangles
  // Float division splits the height under a one-point top margin into two equal halves. For
  // Height 23 each button is 11 high: the up button spans top+1 to top+12 and the down button
  // spans top+12 to top+23, the bottom edge.
  float wb = (Height-1)/2;	             // height of up,down arrow rectangles
  // up arrow rectangle
  rcBtnUp = new RectangleF(xb,ptsCorner[0].Y+1,wBtn,wb);
  // down arrow rectangle
  rcBtnDown = new RectangleF(xb,rcBtnUp.Y + wb,wBtn,wb);
  // value area rectangle
  if (bSliderShow)
  {switch (sideSlider)
   {case      Side.W:
            rcValueArea = RectangleF.FromLTRB(ptsCorner[0].X+2*fSliderWidthHalf,ptsCorner[0].Y+1,xb-1,ptsCorner[3].Y-1);
             break;
    // With the slider on the top side, an 8-point strip (2*fSliderWidthHalf) is reserved at the
    // top instead of on the left.
    case      Side.N:
            rcValueArea = RectangleF.FromLTRB(ptsCorner[0].X+1,ptsCorner[0].Y+2*fSliderWidthHalf,xb-1,ptsCorner[3].Y-1);
             break;
    // Any side other than W and N falls here, and since SliderSide and the constructor reject E
    // this is the bottom side: the 8-point strip is taken from the bottom.
    default: //Side.S
            rcValueArea = RectangleF.FromLTRB(ptsCorner[0].X+1,ptsCorner[0].Y+1,xb-1,ptsCorner[3].Y-2*fSliderWidthHalf);
             break;
   }
  } 
  else rcValueArea = new RectangleF(ptsCorner[0].X+1,ptsCorner[0].Y+1,Width-(wBtn+2),Height-2);
 }//------------------------------------------------------------------------
 //-------------------------------------------------------------------------    
 // calculating of slider's position
 //-------------------------------------------------------------------------    
 private void SliderPosition()
//---------------------------------------------------------------------------
 {float dw = (shapeSlider==NumericSliderShape.Circle) ? rSlider : fSliderWidthHalf;
  // dw is half the slider's size along the track, the radius 5 for a circle and 4 otherwise, so
  // the slider stays inside the edges at both ends. On the left side the top end (top+dw) is given
  // maxVal and the bottom end minVal, so values grow upward. On the top or bottom side the left
  // end gets minVal and the end just before the buttons gets maxVal.
  if (sideSlider==Side.W)
     coorSliderCenter = Auxi_Geometry.ValToCoor_Linear(ptsCorner[0].Y+dw,ptsCorner[3].Y-dw,maxVal,minVal,curVal);
  else coorSliderCenter = Auxi_Geometry.ValToCoor_Linear(ptsCorner[0].X+dw,rcBtnDown.Left-dw,minVal,maxVal,curVal);
 }//------------------------------------------------------------------------    
 //*************************************************************************
 // copying of main (self containing) element
 //*************************************************************************
 public void CopyView_MainElement_notSizes(NumericUpDown_Uni src)
 //========================================================================
 {if (this.ID!=src.ID)
    {this.ValueFont = src.ValueFont;
     // Each setter is used rather than the field, so font, side, shape and visibility changes each
     // redo geometry, slider position and cover. The ID test turns copying from itself into a
     // no-op. Size, values and comment are left unchanged.
     this.ValueAlignment = src.ValueAlignment;
     this.SliderSide = src.SliderSide;
     this.SliderShape = src.SliderShape;
     this.SliderColor = src.SliderColor;
     this.ShowSlider = src.ShowSlider;
    }
 }//========================================================================
 //*************************************************************************
 // copying of main (self containing) element - with sizes
 // !!! only main element - without border for moving sizes, !!!
 // comment is not included - !!!
 //*************************************************************************
 public void CopyView_MainElement(NumericUpDown_Uni src)
 //========================================================================
 {if (this.ID!=src.ID)
    {this.ValueFont = src.ValueFont;
     this.ValueAlignment = src.ValueAlignment;
     this.SliderSide = src.SliderSide;
     this.SliderShape = src.SliderShape;
     this.SliderColor = src.SliderColor;
     this.ShowSlider = src.ShowSlider;
     // Width is set before Height, and both setters keep the left-top corner in place. Every
     // instance shares the same minimum width and height limits, so src's sizes pass the clamps
     // unchanged.
     this.Width = src.Width; this.Height = src.Height;
    }
 }//========================================================================
 //*************************************************************************
 // copying of self
 //*************************************************************************
 public void CopyView(NumericUpDown_Uni src)
 //========================================================================
 {if (this.ID!=src.ID)
  {this.CopyView_MainElement(src);
   // The comment is touched only when both controls have one; a comment on only one side stays as
   // it is.
   if (CommentExist && src.CommentExist)
     {this.m_cmnt.CopyView(src.Comment);
      // The anchor is rebuilt from src's relative coefficients on this control's area. This needs
      // the sizes copied just above, so the comment ends up in the same relative place on the
      // resized control.
      this.m_cmnt.AnchorPoint = Auxi_Geometry.LocationByCoefficients(MainElementArea, src.Comment.XCoefficient,src.Comment.YCoefficient);
     }
  }
 }//========================================================================
 //*************************************************************************
 // copying of complete proper controller
 //*************************************************************************
 public NumericUpDown_Uni Copy(Form frm, Mover mvr, NumericUpDown_Uni src, PointF ptLT)                      
 //=========================================================================
 {RectangleF rc = new RectangleF(ptLT,new SizeF(src.Width,src.Height));
  // Nothing is read from the instance this is called on; every setting comes from src. The
  // constructor applies its clamps again to src's size and values, and a non-empty limit rectangle
  // is kept.
  NumericUpDown_Uni nud = new NumericUpDown_Uni(frm,mvr,rc,src.Font,src.MinimumValue,src.MaximumValue,
                                 src.Value,src.Increment,src.SliderSide,src.AreaOfLimit);
  // The copied comment is built against the new control's area, so it keeps its relative place
  // after the move to ptLT.
  if (src.CommentExist)
     {Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.Copy(frm,mvr,nud.MainElementArea,src.Comment);
      cmnt.ParentID = nud.ID;
      nud.Comment = cmnt;
     }
  // CopyView then brings over font, alignment, slider settings and sizes, and places the comment.
  // Enabled, Movable, Resizing, visibility and transparency keep the constructor defaults on the
  // copy.
  nud.CopyView(src);
  return nud;
 }//========================================================================
 //************************************************************************
 // property of location
 //************************************************************************
 public PointF Location                     // upper left corner
 {get {return ptsCorner[0];}
  // The offset is cast to int before Move, so a fractional part is lost: moving from Left 10.5 to
  // 20 gives dx = (int)9.5 = 9 and a new Left of 19.5.
  set {this.Move((int)(value.X - ptsCorner[0].X), (int)(value.Y - ptsCorner[0].Y));
      }
 }
 //************************************************************************
 // view-only property of array of corners
 //************************************************************************
 public PointF[] Corners                    // array of corners
 {get {return ptsCorner;}
 }
 //*************************************************************************
 // view-only property of rectangle with values (text in view)
 //*************************************************************************
 public RectangleF ValueArea
 {get {return rcValue;}
 }
 //*************************************************************************
 // view-only property RectAround - rectangle which surrounds control's zones and comment
 //*************************************************************************
 public RectangleF RectAround                              // rectangle which surrounds control's zones and comment 
  { get{RectangleF rcAround = MainElementArea;            // rectangle which surrounds control's zones 
        // The slider straddles the control's edge (see SliderArea), so it can reach outside
        // MainElementArea and is added only while shown. The comment's own bounding rectangle is
        // added after it.
        if (bSliderShow) rcAround = RectangleF.Union(rcAround,SliderArea);
        if (CommentExist) rcAround = RectangleF.Union(rcAround,m_cmnt.RectAround);  // rectangle which surrounds control's zones and comment
        return rcAround;                                       
       }
   }
 //*************************************************************************
 // view-only property
 //*************************************************************************
 public float Left                          // left side X coordinate
 {get {return ptsCorner[0].X;}
 }
 //-------------------------------------------------------------------------    
 // view-only property
 //-------------------------------------------------------------------------    
 public float Right                         // right side X coordinate
 {get {return ptsCorner[1].X;}
 }
 //-------------------------------------------------------------------------    
 // view-only property
 //-------------------------------------------------------------------------    
 public float Top                           // upper side Y coordinate
 {get {return ptsCorner[0].Y;}
 }
 //-------------------------------------------------------------------------    
 // view-only property
 //-------------------------------------------------------------------------    
 public float Bottom                        // lower side Y coordinate
 {get {return ptsCorner[3].Y;}
 }  
 //-------------------------------------------------------------------------    
 // view-only property
 //-------------------------------------------------------------------------    
 public float MinimumHeight                 // min. height
 {get {return minHeight;}
 }
 //-------------------------------------------------------------------------    
 // view-only property
 //-------------------------------------------------------------------------    
 public float MaximumHeight                 // max. height
 {get {return maxHeight;}
 }
 //-------------------------------------------------------------------------    
 // view-only property
 //-------------------------------------------------------------------------    
 public float MinimumWidth                  // min. width
 {get {return minWidth;}
 }
 //*************************************************************************
 // view-only property whether the comment exists
 //*************************************************************************
 public Boolean CommentExist
 {get {return m_cmnt!=null;}
 }
 //*************************************************************************
 // view-only property whether the comment is visible + exists
 //*************************************************************************
 public Boolean CommentInView
 {get {return (CommentExist && m_cmnt.Visible);}
 }
 //*************************************************************************
 // sets comment's rectangle on graphical object rectangle
 // should be called after any manipulations with graphical object
 //*************************************************************************
 protected void InformComment()
 //========================================================================
 {if (CommentExist)  m_cmnt.ParentRect = MainElementArea;
 }//========================================================================
 //*************************************************************************
 // comment - property
 //*************************************************************************
 public Comment_toRectangle_Uni Comment
 {get {return m_cmnt;}
  // Assigning null removes the comment. A new comment gets this control's ID and the control's
  // limit, but its parent rectangle is updated only by the next InformComment.
  set {m_cmnt = value;
       if (value!=null)
        {m_cmnt.ParentID = this.ID;
         m_cmnt.AreaOfLimit = AreaOfLimit;
        }
      }
 }
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(PointF pt, TextBasis basis_txt, String txt, Font fnt, double ang_Deg, Color clr)                
 //========================================================================
 {m_cmnt = new Comment_toRectangle_Uni(m_form,m_supervisor,MainElementArea,pt,basis_txt,txt,fnt,ang_Deg,clr,AreaOfLimit);
  // Any earlier comment is replaced. The new one is bound to the current main area, the shared
  // supervisor and the control's limit.
  m_cmnt.ParentID = this.ID;
 }//========================================================================
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(double xcoef, double ycoef, TextBasis basis_txt, String txt, Font fnt, double ang_Deg, Color clr)                
 //========================================================================
 {SetComment(Auxi_Geometry.LocationByCoefficients(MainElementArea,xcoef,ycoef),basis_txt,txt,fnt,ang_Deg,clr);
 }//========================================================================
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(Side side, SideAlignment alignment, float space, String txt, Font fnt, double ang_Deg, Color clr)                
 //========================================================================
 {PointF pt;
  TextBasis tb;
  // The side, alignment and gap are turned into an anchor point next to the main area plus the
  // text basis to use at that point.
  Auxi_Convert.SideAlignmentIntoPointBase(MainElementArea,side,alignment,space,out pt,out tb);
  this.SetComment(pt,tb,txt,fnt,ang_Deg,clr);
 }//========================================================================
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(Side side, SideAlignment alignment, String txt, Font fnt, double ang_Deg, Color clr)                
 //========================================================================
 {this.SetComment(side,alignment,Comment_DefaultSpace(side),txt,fnt,ang_Deg,clr);
 }//========================================================================
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(Side side, SideAlignment alignment, String txt, Font fnt, Color clr)                
 //========================================================================
 {this.SetComment(side,alignment,txt,fnt,0.0,clr);
 }//========================================================================
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(Side side, SideAlignment alignment, String txt, Font fnt)                
 //========================================================================
 {this.SetComment(side,alignment,txt,fnt,m_form.ForeColor);
 }//========================================================================
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(Side side, SideAlignment alignment, String txt)                
 //========================================================================
 {this.SetComment(side,alignment,txt,m_form.Font);
 }//========================================================================
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(String txt, Font fnt, double ang_Deg, Color clr)                
 //========================================================================
 {this.SetComment(Side.E,SideAlignment.Center,Comment_DefaultSpace(Side.E),txt,fnt,0.0,clr);
 }//========================================================================
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(String txt, Font fnt)                
 //========================================================================
 {SetComment(txt,fnt,0.0,m_form.ForeColor);
 }//========================================================================
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(String txt, Color clr)                
 //========================================================================
 {SetComment(txt,m_form.Font,0.0,clr);
 }//========================================================================
 //*************************************************************************
 // sets comment
 //*************************************************************************
 public void SetComment(String txt)                
 //========================================================================
 {SetComment(txt,m_form.Font);
 }//========================================================================
 //*************************************************************************
 // property - font of comment
 //*************************************************************************
 public Font CommentFont                 // font of comment
 {get {if (!CommentExist) return m_form.Font;
       else return m_cmnt.Font;
      }
  // Without a comment the setter does nothing and the getter reports the form's font.
  set {if (CommentExist) m_cmnt.Font = value;
      }
 }
 //*************************************************************************
 // default space from graphical object for comment
 //*************************************************************************
 public static float Comment_DefaultSpace(Side side_cmnt)
 {float spc = ((side_cmnt==Side.E)||(side_cmnt==Side.W)) ? 4 : 0;
   // Comments on the left or right keep a gap of 4; comments above or below get no gap, for
   // example Side.N gives 0.
   return spc;
 }
 //*************************************************************************
 // view-only property
 //*************************************************************************
 public RectangleF MainElementArea                 // input area for mouse operations
 {get {return RectangleF.FromLTRB(ptsCorner[0].X,ptsCorner[0].Y,ptsCorner[2].X,ptsCorner[2].Y);}
 }
 //*************************************************************************
 // property - width
 //*************************************************************************
 public float Width
 {get {return ptsCorner[1].X - ptsCorner[0].X;}
  // Only the minimum width is enforced here; maxWidth limits only mouse resizing in Press. A
  // request of 10 becomes minWidth.
  set {float w = Math.Max(minWidth,value);              // current width
       // The left edge stays put and the two right corners move.
       ptsCorner[1].X = ptsCorner[2].X = ptsCorner[0].X + w;
       // The chain Geometry, SliderPosition, DefineCover, InformComment is repeated after every
       // change of shape. Buttons and value area depend on the corners, the slider on the buttons,
       // the cover on both, and the comment on the final area.
       Geometry();	
       SliderPosition();
       DefineCover();
       InformComment();
      }
 }
 //*************************************************************************
 // property - height
 //*************************************************************************
 public float Height
 {get {return ptsCorner[3].Y - ptsCorner[0].Y;}
  // Height is clamped between 23 and 109, so 200 becomes 109 and 5 becomes 23; the top edge stays
  // put.
  set {float h = Math.Min(Math.Max(minHeight,value),maxHeight);    // current height
       ptsCorner[2].Y = ptsCorner[3].Y = ptsCorner[0].Y + h;
       Geometry();	
       SliderPosition();
       DefineCover();
       InformComment();
      }
 }
 //*************************************************************************
 // property - font of value presentation
 //*************************************************************************
 public Font ValueFont                             
 {get {return m_font;}
  // A null font is ignored. Otherwise the full recompute chain runs, as for a size change.
  set {if (value!=null)
        {m_font = value;
         Geometry();
         SliderPosition();
         DefineCover();
         InformComment();					
        }
      }
 }
 //*************************************************************************
 // property - font of control
 //*************************************************************************
 public Font Font                                  // font of control
 {get {return m_font;}
  set {if (value!=null) 
        {this.ValueFont = value;
         // Font sets the value font and, when a comment exists, the comment's font as well.
         // ValueFont changes only the value.
         if (CommentExist) m_cmnt.Font = value;
        }
      }
 }
 //*************************************************************************
 // property - alignment of value presentation
 //*************************************************************************
 public SideAlignment ValueAlignment               
 {get {return alignValue;}
  // Alignment is read only when Draw places the text, so nothing is recomputed.
  set {alignValue = value;
      }
 }
 //*************************************************************************
 // property - slider's shape
 //*************************************************************************
 public NumericSliderShape SliderShape             // slider's shape
 {get {return shapeSlider;}
  // The shape changes dw in SliderPosition and the node shape in DefineCover. The reserved strip
  // in Geometry is the same for every shape, so Geometry is not needed.
  set {shapeSlider = value;
       SliderPosition();
       DefineCover();
       }
 }
 //*************************************************************************
 // property - color of slider
 //*************************************************************************
 public Color SliderColor                              // slider's color
 {get {return m_brushSlider.Color;}
  // The same brush is kept and only its colour changes; the new colour shows on the next Draw.
  set {m_brushSlider.Color = value;
      }
 }
 //*************************************************************************
 // property - slider ShowSlider
 //*************************************************************************
 public Boolean ShowSlider                         // state of slider
 {get {return bSliderShow;}
  // Showing or hiding the slider changes the value area, and DefineCover turns the slider node
  // into an empty node while the slider is hidden.
  set {bSliderShow = value;
       Geometry();
       SliderPosition();
       DefineCover();
       InformComment();
      }
 }
 //*************************************************************************
 // property - slider's side of value area
 //*************************************************************************
 public Side SliderSide                            // side of slider
 {get {return sideSlider;}
  // Side.E is ignored, as in the constructor, because the arrow buttons occupy the right edge.
  set {if (value!=Side.E)
        {sideSlider = value;
	     Geometry();				
	     SliderPosition();
	     DefineCover();
	     InformComment();
	    }
      }
 }
 //*************************************************************************
 // view-only property
 //*************************************************************************
 public RectangleF SliderArea                      // area occupied by slider
 {get {RectangleF rc = new RectangleF();
       float hw,hh;
       // On the left side the slider is centred on the left edge, so half of it lies outside the
       // control.
       if (sideSlider==Side.W)
        {if (shapeSlider==NumericSliderShape.Circle)  hw = hh = rSlider;
         else {hw = 2*fSliderWidthHalf; hh = fSliderWidthHalf;}
         // A rectangle slider there is 16 wide and 8 tall. With Left 100 and centre 111.5 it spans
         // (92,107.5)-(108,115.5), and its inner edge at 108 meets the value area that Geometry
         // starts at Left+8.
         rc = RectangleF.FromLTRB(ptsCorner[0].X-hw,coorSliderCenter-hh,ptsCorner[0].X+hw,coorSliderCenter+hh);
        }
       else
        {float y = (sideSlider==Side.N) ? ptsCorner[0].Y : ptsCorner[3].Y;
         if (shapeSlider==NumericSliderShape.Circle)  hw = hh = rSlider;
         else {hw = fSliderWidthHalf; hh = 2*fSliderWidthHalf;}
         // A horizontal track turns the rectangle so that it is 8 wide and 16 tall; a circle is 10
         // x 10 in every case.
         rc = RectangleF.FromLTRB(coorSliderCenter-hw,y-hh,coorSliderCenter+hw,y+hh);
        }
       return rc;
      }
 }
 //*************************************************************************
 // setting of all values according their mutual connection
 //*************************************************************************
 public void SetValues(int min_val, int max_val, int cur_val, int click_change)
 //========================================================================
 {minVal = Math.Min(min_val,max_val);
  // Same rules as the constructor: limits are swapped if needed and the range is at least one
  // wide.
  maxVal = Math.Max(minVal+1,Math.Max(min_val,max_val));
  curVal = Math.Min(Math.Max(minVal,cur_val),maxVal);
  // The step is clamped against the new range, for example range 0..6 with click_change 10 gives
  // step 3.
  stepVal = Math.Max(1,Math.Min(Math.Abs(click_change),(maxVal - minVal)/2));
  SliderPosition();
  DefineCover();
 }//========================================================================
 //*************************************************************************
 // view-only property
 //*************************************************************************
 public int MinimumValue                           // min. value
 {get {return minVal;}
 }
 //*************************************************************************
 // property - max. value
 //*************************************************************************
 public int MaximumValue                           // max. value
 {get {return maxVal;}
  // A new maximum is taken only if it stays above minVal and does not fall below the current
  // value; otherwise the call is ignored. With min 0 and value 7, 5 is rejected and 9 is accepted.
  // The step is not recomputed.
  set {if ((value>=minVal+1)&&(curVal<=value))
        {maxVal = value;
         SliderPosition();
         DefineCover();
        }
      }
 }
 //*************************************************************************
 // property
 //*************************************************************************
 public int Value                                  // current value
 {get {return curVal;}
  // Out-of-range values are clamped silently: -3 with range 0..10 becomes 0.
  set {curVal = Math.Min(Math.Max(minVal,value),maxVal);
       SliderPosition();
       DefineCover();
      }
 }
 //*************************************************************************
 // view-only property
 //*************************************************************************
 public int Increment                              // click change
 {get {return stepVal;}
 }
 //*************************************************************************
 // increases current value
 //*************************************************************************
 public void IncreaseValue()
 //========================================================================
 {curVal = Math.Min(curVal + stepVal, maxVal);
  // The increase stops at the maximum: value 9, step 3, maximum 10 gives 10.
  SliderPosition();
  DefineCover();
 }//========================================================================
 //*************************************************************************
 // decreases current value
 //*************************************************************************
 public void DecreaseValue()
 //========================================================================
 {curVal = Math.Max(curVal - stepVal, minVal);
  // The decrease stops at the minimum: value 1, step 3, minimum 0 gives 0.
  SliderPosition();
  DefineCover();
 }//========================================================================
 //*************************************************************************
 // Enabled property
 //*************************************************************************
 public Boolean Enabled                                   // flag
 {get{return m_bEnabled;}                              
  set{m_bEnabled = value;
      // DefineCover drops the slider node while disabled. The arrow nodes stay, but Press changes
      // the value only when Enabled is true.
      DefineCover();
     }
 }
 //*************************************************************************
 // property - movable, sets also subordinate graphical objects
 //*************************************************************************
 public new Boolean Movable                               // flag
 {get{return base.Movable;}                              
  // Declared with new, so code holding the object as a GraphicalObject reaches base.Movable
  // directly and the comment is not updated. The comment follows only when the flag is set through
  // this type.
  set{base.Movable = value;
      if (CommentExist) m_cmnt.Movable = value;
     }
 }
 //*************************************************************************
 // property - TransparentControl, sets also subordinate graphical objects
 //*************************************************************************
 public new Boolean TransparentForMover                      // flag
 {get{return base.TransparentForMover;}
  // Hidden with new like Movable: the comment follows only when the flag is set through this type.
  set{base.TransparentForMover = value;
      if (CommentExist) m_cmnt.TransparentForMover = value;
     }
 }
 //************************************************************************
 // property whether up arrow button is pressed
 //************************************************************************
 public Boolean Pressed_UpArrow         // flag
 {get {return m_bBtnUpPressed;}
  // The pressed flags only choose the pushed or normal look of the buttons in Draw. Press sets
  // them and Release clears them.
  set {m_bBtnUpPressed = value;
      }
 }
 //************************************************************************
 // property whether down arrow button is pressed
 //************************************************************************
 public Boolean Pressed_DownArrow       // flag
 {get {return m_bBtnDownPressed;}
  set {m_bBtnDownPressed = value;
      }
 }
 //*************************************************************************
 // opens tuning form (if not already opened)
 //*************************************************************************
 public void Modify(EventHandler onChanged, Point ptScreen)
 //========================================================================
 {if (TuningForm==null)
   {Form_Tuning_NumericUpDown_Uni frm = new Form_Tuning_NumericUpDown_Uni(ptScreen);
    // As owner, the parent form keeps the tuning form tied to it. InitParams receives this
    // control.
    frm.Owner = ParentForm;
    frm.InitParams(this);
	// The caller's handler is attached to the form's Changed event only when one is given.
	if (onChanged!=null) frm.Changed += new System.EventHandler(onChanged.Invoke);
    frm.Show();
   }                   
 }//========================================================================
 //*************************************************************************
 // tuning form - property
 //*************************************************************************
 public Form_Tuning_NumericUpDown_Uni TuningForm
 {get {return formTuning;}
  // Modify only tests this property; formTuning is stored only when a value is assigned here, and
  // CloseTuningForm closes whatever is stored.
  set {formTuning = value;
      }
 }
 //*************************************************************************
 // closes tuning form
 //*************************************************************************
 public void CloseTuningForm()
 //========================================================================
 {if (formTuning!=null) formTuning.Close();
 }//========================================================================	
 //*************************************************************************
 // draws controller
 //*************************************************************************
 public void Draw(Graphics grfx)
 //========================================================================
 {if (Visible && VisibleAsMember)
   {Color clrText = (m_bEnabled ? SystemColors.MenuText : Color.DarkGray);
    // The body is filled and outlined as a rectangle rounded to whole pixels.
    Rectangle rcMain = Rectangle.Round(MainElementArea);
    // A non-empty limit clips the body and slider, so the part of the slider that sticks out past
    // the limit is not painted.
    if (AreaOfLimit!=RectangleF.Empty) grfx.SetClip(AreaOfLimit);
    grfx.FillRectangle(m_brushBack,rcMain);
    grfx.DrawRectangle(Pens.DarkGray,rcMain);	         
    // The slider is painted after the body, so the part lying over the control's edge shows on top
    // of the border.
    if (bSliderShow)
     {RectangleF rcSlider = this.SliderArea;
      PointF ptSlider = Auxi_Geometry.Middle(rcSlider);
      // slider's display
      switch (shapeSlider)
       {case NumericSliderShape.Circle:
             Auxi_Drawing.FillCircle(grfx,ptSlider,rSlider,m_brushSlider);        
             Auxi_Drawing.Circle(grfx,ptSlider,rSlider,Pens.DarkGray);        
             if (!m_bEnabled) Auxi_Drawing.FillCircle(grfx,ptSlider,rSlider,brushVeil);        
         	 break;
         case NumericSliderShape.Rectangle:
             grfx.FillRectangle(m_brushSlider,rcSlider);    
             grfx.DrawRectangle(Pens.DarkGray,Rectangle.Round(rcSlider));
             if (!m_bEnabled) grfx.FillRectangle(brushVeil,rcSlider);    
         	 break;
         // The strip is a rounded segment of length 8 across the track with radius 4. On the left
         // side it runs horizontally, so it covers the same 16 x 8 box as the rectangle shape.
         // DefineCover builds its node from the same two points, so the hit area matches what is
         // painted.
         case NumericSliderShape.Strip:
            PointF pt1,pt2;
            if (sideSlider == Side.W)
             {pt1 = new PointF(ptSlider.X-fSliderWidthHalf,ptSlider.Y);
              pt2 = new PointF(ptSlider.X+fSliderWidthHalf,ptSlider.Y);
             }
            else
             {pt1 = new PointF(ptSlider.X,ptSlider.Y-fSliderWidthHalf);
              pt2 = new PointF(ptSlider.X,ptSlider.Y+fSliderWidthHalf);
             }
			Auxi_Drawing.FillRoundedStrip(grfx,pt1,pt2,fSliderWidthHalf,m_brushSlider);
			Auxi_Drawing.RoundedStrip(grfx,pt1,pt2,fSliderWidthHalf,Pens.DarkGray);
			if (!m_bEnabled) Auxi_Drawing.FillRoundedStrip(grfx,pt1,pt2,fSliderWidthHalf,brushVeil);
         	break;
       }            
     }
    // The clip is reset so the value text can get its own clip: the value area alone, or its
    // intersection with the limit. Text is then cut at the slider strip and the buttons.
    grfx.ResetClip();
    // value display
    if (AreaOfLimit==RectangleF.Empty) grfx.SetClip(rcValueArea);		
    else grfx.SetClip(RectangleF.Intersect(AreaOfLimit,rcValueArea));				
    // The text anchor is the vertical middle of the value area, one point lower.
    float vY = (rcValueArea.Top + rcValueArea.Bottom)/2 + 1;
    // Left alignment anchors the text's west point at the area's left edge, right alignment its
    // east point at the right edge, and any other value centres it. The drawn text rectangle is
    // kept in rcValue for the ValueArea property.
    switch (alignValue)
     { case SideAlignment.Left:		    
            rcValue = Auxi_Drawing.Text(grfx,curVal.ToString(),m_font,0.0,clrText,new PointF(rcValueArea.Left,vY),TextBasis.W);
            break;
       case SideAlignment.Center:		         
       default:
         rcValue = Auxi_Drawing.Text(grfx,curVal.ToString(),m_font,0.0,clrText,new PointF((rcValueArea.Left + rcValueArea.Right)/2,vY),TextBasis.M);
         break;
       case SideAlignment.Right:		         
         rcValue = Auxi_Drawing.Text(grfx,curVal.ToString(),m_font,0.0,clrText,new PointF(rcValueArea.Right,vY),TextBasis.E);
         break;		   
     }
    grfx.ResetClip();
    // buttons	
    if (AreaOfLimit!=RectangleF.Empty) grfx.SetClip(AreaOfLimit);
    // The button clip goes back to the limit rectangle alone, since the buttons lie outside the
    // value area.
    ButtonState bs;
    // The pressed flag set in Press draws the button pushed until Release clears it.
    bs = (m_bBtnUpPressed) ? ButtonState.Pushed : ButtonState.Normal;
    Auxi_Drawing.Button(grfx,rcBtnUp,bs,m_form.BackColor);  
    PointF ptArrowUp = Auxi_Geometry.Middle(rcBtnUp);
    // The up arrow is a chevron with its apex 2 points above the button's middle and arms reaching
    // 4 points to each side and 2 points below it.
    grfx.DrawLine(penArrow,ptArrowUp.X,ptArrowUp.Y-2,ptArrowUp.X-4,ptArrowUp.Y+2);
    grfx.DrawLine(penArrow,ptArrowUp.X,ptArrowUp.Y-2,ptArrowUp.X+4,ptArrowUp.Y+2);
    bs = (m_bBtnDownPressed) ? ButtonState.Pushed : ButtonState.Normal;
    Auxi_Drawing.Button(grfx,rcBtnDown,bs,m_form.BackColor);  
    PointF ptArrowDown = Auxi_Geometry.Middle(rcBtnDown);
    // The down chevron mirrors the up one: apex 2 below the middle, arms up and out by 4.
    grfx.DrawLine(penArrow,ptArrowDown.X,ptArrowDown.Y+2,ptArrowDown.X-4,ptArrowDown.Y-2);
    grfx.DrawLine(penArrow,ptArrowDown.X,ptArrowDown.Y+2,ptArrowDown.X+4,ptArrowDown.Y-2);
    // Disabled buttons get the same translucent veil as the slider.
    if (!m_bEnabled)
      {grfx.FillRectangle(brushVeil,rcBtnUp);
       grfx.FillRectangle(brushVeil,rcBtnDown);
      }
    // The comment is drawn inside the clip of the limit rectangle, when one is set.
    if (CommentExist) m_cmnt.Draw(grfx);
    // The clip is reset at the end so later drawing on the same Graphics is not clipped.
    grfx.ResetClip();
   }		
 }//========================================================================    
 //*************************************************************************
 // puts self and subordinate graphical objects into mover at Corner_LT node
 //*************************************************************************
 public void IntoMover(Mover mover, int iPos)
 //========================================================================
 {if (Visible)
    {if ((iPos < 0)||(mover.Count<iPos)) return;
     // iPos may equal Count, which appends; any other index outside 0..Count returns without
     // inserting. A control that is not Visible inserts nothing at all.
     mover.Insert(iPos,this);                     // into mover at iPos position
     // The comment is inserted only while visible, at the same index and after the control.
     if (CommentExist && m_cmnt.Visible) mover.Insert(iPos,m_cmnt);                  // comment
    }
 }//========================================================================  
 //*************************************************************************
 // property - Resizing
 //*************************************************************************
 public Resizing Resizing                                  // resizing behaviour
 {get{return m_resize;}
  // The resizing mode sets the widths of the border nodes, so the cover is rebuilt.
  set{m_resize = value;
      DefineCover();
     }
 }
 //*************************************************************************
 // adjusts cursor position
 //*************************************************************************
 protected void AdjustCursorPosition(PointF pt)
 //========================================================================
 {m_supervisor.MouseTraced = false;
  // The point is form-relative, so it is rounded and converted to screen coordinates. Tracing is
  // switched off around the jump and back on after it, so the supervisor does not trace the cursor
  // move made here.
  Cursor.Position = m_form.PointToScreen(Point.Round(pt));  
  m_supervisor.MouseTraced = true;
 }//========================================================================
 //*************************************************************************
 // cover creation
 //*************************************************************************              
 public override void DefineCover()
 //========================================================================
 {// calculating of opacity rectangle with resizing zone
  // The three widths go to the border helper. Resizing.Any gives 4, 3, 3; WE gives 0, 3, 0; NS
  // gives 0, 0, 3; any other mode gives 0 for all three.
  float wl = (m_resize==Resizing.Any) ? 4 : 0;
  float wtb = ((m_resize==Resizing.Any)||(m_resize==Resizing.WE)) ? 3 : 0;
  float wwh = ((m_resize==Resizing.Any)||(m_resize==Resizing.NS)) ? 3 : 0;
  // The array holds 16 slots, one per node index from 0 to Node_Body. Slots 0 to 3 get no node in
  // this method except through the helper called just below.
  CoverNode[] cn = new CoverNode[Node_Body+1];

  // brief translucency
  Auxi_Common.Nodes_Rectangle_TransparentAround(cn,m_rcLimit);
  // slider nodes  
  if (bSliderShow && m_bEnabled)
   {RectangleF rcSlider = SliderArea;
    // The slider node is built around the middle of SliderArea, the same point Draw uses.
    PointF ptSlider = Auxi_Geometry.Middle(rcSlider);
    switch (shapeSlider)
     {case NumericSliderShape.Circle:
            cn[Node_Slider] = new CoverNode(Node_Slider,ptSlider,rSlider);
            break;
      case NumericSliderShape.Rectangle:
            cn[Node_Slider] = new CoverNode(Node_Slider,rcSlider,Cursors.Hand);
            break;
      // The strip node uses the same two end points and radius as Draw.
      case NumericSliderShape.Strip:
            PointF pt1,pt2;
            if (sideSlider == Side.W)
             {pt1 = new PointF(ptSlider.X-fSliderWidthHalf,ptSlider.Y);
              pt2 = new PointF(ptSlider.X+fSliderWidthHalf,ptSlider.Y);
             }
            else
             {pt1 = new PointF(ptSlider.X,ptSlider.Y-fSliderWidthHalf);
              pt2 = new PointF(ptSlider.X,ptSlider.Y+fSliderWidthHalf);
             }
            cn[Node_Slider] = new CoverNode(Node_Slider,pt1,pt2,fSliderWidthHalf);
            break;
     }
    // Every slider shape gets the hand cursor, including the circle, whose constructor here sets
    // none.
    cn[Node_Slider].Cursor = Cursors.Hand;
   }
  else cn[Node_Slider] = new CoverNode(Node_Slider);
  // resizing nodes and sides  
  Auxi_Common.Nodes_RectangleBorder(cn,Node_Corner_LT,MainElementArea,
                                   wl, // left
                                   wtb,	 // top-bottom
                                   wwh); // width-height
  // arrow nodes
  cn[Node_ArrowUp] = new CoverNode(Node_ArrowUp,rcBtnUp,Cursors.Hand);
  // Arrow nodes cover the two button rectangles and stay in the cover even when disabled; Press
  // decides whether a click changes the value.
  cn[Node_ArrowDown] = new CoverNode(Node_ArrowDown,rcBtnDown,Cursors.Hand);
  // body node
  cn[Node_Body] = new CoverNode(Node_Body,ptsCorner);
  // A body that cannot be moved still gets its node, marked with the no-move cursor; MoveNode then
  // pins the cursor instead of moving the control.
  if (!Movable) cn[Node_Body].Cursor = Cursors.NoMove2D;
  // attributes for each node
  cover = new Cover(cn);  
  // When the control is transparent for the mover, the cover is switched to transparent behaviour
  // with the hand cursor.
  if (TransparentForMover) cover.SetBehaviourCursor(Behaviour.Transparent,Cursors.Hand);
 }//========================================================================
 //*************************************************************************
 // do actions after mouse button click
 //*************************************************************************
 public void Press(Point ptMouse, MouseButtons catcher, int iNode)
 //========================================================================
 {if (catcher == MouseButtons.Left)                   // left button
   {PointF pt = new PointF();
    // shift equals dw in SliderPosition, so the drag track has exactly the same ends as the track
    // used to place the slider.
    if (iNode == Node_Slider)
     {float shift = (shapeSlider==NumericSliderShape.Circle) ? rSlider : fSliderWidthHalf;
       // On the left side the grab point keeps the mouse X and snaps Y to the slider centre. The
       // track becomes a vertical segment through that X.
       if (sideSlider==Side.W)
        {pt = new PointF(Convert.ToSingle(ptMouse.X),coorSliderCenter);
         // The bottom end maps to minVal and the top end to maxVal, matching SliderPosition's
         // upward direction.
         ptEndIn = new PointF(pt.X,ptsCorner[3].Y-shift);
         ptEndOut = new PointF(pt.X,ptsCorner[0].Y+shift);
        }
       else
        {pt = new PointF(coorSliderCenter,Convert.ToSingle(ptMouse.Y));
         // On the top or bottom side the track runs horizontally from Left+shift, which gives
         // minVal.
         ptEndIn = new PointF(ptsCorner[0].X+shift,pt.Y);
         // The maxVal end stops shift short of the buttons. rcBtnUp and rcBtnDown share the same
         // Left, so this matches SliderPosition.
         ptEndOut = new PointF(rcBtnUp.Left-shift,pt.Y);
        }
       // Recorded only when the control cannot be moved. The slider branch of MoveNode does not
       // read it.
       if (!Movable) ptFixed = pt;        // !!! for immoveable control - absolute anchor!!!
     }
    else if (iNode < Node_Border_Left)
     {int ind = iNode - Node_Corner_LT;
      // allowed area calculations
      if (iNode == Node_Corner_LT)      // lt corner - left-top corner
      {ptsAllowed[0].X = ptsAllowed[3].X = ptsCorner[1].X - maxWidth;
       // For a left-top corner drag the opposite right-bottom corner stays fixed, so the corner
       // may range over X from Right-maxWidth to Right-minWidth and Y from Bottom-maxHeight to
       // Bottom-minHeight. With Right 200, Bottom 150, minWidth 52 and the default limits, that is
       // X -100..148 and Y 41..127.
       ptsAllowed[1].X = ptsAllowed[2].X = ptsCorner[1].X - minWidth;
       ptsAllowed[0].Y = ptsAllowed[1].Y = ptsCorner[3].Y - maxHeight;
       ptsAllowed[3].Y = ptsAllowed[2].Y = ptsCorner[3].Y - minHeight;
      }
      else if (iNode == Node_Corner_RT)   // rt corner - right-top corner
      {ptsAllowed[0].X = ptsAllowed[3].X = ptsCorner[0].X + minWidth;
       // For the right-top corner the left edge is fixed, so X runs from Left+minWidth to
       // Left+maxWidth while Y uses the same bottom-based range as the left-top corner.
       ptsAllowed[1].X = ptsAllowed[2].X = ptsCorner[0].X + maxWidth;
       ptsAllowed[0].Y = ptsAllowed[1].Y = ptsCorner[3].Y - maxHeight;
       ptsAllowed[3].Y = ptsAllowed[2].Y = ptsCorner[3].Y - minHeight;
      }
      else if (iNode == Node_Corner_RB)   // right bottom corner
      {ptsAllowed[0].X = ptsAllowed[3].X = ptsCorner[0].X + minWidth;
       ptsAllowed[1].X = ptsAllowed[2].X = ptsCorner[0].X + maxWidth;
       ptsAllowed[0].Y = ptsAllowed[1].Y = ptsCorner[0].Y + minHeight;
       ptsAllowed[3].Y = ptsAllowed[2].Y = ptsCorner[0].Y + maxHeight;
      }
      else                                                 // Node_Corner_LB: left bottom corner
      {ptsAllowed[0].X = ptsAllowed[3].X = ptsCorner[1].X - maxWidth;
       ptsAllowed[1].X = ptsAllowed[2].X = ptsCorner[1].X - minWidth;
       ptsAllowed[0].Y = ptsAllowed[1].Y = ptsCorner[0].Y + minHeight;
       ptsAllowed[3].Y = ptsAllowed[2].Y = ptsCorner[0].Y + maxHeight;
      }
              
      // The grab point is the corner itself, so the cursor jumps exactly onto it. The allowed
      // rectangle is also kept as a closed outline, which MoveNode uses to clamp a mouse outside
      // it.
      pt = ptsCorner[ind];
      ptsBorderAllowed = Auxi_Geometry.ClosedPolyline(ptsAllowed);
     }
    else if (iNode < Node_ArrowUp)
     {if (iNode == Node_Border_Left)            // left border
       {pt = Auxi_Geometry.Segment_NearestPoint(ptMouse,ptsCorner[0],ptsCorner[3]);
        // A border drag moves along a line through the grabbed point. ptEndIn is the edge position
        // at minimum size and ptEndOut at maximum size, so with Right 200 the left edge may go
        // from 148 down to -100.
        ptEndIn.X = ptsCorner[1].X - minWidth;
        ptEndOut.X = ptsCorner[1].X - maxWidth;
        ptEndIn.Y = ptEndOut.Y = pt.Y;
	   }
      else if (iNode == Node_Border_Right)        // right border
       {pt = Auxi_Geometry.Segment_NearestPoint(ptMouse,ptsCorner[1],ptsCorner[2]);
        ptEndIn.X = ptsCorner[0].X + minWidth;
        ptEndOut.X = ptsCorner[0].X + maxWidth;
        ptEndIn.Y = ptEndOut.Y = pt.Y;
	   }
      else if (iNode == Node_Border_Top)          // top border
       {pt = Auxi_Geometry.Segment_NearestPoint(ptMouse,ptsCorner[0],ptsCorner[1]);
        ptEndIn.X = ptEndOut.X = pt.X;
        ptEndIn.Y = ptsCorner[3].Y - minHeight;
        ptEndOut.Y = ptsCorner[3].Y - maxHeight;
	   }
      else  // Node_Border_Bottom: bottom border
       {pt = Auxi_Geometry.Segment_NearestPoint(ptMouse,ptsCorner[2],ptsCorner[3]);
        ptEndIn.X = ptEndOut.X = pt.X;
        ptEndIn.Y = ptsCorner[0].Y + minHeight;
        ptEndOut.Y = ptsCorner[0].Y + maxHeight;    
	   }
     }	  
    else if ((iNode==Node_ArrowUp)||(iNode==Node_ArrowDown))                  // Node_ArrowUp, Node_ArrowDown
      ptFixed = pt = (PointF)ptMouse;
      
    else   // Node_Body
     {ptFixed = pt = (PointF)ptMouse;
     } 
    // The cursor is moved onto the grab point for every node: the slider centre, the exact corner,
    // the nearest point on a border, or unchanged for arrows and body. MoveNode's nearest-point
    // math then starts from where the handle really is.
    this.AdjustCursorPosition(pt);
    // changing of value if arrow button has been pressed
    if (this.Enabled)
      {if (iNode == Node_ArrowUp)          // up arrow button
         {Pressed_UpArrow = true;                       
	      // Each press on an enabled up arrow adds one step; holding the button gives no repeat
	      // here, since MoveNode only pins the cursor on arrow nodes.
	      this.IncreaseValue();
	     }
       else if (iNode == Node_ArrowDown)  // down arrow button
         {Pressed_DownArrow = true;                      
	      // A press on the down arrow subtracts one step, stopping at the minimum.
	      this.DecreaseValue();
	     }
      }
   }
 }//========================================================================             
 //************************************************************************
 // do actions after mouse button release
 //************************************************************************
 public void Release()                        // mouse button up
 //========================================================================
 {Pressed_UpArrow = false;
  // Both pressed flags are cleared without regard to the node; the overload below clears only the
  // flag of the given arrow node.
  Pressed_DownArrow = false;
 }//======================================================================== 
 //************************************************************************
 // do actions after mouse button release
 //************************************************************************
 public void Release(int iNode)               // mouse button up
 //========================================================================
 {if (iNode == Node_ArrowUp) Pressed_UpArrow = false;
  else if (iNode == Node_ArrowDown) Pressed_DownArrow = false;
 }//======================================================================== 
 //*************************************************************************
 // move of graphical object and subordinate graphical objects
 //*************************************************************************
 public override void Move(int dx, int dy)
 //========================================================================
 {// moving of corners and lines
  // Moving shifts the corners and the cached rectangles by the same offset instead of rerunning
  // Geometry. rcValue is not shifted, because Draw recomputes it from rcValueArea.
  for (int i=0; i<4; i++)
    {ptsCorner[i].X += dx;
     ptsCorner[i].Y += dy;
    }
  // Both button rectangles shift with the corners, so the arrow nodes and drawing follow the move.
  rcBtnUp.X += dx; rcBtnUp.Y += dy;
  rcBtnDown.X += dx; rcBtnDown.Y += dy;
  rcValueArea.X += dx; rcValueArea.Y += dy;
  // The slider centre is a single coordinate along its track, so only the offset on that axis
  // applies: dy for the left side and dx for top or bottom.
  if (sideSlider == Side.W)
     coorSliderCenter += dy;
  else coorSliderCenter += dx;
  // The comment's parent rectangle follows the moved main area.
  InformComment();
 }//========================================================================
 //*************************************************************************
 // do actions at mouse move by pressed node of graphical object
 // comment displacing is proceed inside this function
 //*************************************************************************
 public override Boolean MoveNode(int iNode, int dx, int dy,
                                  Point ptMouse, MouseButtons catcher)
 //========================================================================
 {Boolean bMove = false;                              // default value
  // Only the left button acts on a node; any other button returns false, though InformComment
  // still runs.
  if (catcher == MouseButtons.Left)                   
   {if (iNode == Node_Slider)
     {PointF pt = Auxi_Geometry.Segment_NearestPoint(ptMouse,ptEndIn,ptEndOut);
      // The mouse is projected onto the track set up in Press, so the slider cannot leave it.
      if (sideSlider == Side.W)
        {coorSliderCenter = pt.Y;
         // The value comes from the continuous position with ptEndIn giving minVal and ptEndOut
         // maxVal, and Convert.ToInt32 rounds to the nearest integer, with ties going to the even
         // number. Halfway along range 0..5 the raw value is 2.5, which becomes 2.
         // coorSliderCenter keeps the unrounded position, so the slider does not jump to the
         // value's exact spot until SliderPosition runs again.
         curVal = Convert.ToInt32(Auxi_Geometry.CoorToVal_Linear(ptEndIn.Y,ptEndOut.Y,minVal,maxVal,coorSliderCenter));
        }
      else
        {coorSliderCenter = pt.X;
         // The horizontal track maps its left end to minVal in the same way.
         curVal = Convert.ToInt32(Auxi_Geometry.CoorToVal_Linear(ptEndIn.X,ptEndOut.X,minVal,maxVal,coorSliderCenter));
        }
      // The cursor is held on the track, so it cannot drift away from the slider.
      AdjustCursorPosition(pt);
      bMove = true;
     }
    else if (iNode < Node_Border_Left)        // corner moving
     {int ind = iNode - Node_Corner_LT;
      // Inside the allowed rectangle the corner follows the mouse, and the two neighbouring
      // corners take the mouse X or Y so the four points stay an axis-aligned rectangle. Dragging
      // the left-top corner, for example, moves the left-bottom X and the right-top Y.
      if (Auxi_Geometry.PointInsideConvexPolygon(ptMouse,ptsAllowed))       // MoveFree
        {ptsCorner[ind] = (PointF)ptMouse;
         // change of opposite points - need to rectangle saving
         if (iNode == Node_Corner_LT)     // left-top corner
           {ptsCorner[3].X = (float)ptMouse.X; ptsCorner[1].Y = (float)ptMouse.Y;
           }
         else if (iNode == Node_Corner_RT)     // right-top corner
           {ptsCorner[2].X = (float)ptMouse.X; ptsCorner[0].Y = (float)ptMouse.Y;
           }
         else if (iNode == Node_Corner_RB)  // right-bottom corner
           {ptsCorner[1].X = (float)ptMouse.X; ptsCorner[3].Y = (float)ptMouse.Y;
           }
         else                                     // Node_Corner_LB: left-bottom corner
           {ptsCorner[0].X = (float)ptMouse.X; ptsCorner[2].Y = (float)ptMouse.Y;
           }
         // After the corners change, the full chain runs again so buttons, value area, slider and
         // cover match the new rectangle.
         Geometry();	
         SliderPosition();
         DefineCover();
         bMove = true;
        }
      else                                                                // MoveOnBorges
        {ptsCorner[ind] = Auxi_Geometry.Polyline_NearestPoint(ptMouse,ptsBorderAllowed);
         // change of opposite points - need to rectangle saving
         if (iNode == Node_Corner_LT)     // left-top corner
           {ptsCorner[3].X = ptsCorner[0].X; ptsCorner[1].Y = ptsCorner[0].Y;
           }
         else if (iNode == Node_Corner_RT)     // right-top corner
           {ptsCorner[2].X = ptsCorner[1].X; ptsCorner[0].Y = ptsCorner[1].Y;
           }
         else if (iNode == Node_Corner_RB)  // right-bottom corner
           {ptsCorner[1].X = ptsCorner[2].X; ptsCorner[3].Y = ptsCorner[2].Y;
           }
         else                                     // Node_Corner_LB: left-bottom corner
           {ptsCorner[0].X = ptsCorner[3].X; ptsCorner[2].Y = ptsCorner[3].Y;
           }
         // Outside the allowed area the corner is put on the nearest point of its outline, keeping
         // width and height within their limits. The neighbours are then aligned from the clamped
         // corner rather than the mouse.
         Geometry();	
         SliderPosition();
         DefineCover();
         // The cursor is moved onto the clamped corner, so it stops where the corner stops.
         AdjustCursorPosition(ptsCorner[ind]);
         bMove = true;
        }
     }	  
    else if (iNode < Node_ArrowUp)            // Node_Border_Left, Node_Border_Right,
     {                                        // Node_Border_Top, Node_Border_Bottom
      // The mouse is projected onto the min-to-max segment from Press, so the edge cannot pass the
      // minimum or maximum size. Each border moves its two corners together.
      PointF pt = Auxi_Geometry.Segment_NearestPoint(ptMouse,ptEndIn,ptEndOut);
      if (iNode == Node_Border_Left)               // left border
	   {ptsCorner[0].X = ptsCorner[3].X = pt.X;
	   }
      else if (iNode == Node_Border_Right)         // right border
	   {ptsCorner[1].X = ptsCorner[2].X = pt.X;
	   }
      else if (iNode == Node_Border_Top)           // top border
	   {ptsCorner[0].Y = ptsCorner[1].Y = pt.Y;
	   }
      else                                         // bottom border
	   {ptsCorner[2].Y = ptsCorner[3].Y = pt.Y;
	   }
      // The rectangle has a new size, so the full recompute chain follows.
      Geometry();	
      SliderPosition();
      DefineCover();
      // The cursor stays on the clamped edge position.
      AdjustCursorPosition(pt);
      bMove = true;
	 }
    else if ((iNode==Node_ArrowUp)||(iNode == Node_ArrowDown))  // up-down buttons
     {AdjustCursorPosition(ptFixed);
      // Arrow nodes never move anything while dragged; the cursor is held where the button was
      // pressed.
      bMove = false;
     }
    else if (Movable)      // Node_Body: main part
     {Move(dx,dy);
      // A movable body shifts the whole control, and the comment follows through InformComment
      // inside Move.
      bMove = true;
     }
    else                   // unmovable control
     {AdjustCursorPosition(ptFixed);
      // An immovable body pins the cursor at the press point and reports no movement.
      bMove = false;
     }
   }
  // Runs on every call, so the comment matches the control after any resize or move done above.
  InformComment();
  return bMove;
 }//========================================================================
 //*************************************************************************
 // put data into registry
 //*************************************************************************
 public void IntoRegistry(RegistryKey regkey, String strAdd)
 //========================================================================
 {try {RegistryKey rk = regkey;
       // Data is stored under one multi-string value whose name is the fixed prefix plus strAdd,
       // so different strAdd values keep several controls apart under one key.
       String name = nameMain + strAdd;
       // The layout of the 31 entries must match FromRegistry_By, which rejects arrays of any
       // other length.
       String[] strMas = new String[31];
       // Slot 0 holds the format version that FromRegistry_By compares with 823.
       strMas[0] = m_version.ToString();	
       // Slots 1 to 4 are left, top, width and height, read back as one rectangle starting at
       // index 1.
       strMas[1] = Left.ToString();
       strMas[2] = Top.ToString();
       strMas[3] = Width.ToString();
       strMas[4] = Height.ToString();
       // Slots 5 to 7 hold font name, size in points and style as an integer, read back as a font
       // starting at index 5.
       strMas[5] = m_font.Name.ToString();
       strMas[6] = m_font.SizeInPoints.ToString();
       strMas[7] = ((int)m_font.Style).ToString();
       strMas[8] = minVal.ToString();
       strMas[9] = maxVal.ToString();
       strMas[10] = curVal.ToString();
       // Slot 11 keeps the step, which the constructor clamps again on load.
       strMas[11] = stepVal.ToString();	
       strMas[12] = ((int)sideSlider).ToString();
       strMas[13] = m_rcLimit.Left.ToString();
       strMas[14] = m_rcLimit.Top.ToString();
       strMas[15] = m_rcLimit.Width.ToString();
       strMas[16] = m_rcLimit.Height.ToString();
       // Slots 13 to 16 hold the limit rectangle; slots 17 and 18 hold alignment and slider shape
       // as integers.
       strMas[17] = ((int)alignValue).ToString();
       strMas[18] = ((int)shapeSlider).ToString();
       // Slots 19 to 22 hold the slider colour as alpha, red, green, blue, read back as a colour
       // starting at index 19.
       strMas[19] = m_brushSlider.Color.A.ToString();
       strMas[20] = m_brushSlider.Color.R.ToString();
       strMas[21] = m_brushSlider.Color.G.ToString();
       strMas[22] = m_brushSlider.Color.B.ToString();
       // Booleans are written through ToString and read back with Convert.ToBoolean.
       strMas[23] = bSliderShow.ToString();
       strMas[24] = ((int)Resizing).ToString();
       strMas[25] = CommentExist.ToString();
       strMas[26] = Enabled.ToString();
       strMas[27] = Movable.ToString();
       strMas[28] = Visible.ToString();
       strMas[29] = VisibleAsMember.ToString();
       strMas[30] = TransparentForMover.ToString();
       // Any exception in this method is caught and discarded, so the caller gets no sign that
       // nothing or only part was written.
       rk.SetValue(name,strMas,RegistryValueKind.MultiString);
       
       // The comment is stored under the same name prefix, and FromRegistry_By reads it back with
       // that prefix.
       if (CommentExist)
         Comment.IntoRegistry(regkey,nameMain+strAdd);
     } catch {}
 }//========================================================================
 //*************************************************************************
 // restore data from registry
 //*************************************************************************
 public static NumericUpDown_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, String strAdd)
 //========================================================================
 {return FromRegistry_By(frm,mvr,regkey,strAdd,
         (rc,fnt,min_val,max_val,cur_val,click_change,side_slider,rc_limit) =>
          new NumericUpDown_Uni(frm,mvr,rc,fnt,min_val,max_val,cur_val,click_change,side_slider,rc_limit));
 }//========================================================================
 //*************************************************************************
 // restore data from registry into an object made by create (this class or a derived one)
 //*************************************************************************
 protected static T FromRegistry_By<T>(Form frm, Mover mvr, RegistryKey regkey, String strAdd,
                     Func<RectangleF,Font,int,int,int,int,Side,RectangleF,T> create) where T : NumericUpDown_Uni
 //========================================================================
 {try {String name = nameMain + strAdd;
       // The create function builds the object, so a derived class can restore through its own
       // constructor while sharing this parsing; FromRegistry passes one that builds this class.
       String[] strMas = (String[])regkey.GetValue(name);
       // A null form or mover, a missing value, a length other than 31 or a version other than 823
       // all give null.
       if ((frm!=null)&&(mvr!=null)&&(strMas!=null)&&(strMas.Length==31)&&(Convert.ToInt32(strMas[0])==823))
        {T nud = null;
         // Stored sizes and values pass through the constructor again, so they are clamped by the
         // same rules as a new control.
         nud = create(Auxi_Convert.ToRectangleF(strMas,1),
                                Auxi_Convert.ToFont(strMas,5),
                                Convert.ToInt32(strMas[8]),Convert.ToInt32(strMas[9]),
                                Convert.ToInt32(strMas[10]),Convert.ToInt32(strMas[11]),
                                (Side)Convert.ToInt32(strMas[12]),
                                Auxi_Convert.ToRectangleF(strMas,13));
         // Properties that the constructor does not take are applied through their setters, each
         // of which rebuilds what depends on it.
         if (nud!=null)
          {nud.ValueAlignment = (SideAlignment)Convert.ToInt32(strMas[17]);
           nud.SliderShape = (NumericSliderShape)Convert.ToInt32(strMas[18]);
           nud.SliderColor = Auxi_Convert.ToColor(strMas,19);
           nud.ShowSlider = Convert.ToBoolean(strMas[23]);
           nud.Resizing = (Resizing)Convert.ToInt32(strMas[24]);
           // A saved comment that cannot be read makes the whole restore return null instead of a
           // control without its comment.
           Boolean bCommentExist = Convert.ToBoolean(strMas[25]);
           if (bCommentExist)
            {Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromRegistry(frm,mvr,regkey,nameMain+strAdd);
             if (cmnt!=null)   nud.Comment = cmnt;
             else return null;
            }
           // The flags are set after the comment is attached, so the Movable and
           // TransparentForMover setters pass their values on to it.
           nud.Enabled = Convert.ToBoolean(strMas[26]);
           nud.Movable = Convert.ToBoolean(strMas[27]);
           nud.Visible = Convert.ToBoolean(strMas[28]);
           nud.VisibleAsMember = Convert.ToBoolean(strMas[29]);
           nud.TransparentForMover = Convert.ToBoolean(strMas[30]);
          }
         return nud;
        }
       else return null;
      }catch {return null;}
 }//========================================================================
 //*************************************************************************
 // put data into file
 //*************************************************************************
 public void IntoFile(BinaryWriter bw)
 //========================================================================
  {try {bw.Write(m_version);
        // The write order here is the read order of FromFile; both must change together.
        Auxi_IO.Write_RectangleF(bw,MainElementArea);
        // The value font follows the rectangle, written and read by the matching Auxi_IO helpers.
        Auxi_IO.Write_Font(bw,m_font);
        bw.Write(minVal);
        bw.Write(maxVal);
        bw.Write(curVal);
        bw.Write(stepVal);
        bw.Write((Int32)sideSlider);
        // The limit is written whole; the constructor on load turns it back into the access type.
        Auxi_IO.Write_RectangleF(bw,m_rcLimit);
        bw.Write((Int32)alignValue);
        bw.Write((Int32)shapeSlider);
        Auxi_IO.Write_Color(bw,this.SliderColor);
        bw.Write(bSliderShow);
        bw.Write((Int32)this.Resizing);
        // All six flags are written before any comment data, which is why FromFile reads them all
        // before it reads the comment.
        bw.Write(CommentExist);
        bw.Write(this.Enabled);
        bw.Write(this.Movable);
        bw.Write(this.Visible);
        bw.Write(this.VisibleAsMember);
        bw.Write(this.TransparentForMover);
        // Any exception is caught and discarded, so a failed write may leave the stream partly
        // written without notice.
        if (CommentExist) m_cmnt.IntoFile(bw);
       } catch {}
 }//=========================================================================
 //*************************************************************************
 // restore data from file
 //*************************************************************************
 public static NumericUpDown_Uni FromFile(Form frm, Mover mvr, BinaryReader br)
 //========================================================================
 {try {Int32 iDataVer = br.ReadInt32();
       
       // The version is read before the other checks, so on a null form or mover, or a version
       // other than 823, null is returned after only those four bytes were read.
       if ((frm!=null)&&(mvr!=null)&&(iDataVer==823))
        {NumericUpDown_Uni nud = null;
         // C# evaluates arguments left to right, so the nested reads take rectangle, font,
         // minimum, maximum, value, step, side and limit in the order IntoFile wrote them.
         nud = new NumericUpDown_Uni(frm,mvr,Auxi_IO.Read_RectangleF(br),
                                Auxi_IO.Read_Font(br),
                                br.ReadInt32(),
                                br.ReadInt32(),
                                br.ReadInt32(),
                                br.ReadInt32(),
                                (Side)br.ReadInt32(),
                                Auxi_IO.Read_RectangleF(br));      
         if (nud!=null)
          {nud.ValueAlignment = (SideAlignment)br.ReadInt32();
           nud.SliderShape = (NumericSliderShape)br.ReadInt32();
           nud.SliderColor = Auxi_IO.Read_Color(br);
           nud.ShowSlider = br.ReadBoolean();
           nud.Resizing = (Resizing)br.ReadInt32();
           // All six flags are read before the comment, whose data follows them in the stream.
           Boolean bCommentExist = br.ReadBoolean();
           Boolean bEnabled = br.ReadBoolean();
           Boolean bMovable = br.ReadBoolean();
           Boolean bVisible = br.ReadBoolean();
           Boolean bVisMbr = br.ReadBoolean();
           Boolean bTransparent = br.ReadBoolean();

           // As with the registry, an unreadable comment makes the whole result null.
           if (bCommentExist)
            {Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromFile(frm,mvr,br);
             if (cmnt!=null)   nud.Comment = cmnt;
             else return null;
            }
           // The stored flags are applied after the comment is attached, so Movable and
           // TransparentForMover reach it as well.
           nud.Enabled = bEnabled;
           nud.Movable = bMovable;
           nud.Visible = bVisible;
           nud.VisibleAsMember = bVisMbr;
           nud.TransparentForMover = bTransparent;
         }
        // Any exception while reading is caught, and the caller gets null instead.
        return nud;
        }
       else return null;
      }catch {return null;}
 }//========================================================================
}
}//

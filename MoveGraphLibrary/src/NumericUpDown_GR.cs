//==============================================================================
// NumericUpDown_GR
//==============================================================================
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace MoveGraphLibrary
//==============================================================================
// NumericUpDown_GR {class}: the body is in NumericUpDown_Uni
//==============================================================================
{public class NumericUpDown_GR : NumericUpDown_Uni
 {
 //*************************************************************************
 // constructor with basic list of parameters (slider on the left)
 //*************************************************************************
 public NumericUpDown_GR(Form frm, Mover mvr, RectangleF rc, Font fnt, int min_val,
                         int max_val, int cur_val, int click_change)
 : base(frm,mvr,rc,fnt,min_val,max_val,cur_val,click_change)
 {}
 //*************************************************************************
 // constructor with the slider's side
 //*************************************************************************
 public NumericUpDown_GR(Form frm, Mover mvr, RectangleF rc, Font fnt, int min_val,
                         int max_val, int cur_val, int click_change, Side side_slider)
 : base(frm,mvr,rc,fnt,min_val,max_val,cur_val,click_change,side_slider)
 {}
 //*************************************************************************
 // constructor with a comment (default side, alignment and colour; the control's font)
 //*************************************************************************
 public NumericUpDown_GR(Form frm, Mover mvr, RectangleF rc, Font fnt, int min_val,
                         int max_val, int cur_val, int click_change, String txt)
 : base(frm,mvr,rc,fnt,min_val,max_val,cur_val,click_change)
 {SetComment(txt,Font);
 }
 //*************************************************************************
 private NumericUpDown_GR(Form frm, Mover mvr, RectangleF rc, Font fnt, int min_val,
                          int max_val, int cur_val, int click_change, Side side_slider, RectangleF rc_limit)
 : base(frm,mvr,rc,fnt,min_val,max_val,cur_val,click_change,side_slider,rc_limit)
 {}
 //*************************************************************************
 // property - max. value; unlike MaximumValue, a maximum below the current value is accepted
 // and the value is clipped to it (it is kept above the minimum as in SetValues)
 //*************************************************************************
 public int Maximum
 {get {return MaximumValue;}
  set {SetValues(MinimumValue,value,Value,Increment);}
 }
 //*************************************************************************
 // press by the left button
 //*************************************************************************
 public void Press(Point ptMouse, int iNode)
 {Press(ptMouse,MouseButtons.Left,iNode);
 }
 //*************************************************************************
 // restore data from registry
 //*************************************************************************
 public new static NumericUpDown_GR FromRegistry(Form frm, Mover mvr, RegistryKey regkey, String strAdd)
 {return FromRegistry_By(frm,mvr,regkey,strAdd,
         (rc,fnt,min_val,max_val,cur_val,click_change,side_slider,rc_limit) =>
          new NumericUpDown_GR(frm,mvr,rc,fnt,min_val,max_val,cur_val,click_change,side_slider,rc_limit));
 }
 }
}

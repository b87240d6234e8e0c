/*
 * Groups one commented control with a list of solitary controls that follow it as subordinates.
 * Moves, node moves, location and font changes on the group push the group's own rounded rectangle
 * to every subordinate. The group's outer area is that rectangle joined with each subordinate
 * control's bounds. The group is saved to the registry, and read back, as a version/count header
 * plus one entry per part.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
  public class Dominant_CommentedControlLTP : CommentedControlLTP
  {
    /// <summary>
    /// Written as the header's first string; FromRegistry accepts only 701.
    /// </summary>
    int m_version = 701;
    List<Subordinate_SolitaryControl> subsSolitary = new List<Subordinate_SolitaryControl>();

    public Dominant_CommentedControlLTP(Form frm, CommentedControlLTP cc, SolitaryControl sc)
      :base(frm, cc.Control, cc.NodeSize, cc.FrameWidth, cc.CommentSide,
            cc.CommentAlignment, cc.SpaceToComment, cc.Comment,
            cc.CommentFont, cc.CommentColor)
    {
      AddSubordinate( sc);
    }

    public List<Subordinate_SolitaryControl> Subordinates
    { get { return subsSolitary; } }

    public bool   AddSubordinate      ( SolitaryControl sc)
      { return InsertSubordinate( subsSolitary.Count, sc); }

    /// <summary>
    /// Returns false for null or for a control already held. iPos is clamped into 0..Count, so -5
    /// inserts at the front and 99 appends.
    /// </summary>
    public bool   InsertSubordinate   ( int iPos, SolitaryControl sc)
    {
      if( sc != null)
      {
        foreach( Subordinate_SolitaryControl sub in subsSolitary)
          if( sub.Control == sc.Control) return false;
        Subordinate_SolitaryControl ssc =
          new Subordinate_SolitaryControl( Rectangle.Round( base.RectAround), sc);
        iPos = Math.Min( Math.Max( 0, iPos), subsSolitary.Count);
        subsSolitary.Insert( iPos, ssc);
        ssc.ParentID = ID;
        return true;
      }
      else return false;
    }

    /// <summary>
    /// Union of the group's own area with each subordinate control's bounds. Dominant
    /// (10,10,100,40) and a control at (0,60,50,20) give (0,10,110,70).
    /// </summary>
    public RectangleF RectAround
    {
      get
      {
        RectangleF rcF = base.RectAround;
        for( int i = 0; i < subsSolitary.Count; ++i)
          rcF = RectangleF.Union( rcF,  subsSolitary[i].Control.Bounds);
        return rcF;
      }
    }

    public SizeF ControlShift
    {
      get
      {
        RectangleF rcF = RectAround;
        Point      pt = ControlLocation;
        return new SizeF( pt.X-rcF.Left, pt.Y-rcF.Top);
      }
    }

    new public Point ControlLocation
    {
      get { return base.ControlLocation; }
      set
      {
        base.ControlLocation = value;
        InformRelatedElements();
      }
    }

    public PointF Location
    {
      get { return RectAround.Location; }

      set
      {
        // Shifts the whole group so the union's top-left lands on the given point, with the shift
        // rounded to whole pixels.
        RectangleF rcBounds = RectAround;
        Move( Convert.ToInt32(value.X-rcBounds.Left), Convert.ToInt32(value.Y-rcBounds.Top));
      }
    }

    new public Font Font
    {
      get { return base.Font; }

      set
      {
        base.Font = value;
        SubordinatesFont = value;
        InformRelatedElements();
      }
    }

    public Font SubordinatesFont
    {
      set
      {
        for( int i = 0; i < subsSolitary.Count; ++i)
          subsSolitary[i].Font = value;
      }
    }

    new public void IntoMover( Mover mv, int iPos)
    {
      if( Visible)
      {
        if( iPos < 0 || iPos > mv.Count) return;
        base.IntoMover( mv, iPos);
        // Each visible subordinate goes in at the same iPos used for the dominant.
        for( int i = 0; i < subsSolitary.Count; ++i)
          if( subsSolitary[i].Visible)
            mv.Insert( iPos, subsSolitary[i]);
      }
    }

    public void InformRelatedElements()
    {
      // Subordinates receive the dominant's own rectangle, not the union from RectAround.
      Rectangle rcF = Rectangle.Round( base.RectAround);
      for( int i = 0; i < subsSolitary.Count; ++i)
        subsSolitary[i].ParentRect = rcF;
    }

    public bool  UpdateSubordinates()
    {
      bool rslt = false;
      for( int i = 0; i < subsSolitary.Count; ++i)
        rslt |= subsSolitary[i].CheckLocation();
      return rslt;
    }

    public override void Move( int dx, int dy)
    {
      base.Move( dx, dy);
      InformRelatedElements();
    }

    public override bool MoveNode( int iNode, int dx, int dy, Point ptM, MouseButtons catcher)
    {
      bool rslt = base.MoveNode( iNode, dx, dy, ptM, catcher);
      InformRelatedElements();
      return rslt;
    }

    public void  IntoRegistry( RegistryKey regkey, string name)
    {
      try
      {
        // Subordinates are stored under name_SubSol_0, _1 and so on, which FromRegistry reads
        // back. Any exception abandons the save silently.
        regkey.SetValue(name, new string[] { m_version.ToString(), subsSolitary.Count.ToString()} , RegistryValueKind.MultiString);
        base.IntoRegistry(regkey, name + "_Domin_ccLTP");
        for (int i = 0; i < subsSolitary.Count; ++i)
          subsSolitary[i].IntoRegistry(regkey, name + "_SubSol_" + i.ToString());
      }
      catch( Exception ) { }
    }

    public static Dominant_CommentedControlLTP 
      FromRegistry( Form form, RegistryKey regkey, string name, Control [] ctrls)
    {
      try
      {
        string[] data = (string[])regkey.GetValue(name);
        // Rejects a missing value, a header that is not exactly two strings, or another version.
        if (data == null || data.Length != 2 || Convert.ToInt32(data[0]) != 701)
          return null;
        int numSub = Convert.ToInt32(data[1]);
        CommentedControlLTP ccLTP = 
          CommentedControlLTP.FromRegistry(form, regkey, name + "_Domin_ccLTP", ctrls[0]);
        if (ccLTP == null || numSub < 1) return null;
        SolitaryControl sc = 
          SolitaryControl.FromRegistry(regkey, name + "_SubSol_0", ctrls[1]);
        if (sc != null)
        {
          Dominant_CommentedControlLTP rslt = 
            new Dominant_CommentedControlLTP(form, ccLTP, sc);
          if( rslt != null && numSub > 1)
            for (int i = 0; i < numSub; ++i)
            {
              sc = 
                SolitaryControl.FromRegistry(regkey, name + "_SubSol_" + i.ToString(), ctrls[1+i]);
              if( sc != null)
                rslt.AddSubordinate(sc);
            }
          return rslt;
        }
        else return null;
      }
      catch( Exception ) { }
      return null;
    }

  }
}

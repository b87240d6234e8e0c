/*
 * Keeps a WinForms control placed relative to an owning DominantControl. Its position is stored as
 * two coefficients against the owner's bounds. Auxi_Geometry recomputes them whenever Dominant is
 * set or the control is moved, and turns them back into a location when ParentRect receives new
 * owner bounds. CheckLocation moves the control out when the owner's frame area fully contains it,
 * using a second pair of forced coefficients. Registry and binary-file storage append the forced
 * pair to the base SolitaryControl record. Dominant must be assigned before ParentRect, Move,
 * CheckLocation or the Font setter run, as each reads it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A SolitaryControl bound to a DominantControl. It keeps its place relative to the owner's
	/// bounds as a pair of coefficients, and it is pushed out when the owner covers it.
	/// </summary>
	public class SubordinateControl : SolitaryControl
	{
		private DominantControl m_dominant;
		private double xCoef;
		private double yCoef;
		/// <summary>
		/// Fallback place used by CheckLocation. It starts at 1.05 and 0 and is replaced by each
		/// position CheckLocation settles on.
		/// </summary>
		private double xCoefForced=1.05;
		private double yCoefForced=0;

		public SubordinateControl(Control ctrl,Resizing resizeForced,bool bMove,int nodewidth,int frwidth):base(ctrl,resizeForced,bMove,nodewidth,frwidth){}
		public SubordinateControl(Control ctrl,Resizing resizeForced,int nodewidth,int frwidth):base(ctrl,resizeForced,nodewidth,frwidth){}
		public SubordinateControl(Control ctrl,Resizing resizeForced,bool bMove):base(ctrl,resizeForced,bMove){}
		public SubordinateControl(Control ctrl,Resizing resizeForced):base(ctrl,resizeForced){}

		public SubordinateControl(Control ctrl,bool bMove,int nodewidth,int frwidth):base(ctrl,bMove,nodewidth,frwidth){}
		public SubordinateControl(Control ctrl,int nodewidth,int frwidth):base(ctrl,nodewidth,frwidth){}
		public SubordinateControl(Control ctrl,bool bMove):base(ctrl,bMove){}
		public SubordinateControl(Control ctrl):base(ctrl){}

		public DominantControl Dominant
		{
			get{return m_dominant;}
			set
			{
				m_dominant=value;
				// Captures the current place against the new owner, so later ParentRect changes
				// keep it.
				Auxi_Geometry.CoefficientsByLocation(m_dominant.Control.Bounds,Control.Location,out xCoef,out yCoef);
			}
		}

		public Rectangle ParentRect
		{
			get{return m_dominant.Control.Bounds;}
			set
			{
				// value is the owner's new bounds, and the stored coefficients turn it into the
				// control's location.
				Control.Location=Auxi_Geometry.LocationByCoefficients(value,xCoef,yCoef);
				// DefineCover runs only when CheckLocation left the control where it was.
				if(!CheckLocation())
				{
					DefineCover();
				}
			}
		}

		public void GetForcedCoefficients(out double xForced,out double yForced)
		{
			xForced=xCoefForced;
			yForced=yCoefForced;
		}

		public void SetForcedCoefficients(double xForced,double yForced)
		{
			xCoefForced=xForced;
			yCoefForced=yForced;
		}

		public void SaveCurrentPositionAsForced()
		{
			// Runs first so that a covered control is moved out, and xCoef and yCoef describe the
			// new place before they are copied.
			CheckLocation();
			SetForcedCoefficients(xCoef,yCoef);
		}

		public bool CheckLocation()
		{
			//returns true if *this is almost hidden by dominant, moves *this to a place forced
			bool b=false;
			Rectangle rectparent=m_dominant.FrameArea;
			// True only when the whole control lies inside the frame area; a partial overlap
			// leaves the control where it is.
			if(rectparent.Contains(Control.Bounds))
			{
				Rectangle rectparent1=m_dominant.Control.Bounds;
				Location=Auxi_Geometry.LocationByCoefficients(rectparent1,xCoefForced,yCoefForced);
				// If the forced place is still inside the frame area, the control goes just right
				// of it, with its top one owner frame width below the frame top.
				if(rectparent.Contains(Control.Bounds))
				{
					Location=new Point(rectparent.Right+FrameWidth,rectparent.Top+m_dominant.FrameWidth);
				}
				// The final place becomes both the current and the forced coefficients, so the
				// next forced move lands here.
				Auxi_Geometry.CoefficientsByLocation(m_dominant.Control.Bounds,Control.Location,out xCoef,out yCoef);
				xCoefForced=xCoef;
				yCoefForced=yCoef;
				b=true;
			}
			return b;
		}

		public void GetPositionCoefficients(out double x_coef,out double y_coef)
		{
			x_coef=xCoef;
			y_coef=yCoef;
		}

		public override Font Font
		{
			get{return base.Font;}
			set
			{
				base.Font=value;
				// A new font may change the control's size, so coverage is checked again.
				CheckLocation();
			}
		}

		public override void Move(int dx,int dy)
		{
			base.Move(dx,dy);
			// Keeps the coefficients in step with a user move, so a later change of the owner's
			// bounds does not undo it.
			Auxi_Geometry.CoefficientsByLocation(m_dominant.Control.Bounds,Control.Location,out xCoef,out yCoef);
		}

		/// <summary>
		/// The SolitaryControl record under name, and the forced coefficients under name+"_Forced".
		/// </summary>
		new public void IntoRegistry(RegistryKey regkey,string name)
		{
			try
			{
				base.IntoRegistry(regkey,name);
				regkey.SetValue(name+"_Forced",new string[]{xCoefForced.ToString(),yCoefForced.ToString()},RegistryValueKind.MultiString);
			}
			catch{}
		}

		public static SubordinateControl FromRegistry(RegistryKey regkey,string name,Control ctrl,DominantControl domin)
		{
			try
			{
				string[] aux=(string[])regkey.GetValue(name+"_Forced");
				SubordinateControl res=FromRegistry_By(regkey,name,ctrl,(resize,node,frame)=>new SubordinateControl(ctrl,resize,node,frame));
				// Returns null when the base read fails, or when the forced value is missing or is
				// not exactly two strings.
				if(res!=null && aux!=null && aux.Length==2)
				{
					res.Dominant=domin;
					res.SetForcedCoefficients(Convert.ToDouble(aux[0]),Convert.ToDouble(aux[1]));
					return res;
				}
				return null;
			}
			catch{return null;}
		}

		new public void IntoFile(BinaryWriter bw)
		{
			try
			{
				base.IntoFile(bw);
				bw.Write(xCoefForced);
				bw.Write(yCoefForced);
			}
			catch{}
		}

		/// <summary>
		/// Dominant is not assigned, so the caller sets it before anything that reads it.
		/// </summary>
		public static SubordinateControl FromFile(BinaryReader br,Control ctrl,DominantControl domin)
		{
			try
			{
				SubordinateControl res=FromFile_By(br,ctrl,(resize,node,frame)=>new SubordinateControl(ctrl,resize,node,frame));
				if(res!=null)
				{
					// Read after the base record, in the order IntoFile writes them.
					res.SetForcedCoefficients(br.ReadDouble(),br.ReadDouble());
				}
				return res;
			}
			catch{return null;}
		}
	}
}

using System.Drawing;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A SolitaryControl that keeps its place relative to a parent rectangle as a pair of
	/// coefficients, and is pushed to the right of the parent when the parent covers it. It is
	/// saved as a SolitaryControl.
	/// </summary>
	public class Subordinate_SolitaryControl : SolitaryControl
	{
		private Rectangle m_rcParent;
		private double xCoef;
		private double yCoef;

		/// <summary>
		/// Takes over the control and settings of sc.
		/// </summary>
		public Subordinate_SolitaryControl(Rectangle parentRect,SolitaryControl sc)
			:base(sc.Control,sc.Resizing,sc.Movable,sc.NodeSize,sc.FrameWidth)
		{
			m_rcParent=parentRect;
			if(!CheckLocation())
			{
				Auxi_Geometry.CoefficientsByLocation(m_rcParent,Location,out xCoef,out yCoef);
			}
		}

		public Rectangle ParentRect
		{
			get{return m_rcParent;}
			set
			{
				m_rcParent=value;
				Location=Auxi_Geometry.LocationByCoefficients(m_rcParent,xCoef,yCoef);
				CheckLocation();
				DefineCover();
			}
		}

		/// <summary>
		/// Returns true if the control lay inside the parent rectangle and was moved just right of it.
		/// </summary>
		public bool CheckLocation()
		{
			if(m_rcParent.Contains(Control.Bounds))
			{
				Location=new Point(m_rcParent.Right+FrameWidth,m_rcParent.Top);
				Auxi_Geometry.CoefficientsByLocation(m_rcParent,Location,out xCoef,out yCoef);
				return true;
			}
			return false;
		}

		public override void Move(int dx,int dy)
		{
			base.Move(dx,dy);
			Auxi_Geometry.CoefficientsByLocation(m_rcParent,Location,out xCoef,out yCoef);
		}
	}
}

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A SolitaryControl that drags its subordinate controls along: they keep their places relative
	/// to it and are pushed out when it covers them.
	/// </summary>
	public class DominantControl : SolitaryControl
	{
		private List<SubordinateControl> m_subordinates=new List<SubordinateControl>();

		/// <summary>
		/// ctrls[0] is the dominant control, the others become its subordinates.
		/// </summary>
		public DominantControl(Control[] ctrls)
			:base(ctrls[0])
		{
			for(int i=1;i<ctrls.Length;i++)
			{
				SubordinateControl sub=new SubordinateControl(ctrls[i]);
				sub.Dominant=this;
				sub.ParentID=ID;
				sub.CheckLocation();
				m_subordinates.Add(sub);
			}
		}

		public List<SubordinateControl> Subordinates{get{return m_subordinates;}}

		public int VisibleSubordinates
		{
			get
			{
				int n=0;
				foreach(SubordinateControl sub in m_subordinates)
				{
					if(sub.Visible) n++;
				}
				return n;
			}
		}

		/// <summary>
		/// Pushes out the subordinates that the dominant control covers.
		/// </summary>
		public void CheckSubordinates()
		{
			foreach(SubordinateControl sub in m_subordinates)
			{
				if(sub.CheckLocation()) sub.DefineCover();
			}
		}

		public void VisibleAll()
		{
			Visible=VisibleAsMember=true;
			foreach(SubordinateControl sub in m_subordinates)
			{
				sub.Visible=sub.VisibleAsMember=true;
			}
		}

		public Font SubordinatesFont
		{
			set
			{
				foreach(SubordinateControl sub in m_subordinates)
				{
					sub.Font=value;
				}
			}
		}

		public override Font Font
		{
			get{return base.Font;}
			set
			{
				base.Font=value;
				CheckSubordinates();
			}
		}

		/// <summary>
		/// The dominant control and its visible subordinates.
		/// </summary>
		new public Rectangle RectAround
		{
			get
			{
				Rectangle rc=base.RectAround;
				foreach(SubordinateControl sub in m_subordinates)
				{
					if(sub.Visible) rc=Rectangle.Union(rc,sub.RectAround);
				}
				return rc;
			}
		}

		public bool TransparentForMover_Entirely
		{
			set
			{
				TransparentForMover=value;
				foreach(SubordinateControl sub in m_subordinates)
				{
					sub.TransparentForMover=value;
				}
			}
		}

		public override void Move(int dx,int dy)
		{
			base.Move(dx,dy);
			InformSubordinates();
		}

		public override bool MoveNode(int iNode,int dx,int dy,Point ptM,MouseButtons catcher)
		{
			bool b=base.MoveNode(iNode,dx,dy,ptM,catcher);
			InformSubordinates();
			return b;
		}

		private void InformSubordinates()
		{
			foreach(SubordinateControl sub in m_subordinates)
			{
				sub.ParentRect=Control.Bounds;
			}
		}

		/// <summary>
		/// The visible subordinates go in at the same position, so they are caught before the dominant.
		/// </summary>
		new public void IntoMover(Mover mv,int iPos)
		{
			if(Visible)
			{
				iPos=System.Math.Min(System.Math.Max(0,iPos),mv.Count);
				base.IntoMover(mv,iPos);
				foreach(SubordinateControl sub in m_subordinates)
				{
					if(sub.Visible) mv.Insert(iPos,sub);
				}
			}
		}
	}
}

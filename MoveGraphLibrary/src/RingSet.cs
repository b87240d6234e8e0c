using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A set of RingAreas around one centre with free comments around the outer ring. The set is moved
	/// by any point; the right button turns the ring under the mouse.
	/// </summary>
	public class RingSet : GraphicalObject
	{
		Form form;
		Form_RingSetParams formParams = null;
		Immutable immutable = Immutable.None;
		List<RingArea> rings;
		List<CommentToRing> comments = new List<CommentToRing>();
		int[] ringOfNode;		// cover node -> ring; the smallest rings come first

		public RingSet(Form frm, List<RingArea> ringareas)
		{
			form = frm;
			rings = ringareas;
			foreach (RingArea ring in rings)
				ring.ParentID = ID;
		}

		public Form_RingSetParams ParamsForm { get { return formParams; } set { formParams = value; } }
		public Immutable ImmutableParams { get { return immutable; } set { immutable = value; } }
		public List<RingArea> Rings { get { return rings; } }
		/// <summary>Free comments around the outer ring.</summary>
		public List<CommentToRing> Comments { get { return comments; } }
		public PointF Center { get { return rings[0].Center; } }
		public float OuterRadius
		{
			get
			{
				float rOut = 0;
				foreach (RingArea ring in rings)
					rOut = Math.Max(rOut, ring.OuterRadius);
				return rOut;
			}
		}
		public bool ShowBorders
		{
			get { return rings[0].ShowBorders; }
			set { foreach (RingArea ring in rings) ring.ShowBorders = value; }
		}
		public Color BorderColor
		{
			get { return rings[0].BorderColor; }
			set { foreach (RingArea ring in rings) ring.BorderColor = value; }
		}

		/// <summary>A comment at angleDegree from the centre, dist pixels outside the outer ring.</summary>
		public void AddComment(double angleDegree, double dist, string txt, Font fnt, double angleText, Color clr)
		{
			CommentToRing cmnt = new CommentToRing(form, Center, OuterRadius, angleDegree, dist, txt, fnt, angleText, clr);
			cmnt.ParentID = ID;
			comments.Add(cmnt);
		}

		public void RemoveComment(int iCmnt)
		{
			if (0 <= iCmnt && iCmnt < comments.Count)
				comments.RemoveAt(iCmnt);
		}

		public void Draw(Graphics grfx)
		{
			foreach (RingArea ring in rings)
				ring.Draw(grfx);
			foreach (CommentToRing cmnt in comments)
				if (cmnt.Visible)
					cmnt.Draw(grfx);
		}

		/// <summary>One node per ring, each a polygon around its outer circle.</summary>
		public override void DefineCover()
		{
			ringOfNode = new int[rings.Count];
			for (int i = 0; i < ringOfNode.Length; i++)
				ringOfNode[i] = i;
			Array.Sort(ringOfNode, (a, b) => rings[a].OuterRadius.CompareTo(rings[b].OuterRadius));
			CoverNode[] nodes = new CoverNode[rings.Count];
			for (int i = 0; i < nodes.Length; i++)
				nodes[i] = new CoverNode(i, Auxi_Geometry.RegularPolygon_Vertices(Center, rings[ringOfNode[i]].OuterRadius, 72, 0), Cursors.SizeAll);
			cover = new Cover(nodes);
		}

		public override void Move(int dx, int dy)
		{
			foreach (RingArea ring in rings)
				ring.Move(dx, dy);
			foreach (CommentToRing cmnt in comments)
				cmnt.ParentPoint = Center;
		}

		/// <summary>Left button: moves the set. Right button: turns the ring of the node.</summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher == MouseButtons.Left)
			{
				Move(dx, dy);
				return true;
			}
			return rings[ringOfNode[iNode]].MoveNode(0, dx, dy, ptMouse, catcher);
		}
	}
}

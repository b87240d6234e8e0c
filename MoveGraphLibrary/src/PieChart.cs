using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A pie chart: a RingArea with inner radius 0, a comment to each sector and free comments around
	/// the circle. It is moved by any point and turned by the right button; all comments follow it.
	/// </summary>
	public class PieChart : RingArea
	{
		Form form;
		Form_PieChartParams formParams = null;
		Immutable immutable = Immutable.None;
		List<CommentToCircleSector> sectorComments;
		List<CommentToCircle> comments = new List<CommentToCircle>();

		/// <summary>A pie with a comment (its text from texts, or the value) to each sector; angleDegree is the start of sector 0.</summary>
		public PieChart(Form frm, PointF ptC, float radius, double angleDegree, double[] vals, string[] texts)
			: base(frm, ptC, 0, radius, angleDegree, vals, texts)
		{
			form = frm;
			sectorComments = base.Comments.ConvertAll(cmnt => (CommentToCircleSector)cmnt);
		}

		protected override CommentToRingSector NewSectorComment(Form frm, int iSector, double angleToSector, double coef, string txt)
		{
			return new CommentToCircleSector(frm, this, iSector, angleToSector, coef, txt, frm.Font, Color.Black, 0);
		}

		public Form ParentForm { get { return form; } }
		public float Radius { get { return OuterRadius; } }
		/// <summary>The tuning form now open for this chart, or null.</summary>
		public Form_PieChartParams ParamsForm { get { return formParams; } set { formParams = value; } }
		public Immutable ImmutableParams { get { return immutable; } set { immutable = value; } }
		public List<CommentToCircleSector> SectorComments { get { return sectorComments; } }
		/// <summary>Free comments around the circle.</summary>
		public new List<CommentToCircle> Comments { get { return comments; } }

		public void AddComment(CommentToCircle cmnt)
		{
			cmnt.ParentID = ID;
			comments.Add(cmnt);
		}

		public void RemoveComment(int iCmnt)
		{
			if (0 <= iCmnt && iCmnt < comments.Count)
				comments.RemoveAt(iCmnt);
		}

		public override void Draw(Graphics grfx)
		{
			base.Draw(grfx);
			foreach (CommentToCircle cmnt in comments)
				if (cmnt.Visible)
					cmnt.Draw(grfx);
		}

		public override void Move(int dx, int dy)
		{
			base.Move(dx, dy);
			foreach (CommentToCircle cmnt in comments)
				cmnt.ParentPoint = Center;
		}
	}
}

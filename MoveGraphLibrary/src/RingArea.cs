using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// One ring of sectors: the sectors of a CircleData between an inner and an outer radius, with a
	/// comment to each sector. The ring is moved by any point and turned by the right button; its
	/// sector comments follow it.
	/// </summary>
	public class RingArea : GraphicalObject
	{
		CircleData data;		// centre, outer radius, start angle, values, colours
		float rInner;
		string formatValues = "F2", formatPercents = "F2";
		bool bFixedSectorTextsAngles = false, bEasyToReadOnRotation = true;
		List<CommentToRingSector> comments = new List<CommentToRingSector>();

		/// <summary>A ring with a comment (its text from texts, or the value) to each sector; angleDegree is the start of sector 0.</summary>
		public RingArea(Form frm, PointF ptC, float radiusInner, float radiusOuter, double angleDegree, double[] vals, string[] texts)
		{
			rInner = Math.Min(Math.Abs(radiusInner), Math.Abs(radiusOuter));
			data = new CircleData(ptC, Math.Max(Math.Abs(radiusInner), Math.Abs(radiusOuter)), angleDegree, vals);
			for (int i = 0; i < data.SectorsNumber; i++)
				comments.Add(NewSectorComment(frm, i, data.SectorAngle(i) / 2, 0.5,
				                              texts != null && i < texts.Length ? texts[i] : Values[i].ToString(formatValues)));
		}

		/// <summary>The comment to a sector; a pie chart makes its own kind.</summary>
		protected virtual CommentToRingSector NewSectorComment(Form frm, int iSector, double angleToSector, double coef, string txt)
		{
			return new CommentToRingSector(frm, this, iSector, angleToSector, coef, txt, frm.Font, Color.Black, 0);
		}

		public PointF Center { get { return data.Center; } }
		public float InnerRadius { get { return rInner; } }
		public float OuterRadius { get { return data.Radius; } }
		public double[] Values { get { return data.Values; } }
		public int Sectors { get { return data.SectorsNumber; } }
		public string ValuesFormat { get { return formatValues; } set { formatValues = value; ChangeCommentsTexts(); } }
		public string PercentsFormat { get { return formatPercents; } set { formatPercents = value; ChangeCommentsTexts(); } }
		public List<Color> Colors { get { return data.Colors; } }
		public List<CommentToRingSector> Comments { get { return comments; } }
		public bool ShowBorders { get { return data.ShowBorder; } set { data.ShowBorder = value; } }
		public Color BorderColor { get { return data.BorderColor; } set { data.BorderColor = value; } }
		/// <summary>Sector comments keep their own angles when the ring turns.</summary>
		public bool FixedSectorTextsAngles { get { return bFixedSectorTextsAngles; } set { bFixedSectorTextsAngles = value; } }
		/// <summary>On a turn, sector comments are kept readable (never upside down).</summary>
		public bool EasyToReadOnRotation { get { return bEasyToReadOnRotation; } set { bEasyToReadOnRotation = value; } }

		/// <summary>Percent of the sum for each value.</summary>
		public double[] Percents
		{
			get
			{
				double sum = Auxi_Common.SumArray(Values, false);
				double[] percents = new double[Values.Length];
				for (int i = 0; i < percents.Length; i++)
					percents[i] = sum == 0 ? 0 : Values[i] * 100 / sum;
				return percents;
			}
		}

		/// <summary>Start angle of the sector, radians; index Sectors gives the end of the last sector (the start of the first).</summary>
		public double SectorStartAngle(int iSector)
		{
			return data.SectorStartAngle(iSector);
		}

		public void ChangeColor(int iSector, Color clr)
		{
			data.SetSectorColor(iSector, clr);
		}

		/// <summary>The colour of sector iFrom goes to iTo; the colours between shift by one.</summary>
		public void MoveSectorColors(int iFrom, int iTo)
		{
			List<Color> clrs = data.Colors;
			Color clr = clrs[iFrom];
			clrs.RemoveAt(iFrom);
			clrs.Insert(iTo, clr);
		}

		void ChangeCommentsTexts()
		{
			foreach (CommentToRingSector cmnt in comments)
				cmnt.ChangeCombinedText();
		}

		public virtual void Draw(Graphics grfx)
		{
			PointF ptC = Center;
			float rOut = OuterRadius;
			RectangleF rcOut = new RectangleF(ptC.X - rOut, ptC.Y - rOut, 2 * rOut, 2 * rOut);
			RectangleF rcIn = new RectangleF(ptC.X - rInner, ptC.Y - rInner, 2 * rInner, 2 * rInner);
			for (int i = 0; i < Sectors; i++)
			{
				// GDI+ measures degrees clockwise, the ring counterclockwise.
				float start = -(float)Auxi_Convert.RadianToDegree(SectorStartAngle(i));
				float sweep = -(float)Auxi_Convert.RadianToDegree(data.SectorAngle(i));
				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddArc(rcOut, start, sweep);
					if (rInner > 0)
						path.AddArc(rcIn, start + sweep, -sweep);
					else
						path.AddLine(Auxi_Geometry.PointToPoint(ptC, SectorStartAngle(i) + data.SectorAngle(i), rOut), ptC);
					path.CloseFigure();
					using (SolidBrush brush = new SolidBrush(Colors[i]))
						grfx.FillPath(brush, path);
					if (data.ShowBorder)
						grfx.DrawPath(data.BorderPen, path);
				}
			}
			foreach (CommentToRingSector cmnt in comments)
				cmnt.Draw(grfx);
		}

		/// <summary>One node: a polygon around the outer circle.</summary>
		public override void DefineCover()
		{
			cover = new Cover(new CoverNode(0, Auxi_Geometry.RegularPolygon_Vertices(Center, OuterRadius, 72, 0), Cursors.SizeAll));
		}

		public override void Move(int dx, int dy)
		{
			data.Center = new PointF(Center.X + dx, Center.Y + dy);
			foreach (CommentToRingSector cmnt in comments)
				cmnt.NewSectorParams(Center, rInner, OuterRadius, SectorStartAngle(cmnt.Sector));
		}

		/// <summary>Left button: moves the ring. Right button: turns it around the centre.</summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher == MouseButtons.Left)
			{
				Move(dx, dy);
				return true;
			}
			if (catcher == MouseButtons.Right)
			{
				double turn = Auxi_Geometry.Angle(Center, ptMouse) - Auxi_Geometry.Angle(Center, new PointF(ptMouse.X - dx, ptMouse.Y - dy));
				data.Angle += turn;
				foreach (CommentToRingSector cmnt in comments)
				{
					cmnt.RingRotated();
					if (!bFixedSectorTextsAngles)
					{
						double angle = Auxi_Common.LimitedRadian(cmnt.Angle + turn);
						// readable: kept in (-90, 90] degrees
						if (bEasyToReadOnRotation)
							angle = angle > Math.PI / 2 ? angle - Math.PI : (angle <= -Math.PI / 2 ? angle + Math.PI : angle);
						cmnt.Angle = angle;
					}
				}
				return true;
			}
			return false;
		}
	}
}

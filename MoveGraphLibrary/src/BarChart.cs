using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Sets of bars on an Underlayer: one bar of each set per category. The categories stand along
	/// a horizontal Scale_Text, the values along a vertical Scale. Bars start at BaseLevel. Each
	/// category slot is left empty for EmptyStartPart of its width, then ColoredPart of the width is
	/// shared by the bars of all sets; set i is painted with Colors[i].
	/// </summary>
	public class BarChart : GraphicalObject
	{
		protected Form formParent;
		Underlayer m_underlayer;
		Scale_Text m_scaleText;
		Scale m_scaleNum;
		protected double[,] m_values;          // [set, category]
		protected List<Color> m_colors;
		double m_baseLevel = 0.0;
		double m_emptyStart = 0.2, m_colored = 0.6;
		bool bShowTextScale = true, bShowNumScale = true;
		List<CommentToRect> m_comments = new List<CommentToRect>();
		Immutable m_immutable = Immutable.None;
		Form_BarChartParams m_formParams = null;

		/// <summary>values[set, category]; texts name the categories; fMin..fMax is the value range.</summary>
		public BarChart(Form frm, RectangleF rc, string[] texts, double[,] values, double fMin, double fMax, List<Color> colors)
		{
			formParent = frm;
			m_underlayer = new Underlayer(rc);
			m_values = values;
			m_colors = new List<Color>(colors);
			m_scaleText = new Scale_Text(frm, new PointF(rc.Left, rc.Bottom), rc.Width, LineDir.Hor, texts);
			m_scaleNum = new Scale(frm, fMax, fMin, GridOrigin.ByMinLines, 4, false, false, rc, LineDir.Ver, 0, Side.W,
			                       new Lining(TextBasis.E, -4, 0, 0));
			DefineCover();
		}

		public Form_BarChartParams ParamsForm
		{
			get { return m_formParams; }
			set { m_formParams = value; }
		}
		public Immutable ImmutableParams
		{
			get { return m_immutable; }
			set { m_immutable = value; }
		}
		public Underlayer Underlayer { get { return m_underlayer; } }
		public Scale_Text TextScale { get { return m_scaleText; } }
		public Scale NumScale { get { return m_scaleNum; } }
		public bool ShowTextScale
		{
			get { return bShowTextScale; }
			set { bShowTextScale = value; }
		}
		public bool ShowNumScale
		{
			get { return bShowNumScale; }
			set { bShowNumScale = value; }
		}
		public double BaseLevel
		{
			get { return m_baseLevel; }
			set { m_baseLevel = value; }
		}

		/// <summary>The list itself: callers add, remove and reverse colours in place.</summary>
		public List<Color> Colors { get { return m_colors; } }
		public void ChangeColor(int iColor, Color clr)
		{
			m_colors[iColor] = clr;
		}
		/// <summary>The colour at iFrom is taken out and put at iTo.</summary>
		public void MoveColor(int iFrom, int iTo)
		{
			Color clr = m_colors[iFrom];
			m_colors.RemoveAt(iFrom);
			m_colors.Insert(iTo, clr);
		}
		public int SetsNumber { get { return m_values.GetLength(0); } }

		public double EmptyStartPart { get { return m_emptyStart; } }
		public double ColoredPart { get { return m_colored; } }
		/// <summary>Shares of a category slot: the empty lead-in and the part taken by the bars.</summary>
		public void FillCoefficients(double leftEmpty, double filled)
		{
			m_emptyStart = Math.Min(Math.Max(leftEmpty, 0.0), 1.0);
			m_colored = Math.Min(Math.Max(filled, 0.0), 1.0 - m_emptyStart);
		}

		public List<CommentToRect> Comments { get { return m_comments; } }
		public void AddComment(double xcoef, double ycoef, string txt, Font fnt, double ang_Deg, Color clr)
		{
			CommentToRect c = new CommentToRect(formParent, m_underlayer.Area, xcoef, ycoef, txt, fnt, ang_Deg, clr);
			c.ParentID = ID;
			m_comments.Add(c);
			if (m_formParams != null)
				m_formParams.RefreshView();
		}
		public void RemoveComment(int iComment)
		{
			if (0 <= iComment && iComment < m_comments.Count)
			{
				m_comments.RemoveAt(iComment);
				DefineCover();
			}
		}

		float ValueToY(double val)
		{
			RectangleF rc = m_underlayer.Area;
			return Auxi_Geometry.ValToCoor_Linear(rc.Top, rc.Bottom, m_scaleNum.ValueLT, m_scaleNum.ValueRB, val);
		}

		public void Draw(Graphics grfx)
		{
			RectangleF rc = m_underlayer.Area;
			int nSets = m_values.GetLength(0), nCats = m_values.GetLength(1);
			float wSlot = rc.Width / Math.Max(1, nCats);
			float[] xs = new float[Math.Max(0, nCats - 1)];
			for (int i = 0; i < xs.Length; i++)
				xs[i] = rc.Left + wSlot * (i + 1);
			m_underlayer.Draw(grfx, xs, m_scaleNum.TickCoordinates);

			float yBase = Math.Min(Math.Max(ValueToY(m_baseLevel), rc.Top), rc.Bottom);
			float wBar = (float)(wSlot * m_colored / Math.Max(1, nSets));
			for (int iSet = 0; iSet < nSets; iSet++)
			{
				using (SolidBrush brush = new SolidBrush(m_colors.Count > 0 ? m_colors[iSet % m_colors.Count] : Color.Gray))
				{
					for (int iCat = 0; iCat < nCats; iCat++)
					{
						float x = rc.Left + wSlot * iCat + (float)(wSlot * m_emptyStart) + wBar * iSet;
						float y = Math.Min(Math.Max(ValueToY(m_values[iSet, iCat]), rc.Top), rc.Bottom);
						grfx.FillRectangle(brush, x, Math.Min(y, yBase), wBar, Math.Abs(y - yBase));
					}
				}
			}
			if (bShowTextScale)
				m_scaleText.Draw(grfx);
			if (bShowNumScale)
				m_scaleNum.Draw(grfx);
			foreach (CommentToRect c in m_comments)
				if (c.Visible)
					c.Draw(grfx);
		}

		/// <summary>The chart is moved by any point of its area; its comments follow.</summary>
		public override void DefineCover()
		{
			cover = new Cover(new CoverNode(0, m_underlayer.Area));
		}

		public override void Move(int dx, int dy)
		{
			m_underlayer.Move(dx, dy);
			m_scaleText.Move(dx, dy);
			m_scaleNum.RelatedRect = m_underlayer.Area;
			foreach (CommentToRect c in m_comments)
				c.ParentRect = m_underlayer.Area;
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			Move(dx, dy);
			return true;
		}
	}
}

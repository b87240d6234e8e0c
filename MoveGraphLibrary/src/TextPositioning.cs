using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Sample of how a scale places its texts: a short line with an anchor point and a text whose
	/// basis point lies at AngleAnchorToBasis / DistanceAnchorToBasis from the anchor.
	/// Nodes 0..8 are the nine special points of the text (in TextBasis order); node Node_Text is
	/// the text itself. A left drag moves the text around the anchor, a right drag turns it around
	/// its basis point; the tuning forms make a left click on a spot the new basis.
	/// </summary>
	public class TextPositioning : GraphicalObject
	{
		private Form m_form;
		private Mover m_supervisor;
		private PointF m_ptAnchor;
		private LineDir m_dir;
		private float m_halfline;
		private Color m_clrLine;
		private double m_angleToBasis;
		private double m_distToBasis;
		private TextBasis m_basis;
		private string m_text;
		private Font m_font;
		private double m_angleText;
		private Color m_clrText;

		private double m_angleCompensation; // turn of the text against the mouse at a right press

		private static int radiusSpot = 3;

		/// <summary>Number of the text node; nodes below it are the TextBasis spots.</summary>
		public static int Node_Text = 9;

		public TextPositioning(Form frm, Mover mvr, PointF ptAnchor, LineDir dir, float halfline, Color clrLine,
		                       double angleToBasis, double distToBasis, TextBasis basis, string txt, Font fnt,
		                       double angleText, Color clrText)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_ptAnchor = ptAnchor;
			m_dir = dir;
			m_halfline = halfline;
			m_clrLine = clrLine;
			m_angleToBasis = angleToBasis;
			m_distToBasis = distToBasis;
			m_basis = basis;
			m_text = txt;
			m_font = fnt;
			m_angleText = angleText;
			m_clrText = clrText;
			DefineCover();
		}

		public PointF AnchorPoint
		{
			get { return m_ptAnchor; }
		}

		private PointF BasisPoint
		{
			get { return Auxi_Geometry.PointToPoint(m_ptAnchor, m_angleToBasis, m_distToBasis); }
		}

		// The nine special points of the text in TextBasis order.
		private PointF[] Spots
		{
			get
			{
				return Auxi_Geometry.StringsRectangle_SpecialPoints(Auxi_Geometry.String_Measure(m_form, m_text, m_font),
				                                                    m_angleText, BasisPoint, m_basis);
			}
		}

		private PointF[] LineEnds
		{
			get
			{
				return (m_dir == LineDir.Hor)
					? new PointF[] { new PointF(m_ptAnchor.X - m_halfline, m_ptAnchor.Y), new PointF(m_ptAnchor.X + m_halfline, m_ptAnchor.Y) }
					: new PointF[] { new PointF(m_ptAnchor.X, m_ptAnchor.Y - m_halfline), new PointF(m_ptAnchor.X, m_ptAnchor.Y + m_halfline) };
			}
		}

		/// <summary>Lining point of the text. A new one is taken where that spot is now, so the text stays in place.</summary>
		public TextBasis TextBasis
		{
			get { return m_basis; }
			set
			{
				PointF pt = Spots[(int)value];
				m_basis = value;
				m_angleToBasis = Auxi_Geometry.Angle(m_ptAnchor, pt);
				m_distToBasis = Auxi_Geometry.Distance(m_ptAnchor, pt);
				DefineCover();
			}
		}

		public double AngleAnchorToBasis
		{
			get { return m_angleToBasis; }
		}

		public double DistanceAnchorToBasis
		{
			get { return m_distToBasis; }
		}

		/// <summary>Angle of the text in radians.</summary>
		public double Angle
		{
			get { return m_angleText; }
		}

		public double Angle_Degree
		{
			get { return Auxi_Convert.RadianToDegree(m_angleText); }
		}

		public bool Horizontal
		{
			set
			{
				if (value)
				{
					m_angleText = 0;
					DefineCover();
				}
			}
		}

		public bool Vertical
		{
			set
			{
				if (value)
				{
					m_angleText = Math.PI / 2;
					DefineCover();
				}
			}
		}

		public RectangleF RectAround
		{
			get
			{
				PointF[] ends = LineEnds;
				RectangleF rc = RectangleF.FromLTRB(Math.Min(ends[0].X, ends[1].X), Math.Min(ends[0].Y, ends[1].Y),
				                                    Math.Max(ends[0].X, ends[1].X), Math.Max(ends[0].Y, ends[1].Y));
				rc = RectangleF.Union(rc, Auxi_Geometry.RectangleAroundPoints(Spots));
				rc.Inflate(radiusSpot, radiusSpot);
				return rc;
			}
		}

		public void UpdateView(double angleToBasis, double distToBasis, TextBasis basis, double angleText)
		{
			m_angleToBasis = angleToBasis;
			m_distToBasis = distToBasis;
			m_basis = basis;
			m_angleText = angleText;
			DefineCover();
		}

		public void Draw(Graphics grfx)
		{
			PointF[] ends = LineEnds;
			using (Pen pen = new Pen(m_clrLine))
			{
				grfx.DrawLine(pen, ends[0], ends[1]);
			}
			using (SolidBrush brush = new SolidBrush(m_clrLine))
			{
				grfx.FillEllipse(brush, m_ptAnchor.X - radiusSpot, m_ptAnchor.Y - radiusSpot, 2 * radiusSpot, 2 * radiusSpot);
			}
			PointF[] spots;
			Auxi_Drawing.Text(grfx, m_text, m_font, m_angleText, m_clrText, BasisPoint, m_basis, out spots);
			for (int i = 0; i < spots.Length; i++)
			{
				RectangleF rc = new RectangleF(spots[i].X - radiusSpot, spots[i].Y - radiusSpot, 2 * radiusSpot, 2 * radiusSpot);
				if (i == (int)m_basis)
				{
					grfx.FillEllipse(Brushes.Red, rc);
				}
				else
				{
					grfx.DrawEllipse(Pens.DarkGray, rc);
				}
			}
		}

		public override void DefineCover()
		{
			PointF[] spots = Spots;
			CoverNode[] nodes = new CoverNode[Node_Text + 1];
			for (int i = 0; i < Node_Text; i++)
			{
				nodes[i] = new CoverNode(i, spots[i], radiusSpot + 1, Cursors.Hand);
			}
			nodes[Node_Text] = new CoverNode(Node_Text, new PointF[] { spots[0], spots[2], spots[8], spots[6] });
			cover = new Cover(nodes);
		}

		public override void Move(int dx, int dy)
		{
			m_ptAnchor.X += dx;
			m_ptAnchor.Y += dy;
			DefineCover();
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher == MouseButtons.Left)
			{
				PointF pt = BasisPoint;
				pt.X += dx;
				pt.Y += dy;
				m_angleToBasis = Auxi_Geometry.Angle(m_ptAnchor, pt);
				m_distToBasis = Auxi_Geometry.Distance(m_ptAnchor, pt);
				DefineCover();
				return true;
			}
			if (catcher == MouseButtons.Right)
			{
				m_angleText = Auxi_Common.LimitedRadian(Auxi_Geometry.Angle(BasisPoint, ptMouse) - m_angleCompensation);
				DefineCover();
				return true;
			}
			return false;
		}

		/// <summary>A right press starts turning: the text keeps its angle to the mouse.</summary>
		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			if (catcher == MouseButtons.Right)
			{
				m_angleCompensation = Auxi_Geometry.Angle(BasisPoint, ptMouse) - m_angleText;
			}
		}

		public void Release()
		{
			DefineCover();
		}

		public void IntoMover(Mover mover, int iPos)
		{
			if (mover != null && 0 <= iPos && iPos <= mover.Count)
			{
				mover.Insert(iPos, this);
			}
		}

		public void IntoRegistry(RegistryKey regkey, string name)
		{
			try
			{
				regkey.SetValue(name, new string[] {
					m_ptAnchor.X.ToString(), m_ptAnchor.Y.ToString(), ((int)m_dir).ToString(), m_halfline.ToString(),
					m_clrLine.A.ToString(), m_clrLine.R.ToString(), m_clrLine.G.ToString(), m_clrLine.B.ToString(),
					m_angleToBasis.ToString(), m_distToBasis.ToString(), ((int)m_basis).ToString(),
					m_font.Name, m_font.SizeInPoints.ToString(), ((int)m_font.Style).ToString(),
					m_angleText.ToString(),
					m_clrText.A.ToString(), m_clrText.R.ToString(), m_clrText.G.ToString(), m_clrText.B.ToString(),
					m_text }, RegistryValueKind.MultiString);
			}
			catch
			{
			}
		}

		public static TextPositioning FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name)
		{
			try
			{
				string[] strs = (string[])regkey.GetValue(name);
				if (frm == null || strs == null || strs.Length != 20)
				{
					return null;
				}
				Font fnt = Auxi_Convert.ToFont(strs, 11);
				if (fnt == null)
				{
					return null;
				}
				return new TextPositioning(frm, mvr, new PointF(Convert.ToSingle(strs[0]), Convert.ToSingle(strs[1])),
					(LineDir)Convert.ToInt32(strs[2]), Convert.ToSingle(strs[3]), Auxi_Convert.ToColor(strs, 4),
					Convert.ToDouble(strs[8]), Convert.ToDouble(strs[9]), (TextBasis)Convert.ToInt32(strs[10]),
					strs[19], fnt, Convert.ToDouble(strs[14]), Auxi_Convert.ToColor(strs, 15));
			}
			catch
			{
				return null;
			}
		}
	}
}

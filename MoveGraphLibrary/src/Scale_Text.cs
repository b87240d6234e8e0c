using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Text scale: a line divided by ticks into equal sections, with one text per section. Each text
	/// hangs on the middle of its section: its basis point lies at AngleToTextBasis /
	/// DistanceToTextBasis from there, and the text is turned by TextAngle (radians), as the
	/// numbers of Scale_Linear_Uni are placed. Its tuning form is Form_Tuning_ScaleText.
	/// </summary>
	public class Scale_Text : GraphicalObject
	{
		private static int minLengthTicks = 6;
		private static int maxLengthTicks = 20;

		private Form m_form;
		private PointF m_ptLT;
		private float m_length;
		private LineDir m_dir;
		private string[] m_texts;

		private Side m_sideTicks;
		private int m_nTicksLen = 6;
		private bool m_bShowLine = true;
		private bool m_bShowTicks = true;
		private bool m_bShowText = true;
		private Color m_clrLine = Color.Black;
		private Color m_clrText = Color.Black;
		private Font m_font = new Font("Times New Roman", 9);

		private double m_angleToTextBasis;
		private double m_distToTextBasis;
		private TextBasis m_basisText;
		private double m_angleText = 0;

		private Form_Tuning_ScaleText m_formParams = null;

		/// <summary>
		/// A scale from ptLT to the right (Hor) or down (Ver) by length; the texts go on the side
		/// opposite to the ticks.
		/// </summary>
		public Scale_Text(Form frm, PointF ptLT, float length, LineDir dir, string[] texts)
		{
			m_form = frm;
			m_ptLT = ptLT;
			m_length = length;
			m_dir = dir;
			m_texts = texts;
			m_sideTicks = (dir == LineDir.Hor) ? Side.S : Side.W;
			m_basisText = (dir == LineDir.Hor) ? TextBasis.N : TextBasis.W;
			m_angleToTextBasis = (dir == LineDir.Hor) ? -Math.PI / 2 : 0;
			m_distToTextBasis = 4;
			DefineCover();
		}

		public static int MinimumTicksLength
		{
			get { return minLengthTicks; }
		}

		public static int MaximumTicksLength
		{
			get { return maxLengthTicks; }
		}

		public LineDir LineDirection
		{
			get { return m_dir; }
		}

		private PointF PointRB
		{
			get { return (m_dir == LineDir.Hor) ? new PointF(m_ptLT.X + m_length, m_ptLT.Y) : new PointF(m_ptLT.X, m_ptLT.Y + m_length); }
		}

		// The point at share t (0..1) of the line.
		private PointF PointOnLine(double t)
		{
			PointF ptRB = PointRB;
			return new PointF(Convert.ToSingle(m_ptLT.X + t * (ptRB.X - m_ptLT.X)), Convert.ToSingle(m_ptLT.Y + t * (ptRB.Y - m_ptLT.Y)));
		}

		// The shift from a point on the line to the end of its tick.
		private SizeF TickShift
		{
			get
			{
				switch (m_sideTicks)
				{
					case Side.N: return new SizeF(0, -m_nTicksLen);
					case Side.S: return new SizeF(0, m_nTicksLen);
					case Side.W: return new SizeF(-m_nTicksLen, 0);
					default: return new SizeF(m_nTicksLen, 0);
				}
			}
		}

		// Basis point of text iText.
		private PointF TextPoint(int iText)
		{
			return Auxi_Geometry.PointToPoint(PointOnLine((iText + 0.5) / m_texts.Length), m_angleToTextBasis, m_distToTextBasis);
		}

		public string[] Text
		{
			get { return m_texts; }
		}

		/// <summary>Out-of-range positions return false and change nothing.</summary>
		public bool ChangeText(int iPos, string str)
		{
			if (0 <= iPos && iPos < m_texts.Length)
			{
				m_texts[iPos] = str;
				DefineCover();
				return true;
			}
			return false;
		}

		public bool ShowLine
		{
			get { return m_bShowLine; }
			set { m_bShowLine = value; }
		}

		public bool ShowTicks
		{
			get { return m_bShowTicks; }
			set { m_bShowTicks = value; }
		}

		public bool ShowText
		{
			get { return m_bShowText; }
			set { m_bShowText = value; DefineCover(); }
		}

		public int TicksLength
		{
			get { return m_nTicksLen; }
			set { m_nTicksLen = Math.Min(Math.Max(value, minLengthTicks), maxLengthTicks); DefineCover(); }
		}

		public Color LineColor
		{
			get { return m_clrLine; }
			set { m_clrLine = value; }
		}

		public Color TextColor
		{
			get { return m_clrText; }
			set { m_clrText = value; }
		}

		public Font Font
		{
			get { return m_font; }
			set { m_font = value; DefineCover(); }
		}

		public void FlipTicks()
		{
			m_sideTicks = Auxi_Common.OppositeSide(m_sideTicks);
			DefineCover();
		}

		public void TextPositioning(double angleToTextBasis, double distToTextBasis, TextBasis basis_txt)
		{
			m_angleToTextBasis = angleToTextBasis;
			m_distToTextBasis = distToTextBasis;
			m_basisText = basis_txt;
			DefineCover();
		}

		public double AngleToTextBasis
		{
			get { return m_angleToTextBasis; }
		}

		public double DistanceToTextBasis
		{
			get { return m_distToTextBasis; }
		}

		public TextBasis TextBasis
		{
			get { return m_basisText; }
		}

		/// <summary>Angle of the texts in radians.</summary>
		public double TextAngle
		{
			get { return m_angleText; }
			set { m_angleText = value; DefineCover(); }
		}

		public Form_Tuning_ScaleText ParamsForm
		{
			get { return m_formParams; }
			set { m_formParams = value; }
		}

		/// <summary>The line, its ticks and the shown texts.</summary>
		public RectangleF RectAround
		{
			get
			{
				PointF ptRB = PointRB;
				SizeF shift = TickShift;
				RectangleF rc = RectangleF.FromLTRB(Math.Min(m_ptLT.X, m_ptLT.X + shift.Width), Math.Min(m_ptLT.Y, m_ptLT.Y + shift.Height),
				                                    Math.Max(ptRB.X, ptRB.X + shift.Width), Math.Max(ptRB.Y, ptRB.Y + shift.Height));
				if (m_bShowText)
				{
					for (int i = 0; i < m_texts.Length; i++)
					{
						if (!string.IsNullOrEmpty(m_texts[i]))
						{
							rc = RectangleF.Union(rc, Auxi_Geometry.RectangleAroundPoints(Auxi_Geometry.StringsRectangle_SpecialPoints(
								Auxi_Geometry.String_Measure(m_form, m_texts[i], m_font), m_angleText, TextPoint(i), m_basisText)));
						}
					}
				}
				return rc;
			}
		}

		public void Draw(Graphics grfx)
		{
			if (!Visible)
			{
				return;
			}
			using (Pen pen = new Pen(m_clrLine))
			{
				if (m_bShowLine)
				{
					grfx.DrawLine(pen, m_ptLT, PointRB);
				}
				if (m_bShowTicks)
				{
					SizeF shift = TickShift;
					for (int i = 0; i <= m_texts.Length; i++)
					{
						PointF pt = PointOnLine((double)i / m_texts.Length);
						grfx.DrawLine(pen, pt, pt + shift);
					}
				}
			}
			if (m_bShowText)
			{
				for (int i = 0; i < m_texts.Length; i++)
				{
					if (!string.IsNullOrEmpty(m_texts[i]))
					{
						Auxi_Drawing.Text(grfx, m_texts[i], m_font, m_angleText, m_clrText, TextPoint(i), m_basisText);
					}
				}
			}
		}

		/// <summary>One node: the scale is moved by any point of its area.</summary>
		public override void DefineCover()
		{
			cover = new Cover(new CoverNode(0, RectAround, Cursors.SizeAll));
		}

		public override void Move(int dx, int dy)
		{
			m_ptLT.X += dx;
			m_ptLT.Y += dy;
			DefineCover();
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left || !Movable)
			{
				return false;
			}
			Move(dx, dy);
			return true;
		}
	}
}

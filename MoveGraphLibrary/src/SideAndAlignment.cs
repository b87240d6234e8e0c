using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Setter of a side and an alignment: a text in a rectangle and a mark (MarkOnTrack) that is
	/// dragged along a track around it. The twelve fixed places of the mark are numbered
	/// MarkPosition = 3 * (int)side + (int)alignment; on the W and E sides Left is the top end.
	/// Space is the gap between the rectangle and the mark. The text part moves the whole setter.
	/// </summary>
	public class SideAndAlignment : GraphicalObject
	{
		private Form m_form;
		private Mover m_supervisor;
		private RectangleF m_rc;			// the rectangle with the text
		private int m_space;
		private string m_text;
		private Font m_font;
		private Color m_clrText;
		private MarkType m_markType;
		private Color m_clrMark = Color.Red;
		private bool m_bEnabled = true;
		private int m_iPos;
		private MarkOnTrack m_mark;

		internal const float MarkHalfSize = 6;
		private const float padText = 8;

		public static int Node_Text = 0;

		/// <summary>ptLT is the top left of RectAround; side and align give the mark's place.</summary>
		public SideAndAlignment (Form frm, Mover mvr, PointF ptLT, int space, string txt, Font fnt, Color clrText,
		                         Side side, SideAlignment align, MarkType mark)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_space = Math.Max (0, space);
			m_text = txt;
			m_font = fnt ?? frm.Font;
			m_clrText = clrText;
			m_markType = mark;
			float d = Outside;
			m_rc = new RectangleF (ptLT.X + d, ptLT.Y + d, 0, 0);
			m_rc.Size = TextRectSize ();
			m_iPos = 3 * (int)side + (int)align;
			m_mark = new MarkOnTrack (this, MarkPlace (m_iPos));
		}

		// From the rectangle to the outer edge of the mark.
		private float Outside { get { return m_space + 2 * MarkHalfSize; } }
		// From the rectangle to the mark's centre.
		private float ToMark { get { return m_space + MarkHalfSize; } }

		// The text with padding, never less than four marks each way, so that the three places
		// on a side stay apart.
		private SizeF TextRectSize ()
		{
			SizeF size = Auxi_Geometry.String_Measure (m_form, m_text, m_font);
			float min = 8 * MarkHalfSize;
			return new SizeF (Math.Max (min, size.Width + 2 * padText), Math.Max (min, size.Height + 2 * padText));
		}

		internal MarkType MarkType { get { return m_markType; } }

		public bool Enabled
		{
			get { return m_bEnabled; }
			set { m_bEnabled = value; m_mark.DefineCover (); }
		}
		public Color MarkColor
		{
			get { return m_clrMark; }
			set { m_clrMark = value; }
		}
		/// <summary>Gap between the rectangle and the mark; the rectangle stays, the mark follows.</summary>
		public int Space
		{
			get { return m_space; }
			set { m_space = Math.Max (0, value); m_mark.Center = MarkPlace (m_iPos); }
		}
		public Font Font
		{
			get { return m_font; }
			set
			{
				if (value == null) return;
				m_font = value;
				m_rc.Size = TextRectSize ();
				m_mark.Center = MarkPlace (m_iPos);
				DefineCover ();
			}
		}
		public Color TextColor
		{
			get { return m_clrText; }
			set { m_clrText = value; }
		}
		public RectangleF RectAround
		{
			get { return RectangleF.Inflate (m_rc, Outside, Outside); }
		}

		/// <summary>One of the twelve places, 0 to 11; the mark is put there.</summary>
		public int MarkPosition
		{
			get { return m_iPos; }
			set
			{
				m_iPos = Math.Min (Math.Max (0, value), 11);
				m_mark.Center = MarkPlace (m_iPos);
			}
		}
		/// <summary>Moves the mark to the nearest of the twelve places and makes it the MarkPosition.</summary>
		public void AdjustMarkPosition ()
		{
			double distMin = double.MaxValue;
			for (int i = 0; i < 12; i++)
			{
				double dist = Auxi_Geometry.Distance (m_mark.Center, MarkPlace (i));
				if (dist < distMin)
				{
					distMin = dist;
					m_iPos = i;
				}
			}
			m_mark.Center = MarkPlace (m_iPos);
		}

		// Centre of the mark at place i = 3 * side + alignment.
		private PointF MarkPlace (int i)
		{
			Side side = (Side)(i / 3);
			int align = i % 3;
			float h = MarkHalfSize;
			float along;
			if (side == Side.W || side == Side.E)
			{
				along = (align == 0) ? m_rc.Top + h : (align == 1) ? m_rc.Top + m_rc.Height / 2 : m_rc.Bottom - h;
				return new PointF ((side == Side.W) ? m_rc.Left - ToMark : m_rc.Right + ToMark, along);
			}
			along = (align == 0) ? m_rc.Left + h : (align == 1) ? m_rc.Left + m_rc.Width / 2 : m_rc.Right - h;
			return new PointF (along, (side == Side.N) ? m_rc.Top - ToMark : m_rc.Bottom + ToMark);
		}
		// Closed line through the ends of the four sides, clockwise from the bottom end of W.
		private List<PointF> Track ()
		{
			List<PointF> pts = new List<PointF> ();
			foreach (int i in new int[] { 2, 0, 3, 5, 6, 8, 11, 9, 2 })
				pts.Add (MarkPlace (i));
			return pts;
		}
		internal PointF NearestOnTrack (Point pt)
		{
			return Auxi_Geometry.Polyline_NearestPoint (pt, Track ());
		}

		public void Draw (Graphics grfx)
		{
			if (!Visible || !VisibleAsMember) return;
			using (Pen pen = new Pen (Color.DarkGray))
			{
				pen.DashStyle = DashStyle.Dot;
				grfx.DrawLines (pen, Track ().ToArray ());
			}
			grfx.DrawRectangle (SystemPens.ControlDark, m_rc.X, m_rc.Y, m_rc.Width, m_rc.Height);
			Auxi_Drawing.Text (grfx, m_text, m_font, 0, m_clrText, Auxi_Geometry.Middle (m_rc), TextBasis.M);
			Color clr = m_bEnabled ? m_clrMark : Color.LightGray;
			PointF ptC = m_mark.Center;
			float h = MarkHalfSize;
			using (SolidBrush brush = new SolidBrush (clr))
			{
				if (m_markType == MarkType.Circle)
				{
					grfx.FillEllipse (brush, ptC.X - h, ptC.Y - h, 2 * h, 2 * h);
					grfx.DrawEllipse (Pens.DimGray, ptC.X - h, ptC.Y - h, 2 * h, 2 * h);
				}
				else
				{
					grfx.FillRectangle (brush, ptC.X - h, ptC.Y - h, 2 * h, 2 * h);
					grfx.DrawRectangle (Pens.DimGray, ptC.X - h, ptC.Y - h, 2 * h, 2 * h);
				}
			}
		}

		/// <summary>The mark goes in front of the setter.</summary>
		public void IntoMover (Mover mv, int iPos)
		{
			if (!Visible || iPos < 0 || mv.Count < iPos) return;
			mv.Insert (iPos, this);
			mv.Insert (iPos, m_mark);
		}

		/// <summary>
		/// The text part needs nothing prepared for a drag; kept so that forms press it like their other objects.
		/// </summary>
		public void Press (Point ptMouse, MouseButtons catcher, int iNode)
		{
		}

		public override void DefineCover ()
		{
			cover = new Cover (new CoverNode (Node_Text, m_rc, Movable ? Cursors.SizeAll : Cursors.NoMove2D));
			if (TransparentForMover)
				cover.SetBehaviour (Behaviour.Transparent);
		}
		public override void Move (int dx, int dy)
		{
			m_rc.X += dx;
			m_rc.Y += dy;
			m_mark.Move (dx, dy);
		}
		public override bool MoveNode (int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left || !Movable) return false;
			Move (dx, dy);
			return true;
		}

		public void IntoRegistry (RegistryKey regkey, string name)
		{
			try
			{
				// FromRegistry reads these by position: 0-1 RectAround's top left, 2 space, 3 text,
				// 4-6 font, 7-10 text colour, 11 mark type, 12 mark position, 13-16 mark colour, 17 enabled.
				regkey.SetValue (name, new string[] {
					RectAround.Left.ToString (), RectAround.Top.ToString (), m_space.ToString (), m_text,
					m_font.Name, m_font.SizeInPoints.ToString (), ((int)m_font.Style).ToString (),
					m_clrText.A.ToString (), m_clrText.R.ToString (), m_clrText.G.ToString (), m_clrText.B.ToString (),
					((int)m_markType).ToString (), m_iPos.ToString (),
					m_clrMark.A.ToString (), m_clrMark.R.ToString (), m_clrMark.G.ToString (), m_clrMark.B.ToString (),
					m_bEnabled.ToString () }, RegistryValueKind.MultiString);
			}
			catch
			{
			}
		}
		public static SideAndAlignment FromRegistry (Form frm, Mover mvr, RegistryKey regkey, string name)
		{
			try
			{
				string[] strs = (string[])regkey.GetValue (name);
				if (strs == null || strs.Length != 18) return null;
				int iPos = Convert.ToInt32 (strs[12]);
				SideAndAlignment saa = new SideAndAlignment (frm, mvr,
					new PointF (Convert.ToSingle (strs[0]), Convert.ToSingle (strs[1])), Convert.ToInt32 (strs[2]), strs[3],
					Auxi_Convert.ToFont (strs, 4), Auxi_Convert.ToColor (strs, 7),
					(Side)(iPos / 3), (SideAlignment)(iPos % 3), (MarkType)Convert.ToInt32 (strs[11]));
				saa.MarkColor = Auxi_Convert.ToColor (strs, 13);
				saa.Enabled = Convert.ToBoolean (strs[17]);
				return saa;
			}
			catch
			{
				return null;
			}
		}
	}
}

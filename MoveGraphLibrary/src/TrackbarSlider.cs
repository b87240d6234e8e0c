using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Arrow-shaped slider of a trackbar, moving along the axis from p1 to p2 (horizontal for the N and S
	/// heads, vertical for W and E). Its head tip lies on the axis at PositionCoefficient (0 at p1, 1 at p2)
	/// and points to HeadSide; the figure (head, straight body, back slope) lies on the other side of the
	/// axis. This generalises HorTrackBarSlider to four head sides.
	/// </summary>
	public class TrackbarSlider : GraphicalObject
	{
		private int version = 701;

		private Side sideHead;
		private PointF ptA, ptB;		// ends of the axis
		private double coef;			// relative position on the axis [0, 1]
		private SliderShape shape;
		private int hHead, hBody, hTail, wHalf;
		private bool bShowEdge = true;
		private Pen m_pen = new Pen (Color.DarkGray);
		private SolidBrush m_brush = new SolidBrush (Color.LightGray);

		private int minHead = 4;
		private int minHalfWidth = 2;

		/// <summary>
		/// Slider with the default pentagon figure: head 6, body 12, no back slope, half width 4.
		/// </summary>
		public TrackbarSlider (Side head, PointF p1, PointF p2, double poscoef)
			: this (head, p1, p2, poscoef, SliderShape.Pentagon, 6, 12, 0, 4)
		{
		}

		/// <summary>
		/// The head is at least 4 and the half width at least 2; body and back slope are at least 0.
		/// </summary>
		public TrackbarSlider (Side head, PointF p1, PointF p2, double poscoef,
			SliderShape shape_slider, int headslope, int straight, int backslope, int halfwidth)
		{
			sideHead = head;
			ptA = p1;
			ptB = p2;
			coef = Math.Min (Math.Max (0.0, poscoef), 1.0);
			shape = shape_slider;
			hHead = Math.Max (minHead, headslope);
			hBody = Math.Max (0, straight);
			hTail = Math.Max (0, backslope);
			wHalf = Math.Max (minHalfWidth, halfwidth);
		}

		private bool Horizontal
		{
			get { return sideHead == Side.N || sideHead == Side.S; }
		}

		/// <summary>
		/// Full length of the figure across the axis.
		/// </summary>
		private int Length
		{
			get { return hHead + hBody + hTail; }
		}

		/// <summary>
		/// The area along the axis that the figure sweeps: the axis is its edge on the head side.
		/// </summary>
		public Rectangle AxisMovingArea
		{
			get
			{
				Point a = Point.Round (ptA);
				Point b = Point.Round (ptB);
				switch (sideHead)
				{
					case Side.N: return new Rectangle (a.X, a.Y, b.X - a.X, Length);
					case Side.S: return new Rectangle (a.X, a.Y - Length, b.X - a.X, Length);
					case Side.W: return new Rectangle (a.X, a.Y, Length, b.Y - a.Y);
					default: return new Rectangle (a.X - Length, a.Y, Length, b.Y - a.Y);
				}
			}
		}

		/// <summary>
		/// The head direction. Switching to the opposite side keeps the axis, so the figure turns over it.
		/// </summary>
		public Side HeadSide
		{
			get { return sideHead; }
			set { sideHead = value; DefineCover (); }
		}

		/// <summary>
		/// Ends of the axis; the position coefficient is kept.
		/// </summary>
		public Point[] SliderEndPoints
		{
			get { return new Point[] { Point.Round (ptA), Point.Round (ptB) }; }
			set
			{
				ptA = value[0];
				ptB = value[1];
				DefineCover ();
			}
		}

		public int HeadLength
		{
			get { return hHead; }
			set { hHead = Math.Max (minHead, value); DefineCover (); }
		}

		public int BodyLength
		{
			get { return hBody; }
			set { hBody = Math.Max (0, value); DefineCover (); }
		}

		public int TailLength
		{
			get { return hTail; }
			set { hTail = Math.Max (0, value); DefineCover (); }
		}

		public int HalfWidth
		{
			get { return wHalf; }
			set { wHalf = Math.Max (minHalfWidth, value); DefineCover (); }
		}

		/// <summary>
		/// Relative position on the axis, clamped to [0, 1].
		/// </summary>
		public double PositionCoefficient
		{
			get { return coef; }
			set { coef = Math.Min (Math.Max (0.0, value), 1.0); DefineCover (); }
		}

		public SliderShape Shape
		{
			get { return shape; }
			set { shape = value; DefineCover (); }
		}

		public bool ShowEdge
		{
			get { return bShowEdge; }
			set { bShowEdge = value; }
		}

		public Pen Pen
		{
			get { return m_pen; }
			set { m_pen = value; }
		}

		public SolidBrush Brush
		{
			get { return m_brush; }
			set { m_brush = value; }
		}

		/// <summary>
		/// The head tip: on the axis at the position coefficient.
		/// </summary>
		private PointF Tip
		{
			get { return new PointF ((float) (ptA.X + (ptB.X - ptA.X) * coef), (float) (ptA.Y + (ptB.Y - ptA.Y) * coef)); }
		}

		/// <summary>
		/// Corners of the figure. A Triangle runs from the tip to the far end; a Pentagon has the head
		/// slope, the straight body and the back slope (a zero back slope gives a flat back).
		/// </summary>
		private PointF[] Corners
		{
			get
			{
				// u runs along the axis, v across it away from the head.
				float[] u, v;
				if (shape == SliderShape.Triangle)
				{
					u = new float[] { 0, wHalf, -wHalf };
					v = new float[] { 0, Length, Length };
				}
				else
				{
					u = new float[] { 0, wHalf, wHalf, 0, -wHalf, -wHalf };
					v = new float[] { 0, hHead, hHead + hBody, Length, hHead + hBody, hHead };
				}
				PointF tip = Tip;
				PointF[] pts = new PointF[u.Length];
				for (int i = 0; i < u.Length; i++)
				{
					switch (sideHead)
					{
						case Side.N: pts[i] = new PointF (tip.X + u[i], tip.Y + v[i]); break;
						case Side.S: pts[i] = new PointF (tip.X + u[i], tip.Y - v[i]); break;
						case Side.W: pts[i] = new PointF (tip.X + v[i], tip.Y + u[i]); break;
						default: pts[i] = new PointF (tip.X - v[i], tip.Y + u[i]); break;
					}
				}
				return pts;
			}
		}

		public void Draw (Graphics grfx)
		{
			PointF[] corners = Corners;
			grfx.FillPolygon (m_brush, corners);
			if (bShowEdge)
				grfx.DrawPolygon (m_pen, corners);
		}

		public override void DefineCover ()
		{
			cover = new Cover (new CoverNode[] { new CoverNode (0, Corners, Cursors.Hand) });
		}

		/// <summary>
		/// The slider moves only along its axis; MoveNode keeps it between the ends.
		/// </summary>
		public override void Move (int dx, int dy)
		{
			double len = Horizontal ? ptB.X - ptA.X : ptB.Y - ptA.Y;
			if (len != 0)
				PositionCoefficient = coef + (Horizontal ? dx : dy) / len;
		}

		public override bool MoveNode (int iNode, int dx, int dy, Point ptM, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			Move (dx, dy);
			return true;
		}

		public void IntoRegistry (RegistryKey regkey, string name)
		{
			try
			{
				// FromRegistry reads by these indexes: pen from 15, fill color from 21.
				regkey.SetValue (name, new string[] {
					version.ToString (), ID.ToString (), ParentID.ToString (),		// 0-2
					((int) sideHead).ToString (),									// 3
					ptA.X.ToString (), ptA.Y.ToString (), ptB.X.ToString (), ptB.Y.ToString (),	// 4-7
					coef.ToString (), ((int) shape).ToString (),					// 8-9
					hHead.ToString (), hBody.ToString (), hTail.ToString (), wHalf.ToString (),	// 10-13
					bShowEdge.ToString (),											// 14
					m_pen.Color.A.ToString (), m_pen.Color.R.ToString (), m_pen.Color.G.ToString (), m_pen.Color.B.ToString (),
					m_pen.Width.ToString (), ((int) m_pen.DashStyle).ToString (),	// 15-20
					m_brush.Color.A.ToString (), m_brush.Color.R.ToString (), m_brush.Color.G.ToString (), m_brush.Color.B.ToString () // 21-24
					}, RegistryValueKind.MultiString);
			}
			catch
			{
			}
		}

		public static TrackbarSlider FromRegistry (RegistryKey regkey, string name)
		{
			try
			{
				string[] str = (string[]) regkey.GetValue (name);
				if (str == null || str.Length != 25 || Convert.ToInt32 (str[0]) < 701)
					return null;

				TrackbarSlider slider = new TrackbarSlider ((Side) Convert.ToInt32 (str[3]),
					Auxi_Convert.ToPointF (str, 4), Auxi_Convert.ToPointF (str, 6), Convert.ToDouble (str[8]),
					(SliderShape) Convert.ToInt32 (str[9]), Convert.ToInt32 (str[10]), Convert.ToInt32 (str[11]),
					Convert.ToInt32 (str[12]), Convert.ToInt32 (str[13]));
				slider.ID = Convert.ToInt64 (str[1]);
				slider.ParentID = Convert.ToInt64 (str[2]);
				slider.ShowEdge = Convert.ToBoolean (str[14]);
				slider.Pen = Auxi_Convert.ToPen (str, 15);
				slider.Brush = new SolidBrush (Auxi_Convert.ToColor (str, 21));
				return slider;
			}
			catch
			{
				return null;
			}
		}

		public void IntoFile (BinaryWriter bw)
		{
			try
			{
				// FromFile reads in exactly this order.
				bw.Write (version);
				bw.Write (ID);
				bw.Write (ParentID);
				bw.Write ((int) sideHead);
				Auxi_IO.Write_PointF (bw, ptA);
				Auxi_IO.Write_PointF (bw, ptB);
				bw.Write (coef);
				bw.Write ((int) shape);
				bw.Write (hHead);
				bw.Write (hBody);
				bw.Write (hTail);
				bw.Write (wHalf);
				bw.Write (bShowEdge);
				Auxi_IO.Write_Pen (bw, m_pen);
				Auxi_IO.Write_Color (bw, m_brush.Color);
			}
			catch
			{
			}
		}

		public static TrackbarSlider FromFile (BinaryReader br)
		{
			try
			{
				if (br.ReadInt32 () < 701)
					return null;
				long id = br.ReadInt64 ();
				long idParent = br.ReadInt64 ();
				Side side = (Side) br.ReadInt32 ();
				PointF p1 = Auxi_IO.Read_PointF (br);
				PointF p2 = Auxi_IO.Read_PointF (br);
				double poscoef = br.ReadDouble ();
				SliderShape shp = (SliderShape) br.ReadInt32 ();
				int head = br.ReadInt32 ();
				int body = br.ReadInt32 ();
				int tail = br.ReadInt32 ();
				int half = br.ReadInt32 ();
				TrackbarSlider slider = new TrackbarSlider (side, p1, p2, poscoef, shp, head, body, tail, half);
				slider.ID = id;
				slider.ParentID = idParent;
				slider.ShowEdge = br.ReadBoolean ();
				slider.Pen = Auxi_IO.Read_Pen (br);
				slider.Brush = new SolidBrush (Auxi_IO.Read_Color (br));
				return slider;
			}
			catch
			{
				return null;
			}
		}
	}
}

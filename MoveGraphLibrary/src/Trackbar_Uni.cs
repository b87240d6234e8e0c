using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Trackbar drawn by the form: an axis of the given length from ptStart (horizontal for the N and S heads,
	/// vertical for W and E, going right or down), a slider on it whose head points to the ticks, an optional
	/// frame and comments placed along the bar. The slider (Node_Slider) gives Coefficient in [0, 1];
	/// any other point of the frame moves the whole trackbar. Everything outside AreaOfLimit is clipped
	/// and transparent for the mover.
	/// </summary>
	public class Trackbar_Uni : GraphicalObject
	{
		#region Data

		private int m_version = 823;
		private const string nameMain = "Trackbar_Uni_";

		private Form m_form;
		private Mover m_supervisor;
		private PointF ptStart;
		private float m_length;
		private TrackbarSlider m_slider;
		private bool bShowTicks = true;
		private int nTicks = 11;
		private int lenTicks = 6;
		private int spaceToTicks = 2;
		private Pen penTicks = new Pen (Color.DarkGray);
		private bool bShowFrame = true;
		private Color clrFrame = Color.DarkGray;
		private bool bEnabled = true;
		private RectangleF m_rcLimit = RectangleF.Empty;
		private List<Comment_toRectangle_Uni> m_comments = new List<Comment_toRectangle_Uni> ();
		private Form_Tuning_Trackbar_Uni formTuning;
		private SolidBrush brushVeil = new SolidBrush (Auxi_Colours.TransparentColor (Color.LightGray, 0.5));

		private static int minTicksNum = 2, maxTicksNum = 26;
		private static int minTickLength = 2, maxTickLength = 30;
		private static int maxSpaceToTicks = 20;
		private static int minSliderBody = 0, maxSliderBody = 20;
		private static int minSliderWidth = 6, maxSliderWidth = 20;
		private static int headSlider = 6;
		/// <summary>
		/// Gap between the frame and the slider with its ticks.
		/// </summary>
		private static int marginFrame = 4;

		/// <summary>
		/// Nodes 0..3 are the transparent strips around AreaOfLimit (empty when there is no limit).
		/// </summary>
		public static int Node_Slider = 4;
		private static int Node_Body = 5;

		#endregion

		#region Constructor

		/// <summary>
		/// Trackbar with the slider head on side headSide; the axis starts at pt and has the given length.
		/// </summary>
		public Trackbar_Uni (Form frm, Mover mvr, Side headSide, PointF pt, float length, double coef)
		{
			m_form = frm;
			m_supervisor = mvr;
			ptStart = pt;
			m_length = Math.Max (20, length);
			PointF[] ends = AxisEnds (headSide);
			m_slider = new TrackbarSlider (headSide, ends[0], ends[1], coef, SliderShape.Pentagon, headSlider, 8, 0, 5);
		}

		#endregion

		#region Statics

		public static int MinimumTicksNumber { get { return minTicksNum; } }
		public static int MaximumTicksNumber { get { return maxTicksNum; } }
		public static int MinimumTicksLength { get { return minTickLength; } }
		public static int MaximumTicksLength { get { return maxTickLength; } }
		public static int MaximumSpaceToTicks { get { return maxSpaceToTicks; } }
		public static int MinimumSliderBody { get { return minSliderBody; } }
		public static int MaximumSliderBody { get { return maxSliderBody; } }
		public static int MinimumSliderWidth { get { return minSliderWidth; } }
		public static int MaximumSliderWidth { get { return maxSliderWidth; } }

		#endregion

		#region Geometry

		private PointF[] AxisEnds (Side side)
		{
			bool bHor = side == Side.N || side == Side.S;
			return new PointF[] { ptStart, bHor ? new PointF (ptStart.X + m_length, ptStart.Y) : new PointF (ptStart.X, ptStart.Y + m_length) };
		}

		private Rectangle SliderArea
		{
			get { return m_slider.AxisMovingArea; }
		}

		/// <summary>
		/// Ticks lie on the head side of the axis, SpaceToTicks away from it.
		/// </summary>
		private Rectangle TicksArea
		{
			get
			{
				Rectangle rc = SliderArea;
				switch (m_slider.HeadSide)
				{
					case Side.N: return new Rectangle (rc.Left, rc.Top - (spaceToTicks + lenTicks), rc.Width, lenTicks);
					case Side.S: return new Rectangle (rc.Left, rc.Bottom + spaceToTicks, rc.Width, lenTicks);
					case Side.W: return new Rectangle (rc.Left - (spaceToTicks + lenTicks), rc.Top, lenTicks, rc.Height);
					default: return new Rectangle (rc.Right + spaceToTicks, rc.Top, lenTicks, rc.Height);
				}
			}
		}

		/// <summary>
		/// The slider's area and the ticks (when shown) with a margin wide enough for the slider at both ends.
		/// </summary>
		public RectangleF FrameArea
		{
			get
			{
				RectangleF rc = SliderArea;
				if (bShowTicks)
					rc = RectangleF.Union (rc, TicksArea);
				float d = m_slider.HalfWidth + marginFrame;
				if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
					return RectangleF.FromLTRB (rc.Left - d, rc.Top - marginFrame, rc.Right + d, rc.Bottom + marginFrame);
				return RectangleF.FromLTRB (rc.Left - marginFrame, rc.Top - d, rc.Right + marginFrame, rc.Bottom + d);
			}
		}

		public RectangleF RectAround
		{
			get
			{
				RectangleF rc = FrameArea;
				foreach (Comment_toRectangle_Uni cmnt in m_comments)
				{
					if (cmnt.Visible)
						rc = RectangleF.Union (rc, cmnt.RectAround);
				}
				return rc;
			}
		}

		/// <summary>
		/// After every change of the geometry the comments follow the frame and the cover is rebuilt.
		/// </summary>
		private void GeometryChanged ()
		{
			foreach (Comment_toRectangle_Uni cmnt in m_comments)
				cmnt.ParentRect = FrameArea;
			DefineCover ();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Slider position in [0, 1].
		/// </summary>
		public double Coefficient
		{
			get { return m_slider.PositionCoefficient; }
			set { m_slider.PositionCoefficient = value; DefineCover (); }
		}
		/// <summary>
		/// A disabled trackbar is veiled and its slider does not move.
		/// </summary>
		public bool Enabled
		{
			get { return bEnabled; }
			set { bEnabled = value; DefineCover (); }
		}
		public RectangleF AreaOfLimit
		{
			get { return m_rcLimit; }
			set
			{
				Auxi_Geometry.LimitationByRectangle (value, out m_rcLimit);
				foreach (Comment_toRectangle_Uni cmnt in m_comments)
					cmnt.AreaOfLimit = m_rcLimit;
				DefineCover ();
			}
		}
		public bool ShowTicks
		{
			get { return bShowTicks; }
			set { bShowTicks = value; GeometryChanged (); }
		}
		public bool ShowFrame
		{
			get { return bShowFrame; }
			set { bShowFrame = value; }
		}
		public int TicksNumber
		{
			get { return nTicks; }
			set { nTicks = Math.Min (Math.Max (minTicksNum, value), maxTicksNum); }
		}
		public int TicksLength
		{
			get { return lenTicks; }
			set { lenTicks = Math.Min (Math.Max (minTickLength, value), maxTickLength); GeometryChanged (); }
		}
		public int SpaceToTicks
		{
			get { return spaceToTicks; }
			set { spaceToTicks = Math.Min (Math.Max (0, value), maxSpaceToTicks); GeometryChanged (); }
		}
		public Pen TicksPen
		{
			get { return penTicks; }
		}
		public Color FrameColor
		{
			get { return clrFrame; }
			set { clrFrame = value; }
		}
		public Color SliderColor
		{
			get { return m_slider.Brush.Color; }
			set { m_slider.Brush.Color = value; }
		}
		public SliderShape SliderShape
		{
			get { return m_slider.Shape; }
			set { m_slider.Shape = value; DefineCover (); }
		}
		public int SliderBodyLength
		{
			get { return m_slider.BodyLength; }
			set { m_slider.BodyLength = Math.Min (Math.Max (minSliderBody, value), maxSliderBody); GeometryChanged (); }
		}
		/// <summary>
		/// Full width of the slider (twice its half width).
		/// </summary>
		public int SliderWidth
		{
			get { return 2 * m_slider.HalfWidth; }
			set { m_slider.HalfWidth = Math.Min (Math.Max (minSliderWidth, value), maxSliderWidth) / 2; GeometryChanged (); }
		}
		/// <summary>
		/// Side to which the slider head points; the axis keeps its start point and length and turns
		/// when the side changes between horizontal and vertical.
		/// </summary>
		public Side SliderHeadSide
		{
			get { return m_slider.HeadSide; }
			set
			{
				m_slider.SliderEndPoints = Array.ConvertAll<PointF, Point> (AxisEnds (value), Point.Round);
				m_slider.HeadSide = value;
				GeometryChanged ();
			}
		}
		public List<Comment_toRectangle_Uni> Comments
		{
			get { return m_comments; }
		}
		public Font CommentsFont
		{
			set
			{
				foreach (Comment_toRectangle_Uni cmnt in m_comments)
					cmnt.Font = value;
			}
		}

		/// <summary>
		/// Adds a comment at coefAlong (0 at the start of the axis, 1 at its end) and dist pixels beyond the
		/// frame side opposite to the slider head.
		/// </summary>
		public void AddComment (double coefAlong, double dist, TextBasis basis, string txt, Font fnt, double angleDeg, Color clr)
		{
			RectangleF rc = FrameArea;
			PointF[] ends = AxisEnds (m_slider.HeadSide);
			float x = (float) (ends[0].X + (ends[1].X - ends[0].X) * coefAlong);
			float y = (float) (ends[0].Y + (ends[1].Y - ends[0].Y) * coefAlong);
			PointF pt;
			switch (m_slider.HeadSide)
			{
				case Side.N: pt = new PointF (x, rc.Bottom + (float) dist); break;
				case Side.S: pt = new PointF (x, rc.Top - (float) dist); break;
				case Side.W: pt = new PointF (rc.Right + (float) dist, y); break;
				default: pt = new PointF (rc.Left - (float) dist, y); break;
			}
			Comment_toRectangle_Uni cmnt = new Comment_toRectangle_Uni (m_form, m_supervisor, rc, pt, basis, txt, fnt, angleDeg, clr, m_rcLimit);
			cmnt.ParentID = ID;
			m_comments.Add (cmnt);
		}

		/// <summary>
		/// Adds a horizontal comment in the form's text color.
		/// </summary>
		public void AddComment (double coefAlong, double dist, TextBasis basis, string txt, Font fnt)
		{
			AddComment (coefAlong, dist, basis, txt, fnt, 0, m_form.ForeColor);
		}

		#endregion

		#region Tuning

		public Form_Tuning_Trackbar_Uni TuningForm
		{
			get { return formTuning; }
			set { formTuning = value; }
		}
		/// <summary>
		/// Opens the tuning form unless one is already open (the form sets and clears TuningForm itself).
		/// </summary>
		public void Modify (EventHandler onChanged, Point ptScreen)
		{
			if (formTuning == null)
			{
				Form_Tuning_Trackbar_Uni form = new Form_Tuning_Trackbar_Uni (ptScreen);
				form.Owner = m_form;
				form.InitParams (this);
				if (onChanged != null)
					form.Changed += onChanged;
				form.Show ();
			}
		}

		#endregion

		#region Draw, Mover

		public void Draw (Graphics grfx)
		{
			if (!Visible || !VisibleAsMember) return;

			if (m_rcLimit != RectangleF.Empty)
				grfx.SetClip (m_rcLimit);
			RectangleF rcFrame = FrameArea;
			if (bShowFrame)
			{
				using (Pen pen = new Pen (clrFrame))
					grfx.DrawRectangle (pen, rcFrame.X, rcFrame.Y, rcFrame.Width, rcFrame.Height);
			}
			PointF[] ends = AxisEnds (m_slider.HeadSide);
			grfx.DrawLine (Pens.Gray, ends[0], ends[1]);
			if (bShowTicks)
			{
				Rectangle rc = TicksArea;
				for (int i = 0; i < nTicks; i++)
				{
					// Ticks are spread evenly, both ends included.
					double c = ((double) i) / (nTicks - 1);
					if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
					{
						int x = Auxi_Geometry.CoorByCoefficient (rc.Left, rc.Right, c);
						grfx.DrawLine (penTicks, x, rc.Top, x, rc.Bottom);
					}
					else
					{
						int y = Auxi_Geometry.CoorByCoefficient (rc.Top, rc.Bottom, c);
						grfx.DrawLine (penTicks, rc.Left, y, rc.Right, y);
					}
				}
			}
			m_slider.Draw (grfx);
			if (!bEnabled)
				grfx.FillRectangle (brushVeil, rcFrame);
			grfx.ResetClip ();

			foreach (Comment_toRectangle_Uni cmnt in m_comments)
				cmnt.Draw (grfx);
		}

		/// <summary>
		/// Comments go in front of the trackbar.
		/// </summary>
		public void IntoMover (Mover mv, int iPos)
		{
			if (!Visible || iPos < 0 || mv.Count < iPos) return;
			mv.Insert (iPos, this);
			foreach (Comment_toRectangle_Uni cmnt in m_comments)
			{
				if (cmnt.Visible)
					mv.Insert (iPos, cmnt);
			}
		}

		/// <summary>
		/// Nothing to prepare: the slider and the body follow the mouse shifts in MoveNode.
		/// </summary>
		public void Press (Point ptMouse, MouseButtons catcher, int iNode)
		{
		}

		public override void DefineCover ()
		{
			CoverNode[] nodes = new CoverNode[6];
			Auxi_Common.Nodes_Rectangle_TransparentAround (nodes, m_rcLimit);
			// The slider node is the slider's own strip across the axis.
			Rectangle rc = SliderArea;
			float w = m_slider.HalfWidth;
			PointF[] ends = AxisEnds (m_slider.HeadSide);
			float x = (float) (ends[0].X + (ends[1].X - ends[0].X) * Coefficient);
			float y = (float) (ends[0].Y + (ends[1].Y - ends[0].Y) * Coefficient);
			RectangleF rcSlider = (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
				? RectangleF.FromLTRB (x - w, rc.Top, x + w, rc.Bottom)
				: RectangleF.FromLTRB (rc.Left, y - w, rc.Right, y + w);
			nodes[Node_Slider] = new CoverNode (Node_Slider, Auxi_Geometry.Rectangle_Corners (rcSlider), bEnabled ? Cursors.Hand : Cursors.Default);
			nodes[Node_Body] = new CoverNode (Node_Body, Auxi_Geometry.Rectangle_Corners (FrameArea), Movable ? Cursors.SizeAll : Cursors.NoMove2D);
			cover = new Cover (nodes);
			if (TransparentForMover)
				cover.SetBehaviour (Behaviour.Transparent);
		}

		public override void Move (int dx, int dy)
		{
			ptStart.X += dx;
			ptStart.Y += dy;
			m_slider.SliderEndPoints = Array.ConvertAll<PointF, Point> (AxisEnds (m_slider.HeadSide), Point.Round);
			foreach (Comment_toRectangle_Uni cmnt in m_comments)
				cmnt.ParentRect = FrameArea;
		}

		public override bool MoveNode (int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left) return false;
			if (iNode == Node_Slider)
			{
				if (!bEnabled) return false;
				m_slider.Move (dx, dy);
				return true;
			}
			if (iNode == Node_Body && Movable)
			{
				Move (dx, dy);
				return true;
			}
			return false;
		}

		#endregion

		#region Registry

		public void IntoRegistry (RegistryKey regkey, string strAdd)
		{
			try
			{
				// FromRegistry reads by these indexes.
				regkey.SetValue (nameMain + strAdd, new string[] {
					m_version.ToString (),											// 0
					((int) m_slider.HeadSide).ToString (),							// 1
					ptStart.X.ToString (), ptStart.Y.ToString (), m_length.ToString (),	// 2-4
					Coefficient.ToString (),										// 5
					bShowTicks.ToString (), nTicks.ToString (), lenTicks.ToString (), spaceToTicks.ToString (),	// 6-9
					penTicks.Color.A.ToString (), penTicks.Color.R.ToString (), penTicks.Color.G.ToString (), penTicks.Color.B.ToString (), // 10-13
					bShowFrame.ToString (),											// 14
					clrFrame.A.ToString (), clrFrame.R.ToString (), clrFrame.G.ToString (), clrFrame.B.ToString (),	// 15-18
					((int) SliderShape).ToString (), SliderBodyLength.ToString (), SliderWidth.ToString (),	// 19-21
					SliderColor.A.ToString (), SliderColor.R.ToString (), SliderColor.G.ToString (), SliderColor.B.ToString (), // 22-25
					m_rcLimit.Left.ToString (), m_rcLimit.Top.ToString (), m_rcLimit.Width.ToString (), m_rcLimit.Height.ToString (), // 26-29
					bEnabled.ToString (), Movable.ToString (), Visible.ToString (), TransparentForMover.ToString (),	// 30-33
					m_comments.Count.ToString () },									// 34
					RegistryValueKind.MultiString);
				for (int i = 0; i < m_comments.Count; i++)
					m_comments[i].IntoRegistry (regkey, nameMain + strAdd + "_Cmnt_" + i.ToString ());
			}
			catch
			{
			}
		}

		public static Trackbar_Uni FromRegistry (Form frm, Mover mvr, RegistryKey regkey, string strAdd)
		{
			return FromRegistry_By (frm, mvr, regkey, strAdd,
				(side, pt, len, coef) => new Trackbar_Uni (frm, mvr, side, pt, len, coef));
		}

		/// <summary>
		/// Restores a trackbar made by create (of this class or a derived one) from its head side, start point,
		/// length and coefficient; null on any failure, a missing comment included.
		/// </summary>
		protected static T FromRegistry_By<T> (Form frm, Mover mvr, RegistryKey regkey, string strAdd,
			Func<Side, PointF, float, double, T> create) where T : Trackbar_Uni
		{
			try
			{
				string[] strs = (string[]) regkey.GetValue (nameMain + strAdd);
				if (frm == null || mvr == null || strs == null || strs.Length != 35 || Convert.ToInt32 (strs[0]) != 823)
					return null;

				T trackbar = create ((Side) Convert.ToInt32 (strs[1]), Auxi_Convert.ToPointF (strs, 2),
					Convert.ToSingle (strs[4]), Convert.ToDouble (strs[5]));
				trackbar.bShowTicks = Convert.ToBoolean (strs[6]);
				trackbar.TicksNumber = Convert.ToInt32 (strs[7]);
				trackbar.lenTicks = Convert.ToInt32 (strs[8]);
				trackbar.spaceToTicks = Convert.ToInt32 (strs[9]);
				trackbar.penTicks.Color = Auxi_Convert.ToColor (strs, 10);
				trackbar.ShowFrame = Convert.ToBoolean (strs[14]);
				trackbar.FrameColor = Auxi_Convert.ToColor (strs, 15);
				trackbar.SliderShape = (SliderShape) Convert.ToInt32 (strs[19]);
				trackbar.SliderBodyLength = Convert.ToInt32 (strs[20]);
				trackbar.SliderWidth = Convert.ToInt32 (strs[21]);
				trackbar.SliderColor = Auxi_Convert.ToColor (strs, 22);
				trackbar.AreaOfLimit = Auxi_Convert.ToRectangleF (strs, 26);
				trackbar.Enabled = Convert.ToBoolean (strs[30]);
				trackbar.Movable = Convert.ToBoolean (strs[31]);
				trackbar.Visible = Convert.ToBoolean (strs[32]);
				trackbar.TransparentForMover = Convert.ToBoolean (strs[33]);
				int nCmnts = Convert.ToInt32 (strs[34]);
				for (int i = 0; i < nCmnts; i++)
				{
					Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromRegistry (frm, mvr, regkey, nameMain + strAdd + "_Cmnt_" + i.ToString ());
					if (cmnt == null)
						return null;
					cmnt.ParentID = trackbar.ID;
					trackbar.m_comments.Add (cmnt);
				}
				trackbar.GeometryChanged ();
				return trackbar;
			}
			catch
			{
				return null;
			}
		}

		#endregion
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	public class TextScale : GraphicalObject
	{
		/// <summary>
		/// Исключительно линейный объект.
		/// Линия может быть либо вертикальной, либо горизонтальной.
		/// Кроме линии отображается подпись.
		/// Подпись может быть кратной, расположенной в группе "подписных мест".
		/// Масштабную линию можно вычерчивать также относительно линии и делений.
		/// </summary>
		const string nameLineTxsc = "TscLn_";
		const string nameTextParTxsc = "TscTxp_";
		const string nameTextsTxsc = "TscTxt_";
		const string nameAuxi = "TscAuxi_";
		System.Windows.Forms.Form formParent;
		RectangleF rcRelated;
		PointF pt_LT;
		PointF pt_RB;
		double coef;
		Side sideTicks;
		int lenTicks;
		Color clrLine;
		bool m_showLine;
		bool m_showTicks;
		TextsDrawingDirection textsDrawDir;
		bool m_showTexts;
		Font fontTexts;
		Color clrTexts;
		Lining m_lining;
		string[] m_texts;
		RectangleF m_frame;
		RectangleF frameWithComments;
		Form_TextScaleParams formParams;
		Immutable m_immutableParams;
		int m_version = 701;
		System.Collections.Generic.List<CommentToRect> m_comments = new System.Collections.Generic.List<CommentToRect>();
		static int m_minsize = 16;
		/// <summary>
		/// Builds the line across rcRelated at the place given by coefPos. Texts are copied, and a
		/// null or empty array is replaced by two defaults.
		/// </summary>
		public TextScale(System.Windows.Forms.Form frm, string[] txt, RectangleF rcBase, LineDir dir, double coefPos)
		{
			formParent = frm;
			if (txt != null && txt.Length > 0)
			{
				m_texts = new string[txt.Length];
				for (int i = 0; i < txt.Length; i++)
				{
					m_texts[i] = string.Copy(txt[i]);
				}
            }
			else	// Default variant
			{
				m_texts = new string[] { "One", "Two"};
			}
			// -------------------- //
			// --- Propertyties --- //
			//
			if (rcBase.IsEmpty)
			{
				// An empty base rectangle becomes a 32 by 32 square at (100, 100).
				rcRelated = new RectangleF(100, 100, TextScale.MinSize * 2, TextScale.MinSize * 2);
			}
			else
			{
				rcRelated = rcBase;
				// Each side is raised to at least MinSize, so 5 by 40 becomes 16 by 40. The line
				// is therefore never shorter than 16.
				rcRelated.Width = Math.Max(rcRelated.Width, TextScale.MinSize);
				rcRelated.Height = Math.Max(rcRelated.Height, TextScale.MinSize);
			}

			coef = coefPos;
			if (dir == LineDir.Hor)
            {
				float y = Auxi_Geometry.CoorByCoefficient(rcRelated.Top, rcRelated.Bottom, coef);
				pt_LT = new PointF(rcRelated.Left, y);
				pt_RB = new PointF(rcRelated.Right, y);
				// By default, ticks point up on a horizontal line and right on a vertical one.
				sideTicks = Side.N;
            }
			else	// Vertical
            {
				float x = Auxi_Geometry.CoorByCoefficient(rcRelated.Left, rcRelated.Right, coef);
				pt_LT = new PointF(x, rcRelated.Top);
				pt_RB = new PointF(x, rcRelated.Bottom);
				sideTicks = Side.E;
            }
			// The end points must be set first, because DefaultTextParams picks the text basis
			// from LineDirection, which is derived from them.
			DefaultLineParams();
			DefaultTextParams();
			m_comments.Clear();

			formParams = null;

			// CalcFrames measures the texts on formParent, so frm must not be null. FromRegistry
			// and FromFile return null for a null form before they reach this constructor.
			CalcFrames();
		}

		private void DefaultLineParams()
        {
			lenTicks = 6;
			clrLine = Color.Black;
			m_showLine = true;
			m_showTicks = true;
		}
		private void DefaultTextParams()
        {
			m_showTexts = true;
			fontTexts = new Font("Times New Roman", 9f);
			clrTexts = Color.Black;
			textsDrawDir = TextsDrawingDirection.LTtoRB;
			if (LineDirection == LineDir.Hor)
            {
				m_lining = new Lining(TextBasis.N, 0f, 0f, 0);
            }
			else
            {
				m_lining = new Lining(TextBasis.E, 0f, 0f, 0);
			}
		}
		private void CalcFrames()
        {
			Graphics grfx = formParent.CreateGraphics();

			_ = EndPoints;
			m_frame = TicksRect;

			PointF[] ptsAnchor = AnchorPoints;
			if (m_showTexts)
			{
				PointF ptText;
				PointF[] spec;
				for (int i = 0; i < m_texts.Length; i++)		// Frame around texts (without comments)
				{
					// Empty or null texts are skipped, leaving their sections without a label and
					// outside the frame.
					if (!string.IsNullOrEmpty(m_texts[i]))
					{
						ptText = ptsAnchor[i] + new SizeF(Lining.XAnchorToLiningCenter, Lining.YAnchorToLiningCenter);
						// Frame around one string
						spec = Auxi_Geometry.StringsRectangle_SpecialPoints(Auxi_Geometry.String_Measure(formParent, m_texts[i], Font), m_lining.Angle_Radian, ptText, m_lining.Basis);
						RectangleF rc = Auxi_Geometry.RectangleAroundPoints(spec);
						m_frame = RectangleF.Union(m_frame, rc);
					}
				}
			}

			// Texts around comments
			frameWithComments = m_frame;
			// Only visible comments widen frameWithComments.
			foreach (CommentToRect c in m_comments)
            {
				if (c.Visible)
					frameWithComments = RectangleF.Union(frameWithComments, c.RectAround);
            }

			grfx.Dispose();
		}
		/// <summary>
		/// TextScale is absolutely linear object.
		/// </summary>
		public sealed override bool ShowCover	// sealed >>> Can not override it
		{
			// Sealed so that derived classes cannot turn the cover display on.
			get { return false; }
		}
		/// <summary>
		/// End point of left (or top) end of line
		/// </summary>
		public PointF PointLT
        {
			get { return pt_LT; }
        }
		/// <summary>
		/// End point of right (or bottom) end of line
		/// </summary>
		public PointF PointRB
		{
			get { return pt_RB; }
		}
		/// <summary>
		/// Minimal available rectangle dimension around the TextScale
		/// </summary>
		public static int MinSize
        {
			get { return m_minsize; }
        }
		/// <summary>
		/// Length of base line
		/// </summary>
		public float LineLength
        {
			get
            {
				float length = 0F;
				// Since the ends are at least MinSize apart, exactly one branch applies.
				if (pt_LT.X == pt_RB.X)
                {
					length = Math.Abs(PointLT.Y - PointRB.Y);
                }
				else if (pt_LT.Y == pt_RB.Y)
                {
					length = Math.Abs(PointLT.X - PointRB.X);
                }
				return length;
            }
        }
		/// <summary>
		/// All Points for Ticks: Main lined
		/// </summary>
		public PointF[] TickPoints
		{
			// Returns one point per section boundary, that is, texts count + 1 points. For a
			// horizontal line from x = 10 to x = 310 with 3 texts, dx = 100 and the ticks are at
			// 10, 110, 210, 310. With RBtoLT they run 310, 210, 110, 10.
			get
			{
				int iNumbTexts = m_texts.Length;
				PointF[] resLOfPF = new PointF[iNumbTexts + 1];
				if (pt_LT.X == pt_RB.X)	// Vertical line
				{
					// Distance between ticks
					float dy = (pt_RB.Y - pt_LT.Y) / iNumbTexts;
					if (textsDrawDir == TextsDrawingDirection.LTtoRB)
					{
						for (int i = 0; i < resLOfPF.Length; i++)
						{
							resLOfPF[i] = new PointF(pt_LT.X, pt_LT.Y + i * dy);
						}
					}
					else
					{
						for (int i = 0; i < resLOfPF.Length; i++)
						{
							resLOfPF[i] = new PointF(pt_LT.X, pt_RB.Y - i * dy);
						}
					}
				}
				else	// Horizontal line
				{
					// Distance between ticks
					float dx = (pt_RB.X - pt_LT.X) / iNumbTexts;
					if (textsDrawDir == TextsDrawingDirection.LTtoRB)
					{
						for (int i = 0; i < resLOfPF.Length; i++)
						{
							resLOfPF[i] = new PointF(pt_LT.X + i * dx, pt_LT.Y);
						}
					}
					else
					{
						for (int i = 0; i < resLOfPF.Length; i++)
						{
							resLOfPF[i] = new PointF(pt_RB.X - i * dx, pt_LT.Y);
						}
					}
				}
				return resLOfPF;
			}
		}
		private PointF[] AnchorPoints
		{
			// Returns one point per text, at the middle of its section. With the same line as
			// above they are at 60, 160, 260, or 260, 160, 60 for RBtoLT.
			get
			{
				int iNumbTexts = m_texts.Length;
				PointF[] resLOfPF = new PointF[iNumbTexts];
				if (pt_LT.X == pt_RB.X)	// Vertical line
				{
					// Distance between ticks
					float dy = (pt_RB.Y - pt_LT.Y) / iNumbTexts;
					float dy_Half = dy / 2;
					if (textsDrawDir == TextsDrawingDirection.LTtoRB)
					{
						for (int i = 0; i < resLOfPF.Length; i++)
						{
							resLOfPF[i] = new PointF(pt_LT.X, pt_LT.Y + dy_Half + i * dy);
						}
					}
					else
					{
						for (int i = 0; i < resLOfPF.Length; i++)
						{
							resLOfPF[i] = new PointF(pt_LT.X, pt_RB.Y - dy_Half - i * dy);
						}
					}
				}
				else	// Horizontal line
				{
					// Distance between ticks
					float dx = (pt_RB.X - pt_LT.X) / iNumbTexts;
					float dx_Half = dx / 2;
					if (textsDrawDir == TextsDrawingDirection.LTtoRB)
					{
						for (int i = 0; i < resLOfPF.Length; i++)
						{
							resLOfPF[i] = new PointF(pt_LT.X + dx_Half + i * dx, pt_LT.Y);
						}
					}
					else
					{
						for (int i = 0; i < resLOfPF.Length; i++)
						{
							resLOfPF[i] = new PointF(pt_RB.X - dx_Half - i * dx, pt_LT.Y);
						}
					}
				}
				return resLOfPF;
			}
		}
		/// <summary>
		/// Frame around TextScale
		/// </summary>
		public RectangleF RelatedRect
		{			
			get { return rcRelated; }
			set
			{
				// Keeps the minimum size and places the ends again from the stored coefficient.
				// The direction does not change.
				rcRelated = new RectangleF(value.X, value.Y, Math.Max(TextScale.MinSize, value.Width), Math.Max(TextScale.MinSize, value.Height));
				if (LineDirection == LineDir.Hor)
				{
					float y = Auxi_Geometry.CoorByCoefficient(rcRelated.Top, rcRelated.Bottom, coef);
					pt_LT = new PointF(rcRelated.Left, y);
					pt_RB = new PointF(rcRelated.Right, y);
				}
				else	// Vertical
				{
					float x = Auxi_Geometry.CoorByCoefficient(rcRelated.Left, rcRelated.Right, coef);
					pt_LT = new PointF(x, rcRelated.Top);
					pt_RB = new PointF(x, rcRelated.Bottom);
				}
				foreach (CommentToRect c in m_comments)
				{
					// Comments are re-attached to the new line rectangle.
					c.ParentRect = LineRect;
				}
				DefineCover();
			}
		}
		/// <summary>
		/// Orientation of base line
		/// </summary>
		public LineDir LineDirection
		{
			get
			{
				// No direction is stored. A line is vertical exactly when both ends share the same
				// X.
				if (pt_LT.X == pt_RB.X)
					return LineDir.Ver;
                else
					return LineDir.Hor;
			}
		}
		/// <summary>
		/// Position coefficient
		/// </summary>
		public double PositionCoefficient
		{
			get { return coef; }
		}
		public PointF[] EndPoints
        {
			get
			{
				PointF[] res = new PointF[] { pt_LT, pt_RB };
				return res;
			}
        }
		public RectangleF LineRect
        {
			get
			{
				PointF[] endPts = EndPoints;
				return new RectangleF(endPts[0].X, endPts[0].Y, endPts[1].X - endPts[0].X, endPts[1].Y - endPts[0].Y);
			}
        }
		public RectangleF TicksRect
        {
			get
			{
				RectangleF res = LineRect;
				if (ShowTicks)
				{
					int iTicksLen = TicksLen;
					Side palaceTicks = TicksSide;
					// Extends the zero-thickness line rectangle by the tick length. For a
					// horizontal line at y = 50 with ticks on N and length 6, this gives Y = 44
					// and Height = 6.
					switch (palaceTicks)
					{
						case Side.N:
							res.Y -= iTicksLen;
							res.Height += iTicksLen;
							break;
						case Side.S:
							res.Height += iTicksLen;
							break;
						case Side.W:
							res.X -= iTicksLen;
							res.Width += iTicksLen;
							break;
						case Side.E:
							res.Width += iTicksLen;
							break;
					}
				}
				return res;
			}
        }
		/// <summary>
		/// Whether to show ticks perpendicular to the base line
		/// </summary>
		public bool ShowTicks
		{	
			get { return m_showTicks; }
			set
			{
				m_showTicks = value;
				DefineCover();
			}
		}
		/// <summary>
		/// Whether to show base line
		/// </summary>
		public bool ShowLine
		{
			get { return m_showLine; }
			set
			{
				m_showLine = value;
			}
		}
		/// <summary>
		/// Invert base point for texts
		/// </summary>
		public void FlipTexts()
        {
			// Negates the angle, mirrors the shift across the line and mirrors the basis. The
			// cover is not rebuilt here.
			m_lining.Angle_Radian *= -1;
			if (pt_LT.X == pt_RB.X)
            {
				m_lining.XAnchorToLiningCenter *= -1;
			}
			else
            {
				m_lining.YAnchorToLiningCenter *= -1;
			}
			m_lining.Basis = Auxi_Common.MirrorBasicPoint(m_lining.Basis, LineDirection);
        }
		/// <summary>
		/// Whether to show texts
		/// </summary>
		public bool ShowTexts
		{
			get { return m_showTexts; }
			set
			{
				m_showTexts = value;
				DefineCover();
			}
		}
		/// <summary>
		/// Basis point shows where basers are located relative to anchor points.
		/// 0 - All basers are leveled on its centers and the anchor points are as well.
		/// 1 - All baser are leveled on its bottom points and the anchor points are lined with top baser's side.
		/// 2 - ...with left...
		/// 3 - ...with top...
		/// 4 - ...with right...
		/// 5 - All basers are leveled on its bottom points and the anchor points are lined with bottom baser's side.
		/// 6 - ...with left...
		/// 7 - ...with top...
		/// 8 - ...with right...
		/// </summary>
		public TextBasis TextsBasis
        {
			get { return m_lining.Basis; }
			protected set
            {
				m_lining.Basis = value;
				DefineCover();
			}
        }
		/// <summary>
		/// Alias to TextsBasis
		/// </summary>
		public TextBasis RotationCenter
        {
			get { return TextsBasis; }
			protected set { TextsBasis = value; }
        }
		/// <summary>
		/// Set basis and shifts for texts at once
		/// </summary>
		public void TextsPositioning(TextBasis basis, int cxToBasis, int cyToBasis)
        {
			m_lining.Basis = basis;
			m_lining.XAnchorToLiningCenter = cxToBasis;
			m_lining.YAnchorToLiningCenter = cyToBasis;
			DefineCover();
		}
		public void SetRotationCenter(TextBasis basis, int cxToBasis, int cyToBasis)
		{
			TextsPositioning(basis, cxToBasis, cyToBasis);
		}
		/// <summary>
		/// Shift of basis point relatived to line anchor points.
		/// </summary>
		public float TextsBasisXshift
		{
			get { return m_lining.XAnchorToLiningCenter; }
			set
			{
				m_lining.XAnchorToLiningCenter = value;
				DefineCover();
			}
		}
		/// <summary>
		/// Shorthand for TextsBasisXshift
		/// </summary>
		public float RotCenterXshift
		{
			get { return TextsBasisXshift; }
			set { TextsBasisXshift = value; }

		}
		/// <summary>
		/// Shift of basis point relatived to line anchor points.
		/// </summary>
		public float TextsBasisYshift
		{
			get { return m_lining.YAnchorToLiningCenter; }
			set
			{
				m_lining.YAnchorToLiningCenter = value;
				DefineCover();
			}
		}
		/// <summary>
		/// Shorthand for TextsBasisYshift
		/// </summary>
		public float RotCenterYshift
		{
			get { return TextsBasisYshift; }
			set { TextsBasisYshift = value; }
		}
		/// <summary>
		/// Rotation angle for texts
		/// </summary>
		public int TextsAngle
        {
			get { return m_lining.Angle; }
			set
            {
				m_lining.Angle = value;
				DefineCover();
            }
        }
		public double TextsAngle_Radian
        {
			get { return m_lining.Angle_Radian; }
			set
            {
				m_lining.Angle_Radian = value;
				DefineCover();
			}
        }
		/// <summary>
		/// Direction to ticks (perpendicular to base line)
		/// </summary>
		public Side TicksSide
		{
			get { return sideTicks; }
			set
			{
				bool bLimit = LineDirection == LineDir.Hor && (value == Side.N || value == Side.S) ||
					LineDirection == LineDir.Ver && (value == Side.W || value == Side.E);
				// Values along the line, such as N or S for a vertical line, are ignored without
				// notice.
				if (bLimit)
				{
					sideTicks = value;
                    DefineCover();
                }
			}
		}
		/// <summary>
		/// Sets TicksSide to opposite value
		/// </summary>
		public void FlipTicks()
        {
			Auxi_Common.Flip(ref sideTicks);
			DefineCover();
        }
		/// <summary>
		/// Length of ticks
		/// </summary>
		public int TicksLen
		{
			get { return lenTicks; }
			set
			{
				// Negative lengths are stored as positive, so -4 becomes 4. Draw skips ticks only
				// when the length is 0.
				lenTicks = Math.Abs(value);
				DefineCover();
			}
		}
		/// <summary>
		/// Control line color
		/// </summary>
		public Color LineColor
        {
			get { return clrLine; }
			set { clrLine = value; }
        }
		/// <summary>
		/// Color of texts
		/// </summary>
		public Color TextsColor
        {
			get { return clrTexts; }
			set { clrTexts = value; }
        }
		public bool ChangeText(int iPos, string str)
        {
			// Out-of-range positions return false and change nothing.
			if (0 <= iPos && iPos < m_texts.Length)
            {
				m_texts[iPos] = str;
				DefineCover();
				return true;
			}
			return false;
        }
		/// <summary>
		/// Texts for scale mark
		/// </summary>
		public string[] Texts
        {
			get { return m_texts; }
			set
            {
				// Null or empty arrays are ignored, so there is always at least one text. The
				// array is stored as given, not copied, and frames are refreshed only through
				// DefineCover.
				if (value != null && value.Length > 0)
                {
					m_texts = value;
					DefineCover();
				}                
			}
		}
		/// <summary>
		/// Texts for scale mark creates like a new massif
		/// </summary>
		public string[] TextsCopy
        {
			get
			{
				string[] res = new string[m_texts.Length];
				for (int i = 0; i < m_texts.Length; i++)
                {
					res[i] = string.Copy(m_texts[i]);
				}
				return res;
			}
        }
		/// <summary>
		/// Reverse direction of lining of texts
		/// </summary>
		public TextsDrawingDirection TextsDrawingDirection
		{
			get { return textsDrawDir; }
			set
			{
				textsDrawDir = value;
				DefineCover();
			}
		}
		/// <summary>
		/// Opposite current TextsDrawingDirection
		/// </summary>
		public void FlipTextsDrawingDirection()
        {
			textsDrawDir = Auxi_Common.OppositeDirection(textsDrawDir);
			DefineCover();
		}
		/// <summary>
		/// Font of texts
		/// </summary>
		public Font Font
		{	
			get { return fontTexts; }
			set
			{
				fontTexts = value;
				DefineCover();
			}
		}
		/// <summary>
		/// It is alias property on Lining
		/// </summary>
		public Lining Lining
        {
			get { return m_lining; }
			set
            {
				m_lining = value;
				DefineCover();
            }
        }
		/// <summary>
		/// Frame of baser of mark, without comments
		/// </summary>
		public RectangleF Frame
		{
			get { return m_frame; }
		}
		/// <summary>
		/// Frame of baser of mark with visible comments
		/// </summary>
		public RectangleF RectAround
        {
			get { return frameWithComments; }
		}
		/// <summary>
		/// Whether a PointF instance is located inside the area (not comments)
		/// </summary>
		public bool Inside(PointF pt)
        {
			return m_frame.Contains(pt);
        }
		/// <summary>
		/// Whether the TextScale object is visible on screen (view mode)
		/// </summary>
		public new bool Visible
        {
			get { return base.Visible; }
			set
            {
				base.Visible = value;
				// Hiding the scale also closes its tuning form.
				if (!value)	// If hide it also close tuning form
				{
					CloseTuningForm();
				}
            }
        }
		/// <summary>
		/// Closes tuning form if it is opened
		/// </summary>
		public void CloseTuningForm()
        {
			if (formParams != null)
				formParams.Close();
		}
		/// <summary>
		/// Parent form, which is basis for location
		/// </summary>
		public System.Windows.Forms.Form ParentForm
        {
			get { return formParent; }
        }
		/// <summary>
		/// Identificator of the GraphicalObject instance destricts it from other ones logically (in depth hierarchy)
		/// </summary>
		public new long ID
        {
			get { return base.ID; }
			set
            {
				base.ID = value;
				// Comments record their parent by ID, so the new ID is pushed to each of them.
				foreach (CommentToRect c in m_comments)
                {
					c.ParentID = value;
                }
            }
        }
		/// <summary>
		/// Sets new ID for this instance and gives new unique IDs to its comments
		/// </summary>
		/// <param name="idNew">New identifier</param>
		public void ChangeIDs(long idNew)
        {
			ID = idNew;
			foreach (CommentToRect c in Comments)
            {
				// Unlike the ID setter, this also gives every comment a new unique ID.
				c.ID = Auxi_Common.UniqueID;
            }
        }
		/// <summary>
		/// Scales lock mode (for sample)
		/// </summary>
		public Immutable ImmutableParams
		{
			get { return m_immutableParams; }
			set { m_immutableParams = value; }
		}
		/// <summary>
		/// Static method
		/// Shallow copy of TextScale instance
		/// </summary>
		/// <param name="rc">Placing frame</param>
		/// <param name="src">The instance is the prime for copies</param>
		public static TextScale Copy(System.Windows.Forms.Form frm, RectangleF rc, TextScale src)
        {
			TextScale res = new TextScale(frm, src.Texts, rc, src.LineDirection, src.PositionCoefficient);
			// The Texts setter keeps the array it is given, so a fresh copy is passed to avoid
			// sharing an array with src.
			res.Texts = src.TextsCopy;
			res.CopyLineParams(src);
			res.CopyTextParams(src);
			res.CopyComments(src);
			res.ParentID = src.ParentID;
			res.Visible = src.Visible;
			res.Movable = src.Movable;

			return res;
        }
		/// <summary>
		/// Copy all user parameters of 'src' except PlacementFrame, Direction and localization coefficient and Texts
		/// </summary>
		/// <param name="src">The instance is the prime for copies</param>
		public void CopyView(TextScale src)
        {
			CopyLineParams(src);
			CopyTextParams(src);
			CopyCommentsView(src);
			DefineCover();
        }
		/// <summary>
		/// Copy all user parameters of 'src' except PlacementFrame and Direction
		/// </summary>
		public void CopyLineParams(TextScale src)
        {
			// The tick side is taken from src only when it lies on the same axis as this line's
			// own side. Otherwise the current perpendicular side is kept.
			if (sideTicks == src.TicksSide
				|| sideTicks == Auxi_Common.OppositeSide(src.TicksSide))
				// It is valid only for inverted or non-inverted value
				sideTicks = src.TicksSide;
			TicksLen = src.TicksLen;
			ShowLine = src.ShowLine;
			ShowTicks = src.ShowTicks;
			LineColor = src.LineColor;
        }
		/// <summary>
		/// Copy all user parameters of 'src' except PlacementFrame and Direction
		/// </summary>
		public void CopyTextParams(TextScale src)
		{
			TextsDrawingDirection = src.TextsDrawingDirection;
			ShowTexts = src.ShowTexts;
			Font = src.Font;
			TextsColor = src.TextsColor;
			Lining = Lining.Copy(src.Lining);
			DefineCover();
		}
		/// <summary>
		/// Copy List of comments of 'src' replacing all visual properties of current list
		/// Note: target comments has same properties of underlying line (if they already attached) but not in a case of view mode copy
		/// </summary>
		public void CopyComments(TextScale src)
        {
			m_comments.Clear();
			CommentToRect newCommentToRect;
			foreach (CommentToRect c in src.Comments)
			{
				// New comments are attached to this line's rectangle and reuse src's position
				// coefficients.
				newCommentToRect = new CommentToRect(formParent, LineRect,
					c.XCoefficient, c.YCoefficient,
					string.Copy(c.Text), c.Font, c.Angle_Degree, c.Color);
				this.AddComment(newCommentToRect);
			}
			DefineCover();
		}
		/// <summary>
		/// Only user parameters of 'src' except PlacementFrame and Direction
		/// </summary>
		public void CopyCommentsView(TextScale src)
        {
			// Only comments at matching indexes are restyled. Extra comments on either side are
			// left alone.
			for (int i = 0; i < Math.Min(m_comments.Count, src.Comments.Count); i++)
			{
				m_comments[i].CopyView(src.Comments[i]);
			}
			DefineCover();
		}
		/// <summary>
		/// Association with comments
		/// </summary>
		public System.Collections.Generic.List<CommentToRect> Comments
        {
			get { return m_comments; }
        }
		public bool CommentsVisibility
        {
			set
            {
				// Applies to every comment, then recalculates the frames and refreshes the tuning
				// form.
				foreach (CommentToRect c in m_comments)
                {
					c.Visible = value;
                }
				CalcFrames();
				RefreshParamsForm();
			}
        }
		public bool ExistVisibleComments
		{
			get
			{
				foreach (CommentToRect c in m_comments)
				{
					if (c.Visible)
						return true;
				}
					return false;
			}
		}
		public bool ExistHiddenComments
        {
			get
			{
				foreach (CommentToRect c in m_comments)
				{
					if (!c.Visible)
						return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Method sets ParentRect property in addition to adding the resource to list
		/// </summary>
		public void AddComment(CommentToRect comment)
		{
			// ParentID and ParentRect are set before the comment is added, then the frames are
			// recalculated.
			comment.ParentID = ID;
			comment.ParentRect = LineRect;
			m_comments.Add(comment);
			CalcFrames();
			RefreshParamsForm();
		}
		public void RemoveComment(int iCmnt)
        {
			// Out-of-range indexes are ignored.
			if (0 <= iCmnt && iCmnt < m_comments.Count)
            {
				m_comments.RemoveAt(iCmnt);
				CalcFrames();
				RefreshParamsForm();
			}
        }
		public void HideComment(int iCmnt)
        {
			if (0 <= iCmnt && iCmnt < m_comments.Count)
			{
				m_comments[iCmnt].Visible = false;
				CalcFrames();
				RefreshParamsForm();
			}
		}
		public int CommentOrderByID(long idCmnt)
        {
			// Searches from the end and returns the last match, or -1 if no comment has this ID.
			int res = m_comments.Count - 1;
			for (; res >= 0; res--)
            {
				if (m_comments[res].ID == idCmnt)
					break;
            }
			return res;
        }
		/// <summary>
		/// Invert TicksSide, TextsDrawingDirection and reflect relatively to midline texts
		/// Fix coefs of comments and current and current 
		/// Do not change its base Midline
		/// </summary>
		public void Flip()
        {
			RectangleF rcIni = LineRect;
			// LineRect has zero width only for a vertical line.
			if (rcIni.Width == 0)
            {
				// Mirrors the line inside rcRelated. With rcRelated.X = 100 and Right = 300, a
				// line at x = 150 goes to x = 250, which is a Move of +100. The shift is rounded
				// to a whole pixel.
				float x = rcRelated.Right - (LineRect.X - rcRelated.X);
				Move(Convert.ToInt32(x - LineRect.X), 0);
			}
			else
            {
				float y = rcRelated.Bottom - (LineRect.Y - rcRelated.Y);
				Move(0, Convert.ToInt32(y - LineRect.Y));
			}

			// FlipTexts does not rebuild the cover. DefineCover below does it once after the move
			// and all flips.
			FlipTexts();
			FlipTicks();
			// Comments get the new line rectangle before Mirror, so they are mirrored about the
			// line's final position.
			foreach (CommentToRect c in m_comments)
			{
				c.ParentRect = LineRect;
				c.Mirror();
			}
			DefineCover();
			if (ParamsForm != null)
				ParamsForm.RefreshView();
		}
		public void Draw(Graphics grfx)
        {
			Pen penLine = new Pen(clrLine);
			// 1. MAIN LINE
			if (m_showLine)
            {
				grfx.DrawLine(penLine, pt_LT, pt_RB);
			}
			// 2. TICKS
			if (m_showTicks && lenTicks > 0)
            {
				PointF[] ticksPts = TickPoints;
				float yTick, xTick;
				if (LineDirection == LineDir.Hor)	// Horizontal line, TENS are vertical
				{
					// Ticks run from the line toward the tick side. For y = 50, side N and length
					// 6, a tick spans y = 44 to 50.
					yTick = (sideTicks == Side.N) ? pt_LT.Y - lenTicks : pt_LT.Y + lenTicks;
					foreach (PointF p in ticksPts)
					{
						grfx.DrawLine(penLine, p.X, yTick, p.X, pt_LT.Y);
					}
				}
				else	// Vertical line, ticks are horizontal
				{
					xTick = sideTicks == Side.W ? pt_LT.X - lenTicks : pt_LT.X + lenTicks;
					foreach (PointF p in ticksPts)
					{
						grfx.DrawLine(penLine, xTick, p.Y, pt_LT.X, p.Y);
					}
				}
			}
			// 3. TEXTS
			m_frame = TicksRect;
			// Frame is rebuilt here from the rectangles the texts were actually drawn into.
			if (m_showTexts && m_texts.Length >= 1)
			{
				PointF[] ptsAnchor = AnchorPoints;
				for (int i = 0; i < m_texts.Length; i++)
				{
					if (!string.IsNullOrEmpty(m_texts[i]))
					{
						PointF ptBase = ptsAnchor[i] + m_lining.Size;
						RectangleF rect = Auxi_Drawing.Text(grfx, m_texts[i], fontTexts, m_lining.Angle_Radian, clrTexts, ptBase, m_lining.Basis);
						m_frame = RectangleF.Union(m_frame, rect);
					}
				}
			}
			// 4. COMMENTS To The RECTANGLE
			frameWithComments = m_frame;
			foreach (CommentToRect cmnt in m_comments)
			{
				if (cmnt.Visible)
				{
					cmnt.Draw(grfx);
					frameWithComments = RectangleF.Union(frameWithComments, cmnt.RectAround);
				}
			}
			// 5. That's all for drawing
		}
		private void RefreshParamsForm()
        {
			if (ParamsForm != null)
				ParamsForm.RefreshView();
        }
		/// <summary>
		/// Parameters tuning form
		/// </summary>
		public Form_TextScaleParams ParamsForm
        {
			get { return formParams; }
			set { formParams = value; }
		}
		/// <summary>
		/// Opened formParamsToOneTS is owned by 'formOwner' and located in screen coordinates where 'ptScreen' is located
		/// </summary>
		public void ParametersDialog(System.Windows.Forms.Form formOwner, Delegate_NoParams moverRenew, EventHandler onChanged, EventHandler onClosed, string strTitle, Point ptScreen)
        {
			// Does nothing while ParamsForm is set.
			if (formParams == null)
            {
				if (string.IsNullOrEmpty(strTitle))
                {
					strTitle = "TextScale";
                }
				Form_TextScaleParams formParamsToOneTS = new Form_TextScaleParams(this, strTitle, moverRenew, ptScreen);
				formParamsToOneTS.Owner = formOwner;
				if (onChanged != null)
					formParamsToOneTS.Changed += new EventHandler(onChanged);
				if (onClosed != null)
					formParamsToOneTS.Closed += new EventHandler(onClosed);
				formParamsToOneTS.Show();
			}
		}
		/// <summary>
		/// Opened form Params is owned by 'formOwner' and located in screen coordinates where 'ptScreen' is located
		/// </summary>
		public void ParametersDialog(System.Windows.Forms.Form formOwner, Delegate_NoParams moverRenew, EventHandler onChanged, Point ptScreen)
        {
			ParametersDialog(formOwner, moverRenew, onChanged, null, null, ptScreen);
        }
		public void IntoMover(Mover mover, int iPos)
        {
			if (Visible)
            {
				// iPos may range from 0 to mover.Count inclusive. Hidden scales and hidden
				// comments are not added.
				if (iPos < 0 || mover.Count < iPos)
					return;
				mover.Insert(iPos, this);
				foreach (CommentToRect comment in m_comments)
				{
					// Each comment is inserted at the same iPos, so the visible comments end up
					// ahead of the scale in reverse list order.
					if (comment.Visible)
						mover.Insert(iPos, comment);
				}
			}
		}
		public void Freese()
        {
			for (int i = 0; i < m_comments.Count; i++)
			{
				m_comments[i].Movable = false;
			}
			Movable = false;
		}
		public void Defreese()
        {
			for (int i = 0; i < m_comments.Count; i++)
			{
				m_comments[i].Movable = true;
			}
			Movable = true;
		}
		/// <summary>
		/// Method creates the cover depending on frame properties
		/// </summary>
		public override void DefineCover()
        {
			// The frames are recalculated first so that the cover matches the current texts and
			// ticks.
			CalcFrames();
			CoverNode[] cvrnds = new CoverNode[1];
			if (Movable)
			{
				Cursor crsrTuner;
				// The cursor points across the line, which is the only direction Move allows.
				if (LineDirection == LineDir.Hor)
					crsrTuner = Cursors.SizeNS;
                else
					crsrTuner = Cursors.SizeWE;
				// The cover spans Frame only. Comments are not part of it.
				cvrnds[0] = new CoverNode(0, Frame, crsrTuner);
			}
			else
			{
				cvrnds[0] = new CoverNode(0, Frame, Behaviour.Frozen, Cursors.Default);
			}
			cover = new Cover(cvrnds);
			cover.SetClearance(false);
		}
		/// <summary>
		/// Moves the object only across the direction of its line.
		/// </summary>
		/// <param name="dx">Shift along X-axis</param>
		/// <param name="dy">Shift along Y-axis</param>
		public override void Move(int dx, int dy)
        {	
			if (LineDirection == LineDir.Hor)	// Horizontal line
			{
				// Only movement across the line is applied, and the component along the line is
				// dropped. The frames are shifted rather than recomputed, because this kind of
				// move does not change their size.
				dx = 0;
				pt_LT.Y += dy;
				pt_RB.Y += dy;
				m_frame.Y += dy;
				frameWithComments.Y += dy;
				// The coefficient is recomputed from the new position relative to rcRelated. A
				// later RelatedRect change or rotation then keeps the line at the same relative
				// place.
				coef = Auxi_Geometry.CoefficientByCoor(rcRelated.Top, rcRelated.Bottom, pt_LT.Y);
            }
            else    // Vertical line
            {
				dy = 0;
				pt_LT.X += dx;
				pt_RB.X += dx;
				m_frame.X += dx;
				frameWithComments.X += dx;
				coef = Auxi_Geometry.CoefficientByCoor(rcRelated.Left, rcRelated.Right, pt_LT.X);
			}
			foreach (CommentToRect c in m_comments)
			{
				c.ParentRect = LineRect;
			}
		}
		public override bool MoveNode(int iNode, int dx, int dy, Point ptM, MouseButtons catcher)
		{
			// Only the left button moves the scale, and the result is always false.
			if (catcher == MouseButtons.Left)
				Move(dx, dy);
			return false;
		}
		private void ParamsAfterRotation(Rotation rotation,
			out TextsDrawingDirection tddAfter, out double coefAfter, out LineDir linedirAfter, out Side sideticksAfter,
			out float cxShiftAfter, out float cyShiftAfter, out int angleAfter)
        {
			tddAfter = textsDrawDir;
			coefAfter = coef;
			// A rotation always swaps horizontal and vertical.
			linedirAfter = (LineDirection == LineDir.Hor) ? LineDir.Ver : LineDir.Hor;
			sideticksAfter = Auxi_Common.Rotate(sideTicks, rotation);

			// The text shift turns with the line: (x, y) becomes (-y, x) clockwise and (y, -x)
			// counterclockwise, so (4, -10) becomes (10, 4) clockwise.
			cxShiftAfter = (rotation == Rotation.Counterclock) ? m_lining.YAnchorToLiningCenter : -m_lining.YAnchorToLiningCenter;
			cyShiftAfter = (rotation == Rotation.Counterclock) ? -m_lining.XAnchorToLiningCenter : m_lining.XAnchorToLiningCenter;
			switch (rotation)
			{
				case Rotation.Clockwise:	// Turn to Right
				default:
					// Texts turn with the line, so an angle of 30 becomes -60 before
					// LimitedDegree.
					angleAfter = Convert.ToInt32(Auxi_Common.LimitedDegree(m_lining.Angle - 90));
					switch (LineDirection)
					{
						case LineDir.Hor:
							tddAfter = textsDrawDir;
							// Coefficients inside 0..1 map to 1 - coef (0.25 gives 0.75). Values
							// outside that range are negated (1.5 gives -1.5).
							if (coef < 0 || 1 < coef)
								coefAfter = -coef;
							else
								coefAfter = 1 - coef;
							break;
						case LineDir.Ver:
							coefAfter = coef;
							tddAfter = Auxi_Common.OppositeDirection(textsDrawDir);
							break;
					}
					break;
				case Rotation.Counterclock:		// Turn to Left
					angleAfter = Convert.ToInt32(Auxi_Common.LimitedDegree(m_lining.Angle + 90));
					switch (LineDirection)
					{
						case LineDir.Hor:
							coefAfter = coef;
							tddAfter = Auxi_Common.OppositeDirection(textsDrawDir);
							break;
						case LineDir.Ver:
							tddAfter = textsDrawDir;
							// Every coefficient up to 1, negatives included, maps to 1 - coef, so
							// -0.5 gives 1.5. Values above 1 are negated.
							if (coef <= 1)
								coefAfter = 1 - coef;
							else
								coefAfter = -coef;
							break;
					}
					break;
			}

		}
		/// <summary>
		/// Returns new TextScale instance turned relatively to the current one.
		/// </summary>
		/// <param name="rotation">Rotation move TextScale clockwise or counter-clockwise relatively to current one</param>
		public TextScale TurnedScale(Rotation rotation)
		{
			TextsDrawingDirection tdd;
			double coefAfter;
			LineDir linedirAfter;
			Side sideticksAfter;
			float cxShift, cyShift;
			int angleAfter;
			ParamsAfterRotation(rotation, out tdd, out coefAfter, out linedirAfter, out sideticksAfter, out cxShift, out cyShift, out angleAfter);
			
			TextScale res = new TextScale(formParent, m_texts, rcRelated, linedirAfter, coefAfter);
			res.TicksSide = sideticksAfter;
			res.TicksLen = TicksLen;
			res.LineColor = LineColor;
			res.ShowLine = ShowLine;
			res.ShowTicks = ShowTicks;
			res.TextsDrawingDirection = tdd;
			res.ShowTexts = ShowTexts;
			res.TextsColor = TextsColor;
			res.Font = Font;
			res.Lining = new Lining(m_lining.Basis, cxShift, cyShift, angleAfter);
			// The turned copy has the same ID and ParentID as this instance, and its comments keep
			// their own IDs.
			res.ID = ID;
			res.ParentID = ParentID;
			res.Visible = Visible;
			res.VisibleAsMember = VisibleAsMember;
			res.Movable = Movable;
			res.ImmutableParams = ImmutableParams;

			// Comments
			int degreesShift = (rotation == Rotation.Clockwise) ? -90 : 90;
			CommentToRect cmnt;
			double xCoefAfter, yCoefAfter;
			foreach (CommentToRect c in m_comments)
			{
				c.CoefficientsAfterRotation(rotation, out xCoefAfter, out yCoefAfter);
				cmnt = new CommentToRect(formParent, res.LineRect, xCoefAfter, yCoefAfter, c.Text, c.Font,
					Convert.ToInt32(Auxi_Common.LimitedDegree(c.Angle_Degree + degreesShift)),
					c.Color);
				cmnt.ID = c.ID;
				res.AddComment(cmnt);
			}

			return res;
		}
		/// <summary>
		/// Saving to Windows registry	
		/// </summary>
		/// <param name="strAdd">Use for differentiate basis name and string with additional information.
		/// For example: ordinal index or unique key string</param>
		public void IntoRegistry(Microsoft.Win32.RegistryKey regkey, string strAdd)
		{
			// FromRegistry reads each array back by position and returns null if the arrays have
			// fewer than 14, 13 and 7 items or the version is not 701. Text shifts are stored as
			// whole numbers, so 2.7 is saved as 2 and -2.7 as -2. Any exception is swallowed.
			try
			{
				// 1 Major parameters
				regkey.SetValue(nameLineTxsc + strAdd,
					new string[]
					{
					RelatedRect.X.ToString(),
					RelatedRect.Y.ToString(),		// 1
					RelatedRect.Width.ToString(),	// 2
					RelatedRect.Height.ToString(),	// 3
					((int)LineDirection).ToString(),	// 4
					PositionCoefficient.ToString(),		// 5
					((int)TicksSide).ToString(),		// 6
					TicksLen.ToString(),				// 7
					ShowLine.ToString(),				// 8
					ShowTicks.ToString(),				// 9
					LineColor.A.ToString(),				// 10
					LineColor.R.ToString(),				// 11
					LineColor.G.ToString(),				// 12
					LineColor.B.ToString()				// 13
					}
					, Microsoft.Win32.RegistryValueKind.MultiString);
				// 2 Text characteristics
				regkey.SetValue(nameTextParTxsc + strAdd,
					new string[]
					{
					((int)TextsDrawingDirection).ToString(),	// 0
					ShowTexts.ToString(),						// 1
					((int)RotationCenter).ToString(),			// 2
					((int)RotCenterXshift).ToString(),			// 3
					((int)RotCenterYshift).ToString(),			// 4
					TextsAngle.ToString(),						// 5
					Font.Name.ToString(),						// 6
					Font.SizeInPoints.ToString(),				// 7
					((int)Font.Style).ToString(),				// 8
					TextsColor.A.ToString(),					// 9
					TextsColor.R.ToString(),					// 10
					TextsColor.G.ToString(),					// 11
					TextsColor.B.ToString()						// 12
					}
					, Microsoft.Win32.RegistryValueKind.MultiString);
				// 3 Auxi and MoveInterface data
				regkey.SetValue(nameAuxi + strAdd,
					new string[]
					{
					m_version.ToString(),           // 0
					ID.ToString(),                  // 1
					ParentID.ToString(),            // 2
					Visible.ToString(),				// 3
					Movable.ToString(),				// 4
					((int)ImmutableParams).ToString(),	// 5
					m_comments.Count.ToString()		// 6
					}
					, Microsoft.Win32.RegistryValueKind.MultiString);
				// 4 Texts
				if (m_texts.Length > 0)
				{
					regkey.SetValue(nameTextsTxsc + strAdd, m_texts, Microsoft.Win32.RegistryValueKind.MultiString);
				}
				else
				{
					string[] texts = new string[] { "No", "texts" };
					regkey.SetValue(nameTextsTxsc + strAdd, texts, Microsoft.Win32.RegistryValueKind.MultiString);
				}
				// 5 Comments
				for (int i = 0; i < m_comments.Count; i++)
				{
					// Comment value names extend strAdd, so "A" gives "ATscCm_0", "ATscCm_1" and
					// so on. FromRegistry builds the same names.
					m_comments[i].IntoRegistry(regkey, strAdd + "TscCm_" + i.ToString());
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Method returns TextScale instance built from windows registry data or null.
		/// </summary>
		/// <param name="strAdd">Use for differentiate basis name and string with additional information.
		/// For example: ordinal index or unique key string</param>
		public static TextScale FromRegistry(System.Windows.Forms.Form frm, Microsoft.Win32.RegistryKey regkey, string strAdd)
		{
			try
			{
				// Get 4 string massifs
				string[] strMajorParams = (string[])regkey.GetValue(nameLineTxsc + strAdd);
				string[] strTextsParams = (string[])regkey.GetValue(nameTextParTxsc + strAdd);
				string[] strMdvParams = (string[])regkey.GetValue(nameTextsTxsc + strAdd);    // No check for emptiness...
				string[] strAuxi = (string[])regkey.GetValue(nameAuxi + strAdd);
				// A missing value, a short array or another version gives null instead of an
				// exception.
				if (frm == null || strMajorParams == null || strMajorParams.Length < 14
					|| strTextsParams == null || strTextsParams.Length < 13
					|| strAuxi == null || strAuxi.Length < 7
					|| Convert.ToInt32(strAuxi[0]) != 701	// Classes version in current schema
					|| strMdvParams == null)
					return null;
				// Pars 1 Big parameters
				RectangleF rcIni = Auxi_Convert.ToRectangleF(strMajorParams, 0);
				// A stored rectangle smaller than MinSize is rejected rather than enlarged.
				if (rcIni.Width < MinSize || rcIni.Height < MinSize)
					return null;
				LineDir locLineDir = (LineDir)Convert.ToInt32(strMajorParams[4]);
				double doubleCoef = Convert.ToDouble(strMajorParams[5]);
				// An empty stored text list gets the constructor's defaults.
				TextScale res = new TextScale(frm, strMdvParams, rcIni, locLineDir, doubleCoef);
				res.TicksSide = (Side)Convert.ToInt32(strMajorParams[6]);
				res.TicksLen = Convert.ToInt32(strMajorParams[7]);
				res.ShowLine = Convert.ToBoolean(strMajorParams[8]);
				res.ShowTicks = Convert.ToBoolean(strMajorParams[9]);
				res.LineColor = Auxi_Convert.ToColor(strMajorParams, 10);
				// Pars 2 Text's parameters
				res.TextsDrawingDirection = (TextsDrawingDirection)Convert.ToInt32(strTextsParams[0]);
				res.ShowTexts = Convert.ToBoolean(strTextsParams[1]);
				TextBasis tscRotCenter = (TextBasis)Convert.ToInt32(strTextsParams[2]);
				int iTscCxShift = Convert.ToInt32(strTextsParams[3]);
				int iTscCyShift = Convert.ToInt32(strTextsParams[4]);
				int iTextsAngle = Convert.ToInt32(strTextsParams[5]);
				res.Lining = new Lining(tscRotCenter, iTscCxShift, iTscCyShift, iTextsAngle);
				// Pars 3 Text's parameters
				res.Font = new System.Drawing.Font(strTextsParams[6],
					Convert.ToSingle(strTextsParams[7]),
					(FontStyle)Convert.ToInt32(strTextsParams[8]));
				res.TextsColor = Auxi_Convert.ToColor(strTextsParams, 9);
				// Pars 4 Auxi and MoveInterface data
				res.ID = Convert.ToInt64(strAuxi[1]);
				res.ParentID = Convert.ToInt64(strAuxi[2]);
				res.Visible = Convert.ToBoolean(strAuxi[3]);
				res.Movable = Convert.ToBoolean(strAuxi[4]);
				res.ImmutableParams = (Immutable)Convert.ToInt32(strAuxi[5]);
				int commentsCount = Convert.ToInt32(strAuxi[6]);
				// Finally, comments
				RectangleF rcParentComment = res.LineRect;
				CommentToRect cmnt;
				for (int i = 0; i < commentsCount; i++)
				{
					cmnt = CommentToRect.FromRegistry(frm, rcParentComment, regkey, strAdd + "TscCm_" + i.ToString());
					// A comment is kept only if its stored ParentID equals the ID already assigned
					// to res and its parent rectangle equals this line's rectangle. res.ID must
					// therefore be set before this loop.
					if (cmnt != null && cmnt.ParentID == res.ID && cmnt.ParentRect == res.LineRect)
					{
						res.AddComment(cmnt);
					}
				}
				return res;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Attachment or saving instance to binary file
		/// </summary>
		public void IntoFile(System.IO.BinaryWriter bw)
		{
			// The write order here is the file format. FromFile reads the same values in the same
			// order, so any change must be made in both places. The leading version must match the
			// 701 that FromFile checks.
			try
			{
				// 1 PARAMETERS
				bw.Write(m_version);
				
				Auxi_IO.Write_RectangleF(bw, RelatedRect);
				bw.Write((int)LineDirection);
				bw.Write((double)PositionCoefficient);
				bw.Write(Texts.Length);
				for (int i = 0; i < Texts.Length; i++)
                {
					bw.Write(Texts[i]);
				}				
				bw.Write((int)TicksSide);
				bw.Write(TicksLen);
				bw.Write(ShowLine);
				bw.Write(ShowTicks);
				Auxi_IO.Write_Color(bw, LineColor);
				
				bw.Write((int)TextsDrawingDirection);
				bw.Write(ShowTexts);
				m_lining.IntoFile(bw);
				Auxi_IO.Write_Font(bw, Font);
				Auxi_IO.Write_Color(bw, TextsColor);
				
				bw.Write(ID);
				bw.Write(ParentID);
				bw.Write(Visible);
				bw.Write(Movable);
				bw.Write((int)ImmutableParams);            
				
				// 2 COMMENTS
				bw.Write(m_comments.Count);
				for (int i = 0; i < m_comments.Count; i++)
					m_comments[i].IntoFile(bw);
            }
			catch
            {
            }
		}
		/// <summary>
		/// Creation instance from binary file.
		/// </summary>
		/// <param name="bRestoreID">Restore object identity from file to its ID field</param>
		public static TextScale FromFile(System.Windows.Forms.Form frm, System.IO.BinaryReader br, bool bRestoreID)
		{
			try
			{
				// The version comes first in the file and must be 701.
				int iVers = br.ReadInt32();
				// Version validation
				if (frm == null || iVers != 701)
				{
					return null;	// Wrong version
				}

				// 1 PARAMETERS
				RectangleF rcIni = Auxi_IO.Read_RectangleF(br);
				if (rcIni.Width < MinSize || rcIni.Height < MinSize)
					return null;
				LineDir lineDirection = (LineDir)br.ReadInt32();
				double doubleCoef = br.ReadDouble();
				int iTextsNumb = br.ReadInt32();
				string[] texts = new string[iTextsNumb];
				for (int i = 0; i < iTextsNumb; i++)
				{
					texts[i] = br.ReadString();
				}
				TextScale res = new TextScale(frm, texts, rcIni, lineDirection, doubleCoef);
				if (res == null)
					return null;
				
				res.TicksSide = (Side)br.ReadInt32();
				res.TicksLen = br.ReadInt32();
				res.ShowLine = br.ReadBoolean();
				res.ShowTicks = br.ReadBoolean();
				res.LineColor = Auxi_IO.Read_Color(br);
				
				res.TextsDrawingDirection = (TextsDrawingDirection)br.ReadInt32();
				res.ShowTexts = br.ReadBoolean();
				// These starting values are replaced by the data read from the stream.
				Lining tscLining = new Lining(TextBasis.M, 0f, 0f, 0);
				tscLining.FromFile(br);
				res.Lining = tscLining;
				res.Font = Auxi_IO.Read_Font(br);
				res.TextsColor = Auxi_IO.Read_Color(br);
				
				long iTscId = br.ReadInt64();
				// The ID is always read so the stream stays aligned with IntoFile. When bRestoreID
				// is false, res keeps the ID it got on construction, and the ParentID check below
				// skips every comment whose stored ParentID differs from it.
				if (bRestoreID)
				{
					res.ID = iTscId;
				}
				res.ParentID = br.ReadInt64();
				res.Visible = br.ReadBoolean();
				res.Movable = br.ReadBoolean();
				res.ImmutableParams = (Immutable)br.ReadInt32();

				// 2 COMMENTS
				int iCmntNumb = br.ReadInt32();
				RectangleF rcParentComment = res.LineRect;
				CommentToRect cmnt;
				for (int i = 0; i < iCmntNumb; i++)
				{
					cmnt = CommentToRect.FromFile(frm, rcParentComment, br, bRestoreID);
					if (cmnt != null && cmnt.ParentID == res.ID && cmnt.ParentRect == res.LineRect)
					{
						res.AddComment(cmnt);
					}
				}
				return res;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Creation instance from binary file.
		/// </summary>
		public static TextScale FromFile(System.Windows.Forms.Form frm, System.IO.BinaryReader br)
        {
			return FromFile(frm, br, false);
        }
	}
}

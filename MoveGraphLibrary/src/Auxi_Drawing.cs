using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MoveGraphLibrary{

	/// <summary>
	/// Drawing helpers. Angles are in radians, counterclockwise-positive on screen.
	/// The ButtonTop_ and Draw_Logo methods are Delegate_DrawInRect targets painting a button face.
	/// </summary>
	public static class Auxi_Drawing{

		#region Button faces

		/// <summary>Vertical bands of the rainbow colours across the rectangle (face of a colour button).</summary>
		public static void ButtonTop_Rainbow(Graphics grfx, RectangleF rc){
			Color[] clrs = { Color.Red, Color.Orange, Color.Yellow, Color.LimeGreen, Color.DeepSkyBlue, Color.Blue, Color.DarkViolet };
			float w = rc.Width / clrs.Length;
			for (int i = 0; i < clrs.Length; i++){
				using (SolidBrush brush = new SolidBrush(clrs[i])){
					// Each band overlaps the next by a pixel so no seam shows between them.
					float wBand = (i < clrs.Length - 1) ? w + 1 : rc.Right - (rc.Left + i * w);
					grfx.FillRectangle(brush, rc.Left + i * w, rc.Top, wBand, rc.Height);
				}
			}
		}//ButtonTop_Rainbow

		/// <summary>The letters "Aa" in the middle of the rectangle (face of a font button).</summary>
		public static void ButtonTop_Letters(Graphics grfx, RectangleF rc){
			LettersInRect(grfx, rc, "Aa", FontStyle.Bold, SystemColors.ControlText);
		}//ButtonTop_Letters

		/// <summary>A small logo: a square and a circle overlapping, with an arrow of movement.</summary>
		public static void Draw_Logo(Graphics grfx, RectangleF rc){
			float a = Math.Min(rc.Width, rc.Height);
			if (a <= 4) return;
			PointF ptM = Auxi_Geometry.Middle(rc);
			RectangleF rcSq = new RectangleF(ptM.X - a * 0.42f, ptM.Y - a * 0.42f, a * 0.5f, a * 0.5f);
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, Color.SteelBlue))){
				grfx.FillRectangle(brush, rcSq);
			}
			FillCircle(grfx, new PointF(ptM.X + a * 0.12f, ptM.Y + a * 0.12f), a * 0.27f, Color.FromArgb(200, Color.OrangeRed));
			using (Pen pen = new Pen(Color.DarkGreen, Math.Max(1f, a / 16))){
				pen.EndCap = LineCap.ArrowAnchor;
				grfx.DrawLine(pen, ptM.X - a * 0.05f, ptM.Y + a * 0.4f, ptM.X + a * 0.4f, ptM.Y - a * 0.05f);
			}
		}//Draw_Logo

		/// <summary>A sketch of a cover: a rectangle with small circles (nodes) at its corners.</summary>
		public static void ButtonTop_CoverSketch(Graphics grfx, RectangleF rc){
			float a = Math.Min(rc.Width, rc.Height);
			float r = Math.Max(2f, a / 10);
			RectangleF rcFrame = RectangleF.Inflate(rc, -(r + 2), -(r + 2));
			if (rcFrame.Width <= 0 || rcFrame.Height <= 0) return;
			grfx.DrawRectangle(Pens.DarkGray, rcFrame.X, rcFrame.Y, rcFrame.Width, rcFrame.Height);
			foreach (PointF pt in Auxi_Geometry.Rectangle_Corners(rcFrame)){
				FillCircle(grfx, pt, r, Color.White);
				Circle(grfx, pt, r, Pens.Red);
			}
		}//ButtonTop_CoverSketch

		// The text in the middle of rc, in a serif font as big as fits.
		private static void LettersInRect(Graphics grfx, RectangleF rc, string txt, FontStyle style, Color clr){
			if (rc.Width <= 2 || rc.Height <= 2) return;
			float h = rc.Height * 0.6f;
			using (Font fnt = new Font(FontFamily.GenericSerif, h, style, GraphicsUnit.Pixel)){
				SizeF size = grfx.MeasureString(txt, fnt);
				if (size.Width <= rc.Width){
					Text(grfx, txt, fnt, 0.0, clr, Auxi_Geometry.Middle(rc), TextBasis.M);
					return;
				}
				h *= rc.Width / size.Width;
			}
			using (Font fnt = new Font(FontFamily.GenericSerif, Math.Max(1f, h), style, GraphicsUnit.Pixel)){
				Text(grfx, txt, fnt, 0.0, clr, Auxi_Geometry.Middle(rc), TextBasis.M);
			}
		}//LettersInRect

		#endregion

		#region Text

		/// <summary>
		/// Draws txt rotated by angle (radians, counterclockwise) so that its basis point is on pt;
		/// returns the rectangle around the drawn text.
		/// </summary>
		public static RectangleF Text(Graphics grfx, string txt, Font fnt, double angle, Color clr, PointF pt, TextBasis basis){
			PointF[] pts;
			Text(grfx, txt, fnt, angle, clr, pt, basis, StringAlignment.Near, out pts);
			return Auxi_Geometry.RectangleAroundPoints(pts);
		}//Text

		/// <summary>As Text, with the lines of a multi-line text aligned by align.</summary>
		public static void Text(Graphics grfx, string txt, Font fnt, double angle, Color clr, PointF pt, TextBasis basis, StringAlignment align){
			PointF[] pts;
			Text(grfx, txt, fnt, angle, clr, pt, basis, align, out pts);
		}//Text

		/// <summary>As Text; pts gets the 9 special points of the text rectangle in TextBasis order (pts[4] is the centre).</summary>
		public static void Text(Graphics grfx, string txt, Font fnt, double angle, Color clr, PointF pt, TextBasis basis, out PointF[] pts){
			Text(grfx, txt, fnt, angle, clr, pt, basis, StringAlignment.Near, out pts);
		}//Text

		private static void Text(Graphics grfx, string txt, Font fnt, double angle, Color clr, PointF pt, TextBasis basis,
		                         StringAlignment align, out PointF[] pts){
			using (StringFormat fmt = new StringFormat(StringFormatFlags.NoClip)){
				fmt.Alignment = align;
				SizeF size = grfx.MeasureString(txt, fnt, PointF.Empty, fmt);
				pts = Auxi_Geometry.StringsRectangle_SpecialPoints(size, angle, pt, basis);
				if (String.IsNullOrEmpty(txt)) return;
				// The text is drawn unrotated at (0, 0) of a frame moved to its NW corner and turned
				// there; the screen's y goes down, so a counterclockwise turn is a negative one.
				GraphicsState state = grfx.Save();
				grfx.TranslateTransform(pts[0].X, pts[0].Y);
				grfx.RotateTransform(-(float)(angle * 180 / Math.PI));
				using (SolidBrush brush = new SolidBrush(clr)){
					grfx.DrawString(txt, fnt, brush, new RectangleF(PointF.Empty, size), fmt);
				}
				grfx.Restore(state);
			}
		}//Text

		/// <summary>Text beside a control (its Bounds), at distance space from the side, centred along it.</summary>
		public static void TextToControl(Graphics grfx, Control ctrl, Side side, int space, string txt, Font fnt, Color clr){
			PointF pt;
			TextBasis basis;
			Auxi_Convert.SideAlignmentIntoPointBase(ctrl.Bounds, side, SideAlignment.Center, space, out pt, out basis);
			Text(grfx, txt, fnt, 0.0, clr, pt, basis);
		}//TextToControl

		#endregion

		#region Primitives

		/// <summary>Fills the circle of radius r around ptC.</summary>
		public static void FillCircle(Graphics grfx, PointF ptC, float r, Color clr){
			using (SolidBrush brush = new SolidBrush(clr)){
				FillCircle(grfx, ptC, r, brush);
			}
		}//FillCircle

		public static void FillCircle(Graphics grfx, PointF ptC, float r, Brush brush){
			grfx.FillEllipse(brush, ptC.X - r, ptC.Y - r, 2 * r, 2 * r);
		}//FillCircle

		/// <summary>Draws the circle of radius r around ptC.</summary>
		public static void Circle(Graphics grfx, PointF ptC, float r, Pen pen){
			grfx.DrawEllipse(pen, ptC.X - r, ptC.Y - r, 2 * r, 2 * r);
		}//Circle

		/// <summary>Fills the ring between the radii rIn and rOut around ptC.</summary>
		public static void FillRing(Graphics grfx, PointF ptC, float rIn, float rOut, Color clr){
			using (GraphicsPath path = new GraphicsPath(FillMode.Alternate))
			using (SolidBrush brush = new SolidBrush(clr)){
				path.AddEllipse(ptC.X - rOut, ptC.Y - rOut, 2 * rOut, 2 * rOut);
				if (rIn > 0)
					path.AddEllipse(ptC.X - rIn, ptC.Y - rIn, 2 * rIn, 2 * rIn);
				grfx.FillPath(brush, path);
			}
		}//FillRing

		/// <summary>Segment of the given length from pt in the direction angle.</summary>
		public static void Line(Graphics grfx, PointF pt, double angle, double length, Pen pen){
			grfx.DrawLine(pen, pt, Auxi_Geometry.PointToPoint(pt, angle, length));
		}//Line

		/// <summary>Fills a strip of half width halfWidth around the segment pt1-pt2, with round ends.</summary>
		public static void FillRoundedStrip(Graphics grfx, PointF pt1, PointF pt2, float halfWidth, Brush brush){
			using (GraphicsPath path = RoundedStripPath(pt1, pt2, halfWidth)){
				grfx.FillPath(brush, path);
			}
		}//FillRoundedStrip

		/// <summary>Outline of the strip filled by FillRoundedStrip.</summary>
		public static void RoundedStrip(Graphics grfx, PointF pt1, PointF pt2, float halfWidth, Pen pen){
			using (GraphicsPath path = RoundedStripPath(pt1, pt2, halfWidth)){
				grfx.DrawPath(pen, path);
			}
		}//RoundedStrip

		private static GraphicsPath RoundedStripPath(PointF pt1, PointF pt2, float r){
			GraphicsPath path = new GraphicsPath();
			if (r <= 0){
				path.AddLine(pt1, pt2);
				return path;
			}
			// GDI+ angles are in degrees, clockwise on screen: half circles around each end, turned
			// away from the other end.
			float dir = (float)(Math.Atan2(pt2.Y - pt1.Y, pt2.X - pt1.X) * 180 / Math.PI);
			path.AddArc(pt2.X - r, pt2.Y - r, 2 * r, 2 * r, dir - 90, 180);
			path.AddArc(pt1.X - r, pt1.Y - r, 2 * r, 2 * r, dir + 90, 180);
			path.CloseFigure();
			return path;
		}//RoundedStripPath

		/// <summary>Fills a title tab: the rectangle with its two top corners rounded by radius (the bottom joins a frame).</summary>
		public static void FillRectangle_Rounded(Graphics grfx, Brush brush, RectangleF rc, float radius){
			using (GraphicsPath path = TabPath(rc, radius)){
				path.CloseFigure();
				grfx.FillPath(brush, path);
			}
		}//FillRectangle_Rounded

		/// <summary>Left, top and right sides of the tab filled by FillRectangle_Rounded (top corners rounded).</summary>
		public static void Rectangle_Rounded_LTRsides(Graphics grfx, Pen pen, RectangleF rc, float radius){
			using (GraphicsPath path = TabPath(rc, radius)){
				grfx.DrawPath(pen, path);
			}
		}//Rectangle_Rounded_LTRsides

		// Open path from the bottom-left corner up, over the rounded top, down to the bottom-right corner.
		private static GraphicsPath TabPath(RectangleF rc, float radius){
			float r = Math.Max(0f, Math.Min(radius, Math.Min(rc.Width, rc.Height) / 2));
			GraphicsPath path = new GraphicsPath();
			path.AddLine(rc.Left, rc.Bottom, rc.Left, rc.Top + r);
			if (r > 0) path.AddArc(rc.Left, rc.Top, 2 * r, 2 * r, 180, 90);
			path.AddLine(rc.Left + r, rc.Top, rc.Right - r, rc.Top);
			if (r > 0) path.AddArc(rc.Right - 2 * r, rc.Top, 2 * r, 2 * r, 270, 90);
			path.AddLine(rc.Right, rc.Top + r, rc.Right, rc.Bottom);
			return path;
		}//TabPath

		/// <summary>Frame with rounded corners along the rectangle.</summary>
		public static void CurvedFrame(Graphics grfx, RectangleF rc, Pen pen){
			CurvedFrameWithGap(grfx, rc, pen, RectangleF.Empty);
		}//CurvedFrame

		/// <summary>Frame with rounded corners whose top side is left out between rcGap.Left and rcGap.Right (under a title).</summary>
		public static void CurvedFrameWithGap(Graphics grfx, RectangleF rcFrame, Pen pen, RectangleF rcGap){
			float r = FrameRadius(rcFrame);
			float xGapL = Math.Max(rcFrame.Left + r, rcGap.Left);
			float xGapR = Math.Min(rcFrame.Right - r, rcGap.Right);
			bool bGap = rcGap.Width > 0 && xGapL < xGapR;
			float d = 2 * r;
			using (GraphicsPath path = new GraphicsPath()){
				// Clockwise from the right end of the gap (or the top-left arc) back round to its left end.
				path.AddLine(bGap ? xGapR : rcFrame.Left + r, rcFrame.Top, rcFrame.Right - r, rcFrame.Top);
				if (r > 0) path.AddArc(rcFrame.Right - d, rcFrame.Top, d, d, 270, 90);
				path.AddLine(rcFrame.Right, rcFrame.Top + r, rcFrame.Right, rcFrame.Bottom - r);
				if (r > 0) path.AddArc(rcFrame.Right - d, rcFrame.Bottom - d, d, d, 0, 90);
				path.AddLine(rcFrame.Right - r, rcFrame.Bottom, rcFrame.Left + r, rcFrame.Bottom);
				if (r > 0) path.AddArc(rcFrame.Left, rcFrame.Bottom - d, d, d, 90, 90);
				path.AddLine(rcFrame.Left, rcFrame.Bottom - r, rcFrame.Left, rcFrame.Top + r);
				if (r > 0) path.AddArc(rcFrame.Left, rcFrame.Top, d, d, 180, 90);
				if (bGap)
					path.AddLine(rcFrame.Left + r, rcFrame.Top, xGapL, rcFrame.Top);
				else
					path.CloseFigure();
				grfx.DrawPath(pen, path);
			}
		}//CurvedFrameWithGap

		private static float FrameRadius(RectangleF rc){
			return Math.Max(0f, Math.Min(6f, Math.Min(rc.Width, rc.Height) / 4));
		}//FrameRadius

		/// <summary>Fills the polygon with a gradient: clrCenter at ptCenter, clrsSurround at the vertices.</summary>
		public static void FillChatoyantPolygon(Graphics grfx, Point ptCenter, Point[] pts, Color clrCenter, Color[] clrsSurround){
			if (pts == null || pts.Length < 3) return;
			using (PathGradientBrush brush = new PathGradientBrush(pts)){
				brush.CenterPoint = ptCenter;
				brush.CenterColor = clrCenter;
				brush.SurroundColors = clrsSurround;
				grfx.FillPolygon(brush, pts);
			}
		}//FillChatoyantPolygon

		/// <summary>A button face: filled with clrBack, framed raised, or sunken when Pushed or Checked, or flat when Flat.</summary>
		public static void Button(Graphics grfx, RectangleF rc, ButtonState state, Color clrBack){
			Rectangle rect = Rectangle.Round(rc);
			using (SolidBrush brush = new SolidBrush(clrBack)){
				grfx.FillRectangle(brush, rect);
			}
			Border3DStyle style;
			if ((state & ButtonState.Flat) != 0)
				style = Border3DStyle.Flat;
			else if ((state & (ButtonState.Pushed | ButtonState.Checked)) != 0)
				style = Border3DStyle.Sunken;
			else
				style = Border3DStyle.Raised;
			ControlPaint.DrawBorder3D(grfx, rect, style);
		}//Button

		/// <summary>
		/// A marker of full size around pt, of the shape its type names (outlined, or filled for the Filled types).
		/// </summary>
		public static void Marker(Graphics grfx, PointF pt, MarkerType type, Color clr, int size){
			float h = Math.Max(1f, size / 2f);
			using (Pen pen = new Pen(clr))
			using (SolidBrush brush = new SolidBrush(clr)){
				PointF[] poly;
				switch (type){
					case MarkerType.Cross:
						grfx.DrawLine(pen, pt.X - h, pt.Y - h, pt.X + h, pt.Y + h);
						grfx.DrawLine(pen, pt.X - h, pt.Y + h, pt.X + h, pt.Y - h);
						return;
					case MarkerType.Plus:
						grfx.DrawLine(pen, pt.X - h, pt.Y, pt.X + h, pt.Y);
						grfx.DrawLine(pen, pt.X, pt.Y - h, pt.X, pt.Y + h);
						return;
					case MarkerType.Square: case MarkerType.FilledSquare:
						poly = new PointF[] { new PointF(-h, -h), new PointF(h, -h), new PointF(h, h), new PointF(-h, h) }; break;
					case MarkerType.Diamond: case MarkerType.FilledDiamond:
						poly = new PointF[] { new PointF(0, -h), new PointF(h, 0), new PointF(0, h), new PointF(-h, 0) }; break;
					case MarkerType.Triangle: case MarkerType.FilledTriangle:
						poly = new PointF[] { new PointF(0, -h), new PointF(h, h), new PointF(-h, h) }; break;
					case MarkerType.TriangleDown: case MarkerType.FilledTriangleDown:
						poly = new PointF[] { new PointF(-h, -h), new PointF(h, -h), new PointF(0, h) }; break;
					case MarkerType.FilledCircle:
						FillCircle(grfx, pt, h, brush);
						return;
					default:
						Circle(grfx, pt, h, pen);
						return;
				}
				for (int k = 0; k < poly.Length; k++)
					poly[k] = new PointF(pt.X + poly[k].X, pt.Y + poly[k].Y);
				if (type.ToString().StartsWith("Filled")) grfx.FillPolygon(brush, poly);
				else grfx.DrawPolygon(pen, poly);
			}
		}//Marker

		/// <summary>
		/// The image scaled to fit into rc with its proportions kept, placed by alignHor (Left, Center, Right)
		/// and alignVer (Left = top, Center, Right = bottom).
		/// </summary>
		public static void ShowImage(Graphics grfx, Image img, RectangleF rc, SideAlignment alignHor, SideAlignment alignVer){
			if (img == null || rc.Width <= 0 || rc.Height <= 0 || img.Width <= 0 || img.Height <= 0) return;
			float scale = Math.Min(rc.Width / img.Width, rc.Height / img.Height);
			float w = img.Width * scale;
			float h = img.Height * scale;
			grfx.DrawImage(img, rc.Left + (rc.Width - w) * AlignCoef(alignHor), rc.Top + (rc.Height - h) * AlignCoef(alignVer), w, h);
		}//ShowImage

		private static float AlignCoef(SideAlignment align){
			switch (align){
				case SideAlignment.Left: return 0f;
				case SideAlignment.Right: return 1f;
				default: return 0.5f;
			}
		}//AlignCoef

		/// <summary>Border of rc and the lines between its nRows x nCols equal cells.</summary>
		public static void Cells(Graphics grfx, RectangleF rc, int nRows, int nCols, Pen pen){
			grfx.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
			for (int i = 1; i < nRows; i++){
				float y = rc.Top + rc.Height * i / nRows;
				grfx.DrawLine(pen, rc.Left, y, rc.Right, y);
			}
			for (int j = 1; j < nCols; j++){
				float x = rc.Left + rc.Width * j / nCols;
				grfx.DrawLine(pen, x, rc.Top, x, rc.Bottom);
			}
		}//Cells

		/// <summary>Grid lines across rc every dx and dy from its left and top sides.</summary>
		public static void Grid(Graphics grfx, Rectangle rc, float dx, float dy, Pen pen){
			Grid(grfx, rc, dx, dy, pen, false, null);
		}//Grid

		/// <summary>Grid lines across rc every dx and dy; with bShowNumbers each line is labelled with its coordinate.</summary>
		public static void Grid(Graphics grfx, Rectangle rc, float dx, float dy, Pen pen, bool bShowNumbers, Font fnt){
			bool bNumbers = bShowNumbers && fnt != null;
			if (dx > 0){
				for (float x = rc.Left + dx; x < rc.Right; x += dx){
					grfx.DrawLine(pen, x, rc.Top, x, rc.Bottom);
					if (bNumbers)
						Text(grfx, x.ToString("0.##"), fnt, 0.0, pen.Color, new PointF(x + 2, rc.Top + 2), TextBasis.NW);
				}
			}
			if (dy > 0){
				for (float y = rc.Top + dy; y < rc.Bottom; y += dy){
					grfx.DrawLine(pen, rc.Left, y, rc.Right, y);
					if (bNumbers)
						Text(grfx, y.ToString("0.##"), fnt, 0.0, pen.Color, new PointF(rc.Left + 2, y + 2), TextBasis.NW);
				}
			}
		}//Grid

		/// <summary>
		/// Five strips with a sample line each, DashStyle 0..4 (Solid .. DashDotDot). LineDir.Hor: horizontal lines
		/// stacked top to bottom; LineDir.Ver: vertical lines side by side. With bMarkSelected strip iSelected is lit.
		/// </summary>
		public static void LineStyles(Graphics grfx, Rectangle rc, int iSelected, bool bMarkSelected, LineDir dir){
			StyleStrips(grfx, rc, 5, bMarkSelected ? iSelected : -1, dir);
		}//LineStyles

		/// <summary>
		/// As LineStyles with a sixth, empty strip meaning "no line": lit instead of iSelected when bLineShown is false.
		/// </summary>
		public static void LineStyles_WithEmptyPosition(Graphics grfx, Rectangle rc, int iSelected, bool bLineShown, LineDir dir){
			StyleStrips(grfx, rc, 6, bLineShown ? iSelected : 5, dir);
		}//LineStyles_WithEmptyPosition

		private static void StyleStrips(Graphics grfx, Rectangle rc, int nStrips, int iMarked, LineDir dir){
			bool bHor = dir == LineDir.Hor;
			// Whole-pixel strips, as Auxi_Geometry.StripOfPointInRectangle counts them for the mouse.
			int step = (bHor ? rc.Height : rc.Width) / nStrips;
			using (Pen pen = new Pen(Color.Black)){
				for (int i = 0; i < nStrips; i++){
					RectangleF rcStrip = bHor ? new RectangleF(rc.Left, rc.Top + i * step, rc.Width, step)
					                          : new RectangleF(rc.Left + i * step, rc.Top, step, rc.Height);
					if (i == iMarked)
						grfx.FillRectangle(Brushes.White, RectangleF.Inflate(rcStrip, bHor ? -2 : -1, bHor ? -1 : -2));
					if (i < 5){
						pen.DashStyle = (DashStyle)i;
						float c = bHor ? rcStrip.Top + step / 2f : rcStrip.Left + step / 2f;
						if (bHor)
							grfx.DrawLine(pen, rc.Left + 2, c, rc.Right - 2, c);
						else
							grfx.DrawLine(pen, c, rc.Top + 2, c, rc.Bottom - 2);
					}
				}
			}
		}//StyleStrips

		#endregion

		#region XY curves (plots)
		// The four doubles are the scale end values: left, right, top, bottom. A point with a NaN or
		// infinite value is not used, so a curve shows a gap there; segments are filtered by segloc.

		public static void XYcurve(Graphics grfx, RectangleF area, MarkedLine line, double xL, double xR, double yT, double yB,
		                           double[] fx, double[] fy, int nDots, SegmentLocation segloc){
			// nDots below 2 means all points; it is never more than the shorter array.
			int n = Math.Min(fx.Length, fy.Length);
			if (nDots >= 2) n = Math.Min(n, nDots);
			XYdraw(grfx, area, line.Type != MarkedLineType.Markers ? line.Pen : null,
			       line.Type != MarkedLineType.PureLine ? line.Marker : null, xL, xR, yT, yB, fx, fy, n, segloc);
		}//XYcurve

		public static void XYcurve(Graphics grfx, RectangleF area, MarkedLine line, double xL, double xR, double yT, double yB,
		                           System.Collections.Generic.List<double> fx, System.Collections.Generic.List<double> fy, int nDots, SegmentLocation segloc){
			XYcurve(grfx, area, line, xL, xR, yT, yB, fx.ToArray(), fy.ToArray(), nDots, segloc);
		}//XYcurve

		public static void XYcurve(Graphics grfx, RectangleF area, Pen pen, double xL, double xR, double yT, double yB,
		                           double[] xs, double[] ys, SegmentLocation segloc){
			XYdraw(grfx, area, pen, null, xL, xR, yT, yB, xs, ys, Math.Min(xs.Length, ys.Length), segloc);
		}//XYcurve

		public static void XYpolyline(Graphics grfx, RectangleF area, Pen pen, double xL, double xR, double yT, double yB,
		                              double[] xs, double[] ys, SegmentLocation segloc){
			XYcurve(grfx, area, pen, xL, xR, yT, yB, xs, ys, segloc);
		}//XYpolyline

		public static void XYcurve_each_X_point(Graphics grfx, RectangleF area, Pen pen, double xL, double xR, double yT, double yB,
		                                        Delegate_DblOfDbl fy, SegmentLocation segloc){
			XYeachX(grfx, area, pen, xL, xR, yT, yB, x => fy(x), segloc);
		}//XYcurve_each_X_point

		public static void XYcurve_each_X_point(Graphics grfx, RectangleF area, Pen pen, double xL, double xR, double yT, double yB,
		                                        Delegate_DblOfArray fy, double[] prms, SegmentLocation segloc){
			XYeachX(grfx, area, pen, xL, xR, yT, yB, x => fy(x, prms), segloc);
		}//XYcurve_each_X_point

		public static void XYcurve_each_X_point(Graphics grfx, RectangleF area, Pen pen, double xL, double xR, double yT, double yB,
		                                        System.Collections.Generic.List<Elem> polish, SegmentLocation segloc){
			XYeachX(grfx, area, pen, xL, xR, yT, yB, x => { double y = double.NaN; FunctionInterpreter.Calculate(polish, x, ref y); return y; }, segloc);
		}//XYcurve_each_X_point

		// One value for every pixel column of the area.
		private static void XYeachX(Graphics grfx, RectangleF area, Pen pen, double xL, double xR, double yT, double yB,
		                            Func<double, double> fy, SegmentLocation segloc){
			int n = Math.Max(2, (int)area.Width + 1);
			double[] xs = new double[n], ys = new double[n];
			for (int i = 0; i < n; i++){
				xs[i] = Auxi_Geometry.CoorToVal_Linear(area.Left, area.Right, xL, xR, area.Left + i);
				ys[i] = fy(xs[i]);
			}
			XYdraw(grfx, area, pen, null, xL, xR, yT, yB, xs, ys, n, segloc);
		}//XYeachX

		private static void XYdraw(Graphics grfx, RectangleF area, Pen pen, Marker marker, double xL, double xR, double yT, double yB,
		                           double[] xs, double[] ys, int n, SegmentLocation segloc){
			if (n < 2 && marker == null) return;
			PointF[] pts = new PointF[n];
			bool[] ok = new bool[n];
			for (int i = 0; i < n; i++){
				ok[i] = !(double.IsNaN(xs[i]) || double.IsInfinity(xs[i]) || double.IsNaN(ys[i]) || double.IsInfinity(ys[i]));
				if (ok[i]){
					// Bounded screen values still leave the area in the right direction before clipping.
					pts[i] = new PointF(Math.Min(Math.Max(-9000f, Auxi_Geometry.ValToCoor_Linear(area.Left, area.Right, xL, xR, xs[i])), 10000f),
					                    Math.Min(Math.Max(-9000f, Auxi_Geometry.ValToCoor_Linear(area.Top, area.Bottom, yT, yB, ys[i])), 10000f));
				}
			}
			Region clipOld = grfx.Clip;
			grfx.SetClip(area, CombineMode.Intersect);
			if (pen != null){
				for (int i = 0; i < n - 1; i++){
					if (!ok[i] || !ok[i + 1]) continue;
					bool in1 = area.Contains(pts[i]), in2 = area.Contains(pts[i + 1]);
					if ((segloc == SegmentLocation.Fully_Inside && !(in1 && in2)) ||
					    (segloc == SegmentLocation.Partly_Inside && !(in1 || in2)))
						continue;
					grfx.DrawLine(pen, pts[i], pts[i + 1]);
				}
			}
			if (marker != null){
				for (int i = 0; i < n; i++)
					if (ok[i]) marker.Draw(grfx, pts[i]);
			}
			grfx.Clip = clipOld;
		}//XYdraw

		#endregion
	}
}

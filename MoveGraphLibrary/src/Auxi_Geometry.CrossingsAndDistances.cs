using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    public static partial class Auxi_Geometry
    {
        // Angles are in radians, counterclockwise-positive on screen (see Angle), except where a
        // parameter name ends in _Deg.

        #region Points and middles

        /// <summary>
        /// The point at distance dist from pt in the direction angle.
        /// </summary>
        public static PointF PointToPoint(PointF pt, double angle, double dist)
        {
            return new PointF(Convert.ToSingle(pt.X + dist * Math.Cos(angle)),
                              Convert.ToSingle(pt.Y - dist * Math.Sin(angle)));
        }

        public static Point PointToPoint(Point pt, double angle, double dist)
        {
            return Point.Round(PointToPoint((PointF)pt, angle, dist));
        }

        public static PointF Middle(PointF pt0, PointF pt1)
        {
            return new PointF((pt0.X + pt1.X) / 2, (pt0.Y + pt1.Y) / 2);
        }

        public static Point Middle(Point pt0, Point pt1)
        {
            return new Point((pt0.X + pt1.X) / 2, (pt0.Y + pt1.Y) / 2);
        }

        public static PointF Middle(RectangleF rc)
        {
            return new PointF((rc.Left + rc.Right) / 2, (rc.Top + rc.Bottom) / 2);
        }

        public static Point Middle(Rectangle rc)
        {
            return new Point((rc.Left + rc.Right) / 2, (rc.Top + rc.Bottom) / 2);
        }

        /// <summary>
        /// Integer form of Rectangle_BasicPoint; halves are truncated as in Middle(Rectangle).
        /// </summary>
        public static Point Rectangle_BasicPoint(Rectangle rc, RectBasis basis)
        {
            return Point.Truncate(Rectangle_BasicPoint((RectangleF)rc, basis));
        }

        #endregion

        #region Nearest points and distances

        /// <summary>
        /// The point of segment AB nearest to pt (the foot of the perpendicular, clamped to the ends).
        /// </summary>
        public static PointF Segment_NearestPoint(PointF pt, PointF ptA, PointF ptB)
        {
            double dx = ptB.X - ptA.X, dy = ptB.Y - ptA.Y;
            double len2 = dx * dx + dy * dy;
            if (len2 == 0)
            {
                return ptA;
            }
            double t = Math.Min(1, Math.Max(0, ((pt.X - ptA.X) * dx + (pt.Y - ptA.Y) * dy) / len2));
            return new PointF(Convert.ToSingle(ptA.X + t * dx), Convert.ToSingle(ptA.Y + t * dy));
        }

        /// <summary>
        /// The point of the polyline nearest to pt. An empty list returns pt.
        /// </summary>
        public static PointF Polyline_NearestPoint(PointF pt, List<PointF> poly)
        {
            double dist, coef;
            int iSegment;
            return Polyline_NearestPoint(pt, poly, out dist, out iSegment, out coef);
        }

        /// <summary>
        /// The point of the polyline nearest to pt, its distance, the segment (from point iSegment to
        /// iSegment + 1) and the position along that segment from 0 to 1.
        /// </summary>
        public static PointF Polyline_NearestPoint(PointF pt, List<PointF> poly,
                                                   out double dist, out int iSegment, out double coef)
        {
            dist = 0;
            iSegment = 0;
            coef = 0;
            if (poly == null || poly.Count == 0)
            {
                return pt;
            }
            PointF ptNearest = poly[0];
            dist = Distance(pt, ptNearest);
            for (int i = 0; i < poly.Count - 1; i++)
            {
                PointF ptSeg = Segment_NearestPoint(pt, poly[i], poly[i + 1]);
                double d = Distance(pt, ptSeg);
                if (d < dist)
                {
                    dist = d;
                    ptNearest = ptSeg;
                    iSegment = i;
                    double len = Distance(poly[i], poly[i + 1]);
                    coef = (len > 0) ? Distance(poly[i], ptSeg) / len : 0;
                }
            }
            return ptNearest;
        }

        /// <summary>
        /// Distance from pt to the infinite line through ptA and ptB.
        /// </summary>
        public static double Distance_PointLine(PointF pt, PointF ptA, PointF ptB)
        {
            PointF ptFoot;
            return Distance_PointLine(pt, ptA, ptB, out ptFoot);
        }

        /// <summary>
        /// Distance from pt to the infinite line through ptA and ptB, with the foot of the
        /// perpendicular. When ptA equals ptB, the foot is ptA.
        /// </summary>
        public static double Distance_PointLine(PointF pt, PointF ptA, PointF ptB, out PointF ptFoot)
        {
            double dx = ptB.X - ptA.X, dy = ptB.Y - ptA.Y;
            double len2 = dx * dx + dy * dy;
            double t = (len2 == 0) ? 0 : ((pt.X - ptA.X) * dx + (pt.Y - ptA.Y) * dy) / len2;
            ptFoot = new PointF(Convert.ToSingle(ptA.X + t * dx), Convert.ToSingle(ptA.Y + t * dy));
            return Distance(pt, ptFoot);
        }

        public static double Distance_PointSegment(PointF pt, PointF ptA, PointF ptB)
        {
            return Distance(pt, Segment_NearestPoint(pt, ptA, ptB));
        }

        /// <summary>
        /// Shortest distance from pt to the polyline; a closed one also has the segment from the
        /// last point back to the first.
        /// </summary>
        public static double Distance_PointPolyline(PointF pt, PointF[] poly, bool bClosed)
        {
            List<PointF> pts = bClosed ? ClosedPolyline(poly) : new List<PointF>(poly);
            double dist;
            int iSegment;
            double coef;
            Polyline_NearestPoint(pt, pts, out dist, out iSegment, out coef);
            return dist;
        }

        /// <summary>
        /// Shortest distance between two segments; 0 when they cross.
        /// </summary>
        public static double Distance_TwoSegments(PointF ptA0, PointF ptA1, PointF ptB0, PointF ptB1)
        {
            PointF ptCross;
            if (Crossing_Segments(ptA0, ptA1, ptB0, ptB1, out ptCross))
            {
                return 0;
            }
            return Math.Min(Math.Min(Distance_PointSegment(ptA0, ptB0, ptB1), Distance_PointSegment(ptA1, ptB0, ptB1)),
                            Math.Min(Distance_PointSegment(ptB0, ptA0, ptA1), Distance_PointSegment(ptB1, ptA0, ptA1)));
        }

        #endregion

        #region Angles

        /// <summary>
        /// Signed angle at o from ray o-a to ray o-b, counterclockwise positive, in (-π, π].
        /// </summary>
        public static double Angle_AOB(PointF ptA, PointF ptO, PointF ptB)
        {
            return Auxi_Common.LimitedRadian(Angle(ptO, ptB) - Angle(ptO, ptA));
        }

        /// <summary>
        /// Direction of the bisector of angle AOB, pointing between the two rays.
        /// </summary>
        public static double Bisector(PointF ptA, PointF ptO, PointF ptB)
        {
            return Auxi_Common.LimitedRadian(Angle(ptO, ptA) + Angle_AOB(ptA, ptO, ptB) / 2);
        }

        /// <summary>
        /// Unsigned angle at vertex between the rays to ptA and ptB, from 0 to π.
        /// </summary>
        public static double AngleBetweenLines(PointF ptA, PointF ptVertex, PointF ptB)
        {
            return Math.Abs(Angle_AOB(ptA, ptVertex, ptB));
        }

        /// <summary>
        /// True when p and q are on the same side of the line through l0 and l1 (or on it).
        /// </summary>
        public static bool SameSideOfLine(PointF l0, PointF l1, PointF p, PointF q)
        {
            double cp = ((double)l1.X - l0.X) * ((double)p.Y - l0.Y) - ((double)l1.Y - l0.Y) * ((double)p.X - l0.X);
            double cq = ((double)l1.X - l0.X) * ((double)q.Y - l0.Y) - ((double)l1.Y - l0.Y) * ((double)q.X - l0.X);
            return cp * cq >= 0;
        }

        public static bool SameSideOfLine(Point l0, Point l1, Point p, Point q)
        {
            return SameSideOfLine((PointF)l0, (PointF)l1, (PointF)p, (PointF)q);
        }

        /// <summary>
        /// Is the direction angle on the arc that starts at angleStart and sweeps angleArc
        /// (negative = clockwise)?
        /// </summary>
        private static bool AngleOnArc(double angle, double angleStart, double angleArc)
        {
            if (Math.Abs(angleArc) >= 2 * Math.PI)
            {
                return true;
            }
            double span = ArcAngle(angleStart, angle, CircularDirection.Counterclockwise);
            return (angleArc >= 0) ? span <= angleArc : (span == 0 || span - 2 * Math.PI >= angleArc);
        }

        #endregion

        #region Circles, rings and arcs

        /// <summary>
        /// Position of pt relative to a circle: inside, the fraction d/r of the radius; outside,
        /// the distance beyond the circle (at least 1). PointByCircleCoefficient is the inverse.
        /// </summary>
        public static double CircleCoefficientForPoint(PointF ptC, float radius, PointF pt)
        {
            double dist = Distance(ptC, pt);
            if (dist <= radius)
            {
                return (radius > 0) ? dist / radius : 0;
            }
            return Math.Max(1.0, dist - radius);
        }

        /// <summary>
        /// Coefficient up to 1: fraction of the radius; above 1: distance beyond the circle.
        /// </summary>
        public static PointF PointByCircleCoefficient(PointF ptC, float radius, double angle, double coef)
        {
            double dist = (coef <= 1) ? coef * radius : radius + coef;
            return PointToPoint(ptC, angle, dist);
        }

        /// <summary>
        /// Coefficient in [-1, 0): inside the inner radius (-1 at the centre); [0, 1]: across the
        /// ring; above 1: distance beyond the outer radius.
        /// </summary>
        public static PointF PointByRingCoefficient(PointF ptC, float rInner, float rOuter, double angle, double coef)
        {
            double dist;
            if (coef < 0)
            {
                dist = rInner * (1 + coef);
            }
            else if (coef <= 1)
            {
                dist = rInner + coef * (rOuter - rInner);
            }
            else
            {
                dist = rOuter + coef;
            }
            return PointToPoint(ptC, angle, dist);
        }

        /// <summary>
        /// Bounding rectangle of a circular arc (the curve only, not the centre).
        /// </summary>
        public static RectangleF RectangleAroundArc(PointF ptC, float radius, double angleHead, double angleArc)
        {
            List<PointF> pts = new List<PointF>();
            pts.Add(PointToPoint(ptC, angleHead, radius));
            pts.Add(PointToPoint(ptC, angleHead + angleArc, radius));
            for (int i = 0; i < 4; i++)
            {
                double angle = i * Math.PI / 2;
                if (AngleOnArc(angle, angleHead, angleArc))
                {
                    pts.Add(PointToPoint(ptC, angle, radius));
                }
            }
            return RectangleAroundPoints(pts.ToArray());
        }

        /// <summary>
        /// Distance from pt to an arc given in degrees. ptOnCircle is the projection of pt onto the
        /// whole circle; ptNearest is the nearest point of the arc, and place tells whether it is
        /// one of the arc's ends or inside the arc.
        /// </summary>
        public static double Distance_PointArc(PointF pt, PointF ptC, float radius, double angleHead_Deg, double angleRange_Deg,
                                               out PointF ptOnCircle, out PointOfSegment place, out PointF ptNearest)
        {
            double angleHead = Auxi_Convert.DegreeToRadian(angleHead_Deg);
            double angleRange = Auxi_Convert.DegreeToRadian(angleRange_Deg);
            double angle = (pt == ptC) ? angleHead : Angle(ptC, pt);
            ptOnCircle = PointToPoint(ptC, angle, radius);
            if (AngleOnArc(angle, angleHead, angleRange))
            {
                place = PointOfSegment.Inner;
                ptNearest = ptOnCircle;
            }
            else
            {
                PointF ptStart = PointToPoint(ptC, angleHead, radius);
                PointF ptEnd = PointToPoint(ptC, angleHead + angleRange, radius);
                if (Distance(pt, ptStart) <= Distance(pt, ptEnd))
                {
                    place = PointOfSegment.Start;
                    ptNearest = ptStart;
                }
                else
                {
                    place = PointOfSegment.End;
                    ptNearest = ptEnd;
                }
            }
            return Distance(pt, ptNearest);
        }

        /// <summary>
        /// Crossings of segment AB with an arc (radians), ordered from ptA.
        /// </summary>
        private static List<PointF> SegmentArcCrossings(PointF ptA, PointF ptB, PointF ptC, double radius,
                                                        double angleStart, double angleArc)
        {
            List<PointF> result = new List<PointF>();
            int nCross;
            PointF pt0, pt1;
            if (ptA == ptB || !Crossing_LineCircle(ptA, ptB, ptC, radius, out nCross, out pt0, out pt1))
            {
                return result;
            }
            double dx = ptB.X - ptA.X, dy = ptB.Y - ptA.Y;
            double len2 = dx * dx + dy * dy;
            // Crossing_LineCircle puts the crossing nearer ptA first, so the order is kept.
            PointF[] pts = (nCross == 1) ? new PointF[] { pt0 } : new PointF[] { pt0, pt1 };
            foreach (PointF pt in pts)
            {
                double t = ((pt.X - ptA.X) * dx + (pt.Y - ptA.Y) * dy) / len2;
                if (t >= -1e-6 && t <= 1 + 1e-6 && AngleOnArc(Angle(ptC, pt), angleStart, angleArc))
                {
                    result.Add(pt);
                }
            }
            return result;
        }

        /// <summary>
        /// Crossings of the ray segment ptStart-ptEnd with an arc given in degrees, in the order met
        /// along the ray. A crossing within 1 pixel of ptStart is skipped, so a ray leaving the arc
        /// does not find its own start again. Missing crossings are (0, 0).
        /// </summary>
        public static void RayArc_CrossingsInOrder(PointF ptStart, PointF ptEnd, PointF ptCenter, double radius,
                                                   double angleStart_Deg, double angleArc_Deg,
                                                   out int nCrossings, out PointF pt0, out PointF pt1)
        {
            List<PointF> pts = SegmentArcCrossings(ptStart, ptEnd, ptCenter, radius,
                                                   Auxi_Convert.DegreeToRadian(angleStart_Deg),
                                                   Auxi_Convert.DegreeToRadian(angleArc_Deg));
            pts.RemoveAll(pt => Distance(ptStart, pt) <= 1);
            nCrossings = pts.Count;
            pt0 = (pts.Count > 0) ? pts[0] : new PointF(0, 0);
            pt1 = (pts.Count > 1) ? pts[1] : new PointF(0, 0);
        }

        /// <summary>
        /// Does the polyline cross the arc (angles in degrees)? ptCross is the first crossing found.
        /// </summary>
        public static bool Crossing_PolylineArcline(PointF[] poly, PointF ptC, double radius,
                                                    double angleHead_Deg, double angleArc_Deg, out PointF ptCross)
        {
            double angleHead = Auxi_Convert.DegreeToRadian(angleHead_Deg);
            double angleArc = Auxi_Convert.DegreeToRadian(angleArc_Deg);
            for (int i = 0; i < poly.Length - 1; i++)
            {
                List<PointF> pts = SegmentArcCrossings(poly[i], poly[i + 1], ptC, radius, angleHead, angleArc);
                if (pts.Count > 0)
                {
                    ptCross = pts[0];
                    return true;
                }
            }
            ptCross = new PointF(0, 0);
            return false;
        }

        #endregion

        #region Polylines

        /// <summary>
        /// Does any segment of one polyline cross any segment of the other? ptCross is the first
        /// crossing found.
        /// </summary>
        public static bool Crossing_Polylines(PointF[] ptsA, PointF[] ptsB, out PointF ptCross)
        {
            for (int i = 0; i < ptsA.Length - 1; i++)
            {
                for (int j = 0; j < ptsB.Length - 1; j++)
                {
                    if (Crossing_Segments(ptsA[i], ptsA[i + 1], ptsB[j], ptsB[j + 1], out ptCross))
                    {
                        return true;
                    }
                }
            }
            ptCross = new PointF(0, 0);
            return false;
        }

        #endregion

        #region Rectangles

        /// <summary>
        /// The smallest rectangle around the points; Empty for no points.
        /// </summary>
        public static RectangleF RectangleAroundPoints(PointF[] pts)
        {
            if (pts == null || pts.Length == 0)
            {
                return RectangleF.Empty;
            }
            float left = pts[0].X, right = pts[0].X, top = pts[0].Y, bottom = pts[0].Y;
            foreach (PointF pt in pts)
            {
                left = Math.Min(left, pt.X);
                right = Math.Max(right, pt.X);
                top = Math.Min(top, pt.Y);
                bottom = Math.Max(bottom, pt.Y);
            }
            return RectangleF.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// Sets the movement limit from rc. An empty rectangle means no limit.
        /// </summary>
        public static AccessType LimitationByRectangle(RectangleF rc, out RectangleF rcLimit)
        {
            if (rc == RectangleF.Empty || rc.Width == 0 || rc.Height == 0)
            {
                rcLimit = RectangleF.Empty;
                return AccessType.Free;
            }
            rcLimit = RectangleF.FromLTRB(Math.Min(rc.Left, rc.Right), Math.Min(rc.Top, rc.Bottom),
                                          Math.Max(rc.Left, rc.Right), Math.Max(rc.Top, rc.Bottom));
            return AccessType.Inside;
        }

        /// <summary>
        /// Index (0 to nStrips - 1) of the strip that holds pt. LineDir.Hor: horizontal strips
        /// stacked from the top; LineDir.Ver: vertical strips from the left. The strip size is the
        /// integer division of the side, as in the drawing of line styles.
        /// </summary>
        public static int StripOfPointInRectangle(Rectangle rc, int nStrips, LineDir dir, Point pt)
        {
            nStrips = Math.Max(1, nStrips);
            int step, offset;
            if (dir == LineDir.Hor)
            {
                step = rc.Height / nStrips;
                offset = pt.Y - rc.Top;
            }
            else
            {
                step = rc.Width / nStrips;
                offset = pt.X - rc.Left;
            }
            if (step <= 0)
            {
                return 0;
            }
            return Math.Min(nStrips - 1, Math.Max(0, offset / step));
        }

        /// <summary>
        /// Row and column of the cell that holds pt when rc is split into nRows by nCols equal cells.
        /// </summary>
        public static void CellOfPointInRectangle(Rectangle rc, int nRows, int nCols, Point pt, out int iRow, out int iCol)
        {
            nRows = Math.Max(1, nRows);
            nCols = Math.Max(1, nCols);
            iRow = (rc.Height > 0) ? (pt.Y - rc.Top) * nRows / rc.Height : 0;
            iCol = (rc.Width > 0) ? (pt.X - rc.Left) * nCols / rc.Width : 0;
            iRow = Math.Min(nRows - 1, Math.Max(0, iRow));
            iCol = Math.Min(nCols - 1, Math.Max(0, iCol));
        }

        /// <summary>
        /// Where the ray from the centre of rc through pt leaves rc. pt at the centre gives the centre.
        /// </summary>
        public static PointF Crossing_RectangleCentralRay(RectangleF rc, PointF pt)
        {
            PointF ptC = Middle(rc);
            double dx = pt.X - ptC.X, dy = pt.Y - ptC.Y;
            if (dx == 0 && dy == 0)
            {
                return ptC;
            }
            double tx = (dx != 0) ? rc.Width / 2 / Math.Abs(dx) : double.MaxValue;
            double ty = (dy != 0) ? rc.Height / 2 / Math.Abs(dy) : double.MaxValue;
            double t = Math.Min(tx, ty);
            return new PointF(Convert.ToSingle(ptC.X + t * dx), Convert.ToSingle(ptC.Y + t * dy));
        }

        /// <summary>
        /// The point on the central ray towards ptTo at distance dist beyond the border of rc
        /// (a negative dist is inside rc).
        /// </summary>
        public static PointF Rectangle_PointOnCentralRay(RectangleF rc, PointF ptTo, float dist)
        {
            return PointToPoint(Crossing_RectangleCentralRay(rc, ptTo), Angle(Middle(rc), ptTo), dist);
        }

        /// <summary>
        /// A rectangle of the given size placed beside rc on side with a gap of space. On W and E
        /// sides the alignment Left/Center/Right means top/middle/bottom; on N and S sides it means
        /// left/centre/right.
        /// </summary>
        public static RectangleF RectangleToRectangle(RectangleF rc, Side side, SideAlignment alignment, float space, SizeF size)
        {
            float x, y;
            if (side == Side.W || side == Side.E)
            {
                x = (side == Side.W) ? rc.Left - space - size.Width : rc.Right + space;
                y = (alignment == SideAlignment.Left) ? rc.Top
                  : (alignment == SideAlignment.Right) ? rc.Bottom - size.Height
                  : (rc.Top + rc.Bottom - size.Height) / 2;
            }
            else
            {
                y = (side == Side.N) ? rc.Top - space - size.Height : rc.Bottom + space;
                x = (alignment == SideAlignment.Left) ? rc.Left
                  : (alignment == SideAlignment.Right) ? rc.Right - size.Width
                  : (rc.Left + rc.Right - size.Width) / 2;
            }
            return new RectangleF(x, y, size.Width, size.Height);
        }

        /// <summary>
        /// A rectangle of the given size centred beside rc on side with a gap of space.
        /// </summary>
        public static Rectangle RectangleToRectangleSide(Rectangle rc, Side side, Size size, int space)
        {
            return Rectangle.Truncate(RectangleToRectangle(rc, side, SideAlignment.Center, space, size));
        }

        /// <summary>
        /// Crossings of segment AB with the border of rc, ordered from ptA; a corner hit counts once.
        /// </summary>
        public static List<PointF> Crossing_SegmentRectangle(RectangleF rc, PointF ptA, PointF ptB)
        {
            List<PointF> result = new List<PointF>();
            float[] xs = { rc.Left, rc.Right };
            float[] ys = { rc.Top, rc.Bottom };
            foreach (float x in xs)
            {
                if (ptA.X != ptB.X && (ptA.X - x) * (ptB.X - x) <= 0)
                {
                    float y = ptA.Y + (ptB.Y - ptA.Y) * (x - ptA.X) / (ptB.X - ptA.X);
                    if (rc.Top <= y && y <= rc.Bottom)
                        result.Add(new PointF(x, y));
                }
            }
            foreach (float y in ys)
            {
                if (ptA.Y != ptB.Y && (ptA.Y - y) * (ptB.Y - y) <= 0)
                {
                    float x = ptA.X + (ptB.X - ptA.X) * (y - ptA.Y) / (ptB.Y - ptA.Y);
                    if (rc.Left <= x && x <= rc.Right && !result.Contains(new PointF(x, y)))
                        result.Add(new PointF(x, y));
                }
            }
            result.Sort((p, q) => Distance(ptA, p).CompareTo(Distance(ptA, q)));
            return result;
        }

        /// <summary>
        /// ptInside is pt moved to the nearest point of rc (pt itself when it is inside).
        /// </summary>
        public static void Point_MoveIntoRectangle(PointF pt, RectangleF rc, out PointF ptInside)
        {
            ptInside = new PointF(Math.Min(rc.Right, Math.Max(rc.Left, pt.X)),
                                  Math.Min(rc.Bottom, Math.Max(rc.Top, pt.Y)));
        }

        /// <summary>
        /// Prepares the resizing of a rectangle by one of its corners or sides. corners are LT, RT,
        /// RB, LB. For a corner, ptNearest is that corner and rcForPressedMouse is the area where
        /// the corner may go while the size stays in range. For a side, ptNearest is the point of
        /// the side nearest ptMouse, and the side may move along the segment from ptEndIn (minimum
        /// size) to ptEndOut (maximum size).
        /// </summary>
        public static void Rectangle_BorderPress(PointF ptMouse, RectBorderPart part, PointF[] corners, RectRange range,
                                                 out PointF ptNearest, out PointF ptEndIn, out PointF ptEndOut,
                                                 out RectangleF rcForPressedMouse)
        {
            float left = corners[0].X, top = corners[0].Y, right = corners[2].X, bottom = corners[2].Y;
            float minW = range.MinWidth, maxW = range.MaxWidth, minH = range.MinHeight, maxH = range.MaxHeight;
            int iPart = (int)part;
            ptNearest = ptEndIn = ptEndOut = ptMouse;
            rcForPressedMouse = RectangleF.Empty;
            if (iPart < 4)
            {
                ptNearest = corners[iPart];
                // The opposite corner stays, so the moving corner keeps within [min, max] of it.
                bool bLeft = (iPart == 0 || iPart == 3);
                bool bTop = (iPart == 0 || iPart == 1);
                float l = bLeft ? right - maxW : left + minW;
                float r = bLeft ? right - minW : left + maxW;
                float t = bTop ? bottom - maxH : top + minH;
                float b = bTop ? bottom - minH : top + maxH;
                rcForPressedMouse = RectangleF.FromLTRB(l, t, r, b);
                ptEndIn = ptEndOut = ptNearest;
                return;
            }
            switch (iPart)
            {
                case 4:     // left
                    ptNearest = new PointF(left, Math.Min(bottom, Math.Max(top, ptMouse.Y)));
                    ptEndIn = new PointF(right - minW, ptNearest.Y);
                    ptEndOut = new PointF(right - maxW, ptNearest.Y);
                    break;
                case 5:     // right
                    ptNearest = new PointF(right, Math.Min(bottom, Math.Max(top, ptMouse.Y)));
                    ptEndIn = new PointF(left + minW, ptNearest.Y);
                    ptEndOut = new PointF(left + maxW, ptNearest.Y);
                    break;
                case 6:     // top
                    ptNearest = new PointF(Math.Min(right, Math.Max(left, ptMouse.X)), top);
                    ptEndIn = new PointF(ptNearest.X, bottom - minH);
                    ptEndOut = new PointF(ptNearest.X, bottom - maxH);
                    break;
                default:    // bottom
                    ptNearest = new PointF(Math.Min(right, Math.Max(left, ptMouse.X)), bottom);
                    ptEndIn = new PointF(ptNearest.X, top + minH);
                    ptEndOut = new PointF(ptNearest.X, top + maxH);
                    break;
            }
        }

        /// <summary>
        /// After corners[corner] has moved, its two neighbours follow so the four corners (LT, RT,
        /// RB, LB) stay an axis-parallel rectangle.
        /// </summary>
        public static void Rectangle_AdjustToCornerMove(RectBorderPart corner, PointF[] corners)
        {
            int i = (int)corner;
            // The neighbour across the vertical side (0-3, 1-2) takes X, the one across the
            // horizontal side (0-1, 2-3) takes Y.
            corners[3 - i].X = corners[i].X;
            corners[i ^ 1].Y = corners[i].Y;
        }

        /// <summary>
        /// Moves the side (Left, Right, Top or Bottom) of the rectangle (corners LT, RT, RB, LB) to
        /// the X or Y of ptNew.
        /// </summary>
        public static void Rectangle_AdjustToSideMove(RectBorderPart side, PointF ptNew, PointF[] corners)
        {
            switch ((int)side)
            {
                case 4: corners[0].X = corners[3].X = ptNew.X; break;
                case 5: corners[1].X = corners[2].X = ptNew.X; break;
                case 6: corners[0].Y = corners[1].Y = ptNew.Y; break;
                case 7: corners[2].Y = corners[3].Y = ptNew.Y; break;
            }
        }

        #endregion

        #region Text geometry

        /// <summary>
        /// The nine special points (in TextBasis order NW, N, NE, W, M, E, SW, S, SE) of a text
        /// rectangle of the given size, turned by angle, whose basis point is pt.
        /// </summary>
        public static PointF[] StringsRectangle_SpecialPoints(SizeF size, double angle, PointF pt, TextBasis basis)
        {
            return StringsRectangle_SpecialPoints(size.Width, size.Height, angle, pt, basis);
        }

        public static PointF[] StringsRectangle_SpecialPoints(float width, float height, double angle, PointF pt, TextBasis basis)
        {
            int iBasis = (int)basis;
            // The text's own "down" direction is angle - π/2.
            PointF ptNW = PointToPoint(PointToPoint(pt, angle, -(iBasis % 3) * width / 2), angle - Math.PI / 2, -(iBasis / 3) * height / 2);
            PointF[] pts = new PointF[9];
            for (int i = 0; i < 9; i++)
            {
                pts[i] = PointToPoint(PointToPoint(ptNW, angle, (i % 3) * width / 2), angle - Math.PI / 2, (i / 3) * height / 2);
            }
            return pts;
        }

        /// <summary>
        /// The corners of the text rectangle in the order NW, NE, SE, SW.
        /// </summary>
        public static PointF[] StringsRectangle_Corners(float width, float height, double angle, PointF pt, TextBasis basis)
        {
            PointF[] pts = StringsRectangle_SpecialPoints(width, height, angle, pt, basis);
            return new PointF[] { pts[0], pts[2], pts[8], pts[6] };
        }

        /// <summary>
        /// The measured size rounded up to whole pixels.
        /// </summary>
        public static Size String_RoundMeasure(Form frm, string str, Font fnt)
        {
            return Size.Ceiling(String_Measure(frm, str, fnt));
        }

        public static Size String_RoundMeasure(Form frm, string str)
        {
            return Size.Ceiling(String_Measure(frm, str));
        }

        public static Size[] Strings_RoundMeasure(Form frm, string[] strs, Font fnt)
        {
            SizeF[] sizes = Strings_Measure(frm, strs, fnt);
            Size[] result = new Size[sizes.Length];
            for (int i = 0; i < sizes.Length; i++)
            {
                result[i] = Size.Ceiling(sizes[i]);
            }
            return result;
        }

        /// <summary>
        /// Size of the widest string and its index; an empty array gives an empty size.
        /// </summary>
        public static SizeF Strings_MeasureLongest(Form frm, string[] strs, Font fnt, out int iLongest)
        {
            SizeF[] sizes = Strings_Measure(frm, strs, fnt, out iLongest);
            return (sizes.Length > 0) ? sizes[iLongest] : SizeF.Empty;
        }

        #endregion
    }
}

/*
 * Geometry and layout helpers for screen drawing. They cover which angular sector a point falls
 * in, regular and fan-shaped polygon vertices, strip and rectangle corners, and square centres
 * packed along a rectangle. They also map values to screen coordinates and back, pick and count
 * axis tick steps, and measure text with a Graphics taken from a form or tab page. Angles use the
 * screen convention: Y is subtracted (or the atan2 result negated), so a positive angle turns
 * counterclockwise on screen. Many methods are thin aliases of a sibling overload, so behaviour
 * lives in one place. AutoStep relies on TicksInRange, and DistributedValuesInRange uses it to
 * place values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MoveGraphLibrary
{
    public static partial class Auxi_Geometry
    {

        /// <summary>
        /// Returns the index of the sector containing pt, where sector i spans sweep[i] radians
        /// after the previous one, starting at angle. Example: angle 0, sweep {π/2, π/2, π} builds
        /// bounds {0, π/2, π, 2π}, so a point at 3π/4 gives 1. Points past the last bound fall into
        /// the last sector. An empty sweep returns -1.
        /// </summary>
        public static int SectorOfPoint(PointF center, double angle, double[] sweep, PointF pt)
        {
            // The direction of the whole set comes from the sign of the first non-zero sweep; if
            // every sweep is zero it stays counterclockwise.
            Rotation rot = Rotation.Counterclock;
            int half = sweep.Length;
            double ang_pt = Auxi_Geometry.Angle(center, pt);
            int i = 0;
            for (i = 0; i < half; i = i + 1)
            {
                if (sweep[i] != 0)
                {
                    if (sweep[i] < 0)
                    {
                        rot = Rotation.Clockwise;
                    }
                    break;
                }
            }
            // Holds half+1 cumulative bounds: array[0] is the start angle and array[j+1] =
            // array[j] + sweep[j].
            double[] array = new double[half + 1];
            if (rot == Rotation.Counterclock)
            {
                // The start is moved by 2π so it is non-negative for counterclockwise sweeps. The
                // point angle is then raised by whole turns until it is not below the start, so
                // both are compared on the same turn.
                if (angle < 0)
                {
                    array[0] = angle + 6.283185307179586;
                }
                else
                {
                    array[0] = angle;
                }
                for (int j = 0; j < half; j++)
                {
                    array[j + 1] = array[j] + sweep[j];
                }
                while (ang_pt < array[0])
                {
                    ang_pt += 6.283185307179586;
                }
                i = 0;
                // Stops at the first bound above the point's angle; if none is above, i ends as
                // half and is clamped below.
                while (i < half)
                {
                    if (ang_pt < array[i + 1])
                    {
                        break;
                    }
                    i++;
                }
            }
            else
            {
                // The clockwise case mirrors the other branch: the start is made non-positive, the
                // bounds decrease, and the point angle is lowered until it is not above the start.
                if (angle > 0)
                {
                    array[0] = angle - 6.283185307179586;
                }
                else
                {
                    array[0] = angle;
                }
                for (int k = 0; k < half; k++)
                {
                    array[k + 1] = array[k] + sweep[k];
                }
                while (ang_pt > array[0])
                {
                    ang_pt -= 6.283185307179586;
                }
                i = 0;
                while (i < half)
                {
                    if (ang_pt > array[i + 1])
                    {
                        break;
                    }
                    i++;
                }
            }
            // Maps the past-the-end index to the last sector; with an empty sweep this gives -1.
            i = Math.Min(i, half - 1);
            return i;
        }

        /// <summary>
        /// Alias of RegularPolygon_Vertices for integer points.
        /// </summary>
        public static Point[] RegularPolygon(Point ptCenter, int nRadius, int nVertices, double fAngle)
        {
            return RegularPolygon_Vertices(ptCenter, nRadius, nVertices, fAngle);
        }

        public static PointF[] RegularPolygon(PointF ptCenter, double nRadius, int nVertices, double fAngle)
        {
            return RegularPolygon_Vertices(ptCenter, nRadius, nVertices, fAngle);
        }

        /// <summary>
        /// Vertex i lies at angle fAngle + 2πi/nVertices on a circle of nRadius, with each offset
        /// rounded by Convert.ToInt32. Returns null when fewer than three vertices or a
        /// non-positive radius are asked for. Example: centre (100,100), radius 10, 4 vertices,
        /// angle 0 gives (110,100), (100,90), (90,100), (100,110).
        /// </summary>
        public static Point[] RegularPolygon_Vertices(Point ptCenter, int nRadius, int nVertices, double fAngle)
        {
            if (nVertices <= 2 || nRadius <= 0) return null;
            Point[] array = new Point[nVertices];
            for (int i = 0; i < nVertices; i++)
            {
                // Y is subtracted so that growing angles turn counterclockwise on a screen whose Y
                // axis points down.
                array[i] = new Point(ptCenter.X + Convert.ToInt32((double)nRadius * Math.Cos(fAngle + 6.283185307179586 * (double)i / (double)nVertices)), ptCenter.Y - Convert.ToInt32((double)nRadius * Math.Sin(fAngle + 6.283185307179586 * (double)i / (double)nVertices)));
            }
            return array;
        }

        /// <summary>
        /// Same layout as the integer overload, but with float coordinates and no rounding.
        /// </summary>
        public static PointF[] RegularPolygon_Vertices(PointF ptCenter, double radius, int nVertices, double fAngle)
        {
            if (nVertices <= 2 || radius <= 0.0) return null;
            PointF[] array = new PointF[nVertices];
            for (int i = 0; i < nVertices; i++)
            {
                array[i] = new PointF(ptCenter.X + Convert.ToSingle(radius * Math.Cos(fAngle + 6.283185307179586 * (double)i / (double)nVertices)), ptCenter.Y - Convert.ToSingle(radius * Math.Sin(fAngle + 6.283185307179586 * (double)i / (double)nVertices)));
            }
            return array;
        }

        /// <summary>
        /// Returns nVertices+1 points. The last is computed at fAngle + 2π, so it repeats the first
        /// vertex (up to float rounding) and the outline closes when drawn as a polyline.
        /// </summary>
        public static PointF[] RegularPolygon_Border(PointF ptCenter, double radius, int nVertices, double fAngle)
        {
            if (nVertices <= 2 || radius <= 0.0) return null;
            PointF[] array = new PointF[nVertices + 1];
            for (int i = 0; i <= nVertices; i++)
            {
                array[i] = new PointF(ptCenter.X + Convert.ToSingle(radius * Math.Cos(fAngle + 6.283185307179586 * (double)i / (double)nVertices)), ptCenter.Y - Convert.ToSingle(radius * Math.Sin(fAngle + 6.283185307179586 * (double)i / (double)nVertices)));
            }
            return array;
        }

        public static void RegularPolygon(PointF ptCenter, double radius, int nVertices, double fAngle, ref List<PointF> pts)
        {
            RegularPolygon_Vertices(ptCenter, radius, nVertices, fAngle, ref pts);
        }

        /// <summary>
        /// Fills the caller's list instead of allocating an array. The list is cleared first, so
        /// invalid input leaves it empty rather than null. The list itself must not be null.
        /// </summary>
        public static void RegularPolygon_Vertices(PointF ptCenter, double radius, int nVertices, double fAngle, ref List<PointF> pts)
        {
            pts.Clear();
            if (nVertices > 2 && radius > 0.0)
            {
                for (int i = 0; i < nVertices; i++)
                {
                    double ang = fAngle + 6.283185307179586 * (double)i / (double)nVertices;
                    pts.Add(new PointF(ptCenter.X + Convert.ToSingle(radius * Math.Cos(ang)), ptCenter.Y - Convert.ToSingle(radius * Math.Sin(ang))));
                }
            }
        }

        /// <summary>
        /// Returns the two vertices of the side whose angular slot, counted from angle in steps of
        /// 2π/nVertices, contains angleLook. Example: 4 vertices, angle 0, angleLook π/4 gives
        /// (π/4+2π)/(π/2) = 4.5, which truncates to 4, and 4 % 4 = 0, so the side from vertex 0 to
        /// vertex 1. It needs nVertices &gt; 2 and radius &gt; 0, or the vertex array is null.
        /// </summary>
        public static void RegularPolygonSegment(PointF pt, float radius, int nVertices, double angle, double angleLook, out PointF pt0, out PointF pt1)
        {
            // Adding a full turn keeps the quotient positive when angleLook lies slightly below
            // angle, so Math.Truncate rounds toward the right slot before the modulo.
            angleLook += 6.283185307179586;
            double unitAngle = 6.283185307179586 / (double)nVertices;
            int i = Convert.ToInt32(Math.Truncate((angleLook - angle) / unitAngle)) % nVertices;
            PointF[] array = RegularPolygon(pt, (double)radius, nVertices, angle);
            pt0 = array[i];
            pt1 = array[(i + 1) % nVertices];
        }

        /// <summary>
        /// Picks on each polygon the side lying in the direction of the other polygon's centre,
        /// using the same slot formula as RegularPolygonSegment. It returns the distance between
        /// those two sides as computed by Distance_TwoSegments.
        /// </summary>
        public static double Distance_RegularPolygons(PointF pt_0, float radius_0, int nVertices_0, double angle_0, PointF pt_1, float radius_1, int nVertices_1, double angle_1)
        {
            double unitAngle_0 = 6.283185307179586 / (double)nVertices_0;
            double unitAngle_2 = 6.283185307179586 / (double)nVertices_1;
            double rad = Angle(pt_0, pt_1) + 6.283185307179586;
            double rad2 = Angle(pt_1, pt_0) + 6.283185307179586;
            int iSide_0 = Convert.ToInt32(Math.Truncate((rad - angle_0) / unitAngle_0)) % nVertices_0;
            int iSide_1 = Convert.ToInt32(Math.Truncate((rad2 - angle_1) / unitAngle_2)) % nVertices_1;
            PointF[] array = RegularPolygon(pt_0, Convert.ToDouble(radius_0), nVertices_0, angle_0);
            PointF[] array2 = RegularPolygon(pt_1, Convert.ToDouble(radius_1), nVertices_1, angle_1);
            return Distance_TwoSegments(array[iSide_0], array[(iSide_0 + 1) % nVertices_0], array2[iSide_1], array2[(iSide_1 + 1) % nVertices_1]);
        }

        /// <summary>
        /// Builds a fan-shaped polygon. Vertices 0 to n-2 step by 150°/(n-2) from fAngle, and their
        /// distance from the anchor grows linearly from distMin to 3·distMin. The anchor itself
        /// closes the shape as the last vertex. Example: n = 4 and distMin 20 give points at 20, 40
        /// and 60 at fAngle, +75° and +150°, then the anchor.
        /// </summary>
        public static PointF[] ConvexPolygon(PointF ptAnchor, double distMin, int nVertices, double fAngle)
        {
            // Clamping keeps at least a triangle and a minimum reach of 10, and n ≥ 3 also keeps
            // the division by n-2 valid.
            distMin = Math.Max(distMin, 10.0);
            nVertices = Math.Max(nVertices, 3);
            double angleStep = Auxi_Convert.DegreeToRadian(150.0 / (double)(nVertices - 2));
            PointF[] array = new PointF[nVertices];
            array[0] = PointToPoint(ptAnchor, fAngle, distMin);
            for (int i = 1; i <= nVertices - 2; i++)
            {
                array[i] = PointToPoint(ptAnchor, fAngle + (double)i * angleStep, distMin + distMin * 2.0 * (double)i / (double)(nVertices - 2));
            }
            array[nVertices - 1] = ptAnchor;
            return array;
        }

        /// <summary>
        /// Returns the four corners of a band of half-width half around segment pt0–pt1. The order
        /// is pt0 and pt1 offset to one side, then pt1 and pt0 offset to the other, so the corners
        /// run around the band.
        /// </summary>
        public static Point[] CornersOfStrip(Point pt0, Point pt1, int half)
        {
            Point[] array = new Point[4];
            // atan2 is negated to turn the downward screen Y into the counterclockwise angle
            // convention that PointToPoint is given here.
            double angle = 0.0 - Math.Atan2((double)(pt1.Y - pt0.Y), (double)(pt1.X - pt0.X));
            array[0] = PointToPoint(pt0, Auxi_Common.LimitedRadian(angle + 1.5707963267948966), (double)half);
            array[1] = PointToPoint(pt1, Auxi_Common.LimitedRadian(angle + 1.5707963267948966), (double)half);
            array[2] = PointToPoint(pt1, Auxi_Common.LimitedRadian(angle - 1.5707963267948966), (double)half);
            array[3] = PointToPoint(pt0, Auxi_Common.LimitedRadian(angle - 1.5707963267948966), (double)half);
            return array;
        }

        /// <summary>
        /// Float version of the strip corners, with the same corner order.
        /// </summary>
        public static PointF[] CornersOfStrip(PointF pt0, PointF pt1, float half)
        {
            PointF[] array = new PointF[4];
            double angle = 0.0 - Math.Atan2((double)(pt1.Y - pt0.Y), (double)(pt1.X - pt0.X));
            array[0] = PointToPoint(pt0, Auxi_Common.LimitedRadian(angle + 1.5707963267948966), (double)half);
            array[1] = PointToPoint(pt1, Auxi_Common.LimitedRadian(angle + 1.5707963267948966), (double)half);
            array[2] = PointToPoint(pt1, Auxi_Common.LimitedRadian(angle - 1.5707963267948966), (double)half);
            array[3] = PointToPoint(pt0, Auxi_Common.LimitedRadian(angle - 1.5707963267948966), (double)half);
            return array;
        }

        /// <summary>
        /// Corners run top-left, top-right, bottom-right, bottom-left, which is clockwise on
        /// screen.
        /// </summary>
        public static PointF[] CornersOfRectangle(Rectangle rc)
        {
            PointF[] array = new PointF[4];
            array[0] = new PointF((float)rc.Left, (float)rc.Top);
            array[1] = new PointF((float)rc.Right, (float)rc.Top);
            array[2] = new PointF((float)rc.Right, (float)rc.Bottom);
            array[3] = new PointF((float)rc.Left, (float)rc.Bottom);
            return array;
        }

        public static PointF[] Rectangle_Corners(RectangleF rc)
        {
            PointF[] array = new PointF[4];
            array[0] = new PointF(rc.Left, rc.Top);
            array[1] = new PointF(rc.Right, rc.Top);
            array[2] = new PointF(rc.Right, rc.Bottom);
            array[3] = new PointF(rc.Left, rc.Bottom);
            return array;
        }

        public static PointF[] Rectangle_Corners(float cxL, float cyT, float cxR, float cyB)
        {
            PointF[] array = new PointF[4];
            array[0] = new PointF(cxL, cyT);
            array[1] = new PointF(cxR, cyT);
            array[2] = new PointF(cxR, cyB);
            array[3] = new PointF(cxL, cyB);
            return array;
        }

        public static PointF[] CornersOfRectangle(RectangleF rc)
        {
            return Rectangle_Corners(rc);
        }

        /// <summary>
        /// Five points: the four corners plus the top-left again, so a polyline draws a closed
        /// frame.
        /// </summary>
        public static List<PointF> Rectangle_Border(RectangleF rc)
        {
            List<PointF> list = new List<PointF>();
            list.Add(new PointF(rc.Left, rc.Top));
            list.Add(new PointF(rc.Right, rc.Top));
            list.Add(new PointF(rc.Right, rc.Bottom));
            list.Add(new PointF(rc.Left, rc.Bottom));
            list.Add(new PointF(rc.Left, rc.Top));
            return list;
        }

        public static List<PointF> BorderOfRectangle(RectangleF rc)
        {
            return Rectangle_Border(rc);
        }

        /// <summary>
        /// Copies the points and appends the first one again unless the last already equals it. pts
        /// must hold at least one point.
        /// </summary>
        public static List<PointF> ClosedPolyline(PointF[] pts)
        {
            List<PointF> list = new List<PointF>();
            for (int i = 0; i < pts.Length; i++)
            {
                list.Add(new PointF(pts[i].X, pts[i].Y));
            }
            if (pts[0] != pts[pts.Length - 1])
            {
                list.Add(new PointF(pts[0].X, pts[0].Y));
            }
            return list;
        }

        /// <summary>
        /// Array version of ClosedPolyline. When the input is already closed, the final slot is
        /// overwritten with a copy of the first point, which equals the point it replaces.
        /// </summary>
        public static PointF[] ClosedLoop(PointF[] pts)
        {
            int nPts = pts.Length;
            int nLoop;
            if (pts[0] != pts[pts.Length - 1])
            {
                nLoop = nPts + 1;
            }
            else
            {
                nLoop = nPts;
            }
            PointF[] array = new PointF[nLoop];
            for (int i = 0; i < nPts; i++)
            {
                array[i] = new PointF(pts[i].X, pts[i].Y);
            }
            array[nLoop - 1] = new PointF(pts[0].X, pts[0].Y);
            return array;
        }

        /// <summary>
        /// Corners of a rectangle centred on ptM with the given half sizes, in the same clockwise
        /// order as CornersOfRectangle.
        /// </summary>
        public static Point[] CornersOfRectangleAround(Point ptM, int half_W, int half_H)
        {
            Point[] array = new Point[4];
            array[0] = new Point(ptM.X - half_W, ptM.Y - half_H);
            array[1] = new Point(ptM.X + half_W, ptM.Y - half_H);
            array[2] = new Point(ptM.X + half_W, ptM.Y + half_H);
            array[3] = new Point(ptM.X - half_W, ptM.Y + half_H);
            return array;
        }

        public static PointF[] CornersOfRectangleAround(PointF ptM, int half_W, int half_H)
        {
            PointF[] array = new PointF[4];
            array[0] = new PointF(ptM.X - half_W, ptM.Y - half_H);
            array[1] = new PointF(ptM.X + half_W, ptM.Y - half_H);
            array[2] = new PointF(ptM.X + half_W, ptM.Y + half_H);
            array[3] = new PointF(ptM.X - half_W, ptM.Y + half_H);
            return array;
        }

        /// <summary>
        /// Places two squares with side min(width, height) at the two ends of the longer side and
        /// returns their centres. Example: 100×40 at (0,0) gives side 40 and centres (20,20) and
        /// (79,20). Right and Bottom are exclusive, hence the -1. The squares overlap when the long
        /// side is under twice the short one.
        /// </summary>
        public static Point[] TwoSquaresOnRectangle(Rectangle rc, out int nSquareSide)
        {
            nSquareSide = Math.Min(rc.Width, rc.Height);
            int halfSide = nSquareSide / 2;
            if (rc.Width >= rc.Height)
            {
                return new Point[]
                {
                    new Point(rc.Left + halfSide, rc.Top + halfSide),
                    new Point(rc.Right - 1 - halfSide, rc.Top + halfSide)
                };
            }
            return new Point[]
            {
                new Point(rc.Left + halfSide, rc.Top + halfSide),
                new Point(rc.Left + halfSide, rc.Bottom - 1 - halfSide)
            };
        }

        /// <summary>
        /// Covers the long side with squares and returns their centres. The side is rounded up to
        /// even, and the count is ceil(long/side), but at least 2. Example: 100×30 gives side 30
        /// and 4 squares centred at x 15, 45, 75 and 84. The last square is pinned to the far edge,
        /// so it may overlap the one before it.
        /// </summary>
        public static Point[] ManySquaresOnRectangle(Rectangle rc, out int nSquareSide)
        {
            nSquareSide = Math.Min(rc.Width, rc.Height);
            if (nSquareSide % 2 != 0)
            {
                nSquareSide = nSquareSide + 1;
            }
            int longSide = Math.Max(rc.Width, rc.Height);
            int nSquares = longSide / nSquareSide;
            if (longSide > nSquareSide * nSquares)
            {
                nSquares = nSquares + 1;
            }
            nSquares = Math.Max(nSquares, 2);
            Point[] array = new Point[nSquares];
            int halfSide = nSquareSide / 2;
            int cx = rc.Left + halfSide;
            int cy = rc.Top + halfSide;
            if (rc.Width >= rc.Height)
            {
                for (int i = 0; i < nSquares - 1; i++)
                {
                    array[i] = new Point(cx + i * nSquareSide, cy);
                }
                array[nSquares - 1] = new Point(rc.Right - 1 - halfSide, cy);
            }
            else
            {
                for (int j = 0; j < nSquares - 1; j++)
                {
                    array[j] = new Point(cx, cy + j * nSquareSide);
                }
                array[nSquares - 1] = new Point(cx, rc.Bottom - 1 - halfSide);
            }
            return array;
        }

        /// <summary>
        /// Linear map from value range fValLT..fValRB onto coordinates coorLT..coorRB. Example:
        /// coordinates 0..200 for values 0..10 put 2.5 at 50. Equal value ends divide by zero and
        /// give a non-finite double.
        /// </summary>
        public static float ValToCoor_Linear(float coorLT, float coorRB, double fValLT, double fValRB, double fVal)
        {
            return coorLT + Convert.ToSingle((double)(coorRB - coorLT) * ((fVal - fValLT) / (fValRB - fValLT)));
        }

        public static float ValToCoor_Linear(float coorLT, float coorRB, double[] fRange, double fVal)
        {
            return coorLT + Convert.ToSingle((double)(coorRB - coorLT) * ((fVal - fRange[0]) / (fRange[1] - fRange[0])));
        }

        /// <summary>
        /// When the two points share X or Y, that coordinate is copied as is and only the other is
        /// interpolated.
        /// </summary>
        public static PointF ValToCoor_Linear(PointF ptLT, PointF ptRB, double fValLT, double fValRB, double fVal)
        {
            if (ptLT.X == ptRB.X)
            {
                return new PointF(ptLT.X, ValToCoor_Linear(ptLT.Y, ptRB.Y, fValLT, fValRB, fVal));
            }
            if (ptLT.Y == ptRB.Y)
            {
                return new PointF(ValToCoor_Linear(ptLT.X, ptRB.X, fValLT, fValRB, fVal), ptLT.Y);
            }
            return new PointF(ValToCoor_Linear(ptLT.X, ptRB.X, fValLT, fValRB, fVal), ValToCoor_Linear(ptLT.Y, ptRB.Y, fValLT, fValRB, fVal));
        }

        /// <summary>
        /// Inverse of ValToCoor_Linear. Example: coordinates 0..200, values 0..10, coordinate 50
        /// gives 2.5. A zero-length coordinate span returns fValLT instead of dividing by zero.
        /// </summary>
        public static double CoorToVal_Linear(float coorLT, float coorRB, double fValLT, double fValRB, float coor)
        {
            if (coorLT != coorRB)
            {
                return fValLT + (fValRB - fValLT) * (double)(coor - coorLT) / (double)(coorRB - coorLT);
            }
            return fValLT;
        }

        public static double CoorToVal_Linear(float coorLT, float coorRB, double[] fRange, float coor)
        {
            if (coorLT != coorRB)
            {
                return fRange[0] + (fRange[1] - fRange[0]) * (double)(coor - coorLT) / (double)(coorRB - coorLT);
            }
            return fRange[0];
        }

        /// <summary>
        /// A coefficient in [0,1] is a fraction of the way from nLT to nRB. Below 0 it is a rounded
        /// pixel offset before nLT; above 1 the rounded coefficient itself is added to nRB. Example
        /// with 10..110: 0.25 gives 35, -5 gives 5, 3 gives 113.
        /// </summary>
        public static int CoorByCoefficient(int nLT, int nRB, double coef)
        {
            int result;
            if (coef < 0.0)
            {
                result = nLT + Convert.ToInt32(coef);
            }
            else if (coef > 1.0)
            {
                result = nRB + Convert.ToInt32(coef);
            }
            else
            {
                result = nLT + Convert.ToInt32(coef * (double)(nRB - nLT));
            }
            return result;
        }

        /// <summary>
        /// Same as the integer overload, except that above 1 the offset past fRB is coef-1. Example
        /// with 10..110: 3 gives 112. This matches the float CoefficientByCoor, which encodes
        /// points beyond fMax as offset+1.
        /// </summary>
        public static float CoorByCoefficient(float fLT, float fRB, double coef)
        {
            double val;
            if (coef < 0.0)
            {
                val = (double)fLT + coef;
            }
            else if (coef > 1.0)
            {
                val = (double)fRB + (coef - 1.0);
            }
            else
            {
                val = (double)fLT + coef * (double)(fRB - fLT);
            }
            return Convert.ToSingle(val);
        }

        /// <summary>
        /// Applies CoorByCoefficient to X against Left/Right and to Y against Top/Bottom.
        /// </summary>
        public static Point LocationByCoefficients(Rectangle rc, double xCoef, double yCoef)
        {
            return new Point(CoorByCoefficient(rc.Left, rc.Right, xCoef), CoorByCoefficient(rc.Top, rc.Bottom, yCoef));
        }

        public static PointF LocationByCoefficients(RectangleF rc, double xCoef, double yCoef)
        {
            return new PointF(CoorByCoefficient(rc.Left, rc.Right, xCoef), CoorByCoefficient(rc.Top, rc.Bottom, yCoef));
        }

        public static Point LocationByCoefficients(Rectangle rc, PairCoef coefs)
        {
            return new Point(CoorByCoefficient(rc.Left, rc.Right, coefs.Xcoef), CoorByCoefficient(rc.Top, rc.Bottom, coefs.Ycoef));
        }

        public static PointF LocationByCoefficients(RectangleF rc, PairCoef coefs)
        {
            return new PointF(CoorByCoefficient(rc.Left, rc.Right, coefs.Xcoef), CoorByCoefficient(rc.Top, rc.Bottom, coefs.Ycoef));
        }

        /// <summary>
        /// Inverse of CoorByCoefficient(int). At or before nMin it returns the non-positive offset;
        /// past nMax it returns the offset; in between it returns the fraction. The middle branch
        /// runs only when nMin &lt; nVal ≤ nMax, so its divisor is never zero.
        /// </summary>
        public static double CoefficientByCoor(int nMin, int nMax, int nVal)
        {
            double result;
            if (nVal <= nMin)
            {
                result = (double)(nVal - nMin);
            }
            else if (nMax < nVal)
            {
                result = (double)(nVal - nMax);
            }
            else
            {
                result = (double)(nVal - nMin) / Convert.ToDouble(nMax - nMin);
            }
            return result;
        }

        public static double CoefficientByCoor(float fMin, float fMax, float fVal)
        {
            double result;
            if (fVal <= fMin)
            {
                result = (double)(fVal - fMin);
            }
            else if (fMax < fVal)
            {
                // The +1 keeps a point just past fMax above 1, so it stays in the "beyond" branch
                // of CoorByCoefficient(float), which subtracts 1 again.
                result = (double)(fVal - fMax + 1f);
            }
            else
            {
                result = (double)(fVal - fMin) / (double)(fMax - fMin);
            }
            return result;
        }

        /// <summary>
        /// Converts a point to X and Y coefficients of the rectangle, the reverse of
        /// LocationByCoefficients.
        /// </summary>
        public static void CoefficientsByLocation(Rectangle rc, Point pt, out double xCoef, out double yCoef)
        {
            xCoef = CoefficientByCoor(rc.Left, rc.Right, pt.X);
            yCoef = CoefficientByCoor(rc.Top, rc.Bottom, pt.Y);
        }

        public static void CoefficientsByLocation(RectangleF rc, PointF pt, out double xCoef, out double yCoef)
        {
            xCoef = CoefficientByCoor(rc.Left, rc.Right, pt.X);
            yCoef = CoefficientByCoor(rc.Top, rc.Bottom, pt.Y);
        }

        public static PairCoef CoefficientsByLocation(Rectangle rc, Point pt)
        {
            return new PairCoef(CoefficientByCoor(rc.Left, rc.Right, pt.X), CoefficientByCoor(rc.Top, rc.Bottom, pt.Y));
        }

        public static PairCoef CoefficientsByLocation(RectangleF rc, PointF pt)
        {
            return new PairCoef(CoefficientByCoor(rc.Left, rc.Right, pt.X), CoefficientByCoor(rc.Top, rc.Bottom, pt.Y));
        }

        /// <summary>
        /// Chooses a tick step for the range. It tries 12 candidates per decade for two decades
        /// (5u, 2.5u, then 10u down to 1u) and returns the first with at least nMinTicks ticks,
        /// unless a later one has strictly fewer ticks while still meeting the minimum. If none
        /// reaches nMinTicks, the first candidate, 5·10^powMax, is returned.
        /// </summary>
        public static double AutoStep(double fLT, double fRB, bool bAdjustLT, bool bAdjustRB, int nMinTicks)
        {
            double range = Math.Abs(fRB - fLT);
            double lg = Math.Log10(range);
            int power = (int)Math.Floor(lg);
            // An exact power of ten lowers the decade by one. Example: range 100 gives lg 2, power
            // 2 and powMax 1, so the candidates are 50, 25, 100, 90 … 10, then 5, 2.5, 10 … 1.
            int correction = ((lg == (double)power) ? 1 : 0);
            int powMax;
            // Asking for more than 11 ticks starts one decade lower so that enough fine steps are
            // available.
            if (nMinTicks <= 11)
            {
                powMax = power - correction;
            }
            else
            {
                powMax = power - correction - 1;
            }
            // 24 = 2 decades × (5u, 2.5u and the ten multiples 10u to 1u), matching the fill loop.
            double[] steps = new double[24];
            int[] ticks = new int[24];
            int index = 0;
            for (int i = powMax; i >= powMax - 1; i--)
            {
                double unit = Math.Pow(10.0, (double)i);
                double step = 5.0 * unit;
                double tickLT = fLT;
                // tickLT is reset before each call because TicksInRange writes its first tick back
                // through the ref argument.
                ticks[index] = TicksInRange(fLT, fRB, bAdjustLT, bAdjustRB, step, ref tickLT);
                steps[index] = step;
                index++;
                step = 2.5 * unit;
                tickLT = fLT;
                ticks[index] = TicksInRange(fLT, fRB, bAdjustLT, bAdjustRB, step, ref tickLT);
                steps[index] = step;
                index++;
                int k = 10;
                while (k >= 1)
                {
                    step = (double)k * unit;
                    tickLT = fLT;
                    ticks[index] = TicksInRange(fLT, fRB, bAdjustLT, bAdjustRB, step, ref tickLT);
                    steps[index] = step;
                    index++;
                    k--;
                }
            }
            int iBest = 0;
            int nBest = 0;
            for (int j = 0; j < 24; j++)
            {
                if (ticks[j] >= nMinTicks)
                {
                    iBest = j;
                    nBest = ticks[j];
                    break;
                }
            }
            // Ties keep the earlier, and so larger or preferred, candidate, since only a strictly
            // smaller count replaces it.
            for (int j = iBest + 1; j < 24; j++)
            {
                if (nMinTicks <= ticks[j] && ticks[j] < nBest)
                {
                    iBest = j;
                    nBest = ticks[j];
                }
            }
            return steps[iBest];
        }

        /// <summary>
        /// Counts multiples of fStep from fLT toward fRB, in either direction, and writes the first
        /// tick to g_fTickLT. Example: 3..17 with step 5 and no adjustment gives ticks 5, 10, 15,
        /// so it returns 3 with first tick 5. If the first multiple falls outside the range, it
        /// returns 0.
        /// </summary>
        public static int TicksInRange(double fLT, double fRB, bool bAdjustLT, bool bAdjustRB, double fStep, ref double g_fTickLT)
        {
            double stepBack;
            double stepForward;
            if (fLT < fRB)
            {
                stepBack = 0.0 - fStep;
                stepForward = fStep;
            }
            else
            {
                stepBack = fStep;
                stepForward = 0.0 - fStep;
            }
            double tick;
            // The first tick is the multiple of fStep nearest fLT in the direction of travel:
            // ceiling for a rising range, floor for a falling one.
            if (stepForward > 0.0)
            {
                tick = Math.Ceiling(fLT / fStep) * fStep;
            }
            else
            {
                tick = Math.Floor(fLT / fStep) * fStep;
            }
            int nTicks;
            if (Auxi_Common.ValueInRange(tick, fLT, fRB, ValueInRangeMask.INCLUDE_BOTH))
            {
                while (Auxi_Common.ValueInRange(tick + stepBack, fLT, fRB, ValueInRangeMask.INCLUDE_BOTH))
                {
                    tick += stepBack;
                }
                // With bAdjustLT, the first tick moves one step outward and the local fLT follows
                // it, so the widened range still counts that tick. The caller's fLT is not
                // changed.
                if (bAdjustLT && tick != fLT)
                {
                    tick += stepBack;
                    fLT = tick;
                }
                double tickRB = tick;
                for (nTicks = 1; Auxi_Common.ValueInRange(tickRB + stepForward, fLT, fRB, ValueInRangeMask.INCLUDE_BOTH); nTicks++)
                {
                    tickRB += stepForward;
                }
                // With bAdjustRB, one extra tick is counted beyond the last tick inside the range.
                // fRB is only a local copy.
                if (bAdjustRB && tickRB != fRB)
                {
                    fRB = tickRB + stepForward;
                    nTicks++;
                }
            }
            else
            {
                nTicks = 0;
            }
            g_fTickLT = tick;
            return nTicks;
        }

        /// <summary>
        /// Returns the tick values for the range. TicksInRange supplies the count and the first
        /// tick without adjusting either end, and the first tick replaces the fTickLT passed in.
        /// The step is negated for a falling range so the values run from fLT toward fRB.
        /// </summary>
        public static double[] DistributedValuesInRange(double fLT, double fRB, double fStep, double fTickLT)
        {
            int nTicks = TicksInRange(fLT, fRB, false, false, fStep, ref fTickLT);
            double[] array = new double[nTicks];
            if (fLT > fRB)
            {
                fStep = 0.0 - fStep;
            }
            for (int i = 0; i < nTicks; i++)
            {
                array[i] = fTickLT + (double)i * fStep;
            }
            return array;
        }

        /// <summary>
        /// Measures str with a Graphics created from the form and disposes it before returning, so
        /// a call allocates and releases one Graphics.
        /// </summary>
        public static void String_Measure(System.Windows.Forms.Form frm, string str, Font fnt, out SizeF size)
        {
            Graphics graphics = frm.CreateGraphics();
            size = graphics.MeasureString(str, fnt);
            graphics.Dispose();
        }

        public static void MeasureString(System.Windows.Forms.Form frm, string str, Font fnt, out SizeF size)
        {
            String_Measure(frm, str, fnt, out size);
        }

        public static SizeF String_Measure(System.Windows.Forms.Form frm, string str, Font fnt)
        {
            Graphics graphics = frm.CreateGraphics();
            SizeF result = graphics.MeasureString(str, fnt);
            graphics.Dispose();
            return result;
        }

        public static SizeF MeasureString(System.Windows.Forms.Form frm, string str, Font fnt)
        {
            return String_Measure(frm, str, fnt);
        }

        public static SizeF String_Measure(System.Windows.Forms.TabPage page, string str, Font fnt)
        {
            Graphics graphics = page.CreateGraphics();
            SizeF result = graphics.MeasureString(str, fnt);
            graphics.Dispose();
            return result;
        }

        public static SizeF MeasureString(System.Windows.Forms.TabPage page, string str, Font fnt)
        {
            return String_Measure(page, str, fnt);
        }

        /// <summary>
        /// Uses the form's own Font.
        /// </summary>
        public static SizeF String_Measure(System.Windows.Forms.Form frm, string str)
        {
            return String_Measure(frm, str, frm.Font);
        }

        public static SizeF MeasureString(System.Windows.Forms.Form frm, string str)
        {
            return String_Measure(frm, str, frm.Font);
        }

        public static SizeF String_Measure(System.Windows.Forms.TabPage page, string str)
        {
            return String_Measure(page, str, page.Font);
        }

        public static SizeF MeasureString(System.Windows.Forms.TabPage page, string str)
        {
            return String_Measure(page, str, page.Font);
        }

        /// <summary>
        /// Also reports the index of the widest string. Ties keep the first, and an empty array
        /// leaves iLongest at 0. A single Graphics serves all the measurements.
        /// </summary>
        public static SizeF[] Strings_Measure(System.Windows.Forms.Form frm, string[] strs, Font fnt, out int iLongest)
        {
            float maxWidth = 0f;
            int iMax = 0;
            Graphics graphics = frm.CreateGraphics();
            SizeF[] array = new SizeF[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                array[i] = graphics.MeasureString(strs[i], fnt);
                if (maxWidth < array[i].Width)
                {
                    maxWidth = array[i].Width;
                    iMax = i;
                }
            }
            graphics.Dispose();
            iLongest = iMax;
            return array;
        }

        public static SizeF[] MeasureStrings(System.Windows.Forms.Form frm, string[] strs, Font fnt, out int iLongest)
        {
            return Strings_Measure(frm, strs, fnt, out iLongest);
        }

        public static SizeF[] Strings_Measure(System.Windows.Forms.Form frm, string[] strs, Font fnt)
        {
            Graphics graphics = frm.CreateGraphics();
            SizeF[] array = new SizeF[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                array[i] = graphics.MeasureString(strs[i], fnt);
            }
            graphics.Dispose();
            return array;
        }

        public static SizeF[] MeasureStrings(System.Windows.Forms.Form frm, string[] strs, Font fnt)
        {
            return Strings_Measure(frm, strs, fnt);
        }

        public static SizeF[] Strings_Measure(System.Windows.Forms.Form frm, string[] strs)
        {
            return Strings_Measure(frm, strs, frm.Font);
        }

        public static SizeF[] MeasureStrings(System.Windows.Forms.Form frm, string[] strs)
        {
            return Strings_Measure(frm, strs, frm.Font);
        }

        /// <summary>
        /// Measures nStrings strings from iStart. Negative arguments are made positive, and the
        /// count is at least 1. Example: iStart -2 and nStrings 0 measure one string at index 2. If
        /// the slice runs past the array, every returned size is zero.
        /// </summary>
        public static SizeF[] Strings_Measure(System.Windows.Forms.Form frm, string[] strs, int iStart, int nStrings, Font fnt)
        {
            Graphics graphics = frm.CreateGraphics();
            iStart = System.Math.Abs(iStart);
            nStrings = Math.Max(1, System.Math.Abs(nStrings));
            SizeF[] array = new SizeF[nStrings];
            if (0 <= iStart && iStart + nStrings <= strs.Length)
            {
                for (int i = 0; i < nStrings; i++)
                {
                    array[i] = graphics.MeasureString(strs[iStart + i], fnt);
                }
            }
            else
            {
                for (int j = 0; j < nStrings; j++)
                {
                    array[j] = new SizeF(0f, 0f);
                }
            }
            graphics.Dispose();
            return array;
        }

        public static SizeF[] Strings_Measure(System.Windows.Forms.Form frm, string[] strs, int iStart, int nStrings)
        {
            return Strings_Measure(frm, strs, iStart, nStrings, frm.Font);
        }

        /// <summary>
        /// Size of a block of stacked lines: the widest width and the sum of all heights. strs must
        /// hold at least one string.
        /// </summary>
        public static SizeF StringsRectangle_Measure(System.Windows.Forms.Form frm, string[] strs, Font fnt)
        {
            Graphics graphics = frm.CreateGraphics();
            SizeF result = graphics.MeasureString(strs[0], fnt);
            for (int i = 1; i < strs.Length; i++)
            {
                SizeF sizeF = graphics.MeasureString(strs[i], fnt);
                result.Width = Math.Max(result.Width, sizeF.Width);
                result.Height += sizeF.Height;
            }
            graphics.Dispose();
            return result;
        }

        public static SizeF MeasureText(System.Windows.Forms.Form frm, string[] strs, Font fnt)
        {
            return StringsRectangle_Measure(frm, strs, fnt);
        }

        public static SizeF StringsRectangle_Measure(System.Windows.Forms.Form frm, string[] strs)
        {
            return StringsRectangle_Measure(frm, strs, frm.Font);
        }

        public static SizeF MeasureText(System.Windows.Forms.Form frm, string[] strs)
        {
            return StringsRectangle_Measure(frm, strs, frm.Font);
        }
    }
}

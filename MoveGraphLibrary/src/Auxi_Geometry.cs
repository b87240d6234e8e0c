/*
 * Static helpers for the geometry of drawing in screen coordinates: anchor points of rectangles,
 * points placed along segments, distances, angles of directions, slope-intercept line equations,
 * and crossings of lines, segments, circles and arcs. The class has no fields, so each method
 * works only on its arguments and on objects it builds locally. Many public methods are aliases
 * that forward to an overload with another name. Line_Equation underlies the interpolation and
 * line-crossing code. Crossing_Lines finds the foot of the perpendicular used by the line-circle
 * crossing. That crossing feeds the sector-aware overload, which in turn feeds
 * Crossing_LineArcline.
 */
#region Using Directives
using System;
using System.Drawing;

using System.Windows.Forms; 
#endregion

namespace MoveGraphLibrary
{
	/// <summary>
	/// Summary description for Auxi_Geometry.
	/// </summary>
	public static partial class Auxi_Geometry
	{
		// From Rectangle

        #region Basic Points of Rectangle
        public static System.Drawing.PointF Rectangle_BasicPoint(System.Drawing.RectangleF rc, RectBasis basis)
		{
			// Maps each of the nine RectBasis anchors to corners, edge midpoints or the centre.
			// Top is the smaller Y, so the N anchors lie on the upper edge as drawn on screen.
			switch(basis)
			{
				case RectBasis.NW:
					return new System.Drawing.PointF(rc.Left, rc.Top);
				case RectBasis.N:
					return new System.Drawing.PointF((rc.Left + rc.Right)/2, rc.Top);
				case RectBasis.NE:
					return new System.Drawing.PointF(rc.Right, rc.Top);
				case RectBasis.W:
					return new System.Drawing.PointF(rc.Left, (rc.Top+rc.Bottom)/2);
				case RectBasis.Center:
					return new System.Drawing.PointF((rc.Left + rc.Right)/2, (rc.Top + rc.Bottom)/2);
				case RectBasis.E:
					return new System.Drawing.PointF(rc.Right, (rc.Top+rc.Bottom)/2);
				case RectBasis.SW:
					return new System.Drawing.PointF(rc.Left, rc.Bottom);
				case RectBasis.S:
					return new System.Drawing.PointF((rc.Left + rc.Right)/2, rc.Bottom);
				case RectBasis.SE:
					return new System.Drawing.PointF(rc.Right, rc.Bottom);
				// Any basis value not listed falls back to the centre, the same as
				// RectBasis.Center.
				default:
					return new System.Drawing.PointF((rc.Left + rc.Right)/2, (rc.Top + rc.Bottom)/2);
			}
		}
		/// <summary>
		/// Integer-rectangle form; it forwards to Rectangle_BasicPoint.
		/// </summary>
		public static System.Drawing.Point BasicPoint(System.Drawing.Rectangle rc, RectBasis basis)
		{
			return Rectangle_BasicPoint(rc, basis);
		}
		public static System.Drawing.PointF BasicPoint(System.Drawing.RectangleF rc, RectBasis basis)
		{
			return Rectangle_BasicPoint(rc, basis);
		}
        #endregion

        // From Line

        #region Points Related to Line

        public static System.Drawing.Point PointOnLine(System.Drawing.Point pt0, System.Drawing.Point pt1, double fVal)
		{
			// fVal is a fraction of the way from pt0 to pt1, because the value range passed is
			// 0..1. For example, 0.5 gives the midpoint, and values outside 0..1 extrapolate
			// beyond the ends.
			return Point_OnLine_Uniform(pt0, pt1, 0, 1, fVal);
		}

		public static System.Drawing.PointF PointOnLine(System.Drawing.PointF pt0, System.Drawing.PointF pt1, double fVal)
		{
			return Point_OnLine_Uniform(pt0, pt1, 0, 1, fVal);
		}

	    public static System.Drawing.PointF PointOnRectangleBorder(System.Drawing.RectangleF rc, Side side, double coef)
	    {
	        // Both relative coordinates start at 0, so any side value that no case below handles
	        // yields the point for coefficients (0, 0).
	        double x = 0;
	        double y = 0;
	        switch (side)
	        {
	            case Side.W:
	                x = 0;
	                // coef is clamped into 0..1 before use. For example, Side.E with coef 1.5
	                // becomes relative (1, 1), and coef -2 on Side.N becomes (0, 0).
	                y = Math.Min(Math.Max(0, coef), 1);
	                break;
	            case Side.E:
	                x = 1.0;
	                y = Math.Min(Math.Max(0, coef), 1);
	                break;
	            case Side.N:
	                x = Math.Min(Math.Max(0, coef), 1);
	                y = 0;
	                break;
	            case Side.S:
	                x = Math.Min(Math.Max(0, coef), 1);
	                y = 1.0;
	                break;
	        }
	        // The clamped pair is handed to LocationByCoefficients as fractions of the rectangle's
	        // width and height.
	        return LocationByCoefficients(rc, x, y);
	    }

		public static System.Drawing.Point[] UniformlyPlacedPoints(System.Drawing.Point pt0, 
																	  System.Drawing.Point pt1,
																	  int nPoints)
		{
			// At least two points are always produced, and the sign of nPoints is ignored. The
			// step is the length divided into nPoints - 1 equal intervals. For example, (0,0) to
			// (10,0) with 3 gives a step of 5 and the points (0,0), (5,0), (10,0). PointsCoverLine
			// raises any step below 2 to 2, so a very large count on a short line returns fewer
			// points than requested.
			nPoints = Math.Max(2, Math.Abs(nPoints));
			return PointsCoverLine(pt0, pt1, Auxi_Geometry.Distance(pt0, pt1)/(nPoints - 1));
		}

		public static System.Drawing.Point[] PointsCoverLine(System.Drawing.Point pt0, System.Drawing.Point pt1, double step)
		{
			// The step is forced to be positive and at least 2 pixels. A segment no longer than
			// one step, or one of zero length, yields just its two ends.
			step = Math.Max(2, Math.Abs(step));
			if(pt0 == pt1 || Distance(pt0, pt1) <= step)
				return new System.Drawing.Point[2] {pt0, pt1};

			double fLength = Distance(pt0, pt1);
			// intervalCnt whole steps fit along the segment. If the point after the last whole
			// step, rounded through PointOnLine, does not land on pt1, one extra slot is added for
			// pt1. For example, length 10 with step 3 gives 3 intervals, and the point at 9
			// differs from the end, so 5 points come back: 0, 3, 6, 9, 10.
			int intervalCnt =(int)(fLength/step);
			int nPoints = intervalCnt + 1;
			if(pt1 != PointOnLine(pt0, pt1, intervalCnt*step/fLength))
				nPoints++;

			System.Drawing.Point[] points = new System.Drawing.Point[nPoints];
			points[0] = pt0;
			for(int i=1; i<=intervalCnt; i++)
				points[i] = PointOnLine(pt0, pt1, i*step/fLength);
			
			// The last slot is always set to pt1 exactly. When no extra slot was added, this
			// overwrites the computed last point, so interpolation rounding can never move the
			// end.
			points[nPoints-1] = pt1;

			return points;
		}

		public static System.Drawing.Point[][] PointsCoverPolyline(System.Drawing.Point[] ptEnd, double step)
		{
			// A null array, fewer than two vertices or a non-positive step returns null rather
			// than an empty result.
			if(ptEnd == null || ptEnd.Length < 2 || step <=0)
				return null;

			System.Drawing.Point[][] retArray = 
						new System.Drawing.Point[ptEnd.Length - 1][];

			// One array is built per segment, so neighbouring arrays repeat their shared vertex:
			// the last point of segment i equals the first point of segment i+1.
			for(int i=0; i<ptEnd.Length - 1; i++)
				retArray[i] = PointsCoverLine(ptEnd[i], ptEnd[i+1], step);

			return retArray;
		}

		public static System.Drawing.Point PointRelatedToScale(System.Drawing.Point ptLT,
														System.Drawing.Point ptRB,
														double fCoef, double sideshift)
		{
			// The scale counts as vertical only when both ends share X; every other case is
			// treated as horizontal and uses the X span.
			if(ptLT.X == ptRB.X)	// vertical scale
			{
				// sideshift moves the point off the scale line: along X for a vertical scale and
				// along Y for a horizontal one.
				int xShift = ptLT.X + Convert.ToInt32(sideshift);
				int yShift;
				// fCoef has three meanings. Below 0 it is a pixel offset before ptLT; from 0 to 1
				// it is a fraction of the span; above 1 it is a pixel offset past ptRB. For
				// example, ptLT (10,0), ptRB (10,100) and sideshift -5 give (5,25) for 0.25,
				// (5,103) for 3 and (5,-4) for -4.
				if(fCoef < 0)
					yShift = ptLT.Y + Convert.ToInt32(fCoef);
				else if(fCoef <= 1)
					yShift = ptLT.Y + Convert.ToInt32((ptRB.Y - ptLT.Y)*fCoef);
				else
					yShift = ptRB.Y + Convert.ToInt32(fCoef);
				return new System.Drawing.Point(xShift, yShift);
			}
			else	// horizontal scale
			{
				int xShift;
				int yShift = ptLT.Y + Convert.ToInt32(sideshift);
				if(fCoef < 0)
					xShift = ptLT.X + Convert.ToInt32(fCoef);
				else if(fCoef <= 1)
					xShift = ptLT.X + Convert.ToInt32((ptRB.X - ptLT.X)*fCoef);
				else
					xShift = ptRB.X + Convert.ToInt32(fCoef);
				return new System.Drawing.Point(xShift, yShift);
			}

		}
        #endregion
        
        // From Distance

        #region Distance
		public static double Distance(float dx, float dy)
		{
			// Length of the vector (dx, dy). The float products are promoted to double for
			// Math.Sqrt.
			return Math.Sqrt(dx*dx + dy*dy);
		}
		public static double Distance(System.Drawing.Point pt0, System.Drawing.Point pt1)
		{
			// The integer differences and squares are computed in int before being widened for
			// Math.Sqrt.
			return Math.Sqrt((pt0.X - pt1.X)*(pt0.X - pt1.X) + 
															(pt0.Y - pt1.Y)*(pt0.Y - pt1.Y));
		}
		public static double Distance(System.Drawing.PointF pt0, System.Drawing.PointF pt1)
		{
			return Math.Sqrt((pt0.X - pt1.X)*(pt0.X - pt1.X) + 
															(pt0.Y - pt1.Y)*(pt0.Y - pt1.Y));
		}
		public static double Distance(double x0, double y0, double x1, double y1)
		{
			return Math.Sqrt((x0 - x1)*(x0 - x1) + (y0 - y1)*(y0 - y1));
		}
		public static double Distance_TwoPoints(System.Drawing.Point pt0, System.Drawing.Point pt1)
		{
			return Auxi_Geometry.Distance(pt0, pt1);
		}

		public static double Distance_TwoPoints(System.Drawing.PointF pt0, System.Drawing.PointF pt1)
		{
			return Auxi_Geometry.Distance(pt0, pt1);
		}
        #endregion

        // From Point
        public static System.Drawing.Point Point_OnLine_Uniform(System.Drawing.Point pt0, System.Drawing.Point pt1, double f0, double f1, double fVal)
		{
			// An empty value range cannot be mapped, so the midpoint of the two points is returned
			// instead.
			if(f0 == f1)
				return Auxi_Geometry.Middle(pt0, pt1);

			double retX, retY;
			// fVal is mapped linearly from the range f0..f1 onto the segment; f0 gives pt0 and f1
			// gives pt1.
			if(pt0.X != pt1.X)
			{
				double slope, b;
				bool bRet = Auxi_Geometry.Line_Equation(pt0, pt1, out slope, out b);
				if(bRet)
				{
					// The coordinate that changes faster is interpolated, and the other is solved
					// from y = slope*x + b. This keeps steep lines from jumping in large steps of
					// Y. For example, (0,0) to (10,20) has slope 2, so fVal 0.5 of 0..1 gives Y =
					// 10 and then X = (10 - 0)/2 = 5.
					if(Math.Abs(slope) <= 1)
					{
						retX = pt0.X + (pt1.X - pt0.X)*(fVal - f0)/(f1 - f0);
						retY = slope*retX + b;
					}
					else
					{
						retY = pt0.Y + (pt1.Y - pt0.Y)*(fVal - f0)/(f1 - f0);
						retX = (retY - b)/slope;
					}
				}
				else
				{
					retX = pt0.X;
					retY = pt0.Y;
				}
			}
			else
			{
				// For a vertical line, only Y is interpolated and X stays fixed.
				retY = pt0.Y + (pt1.Y - pt0.Y)*(fVal - f0)/(f1 - f0);
				retX = pt0.X;
			}

			// The (int) casts truncate toward zero instead of rounding, so 4.9 becomes 4.
			return new System.Drawing.Point((int)retX, (int)retY);
		}

		public static System.Drawing.Point Line_ValueToPoint(System.Drawing.Point pt0, System.Drawing.Point pt1,
													double f0, double f1, double fVal)
		{
			return Auxi_Geometry.Point_OnLine_Uniform(pt0, pt1, f0, f1, fVal);
		}

		/// <summary>
		/// Float form of the same mapping. The result is cast to float, not truncated, so
		/// fractional positions survive.
		/// </summary>
		public static System.Drawing.PointF Point_OnLine_Uniform(System.Drawing.PointF pt0, System.Drawing.PointF pt1, double f0, double f1, double fVal)
		{
			if(f0 == f1)
				return Auxi_Geometry.Middle(pt0, pt1);

            double retX, retY;
			if(pt0.X != pt1.X)
			{
				double slope, b;
				// The return value of Line_Equation is not checked here, because equal X values
				// have already been routed to the vertical branch below.
				Auxi_Geometry.Line_Equation(pt0, pt1, out slope, out b);
				if(Math.Abs(slope) <= 1)
				{
					retX = pt0.X + (pt1.X - pt0.X)*(fVal - f0)/(f1 - f0);
					retY = slope*retX + b;
				}
				else
				{
					retY = pt0.Y + (pt1.Y - pt0.Y)*(fVal - f0)/(f1 - f0);
					retX = (retY - b)/slope;
				}
			}
			else
			{
				retY = pt0.Y + (pt1.Y - pt0.Y)*(fVal - f0)/(f1 - f0);
				retX = pt0.X;
			}

			return new System.Drawing.PointF((float)retX, (float)retY);
		}

		public static System.Drawing.PointF Line_ValueToPoint(System.Drawing.PointF pt0, System.Drawing.PointF pt1,
													double f0, double f1, double fVal)
		{
			return Auxi_Geometry.Point_OnLine_Uniform(pt0, pt1, f0, f1, fVal);
		}

		// From Line
        public static double ArcAngle(double angleHead, double angleTail, CircularDirection dir)
		{
			// Both angles are normalised with Auxi_Common.LimitedRadian before they are compared.
			angleHead = Auxi_Common.LimitedRadian(angleHead);
			angleTail = Auxi_Common.LimitedRadian(angleTail);
			// Counterclockwise gives the sweep from head to tail going counterclockwise, adding a
			// full turn when the tail lies numerically below the head.
			if(dir == CircularDirection.Counterclockwise)
			{
				if(angleTail < angleHead)
					angleTail += 2*Math.PI;
				return angleTail - angleHead;
			}
			else
			{
				// Every direction other than Counterclockwise returns the negative of the
				// remaining part of the circle. For example, head 0 and tail pi/2 give pi/2
				// counterclockwise but -3pi/2 the other way, and equal angles give 0 and -2pi.
				return -(2*Math.PI - Auxi_Geometry.ArcAngle(angleHead, angleTail, CircularDirection.Counterclockwise));
			}
		}

        public static double ArcAngle(double angleHead, double angleTail, DrawingDirection dir)
        {
            // The cast converts the DrawingDirection value to CircularDirection by its underlying
            // numeric value.
            return Auxi_Geometry.ArcAngle(angleHead, angleTail, (CircularDirection)dir);
        }

		public static double Angle(System.Drawing.PointF ptFrom, System.Drawing.PointF ptTo)
		{
			// The Atan2 result is negated because screen Y grows downward, so positive angles turn
			// counterclockwise as seen on screen. For example, from (0,0) to (0,-10), which is up
			// on screen, the result is pi/2. The result lies within -pi..pi, and equal points give
			// 0.
			return -Math.Atan2((double)(ptTo.Y - ptFrom.Y), (double)(ptTo.X - ptFrom.X));
		}

		public static double Line_Angle(System.Drawing.PointF ptFrom, System.Drawing.PointF ptTo)
		{
			return Auxi_Geometry.Angle(ptFrom, ptTo);
		}

		public static double Angle_Degree(System.Drawing.PointF ptFrom, System.Drawing.PointF ptTo)
		{
			return Auxi_Convert.RadianToDegree(Auxi_Geometry.Angle(ptFrom, ptTo));
		}


		public static double Angle(float dx, float dy)
		{
			return -Math.Atan2((double)dy, (double)dx);
		}

		public static double Line_Angle(float dx, float dy)
		{
			return Auxi_Geometry.Angle(dx, dy);
		}


		public static double Angle_Positive(System.Drawing.PointF ptFrom, System.Drawing.PointF ptTo)
		{
			// Same angle as Angle, with negative results moved up by a full turn into 0..2pi. For
			// example, from (0,0) to (0,10), which is down on screen, the result is -pi/2 + 2pi =
			// 3pi/2.
			double dAngle = -Math.Atan2((double)(ptTo.Y - ptFrom.Y), (double)(ptTo.X - ptFrom.X));
			if(dAngle < 0)
				dAngle = dAngle + 2*Math.PI;
			return dAngle;
		}

		public static double Line_AnglePositive(System.Drawing.PointF ptFrom, System.Drawing.PointF ptTo)
		{
			return Auxi_Geometry.Angle_Positive(ptFrom, ptTo);
		}


		public static double Angle_Positive(float dx, float dy)
		{
			// Same shift as the point form, applied to a direction given as deltas.
			double dAngle = -Math.Atan2((double)dy, (double)dx);
			if(dAngle < 0)
				dAngle = dAngle + 2*Math.PI;
			return dAngle;
		}

		public static double Line_AnglePositive(float dx, float dy)
		{
			return Auxi_Geometry.Angle_Positive(dx, dy);
		}

		public static bool Line_Equation(int x0, int y0, int x1, int y1,
													out double A, out double B)
		{
			// Outputs A (slope) and B (intercept) of y = A*x + B. A vertical line has no such
			// form, so it returns false with both outputs set to 0.
			A = B = 0;
			if(x0 == x1)
				return false;
			// For example, (0,1) and (2,5) give A = (1-5)/(0-2) = 2 and B = (0*5 - 2*1)/(0-2) = 1.
			// The products in the intercept numerator are computed in int before the division.
			A = (double)(y0 - y1)/(double)(x0 - x1);
			B = (double)(x0*y1 - x1*y0)/(double)(x0 - x1);
			return true;
		}
		public static bool Line_Equation(double x0, double y0, double x1, double y1,
													out double A, out double B)
		{
			A = B = 0;
			if(x0 == x1)
				return false;
			A = (y0 - y1)/(x0 - x1);
			B = (x0*y1 - x1*y0)/(x0 - x1);
			return true;
		}
		public static bool Line_Equation(System.Drawing.Point pt0, System.Drawing.Point pt1,
													  out double A, out double B)
		{
			return Auxi_Geometry.Line_Equation(pt0.X, pt0.Y, pt1.X, pt1.Y, out A, out B);
		}
		public static bool Line_Equation(System.Drawing.PointF pt0, System.Drawing.PointF pt1,
													  out double A, out double B)
		{
			return Auxi_Geometry.Line_Equation((double)pt0.X, (double)pt0.Y, (double)pt1.X, (double)pt1.Y, 
													out A, out B);
		}

		public static int Line_YofX(double A, double B, int x)
		{
			// Convert.ToInt32 rounds to the nearest integer, with halves going to the even number,
			// unlike the truncating (int) casts in Line_PointofX.
			return Convert.ToInt32(A*x + B);
		}
		public static float Line_YofX(double A, double B, float x)
		{
			return Convert.ToSingle(A*x + B);  
		}
		/// <summary>
		/// Returns false with y left at 0 when the line through the two points is vertical.
		/// </summary>
		public static bool Line_YofX(int x0, int y0, int x1, int y1, int x, out int y)
		{
			y = 0;
			if(x0 == x1)
				return false;
			double A, B;
			bool bRet = Auxi_Geometry.Line_Equation(x0, y0, x1, y1, out A, out B);
			if(bRet)
				y = Auxi_Geometry.Line_YofX(A, B, x);
			return bRet;
		}
		public static bool Line_YofX(System.Drawing.Point pt0, System.Drawing.Point pt1, 
													int x, out int y)
		{
			return Auxi_Geometry.Line_YofX(pt0.X, pt0.Y, pt1.X, pt1.Y, x, out y);
		}

		public static System.Drawing.Point Line_PointofX(double A, double B, int x)
		{
			// The (int) cast truncates Y toward zero, so the result can differ by one from
			// Line_YofX for the same line.
			return new System.Drawing.Point(x, (int)(A*x + B));
		}

		public static System.Drawing.PointF Line_PointOfX(double A, double B, float x)
		{
			return new System.Drawing.PointF(x, Convert.ToSingle(A*x + B));
		}

		public static bool Line_PointofX(int x0, int y0, int x1, int y1, int x, 
													   out System.Drawing.Point pt)
		{
			// Returns false with the point at (0,0) for a vertical line; otherwise the X
			// coordinate is kept and Y comes from the equation.
			pt = new System.Drawing.Point(0, 0);
			if(x0 == x1)
				return false;
			double A, B;
			bool bRet = Auxi_Geometry.Line_Equation(x0, y0, x1, y1, out A, out B);
			if(bRet)
				pt = new System.Drawing.Point(x, (int)(A*x + B));
			return bRet;
		}
		public static bool Line_PointofX(float x0, float y0, float x1, float y1, float x, 
													   out System.Drawing.PointF pt)
		{
			// Float form. The float coordinates are widened to double, so the double overload of
			// Line_Equation is used.
			pt = new System.Drawing.PointF(0, 0);
			if(x0 == x1)
				return false;
			double A, B;
			bool bRet = Auxi_Geometry.Line_Equation(x0, y0, x1, y1, out A, out B);
			if(bRet)
				pt = new System.Drawing.PointF(x, Convert.ToSingle(A*x + B));
			return bRet;
		}
		public static bool Line_PointofX(System.Drawing.Point pt0, System.Drawing.Point pt1, 
													int x, out System.Drawing.Point pt)
		{
			return Auxi_Geometry.Line_PointofX(pt0.X, pt0.Y, pt1.X, pt1.Y, x, out pt);
		}
		public static bool Line_PointofX(System.Drawing.PointF pt0, System.Drawing.PointF pt1, 
													float x, out System.Drawing.PointF pt)
		{
			return Auxi_Geometry.Line_PointofX(pt0.X, pt0.Y, pt1.X, pt1.Y, x, out pt);
		}
		
		/// <summary>
		/// Solves the line for X at a given Y, so it works for vertical lines and fails only for
		/// horizontal ones (y0 == y1). For example, (0,0), (4,8) and y = 2 give x = 0 + 4*(2-0)/8 =
		/// 1.
		/// </summary>
		public static bool Line_PointofY(float x0, float y0, float x1, float y1, float y, out System.Drawing.PointF pt)
		{
			pt = new System.Drawing.PointF(0, 0);
			if(y0 == y1)
				return false;
			double x = x0 + (x1 - x0)*(y - y0)/(y1 - y0);
			pt = new System.Drawing.PointF(Convert.ToSingle(x), y);
			return true;
		}

		public static System.Drawing.Point PointOnParallelLine(System.Drawing.Point pt0, System.Drawing.Point pt1, System.Drawing.Point pt)
		{
			// Shifts pt by the vector from pt0 to pt1, so the segment from pt to the result is
			// parallel to pt0-pt1 and has the same length and direction.
			return new System.Drawing.Point(pt.X + (pt1.X - pt0.X), pt.Y + (pt1.Y - pt0.Y));
		}

		public static System.Drawing.PointF PointOnParallelLine(System.Drawing.PointF pt0, System.Drawing.PointF pt1, System.Drawing.PointF pt)
		{
			return new System.Drawing.PointF(pt.X + (pt1.X - pt0.X), pt.Y + (pt1.Y - pt0.Y));
		}

		public static void Line_Parallel(System.Drawing.PointF ptA, System.Drawing.PointF ptB, double dist,
											  SideAlignment side, out System.Drawing.PointF ptM, out System.Drawing.PointF ptN)
		{
			// Both ends are moved the same distance across the line, so segment MN is a parallel
			// copy of AB. The sign of dist is ignored.
			double angle = Auxi_Geometry.Line_Angle(ptA, ptB);
			dist = Math.Abs(dist);
			// Right adds a quarter turn to the line's angle; any other side value subtracts it.
			if(side == SideAlignment.Right)
			{
				ptM = Auxi_Geometry.PointToPoint(ptA, angle + Math.PI/2, dist);
				ptN = Auxi_Geometry.PointToPoint(ptB, angle + Math.PI/2, dist);
			}
			else
			{
				ptM = Auxi_Geometry.PointToPoint(ptA, angle - Math.PI/2, dist);
				ptN = Auxi_Geometry.PointToPoint(ptB, angle - Math.PI/2, dist);
			}
		}

		public static bool Line_Crossing(System.Drawing.Point pt0, System.Drawing.Point pt1, System.Drawing.Point pt2, System.Drawing.Point pt3, out System.Drawing.Point pt)
		{
			// Two vertical lines are parallel or coincident, so no single crossing is reported.
			if(pt0.X == pt1.X)
			{
				if(pt2.X == pt3.X)
				{
					pt = new System.Drawing.Point(0, 0);
					return false;
				}
			
				// When only one line is vertical, the crossing is the other line evaluated at that
				// X. This cannot fail, because the other line was just checked to be non-vertical.
				Auxi_Geometry.Line_PointofX(pt2, pt3, pt0.X, out pt);
				return true;
			}

			if(pt2.X == pt3.X)
			{
				Auxi_Geometry.Line_PointofX(pt0, pt1, pt2.X, out pt);
				return true;
			}

			double k1, b1, k2, b2;
			bool bRet1 = Auxi_Geometry.Line_Equation(pt0, pt1, out k1, out b1);
			bool bRet2 = Auxi_Geometry.Line_Equation(pt2, pt3, out k2, out b2);
			if(bRet1 && bRet2)
			{
				// Slopes closer than 0.001 are treated as parallel, so nearly parallel lines
				// report no crossing instead of a point far off screen.
				if(Math.Abs(k1 - k2) < 0.001)	// parallel
				{
					pt = new System.Drawing.Point(0, 0);
					return false;
				}
				// Solving k1*x + b1 = k2*x + b2 gives x = (b2-b1)/(k1-k2). For example, y = x and
				// y = -x + 4 give x = 4/2 = 2 and y = (1*4 - (-1)*0)/2 = 2. Both coordinates are
				// truncated to int.
				pt = new System.Drawing.Point((int)((b2 - b1)/(k1 - k2)), (int)((k1*b2 - k2*b1)/(k1 - k2)));
				return true;
			}
			pt = new System.Drawing.Point(0, 0);
			return false;
		}

		public static bool Crossing_Lines(System.Drawing.PointF pt0, System.Drawing.PointF pt1, System.Drawing.PointF pt2, System.Drawing.PointF pt3, out System.Drawing.PointF pt)
		{
			if(pt0.X == pt1.X)
			{
				if(pt2.X == pt3.X)
				{
					pt = new System.Drawing.PointF(0, 0);
					return false;
				}
			
				Auxi_Geometry.Line_PointofX(pt2, pt3, pt0.X, out pt);
				return true;
			}

			if(pt2.X == pt3.X)
			{
				Auxi_Geometry.Line_PointofX(pt0, pt1, pt2.X, out pt);
				return true;
			}

			double k1, b1, k2, b2;
			bool bRet1 = Auxi_Geometry.Line_Equation(pt0, pt1, out k1, out b1);
			bool bRet2 = Auxi_Geometry.Line_Equation(pt2, pt3, out k2, out b2);
			if(bRet1 && bRet2)
			{
				// Unlike the integer form, this float form treats lines as parallel only when the
				// slopes are exactly equal.
				if(k1 == k2)	// parallel
				{
					pt = new System.Drawing.PointF(0, 0);
					return false;
				}
				pt = new System.Drawing.PointF(Convert.ToSingle((b2 - b1)/(k1 - k2)), Convert.ToSingle((k1*b2 - k2*b1)/(k1 - k2)));
				return true;
			}
			pt = new System.Drawing.PointF(0, 0);
			return false;
		}

		public static bool Line_Crossing(System.Drawing.PointF pt0, System.Drawing.PointF pt1, 
												 System.Drawing.PointF pt2, System.Drawing.PointF pt3, out System.Drawing.PointF pt)
		{
			return Auxi_Geometry.Crossing_Lines(pt0, pt1, pt2, pt3, out pt);
		}

		public static bool Crossing_Lines(System.Drawing.PointF pt0, double angle0, 
												 System.Drawing.PointF pt1, double angle1, 
													  out System.Drawing.PointF pt)
		{
			// Each line is given by a point and an angle. Only exactly equal angles are rejected
			// here; other parallel cases are left to the slope checks in Crossing_Lines.
			if(angle0 == angle1)
			{
				pt = new System.Drawing.PointF(0, 0);
				return false;
			}

			// A second point 400 units along each angle turns each direction into a two-point line
			// for Crossing_Lines.
			System.Drawing.PointF pt2 = Auxi_Geometry.PointToPoint(pt0, angle0, 400);
			System.Drawing.PointF pt3 = Auxi_Geometry.PointToPoint(pt1, angle1, 400);
			return Auxi_Geometry.Crossing_Lines(pt0, pt2, pt1, pt3, out pt);
		}

		public static bool Line_Crossing(System.Drawing.PointF pt0, double angle0, 
												  System.Drawing.PointF pt1, double angle1, 
													    out System.Drawing.PointF pt)
		{
			return Auxi_Geometry.Crossing_Lines(pt0, angle0, pt1, angle1, out pt);
		}

		public static bool Line_Crossing(System.Drawing.PointF pt0, double angle0, 
												  System.Drawing.PointF pt1, System.Drawing.PointF pt2, 
													    out System.Drawing.PointF pt)
		{
			// The first line is given by a point and an angle and the second by two points. There
			// is no angle pre-check, so parallel lines are detected only inside Crossing_Lines.
			System.Drawing.PointF pt3 = Auxi_Geometry.PointToPoint(pt0, angle0, 400);
			return Auxi_Geometry.Crossing_Lines(pt0, pt3, pt1, pt2, out pt);
		}

		public static bool Segment_Crossing(System.Drawing.Point ptA0, System.Drawing.Point ptA1, 
		                                    System.Drawing.Point ptB0, System.Drawing.Point ptB1, out System.Drawing.Point ptCross)
		{
			// On failure the out point is reset to (0,0). On success it keeps the crossing of the
			// infinite lines even when the method then returns false because that point lies off a
			// segment.
			bool bRet = Auxi_Geometry.Line_Crossing(ptA0, ptA1, ptB0, ptB1, out ptCross);
            if(!bRet)
            {
                ptCross = new System.Drawing.Point(0, 0);
                return false;
            }

			// The crossing must fall, bounds included, within the X and Y spans of both segments'
			// ends to count as a crossing of the segments themselves.
			bool bRet2 = Auxi_Common.ValueInRange(ptCross.X, ptA0.X, ptA1.X, ValueInRangeMask.INCLUDE_BOTH) &&
						  Auxi_Common.ValueInRange(ptCross.Y, ptA0.Y, ptA1.Y, ValueInRangeMask.INCLUDE_BOTH) &&
						  Auxi_Common.ValueInRange(ptCross.X, ptB0.X, ptB1.X, ValueInRangeMask.INCLUDE_BOTH) &&
						  Auxi_Common.ValueInRange(ptCross.Y, ptB0.Y, ptB1.Y, ValueInRangeMask.INCLUDE_BOTH);
			return bRet2;
		}
		public static bool Crossing_Segments(System.Drawing.PointF ptA0, System.Drawing.PointF ptA1, 
		                                    System.Drawing.PointF ptB0, System.Drawing.PointF ptB1, out System.Drawing.PointF ptCross)
		{
			// On a false result the point is whatever Crossing_Lines set, which is (0,0) in each
			// of its false paths.
			bool bRet = Auxi_Geometry.Crossing_Lines(ptA0, ptA1, ptB0, ptB1, out ptCross);
            if (!bRet)
                return false;

			bool bRet2 = Auxi_Common.ValueInRange(ptCross.X, ptA0.X, ptA1.X, ValueInRangeMask.INCLUDE_BOTH) &&
						  Auxi_Common.ValueInRange(ptCross.Y, ptA0.Y, ptA1.Y, ValueInRangeMask.INCLUDE_BOTH) &&
						  Auxi_Common.ValueInRange(ptCross.X, ptB0.X, ptB1.X, ValueInRangeMask.INCLUDE_BOTH) &&
						  Auxi_Common.ValueInRange(ptCross.Y, ptB0.Y, ptB1.Y, ValueInRangeMask.INCLUDE_BOTH);
			return bRet2;
		}
		public static bool Segment_Crossing(System.Drawing.PointF ptA0, System.Drawing.PointF ptA1, 
		                                    System.Drawing.PointF ptB0, System.Drawing.PointF ptB1, out System.Drawing.PointF ptCross)
		{
			return Auxi_Geometry.Crossing_Segments(ptA0, ptA1, ptB0, ptB1, out ptCross);
		}

		public static bool Crossing_LineCircle(System.Drawing.PointF ptA_line, System.Drawing.PointF ptB_line, System.Drawing.PointF ptC,
			double radius, out System.Drawing.PointF ptCross_0, out System.Drawing.PointF ptCross_1)
		{
			// Step 1 : Line passing ptA_line and ptB_line
			bool bRet = true;
			double angle = Auxi_Geometry.Angle(ptA_line, ptB_line);

			// Step 2 : Line passing ptC and perpendicular to line through ptA_line and ptB_line
			double angle2 = angle + Math.PI/2;
			// A second point on the perpendicular through the centre (at distance 2*radius) lets
			// Crossing_Lines find ptD, the foot of the perpendicular from the centre onto the
			// line.
			System.Drawing.PointF ptB = Auxi_Geometry.PointToPoint(ptC, angle2, 2*radius);
			System.Drawing.PointF ptD;
			Auxi_Geometry.Crossing_Lines(ptA_line, ptB_line, ptC, ptB, out ptD);

			// Step3 : Distance from center of circle to ptD
			double distance = Auxi_Geometry.Distance(ptC, ptD);
			// Compares the centre-to-line distance with the radius. The tangent case needs exact
			// equality of doubles, so nearly tangent lines normally fall into the two-point
			// branch.
			if(distance > radius)	// no intersection point
			{
				ptCross_0 = new System.Drawing.Point(0, 0);
				ptCross_1 = new System.Drawing.Point(0, 0);
				bRet = false;
			}
			else if(distance == radius)
			{
				ptCross_0 = ptD;
				ptCross_1 = ptD;
				bRet = true;
			}
			else
			{
				double dt = radius - distance;
				// Half the chord is sqrt(dt*(2r - dt)) with dt = r - d, which equals sqrt(r^2 -
				// d^2). For example, r = 5 and d = 3 give dt = 2 and sqrt(2*8) = 4, so the
				// crossings lie 4 units either side of ptD along the line.
				double lenAux = Math.Sqrt(dt*(2*radius - dt));
				System.Drawing.PointF ptCross_a, ptCross_b;
				ptCross_a = Auxi_Geometry.PointToPoint(ptD, angle - Math.PI, lenAux);
				ptCross_b = Auxi_Geometry.PointToPoint(ptD, angle, lenAux);
				// The crossings are ordered so that ptCross_0 is the one nearer ptA_line.
				if(Auxi_Geometry.Distance(ptA_line, ptCross_a) <=  Auxi_Geometry.Distance(ptA_line, ptCross_b))
				{
					ptCross_0 = ptCross_a;
					ptCross_1 = ptCross_b;
				}
				else
				{
					ptCross_0 = ptCross_b;
					ptCross_1 = ptCross_a;
				}
				bRet = true;
			}
			return bRet;
		}

		public static bool LineCircle_Crossing(System.Drawing.PointF ptA_line, System.Drawing.PointF ptB_line, System.Drawing.PointF ptC,
			double radius, out System.Drawing.PointF ptCross_0, out System.Drawing.PointF ptCross_1)
		{
			return Auxi_Geometry.Crossing_LineCircle(ptA_line, ptB_line, ptC, radius, out ptCross_0, out ptCross_1);
		}

		/// <summary>
		/// Same computation as the overload above, but it also reports the number of crossings (0,
		/// 1 or 2) and returns true when there is at least one.
		/// </summary>
		public static bool Crossing_LineCircle(System.Drawing.PointF ptA_line, System.Drawing.PointF ptB_line, System.Drawing.PointF ptC,
			double radius, out int nIntersections, out System.Drawing.PointF ptCross_0, out System.Drawing.PointF ptCross_1)
		{
			// Step 1 : Line passing ptA_line and ptB_line
			double angle = Auxi_Geometry.Angle(ptA_line, ptB_line);

			// Step 2 : Line passing ptC and perpendicular to line through ptA_line and ptB_line
			double angle2 = angle + Math.PI/2;
			System.Drawing.PointF ptB = Auxi_Geometry.PointToPoint(ptC, angle2, 2*radius);
			System.Drawing.PointF ptD;
			Auxi_Geometry.Crossing_Lines(ptA_line, ptB_line, ptC, ptB, out ptD);

			// Step3 : Distance from center of circle to ptD
			double distance = Auxi_Geometry.Distance(ptC, ptD);
			System.Drawing.PointF ptCross_r0, ptCross_r1;
			if(distance > radius)	// no intersection point
			{
				nIntersections = 0;
				ptCross_0 = new System.Drawing.Point(0, 0);
				ptCross_1 = new System.Drawing.Point(0, 0);
			}
			else if(distance == radius)	// single intersection point
			{
				nIntersections = 1;
				ptCross_0 = ptD;
				ptCross_1 = ptD;
			}
			else	// Two intersection points
			{
				nIntersections = 2;
				double dt = radius - distance;
				double lenAux = Math.Sqrt(dt*(2*radius - dt));
				ptCross_r0 = Auxi_Geometry.PointToPoint(ptD, angle - Math.PI, lenAux);
				ptCross_r1 = Auxi_Geometry.PointToPoint(ptD, angle, lenAux);
				if(Auxi_Geometry.Distance(ptA_line, ptCross_r0) <=  Auxi_Geometry.Distance(ptA_line, ptCross_r1))
				{
					ptCross_0 = ptCross_r0;
					ptCross_1 = ptCross_r1;
				}
				else
				{
					ptCross_0 = ptCross_r1;
					ptCross_1 = ptCross_r0;
				}
			}
			return (nIntersections > 0);
		}

		public static void LineCircle_Crossing(System.Drawing.PointF ptA_line, System.Drawing.PointF ptB_line, System.Drawing.PointF ptC,
			double radius, out int nIntersections, out System.Drawing.PointF ptCross_0, out System.Drawing.PointF ptCross_1)
		{
			// Forwards to Crossing_LineCircle and discards its return value, leaving
			// nIntersections as the result.
			Auxi_Geometry.Crossing_LineCircle(ptA_line, ptB_line, ptC, radius, out nIntersections, out ptCross_0, out ptCross_1);
		}

		public static bool	Crossing_LineCircle(System.Drawing.PointF ptA_line, System.Drawing.PointF ptB_line, 
			System.Drawing.PointF ptC, double radius, double angleDegree, DrawingDirection dirDrawing, double[] fVals, 
			out int nIntersections, out System.Drawing.PointF ptCrossing_0, out System.Drawing.PointF ptCrossing_1, out int[] nSectorsOfBorderPoints)
		{
            System.Drawing.PointF pt0, pt1;
			Auxi_Geometry.Crossing_LineCircle(ptA_line, ptB_line, ptC, radius, out nIntersections, out pt0, out pt1);
			int i, j;
			int[] nSectors = new int[2];
			// The sector values are made positive before use. fVals must be an array, since its
			// Length is read.
			double[] fAbs = new double[fVals.Length];
			for(int k=0; k<fAbs.Length; k++)
				fAbs[k] = Math.Abs(fVals[k]);

			// Make a CircleData object to get the sector number
			CircleData ca = new CircleData(ptC, Convert.ToSingle(radius), angleDegree, fAbs);
			ca.DrawingDirection = (Rotation)dirDrawing;

			// Get which sector the intersection point is in
			if(nIntersections == 2)	// two intersections
			{
                    i = Auxi_Geometry.SectorOfPoint(ca.Center, ca.Angle, ca.SectorAngles, pt0);
                    j = Auxi_Geometry.SectorOfPoint(ca.Center, ca.Angle, ca.SectorAngles, pt1);
                
			}
			else if(nIntersections == 1)
			{
				i = j = Auxi_Geometry.SectorOfPoint(ca.Center, ca.Angle, ca.SectorAngles, pt0);
			}
			else
			{
				// With no crossing, both sector indices are -1. The returned array always has two
				// entries, one per crossing output.
				i = j = -1;
			}

			ptCrossing_0 = pt0;
			ptCrossing_1 = pt1;
			nSectors[0] = i;
			nSectors[1] = j;
			nSectorsOfBorderPoints = nSectors;
			return (nIntersections > 0);
		}

		public static void LineCircle_Crossing(System.Drawing.PointF ptA_line, System.Drawing.PointF ptB_line, 
			System.Drawing.PointF ptC, double radius, double angleDegree, DrawingDirection dirDrawing, double[] fVals, 
			out int nIntersections, out System.Drawing.PointF ptCrossing_0, out System.Drawing.PointF ptCrossing_1, out int[] nSectorsOfBorderPoints)
		{
			Auxi_Geometry.Crossing_LineCircle(ptA_line, ptB_line, ptC, radius, angleDegree, dirDrawing, fVals, out nIntersections, out ptCrossing_0, out ptCrossing_1,
				out nSectorsOfBorderPoints);
		}

		public static void Crossing_LineArcline(System.Drawing.PointF ptA_line, System.Drawing.PointF ptB_line, System.Drawing.PointF ptC,
			double radius, double angleDegree, double angleArc_Degree, 
			out int nIntersections, out System.Drawing.PointF ptCrossing_0, out System.Drawing.PointF ptCrossing_1)
		{
			System.Drawing.PointF ptRet0, ptRet1;
			int ij;

			// The arc is modelled as a circle with two sectors: the first spans |angleArc_Degree|
			// from angleDegree, and the second covers the remaining 360 - |angleArc_Degree|. The
			// sign of the arc picks the drawing direction. For example, both 90 and -90 give
			// values {90, 270}, with Positive and Negative direction respectively.
			DrawingDirection dirDrawing =  (angleArc_Degree < 0)? DrawingDirection.Negative : DrawingDirection.Positive;

			double[] afVals = new double[2] {System.Math.Abs(angleArc_Degree), 360 - System.Math.Abs(angleArc_Degree)};
			CircleData ca = new CircleData(ptC, Convert.ToSingle(radius), angleDegree, afVals);
			ca.DrawingDirection = (Rotation)dirDrawing;

			Auxi_Geometry.Crossing_LineCircle(ptA_line, ptB_line, ptC, radius, angleDegree, dirDrawing, afVals,
                                              out ij, out ptRet0, out ptRet1, out int[] nSectors);
			if(ij == 2)
			{
				// A crossing counts as on the arc only when SectorOfPoint puts it in sector 0, the
				// sector sized by the arc angle.
				int i = Auxi_Geometry.SectorOfPoint(ca.Center, ca.Angle, ca.SectorAngles, ptRet0);
                int j = Auxi_Geometry.SectorOfPoint(ca.Center, ca.Angle, ca.SectorAngles, ptRet1);
				if(i == 0 && j == 0)
				{
					nIntersections = 2;
					ptCrossing_0 = ptRet0;
					ptCrossing_1 = ptRet1;
				}
				else if(i == 0 && j == 1)
				{
					nIntersections = 1;
					ptCrossing_0 = ptRet0;
					ptCrossing_1 = ptRet1;
				}
				else if(i == 1 && j == 0)
				{
					nIntersections = 1;
					ptCrossing_0 = ptRet1;
					ptCrossing_1 = ptRet0;
				}
				else
				{
					// Any other pair of sector indices, including both in sector 1, leaves no
					// crossing on the arc. The raw circle crossings are still returned in the
					// outputs.
					nIntersections = 0;
					ptCrossing_0 = ptRet0;
					ptCrossing_1 = ptRet1;
				}
			}
			else if(ij == 1)
			{
				int j;
				// A tangent point is on the arc only if it falls in sector 0.
				int i = j = Auxi_Geometry.SectorOfPoint(ca.Center, ca.Angle, ca.SectorAngles, ptRet0);
				if(i == 0)
				{
					nIntersections = 1;
					ptCrossing_0 = ptRet0;
					ptCrossing_1 = ptRet1;
				}
				else
				{
					nIntersections = 0;
					ptCrossing_0 = ptRet0;
					ptCrossing_1 = ptRet1;
				}
			}
			else
			{
				// When the line misses the circle, the outputs are the (0,0) points from the
				// circle crossing.
				nIntersections = 0;
				ptCrossing_0 = ptRet0;
				ptCrossing_1 = ptRet1;
			}
		}

		public static void LineArc_Crossing(System.Drawing.PointF ptA_line, System.Drawing.PointF ptB_line, System.Drawing.PointF ptC,
			double radius, double angleDegree, double angleArc_Degree, 
			out int nIntersections, out System.Drawing.PointF ptCrossing_0, out System.Drawing.PointF ptCrossing_1)
		{
			// Forwards every argument unchanged to Crossing_LineArcline.
			Auxi_Geometry.Crossing_LineArcline(ptA_line, ptB_line, ptC, radius, angleDegree, angleArc_Degree,
				out nIntersections, out ptCrossing_0, out ptCrossing_1);
		}
	}
}

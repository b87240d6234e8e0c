using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;


namespace MoveGraphLibrary
{
/// <summary> Computational geometry extensions for System.Drawing </summary>
// Computational geometry extensions for System.Drawing
public static partial class Auxi_Geometry
{    
    // -------------- Utility functions --------------------
#region Utility functions

public static List<PointF> SegmentPartInsideRectangle(RectangleF rc, PointF ptA, PointF ptB)
{
    List<PointF> result = new List<PointF>();
    PointF[] vertices = Rectangle_Corners(rc);

    // An endpoint that is inside goes first, followed by the boundary crossings. When both ends
    // are outside and the segment misses the rectangle, the list is empty.
    if (rc.Contains(ptA) && rc.Contains(ptB))
    {
        result.Add(ptA); result.Add(ptB);
    }
    else if (rc.Contains(ptA))
    {
        result.Add(ptA);
        result.AddRange(Crossing_SegmentRectangle(rc, ptA, ptB));
    }
    else if (rc.Contains(ptB))
    {
        result.Add(ptB);
        result.AddRange(Crossing_SegmentRectangle(rc, ptA, ptB));
    }
    else
    {
        result.AddRange(Crossing_SegmentRectangle(rc, ptA, ptB));
    }
    return result;
}

public static Rectangle BiggerRectangle(Rectangle rcA, Rectangle rcB)
{
    // When the areas are equal, rcA is returned.
    if (rcA.Width * rcA.Height >= rcB.Width * rcB.Height)
    { return rcA; }
    return rcB;
}

public static RectangleF BiggerRectangle(RectangleF rcA, RectangleF rcB)
{
    if (rcA.Width * rcA.Height >= rcB.Width * rcB.Height)
    { return rcA; }
    return rcB;
}

public static Rectangle SmallerRectangle(Rectangle rcA, Rectangle rcB)
{
    // When the areas are equal, rcA is returned.
    if (rcA.Width * rcA.Height <= rcB.Width * rcB.Height)
    { return rcA; }
    return rcB;
}

public static RectangleF SmallerRectangle(RectangleF rcA, RectangleF rcB)
{
    if (rcA.Width * rcA.Height <= rcB.Width * rcB.Height)
    { return rcA; }
    return rcB;
}

/// <summary> A list of random points inside a rectangle </summary>
/// Parameters:
/// <param name="rc"> The rectangle </param>
/// <param name="sidespace"> The side space without points </param>
/// <param name="nPoints"> The required number of points </param>
public static List<PointF> Rectangle_RandomPoints(RectangleF rc, float sidespace, int nPoints)
{
    int maxx;
    Random rand = Auxi_Common.RandomByCurTime(out maxx);
    // A zero or negative count becomes at least one point.
    nPoints = Math.Max(1, Math.Abs(nPoints));
    // The margin is limited to a quarter of the smaller side, so the band left for points is at
    // least half of each side. For a 100 x 40 rectangle and a margin of 15, the margin becomes 10
    // and x falls in [Left+10, Left+90).
    sidespace = Math.Min(Math.Abs(sidespace), Math.Min(rc.Width, rc.Height)/4.0f);
    List<PointF> result = new List<PointF>();
    for (int i = 0; i < nPoints; i++)
    { 
        result.Add(new PointF(
            rc.Left + rand.Next(maxx)%(rc.Width - 2*sidespace) + sidespace,
            rc.Top + rand.Next(maxx)%(rc.Height - 2*sidespace) + sidespace));
    }
    return result;
}

public static List<PointF> RandomPointsInsideRectangle(RectangleF rc, float sidespace, int nPoints)
{
    return Rectangle_RandomPoints(rc, sidespace, nPoints);
}

public static List<PointF> Rectangle_RandomPointsWithMinimalDistance(RectangleF rc, int nPoints, double minDistInsideSequence)
{
    int maxx;
    Random rand = Auxi_Common.RandomByCurTime(out maxx);
    return Rectangle_RandomPointsWithMinimalDistance(rand, maxx, rc, nPoints, minDistInsideSequence);
}

/// <summary> A list of random points inside a rectangle and separated by a given distance </summary>
/// Parameters:
/// <param name="rand"> Random object for random sequence generation </param>
/// <param name="maxValue"> Max random number in the random object </param>
/// <param name="rc"> The rectangle </param>
/// <param name="nPoints"> The required number of points </param>
/// <param name="minDistInsideSequence"> The minimal distance between two consecutive points </param>
public static List<PointF> Rectangle_RandomPointsWithMinimalDistance(
    Random rand, int maxValue, RectangleF rc, 
    int nPoints, double minDistInsideSequence)
{
    int i = 0;
    float W = rc.Width, H = rc.Height; 
    // A zero or negative count becomes at least one point, and a negative distance is used as
    // positive.
    nPoints = Math.Max(1, Math.Abs(nPoints));
    minDistInsideSequence = Math.Abs(minDistInsideSequence);
    PointF pt;
    List<PointF> result = new List<PointF>();
    result.Add(new PointF(
        rc.Left + rand.Next(maxValue)%W, 
        rc.Top + rand.Next(maxValue)%H));
    if (nPoints == 1)
    {
        return result;
    }
    // Only consecutive points are kept apart, not every pair. After 2000 attempts the distance
    // rule drops to zero, so the loop always ends, even when the rectangle is too small for the
    // requested spacing.
    do
    {
        i++;
        if (i >= 2000) 
        { 
            minDistInsideSequence = 0; 
        }
        pt = new PointF(
            rc.Left + rand.Next(maxValue)%W, 
            rc.Top + rand.Next(maxValue)%H);
        if (Distance(pt, result[result.Count - 1]) >= minDistInsideSequence)
        { 
            result.Add(pt); 
        }        
    }
    while(result.Count < nPoints);
    return result;
}

#endregion


#region Geometric differences

/// <summary> Is point inside closed polygon </summary>
/// Parameters:
/// <param name="pt"> Tested point </param>
/// <param name="poly"> Vertices of the polygon </param>
/// <returns> TRUE - when the point is inside the polygon, 
/// FALSE - otherwise </returns>
public static bool Point_InsideConvexPolygon(Point pt, Point[] poly)
{
    // For each edge, the tested point must lie on the same side as the vertex that follows the
    // edge, so either winding order works. An empty array always gives true.
    for(int i = 0; i < poly.Length; i++)
    {
        if (!SameSideOfLine(poly[i], poly[(i + 1) % poly.Length], 
            pt, poly[(i + 2) % poly.Length])) return false;
    }
    return true;
}
public static bool PointInsideConvexPolygon(Point pt, Point[] poly) { return Point_InsideConvexPolygon(pt, poly); }
public static bool InsideConvexPolygon(Point pt, Point[] poly) { return PointInsideConvexPolygon(pt, poly); }

public static bool ConvexPolygon_Contains(PointF[] poly, PointF pt) { return Point_InsideConvexPolygon(pt, poly); }

public static bool Point_InsideConvexPolygon(PointF pt, PointF[] poly)
{
    for (int i = 0; i < poly.Length; i++)
    {
        if (!SameSideOfLine(poly[i], poly[(i + 1) % poly.Length], 
            pt, poly[(i + 2) % poly.Length])) return false;
    }
    return true;
}
public static bool PointInsideConvexPolygon(PointF pt, PointF[] poly) { return Point_InsideConvexPolygon(pt, poly); }
public static bool InsideConvexPolygon(PointF pt, PointF[] poly) { return Point_InsideConvexPolygon(pt, poly); }

public static bool PointsInsideConvexPolygon(PointF[] pts, PointF[] poly)
{
    foreach (PointF pt in pts)
    {
        for (int i = 0; i < poly.Length; i++)
        {
            if (!SameSideOfLine(poly[i], poly[(i + 1) % poly.Length], 
                pt, poly[(i + 2) % poly.Length])) return false;
        }
    }
    return true;
}

/// <summary> Is the new vertex change allowed? </summary>
public static bool ConvexPolygon_VertexChangeAllowed(PointF[] pts, int iVertex, PointF ptNew, double minSegment)
{
    int n = pts.Length;
    if (n < 3 || iVertex < 0 || iVertex >= n)
    {
        return false;
    }
    int iNext = (iVertex + 1) % n;
    int iNext2 = (iVertex + 2) % n;
    int iPrev = (iVertex + n - 1) % n;
    int iPrev2 = (iVertex + n - 2) % n;
    PointF ptA = pts[iVertex];
    if (!SameSideOfLine(pts[iPrev], pts[iNext], ptA, ptNew))
    {
        return false;
    }
    if (pts.Length > 3)
    {
        if (!SameSideOfLine(pts[iPrev], pts[iPrev2], ptA, ptNew))
        {
            return false;
        }
        if (!SameSideOfLine(pts[iNext2], pts[iNext], ptA, ptNew))
        {
            return false;
        }
    }
    // Both edges that meet at the moved vertex must stay at least minSegment long.
    if (Distance(pts[iPrev], ptNew) < minSegment)
    {
        return false;
    }
    if (Distance(pts[iNext], ptNew) < minSegment)
    {
        return false;
    }
    return true;
}

public static bool ConvexPolygonVertexAllowed(PointF[] pts, int iVertex, PointF ptNew, double minSegment) { return ConvexPolygon_VertexChangeAllowed(pts, iVertex, ptNew, minSegment); }

/// <summary> Is the polygon convex? </summary>
/// Parameter:
/// <param name="pts"> Polygon vertices </param>
/// <returns> TRUE - if the polygon is convex
/// FALSE - otherwise  </returns>
public static bool PolygonConvexity(PointF[] pts)
{
    int n = pts.Length;
    if (n < 3)
    {
        return false;
    }
    for (int i = 0; i < n; i++)
    {
        // The polygon is rejected when the angles of two consecutive vertex triples have opposite
        // signs. A zero product from collinear vertices does not reject it.
        double CP = Angle_AOB(pts[(i) % n], pts[(i+1) % n], pts[(i+2) % n]);
        double CPnext = Angle_AOB(pts[(i+1) % n], pts[(i+2) % n], pts[(i+3) % n]);
        if (CP * CPnext < 0) return false;
    }
    return true;
}

#endregion

#region Relations between polygon and...

//-----------------------------------------------------
/// <summary> Is the arc completely within convex polygon? </summary>
/// Parameters:
/// <param name="vertices"> Vertices of the convex polygon </param>
/// <param name="ptC"> The center </param>
/// <param name="rIn"> The internal radius </param>
/// <param name="rOut"> The external radius </param>
/// <param name="angleHead"> Head angle </param>
/// <param name="angleArc"> Arc angle </param>
/// <returns> TRUE - if the arc is inside of the convex polygon
///           FALSE - otherwise </returns>
public static bool ConvexPolygon_Contains_Arc(
    PointF[] vertices, PointF ptC, double rIn, double rOut, 
    double angleHead, double angleArc)
{
    bool isContained = true;

    // Crossing_PolylineArcline receives the angles in degrees, while PointToPoint here keeps
    // taking radians.
    double aHd = Auxi_Convert.RadianToDegree(angleHead);
    double aArc = Auxi_Convert.RadianToDegree(angleArc);
    PointF ptCross;

    // The outline is closed so that the edge from the last vertex back to the first is also tested
    // for crossings.
    PointF[] xVertices = ClosedPolyline(vertices).ToArray();
    // The outer head point must be inside, and neither arc nor either radial end segment may cross
    // the outline.
    if (!Point_InsideConvexPolygon(PointToPoint(ptC, angleHead, rOut), vertices) ||
        Crossing_PolylineArcline(xVertices, ptC, rOut, aHd, aArc, out ptCross) ||
        Crossing_PolylineArcline(xVertices, ptC, rIn, aHd, aArc, out ptCross) ||
        Crossing_Polylines(xVertices, new PointF[] 
            { PointToPoint(ptC, angleHead, rIn), PointToPoint(ptC, angleHead, rOut) }, out ptCross) ||
        Crossing_Polylines(xVertices, new PointF[]
            { PointToPoint(ptC, angleHead + angleArc, rIn), PointToPoint(ptC, angleHead + angleArc, rOut) }, out ptCross))
    {
        isContained = false;
    }
    return isContained;
}

//-----------------------------------------------------
/// <summary> Is the circle completely within convex polygon? </summary>
/// Parameters:
/// <param name="vertices"> Vertices of the convex polygon </param>
/// <param name="ptC"> The center of the circle </param>
/// <param name="radius"> The radius of the circle </param>
/// <returns> TRUE - if the circle is completely inside of the convex polygon
///           FALSE - otherwise </returns>
public static bool ConvexPolygon_Contains_Circle(
    PointF[] vertices, PointF ptC, double radius)
{
    bool isContained = true;
    
    // A circle that touches the outline counts as not contained, because the test uses <=.
    if (!Point_InsideConvexPolygon(ptC, vertices) || Distance_PointPolyline(ptC, vertices, true) <= radius)
    {
        isContained = false;
    }
    return isContained;
}

//-----------------------------------------------------
/// <summary> Is the polyline segment completely within convex polygon? </summary>
/// Parameters:
/// <param name="vertices"> Vertices of the convex polygon </param>
/// <param name="ptsPolyline"> Arrray of polyline's vertices </param>
/// <returns> TRUE - if the line segment is inside of the convex polygon
///           FALSE - otherwise </returns>
public static bool ConvexPolygon_Contains_Polyline(
    PointF[] vertices, PointF[] ptsPolyline)
{
    bool isContained = true;
    PointF ptCross;
    PointF[] xVertices = ClosedPolyline(vertices).ToArray();

    // Because the polygon is convex, the whole polyline is inside when its first point is inside
    // and it never crosses the outline. The polyline must have at least one point.
    if (!Point_InsideConvexPolygon(ptsPolyline[0], vertices) || Crossing_Polylines(xVertices, ptsPolyline, out ptCross))
    {
        isContained = false;
    }
    return isContained;
}

//-----------------------------------------------------
/// <summary> Is the hibrid figure gragh completely within convex polygon? </summary>
/// Parameters:
/// <param name="vertices"> Vertices of the convex polygon </param>
/// <param name="ptsTwoCenters"> Array of two centers of the rounds 
/// of the hibrid figure </param>
/// <param name="radius"> The radius of the rounds </param>
/// <returns> TRUE - if the hibrid figure is contained inside of the convex polygon
///           FALSE - otherwise </returns>
public static bool ConvexPolygon_Contains_Strip(PointF[] vertices, 
    PointF[] ptsTwoCenters, double radius)
{
    bool result = false;

    // In a convex polygon, the strip between the two end circles is inside whenever both circles
    // are, so only the circles are tested.
    if (!ConvexPolygon_Contains_Circle(vertices, ptsTwoCenters[0], radius))
    { return result; }

    if (!ConvexPolygon_Contains_Circle(vertices, ptsTwoCenters[1], radius))
    { return result; }

    result = true;
    return result;
}
#endregion
//-----------------------------------------------------

/// <summary> Computes an arc that connects two nonparallel lines </summary>
/// Parameters:
/// <param name="ptA"> The first given point </param>
/// <param name="ptB"> The second given point </param>
/// <param name="ptM"> The first following point </param>
/// <param name="ptN"> The second following point </param>
/// <param name="radius"> The given radius </param>
/// <param name="ptO"> Crossing of extended segments </param>
/// <param name="ptC"> The computed center of the arc </param>
/// <param name="angleStart"> The computed start angle </param>
/// <param name="angleArc"> The computed arc sweep </param>
/// Notes: 1) The parameters determine the two lines to be connected.
/// 2) The crossing point O of the lines practically determines two connected arcs.
/// 3) the arc O[C, M] or O[C, N], depending on the radius, will be taken into account.
/// <returns> true - if crossing exists and arc computed; false - otherwise </returns>
public static bool ArcConnection_Lines(PointF ptA, PointF ptB, PointF ptM, PointF ptN, 
    float radius, out PointF ptO, out PointF ptC, out double angleStart, out double angleArc)
{    
    ptO = new PointF(0, 0);
    ptC = new PointF(0, 0);
    angleStart = angleArc = 0;

    bool isSuccess = Crossing_Lines(ptA, ptB, ptM, ptN, out ptO);
    if (isSuccess == false)
    { return false; }

    double angleB = Angle_AOB(ptA, ptO, ptN);
    double biAngle = Bisector(ptA, ptO, ptN);

    // Radii below 10 are raised to 10, and a negative radius is used as positive.
    float rad = Math.Max(10.0f, Math.Abs(radius));
    // The centre lies on the bisector at a distance where the arc touches both lines. For angleB =
    // 90° and rad = 10, dc = 10 / sin 45° ≈ 14.14.
    double dc = rad/Math.Sin(Math.Abs(angleB/2));
    ptC = PointToPoint(ptO, biAngle, dc);

    PointF ptQ;
    // The foot of the perpendicular from the centre onto line AB is where the arc touches that
    // line, so the arc starts there.
    Distance_PointLine(ptC, ptA, ptB, out ptQ);
    angleStart = Angle(ptC, ptQ);

    // The sweep is the supplement of the angle at O, signed opposite to it. For angleB = π/2 the
    // sweep is -π/2.
    angleArc = (angleB > 0) ? -(Math.PI - angleB) : Math.PI + angleB;
    return true;
}

} // Auxi_Geometry
} // MoveGraphLibrary

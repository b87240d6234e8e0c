using System;
using System.Drawing;
using System.Windows.Forms;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// The regular polygon of Element_forUnion: the circle of Circle_forUnion is its circumcircle, so the polygon
    /// moves by its body, changes its size by its border and turns with the right button as that circle does.
    /// </summary>
    public class Polygon_Regular_forUnion : Circle_forUnion
    {
        private int m_vertices;

        public Polygon_Regular_forUnion(Form frm, Mover mvr, PointF center, float radius, int nVertices, double angleDegree, Color clr)
            : base(frm, mvr, center, radius, angleDegree, clr)
        {
            m_vertices = nVertices;
        }

        public new Polygon_Regular_forUnion Copy(Form frm, Mover mvr, PointF ptC)
        {
            return CopyInto(new Polygon_Regular_forUnion(frm, mvr, ptC, Radius, m_vertices, Angle_Degree, Color));
        }

        public new void Draw(Graphics grfx)
        {
            PointF[] pts = Auxi_Geometry.RegularPolygon_Vertices(Center, Radius, m_vertices, Angle);
            using (SolidBrush brush = new SolidBrush(Color))
                grfx.FillPolygon(brush, pts);
            if (ShowBorder)
                grfx.DrawPolygon(Border_Pen, pts);
        }

        protected override CoverNode OutlineNode(int iNode, float radius)
        {
            return new CoverNode(iNode, Auxi_Geometry.RegularPolygon_Vertices(Center, radius, m_vertices, Angle));
        }
    }
}

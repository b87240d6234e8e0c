using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// A one-coloured Circle_Uni without the initial angle, which remembers its position on each
    /// press and gives the tangent at a point of its border.
    /// </summary>
    public class Circle_Unicolored : Circle_Uni
    {
        private PointF ptC_stored;
        private float radius_stored;

        public Circle_Unicolored(Form frm, Mover mvr, PointF center, float radius, Color clr)
            : base(frm, mvr, center, radius, 0, clr)
        {
        }

        /// <summary>Whether the radius line of Circle_Uni is shown.</summary>
        public bool ShowAngleRadius
        {
            get { return ShowLine; }
            set { ShowLine = value; }
        }

        /// <summary>
        /// Direction of the tangent at pt: Angle(Center, pt) − π/2, so the inside of the circle is
        /// on the −π/2 side of it, as OpticalBorder expects.
        /// </summary>
        public double Tangent(PointF pt)
        {
            return Auxi_Common.LimitedRadian(Auxi_Geometry.Angle(Center, pt) - Math.PI / 2);
        }

        public void StorePosition()
        {
            ptC_stored = Center;
            radius_stored = Radius;
        }

        public void RestorePosition()
        {
            Center = ptC_stored;
            Radius = radius_stored;
        }

        public new void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            StorePosition();
            base.Press(ptMouse, catcher, iNode);
        }

        public void IntoMover(Mover mv, int iPos)
        {
            mv.Insert(iPos, this);
        }

        public new static Circle_Unicolored FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            Circle_Uni src = Circle_Uni.FromRegistry(frm, mvr, regkey, strAdd);
            if (src == null)
                return null;
            Circle_Unicolored circle = new Circle_Unicolored(frm, mvr, src.Center, src.Radius, src.Color);
            circle.Angle = src.Angle;
            circle.Border_Pen = src.Border_Pen;
            circle.Pen_Auxi = src.Pen_Auxi;
            circle.ShowBorder = src.ShowBorder;
            circle.ShowLine = src.ShowLine;
            circle.Resizable = src.Resizable;
            circle.Rotatable = src.Rotatable;
            circle.Movable = src.Movable;
            circle.TransparentForMover = src.TransparentForMover;
            return circle;
        }
    }
}

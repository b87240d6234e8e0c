using System;
using System.Drawing;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// What a side of a border does with a ray arriving from that side.
    /// </summary>
    public enum OpticalType { Reflection, Absorption }

    /// <summary>
    /// What happened to a ray at a border.
    /// </summary>
    public enum InteractionType { Refraction, Reflection, Absorption }

    /// <summary>
    /// A straight border between two sides. Side A lies at +π/2 of the direction p0 → p1 (angles
    /// counterclockwise on the screen, as Auxi_Geometry.Angle gives them), side B at −π/2. A border is
    /// either a pair of media (index nOut on side A, nIn on side B) which refracts by Snell's law and
    /// reflects totally past the critical angle, or a pair of OpticalType sides which reflect or absorb
    /// a ray according to the side it comes from. For a circle's tangent (angle = Angle(C, P) − π/2)
    /// side B is the side of the centre.
    /// </summary>
    public class OpticalBorder
    {
        private string m_name;
        private PointF pt0, pt1;
        private double m_angle;
        private bool bMedia;
        private double nOut, nIn;
        private OpticalType typeA, typeB;

        private double m_alpha, m_beta, m_alphaReflection;

        public OpticalBorder(string name, PointF p0, PointF p1, OpticalType sideA, OpticalType sideB)
        {
            m_name = name;
            pt0 = p0;
            pt1 = p1;
            m_angle = Auxi_Geometry.Angle(p0, p1);
            typeA = sideA;
            typeB = sideB;
        }

        public OpticalBorder(string name, PointF p0, PointF p1, OpticalType type)
            : this(name, p0, p1, type, type)
        {
        }

        public OpticalBorder(PointF p0, PointF p1, OpticalType type)
            : this("", p0, p1, type, type)
        {
        }

        public OpticalBorder(PointF p0, PointF p1, double indexOut, double indexIn)
        {
            m_name = "";
            pt0 = p0;
            pt1 = p1;
            m_angle = Auxi_Geometry.Angle(p0, p1);
            bMedia = true;
            nOut = indexOut;
            nIn = indexIn;
        }

        /// <summary>
        /// A border through pt along tangentAngle, reaching len on both sides of pt.
        /// </summary>
        public OpticalBorder(string name, PointF pt, double tangentAngle, float len, double indexOut, double indexIn)
            : this(Auxi_Geometry.PointToPoint(pt, tangentAngle + Math.PI, len),
                   Auxi_Geometry.PointToPoint(pt, tangentAngle, len), indexOut, indexIn)
        {
            m_name = name;
        }

        public OpticalBorder(PointF pt, double tangentAngle, double indexOut, double indexIn)
            : this("", pt, tangentAngle, 100, indexOut, indexIn)
        {
        }

        public string Name
        {
            get { return m_name; }
        }

        /// <summary>Angle of incidence of the last interaction (radians, signed, from the normal).</summary>
        public double Alpha
        {
            get { return m_alpha; }
        }

        /// <summary>Angle of refraction of the last interaction (radians, signed like Alpha).</summary>
        public double Beta
        {
            get { return m_beta; }
        }

        /// <summary>Direction the ray of the last interaction would take if it were reflected.</summary>
        public double Alpha_Reflection
        {
            get { return m_alphaReflection; }
        }

        /// <summary>Mirror image of a ray direction in the border line: 2·border − ray.</summary>
        public double Angle_Reflection(double angleRay)
        {
            return Auxi_Common.LimitedRadian(2 * m_angle - angleRay);
        }

        /// <summary>
        /// Meets the ray from ptFrom in direction angleRay with the border line. A ray that never
        /// reaches the line (parallel or going away) is absorbed at its far end, len away.
        /// </summary>
        public RayBorderInteraction Interaction(PointF ptFrom, double angleRay, double len)
        {
            PointF ptFar = Auxi_Geometry.PointToPoint(ptFrom, angleRay, len);
            PointF ptTouch;
            double sinRay = Math.Sin(angleRay - m_angle);
            m_alphaReflection = Angle_Reflection(angleRay);
            if (Math.Abs(sinRay) < 1e-9 || !Auxi_Geometry.Crossing_Lines(ptFrom, ptFar, pt0, pt1, out ptTouch) ||
                (ptTouch.X - ptFrom.X) * (ptFar.X - ptFrom.X) + (ptTouch.Y - ptFrom.Y) * (ptFar.Y - ptFrom.Y) < -1e-3)
            {
                m_alpha = m_beta = 0;
                return new RayBorderInteraction(ptFar, InteractionType.Absorption, angleRay);
            }
            // The ray goes toward side B (sin < 0 relative to the border) when it comes from side A.
            bool bFromA = sinRay < 0;
            // normal pointing into the side the ray goes to
            double normal = m_angle + (bFromA ? -Math.PI / 2 : Math.PI / 2);
            m_alpha = Auxi_Common.LimitedRadian(angleRay - normal);
            if (!bMedia)
            {
                m_beta = m_alpha;
                if ((bFromA ? typeA : typeB) == OpticalType.Reflection)
                    return new RayBorderInteraction(ptTouch, InteractionType.Reflection, m_alphaReflection);
                return new RayBorderInteraction(ptTouch, InteractionType.Absorption, angleRay);
            }
            double n1 = bFromA ? nOut : nIn;
            double n2 = bFromA ? nIn : nOut;
            double sinBeta = n1 / n2 * Math.Sin(m_alpha);
            if (Math.Abs(sinBeta) >= 1)
            {
                // total internal reflection past the critical angle asin(n2/n1)
                m_beta = m_alpha;
                return new RayBorderInteraction(ptTouch, InteractionType.Reflection, m_alphaReflection);
            }
            m_beta = Math.Asin(sinBeta);
            return new RayBorderInteraction(ptTouch, InteractionType.Refraction, Auxi_Common.LimitedRadian(normal + m_beta));
        }
    }
}

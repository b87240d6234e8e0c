using System;
using System.Drawing;

namespace UserDrivenApplications
{
    /// <summary>
    /// Result of a ray meeting an OpticalBorder: where it touched, what happened, and where the
    /// outgoing ray goes (radians, the library's counterclockwise screen angle).
    /// </summary>
    public class RayBorderInteraction
    {
        private PointF ptTouch;
        private InteractionType m_type;
        private double m_angleOut;

        public RayBorderInteraction(PointF pt, InteractionType type, double angleOut)
        {
            ptTouch = pt;
            m_type = type;
            m_angleOut = angleOut;
        }

        /// <summary>Point where the ray meets the border.</summary>
        public PointF TouchPoint
        {
            get { return ptTouch; }
        }

        /// <summary>Refraction, reflection or absorption.</summary>
        public InteractionType InteractionType
        {
            get { return m_type; }
        }

        /// <summary>Direction of the refracted or reflected ray; for absorption the incoming direction.</summary>
        public double AngleOut
        {
            get { return m_angleOut; }
        }
    }
}

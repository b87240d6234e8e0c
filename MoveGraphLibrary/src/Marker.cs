using System;
using System.Drawing;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A marker drawn on each point of a curve: type, colour and half size (the size in the forms
    /// is twice the half size).
    /// </summary>
    public class Marker
    {
        public static int MinHalfSize = 3;

        private MarkerType m_type;
        private Color m_color;
        private int m_halfsize;

        public Marker(MarkerType type, Color clr, int halfsize)
        {
            m_type = type;
            m_color = clr;
            HalfSize = halfsize;
        }

        public MarkerType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public int HalfSize
        {
            get { return m_halfsize; }
            set { m_halfsize = Math.Max(MinHalfSize, value); }
        }

        public void Draw(Graphics grfx, PointF pt)
        {
            Auxi_Drawing.Marker(grfx, pt, m_type, m_color, 2 * m_halfsize);
        }
    }
}

/*
 * Bundles how one curve is drawn: a display type, a Pen and a Marker. The colour, width, dash and
 * marker properties forward straight to those two objects, so a change through them alters every
 * holder of the same Pen or Marker; Copy gives an independent one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MoveGraphLibrary
{
    /// <summary>
    /// The view of one curve of a plot: a line (Pen), markers or both.
    /// </summary>
    public class MarkedLine
    {
        private MarkedLineType m_type;
        private Pen m_pen;
        private Marker m_marker;

        /// <summary>
        /// The pen and marker are stored as given, not copied.
        /// </summary>
        public MarkedLine(MarkedLineType type, Pen pen, Marker marker)
        {
            m_type = type;
            m_pen = pen;
            m_marker = marker;
        }

        public static MarkedLine Copy(MarkedLine src)
        {
            // Clones the pen and rebuilds the marker from its type, colour and half size, so the
            // copy shares neither object with the source.
            return new MarkedLine(src.m_type, (Pen)src.m_pen.Clone(),
                                  new Marker(src.MarkerType, src.MarkerColor, src.MarkerHalfSize));
        }

        public MarkedLineType Type
        {
            get { return m_type; }
            // Setting the type leaves the pen and marker untouched.
            set { m_type = value; }
        }

        /// <summary>Callers may change the pen's width, colour and style directly.</summary>
        public Pen Pen { get { return m_pen; } }

        public Color Color
        {
            get { return m_pen.Color; }
            set { m_pen.Color = value; }
        }

        public float Width
        {
            get { return m_pen.Width; }
            set { m_pen.Width = value; }
        }

        public DashStyle DashStyle
        {
            get { return m_pen.DashStyle; }
            set { m_pen.DashStyle = value; }
        }

        public Marker Marker { get { return m_marker; } }

        public MarkerType MarkerType
        {
            get { return m_marker.Type; }
            set { m_marker.Type = value; }
        }

        public Color MarkerColor
        {
            get { return m_marker.Color; }
            set { m_marker.Color = value; }
        }

        public int MarkerHalfSize
        {
            get { return m_marker.HalfSize; }
            set { m_marker.HalfSize = value; }
        }
    }
}

using System;
using System.Drawing;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// A vertical arrow from a base level up (or down) to its tip; only drawn. Arrow_Vertical draws
    /// itself through this class.
    /// </summary>
    public class Arrow_ImageVer
    {
        private PointF ptTip;
        private float yBase;
        private Color m_color;

        public static float HeadLength = 14;
        public static float HeadHalfWidth = 6;
        public static float LineWidth = 3;

        public Arrow_ImageVer(PointF tip, float yBaseLevel, Color clr)
        {
            ptTip = tip;
            yBase = yBaseLevel;
            m_color = clr;
        }

        /// <summary>Corners of the arrow head: tip and the two back corners.</summary>
        public PointF[] Head
        {
            get
            {
                float dir = Math.Sign(yBase - ptTip.Y);
                float len = Math.Min(HeadLength, Math.Abs(yBase - ptTip.Y));
                return new PointF[] { ptTip, new PointF(ptTip.X - HeadHalfWidth, ptTip.Y + dir * len),
                                      new PointF(ptTip.X + HeadHalfWidth, ptTip.Y + dir * len) };
            }
        }

        public void Draw(Graphics grfx)
        {
            using (Pen pen = new Pen(m_color, LineWidth))
                grfx.DrawLine(pen, ptTip.X, yBase, ptTip.X, ptTip.Y);
            using (SolidBrush brush = new SolidBrush(m_color))
                grfx.FillPolygon(brush, Head);
        }
    }
}

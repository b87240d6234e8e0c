using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A CommentToPoint kept at an angle and a distance from a circle: its parent point is the
    /// centre, and the distance is counted from the border.
    /// </summary>
    public class CommentToCircle : CommentToPoint
    {
        public CommentToCircle(Form frm, PointF ptCenter, float radius, double angleToCmnt_Degree, double fDist,
                               string txt, Font fnt, double angleDegree, Color clr)
            : base(frm, ptCenter, angleToCmnt_Degree, System.Math.Abs(radius) + fDist, txt, fnt, angleDegree, clr)
        {
        }
    }
}

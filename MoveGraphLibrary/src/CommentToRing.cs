using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A free comment around a set of rings: a CommentToCircle relative to the outer circle.
    /// </summary>
    public class CommentToRing : CommentToCircle
    {
        public CommentToRing(Form frm, PointF ptCenter, float radiusOuter, double angleToCmnt_Degree, double fDist,
                             string txt, Font fnt, double angleDegree, Color clr)
            : base(frm, ptCenter, radiusOuter, angleToCmnt_Degree, fDist, txt, fnt, angleDegree, clr)
        {
        }
    }
}

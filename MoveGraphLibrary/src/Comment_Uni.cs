using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A Comment_Adh limited to an area: drawn clipped to AreaOfLimit and caught only inside it.
    /// The base of the comments of the _Uni objects that keep their own anchor (Comment_toCircle_Uni).
    /// </summary>
    public class Comment_Uni : Comment_Adh
    {
        private bool m_bBasisChangeable = true;

        public Comment_Uni(Form frm, Mover mvr, PointF ptAnch, TextBasis basis_txt, string txt, Font fnt,
                            double angleDeg, Color clr, RectangleF rc_limit)
            : base(frm, mvr, ptAnch, basis_txt, txt, fnt, angleDeg, clr)
        {
            AreaOfLimit = rc_limit;
        }

        /// <summary>
        /// Whether the basis (TextBasis) of the comment may be changed; kept with the comment.
        /// </summary>
        public bool BasisChangeable
        {
            get { return m_bBasisChangeable; }
            set { m_bBasisChangeable = value; }
        }
    }
}

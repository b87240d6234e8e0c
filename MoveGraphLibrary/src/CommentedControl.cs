using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// CommentedControl_General with a single comment, reached as the object Comment and as the
    /// string CommentText.
    /// </summary>
    public class CommentedControl : CommentedControl_General
    {
        public CommentedControl(Form frm, Control ctrl, Side side, SideAlignment alignment, int space,
                                string txt, Font fnt, double angDeg, Color clr)
            : base(frm, ctrl, side, alignment, space, txt, fnt, angDeg, clr)
        {
        }

        new public CommentToRect Comment
        {
            get { return base.Comment(0); }
        }
        public string CommentText
        {
            get { return GetCommentText(0); }
            set { base.Comment(0).Text = value; DefineCover(); }
        }
    }
}

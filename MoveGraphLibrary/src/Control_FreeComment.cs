using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Control_FreeComment_Uni without an area of limit, with separate fonts for the control and
    /// its comment.
    /// </summary>
    public class Control_FreeComment : Control_FreeComment_Uni
    {
        public Control_FreeComment(Form frm, Mover mvr, Control ctrl, Side side, SideAlignment alignment, float space,
                                   string txt, Font fnt)
            : base(frm, mvr, ctrl, side, alignment, space, txt, fnt)
        {
        }
        private Control_FreeComment(Form frm, Mover mvr, Control ctrl, Resizing resize)
            : base(frm, mvr, ctrl, resize, RectangleF.Empty)
        {
        }

        new public static Control_FreeComment FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd, Control ctrl)
        {
            return FromRegistry_ByComment(frm, mvr, regkey, strAdd, ctrl,
                (resize, rc_limit) => new Control_FreeComment(frm, mvr, ctrl, resize));
        }

        /// <summary>
        /// The font of the control only.
        /// </summary>
        public Font ControlFont
        {
            get { return base.Font; }
            set { base.Font = value; Comment.ParentRect = Control.Bounds; }
        }
        public Font CommentFont
        {
            set { Comment.Font = value; }
        }
        /// <summary>
        /// The font of both the control and the comment.
        /// </summary>
        new public Font Font
        {
            set
            {
                ControlFont = value;
                CommentFont = value;
            }
        }
        public bool CommentHorizontal
        {
            set { Comment.Horizontal = value; }
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// CommentedControl_General with a single comment placed on one side of the control (on the
    /// left unless another side is given). The comment text is the string Comment.
    /// </summary>
    public class CommentedControlLTP : CommentedControl_General
    {
        private Side m_side;
        private SideAlignment m_alignment;
        private int m_space;

        public CommentedControlLTP(Form frm, Control ctrl, int nodeSize, int frameWidth, Side side, SideAlignment alignment,
                                   int space, string txt, Font fnt, Color clr)
            : base(frm, ctrl, side, alignment, space, txt, fnt, 0, clr)
        {
            m_side = side;
            m_alignment = alignment;
            m_space = Math.Abs(space);
            FrameWidth = frameWidth;
            NodeSize = Math.Max(Math.Abs(nodeSize), FrameWidth);
        }
        public CommentedControlLTP(Form frm, Control ctrl, Side side, string txt, Font fnt)
            : this(frm, ctrl, 6, 6, side, SideAlignment.Center, 4, txt, fnt, frm.ForeColor)
        {
        }
        public CommentedControlLTP(Form frm, Control ctrl, Side side, string txt)
            : this(frm, ctrl, side, txt, frm.Font)
        {
        }
        public CommentedControlLTP(Form frm, Control ctrl, string txt, Font fnt)
            : this(frm, ctrl, Side.W, txt, fnt)
        {
        }
        /// <summary>
        /// Without a comment, for FromRegistry.
        /// </summary>
        private CommentedControlLTP(Form frm, Control ctrl, Resizing resize)
            : base(frm, ctrl, resize)
        {
        }

        public Side CommentSide { get { return m_side; } }
        public SideAlignment CommentAlignment { get { return m_alignment; } }
        public int SpaceToComment { get { return m_space; } }

        /// <summary>
        /// Text of the comment.
        /// </summary>
        new public string Comment
        {
            get { return GetCommentText(0); }
            set { base.Comment(0).Text = value; DefineCover(); }
        }
        public Font CommentFont { get { return GetCommentFont(0); } }
        public Color CommentColor
        {
            get { return GetCommentColor(0); }
            set { SetCommentColor(0, value); }
        }

        /// <summary>
        /// Moves the object so that the left top corner of RectAround (control and comment) is at
        /// the point; the shift is rounded to whole pixels.
        /// </summary>
        public PointF Location
        {
            set
            {
                RectangleF rc = RectAround;
                Move(Convert.ToInt32(value.X - rc.Left), Convert.ToInt32(value.Y - rc.Top));
            }
        }

        /// <summary>
        /// The CommentedControl_General record under name, and the side, alignment, space, node
        /// size and frame width under name + "_LTP".
        /// </summary>
        new public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                base.IntoRegistry(regkey, name);
                regkey.SetValue(name + "_LTP", new string[] { ((int)m_side).ToString(), ((int)m_alignment).ToString(),
                    m_space.ToString(), NodeSize.ToString(), FrameWidth.ToString() }, RegistryValueKind.MultiString);
            }
            catch { }
        }
        /// <summary>
        /// Null when the record cannot be read or holds no comment.
        /// </summary>
        new public static CommentedControlLTP FromRegistry(Form form, RegistryKey regkey, string name, Control ctrl)
        {
            try
            {
                string[] values = (string[])regkey.GetValue(name + "_LTP");
                CommentedControlLTP cc = FromRegistry_By(form, regkey, name, ctrl, resize => new CommentedControlLTP(form, ctrl, resize));
                if (cc == null || cc.CommentsNumber < 1 || values == null || values.Length != 5)
                    return null;
                cc.m_side = (Side)Convert.ToInt32(values[0]);
                cc.m_alignment = (SideAlignment)Convert.ToInt32(values[1]);
                cc.m_space = Convert.ToInt32(values[2]);
                cc.FrameWidth = Convert.ToInt32(values[4]);
                cc.NodeSize = Math.Max(Convert.ToInt32(values[3]), cc.FrameWidth);
                return cc;
            }
            catch { return null; }
        }
    }
}

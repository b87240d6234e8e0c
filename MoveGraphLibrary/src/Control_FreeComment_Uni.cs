using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Control_Solitary_Uni with a free comment: the comment is a separate mover item (ParentID is
    /// the control's ID) that can be moved and rotated on its own, and it follows every move and
    /// resize of the control.
    /// </summary>
    public class Control_FreeComment_Uni : Control_Solitary_Uni
    {
        private const string nameMain = "Control_FreeComment_Uni_";
        private Comment_toRectangle_Uni m_cmnt;

        /// <summary>
        /// The comment is placed on the given side of the control, space away from it.
        /// </summary>
        public Control_FreeComment_Uni(Form frm, Mover mvr, Control ctrl, Side side, SideAlignment alignment, float space,
                                       string txt, Font fnt)
            : base(frm, mvr, ctrl)
        {
            PointF pt;
            TextBasis basis;
            Auxi_Convert.SideAlignmentIntoPointBase(ctrl.Bounds, side, alignment, space, out pt, out basis);
            Comment = new Comment_toRectangle_Uni(frm, mvr, ctrl.Bounds, pt, basis, txt, fnt, 0, frm.ForeColor, AreaOfLimit);
        }
        public Control_FreeComment_Uni(Form frm, Mover mvr, Control ctrl, Side side, SideAlignment alignment, float space,
                                       string txt)
            : this(frm, mvr, ctrl, side, alignment, space, txt, frm.Font)
        {
        }
        /// <summary>
        /// Without a comment, for FromRegistry.
        /// </summary>
        protected Control_FreeComment_Uni(Form frm, Mover mvr, Control ctrl, Resizing resize, RectangleF rc_limit)
            : base(frm, mvr, ctrl, resize, rc_limit)
        {
        }

        public Comment_toRectangle_Uni Comment
        {
            get { return m_cmnt; }
            protected set
            {
                m_cmnt = value;
                m_cmnt.ParentID = ID;
                m_cmnt.AreaOfLimit = AreaOfLimit;
            }
        }

        new public RectangleF AreaOfLimit
        {
            get { return base.AreaOfLimit; }
            set
            {
                base.AreaOfLimit = value;
                m_cmnt.AreaOfLimit = base.AreaOfLimit;
            }
        }

        /// <summary>
        /// The control and its comment (when visible).
        /// </summary>
        new public RectangleF RectAround
        {
            get
            {
                RectangleF rc = base.RectAround;
                return m_cmnt.Visible ? RectangleF.Union(rc, m_cmnt.RectAround) : rc;
            }
        }

        /// <summary>
        /// Draws the comment; the control draws itself.
        /// </summary>
        public void Draw(Graphics grfx)
        {
            if (Visible && VisibleAsMember)
                m_cmnt.Draw(grfx);
        }

        /// <summary>
        /// The comment goes at the same position, so it is caught before the control.
        /// </summary>
        new public void IntoMover(Mover mv, int iPos)
        {
            if (Visible)
            {
                iPos = Math.Min(Math.Max(0, iPos), mv.Count);
                base.IntoMover(mv, iPos);
                if (m_cmnt.Visible)
                    mv.Insert(iPos, m_cmnt);
            }
        }

        public override void Move(int dx, int dy)
        {
            base.Move(dx, dy);
            m_cmnt.ParentRect = Control.Bounds;
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            bool bRet = base.MoveNode(iNode, dx, dy, ptMouse, catcher);
            m_cmnt.ParentRect = Control.Bounds;
            return bRet;
        }

        new public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            base.IntoRegistry(regkey, strAdd);
            m_cmnt.IntoRegistry(regkey, nameMain + strAdd);
        }

        /// <summary>
        /// Null when the control's record or the comment cannot be read.
        /// </summary>
        new public static Control_FreeComment_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd, Control ctrl)
        {
            return FromRegistry_ByComment(frm, mvr, regkey, strAdd, ctrl,
                (resize, rc_limit) => new Control_FreeComment_Uni(frm, mvr, ctrl, resize, rc_limit));
        }

        protected static T FromRegistry_ByComment<T>(Form frm, Mover mvr, RegistryKey regkey, string strAdd, Control ctrl,
            Func<Resizing, RectangleF, T> create) where T : Control_FreeComment_Uni
        {
            T cc = FromRegistry_By(frm, mvr, regkey, strAdd, ctrl, create);
            if (cc == null)
                return null;
            Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromRegistry(frm, mvr, regkey, nameMain + strAdd);
            if (cmnt == null)
                return null;
            cc.Comment = cmnt;
            return cc;
        }
    }
}

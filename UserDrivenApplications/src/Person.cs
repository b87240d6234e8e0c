using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// A coloured rectangle with three comments (name inside, birth and death below) and a border Bus,
    /// on which other buses' ends can be placed. The border is not caught by the mover itself: the
    /// person is moved by its area, and the border with whatever is attached to it follows.
    /// </summary>
    public class Person : GraphicalObject
    {
        private Form m_form;
        private Mover m_supervisor;
        private RectangleF m_rect;
        private SolidBrush m_brush;
        private Bus m_bus;
        private CommentToRect cmntName, cmntBirth, cmntDeath;

        private int m_version = 801;

        public Person(Form frm, Mover mvr, RectangleF rc, Color clr, string name)
        {
            m_form = frm;
            m_supervisor = mvr;
            m_rect = rc;
            m_brush = new SolidBrush(clr);
            m_bus = new Bus(frm, mvr, new List<PointF>(Border(rc)), new Pen(Color.DimGray, 2));
            m_bus.MarkEnds = m_bus.MarkJoints = false;
            m_bus.TransparentForMover = true;
            cmntName = new CommentToRect(frm, rc, 0.5, 0.5, name, frm.Font);
            cmntBirth = new CommentToRect(frm, rc, 0.2, 13, " ", frm.Font);      // not empty: that reads "Undefined"
            cmntDeath = new CommentToRect(frm, rc, 0.8, 13, " ", frm.Font);
        }

        /// <summary>A copy of src (look, texts, places of comments) with its left top corner at ptLT.</summary>
        public Person(Form frm, Mover mvr, PointF ptLT, Person src)
            : this(frm, mvr, new RectangleF(ptLT, src.m_rect.Size), src.Color, src.Name_Comment.Text)
        {
            Copy(src, true);
        }

        // Corners clockwise from the left top, closed.
        private static PointF[] Border(RectangleF rc)
        {
            return new PointF[] { new PointF(rc.Left, rc.Top), new PointF(rc.Right, rc.Top), new PointF(rc.Right, rc.Bottom),
                                  new PointF(rc.Left, rc.Bottom), new PointF(rc.Left, rc.Top) };
        }

        /// <summary>
        /// Takes colour, texts and comment looks from src; with bPlaces also the places of the comments
        /// around the rectangle.
        /// </summary>
        public void Copy(Person src, bool bPlaces)
        {
            Color = src.Color;
            CommentToRect[] mine = { cmntName, cmntBirth, cmntDeath };
            CommentToRect[] srcs = { src.cmntName, src.cmntBirth, src.cmntDeath };
            for (int i = 0; i < mine.Length; i++)
            {
                mine[i].CopyView(srcs[i]);
                mine[i].Text = srcs[i].Text;
                if (bPlaces)
                {
                    mine[i].NewLocationByCoefficients(srcs[i].XCoefficient, srcs[i].YCoefficient);
                }
            }
        }

        public void CopyView(Person src, bool bPlaces)
        {
            Copy(src, bPlaces);
        }

        /// <summary>The border; its points are the corners, closed.</summary>
        public Bus Bus
        {
            get { return m_bus; }
        }

        public float Left
        {
            get { return m_rect.Left; }
        }

        public float Right
        {
            get { return m_rect.Right; }
        }

        public float Bottom
        {
            get { return m_rect.Bottom; }
        }

        public Color Color
        {
            get { return m_brush.Color; }
            set { m_brush.Color = value; }
        }

        public CommentToRect Name_Comment
        {
            get { return cmntName; }
        }

        public CommentToRect Birth_Comment
        {
            get { return cmntBirth; }
        }

        public CommentToRect Death_Comment
        {
            get { return cmntDeath; }
        }

        public void Draw(Graphics grfx)
        {
            grfx.FillRectangle(m_brush, m_rect);
            m_bus.Draw(grfx);
            cmntName.Draw(grfx);
            cmntBirth.Draw(grfx);
            cmntDeath.Draw(grfx);
        }

        /// <summary>The comments go ahead of the person, so they are caught first.</summary>
        public void IntoMover(Mover mv, int iPos)
        {
            mv.Insert(iPos, this);
            mv.Insert(iPos, cmntName);
            mv.Insert(iPos, cmntBirth);
            mv.Insert(iPos, cmntDeath);
        }

        /// <summary>A person is only moved; a press needs nothing to be kept.</summary>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
        }

        public override void DefineCover()
        {
            cover = new Cover(new CoverNode(0, m_rect, Cursors.SizeAll));
        }

        public override void Move(int dx, int dy)
        {
            m_rect.Offset(dx, dy);
            m_bus.Move(dx, dy);
            cmntName.ParentRect = m_rect;
            cmntBirth.ParentRect = m_rect;
            cmntDeath.ParentRect = m_rect;
            DefineCover();
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
            {
                return false;
            }
            Move(dx, dy);
            return true;
        }

        /// <summary>Version, rectangle, colour; the comments under name + "_Name", "_Birth", "_Death".</summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                regkey.SetValue(name, new string[] { m_version.ToString(),
                    m_rect.X.ToString(), m_rect.Y.ToString(), m_rect.Width.ToString(), m_rect.Height.ToString(),
                    Color.A.ToString(), Color.R.ToString(), Color.G.ToString(), Color.B.ToString() },
                    RegistryValueKind.MultiString);
                cmntName.IntoRegistry(regkey, name + "_Name");
                cmntBirth.IntoRegistry(regkey, name + "_Birth");
                cmntDeath.IntoRegistry(regkey, name + "_Death");
            }
            catch { }
        }

        public static Person FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                if (strs == null || strs.Length != 9 || Convert.ToInt32(strs[0]) != 801)
                {
                    return null;
                }
                RectangleF rc = Auxi_Convert.ToRectangleF(strs, 1);
                CommentToRect cmName = CommentToRect.FromRegistry(frm, rc, regkey, name + "_Name");
                CommentToRect cmBirth = CommentToRect.FromRegistry(frm, rc, regkey, name + "_Birth");
                CommentToRect cmDeath = CommentToRect.FromRegistry(frm, rc, regkey, name + "_Death");
                if (cmName == null || cmBirth == null || cmDeath == null)
                {
                    return null;
                }
                Person person = new Person(frm, mvr, rc, Auxi_Convert.ToColor(strs, 5), cmName.Text);
                person.cmntName = cmName;
                person.cmntBirth = cmBirth;
                person.cmntDeath = cmDeath;
                return person;
            }
            catch
            {
                return null;
            }
        }
    }
}

/*
 * Keeps a Windows Forms control and any number of text comments together as one object that a
 * Mover can move and resize. ResizingAndRange reads the control's minimum and maximum sizes to
 * decide which directions may be resized and within what range, and DefineResize narrows that with
 * the caller's choice. DefineCover then builds nine nodes around the control plus one per comment.
 * MoveNode turns drags on those nodes into border moves or whole moves, and each change this class
 * makes to the control's bounds is passed to the comments through ParentRect so they can follow.
 * Comments found lying wholly inside the frame around the control are moved to fixed coefficients,
 * and state is saved to and read from the registry or a binary stream in fixed field orders that
 * the readers depend on.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Wraps one control, which paints itself, so Draw paints only the comments; the control's
    /// position and size are changed directly by Move and the MoveBorder methods.
    /// </summary>
    public class CommentedControl_General : GraphicalObject
    {
        /// <summary>
        /// Form that comments are created on and measured against; CommentsEnforcedRelocation
        /// invalidates it after moving a comment.
        /// </summary>
        private readonly Form formParent;
        private Control m_control;
        /// <summary>
        /// Format number written first by IntoRegistry and IntoFile; both readers return null
        /// unless the stored value is 701.
        /// </summary>
        private int m_version = 701;
        /// <summary>
        /// Resizing actually allowed, as set by DefineResize; MoveNode switches on it and
        /// DefineCover passes it to Cover.
        /// </summary>
        private Resizing resize;
        /// <summary>
        /// Width and height limits from ResizingAndRange; MoveNode rejects any border move whose
        /// resulting size would fall outside them.
        /// </summary>
        private RectRange range;
        /// <summary>
        /// Comments in order; the list index is the position used by every per-comment method and
        /// gives the cover node number 9 + index.
        /// </summary>
        private List<CommentToRect> m_comments = new List<CommentToRect>();
        /// <summary>
        /// Passed to Cover in DefineCover and saved with the object; NodeSize exposes it.
        /// </summary>
        private int nodesOut = 6;
        /// <summary>
        /// Kept equal to FrameArea: recomputed after size changes and shifted along in Move.
        /// </summary>
        private Rectangle rcFrame;
        /// <summary>
        /// Width of the band around the control; the FrameWidth setter keeps it at 2 or more.
        /// </summary>
        private int m_framewidth = 6;
        /// <summary>
        /// Resizing that the control's size limits permit, before the caller's choice is applied.
        /// </summary>
        private Resizing resizeByAnalysis;
        /// <summary>
        /// Smallest width or height that ResizingAndRange lets the range take.
        /// </summary>
        private int minsize = 10;

        /// <summary>
        /// Builds the object without comments; ResizingAndRange must run before DefineResize, which
        /// reads the resizeByAnalysis it sets.
        /// </summary>
        public CommentedControl_General(Form frm, Control ctrl, Resizing resizeForced)
        {
            formParent = frm;
            m_control = ctrl;

            ResizingAndRange(); // defines resizeByAnalysis
            DefineResize(resizeForced);

            rcFrame = this.FrameArea;
        }
        /// <summary>
        /// Asks for Resizing.Any, so the result is whatever the control's size limits allow.
        /// </summary>
        public CommentedControl_General(Form frm, Control ctrl) : this(frm, ctrl, Resizing.Any) { }

        /// <summary>
        /// Same setup, then one comment placed by coefficients relative to the control's bounds,
        /// moved by ApprovedComment if it falls wholly inside the frame.
        /// </summary>
        public CommentedControl_General(Form frm, Control ctrl, Resizing resizeForced, double xcoef, double ycoef,
                                        string txt, Font fntCmnt, double angDeg, Color clr)
        {
            formParent = frm;
            m_control = ctrl;

            ResizingAndRange(); // defines resizeByAnalysis
            DefineResize(resizeForced);

            // comment initialization
            CommentToRect cmnt = ApprovedComment(xcoef, ycoef, txt, fntCmnt, angDeg, clr);
            m_comments.Add(cmnt);

            rcFrame = this.FrameArea;
        }
        public CommentedControl_General(Form frm, Control ctrl, double xCoef, double yCoef,
                          string txt, Font fntCmnt, double angDeg, Color clr)
                : this(frm, ctrl, Resizing.Any, xCoef, yCoef, txt, fntCmnt, angDeg, clr) { }

        public CommentedControl_General(Form frm, Control ctrl, Resizing resizeForced, Side side, SideAlignment alignment, int space,
                                     string txt, Font fntCmnt, double angDeg, Color clr)
        {
            // Coefficients are worked out from ctrl.Bounds and the measured text size, since the
            // comment is centred on the chosen point; a negative space is used as its absolute
            // value.
            PairCoef pc =
                CoefficientsForSideLocation(ctrl.Bounds, side, alignment, Math.Abs(space), Auxi_Geometry.String_RoundMeasure(frm, txt, fntCmnt));

            formParent = frm;
            m_control = ctrl;

            ResizingAndRange(); // defines resizeByAnalysis
            DefineResize(resizeForced);

            CommentToRect cmnt = ApprovedComment(pc.Xcoef, pc.Ycoef, txt, fntCmnt, angDeg, clr);
            m_comments.Add(cmnt);

            rcFrame = this.FrameArea;
        }
        public CommentedControl_General(Form frm, Control ctrl, Side side, SideAlignment alignment, int space,
                                     string txt, Font fntCmnt, double angDeg, Color clr)
            : this(frm, ctrl, Resizing.Any, side, alignment, space, txt, fntCmnt, angDeg, clr) { }

        /// <summary>
        /// Derives resizeByAnalysis and range from the control's MinimumSize and MaximumSize. Every
        /// minimum is raised to at least minsize and each maximum to at least its minimum, so a
        /// direction whose limits meet after that counts as fixed. Example: MinimumSize 50×20 and
        /// MaximumSize 200×20 give widths 50..200, height 20..20 and Resizing.WE.
        /// </summary>
        private void ResizingAndRange()
        {
            int min_width = m_control.MinimumSize.Width;
            int max_width = m_control.MaximumSize.Width;
            int min_height = m_control.MinimumSize.Height;
            int max_height = m_control.MaximumSize.Height;

            // definition according to controls size constraints
            if (min_width == max_width)
            {
                // Both pairs equal, which includes the default 0×0 limits: no resizing, and the
                // range is pinned to the current size, each side at least minsize.
                if (min_height == max_height)
                {
                    resizeByAnalysis = Resizing.None;

                    int len = Math.Max(minsize, m_control.Width);
                    int wid = Math.Max(minsize, m_control.Height);
                    range = new RectRange(len, len, wid, wid);
                }
                else
                {
                    // Width is fixed at the minimum width, at least minsize; the height limits can
                    // still meet, e.g. 5 and 8 both become 10, giving Resizing.None.
                    int len = Math.Max(minsize, min_width);
                    min_height = Math.Max(minsize, min_height);
                    max_height = Math.Max(min_height, max_height);

                    resizeByAnalysis = min_height < max_height ? Resizing.NS : Resizing.None;

                    range = new RectRange(len, len, min_height, max_height);
                }
            }
            else
            {
                // Widths differ, but raising them can still make them equal, e.g. 0 and 8 both
                // become 10.
                min_width = Math.Max(minsize, min_width);
                max_width = Math.Max(min_width, max_width);

                if (min_height == max_height)
                {
                    // Height is fixed, so only west-east resizing can remain.
                    int wid = Math.Max(minsize, min_height);

                    resizeByAnalysis = min_width < max_width ? Resizing.WE : Resizing.None;

                    range = new RectRange(min_width, max_width, wid, wid);
                }
                else
                {
                    min_height = Math.Max(minsize, min_height);
                    max_height = Math.Max(min_height, max_height);

                    // Either pair may have met during the raising above, so each direction is
                    // tested again: both open gives Any, one open gives WE or NS, neither gives
                    // None.
                    resizeByAnalysis = min_width != max_width ?
                        (min_height == max_height ? Resizing.WE : Resizing.Any) :
                        (min_height != max_height ? Resizing.NS : Resizing.None);

                    range = new RectRange(min_width, max_width, min_height, max_height);
                }
            }
        }
        /// <summary>
        /// Combines the caller's choice with resizeByAnalysis so the caller can remove resizing but
        /// never add a direction the limits forbid. With NS or WE from analysis, a forced None
        /// turns resizing off and any other forced value keeps the analysed direction, e.g.
        /// analysis WE with forced NS still gives WE.
        /// </summary>
        private void DefineResize(Resizing resizeForced)
        {
            switch (resizeByAnalysis)
            {
                // Both directions allowed, so the forced value is taken as is, including NS, WE or
                // None.
                case Resizing.Any:
                    resize = resizeForced;
                    break;
                case Resizing.NS: case Resizing.WE:
                    resize = resizeForced == Resizing.None ? resizeForced : resizeByAnalysis;
                    break;
                case Resizing.None:
                    resize = resizeByAnalysis;
                    break;
            }
        }
        /// <summary>
        /// Finds the centre of a text of size sizeTxt placed space pixels outside the given side,
        /// then converts it to coefficients of rcCtrl. On the W and E sides Left aligns the text
        /// with the top edge and Right with the bottom; on N and S they align with the left and
        /// right edges. Example: rcCtrl at (100, 50) sized 80×20, side N, Left, space 4, text
        /// 40×16: y = 50 − (4 + 8) = 38 and x = 100 + 20 = 120.
        /// </summary>
        private PairCoef CoefficientsForSideLocation(Rectangle rcCtrl, Side side, SideAlignment alignment, int space, Size sizeTxt)
        {
            Point ptMid = Auxi_Geometry.Middle(rcCtrl);
            int xCmnt = ptMid.X;
            int yCmnt = ptMid.Y;
            switch (side)
            {
                case Side.W:
                    xCmnt = rcCtrl.Left - (space + sizeTxt.Width / 2);
                    switch (alignment)
                    {
                        case SideAlignment.Left:
                            yCmnt = rcCtrl.Top + sizeTxt.Height / 2;
                            break;
                        case SideAlignment.Center:
                            yCmnt = ptMid.Y;
                            break;
                        case SideAlignment.Right:
                            yCmnt = rcCtrl.Bottom - sizeTxt.Height / 2;
                            break;
                    }
                    break;
                case Side.E:
                    xCmnt = rcCtrl.Right + space + sizeTxt.Width / 2;
                    switch (alignment)
                    {
                        case SideAlignment.Left:
                            yCmnt = rcCtrl.Top + sizeTxt.Height / 2;
                            break;
                        case SideAlignment.Center:
                            yCmnt = ptMid.Y;
                            break;
                        case SideAlignment.Right:
                            yCmnt = rcCtrl.Bottom - sizeTxt.Height / 2;
                            break;
                    }
                    break;
                case Side.N:
                    yCmnt = rcCtrl.Top - (space + sizeTxt.Height / 2);
                    switch (alignment)
                    {
                        case SideAlignment.Left:
                            xCmnt = rcCtrl.Left + sizeTxt.Width / 2;
                            break;
                        case SideAlignment.Center:
                            xCmnt = ptMid.X;
                            break;
                        case SideAlignment.Right:
                            xCmnt = rcCtrl.Right - sizeTxt.Width / 2;
                            break;
                    }
                    break;
                case Side.S:
                    yCmnt = rcCtrl.Bottom + (space + sizeTxt.Height / 2);
                    switch (alignment)
                    {
                        case SideAlignment.Left:
                            xCmnt = rcCtrl.Left + sizeTxt.Width / 2;
                            break;
                        case SideAlignment.Center:
                            xCmnt = ptMid.X;
                            break;
                        case SideAlignment.Right:
                            xCmnt = rcCtrl.Right - sizeTxt.Width / 2;
                            break;
                    }
                    break;
            }
            // The point is turned into coefficients relative to rcCtrl, the form in which
            // CommentToRect takes its position.
            return Auxi_Geometry.CoefficientsByLocation(rcCtrl, new Point(xCmnt, yCmnt));
        }
        /// <summary>
        /// Creates a comment bound to the control and tagged with this object's current ID. If its
        /// whole rectangle lies within the control bounds grown by the frame width, it is moved to
        /// coefficients (0, -12); a comment only partly inside is left where it is.
        /// </summary>
        private CommentToRect ApprovedComment(double xcoef, double ycoef, string txt, Font fnt, double angDeg, Color clr)
        {
            CommentToRect cmnt = new CommentToRect(formParent, m_control.Bounds, xcoef, ycoef, txt, fnt, angDeg, clr);
            cmnt.ParentID = this.ID;

            RectangleF rcCmnt = cmnt.RectAround;
            RectangleF rcExt = m_control.Bounds;
            rcExt.Inflate(m_framewidth, m_framewidth);
            if (rcExt.Contains(rcCmnt))
            {
                cmnt.NewLocationByCoefficients(0, -12);
            }
            return cmnt;
        }
        /// <summary>
        /// Applies the same inside test as ApprovedComment to every comment, then rebuilds the
        /// cover because comment frames may have moved.
        /// </summary>
        public void CheckCommentsLocation()
        {
            RectangleF rcExt = m_control.Bounds;
            rcExt.Inflate(m_framewidth, m_framewidth);
            RectangleF rcCmnt;
            foreach (CommentToRect cmnt in m_comments)
            {
                rcCmnt = cmnt.RectAround;
                if (rcExt.Contains(rcCmnt))
                {
                    cmnt.NewLocationByCoefficients(0, -12);
                }
            }
            DefineCover();
        }
        /// <summary>
        /// Single-comment version; the cover is rebuilt whether or not the comment was moved.
        /// </summary>
        public void CheckCommentLocation(CommentToRect cmnt)
        {
            RectangleF rcExt = m_control.Bounds;
            rcExt.Inflate(m_framewidth, m_framewidth);
            if (rcExt.Contains(cmnt.RectAround))
            {
                cmnt.NewLocationByCoefficients(0, -12);
            }
            DefineCover();
        }

        /// <summary>
        /// Control bounds grown by the frame width on each side. Example: control at (100, 50)
        /// sized 80×20 with width 6 gives left 94, top 44, right 186, bottom 76.
        /// </summary>
        public Rectangle FrameArea
        {
            get { return Rectangle.FromLTRB(m_control.Left - m_framewidth, m_control.Top - m_framewidth,
                                            m_control.Right + m_framewidth, m_control.Bottom + m_framewidth); }
        }
        /// <summary>
        /// Smallest rectangle covering the control and every comment; with no comments it equals
        /// the control's bounds.
        /// </summary>
        public RectangleF RectAround
        {
            get
            {
                RectangleF rc = m_control.Bounds;
                foreach (CommentToRect cmnt in m_comments)
                {
                    rc = RectangleF.Union(rc, cmnt.RectAround);
                }
                return rc;
            }
        }
        /// <summary>
        /// Offset of the control's top-left from the top-left of RectAround; both parts are zero or
        /// more, e.g. a comment reaching 30 pixels above the control gives a height part of 30.
        /// </summary>
        public SizeF ControlShift
        {
            get {
                RectangleF rc = this.RectAround;
                return new SizeF(m_control.Left - rc.Left, m_control.Top - rc.Top);
            }
        }
        /// <summary>
        /// Always false, and sealed so derived classes cannot change it.
        /// </summary>
        public sealed override bool ShowCover { get { return false; } }
        public int Version { get { return m_version; } }

        public Form ParentForm { get { return formParent; } }
        /// <summary>
        /// Hides the base ID so that setting it also updates ParentID of every comment; an
        /// assignment made through a GraphicalObject reference reaches only the base property.
        /// </summary>
        new public long ID
        {
            get { return base.ID; }
            set
            {
                base.ID = value;
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].ParentID = base.ID;
                }
            }
        }
        /// <summary>
        /// The control itself is shown only while both Visible and VisibleAsMember are true; the
        /// VisibleAsMember setter applies the same rule.
        /// </summary>
        public bool Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;
                m_control.Visible = base.Visible && base.VisibleAsMember;
            }
        }
        new public bool VisibleAsMember
        {
            get { return base.VisibleAsMember; }
            set
            {
                base.VisibleAsMember = value;
                m_control.Visible = base.Visible && base.VisibleAsMember;
            }
        }
        /// <summary>
        /// Passes the value to every current comment before setting it on this object; comments
        /// added later keep their own setting.
        /// </summary>
        new public bool Movable
        {
            get { return base.Movable; }
            set
            {
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].Movable = value;
                }
                base.Movable = value;
            }
        }
        /// <summary>
        /// Set-only; applies one transparency to the object and to every comment at once.
        /// </summary>
        new public bool TransparentForMover_Entirely
        {
            set
            {
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].TransparentForMover = value;
                }
                this.TransparentForMover = value;
            }
        }

        public Control Control { get { return m_control; } }
        
        /// <summary>
        /// Reads the control's font; setting it changes the control and then every comment.
        /// </summary>
        public Font Font
        {
            get { return m_control.Font; }
            set { ControlFont = value; CommentsFont = value; }
        }

        /// <summary>
        /// After a font change the control may change size, so comments get the new bounds,
        /// comments now inside the frame are moved, and the cover is rebuilt.
        /// </summary>
        public Font ControlFont
        {
            get { return m_control.Font; }
            set
            {
                m_control.Font = value;
                m_control.Update();
                InformRelatedElements();
                CheckCommentsLocation();
                DefineCover();
            }
        }
        public Color ControlColor
        {
            get { return m_control.BackColor; }
            set { m_control.BackColor = value; }
        }
        /// <summary>
        /// Setting goes through Move with the difference from the current location, so the comments
        /// and frame follow.
        /// </summary>
        public Point ControlLocation
        {
            get { return m_control.Location; }
            set { Move(value.X - m_control.Left, value.Y - m_control.Top); }
        }
        public int NodeSize
        {
            get { return nodesOut; }
            // Only derived classes may change it; the cover is rebuilt at once.
            protected set { nodesOut = value; DefineCover(); }
        }

        /// <summary>
        /// Setting uses the absolute value with a floor of 2, e.g. -8 becomes 8 and 1 becomes 2,
        /// then re-checks comments against the new frame.
        /// </summary>
        public int FrameWidth
        {
            get { return m_framewidth; }
            set
            {
                m_framewidth = Math.Max(2, Math.Abs(value));
                rcFrame = this.FrameArea;
                CheckCommentsLocation();
                DefineCover();
            }
        }

        /// <summary>
        /// Searches from the end, so with duplicate IDs the last index wins; returns -1 when no
        /// comment matches.
        /// </summary>
        public int CommentOrderByID(long idCmnt)
        {
            for (int i = m_comments.Count - 1; i >= 0; i--)
            {
                if (idCmnt == m_comments[i].ID) return i;
            }
            return -1;
        }
        public int CommentsNumber { get { return m_comments.Count; } }

        /// <summary>
        /// Set-only; each SetCommentFont rebuilds the cover, then CheckCommentsLocation moves
        /// comments that grew into the frame.
        /// </summary>
        public Font CommentsFont
        {
            set { for (int i = m_comments.Count - 1; i >= 0; i--) SetCommentFont(i, value); CheckCommentsLocation(); }
        }
        /// <summary>
        /// Set-only; colour does not change size, so the cover is not rebuilt.
        /// </summary>
        public Color CommentsColor
        {
            set { for (int i = m_comments.Count - 1; i >= 0; i--) SetCommentColor(i, value); }
        }
        /// <summary>
        /// Set-only; only TransparentForMover of each comment changes, set to the inverse of the
        /// value, while their Movable flags are left alone.
        /// </summary>
        public bool CommentsMovable
        {
            set { bool tr = !value; for (int i = m_comments.Count - 1; i >= 0; i--) m_comments[i].TransparentForMover = tr; }
        }
        /// <summary>
        /// Takes a ready comment, sets its ParentID and inserts it without the inside-frame check.
        /// The position is clamped to 0..Count, e.g. -3 inserts first and Count + 5 appends.
        /// </summary>
        public void InsertComment(int iPos, CommentToRect cmnt)
        {
            cmnt.ParentID = this.ID;
            iPos = Math.Min(Math.Max(0, iPos), m_comments.Count);
            m_comments.Insert(iPos, cmnt);
            DefineCover();
        }
        /// <summary>
        /// Builds the comment through ApprovedComment, so it is moved if it lies wholly inside the
        /// frame.
        /// </summary>
        public void InsertComment(int iPos, double xcoef, double ycoef,
                                  string txt, Font fnt, double angDeg, Color clr)
        {
            CommentToRect cmnt = ApprovedComment(xcoef, ycoef, txt, fnt, angDeg, clr);
            cmnt.ParentID = this.ID;
            iPos = Math.Min(Math.Max(0, iPos), m_comments.Count);
            m_comments.Insert(iPos, cmnt);
            DefineCover();
        }
        /// <summary>
        /// Places the comment beside a side of the control's current bounds the same way the
        /// side-based constructor does.
        /// </summary>
        public void InsertComment(int iPos, Side side, SideAlignment alignment, int space,
                                  string txt, Font fnt, double angDeg, Color clr)
        {
            PairCoef pc = CoefficientsForSideLocation(m_control.Bounds, side, alignment,
                                                      Math.Abs(space), Auxi_Geometry.String_RoundMeasure(formParent, txt, fnt));
            CommentToRect cmnt = ApprovedComment(pc.Xcoef, pc.Ycoef, txt, fnt, angDeg, clr);
            cmnt.ParentID = this.ID;
            iPos = Math.Min(Math.Max(0, iPos), m_comments.Count);
            m_comments.Insert(iPos, cmnt);
            DefineCover();
        }
        /// <summary>
        /// Appends, because Count is the last valid insert position.
        /// </summary>
        public void AddComment(double xcoef, double ycoef, string txt, Font fnt, double angDeg, Color clr)
        {
            InsertComment(m_comments.Count, xcoef, ycoef, txt, fnt, angDeg, clr);
        }
        public void AddComment(Side side, SideAlignment alignment, int space,
                               string txt, Font fnt, double angDeg, Color clr)
        {
            InsertComment(m_comments.Count, side, alignment, space, txt, fnt, angDeg, clr);
        }
        public void AddComment(CommentToRect cmnt)
        {
            InsertComment(m_comments.Count, cmnt);
        }
        /// <summary>
        /// An index outside 0..Count - 1 is ignored.
        /// </summary>
        public void RemoveComment(int iPos)
        {
            if (0 <= iPos && iPos < m_comments.Count)
            {
                m_comments.RemoveAt(iPos);
                DefineCover();
            }
        }
        /// <summary>
        /// The index is clamped into 0..Count - 1, so an out-of-range value reads the first or last
        /// comment; with no comments the index becomes -1 and the list indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool CommentIsFixed(int iPos)
        {
            return m_comments[Math.Min(Math.Max(0, iPos), m_comments.Count - 1)].TransparentForMover;
        }
        /// <summary>
        /// A fixed comment is transparent for the mover; out-of-range indices are ignored.
        /// </summary>
        public void FixComment(int iPos)
        {
            if (0 <= iPos && iPos < m_comments.Count)
            {
                m_comments[iPos].TransparentForMover = true;
            }
        }
        public void UnfixComment(int iPos)
        {
            if (0 <= iPos && iPos < m_comments.Count)
            {
                m_comments[iPos].TransparentForMover = false;
            }
        }

        /// <summary>
        /// Returns null for an index out of range.
        /// </summary>
        public Font GetCommentFont(int iPos)
        {
            if (0 <= iPos && iPos < m_comments.Count) return m_comments[iPos].Font;
            return null;
        }
        public void SetCommentFont(int iPos, Font fnt)
        {
            if (0 <= iPos && iPos < m_comments.Count) { m_comments[iPos].Font = fnt; DefineCover(); }
        }
        /// <summary>
        /// Returns black for an index out of range.
        /// </summary>
        public Color GetCommentColor(int iPos)
        {
            if (0 <= iPos && iPos < m_comments.Count) return m_comments[iPos].Color;
            return Color.Black;
        }
        public void SetCommentColor(int iPos, Color clr)
        {
            if (0 <= iPos && iPos < m_comments.Count) m_comments[iPos].Color = clr;
        }
        /// <summary>
        /// Clamps like CommentIsFixed, with the same exception on an empty list.
        /// </summary>
        public string GetCommentText(int iPos)
        {
            return m_comments[Math.Min(Math.Max(0, iPos), m_comments.Count - 1)].Text;
        }
        public CommentToRect Comment(int iPos)
        {
            return m_comments[Math.Min(Math.Max(0, iPos), m_comments.Count - 1)];
        }
        /// <summary>
        /// Paints only the comments, and only while the object is visible both alone and as a
        /// member.
        /// </summary>
        public void Draw(Graphics grfx)
        {
            if (this.Visible && this.VisibleAsMember)
            {
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].Draw(grfx);
                }
            }
        }
        /// <summary>
        /// Rejects positions outside 0..mover.Count and inserts nothing while the object is hidden.
        /// Each insertion at the same iPos pushes earlier ones back, so the visible comments end up
        /// at iPos in reverse list order, followed by this object.
        /// </summary>
        public void IntoMover(Mover mover, int iPos)
        {
            if (iPos < 0 || mover.Count < iPos) return;

            if (this.Visible && this.VisibleAsMember)
            {
                mover.Insert(iPos, this);
                for (int i = 0; i < m_comments.Count; i++)
                {
                    if (m_comments[i].Visible) mover.Insert(iPos, m_comments[i]);
                }
            }
        }
        /// <summary>
        /// Uses FrameArea for the inside test; each comment moved triggers a mover
        /// CheckElasticFrames call and a repaint of the form. Returns true if at least one comment
        /// was moved.
        /// </summary>
        public bool CommentsEnforcedRelocation(Mover mover)
        {
            bool inside = false;
            RectangleF rcExt = this.FrameArea;
            RectangleF rcCmnt;
            for (int i=0; i<m_comments.Count; i++)
            {
                rcCmnt = m_comments[i].RectAround;
                if (rcExt.Contains(rcCmnt))
                {
                    m_comments[i].NewLocationByCoefficients(0, -12);
                    mover.CheckElasticFrames();
                    formParent.Invalidate();
                    inside = true;
                }
            }
            return inside;
        }
        /// <summary>
        /// Takes the first nine nodes of a Cover built on the control's rectangle, whose right and
        /// bottom are the last pixel inside, and appends one node per comment frame numbered 9 +
        /// index. MoveNode reads nodes 0 to 7 as the corners and sides clockwise from the top-left,
        /// and 8 as the whole-object node.
        /// </summary>
        public override void DefineCover()
        {
            rcFrame = this.FrameArea;
            Cover cvr = new Cover(m_control.Left, m_control.Right - 1, m_control.Top, m_control.Bottom - 1,
                                  resize, this.Movable, nodesOut, m_framewidth);
            CoverNode[] nodes = new CoverNode[9 + m_comments.Count];
            for (int i = 0; i < 9; i++)
            {
                nodes[i] = cvr[i];
            }
            for (int i = 0; i < m_comments.Count; i++)
            {
                nodes[9 + i] = new CoverNode(9 + i, m_comments[i].Frame);
            }
            cover = new Cover(nodes);
            // Transparency is applied after the cover is made, so a rebuilt cover keeps it.
            if (this.TransparentForMover) cover.SetBehaviour(Behaviour.Transparent);
        }
        /// <summary>
        /// Shifts only the control and the frame; comments get the new bounds through ParentRect in
        /// InformRelatedElements.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            m_control.Left += dx; m_control.Top += dy;
            rcFrame.X += dx; rcFrame.Y += dy;
            InformRelatedElements();
        }
        /// <summary>
        /// Passes the current control bounds to every comment; runs after each change this class
        /// makes to the control's location or size.
        /// </summary>
        private void InformRelatedElements()
        {
            for (int i = 0; i < m_comments.Count; i++)
            {
                m_comments[i].ParentRect = m_control.Bounds;
            }
        }

        /// <summary>
        /// Handles left-button drags only and returns true only when a border moved; whole-object
        /// moves and other buttons give false. Each border moves only if the new size stays within
        /// range, and a corner tests width and height separately, so one may move while the other
        /// is blocked.
        /// </summary>
        public override bool MoveNode(int iNode, int dx, int dy, Point ptM, MouseButtons mb)
        {
            bool change = false;
            if (mb == MouseButtons.Left)
            {
                int newWidth, newHeight;
                switch (resize)
                {
                    case Resizing.Any:
                        switch (iNode)
                        {
                            // Example: height 30 with range 20..100 and dy = 15 gives newHeight
                            // 15, so the top stays put while the left border may still move.
                            case 0:
                                newHeight = m_control.Height - dy;
                                if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                {
                                    MoveBorder_Top(dy); change = true;
                                }
                                newWidth = m_control.Width - dx;
                                if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                {
                                    MoveBorder_Left(dx); change = true;
                                }
                                break;
                            case 1:
                                newHeight = m_control.Height - dy;
                                if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                {
                                    MoveBorder_Top(dy); change = true;
                                }
                                break;
                            case 2:
                                newHeight = m_control.Height - dy;
                                if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                {
                                    MoveBorder_Top(dy); change = true;
                                }
                                newWidth = m_control.Width + dx;
                                if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                {
                                    MoveBorder_Right(dx); change = true;
                                }
                                break;
                            case 3:
                                newWidth = m_control.Width + dx;
                                if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                {
                                    MoveBorder_Right(dx); change = true;
                                }
                                break;
                            case 4:
                                newHeight = m_control.Height + dy;
                                if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                {
                                    MoveBorder_Bottom(dy); change = true;
                                }
                                newWidth = m_control.Width + dx;
                                if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                {
                                    MoveBorder_Right(dx); change = true;
                                }
                                break;
                            case 5:
                                newHeight = m_control.Height + dy;
                                if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                {
                                    MoveBorder_Bottom(dy); change = true;
                                }
                                break;
                            case 6:
                                newHeight = m_control.Height + dy;
                                if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                {
                                    MoveBorder_Bottom(dy); change = true;
                                }
                                newWidth = m_control.Width - dx;
                                if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                {
                                    MoveBorder_Left(dx); change = true;
                                }
                                break;
                            case 7:
                                newWidth = m_control.Width - dx;
                                if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                {
                                    MoveBorder_Left(dx); change = true;
                                }
                                break;
                            // Node 8 and any other index, including comment nodes 9 and up, move
                            // the whole object.
                            case 8:
                            default:
                                Move(dx, dy);
                                break;
                        }
                        break;
                    // Only top and bottom nodes resize; side nodes 3 and 7 fall to default and
                    // move the object.
                    case Resizing.NS:
                        switch (iNode)
                        {
                            case 0: case 1: case 2:
                                newHeight = m_control.Height - dy;
                                if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                {
                                    MoveBorder_Top(dy); change = true;
                                }
                                break;
                            case 4: case 5: case 6:
                                newHeight = m_control.Height + dy;
                                if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                {
                                    MoveBorder_Bottom(dy); change = true;
                                }
                                break;
                            case 8:
                            default:
                                Move(dx, dy);
                                break;
                        }
                        break;
                    // Only left and right nodes resize; nodes 1 and 5 fall to default and move the
                    // object.
                    case Resizing.WE:
                        switch (iNode)
                        {
                            case 0: case 6: case 7:
                                newWidth = m_control.Width - dx;
                                if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                {
                                    MoveBorder_Left(dx); change = true;
                                }
                                break;
                            case 2: case 3: case 4:
                                newWidth = m_control.Width + dx;
                                if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                {
                                    MoveBorder_Right(dx); change = true;
                                }
                                break;
                            case 8:
                            default:
                                Move(dx, dy);
                                break;
                        }
                        break;
                    // Every node moves the object.
                    case Resizing.None:
                        Move(dx, dy);
                        break;
                }
            }
            return change;
        }
        /// <summary>
        /// Moves the top edge and changes height by the opposite amount so the bottom stays fixed,
        /// e.g. top 50 height 30 with dy = 5 gives top 55 height 25, bottom still 80.
        /// </summary>
        private void MoveBorder_Top(int dy)
        {
            m_control.Top += dy;
            m_control.Height -= dy;
            rcFrame = this.FrameArea;
            InformRelatedElements();
        }
        /// <summary>
        /// The top stays, so only the height changes.
        /// </summary>
        private void MoveBorder_Bottom(int dy)
        {
            m_control.Height += dy;
            rcFrame = this.FrameArea;
            InformRelatedElements();
        }
        /// <summary>
        /// Left-edge counterpart of MoveBorder_Top: the right edge stays fixed.
        /// </summary>
        private void MoveBorder_Left(int dx)
        {
            m_control.Left += dx;
            m_control.Width -= dx;
            rcFrame = this.FrameArea;
            InformRelatedElements();
        }
        private void MoveBorder_Right(int dx)
        {
            m_control.Width += dx;
            rcFrame = this.FrameArea;
            InformRelatedElements();
        }

        /// <summary>
        /// Writes 25 strings in the order FromRegistry_By expects, then each comment under name +
        /// "_cmnt_" + index. Any exception is swallowed, so a failure can leave no entry or only
        /// part of one without notice.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                // The count and order of these strings must match the length check and indices
                // used in FromRegistry_By.
                regkey.SetValue(name, new string[]
                {
                    m_version.ToString() // 0
                    , Visible.ToString() // 1
                    , VisibleAsMember.ToString() // 2
                    , Movable.ToString() // 3
                    , ID.ToString() // 4
                    , m_control.Left.ToString() // 5
                    , m_control.Top.ToString() // 6
                    , m_control.Width.ToString() // 7
                    , m_control.Height.ToString() // 8
                    , m_control.MinimumSize.Width.ToString() // 9
                    , m_control.MinimumSize.Height.ToString() // 10
                    , m_control.MaximumSize.Width.ToString() // 11
                    , m_control.MaximumSize.Height.ToString() // 12
                    , ((int)resize).ToString() // 13
                    , nodesOut.ToString() // 14
                    , m_framewidth.ToString() // 15
                    , m_comments.Count.ToString() // 16
                    , this.ControlFont.Name.ToString() // 17
                    , this.ControlFont.SizeInPoints.ToString() // 18
                    , ((int)this.ControlFont.Style).ToString() // 19
                    , this.ControlColor.A.ToString() // 20
                    , this.ControlColor.R.ToString() // 21
                    , this.ControlColor.G.ToString() // 22
                    , this.ControlColor.B.ToString() // 23
                    , this.TransparentForMover.ToString() // 24
                }, RegistryValueKind.MultiString);

                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].IntoRegistry(regkey, name + "_cmnt_" + i.ToString());
                }
            }
            catch { }
        }
        /// <summary>
        /// Restores an object of this class; the lambda builds it from the stored resizing.
        /// </summary>
        public static CommentedControl_General FromRegistry
            (Form form, RegistryKey regkey, string name, Control ctrl)
        {
            return FromRegistry_By(form, regkey, name, ctrl, resize => new CommentedControl_General(form, ctrl, resize));
        }
        /// <summary>
        /// FromRegistry for this class and the derived ones: create makes the object without comments
        /// from the stored resizing, after the stored bounds and sizes are put on ctrl.
        /// </summary>
        protected static T FromRegistry_By<T>(Form form, RegistryKey regkey, string name, Control ctrl,
            Func<Resizing, T> create) where T : CommentedControl_General
        {
            // Any exception, such as a missing or wrongly typed value, yields null.
            try
            {
                string[] values = (string[])regkey.GetValue(name);
                // Requires exactly 25 strings and version 701, matching IntoRegistry.
                if (values != null && values.Length == 25 && Convert.ToInt32(values[0]) == 701)
                {
                    // Bounds and size limits are put on ctrl before create, because the
                    // constructor's ResizingAndRange reads them.
                    ctrl.Bounds = Auxi_Convert.ToRectangle(values, 5);
                    ctrl.MinimumSize = Auxi_Convert.ToSize(values, 9);
                    ctrl.MaximumSize = Auxi_Convert.ToSize(values, 11);

                    T c = create((Resizing)Convert.ToInt32(values[13]));
                    if (c != null)
                    {
                        // ID is set before comments are read so their stored ParentID can be
                        // matched against it.
                        c.ID = Convert.ToInt64(values[4]);
                        c.ControlFont = Auxi_Convert.ToFont(values, 17);
                        c.ControlColor = Auxi_Convert.ToColor(values, 20);
                        c.Visible = Convert.ToBoolean(values[1]);
                        c.VisibleAsMember = Convert.ToBoolean(values[2]);
                        // Movable is set while there are no comments yet, so loaded comments keep
                        // their own stored flag.
                        c.Movable = Convert.ToBoolean(values[3]);
                        // Transparency is only switched on here; a stored false leaves whatever
                        // create produced.
                        if (Convert.ToBoolean(values[24])) c.TransparentForMover = true;

                        Rectangle rcCtrl = ctrl.Bounds;
                        int numComments = Convert.ToInt32(values[16]);
                        for (int i = 0; i < numComments; i++)
                        {
                            CommentToRect cmnt = CommentToRect.FromRegistry(form, rcCtrl, regkey, name + "_cmnt_" + i.ToString());
                            // A comment is kept only if it names this ID as parent and its parent
                            // rectangle equals the restored bounds; others are skipped silently.
                            if (cmnt != null && cmnt.ParentID == c.ID && cmnt.ParentRect == ctrl.Bounds)
                            {
                                c.AddComment(cmnt);
                            }
                        }
                    }
                    return c;
                }
                else return null;
            }
            catch { return null; }
        }
        /// <summary>
        /// Writes the fields in a fixed binary order that FromFile reads back in the same order,
        /// followed by each comment writing itself. Exceptions are swallowed.
        /// </summary>
        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                bw.Write(m_version);
                bw.Write(this.Visible);
                bw.Write(this.VisibleAsMember);
                bw.Write(this.Movable);
                bw.Write(this.ID);
                Auxi_IO.Write_Rectangle(bw, m_control.Bounds);
                Auxi_IO.Write_Size(bw, m_control.MinimumSize);
                Auxi_IO.Write_Size(bw, m_control.MaximumSize);
                bw.Write((int)resize);
                bw.Write(nodesOut);
                bw.Write(m_framewidth);
                bw.Write(m_comments.Count);
                Auxi_IO.Write_Font(bw, this.ControlFont);
                Auxi_IO.Write_Color(bw, this.ControlColor);
                bw.Write(this.TransparentForMover);

                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].IntoFile(bw);
                }
            }
            catch { }
        }
        /// <summary>
        /// Reads what IntoFile wrote, in the same order, and returns null on a version other than
        /// 701 or on any exception.
        /// </summary>
        public static CommentedControl_General FromFile(Form form, BinaryReader br, Control ctrl)
        {
            try
            {
                int version = br.ReadInt32();
                if (version != 701) return null;
                bool vis = br.ReadBoolean(); bool visM = br.ReadBoolean(); bool mov = br.ReadBoolean();
                long ID = br.ReadInt64();
                // Bounds and limits go on ctrl before the constructor, which derives resizing and
                // range from them.
                ctrl.Bounds = Auxi_IO.Read_Rectangle(br);
                ctrl.MinimumSize = Auxi_IO.Read_Size(br);
                ctrl.MaximumSize = Auxi_IO.Read_Size(br);
                Resizing ctrlResize = (Resizing)br.ReadInt32();
                int nodeSize = br.ReadInt32();
                int framewidth = br.ReadInt32();

                CommentedControl_General c = new CommentedControl_General(form, ctrl, ctrlResize);
                if (c != null)
                {
                    c.ID = ID;
                    // Goes through the setter, so the stored width gets the floor of 2 and
                    // comments are re-checked.
                    c.FrameWidth = framewidth;
                    int numComments = br.ReadInt32();
                    c.ControlFont = Auxi_IO.Read_Font(br);
                    c.ControlColor = Auxi_IO.Read_Color(br);
                    bool tr = br.ReadBoolean();

                    Rectangle rcCtrl = ctrl.Bounds;
                    for (int i = 0; i < numComments; i++)
                    {
                        // Unlike the registry path, comments are added without checking ParentID
                        // or parent rectangle.
                        CommentToRect cmnt = CommentToRect.FromFile(form, rcCtrl, br);
                        if (cmnt != null)
                        {
                            c.AddComment(cmnt);
                        }
                    }
                    // Flags are set after the comments are added, so the Movable setter also
                    // reaches them.
                    c.Visible = vis;
                    c.VisibleAsMember = visM;
                    c.Movable = mov;
                    if (tr) c.TransparentForMover = tr;
                }
                return c;
            }
            catch { return null; }
        }
    }
}

/*
 * Draws a framed text label onto a form and lets a Mover drag or resize it. Draw paints the back,
 * the frame and the clipped text, then the comment. DefineCover lays out nine nodes; Press records
 * the drag limits for a corner or border, and MoveNode then reshapes the rectangle inside them.
 * Each change of the rectangle is followed by DefineCover and InformComment, so the cover and the
 * comment's parent rectangle keep up with it. IntoRegistry writes a 28-string record, and
 * FromRegistry reads it back through a factory so that a derived class is restored as its own
 * type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    /// <summary>
    /// A rectangular text label drawn on the form: the text is placed by ContentAlignment, the back
    /// is the form's own (BackByDefault) or a chosen colour, the frame is a line or sunken, and the
    /// height can follow the font. It is moved by its body, resized by corners and borders (only
    /// sideways while the height follows the font) and can have one comment.
    /// </summary>
    public class Label_Uni : GraphicalObject {
        /// <summary>
        /// Size limits in pixels. The constructor raises width and height to at least 20 and 12,
        /// and Press passes all three as the resize range, so a drag keeps the label between 20×12
        /// and 4000×4000.
        /// </summary>
        static float minWidth = 20, minHeight = 12, maxSize = 4000;
        protected Form m_form;
        protected Mover m_supervisor;
        private RectangleF m_rc;
        protected string m_text;
        private Font m_font;
        /// <summary>
        /// The line colour starts dark grey and the back white; the back colour is used only when
        /// bBackByDefault is false.
        /// </summary>
        private Color clrText, clrLine = Color.DarkGray, clrBack = Color.White;
        private bool bBackByDefault = true, bShowFrame = true, bAdjustHeight = false;
        private RectFrameType m_frame;
        private ContentAlignment m_align = ContentAlignment.MiddleLeft;
        /// <summary>
        /// Null while the label has no comment; CommentExist and every use of the comment test this
        /// first.
        /// </summary>
        protected Comment_toRectangle_Uni m_cmnt;
        /// <summary>
        /// Press fills these for the pressed corner or border, and MoveNode reads them during the
        /// drag that follows.
        /// </summary>
        private PointF ptEndIn, ptEndOut;
        private RectangleF rcForPressedMouse;
        /// <summary>
        /// Only stored and returned through TuningForm.
        /// </summary>
        private Form_Tuning_Label_Uni formTuning;

        public Label_Uni(Form frm, Mover mvr, RectangleF rc, string txt, Font fnt, Color clr, RectFrameType frame) {
            m_form = frm;
            m_supervisor = mvr;
            // Too small a size is raised, never refused: a rectangle 10 wide and 5 high becomes 20
            // by 12, keeping its left-top corner.
            m_rc = new RectangleF(rc.X, rc.Y, Math.Max(minWidth, rc.Width), Math.Max(minHeight, rc.Height));
            m_text = txt;
            // A null font falls back to the form's font, so m_font is never null after
            // construction.
            m_font = (fnt != null) ? fnt : frm.Font;
            clrText = clr;
            m_frame = frame;
        }

        public RectangleF MainElementArea { get { return m_rc; } }
        /// <summary>The area inside the frame, where the text is aligned.</summary>
        public RectangleF TextArea { get { return RectangleF.Inflate(m_rc, -3, -2); } }
        /// <summary>
        /// The comment widens the area only while it is both visible and visible as a member.
        /// </summary>
        public RectangleF RectAround { get { return CommentInView ? RectangleF.Union(m_rc, m_cmnt.RectAround) : m_rc; } }
        public float Right { get { return m_rc.Right; } }
        public float Bottom { get { return m_rc.Bottom; } }

        public bool BackByDefault { get { return bBackByDefault; } set { bBackByDefault = value; } }
        /// <summary>The back colour used when BackByDefault is false.</summary>
        public Color BackColor_Customized { get { return clrBack; } set { clrBack = value; } }
        public Color TextColor { get { return clrText; } set { clrText = value; } }
        public Color LineColor { get { return clrLine; } set { clrLine = value; } }
        /// <summary>The text font; with HeightAdjustmentToFont the height follows it.</summary>
        public Font LabelFont { get { return m_font; }
                                // A null value is ignored. A new font reruns AdjustHeight, which
                                // also rebuilds the cover and updates the comment's parent
                                // rectangle.
                                set { if (value != null) { m_font = value; AdjustHeight(); } } }
        public Font Font { get { return m_font; } }
        public ContentAlignment ContentAlignment { get { return m_align; } set { m_align = value; } }
        public RectFrameType FrameType { get { return m_frame; } set { m_frame = value; } }
        public bool ShowFrame { get { return bShowFrame; } set { bShowFrame = value; } }
        public bool HeightAdjustmentToFont { get { return bAdjustHeight; }
                                             set { bAdjustHeight = value; AdjustHeight(); } }
        private void AdjustHeight() {
            // The height becomes one line of the font plus 4: if "ABW" measures 15 high, the label
            // becomes 19 high. Without the flag the height stays, but the cover and the comment
            // are still refreshed.
            if (bAdjustHeight) m_rc.Height = Auxi_Geometry.String_Measure(m_form, "ABW", m_font).Height + 4;
            DefineCover(); InformComment();
        }
        /// <summary>Copies everything of the view except the text, the place and the comment.</summary>
        public void CopyView_MainElement(Label_Uni src) {
            // Fields are copied directly, so no setter runs here. AdjustHeight at the end then
            // applies the copied font and flag to this label's height, cover and comment.
            bBackByDefault = src.bBackByDefault; clrBack = src.clrBack;
            clrText = src.clrText; clrLine = src.clrLine; m_align = src.m_align;
            m_frame = src.m_frame; bShowFrame = src.bShowFrame;
            m_font = src.m_font; bAdjustHeight = src.bAdjustHeight;
            AdjustHeight();
        }
        public Form_Tuning_Label_Uni TuningForm { get { return formTuning; } set { formTuning = value; } }

        public bool CommentExist { get { return m_cmnt != null; } }
        public bool CommentInView { get { return CommentExist && m_cmnt.Visible && m_cmnt.VisibleAsMember; } }
        public Comment_toRectangle_Uni Comment { get { return m_cmnt; }
                                                 protected set { m_cmnt = value;
                                                                 // A new comment is tied to the current rectangle and
                                                                 // to this object's ID; a null value just removes the
                                                                 // comment.
                                                                 if (value != null) { m_cmnt.ParentRect = m_rc; m_cmnt.ParentID = ID; } } }
        public void SetComment(Side side, SideAlignment alignment, string txt, Font fnt, Color clr) {
            // Default gap of 2 between the label and its comment.
            SetComment(side, alignment, 2, txt, fnt, clr);
        }
        public void SetComment(Side side, SideAlignment alignment, string txt) {
            // Uses the label's own font and the form's text colour.
            SetComment(side, alignment, 2, txt, m_font, m_form.ForeColor);
        }
        protected void SetComment(Side side, SideAlignment alignment, float space, string txt, Font fnt, Color clr) {
            PointF pt; TextBasis basis;
            // Turns side, alignment and gap into the comment's anchor point and text basis,
            // measured from the current rectangle.
            Auxi_Convert.SideAlignmentIntoPointBase(m_rc, side, alignment, space, out pt, out basis);
            Comment = new Comment_toRectangle_Uni(m_form, m_supervisor, m_rc, pt, basis, txt, fnt, 0, clr, RectangleF.Empty);
        }
        /// <summary>
        /// Called after each change of m_rc, because the comment places itself against its parent
        /// rectangle.
        /// </summary>
        private void InformComment() { if (CommentExist) m_cmnt.ParentRect = m_rc; }

        public void Draw(Graphics grfx) {
            if (!Visible || !VisibleAsMember) return;
            // With BackByDefault nothing is filled, and whatever lies under the label shows
            // through.
            if (!bBackByDefault) using (SolidBrush brush = new SolidBrush(clrBack)) grfx.FillRectangle(brush, m_rc);
            if (bShowFrame) {
                // The sunken border is drawn on the rectangle rounded to whole pixels; the line
                // frame uses the exact float rectangle.
                if (m_frame == RectFrameType.Sunken) ControlPaint.DrawBorder3D(grfx, Rectangle.Round(m_rc), Border3DStyle.Sunken);
                else using (Pen pen = new Pen(clrLine)) grfx.DrawRectangle(pen, m_rc.X, m_rc.Y, m_rc.Width, m_rc.Height);
            }
            RectangleF rcText = TextArea;
            int iBasis = (int)Auxi_Convert.ContentAlignmentToRectBasic(m_align);
            // Row and column of the basis point: 0 near, 1 centre, 2 far.
            int iRow = iBasis / 3, iCol = iBasis % 3;
            // Example: a TextArea at (10,20) sized 100 by 30 with basis 5 gives row 1 and column
            // 2. The point is then (110, 35), the middle of the right edge.
            PointF pt = new PointF(rcText.Left + rcText.Width * iCol / 2, rcText.Top + rcText.Height * iRow / 2);
            // Text longer than the label is cut at its border; the clip is intersected with any
            // clip the caller has set.
            grfx.SetClip(m_rc, System.Drawing.Drawing2D.CombineMode.Intersect);
            Auxi_Drawing.Text(grfx, m_text, m_font, 0, clrText, pt, (TextBasis)iBasis);
            // ResetClip removes every clip, so the comment drawn next is not limited to the label.
            grfx.ResetClip();
            if (CommentExist) m_cmnt.Draw(grfx);
        }
        public void IntoMover(Mover mvr, int iPos) {
            // Nothing is added while the label is hidden, or when iPos is negative or past the end
            // of the mover list.
            if (!Visible || !VisibleAsMember || iPos < 0 || mvr.Count < iPos) return;
            mvr.Insert(iPos, this);
            // Inserted at the same index after the label, the comment ends up ahead of the label
            // in the mover's order.
            if (CommentInView) mvr.Insert(iPos, m_cmnt);
        }

        /// <summary>Nodes: 0-3 corners LT, RT, RB, LB; 4-7 borders left, right, top, bottom; 8 body.</summary>
        public override void DefineCover() {
            // Nine nodes, indexed as the summary lists, with the body last.
            CoverNode[] cn = new CoverNode[9];
            // While the height follows the font, the first and third size arguments are 0 instead
            // of 4 and 3. The side border size of 3 stays the same.
            Auxi_Common.Nodes_RectangleBorder(cn, 0, m_rc, bAdjustHeight ? 0 : 4, 3, bAdjustHeight ? 0 : 3);
            // The body cursor shows whether the label can be moved; MoveNode checks Movable again.
            cn[8] = new CoverNode(8, m_rc, Movable ? Cursors.SizeAll : Cursors.NoMove2D);
            cover = new Cover(cn);
            if (TransparentForMover) cover.SetBehaviour(Behaviour.Transparent);
        }
        public void Press(Point ptMouse, MouseButtons catcher, int iNode) {
            // Only a left press on a corner or border (nodes 0-7) prepares a resize. MoveNode for
            // those nodes relies on the ptEndIn, ptEndOut and rcForPressedMouse set here, so Press
            // must come first.
            if (catcher == MouseButtons.Left && iNode < 8) {
                PointF ptNearest;
                // This range keeps the rectangle from 20 wide and 12 high up to 4000 in each
                // direction.
                Auxi_Geometry.Rectangle_BorderPress(ptMouse, (RectBorderPart)iNode, Auxi_Geometry.Rectangle_Corners(m_rc),
                                                    new RectRange(minWidth, maxSize, minHeight, maxSize),
                                                    out ptNearest, out ptEndIn, out ptEndOut, out rcForPressedMouse);
            }
        }
        public override void Move(int dx, int dy) {
            m_rc.X += dx; m_rc.Y += dy;
            InformComment();
        }
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher) {
            // Other buttons are refused with false, so the Mover does not treat the drag as
            // handled.
            if (catcher != MouseButtons.Left) return false;
            // The body drags the whole label; a fixed label reports false, so the Mover knows
            // nothing moved.
            if (iNode == 8) {
                if (Movable) Move(dx, dy);
                return Movable;
            }
            PointF pt;
            // A corner follows the mouse held inside rcForPressedMouse. A border follows the
            // nearest point on its allowed segment, so the size stays within the range Press used.
            if (iNode < 4) Auxi_Geometry.Point_MoveIntoRectangle(ptMouse, rcForPressedMouse, out pt);
            else pt = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
            float l = m_rc.Left, t = m_rc.Top, r = m_rc.Right, b = m_rc.Bottom;
            // Each edge takes pt only for the nodes that touch it: node 2 (RB) changes the right
            // and bottom edges, while node 6 (top border) changes only the top.
            if (iNode == 0 || iNode == 3 || iNode == 4) l = pt.X;
            if (iNode == 1 || iNode == 2 || iNode == 5) r = pt.X;
            if (iNode == 0 || iNode == 1 || iNode == 6) t = pt.Y;
            if (iNode == 2 || iNode == 3 || iNode == 7) b = pt.Y;
            // FromLTRB rebuilds the rectangle from the four edges; the cover and the comment then
            // follow the new shape.
            m_rc = RectangleF.FromLTRB(l, t, r, b);
            DefineCover(); InformComment();
            // When the mouse had to be held back, the cursor is put onto pt with MouseTraced off,
            // so the Mover does not take the jump as a new mouse move.
            if (pt != (PointF)ptMouse) {
                m_supervisor.MouseTraced = false;
                Cursor.Position = m_form.PointToScreen(Point.Round(pt));
                m_supervisor.MouseTraced = true;
            }
            return true;
        }

        /// <summary>
        /// Values: 0 version, 1-4 rectangle, 5-7 font, 8-11 text colour, 12-15 line colour,
        /// 16-19 back colour, 20 back by default, 21 frame type, 22 show frame, 23 height to font,
        /// 24 alignment, 25 comment flag, 26 Movable, 27 text. The comment goes under name + "_cmnt".
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name) {
            // Any registry failure is swallowed, leaving whatever was written up to that point.
            try {
                // Version "806" comes first; FromRegistry rejects a record with another version,
                // or one that does not hold exactly 28 strings.
                regkey.SetValue(name, new string[] { "806",
                    m_rc.Left.ToString(), m_rc.Top.ToString(), m_rc.Width.ToString(), m_rc.Height.ToString(),
                    m_font.Name, m_font.SizeInPoints.ToString(), ((int)m_font.Style).ToString(),
                    clrText.A.ToString(), clrText.R.ToString(), clrText.G.ToString(), clrText.B.ToString(),
                    clrLine.A.ToString(), clrLine.R.ToString(), clrLine.G.ToString(), clrLine.B.ToString(),
                    clrBack.A.ToString(), clrBack.R.ToString(), clrBack.G.ToString(), clrBack.B.ToString(),
                    bBackByDefault.ToString(), ((int)m_frame).ToString(), bShowFrame.ToString(), bAdjustHeight.ToString(),
                    ((int)m_align).ToString(), CommentExist.ToString(), Movable.ToString(), m_text },
                    RegistryValueKind.MultiString);
                // The comment is written under its own name, in its own format.
                if (CommentExist) m_cmnt.IntoRegistry(regkey, name + "_cmnt");
            } catch { }
        }
        public static Label_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name) {
            // Restores a plain Label_Uni by handing the shared restore a factory for this type.
            return FromRegistry(frm, mvr, regkey, name, (rc, txt, fnt, clr, frame) => new Label_Uni(frm, mvr, rc, txt, fnt, clr, frame));
        }
        /// <summary>The restore itself; create builds the label, so that a derived class gets its own type.</summary>
        protected static T FromRegistry<T>(Form frm, Mover mvr, RegistryKey regkey, string name,
                                           Func<RectangleF, string, Font, Color, RectFrameType, T> create) where T : Label_Uni {
            try {
                string[] strs = (string[])regkey.GetValue(name);
                // A missing value, a wrong count or a wrong version gives null rather than a
                // partial label.
                if (strs == null || strs.Length != 28 || strs[0] != "806") return null;
                // The constructor gets the rectangle (1-4), the text (27), the font (5-7), the
                // text colour (8-11) and the frame (21). It may raise a stored size that is below
                // 20×12.
                T lblT = create(Auxi_Convert.ToRectangleF(strs, 1), strs[27], Auxi_Convert.ToFont(strs, 5),
                                Auxi_Convert.ToColor(strs, 8), (RectFrameType)Convert.ToInt32(strs[21]));
                Label_Uni lbl = lblT;
                // The remaining view values go straight into the fields, with no setters run.
                lbl.clrLine = Auxi_Convert.ToColor(strs, 12);
                lbl.clrBack = Auxi_Convert.ToColor(strs, 16);
                lbl.bBackByDefault = Convert.ToBoolean(strs[20]);
                lbl.bShowFrame = Convert.ToBoolean(strs[22]);
                lbl.m_align = (ContentAlignment)Convert.ToInt32(strs[24]);
                // Set through the property, after the other view values, so AdjustHeight sees the
                // restored font and builds the cover. With the flag true, the stored height is
                // replaced by the font's height.
                lbl.HeightAdjustmentToFont = Convert.ToBoolean(strs[23]);
                if (Convert.ToBoolean(strs[25])) {
                    // A comment that is flagged but cannot be read makes the whole restore fail
                    // with null.
                    lbl.Comment = Comment_toRectangle_Uni.FromRegistry(frm, mvr, regkey, name + "_cmnt");
                    if (!lbl.CommentExist) return null;
                }
                lbl.Movable = Convert.ToBoolean(strs[26]);
                return lblT;
            } catch { return null; }
        }
    }
}

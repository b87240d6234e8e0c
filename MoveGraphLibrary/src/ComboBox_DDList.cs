using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    /// <summary>
    /// Drop-down list: a head one line high shows the selected item and an arrow button; below it
    /// the ListBox_GR list is shown only while DroppedDown. A press on the arrow opens or closes
    /// the list. The comment is placed relative to the head, so it stays in place when the list
    /// opens, closes or is resized.
    /// </summary>
    public class ComboBox_DDList : ListBox_GR {
        private float m_hHead;
        private bool m_bDropped = true;
        private bool m_bArrowPressed = false;
        private bool m_bAutoHide = true;
        private Form formTuning = null;
        private SolidBrush brushVeil = new SolidBrush(Auxi_Colours.TransparentColor(Color.LightGray, 0.35));

        /// <summary>
        /// The arrow button; the list body (a click there selects, a drag moves the combo); the
        /// rest of the head (moves the combo). The list keeps the ListBox_GR nodes 0..9.
        /// </summary>
        public static int Node_Arrow = 10;
        public static int Node_List = Node_Body;
        public static int Node_Head = 11;

        /// <summary>rc is the whole combo: the head takes its top line, the list the rest.</summary>
        public ComboBox_DDList(Form frm, Mover mvr, RectangleF rc, bool droppedDown, string[] txt, Font fnt, int iSel)
            : this(frm, mvr, ListArea(frm, rc, fnt), txt, fnt, iSel) {
            m_bDropped = droppedDown;
        }
        // rcList is the list below the head, as IntoRegistry stores it.
        private ComboBox_DDList(Form frm, Mover mvr, RectangleF rcList, string[] txt, Font fnt, int iSel)
            : base(frm, mvr, rcList, txt, fnt, iSel) {
            m_hHead = HeadHeight(frm, Font);
        }
        private static float HeadHeight(Form frm, Font fnt) {
            return (float)Math.Ceiling(Auxi_Geometry.String_Measure(frm, "ABW", fnt ?? frm.Font).Height) + 4;
        }
        private static RectangleF ListArea(Form frm, RectangleF rc, Font fnt) {
            float h = HeadHeight(frm, fnt);
            return new RectangleF(rc.X, rc.Y + h, rc.Width, rc.Height - h);
        }

        private RectangleF HeadArea { get { return new RectangleF(Left, Top - m_hHead, Width, m_hHead); } }
        private RectangleF ArrowArea { get { RectangleF rc = HeadArea;
                                             float w = Math.Min(SystemInformation.VerticalScrollBarWidth, rc.Width / 2);
                                             return new RectangleF(rc.Right - w, rc.Top, w, rc.Height); } }
        /// <summary>The head, and the list while it is dropped down.</summary>
        public new RectangleF MainElementArea { get { return m_bDropped ? RectangleF.Union(HeadArea, base.MainElementArea) : HeadArea; } }
        public new RectangleF RectAround { get { RectangleF rc = MainElementArea;
                                                 if (CommentExist) rc = RectangleF.Union(rc, Comment.RectAround);
                                                 return rc; } }
        public bool DroppedDown { get { return m_bDropped; }
                                  set { m_bDropped = value; DefineCover(); } }
        /// <summary>The arrow is drawn pressed; set on a press of the arrow, cleared by the caller on release.</summary>
        public bool ArrowPressed { get { return m_bArrowPressed; } set { m_bArrowPressed = value; } }
        /// <summary>Whether a caller closes the list after a click selects an item.</summary>
        public bool AutoHideOnClickSelect { get { return m_bAutoHide; } set { m_bAutoHide = value; } }

        // The base keeps the comment relative to the list; here it is relative to the head, with
        // the same coefficients.
        private void InformComment() { if (CommentExist) Comment.ParentRect = HeadArea; }

        public new void SetComment(Side side, SideAlignment alignment, float space, string txt,
                                   Font fnt, double ang_Deg, Color clr) {
            PointF pt; TextBasis basis;
            Auxi_Convert.SideAlignmentIntoPointBase(HeadArea, side, alignment, space, out pt, out basis);
            // The Comment setter places it by its coefficients on the list, InformComment back on the head.
            Comment = new Comment_ToRectangle(ParentForm, Supervisor, HeadArea, pt, basis, txt, fnt, ang_Deg, clr);
            InformComment();
        }
        public new Font Font { get { return base.Font; }
                               set { if (value == null) return;
                                     base.Font = value;
                                     // The head top stays; the list follows the new head height.
                                     float hNew = HeadHeight(ParentForm, value);
                                     int dy = (int)(hNew - m_hHead);
                                     m_hHead = hNew;
                                     base.Move(0, dy);
                                     InformComment(); DefineCover(); } }
        public new void OptimalHeight() { base.OptimalHeight(); InformComment(); }

        public new void Draw(Graphics grfx) {
            if (!Visible || !VisibleAsMember) return;
            RectangleF rcHead = HeadArea, rcArrow = ArrowArea;
            grfx.FillRectangle(SystemBrushes.Window, rcHead);
            if (0 <= SelectedIndex && SelectedIndex < Items.Count) {
                RectangleF rcText = new RectangleF(rcHead.Left + 2, rcHead.Top, rcArrow.Left - rcHead.Left - 2, rcHead.Height);
                using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap)) {
                    sf.LineAlignment = StringAlignment.Center;
                    grfx.DrawString(Items[SelectedIndex], Font, SystemBrushes.WindowText, rcText, sf);
                }
            }
            ButtonState state = !Enabled ? ButtonState.Inactive : (m_bArrowPressed ? ButtonState.Pushed : ButtonState.Normal);
            ControlPaint.DrawComboButton(grfx, Rectangle.Round(rcArrow), state);
            if (!Enabled) grfx.FillRectangle(brushVeil, rcHead);
            grfx.DrawRectangle(Pens.DarkGray, rcHead.Left, rcHead.Top, rcHead.Width, rcHead.Height);
            if (m_bDropped) base.Draw(grfx);
            else if (CommentExist) Comment.Draw(grfx);
        }

        public override void DefineCover() {
            RectangleF rcHead = HeadArea;
            CoverNode nodeArrow = new CoverNode(Node_Arrow, ArrowArea, Cursors.Hand);
            CoverNode nodeHead = new CoverNode(Node_Head, rcHead, Movable ? Cursors.SizeAll : Cursors.NoMove2D);
            CoverNode[] cn;
            if (m_bDropped) {
                base.DefineCover();
                // The list top is joined to the head, so only its right and bottom sides resize.
                int n = cover.NodesCount;
                cn = new CoverNode[n + 2];
                cn[0] = nodeArrow; cn[1] = nodeHead;
                for (int i = 0; i < n; i++) {
                    int iNode = cover[i].Number;
                    bool bTop = iNode == Node_Corner_LT || iNode == Node_Corner_RT || iNode == Node_Border_Top ||
                                iNode == Node_Corner_LB || iNode == Node_Border_Left;
                    cn[i + 2] = bTop ? new CoverNode(iNode) : cover[i];
                }
            } else cn = new CoverNode[] { nodeArrow, nodeHead };
            cover = new Cover(cn);
            if (TransparentForMover) cover.SetBehaviourCursor(Behaviour.Transparent, Cursors.Hand);
        }

        /// <summary>A left press on the arrow presses it and opens or closes the list.</summary>
        public new void Press(Point ptMouse, MouseButtons catcher, int iNode) {
            if (iNode == Node_Arrow) {
                if (catcher == MouseButtons.Left && Enabled) {
                    m_bArrowPressed = true;
                    DroppedDown = !m_bDropped;
                }
            } else if (iNode != Node_Head) base.Press(ptMouse, catcher, iNode);
        }
        public void Press(Point ptMouse, int iNode) { Press(ptMouse, MouseButtons.Left, iNode); }

        public override void Move(int dx, int dy) { base.Move(dx, dy); InformComment(); }
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher) {
            if (iNode == Node_Arrow) return false;
            if (iNode == Node_Head) {
                if (catcher != MouseButtons.Left || !Movable) return false;
                Move(dx, dy);
                return true;
            }
            bool bRet = base.MoveNode(iNode, dx, dy, ptMouse, catcher);
            InformComment();
            return bRet;
        }

        /// <summary>Opens (or activates) a small form for the font and the auto-hide.</summary>
        public void Modify(EventHandler onChanged, Point ptScreen) {
            if (formTuning != null) { formTuning.Activate(); return; }
            Form frm = new Form();
            frm.Text = "Drop-down list";
            frm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            frm.ShowInTaskbar = false;
            frm.StartPosition = FormStartPosition.Manual;
            frm.Location = ptScreen;
            frm.Owner = ParentForm;
            int w = 170, h = 26, gap = 6;
            Button btnFont = new Button();
            btnFont.Text = "Font...";
            btnFont.Bounds = new Rectangle(gap, gap, w, h);
            btnFont.Click += delegate {
                using (FontDialog dlg = new FontDialog()) {
                    dlg.Font = Font;
                    if (dlg.ShowDialog(frm) == DialogResult.OK) {
                        Font = dlg.Font;
                        if (onChanged != null) onChanged(this, EventArgs.Empty);
                    }
                }
            };
            CheckBox chkHide = new CheckBox();
            chkHide.Text = "Close after a selection";
            chkHide.Checked = m_bAutoHide;
            chkHide.Bounds = new Rectangle(gap, 2 * gap + h, w, h);
            chkHide.CheckedChanged += delegate {
                m_bAutoHide = chkHide.Checked;
                if (onChanged != null) onChanged(this, EventArgs.Empty);
            };
            frm.Controls.Add(btnFont);
            frm.Controls.Add(chkHide);
            frm.ClientSize = new Size(w + 2 * gap, 2 * h + 3 * gap);
            frm.FormClosed += delegate { formTuning = null; };
            formTuning = frm;
            frm.Show();
        }
        public void CloseTuningForm() { if (formTuning != null) formTuning.Close(); }

        /// <summary>The ListBox_GR record (with the list area), and the combo state under name + "_combo".</summary>
        public new void IntoRegistry(RegistryKey regkey, string name) {
            base.IntoRegistry(regkey, name);
            try {
                regkey.SetValue(name + "_combo", new string[] { m_bDropped.ToString(), m_bAutoHide.ToString() },
                                RegistryValueKind.MultiString);
            } catch { }
        }
        public new static ComboBox_DDList FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name) {
            try {
                ComboBox_DDList combo = FromRegistry(regkey, name, (rc, txt, fnt, iSel) => new ComboBox_DDList(frm, mvr, rc, txt, fnt, iSel));
                string[] strs = (string[])regkey.GetValue(name + "_combo");
                if (combo == null || strs == null || strs.Length != 2) return null;
                // The restored comment was placed relative to the list; it keeps its place.
                if (combo.CommentExist) combo.Comment.SetParentRect(combo.HeadArea);
                combo.DroppedDown = Convert.ToBoolean(strs[0]);
                combo.AutoHideOnClickSelect = Convert.ToBoolean(strs[1]);
                return combo;
            } catch { return null; }
        }
    }
}

/*
 * Extends ListView_GR with row selection by mouse point, editing of head texts, a
 * Comment_toRectangle_Uni comment, and saving and restoring through the registry or a binary
 * stream. Both restore paths pass the stored arrays to FromValues with a lambda that builds a
 * ListView_Uni, and FromValues reports whether a comment should follow. The comment is then read
 * separately, and if it fails to appear the whole view is rejected. IntoFile and FromFile must
 * keep the same field order, since the stream carries no tags.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    /// <summary>
    /// ListView_GR with a selectable row, a Comment_toRectangle_Uni comment and file storage.
    /// </summary>
    public class ListView_Uni : ListView_GR {
        public ListView_Uni(Form frm, Mover mvr, RectangleF rc, string[] heads, Font fntHead,
                            string[] cells, Font fntCells, int iSel) :
            base(frm, mvr, rc, heads, fntHead, cells, fntCells, iSel) { }

        public int SelectedIndex { get { return m_iSel; } }
        /// <summary>Selects the row under the point; a point on the head changes nothing.</summary>
        public void SelectByPoint(Point pt) {
            int i = RowByPoint(pt);
            // Only -2 is filtered out; every other result of RowByPoint becomes the selection as
            // it is.
            if (i != -2) m_iSel = i;
        }
        /// <summary>Changes the text of one head; a wrong column or a table without heads is ignored.</summary>
        public void Header(int iCol, string str) {
            if (Heads != null && 0 <= iCol && iCol < ColumnsNumber) Heads[iCol] = str;
        }
        /// <summary>
        /// Hides the base SetComment so that the comment is created as a Comment_toRectangle_Uni,
        /// the type that CommentIntoRegistry and IntoFile cast m_cmnt to.
        /// </summary>
        public new void SetComment(Side side, SideAlignment alignment, float space, string txt,
                                   Font fnt, double ang_Deg, Color clr) {
            PointF ptLocation; TextBasis textbasis;
            Auxi_Convert.SideAlignmentIntoPointBase(MainElementArea, side, alignment, space, out ptLocation, out textbasis);
            Comment = new Comment_toRectangle_Uni(m_form, m_supervisor, MainElementArea, ptLocation, textbasis,
                                                  txt, fnt, ang_Deg, clr, RectangleF.Empty);
        }

        /// <summary>
        /// Throws InvalidCastException if the comment was set as any other type.
        /// </summary>
        protected override void CommentIntoRegistry(RegistryKey regkey, string name) {
            ((Comment_toRectangle_Uni)m_cmnt).IntoRegistry(regkey, name);
        }
        public new static ListView_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name) {
            try {
                bool bComment;
                // Reads the main strings under name, the heads under name + "_heads" and the cells
                // under name + "_cells"; a missing value arrives as null.
                ListView_Uni lv = FromValues((string[])regkey.GetValue(name), (string[])regkey.GetValue(name + "_heads"),
                                             (string[])regkey.GetValue(name + "_cells"),
                                             (rc, heads, fntH, cells, fntC, iSel) =>
                                                 new ListView_Uni(frm, mvr, rc, heads, fntH, cells, fntC, iSel),
                                             out bComment);
                if (lv != null && bComment) {
                    lv.Comment = Comment_toRectangle_Uni.FromRegistry(frm, mvr, regkey, name + "_cmnt");
                    // A comment promised by the main values that the registry cannot supply makes
                    // the result null, as does any exception above.
                    if (!lv.CommentExist) return null;
                }
                return lv;
            } catch { return null; }
        }
        /// <summary>Writes the main values, the heads (after a flag) and the cells, each as a count and strings; then the comment.</summary>
        public void IntoFile(BinaryWriter bw) {
            // Any exception stops writing silently, and whatever was written before it stays in
            // the stream.
            try {
                WriteStrings(bw, MainValues());
                bw.Write(Heads != null);
                if (Heads != null) WriteStrings(bw, Heads);
                WriteStrings(bw, Cells);
                // No flag precedes the comment; FromFile learns whether to read one from the
                // bComment that FromValues derives from the main values.
                if (CommentExist) ((Comment_toRectangle_Uni)m_cmnt).IntoFile(bw);
            } catch { }
        }
        public static ListView_Uni FromFile(Form frm, Mover mvr, BinaryReader br) {
            try {
                string[] strs = ReadStrings(br);
                string[] heads = br.ReadBoolean() ? ReadStrings(br) : null;
                bool bComment;
                // Arguments are evaluated left to right, so the cells are read after the heads,
                // matching the write order.
                ListView_Uni lv = FromValues(strs, heads, ReadStrings(br),
                                             (rc, hds, fntH, cells, fntC, iSel) =>
                                                 new ListView_Uni(frm, mvr, rc, hds, fntH, cells, fntC, iSel),
                                             out bComment);
                if (lv != null && bComment) {
                    lv.Comment = Comment_toRectangle_Uni.FromFile(frm, mvr, br);
                    if (!lv.CommentExist) return null;
                }
                return lv;
            } catch { return null; }
        }
        /// <summary>
        /// Writes the count as an Int32, then each string with a length prefix; for example {"a",
        /// "bc"} gives 2, "a", "bc".
        /// </summary>
        private static void WriteStrings(BinaryWriter bw, string[] strs) {
            bw.Write(strs.Length);
            foreach (string str in strs) bw.Write(str);
        }
        private static string[] ReadStrings(BinaryReader br) {
            // A negative count throws OverflowException here, which FromFile catches and turns
            // into null.
            string[] strs = new string[br.ReadInt32()];
            for (int i = 0; i < strs.Length; i++) strs[i] = br.ReadString();
            return strs;
        }
    }
}

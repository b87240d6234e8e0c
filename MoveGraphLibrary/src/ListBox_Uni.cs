/*
 * Adds an optional limit rectangle to a ListBox_GR. Drawing is clipped to the limit, and four
 * transparent cover strips around it are appended to the base cover. The limit is stored after the
 * base data in both the registry and the binary file. The restore methods read the base first,
 * then set the limit.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    /// <summary>
    /// ListBox_GR kept inside a limit area: it is drawn clipped to the area and cannot be dragged
    /// out of it. An empty area means no limit.
    /// </summary>
    public class ListBox_Uni : ListBox_GR {
        private RectangleF m_rcLimit = RectangleF.Empty;

        public ListBox_Uni(Form frm, Mover mvr, RectangleF rc, List<string> txt, Font fnt, int iSel,
                           RectangleF rcLimit) : base(frm, mvr, rc, txt, fnt, iSel) {
            // Set through the property, so the value is processed and the cover is rebuilt with
            // the strips.
            AreaOfLimit = rcLimit;
        }
        /// <summary>
        /// Used only by the restore factories; the limit is set right after the base data is read.
        /// </summary>
        private ListBox_Uni(Form frm, Mover mvr, RectangleF rc, string[] txt, Font fnt, int iSel)
            : base(frm, mvr, rc, txt, fnt, iSel) { }

        public RectangleF AreaOfLimit { get { return m_rcLimit; }
                                        // The value passes through
                                        // Auxi_Geometry.LimitationByRectangle before it is stored,
                                        // and the cover is rebuilt at once.
                                        set { Auxi_Geometry.LimitationByRectangle(value, out m_rcLimit);
                                              DefineCover(); } }
        public new void Draw(Graphics grfx) {
            // With no limit, drawing is exactly as in the base.
            if (m_rcLimit.IsEmpty) { base.Draw(grfx); return; }
            grfx.SetClip(m_rcLimit);
            base.Draw(grfx);
            grfx.ResetClip();
        }
        /// <summary>The nodes of ListBox_GR, then four transparent strips around the limit area.</summary>
        public override void DefineCover() {
            base.DefineCover();
            if (m_rcLimit.IsEmpty) return;
            // The base nodes are copied first and keep their indices; the four strips follow at
            // indices n to n+3.
            int n = cover.NodesCount;
            CoverNode[] cn = new CoverNode[n + 4];
            for (int i = 0; i < n; i++) cn[i] = cover[i];
            CoverNode[] around = new CoverNode[4];
            Auxi_Common.Nodes_Rectangle_TransparentAround(around, m_rcLimit);
            Array.Copy(around, 0, cn, n, 4);
            cover = new Cover(cn);
        }

        /// <summary>The ListBox_GR record, and the limit area under name + "_limit".</summary>
        public new void IntoRegistry(RegistryKey regkey, string name) {
            base.IntoRegistry(regkey, name);
            try {
                // Four strings: left, top, width, height.
                regkey.SetValue(name + "_limit", new string[] { m_rcLimit.Left.ToString(), m_rcLimit.Top.ToString(),
                                                                m_rcLimit.Width.ToString(), m_rcLimit.Height.ToString() },
                                RegistryValueKind.MultiString);
            } catch { }
        }
        public new static ListBox_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name) {
            try {
                ListBox_Uni lbox = FromRegistry(regkey, name, (rc, txt, fnt, iSel) => new ListBox_Uni(frm, mvr, rc, txt, fnt, iSel));
                // A failure while reading the limit, like any other exception, makes the whole
                // restore return null.
                if (lbox != null) lbox.AreaOfLimit = Auxi_Convert.ToRectangleF((string[])regkey.GetValue(name + "_limit"), 0);
                return lbox;
            } catch { return null; }
        }
        /// <summary>The ListBox_GR data, then the limit area.</summary>
        public new void IntoFile(BinaryWriter bw) {
            base.IntoFile(bw);
            // Must follow the base data, because FromFile reads the limit only after the base
            // record.
            Auxi_IO.Write_RectangleF(bw, m_rcLimit);
        }
        public new static ListBox_Uni FromFile(Form frm, Mover mvr, BinaryReader br) {
            try {
                ListBox_Uni lbox = FromFile(br, (rc, txt, fnt, iSel) => new ListBox_Uni(frm, mvr, rc, txt, fnt, iSel));
                if (lbox != null) lbox.AreaOfLimit = Auxi_IO.Read_RectangleF(br);
                return lbox;
            } catch { return null; }
        }
    }
}

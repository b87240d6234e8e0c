/*
 * Draws a table of text cells onto a form and lets a Mover move, resize and scroll it. The cells
 * live in one flat list with nCols per row, so row i, column j is m_cells[i*nCols + j]. hHead and
 * hRow are measured from the fonts and, together with m_shift, decide where each row lands, what
 * RowByPoint returns and where the slider sits. Each change of size, font or rows clamps m_shift
 * and rebuilds the cover. Press must precede MoveNode on corner and border nodes. The registry
 * holds main values, heads, cells and the comment under suffixed names, which FromValues and a
 * factory rebuild.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    /// <summary>
    /// A table drawn on the form: an optional head row and rows of cells (nColumns cells each,
    /// given row by row). The table is moved by its body, resized by corners and borders, and
    /// scrolled by a slider on the right when its rows do not fit. It can have one comment.
    /// </summary>
    public class ListView_GR : GraphicalObject {
        /// <summary>
        /// Narrowest allowed table; the constructor, Width and Press all keep to it.
        /// </summary>
        static float minWidth = 40;
        /// <summary>
        /// Upper bound for dragging, and the height limit when MaximumHeightLimit is Unlimited.
        /// </summary>
        static float maxSize = 4000;
        protected Form m_form;
        protected Mover m_supervisor;
        private RectangleF m_rc;
        private int nCols;
        private string[] m_heads;       // null: no head row
        private List<string> m_cells = new List<string>();
        /// <summary>
        /// One width per column. Their sum can differ from the table width, and any part of a
        /// column past the right edge is clipped.
        /// </summary>
        private float[] wCols;
        private Font fntHead, fntCells;
        /// <summary>
        /// hHead is 0 without heads, so the rows start at the top; MeasureHeights sets both values.
        /// </summary>
        private float hHead, hRow;
        private float m_shift;          // how far the rows are scrolled up, 0..MaxShift
        /// <summary>
        /// Slider width. Twice this is kept free beside the columns whenever the widths are derived
        /// from the table width.
        /// </summary>
        private float wSlider = 8;
        protected int m_iSel;
        private bool bVerGrid = false;
        /// <summary>
        /// Row indices; a line is drawn along the bottom of each listed row.
        /// </summary>
        private int[] m_underlined = new int[0];
        private bool bDefaultHeadColor = true;
        private Color clrHead = SystemColors.ControlText;
        private ListMaxHeight maxheightType = ListMaxHeight.Unlimited;
        protected Comment_ToRectangle m_cmnt;
        private SolidBrush brushSlider = new SolidBrush(Color.LightSkyBlue);
        private PointF ptEndIn, ptEndOut;
        private RectangleF rcForPressedMouse;
        /// <summary>
        /// The open tuning form, or null. Modify sets it and the form's FormClosed handler clears
        /// it.
        /// </summary>
        private Form formTuning = null;

        private ListView_GR(Form frm, Mover mvr, RectangleF rc, int nColumns, string[] heads, Font fntH,
                            string[] cells, Font fntC, int iSel) {
            m_form = frm;
            m_supervisor = mvr;
            // The heads decide the column count, at least 1. Three heads give 3 columns and
            // nColumns is ignored; an empty heads array gives 1 column and no head row.
            nCols = (heads != null) ? Math.Max(1, heads.Length) : Math.Max(1, nColumns);
            if (heads != null && heads.Length > 0) m_heads = (string[])heads.Clone();
            fntHead = (fntH != null) ? fntH : frm.Font;
            fntCells = (fntC != null) ? fntC : frm.Font;
            if (cells != null) m_cells.AddRange(cells);
            // Only the width is clamped here. The height needs hHead and hRow, so it is raised
            // after MeasureHeights.
            m_rc = new RectangleF(rc.X, rc.Y, Math.Max(minWidth, rc.Width), rc.Height);
            // The columns share the width equally until they are set or made optimal.
            wCols = new float[nCols];
            // A table 200 wide with 2 columns starts with (200 - 16) / 2 = 92 per column.
            for (int j = 0; j < nCols; j++) wCols[j] = (m_rc.Width - 2 * wSlider) / nCols;
            MeasureHeights();
            m_rc.Height = Math.Max(MinimumHeight, m_rc.Height);
            // A selection outside -1 to rows-1 becomes -1, meaning no selection.
            m_iSel = (-1 <= iSel && iSel < ItemsNumber) ? iSel : -1;
        }
        public ListView_GR(Form frm, Mover mvr, RectangleF rc, int nColumns, string[] cells, Font fnt) :
            this(frm, mvr, rc, nColumns, null, fnt, cells, fnt, -1) { }
        public ListView_GR(Form frm, Mover mvr, RectangleF rc, string[] heads, Font fntHead,
                           string[] cells, Font fntCells) :
            this(frm, mvr, rc, 0, heads, fntHead, cells, fntCells, -1) { }
        public ListView_GR(Form frm, Mover mvr, RectangleF rc, string[] heads, Font fntHead,
                           string[] cells, Font fntCells, int iSel) :
            this(frm, mvr, rc, 0, heads, fntHead, cells, fntCells, iSel) { }

        private void MeasureHeights() {
            // The head height is the tallest head plus 4; the row height is one line of the cell
            // font plus 2.
            hHead = 0;
            if (m_heads != null) {
                foreach (string str in m_heads)
                    hHead = Math.Max(hHead, Auxi_Geometry.String_Measure(m_form, str, fntHead).Height + 4);
            }
            hRow = Auxi_Geometry.String_Measure(m_form, "ABW", fntCells).Height + 2;
            // New heights change MaxShift, so the scroll is pulled back into range.
            ClampShift();
        }

        public PointF Location { get { return m_rc.Location; }
                                 // The offsets are cut to whole pixels, so a fractional target
                                 // lands on the nearest whole step toward it.
                                 set { Move((int)(value.X - m_rc.X), (int)(value.Y - m_rc.Y)); } }
        public RectangleF MainElementArea { get { return m_rc; } }
        public RectangleF RectAround { get { return CommentExist ? RectangleF.Union(m_rc, m_cmnt.RectAround) : m_rc; } }
        public float Left { get { return m_rc.Left; } }
        public float Right { get { return m_rc.Right; } }
        public float Top { get { return m_rc.Top; } }
        public float Bottom { get { return m_rc.Bottom; } }
        public float Height { get { return m_rc.Height; } }
        /// <summary>Moves the right border; the columns keep their widths.</summary>
        public float Width { get { return m_rc.Width; }
                             set { m_rc.Width = Math.Max(minWidth, value); DefineCover(); InformComment(); } }
        public int ColumnsNumber { get { return nCols; } }
        /// <summary>Rows; a last incomplete row counts.</summary>
        public int ItemsNumber { get { return (m_cells.Count + nCols - 1) / nCols; } }
        public float[] ColumnsWidth { get { return wCols; } }
        public float ColumnsSumWidth { get { float w = 0; foreach (float wk in wCols) w += wk; return w; } }
        public void SetColumnWidth(int iCol, float w) {
            // Out-of-range indices are ignored, and widths below 4 are raised to 4. The cover and
            // the table width stay as they are.
            if (0 <= iCol && iCol < nCols) wCols[iCol] = Math.Max(4, w);
        }
        public bool ShowVerGrid { get { return bVerGrid; } set { bVerGrid = value; } }
        /// <summary>A line is drawn under each of these rows.</summary>
        public int[] UnderlinedItems { get { return m_underlined; }
                                       // Null is stored as an empty array, so Draw can always
                                       // iterate it.
                                       set { m_underlined = (value != null) ? value : new int[0]; } }
        public bool DefaultHeadTextColor { get { return bDefaultHeadColor; } set { bDefaultHeadColor = value; } }
        /// <summary>Used when DefaultHeadTextColor is false.</summary>
        public Color HeadTextColor { get { return clrHead; } set { clrHead = value; } }

        /// <summary>
        /// Head plus one row plus the 1-pixel border: the smallest height a resize allows.
        /// </summary>
        private float MinimumHeight { get { return hHead + hRow + 1; } }
        /// <summary>
        /// Always counts at least one row: hHead 20, hRow 15 and 4 rows give 20 + 60 + 1 = 81, and
        /// an empty table gives 36.
        /// </summary>
        private float OptimalHeightValue { get { return hHead + Math.Max(1, ItemsNumber) * hRow + 1; } }
        private RectangleF RowsArea { get { return RectangleF.FromLTRB(Left, Top + hHead, Right, Bottom); } }
        /// <summary>
        /// How far the rows can scroll. Ten rows of 15 need 151 pixels; with a rows area 100 high,
        /// MaxShift is 51. It is 0 when everything fits.
        /// </summary>
        private float MaxShift { get { return Math.Max(0, ItemsNumber * hRow + 1 - RowsArea.Height); } }
        private void ClampShift() { m_shift = Math.Max(0, Math.Min(m_shift, MaxShift)); }
        private RectangleF SliderArea { get {
                RectangleF rcRows = RowsArea;
                float hTotal = ItemsNumber * hRow + 1;
                // The slider length follows the visible share and is never under 16: with 100
                // visible out of 151 it is 100 × 100 / 151 ≈ 66.
                float hSlider = Math.Max(16, rcRows.Height * rcRows.Height / hTotal);
                // The slider top moves in proportion to the scroll; at m_shift 51 of 51 it sits at
                // the bottom of the rows area.
                float y = rcRows.Top + (MaxShift > 0 ? (rcRows.Height - hSlider) * m_shift / MaxShift : 0);
                return new RectangleF(Right - wSlider, y, wSlider, hSlider);
            } }

        /// <summary>
        /// With Optimal the table cannot be made taller than its rows need, and a taller table
        /// shrinks at once; Unlimited puts no such limit.
        /// </summary>
        public ListMaxHeight MaximumHeightLimit { get { return maxheightType; }
                                                 set { maxheightType = value;
                                                       // Switching to Optimal shrinks a too-tall table at
                                                       // once; a shorter table is left as it is.
                                                       if (value == ListMaxHeight.Optimal && Height > OptimalHeightValue) OptimalHeight();
                                                     } }
        /// <summary>The height that shows the head and all the rows.</summary>
        public void OptimalHeight() {
            // The scroll is clamped because a new height changes MaxShift; the cover and the
            // comment then follow the rectangle.
            m_rc.Height = OptimalHeightValue;
            ClampShift(); DefineCover(); InformComment();
        }
        /// <summary>Each column fits its widest text; the table is the columns plus room for the slider.</summary>
        public void OptimalWidth() {
            // Each column gets its widest text plus 6, and Width then adds 16 for the slider. Text
            // widths of 50 and 80 give columns of 56 and 86 and a table 158 wide.
            for (int j = 0; j < nCols; j++) wCols[j] = ColumnTextWidth(j) + 6;
            Width = ColumnsSumWidth + 2 * wSlider;
        }
        private float ColumnTextWidth(int j) {
            float w = (m_heads != null) ? Auxi_Geometry.String_Measure(m_form, m_heads[j], fntHead).Width : 0;
            // Walks down column j by stepping nCols through the flat list; the head counts only
            // when there is a head row.
            for (int k = j; k < m_cells.Count; k += nCols)
                w = Math.Max(w, Auxi_Geometry.String_Measure(m_form, m_cells[k], fntCells).Width);
            return w;
        }

        /// <summary>The row under the point: -1 below the last row, -2 outside the rows area.</summary>
        protected int RowByPoint(PointF pt) {
            RectangleF rcRows = RowsArea;
            // -2 means the point is off the rows area, and the head counts as off.
            if (!rcRows.Contains(pt)) return -2;
            // The scroll is added back: a point 40 below the rows top, with m_shift 10 and hRow
            // 15, gives (40 + 10) / 15 = row 3.
            int i = (int)((pt.Y - rcRows.Top + m_shift) / hRow);
            return (i < ItemsNumber) ? i : -1;
        }
        /// <summary>Changes one cell; a wrong row or column is ignored.</summary>
        public void Subitem(int iRow, int iCol, string str) {
            int k = iRow * nCols + iCol;
            // The check that k is below the cell count also rejects cells missing from an
            // incomplete last row.
            if (0 <= iRow && 0 <= iCol && iCol < nCols && k < m_cells.Count) m_cells[k] = str;
        }
        /// <summary>Replaces all the cells (row by row); the number of rows may change.</summary>
        public void RenewText(params string[] cells) {
            m_cells.Clear();
            if (cells != null) m_cells.AddRange(cells);
            // A selection beyond the new rows is dropped.
            if (m_iSel >= ItemsNumber) m_iSel = -1;
            // Under Optimal, a table taller than its rows need shrinks; otherwise only the scroll
            // and the cover are refreshed.
            if (maxheightType == ListMaxHeight.Optimal && Height > OptimalHeightValue) OptimalHeight();
            else { ClampShift(); DefineCover(); }
        }

        /// <summary>Both fonts get the new family and size (the head keeps its style); so does the comment.</summary>
        public Font Font { get { return fntCells; }
                           set { if (value == null) return;
                                 // The head takes the new family and size but keeps its own style.
                                 fntHead = new Font(value.FontFamily, value.SizeInPoints, fntHead.Style);
                                 fntCells = value;
                                 MeasureHeights();
                                 // Columns only widen, so that no text is cut by the new font.
                                 for (int j = 0; j < nCols; j++) wCols[j] = Math.Max(wCols[j], ColumnTextWidth(j) + 6);
                                 m_rc.Width = Math.Max(m_rc.Width, ColumnsSumWidth + 2 * wSlider);
                                 // Under Optimal, or when the table is now shorter than the head
                                 // plus one row, the height is refit.
                                 if (maxheightType == ListMaxHeight.Optimal || Height < MinimumHeight) OptimalHeight();
                                 if (CommentExist) m_cmnt.Font = value;
                                 ClampShift(); DefineCover(); InformComment();
                               } }

        public bool CommentExist { get { return m_cmnt != null; } }
        public Comment_ToRectangle Comment { get { return m_cmnt; }
                                             protected set { m_cmnt = value;
                                                             // A new comment is bound to the current rectangle
                                                             // and to this object's ID; null just removes the
                                                             // comment.
                                                             if (value != null) {
                                                                 m_cmnt.ParentRect = m_rc;
                                                                 m_cmnt.ParentID = ID;
                                                             } } }
        public void SetComment(Side side, SideAlignment alignment, float space, string txt,
                               Font fnt, double ang_Deg, Color clr) {
            PointF ptLocation; TextBasis textbasis;
            // The anchor and text basis come from side, alignment and gap, measured against the
            // current rectangle.
            Auxi_Convert.SideAlignmentIntoPointBase(m_rc, side, alignment, space, out ptLocation, out textbasis);
            Comment = new Comment_ToRectangle(m_form, m_supervisor, m_rc, ptLocation, textbasis, txt, fnt, ang_Deg, clr);
        }
        /// <summary>
        /// Called after each change of m_rc, so the comment can follow its parent.
        /// </summary>
        private void InformComment() { if (CommentExist) m_cmnt.ParentRect = m_rc; }

        public void Draw(Graphics grfx) {
            if (!Visible || !VisibleAsMember) return;
            RectangleF rcRows = RowsArea;
            // The whole table is filled first; the head and the rows are drawn over it.
            grfx.FillRectangle(SystemBrushes.Window, m_rc);
            float x = Left;
            if (m_heads != null) {
                grfx.FillRectangle(SystemBrushes.Control, Left, Top, Width, hHead);
                using (SolidBrush brush = new SolidBrush(bDefaultHeadColor ? SystemColors.ControlText : clrHead)) {
                    for (int j = 0; j < nCols; j++) {
                        // Each head is clipped to its column and to the table, so a long head, or
                        // a column past the right edge, is cut.
                        grfx.SetClip(RectangleF.Intersect(new RectangleF(x, Top, wCols[j], hHead), m_rc));
                        grfx.DrawString(m_heads[j], fntHead, brush, x + 2, Top + 2);
                        x += wCols[j];
                        grfx.ResetClip();
                        // A separator follows each column, except where it would reach the right
                        // edge or beyond.
                        if (x < Right) grfx.DrawLine(SystemPens.ControlDark, x, Top, x, rcRows.Top);
                    }
                }
                grfx.DrawLine(SystemPens.ControlDark, Left, rcRows.Top, Right, rcRows.Top);
            }
            // y0 is where row 0 would start after scrolling. Row i is drawn at y0 + i × hRow, so
            // rows scrolled out of view fall outside the clip.
            float y0 = rcRows.Top - m_shift;
            grfx.SetClip(rcRows);
            // Only a valid selection is highlighted, across the full table width.
            if (0 <= m_iSel && m_iSel < ItemsNumber)
                grfx.FillRectangle(SystemBrushes.Highlight, Left, y0 + m_iSel * hRow, Width, hRow);
            x = Left;
            for (int j = 0; j < nCols; j++) {
                // Clipping to the column within the rows area keeps cell text from spilling into
                // the next column or over the head.
                grfx.SetClip(RectangleF.Intersect(new RectangleF(x, rcRows.Top, wCols[j], rcRows.Height), rcRows));
                // i counts rows while k steps through column j of the flat list; a short last row
                // simply ends early in the missing columns.
                for (int i = 0, k = j; k < m_cells.Count; i++, k += nCols)
                    grfx.DrawString(m_cells[k], fntCells,
                                    (i == m_iSel) ? SystemBrushes.HighlightText : SystemBrushes.WindowText,
                                    x + 2, y0 + i * hRow + 1);
                x += wCols[j];
            }
            // The clip goes back to the whole rows area, since the per-column clip would cut the
            // full-width lines.
            grfx.SetClip(rcRows);
            // Each line sits on the lower edge of row i.
            foreach (int i in m_underlined)
                grfx.DrawLine(Pens.DarkGray, Left, y0 + (i + 1) * hRow, Right, y0 + (i + 1) * hRow);
            if (bVerGrid) {
                x = Left;
                // nCols − 1 lines, one after each column except the last.
                for (int j = 0; j < nCols - 1; j++) {
                    x += wCols[j];
                    grfx.DrawLine(Pens.LightGray, x, rcRows.Top, x, rcRows.Bottom);
                }
            }
            grfx.ResetClip();
            // The slider is drawn only when the rows do not fit.
            if (MaxShift > 0) grfx.FillRectangle(brushSlider, SliderArea);
            grfx.DrawRectangle(Pens.DarkGray, Left, Top, Width, Height);
            if (CommentExist) m_cmnt.Draw(grfx);
        }

        public void IntoMover(Mover mvr, int iPos) {
            // Nothing is added while the table is hidden, or when iPos is outside 0 to Count.
            if (!Visible || !VisibleAsMember || iPos < 0 || mvr.Count < iPos) return;
            mvr.Insert(iPos, this);
            // The comment goes in front of the table, so it is caught first.
            if (CommentExist && m_cmnt.Visible) mvr.Insert(iPos, m_cmnt);
        }

        /// <summary>
        /// Node indices shared by DefineCover, Press and MoveNode: corners take 0-3 from
        /// Node_Corner_LT, and borders take 4-7.
        /// </summary>
        public static int Node_Corner_LT = 0;
        public static int Node_Border_Left = 4;
        public static int Node_Border_Bottom = 7;
        public static int Node_Slider = 8;
        public static int Node_Body = 9;
        /// <summary>Nodes: 0-3 corners LT, RT, RB, LB; 4-7 borders left, right, top, bottom; 8 slider; 9 body (last).</summary>
        public override void DefineCover() {
            CoverNode[] cn = new CoverNode[Node_Body + 1];
            Auxi_Common.Nodes_RectangleBorder(cn, Node_Corner_LT, m_rc, 4, 3, 3);
            // Without scrolling, the slider node is built with only its index, so the body stays
            // at index 9 either way.
            cn[Node_Slider] = (MaxShift > 0) ? new CoverNode(Node_Slider, SliderArea, Cursors.SizeNS)
                                             : new CoverNode(Node_Slider);
            cn[Node_Body] = new CoverNode(Node_Body, m_rc, Movable ? Cursors.SizeAll : Cursors.NoMove2D);
            cover = new Cover(cn);
            // A transparent table gets Transparent behaviour and a hand cursor.
            if (TransparentForMover) cover.SetBehaviourCursor(Behaviour.Transparent, Cursors.Hand);
        }
        public void Press(Point ptMouse, MouseButtons catcher, int iNode) {
            // Only left presses on corners and borders set up a resize; MoveNode for those nodes
            // reads the limits stored here.
            if (catcher == MouseButtons.Left && iNode <= Node_Border_Bottom) {
                // Under Optimal the height cannot be dragged beyond what the rows need; otherwise
                // it can go up to 4000.
                float hMax = (maxheightType == ListMaxHeight.Optimal) ? OptimalHeightValue : maxSize;
                PointF ptNearest;
                // The node index minus Node_Corner_LT gives the RectBorderPart: 0-3 are corners
                // and 4-7 are borders.
                Auxi_Geometry.Rectangle_BorderPress(ptMouse, (RectBorderPart)(iNode - Node_Corner_LT),
                                                    Auxi_Geometry.Rectangle_Corners(m_rc),
                                                    new RectRange(minWidth, maxSize, MinimumHeight, Math.Max(MinimumHeight, hMax)),
                                                    out ptNearest, out ptEndIn, out ptEndOut, out rcForPressedMouse);
            }
        }
        public override void Move(int dx, int dy) {
            m_rc.X += dx; m_rc.Y += dy;
            InformComment();
        }
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher) {
            if (catcher != MouseButtons.Left) return false;
            if (iNode == Node_Body) {
                if (Movable) Move(dx, dy);
                return Movable;
            }
            // The slider node scrolls the rows instead of resizing the table.
            if (iNode == Node_Slider) {
                RectangleF rcSlider = SliderArea;
                float track = RowsArea.Height - rcSlider.Height;
                // Mouse travel is scaled to scroll distance. With a rows area 100 high, a slider
                // of 66 and MaxShift 51, each pixel scrolls about 51 / 34 ≈ 1.5.
                if (track > 0) m_shift += dy * MaxShift / track;
                // The cover is rebuilt so the slider node follows its new position.
                ClampShift(); DefineCover();
                return true;
            }
            PointF pt;
            // A corner follows the mouse held inside rcForPressedMouse; a border follows the
            // nearest point on its allowed segment.
            if (iNode < Node_Border_Left) Auxi_Geometry.Point_MoveIntoRectangle(ptMouse, rcForPressedMouse, out pt);
            else pt = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
            float l = Left, t = Top, r = Right, b = Bottom;
            switch ((RectBorderPart)(iNode - Node_Corner_LT)) {
                case RectBorderPart.Corner_LT: l = pt.X; t = pt.Y; break;
                case RectBorderPart.Corner_RT: r = pt.X; t = pt.Y; break;
                case RectBorderPart.Corner_RB: r = pt.X; b = pt.Y; break;
                case RectBorderPart.Corner_LB: l = pt.X; b = pt.Y; break;
                case RectBorderPart.Left: l = pt.X; break;
                case RectBorderPart.Right: r = pt.X; break;
                case RectBorderPart.Top: t = pt.Y; break;
                // The default case is the bottom border, the only part left.
                default: b = pt.Y; break;
            }
            m_rc = RectangleF.FromLTRB(l, t, r, b);
            // The new height changes MaxShift, so the scroll is clamped before the cover is
            // rebuilt.
            ClampShift(); DefineCover(); InformComment();
            // If the mouse was held back, the cursor is put onto the allowed point.
            if (pt != (PointF)ptMouse) AdjustCursorPosition(pt);
            return true;
        }
        private void AdjustCursorPosition(PointF pt) {
            // Tracing is off during the jump, so the Mover does not take it as a new drag step.
            m_supervisor.MouseTraced = false;
            Cursor.Position = m_form.PointToScreen(Point.Round(pt));
            m_supervisor.MouseTraced = true;
        }

        /// <summary>
        /// A small modeless form for the fonts, the head colour and the grid; onChanged is called
        /// after each change. A second call while the form is open only activates it.
        /// </summary>
        public void Modify(EventHandler onChanged, Point ptScreen) {
            // An open tuning form is only brought to the front.
            if (formTuning != null) { formTuning.Activate(); return; }
            Form frm = new Form();
            frm.Text = "List view";
            frm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            frm.ShowInTaskbar = false;
            frm.StartPosition = FormStartPosition.Manual;
            frm.Location = ptScreen;
            frm.Owner = m_form;
            // Runs after every change: it refits the height under Optimal, then calls onChanged
            // with this table as the sender.
            EventHandler changed = delegate {
                if (maxheightType == ListMaxHeight.Optimal) OptimalHeight();
                if (onChanged != null) onChanged(this, EventArgs.Empty);
            };
            // Controls are stacked at x = gap, each moving y down by hCtrl + gap; the final y
            // becomes the client height.
            int wCtrl = 160, hCtrl = 26, gap = 6, y = gap;
            CheckBox chkGrid = new CheckBox(); chkGrid.Text = "Vertical grid"; chkGrid.Checked = bVerGrid;
            chkGrid.Bounds = new Rectangle(gap, y, wCtrl, hCtrl); y += hCtrl + gap;
            // The grid flag follows the check box at once.
            chkGrid.CheckedChanged += delegate { bVerGrid = chkGrid.Checked; changed(this, EventArgs.Empty); };
            frm.Controls.Add(chkGrid);
            // The head font and head colour buttons exist only when there is a head row.
            if (m_heads != null) {
                Button btnHeadFont = new Button(); btnHeadFont.Text = "Head font...";
                btnHeadFont.Bounds = new Rectangle(gap, y, wCtrl, hCtrl); y += hCtrl + gap;
                btnHeadFont.Click += delegate {
                    using (FontDialog dlg = new FontDialog()) {
                        dlg.Font = fntHead;
                        if (dlg.ShowDialog(frm) == DialogResult.OK) {
                            // A new head font remeasures the heights and rebuilds the cover; the
                            // column widths stay.
                            fntHead = dlg.Font; MeasureHeights(); DefineCover(); changed(this, EventArgs.Empty);
                        }
                    } };
                frm.Controls.Add(btnHeadFont);
                Button btnHeadColor = new Button(); btnHeadColor.Text = "Head text color...";
                btnHeadColor.Bounds = new Rectangle(gap, y, wCtrl, hCtrl); y += hCtrl + gap;
                btnHeadColor.Click += delegate {
                    using (ColorDialog dlg = new ColorDialog()) {
                        // The dialog opens with the colour now in use.
                        dlg.Color = bDefaultHeadColor ? SystemColors.ControlText : clrHead;
                        if (dlg.ShowDialog(frm) == DialogResult.OK) {
                            // Choosing a colour also turns off the default head colour.
                            clrHead = dlg.Color; bDefaultHeadColor = false; changed(this, EventArgs.Empty);
                        }
                    } };
                frm.Controls.Add(btnHeadColor);
            }
            Button btnFont = new Button(); btnFont.Text = "Font...";
            btnFont.Bounds = new Rectangle(gap, y, wCtrl, hCtrl); y += hCtrl + gap;
            btnFont.Click += delegate {
                using (FontDialog dlg = new FontDialog()) {
                    dlg.Font = fntCells;
                    if (dlg.ShowDialog(frm) == DialogResult.OK) {
                        // Unlike the Font property, this only remeasures the heights; the columns,
                        // the head font and the comment keep theirs.
                        fntCells = dlg.Font; MeasureHeights(); DefineCover(); changed(this, EventArgs.Empty);
                    }
                } };
            frm.Controls.Add(btnFont);
            Button btnOptimal = new Button(); btnOptimal.Text = "Optimal size";
            btnOptimal.Bounds = new Rectangle(gap, y, wCtrl, hCtrl); y += hCtrl + gap;
            // Fits the width first, then the height.
            btnOptimal.Click += delegate { OptimalWidth(); OptimalHeight(); changed(this, EventArgs.Empty); };
            frm.Controls.Add(btnOptimal);
            frm.ClientSize = new Size(wCtrl + 2 * gap, y);
            // Clearing formTuning on close lets the next Modify build a new form.
            frm.FormClosed += delegate { formTuning = null; };
            formTuning = frm;
            frm.Show();
        }
        public void CloseTuningForm() { if (formTuning != null) formTuning.Close(); }

        /// <summary>
        /// Written first by MainValues; FromValues rejects any other value.
        /// </summary>
        const int m_version = 806;
        /// <summary>
        /// Main values: 0 version, 1-4 rectangle, 5 columns, 6-8 head font, 9-11 cells font,
        /// 12 selection, 13 scroll, 14 vertical grid, 15 default head colour, 16-19 head colour,
        /// 20 height limit, 21 comment flag, 22 Movable, 23 number of underlined rows, then the
        /// column widths and the underlined rows.
        /// </summary>
        protected string[] MainValues() {
            // Twenty-four fixed strings, then one per column width and one per underlined row: 3
            // columns and 2 underlined rows give 29.
            List<string> strs = new List<string> { m_version.ToString(),
                m_rc.Left.ToString(), m_rc.Top.ToString(), m_rc.Width.ToString(), m_rc.Height.ToString(),
                nCols.ToString(),
                fntHead.Name, fntHead.SizeInPoints.ToString(), ((int)fntHead.Style).ToString(),
                fntCells.Name, fntCells.SizeInPoints.ToString(), ((int)fntCells.Style).ToString(),
                m_iSel.ToString(), m_shift.ToString(), bVerGrid.ToString(), bDefaultHeadColor.ToString(),
                clrHead.A.ToString(), clrHead.R.ToString(), clrHead.G.ToString(), clrHead.B.ToString(),
                ((int)maxheightType).ToString(), CommentExist.ToString(), Movable.ToString(),
                m_underlined.Length.ToString() };
            foreach (float w in wCols) strs.Add(w.ToString());
            foreach (int i in m_underlined) strs.Add(i.ToString());
            return strs.ToArray();
        }
        /// <summary>Builds a table from MainValues and the heads and cells; null when they do not fit.</summary>
        protected static T FromValues<T>(string[] strs, string[] heads, string[] cells,
                                         Func<RectangleF, string[], Font, string[], Font, int, T> create,
                                         out bool bComment) where T : ListView_GR {
            bComment = false;
            // Fewer than 24 strings, or a different version, gives null.
            if (strs == null || strs.Length < 24 || Convert.ToInt32(strs[0]) != m_version) return null;
            int nC = Convert.ToInt32(strs[5]), nU = Convert.ToInt32(strs[23]);
            // The count must match the stored columns and underlined rows, and stored heads must
            // match the column count.
            if (strs.Length != 24 + nC + nU || (heads != null && heads.Length != nC)) return null;
            // A table without heads is built with blank ones, which are then dropped. Mono's registry
            // gives a blank head back as null; it comes back blank.
            T lvT = create(Auxi_Convert.ToRectangleF(strs, 1), (heads != null ? heads : new string[nC]).Select(str => str ?? "").ToArray(),
                           Auxi_Convert.ToFont(strs, 6), cells, Auxi_Convert.ToFont(strs, 9), Convert.ToInt32(strs[12]));
            ListView_GR lv = lvT;
            // Without stored heads, the blank head row is removed and the heights are remeasured,
            // so the rows start at the top.
            if (heads == null) { lv.m_heads = null; lv.MeasureHeights(); }
            // The stored rectangle replaces the one the constructor may have clamped.
            lv.m_rc = Auxi_Convert.ToRectangleF(strs, 1);
            // The stored widths overwrite the equal split the constructor made.
            for (int j = 0; j < nC; j++) lv.wCols[j] = Convert.ToSingle(strs[24 + j]);
            lv.m_underlined = new int[nU];
            for (int i = 0; i < nU; i++) lv.m_underlined[i] = Convert.ToInt32(strs[24 + nC + i]);
            lv.bVerGrid = Convert.ToBoolean(strs[14]);
            lv.bDefaultHeadColor = Convert.ToBoolean(strs[15]);
            lv.clrHead = Auxi_Convert.ToColor(strs, 16);
            lv.maxheightType = (ListMaxHeight)Convert.ToInt32(strs[20]);
            // Restored after the size, so the clamp uses the final MaxShift.
            lv.m_shift = Convert.ToSingle(strs[13]);
            lv.ClampShift();
            // Restoring the comment is left to the caller.
            bComment = Convert.ToBoolean(strs[21]);
            lv.Movable = Convert.ToBoolean(strs[22]);
            return lvT;
        }
        protected string[] Heads { get { return m_heads; } }
        /// <summary>
        /// A copy of the cells as an array.
        /// </summary>
        protected string[] Cells { get { return m_cells.ToArray(); } }

        public void IntoRegistry(RegistryKey regkey, string name) {
            try {
                // The main values, heads and cells go under name, name + "_heads" and name +
                // "_cells"; any registry failure is swallowed.
                regkey.SetValue(name, MainValues(), RegistryValueKind.MultiString);
                // Without heads, any earlier heads value is deleted, so a restore finds no stale
                // heads.
                if (m_heads != null) regkey.SetValue(name + "_heads", m_heads, RegistryValueKind.MultiString);
                else regkey.DeleteValue(name + "_heads", false);
                // With no cells the value is deleted, and a restore then builds an empty table.
                if (m_cells.Count > 0) regkey.SetValue(name + "_cells", m_cells.ToArray(), RegistryValueKind.MultiString);
                else regkey.DeleteValue(name + "_cells", false);
                if (CommentExist) CommentIntoRegistry(regkey, name + "_cmnt");
            } catch { }
        }
        /// <summary>
        /// A derived class can override this to write its comment in its own format.
        /// </summary>
        protected virtual void CommentIntoRegistry(RegistryKey regkey, string name) { m_cmnt.IntoRegistry(regkey, name); }
        public static ListView_GR FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name) {
            try {
                bool bComment;
                // Absent heads or cells come back from GetValue as null and are taken as no head
                // row or no cells.
                ListView_GR lv = FromValues((string[])regkey.GetValue(name), (string[])regkey.GetValue(name + "_heads"),
                                            (string[])regkey.GetValue(name + "_cells"),
                                            (rc, heads, fntH, cells, fntC, iSel) =>
                                                new ListView_GR(frm, mvr, rc, heads, fntH, cells, fntC, iSel),
                                            out bComment);
                if (lv != null && bComment) {
                    // The comment is read against the restored rectangle; a comment that is
                    // flagged but cannot be read makes the restore return null.
                    lv.Comment = Comment_ToRectangle.FromRegistry(frm, mvr, lv.m_rc, regkey, name + "_cmnt");
                    if (!lv.CommentExist) return null;
                }
                return lv;
            } catch { return null; }
        }
    }
}

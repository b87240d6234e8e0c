/*
 * Draws a framed area holding one vertical bar per color; the user drags a bar sideways to reorder
 * the colors, resizes the frame by its corners and sides, or moves the frame as a whole. Each
 * color lives in m_brushes, and its bar's end points sit at the same index in ptTop_M and ptBtm_M;
 * CalcMiddleLines rebuilds those lists, spreading the bars evenly, after colors or frame change.
 * DefineCover numbers the bars, corners, sides and body as cover nodes. Press sets drag limits for
 * the caught node, MoveNode drags it within them, and Release reorders the colors by where a bar
 * was dropped. IntoRegistry and FromRegistry save and restore frame, limits, flags and colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    // Для задания последовательности цветов
    public class ColorsReordering : GraphicalObject
    {
        /// <summary>
        /// Prefix of both registry value names; the colors go under the same name plus "_Colors".
        /// </summary>
        private const string nameElem = "ColorsReordering";
        /// <summary>
        /// Fewest colors the object keeps; the constructor, the Colors setter and RemoveColor all
        /// hold the list at this size or more.
        /// </summary>
        private static int m_minClrs = 2;
        /// <summary>
        /// Smallest gap, in pixels, between a side of the frame and the first or last bar.
        /// </summary>
        private static int minFromSide = 16;
        /// <summary>
        /// Lower bound on frame height; the constructor, the range limits and corner or side
        /// dragging all apply it.
        /// </summary>
        private static int minHeight = 36;

        // Управляющий объект
        private Form m_form;
        /// <summary>
        /// Only read in AdjustCursorPosition; while null, cursor points are converted through
        /// m_form.
        /// </summary>
        private TabPage m_tabpage;
        /// <summary>
        /// Its MouseTraced flag is switched off around each programmatic cursor jump.
        /// </summary>
        private Mover m_supervisor;

        // Углы области
        private PointF[] ptsCorner;
        /// <summary>
        /// Taken from the RectRange built from the clamped limits and used in DefineCover to decide
        /// which resize nodes get a nonzero radius.
        /// </summary>
        private Resizing m_resize;
        /// <summary>
        /// Width and height limits; each range always includes the size requested in the
        /// constructor.
        /// </summary>
        private float wMin, wMax, hMin, hMax;

        // Цвет фона
        private SolidBrush m_brushBack;
        /// <summary>
        /// Written as the first registry field; FromRegistry rejects data whose first field differs
        /// from this value.
        /// </summary>
        private int m_version;

        // Кисти цветов и точки линий цвета
        private List<SolidBrush> m_brushes;
        /// <summary>
        /// Width of each color bar in pixels, used both for drawing and as the width of the bar's
        /// grab strip.
        /// </summary>
        private int m_wSample;
        private int minWidth;
        /// <summary>
        /// Top and bottom end points of each color bar, kept at the same index as m_brushes; all
        /// top points share one Y and all bottom points share another.
        /// </summary>
        private List<PointF> ptTop_M, ptBtm_M;
        private bool bEnabled;
        // Разрешённая область для перемещения вершин
        private PointF[] ptsAllowed;
        /// <summary>
        /// Closed outline of ptsAllowed, with the first point repeated at the end, used to snap a
        /// dragged corner back when the pointer leaves the allowed area.
        /// </summary>
        private List<PointF> ptsBorderAllowed;
        /// <summary>
        /// Ends of the horizontal or vertical segment that a dragged bar or side is held on; set in
        /// Press, read in MoveNode.
        /// </summary>
        private PointF ptEnd_L, ptEnd_R;
        /// <summary>
        /// Point where the body was pressed, so a frame that can't move puts the cursor back there.
        /// </summary>
        private PointF ptPressed;
        /// <summary>
        /// Set by Release when a dropped bar changed the color order.
        /// </summary>
        private bool m_bColorOrderChanged;

        /// <summary>
        /// Builds the object from a requested rectangle, an optional size range and a color list; a
        /// negative width or height is taken by its absolute value.
        /// </summary>
        public ColorsReordering(Form frm, Mover mvr, RectangleF rc, RectRange range, List<Color> clrs)
        {
            // Registry format marker; FromRegistry compares the first stored field with this same
            // number.
            m_version = 707;
            m_wSample = 8;
            minWidth = 50;
            bEnabled = true;
            m_brushes = new List<SolidBrush>();
            ptTop_M = new List<PointF>();
            ptBtm_M = new List<PointF>();
            ptsAllowed = new PointF[4];
            ptsBorderAllowed = new List<PointF>();

            // Управляющий объект
            m_form = frm;
            m_supervisor = mvr;

            // Цвет фона
            m_brushBack = new SolidBrush(m_form.BackColor);

            // Вычисляем заданные размеры и ограничения
            float dw = Math.Max(minWidth, Math.Abs(rc.Width));
            // Sizes below the minimums are raised: a requested 30 by 20 becomes 50 by 36.
            float dh = Math.Max(minHeight, Math.Abs(rc.Height));
            // With no range the size is fixed, so wMin equals wMax and the frame can't be resized
            // in width.
            if (range == null)
                wMin = wMax = dw;
            else {
                // The range is widened to include the requested size: width 120 with range 80..100
                // gives wMin 80 and wMax 120.
                wMin = Math.Max(minWidth, Math.Min(dw, range.MinWidth));
                wMax = Math.Max(minWidth, Math.Max(dw, range.MaxWidth));
            }
            if (range == null)
                hMin = hMax = dh;
            else {
                hMin = Math.Max(minHeight, Math.Min(dh, range.MinHeight));
                hMax = Math.Max(minHeight, Math.Max(dh, range.MaxHeight));
            }
            // The limits are passed through RectRange and the size is clamped to its result, so
            // the corners below always use a size inside the range that is stored.
            RectRange rr = new RectRange(wMin, wMax, hMin, hMax);
            m_resize = rr.Resizing;
            dw = Math.Min(Math.Max(rr.MinWidth, dw), rr.MaxWidth);
            dh = Math.Min(Math.Max(rr.MinHeight, dh), rr.MaxHeight);

            // Углы области
            ptsCorner = new PointF[4]
            {
                rc.Location,
                new PointF(rc.Left+dw, rc.Top),
                new PointF(rc.Left+dw, rc.Top+dh),
                new PointF(rc.Left, rc.Top+dh)
            };
            // The color list gets three cases: none given, too few given, enough given.
            m_brushes.Clear();
            if (clrs == null || clrs.Count == 0)
            {
                // No colors given: predefined colors with indexes 0 and 1 are used.
                for (int i = 0; i < m_minClrs; i++)
                    m_brushes.Add(new SolidBrush(Auxi_Colours.ColorPredefined(i)));
            }
            else if (clrs.Count < m_minClrs)
            {
                // Fewer than the minimum given: the given colors come first, then predefined
                // colors fill the rest; one given color is followed by predefined color 1.
                for (int i = 0; i < clrs.Count; i++)
                    m_brushes.Add(new SolidBrush(clrs[i]));

                for (int i = clrs.Count; i < m_minClrs; i++)
                    m_brushes.Add(
                        new SolidBrush(Auxi_Colours.ColorPredefined(i))
                        );
            }
            else
            {
                for (int i = 0; i < clrs.Count; i++)
                    m_brushes.Add(new SolidBrush(clrs[i]));
            }

            // Bars are placed now; the cover is not built here.
            CalcMiddleLines();
        }

        // Пересчёт линий цвета
        public void CalcMiddleLines()
        {
            // Bars run from tf to tt, both inset by dx from the sides; the fraction i/(n-1) goes
            // from 0 at the first bar to 1 at the last.
            int n = m_brushes.Count; // кол-во цветов

            // Example: width 200 with 3 colors gives dx = max(16, 200/4) = 50, so the bars get
            // fractions 0, 0.5 and 1 between left+50 and right-50.
            float dx = Math.Max(minFromSide, (ptsCorner[1].X - ptsCorner[0].X) / (n + 1));
            float tf = ptsCorner[0].X + dx;
            float tt = ptsCorner[1].X - dx;
            // Bars are inset 3 pixels from the top and bottom of the frame.
            float tPos_Y = ptsCorner[0].Y + 3;
            float tBtm_Y = ptsCorner[3].Y - 3;

            // The lists are refilled from scratch, so any dragged bar positions are dropped and
            // all bars are evenly spaced again.
            ptTop_M.Clear();
            ptBtm_M.Clear();
            float x;
            for (int i = 0; i < n; i++)
            {
                // Получаем координату Х линии
                x = Auxi_Geometry.ValToCoor_Linear(tf, tt, 0, 1, (i * 1.0) / (n - 1));
                // Добавляем точки линии
                ptTop_M.Add(new PointF(x, tPos_Y));
                ptBtm_M.Add(new PointF(x, tBtm_Y));
            }
        }

        // Относительно какого цвета выравнивать текущий
        public int OrderByCoordinate(float cx)
        {
            // Returns the index of the first bar to the right of cx, or the color count if none
            // is; with bars at 60, 110 and 160 a cx of 100 gives 1 and 200 gives 3.
            int i = 0;
            for (; i < m_brushes.Count; i++)
            {
                if (cx < ptTop_M[i].X)
                    break;
            }
            return i;
        }

        #region Свойства

        /// <summary>
        /// The live list, not a copy; changes made through it do not move the bars or rebuild the
        /// cover.
        /// </summary>
        public List<SolidBrush> Brushes { get { return m_brushes; } }
        public List<Color> Colors
        {
            get
            {
                // A new list of colors read from the brushes, in current order.
                List<Color> clrs = new List<Color>();
                for (int i = 0; i < m_brushes.Count; i++)
                    clrs.Add(((SolidBrush)m_brushes[i]).Color);
                return clrs;
            }
            set
            {
                // A null list or one shorter than the minimum is ignored and the current colors
                // stay.
                if (value == null || value.Count < m_minClrs)
                    return;
                m_brushes.Clear();
                for (int i = 0; i < value.Count; i++)
                    m_brushes.Add(new SolidBrush(value[i]));
                // New colors need new bar positions and a new cover, in that order, because
                // DefineCover reads the bar lists.
                CalcMiddleLines();
                DefineCover();
            }
        }
        public int BrushesNumber { get { return m_brushes.Count; } }
        /// <summary>
        /// An index outside the list is clamped: -3 reads the first color, a too large index reads
        /// the last.
        /// </summary>
        public Color GetColor(int iClr)
        {
            iClr = Math.Min(Math.Max(0, iClr), m_brushes.Count - 1);
            return m_brushes[iClr].Color;
        }
        /// <summary>
        /// Changes the brush in place; the count is unchanged, so bars and cover are not
        /// recomputed.
        /// </summary>
        public void ChangeColor(int iPos, Color clr)
        {
            iPos = Math.Min(Math.Max(0, iPos), m_brushes.Count - 1);
            m_brushes[iPos].Color = clr;
        }
        /// <summary>
        /// Adding a color changes the count, so bars are respaced and the cover rebuilt.
        /// </summary>
        public void AddColor(Color clr)
        {
            m_brushes.Add(new SolidBrush(clr));
            CalcMiddleLines();
            DefineCover();
        }
        public void InsertColor(int iPos, Color clr)
        {
            // Clamped to 0..Count, so a position past the end appends the color.
            iPos = Math.Min(Math.Max(0, iPos), m_brushes.Count);
            m_brushes.Insert(iPos, new SolidBrush(clr));
            CalcMiddleLines();
            DefineCover();
        }
        /// <summary>
        /// Returns false and changes nothing for an index outside the list.
        /// </summary>
        public bool RemoveColor(int iPos)
        {
            if (0 <= iPos && iPos < m_brushes.Count)
            {
                m_brushes.RemoveAt(iPos);
                // Removal below the minimum is refilled with the predefined color indexed by the
                // new count; removing one of two colors adds predefined color 1.
                if (m_brushes.Count < m_minClrs)
                    m_brushes.Add(new SolidBrush(Auxi_Colours.ColorPredefined(m_brushes.Count)));
                CalcMiddleLines();
                DefineCover();
                return true;
            }
            return false;
        }

        #region IGraphicalObject Members

        /// <summary>
        /// Built from the top-left and bottom-right corners, which MoveNode keeps as opposite
        /// corners of an axis-aligned rectangle.
        /// </summary>
        public RectangleF RectAround { get { return RectangleF.FromLTRB(ptsCorner[0].X, ptsCorner[0].Y, ptsCorner[2].X, ptsCorner[2].Y); } }
        public float Left { get { return RectAround.Left; } }
        public float Right { get { return RectAround.Right; } }
        public float Top { get { return RectAround.Top; } }
        public float Bottom { get { return RectAround.Bottom; } }

        #endregion

        #endregion

        /// <summary>
        /// Paints the frame with a sunken 3D border and then each color bar with a dark gray
        /// outline.
        /// </summary>
        public void Draw(Graphics grfx)
        {
            // Границы области на клиенте
            Rectangle rc = Rectangle.Round(RectAround);

            // Заливаем фон, если он не прозрачный
            if (m_brushBack.Color.A != 0)
                grfx.FillRectangle(m_brushBack, rc);
            // The border is drawn even when the background is transparent.
            ControlPaint.DrawBorder3D(grfx, rc, Border3DStyle.Sunken);

            // Толщина линии
            float ht = m_wSample / 2;
            // Рисуем линии цветов
            PointF ptTop = ptTop_M[0];
            // All bars share the first bar's top Y and height, since CalcMiddleLines gives every
            // bar the same Y values.
            PointF ptBtm = ptBtm_M[0];
            float ypos = ptTop.Y;
            float hght = ptBtm.Y - ptTop.Y;
            int N = ptTop_M.Count;
            for (int i = 0; i < N; i++)
            {
                // Each bar is centered on its line: with m_wSample 8, a bar at x = 100 fills 96 to
                // 104.
                grfx.FillRectangle(m_brushes[i],
                    ptTop_M[i].X - ht, ypos, m_wSample, hght);
                grfx.DrawRectangle(
                    Pens.DarkGray,
                    ptTop_M[i].X - ht, ypos, m_wSample, hght);
            }
        }

        /// <summary>
        /// Only the left button starts a drag; other buttons are ignored.
        /// </summary>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            if (catcher == MouseButtons.Left)
                Press(ptMouse, iNode);
        }
        /// <summary>
        /// Prepares dragging for node iNode, numbered as in DefineCover: bars first, then 4
        /// corners, 4 sides and the body, and moves the cursor onto the grabbed point.
        /// </summary>
        public void Press(Point ptMouse, int iNode)
        {
            PointF pt;
            // Пересечение края линии цвета
            if (iNode < BrushesNumber)
            {
                // The bar is grabbed at the height where the pointer touched it, and it may move
                // along a horizontal segment inside the frame, inset by half a bar width from each
                // side.
                pt = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptTop_M[iNode], ptBtm_M[iNode]);
                RectangleF rc = RectAround;
                ptEnd_L = new PointF(rc.Left + m_wSample / 2, pt.Y);
                ptEnd_R = new PointF(rc.Right - m_wSample / 2, pt.Y);
            }
            else
            {
                // k is the node's place after the bars: 0..3 corners, 4..7 sides, 8 the body.
                int k = iNode - BrushesNumber;
                // Границы области (вершины)
                if (k < 4)
                {
                    // Определяем разрешённую область для перемещения вершин
                    if (k == 0)
                    {
                        // The allowed area for a corner is a rectangle starting minWidth and
                        // minHeight away from the opposite corner and reaching 4000 pixels past
                        // it; with corner 1 at x = 250, the top-left corner can go no further
                        // right than 200.
                        ptsAllowed[0].X = ptsAllowed[3].X = ptsCorner[1].X - 4000;
                        ptsAllowed[1].X = ptsAllowed[2].X = ptsCorner[1].X - minWidth;
                        ptsAllowed[0].Y = ptsAllowed[1].Y = ptsCorner[3].Y - 4000;
                        ptsAllowed[3].Y = ptsAllowed[2].Y = ptsCorner[3].Y - minHeight;
                    }
                    else if (k == 1)
                    {
                        ptsAllowed[0].X = ptsAllowed[3].X = ptsCorner[0].X + minWidth;
                        ptsAllowed[1].X = ptsAllowed[2].X = ptsCorner[0].X + 4000;
                        ptsAllowed[0].Y = ptsAllowed[1].Y = ptsCorner[3].Y - 4000;
                        ptsAllowed[3].Y = ptsAllowed[2].Y = ptsCorner[3].Y - minHeight;
                    }
                    else if (k == 2)
                    {
                        ptsAllowed[0].X = ptsAllowed[3].X = ptsCorner[0].X + minWidth;
                        ptsAllowed[1].X = ptsAllowed[2].X = ptsCorner[0].X + 4000;
                        ptsAllowed[0].Y = ptsAllowed[1].Y = ptsCorner[0].Y + minHeight;
                        ptsAllowed[3].Y = ptsAllowed[2].Y = ptsCorner[0].Y + 4000;
                    }
                    else
                    {
                        ptsAllowed[0].X = ptsAllowed[3].X = ptsCorner[1].X - 4000;
                        ptsAllowed[1].X = ptsAllowed[2].X = ptsCorner[1].X - minWidth;
                        ptsAllowed[0].Y = ptsAllowed[1].Y = ptsCorner[0].Y + minHeight;
                        ptsAllowed[3].Y = ptsAllowed[2].Y = ptsCorner[0].Y + 4000;
                    }
                    // The cursor is put exactly on the corner so MoveNode starts from it.
                    pt = ptsCorner[k];
                    ptsBorderAllowed.Clear();
                    for (int i = 0; i < 4; i++)
                        ptsBorderAllowed.Add(new PointF(ptsAllowed[i].X, ptsAllowed[i].Y));
                    // The first point is repeated to close the outline for nearest-point snapping.
                    ptsBorderAllowed.Add(new PointF(ptsAllowed[0].X, ptsAllowed[0].Y));
                }
                // Середины сторон, изменение высоты/ширины
                else if (k < 8)
                {
                    if (k == 4)
                    {
                        // Left side: held at the pointer's height, its X may run from 4000 left of
                        // the right side to minWidth left of it.
                        pt = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptsCorner[0], ptsCorner[3]);
                        ptEnd_R.X = ptsCorner[1].X - minWidth; ptEnd_L.X = ptsCorner[1].X - 4000;
                        ptEnd_L.Y = ptEnd_R.Y = pt.Y;
                    }
                    else if (k == 5)
                    {
                        // Right side: its X may run from minWidth to 4000 right of the left side.
                        pt = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptsCorner[1], ptsCorner[2]);
                        ptEnd_L.X = ptsCorner[0].X + minWidth; ptEnd_R.X = ptsCorner[0].X + 4000;
                        ptEnd_L.Y = ptEnd_R.Y = pt.Y;
                    }
                    else if (k == 6)
                    {
                        // Top side: held at the pointer's X, its Y may run from 4000 above the
                        // bottom to minHeight above it.
                        pt = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptsCorner[0], ptsCorner[1]);
                        ptEnd_L.X = ptEnd_R.X = pt.X;
                        ptEnd_R.Y = ptsCorner[3].Y - minHeight; ptEnd_L.Y = ptsCorner[3].Y - 4000;
                    }
                    else
                    {
                        // Bottom side: its Y may run from minHeight to 4000 below the top.
                        pt = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptsCorner[2], ptsCorner[3]);
                        ptEnd_L.X = ptEnd_R.X = pt.X;
                        ptEnd_L.Y = ptsCorner[0].Y + minHeight; ptEnd_R.Y = ptsCorner[0].Y + 4000;
                    }
                }
                // Сама область для перемещения
                else
                {
                    // The press point is kept so a frame that can't move can return the cursor
                    // there.
                    ptPressed = pt = ptMouse;
                }
            }
            AdjustCursorPosition(pt);
        }

        /// <summary>
        /// Moves the screen cursor to pt, given in client coordinates of the tab page if set,
        /// otherwise of the form.
        /// </summary>
        private void AdjustCursorPosition(PointF pt)
        {
            // Setting Cursor.Position produces a mouse move, so the supervisor's tracing is
            // switched off around the jump.
            m_supervisor.MouseTraced = false;
            if (m_tabpage != null)
                Cursor.Position = m_tabpage.PointToScreen(Point.Round(pt));
            else
                Cursor.Position = m_form.PointToScreen(Point.Round(pt));
            m_supervisor.MouseTraced = true;
        }

        /// <summary>
        /// Ends a drag: a dropped bar moves its color to the place matching its X, then bars are
        /// respaced and the cover rebuilt; returns true only when the color order changed.
        /// </summary>
        public bool Release(int iNode)
        {
            m_bColorOrderChanged = false;
            // Сортировка цветов!
            if (iNode < BrushesNumber)
            {
                int i;
                SolidBrush clr;
                // First checks for a drop to the left of some bar before it: with bars A, B, C at
                // 60, 110 and 160, dropping C at 90 stops at B (90 <= 110) and gives A, C, B.
                float nx = ptTop_M[iNode].X;
                for (i = 0; i < iNode; i++)
                {
                    if (nx <= ptTop_M[i].X)
                    {
                        // Переместить цвет
                        clr = m_brushes[iNode];
                        m_brushes.RemoveAt(iNode);
                        m_brushes.Insert(i, clr);
                        m_bColorOrderChanged = true;
                        break;
                    }
                }
                if (!m_bColorOrderChanged)
                {
                    // Otherwise checks, from the right end, for a drop past some bar after it:
                    // dropping A at 130 stops at B (130 > 110) and gives B, A, C.
                    for (i = BrushesNumber - 1; i > iNode; i--)
                    {
                        if (nx > ptTop_M[i].X)
                        {
                            // Переместить цвет
                            clr = m_brushes[iNode];
                            m_brushes.RemoveAt(iNode);
                            m_brushes.Insert(i, clr);
                            m_bColorOrderChanged = true;
                            break;
                        }
                    }
                }
            }

            // Runs for every node, so after a corner or side drag the bars are respaced and the
            // cover fits the new frame.
            CalcMiddleLines();
            DefineCover();

            return m_bColorOrderChanged;
        }

        /// <summary>
        /// Builds N+9 nodes in a fixed order that Press, MoveNode and Release use through their
        /// node number: N bar strips, 4 corners, left, right, top and bottom sides, and the body.
        /// </summary>
        public override void DefineCover()
        {
            int N = ptTop_M.Count;
            CoverNode[] nodes = new CoverNode[N + 9];

            // Толщина области разделителя
            int i;
            float ht = m_wSample / 2;
            PointF ptTop = ptTop_M[0];
            PointF ptBtm = ptBtm_M[0];
            float ypos = ptTop.Y;
            float hght = ptBtm.Y - ptTop.Y;
            for (i = 0; i < N; i++)
            {
                nodes[i] = new CoverNode(i,
                    new RectangleF(ptTop_M[i].X - ht, ypos, m_wSample, hght), Cursors.SizeWE);
            }

            float raq, rst, rln;
            // Corners get radius 5 only when the frame is movable and resizable both ways; sides
            // get 3 only when movable and resizable in their direction; otherwise the radius is 0.
            raq = Movable && m_resize == Resizing.Any ? 5 : 0;
            rst = Movable && (m_resize == Resizing.Any || m_resize == Resizing.WE) ? 3 : 0;
            rln = Movable && (m_resize == Resizing.Any || m_resize == Resizing.NS) ? 3 : 0;
            // Четыре угла области
            nodes[i] = new CoverNode(i, ptsCorner[0], raq, Cursors.SizeNWSE); i++;
            nodes[i] = new CoverNode(i, ptsCorner[1], raq, Cursors.SizeNESW); i++;
            nodes[i] = new CoverNode(i, ptsCorner[2], raq, Cursors.SizeNWSE); i++;
            nodes[i] = new CoverNode(i, ptsCorner[3], raq, Cursors.SizeNESW); i++;
            // Середины горизонтальных и вертикальных сторон
            nodes[i] = new CoverNode(i, ptsCorner[0], ptsCorner[3], rst, Cursors.SizeWE); i++;
            nodes[i] = new CoverNode(i, ptsCorner[1], ptsCorner[2], rst, Cursors.SizeWE); i++;
            nodes[i] = new CoverNode(i, ptsCorner[0], ptsCorner[1], rln, Cursors.SizeNS); i++;
            nodes[i] = new CoverNode(i, ptsCorner[3], ptsCorner[2], rln, Cursors.SizeNS); i++;
            // Вся область
            if (Movable)
                nodes[i] = new CoverNode(i, ptsCorner);
            else
                nodes[i] = new CoverNode(i, ptsCorner[0], 0);

            cover = new Cover(nodes);
        }

        /// <summary>
        /// Shifts the corners and every bar by the same offset, so the bars keep their place inside
        /// the frame.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            SizeF sf = new SizeF(dx, dy);

            // Перемещаем углы
            int i;
            for (i = 0; i < 4; i++)
                ptsCorner[i] += sf;

            // Перемещаем линии
            int N = ptTop_M.Count;
            int j;
            for (j = 0; j < N; j++)
            {
                ptTop_M[j] += sf;
                ptBtm_M[j] += sf;
            }
        }

        /// <summary>
        /// Drags the node set up by Press; returns true when something moved.
        /// </summary>
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            bool bMoved = false;
            if (catcher == MouseButtons.Left)
            {
                PointF pt;
                // Перемещение линии
                if (iNode < BrushesNumber)
                {
                    // Выбираем ближайшую точку на пересечении линии и области
                    pt = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEnd_L, ptEnd_R);
                    // Меняем положение мыши
                    AdjustCursorPosition(pt);
                    // Перемещаем линию
                    ptTop_M[iNode] = new PointF(pt.X, ptTop_M[iNode].Y);
                    ptBtm_M[iNode] = new PointF(pt.X, ptBtm_M[iNode].Y);
                    bMoved = true;
                }
                else
                {
                    int k = iNode - BrushesNumber;
                    // Перемещение вершин
                    if (k < 4)
                    {
                        // Возможно перемещение внутри допустимой области
                        if (Auxi_Geometry.PointInsideConvexPolygon(
                            ptMouse, ptsAllowed))
                        {
                            // Inside the allowed area: the corner follows the pointer and its two
                            // neighbors take its X and Y; dragging corner 0 sets corner 3's X and
                            // corner 1's Y, keeping the frame a rectangle.
                            ptsCorner[k] = ptMouse;
                            if (k == 0)
                            {
                                ptsCorner[3].X = ptMouse.X;
                                ptsCorner[1].Y = ptMouse.Y;
                            }
                            else if (k == 1)
                            {
                                ptsCorner[2].X = ptMouse.X;
                                ptsCorner[0].Y = ptMouse.Y;
                            }
                            else if (k == 2)
                            {
                                ptsCorner[1].X = ptMouse.X;
                                ptsCorner[3].Y = ptMouse.Y;
                            }
                            else
                            {
                                ptsCorner[0].X = ptMouse.X;
                                ptsCorner[2].Y = ptMouse.Y;
                            }
                            bMoved = true;
                        }
                        else
                        {
                            // Outside the allowed area: the corner goes to the nearest point of
                            // its outline, the neighbors follow it, and the cursor is moved onto
                            // it.
                            ptsCorner[k] = Auxi_Geometry.Polyline_NearestPoint(ptMouse, ptsBorderAllowed);
                            if (k == 0)
                            {
                                ptsCorner[3].X = ptsCorner[0].X;
                                ptsCorner[1].Y = ptsCorner[0].Y;
                            }
                            else if (k == 1)
                            {
                                ptsCorner[2].X = ptsCorner[1].X;
                                ptsCorner[0].Y = ptsCorner[1].Y;
                            }
                            else if (k == 2)
                            {
                                ptsCorner[1].X = ptsCorner[2].X;
                                ptsCorner[3].Y = ptsCorner[2].Y;
                            }
                            else
                            {
                                ptsCorner[0].X = ptsCorner[3].X;
                                ptsCorner[2].Y = ptsCorner[3].Y;
                            }
                            AdjustCursorPosition(ptsCorner[k]);
                            bMoved = true;
                        }
                        // The frame changed, so the bars are respaced across the new width.
                        CalcMiddleLines();
                    }
                    // Изменение ширины/высоты
                    else if (k < 8)
                    {
                        // Выбираем ближайшую точку на пересечении отрезка и области
                        pt = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEnd_L, ptEnd_R);
                        // Есть ограничение на минимальную ширину/высоту
                        if (k == 4)
                            ptsCorner[0].X = ptsCorner[3].X = pt.X;
                        else if (k == 5)
                            ptsCorner[1].X = ptsCorner[2].X = pt.X;
                        else if (k == 6)
                            ptsCorner[0].Y = ptsCorner[1].Y = pt.Y;
                        else
                            ptsCorner[2].Y = ptsCorner[3].Y = pt.Y;
                        CalcMiddleLines();
                        AdjustCursorPosition(pt);
                        bMoved = true;
                    }
                    // Перемещение всей рамки
                    else
                    {
                        // The body moves only when the frame is movable; otherwise the cursor goes
                        // back to the press point and false is returned.
                        if (Movable)
                        {
                            Move(dx, dy);
                            bMoved = true;
                        }
                        else
                        {
                            AdjustCursorPosition(ptPressed);
                            bMoved = false;
                        }
                    }
                }
            }
            return bMoved;
        }
        #region Реестр

        /// <summary>
        /// Writes two multi-string values: 14 fields in the order FromRegistry reads them, then the
        /// colors; any exception is swallowed, and a null key writes nothing.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                if (regkey != null)
                {
                    RectangleF rcf = RectAround;
                    int i;
                    int n = m_brushes.Count;
                    regkey.SetValue(nameElem + strAdd,
                        new string[] {
                        m_version.ToString(),
                        rcf.Left.ToString(),
                        rcf.Top.ToString(),
                        rcf.Width.ToString(),
                        rcf.Height.ToString(),
                        wMin.ToString(),
                        wMax.ToString(),
                        hMin.ToString(),
                        hMax.ToString(),
                        n.ToString(),
                        Movable.ToString(),
                        Visible.ToString(),
                        VisibleAsMember.ToString(),
                        TransparentForMover.ToString()
                        },
                        RegistryValueKind.MultiString);

                    // Four strings per color in A, R, G, B order: two colors give 8 strings.
                    string[] cls = new string[4 * n];
                    for (i = 0; i < n; i++)
                    {
                        Color clr = m_brushes[i].Color;
                        cls[4 * i + 0] = clr.A.ToString();
                        cls[4 * i + 1] = clr.R.ToString();
                        cls[4 * i + 2] = clr.G.ToString();
                        cls[4 * i + 3] = clr.B.ToString();
                    }
                    regkey.SetValue(
                        nameElem + strAdd + "_Colors",
                        cls, RegistryValueKind.MultiString);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Rebuilds the object from the two values IntoRegistry wrote; returns null when form,
        /// mover or either value is missing, fewer than 14 fields exist, the format marker differs,
        /// the color array isn't 4 times the stored count, or any conversion throws.
        /// </summary>
        public static ColorsReordering FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            try
            {
                string[] items = (string[])regkey.GetValue(nameElem + strAdd);
                string[] strs = (string[])regkey.GetValue(nameElem + strAdd + "_Colors");
                if (frm == null || mvr == null || items == null || items.Length < 14
                    || Convert.ToInt32(items[0]) != 707
                    || strs == null || strs.Length != 4 * Convert.ToInt32(items[9]))
                    return null;
                // Загружаем массив цветов
                int n = Convert.ToInt32(items[9]);
                List<Color> clrs = new List<Color>();
                for (int i = 0; i < n; i++)
                {
                    // Each color is read from its four strings starting at 4*i, the A, R, G, B
                    // layout IntoRegistry writes.
                    Color clr = Auxi_Convert.ToColor(strs, 4 * i);
                    clrs.Add(clr);
                }

                // Items 1 to 4 hold left, top, width and height and items 5 to 8 the size limits;
                // the constructor clamps them again as usual.
                ColorsReordering cr = new ColorsReordering(frm, mvr,
                    Auxi_Convert.ToRectangleF(items, 1),
                    Auxi_Convert.ToRectRange(items, 5),
                    clrs);
                if (cr != null)
                {
                    // Flags are restored after construction, from items 10 to 13 in the order they
                    // were written.
                    cr.Movable = Convert.ToBoolean(items[10]);
                    cr.Visible = Convert.ToBoolean(items[11]);
                    cr.VisibleAsMember = Convert.ToBoolean(items[12]);
                    cr.TransparentForMover = Convert.ToBoolean(items[13]);
                }
                return cr;
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}

/*
 * Draws a movable, resizable selector that shows five dash-style sample lines in five or six
 * strips across a rectangle, highlights the chosen strip, and can carry an attached text comment.
 * The geometry is held in four corner points. DefineCover turns those corners into mover nodes.
 * Press records the geometry of a grab (allowed area, border segment, pressed point), and MoveNode
 * uses that stored state to move corners, borders or the whole body, placing the cursor back on
 * the allowed point when needed. Changes of geometry are passed on to the comment through
 * InformComment. The state can be saved to and restored from a registry multi-string value or a
 * binary stream, and each reader expects exactly the field order its writer uses.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Способ изображения отрезка в единице измерения длины. Возможны пять стилей: Solid, Dash, Dot, DashDOt, DashDotDot.
	/// </summary>
    public class LineStyleSelector_Uni : GraphicalObject
    {
        /// <summary>
        /// Prefix of the registry value name; IntoRegistry appends strAdd to it, and the comment is
        /// stored under that same combined name.
        /// </summary>
        private const string nameMain = "LineStyleSelector_Uni_";
        private Form m_form;
        private Mover m_supervisor;
        /// <summary>
        /// Code that changes corners always changes them in pairs, so the four points stay an
        /// axis-aligned rectangle and MainElementArea can be built from corners 0 and 2 alone.
        /// </summary>
        private PointF[] ptsCorner;  // 0 - lefttop, 1 - righttop, 2 - rightbottom, 3 - leftbottom
        private Resizing m_resize;
        /// <summary>
        /// Size limits. After the constructor, each limit is at least minSide and the initial size
        /// lies between min and max.
        /// </summary>
        private float minWidth;
        private float maxWidth;
        private float minHeight;
        private float maxHeight;
        private System.Drawing.SolidBrush m_brush;  // для закраски

        private LineDir dirLines;  // направление полос
        /// <summary>
        /// Forced to 5 or 6 by the constructor.
        /// </summary>
        private int nStrips;
        /// <summary>
        /// Not checked anywhere. A value with no matching strip (negative, above 5, or 5 when
        /// nStrips is 5) simply gets no highlight.
        /// </summary>
        private int iStripSelected;  // [0..5]

        private Comment_toRectangle_Uni m_cmnt;
        private AccessType m_accessType;
        private RectangleF m_rcLimit = RectangleF.Empty;

        /// <summary>
        /// Written by Press and read by MoveNode: the ends of the segment along which a dragged
        /// border may move.
        /// </summary>
        private PointF ptEndIn;
        private PointF ptEndOut;
        /// <summary>
        /// Point where the body was pressed. A non-movable body sends the cursor back here.
        /// </summary>
        private PointF ptPressed;
        /// <summary>
        /// Area, computed by Press, inside which a dragged corner follows the mouse directly.
        /// </summary>
        private RectangleF rcForPressedMouse;



        /// <summary>
        /// Written first by both savers. Both readers accept only 823.
        /// </summary>
        private int m_version = 823;
        private bool bEnabled = true;
        private static int minSide = 24;

        /// <summary>
        /// Node numbers index the 13-entry cover array. Press relies on iNode - 4 mapping corners
        /// and borders onto RectBorderPart, and MoveNode relies on the order corners &lt; borders
        /// &lt; body.
        /// </summary>
        public static int Node_Corner_LT = 4;
        public static int Node_Corner_RT = 5;
        public static int Node_Corner_RB = 6;
        public static int Node_Corner_LB = 7;
        public static int Node_Border_Left = 8;
        public static int Node_Border_Right = 9;
        public static int Node_Border_Top = 10;
        public static int Node_Border_Bottom = 11;
        public static int Node_Body = 12;

		/// <summary>
        /// Создает селектор стиля линии.
        /// </summary>
        /// <param name="numStrips">Не более 6 полос со штриховкой.</param>
        /// <param name="iSel">Начинается c 0.</param>
		/// <param name="rc_limit">Если rc_limit == RectangleF.Empty - без границ.</param>
        public LineStyleSelector_Uni(Form frm, Mover mvr, RectangleF rc, RectRange range,
            LineDir line_dir, int numStrips, int iSel, RectangleF rc_limit)
        {
            m_form = frm;
            m_supervisor = mvr;

            m_brush = new SolidBrush(m_form.BackColor);

            // ---
            float cx = Math.Max(minSide, Math.Abs(rc.Width));
            float cy = Math.Max(minSide, Math.Abs(rc.Height));

            // Without a range the size is fixed at the initial size. Otherwise each limit is
            // widened to include the initial size: width 100 with range 50..200 gives 50..200, and
            // with range 120..80 gives 100..100.
            if (range == null)
            {
                minWidth = maxWidth = cx;
                minHeight = maxHeight = cy;
            }
            else
            {
                minWidth = Math.Max(minSide, Math.Min(cx, range.MinWidth));
                maxWidth = Math.Max(minSide, Math.Max(cx, range.MaxWidth));
                minHeight = Math.Max(minSide, Math.Min(cy, range.MinHeight));
                maxHeight = Math.Max(minSide, Math.Max(cy, range.MaxHeight));
            }

            RectRange ss = new RectRange(minWidth, maxWidth, minHeight, maxHeight);
            // The allowed kind of resizing comes from the RectRange built from these limits, so it
            // also drives the node sizes in DefineCover.
            m_resize = ss.Resizing;

            // Clamps the size into the limits. For example, an rc width of 10 has already become
            // 24 through minSide above.
            cx = Math.Min(Math.Max(ss.MinWidth, cx), ss.MaxWidth);
            cy = Math.Min(Math.Max(ss.MinHeight, cy), ss.MaxHeight);
            // ---

            float left    = rc.Left;
            // The size is measured from rc's left-top corner. Since Abs was taken, a negative rc
            // width still extends to the right.
            float right   = rc.Left + cx;
            float top     = rc.Top;
            float bottom  = rc.Top + cy;

            this.ptsCorner = new PointF[4];
            this.ptsCorner[0] = rc.Location;  // lt
            this.ptsCorner[1] = new PointF(right, top);      // rt
            this.ptsCorner[2] = new PointF(right, bottom);   // rb
            this.ptsCorner[3] = new PointF(left, bottom);    // lb

            this.dirLines = line_dir;
            // 3 becomes 5 and 10 becomes 6.
            this.nStrips = Math.Min(Math.Max(5, numStrips), 6);
            this.iStripSelected = iSel;
            // The helper stores the limit in m_rcLimit through its out parameter and returns the
            // access type.
            this.m_accessType = Auxi_Geometry.LimitationByRectangle(rc_limit, out m_rcLimit);
        }
        //----------------------------------------------------------
		/// <summary>
		/// Создает селектор стиля линии без границ перемещения.
		/// </summary>
		/// <param name="numStrips">Не более 6 полос со штриховкой.</param>
		/// <param name="iSel">Начинается c 0.</param>
        public LineStyleSelector_Uni(Form frm, Mover mvr, RectangleF rc, RectRange range,
            LineDir line_dir, int numStrips, int iSel) : this(frm, mvr, rc, range, line_dir, numStrips, iSel, RectangleF.Empty)
        {
        }
        //----------------------------------------------------------
        /// <summary>
        /// Всегда false.
        /// </summary>
        public sealed override bool ShowCover { get { return false; } }
        public AccessType AccessType { get { return m_accessType; } }
        public System.Drawing.RectangleF AreaOfLimit
        {
            get { return m_rcLimit; }
            set
            {
                // The comment gets the same limit, and the cover is rebuilt because DefineCover
                // builds nodes from m_rcLimit.
                m_accessType = Auxi_Geometry.LimitationByRectangle(value, out m_rcLimit);
                if (CommentExist)
                    m_cmnt.AreaOfLimit = m_rcLimit;
                DefineCover();
            }
        }
        public Form ParentForm { get { return m_form; } }
        public Mover Supervisor { get { return m_supervisor; } }
        public bool Enabled { get { return bEnabled; } set { bEnabled = value; } }
        public bool Movable
        {
            get { return base.Movable; }
            // Passed on to the comment. The cover is rebuilt because DefineCover sets the no-move
            // cursor on the body when not movable.
            set { base.Movable = value; if (CommentExist) m_cmnt.Movable = value; DefineCover(); }
        }
		public bool TransparentForMover
		{
			get { return base.TransparentForMover; }
			// Passed on to the attached comment as well.
			set { base.TransparentForMover = value; if (CommentExist) m_cmnt.TransparentForMover = value; }
		}
        /// <summary>
        /// Минимальная сторона.
        /// </summary>
        public static int MinimumSide { get { return minSide; } }
        public LineDir LineDirection { get { return dirLines; } }
        public int StripsNumber { get { return nStrips; } }
        /// <summary>
        /// Stored as given, with no range check and no redraw.
        /// </summary>
        public int SelectedStrip { get { return iStripSelected; } set { iStripSelected = value; } }
        /// <summary>
        /// A new RectRange is built on each call from the current limits.
        /// </summary>
        public RectRange Range { get { return new RectRange(minWidth, maxWidth, minHeight, maxHeight); } }
        //----------------------------------------------------------
        public RectangleF MainElementArea
        {
            get
            {
                return RectangleF.FromLTRB(ptsCorner[0].X, ptsCorner[0].Y,
                    ptsCorner[2].X, ptsCorner[2].Y);
            }
        }
		public RectangleF RectAround
		{
			get
			{
				// A visible comment widens the area, so callers that repaint this area cover the
				// text too.
				RectangleF rc_around = MainElementArea;

				if (CommentExist && m_cmnt.Visible)
					rc_around = RectangleF.Union(rc_around, m_cmnt.RectAround);

				return rc_around;
			}
		}
		/// <summary>
		/// Returns the internal array itself, so changes made through it change this object.
		/// </summary>
		public PointF[] Corners { get { return ptsCorner; } }
        public float Left { get { return ptsCorner[0].X; } }
        public float Right { get { return ptsCorner[1].X; } }
        public float Top { get { return ptsCorner[0].Y; } }
        public float Bottom { get { return ptsCorner[3].Y; } }
        public float Width
        {
            get { return ptsCorner[1].X - ptsCorner[0].X; }
            set
            {
                // Values outside [minWidth, maxWidth] are silently ignored; with limits 50..200,
                // setting 250 does nothing. The left edge stays put and both right corners move.
                if (minWidth <= value && value <= maxWidth)
                {
                    this.ptsCorner[1].X = ptsCorner[2].X = ptsCorner[0].X + value;
                    DefineCover();
                    InformComment();
                }
            }
        }
        public float Height
        {
            get { return ptsCorner[3].Y - ptsCorner[0].Y; }
            set
            {
                // Same rule for height: the top edge stays and both bottom corners move.
                if (minHeight <= value && value <= maxHeight)
                {
                    this.ptsCorner[2].Y = ptsCorner[3].Y = ptsCorner[0].Y + value;
                    DefineCover();
                    InformComment();
                }
            }
        }

        public static float Comment_DefaultSpace(Side side_cmnt)
        {
            // A gap of 4 for comments on the east or north side, and 0 for the other sides.
            float sp = (side_cmnt == Side.E || side_cmnt == Side.N) ? 4 : 0;

            return sp;
        }
        //----------------------------------------------------------
        public PointF Location { get { return ptsCorner[0]; } set { Move((int)(value.X - ptsCorner[0].X), (int)(value.Y - ptsCorner[0].Y)); } }

        /// <summary>
        /// Brush colour that fills the interior in Draw; it starts as the form's BackColor.
        /// </summary>
        public Color BackColor { get { return m_brush.Color; } set { m_brush.Color = value; } }
        //----------------------------------------------------------
        //----------------------------------------------------------
        protected void InformComment() { if (CommentExist) m_cmnt.ParentRect = MainElementArea; }

        public bool CommentExist { get { return !(m_cmnt == null); } }
        /// <summary>
        /// Комментарий для текущего прямоугольника.
        /// </summary>
        public Comment_toRectangle_Uni Comment
        {
            get { return m_cmnt; }
            set
            {
                // Null detaches the comment. A non-null comment is linked by ID and gets this
                // selector's limit area.
                m_cmnt = value;

                if (value != null)
                {
                    m_cmnt.ParentID = ID;
                    m_cmnt.AreaOfLimit = AreaOfLimit;
                }
            }
        }
        public void SetComment(PointF pt, TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr)
        {
            // Replaces any existing comment with one anchored to the current MainElementArea and
            // this selector's limit.
            m_cmnt = new Comment_toRectangle_Uni(m_form, this.m_supervisor, MainElementArea, pt, basis_txt, txt, fnt, ang_Deg, clr, AreaOfLimit);
            m_cmnt.ParentID = ID;
        }
        /// <summary>
        /// Внутренние координаты определяются численно.
        /// </summary>
        public void SetComment(double xcoef, double ycoef, TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr)
        {
            // The coefficients are turned into a point relative to MainElementArea before the
            // point-based overload is called.
            SetComment(Auxi_Geometry.LocationByCoefficients(MainElementArea, xcoef, ycoef), basis_txt, txt, fnt, ang_Deg, clr);
        }
		public void SetComment(Side side, SideAlignment alignment, float space, string txt, Font fnt, double ang_Deg, Color clr)
        {
            PointF pt;
            TextBasis basis_txt;
			// Turns side, alignment and gap into an anchor point and a text basis.
			Auxi_Convert.SideAlignmentIntoPointBase(MainElementArea, side, alignment, space, out pt, out basis_txt);

			SetComment(pt, basis_txt, txt, fnt, ang_Deg, clr);
        }
        public void SetComment(String txt, Font fnt, double ang_Deg, Color clr)
        {
            // Default placement is on the east side, centred, with the default gap of 4.
            SetComment(Side.E, SideAlignment.Center, Comment_DefaultSpace(Side.E), txt, fnt, ang_Deg, clr);
        }
        public void SetComment(string txt, Font fnt)
        {
            // Chained defaults: a text with no colour uses the form's ForeColor and an angle of 0,
            // and a text with no font uses the form's Font.
            SetComment(txt, fnt, 0.0, m_form.ForeColor);
        }
        public void SetComment(string txt, Color clr)
        {
            SetComment(txt, m_form.Font, 0.0, clr);
        }
        public void SetComment(string txt)
        {
            SetComment(txt, m_form.Font);
        }

		public Font CommentFont
		{
			get
			{
				// Without a comment the getter reports the form's font, and the setter does
				// nothing.
				if (!CommentExist)
					return m_form.Font;
				else
					return m_cmnt.Font;
			}
			set
			{
				if (CommentExist)
					m_cmnt.Font = value;
			}
		}
		//----------------------------------------------------------

        public void Draw(Graphics grfx)
        {
            // Draws only when both visibility flags are set.
            if (Visible && VisibleAsMember)
            {
                // Clips to the limit area so no part is drawn outside it. The clip is reset at the
                // end.
                if (AreaOfLimit != RectangleF.Empty)
                    grfx.SetClip(AreaOfLimit);

                // The inner area is inset by 2 pixels on each side, leaving room for the 3D border
                // drawn after the strips.
                Rectangle rcDraw = Rectangle.Round(RectangleF.FromLTRB(ptsCorner[0].X + 2, ptsCorner[0].Y + 2,
                    ptsCorner[2].X - 2, ptsCorner[2].Y - 2));
                int cx = rcDraw.Width;
                int cy = rcDraw.Height;
                int x = rcDraw.Left;
                int y = rcDraw.Top;
                Pen curPen = new Pen(Color.Black);
                int xOffset = 2;
                Rectangle rcStrip;

                grfx.FillRectangle(m_brush, rcDraw);

                if (dirLines == LineDir.Hor)
                {
                    // Integer division. For cy 56 and 6 strips, step is 9, so the strips use 54
                    // pixels and 2 are left at the bottom.
                    int step = cy / nStrips;

                    // Exactly five lines are drawn, with DashStyle values 0 to 4 (Solid, Dash,
                    // Dot, DashDot, DashDotDot). A sixth strip has room but no line.
                    for (int i = 0; i < 5; i++)
                    {
                        // The white highlight is filled before the line, so the line stays on top.
                        // A disabled selector shows no highlight.
                        if (i == iStripSelected && bEnabled)
                        {
                            rcStrip = new Rectangle(x, y + i * step, cx, step);
                            rcStrip.Inflate(-2, -1);
                            grfx.FillRectangle(Brushes.White, rcStrip);
                        }

                        curPen.DashStyle = (System.Drawing.Drawing2D.DashStyle)i;  // указание стиля
                        // Vertical centre of strip i. With y 12, step 9 and i 2 it is 12 + 18 + 4
                        // = 34.
                        int cc = y + i * step + step / 2;
                        grfx.DrawLine(curPen, x + xOffset, cc, x + cx - xOffset, cc);
                    }
                    // The sixth strip can only be highlighted here, and only when six strips
                    // exist.
                    if (iStripSelected == 5 && nStrips == 6 && bEnabled)  // если задано 6 строк
                    {
                        rcStrip = new Rectangle(x, y + 5 * step, cx, step);
                        rcStrip.Inflate(-2, -1);
                        grfx.FillRectangle(Brushes.White, rcStrip);
                    }
                }
                else  // при LineDir.Vertical
                {
                    // Same layout turned sideways: strips are columns of width cx / nStrips with
                    // vertical lines at their centres.
                    int step = cx / nStrips;

                    for (int i = 0; i < 5; i++)
                    {
                        if (i == iStripSelected && bEnabled)
                        {
                            rcStrip = new Rectangle(x + i * step, y, step, cy);
                            rcStrip.Inflate(-1, -2);
                            grfx.FillRectangle(Brushes.White, rcStrip);
                        }

                        curPen.DashStyle = (System.Drawing.Drawing2D.DashStyle)i;  // указание стиля
                        int cc = x + i * step + step / 2;
                        grfx.DrawLine(curPen, cc, y + xOffset, cc, y + cy - xOffset);
                    }
                    if (iStripSelected == 5 && nStrips == 6 && bEnabled)  // если задано 6 строк
                    {
                        rcStrip = new Rectangle(x + 5 * step, y, step, cy);
                        rcStrip.Inflate(-1, -2);
                        grfx.FillRectangle(Brushes.White, rcStrip);
                    }
                }
                // Sunken border around the inner area grown back by the 2-pixel inset.
                ControlPaint.DrawBorder3D(grfx, x - 2, y - 2, cx + 4, cy + 4, Border3DStyle.Sunken);

                // The comment is drawn inside the same clip.
                if (CommentExist)
                    Comment.Draw(grfx);

                grfx.ResetClip();
            }
        }
        public void IntoMover(Mover mv, int iPos)
        {
            if (Visible)
            {
                // The position is clamped to 0..Count. The comment is inserted at the same index
                // afterwards, so it sits just ahead of the selector in mv's list.
                iPos = Math.Min(Math.Max(0, iPos), mv.Count);  // проверка на допустимость позиции

                mv.Insert(iPos, this);
                if (CommentExist && m_cmnt.Visible)
                    mv.Insert(iPos, m_cmnt);
            }
        }



        /// <summary>
        /// The cover is rebuilt because node sizes depend on the resizing kind.
        /// </summary>
        public Resizing Resizing { get { return m_resize; } set { m_resize = value; DefineCover(); } }
        private void AdjustCursorPosition(PointF pt)
        {
            // The supervisor's MouseTraced is turned off while the cursor is placed
            // programmatically and turned back on afterwards.
            m_supervisor.MouseTraced = false;
            Cursor.Position = m_form.PointToScreen(Point.Round(pt));
            m_supervisor.MouseTraced = true;
        }
        public override void DefineCover()
        {
            // A disallowed kind of resizing gets size 0: corners need Any, left and right borders
            // need Any or WE, top and bottom borders need Any or NS.
            float szOnCrnr = this.m_resize == Resizing.Any ? 4 : 0;
            float szOnBrdH = this.m_resize == Resizing.Any || this.m_resize == Resizing.WE ? 3 : 0;
            float szOnBrdV = this.m_resize == Resizing.Any || this.m_resize == Resizing.NS ? 3 : 0;

            CoverNode[] arNds = new CoverNode[13];
            // The array is first filled by the helper from m_rcLimit. Entries 4 to 12 are then set
            // here from the current corners.
            Auxi_Common.Nodes_Rectangle_TransparentAround(arNds, m_rcLimit);
            arNds[Node_Corner_LT] = new CoverNode(Node_Corner_LT, ptsCorner[0], szOnCrnr, Cursors.SizeNWSE);
            arNds[Node_Corner_RT] = new CoverNode(Node_Corner_RT, ptsCorner[1], szOnCrnr, Cursors.SizeNESW);
            arNds[Node_Corner_RB] = new CoverNode(Node_Corner_RB, ptsCorner[2], szOnCrnr, Cursors.SizeNWSE);
            arNds[Node_Corner_LB] = new CoverNode(Node_Corner_LB, ptsCorner[3], szOnCrnr, Cursors.SizeNESW);
            arNds[Node_Border_Left] = new CoverNode(Node_Border_Left, ptsCorner[0], ptsCorner[3], szOnBrdH, Cursors.SizeWE);
            arNds[Node_Border_Right] = new CoverNode(Node_Border_Right, ptsCorner[1], ptsCorner[2], szOnBrdH, Cursors.SizeWE);
            arNds[Node_Border_Top] = new CoverNode(Node_Border_Top, ptsCorner[0], ptsCorner[1], szOnBrdV, Cursors.SizeNS);
            arNds[Node_Border_Bottom] = new CoverNode(Node_Border_Bottom, ptsCorner[3], ptsCorner[2], szOnBrdV, Cursors.SizeNS);
            // The body is the polygon of all four corners and takes whatever the other nodes
            // leave.
            arNds[Node_Body] = new CoverNode(Node_Body, ptsCorner);

            this.cover = new Cover(arNds);

            // A fixed selector keeps its nodes but shows the no-move cursor over the body polygon.
            if (this.Movable == false)
                this.cover.SetCursor(NodeShape.Polygon, Cursors.NoMove2D);

			if (this.TransparentForMover)
				this.cover.SetBehaviour(Behaviour.Transparent);
        }
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            // Only a left-button grab records state; other buttons do nothing.
            if (catcher == MouseButtons.Left)
            {

                PointF pt;

                // For corner and border nodes, iNode - 4 gives 0 to 3 for the corners and 4 to 7
                // for the borders, assuming RectBorderPart lists parts in the same order as the
                // node constants.
                if (iNode < Node_Body)
                {
                    RectBorderPart ptPart = (RectBorderPart)(iNode - 4);
                    RectRange range = new RectRange(minWidth, maxWidth, minHeight, maxHeight);

                    // From the current corners and size limits the helper returns the starting
                    // point, the border segment ends and the allowed corner area; all are kept for
                    // MoveNode.
                    Auxi_Geometry.Rectangle_BorderPress((PointF)ptMouse, ptPart, Corners, range, out pt,
                        out ptEndIn, out ptEndOut, out rcForPressedMouse);
                }
                else
                {
                    // A body press only remembers the point, for sending the cursor back when the
                    // body can't move.
                    ptPressed = pt = (PointF)ptMouse;
                }
                // Puts the cursor exactly on the computed point, so the later drag starts from a
                // valid position.
                AdjustCursorPosition(pt);
            }
        }
        /// <summary>
        /// Сдвигает объект на (dx, dy).
        /// </summary>
        public override void Move(int dx, int dy)
		{
			for (int i = 0; i < 4; i++)
			{
				ptsCorner[i].X += dx;
				ptsCorner[i].Y += dy;
			}
			InformComment();
		}
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            bool b = false;

            if (catcher == MouseButtons.Left)
            {
                // Corner nodes 4 to 7. This branch uses rcForPressedMouse from the preceding
                // Press, so Press must have run for the same grab.
                if (iNode < Node_Border_Left)  // corner nodes
                {
                    int iCorner;
                    bool bStraightLine;   // used line is Straight

                    iCorner = iNode - 4;
                    bStraightLine = rcForPressedMouse.Contains((PointF)ptMouse);

                    // Inside the allowed area the corner follows the mouse. Outside it, the corner
                    // takes the nearest point on that area's outline, which keeps the size within
                    // its limits.
                    if (bStraightLine)  // в этих пределах вычислять кратчайшее расст. сложно
                        ptsCorner[iCorner] = (PointF)ptMouse;
                    else
                    {
                        System.Collections.Generic.List<PointF> arPolygon = Auxi_Geometry.Rectangle_Border(rcForPressedMouse);

                        ptsCorner[iCorner] = Auxi_Geometry.Polyline_NearestPoint((PointF)ptMouse, arPolygon);
                    }

                    // Внутри case вспомогательные значения обозначены арабскими цифрами, взамен можно использовать
                    // константы RectBorderPart.Corner_LT и т.п.
                    switch (iCorner)
                    {
                        // Keeps the rectangle axis-aligned. Moving LT to (30, 40) sets LB.X to 30
                        // and RT.Y to 40.
                        case 0: ptsCorner[3].X = ptsCorner[0].X; ptsCorner[1].Y = ptsCorner[0].Y; break;
                        case 1: ptsCorner[2].X = ptsCorner[1].X; ptsCorner[0].Y = ptsCorner[1].Y; break;
                        case 2: ptsCorner[1].X = ptsCorner[2].X; ptsCorner[3].Y = ptsCorner[2].Y; break;
                        case 3: ptsCorner[0].X = ptsCorner[3].X; ptsCorner[2].Y = ptsCorner[3].Y; break;
                    }


                    DefineCover();
                    // The cursor is pulled back only when the corner was clamped to the outline.
                    if (bStraightLine == false)
                        AdjustCursorPosition(ptsCorner[iCorner]);

                    b = true;
                }
                else if (iNode < Node_Body)  // border nodes
                {
                    // A border moves only along the segment Press computed, so its width or height
                    // stays within the limits. Only the matching coordinate of the two corners on
                    // that side changes.
                    PointF pt = Auxi_Geometry.Segment_NearestPoint((PointF)ptMouse, ptEndIn, ptEndOut);

                    if (iNode == Node_Border_Left)
                        ptsCorner[0].X = ptsCorner[3].X = pt.X;
                    else if (iNode == Node_Border_Right)
                        ptsCorner[1].X = ptsCorner[2].X = pt.X;
                    else if (iNode == Node_Border_Top)
                        ptsCorner[0].Y = ptsCorner[1].Y = pt.Y;
                    else
                        ptsCorner[2].Y = ptsCorner[3].Y = pt.Y;

                    DefineCover();

                    AdjustCursorPosition(pt);
                    b = true;
                }
                else  // Node_Body
                {
                    // A fixed body keeps the cursor pinned at the press point and reports no move.
                    if (Movable == true)
                    {
                        Move(dx, dy);
                        b = true;
                    }
                    else
                        AdjustCursorPosition(ptPressed);
                }
            }

            // Runs even when nothing moved or another button was used.
            InformComment();
            return b;
        }

        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
				// Fixed layout of 27 fields: 0 version, 1-4 area, 5-8 size limits, 9 direction, 10
				// strip count, 11 selected strip, 12-15 limit area, 16-19 colour ARGB, 20
				// resizing, 21 comment flag, 22-26 flags. FromRegistry reads these same indices.
				string[] arParams = new string[27];
                arParams[0] = m_version.ToString();
                arParams[1] = Left.ToString();
                arParams[2] = Top.ToString();
                arParams[3] = Width.ToString();
                arParams[4] = Height.ToString();
                arParams[5] = minWidth.ToString();
                arParams[6] = maxWidth.ToString();
                arParams[7] = minHeight.ToString();
                arParams[8] = maxHeight.ToString();
                arParams[9] = ((int)dirLines).ToString();
                arParams[10] = nStrips.ToString();
                arParams[11] = iStripSelected.ToString();
                arParams[12] = m_rcLimit.Left.ToString();
                arParams[13] = m_rcLimit.Top.ToString();
                arParams[14] = m_rcLimit.Width.ToString();
                arParams[15] = m_rcLimit.Height.ToString();
				arParams[16] = BackColor.A.ToString();
				arParams[17] = BackColor.R.ToString();
				arParams[18] = BackColor.G.ToString();
				arParams[19] = BackColor.B.ToString();
				arParams[20] = ((int)this.Resizing).ToString();
				arParams[21] = CommentExist.ToString();
				arParams[22] = Enabled.ToString();
				arParams[23] = Movable.ToString();
				arParams[24] = Visible.ToString();
				arParams[25] = VisibleAsMember.ToString();
				arParams[26] = TransparentForMover.ToString();

				regkey.SetValue(nameMain + strAdd, arParams, RegistryValueKind.MultiString);

				// The comment writes its own value under this selector's combined name. Any
				// exception during saving is swallowed.
				if (CommentExist)
					Comment.IntoRegistry(regkey, nameMain + strAdd);
			}
			catch { }
		}
		/// <summary>
		/// Создает новый объект по реквизитам, сохраненным в системном реестре.
		/// </summary>
		public static LineStyleSelector_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
		{
			// The lambda fixes the concrete type. The generic overload is where the fields are
			// read.
			return FromRegistry(frm, mvr, regkey, strAdd,
				(rc, range, dir, nStrips, iSel, rcLimit) => new LineStyleSelector_Uni(frm, mvr, rc, range, dir, nStrips, iSel, rcLimit));
		}
		/// <summary>
		/// The restore itself; create builds the selector, so that a derived class gets its own type.
		/// </summary>
		protected static T FromRegistry<T>(Form frm, Mover mvr, RegistryKey regkey, string strAdd,
			Func<RectangleF, RectRange, LineDir, int, int, RectangleF, T> create) where T : LineStyleSelector_Uni
		{
			try
			{
				string[] arParams = (string[])regkey.GetValue(nameMain + strAdd);

				// Rejects a missing form or mover, a value of the wrong length, or any version
				// other than 823.
				if (frm != null && mvr != null && arParams != null && arParams.Length == 27 && Convert.ToInt32(arParams[0]) == 823)
				{
					T lss = null;

					// The constructor gets the saved area, limits, direction, strip count,
					// selection and limit. It clamps these again, so saved values pass through
					// unchanged.
					lss = create(Auxi_Convert.ToRectangleF(arParams, 1),
						new RectRange(Convert.ToSingle(arParams[5]), Convert.ToSingle(arParams[6]), Convert.ToSingle(arParams[7]), Convert.ToSingle(arParams[8])),
						(LineDir)Convert.ToInt32(arParams[9]), Convert.ToInt32(arParams[10]), Convert.ToInt32(arParams[11]),
						Auxi_Convert.ToRectangleF(arParams, 12));
					if (lss != null)
					{
						lss.BackColor = Auxi_Convert.ToColor(arParams, 16);
						// Replaces the resizing kind the constructor computed and rebuilds the
						// cover.
						lss.Resizing = (Resizing)Convert.ToInt32(arParams[20]);

						// If the flag says a comment was saved but it can't be read, the whole
						// restore returns null.
						if (Convert.ToBoolean(arParams[21]))
						{
							Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromRegistry(frm, mvr, regkey, nameMain + strAdd);
							if (cmnt != null)
								lss.Comment = cmnt;
							else
								return null;
						}

						// The flags are set after the comment is attached, so Movable and
						// TransparentForMover also reach the comment.
						lss.Enabled = Convert.ToBoolean(arParams[22]);
						lss.Movable = Convert.ToBoolean(arParams[23]);
						lss.Visible = Convert.ToBoolean(arParams[24]);
						lss.VisibleAsMember = Convert.ToBoolean(arParams[25]);
						lss.TransparentForMover = Convert.ToBoolean(arParams[26]);
					}

					return lss;
				}
				else
					return null;
			}
			catch
			{
				// Any parse or registry failure gives null instead of an exception.
				return null;
			}
		}
		/// <summary>
		/// Сохраняет параметры графического объекта в файл.
		/// </summary>
		public void IntoFile(BinaryWriter bw)
        {
            try
            {
                // The field order here must match FromFile exactly: version, area, four limits,
                // direction, strips, selection, limit, colour, resizing, then six booleans.
                bw.Write(m_version);
				Auxi_IO.Write_RectangleF(bw, MainElementArea);
				bw.Write(minWidth);
                bw.Write(maxWidth);
                bw.Write(minHeight);
                bw.Write(maxHeight);
                bw.Write((int)dirLines);
                bw.Write(nStrips);
                bw.Write(iStripSelected);
				Auxi_IO.Write_RectangleF(bw, AreaOfLimit);
				Auxi_IO.Write_Color(bw, BackColor);
				bw.Write((int)this.Resizing);
				// All six booleans are written before the comment's own data, which comes last.
				bw.Write(CommentExist);
				bw.Write(Enabled);
				bw.Write(Movable);
				bw.Write(Visible);
                bw.Write(VisibleAsMember);
                bw.Write(TransparentForMover);

				if (CommentExist)
					Comment.IntoFile(bw);
			}
			catch { }
		}
		/// <summary>
		/// Создает новый объект по реквизитам, сохраненным в файле.
		/// </summary>
		public static LineStyleSelector_Uni FromFile(Form frm, Mover mvr, BinaryReader br)
		{
			try
			{
				// A version other than 823, or a missing form or mover, gives null.
				int nVers = br.ReadInt32();
				if (frm != null && mvr != null && nVers == 823)
				{
					LineStyleSelector_Uni lss = null;

					// C# evaluates arguments left to right, so the reads in this call happen in
					// the order IntoFile wrote them.
					lss = new LineStyleSelector_Uni(frm, mvr, Auxi_IO.Read_RectangleF(br),
						new RectRange(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle()),
						(LineDir)br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), Auxi_IO.Read_RectangleF(br));
					if (lss != null)
					{
						lss.BackColor = Auxi_IO.Read_Color(br);
						lss.Resizing = (Resizing)br.ReadInt32();
						// All six booleans are read before the comment because the comment's data
						// follows them in the stream.
						bool bCmnt = br.ReadBoolean();
						bool bEnbl = br.ReadBoolean();
						bool bMvbl = br.ReadBoolean();
						bool bVsbl = br.ReadBoolean();
						bool bVsbl_AsMember = br.ReadBoolean();
                        bool bTransparent_ForMover = br.ReadBoolean();

						if (bCmnt)
						{
							Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromFile(frm, mvr, br);
							// A comment that fails to load makes the whole read return null.
							if (cmnt != null)
								lss.Comment = cmnt;
							else
								return null;
						}

						// The flags are applied after the comment is attached, so the ones that
						// are passed on also reach it.
						lss.Enabled = bEnbl;
						lss.Movable = bMvbl;
						lss.Visible = bVsbl;
						lss.VisibleAsMember = bVsbl_AsMember;
                        lss.TransparentForMover = bTransparent_ForMover;
                    }

					return lss;
				}
				else
					return null;
			}
			catch
			{
				// Any read failure, such as a truncated stream, gives null.
				return null;
			}
		}
    }
	//==========================================================
}

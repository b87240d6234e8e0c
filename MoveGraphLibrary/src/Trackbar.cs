/*
 * Models a trackbar drawn on a form: a TrackbarSlider moving along an axis, an optional strip of
 * evenly spaced ticks on the slider's head side, a dotted border and a list of CommentToRect
 * labels tied to the whole area. Geometry lives in three rectangles: the slider's moving area, the
 * ticks strip and their union. CalcAreas rebuilds them from the slider, while Move, Length and
 * MoveNode edit them directly, and InformRelatedElements then pushes the result back to the slider
 * and the comments. A dependent trackbar sits at a fraction of a parent rectangle and follows it
 * through ParentRect; an independent one can be moved and stretched on its own. The same fields
 * are written to and read from the registry or a binary stream in a fixed order, and comments are
 * kept on load only when their parent ID and rectangle match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A GraphicalObject whose cover and drag rules depend on two switches, Movable and bDependent;
    /// the slider and every comment carry this object's ID as their ParentID.
    /// </summary>
    public class Trackbar : GraphicalObject
    {
        /// <summary>
        /// Form handed to comments built by the text-based AddComment; both loaders return null
        /// when no form is given.
        /// </summary>
        private Form formParent;

        /// <summary>
        /// Backing field of ParamsForm; ParametersDialog opens nothing while it holds a dialog.
        /// </summary>
        private Form_TrackbarParams formParams;

        /// <summary>
        /// Format number stored first in registry and file data; both loaders return null when the
        /// stored number is below 701.
        /// </summary>
        private int version = 701;

        /// <summary>
        /// Parent rectangle of a dependent trackbar; an independent trackbar keeps this default,
        /// which is still saved with it.
        /// </summary>
        private Rectangle rcParent = new Rectangle(100, 100, 100, 100);

        /// <summary>
        /// Copy of the slider's AxisMovingArea taken by CalcAreas, later shifted or stretched in
        /// place by Move, Length and MoveNode.
        /// </summary>
        private Rectangle rcSlider;

        /// <summary>
        /// Ticks strip beside the slider on its head side; meaningful only while bShowTicks is
        /// true, since CalcAreas leaves it untouched when ticks are hidden.
        /// </summary>
        private Rectangle rcTicks;

        /// <summary>
        /// Union of the slider area and, when shown, the ticks strip; used for the cover, the
        /// border, Location and each comment's ParentRect.
        /// </summary>
        private Rectangle rcArea;

        /// <summary>
        /// Fraction across rcParent at which a dependent axis sits: along the width for W or E head
        /// sides, along the height for N or S.
        /// </summary>
        private double coef = 0.5;

        private bool bShowTicks;

        /// <summary>
        /// Gap in pixels between the slider area and the ticks strip.
        /// </summary>
        private int spaceSliderToTicks;

        /// <summary>
        /// Depth of the ticks strip, measured perpendicular to the axis.
        /// </summary>
        private int lenTicks;

        /// <summary>
        /// Number of ticks, both end ticks included; every path sets it to at least minTicksNum,
        /// which keeps the divisor in Draw above zero.
        /// </summary>
        private int nTicks;

        private Pen penTicks;

        private bool bShowAreaBorder;

        /// <summary>
        /// Dotted pen for the area border, replaced as a whole by BorderPen.
        /// </summary>
        private Pen penBorder;

        /// <summary>
        /// True when built inside a parent rectangle; such a trackbar ignores Location and Length,
        /// follows ParentRect and is dragged only across its axis.
        /// </summary>
        private bool bDependent;

        /// <summary>
        /// The slider; its moving area is the base of every rectangle here.
        /// </summary>
        private TrackbarSlider m_slider;

        /// <summary>
        /// Labels attached to the trackbar; each is given rcArea as its parent rectangle.
        /// </summary>
        private List<CommentToRect> m_comments = new List<CommentToRect>();

        /// <summary>
        /// Shortest slider length that Length and MoveNode accept; smaller results are ignored.
        /// </summary>
        private int minTrackbarLength = 20;

        private int minTickLength = 2;

        private int maxTickLength = 30;

        private int minTicksNum = 2;

        private int maxTicksNum = 26;

        private int maxSpaceToTicks = 20;

        /// <summary>
        /// Optional caller drawing, run after the border and before the ticks, slider and comments.
        /// </summary>
        private Delegate_Draw DrawTrackbar;

        /// <summary>
        /// Independent constructor that adopts the given slider as it is. bShowTicks is set before
        /// CalcAreas because CalcAreas reads it to decide whether the ticks strip joins the area.
        /// </summary>
        public Trackbar(Form frm, TrackbarSlider slider, bool showticks, int spaceToTicks, int ticklength, int ticknum, Delegate_Draw onDraw)
        {
            formParent = frm;
            DrawTrackbar = onDraw;
            m_slider = slider;
            m_slider.ParentID = ID;
            bShowTicks = showticks;
            // A negative gap becomes its absolute value, so -4 gives 4.
            spaceSliderToTicks = Math.Abs(spaceToTicks);
            // Clamped to 2..30: a length of 1 becomes 2, 45 becomes 30, 10 stays.
            lenTicks = Math.Min(Math.Max(minTickLength, ticklength), maxTickLength);
            // Clamped to 2..26, so at least the two end ticks exist.
            nTicks = Math.Min(Math.Max(ticknum, minTicksNum), maxTicksNum);
            penTicks = new Pen(Color.DarkGray);
            CalcAreas();
            bDependent = false;
            bShowAreaBorder = true;
            // The border starts as a black dotted line.
            BorderPen(Color.Black);
        }

        /// <summary>
        /// Builds a shaped slider from the axis end points and geometry values and hands it to the
        /// slider-taking constructor, so the result is independent.
        /// </summary>
        public Trackbar(
            Form frm,
            Side side_head,
            Point ptLT,
            Point ptRB,
            double slidercoef,
            SliderShape shape,
            int h_headslope,
            int h_straight,
            int h_backslope,
            int w_half,
            bool showticks,
            int spaceToTicks,
            int ticklength,
            int ticknum,
            Delegate_Draw onDraw)
            : this(frm, new TrackbarSlider(side_head, ptLT, ptRB, slidercoef, shape, h_headslope, h_straight, h_backslope, w_half),
                showticks, spaceToTicks, ticklength, ticknum, onDraw)
        {
        }

        /// <summary>
        /// Same as the constructor above but with the slider's default shape.
        /// </summary>
        public Trackbar(
            Form frm,
            Side side_head,
            Point ptLT,
            Point ptRB,
            double slidercoef,
            bool showticks,
            int spaceToTicks,
            int ticklength,
            int ticknum,
            Delegate_Draw onDraw)
            : this(frm, new TrackbarSlider(side_head, ptLT, ptRB, slidercoef),
                showticks, spaceToTicks, ticklength, ticknum, onDraw)
        {
        }

        /// <summary>
        /// Dependent constructor: the axis is laid across rc at trackbarcoef, and the trackbar
        /// later follows rc through ParentRect.
        /// </summary>
        public Trackbar(
            Form frm,
            Rectangle rc,
            double trackbarcoef,
            Side side_head,
            double slidercoef,
            bool showticks,
            int spaceToTicks,
            int ticklength,
            int ticknum,
            Delegate_Draw onDraw)
        {
            Point pt1;
            Point pt2;
            // A slider heading E or W gets an axis spanning the 0 to 1 coefficients of the second
            // direction at trackbarcoef of the first; N or S swaps the roles, putting trackbarcoef
            // in the second coefficient.
            if (side_head == Side.E || side_head == Side.W)
            {
                pt1 = Auxi_Geometry.LocationByCoefficients(rc, trackbarcoef, 0.0);
                pt2 = Auxi_Geometry.LocationByCoefficients(rc, trackbarcoef, 1.0);
            }
            else
            {
                pt1 = Auxi_Geometry.LocationByCoefficients(rc, 0.0, trackbarcoef);
                pt2 = Auxi_Geometry.LocationByCoefficients(rc, 1.0, trackbarcoef);
            }
            formParent = frm;
            DrawTrackbar = onDraw;
            m_slider = new TrackbarSlider(side_head, pt1, pt2, slidercoef);
            m_slider.ParentID = ID;
            bShowTicks = showticks;
            spaceSliderToTicks = Math.Abs(spaceToTicks);
            // Only the lower bounds are applied to tick length and count here.
            lenTicks = Math.Max(ticklength, minTickLength);
            nTicks = Math.Max(ticknum, minTicksNum);
            penTicks = new Pen(Color.DarkGray);
            // CalcAreas needs only the slider and tick settings, so it can run before rcParent and
            // coef are stored.
            CalcAreas();
            bDependent = true;
            rcParent = rc;
            coef = trackbarcoef;
            bShowAreaBorder = true;
            BorderPen(Color.Black);
        }

        /// <summary>
        /// Dependent constructor with an explicitly shaped slider; both loaders use it to rebuild a
        /// saved dependent trackbar.
        /// </summary>
        public Trackbar(
            Form frm,
            Rectangle rc,
            double trackbarcoef,
            Side side_head,
            double slidercoef,
            SliderShape shape,
            int h_headslope,
            int h_straight,
            int h_backslope,
            int w_half,
            bool showticks,
            int spaceToTicks,
            int ticklength,
            int ticknum,
            Delegate_Draw onDraw)
        {
            Point pt1;
            Point pt2;
            // Same axis placement as in the other dependent constructor.
            if (side_head == Side.E || side_head == Side.W)
            {
                pt1 = Auxi_Geometry.LocationByCoefficients(rc, trackbarcoef, 0.0);
                pt2 = Auxi_Geometry.LocationByCoefficients(rc, trackbarcoef, 1.0);
            }
            else
            {
                pt1 = Auxi_Geometry.LocationByCoefficients(rc, 0.0, trackbarcoef);
                pt2 = Auxi_Geometry.LocationByCoefficients(rc, 1.0, trackbarcoef);
            }
            formParent = frm;
            DrawTrackbar = onDraw;
            m_slider = new TrackbarSlider(side_head, pt1, pt2, slidercoef, shape, h_headslope, h_straight, h_backslope, w_half);
            m_slider.ParentID = ID;
            bShowTicks = showticks;
            spaceSliderToTicks = Math.Abs(spaceToTicks);
            lenTicks = Math.Max(ticklength, minTickLength);
            nTicks = Math.Max(ticknum, minTicksNum);
            penTicks = new Pen(Color.DarkGray);
            CalcAreas();
            bDependent = true;
            rcParent = rc;
            coef = trackbarcoef;
            bShowAreaBorder = true;
            BorderPen(Color.Black);
        }

        /// <summary>
        /// Replaces the border pen with a dotted one in the given color: one-unit dashes separated
        /// by three-unit gaps, both scaled by the pen width.
        /// </summary>
        private void BorderPen(Color clr)
        {
            penBorder = new Pen(clr);
            penBorder.DashStyle = DashStyle.Dot;
            penBorder.DashPattern = new float[]{1.0f, 3.0f};
        }

        /// <summary>
        /// Rebuilds rcSlider, rcTicks and rcArea from the slider's current AxisMovingArea; callers
        /// follow it with InformRelatedElements or InformComments to pass the new area on.
        /// </summary>
        private void CalcAreas()
        {
            rcSlider = m_slider.AxisMovingArea;
            rcArea = Rectangle.FromLTRB(rcSlider.Left, rcSlider.Top, rcSlider.Right, rcSlider.Bottom);
            if (bShowTicks)
            {
                // The ticks strip spans the slider's full length on the head side, lenTicks deep
                // and spaceSliderToTicks away. Example for N: slider top 50, lenTicks 8 and a gap
                // of 3 give a strip from y 39 to 47, leaving 3 pixels up to 50.
                switch (m_slider.HeadSide)
                {
                    case Side.N:
                        rcTicks = new Rectangle(rcSlider.Left, rcSlider.Top - (lenTicks + spaceSliderToTicks), rcSlider.Width, lenTicks);
                        break;
                    case Side.S:
                        rcTicks = new Rectangle(rcSlider.Left, rcSlider.Bottom + spaceSliderToTicks, rcSlider.Width, lenTicks);
                        break;
                    case Side.W:
                        rcTicks = new Rectangle(rcSlider.Left - (lenTicks + spaceSliderToTicks), rcSlider.Top, lenTicks, rcSlider.Height);
                        break;
                    case Side.E:
                        rcTicks = new Rectangle(rcSlider.Right + spaceSliderToTicks, rcSlider.Top, lenTicks, rcSlider.Height);
                        break;
                }
                // The area grows to cover the ticks.
                rcArea = Rectangle.Union(rcArea, rcTicks);
            }
        }

        /// <summary>
        /// Hides the base ID so that a new value is also stamped on the slider and on every
        /// comment, which keeps the ParentID checks in the loaders consistent.
        /// </summary>
        public new long ID
        {
            get { return base.ID; }
            set
            {
                base.ID = value;
                m_slider.ParentID = base.ID;
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].ParentID = base.ID;
                }
            }
        }

        /// <summary>
        /// After the slider's axis moves, the areas are rebuilt, the slider's end points are reset
        /// from the rebuilt slider area and the cover is redefined.
        /// </summary>
        public Point[] SliderEndPoints
        {
            get { return m_slider.SliderEndPoints; }
            set
            {
                m_slider.SliderEndPoints = value;
                CalcAreas();
                InformRelatedElements();
                DefineCover();
            }
        }

        /// <summary>
        /// Recomputes the areas on every read, then widens the result with each comment's own
        /// RectAround so that labels lying outside the area are included.
        /// </summary>
        public RectangleF RectAround
        {
            get
            {
                CalcAreas();
                RectangleF rv = new RectangleF(rcArea.Left, rcArea.Top, rcArea.Width, rcArea.Height);
                for (int i = 0; i < m_comments.Count; i++)
                {
                    rv = RectangleF.Union(rv, m_comments[i].RectAround);
                }
                return rv;
            }
        }

        public Rectangle Area
        {
            get { return rcArea; }
        }

        /// <summary>
        /// Same rectangle as Area.
        /// </summary>
        public Rectangle SliderTicksArea
        {
            get { return Area; }
        }

        public Rectangle SliderArea
        {
            get { return rcSlider; }
        }

        /// <summary>
        /// Returns Empty when ticks are hidden, because rcTicks keeps its last value then.
        /// </summary>
        public Rectangle TicksArea
        {
            get
            {
                if (!bShowTicks) return Rectangle.Empty;
                return rcTicks;
            }
        }

        public TrackbarSlider Slider
        {
            get { return m_slider; }
        }

        public Side SliderHeadSide
        {
            get { return m_slider.HeadSide; }
        }

        /// <summary>
        /// Moves the slider head to the opposite side, which also moves the ticks strip, then
        /// mirrors each comment: vertically when the new side is N or S, horizontally when it is W
        /// or E.
        /// </summary>
        public void SwitchSliderHeadSide()
        {
            m_slider.HeadSide = Auxi_Common.OppositeSide(m_slider.HeadSide);
            CalcAreas();
            InformRelatedElements();
            DefineCover();
            switch (m_slider.HeadSide)
            {
                case Side.N:
                case Side.S:
                    foreach (CommentToRect comment in m_comments) comment.Mirror_Ver();
                    return;
                case Side.W:
                case Side.E:
                    foreach (CommentToRect comment in m_comments) comment.Mirror_Hor();
                    return;
                default:
                    return;
            }
        }

        public bool ShowTicks
        {
            get { return bShowTicks; }
            set
            {
                bShowTicks = value;
                CalcAreas();
                InformRelatedElements();
                DefineCover();
            }
        }

        public int SpaceToTicks
        {
            get { return spaceSliderToTicks; }
            set
            {
                // A negative value is made positive, then the gap is capped at maxSpaceToTicks: 35
                // becomes 20, and -7 becomes 7.
                spaceSliderToTicks = Math.Min(Math.Max(0, Math.Abs(value)), maxSpaceToTicks);
                CalcAreas();
                InformRelatedElements();
                DefineCover();
            }
        }

        public int TicksNumber
        {
            get { return nTicks; }
            // No area update is needed; the count changes only how Draw spaces the ticks, not the
            // strip's size.
            set { nTicks = Math.Min(Math.Max(minTicksNum, value), maxTicksNum); }
        }

        public int TicksLength
        {
            get { return lenTicks; }
            set
            {
                // Depth is clamped to 2..30, and the strip, area and cover are rebuilt because all
                // of them depend on it.
                lenTicks = Math.Min(Math.Max(minTickLength, value), maxTickLength);
                CalcAreas();
                InformRelatedElements();
                DefineCover();
            }
        }

        /// <summary>
        /// The setter copies color, width and dash style into the existing pen instead of keeping
        /// the given pen; other pen settings are not copied.
        /// </summary>
        public Pen TicksPen
        {
            get { return penTicks; }
            set
            {
                penTicks.Color = value.Color;
                penTicks.Width = value.Width;
                penTicks.DashStyle = value.DashStyle;
            }
        }

        public bool ShowAreaBorder
        {
            get { return bShowAreaBorder; }
            set { bShowAreaBorder = value; }
        }

        /// <summary>
        /// Changes only the color of the dotted border pen.
        /// </summary>
        public Color BorderColor
        {
            get { return penBorder.Color; }
            set { penBorder.Color = value; }
        }

        /// <summary>
        /// Head, body and tail lengths change the slider's moving area, so these setters refresh
        /// the areas, the slider end points and the cover.
        /// </summary>
        public int SliderHeadLength
        {
            get { return m_slider.HeadLength; }
            set
            {
                m_slider.HeadLength = value;
                CalcAreas();
                InformRelatedElements();
                DefineCover();
            }
        }

        public int SliderBodyLength
        {
            get { return m_slider.BodyLength; }
            set
            {
                m_slider.BodyLength = value;
                CalcAreas();
                InformRelatedElements();
                DefineCover();
            }
        }

        public int SliderTailLength
        {
            get { return m_slider.TailLength; }
            set
            {
                m_slider.TailLength = value;
                CalcAreas();
                InformRelatedElements();
                DefineCover();
            }
        }

        public int SliderHalfWidth
        {
            get { return m_slider.HalfWidth; }
            set { m_slider.HalfWidth = value; }
        }

        public double SliderPositionCoefficient
        {
            get { return m_slider.PositionCoefficient; }
            // The position is clamped to the range 0 to 1.
            set { m_slider.PositionCoefficient = Math.Min(Math.Max(0.0, value), 1.0); }
        }

        /// <summary>
        /// Paints in layers: the dotted border, the caller's drawing, the ticks, the slider and
        /// then the comments, so the comments end up on top.
        /// </summary>
        public void Draw(Graphics grfx)
        {
            if (bShowAreaBorder) grfx.DrawRectangle(penBorder, rcArea);
            if (DrawTrackbar != null) DrawTrackbar(grfx);
            if (bShowTicks)
            {
                int x;
                int y;
                switch (m_slider.HeadSide)
                {
                    case Side.N:
                    case Side.S:
                        // Ticks sit at fractions i/(nTicks-1), end ticks included. With 5 ticks
                        // the fractions are 0, 0.25, 0.5, 0.75 and 1 of the strip from Left to
                        // Right. nTicks is at least 2, so the divisor is never zero.
                        for (int i = 0; i < nTicks; i++)
                        {
                            x = Auxi_Geometry.CoorByCoefficient(rcTicks.Left, rcTicks.Right, ((double)i) / ((double)(nTicks - 1)));
                            grfx.DrawLine(penTicks, x, rcTicks.Top, x, rcTicks.Bottom);
                        }
                        break;
                    case Side.W:
                    case Side.E:
                        // Same spacing along the strip from Top to Bottom for a vertical trackbar.
                        for (int i = 0; i < nTicks; i++)
                        {
                            y = Auxi_Geometry.CoorByCoefficient(rcTicks.Top, rcTicks.Bottom, ((double)i) / ((double)(nTicks - 1)));
                            grfx.DrawLine(penTicks, rcTicks.Left, y, rcTicks.Right, y);
                        }
                        break;
                }
            }
            m_slider.Draw(grfx);
            for (int i = 0; i < m_comments.Count; i++)
            {
                m_comments[i].Draw(grfx);
            }
        }

        /// <summary>
        /// Gives each comment the current rcArea as its parent rectangle.
        /// </summary>
        private void InformComments()
        {
            foreach (CommentToRect comment in m_comments)
            {
                comment.ParentRect = rcArea;
            }
        }

        /// <summary>
        /// After rcSlider has been shifted or resized, passes the area to the comments and moves
        /// the slider axis onto one edge of rcSlider, so the slider follows the rectangle.
        /// </summary>
        private void InformRelatedElements()
        {
            InformComments();
            Point pt1;
            Point pt2;
            // The axis is placed on the edge of rcSlider facing the head side: bottom for S, left
            // for W, right for E, and top for N or any other value.
            switch (m_slider.HeadSide)
            {
                case Side.S:
                    pt1 = new Point(rcSlider.Left, rcSlider.Bottom);
                    pt2 = new Point(rcSlider.Right, rcSlider.Bottom);
                    break;
                case Side.W:
                    pt1 = rcSlider.Location;
                    pt2 = new Point(rcSlider.Left, rcSlider.Bottom);
                    break;
                case Side.E:
                    pt1 = new Point(rcSlider.Right, rcSlider.Top);
                    pt2 = new Point(rcSlider.Right, rcSlider.Bottom);
                    break;
                case Side.N:
                default:
                    pt1 = rcSlider.Location;
                    pt2 = new Point(rcSlider.Right, rcSlider.Top);
                    break;
            }
            m_slider.SliderEndPoints = new Point[] { pt1, pt2 };
        }

        /// <summary>
        /// Only a dependent trackbar reacts: it stores the new parent, lays the axis across it at
        /// coef and rebuilds the areas. Example for an N or S head: with parent top 0, bottom 200
        /// and coef 0.25, a horizontal axis is placed at the 0.25 position of that span, running
        /// from Left to Right.
        /// </summary>
        public Rectangle ParentRect
        {
            get { return rcParent; }
            set
            {
                // An independent trackbar ignores the value.
                if (!bDependent) return;
                rcParent = value;
                Point pt1;
                Point pt2;
                switch (m_slider.HeadSide)
                {
                    case Side.W:
                    case Side.E:
                        int x = Auxi_Geometry.CoorByCoefficient(rcParent.Left, rcParent.Right, coef);
                        pt1 = new Point(x, rcParent.Top);
                        pt2 = new Point(x, rcParent.Bottom);
                        break;
                    case Side.N:
                    case Side.S:
                    default:
                        int y = Auxi_Geometry.CoorByCoefficient(rcParent.Top, rcParent.Bottom, coef);
                        pt1 = new Point(rcParent.Left, y);
                        pt2 = new Point(rcParent.Right, y);
                        break;
                }
                m_slider.SliderEndPoints = new Point[] { pt1, pt2 };
                CalcAreas();
                InformComments();
            }
        }

        /// <summary>
        /// Setting shifts the whole trackbar by the difference from rcArea's corner, and only when
        /// the trackbar is independent and movable.
        /// </summary>
        public Point Location
        {
            get { return rcArea.Location; }
            set { if (!bDependent && Movable) Move(value.X - rcArea.X, value.Y - rcArea.Y); }
        }

        /// <summary>
        /// Length along the axis: the width for N or S heads, the height otherwise.
        /// </summary>
        public int Length
        {
            get
            {
                if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                    return rcArea.Width;
                return rcArea.Height;
            }
            set
            {
                // Ignored for dependent or unmovable trackbars and for values below
                // minTrackbarLength; the left or top edge stays in place while the three
                // rectangles are stretched from it.
                if (bDependent || !Movable || value < minTrackbarLength) return;
                if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                {
                    rcSlider.Width = value;
                    rcTicks.Width = value;
                    rcArea.Width = value;
                    InformRelatedElements();
                }
                else
                {
                    rcSlider.Height = value;
                    rcTicks.Height = value;
                    rcArea.Height = value;
                    InformRelatedElements();
                }
            }
        }

        /// <summary>
        /// Registers the trackbar's parts with the mover. Every insertion uses the same index, so
        /// later ones end up ahead: visible comments in reverse order, then the slider, then the
        /// trackbar itself.
        /// </summary>
        public void IntoMover(Mover mover, int iPos)
        {
            if (!this.Visible) return;
            // iPos may equal mover.Count, which places the parts at the end.
            if (iPos < 0 || mover.Count < iPos) return;
            mover.Insert(iPos, this);
            mover.Insert(iPos, m_slider);
            for (int i = 0; i < m_comments.Count; i++)
            {
                if (m_comments[i].Visible)
                    mover.Insert(iPos, m_comments[i]);
            }
        }

        public List<CommentToRect> Comments
        {
            get { return m_comments; }
        }

        /// <summary>
        /// Attaches an existing comment, tagging it with this ID and the current Area; null is
        /// ignored and duplicates are not checked.
        /// </summary>
        public void AddComment(CommentToRect comment)
        {
            if (comment != null)
            {
                comment.ParentID = ID;
                comment.ParentRect = Area;
                m_comments.Add(comment);
            }
        }

        public void AddComment(
            double xcoef,
            double ycoef,
            string txt,
            Font fnt,
            double ang_Deg,
            Color clr)
        {
            // Null or empty text creates no comment.
            if (string.IsNullOrEmpty(txt))
                return;

            // The new comment is anchored at the given coefficients of Area and drawn on
            // formParent.
            CommentToRect cmmnt = new CommentToRect(
                formParent,
                Area,
                xcoef,
                ycoef,
                txt,
                fnt,
                ang_Deg,
                clr);
            cmmnt.ParentID = ID;
            m_comments.Add(cmmnt);
        }

        /// <summary>
        /// The index must name an existing position, so this method cannot append; out-of-range
        /// indexes and null are ignored.
        /// </summary>
        public void InsertComment(int iComment, CommentToRect comment)
        {
            if (comment != null && 0 <= iComment && iComment < m_comments.Count)
            {
                comment.ParentID = ID;
                comment.ParentRect = Area;
                m_comments.Insert(iComment, comment);
            }
        }

        /// <summary>
        /// Out-of-range indexes are ignored.
        /// </summary>
        public void RemoveComment(int iComment)
        {
            if (0 <= iComment && iComment < m_comments.Count)
                m_comments.RemoveAt(iComment);
        }

        /// <summary>
        /// Write-only; applies the font to the comments present now, not to ones added later.
        /// </summary>
        public Font CommentsFont
        {
            set
            {
                for (int i = 0; i < m_comments.Count; i++)
                    m_comments[i].Font = value;
            }
        }

        /// <summary>
        /// Changing movability rebuilds the cover, since DefineCover picks cursors and resizing
        /// from Movable.
        /// </summary>
        public new bool Movable
        {
            get { return base.Movable; }
            set
            {
                base.Movable = value;
                DefineCover();
            }
        }

        /// <summary>
        /// Opens the parameters dialog with no close handler.
        /// </summary>
        public void ParametersDialog(
            Form formOwner,
            Delegate_NoParams moverRenew, 
            EventHandler onChanged,
            Point ptScreen)
        {
            ParametersDialog(formOwner, moverRenew, onChanged, null, ptScreen);
        }

        /// <summary>
        /// Opens a modeless Form_TrackbarParams owned by formOwner and wires the optional change
        /// and close handlers; nothing happens while ParamsForm is non-null.
        /// </summary>
        public void ParametersDialog(
            Form formOwner,
            Delegate_NoParams moverRenew, 
            EventHandler onChanged,
            EventHandler onClosed,
            Point ptScreen)
        {
            if (ParamsForm != null) return;
            Form_TrackbarParams dlg = new Form_TrackbarParams(this, moverRenew, ptScreen);
            dlg.Owner = formOwner;
            if (onChanged != null) dlg.Changed += new EventHandler(onChanged);
            if (onClosed != null) dlg.Closed += new EventHandler(onClosed);
            dlg.Show();
        }

        public Form_TrackbarParams ParamsForm
        {
            get { return formParams; }
            set { formParams = value; }
        }

        /// <summary>
        /// Builds a single-area cover over Area. A movable dependent trackbar gets no resizing and
        /// a cursor showing its only drag direction, across the axis. A movable independent one can
        /// be resized along its axis. An unmovable one gets no resizing and a default cursor for
        /// its frozen first node.
        /// </summary>
        public override void DefineCover()
        {
            if (Movable)
            {
                if (bDependent)
                {
                    cover = new Cover(Area, Resizing.None);
                    if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                        cover.SetCursor(Cursors.SizeNS);
                    else
                        cover.SetCursor(Cursors.SizeWE);
                }
                else
                {
                    if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                        cover = new Cover(Area, Resizing.WE);
                    else
                        cover = new Cover(Area, Resizing.NS);
                }
            }
            else
            {
                cover = new Cover(Area, Resizing.None);
                cover[0].SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }

        /// <summary>
        /// Shifts the rectangles by (dx, dy), then realigns the slider and comments. A hidden ticks
        /// strip is left alone because the ShowTicks setter rebuilds it through CalcAreas when
        /// ticks are shown again.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            if (bShowTicks)
            {
                rcTicks.X += dx;
                rcTicks.Y += dy;
            }
            rcSlider.X += dx;
            rcSlider.Y += dy;
            rcArea.X += dx;
            rcArea.Y += dy;
            InformRelatedElements();
        }

        /// <summary>
        /// Handles left-button drags only. A dependent trackbar moves across its axis and
        /// recomputes coef from the slider's first end point relative to rcParent, so a later
        /// ParentRect keeps the new position. An independent one uses iNode: 0 moves the left or
        /// top end, 1 the right or bottom end, and 2 the whole trackbar.
        /// </summary>
        public override bool MoveNode(int iNode, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            bool isChanged = false;
            if (catcher == MouseButtons.Left)
            {
                if (bDependent)
                {
                    if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                    {
                        Move(0, dy);
                        coef = Auxi_Geometry.CoefficientByCoor(
                            rcParent.Top, rcParent.Bottom, SliderEndPoints[0].Y);
                    }
                    else
                    {
                        Move(dx, 0);
                        coef = Auxi_Geometry.CoefficientByCoor(
                            rcParent.Left, rcParent.Right, SliderEndPoints[0].X);
                    }
                }
                else
                {
                    switch (iNode)
                    {
                        case 0:
                            if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                            {
                                // The left end moves by dx and the width shrinks by the same
                                // amount, so the right edge stays put; a drag leaving less than
                                // minTrackbarLength is dropped. Example: width 100 and dx 30 give
                                // X + 30 and width 70, while dx 85 would leave 15 and changes
                                // nothing.
                                if (rcSlider.Width - dx < minTrackbarLength) break;
                                rcSlider.X += dx;
                                rcSlider.Width -= dx;
                                if (bShowTicks)
                                {
                                    rcTicks.X = rcSlider.X;
                                    rcTicks.Width = rcSlider.Width;
                                }
                                rcArea.X = rcSlider.X;
                                rcArea.Width = rcSlider.Width;
                                InformRelatedElements();
                            }
                            else
                            {
                                // Same for the top end, using dy and the height.
                                if (rcSlider.Height - dy < minTrackbarLength) break;
                                rcSlider.Y += dy;
                                rcSlider.Height -= dy;
                                if (bShowTicks)
                                {
                                    rcTicks.Y = rcSlider.Y;
                                    rcTicks.Height = rcSlider.Height;
                                }
                                rcArea.Y = rcSlider.Y;
                                rcArea.Height = rcSlider.Height;
                                InformRelatedElements();
                            }
                            break;
                        case 1:
                            if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                            {
                                // The right end moves by resizing only; width 100 with dx -85
                                // would leave 15 and is refused.
                                if (rcSlider.Width + dx < minTrackbarLength) break;
                                rcSlider.Width += dx;
                                if (bShowTicks)
                                {
                                    rcTicks.Width = rcSlider.Width;
                                }
                                rcArea.Width = rcSlider.Width;
                                InformRelatedElements();
                            }
                            else
                            {
                                // Same for the bottom end, using dy and the height.
                                if (rcSlider.Height + dy < minTrackbarLength) break;
                                rcSlider.Height += dy;
                                if (bShowTicks)
                                {
                                    rcTicks.Height = rcSlider.Height;
                                }
                                rcArea.Height = rcSlider.Height;
                                InformRelatedElements();
                            }
                            break;
                        case 2:
                            // Node 2 drags the whole trackbar.
                            this.Move(dx, dy);
                            break;
                    }
                    isChanged = false;
                }
            }
            return isChanged;
        }

        /// <summary>
        /// Saves 26 strings under name as a multi-string value, with index comments marking groups
        /// that FromRegistry reads by position. The slider goes under name_Slider and comment i
        /// under name_Cmnt_i. Any exception ends the write silently.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                regkey.SetValue(name, new string[]
                {
                    version.ToString(),//0
                    ID.ToString(),
                    ParentID.ToString(),
                    bDependent.ToString(),
                    rcParent.Left.ToString(),
                    rcParent.Top.ToString(),
                    rcParent.Width.ToString(),
                    rcParent.Height.ToString(),
                    coef.ToString(),//8
                    bShowTicks.ToString(),
                    spaceSliderToTicks.ToString(),
                    lenTicks.ToString(),
                    nTicks.ToString(),
                    penTicks.Color.A.ToString(),//13
                    penTicks.Color.R.ToString(),
                    penTicks.Color.G.ToString(),
                    penTicks.Color.B.ToString(),
                    penTicks.Width.ToString(),//17
                    ((int)(penTicks.DashStyle)).ToString(),
                    bShowAreaBorder.ToString(),
                    penBorder.Color.A.ToString(),
                    penBorder.Color.R.ToString(),
                    penBorder.Color.G.ToString(),
                    penBorder.Color.B.ToString(),//23
                    Movable.ToString(),
                    m_comments.Count.ToString(),//25
                },
                RegistryValueKind.MultiString);

                m_slider.IntoRegistry(regkey, name + "_Slider");
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].IntoRegistry(regkey, name + "_Cmnt_" + i.ToString());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds a trackbar saved by IntoRegistry. Returns null for a null form, a missing
        /// value, a count other than 26, a version below 701, an unreadable slider or any
        /// exception.
        /// </summary>
        public static Trackbar FromRegistry(Form frm, RegistryKey regkey, string name, Delegate_Draw onDrawBar)
        {
            try
            {
                string[] values = (string[])regkey.GetValue(name);
                if (frm == null ||
                    values == null ||
                    values.Length != 26 ||
                    Convert.ToInt32(values[0]) < 701)
                    return null;

                TrackbarSlider slider = TrackbarSlider.FromRegistry(regkey, name + "_Slider");
                if (slider == null) return null;
                Trackbar trbr;
                // Index 3 tells whether the trackbar was dependent. A dependent one is rebuilt
                // around the stored parent rectangle (indexes 4 to 7) and coef (index 8), which
                // creates a new slider from the loaded slider's geometry.
                if (Convert.ToBoolean(values[3]))
                {
                    trbr = new Trackbar(
                        frm,
                        Auxi_Convert.ToRectangle(values, 4),
                        Convert.ToDouble(values[8]),
                        slider.HeadSide,
                        slider.PositionCoefficient,
                        slider.Shape,
                        slider.HeadLength,
                        slider.BodyLength,
                        slider.TailLength,
                        slider.HalfWidth,
                        Convert.ToBoolean(values[9]),
                        Convert.ToInt32(values[10]),
                        Convert.ToInt32(values[11]),
                        Convert.ToInt32(values[12]),
                        onDrawBar);
                    if (trbr != null)
                    {
                        // The constructor made a fresh slider, so the loaded slider's edge flag,
                        // pen and brush are copied onto it.
                        trbr.Slider.ShowEdge = slider.ShowEdge;
                        trbr.Slider.Pen = slider.Pen;
                        trbr.Slider.Brush = slider.Brush;
                    }
                }
                else
                {
                    // An independent trackbar adopts the loaded slider directly.
                    trbr = new Trackbar(
                        frm,
                        slider,
                        Convert.ToBoolean(values[9]),
                        Convert.ToInt32(values[10]),
                        Convert.ToInt32(values[11]),
                        Convert.ToInt32(values[12]),
                        onDrawBar);
                }
                if (trbr != null)
                {
                    // Setting ID also retags the slider; no comments exist yet.
                    trbr.ID = Convert.ToInt64(values[1]);
                    trbr.ParentID = Convert.ToInt64(values[2]);
                    // The ticks pen comes from indexes 13 to 18 and the border color from 20 to
                    // 23.
                    trbr.TicksPen = Auxi_Convert.ToPen(values, 13);
                    trbr.ShowAreaBorder = Convert.ToBoolean(values[19]);
                    trbr.BorderPen(Auxi_Convert.ToColor(values, 20));
                    // Its setter also builds the cover.
                    trbr.Movable = Convert.ToBoolean(values[24]);
                    int count = Convert.ToInt32(values[25]);
                    // Comments are loaded against the rebuilt Area and kept only when their saved
                    // ParentID and ParentRect match this trackbar; mismatched or unreadable ones
                    // are skipped.
                    Rectangle rc = trbr.Area;
                    for (int i = 0; i < count; i++)
                    {
                        CommentToRect comment = CommentToRect.FromRegistry(frm, rc, regkey, name + "_Cmnt_" + i.ToString());
                        if (comment == null || comment.ParentID != trbr.ID || comment.ParentRect != rc) continue;
                        trbr.AddComment(comment);
                    }
                }
                return trbr;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the same data as IntoRegistry to a binary stream, with the slider right after the
        /// version. FromFile reads in exactly this order, so the sequence must not change on one
        /// side alone. Any exception ends the write silently.
        /// </summary>
        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                bw.Write(version);
                m_slider.IntoFile(bw);
                bw.Write(ID);
                bw.Write(ParentID);
                bw.Write(bDependent);
                Auxi_IO.Write_Rectangle(bw, rcParent);
                bw.Write(coef);
                bw.Write(bShowTicks);
                bw.Write(spaceSliderToTicks);
                bw.Write(lenTicks);
                bw.Write(nTicks);
                Auxi_IO.Write_Pen(bw, penTicks);
                bw.Write(bShowAreaBorder);
                Auxi_IO.Write_Color(bw, penBorder.Color);
                bw.Write(Movable);
                bw.Write(m_comments.Count);
                for (int i = 0; i < m_comments.Count; i++)
                    m_comments[i].IntoFile(bw);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads what IntoFile wrote, in the same order. Returns null for a null form, a version
        /// below 701, an unreadable slider or any exception.
        /// </summary>
        public static Trackbar FromFile(Form frm, BinaryReader br, Delegate_Draw onDrawBar)
        {
            try
            {
                int version = br.ReadInt32();
                if (frm == null || version < 701)
                    return null;

                TrackbarSlider slider = TrackbarSlider.FromFile(br);
                if (slider == null) return null;
                long lngID = br.ReadInt64();
                long lngparentID = br.ReadInt64();
                bool bDpndnt = br.ReadBoolean();
                Rectangle rctngl = Auxi_IO.Read_Rectangle(br);
                double dblcoef = br.ReadDouble();
                Trackbar trbr;
                if (bDpndnt)
                {
                    // C# evaluates arguments left to right, so the ticks flag, gap, length and
                    // count inside this call are read in their written order.
                    trbr = new Trackbar(
                        frm,
                        rctngl,
                        dblcoef,
                        slider.HeadSide,
                        slider.PositionCoefficient,
                        slider.Shape,
                        slider.HeadLength,
                        slider.BodyLength,
                        slider.TailLength,
                        slider.HalfWidth,
                        br.ReadBoolean(),
                        br.ReadInt32(),
                        br.ReadInt32(),
                        br.ReadInt32(),
                        onDrawBar);
                    if (trbr != null)
                    {
                        // The constructor made a fresh slider, so the loaded slider's edge flag,
                        // pen and brush are copied onto it.
                        trbr.Slider.ShowEdge = slider.ShowEdge;
                        trbr.Slider.Pen = slider.Pen;
                        trbr.Slider.Brush = slider.Brush;
                    }
                }
                else
                {
                    // An independent trackbar adopts the loaded slider; its four tick values are
                    // read left to right, as above.
                    trbr = new Trackbar(
                        frm,
                        slider,
                        br.ReadBoolean(),
                        br.ReadInt32(),
                        br.ReadInt32(),
                        br.ReadInt32(),
                        onDrawBar);
                }
                if (trbr != null)
                {
                    // Setting ID also retags the slider; no comments exist yet.
                    trbr.ID = lngID;
                    trbr.ParentID = lngparentID;
                    trbr.TicksPen = Auxi_IO.Read_Pen(br);
                    trbr.ShowAreaBorder = br.ReadBoolean();
                    trbr.BorderPen(Auxi_IO.Read_Color(br));
                    trbr.Movable = br.ReadBoolean();
                    int count = br.ReadInt32();
                    Rectangle rc = trbr.Area;
                    // Every stored comment is read, which keeps the stream position aligned, but
                    // only those whose ParentID and ParentRect match this trackbar are added.
                    for (int i = 0; i < count; i++)
                    {
                        CommentToRect comment = CommentToRect.FromFile(frm, rc, br);
                        if (comment == null || comment.ParentID != trbr.ID || comment.ParentRect != rc) continue;
                        trbr.AddComment(comment);
                    }
                }
                return trbr;
            }
            catch
            {
                return null;
            }
        }
    }
}

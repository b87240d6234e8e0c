/*
 * Wraps one Windows Forms control so a Mover can drag it by a frame drawn around it and resize it
 * by corner and side nodes, within limits taken from the control's MinimumSize and MaximumSize.
 * The constructor runs ResizingAndRange to find the allowed axes and size range, then narrows the
 * requested resizing to fit them. DefineCover turns the current bounds and resizing mode into nine
 * cover nodes. A drag starts with Press, which puts the cursor just outside the grabbed border and
 * records the segment or rectangle the cursor may travel in; MoveNode then clamps each mouse
 * position to that shape and moves the matching borders. IntoRegistry and FromRegistry save and
 * rebuild the control's font, bounds, size limits, colors and flags as a 28-string registry value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.Win32;

namespace MoveGraphLibrary
{
    public class Control_Solitary_New : GraphicalObject
    {
        /// <summary>
        /// The node numbers run 0 to 8 in a row. DefineCover uses them as indexes into a
        /// nine-element array, and Press and MoveNode branch on them. Node_Frame is last, so every
        /// number below it is a resizing node.
        /// </summary>
        public static int
            Node_Corner_LT = 0,
            Node_Corner_RT = Node_Corner_LT + 1,
            Node_Corner_RB = Node_Corner_RT + 1,
            Node_Corner_LB = Node_Corner_RB + 1,
            Node_Middle_Left = Node_Corner_LB + 1,
            Node_Middle_Right = Node_Middle_Left + 1,
            Node_Middle_Top = Node_Middle_Right + 1,
            Node_Middle_Bottom = Node_Middle_Top + 1,
            Node_Frame = Node_Middle_Bottom + 1;


        private Form m_form;
        /// <summary>
        /// Mover whose MouseTraced flag is turned off while AdjustCursorPosition moves the cursor.
        /// </summary>
        private Mover m_supervisor;
        private Control m_control;
        /// <summary>
        /// Resizing mode that the cover, Press and MoveNode actually use. The constructor and the
        /// Resizing setter narrow it so it never allows more than resizeByAnalysis.
        /// </summary>
        private Resizing m_resize;
        /// <summary>
        /// Size limits built by ResizingAndRange. They already include the min_size floor and are
        /// read through MinimumWidth to MaximumHeight.
        /// </summary>
        private RectRange m_range;
        /// <summary>
        /// Axes that the control's minimum and maximum sizes permit, computed once in the
        /// constructor.
        /// </summary>
        private Resizing resizeByAnalysis;
        /// <summary>
        /// Written at index 0 of the registry value. FromRegistry accepts only a value whose first
        /// string converts to 815.
        /// </summary>
        private int m_version = 815;
        /// <summary>
        /// Lower bound forced onto each side of the size range.
        /// </summary>
        private int min_size = 16;
        /// <summary>
        /// Becomes true once BackColor is set through this object. It decides whether a saved back
        /// color is written as meaningful and restored on load.
        /// </summary>
        private bool bBackColorChanged;


        /// <summary>
        /// Order matters here. m_control must be stored before ResizingAndRange reads its sizes,
        /// and the switch needs the resizeByAnalysis that call produces.
        /// </summary>
        public Control_Solitary_New(Form frm, Mover mvr, Control ctrl, Resizing resizeForced)
        {
            // save param:
            m_form = frm;
            m_supervisor = mvr;
            m_control = ctrl;
            m_resize = resizeForced;
            // initial: determine/create resizing capability and possible range:
            ResizingAndRange();
            // resizing capability:
            switch (resizeByAnalysis)
            {
                case Resizing.Any:      // formula range: any resizing is OK
                    m_resize = resizeForced;
                    break;
                case Resizing.NS:       // formula range: may be only NS
                case Resizing.WE:       // formula range: may be only WE
                    // m_resize still holds resizeForced at this point, so a requested None is
                    // kept. Any other request, Any included, is cut down to the single allowed
                    // axis. For example, analysis NS with a request of Any gives NS.
                    if (m_resize != Resizing.None)
                        m_resize = resizeByAnalysis;
                    break;
                case Resizing.None:     // formula range: resizing is NOT allowed
                    m_resize = Resizing.None;
                    break;
            }// switch
            // other variables:
            bBackColorChanged = false;
        }// ctor()


        /// <summary>
        /// Requests Any, so the result is exactly what the control's minimum and maximum sizes
        /// allow.
        /// </summary>
        public Control_Solitary_New(Form frm, Mover mvr, Control ctrl)
            : this(frm, mvr, ctrl, Resizing.Any)
        {
            return;
        }// ctor()


        /// <summary>
        /// An axis becomes resizable only when its low limit, raised to min_size, stays below its
        /// high limit, raised to at least the low one. Equal limits on an axis, including both
        /// zero, pin that axis.
        /// </summary>
        private void ResizingAndRange()
        {
            int lo_width, hi_width, lo_height, hi_height, min_width, min_height;

            // determine raw data:
            lo_width = m_control.MinimumSize.Width;
            hi_width = m_control.MaximumSize.Width;
            lo_height = m_control.MinimumSize.Height;
            hi_height = m_control.MaximumSize.Height;

            // analysis and defining:
            if (lo_width == hi_width)               // width: contract or free
            {
                if (lo_height == hi_height)         // height: contract or free
                {
                    // Both axes are pinned, and the range becomes the control's current size
                    // raised to min_size. For example, an 80x24 control with the default zero
                    // limits gets 80..80 by 24..24 and Resizing.None.
                    resizeByAnalysis = Resizing.None;
                    // adjust values:
                    min_width = Math.Max(min_size, m_control.Width);
                    min_height = Math.Max(min_size, m_control.Height);

                    m_range = new RectRange(
                        min_width, min_width, min_height, min_height);
                    // finish:
                    return;
                }// if

                // adjust values:
                min_width = Math.Max(min_size, lo_width);
                // Width is pinned to its minimum raised to min_size, not to the current width.
                // Height gets a real range: minimum 20 and maximum 100 give 20..100 and NS.
                lo_height = Math.Max(min_size, lo_height);
                // Raising the high limit to the low one turns a zero maximum into a pinned axis
                // rather than an inverted range. For example, minimum 20 and maximum 0 become
                // 20..20, so None.
                hi_height = Math.Max(lo_height, hi_height);

                if (lo_height < hi_height)
                    resizeByAnalysis = Resizing.NS;
                else
                    resizeByAnalysis = Resizing.None;

                m_range = new RectRange(
                    min_width, min_width, lo_height, hi_height);
                // finish:
                return;
            }// if - width

            // adjust values:
            lo_width = Math.Max(min_size, lo_width);
            // Same clamping for width. Minimum 50 with maximum 0 gives 50..50, which later counts
            // as a pinned width.
            hi_width = Math.Max(lo_width, hi_width);

            // Reached only when the raw width limits differ.
            if (lo_height == hi_height)             // contract height
            {
                // adjust values:
                min_height = Math.Max(min_size, lo_height);

                // The raw limits differed, but after clamping they can match, which yields None.
                if (lo_width < hi_width)
                    resizeByAnalysis = Resizing.WE;
                else
                    resizeByAnalysis = Resizing.None;

                m_range = new RectRange(
                    lo_width, hi_width, min_height, min_height);
                // finish:
                return;
            }
            
            // +++final resort: free resizing both width and height (if any):
            // adjust values:
            lo_height = Math.Max(min_size, lo_height);
            // Clamping can pin an axis whose raw limits differed. For example, minimum 10x10 and
            // maximum 200x12 give width 16..200 and height 16..16, so the result is WE.
            hi_height = Math.Max(lo_height, hi_height);
            // analysis and defining:
            if (lo_width != hi_width)
            {
                if(lo_height == hi_height)
                    resizeByAnalysis = Resizing.WE;
                else
                    resizeByAnalysis = Resizing.Any;
            }
            else if (lo_height < hi_height)
                resizeByAnalysis = Resizing.NS;
            else
                resizeByAnalysis = Resizing.None;

            m_range = new RectRange(lo_width, hi_width, lo_height, hi_height); 
        }// ResizingAndRange()


        public int Version { get { return m_version; } }


        public Control Control { get { return m_control; } }




        ///////////////////////
        // standard members: //
        ///////////////////////

        /// <summary>
        /// GraphicalObject - overridden
        /// </summary>
        public new bool Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;
                // The control is shown only when both Visible and VisibleAsMember are true, so
                // setting either one to false hides it whatever the other is.
                m_control.Visible = base.Visible && base.VisibleAsMember;
            }// set
        }// Visible


        /// <summary>
        /// GraphicalObject - overridden
        /// </summary>
        public new bool VisibleAsMember
        {
            get { return base.VisibleAsMember; }
            set
            {
                base.VisibleAsMember = value;
                // Same combination as in Visible, so the two setters can run in either order.
                m_control.Visible = base.Visible && base.VisibleAsMember;
            }// set
        }// VisibleAsMember


        public Font Font
        {
            get { return m_control.Font; }
            set 
            {
                m_control.Font = value;
                // The cover is rebuilt so the frame and nodes follow whatever bounds the control
                // has after the font change.
                DefineCover();
            }// set
        }// Font


        public bool BackColorChanged { get { return bBackColorChanged; } }


        public Color BackColor
        {
            get { return m_control.BackColor; }
            set 
            {
                m_control.BackColor = value;
                // Set on every assignment, even when the color is unchanged. Nothing in this class
                // clears it after construction.
                bBackColorChanged = true;
            }// set
        }// BackColor


        public Color ControlColor
        {
            // Alias of BackColor, so setting it also sets bBackColorChanged.
            get { return BackColor; }
            set { BackColor = value; }
        }// ControlColor


        public Color ForeColor
        {
            get { return m_control.ForeColor; }
            set { m_control.ForeColor = value; }
        }// ForeColor


        /// <summary>
        /// Axes the size limits allow. Resizing, by contrast, is what the cover currently uses, and
        /// can be narrower.
        /// </summary>
        public Resizing ResizingFromMinMax { get { return resizeByAnalysis; } }


        public Resizing Resizing
        {
            get { return m_resize; }
            set 
            {
                // When analysis allows one axis, None is kept and any other value is replaced by
                // that axis. Under None analysis nothing but None can be set.
                switch (resizeByAnalysis)
                {
                    case Resizing.Any:      // analysis: any resizing/movements are OK
                        m_resize = value;
                        break;
                    case Resizing.NS:       // analysis: allow resizing/movement of in NS axis, WE - never
                    case Resizing.WE:       // analysis: allow resizing/movement of in WE axis, NS - never
                        if (value == Resizing.None)
                            m_resize = Resizing.None;
                        else
                            m_resize = resizeByAnalysis;
                        break;
                    case Resizing.None:     // analysis: forbid any resizing/movements
                        m_resize = Resizing.None;
                        break;
                }// switch
                // The cover is rebuilt so its nodes and cursors match the new mode.
                DefineCover();
            }// set
        }// Resizing


        public PointF Location
        {
            get { return m_control.Location; }
            set 
            {
                // Control.Location is an integer Point, so the value is rounded. For example,
                // (10.6, 4.4) becomes (11, 4).
                m_control.Location = Point.Round(value);
                DefineCover();
            }// set
        }// Location


        /// <summary>
        /// The edges are the control's integer pixel values. As with any Control, Right is Left +
        /// Width, one past the last pixel column.
        /// </summary>
        public float Left { get { return m_control.Left; } }

        public float Right { get { return m_control.Right; } }

        public float Top { get { return m_control.Top; } }

        public float Bottom { get { return m_control.Bottom; } }


        public float Width { get { return m_control.Width; } }

        public float Height { get { return m_control.Height; } }


        /// <summary>
        /// These come from m_range, not from the control's own MinimumSize and MaximumSize, so a
        /// zero limit never shows here.
        /// </summary>
        public float MinimumWidth { get { return m_range.MinWidth; } }

        public float MaximumWidth { get { return m_range.MaxWidth; } }

        public float MinimumHeight { get { return m_range.MinHeight; } }

        public float MaximumHeight { get { return m_range.MaxHeight; } }


        public RectangleF RectAround { get { return m_control.Bounds; } }


        public RectangleF FrameArea
        {
            get 
            {
                // The control bounds grown by fFrame on each side. A control at (100, 50) sized
                // 80x24 gives a frame at (94, 44) sized 92x36.
                RectangleF area = m_control.Bounds;
                area.Inflate(fFrame, fFrame);
                return area;
            }// get
        }// FrameArea


        /// <summary>
        /// Cursor point set by Press. MoveNode sends the cursor back here when the frame is grabbed
        /// on an object that is not Movable.
        /// </summary>
        private PointF ptPressed;
        /// <summary>
        /// ptEndIn and ptEndOut end the segment the cursor may slide along for a side node or a
        /// one-axis corner. At ptEndIn the size reaches its minimum; at ptEndOut it reaches its
        /// maximum.
        /// </summary>
        private PointF ptEndIn;
        private PointF ptEndOut;
        /// <summary>
        /// Corners of the rectangle the cursor may occupy during a two-axis corner drag. They are
        /// listed in order, so ClosedPolyline turns them into the outline kept in ptsBorderAllowed.
        /// </summary>
        private PointF[] ptsAllowed = new PointF[4];
        private List<PointF> ptsBorderAllowed = new List<PointF>();
        /// <summary>
        /// Width of the frame band outside the control (fFrame) and side length of the node squares
        /// (fSquare).
        /// </summary>
        private float fFrame = 6;
        private float fSquare = 9;

        
        /// <summary>
        /// MouseTraced is cleared while Cursor.Position is set and set again afterwards, so it ends
        /// true whatever it was before. pt is in form client coordinates and is converted to screen
        /// coordinates.
        /// </summary>
        protected void AdjustCursorPosition(PointF pt)
        {
            // adjust cursor position:
            m_supervisor.MouseTraced = false;
            Cursor.Position = m_form.PointToScreen(Point.Round(pt));
            m_supervisor.MouseTraced = true;
        }// AdjustCursorPosition()


        /// <summary>
        /// Rebuilds cover from the current bounds, m_resize, Movable and TransparentForMover. The
        /// Font, Resizing and Location setters call it after their changes.
        /// </summary>
        public override void DefineCover()
        {
            // borders:
            float x1 = Left;
            // x2 and y2 are the last pixel column and row, so x2 - x1 is Width - 1.
            float x2 = Right - 1;
            float y1 = Top;
            float y2 = Bottom - 1;
            // lines:
            RectangleF rectFrame = FrameArea;
            
            // node squares & lines
            Auxi_Geometry.Middle(rectFrame);

            float cx = (Left + Right)/ 2;
            float cy = (Top + Bottom) / 2;
            // lines: maximum length
            float max_length = 50;
            // corners: line length
            float lenX = Math.Min((x2 - x1) / 5, max_length);
            // Strips along the sides are a fifth of the size, capped at 50. A width of 80 gives 79
            // / 5 = 15.8; a width of 400 gives 50.
            float lenY = Math.Min((y2 - y1) / 5, max_length);

            // corners:
            RectangleF sqLT = new RectangleF(rectFrame.Left, rectFrame.Top, fSquare, fSquare);
            // Corner squares sit at the frame corners. With the frame 6 pixels outside the control
            // and squares 9 pixels wide, each square reaches 3 pixels into the control.
            RectangleF sqRT = new RectangleF(rectFrame.Right - fSquare, rectFrame.Top, fSquare, fSquare);
            RectangleF sqRB = new RectangleF(rectFrame.Right - fSquare, rectFrame.Bottom - fSquare, fSquare, fSquare);
            RectangleF sqLB = new RectangleF(rectFrame.Left, rectFrame.Bottom - fSquare, fSquare, fSquare);
            
            PointF[] ptsLT = Auxi_Geometry.Rectangle_Corners(sqLT);
            PointF[] ptsRT = Auxi_Geometry.Rectangle_Corners(sqRT);
            PointF[] ptsRB = Auxi_Geometry.Rectangle_Corners(sqRB);
            PointF[] ptsLB = Auxi_Geometry.Rectangle_Corners(sqLB);

            // lines: from side middles
            RectangleF sqL = new RectangleF(rectFrame.Left, cy - lenY / 2, fSquare, lenY);
            // Side strips are fSquare thick and lie in the frame band, centered on the middle of
            // their side.
            RectangleF sqR = new RectangleF(rectFrame.Right - fSquare, cy - lenY / 2, fSquare, lenY);
            RectangleF sqT = new RectangleF(cx - lenX / 2, rectFrame.Top, lenX, fSquare);
            RectangleF sqB = new RectangleF(cx - lenX / 2, rectFrame.Bottom - fSquare, lenX, fSquare);
            
            PointF[] ptsL = Auxi_Geometry.Rectangle_Corners(sqL);
            PointF[] ptsR = Auxi_Geometry.Rectangle_Corners(sqR);
            PointF[] ptsT = Auxi_Geometry.Rectangle_Corners(sqT);
            PointF[] ptsB = Auxi_Geometry.Rectangle_Corners(sqB);

            // nodes:
            CoverNode[] nodes = new CoverNode[Node_Frame + 1];
            // Corners get the cursor of whichever axis is allowed. Side nodes across a forbidden
            // axis, and all eight under None, are created from their number alone, with no area.
            switch (m_resize)
            {
                case Resizing.Any:
                    nodes[Node_Corner_LT] = new CoverNode(Node_Corner_LT, ptsLT, Cursors.SizeNWSE);
                    nodes[Node_Corner_RT] = new CoverNode(Node_Corner_RT, ptsRT, Cursors.SizeNESW);
                    nodes[Node_Corner_RB] = new CoverNode(Node_Corner_RB, ptsRB, Cursors.SizeNWSE);
                    nodes[Node_Corner_LB] = new CoverNode(Node_Corner_LB, ptsLB, Cursors.SizeNESW);
                    nodes[Node_Middle_Left] = new CoverNode(Node_Middle_Left, ptsL, Cursors.SizeWE);
                    nodes[Node_Middle_Right] = new CoverNode(Node_Middle_Right, ptsR, Cursors.SizeWE);
                    nodes[Node_Middle_Top] = new CoverNode(Node_Middle_Top, ptsT, Cursors.SizeNS);
                    nodes[Node_Middle_Bottom] = new CoverNode(Node_Middle_Bottom, ptsB, Cursors.SizeNS);
                    break;
                case Resizing.NS:
                    nodes[Node_Corner_LT] = new CoverNode(Node_Corner_LT, ptsLT, Cursors.SizeNS);
                    nodes[Node_Corner_RT] = new CoverNode(Node_Corner_RT, ptsRT, Cursors.SizeNS);
                    nodes[Node_Corner_RB] = new CoverNode(Node_Corner_RB, ptsRB, Cursors.SizeNS);
                    nodes[Node_Corner_LB] = new CoverNode(Node_Corner_LB, ptsLB, Cursors.SizeNS);
                    nodes[Node_Middle_Left] = new CoverNode(Node_Middle_Left);
                    nodes[Node_Middle_Right] = new CoverNode(Node_Middle_Right);
                    nodes[Node_Middle_Top] = new CoverNode(Node_Middle_Top, ptsT, Cursors.SizeNS);
                    nodes[Node_Middle_Bottom] = new CoverNode(Node_Middle_Bottom, ptsB, Cursors.SizeNS);
                    break;
                case Resizing.WE:
                    nodes[Node_Corner_LT] = new CoverNode(Node_Corner_LT, ptsLT, Cursors.SizeWE);
                    nodes[Node_Corner_RT] = new CoverNode(Node_Corner_RT, ptsRT, Cursors.SizeWE);
                    nodes[Node_Corner_RB] = new CoverNode(Node_Corner_RB, ptsRB, Cursors.SizeWE);
                    nodes[Node_Corner_LB] = new CoverNode(Node_Corner_LB, ptsLB, Cursors.SizeWE);
                    nodes[Node_Middle_Left] = new CoverNode(Node_Middle_Left, ptsL, Cursors.SizeWE);
                    nodes[Node_Middle_Right] = new CoverNode(Node_Middle_Right, ptsR, Cursors.SizeWE);
                    nodes[Node_Middle_Top] = new CoverNode(Node_Middle_Top);
                    nodes[Node_Middle_Bottom] = new CoverNode(Node_Middle_Bottom);
                    break;
                case Resizing.None:
                    for (int i = Node_Corner_LT; i <= Node_Middle_Bottom; i++)
                        nodes[i] = new CoverNode(i);
                    break;
            }// switch
            // The frame node covers the whole frame rectangle only when the object is Movable.
            if(Movable)
                nodes[Node_Frame] = new CoverNode(Node_Frame, rectFrame);
            else
                nodes[Node_Frame] = new CoverNode(Node_Frame);

            // create Cover:
            cover = new Cover(nodes);

            // set node clearance:
            for (int i = Node_Corner_LT; i <= Node_Middle_Bottom; i++)
                cover.SetNodeClearance(i, true);

            // configure:
            if (TransparentForMover)
                cover.SetBehaviour(Behaviour.Transparent);
        }// DefineCover()


        /// <summary>
        /// Handles only the left button. For a resizing node it puts ptPressed one pixel outside
        /// the grabbed border and records where the cursor may go next; any other node keeps the
        /// mouse point. The cursor is then moved to ptPressed, so MoveNode starts from a known
        /// spot. MoveNode depends on the shape stored here for the same node.
        /// </summary>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            if (catcher == MouseButtons.Left)
            {
                float y, x;

                if (iNode == Node_Corner_LT)
                {
                    if (m_resize == Resizing.WE)
                    {
                        // The cursor is put one pixel above the corner, and the segment runs in x
                        // from Right - MinimumWidth to Right - MaximumWidth. With Right 180 and
                        // widths 40..200, x runs from 140 to -20.
                        ptPressed = new PointF(Left, Top - 1);
                        y = ptPressed.Y;
                        ptEndIn = new PointF(Right - MinimumWidth, y);
                        ptEndOut = new PointF(Right - MaximumWidth, y);
                    }
                    else if (m_resize == Resizing.NS)
                    {
                        // NS case: the cursor is put one pixel left of the corner, and the segment
                        // runs in y between the top edges that give the minimum and maximum
                        // height.
                        ptPressed = new PointF(Left - 1, Top);
                        x = ptPressed.X;
                        ptEndIn = new PointF(x, Bottom - MinimumHeight);
                        ptEndOut = new PointF(x, Bottom - MaximumHeight);
                    }
                    else
                    {
                        // Both axes: the rectangle is offset by one pixel so that MoveNode's +1
                        // lands Left between Right - MaximumWidth and Right - MinimumWidth. With
                        // Right 180 and widths 40..200, x spans -21..139 and Left spans -20..140.
                        ptPressed = new PointF(Left - 1, Top - 1);
                        
                        ptsAllowed[0].X = ptsAllowed[3].X = Right - (MaximumWidth + 1);
                        ptsAllowed[1].X = ptsAllowed[2].X = Right - (MinimumWidth + 1);
                        ptsAllowed[0].Y = ptsAllowed[1].Y = Bottom - (MaximumHeight + 1);
                        ptsAllowed[3].Y = ptsAllowed[2].Y = Bottom - (MinimumHeight + 1);

                        ptsBorderAllowed = Auxi_Geometry.ClosedPolyline(ptsAllowed);
                    }
                }// corner LT
                else if (iNode == Node_Corner_RT)
                {
                    if (m_resize == Resizing.WE)
                    {
                        ptPressed = new PointF(Right, Top - 1);
                        y = ptPressed.Y;
                        ptEndIn = new PointF(Left + MinimumWidth, y);
                        ptEndOut = new PointF(Left + MaximumWidth, y);
                    }
                    else if (m_resize == Resizing.NS)
                    {
                        ptPressed = new PointF(Right + 1, Top);
                        x = ptPressed.X;
                        ptEndIn = new PointF(x, Bottom - MinimumHeight);
                        ptEndOut = new PointF(x, Bottom - MaximumHeight);
                    }
                    else
                    {
                        // Mirror of the top-left corner: x spans Left + MinimumWidth + 1 to Left +
                        // MaximumWidth + 1, and MoveNode's -1 turns this back into widths
                        // Min..Max.
                        ptPressed = new PointF(Right + 1, Top - 1);

                        ptsAllowed[0].X = ptsAllowed[3].X = Left + (MinimumWidth + 1);
                        ptsAllowed[1].X = ptsAllowed[2].X = Left + (MaximumWidth + 1);
                        ptsAllowed[0].Y = ptsAllowed[1].Y = Bottom - (MaximumHeight + 1);
                        ptsAllowed[3].Y = ptsAllowed[2].Y = Bottom - (MinimumHeight + 1);

                        ptsBorderAllowed = Auxi_Geometry.ClosedPolyline(ptsAllowed);
                    }                
                }// corner RT
                else if (iNode == Node_Corner_RB)
                {
                    if (m_resize == Resizing.WE)
                    {
                        ptPressed = new PointF(Right, Bottom + 1);
                        y = ptPressed.Y;
                        ptEndIn = new PointF(Left + MinimumWidth, y);
                        ptEndOut = new PointF(Left + MaximumWidth, y);
                    }
                    else if (m_resize == Resizing.NS)
                    {
                        ptPressed = new PointF(Right + 1, Bottom);
                        x = ptPressed.X;
                        ptEndIn = new PointF(x, Top + MinimumHeight);
                        ptEndOut = new PointF(x, Top + MaximumHeight);
                    }
                    else
                    {
                        // Both offsets point outward here, so MoveNode subtracts 1 on both axes.
                        ptPressed = new PointF(Right + 1, Bottom + 1);

                        ptsAllowed[0].X = ptsAllowed[3].X = Left + (MinimumWidth + 1);
                        ptsAllowed[1].X = ptsAllowed[2].X = Left + (MaximumWidth + 1);
                        ptsAllowed[0].Y = ptsAllowed[1].Y = Top + (MinimumHeight + 1);
                        ptsAllowed[3].Y = ptsAllowed[2].Y = Top + (MaximumHeight + 1);

                        ptsBorderAllowed = Auxi_Geometry.ClosedPolyline(ptsAllowed);
                    }                   
                }// corner RB
                else if (iNode == Node_Corner_LB)
                {
                    if (m_resize == Resizing.WE)
                    {
                        ptPressed = new PointF(Left, Bottom + 1);
                        y = ptPressed.Y;
                        ptEndIn = new PointF(Right - MinimumWidth, y);
                        ptEndOut = new PointF(Right - MaximumWidth, y);
                    }
                    else if (m_resize == Resizing.NS)
                    {
                        ptPressed = new PointF(Left - 1, Bottom);
                        x = ptPressed.X;
                        ptEndIn = new PointF(x, Top + MinimumHeight);
                        ptEndOut = new PointF(x, Top + MaximumHeight);
                    }
                    else
                    {
                        // Left side as in the top-left corner, bottom side as in the bottom-right
                        // corner.
                        ptPressed = new PointF(Left - 1, Bottom + 1);

                        ptsAllowed[0].X = ptsAllowed[3].X = Right - (MaximumWidth + 1);
                        ptsAllowed[1].X = ptsAllowed[2].X = Right - (MinimumWidth + 1);
                        ptsAllowed[0].Y = ptsAllowed[1].Y = Top + (MinimumHeight + 1);
                        ptsAllowed[3].Y = ptsAllowed[2].Y = Top + (MaximumHeight + 1);

                        ptsBorderAllowed = Auxi_Geometry.ClosedPolyline(ptsAllowed);
                    }                  
                }// corner LB
                else if (iNode == Node_Middle_Left)
                {
                    // A side node keeps the mouse's own position along the border, so the cursor
                    // stays where the strip was grabbed. Only the coordinate across the border is
                    // snapped.
                    y = ptMouse.Y;

                    ptPressed = new PointF(Left - 1, y);
                    ptEndIn = new PointF(Right - (MinimumWidth + 1), y);
                    ptEndOut = new PointF(Right - (MaximumWidth + 1), y);
                }// middle left
                else if (iNode == Node_Middle_Right)
                {
                    y = ptMouse.Y;

                    ptPressed = new PointF(Right + 1, y);
                    ptEndIn = new PointF(Left + (MinimumWidth + 1), y);
                    ptEndOut = new PointF(Left + (MaximumWidth + 1), y);
                }// middle right
                else if (iNode == Node_Middle_Top)
                {
                    x = ptMouse.X;

                    ptPressed = new PointF(x, Top - 1);
                    ptEndIn = new PointF(x, Bottom - (MinimumHeight + 1));
                    ptEndOut = new PointF(x, Bottom - (MaximumHeight + 1));
                }// middle top
                else if (iNode == Node_Middle_Bottom)
                {
                    x = ptMouse.X;

                    ptPressed = new PointF(x, Bottom + 1);
                    ptEndIn = new PointF(x, Top + (MinimumHeight + 1));
                    ptEndOut = new PointF(x, Top + (MaximumHeight + 1));
                }// middle bottom
                else
                    ptPressed = ptMouse;

                // adjust cursor position:
                AdjustCursorPosition(ptPressed);

            }// if - left
        }// Press()


        /// <summary>
        /// Shifts only the control's location by whole pixels. Its size and the size range stay the
        /// same.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            m_control.Left += dx;
            m_control.Top += dy;
        }// Move()


        /// <summary>
        /// Returns true when it moved the cursor itself or moved the object by its frame. Returns
        /// false for other buttons and for a frame grab on an object that is not Movable. Side
        /// nodes have no mode check and rely on the segment Press stored.
        /// </summary>
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            bool bCursorAdjusted = false;
            PointF ptAllowed = ptMouse;

            if (catcher == MouseButtons.Left)
            {
         
                if (iNode == Node_Corner_LT)
                {
                    if (m_resize == Resizing.WE)
                    {
                        // Projecting the mouse onto the segment clamps it: a point past either end
                        // gives that end, so the size never leaves its range.
                        ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                        MoveBorder_Left(ptAllowed.X);
                    }
                    else if (m_resize == Resizing.NS)
                    {
                        ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                        MoveBorder_Top(ptAllowed.Y);
                    }
                    else
                    {
                        // Inside the allowed rectangle the mouse point is used as is. Outside it,
                        // the nearest point on its outline is taken, which clamps both sizes at
                        // once.
                        bool b = Auxi_Geometry.PointInsideConvexPolygon(ptMouse, ptsAllowed);
                        if (b)
                            ptAllowed = ptMouse;
                        else
                            ptAllowed = Auxi_Geometry.Polyline_NearestPoint(ptMouse, ptsBorderAllowed);

                        // The +1 undoes the one-pixel offset from Press, so each border lands just
                        // inside the cursor point.
                        MoveBorder_Left(ptAllowed.X + 1);
                        MoveBorder_Top(ptAllowed.Y + 1);
                    }
                }// corner LT
                else if (iNode == Node_Corner_RT)
                {
                    if (m_resize == Resizing.WE)
                    {
                        ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                        MoveBorder_Right(ptAllowed.X);
                    }
                    else if (m_resize == Resizing.NS)
                    {
                        ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                        MoveBorder_Top(ptAllowed.Y);
                    }
                    else
                    {
                        bool b = Auxi_Geometry.PointInsideConvexPolygon(ptMouse, ptsAllowed);
                        if (b)
                            ptAllowed = ptMouse;
                        else
                            ptAllowed = Auxi_Geometry.Polyline_NearestPoint(ptMouse, ptsBorderAllowed);

                        // Right is one past the last pixel, so the cursor x minus 1 is the new
                        // right edge. Width = x - 1 - Left stays within Min..Max.
                        MoveBorder_Right(ptAllowed.X - 1);
                        MoveBorder_Top(ptAllowed.Y + 1);
                    }                  
                }// corner RT
                else if (iNode == Node_Corner_RB)
                {
                    if (m_resize == Resizing.WE)
                    {
                        ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                        MoveBorder_Right(ptAllowed.X);
                    }
                    else if (m_resize == Resizing.NS)
                    {
                        ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                        MoveBorder_Bottom(ptAllowed.Y);
                    }
                    else
                    {
                        bool b = Auxi_Geometry.PointInsideConvexPolygon(ptMouse, ptsAllowed);
                        if (b)
                            ptAllowed = ptMouse;
                        else
                            ptAllowed = Auxi_Geometry.Polyline_NearestPoint(ptMouse, ptsBorderAllowed);

                        // Both sides move outward here, so both coordinates take -1.
                        MoveBorder_Right(ptAllowed.X - 1);
                        MoveBorder_Bottom(ptAllowed.Y - 1);
                    }
                }// corner RB
                else if (iNode == Node_Corner_LB)
                {
                    if (m_resize == Resizing.WE)
                    {
                        ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                        MoveBorder_Left(ptAllowed.X);
                    }
                    else if (m_resize == Resizing.NS)
                    {
                        ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                        MoveBorder_Bottom(ptAllowed.Y);
                    }
                    else
                    {
                        bool b = Auxi_Geometry.PointInsideConvexPolygon(ptMouse, ptsAllowed);
                        if (b)
                            ptAllowed = ptMouse;
                        else
                            ptAllowed = Auxi_Geometry.Polyline_NearestPoint(ptMouse, ptsBorderAllowed);

                        MoveBorder_Left(ptAllowed.X + 1);
                        MoveBorder_Bottom(ptAllowed.Y - 1);
                    }
                }// corner LB
                else if (iNode == Node_Middle_Left)
                {
                    // Side nodes use the same offset rule as the two-axis corners, matching the +1
                    // built into the segment by Press.
                    ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                    MoveBorder_Left(ptAllowed.X + 1);
                }// middle left
                else if (iNode == Node_Middle_Right)
                {
                    ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                    MoveBorder_Right(ptAllowed.X - 1);
                }// middle right
                else if (iNode == Node_Middle_Top)
                {
                    ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                    MoveBorder_Top(ptAllowed.Y + 1);
                }// middle top
                else if (iNode == Node_Middle_Bottom)
                {
                    ptAllowed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                    MoveBorder_Bottom(ptAllowed.Y - 1);
                }// middle bottom
                else if(Movable)
                {
                    // The frame drag moves the object by the Mover's deltas. The cursor is left
                    // where the user put it.
                    Move(dx, dy);
                    bCursorAdjusted = true;
                }
                else
                    // not movable, restore mouse position:
                    AdjustCursorPosition(ptPressed);

                // Any resizing node snaps the cursor to the clamped point, so when the mouse goes
                // past a limit the cursor stops at that limit.
                if (iNode != Node_Frame)
                {
                    AdjustCursorPosition(ptAllowed);
                    bCursorAdjusted = true;
                }
            
            }// if - left

            return bCursorAdjusted;
        }// MoveNode


        private void MoveBorder_Left(float cx)
        {
            float w;
            // The width is taken from Right before Left changes, so the right edge stays where it
            // was. Both values are truncated to int.
            w = Right - cx;
            m_control.Left = (int)cx;
            m_control.Width = (int)w;            
        }// MoveBorder_Left


        private void MoveBorder_Right(float cx)
        {
            // Left stays fixed, and the width follows the new right edge.
            m_control.Width = (int)(cx - Left);
        }// MoveBorder_Right


        private void MoveBorder_Top(float cy)
        {
            float h;
            // Bottom is read before Top changes, so the bottom edge stays fixed.
            h = Bottom - cy;
            m_control.Top = (int)cy;
            m_control.Height = (int)h;
        }// MoveBorder_Top


        private void MoveBorder_Bottom(float cy)
        {
            // Top stays fixed, and the height follows the new bottom edge.
            m_control.Height = (int)(cy - Top);
        }// MoveBorder_Bottom


        /// <summary>
        /// Stores the object as one MultiString value whose order FromRegistry reads back by index.
        /// If any step throws, the exception is swallowed and the method just returns.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            // variables:
            string[] valToBeSaved;
            

            // write data:
            try
            {
                // Layout: 0 version; 1-3 font name, size and style; 4-7 bounds; 8-11 minimum and
                // maximum size; 12 mode; 13-14 IDs; 15 back color flag; 16-19 back ARGB; 20-23
                // fore ARGB; 24-27 Movable, Visible, VisibleAsMember, TransparentForMover.
                valToBeSaved = new string[] {
                    m_version.ToString(),                       // index 0
                    m_control.Font.Name.ToString(),
                    m_control.Font.SizeInPoints.ToString(),
                    ((int)m_control.Font.Style).ToString(),     // index 3
                    Left.ToString(),
                    Top.ToString(),
                    Width.ToString(),                           // index 6
                    Height.ToString(),
                    m_control.MinimumSize.Width.ToString(),
                    m_control.MinimumSize.Height.ToString(),    // index 9
                    m_control.MaximumSize.Width.ToString(),
                    m_control.MaximumSize.Height.ToString(),
                    ((int)m_resize).ToString(),                 // index 12
                    ID.ToString(),
                    ParentID.ToString(),
                    bBackColorChanged.ToString(),               // index 15
                    BackColor.A.ToString(),
                    BackColor.R.ToString(),
                    BackColor.G.ToString(),
                    BackColor.B.ToString(),                     // index 19
                    ForeColor.A.ToString(),
                    ForeColor.R.ToString(),
                    ForeColor.G.ToString(),                     // index 22
                    ForeColor.B.ToString(),
                    Movable.ToString(),                         // index 24
                    Visible.ToString(),
                    VisibleAsMember.ToString(),
                    TransparentForMover.ToString()              // index 27
                };

                regkey.SetValue(
                    name,
                    valToBeSaved,
                    RegistryValueKind.MultiString);
            }
            catch
            {
                return;
            }
        }// IntoRegistry()


        /// <summary>
        /// Returns null when frm or mvr is null, when the value is missing, is not 28 strings or is
        /// not tagged 815, and when any read, cast or conversion throws.
        /// </summary>
        public static Control_Solitary_New FromRegistry(
            Form frm, Mover mvr, RegistryKey regkey, string name, Control ctrl)
        {
            // variables:
            string[] valToBeLoaded;
            Control_Solitary_New button_Solitary_New = null;

            try
            {
                // read data:
                valToBeLoaded = (string[])regkey.GetValue(name);

                if (frm != null && mvr != null && 
                    valToBeLoaded != null &&
                    valToBeLoaded.Length == 28 &&
                    Convert.ToInt32(valToBeLoaded[0]) == 815)
                {
                    // control:
                    ctrl.Font = Auxi_Convert.ToFont(valToBeLoaded, 1);
                    // ctrl gets its font, bounds and size limits before the object is built,
                    // because the constructor derives the mode and range from those limits. These
                    // changes stay on ctrl even if a later step throws.
                    ctrl.Bounds = Rectangle.Round(Auxi_Convert.ToRectangleF(valToBeLoaded, 4));
                    ctrl.MinimumSize = Auxi_Convert.ToSize(valToBeLoaded, 8);
                    ctrl.MaximumSize = Auxi_Convert.ToSize(valToBeLoaded, 10);

                    // custom object:
                    button_Solitary_New = new Control_Solitary_New(
                        frm, mvr, ctrl, (Resizing)Convert.ToInt32(valToBeLoaded[12]));

                    if (button_Solitary_New != null)
                    {
                        button_Solitary_New.ID = Convert.ToInt64(valToBeLoaded[13]);
                        button_Solitary_New.ParentID = Convert.ToInt64(valToBeLoaded[14]);
                        bool bb = Convert.ToBoolean(valToBeLoaded[15]);
                        // The back color is restored only if it had been set before saving.
                        // Otherwise the control keeps its current back color and the flag stays
                        // false.
                        if(bb)
                            button_Solitary_New.BackColor = Auxi_Convert.ToColor(valToBeLoaded, 16);
                        button_Solitary_New.ForeColor = Auxi_Convert.ToColor(valToBeLoaded, 20);
                        button_Solitary_New.Movable = Convert.ToBoolean(valToBeLoaded[24]);
                        // Visible and VisibleAsMember each recompute control.Visible from both
                        // flags, so after both setters the control shows only if both saved values
                        // are true.
                        button_Solitary_New.Visible = Convert.ToBoolean(valToBeLoaded[25]);
                        button_Solitary_New.VisibleAsMember = Convert.ToBoolean(valToBeLoaded[26]);
                        button_Solitary_New.TransparentForMover = Convert.ToBoolean(valToBeLoaded[27]);
                    }// if      

                }// if
            }
            catch
            {
                return null;
            }

            // finish:
            return button_Solitary_New;
        }// FromRegistry

        
    }// class Control_Solitary_New
}// namespace MoveGraphLibrary

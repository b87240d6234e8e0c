/*
 * Wraps one WinForms control as a GraphicalObject so that a Mover can drag it by a frame band
 * around its bounds and resize it by handles on that band's corners and sides. The constructor
 * reads the control's MinimumSize and MaximumSize to decide which axes may change and over what
 * range, then narrows the requested resizing to match. DefineCover builds the band's nodes from
 * the current bounds and resizing mode. On a left-button press, Press moves the cursor to a start
 * point and stores the allowed segment or rectangle in fields. The MoveNode calls that follow
 * clamp the mouse to those limits and write the result straight into the control's Left, Top,
 * Width and Height. State can be saved to and restored from a registry value or a binary stream,
 * which use one field order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A GraphicalObject with no geometry of its own. Position and size are always read from
    /// m_control, and this object keeps only the resizing mode, the size range, the limit area and
    /// the save flags.
    /// </summary>
    public class Control_Solitary_Uni : GraphicalObject
    {
        /// <summary>
        /// Cover node indices: eight resize handles in the frame band, plus Node_Frame for the
        /// whole band. DefineCover fills slots 4 to 12 of a 13-node array after handing that array
        /// and the limit area to Auxi_Common.Nodes_Rectangle_TransparentAround.
        /// </summary>
        private const int Node_Corner_LT = 4;
        private const int Node_Corner_RT = 5;
        private const int Node_Corner_RB = 6;
        private const int Node_Corner_LB = 7;
        private const int Node_Left = 8;
        private const int Node_Right = 9;
        private const int Node_Top = 10;
        private const int Node_Bottom = 11;
        private const int Node_Frame = 12;

        /// <summary>
        /// Prefix of the registry value name. IntoRegistry and FromRegistry_By append the caller's
        /// strAdd, so objects saved under one key need different suffixes.
        /// </summary>
        private const string nameMain = "Control_Solitary_Uni_";

        /// <summary>
        /// m_control must be set before ResizingAndRange, which reads its size limits; m_resize is
        /// then narrowed to what that analysis allows. Example: with MinimumSize (50,20) and
        /// MaximumSize (300,20) the analysis gives WE. A requested Any or NS then becomes WE, while
        /// a requested None stays None.
        /// </summary>
        public Control_Solitary_Uni(Form frm, Mover mvr, Control ctrl, Resizing resizeForced, RectangleF rc_limit)
        {
            m_form = frm;
            m_supervisor = mvr;
            m_control = ctrl;
            m_resize = resizeForced;
            ResizingAndRange();
            switch (resizeByAnalysis)
            {
                // Every axis is free, so the request stands as given.
                case Resizing.Any:
                    m_resize = resizeForced;
                    break;
                case Resizing.NS:
                case Resizing.WE:
                    // Only one axis is free: a None request is kept, and NS, WE or Any all turn
                    // into that one axis.
                    m_resize = (resizeForced == Resizing.None) ? resizeForced : resizeByAnalysis;
                    break;
                case Resizing.None:
                    // Nothing may change, so the request is ignored.
                    m_resize = resizeByAnalysis;
                    break;
            }
            // Until BackColor is set through this object, saving marks the back color as unchanged
            // and loading leaves the control's back color alone.
            m_bBackColorChanged = false;
            // LimitationByRectangle returns the access type and writes the limit it keeps into
            // m_rcLimit; the AreaOfLimit setter repeats this call.
            m_accessType = Auxi_Geometry.LimitationByRectangle(rc_limit, out m_rcLimit);
        }
        /// <summary>
        /// Resizing.Any as the request means the control's own size limits alone decide the mode.
        /// </summary>
        public Control_Solitary_Uni(Form frm, Mover mvr, Control ctrl, RectangleF rc_limit)
            : this(frm, mvr, ctrl, Resizing.Any, rc_limit)
        {
        }
        /// <summary>
        /// RectangleF.Empty is passed on as the limit area.
        /// </summary>
        public Control_Solitary_Uni(Form frm, Mover mvr, Control ctrl, Resizing resizeForced)
            : this(frm, mvr, ctrl, resizeForced, RectangleF.Empty)
        {
        }
        /// <summary>
        /// Both defaults: resizing decided by the control's size limits, and an empty limit area.
        /// </summary>
        public Control_Solitary_Uni(Form frm, Mover mvr, Control ctrl)
            : this(frm, mvr, ctrl, RectangleF.Empty)
        {
        }


        //***************** shows if the object has a cover

        public sealed override bool ShowCover
        {
            // Reports no cover to show, whatever nodes DefineCover builds.
            get { return false; }
        }

        /// <summary>
        /// Lower bound in pixels for every width and height in m_range; ResizingAndRange lifts
        /// smaller limits to it.
        /// </summary>
        private int min_size = 16;

        /// <summary>
        /// Sets resizeByAnalysis and m_range from the control's MinimumSize and MaximumSize. An
        /// axis counts as free only if its minimum and maximum still differ after the minimum is
        /// lifted to min_size and the maximum to at least the minimum. Example: MinimumSize and
        /// MaximumSize both 0×0, the WinForms default, give None with the range fixed at the
        /// current size.
        /// </summary>
        private void ResizingAndRange()
        {
            int wMin = m_control.MinimumSize.Width;
            int wMax = m_control.MaximumSize.Width;
            int hMin = m_control.MinimumSize.Height;
            int hMax = m_control.MaximumSize.Height;

            // Equal width limits mean the width is fixed.
            if (wMin == wMax)
            {
                // Both limit pairs are equal, so the range is pinned to the control's present
                // size, not to the limits. A 10×200 control gives 16..16 by 200..200.
                if (hMin == hMax)
                {
                    resizeByAnalysis = Resizing.None;
                    int w = Math.Max(min_size, m_control.Width);
                    int h = Math.Max(min_size, m_control.Height);
                    m_range = new RectRange(w, w, h, h);
                    return;
                }
                // Only height may vary here, and the fixed width is wMin lifted to 16, not the
                // control's width. Example: MinimumSize (0,20) with MaximumSize (0,80) gives a
                // width of 16..16, a height of 20..80, and NS.
                wMin = Math.Max(min_size, wMin);
                hMin = Math.Max(min_size, hMin);
                // A maximum below the minimum is raised to it. A minimum height of 40 with a
                // maximum of 0 therefore yields 40..40 and None.
                hMax = Math.Max(hMin, hMax);
                if (hMin < hMax)
                {
                    resizeByAnalysis = Resizing.NS;
                }
                else
                {
                    resizeByAnalysis = Resizing.None;
                }
                m_range = new RectRange(wMin, wMin, hMin, hMax);
                return;
            }
            // The width limits differ on entry. A zero or too-small maximum is raised to the
            // minimum, so MinimumSize width 50 with MaximumSize width 0 closes the width to
            // 50..50.
            wMin = Math.Max(min_size, wMin);
            wMax = Math.Max(wMin, wMax);
            // Equal height limits: the height is fixed at hMin lifted to 16, and only the width
            // can be open.
            if (hMin == hMax)
            {
                int h = Math.Max(min_size, hMin);
                if (wMin < wMax)
                {
                    resizeByAnalysis = Resizing.WE;
                }
                else
                {
                    resizeByAnalysis = Resizing.None;
                }
                m_range = new RectRange(wMin, wMax, h, h);
                return;
            }
            // Both pairs differed on entry, but either clamp may have closed its axis, so each
            // axis is tested again.
            hMin = Math.Max(min_size, hMin);
            hMax = Math.Max(hMin, hMax);
            // Example: MinimumSize (50,20) with MaximumSize (300,0) makes the height 20..20 and
            // leaves the width at 50..300, which gives WE.
            if (wMin != wMax)
            {
                if (hMin == hMax)
                {
                    resizeByAnalysis = Resizing.WE;
                }
                else
                {
                    resizeByAnalysis = Resizing.Any;
                }
            }
            else
            {
                if (hMin != hMax)
                {
                    resizeByAnalysis = Resizing.NS;
                }
                else
                {
                    resizeByAnalysis = Resizing.None;
                }
            }
            m_range = new RectRange(wMin, wMax, hMin, hMax);
        }


        //****************** accession

        public AccessType AccessType
        {
            get { return m_accessType; }
        }

        /// <summary>
        /// A new limit area rebuilds the cover, since the array handed to the cover helper depends
        /// on m_rcLimit.
        /// </summary>
        public RectangleF AreaOfLimit
        {
            get { return m_rcLimit; }
            set {
                m_accessType = Auxi_Geometry.LimitationByRectangle(value, out m_rcLimit);
                DefineCover();
            }
        }

        /// <summary>
        /// Form whose client coordinates the control bounds and mouse points use;
        /// AdjustCursorPosition converts them through it to screen coordinates.
        /// </summary>
        private Form m_form;

        public Form ParentForm
        {
            get { return m_form; }
        }
        /// <summary>
        /// The Mover whose MouseTraced flag AdjustCursorPosition switches around each cursor jump.
        /// </summary>
        private Mover m_supervisor;

        public Mover Supervisor
        {
            get { return m_supervisor; }
        }

        /// <summary>
        /// Format version, written first by IntoRegistry and IntoFile; both loaders accept only
        /// 823.
        /// </summary>
        private int m_version = 823;

        public int Version
        {
            get { return m_version; }
        }

        /// <summary>
        /// The wrapped control. Every position and size value is read from it, and MoveNode and
        /// Move write to it directly.
        /// </summary>
        private Control m_control;

        public Control Control
        {
            get { return m_control; }
        }


        /// <summary>
        /// The control is shown only while both this flag and VisibleAsMember are true; each setter
        /// re-applies that rule to the control.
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
        public bool VisibleAsMember
        {
            get { return base.VisibleAsMember; }
            set
            {
                base.VisibleAsMember = value;
                m_control.Visible = base.Visible && base.VisibleAsMember;
            }
        }


        /// <summary>
        /// Font changes go to the control, and the cover is then rebuilt from its current bounds.
        /// </summary>
        public Font Font
        {
            get { return m_control.Font; }
            set {
                m_control.Font = value;
                DefineCover();
            }
        }

        /// <summary>
        /// Set once BackColor is assigned through this object. Loading re-applies the stored back
        /// color only when it was true at save time, so an untouched control keeps the back color
        /// it would otherwise have.
        /// </summary>
        private bool m_bBackColorChanged;
        
        public bool BackColorChanged
        {
            get { return m_bBackColorChanged; }
        }
        public Color BackColor
        {
            get { return m_control.BackColor; }
            set {
                m_control.BackColor = value;
                m_bBackColorChanged = true;
            }
        }
        /// <summary>
        /// Another name for BackColor; setting it also marks the color as changed.
        /// </summary>
        public Color ControlColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        /// <summary>
        /// Unlike BackColor, no flag is kept here: the fore color is always saved and always
        /// restored.
        /// </summary>
        public Color ForeColor
        {
            get { return m_control.ForeColor; }
            set { m_control.ForeColor = value; }
        }


        /// <summary>
        /// Limit area as kept by LimitationByRectangle. It is passed to the cover helper and saved
        /// with the object.
        /// </summary>
        private RectangleF m_rcLimit = RectangleF.Empty;

        private AccessType m_accessType;



        // 현재 resizeByAnalysis와 조화.
        // resizeByAnalysis에 따라 m_resize에 대입 제한.
        // resizeByAnalysis를 구할 당시 min과 max를 이용하여 m_range도 구함.
        private Resizing m_resize;

        /// <summary>
        /// What the control's size limits allow, independent of the mode currently requested.
        /// </summary>
        public Resizing ResizingFromMinMax
        {
            get { return resizeByAnalysis; }
        }

        /// <summary>
        /// Result of ResizingAndRange; it caps every value m_resize may take.
        /// </summary>
        private Resizing resizeByAnalysis;


        /// <summary>
        /// Example: on a control whose limits allow only NS, setting Any or WE yields NS, and
        /// setting None yields None.
        /// </summary>
        public Resizing Resizing
        {
            get { return m_resize; }
            set {
                // Same narrowing as in the constructor. Under NS or WE, None is kept and any other
                // value is replaced by that axis.
                switch (resizeByAnalysis)
                {
                    case Resizing.Any:
                        m_resize = value;
                        break;
                    case Resizing.NS:
                    case Resizing.WE:
                        if (value == Resizing.None)
                        {
                            m_resize = Resizing.None;
                        }
                        else
                        {
                            m_resize = resizeByAnalysis;
                        }
                        break;
                    case Resizing.None:
                        m_resize = Resizing.None;
                        break;
                }
                // The handles depend on the mode, so any assignment rebuilds the cover.
                DefineCover();
            }
        }

        /// <summary>
        /// Moving through this property rebuilds the cover. Move and MoveNode change the control's
        /// bounds without calling DefineCover.
        /// </summary>
        public Point Location
        {
            get { return m_control.Location; }
            set {
                m_control.Location = value;
                DefineCover();
            }
        }
        public int Left { get { return m_control.Left; } }
        public int Right { get { return m_control.Right; } }
        public int Top { get { return m_control.Top; } }
        public int Bottom { get { return m_control.Bottom; } }
        public int Width { get { return m_control.Width; } }
        public int Height { get { return m_control.Height; } }
        /// <summary>
        /// These limits come from m_range, fixed when the object was made, not from the control's
        /// current MinimumSize and MaximumSize. Press builds its allowed segments and rectangles
        /// from them.
        /// </summary>
        public float MinimumWidth { get { return m_range.MinWidth; } }
        public float MaximumWidth { get { return m_range.MaxWidth; } }
        public float MinimumHeight { get { return m_range.MinHeight; } }
        public float MaximumHeight { get { return m_range.MaxHeight; } }

        /// <summary>
        /// Width and height range worked out by ResizingAndRange.
        /// </summary>
        private RectRange m_range;


        //************ the inscribed and circumscribed rectangle around the object

        public Rectangle RectAround
        {
            // Bounds of the control alone, without the frame band.
            get { return m_control.Bounds; }
        }


        //************ object's frame

        public Rectangle FrameArea
        {
            // The control's bounds grown by wFrame on every side; the grab nodes lie in this band.
            // Example: bounds (10,10,100,50) give (4,4,112,62).
            get
            {
                Rectangle rc = m_control.Bounds;
                rc.Inflate(wFrame, wFrame);
                return rc;
            }
        }
        /// <summary>
        /// Band width in pixels on each side of the control.
        /// </summary>
        int wFrame = 6;


        //********* cursor adjustment when control is flying

        protected void AdjustCursorPosition(PointF pt)
        {
            m_supervisor.MouseTraced = false;
            Cursor.Position = m_form.PointToScreen(Point.Round(pt));
            m_supervisor.MouseTraced = true;
        }


        //************ cover

        public override void DefineCover()
        {
            float fLeft = Left;
            float fRight = Right - 1;
            float fTop = Top;
            float fBottom = Bottom - 1;
            RectangleF rcMove = FrameArea;

            PointF ptCenter = Auxi_Geometry.Middle(rcMove);
            float cx = ptCenter.X;
            float cy = ptCenter.Y;

            // Side handles are a fifth of the side, capped at 50 px. A 300-wide control gets a
            // 50-px top handle; a 100-wide one gets (99 − 0) / 5 = 19.8.
            float wCornerSquare = 50;
            float wHorizon = Math.Min((fRight - fLeft) / 5, wCornerSquare);
            float wVerti = Math.Min((fBottom - fTop) / 5, wCornerSquare);

            // Thirteen slots: those below Node_Corner_LT are for the helper call that follows, and
            // 4 to 12 are set below.
            CoverNode[] nodes = new CoverNode[13];

            Auxi_Common.Nodes_Rectangle_TransparentAround(nodes, m_rcLimit);

            // A fixed object gets empty handle nodes and a frozen frame with the hand cursor,
            // whatever m_resize says.
            if (!Movable)
            {
                for (int i = Node_Corner_LT; i <= Node_Bottom; i++)
                {
                    nodes[i] = new CoverNode(i);
                }
                nodes[Node_Frame] = new CoverNode(Node_Frame, rcMove, Behaviour.Frozen, Cursors.Hand);
            }
            else
            {
                // Movable: the whole band moves the control, and the handles depend on m_resize.
                nodes[Node_Frame] = new CoverNode(Node_Frame, rcMove);
                switch (m_resize)
                {
                    // Any: four 6×6 corner squares with diagonal cursors, and four side strips
                    // centred on each side.
                    case Resizing.Any:
                        nodes[Node_Corner_LT] = new CoverNode(Node_Corner_LT, new PointF[] {
                            new PointF(rcMove.Left, rcMove.Top), new PointF(fLeft, rcMove.Top),
                            new PointF(fLeft, fTop), new PointF(rcMove.Left, fTop) },
                            Cursors.SizeNWSE);
                        nodes[Node_Corner_RT] = new CoverNode(Node_Corner_RT, new PointF[] {
                            new PointF(fRight, rcMove.Top), new PointF(rcMove.Right, rcMove.Top),
                            new PointF(rcMove.Right, fTop), new PointF(fRight, fTop) },
                            Cursors.SizeNESW);
                        nodes[Node_Corner_RB] = new CoverNode(Node_Corner_RB, new PointF[] {
                            new PointF(fRight, fBottom), new PointF(rcMove.Right, fBottom),
                            new PointF(rcMove.Right, rcMove.Bottom), new PointF(fRight, rcMove.Bottom) },
                            Cursors.SizeNWSE);
                        nodes[Node_Corner_LB] = new CoverNode(Node_Corner_LB, new PointF[] {
                            new PointF(rcMove.Left, fBottom), new PointF(fLeft, fBottom),
                            new PointF(fLeft, rcMove.Bottom), new PointF(rcMove.Left, rcMove.Bottom) },
                            Cursors.SizeNESW);
                        nodes[Node_Left] = new CoverNode(Node_Left, new PointF[] {
                            new PointF(rcMove.Left, cy - wVerti / 2), new PointF(fLeft, cy - wVerti / 2),
                            new PointF(fLeft, cy + wVerti / 2), new PointF(rcMove.Left, cy + wVerti / 2) },
                            Cursors.SizeWE);
                        nodes[Node_Right] = new CoverNode(Node_Right, new PointF[] {
                            new PointF(fRight, cy - wVerti / 2), new PointF(rcMove.Right, cy - wVerti / 2),
                            new PointF(rcMove.Right, cy + wVerti / 2), new PointF(fRight, cy + wVerti / 2) },
                            Cursors.SizeWE);
                        nodes[Node_Top] = new CoverNode(Node_Top, new PointF[] {
                            new PointF(cx - wHorizon / 2, rcMove.Top), new PointF(cx + wHorizon / 2, rcMove.Top),
                            new PointF(cx + wHorizon / 2, fTop), new PointF(cx - wHorizon / 2, fTop) },
                            Cursors.SizeNS);
                        nodes[Node_Bottom] = new CoverNode(Node_Bottom, new PointF[] {
                            new PointF(cx - wHorizon / 2, fBottom), new PointF(cx + wHorizon / 2, fBottom),
                            new PointF(cx + wHorizon / 2, rcMove.Bottom), new PointF(cx - wHorizon / 2, rcMove.Bottom) },
                            Cursors.SizeNS);
                        break;
                    // NS: the corners stay but show the vertical cursor, and the left and right
                    // handles are empty nodes.
                    case Resizing.NS:
                        nodes[Node_Corner_LT] = new CoverNode(Node_Corner_LT, new PointF[] {
                            new PointF(rcMove.Left, rcMove.Top), new PointF(fLeft, rcMove.Top),
                            new PointF(fLeft, fTop), new PointF(rcMove.Left, fTop) },
                            Cursors.SizeNS);
                        nodes[Node_Corner_RT] = new CoverNode(Node_Corner_RT, new PointF[] {
                            new PointF(fRight, rcMove.Top), new PointF(rcMove.Right, rcMove.Top),
                            new PointF(rcMove.Right, fTop), new PointF(fRight, fTop) },
                            Cursors.SizeNS);
                        nodes[Node_Corner_RB] = new CoverNode(Node_Corner_RB, new PointF[] {
                            new PointF(fRight, fBottom), new PointF(rcMove.Right, fBottom),
                            new PointF(rcMove.Right, rcMove.Bottom), new PointF(fRight, rcMove.Bottom) },
                            Cursors.SizeNS);
                        nodes[Node_Corner_LB] = new CoverNode(Node_Corner_LB, new PointF[] {
                            new PointF(rcMove.Left, fBottom), new PointF(fLeft, fBottom),
                            new PointF(fLeft, rcMove.Bottom), new PointF(rcMove.Left, rcMove.Bottom) },
                            Cursors.SizeNS);

                        nodes[Node_Left] = new CoverNode(Node_Left);
                        nodes[Node_Right] = new CoverNode(Node_Right);

                        nodes[Node_Top] = new CoverNode(Node_Top, new PointF[] {
                            new PointF(cx - wHorizon / 2, rcMove.Top), new PointF(cx + wHorizon / 2, rcMove.Top),
                            new PointF(cx + wHorizon / 2, fTop), new PointF(cx - wHorizon / 2, fTop) },
                            Cursors.SizeNS);
                        nodes[Node_Bottom] = new CoverNode(Node_Bottom, new PointF[] {
                            new PointF(cx - wHorizon / 2, fBottom), new PointF(cx + wHorizon / 2, fBottom),
                            new PointF(cx + wHorizon / 2, rcMove.Bottom), new PointF(cx - wHorizon / 2, rcMove.Bottom) },
                            Cursors.SizeNS);
                        break;
                    // WE: the mirror of NS, with horizontal cursors and empty top and bottom
                    // handles.
                    case Resizing.WE:
                        nodes[Node_Corner_LT] = new CoverNode(Node_Corner_LT, new PointF[] {
                            new PointF(rcMove.Left, rcMove.Top), new PointF(fLeft, rcMove.Top),
                            new PointF(fLeft, fTop), new PointF(rcMove.Left, fTop) },
                            Cursors.SizeWE);
                        nodes[Node_Corner_RT] = new CoverNode(Node_Corner_RT, new PointF[] {
                            new PointF(fRight, rcMove.Top), new PointF(rcMove.Right, rcMove.Top),
                            new PointF(rcMove.Right, fTop), new PointF(fRight, fTop) },
                            Cursors.SizeWE);
                        nodes[Node_Corner_RB] = new CoverNode(Node_Corner_RB, new PointF[] {
                            new PointF(fRight, fBottom), new PointF(rcMove.Right, fBottom),
                            new PointF(rcMove.Right, rcMove.Bottom), new PointF(fRight, rcMove.Bottom) },
                            Cursors.SizeWE);
                        nodes[Node_Corner_LB] = new CoverNode(Node_Corner_LB, new PointF[] {
                            new PointF(rcMove.Left, fBottom), new PointF(fLeft, fBottom),
                            new PointF(fLeft, rcMove.Bottom), new PointF(rcMove.Left, rcMove.Bottom) },
                            Cursors.SizeWE);

                        nodes[Node_Left] = new CoverNode(Node_Left, new PointF[] {
                            new PointF(rcMove.Left, cy - wVerti / 2), new PointF(fLeft, cy - wVerti / 2),
                            new PointF(fLeft, cy + wVerti / 2), new PointF(rcMove.Left, cy + wVerti / 2) },
                            Cursors.SizeWE);
                        nodes[Node_Right] = new CoverNode(Node_Right, new PointF[] {
                            new PointF(fRight, cy - wVerti / 2), new PointF(rcMove.Right, cy - wVerti / 2),
                            new PointF(rcMove.Right, cy + wVerti / 2), new PointF(fRight, cy + wVerti / 2) },
                            Cursors.SizeWE);

                        nodes[Node_Top] = new CoverNode(Node_Top);
                        nodes[Node_Bottom] = new CoverNode(Node_Bottom);
                        break;
                    // None: all eight handle slots are empty nodes, so only the frame node reacts.
                    case Resizing.None:
                        for (int i = Node_Corner_LT; i <= Node_Bottom; i++)
                        {
                            nodes[i] = new CoverNode(i);
                        }
                        break;
                    default:
                        break;
                    
                }
            }

            cover = new Cover(nodes);

            // Clearance is set on all eight handle slots, the empty ones included.
            for (int i = Node_Corner_LT; i <= Node_Bottom; i++)
            {
                cover.SetNodeClearance(i, true);
            }

            // For a transparent object, that behaviour is set on the whole cover after it is
            // built.
            if (TransparentForMover)
            {
                cover.SetBehaviour(Behaviour.Transparent);
            }
        }

        /// <summary>
        /// Filled by Press and read by the MoveNode calls that follow. ptsAllowed is the rectangle
        /// a two-axis corner may reach, listed as 0 top-left, 1 top-right, 2 bottom-right, 3
        /// bottom-left, and ptsBorderAllowed is its closed outline. ptEndIn and ptEndOut end the
        /// single-axis segment at the minimum and the maximum size.
        /// </summary>
        private PointF[] ptsAllowed = new PointF[4];
        private List<PointF> ptsBorderAllowed = new List<PointF>();
        private PointF ptEndIn, ptEndOut;
        /// <summary>
        /// Point the cursor was sent to on Press; dragging the frame of an immovable object sends
        /// the cursor back here.
        /// </summary>
        private PointF ptPressed;

        //************ object interaction

        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            if (catcher == MouseButtons.Left)
            {
                float sx, sy;
                switch (iNode)
                {
                    // In WE mode this corner drags only the left border, with the cursor kept on
                    // the row just above the top. Example: Right 300 with widths 100..250 gives a
                    // segment from x 200 (narrowest) to x 50 (widest).
                    case Node_Corner_LT:
                        if (m_resize == Resizing.WE)
                        {
                            ptPressed = new PointF(Left, Top - 1);
                            sy = ptPressed.Y;
                            ptEndIn = new PointF(Right - MinimumWidth, sy);
                            ptEndOut = new PointF(Right - MaximumWidth, sy);
                        }
                        else if (m_resize == Resizing.NS)
                        {
                            ptPressed = new PointF(Left - 1, Top);
                            sx = ptPressed.X;
                            ptEndIn = new PointF(sx, Bottom - MinimumHeight);
                            ptEndOut = new PointF(sx, Bottom - MaximumHeight);
                        }
                        else
                        {
                            // Both axes: the cursor starts one pixel up and left of the control,
                            // and the allowed rectangle is offset by one pixel to match. Example:
                            // Right 300, Bottom 200, widths 100..250 and heights 40..120 give x
                            // 49..199 and y 79..159.
                            ptPressed = new PointF(Left - 1, Top - 1);

                            ptsAllowed[0].X = ptsAllowed[3].X = Right - (MaximumWidth + 1);
                            ptsAllowed[1].X = ptsAllowed[2].X = Right - (MinimumWidth + 1);
                            ptsAllowed[0].Y = ptsAllowed[1].Y = Bottom - (MaximumHeight + 1);
                            ptsAllowed[3].Y = ptsAllowed[2].Y = Bottom - (MinimumHeight + 1);
                            ptsBorderAllowed = Auxi_Geometry.ClosedPolyline(ptsAllowed);
                        }
                        break;
                    // Right-top: the right and top borders move, with limits measured from Left
                    // and Bottom, which stay put.
                    case Node_Corner_RT:
                        if (m_resize == Resizing.WE)
                        {
                            ptPressed = new PointF(Right, Top - 1);
                            sy = ptPressed.Y;
                            ptEndIn = new PointF(Left + MinimumWidth, sy);
                            ptEndOut = new PointF(Left + MaximumWidth, sy);
                        }
                        else if (m_resize == Resizing.NS)
                        {
                            ptPressed = new PointF(Right + 1, Top);
                            sx = ptPressed.X;
                            ptEndIn = new PointF(sx, Bottom - MinimumHeight);
                            ptEndOut = new PointF(sx, Bottom - MaximumHeight);
                        }
                        else
                        {
                            ptPressed = new PointF(Right + 1, Top - 1);

                            ptsAllowed[0].X = ptsAllowed[3].X = Left + (MinimumWidth + 1);
                            ptsAllowed[1].X = ptsAllowed[2].X = Left + (MaximumWidth + 1);
                            ptsAllowed[0].Y = ptsAllowed[1].Y = Bottom - (MaximumHeight + 1);
                            ptsAllowed[3].Y = ptsAllowed[2].Y = Bottom - (MinimumHeight + 1);
                            ptsBorderAllowed = Auxi_Geometry.ClosedPolyline(ptsAllowed);
                        }
                        break;
                    // Right-bottom: both moving borders face outward, so the limits are added to
                    // Left and Top.
                    case Node_Corner_RB:
                        if (m_resize == Resizing.WE)
                        {
                            ptPressed = new PointF(Right, Bottom + 1);
                            sy = ptPressed.Y;
                            ptEndIn = new PointF(Left + MinimumWidth, sy);
                            ptEndOut = new PointF(Left + MaximumWidth, sy);
                        }
                        else if (m_resize == Resizing.NS)
                        {
                            ptPressed = new PointF(Right + 1, Bottom);
                            sx = ptPressed.X;
                            ptEndIn = new PointF(sx, Top + MinimumHeight);
                            ptEndOut = new PointF(sx, Top + MaximumHeight);
                        }
                        else
                        {
                            ptPressed = new PointF(Right + 1, Bottom + 1);

                            ptsAllowed[0].X = ptsAllowed[3].X = Left + (MinimumWidth + 1);
                            ptsAllowed[1].X = ptsAllowed[2].X = Left + (MaximumWidth + 1);
                            ptsAllowed[0].Y = ptsAllowed[1].Y = Top + (MinimumHeight + 1);
                            ptsAllowed[3].Y = ptsAllowed[2].Y = Top + (MaximumHeight + 1);
                            ptsBorderAllowed = Auxi_Geometry.ClosedPolyline(ptsAllowed);
                        }
                        break;
                    // Left-bottom: the left border is measured from Right and the bottom border
                    // from Top.
                    case Node_Corner_LB:
                        if (m_resize == Resizing.WE)
                        {
                            ptPressed = new PointF(Left, Bottom + 1);
                            sy = ptPressed.Y;
                            ptEndIn = new PointF(Right - MinimumWidth, sy);
                            ptEndOut = new PointF(Right - MaximumWidth, sy);
                        }
                        else if (m_resize == Resizing.NS)
                        {
                            ptPressed = new PointF(Left - 1, Bottom);
                            sx = ptPressed.X;
                            ptEndIn = new PointF(sx, Top + MinimumHeight);
                            ptEndOut = new PointF(sx, Top + MaximumHeight);
                        }
                        else
                        {
                            ptPressed = new PointF(Left - 1, Bottom + 1);

                            ptsAllowed[0].X = ptsAllowed[3].X = Right - (MaximumWidth + 1);
                            ptsAllowed[1].X = ptsAllowed[2].X = Right - (MinimumWidth + 1);
                            ptsAllowed[0].Y = ptsAllowed[1].Y = Top + (MinimumHeight + 1);
                            ptsAllowed[3].Y = ptsAllowed[2].Y = Top + (MaximumHeight + 1);
                            ptsBorderAllowed = Auxi_Geometry.ClosedPolyline(ptsAllowed);
                        }
                        break;
                    // Side handles keep the mouse's own coordinate along the side and put the
                    // cursor one pixel outside the caught border. Example: Right 300 and
                    // MinimumWidth 100 put ptEndIn at x 199; MoveNode adds the pixel back, giving
                    // Left 200 and width 100.
                    case Node_Left:
                        sy = ptMouse.Y;
                        ptPressed = new PointF(Left - 1, sy);
                        ptEndIn = new PointF(Right - (MinimumWidth + 1), sy);
                        ptEndOut = new PointF(Right - (MaximumWidth + 1), sy);
                        break;
                    // Example: Left 50 and MinimumWidth 100 put ptEndIn at x 151; MoveNode takes 1
                    // off, so Width becomes 100.
                    case Node_Right:
                        sy = ptMouse.Y;
                        ptPressed = new PointF(Right + 1, sy);
                        ptEndIn = new PointF(Left + (MinimumWidth + 1), sy);
                        ptEndOut = new PointF(Left + (MaximumWidth + 1), sy);
                        break;
                    case Node_Top:
                        sx = ptMouse.X;
                        ptPressed = new PointF(sx, Top - 1);
                        ptEndIn = new PointF(sx, Bottom - (MinimumHeight + 1));
                        ptEndOut = new PointF(sx, Bottom - (MaximumHeight + 1));
                        break;
                    case Node_Bottom:
                        sx = ptMouse.X;
                        ptPressed = new PointF(sx, Bottom + 1);
                        ptEndIn = new PointF(sx, Top + (MinimumHeight + 1));
                        ptEndOut = new PointF(sx, Top + (MaximumHeight + 1));
                        break;
                    // A frame grab leaves the cursor where the mouse is.
                    case Node_Frame:
                        ptPressed = ptMouse;
                        break;
                }
                AdjustCursorPosition(ptPressed);
            }
        }


        /// <summary>
        /// Shifts the control by the mouse delta without rebuilding the cover; MoveNode uses it for
        /// the frame node.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            m_control.Left += dx;
            m_control.Top += dy;
        }

        /// <summary>
        /// Follows a drag of the node Press set up, so Press must have run for the same node first.
        /// The mouse is projected onto the stored segment; for a two-axis corner it is used as is
        /// inside the allowed rectangle and otherwise moved to the nearest point of its outline.
        /// Borders are set from that point and the cursor snaps onto it. The method returns true
        /// for every left-button handle drag and for a frame move of a movable object; otherwise it
        /// returns false.
        /// </summary>
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            bool blrMoved = false;

            // For a node with no case below, this stays the mouse point and is where the cursor is
            // set.
            PointF ptSegment = ptMouse;

            if (catcher == MouseButtons.Left)
            {
                switch (iNode)
                {
                    case Node_Corner_LT:
                        if (m_resize == Resizing.WE)
                        {
                            // WE corner: Press used no extra pixel offset here, so the projected x
                            // is the new left edge as it stands.
                            ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                            MoveBorder_Left(ptSegment.X);
                        }
                        else if (m_resize == Resizing.NS)
                        {
                            ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                            MoveBorder_Top(ptSegment.Y);
                        }
                        else
                        {
                            // Two-axis corner: inside the allowed rectangle the mouse is taken as
                            // is; outside it, the nearest outline point keeps both sizes in range.
                            // The +1 below undoes Press's one-pixel offset.
                            bool bInside = Auxi_Geometry.PointInsideConvexPolygon(ptMouse, ptsAllowed);
                            if (bInside)
                            {
                                ptSegment = ptMouse;
                            }
                            else
                            {
                                ptSegment = Auxi_Geometry.Polyline_NearestPoint(ptMouse, ptsBorderAllowed);
                            }
                            MoveBorder_Left(ptSegment.X + 1);
                            MoveBorder_Top(ptSegment.Y + 1);
                        }
                        break;
                    case Node_Corner_RT:
                        if (m_resize == Resizing.WE)
                        {
                            ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                            MoveBorder_Right(ptSegment.X);
                        }
                        else if (m_resize == Resizing.NS)
                        {
                            ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                            MoveBorder_Top(ptSegment.Y);
                        }
                        else
                        {
                            bool bInside = Auxi_Geometry.PointInsideConvexPolygon(ptMouse, ptsAllowed);
                            if (bInside)
                            {
                                ptSegment = ptMouse;
                            }
                            else
                            {
                                ptSegment = Auxi_Geometry.Polyline_NearestPoint(ptMouse, ptsBorderAllowed);
                            }
                            // The right border takes 1 off and the top adds 1, matching the
                            // offsets Press gave this corner.
                            MoveBorder_Right(ptSegment.X - 1);
                            MoveBorder_Top(ptSegment.Y + 1);
                        }
                        break;
                    case Node_Corner_RB:
                        if (m_resize == Resizing.WE)
                        {
                            ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                            MoveBorder_Right(ptSegment.X);
                        }
                        else if (m_resize == Resizing.NS)
                        {
                            ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                            MoveBorder_Bottom(ptSegment.Y);
                        }
                        else
                        {
                            bool bInside = Auxi_Geometry.PointInsideConvexPolygon(ptMouse, ptsAllowed);
                            if (bInside)
                            {
                                ptSegment = ptMouse;
                            }
                            else
                            {
                                ptSegment = Auxi_Geometry.Polyline_NearestPoint(ptMouse, ptsBorderAllowed);
                            }
                            MoveBorder_Right(ptSegment.X - 1);
                            MoveBorder_Bottom(ptSegment.Y - 1);
                        }
                        break;
                    case Node_Corner_LB:
                        if (m_resize == Resizing.WE)
                        {
                            ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                            MoveBorder_Left(ptSegment.X);
                        }
                        else if (m_resize == Resizing.NS)
                        {
                            ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                            MoveBorder_Bottom(ptSegment.Y);
                        }
                        else
                        {
                            bool bInside = Auxi_Geometry.PointInsideConvexPolygon(ptMouse, ptsAllowed);
                            if (bInside)
                            {
                                ptSegment = ptMouse;
                            }
                            else
                            {
                                ptSegment = Auxi_Geometry.Polyline_NearestPoint(ptMouse, ptsBorderAllowed);
                            }
                            MoveBorder_Left(ptSegment.X + 1);
                            MoveBorder_Bottom(ptSegment.Y - 1);
                        }
                        break;
                    case Node_Left:
                        // Projection onto the stored segment keeps the width between the range
                        // limits.
                        ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                        MoveBorder_Left(ptSegment.X + 1);
                        break;
                    case Node_Right:
                        ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                        MoveBorder_Right(ptSegment.X - 1);
                        break;
                    case Node_Top:
                        ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                        MoveBorder_Top(ptSegment.Y + 1);
                        break;
                    case Node_Bottom:
                        ptSegment = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut); 
                        MoveBorder_Bottom(ptSegment.Y - 1);
                        break;
                    case Node_Frame:
                        // An immovable object does not move; the cursor goes back to the press
                        // point instead.
                        if (Movable)
                        {
                            Move(dx, dy);
                            blrMoved = true;
                        }
                        else
                        {
                            AdjustCursorPosition(ptPressed);
                        }
                        break;
                }
                // Every non-frame drag ends by snapping the cursor onto the clamped point, so the
                // pointer cannot run past the size limits.
                if (iNode != Node_Frame)
                {
                    AdjustCursorPosition(ptSegment);
                    blrMoved = true;
                }
            }

            return blrMoved;
        }

        /// <summary>
        /// Right is read before Left changes, so the right edge stays put. Example: Right 300 and
        /// cx 200 give Left 200 and Width 100; fractions are cut off by the int casts.
        /// </summary>
        private void MoveBorder_Left(float cx)
        {
            float fWidth = Right - cx;
            m_control.Left = (int)cx;
            m_control.Width = (int)fWidth;
        }
        /// <summary>
        /// Left stays, and the width is the gap to cx. Example: Left 50 and cx 150 give Width 100.
        /// </summary>
        private void MoveBorder_Right(float cx)
        {
            m_control.Width = (int)cx - Left;
        }
        /// <summary>
        /// The vertical twin of MoveBorder_Left: Bottom is read first and kept.
        /// </summary>
        private void MoveBorder_Top(float cy)
        {
            float fHeight = Bottom - cy;
            m_control.Top = (int)cy;
            m_control.Height = (int)fHeight;
        }
        /// <summary>
        /// Top stays, and the height is the gap to cy.
        /// </summary>
        private void MoveBorder_Bottom(float cy)
        {
            m_control.Height = (int)cy - Top;
        }


        /// <summary>
        /// A visible object goes into the mover at iPos (clamped to 0..Count).
        /// </summary>
        public void IntoMover(Mover mv, int iPos)
        {
            // Example: iPos −3 goes to 0, and iPos 99 with five objects in the mover goes to 5.
            if (Visible)
                mv.Insert(Math.Min(Math.Max(0, iPos), mv.Count), this);
        }

        /// <summary>
        /// Saves 32 strings as one MultiString value: 0 version; 1–3 font name, size in points and
        /// style; 4–7 bounds; 8–11 minimum and maximum size; 12 resizing; 13–16 limit area; 17–18
        /// ID and ParentID; 19 back-color flag. Then 20–23 back color and 24–27 fore color as ARGB,
        /// and 28–31 Movable, Visible, VisibleAsMember and TransparentForMover. FromRegistry_By
        /// reads these exact positions.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            // Any exception is caught and dropped, so the caller gets no sign that the value was
            // not written.
            try
            {
                regkey.SetValue(nameMain + strAdd, new string[32]
                                                 {m_version.ToString(), m_control.Font.Name.ToString(), m_control.Font.SizeInPoints.ToString(),
                                                  ((int)m_control.Font.Style).ToString(), Left.ToString(), Top.ToString(), Width.ToString(),
                                                  Height.ToString(), m_control.MinimumSize.Width.ToString(), m_control.MinimumSize.Height.ToString(),
                                                  m_control.MaximumSize.Width.ToString(), m_control.MaximumSize.Height.ToString(),
                                                  ((int)m_resize).ToString(), 
                                                  m_rcLimit.Left.ToString(), m_rcLimit.Top.ToString(), m_rcLimit.Width.ToString(), m_rcLimit.Height.ToString(),
                                                  ID.ToString(), ParentID.ToString(), m_bBackColorChanged.ToString(), BackColor.A.ToString(),
                                                  BackColor.R.ToString(), BackColor.G.ToString(), BackColor.B.ToString(),
                                                  ForeColor.A.ToString(), ForeColor.R.ToString(), ForeColor.G.ToString(), ForeColor.B.ToString(),
                                                  Movable.ToString(), Visible.ToString(), VisibleAsMember.ToString(),
                                                  TransparentForMover.ToString()}, 
                                                  RegistryValueKind.MultiString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores a plain Control_Solitary_Uni by giving FromRegistry_By a factory that calls the
        /// full constructor.
        /// </summary>
        public static Control_Solitary_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd, Control ctrl)
        {
            return FromRegistry_By(frm, mvr, regkey, strAdd, ctrl,
                (resize, rc_limit) => new Control_Solitary_Uni(frm, mvr, ctrl, resize, rc_limit));
        }

        /// <summary>
        /// FromRegistry for this class and the derived ones: create makes the object from the stored
        /// resizing and limit area, after the stored font, bounds and size limits are put on ctrl.
        /// </summary>
        protected static T FromRegistry_By<T>(Form frm, Mover mvr, RegistryKey regkey, string strAdd, Control ctrl,
            Func<Resizing, RectangleF, T> create) where T : Control_Solitary_Uni
        {
            try
            {
                // A missing value comes back null, which fails the check below and yields null.
                string[] strs = (string[])regkey.GetValue(nameMain + strAdd);
                T figure = null;
                // Loads only with a form, a mover, a control, and a 32-entry value whose first
                // entry is 823; anything else returns null.
                if (frm != null && mvr != null && strs != null && strs.Length == 32 && Convert.ToInt32(strs[0]) == 823 && ctrl != null)
                {
                    {
                        // The control gets its stored font, bounds and size limits before create
                        // runs, because the constructor works out the resizing and range from
                        // these.
                        ctrl.Font = Auxi_Convert.ToFont(strs, 1);
                        ctrl.Bounds = Auxi_Convert.ToRectangle(strs, 4);
                        ctrl.MinimumSize = Auxi_Convert.ToSize(strs, 8);
                        ctrl.MaximumSize = Auxi_Convert.ToSize(strs, 10);
                        // The stored resizing is passed as a request, so the constructor narrows
                        // it against the restored size limits.
                        figure = create((Resizing)Convert.ToInt32(strs[12]), Auxi_Convert.ToRectangleF(strs, 13));
                    }
                    if (figure != null)
                    {
                        figure.ID = Convert.ToInt64(strs[17]);
                        figure.ParentID = Convert.ToInt64(strs[18]);
                        bool bBackColorChanged = Convert.ToBoolean(strs[19]);
                        if (bBackColorChanged)
                        {
                            // The back color is re-applied only if it had been set before saving,
                            // and assigning it sets the flag again.
                            figure.BackColor = Auxi_Convert.ToColor(strs, 20);
                        }
                        figure.ForeColor = Auxi_Convert.ToColor(strs, 24);
                        figure.Movable = Convert.ToBoolean(strs[28]);
                        // Visible and VisibleAsMember go through this class's setters, which also
                        // show or hide the control.
                        figure.Visible = Convert.ToBoolean(strs[29]);
                        figure.VisibleAsMember = Convert.ToBoolean(strs[30]);
                        figure.TransparentForMover = Convert.ToBoolean(strs[31]);
                    }
                }
                // A bad number or short data throws and returns null; changes already made to ctrl
                // stay on it.
                return figure;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the same fields, in the same order as IntoRegistry, in binary, and FromFile reads
        /// them back in exactly this order. The back color is written even when its flag is false.
        /// Exceptions are caught and dropped, which can leave part of a record in the stream.
        /// </summary>
        public void IntoFile(System.IO.BinaryWriter bw)
        {
            try
            {
                bw.Write(m_version);
                Auxi_IO.Write_Font(bw, Font);
                Auxi_IO.Write_Rectangle(bw, m_control.Bounds);
                Auxi_IO.Write_Size(bw, m_control.MinimumSize);
                Auxi_IO.Write_Size(bw, m_control.MaximumSize);
                bw.Write((int)m_resize);
                Auxi_IO.Write_RectangleF(bw, m_rcLimit);
                bw.Write(ID);
                bw.Write(ParentID);
                bw.Write(m_bBackColorChanged);
                Auxi_IO.Write_Color(bw, BackColor);
                Auxi_IO.Write_Color(bw, ForeColor);
                bw.Write(Movable);
                bw.Write(Visible);
                bw.Write(VisibleAsMember);
                bw.Write(TransparentForMover);
            }
            catch { }
        }

        /// <summary>
        /// Reads the version first and goes on only for 823 with a form and a mover. Anything else,
        /// an unreadable font or any exception yields null.
        /// </summary>
        public static Control_Solitary_Uni FromFile(Form frm, Mover mvr, System.IO.BinaryReader br, Control ctrl)
        {
            try
            {
                Control_Solitary_Uni figure = null;
                int version = br.ReadInt32();
                if (frm != null && mvr != null && version == 823)
                {
                    {
                        Font font = Auxi_IO.Read_Font(br);
                        if (font == null)
                        {
                            return null;
                        }
                        // As in FromRegistry_By, the font, bounds and size limits go onto the
                        // control before the constructor reads them.
                        ctrl.Font = font;
                        ctrl.Bounds = Auxi_IO.Read_Rectangle(br);
                        ctrl.MinimumSize = Auxi_IO.Read_Size(br);
                        ctrl.MaximumSize = Auxi_IO.Read_Size(br);
                        figure = new Control_Solitary_Uni(frm, mvr, ctrl, (Resizing)br.ReadInt32(), Auxi_IO.Read_RectangleF(br));
                    }
                    if (figure != null)
                    {
                        figure.ID = br.ReadInt64();
                        figure.ParentID = br.ReadInt64();
                        bool bBackColorChanged = br.ReadBoolean();
                        // The back color is read even when it goes unused, so the fields after it
                        // are read from the right position.
                        Color color = Auxi_IO.Read_Color(br);
                        if (bBackColorChanged)
                        {
                            figure.BackColor = color;
                        }
                        figure.ForeColor = Auxi_IO.Read_Color(br);
                        figure.Movable = br.ReadBoolean();
                        figure.Visible = br.ReadBoolean();
                        figure.VisibleAsMember = br.ReadBoolean();
                        figure.TransparentForMover = br.ReadBoolean();
                    }
                    return figure;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}

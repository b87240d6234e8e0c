/*
 * Models a vertical arrow whose base stays on a horizontal level. The tip node changes the height
 * and the shaft node slides the arrow sideways, while drawing goes through an Arrow_ImageVer built
 * from the current tip, level and colour. TipPoint, BaseLevel and MoveNode rebuild the cover after
 * changing geometry. Press stores tip and level so RestorePosition can undo a drag. Tip, level,
 * colour and Movable are saved to the registry as nine strings led by a version number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// A vertical arrow standing on a base level (an optical axis). Its tip is dragged up and down to
    /// change the height; its shaft is dragged left and right, the base staying on the level.
    /// </summary>
    public class Arrow_Vertical : GraphicalObject
    {
        private const string nameMain = "Arrow_Vertical_";
        /// <summary>
        /// Written as the first registry string; FromRegistry compares against the literal 817, so
        /// both must change together.
        /// </summary>
        private int m_version = 817;

        private Form m_form;
        private Mover m_supervisor;

        private PointF ptTip;
        private float yBase;
        private Color m_color;

        private PointF ptTip_stored;
        private float yBase_stored;

        /// <summary>
        /// Node numbers shared by DefineCover and MoveNode: the tip circle and the base-to-tip
        /// strip.
        /// </summary>
        public static int Node_Tip = 0;
        public static int Node_Shaft = 1;
        /// <summary>
        /// Smallest allowed distance, in pixels, between tip and base level.
        /// </summary>
        private static float minLength = 10;

        public Arrow_Vertical(Form frm, Mover mvr, PointF tip, float yBaseLevel, Color clr)
        {
            m_form = frm;
            m_supervisor = mvr;
            yBase = yBaseLevel;
            m_color = clr;
            // Set last because the TipPoint setter measures against yBase and builds the cover.
            TipPoint = tip;
        }

        public PointF BasePoint
        {
            get { return new PointF(ptTip.X, yBase); }
        }

        public PointF TipPoint
        {
            get { return ptTip; }
            set
            {
                ptTip = value;
                // Pushes the tip out to minLength on the side it is on: yBase 100, tip Y 95 gives
                // 90; tip Y exactly 100 also gives 90.
                if (Math.Abs(ptTip.Y - yBase) < minLength)
                    ptTip.Y = yBase + (ptTip.Y > yBase ? minLength : -minLength);
                DefineCover();
            }
        }

        /// <summary>Level of the base; the tip keeps its height over it.</summary>
        public float BaseLevel
        {
            get { return yBase; }
            set
            {
                // Shifts the tip by the same amount, so the length is kept: base 100 and tip 60
                // moved to base 150 give tip 110.
                ptTip.Y += value - yBase;
                yBase = value;
                DefineCover();
            }
        }

        /// <summary>Height of the arrow (positive on both sides of the base level).</summary>
        public float Length
        {
            get { return Math.Abs(yBase - ptTip.Y); }
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public RectangleF RectAround
        {
            get
            {
                // Head width across, from the higher of tip and base down by Length.
                return new RectangleF(ptTip.X - Arrow_ImageVer.HeadHalfWidth, Math.Min(ptTip.Y, yBase),
                                      2 * Arrow_ImageVer.HeadHalfWidth, Length);
            }
        }

        public void StorePosition()
        {
            ptTip_stored = ptTip;
            yBase_stored = yBase;
        }

        public void RestorePosition()
        {
            // Level first, so the setter checks minLength and builds the cover against the
            // restored level.
            yBase = yBase_stored;
            TipPoint = ptTip_stored;
        }

        public void Draw(Graphics grfx)
        {
            new Arrow_ImageVer(ptTip, yBase, m_color).Draw(grfx);
        }

        public void IntoMover(Mover mv, int iPos)
        {
            mv.Insert(iPos, this);
        }

        public override void DefineCover()
        {
            // Tip circle of radius 6 for vertical drags; strip of width 4 along the shaft for
            // horizontal drags.
            cover = new Cover(new CoverNode[] {
                                  new CoverNode(Node_Tip, ptTip, 6, Cursors.SizeNS),
                                  new CoverNode(Node_Shaft, BasePoint, ptTip, 4, Cursors.SizeWE) });
            if (!Movable)
                cover.SetNodeCursor(Node_Shaft, Cursors.NoMove2D);
            if (TransparentForMover)
                cover.SetBehaviour(Behaviour.Transparent);
        }

        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            StorePosition();
        }

        public override void Move(int dx, int dy)
        {
            // dy is ignored so the base stays on its level; the cover is not rebuilt here but in
            // MoveNode.
            ptTip.X += dx;
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
                return false;
            if (iNode == Node_Tip)
            {
                // The tip may cross the base level to the other side, but never comes closer than
                // minLength to it.
                float y = ptMouse.Y;
                // Uses the absolute mouse Y. A position inside minLength leaves the tip unchanged
                // and returns false instead of clamping.
                if (Math.Abs(y - yBase) >= minLength)
                {
                    TipPoint = new PointF(ptTip.X, y);
                    return true;
                }
                return false;
            }
            if (Movable)
            {
                Move(dx, dy);
                DefineCover();
                return true;
            }
            return false;
        }

        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                // Order: version, tip X and Y, base level, ARGB colour, Movable; FromRegistry
                // reads the same order.
                regkey.SetValue(nameMain + strAdd, new string[] {
                    m_version.ToString(), ptTip.X.ToString(), ptTip.Y.ToString(), yBase.ToString(),
                    m_color.A.ToString(), m_color.R.ToString(), m_color.G.ToString(), m_color.B.ToString(),
                    Movable.ToString() }, RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static Arrow_Vertical FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            try
            {
                string[] vals = (string[])regkey.GetValue(nameMain + strAdd);
                if (frm == null || mvr == null || vals == null || vals.Length != 9 || Convert.ToInt32(vals[0]) != 817)
                    return null;
                // Goes through the constructor, so a stored tip too close to the level is pushed
                // out to minLength.
                Arrow_Vertical arrow = new Arrow_Vertical(frm, mvr, Auxi_Convert.ToPointF(vals, 1), Convert.ToSingle(vals[3]),
                                                          Auxi_Convert.ToColor(vals, 4));
                arrow.Movable = Convert.ToBoolean(vals[8]);
                return arrow;
            }
            catch
            {
                return null;
            }
        }
    }
}

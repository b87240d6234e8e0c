/*
 * Models a glass rectangle with an index of refraction and exposes its corners and a closed border
 * loop. DefineCover gives the Mover one node covering the whole rectangle. A left drag offsets a
 * movable glass, and Press first stores its top-left corner so that RestorePosition can put it
 * back. IntoRegistry and FromRegistry write and read eleven strings under a name built from
 * nameMain and a suffix.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// A rectangle of glass with its index of refraction; it is moved by the mouse as a whole.
    /// </summary>
    public class GlassRect : GraphicalObject
    {
        private const string nameMain = "GlassRect_";
        /// <summary>
        /// Saved as the first string; FromRegistry accepts only 817.
        /// </summary>
        private int m_version = 817;

        private Form m_form;
        private Mover m_supervisor;

        private RectangleF m_rect;
        private double m_index;
        private SolidBrush m_brush;
        private Pen m_pen = new Pen(Color.DarkGray);

        /// <summary>
        /// The top-left corner saved by StorePosition; only the location is kept, so
        /// RestorePosition leaves the size as it is.
        /// </summary>
        private PointF ptLT_stored;

        public GlassRect(Form frm, Mover mvr, RectangleF rc, double indexRefraction, Color clr)
        {
            m_form = frm;
            m_supervisor = mvr;
            m_rect = rc;
            m_index = indexRefraction;
            m_brush = new SolidBrush(clr);
        }

        public float Top
        {
            get { return m_rect.Top; }
        }

        public float Height
        {
            get { return m_rect.Height; }
        }

        public RectangleF RectAround
        {
            get { return m_rect; }
        }

        /// <summary>
        /// Corners clockwise on the screen from the top left: TL, TR, BR, BL.
        /// </summary>
        public PointF[] Corners
        {
            get
            {
                // For a rectangle at (10, 20) with size 100 by 50, the corners are (10, 20), (110,
                // 20), (110, 70) and (10, 70).
                return new PointF[] { new PointF(m_rect.Left, m_rect.Top), new PointF(m_rect.Right, m_rect.Top),
                                      new PointF(m_rect.Right, m_rect.Bottom), new PointF(m_rect.Left, m_rect.Bottom) };
            }
        }

        /// <summary>
        /// Corners with the first one repeated at the end: 4 sides, each with the glass on its
        /// −π/2 side (the right-hand side when walking along it), as OpticalBorder expects.
        /// </summary>
        public PointF[] BorderLoop
        {
            get
            {
                PointF[] pts = Corners;
                // Five points with the last equal to the first, so consecutive pairs give four
                // closed sides.
                return new PointF[] { pts[0], pts[1], pts[2], pts[3], pts[0] };
            }
        }

        public Color Color
        {
            get { return m_brush.Color; }
            // Changes the brush itself, so the next Draw fills with the new colour and
            // IntoRegistry saves it.
            set { m_brush.Color = value; }
        }

        public void StorePosition()
        {
            ptLT_stored = m_rect.Location;
        }

        public void RestorePosition()
        {
            m_rect.Location = ptLT_stored;
            // The cover is rebuilt because the rectangle has moved without a Mover drag.
            DefineCover();
        }

        public void Draw(Graphics grfx)
        {
            grfx.FillRectangle(m_brush, m_rect);
            grfx.DrawRectangle(m_pen, m_rect.X, m_rect.Y, m_rect.Width, m_rect.Height);
        }

        public void IntoMover(Mover mv, int iPos)
        {
            mv.Insert(iPos, this);
        }

        public override void DefineCover()
        {
            // A single node numbered 0 and shaped by the four corners, so a press anywhere inside
            // catches the whole glass.
            cover = new Cover(new CoverNode(0, Corners));
            // An immovable glass shows the NoMove2D cursor over its area.
            if (!Movable)
                cover.SetCursor(Cursors.NoMove2D);
            if (TransparentForMover)
                cover.SetBehaviour(Behaviour.Transparent);
        }

        /// <summary>
        /// Stores the position, so that an overlapping drop can be undone by RestorePosition.
        /// </summary>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            StorePosition();
        }

        public override void Move(int dx, int dy)
        {
            m_rect.Offset(dx, dy);
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            // Only a left drag moves the glass, and only while Movable; any other case returns
            // false and leaves the glass in place.
            if (catcher == MouseButtons.Left && Movable)
            {
                Move(dx, dy);
                return true;
            }
            return false;
        }

        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                // Order: version, X, Y, width, height, index, A, R, G, B, Movable; FromRegistry
                // reads the same positions.
                regkey.SetValue(nameMain + strAdd, new string[] {
                    m_version.ToString(),
                    m_rect.X.ToString(), m_rect.Y.ToString(), m_rect.Width.ToString(), m_rect.Height.ToString(),
                    m_index.ToString(),
                    Color.A.ToString(), Color.R.ToString(), Color.G.ToString(), Color.B.ToString(),
                    Movable.ToString() }, RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static GlassRect FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            try
            {
                string[] vals = (string[])regkey.GetValue(nameMain + strAdd);
                // A null form or Mover, a missing value, a count other than 11 or a different
                // version returns null; a parse failure returns null from the catch.
                if (frm == null || mvr == null || vals == null || vals.Length != 11 || Convert.ToInt32(vals[0]) != 817)
                    return null;
                // The rectangle comes from entries 1 to 4, the index from entry 5 and the colour
                // from entries 6 to 9.
                GlassRect glass = new GlassRect(frm, mvr, Auxi_Convert.ToRectangleF(vals, 1), Convert.ToDouble(vals[5]),
                                                Auxi_Convert.ToColor(vals, 6));
                glass.Movable = Convert.ToBoolean(vals[10]);
                return glass;
            }
            catch
            {
                return null;
            }
        }
    }
}

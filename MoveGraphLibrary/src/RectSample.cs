using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Class of a RectSample.
    /// It is a simple type of CoordinateObject which displays a small rectangle around the point you create, the colors of
    /// the rectangle and the border can be set separately.
    /// </summary>
    public class RectSample : GraphicalObject
    {
        //position
        private PointF ptCenter;    //the center of the sample
        private RectangleF rc;      //the position rectangle of the sample, adjust with ptCenter

        //style
        private Color clr;          //interior color of the center sample rectangle
        private Color clrText;      //color of the text
        private Color clrBorder;    //color of the border    
        private bool bShowBorder;   //whether to border
        private Font m_font;        //the font of the text
        private string str;         //string of the sample rectangle

        public RectSample(PointF pt, float width, float height, Color color, Color colorText, Color colorframe, bool bShowFrame)
        {
            this.ptCenter = pt;
            this.clr = color;
            this.clrText = colorText;
            this.clrBorder = colorframe;
            this.bShowBorder = bShowFrame;

            // Width and height are made positive and at least 1, so -8 becomes 8 and 0.3 becomes
            // 1.
            width = Math.Max(1f, Math.Abs(width));
            height = Math.Max(1f, Math.Abs(height));
            // The rectangle is centred on pt. For example, pt (50,40) with width 20 and height 10
            // gives a rectangle at (40,35).
            this.rc = new RectangleF(pt.X - width / 2, pt.Y - height / 2, width, height);
            this.m_font = new Font("Times New Roman",9.0f);
            str = "";
        }

        public sealed override bool ShowCover
        {
            get { return false; }
        }

        public PointF Center
        {
            get { return this.ptCenter; }
            set
            {
                this.ptCenter = value;

                // Only the location changes, so the sample keeps its size around the new centre.
                // The cover is rebuilt so it follows the rectangle.
                this.rc.Location = new PointF(this.ptCenter.X - this.rc.Width / 2, this.ptCenter.Y - this.rc.Height / 2);

                this.DefineCover();
            }
        }

        public float X
        {
            get { return this.ptCenter.X; }
        }

        public float Y
        {
            get { return this.ptCenter.Y; }
        }

        public bool Inside(PointF pt)
        {
            return this.rc.Contains(pt);
        }

        public Color Color
        {
            get { return this.clr; }
            set { this.clr = value; }
        }

        public RectangleF RectAround
        {
            get { return this.rc; }
        }

        public float Width { get { return this.rc.Width; } }
        public float Height { get { return this.rc.Height; } }

        public Color TextColor
        {
            get { return this.clrText; }
            set { this.clrText = value; }
        }

        public Color BorderColor
        {
            get { return this.clrBorder; }
            set { this.clrBorder = value; }
        }

        public Font Font
        {
            get { return this.m_font; }
            set { this.m_font = value; }
        }

        public string Text
        {
            get { return this.str; }
            set { this.str = value; }
        }

        public void Draw(Graphics grfx)
        {
            grfx.FillRectangle(new SolidBrush(this.clr), this.rc);

            // Text is drawn only when non-empty, centred in the rectangle. The border is drawn
            // last so it stays above the fill and the text.
            if (!string.IsNullOrEmpty(str))
                Auxi_Drawing.Text(grfx, str, this.m_font, 0.0, clrText, Auxi_Geometry.Middle(rc), TextBasis.M);

            if (this.bShowBorder)
                grfx.DrawRectangle(new Pen(this.clrBorder), this.rc.Left, this.rc.Top, this.rc.Width, this.rc.Height);
        }

        public override void DefineCover()
        {
            // The cover is the plain rectangle with no resizing, so the sample can only be moved
            // whole.
            this.cover = new Cover(this.rc, Resizing.None);
            this.cover.SetCursor(Cursors.SizeNS);
        }

        public override void Move(int dx, int dy)
        {
            // The centre and the rectangle are shifted by the same amount so the centre stays in
            // the middle.
            this.ptCenter += new Size(dx, dy);

            this.rc.X += dx;
            this.rc.Y += dy;
        }

        /// <summary>
        /// iNode is ignored. Any node dragged with the left button moves the whole sample. Other
        /// buttons change nothing and return false.
        /// </summary>
        public override bool MoveNode(int iNode, int cx, int cy, Point ptM, MouseButtons catcher)
        {
            bool bl = false;

            if (catcher == MouseButtons.Left)
            {
                this.Move(cx, cy);
                bl = true;
            }

            return bl;
        }
    }
}

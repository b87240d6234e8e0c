using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    /// <summary>
    /// A horizontal text block placed by its left-top point, with an optional sunken frame and a
    /// back colour; it is moved by its whole area. The text is drawn wAdd/3 in from the left and
    /// hAdd/2 down from the top.
    /// </summary>
    public class Text_Horizontal : GraphicalObject {
        private Form m_form;
        private string m_text;
        private Font m_font;
        private Color m_color;
        private bool bShowFrame;
        private SolidBrush m_brushBack;
        /// <summary>Left-top point.</summary>
        protected PointF ptLT;
        /// <summary>Width and height of the block; paddings added to the text size.</summary>
        protected float fW, fH, wAdd = 9, hAdd = 6;

        public Text_Horizontal(Form frm, PointF ptLeftTop, string txt, Font fnt, Color clr, bool show_frame, Color back) {
            m_form = frm;
            ptLT = ptLeftTop;
            m_text = string.IsNullOrEmpty(txt) ? " " : txt;
            m_font = (fnt != null) ? fnt : frm.Font;
            m_color = clr;
            bShowFrame = show_frame;
            m_brushBack = new SolidBrush(back);
            CalcSizes();
        }

        /// <summary>
        /// Non-virtual on purpose: a derived class hides it with its own version, which the base
        /// never calls.
        /// </summary>
        protected void CalcSizes() {
            SizeF size = Auxi_Geometry.String_Measure(m_form, m_text, m_font);
            fW = size.Width + wAdd;
            fH = size.Height + hAdd;
        }

        public PointF Location { get { return ptLT; }
                                 set { Move(Convert.ToInt32(value.X - ptLT.X), Convert.ToInt32(value.Y - ptLT.Y)); } }
        public RectangleF RectAround { get { return new RectangleF(ptLT.X, ptLT.Y, fW, fH); } }
        public Rectangle AreaRound { get { return Rectangle.Round(RectAround); } }
        /// <summary>A null or empty text is ignored.</summary>
        public string Text { get { return m_text; }
                             set { if (!string.IsNullOrEmpty(value)) { m_text = value; CalcSizes(); } } }
        public Font Font { get { return m_font; }
                           set { if (value != null) { m_font = value; CalcSizes(); } } }
        public Color Color { get { return m_color; } set { m_color = value; } }
        public Color BackColor { get { return m_brushBack.Color; } set { m_brushBack.Color = value; } }
        public SolidBrush BackBrush { get { return m_brushBack; } }
        public bool ShowFrame { get { return bShowFrame; } set { bShowFrame = value; } }

        public override void DefineCover() {
            cover = new Cover(new CoverNode(0, RectAround));
        }
        public override void Move(int dx, int dy) {
            ptLT += new Size(dx, dy);
        }
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher) {
            if (catcher != MouseButtons.Left) return false;
            Move(dx, dy);
            return true;
        }

        /// <summary>
        /// Values: 0-1 left-top point, 2 text, 3-5 font, 6-9 colour, 10 frame, 11-14 back colour,
        /// 15 Visible.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name) {
            try {
                regkey.SetValue(name, new string[] {
                    ptLT.X.ToString(), ptLT.Y.ToString(), m_text,
                    m_font.Name, m_font.SizeInPoints.ToString(), ((int)m_font.Style).ToString(),
                    m_color.A.ToString(), m_color.R.ToString(), m_color.G.ToString(), m_color.B.ToString(),
                    bShowFrame.ToString(),
                    BackColor.A.ToString(), BackColor.R.ToString(), BackColor.G.ToString(), BackColor.B.ToString(),
                    Visible.ToString() }, RegistryValueKind.MultiString);
            } catch { }
        }
        public static Text_Horizontal FromRegistry(Form frm, RegistryKey regkey, string name) {
            try {
                string[] strs = (string[])regkey.GetValue(name);
                if (strs == null || strs.Length != 16) return null;
                Text_Horizontal txt = new Text_Horizontal(frm, Auxi_Convert.ToPointF(strs, 0), strs[2],
                                                          Auxi_Convert.ToFont(strs, 3), Auxi_Convert.ToColor(strs, 6),
                                                          Convert.ToBoolean(strs[10]), Auxi_Convert.ToColor(strs, 11));
                txt.Visible = Convert.ToBoolean(strs[15]);
                return txt;
            } catch { return null; }
        }
        /// <summary>
        /// Reads, in this order: the left-top point, the text, the font, the colour, the frame flag,
        /// the back colour and Visible (the Auxi_IO formats for point, font and colours).
        /// </summary>
        public static Text_Horizontal FromFile(Form frm, BinaryReader br) {
            try {
                PointF pt = Auxi_IO.Read_PointF(br);
                string str = br.ReadString();
                Font fnt = Auxi_IO.Read_Font(br);
                Color clr = Auxi_IO.Read_Color(br);
                bool bFrame = br.ReadBoolean();
                Text_Horizontal txt = new Text_Horizontal(frm, pt, str, fnt, clr, bFrame, Auxi_IO.Read_Color(br));
                txt.Visible = br.ReadBoolean();
                return txt;
            } catch { return null; }
        }
    }
}

using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Check box drawn by the form: a square with a check mark plus a text on a selectable side of it.
    /// The whole control moves by any point; a click (the callers decide it on release) toggles Checked.
    /// Everything outside AreaOfLimit is clipped and transparent for the mover.
    /// </summary>
    public class CheckBox_Uni : GraphicalObject
    {
        #region Data

        private int m_version = 823;
        private const string nameMain = "CheckBox_Uni_";

        private Form m_form;
        private Mover m_supervisor;
        /// <summary>
        /// Left-top corner of the square; the text rectangle is placed beside the square by CalcTextArea.
        /// </summary>
        private PointF m_ptLT;
        private string m_text;
        private Font m_font;
        private Color m_color;
        private Side m_sideText = Side.E;
        private SideAlignment m_alignParts = SideAlignment.Center;
        private StringAlignment m_alignText = StringAlignment.Near;
        /// <summary>
        /// Gap between the square and the text, 1..8 (the tuning form lists exactly these values).
        /// </summary>
        private int m_space = 4;
        private bool m_bChecked;
        private bool m_bEnabled = true;
        private RectangleF m_rcLimit = RectangleF.Empty;
        private RectangleF rcText;
        private Point ptPressed;
        private Form_Tuning_CheckBox_Uni formTuning;

        private static float sideSquare = 14;
        private SolidBrush brushVeil = new SolidBrush(Auxi_Colours.TransparentColor(Color.LightGray, 0.35));

        /// <summary>
        /// Nodes 0..3 are the transparent strips around AreaOfLimit (empty when there is no limit).
        /// </summary>
        public static int Node_Square = 4;
        public static int Node_Text = 5;

        #endregion

        #region Constructors

        /// <summary>
        /// The check box with its square's left-top corner at ptSquareLT and the text to the east.
        /// </summary>
        public CheckBox_Uni(Form frm, Mover mvr, PointF ptSquareLT, string txt, Font fnt)
        {
            m_form = frm;
            m_supervisor = mvr;
            m_ptLT = ptSquareLT;
            // A null or empty text becomes "Undefined", so there is always something to measure.
            m_text = string.IsNullOrEmpty(txt) ? "Undefined" : txt;
            m_font = fnt;
            m_color = frm.ForeColor;
            CalcTextArea();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Side of the square.
        /// </summary>
        public static float SquareSide
        {
            get { return sideSquare; }
        }
        public bool Checked
        {
            get { return m_bChecked; }
            set { m_bChecked = value; }
        }
        /// <summary>
        /// A disabled check box is veiled; the callers ignore its clicks.
        /// </summary>
        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }
        /// <summary>
        /// Area outside which the check box is neither drawn nor caught; RectangleF.Empty means no limit.
        /// </summary>
        public RectangleF AreaOfLimit
        {
            get { return m_rcLimit; }
            set
            {
                Auxi_Geometry.LimitationByRectangle(value, out m_rcLimit);
                DefineCover();
            }
        }
        /// <summary>
        /// Text color.
        /// </summary>
        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }
        public Font Font
        {
            get { return m_font; }
            set
            {
                if (value == null) return;
                m_font = value;
                CalcTextArea();
                DefineCover();
            }
        }
        public string Text
        {
            get { return m_text; }
        }
        /// <summary>
        /// Gap between the square and the text; values outside 1..8 are ignored.
        /// </summary>
        public int Space
        {
            get { return m_space; }
            set
            {
                if (1 <= value && value <= 8)
                {
                    m_space = value;
                    CalcTextArea();
                    DefineCover();
                }
            }
        }
        public Side TextSide
        {
            get { return m_sideText; }
        }
        /// <summary>
        /// Side of the square relative to the text: always opposite to TextSide.
        /// </summary>
        public Side CheckSide
        {
            get { return Auxi_Common.OppositeSide(m_sideText); }
        }
        public SideAlignment PartsAlignment
        {
            get { return m_alignParts; }
        }
        /// <summary>
        /// Alignment of the lines of a multi-line text.
        /// </summary>
        public StringAlignment TextAlignment
        {
            get { return m_alignText; }
            set { m_alignText = value; }
        }
        /// <summary>
        /// Left-top corner of the square.
        /// </summary>
        public PointF Location
        {
            get { return m_ptLT; }
            set { Move((int)(value.X - m_ptLT.X), (int)(value.Y - m_ptLT.Y)); }
        }
        /// <summary>
        /// The square.
        /// </summary>
        public RectangleF MainElementArea
        {
            get { return new RectangleF(m_ptLT.X, m_ptLT.Y, sideSquare, sideSquare); }
        }
        public RectangleF RectAround
        {
            get { return RectangleF.Union(MainElementArea, rcText); }
        }
        public float Left { get { return RectAround.Left; } }
        public float Right { get { return RectAround.Right; } }
        public float Top { get { return RectAround.Top; } }
        public float Bottom { get { return RectAround.Bottom; } }
        public float Height { get { return RectAround.Height; } }

        public void SetTextPosition(Side sideNew, SideAlignment alignNew)
        {
            m_sideText = sideNew;
            m_alignParts = alignNew;
            CalcTextArea();
            DefineCover();
        }

        private void CalcTextArea()
        {
            SizeF size = Auxi_Geometry.String_Measure(m_form, m_text, m_font);
            rcText = Auxi_Geometry.RectangleToRectangle(MainElementArea, m_sideText, m_alignParts, m_space, size);
        }

        #endregion

        #region Tuning

        public Form_Tuning_CheckBox_Uni TuningForm
        {
            get { return formTuning; }
            set { formTuning = value; }
        }
        /// <summary>
        /// Opens the tuning form unless one is already open (the form sets and clears TuningForm itself).
        /// </summary>
        public void Modify(EventHandler onChanged, Point ptScreen)
        {
            if (formTuning == null)
            {
                Form_Tuning_CheckBox_Uni form = new Form_Tuning_CheckBox_Uni(ptScreen);
                form.Owner = m_form;
                form.InitParams(this);
                if (onChanged != null)
                    form.Changed += onChanged;
                form.Show();
            }
        }
        public void CloseTuningForm()
        {
            if (formTuning != null)
                formTuning.Close();
        }

        #endregion

        #region Draw, Mover

        public void Draw(Graphics grfx)
        {
            if (!Visible || !VisibleAsMember) return;

            if (m_rcLimit != RectangleF.Empty)
                grfx.SetClip(m_rcLimit);

            RectangleF rc = MainElementArea;
            grfx.FillRectangle(Brushes.White, rc);
            grfx.DrawRectangle(Pens.DimGray, rc.X, rc.Y, rc.Width, rc.Height);
            if (m_bChecked)
            {
                // The tick runs from the middle of the left part down to the bottom third and up to the right-top.
                PointF[] pts = new PointF[] { new PointF(rc.Left + rc.Width * 0.2f, rc.Top + rc.Height * 0.5f),
                                              new PointF(rc.Left + rc.Width * 0.42f, rc.Top + rc.Height * 0.75f),
                                              new PointF(rc.Left + rc.Width * 0.8f, rc.Top + rc.Height * 0.25f) };
                using (Pen pen = new Pen(Color.Black, 2))
                    grfx.DrawLines(pen, pts);
            }
            Color clrT = m_color;
            if (!m_bEnabled)
            {
                grfx.FillRectangle(brushVeil, rc);
                clrT = ControlPaint.LightLight(m_color);
            }
            Auxi_Drawing.Text(grfx, m_text, m_font, 0.0, clrT, rcText.Location, TextBasis.NW, m_alignText);

            grfx.ResetClip();
        }

        public void IntoMover(Mover mv, int iPos)
        {
            if (Visible && 0 <= iPos && iPos <= mv.Count)
                mv.Insert(iPos, this);
        }

        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            // Only the left button keeps the press point that MoveNode uses for a fixed check box.
            if (catcher == MouseButtons.Left)
                ptPressed = ptMouse;
        }

        private void AdjustCursorPosition(PointF pt)
        {
            m_supervisor.MouseTraced = false;
            Cursor.Position = m_form.PointToScreen(Point.Round(pt));
            m_supervisor.MouseTraced = true;
        }

        public override void DefineCover()
        {
            CoverNode[] nodes = new CoverNode[6];
            Auxi_Common.Nodes_Rectangle_TransparentAround(nodes, m_rcLimit);
            nodes[Node_Square] = new CoverNode(Node_Square, Auxi_Geometry.Rectangle_Corners(MainElementArea));
            nodes[Node_Text] = new CoverNode(Node_Text, Auxi_Geometry.Rectangle_Corners(rcText));
            cover = new Cover(nodes);
            if (!Movable)
                cover.SetCursor(NodeShape.Polygon, Cursors.NoMove2D);
            if (TransparentForMover)
                cover.SetBehaviour(Behaviour.Transparent);
        }

        public override void Move(int dx, int dy)
        {
            m_ptLT.X += dx;
            m_ptLT.Y += dy;
            rcText.X += dx;
            rcText.Y += dy;
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left) return false;
            if (Movable)
            {
                Move(dx, dy);
                return true;
            }
            // A fixed check box keeps the cursor at the press point.
            AdjustCursorPosition(ptPressed);
            return false;
        }

        #endregion

        #region Registry

        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                // Keep this order: FromRegistry reads by index.
                regkey.SetValue(nameMain + strAdd, new string[] {
                    m_version.ToString(),                                               // 0
                    m_ptLT.X.ToString(), m_ptLT.Y.ToString(),                           // 1-2
                    m_text,                                                             // 3
                    m_font.Name, m_font.SizeInPoints.ToString(), ((int)m_font.Style).ToString(),    // 4-6
                    m_color.A.ToString(), m_color.R.ToString(), m_color.G.ToString(), m_color.B.ToString(), // 7-10
                    ((int)m_sideText).ToString(), ((int)m_alignParts).ToString(),      // 11-12
                    ((int)m_alignText).ToString(), m_space.ToString(),                  // 13-14
                    m_rcLimit.Left.ToString(), m_rcLimit.Top.ToString(),
                    m_rcLimit.Width.ToString(), m_rcLimit.Height.ToString(),            // 15-18
                    m_bChecked.ToString(), m_bEnabled.ToString(),                       // 19-20
                    Movable.ToString(), Visible.ToString(), TransparentForMover.ToString() }, // 21-23
                    RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static CheckBox_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            return FromRegistry_By(frm, mvr, regkey, strAdd, (pt, txt, fnt) => new CheckBox_Uni(frm, mvr, pt, txt, fnt));
        }

        /// <summary>
        /// Restores a check box made by create (of this class or a derived one) from its point, text and font; null on any failure.
        /// </summary>
        protected static T FromRegistry_By<T>(Form frm, Mover mvr, RegistryKey regkey, string strAdd,
            Func<PointF, string, Font, T> create) where T : CheckBox_Uni
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(nameMain + strAdd);
                if (frm == null || mvr == null || strs == null || strs.Length != 24 || Convert.ToInt32(strs[0]) != 823)
                    return null;

                T chbox = create(Auxi_Convert.ToPointF(strs, 1), strs[3], Auxi_Convert.ToFont(strs, 4));
                chbox.Color = Auxi_Convert.ToColor(strs, 7);
                chbox.SetTextPosition((Side)Convert.ToInt32(strs[11]), (SideAlignment)Convert.ToInt32(strs[12]));
                chbox.TextAlignment = (StringAlignment)Convert.ToInt32(strs[13]);
                chbox.Space = Convert.ToInt32(strs[14]);
                chbox.AreaOfLimit = Auxi_Convert.ToRectangleF(strs, 15);
                chbox.Checked = Convert.ToBoolean(strs[19]);
                chbox.Enabled = Convert.ToBoolean(strs[20]);
                chbox.Movable = Convert.ToBoolean(strs[21]);
                chbox.Visible = Convert.ToBoolean(strs[22]);
                chbox.TransparentForMover = Convert.ToBoolean(strs[23]);
                return chbox;
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}

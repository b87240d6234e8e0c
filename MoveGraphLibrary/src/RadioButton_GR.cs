/*
 * Provides a radio-button-like graphical object: a circle with an optional inner dot plus a text
 * label placed on one side of it, drawn with GDI+ and made draggable through a Mover. Layout is
 * kept in two pieces of state, the circle centre and the text rectangle rcText; CalcTextArea
 * derives rcText from the centre, side, alignment and font, and DefineCover then builds the
 * three-node cover (circle, text, gap) from both. Any property that changes size or placement
 * recomputes rcText first and the cover second, in that order. Mouse handling records the press
 * point in Press and uses it in MoveNode to pin or steer the cursor, and the object can be saved
 * to and restored from the registry or a binary stream.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Type of the button decides how it moves. With Light, the whole object is dragged freely.
    /// With any other type, it moves only vertically.
    /// </summary>
    public class RadioButton_GR : GraphicalObject
    {
        #region Data

        /// <summary>
        /// Written first by both IntoRegistry and IntoFile. The readers use it to pick which
        /// trailing fields to expect.
        /// </summary>
        private int m_version = 823;	// 8.2.3

        private Form m_form;
        private TabPage m_tabpage;
        private Mover m_supervisor;
        private RadioButtonType m_typeBtn;
        /// <summary>
        /// Centre of the outer circle. Move shifts it together with rcText, so the label keeps its
        /// place relative to the circle.
        /// </summary>
        private PointF m_ptCenter;
        private Side m_sideText;
        private SideAlignment m_alignParts;
        private string m_text;
        private Font m_font;
        private Color m_color;
        private StringAlignment m_alignText;
        /// <summary>
        /// When true, Draw paints the inner dot of radius rSmall inside the outer circle.
        /// </summary>
        private bool m_bSwitched;
        private bool m_bEnabled = true;

        /// <summary>
        /// Radii are static, so every button shares the same circle size. rBig also sets the
        /// default label gap and the extent of the gap node in DefineCover.
        /// </summary>
        private static float rBig = 8.0f;
        private static float rSmall = 5.0f;

        private Pen penBorder = new Pen(Color.Blue);
        private Color clrBig = Color.White;
        private Color clrSmall = Color.Green;

        /// <summary>
        /// Bounding rectangle of the label in client coordinates. CalcTextArea recalculates it, and
        /// Move shifts it.
        /// </summary>
        private RectangleF rcText;

        /// <summary>
        /// Translucent light gray that is painted over the outer circle when the button is
        /// disabled.
        /// </summary>
        private SolidBrush brushVeil = new SolidBrush(Auxi_Colours.TransparentColor(Color.LightGray, 0.35));
        /// <summary>
        /// Mouse point captured in Press. MoveNode returns the cursor here when a drag must not
        /// move the object.
        /// </summary>
        private Point ptPressed;

        /// <summary>
        /// Indices of the cover nodes that DefineCover creates, and the node numbers that MoveNode
        /// receives.
        /// </summary>
        public static int Node_Circle = 0;
        public static int Node_Text = 1;
        public static int Node_Gap = 2;

        #endregion	//	Data

        #region Constructors

        /// <summary>
        /// Main constructor. The others chain to it and fill in the form's font and fore colour,
        /// text on the east side, or centred alignment. A null or empty caption becomes
        /// "Undefined". The label rectangle is laid out straight away.
        /// </summary>
        public RadioButton_GR(
            Form frm, Mover mvr,
            PointF ptC, string txt,
            Font fnt, Color clr,
            Side sideOfText, SideAlignment alignCircleText)
        {
            m_form = frm;
            m_supervisor = mvr;
            m_ptCenter = ptC;
            m_sideText = sideOfText;
            m_alignParts = alignCircleText;

            m_text = CheckedText(txt);

            m_font = fnt;
            m_color = clr;

            CalcTextArea();
        }
        public RadioButton_GR(
            Form frm, Mover mvr,
            PointF ptC, string txt,
            Font fnt, Color clr,
            Side sideOfText) : this(frm, mvr, ptC, txt, fnt, clr, sideOfText, SideAlignment.Center)
        {
        }
        public RadioButton_GR(
            Form frm, Mover mvr,
            PointF ptC, string txt,
            Font fnt, Color clr) : this(frm, mvr, ptC, txt, fnt, clr, Side.E, SideAlignment.Center)
        {
        }
        public RadioButton_GR(
            Form frm, Mover mvr,
            PointF ptC, string txt,
            Font fnt) : this(frm, mvr, ptC, txt, fnt, frm.ForeColor)
        {
        }
        public RadioButton_GR(
            Form frm, Mover mvr,
            PointF ptC, string txt,
            Color clr) : this(frm, mvr, ptC, txt, frm.Font, clr)
        {
        }
        public RadioButton_GR(
            Form frm, Mover mvr,
            PointF ptC, string txt) : this(frm, mvr, ptC, txt, frm.Font, frm.ForeColor)
        {
        }

        /// <summary>
        /// Makes sure the object never holds an empty caption, because an empty string would
        /// measure to a zero-size label rectangle.
        /// </summary>
        static string CheckedText(string txt)
        {
            return (string.IsNullOrEmpty(txt)) ? "Undefined" : txt;
        }

        #endregion	//	Constructors

        #region PhysicProperties

        public TabPage TabPage
        {
            get { return m_tabpage; }
            set { m_tabpage = value; }
        }
        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }
        /// <summary>
        /// Gap between the circle and its label: half of rBig (4) when the text is east or west,
        /// and 1 when it is north or south.
        /// </summary>
        public static float DefaultSpace(Side side_text)
        {
            float gap_def = (side_text == Side.E || side_text == Side.W) ? rBig / 2 : 1.0f;
            return gap_def;
        }

        /// <summary>
        /// Measures the caption with the form's graphics, then places a rectangle of that size next
        /// to the circle's bounding square, on m_sideText, aligned by m_alignParts and separated by
        /// DefaultSpace.
        /// </summary>
        private void CalcTextArea()
        {
            SizeF size = Auxi_Geometry.String_Measure(m_form, m_text, m_font);

            rcText = Auxi_Geometry.RectangleToRectangle(RectAroundCircle, m_sideText, m_alignParts, DefaultSpace(m_sideText), size);
        }
        /// <summary>
        /// Recalculates the label rectangle before rebuilding the cover, because DefineCover reads
        /// rcText.
        /// </summary>
        public void SetTextPosition(Side sideNew, SideAlignment alignNew)
        {
            m_sideText = sideNew;
            m_alignParts = alignNew;

            CalcTextArea();

            DefineCover();
        }

        /// <summary>
        /// Square of side 2 * rBig that is centred on the circle. It serves as the anchor for
        /// placing the label.
        /// </summary>
        private RectangleF RectAroundCircle
        {
            get { return RectangleF.FromLTRB(m_ptCenter.X - rBig, m_ptCenter.Y - rBig, m_ptCenter.X + rBig, m_ptCenter.Y + rBig); }
        }
        public RadioButtonType ButtonType
        {
            get { return m_typeBtn; }
            // A Light button always has its label to the east and centred, whatever side was set
            // before.
            set
            {
                m_typeBtn = value;

                if (m_typeBtn == RadioButtonType.Light)
                    SetTextPosition(Side.E, SideAlignment.Center);

                DefineCover();
            }
        }
        public static float Radius_Big
        {
            get { return rBig; }
        }
        public PointF CircleCenter
        {
            get { return m_ptCenter; }
            // Converted into a Move by whole pixels, so a fractional offset is truncated. Moving
            // the centre X from 10.0 to 15.7 shifts it by 5.
            set { Move((int)(value.X - m_ptCenter.X), (int)(value.Y - m_ptCenter.Y)); }
        }
        /// <summary>
        /// Union of the circle's square and the label rectangle. The Left, Right, Top, Bottom,
        /// Width and Height properties below are all read from it.
        /// </summary>
        public RectangleF RectAround
        {
            get
            {
                RectangleF rectFull;

                rectFull = RectangleF.Union(RectAroundCircle, rcText);

                return rectFull;
            }
        }
        public float Left
        {
            get { return RectAround.Left; }
        }
        public float Right
        {
            get { return RectAround.Right; }
        }
        public float Top
        {
            get { return RectAround.Top; }
        }
        public float Bottom
        {
            get { return RectAround.Bottom; }
        }
        public float Height
        {
            get { return RectAround.Height; }
        }
        public float Width
        {
            get { return RectAround.Width; }
        }
        public Side TextSide
        {
            get { return m_sideText; }
        }
        public SideAlignment PartsAlignment
        {
            get { return m_alignParts; }
        }
        public Side CircleSide
        {
            get { return Auxi_Common.OppositeSide(m_sideText); }
        }
        /// <summary>
        /// Combines the circle side and the alignment into a single index as 3 * side + alignment.
        /// For example, side value 2 with alignment value 1 gives 7.
        /// </summary>
        public int CirclePosition
        {
            get { return (int)(3 * (int)CircleSide + (int)m_alignParts); }
        }
        public StringAlignment TextAlignment
        {
            get { return m_alignText; }
            set { m_alignText = value; }
        }
        public Font Font
        {
            get { return m_font; }
            set
            {
                m_font = value;

                CalcTextArea();

                DefineCover();
            }
        }
        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }
        public string Text
        {
            get { return m_text; }
            // A null or empty value is ignored, so the caption stays non-empty, as CheckedText
            // also guarantees at construction.
            set
            {
                if (string.IsNullOrEmpty(value)) return;

                m_text = value;

                CalcTextArea();

                DefineCover();
            }
        }
        public bool MultipleLinesText
        {
            get { return Auxi_Common.TextOfMultipleLines(m_text); }
        }
        public bool Switched
        {
            get { return m_bSwitched; }
            set { m_bSwitched = value; }
        }

        #endregion	//	PhysicProperties

        #region Viewport

        /// <summary>
        /// Painting order is the white disc, then its border, then the dot if switched. When
        /// disabled, the veil is painted over the circle and the text colour is lightened. The
        /// label is drawn from the top-left corner of rcText.
        /// </summary>
        public void Draw(Graphics grfx)
        {
            // circle
            Auxi_Drawing.FillCircle(grfx, m_ptCenter, rBig, clrBig);
            Auxi_Drawing.Circle(grfx, m_ptCenter, rBig, penBorder);

            // inner circle
            if (m_bSwitched)
                Auxi_Drawing.FillCircle(grfx, m_ptCenter, rSmall, clrSmall);

            // text
            Color clrT = m_color;
            if (!Enabled)
            {
                Auxi_Drawing.FillCircle(grfx, m_ptCenter, rBig, brushVeil);

                clrT = ControlPaint.LightLight(m_color);
            }
            Auxi_Drawing.Text(grfx, m_text, m_font, 0.0, clrT, rcText.Location, TextBasis.NW, m_alignText);
        }

        #endregion	//	Viewport

        /// <summary>
        /// Adds the object only when it is visible and iPos lies in 0..Count. An index equal to
        /// Count appends it at the end.
        /// </summary>
        public void IntoMover(Mover mv, int iPos)
        {
            if (Visible && 0 <= iPos && iPos <= mv.Count)
                mv.Insert(iPos, this);
        }

        #region MouseScreen

        /// <summary>
        /// Only a left-button press records the press point. Other buttons leave ptPressed
        /// unchanged.
        /// </summary>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
            if (catcher == MouseButtons.Left)
                Press(ptMouse, iNode);
        }
        public void Press(Point ptMouse, int iNode)
        {
            ptPressed = ptMouse;
        }
        /// <summary>
        /// Records the press point as if node 1 (the text node) had been hit. The node number is
        /// not used by Press.
        /// </summary>
        public void Pressed(Point ptMouse)
        {
            Press(ptMouse, 1);
        }

        /// <summary>
        /// Moves the screen cursor to a client point of the tab page if one is set, otherwise of
        /// the form. Mouse tracing in the Mover is switched off around the jump and switched back
        /// on afterwards.
        /// </summary>
        private void AdjustCursorPosition(PointF pt)
        {
            m_supervisor.MouseTraced = false;

            if (m_tabpage != null)
                Cursor.Position = m_tabpage.PointToScreen(Point.Round(pt));
            else
                Cursor.Position = m_form.PointToScreen(Point.Round(pt));

            m_supervisor.MouseTraced = true;
        }

        #endregion	//	MouseScreen

        #region AbstractCover

        /// <summary>
        /// Builds three nodes: the circle, the label rectangle, and a four-point gap polygon that
        /// joins the circle's vertical (or horizontal) centre line to the near edge of the label.
        /// The polygon spans whichever is smaller, the circle diameter or the label height (or
        /// width). With rBig 8 and a label 13 high, it narrows from 16 to 13. With a label 20 high,
        /// it stays a rectangle 16 high.
        /// </summary>
        public override void DefineCover()
        {
            float dbl_rad;

            dbl_rad = 2 * rBig;

            PointF[] pts = new PointF[4];
            CoverNode[] nodes = new CoverNode[3];

            nodes[Node_Circle] = new CoverNode(Node_Circle, m_ptCenter, rBig);
            // Light buttons show a hand cursor over the text and gap, and the gap follows the side
            // the label is on.
            if (m_typeBtn == RadioButtonType.Light)
            {
                nodes[Node_Text] = new CoverNode(Node_Text, rcText, Cursors.Hand);

                switch (m_sideText)
                {
                    case Side.E:
                        pts[0] = new PointF(m_ptCenter.X, m_ptCenter.Y - rBig);
                        pts[3] = new PointF(m_ptCenter.X, m_ptCenter.Y + rBig);
                        if (dbl_rad > rcText.Height)
                        {
                            pts[1] = new PointF(rcText.Left, rcText.Top);
                            pts[2] = new PointF(rcText.Left, rcText.Bottom);
                        }
                        else
                        {
                            pts[1] = new PointF(rcText.Left, m_ptCenter.Y - rBig);
                            pts[2] = new PointF(rcText.Left, m_ptCenter.Y + rBig);
                        }
                        break;

                    case Side.W:
                        pts[1] = new PointF(m_ptCenter.X, m_ptCenter.Y - rBig);
                        pts[2] = new PointF(m_ptCenter.X, m_ptCenter.Y + rBig);
                        if (dbl_rad > rcText.Height)
                        {
                            pts[0] = new PointF(rcText.Right, rcText.Top);
                            pts[3] = new PointF(rcText.Right, rcText.Bottom);
                        }
                        else
                        {
                            pts[0] = new PointF(rcText.Right, m_ptCenter.Y - rBig);
                            pts[3] = new PointF(rcText.Right, m_ptCenter.Y + rBig);
                        }
                        break;

                    case Side.S:
                        pts[0] = new PointF(m_ptCenter.X - rBig, m_ptCenter.Y);
                        pts[1] = new PointF(m_ptCenter.X + rBig, m_ptCenter.Y);
                        if (dbl_rad > rcText.Width)
                        {
                            pts[2] = new PointF(rcText.Right, rcText.Top);
                            pts[3] = new PointF(rcText.Left, rcText.Top);
                        }
                        else
                        {
                            pts[2] = new PointF(m_ptCenter.X + rBig, rcText.Top);
                            pts[3] = new PointF(m_ptCenter.X - rBig, rcText.Top);
                        }
                        break;

                    case Side.N:
                        pts[2] = new PointF(m_ptCenter.X + rBig, m_ptCenter.Y);
                        pts[3] = new PointF(m_ptCenter.X - rBig, m_ptCenter.Y);
                        if (dbl_rad > rcText.Width)
                        {
                            pts[0] = new PointF(rcText.Left, rcText.Bottom);
                            pts[1] = new PointF(rcText.Right, rcText.Bottom);
                        }
                        else
                        {
                            pts[0] = new PointF(m_ptCenter.X - rBig, rcText.Bottom);
                            pts[1] = new PointF(m_ptCenter.X + rBig, rcText.Bottom);
                        }
                        break;
                }

                nodes[Node_Gap] = new CoverNode(Node_Gap, pts, Cursors.Hand);
            }
            else
            {
                // Other button types show a vertical-resize cursor, and the gap is always built as
                // if the label were to the east.
                nodes[Node_Text] = new CoverNode(Node_Text, rcText, Cursors.SizeNS);

                pts[0] = new PointF(m_ptCenter.X, m_ptCenter.Y - rBig);
                pts[3] = new PointF(m_ptCenter.X, m_ptCenter.Y + rBig);
                if (dbl_rad > rcText.Height)
                {
                    pts[1] = new PointF(rcText.Left, rcText.Top);
                    pts[2] = new PointF(rcText.Left, rcText.Bottom);
                }
                else
                {
                    pts[1] = new PointF(rcText.Left, m_ptCenter.Y - rBig);
                    pts[2] = new PointF(rcText.Left, m_ptCenter.Y + rBig);
                }

                nodes[Node_Gap] = new CoverNode(Node_Gap, pts, Cursors.SizeNS);
            }

            // When the object is not movable, the text and gap nodes show a no-move cursor. The
            // circle node keeps its default cursor.
            if (!Movable)
            {
                nodes[Node_Text].Cursor = Cursors.NoMove2D;
                nodes[Node_Gap].Cursor = Cursors.NoMove2D;
            }

            cover = new Cover(nodes);

            // When transparent for the mover, the nodes shaped as polygons are set to transparent
            // behaviour.
            if (TransparentForMover)
                cover.SetBehaviour(NodeShape.Polygon, Behaviour.Transparent);
        }

        /// <summary>
        /// Shifts the centre and the label together. The cover is not rebuilt here.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            m_ptCenter.X += dx;
            m_ptCenter.Y += dy;
            rcText.X += dx;
            rcText.Y += dy;
        }
        /// <summary>
        /// Grabbing the circle never moves the object: the cursor is snapped back to the press
        /// point. On the text or gap, a Light button moves freely. Other types move only by dy, and
        /// the cursor is held at the press X. A locked object snaps the cursor back and reports no
        /// move.
        /// </summary>
        public override bool MoveNode(int iNode, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            bool bMoved = false;

            if (catcher == MouseButtons.Left)
            {
                if (iNode == Node_Circle)
                    AdjustCursorPosition(ptPressed);
                else
                {
                    if (Movable)
                    {
                        if (m_typeBtn == RadioButtonType.Light)
                            Move(dx, dy);
                        else
                        {
                            Move(0, dy);
                            AdjustCursorPosition(new Point(ptPressed.X, ptM.Y));
                        }

                        bMoved = true;
                    }
                    else
                    {
                        AdjustCursorPosition(ptPressed);
                        bMoved = false;
                    }
                }
            }

            return bMoved;
        }

        #endregion	//	AbstractCover

        #region Files

        /// <summary>
        /// Stores eighteen strings in a fixed order that FromRegistry reads back by index. Any
        /// error is swallowed and nothing is written.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                regkey.SetValue(name, new string[]	// keep this order!!! 8.2.3
				{
					m_version.ToString(),					// 0
					m_ptCenter.X.ToString(),				// 1
					m_ptCenter.Y.ToString(),				// 2
					m_text,									// 3
					m_font.Name.ToString(),					// 4
					m_font.SizeInPoints.ToString(),			// 5
					((int)m_font.Style).ToString(),			// 6
					m_color.A.ToString(),					// 7
					m_color.R.ToString(),					// 8
					m_color.G.ToString(),					// 9
					m_color.B.ToString(),					// 10 
					((int)m_sideText).ToString(),			// 11		
					((int)m_alignParts).ToString(),			// 12		
					((int)m_typeBtn).ToString(),			// 13		
					((int)m_alignText).ToString(),			// 14
					m_bEnabled.ToString(),					// 15
					Movable.ToString(),						// 16
					TransparentForMover.ToString()			// 17
				}, RegistryValueKind.MultiString);
            }
            catch
            {
                return;
            }
        }
        /// <summary>
        /// Returns null when the form, the mover or the stored value is missing, or when any parse
        /// fails.
        /// </summary>
        public static RadioButton_GR FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name)
        {
            try
            {
                string[] entries = (string[])regkey.GetValue(name);

                if (frm == null || mvr == null || entries == null) return null;

                RadioButton_GR rb = null;

                // A button is built only from at least 17 entries whose version is 703 or later.
                // Otherwise rb stays null.
                if (entries.Length >= 17)
                {
                    int version = Convert.ToInt32(entries[0]);
                    if (version >= 703)
                    {
                        rb = new RadioButton_GR(frm, mvr,
                                            Auxi_Convert.ToPointF(entries, 1),
                                            entries[3], Auxi_Convert.ToFont(entries, 4), Auxi_Convert.ToColor(entries, 7),
                                            (Side)Convert.ToInt32(entries[11]),
                                            (SideAlignment)Convert.ToInt32(entries[12]));
                    }

                }

                if (rb != null)
                {
                    rb.ButtonType = (RadioButtonType)Convert.ToInt32(entries[13]);

                    // The trailing fields are applied only for exactly 17 entries at version 703,
                    // or 18 entries at version 823. Any other layout keeps the default settings,
                    // apart from the button type.
                    if (entries.Length == 17 && Convert.ToInt32(entries[0]) == 703)
                    {
                        rb.Enabled = Convert.ToBoolean(entries[14]);
                        rb.Movable = Convert.ToBoolean(entries[15]);
                        rb.TransparentForMover = Convert.ToBoolean(entries[16]);
                    }
                    else if (entries.Length == 18 && Convert.ToInt32(entries[0]) == 823)
                    {
                        rb.TextAlignment = (StringAlignment)Convert.ToInt32(entries[14]);
                        rb.Enabled = Convert.ToBoolean(entries[15]);
                        rb.Movable = Convert.ToBoolean(entries[16]);
                        rb.TransparentForMover = Convert.ToBoolean(entries[17]);
                    }
                }

                return rb;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the fields in the order that FromFile reads them. An exception stops the write
        /// silently and can leave a partial record.
        /// </summary>
        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                bw.Write(m_version);

                Auxi_IO.Write_PointF(bw, m_ptCenter);
                bw.Write(m_text);
                Auxi_IO.Write_Font(bw, m_font);
                Auxi_IO.Write_Color(bw, m_color);
                bw.Write((int)m_sideText);
                bw.Write((int)m_alignParts);
                bw.Write((int)m_typeBtn);
                bw.Write((int)m_alignText);
                bw.Write(m_bEnabled);
                bw.Write(Movable);
                bw.Write(TransparentForMover);
            }
            catch
            {
                return;
            }
        }
        /// <summary>
        /// Reads the version first and returns null for versions before 703. Text alignment is
        /// present in the stream only for version 823, so it is read only then.
        /// </summary>
        public static RadioButton_GR FromFile(Form frm, Mover mvr, BinaryReader br)
        {
            try
            {
                int version = br.ReadInt32();
                if (frm == null || mvr == null || version < 703) return null;

                RadioButton_GR rb = null;

                rb = new RadioButton_GR(frm, mvr,
                                    Auxi_IO.Read_PointF(br),
                                    br.ReadString(), Auxi_IO.Read_Font(br), Auxi_IO.Read_Color(br),
                                    (Side)br.ReadInt32(), (SideAlignment)br.ReadInt32());
                if (rb != null)
                {
                    rb.ButtonType =(RadioButtonType)br.ReadInt32();
                    if (version == 823)
                       rb.TextAlignment = (StringAlignment)br.ReadInt32();
                    rb.Enabled = br.ReadBoolean();
                    rb.Movable = br.ReadBoolean();
                    rb.TransparentForMover = br.ReadBoolean();
                }

                return rb;
            }
            catch
            {
                return null;
            }
        }

        #endregion	//	Files
    }
}

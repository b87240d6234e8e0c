/*
 * Draws a list box by hand on a form and lets a Mover move it, resize it and scroll it with the
 * mouse. The corners in ptsCorner define the visible box. m_rcText holds the full column of
 * strings, which may be taller than the box and is scrolled by shifting its Y, and m_rcSlider
 * shows that position. SliderArea_byText and TextArea_bySlider map each position onto the other,
 * and size, font or text changes recompute these places before DefineCover rebuilds the sensitive
 * nodes. Press must come before MoveNode in a drag, because it stores the segment, offsets and
 * rectangle that MoveNode clamps against; the state round-trips through the registry or a binary
 * stream, with an optional attached comment.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Drawing.Drawing2D;

namespace MoveGraphLibrary {
    public class ListBox_GR : GraphicalObject {
        /// <summary>
        /// The narrowest box is two vertical scroll bar widths; the constructor and the range built
        /// in Press both use this and minHeight as lower limits.
        /// </summary>
        static float minWidth = SystemInformation.VerticalScrollBarWidth * 2;
        static float minHeight = 22;
        private Form m_form;
        private TabPage m_tabpage;
        private Mover m_supervisor;
        /// <summary>
        /// Corner order is left-top, right-top, right-bottom, left-bottom. Left, Top, Right and
        /// Bottom read entries 0, 1 and 3, so every resize also updates the two neighbours of a
        /// moved corner to keep the shape a rectangle.
        /// </summary>
        private PointF[] ptsCorner;
        private float wSlider = 8;
        private float minSliderHeight = 16;
        /// <summary>
        /// Upper limit on width in every resize, and on height unless MaximumHeightLimit is
        /// Optimal.
        /// </summary>
        private float maxSize = 4000;
        private Resizing m_resize;
        /// <summary>
        /// Spans all strings at full height; while the text is taller than the box, its Y stays
        /// between Bottom - m_hText and Top, and drawing clips it to the box.
        /// </summary>
        private RectangleF m_rcText;
        private RectangleF m_rcSlider;
        private List<string> m_strs = new List<string>();
        private int m_iSel;
        private Font m_font;
        /// <summary>
        /// Always m_hString times the item count, and 0 with no items.
        /// </summary>
        private float m_hText;
        private float m_hString;
        private SolidBrush m_brushSlider;
        private SolidBrush brushBack = new SolidBrush(SystemColors.Menu);
        private SolidBrush brushBackSelected = new SolidBrush(SystemColors.MenuHighlight);
        private SolidBrush m_brushVeil = new SolidBrush(Auxi_Colours.TransparentColor(Color.LightGray, 0.35));
        private Comment_ToRectangle m_cmnt;
        private bool m_bEnabled = true;
        /// <summary>
        /// Zero when the whole text fits and no scrolling is needed.
        /// </summary>
        private float hSlider;
        /// <summary>
        /// ptEndIn and ptEndOut are the ends of the segment the cursor is held to during a slider
        /// or border drag; ptFixed is where the body was pressed.
        /// </summary>
        private PointF ptEndIn, ptEndOut, ptFixed;
        /// <summary>
        /// Offset of the grab point below the slider top, kept constant through a slider drag so
        /// the slider does not jump under the cursor.
        /// </summary>
        private float dyFromSliderTop;
        /// <summary>
        /// Filled by Rectangle_BorderPress for corner drags; MoveNode lets a corner follow the
        /// mouse freely only inside it.
        /// </summary>
        private RectangleF rcForPressedMouse;
        
        public ListBox_GR(Form frm, Mover mvr, RectangleF rc, string[] txt, Font fnt, int iSel) {
            m_form = frm;
            m_supervisor = mvr;
            // A null font falls back to the form's font, so m_font is never null after
            // construction.
            if (fnt == null) m_font = m_form.Font;
            else m_font = fnt;
            // Every row gets the height of one sample string in this font, so row positions are
            // simple multiples of m_hString.
            m_hString = Auxi_Geometry.String_Measure(m_form, "ABW", m_font).Height;
            // Sizes below the minimum are raised, keeping the left-top point: a 10 by 10 request
            // becomes two scroll bar widths by 22.
            float w = Math.Max(minWidth, rc.Width);
            float h = Math.Max(minHeight, rc.Height);
            float xl = rc.Left;
            float xr = xl + w;
            float yt = rc.Top;
            float yb = yt + h;
            ptsCorner = Auxi_Geometry.Rectangle_Corners(xl, yt, xr, yb);
            // A null array gives an empty list. Each string is trimmed and blank ones are dropped,
            // so the item count can be lower than txt.Length.
            if (txt != null) {
                for (int i=0; i<txt.Length; i++) {
                    string strTrimmed = txt[i].Trim();
                    if (!String.IsNullOrEmpty(strTrimmed)) m_strs.Add(strTrimmed);
                }
            }
            // Clamped into -1..Count-1: with 3 items, 7 becomes 2 and -5 becomes -1; with no items
            // the result is always -1.
            m_iSel = Math.Min(Math.Max(-1, iSel), m_strs.Count - 1);
            m_hText = m_hString * m_strs.Count;
            // The text starts with its first item at the box top, so the slider starts at its top
            // position.
            m_rcText = new RectangleF(Left, Top, Width, m_hText);
            SliderArea_byText();
            m_bEnabled = true;
            m_resize = Resizing.Any;
            m_brushSlider = new SolidBrush(Color.LightSkyBlue);
        }

        /// <summary>
        /// The remaining constructors forward; the list overloads pass an array copy, and a null
        /// list stays null.
        /// </summary>
        public ListBox_GR(Form frm, Mover mvr, RectangleF rc, string[] txt, int iSel) : 
            this(frm, mvr, rc, txt, frm.Font, iSel) { }
        public ListBox_GR(Form frm, Mover mvr, RectangleF rc, List<string> txt, Font fnt, int iSel) : 
            this(frm, mvr, rc, (txt == null) ? null : txt.ToArray(), fnt, iSel) { }
        public ListBox_GR(Form frm, Mover mvr, RectangleF rc, List<string> txt, int iSel) : 
            this(frm, mvr, rc, txt, frm.Font, iSel) { }
        //end constructor
        
        public Form ParentForm { get { return m_form; } }
        public Mover Supervisor { get { return m_supervisor; } }
        public TabPage TabPage { get { return m_tabpage; } set { m_tabpage = value; } }

        /// <summary>
        /// Places the slider from the current text position. Its height is the visible fraction of
        /// the box: Height 100 with m_hText 400 gives 25; Height 40 gives 4, raised to
        /// minSliderHeight 16.
        /// </summary>
        private void SliderArea_byText() {
            if (m_hText > Height) {
                double coef = Height / m_hText;
                hSlider = Math.Max(minSliderHeight, (float)(Height * coef));
                // The text range runs from its lowest Y up to Top while the slider range runs from
                // Top down, so the slider takes the complementary coefficient.
                float yt_for_text = Bottom - m_hText;
                float yb_for_text = Top;
                double coef_text = Auxi_Geometry.CoefficientByCoor(yt_for_text,
                                                                   yb_for_text,
                                                                   m_rcText.Y);
                double coef_slider = 1.0 - coef_text;
                float yt_slider = Top;
                float yb_slider = Bottom - hSlider;
                float y_slider = Auxi_Geometry.CoorByCoefficient(yt_slider,
                                                                 yb_slider,
                                                                 coef_slider);
                m_rcSlider = new RectangleF(Right - wSlider, y_slider,
                                            wSlider, hSlider);
            } else {
                hSlider = 0;
                m_rcSlider = new RectangleF(Right - wSlider, Top, wSlider, 0f);
            }
        }

        /// <summary>
        /// Inverse of SliderArea_byText: reads the slider's place in its travel and moves the text
        /// to the matching place in its own reversed range.
        /// </summary>
        private void TextArea_bySlider() {
            if (m_hText > Height) {
                float yt_for_slider = Top;
                float yb_for_slider = Bottom - hSlider;
                double coef_slider = Auxi_Geometry.CoefficientByCoor(yt_for_slider,
                                                                     yb_for_slider,
                                                                     m_rcSlider.Y);
                double coef_text = 1.0 - coef_slider;
                float yt_text = Bottom - m_hText;
                float yb_text = Top;
                m_rcText.Y = Auxi_Geometry.CoorByCoefficient(yt_text,
                                                             yb_text,
                                                             coef_text);
            } else {
                // Text that fits always sits at the top, whatever the slider says.
                m_rcText.Y = Top;
            }
        }
        
        public bool Enabled { get { return m_bEnabled; } set { m_bEnabled = value; } }
        /// <summary>
        /// Movable is passed on to an attached comment, so both follow the same rule.
        /// </summary>
        public new bool Movable { get { return base.Movable; }
                                  set { base.Movable = value;
                                        if (CommentExist) m_cmnt.Movable = value;
                                      } }
        public new bool TransparentForMover { get { return base.TransparentForMover; }
                                              set { base.TransparentForMover = value;
                                                    if (CommentExist)
                                                    m_cmnt.TransparentForMover = value;
                                                   } }
        /// <summary>
        /// The setter moves by whole pixels, truncating: going from X 10.5 to 20 shifts by 9 and
        /// ends at 19.5.
        /// </summary>
        public PointF Location { get { return ptsCorner[0]; }
                                  set { Move((int)(value.X - ptsCorner[0].X), 
                                             (int)(value.Y - ptsCorner[0].Y)); } }
        public PointF[] Corners { get { return ptsCorner; } }
        /// <summary>
        /// Includes the comment, when one exists, so callers get the area the pair covers together.
        /// </summary>
        public RectangleF RectAround { get { RectangleF rcAround = MainElementArea;
                                             if (CommentExist) rcAround = RectangleF.Union(rcAround, m_cmnt.RectAround);
                                             return rcAround; } }
        public RectangleF MainElementArea { get { return RectangleF.FromLTRB(Left, Top, Right, Bottom); } }
        public float Left { get { return ptsCorner[0].X; } }
        public float Right { get { return ptsCorner[1].X; } }
        public float Top { get { return ptsCorner[0].Y; } }
        public float Bottom { get { return ptsCorner[3].Y; } }
        public float Width { get { return ptsCorner[1].X - ptsCorner[0].X; } }
        public float Height { get { return ptsCorner[3].Y - ptsCorner[0].Y; } }
        public static float MinimumHeight { get { return minHeight; } }
        public static float MinimumWidth { get { return minWidth; } }
        /// <summary>
        /// Sets the bottom so the box is exactly as tall as the text, resets scrolling and rebuilds
        /// slider, cover and comment link; with no items nothing changes.
        /// </summary>
        public void OptimalHeight() {
            if (m_strs.Count > 0) {
                m_rcText.Y = Top;
                ptsCorner[2].Y = ptsCorner[3].Y = ptsCorner[0].Y + m_hText;
                SliderArea_byText();
                DefineCover();
                InformComment();
            }
        }
        private ListMaxHeight maxheightType = ListMaxHeight.Unlimited;
        public ListMaxHeight MaximumHeightLimit { get { return maxheightType; }
                                                  set { maxheightType = value;
                                                        // Switching to Optimal only shrinks a box taller
                                                        // than its text; a shorter box is left as it is.
                                                        if (maxheightType == ListMaxHeight.Optimal) {
                                                            float h = Height;
                                                            if (h > m_hText) OptimalHeight();
                                                        }
                                                       } }
        public static float Comment_DefaultSpace(Side side_cmnt) { 
            // Comments on the east and north sides get a 4-pixel gap by default; the other sides
            // get none.
            float s = (side_cmnt == Side.E || side_cmnt == Side.N) ? 4 : 0;
            return s; }
        public bool CommentExist { get { return m_cmnt != null; } }
        public Comment_ToRectangle Comment { get { return m_cmnt; }
                                             // A null value removes the comment; otherwise it is
                                             // tied to this box's area and ID.
                                             set { m_cmnt = value;
                                                   if (value != null) {
                                                       m_cmnt.ParentRect = MainElementArea;
                                                       m_cmnt.ParentID = ID;
                                                   }
                                                  } }
        public List<string> Items { get { return m_strs; }
                                    // The given list is used by reference, not copied; null clears
                                    // the current list instead of replacing it.
                                    set { if (value != null) m_strs = value;
                                          else m_strs.Clear();
                                          UpdateTextPlace();
                                        } }
        /// <summary>
        /// Recomputes the text height after the item list changes. With Top 100, Bottom 200, 10
        /// items of 20 the text is 200 tall; if its Y was -50 its bottom 150 leaves a gap, so Y
        /// becomes 0.
        /// </summary>
        public void UpdateTextPlace() {
            if (m_strs.Count > 0) {
                m_hText = m_hString * m_strs.Count;
                m_rcText.Height = m_hText;
                if (m_hText > Height) {
                    if (m_rcText.Bottom < Bottom) m_rcText.Y = Bottom - m_hText;
                } else m_rcText.Y = Top;
            } else {
                m_rcText.Y = Top;
                m_rcText.Height = 0;
                m_hText = 0;
            }
            SliderArea_byText(); DefineCover();
        }
        /// <summary>
        /// Replaces the strings only when at least two are given and the non-blank count equals the
        /// current count, so heights and slider need no update.
        /// </summary>
        public void ChangeText(string[] txt) {
            if ((txt != null) && (txt.Length >= 2)) {
                List<string> strTemp = new List<string>();
                for (int i=0; i<txt.Length; i++) {
                    string strTrimmed = txt[i].Trim();
                    if (!String.IsNullOrEmpty(strTrimmed)) strTemp.Add(strTrimmed);
                }
                if (m_strs.Count == strTemp.Count) m_strs = strTemp;
            }
        }
        /// <summary>
        /// Unlike the constructor, the new string is not trimmed; a null or empty string is
        /// ignored.
        /// </summary>
        public void ChangeString(int iPos, string str) {
            if ((0<=iPos) && (iPos<m_strs.Count)) {
                if (!String.IsNullOrEmpty(str)) {
                    m_strs.RemoveAt(iPos); m_strs.Insert(iPos, str);
                }
            }
        }
        /// <summary>
        /// An index outside the list is ignored.
        /// </summary>
        public void DeleteString(int iDel) {
            if ((0 <= iDel) && (iDel < m_strs.Count)) m_strs.RemoveAt(iDel);
        }
        /// <summary>
        /// Called after every geometry change so the comment keeps its position relative to the
        /// box.
        /// </summary>
        private void InformComment() { if (CommentExist) 
            m_cmnt.ParentRect = MainElementArea; }
        /// <summary>
        /// Places the comment at a point given as fractions of the box area.
        /// </summary>
        public void SetComment(double xcoef, double ycoef, TextBasis textbasis,
                               string txt, Font fnt, double ang_Deg, Color clr) {
            PointF ptLocation = Auxi_Geometry.LocationByCoefficients(MainElementArea, xcoef, ycoef);
            m_cmnt = new Comment_ToRectangle(m_form, m_supervisor, MainElementArea, ptLocation,
                                             textbasis, txt, fnt, ang_Deg, clr);
            m_cmnt.ParentID = ID;
        }
        public void SetComment(PointF pt, TextBasis textbasis, string txt, Font fnt,
                               double ang_Deg, Color clr) {
            m_cmnt = new Comment_ToRectangle(m_form, m_supervisor, MainElementArea, pt,
                                             textbasis, txt, fnt, ang_Deg, clr);
            m_cmnt.ParentID = ID;
        }
        /// <summary>
        /// Turns a side, an alignment along it and a gap into the comment's anchor point and text
        /// basis.
        /// </summary>
        public void SetComment(Side side, SideAlignment alignment, float space, string txt,
                               Font fnt, double ang_Deg, Color clr) {
            PointF ptLocation; TextBasis textbasis;
            Auxi_Convert.SideAlignmentIntoPointBase(MainElementArea, side, 
                                                    alignment, space, out ptLocation, out textbasis);
            m_cmnt = new Comment_ToRectangle(m_form, m_supervisor, MainElementArea, ptLocation,
                                             textbasis, txt, fnt, ang_Deg, clr);
            m_cmnt.ParentID = ID;
        }
        /// <summary>
        /// The shorter overloads fill in the list font, no rotation, the form's text colour and the
        /// default gap for the side.
        /// </summary>
        public void SetComment(Side side, SideAlignment alignment, float space, string txt) {
            SetComment(side, alignment, space, txt, m_font, 0, m_form.ForeColor);
        }
        public void SetComment(Side side, SideAlignment alignment, string txt, Font fnt) {
            SetComment(side, alignment, Comment_DefaultSpace(side), txt, fnt, 0, m_form.ForeColor);
        }
        public void SetComment(Side side, SideAlignment alignment, string txt) {
            SetComment(side, alignment, Comment_DefaultSpace(side), txt);
        }
        /// <summary>
        /// Without a side, the comment goes above the box, aligned to its left.
        /// </summary>
        public void SetComment(string txt, Font fnt, double ang_Deg, Color clr) {
            SetComment(Side.N, SideAlignment.Left, Comment_DefaultSpace(Side.N),
                       txt, fnt, ang_Deg, clr);
        }
        public void SetComment(string txt, Font fnt) {
            SetComment(txt, fnt, 0, m_form.ForeColor);
        }
        public void SetComment(string txt, Color clr) {
            SetComment(txt, m_font, 0, clr);
        }
        public void SetComment(string txt) {
            SetComment(txt, m_font);
        }
        public Font ListFont { get { return m_font; }
                               set{ if (value != null) {
                                        // Measures the new row height, keeping the old one to tell
                                        // whether rows got shorter.
                                        float hPrev = m_hString; m_font = value;
                                        m_hString = Auxi_Geometry.String_Measure(m_form, "ABW", m_font).Height;
                                        m_hText = m_hString * m_strs.Count;
                                        // With no items the text rectangle is reset to the top
                                        // with zero height.
                                        if (m_strs.Count > 0) {
                                            m_rcText.Height = m_hText;
                                            // Only shorter rows can leave a gap below the text or
                                            // make an Optimal box too tall, so only then are
                                            // height and text position corrected.
                                            if (m_hString < hPrev) {
                                                if (maxheightType == ListMaxHeight.Optimal) {
                                                    float h = Height;
                                                    if (h > m_hText) OptimalHeight();
                                                }
                                                if (m_hText <= Height) m_rcText.Y = Top;
                                                else m_rcText.Y = Math.Max(m_rcText.Y, Bottom - m_hText);
                                            }
                                        } else m_rcText = new RectangleF(Left, Top, Width, m_hText);
                                        SliderArea_byText(); DefineCover(); InformComment();
                                    }
                                   }
                             }
        /// <summary>
        /// Changes the list font and the comment's font together.
        /// </summary>
        public Font Font { get { return m_font; }
                           set { if (value != null) {
                                     ListFont = value;
                                     if (CommentExist) m_cmnt.Font = value;
                                     InformComment();
                                   }
                                 }
                         }
        /// <summary>
        /// Clamped into Bottom - m_hText..Top: Top 100, Bottom 200, text 400 gives -200..100, so
        /// 150 becomes 100 and -300 becomes -200. Text that fits is pinned to Top.
        /// </summary>
        public float TextTop { get { return m_rcText.Top; }
                               set { if (m_strs.Count > 0) {
                                         if (m_hText <= Height) m_rcText.Y = Top;
                                         else m_rcText.Y = Math.Min (Math.Max(Bottom-m_hText, value),
                                                                     Top);
                                         SliderArea_byText();
                                   }
                                 }
                         }
        public int SelectedIndex { get { return m_iSel; }
                                   // Anything outside 0..Count-1 clears the selection to -1.
                                   set { m_iSel = ((0 <= value) && (value < m_strs.Count)) ? value : -1; }
                             }
        public void SelectByPoint(Point ptMouse) {
            if (m_strs.Count > 0) {
                // Row from the offset below the text top: text top 100, row height 16, mouse Y 140
                // gives 40 / 16 = 2.5, so row 2; a row past the end clears the selection.
                int i = (int)((ptMouse.Y - m_rcText.Top) / m_hString);
                m_iSel = (i < m_strs.Count) ? i : -1;
            } else m_iSel = -1;
        }
        public void Draw(Graphics grfx) {
            // A hidden box or one hidden as a group member draws nothing, including its comment.
            if (Visible && VisibleAsMember) {
                grfx.FillRectangle(brushBack, MainElementArea);
                if (m_strs.Count > 0) {
                    // The clip is narrowed to the box and restored afterwards, so an outer clip
                    // (the limit area of ListBox_Uni) still holds.
                    Region rgnOuter = grfx.Clip;
                    // Everything drawn until the clip is restored is cut to the box, so
                    // scrolled-out rows stay invisible.
                    grfx.SetClip(MainElementArea, CombineMode.Intersect);
                    // The selection band is drawn before the text so the strings stay on top of
                    // it.
                    RectangleF rcSel = new RectangleF(Left, m_rcText.Top + m_iSel * m_hString,
                                                      Width, m_hString);
                    if (m_bEnabled) grfx.FillRectangle(brushBackSelected, rcSel);
                    else grfx.FillRectangle(Brushes.LightGray, rcSel);
                    
                    for (int i=0; i<m_strs.Count; i++) {
                        // Only an enabled box shows its selected row in highlight text colour.
                        Color clrText = ((i == m_iSel) && m_bEnabled) ? 
                                        SystemColors.HighlightText : SystemColors.MenuText;
                        Auxi_Drawing.Text(grfx, m_strs[i], m_font, 0, clrText, 
                                          new PointF(m_rcText.Left + 2, m_rcText.Top + i * m_hString), 
                                          TextBasis.NW);
                    }
                    grfx.Clip = rgnOuter;
                }
                // A half-transparent grey veil over a disabled box marks it as inactive but keeps
                // the items readable.
                if (!Enabled) grfx.FillRectangle(m_brushVeil, MainElementArea);
                grfx.DrawRectangle(Pens.DarkGray, Left, Top, Width, Height);
                // The slider is drawn only when the box is shorter than the text by more than
                // about a pixel, compared as whole numbers.
                if ((int)Height < (int)(m_hText - 1)) grfx.FillRectangle(m_brushSlider, m_rcSlider);
                if (CommentExist) m_cmnt.Draw(grfx);
            }
        }
        public void IntoMover(Mover mvr, int iPos) {
            if (Visible) {
                // Positions from 0 to the mover's count are accepted; anything else adds nothing.
                if ((iPos < 0) || (mvr.Count < iPos)) return;
                mvr.Insert(iPos, this);
                // Inserted at the same position after the box, so a visible comment ends up just
                // ahead of the box in the mover's list.
                if (CommentExist && m_cmnt.Visible) mvr.Insert(iPos, m_cmnt);
            }
        }
        public Resizing Resizing { get { return m_resize; }
                                   set { m_resize = value;
                                         DefineCover(); }}
        private void AdjustCursorPosition(PointF pt) {
            // Tracing is switched off while the cursor is moved by code and switched back on
            // afterwards; the point is mapped to screen through the tab page when one is set.
            m_supervisor.MouseTraced = false;
            if (m_tabpage != null) Cursor.Position = m_tabpage.PointToScreen(Point.Round(pt));
            else Cursor.Position = m_form.PointToScreen(Point.Round(pt));
            m_supervisor.MouseTraced = true;
        }
        public override void DefineCover() {
            // Border node widths depend on Resizing: with Any all borders are live, with WE or NS
            // only the matching shifts are non-zero.
            float shiftXleftS = (m_resize == Resizing.Any) ? 4 : 0;
            float shiftXrghtS = (m_resize == Resizing.Any || m_resize == Resizing.WE) ? 3 : 0;
            float shiftYneus = (m_resize == Resizing.Any || m_resize == Resizing.NS) ? 3 : 0;
            // Ten nodes: slider 0, corners 1 to 4, borders 5 to 8 and body 9.
            CoverNode[] cn = new CoverNode[Node_Body + 1];
            // Until replaced below, the slider node has no area, so a box whose text fits cannot
            // be grabbed there.
            cn[Node_Slider] = new CoverNode(Node_Slider);
            Auxi_Common.Nodes_RectangleBorder(cn, Node_Corner_LT,
                                              MainElementArea, shiftXleftS, shiftXrghtS, shiftYneus);
            cn[Node_Body] = new CoverNode(Node_Body, ptsCorner, Cursors.Hand);
            
            if (m_hText > Height + 1) 
                cn[Node_Slider] = new CoverNode(Node_Slider, m_rcSlider, Cursors.SizeNS);
            
            if (!Movable) cn[Node_Body].Cursor = Cursors.NoMove2D;
            cover = new Cover(cn);
            if (TransparentForMover) 
                cover.SetBehaviourCursor(Behaviour.Transparent, Cursors.Hand);
        }
        /// <summary>
        /// Press and MoveNode rely on these ranges and their order: corners 1 to 4 before borders 5
        /// to 8 and the body last.
        /// </summary>
        public static int Node_Slider = 0;
        public static int Node_Corner_LT = 1;
        public static int Node_Corner_RT = 2;
        public static int Node_Corner_RB = 3;
        public static int Node_Corner_LB = 4;
        public static int Node_Border_Left = 5;
        public static int Node_Border_Right = 6;
        public static int Node_Border_Top = 7;
        public static int Node_Border_Bottom = 8;
        public static int Node_Body = 9;
        public void Press(Point ptMouse, MouseButtons catcher, int iNode) {
            if (catcher == MouseButtons.Left) {
                PointF ptAdjusted;
                // With Optimal the box cannot be stretched taller than its text. Otherwise
                // the limit is maxSize.
                float hTextReference = (maxheightType == ListMaxHeight.Optimal) ? 
                                       m_hText : maxSize;
                // For the slider, the segment ptEndIn to ptEndOut is where the grab point may
                // travel, so the slider stays inside the box.
                if (iNode == Node_Slider) {
                    PointF pt = Auxi_Geometry.Middle(m_rcSlider);
                    // A slider at minimum height is grabbed by its middle; the cursor jumps there
                    // and the offset is half the slider.
                    if (hSlider == minSliderHeight) {
                        ptAdjusted = pt;
                        dyFromSliderTop = hSlider / 2;
                        ptEndIn = new PointF(pt.X, Top + hSlider / 2);
                        ptEndOut = new PointF(pt.X, Bottom - hSlider / 2);
                    } else {
                        // Otherwise the grab offset is kept: Top 100, Bottom 300, slider 50,
                        // grabbed 20 below its top gives travel from Y 120 to 270.
                        dyFromSliderTop = (int)(ptMouse.Y - m_rcSlider.Top);
                        ptAdjusted = new PointF(pt.X, m_rcSlider.Top + dyFromSliderTop);
                        ptEndIn = new PointF(pt.X, Top + dyFromSliderTop);
                        ptEndOut = new PointF(pt.X, Bottom - hSlider + dyFromSliderTop);
                    }
                } else if (iNode < Node_Body) {
                    // Corner and border node numbers minus one select the border part; the range
                    // limits width to minWidth..maxSize and height to minHeight..hTextReference.
                    RectBorderPart rbp = (RectBorderPart)(iNode - Node_Corner_LT);
                    RectRange range = new RectRange(minWidth, maxSize, minHeight, hTextReference);
                    Auxi_Geometry.Rectangle_BorderPress(ptMouse, rbp, Corners, range,
                                                        out ptAdjusted, out ptEndIn, out ptEndOut,
                                                        out rcForPressedMouse);
                } else {
                    // The body remembers the press point so a box that cannot move can hold the
                    // cursor there.
                    ptAdjusted = ptFixed = ptMouse;
                }
                // The cursor is moved to the adjusted point so the drag starts exactly on the
                // allowed segment or point.
                AdjustCursorPosition(ptAdjusted);
            }
        }
        public override void Move(int dx, int dy) {
            // All four corners, the slider and the text shift together, so scroll position and
            // proportions are kept.
            for (int i = 0; i < 4; i++) {
                ptsCorner[i].X += dx;
                ptsCorner[i].Y += dy;
            }
            m_rcSlider.X += dx; m_rcSlider.Y += dy;
            m_rcText.X += dx; m_rcText.Y += dy;
            InformComment();
        }
        public override bool MoveNode(int iNode, int dx, int dy,
                                      Point ptMouse, MouseButtons catcher) {
            bool bCursorHasMoved = false;
            if (catcher == MouseButtons.Left) {
                PointF ptAdjusted;
                // The cursor is held on the travel segment; the slider follows with the stored
                // offset and the text is placed from the slider.
                if (iNode == Node_Slider) {
                    ptAdjusted = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                    AdjustCursorPosition(ptAdjusted);
                    m_rcSlider.Y = ptAdjusted.Y - dyFromSliderTop;
                    TextArea_bySlider();
                } else if (iNode < Node_Border_Left) {
                    // Corner node minus one gives the corner index 0 to 3 in ptsCorner.
                    int j = iNode - Node_Corner_LT;
                    // Inside the allowed rectangle the corner follows the mouse, and the two
                    // neighbouring corners take its X or Y.
                    if (rcForPressedMouse.Contains(ptMouse)) {
                        ptsCorner[j] = ptMouse;
                        if (iNode == Node_Corner_LT) {
                            ptsCorner[3].X = (float)ptMouse.X; ptsCorner[1].Y = (float)ptMouse.Y;
                            m_rcText.X = Left; TopMoved();
                        } else if (iNode == Node_Corner_RT) {
                            ptsCorner[2].X = (float)ptMouse.X; ptsCorner[0].Y = (float)ptMouse.Y;
                            TopMoved();
                        } else if (iNode == Node_Corner_RB) {
                            ptsCorner[1].X = (float)ptMouse.X; ptsCorner[3].Y = (float)ptMouse.Y;
                            BottomMoved();
                        } else {
                            ptsCorner[0].X = (float)ptMouse.X; ptsCorner[2].Y = (float)ptMouse.Y;
                            m_rcText.X = Left; BottomMoved();
                        }
                        m_rcText.Width = Width;
                        SliderArea_byText(); DefineCover();
                        bCursorHasMoved = true;
                    } else {
                        // Outside it, the corner goes to the nearest point on the rectangle's
                        // border and the cursor is moved there, so the size limits from Press
                        // hold.
                        ptsCorner[j] = Auxi_Geometry.Polyline_NearestPoint(ptMouse,
                                       Auxi_Geometry.Rectangle_Border(rcForPressedMouse));
                        if (iNode == Node_Corner_LT) {
                            ptsCorner[3].X = ptsCorner[0].X; ptsCorner[1].Y = ptsCorner[0].Y;
                            m_rcText.X = Left; TopMoved();
                        } else if (iNode == Node_Corner_RT) {
                            ptsCorner[2].X = ptsCorner[1].X; ptsCorner[0].Y = ptsCorner[1].Y;
                            TopMoved();
                        } else if (iNode == Node_Corner_RB) {
                            ptsCorner[1].X = ptsCorner[2].X; ptsCorner[3].Y = ptsCorner[2].Y;
                            BottomMoved();
                        } else {
                            ptsCorner[0].X = ptsCorner[3].X; ptsCorner[2].Y = ptsCorner[3].Y;
                            m_rcText.X = Left; BottomMoved();
                        }
                        m_rcText.Width = Width;
                        SliderArea_byText();
                        AdjustCursorPosition(ptsCorner[j]);
                        bCursorHasMoved = true;
                    }
                } else if (iNode < Node_Body) {
                    // A border moves only along its stored segment, which carries the size limits;
                    // left and right change the text width, top and bottom adjust scrolling.
                    ptAdjusted = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
                    if (iNode == Node_Border_Left) {
                        ptsCorner[0].X = ptsCorner[3].X = ptAdjusted.X;
                        m_rcText.X = Left; m_rcText.Width = Width;
                    } else if (iNode == Node_Border_Right) {
                        ptsCorner[1].X = ptsCorner[2].X = ptAdjusted.X;
                        m_rcText.Width = Width;
                    } else if (iNode == Node_Border_Top) {
                        ptsCorner[0].Y = ptsCorner[1].Y = ptAdjusted.Y;
                        TopMoved();
                    } else {
                        ptsCorner[2].Y = ptsCorner[3].Y = ptAdjusted.Y;
                        BottomMoved();
                    }
                    SliderArea_byText();
                    DefineCover();
                    AdjustCursorPosition(ptAdjusted);
                    bCursorHasMoved = true;
                } else if (Movable) {
                    // A movable body drags the whole box; a fixed one holds the cursor at the
                    // press point and reports no move.
                    Move(dx, dy);
                    bCursorHasMoved = true;
                } else {
                    AdjustCursorPosition(ptFixed);
                    bCursorHasMoved = false;
                }
            }
            // The comment link is refreshed after any node move, even for a button other than the
            // left.
            InformComment();
            return bCursorHasMoved;
        }
        /// <summary>
        /// After the top edge moves: a gap above the text snaps it to Top; a gap below pulls it
        /// down to Bottom - m_hText but never below Top. Top 50, Bottom 200, text 100 at Y 0 gives
        /// Y 50.
        /// </summary>
        private void TopMoved() {
            if (m_strs.Count > 0) {
                if (m_rcText.Top > Top) m_rcText.Y = Top;
                else if (m_rcText.Bottom < Bottom) m_rcText.Y = Math.Min(Top, Bottom - m_hText);
            } else m_rcText.Y = Top;
        }
        /// <summary>
        /// After the bottom edge moves down past the text end, the text is pulled down to close the
        /// gap but never lower than Top.
        /// </summary>
        private void BottomMoved() {
            if (m_strs.Count > 0) {
                if (m_rcText.Bottom < Bottom) {
                    m_rcText.Y = Math.Min(Top, Bottom - m_hText);
                }
            } else m_rcText.Y = Top;
        }
        /// <summary>
        /// Format tag written first in both the registry and the stream and checked on reading;
        /// only 806 is accepted.
        /// </summary>
        int m_version = 806;
        /// <summary>
        /// Stores 19 values as one multi-string, the items under name_text and any comment under
        /// name_cmntToListBox; any exception is swallowed.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name) {
            try {
                regkey.SetValue(name,
                    new string[] {m_version.ToString(),
                                  Left.ToString(), Top.ToString(), Width.ToString(), Height.ToString(),
                                  m_strs.Count.ToString(),
                                  m_font.Name.ToString(), m_font.SizeInPoints.ToString(),
                                  ((int)m_font.Style).ToString(),
                                  m_iSel.ToString(),
                                  m_rcText.Top.ToString(),
                                  ((int)Resizing).ToString(),
                                  ((int)maxheightType).ToString(),
                                  CommentExist.ToString(),
                                  Enabled.ToString(), Movable.ToString(), Visible.ToString(),
                                  VisibleAsMember.ToString(), TransparentForMover.ToString()},
                    RegistryValueKind.MultiString);
                // An empty list writes no item value; FromRegistry then reads none because the
                // stored count is zero.
                if (m_strs.Count > 0) regkey.SetValue(name + "_text", m_strs.ToArray(),
                                                      RegistryValueKind.MultiString);
                if (CommentExist) m_cmnt.IntoRegistry(regkey, name + "_cmntToListBox");
            } catch {}
        }
        public static ListBox_GR FromRegistry(Form frm, Mover mvr,
                                              RegistryKey regkey, string name) {
            return FromRegistry(regkey, name, (rc, txt, fnt, iSel) => new ListBox_GR(frm, mvr, rc, txt, fnt, iSel));
        }
        /// <summary>
        /// The restore itself; create builds the box, so that a derived class gets its own type.
        /// </summary>
        protected static T FromRegistry<T>(RegistryKey regkey, string name,
                                           Func<RectangleF, string[], Font, int, T> create) where T : ListBox_GR {
            try {
                string[] strs = (string[])regkey.GetValue(name);
                // Anything but exactly 19 values with tag 806 gives null, as does any conversion
                // error.
                if ((strs != null) && (strs.Length == 19) &&
                    (Convert.ToInt32(strs[0]) == 806)) {
                    T lbox = null;
                    int nItems = Convert.ToInt32(strs[5]);
                    string[] txtItems;
                    // Restored items go through the constructor, so they are trimmed and blank
                    // ones dropped again.
                    if (nItems > 0) txtItems = (string[])regkey.GetValue(name + "_text");
                    else txtItems = null;
                    lbox = create(Auxi_Convert.ToRectangleF(strs, 1), // Left, Top, Width, Height
                                  txtItems,
                                  Auxi_Convert.ToFont(strs, 6), // fontName, fontSize, fontStyle
                                  Convert.ToInt32(strs[9])); // iSel
                    if (lbox != null) {
                        // Text position, resizing mode and height limit are set after
                        // construction, when items and size already exist for them to be clamped
                        // against.
                        lbox.TextTop = Convert.ToSingle(strs[10]);
                        lbox.Resizing = (Resizing)Convert.ToInt32(strs[11]);
                        lbox.MaximumHeightLimit = (ListMaxHeight)Convert.ToInt32(strs[12]);
                        if (Convert.ToBoolean(strs[13])) {
                            Comment_ToRectangle cmnt = Comment_ToRectangle.FromRegistry(lbox.m_form, lbox.m_supervisor,
                                                                                        lbox.MainElementArea,
                                                                                        regkey,
                                                                                        name + "_cmntToListBox");
                            // If a comment was saved but cannot be read back, the whole restore
                            // fails with null.
                            if (cmnt != null) lbox.Comment = cmnt; else return null;
                        }
                        // These flags are applied after the comment is attached, so Movable and
                        // TransparentForMover also reach the comment.
                        lbox.Enabled = Convert.ToBoolean(strs[14]);
                        lbox.Movable = Convert.ToBoolean(strs[15]);
                        lbox.Visible = Convert.ToBoolean(strs[16]);
                        lbox.VisibleAsMember = Convert.ToBoolean(strs[17]);
                        lbox.TransparentForMover = Convert.ToBoolean(strs[18]);
                    }
                    return lbox;
                } else return null;
            } catch { return null; }
        }
        public void IntoFile(BinaryWriter bw) {
            try {
                // Unlike the registry layout, the item count and strings come before the version.
                // FromFile rejects a negative count; a list saved with no items reads back empty.
                bw.Write(m_strs.Count);
                // Any exception is swallowed, so a failing write leaves whatever was already
                // written in the stream.
                for (int i = 0; i < m_strs.Count; i++) bw.Write(m_strs[i]);
                bw.Write(m_version); Auxi_IO.Write_RectangleF(bw, MainElementArea);
                Auxi_IO.Write_Font(bw, m_font);
                bw.Write(m_iSel); bw.Write(m_rcText.Top);
                bw.Write((int)Resizing);
                bw.Write((int)maxheightType);
                bw.Write(CommentExist); bw.Write(Enabled); bw.Write(Movable); bw.Write(Visible);
                bw.Write(VisibleAsMember); bw.Write(TransparentForMover);
                // The comment's data follows the six flags, matching the reading order in
                // FromFile.
                if (CommentExist) m_cmnt.IntoFile(bw);
            } catch {}
        }
        public static ListBox_GR FromFile(Form frm, Mover mvr, BinaryReader br) {
            return FromFile(br, (rc, txt, fnt, iSel) => new ListBox_GR(frm, mvr, rc, txt, fnt, iSel));
        }
        protected static T FromFile<T>(BinaryReader br, Func<RectangleF, string[], Font, int, T> create)
                                       where T : ListBox_GR {
            try {
                // The count comes first and fixes how many strings are read before the version.
                int n = br.ReadInt32();
                if (n < 0) return null;
                string[] txt = new string[n];
                for (int i = 0; i < n; i++) txt[i] = br.ReadString();
                int version = br.ReadInt32();
                // Any other version gives null; the strings are already read, so the stream has
                // moved on.
                if (version == 806) {
                    T lbox = create(Auxi_IO.Read_RectangleF(br), // Left, Top, Width, Height
                                    txt,
                                    Auxi_IO.Read_Font(br), // fontName, fontSize, fontStyle
                                    br.ReadInt32()); // iSel
                    if (lbox == null) return null;
                    lbox.TextTop = br.ReadSingle();
                    lbox.Resizing = (Resizing)br.ReadInt32();
                    lbox.MaximumHeightLimit = (ListMaxHeight)br.ReadInt32();
                    // All six flags are read before the comment because they come before its data
                    // in the stream.
                    bool bCommentExist = br.ReadBoolean();
                    bool bEnabled = br.ReadBoolean();
                    bool bMovable = br.ReadBoolean();
                    bool bVisible = br.ReadBoolean();
                    bool bVisibleAsMember = br.ReadBoolean();
                    bool bTransparentForMover = br.ReadBoolean();
                    if (bCommentExist) {
                        Comment_ToRectangle cmnt = Comment_ToRectangle.FromFile(lbox.m_form, lbox.m_supervisor,
                                                                                lbox.MainElementArea, br,
                                                                                false);
                        if (cmnt != null) lbox.Comment = cmnt; else return null;
                    }
                    // Flags are applied after the comment is attached so Movable and
                    // TransparentForMover pass on to it.
                    lbox.Enabled = bEnabled;
                    lbox.Movable = bMovable;
                    lbox.Visible = bVisible;
                    lbox.VisibleAsMember = bVisibleAsMember;
                    lbox.TransparentForMover = bTransparentForMover;
                    return lbox;
                } else return null;
            } catch { return null; }
        }
    }      
}

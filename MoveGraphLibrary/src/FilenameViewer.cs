/*
 * Shows one file path inside a sunken frame between two arrow buttons, as an element that can be
 * moved and resized on a form, with an optional attached comment. Setting Filename splits the path
 * into a list of views, from the bare file name up to the full path. SlidingView, LongerNameView
 * and ShorterNameView pick which view Draw paints, clipped to the text area. DefineCover exposes
 * the buttons, both side edges and the body as nodes, and MoveNode uses them to resize or move the
 * frame while keeping the buttons, text area and comment in step. The layout and colours can be
 * saved to the registry or a binary stream and read back in the same field order, tagged with
 * version 701.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

namespace MoveGraphLibrary
{
   public class FilenameViewer : GraphicalObject
   {
      /// <summary>
      /// Prefix of the registry value name; the caller's suffix is appended, and the comment is
      /// stored under the same name plus "_cmnt".
      /// </summary>
      private const string nameMain = "FilenameViewer_";

      private Form formParent;

      /// <summary>
      /// The frame, the two square buttons at its ends and the text area between them are kept in
      /// step, so every move or resize must shift all of them.
      /// </summary>
      private RectangleF rcFrame;
      private RectangleF rcBtnLeft;
      private RectangleF rcBtnRight;
      private RectangleF rcText;

      /// <summary>
      /// Only Normal or Pushed is ever stored; Draw shifts a pushed button's arrow by one unit
      /// right and down.
      /// </summary>
      private ButtonState stateLeftBtn;
      private ButtonState stateRightBtn;

      private Font m_font;
      private Color m_color;

      private SolidBrush brushBack;
      private Pen penArrow;

      /// <summary>
      /// Index into namesList of the view Draw paints; -1 means no view is chosen.
      /// </summary>
      private int iSlidingView;
      /// <summary>
      /// Guards every use of m_comment, which stays null when no comment was given.
      /// </summary>
      private bool bCommentExist;
      private CommentToRect m_comment;
      /// <summary>
      /// Set by CommonInit to 2 * (2 + 24 + 4) + 50 = 110; neither the constructors nor an edge
      /// drag let the frame get narrower.
      /// </summary>
      private float minWidth;

      /// <summary>
      /// Written first by both save methods; the load methods compare it with the literal 701 and
      /// reject anything else.
      /// </summary>
      private int m_version = 701;

      /// <summary>
      /// Ordered from the shortest view to the full path, so the last item is always the complete
      /// name.
      /// </summary>
      private List<string> namesList = new List<string>();

      /// <summary>
      /// Layout distances: the inset of the buttons and text from the frame, the gap between button
      /// and text, and the button side.
      /// </summary>
      private int nShift_side = 2;
      private int dxShift_BtnToText = 4;
      private int nBtnSide = 24;

      /// <summary>
      /// The comment is placed by coefficients relative to the frame and linked to this element
      /// through ParentID.
      /// </summary>
      public FilenameViewer(Form frm, PointF ptLT, float width, Font fnt, Color clr, Color back, double xCoef, double yCoef, string txt, Font fntCmnt, double angDeg, Color clrCmnt)
      {
         CommonInit(frm, ptLT, width, fnt, clr, back);

         bCommentExist = true;

         m_comment = new CommentToRect(frm, rcFrame, xCoef, yCoef, txt, fntCmnt, angDeg, clrCmnt);
         m_comment.ParentID = ID;
      }
      /// <summary>
      /// The comment's centre is chosen so its measured text box touches the chosen side from
      /// outside; on W and E, Left means top and Right means bottom.
      /// </summary>
      public FilenameViewer(Form frm, PointF ptLT, float width, Font fnt, Color clr, Color back, Side side, SideAlignment alignment, string txt, Font fntCmnt, double angDeg, Color clrCmnt)
      {
         CommonInit(frm, ptLT, width, fnt, clr, back);

         bCommentExist = true;

         PointF ptCenter = Auxi_Geometry.Middle(rcFrame);
         float xPos = ptCenter.X;
         float yPos = ptCenter.Y;

         SizeF txt_size = Auxi_Geometry.String_Measure(frm, txt, fntCmnt);

         switch (side)
         {
            // Example for Side.N with Left: y = Top - height/2 and x = Left + width/2, so the text
            // sits on the top edge, flush with the frame's left end.
            case Side.W: xPos = rcFrame.Left - txt_size.Width / 2;
               switch (alignment)
               {
                  case SideAlignment.Left: yPos = rcFrame.Top + txt_size.Height / 2; break;
                  case SideAlignment.Center: yPos = ptCenter.Y; break;
                  case SideAlignment.Right: yPos = rcFrame.Bottom - txt_size.Height / 2; break;
               }
               break;
            case Side.N: yPos = rcFrame.Top - txt_size.Height / 2;
               switch (alignment)
               {
                  case SideAlignment.Left: xPos = rcFrame.Left + txt_size.Width / 2; break;
                  case SideAlignment.Center: xPos = ptCenter.X; break;
                  case SideAlignment.Right: xPos = rcFrame.Right - txt_size.Width / 2; break;
               }
               break;
            case Side.E: xPos = rcFrame.Right + txt_size.Width / 2;
               switch (alignment)
               {
                  case SideAlignment.Left: yPos = rcFrame.Top + txt_size.Height / 2; break;
                  case SideAlignment.Center: yPos = ptCenter.Y; break;
                  case SideAlignment.Right: yPos = rcFrame.Bottom - txt_size.Height / 2; break;
               }
               break;
            case Side.S: yPos = rcFrame.Bottom + txt_size.Height / 2;
               switch (alignment)
               {
                  case SideAlignment.Left: xPos = rcFrame.Left + txt_size.Width / 2; break;
                  case SideAlignment.Center: xPos = ptCenter.X; break;
                  case SideAlignment.Right: xPos = rcFrame.Right - txt_size.Width / 2; break;
               }
               break;
         }
         m_comment = new CommentToRect(frm, rcFrame, new PointF(xPos, yPos), txt, fntCmnt, angDeg, clrCmnt);
         m_comment.ParentID = ID;
      }
      public FilenameViewer(Form frm, PointF ptLT, float width, Font fnt, Color clr, Color back)
      {
         CommonInit(frm, ptLT, width, fnt, clr, back);
         bCommentExist = false;
      }
      /// <summary>
      /// The shorter overloads fall back to the form's font and fore colour and to
      /// SystemColors.Control for the background.
      /// </summary>
      public FilenameViewer(Form frm, PointF ptLT, float width, Font fnt, Color clr) : this(frm, ptLT, width, fnt, clr, SystemColors.Control) { }
      public FilenameViewer(Form frm, PointF ptLT, float width, Font fnt) : this(frm, ptLT, width, fnt, frm.ForeColor, SystemColors.Control) { }
      public FilenameViewer(Form frm, PointF ptLT, float width) : this(frm, ptLT, width, frm.Font, frm.ForeColor, SystemColors.Control) { }

      private void CommonInit(Form frm, PointF ptLT, float width, Font fnt, Color clr, Color back)
      {
         // Measured text or button height sets the frame height: with a font 15 high, height = 2*2
         // + max(15, 24) = 28.
         minWidth = 2 * (nShift_side + nBtnSide + dxShift_BtnToText) + 50;
         float fH = Auxi_Geometry.String_Measure(frm, "File name", fnt).Height;
         float heigth = 2 * nShift_side + Math.Max(fH, (float)nBtnSide);

         formParent = frm;
         m_font = fnt;
         m_color = clr;
         brushBack = new SolidBrush(back);
         penArrow = new Pen(Color.DarkGray, 2);

         iSlidingView = -1;

         // A requested width below minWidth is raised to it.
         rcFrame = new RectangleF(ptLT.X, ptLT.Y, Math.Max(minWidth, width), heigth);

         // nBtnSide / 2 is integer division (12), which centres the buttons vertically in the
         // frame.
         float yShift = (rcFrame.Top + rcFrame.Bottom) / 2 - nBtnSide / 2;
         rcBtnLeft = new RectangleF(ptLT.X + nShift_side, yShift, nBtnSide, nBtnSide);
         rcBtnRight = new RectangleF(rcFrame.Right - (nBtnSide + nShift_side), yShift, nBtnSide, nBtnSide);
         // Example: a frame at x = 0 that is 110 wide puts the left button at 2..26, the right
         // button at 84..108 and the text at 30..80.
         rcText = RectangleF.FromLTRB(rcBtnLeft.Right + dxShift_BtnToText, rcFrame.Top + nShift_side,
                                      rcBtnRight.Left - dxShift_BtnToText, rcFrame.Bottom - nShift_side);
      }

      public PointF Location
      {
         // The offset is rounded to whole units before Move, so any fractional part of the
         // requested point is lost; Move carries the buttons, text area and comment along.
         set { Move(Convert.ToInt32(value.X - rcFrame.Left), Convert.ToInt32(value.Y - rcFrame.Top)); }
         get { return rcFrame.Location; }
      }
      // при изменении имени автоматом выводить самое длинное имя
      public string Filename
      {
         get
         {
            // The full path is the last view; with no views the getter returns an empty string.
            if (namesList.Count > 0)
               return namesList[namesList.Count - 1];
            return "";
         }
         set
         {
            // A non-empty value rebuilds the views and selects the full path; null or empty clears
            // the list but leaves iSlidingView as it was, and Draw's count check then paints
            // nothing.
            if (!String.IsNullOrEmpty(value))
            {
               FileNameViews(value);
               iSlidingView = namesList.Count - 1;
            }
            else
               namesList.Clear();
         }
      }
      /// <summary>
      /// Builds views that drop leading folders one at a time. For "C:\a\b\f.txt" the list becomes
      /// "f.txt", "..\f.txt", "..\b\f.txt", "C:\a\b\f.txt". A backslash at index 0 stops the split,
      /// so a path that starts with one yields only itself, and so does a name with no backslash.
      /// </summary>
      private void FileNameViews(string name)
      {
         if (!String.IsNullOrEmpty(name))
         {
            int idx;
            List<string> nmsLst = new List<string>();

            nmsLst.Insert(0, name);

            if ((idx = name.IndexOf(@"\")) > 0)
            { 
               string name_short = name.Substring(idx + 1);
               
               while ((idx = name_short.IndexOf(@"\")) > 0)
               {
                  // Substring(idx) keeps the backslash, so ".." plus "\b\f.txt" gives
                  // "..\b\f.txt".
                  nmsLst.Insert(0, @".." + name_short.Substring(idx));
                  name_short = name_short.Substring(idx + 1);
               }
               nmsLst.Insert(0, name_short);
            }
            namesList = nmsLst;
         }
      }

      public Form ParentForm
      {
         get { return formParent; }
      }
      /// <summary>
      /// Keeps the comment's ParentID equal to this element's ID whenever the ID changes.
      /// </summary>
      public long ID
      {
         set 
         { 
            base.ID = value;
            if (bCommentExist)
               m_comment.ParentID = base.ID;
         }
         get { return base.ID; }
      }
      public CommentToRect Comment
      {
         set
         {
            // A null value is ignored, so an existing comment cannot be removed through this
            // setter.
            if (value != null)
            {
               m_comment = value;
               bCommentExist = true;
               m_comment.ParentID = ID;
            }
         }
         get { return m_comment; }
      }

      public RectangleF FrameArea
      {
         get { return rcFrame; }
      }
      public RectangleF RectAround
      {
         get
         {
            // With a comment, the area is the union of the frame and the comment's area.
            if (!bCommentExist) return rcFrame;

            return RectangleF.Union(rcFrame, m_comment.RectAround);
         }
      }
      public Font Font
      {
         set
         {
            // Sets the name font and the comment font together; the comment part does nothing when
            // there is no comment.
            NameFont = value;
            CommentFont = value;
         }
      }
      public Font NameFont
      {
         set 
         {
            m_font = value;

            // Only the height depends on the font: the frame and text heights are recomputed, the
            // buttons re-centred, and the cover rebuilt to match. The width stays the same.
            float heigth = Auxi_Geometry.String_Measure(formParent, "File name", m_font).Height;
            rcFrame.Height = 2 * nShift_side + Math.Max(heigth, (float)nBtnSide);

            rcText.Height = rcFrame.Height - 2 * nShift_side;

            rcBtnLeft.Y = rcBtnRight.Y = (rcFrame.Top + rcFrame.Bottom) / 2 - nBtnSide / 2;

            DefineCover();
         }
         get { return m_font; }
      }
      public Font InfoFont
      {
         set { NameFont = value; }
         get { return NameFont; }
      }
      public Font CommentFont
      {
         set
         {
            if (bCommentExist)
               m_comment.Font = value;
         }
         get
         {
            if (bCommentExist)
               return m_comment.Font;
            return null;
         }
      }
      public Color Color
      {
         set { m_color = value; }
         get { return m_color; }
      }
      public Color BackColor
      {
         // A new brush is made for each colour change.
         set { brushBack = new SolidBrush(value); }
         get { return brushBack.Color; }
      }
      public Color ArrowColor
      {
         set { penArrow.Color = value; }
         get { return penArrow.Color; }
      }

      public int SlidingView
      {
         set
         {
            // Clamps to the list: with 4 views, 9 becomes 3 and -2 becomes 0; with an empty list
            // the index is -1.
            if (namesList.Count > 0)
               iSlidingView = Math.Min(Math.Max(0, value), namesList.Count - 1);
            else
               iSlidingView = -1;
         }
         get { return iSlidingView; }  // номер строки в списке имен для отображения
      }
      public ButtonState LeftButtonState
      {
         // Any state other than Normal is stored as Pushed.
         set { stateLeftBtn = value == ButtonState.Normal ? ButtonState.Normal : ButtonState.Pushed; }
      }
      public ButtonState RightButtonState
      {
         set { stateRightBtn = value == ButtonState.Normal ? ButtonState.Normal : ButtonState.Pushed; }
      }

      public void LongerNameView()
      {
         // Stops at the full path; on an empty list this gives -1.
         iSlidingView = Math.Min(iSlidingView + 1, namesList.Count - 1);
      }
      public void ShorterNameView()
      {
         // Stops at the shortest view, 0; on an empty list this sets 0, but Draw paints nothing
         // without views.
         iSlidingView = Math.Max(iSlidingView - 1, 0);
      }

      /// <summary>
      /// Paint order is background, sunken border, both buttons with arrows, the chosen view, then
      /// the comment on top.
      /// </summary>
      public void Draw(Graphics grfx)
      {
         grfx.FillRectangle(brushBack, rcFrame); // фон
         ControlPaint.DrawBorder3D(grfx, Rectangle.Round(rcFrame), Border3DStyle.Sunken); // рамка

         ControlPaint.DrawButton(grfx, Rectangle.Round(rcBtnLeft), stateLeftBtn);

         PointF[] triangleL = new PointF[3];
         // With nBtnSide 24 these are 8, 6 and 6: each arrow is an open chevron of two lines, with
         // its tip 7 units in from the button's outer edge and arms 6 across and 6 up and down.
         int triangleSizeH = nBtnSide / 3;
         int triangleSizeL = nBtnSide / 4;
         int triangleSizeR = nBtnSide / 4;
         int shift_pushed_btn = stateLeftBtn == ButtonState.Normal ? 0 : 1;
         {
            float xTriangleL_moved = rcBtnLeft.Left + triangleSizeH - 1 + shift_pushed_btn;
            float yTriangleL_moved = (rcBtnLeft.Top + rcBtnLeft.Bottom) / 2 - 1 + shift_pushed_btn;

            triangleL[0] = new PointF(xTriangleL_moved, yTriangleL_moved);
            triangleL[1] = new PointF(xTriangleL_moved + triangleSizeL, yTriangleL_moved - triangleSizeR);
            triangleL[2] = new PointF(xTriangleL_moved + triangleSizeL, yTriangleL_moved + triangleSizeR);

            grfx.DrawLine(penArrow, triangleL[0], triangleL[1]);
            grfx.DrawLine(penArrow, triangleL[0], triangleL[2]);
         }

         ControlPaint.DrawButton(grfx, Rectangle.Round(rcBtnRight), stateRightBtn);

         shift_pushed_btn = stateRightBtn == ButtonState.Normal ? 0 : 1;
         {
            // The right arrow mirrors the left one, measured from the button's right edge, so it
            // points outward as ">".
            float xTriangleR_moved = rcBtnRight.Right - triangleSizeH - 1 + shift_pushed_btn;
            float yTriangleR_moved = (rcBtnRight.Top + rcBtnRight.Bottom) / 2 - 1 + shift_pushed_btn;
            PointF[] triangleR = new PointF[3];
            triangleR[0] = new PointF(xTriangleR_moved, yTriangleR_moved);
            triangleR[1] = new PointF(xTriangleR_moved - triangleSizeL, yTriangleR_moved - triangleSizeR);
            triangleR[2] = new PointF(xTriangleR_moved - triangleSizeL, yTriangleR_moved + triangleSizeR);

            grfx.DrawLine(penArrow, triangleR[0], triangleR[1]);
            grfx.DrawLine(penArrow, triangleR[0], triangleR[2]);
         }

         if (iSlidingView >= 0 && namesList.Count > 0)
         {
            // Clipping to rcText cuts off a view that is too long on the right; text is anchored
            // at the text area's top-left corner.
            grfx.SetClip(rcText);
            Auxi_Drawing.Text(grfx, namesList[iSlidingView], m_font, 0, m_color, rcText.Location, TextBasis.NW);
            grfx.ResetClip();
         }
         if (bCommentExist)
            m_comment.Draw(grfx);
      }

      public void IntoMover(Mover mover, int iPos)
      {
         if (Visible)
         {
            // Does nothing when hidden or when iPos is outside 0..Count.
            if (iPos < 0 || mover.Count < iPos) return;

            // The comment is inserted at the same position afterwards, so it ends up just before
            // the viewer in the mover.
            mover.Insert(iPos, this);
            if (bCommentExist && m_comment.Visible)
               mover.Insert(iPos, m_comment);
         }
      }

      public override void DefineCover()
      {
         // MoveNode relies on these indices: 0 and 1 are the frozen buttons, 2 and 3 are strips 6
         // wide centred on the left and right edges, and 4 is the whole frame.
         CoverNode[] nodes = new CoverNode[]{
                        new CoverNode(0, rcBtnLeft, Behaviour.Frozen,Cursors.Hand),       // кнопка левой стрелки - меняет наименование файла 
                        new CoverNode(1, rcBtnRight, Behaviour.Frozen, Cursors.Hand),     // кнопка правой стрелки - меняет наименование файла 
                        new CoverNode(2, RectangleF.FromLTRB(rcFrame.Left-3, rcFrame.Top, rcFrame.Left + 3, rcFrame.Bottom), Cursors.SizeWE), // левая сторона - меняет размер
                        new CoverNode(3, RectangleF.FromLTRB(rcFrame.Right - 3, rcFrame.Top, rcFrame.Right + 3, rcFrame.Bottom),Cursors.SizeWE), // правая сторона - меняет размер
                        new CoverNode(4, rcFrame)    // центральная часть области - позволяет перемещаться                      
                    };
         cover = new Cover(nodes);
      }
      public override void Move(int dx, int dy)
      {
         // All four rectangles shift by the same offset, and the comment is told the new frame so
         // it follows.
         rcFrame.X += dx; rcFrame.Y += dy;
         rcBtnLeft.X += dx; rcBtnLeft.Y += dy;
         rcBtnRight.X += dx; rcBtnRight.Y += dy;
         rcText.X += dx; rcText.Y += dy;

         if (bCommentExist)
            m_comment.ParentRect = rcFrame;

      }
      public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
      {
         bool bWork = false;

         // Only a left-button drag acts; the button nodes 0 and 1 and other buttons return false.
         if (catcher == MouseButtons.Left)
         {
            if (iNode == 2)
            {
               // Dragging the left edge right shrinks the frame: at width 110, dx = +5 would give
               // 105 < minWidth and is refused, with nothing changed.
               float widthResult = rcFrame.Width - dx;
               if (widthResult >= minWidth)
               {
                  // The left edge, left button and text start move together, while the right
                  // button stays put.
                  rcFrame.X += dx;
                  rcBtnLeft.X += dx;
                  rcText.X += dx;

                  rcFrame.Width -= dx;
                  rcText.Width -= dx;

                  if (bCommentExist)
                     m_comment.ParentRect = rcFrame;

                  bWork = true;
               }
            }
            else if (iNode == 3)
            {
               // Dragging the right edge changes only the width, the right button position and the
               // text width.
               float widthResult = rcFrame.Width + dx;
               if (widthResult >= minWidth)
               {
                  rcFrame.Width += dx;
                  rcBtnRight.X += dx;
                  rcText.Width += dx;

                  if (bCommentExist)
                     m_comment.ParentRect = rcFrame;

                  bWork = true;
               }
            }
            else if (iNode == 4)
            {
               Move(dx, dy);
               bWork = true;
            }
         }
         // True when the geometry changed.
         return bWork;
      }

      public void IntoRegistry(Microsoft.Win32.RegistryKey regkey, string strAdd)
      {
         try
         {
            Microsoft.Win32.RegistryKey Reg = regkey;

            if (Reg != null)
            {
               // Writes 21 strings whose order FromRegistry reads by index: 0 version, 1-2
               // location, 3 width, 4-6 font, 7-10 colour, 11-14 background, 15 ID, 16-19 arrow
               // colour, 20 comment flag. The file name is not saved.
               string name_reg_val = nameMain + strAdd;
               string[] prs = new string[]{  m_version.ToString(), 
                                       rcFrame.Left.ToString(),
                                       rcFrame.Top.ToString(),
                                        rcFrame.Width.ToString(),
                                        m_font.Name.ToString(),
                                        m_font.SizeInPoints.ToString(),
                                        ((int)m_font.Style).ToString(),
                                        m_color.A.ToString(),
                                        m_color.R.ToString(),
                                        m_color.G.ToString(),
                                        m_color.B.ToString(),
                                        BackColor.A.ToString(),
                                        BackColor.R.ToString(),
                                        BackColor.G.ToString(),
                                        BackColor.B.ToString(),
                                        this.ID.ToString(),
                                        ArrowColor.A.ToString(),
                                        ArrowColor.R.ToString(),
                                        ArrowColor.G.ToString(),
                                        ArrowColor.B.ToString(),
                                        bCommentExist.ToString()
                                     };
               Reg.SetValue(name_reg_val, prs, Microsoft.Win32.RegistryValueKind.MultiString);

               // Any exception while saving is swallowed, so a failure leaves the value partly
               // written or absent without notice.
               if (bCommentExist)
                  m_comment.IntoRegistry(regkey, nameMain + strAdd + "_cmnt");
            }
         }
         catch
         {
         }
      }
      public static FilenameViewer FromRegistry(Form frm, Microsoft.Win32.RegistryKey regkey, string strAdd)
      {
         // Returns null when the value is missing, has a count other than 21, has another version,
         // or any conversion throws.
         string[] prs = (string[])regkey.GetValue(nameMain + strAdd);

         FilenameViewer fv = null;
         try
         {
            if (prs == null || prs.Length != 21 || Convert.ToInt32(prs[0]) != 701) return null;

            // The six-argument constructor builds the viewer without a comment; ID and arrow
            // colour are applied afterwards.
            fv = new FilenameViewer(
               frm,
               Auxi_Convert.ToPointF(prs, 1),
               Convert.ToSingle(prs[3]),
               Auxi_Convert.ToFont(prs, 4),
               Auxi_Convert.ToColor(prs, 7),
               Auxi_Convert.ToColor(prs, 11)
               );

            if (fv != null)
            {
               fv.ID = Convert.ToInt64(prs[15]);
               fv.ArrowColor = Auxi_Convert.ToColor(prs, 16);

               // The Comment setter links the loaded comment to the ID already restored; a null
               // result from CommentToRect.FromRegistry is ignored, leaving no comment.
               if (Convert.ToBoolean(prs[20]))
                  fv.Comment = CommentToRect.FromRegistry(frm, fv.FrameArea, regkey, nameMain + strAdd + "_cmnt");
            }
         }
         catch
         {
            return null;
         }
         return fv;
      }

      public void IntoFile(BinaryWriter bw)
      {
         try
         {
            // Field order here must match FromFile exactly: version, location, width, font,
            // colour, background, ID, arrow colour, comment flag, then the comment. Write errors
            // are swallowed.
            bw.Write(m_version);

            Auxi_IO.Write_PointF(bw, rcFrame.Location);
            bw.Write(rcFrame.Width);

            Auxi_IO.Write_Font(bw, m_font);
            Auxi_IO.Write_Color(bw, m_color);
            Auxi_IO.Write_Color(bw, BackColor);

            bw.Write(ID);
            Auxi_IO.Write_Color(bw, ArrowColor);

            bw.Write(bCommentExist);

            if (bCommentExist)
               m_comment.IntoFile(bw);
         }
         catch
         {
         }
      }
      public static FilenameViewer FromFile(Form frm, BinaryReader br)
      {
         try
         {
            int version = br.ReadInt32();
            // The version is read before the form is checked, so a null form still consumes it
            // from the stream.
            if (frm == null || version != 701)
               return null;

            // C# evaluates arguments left to right, so these reads follow the write order of
            // IntoFile.
            FilenameViewer fv = new FilenameViewer(frm,
                                    Auxi_IO.Read_PointF(br),
                                    br.ReadSingle(),
                                    Auxi_IO.Read_Font(br),
                                    Auxi_IO.Read_Color(br),
                                    Auxi_IO.Read_Color(br)
                                    );

            if (fv != null)
            {
               fv.ID = br.ReadInt64();
               fv.ArrowColor = Auxi_IO.Read_Color(br);

               if (br.ReadBoolean())
                  fv.Comment = CommentToRect.FromFile(frm, fv.FrameArea, br);
            }
            return fv;
         }
         catch
         {
            // Any read or conversion failure yields null, and the stream position is then left
            // wherever the failing read stopped.
            return null;
         }
      }
   }
}

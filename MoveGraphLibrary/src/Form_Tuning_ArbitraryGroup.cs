/*
 * Edits the visual parameters of one Group_ArbitraryElements in place: background color and
 * transparency, whether the background copies the surrounding color, frame visibility, color, dash
 * style, width and spaces, and title color and font. Every control is a movable graphical object
 * registered in a Mover, so the mouse handlers act on the caught element and node rather than on
 * WinForms controls. InitParams must run before the form loads, because loading reads the group's
 * GroupParameters. Each edit writes straight into that shared object and raises Changed. The
 * layout is restored from the registry at load when possible, otherwise built by DefaultView, and
 * is saved back on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
  public class Form_Tuning_ArbitraryGroup : Form
  {
    /// <summary>
    /// Written as the first string of the Main registry value. RestoreFromRegistry ignores any
    /// stored layout whose number is lower, so a stored 800 is rejected while 801 or higher is
    /// read.
    /// </summary>
    private int m_version = 801;
    #region [ Those constants are written into registry; DO NOT CHANGE THEM ]
    private const string strAddRegKey = "Form_Tuning_ArbitraryGroup";
    private const string nameMain = "Main";
    #endregion
    #region Form Designer variables
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.ContextMenuStrip menuOnGroup;
    private System.Windows.Forms.ToolStripMenuItem miDefaultView_Group;
    private System.Windows.Forms.ContextMenuStrip menuOnCheckBox;
    private System.Windows.Forms.ToolStripMenuItem miModify_CheckBox;
    private System.Windows.Forms.ContextMenuStrip menuOnInfo;
    private System.Windows.Forms.ToolStripMenuItem miModify_Info;
    private System.Windows.Forms.ContextMenuStrip menuOnComment;
    private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
    private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
    private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
    private System.Windows.Forms.ToolStripMenuItem miFont;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem miDefaultView;
    #endregion
    #region Elements and support variables
    /// <summary>
    /// Side length of the square logo button, which sits one pixel from the left and bottom edges
    /// of the client area.
    /// </summary>
    private float fLogoSide = 20;
    private Point ptMouseInit = new Point();
    private string txtInfo = "Menu can be called on some elements and\nat empty places inside and outside groups.";
    /// <summary>
    /// Width and height of the square color and font buttons; DefaultView_groupBack also derives
    /// the gap left of the trackbar from it.
    /// </summary>
    private int nBtnSize = 30;
    /// <summary>
    /// Subscribers to Changed are kept here and invoked by UpdateSourceForm after each edit of the
    /// shared parameters.
    /// </summary>
    private EventHandler changedHandler;
    public event EventHandler Changed { add { changedHandler += value; } remove { changedHandler -= value; } }

    /// <summary>
    /// The group being tuned and its parameter object; edits go into paramsGroup directly, so there
    /// is no copy-back step when the dialog closes.
    /// </summary>
    private Group_ArbitraryElements groupSrc;
    private GroupParameters paramsGroup;
    private Mover mover;
    /// <summary>
    /// Mouse positions at press and release. Their distance separates a click (3 pixels or less)
    /// from a drag, and the press point also places context menus and picks the line style strip.
    /// </summary>
    private Point ptMouse_Down;
    private Point ptMouse_Up;

    private Font fntSelected;
    private Font fntTitleDefault;

    /// <summary>
    /// Elements caught by the latest press of each kind; OnMouseUp and the context menu handlers
    /// act on these, and they are not reset between presses.
    /// </summary>
    private Group_ArbitraryElements groupPressed = null;
    private Button_GR btnPressed = null;
    private CheckBox_GR checkboxPressed = null;
    private Comment_ToRectangle cmntPressed = null;
    private Button_Drawing btnLogo;

    private Group_ArbitraryElements groupBack;
    private Button_Drawing btnClr_Back;
    private Trackbar_GR trackbar;
    private CheckBox_GR checkboxAsAround_Back;

    private Group_ArbitraryElements groupFrame;
    private CheckBox_GR checkboxShowFrame;
    private Button_Drawing btnClr_Frame;
    private LineStyleSelector selectorFrameStyle;
    private ComboBox_DDList comboFrameWidth;
    private FrameSpaces_Uni frameSetter;

    private Group_ArbitraryElements groupTitle;
    private Button_Drawing btnClr_Title;
    private Button_Drawing btnFont_Title;

    private Info_Resizable info;

    /// <summary>
    /// bRestored tells OnLoad whether the registry supplied a complete layout. bAfterInit stays
    /// false until the first layout and mover exist, so OnClientSizeChanged does not touch btnLogo
    /// before it is created.
    /// </summary>
    private bool bRestored = false;
    private bool bAfterInit = false;
    #endregion

    #region Initialization

    /// <summary>
    /// Stores the screen point used later to place the form; the title font is derived from the
    /// form's own font until a font is read from the registry or chosen by the user.
    /// </summary>
    public Form_Tuning_ArbitraryGroup(Point ptMouseScreen)
    {
      InitializeComponent();
      ptMouseInit = ptMouseScreen;
      mover = new Mover(this);
      fntSelected = this.Font;
      FontTitleDefault();
    }

    /// <summary>
    /// Must be called before the form is shown, since OnLoad and UpdateFormView read paramsGroup
    /// and groupSrc. Registering the form as the group's TuningForm is undone in OnFormClosing.
    /// </summary>
    public void InitParams(Group_ArbitraryElements group)
    {
      groupSrc = group;
      paramsGroup = groupSrc.GroupParameters;
      groupSrc.TuningForm = this;
    }

    /// <summary>
    /// Order matters: the elements must exist, restored or default, before UpdateFormView syncs
    /// them with the parameters and creates the logo button, and RenewMover needs that button.
    /// Setting ClientSize during restore or default view fires OnClientSizeChanged, which is
    /// ignored until bAfterInit is set.
    /// </summary>
    private void OnLoad(object sender, EventArgs e)
    {
      RestoreFromRegistry();
      if (!bRestored)
        DefaultView();
      UpdateFormView();
      RenewMover();
      bAfterInit = true;
      // Places the form relative to the initial mouse point, passing three quarters of the primary
      // monitor's width and height.
      this.Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
    }

    /// <summary>
    /// Pushes the current group parameters into the controls without raising Changed, and creates a
    /// new logo button at the bottom-left corner on each call.
    /// </summary>
    private void UpdateFormView()
    {
      btnLogo = new Button_Drawing(this, mover, new RectangleF(1, ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide), Auxi_Drawing.Draw_Logo);
      btnLogo.Resizing = Resizing.None;
      btnLogo.Movable = false;

      // The trackbar starts at the transparency measured from the current background color.
      trackbar.Coefficient = Auxi_Colours.Transparency(paramsGroup.BackColor);
      // Copies the source group's own flag into the parameters as well as into the checkbox, then
      // disables color and transparency while the background follows its surroundings.
      checkboxAsAround_Back.Checked = paramsGroup.BackAsAround = groupSrc.BackAsAround; 
      btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;

      // Frame widths 1 to 3 map to list indices 0 to 2, so a width of 2 selects index 1; the strip
      // index is the DashStyle value itself.
      comboFrameWidth.SelectedIndex = Convert.ToInt32(paramsGroup.FramePen.Width) - 1;
      selectorFrameStyle.SelectedStrip = (int)paramsGroup.FramePen.DashStyle;
      checkboxShowFrame.Checked = paramsGroup.ShowFrame;
      btnClr_Frame.Enabled = selectorFrameStyle.Enabled = comboFrameWidth.Enabled = checkboxShowFrame.Checked;
      frameSetter.FrameSpaces = paramsGroup.FrameSpaces;

      bool bTitleExist = groupSrc.TitleExist;
      btnClr_Title.Enabled = btnFont_Title.Enabled = bTitleExist;

      if (bTitleExist)
      {
        Text = "Group \"" + groupSrc.Title + "\"";
      }
      else
      {
        Text = "Group without title";
      }
    }

    /// <summary>
    /// Closes any child tuning forms first, detaches this dialog from the source group, then stores
    /// the layout.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
      CloseTuningForms();
      groupSrc.TuningForm = null;
      SaveIntoRegistry();
    }

    private void OnClientSizeChanged(object sender, EventArgs e)
    {
      // Keeps the logo pinned to the bottom-left corner as the client area changes.
      if (bAfterInit)
      {
        btnLogo.Location = new PointF(1, ClientSize.Height - (fLogoSide + 1));
        Invalidate();
      }
    }

    /// <summary>
    /// Title font for groups built by the default view: the selected font family, 10 percent larger
    /// and italic, so a 10 point font gives 11 point italic.
    /// </summary>
    private void FontTitleDefault()
    {
      fntTitleDefault = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, FontStyle.Italic);
    }

    /// <summary>
    /// Builds every element afresh and sizes the form to fit them. groupBack is first built at a
    /// provisional point only to learn how high its title rises above the frame, then moved so that
    /// rise fits below the top margin; the same rise is added to the vertical gap before each lower
    /// group. frameSetter goes right of the wider of the first two groups, aligned with the
    /// background frame's top, and the title group and info panel are stacked below.
    /// </summary>
    private void DefaultView()
    {
      Spaces spcs = new Spaces(this, fntSelected);

      float x0 = spcs.FormSideSpace;
      DefaultView_groupBack(new PointF(x0,30));
      float h_hill = groupBack.TitleProminence;

      float prm = spcs.VerMin + h_hill;
      groupBack.Location = new PointF(x0, spcs.FormTopSpace + h_hill);

      DefaultView_groupFrame(new PointF(x0, groupBack.Bottom + prm));

      frameSetter = new FrameSpaces_Uni(this, mover, new PointF(Math.Max(groupBack.Right, groupFrame.Right) + spcs.Hor_betweenFrames, groupBack.FrameArea.Top), paramsGroup.FrameSpaces);
      frameSetter.Font = fntSelected;

      DefaultView_groupTitle(new PointF(frameSetter.RectAround.Left, frameSetter.RectAround.Bottom + prm));

      info = new Info_Resizable(this, mover, new PointF(40,Math.Max(groupFrame.Bottom, groupTitle.Bottom) + spcs.Ver_betweenFrames), txtInfo, fntSelected, Color.LightCyan);

      // Client size reaches the right edge of frameSetter or info, whichever is farther, and the
      // bottom of info, plus the form margins.
      ClientSize = Size.Round(new SizeF(Math.Max(frameSetter.RectAround.Right, info.Right) + spcs.FormSideSpace, info.Bottom + spcs.FormBtmSpace));
    }

    /// <summary>
    /// Creates the background controls, then the group that encloses them; the group is built last
    /// because its area, drawing, moving and mover callbacks read these fields.
    /// </summary>
    private void DefaultView_groupBack(PointF ptLT)
    {
      Spaces spcs = new Spaces(this, fntSelected);

      double Coef = Auxi_Colours.Transparency(paramsGroup.BackColor);
      trackbar = new Trackbar_GR(this, mover, Side.N, new PointF(60, 100), 140, Coef);
      SizeF szLeftComment = Auxi_Geometry.MeasureString(this, "Transparency", fntSelected);
      // Comments at positions 0, 1 and 0.5 of the track label its ends and its middle; rotation is
      // switched off for all of them just below.
      trackbar.AddComment( 0, 6, TextBasis.N, "0", fntSelected, 0, ForeColor);
      trackbar.AddComment(1, 6, TextBasis.N, "1", fntSelected, 0, ForeColor);
      trackbar.AddComment(0.5, 6, TextBasis.N, "Transparency", fntSelected, 0, ForeColor);
      foreach (Comment_ToRectangle cmt_to_track in trackbar.Comments)
        cmt_to_track.Rotatable = false;

      // The color button starts 1.5 button sizes left of the track frame: with a size of 30 it
      // starts 45 pixels to the left, leaving a 15 pixel gap.
      btnClr_Back = new Button_Drawing(this, mover, new RectangleF(trackbar.FrameArea.Left - nBtnSize * 3 / 2, trackbar.FrameArea.Top, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Back.Resizing = Resizing.None;

      checkboxAsAround_Back = new CheckBox_GR(this, mover, new PointF(btnClr_Back.RectAround.Left, trackbar.RectAround.Bottom + spcs.Ver_betweenFrames), "As around", fntSelected);

      groupBack = new Group_ArbitraryElements(this, mover, ptLT, new GroupParameters(this, fntTitleDefault), "Background", ElemsArea_groupBack, DrawElems_groupBack, SynchroMove_groupBack, IntoMover_groupBack);

      checkboxAsAround_Back.Checked = paramsGroup.BackAsAround;
      btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;
    }

    /// <summary>
    /// Builds the Show checkbox, the color button, a five-strip line style selector and the width
    /// list, then their group, and enables the three frame controls only while the frame is shown.
    /// </summary>
    private void DefaultView_groupFrame(PointF ptLT)
    {
      Spaces spcs = new Spaces(this, fntSelected);

      checkboxShowFrame = new CheckBox_GR(this, mover, ptLT, "Show", fntSelected);

      btnClr_Frame = new Button_Drawing(this, mover, new RectangleF(checkboxShowFrame.Left, checkboxShowFrame.RectAround.Bottom + spcs.Ver_betweenFrames, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Frame.Resizing = Resizing.None;

      selectorFrameStyle = new LineStyleSelector(this, mover, new RectangleF(btnClr_Frame.Right + spcs.Hor_betweenFrames, btnClr_Frame.Top, 100, 80), new RectRange(50f, 240f, 40f, 240f), LineDir.Ver, 5, (int)paramsGroup.FramePen.DashStyle);

      // Offers widths 1 to 3, starting at the pen width minus one; AutoHideOnClickSelect is off,
      // so the list stays open after a selection in OnMouseUp.
      comboFrameWidth = new ComboBox_DDList(this, mover, new RectangleF(selectorFrameStyle.Right + spcs.Hor_betweenFrames, selectorFrameStyle.Top, 30, 60), true, new string[] { "1", "2", "3" }, fntSelected, (int)paramsGroup.FramePen.Width - 1);
      comboFrameWidth.OptimalHeight();
      comboFrameWidth.AutoHideOnClickSelect = false;
      comboFrameWidth.SetComment(Side.N, SideAlignment.Left, 4, "Width", fntSelected, 0, ForeColor);
      comboFrameWidth.Comment.Rotatable = false;

      groupFrame = new Group_ArbitraryElements(this, mover, ptLT, new GroupParameters(this, fntTitleDefault), "Frame", ElemsArea_groupFrame, DrawElems_groupFrame, SynchroMove_groupFrame, IntoMover_groupFrame);

      checkboxShowFrame.Checked = paramsGroup.ShowFrame;
      btnClr_Frame.Enabled = selectorFrameStyle.Enabled = comboFrameWidth.Enabled = checkboxShowFrame.Checked;
    }

    private void DefaultView_groupTitle(PointF ptLT)
    {
      Spaces spcs = new Spaces(this, fntSelected);

      float y = ptLT.Y + 10;
      // Both title buttons sit 10 pixels in from the given corner; they are disabled when the
      // source group has no title.
      btnClr_Title = new Button_Drawing(this, mover, new RectangleF(ptLT.X + 10, y, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
      btnClr_Title.Resizing = Resizing.None;

      btnFont_Title = new Button_Drawing(this, mover, new RectangleF(btnClr_Title.Right + spcs.Hor_betweenFrames, y, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Letters);
      btnFont_Title.Resizing = Resizing.None;

      GroupParameters prms_wideTitle = new GroupParameters(this, fntTitleDefault);
     // Wider frame spaces of 16 on each side, for this group only.
     prms_wideTitle.FrameSpaces = new float[] { 16, 16, 16, 16 };
      groupTitle = new Group_ArbitraryElements(this, mover, ptLT, prms_wideTitle, "Title", ElemsArea_groupTitle, DrawElems_groupTitle, SynchroMove_groupTitle, IntoMover_groupTitle);

      btnClr_Title.Enabled = btnFont_Title.Enabled = groupSrc.TitleExist;
    }

    /// <summary>
    /// Area callback for groupBack: the union of the rectangles around its three elements.
    /// </summary>
    private RectangleF ElemsArea_groupBack()
    {
      return RectangleF.Union(RectangleF.Union(btnClr_Back.RectAround, trackbar.RectAround), checkboxAsAround_Back.RectAround);
    }

    /// <summary>
    /// Move callback for groupBack: shifts each of its elements by the same offset as the group.
    /// </summary>
    private void SynchroMove_groupBack(int dx, int dy)
    {
      btnClr_Back.Move(dx, dy);
      checkboxAsAround_Back.Move(dx, dy);
      trackbar.Move(dx, dy);
    }

    private void DrawElems_groupBack(Graphics grfx)
    {
      trackbar.Draw(grfx);
      checkboxAsAround_Back.Draw(grfx);
      btnClr_Back.Draw(grfx);
    }

    /// <summary>
    /// Mover callback for groupBack: the group is inserted first and each element at the same
    /// position after it, so later inserts land ahead of earlier ones in the mover's list.
    /// </summary>
    private void IntoMover_groupBack(Mover mv, int iPos)
    {
      mv.Insert(iPos, groupBack);
      trackbar.IntoMover(mv, iPos);
      checkboxAsAround_Back.IntoMover(mv, iPos);
      btnClr_Back.IntoMover(mv, iPos);
    }

    /// <summary>
    /// Same three callbacks as for groupBack, here over the four frame controls.
    /// </summary>
    private RectangleF ElemsArea_groupFrame()
    {
      return RectangleF.Union(RectangleF.Union(RectangleF.Union(checkboxShowFrame.RectAround, btnClr_Frame.RectAround), 
        selectorFrameStyle.RectAround), comboFrameWidth.RectAround);
    }

    private void SynchroMove_groupFrame(int dx, int dy)
    {
      checkboxShowFrame.Move(dx, dy);
      btnClr_Frame.Move(dx, dy);
      selectorFrameStyle.Move(dx, dy);
      comboFrameWidth.Move(dx, dy);
    }

    private void DrawElems_groupFrame(Graphics grfx)
    {
      comboFrameWidth.Draw(grfx);
      selectorFrameStyle.Draw(grfx);
      checkboxShowFrame.Draw(grfx);
      btnClr_Frame.Draw(grfx);
    }

    private void IntoMover_groupFrame(Mover mv, int iPos)
    {
      mv.Insert(iPos, groupFrame);
      comboFrameWidth.IntoMover(mv, iPos);
      selectorFrameStyle.IntoMover(mv, iPos);
      checkboxShowFrame.IntoMover(mv, iPos);
      btnClr_Frame.IntoMover(mv, iPos);
    }

    /// <summary>
    /// Callbacks for groupTitle over its two buttons, following the same pattern as the other
    /// groups.
    /// </summary>
    private RectangleF ElemsArea_groupTitle()
    {
      return RectangleF.Union(btnFont_Title.RectAround, btnClr_Title.RectAround);
    }

    private void SynchroMove_groupTitle(int dx, int dy)
    {
      btnClr_Title.Move(dx, dy);
      btnFont_Title.Move(dx, dy);
    }

    private void DrawElems_groupTitle(Graphics grfx)
    {
      btnClr_Title.Draw(grfx);
      btnFont_Title.Draw(grfx);
    }

    private void IntoMover_groupTitle(Mover mv, int iPos)
    {
      mv.Insert(iPos, groupTitle);
      btnClr_Title.IntoMover(mv, iPos);
      btnFont_Title.IntoMover(mv, iPos);
    }

    /// <summary>
    /// Re-registers every element; it must run whenever an element object is replaced. Each call
    /// inserts at position 0, so the groups registered last precede frameSetter, info and the logo
    /// in the mover's list.
    /// </summary>
    private void RenewMover()
    {
      mover.Clear();
      btnLogo.IntoMover(mover, 0);
      info.IntoMover(mover, 0);
      frameSetter.IntoMover(mover, 0);
      groupBack.IntoMover(mover, 0);
      groupFrame.IntoMover(mover, 0);
      groupTitle.IntoMover(mover, 0);
      if (bAfterInit)
        Invalidate();
    }
    #endregion
    #region Events
    /// <summary>
    /// Draws the logo, the info panel and the frame space setter before the three groups.
    /// </summary>
    private void OnPaint(object sender, PaintEventArgs e)
    {
      Graphics grfx = e.Graphics;
      btnLogo.Draw(grfx);
      info.Draw(grfx);

      frameSetter.Draw(grfx);

      groupBack.Draw(grfx);
      groupFrame.Draw(grfx);
      groupTitle.Draw(grfx);
    }

    /// <summary>
    /// Catches the element under the cursor, remembers it by type for OnMouseUp and the context
    /// menus, and forwards the press with the caught node. Buttons and the width list repaint at
    /// once to show their pressed look.
    /// </summary>
    private void OnMouseDown(object sender, MouseEventArgs e)
    {
      ptMouse_Down = e.Location;

      if (mover.Catch(e.Location, e.Button))
      {
        GraphicalObject elem = mover.CaughtSource;
        int iNode = mover.CaughtNode;
        if (elem is Group_ArbitraryElements)
        {
          groupPressed = elem as Group_ArbitraryElements;
          groupPressed.Press(e.Location, e.Button, iNode);
        }
        else if (elem is Button_GR)
        {
          btnPressed = elem as Button_GR;
          btnPressed.Press(e.Location, e.Button, iNode);
          Invalidate();
        }
        else if (elem is Trackbar_GR)
          trackbar.Press(e.Location, e.Button, iNode);
        else if (elem is CheckBox_GR)
        {
          checkboxPressed = elem as CheckBox_GR;
          checkboxPressed.Press(e.Location, e.Button, iNode);
        }
        else if (elem is ComboBox_DDList)
        {
          comboFrameWidth.Press(e.Location, e.Button, iNode);
          Invalidate();
        }
        else if (elem is Comment_ToRectangle)
        {
          cmntPressed = elem as Comment_ToRectangle;
          cmntPressed.Press(e.Location, e.Button, iNode);
        }
        else if (elem is LineStyleSelector)
          selectorFrameStyle.Press(e.Location, e.Button, iNode);
        else if (elem is FrameSpaces_Uni)
          frameSetter.Press(e.Location, e.Button, iNode);
        else if (elem is Info_Resizable)
          info.Press(e.Location, e.Button, iNode);
      }
      // Clearing the menu here ensures that assigning one in OnMouseUp changes the property and
      // fires OnContextMenuChanged, even when the same menu is chosen twice in a row.
      ContextMenuStrip = null;
    }

    /// <summary>
    /// A release within 3 pixels of the press counts as a click. Left clicks apply edits to
    /// paramsGroup and raise Changed; right clicks only choose a context menu, which
    /// OnContextMenuChanged then shows. A right click where no element is caught opens the
    /// empty-place menu.
    /// </summary>
    private void OnMouseUp(object sender, MouseEventArgs e)
    {
      #region Definitions
      ptMouse_Up = e.Location;
      double d = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

      int iSourceID, iNode;
      if (mover.Release(out iSourceID, out iNode))
      {
        GraphicalObject elem = mover.ReleasedSource;
        long id = elem.ID;

        if (e.Button == MouseButtons.Left)
        {
          #region Left clicked elements
          // Button actions run only for a click on the button body, and ID comparison picks the
          // action. The pressed look is cleared and the mover refilled after any release of an
          // enabled button, click or drag.
          if (elem is Button_GR && btnPressed.Enabled)
          {
            if (iNode == Button_GR.Node_Body && d <= 3)
            {
              if (id == btnClr_Back.ID)
                ChangeBackColor();
              else if (id == btnClr_Frame.ID)
                ChangeFrameColor();
              else if (id == btnClr_Title.ID)
                ChangeTitleColor();
              else if (id == btnFont_Title.ID)
                ChangeTitleFont();
              else if (id == btnLogo.ID)
                ShowAboutLibrary();
            }
            btnPressed.Pressed = false;
            RenewMover();
          }
          else if (elem is CheckBox_GR && d <= 3)
          {
            // The checkbox is toggled here, on release. Turning on As around copies the
            // surrounding color into the background and resets the trackbar to its transparency;
            // the else branch handles the frame's Show box.
            checkboxPressed.Checked = !checkboxPressed.Checked;
            if (id == checkboxAsAround_Back.ID)
            {
              btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;
              paramsGroup.BackAsAround = checkboxAsAround_Back.Checked;
              if (checkboxAsAround_Back.Checked)
              {
                paramsGroup.BackColor = groupSrc.ColorAround;
                double Coef = Auxi_Colours.Transparency(paramsGroup.BackColor);
                trackbar.Coefficient = Coef;
                UpdateSourceForm();
              }
            }
            else
            {
              btnClr_Frame.Enabled = selectorFrameStyle.Enabled = comboFrameWidth.Enabled = checkboxShowFrame.Checked;
              paramsGroup.ShowFrame = checkboxShowFrame.Checked;
              UpdateSourceForm();
            }
            Invalidate();
          }
          else if (elem is LineStyleSelector && selectorFrameStyle.Enabled && d <= 3)
          {
            if (iNode == LineStyleSelector.Node_Body)
            {
              // Finds the strip under the press point and clamps it to 0..4, the five DashStyle
              // values from Solid to DashDotDot; a click in the third strip gives 2, which is
              // DashStyle.Dot.
              int iSelectedNew = Auxi_Geometry.StripOfPointInRectangle(Rectangle.Round(selectorFrameStyle.RectAround), selectorFrameStyle.StripsNumber, selectorFrameStyle.LineDirection, ptMouse_Down);
              iSelectedNew = Math.Min(Math.Max(0, iSelectedNew), 4);
              paramsGroup.FramePen.DashStyle = (System.Drawing.Drawing2D.DashStyle)(iSelectedNew);
              UpdateSourceForm();
              selectorFrameStyle.SelectedStrip = iSelectedNew;
              Invalidate();
            }
          }
          else if (elem is ComboBox_DDList)
          {
            // Releasing on the arrow only resets its pressed look; a click in the open list
            // selects the item under the cursor and sets the pen width to index plus one, so index
            // 2 gives width 3.
            if (iNode == ComboBox_DDList.Node_Arrow)
            {
              comboFrameWidth.ArrowPressed = false;
              Invalidate();
            }
            else if (iNode == ComboBox_DDList.Node_List && comboFrameWidth.Enabled && d <= 3)
            {
              comboFrameWidth.SelectByPoint(e.Location);
              if (comboFrameWidth.AutoHideOnClickSelect)
                comboFrameWidth.DroppedDown = false;
              int iSel = comboFrameWidth.SelectedIndex;
              paramsGroup.FramePen.Width = iSel + 1;
              UpdateSourceForm();
              Invalidate();
            }
          }
          #endregion
        }
        else if (e.Button == MouseButtons.Right && d <= 3)
        {
          #region Right clicked elements
          // Picks the menu by element type; buttons, the trackbar, the selector, the list and
          // frameSetter get none.
          if (elem is Group_ArbitraryElements)
            ContextMenuStrip = menuOnGroup;
          else if (elem is CheckBox_GR)
            ContextMenuStrip = menuOnCheckBox;
          else if (elem is Comment_ToRectangle)
            ContextMenuStrip = menuOnComment;
          else if (elem is Info_Resizable)
            ContextMenuStrip = menuOnInfo;
          #endregion
        }
      }
      else if (e.Button == MouseButtons.Right && d <= 3)
      {
        ContextMenuStrip = menuOnEmpty;
      }
      #endregion
    }

    /// <summary>
    /// The changes in the dialog are automatically applied to the graph. If the dialog is called from some form,
    /// this event handler should be assigned to the event handler of graph, for the latter to be redrawn 
    /// on every dialog change.
    /// </summary>
    private void UpdateSourceForm()
    {
      if (changedHandler != null)
        changedHandler(this, new EventArgs());
    }

    /// <summary>
    /// While dragging, the trackbar slider applies its coefficient to the background color, and
    /// nodes 0 to 7 of frameSetter copy its frame spaces into the parameters and update the source
    /// group; both then raise Changed. Any successful move repaints the form.
    /// </summary>
    private void OnMouseMove(object sender, MouseEventArgs e)
    {
      if (mover.Move(e.Location))
      {
        GraphicalObject source = mover.CaughtSource;
        int iNode = mover.CaughtNode;
        if (source is Trackbar_GR && iNode == Trackbar_GR.Node_Slider)
        {
          Color clrTransparent = Auxi_Colours.TransparentColor(paramsGroup.BackColor, trackbar.Coefficient);
          paramsGroup.BackColor = clrTransparent;
          UpdateSourceForm();
        }
        else if (source is FrameSpaces_Uni && iNode < 8)
        {
          paramsGroup.FrameSpaces = frameSetter.FrameSpaces;
          groupSrc.Update();
          UpdateSourceForm();
        }
        Invalidate();
      }
    }

    /// <summary>
    /// Shows the newly assigned menu at the press point in screen coordinates, after closing child
    /// tuning forms.
    /// </summary>
    private void OnContextMenuChanged(object sender, EventArgs e)
    {
      if (ContextMenuStrip != null)
      {
        CloseTuningForms();
        ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
      }
    }

    /// <summary>
    /// Closes tuning forms opened from the info panel and from the two checkboxes.
    /// </summary>
    private void CloseTuningForms()
    {
      info.CloseTuningForm();
      checkboxAsAround_Back.CloseTuningForm();
      checkboxShowFrame.CloseTuningForm();
    }

    /// <summary>
    /// Callback passed to the checkbox and info Modify dialogs: updates all three groups and
    /// repaints.
    /// </summary>
    private void ParamsChanged(object sender, EventArgs ea)
    {
      UpdateAllGroups();
      Invalidate();
    }

    private void UpdateAllGroups()
    {
      groupBack.Update();
      groupFrame.Update();
      groupTitle.Update();
    }

    /// <summary>
    /// The chosen color gets the trackbar's current transparency before it replaces the background,
    /// so picking a color keeps the transparency already set.
    /// </summary>
    private void ChangeBackColor()
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = paramsGroup.BackColor;
      if (cd.ShowDialog() == DialogResult.OK)
      {
        Color clr = cd.Color;
        Color clrTransparent = Auxi_Colours.TransparentColor(clr, trackbar.Coefficient);
        paramsGroup.BackColor = clrTransparent;
        UpdateSourceForm();
      }
    }

    /// <summary>
    /// Frame and title colors replace the parameter directly and raise Changed; a canceled dialog
    /// changes nothing.
    /// </summary>
    private void ChangeFrameColor()
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = paramsGroup.FrameColor;
      if (cd.ShowDialog() == DialogResult.OK)
      {
        paramsGroup.FrameColor = cd.Color;
        UpdateSourceForm();
      }
    }

    private void ChangeTitleColor()
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = paramsGroup.TitleColor;
      if (cd.ShowDialog() == DialogResult.OK)
      {
        paramsGroup.TitleColor = cd.Color;
        UpdateSourceForm();
      }
    }

    /// <summary>
    /// The source group is updated before Changed is raised, as is done when frame spaces change.
    /// </summary>
    private void ChangeTitleFont()
    {
      FontDialog fd = new FontDialog();
      fd.Font = paramsGroup.TitleFont;
      if (fd.ShowDialog() == DialogResult.OK)
      {
        paramsGroup.TitleFont = fd.Font;
        groupSrc.Update();
        UpdateSourceForm();
      }
    }

    /// <summary>
    /// Opens the library's about dialog modally, positioned at the center of the logo button.
    /// </summary>
    private void ShowAboutLibrary()
    {
      Form_AboutLibrary fmAboutLib = new Form_AboutLibrary(PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
      fmAboutLib.ShowDialog();
    }

    /// <summary>
    /// Rebuilds only the group caught by the latest press, at its current location and with new
    /// element objects, so the mover must be refilled.
    /// </summary>
    private void Click_miDefaultView_Group(object sender, EventArgs e)
    {
      PointF ptLTOld = groupPressed.Location;

      if (groupPressed.ID == groupBack.ID)
        DefaultView_groupBack(ptLTOld);
      else if (groupPressed.ID == groupFrame.ID)
        DefaultView_groupFrame(ptLTOld);
      else if (groupPressed.ID == groupTitle.ID)
        DefaultView_groupTitle(ptLTOld);
      RenewMover();
    }

    private void Click_miModify_CheckBox(object sender, EventArgs e)
    {
      checkboxPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
    }

    /// <summary>
    /// A new comment font is followed by an update of all groups, while a new comment color only
    /// repaints.
    /// </summary>
    private void Click_miFont_Cmnt(object sender, EventArgs e)
    {
      FontDialog fd = new FontDialog();
      fd.Font = cmntPressed.Font;
      if (fd.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.Font = fd.Font;
        UpdateAllGroups();
        Invalidate();
      }
    }

    private void Click_miColor_Cmnt(object sender, EventArgs e)
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = cmntPressed.Color;
      if (cd.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.Color = cd.Color;
        Invalidate();
      }
    }

    private void Click_miModify_Info(object sender, EventArgs e)
    {
      info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
    }

    /// <summary>
    /// Applies a new form font to every text-bearing element and group title, recomputes the
    /// default title font used by later default views, then updates all groups.
    /// </summary>
    private void Click_miFont(object sender, EventArgs e)
    {
      FontDialog fd = new FontDialog();
      fd.Font = fntSelected;
      if (fd.ShowDialog() == DialogResult.OK)
      {
        fntSelected = fd.Font;
        FontTitleDefault();

        checkboxAsAround_Back.Font = fntSelected;

        trackbar.CommentsFont = fntSelected;

        checkboxShowFrame.Font = fntSelected;

        comboFrameWidth.Font = fntSelected;

        frameSetter.Font = fntSelected;

        groupBack.TitleFont = fntSelected;
        groupFrame.TitleFont = fntSelected;
        groupTitle.TitleFont = fntSelected;
        UpdateAllGroups();

        Invalidate();
      }
    }

    /// <summary>
    /// Discards the current layout and rebuilds it as on a first start, then syncs the controls
    /// with the parameters and refills the mover.
    /// </summary>
    private void Click_miDefaultView_Form(object sender, EventArgs e)
    {
      DefaultView();
      UpdateFormView();
      RenewMover();
    }
    #endregion
    #region Designer generating
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the five context menus and wires their items, along with the form's load, paint,
    /// mouse, size, menu and closing events, to the handlers above.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
      this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miFont = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnGroup.SuspendLayout();
      this.menuOnCheckBox.SuspendLayout();
      this.menuOnInfo.SuspendLayout();
      this.menuOnComment.SuspendLayout();
      this.menuOnEmpty.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuOnGroup
      // 
      this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDefaultView_Group});
      this.menuOnGroup.Name = "menuOnGroup";
      this.menuOnGroup.ShowImageMargin = false;
      this.menuOnGroup.Size = new System.Drawing.Size(200, 26);
      // 
      // miDefaultView_Group
      // 
      this.miDefaultView_Group.Name = "miDefaultView_Group";
      this.miDefaultView_Group.Size = new System.Drawing.Size(199, 22);
      this.miDefaultView_Group.Text = "Default view (group)";
      this.miDefaultView_Group.Click += new System.EventHandler(this.Click_miDefaultView_Group);
      // 
      // menuOnCheckBox
      // 
      this.menuOnCheckBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_CheckBox});
      this.menuOnCheckBox.Name = "menuOnCheckBox";
      this.menuOnCheckBox.ShowImageMargin = false;
      this.menuOnCheckBox.Size = new System.Drawing.Size(125, 26);
      // 
      // miModify_CheckBox
      // 
      this.miModify_CheckBox.Name = "miModify_CheckBox";
      this.miModify_CheckBox.Size = new System.Drawing.Size(124, 22);
      this.miModify_CheckBox.Text = "Modify...";
      this.miModify_CheckBox.Click += new System.EventHandler(this.Click_miModify_CheckBox);
      // 
      // menuOnInfo
      // 
      this.menuOnInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Info});
      this.menuOnInfo.Name = "menuOnInfo";
      this.menuOnInfo.ShowImageMargin = false;
      this.menuOnInfo.Size = new System.Drawing.Size(125, 26);
      // 
      // miModify_Info
      // 
      this.miModify_Info.Name = "miModify_Info";
      this.miModify_Info.Size = new System.Drawing.Size(124, 22);
      this.miModify_Info.Text = "Modify...";
      this.miModify_Info.Click += new System.EventHandler(this.Click_miModify_Info);
      // 
      // menuOnComment
      // 
      this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_Cmnt,
            this.miColor_Cmnt});
      this.menuOnComment.Name = "menuOnCmnt";
      this.menuOnComment.ShowImageMargin = false;
      this.menuOnComment.Size = new System.Drawing.Size(128, 70);
      // 
      // miFont_Cmnt
      // 
      this.miFont_Cmnt.Name = "miFont_Cmnt";
      this.miFont_Cmnt.Size = new System.Drawing.Size(127, 22);
      this.miFont_Cmnt.Text = "Font...";
      this.miFont_Cmnt.Click += new System.EventHandler(this.Click_miFont_Cmnt);
      // 
      // miColor_Cmnt
      // 
      this.miColor_Cmnt.Name = "miColor_Cmnt";
      this.miColor_Cmnt.Size = new System.Drawing.Size(127, 22);
      this.miColor_Cmnt.Text = "Color...";
      this.miColor_Cmnt.Click += new System.EventHandler(this.Click_miColor_Cmnt);
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator1,
            this.miDefaultView});
      this.menuOnEmpty.Name = "menuOnEmpty";
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new System.Drawing.Size(146, 54);
      // 
      // miFont
      // 
      this.miFont.Name = "miFont";
      this.miFont.Size = new System.Drawing.Size(145, 22);
      this.miFont.Text = "Font...";
      this.miFont.Click += new System.EventHandler(this.Click_miFont);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(142, 6);
      // 
      // miDefaultView
      // 
      this.miDefaultView.Name = "miDefaultView";
      this.miDefaultView.Size = new System.Drawing.Size(145, 22);
      this.miDefaultView.Text = "Default view";
      this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView_Form);
      // 
      // Form_Tuning_ArbitraryGroup
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(679, 456);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_Tuning_ArbitraryGroup";
      this.ShowIcon = false;
      this.Text = "Group tuning";
      this.Load += new System.EventHandler(this.OnLoad);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
      this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
      this.menuOnGroup.ResumeLayout(false);
      this.menuOnCheckBox.ResumeLayout(false);
      this.menuOnInfo.ResumeLayout(false);
      this.menuOnComment.ResumeLayout(false);
      this.menuOnEmpty.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    #region Registry
    /// <summary>
    /// Writes the layout under a current-user key built from the executable-defined path plus
    /// strAddRegKey. Main holds six strings: version, client width and height, font name, size in
    /// points and style as an integer; each element then stores itself under its own name. Any
    /// exception is swallowed, and the key is closed in all cases.
    /// </summary>
    private void SaveIntoRegistry()
    {
      string strCommonUserPath = Auxi_DLL_Internal.PathDefinedByExecutable();
      string strRegestryPath = strCommonUserPath + strAddRegKey;

      RegistryKey regkey = null;
      try
      {
        regkey = Registry.CurrentUser.CreateSubKey(strRegestryPath);
        if (regkey != null)
        {
          regkey.SetValue(nameMain, new string[]{
            m_version.ToString(),
            ClientSize.Width.ToString(),
            ClientSize.Height.ToString(),
            fntSelected.Name,
            fntSelected.SizeInPoints.ToString(),
            ((int)fntSelected.Style).ToString()}, RegistryValueKind.MultiString);

          info.IntoRegistry(regkey, "Info");
          groupBack.IntoRegistry(regkey, "groupBack");
          btnClr_Back.IntoRegistry(regkey, "btnClr_Back");
          trackbar.IntoRegistry(regkey, "trackbar");
          checkboxAsAround_Back.IntoRegistry(regkey, "checkboxAsAround_Back");
          groupFrame.IntoRegistry(regkey, "groupFrame");
          checkboxShowFrame.IntoRegistry(regkey, "checkboxShowFrame");
          btnClr_Frame.IntoRegistry(regkey, "btnClr_Frame");
          selectorFrameStyle.IntoRegistry(regkey, "selectorFrameStyle");
          comboFrameWidth.IntoRegistry(regkey, "comboFrameWidth");
          groupTitle.IntoRegistry(regkey, "groupTitle");
          btnClr_Title.IntoRegistry(regkey, "btnClr_Title");
          btnFont_Title.IntoRegistry(regkey, "btnFont_Title");

          frameSetter.IntoRegistry(regkey,"frameSetter");
        }
      }
      catch { }
      finally
      {
        if (regkey != null)
          regkey.Close();
      }
    }

    /// <summary>
    /// Reads back what SaveIntoRegistry wrote, step by step, and returns at the first missing or
    /// invalid part, leaving bRestored false so that OnLoad calls DefaultView, which replaces every
    /// element and the client size. The Main value must have exactly six strings and a version not
    /// below m_version.
    /// </summary>
    private void RestoreFromRegistry()
    {
      string strCommonUserPath = Auxi_DLL_Internal.PathDefinedByExecutable();
      string strRegestryPath = strCommonUserPath + strAddRegKey;

      RegistryKey regkey = null;
      try
      {
        regkey = Registry.CurrentUser.OpenSubKey(strRegestryPath);
        if (regkey != null)
        {
          string[] arSet = (string[])regkey.GetValue(nameMain);
          if (arSet == null || arSet.Length != 6 || Convert.ToInt32(arSet[0]) < m_version)
            return;
          ClientSize = Auxi_Convert.ToSize(arSet, 1);
          Font fntRead = Auxi_Convert.ToFont(arSet, 3);
          // An unreadable font keeps the current one for now, but the check just below still
          // abandons the restore.
          fntSelected = fntRead ?? fntSelected;

          info = Info_Resizable.FromRegistry(this, mover, regkey, "Info");
          if (info == null || fntRead == null)
            return;
          FontTitleDefault();

          // The elements are read before the group that encloses them, because the group's
          // callbacks use them.
          btnClr_Back = Button_Drawing.FromRegistry(this, mover, regkey, "btnClr_Back", Auxi_Drawing.ButtonTop_Rainbow);
          trackbar = Trackbar_GR.FromRegistry(this, mover, regkey, "trackbar");
          checkboxAsAround_Back = CheckBox_GR.FromRegistry(this, mover, regkey, "checkboxAsAround_Back");
          if (btnClr_Back == null || trackbar == null || checkboxAsAround_Back == null)
            return;

          groupBack = Group_ArbitraryElements.FromRegistry(this, mover, regkey, "groupBack", ElemsArea_groupBack, DrawElems_groupBack, SynchroMove_groupBack, IntoMover_groupBack);
          if (groupBack == null)
            return;

          checkboxShowFrame = CheckBox_GR.FromRegistry(this, mover, regkey, "checkboxShowFrame");
          btnClr_Frame = Button_Drawing.FromRegistry(this, mover, regkey, "btnClr_Frame", Auxi_Drawing.ButtonTop_Rainbow);
          selectorFrameStyle = LineStyleSelector.FromRegistry(this, mover, regkey, "selectorFrameStyle");
          comboFrameWidth = ComboBox_DDList.FromRegistry(this, mover, regkey, "comboFrameWidth");
          if (checkboxShowFrame == null || btnClr_Frame == null || selectorFrameStyle == null || comboFrameWidth == null)
            return;

          groupFrame = Group_ArbitraryElements.FromRegistry(this, mover, regkey, "groupFrame", ElemsArea_groupFrame, DrawElems_groupFrame, SynchroMove_groupFrame, IntoMover_groupFrame);
          if (groupFrame == null)
            return;

          btnClr_Title = Button_Drawing.FromRegistry(this, mover, regkey, "btnClr_Title", Auxi_Drawing.ButtonTop_Rainbow);
          btnFont_Title = Button_Drawing.FromRegistry(this, mover, regkey, "btnFont_Title", Auxi_Drawing.ButtonTop_Letters);
          if (btnClr_Title == null || btnFont_Title == null)
            return;
        
          groupTitle = Group_ArbitraryElements.FromRegistry(this, mover, regkey, "groupTitle", ElemsArea_groupTitle, DrawElems_groupTitle, SynchroMove_groupTitle, IntoMover_groupTitle);
          if (groupTitle == null)
            return;

          frameSetter = FrameSpaces_Uni.FromRegistry(this, mover, regkey, "frameSetter");
          if (frameSetter == null)
            return;

          // Set only when every part was read successfully.
          bRestored = true;
        }
      }
      catch { }
      finally
      {
        if (regkey != null)
          regkey.Close();
      }
    }
    #endregion
  }
}

/*
 * Builds a small tuning window through which the user edits how one Group_Uni looks: background
 * colour and transparency, frame colour, dash style and width, and title colour and font. The
 * caller constructs the form with a screen point and must call InitParams before the form loads,
 * because every step from OnLoad on reads groupSrc. On load the controls are restored from the
 * registry or laid out by DefaultView, synced to the group's current values, and registered in the
 * mover. Mouse handlers drive dragging, clicks and context menus. Each edit is written straight
 * into groupSrc and announced through Changed, and the layout is saved back to the registry on
 * closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
  public class Form_Tuning_Group_Uni : Form
  {
    #region Variables
    /// <summary>
    /// Appended to the executable-defined registry path to form this form's own subkey under
    /// HKEY_CURRENT_USER.
    /// </summary>
    private const string strAddRegKey = "Form_Tuning_Group_Uni";
    /// <summary>
    /// Name of the multi-string value holding version, client size and font; each element is stored
    /// under its own value name instead.
    /// </summary>
    private const string nameMain = "Main";
    // Version
    private int m_version = 823;
    // Creating parameters
    private Point ptMouseInit;
    // For notice of changes
    public event EventHandler Changed;
    // Tuned group
    private Group_Uni groupSrc;
    // For mover
    private Mover mover;
    // Mouse locations for Mouse Down and Mouse Up
    private Point ptMouse_Down, ptMouse_Up;
    // Selected font
    private Font fntSelected;
    // Title with default parameters
    private Color clrTitleDefault = SystemColors.Highlight;
    /// <summary>
    /// Italic copy of fntSelected at the same point size, given to group titles whenever
    /// DefaultView builds a group; FontTitleDefault recomputes it.
    /// </summary>
    private Font fntTitleDefault;
    // Pressed elements
    private Group_ElasticFrame groupPressed;
    /// <summary>
    /// Remembered on mouse down so mouse up and the menu handlers can act on the element that was
    /// pressed.
    /// </summary>
    private Button_GR btnPressed;
    private Comment_ToRectangle cmntPressed;
    // Visible elements
    private Button_Drawing btnLogo;
    private Group_ElasticFrame groupTitle;
    private Button_Drawing btnClr_Title, btnFont_Title;
    private Group_ElasticFrame groupBack;
    private Button_Drawing btnClr_Back;
    private Trackbar_GR trackbar;
    private CheckBox_GR checkboxAsAround_Back;
    private Group_ElasticFrame groupFrame;
    private Button_Drawing btnClr_Frame;
    private LineStyleSelector selectorFrameStyle;
    private ListBox_GR listboxWidth;
    private Info_Resizable info;
    /// <summary>
    /// Line widths offered by listboxWidth; list index = width - 1, so width 2 is index 1.
    /// </summary>
    private string[] strWidth = new string[] { "1", "2", "3" };
    private string txtInfo = "Menu can be called on some elements and\nat empty places inside and outside groups.";
    private float fLogoSide = 20;
    private int nBtnSize = 30;
    /// <summary>
    /// Set only when RestoreFromRegistry rebuilds every element; otherwise OnLoad falls back to
    /// DefaultView.
    /// </summary>
    private bool bRestored = false;
    /// <summary>
    /// Becomes true at the end of OnLoad; until then ClientSize changes must not touch btnLogo,
    /// which does not exist yet.
    /// </summary>
    private bool bAfterInit = false;
    #endregion Variables

    #region Windows Form Designer generated code
    private IContainer components = null;
    private ContextMenuStrip menuOnGroup;
    private ToolStripMenuItem miDefaultView_Group;
    private ContextMenuStrip menuOnCheckBox;
    private ToolStripMenuItem miModify_CheckBox;
    private ContextMenuStrip menuOnTrackbar;
    private ToolStripMenuItem miModify_Trackbar;
    private ContextMenuStrip menuOnComment;
    private ToolStripMenuItem miFont_Cmnt;
    private ToolStripMenuItem miColor_Cmnt;
    private ContextMenuStrip menuOnEmpty;
    private ToolStripMenuItem miFont;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem miDefaultView_Form;
    private ContextMenuStrip menuOnInfo;
    private ToolStripMenuItem miModify_Info;

    protected override void Dispose(bool disposing)
    {
      // Only the designer's container is released here; the menus were created inside it.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      this.menuOnGroup = new ContextMenuStrip(this.components);
      this.miDefaultView_Group = new ToolStripMenuItem();
      this.menuOnCheckBox = new ContextMenuStrip(this.components);
      this.miModify_CheckBox = new ToolStripMenuItem();
      this.menuOnTrackbar = new ContextMenuStrip(this.components);
      this.miModify_Trackbar = new ToolStripMenuItem();
      this.menuOnComment = new ContextMenuStrip(this.components);
      this.miFont_Cmnt = new ToolStripMenuItem();
      this.miColor_Cmnt = new ToolStripMenuItem();
      this.menuOnEmpty = new ContextMenuStrip(this.components);
      this.miFont = new ToolStripMenuItem();
      this.toolStripSeparator6 = new ToolStripSeparator();
      this.miDefaultView_Form = new ToolStripMenuItem();
      this.menuOnInfo = new ContextMenuStrip(this.components);
      this.miModify_Info = new ToolStripMenuItem();
      this.menuOnGroup.SuspendLayout();
      this.menuOnCheckBox.SuspendLayout();
      this.menuOnTrackbar.SuspendLayout();
      this.menuOnComment.SuspendLayout();
      this.menuOnEmpty.SuspendLayout();
      this.menuOnInfo.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuOnGroup
      // 
      this.menuOnGroup.Items.AddRange(new ToolStripItem[] {
        this.miDefaultView_Group});
      this.menuOnGroup.Name = "menuOnGroup";
      this.menuOnGroup.ShowImageMargin = false;
      this.menuOnGroup.Size = new Size(200, 26);
      // 
      // miDefaultView_Group
      // 
      this.miDefaultView_Group.Name = "miDefaultView_Group";
      this.miDefaultView_Group.Size = new Size(199, 22);
      this.miDefaultView_Group.Text = "Default view (group)";
      this.miDefaultView_Group.Click += new EventHandler(this.Click_miDefaultView_Group);
      // 
      // menuOnCheckBox
      // 
      this.menuOnCheckBox.Items.AddRange(new ToolStripItem[] {
        this.miModify_CheckBox});
      this.menuOnCheckBox.Name = "menuOnCheckBox";
      this.menuOnCheckBox.ShowImageMargin = false;
      this.menuOnCheckBox.Size = new Size(125, 26);
      // 
      // miModify_CheckBox
      // 
      this.miModify_CheckBox.Name = "miModify_CheckBox";
      this.miModify_CheckBox.Size = new Size(124, 22);
      this.miModify_CheckBox.Text = "Modify...";
      this.miModify_CheckBox.Click += new EventHandler(this.Click_miModify_CheckBox);
      // 
      // menuOnTrackbar
      // 
      this.menuOnTrackbar.Items.AddRange(new ToolStripItem[] {
        this.miModify_Trackbar});
      this.menuOnTrackbar.Name = "menuOnTrackbar";
      this.menuOnTrackbar.ShowImageMargin = false;
      this.menuOnTrackbar.Size = new Size(125, 26);
      // 
      // miModify_Trackbar
      // 
      this.miModify_Trackbar.Name = "miModify_Trackbar";
      this.miModify_Trackbar.Size = new Size(124, 22);
      this.miModify_Trackbar.Text = "Modify...";
      this.miModify_Trackbar.Click += new EventHandler(this.Click_miModify_Trackbar);
      // 
      // menuOnComment
      // 
      this.menuOnComment.Items.AddRange(new ToolStripItem[] {
        this.miFont_Cmnt,
        this.miColor_Cmnt});
      this.menuOnComment.Name = "menuOnCmnt";
      this.menuOnComment.ShowImageMargin = false;
      this.menuOnComment.Size = new Size(114, 48);
      // 
      // miFont_Cmnt
      // 
      this.miFont_Cmnt.Name = "miFont_Cmnt";
      this.miFont_Cmnt.Size = new Size(113, 22);
      this.miFont_Cmnt.Text = "Font...";
      this.miFont_Cmnt.Click += new EventHandler(this.Click_miFont_Cmnt);
      // 
      // miColor_Cmnt
      // 
      this.miColor_Cmnt.Name = "miColor_Cmnt";
      this.miColor_Cmnt.Size = new Size(113, 22);
      this.miColor_Cmnt.Text = "Color...";
      this.miColor_Cmnt.Click += new EventHandler(this.Click_miColor_Cmnt);
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange(new ToolStripItem[] {
        this.miFont,
        this.toolStripSeparator6,
        this.miDefaultView_Form});
      this.menuOnEmpty.Name = "menuOnEmpty";
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new Size(194, 54);
      // 
      // miFont
      // 
      this.miFont.Name = "miFont";
      this.miFont.Size = new Size(193, 22);
      this.miFont.Text = "Font...";
      this.miFont.Click += new EventHandler(this.Click_miFont);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new Size(190, 6);
      // 
      // miDefaultView_Form
      // 
      this.miDefaultView_Form.Name = "miDefaultView_Form";
      this.miDefaultView_Form.Size = new Size(193, 22);
      this.miDefaultView_Form.Text = "Default view (form)";
      this.miDefaultView_Form.Click += new EventHandler(this.Click_miDefaultView_Form);
      // 
      // menuOnInfo
      // 
      this.menuOnInfo.Items.AddRange(new ToolStripItem[] {
        this.miModify_Info});
      this.menuOnInfo.Name = "menuOnInfo";
      this.menuOnInfo.ShowImageMargin = false;
      this.menuOnInfo.Size = new Size(128, 48);
      // 
      // miModify_Info
      // 
      this.miModify_Info.Name = "miModify_Info";
      this.miModify_Info.Size = new Size(127, 22);
      this.miModify_Info.Text = "Modify...";
      this.miModify_Info.Click += new EventHandler(this.Click_miModify_Info);
      // 
      // Form_Tuning_Group_Uni
      // 
      this.AutoScaleDimensions = new SizeF(8F, 16F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(516, 381);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_Tuning_Group_Uni";
      this.ShowIcon = false;
      this.Text = "Group tuning";
      this.Load += new EventHandler(this.OnLoad);
      this.MouseUp += new MouseEventHandler(this.OnMouseUp);
      this.ClientSizeChanged += new EventHandler(this.OnClientSizeChanged);
      this.Paint += new PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new MouseEventHandler(this.OnMouseMove);
      this.menuOnGroup.ResumeLayout(false);
      this.menuOnCheckBox.ResumeLayout(false);
      this.menuOnTrackbar.ResumeLayout(false);
      this.menuOnComment.ResumeLayout(false);
      this.menuOnEmpty.ResumeLayout(false);
      this.menuOnInfo.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion Windows Form Designer generated code

    #region Ways_Of_Creation
    public Form_Tuning_Group_Uni(Point ptMouseScreen)
      : base()
    {
      // Menus must exist before the form can be shown; the mover is bound to this form and the
      // title font is derived from the form's own font.
      InitializeComponent();
      ptMouseInit = ptMouseScreen;
      mover = new Mover(this);
      fntSelected = Font;
      FontTitleDefault();
    }

    /// <summary>
    /// Must be called before Show, since OnLoad reads groupSrc; it also marks this form as the
    /// group's tuning form, which OnFormClosing clears again.
    /// </summary>
    public void InitParams(Group_Uni group)
    {
      groupSrc = group;
      groupSrc.TuningForm = this;
    }
    #endregion Ways_Of_Creation

    #region OnEvents
    private void OnLoad(object sender, EventArgs e)
    {
      // A failed or partial restore leaves bRestored false, and DefaultView then replaces any
      // objects the restore had already built.
      RestoreFromRegistry();
      if (!bRestored)
        DefaultView();
      // UpdateFormView must run after either path, because it creates btnLogo and copies
      // groupSrc's current values into the controls, overriding whatever state was restored.
      UpdateFormView();
      // The mover is filled only once every element exists; setting bAfterInit afterwards lets
      // later size changes and mover renewals repaint.
      RenewMover();
      bAfterInit = true;
      // Initial location
      Location = Auxi_Common.FormPosition(this, ptMouseInit, (Int32)(SystemInformation.PrimaryMonitorSize.Width * 0.75), (Int32)(SystemInformation.PrimaryMonitorSize.Height * 0.75), 0);
    }

    private void UpdateFormView()
    {
      // The logo keeps a 1-pixel margin at the bottom-left: with fLogoSide 20 its top is
      // ClientSize.Height - 21. It is rebuilt on every call.
      btnLogo = new Button_Drawing(this, mover, new RectangleF(1, ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide), new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
      btnLogo.Resizing = Resizing.None;
      btnLogo.Movable = false;
      selectorFrameStyle.SelectedStrip = (int)groupSrc.FrameStyle;
      // Frame width 1..3 maps to list index 0..2.
      listboxWidth.SelectedIndex = (int)groupSrc.FrameLineWidth - 1;
      trackbar.Coefficient = Auxi_Colours.Transparency(groupSrc.BackColor_Customized);
      checkboxAsAround_Back.Checked = groupSrc.BackAsAround;
      // With the background "as around" the group has no colour of its own, so the colour button
      // and transparency trackbar are disabled.
      btnClr_Back.Enabled = trackbar.Enabled = !(checkboxAsAround_Back.Checked);
      Boolean b = groupSrc.TitleExist;
      // The title colour and font buttons work only when the group actually shows a title.
      btnClr_Title.Enabled = btnFont_Title.Enabled = b;
      if (b)
        Text = "Group \"" + groupSrc.Title + "\"";
      else
        Text = "Group without title";
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
      // Child tuning forms of the info and check box are closed first, then the group is released
      // from this form, and the layout is saved last.
      CloseTuningForms();
      groupSrc.TuningForm = null;
      SaveIntoRegistry();
    }

    private void OnClientSizeChanged(object sender, EventArgs e)
    {
      // DefaultView and RestoreFromRegistry set ClientSize before btnLogo is created, so without
      // this guard the handler would dereference a null logo.
      if (bAfterInit)
      {
        btnLogo.Location = new PointF(1, ClientSize.Height - (fLogoSide + 1));
        Invalidate();
      }
    }

    private void FontTitleDefault()
    {
      fntTitleDefault = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints, FontStyle.Italic);
    }

    /// <summary>
    /// Lays out all three groups and the info block from scratch and sizes the client area to fit
    /// them.
    /// </summary>
    private void DefaultView()
    {
      Spaces spcDistances = new Spaces(this, fntSelected);
      float xBegin = spcDistances.FormSideSpace;
      // Group "Back"
      DefaultView_groupBack(new PointF(xBegin, 30));
      float tpr = groupBack.TitleProminence;
      groupBack.Location = new PointF(xBegin, spcDistances.FormTopSpace + tpr);
      // Group "Frame"
      DefaultView_groupFrame(new PointF(xBegin, groupBack.Bottom + spcDistances.Ver_betweenFrames + tpr));
      // Group "Title"
      DefaultView_groupTitle(new PointF(groupBack.Right + spcDistances.Hor_betweenFrames, groupBack.Top));
      // Info on menu
      info = new Info_Resizable(this, mover, new PointF(40, groupFrame.Bottom + spcDistances.Ver_betweenFrames), txtInfo, fntSelected, Color.LightCyan);
      // Client size of the form
      ClientSize = Size.Round(new SizeF(Math.Max(groupTitle.Right, info.Right) + spcDistances.FormSideSpace, info.Bottom + spcDistances.FormBtmSpace));
    }

    private void DefaultView_groupTitle(PointF ptLT)
    {
      Spaces spcDistances = new Spaces(this, fntSelected);
      float yBtns = ptLT.Y + 10;
      // Both buttons sit 10 pixels inside the group's corner, side by side with the standard
      // horizontal gap.
      btnClr_Title = new Button_Drawing(this, mover, new RectangleF(ptLT.X + 10, yBtns, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
      btnClr_Title.Resizing = Resizing.None;
      btnFont_Title = new Button_Drawing(this, mover, new RectangleF(btnClr_Title.Right + spcDistances.Hor_betweenFrames, yBtns, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
      btnFont_Title.Resizing = Resizing.None;
      // Group "Title"
      groupTitle = new Group_ElasticFrame(this, mover, ptLT, "Title", new Delegate_Bounds(ElemsArea_groupTitle), new Delegate_Draw(DrawElems_groupTitle), new Delegate_Move(SynchroMove_groupTitle), new Delegate_IntoMover(IntoMover_groupTitle));
      groupTitle.TitleColor = clrTitleDefault;
      groupTitle.TitleFont = fntTitleDefault;
      // The buttons are recreated enabled by default, so their state is synced to the group again
      // here.
      btnClr_Title.Enabled = btnFont_Title.Enabled = groupSrc.TitleExist;
    }

    private void DefaultView_groupBack(PointF ptLT)
    {
      Spaces spcDistances = new Spaces(this, fntSelected);
      Double dblTransparency = Auxi_Colours.Transparency(groupSrc.BackColor_Customized);
      // Trackbar
      trackbar = new Trackbar_GR(this, mover, Side.N, new PointF(60, 100), 140, dblTransparency);
      Auxi_Geometry.MeasureString(this, "Transparency", fntSelected);
      // Three trackbar comments: "0" and "1" at the ends and the caption at the middle, 0.5.
      trackbar.AddComment(0, 6, TextBasis.N, "0", fntSelected);
      trackbar.AddComment(1, 6, TextBasis.N, "1", fntSelected);
      trackbar.AddComment(0.5, 6, TextBasis.N, "Transparency", fntSelected);
      // Comments stay horizontal; they can still be pressed and edited through menuOnComment.
      foreach (Comment_ToRectangle comm in trackbar.Comments)
        comm.Rotatable = false;
      // Parameters of background
      btnClr_Back = new Button_Drawing(this, mover, new RectangleF(trackbar.FrameArea.Left - (1.5F) * nBtnSize, trackbar.FrameArea.Top, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
      btnClr_Back.Resizing = Resizing.None;
      checkboxAsAround_Back = new CheckBox_GR(this, mover, new PointF(btnClr_Back.RectAround.Left, trackbar.RectAround.Bottom + spcDistances.Ver_betweenFrames), "As around", fntSelected);
      groupBack = new Group_ElasticFrame(this, mover, ptLT, "Background", new Delegate_Bounds(ElemsArea_groupBack), new Delegate_Draw(DrawElems_groupBack), new Delegate_Move(SynchroMove_groupBack), new Delegate_IntoMover(IntoMover_groupBack));
      groupBack.TitleColor = clrTitleDefault;
      groupBack.TitleFont = fntTitleDefault;
      // The check box starts unchecked, so its state is copied from the group before the dependent
      // controls are enabled or disabled.
      checkboxAsAround_Back.Checked = groupSrc.BackAsAround;
      btnClr_Back.Enabled = trackbar.Enabled = !(checkboxAsAround_Back.Checked);
    }

    private void DefaultView_groupFrame(PointF ptLT)
    {
      Spaces spcDistances = new Spaces(this, fntSelected);
      // Button
      btnClr_Frame = new Button_Drawing(this, mover, new RectangleF(ptLT.X + 12, ptLT.Y + 12, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
      btnClr_Frame.Resizing = Resizing.None;
      // Line style selector
      selectorFrameStyle = new LineStyleSelector(this, mover, new RectangleF(btnClr_Frame.Right + spcDistances.Hor_betweenFrames, btnClr_Frame.Top, 100, 80), new RectRange(50, 240, 40, 240), LineDir.Ver, 5, (Int32)groupSrc.FrameStyle);
      // Width
      Single sx1 = selectorFrameStyle.Right + spcDistances.Hor_betweenFrames;
      listboxWidth = new ListBox_GR(this, mover, new RectangleF(sx1, selectorFrameStyle.Top + 20, 50, 70), strWidth, fntSelected, (Int32)groupSrc.FrameLineWidth - 1);
      listboxWidth.MaximumHeightLimit = ListMaxHeight.Optimal;
      // OptimalHeight and the comment change the list's surrounding rectangle, so the vertical
      // alignment below is done after them.
      listboxWidth.OptimalHeight();
      listboxWidth.SetComment("Width");
      // Shifts the list so that the top of its surrounding rectangle, comment included, lines up
      // with the selector's top; if the comment adds 18 pixels above the list, the list's top
      // becomes selector.Top + 18.
      listboxWidth.Location = new PointF(listboxWidth.Left, selectorFrameStyle.Top + (listboxWidth.Top - listboxWidth.RectAround.Top));
      // Group "Frame"
      groupFrame = new Group_ElasticFrame(this, mover, ptLT, "Frame", new Delegate_Bounds(ElemsArea_groupFrame), new Delegate_Draw(DrawElems_groupFrame), new Delegate_Move(SynchroMove_groupFrame), new Delegate_IntoMover(IntoMover_groupFrame));
      groupFrame.TitleColor = clrTitleDefault;
      groupFrame.TitleFont = fntTitleDefault;
    }

    /// <summary>
    /// Each ElemsArea delegate returns the union of its inner elements' full rectangles, the area
    /// the elastic frame must enclose.
    /// </summary>
    private RectangleF ElemsArea_groupTitle()
    {
      return RectangleF.Union(btnFont_Title.RectAround, btnClr_Title.RectAround);
    }

    /// <summary>
    /// When the frame is dragged, the SynchroMove delegates shift every inner element by the same
    /// offset so the group moves as one.
    /// </summary>
    private void SynchroMove_groupTitle(Int32 dx, Int32 dy)
    {
      btnClr_Title.Move(dx, dy);
      btnFont_Title.Move(dx, dy);
    }

    private void DrawElems_groupTitle(Graphics grfx)
    {
      btnClr_Title.Draw(grfx);
      btnFont_Title.Draw(grfx);
    }

    /// <summary>
    /// The frame is inserted first and its elements at the same position afterwards, so the
    /// elements come before their frame in the mover's order.
    /// </summary>
    private void IntoMover_groupTitle(Mover mv, Int32 iPos)
    {
      mv.Insert(iPos, groupTitle);
      btnClr_Title.IntoMover(mv, iPos);
      btnFont_Title.IntoMover(mv, iPos);
    }

    private RectangleF ElemsArea_groupBack()
    {
      return RectangleF.Union(RectangleF.Union(btnClr_Back.RectAround, trackbar.RectAround), checkboxAsAround_Back.RectAround);
    }

    private void SynchroMove_groupBack(Int32 dx, Int32 dy)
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

    private void IntoMover_groupBack(Mover mv, Int32 iPos)
    {
      mv.Insert(iPos, groupBack);
      trackbar.IntoMover(mv, iPos);
      checkboxAsAround_Back.IntoMover(mv, iPos);
      btnClr_Back.IntoMover(mv, iPos);
    }

    private RectangleF ElemsArea_groupFrame()
    {
      return RectangleF.Union(RectangleF.Union(btnClr_Frame.RectAround, selectorFrameStyle.RectAround), listboxWidth.RectAround);
    }

    private void SynchroMove_groupFrame(Int32 dx, Int32 dy)
    {
      btnClr_Frame.Move(dx, dy);
      selectorFrameStyle.Move(dx, dy);
      listboxWidth.Move(dx, dy);
    }

    private void DrawElems_groupFrame(Graphics grfx)
    {
      listboxWidth.Draw(grfx);
      selectorFrameStyle.Draw(grfx);
      btnClr_Frame.Draw(grfx);
    }

    private void IntoMover_groupFrame(Mover mv, Int32 iPos)
    {
      mv.Insert(iPos, groupFrame);
      listboxWidth.IntoMover(mv, iPos);
      selectorFrameStyle.IntoMover(mv, iPos);
      btnClr_Frame.IntoMover(mv, iPos);
    }

    /// <summary>
    /// The mover is cleared and refilled whenever elements have been replaced, since it would
    /// otherwise keep references to discarded objects.
    /// </summary>
    private void RenewMover()
    {
      mover.Clear();
      // Each insertion goes to position 0, pushing earlier ones back: groupTitle, inserted last,
      // ends up first and btnLogo last.
      btnLogo.IntoMover(mover, 0);
      info.IntoMover(mover, 0);
      groupBack.IntoMover(mover, 0);
      groupFrame.IntoMover(mover, 0);
      groupTitle.IntoMover(mover, 0);
      if (bAfterInit)
        Invalidate();
    }

    private void OnPaint(object sender, PaintEventArgs e)
    {
      Graphics grfx = e.Graphics;
      // Later draws paint over earlier ones, so the groups cover the logo and info where they
      // overlap.
      btnLogo.Draw(grfx);
      info.Draw(grfx);
      groupBack.Draw(grfx);
      groupFrame.Draw(grfx);
      groupTitle.Draw(grfx);
    }

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
      ptMouse_Down = e.Location;
      // Each caught type receives Press with the node under the cursor. Only the group, button and
      // comment are stored, because later handlers need to know which instance was hit.
      if (mover.Catch(e.Location, e.Button))
      {
        GraphicalObject goCaught = mover.CaughtSource;
        Int32 nNode = mover.CaughtNode;
        if (goCaught is Group_ElasticFrame)
        {
          groupPressed = goCaught as Group_ElasticFrame;
          groupPressed.Press(e.Location, e.Button, nNode);
        }
        else if (goCaught is Button_GR)
        {
          btnPressed = goCaught as Button_GR;
          btnPressed.Press(e.Location, e.Button, nNode);
          // Repaint at once so the pressed look of the button shows.
          Invalidate();
        }
        else if (goCaught is Trackbar_GR)
        {
          trackbar.Press(e.Location, e.Button, nNode);
        }
        else if (goCaught is LineStyleSelector)
        {
          selectorFrameStyle.Press(e.Location, e.Button, nNode);
        }
        else if (goCaught is ListBox_GR)
        {
          listboxWidth.Press(e.Location, e.Button, nNode);
        }
        else if (goCaught is CheckBox_GR)
        {
          checkboxAsAround_Back.Press(e.Location, e.Button, nNode);
        }
        else if (goCaught is Comment_ToRectangle)
        {
          cmntPressed = goCaught as Comment_ToRectangle;
          cmntPressed.Press(e.Location, e.Button, nNode);
        }
        else if (goCaught is Info_Resizable)
        {
          info.Press(e.Location, e.Button, nNode);
        }
      }
      // Cleared on every press so that assigning a menu on release, even the same menu as last
      // time, counts as a change and raises ContextMenuStripChanged.
      ContextMenuStrip = null;
    }

    private void OnMouseUp(object sender, MouseEventArgs e)
    {
      ptMouse_Up = e.Location;
      // A release within 3 pixels of the press counts as a click and anything farther as a drag;
      // for example, down at (10,10) and up at (12,12) gives about 2.83, a click.
      Double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
      Int32 nPressed, nReleased;
      if (mover.Release(out nPressed, out nReleased))
      {
        GraphicalObject goReleased = mover.ReleasedSource;
        Int64 iReleased = goReleased.ID;
        if (e.Button == MouseButtons.Left)
        {
          // A button acts only if it was released on its body within the click distance, and is
          // found by comparing object IDs.
          if (goReleased is Button_GR && btnPressed.Enabled)
          {
            // It's a jump by a button
            if (nReleased == Button_GR.Node_Body && dist <= 3)
            {
              // It was released in the same button
              if (iReleased == btnClr_Back.ID)
                ChangeBackColor();
              else if (iReleased == btnClr_Frame.ID)
                ChangeFrameColor();
              else if (iReleased == btnClr_Title.ID)
                ChangeTitleColor();
              else if (iReleased == btnFont_Title.ID)
                ChangeTitleFont();
              else if (iReleased == btnLogo.ID)
                ShowAboutLibrary();
            }
            // The button's pressed state is cleared whatever was released, and the mover is
            // renewed because a colour or font dialog may have run in between.
            btnPressed.Pressed = false;
            RenewMover();
          }
          else if (goReleased is CheckBox_GR && dist <= 3)
          {
            // It was released in CheckBox
            checkboxAsAround_Back.Checked = !(checkboxAsAround_Back.Checked);
            btnClr_Back.Enabled = trackbar.Enabled = !(checkboxAsAround_Back.Checked);
            // The new check box state is copied to the group and the owner is notified through
            // Changed.
            groupSrc.BackAsAround = checkboxAsAround_Back.Checked;
            UpdateSourceForm();
            Invalidate();
          }
          else if (goReleased is ListBox_GR && dist <= 3)
          {
            if (listboxWidth.Enabled && nReleased == ListBox_GR.Node_Body)
            {
              listboxWidth.SelectByPoint(e.Location);
              // Selected index 0..2 becomes frame width 1..3.
              groupSrc.FrameLineWidth = listboxWidth.SelectedIndex + 1;
              UpdateSourceForm();
            }
            Invalidate();
          }
          else if (goReleased is LineStyleSelector && selectorFrameStyle.Enabled && dist <= 3 && nReleased == LineStyleSelector.Node_Body)
          {
            // The strip is computed from the press point, not the release point; the two lie at
            // most 3 pixels apart here.
            Int32 nStrip0 = Auxi_Geometry.StripOfPointInRectangle(
              Rectangle.Round(selectorFrameStyle.RectAround),
              selectorFrameStyle.StripsNumber, selectorFrameStyle.LineDirection, ptMouse_Down);
            // Clamps to the selector's 5 strips: -1 becomes 0 and 7 becomes 4. Values 0..4 are
            // DashStyle Solid through DashDotDot.
            Int32 nStrip = Math.Min(Math.Max(0, nStrip0), 4);
            groupSrc.FrameStyle = (DashStyle)nStrip;
            UpdateSourceForm();
            selectorFrameStyle.SelectedStrip = nStrip;
            Invalidate();
          }
        }
        else if (e.Button == MouseButtons.Right && dist <= 3)
        {
          // Assigning a menu raises ContextMenuStripChanged, whose handler shows it; a right click
          // on anything not listed shows no menu.
          if (goReleased is Group_ElasticFrame)
            this.ContextMenuStrip = menuOnGroup;
          else if (goReleased is CheckBox_GR)
            this.ContextMenuStrip = menuOnCheckBox;
          else if (goReleased is Trackbar_GR)
            this.ContextMenuStrip = menuOnTrackbar;
          else if (goReleased is Comment_ToRectangle)
            this.ContextMenuStrip = menuOnComment;
          else if (goReleased is Info_Resizable)
            this.ContextMenuStrip = menuOnInfo;
        }
      }
      else if (e.Button == MouseButtons.Right && dist <= 3)
      {
        // A right click on empty space, where nothing was caught, opens the form-wide menu.
        this.ContextMenuStrip = menuOnEmpty;
      }
    }

    /// <summary>
    /// Every edit written into groupSrc is followed by this call so the owner of the group can
    /// redraw it.
    /// </summary>
    private void UpdateSourceForm()
    {
      if (Changed != null)
        Changed(this, new EventArgs());
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
      if (mover.Move(e.Location))
      {
        GraphicalObject goCaught = mover.CaughtSource;
        Int32 nNode = mover.CaughtNode;
        // While the trackbar slider is dragged, the group's background keeps its colour and gets
        // the transparency read from the slider position.
        if (goCaught is Trackbar_GR && nNode == Trackbar_GR.Node_Slider)
        {
          Color clrBack = Auxi_Colours.TransparentColor(groupSrc.BackColor_Customized, trackbar.Coefficient);
          groupSrc.BackColor_Customized = clrBack;
          UpdateSourceForm();
        }
        // Any successful move may shift an element, so every elastic frame is recalculated around
        // its contents.
        UpdateAllGroups();
        Invalidate();
      }
    }

    private void OnContextMenuChanged(object sender, EventArgs e)
    {
      if (ContextMenuStrip != null)
      {
        CloseTuningForms();
        // The menu opens at the press point, which lies within 3 pixels of the release.
        ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
      }
    }

    private void CloseTuningForms()
    {
      info.CloseTuningForm();
      checkboxAsAround_Back.CloseTuningForm();
    }

    /// <summary>
    /// Callback passed to the element tuning forms; their changes may resize elements, so the
    /// frames are updated before repainting.
    /// </summary>
    private void ParamsChanged(Object sender, EventArgs ea)
    {
      UpdateAllGroups();
      Invalidate();
    }

    private void UpdateAllGroups()
    {
      groupBack.Update();
      groupTitle.Update();
      groupFrame.Update();
    }
    #endregion OnEvents


    #region ChangeAttributes
    private void ChangeBackColor()
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = groupSrc.BackColor_Customized;
      if (cd.ShowDialog() == DialogResult.OK)
      {
        Color clrSelc = cd.Color;
        // The chosen colour is combined with the trackbar's current transparency, so picking a
        // colour keeps the transparency the user set.
        Color clrBack = Auxi_Colours.TransparentColor(clrSelc, trackbar.Coefficient);
        groupSrc.BackColor_Customized = clrBack;
        UpdateSourceForm();
      }
    }

    private void ChangeFrameColor()
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = groupSrc.FrameColor;
      if (cd.ShowDialog() == DialogResult.OK)
      {
        groupSrc.FrameColor = cd.Color;
        UpdateSourceForm();
      }
    }

    private void ChangeTitleColor()
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = groupSrc.TitleColor;
      if (cd.ShowDialog() == DialogResult.OK)
      {
        groupSrc.TitleColor = cd.Color;
        UpdateSourceForm();
      }
    }

    private void ChangeTitleFont()
    {
      FontDialog fd = new FontDialog();
      fd.Font = groupSrc.TitleFont;
      if (fd.ShowDialog() == DialogResult.OK)
      {
        groupSrc.TitleFont = fd.Font;
        UpdateSourceForm();
      }
    }
    #endregion ChangeAttributes

    #region ShowFormsOfLibrary
    private void ShowAboutLibrary()
    {
      // The about form is positioned at the screen point of the logo's centre.
      Form_AboutLibrary fm = new Form_AboutLibrary(this.PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
      fm.ShowDialog();
    }

    #endregion ShowFormsOfLibrary



    #region MenuEvents
    private void Click_miDefaultView_Group(Object sender, EventArgs e)
    {
      // Only the pressed group is rebuilt at its current top-left; the final else covers
      // groupFrame.
      PointF ptUL = groupPressed.Location;
      if (groupPressed.ID == groupBack.ID)
        DefaultView_groupBack(ptUL);
      else if (groupPressed.ID == groupTitle.ID)
        DefaultView_groupTitle(ptUL);
      else
        DefaultView_groupFrame(ptUL);
      // The rebuilt elements are new objects, so the mover must be refilled.
      RenewMover();
    }

    private void Click_miModify_CheckBox(Object sender, EventArgs e)
    {
      // The tuning forms open at the release point and report changes back through ParamsChanged.
      checkboxAsAround_Back.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
    }

    private void Click_miModify_Trackbar(Object sender, EventArgs e)
    {
      trackbar.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
    }

    private void Click_miFont_Cmnt(Object sender, EventArgs e)
    {
      FontDialog fd = new FontDialog();
      fd.Font = cmntPressed.Font;
      if (fd.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.Font = fd.Font;
        // Only the comment font alters sizes, so only here must the frames be updated; a colour
        // change just needs a repaint.
        UpdateAllGroups();
        Invalidate();
      }
    }

    private void Click_miColor_Cmnt(Object sender, EventArgs e)
    {
      ColorDialog cd = new ColorDialog();
      cd.Color = cmntPressed.Color;
      if (cd.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.Color = cd.Color;
        Invalidate();
      }
    }

    private void Click_miModify_Info(Object sender, EventArgs e)
    {
      info.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
    }

    private void Click_miFont(Object sender, EventArgs e)
    {
      FontDialog fd = new FontDialog();
      fd.Font = fntSelected;
      if (fd.ShowDialog() == DialogResult.OK)
      {
        fntSelected = fd.Font;
        // fntTitleDefault is recomputed for groups built later by a default view, while the
        // existing titles take the selected font itself, not the italic copy.
        FontTitleDefault();
        // Changes everywhere
        checkboxAsAround_Back.Font = fntSelected;
        trackbar.CommentsFont = fntSelected;
        listboxWidth.Font = fntSelected;
        groupBack.TitleFont = fntSelected;
        groupTitle.TitleFont = fntSelected;
        groupFrame.TitleFont = fntSelected;
        UpdateAllGroups();
        Invalidate();
      }
    }

    private void Click_miDefaultView_Form(Object sender, EventArgs e)
    {
      // Rebuilds every element, then repeats the same sync and mover steps OnLoad takes.
      DefaultView();
      UpdateFormView();
      RenewMover();

    }
    #endregion MenuEvents

    #region RegistryEvents
    private void SaveIntoRegistry()
    {
      String strKeyCurUser = Auxi_DLL_Internal.PathDefinedByExecutable();
      // The key path is the executable-defined prefix with this form's subkey appended;
      // RestoreFromRegistry builds the identical path.
      strKeyCurUser += strAddRegKey;

      RegistryKey reg = null;
      try
      {
        reg = Registry.CurrentUser.CreateSubKey(strKeyCurUser);
        if (reg != null)
        {
          // Six strings in a fixed order: version, client width, client height, font name, point
          // size and style; RestoreFromRegistry expects exactly this count and the same version.
          reg.SetValue(nameMain, new String[] {
            m_version.ToString(),
            ClientSize.Width.ToString(), ClientSize.Height.ToString(),
            fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((Int32)fntSelected.Style).ToString()
          }, RegistryValueKind.MultiString);
          // Each element writes under its own value name, and FromRegistry must use the same names
          // when restoring.
          info.IntoRegistry(reg, "Info");
          // In "groupBack"
          groupBack.IntoRegistry(reg, "groupBack");
          btnClr_Back.IntoRegistry(reg, "btnClr_Back");
          trackbar.IntoRegistry(reg, "trackbar");
          checkboxAsAround_Back.IntoRegistry(reg, "checkboxAsAround_Back");
          // In "groupTitle"
          groupTitle.IntoRegistry(reg, "groupTitle");
          btnClr_Title.IntoRegistry(reg, "btnClr_Title");
          btnFont_Title.IntoRegistry(reg, "btnFont_Title");
          // In "groupFrame"
          groupFrame.IntoRegistry(reg, "groupFrame");
          btnClr_Frame.IntoRegistry(reg, "btnClr_Frame");
          selectorFrameStyle.IntoRegistry(reg, "selectorFrameStyle");
          listboxWidth.IntoRegistry(reg, "listboxWidth");
        }
      }
      catch { }
      finally
      {
        // Any exception is swallowed, so saving the layout never blocks closing; the key is closed
        // on every path.
        if (reg != null) reg.Close();
      }
    }

    private void RestoreFromRegistry()
    {
      String strKeyCurUser = Auxi_DLL_Internal.PathDefinedByExecutable();
      strKeyCurUser += strAddRegKey;

      RegistryKey reg = null;
      try
      {
        reg = Registry.CurrentUser.OpenSubKey(strKeyCurUser);
        if (reg != null)
        {
          String[] astr = (String[])reg.GetValue(nameMain);
          // A missing value, a wrong count or a different m_version discards all saved state and
          // leaves the default layout to OnLoad.
          if (astr == null || astr.Length != 6 || Convert.ToInt32(astr[0]) != m_version)
            return;
          // Client size comes from entries 1 and 2 and the font from entries 3 to 5; if the font
          // cannot be rebuilt, the current one is kept.
          ClientSize = Auxi_Convert.ToSize(astr, 1);
          fntSelected = Auxi_Convert.ToFont(astr, 3) ?? fntSelected;
          // Info
          info = Info_Resizable.FromRegistry(this, mover, reg, "Info");
          if (info == null || fntSelected == null)
            return;
          // The title default must follow the restored font before the groups are rebuilt.
          FontTitleDefault();
          // groupBack
          btnClr_Back = Button_Drawing.FromRegistry(this, mover, reg, "btnClr_Back", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
          trackbar = Trackbar_GR.FromRegistry(this, mover, reg, "trackbar");
          checkboxAsAround_Back = CheckBox_GR.FromRegistry(this, mover, reg, "checkboxAsAround_Back");
          // Each group's elements are restored before its frame, because the frame's delegates
          // refer to those element fields.
          if (btnClr_Back == null || trackbar == null || checkboxAsAround_Back == null)
            return;
          groupBack = Group_ElasticFrame.FromRegistry(this, mover, reg, "groupBack", new Delegate_Bounds(ElemsArea_groupBack), new Delegate_Draw(DrawElems_groupBack), new Delegate_Move(SynchroMove_groupBack), new Delegate_IntoMover(IntoMover_groupBack));
          if (groupBack == null)
            return;
          // groupTitle
          btnClr_Title = Button_Drawing.FromRegistry(this, mover, reg, "btnClr_Title", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
          btnFont_Title = Button_Drawing.FromRegistry(this, mover, reg, "btnFont_Title", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
          if (btnClr_Title == null || btnFont_Title == null)
            return;
          groupTitle = Group_ElasticFrame.FromRegistry(this, mover, reg, "groupTitle", new Delegate_Bounds(ElemsArea_groupTitle), new Delegate_Draw(DrawElems_groupTitle), new Delegate_Move(SynchroMove_groupTitle), new Delegate_IntoMover(IntoMover_groupTitle));
          if (groupTitle == null)
            return;
          // groupFrame
          btnClr_Frame = Button_Drawing.FromRegistry(this, mover, reg, "btnClr_Frame", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
          selectorFrameStyle = LineStyleSelector.FromRegistry(this, mover, reg, "selectorFrameStyle");
          listboxWidth = ListBox_GR.FromRegistry(this, mover, reg, "listboxWidth");
          if (btnClr_Frame == null || selectorFrameStyle == null || listboxWidth == null)
            return;
          groupFrame = Group_ElasticFrame.FromRegistry(this, mover, reg, "groupFrame", new Delegate_Bounds(ElemsArea_groupFrame), new Delegate_Draw(DrawElems_groupFrame), new Delegate_Move(SynchroMove_groupFrame), new Delegate_IntoMover(IntoMover_groupFrame));
          if (groupFrame == null)
            return;
          // Reached only when every element was rebuilt; any earlier return leaves bRestored
          // false.
          bRestored = true;
        }
      }
      catch { }
      finally
      {
        // As with saving, exceptions are swallowed and the key is closed on every path.
        if (reg != null) reg.Close();
      }
    }
    #endregion RegistryEvents
  }
}

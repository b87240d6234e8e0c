/*
 * A dialog that lists the given view names in a movable list box, with a Show button and an info
 * panel, all drawn by the form itself and moved by the user through a shared Mover. The
 * constructor stores the names and a valid starting index. OnLoad restores the saved layout from
 * the registry, or builds a default one, then UpdateView loads the current names and RenenewMover
 * registers the objects for moving. Mouse handlers use the Mover to select a name, to close with
 * OK on a click of Show, or to pick a context menu, which OnContextMenuChanged then displays.
 * Closing saves the layout, and SelectedViewOrder gives the chosen index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using MoveGraphLibrary;

namespace UserDrivenApplications
{
  /// <summary>
  /// Displays the names of existing views and allows to select one of them.
  /// </summary>
  public class Form_Functions_SelectView : Form
  {
    /// <summary>
    /// Appended to Form_Main.strRegKey to form this dialog's own registry subkey.
    /// </summary>
    private const string strAddRegKey = "Form_Functions_SelectView";
    private const string nameMain = "Main";
    /// <summary>
    /// Written as the first saved string; RestoreFromRegistry ignores saved data whose number
    /// differs, so changing it discards every saved layout.
    /// </summary>
    private int m_version = 823;

    /// <param name="names">Existing names of views</param>
    /// <param name="iCurName">Order number of the name of the current view</param>
    public Form_Functions_SelectView(List<string> names, int iCurName)
    {
      InitializeComponent();
      mover = new Mover(this);
      strExistingNames = names;
      // Out-of-range or empty input gives -1 (nothing selected). For example, with 3 names an
      // iCurName of 1 keeps 1, while 3 or -2 give -1.
      if (strExistingNames.Count > 0 && 0 <= iCurName && iCurName < strExistingNames.Count)
      {
        iSelectedView = iCurName;
      }
      else
      {
        iSelectedView = -1;
      }
      // until now selected font is the default one. It can be changed via restore or menu-on-empty
      fntSelected = Font;
    }

    private void OnLoad(object sender, EventArgs e)
    {
      // A partial or failed restore leaves bRestored false, and DefaultView then rebuilds all
      // three objects, replacing anything half-restored.
      RestoreFromRegistry();
      if (!bRestored)
      {
        DefaultView();
      }
      // Needed after a restore too, because the restored list box may hold names from an earlier
      // session; this replaces them with the current list.
      UpdateView();
      RenewMover();
      // Set last so that RenewMover above does not call Invalidate while the form is still
      // loading.
      bAfterInit = true;            // after form initialization
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
      // Tuning forms are closed before saving.
      CloseTuningForms();
      SaveIntoRegistry();
    }

    private void DefaultView()
    {
      // RestoreFromRegistry can leave the font null when conversion fails, so the form's font is
      // used in its place.
      if (fntSelected == null)
      {
        fntSelected = Font;
      }
      Spaces spaces = new Spaces(this, fntSelected);
      // Select needed view
      listboxViews = new ListBox_GR(this, mover, new RectangleF(
        spaces.FormSideSpace, 40,
        220, 140), strExistingNames.ToArray(), fntSelected, iSelectedView);
      listboxViews.SetComment(Side.N, SideAlignment.Left, "Existing views", fntSelected);

      // Button Show
      float btnHeight = 30;
      // Placed right of the list, with its top at the list's vertical middle. With the list top at
      // 40 and height 140, the button top is 110.
      btnShow = new Button_Text(this, mover, new RectangleF(listboxViews.Right + spaces.Hor_betweenFrames,
        listboxViews.Top + listboxViews.Height / 2,
        100, btnHeight), "Show", fntSelected);

      // Info about actions
      info = new Info_Resizable(this, mover, new PointF(spaces.FormSideSpace,
        Math.Max(listboxViews.Bottom, btnShow.Bottom) + spaces.Ver_betweenFrames), txtInfo,
        fntSelected, Color.Lime);

      // Client size
      ClientSize = Size.Round(new SizeF(Math.Max(btnShow.Right, info.Right) + spaces.FormSideSpace,
        info.Bottom + spaces.FormBtmSpace));
    }

    private void UpdateView()
    {
      listboxViews.Items = strExistingNames;
      listboxViews.SelectedIndex = iSelectedView;
      // Show stays disabled while the index is -1.
      btnShow.Enabled = iSelectedView >= 0;
    }

    private void RenewMover()
    {
      // Objects are re-registered from scratch, so this must run after any of them is recreated.
      mover.Clear();
      info.IntoMover(mover, 0);
      listboxViews.IntoMover(mover, 0);
      btnShow.IntoMover(mover, 0);
      // Skipped during OnLoad, where the first paint follows anyway.
      if (bAfterInit)
      {          // after initialization of the form
        Invalidate();
      }
    }

    private void OnPaint(object sender, PaintEventArgs e)
    {
      Graphics gr = e.Graphics;
      info.Draw(gr);
      listboxViews.Draw(gr);
      btnShow.Draw(gr);
    }

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
      ptMouse_Down = e.Location;
      if (mover.Catch(e.Location, e.Button, true))
      {                   // source is near the point e.Location
        // Get object and node
        GraphicalObject source = mover.CaughtSource;
        int node = mover.CaughtNode;

        // Press the object
        if (source is ListBox_GR)
        {                    // listboxViews
          listboxViews.Press(e.Location, e.Button, node);
        }
        else if (source is Button_Text)
        {            // btnShow has been pressed
          btnShow.Press(e.Location, e.Button, node);
          Invalidate();
        }
        else if (source is Comment_ToRectangle)
        {         // a node of a comment has been pressed
          // Kept so the comment menu handlers later act on this same comment.
          cmntPressed = source as Comment_ToRectangle;
          cmntPressed.Press(e.Location, e.Button, node);
        }
        else if (source is Info_Resizable)
        {                     // a node of Info object has been pressed
          info.Press(e.Location, e.Button, node);
        }
      }
      // Clearing it here makes the assignment on mouse up a real change, so
      // ContextMenuStripChanged fires even when the same menu is chosen twice.
      ContextMenuStrip = null;
    }

    private void OnMouseUp(object sender, MouseEventArgs e)
    {
      ptMouse_Up = e.Location;
      // A press and release no more than 3 pixels apart count as a click, not a drag. Moving from
      // (50,60) to (52,61) gives about 2.24, so it counts as a click.
      double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

      // Release of the mover
      int iCaughtNode;
      int iIntersNode;
      if (mover.Release(out iCaughtNode, out iIntersNode))
      {
        // Get object and node
        GraphicalObject source = mover.ReleasedSource;

        // React on releasing of the caught object and intersection
        if (e.Button == MouseButtons.Left)
        {           // left mouse button
          if (source is ListBox_GR)
          {                  // item of the table has been released
            if (dist <= 3 &&
                iIntersNode == ListBox_GR.Node_Body)
            {
              // Selection happens only on a click inside the list's body, not after moving the
              // list.
              listboxViews.SelectByPoint(e.Location);
              iSelectedView = listboxViews.SelectedIndex;
              btnShow.Enabled = iSelectedView >= 0;
            }
            Invalidate();           // to image selection 
          }
          else if (source is Button_Text &&
             btnShow.Enabled &&
             dist <= 3 &&
             iIntersNode == Button_GR.Node_Body)
          {
            // Setting OK before Close lets the caller tell a Show click from other ways of
            // closing.
            DialogResult = DialogResult.OK;
            Close();
          }
        }
        else if (e.Button == MouseButtons.Right && dist <= 3)
        {      // right mouse button
          if (source is Button_Text)
          {
            // Each assignment raises ContextMenuStripChanged, which shows the menu.
            ContextMenuStrip = menuOnButton;
          }
          else if (source is ListBox_GR)
          {
            ContextMenuStrip = menuOnList;
          }
          else if (source is Comment_ToRectangle)
          {
            ContextMenuStrip = menuOnComment;
          }
          else if (source is Info_Resizable)
          {
            ContextMenuStrip = menuOnInfo;
          }
        }
      }
      else
      {                            // no object has been caught
        if (e.Button == MouseButtons.Right && dist <= 3)
        {  // right mouse button
          // A right click on empty space offers the form-wide font and default view commands.
          ContextMenuStrip = menuOnEmpty;
        }
      }
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
      // Repaints only while something is being moved or the pointer changes over a node.
      if (mover.Move(e.Location))
      {                 // mouse pointer is near an object node
        Invalidate();
      }
    }

    private void OnContextMenuChanged(object sender, EventArgs e)
    {
      // Null after the reset in OnMouseDown, so nothing is shown then.
      if (ContextMenuStrip != null)
      {
        CloseTuningForms();
        // The menu appears where the mouse was released.
        ContextMenuStrip.Show(PointToScreen(ptMouse_Up));
      }
    }

    private void CloseTuningForms()
    {
      btnShow.CloseTuningForm();
      info.CloseTuningForm();
    }

    private Font fntSelected;
    private Mover mover;
    private Point ptMouse_Down;
    private Point ptMouse_Up;

    private ListBox_GR listboxViews;
    private Comment_ToRectangle cmntPressed;

    private Button_Text btnShow;

    private string txtInfo = "Select the needed view\nand press button Show.";

    /// <summary>
    /// Parameters have been changed by tuning form - show them.
    /// </summary>
    private void ParametersChanged(object sender, EventArgs ea)
    {
      Invalidate();
    }

    /// <summary>
    /// Order number of the view selected by the user
    /// </summary>
    public int SelectedViewOrder
    {
      // -1 when no view has been selected.
      get { return iSelectedView; }
    }

    private int iSelectedView;

    /// <summary>
    /// Existing names of views
    /// </summary>
    List<string> strExistingNames;

    /// <summary>
    /// Change font of list of views
    /// </summary>
    private void Click_miFont_List(object sender, EventArgs e)
    {
      FontDialog dlg = new FontDialog();
      dlg.Font = listboxViews.Font;
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        listboxViews.Font = dlg.Font;
        Invalidate();
      }
    }

    /// <summary>
    /// Show tuning form for the command button
    /// </summary>
    private void Click_miModify_Button(object sender, EventArgs e)
    {
      // Anchors the tuning form 4 pixels left of and 3 pixels above the button's lower right
      // corner.
      Point ptAttach = Point.Round(new PointF(
        btnShow.Right - 4, btnShow.Bottom - 3));
      // ParametersChanged repaints after each change made in the tuning form.
      btnShow.Modify(new EventHandler(ParametersChanged), PointToScreen(ptAttach));
    }

    /// <summary>
    /// Fix state of menu "on comment"
    /// </summary>
    private void Opening_menuOnComment(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Shows the pressed comment's orientation as a check mark, so cmntPressed must already be
      // set by OnMouseDown.
      ToolStripItemCollection items = menuOnComment.Items;
      (items["miHorizontal_Cmnt"] as ToolStripMenuItem).Checked =
        cmntPressed.Horizontal;
    }

    private void Click_miFont_Cmnt(object sender, EventArgs e)
    {
      FontDialog dlg = new FontDialog();
      dlg.Font = cmntPressed.Font;
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.Font = dlg.Font;
        Invalidate();
      }
    }

    private void Click_miColor_Cmnt(object sender, EventArgs e)
    {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = cmntPressed.Color;
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.Color = dlg.Color;
        Invalidate();
      }
    }

    private void Click_miBasis_Cmnt(object sender, EventArgs e)
    {
      // The basis selection form opens at the point where the menu was called.
      Form_BasisPointSelection form = new Form_BasisPointSelection(PointToScreen(ptMouse_Up),
        cmntPressed.TextBasis);
      if (form.ShowDialog() == DialogResult.OK)
      {
        cmntPressed.TextBasis = form.SelectedBasis;
        Invalidate();
      }
    }

    private void Click_miHorizontal_Cmnt(object sender, EventArgs e)
    {
      cmntPressed.Horizontal = true;
      // Calls RenewMover rather than only Invalidate, so the comment is registered again after its
      // orientation changes.
      RenewMover();
    }

    /// <summary>
    /// Show tuning form for the object which shows information about the task.
    /// </summary>
    private void Click_miModify_Info(object sender, EventArgs e)
    {
      info.Modify(new EventHandler(ParametersChanged), PointToScreen(ptMouse_Up));
    }

    private Info_Resizable info;

    /// <summary>
    /// True if the form has been already initialized and may be repainted.
    /// </summary>
    private bool bAfterInit;

    /// <summary>
    /// True if the form variables have been restored.
    /// </summary>
    private bool bRestored;

    /// <summary>
    /// Change font after clicking "Font..."
    /// </summary>
    private void Click_miFont(object sender, EventArgs e)
    {
      FontDialog dlg = new FontDialog();
      dlg.Font = fntSelected;
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        fntSelected = dlg.Font;
        // All three objects share the new font.
        listboxViews.Font = btnShow.Font = info.Font = fntSelected;
        Invalidate();
      }
    }

    private void Click_miDefaultView(object sender, EventArgs e)
    {
      // Builds new objects at default places with the current font; they must then be filled and
      // registered again.
      DefaultView();
      UpdateView();
      RenewMover();
    }

    private void SaveIntoRegistry()
    {
      string strKey = Form_Main.strRegKey + strAddRegKey;
      Microsoft.Win32.RegistryKey appKey = null;
      try
      {
        // CreateSubKey opens the key or creates it when it is missing.
        appKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey);
        if (appKey != null)
        {
          // Save settings from the form as is
          string[] values = new string[]{
            m_version.ToString(),
            ClientSize.Width.ToString(),
            ClientSize.Height.ToString(),
            fntSelected.Name.ToString(),
            fntSelected.SizeInPoints.ToString(),
            ((int)fntSelected.Style).ToString()};
          // Six strings in fixed order: version, width, height, font name, size in points, style.
          // RestoreFromRegistry depends on this count and order.
          appKey.SetValue(nameMain, values, Microsoft.Win32.RegistryValueKind.MultiString);
          // These value names must match the ones RestoreFromRegistry reads.
          info.IntoRegistry(appKey, "Info");
          listboxViews.IntoRegistry(appKey, "listboxViews");
          btnShow.IntoRegistry(appKey, "btnShow");
        }
      }
      catch
      {
      }
      finally
      {
        // The key is closed in finally, so a failed save still releases it.
        if (appKey != null)
        {
          appKey.Close();
        }
      }
    }

    private void RestoreFromRegistry()
    {
      string strKey = Form_Main.strRegKey + strAddRegKey;
      Microsoft.Win32.RegistryKey appKey = null;
      try
      {
        // Returns null when nothing has been saved yet, and then no restore happens.
        appKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey);
        if (appKey != null)
        {
          // Restore size of the form and settings
          string[] values = appKey.GetValue(nameMain) as string[];
          // A non-numeric version string throws, and the empty catch then leaves bRestored false,
          // the same as a mismatch.
          if (values == null || values.Length != 6 || Convert.ToInt32(values[0]) != m_version)
          {
            return;
          }
          // Width and height are read from indexes 1 and 2, and the font from index 3 onward.
          ClientSize = Auxi_Convert.ToSize(values, 1);
          fntSelected = Auxi_Convert.ToFont(values, 3);
          // Restore info
          info = Info_Resizable.FromRegistry(this, mover, appKey, "Info");
          // Restore listboxViews
          listboxViews = ListBox_GR.FromRegistry(this, mover, appKey, "listboxViews");
          // Restore btnShow
          btnShow = Button_Text.FromRegistry(this, mover, appKey, "btnShow");
          // Any missing piece leaves bRestored false, so OnLoad falls back to DefaultView.
          if (info == null || fntSelected == null || listboxViews == null || btnShow == null)
          {
            return;
          }
          bRestored = true;
        }
      }
      catch
      {
      }
      finally
      {
        if (appKey != null)
        {
          appKey.Close();
        }
      }
    }

    private System.ComponentModel.IContainer components = null;
    private ContextMenuStrip menuOnEmpty;
    private ToolStripMenuItem miFont;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem miDefaultView;
    private ContextMenuStrip menuOnButton;
    private ToolStripMenuItem miModify_Button;
    private ContextMenuStrip menuOnList;
    private ToolStripMenuItem miFont_List;
    private ContextMenuStrip menuOnInfo;
    private ToolStripMenuItem miModify_Info;
    private ContextMenuStrip menuOnComment;
    private ToolStripMenuItem miFont_Cmnt;
    private ToolStripMenuItem miColor_Cmnt;
    private ToolStripMenuItem miBasis_Cmnt;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem miHorizontal_Cmnt;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the five context menus and attaches the form's load, paint, mouse, menu-change and
    /// closing handlers.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.menuOnEmpty = new ContextMenuStrip(this.components);
      this.miFont = new ToolStripMenuItem();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.miDefaultView = new ToolStripMenuItem();
      this.menuOnButton = new ContextMenuStrip(this.components);
      this.miModify_Button = new ToolStripMenuItem();
      this.menuOnList = new ContextMenuStrip(this.components);
      this.miFont_List = new ToolStripMenuItem();
      this.menuOnInfo = new ContextMenuStrip(this.components);
      this.miModify_Info = new ToolStripMenuItem();
      this.menuOnComment = new ContextMenuStrip(this.components);
      this.miFont_Cmnt = new ToolStripMenuItem();
      this.miColor_Cmnt = new ToolStripMenuItem();
      this.miBasis_Cmnt = new ToolStripMenuItem();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.miHorizontal_Cmnt = new ToolStripMenuItem();
      this.menuOnEmpty.SuspendLayout();
      this.menuOnButton.SuspendLayout();
      this.menuOnList.SuspendLayout();
      this.menuOnInfo.SuspendLayout();
      this.menuOnComment.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange(new ToolStripItem[] {
        this.miFont,
        this.toolStripSeparator1,
        this.miDefaultView});
      this.menuOnEmpty.Name = "menuOnEmpty";
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new Size(146, 54);
      // 
      // miFont
      // 
      this.miFont.Name = "miFont";
      this.miFont.Size = new Size(145, 22);
      this.miFont.Text = "Font...";
      this.miFont.Click += new EventHandler(this.Click_miFont);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new Size(142, 6);
      // 
      // miDefaultView
      // 
      this.miDefaultView.Name = "miDefaultView";
      this.miDefaultView.Size = new Size(145, 22);
      this.miDefaultView.Text = "Default view";
      this.miDefaultView.Click += new EventHandler(this.Click_miDefaultView);
      // 
      // menuOnButton
      // 
      this.menuOnButton.Items.AddRange(new ToolStripItem[] {
        this.miModify_Button});
      this.menuOnButton.Name = "menuOnCmnt";
      this.menuOnButton.ShowImageMargin = false;
      this.menuOnButton.Size = new Size(125, 26);
      // 
      // miModify_Button
      // 
      this.miModify_Button.Name = "miModify_Button";
      this.miModify_Button.Size = new Size(124, 22);
      this.miModify_Button.Text = "Modify...";
      this.miModify_Button.Click += new EventHandler(this.Click_miModify_Button);
      // 
      // menuOnList
      // 
      this.menuOnList.Items.AddRange(new ToolStripItem[] {
        this.miFont_List});
      this.menuOnList.Name = "menuOnList";
      this.menuOnList.ShowImageMargin = false;
      this.menuOnList.Size = new Size(111, 26);
      // 
      // miFont_List
      // 
      this.miFont_List.Name = "miFont_List";
      this.miFont_List.Size = new Size(110, 22);
      this.miFont_List.Text = "Font...";
      this.miFont_List.Click += new EventHandler(this.Click_miFont_List);
      // 
      // menuOnInfo
      // 
      this.menuOnInfo.Items.AddRange(new ToolStripItem[] {
        this.miModify_Info});
      this.menuOnInfo.Name = "menuOnInfo";
      this.menuOnInfo.ShowImageMargin = false;
      this.menuOnInfo.Size = new Size(125, 26);
      // 
      // miModify_Info
      // 
      this.miModify_Info.Name = "miModify_Info";
      this.miModify_Info.Size = new Size(124, 22);
      this.miModify_Info.Text = "Modify...";
      this.miModify_Info.Click += new EventHandler(this.Click_miModify_Info);
      // 
      // menuOnComment
      // 
      this.menuOnComment.Items.AddRange(new ToolStripItem[] {
        this.miFont_Cmnt,
        this.miColor_Cmnt,
        this.miBasis_Cmnt,
        this.toolStripSeparator2,
        this.miHorizontal_Cmnt});
      this.menuOnComment.Name = "menuOnList";
      this.menuOnComment.ShowCheckMargin = true;
      this.menuOnComment.ShowImageMargin = false;
      this.menuOnComment.Size = new Size(237, 120);
      this.menuOnComment.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnComment);
      // 
      // miFont_Cmnt
      // 
      this.miFont_Cmnt.Name = "miFont_Cmnt";
      this.miFont_Cmnt.Size = new Size(236, 22);
      this.miFont_Cmnt.Text = "Font...";
      this.miFont_Cmnt.Click += new EventHandler(this.Click_miFont_Cmnt);
      // 
      // miColor_Cmnt
      // 
      this.miColor_Cmnt.Name = "miColor_Cmnt";
      this.miColor_Cmnt.Size = new Size(236, 22);
      this.miColor_Cmnt.Text = "Color...";
      this.miColor_Cmnt.Click += new EventHandler(this.Click_miColor_Cmnt);
      // 
      // miBasis_Cmnt
      // 
      this.miBasis_Cmnt.Name = "miBasis_Cmnt";
      this.miBasis_Cmnt.Size = new Size(236, 22);
      this.miBasis_Cmnt.Text = "Basis...";
      this.miBasis_Cmnt.Click += new EventHandler(this.Click_miBasis_Cmnt);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new Size(233, 6);
      // 
      // miHorizontal_Cmnt
      // 
      this.miHorizontal_Cmnt.Name = "miHorizontal_Cmnt";
      this.miHorizontal_Cmnt.Size = new Size(236, 22);
      this.miHorizontal_Cmnt.Text = "Horizontal comment...";
      this.miHorizontal_Cmnt.Click += new EventHandler(this.Click_miHorizontal_Cmnt);
      // 
      // Form_Functions_SelectView
      // 
      this.AutoScaleDimensions = new SizeF(8F, 16F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(613, 445);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_Functions_SelectView";
      this.ShowIcon = false;
      this.Text = "Select view";
      this.Load += new EventHandler(this.OnLoad);
      this.MouseUp += new MouseEventHandler(this.OnMouseUp);
      this.Paint += new PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new MouseEventHandler(this.OnMouseMove);
      this.menuOnEmpty.ResumeLayout(false);
      this.menuOnButton.ResumeLayout(false);
      this.menuOnList.ResumeLayout(false);
      this.menuOnInfo.ResumeLayout(false);
      this.menuOnComment.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}

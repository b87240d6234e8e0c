/*
 * A Windows Forms dialog that edits how a Group_UniAdv looks: background color and transparency,
 * the "as around" background flag, frame color, dash style and line width, and title color and
 * font. Its own controls are graphical objects kept in a Mover, and the mouse handlers catch, move
 * and release them; each edit is written straight into the source group and raises Changed so the
 * owner can redraw. On Load the layout is restored from the registry or built by DefaultView, then
 * UpdateFormView syncs the controls with the group and RenewMover registers them; closing saves
 * the layout back. InitParams must be called before the form is shown, because Load reads the
 * group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
   public class Form_Tuning_Group_UniAdv : Form
   {
      /// <summary>
      /// strAddRegKey is appended to the path from Auxi_DLL_Internal.PathDefinedByExecutable to
      /// form the subkey under HKEY_CURRENT_USER; nameMain names the six-string main record in that
      /// key.
      /// </summary>
      const string
         strAddRegKey = "Form_Tuning_Group_UniAdv",
         nameMain = "Main";

      /// <summary>
      /// Written as the first string of the saved main record; RestoreFromRegistry gives up when
      /// the stored number differs, so changing it makes every older saved layout fall back to
      /// DefaultView.
      /// </summary>
      int m_version = 823;

      /// <summary>
      /// Owns the context menus built in InitializeComponent and is disposed with the form.
      /// </summary>
      System.ComponentModel.IContainer
         components = null;

      // Элементы управления окна диалога

      public event EventHandler
         Changed;

      // Группы и их элементы
      Group_ElasticFrame
         groupPressed = null;
      /// <summary>
      /// Button caught on the last MouseDown; OnMouseUp checks its Enabled and clears its Pressed
      /// flag.
      /// </summary>
      Button_GR
         btnPressed = null;
      /// <summary>
      /// Comment caught on the last MouseDown; the font and color items of menuOnComment act on it,
      /// so it must be set before that menu opens.
      /// </summary>
      Comment_ToRectangle
         cmntPressed = null;


      /// <summary>
      /// Logo button kept at the bottom left corner; it belongs to no group and is not movable.
      /// </summary>
      Button_Drawing
         btnLogo;

      /// <summary>
      /// Each of the three groups wraps its controls through four delegates: bounds, drawing,
      /// synchronous move and mover registration.
      /// </summary>
      Group_ElasticFrame
         groupTitle;
      Button_Drawing
         btnClr_Title, btnFont_Title;

      /// <summary>
      /// Title color given to the three groups of this form when DefaultView_ methods build them.
      /// </summary>
      Color
         clrTitleDefault = SystemColors.Highlight;
      /// <summary>
      /// Italic copy of fntSelected; FontTitleDefault rebuilds it whenever fntSelected changes.
      /// </summary>
      Font
         fntTitleDefault;

      Group_ElasticFrame
         groupBack;
      Button_Drawing
         btnClr_Back;
      /// <summary>
      /// Its coefficient is the transparency of the group's customized background color, marked 0
      /// and 1 at its ends.
      /// </summary>
      Trackbar_GR
         trackbar;
      /// <summary>
      /// When checked, the background color button and the trackbar are disabled.
      /// </summary>
      CheckBox_GR
         checkboxAsAround_Back;

      Group_ElasticFrame
         groupFrame;
      Button_Drawing
         btnClr_Frame;
      /// <summary>
      /// Five strips; the index of a strip is cast straight to DashStyle.
      /// </summary>
      LineStyleSelector
         selectorFrameStyle;
      /// <summary>
      /// Index i stands for line width i + 1, using the items of strWidth.
      /// </summary>
      ListBox_GR
         listboxWidth;

      /// <summary>
      /// Side of the logo square in pixels; the logo sits 1 pixel from the left and bottom edges.
      /// </summary>
      float
         fLogoSide = 20f;

      // Для определения перемещения мыши
      Point
         ptMouse_Down, ptMouse_Up;

      // Меню контекстное
      ContextMenuStrip
         menuOnGroup;
      ToolStripMenuItem
         miDefaultView_Group;

      ContextMenuStrip
         menuOnCheckBox;
      ToolStripMenuItem
         miModify_CheckBox;

      ContextMenuStrip
         menuOnTrackbar;
      ToolStripMenuItem
         miModify_Trackbar;

      ContextMenuStrip
         menuOnComment;
      ToolStripMenuItem
         miFont_Cmnt,
         miColor_Cmnt;

      /// <summary>
      /// Shown when the right button is released with nothing caught.
      /// </summary>
      ContextMenuStrip
         menuOnEmpty;
      ToolStripMenuItem
         miFont,
         miDefaultView_Form;
      ToolStripSeparator
         toolStripSeparator6;

      ContextMenuStrip
         menuOnInfo;
      ToolStripMenuItem
         miModify_Info;

      // Variables

      string[]
         strWidth = { "1", "2", "3" };

      /// <summary>
      /// Text of the info area created in DefaultView.
      /// </summary>
      string
         txtInfo = "Menu can be called on some elements and" + '\n' +
             "at empty places inside and outside groups.";

      /// <summary>
      /// Holds the objects the mouse can catch; RenewMover rebuilds its list, and anything missing
      /// from it cannot be caught or moved.
      /// </summary>
      Mover
         mover;

      /// <summary>
      /// Screen point given to the constructor; OnLoad uses it to place the form, since the
      /// location is set there and not in the constructor.
      /// </summary>
      Point
         ptMouseInit;

      /// <summary>
      /// Font of this form's own texts; it is saved to and read from the registry.
      /// </summary>
      Font
         fntSelected;

      /// <summary>
      /// Side of the square buttons in pixels.
      /// </summary>
      int
         nBtnSize = 30;

      /// <summary>
      /// The group being edited, set by InitParams; every change made here is written into it.
      /// </summary>
      Group_UniAdv
         groupSrc;

      Info_Resizable
         info;

      /// <summary>
      /// bRestored becomes true only when every element was read from the registry; bAfterInit
      /// turns true at the end of OnLoad and guards code that needs btnLogo to exist.
      /// </summary>
      bool
         bRestored,
         bAfterInit;

      // Methods

      // Constructor

      public Form_Tuning_Group_UniAdv(Point ptMouseScreen)
      {
         // Runs first so the menus and form event handlers exist before anything else.
         InitializeComponent();
         ptMouseInit = ptMouseScreen;

         mover = new Mover(this);
         // fntSelected starts as the form font and must be set before FontTitleDefault reads it.
         fntSelected = this.Font;
         FontTitleDefault();
      }

      /// <summary>
      /// Disposing of component resources
      /// </summary>
      /// <param name="disposing">true if object is subject to disposal; otherwise false</param>
      protected override void Dispose(bool disposing)
      {
         // Only the components container is disposed here, and the context menus go with it.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Creation of the context menus and setting of the form properties
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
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
         this.menuOnGroup.Items.AddRange(new ToolStripItem[] { this.miDefaultView_Group });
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
         this.menuOnCheckBox.Items.AddRange(new ToolStripItem[] { this.miModify_CheckBox });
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
         this.menuOnTrackbar.Items.AddRange(new ToolStripItem[] { this.miModify_Trackbar });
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
         this.menuOnComment.Items.AddRange(new ToolStripItem[] { this.miFont_Cmnt, this.miColor_Cmnt });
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
         this.menuOnEmpty.Items.AddRange(new ToolStripItem[] { this.miFont, this.toolStripSeparator6, this.miDefaultView_Form });
         this.menuOnEmpty.Name = "menuOnEmpty";
         this.menuOnEmpty.ShowImageMargin = false;
         this.menuOnEmpty.Size = new Size(194, 76);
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
         this.menuOnInfo.Items.AddRange(new ToolStripItem[] { this.miModify_Info });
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
         // Form_Tuning_Group_UniAdv
         //
         this.AutoScaleDimensions = new SizeF(8F, 16F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new Size(629, 441);
         this.DoubleBuffered = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "Form_Tuning_Group_UniAdv";
         this.ShowIcon = false;
         this.Text = "Tuning group";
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

      /// Parameter initialization of the tuning group
      public void InitParams(Group_UniAdv group)
      {
         groupSrc = group;

         // Links the group back to this form while it is open; OnFormClosing clears the link.
         groupSrc.TuningForm = this;
      }

      /// <summary>
      /// The event handler for Load-event
      /// </summary>
      private void OnLoad(object sender, EventArgs e)
      {
         // If restoring stops part way, some fields may already hold restored objects or a
         // restored font and size; DefaultView then rebuilds all groups, info and the client size,
         // keeping any restored fntSelected.
         RestoreFromRegistry();

         if (!bRestored)
            DefaultView();

         // Needs every control to exist, so it runs only after restoring or DefaultView.
         UpdateFormView();
         // Registers the controls, including the logo just created by UpdateFormView.
         RenewMover();

         // From here on OnClientSizeChanged may move the logo and RenewMover may invalidate.
         bAfterInit = true;

         // Перемещение к курсору здесь, так как из конструктора нельзя, верно...
         this.Location = Auxi_Common.FormPosition
         (
            this,
            ptMouseInit,
            SystemInformation.PrimaryMonitorSize.Width*3/4,
            SystemInformation.PrimaryMonitorSize.Height*3/4,
            0
         );
      }

      /// <summary>
      /// For form initialization or refreshing
      /// </summary>
      void UpdateFormView()
      {
         // The logo is created anew on each call so it follows the current ClientSize; since it is
         // a new object, RenewMover must run afterwards, as both callers do.
         btnLogo = new Button_Drawing
         (
            this,
            mover,
            new RectangleF(1f, ClientSize.Height - (fLogoSide + 1f), fLogoSide, fLogoSide),
            new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo)
         );
         btnLogo.Resizing = Resizing.None;
         btnLogo.Movable = false;

         // Controls are re-read from the group because restored controls may hold values from an
         // earlier session.
         selectorFrameStyle.SelectedStrip = (int)groupSrc.FrameStyle;
         // Width is mapped to a list index; a width of 2 selects index 1, the item "2".
         listboxWidth.SelectedIndex = (int)groupSrc.FrameLineWidth - 1;

         // The trackbar shows the transparency taken from the group's current customized
         // background color.
         trackbar.Coefficient = Auxi_Colours.Transparency(groupSrc.BackColor_Customized);
         checkboxAsAround_Back.Checked = groupSrc.BackAsAround;
         // Chained assignment: both controls are enabled only while the checkbox is clear.
         btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;

         bool 
            bTitleExist = groupSrc.TitleExist;           

         // Without a title there is nothing to color or resize, so both title buttons are
         // disabled.
         btnClr_Title.Enabled = btnFont_Title.Enabled = bTitleExist;

         // With a title the caption reads, for example, Group "Data"; otherwise "Group without
         // title".
         if (bTitleExist)
            this.Text = "Group " + "\"" + groupSrc.Title + "\"";
         else
            this.Text = "Group without title";
      }

      /// <summary>
      /// The event handler for FormClosing-event
      /// </summary>
      void OnFormClosing(object sender, FormClosingEventArgs e)
      {
         // Nested tuning forms are closed before the group is unlinked and the layout is saved.
         CloseTuningForms();
         groupSrc.TuningForm = null;
         SaveIntoRegistry();
      }

      /// <summary>
      /// The event handler for ClientSizeChanged-event
      /// </summary>
      void OnClientSizeChanged(object sender, EventArgs e)
      {
         // Если обработчик вызывается до завершения метода InitializeComponent
         // конструктора формы, то btnLogo равно null
         if (bAfterInit)
         {
            // Keeps the logo in the bottom left corner: for a client height of 441 and a side of
            // 20 its top becomes 441 - 21 = 420.
            btnLogo.Location = new PointF(1f, ClientSize.Height - (fLogoSide + 1f));
            this.Invalidate();
         }
      }

      /// <summary>
      /// For painting any elements (or others)
      /// </summary>
      void OnPaint(object sender, PaintEventArgs e)
      {
         // Things drawn later cover things drawn earlier: logo and info first, then the
         // background, frame and title groups, each given its DrawElems_ method as draw delegate.
         Graphics
            grfx = e.Graphics;

         btnLogo.Draw(grfx);

         info.Draw(grfx);

         groupBack.Draw(grfx);
         groupFrame.Draw(grfx);
         groupTitle.Draw(grfx);
      }

      void FontTitleDefault()
      {
         // Same family and point size as fntSelected, italic; groups that already exist keep their
         // title font until rebuilt.
         fntTitleDefault = new Font
         (
            fntSelected.FontFamily,
            fntSelected.SizeInPoints,
            FontStyle.Italic
         );
      }

      /// <summary>
      /// The event handler for MouseDown-event
      /// </summary>
      void OnMouseDown(object sender, MouseEventArgs e)
      {
         // The press point is used in OnMouseUp to tell a click from a drag and as the place where
         // context menus open.
         ptMouse_Down = e.Location;

         // Catch returns true when some registered object is under the cursor; its node tells
         // which part was hit.
         if (mover.Catch(e.Location, e.Button))  // If somthing was captured
         {
            GraphicalObject
               go = mover.CaughtSource;
            int
               iNode = mover.CaughtNode;

            // Groups, buttons and comments are stored in fields because MouseUp and the context
            // menus need them later; the other controls are unique, so their own fields are used.
            if (go is Group_ElasticFrame)
            {
               groupPressed = go as Group_ElasticFrame;
               groupPressed.Press(e.Location, e.Button, iNode);
            }
            else if (go is Button_GR)
            {
               btnPressed = go as Button_GR;
               btnPressed.Press(e.Location, e.Button, iNode);
               // Repaints so the pressed look of the button shows at once.
               this.Invalidate();
            }
            else if (go is Trackbar_GR)
               trackbar.Press(e.Location, e.Button, iNode);
            else if (go is LineStyleSelector)
               selectorFrameStyle.Press(e.Location, e.Button, iNode);
            else if (go is ListBox_GR)
               listboxWidth.Press(e.Location, e.Button, iNode);
            else if (go is CheckBox_GR)
               checkboxAsAround_Back.Press(e.Location, e.Button, iNode);
            else if (go is Comment_ToRectangle)
            {
               cmntPressed = go as Comment_ToRectangle;
               cmntPressed.Press(e.Location, e.Button, iNode);
            }
            else if (go is Info_Resizable)
               info.Press(e.Location, e.Button, iNode);
         }

         // Для того, чтобы избежать явления открытия предыдущего
         // контекстного меню при неактивном окне, когда пользователь
         // сдвигает окно и одновременно хочет вызвать контекстное меню
         // в каком-нибудь новом месте - меню открывается за долю секунды
         this.ContextMenuStrip = null;
      }

      /// <summary>
      /// The event handler for MouseUp-event
      /// </summary>
      void OnMouseUp(object sender, MouseEventArgs e)
      {
         // A move of at most 3 pixels counts as a click: press at (10,10) and release at (12,12)
         // gives about 2.83, a click; release at (14,10) gives 4, a drag that changes nothing.
         ptMouse_Up = e.Location;
         double dDist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

         int iSource, iNode;
         // Release returns false when nothing was caught; that case leads to the empty-place menu
         // below.
         if (mover.Release(out iSource, out iNode))
         {
            GraphicalObject
               go = mover.ReleasedSource;

            // IDs decide which button was clicked, since all five are Button_Drawing objects.
            long id = go.ID;

            if (e.Button == MouseButtons.Left)
            {
               if (go is Button_GR && btnPressed.Enabled)
               {
                  // Only a click on the button body acts; a drag of the button does nothing here.
                  if (iNode == Button_GR.Node_Body && dDist <= 3.0)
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
                  // The pressed look is cleared after both clicks and drags.
                  btnPressed.Pressed = false;
                  RenewMover();
               }
               else if (go is CheckBox_GR && dDist <= 3.0)
               {
                  // The checkbox is toggled here by the form, then the enabled states, the group
                  // and the owner are brought in line.
                  checkboxAsAround_Back.Checked = !checkboxAsAround_Back.Checked;
                  btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;

                  groupSrc.BackAsAround = checkboxAsAround_Back.Checked;
                  UpdateSourceForm();

                  this.Invalidate();
               }
               else if (go is ListBox_GR && dDist <= 3.0)
               {
                  // A click outside the list body, or on a disabled list, only repaints.
                  if (listboxWidth.Enabled && iNode == ListBox_GR.Node_Body)
                  {
                     listboxWidth.SelectByPoint(e.Location);

                     // Index to width: selecting index 2 sets a frame line width of 3.
                     groupSrc.FrameLineWidth = listboxWidth.SelectedIndex + 1;
                     UpdateSourceForm();
                  }
                  this.Invalidate();
               }
               else if (go is LineStyleSelector && selectorFrameStyle.Enabled && dDist <= 3.0 && iNode == LineStyleSelector.Node_Body)
               {
                  // The strip is found from the press point; for a click it is at most 3 pixels
                  // from the release point.
                  int iStrip = Auxi_Geometry.StripOfPointInRectangle
                  (
                     Rectangle.Round(selectorFrameStyle.RectAround),
                     selectorFrameStyle.StripsNumber,
                     selectorFrameStyle.LineDirection,
                     ptMouse_Down
                  );
                  // Clamped to 0..4, the five strips, which cast to DashStyle Solid, Dash, Dot,
                  // DashDot and DashDotDot.
                  iStrip = Math.Min(Math.Max(0, iStrip), 4);

                  groupSrc.FrameStyle = (System.Drawing.Drawing2D.DashStyle)iStrip;
                  UpdateSourceForm();

                  selectorFrameStyle.SelectedStrip = iStrip;
                  this.Invalidate();
               }
            }
            else if (e.Button == MouseButtons.Right && dDist <= 3.0)
            {
               // Setting ContextMenuStrip raises ContextMenuStripChanged, whose handler shows the
               // menu at the press point; buttons, list box and selector get no menu.
               if (go is Group_ElasticFrame)
                  this.ContextMenuStrip = menuOnGroup;
               else if (go is CheckBox_GR)
                  this.ContextMenuStrip = menuOnCheckBox;
               else if (go is Trackbar_GR)
                  this.ContextMenuStrip = menuOnTrackbar;
               else if (go is Comment_ToRectangle)
                  this.ContextMenuStrip = menuOnComment;
               else if (go is Info_Resizable)
                  this.ContextMenuStrip = menuOnInfo;
            }
         }
         else if (e.Button == MouseButtons.Right && dDist <= 3.0)  // Сбрасывание без предварительного захвата
            this.ContextMenuStrip = menuOnEmpty;
            // (При захвате может захватиться Source-элемент и меню отменится)
      }

      void UpdateSourceForm()
      {
         // Without subscribers nothing happens; the owner is expected to redraw the source group
         // on this event.
         if (Changed != null)
            Changed(this, new EventArgs());
      }

      /// <summary>
      /// The event handler for MouseMove-event
      /// </summary>
      void OnMouseMove(object sender, MouseEventArgs e)
      {
         // Move returns true only while an object is caught and was moved.
         if (mover.Move(e.Location))  // вывод: перемещение произошло
         {
            GraphicalObject
               go = mover.CaughtSource;
            int
               iNode = mover.CaughtNode;

            // Dragging the slider recomputes the customized background color with the new
            // coefficient and sends it to the source at once.
            if (go is Trackbar_GR && iNode == Trackbar_GR.Node_Slider)
            {
               Color
                  clrNew = Auxi_Colours.TransparentColor
                  (
                     groupSrc.BackColor_Customized,
                     trackbar.Coefficient
                  );
               groupSrc.BackColor_Customized = clrNew;
               UpdateSourceForm();
            }

            // Groups refit their frames around elements that may have moved.
            UpdateAllGroups();
            this.Invalidate();
         }
      }

      /// <summary>
      /// The event handler for ContextMenuChanged-event
      /// </summary>
      void OnContextMenuChanged(object sender, EventArgs e)
      {
         // The handler also runs when MouseDown sets the property to null; the null check skips
         // that case.
         if (ContextMenuStrip != null)
         {
            // Any open nested tuning form is closed before a new menu appears.
            CloseTuningForms();
            ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
         }
      }

      /// <summary>
      /// For closing any tuning forms under the current one
      /// </summary>
      void CloseTuningForms()
      {
         // Only the info area and the checkbox open tuning forms from this form.
         info.CloseTuningForm();
         checkboxAsAround_Back.CloseTuningForm();
      }

      /// <summary>
      /// For the event handlers of "Changed"-event of tuning UI elements
      /// </summary>
      void ParamsChanged(object sender, EventArgs ea)
      {
         // Callback for the Modify forms of the checkbox, trackbar and info; it redraws here only
         // and does not raise Changed.
         UpdateAllGroups();
         this.Invalidate();
      }

      /// <summary>
      /// For synchronization all the groups with a current information
      /// </summary>
      void UpdateAllGroups()
      {
         // Each group recomputes its frame from its bounds delegate.
         groupBack.Update();
         groupTitle.Update();
         groupFrame.Update();
      }

      /// <summary>
      /// For changing the group background color
      /// </summary>
      void ChangeBackColor()
      {
         ColorDialog
            dlg = new ColorDialog();

         // The dialog opens with the current customized color.
         dlg.Color = groupSrc.BackColor_Customized;
         if (dlg.ShowDialog() == DialogResult.OK)
         {
            // The picked color is combined with the current trackbar coefficient so the chosen
            // transparency is kept.
            Color
               clrNew = dlg.Color,
               clrCustomized = Auxi_Colours.TransparentColor
               (
                  clrNew,
                  trackbar.Coefficient
               );
            groupSrc.BackColor_Customized = clrCustomized;

            UpdateSourceForm();
         }
      }

      /// <summary>
      /// For changing the group frame color
      /// </summary>
      void ChangeFrameColor()
      {
         ColorDialog
            dlg = new ColorDialog();

         dlg.Color = groupSrc.FrameColor;
         if (dlg.ShowDialog() == DialogResult.OK)
         {
            // Frame color goes to the source unchanged and the owner is notified.
            groupSrc.FrameColor = dlg.Color;
            UpdateSourceForm();
         }
      }

      /// <summary>
      /// For changing the group title color
      /// </summary>
      void ChangeTitleColor()
      {
         ColorDialog
            dlg = new ColorDialog();

         dlg.Color = groupSrc.TitleColor;
         if (dlg.ShowDialog() == DialogResult.OK)
         {
            // Only the source group's title changes; the titles in this form keep their own color.
            groupSrc.TitleColor = dlg.Color;
            UpdateSourceForm();
         }
      }

      /// <summary>
      /// For changing the group title font
      /// </summary>
      void ChangeTitleFont()
      {
         FontDialog
            dlg = new FontDialog();

         dlg.Font = groupSrc.TitleFont;
         if (dlg.ShowDialog() == DialogResult.OK)
         {
            // Only the source group's title font changes.
            groupSrc.TitleFont = dlg.Font;
            UpdateSourceForm();
         }
      }

      /// <summary>
      /// For refreshing the group with default view
      /// </summary>
      void DefaultView()
      {
         // Spaces supplies margins and gaps for this form and font.
         Spaces
            s = new Spaces(this, fntSelected);

         float
            x = s.FormSideSpace;

         // Built at a provisional point, then moved once its title prominence is known.
         DefaultView_groupTitle(new PointF(x, 30f));

         float
            fTitleProminence = groupTitle.TitleProminence;
         // The title sticks out above the frame, so the group is lowered by that amount to keep it
         // inside the form.
         groupTitle.Location = new PointF(x, s.FormTopSpace + fTitleProminence);

         // Frame group goes to the right of the title group at the same top; the background group
         // goes below the frame group.
         x = groupTitle.Right + s.Hor_betweenFrames;
         DefaultView_groupFrame(new PointF(x, groupTitle.Top));
         DefaultView_groupBack(new PointF(x, groupFrame.Bottom + s.Ver_betweenFrames + fTitleProminence));

         info = new Info_Resizable
         (
            this,
            mover,
            new PointF(40f, groupBack.Bottom + s.Ver_betweenFrames),
            txtInfo, fntSelected,
            Color.LightCyan
         );

         // The client area fits the rightmost group and the bottom of the info area, plus margins.
         ClientSize = Size.Round(new SizeF
            (Math.Max(groupFrame.Right, groupBack.Right) + s.FormSideSpace ,
             info.Bottom + s.FormBtmSpace)
         );
      }

      void DefaultView_groupTitle(PointF ptLT)
      {
         Spaces
            s = new Spaces(this, fntSelected);

         float
            x = ptLT.X + 10f, y = ptLT.Y + 10f;

         // ElemsArea_groupTitle reads both buttons, so they are created before the group that gets
         // that delegate.
         btnClr_Title = new Button_Drawing
         (
            this,
            mover,
            new RectangleF(x, y, nBtnSize, nBtnSize),
            new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow)
         );
         btnClr_Title.Resizing = Resizing.None;

         btnFont_Title = new Button_Drawing
         (
            this,
            mover,
            new RectangleF(btnClr_Title.Right + s.Hor_betweenFrames, y, nBtnSize, nBtnSize),
            new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters)
         );
         btnFont_Title.Resizing = Resizing.None;

         groupTitle = new Group_ElasticFrame
         (
            this,
            mover,
            ptLT,
            "Title",
            new Delegate_Bounds(ElemsArea_groupTitle),
            new Delegate_Draw(DrawElems_groupTitle),
            new Delegate_Move(SynchroMove_groupTitle),
            new Delegate_IntoMover(IntoMover_groupTitle)
         );

         groupTitle.TitleColor = clrTitleDefault;
         groupTitle.TitleFont = fntTitleDefault;

         // Same rule as in UpdateFormView: title buttons work only when the group has a title.
         btnClr_Title.Enabled = btnFont_Title.Enabled = groupSrc.TitleExist;
      }

      void DefaultView_groupBack(PointF ptLT)
      {
         Spaces
            s = new Spaces(this, fntSelected);

         // Прозрачность: Трекбар
         double dCoefficient = Auxi_Colours.Transparency(groupSrc.BackColor_Customized);

         // Placed at a fixed spot first; the button and checkbox are then laid out relative to it.
         trackbar = new Trackbar_GR(this, mover, Side.N, new PointF(60f, 100f), 140f, dCoefficient);

         SizeF
            sz1 = Auxi_Geometry.MeasureString(this, "Transparency", fntSelected);
         // Comments at 0, 1 and the middle 0.5 of the scale, 6 pixels off on the north side.
         trackbar.AddComment(0.0, 6.0, TextBasis.N, "0", fntSelected);
         trackbar.AddComment(1.0, 6.0, TextBasis.N, "1", fntSelected);
         trackbar.AddComment(0.5, 6.0, TextBasis.N, "Transparency", fntSelected);

         // Scale comments are kept from rotating.
         foreach (Comment_ToRectangle cmnt in trackbar.Comments)
            cmnt.Rotatable = false;

         // Прозрачность: кнопка
         btnClr_Back = new Button_Drawing
         (
            this,
            mover,
            new RectangleF
            (
               trackbar.FrameArea.Left - nBtnSize*3/2,
               trackbar.FrameArea.Top,
               nBtnSize,
               nBtnSize
            ),
            new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow)
         );
         // Positioned 1.5 button sides left of the trackbar frame: with a side of 30 it starts 45
         // pixels left, leaving a 15 pixel gap.
         btnClr_Back.Resizing = Resizing.None;

         // "AsAround"
         checkboxAsAround_Back = new CheckBox_GR
         (
            this,
            mover,
            new PointF
            (
               btnClr_Back.RectAround.Left,
               trackbar.RectAround.Bottom + s.Ver_betweenFrames
            ),
            "As around",
            fntSelected
         );

         groupBack = new Group_ElasticFrame
         (
            this,
            mover,
            ptLT,
            "Background",
            new Delegate_Bounds(ElemsArea_groupBack),
            new Delegate_Draw(DrawElems_groupBack),
            new Delegate_Move(SynchroMove_groupBack),
            new Delegate_IntoMover(IntoMover_groupBack)
         );

         groupBack.TitleColor = clrTitleDefault;
         groupBack.TitleFont = fntTitleDefault;

         // Checkbox state and enabled states follow the source group.
         checkboxAsAround_Back.Checked = groupSrc.BackAsAround;
         btnClr_Back.Enabled = trackbar.Enabled =  !checkboxAsAround_Back.Checked;
      }

      void DefaultView_groupFrame(PointF ptLT)
      {
         Spaces
            s = new Spaces(this, fntSelected);

         btnClr_Frame = new Button_Drawing
         (
            this,
            mover,
            new RectangleF(ptLT.X + 12f, ptLT.Y + 12f, nBtnSize, nBtnSize),
            new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow)
         );
         btnClr_Frame.Resizing = Resizing.None;

         // Five strips stacked vertically, starting with the group's current dash style selected.
         selectorFrameStyle = new LineStyleSelector(this, mover,
            new RectangleF(btnClr_Frame.Right + s.Hor_betweenFrames, btnClr_Frame.Top, 100f, 80f),
            new RectRange(50f, 240f, 40f, 240f),
            LineDir.Ver, 5, (int)groupSrc.FrameStyle);

         float
            x = selectorFrameStyle.Right + s.Hor_betweenFrames,
            y = selectorFrameStyle.Top + 20f;

         // Starts with index width - 1 selected.
         listboxWidth = new ListBox_GR(this, mover, new RectangleF(x, y, 50, 70), strWidth, fntSelected, (int)groupSrc.FrameLineWidth - 1);
         listboxWidth.MaximumHeightLimit = ListMaxHeight.Optimal;
         // Height is set to fit the three items.
         listboxWidth.OptimalHeight();
         listboxWidth.SetComment("Width");
         // Lifts the list so its whole area, including the comment above it, starts at the
         // selector top: if RectAround.Top is 18 pixels above Top, the new Top is selector top +
         // 18.
         listboxWidth.Location = new PointF(listboxWidth.Left, selectorFrameStyle.Top + (listboxWidth.Top - listboxWidth.RectAround.Top));

         groupFrame = new Group_ElasticFrame
         (
            this,
            mover,
            ptLT,
            "Frame",
            new Delegate_Bounds(ElemsArea_groupFrame),
            new Delegate_Draw(DrawElems_groupFrame),
            new Delegate_Move(SynchroMove_groupFrame),
            new Delegate_IntoMover(IntoMover_groupFrame)
         );

         groupFrame.TitleColor = clrTitleDefault;
         groupFrame.TitleFont = fntTitleDefault;
      }

      /// <summary>
      /// The frame of the title group is drawn around this union.
      /// </summary>
      RectangleF ElemsArea_groupTitle()
      {
         return RectangleF.Union(btnFont_Title.RectAround, btnClr_Title.RectAround);
      }

      /// <summary>
      /// Called when the group is dragged so its elements move by the same offset.
      /// </summary>
      void SynchroMove_groupTitle(int dx, int dy)
      {
         btnClr_Title.Move(dx, dy);
         btnFont_Title.Move(dx, dy);
      }

      void DrawElems_groupTitle(Graphics grfx)
      {
         btnClr_Title.Draw(grfx);
         btnFont_Title.Draw(grfx);
      }

      /// <summary>
      /// The group is inserted at iPos, then its elements at the same index; RenewMover always
      /// passes 0.
      /// </summary>
      void IntoMover_groupTitle(Mover mv, int iPos)
      {
         mv.Insert(iPos, groupTitle);
         btnClr_Title.IntoMover(mv, iPos);
         btnFont_Title.IntoMover(mv, iPos);
      }

      /// <summary>
      /// Union of the color button, trackbar and checkbox.
      /// </summary>
      RectangleF ElemsArea_groupBack()
      {
         return RectangleF.Union
         (
            RectangleF.Union(btnClr_Back.RectAround, trackbar.RectAround),
            checkboxAsAround_Back.RectAround
         );
      }

      /// <summary>
      /// Moves the three background elements together with their group.
      /// </summary>
      void SynchroMove_groupBack(int dx, int dy)
      {
         btnClr_Back.Move(dx, dy);
         checkboxAsAround_Back.Move(dx, dy);
         trackbar.Move(dx, dy);
      }

      void DrawElems_groupBack(Graphics grfx)
      {
         trackbar.Draw(grfx);
         checkboxAsAround_Back.Draw(grfx);
         btnClr_Back.Draw(grfx);
      }

      /// <summary>
      /// Same insert pattern as IntoMover_groupTitle.
      /// </summary>
      void IntoMover_groupBack(Mover mv, int iPos)
      {
         mv.Insert(iPos, groupBack);
         trackbar.IntoMover(mv, iPos);
         checkboxAsAround_Back.IntoMover(mv, iPos);
         btnClr_Back.IntoMover(mv, iPos);
      }

      /// <summary>
      /// Union of the frame color button, style selector and width list.
      /// </summary>
      RectangleF ElemsArea_groupFrame()
      {
         return RectangleF.Union
         (
            RectangleF.Union(btnClr_Frame.RectAround, selectorFrameStyle.RectAround),
            listboxWidth.RectAround
         );
      }

      void SynchroMove_groupFrame(int dx, int dy)
      {
         btnClr_Frame.Move(dx, dy);
         selectorFrameStyle.Move(dx, dy);
         listboxWidth.Move(dx, dy);
      }

      void DrawElems_groupFrame(Graphics grfx)
      {
         listboxWidth.Draw(grfx);
         selectorFrameStyle.Draw(grfx);
         btnClr_Frame.Draw(grfx);
      }

      /// <summary>
      /// Same insert pattern as IntoMover_groupTitle.
      /// </summary>
      void IntoMover_groupFrame(Mover mv, int iPos)
      {
         mv.Insert(iPos, groupFrame);
         listboxWidth.IntoMover(mv, iPos);
         selectorFrameStyle.IntoMover(mv, iPos);
         btnClr_Frame.IntoMover(mv, iPos);
      }

      void RenewMover()
      {
         // Run after any object is recreated so the mover holds no stale objects.
         mover.Clear();

         btnLogo.IntoMover(mover, 0);
         info.IntoMover(mover, 0);
         groupBack.IntoMover(mover, 0);
         groupFrame.IntoMover(mover, 0);
         groupTitle.IntoMover(mover, 0);

         // No repaint is forced before OnLoad finishes.
         if (bAfterInit)
            this.Invalidate();
      }

      void ShowAboutLibrary()
      {
         // The about form is placed at the center of the logo, in screen coordinates.
         Form_AboutLibrary
            fm = new Form_AboutLibrary(PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
         fm.ShowDialog();
      }

      void Click_miDefaultView_Group(object sender, EventArgs e)
      {
         // groupPressed comes from the MouseDown that opened the menu; the group is rebuilt at its
         // present top left corner.
         PointF
            ptLT_Prev = groupPressed.Location;

         // The last branch covers groupFrame.
         if (groupPressed.ID == groupBack.ID)
            DefaultView_groupBack(ptLT_Prev);
         else if (groupPressed.ID == groupTitle.ID)
            DefaultView_groupTitle(ptLT_Prev);
         else
            DefaultView_groupFrame(ptLT_Prev);

         // Rebuilding created new objects, so the mover is refilled.
         RenewMover();
      }

      void Click_miModify_CheckBox(object sender, EventArgs e)
      {
         // The Modify form opens at the release point and reports changes through ParamsChanged.
         checkboxAsAround_Back.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
      }

      void Click_miModify_Trackbar(object sender, EventArgs e)
      {
         trackbar.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
      }

      void Click_miFont_Cmnt(object sender, EventArgs e)
      {
         FontDialog
            dlg = new FontDialog();

         // cmntPressed was set by the MouseDown that opened this menu.
         dlg.Font = cmntPressed.Font;
         if (dlg.ShowDialog() == DialogResult.OK)
         {
            cmntPressed.Font = dlg.Font;
            // A new font can change the comment size, so the groups refit their frames.
            UpdateAllGroups();
            this.Invalidate();
         }
      }

      void Click_miColor_Cmnt(object sender, EventArgs e)
      {
         ColorDialog
            dlg = new ColorDialog();

         dlg.Color = cmntPressed.Color;
         if (dlg.ShowDialog() == DialogResult.OK)
         {
            // A color change does not change sizes, so a repaint is enough.
            cmntPressed.Color = dlg.Color;
            this.Invalidate();
         }
      }

      void Click_miModify_Info(object sender, EventArgs e)
      {
         // Same pattern as the checkbox and trackbar Modify items.
         info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
      }

      void Click_miFont(object sender, EventArgs e)
      {
         FontDialog
            dlg = new FontDialog();

         dlg.Font = fntSelected;
         if (dlg.ShowDialog() == DialogResult.OK)
         {
            // The new form font also rebuilds the italic default used by groups built later.
            fntSelected = dlg.Font;
            FontTitleDefault();

            checkboxAsAround_Back.Font = fntSelected;
            trackbar.CommentsFont = fntSelected;
            listboxWidth.Font = fntSelected;

            // Existing group titles take the plain selected font here, not the italic default.
            groupBack.TitleFont = fntSelected;
            groupTitle.TitleFont = fntSelected;
            groupFrame.TitleFont = fntSelected;

            UpdateAllGroups();
            this.Invalidate();
         }
      }

      void Click_miDefaultView_Form(object sender, EventArgs e)
      {
         // Rebuilds the whole layout, syncs controls with the group and refills the mover, in the
         // same order as OnLoad.
         DefaultView();
         UpdateFormView();
         RenewMover();
      }

      void SaveIntoRegistry()
      {
         string
            strRegKey = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;
         RegistryKey
            rkey = null;

         try
         {
            // CreateSubKey opens the key or creates it.
            rkey = Registry.CurrentUser.CreateSubKey(strRegKey);

            if (rkey != null)
            {
               // Six strings: version, client width, client height, font name, point size and
               // style as an int, for example Bold plus Italic gives 3.
               rkey.SetValue(
                  nameMain,
                  new string[]
                  {
                     m_version.ToString(),
                     ClientSize.Width.ToString(),
                     ClientSize.Height.ToString(),
                     fntSelected.Name,
                     fntSelected.SizeInPoints.ToString(),
                     ((int)fntSelected.Style).ToString()
                  },
                  RegistryValueKind.MultiString);

               // Each element is saved under its own value name; RestoreFromRegistry must read the
               // same names.
               info.IntoRegistry(rkey, "Info");

               groupBack.IntoRegistry(rkey, "groupBack");
               btnClr_Back.IntoRegistry(rkey, "btnClr_Back");
               trackbar.IntoRegistry(rkey, "trackbar");
               checkboxAsAround_Back.IntoRegistry(rkey, "checkboxAsAround_Back");

               groupTitle.IntoRegistry(rkey, "groupTitle");
               btnClr_Title.IntoRegistry(rkey, "btnClr_Title");
               btnFont_Title.IntoRegistry(rkey, "btnFont_Title");

               groupFrame.IntoRegistry(rkey, "groupFrame");
               btnClr_Frame.IntoRegistry(rkey, "btnClr_Frame");
               selectorFrameStyle.IntoRegistry(rkey, "selectorFrameStyle");
               listboxWidth.IntoRegistry(rkey, "listboxWidth");
            }
         }
         catch { }
         finally
         {
            // The key is closed whether or not saving failed; errors are swallowed so the form can
            // still close.
            if (rkey != null)
               rkey.Close();
         }
      }

      void RestoreFromRegistry()
      {
         string
            strRegKey = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;
         RegistryKey
            rkey = null;

         try
         {
            // OpenSubKey returns null when nothing was saved; bRestored then stays false.
            rkey = Registry.CurrentUser.OpenSubKey(strRegKey);

            if (rkey != null)
            {
               string[]
                  strVal = (string[])rkey.GetValue(nameMain);
               // Wrong length or a different version stops restoring; a non-numeric first string
               // throws and is swallowed by the catch.
               if (strVal == null || strVal.Length != 6 || Convert.ToInt32(strVal[0]) != m_version)
                  return;

               // Width and height come from elements 1 and 2.
               this.ClientSize = Auxi_Convert.ToSize(strVal, 1);

               // Elements 3 to 5 hold the font; when conversion yields null the current font is
               // kept.
               fntSelected = Auxi_Convert.ToFont(strVal, 3) ?? fntSelected;

               // Each step returns on a null result with bRestored false, and OnLoad then falls
               // back to DefaultView.
               info = Info_Resizable.FromRegistry(this, mover, rkey, "Info");
               if (info == null || fntSelected == null)
                  return;

               // The italic default must follow the restored font before any group is built.
               FontTitleDefault();

               // Draw delegates are not stored, so each button gets its delegate again here.
               btnClr_Back = Button_Drawing.FromRegistry(this, mover, rkey, "btnClr_Back", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
               trackbar = Trackbar_GR.FromRegistry(this, mover, rkey, "trackbar");
               checkboxAsAround_Back = CheckBox_GR.FromRegistry(this, mover, rkey, "checkboxAsAround_Back");
               if (btnClr_Back == null || trackbar == null || checkboxAsAround_Back == null)
                  return;

               // A group's delegates read its elements, so the elements are restored before the
               // group.
               groupBack = Group_ElasticFrame.FromRegistry(this, mover, rkey, "groupBack",
                  new Delegate_Bounds(ElemsArea_groupBack), new Delegate_Draw(DrawElems_groupBack), new Delegate_Move(SynchroMove_groupBack), new Delegate_IntoMover(IntoMover_groupBack));
               if (groupBack == null)
                  return;

               btnClr_Title = Button_Drawing.FromRegistry(this, mover, rkey, "btnClr_Title", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
               btnFont_Title = Button_Drawing.FromRegistry(this, mover, rkey, "btnFont_Title", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
               if (btnClr_Title == null || btnFont_Title == null)
                  return;

               groupTitle = Group_ElasticFrame.FromRegistry(this, mover, rkey, "groupTitle",
                  new Delegate_Bounds(ElemsArea_groupTitle), new Delegate_Draw(DrawElems_groupTitle), new Delegate_Move(SynchroMove_groupTitle), new Delegate_IntoMover(IntoMover_groupTitle));
               if (groupTitle == null)
                  return;

               btnClr_Frame = Button_Drawing.FromRegistry(this, mover, rkey, "btnClr_Frame", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
               selectorFrameStyle = LineStyleSelector.FromRegistry(this, mover, rkey, "selectorFrameStyle");
               listboxWidth = ListBox_GR.FromRegistry(this, mover, rkey, "listboxWidth");
               if (btnClr_Frame == null || selectorFrameStyle == null || listboxWidth == null)
                  return;

               groupFrame = Group_ElasticFrame.FromRegistry(this, mover, rkey, "groupFrame",
                  new Delegate_Bounds(ElemsArea_groupFrame), new Delegate_Draw(DrawElems_groupFrame), new Delegate_Move(SynchroMove_groupFrame), new Delegate_IntoMover(IntoMover_groupFrame));
               if (groupFrame == null)
                  return;

               // Reached only when every element was restored.
               bRestored = true;
            }
         }
         catch { }
         finally
         {
            if (rkey != null)
               rkey.Close();
         }
      }
   }
}

/*
 * Runs a modal-style tuning dialog for drawing a Person. It shows a movable sample copy of the
 * source person, plus three framed groups (Birth, Name, Death). Each group wraps a text box
 * together with a color button and a font button. The Load event restores the layout from the
 * registry, or builds a default one, then copies the source person into the sample and fills the
 * text boxes. All movable objects are registered in one Mover. The Mover is rebuilt by RenewMover
 * after every change to texts, fonts or button visibility. Mouse handlers route presses and
 * releases through that Mover to buttons, groups and context menus. On closing, the layout is
 * saved back to the registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using MoveGraphLibrary;
using Microsoft.Win32;

namespace UserDrivenApplications {
    public partial class Form_Tuning_Person : System.Windows.Forms.Form {
        #region Class data
        #region // International
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip menuOnEmpty;
        private ToolStripMenuItem miFont;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miDefaultView;
        private TextBox textboxDeath;
        private TextBox textboxBirth;
        private TextBox textboxName;
        private ContextMenuStrip menuOnGroup;
        private ToolStripMenuItem miModify_group;
        private ContextMenuStrip menuOnButton;
        private ToolStripMenuItem miModify_Button;
        private ContextMenuStrip menuOnInfo;
        private ToolStripMenuItem miModify_Info;

        /// <summary>
        /// Screen point passed by the caller; used only in OnLoad to choose where the form appears.
        /// </summary>
        private Point ptMouseInit;

        /// <summary>
        /// Used both as the form's Name and as the suffix of this form's registry subkey.
        /// </summary>
        private const string strAddRegKey = "Form_Tuning_Person";
        private const string nameMain = "Main";

        /// <summary>
        /// Written as the first registry string; RestoreFromRegistry accepts saved data only when
        /// that string equals 806.
        /// </summary>
        private int m_version = 806;

        /// <summary>
        /// Holds every movable object on the form; its contents are rebuilt from scratch by
        /// RenewMover.
        /// </summary>
        private Mover mover;
        /// <summary>
        /// Recorded on each mouse press; OnMouseUp compares it with ptMouse_Up to tell a click from
        /// a drag, and context menus open at this point.
        /// </summary>
        private Point ptMouse_Down;
        private Point ptMouse_Up;

        private Font fntSelected;
        private Font fntTitleDefault;

        /// <summary>
        /// Set in OnMouseDown to the last caught object of each kind; the context menu handlers act
        /// on groupPressed after a right click.
        /// </summary>
        private Group_ElasticFrame groupPressed;
        private Button_GR btnPressed;
        private Control_Solitary scPressed;

        /// <summary>
        /// personSrc is the caller's person and is only read; personSample is the editable copy
        /// that is drawn, saved and returned through Sample.
        /// </summary>
        private Person personSrc;
        private Person personSample;

        private Control_Solitary scName;
        private Control_Solitary scBirth;
        private Control_Solitary scDeath;

        private Button_Drawing btnClr_Area;
        private Button_Drawing btnClr_Name, btnFont_Name;
        private Button_Drawing btnClr_Birth, btnFont_Birth;
        private Button_Drawing btnClr_Death, btnFont_Death;
        private Button_Text btnOK;

        private Group_ElasticFrame groupName;
        private Group_ElasticFrame groupBirth;
        private Group_ElasticFrame groupDeath;

        private bool bShowButtons;
        /// <summary>
        /// Designer sizes of the text boxes, captured in the constructor so DefaultView can restore
        /// them after the user resizes the boxes.
        /// </summary>
        private Size sizeBirth_default, sizeName_default, sizeDeath_default;

        private Info_Resizable info1;

        #endregion
        #region // Mine
        private ToolStripMenuItem miShowButtons;
        private string txtInfo = @"Menu can be called on this information, on the OK button,
and at empty places inside and outside groups.";
        private int nBtnSize = 30;
        /// <summary>
        /// bAfterInit stays false until OnLoad finishes, so RenewMover skips repainting during
        /// loading; bRestored is set only when every object was read from the registry.
        /// </summary>
        private bool bAfterInit, bRestored;
        #endregion
        #endregion
        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.Load += new System.EventHandler(this.OnLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);

            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.miShowButtons = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty.SuspendLayout();
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.miShowButtons,
            this.toolStripSeparator1,
            this.miDefaultView});
            this.menuOnEmpty.Name = "menuAnywhere";
            this.menuOnEmpty.ShowCheckMargin = true;
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(269, 98);
            this.menuOnEmpty.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnEmpty);
            // 
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size(268, 22);
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler(this.Click_miFont);
            // 
            // miShowButtons
            // 
            this.miShowButtons.Name = "miShowButtons";
            this.miShowButtons.Size = new System.Drawing.Size(268, 22);
            this.miShowButtons.Text = "Show buttons inside groups";
            this.miShowButtons.Click += new System.EventHandler(this.Click_miShowButtons);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(265, 6);
            // 
            // miDefaultView
            // 
            this.miDefaultView.Name = "miDefaultView";
            this.miDefaultView.Size = new System.Drawing.Size(268, 22);
            this.miDefaultView.Text = "Default view";
            this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);

            this.textboxDeath = new System.Windows.Forms.TextBox();
            this.textboxBirth = new System.Windows.Forms.TextBox();
            this.textboxName = new System.Windows.Forms.TextBox();

            this.textboxDeath.Location = new System.Drawing.Point(353, 270);
            this.textboxDeath.MaximumSize = new System.Drawing.Size(200, 50);
            this.textboxDeath.MinimumSize = new System.Drawing.Size(50, 20);
            this.textboxDeath.Name = "textboxDeath";
            this.textboxDeath.Size = new System.Drawing.Size(100, 22);
            this.textboxDeath.TabIndex = 148;
            this.textboxDeath.TextChanged += new System.EventHandler(this.TextChanged_textboxDeath);
            this.textboxBirth.Location = new System.Drawing.Point(63, 270);
            this.textboxBirth.MaximumSize = new System.Drawing.Size(200, 50);
            this.textboxBirth.MinimumSize = new System.Drawing.Size(50, 20);
            this.textboxBirth.Name = "textboxBirth";
            this.textboxBirth.Size = new System.Drawing.Size(100, 22);
            this.textboxBirth.TabIndex = 147;
            this.textboxBirth.TextChanged += new System.EventHandler(this.TextChanged_textboxBirth);
            this.textboxName.Location = new System.Drawing.Point(210, 240);
            this.textboxName.MaximumSize = new System.Drawing.Size(200, 50);
            this.textboxName.MinimumSize = new System.Drawing.Size(50, 20);
            this.textboxName.Name = "textboxName";
            this.textboxName.Size = new System.Drawing.Size(100, 22);
            this.textboxName.TabIndex = 146;
            this.textboxName.TextChanged += new System.EventHandler(this.TextChanged_textboxName);

            // 
            // menuOnGroup
            // 
            this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_group = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnGroup.SuspendLayout();
            this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_group});
            this.menuOnGroup.Name = "menuOnGroup";
            this.menuOnGroup.ShowImageMargin = false;
            this.menuOnGroup.Size = new System.Drawing.Size(167, 26);
            // 
            // miModify_group
            // 
            this.miModify_group.Name = "miModify_group";
            this.miModify_group.Size = new System.Drawing.Size(166, 22);
            this.miModify_group.Text = "Modify group...";
            this.miModify_group.Click += new System.EventHandler(this.Click_miModify_Group);

            // 
            // menuOnButton
            // 
            this.menuOnButton = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Button = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnButton.SuspendLayout();
            this.menuOnButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Button});
            this.menuOnButton.Name = "menuOnCmnt";
            this.menuOnButton.ShowImageMargin = false;
            this.menuOnButton.Size = new System.Drawing.Size(125, 26);
            // 
            // miModify_Button
            // 
            this.miModify_Button.Name = "miModify_Button";
            this.miModify_Button.Size = new System.Drawing.Size(124, 22);
            this.miModify_Button.Text = "Modify...";
            this.miModify_Button.Click += new System.EventHandler(this.Click_miModify_Button);

            // 
            // menuOnInfo
            // 
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo.SuspendLayout();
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
            // Form_Tuning_Person
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 419);
            this.Controls.Add(this.textboxDeath);
            this.Controls.Add(this.textboxBirth);
            this.Controls.Add(this.textboxName);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Form_Tuning_Person.strAddRegKey;
            this.ShowIcon = false;
            this.Text = "\"Person\" tuning";
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnGroup.ResumeLayout(false);
            this.menuOnButton.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Constructors
        /// <summary>
        /// This constructor is used (from "Form_Main"), 
        /// when there is a need to check how a person is drawn,
        /// and to modify its settings
        /// </summary> 
        public Form_Tuning_Person(Point ptMouseScreen, Person prsn, bool editingAllowed) {
            // Must come first: the text boxes created here are needed to capture their default
            // sizes and to set their Enabled state below.
            InitializeComponent();

            ptMouseInit = ptMouseScreen;
            personSrc = prsn;

            // personSample, the groups and the buttons are not built here; OnLoad builds them,
            // from the registry or from DefaultView, and all of them share this mover.
            mover = new Mover(this);

            sizeBirth_default = textboxBirth.Size;
            sizeName_default = textboxName.Size;
            sizeDeath_default = textboxDeath.Size;

            // FontTitleDefault reads fntSelected, so that field must be assigned first.
            fntSelected = this.Font;
            FontTitleDefault();

            bShowButtons = true;

            // When editing is not allowed, the boxes are disabled but still show the source texts
            // and can still be moved as group elements.
            textboxName.Enabled = editingAllowed;
            textboxBirth.Enabled = editingAllowed;
            textboxDeath.Enabled = editingAllowed;
        }
        public Form_Tuning_Person(Point ptMouseScreen, Person prsn)
            : this(ptMouseScreen, prsn, true) {
        }
        #endregion
        #region Loading from / into registry
        private void OnLoad(object sender, System.EventArgs e) {
            RestoreFromRegistry();

            if (bRestored) {
                // Ok - loaded
            } else { // It's the first time
                // Also runs after a partly failed restore; DefaultView recreates every object, so
                // half-restored fields are replaced.
                DefaultView();
            }
            // Both the restore path and the default path have created personSample by now, so it
            // is safe to copy the source into it here.
            personSample.Copy(personSrc, true);
            // The chained assignment copies the source text into the sample first, then into the
            // box. Setting the box text fires TextChanged_textboxName, which may overwrite the
            // sample text again; an empty name becomes "Unknown".
            textboxName.Text = personSample.Name_Comment.Text
                             = personSrc.Name_Comment.Text;
            textboxBirth.Text = personSample.Birth_Comment.Text
                              = personSrc.Birth_Comment.Text;
            textboxDeath.Text = personSample.Death_Comment.Text
                              = personSrc.Death_Comment.Text;
            // bAfterInit is still false at this point, so this call and those fired by the
            // TextChanged handlers above do not invalidate the form.
            RenewMover();

            bAfterInit = true;

            // Placement depends on the caller's mouse point and a limit of three quarters of the
            // primary monitor size.
            this.Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 2);
        }
        private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            // Any open tuning forms for groups, OK button and info are closed before the layout is
            // saved.
            CloseTuningForms();

            SaveIntoRegistry();
        }
        #endregion

        #region Def / Default view & Other routines
        /// <summary>
        /// Title font is 1.15 times the selected size, bold and italic; for example, a 10 pt
        /// selected font gives an 11.5 pt title.
        /// </summary>
        private void FontTitleDefault() {
            fntTitleDefault = new Font(fntSelected.FontFamily
                            , 1.15f*fntSelected.SizeInPoints
                            , FontStyle.Bold | FontStyle.Italic);
        }
        /// <summary>
        /// Rebuilds every graphical object from scratch. The objects are built in order: sample,
        /// area color button, OK button, then the Birth, Name and Death groups, then the info
        /// block. Each later position is computed from the bounds of objects built earlier.
        /// </summary>
        private void DefaultView() {
            if (fntSelected == null) { fntSelected = this.Font; }
            Spaces spcs = new Spaces(this, fntSelected);

            personSample = new Person(this, mover
                , new PointF(90
                , spcs.FormTopSpace)
                , personSrc);

            // Square button placed to the left of the sample, bottom-aligned with it. If the
            // sample's Left is 90 and Hor_betweenFrames is 10, its Left is 90 - (30 + 10) = 50.
            btnClr_Area = new Button_Drawing(this, mover
                        , new RectangleF(personSample.Left - (nBtnSize + spcs.Hor_betweenFrames), personSample.Bottom - nBtnSize, nBtnSize, nBtnSize)
                       , Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Area.Resizing = Resizing.None;

            // Placed two button widths (60 px) to the right of the sample, bottom-aligned with it,
            // and 90 px wide.
            btnOK = new Button_Text(this, mover
                  , new RectangleF(personSample.Right + 2 * nBtnSize, personSample.Bottom - nBtnSize, 90, nBtnSize)
                  , "OK", fntSelected);

            // The three groups share this top line, 40 px below the sample.
            float iLowerBDsBound = personSample.Bottom + 40;

            // Order matters: Name is placed after groupBirth.Right and Death after
            // groupName.Right, so each group must exist before the next one is positioned.
            DefaultView_groupBirth(new PointF(spcs.FormSideSpace, iLowerBDsBound));
            DefaultView_groupName(new PointF(groupBirth.Right + spcs.Hor_betweenFrames, iLowerBDsBound));
            DefaultView_groupDeath(new PointF(groupName.Right + spcs.Hor_betweenFrames, iLowerBDsBound));

            info1 = new Info_Resizable(this, mover
                , new PointF(spcs.FormSideSpace, groupBirth.Bottom + spcs.Ver_betweenFrames)
                , txtInfo, fntSelected, Color.Yellow);

            // Width reaches the rightmost of the OK button, the Death frame and the info block,
            // plus side space. Height is taken from the info block only, which sits below
            // groupBirth.
            this.ClientSize = Size.Round(
                                new SizeF(
                                    Math.Max(Math.Max(btnOK.Right, groupDeath.FrameArea.Right), info1.Right)
                                                    + spcs.FormSideSpace
                                    , info1.Bottom + spcs.FormBtmSpace)
                                );
        }
        /// <summary>
        /// Places the Birth text box 10 px right and 10 px down from the group's top-left, with its
        /// designer size. Below it go the color and font buttons, then the group itself. The same
        /// pattern is used by the Name and Death variants.
        /// </summary>
        private void DefaultView_groupBirth(PointF ptLT) {
            Spaces spcs = new Spaces(this, fntSelected);

            textboxBirth.Font = fntSelected;
            textboxBirth.Bounds = new Rectangle(
                                Point.Round(new PointF(ptLT.X + 10, ptLT.Y + 10))
                                , sizeBirth_default
                                );
            // Wraps the existing text box so the Mover can move it and resize it only vertically
            // (Resizing.NS).
            scBirth = new Control_Solitary(this, mover, textboxBirth, Resizing.NS);

            btnClr_Birth = new Button_Drawing(this, mover
                      , new RectangleF(textboxBirth.Left + 10, textboxBirth.Bottom + spcs.VerMin, nBtnSize, nBtnSize)
                      , Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Birth.Resizing = Resizing.None;

            btnFont_Birth = new Button_Drawing(this, mover
                      , new RectangleF(btnClr_Birth.Right + spcs.Hor_betweenFrames, btnClr_Birth.Top
                               , nBtnSize, nBtnSize)
                      , Auxi_Drawing.ButtonTop_Letters);
            btnFont_Birth.Resizing = Resizing.None;

            // These buttons are built even when hidden, so toggling bShowButtons later needs no
            // rebuild.
            btnClr_Birth.Visible = btnFont_Birth.Visible = bShowButtons;

            GroupGeneralParams gp = new GroupGeneralParams( // airbag  space
                                          this, new float[] { 16, 16, 16, 16 }
                                        , fntTitleDefault);
            // Built after its elements because its delegates read scBirth and both Birth buttons.
            groupBirth = new Group_ElasticFrame(this, mover, ptLT, gp, "Birth"
                , new Delegate_Bounds(ElemsArea_groupBirth)
                , new Delegate_Draw(DrawElems_groupBirth)
                , new Delegate_Move(SynchroMove_groupBirth)
                , new Delegate_IntoMover(IntoMover_groupBirth));
        }
        /// <summary>
        /// Same layout as the Birth group, applied to the Name text box and its two buttons.
        /// </summary>
        private void DefaultView_groupName(PointF ptLT) {
            Spaces spcs = new Spaces(this, fntSelected);

            textboxName.Font = fntSelected;
            textboxName.Bounds = new Rectangle(
                  Point.Round(new PointF(ptLT.X + 10, ptLT.Y + 10))
                , sizeName_default);
            scName = new Control_Solitary(this, mover, textboxName, Resizing.NS);

            btnClr_Name = new Button_Drawing(this, mover
                      , new RectangleF(textboxName.Left + 10, textboxName.Bottom + spcs.VerMin, nBtnSize, nBtnSize)
                      , Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Name.Resizing = Resizing.None;

            btnFont_Name = new Button_Drawing(this, mover
                      , new RectangleF(btnClr_Name.Right + spcs.Hor_betweenFrames, btnClr_Name.Top
                               , nBtnSize, nBtnSize)
                      , Auxi_Drawing.ButtonTop_Letters);
            btnFont_Name.Resizing = Resizing.None;

            btnClr_Name.Visible = btnFont_Name.Visible = bShowButtons;

            GroupGeneralParams gp = new GroupGeneralParams( // airbag  space
                                          this, new float[] { 16, 16, 16, 16 }
                                        , fntTitleDefault);
            groupName = new Group_ElasticFrame(this, mover, ptLT, gp, "Name"
                , new Delegate_Bounds(ElemsArea_groupName)
                , new Delegate_Draw(DrawElems_groupName)
                , new Delegate_Move(SynchroMove_groupName)
                , new Delegate_IntoMover(IntoMover_groupName));
        }
        /// <summary>
        /// Same layout as the Birth group, applied to the Death text box and its two buttons.
        /// </summary>
        private void DefaultView_groupDeath(PointF ptLT) {
            Spaces spcs = new Spaces(this, fntSelected);

            textboxDeath.Font = fntSelected;
            textboxDeath.Bounds = new Rectangle(
                                  Point.Round(new PointF(ptLT.X + 10, ptLT.Y + 10))
                                , sizeDeath_default);
            scDeath = new Control_Solitary(this, mover, textboxDeath, Resizing.NS);

            btnClr_Death = new Button_Drawing(this, mover
                      , new RectangleF(textboxDeath.Left + 10, textboxDeath.Bottom + spcs.VerMin, nBtnSize, nBtnSize)
                      , Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Death.Resizing = Resizing.None;

            btnFont_Death = new Button_Drawing(this, mover
                      , new RectangleF(btnClr_Death.Right + spcs.Hor_betweenFrames, btnClr_Death.Top
                               , nBtnSize, nBtnSize)
                      , Auxi_Drawing.ButtonTop_Letters);
            btnFont_Death.Resizing = Resizing.None;

            btnClr_Death.Visible = btnFont_Death.Visible = bShowButtons;

            GroupGeneralParams gp = new GroupGeneralParams( // airbag  space
                                          this, new float[] { 16, 16, 16, 16 }
                                        , fntTitleDefault);
            groupDeath = new Group_ElasticFrame(this, mover, ptLT, gp, "Death"
                , new Delegate_Bounds(ElemsArea_groupDeath)
                , new Delegate_Draw(DrawElems_groupDeath)
                , new Delegate_Move(SynchroMove_groupDeath)
                , new Delegate_IntoMover(IntoMover_groupDeath));
        }

        /// <summary>
        /// Clears the Mover and registers every object again at position 0, so objects registered
        /// later end up ahead of earlier ones in the list. It must be called after any change that
        /// adds, hides or resizes objects.
        /// </summary>
        private void RenewMover() {
            mover.Clear();

            info1.IntoMover(this.mover, 0);
            personSample.IntoMover(this.mover, 0);
            groupName.IntoMover(this.mover, 0);
            groupBirth.IntoMover(this.mover, 0);
            groupDeath.IntoMover(this.mover, 0);
            btnClr_Area.IntoMover(this.mover, 0);
            btnOK.IntoMover(this.mover, 0);

            if (bAfterInit) { this.Invalidate(); }
        }

        /// <summary>
        /// Area of the group's elements: the text box wrapper, extended by both buttons only while
        /// they are shown. A hidden pair therefore no longer stretches the frame.
        /// </summary>
        private RectangleF ElemsArea_groupName() {
            RectangleF rect = scName.RectAround;
            if (bShowButtons) {
                rect = RectangleF.Union(
                                 RectangleF.Union(
                                     RectangleF.Union(rect, btnClr_Name.RectAround)
                                                     , btnFont_Name.RectAround)
                                 , rect);
            }
            return rect;
        }
        /// <summary>
        /// Moves every element by the group's offset, hidden buttons included, so they keep their
        /// place relative to the box.
        /// </summary>
        private void SynchroMove_groupName(int dx, int dy) {
            btnClr_Name.Move(dx, dy);
            btnFont_Name.Move(dx, dy);
            scName.Move(dx, dy);
        }
        /// <summary>
        /// Only the two buttons are drawn; the text box is a real control and paints itself.
        /// </summary>
        private void DrawElems_groupName(Graphics grfx) {
            btnClr_Name.Draw(grfx);
            btnFont_Name.Draw(grfx);
        }
        /// <summary>
        /// The frame is inserted first, then the buttons and the control at the same index, which
        /// puts the elements ahead of their frame. Hidden buttons are left out, so they cannot be
        /// caught.
        /// </summary>
        private void IntoMover_groupName(Mover mv, int iPos) {
            mv.Insert(iPos, groupName);
            if (bShowButtons) {
                btnClr_Name.IntoMover(mv, iPos);
                btnFont_Name.IntoMover(mv, iPos);
            }
            scName.IntoMover(mv, iPos);
        }

        /// <summary>
        /// Same union rule as ElemsArea_groupName, for the Birth wrapper and its buttons.
        /// </summary>
        private RectangleF ElemsArea_groupBirth() {
            RectangleF rect = scBirth.RectAround;
            if (bShowButtons) {
                rect = RectangleF.Union(
                                 RectangleF.Union(
                                     RectangleF.Union(rect, btnClr_Birth.RectAround)
                                                     , btnFont_Birth.RectAround)
                                 , rect);
            }
            return rect;
        }
        private void SynchroMove_groupBirth(int dx, int dy) {
            btnClr_Birth.Move(dx, dy);
            btnFont_Birth.Move(dx, dy);
            scBirth.Move(dx, dy);
        }
        private void DrawElems_groupBirth(Graphics grfx) {
            btnClr_Birth.Draw(grfx);
            btnFont_Birth.Draw(grfx);
        }
        /// <summary>
        /// Same registration order as IntoMover_groupName: frame first, elements inserted ahead of
        /// it.
        /// </summary>
        private void IntoMover_groupBirth(Mover mv, int iPos) {
            mv.Insert(iPos, groupBirth);
            if (bShowButtons) {
                btnClr_Birth.IntoMover(mv, iPos);
                btnFont_Birth.IntoMover(mv, iPos);
            }
            scBirth.IntoMover(mv, iPos);
        }

        /// <summary>
        /// Same union rule as ElemsArea_groupName, for the Death wrapper and its buttons.
        /// </summary>
        private RectangleF ElemsArea_groupDeath() {
            RectangleF rect = scDeath.RectAround;
            if (bShowButtons) {
                rect = RectangleF.Union(
                                 RectangleF.Union(
                                     RectangleF.Union(rect, btnClr_Death.RectAround)
                                                     , btnFont_Death.RectAround)
                                 , rect);
            }
            return rect;
        }
        private void SynchroMove_groupDeath(int dx, int dy) {
            btnClr_Death.Move(dx, dy);
            btnFont_Death.Move(dx, dy);
            scDeath.Move(dx, dy);
        }
        private void DrawElems_groupDeath(Graphics grfx) {
            btnClr_Death.Draw(grfx);
            btnFont_Death.Draw(grfx);
        }
        /// <summary>
        /// Same registration order as IntoMover_groupName: frame first, elements inserted ahead of
        /// it.
        /// </summary>
        private void IntoMover_groupDeath(Mover mv, int iPos) {
            mv.Insert(iPos, groupDeath);
            if (bShowButtons) {
                btnClr_Death.IntoMover(mv, iPos);
                btnFont_Death.IntoMover(mv, iPos);
            }
            scDeath.IntoMover(mv, iPos);
        }
        #endregion

        #region OnPaint
        /// <summary>
        /// Objects painted later appear on top, so the info block is drawn first and the buttons
        /// last.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e) {
            Graphics grfx = e.Graphics;

            info1.Draw(grfx);
            personSample.Draw(grfx);

            groupName.Draw(grfx);
            groupBirth.Draw(grfx);
            groupDeath.Draw(grfx);

            btnClr_Area.Draw(grfx);
            btnOK.Draw(grfx);
        }
        #endregion

        #region Mouse catching & releasing
        private void OnMouseDown(object sender, MouseEventArgs e) {
            GraphicalObject objCaught;
            int nNode;

            ptMouse_Down = e.Location;
            // Remembers the caught object by its type and forwards the press, with the caught
            // node, to that object.
            if (mover.Catch(e.Location, e.Button)) {
                objCaught = mover.CaughtSource;
                nNode = mover.CaughtNode;

                if (objCaught is Group_ElasticFrame) {
                    groupPressed = objCaught as Group_ElasticFrame;
                    groupPressed.Press(e.Location, e.Button, nNode);

                } else if (objCaught is Button_GR) {
                    btnPressed = objCaught as Button_GR;
                    btnPressed.Press(e.Location, e.Button, nNode);
                    // Repaints right away so the button shows its pressed state.
                    Invalidate();

                } else if (objCaught is Control_Solitary) {
                    scPressed = objCaught as Control_Solitary;
                    scPressed.Press(e.Location, e.Button, nNode);

                } else if (objCaught is Person) {
                    // The sample is the only Person on the form, so the field is used instead of
                    // the caught object.
                    personSample.Press(e.Location, e.Button, nNode);

                } else if (objCaught is Info_Resizable) {
                    info1.Press(e.Location, e.Button, nNode);
                }
            }
            // Resetting to null makes any assignment in OnMouseUp a real change.
            // ContextMenuStripChanged then fires even when the same menu is chosen twice in a row.
            this.ContextMenuStrip = null;
        }
        private void OnMouseUp(object sender, MouseEventArgs e) {
            int iObj, nNode;
            GraphicalObject objReleased;
            long IDreleased;
            ptMouse_Up = e.Location;
            // A movement of at most 3 px counts as a click: a press at (10,10) released at (12,12)
            // is about 2.83 px away and counts; a release at (14,10) does not.
            double dDist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            if (mover.Release(out iObj, out nNode)) {
                objReleased = mover.ReleasedSource;
                IDreleased = objReleased.ID;

                if (e.Button == MouseButtons.Left) {
                    // Disabled buttons, such as Birth or Death buttons while their text is empty,
                    // skip this branch, so their release does nothing.
                    if (objReleased is Button_GR && btnPressed.Enabled) {
                        btnPressed.Pressed = false;

                        // Acts only when the click lands on the button body without dragging; the
                        // button is found by comparing IDs.
                        if (nNode == Button_GR.Node_Body && dDist <= 3) {
                            if (IDreleased == btnClr_Name.ID) {
                                ChangeColor_Name();

                            } else if (IDreleased == btnFont_Name.ID) {
                                ChangeFont_Name();

                            } else if (IDreleased == btnClr_Birth.ID) {
                                ChangeColor_Birth();

                            } else if (IDreleased == btnFont_Birth.ID) {
                                ChangeFont_Birth();

                            } else if (IDreleased == btnClr_Death.ID) {
                                ChangeColor_Death();

                            } else if (IDreleased == btnFont_Death.ID) {
                                ChangeFont_Death();

                            } else if (IDreleased == btnClr_Area.ID) {
                                ChangeColor_Area();

                            } else if (IDreleased == btnOK.ID) {
                                // Setting DialogResult on a form shown modally closes it; the
                                // caller then reads Sample.
                                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                            }
                        }
                        this.Invalidate();
                        return;
                    }
                } else if (e.Button == MouseButtons.Right && dDist <= 3) {
                    if (objReleased is Group_ElasticFrame) {
                        this.ContextMenuStrip = menuOnGroup;
                    } else if (objReleased is Button_Text) {
                        this.ContextMenuStrip = menuOnButton;
                    } else if (objReleased is Info_Resizable) {
                        this.ContextMenuStrip = menuOnInfo;
                    }
                    return;
                }

            } else if (e.Button == MouseButtons.Right && dDist <= 3) {
                // A right click where nothing was caught opens the general menu.
                this.ContextMenuStrip = menuOnEmpty;
            }
        }
        private void OnMouseMove(object sender, MouseEventArgs e) {
            // Repaints only when the Mover reports that something moved.
            if (mover.Move(e.Location)) {
                this.Invalidate();
            }
        }
        #endregion

        #region ContextMenu routines
        /// <summary>
        /// Opens each newly assigned menu at the mouse-down point, after closing any open tuning
        /// forms. Setting the menu to null in OnMouseDown also lands here and does nothing.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e) {
            if (this.ContextMenuStrip != null) {
                CloseTuningForms();

                this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
            }
        }
        private void CloseTuningForms() {
            groupBirth.CloseTuningForm();
            groupName.CloseTuningForm();
            groupDeath.CloseTuningForm();
            btnOK.CloseTuningForm();
            info1.CloseTuningForm();
        }
        /// <summary>
        /// Callback handed to the Modify dialogs of the OK button and the info block so their
        /// changes are repainted.
        /// </summary>
        private void ParamsChanged(object sender, EventArgs ea) {
            this.Invalidate();
        }
        /// <summary>
        /// Makes each frame adjust to its elements' current area; needed after font or
        /// button-visibility changes.
        /// </summary>
        private void UpdateAllGroups() {
            groupName.Update();
            groupBirth.Update();
            groupDeath.Update();
        }
        #endregion

        #region TextChanged_textbox...
        /// <summary>
        /// An empty name is drawn as "Unknown", so the sample never shows an empty name.
        /// </summary>
        private void TextChanged_textboxName(object sender, EventArgs e) {
            personSample.Name_Comment.Text = string.IsNullOrEmpty(textboxName.Text)
                                       ? "Unknown" : textboxName.Text;
            RenewMover();
        }
        private void TextChanged_textboxBirth(object sender, EventArgs e) {
            // The Birth comment keeps a single space instead of becoming empty, and its buttons
            // are disabled until text is typed.
            if (string.IsNullOrEmpty(textboxBirth.Text)) {
                personSample.Birth_Comment.Text = " "; // Just not to rearrange the box
            } else {
                personSample.Birth_Comment.Text = textboxBirth.Text;
            }
            btnClr_Birth.Enabled = btnFont_Birth.Enabled
                                 = !string.IsNullOrEmpty(textboxBirth.Text);
            RenewMover();
        }
        /// <summary>
        /// Same rule as for Birth: a single space when empty, buttons enabled only when text is
        /// present.
        /// </summary>
        private void TextChanged_textboxDeath(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(textboxDeath.Text)) {
                personSample.Death_Comment.Text = " "; // Just not to rearrange the box
            } else {
                personSample.Death_Comment.Text = textboxDeath.Text;
            }
            btnClr_Death.Enabled = btnFont_Death.Enabled
                                 = !string.IsNullOrEmpty(textboxDeath.Text);
            RenewMover();
        }
        #endregion
        #region ChangeColor_* / ChangeFont_*
        /// <summary>
        /// Each ChangeColor_ and ChangeFont_ method opens its dialog preset with the current value.
        /// It applies the choice and repaints only when the dialog returns OK.
        /// </summary>
        private void ChangeColor_Area() {
            ColorDialogWithTitle clrDlg = new ColorDialogWithTitle();
            clrDlg.Color = personSample.Color;
            clrDlg.Title = "Back color";
            if (clrDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                personSample.Color = clrDlg.Color;
                Invalidate();
            }
        }

        private void ChangeColor_Name() {
            ColorDialogWithTitle clrDlg = new ColorDialogWithTitle();
            clrDlg.Color = personSample.Name_Comment.Color;
            clrDlg.Title = "Color for name";
            if (clrDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                personSample.Name_Comment.Color = clrDlg.Color;
                this.Invalidate();
            }
        }
        private void ChangeFont_Name() {
            FontDialogWithTitle fntDlg = new FontDialogWithTitle();
            fntDlg.Font = personSample.Name_Comment.Font;
            fntDlg.Title = "Font for name";
            if (fntDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                personSample.Name_Comment.Font = fntDlg.Font;
                this.Invalidate();
            }
        }

        private void ChangeColor_Birth() {
            ColorDialogWithTitle clrDlg = new ColorDialogWithTitle();
            clrDlg.Color = personSample.Birth_Comment.Color;
            clrDlg.Title = "Color for birth";
            if (clrDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                personSample.Birth_Comment.Color = clrDlg.Color;
                this.Invalidate();
            }
        }
        private void ChangeFont_Birth() {
            FontDialogWithTitle fntDlg = new FontDialogWithTitle();
            fntDlg.Font = personSample.Birth_Comment.Font;
            fntDlg.Title = "Font for birth";
            if (fntDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                personSample.Birth_Comment.Font = fntDlg.Font;
                this.Invalidate();
            }
        }

        private void ChangeColor_Death() {
            ColorDialogWithTitle clrDlg = new ColorDialogWithTitle();
            clrDlg.Color = personSample.Death_Comment.Color;
            clrDlg.Title = "Color for death";
            if (clrDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                personSample.Death_Comment.Color = clrDlg.Color;
                this.Invalidate();
            }
        }
        private void ChangeFont_Death() {
            FontDialogWithTitle fntDlg = new FontDialogWithTitle();
            fntDlg.Font = personSample.Death_Comment.Font;
            fntDlg.Title = "Font for death";
            if (fntDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                personSample.Death_Comment.Font = fntDlg.Font;
                this.Invalidate();
            }
        }
        #endregion

        #region Public - Resulted
        /// <summary>
        /// Edited copy of the person; the caller reads it after the form closes.
        /// </summary>
        public Person Sample {
            get { return personSample; }
        }
        #endregion

        #region Context menu routine: miModify_...
        /// <summary>
        /// Acts on the group caught by the last mouse press and opens its tuning form at the
        /// mouse-up point.
        /// </summary>
        private void Click_miModify_Group(object sender, EventArgs e) {
            groupPressed.Modify(new EventHandler(GroupParamsChanged)
                , PointToScreen(ptMouse_Up));
        }
        /// <summary>
        /// Makes the frame adjust to its new settings before repainting.
        /// </summary>
        private void GroupParamsChanged(object sender, EventArgs ea) {
            groupPressed.Update();
            this.Invalidate();
        }
        private void Click_miModify_Button(object sender, EventArgs e) {
            // Opens the OK button's tuning form near that button's bottom-right corner, 4 px left
            // and 3 px up from it.
            Point pt = Point.Round(new PointF(btnOK.Right - 4, btnOK.Bottom - 3));
            btnOK.Modify(new EventHandler(ParamsChanged)
                , PointToScreen(pt));
        }
        private void Click_miModify_Info(object sender, EventArgs e) {
            info1.Modify(
                  new EventHandler(ParamsChanged)
                , PointToScreen(ptMouse_Up));
        }
        #endregion

        #region Another pop-up menu routines
        /// <summary>
        /// Finds the item by its Name and syncs its check mark with the current flag each time the
        /// menu opens.
        /// </summary>
        private void Opening_menuOnEmpty(object sender, System.ComponentModel.CancelEventArgs e) {
            var myCollection = menuOnEmpty.Items;
            ((ToolStripMenuItem)myCollection["miShowButtons"]).Checked = bShowButtons;
        }
        private void Click_miFont(object sender, EventArgs e) {
            FontDialog fntDlg = new FontDialog();
            fntDlg.Font = fntSelected;
            if (fntDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                fntSelected = fntDlg.Font;
                // The title font is rebuilt from the new font, although the groups below take
                // fntSelected itself as their title font.
                FontTitleDefault();

                textboxName.Font = textboxBirth.Font = textboxDeath.Font = fntSelected;
                groupName.TitleFont = fntSelected;
                groupBirth.TitleFont = fntSelected;
                groupDeath.TitleFont = fntSelected;
                // Frames are updated to the new sizes before the Mover is rebuilt, so the
                // registered areas match.
                UpdateAllGroups();

                info1.Font = fntSelected;
                btnOK.Font = fntSelected;

                RenewMover();
            }
        }
        /// <summary>
        /// Hidden buttons leave the Mover and no longer widen their frames; showing them again
        /// restores both.
        /// </summary>
        private void Click_miShowButtons(object sender, EventArgs e) {
            bShowButtons = !bShowButtons;
            btnClr_Name.Visible = btnFont_Name.Visible
                = btnClr_Birth.Visible = btnFont_Birth.Visible
                = btnClr_Death.Visible = btnFont_Death.Visible
                = bShowButtons;
            UpdateAllGroups();
            RenewMover();
        }
        private void Click_miDefaultView(object sender, EventArgs e) {
            // Set before DefaultView because DefaultView_* read the flag to set button visibility.
            bShowButtons = true;
            DefaultView();
            RenewMover();
        }
        #endregion
    }
}

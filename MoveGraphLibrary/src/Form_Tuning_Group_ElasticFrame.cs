/*
 * Edits one Group_ElasticFrame: its frame color, dash style and line width, its back color and
 * transparency, its title color and font, and its frame spaces. The controls are drawn graphical
 * objects registered in one Mover; mouse down catches an object, mouse move drags it, and mouse up
 * acts by object type and by a 3-pixel click distance. Each edit is written straight into the
 * source group and announced through the Changed event. InitParams must run before the form loads,
 * because loading reads the source group; the layout is saved to the registry on closing and read
 * back on load.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using System.ComponentModel;

namespace MoveGraphLibrary
{
                        
    /// <summary>
    /// Tuning form for GroupElasticFrame
    /// </summary>
    public class Form_Tuning_Group_ElasticFrame : Form
    {
        /// <summary>
        /// strAddRegKey is appended to the executable-defined registry path to form this form's own
        /// subkey. nameMain names the multi-string value that holds the version, client size and
        /// font.
        /// </summary>
        private const string 
                        strAddRegKey = "Form_Tuning_Group_ElasticFrame",
                        nameMain     = "Main"; // Main key

        /// <summary>
        /// groupSrc is the group being tuned, and InitParams links it both ways. groupPressed is
        /// the last group caught on mouse down, and the "Default view (group)" menu item reads it.
        /// The other three are the form's own groups that frame the title, background and frame
        /// controls.
        /// </summary>
        private Group_ElasticFrame groupSrc = null, // Group source
                                   groupPressed = null,
                                   groupTitle, groupBack, groupFrame;
        /// <summary>
        /// ptMouse_Down is used for the click-or-drag distance, for placing popup menus and for
        /// picking the line style strip. ptMouse_Up places the modify dialogs opened from the
        /// menus.
        /// </summary>
        private Point 
                      ptMouseInit,  // Start mouse location in screen coordinates for Load
                      ptMouse_Down = new Point(), 
                      ptMouse_Up   = new Point(); // Current mouse location for popup menu.
        /// <summary>
        /// Every drawn control is registered here, and all catching, dragging and releasing goes
        /// through it.
        /// </summary>
        private Mover mover = null; 
        /// <summary>
        /// fntSelected is the font used by the controls and is saved to the registry.
        /// fntTitleDefault is an italic copy of it, used for group titles in the default view.
        /// </summary>
        private Font  fntSelected, fntTitleDefault;
        /// <summary>
        /// Backing delegate for the Changed event. UpdateSourceForm invokes it with this form as
        /// the sender.
        /// </summary>
        private event System.EventHandler ag; 
        // Source-user with this form => Call-event for (associative) catching changes
        private int m_version = 823; // Version x.xx (823 = 8.23)

        /// <summary>
        /// Side in pixels of every square color and font button.
        /// </summary>
        private int nBtnSize = 30; 

        private Color 
                      clrTitleDefault = SystemColors.Highlight; // Title color by default

        /// <summary>
        /// Button caught on the last mouse down. OnMouseUp checks its Enabled state and clears its
        /// Pressed flag.
        /// </summary>
        private Button_GR btnPressed = null;
        private Button_Drawing btnLogo   = null,
                                btnClr_Title = null, btnFont_Title = null,
                                btnClr_Back = null, btnClr_Frame = null;
        private float fLogoSide = 20f; // Square side for the logo button

        /// <summary>
        /// Comment caught on the last mouse down. The comment font and color menu handlers act on
        /// it.
        /// </summary>
        private Comment_ToRectangle cmntPressed = null;

        private Trackbar_GR trackbar = null;
        private CheckBox_GR checkboxAsAround_Back = null;
        private FrameSpaces_Uni spacesSetter = null;
        private LineStyleSelector selectorFrameStyle = null;
        private ListBox_GR listboxWidth = null;
        /// <summary>
        /// Index i of this list stands for line width i+1. For example, index 1 ("2") maps to
        /// FrameLineWidth 2.
        /// </summary>
        private string[] strWidth = new string[] {"1","2","3"}; // For listbox

        private Info_Resizable info = null;
        private string txtInfo = 
              "Menu can be called on some elements and\n"+
              "at empty places inside and outside groups.";

        /// <summary>
        /// Set only when RestoreFromRegistry has rebuilt every control. OnLoad falls back to
        /// DefaultView otherwise.
        /// </summary>
        private bool bRestored = false;
        /// <summary>
        /// Becomes true at the end of OnLoad. Until then btnLogo does not exist, so resize handling
        /// and repainting are skipped.
        /// </summary>
        private bool bAfterInit = false;

                        
        /// <summary>
        /// Disposes the container that owns the context menus, then lets the base form release its
        /// own resources.
        /// </summary>
        protected override void Dispose( bool disposing ) 
        {
            if( disposing && (components != null) ) 
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Event to catch changes
        /// </summary>
        public event System.EventHandler Changed {
            // The add and remove accessors lock on the form, so subscribing and unsubscribing from
            // different threads do not lose handlers.
            add {
                lock (this) {
                    ag += value;
                }
            }
            remove {
                lock (this) {
                    ag -= value;
                }
            }
        }   
        /// <summary>
        /// Context menus and their items. OnMouseUp picks one of the menus by the type of object
        /// released under the mouse, or menuOnEmpty when nothing was caught.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miDefaultView;
        private System.Windows.Forms.ContextMenuStrip menuOnGroup;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_Group;
        private System.Windows.Forms.ContextMenuStrip menuOnCheckBox;
        private System.Windows.Forms.ToolStripMenuItem miModify_CheckBox;
        private System.Windows.Forms.ContextMenuStrip menuOnComment;
        private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
        private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
        private System.Windows.Forms.ContextMenuStrip menuOnInfo;
        private System.Windows.Forms.ToolStripMenuItem miModify_Info;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miFont;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ContextMenuStrip menuOnSpacesSetter;
        private System.Windows.Forms.ToolStripMenuItem miFont_SpacesSetter;
        private System.Windows.Forms.ToolStripMenuItem miUpdateToFont_SpacesSetter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_SpacesSetter;
        private System.Windows.Forms.ContextMenuStrip menuOnTrackbar;
        private System.Windows.Forms.ToolStripMenuItem miModify_Trackbar;
        private IContainer components;

        /// <summary>
        /// Builds the seven context menus, attaches their item handlers, and hooks the form's load,
        /// paint, resize, closing, mouse and context-menu-changed events. DoubleBuffered is set to
        /// reduce flicker while objects are dragged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnSpacesSetter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_SpacesSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.miUpdateToFont_SpacesSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_SpacesSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnTrackbar = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Trackbar = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnGroup.SuspendLayout();
            this.menuOnCheckBox.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.menuOnSpacesSetter.SuspendLayout();
            this.menuOnTrackbar.SuspendLayout();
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
            // menuOnComment
            // 
            this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.miFont_Cmnt,
                this.miColor_Cmnt});
            this.menuOnComment.Name = "menuOnCmnt";
            this.menuOnComment.ShowImageMargin = false;
            this.menuOnComment.Size = new System.Drawing.Size(114, 48);
            // 
            // miFont_Cmnt
            // 
            this.miFont_Cmnt.Name = "miFont_Cmnt";
            this.miFont_Cmnt.Size = new System.Drawing.Size(113, 22);
            this.miFont_Cmnt.Text = "Font...";
            this.miFont_Cmnt.Click += new System.EventHandler(this.Click_miFont_Cmnt);
            // 
            // miColor_Cmnt
            // 
            this.miColor_Cmnt.Name = "miColor_Cmnt";
            this.miColor_Cmnt.Size = new System.Drawing.Size(113, 22);
            this.miColor_Cmnt.Text = "Color...";
            this.miColor_Cmnt.Click += new System.EventHandler(this.Click_miColor_Cmnt);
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
            // menuOnSpacesSetter
            // 
            this.menuOnSpacesSetter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.miFont_SpacesSetter,
                this.miUpdateToFont_SpacesSetter,
                this.toolStripSeparator2,
                this.miDefaultView_SpacesSetter});
            this.menuOnSpacesSetter.Name = "menuOnElem";
            this.menuOnSpacesSetter.ShowImageMargin = false;
            this.menuOnSpacesSetter.Size = new System.Drawing.Size(215, 76);
            // 
            // miFont_SpacesSetter
            // 
            this.miFont_SpacesSetter.Name = "miFont_SpacesSetter";
            this.miFont_SpacesSetter.Size = new System.Drawing.Size(214, 22);
            this.miFont_SpacesSetter.Text = "Font...";
            this.miFont_SpacesSetter.Click += new System.EventHandler(this.Click_miFont_SpacesSetter);
            // 
            // miUpdateToFont_SpacesSetter
            // 
            this.miUpdateToFont_SpacesSetter.Name = "miUpdateToFont_SpacesSetter";
            this.miUpdateToFont_SpacesSetter.Size = new System.Drawing.Size(214, 22);
            this.miUpdateToFont_SpacesSetter.Text = "Update to font";
            this.miUpdateToFont_SpacesSetter.Click += new System.EventHandler(this.Click_miUpdateToFont_SpacesSetter);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(211, 6);
            // 
            // miDefaultView_SpacesSetter
            // 
            this.miDefaultView_SpacesSetter.Name = "miDefaultView_SpacesSetter";
            this.miDefaultView_SpacesSetter.Size = new System.Drawing.Size(214, 22);
            this.miDefaultView_SpacesSetter.Text = "Default view (element)";
            this.miDefaultView_SpacesSetter.Click += new System.EventHandler(this.Click_miDefaultView_SpacesSetter);
            // 
            // menuOnTrackbar
            // 
            this.menuOnTrackbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.miModify_Trackbar});
            this.menuOnTrackbar.Name = "menuOnTrackbar";
            this.menuOnTrackbar.ShowImageMargin = false;
            this.menuOnTrackbar.Size = new System.Drawing.Size(125, 26);
            // 
            // miModify_Trackbar
            // 
            this.miModify_Trackbar.Name = "miModify_Trackbar";
            this.miModify_Trackbar.Size = new System.Drawing.Size(124, 22);
            this.miModify_Trackbar.Text = "Modify...";
            this.miModify_Trackbar.Click += new System.EventHandler(this.Click_miModify_Trackbar);
            // 
            // Form_Tuning_Group_ElasticFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 397);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_Group_ElasticFrame";
            this.ShowIcon = false;
            this.Text = "Tuning group";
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
            this.menuOnComment.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnSpacesSetter.ResumeLayout(false);
            this.menuOnTrackbar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// component Initializer
        /// </summary>
        /// <param name="ptMouseScreen">Mouse location in screen coordinates</param>
        public Form_Tuning_Group_ElasticFrame(Point ptMouseScreen) 
        {
            // Must come first, because the menus and event wiring it creates are used by
            // everything after it.
            InitializeComponent();

            // Kept for OnLoad, which positions the form near this screen point.
            ptMouseInit = ptMouseScreen;
            mover = new Mover(this);
            fntSelected = Font;
            // The title default is derived from the form's own font, so it exists before any
            // registry font is read.
            FontTitleDefault();
        }
                
        /// <summary>
        /// Parameters From Source
        /// </summary>
        /// <param name="group">Source GroupElasticFrame</param>
        public void InitParams(Group_ElasticFrame group ) {
            // Must be called before the form is shown, because OnLoad, DefaultView and
            // UpdateFormView all read groupSrc.
            groupSrc = group;
            // The back link lets the group reach this form; OnFormClosing sets it to null again.
            groupSrc.TuningForm = this;
        }
        
        /// <summary>
        /// Form load
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
        {
            // On success this replaces every control with its saved state. On any failure
            // bRestored stays false, and the line below rebuilds the full layout.
            RestoreFromRegistry();
            if (!bRestored)
                // Default view
                DefaultView();
            // Runs in both cases, so the controls always start from the source group's current
            // values, even after a restore.
            UpdateFormView();
            // RenewMover needs btnLogo, which UpdateFormView has just created.
            RenewMover();
            
            // Only now may OnClientSizeChanged move btnLogo. Earlier ClientSize changes made in
            // DefaultView or RestoreFromRegistry would find btnLogo null.
            bAfterInit = true;

            // Found the right Location (with Required Size)
            Location = Auxi_Common.FormPosition(this, ptMouseInit, 
                SystemInformation.PrimaryMonitorSize.Width*3/4,
                SystemInformation.PrimaryMonitorSize.Height*3/4,0);
        }

        /// <summary>
        /// The logo button is never saved, so it is created anew at the bottom-left corner each
        /// time. With fLogoSide 20 and a client height of 397, its square spans x 1..21 and y
        /// 376..396.
        /// </summary>
        private void UpdateFormView() { 
            btnLogo = new Button_Drawing(this, mover,
                new RectangleF(1, ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide),
                new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
            // The logo cannot be resized or moved by the user; OnClientSizeChanged alone
            // repositions it.
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;

            // Preset controls
            selectorFrameStyle.SelectedStrip = (int) groupSrc.FrameStyle;   
            // FrameLineWidth 1 selects index 0, which shows "1".
            listboxWidth.SelectedIndex = (int) groupSrc.FrameLineWidth-1;
            // The trackbar shows the transparency of the source's custom back color.
            trackbar.Coefficient = Auxi_Colours.Transparency(groupSrc.BackColor_Customized);
            checkboxAsAround_Back.Checked = groupSrc.BackAsAround;
            // While "As around" is checked, the back color cannot be edited, so its button and the
            // trackbar are disabled.
            btnClr_Back.Enabled = trackbar.Enabled = 
                !checkboxAsAround_Back.Checked;
            spacesSetter.FrameSpaces = groupSrc.FrameSpaces;
            // The title buttons work only for a group that has a title; the caption follows the
            // same rule, for example a title Options gives the caption Group "Options".
            bool tcheck = groupSrc.TitleExist;
            btnClr_Title.Enabled = btnFont_Title.Enabled = tcheck;
            if (tcheck) {
                this.Text = "Group \""+groupSrc.Title+"\""; 
            }
            else this.Text = "Group without title";
        }
                
        /// <summary>
        /// Form Closing
        /// </summary>
        private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // For all smaller dialogs, opened by this form
            CloseTuningForms();
            
            // There is no other links to this form (to give possibility for the garbage collector)
            groupSrc.TuningForm = null;
            
            // Saving happens after the source link is cleared; it uses only this form's own
            // controls.
            SaveIntoRegistry();
        }
        
        /// <summary>
        /// Form resize
        /// </summary>
        private void OnClientSizeChanged(object sender, System.EventArgs e)
        {
            // The logo keeps its 1-pixel margin from the bottom-left corner on every resize.
            if (bAfterInit) { 
                btnLogo.Location = new PointF( 
                    1, ClientSize.Height - (fLogoSide + 1));
                // A full repaint is needed because every drawn object depends on the new client
                // area.
                Invalidate(); // For all clients
            }
        }

        /// <summary>
        /// Font for title by default
        /// </summary>
        private void FontTitleDefault() {
            // Keeps the family and point size of fntSelected but forces italic; a 9 pt regular
            // font gives 9 pt italic.
            fntTitleDefault = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints, FontStyle.Italic);
        }
        
        //----------------------------------------------------
        //               DEFAULT VIEW & SPACES
        //----------------------------------------------------
        
        /// <summary>
        /// Default view for form controls
        /// </summary>
        private void DefaultView() {
            // Creates every control and group anew from groupSrc and sizes the form around them.
            // The Title group and the spaces setter form the left column; the Frame and Background
            // groups form the right column; the info block spans the bottom.
            Spaces spcs = new Spaces(this, fntSelected);

            float xLeft = spcs.FormSideSpace;
            // The y value 30 is only provisional. The title's prominence can be read only after
            // the group exists.
            DefaultView_groupTitle(new PointF(xLeft, 30)); 
            // to find the size
            float side = groupTitle.TitleProminence;
            // Corrrect location
            groupTitle.Location = new PointF(xLeft, spcs.FormTopSpace+side);

            // Spaces setter is placed below the title group
            spacesSetter = new FrameSpaces_Uni(this, mover,
                new PointF(xLeft, groupTitle.Bottom + 2*spcs.Ver_betweenFrames),
                groupSrc.FrameSpaces);
            // The font is applied after construction, so the setter's Right used next already
            // reflects it.
            spacesSetter.Font = fntSelected; // Font for user

            // The right column starts one frame gap past the wider of the two left-hand objects.
            float xRight = Math.Max(groupTitle.Right, spacesSetter.Right)+
                spcs.Hor_betweenFrames;
            // The Background group is placed below the Frame group. The title prominence is added
            // once more, so its title clears the Frame group's bottom edge.
            DefaultView_groupFrame(new PointF(xRight, groupTitle.Top));
            DefaultView_groupBack(new PointF(xRight, 
                groupFrame.Bottom + spcs.Ver_betweenFrames + side));

            // The info block starts at x 40, one gap below the lower of the Background group and
            // the spaces setter.
            info = new Info_Resizable(this, mover, 
                new PointF(40, Math.Max(groupBack.Bottom, spacesSetter.Bottom)+
                    spcs.Ver_betweenFrames), txtInfo, fntSelected, Color.LightCyan);

            // The form is sized to the right edge of the right column and the bottom of the info
            // block, plus the form margins, rounded to whole pixels.
            ClientSize = Size.Round(new SizeF(
                Math.Max(groupFrame.Right, groupBack.Right)+ 
                spcs.FormSideSpace,
                info.Bottom + spcs.FormBtmSpace)
                );
        }
        
        /// <summary>
        /// Default view for Group Title
        /// </summary>
        private void DefaultView_groupTitle(PointF ptLT) {
            // ptLT - point for location of title text of the group.
            // It isn't a left top point
            Spaces spcs = new Spaces(this, fntSelected);
                        
            // Both buttons sit 10 pixels below the title point. The font button follows the color
            // button one horizontal gap to its right.
            float yTop = ptLT.Y + 10; // For buttons
            btnClr_Title = new Button_Drawing(this, mover, 
                new RectangleF(ptLT.X+10,yTop,nBtnSize,nBtnSize), 
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            // The buttons keep their fixed size; they can still be dragged with the group.
            btnClr_Title.Resizing = Resizing.None;

            btnFont_Title = new Button_Drawing(this, mover, 
                new RectangleF(btnClr_Title.Right+spcs.Hor_betweenFrames,yTop,nBtnSize,nBtnSize), 
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
            btnFont_Title.Resizing = Resizing.None;

            // The group is given its elements through delegates: it asks ElemsArea_groupTitle for
            // the area to frame, and it draws, moves and registers the two buttons through the
            // other three.
            groupTitle = new Group_ElasticFrame(this, mover, ptLT, "Title",
                new Delegate_Bounds(ElemsArea_groupTitle),
                new Delegate_Draw(DrawElems_groupTitle),
                new Delegate_Move(SynchroMove_groupTitle),
                new Delegate_IntoMover(IntoMover_groupTitle));
            groupTitle.TitleColor = clrTitleDefault;
            groupTitle.TitleFont = fntTitleDefault;
            
            // The title buttons follow the source group's TitleExist flag here as well, since this
            // method also runs alone from the group's menu.
            btnClr_Title.Enabled = btnFont_Title.Enabled = groupSrc.TitleExist;
        }
        
        /// <summary>
        /// Default view for Group Back
        /// </summary>
        private void DefaultView_groupBack(PointF ptLT) {
            // Reads the current transparency from the source back color, so the new trackbar
            // starts at that value.
            Spaces spcs = new Spaces(this, fntSelected);

            // To groupBack from groupSrc
            double coef = Auxi_Colours.Transparency(
                groupSrc.BackColor_Customized); 
            // The trackbar is created first, and the color button and check box are placed
            // relative to it.
            trackbar = new Trackbar_GR(this, mover, 
                Side.N,
                new PointF(60, 100), 140,
                coef); 
                // Trackbar initialize current transparency
            Auxi_Geometry.MeasureString(this, "Transparency", fntSelected);
            // Three labels above the trackbar: "0" at its start, "1" at its end and "Transparency"
            // at its middle.
            trackbar.AddComment(0, 6, TextBasis.N, "0", fntSelected);
            trackbar.AddComment(1, 6, TextBasis.N, "1", fntSelected);
            trackbar.AddComment(0.5, 6, TextBasis.N, "Transparency", fntSelected);
            // The labels stay horizontal when the trackbar is dragged.
            foreach( Comment_ToRectangle cmnt in trackbar.Comments)
                cmnt.Rotatable = false;

            // The color button sits left of the trackbar, one and a half button sides away; with
            // nBtnSize 30 its left edge is 45 pixels left of the trackbar frame, level with its
            // top.
            btnClr_Back = new Button_Drawing(this, mover, 
                new RectangleF(trackbar.FrameArea.Left - nBtnSize*3/2, trackbar.FrameArea.Top,
                nBtnSize,nBtnSize), 
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Back.Resizing = Resizing.None;

            // The check box is aligned with the color button's left edge, one vertical gap below
            // the trackbar.
            checkboxAsAround_Back = new CheckBox_GR(this, mover, 
                new PointF(btnClr_Back.RectAround.Left,trackbar.RectAround.Bottom+ spcs.Ver_betweenFrames), 
                "As around", fntSelected);

            groupBack = new Group_ElasticFrame(this, mover, ptLT, "Background",
                new Delegate_Bounds(ElemsArea_groupBack),
                new Delegate_Draw(DrawElems_groupBack),
                new Delegate_Move(SynchroMove_groupBack),
                new Delegate_IntoMover(IntoMover_groupBack));
            groupBack.TitleColor = clrTitleDefault;
            groupBack.TitleFont = fntTitleDefault;
            
            // Set after the group is built, so the trackbar and color button enable state follows
            // the source group.
            checkboxAsAround_Back.Checked = groupSrc.BackAsAround;
            btnClr_Back.Enabled = trackbar.Enabled = 
                !checkboxAsAround_Back.Checked;
        }
        
        /// <summary>
        /// Default view for Group Frame
        /// </summary>
        private void DefaultView_groupFrame(PointF ptLT) {
            // Builds the color button, the line style selector and the width list box in one row,
            // each one gap right of the previous.
            Spaces spcs = new Spaces(this, fntSelected);
                        
            // The color button is offset 12 pixels right of and below the group's location point.
            float yBtn = ptLT.Y + 12; // For button
            btnClr_Frame = new Button_Drawing(this, mover, 
                new RectangleF(ptLT.X + 12, yBtn, nBtnSize, nBtnSize), 
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Frame.Resizing = Resizing.None;
                
            // To groupFrame from groupSrc
            selectorFrameStyle = new LineStyleSelector(this,mover,
                new RectangleF(btnClr_Frame.Right+spcs.Hor_betweenFrames,
                btnClr_Frame.Top,100,80),
                new RectRange(50,240,40,240), LineDir.Ver, 5,
                (int)groupSrc.FrameStyle);

            // The list box starts at the index for the source's line width, so width 3 gives index
            // 2.
            listboxWidth = new ListBox_GR(this, mover,
                new RectangleF(selectorFrameStyle.Right+spcs.Hor_betweenFrames,
                selectorFrameStyle.Top+20,50,70), 
                strWidth, fntSelected, (int) groupSrc.FrameLineWidth-1);
            // The list box height is trimmed to fit its three items before the comment is added
            // above it.
            listboxWidth.MaximumHeightLimit = ListMaxHeight.Optimal;
            listboxWidth.OptimalHeight();
            // The list box is moved down by the height its comment adds above it, so the comment's
            // top lines up with the selector's top. For example, a box top of 120 and a RectAround
            // top of 104 place it at the selector top plus 16.
            listboxWidth.SetComment( "Width");
            // Correct position of the listBox in vertical direction
            // (comment is upper)
            listboxWidth.Location = new PointF(listboxWidth.Left,
                selectorFrameStyle.Top + (listboxWidth.Top - listboxWidth.RectAround.Top));

            groupFrame = new Group_ElasticFrame(this, mover,ptLT, "Frame",
                new Delegate_Bounds(ElemsArea_groupFrame),
                new Delegate_Draw(DrawElems_groupFrame),
                new Delegate_Move(SynchroMove_groupFrame),
                new Delegate_IntoMover(IntoMover_groupFrame));
                groupFrame.TitleColor = clrTitleDefault;
                groupFrame.TitleFont = fntTitleDefault;           
        }
        
        //----------------------------------------------------
        //               CONTROLS 
        //----------------------------------------------------
        
        /// <summary>
        /// Area, including all elements of current group
        /// </summary>
        private RectangleF ElemsArea_groupTitle() {
            // The group frames the union of both buttons' outer rectangles, so dragging either
            // button changes the frame once the group is updated.
            return System.Drawing.RectangleF.Union( btnFont_Title.RectAround, 
                btnClr_Title.RectAround);
        }
        
        /// <summary>
        /// Synchronous move for all elements of current group
        /// </summary>
        private void SynchroMove_groupTitle(int dx, int dy) {
            // Called by groupTitle when it is dragged as a whole, so its buttons follow by the
            // same offset.
            btnClr_Title.Move(dx,dy);
            btnFont_Title.Move(dx,dy);
        }
        
        /// <summary>
        /// Draw Elements
        /// </summary>
        private void DrawElems_groupTitle(Graphics grfx) {
            // Called by the group when it draws, so the buttons are painted inside it.
            btnClr_Title.Draw(grfx);
            btnFont_Title.Draw(grfx);
        }
        
        /// <summary>
        /// Elements into Mover instead of this current group
        /// </summary>
        /// <param name="mv">Target for GraphicalObject (node)</param>
        /// <param name="iPos">Position</param>
        private void IntoMover_groupTitle(Mover mv, int iPos) {
            // The group is inserted first, and each element is inserted at the same position after
            // it. Keep this order in the other IntoMover methods as well.
            mv.Insert(iPos,groupTitle);
            btnClr_Title.IntoMover(mv,iPos);
            btnFont_Title.IntoMover(mv,iPos);
        }
        
        /// <summary>
        /// Frame area of the Background group: the union of the color button, the trackbar and the
        /// check box.
        /// </summary>
        private RectangleF ElemsArea_groupBack() {
            return System.Drawing.RectangleF.Union( System.Drawing.RectangleF.Union(
                btnClr_Back.RectAround, trackbar.RectAround), checkboxAsAround_Back.RectAround);
        }
        /// <summary>
        /// Moves all three Background elements by the same offset when the group is dragged.
        /// </summary>
        private void SynchroMove_groupBack(int dx, int dy) {
            btnClr_Back.Move(dx,dy);
            checkboxAsAround_Back.Move(dx,dy);
            trackbar.Move(dx,dy);
        }
        /// <summary>
        /// The trackbar is painted first and the color button last, so the button ends up on top
        /// where they overlap.
        /// </summary>
        private void DrawElems_groupBack(Graphics grfx) {
            trackbar.Draw(grfx); 
            checkboxAsAround_Back.Draw(grfx);
            btnClr_Back.Draw(grfx);
        }
        /// <summary>
        /// Same insertion pattern as IntoMover_groupTitle: the group first, then its three elements
        /// at the same position.
        /// </summary>
        private void IntoMover_groupBack(Mover mv, int iPos) {
            mv.Insert(iPos,groupBack);
            trackbar.IntoMover(mv,iPos);
            checkboxAsAround_Back.IntoMover(mv,iPos);
            btnClr_Back.IntoMover(mv,iPos);
        }
        
        /// <summary>
        /// Frame area of the Frame group: the union of the color button, the line style selector
        /// and the list box.
        /// </summary>
        private RectangleF ElemsArea_groupFrame() {
            return System.Drawing.RectangleF.Union( System.Drawing.RectangleF.Union(
                btnClr_Frame.RectAround, selectorFrameStyle.RectAround),
                listboxWidth.RectAround);
        }
        /// <summary>
        /// Moves all three Frame elements by the same offset when the group is dragged.
        /// </summary>
        private void SynchroMove_groupFrame(int dx, int dy) {
            btnClr_Frame.Move(dx,dy);
            selectorFrameStyle.Move(dx,dy);
            listboxWidth.Move(dx,dy);
        }
        /// <summary>
        /// The list box is painted first and the color button last.
        /// </summary>
        private void DrawElems_groupFrame(Graphics grfx) {
            listboxWidth.Draw(grfx);
            selectorFrameStyle.Draw(grfx); 
            btnClr_Frame.Draw(grfx);
        }
        /// <summary>
        /// Same insertion pattern as the other groups: the group first, then its three elements at
        /// the same position.
        /// </summary>
        private void IntoMover_groupFrame(Mover mv, int iPos) {
            mv.Insert(iPos,groupFrame);
            listboxWidth.IntoMover(mv,iPos);
            selectorFrameStyle.IntoMover(mv,iPos);
            btnClr_Frame.IntoMover(mv,iPos);
        }

        /// <summary>
        /// Renew data in the mover (for example after restoring by the Registry)
        /// </summary>
        private void RenewMover(){
            // The mover is rebuilt from scratch, because default-view and restore paths replace
            // control objects, and stale ones would still be caught.
            mover.Clear();
            // Each object is inserted at position 0, so the order of these calls fixes their
            // relative order; the last call, groupTitle, ends up at the front.
            btnLogo.IntoMover(mover, 0);
            info.IntoMover(mover, 0);
            spacesSetter.IntoMover(mover, 0);
            groupBack.IntoMover(mover, 0);
            groupFrame.IntoMover(mover, 0);
            groupTitle.IntoMover(mover, 0);

            // No repaint is requested during OnLoad, where the form has not been shown yet.
            if (bAfterInit) Invalidate();
        }

        /// <summary>
        /// Draws in the opposite order to RenewMover's list: the logo first and groupTitle last, so
        /// groupTitle is painted on top.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            btnLogo.Draw(grfx);
            info.Draw(grfx);
            spacesSetter.Draw(grfx);
            groupBack.Draw(grfx);
            groupFrame.Draw(grfx);
            groupTitle.Draw(grfx);
        }

        //-----------------------------------------------------
        //                MOUSE HANDLERS
        //-----------------------------------------------------

        /// <summary>
        /// Mouse down
        /// </summary>
        private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Recorded before catching, so OnMouseUp can measure the drag distance and place a
            // popup here.
            ptMouse_Down = e.Location;

            // Only the first case keeps a reference to a group and the button case to a button.
            // The other cases press this form's single instance of that control type, since each
            // type occurs only once here, except comments, which are kept in cmntPressed.
            if (mover.Catch(e.Location,e.Button))   {
                GraphicalObject trgt = mover.CaughtSource; 
                int node = mover.CaughtNode;
                if (trgt is Group_ElasticFrame) {
                    groupPressed = (Group_ElasticFrame) trgt;
                    groupPressed.Press(e.Location,e.Button,node);
                }
                else if (trgt is Button_GR) {
                    btnPressed = (Button_GR) trgt; 
                    btnPressed.Press(e.Location,e.Button,node);
                    // Repaints at once so the button shows its pressed state.
                    Invalidate();
                }
                else if (trgt is Trackbar_GR) { 
                    trackbar.Press(e.Location,e.Button,node);         
                }
                else if (trgt is LineStyleSelector) { 
                    selectorFrameStyle.Press(e.Location,e.Button,node);         
                }
                else if (trgt is ListBox_GR) { 
                    listboxWidth.Press(e.Location,e.Button,node);         
                }
                else if (trgt is CheckBox_GR) { 
                    checkboxAsAround_Back.Press(e.Location,e.Button,node);         
                }
                else if (trgt is Comment_ToRectangle) { 
                    cmntPressed = (Comment_ToRectangle) trgt;
                    cmntPressed.Press(e.Location,e.Button,node);         
                }
                else if (trgt is FrameSpaces_Uni) { 
                    spacesSetter.Press(e.Location,e.Button,node);         
                }
                else if (trgt is Info_Resizable) { 
                    info.Press(e.Location,e.Button,node);         
                }
            }
            // Clearing the menu on every press means the assignment in OnMouseUp is always a
            // change. ContextMenuStripChanged then fires and OnContextMenuChanged shows the menu,
            // even if the same menu is chosen twice in a row.
            ContextMenuStrip = null; // to call popup from the OnContextChanged method
        }
                
        /// <summary>
        /// Mouse up
        /// </summary>
        private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The distance from down to up separates a click from a drag. From (10,10) to (12,12)
            // is about 2.8 and counts as a click; from (10,10) to (14,10) is 4 and counts as a
            // drag.
            ptMouse_Up = e.Location;
            double distance = 
                Auxi_Geometry.Distance( ptMouse_Down, ptMouse_Up); 

            int iNode,iOption;
            // Release reports the released object in ReleasedSource. If nothing was caught, only
            // the empty-place menu branch at the end can apply.
            if (mover.Release(out iNode, out iOption)) {
                GraphicalObject source = mover.ReleasedSource;
                long id = source.ID;

                // Left Button
                if( e.Button == MouseButtons.Left ) { 
                    // A button acts only when its body was clicked, not dragged; a disabled button
                    // only has its pressed state cleared. The action is chosen by comparing the
                    // released object's ID with each button's ID.
                    if (source is Button_GR && btnPressed.Enabled)  {
                        if( iOption==Button_GR.Node_Body && distance<=3 ) {
                            // Colours
                            if( id == btnClr_Back.ID) ChangeBackColor();
                            else if( id == btnClr_Frame.ID) ChangeFrameColor();
                            else if( id == btnClr_Title.ID) ChangeTitleColor();
                            // Font
                            else if( id == btnFont_Title.ID) ChangeTitleFont();
                            // Logo
                            else if( id == btnLogo.ID) ShowAboutLibrary();
                        }
                        // Clears the pressed look and rebuilds the mover before returning, whether
                        // or not an action ran.
                        btnPressed.Pressed = false; 
                        RenewMover(); // Renew mover, so it corrects the current
                        // catched button
                        return;
                    }
                    else if (source is CheckBox_GR && distance<=3 ) {
                        // A click toggles the box: the back color controls are enabled only while
                        // it is unchecked, and the new value goes to the source group, whose
                        // subscribers are then notified.
                        checkboxAsAround_Back.Checked=!checkboxAsAround_Back.Checked; 
                        btnClr_Back.Enabled = trackbar.Enabled = 
                            !checkboxAsAround_Back.Checked;
                        // Renew source data
                        groupSrc.BackAsAround = checkboxAsAround_Back.Checked;
                        UpdateSourceForm();
                        Invalidate();
                        return; 
                    }
                    else if (source is ListBox_GR && distance<=3 ) {
                        // A click on the list body selects the item under the pointer, and the
                        // source's line width becomes that index plus one.
                        if( listboxWidth.Enabled && 
                            iOption==ListBox_GR.Node_Body) {
                            listboxWidth.SelectByPoint( e.Location);
                            // Renew source data
                            groupSrc.FrameLineWidth = listboxWidth.SelectedIndex+1;
                            UpdateSourceForm();
                        }
                        Invalidate();
                        return; 
                    }
                    else if (source is LineStyleSelector && 
                        selectorFrameStyle.Enabled && distance<=3 ) {
                        if( iOption== LineStyleSelector.Node_Body) {
                            // The strip is taken from the mouse-down point, not the release point.
                            // It is clamped to 0..4 and cast to DashStyle: a result of -1 gives 0
                            // (Solid), and 7 gives 4 (DashDotDot), which keeps Custom (5) out.
                            int iStrip = Auxi_Geometry.StripOfPointInRectangle(
                                Rectangle.Round(selectorFrameStyle.RectAround), 
                                    selectorFrameStyle.StripsNumber, 
                                selectorFrameStyle.LineDirection, ptMouse_Down);
                            iStrip = Math.Min(Math.Max(0,iStrip), 4);
                            // Feedback
                            groupSrc.FrameStyle = (DashStyle) iStrip;
                            UpdateSourceForm();
                            // The source is updated and notified before the selector shows the new
                            // strip.
                            selectorFrameStyle.SelectedStrip = iStrip;
                            Invalidate();
                        }
                        return; 
                    }
                }
                // Right Button
                else if( e.Button == MouseButtons.Right && distance<=3 ) {
                // Context menu for all GraphicalObjects                       
                    if (source is Group_ElasticFrame) {
                        // A right click picks the menu by object type. Buttons, the list box and
                        // the style selector have no menu, so a right click on them does nothing.
                        ContextMenuStrip = menuOnGroup; 
                    }
                    else
                    if (source is CheckBox_GR)  {
                        ContextMenuStrip = menuOnCheckBox;
                    }
                    else
                    if (source is Trackbar_GR)  {
                        ContextMenuStrip = menuOnTrackbar;
                    }
                    else
                    if (source is FrameSpaces_Uni)  {
                        ContextMenuStrip = menuOnSpacesSetter;
                    }
                    else
                    if (source is Comment_ToRectangle)  {
                        ContextMenuStrip = menuOnComment;
                    }
                    else
                    if (source is Info_Resizable)  {
                        ContextMenuStrip = menuOnInfo;
                    }
                    return;
                }
            }
            // Empty place
            else if( e.Button == MouseButtons.Right && distance<=3 ) {
                // A right click on empty space offers the form-wide font and default view.
                ContextMenuStrip = menuOnEmpty;
            }
        }
        
        /// <summary>
        ///  Update BackColor, FrameColor, TitleColor, TitleFont to source form
        /// </summary>
        private void UpdateSourceForm() {
            // Notifies every Changed subscriber, with this form as the sender. Nothing happens
            // when there are none.
            if (ag != null) ag( this, new System.EventArgs() );
        }

        /// <summary>
        /// Mouse drag
        /// </summary>
        private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // True while a caught object is being dragged. Dragging the trackbar slider or the
            // spaces setter feeds the new value straight into the source group.
            if (mover.Move(e.Location)) {
                GraphicalObject target = mover.CaughtSource;
                int node = mover.CaughtNode;
                
                //Changing of parameters
                if (target is Trackbar_GR && node == Trackbar_GR.Node_Slider)  {
                    // The source back color is rebuilt from its current value and the trackbar's
                    // new coefficient on every step of the drag.
                    Color pixColor = Auxi_Colours.TransparentColor(
                        groupSrc.BackColor_Customized, trackbar.Coefficient);
                    groupSrc.BackColor_Customized = pixColor; 
                    // Renew source data
                    UpdateSourceForm();
                }
                else if (target is FrameSpaces_Uni)  {
                    // The source group is updated before subscribers are notified, so they see the
                    // new spaces already applied.
                    groupSrc.FrameSpaces = spacesSetter.FrameSpaces;
                    groupSrc.Update(); // Very important
                    UpdateSourceForm();
                }
                // relayout
                UpdateAllGroups();
                // All three local groups are recomputed and repainted after any drag, because any
                // element may have moved within its group.
                Invalidate();
            }
        }

        /// <summary>
        /// Context menu. By right-click show context menu
        /// </summary>
        /// <param name="ea">System.EventArgs</param>
        private void OnContextMenuChanged(object sender, System.EventArgs ea)
        {
            // If context menu is appointed
            if (ContextMenuStrip != null) {
                // First close all other tuning forms
                CloseTuningForms();
                // The menu opens at the mouse-down point, converted to screen coordinates.
                ContextMenuStrip.Show( PointToScreen(ptMouse_Down)); 
            }
        }
        
        /// <summary>
        /// Close all smaller tuning forms
        /// </summary>
        private void CloseTuningForms() {
            // For all tuning forms, opened by this form
            info.CloseTuningForm();
            // Closes the modify dialogs that the info block and the check box may have opened, so
            // none stays open past this action or the form's closing.
            checkboxAsAround_Back.CloseTuningForm();
        }
        
        /// <summary>
        /// Parameters of an element changed
        /// </summary>
        private void ParamsChanged(object sender, System.EventArgs ea) {
            // relayout
            UpdateAllGroups();
            // Passed as the callback to the Modify dialogs, so each change there re-frames the
            // groups and repaints.
            Invalidate();
        }

        /// <summary>
        /// Update all groups
        /// </summary>
        private void UpdateAllGroups() {
            // Each group re-frames itself around its elements through its ElemsArea delegate. This
            // is needed after anything inside it moves or changes size.
            groupBack.Update();
            groupTitle.Update();
            groupFrame.Update();
        }
        
        //----------------------------------------------------
        //               CHANGING OF PARAMETERS
        //----------------------------------------------------
        
        /// <summary>
        /// Change background color
        /// </summary> 
        private void ChangeBackColor() { // This Colour has alpha 255 always
            // The dialog starts from the current custom back color.
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = groupSrc.BackColor_Customized;
            if( dlgColor.ShowDialog() == DialogResult.OK ) { 
                Color newClr = dlgColor.Color; // It has alpha 255
                // Save previous (transparency)
                Color clrTr = Auxi_Colours.TransparentColor(newClr,trackbar.Coefficient);
                // The picked color is combined with the trackbar's coefficient, so changing the
                // hue does not reset the transparency set on the trackbar.
                groupSrc.BackColor_Customized = clrTr;
                // Renew GroupElasticFrame 
                UpdateSourceForm();
            }
        }

        /// <summary>
        /// Change frame color
        /// </summary> 
        private void ChangeFrameColor() {
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = groupSrc.FrameColor; 
            if( dlgColor.ShowDialog() == DialogResult.OK ) { 
                // Cancelling the dialog changes nothing and raises no event.
                groupSrc.FrameColor = dlgColor.Color;
                // Renew source data 
                UpdateSourceForm();
            }
        }

        /// <summary>
        /// Change title color
        /// </summary> 
        private void ChangeTitleColor() { 
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = groupSrc.TitleColor; 
            if( dlgColor.ShowDialog() == DialogResult.OK ) { 
                // Like the other color dialogs, only the OK result writes to the source and
                // notifies subscribers.
                groupSrc.TitleColor = dlgColor.Color;
                UpdateSourceForm();
            }
        }
        
        /// <summary>
        /// Change title font
        /// </summary> 
        private void ChangeTitleFont() { 
            FontDialog dlgFont = new FontDialog();
            dlgFont.Font = groupSrc.TitleFont;
            if( dlgFont.ShowDialog() == DialogResult.OK ) {
                // Unlike the color changes, a new title font is followed by groupSrc.Update before
                // subscribers are notified.
                groupSrc.TitleFont = dlgFont.Font;
                groupSrc.Update();
                UpdateSourceForm();
            }
        }

        /// <summary>
        /// Dialog box about the library
        /// </summary>
        private void ShowAboutLibrary() {

            // The about dialog is centered on the logo button, converted to screen coordinates.
            Form_AboutLibrary dlgBox = new Form_AboutLibrary(
                PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
                    
            dlgBox.ShowDialog();
        }
                
        //----------------------------------------------------
        //                 POPUP MENU HANDLERS
        //----------------------------------------------------
        
        /// <summary>
        /// Default view (for group)
        /// </summary>
        private void Click_miDefaultView_Group(object sender, System.EventArgs e) {
            // Rebuilds only the group chosen on mouse down, at its current location. Any group
            // that is neither Background nor Title is treated as Frame.
            PointF ptLT = groupPressed.Location;
            if( groupPressed.ID == groupBack.ID)
                DefaultView_groupBack( ptLT);
            else if( groupPressed.ID == groupTitle.ID)
                DefaultView_groupTitle( ptLT);
            else DefaultView_groupFrame( ptLT);
            
            // The rebuilt group and its elements are new objects, so the mover must be refilled to
            // drop the old ones.
            RenewMover();
        }
        
        /// <summary>
        /// Modify according details
        /// </summary>
        private void Click_miModify_CheckBox(object sender, System.EventArgs e) {
            // Perform the modeless dialog box by ptMouseUp as believing that
            // invocation is really there.
            checkboxAsAround_Back.Modify( new EventHandler( ParamsChanged),
                PointToScreen(ptMouse_Up));
        }
        
        /// <summary>
        /// Modify according details
        /// </summary>
        private void Click_miModify_Trackbar(object sender, System.EventArgs e) {
            // Perform the modeless dialog box by ptMouseUp as believing that
            // invocation is really there.
            trackbar.Modify( new EventHandler( ParamsChanged),
                PointToScreen(ptMouse_Up));
        }
        
        /// <summary>
        /// Change comment's font
        /// </summary> 
        private void Click_miFont_Cmnt(object sender, System.EventArgs e) { 
            // The dialog starts from the caught comment's font; after OK, the groups are re-framed
            // in case the comment's new size changes the area they enclose.
            FontDialog dlgFont = new FontDialog();
            dlgFont.Font = cmntPressed.Font;
            if( dlgFont.ShowDialog() == DialogResult.OK ) {
                cmntPressed.Font = dlgFont.Font;
                // relayout
                UpdateAllGroups();
                Invalidate();
            }
        }

        /// <summary>
        /// Change comment's color
        /// </summary> 
        private void Click_miColor_Cmnt(object sender, System.EventArgs e) { 
            // A color change keeps the comment's size, so only a repaint follows.
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = cmntPressed.Color; 
            if( dlgColor.ShowDialog() == DialogResult.OK ) { 
                cmntPressed.Color = dlgColor.Color;
                Invalidate();
            }
        }
        /// <summary>
        /// Change Spaces setter's font
        /// </summary> 
        private void Click_miFont_SpacesSetter( object sender, System.EventArgs e) { 
            // Only the setter's own font changes; the source group is not touched.
            FontDialog dlgFont = new FontDialog();
            dlgFont.Font = spacesSetter.Font;
            if( dlgFont.ShowDialog() == DialogResult.OK ) {
                spacesSetter.Font = dlgFont.Font;
                // No relayout, because no source data that depend from the font
                Invalidate();
            }
        }
        
        /// <summary>
        /// update Spaces setter to the font
        /// </summary> 
        private void Click_miUpdateToFont_SpacesSetter( 
            object sender, System.EventArgs e) {
            
            // Lets the setter adjust itself to its current font, then repaints.
            spacesSetter.UpdateToFont();
            Invalidate();
        }
        
        /// <summary>
        /// Default view (for Spaces setter)
        /// </summary> 
        private void Click_miDefaultView_SpacesSetter( object sender, System.EventArgs e) { 
            // Rebuilds the setter's look at its current location and keeps its current spaces
            // values, so the source group's spaces are unchanged.
            spacesSetter.SetDefaultView( spacesSetter.Location, spacesSetter.FrameSpaces);
            // No relayout, because no source data that depend from the font
            Invalidate();
        }

        /// <summary>
        /// Modify info
        /// </summary>
        private void Click_miModify_Info(object sender, System.EventArgs e) {
            // Perform the modeless dialog box by ptMouseUp as believing that
            // invocation is really there.
            info.Modify( new EventHandler( ParamsChanged),
                PointToScreen(ptMouse_Up));
        }
        
        /// <summary>
        /// Change font for whole form
        /// </summary> 
        private void Click_miFont(object sender, System.EventArgs e) {
            // Applies the chosen font to every text-bearing control and to all three group titles.
            // The title default is also recomputed, for the next default view.
            FontDialog dlgFont = new FontDialog();
            dlgFont.Font = fntSelected; 
            if( dlgFont.ShowDialog() == DialogResult.OK ) {
                fntSelected = dlgFont.Font;
                FontTitleDefault();
                checkboxAsAround_Back.Font = fntSelected;
                trackbar.CommentsFont = fntSelected;
                spacesSetter.Font = fntSelected;
                listboxWidth.Font = fntSelected;
                groupBack.TitleFont = fntSelected;
                groupTitle.TitleFont = fntSelected;
                groupFrame.TitleFont = fntSelected;
                // No source data that depend from the fonts. 
                // But relayout is needed for the forms' fonts
                UpdateAllGroups();
                Invalidate();
            }
        }

        /// <summary>
        /// Default view (for form)
        /// </summary>
        private void Click_miDefaultView_Form(object sender, System.EventArgs e) {
            // Rebuilds every control, resets them from the source group and refills the mover.
            // UpdateFormView must come before RenewMover, because it recreates btnLogo.
            DefaultView(); // For form
            UpdateFormView();
            RenewMover();
        }
        
        
        //--------------------------------------------
        //     INTO OR FROM REGISTRY
        //--------------------------------------------

        // Save figure params in the Registry
        private void SaveIntoRegistry() {
            // The subkey is the executable-defined path with this form's own name appended, so the
            // form has one registry entry per executable.
            string subkey = Auxi_DLL_Internal.PathDefinedByExecutable();
            subkey += strAddRegKey;

            RegistryKey regGroupKey = null;
            try {
                regGroupKey = Registry.CurrentUser.CreateSubKey
                    (subkey);
                if (regGroupKey!=null) { 
                    // Six strings, in a fixed order: version, client width, client height, font
                    // name, font size in points, and font style as an integer. RestoreFromRegistry
                    // reads them back by these positions.
                    regGroupKey.SetValue(nameMain,new string[] {
                        m_version.ToString(),
                        ClientSize.Width.ToString(),
                        ClientSize.Height.ToString(),
                        fntSelected.Name,
                        fntSelected.SizeInPoints.ToString(),
                        ((int)fntSelected.Style).ToString()},
                        RegistryValueKind.MultiString);

                    // Each control writes itself under its own name. RestoreFromRegistry must read
                    // back the same names; the logo is not saved because UpdateFormView recreates
                    // it.
                    info.IntoRegistry(regGroupKey, "Info");
                    groupBack.IntoRegistry(regGroupKey,"groupBack");
                    btnClr_Back.IntoRegistry(regGroupKey,"btnClr_Back");
                    trackbar.IntoRegistry(regGroupKey, "trackbar");
                    checkboxAsAround_Back.IntoRegistry(regGroupKey, "checkboxAsAround_Back");
                    groupTitle.IntoRegistry(regGroupKey, "groupTitle");
                    btnClr_Title.IntoRegistry(regGroupKey,"btnClr_Title");
                    btnFont_Title.IntoRegistry(regGroupKey,"btnFont_Title");
                    groupFrame.IntoRegistry(regGroupKey,"groupFrame");
                    btnClr_Frame.IntoRegistry(regGroupKey,"btnClr_Frame");
                    selectorFrameStyle.IntoRegistry(regGroupKey, "selectorFrameStyle");
                    listboxWidth.IntoRegistry(regGroupKey, "listboxWidth");
                    spacesSetter.IntoRegistry(regGroupKey, "spacesSetter");
                }
            }
            catch {
            }
            finally {
                // Any error while writing is swallowed, and the key is closed in every case.
                if (regGroupKey!=null)
                    regGroupKey.Close();
            }
        }

        // Restore figure params in the Registry
        private void RestoreFromRegistry()
        {
            string subkey = Auxi_DLL_Internal.PathDefinedByExecutable();
            subkey += strAddRegKey;
            RegistryKey regGroupKey = null;
            try {
                regGroupKey = Registry.CurrentUser.OpenSubKey(subkey);
                if (regGroupKey!=null) {
                    // The saved state is used only if the value has exactly six entries and its
                    // version entry is 823. A version string that is not a number throws and is
                    // caught below, which also leaves the defaults in place.
                    string[] sVersionPlus = (string[])regGroupKey.GetValue(nameMain);
                    if (sVersionPlus==null || sVersionPlus.Length != 6 ||
                        Convert.ToInt32(sVersionPlus[0]) != 823)
                        return;

                    // The size is read from index 1, where width and height were saved, and the
                    // font from index 3, where name, size and style start. If no font can be
                    // built, the current one is kept.
                    ClientSize = Auxi_Convert.ToSize( sVersionPlus, 1);
                    fntSelected = Auxi_Convert.ToFont( sVersionPlus, 3) ?? fntSelected;

                    info = Info_Resizable.FromRegistry(this, mover, regGroupKey,"Info");
                    // Every following early return leaves bRestored false, so OnLoad rebuilds the
                    // whole layout with DefaultView.
                    if (info == null || fntSelected==null) return;

                    FontTitleDefault();

                    // Each group is read only after the elements its delegates use have been read
                    // and checked.
                    btnClr_Back = Button_Drawing.FromRegistry(this,mover, regGroupKey,
                        "btnClr_Back",
                        new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                    trackbar = Trackbar_GR.FromRegistry(this, mover, regGroupKey, 
                        "trackbar");
                    checkboxAsAround_Back = CheckBox_GR.FromRegistry(this, mover, regGroupKey,
                        "checkboxAsAround_Back");
                    if (btnClr_Back==null || trackbar==null || checkboxAsAround_Back==null) return;
                    groupBack = Group_ElasticFrame.FromRegistry(this,mover, regGroupKey,"groupBack",
                        new Delegate_Bounds(ElemsArea_groupBack),
                        new Delegate_Draw(DrawElems_groupBack),
                        new Delegate_Move(SynchroMove_groupBack),
                        new Delegate_IntoMover(IntoMover_groupBack));
                    if (groupBack == null) return;

                    btnClr_Title = Button_Drawing.FromRegistry(this,mover,regGroupKey,
                        "btnClr_Title",
                        new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                    btnFont_Title = Button_Drawing.FromRegistry(this,mover,regGroupKey,
                        "btnFont_Title",
                        new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
                    if (btnClr_Title == null || btnFont_Title == null) return;
                    groupTitle = Group_ElasticFrame.FromRegistry(this,mover,regGroupKey,"groupTitle",
                        new Delegate_Bounds(ElemsArea_groupTitle),
                        new Delegate_Draw(DrawElems_groupTitle),
                        new Delegate_Move(SynchroMove_groupTitle),
                        new Delegate_IntoMover(IntoMover_groupTitle));
                    if (groupTitle == null) return;
                    
                    btnClr_Frame = Button_Drawing.FromRegistry(this,mover,regGroupKey,
                        "btnClr_Frame",
                        new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                    selectorFrameStyle = LineStyleSelector.FromRegistry(this, mover, regGroupKey,
                        "selectorFrameStyle");
                    listboxWidth = ListBox_GR.FromRegistry(this, mover, regGroupKey,
                        "listboxWidth");
                    if (btnClr_Frame == null || selectorFrameStyle == null ||
                        listboxWidth == null) return;
                    groupFrame = Group_ElasticFrame.FromRegistry(this,mover,regGroupKey,"groupFrame",
                        new Delegate_Bounds(ElemsArea_groupFrame),
                        new Delegate_Draw(DrawElems_groupFrame),
                        new Delegate_Move(SynchroMove_groupFrame),
                        new Delegate_IntoMover(IntoMover_groupFrame));
                    if (groupFrame == null) return;

                    spacesSetter = FrameSpaces_Uni.FromRegistry(this, mover, regGroupKey,
                        "spacesSetter");
                    if (spacesSetter == null) return;

                    // Reached only when all thirteen objects have been read, so OnLoad can skip
                    // DefaultView.
                    bRestored = true;
                }
            }
            catch {}
            finally {
                // The key is closed on success, on an early return and after a caught exception.
                if (regGroupKey!=null)
                    regGroupKey.Close();
            }
        }
    }
}

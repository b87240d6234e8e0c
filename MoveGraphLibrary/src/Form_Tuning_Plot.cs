/*
 * Runs a dialog in which the user edits the look of one Plot_Adh: background transparency and
 * colour, frame and grid visibility, colour and dash style, which segments are shown, and the
 * order and colours of its pens. Every control is a graphical object registered in a Mover, so
 * OnMouseDown catches and presses it, OnMouseMove drags it, and OnMouseUp either applies a click
 * to plotSrc and raises Changed or picks a context menu for OnContextMenuChanged to show. The
 * constructor must be followed by InitParams. InitParams restores the layout from the current
 * user's registry or builds the default one, syncs it with the plot and fills the Mover. On
 * closing, child tuning windows are closed, the plot's TuningForm link is cleared and the layout
 * is saved back to the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Microsoft.Win32;

namespace MoveGraphLibrary 
{
    /// <summary>
    ///  Form ' Plot tuning '.
    /// </summary>
    public class Form_Tuning_Plot : Form
    {
        /// <summary>
        /// Suffix appended to the executable-defined registry path; SaveIntoRegistry and
        /// RestoreFromRegistry both build the key from it, so changing it makes any layout saved
        /// earlier unreachable.
        /// </summary>
        private const string strAddRegKey = "Form_Tuning_Plot";
        /// <summary>
        /// Name of the MultiString value holding version, client size and font; both registry
        /// methods must use the same name.
        /// </summary>
        private const string nameMain = "Main";

        /// <summary>
        /// Designer container that owns the context menus created with it, so Dispose releases them
        /// together.
        /// </summary>
        private IContainer components;
        private ContextMenuStrip menuOnArbitraryGroup;
        private ToolStripMenuItem miDefaultView_GroupArbitrary;
        private ContextMenuStrip menuOnLine;
        private ToolStripMenuItem miChangeColor_Line;
        private ToolStripMenuItem miDelete_Line;
        private ContextMenuStrip menuBetweenLines;
        private ToolStripMenuItem miAdd_Line;
        private ContextMenuStrip menuOnEmpty;
        private ToolStripMenuItem miFont;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miDefaultView_Form;
        private ContextMenuStrip menuOnRadioGroup;
        private ToolStripMenuItem miDefaultView_GroupRadio;
        private ContextMenuStrip menuOnCheckBox;
        private ToolStripMenuItem miModify_CheckBox;
        private ContextMenuStrip menuOnInfo;
        private ToolStripMenuItem miModify_Info;
        private ToolStripMenuItem miModify_GroupArbitrary;
        private ToolStripMenuItem miModify_groupRadio;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ContextMenuStrip menuOnComment;
        private ToolStripMenuItem miFont_Cmnt;
        private ToolStripMenuItem miColor_Cmnt;

        /// <summary>
        /// Screen point passed to the constructor; OnLoad positions the form relative to it.
        /// </summary>
        Point ptMouseInit;
        /// <summary>
        /// Plot being tuned; every accepted change is written straight into it and then announced
        /// through Changed. It is set only in InitParams, which must run before the form is shown
        /// because UpdateFormView and the default layout read from it.
        /// </summary>
        Plot_Adh plotSrc;
        /// <summary>
        /// Holds every movable object of the form; RenewMover rebuilds its contents whenever
        /// objects are recreated, because it keeps references to the old ones.
        /// </summary>
        Mover mover;
        /// <summary>
        /// Press point; its distance to ptMouse_Up separates a click from a drag, and it also sets
        /// where context menus appear and where a new pen is inserted.
        /// </summary>
        Point ptMouse_Down;
        /// <summary>
        /// Release point; the Modify tuning windows are opened at it in screen coordinates.
        /// </summary>
        Point ptMouse_Up;
        /// <summary>
        /// Font used for all element texts; it is saved into and restored from the registry and
        /// replaced through the "Font..." menu.
        /// </summary>
        Font fntSelected;
        /// <summary>
        /// Group title font derived from fntSelected; FontTitleDefault must be called again
        /// whenever fntSelected changes.
        /// </summary>
        Font fntTitleDefault;

        /// <summary>
        /// The *Pressed fields are set in OnMouseDown to the object just caught, so OnMouseUp and
        /// the menu handlers know which one to act on; they keep their last value until the next
        /// press of the same kind.
        /// </summary>
        Group_ArbitraryElements groupPressed;
        Button_GR btnPressed;
        CheckBox_GR checkboxPressed;
        LineStyleSelector selectorPressed;
        Comment_ToRectangle cmntPressed;
        RadioButton_GR radiobtnPressed;

        /// <summary>
        /// Fixed, non-resizable logo kept at the bottom-left corner; a click on it opens the About
        /// window.
        /// </summary>
        Button_Drawing btnLogo;

        /// <summary>
        /// Group holding the transparency trackbar, the background colour button and the "As
        /// around" checkbox.
        /// </summary>
        Group_ArbitraryElements groupBack;
        Button_Drawing btnClr_Back;
        Trackbar_GR trackbar;
        CheckBox_GR checkboxAsAround_Back;

        /// <summary>
        /// Row of pen colour samples that can be moved, recoloured, added and deleted; its pens are
        /// copied into plotSrc after each change.
        /// </summary>
        PensReordering pensReorder;
        /// <summary>
        /// Index of the pen sample under the last right click; set before menuOnLine is shown and
        /// read by the change-colour and delete handlers.
        /// </summary>
        int iLinePressed;

        /// <summary>
        /// Each of the frame, vertical grid and horizontal grid groups holds a "Show" checkbox, a
        /// colour button and a five-strip dash style selector.
        /// </summary>
        Group_ArbitraryElements groupFrame;
        CheckBox_GR checkboxShow_Frame;
        Button_Drawing btnClr_Frame;
        LineStyleSelector selectorStyle_Frame;

        Group_ArbitraryElements groupVerGrid;
        CheckBox_GR checkboxShow_VerGrid;
        Button_Drawing btnClr_VerGrid;
        LineStyleSelector selectorStyle_VerGrid;

        Group_ArbitraryElements groupHorGrid;
        CheckBox_GR checkboxShow_HorGrid;
        Button_Drawing btnClr_HorGrid;
        LineStyleSelector selectorStyle_HorGrid;

        /// <summary>
        /// Radio group whose selected index is cast to SegmentLocation and stored in
        /// plotSrc.SegmentsToShow.
        /// </summary>
        Group_RadioButtons groupSegments;

        Info_Resizable info;

        /// <summary>
        /// Becomes true only when every object was read from the registry; otherwise InitParams
        /// builds the whole default layout.
        /// </summary>
        bool bRestored = false;
        /// <summary>
        /// Set at the end of InitParams. Setting ClientSize during restore or DefaultView raises
        /// OnClientSizeChanged before btnLogo exists, and this flag keeps that handler, like
        /// RenewMover's Invalidate, from running too early.
        /// </summary>
        bool bAfterInit = false;

        /// <summary>
        /// Written as the first entry of the main registry value; RestoreFromRegistry accepts saved
        /// data only when that entry parses to 801.
        /// </summary>
        int m_version = 801;
     
        // Area for drawing logo:
        float fLogoSide = 20;

        /// <summary>
        /// Help text shown by the info element of the default layout; each "\n" starts a new line.
        /// </summary>
        string txtInfo = "Color samples can be moved and changed;\nthis changes the view of functions.\nMenu can be called on many elements and\nat empty places.  There are different menus\nfor color samples and between them.";

        /// <summary>
        /// Side in pixels of the square colour buttons; the style selector heights include it so a
        /// button fits beside them.
        /// </summary>
        int nBtnSize = 30;

        /// <summary>
        ///        Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The context menus belong to components, so they are released here together with the
            // form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the eight context menus and wires the form's load, paint, mouse, resize and
        /// closing events. None of the menus is attached here; OnMouseUp assigns one to
        /// ContextMenuStrip at runtime.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnArbitraryGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_GroupArbitrary = new System.Windows.Forms.ToolStripMenuItem();
            this.miDefaultView_GroupArbitrary = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnLine = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miChangeColor_Line = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete_Line = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBetweenLines = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAdd_Line = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnRadioGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_groupRadio = new System.Windows.Forms.ToolStripMenuItem();
            this.miDefaultView_GroupRadio = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnArbitraryGroup.SuspendLayout();
            this.menuOnLine.SuspendLayout();
            this.menuBetweenLines.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.menuOnRadioGroup.SuspendLayout();
            this.menuOnCheckBox.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnArbitraryGroup
            // 
            this.menuOnArbitraryGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_GroupArbitrary,
            this.toolStripSeparator3,
            this.miDefaultView_GroupArbitrary});
            this.menuOnArbitraryGroup.Name = "menuOnGroup";
            this.menuOnArbitraryGroup.ShowImageMargin = false;
            this.menuOnArbitraryGroup.Size = new System.Drawing.Size(200, 54);
            // 
            // miModify_GroupArbitrary
            // 
            this.miModify_GroupArbitrary.Name = "miModify_GroupArbitrary";
            this.miModify_GroupArbitrary.Size = new System.Drawing.Size(199, 22);
            this.miModify_GroupArbitrary.Text = "Modify (group)...";
            this.miModify_GroupArbitrary.Click += new System.EventHandler(this.Click_miModify_groupArbitrary);
            // 
            // miDefaultView_GroupArbitrary
            // 
            this.miDefaultView_GroupArbitrary.Name = "miDefaultView_GroupArbitrary";
            this.miDefaultView_GroupArbitrary.Size = new System.Drawing.Size(199, 22);
            this.miDefaultView_GroupArbitrary.Text = "Default view (group)";
            this.miDefaultView_GroupArbitrary.Click += new System.EventHandler(this.Click_miDefaultView_groupArbitrary);
            // 
            // menuOnLine
            // 
            this.menuOnLine.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miChangeColor_Line,
            this.miDelete_Line});
            this.menuOnLine.Name = "menuOnLine";
            this.menuOnLine.ShowImageMargin = false;
            this.menuOnLine.Size = new System.Drawing.Size(166, 48);
            // 
            // miChangeColor_Line
            // 
            this.miChangeColor_Line.Name = "miChangeColor_Line";
            this.miChangeColor_Line.Size = new System.Drawing.Size(165, 22);
            this.miChangeColor_Line.Text = "Change color...";
            this.miChangeColor_Line.Click += new System.EventHandler(this.Click_miChangeColor_Line);
            // 
            // miDelete_Line
            // 
            this.miDelete_Line.Name = "miDelete_Line";
            this.miDelete_Line.Size = new System.Drawing.Size(165, 22);
            this.miDelete_Line.Text = "Delete color";
            this.miDelete_Line.Click += new System.EventHandler(this.Click_miDelete_Line);
            // 
            // menuBetweenLines
            // 
            this.menuBetweenLines.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdd_Line});
            this.menuBetweenLines.Name = "menuAmongLines";
            this.menuBetweenLines.ShowImageMargin = false;
            this.menuBetweenLines.Size = new System.Drawing.Size(142, 26);
            // 
            // miAdd_Line
            // 
            this.miAdd_Line.Name = "miAdd_Line";
            this.miAdd_Line.Size = new System.Drawing.Size(141, 22);
            this.miAdd_Line.Text = "Add color...";
            this.miAdd_Line.Click += new System.EventHandler(this.Click_miAdd_Line);
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator1,
            this.miDefaultView_Form});
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(194, 76);
            // 
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size(193, 22);
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler(this.Click_miFont);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(190, 6);
            // 
            // miDefaultView_Form
            // 
            this.miDefaultView_Form.Name = "miDefaultView_Form";
            this.miDefaultView_Form.Size = new System.Drawing.Size(193, 22);
            this.miDefaultView_Form.Text = "Default view (form)";
            this.miDefaultView_Form.Click += new System.EventHandler(this.Click_miDefaultView_form);
            // 
            // menuOnRadioGroup
            // 
            this.menuOnRadioGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_groupRadio,
            this.toolStripSeparator4,
            this.miDefaultView_GroupRadio});
            this.menuOnRadioGroup.Name = "menuOnGroup";
            this.menuOnRadioGroup.ShowImageMargin = false;
            this.menuOnRadioGroup.Size = new System.Drawing.Size(200, 54);
            // 
            // miModify_groupRadio
            // 
            this.miModify_groupRadio.Name = "miModify_groupRadio";
            this.miModify_groupRadio.Size = new System.Drawing.Size(199, 22);
            this.miModify_groupRadio.Text = "Modify (group)...";
            this.miModify_groupRadio.Click += new System.EventHandler(this.Click_miModify_groupRadio);
            // 
            // miDefaultView_GroupRadio
            // 
            this.miDefaultView_GroupRadio.Name = "miDefaultView_GroupRadio";
            this.miDefaultView_GroupRadio.Size = new System.Drawing.Size(199, 22);
            this.miDefaultView_GroupRadio.Text = "Default view (group)";
            this.miDefaultView_GroupRadio.Click += new System.EventHandler(this.Click_miDefaultView_groupRadio);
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
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(196, 6);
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
            // Form_Tuning_Plot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(571, 438);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_Plot";
            this.ShowIcon = false;
            this.Text = "Plot tuning";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnArbitraryGroup.ResumeLayout(false);
            this.menuOnLine.ResumeLayout(false);
            this.menuBetweenLines.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnRadioGroup.ResumeLayout(false);
            this.menuOnCheckBox.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnComment.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        ///        Constructor.
        /// </summary>
        public Form_Tuning_Plot(Point ptMouseScreen)
        {
            InitializeComponent();

            // Kept only for OnLoad, which runs after InitParams and positions the form from this
            // point.
            ptMouseInit = ptMouseScreen;

            // The Mover is created before any graphical object, because every object constructor
            // receives it.
            mover = new Mover(this);

            // Uses the form's own font until the registry or the font dialog supplies another.
            fntSelected = Font;
            FontTitleDefault();
        } //Form_Plot_Tuning()

        /// <summary>
        ///        Other parameters initialization.
        /// </summary>
        public void InitParams(Plot_Adh plot_src)
        {
            // Must come first: both the restore and the default layout read style and visibility
            // values from the plot.
            plotSrc = plot_src;

            // Restoring may set ClientSize and fntSelected and recreate every object; any missing
            // or unreadable part leaves bRestored false.
            RestoreFromRegistry();  //first

            if (!bRestored)
            {
                // Replaces every object, including any already restored, so a partial restore
                // never mixes with defaults.
                DefaultView();      //second
            }

            // Pushes the plot's current values into the controls, since a restored layout may hold
            // older states, and creates btnLogo, which RenewMover needs next.
            UpdateFormView();
            RenewMover();           //third

            bAfterInit = true;
        } //InitParams()

        private void OnLoad(object sender, EventArgs e)
        {
            // Passes three quarters of the primary monitor size; for example, a 1920 x 1080
            // monitor gives 1440 and 810.
            Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
        } //OnLoad()

        private void UpdateFormView()
        {
            // The logo is recreated on each call at y = ClientSize.Height - 21; with a client
            // height of 438 its rectangle is (1, 417, 20, 20).
            btnLogo = new Button_Drawing(this, mover, new RectangleF(1, ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide), 
                                            new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;

            // The trackbar shows the transparency taken from the plot's background colour.
            trackbar.Coefficient = Auxi_Colours.Transparency(plotSrc.BackColor);
            checkboxAsAround_Back.Checked = plotSrc.BackAsAround;

            // While "As around" is checked, the background colour and its transparency cannot be
            // changed.
            btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;

            selectorStyle_Frame.SelectedStrip = (int)plotSrc.FrameStyle;
            checkboxShow_Frame.Checked = plotSrc.ShowFrame;

            // Colour button and style selector are usable only while their "Show" checkbox is
            // checked; the same rule holds for both grids below.
            btnClr_Frame.Enabled = selectorStyle_Frame.Enabled = checkboxShow_Frame.Checked;

            checkboxShow_VerGrid.Checked = plotSrc.ShowVerGrid;

            btnClr_VerGrid.Enabled = selectorStyle_VerGrid.Enabled = checkboxShow_VerGrid.Checked;

            checkboxShow_HorGrid.Checked = plotSrc.ShowHorGrid;

            btnClr_HorGrid.Enabled = selectorStyle_HorGrid.Enabled = checkboxShow_HorGrid.Checked;

            // Copies the plot's pens into the reorder control; DefaultView creates it without
            // pens.
            pensReorder.SetPens(plotSrc.Pens);
        } //UpdateFormView()

        // Close all the considered setting windows and save the view:

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Child tuning windows are closed first so none outlives this form.
            CloseTuningForms();         //First.

            // Clears the plot's link to this form before saving, so the plot no longer refers to a
            // closing window.
            plotSrc.TuningForm = null;  //Second.

            // Saving comes last; a registry failure is swallowed inside and never blocks closing.
            SaveIntoRegistry();         //Third.
        } //OnFormClosing()

        /// <summary>
        ///        Keeping the logo at the bottom left corner while ClientSize is changed.
        /// </summary>
        private void OnClientSizeChanged(object sender, EventArgs e)
        {
            // Skipped during InitParams, when btnLogo may not exist yet.
            if (bAfterInit)
            {
                btnLogo.Location = new PointF(1, ClientSize.Height - (fLogoSide + 1));
                Invalidate();
            }
        } //OnClientSizeChanged()

        /// <summary>
        ///        Definition the additional font.
        /// </summary>
        private void FontTitleDefault()
        {
            // Title font is the selected font enlarged by a tenth and italic; for example, 10 pt
            // becomes 11 pt italic.
            fntTitleDefault = new Font(fntSelected.FontFamily, 
                            fntSelected.SizeInPoints * 1.1f, 
                            FontStyle.Italic);
        } //FontTitleDefault()

        /// <summary>
        ///        Form initialization with default settings.
        /// </summary>
        private void DefaultView()
        {
            // Spacing values come from the form and the selected font, so the default layout
            // scales with the font.
            Spaces spcs_frm = new Spaces(this, fntSelected);

            // The left column starts at the form's side margin.
            float ptFormLeft = spcs_frm.FormSideSpace;

            // The group is first built at a provisional point; its TitleProminence is known only
            // once it exists, and then it is moved so its title fits below the top margin.
            DefaultView_groupBack(new PointF(ptFormLeft, 30));
            float fPropbacInGrpBack = groupBack.TitleProminence;

            // Vertical step between groups includes the title prominence so the next group's title
            // does not overlap the group above.
            float dy = spcs_frm.Ver_betweenFrames + fPropbacInGrpBack;
            groupBack.Location = new PointF(ptFormLeft, spcs_frm.FormTopSpace + fPropbacInGrpBack);

            DefaultView_groupSegments(new PointF(ptFormLeft, groupBack.Bottom + dy));

            // Right column starts past the wider of the two left-column groups plus the horizontal
            // gap.
            float ptFormMiddle = Math.Max(groupBack.Right, groupSegments.Right) + spcs_frm.Hor_betweenFrames;

            // The frame group's area is aligned with the top of the background group's area.
            DefaultView_groupFrame(new PointF(ptFormMiddle, groupBack.FrameArea.Top));

            DefaultView_groupHorGrid(new PointF(ptFormMiddle, groupFrame.Bottom + dy));
            DefaultView_groupVerGrid(new PointF(ptFormMiddle, groupHorGrid.Bottom + dy));

            // Pen row goes under the segments group, or lower so its bottom lines up with the
            // vertical grid group; e.g. segments bottom 200 plus gap 10 gives 210, grid bottom 300
            // minus 60 gives 240, so 240 is used.
            float ptPensTop = Math.Max(groupSegments.Bottom + spcs_frm.Ver_betweenFrames, groupVerGrid.Bottom - pensReorderHeight);

            // Pen row is as wide as the background group and pensReorderHeight tall; it starts
            // without pens, which UpdateFormView supplies.
            pensReorder = new PensReordering(this, mover, new RectangleF(ptFormLeft, ptPensTop, groupBack.Width, pensReorderHeight), new RectRange(60, 400, 40, 400), null);

            // Info is placed at x = 40 under whichever of the pen row and the vertical grid group
            // ends lower.
            info = new Info_Resizable(this, mover, new PointF(40, Math.Max(pensReorder.Bottom, groupVerGrid.Bottom) + spcs_frm.Ver_betweenFrames), 
                txtInfo, fntSelected, ForeColor, Color.Yellow);

            // Client size is fitted to the rightmost and lowest elements plus margins; this raises
            // OnClientSizeChanged.
            ClientSize = Size.Round(new SizeF(Math.Max(groupVerGrid.Right, info.Right) + spcs_frm.FormSideSpace,info.Bottom + spcs_frm.FormBtmSpace));
        } //DefaultView()

        /// <summary>
        /// Default height of the pen row, also used to align its bottom with the vertical grid
        /// group.
        /// </summary>
        private const float pensReorderHeight = 60;

        /// <summary>
        ///        Initialization of group 'Background'.
        /// </summary>
        private void DefaultView_groupBack(PointF ptLT)
        {
            // Rebuilds the background group and its three elements; also called from the group's
            // "Default view" menu with the group's current location.
            Spaces spcs_frm = new Spaces(this, fntSelected);

            // Current transparency of the plot's background colour sets the slider's starting
            // position.
            double dTransparency = Auxi_Colours.Transparency(plotSrc.BackColor);


            // Trackbar is created at a provisional point, 140 pixels long.
            trackbar = new Trackbar_GR(this, mover, Side.N, new PointF(60, 100), 140, dTransparency);

            // Labels at both ends of the scale and a caption at its middle.
            trackbar.AddComment(0, 6, TextBasis.N, "0", fntSelected, 0, ForeColor);
            trackbar.AddComment(1, 6, TextBasis.N, "1", fntSelected, 0, ForeColor);
            trackbar.AddComment(0.5, 6, TextBasis.N, "Transparency", fntSelected, 0, ForeColor);

            // Trackbar labels are kept upright by turning off their rotation.
            foreach (Comment_ToRectangle cmnt in trackbar.Comments)
            {
                cmnt.Rotatable = false;
            }

            // Colour button sits to the left of the trackbar, one and a half button sizes away;
            // with a trackbar left of 60 and nBtnSize 30, its left edge is 15.
            btnClr_Back = new Button_Drawing(this, mover, new RectangleF(trackbar.FrameArea.Left - nBtnSize*3/2, trackbar.FrameArea.Top, nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Back.Resizing = Resizing.None;

            // Checkbox goes under the trackbar, left-aligned with the colour button.
            checkboxAsAround_Back = new CheckBox_GR(this, mover, new PointF(btnClr_Back.RectAround.Left, trackbar.RectAround.Bottom + spcs_frm.Ver_betweenFrames), "As around", fntSelected);

            // The group gets its elements' area, drawing, moving and Mover registration through
            // the four delegates, so the methods below must cover the same three elements.
            groupBack = new Group_ArbitraryElements(this, mover, ptLT,
                new GroupParameters(this, fntTitleDefault), "Background",
                new Delegate_Bounds(ElemsArea_groupBack), new Delegate_Draw(DrawElems_groupBack), new Delegate_Move(SynchroMove_groupBack), new Delegate_IntoMover(IntoMover_groupBack));

            // Enabled states are set only after the checkbox reflects the plot's value.
            checkboxAsAround_Back.Checked = plotSrc.BackAsAround;

            btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;
        } //DefaultView_groupBack()


        /// <summary>
        ///        Initialization of group 'Frame'.
        /// </summary>
        private void DefaultView_groupFrame(PointF ptLT)
        {
            Spaces spcs_frm = new Spaces(this, fntSelected);          

            // Checkbox is created at a provisional point; the selector and button are laid out
            // relative to it.
            checkboxShow_Frame = new CheckBox_GR(this, mover, new PointF(50, 120), "Show", fntSelected);

            // Selector height is checkbox height + VerMin + button size, so the button placed at
            // its bottom sits VerMin below the checkbox; it has five vertical strips and starts on
            // the plot's frame style.
            selectorStyle_Frame = new LineStyleSelector(this, mover,
                new RectangleF(checkboxShow_Frame.Right + spcs_frm.Hor_betweenFrames,
                    checkboxShow_Frame.Top,
                    100, checkboxShow_Frame.Height + spcs_frm.VerMin + nBtnSize),
                new RectRange(50, 240, 40, 240), LineDir.Ver, 5, (int)plotSrc.FrameStyle);

            // Button x is selector left minus button size and gap, which is the checkbox's right
            // edge minus a button width, so it ends under the checkbox.
            btnClr_Frame = new Button_Drawing(this, mover, new RectangleF(selectorStyle_Frame.Left - (nBtnSize + spcs_frm.Hor_betweenFrames), selectorStyle_Frame.Bottom - nBtnSize, nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Frame.Resizing = Resizing.None;

            groupFrame = new Group_ArbitraryElements(this, mover, ptLT,
                new GroupParameters(this, fntTitleDefault), "Frame",
                new Delegate_Bounds(ElemsArea_groupFrame), new Delegate_Draw(DrawElems_groupFrame), new Delegate_Move(SynchroMove_groupFrame), new Delegate_IntoMover(IntoMover_groupFrame));

            checkboxShow_Frame.Checked = plotSrc.ShowFrame;

            btnClr_Frame.Enabled = selectorStyle_Frame.Enabled = checkboxShow_Frame.Checked;
        } //DefaultView_groupFrame()

        /// <summary>
        ///        Initialization of group 'Vertical grid'.
        /// </summary>
        private void DefaultView_groupVerGrid(PointF ptLT)
        {
            Spaces spcs_frm = new Spaces(this, fntSelected);

            // Same arrangement as the frame group, starting on the plot's vertical grid style.
            checkboxShow_VerGrid = new CheckBox_GR(this, mover, new PointF(50, 120), "Show", fntSelected);

            selectorStyle_VerGrid = new LineStyleSelector(this, mover,
                new RectangleF(checkboxShow_VerGrid.Right + spcs_frm.Hor_betweenFrames,
                    checkboxShow_VerGrid.Top,
                    100, checkboxShow_VerGrid.Height + spcs_frm.VerMin + nBtnSize),
                new RectRange(50, 240, 40, 240), LineDir.Ver, 5, (int)plotSrc.VerGridStyle);

            btnClr_VerGrid = new Button_Drawing(this, mover, new RectangleF(selectorStyle_VerGrid.Left - (nBtnSize + spcs_frm.Hor_betweenFrames), selectorStyle_VerGrid.Bottom - nBtnSize, nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_VerGrid.Resizing = Resizing.None;

            groupVerGrid = new Group_ArbitraryElements(this, mover, ptLT,
                new GroupParameters(this, fntTitleDefault), "Vertical grid",
                new Delegate_Bounds(ElemsArea_groupVerGrid), new Delegate_Draw(DrawElems_groupVerGrid), new Delegate_Move(SynchroMove_groupVerGrid), new Delegate_IntoMover(IntoMover_groupVerGrid));

            checkboxShow_VerGrid.Checked = plotSrc.ShowVerGrid;

            btnClr_VerGrid.Enabled = selectorStyle_VerGrid.Enabled = checkboxShow_VerGrid.Checked;
        } //DefaultView_groupVerGrid()
        /// <summary>
        ///        Initialization of group 'Horizontal grid'.
        /// </summary>
        private void DefaultView_groupHorGrid(PointF ptLT)
        {
            Spaces spcs_frm = new Spaces(this, fntSelected);

            checkboxShow_HorGrid = new CheckBox_GR(this, mover, new PointF(50, 120), "Show", fntSelected);

            // Selector for the horizontal grid is a fixed 100 x 70 with horizontal strips.
            selectorStyle_HorGrid = new LineStyleSelector(this, mover,
                new RectangleF(checkboxShow_HorGrid.Right + spcs_frm.Hor_betweenFrames,
                    checkboxShow_HorGrid.Top,
                    100, 70),
                new RectRange(50, 240, 40, 240), LineDir.Hor, 5, (int)plotSrc.HorGridStyle);

            // Button top is the lower of VerMin below the checkbox and the selector bottom minus a
            // button size, so it never overlaps the checkbox.
            btnClr_HorGrid = new Button_Drawing(this, mover, 
                new RectangleF(selectorStyle_HorGrid.Left - (nBtnSize + spcs_frm.Hor_betweenFrames), 
                                Math.Max(checkboxShow_HorGrid.Bottom + spcs_frm.VerMin, selectorStyle_HorGrid.Bottom - nBtnSize), 
                                            nBtnSize, nBtnSize),
                            new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_HorGrid.Resizing = Resizing.None;

            groupHorGrid = new Group_ArbitraryElements(this, mover, ptLT,
                new GroupParameters(this, fntTitleDefault), "Horizontal grid",
                new Delegate_Bounds(ElemsArea_groupHorGrid), new Delegate_Draw(DrawElems_groupHorGrid), new Delegate_Move(SynchroMove_groupHorGrid), new Delegate_IntoMover(IntoMover_groupHorGrid));

            checkboxShow_HorGrid.Checked = plotSrc.ShowHorGrid;

            btnClr_HorGrid.Enabled = selectorStyle_HorGrid.Enabled = checkboxShow_HorGrid.Checked;
        } //DefaultView_groupHorGrid()

        /// <summary>
        ///        Initialization of group 'Number of segments to show '.
        /// </summary>
        private void DefaultView_groupSegments(PointF ptLT)
        {
            // Rebuilds the radio group; also called from its "Default view" menu item at the
            // group's current location.
            List<RadioButton_GR> radios = new List<RadioButton_GR>();

            float ptRadioButtons_X = ptLT.X + 20;
            float ptRadioButtons_Y = ptLT.Y + 20;

            // Row step is the height of a sample string plus 6; with a 16-pixel text height the
            // buttons sit 0, 22 and 44 pixels below the first row.
            float prop_height = Auxi_Geometry.MeasureString(this, "Sample", fntSelected).Height + 6;

            // Index i of these labels is stored as (SegmentLocation)i in OnMouseUp, so the order
            // must match that enum.
            string[] strRadio = { "Both ends in view", "At least one end in view", "All" };

            for (int i = 0; i < strRadio.Length; i++)
            {
                radios.Add(new RadioButton_GR(this, mover, new PointF(ptRadioButtons_X, ptRadioButtons_Y + i * prop_height), strRadio[i], fntSelected));
            }


            // Selected button index is the plot's current SegmentsToShow value cast to int.
            groupSegments = new Group_RadioButtons(this, mover, ptLT,
                    new GroupGeneralParams(this, fntTitleDefault), "Segments to show", radios,
                    (int)plotSrc.SegmentsToShow);
        } //DefaultView_groupSegments()

        /// <summary>
        /// Union of the three elements' surrounding rectangles; the group uses it as the area it
        /// frames.
        /// </summary>
        private RectangleF ElemsArea_groupBack()
        {
            return RectangleF.Union(RectangleF.Union(btnClr_Back.RectAround, trackbar.RectAround), checkboxAsAround_Back.RectAround);
        } //ElemsArea_groupBack()

        /// <summary>
        /// All three elements shift by the same offset, so their arrangement inside the group is
        /// kept.
        /// </summary>
        private void SynchroMove_groupBack(int dx, int dy)
        {
            btnClr_Back.Move(dx, dy);
            checkboxAsAround_Back.Move(dx, dy);
            trackbar.Move(dx, dy);
        } //SynchroMove_groupBack()

        /// <summary>
        /// Drawn in this order, so the button is painted last.
        /// </summary>
        private void DrawElems_groupBack(Graphics grfx)
        {
            trackbar.Draw(grfx);
            checkboxAsAround_Back.Draw(grfx);
            btnClr_Back.Draw(grfx);
        } //DrawElems_groupBack()

        /// <summary>
        /// The group is inserted at iPos first, then each element is registered at the same
        /// position.
        /// </summary>
        private void IntoMover_groupBack(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupBack);
            trackbar.IntoMover(mv, iPos);
            checkboxAsAround_Back.IntoMover(mv, iPos);
            btnClr_Back.IntoMover(mv, iPos);
        } //IntoMover_groupBack()

        /// <summary>
        /// Same pattern as the background group, applied to the frame group's checkbox, button and
        /// selector.
        /// </summary>
        private RectangleF ElemsArea_groupFrame()
        {
            return RectangleF.Union(RectangleF.Union(checkboxShow_Frame.RectAround, btnClr_Frame.RectAround), selectorStyle_Frame.RectAround);
        } //ElemsArea_groupFrame()

        private void SynchroMove_groupFrame(int dx, int dy)
        {
            checkboxShow_Frame.Move(dx, dy);
            btnClr_Frame.Move(dx, dy);
            selectorStyle_Frame.Move(dx, dy);
        } //SynchroMove_groupFrame()

        private void DrawElems_groupFrame(Graphics grfx)
        {
            selectorStyle_Frame.Draw(grfx);
            checkboxShow_Frame.Draw(grfx);
            btnClr_Frame.Draw(grfx);
        } //DrawElems_groupFrame()

        private void IntoMover_groupFrame(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupFrame);
            selectorStyle_Frame.IntoMover(mv, iPos);
            checkboxShow_Frame.IntoMover(mv, iPos);
            btnClr_Frame.IntoMover(mv, iPos);
        } //IntoMover_groupFrame()

        private RectangleF ElemsArea_groupVerGrid()
        {
            return RectangleF.Union(RectangleF.Union(checkboxShow_VerGrid.RectAround, btnClr_VerGrid.RectAround), selectorStyle_VerGrid.RectAround);
        } //ElemsArea_groupVerGrid()

        private void SynchroMove_groupVerGrid(int dx, int dy)
        {
            checkboxShow_VerGrid.Move(dx, dy);
            btnClr_VerGrid.Move(dx, dy);
            selectorStyle_VerGrid.Move(dx, dy);
        } //SynchroMove_groupVerGrid()

        private void DrawElems_groupVerGrid(Graphics grfx)
        {
            selectorStyle_VerGrid.Draw(grfx);
            checkboxShow_VerGrid.Draw(grfx);
            btnClr_VerGrid.Draw(grfx);
        } //DrawElems_groupVerGrid()

        private void IntoMover_groupVerGrid(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupVerGrid);
            selectorStyle_VerGrid.IntoMover(mv, iPos);
            checkboxShow_VerGrid.IntoMover(mv, iPos);
            btnClr_VerGrid.IntoMover(mv, iPos);
        } //IntoMover_groupVerGrid()

        private RectangleF ElemsArea_groupHorGrid()
        {
            return RectangleF.Union(RectangleF.Union(checkboxShow_HorGrid.RectAround, btnClr_HorGrid.RectAround), selectorStyle_HorGrid.RectAround);
        } //ElemsArea_groupHorGrid()

        private void SynchroMove_groupHorGrid(int dx, int dy)
        {
            checkboxShow_HorGrid.Move(dx, dy);
            btnClr_HorGrid.Move(dx, dy);
            selectorStyle_HorGrid.Move(dx, dy);
        } //SynchroMove_groupHorGrid()

        private void DrawElems_groupHorGrid(Graphics grfx)
        {
            selectorStyle_HorGrid.Draw(grfx);
            checkboxShow_HorGrid.Draw(grfx);
            btnClr_HorGrid.Draw(grfx);
        } //DrawElems_groupHorGrid()

        private void IntoMover_groupHorGrid(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupHorGrid);
            selectorStyle_HorGrid.IntoMover(mv, iPos);
            checkboxShow_HorGrid.IntoMover(mv, iPos);
            btnClr_HorGrid.IntoMover(mv, iPos);
        } //IntoMover_groupHorGrid()


        /// <summary>
        ///        Renewing of Mover object.
        /// </summary>
        private void RenewMover()
        {
            // Mover is emptied and refilled whenever objects are recreated, because it would
            // otherwise keep the replaced ones.
            mover.Clear();

            // Each object is inserted at position 0, so the final list order is the reverse of the
            // order here, with pensReorder at its head.
            info.IntoMover(mover, 0);

            btnLogo.IntoMover(mover, 0);

            groupBack.IntoMover(mover, 0);

            groupFrame.IntoMover(mover, 0);

            groupVerGrid.IntoMover(mover, 0);

            groupHorGrid.IntoMover(mover, 0);

            groupSegments.IntoMover(mover, 0);

            pensReorder.IntoMover(mover, 0);

            // Repainting is requested only after initialization.
            if (bAfterInit)
            {
                Invalidate();
            }
        } //RenewMover()

        /// <summary>
        ///        Drawing the dialog.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Painting order: info first, pen row last.
            Graphics grfx = e.Graphics;             

            info.Draw(grfx);

            btnLogo.Draw(grfx);

            groupBack.Draw(grfx);

            groupFrame.Draw(grfx);

            groupVerGrid.Draw(grfx);

            groupHorGrid.Draw(grfx);

            groupSegments.Draw(grfx);

            pensReorder.Draw(grfx);
        } //OnPaint()

        /// <summary>
        ///        Mouse down on form for auxiliary use.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Press point kept for the click test, the context menu position and pen insertion.
            ptMouse_Down = e.Location;

            //  Catch the object if any:
            if (mover.Catch(e.Location, e.Button))
            {
                // The caught object and the node of it that was hit decide which Press is called.
                GraphicalObject objCapt_Source = mover.CaughtSource;
                int iCapt_Node = mover.CaughtNode;


                if (objCapt_Source is Group_ArbitraryElements)
                {
                    groupPressed = objCapt_Source as Group_ArbitraryElements;
                    groupPressed.Press(e.Location, e.Button, iCapt_Node);
                }
                else if (objCapt_Source is Button_GR)
                {
                    btnPressed = objCapt_Source as Button_GR;
                    btnPressed.Press(e.Location, e.Button, iCapt_Node);
                    // Repaints at once so the pressed button shows its new state.
                    Invalidate();
                }
                else if (objCapt_Source is Trackbar_GR)
                {
                    trackbar.Press(e.Location, e.Button, iCapt_Node);
                }
                else if (objCapt_Source is CheckBox_GR)
                {
                    checkboxPressed = objCapt_Source as CheckBox_GR;
                    checkboxPressed.Press(e.Location, e.Button, iCapt_Node);
                }
                else if (objCapt_Source is LineStyleSelector)
                {
                    selectorPressed = objCapt_Source as LineStyleSelector;
                    selectorPressed.Press(e.Location, e.Button, iCapt_Node);
                }
                else if (objCapt_Source is Comment_ToRectangle)
                {
                    cmntPressed = objCapt_Source as Comment_ToRectangle;
                    cmntPressed.Press(e.Location, e.Button, iCapt_Node);
                }
                else if (objCapt_Source is Group_RadioButtons)
                {
                    groupSegments.Press(e.Location, e.Button, iCapt_Node);
                }
                else if (objCapt_Source is RadioButton_GR)
                {
                    radiobtnPressed = objCapt_Source as RadioButton_GR;
                    radiobtnPressed.Press(e.Location, e.Button, iCapt_Node);
                }
                else if (objCapt_Source is PensReordering)
                {
                    pensReorder.Press(e.Location, e.Button, iCapt_Node);
                }
                else if (objCapt_Source is Info_Resizable)
                {
                    info.Press(e.Location, e.Button, iCapt_Node);
                }

            }
            // Reset on every press so that assigning a menu on release always changes the property
            // and fires OnContextMenuChanged, which shows the menu.
            ContextMenuStrip = null;
        } //OnMouseDown

        /// <summary>
        ///        Mouse up on form for auxiliary use.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            // Distances of 3 pixels or less count as a click; e.g. press at (10, 10) and release
            // at (12, 12) gives about 2.83, a click.
            double distMouse = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            //  If any catched object is moved I release it.
            if (mover.Release(out int iCatchedObject, out int iCatchedPart))
            {
                // Release reports whether something was caught, plus the index and node of the
                // released object.
                GraphicalObject objRlse_Source = mover.ReleasedSource;

                long idCatchedObject = objRlse_Source.ID;

                if (e.Button == MouseButtons.Left)
                {
                    // A left release on the pen row ends a drag; only when Release reports a
                    // change are the pens copied into the plot, DefineCover called on it and
                    // Changed raised.
                    if (objRlse_Source is PensReordering)
                    {
                        if (pensReorder.Release(iCatchedPart))
                        {
                            plotSrc.Pens = pensReorder.Pens;
                            plotSrc.DefineCover();

                            UpdateSourceForm();
                        }
                        Invalidate();
                        return;
                    }

                    // Acts only if the button pressed on mouse down is enabled, and only for its
                    // body node within the click distance; a longer drag just moves it.
                    if (objRlse_Source is Button_GR && btnPressed.Enabled)
                    {
                        //  A short move of mouse is ignored:
                        if (iCatchedPart == Button_GR.Node_Body && distMouse <= 3)
                        {
                            // The released object's ID picks the action.
                            if (idCatchedObject == btnClr_Back.ID)
                            {                                
                                ChangeBackColor();
                            }
                            else if (idCatchedObject == btnClr_Frame.ID)
                            {
                                ChangeFrameColor();
                            }
                            else if (idCatchedObject == btnClr_VerGrid.ID)
                            {
                                ChangeVerGridColor();
                            }
                            else if (idCatchedObject == btnClr_HorGrid.ID)
                            {
                                ChangeHorGridColor();
                            }
                            else if (idCatchedObject == btnLogo.ID)
                            {
                                ShowAboutLibrary();    
                            }
                        }
                        // Pressed state is cleared on any release, and RenewMover also repaints
                        // because initialization is over.
                        btnPressed.Pressed = false;

                        RenewMover();
                        return;
                    }

                    if (objRlse_Source is CheckBox_GR && checkboxPressed.Enabled && distMouse <= 3)
                    {
                        // The checkbox is toggled by the click itself, and its ID then decides
                        // which plot setting follows it.
                        checkboxPressed.Checked = !checkboxPressed.Checked;

                        if (idCatchedObject == checkboxAsAround_Back.ID)
                        {
                            btnClr_Back.Enabled = trackbar.Enabled = !checkboxAsAround_Back.Checked;
                            plotSrc.BackAsAround = checkboxAsAround_Back.Checked;

                            // Only checking "As around" copies ColorAround into the background and
                            // moves the slider to its transparency; unchecking just re-enables the
                            // controls and stores the flag without raising Changed.
                            if (checkboxAsAround_Back.Checked)
                            {
                                plotSrc.BackColor = plotSrc.ColorAround;

                                double dTransp = Auxi_Colours.Transparency(plotSrc.BackColor);

                                trackbar.Coefficient = dTransp;

                                UpdateSourceForm();
                            }
                        }
                        else if (idCatchedObject == checkboxShow_Frame.ID)
                        {
                            btnClr_Frame.Enabled = selectorStyle_Frame.Enabled = checkboxShow_Frame.Checked;
                            plotSrc.ShowFrame = checkboxShow_Frame.Checked;

                            UpdateSourceForm();
                        }
                        else if (idCatchedObject == checkboxShow_VerGrid.ID)
                        {
                            btnClr_VerGrid.Enabled = selectorStyle_VerGrid.Enabled = checkboxShow_VerGrid.Checked;
                            plotSrc.ShowVerGrid = checkboxShow_VerGrid.Checked;

                            UpdateSourceForm();
                        }
                        else if (idCatchedObject == checkboxShow_HorGrid.ID)
                        {
                            btnClr_HorGrid.Enabled = selectorStyle_HorGrid.Enabled = checkboxShow_HorGrid.Checked;
                            plotSrc.ShowHorGrid = checkboxShow_HorGrid.Checked;

                            UpdateSourceForm();
                        }
                        Invalidate();
                        return;
                    }

                    // The strip is found from the press point, not the release point, in the
                    // selector's rectangle split into StripsNumber strips along its direction.
                    if (objRlse_Source is LineStyleSelector && selectorPressed.Enabled && distMouse <= 3)
                    {
                        if (iCatchedPart == 8)
                        {
                            int iSelectedStrip = Auxi_Geometry.StripOfPointInRectangle(System.Drawing.Rectangle.Round(selectorPressed.RectAround), selectorPressed.StripsNumber, selectorPressed.LineDirection, ptMouse_Down);
                            // Result is clamped to 0..4, the five strips created for each
                            // selector; e.g. -1 becomes 0.
                            iSelectedStrip = Math.Min(Math.Max(0, iSelectedStrip), 4);

                            // Strip index casts directly to DashStyle: 0 Solid, 1 Dash, 2 Dot, 3
                            // DashDot, 4 DashDotDot.
                            if (idCatchedObject == selectorStyle_Frame.ID)
                            {
                                plotSrc.FrameStyle = (DashStyle)iSelectedStrip;
                            }
                            else if (idCatchedObject == selectorStyle_VerGrid.ID)
                            {
                                plotSrc.VerGridStyle = (DashStyle)iSelectedStrip;
                            }
                            else if (idCatchedObject == selectorStyle_HorGrid.ID)
                            {
                                plotSrc.HorGridStyle = (DashStyle)iSelectedStrip;
                            }

                            UpdateSourceForm();
                            // The plot is updated and notified first; the selector then marks the
                            // same strip as selected.
                            selectorPressed.SelectedStrip = iSelectedStrip;
                            Invalidate();
                            return;
                        }
                    }
                    else if (objRlse_Source is RadioButton_GR && radiobtnPressed.Enabled && distMouse <= 3)
                    {
                        // ButtonSearch maps the released button's ID to its index, which is cast
                        // to SegmentLocation.
                        int iButtonPressed = groupSegments.ButtonSearch(idCatchedObject);
                        plotSrc.SegmentsToShow = (SegmentLocation)iButtonPressed;

                        UpdateSourceForm();

                        groupSegments.SelectButton(iButtonPressed);
                        Invalidate();
                        return;
                    }
                }

                // A right click picks the context menu by the released object's type; the groups
                // are tested first.
                if (e.Button == MouseButtons.Right && distMouse <= 3)
                {
                    //Call context menu:
                    if (objRlse_Source is Group_ArbitraryElements)
                    {
                        ContextMenuStrip = menuOnArbitraryGroup;
                        return;
                    }
                    if (objRlse_Source is Group_RadioButtons)
                    {
                        ContextMenuStrip = menuOnRadioGroup;
                        return;
                    }


                    if (objRlse_Source is PensReordering)
                    {
                        // Nodes below PensNumber are pen samples; the index is kept for
                        // menuOnLine, e.g. with four pens nodes 0 to 3 are samples.
                        if (iCatchedPart < pensReorder.PensNumber)
                        {
                            iLinePressed = iCatchedPart;
                            ContextMenuStrip = menuOnLine;
                            return;
                        }

                        // Last node of the pen row opens the menu for adding a pen at the press
                        // position; other nodes open no menu.
                        if (iCatchedPart == pensReorder.NodesCount - 1)
                        {
                            ContextMenuStrip = menuBetweenLines;
                            return;
                        }

                    }
                    if (objRlse_Source is CheckBox_GR)
                    {
                        ContextMenuStrip = menuOnCheckBox;
                        return;
                    }
                    if (objRlse_Source is Comment_ToRectangle)
                    {
                        ContextMenuStrip = menuOnComment;
                        return;
                    }

                    if (objRlse_Source is Info_Resizable)
                    {
                        ContextMenuStrip = menuOnInfo;
                        return;
                    }
                }
            }
            else
            {
                //Call common context menu for Plot:
                if (e.Button == MouseButtons.Right && distMouse <= 3)
                {
                    // A right click on empty space opens the form-wide menu for font and default
                    // view.
                    ContextMenuStrip = menuOnEmpty;
                    return;
                }
            }
        } //OnMouseUp()

        private void UpdateSourceForm()
        {
            // Without subscribers nothing is raised, because of the null-conditional call.
            Changed?.Invoke(this, new EventArgs());
        } //UpdateSourceForm()



        /// <summary>
        /// Raised after each change written into plotSrc; this form does not redraw the plot
        /// itself, so subscribers must.
        /// </summary>
        public event System.EventHandler Changed;

        /// <summary>
        ///        Mouse move on form.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Move returns true only while an object is caught and being moved.
            if (mover.Move(e.Location))
            {
                GraphicalObject objCapt_Source = mover.CaughtSource;
                int iCapt_Node = mover.CaughtNode;

                if (objCapt_Source is Trackbar_GR && iCapt_Node == Trackbar_GR.Node_Slider)
                {
                    // Dragging the slider reapplies the new coefficient to the background on each
                    // step and raises Changed, so the plot follows the slider live.
                    Color colorBack = Auxi_Colours.TransparentColor(plotSrc.BackColor, trackbar.Coefficient);

                    plotSrc.BackColor = colorBack;
                    UpdateSourceForm();
                }
                else if (objCapt_Source is RadioButton_GR)
                {
                    // Moving a radio button refits its group.
                    groupSegments.Update();
                }
                

                // All groups are refitted on every move, so a frame follows any element dragged
                // inside it.
                UpdateAllGroups();

                Invalidate();
            }
        } //OnMouseMove()

        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            // Skips the null assignment made on every mouse down.
            if (ContextMenuStrip != null)
            {
                // Open tuning windows are closed before any menu appears.
                CloseTuningForms();

                // The menu opens at the press point converted to screen coordinates.
                ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
            }
        } //OnContextMenuChanged()

        /// <summary>
        ///        Closing and deleting of setting windows, connected with current groups.
        /// </summary>
        private void CloseTuningForms()
        {
            // Closes the tuning windows opened through the Modify menu items; called before each
            // context menu and when the form closes.
            info.CloseTuningForm();

            checkboxAsAround_Back.CloseTuningForm();
            checkboxShow_Frame.CloseTuningForm();
            checkboxShow_VerGrid.CloseTuningForm();
            checkboxShow_HorGrid.CloseTuningForm();

            groupBack.CloseTuningForm();
            groupSegments.CloseTuningForm();
            groupFrame.CloseTuningForm();
            groupVerGrid.CloseTuningForm();
            groupHorGrid.CloseTuningForm();

        } //CloseTuningForms()


        /// <summary>
        ///        Application of new parameter from setting form.
        ///        Object on form is to be renew inside of calling inner method.
        /// </summary>
        private void ParamsChanged(object sender, EventArgs ea)
        {
            // Passed as the callback to the Modify windows; elements change inside them, and the
            // groups are refitted here.
            UpdateAllGroups();
            Invalidate();          // To show new form view.
        } //ParamsChanged()


        /// <summary>
        ///        Renewing of all groups.
        /// </summary>
        private void UpdateAllGroups()
        {
            groupBack.Update();
            groupFrame.Update();
            groupVerGrid.Update();
            groupHorGrid.Update();
            groupSegments.Update();
        } //UpdateAllGroups()


        /// <summary>
        ///        Window 'About library' show.
        /// </summary>
        private void ShowAboutLibrary()
        {
            // About window is centred on the logo's middle in screen coordinates and shown
            // modally.
            PointF ptLogoAreaCenter = Auxi_Geometry.Middle(btnLogo.MainElementArea);
            Point ptLogoCntr_Screen = PointToScreen(Point.Round(ptLogoAreaCenter));

            Form_AboutLibrary frmAbout = new Form_AboutLibrary(ptLogoCntr_Screen);
            frmAbout.ShowDialog();

        } //ShowAboutLibrary()


        private void ChangeBackColor()
        {
            // Dialog starts from the current background colour.
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = plotSrc.BackColor;

            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                Color colorDlg = dlgColor.Color;
                // Chosen hue gets the trackbar's current coefficient, so picking a colour keeps
                // the set transparency; Cancel changes nothing.
                Color colorResult = Auxi_Colours.TransparentColor(colorDlg, trackbar.Coefficient);

                plotSrc.BackColor = colorResult;
                UpdateSourceForm();
            }
        } //ChangeBackColor()

        private void ChangeFrameColor()
        {
            // Frame and grid colours are stored as chosen, with no transparency applied.
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = plotSrc.FrameColor;

            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                plotSrc.FrameColor = dlgColor.Color;
                UpdateSourceForm();
            }
        } //ChangeFrameColor()

        private void ChangeVerGridColor()
        {
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = plotSrc.VerGridColor;

            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                plotSrc.VerGridColor = dlgColor.Color;
                UpdateSourceForm();
            }
        } //ChangeVerGridColor()

        private void ChangeHorGridColor()
        {
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = plotSrc.HorGridColor;

            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                plotSrc.HorGridColor = dlgColor.Color;
                UpdateSourceForm();
            }
        } //ChangeHorGridColor()


        private void Click_miModify_groupArbitrary(object sender, EventArgs e)
        {
            // Acts on the group caught by the last press; its tuning window opens at the release
            // point.
            groupPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        } //Click_miModify_groupArbitrary()

        private void Click_miDefaultView_groupArbitrary(object sender, EventArgs e)
        {
            // The group's ID picks which default builder recreates it at its current location.
            long idGroup = groupPressed.ID;
            PointF ptLT = groupPressed.Location;

            if (idGroup == groupBack.ID)
            {
                DefaultView_groupBack(ptLT);
            }
            else if (idGroup == groupFrame.ID)
            {
                DefaultView_groupFrame(ptLT);
            }
            else if (idGroup == groupVerGrid.ID)
            {
                DefaultView_groupVerGrid(ptLT);
            }
            else if (idGroup == groupHorGrid.ID)
            {
                DefaultView_groupHorGrid(ptLT);
            }

            // Group and elements are new objects, so the Mover must be refilled.
            RenewMover();
        } //Click_miDefaultView_groupArbitrary()

        private void Click_miModify_groupRadio(object sender, EventArgs e)
        {
            // Radio group changes need only a repaint, done by RadioGroupChanged.
            groupSegments.Modify(new EventHandler(RadioGroupChanged), PointToScreen(ptMouse_Up));
        } //Click_miModify_groupRadio()

        private void RadioGroupChanged(object sender, EventArgs ea)
        {
            Invalidate();          // To show new form view.
        } //RadioGroupChanged()

        private void Click_miDefaultView_groupRadio(object sender, EventArgs e)
        {
            PointF ptLT = groupSegments.Location;

            // Recreated at the same location, then reinserted into the Mover.
            DefaultView_groupSegments(ptLT);

            RenewMover();
        } //Click_miDefaultView_groupRadio()

        private void Click_miChangeColor_Line(object sender, EventArgs e)
        {
            ColorDialog colorDlg = new ColorDialog();

            // iLinePressed was set by the right click that opened this menu.
            colorDlg.Color = pensReorder.GetPenColor(iLinePressed);

            if (colorDlg.ShowDialog() == DialogResult.OK)
            {
                // Both the control and the plot change the pen at the same index, keeping them in
                // step.
                pensReorder.SetPenColor(iLinePressed, colorDlg.Color);

                plotSrc.ChangePen(iLinePressed, colorDlg.Color);

                Invalidate();
                UpdateSourceForm();
            }
        } //Click_miChangeColor_Line()

        private void Click_miDelete_Line(object sender, EventArgs e)
        {
            // After removal the whole pen list is copied into the plot rather than one pen
            // deleted.
            pensReorder.RemovePen(iLinePressed);
            Invalidate();

            plotSrc.Pens = pensReorder.Pens;
            plotSrc.DefineCover();
            UpdateSourceForm();
        } //Click_miDelete_Line()

        private void Click_miAdd_Line(object sender, EventArgs e)
        {
            ColorDialog colorDlg = new ColorDialog();

            if (colorDlg.ShowDialog() == DialogResult.OK)
            {
                // Insert position follows the x coordinate of the right click between samples.
                int iPosition = pensReorder.OrderByCoordinate(ptMouse_Down.X);

                pensReorder.InsertPen(iPosition, colorDlg.Color);

                Invalidate();

                plotSrc.Pens = pensReorder.Pens;
                plotSrc.DefineCover();
                UpdateSourceForm();
            }
        } //Click_miAdd_Line()

        private void Click_miModify_CheckBox(object sender, EventArgs e)
        {
            checkboxPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog fntDlg = new FontDialog();
            // Acts on the comment caught by the last press; only trackbar comments are shown here.
            fntDlg.Font = cmntPressed.Font;

            if (fntDlg.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Font = fntDlg.Font;
                // A new font can change the comment's size, so the background group containing the
                // trackbar is refitted.
                groupBack.Update();
                Invalidate();
            }
        } //Click_miFont_Cmnt()

        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog colorDlg = new ColorDialog();
            colorDlg.Color = cmntPressed.Color;

            if (colorDlg.ShowDialog() == DialogResult.OK)
            {
                // Colour does not change size, so only a repaint is needed.
                cmntPressed.Color = colorDlg.Color;
                Invalidate();
            }
        } //Click_miColor_Cmnt()

        private void Click_miModify_Info(object sender, EventArgs e)
        {
            info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        } //Click_miModify_Info()

        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog fntDlg = new FontDialog();
            // Dialog starts from the current font; Cancel changes nothing.
            fntDlg.Font = fntSelected;

            if (fntDlg.ShowDialog() == DialogResult.OK)
            {
                fntSelected = fntDlg.Font;

                // Title font is rebuilt from the new selection.
                FontTitleDefault();

                info.Font = fntSelected;

                checkboxAsAround_Back.Font = fntSelected;
                checkboxShow_Frame.Font = fntSelected;
                checkboxShow_HorGrid.Font = fntSelected;
                checkboxShow_VerGrid.Font = fntSelected;
                trackbar.CommentsFont = fntSelected;

                groupSegments.ElementsFont = fntSelected;

                // Group titles are set to fntSelected itself.
                groupBack.GroupParameters.TitleFont = fntSelected;
                groupFrame.GroupParameters.TitleFont = fntSelected;
                groupVerGrid.GroupParameters.TitleFont = fntSelected;
                groupHorGrid.GroupParameters.TitleFont = fntSelected;
                groupSegments.TitleFont = fntSelected;

                // Groups are refitted to the new text sizes before the Mover is refilled, which
                // also repaints.
                UpdateAllGroups();

                RenewMover();   //later
            }

        } //Click_miFont()

        private void Click_miDefaultView_form(object sender, EventArgs e)
        {
            // Every object is recreated and the client size recomputed, discarding any user
            // arrangement.
            DefaultView();

            // New objects get the plot's current values.
            UpdateFormView();

            RenewMover();   //later
        } //Click_miDefaultView_form()

        /// <summary>
        ///        Saving current view in the registry.
        /// </summary>
        private void SaveIntoRegistry()
        {
            string strRegKey;
            // Key path is the executable-defined path plus "Form_Tuning_Plot", under the current
            // user hive.
            strRegKey = Auxi_DLL_Internal.PathDefinedByExecutable();
            strRegKey += strAddRegKey;

            RegistryKey keyApp = null;

            try
            {
                keyApp = Registry.CurrentUser.CreateSubKey(strRegKey);

                if (keyApp != null)
                {
                    // Six entries: version, client width, client height, font name, size in points
                    // and style as int; RestoreFromRegistry expects exactly this count and order.
                    string[] astr = new string[] { m_version.ToString(), ClientSize.Width.ToString(), ClientSize.Height.ToString(), fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString() };
                    keyApp.SetValue(nameMain, astr, RegistryValueKind.MultiString);

                    // Each object writes under its own name, and RestoreFromRegistry reads the
                    // same names, so renaming one side loses that object's saved state.
                    info.IntoRegistry(keyApp, "Info");

                    groupBack.IntoRegistry(keyApp, "groupBack");
                    btnClr_Back.IntoRegistry(keyApp, "btnClr_Back");
                    trackbar.IntoRegistry(keyApp, "trackbar");
                    checkboxAsAround_Back.IntoRegistry(keyApp, "checkboxAsAround_Back");

                    groupFrame.IntoRegistry(keyApp, "groupFrame");
                    checkboxShow_Frame.IntoRegistry(keyApp, "checkboxShow_Frame");
                    btnClr_Frame.IntoRegistry(keyApp, "btnClr_Frame");
                    selectorStyle_Frame.IntoRegistry(keyApp, "selectorStyle_Frame");

                    groupVerGrid.IntoRegistry(keyApp, "groupVerGrid");
                    checkboxShow_VerGrid.IntoRegistry(keyApp, "checkboxShow_VerGrid");
                    btnClr_VerGrid.IntoRegistry(keyApp, "btnClr_VerGrid");
                    selectorStyle_VerGrid.IntoRegistry(keyApp, "selectorStyle_VerGrid");

                    groupHorGrid.IntoRegistry(keyApp, "groupHorGrid");
                    checkboxShow_HorGrid.IntoRegistry(keyApp, "checkboxShow_HorGrid");
                    btnClr_HorGrid.IntoRegistry(keyApp, "btnClr_HorGrid");
                    selectorStyle_HorGrid.IntoRegistry(keyApp, "selectorStyle_HorGrid");

                    pensReorder.IntoRegistry(keyApp, "_ER");

                    groupSegments.IntoRegistry(keyApp, "groupSegments");
                }
            }
            catch
            {
            }
            finally
            {
                // Key is closed in finally so it is released even after an exception, which is
                // otherwise ignored.
                if (keyApp != null)
                {
                    keyApp.Close();
                }
            }
        } //SaveIntoRegistry()

        /// <summary>
        ///        Restore view from the registry.
        /// </summary>
        private void RestoreFromRegistry()
        {
            string strRegKey;
            strRegKey = Auxi_DLL_Internal.PathDefinedByExecutable();
            strRegKey += strAddRegKey;

            RegistryKey keyApp = null;

            try
            {
                // A missing key returns null and leaves the default layout to InitParams.
                keyApp = Registry.CurrentUser.OpenSubKey(strRegKey);

                if (keyApp != null)
                {
                    string[] astr = (string[])keyApp.GetValue(nameMain);

                    // Data is accepted only with six entries and a first entry equal to 801; a
                    // non-numeric first entry throws and is caught below.
                    if (astr != null && astr.Length == 6 && System.Convert.ToInt32(astr[0]) == 801)
                    {
                        // Entries 1 and 2 give the client size, which raises OnClientSizeChanged
                        // before bAfterInit is set.
                        ClientSize = Auxi_Convert.ToSize(astr, 1);
                        // Font read from entry 3 onward falls back to the current font when
                        // unreadable.
                        fntSelected = Auxi_Convert.ToFont(astr, 3) ?? fntSelected;

                        info = Info_Resizable.FromRegistry(this, mover, keyApp, "Info");

                        // Any object that cannot be read ends the restore with bRestored still
                        // false.
                        if (fntSelected == null || info == null) return;

                        // Title font must be rebuilt before the groups are read.
                        FontTitleDefault();

                        // Elements are read before their group, so the fields the group's
                        // delegates read are already set.
                        btnClr_Back = Button_Drawing.FromRegistry(this, mover, keyApp, "btnClr_Back", 
                                     new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                        trackbar = Trackbar_GR.FromRegistry(this, mover, keyApp, "trackbar");
                        checkboxAsAround_Back = CheckBox_GR.FromRegistry(this, mover, keyApp, "checkboxAsAround_Back");

                        if (btnClr_Back == null || trackbar == null || checkboxAsAround_Back == null) return;

                        groupBack = Group_ArbitraryElements.FromRegistry(this, mover, keyApp, "groupBack",
                            new Delegate_Bounds(ElemsArea_groupBack), new Delegate_Draw(DrawElems_groupBack), new Delegate_Move(SynchroMove_groupBack), new Delegate_IntoMover(IntoMover_groupBack));
                        if (groupBack == null) return;

                        
                        checkboxShow_Frame = CheckBox_GR.FromRegistry(this, mover, keyApp, "checkboxShow_Frame");
                        btnClr_Frame = Button_Drawing.FromRegistry(this, mover, keyApp, "btnClr_Frame", 
                                        new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                        selectorStyle_Frame = LineStyleSelector.FromRegistry(this, mover, keyApp, "selectorStyle_Frame");

                        if (checkboxShow_Frame == null || btnClr_Frame == null || selectorStyle_Frame == null) return;

                        groupFrame = Group_ArbitraryElements.FromRegistry(this, mover, keyApp, "groupFrame",
                                     new Delegate_Bounds(ElemsArea_groupFrame), new Delegate_Draw(DrawElems_groupFrame), new Delegate_Move(SynchroMove_groupFrame), new Delegate_IntoMover(IntoMover_groupFrame));
                        if (groupFrame == null) return;


                        checkboxShow_VerGrid = CheckBox_GR.FromRegistry(this, mover, keyApp, "checkboxShow_VerGrid");
                        btnClr_VerGrid = Button_Drawing.FromRegistry(this, mover, keyApp, "btnClr_VerGrid", 
                                        new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                        selectorStyle_VerGrid = LineStyleSelector.FromRegistry(this, mover, keyApp, "selectorStyle_VerGrid");

                        if (checkboxShow_VerGrid == null || btnClr_VerGrid == null || selectorStyle_VerGrid == null) return;

                        groupVerGrid = Group_ArbitraryElements.FromRegistry(this, mover, keyApp, "groupVerGrid", 
                                    new Delegate_Bounds(ElemsArea_groupVerGrid), new Delegate_Draw(DrawElems_groupVerGrid), new Delegate_Move(SynchroMove_groupVerGrid), new Delegate_IntoMover(IntoMover_groupVerGrid));
                        if (groupVerGrid == null) return;


                        checkboxShow_HorGrid = CheckBox_GR.FromRegistry(this, mover, keyApp, "checkboxShow_HorGrid");
                        btnClr_HorGrid = Button_Drawing.FromRegistry(this, mover, keyApp, "btnClr_HorGrid", 
                                        new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                        selectorStyle_HorGrid = LineStyleSelector.FromRegistry(this, mover, keyApp, "selectorStyle_HorGrid");

                        if (checkboxShow_HorGrid == null || btnClr_HorGrid == null || selectorStyle_HorGrid == null) return;

                        groupHorGrid = Group_ArbitraryElements.FromRegistry(this, mover, keyApp, "groupHorGrid",
                                    new Delegate_Bounds(ElemsArea_groupHorGrid), new Delegate_Draw(DrawElems_groupHorGrid), new Delegate_Move(SynchroMove_groupHorGrid), new Delegate_IntoMover(IntoMover_groupHorGrid));
                        if (groupHorGrid == null) return;


                        // Pen row and radio group are read last; their restored contents are
                        // synced with the plot afterwards by UpdateFormView.
                        pensReorder = PensReordering.FromRegistry(this, mover, keyApp, "_ER");

                        groupSegments = Group_RadioButtons.FromRegistry(this, mover, keyApp, "groupSegments");

                        if (pensReorder == null || groupSegments == null) return;

                        // Reached only when every object was restored.
                        bRestored = true;
                    }
                    keyApp.Close();
                }
            }
            catch
            {
            }
            finally
            {
                if (keyApp != null)
                {
                    keyApp.Close();
                }
            }
        } //RestoreFromRegistry()



    }//public class Form_Tuning_Plot : Form

}//namespace MoveGraphLibrary

namespace MoveGraphLibrary
{
    partial class Form_Tuning_Group_RadioButtons
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnTrackbar = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Trackbar = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnSpacesSetter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_SpacesSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.miUpdateToFont_SpacesSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_SpacesSetter = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnAlingmentSetter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_InnerText = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_InnerText = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnGroup.SuspendLayout();
            this.menuOnCheckBox.SuspendLayout();
            this.menuOnTrackbar.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.menuOnSpacesSetter.SuspendLayout();
            this.menuOnAlingmentSetter.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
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
            // menuOnAlingmentSetter
            // 
            this.menuOnAlingmentSetter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_InnerText,
            this.miColor_InnerText});
            this.menuOnAlingmentSetter.Name = "menuOnComment";
            this.menuOnAlingmentSetter.ShowImageMargin = false;
            this.menuOnAlingmentSetter.Size = new System.Drawing.Size(119, 48);
            // 
            // miFont_InnerText
            // 
            this.miFont_InnerText.Name = "miFont_InnerText";
            this.miFont_InnerText.Size = new System.Drawing.Size(118, 22);
            this.miFont_InnerText.Text = "Font ...";
            this.miFont_InnerText.Click += new System.EventHandler(this.Click_miFont_InnerText);
            // 
            // miColor_InnerText
            // 
            this.miColor_InnerText.Name = "miColor_InnerText";
            this.miColor_InnerText.Size = new System.Drawing.Size(118, 22);
            this.miColor_InnerText.Text = "Color ...";
            this.miColor_InnerText.Click += new System.EventHandler(this.Click_miColor_InnerText);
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
            this.menuOnEmpty.Size = new System.Drawing.Size(146, 76);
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
            // Form_Tuning_Group_RadioButtons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 509);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_Group_RadioButtons";
            this.ShowIcon = false;
            this.Text = "RadioGroup tuning";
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
            this.menuOnTrackbar.ResumeLayout(false);
            this.menuOnComment.ResumeLayout(false);
            this.menuOnSpacesSetter.ResumeLayout(false);
            this.menuOnAlingmentSetter.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ContextMenuStrip menuOnGroup;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_Group;
        private System.Windows.Forms.ContextMenuStrip menuOnCheckBox;
        private System.Windows.Forms.ToolStripMenuItem miModify_CheckBox;
        private System.Windows.Forms.ContextMenuStrip menuOnTrackbar;
        private System.Windows.Forms.ToolStripMenuItem miModify_Trackbar;
        private System.Windows.Forms.ContextMenuStrip menuOnComment;
        private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
        private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
        private System.Windows.Forms.ContextMenuStrip menuOnSpacesSetter;
        private System.Windows.Forms.ToolStripMenuItem miFont_SpacesSetter;
        private System.Windows.Forms.ToolStripMenuItem miUpdateToFont_SpacesSetter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_SpacesSetter;
        private System.Windows.Forms.ContextMenuStrip menuOnAlingmentSetter;
        private System.Windows.Forms.ToolStripMenuItem miFont_InnerText;
        private System.Windows.Forms.ToolStripMenuItem miColor_InnerText;
        private System.Windows.Forms.ContextMenuStrip menuOnInfo;
        private System.Windows.Forms.ToolStripMenuItem miModify_Info;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miFont;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView;
    }
}

namespace MoveGraphLibrary
{
    partial class Form_Tuning_PlotsArea
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnRadioGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_groupRadio = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_GroupRadio = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnLine = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miChangeColor_Line = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete_Line = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBetweenLines = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAdd_Line = new System.Windows.Forms.ToolStripMenuItem();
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
            this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnUniGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_GroupUni = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_GroupUni = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnRadioGroup.SuspendLayout();
            this.menuOnLine.SuspendLayout();
            this.menuBetweenLines.SuspendLayout();
            this.menuOnCheckBox.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.menuOnUniGroup.SuspendLayout();
            this.SuspendLayout();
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
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(196, 6);
            // 
            // miDefaultView_GroupRadio
            // 
            this.miDefaultView_GroupRadio.Name = "miDefaultView_GroupRadio";
            this.miDefaultView_GroupRadio.Size = new System.Drawing.Size(199, 22);
            this.miDefaultView_GroupRadio.Text = "Default view (group)";
            this.miDefaultView_GroupRadio.Click += new System.EventHandler(this.Click_miDefaultView_groupRadio);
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
            this.miDefaultView_Form});
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(194, 54);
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
            // menuOnUniGroup
            // 
            this.menuOnUniGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_GroupUni,
            this.toolStripSeparator3,
            this.miDefaultView_GroupUni});
            this.menuOnUniGroup.Name = "menuOnGroup";
            this.menuOnUniGroup.ShowImageMargin = false;
            this.menuOnUniGroup.Size = new System.Drawing.Size(200, 54);
            // 
            // miModify_GroupUni
            // 
            this.miModify_GroupUni.Name = "miModify_GroupUni";
            this.miModify_GroupUni.Size = new System.Drawing.Size(199, 22);
            this.miModify_GroupUni.Text = "Modify (group)...";
            this.miModify_GroupUni.Click += new System.EventHandler(this.Click_miModify_groupUni);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
            // 
            // miDefaultView_GroupUni
            // 
            this.miDefaultView_GroupUni.Name = "miDefaultView_GroupUni";
            this.miDefaultView_GroupUni.Size = new System.Drawing.Size(199, 22);
            this.miDefaultView_GroupUni.Text = "Default view (group)";
            this.miDefaultView_GroupUni.Click += new System.EventHandler(this.Click_miDefaultView_groupUni);
            // 
            // Form_Tuning_PlotsArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 488);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_PlotsArea";
            this.ShowIcon = false;
            this.Text = "Plots area tuning";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnRadioGroup.ResumeLayout(false);
            this.menuOnLine.ResumeLayout(false);
            this.menuBetweenLines.ResumeLayout(false);
            this.menuOnCheckBox.ResumeLayout(false);
            this.menuOnComment.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnUniGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip menuOnRadioGroup;
        private System.Windows.Forms.ToolStripMenuItem miModify_groupRadio;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_GroupRadio;
        private System.Windows.Forms.ContextMenuStrip menuOnLine;
        private System.Windows.Forms.ToolStripMenuItem miChangeColor_Line;
        private System.Windows.Forms.ToolStripMenuItem miDelete_Line;
        private System.Windows.Forms.ContextMenuStrip menuBetweenLines;
        private System.Windows.Forms.ToolStripMenuItem miAdd_Line;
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
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_Form;
        private System.Windows.Forms.ContextMenuStrip menuOnUniGroup;
        private System.Windows.Forms.ToolStripMenuItem miModify_GroupUni;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_GroupUni;
    }
}

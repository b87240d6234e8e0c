using System.Drawing;
using System.Windows.Forms;


namespace MoveGraphLibrary
{
    partial class Form_Tuning_ScaleText
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Main elements.
        private ContextMenuStrip menuOnCheckBox;
        private ToolStripMenuItem miModify_CheckBox;

        private ContextMenuStrip menuOnNumeric;
        private ToolStripMenuItem miModify_Numeric;

        private ContextMenuStrip menuOnGroup;
        private ToolStripMenuItem miModify_Group;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem miDefaultView_Group;

        private ContextMenuStrip menuOnEmpty;
        private ToolStripMenuItem miFont;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem miDefaultView_Form;

        private ContextMenuStrip menuOnInfo;
        private ToolStripMenuItem miModify_Info;
        #endregion

        #region Text element.
        private TextBox textboxNew;
        #endregion

        #region Comments.
        // Cmnt = comment

        private ContextMenuStrip menuOnComment;
        private ToolStripMenuItem miFont_Cmnt;
        private ToolStripMenuItem miColor_Cmnt;

        private ContextMenuStrip menuOnCommentedControl;
        private ToolStripMenuItem miFont_CommentedControl;
        #endregion

        #region Clean up.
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
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnNumeric = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Numeric = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Group = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.textboxNew = new System.Windows.Forms.TextBox();
            this.menuOnCommentedControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_CommentedControl = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCheckBox.SuspendLayout();
            this.menuOnNumeric.SuspendLayout();
            this.menuOnGroup.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.menuOnCommentedControl.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.SuspendLayout();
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
            // menuOnNumeric
            // 
            this.menuOnNumeric.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Numeric});
            this.menuOnNumeric.Name = "menuOnCheckBox";
            this.menuOnNumeric.ShowImageMargin = false;
            this.menuOnNumeric.Size = new System.Drawing.Size(125, 26);
            // 
            // miModify_Numeric
            // 
            this.miModify_Numeric.Name = "miModify_Numeric";
            this.miModify_Numeric.Size = new System.Drawing.Size(124, 22);
            this.miModify_Numeric.Text = "Modify...";
            this.miModify_Numeric.Click += new System.EventHandler(this.Click_miModify_Numeric);
            // 
            // menuOnGroup
            // 
            this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Group,
            this.toolStripSeparator4,
            this.miDefaultView_Group});
            this.menuOnGroup.Name = "menuOnGroupArbitrary";
            this.menuOnGroup.ShowImageMargin = false;
            this.menuOnGroup.Size = new System.Drawing.Size(200, 54);
            // 
            // miModify_Group
            // 
            this.miModify_Group.Name = "miModify_Group";
            this.miModify_Group.Size = new System.Drawing.Size(199, 22);
            this.miModify_Group.Text = "Modify...";
            this.miModify_Group.Click += new System.EventHandler(this.Click_miModify_group);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(196, 6);
            // 
            // miDefaultView_Group
            // 
            this.miDefaultView_Group.Name = "miDefaultView_Group";
            this.miDefaultView_Group.Size = new System.Drawing.Size(199, 22);
            this.miDefaultView_Group.Text = "Default view (group)";
            this.miDefaultView_Group.Click += new System.EventHandler(this.Click_miDefaultView_group);
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator6,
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
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(190, 6);
            // 
            // miDefaultView_Form
            // 
            this.miDefaultView_Form.Name = "miDefaultView_Form";
            this.miDefaultView_Form.Size = new System.Drawing.Size(193, 22);
            this.miDefaultView_Form.Text = "Default view (form)";
            this.miDefaultView_Form.Click += new System.EventHandler(this.Click_miDefaultView);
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
            // textboxNew
            // 
            this.textboxNew.ContextMenuStrip = this.menuOnCommentedControl;
            this.textboxNew.Location = new System.Drawing.Point(92, 290);
            this.textboxNew.MaximumSize = new System.Drawing.Size(500, 50);
            this.textboxNew.MaxLength = 20;
            this.textboxNew.MinimumSize = new System.Drawing.Size(50, 20);
            this.textboxNew.Name = "textboxNew";
            this.textboxNew.Size = new System.Drawing.Size(90, 22);
            this.textboxNew.TabIndex = 117;
            this.textboxNew.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_textNew);
            // 
            // menuOnCommentedControl
            // 
            this.menuOnCommentedControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_CommentedControl});
            this.menuOnCommentedControl.Name = "menuOnControl_FuncText";
            this.menuOnCommentedControl.ShowImageMargin = false;
            this.menuOnCommentedControl.Size = new System.Drawing.Size(254, 26);
            // 
            // miFont_CommentedControl
            // 
            this.miFont_CommentedControl.Name = "miFont_CommentedControl";
            this.miFont_CommentedControl.Size = new System.Drawing.Size(253, 22);
            this.miFont_CommentedControl.Text = "Font (control + comment)...";
            this.miFont_CommentedControl.Click += new System.EventHandler(this.Click_miFont_CommentedControl);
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
            // Form_Tuning_ScaleText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(786, 539);
            this.Controls.Add(this.textboxNew);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_ScaleTexts";
            this.ShowIcon = false;
            this.Text = "Tuning scale with text";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnCheckBox.ResumeLayout(false);
            this.menuOnNumeric.ResumeLayout(false);
            this.menuOnGroup.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnCommentedControl.ResumeLayout(false);
            this.menuOnComment.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

namespace UserDrivenApplications
{
    partial class Form_PersonalData_SaveView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_General = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.textboxNewName = new System.Windows.Forms.TextBox();
            this.menuOnControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Control = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnListBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_ListBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnButton = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Button = new System.Windows.Forms.ToolStripMenuItem();
            this.miBasis_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnComment.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.menuOnControl.SuspendLayout();
            this.menuOnListBox.SuspendLayout();
            this.menuOnButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnComment
            // 
            this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_Cmnt,
            this.miColor_Cmnt,
            this.miBasis_Cmnt});
            this.menuOnComment.Name = "menuOnComment";
            this.menuOnComment.ShowImageMargin = false;
            this.menuOnComment.Size = new System.Drawing.Size(128, 92);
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
            this.miFont_General,
            this.toolStripSeparator1,
            this.miDefaultView});
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(146, 54);
            // 
            // miFont_General
            // 
            this.miFont_General.Name = "miFont_General";
            this.miFont_General.Size = new System.Drawing.Size(145, 22);
            this.miFont_General.Text = "Font...";
            this.miFont_General.Click += new System.EventHandler(this.Click_miFont);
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
            this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);
            // 
            // textboxNewName
            // 
            this.textboxNewName.ContextMenuStrip = this.menuOnControl;
            this.textboxNewName.Location = new System.Drawing.Point(302, 90);
            this.textboxNewName.MaximumSize = new System.Drawing.Size(2000, 60);
            this.textboxNewName.MinimumSize = new System.Drawing.Size(90, 20);
            this.textboxNewName.Name = "textboxNewName";
            this.textboxNewName.Size = new System.Drawing.Size(156, 22);
            this.textboxNewName.TabIndex = 5;
            // 
            // menuOnControl
            // 
            this.menuOnControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_Control});
            this.menuOnControl.Name = "menuOnControl_FuncText";
            this.menuOnControl.ShowImageMargin = false;
            this.menuOnControl.Size = new System.Drawing.Size(171, 26);
            // 
            // miFont_Control
            // 
            this.miFont_Control.Name = "miFont_Control";
            this.miFont_Control.Size = new System.Drawing.Size(170, 22);
            this.miFont_Control.Text = "Font (control)...";
            this.miFont_Control.Click += new System.EventHandler(this.Click_miFont_Control);
            // 
            // menuOnListBox
            // 
            this.menuOnListBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_ListBox});
            this.menuOnListBox.Name = "menuOnListBox";
            this.menuOnListBox.ShowImageMargin = false;
            this.menuOnListBox.Size = new System.Drawing.Size(111, 26);
            // 
            // miFont_ListBox
            // 
            this.miFont_ListBox.Name = "miFont_ListBox";
            this.miFont_ListBox.Size = new System.Drawing.Size(110, 22);
            this.miFont_ListBox.Text = "Font...";
            this.miFont_ListBox.Click += new System.EventHandler(this.Click_miFont_ListBox);
            // 
            // menuOnButton
            // 
            this.menuOnButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Button});
            this.menuOnButton.Name = "menuOnButton";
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
            // miBasis_Cmnt
            // 
            this.miBasis_Cmnt.Name = "miBasis_Cmnt";
            this.miBasis_Cmnt.Size = new System.Drawing.Size(127, 22);
            this.miBasis_Cmnt.Text = "Basis...";
            this.miBasis_Cmnt.Click += new System.EventHandler(this.Click_miBasis_Cmnt);
            // 
            // Form_PersonalData_SaveView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 340);
            this.Controls.Add(this.textboxNewName);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_PersonalData_SaveView";
            this.ShowIcon = false;
            this.Text = "Save view";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnComment.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnControl.ResumeLayout(false);
            this.menuOnListBox.ResumeLayout(false);
            this.menuOnButton.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ContextMenuStrip menuOnComment;
        private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
        private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miFont_General;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView;
        private System.Windows.Forms.TextBox textboxNewName;
        private System.Windows.Forms.ContextMenuStrip menuOnListBox;
        private System.Windows.Forms.ToolStripMenuItem miFont_ListBox;
        private System.Windows.Forms.ContextMenuStrip menuOnButton;
        private System.Windows.Forms.ToolStripMenuItem miModify_Button;
        private System.Windows.Forms.ContextMenuStrip menuOnControl;
        private System.Windows.Forms.ToolStripMenuItem miFont_Control;
        private System.Windows.Forms.ToolStripMenuItem miBasis_Cmnt;
    }
}

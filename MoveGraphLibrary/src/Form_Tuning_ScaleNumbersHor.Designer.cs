namespace MoveGraphLibrary
{
    partial class Form_Tuning_ScaleNumbersHor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose ( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose ();
            }
            base.Dispose ( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container ();
            this.textRB = new System.Windows.Forms.TextBox ();
            this.menuOnControl = new System.Windows.Forms.ContextMenuStrip ( this.components );
            this.miFont_Control = new System.Windows.Forms.ToolStripMenuItem ();
            this.textLT = new System.Windows.Forms.TextBox ();
            this.textStep = new System.Windows.Forms.TextBox ();
            this.menuOnBtnFormat = new System.Windows.Forms.ContextMenuStrip ( this.components );
            this.miModify_btnFormat = new System.Windows.Forms.ToolStripMenuItem ();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator ();
            this.miHide_btnText = new System.Windows.Forms.ToolStripMenuItem ();
            this.menuOnBtnSwap = new System.Windows.Forms.ContextMenuStrip ( this.components );
            this.miHide_btnDraw = new System.Windows.Forms.ToolStripMenuItem ();
            this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip ( this.components );
            this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem ();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator ();
            this.miHide_CheckBox = new System.Windows.Forms.ToolStripMenuItem ();
            this.menuOnNumeric = new System.Windows.Forms.ContextMenuStrip ( this.components );
            this.miModify_Numeric = new System.Windows.Forms.ToolStripMenuItem ();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator ();
            this.miHide_Numeric = new System.Windows.Forms.ToolStripMenuItem ();
            this.menuOnGroupArbitrary = new System.Windows.Forms.ContextMenuStrip ( this.components );
            this.miModify_groupArbitrary = new System.Windows.Forms.ToolStripMenuItem ();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator ();
            this.miFixUnfix_elements = new System.Windows.Forms.ToolStripMenuItem ();
            this.miUnveil_elements = new System.Windows.Forms.ToolStripMenuItem ();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator ();
            this.miDefaultView_group = new System.Windows.Forms.ToolStripMenuItem ();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip ( this.components );
            this.miFont = new System.Windows.Forms.ToolStripMenuItem ();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator ();
            this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem ();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip ( this.components );
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem ();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip ( this.components );
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem ();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem ();
            this.menuOnControl.SuspendLayout ();
            this.menuOnBtnFormat.SuspendLayout ();
            this.menuOnBtnSwap.SuspendLayout ();
            this.menuOnCheckBox.SuspendLayout ();
            this.menuOnNumeric.SuspendLayout ();
            this.menuOnGroupArbitrary.SuspendLayout ();
            this.menuOnEmpty.SuspendLayout ();
            this.menuOnInfo.SuspendLayout ();
            this.menuOnComment.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // textRB
            // 
            this.textRB.ContextMenuStrip = this.menuOnControl;
            this.textRB.Location = new System.Drawing.Point ( 449, 99 );
            this.textRB.MaximumSize = new System.Drawing.Size ( 100, 50 );
            this.textRB.MaxLength = 9;
            this.textRB.MinimumSize = new System.Drawing.Size ( 30, 20 );
            this.textRB.Name = "textRB";
            this.textRB.Size = new System.Drawing.Size ( 90, 22 );
            this.textRB.TabIndex = 25;
            this.textRB.Text = "textRB";
            this.textRB.MouseDown += new System.Windows.Forms.MouseEventHandler ( this.MouseDown_Control );
            this.textRB.KeyPress += new System.Windows.Forms.KeyPressEventHandler ( this.KeyPress_textRB );
            // 
            // menuOnControl
            // 
            this.menuOnControl.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {
            this.miFont_Control} );
            this.menuOnControl.Name = "menuOnControl_FuncText";
            this.menuOnControl.ShowImageMargin = false;
            this.menuOnControl.Size = new System.Drawing.Size ( 171, 26 );
            // 
            // miFont_Control
            // 
            this.miFont_Control.Name = "miFont_Control";
            this.miFont_Control.Size = new System.Drawing.Size ( 170, 22 );
            this.miFont_Control.Text = "Font (control)...";
            this.miFont_Control.Click += new System.EventHandler ( this.Click_miFont_Control );
            // 
            // textLT
            // 
            this.textLT.ContextMenuStrip = this.menuOnControl;
            this.textLT.Location = new System.Drawing.Point ( 147, 99 );
            this.textLT.MaximumSize = new System.Drawing.Size ( 100, 50 );
            this.textLT.MaxLength = 9;
            this.textLT.MinimumSize = new System.Drawing.Size ( 30, 20 );
            this.textLT.Name = "textLT";
            this.textLT.Size = new System.Drawing.Size ( 90, 22 );
            this.textLT.TabIndex = 23;
            this.textLT.Text = "textLT";
            this.textLT.MouseDown += new System.Windows.Forms.MouseEventHandler ( this.MouseDown_Control );
            this.textLT.KeyPress += new System.Windows.Forms.KeyPressEventHandler ( this.KeyPress_textLT );
            // 
            // textStep
            // 
            this.textStep.ContextMenuStrip = this.menuOnControl;
            this.textStep.Location = new System.Drawing.Point ( 329, 99 );
            this.textStep.MaximumSize = new System.Drawing.Size ( 100, 50 );
            this.textStep.MaxLength = 9;
            this.textStep.MinimumSize = new System.Drawing.Size ( 30, 20 );
            this.textStep.Name = "textStep";
            this.textStep.Size = new System.Drawing.Size ( 90, 22 );
            this.textStep.TabIndex = 24;
            this.textStep.Text = "textStep";
            this.textStep.MouseDown += new System.Windows.Forms.MouseEventHandler ( this.MouseDown_Control );
            this.textStep.KeyPress += new System.Windows.Forms.KeyPressEventHandler ( this.KeyPress_Step );
            // 
            // menuOnBtnFormat
            // 
            this.menuOnBtnFormat.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {
            this.miModify_btnFormat,
            this.toolStripSeparator1,
            this.miHide_btnText} );
            this.menuOnBtnFormat.Name = "menuOnCmnt";
            this.menuOnBtnFormat.ShowImageMargin = false;
            this.menuOnBtnFormat.Size = new System.Drawing.Size ( 125, 54 );
            // 
            // miModify_btnFormat
            // 
            this.miModify_btnFormat.Name = "miModify_btnFormat";
            this.miModify_btnFormat.Size = new System.Drawing.Size ( 124, 22 );
            this.miModify_btnFormat.Text = "Modify...";
            this.miModify_btnFormat.Click += new System.EventHandler ( this.Click_miModify_btnFormat );
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size ( 121, 6 );
            // 
            // miHide_btnText
            // 
            this.miHide_btnText.Name = "miHide_btnText";
            this.miHide_btnText.Size = new System.Drawing.Size ( 124, 22 );
            this.miHide_btnText.Text = "Hide";
            this.miHide_btnText.Click += new System.EventHandler ( this.Click_miHide_btnText );
            // 
            // menuOnBtnSwap
            // 
            this.menuOnBtnSwap.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {
            this.miHide_btnDraw} );
            this.menuOnBtnSwap.Name = "menuOnDrawBtn";
            this.menuOnBtnSwap.ShowImageMargin = false;
            this.menuOnBtnSwap.Size = new System.Drawing.Size ( 95, 26 );
            // 
            // miHide_btnDraw
            // 
            this.miHide_btnDraw.Name = "miHide_btnDraw";
            this.miHide_btnDraw.Size = new System.Drawing.Size ( 94, 22 );
            this.miHide_btnDraw.Text = "Hide";
            this.miHide_btnDraw.Click += new System.EventHandler ( this.Click_miHide_btnSwap );
            // 
            // menuOnCheckBox
            // 
            this.menuOnCheckBox.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {
            this.miModify_CheckBox,
            this.toolStripSeparator2,
            this.miHide_CheckBox} );
            this.menuOnCheckBox.Name = "menuOnCheckBox";
            this.menuOnCheckBox.ShowImageMargin = false;
            this.menuOnCheckBox.Size = new System.Drawing.Size ( 125, 54 );
            // 
            // miModify_CheckBox
            // 
            this.miModify_CheckBox.Name = "miModify_CheckBox";
            this.miModify_CheckBox.Size = new System.Drawing.Size ( 124, 22 );
            this.miModify_CheckBox.Text = "Modify...";
            this.miModify_CheckBox.Click += new System.EventHandler ( this.Click_miModify_CheckBox );
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size ( 121, 6 );
            // 
            // miHide_CheckBox
            // 
            this.miHide_CheckBox.Name = "miHide_CheckBox";
            this.miHide_CheckBox.Size = new System.Drawing.Size ( 124, 22 );
            this.miHide_CheckBox.Text = "Hide";
            this.miHide_CheckBox.Click += new System.EventHandler ( this.Click_miHide_CheckBox );
            // 
            // menuOnNumeric
            // 
            this.menuOnNumeric.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {
            this.miModify_Numeric,
            this.toolStripSeparator3,
            this.miHide_Numeric} );
            this.menuOnNumeric.Name = "menuOnCheckBox";
            this.menuOnNumeric.ShowImageMargin = false;
            this.menuOnNumeric.Size = new System.Drawing.Size ( 125, 54 );
            this.menuOnNumeric.Opening += new System.ComponentModel.CancelEventHandler ( this.Opening_menuOnNumeric );
            // 
            // miModify_Numeric
            // 
            this.miModify_Numeric.Name = "miModify_Numeric";
            this.miModify_Numeric.Size = new System.Drawing.Size ( 127, 22 );
            this.miModify_Numeric.Text = "Modify...";
            this.miModify_Numeric.Click += new System.EventHandler ( this.Click_miModify_Numeric );
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size ( 124, 6 );
            // 
            // miHide_Numeric
            // 
            this.miHide_Numeric.Name = "miHide_Numeric";
            this.miHide_Numeric.Size = new System.Drawing.Size ( 127, 22 );
            this.miHide_Numeric.Text = "Hide";
            this.miHide_Numeric.Click += new System.EventHandler ( this.Click_miHide_Numeric );
            // 
            // menuOnGroupArbitrary
            // 
            this.menuOnGroupArbitrary.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {
            this.miModify_groupArbitrary,
            this.toolStripSeparator4,
            this.miFixUnfix_elements,
            this.miUnveil_elements,
            this.toolStripSeparator5,
            this.miDefaultView_group} );
            this.menuOnGroupArbitrary.Name = "menuOnGroupArbitrary";
            this.menuOnGroupArbitrary.ShowImageMargin = false;
            this.menuOnGroupArbitrary.Size = new System.Drawing.Size ( 200, 104 );
            this.menuOnGroupArbitrary.Opening += new System.ComponentModel.CancelEventHandler ( this.Opening_menuOnGroupArbitrary );
            // 
            // miModify_groupArbitrary
            // 
            this.miModify_groupArbitrary.Name = "miModify_groupArbitrary";
            this.miModify_groupArbitrary.Size = new System.Drawing.Size ( 199, 22 );
            this.miModify_groupArbitrary.Text = "Modify...";
            this.miModify_groupArbitrary.Click += new System.EventHandler ( this.Click_miModify_groupArbitrary );
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size ( 196, 6 );
            // 
            // miFixUnfix_elements
            // 
            this.miFixUnfix_elements.Name = "miFixUnfix_elements";
            this.miFixUnfix_elements.Size = new System.Drawing.Size ( 199, 22 );
            this.miFixUnfix_elements.Text = "Fix/unfix elements";
            this.miFixUnfix_elements.Click += new System.EventHandler ( this.Click_miFixUnfix_elements );
            // 
            // miUnveil_elements
            // 
            this.miUnveil_elements.Name = "miUnveil_elements";
            this.miUnveil_elements.Size = new System.Drawing.Size ( 199, 22 );
            this.miUnveil_elements.Text = "Unveil elements";
            this.miUnveil_elements.Click += new System.EventHandler ( this.Click_miUnveil_elements );
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size ( 196, 6 );
            // 
            // miDefaultView_group
            // 
            this.miDefaultView_group.Name = "miDefaultView_group";
            this.miDefaultView_group.Size = new System.Drawing.Size ( 199, 22 );
            this.miDefaultView_group.Text = "Default view (group)";
            this.miDefaultView_group.Click += new System.EventHandler ( this.Click_miDefaultView_group );
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {
            this.miFont,
            this.toolStripSeparator6,
            this.miDefaultView_Form} );
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size ( 194, 54 );
            // 
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size ( 193, 22 );
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler ( this.Click_miFont );
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size ( 190, 6 );
            // 
            // miDefaultView_Form
            // 
            this.miDefaultView_Form.Name = "miDefaultView_Form";
            this.miDefaultView_Form.Size = new System.Drawing.Size ( 193, 22 );
            this.miDefaultView_Form.Text = "Default view (form)";
            this.miDefaultView_Form.Click += new System.EventHandler ( this.Click_miDefaultView );
            // 
            // menuOnInfo
            // 
            this.menuOnInfo.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {
            this.miModify_Info} );
            this.menuOnInfo.Name = "menuOnInfo";
            this.menuOnInfo.ShowImageMargin = false;
            this.menuOnInfo.Size = new System.Drawing.Size ( 125, 26 );
            // 
            // miModify_Info
            // 
            this.miModify_Info.Name = "miModify_Info";
            this.miModify_Info.Size = new System.Drawing.Size ( 124, 22 );
            this.miModify_Info.Text = "Modify...";
            this.miModify_Info.Click += new System.EventHandler ( this.Click_miModify_Info );
            // 
            // menuOnComment
            // 
            this.menuOnComment.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {
            this.miFont_Cmnt,
            this.miColor_Cmnt} );
            this.menuOnComment.Name = "menuOnCmnt";
            this.menuOnComment.ShowImageMargin = false;
            this.menuOnComment.Size = new System.Drawing.Size ( 128, 70 );
            // 
            // miFont_Cmnt
            // 
            this.miFont_Cmnt.Name = "miFont_Cmnt";
            this.miFont_Cmnt.Size = new System.Drawing.Size ( 127, 22 );
            this.miFont_Cmnt.Text = "Font...";
            this.miFont_Cmnt.Click += new System.EventHandler ( this.Click_miFont_Cmnt );
            // 
            // miColor_Cmnt
            // 
            this.miColor_Cmnt.Name = "miColor_Cmnt";
            this.miColor_Cmnt.Size = new System.Drawing.Size ( 127, 22 );
            this.miColor_Cmnt.Text = "Color...";
            this.miColor_Cmnt.Click += new System.EventHandler ( this.Click_miColor_Cmnt );
            // 
            // Form_Tuning_ScaleNumbersHor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF ( 8F, 16F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size ( 885, 577 );
            this.Controls.Add ( this.textRB );
            this.Controls.Add ( this.textLT );
            this.Controls.Add ( this.textStep );
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_ScaleNumbersHor";
            this.ShowIcon = false;
            this.Text = "Horizontal scale";
            this.Load += new System.EventHandler ( this.OnLoad );
            this.MouseUp += new System.Windows.Forms.MouseEventHandler ( this.OnMouseUp );
            this.ClientSizeChanged += new System.EventHandler ( this.OnClientSizeChanged );
            this.Paint += new System.Windows.Forms.PaintEventHandler ( this.OnPaint );
            this.ContextMenuStripChanged += new System.EventHandler ( this.OnContextMenuChanged );
            this.MouseDown += new System.Windows.Forms.MouseEventHandler ( this.OnMouseDown );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler ( this.OnFormClosing );
            this.MouseMove += new System.Windows.Forms.MouseEventHandler ( this.OnMouseMove );
            this.menuOnControl.ResumeLayout ( false );
            this.menuOnBtnFormat.ResumeLayout ( false );
            this.menuOnBtnSwap.ResumeLayout ( false );
            this.menuOnCheckBox.ResumeLayout ( false );
            this.menuOnNumeric.ResumeLayout ( false );
            this.menuOnGroupArbitrary.ResumeLayout ( false );
            this.menuOnEmpty.ResumeLayout ( false );
            this.menuOnInfo.ResumeLayout ( false );
            this.menuOnComment.ResumeLayout ( false );
            this.ResumeLayout ( false );
            this.PerformLayout ();
        }

        #endregion

        private System.Windows.Forms.TextBox textRB;
        private System.Windows.Forms.TextBox textLT;
        private System.Windows.Forms.TextBox textStep;
        private System.Windows.Forms.ContextMenuStrip menuOnBtnFormat;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miHide_btnText;
        private System.Windows.Forms.ContextMenuStrip menuOnBtnSwap;
        private System.Windows.Forms.ToolStripMenuItem miHide_btnDraw;
        private System.Windows.Forms.ContextMenuStrip menuOnCheckBox;
        private System.Windows.Forms.ToolStripMenuItem miModify_CheckBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miHide_CheckBox;
        private System.Windows.Forms.ContextMenuStrip menuOnNumeric;
        private System.Windows.Forms.ToolStripMenuItem miModify_Numeric;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem miHide_Numeric;
        private System.Windows.Forms.ContextMenuStrip menuOnGroupArbitrary;
        private System.Windows.Forms.ToolStripMenuItem miModify_groupArbitrary;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem miFixUnfix_elements;
        private System.Windows.Forms.ToolStripMenuItem miUnveil_elements;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_group;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miFont;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_Form;
        private System.Windows.Forms.ToolStripMenuItem miModify_btnFormat;
        private System.Windows.Forms.ContextMenuStrip menuOnInfo;
        private System.Windows.Forms.ToolStripMenuItem miModify_Info;
        private System.Windows.Forms.ContextMenuStrip menuOnControl;
        private System.Windows.Forms.ToolStripMenuItem miFont_Control;
        private System.Windows.Forms.ContextMenuStrip menuOnComment;
        private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
        private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
    }
}

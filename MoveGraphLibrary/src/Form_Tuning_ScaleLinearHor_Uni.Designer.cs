namespace MoveGraphLibrary
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;

	public partial class Form_Tuning_ScaleLinearHor_Uni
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

            this.menuOnControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Control = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnGroup_Uni = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_groupUni = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_groupUni = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnGroup_UniAdv = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_groupAdvanced = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_groupAdvanced = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnSample = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miHor_Sample = new System.Windows.Forms.ToolStripMenuItem();
            this.miVer_Sample = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnButton = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_btnFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnNumeric = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Numeric = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
            this.textRB = new System.Windows.Forms.TextBox();
            this.textLT = new System.Windows.Forms.TextBox();
            this.textStep = new System.Windows.Forms.TextBox();
            this.menuOnControl.SuspendLayout();
            this.menuOnGroup_Uni.SuspendLayout();
            this.menuOnGroup_UniAdv.SuspendLayout();
            this.menuOnSample.SuspendLayout();
            this.menuOnButton.SuspendLayout();
            this.menuOnCheckBox.SuspendLayout();
            this.menuOnNumeric.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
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
            // menuOnGroup_Uni
            // 
            this.menuOnGroup_Uni.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_groupUni,
            this.toolStripSeparator4,
            this.miDefaultView_groupUni});
            this.menuOnGroup_Uni.Name = "menuOnGroupArbitrary";
            this.menuOnGroup_Uni.ShowImageMargin = false;
            this.menuOnGroup_Uni.Size = new System.Drawing.Size(200, 54);
            // 
            // miModify_groupUni
            // 
            this.miModify_groupUni.Name = "miModify_groupUni";
            this.miModify_groupUni.Size = new System.Drawing.Size(199, 22);
            this.miModify_groupUni.Text = "Modify...";
            this.miModify_groupUni.Click += new System.EventHandler(this.Click_miModify_groupUni);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(196, 6);
            // 
            // miDefaultView_groupUni
            // 
            this.miDefaultView_groupUni.Name = "miDefaultView_groupUni";
            this.miDefaultView_groupUni.Size = new System.Drawing.Size(199, 22);
            this.miDefaultView_groupUni.Text = "Default view (group)";
            this.miDefaultView_groupUni.Click += new System.EventHandler(this.Click_miDefaultView_groupUni);
            // 
            // menuOnGroup_UniAdv
            // 
            this.menuOnGroup_UniAdv.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_groupAdvanced,
            this.toolStripSeparator2,
            this.miDefaultView_groupAdvanced});
            this.menuOnGroup_UniAdv.Name = "menuOnGroupArbitrary";
            this.menuOnGroup_UniAdv.ShowImageMargin = false;
            this.menuOnGroup_UniAdv.Size = new System.Drawing.Size(200, 54);
            // 
            // miModify_groupAdvanced
            // 
            this.miModify_groupAdvanced.Name = "miModify_groupAdvanced";
            this.miModify_groupAdvanced.Size = new System.Drawing.Size(199, 22);
            this.miModify_groupAdvanced.Text = "Modify...";
            this.miModify_groupAdvanced.Click += new System.EventHandler(this.Click_miModify_groupAdvanced);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(196, 6);
            // 
            // miDefaultView_groupAdvanced
            // 
            this.miDefaultView_groupAdvanced.Name = "miDefaultView_groupAdvanced";
            this.miDefaultView_groupAdvanced.Size = new System.Drawing.Size(199, 22);
            this.miDefaultView_groupAdvanced.Text = "Default view (group)";
            this.miDefaultView_groupAdvanced.Click += new System.EventHandler(this.Click_miDefaultView_groupAdvanced);
            // 
            // menuOnSample
            // 
            this.menuOnSample.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHor_Sample,
            this.miVer_Sample});
            this.menuOnSample.Name = "menuOnSample";
            this.menuOnSample.Size = new System.Drawing.Size(155, 48);
            this.menuOnSample.Opening += new System.ComponentModel.CancelEventHandler(Opening_menuOnSample);
            // 
            // miHor_Sample
            // 
            this.miHor_Sample.Name = "miHor_Sample";
            this.miHor_Sample.Size = new System.Drawing.Size(154, 22);
            this.miHor_Sample.Text = "Horizontal";
            this.miHor_Sample.Click += new System.EventHandler(this.Click_miHor_Sample);
            // 
            // miVer_Sample
            // 
            this.miVer_Sample.Name = "miVer_Sample";
            this.miVer_Sample.Size = new System.Drawing.Size(154, 22);
            this.miVer_Sample.Text = "Vertical";
            this.miVer_Sample.Click += new System.EventHandler(this.Click_miVer_Sample);
            // 
            // menuOnButton
            // 
            this.menuOnButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_btnFormat});
            this.menuOnButton.Name = "menuOnCmnt";
            this.menuOnButton.ShowImageMargin = false;
            this.menuOnButton.Size = new System.Drawing.Size(125, 26);
            // 
            // miModify_btnFormat
            // 
            this.miModify_btnFormat.Name = "miModify_btnFormat";
            this.miModify_btnFormat.Size = new System.Drawing.Size(124, 22);
            this.miModify_btnFormat.Text = "Modify...";
            this.miModify_btnFormat.Click += new System.EventHandler(this.Click_miModify_Button);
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
            this.miModify_Numeric.Click += new System.EventHandler(Click_miModify_Numeric);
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
            this.menuOnInfo.Size = new System.Drawing.Size(128, 48);
            // 
            // miModify_Info
            // 
            this.miModify_Info.Name = "miModify_Info";
            this.miModify_Info.Size = new System.Drawing.Size(127, 22);
            this.miModify_Info.Text = "Modify...";
            this.miModify_Info.Click += new System.EventHandler(this.Click_miModify_Info);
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
            // textRB
            // 
            this.textRB.ContextMenuStrip = this.menuOnControl;
            this.textRB.Location = new System.Drawing.Point(402, 79);
            this.textRB.MaximumSize = new System.Drawing.Size(100, 50);
            this.textRB.MaxLength = 9;
            this.textRB.MinimumSize = new System.Drawing.Size(30, 20);
            this.textRB.Name = "textRB";
            this.textRB.Size = new System.Drawing.Size(90, 22);
            this.textRB.TabIndex = 43;
            this.textRB.Text = "textRB";
            this.textRB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
            // 
            // textLT
            // 
            this.textLT.ContextMenuStrip = this.menuOnControl;
            this.textLT.Location = new System.Drawing.Point(100, 79);
            this.textLT.MaximumSize = new System.Drawing.Size(100, 50);
            this.textLT.MaxLength = 9;
            this.textLT.MinimumSize = new System.Drawing.Size(30, 20);
            this.textLT.Name = "textLT";
            this.textLT.Size = new System.Drawing.Size(90, 22);
            this.textLT.TabIndex = 41;
            this.textLT.Text = "textLT";
            this.textLT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
            // 
            // textStep
            // 
            this.textStep.ContextMenuStrip = this.menuOnControl;
            this.textStep.Location = new System.Drawing.Point(282, 79);
            this.textStep.MaximumSize = new System.Drawing.Size(100, 50);
            this.textStep.MaxLength = 9;
            this.textStep.MinimumSize = new System.Drawing.Size(30, 20);
            this.textStep.Name = "textStep";
            this.textStep.Size = new System.Drawing.Size(90, 22);
            this.textStep.TabIndex = 42;
            this.textStep.Text = "textStep";
            this.textStep.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
            // 
            // Form_Tuning_ScaleLinearHor_Uni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(695, 476);
            this.Controls.Add(this.textRB);
            this.Controls.Add(this.textLT);
            this.Controls.Add(this.textStep);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Form_Tuning_ScaleLinearHor_Uni.strAddRegKey;
            this.ShowIcon = false;
            this.Text = "Horizontal scale";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnControl.ResumeLayout(false);
            this.menuOnGroup_Uni.ResumeLayout(false);
            this.menuOnGroup_UniAdv.ResumeLayout(false);
            this.menuOnSample.ResumeLayout(false);
            this.menuOnButton.ResumeLayout(false);
            this.menuOnCheckBox.ResumeLayout(false);
            this.menuOnNumeric.ResumeLayout(false);
            this.menuOnComment.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        private ContextMenuStrip menuOnControl;
        private ContextMenuStrip menuOnGroup_Uni;
        private ContextMenuStrip menuOnGroup_UniAdv;
        private ContextMenuStrip menuOnSample;
        private ContextMenuStrip menuOnButton;
        private ContextMenuStrip menuOnCheckBox;
        private ContextMenuStrip menuOnNumeric;
        private ContextMenuStrip menuOnComment;
        private ContextMenuStrip menuOnInfo;
        private ContextMenuStrip menuOnEmpty;

        private ToolStripMenuItem miFont_Control;
        private ToolStripMenuItem miModify_groupUni;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem miDefaultView_groupUni;
        private ToolStripMenuItem miModify_groupAdvanced;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miDefaultView_groupAdvanced;
        private ToolStripMenuItem miModify_btnFormat;
        private ToolStripMenuItem miVer_Sample;
        private ToolStripMenuItem miHor_Sample;
        private ToolStripMenuItem miFont;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem miDefaultView_Form;
        private TextBox textRB;
        private TextBox textLT;
        private TextBox textStep;
        private ToolStripMenuItem miModify_CheckBox;
        private ToolStripMenuItem miModify_Numeric;
        private ToolStripMenuItem miFont_Cmnt;
        private ToolStripMenuItem miColor_Cmnt;
        private ToolStripMenuItem miModify_Info;
    }
}

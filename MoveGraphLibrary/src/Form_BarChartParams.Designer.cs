using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MoveGraphLibrary
{
partial class Form_BarChartParams
{
/// <summary>
/// Обязательная переменная конструктора.
/// </summary>
private System.ComponentModel.IContainer components;
private ToolTip toolTip1;
private ContextMenuStrip menuOnSamples;     
private ToolStripMenuItem miAddColor;       
private ToolStripMenuItem miModifyColor;    
private ToolStripMenuItem miDeleteColor;    
private ToolStripMenuItem miReverseColors;  
private Button    btnClr_Comment;
private Button    btnFont_Comment;
private TextBox   textNewComment;
private Button    btnAdd;
private Button    btnModify;
private ListView  listComments;
private ColumnHeader columnHeader1;
private Button    btnDelete;
private Button    btnClr_HorGrid;
private Button    btnClr_VerGrid;
private Button    btnClr_Border;
private Button    btnClr_Background;
private CheckBox  checkTextScale;
private CheckBox  checkNumScale;
private TextBox   textBaseLevel;
private Button    buttonLogo;
private ContextMenuStrip menuOnEmpty;
private ToolStripMenuItem miDefaultView;
private ToolStripMenuItem miFont;
private ToolStripSeparator toolStripSeparator1;
    
private Button btnHelp;

private ContextMenuStrip menuOnElasticGroup;       
private ToolStripMenuItem miModifyGroup_Elastic;    
private ToolStripMenuItem miUseAsSample_Elastic;    
private ContextMenuStrip menuOnArbitraryGroup; 
private ToolStripMenuItem miModifyGroup_Arbitrary;
private ToolStripMenuItem miUseAsSample_Arbitrary;
private ContextMenuStrip menuOnComment;
private ToolStripMenuItem miFont_Comment;
private ToolStripMenuItem miColor_Comment;
private ToolStripSeparator toolStripSeparator2;
private ToolStripMenuItem miFixUnfixElements_Elastic;
private ToolStripMenuItem miGroupDefaultView_Elastic;

/// <summary>
/// Освободить все используемые ресурсы.
/// </summary>
protected override void Dispose(bool disposing)
{
if (disposing && (components != null))
{
components.Dispose();
}
base.Dispose(disposing);
}

#region Код, автоматически созданный конструктором форм Windows

/// <summary>
/// Требуемый метод для поддержки конструктора — не изменяйте 
/// содержимое этого метода с помощью редактора кода.
/// </summary>
private void InitializeComponent()
{
this.components = new System.ComponentModel.Container();
this.menuOnSamples = new System.Windows.Forms.ContextMenuStrip(this.components);
this.miAddColor = new System.Windows.Forms.ToolStripMenuItem();
this.miModifyColor = new System.Windows.Forms.ToolStripMenuItem();
this.miDeleteColor = new System.Windows.Forms.ToolStripMenuItem();
this.miReverseColors = new System.Windows.Forms.ToolStripMenuItem();
this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
this.btnClr_Comment = new System.Windows.Forms.Button();
this.btnFont_Comment = new System.Windows.Forms.Button();
this.textNewComment = new System.Windows.Forms.TextBox();
this.btnAdd = new System.Windows.Forms.Button();
this.btnModify = new System.Windows.Forms.Button();
this.listComments = new System.Windows.Forms.ListView();
this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
this.btnDelete = new System.Windows.Forms.Button();
this.btnClr_HorGrid = new System.Windows.Forms.Button();
this.btnClr_VerGrid = new System.Windows.Forms.Button();
this.btnClr_Border = new System.Windows.Forms.Button();
this.btnClr_Background = new System.Windows.Forms.Button();
this.checkNumScale = new System.Windows.Forms.CheckBox();
this.checkTextScale = new System.Windows.Forms.CheckBox();
this.textBaseLevel = new System.Windows.Forms.TextBox();
this.buttonLogo = new System.Windows.Forms.Button();
this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
this.miFont = new System.Windows.Forms.ToolStripMenuItem();
this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
this.btnHelp = new System.Windows.Forms.Button();
this.menuOnElasticGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
this.miModifyGroup_Elastic = new System.Windows.Forms.ToolStripMenuItem();
this.miUseAsSample_Elastic = new System.Windows.Forms.ToolStripMenuItem();
this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
this.miFixUnfixElements_Elastic = new System.Windows.Forms.ToolStripMenuItem();
this.miGroupDefaultView_Elastic = new System.Windows.Forms.ToolStripMenuItem();
this.menuOnArbitraryGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
this.miModifyGroup_Arbitrary = new System.Windows.Forms.ToolStripMenuItem();
this.miUseAsSample_Arbitrary = new System.Windows.Forms.ToolStripMenuItem();
this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
this.miFont_Comment = new System.Windows.Forms.ToolStripMenuItem();
this.miColor_Comment = new System.Windows.Forms.ToolStripMenuItem();
this.menuOnSamples.SuspendLayout();
this.menuOnEmpty.SuspendLayout();
this.menuOnElasticGroup.SuspendLayout();
this.menuOnArbitraryGroup.SuspendLayout();
this.menuOnComment.SuspendLayout();
this.SuspendLayout();
// 
// menuOnSamples
// 
this.menuOnSamples.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
this.miAddColor,
this.miModifyColor,
this.miDeleteColor,
this.miReverseColors});
this.menuOnSamples.Name = "contextMenuOnClrSample";
this.menuOnSamples.ShowImageMargin = false;
this.menuOnSamples.Size = new System.Drawing.Size(162, 92);
this.menuOnSamples.Opening += new System.ComponentModel.CancelEventHandler(this.OnOpening_menuOnSamples);
// 
// miAddColor
// 
this.miAddColor.Name = "miAddColor";
this.miAddColor.Size = new System.Drawing.Size(161, 22);
this.miAddColor.Text = "Add color...";
this.miAddColor.Click += new System.EventHandler(this.Click_miAddColor);
// 
// miModifyColor
// 
this.miModifyColor.Name = "miModifyColor";
this.miModifyColor.Size = new System.Drawing.Size(161, 22);
this.miModifyColor.Text = "Modify color...";
this.miModifyColor.Click += new System.EventHandler(this.Click_miModifyColor);
// 
// miDeleteColor
// 
this.miDeleteColor.Name = "miDeleteColor";
this.miDeleteColor.Size = new System.Drawing.Size(161, 22);
this.miDeleteColor.Text = "Delete color";
this.miDeleteColor.Click += new System.EventHandler(this.Click_miDeleteColor);
// 
// miReverseColors
// 
this.miReverseColors.Name = "miReverseColors";
this.miReverseColors.Size = new System.Drawing.Size(161, 22);
this.miReverseColors.Text = "Reverse colors";
this.miReverseColors.Click += new System.EventHandler(this.Click_miReverseColors);
// 
// btnClr_Comment
// 
this.btnClr_Comment.Image = MoveGraphLibrary.Properties.Resources.palette_;
this.btnClr_Comment.Location = new System.Drawing.Point(228, 133);
this.btnClr_Comment.Name = "btnClr_Comment";
this.btnClr_Comment.Size = new System.Drawing.Size(30, 30);
this.btnClr_Comment.TabIndex = 33;
this.btnClr_Comment.Click += new System.EventHandler(this.Click_btnClr_Comment);
// 
// btnFont_Comment
// 
this.btnFont_Comment.Image = MoveGraphLibrary.Properties.Resources.Font;
this.btnFont_Comment.Location = new System.Drawing.Point(228, 169);
this.btnFont_Comment.Name = "btnFont_Comment";
this.btnFont_Comment.Size = new System.Drawing.Size(30, 30);
this.btnFont_Comment.TabIndex = 32;
this.btnFont_Comment.Click += new System.EventHandler(this.Click_btnFont_Comment);
// 
// textNewComment
// 
this.textNewComment.Location = new System.Drawing.Point(22, 205);
this.textNewComment.MaximumSize = new System.Drawing.Size(700, 700);
this.textNewComment.MinimumSize = new System.Drawing.Size(70, 30);
this.textNewComment.Multiline = true;
this.textNewComment.Name = "textNewComment";
this.textNewComment.ScrollBars = ScrollBars.Vertical;
this.textNewComment.Size = new System.Drawing.Size(200, 66);
this.textNewComment.TabIndex = 5;
// 
// btnAdd
// 
this.btnAdd.Image = MoveGraphLibrary.Properties.Resources.Plus;
this.btnAdd.Location = new System.Drawing.Point(228, 241);
this.btnAdd.Name = "btnAdd";
this.btnAdd.Size = new System.Drawing.Size(30, 30);
this.btnAdd.TabIndex = 4;
this.btnAdd.UseVisualStyleBackColor = true;
this.btnAdd.Click += new System.EventHandler(this.Click_AddComment);
// 
// btnModify
// 
this.btnModify.Image = MoveGraphLibrary.Properties.Resources.Change;
this.btnModify.Location = new System.Drawing.Point(228, 205);
this.btnModify.Name = "btnModify";
this.btnModify.Size = new System.Drawing.Size(30, 30);
this.btnModify.TabIndex = 3;
this.btnModify.UseVisualStyleBackColor = true;
this.btnModify.Click += new System.EventHandler(this.Click_btnModifyComment);
// 
// listComments
// 
this.listComments.CheckBoxes = true;
this.listComments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader1});
this.listComments.FullRowSelect = true;
this.listComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
this.listComments.HideSelection = false;
this.listComments.Location = new System.Drawing.Point(22, 97);
this.listComments.MaximumSize = new System.Drawing.Size(700, 700);
this.listComments.MinimumSize = new System.Drawing.Size(70, 40);
this.listComments.MultiSelect = false;
this.listComments.Name = "listComments";
this.listComments.Size = new System.Drawing.Size(200, 102);
this.listComments.TabIndex = 2;
this.listComments.UseCompatibleStateImageBehavior = false;
this.listComments.View = System.Windows.Forms.View.Details;
this.listComments.ClientSizeChanged += new System.EventHandler(this.ClientSizeChanged_listComments);
this.listComments.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listTexts);
this.listComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listComments);
// 
// columnHeader1
// 
this.columnHeader1.Text = "Text";
this.columnHeader1.Width = 175;
// 
// btnDelete
// 
this.btnDelete.Image = MoveGraphLibrary.Properties.Resources.DELETE;
this.btnDelete.Location = new System.Drawing.Point(228, 97);
this.btnDelete.Name = "btnDelete";
this.btnDelete.Size = new System.Drawing.Size(30, 30);
this.btnDelete.TabIndex = 0;
this.btnDelete.UseVisualStyleBackColor = true;
this.btnDelete.Click += new System.EventHandler(this.Click_btnDeleteComment);
// 
// btnClr_HorGrid
// 
this.btnClr_HorGrid.Image = MoveGraphLibrary.Properties.Resources.palette_;
this.btnClr_HorGrid.Location = new System.Drawing.Point(404, 283);
this.btnClr_HorGrid.Name = "btnClr_HorGrid";
this.btnClr_HorGrid.Size = new System.Drawing.Size(30, 30);
this.btnClr_HorGrid.TabIndex = 27;
this.btnClr_HorGrid.Click += new System.EventHandler(this.Click_btnClr_HorGrid);
// 
// btnClr_VerGrid
// 
this.btnClr_VerGrid.Image = MoveGraphLibrary.Properties.Resources.palette_;
this.btnClr_VerGrid.Location = new System.Drawing.Point(404, 216);
this.btnClr_VerGrid.Name = "btnClr_VerGrid";
this.btnClr_VerGrid.Size = new System.Drawing.Size(30, 30);
this.btnClr_VerGrid.TabIndex = 30;
this.btnClr_VerGrid.Click += new System.EventHandler(this.Click_btnClr_VerGrid);
// 
// btnClr_Border
// 
this.btnClr_Border.Image = MoveGraphLibrary.Properties.Resources.palette_;
this.btnClr_Border.Location = new System.Drawing.Point(404, 131);
this.btnClr_Border.Name = "btnClr_Border";
this.btnClr_Border.Size = new System.Drawing.Size(30, 30);
this.btnClr_Border.TabIndex = 24;
this.btnClr_Border.Click += new System.EventHandler(this.Click_btnClr_Border);
// 
// btnClr_Background
// 
this.btnClr_Background.Image = MoveGraphLibrary.Properties.Resources.palette_;
this.btnClr_Background.Location = new System.Drawing.Point(404, 366);
this.btnClr_Background.Name = "btnClr_Background";
this.btnClr_Background.Size = new System.Drawing.Size(30, 30);
this.btnClr_Background.TabIndex = 20;
this.btnClr_Background.Click += new System.EventHandler(this.Click_btnClr_Background);
// 
// checkNumScale
// 
this.checkNumScale.AutoSize = true;
this.checkNumScale.ForeColor = System.Drawing.SystemColors.Highlight;
this.checkNumScale.Location = new System.Drawing.Point(82, 330);
this.checkNumScale.Name = "checkNumScale";
this.checkNumScale.Size = new System.Drawing.Size(18, 17);
this.checkNumScale.TabIndex = 2;
this.checkNumScale.UseVisualStyleBackColor = true;
this.checkNumScale.Click += new System.EventHandler(this.Click_checkNumScale);
// 
// checkTextScale
// 
this.checkTextScale.AutoSize = true;
this.checkTextScale.ForeColor = System.Drawing.SystemColors.Highlight;
this.checkTextScale.Location = new System.Drawing.Point(82, 303);
this.checkTextScale.Name = "checkTextScale";
this.checkTextScale.Size = new System.Drawing.Size(18, 17);
this.checkTextScale.TabIndex = 1;
this.checkTextScale.UseVisualStyleBackColor = true;
this.checkTextScale.Click += new System.EventHandler(this.Click_checkTextScale);
// 
// textBaseLevel
// 
this.textBaseLevel.Location = new System.Drawing.Point(212, 329);
this.textBaseLevel.MaximumSize = new System.Drawing.Size(100, 50);
this.textBaseLevel.MinimumSize = new System.Drawing.Size(40, 20);
this.textBaseLevel.Name = "textBaseLevel";
this.textBaseLevel.Size = new System.Drawing.Size(70, 22);
this.textBaseLevel.TabIndex = 77;
this.textBaseLevel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_textBaseLevel);
// 
// buttonLogo
// 
this.buttonLogo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
this.buttonLogo.Location = new System.Drawing.Point(0, 390);
this.buttonLogo.Name = "buttonLogo";
this.buttonLogo.Size = new System.Drawing.Size(22, 22);
this.buttonLogo.TabIndex = 78;
this.buttonLogo.UseVisualStyleBackColor = true;
this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
// 
// menuOnEmpty
// 
this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
this.miFont,
this.toolStripSeparator1,
this.miDefaultView});
this.menuOnEmpty.Name = "contextMenuOnEmpty";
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
this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);
// 
// btnHelp
// 
this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.btnHelp.Location = new System.Drawing.Point(12, 290);
this.btnHelp.Name = "btnHelp";
this.btnHelp.Size = new System.Drawing.Size(30, 30);
this.btnHelp.TabIndex = 149;
this.btnHelp.Text = "?";
this.btnHelp.UseVisualStyleBackColor = true;
this.btnHelp.Click += new System.EventHandler(this.Click_btnHelp);
// 
// menuOnElasticGroup
// 
this.menuOnElasticGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
this.miModifyGroup_Elastic,
this.miUseAsSample_Elastic,
this.toolStripSeparator2,
this.miFixUnfixElements_Elastic,
this.miGroupDefaultView_Elastic});
this.menuOnElasticGroup.Name = "menuOnElasticGroup";
this.menuOnElasticGroup.ShowImageMargin = false;
this.menuOnElasticGroup.Size = new System.Drawing.Size(188, 98);
this.menuOnElasticGroup.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnElasticGroup);
// 
// miModifyGroup_Elastic
// 
this.miModifyGroup_Elastic.Name = "miModifyGroup_Elastic";
this.miModifyGroup_Elastic.Size = new System.Drawing.Size(187, 22);
this.miModifyGroup_Elastic.Text = "Modify group...";
this.miModifyGroup_Elastic.Click += new System.EventHandler(this.Click_miModifyGroup_Elastic);
// 
// miUseAsSample_Elastic
// 
this.miUseAsSample_Elastic.Name = "miUseAsSample_Elastic";
this.miUseAsSample_Elastic.Size = new System.Drawing.Size(187, 22);
this.miUseAsSample_Elastic.Text = "Use as sample";
this.miUseAsSample_Elastic.Click += new System.EventHandler(this.Click_miUseAsSample_Elastic);
// 
// toolStripSeparator2
// 
this.toolStripSeparator2.Name = "toolStripSeparator2";
this.toolStripSeparator2.Size = new System.Drawing.Size(184, 6);
// 
// miFixUnfixElements_Elastic
// 
this.miFixUnfixElements_Elastic.Name = "miFixUnfixElements_Elastic";
this.miFixUnfixElements_Elastic.Size = new System.Drawing.Size(187, 22);
this.miFixUnfixElements_Elastic.Text = "Fix/unfix elements";
this.miFixUnfixElements_Elastic.Click += new System.EventHandler(this.Click_miFixUnfixElements_Elastic);
// 
// miGroupDefaultView_Elastic
// 
this.miGroupDefaultView_Elastic.Name = "miGroupDefaultView_Elastic";
this.miGroupDefaultView_Elastic.Size = new System.Drawing.Size(187, 22);
this.miGroupDefaultView_Elastic.Text = "Group default view";
this.miGroupDefaultView_Elastic.Click += new System.EventHandler(this.Click_miGroupDefaultView_Elastic);
// 
// menuOnArbitraryGroup
// 
this.menuOnArbitraryGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
this.miModifyGroup_Arbitrary,
this.miUseAsSample_Arbitrary});
this.menuOnArbitraryGroup.Name = "menuOnElasticGroup";
this.menuOnArbitraryGroup.ShowImageMargin = false;
this.menuOnArbitraryGroup.Size = new System.Drawing.Size(167, 48);
// 
// miModifyGroup_Arbitrary
// 
this.miModifyGroup_Arbitrary.Name = "miModifyGroup_Arbitrary";
this.miModifyGroup_Arbitrary.Size = new System.Drawing.Size(166, 22);
this.miModifyGroup_Arbitrary.Text = "Modify group...";
this.miModifyGroup_Arbitrary.Click += new System.EventHandler(this.Click_miModifyGroup_Arbitrary);
// 
// miUseAsSample_Arbitrary
// 
this.miUseAsSample_Arbitrary.Name = "miUseAsSample_Arbitrary";
this.miUseAsSample_Arbitrary.Size = new System.Drawing.Size(166, 22);
this.miUseAsSample_Arbitrary.Text = "Use as sample";
this.miUseAsSample_Arbitrary.Click += new System.EventHandler(this.Click_miUseAsSample_Arbitrary);
// 
// menuOnComment
// 
this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
this.miFont_Comment,
this.miColor_Comment});
this.menuOnComment.Name = "menuOnComment";
this.menuOnComment.ShowImageMargin = false;
this.menuOnComment.Size = new System.Drawing.Size(198, 48);
// 
// miFont_Comment
// 
this.miFont_Comment.Name = "miFont_Comment";
this.miFont_Comment.Size = new System.Drawing.Size(197, 22);
this.miFont_Comment.Text = "Font ...";
this.miFont_Comment.Click += new System.EventHandler(this.Click_miCommentFont);
// 
// miColor_Comment
// 
this.miColor_Comment.Name = "miColor_Comment";
this.miColor_Comment.Size = new System.Drawing.Size(197, 22);
this.miColor_Comment.Text = "Color (comment) ...";
this.miColor_Comment.Click += new System.EventHandler(this.Click_miCommentColor);

// 
// Form_BarChartParams
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
this.AutoScaleMode = AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(454, 412);
this.Controls.Add(this.btnHelp);
this.Controls.Add(this.btnClr_Background);
this.Controls.Add(this.btnClr_HorGrid);
this.Controls.Add(this.checkNumScale);
this.Controls.Add(this.checkTextScale);
this.Controls.Add(this.btnClr_Comment);
this.Controls.Add(this.buttonLogo);
this.Controls.Add(this.btnClr_VerGrid);
this.Controls.Add(this.btnClr_Border);
this.Controls.Add(this.btnFont_Comment);
this.Controls.Add(this.btnAdd);
this.Controls.Add(this.textNewComment);
this.Controls.Add(this.listComments);
this.Controls.Add(this.btnModify);
this.Controls.Add(this.btnDelete);
this.Controls.Add(this.textBaseLevel);
this.DoubleBuffered = true;
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = Form_BarChartParams.strAddRegKey;
this.ShowIcon = false;
this.Text = Form_BarChartParams.strAddRegKey;
this.Load += new System.EventHandler(this.OnLoad);
this.MouseUp += new MouseEventHandler(this.OnMouseUp);
this.MouseDoubleClick += new MouseEventHandler(this.OnMouseDoubleClick);
this.Paint += new PaintEventHandler(this.OnPaint);
this.ContextMenuStripChanged += new EventHandler(this.OnContextMenuChanged);
this.MouseDown += new MouseEventHandler(this.OnMouseDown);
this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
this.menuOnSamples.ResumeLayout(false);
this.menuOnEmpty.ResumeLayout(false);
this.menuOnElasticGroup.ResumeLayout(false);
this.menuOnArbitraryGroup.ResumeLayout(false);
this.menuOnComment.ResumeLayout(false);
this.ResumeLayout(false);
this.PerformLayout();
}

#endregion Код, автоматически созданный конструктором форм Windows
} //Class Form_BarChartParams
} //Namespace MoveGraphLibrary

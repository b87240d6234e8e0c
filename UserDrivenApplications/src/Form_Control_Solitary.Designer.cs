using System.ComponentModel;
using System.Windows.Forms;

namespace UserDrivenApplications
{
	partial class Form_Control_Solitary
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// The required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// Used by the Designer
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menuResizing = new ContextMenuStrip(this.components);
			this.miMovable = new ToolStripMenuItem();
			this.miResizing = new ToolStripMenuItem();
			this.miNone = new ToolStripMenuItem();
			this.miNS = new ToolStripMenuItem();
			this.miWE = new ToolStripMenuItem();
			this.miAny = new ToolStripMenuItem();

		    this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);

		    this.miFont = new System.Windows.Forms.ToolStripMenuItem();
		    this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		    this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();

			this.menuOnInfo = new ContextMenuStrip(this.components);
			this.miModify_Info = new ToolStripMenuItem();
			this.btnResizeWE = new System.Windows.Forms.Button();
			this.btnResizeAny = new System.Windows.Forms.Button();
			this.btnResizeNS = new System.Windows.Forms.Button();
			this.btnAllowsAny = new System.Windows.Forms.Button();
			this.btnMoveNoResize = new System.Windows.Forms.Button();
			menuResizing.SuspendLayout();
			this.menuOnEmpty.SuspendLayout();
			menuOnInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuResizing
			// 
			this.menuResizing.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miMovable,
			this.miResizing});
			this.menuResizing.Name = "menuResizing";
			this.menuResizing.Size = new System.Drawing.Size(146, 48);
			this.menuResizing.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuResizing);
			// 
			// miMovable
			// 
			this.miMovable.Name = "miMovable";
			this.miMovable.Size = new System.Drawing.Size(145, 22);
			this.miMovable.Text = "Movable";
			this.miMovable.Click += new System.EventHandler(this.Click_miMovable);
			// 
			// miResizing
			// 
			this.miResizing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miNone,
			this.miNS,
			this.miWE,
			this.miAny});
			this.miResizing.Name = "miResizing";
			this.miResizing.Size = new System.Drawing.Size(145, 22);
			this.miResizing.Text = "Resizing";
			this.miResizing.DropDownOpening += new System.EventHandler(this.DropDownOpening_miResizing);
			// 
			// miNone
			// 
			this.miNone.Name = "miNone";
			this.miNone.Size = new System.Drawing.Size(154, 22);
			this.miNone.Text = "None";
			this.miNone.Click += new System.EventHandler(this.Click_miNone);
			// 
			// miNS
			// 
			this.miNS.Name = "miNS";
			this.miNS.Size = new System.Drawing.Size(154, 22);
			this.miNS.Text = "Vertical";
			this.miNS.Click += new System.EventHandler(this.Click_miNS);
			// 
			// miWE
			// 
			this.miWE.Name = "miWE";
			this.miWE.Size = new System.Drawing.Size(154, 22);
			this.miWE.Text = "Horizontal";
			this.miWE.Click += new System.EventHandler(this.Click_miWE);
			// 
			// miAny
			// 
			this.miAny.Name = "miAny";
			this.miAny.Size = new System.Drawing.Size(154, 22);
			this.miAny.Text = "Any";
			this.miAny.Click += new System.EventHandler(this.Click_miAny);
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
			this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);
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
			// btnResizeWE
			// 
			this.btnResizeWE.Location = new System.Drawing.Point(513, 51);
			this.btnResizeWE.MaximumSize = new System.Drawing.Size(500, 85);
			this.btnResizeWE.MinimumSize = new System.Drawing.Size(58, 85);
			this.btnResizeWE.Name = "btnResizeWE";
			this.btnResizeWE.Size = new System.Drawing.Size(160, 85);
			this.btnResizeWE.TabIndex = 169;
			this.btnResizeWE.Text = "Resizing.WE";
			this.btnResizeWE.UseVisualStyleBackColor = true;
			this.btnResizeWE.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_control);
			// 
			// btnResizeAny
			// 
			this.btnResizeAny.Location = new System.Drawing.Point(501, 218);
			this.btnResizeAny.MaximumSize = new System.Drawing.Size(1200, 1200);
			this.btnResizeAny.MinimumSize = new System.Drawing.Size(28, 28);
			this.btnResizeAny.Name = "btnResizeAny";
			this.btnResizeAny.Size = new System.Drawing.Size(195, 87);
			this.btnResizeAny.TabIndex = 167;
			this.btnResizeAny.Text = "Any";
			this.btnResizeAny.UseVisualStyleBackColor = true;
			this.btnResizeAny.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_control);
			// 
			// btnResizeNS
			// 
			this.btnResizeNS.Location = new System.Drawing.Point(48, 180);
			this.btnResizeNS.MaximumSize = new System.Drawing.Size(160, 400);
			this.btnResizeNS.MinimumSize = new System.Drawing.Size(160, 40);
			this.btnResizeNS.Name = "btnResizeNS";
			this.btnResizeNS.Size = new System.Drawing.Size(160, 133);
			this.btnResizeNS.TabIndex = 166;
			this.btnResizeNS.Text = "Resizing.NS";
			this.btnResizeNS.UseVisualStyleBackColor = true;
			this.btnResizeNS.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_control);
			// 
			// btnAllowsAny
			// 
			this.btnAllowsAny.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.btnAllowsAny.ContextMenuStrip = this.menuResizing;
			this.btnAllowsAny.Location = new System.Drawing.Point(282, 369);
			this.btnAllowsAny.MaximumSize = new System.Drawing.Size(900, 900);
			this.btnAllowsAny.MinimumSize = new System.Drawing.Size(28, 28);
			this.btnAllowsAny.Name = "btnAllowsAny";
			this.btnAllowsAny.Size = new System.Drawing.Size(180, 98);
			this.btnAllowsAny.TabIndex = 168;
			this.btnAllowsAny.Text = "Allows - Any";
			this.btnAllowsAny.UseVisualStyleBackColor = false;

			// 
			// btnMoveNoResize
			// 
			this.btnMoveNoResize.Location = new System.Drawing.Point(273, 209);
			this.btnMoveNoResize.Name = "btnMoveNoResize";
			this.btnMoveNoResize.Size = new System.Drawing.Size(160, 75);
			this.btnMoveNoResize.TabIndex = 165;
			this.btnMoveNoResize.Text = "No resizing";
			this.btnMoveNoResize.UseVisualStyleBackColor = true;
			this.btnMoveNoResize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_control);

			// -------  Main dialog  -------
			// 
			// Form_Control_Solitary
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(765, 519);
			this.Controls.Add(this.btnResizeWE);
			this.Controls.Add(this.btnResizeAny);
			this.Controls.Add(this.btnResizeNS);
			this.Controls.Add(this.btnAllowsAny);
			this.Controls.Add(this.btnMoveNoResize);

			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Control_Solitary";
			this.ShowIcon = false;
			this.Text = "Solitary controls";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			menuResizing.ResumeLayout(false);
			this.menuOnEmpty.ResumeLayout(false);
			menuOnInfo.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		private ContextMenuStrip menuResizing;
		private ToolStripMenuItem miMovable;
		private ToolStripMenuItem miResizing;
		private ToolStripMenuItem miNone;
		private ToolStripMenuItem miNS;
		private ToolStripMenuItem miWE;
		private ToolStripMenuItem miAny;
		private ContextMenuStrip menuOnEmpty;
		private System.Windows.Forms.ToolStripMenuItem miFont;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem miDefaultView;
		private System.Windows.Forms.ContextMenuStrip menuOnInfo;
		private System.Windows.Forms.ToolStripMenuItem miModify_Info;

		private Button btnResizeWE;
		private Button btnResizeAny;
		private Button btnResizeNS;
		private Button btnAllowsAny;
		private Button btnMoveNoResize;
	}
}

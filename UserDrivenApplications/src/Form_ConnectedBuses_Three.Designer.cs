namespace UserDrivenApplications
{
  partial class Form_ConnectedBuses_Three
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miNewBuses = new System.Windows.Forms.ToolStripMenuItem();
      this.miShowCells = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnInfo.SuspendLayout();
      this.menuOnEmpty.SuspendLayout();
      this.SuspendLayout();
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
            this.miNewBuses,
            this.miShowCells,
            this.toolStripSeparator1,
            this.miDefaultView});
      this.menuOnEmpty.Name = "menuOnEmpty";
      this.menuOnEmpty.ShowCheckMargin = true;
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new System.Drawing.Size(171, 98);
      this.menuOnEmpty.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnEmpty);
      // 
      // miNewBuses
      // 
      this.miNewBuses.Name = "miNewBuses";
      this.miNewBuses.Size = new System.Drawing.Size(170, 22);
      this.miNewBuses.Text = "New buses";
      this.miNewBuses.Click += new System.EventHandler(this.Click_miNewBuses);
      // 
      // miShowCells
      // 
      this.miShowCells.Name = "miShowCells";
      this.miShowCells.Size = new System.Drawing.Size(170, 22);
      this.miShowCells.Text = "Show cells";
      this.miShowCells.Click += new System.EventHandler(this.Click_miShowCells);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
      // 
      // miDefaultView
      // 
      this.miDefaultView.Name = "miDefaultView";
      this.miDefaultView.Size = new System.Drawing.Size(170, 22);
      this.miDefaultView.Text = "Default view";
      this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);
      // 
      // Form_ConnectedBuses_Three
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(558, 437);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_ConnectedBuses_Three";
      this.ShowIcon = false;
      this.Text = "Three connected buses";
      this.Load += new System.EventHandler(this.OnLoad);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
      this.menuOnInfo.ResumeLayout(false);
      this.menuOnEmpty.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.ContextMenuStrip menuOnInfo;
    private System.Windows.Forms.ToolStripMenuItem miModify_Info;
    private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
    private System.Windows.Forms.ToolStripMenuItem miNewBuses;
    private System.Windows.Forms.ToolStripMenuItem miShowCells;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem miDefaultView;
  }
}

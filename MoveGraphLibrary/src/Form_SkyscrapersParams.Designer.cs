namespace MoveGraphLibrary
{
	partial class Form_SkyscrapersParams
	{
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
			this.comboNumbersView = new System.Windows.Forms.ComboBox();
			this.checkAxes = new System.Windows.Forms.CheckBox();
			this.checkShowEdges = new System.Windows.Forms.CheckBox();
			this.checkShowNumbers = new System.Windows.Forms.CheckBox();
			this.checkParallelAxis_Right = new System.Windows.Forms.CheckBox();
			this.checkParallelAxis_Left = new System.Windows.Forms.CheckBox();
			this.checkRightTexts = new System.Windows.Forms.CheckBox();
			this.checkLeftTexts = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnNumbersFont = new System.Windows.Forms.Button();
			this.btnRowsAlongY = new System.Windows.Forms.Button();
			this.btnEdgesClr = new System.Windows.Forms.Button();
			this.buttonLogo = new System.Windows.Forms.Button();
			this.btnNumbersClr = new System.Windows.Forms.Button();
			this.btnRowsAlongX = new System.Windows.Forms.Button();
			this.btnRightFont = new System.Windows.Forms.Button();
			this.btnRightTextsClr = new System.Windows.Forms.Button();
			this.btnLeftFont = new System.Windows.Forms.Button();
			this.btnLeftTextsClr = new System.Windows.Forms.Button();
			this.btnBasicView = new System.Windows.Forms.Button();
			this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFormDefaultView = new System.Windows.Forms.ToolStripMenuItem();
			this.miCoversSwitch = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnEmpty.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboNumbersView
			// 
			this.comboNumbersView.FormattingEnabled = true;
			this.comboNumbersView.Items.AddRange(new object[] {
			"Automatic",
			"Along left axis",
			"Along right axis"});
			this.comboNumbersView.Location = new System.Drawing.Point(240, 92);
			this.comboNumbersView.Name = "comboNumbersView";
			this.comboNumbersView.Size = new System.Drawing.Size(130, 24);
			this.comboNumbersView.TabIndex = 28;
			this.comboNumbersView.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_comboNumbersView);
			// 
			// checkAxes
			// 
			this.checkAxes.AutoSize = true;
			this.checkAxes.Location = new System.Drawing.Point(215, 127);
			this.checkAxes.Name = "checkAxes";
			this.checkAxes.Size = new System.Drawing.Size(18, 17);
			this.checkAxes.TabIndex = 24;
			this.checkAxes.UseVisualStyleBackColor = true;
			this.checkAxes.CheckedChanged += new System.EventHandler(this.CheckChanged_showAxes);
			// 
			// checkShowEdges
			// 
			this.checkShowEdges.AutoSize = true;
			this.checkShowEdges.Location = new System.Drawing.Point(215, 29);
			this.checkShowEdges.Name = "checkShowEdges";
			this.checkShowEdges.Size = new System.Drawing.Size(18, 17);
			this.checkShowEdges.TabIndex = 23;
			this.checkShowEdges.UseVisualStyleBackColor = true;
			this.checkShowEdges.CheckedChanged += new System.EventHandler(this.CheckChanged_showEdges);
			// 
			// checkShowNumbers
			// 
			this.checkShowNumbers.AutoSize = true;
			this.checkShowNumbers.Location = new System.Drawing.Point(215, 63);
			this.checkShowNumbers.Name = "checkShowNumbers";
			this.checkShowNumbers.Size = new System.Drawing.Size(18, 17);
			this.checkShowNumbers.TabIndex = 22;
			this.checkShowNumbers.UseVisualStyleBackColor = true;
			this.checkShowNumbers.CheckedChanged += new System.EventHandler(this.CheckChanged_showNumbers);
			// 
			// checkParallelAxis_Right
			// 
			this.checkParallelAxis_Right.AutoSize = true;
			this.checkParallelAxis_Right.Location = new System.Drawing.Point(269, 387);
			this.checkParallelAxis_Right.Name = "checkParallelAxis_Right";
			this.checkParallelAxis_Right.Size = new System.Drawing.Size(18, 17);
			this.checkParallelAxis_Right.TabIndex = 45;
			this.checkParallelAxis_Right.UseVisualStyleBackColor = true;
			this.checkParallelAxis_Right.CheckedChanged += new System.EventHandler(this.CheckChanged_parallelRightAxis);
			// 
			// checkParallelAxis_Left
			// 
			this.checkParallelAxis_Left.AutoSize = true;
			this.checkParallelAxis_Left.Location = new System.Drawing.Point(18, 391);
			this.checkParallelAxis_Left.Name = "checkParallelAxis_Left";
			this.checkParallelAxis_Left.Size = new System.Drawing.Size(18, 17);
			this.checkParallelAxis_Left.TabIndex = 44;
			this.checkParallelAxis_Left.UseVisualStyleBackColor = true;
			this.checkParallelAxis_Left.CheckedChanged += new System.EventHandler(this.CheckChanged_parallelLeftAxis);
			// 
			// checkRightTexts
			// 
			this.checkRightTexts.AutoSize = true;
			this.checkRightTexts.ForeColor = System.Drawing.SystemColors.Highlight;
			this.checkRightTexts.Location = new System.Drawing.Point(269, 240);
			this.checkRightTexts.Name = "checkRightTexts";
			this.checkRightTexts.Size = new System.Drawing.Size(18, 17);
			this.checkRightTexts.TabIndex = 37;
			this.checkRightTexts.UseVisualStyleBackColor = true;
			this.checkRightTexts.CheckedChanged += new System.EventHandler(this.CheckChanged_showRightTexts);
			// 
			// checkLeftTexts
			// 
			this.checkLeftTexts.AutoSize = true;
			this.checkLeftTexts.ForeColor = System.Drawing.SystemColors.Highlight;
			this.checkLeftTexts.Location = new System.Drawing.Point(18, 240);
			this.checkLeftTexts.Name = "checkLeftTexts";
			this.checkLeftTexts.Size = new System.Drawing.Size(18, 17);
			this.checkLeftTexts.TabIndex = 36;
			this.checkLeftTexts.UseVisualStyleBackColor = true;
			this.checkLeftTexts.CheckedChanged += new System.EventHandler(this.CheckChanged_showLeftTexts);
			// 
			// btnNumbersFont
			// 
			this.btnNumbersFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic), System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnNumbersFont.Image = global::MoveGraphLibrary.Properties.Resources.Font;
			this.btnNumbersFont.Location = new System.Drawing.Point(342, 58);
			this.btnNumbersFont.Name = "btnNumbersFont";
			this.btnNumbersFont.Size = new System.Drawing.Size(28, 28);
			this.btnNumbersFont.TabIndex = 27;
			this.btnNumbersFont.UseVisualStyleBackColor = true;
			this.btnNumbersFont.Click += new System.EventHandler(this.Click_btnNumbersFont);
			// 
			// btnRowsAlongY
			// 
			this.btnRowsAlongY.Image = global::MoveGraphLibrary.Properties.Resources.RowsAlongY;
			this.btnRowsAlongY.Location = new System.Drawing.Point(89, 51);
			this.btnRowsAlongY.Name = "btnRowsAlongY";
			this.btnRowsAlongY.Size = new System.Drawing.Size(54, 44);
			this.btnRowsAlongY.TabIndex = 1;
			this.btnRowsAlongY.UseVisualStyleBackColor = true;
			this.btnRowsAlongY.Click += new System.EventHandler(this.Click_RowsAlongY);
			// 
			// btnEdgesClr
			// 
			this.btnEdgesClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnEdgesClr.Location = new System.Drawing.Point(308, 24);
			this.btnEdgesClr.Name = "btnEdgesClr";
			this.btnEdgesClr.Size = new System.Drawing.Size(28, 28);
			this.btnEdgesClr.TabIndex = 26;
			this.btnEdgesClr.UseVisualStyleBackColor = true;
			this.btnEdgesClr.Click += new System.EventHandler(this.Click_btnEdgesClr);
			// 
			// buttonLogo
			// 
			this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
			this.buttonLogo.Location = new System.Drawing.Point(0, 419);
			this.buttonLogo.Name = "buttonLogo";
			this.buttonLogo.Size = new System.Drawing.Size(22, 22);
			this.buttonLogo.TabIndex = 46;
			this.buttonLogo.UseVisualStyleBackColor = true;
			this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
			// 
			// btnNumbersClr
			// 
			this.btnNumbersClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnNumbersClr.Location = new System.Drawing.Point(308, 58);
			this.btnNumbersClr.Name = "btnNumbersClr";
			this.btnNumbersClr.Size = new System.Drawing.Size(28, 28);
			this.btnNumbersClr.TabIndex = 25;
			this.btnNumbersClr.UseVisualStyleBackColor = true;
			this.btnNumbersClr.Click += new System.EventHandler(this.Click_btnNumbersClr);
			// 
			// btnRowsAlongX
			// 
			this.btnRowsAlongX.Image = global::MoveGraphLibrary.Properties.Resources.RowsAlongX;
			this.btnRowsAlongX.Location = new System.Drawing.Point(29, 51);
			this.btnRowsAlongX.Name = "btnRowsAlongX";
			this.btnRowsAlongX.Size = new System.Drawing.Size(54, 44);
			this.btnRowsAlongX.TabIndex = 0;
			this.btnRowsAlongX.UseVisualStyleBackColor = true;
			this.btnRowsAlongX.Click += new System.EventHandler(this.Click_RowsAlongX);
			// 
			// btnRightFont
			// 
			this.btnRightFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic), System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnRightFont.Image = global::MoveGraphLibrary.Properties.Resources.Font;
			this.btnRightFont.Location = new System.Drawing.Point(458, 380);
			this.btnRightFont.Name = "btnRightFont";
			this.btnRightFont.Size = new System.Drawing.Size(28, 28);
			this.btnRightFont.TabIndex = 41;
			this.btnRightFont.UseVisualStyleBackColor = true;
			this.btnRightFont.Click += new System.EventHandler(this.Click_btnFontRight);
			// 
			// btnRightTextsClr
			// 
			this.btnRightTextsClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnRightTextsClr.Location = new System.Drawing.Point(430, 380);
			this.btnRightTextsClr.Name = "btnRightTextsClr";
			this.btnRightTextsClr.Size = new System.Drawing.Size(28, 28);
			this.btnRightTextsClr.TabIndex = 40;
			this.btnRightTextsClr.UseVisualStyleBackColor = true;
			this.btnRightTextsClr.Click += new System.EventHandler(this.Click_btnRightTextsClr);
			// 
			// btnLeftFont
			// 
			this.btnLeftFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic), System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnLeftFont.Image = global::MoveGraphLibrary.Properties.Resources.Font;
			this.btnLeftFont.Location = new System.Drawing.Point(188, 380);
			this.btnLeftFont.Name = "btnLeftFont";
			this.btnLeftFont.Size = new System.Drawing.Size(28, 28);
			this.btnLeftFont.TabIndex = 39;
			this.btnLeftFont.UseVisualStyleBackColor = true;
			this.btnLeftFont.Click += new System.EventHandler(this.Click_btnFontLeft);
			// 
			// btnLeftTextsClr
			// 
			this.btnLeftTextsClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnLeftTextsClr.Location = new System.Drawing.Point(160, 380);
			this.btnLeftTextsClr.Name = "btnLeftTextsClr";
			this.btnLeftTextsClr.Size = new System.Drawing.Size(28, 28);
			this.btnLeftTextsClr.TabIndex = 38;
			this.btnLeftTextsClr.UseVisualStyleBackColor = true;
			this.btnLeftTextsClr.Click += new System.EventHandler(this.Click_btnLeftTextsClr);
			// 
			// btnBasicView
			// 
			this.btnBasicView.Image = global::MoveGraphLibrary.Properties.Resources.Basic;
			this.btnBasicView.Location = new System.Drawing.Point(1, 1);
			this.btnBasicView.Name = "btnBasicView";
			this.btnBasicView.Size = new System.Drawing.Size(28, 28);
			this.btnBasicView.TabIndex = 0;
			this.btnBasicView.UseVisualStyleBackColor = true;
			this.btnBasicView.Click += new System.EventHandler(this.Click_btnBasicView);
			// 
			// menuOnEmpty
			// 
			this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miFormDefaultView,
			this.miCoversSwitch});
			this.menuOnEmpty.Name = "contextMenuOnEmpty";
			this.menuOnEmpty.ShowImageMargin = false;
			this.menuOnEmpty.Size = new System.Drawing.Size(183, 70);
			// 
			// miFormDefaultView
			// 
			this.miFormDefaultView.Name = "miFormDefaultView";
			this.miFormDefaultView.Size = new System.Drawing.Size(182, 22);
			this.miFormDefaultView.Text = "Form default view";
			this.miFormDefaultView.Click += new System.EventHandler(this.Click_miRestoreFormDefaultView);
			// 
			// miCoversSwitch
			// 
			this.miCoversSwitch.Name = "miCoversSwitch";
			this.miCoversSwitch.Size = new System.Drawing.Size(182, 22);
			this.miCoversSwitch.Text = "Covers On / Off";
			this.miCoversSwitch.Click += new System.EventHandler(this.Click_miCoversSwitch);
			// 
			// Form_SkyscrapersParams
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(531, 441);
			this.Controls.Add(this.comboNumbersView);
			this.Controls.Add(this.btnNumbersFont);
			this.Controls.Add(this.btnRowsAlongY);
			this.Controls.Add(this.btnEdgesClr);
			this.Controls.Add(this.buttonLogo);
			this.Controls.Add(this.btnNumbersClr);
			this.Controls.Add(this.btnRowsAlongX);
			this.Controls.Add(this.checkAxes);
			this.Controls.Add(this.checkParallelAxis_Right);
			this.Controls.Add(this.checkShowEdges);
			this.Controls.Add(this.checkParallelAxis_Left);
			this.Controls.Add(this.checkShowNumbers);
			this.Controls.Add(this.btnRightFont);
			this.Controls.Add(this.btnRightTextsClr);
			this.Controls.Add(this.btnLeftFont);
			this.Controls.Add(this.btnLeftTextsClr);
			this.Controls.Add(this.checkRightTexts);
			this.Controls.Add(this.checkLeftTexts);
			this.Controls.Add(this.btnBasicView);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_SkyscrapersParams";
			this.Text = "Skyscrapers' parameters";
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.menuOnEmpty.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button btnBasicView;
		private System.Windows.Forms.Button btnRowsAlongY;
		private System.Windows.Forms.Button btnRowsAlongX;
		private System.Windows.Forms.ComboBox comboNumbersView;
		private System.Windows.Forms.Button btnNumbersFont;
		private System.Windows.Forms.Button btnEdgesClr;
		private System.Windows.Forms.Button btnNumbersClr;
		private System.Windows.Forms.CheckBox checkAxes;
		private System.Windows.Forms.CheckBox checkShowEdges;
		private System.Windows.Forms.CheckBox checkShowNumbers;
		private System.Windows.Forms.Button buttonLogo;
		private System.Windows.Forms.CheckBox checkParallelAxis_Right;
		private System.Windows.Forms.CheckBox checkParallelAxis_Left;
		private System.Windows.Forms.Button btnRightFont;
		private System.Windows.Forms.Button btnRightTextsClr;
		private System.Windows.Forms.Button btnLeftFont;
		private System.Windows.Forms.Button btnLeftTextsClr;
		private System.Windows.Forms.CheckBox checkRightTexts;
		private System.Windows.Forms.CheckBox checkLeftTexts;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
		private System.Windows.Forms.ToolStripMenuItem miFormDefaultView;
		private System.Windows.Forms.ToolStripMenuItem miCoversSwitch;
	}
}

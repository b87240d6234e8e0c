namespace UserDrivenApplications {
    partial class Form_ConnectedBuses_Summary {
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
            this.menuOnSegment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Bus = new System.Windows.Forms.ToolStripMenuItem();
            this.miMovableBus = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveAllJoints = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miHorSegment = new System.Windows.Forms.ToolStripMenuItem();
            this.miVerSegment = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnJoint = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miRemoveJoint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnSegment.SuspendLayout();
            this.menuOnJoint.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnSegment
            // 
            this.menuOnSegment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Bus,
            this.miMovableBus,
            this.miRemoveAllJoints,
            this.toolStripSeparator1,
            this.miHorSegment,
            this.miVerSegment});
            this.menuOnSegment.Name = "menuOnSegment";
            this.menuOnSegment.Size = new System.Drawing.Size(229, 120);
            this.menuOnSegment.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnSegment);
            // 
            // miModify_Bus
            // 
            this.miModify_Bus.Name = "miModify_Bus";
            this.miModify_Bus.Size = new System.Drawing.Size(228, 22);
            this.miModify_Bus.Text = "Modify...";
            this.miModify_Bus.Click += new System.EventHandler(this.Click_miModify_Bus);
            // 
            // miMovableBus
            // 
            this.miMovableBus.Name = "miMovableBus";
            this.miMovableBus.Size = new System.Drawing.Size(228, 22);
            this.miMovableBus.Text = "Movable (bus)";
            this.miMovableBus.Click += new System.EventHandler(this.Click_miMovableBus);
            // 
            // miRemoveAllJoints
            // 
            this.miRemoveAllJoints.Name = "miRemoveAllJoints";
            this.miRemoveAllJoints.Size = new System.Drawing.Size(228, 22);
            this.miRemoveAllJoints.Text = "Remove all joints";
            this.miRemoveAllJoints.Click += new System.EventHandler(this.Click_miRemoveAllJoints);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(225, 6);
            // 
            // miHorSegment
            // 
            this.miHorSegment.Name = "miHorSegment";
            this.miHorSegment.Size = new System.Drawing.Size(228, 22);
            this.miHorSegment.Text = "Horizontal (segment)";
            this.miHorSegment.Click += new System.EventHandler(this.Click_miHorSegment);
            // 
            // miVerSegment
            // 
            this.miVerSegment.Name = "miVerSegment";
            this.miVerSegment.Size = new System.Drawing.Size(228, 22);
            this.miVerSegment.Text = "Vertical (segment)";
            this.miVerSegment.Click += new System.EventHandler(this.Click_miVerSegment);
            // 
            // menuOnJoint
            // 
            this.menuOnJoint.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRemoveJoint});
            this.menuOnJoint.Name = "menuOnJoint";
            this.menuOnJoint.ShowImageMargin = false;
            this.menuOnJoint.Size = new System.Drawing.Size(153, 26);
            this.menuOnJoint.Text = "Delete joint";
            // 
            // miRemoveJoint
            // 
            this.miRemoveJoint.Name = "miRemoveJoint";
            this.miRemoveJoint.Size = new System.Drawing.Size(152, 22);
            this.miRemoveJoint.Text = "Remove joint";
            this.miRemoveJoint.Click += new System.EventHandler(this.Click_miRemoveJoint);
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDefaultView});
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(146, 26);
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
            // Form_ConnectedBuses_Summary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 487);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ConnectedBuses_Summary";
            this.ShowIcon = false;
            this.Text = "Connected buses (summary)";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnSegment.ResumeLayout(false);
            this.menuOnJoint.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip menuOnSegment;
        private System.Windows.Forms.ToolStripMenuItem miMovableBus;
        private System.Windows.Forms.ToolStripMenuItem miModify_Bus;
        private System.Windows.Forms.ToolStripMenuItem miRemoveAllJoints;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miHorSegment;
        private System.Windows.Forms.ToolStripMenuItem miVerSegment;
        private System.Windows.Forms.ContextMenuStrip menuOnJoint;
        private System.Windows.Forms.ToolStripMenuItem miRemoveJoint;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView;
        private System.Windows.Forms.ContextMenuStrip menuOnInfo;
        private System.Windows.Forms.ToolStripMenuItem miModify_Info;


    }
}

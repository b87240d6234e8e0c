namespace MoveGraphLibrary
{
    partial class Form_Tuning_Trackbar_Uni
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.miModify_Group = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnNumeric = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.miModify_Numeric = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miBasis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miHorizontal_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnGroup.SuspendLayout();
            this.menuOnCheckBox.SuspendLayout();
            this.menuOnNumeric.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnGroup
            // 
            this.menuOnGroup.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Group,
            this.toolStripSeparator5,
            this.miDefaultView_Group} );
            this.menuOnGroup.Name = "menuOnGroup";
            this.menuOnGroup.ShowImageMargin = false;
            this.menuOnGroup.Size = new System.Drawing.Size( 200, 54 );
            // 
            // miModify_Group
            // 
            this.miModify_Group.Name = "miModify_Group";
            this.miModify_Group.Size = new System.Drawing.Size( 199, 22 );
            this.miModify_Group.Text = "Modify...";
            this.miModify_Group.Click += new System.EventHandler( this.Click_miModify_Group );
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size( 196, 6 );
            // 
            // miDefaultView_Group
            // 
            this.miDefaultView_Group.Name = "miDefaultView_Group";
            this.miDefaultView_Group.Size = new System.Drawing.Size( 199, 22 );
            this.miDefaultView_Group.Text = "Default view (group)";
            this.miDefaultView_Group.Click += new System.EventHandler( this.Click_miDefaultView_Group );
            // 
            // menuOnCheckBox
            // 
            this.menuOnCheckBox.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.miModify_CheckBox} );
            this.menuOnCheckBox.Name = "menuOnCheckBox";
            this.menuOnCheckBox.ShowImageMargin = false;
            this.menuOnCheckBox.Size = new System.Drawing.Size( 125, 26 );
            // 
            // miModify_CheckBox
            // 
            this.miModify_CheckBox.Name = "miModify_CheckBox";
            this.miModify_CheckBox.Size = new System.Drawing.Size( 124, 22 );
            this.miModify_CheckBox.Text = "Modify...";
            this.miModify_CheckBox.Click += new System.EventHandler( this.Click_miModify_CheckBox );
            // 
            // menuOnNumeric
            // 
            this.menuOnNumeric.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Numeric} );
            this.menuOnNumeric.Name = "menuOnCheckBox";
            this.menuOnNumeric.ShowImageMargin = false;
            this.menuOnNumeric.Size = new System.Drawing.Size( 125, 26 );
            // 
            // miModify_Numeric
            // 
            this.miModify_Numeric.Name = "miModify_Numeric";
            this.miModify_Numeric.Size = new System.Drawing.Size( 124, 22 );
            this.miModify_Numeric.Text = "Modify...";
            this.miModify_Numeric.Click += new System.EventHandler( this.Click_miModify_Numeric );
            // 
            // menuOnComment
            // 
            this.menuOnComment.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.miFont_Cmnt,
            this.miColor_Cmnt,
            this.miBasis,
            this.toolStripSeparator4,
            this.miHorizontal_Cmnt} );
            this.menuOnComment.Name = "menuOnCmnt";
            this.menuOnComment.ShowCheckMargin = true;
            this.menuOnComment.ShowImageMargin = false;
            this.menuOnComment.Size = new System.Drawing.Size( 222, 120 );
            this.menuOnComment.Opening += new System.ComponentModel.CancelEventHandler( this.Opening_menuOnComment );
            // 
            // miFont_Cmnt
            // 
            this.miFont_Cmnt.Name = "miFont_Cmnt";
            this.miFont_Cmnt.Size = new System.Drawing.Size( 221, 22 );
            this.miFont_Cmnt.Text = "Font...";
            this.miFont_Cmnt.Click += new System.EventHandler( this.Click_miFont_Cmnt );
            // 
            // miColor_Cmnt
            // 
            this.miColor_Cmnt.Name = "miColor_Cmnt";
            this.miColor_Cmnt.Size = new System.Drawing.Size( 221, 22 );
            this.miColor_Cmnt.Text = "Color...";
            this.miColor_Cmnt.Click += new System.EventHandler( this.Click_miColor_Cmnt );
            // 
            // miBasis
            // 
            this.miBasis.Name = "miBasis";
            this.miBasis.Size = new System.Drawing.Size( 221, 22 );
            this.miBasis.Text = "Basis...";
            this.miBasis.Click += new System.EventHandler( this.Click_miAnchorPoint );
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size( 218, 6 );
            // 
            // miHorizontal_Cmnt
            // 
            this.miHorizontal_Cmnt.Name = "miHorizontal_Cmnt";
            this.miHorizontal_Cmnt.Size = new System.Drawing.Size( 221, 22 );
            this.miHorizontal_Cmnt.Text = "Horizontal comment";
            this.miHorizontal_Cmnt.Click += new System.EventHandler( this.Click_miHorizontal_Cmnt );
            // 
            // menuOnInfo
            // 
            this.menuOnInfo.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Info} );
            this.menuOnInfo.Name = "menuOnInfo";
            this.menuOnInfo.ShowImageMargin = false;
            this.menuOnInfo.Size = new System.Drawing.Size( 125, 26 );
            // 
            // miModify_Info
            // 
            this.miModify_Info.Name = "miModify_Info";
            this.miModify_Info.Size = new System.Drawing.Size( 124, 22 );
            this.miModify_Info.Text = "Modify...";
            this.miModify_Info.Click += new System.EventHandler( this.Click_miModify_Info );
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator7,
            this.miDefaultView} );
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size( 146, 54 );
            // 
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size( 145, 22 );
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler( this.Click_miFont );
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size( 142, 6 );
            // 
            // miDefaultView
            // 
            this.miDefaultView.Name = "miDefaultView";
            this.miDefaultView.Size = new System.Drawing.Size( 145, 22 );
            this.miDefaultView.Text = "Default view";
            this.miDefaultView.Click += new System.EventHandler( this.Click_miDefaultView );
            // 
            // Form_Tuning_Trackbar_Uni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 16F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 637, 435 );
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_Trackbar_Uni";
            this.ShowIcon = false;
            this.Text = "Trackbar tuning";
            this.Load += new System.EventHandler( this.OnLoad );
            this.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnMouseUp );
            this.ClientSizeChanged += new System.EventHandler( this.OnClientSizeChanged );
            this.Paint += new System.Windows.Forms.PaintEventHandler( this.OnPaint );
            this.ContextMenuStripChanged += new System.EventHandler( this.OnContextMenuChanged );
            this.MouseDown += new System.Windows.Forms.MouseEventHandler( this.OnMouseDown );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.OnFormClosing );
            this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.OnMouseMove );
            this.menuOnGroup.ResumeLayout( false );
            this.menuOnCheckBox.ResumeLayout( false );
            this.menuOnNumeric.ResumeLayout( false );
            this.menuOnComment.ResumeLayout( false );
            this.menuOnInfo.ResumeLayout( false );
            this.menuOnEmpty.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        private System.Windows.Forms.ContextMenuStrip menuOnGroup;
        private System.Windows.Forms.ToolStripMenuItem miModify_Group;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_Group;
        private System.Windows.Forms.ContextMenuStrip menuOnCheckBox;
        private System.Windows.Forms.ToolStripMenuItem miModify_CheckBox;
        private System.Windows.Forms.ContextMenuStrip menuOnNumeric;
        private System.Windows.Forms.ToolStripMenuItem miModify_Numeric;
        private System.Windows.Forms.ContextMenuStrip menuOnComment;
        private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
        private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
        private System.Windows.Forms.ToolStripMenuItem miBasis;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem miHorizontal_Cmnt;
        private System.Windows.Forms.ContextMenuStrip menuOnInfo;
        private System.Windows.Forms.ToolStripMenuItem miModify_Info;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miFont;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView;
    }
}

/*
 * Designer part of the same form: builds six context menus (mirror, source, list, comment, info,
 * empty area), connects their items and opening events to the handlers in the main file, and sets
 * the form's size, title and mouse, paint, load and closing events.
 */
namespace UserDrivenApplications
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using MoveGraphLibrary;

    partial class Form_Mirror_Concave
    {
        /// <summary>
        /// Owns the context menus created below, so Dispose releases them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ContextMenuStrip menuOnMirror;
        private ToolStripMenuItem miModify_Mirror;
        
        private ContextMenuStrip menuOnFlashlight;
        private ToolStripMenuItem miHor_Flashlight;
        private ToolStripMenuItem miVer_Flashlight;
        private ToolStripMenuItem miRayThroughFocus;
        
        private ContextMenuStrip menuOnListView;
        private ToolStripMenuItem miModify_ListView;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miDefaultView_ListView;
        
        private ContextMenuStrip menuOnComment;
        private ToolStripMenuItem miFont_Cmnt;
        private ToolStripMenuItem miColor_Cmnt;

        private ContextMenuStrip menuOnInfo;
        private ToolStripMenuItem miModify_Info;

        private ContextMenuStrip menuOnEmpty;
        private ToolStripMenuItem miFont;
        private ToolStripMenuItem miShowGrid;
        private ToolStripMenuItem miGridPen;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem miRayWidth;
        private ToolStripMenuItem miRayWidth_1;
        private ToolStripMenuItem miRayWidth_2;
        private ToolStripMenuItem miRayColor;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem miDefaultView;
   
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Load handler attached here runs after the constructor has created the mover, which
        /// OnLoad depends on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();

            this.menuOnMirror = new ContextMenuStrip(this.components);
            this.miModify_Mirror = new ToolStripMenuItem();
            this.menuOnMirror.SuspendLayout();
            
            this.menuOnMirror.Items.AddRange(new ToolStripItem[] { this.miModify_Mirror });
            this.menuOnMirror.Name = "menuOnListView";
            this.menuOnMirror.ShowImageMargin = false;
            this.menuOnMirror.Size = new Size(125, 26);

            this.miModify_Mirror.Name = "miModify_Mirror";
            this.miModify_Mirror.Size = new Size(124, 22);
            this.miModify_Mirror.Text = "Modify...";
            this.miModify_Mirror.Click += new System.EventHandler(this.Click_miModify_Mirror);
            
            
            this.menuOnFlashlight = new ContextMenuStrip(this.components);
            this.miHor_Flashlight = new ToolStripMenuItem();
            this.miVer_Flashlight = new ToolStripMenuItem();
            this.miRayThroughFocus = new ToolStripMenuItem();
            this.menuOnFlashlight.SuspendLayout();

            this.menuOnFlashlight.Items.AddRange(new ToolStripItem[] { this.miHor_Flashlight, this.miVer_Flashlight, this.miRayThroughFocus});
            this.menuOnFlashlight.Name = "menuOnFlashlight";
            this.menuOnFlashlight.Size = new Size(212, 70);
            this.menuOnFlashlight.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnFlashlight);

            this.miHor_Flashlight.Name = "miHor_Flashlight";
            this.miHor_Flashlight.Size = new Size(211, 22);
            this.miHor_Flashlight.Text = "Horizontal";
            this.miHor_Flashlight.Click += new System.EventHandler(this.Click_miHor_Flashlight);
            this.miVer_Flashlight.Name = "miVer_Flashlight";
            this.miVer_Flashlight.Size = new Size(211, 22);
            this.miVer_Flashlight.Text = "Vertical";
            this.miVer_Flashlight.Click += new System.EventHandler(this.Click_miVer_Flashlight);
            this.miRayThroughFocus.Name = "miRayThroughFocus";
            this.miRayThroughFocus.Size = new Size(211, 22);
            this.miRayThroughFocus.Text = "Ray through focus";
            this.miRayThroughFocus.Click += new EventHandler(this.Click_miRayThroughFocus);
            
            
            this.menuOnListView = new ContextMenuStrip(this.components);
            this.miModify_ListView = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.miDefaultView_ListView = new ToolStripMenuItem();
            this.menuOnListView.SuspendLayout();
            
            this.menuOnListView.Items.AddRange(new ToolStripItem[] { this.miModify_ListView, this.toolStripSeparator1, this.miDefaultView_ListView });
            this.menuOnListView.Name = "menuOnListView";
            this.menuOnListView.ShowImageMargin = false;
            this.menuOnListView.Size = new Size(179, 54);

            this.miModify_ListView.Name = "miModify_ListView";
            this.miModify_ListView.Size = new Size(178, 22);
            this.miModify_ListView.Text = "Modify...";
            this.miModify_ListView.Click += new System.EventHandler(this.Click_miModify_ListView);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(175, 6);
            this.miDefaultView_ListView.Name = "miDefaultView_ListView";
            this.miDefaultView_ListView.Size = new Size(178, 22);
            this.miDefaultView_ListView.Text = "Default view (list)";
            this.miDefaultView_ListView.Click += new System.EventHandler(this.Click_miDefaultView_ListView);
            
            
            this.menuOnComment = new ContextMenuStrip(this.components);
            this.miFont_Cmnt = new ToolStripMenuItem();
            this.miColor_Cmnt = new ToolStripMenuItem();
            this.menuOnComment.SuspendLayout();
            
            this.menuOnComment.Items.AddRange(new ToolStripItem[] { this.miFont_Cmnt, this.miColor_Cmnt });
            this.menuOnComment.Name = "menuOnComment";
            this.menuOnComment.ShowImageMargin = false;
            this.menuOnComment.Size = new Size(114, 48);

            this.miFont_Cmnt.Name = "miFont_Cmnt";
            this.miFont_Cmnt.Size = new Size(113, 22);
            this.miFont_Cmnt.Text = "Font...";
            this.miFont_Cmnt.Click += new System.EventHandler(this.Click_miFont_Cmnt);
            this.miColor_Cmnt.Name = "miColor_Cmnt";
            this.miColor_Cmnt.Size = new Size(113, 22);
            this.miColor_Cmnt.Text = "Color...";
            this.miColor_Cmnt.Click += new System.EventHandler(this.Click_miColor_Cmnt);



            this.menuOnInfo = new ContextMenuStrip(this.components);
            this.miModify_Info = new ToolStripMenuItem();
            this.menuOnInfo.SuspendLayout();

            this.menuOnInfo.Items.AddRange(new ToolStripItem[] { this.miModify_Info });
            this.menuOnInfo.Name = "menuOnInfo";
            this.menuOnInfo.ShowImageMargin = false;
            this.menuOnInfo.Size = new Size(125, 26);

            this.miModify_Info.Name = "miModify_Info";
            this.miModify_Info.Size = new Size(124, 22);
            this.miModify_Info.Text = "Modify...";
            this.miModify_Info.Click += new System.EventHandler(this.Click_miModify_Info);


            
            this.menuOnEmpty = new ContextMenuStrip(this.components);
            this.miFont = new ToolStripMenuItem();
            this.miShowGrid = new ToolStripMenuItem();
            this.miGridPen = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.miRayWidth = new ToolStripMenuItem();
            this.miRayWidth_1 = new ToolStripMenuItem();
            this.miRayWidth_2 = new ToolStripMenuItem();
            this.miRayColor = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.miDefaultView = new ToolStripMenuItem();
            this.menuOnEmpty.SuspendLayout();

            this.menuOnEmpty.ShowCheckMargin = true;
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Items.AddRange(new ToolStripItem[] { this.miFont, 
                this.miShowGrid, this.miGridPen, 
                this.toolStripSeparator3, this.miRayWidth, this.miRayColor, 
                this.toolStripSeparator5, this.miDefaultView });
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.Size = new Size(200, 170);
            this.menuOnEmpty.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnEmpty);

            this.miFont.Name = "miFont";
            this.miFont.Size = new Size(199, 22);
            this.miFont.Text = "Font (general)...";
            this.miFont.Click += new System.EventHandler(this.Click_miFont);
            this.miShowGrid.Name = "miShowGrid";
            this.miShowGrid.Size = new Size(199, 22);
            this.miShowGrid.Text = "Show grid";
            this.miShowGrid.Click += new System.EventHandler(this.Click_miShowGrid);
            this.miGridPen.Name = "miGridPen";
            this.miGridPen.Size = new Size(199, 22);
            this.miGridPen.Text = "Grid pen...";
            this.miGridPen.Click += new System.EventHandler(this.Click_miGridPen);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
            this.miRayWidth.DropDownItems.AddRange(new ToolStripItem[] { this.miRayWidth_1, this.miRayWidth_2 });
            this.miRayWidth.Name = "miRayWidth";
            this.miRayWidth.Size = new Size(199, 22);
            this.miRayWidth.Text = "Ray width";
            this.miRayWidth.DropDownOpening += new EventHandler(this.DropDownOpening_miRayWidth);
            this.miRayWidth_1.Name = "miRayWidth_1";
            this.miRayWidth_1.Size = new Size(152, 22);
            this.miRayWidth_1.Text = " 1";
            this.miRayWidth_1.Click += new EventHandler(this.Click_miRayWidth_1);
            this.miRayWidth_2.Name = "miRayWidth_2";
            this.miRayWidth_2.Size = new Size(152, 22);
            this.miRayWidth_2.Text = " 2";
            this.miRayWidth_2.Click += new EventHandler(this.Click_miRayWidth_2);
            
            this.miRayColor.Name = "miRayColor";
            this.miRayColor.Size = new Size(199, 22);
            this.miRayColor.Text = "Ray color...";
            this.miRayColor.Click += new EventHandler(this.Click_miColor_Ray);
            
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(196, 6);

            this.miDefaultView.Name = "miDefaultView";
            this.miDefaultView.Text = "Default view";
            this.miDefaultView.Size = new Size(199, 22);
            this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);



            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 534);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Form_Mirror_Concave.strAddRegKey; // Form name
            this.ShowIcon = false;
            this.Text = "Concave mirror";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            
            this.menuOnMirror.ResumeLayout(false);
            this.menuOnFlashlight.ResumeLayout(false);
            this.menuOnListView.ResumeLayout(false);
            this.menuOnComment.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            
            this.ResumeLayout(false);
        }
    }
}

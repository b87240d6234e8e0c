/*
 * Builds and runs a dialog that edits a Scale_Numbers object: its end values, grid step or line
 * count, visibility of numbers, line and ticks, tick lengths, colors, fonts and text placement.
 * Every setting is a graphical element registered in a Mover, so the user can drag, hide, restyle
 * or reset elements, and nested Group_ArbitraryElements frames follow their members through
 * delegates for area, drawing, moving and mover registration. Mouse-down stores the caught element
 * in a "pressed" field, mouse-up acts on it or picks a context menu, and menu handlers read that
 * same field later. Each accepted change is written straight into the scale and the Changed event
 * is raised. OnLoad first restores the layout from the registry or builds a default one, then
 * registers everything in the mover and loads the scale's values; FormClosing closes child tuning
 * forms and saves the layout back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace MoveGraphLibrary
{
	public class Form_Tuning_ScaleNumbersVer : Form
	{
		#region	 себя в регистр
        /// <summary>
        /// Subkey name appended to the executable-defined registry path; all layout data of this
        /// form lives under it.
        /// </summary>
        private const string strAddRegKey = "Form_Tuning_ScaleNumbersVer";
        /// <summary>
        /// Value name for the six-string array holding version, client size and base font.
        /// </summary>
        private const string nameMain = "Main";
		#endregion
		#region элементы интерфейса
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textStep;
		private System.Windows.Forms.TextBox textRB;
		private System.Windows.Forms.TextBox textLT;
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
		#endregion
		/// <summary>
		/// Only stores inputs and captures defaults here; the graphical elements are created later
		/// in OnLoad, either from the registry or by DefaultView.
		/// </summary>
		public Form_Tuning_ScaleNumbersVer(Scale_Numbers scale_src, Point ptScreen)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
            
			// The mover must exist before any graphical element, because every element constructor
			// and FromRegistry call receives it.
			mover = new Mover((Form)this);

			// программное связывание
			scaleSrc = scale_src;
			// Kept until OnLoad, where it is the screen point passed to Auxi_Common.FormPosition.
			ptMouseInit = ptScreen;

			#region геометрия текстовых строк
			// Designer sizes of the three text boxes are captured once so that each
			// DefaultView_group* call can reset a box to its original size.
			sizeValueLT_default = textLT.Size;
			sizeStep_default = textStep.Size;
			sizeValueRB_default = textRB.Size;
			#endregion

			// шрифт формы
			fntSelected = this.Font;
			// Derived title fonts are built from fntSelected, so fntSelected has to be assigned
			// first.
			FontTitleDefault();

			// первичные значения для объектов
			m_fntSample = new Font("Courier", 12);
		}


		#region Dispose, InitializeComponent
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the three text boxes share menuOnControl and MouseDown_Control, and
		/// each has its own KeyPress handler that commits input on Enter; the menus are not
		/// attached to the form here but assigned to ContextMenuStrip from OnMouseUp.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.textStep = new System.Windows.Forms.TextBox();
			this.menuOnControl = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont_Control = new System.Windows.Forms.ToolStripMenuItem();
			this.textRB = new System.Windows.Forms.TextBox();
			this.textLT = new System.Windows.Forms.TextBox();
			this.menuOnBtnFormat = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_btnFormat = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miHide_btnText = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnBtnSwap = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miHide_btnDraw = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.miHide_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnNumeric = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_Numeric = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.miHide_Numeric = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnGroupArbitrary = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_groupArbitrary = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.miFixUnfix_elements = new System.Windows.Forms.ToolStripMenuItem();
			this.miUnveil_elements = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.miDefaultView_group = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.miDefaultView_Form = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
			this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnControl.SuspendLayout();
			this.menuOnBtnFormat.SuspendLayout();
			this.menuOnBtnSwap.SuspendLayout();
			this.menuOnCheckBox.SuspendLayout();
			this.menuOnNumeric.SuspendLayout();
			this.menuOnGroupArbitrary.SuspendLayout();
			this.menuOnEmpty.SuspendLayout();
			this.menuOnInfo.SuspendLayout();
			this.menuOnComment.SuspendLayout();
			this.SuspendLayout();
			// 
			// textStep
			// 
			this.textStep.ContextMenuStrip = this.menuOnControl;
			this.textStep.Location = new System.Drawing.Point(91, 163);
			this.textStep.MaximumSize = new System.Drawing.Size(100, 50);
			this.textStep.MaxLength = 20;
			this.textStep.MinimumSize = new System.Drawing.Size(30, 20);
			this.textStep.Name = "textStep";
			this.textStep.Size = new System.Drawing.Size(90, 22);
			this.textStep.TabIndex = 117;
			this.textStep.Text = "textStep";
			this.textStep.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
			this.textStep.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_Step);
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
			// textRB
			// 
			this.textRB.ContextMenuStrip = this.menuOnControl;
			this.textRB.Location = new System.Drawing.Point(91, 225);
			this.textRB.MaximumSize = new System.Drawing.Size(100, 50);
			this.textRB.MaxLength = 20;
			this.textRB.MinimumSize = new System.Drawing.Size(30, 20);
			this.textRB.Name = "textRB";
			this.textRB.Size = new System.Drawing.Size(90, 22);
			this.textRB.TabIndex = 118;
			this.textRB.Text = "textRB";
			this.textRB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
			this.textRB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_textRB);
			// 
			// textLT
			// 
			this.textLT.ContextMenuStrip = this.menuOnControl;
			this.textLT.Location = new System.Drawing.Point(91, 81);
			this.textLT.MaximumSize = new System.Drawing.Size(100, 50);
			this.textLT.MaxLength = 20;
			this.textLT.MinimumSize = new System.Drawing.Size(30, 20);
			this.textLT.Name = "textLT";
			this.textLT.Size = new System.Drawing.Size(90, 22);
			this.textLT.TabIndex = 116;
			this.textLT.Text = "textLT";
			this.textLT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_Control);
			this.textLT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPress_textLT);
			// 
			// menuOnBtnFormat
			// 
			this.menuOnBtnFormat.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miModify_btnFormat,
				this.toolStripSeparator1,
				this.miHide_btnText});
			this.menuOnBtnFormat.Name = "menuOnCmnt";
			this.menuOnBtnFormat.ShowImageMargin = false;
			this.menuOnBtnFormat.Size = new System.Drawing.Size(125, 54);
			// 
			// miModify_btnFormat
			// 
			this.miModify_btnFormat.Name = "miModify_btnFormat";
			this.miModify_btnFormat.Size = new System.Drawing.Size(124, 22);
			this.miModify_btnFormat.Text = "Modify...";
			this.miModify_btnFormat.Click += new System.EventHandler(this.Click_miModify_btnFormat);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(121, 6);
			// 
			// miHide_btnText
			// 
			this.miHide_btnText.Name = "miHide_btnText";
			this.miHide_btnText.Size = new System.Drawing.Size(124, 22);
			this.miHide_btnText.Text = "Hide";
			this.miHide_btnText.Click += new System.EventHandler(this.Click_miHide_btnFormat);
			// 
			// menuOnBtnSwap
			// 
			this.menuOnBtnSwap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miHide_btnDraw});
			this.menuOnBtnSwap.Name = "menuOnDrawBtn";
			this.menuOnBtnSwap.ShowImageMargin = false;
			this.menuOnBtnSwap.Size = new System.Drawing.Size(95, 26);
			// 
			// miHide_btnDraw
			// 
			this.miHide_btnDraw.Name = "miHide_btnDraw";
			this.miHide_btnDraw.Size = new System.Drawing.Size(94, 22);
			this.miHide_btnDraw.Text = "Hide";
			this.miHide_btnDraw.Click += new System.EventHandler(this.Click_miHide_btnSwap);
			// 
			// menuOnCheckBox
			// 
			this.menuOnCheckBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miModify_CheckBox,
				this.toolStripSeparator2,
				this.miHide_CheckBox});
			this.menuOnCheckBox.Name = "menuOnCheckBox";
			this.menuOnCheckBox.ShowImageMargin = false;
			this.menuOnCheckBox.Size = new System.Drawing.Size(125, 54);
			// 
			// miModify_CheckBox
			// 
			this.miModify_CheckBox.Name = "miModify_CheckBox";
			this.miModify_CheckBox.Size = new System.Drawing.Size(124, 22);
			this.miModify_CheckBox.Text = "Modify...";
			this.miModify_CheckBox.Click += new System.EventHandler(this.Click_miModify_CheckBox);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(121, 6);
			// 
			// miHide_CheckBox
			// 
			this.miHide_CheckBox.Name = "miHide_CheckBox";
			this.miHide_CheckBox.Size = new System.Drawing.Size(124, 22);
			this.miHide_CheckBox.Text = "Hide";
			this.miHide_CheckBox.Click += new System.EventHandler(this.Click_miHide_CheckBox);
			// 
			// menuOnNumeric
			// 
			this.menuOnNumeric.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miModify_Numeric,
				this.toolStripSeparator3,
				this.miHide_Numeric});
			this.menuOnNumeric.Name = "menuOnCheckBox";
			this.menuOnNumeric.ShowImageMargin = false;
			this.menuOnNumeric.Size = new System.Drawing.Size(125, 54);
			this.menuOnNumeric.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnNumeric);
			// 
			// miModify_Numeric
			// 
			this.miModify_Numeric.Name = "miModify_Numeric";
			this.miModify_Numeric.Size = new System.Drawing.Size(124, 22);
			this.miModify_Numeric.Text = "Modify...";
			this.miModify_Numeric.Click += new System.EventHandler(this.Click_miModify_Numeric);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(121, 6);
			// 
			// miHide_Numeric
			// 
			this.miHide_Numeric.Name = "miHide_Numeric";
			this.miHide_Numeric.Size = new System.Drawing.Size(124, 22);
			this.miHide_Numeric.Text = "Hide";
			this.miHide_Numeric.Click += new System.EventHandler(this.Click_miHide_Numeric);
			// 
			// menuOnGroupArbitrary
			// 
			this.menuOnGroupArbitrary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miModify_groupArbitrary,
				this.toolStripSeparator4,
				this.miFixUnfix_elements,
				this.miUnveil_elements,
				this.toolStripSeparator5,
				this.miDefaultView_group});
			this.menuOnGroupArbitrary.Name = "menuOnGroupArbitrary";
			this.menuOnGroupArbitrary.ShowImageMargin = false;
			this.menuOnGroupArbitrary.Size = new System.Drawing.Size(200, 104);
			this.menuOnGroupArbitrary.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnGroupArbitrary);
			// 
			// miModify_groupArbitrary
			// 
			this.miModify_groupArbitrary.Name = "miModify_groupArbitrary";
			this.miModify_groupArbitrary.Size = new System.Drawing.Size(199, 22);
			this.miModify_groupArbitrary.Text = "Modify...";
			this.miModify_groupArbitrary.Click += new System.EventHandler(this.Click_miModify_groupArbitrary);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(196, 6);
			// 
			// miFixUnfix_elements
			// 
			this.miFixUnfix_elements.Name = "miFixUnfix_elements";
			this.miFixUnfix_elements.Size = new System.Drawing.Size(199, 22);
			this.miFixUnfix_elements.Text = "Fix/unfix elements";
			this.miFixUnfix_elements.Click += new System.EventHandler(this.Click_miFixUnfix_elements);
			// 
			// miUnveil_elements
			// 
			this.miUnveil_elements.Name = "miUnveil_elements";
			this.miUnveil_elements.Size = new System.Drawing.Size(199, 22);
			this.miUnveil_elements.Text = "Unveil elements";
			this.miUnveil_elements.Click += new System.EventHandler(this.Click_miUnveil_elements);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(196, 6);
			// 
			// miDefaultView_group
			// 
			this.miDefaultView_group.Name = "miDefaultView_group";
			this.miDefaultView_group.Size = new System.Drawing.Size(199, 22);
			this.miDefaultView_group.Text = "Default view (group)";
			this.miDefaultView_group.Click += new System.EventHandler(this.Click_miDefaultView_group);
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
			// menuOnComment
			// 
			this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miFont_Cmnt,
				this.miColor_Cmnt});
			this.menuOnComment.Name = "menuOnCmnt";
			this.menuOnComment.ShowImageMargin = false;
			this.menuOnComment.Size = new System.Drawing.Size(128, 70);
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
			// Form_Tuning_ScaleNumbersVer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(719, 632);
			this.Controls.Add(this.textStep);
			this.Controls.Add(this.textRB);
			this.Controls.Add(this.textLT);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Tuning_ScaleNumbersVer";
			this.ShowIcon = false;
			this.Text = "Vertical scale";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.menuOnControl.ResumeLayout(false);
			this.menuOnBtnFormat.ResumeLayout(false);
			this.menuOnBtnSwap.ResumeLayout(false);
			this.menuOnCheckBox.ResumeLayout(false);
			this.menuOnNumeric.ResumeLayout(false);
			this.menuOnGroupArbitrary.ResumeLayout(false);
			this.menuOnEmpty.ResumeLayout(false);
			this.menuOnInfo.ResumeLayout(false);
			this.menuOnComment.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	

		#region		" Описывает событие Changed "
			/// <summary>
			/// Backing delegate of the Changed event; UpdateSourceForm invokes it.
			/// </summary>
			EventHandler z;
			/// <summary>
			/// Raised after every change written into scaleSrc so that the owner of the scale can
			/// redraw it.
			/// </summary>
			public event EventHandler Changed
			{
			add { z += value; }
			remove { z -= value; }
			}
		#endregion
		#region поля

		/// <summary>
		/// Written as the first registry string; RestoreFromRegistry accepts stored data only when
		/// it equals this value.
		/// </summary>
		int m_version = 801;

		/// <summary>
		/// halfline is passed to TextPositioning and also sets the sample's offset from the groups
		/// (two halflines, 100 px); fLogoSide is the side of the square logo button in the
		/// bottom-left corner.
		/// </summary>
		float halfline = 50, fLogoSide = 20;

		#region общий текст
		/// <summary>
		/// Text shown in the resizable information panel at the bottom of the default layout.
		/// </summary>
		String txtInfo =
			"Scale consists of six different parts;" + "\n" +
			"at any moment at least one of them is visible.  " + "\n" +
			"Their appearance is regulated by six check boxes." + "\n" +
			"Movement and rotation of SAMPLE causes" + "\n" +
			"the identical move of all values along scale." + "\n" +
			"Lining (and rotation center) is marked in red;" + "\n" +
			"click any violet spot to change this center." + "\n" +
			"Menu can be called on many elements and" + "\n" +
			"at empty places inside and outside groups.";
		#endregion

		/// <summary>
		/// Side of every square drawing button and the height of the Format button.
		/// </summary>
		int nBtnSize = 30;
		/// <summary>
		/// Upper cap for the maximum of the subtick length numeric, applied in
		/// SubticksRegulationByTicks.
		/// </summary>
		int nMaxAllowedSubticks = 16;
		#endregion	// поля

		/// <summary>
		/// Brush and pens shared by DrawSwapValuesTB_onBtn and DrawFlipTicks_Hor_onBtn for the
		/// pictures on the buttons.
		/// </summary>
		SolidBrush brushOnBtns = new SolidBrush(SystemColors.MenuHighlight);
		Pen penOnBtns_2 = new Pen(SystemColors.MenuHighlight, 2);
		Pen penOnBtns_1 = new Pen(SystemColors.MenuHighlight);


		#region данные - координаты мыши
		Point ptMouseInit;
		#endregion

		#region скаляр и его содержимое
		/// <summary>
		/// The scale being tuned; handlers write into it directly and then call UpdateSourceForm.
		/// </summary>
		Scale_Numbers scaleSrc;
		#endregion

		Mover mover;	// подвижки "за кулисами"


		#region обработка событий

		/// <summary>
		/// Stays false until OnLoad finishes, so that OnClientSizeChanged does not touch btnLogo
		/// before it exists and RenewMover does not invalidate during setup.
		/// </summary>
		bool bAfterInit = false;
		/// <summary>
		/// Set only when every element was rebuilt from the registry; any missing piece leaves it
		/// false.
		/// </summary>
		bool bRestored;
		#region OnLoad
		/// <summary>
		/// Order matters: elements must exist before the mover is filled, and the mover must be
		/// filled before values are shown and bAfterInit is set.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			// A failed or partial restore returns early with bRestored false; DefaultView then
			// recreates every element, replacing whatever the restore had assigned.
			RestoreFromRegistry ();
			if (!bRestored)
			{ DefaultView (); }

			#region Кнопка лого

			// The logo is not stored in the registry, so it is created on every load at the
			// bottom-left corner; with a client height of 632 its top is 632 - 21 = 611.
			btnLogo = new Button_Drawing(
				this, 
				mover,
				new RectangleF (
					x: 1, 
					y: ClientSize.Height - (fLogoSide + 1), 
					width: fLogoSide, 
					height: fLogoSide), 
				Auxi_Drawing.Draw_Logo
			);

			btnLogo.Resizing = Resizing.None;
			btnLogo.Movable = false;
			#endregion


			#region обратная связь для вызывающей формы:
			// Registers this form with the scale; OnFormClosing sets it back to null.
			scaleSrc.VerParamsForm = this;
			#endregion

			// Three quarters of the primary monitor size is passed along with the mouse point, for
			// example 1440 and 810 on a 1920×1080 screen (integer arithmetic).
			Location = Auxi_Common.FormPosition(
				this,
				ptMouseInit,
				SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
				SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 
				0);


			#region пересоставление mover:
			// Called while bAfterInit is still false, so RenewMover skips its Invalidate here.
			RenewMover();
			#endregion

			// Loads the scale's current values into the elements, whichever path created them.
			UpdateViewByScale();

			bAfterInit = true;
		}
		#endregion

		/// <summary>
		/// Child tuning forms are closed before detaching from the scale and saving the layout.
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{	
			// Close other TuningForms
			CloseTuningForms();

			// cancellation is important for case of very quick reentry into this tuning form
			scaleSrc.VerParamsForm = null;

			// Saves only the layout of the elements, not the scale values.
			SaveIntoRegistry();
		}


		#region OnClientSizeChanged
		/// <summary>
		/// Keeps the logo pinned to the bottom-left corner while the form is resized.
		/// </summary>
		private void OnClientSizeChanged(object sender, EventArgs e)
		{
			if (bAfterInit)
			{
				btnLogo.Location = new PointF (
					x: 1, 
					y: ClientSize.Height - (fLogoSide + 1));

				Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// Создаёт шрифты для различных уровней
		/// </summary>
		#region void FontTitleDefault()
		private void FontTitleDefault()
		{
			// Builds the two title fonts from fntSelected: inner titles at 1.1 times bold, outer
			// titles at 1.15 times bold italic (10 pt gives 11 and 11.5 pt); call it again
			// whenever fntSelected changes.
			fntInnerTitle = new Font(
				fntSelected.FontFamily,
				fntSelected.SizeInPoints * 1.1f,
				FontStyle.Bold);

			fntTitleDefault = new Font(
				fntSelected.FontFamily,
				fntSelected.SizeInPoints * 1.15f,
				FontStyle.Bold | FontStyle.Italic);
		}
		#endregion	// void FontTitleDefault()


		/// <summary>
		/// показывает на элементах формы текущие параметры шкалы
		/// </summary>
		#region private void UpdateViewByScale()
		private void UpdateViewByScale()
		{
			// Числовые значения
			ShowPhysParams();

			// Способ задания внутренних значений
			groupRadios.SelectButton(scaleSrc.GridOrigin == GridOrigin.ByStep ? 0 : 1);
			// Radio index 0 means GridOrigin.ByStep and index 1 any other origin; the enable state
			// of the step box and the count numeric follows the selection.
			EnableStatus_byGridOrigin ();

			// Включённость/выключенность
			checkShow_TopValue.Checked = scaleSrc.ShowNumLT;
			// The three number checkers mirror the scale's show flags.
			checkShow_InnerValues.Checked = scaleSrc.ShowNumInner;
			checkShow_BtmValue.Checked = scaleSrc.ShowNumRB;

			// Line checkers have to be filled before the enable-status calls below, which read
			// their Checked states.
			FillGroupLines();
			EnableStatus_btnClr_Lines();
			EnableStatus_btnFlipTicks();


			// Runs after all six checkers are set, because it counts how many are on.
			EnableStatus_SixCheckers();
			// Can only disable elements; none of them is re-enabled here.
			ViewByImmutableParams();


			// Moves the sample's anchor and angle to the scale's current text placement.
			positioningSample.UpdateView(
				scaleSrc.AngleToTextBasis, scaleSrc.DistanceToTextBasis, scaleSrc.TextsBasis,
				scaleSrc.TextsAngle);
		}
		#endregion	// void UpdateViewByScale()


		#region view admin PRIVATE

		/// <summary>
		/// действия при первичном показе или восстановлении начального вида
		/// </summary>
		#region private void DefaultView
		private void DefaultView()
		{
			// A restore that fails to rebuild the stored font can leave fntSelected null, so it
			// falls back to the form font.
			if (fntSelected == null)
			{ fntSelected = this.Font; }

			// Spacing values are derived from the form and the selected font, so the layout scales
			// with the font.
			Spaces spcs = new Spaces(this, fntSelected);


			#region Левая панелька - значения насечек
			float fLeft = spcs.FormSideSpace;

			// The Values group is built first at a provisional point and then moved so that its
			// title sticks out below the top margin.
			DefaultView_groupValues(new PointF (fLeft, 30));
			groupValues.Location = new PointF(
				fLeft,
				spcs.FormTopSpace + groupValues.TitleProminence);

			#endregion



			#region Правая панелька - параметры линии, её штрихов и количество подынтервалов

			#region координаты панельки
			// The Lines group sits one frame gap to the right of the Values group, aligned with
			// its frame top.
			DefaultView_groupLines(new PointF (
				groupValues.Right + spcs.Hor_betweenFrames, 
				groupValues.FrameArea.Top));
		
			#endregion
			#endregion


			#region SAMPLE для motion
			// The sample is placed right of the Values group and below the Lines group, two
			// halflines (100 px) away from each.
			PointF ptSample = new PointF(
				groupValues.Right + halfline * 2,
				groupLines.Bottom + halfline * 2);

			// Starts with the scale's current angle, distance, basis and text angle, so the sample
			// reflects the scale at once.
			positioningSample = new TextPositioning(
				this,
				mover,
				ptSample,
				scaleSrc.LineDirection,
				halfline, 
				Color.Black,
				scaleSrc.AngleToTextBasis,
				scaleSrc.DistanceToTextBasis,
				scaleSrc.TextsBasis,
				"SAMPLE",
				m_fntSample,
				scaleSrc.TextsAngle,
				ForeColor);

			#endregion positioningSample


			#region Информационное окно снизу

			// The info panel goes below whichever is lower, the Values group or the sample, and
			// the client size is then fitted around all elements.
			info = new Info_Resizable(
				this,
				mover,
				new PointF (40, Math.Max(groupValues.Bottom,
					positioningSample.RectAround.Bottom) + spcs.Ver_betweenFrames),
				txtInfo,
				fntSelected,
				ForeColor,
				Color.LightYellow);

			#endregion

			// определить размеры формы по размерам элементов
			ClientSize = Size.Round (new SizeF (
				width: Math.Max(Math.Max(
					groupLines.Right, info.Right), 
					positioningSample.RectAround.Right) + spcs.FormSideSpace,
				height: info.Bottom + spcs.FormBtmSpace));
		}
		#endregion	// private void DefaultView



		#region DefaultView_groupValues
		/// <summary>
		/// The three inner groups are built first, stacked vertically, then the buttons to their
		/// right; the outer group is created last because its area delegate reads all of them.
		/// </summary>
		private void DefaultView_groupValues(PointF ptLT)
		{
			Spaces spcs = new Spaces(this, fntSelected);

			#region elements of group 'groupValues'
			#region внутренняя секция Top
			// Inner groups are indented 20 px from the outer group's corner.
			float xLeft = ptLT.X + 20;

			DefaultView_groupTopValue(new PointF (x: xLeft, y: ptLT.Y + 20));

			// Vertical gap between stacked inner groups includes the title prominence so that each
			// title clears the frame above it.
			float betweenGroups =
				spcs.VerMin +
				groupTopValue.TitleProminence;
			#endregion	

			DefaultView_groupInnerValues(new PointF(xLeft, groupTopValue.Bottom + betweenGroups));

			DefaultView_groupBtmValue(new PointF (xLeft, groupInnerValues.Bottom + betweenGroups));
			#endregion


			// The three square buttons share the top of the Top group's frame and stand in one row
			// spaced by the minimal horizontal gap.
			float top = groupTopValue.FrameArea.Top;

			// Swap button for the two end values; its picture is drawn by DrawSwapValuesTB_onBtn.
			btnSwapValues_TopBtm = new Button_Drawing(
				this,
				mover,
				new RectangleF(
					x: groupTopValue.Right + 30, 
					y: top,
					width: nBtnSize, 
					height: nBtnSize),
				new Delegate_DrawInRect (DrawSwapValuesTB_onBtn)
			);
			btnSwapValues_TopBtm.Resizing = Resizing.None;

			btnClr_Values = new Button_Drawing(
				this,
				mover,
				new RectangleF(
					x: btnSwapValues_TopBtm.Right + spcs.HorMin,
					y: top,
					width: nBtnSize,
					height: nBtnSize),
				new Delegate_DrawInRect (Auxi_Drawing.ButtonTop_Rainbow)
			);
			btnClr_Values.Resizing = Resizing.None;


			btnFont_Vaues = new Button_Drawing(
				this,
				mover,
				new RectangleF(
					x: btnClr_Values.Right + spcs.HorMin,
					y: top,
					width: nBtnSize, 
					height: nBtnSize),
				new Delegate_DrawInRect (Auxi_Drawing.ButtonTop_Letters)
			);
			btnFont_Vaues.Resizing = Resizing.None;


			// The Format button is 100 px wide and lies below the swap button, left-aligned with
			// it.
			btnFormat = new Button_Text(
				this, 
				mover,
				new RectangleF (
					x: btnSwapValues_TopBtm.Left, 
					y: btnSwapValues_TopBtm.Bottom + spcs.Ver_betweenFrames,
					width: 100, height: nBtnSize),
				"Format",
				fntSelected
			);


			#region группa точек и значений на шкале
			// общая группа для трёх групп значений и кнопок
			GroupParameters grpPrms = new GroupParameters (
				this,
				fntTitleDefault);
			grpPrms.TitleAlignmentCoef = .5;

			// Created after all members because ElemsArea_groupValues unions their areas.
			groupValues = new Group_ArbitraryElements(
				this,
				mover,
				ptLT,
				grpPrms,
				"Values",
				new Delegate_Bounds (ElemsArea_groupValues),
				new Delegate_Draw (DrawElems_groupValues),
				new Delegate_Move (SynchroMove_groupValues),
				new Delegate_IntoMover (IntoMover_groupValues));
			#endregion
		}
		#endregion	// DefaultView_groupValues




		#region DefaultView_groupTopValue
		/// <summary>
		/// Layout: the Show checker, the textLT box below it starting at the checker's right edge,
		/// then the Adjust to grid checker; the group is made last.
		/// </summary>
		private void DefaultView_groupTopValue(PointF ptLT)
		{
			Spaces spcs = new Spaces(this, fntSelected);

			// Первый Checker
			checkShow_TopValue = new CheckBox_GR(
				this, 
				mover, 
				new PointF (ptLT.X + 10, ptLT.Y + 10),
				"Show",
				fntSelected);

			// Координата x после первого Checker'а
			float x_AfterChecker = checkShow_TopValue.MainElementArea.Right;
			// Текст значения под первым Checker'ом
			textLT.Font = fntSelected;
			// The box is reset to the default size captured in the constructor, so a reset
			// discards any user resizing.
			textLT.Bounds = new Rectangle(
				Point.Round(new PointF(
					x_AfterChecker,
					checkShow_TopValue.Bottom + spcs.VerMin)),
				sizeValueLT_default);

			// Wraps the real TextBox so the mover can drag it and resize it horizontally only.
			scTopValue = new Control_Solitary(
				this,
				mover,
				textLT,
				Resizing.WE);

			// Второй Checker
			checkAdjustToGrid_TopValue = new CheckBox_GR(
				this,
				mover,
				new PointF (
					x_AfterChecker,
					scTopValue.Bottom + spcs.VerMin + checkShow_TopValue.Prominence),
				"Adjust to grid",
				fntSelected);


			#region группа элементов, задающих самую верхнюю насечку
			groupTopValue = new Group_ArbitraryElements(
				this,
				mover,
				ptLT,
				new GroupParameters (this, fntInnerTitle),
				"Top",
				new Delegate_Bounds (ElemsArea_groupTopValue),
				new Delegate_Draw (DrawElems_groupTopValue),
				new Delegate_Move (SynchroMove_groupTopValue),
				new Delegate_IntoMover (IntoMover_groupTopValue));
			#endregion
		}
		#endregion	// DefaultView_groupTopValue



		#region DefaultView_groupInnerValues
		/// <summary>
		/// Layout: the Show checker, a framed pair of radio buttons, the step text box right of the
		/// radios, and the line-count numeric below the box.
		/// </summary>
		private void DefaultView_groupInnerValues(PointF ptLT)
		{
			Spaces spcs = new Spaces(this, fntSelected);

			// Первый Checker
			checkShow_InnerValues = new CheckBox_GR(
				this, 
				mover, 
				new PointF(ptLT.X + 10, ptLT.Y + 10),
				"Show",
				fntSelected);



			RadioButton_GR rbStep = new RadioButton_GR(
				this,
				mover,
				new PointF(
					100, 
					100),
				"Set by step",
				fntSelected);

			// The second radio sits one button height plus minimal spacing below the first radio's
			// center line.
			RadioButton_GR rbNumber = new RadioButton_GR(
				this,
				mover,
				new PointF(
					100,
					rbStep.CircleCenter.Y + spcs.VerMin + rbStep.Height),
				"Set by number",
				fntSelected);

			
			// список из этих двух
			List<RadioButton_GR> radioButtons = new List<RadioButton_GR>();
			// List order sets the indices: 0 is "Set by step", 1 is "Set by number";
			// UpdateViewByScale and OnMouseUp rely on this mapping.
			radioButtons.Add(rbStep);
			radioButtons.Add(rbNumber);
		

			// рамка группы радиокнопок
			Pen m_pen = new Pen(Color.DarkGray);
			m_pen.DashStyle = DashStyle.DashDot;

			GroupGeneralParams f_CGrp = new GroupGeneralParams (this);
			f_CGrp.FramePen = m_pen;
			f_CGrp.FrameSpaces = GroupGeneralParams.MinimumFrameSpaces;
			// Dash-dot frame with minimal spacing around the radios; the last argument selects
			// button 0 at first.
			groupRadios = new Group_RadioButtons(
				this,
				mover,
				new PointF(
					checkShow_InnerValues.MainElementArea.Right, 
					checkShow_InnerValues.Bottom + spcs.VerMin),
				f_CGrp,
				null,
				radioButtons,
				0);


			textStep.Font = fntSelected;
			// The step box is placed right of the radio frame, top-aligned with it.
			textStep.Bounds = new Rectangle(
				Point.Round(new PointF(
					groupRadios.Right + spcs.HorMin, 
					groupRadios.Top)),
				sizeStep_default);

			scGridStep = new Control_Solitary(
				this,
				mover,
				textStep,
				Resizing.WE);


			// Line-count numeric from 2 to 20 starting at 5, placed 8 px in from the step box's
			// left edge.
			numInnerValues = new NumericUpDown_GR(
				this,
				mover,
				new RectangleF(
					x: textStep.Left + 8,
					y: textStep.Bottom + spcs.VerMin, 
					width: 50, 
					height: 20),
				fntSelected,
				2, 20,
				5,
				1);
			numInnerValues.SliderShape = NumericSliderShape.Strip;
			numInnerValues.SliderColor = Color.Lime;


			#region группа элементов, задающих внутренние насечки
			groupInnerValues = new Group_ArbitraryElements(
				this,
				mover,
				ptLT, 
				new GroupParameters (this, fntInnerTitle),
				"Inner",
				new Delegate_Bounds (ElemsArea_groupInnerValues),
				new Delegate_Draw (DrawElems_groupInnerValues),
				new Delegate_Move (SynchroMove_groupInnerValues),
				new Delegate_IntoMover (IntoMover_groupInnerValues));
			#endregion
		}
		#endregion	// DefaultView_groupInnerValues



		#region DefaultView_groupBtmValue
		/// <summary>
		/// Mirrors DefaultView_groupTopValue for the bottom end, using textRB and its own checkers.
		/// </summary>
		private void DefaultView_groupBtmValue(PointF ptLT)
		{
			Spaces spcs = new Spaces(this, fntSelected);

			// Первый Checker
			checkShow_BtmValue = new CheckBox_GR(
				this,
				mover,
				new PointF (ptLT.X + 10, ptLT.Y + 10),
				"Show",
				fntSelected);

			// Координата x после первого Checker'а
			float x_AfterChecker = checkShow_BtmValue.MainElementArea.Right;
			// Текст значения под первым Checker'ом
			textRB.Font = fntSelected;
			textRB.Bounds = new Rectangle(
				Point.Round(new PointF(
					x_AfterChecker,
					checkShow_BtmValue.Bottom + spcs.VerMin)),
				sizeValueRB_default);

			scBtmValue = new Control_Solitary(
				this,
				mover,
				textRB,
				Resizing.WE);

			// Второй Checker
			checkAdjustToGrid_BtmValue = new CheckBox_GR(
				this,
				mover,
				new PointF (
					x_AfterChecker,
					scBtmValue.Bottom + spcs.VerMin + checkShow_BtmValue.Prominence),
				"Adjust to grid",
				fntSelected);

	
			#region группа элементов, задающих самую нижнюю насечку
			groupBtmValue = new Group_ArbitraryElements(
				this,
				mover,
				ptLT,
				new GroupParameters (this, fntInnerTitle),
				"Bottom",
				new Delegate_Bounds (ElemsArea_groupBtmValue),
				new Delegate_Draw (DrawElems_groupBtmValue),
				new Delegate_Move (SynchroMove_groupBtmValue),
				new Delegate_IntoMover (IntoMover_groupBtmValue));
			#endregion
		}
		#endregion	// DefaultView_groupBtmValue



		#region DefaultView_groupLines
		/// <summary>
		/// Three checkers stacked at one step, the color and flip buttons in a column right of the
		/// widest checker plus one button width, and three numerics below both columns.
		/// </summary>
		private void DefaultView_groupLines(PointF ptLT)
		{
			Spaces spcs = new Spaces(this, fntSelected);

			#region общая линия
			float xLeft = ptLT.X + 20;
			// Панелька с линией
			checkMainLine = new CheckBox_GR(
				this,
				mover,
				new PointF (xLeft, ptLT.Y + 20),
				"Main line",
				fntSelected);

			// Each checker is placed one checker height plus minimal spacing below the previous
			// one.
			float baseLine_TO_next = checkMainLine.Height + spcs.VerMin;

			checkInnerTicks = new CheckBox_GR(
				this,
				mover,
				new PointF (xLeft, checkMainLine.Location.Y + baseLine_TO_next),
				"Inner ticks",
				fntSelected);

			checkEndTicks = new CheckBox_GR(
				this,
				mover,
				new PointF (xLeft, checkInnerTicks.Location.Y + baseLine_TO_next),
				"End ticks",
				fntSelected);

			float xToButtons = Math.Max(Math.Max(
				checkMainLine.Right, checkInnerTicks.Right), checkEndTicks.Right) +
				1.0f * nBtnSize;

			btnClr_Lines = new Button_Drawing(
				this,
				mover,
				new RectangleF(
					x: xToButtons,
					y: checkMainLine.Top,
					width: nBtnSize, 
					height: nBtnSize),
				new Delegate_DrawInRect (Auxi_Drawing.ButtonTop_Rainbow)
			);
			btnClr_Lines.Resizing = Resizing.None;

			btnFlipTicks_Hor = new Button_Drawing(
				this,
				mover,
				new RectangleF(
					x: xToButtons,
					y: btnClr_Lines.Bottom + spcs.VerMin,
					width: nBtnSize, 
					height: nBtnSize),
				new Delegate_DrawInRect (DrawFlipTicks_Hor_onBtn)
			);
			btnFlipTicks_Hor.Resizing = Resizing.None;

			#endregion	// общая линия

			float numElemsWidth = 50;

			// Tick length numeric starts at 10 within the scale's allowed tick length range.
			numLength_Ticks = new NumericUpDown_GR(
				this,
				mover,
				new RectangleF(
					x: xLeft,
					y: Math.Max(checkEndTicks.Bottom, btnFlipTicks_Hor.Bottom) + spcs.Ver_betweenFrames,
					width: numElemsWidth, 
					height: 20),
				fntSelected,
				Scale_Numbers.MinTicksLength, Scale_Numbers.MaxTicksLength,
				10,
				1,
				"Length (ticks)");
			numLength_Ticks.SliderColor = Color.LightCyan;
			numLength_Ticks.Comment.Rotatable = false;

		
			// The subtick maximum starts one below the tick maximum and the value at half the tick
			// value (10 / 2 = 5).
			numLength_Subticks = new NumericUpDown_GR(
				this,
				mover,
				new RectangleF(
					x: xLeft,
					y: numLength_Ticks.Bottom + spcs.VerMin,
					width: numElemsWidth, 
					height: 20),
				fntSelected,
				Scale_Numbers.MinSubTicksLength, numLength_Ticks.Maximum - 1,
				numLength_Ticks.Value / 2,
				1,
				"Length (subticks)");
			numLength_Subticks.SliderColor = Color.LightPink;
			numLength_Subticks.Comment.Rotatable = false;

			// Tightens the subtick limits to the current tick length: with ticks at 10 the maximum
			// becomes min(9, 16) = 9 and the value stays 5.
			SubticksRegulationByTicks();


			numSubIntervals = new NumericUpDown_GR(
				this,
				mover,
				new RectangleF(
					x: xLeft,
					y: numLength_Subticks.Bottom + spcs.VerMin,
					width: numElemsWidth, 
					height: 20),
				fntSelected,
				Scale_Numbers.MinSubIntervals, Scale_Numbers.MaxSubIntervals,
				2,
				1,
				"Subintervals");
			numSubIntervals.SliderColor = Color.LightBlue;
			numSubIntervals.Comment.Rotatable = false;


			#region группа элементов, отвечающих за линию и насечки
			GroupParameters grpPrms = new GroupParameters (
				this,
				fntTitleDefault);
			grpPrms.TitleAlignmentCoef = .5;

			groupLines = new Group_ArbitraryElements(
				this,
				mover,
				ptLT,
				grpPrms,
				"Lines",
				new Delegate_Bounds (ElemsArea_groupLines),
				new Delegate_Draw (DrawElems_groupLines),
				new Delegate_Move (SynchroMove_groupLines),
				new Delegate_IntoMover (IntoMover_groupLines));
			#endregion
		}
		#endregion	// DefaultView_groupLines


		#region методы для группы элементов 'groupTopValue'
		/// <summary>
		/// The text box area is always included; checkers count only while visible, so hiding one
		/// shrinks the frame.
		/// </summary>
		private RectangleF ElemsArea_groupTopValue()
		{
			// Первый элемент
			RectangleF rectsUnion = (RectangleF)(scTopValue.RectAround);

			// Остальные, целиком, вместе или по отдельности
			if (checkShow_TopValue.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, checkShow_TopValue.RectAround); }
			if (checkAdjustToGrid_TopValue.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, checkAdjustToGrid_TopValue.RectAround); }

			return rectsUnion;
		}

		/// <summary>
		/// The text box is a child control that paints itself, so only the checkers are drawn here.
		/// </summary>
		private void DrawElems_groupTopValue(System.Drawing.Graphics grfx)
		{
			checkShow_TopValue.Draw(grfx);
			checkAdjustToGrid_TopValue.Draw(grfx);
		}

		/// <summary>
		/// All members move, hidden ones too, so a later unveil shows them in the right place
		/// relative to the group.
		/// </summary>
		private void SynchroMove_groupTopValue(int dx, int dy)
		{
			checkShow_TopValue.Move(dx, dy);
			scTopValue.Move(dx, dy);
			checkAdjustToGrid_TopValue.Move(dx, dy);
		}

		/// <summary>
		/// Only visible checkers are registered, so hidden ones cannot be caught by the mouse; the
		/// text box is always registered.
		/// </summary>
		private void IntoMover_groupTopValue(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupTopValue);
			if (checkShow_TopValue.Visible) 
			{ checkShow_TopValue.IntoMover (mv, iPos); }
			if (checkAdjustToGrid_TopValue.Visible) 
			{ checkAdjustToGrid_TopValue.IntoMover (mv, iPos); }
			scTopValue.IntoMover(mv, iPos);
		}
		#endregion	// методы для группы элементов 'groupTopValue'

		#region методы для группы элементов 'groupInnerValues'
		/// <summary>
		/// The radio group, step box and count numeric are always included; only the Show checker
		/// depends on visibility.
		/// </summary>
		private RectangleF ElemsArea_groupInnerValues()
		{
			// Первый элемент
			RectangleF rectsUnion = RectangleF.Union(RectangleF.Union(
				groupRadios.RectAround,
				(RectangleF)(scGridStep.RectAround)),
				numInnerValues.RectAround);

			// Остальные, целиком, вместе или по отдельности
			if (checkShow_InnerValues.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, checkShow_InnerValues.RectAround); }

			return rectsUnion;
		}

		private void DrawElems_groupInnerValues(System.Drawing.Graphics grfx)
		{
			checkShow_InnerValues.Draw(grfx);
			groupRadios.Draw(grfx);
			numInnerValues.Draw(grfx);
		}

		private void SynchroMove_groupInnerValues(int dx, int dy)
		{
			checkShow_InnerValues.Move(dx, dy);
			groupRadios.Move (dx, dy);
			numInnerValues.Move(dx, dy);
			scGridStep.Move(dx, dy);
		}

		/// <summary>
		/// numInnerValues is registered without a visibility check, which fits with the Hide item
		/// being disabled for it.
		/// </summary>
		private void IntoMover_groupInnerValues(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupInnerValues);
			if (checkShow_InnerValues.Visible)
			{ checkShow_InnerValues.IntoMover (mv, iPos); }
			groupRadios.IntoMover(mv, iPos);
			numInnerValues.IntoMover(mv, iPos);
			scGridStep.IntoMover(mv, iPos);
		}
		#endregion	// методы для группы элементов 'groupInnerValues'

		#region методы для группы элементов 'groupBtmValue'
		/// <summary>
		/// Same rules as the Top group, applied to the bottom end elements.
		/// </summary>
		private RectangleF ElemsArea_groupBtmValue()
		{
			// Первый элемент
			RectangleF rectsUnion = (RectangleF)(scBtmValue.RectAround);

			// Остальные, целиком, вместе или по отдельности
			if (checkShow_BtmValue.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, checkShow_BtmValue.RectAround); }
			if (checkAdjustToGrid_BtmValue.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, checkAdjustToGrid_BtmValue.RectAround); }

			return rectsUnion;
		}

		private void DrawElems_groupBtmValue(System.Drawing.Graphics grfx)
		{
			checkShow_BtmValue.Draw(grfx);
			checkAdjustToGrid_BtmValue.Draw(grfx);
		}

		private void SynchroMove_groupBtmValue(int dx, int dy)
		{
			checkShow_BtmValue.Move(dx, dy);
			scBtmValue.Move(dx, dy);
			checkAdjustToGrid_BtmValue.Move(dx, dy);
		}

		private void IntoMover_groupBtmValue(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupBtmValue);
			if (checkShow_BtmValue.Visible) 
			{ checkShow_BtmValue.IntoMover (mv, iPos); }
			if (checkAdjustToGrid_BtmValue.Visible) 
			{ checkAdjustToGrid_BtmValue.IntoMover (mv, iPos); }
			scBtmValue.IntoMover(mv, iPos);
		}
		#endregion	// методы для группы элементов 'groupBtmValue'

		#region методы для группы элементов 'groupValues'
		/// <summary>
		/// Draws an upward triangle in the top third and a downward one in the bottom third, joined
		/// by a 3 px bar; for a 30×30 rectangle at the origin, top 2, mid_1 10, mid_2 20, bottom
		/// 28, left 7.5, center 15, right 22.5.
		/// </summary>
		public void DrawSwapValuesTB_onBtn(Graphics grfx, RectangleF rc)
		{
			float top = rc.Top + 2;
			float mid_1 = rc.Top + rc.Height / 3;
			float mid_2 = rc.Bottom - rc.Height / 3;
			float bottom = rc.Bottom - 2;

			float left = rc.Left + rc.Width / 4;
			float hor_mid = (rc.Left + rc.Right) / 2;
			float right = rc.Right - rc.Width / 4;

			// верхний треугольник
			grfx.FillPolygon(
				brushOnBtns,
				new PointF[]
				{
					new PointF(hor_mid, top),
					new PointF(right, mid_1),
					new PointF(left, mid_1)
				});

			// нижний треугольник
			grfx.FillPolygon(
				brushOnBtns, 
				new PointF[]
				{
					new PointF(hor_mid, bottom),
					new PointF(left, mid_2),
					new PointF(right, mid_2)
				});


			// заполнить промежуточное пространство
			grfx.FillRectangle(brushOnBtns, RectangleF.FromLTRB(
				hor_mid -1, mid_1 - 1, hor_mid +2, mid_2 + 1));
		}


		/// <summary>
		/// The three inner groups and the color and font buttons are always included; the swap and
		/// Format buttons only while visible, since only they can be hidden.
		/// </summary>
		private RectangleF ElemsArea_groupValues()
		{
			// Первый элемент
			RectangleF rectsUnion = RectangleF.Union(RectangleF.Union(RectangleF.Union(RectangleF.Union(
				groupTopValue.RectAround,
				groupInnerValues.RectAround),
				groupBtmValue.RectAround),
				btnClr_Values.RectAround),
				btnFont_Vaues.RectAround);

			// Остальные, целиком, вместе или по отдельности
			if (btnSwapValues_TopBtm.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, btnSwapValues_TopBtm.RectAround); }
			if (btnFormat.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, btnFormat.RectAround); }

			return rectsUnion;
		}

		/// <summary>
		/// Buttons are drawn before the inner groups.
		/// </summary>
		private void DrawElems_groupValues(System.Drawing.Graphics grfx)
		{
			btnSwapValues_TopBtm.Draw(grfx);
			btnClr_Values.Draw(grfx);
			btnFont_Vaues.Draw(grfx);
			btnFormat.Draw(grfx);
			groupTopValue.Draw(grfx);
			groupInnerValues.Draw(grfx);
			groupBtmValue.Draw(grfx);
		}

		/// <summary>
		/// The outer group moves the inner groups as wholes; each inner group then moves its own
		/// members through its own delegate.
		/// </summary>
		private void SynchroMove_groupValues(int dx, int dy)
		{
			btnSwapValues_TopBtm.Move(dx, dy);
			btnClr_Values.Move(dx, dy);
			btnFont_Vaues.Move(dx, dy);
			btnFormat.Move(dx, dy);
			groupTopValue.Move(dx, dy);
			groupInnerValues.Move(dx, dy);
			groupBtmValue.Move(dx, dy);
		}

		/// <summary>
		/// The swap and Format buttons are left out of the mover while hidden.
		/// </summary>
		private void IntoMover_groupValues(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupValues);
			if (btnSwapValues_TopBtm.Visible) 
			{ btnSwapValues_TopBtm.IntoMover (mv, iPos); }
			btnClr_Values.IntoMover(mv, iPos);
			btnFont_Vaues.IntoMover(mv, iPos);
			if (btnFormat.Visible) { btnFormat.IntoMover (mv, iPos); }
			groupTopValue.IntoMover(mv, iPos);
			groupInnerValues.IntoMover(mv, iPos);
			groupBtmValue.IntoMover(mv, iPos);
		}
		#endregion	// методы для группы элементов 'groupValues'



		#region рисунок на кнопке переворота насечек
		/// <summary>
		/// Draws a horizontal double arrow at three quarters of the height and, above it, a
		/// vertical line with two short ticks to its left; for a 30 px tall rectangle at top 0, the
		/// arrow is at 22.5, the line runs from 3 to 17.5 and the ticks sit near 7.8 and 12.7.
		/// </summary>
		public void DrawFlipTicks_Hor_onBtn(Graphics grfx, RectangleF rc)
		{
			float mid = rc.Top + rc.Height * 3 / 4;

			float 
				mid1 = mid - 4,
				mid2 = mid + 4;
			float
				left = rc.Left + 4,
				left1 = left + 4;
			float
				right = rc.Right - 4,
				right1 = right - 4;


			// левый треугольник
			grfx.FillPolygon(
				brushOnBtns,
				new PointF[]
				{
					new PointF(left - 1, mid),
					new PointF(left1, mid1 - 1),
					new PointF(left1, mid2 + 1)
				});

			// правый треугольник
			grfx.FillPolygon(
				brushOnBtns,
				new PointF[]
				{
					new PointF(right, mid),
					new PointF(right1, mid2),
					new PointF(right1, mid1)
				});

			// горизонтальная линия
			grfx.DrawLine(penOnBtns_2, left1, mid, right1 + 1, mid);

			// вертикальная линия с насечками
			float 
				top = rc.Top + 3,
				bottom = mid - 5,
				hor_mid = (rc.Left + rc.Right) / 2;
			grfx.DrawLine(penOnBtns_2, hor_mid, top, hor_mid, bottom);

			float sink = top + (bottom - top) / 3;
			grfx.DrawLine(penOnBtns_1, hor_mid, sink, hor_mid - 5, sink);

			sink = bottom - (bottom - top) / 3;
			grfx.DrawLine(penOnBtns_1, hor_mid, sink, hor_mid - 5, sink);
		}


		#endregion	// рисунок на кнопке переворота насечек





		#region методы для группы элементов 'groupLines'
		/// <summary>
		/// Both buttons are always included; each checker and numeric counts only while visible.
		/// </summary>
		private RectangleF ElemsArea_groupLines()
		{
			// Первый элемент
			RectangleF rectsUnion = RectangleF.Union(
				btnClr_Lines.RectAround, btnFlipTicks_Hor.RectAround);

			// Остальные, целиком, вместе или по отдельности
			if (checkMainLine.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, checkMainLine.RectAround); }
			if (checkInnerTicks.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, checkInnerTicks.RectAround); }
			if (checkEndTicks.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, checkEndTicks.RectAround); }

			if (numLength_Ticks.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, numLength_Ticks.RectAround); }
			if (numLength_Subticks.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, numLength_Subticks.RectAround); }
			if (numSubIntervals.Visible)
			{ rectsUnion = RectangleF.Union(rectsUnion, numSubIntervals.RectAround); }
		
			return rectsUnion;
		}

		private void DrawElems_groupLines(System.Drawing.Graphics grfx)
		{
			checkMainLine.Draw(grfx);
			checkInnerTicks.Draw(grfx);
			checkEndTicks.Draw(grfx);
			numLength_Ticks.Draw(grfx);
			numLength_Subticks.Draw(grfx);
			numSubIntervals.Draw(grfx);
			btnClr_Lines.Draw(grfx);
			btnFlipTicks_Hor.Draw(grfx);
		}

		private void SynchroMove_groupLines(int dx, int dy)
		{
			checkMainLine.Move(dx, dy);
			checkInnerTicks.Move(dx, dy);
			checkEndTicks.Move(dx, dy);
			numLength_Ticks.Move(dx, dy);
			numLength_Subticks.Move(dx, dy);
			numSubIntervals.Move(dx, dy);
			btnClr_Lines.Move(dx, dy);
			btnFlipTicks_Hor.Move(dx, dy);
		}

		/// <summary>
		/// Hidden checkers and numerics are not registered; the two buttons always are.
		/// </summary>
		private void IntoMover_groupLines(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupLines);
			if (checkMainLine.Visible) { checkMainLine.IntoMover (mv, iPos); }
			if (checkInnerTicks.Visible) { checkInnerTicks.IntoMover (mv, iPos); }
			if (checkEndTicks.Visible) { checkEndTicks.IntoMover (mv, iPos); }
			if (numLength_Ticks.Visible) { numLength_Ticks.IntoMover (mv, iPos); }
			if (numLength_Subticks.Visible) { numLength_Subticks.IntoMover (mv, iPos); }
			if (numSubIntervals.Visible) { numSubIntervals.IntoMover (mv, iPos); }
			btnClr_Lines.IntoMover(mv, iPos);
			btnFlipTicks_Hor.IntoMover(mv, iPos);
		}
		#endregion	// методы для группы элементов 'groupLines'

		#region RenewMover
		/// <summary>
		/// Rebuilds the mover from scratch; it must run after any change of visibility, movability
		/// or element objects, because the IntoMover delegates decide registration from current
		/// state.
		/// </summary>
		void RenewMover()
		{
			// Составить мувер заново
			mover.Clear();

			// Every top-level element is inserted at position 0, each group passing the same index
			// on to its members.
			info.IntoMover(mover, 0);
			btnLogo.IntoMover(mover, 0);
			positioningSample.IntoMover(mover, 0);

			groupLines.IntoMover(mover, 0);
			groupValues.IntoMover(mover, 0);
		
			if (bAfterInit) { Invalidate(); }
		}
		#endregion	// RenewMover



		#region method OnPaint
		/// <summary>
		/// Only the graphical elements are drawn; the three text boxes are child controls painted
		/// by Windows.
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
			System.Drawing.Graphics grfx = e.Graphics;

			info.Draw(grfx);
			btnLogo.Draw(grfx);

			positioningSample.Draw(grfx);

			groupLines.Draw(grfx);
            groupValues.Draw(grfx);
        }
		#endregion


		/// <summary>
		/// Reads the scale's immutable flags bit by bit and disables the matching editors.
		/// </summary>
		void ViewByImmutableParams()
		{
			if ((scaleSrc.ImmutableParams & Immutable.ValueLT) != 0)
			{
				// запрещаем менять верхнее значение
				textLT.Enabled = false;
				checkAdjustToGrid_TopValue.Enabled = false;
			}
			if ((scaleSrc.ImmutableParams & Immutable.ValueRB) != 0)
			{
				// запрещаем менять нижнее значение
				textRB.Enabled = false;
				checkAdjustToGrid_BtmValue.Enabled = false;
			}
			if ((scaleSrc.ImmutableParams & Immutable.ValuesSwap) != 0)
			{
				// запрещаем менять значения местами
				btnSwapValues_TopBtm.Enabled = false;
			}
		}


		/// <summary>
		/// Copies line visibility, tick lengths and subinterval count from the scale into the Lines
		/// group.
		/// </summary>
		void FillGroupLines ()
		{
			checkMainLine.Checked = scaleSrc.ShowLine;
			checkInnerTicks.Checked = scaleSrc.ShowInnerTicks;
			checkEndTicks.Checked = scaleSrc.ShowEndTicks;

			numLength_Ticks.Value = scaleSrc.TicksLength;
			numLength_Subticks.Value = scaleSrc.SubTicksLength;
			numSubIntervals.Value = scaleSrc.SubIntervals;

			// Reapplies the subtick limits after the tick length is loaded; with ticks 6 and
			// subticks 8, the maximum becomes 5 and the value min(8, 5) = 5.
			SubticksRegulationByTicks();
		}


		/// <summary>
		/// показывает числовые значения шкалы и состояние выравнивания по сетке
		/// </summary>
		void ShowPhysParams()
		{
			// Values are read back from the scale and formatted with its current format, so this
			// also shows values the scale has adjusted itself.
			textLT.Text = scaleSrc.ValueLT.ToString(scaleSrc.ValuesFormat);
			textRB.Text = scaleSrc.ValueRB.ToString(scaleSrc.ValuesFormat);
			textStep.Text = scaleSrc.GridStep.ToString(scaleSrc.ValuesFormat);
			numInnerValues.Value = scaleSrc.MinGridLines;

			checkAdjustToGrid_TopValue.Checked = scaleSrc.AdjustLT;
			checkAdjustToGrid_BtmValue.Checked = scaleSrc.AdjustRB;
		}



		/// <summary>
		/// Only the editor matching the selected radio is enabled: the step box for index 0, the
		/// count numeric for index 1.
		/// </summary>
		void EnableStatus_byGridOrigin ()
		{
			textStep.Enabled = groupRadios.SelectedButton == 0;
			numInnerValues.Enabled = groupRadios.SelectedButton == 1;
		}


		void EnableStatus_btnClr_Lines ()
		{
			// The line color button is enabled while any of the line, inner ticks or end ticks is
			// shown.
			btnClr_Lines.Enabled = 
				checkMainLine.Checked || 
				checkInnerTicks.Checked || 
				checkEndTicks.Checked;
		}


		void EnableStatus_btnFlipTicks ()
		{
			// Flipping needs ticks, so the main line alone does not enable it.
			btnFlipTicks_Hor.Enabled = 
				checkInnerTicks.Checked ||
				checkEndTicks.Checked;
		}


		/// <summary>
		/// если включён только один из шести чекеров, его нельзя выключить,
		/// чтобы шкала не исчезла целиком
		/// </summary>
		void EnableStatus_SixCheckers ()
		{
			#region определяем количество включенных чекеров
			// Counts how many of the six parts are switched on.
			int nCheckersOnState = 0;
			
			if (checkShow_TopValue.Checked)
			{ nCheckersOnState++; }
			if (checkShow_InnerValues.Checked)
			{ nCheckersOnState++; }
			if (checkShow_BtmValue.Checked)
			{ nCheckersOnState++; }

			if (checkMainLine.Checked)
			{ nCheckersOnState++; }
			if (checkInnerTicks.Checked)
			{ nCheckersOnState++; }
			if (checkEndTicks.Checked)
			{ nCheckersOnState++; }
			#endregion

			// When exactly one part is on, its checker is disabled so the last visible part cannot
			// be switched off.
			if (nCheckersOnState == 1)
			{
				if (checkShow_TopValue.Checked)
				{ checkShow_TopValue.Enabled = false; }
				if (checkShow_InnerValues.Checked)
				{ checkShow_InnerValues.Enabled = false; }
				if (checkShow_BtmValue.Checked)
				{ checkShow_BtmValue.Enabled = false; }
				
				if (checkMainLine.Checked)
				{ checkMainLine.Enabled = false; }
				if (checkInnerTicks.Checked)
				{ checkInnerTicks.Enabled = false; }
				if (checkEndTicks.Checked)
				{ checkEndTicks.Enabled = false; }
			}
			else
			{
				// Otherwise all six are enabled, which frees a checker that was locked earlier.
				checkShow_TopValue.Enabled = true;
				checkShow_InnerValues.Enabled = true;
				checkShow_BtmValue.Enabled = true;

				checkMainLine.Enabled = true;
				checkInnerTicks.Enabled = true;
				checkEndTicks.Enabled = true;
			}
		}



		/// <summary>
		/// A subtick must be shorter than a tick: with ticks at 8 the subtick maximum becomes
		/// min(7, 16) = 7 and a value of 5 is kept.
		/// </summary>
		void SubticksRegulationByTicks ()
		{
			int maxSubticks = numLength_Ticks.Value - 1;

			numLength_Subticks.Maximum = Math.Min(
				maxSubticks, nMaxAllowedSubticks);

			numLength_Subticks.Value = Math.Min(
				numLength_Subticks.Value, maxSubticks);
		}
		#endregion
		#endregion обработка событий


		#region KeyPress
		/// <summary>
		/// Acts only on Enter; a new left value equal to the right value is refused with a message.
		/// </summary>
		private void KeyPress_textLT(object sender, KeyPressEventArgs e)
		{
			TextBox tb = (TextBox)sender;
        
			if (e.KeyChar == '\r')
			{
				double newValue;

				if(Auxi_Convert.GetDouble(
					 tb.Text, 
					 "Left value", 
					 out newValue, 
					 true))
				{
					if(newValue != scaleSrc.ValueRB)
					{
						scaleSrc.ValueLT = newValue;
						UpdateSourceForm ();
					}
					else
					{
						MessageBox.Show(
							"Values on two ends must be different", 
							"New range", 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Error);
					}
				}
				// The box is always rewritten from the scale, so rejected input is reverted and
				// accepted input reappears in the scale's format.
				tb.Text = scaleSrc.ValueLT.ToString(scaleSrc.ValuesFormat);
			}
		}

		/// <summary>
		/// Same handling as the top value, checked against the opposite end.
		/// </summary>
		private void KeyPress_textRB(object sender, KeyPressEventArgs e)
		{
			TextBox tb = (TextBox)sender;
        
			if (e.KeyChar == '\r')
			{
				double newValue;

				if(Auxi_Convert.GetDouble(
					tb.Text, 
					"Right value", 
					out newValue, 
					true))
				{
					if(newValue != scaleSrc.ValueLT)
					{
						scaleSrc.ValueRB = newValue;
						UpdateSourceForm ();
					}
					else
					{
						MessageBox.Show(
							"Values on two ends must be different", 
							"New range", 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Error);
					}
				}
				tb.Text = scaleSrc.ValueRB.ToString(scaleSrc.ValuesFormat);
			}
		}

		/// <summary>
		/// Acts only on Enter; the step must be positive, and the other displayed values are
		/// refreshed from the scale after a change.
		/// </summary>
		private void KeyPress_Step(object sender, KeyPressEventArgs e)
		{
			TextBox tb = (TextBox)sender;
        
			if (e.KeyChar == '\r')
			{
				double newValue;

				if(Auxi_Convert.GetDouble(
					tb.Text, 
					"Step value", 
					out newValue, 
					true))
				{
					if(newValue > 0)
					{
						scaleSrc.GridStep = newValue;
						ShowPhysParams ();
						UpdateSourceForm ();
					}
					else
					{
						MessageBox.Show(
							"Grid step must be > 0", 
							"Wrong value", 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Error);
					}
				}
				tb.Text = scaleSrc.GridStep.ToString(scaleSrc.ValuesFormat);
			}
		}
		#endregion



		#region MouseDown
		/// <summary>
		/// Stores the press point for the click test and the menu position, then hands the press to
		/// whatever element the mover caught and remembers it for mouse-up and menu handlers.
		/// </summary>
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			#region mouse data - down
			ptMouse_Down = e.Location;
			#endregion

			if (mover.Catch(e.Location, e.Button))
			{
				GraphicalObject goCaught = mover.CaughtSource;
				int nCaughtNode = mover.CaughtNode;


				if (goCaught is Group_ArbitraryElements)
				{
					groupPressed = goCaught as Group_ArbitraryElements;
					groupPressed.Press (e.Location, e.Button, nCaughtNode);
				}

				else if (goCaught is Button_GR)
				{
					btnPressed = goCaught as Button_GR;
					btnPressed.Press(e.Location, e.Button, nCaughtNode);
					Invalidate ();
				}

				else if (goCaught is CheckBox_GR)
				{
					checkboxPressed = goCaught as CheckBox_GR;
					checkboxPressed.Press(e.Location, e.Button, nCaughtNode);
				}

				else if (goCaught is NumericUpDown_GR)
				{
					numericPressed = goCaught as NumericUpDown_GR;
					numericPressed.Press(e.Location, e.Button, nCaughtNode);
				}

				else if (goCaught is RadioButton_GR)
				{
					radiobtnPressed = goCaught as RadioButton_GR;
					radiobtnPressed.Press(e.Location, e.Button, nCaughtNode);
				}
				else if (goCaught is Group_RadioButtons)
				{
					// Presses go to the radio group field itself, as there is only one radio
					// group.
					groupRadios.Press (e.Location, e.Button, nCaughtNode);
				}
				else if (goCaught is Comment_ToRectangle)
				{
					cmntPressed = goCaught as Comment_ToRectangle;
					cmntPressed.Press (e.Location, e.Button, nCaughtNode);
				}

				else if (goCaught is Control_Solitary)
				{
					scPressed = goCaught as Control_Solitary;
					scPressed.Press (e.Location, e.Button, nCaughtNode);
				}

                else if (goCaught is TextPositioning)
                {
                    positioningSample.Press(e.Location, e.Button, nCaughtNode);
                    // Node numbers below the count of TextBasis names select a basis point of the
                    // sample; that basis is then written into the scale right away.
                    if (nCaughtNode < Enum.GetNames(typeof(TextBasis)).Length)
                    {
                        positioningSample.TextBasis = (TextBasis)nCaughtNode;

                        // перевести в старый формат
                        scaleSrc.TextsPositioning(
                            positioningSample.AngleAnchorToBasis,
                            positioningSample.DistanceAnchorToBasis,
                            positioningSample.TextBasis);

                        UpdateSourceForm();
                        Invalidate();
                    }
                }

				else if (goCaught is Info_Resizable)
				{
					info.Press (e.Location, e.Button, nCaughtNode);
				}
			}

			// Resetting the menu to null makes a later assignment in OnMouseUp a real change, so
			// OnContextMenuChanged fires and shows it.
			ContextMenuStrip = null;
		}
		#endregion MouseDown

		#region MouseDown - data
		Point ptMouse_Down, ptMouse_Up;
		#endregion	


		#region MouseUp
		/// <summary>
		/// A release within 3 px of the press point counts as a click; larger distances are drags
		/// and trigger no command.
		/// </summary>
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			ptMouse_Up = e.Location;
			double fDist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
			int iWasObject, iWasNode;

			// Release succeeds only if the mover had caught an element; otherwise only the
			// empty-place menu can follow.
			if (mover.Release(out iWasObject, out iWasNode))
			{
				GraphicalObject grobj = mover.ReleasedSource;
				long id = grobj.ID;

				if (e.Button == MouseButtons.Left)
				{
					if (grobj is Button_GR && btnPressed.Enabled)
					{
						// Commands run only for a click on the button body; the button is
						// unpressed and the mover rebuilt in every case.
						if (iWasNode == Button_GR.Node_Body && fDist <= 3)
						{
							if (id == btnSwapValues_TopBtm.ID)
							{ SwapValues(); }
							else if (id == btnClr_Values.ID)
							{ ChangeNumbersColor(); }
							else if (id == btnFont_Vaues.ID)
							{ ChangeNumbersFont(); }
							else if (id == btnFormat.ID)
							{ SelectNumbersFormat(); }
							else if (id == btnClr_Lines.ID)
							{ ChangeLinesColor(); }
							else if (id == btnFlipTicks_Hor.ID)
							{ FlipTicks(); }
							else if (id == btnLogo.ID)
							{ ShowAboutLibrary(); }
						}
						btnPressed.Pressed = false;
						RenewMover();
					}

					else if (grobj is CheckBox_GR && checkboxPressed.Enabled && fDist <= 3)
					{
						// The checker toggles first and the scale then takes the new Checked
						// state; the show checkers also update the six-checker lock.
						checkboxPressed.Checked = !checkboxPressed.Checked;

						if (id == checkShow_TopValue.ID)
						{
							scaleSrc.ShowNumLT = checkShow_TopValue.Checked;
							UpdateSourceForm();
							EnableStatus_SixCheckers();
						}
						else if (id == checkShow_InnerValues.ID)
						{
							scaleSrc.ShowNumInner = checkShow_InnerValues.Checked;
							UpdateSourceForm();
							EnableStatus_SixCheckers();
						}
						else if (id == checkShow_BtmValue.ID)
						{
							scaleSrc.ShowNumRB = checkShow_BtmValue.Checked;
							UpdateSourceForm();
							EnableStatus_SixCheckers();
						}
						else if (id == checkAdjustToGrid_TopValue.ID)
						{
							// Adjust-to-grid can change end values, so the displayed values are
							// reloaded from the scale.
							scaleSrc.AdjustLT = checkAdjustToGrid_TopValue.Checked;
							ShowPhysParams();
							UpdateSourceForm();
						}
						else if (id == checkAdjustToGrid_BtmValue.ID)
						{
							scaleSrc.AdjustRB = checkAdjustToGrid_BtmValue.Checked;
							ShowPhysParams();
							UpdateSourceForm();
						}
						else if (id == checkMainLine.ID)
						{
							scaleSrc.ShowLine = checkMainLine.Checked;
							UpdateSourceForm();
							EnableStatus_SixCheckers();
						}
						else if (id == checkInnerTicks.ID)
						{
							scaleSrc.ShowInnerTicks = checkInnerTicks.Checked;
							UpdateSourceForm();
							EnableStatus_SixCheckers();
						}
						else if (id == checkEndTicks.ID)
						{
							scaleSrc.ShowEndTicks = checkEndTicks.Checked;
							UpdateSourceForm();
							EnableStatus_SixCheckers();
						}
						Invalidate();
					}

					else if (grobj is RadioButton_GR && fDist <= 3)
					{
						// The radio's position in the group gives the grid origin: 0 is by step,
						// anything else by minimum line count.
						int iBtn = groupRadios.ButtonSearch(id);
						groupRadios.SelectButton(iBtn);
						scaleSrc.GridOrigin = iBtn == 0 ? GridOrigin.ByStep : GridOrigin.ByMinLines;
						EnableStatus_byGridOrigin();
						UpdateSourceForm();
						Invalidate();
					}

					else if (grobj is NumericUpDown_GR && numericPressed.Enabled &&
							 (iWasNode == NumericUpDown_GR.Node_Slider ||
							  iWasNode == NumericUpDown_GR.Node_ArrowUp ||
							  iWasNode == NumericUpDown_GR.Node_ArrowDown))
					{
						numericPressed.Release();

						if (id == numInnerValues.ID)
						{
							scaleSrc.MinGridLines = numInnerValues.Value;
							ShowPhysParams();
							UpdateSourceForm();
						}
						else if (id == numLength_Ticks.ID)
						{
							scaleSrc.TicksLength = numLength_Ticks.Value;
							// A new tick length immediately tightens the subtick limits.
							SubticksRegulationByTicks();
							UpdateSourceForm();
						}
						else if (id == numLength_Subticks.ID)
						{
							scaleSrc.SubTicksLength = numLength_Subticks.Value;
							UpdateSourceForm();
						}
						else if (id == numSubIntervals.ID)
						{
							scaleSrc.SubIntervals = numSubIntervals.Value;
							UpdateSourceForm();
						}
						Invalidate();
					}
				}

				else if (e.Button == MouseButtons.Right)
				{
					// The sample is released on any right-button release so that rotation ends
					// even after a drag.
					if (grobj is TextPositioning)
					{ positioningSample.Release(); }

					if (fDist <= 3)
					{
						if (grobj is Button_GR)
						{
							// Only the Format and swap buttons have menus; other buttons open
							// none.
							if (id == btnFormat.ID)
							{ ContextMenuStrip = menuOnBtnFormat; }
							else if (id == btnSwapValues_TopBtm.ID)
							{ ContextMenuStrip = menuOnBtnSwap; }
						}
						else if (grobj is Group_ArbitraryElements)
						{ ContextMenuStrip = menuOnGroupArbitrary; }
						else if (grobj is CheckBox_GR)
						{ ContextMenuStrip = menuOnCheckBox; }
						else if (grobj is NumericUpDown_GR)
						{ ContextMenuStrip = menuOnNumeric; }
						else if (grobj is Comment_ToRectangle)
						{ ContextMenuStrip = menuOnComment; }
						else if (grobj is Info_Resizable)
						{ ContextMenuStrip = menuOnInfo; }
					}
				}
			}
			else if (e.Button == MouseButtons.Right && fDist <= 3)
			{
				// A right click where nothing was caught opens the form-level menu.
				ContextMenuStrip = menuOnEmpty;
			}
		}
		#endregion MouseUp


        #region Font select
        /// <summary>
        /// Base font of all elements; the two title fonts are derived from it by FontTitleDefault.
        /// </summary>
        Font fntSelected;
		Font fntInnerTitle, fntTitleDefault;
		#endregion


		#region переменные нажатых элементов

		/// <summary>
		/// Set on mouse-down to the caught element of each kind and read by the context menu
		/// handlers afterwards; each refers to the last element of its kind that was pressed.
		/// </summary>
		Group_ArbitraryElements groupPressed;
		CheckBox_GR checkboxPressed;
		NumericUpDown_GR numericPressed;
		Button_GR btnPressed;
		RadioButton_GR radiobtnPressed;
		Comment_ToRectangle cmntPressed;
		/// <summary>
		/// Set by MouseDown_Control when a text box is pressed; Click_miFont_Control changes this
		/// control's font.
		/// </summary>
		Control ctrlPressed;
		Control_Solitary scPressed;
		#endregion


		#region  elements fields
		
		// Группа values
		Group_ArbitraryElements groupValues;
		
		Button_Drawing btnSwapValues_TopBtm;
		Button_Drawing btnClr_Values;
		Button_Drawing btnFont_Vaues;
		Button_Text btnFormat;

		// Группа top
		Group_ArbitraryElements groupTopValue;
		CheckBox_GR checkShow_TopValue;
		CheckBox_GR checkAdjustToGrid_TopValue;
		Control_Solitary scTopValue;

		// Группа inner
		Group_ArbitraryElements groupInnerValues;
		CheckBox_GR checkShow_InnerValues;
		Group_RadioButtons groupRadios;
		Control_Solitary scGridStep;
		NumericUpDown_GR numInnerValues;

		// Группа bottom
		Group_ArbitraryElements groupBtmValue;
		CheckBox_GR checkShow_BtmValue;
		CheckBox_GR checkAdjustToGrid_BtmValue;
		Control_Solitary scBtmValue;

		#region образец текста
		TextPositioning positioningSample;
		Font m_fntSample;
		#endregion

		// Группа lines
		Group_ArbitraryElements groupLines;
		CheckBox_GR checkMainLine;
		CheckBox_GR checkInnerTicks, checkEndTicks;
		NumericUpDown_GR numLength_Ticks, numLength_Subticks, numSubIntervals;
		Button_Drawing btnClr_Lines;
		Button_Drawing btnFlipTicks_Hor;

		// геометрия исходных текстовых строк
		Size sizeValueLT_default, sizeStep_default, sizeValueRB_default;

		// кнопка внизу
		Button_Drawing btnLogo;

		// Информационная панелька
		Info_Resizable info;
		#endregion PlannedElements




		#region погашение формы
		/// <summary>
		/// Runs on every change of the property; a non-null menu closes child tuning forms and
		/// opens at the screen position of the last mouse-down.
		/// </summary>
		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			if (ContextMenuStrip != null)	
			{
				CloseTuningForms();
				ContextMenuStrip.Show (PointToScreen (ptMouse_Down));
			}
		}


		/// <summary>
		/// Every element with its own tuning form is asked to close it.
		/// </summary>
		private void CloseTuningForms()
		{
			info.CloseTuningForm();

			checkShow_TopValue.CloseTuningForm();
			checkAdjustToGrid_TopValue.CloseTuningForm();
			checkShow_InnerValues.CloseTuningForm();
			numInnerValues.CloseTuningForm();
			checkShow_BtmValue.CloseTuningForm();
			checkAdjustToGrid_BtmValue.CloseTuningForm();

			btnFormat.CloseTuningForm();

			checkMainLine.CloseTuningForm();
			checkInnerTicks.CloseTuningForm();
			checkEndTicks.CloseTuningForm();
			numLength_Ticks.CloseTuningForm();
			numLength_Subticks.CloseTuningForm();
			numSubIntervals.CloseTuningForm();

			groupTopValue.CloseTuningForm();
			groupInnerValues.CloseTuningForm();
			groupBtmValue.CloseTuningForm();
			groupValues.CloseTuningForm();
			groupLines.CloseTuningForm();
		}
		#endregion	// погашение формы


		#region ParamsChanged, UpdateSourceForm, UpdateAllGroups
		/// <summary>
		/// Callback passed to each Modify call, so frames are recomputed and the form repainted
		/// while an element is tuned.
		/// </summary>
		private void ParamsChanged(object sender, EventArgs ea)
		{
			UpdateAllGroups();
			Invalidate();
		}


		private void MouseDown_Control(object sender, MouseEventArgs e)
		{
			ctrlPressed = sender as Control;
		}


		/// <summary>
		/// The About dialog opens modally at the screen position of the logo's center.
		/// </summary>
		private void ShowAboutLibrary()
		{
			Form_AboutLibrary about = new Form_AboutLibrary(
				PointToScreen(
					Point.Round(
						Auxi_Geometry.Middle(btnLogo.MainElementArea))));
			about.ShowDialog();
		}


		private void SwapValues()
		{
			// Texts and Changed are updated only when the scale reports that the swap took place.
			if (scaleSrc.SwapEndValues())
			{
				textLT.Text = scaleSrc.ValueLT.ToString(scaleSrc.ValuesFormat);
				textRB.Text = scaleSrc.ValueRB.ToString(scaleSrc.ValuesFormat);
				UpdateSourceForm();
			}
		}


		/// <summary>
		/// запускаем стандартный диалог
		/// </summary>
		private void ChangeNumbersColor()
		{
			// The dialog starts with the current color; the scale changes and Changed is raised
			// only on OK.
			ColorDialog cdialog = new ColorDialog();
			cdialog.Color = scaleSrc.TextsColor;
			if (cdialog.ShowDialog() == DialogResult.OK)
			{
				scaleSrc.TextsColor = cdialog.Color;
				UpdateSourceForm();
			}
		}


		/// <summary>
		/// запускаем стандартный диалог
		/// </summary>
		private void ChangeNumbersFont()
		{
			FontDialog fdialog = new FontDialog();
			// Starting from the current font means the dialog shows what is in use.
			fdialog.Font = scaleSrc.Font;   // текущий шрифт надо положить сначала
			if (fdialog.ShowDialog() == DialogResult.OK)
			{
				scaleSrc.Font = fdialog.Font;
				UpdateSourceForm();
			}
		}


		/// <summary>
		/// Select number format
		/// </summary>
		private void SelectNumbersFormat ()
		{
			Form_NumbersFormat_GR form_SelecFrom =
				new Form_NumbersFormat_GR(scaleSrc.ValuesFormat);
			form_SelecFrom.ShowDialog();	// no owner to prevent artefacts

			// A negative index means nothing was chosen; otherwise it indexes
			// Auxi_Convert.valueformats.
			if (form_SelecFrom.SelectedIndex >= 0)
			{
				// then selection was successful
				scaleSrc.ValuesFormat = Auxi_Convert.valueformats [form_SelecFrom.SelectedIndex];
				UpdateSourceForm();
			}
		}


		private void ChangeLinesColor()
		{
			ColorDialog cdialog = new ColorDialog();
			cdialog.Color = scaleSrc.LineColor;
			if (cdialog.ShowDialog() == DialogResult.OK)
			{
				scaleSrc.LineColor = cdialog.Color;
				UpdateSourceForm();
			}
		}


		/// <summary>
		/// Переворачивает насечки на другую сторону линии
		/// </summary>
		private void FlipTicks ()
		{
			scaleSrc.FlipTicks ();
			UpdateSourceForm();
		}


		/// <summary>
		/// Does nothing when no one subscribed to Changed.
		/// </summary>
		private void UpdateSourceForm()
		{
			if (z != null) { z(this, new System.EventArgs()); }
		}


		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			// Move returns true only while an element is caught, so idle mouse motion does
			// nothing.
			if (mover.Move(e.Location))
			{
				GraphicalObject goCaught = mover.CaughtSource;
				int nCaughtNode = mover.CaughtNode;


				if (goCaught is TextPositioning)
				{
					if (e.Button == MouseButtons.Left)
					{
						// A left drag on nodes up to 9 writes anchor angle, distance and basis
						// into the scale; a right drag writes the text angle.
						if (nCaughtNode <= 9)
						{
							// перевести в старый формат
							scaleSrc.TextsPositioning(
								positioningSample.AngleAnchorToBasis,
								positioningSample.DistanceAnchorToBasis,
								positioningSample.TextBasis);
						}
					}
					else if (e.Button == MouseButtons.Right)
					{
						scaleSrc.TextsAngle = positioningSample.Angle;
					}

					UpdateSourceForm();
				}

				// Frames are recomputed on every move so that group frames follow dragged members.
				UpdateAllGroups();
				Invalidate();
			}
		}


		/// <summary>
		/// Inner groups are updated before groupValues, whose area is built from their frames, and
		/// the radio group before the Inner group that contains it.
		/// </summary>
		void UpdateAllGroups()
		{
			groupRadios.Update();

			groupTopValue.Update();
			groupInnerValues.Update();
			groupBtmValue.Update();
			groupValues.Update();

			groupLines.Update();
		}
		#endregion


		#region C.M. itens arrangement

		private void Click_miModify_btnFormat(object sender, EventArgs e)
		{
			// The tuning form for the Format button opens just inside its bottom-right corner.
			Point ptModify = Point.Round(new PointF(
				btnFormat.Right - 4, btnFormat.Bottom - 3));

			btnFormat.Modify (
				new EventHandler (ParamsChanged),
				this.PointToScreen (ptModify));
		}

		private void Click_miHide_btnFormat(object sender, EventArgs e)
		{
			// Hiding changes the group's area and leaves the button out of the mover, so both are
			// refreshed.
			btnFormat.Visible = false;
			groupValues.Update();
			RenewMover();
		}


		private void Click_miHide_btnSwap(object sender, EventArgs e)
		{
			btnSwapValues_TopBtm.Visible = false;
			groupValues.Update();
			RenewMover();
		}


		private void Click_miModify_CheckBox(object sender, EventArgs e)
		{
			checkboxPressed.Modify (
				new EventHandler (ParamsChanged),
				PointToScreen (ptMouse_Up));
		}


		private void Click_miHide_CheckBox(object sender, EventArgs e)
		{
			checkboxPressed.Visible = false;
			UpdateAllGroups();
			RenewMover();
		}


		/// <summary>
		/// Hide is disabled for numInnerValues, which the Inner group always includes in its area
		/// and mover list regardless of visibility.
		/// </summary>
		private void Opening_menuOnNumeric(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ToolStripItemCollection itemCol = menuOnNumeric.Items;
			ToolStripMenuItem miHide_Numeric =
				((ToolStripMenuItem)(itemCol["miHide_Numeric"]));
			miHide_Numeric.Enabled = numericPressed.ID != numInnerValues.ID;
		}

		private void Click_miModify_Numeric(object sender, EventArgs e)
		{
			numericPressed.Modify (
				new EventHandler (ParamsChanged),
				PointToScreen (ptMouse_Up));
		}


		private void Click_miHide_Numeric(object sender, EventArgs e)
		{
			// Only groupLines is updated because, apart from numInnerValues, the numerics belong
			// to that group.
			numericPressed.Visible = false;
			groupLines.Update();
			RenewMover();			
		}


		/// <summary>
		/// The Fix/Unfix text follows the movability of one member of the pressed group, and Unveil
		/// is enabled only if some hideable member of that group is hidden; any group not matched
		/// above is treated as the Lines group.
		/// </summary>
		private void Opening_menuOnGroupArbitrary(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ToolStripItemCollection itemCol = menuOnGroupArbitrary.Items;

			long nGroup = groupPressed.ID;

			if (nGroup == groupTopValue.ID)
			{
				itemCol["miFixUnfix_elements"].Text = 
					scTopValue.Movable? "Fix elements": "Unfix elements";

				((ToolStripMenuItem)(itemCol["miUnveil_elements"])).Enabled = 
					!(checkShow_TopValue.Visible && checkAdjustToGrid_TopValue.Visible);
			}
			else if (nGroup == groupInnerValues.ID)
			{
				itemCol["miFixUnfix_elements"].Text = 
					scGridStep.Movable? "Fix elements": "Unfix elements";
				
				((ToolStripMenuItem)(itemCol["miUnveil_elements"])).Enabled = 
					!(checkShow_InnerValues.Visible);
			}
			else if (nGroup == groupBtmValue.ID)
			{
				itemCol["miFixUnfix_elements"].Text = 
					scBtmValue.Movable? "Fix elements": "Unfix elements";
				((ToolStripMenuItem)(itemCol["miUnveil_elements"])).Enabled = 
					!(checkShow_BtmValue.Visible && checkAdjustToGrid_BtmValue.Visible);
			}

			else if (nGroup == groupValues.ID)
			{
				itemCol["miFixUnfix_elements"].Text = 
					groupTopValue.Movable? "Fix elements": "Unfix elements";
				((ToolStripMenuItem)(itemCol["miUnveil_elements"])).Enabled = 
					!(checkShow_TopValue.Visible && checkAdjustToGrid_TopValue.Visible &&
					checkShow_InnerValues.Visible &&
					checkShow_BtmValue.Visible && checkAdjustToGrid_BtmValue.Visible &&
					btnSwapValues_TopBtm.Visible &&
					btnFormat.Visible);
			}

			else 	// groupLines
			{
				itemCol["miFixUnfix_elements"].Text = 
					btnClr_Lines.Movable? "Fix elements": "Unfix elements";
				((ToolStripMenuItem)(itemCol["miUnveil_elements"])).Enabled = 
					!(checkMainLine.Visible && checkInnerTicks.Visible && checkEndTicks.Visible && 
					  numLength_Ticks.Visible && numLength_Subticks.Visible && numSubIntervals.Visible);
			}
		}

		private void Click_miModify_groupArbitrary(object sender, EventArgs e)
		{ 
			groupPressed.Modify (
				new EventHandler (ParamsChanged),
				PointToScreen (ptMouse_Up));
		}
		

		/// <summary>
		/// All members get the negation of one member's movability, so a group with mixed states
		/// becomes uniform.
		/// </summary>
		private void Click_miFixUnfix_elements(object sender, EventArgs e)
		{
			long nGroup = groupPressed.ID;
			bool bMovable;

			if (nGroup == groupTopValue.ID)
			{
				bMovable = !scTopValue.Movable;

				checkShow_TopValue.Movable = bMovable;
				checkAdjustToGrid_TopValue.Movable = bMovable;
				scTopValue.Movable = bMovable;
			}
			else if (nGroup == groupInnerValues.ID)
			{
				bMovable = !scGridStep.Movable;
				checkShow_InnerValues.Movable = bMovable;
				groupRadios.Movable = bMovable;
				scGridStep.Movable = bMovable;
				numInnerValues.Movable = bMovable;
			}
			else if (nGroup == groupBtmValue.ID)
			{
				bMovable = !scBtmValue.Movable;
				checkShow_BtmValue.Movable = bMovable;
				checkAdjustToGrid_BtmValue.Movable = bMovable;
				scBtmValue.Movable = bMovable;
			}

			else if (nGroup == groupValues.ID)
			{
				bMovable = !groupTopValue.Movable;
				groupTopValue.Movable = bMovable;
				groupInnerValues.Movable = bMovable;
				groupBtmValue.Movable = bMovable;
				btnSwapValues_TopBtm.Movable = bMovable;
				btnClr_Values.Movable = bMovable;
				btnFont_Vaues.Movable = bMovable;
				btnFormat.Movable = bMovable;
			}

			else 	// groupLines
			{
				bMovable = !btnClr_Lines.Movable;
				checkMainLine.Movable = bMovable;
				checkInnerTicks.Movable = bMovable;
				checkEndTicks.Movable = bMovable;
				numLength_Ticks.Movable = bMovable;
				numLength_Subticks.Movable = bMovable;
				numSubIntervals.Movable = bMovable;
				btnClr_Lines.Movable = bMovable;
				btnFlipTicks_Hor.Movable = bMovable;
			}

			RenewMover();
		}

		/// <summary>
		/// Hidden members become visible, frames are updated from inner groups outward, and the
		/// mover is rebuilt so the members can be caught again.
		/// </summary>
		private void Click_miUnveil_elements(object sender, EventArgs e)
		{
			long nGroup = groupPressed.ID;
			
			if (nGroup == groupTopValue.ID)
			{
				checkShow_TopValue.Visible = true;
				checkAdjustToGrid_TopValue.Visible = true;
				
				groupTopValue.Update ();
				groupValues.Update ();
			}
			else if (nGroup == groupInnerValues.ID)
			{
				checkShow_InnerValues.Visible = true;

				groupInnerValues.Update ();
				groupValues.Update ();
			}
			else if (nGroup == groupBtmValue.ID)
			{
				checkShow_BtmValue.Visible = true;
				checkAdjustToGrid_BtmValue.Visible = true;

				groupBtmValue.Update ();
				groupValues.Update ();
			}

			else if (nGroup == groupValues.ID)
			{
				checkShow_TopValue.Visible = true;
				checkAdjustToGrid_TopValue.Visible = true;
				checkShow_InnerValues.Visible = true;
				checkShow_BtmValue.Visible = true;
				checkAdjustToGrid_BtmValue.Visible = true;
				btnSwapValues_TopBtm.Visible = true;
				btnFormat.Visible = true;

				groupTopValue.Update ();
				groupInnerValues.Update ();
				groupBtmValue.Update ();
				groupValues.Update ();
			}

			else 	// groupLines
			{
				checkMainLine.Visible = true;
				checkInnerTicks.Visible = true;
				checkEndTicks.Visible = true;
				numLength_Ticks.Visible = true;
				numLength_Subticks.Visible = true;
				numSubIntervals.Visible = true;

				groupLines.Update ();
			}

			RenewMover ();
		}


		/// <summary>
		/// Recreates the pressed group at its current corner; the new elements start with default
		/// values, so the scale values are reloaded and the mover rebuilt to drop the old objects.
		/// </summary>
		private void Click_miDefaultView_group(object sender, EventArgs e)
		{
			long nGroup = groupPressed.ID;
			PointF ptLT = groupPressed.Location;

			if (nGroup == groupTopValue.ID)
			{
				DefaultView_groupTopValue(ptLT);
				groupValues.Update ();
			}
			else if (nGroup == groupInnerValues.ID)
			{
				DefaultView_groupInnerValues(ptLT);
				groupValues.Update ();
			}
			else if (nGroup == groupBtmValue.ID)
			{
				DefaultView_groupBtmValue(ptLT);
				groupValues.Update ();
			}

			else if (nGroup == groupValues.ID)
			{
				// Rebuilding the Values group also rebuilds its three inner groups.
				DefaultView_groupValues (ptLT);
			}

			else 	// groupLines
			{
				DefaultView_groupLines (ptLT);
			}

			UpdateViewByScale ();
			RenewMover ();
		}


		private void Click_miFont_Control(object sender, EventArgs e)
		{
			// Changing a text box font changes its size, so the three value groups and their outer
			// group are updated.
			FontDialog fdialog = new FontDialog();
			fdialog.Font = ctrlPressed.Font;
			if (fdialog.ShowDialog() == DialogResult.OK)
			{
				ctrlPressed.Font = fdialog.Font;
				groupTopValue.Update();
				groupInnerValues.Update();
				groupBtmValue.Update();
				groupValues.Update();
				Invalidate();
			}
		}


		private void Click_miFont_Cmnt(object sender, EventArgs e)
		{
			FontDialog fdialog = new FontDialog();
			fdialog.Font = cmntPressed.Font;
			if (fdialog.ShowDialog() == DialogResult.OK)
			{
				cmntPressed.Font = fdialog.Font;
				// Only the Lines group is updated, as the commented numerics are there.
				groupLines.Update();
				Invalidate();
			}
		}


		private void Click_miColor_Cmnt(object sender, EventArgs e)
		{
			ColorDialog cdialog = new ColorDialog();
			cdialog.Color = cmntPressed.Color;
			if (cdialog.ShowDialog() == DialogResult.OK)
			{
				cmntPressed.Color = cdialog.Color;
				Invalidate();
			}
		}


		private void Click_miModify_Info(object sender, EventArgs e)
		{
			info.Modify (
				new EventHandler (ParamsChanged),
				PointToScreen (ptMouse_Up));
		}


		/// <summary>
		/// The new base font is applied to every element and group title, the derived title fonts
		/// are rebuilt, and frames and mover are refreshed because element sizes change.
		/// </summary>
		private void Click_miFont(object sender, EventArgs e)
		{
			FontDialog fontDialog = new FontDialog();
            fontDialog.Font = fntSelected;
            if (fontDialog.ShowDialog() == DialogResult.OK)
			{
                fntSelected = fontDialog.Font;
                FontTitleDefault();


				// Установка его всем элементам на всех группах
				checkShow_TopValue.Font = fntSelected;
				checkAdjustToGrid_TopValue.Font = fntSelected;
				scTopValue.Font = fntSelected;
				groupTopValue.GroupParameters.TitleFont = fntSelected;

				checkShow_InnerValues.Font = fntSelected;
				groupRadios.ElementsFont = fntSelected;
				scGridStep.Font = fntSelected;
				numInnerValues.Font = fntSelected;
				groupInnerValues.GroupParameters.TitleFont = fntSelected;

				checkShow_BtmValue.Font = fntSelected;
				checkAdjustToGrid_BtmValue.Font = fntSelected;
				scBtmValue.Font = fntSelected;
				groupBtmValue.GroupParameters.TitleFont = fntSelected;

				// кнопка "Format"
				btnFormat.Font = fntSelected;

				groupValues.GroupParameters.TitleFont = fntSelected;

				checkMainLine.Font = fntSelected;
				checkInnerTicks.Font = fntSelected;
				checkEndTicks.Font = fntSelected;
				numLength_Ticks.Font = fntSelected;
				numLength_Subticks.Font = fntSelected;
				numSubIntervals.Font = fntSelected;
				groupLines.GroupParameters.TitleFont = fntSelected;

				info.Font = fntSelected;


				UpdateAllGroups ();
				RenewMover();
			}
		}


		private void Click_miDefaultView(object sender, EventArgs e)
		{ 
			// Rebuilds the whole layout, reloads the scale values and rebuilds the mover.
			DefaultView (); 
			UpdateViewByScale ();
			RenewMover ();
		}
		#endregion C.M. itens arrangement


		#region simplified system register procedures
		/// <summary>
		/// сохраняем все параметры в регистр
		/// </summary>
		void SaveIntoRegistry()
		{
			// The key path is the executable-defined base path followed by this form's subkey.
			string strPath = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;

            Microsoft.Win32.RegistryKey key = null;
			// Any exception while saving is swallowed and the key is closed in finally; a failed
			// save only means defaults next time.
			try
			{
				key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strPath);
                if (key != null)
                {
                    // Six strings: version, client width, client height, font name, size in points
                    // and style as an integer; RestoreFromRegistry requires exactly six.
                    key.SetValue(nameMain, new string[] 
						{
							m_version.ToString(),
							ClientSize.Width.ToString(),
							ClientSize.Height.ToString(),
							fntSelected.Name,
							fntSelected.SizeInPoints.ToString(),
							((int)fntSelected.Style).ToString()
						},
						Microsoft.Win32.RegistryValueKind.MultiString);

					// Each element is stored under its own name, and RestoreFromRegistry must use
					// the same names.
					info.IntoRegistry(key, "Info");

					checkShow_TopValue.IntoRegistry(key, "checkShow_TopValue");
					checkAdjustToGrid_TopValue.IntoRegistry(key, "checkAdjustToGrid_TopValue");
					scTopValue.IntoRegistry(key, "scTopValue");
					groupTopValue.IntoRegistry(key, "groupTopValue");

					checkShow_InnerValues.IntoRegistry(key, "checkShow_InnerValues");
					groupRadios.IntoRegistry(key, "groupRadios");
					scGridStep.IntoRegistry(key, "scGridStep");
					numInnerValues.IntoRegistry(key, "numInnerValues");
					groupInnerValues.IntoRegistry(key, "groupInnerValues");

					checkShow_BtmValue.IntoRegistry(key, "checkShow_BtmValue");
					checkAdjustToGrid_BtmValue.IntoRegistry(key, "checkAdjustToGrid_BtmValue");
					scBtmValue.IntoRegistry(key, "scBtmValue");
					groupBtmValue.IntoRegistry(key, "groupBtmValue");

					btnSwapValues_TopBtm.IntoRegistry(key, "btnSwapValues_TopBtm");
					btnClr_Values.IntoRegistry(key, "btnClr_Values");
					btnFont_Vaues.IntoRegistry(key, "btnFont_Vaues");
					btnFormat.IntoRegistry(key, "btnFormat");
					groupValues.IntoRegistry(key, "groupValues");

					checkMainLine.IntoRegistry(key, "checkMainLine");
					checkInnerTicks.IntoRegistry(key, "checkInnerTicks");
					checkEndTicks.IntoRegistry(key, "checkEndTicks");
					numLength_Ticks.IntoRegistry(key, "numLength_Ticks");
					numLength_Subticks.IntoRegistry(key, "numLength_Subticks");
					numSubIntervals.IntoRegistry(key, "numSubIntervals");
					btnClr_Lines.IntoRegistry(key, "btnClr_Lines");
					btnFlipTicks_Hor.IntoRegistry(key, "btnFlipTicks_Hor");
					groupLines.IntoRegistry(key, "groupLines");

					positioningSample.IntoRegistry(key, "positioningSample");
				}
			}
			catch { }
			finally
			{
				if (key != null) key.Close();
			}

			return;
		}


		/// <summary>
		/// восстанавливаем все параметры из регистра
		/// </summary>
		void RestoreFromRegistry ()
		{
			// Reads from the same path that SaveIntoRegistry writes.
			string strPath = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;

            Microsoft.Win32.RegistryKey key = null;
			try
			{
				key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strPath);
                if (key != null)
                {
                    string[] val = (string[])key.GetValue(nameMain);

                    // Stored data is used only if there are six strings and the version matches;
                    // otherwise OnLoad falls back to DefaultView.
                    if (val != null && val.Length == 6)
                    {
                        if (Convert.ToInt32(val[0]) == m_version)
                        {

                            #region размер формы
                            // Client size comes from strings 1 and 2, and the font from the
                            // strings starting at index 3.
                            ClientSize = Auxi_Convert.ToSize(val, 1);

						   #endregion

                            #region шрифт формы
                            fntSelected = Auxi_Convert.ToFont(val, 3);
						    #endregion

						    info = Info_Resizable.FromRegistry(this, mover, key, "Info");
						    // Each missing piece returns early, leaving bRestored false; OnLoad
						    // then rebuilds everything with DefaultView.
						    if (fntSelected == null || info == null)
                            { return; }

						    FontTitleDefault ();


						    #region "Top row"
						    checkShow_TopValue = CheckBox_GR.FromRegistry(this, mover, key, "checkShow_TopValue");
						    checkAdjustToGrid_TopValue = CheckBox_GR.FromRegistry(this, mover, key, "checkAdjustToGrid_TopValue");
						    scTopValue = Control_Solitary.FromRegistry(this, mover, key, "scTopValue", textLT);
						    if (checkShow_TopValue == null || checkAdjustToGrid_TopValue == null || scTopValue == null)
						    { return; }

						    // Groups are restored after their members because their delegates read
						    // those member fields.
						    groupTopValue = Group_ArbitraryElements.FromRegistry
							    (this, mover, key, "groupTopValue",
							    new Delegate_Bounds (ElemsArea_groupTopValue),
							    new Delegate_Draw (DrawElems_groupTopValue),
							    new Delegate_Move (SynchroMove_groupTopValue),
							    new Delegate_IntoMover (IntoMover_groupTopValue));
						    if (groupTopValue == null)
						    { return; }
						    #endregion


						    #region "Inner values"
						    checkShow_InnerValues = CheckBox_GR.FromRegistry(this, mover, key, "checkShow_InnerValues");
						    groupRadios = Group_RadioButtons.FromRegistry(this, mover, key, "groupRadios");
						    scGridStep = Control_Solitary.FromRegistry(this, mover, key, "scGridStep", textStep);
						    numInnerValues = NumericUpDown_GR.FromRegistry(this, mover, key, "numInnerValues");
						    if (checkShow_InnerValues == null || groupRadios == null || scGridStep ==null || numInnerValues == null)
						    { return; }

						    groupInnerValues = Group_ArbitraryElements.FromRegistry
							    (this, mover, key, "groupInnerValues",
							    new Delegate_Bounds (ElemsArea_groupInnerValues),
							    new Delegate_Draw (DrawElems_groupInnerValues),
							    new Delegate_Move (SynchroMove_groupInnerValues),
							    new Delegate_IntoMover (IntoMover_groupInnerValues));
						    if (groupInnerValues == null)
						    { return; }
						    #endregion


						    #region "Bottom row"
						    checkShow_BtmValue = CheckBox_GR.FromRegistry(this, mover, key, "checkShow_BtmValue");
						    checkAdjustToGrid_BtmValue = CheckBox_GR.FromRegistry(this, mover, key, "checkAdjustToGrid_BtmValue");
						    scBtmValue = Control_Solitary.FromRegistry(this, mover, key, "scBtmValue", textRB);
						    if (checkShow_BtmValue == null || checkAdjustToGrid_BtmValue == null || scBtmValue ==null)
						    { return; }

						    groupBtmValue = Group_ArbitraryElements.FromRegistry
							    (this, mover, key, "groupBtmValue",
							    new Delegate_Bounds (ElemsArea_groupBtmValue),
							    new Delegate_Draw (DrawElems_groupBtmValue),
							    new Delegate_Move (SynchroMove_groupBtmValue),
							    new Delegate_IntoMover (IntoMover_groupBtmValue));
						    if (groupBtmValue == null)
						    { return; }
						    #endregion


						    #region "Values"
						    btnSwapValues_TopBtm = Button_Drawing.FromRegistry (this, mover, key,
							    "btnSwapValues_TopBtm", new Delegate_DrawInRect (DrawSwapValuesTB_onBtn));
						    btnClr_Values = Button_Drawing.FromRegistry (this, mover, key,
							    "btnClr_Values", new Delegate_DrawInRect (Auxi_Drawing.ButtonTop_Rainbow));
						    btnFont_Vaues = Button_Drawing.FromRegistry (this, mover, key,
							    "btnFont_Vaues", new Delegate_DrawInRect (Auxi_Drawing.ButtonTop_Letters));
						    btnFormat = Button_Text.FromRegistry (this, mover, key,
							    "btnFormat");
						    if (btnSwapValues_TopBtm == null || btnClr_Values == null || btnFont_Vaues == null || btnFormat == null)
						    { return; }

						    groupValues = Group_ArbitraryElements.FromRegistry
							    (this, mover, key, "groupValues",
							    new Delegate_Bounds (ElemsArea_groupValues),
							    new Delegate_Draw (DrawElems_groupValues),
							    new Delegate_Move (SynchroMove_groupValues),
							    new Delegate_IntoMover (IntoMover_groupValues));
						    if (groupValues == null)
						    { return; }
						    #endregion


						    #region "Lines"
						    checkMainLine = CheckBox_GR.FromRegistry(this, mover, key, "checkMainLine");
						    checkInnerTicks = CheckBox_GR.FromRegistry(this, mover, key, "checkInnerTicks");
						    checkEndTicks = CheckBox_GR.FromRegistry(this, mover, key, "checkEndTicks");
						    numLength_Ticks = NumericUpDown_GR.FromRegistry(this, mover, key, "numLength_Ticks");
						    numLength_Subticks = NumericUpDown_GR.FromRegistry(this, mover, key, "numLength_Subticks");
						    numSubIntervals = NumericUpDown_GR.FromRegistry(this, mover, key, "numSubIntervals");
						    btnClr_Lines = Button_Drawing.FromRegistry (this, mover, key,
							    "btnClr_Lines", new Delegate_DrawInRect (Auxi_Drawing.ButtonTop_Rainbow));
						    btnFlipTicks_Hor = Button_Drawing.FromRegistry (this, mover, key,
							    "btnFlipTicks_Hor", new Delegate_DrawInRect (DrawFlipTicks_Hor_onBtn));
						    if (checkMainLine == null || checkInnerTicks == null || checkEndTicks == null ||
							    numLength_Ticks == null || numLength_Subticks == null || numSubIntervals == null ||
							    btnClr_Lines == null || btnFlipTicks_Hor == null)
						    { return; }

						    groupLines = Group_ArbitraryElements.FromRegistry
							    (this, mover, key, "groupLines",
							    new Delegate_Bounds (ElemsArea_groupLines),
							    new Delegate_Draw (DrawElems_groupLines),
							    new Delegate_Move (SynchroMove_groupLines),
							    new Delegate_IntoMover (IntoMover_groupLines));
						    if (groupLines == null)
						    { return; }
						    #endregion


						    positioningSample = TextPositioning.FromRegistry (this, mover, key, "positioningSample");
						    if (positioningSample == null)
						    { return; }


						    // восстановление не провалено
						    bRestored = true;
					   }
                    }
					// The key is also closed in finally, which covers the early returns above.
					key.Close();
                }
            }
			catch { }
			finally
			{
                if (key != null)
                    key.Close();
            }

			return;
		}
		#endregion
	}
}

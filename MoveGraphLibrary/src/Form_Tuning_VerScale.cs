/*
 * Edits a vertical Scale through a form of movable graphical elements and reports every edit at
 * once. On Load the layout is rebuilt from the current user's registry or, if that fails, laid out
 * by DefaultView, and then filled from the scale. Every element is registered in one Mover, so
 * mouse down, move and up go through mover.Catch, Move and Release and are then dispatched by
 * element type and ID. Each accepted edit is written straight into the scale and raises Changed.
 * Five Group_ArbitraryElements (Top, Inner and Bottom nested inside Numbers, plus Lines) get their
 * bounds, drawing, synchronized moves and mover registration from delegate methods here. On
 * closing, the layout is saved back to the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace MoveGraphLibrary {
	/// <summary>
	/// The constructor only stores the scale and the screen point; all graphical elements are built
	/// in OnLoad, and the scale learns of this form through VerParamsForm only there and forgets it
	/// in OnFormClosing.
	/// </summary>
	public class Form_Tuning_VerScale : Form {

		//******************************  Designer  ***************************//
		#region Designer

		private IContainer components;
		/// <summary>
		/// The three text boxes are real child controls that show the top value, the grid step and
		/// the bottom value; each is wrapped in a SolitaryControl so the Mover can drag it, and
		/// each commits its text only when Enter is pressed.
		/// </summary>
		private TextBox textStep;
		private TextBox textRB;
		private TextBox textLT;
		/// <summary>
		/// None of the six context menus is attached to the form here; OnMouseUp assigns one to
		/// ContextMenuStrip, and OnContextMenuChanged then shows it at the mouse-down point.
		/// </summary>
		private ContextMenuStrip menuOnBtnFormat;
		private ToolStripMenuItem miFont_Button;
		private ToolStripMenuItem miColor_Button;
		private ToolStripMenuItem miBackGradient_Button;
		private ToolStripMenuItem miBackColor_Button;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem miHide_btnText;
		private ContextMenuStrip menuOnBtnSwap;
		private ToolStripMenuItem miHide_btnDraw;
		private ContextMenuStrip menuOnCheckBox;
		private ToolStripMenuItem miModify_CheckBox;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem miHide_CheckBox;
		private ContextMenuStrip menuOnNumeric;
		private ToolStripMenuItem miModify_Numeric;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem miHide_Numeric;
		private ContextMenuStrip menuOnGroupArbitrary;
		private ToolStripMenuItem miModify_groupArbitrary;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem miFixUnfix_elements;
		private ToolStripMenuItem miUnveil_elements;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem miDefaultView_group;
		private ContextMenuStrip menuOnEmpty;
		private ToolStripMenuItem miFont;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem miDefaultView_Form;

		/// <summary>
		/// Disposes the designer container, which owns the six context menus because each was
		/// created with this.components.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the designer controls and wires their handlers; the text box positions and sizes
		/// set here only seed the default sizes read in the constructor, and
		/// DefaultView_groupTopNumber, DefaultView_groupInnerNums and DefaultView_groupBtmNumber
		/// set their bounds again.
		/// </summary>
		private void InitializeComponent() {
			this.components = new Container();
			this.textStep = new TextBox();
			this.textRB = new TextBox();
			this.textLT = new TextBox();
			this.menuOnBtnFormat = new ContextMenuStrip(this.components);
			this.miFont_Button = new ToolStripMenuItem();
			this.miColor_Button = new ToolStripMenuItem();
			this.miBackGradient_Button = new ToolStripMenuItem();
			this.miBackColor_Button = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.miHide_btnText = new ToolStripMenuItem();
			this.menuOnBtnSwap = new ContextMenuStrip(this.components);
			this.miHide_btnDraw = new ToolStripMenuItem();
			this.menuOnCheckBox = new ContextMenuStrip(this.components);
			this.miModify_CheckBox = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.miHide_CheckBox = new ToolStripMenuItem();
			this.menuOnNumeric = new ContextMenuStrip(this.components);
			this.miModify_Numeric = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.miHide_Numeric = new ToolStripMenuItem();
			this.menuOnGroupArbitrary = new ContextMenuStrip(this.components);
			this.miModify_groupArbitrary = new ToolStripMenuItem();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.miFixUnfix_elements = new ToolStripMenuItem();
			this.miUnveil_elements = new ToolStripMenuItem();
			this.toolStripSeparator5 = new ToolStripSeparator();
			this.miDefaultView_group = new ToolStripMenuItem();
			this.menuOnEmpty = new ContextMenuStrip(this.components);
			this.miFont = new ToolStripMenuItem();
			this.toolStripSeparator6 = new ToolStripSeparator();
			this.miDefaultView_Form = new ToolStripMenuItem();
			this.menuOnBtnFormat.SuspendLayout();
			this.menuOnBtnSwap.SuspendLayout();
			this.menuOnCheckBox.SuspendLayout();
			this.menuOnNumeric.SuspendLayout();
			this.menuOnGroupArbitrary.SuspendLayout();
			this.menuOnEmpty.SuspendLayout();
			this.SuspendLayout();
			// 
			// textStep
			// 
			this.textStep.Location = new Point(81, 179);
			this.textStep.MaximumSize = new Size(100, 50);
			this.textStep.MaxLength = 20;
			this.textStep.MinimumSize = new Size(30, 20);
			this.textStep.Name = "textStep";
			this.textStep.Size = new Size(90, 22);
			this.textStep.TabIndex = 114;
			this.textStep.Text = "textStep";
			this.textStep.KeyPress += new KeyPressEventHandler(this.KeyPress_Step);
			// 
			// textRB
			// 
			this.textRB.Location = new Point(81, 241);
			this.textRB.MaximumSize = new Size(100, 50);
			this.textRB.MaxLength = 20;
			this.textRB.MinimumSize = new Size(30, 20);
			this.textRB.Name = "textRB";
			this.textRB.Size = new Size(90, 22);
			this.textRB.TabIndex = 115;
			this.textRB.Text = "textRB";
			this.textRB.KeyPress += new KeyPressEventHandler(this.KeyPress_textRB);
			// 
			// textLT
			// 
			this.textLT.Location = new Point(81, 97);
			this.textLT.MaximumSize = new Size(100, 50);
			this.textLT.MaxLength = 20;
			this.textLT.MinimumSize = new Size(30, 20);
			this.textLT.Name = "textLT";
			this.textLT.Size = new Size(90, 22);
			this.textLT.TabIndex = 113;
			this.textLT.Text = "textLT";
			this.textLT.KeyPress += new KeyPressEventHandler(this.KeyPress_textLT);
			// 
			// menuOnBtnFormat
			// 
			this.menuOnBtnFormat.Items.AddRange(new ToolStripItem[] {
				this.miFont_Button,
				this.miColor_Button,
				this.miBackGradient_Button,
				this.miBackColor_Button,
				this.toolStripSeparator1,
				this.miHide_btnText});
			this.menuOnBtnFormat.Name = "menuOnCmnt";
			this.menuOnBtnFormat.ShowCheckMargin = true;
			this.menuOnBtnFormat.ShowImageMargin = false;
			this.menuOnBtnFormat.Size = new Size(237, 120);
			this.menuOnBtnFormat.Opening += new CancelEventHandler(this.Opening_menuOnBtnFormat);
			// 
			// miFont_Button
			// 
			this.miFont_Button.Name = "miFont_Button";
			this.miFont_Button.Size = new Size(236, 22);
			this.miFont_Button.Text = "Font...";
			this.miFont_Button.Click += new EventHandler(this.Click_miFont_Button);
			// 
			// miColor_Button
			// 
			this.miColor_Button.Name = "miColor_Button";
			this.miColor_Button.Size = new Size(236, 22);
			this.miColor_Button.Text = "Color (text)...";
			this.miColor_Button.Click += new EventHandler(this.Click_miColor_Button);
			// 
			// miBackGradient_Button
			// 
			this.miBackGradient_Button.Name = "miBackGradient_Button";
			this.miBackGradient_Button.Size = new Size(236, 22);
			this.miBackGradient_Button.Text = "Background (gradient)";
			this.miBackGradient_Button.Click += new EventHandler(this.Click_miBackGradient_Button);
			// 
			// miBackColor_Button
			// 
			this.miBackColor_Button.Name = "miBackColor_Button";
			this.miBackColor_Button.Size = new Size(236, 22);
			this.miBackColor_Button.Text = "Background...";
			this.miBackColor_Button.Click += new EventHandler(this.Click_miBackColor_Button);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(233, 6);
			// 
			// miHide_btnText
			// 
			this.miHide_btnText.Name = "miHide_btnText";
			this.miHide_btnText.Size = new Size(236, 22);
			this.miHide_btnText.Text = "Hide";
			this.miHide_btnText.Click += new EventHandler(this.Click_miHide_btnText);
			// 
			// menuOnBtnSwap
			// 
			this.menuOnBtnSwap.Items.AddRange(new ToolStripItem[] {
				this.miHide_btnDraw});
			this.menuOnBtnSwap.Name = "menuOnDrawBtn";
			this.menuOnBtnSwap.ShowImageMargin = false;
			this.menuOnBtnSwap.Size = new Size(95, 26);
			// 
			// miHide_btnDraw
			// 
			this.miHide_btnDraw.Name = "miHide_btnDraw";
			this.miHide_btnDraw.Size = new Size(94, 22);
			this.miHide_btnDraw.Text = "Hide";
			this.miHide_btnDraw.Click += new EventHandler(this.Click_miHide_btnSwap);
			// 
			// menuOnCheckBox
			// 
			this.menuOnCheckBox.Items.AddRange(new ToolStripItem[] {
				this.miModify_CheckBox,
				this.toolStripSeparator2,
				this.miHide_CheckBox});
			this.menuOnCheckBox.Name = "menuOnCheckBox";
			this.menuOnCheckBox.ShowImageMargin = false;
			this.menuOnCheckBox.Size = new Size(125, 54);
			// 
			// miModify_CheckBox
			// 
			this.miModify_CheckBox.Name = "miModify_CheckBox";
			this.miModify_CheckBox.Size = new Size(124, 22);
			this.miModify_CheckBox.Text = "Modify...";
			this.miModify_CheckBox.Click += new EventHandler(this.Click_miModify_CheckBox);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(121, 6);
			// 
			// miHide_CheckBox
			// 
			this.miHide_CheckBox.Name = "miHide_CheckBox";
			this.miHide_CheckBox.Size = new Size(124, 22);
			this.miHide_CheckBox.Text = "Hide";
			this.miHide_CheckBox.Click += new EventHandler(this.Click_miHide_CheckBox);
			// 
			// menuOnNumeric
			// 
			this.menuOnNumeric.Items.AddRange(new ToolStripItem[] {
				this.miModify_Numeric,
				this.toolStripSeparator3,
				this.miHide_Numeric});
			this.menuOnNumeric.Name = "menuOnCheckBox";
			this.menuOnNumeric.ShowImageMargin = false;
			this.menuOnNumeric.Size = new Size(125, 54);
			this.menuOnNumeric.Opening += new CancelEventHandler(this.Opening_menuOnNumeric);
			// 
			// miModify_Numeric
			// 
			this.miModify_Numeric.Name = "miModify_Numeric";
			this.miModify_Numeric.Size = new Size(124, 22);
			this.miModify_Numeric.Text = "Modify...";
			this.miModify_Numeric.Click += new EventHandler(this.Click_miModify_Numeric);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(121, 6);
			// 
			// miHide_Numeric
			// 
			this.miHide_Numeric.Name = "miHide_Numeric";
			this.miHide_Numeric.Size = new Size(124, 22);
			this.miHide_Numeric.Text = "Hide";
			this.miHide_Numeric.Click += new EventHandler(this.Click_miHide_Numeric);
			// 
			// menuOnGroupArbitrary
			// 
			this.menuOnGroupArbitrary.Items.AddRange(new ToolStripItem[] {
				this.miModify_groupArbitrary,
				this.toolStripSeparator4,
				this.miFixUnfix_elements,
				this.miUnveil_elements,
				this.toolStripSeparator5,
				this.miDefaultView_group});
			this.menuOnGroupArbitrary.Name = "menuOnGroupArbitrary";
			this.menuOnGroupArbitrary.ShowImageMargin = false;
			this.menuOnGroupArbitrary.Size = new Size(200, 104);
			this.menuOnGroupArbitrary.Opening += new CancelEventHandler(this.Opening_menuOnGroupArbitrary);
			// 
			// miModify_groupArbitrary
			// 
			this.miModify_groupArbitrary.Name = "miModify_groupArbitrary";
			this.miModify_groupArbitrary.Size = new Size(199, 22);
			this.miModify_groupArbitrary.Text = "Modify...";
			this.miModify_groupArbitrary.Click += new EventHandler(this.Click_miModify_groupArbitrary);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new Size(196, 6);
			// 
			// miFixUnfix_elements
			// 
			this.miFixUnfix_elements.Name = "miFixUnfix_elements";
			this.miFixUnfix_elements.Size = new Size(199, 22);
			this.miFixUnfix_elements.Text = "Fix/unfix elements";
			this.miFixUnfix_elements.Click += new EventHandler(this.Click_miFixUnfix_elements);
			// 
			// miUnveil_elements
			// 
			this.miUnveil_elements.Name = "miUnveil_elements";
			this.miUnveil_elements.Size = new Size(199, 22);
			this.miUnveil_elements.Text = "Unveil elements";
			this.miUnveil_elements.Click += new EventHandler(this.Click_miUnveil_elements);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new Size(196, 6);
			// 
			// miDefaultView_group
			// 
			this.miDefaultView_group.Name = "miDefaultView_group";
			this.miDefaultView_group.Size = new Size(199, 22);
			this.miDefaultView_group.Text = "Default view (group)";
			this.miDefaultView_group.Click += new EventHandler(this.Click_miDefaultView_group);
			// 
			// menuOnEmpty
			// 
			this.menuOnEmpty.Items.AddRange(new ToolStripItem[] {
				this.miFont,
				this.toolStripSeparator6,
				this.miDefaultView_Form});
			this.menuOnEmpty.Name = "menuOnEmpty";
			this.menuOnEmpty.ShowImageMargin = false;
			this.menuOnEmpty.Size = new Size(194, 54);
			// 
			// miFont
			// 
			this.miFont.Name = "miFont";
			this.miFont.Size = new Size(193, 22);
			this.miFont.Text = "Font...";
			this.miFont.Click += new EventHandler(this.Click_miFont);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new Size(190, 6);
			// 
			// miDefaultView_Form
			// 
			this.miDefaultView_Form.Name = "miDefaultView_Form";
			this.miDefaultView_Form.Size = new Size(193, 22);
			this.miDefaultView_Form.Text = "Default view (form)";
			this.miDefaultView_Form.Click += new EventHandler(this.Click_miDefaultView);
			// 
			// Form_Tuning_VerScale
			// 
			this.AutoScaleDimensions = new SizeF(8F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(619, 521);
			this.Controls.Add(this.textStep);
			this.Controls.Add(this.textRB);
			this.Controls.Add(this.textLT);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Tuning_VerScale";
			this.ShowIcon = false;
			this.Text = "Tuning vertical scale";
			this.Load += new EventHandler(this.OnLoad);
			this.MouseUp += new MouseEventHandler(this.OnMouseUp);
			this.MouseDoubleClick += new MouseEventHandler(this.OnMouseDoubleClick);
			this.ClientSizeChanged += new EventHandler(this.OnClientSizeChanged);
			this.Paint += new PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new MouseEventHandler(this.OnMouseMove);
			this.menuOnBtnFormat.ResumeLayout(false);
			this.menuOnBtnSwap.ResumeLayout(false);
			this.menuOnCheckBox.ResumeLayout(false);
			this.menuOnNumeric.ResumeLayout(false);
			this.menuOnGroupArbitrary.ResumeLayout(false);
			this.menuOnEmpty.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Designer


		//******************************  Common properties  ***************************//
		#region Common properties

		int m_version = 706;	// ver. 1.0.706, the latest change

		/// <summary>
		/// Appended to the path from Auxi_DLL_Internal.PathDefinedByExecutable to form the HKCU
		/// subkey used by both SaveIntoRegistry and RestoreFromRegistry.
		/// </summary>
		const string strAddRegKey = "Form_Tuning_VerScale";
		/// <summary>
		/// Name of the multi-string value holding six strings: version, client width, client
		/// height, font name, font size in points and font style; RestoreFromRegistry ignores the
		/// value unless it has exactly six entries.
		/// </summary>
		const string nameMain = "Main";

		// info
		string txtInfo = "There are menus on some elements, on groups, and at empty places.\n" +
			"Scale has 6 different parts; at least one must be visible; 63 variants\nare regulated by check boxes in \"Numbers\" and \"Line\" groups.\n" +
			"Movement and rotation of Sample causes identical move by all scale numbers.\n" +
			"Lining (and rotation center) is marked in red; click any violet spot\nto change this center.  Sample is moved by any point inside its frame.\n" +
			"Left double click on groups or information opens a tuning form.";

		/// <summary>
		/// Passed to the ScaleSketch constructor, and also added to the sketch's x offset when the
		/// scale's PositionCoefficient is at least 0.5.
		/// </summary>
		int halfline = 30;
		/// <summary>
		/// Side of the square logo button pinned to the lower-left corner; the info block starts
		/// one spacing to the right of it.
		/// </summary>
		float fLogoSide = 20f;		// rect around logo; for modifications it should be crossline
		/// <summary>
		/// Side of every square drawing button, and the height of the Format text button.
		/// </summary>
		int nBtnSize = 30; // button side
		int nMaxAllowedTicks = 20;
		/// <summary>
		/// Upper cap for the subticks spinner's maximum in SubticksRegulationByTicks: a tick length
		/// of 20 gives min(19, 16) = 16.
		/// </summary>
		int nMaxAllowedSubticks = 16;
		#endregion Common properties


		//*****************************  Specified part  *******************************//
		#region Specified properties

		Scale scale;				// definition of scale

		#endregion Specified properties


		//*****************************  Changing out  ***************************//
		#region Changing out

		EventHandler changedHandler;		// out: raisevent
		/// <summary>
		/// Raised by UpdateSourceForm after each edit written into the scale, so the owner can
		/// redraw with the new values.
		/// </summary>
		public event EventHandler Changed {
			add { changedHandler += value; }
			remove { changedHandler -= value; }
		}
		#endregion Changing out


		//*****************************  Mouse position  ***************************//
		#region Mouse position

		Point ptInit;
		/// <summary>
		/// Compared with ptMouse_Up to tell a click (distance of 3 or less) from a drag, and used
		/// as the screen position for showing context menus.
		/// </summary>
		Point ptMouse_Down;		// point of latest mouse left or right button press
		/// <summary>
		/// Converted to screen coordinates as the place where the Modify dialogs of check boxes,
		/// spinners and groups open.
		/// </summary>
		Point ptMouse_Up;		// point of latest mouse left or right button release

		#endregion Mouse position


		//*****************************  Fonts and colors  ***************************//
		#region Fonts and colors

		Font m_fntSelected;
		/// <summary>
		/// This brush and the two pens paint the arrows and lines on the swap and flip buttons.
		/// </summary>
		SolidBrush brushOnBtns = new SolidBrush(SystemColors.MenuHighlight);
		Pen penOnBtns_2 = new Pen(SystemColors.MenuHighlight, 2f);
		Pen penOnBtns_1 = new Pen(SystemColors.MenuHighlight, 1f);
		

		#endregion Fonts and colors


		//**********************  Elements and composition  **********************//
		#region Elements and composition

		// movement
		Mover mover;				// movement service

		// container 1, 2
		Group_ArbitraryElements groupTopNumber;
		Group_ArbitraryElements groupInnerNums;
		Group_ArbitraryElements groupBtmNumber;
		Group_ArbitraryElements groupNumbers;
		Group_ArbitraryElements groupLines;
		/// <summary>
		/// Set on a right click or a left double click on a group; the group menu's Opening and
		/// Click handlers compare its ID with each known group.
		/// </summary>
		Group_ArbitraryElements groupPressed;	// current at right prtess
		Group_RadioButtons groupRadios;

		// button
		CheckBox_GR checkShowTopValue;
		CheckBox_GR checkAdjustToGrid_LT;
		/// <summary>
		/// Set in OnMouseUp on a right click, before the menu is assigned, because the menu
		/// handlers read it.
		/// </summary>
		CheckBox_GR checkboxPressed;		// current at right prtess

		// control (button), solitary
		SolitaryControl scTopValue;
		
		// button
		CheckBox_GR checkShowInnerValues;
		
		// control (button), solitary
		SolitaryControl scGridStep;
		
		// value change
		NumericUpDown_GR numInnerLines;
		/// <summary>
		/// Set in OnMouseUp on a right click; Opening_menuOnNumeric reads its ParentID to decide
		/// whether Hide is allowed.
		/// </summary>
		NumericUpDown_GR numericPressed;	// current at right prtess
		
		// button
		CheckBox_GR checkShowBtmValue;
		CheckBox_GR checkAdjustToGrid_RB;
		
		// control (button), solitary
		SolitaryControl scBtmValue;
		
		// button
		Button_Drawing btnSwapValues_TopBtm;
		Button_Drawing btnClr_Numbers;
		Button_Drawing btnFont_Numbers;
		/// <summary>
		/// Set on a right click on the swap button before menuOnBtnSwap is shown;
		/// Click_miHide_btnSwap checks its ID.
		/// </summary>
		Button_Drawing btnDrawPressed;		// current at right prtess
		Button_Text btnFormat;
		/// <summary>
		/// Set on a right click on btnFormat; every item of menuOnBtnFormat acts on this reference.
		/// </summary>
		Button_Text btnTextPressed;			// current at right prtess

		// sketch of geometry
		ScaleSketch sketch;

		// text
		Text_SpottedSample spottedSample;
		
		// button
		CheckBox_GR checkMainLine;
		CheckBox_GR checkInnerTicks;
		CheckBox_GR checkEndTicks;
		
		// value change
		NumericUpDown_GR numLength_Ticks;
		NumericUpDown_GR numLength_Subticks;
		NumericUpDown_GR numSubIntervals;
		
		// button
		Button_Drawing btnClr_Lines;
		Button_Drawing btnFlipTicks_Hor;
		
		// initial sizes for text controls
		Size sizeValueLT_default;
		Size sizeStep_default;
		Size sizeValueRB_default;

		/// <summary>
		/// Created in OnLoad after the layout is known, because its y position depends on the final
		/// client height.
		/// </summary>
		Button_Drawing btnLogo;
		Info_Resizable info;

		#endregion Elements and composition

		/// <summary>
		/// Set at the end of OnLoad; until then OnClientSizeChanged and RenewMover skip work, since
		/// ClientSize can change during restore or DefaultView while btnLogo is still null.
		/// </summary>
		bool bAfterInit;
		/// <summary>
		/// True only if RestoreFromRegistry rebuilt every element; any missing piece leaves it
		/// false so OnLoad falls back to DefaultView.
		/// </summary>
		bool bRestored;


		//***********************  Construction and precess  ************************//
		#region Construction and precess
		// --------------------  Construction   --------------------//

		public Form_Tuning_VerScale(Scale scaleSrc, Point ptScreen) {
			// Must run first so that the text boxes exist and their designer sizes can be captured
			// below.
			InitializeComponent();

			// The Mover is bound to this form and holds every movable element; RenewMover clears
			// and refills it.
			mover = new Mover(this);
			scale = scaleSrc;
			ptInit = ptScreen;					// location on screen
			sizeValueLT_default = textLT.Size;	// to restore later, if change
			sizeStep_default = textStep.Size;	// to restore later, if change
			sizeValueRB_default = textRB.Size;	// to restore later, if change

			// Starts as the form font; RestoreFromRegistry or the Font menu may replace it, and
			// all element fonts follow it.
			m_fntSelected = Font;
		}


		// ---------------------------------  Load and close  -------------------------------------//
		#region Load and close

		private void OnLoad(object sender, EventArgs e) {
			// Restore is tried first; if it stops at any missing piece, DefaultView builds a
			// complete layout and replaces any elements that were partly restored.
			RestoreFromRegistry();
			if(!bRestored)
				DefaultView();	// not restored

			// service
			btnLogo = new Button_Drawing(this, mover, new RectangleF(1f, ClientSize.Height - (fLogoSide + 1f), fLogoSide, fLogoSide), new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
			btnLogo.Resizing = Resizing.None;
			btnLogo.Movable = false;

			// Registers this form with the scale; OnFormClosing sets it back to null.
			scale.VerParamsForm = this;
			Location = Auxi_Common.FormPosition(this, ptInit, 
				SystemInformation.PrimaryMonitorSize.Width * 3 / 4, 
				SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 
				0);

			// Every element exists by now, whether restored or default, so the Mover can be filled
			// and the values copied into the controls.
			RenewMover();
			UpdateViewByScale();
			bAfterInit = true;
		}

		/// <summary>
		/// Detaches the form from the scale before the layout is saved to the registry.
		/// </summary>
		private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			scale.VerParamsForm = null;
			SaveIntoRegistry();
		}

		/// <summary>
		/// Keeps the logo pinned to the lower-left corner when the client area changes; ignored
		/// before OnLoad has finished because btnLogo may not exist yet.
		/// </summary>
		private void OnClientSizeChanged(object sender, EventArgs e) {
			if(bAfterInit) {
				btnLogo.Location = new PointF(1f, ClientSize.Height - (fLogoSide + 1f));
				Invalidate();
			}
		}

		private void UpdateViewByScale() {
			// Copies the whole scale state into the controls in an order that matters: the radio
			// choice is set before EnableStatus_byGridOrigin reads it, and the six show check
			// boxes are set before EnableStatus_SixCheckers counts them; immutable flags are
			// applied last so they can only disable.
			ShowPhysParams();

			// origin state
			groupRadios.SelectButton((scale.GridOrigin == GridOrigin.ByStep) ? 0 : 1);
			EnableStatus_byGridOrigin();

			// button controls to show elements
			checkShowTopValue.Checked = scale.ShowNumLT;
			checkShowInnerValues.Checked = scale.ShowNumInner;
			checkShowBtmValue.Checked = scale.ShowNumRB;

			FillGroupLines();

			EnableStatus_btnClr_Lines();
			EnableStatus_btnFlipTicks();
			EnableStatus_SixCheckers();
			ViewByImmutableParams();
		}

		// default view; 
		private void DefaultView() {
			// Builds Numbers and Lines side by side with the info block below them, and then sizes
			// the client area to the wider of Lines and info and to the bottom of info; setting
			// ClientSize fires OnClientSizeChanged.
			if(m_fntSelected == null)
				m_fntSelected = Font;

			Spaces sp = new Spaces(this, m_fntSelected);
			float y;

			// groupNumbers
			float x = sp.FormSideSpace;
			// The extra 8 pixels on top of the form's top spacing leave room above the first group
			// frame.
			y = sp.FormTopSpace + 8;
			DefaultView_groupNumbers(new PointF(x, y));		// set groupNumbers

			// groupLines
			x = groupNumbers.Right + sp.Hor_betweenFrames;
			// Lines starts one frame spacing right of Numbers and shares its top.
			DefaultView_groupLines(new PointF(x, y));	// set groupLines

			// info
			x = fLogoSide + sp.Hor_betweenFrames;
			// Info sits right of the logo column and one spacing below the Numbers group.
			y = groupNumbers.Bottom + sp.Ver_betweenFrames;
			info = new Info_Resizable(this, mover, new PointF(x, y), 
				txtInfo, Font, ForeColor, Color.Yellow);

			// form
			ClientSize = Size.Round(new SizeF(Math.Max(groupLines.Right, info.Right) + sp.FormSideSpace, info.Bottom + sp.FormBtmSpace));
		}

		// groupNumbers
		private void DefaultView_groupNumbers(PointF ptLT) {
			// Lays out Top, Inner and Bottom stacked 20 pixels inside the given corner, adds the
			// buttons, the sketch and the sample to their right, and creates groupNumbers last so
			// every element its delegates read already exists.
			Spaces sp = new Spaces(this,  m_fntSelected);
			float x = ptLT.X + 20;
			float y = ptLT.Y + 20;

			// groupTopNumber
			DefaultView_groupTopNumber(new PointF(x, y));		// set groupTopNumber

			// groupInnerNums
			y = groupTopNumber.Bottom + sp.Ver_betweenFrames + 4f;
			// Each subgroup starts one frame spacing plus 4 pixels below the previous subgroup.
			DefaultView_groupInnerNums(new PointF(x, y));

			// groupBtmNumber
			y = groupInnerNums.Bottom + sp.Ver_betweenFrames + 4f;
			DefaultView_groupBtmNumber(new PointF(x, y));

			// Top of the Top frame, so the three square buttons align with it.
			float t = groupTopNumber.FrameArea.Top;

			// Top/Btm swap
			x = groupTopNumber.Right + 30;	
			// The swap button is 30 pixels right of the Top group, with the color and font buttons
			// following it 2 pixels apart.
			btnSwapValues_TopBtm = new Button_Drawing(this, this.mover, 
				new RectangleF(x, t, nBtnSize, nBtnSize), 
				new Delegate_DrawInRect(DrawSwapValuesTB_onBtn));
			btnSwapValues_TopBtm.Resizing = Resizing.None;

			// btnClr_Numbers
			x = btnSwapValues_TopBtm.Right + 2;
			btnClr_Numbers = new Button_Drawing(this, this.mover, 
				new RectangleF(x, t, nBtnSize, nBtnSize), 
				new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
			btnClr_Numbers.Resizing = Resizing.None;

			// btnFont_Numbers
			x = btnClr_Numbers.Right + 2;
			btnFont_Numbers = new Button_Drawing(this, this.mover, 
				new RectangleF(x, t, nBtnSize, nBtnSize),
				new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
			btnFont_Numbers.Resizing = Resizing.None;

			// btnFormat
			btnFormat = new Button_Text(this, this.mover, 
				new RectangleF(btnSwapValues_TopBtm.Left, btnSwapValues_TopBtm.Bottom + sp.Ver_betweenFrames, 100, nBtnSize),
				"Format", m_fntSelected);

			// The sample text always uses this font; the Font menu does not change it.
			Font fntSample = new Font("Courier", 12);
			string strSample = "Sample";
			float xOr;
			// The sketch anchor x is shifted by halfline or by the measured width of the sample
			// text, depending on which side the PositionCoefficient puts it.
			if(scale.PositionCoefficient >= 0.5)
				xOr = groupBtmNumber.Right + 20 + halfline;
			else
				xOr = groupBtmNumber.Right + 20 + Auxi_Geometry.String_Measure(this, strSample, fntSample).Width;

			// The vertical sketch is anchored at the vertical middle of the Bottom group frame and
			// uses the scale's line color.
			sketch = new ScaleSketch(ScaleSketchOrigin.NumScale, LineDir.Ver, 
				new PointF(xOr, Auxi_Geometry.Middle(groupBtmNumber.FrameArea).Y), 
				halfline, 0, scale.LineColor);
			// The sample is then placed at the sketch anchor plus the scale's rotation-center
			// shift, so sample and scale share the same offset.
			SetSketchTicks();

			// spottedSample
			spottedSample = new Text_SpottedSample(this, sketch.Anchor + new SizeF(scale.RotCenterXshift, scale.RotCenterYshift),
				scale.RotationCenter, strSample, fntSample, scale.NumbersAngle, Color.Black);

			// container 1 numbers
			groupNumbers = new Group_ArbitraryElements(this, mover, ptLT, new GroupParameters(this, m_fntSelected),
				"Numbers", new Delegate_Bounds (ElemsArea_groupNumbers), new Delegate_Draw(DrawElems_groupNumbers),
				new Delegate_Move(SynchroMove_groupNumbers), new Delegate_IntoMover(IntoMover_groupNumbers));
		}

		// groupTopNumber
		private void DefaultView_groupTopNumber(PointF ptLT) {

			// Resets the top text box to its designer size at the given corner, puts the Adjust
			// box under it and the Show box above it, and then builds the Top group.
			Spaces sp = new Spaces(this,  m_fntSelected);

			textLT.Font = m_fntSelected;
			textLT.Bounds = new Rectangle(Point.Round(ptLT), sizeValueLT_default);
			// Each call wraps the text box in a new SolitaryControl, so earlier wrappers must be
			// replaced in the Mover through RenewMover.
			scTopValue = new SolitaryControl(textLT);

			// checkAdjustToGrid_LT
			checkAdjustToGrid_LT = new CheckBox_GR(this, this.mover, new PointF(ptLT.X, scTopValue.Bottom + sp.VerMin),
				"Adjust to grid", m_fntSelected);

			// checkShowTopValue (to show value)
			checkShowTopValue = new CheckBox_GR(this, this.mover, new PointF(100, 100), "Show", m_fntSelected);
				// The Show box is first created at a placeholder point and moved once its text is
				// set to the west side.
				checkShowTopValue.SetTextPosition(Side.W, SideAlignment.Center);
				// x is the larger of the two right edges minus one square side, and y puts the box
				// above the text box by its own height plus a small gap.
				checkShowTopValue.Location = new PointF(Math.Max(textLT.Right, checkAdjustToGrid_LT.Right) - CheckBox_GR.SquareSide,
					textLT.Top - (checkShowTopValue.Height + sp.VerMin));

			// container 1 'Top'
			groupTopNumber = new Group_ArbitraryElements(this, mover, ptLT, new GroupParameters(this, m_fntSelected), 
				"Top", new Delegate_Bounds (ElemsArea_groupTopNumber), new Delegate_Draw(DrawElems_groupTopNumber),
				new Delegate_Move(SynchroMove_groupTopNumber), new Delegate_IntoMover(IntoMover_groupTopNumber));
		}

		// groupInnerNums
		private void DefaultView_groupInnerNums(PointF ptLT) {
			// with radio buttons
			Spaces sp = new Spaces(this, m_fntSelected);

			// Provisional position of the step text box; it is shifted later to sit right of the
			// radio buttons.
			float x = ptLT.X + 100;
			float y = ptLT.Y + 40;
			textStep.Font = m_fntSelected;
			textStep.Bounds = new Rectangle((int)x, (int)y, sizeStep_default.Width, sizeStep_default.Height);
			// The spinner is created one minimal gap below the step box and 8 pixels further
			// right.
			scGridStep = new SolitaryControl(textStep);

			// Inner lines
			numInnerLines = new NumericUpDown_GR(this, this.mover, new RectangleF(x + 8, textStep.Bottom + sp.VerMin, 50, 20),
				m_fntSelected, 2, 20, 5, 1);
			numInnerLines.SliderShape = NumericSliderShape.Strip;
			numInnerLines.SliderColor = Color.Lime;

			// radio buttons
			List<RadioButton_GR> lst = new List<RadioButton_GR>();
			x = ptLT.X;
			// The first radio is centred on the step text box and the second on the spinner's main
			// area, so each radio lines up with the value it selects.
			float yRadio1 = (textStep.Top + textStep.Bottom) / 2;	// 1st text
			lst.Add(new RadioButton_GR(this, this.mover,
				new PointF(x, yRadio1), "step", m_fntSelected));

			float yRadio2 = Auxi_Geometry.Middle(numInnerLines.MainElementArea).Y; // 2nd text
			lst.Add(new RadioButton_GR(this, this.mover,
				new PointF(x, yRadio2), "lines", m_fntSelected));

			// container for radios and spinners
			Pen pen = new Pen(Color.DarkGray);
			// The radio group gets a dash-dot dark gray frame and minimal frame spaces instead of
			// the defaults.
			pen.DashStyle = DashStyle.DashDot;
			GroupGeneralParams ggpar = new GroupGeneralParams(this);		// default
			ggpar.FramePen = pen;											// change pen
			ggpar.FrameSpaces = GroupGeneralParams.MinimumFrameSpaces;		// decrease spaces

			// The radios start with index 0 selected; UpdateViewByScale later selects the index
			// that matches scale.GridOrigin.
			groupRadios = new Group_RadioButtons(this, this.mover, PointF.Empty,
				ggpar, null, lst, 0);

			// step and lines to the right of radios
			int dxShift = (int)(groupRadios.Right + sp.Hor_betweenFrames) - textStep.Left;
			// Moves step box and spinner right of the radios; if radios end at 150, the spacing is
			// 10 and the step box starts at 200, the shift is -40.
			scGridStep.Move(dxShift, 0);
			numInnerLines.Move(dxShift, 0);

			checkShowInnerValues = new CheckBox_GR(this, this.mover, new PointF(100, 100), "Show", m_fntSelected);
			checkShowInnerValues.SetTextPosition(Side.W, SideAlignment.Center);
			// Same right-alignment rule as for the Show box of the Top group, but with the frame
			// spacing as the gap.
			x = Math.Max(textStep.Right, numInnerLines.Right) - CheckBox_GR.SquareSide;
			y = textStep.Top - (checkShowInnerValues.Height + sp.Ver_betweenFrames);
			checkShowInnerValues.Location = new PointF(x, y);	// to show value

			// container 1 'Inner'
			groupInnerNums = new Group_ArbitraryElements(this, mover, ptLT, new GroupParameters(this, m_fntSelected),
				"Inner", new Delegate_Bounds (ElemsArea_groupInnerNums), new Delegate_Draw(DrawElems_groupInnerNums),
				new Delegate_Move(SynchroMove_groupInnerNums), new Delegate_IntoMover(IntoMover_groupInnerNums));
			// Links the spinner to its group so Opening_menuOnNumeric can tell it is not in Lines.
			numInnerLines.ParentID = groupInnerNums.ID;
		}

		// groupBtmNumber
		private void DefaultView_groupBtmNumber(PointF ptLT) {
			// Mirrors the Top layout for the bottom value: text box, Adjust box below and Show box
			// above, then the Bottom group.
			Spaces sp = new Spaces(this,  m_fntSelected);

			textRB.Font = m_fntSelected;
			textRB.Bounds = new Rectangle(Point.Round(ptLT), sizeValueRB_default);
			scBtmValue = new SolitaryControl(textRB);

			// checkAdjustToGrid_RB
			checkAdjustToGrid_RB = new CheckBox_GR(this, this.mover, new PointF(ptLT.X, scBtmValue.Bottom + sp.VerMin),
				"Adjust to grid", m_fntSelected);

			// checkShowBtmValue (to show value)
			checkShowBtmValue = new CheckBox_GR(this, this.mover, new PointF(100, 100), "Show", m_fntSelected);
				// Placed at a placeholder first, then moved once its text is on the west side.
				checkShowBtmValue.SetTextPosition(Side.W, SideAlignment.Center);
				checkShowBtmValue.Location = new PointF(Math.Max(textRB.Right, checkAdjustToGrid_RB.Right) - CheckBox_GR.SquareSide,
					textRB.Top - (checkShowBtmValue.Height + sp.VerMin));

			// container 1 'Bottom'
			groupBtmNumber = new Group_ArbitraryElements(this, mover, ptLT, new GroupParameters(this, m_fntSelected),
				"Bottom", new Delegate_Bounds (ElemsArea_groupBtmNumber), new Delegate_Draw(DrawElems_groupBtmNumber),
				new Delegate_Move(SynchroMove_groupBtmNumber), new Delegate_IntoMover(IntoMover_groupBtmNumber));
		}

		// groupLines
		private void DefaultView_groupLines(PointF ptLT) {
			// Stacks three check boxes and three spinners 20 pixels inside the corner, puts the
			// color and flip buttons right of the widest check box, and builds the Lines group.
			Spaces sp = new Spaces(this,  m_fntSelected);
			float x = ptLT.X + 20;
			float y = ptLT.Y + 20;

			checkMainLine = new CheckBox_GR(this, this.mover, new PointF(x, y),
					"Main line", m_fntSelected);

			// Each check box starts one minimal gap below the previous one.
			y = checkMainLine.Location.Y + checkMainLine.Height + sp.VerMin;
			checkInnerTicks = new CheckBox_GR(this, this.mover, new PointF(x, y),
					"Inner ticks", m_fntSelected);

			y = checkInnerTicks.Location.Y + checkInnerTicks.Height + sp.VerMin;
			checkEndTicks = new CheckBox_GR(this, this.mover, new PointF(x, y),
					"End ticks", m_fntSelected);

			float dx = 50;
			// ticks length
			numLength_Ticks = new NumericUpDown_GR(this, this.mover, new RectangleF(x, checkEndTicks.Bottom + sp.Ver_betweenFrames, dx, 20), 
				m_fntSelected, 0, 20, 10, 1, "Length (ticks)");
			// Tick length spinner, placed one frame spacing below the End ticks box; the subticks
			// and subintervals spinners follow at minimal gaps.
			numLength_Ticks.SliderColor = Color.LightCyan;

			// subticks length
			numLength_Subticks = new NumericUpDown_GR(this, this.mover, new RectangleF(x, numLength_Ticks.Bottom + sp.VerMin, dx, 20), 
				m_fntSelected, 0, 16, 6, 1,
				"Length (subticks)");
			numLength_Subticks.SliderColor = Color.LightPink;

			// subintervals
			numSubIntervals = new NumericUpDown_GR(this, this.mover, new RectangleF(x, numLength_Subticks.Bottom + sp.VerMin, dx, 20), 
				m_fntSelected, 1, 10, 2, 1,
				"Subintervals");
			numSubIntervals.SliderColor = Color.LightBlue;

			// colorB
			x = Math.Max(Math.Max(checkMainLine.Right, checkInnerTicks.Right), checkEndTicks.Right) + nBtnSize;
			// x is the widest check box right edge plus one button side.
			btnClr_Lines = new Button_Drawing(this, this.mover, 
				new RectangleF(x, checkMainLine.Top, nBtnSize, nBtnSize), 
				new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
			btnClr_Lines.Resizing = Resizing.None;

			// btnFlipTicks_Hor
			btnFlipTicks_Hor = new Button_Drawing(this, this.mover, 
				new RectangleF(x, btnClr_Lines.Bottom + sp.VerMin, nBtnSize, nBtnSize), 
				new Delegate_DrawInRect(DrawFlipTicks_Hor_onBtn));
			btnFlipTicks_Hor.Resizing = Resizing.None;

			// container 1 Lines
			groupLines = new Group_ArbitraryElements(this, mover, ptLT, new GroupParameters(this, m_fntSelected),
				"Lines", new Delegate_Bounds (ElemsArea_groupLines), new Delegate_Draw(DrawElems_groupLines),
				new Delegate_Move(SynchroMove_groupLines), new Delegate_IntoMover(IntoMover_groupLines));
			// These ParentIDs make the Hide item of the numeric menu available for the three Lines
			// spinners.
			numLength_Ticks.ParentID = groupLines.ID;
			numLength_Subticks.ParentID = groupLines.ID;
			numSubIntervals.ParentID = groupLines.ID;
		}

		// --------  groupTopNumber --------//

		private RectangleF ElemsArea_groupTopNumber() {
			// The text box is always included; hidden check boxes are left out so the frame
			// shrinks around what is shown.
			RectangleF rc = scTopValue.RectAround;
			if(checkShowTopValue.Visible)
				rc = RectangleF.Union(rc, checkShowTopValue.RectAround);
			if(checkAdjustToGrid_LT.Visible)
				rc = RectangleF.Union(rc, checkAdjustToGrid_LT.RectAround);
			return rc;
		}

		/// <summary>
		/// Only the graphical check boxes are drawn; the text box is a real control and paints
		/// itself.
		/// </summary>
		private void DrawElems_groupTopNumber(Graphics grfx) {
			checkShowTopValue.Draw(grfx);
			checkAdjustToGrid_LT.Draw(grfx);
		}

		/// <summary>
		/// Moves every member, the text box included, by the same offset as the group frame.
		/// </summary>
		private void SynchroMove_groupTopNumber(int dx, int dy) {
			checkShowTopValue.Move(dx, dy);
			scTopValue.Move(dx, dy);
			checkAdjustToGrid_LT.Move(dx, dy);
		}

		/// <summary>
		/// Hidden check boxes are not registered, so they cannot be caught; a visibility change
		/// therefore needs RenewMover.
		/// </summary>
		private void IntoMover_groupTopNumber(Mover mv, int iPos) {
			mv.Insert(iPos, groupTopNumber);
			if(checkShowTopValue.Visible)
				checkShowTopValue.IntoMover(mv, iPos);
			if(checkAdjustToGrid_LT.Visible)
				checkAdjustToGrid_LT.IntoMover(mv, iPos);
			scTopValue.IntoMover(mv, iPos);
		}

		// --------  groupInnerNums --------//

		private RectangleF ElemsArea_groupInnerNums() {
			// Radios, step box and spinner are always part of the area; only the Show box can be
			// hidden.
			RectangleF rc = RectangleF.Union(RectangleF.Union(groupRadios.RectAround,
				scGridStep.RectAround),
				numInnerLines.RectAround);
			if(checkShowInnerValues.Visible)
				rc = RectangleF.Union(rc, checkShowInnerValues.RectAround);
			return rc;
		}

		/// <summary>
		/// The step text box paints itself as a control, so it is absent here.
		/// </summary>
		private void DrawElems_groupInnerNums(Graphics grfx) {
			checkShowInnerValues.Draw(grfx);
			groupRadios.Draw(grfx);
			numInnerLines.Draw(grfx);
		}

		/// <summary>
		/// Moves all four members by the frame's offset so the layout inside stays fixed.
		/// </summary>
		private void SynchroMove_groupInnerNums(int dx, int dy) {
			checkShowInnerValues.Move(dx, dy);
			groupRadios.Move(dx, dy);
			numInnerLines.Move(dx, dy);
			scGridStep.Move(dx, dy);
		}

		/// <summary>
		/// Only the Show box is skipped when hidden; radios, spinner and step box are always
		/// registered.
		/// </summary>
		private void IntoMover_groupInnerNums(Mover mv, int iPos) {
			mv.Insert(iPos, groupInnerNums);
			if(checkShowInnerValues.Visible)
				checkShowInnerValues.IntoMover(mv, iPos);
			groupRadios.IntoMover(mv, iPos);
			numInnerLines.IntoMover(mv, iPos);
			scGridStep.IntoMover(mv, iPos);
		}

		// --------  groupBtmNumber --------//

		private RectangleF ElemsArea_groupBtmNumber() {
			// Same rule as the Top group: the text box always counts, check boxes only while
			// visible.
			RectangleF rc = scBtmValue.RectAround;
			if(checkShowBtmValue.Visible)
				rc = RectangleF.Union(rc, checkShowBtmValue.RectAround);
			if(checkAdjustToGrid_RB.Visible)
				rc = RectangleF.Union(rc, checkAdjustToGrid_RB.RectAround);
			return rc;
		}

		/// <summary>
		/// The bottom text box is a control and paints itself.
		/// </summary>
		private void DrawElems_groupBtmNumber(Graphics grfx) {
			checkShowBtmValue.Draw(grfx);
			checkAdjustToGrid_RB.Draw(grfx);
		}

		/// <summary>
		/// Moves all three members by the frame's offset.
		/// </summary>
		private void SynchroMove_groupBtmNumber(int dx, int dy) {
			checkShowBtmValue.Move(dx, dy);
			scBtmValue.Move(dx, dy);
			checkAdjustToGrid_RB.Move(dx, dy);
		}

		/// <summary>
		/// Hidden check boxes are left out of the Mover.
		/// </summary>
		private void IntoMover_groupBtmNumber(Mover mv, int iPos) {
			mv.Insert(iPos, groupBtmNumber);
			if(checkShowBtmValue.Visible)
				checkShowBtmValue.IntoMover(mv, iPos);
			if(checkAdjustToGrid_RB.Visible)
				checkAdjustToGrid_RB.IntoMover(mv, iPos);
			scBtmValue.IntoMover(mv, iPos);
		}

		// --------  groupNumbers --------//
		public void DrawSwapValuesTB_onBtn(Graphics grfx, RectangleF rc) {
			// Draws an up triangle and a down triangle joined by a 3-pixel bar; for a 30 by 30
			// rectangle at the origin the up apex is (15, 2), its base at y 10 runs from 7.5 to
			// 22.5, and the down apex is (15, 28).
			float t = rc.Top + 2;
			float yTop = rc.Top + rc.Height/3;
			float yBtm = rc.Bottom - rc.Height/3;
			float b = rc.Bottom - 2;
			float tr = rc.Left + rc.Width/4;
			float md = (rc.Left + rc.Right)/2;
			float bl = rc.Right - rc.Width/4;

			grfx.FillPolygon(brushOnBtns, new PointF[] {new PointF(md,t), new PointF(bl,yTop), new PointF(tr,yTop)} );
			grfx.FillPolygon(brushOnBtns, new PointF[] {new PointF(md,b), new PointF(tr,yBtm), new PointF(bl,yBtm)} );
			grfx.FillRectangle(brushOnBtns, RectangleF.FromLTRB(md-1, yTop-1, md+2, yBtm+1));
		}

		/// <summary>
		/// Subgroups, color and font buttons, sketch and sample always count toward the frame; the
		/// swap and Format buttons only while visible.
		/// </summary>
		private RectangleF ElemsArea_groupNumbers() {
			RectangleF rc = RectangleF.Union(RectangleF.Union(RectangleF.Union(
				RectangleF.Union(RectangleF.Union(RectangleF.Union(
				groupTopNumber.RectAround, 
				groupInnerNums.RectAround),
				groupBtmNumber.RectAround),
				btnClr_Numbers.RectAround),
				btnFont_Numbers.RectAround),
				sketch.RectAround),
				spottedSample.RectAround);
			if(btnSwapValues_TopBtm.Visible)
				rc = RectangleF.Union(rc, btnSwapValues_TopBtm.RectAround);
			if(btnFormat.Visible)
				rc = RectangleF.Union(rc, btnFormat.RectAround);
			return rc;
		}		

		/// <summary>
		/// Sketch and sample are drawn first and the three subgroups last, so the subgroups appear
		/// on top.
		/// </summary>
		private void DrawElems_groupNumbers(Graphics grfx) {
			sketch.Draw(grfx);
			spottedSample.Draw(grfx);
			btnSwapValues_TopBtm.Draw(grfx);
			btnClr_Numbers.Draw(grfx);
			btnFont_Numbers.Draw(grfx);
			btnFormat.Draw(grfx);
			groupTopNumber.Draw(grfx);
			groupInnerNums.Draw(grfx);
			groupBtmNumber.Draw(grfx);
		}

		/// <summary>
		/// Moves every member of Numbers, the nested groups included, by the frame's offset.
		/// </summary>
		private void SynchroMove_groupNumbers(int dx, int dy) {
			sketch.Move(dx, dy);
			spottedSample.Move(dx, dy);
			btnSwapValues_TopBtm.Move(dx, dy);
			btnClr_Numbers.Move(dx, dy);
			btnFont_Numbers.Move(dx, dy);
			btnFormat.Move(dx, dy);
			groupTopNumber.Move(dx, dy);
			groupInnerNums.Move(dx, dy);
			groupBtmNumber.Move(dx, dy);
		}

		/// <summary>
		/// Sketch and sample go in at position 0 rather than iPos; the swap and Format buttons are
		/// registered only while visible.
		/// </summary>
		private void IntoMover_groupNumbers(Mover mv, int iPos) {
			mv.Insert(iPos, groupNumbers);
			sketch.IntoMover(mv, 0);
			spottedSample.IntoMover(mv, 0);
			if(btnSwapValues_TopBtm.Visible)
				btnSwapValues_TopBtm.IntoMover(mv, iPos);
			btnClr_Numbers.IntoMover(mv, iPos);
			btnFont_Numbers.IntoMover(mv, iPos);
			if(btnFormat.Visible)
				btnFormat.IntoMover(mv, iPos);
			groupTopNumber.IntoMover(mv, iPos);
			groupInnerNums.IntoMover(mv, iPos);
			groupBtmNumber.IntoMover(mv, iPos);
		}

		// --------  groupLines --------//

		public void DrawFlipTicks_Hor_onBtn(Graphics grfx, RectangleF rc) {
			// Draws a horizontal two-headed arrow near the bottom and a vertical line with two
			// ticks to its left; for a 30 by 30 rectangle the bar is at y 22.5, the line runs from
			// y 3 to 17.5 at x 15, and the 5-pixel ticks are at about 7.8 and 12.7.
			float ray;

			float yBar = rc.Top + rc.Height*3/4;
			float yTop = yBar - 4;
			float yBtm = yBar + 4;
			float tl = rc.Left + 4;
			float tl2 = tl + 4;
			float tr = rc.Right - 4;
			float tr2 = tr - 4;
			grfx.FillPolygon(brushOnBtns, new PointF[] {new PointF(tl - 1, yBar), new PointF(tl2, yTop - 1), new PointF(tl2, yBtm + 1)});
			grfx.FillPolygon(brushOnBtns, new PointF[] {new PointF(tr, yBar), new PointF(tr2, yBtm), new PointF(tr2, yTop)});
			grfx.DrawLine(penOnBtns_2,new PointF(tl2,yBar),new PointF(tr2+1,yBar));

			// vertical line
			float yvTop = rc.Top + 3;
			float yvBtm = yBar - 5;
			float xv = (rc.Left + rc.Right)/2;
			grfx.DrawLine(penOnBtns_2, new PointF(xv, yvTop), new PointF(xv, yvBtm));

			// two ticks
			ray = yvTop + (yvBtm - yvTop)/3;
			grfx.DrawLine(penOnBtns_1, new PointF(xv, ray), new PointF(xv - 5, ray));
			ray = yvBtm - (yvBtm - yvTop)/3;
			grfx.DrawLine(penOnBtns_1, new PointF(xv, ray), new PointF(xv - 5, ray));
		}

		/// <summary>
		/// The two buttons always count; each check box and spinner only while visible.
		/// </summary>
		private RectangleF ElemsArea_groupLines() {
			RectangleF rc = RectangleF.Union(btnClr_Lines.RectAround,
				btnFlipTicks_Hor.RectAround);
			if(checkMainLine.Visible)
				rc = RectangleF.Union(rc, checkMainLine.RectAround);
			if(checkInnerTicks.Visible)
				rc = RectangleF.Union(rc, checkInnerTicks.RectAround);
			if(checkEndTicks.Visible)
				rc = RectangleF.Union(rc, checkEndTicks.RectAround);
			if(numLength_Ticks.Visible)
				rc = RectangleF.Union(rc, numLength_Ticks.RectAround);
			if(numLength_Subticks.Visible)
				rc = RectangleF.Union(rc, numLength_Subticks.RectAround);
			if(numSubIntervals.Visible)
				rc = RectangleF.Union(rc, numSubIntervals.RectAround);
			return rc;
		}

		/// <summary>
		/// Draws every Lines member; each element draws itself.
		/// </summary>
		private void DrawElems_groupLines(Graphics grfx) {
			checkMainLine.Draw(grfx);
			checkInnerTicks.Draw(grfx);
			checkEndTicks.Draw(grfx);
			numLength_Ticks.Draw(grfx);
			numLength_Subticks.Draw(grfx);
			numSubIntervals.Draw(grfx);
			btnClr_Lines.Draw(grfx);
			btnFlipTicks_Hor.Draw(grfx);
		}

		/// <summary>
		/// Moves every Lines member by the frame's offset.
		/// </summary>
		private void SynchroMove_groupLines(int dx, int dy) {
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
		/// Hidden check boxes and spinners are left out; the two buttons are always registered.
		/// </summary>
		private void IntoMover_groupLines(Mover mv, int iPos) {
			mv.Insert(iPos, groupLines);
			if(checkMainLine.Visible)
				checkMainLine.IntoMover(mv, iPos);
			if(checkInnerTicks.Visible)
				checkInnerTicks.IntoMover(mv, iPos);
			if(checkEndTicks.Visible)
				checkEndTicks.IntoMover(mv, iPos);
			if(numLength_Ticks.Visible)
				numLength_Ticks.IntoMover(mv, iPos);
			if(numLength_Subticks.Visible)
				numLength_Subticks.IntoMover(mv, iPos);
			if(numSubIntervals.Visible)
				numSubIntervals.IntoMover(mv, iPos);
			btnClr_Lines.IntoMover(mv, iPos);
			btnFlipTicks_Hor.IntoMover(mv, iPos);
		}

		// --------  sketch --------//

		// set ticks on sketch
		private void SetSketchTicks() {
			// Turns the scale's tick settings into a signed length for the sketch: length 10 on
			// side W gives -10, and if both inner and end ticks are off the length is 0 whatever
			// TicksLen holds.
			int nTicksLen = scale.TicksLen;
			if(scale.TicksSide == Side.W)
				nTicksLen *= (-1);
			if(!scale.ShowEndTicks && !scale.ShowInnerTicks)
				nTicksLen = 0;
			sketch.TicksLen = nTicksLen;
		}

		#endregion Load and close


		// ---------------------------------  Renew mover  -------------------------------------//
		#region Renew mover

		private void RenewMover() {
			// Rebuilds the Mover from scratch, each top-level object at position 0; call it
			// whenever an element is replaced, hidden, shown or its movability changes, since
			// IntoMover looks at those only when registering.
			mover.Clear();

			// info
			info.IntoMover(mover, 0);

			// logo
			btnLogo.IntoMover(mover, 0);

			// upper group
			groupLines.IntoMover(mover, 0);

			// lower group
			groupNumbers.IntoMover(mover, 0);

			// Before OnLoad finishes the form is not yet shown, so no repaint is requested.
			if(bAfterInit)
				Invalidate();
		}

		#endregion Renew mover


		// ---------------------------------  Paint, show  -------------------------------------//
		#region Paint, show

		private void OnPaint(object sender, PaintEventArgs e) {
			// Draws the top-level objects, each group drawing its own members; the three text
			// boxes are child controls and paint themselves.
			Graphics grfx = e.Graphics;

			// info
			info.Draw(grfx);

			// logo
			btnLogo.Draw(grfx);

			// upper group
			groupLines.Draw(grfx);

			// lower group
			groupNumbers.Draw(grfx);
		}

		// ------------------  View by immutable params  ------------------ //
		private void ViewByImmutableParams() {
			// values on ends
			if((scale.ImmutableParams & Immutable.ValueLT) != 0) {
				// Immutable flags are a bit mask on the scale; this method only disables the
				// matching controls and never re-enables them.
				textLT.Enabled = false;
				checkAdjustToGrid_LT.Enabled = false;
			}
			if((scale.ImmutableParams & Immutable.ValueRB) != 0) {
				textRB.Enabled = false;
				checkAdjustToGrid_RB.Enabled = false;
			}
			if((scale.ImmutableParams & Immutable.ValuesSwap) != 0) {
				btnSwapValues_TopBtm.Enabled = false;
			}
		}


		#endregion Paint, show

		#endregion Construction and precess


		//***************************  Refreshing out  ***************************//
		#region Refreshing

		public void RefreshView() {
			// Public refresh for when the scale changes elsewhere; unlike UpdateViewByScale it
			// leaves the radio choice and the enabled states of the check boxes as they are.
			ShowPhysParams();
			checkShowTopValue.Checked = scale.ShowNumLT;
			checkShowInnerValues.Checked = scale.ShowNumInner;
			checkShowBtmValue.Checked = scale.ShowNumRB;
			FillGroupLines();
			ViewByImmutableParams();
			Invalidate();
		}

		/// <summary>
		/// Copies the line settings into the Lines group, then reapplies the subticks limits
		/// because they depend on the tick length just set.
		/// </summary>
		private void FillGroupLines() {
			checkMainLine.Checked = scale.ShowLine;
			checkInnerTicks.Checked = scale.ShowInnerTicks;
			checkEndTicks.Checked = scale.ShowEndTicks;
			numLength_Ticks.Value = scale.TicksLen;
			numLength_Subticks.Value = scale.SubTicksLen;
			numSubIntervals.Value = scale.SubIntervals;
			SubticksRegulationByTicks();
		}

		/// <summary>
		/// Only rebuilds the Mover, which also repaints once the form is loaded.
		/// </summary>
		public void RedrawSketch() {
			RenewMover();
		}

		#endregion Refreshing


		// ---------------------------------  Parameters straight  -------------------------------------//
		#region Parameters straight

		private void ShowPhysParams() {
			// Values are formatted with the scale's ValuesFormat and read back from the scale, so
			// ends the scale has adjusted to the grid show their adjusted values.
			textLT.Text = scale.ValueLT.ToString(scale.ValuesFormat);
			textRB.Text = scale.ValueRB.ToString(scale.ValuesFormat);
			textStep.Text = scale.GridStep.ToString(scale.ValuesFormat);
			numInnerLines.Value = scale.MinGridLines;
			checkAdjustToGrid_LT.Checked = scale.AdjustLT;
			checkAdjustToGrid_RB.Checked = scale.AdjustRB;
		}

		// Enabled by origin
		private void EnableStatus_byGridOrigin() {
			// Radio 0 enables only the step text box and radio 1 only the spinner, so one of the
			// two inputs is always editable.
			textStep.Enabled = (groupRadios.SelectedButton == 0);
			numInnerLines.Enabled = (groupRadios.SelectedButton == 1);
		}

		// Enabled by visible lines
		private void EnableStatus_btnClr_Lines() {
			// The color button is usable only while at least one line part is shown.
			btnClr_Lines.Enabled = (checkMainLine.Checked || checkInnerTicks.Checked || checkEndTicks.Checked);
		}

		// Enabled by visible ticks
		private void EnableStatus_btnFlipTicks() {
			// Flipping makes sense only while some ticks are shown, so the main line alone does
			// not enable it.
			btnFlipTicks_Hor.Enabled = (checkInnerTicks.Checked || checkEndTicks.Checked);
		}

		// Enabled status by six checkboxes
		private void EnableStatus_SixCheckers() {
			// Keeps at least one of the six visible parts on by counting the checked boxes; with
			// exactly one checked, that box is disabled so it cannot be unchecked, and any other
			// count (two or more, or zero) enables all six.
			int nTrueChecked = 0;
			if(checkShowTopValue.Checked)
				++nTrueChecked;
			if(checkShowInnerValues.Checked)
				++nTrueChecked;
			if(checkShowBtmValue.Checked)
				++nTrueChecked;
			if(checkMainLine.Checked)
				++nTrueChecked;
			if(checkInnerTicks.Checked)
				++nTrueChecked;
			if(checkEndTicks.Checked)
				++nTrueChecked;

			// With only Main line checked, only checkMainLine is disabled; checking Inner ticks
			// makes the count 2 and enables all six again.
			if(nTrueChecked == 1) {
				if(checkShowTopValue.Checked)
					checkShowTopValue.Enabled = false;
				if(checkShowInnerValues.Checked)
					checkShowInnerValues.Enabled = false;
				if(checkShowBtmValue.Checked)
					checkShowBtmValue.Enabled = false;
				if(checkMainLine.Checked)
					checkMainLine.Enabled = false;
				if(checkInnerTicks.Checked)
					checkInnerTicks.Enabled = false;
				if(checkEndTicks.Checked)
					checkEndTicks.Enabled = false;
			} else {								// all enabled
				checkShowTopValue.Enabled = true;
				checkShowInnerValues.Enabled = true;
				checkShowBtmValue.Enabled = true;
				checkMainLine.Enabled = true;
				checkInnerTicks.Enabled = true;
				checkEndTicks.Enabled = true;
			}
		}

		// Subticks length limited by ticks length
		private void SubticksRegulationByTicks() {
			// Subticks must be shorter than ticks: tick length 10 clamps the subticks value to at
			// most 9; length 20 gives a maximum of min(19, 16) = 16.
			int nTicksLen = numLength_Ticks.Value;
			// Below 2 there is no room for subticks, so the spinner is set to 0 with maximum 1 and
			// disabled.
			if(nTicksLen < 2) {			// no subticks
				numLength_Subticks.Value = 0;
				numLength_Subticks.Maximum = 1;
				numLength_Subticks.Enabled = false;
				return;
			}
			int nMax = nTicksLen - 1;
			numLength_Subticks.Value = Math.Min(numLength_Subticks.Value, nMax);
			numLength_Subticks.Maximum = Math.Min(nTicksLen - 1, nMaxAllowedSubticks);
			numLength_Subticks.Enabled = true;
		}

		#endregion Parameters straight


		// ---------------------------------  Events and keypress  -------------------------------------//
		#region Events and KeyPress

		private void KeyPress_textLT(object sender, KeyPressEventArgs e) {
			// Acts only on Enter; a parsed value equal to the bottom value is rejected with a
			// message, and the box is then refilled from the scale, so bad or rejected input
			// reverts to the current top value.
			TextBox tx = (TextBox)sender;
			if(e.KeyChar == '\r') {		//  Enter, gets new value or changes nothing
				double dbl;
				if(Auxi_Convert.GetDouble(tx.Text, "Top value", out dbl, true)) {
					// The two ends must differ: with a bottom of 0, entering 0 here shows the
					// error and changes nothing.
					if(dbl != scale.ValueRB) {
						scale.ValueLT = dbl;
						UpdateSourceForm();
					} else
						MessageBox.Show("Values on two ends must be different", "New range", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				tx.Text = scale.ValueLT.ToString(scale.ValuesFormat);
			}
		}

		/// <summary>
		/// Same as the top value handler, checked against the top value.
		/// </summary>
		private void KeyPress_textRB(object sender, KeyPressEventArgs e) {
			TextBox tx = (TextBox)sender;
			if(e.KeyChar == '\r') {		//  Enter, gets new value or changes nothing
				double dbl;
				if(Auxi_Convert.GetDouble(tx.Text, "Bottom value", out dbl, true)) {
					if(dbl != scale.ValueLT) {
						scale.ValueRB = dbl;
						UpdateSourceForm();
					} else
						MessageBox.Show("Values on two ends must be different", "New range", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				tx.Text = scale.ValueRB.ToString(scale.ValuesFormat);
			}
		}

		/// <summary>
		/// Acts only on Enter; a step of zero or less is refused with a message, and the box is
		/// refilled from the scale.
		/// </summary>
		private void KeyPress_Step(object sender, KeyPressEventArgs e) {
			TextBox tx = (TextBox)sender;
			if(e.KeyChar == '\r') {		//  Enter, gets new value or changes nothing
				double dbl;
				if(Auxi_Convert.GetDouble(tx.Text, "Step value", out dbl, true)) {
					if(dbl > 0) {
						scale.GridStep = dbl;
						// The whole value set is shown again because a new step may move ends that
						// are adjusted to the grid.
						ShowPhysParams();
						UpdateSourceForm();
					} else
						MessageBox.Show("Grid step must be > 0", "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				tx.Text = scale.GridStep.ToString(scale.ValuesFormat);
			}
		}
		#endregion Events and KeyPress


		// ---------------------------------  Mouse events  -------------------------------------//
		#region Mouse events

		private void OnMouseDown(object sender, MouseEventArgs e) {
			// The press point is kept for the click-or-drag test in OnMouseUp and as the menu
			// position.
			ptMouse_Down = e.Location;

			if(mover.Catch(e.Location, e.Button)) {
				// Only the left button presses elements; a right press is caught only so that
				// OnMouseUp can pick a context menu.
				if(e.Button == MouseButtons.Left) {
					GraphicalObject go = mover.CaughtSource;
					int snd = mover.CaughtNode;
					if(go is Info_Resizable) {
						info.Press(e.Location, e.Button, snd);
					} else if(go is Group_ArbitraryElements) {
						(go as Group_ArbitraryElements).Press(e.Location, snd);
					} else if(go is Button_GR) {
						(go as Button_GR).Press(e.Location, snd);	// press/release button
						Invalidate();
					} else if(go is CheckBox_GR) {
						(go as CheckBox_GR).Press(e.Location, snd);	// check or not check
					} else if(go is NumericUpDown_GR) {
						(go as NumericUpDown_GR).Press(e.Location, snd);	// slider or arrows
						Invalidate();
					} else if(go is RadioButton_GR) {
						(go as RadioButton_GR).Press(e.Location, snd);
					} else if(go is Group_RadioButtons) {
						(go as Group_RadioButtons).Press(e.Location, e.Button, snd);
					} else if(go is Text_SpottedSample) {
						// Node numbers below the count of TextBasis names are the sample's basis
						// spots; the clicked spot becomes the sample's basis, and the scale's
						// rotation center is set relative to the sketch anchor.
						if(snd < Enum.GetNames(typeof(TextBasis)).Length) {
							PointF pt = sketch.Anchor;
							spottedSample.TextBasis = (TextBasis)snd;
							// With the anchor at (200, 150) and a click at (230, 140) the shift
							// passed is (30, -10).
							scale.SetRotationCenter((TextBasis)snd, 
								e.X - pt.X, 
								e.Y - pt.Y);
							UpdateSourceForm();
							Invalidate();
						}
					}
				}
			}
			// Clears the menu on every press, so the next assignment in OnMouseUp is a real change
			// and fires OnContextMenuChanged, and no earlier menu shows by default.
			this.ContextMenuStrip = null;
		}

		private void OnMouseUp(object sender, MouseEventArgs e) {
			ptMouse_Up = e.Location;
			// A move of 3 pixels or less between press and release counts as a click; a longer
			// move was a drag and changes no setting.
			double dDist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

			int nCatch;
			int nButton;
			// Release reports the node and mouse button of the caught object; if nothing was
			// caught, only the empty-place menu can follow.
			if(mover.Release(out nCatch, out nButton)) {
				GraphicalObject go = mover.ReleasedSource;
				long id = go.ID;
				if(e.Button == MouseButtons.Left) {
					// some button
					if(go is Button_GR) {
						Button_GR b_gr = go as Button_GR;
						if(b_gr.Enabled) {
							// Only a click on the body node triggers the button's action; each
							// branch matches one button by ID.
							if(dDist <= 3 && nButton == Button_GR.Node_Body) {
								if(id == btnSwapValues_TopBtm.ID) {
									SwapValues();
								} else if(id == btnClr_Numbers.ID) {
									ChangeNumbersColor();
								} else if(id == btnFont_Numbers.ID) {
									ChangeNumbersFont();
								} else if(id == btnFormat.ID) {
									SelectNumbersFormat();
								} else if(id == btnClr_Lines.ID) {
									ChangeLinesColor();
								} else if(id == btnFlipTicks_Hor.ID) {
									FlipTicks();
								} else if(id == btnLogo.ID) {
									ShowAboutLibrary();
								}
							}
							// Every enabled button is released here, clicked or dragged, so no
							// button stays drawn as pressed.
							b_gr.Pressed = false;											// for any button release
							Invalidate();
						}
					} else if(go is CheckBox_GR) {
						CheckBox_GR cb_gr = go as CheckBox_GR;
						if(cb_gr.Enabled) {
							if(dDist <= 3) {
								// The box is toggled here and not in OnMouseDown, and the new
								// state is then copied into the matching scale property.
								cb_gr.Checked = !cb_gr.Checked;

								// Show_Values
								if(id == checkShowTopValue.ID) {
									scale.ShowNumLT = cb_gr.Checked;
									UpdateSourceForm();
									EnableStatus_SixCheckers();
								} else if(id == checkShowInnerValues.ID) {
									scale.ShowNumInner = cb_gr.Checked;
									UpdateSourceForm();
									EnableStatus_SixCheckers();
								} else if(id == checkShowBtmValue.ID) {
									scale.ShowNumRB = cb_gr.Checked;
									UpdateSourceForm();
									EnableStatus_SixCheckers();
								} else if(id == checkAdjustToGrid_LT.ID) {
									scale.AdjustLT = cb_gr.Checked;
									// The scale may change the end value when adjusting to the
									// grid, so the shown values are refreshed.
									ShowPhysParams();	// with adjusted value
									UpdateSourceForm();
								} else if(id == checkAdjustToGrid_RB.ID) {
									scale.AdjustRB = cb_gr.Checked;
									ShowPhysParams();	// with adjusted value
									UpdateSourceForm();
								} else if(id == checkMainLine.ID) {
									scale.ShowLine = cb_gr.Checked;
									UpdateSourceForm();	// vertical line
									EnableStatus_SixCheckers();
								} else if(id == checkInnerTicks.ID) {
									scale.ShowInnerTicks = cb_gr.Checked;
									UpdateSourceForm();	// vertical line
									EnableStatus_SixCheckers();
									// The tick flags decide whether the sketch has ticks at all,
									// so its tick length is recomputed.
									SetSketchTicks();
								} else if(id == checkEndTicks.ID) {
									scale.ShowEndTicks = cb_gr.Checked;
									UpdateSourceForm();	// vertical line
									EnableStatus_SixCheckers();
									SetSketchTicks();
								}
								Invalidate();
							}
						}
					} else if(go is RadioButton_GR) {
						if(dDist <= 3) {
							// Radio 0 ("step") maps to ByStep and radio 1 ("lines") to
							// ByMinLines. UpdateViewByScale relies on the same mapping.
							int nGrOr = groupRadios.ButtonSearch(id);
							// The caught radio is located in the group by its ID and becomes the
							// selection.
							groupRadios.SelectButton(nGrOr);
							scale.GridOrigin = (nGrOr == 0 ? GridOrigin.ByStep : GridOrigin.ByMinLines);
							EnableStatus_byGridOrigin();
							UpdateSourceForm();
						}
						Invalidate();
					} else if(go is NumericUpDown_GR) {
						NumericUpDown_GR nud_gr = go as NumericUpDown_GR;

						if(nud_gr.Enabled) {
							// Only slider and arrow nodes commit a value; any other node of the
							// spinner changes nothing here.
							if(nButton == NumericUpDown_GR.Node_Slider 
								|| nButton == NumericUpDown_GR.Node_ArrowUp 
								|| nButton == NumericUpDown_GR.Node_ArrowDown) {
								nud_gr.Release(nButton);
								Invalidate();
								if(id == numInnerLines.ID) {
									scale.MinGridLines = nud_gr.Value;
									ShowPhysParams();
									UpdateSourceForm();
								} else if(id == numLength_Ticks.ID) {
									scale.TicksLen = nud_gr.Value;
									// A new tick length first limits the subticks spinner, then
									// resets the sketch's ticks, then notifies the owner.
									SubticksRegulationByTicks();
									SetSketchTicks();
									UpdateSourceForm();
									Invalidate();
								} else if(id == numLength_Subticks.ID) {
									scale.SubTicksLen = nud_gr.Value;
									UpdateSourceForm();
								} else if(id == numSubIntervals.ID) {
									scale.SubIntervals = nud_gr.Value;
									UpdateSourceForm();
								}
							}
						}
					}
				} else if(e.Button == MouseButtons.Right) {
					// Each right-click branch stores the pressed element before assigning the
					// menu, because the assignment shows it at once and the Opening handler reads
					// that field.
					if(dDist <= 3) {
						if(go is Button_GR) {
							if(id == btnFormat.ID) {		// Text - other format for values
								btnTextPressed = btnFormat;	// for menu Opening
								ContextMenuStrip = menuOnBtnFormat;
							} else if(id == btnSwapValues_TopBtm.ID) {	// replace elements
								btnDrawPressed = btnSwapValues_TopBtm;	// for menu Opening
								ContextMenuStrip = menuOnBtnSwap;
							}
						} else if(go is Group_ArbitraryElements) {
							groupPressed = go as Group_ArbitraryElements;
							ContextMenuStrip = menuOnGroupArbitrary;
						} else if(go is CheckBox_GR) {
							checkboxPressed = go as CheckBox_GR;
							ContextMenuStrip = menuOnCheckBox;
						} else if(go is NumericUpDown_GR) {
							numericPressed = go as NumericUpDown_GR;
							ContextMenuStrip = menuOnNumeric;
						}
					}
				}
			} else {		// empty
				// A right click on an empty place opens the form-level menu.
				if(e.Button == MouseButtons.Right) {
					if(dDist <= 3) {
						ContextMenuStrip = menuOnEmpty;
					} 
				}
			}
		}
		#endregion Mouse events


		// ------------------------------------  Mouse move  -------------------------------------//
		#region Mouse move

		private void UpdateSourceForm() {
			// Raises Changed with empty arguments only if some handler is attached.
			if(changedHandler != null)
				changedHandler(this, new EventArgs());
		}

		private void OnMouseMove(object sender, MouseEventArgs e) {
			// Move reports whether a caught object was moved; only then are the dependent
			// positions, the group frames and the screen updated.
			if(mover.Move(e.Location)) {
				GraphicalObject go = mover.CaughtSource;
				// Dragging the sketch takes the sample along at the scale's rotation-center shift
				// from the new anchor.
				if(go is ScaleSketch) {
					PointF pt = sketch.Anchor;
					PointF ptBasis = new PointF(pt.X + scale.RotCenterXshift, pt.Y + scale.RotCenterYshift);
					spottedSample.Relocate(ptBasis, spottedSample.TextBasis, spottedSample.Angle_Degree);
				} else if(go is Text_SpottedSample) {
					// A left drag of the sample moves it, and its new offset from the sketch
					// anchor becomes the rotation-center shift; a right drag rotates it, and its
					// angle becomes the numbers angle.
					if(e.Button == MouseButtons.Left) {
						PointF pt = sketch.Anchor;
						scale.RotCenterXshift = spottedSample.AnchorPoint.X - pt.X;
						scale.RotCenterYshift = spottedSample.AnchorPoint.Y - pt.Y;
					} else if(e.Button == MouseButtons.Right) {
						scale.NumbersAngle_Radian = spottedSample.Angle;
					}
					UpdateSourceForm();
				}
				// Group frames are recomputed after any move because a moved element can change
				// the bounds of every group that holds it.
				GeneralUpdate();
				Invalidate();
			}
		}

		/// <summary>
		/// The inner groups are updated before groupNumbers, so the outer frame is computed from
		/// the inner frames' new bounds; the radio group comes first because the Inner group's area
		/// includes it.
		/// </summary>
		private void GeneralUpdate() {
			groupRadios.Update();
			groupTopNumber.Update();
			groupInnerNums.Update();
			groupBtmNumber.Update();
			groupNumbers.Update();
			groupLines.Update();
		}

		#endregion Mouse move


		// ------------------------------------  Double Click  ------------------------------------//
		#region Double Click

		private void OnMouseDoubleClick(object sender, MouseEventArgs e) {
			// A left double click on info or a group opens its tuning dialog at the click's screen
			// point, with ParamsChanged as the callback; afterwards subticks and sketch ticks are
			// recomputed and Changed is raised, whatever was hit.
			if(e.Button == MouseButtons.Left) {
				int nCatch;
				int nButton;
				if(mover.Release(out nCatch, out nButton)) {
					GraphicalObject go = mover.ReleasedSource;
					// The caught object is read through Release, as in OnMouseUp.
					if(go is Info_Resizable) {
						// general information
						info.Modify(new EventHandler(ParamsChanged), this.PointToScreen(e.Location));
					} else if(go is Group_ArbitraryElements) {
                      // Stored so the group menus see the same group as the one double-clicked.
                      groupPressed = go as Group_ArbitraryElements;
						// element(s) group
						groupPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(e.Location));
					}
				}
				SubticksRegulationByTicks();
				SetSketchTicks();
				UpdateSourceForm();
				Invalidate();
			} else
				ContextMenuStrip = null;
		}

		private void OnContextMenuChanged(object sender, EventArgs e) {
			// Shows the assigned menu at the screen point of the last mouse press; clearing the
			// property also fires this event and shows nothing.
			if(ContextMenuStrip != null)
				ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
		}

		/// <summary>
		/// Callback for the Modify dialogs: recomputes all group frames and repaints.
		/// </summary>
		private void ParamsChanged(object sender, EventArgs ea) {
			GeneralUpdate();
			Invalidate();
		}

		#endregion Double Click


		/// <summary>
		/// Opens the about dialog modally, positioned from the logo's centre in screen coordinates.
		/// </summary>
		private void ShowAboutLibrary() {
			PointF ptCenter = Auxi_Geometry.Middle(btnLogo.MainElementArea);
			Point ptStart = Point.Round(ptCenter);
			Form_AboutLibrary fl = new Form_AboutLibrary(this.PointToScreen(ptStart));
			fl.ShowDialog();
		}

	
		//************************  Pressed elements actions  **************************//
		#region Pressed elements

		private void SwapValues() {
			// The text boxes and owner are updated only if the scale reports that it swapped the
			// end values.
			if(scale.SwapEndValues()) {
				textLT.Text = scale.ValueLT.ToString(scale.ValuesFormat);
				textRB.Text = scale.ValueRB.ToString(scale.ValuesFormat);
				UpdateSourceForm();
			}
		}

		/// <summary>
		/// The dialog starts with the current numbers color; a cancelled dialog leaves the scale
		/// unchanged.
		/// </summary>
		private void ChangeNumbersColor() {
			ColorDialog colDial = new ColorDialog();
			colDial.Color = scale.NumbersColor;
			if(colDial.ShowDialog() == DialogResult.OK) {
				scale.NumbersColor = colDial.Color;
				UpdateSourceForm();
			}
		}

		/// <summary>
		/// The dialog starts with the scale's font; only OK writes the new font and notifies the
		/// owner.
		/// </summary>
		private void ChangeNumbersFont() {
			FontDialog fntDial = new FontDialog();
			fntDial.Font = scale.Font;
			if(fntDial.ShowDialog() == DialogResult.OK) {
				scale.Font = fntDial.Font;
				UpdateSourceForm();
			}
		}

		/// <summary>
		/// A negative SelectedIndex means nothing was chosen; otherwise the index picks an entry of
		/// Auxi_Convert.valueformats.
		/// </summary>
		private void SelectNumbersFormat() {
			Form_NumbersFormat_GR frm =	new Form_NumbersFormat_GR(scale.ValuesFormat);
			frm.ShowDialog();
			if(frm.SelectedIndex >= 0) {	// else - remain the same
				scale.ValuesFormat = Auxi_Convert.valueformats[frm.SelectedIndex];
				UpdateSourceForm();
			}
		}

		/// <summary>
		/// The sketch gets the same color as the scale's lines, so the preview matches.
		/// </summary>
		private void ChangeLinesColor() {
			ColorDialog colDial = new ColorDialog();
			colDial.Color = scale.LineColor;
			if(colDial.ShowDialog() == DialogResult.OK) {
				scale.LineColor = colDial.Color;
				sketch.Color = colDial.Color;
				UpdateSourceForm();
			}
		}

		/// <summary>
		/// The scale flips the tick side, and the sketch's signed tick length is recomputed to
		/// follow it.
		/// </summary>
		private void FlipTicks() {
			scale.FlipTicks();
			SetSketchTicks();
			UpdateSourceForm();
		}

		#endregion Pressed elements


		//*************************  Context menu  ***************************//
		#region Context menu

		// -----------------------------  menuOnBtnFormat  ----------------------------//

		#region menuOnBtnFormat
		private void Opening_menuOnBtnFormat(object sender, System.ComponentModel.CancelEventArgs e) {
			// Items are found by their Name strings, so renaming an item in the designer breaks
			// these lookups; the gradient item is checked when the button already has a gradient
			// background, and the editing items are disabled while the button is disabled.
			ToolStripItemCollection coll = menuOnBtnFormat.Items;
			((ToolStripMenuItem)coll["miBackGradient_Button"]).Checked = (btnTextPressed.BackType == ButtonBackType.Gradient);
			((ToolStripMenuItem)coll["miFont_Button"]).Enabled = btnTextPressed.Enabled;
			((ToolStripMenuItem)coll["miColor_Button"]).Enabled = btnTextPressed.Enabled;
			((ToolStripMenuItem)coll["miBackGradient_Button"]).Enabled = btnTextPressed.Enabled;
			((ToolStripMenuItem)coll["miBackColor_Button"]).Enabled = btnTextPressed.Enabled;
		}

		/// <summary>
		/// Changes only the font of the pressed text button, not the form font.
		/// </summary>
		private void Click_miFont_Button(object sender, EventArgs e) {
			FontDialog frm = new FontDialog();
			frm.Font = btnTextPressed.Font;
			if(frm.ShowDialog() == DialogResult.OK) {
				btnTextPressed.Font = frm.Font;
				Invalidate();
			}
		}

		/// <summary>
		/// A cancelled dialog leaves the text color unchanged.
		/// </summary>
		private void Click_miColor_Button(object sender, EventArgs e) {
			ColorDialog frm = new ColorDialog();
			frm.Color = btnTextPressed.TextColor;
			if(frm.ShowDialog() == DialogResult.OK) {
				btnTextPressed.TextColor = frm.Color;
				Invalidate();
			}
		}

		/// <summary>
		/// Switches the pressed button to a gradient background without asking for colors.
		/// </summary>
		private void Click_miBackGradient_Button(object sender, EventArgs e) {
			btnTextPressed.BackType = ButtonBackType.Gradient;
			Invalidate();
		}

		/// <summary>
		/// Choosing a color also switches the background back to a single color.
		/// </summary>
		private void Click_miBackColor_Button(object sender, EventArgs e) {
			ColorDialog frm = new ColorDialog();
			frm.Color = btnTextPressed.BackColor;
			if(frm.ShowDialog() == DialogResult.OK) {
				btnTextPressed.BackColor = frm.Color;
				btnTextPressed.BackType = ButtonBackType.Unicolor;
				Invalidate();
			}
		}

		/// <summary>
		/// Hides btnFormat itself; the group frame is recomputed before the Mover is rebuilt so the
		/// hidden button is no longer registered.
		/// </summary>
		private void Click_miHide_btnText(object sender, EventArgs e) {
			btnFormat.Visible = false;
			groupNumbers.Update();
			RenewMover();
		}

		#endregion menuOnBtnFormat


		// -----------------------------  menuOnBtnSwap  ----------------------------//

		#region menuOnBtnSwap

		private void Click_miHide_btnSwap(object sender, EventArgs e) {

			// Acts only when the pressed drawing button is the swap button, the only one this menu
			// is opened for.
			if(btnDrawPressed.ID == btnSwapValues_TopBtm.ID) {
				btnDrawPressed.Visible = false;
				groupNumbers.Update();
				RenewMover();
			}
		}

		#endregion menuOnBtnSwap


		// -----------------------------  menuOnCheckBox  ----------------------------//

		#region menuOnCheckBox

		private void Click_miModify_CheckBox(object sender, EventArgs e) {
			// Opens the check box's own tuning dialog at the screen point of the last release.
			checkboxPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
		}

		/// <summary>
		/// A check box may sit in any group, so all frames are recomputed before the Mover drops
		/// the hidden box.
		/// </summary>
		private void Click_miHide_CheckBox(object sender, EventArgs e) {
			checkboxPressed.Visible = false;
			GeneralUpdate();
			RenewMover();
		}

		#endregion menuOnCheckBox


		// -----------------------------  menuOnNumeric  ----------------------------//

		#region menuOnNumeric

		private void Opening_menuOnNumeric(object sender, System.ComponentModel.CancelEventArgs e) {
			// Hide is allowed only for spinners whose ParentID is the Lines group; the inner-lines
			// spinner stays because the Inner group's area always includes it.
			ToolStripItemCollection coll = menuOnNumeric.Items;
			((ToolStripMenuItem)coll["miHide_Numeric"]).Enabled = (numericPressed.ParentID == groupLines.ID);
		}

		/// <summary>
		/// Opens the spinner's tuning dialog at the screen point of the last release.
		/// </summary>
		private void Click_miModify_Numeric(object sender, System.EventArgs e) {
			numericPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
		}

		/// <summary>
		/// Only Lines spinners reach this, since the menu item is disabled for any other.
		/// </summary>
		private void Click_miHide_Numeric(object sender, System.EventArgs e) {
			numericPressed.Visible = false;
			groupLines.Update();
			RenewMover();
		}

		#endregion menuOnNumeric


		// -----------------------------  menuOnGroupArbitrary  ----------------------------//

		#region menuOnGroupArbitrary

		private void Opening_menuOnGroupArbitrary(object sender, System.ComponentModel.CancelEventArgs e) {
			// Each group uses one representative element's Movable to label Fix or Unfix, and
			// Unveil is enabled only if something in that group is hidden; the final branch covers
			// the Lines group.
			ToolStripItemCollection coll = menuOnGroupArbitrary.Items;
			long id = groupPressed.ID;
			if(id == groupTopNumber.ID) {
				coll["miFixUnfix_elements"].Text = scTopValue.Movable ? "Fix elements" : "Unfix elements";
				((ToolStripMenuItem)coll["miUnveil_elements"]).Enabled = !checkShowTopValue.Visible || !checkAdjustToGrid_LT.Visible;
			} else if(id == groupInnerNums.ID) {
				coll["miFixUnfix_elements"].Text = scGridStep.Movable ? "Fix elements" : "Unfix elements";
				((ToolStripMenuItem)coll["miUnveil_elements"]).Enabled = !checkShowInnerValues.Visible;
			} else if(id == groupBtmNumber.ID) {
				coll["miFixUnfix_elements"].Text = scBtmValue.Movable ? "Fix elements" : "Unfix elements";
				((ToolStripMenuItem)coll["miUnveil_elements"]).Enabled = !checkShowBtmValue.Visible || !checkAdjustToGrid_RB.Visible;
			} else if(id == groupNumbers.ID) {
				coll["miFixUnfix_elements"].Text = groupTopNumber.Movable ? "Fix elements" : "Unfix elements";
				((ToolStripMenuItem)coll["miUnveil_elements"]).Enabled = !checkShowTopValue.Visible || !checkAdjustToGrid_LT.Visible
					|| !checkShowInnerValues.Visible
					|| !checkShowBtmValue.Visible || !checkAdjustToGrid_RB.Visible
					|| !btnSwapValues_TopBtm.Visible
					|| !btnFormat.Visible;
			} else {
				coll["miFixUnfix_elements"].Text = btnClr_Lines.Movable ? "Fix elements" : "Unfix elements";
				((ToolStripMenuItem)coll["miUnveil_elements"]).Enabled = !checkMainLine.Visible || !checkInnerTicks.Visible || !checkEndTicks.Visible
					|| !numLength_Ticks.Visible || !numLength_Subticks.Visible || !numSubIntervals.Visible;
			}
		}

		/// <summary>
		/// Opens the pressed group's own tuning dialog at the screen point of the last release.
		/// </summary>
		private void Click_miModify_groupArbitrary(object sender, System.EventArgs e) {
			groupPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
		}

		private void Click_miFixUnfix_elements(object sender, System.EventArgs e) {
			// Toggles the representative element and sets every member to the same value, so all
			// members of a group are fixed or free together.
			long id = groupPressed.ID;
			bool bMovable;
			if(id == groupTopNumber.ID) {
				bMovable = !scTopValue.Movable;
				checkShowTopValue.Movable = bMovable;
				checkAdjustToGrid_LT.Movable = bMovable;
				scTopValue.Movable = bMovable;
			} else if(id == groupInnerNums.ID) {
				bMovable = !scGridStep.Movable;
				checkShowInnerValues.Movable = bMovable;
				groupRadios.Movable = bMovable;
				scGridStep.Movable = bMovable;
				numInnerLines.Movable = bMovable;
			} else if(id == groupBtmNumber.ID) {
				bMovable = !scBtmValue.Movable;
				checkShowBtmValue.Movable = bMovable;
				checkAdjustToGrid_RB.Movable = bMovable;
				scBtmValue.Movable = bMovable;
			} else if(id == groupNumbers.ID) {
				// For Numbers this changes the subgroups as wholes together with the buttons,
				// sketch and sample; the elements inside each subgroup keep their own setting.
				bMovable = !groupTopNumber.Movable;
				groupTopNumber.Movable = bMovable;
				groupInnerNums.Movable = bMovable;
				groupBtmNumber.Movable = bMovable;
				btnSwapValues_TopBtm.Movable = bMovable;
				btnClr_Numbers.Movable = bMovable;
				btnFont_Numbers.Movable = bMovable;
				btnFormat.Movable = bMovable;
				sketch.Movable = bMovable;
				spottedSample.Movable = bMovable;
			} else {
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
			// Movability is read when objects are registered, so the Mover is rebuilt.
			RenewMover();
		}

		private void Click_miUnveil_elements(object sender, System.EventArgs e) {
			// Makes hidden elements of the pressed group visible again and recomputes the affected
			// frames, inner ones before groupNumbers.
			long id = groupPressed.ID;
			if(id == groupTopNumber.ID) {
				checkShowTopValue.Visible = true;
				checkAdjustToGrid_LT.Visible = true;
				groupTopNumber.Update();
				groupNumbers.Update();
			} else if(id == groupInnerNums.ID) {
				checkShowInnerValues.Visible = true;
				groupInnerNums.Update();
				groupNumbers.Update();
			} else if(id == groupBtmNumber.ID) {
				checkShowBtmValue.Visible = true;
				checkAdjustToGrid_RB.Visible = true;
				groupBtmNumber.Update();
				groupNumbers.Update();
			} else if(id == groupNumbers.ID) {
				checkShowTopValue.Visible = true;
				checkAdjustToGrid_LT.Visible = true;
				checkShowInnerValues.Visible = true;
				checkShowBtmValue.Visible = true;
				checkAdjustToGrid_RB.Visible = true;
				btnSwapValues_TopBtm.Visible = true;	// for all options
				btnFormat.Visible = true;
				groupTopNumber.Update();
				groupInnerNums.Update();
				groupBtmNumber.Update();
				groupNumbers.Update();
			} else {
				checkMainLine.Visible = true;
				checkInnerTicks.Visible = true;
				checkEndTicks.Visible = true;
				numLength_Ticks.Visible = true;
				numLength_Subticks.Visible = true;
				numSubIntervals.Visible = true;
				groupLines.Update();
			}
			// Shown elements must be registered again before they can be caught.
			RenewMover();
		}

		private void Click_miDefaultView_group(object sender, System.EventArgs e) {
			// Lays the pressed group out again at its current corner with new element objects,
			// then refills them from the scale and rebuilds the Mover so the old objects are
			// dropped.
			long id = groupPressed.ID;
			PointF ptLT = groupPressed.Location;
			if(id == groupTopNumber.ID) {
				DefaultView_groupTopNumber(ptLT);
				groupNumbers.Update();
			} else if(id == groupInnerNums.ID) {
				DefaultView_groupInnerNums(ptLT);
				groupNumbers.Update();
			} else if(id == groupBtmNumber.ID) {
				DefaultView_groupBtmNumber(ptLT);
				groupNumbers.Update();
			} else if(id == groupNumbers.ID) {
				// This rebuilds Top, Inner and Bottom as well as the buttons, sketch and sample.
				DefaultView_groupNumbers(ptLT);
			} else {
				DefaultView_groupLines(ptLT);	// groupLines
			}
			UpdateViewByScale();
			RenewMover();
		}

		#endregion menuOnGroupArbitrary


		// -----------------------------  menuOnEmpty  ----------------------------//

		#region menuOnEmpty

		private void Click_miFont(object sender, System.EventArgs e) {
			// main family
			FontDialog fntDial = new FontDialog();
			fntDial.Font = m_fntSelected;
			if(fntDial.ShowDialog() == DialogResult.OK) {
				// The chosen font becomes the form-level font and is applied to element fonts and
				// group titles; the sample text and the drawing buttons keep theirs.
				m_fntSelected = fntDial.Font;

				// groupTopNumber
				checkShowTopValue.Font = m_fntSelected;
				checkAdjustToGrid_LT.Font = m_fntSelected;
				scTopValue.Font = m_fntSelected;
				GroupParameters gpar = groupTopNumber.GroupParameters;
				gpar.TitleFont = m_fntSelected;

				// groupInnerNums
				checkShowInnerValues.Font = m_fntSelected;
				groupRadios.ElementsFont = m_fntSelected;
				scGridStep.Font = m_fntSelected;
				numInnerLines.Font = m_fntSelected;
				gpar = groupInnerNums.GroupParameters;
				gpar.TitleFont = m_fntSelected;

				// groupBtmNumber
				checkShowBtmValue.Font = m_fntSelected;
				checkAdjustToGrid_RB.Font = m_fntSelected;
				scBtmValue.Font = m_fntSelected;
				gpar = groupBtmNumber.GroupParameters;
				gpar.TitleFont = m_fntSelected;

				// groupNumbers
				btnFormat.Font = m_fntSelected;
				gpar = groupNumbers.GroupParameters;
				gpar.TitleFont = m_fntSelected;

				// groupLines
				checkMainLine.Font = m_fntSelected;
				checkInnerTicks.Font = m_fntSelected;
				checkEndTicks.Font = m_fntSelected;
				numLength_Ticks.Font = m_fntSelected;
				numLength_Subticks.Font = m_fntSelected;
				numSubIntervals.Font = m_fntSelected;
				gpar = groupLines.GroupParameters;
				gpar.TitleFont = m_fntSelected;

				// New fonts change element sizes, so all frames are recomputed and the Mover is
				// rebuilt.
				GeneralUpdate();
				RenewMover();
			}
		}

		/// <summary>
		/// Rebuilds the whole layout, refills it from the scale and registers the new objects.
		/// </summary>
		private void Click_miDefaultView(object sender, EventArgs e) {
			DefaultView();
			UpdateViewByScale();
			RenewMover();
		}

		#endregion menuOnEmpty

		#endregion Context menu


		//******************************  Registry  ****************************//
		#region Registry

		// to save
		private void SaveIntoRegistry() {
			// Writes the layout under an HKCU subkey; any exception is swallowed so closing cannot
			// fail here, and the key is closed in finally.
			string strMyPath = Auxi_DLL_Internal.PathDefinedByExecutable();
			strMyPath += strAddRegKey;

			RegistryKey regKey = null;
			try {
				regKey = Registry.CurrentUser.CreateSubKey(strMyPath);
				// The main value stores the version, client size and the chosen font's name, size
				// in points and style as an integer; each element then saves itself under its own
				// name.
				if(regKey != null) {
					// general
					regKey.SetValue(nameMain, new String[] {m_version.ToString(),
					ClientSize.Width.ToString(),
					ClientSize.Height.ToString(),
					// chosen font
					m_fntSelected.Name,
					m_fntSelected.SizeInPoints.ToString(),
					((int)m_fntSelected.Style).ToString(),}, RegistryValueKind.MultiString);

					info.IntoRegistry(regKey, "Info");

					// first part
					checkShowTopValue.IntoRegistry(regKey, "checkShowTopValue");
					checkAdjustToGrid_LT.IntoRegistry(regKey, "checkAdjustToGrid_LT");
					scTopValue.IntoRegistry(regKey, "scTopValue");
					groupTopNumber.IntoRegistry(regKey, "groupTopNumber");

					checkShowInnerValues.IntoRegistry(regKey, "checkShowInnerValues");
					groupRadios.IntoRegistry(regKey, "groupRadios");
					scGridStep.IntoRegistry(regKey, "scGridStep");
					numInnerLines.IntoRegistry(regKey, "numInnerLines");
					groupInnerNums.IntoRegistry(regKey, "groupInnerNums");

					checkShowBtmValue.IntoRegistry(regKey, "checkShowBtmValue");
					checkAdjustToGrid_RB.IntoRegistry(regKey, "checkAdjustToGrid_RB");
					scBtmValue.IntoRegistry(regKey, "scBtmValue");
					groupBtmNumber.IntoRegistry(regKey, "groupBtmNumber");

					btnSwapValues_TopBtm.IntoRegistry(regKey, "btnSwapValues_TopBtm");
					btnClr_Numbers.IntoRegistry(regKey, "btnClr_Numbers");
					btnFont_Numbers.IntoRegistry(regKey, "btnFont_Numbers");
					btnFormat.IntoRegistry(regKey, "btnFormat");
					// The sample has no saved entry; on restore it is rebuilt from the scale's
					// values.
					sketch.IntoRegistry(regKey, "sketch");
					groupNumbers.IntoRegistry(regKey, "groupNumbers");

					// second part
					checkMainLine.IntoRegistry(regKey, "checkMainLine");
					checkInnerTicks.IntoRegistry(regKey, "checkInnerTicks");
					checkEndTicks.IntoRegistry(regKey, "checkEndTicks");
					numLength_Ticks.IntoRegistry(regKey, "numLength_Ticks");
					numLength_Subticks.IntoRegistry(regKey, "numLength_Subticks");
					numSubIntervals.IntoRegistry(regKey, "numSubIntervals");
					btnClr_Lines.IntoRegistry(regKey, "btnClr_Lines");
					btnFlipTicks_Hor.IntoRegistry(regKey, "btnFlipTicks_Hor");
					groupLines.IntoRegistry(regKey, "groupLines");
				}
			} catch {
			} finally {
				// Closes the key whether or not the writing succeeded.
				if(regKey != null)
					regKey.Close();
			}
		}

		// restore status
		private void RestoreFromRegistry() {
			// Rebuilds every element from the registry in the same order as the layout is built;
			// any null result returns early with bRestored still false, and any exception is
			// swallowed.
			string strMyPath = Auxi_DLL_Internal.PathDefinedByExecutable();
			strMyPath += strAddRegKey;

			RegistryKey regKey = null;
			try {
				regKey = Registry.CurrentUser.OpenSubKey(strMyPath, false);
				if(regKey != null) {
					string[] strs = (string[])regKey.GetValue(nameMain);
					// Only a six-entry value is accepted, matching what SaveIntoRegistry writes.
					if(strs != null && strs.Length == 6) {
						int nAdd = Convert.ToInt32(strs[0]);
						// Restoration goes on only if the saved version equals m_version.
						if(nAdd == m_version) {		// comparison is possible
							// main family
							ClientSize = Auxi_Convert.ToSize(strs, 1);
							// Client size comes from entries 1 and 2 and the font from entries 3
							// to 5.
							m_fntSelected = Auxi_Convert.ToFont(strs, 3);

							// Info
							info = Info_Resizable.FromRegistry(this, mover, regKey, "Info");
							// Without the font or the info block nothing else is restored.
							if(m_fntSelected == null || info == null)
								return;

							// first part
							// Top value
							checkShowTopValue = CheckBox_GR.FromRegistry(this, mover, regKey, "checkShowTopValue");
							checkAdjustToGrid_LT = CheckBox_GR.FromRegistry(this, mover, regKey, "checkAdjustToGrid_LT");
							scTopValue = SolitaryControl.FromRegistry(regKey, "scTopValue", textLT);
							if(checkShowTopValue == null || checkAdjustToGrid_LT == null || scTopValue == null)
								return;
							// Each group is restored only after its members, with the same
							// delegate methods as in the default layout.
							groupTopNumber = Group_ArbitraryElements.FromRegistry(this, mover, regKey, "groupTopNumber", 
								new Delegate_Bounds (ElemsArea_groupTopNumber), new Delegate_Draw(DrawElems_groupTopNumber),
								new Delegate_Move(SynchroMove_groupTopNumber), 
								new Delegate_IntoMover(IntoMover_groupTopNumber));
							if(groupTopNumber == null)
								return;

							// Inner values
							checkShowInnerValues = CheckBox_GR.FromRegistry(this, mover, regKey, "checkShowInnerValues");
							groupRadios = Group_RadioButtons.FromRegistry(this, mover, regKey, "groupRadios");
							scGridStep = SolitaryControl.FromRegistry(regKey, "scGridStep", textStep);
							numInnerLines = NumericUpDown_GR.FromRegistry(this, mover, regKey, "numInnerLines");
							if(checkShowInnerValues == null || groupRadios == null || scGridStep == null || numInnerLines == null)
								return;
							groupInnerNums = Group_ArbitraryElements.FromRegistry(this, mover, regKey, "groupInnerNums", 
								new Delegate_Bounds (ElemsArea_groupInnerNums), new Delegate_Draw(DrawElems_groupInnerNums),
								new Delegate_Move(SynchroMove_groupInnerNums), 
								new Delegate_IntoMover(IntoMover_groupInnerNums));
							if(groupInnerNums == null)
								return;
							// The link lost in the registry is set again so the numeric menu still
							// works.
							numInnerLines.ParentID = groupInnerNums.ID;

							// Btm value
							checkShowBtmValue = CheckBox_GR.FromRegistry(this, mover, regKey, "checkShowBtmValue");
							checkAdjustToGrid_RB = CheckBox_GR.FromRegistry(this, mover, regKey, "checkAdjustToGrid_RB");
							scBtmValue = SolitaryControl.FromRegistry(regKey, "scBtmValue", textRB);
							if(checkShowBtmValue == null || checkAdjustToGrid_RB == null || scBtmValue == null)
								return;
							groupBtmNumber = Group_ArbitraryElements.FromRegistry(this, mover, regKey, "groupBtmNumber", 
								new Delegate_Bounds (ElemsArea_groupBtmNumber), new Delegate_Draw(DrawElems_groupBtmNumber),
								new Delegate_Move(SynchroMove_groupBtmNumber), 
								new Delegate_IntoMover(IntoMover_groupBtmNumber));
							if(groupBtmNumber == null)
								return;

							// Common
							btnSwapValues_TopBtm = Button_Drawing.FromRegistry(this, mover, regKey, "btnSwapValues_TopBtm", 
								new Delegate_DrawInRect (DrawSwapValuesTB_onBtn));
							btnClr_Numbers = Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Numbers", 
								new Delegate_DrawInRect (Auxi_Drawing.ButtonTop_Rainbow));
							btnFont_Numbers = Button_Drawing.FromRegistry(this, mover, regKey, "btnFont_Numbers", 
								new Delegate_DrawInRect (Auxi_Drawing.ButtonTop_Letters));
							btnFormat = Button_Text.FromRegistry(this, mover, regKey, "btnFormat");
							sketch = ScaleSketch.FromRegistry(regKey, "sketch");
							// The sample is then built anew from the restored sketch's anchor and
							// the scale's rotation center, angle and font.
							if(btnSwapValues_TopBtm == null || btnClr_Numbers == null || btnFont_Numbers == null || btnFormat == null || sketch == null) {
								return;
							}							
							// spottedSample
							spottedSample = new Text_SpottedSample(this, sketch.Anchor +
								new SizeF(scale.RotCenterXshift, scale.RotCenterYshift),
								scale.RotationCenter, "Sample", new Font("Courier", 12),
								scale.NumbersAngle, Color.Black);
							if(spottedSample == null)
								return;

							// groupNumbers
							groupNumbers = Group_ArbitraryElements.FromRegistry(this, mover, regKey, "groupNumbers", 
								new Delegate_Bounds (ElemsArea_groupNumbers), new Delegate_Draw(DrawElems_groupNumbers),
								new Delegate_Move(SynchroMove_groupNumbers), 
								new Delegate_IntoMover(IntoMover_groupNumbers));
							if(groupNumbers == null)
								return;


							// second part
							checkMainLine = CheckBox_GR.FromRegistry(this, mover, regKey, "checkMainLine");
							checkInnerTicks = CheckBox_GR.FromRegistry(this, mover, regKey, "checkInnerTicks");
							checkEndTicks = CheckBox_GR.FromRegistry(this, mover, regKey, "checkEndTicks");
							numLength_Ticks = NumericUpDown_GR.FromRegistry(this, mover, regKey, "numLength_Ticks");
							numLength_Subticks = NumericUpDown_GR.FromRegistry(this, mover, regKey, "numLength_Subticks");
							numSubIntervals = NumericUpDown_GR.FromRegistry(this, mover, regKey, "numSubIntervals");
							btnClr_Lines = Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Lines",
								new Delegate_DrawInRect (Auxi_Drawing.ButtonTop_Rainbow));
							btnFlipTicks_Hor = Button_Drawing.FromRegistry(this, mover, regKey, "btnFlipTicks_Hor",
								new Delegate_DrawInRect (DrawFlipTicks_Hor_onBtn));
							if(checkMainLine == null || checkInnerTicks == null || checkEndTicks == null 
								|| numLength_Ticks == null || numLength_Subticks == null || numSubIntervals == null 
								|| btnClr_Lines == null || btnFlipTicks_Hor == null)
								return;
							groupLines = Group_ArbitraryElements.FromRegistry(this, mover, regKey, "groupLines", 
								new Delegate_Bounds (ElemsArea_groupLines), new Delegate_Draw(DrawElems_groupLines),
								new Delegate_Move(SynchroMove_groupLines), 
								new Delegate_IntoMover(IntoMover_groupLines));
							if(groupLines == null)
								return;
							// The Lines spinners are linked to their group again, as in
							// DefaultView_groupLines.
							numLength_Ticks.ParentID = groupLines.ID;
							numLength_Subticks.ParentID = groupLines.ID;
							numSubIntervals.ParentID = groupLines.ID;
							// Reached only when every element was restored, which lets OnLoad skip
							// DefaultView.
							bRestored = true;
						}
					}
					regKey.Close();
				}
			} catch {
			} finally {
				if(regKey != null)
					regKey.Close();
			}
		}
		#endregion Registry
	}
}

/*
 * Shows a dialog for tuning a polyline. It works on a copy of a given line and shows three movable
 * framed groups of controls (end marking, joint marking, and line style, colour and width), plus
 * an OK button and an info panel. All of these are registered in one Mover, which catches them
 * under the mouse and drags them. A press hands the caught object its Press call. A release within
 * 3 px of the press counts as a click: it changes the line, opens a colour dialog, closes the form
 * or picks a context menu. On load the layout is restored from the current user's registry or else
 * built by DefaultView, and the source line's view is copied in. On closing, the layout and line
 * are written back, and the caller reads the result through Line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace UserDrivenApplications
{
	public class Form_Tuning_Polyline : Form
	{
		/// <summary>
		/// Appended to a base key path to form the registry subkey that holds this form's layout.
		/// </summary>
		private const string strAddRegKey = "Form_Tuning_Polyline";
		/// <summary>
		/// Name of the multi-string registry value that holds the version, client size and font.
		/// </summary>
		private const string nameMain = "Main";
		private IContainer components = null;
		/// <summary>
		/// Written first into the saved strings; on restore, a saved number lower than this one
		/// discards the whole saved layout.
		/// </summary>
		private int m_version = 806;
		private ContextMenuStrip menuOnEmpty;
		private ToolStripMenuItem miFont;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem miDefaultView;
		private ContextMenuStrip menuOnGroup;
		private ToolStripMenuItem miModify_Group;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem miDefaultView_Group;
		private ContextMenuStrip menuOnTextBtn;
		private ToolStripMenuItem miModify_Button;
		private ContextMenuStrip menuOnNumeric;
		private ToolStripMenuItem miModify_Numeric;
		private ContextMenuStrip menuOnInfo;
		private ToolStripMenuItem miModify_Info;
		private ContextMenuStrip menuOnCheckBox;
		private ToolStripMenuItem miModify_CheckBox;
		/// <summary>
		/// Pen for the links that OnPaint draws from line points to the frames of the groups that
		/// tune them.
		/// </summary>
		private Pen pnLink = new Pen(Color.Blue);
		/// <summary>
		/// Screen point given to the constructor; OnLoad positions the form relative to it.
		/// </summary>
		private Point ptMouseInit = new Point();
		/// <summary>
		/// Holds every movable object of the form; RenewMover clears it and registers the objects
		/// again whenever elements are replaced.
		/// </summary>
		private Mover mover = null;
		/// <summary>
		/// Used three ways: for the click distance test on release, to pick the style strip, and to
		/// place the context menu.
		/// </summary>
		private Point ptMouse_Down = new Point();
		/// <summary>
		/// Screen anchor, after PointToScreen, for most of the tuning forms opened from the Modify
		/// menu items.
		/// </summary>
		private Point ptMouse_Up = new Point();
		/// <summary>
		/// Working line, created by DefaultView or read from the registry; it is the object that
		/// Line returns.
		/// </summary>
		private Polyline m_line = null;
		//
		private Polyline lineSrc = null;
		//
		private Group_ElasticFrame groupLine;
		/// <summary>
		/// Its Bounds, Draw, Move and IntoMover delegates are the ElemsArea_, DrawElems_,
		/// SynchroMove_ and IntoMover_ methods with the matching suffix.
		/// </summary>
		private Group_ElasticFrame groupEnds;
		private Group_ElasticFrame groupJoints;
		/// <summary>
		/// Last group pressed with either button; the group menu handlers act on it.
		/// </summary>
		private Group_ElasticFrame groupPressed;
		//
		private Button_Drawing btnClr_Line;
		private LineStyleSelector selectorStyle;
		private NumericUpDown_GR numericWidth;
		private Button_Drawing btnClr_Ends;
		private Button_Drawing btnClr_Joints;
		//
		private CheckBox_GR checkEnds;
		private CheckBox_GR checkJoints;
		/// <summary>
		/// Last check box pressed; both the left-click toggle and the check box Modify item read
		/// it.
		/// </summary>
		private CheckBox_GR checkPressed;
		//
		private Button_Text btnOK;
		/// <summary>
		/// Last button pressed; release handling resets its Pressed state.
		/// </summary>
		private Button_GR btnPressed;
		//
		private int nBtnSize = 30;
		//
		private Font fntSelected;
		//
		private Info_Resizable info;
		/// <summary>
		/// Text shown by the info panel when DefaultView creates it.
		/// </summary>
		private string txtInfo = "No menu for some elements";
		//
		private bool bRestored = false;
		/// <summary>
		/// Stays false until OnLoad ends, so RenewMover does not invalidate while the form is still
		/// being built.
		/// </summary>
		private bool bAfterInit = false;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the six context menus and hooks up the form's events. No menu is attached to the
		/// form here; OnMouseUp assigns one to ContextMenuStrip after each right click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.menuOnEmpty = new ContextMenuStrip(this.components);
			this.miFont = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.miDefaultView = new ToolStripMenuItem();
			this.menuOnGroup = new ContextMenuStrip(this.components);
			this.miModify_Group = new ToolStripMenuItem();
			this.toolStripSeparator6 = new ToolStripSeparator();
			this.miDefaultView_Group = new ToolStripMenuItem();
			this.menuOnTextBtn = new ContextMenuStrip(this.components);
			this.miModify_Button = new ToolStripMenuItem();
			this.menuOnNumeric = new ContextMenuStrip(this.components);
			this.miModify_Numeric = new ToolStripMenuItem();
			this.menuOnInfo = new ContextMenuStrip(this.components);
			this.miModify_Info = new ToolStripMenuItem();
			this.menuOnCheckBox = new ContextMenuStrip(this.components);
			this.miModify_CheckBox = new ToolStripMenuItem();
			this.menuOnEmpty.SuspendLayout();
			this.menuOnGroup.SuspendLayout();
			this.menuOnTextBtn.SuspendLayout();
			this.menuOnNumeric.SuspendLayout();
			this.menuOnInfo.SuspendLayout();
			this.menuOnCheckBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuOnEmpty
			// 
			this.menuOnEmpty.Items.AddRange(new ToolStripItem[] {
				this.miFont,
				this.toolStripSeparator1,
				this.miDefaultView});
			this.menuOnEmpty.Name = "menuOnEmpty";
			this.menuOnEmpty.ShowImageMargin = false;
			this.menuOnEmpty.Size = new Size(146, 54);
			// 
			// miFont
			// 
			this.miFont.Name = "miFont";
			this.miFont.Size = new Size(145, 22);
			this.miFont.Text = "Font...";
			this.miFont.Click += new EventHandler(this.Click_miFont);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(142, 6);
			// 
			// miDefaultView
			// 
			this.miDefaultView.Name = "miDefaultView";
			this.miDefaultView.Size = new Size(145, 22);
			this.miDefaultView.Text = "Default view";
			this.miDefaultView.Click += new EventHandler(this.Click_miDefaultView);
			// 
			// menuOnGroup
			// 
			this.menuOnGroup.Items.AddRange(new ToolStripItem[] {
				this.miModify_Group,
				this.toolStripSeparator6,
				this.miDefaultView_Group});
			this.menuOnGroup.Name = "menuOnCheckBox";
			this.menuOnGroup.ShowImageMargin = false;
			this.menuOnGroup.Size = new Size(200, 54);
			// 
			// miModify_Group
			// 
			this.miModify_Group.Name = "miModify_Group";
			this.miModify_Group.Size = new Size(199, 22);
			this.miModify_Group.Text = "Modify (group)...";
			this.miModify_Group.Click += new EventHandler(this.Click_miModify_Group);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new Size(196, 6);
			// 
			// miDefaultView_Group
			// 
			this.miDefaultView_Group.Name = "miDefaultView_Group";
			this.miDefaultView_Group.Size = new Size(199, 22);
			this.miDefaultView_Group.Text = "Default view (group)";
			this.miDefaultView_Group.Click += new EventHandler(this.Click_miDefaultView_Group);
			// 
			// menuOnTextBtn
			// 
			this.menuOnTextBtn.Items.AddRange(new ToolStripItem[] {
				this.miModify_Button});
			this.menuOnTextBtn.Name = "menuOnButton";
			this.menuOnTextBtn.ShowImageMargin = false;
			this.menuOnTextBtn.Size = new Size(125, 26);
			// 
			// miModify_Button
			// 
			this.miModify_Button.Name = "miModify_Button";
			this.miModify_Button.Size = new Size(124, 22);
			this.miModify_Button.Text = "Modify...";
			this.miModify_Button.Click += new EventHandler(this.Click_miModify_TextBtn);
			// 
			// menuOnNumeric
			// 
			this.menuOnNumeric.Items.AddRange(new ToolStripItem[] {
				this.miModify_Numeric});
			this.menuOnNumeric.Name = "menuOnNumeric";
			this.menuOnNumeric.ShowImageMargin = false;
			this.menuOnNumeric.Size = new Size(125, 26);
			// 
			// miModify_Numeric
			// 
			this.miModify_Numeric.Name = "miModify_Numeric";
			this.miModify_Numeric.Size = new Size(124, 22);
			this.miModify_Numeric.Text = "Modify...";
			this.miModify_Numeric.Click += new EventHandler(this.Click_miModify_Numeric);
			// 
			// menuOnInfo
			// 
			this.menuOnInfo.Items.AddRange(new ToolStripItem[] {
				this.miModify_Info});
			this.menuOnInfo.Name = "menuOnInfo";
			this.menuOnInfo.ShowImageMargin = false;
			this.menuOnInfo.Size = new Size(125, 26);
			// 
			// miModify_Info
			// 
			this.miModify_Info.Name = "miModify_Info";
			this.miModify_Info.Size = new Size(124, 22);
			this.miModify_Info.Text = "Modify...";
			this.miModify_Info.Click += new EventHandler(this.Click_miModify_Info);
			// 
			// menuOnCheckBox
			// 
			this.menuOnCheckBox.Items.AddRange(new ToolStripItem[] {
				this.miModify_CheckBox});
			this.menuOnCheckBox.Name = "menuOnCheckBox";
			this.menuOnCheckBox.ShowImageMargin = false;
			this.menuOnCheckBox.Size = new Size(208, 26);
			// 
			// miModify_CheckBox
			// 
			this.miModify_CheckBox.Name = "miModify_CheckBox";
			this.miModify_CheckBox.Size = new Size(207, 22);
			this.miModify_CheckBox.Text = "Modify (check box)...";
			this.miModify_CheckBox.Click += new EventHandler(this.Click_miModify_CheckBox);
			// 
			// Form_Tuning_Polyline
			// 
			this.AutoScaleDimensions = new SizeF(8F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(500, 418);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Tuning_Polyline";
			this.ShowIcon = false;
			this.Text = "Polyline tuning";
			this.Load += new EventHandler(this.OnLoad);
			this.MouseUp += new MouseEventHandler(this.OnMouseUp);
			this.Paint += new PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new MouseEventHandler(this.OnMouseMove);
			this.menuOnEmpty.ResumeLayout(false);
			this.menuOnGroup.ResumeLayout(false);
			this.menuOnTextBtn.ResumeLayout(false);
			this.menuOnNumeric.ResumeLayout(false);
			this.menuOnInfo.ResumeLayout(false);
			this.menuOnCheckBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The Mover must exist before any element is created, because every element constructor
		/// takes it; the elements themselves are built later, in OnLoad.
		/// </summary>
		public Form_Tuning_Polyline(Point ptMouseScreen, Polyline line_src)
		{
			InitializeComponent();
			//
			mover = new Mover(this);
			ptMouseInit = ptMouseScreen;
			lineSrc = line_src;
			//
			fntSelected = Font;
		}

		/// <summary>
		/// Either the registry or DefaultView must fill every element field before UpdateView and
		/// RenewMover use them.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			RestoreFromRegistry();
			if (!bRestored)
			{
				DefaultView();
			}
			//
			m_line.CopyView(lineSrc);
			// Controls were built or restored before the source view was copied, so they are
			// brought into step with m_line here.
			UpdateView(); // не существенно, если вызывается из DefaultView
			//
			Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
			RenewMover();
			// From now on RenewMover also repaints; during loading the form is not shown yet.
			bAfterInit = true;
		}
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			CloseTuningForms();
			SaveIntoRegistry();
		}
		/// <summary>
		/// Rebuilds every element from scratch, laid out relative to the line and to each other,
		/// then fits ClientSize around them. The OK button is centred horizontally within
		/// 0..rightMost: with nBtnSize 30 its width is 105, so for rightMost 400 its left edge is
		/// (400-105)/2 = 147.5.
		/// </summary>
		private void DefaultView()
		{
			List<PointF> lstPoints = new List<PointF>();
			// Default polyline points are fractions of a nominal 500 x 400 area, e.g. the first
			// point is (90, 16).
			lstPoints.Add(new PointF(0.18f * 500f, 0.04f * 400f));
			lstPoints.Add(new PointF(0.44f * 500f, 0.0625f * 400f));
			lstPoints.Add(new PointF(0.46f * 500f, 0.15f * 400f));
			lstPoints.Add(new PointF(0.28f * 500f, 0.2f * 400f));
			m_line = new Polyline(
				this, mover, lstPoints, new Pen(Color.Blue));
			// Copied before the controls are built, because the group builders read MarkEnds,
			// MarkJoints, DashStyle and Width from m_line.
			m_line.CopyView(lineSrc);
			//
			DefaultView_groupEnds(new PointF(16, 40));
			// The joints group starts 40 px to the right of the line, and the line group below
			// both the line and the joints group, so the groups are placed in this order.
			DefaultView_groupJoints(
				new PointF((float)m_line.RectAround.Right + 40, 16));
			DefaultView_groupLine(new PointF(
				groupEnds.Right + 20,
				Math.Max(
					m_line.RectAround.Bottom,
					groupJoints.Bottom) + 20));
			//
			float rightMost = groupJoints.Right + 16;
			float wBtn = (float)(nBtnSize * 3.5);
			btnOK = new Button_Text(this, mover, new RectangleF(
				(rightMost - wBtn) / 2, 
				groupLine.Bottom + 16, 
				wBtn, 
				nBtnSize), 
				"OK", fntSelected);
			//
			info = new Info_Resizable(
				this, mover, new PointF(16, btnOK.Bottom + 20),
				txtInfo, fntSelected, Color.Blue, Color.Yellow);
			//
			ClientSize = Size.Round(new SizeF(
				rightMost, info.Bottom + 16));
		}
		/// <summary>
		/// Brings the controls into step with m_line's current properties; it only sets values and
		/// creates nothing.
		/// </summary>
		private void UpdateView() // we assume: m_line & controls are set
		{
			// The strip index equals the DashStyle value; only the first five strips, 0..4, are
			// offered.
			selectorStyle.SelectedStrip = (int)m_line.DashStyle;
			numericWidth.Value = Convert.ToInt32(m_line.Width);
			// The check box and its colour button share one state, so an end colour can be picked
			// only while ends are marked.
			checkEnds.Checked = btnClr_Ends.Enabled = m_line.MarkEnds;
			checkJoints.Checked = btnClr_Joints.Enabled = m_line.MarkJoints;
		}
		/// <summary>
		/// The check box sits 10 px inside ptLT, and the square colour button sits below it by
		/// spaces.VerMin. The frame is created last, so its bounds delegate can measure both
		/// elements.
		/// </summary>
		private void DefaultView_groupEnds(PointF ptLT)
		{
			Spaces spaces = new Spaces(this, fntSelected);
			//
			checkEnds = new CheckBox_GR(
				this, mover,
				new PointF(ptLT.X + 10, ptLT.Y + 10), "Mark", fntSelected);
			btnClr_Ends = new Button_Drawing(
				this, mover,
				new RectangleF(
					checkEnds.RectAround.Left,
					checkEnds.RectAround.Bottom + spaces.VerMin,
					nBtnSize,
					nBtnSize),
				Auxi_Drawing.ButtonTop_Rainbow);
			// With Resizing.None the colour button keeps its nBtnSize square.
			btnClr_Ends.Resizing = Resizing.None;
			//
			groupEnds = new Group_ElasticFrame(
				this, mover, ptLT, "",
				new Delegate_Bounds(ElemsArea_groupEnds),
				new Delegate_Draw(DrawElems_groupEnds),
				new Delegate_Move(SynchroMove_groupEnds),
				new Delegate_IntoMover(IntoMover_groupEnds));
			//
			checkEnds.Checked = btnClr_Ends.Enabled = m_line.MarkEnds;
		}
		/// <summary>
		/// Same layout as the ends group, with the joint check box and joint colour button.
		/// </summary>
		private void DefaultView_groupJoints(PointF ptLT)
		{
			Spaces spaces = new Spaces(this, fntSelected);
			//
			checkJoints = new CheckBox_GR(
				this, mover,
				new PointF(ptLT.X + 10, ptLT.Y + 10), "Mark", fntSelected);
			btnClr_Joints = new Button_Drawing(
				this, mover,
				new RectangleF(
					checkJoints.RectAround.Left,
					checkJoints.RectAround.Bottom + spaces.VerMin,
					nBtnSize,
					nBtnSize),
				Auxi_Drawing.ButtonTop_Rainbow);
			btnClr_Joints.Resizing = Resizing.None;
			//
			groupJoints = new Group_ElasticFrame(
				this, mover, ptLT, "",
				new Delegate_Bounds(ElemsArea_groupJoints),
				new Delegate_Draw(DrawElems_groupJoints),
				new Delegate_Move(SynchroMove_groupJoints),
				new Delegate_IntoMover(IntoMover_groupJoints));
			//
			checkJoints.Checked = btnClr_Joints.Enabled = m_line.MarkJoints;
		}
		/// <summary>
		/// The selector shows five horizontal strips at 100 x 80 and starts on the line's dash
		/// style. Beside it is the colour button, with the width control below that, which allows 1
		/// to Polyline.MaximumWidth in steps of 1.
		/// </summary>
		private void DefaultView_groupLine(PointF ptLT)
		{
			Spaces spaces = new Spaces(this, fntSelected);
			//
			float topEl = ptLT.Y + 10;
			selectorStyle = new LineStyleSelector(
				this, mover,
				new RectangleF(ptLT.X + 10, topEl, 100, 80),
				new RectRange(50, 240, 40, 240),
				LineDir.Hor,
				5,
				(int)m_line.DashStyle);
			btnClr_Line = new Button_Drawing(
				this, mover, 
				new RectangleF(
					selectorStyle.Right + 20,
					topEl,
					nBtnSize,
					nBtnSize),
				Auxi_Drawing.ButtonTop_Rainbow);
			btnClr_Line.Resizing = Resizing.None;
			numericWidth = new NumericUpDown_GR(
				this, mover,
				new RectangleF(
					btnClr_Line.Left,
					btnClr_Line.Bottom + spaces.Ver_betweenFrames,
					60, 30),
				fntSelected, 
				1, 
				(int)Polyline.MaximumWidth,
				(int)m_line.Width, 
				1, 
				Side.E);
			numericWidth.SliderShape = NumericSliderShape.Circle;
			numericWidth.SliderColor = Color.Lime;
			//
			groupLine = new Group_ElasticFrame(
				this, mover, ptLT, "",
				new Delegate_Bounds(ElemsArea_groupLine),
				new Delegate_Draw(DrawElems_groupLine),
				new Delegate_Move(SynchroMove_groupLine),
				new Delegate_IntoMover(IntoMover_groupLine));
		}
		/// <summary>
		/// The group frame is fitted around this union, so every inner element must be included in
		/// it.
		/// </summary>
		private RectangleF ElemsArea_groupEnds()
		{
			RectangleF rectAll = RectangleF.Union(
				checkEnds.RectAround, 
				btnClr_Ends.RectAround);
			return rectAll;
		}
		/// <summary>
		/// Called when the group's frame is moved, so the inner elements follow by the same dx, dy.
		/// </summary>
		private void SynchroMove_groupEnds(int dx, int dy)
		{
			checkEnds.Move(dx, dy);
			btnClr_Ends.Move(dx, dy);
		}
		private void DrawElems_groupEnds(Graphics grfx)
		{
			checkEnds.Draw(grfx);
			btnClr_Ends.Draw(grfx);
		}
		/// <summary>
		/// The group is inserted at iPos and its inner elements at 0, ahead of the frame, so they
		/// are caught before it.
		/// </summary>
		private void IntoMover_groupEnds(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupEnds);
			checkEnds.IntoMover(mover, 0);
			btnClr_Ends.IntoMover(mover, 0);
		}
		private RectangleF ElemsArea_groupJoints()
		{
			RectangleF rectAll = RectangleF.Union(
				checkJoints.RectAround,
				btnClr_Joints.RectAround);
			return rectAll;
		}
		private void SynchroMove_groupJoints(int dx, int dy)
		{
			checkJoints.Move(dx, dy);
			btnClr_Joints.Move(dx, dy);
		}
		private void DrawElems_groupJoints(Graphics grfx)
		{
			checkJoints.Draw(grfx);
			btnClr_Joints.Draw(grfx);
		}
		private void IntoMover_groupJoints(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupJoints);
			checkJoints.IntoMover(mover, 0);
			btnClr_Joints.IntoMover(mover, 0);
		}
		private RectangleF ElemsArea_groupLine()
		{
			RectangleF rectAll = RectangleF.Union(
				RectangleF.Union(selectorStyle.RectAround, 
					numericWidth.RectAround),
					btnClr_Line.RectAround);
			return rectAll;
		}
		private void SynchroMove_groupLine(int dx, int dy)
		{
			selectorStyle.Move(dx, dy);
			numericWidth.Move(dx, dy);
			btnClr_Line.Move(dx, dy);
		}
		private void DrawElems_groupLine(Graphics grfx)
		{
			selectorStyle.Draw(grfx);
			numericWidth.Draw(grfx);
			btnClr_Line.Draw(grfx);
		}
		private void IntoMover_groupLine(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupLine);
			selectorStyle.IntoMover(mover, 0);
			numericWidth.IntoMover(mover, 0);
			btnClr_Line.IntoMover(mover, 0);
		}
		//
		private void RenewMover()
		{
			// Objects are inserted at index 0 in turn, so each one registered ends up ahead of
			// those registered before it. Thus btnOK comes first and info last.
			mover.Clear();
			info.IntoMover(mover, 0);
			m_line.IntoMover(mover, 0);
			groupEnds.IntoMover(mover, 0);
			groupJoints.IntoMover(mover, 0);
			groupLine.IntoMover(mover, 0);
			btnOK.IntoMover(mover, 0);
			//
			if (bAfterInit)
			{
				Invalidate();
			}
		}
		/// <summary>
		/// Items are drawn in order, so later ones paint over earlier ones: info first, then the
		/// line, the groups with their links, and the OK button last.
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			//
			info.Draw(grfx);
			m_line.Draw(grfx);
			//
			groupEnds.Draw(grfx);
			// A link is drawn from each line point that lies outside a group's frame to that
			// frame's edge, showing which points the group tunes.
			RectangleF rectEnds = groupEnds.FrameArea;
			// Head and Tail are the first and last points of the line; the ends group links to
			// both.
			PointF ptMid = m_line.Head;
			if (!rectEnds.Contains(ptMid))
			{
				grfx.DrawLine(
					pnLink, ptMid, 
					Auxi_Geometry.Crossing_RectangleCentralRay(
						rectEnds, ptMid));
			}
			ptMid = m_line.Tail;
			if (!rectEnds.Contains(ptMid))
			{
				grfx.DrawLine(
					pnLink, ptMid,
					Auxi_Geometry.Crossing_RectangleCentralRay(
						rectEnds, ptMid));
			}
			//
			groupJoints.Draw(grfx);
			RectangleF rectJoints = groupJoints.FrameArea;
			// Joints are taken as Points[1] and Points[2], so the line needs at least four points.
			ptMid = m_line.Points[1];
			if (!rectJoints.Contains(ptMid))
			{
				grfx.DrawLine(
					pnLink, ptMid,
					Auxi_Geometry.Crossing_RectangleCentralRay(
						rectJoints, ptMid));
			}
			ptMid = m_line.Points[2];
			if (!rectJoints.Contains(ptMid))
			{
				grfx.DrawLine(
					pnLink, ptMid,
					Auxi_Geometry.Crossing_RectangleCentralRay(
						rectJoints, ptMid));
			}
			//
			groupLine.Draw(grfx);
			// For a four-point line, PointsNumber - 2 is 2, so the link starts midway between
			// Points[2] and the Tail.
			RectangleF rectLine = groupLine.FrameArea;
			// The line group links to the middle of the last segment.
			ptMid = 
				Auxi_Geometry.Middle(
					m_line.Tail, m_line.Points[m_line.PointsNumber - 2]);
			if (!rectLine.Contains(ptMid))
			{
				grfx.DrawLine(
					pnLink, ptMid, 
					Auxi_Geometry.Crossing_RectangleCentralRay(
						rectLine, ptMid));
			}
			btnOK.Draw(grfx);

		}
		/// <summary>
		/// Each caught object gets its Press call, and some are stored in the ...Pressed fields so
		/// that release and menu handlers can read them.
		/// </summary>
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			ptMouse_Down = e.Location;
			// Catch is false when no registered object lies under the point; then only the menu
			// reset below runs.
			if (mover.Catch(e.Location, e.Button))
			{
				GraphicalObject goCaught = mover.CaughtSource;
				// Node number within the caught object; it is passed on to Press so the object
				// knows which part was grabbed.
				int nNode = mover.CaughtNode;
				if (goCaught is Polyline)
				{
					if (e.Button == MouseButtons.Right)
					{
						// A right press turns the line around the middle of its bounding
						// rectangle.
						m_line.RotationCenter =	
							Auxi_Geometry.Middle(m_line.RectAround);
					}
					m_line.Press(e.Location, e.Button, nNode);
				}
				else if (goCaught is Group_ElasticFrame)
				{
					groupPressed = goCaught as Group_ElasticFrame;
					groupPressed.Press(e.Location, e.Button, nNode);
				}
				else if (goCaught is Button_GR)
				{
					btnPressed = goCaught as Button_GR;
					btnPressed.Press(e.Location, e.Button, nNode);
					Invalidate();
				}
				else if (goCaught is CheckBox_GR)
				{
					checkPressed = goCaught as CheckBox_GR;
					checkPressed.Press(e.Location, e.Button, nNode);
				}
				else if (goCaught is NumericUpDown_GR)
				{
					numericWidth.Press(e.Location, e.Button, nNode);
					Invalidate();
				}
				else if (goCaught is LineStyleSelector)
				{
					selectorStyle.Press(e.Location, e.Button, nNode);
				}
				else if (goCaught is Info_Resizable)
				{
					info.Press(e.Location, e.Button, nNode);
				}
			}
			// Cleared on every press so that OnContextMenuChanged fires again when a menu is set
			// on release.
			ContextMenuStrip = null;
		}
		/// <summary>
		/// Left-button clicks are handled by the type of the released object, and drags longer than
		/// 3 px only end the move. A right click picks a context menu, and setting ContextMenuStrip
		/// fires OnContextMenuChanged, which shows it.
		/// </summary>
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			ptMouse_Up = e.Location;
			// A release within 3 px of the press counts as a click; a longer drag only moves the
			// object.
			double dMove = 
				Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
			int iCaught, nNode;
			if (mover.Release(out iCaught, out nNode))
			{
				GraphicalObject goCaught = mover.ReleasedSource;
				// Holds the object's ID rather than a node; it is compared with the element IDs to
				// tell apart elements of the same type.
				long idNode = goCaught.ID;
				// работаем на "отжатии"
				if (e.Button == MouseButtons.Left)
				{
					// LineStyle
					if (goCaught is LineStyleSelector && 
						nNode == LineStyleSelector.Node_Body &&
						dMove <= 3)
					{
						// The strip is taken at the press point, not the release point; a click
						// within 3 px makes them nearly the same.
						int iStripNew =
							Auxi_Geometry.StripOfPointInRectangle(
								Rectangle.Round(selectorStyle.RectAround),
								selectorStyle.StripsNumber,
								selectorStyle.LineDirection,
								ptMouse_Down);
						// The strip is clamped to 0..4 so that the cast gives one of the five
						// plain dash styles.
						iStripNew = Math.Min(Math.Max(0, iStripNew), 4);
						//
						m_line.DashStyle = (DashStyle)iStripNew;
						selectorStyle.SelectedStrip = iStripNew;
						//
						Invalidate();
					}
					else if (goCaught is CheckBox_GR && 
						dMove <= 3 &&
						checkPressed.Enabled)
					{
						checkPressed.Checked = !checkPressed.Checked;
						// Only two check boxes exist, so any other ID is taken as checkJoints.
						if (idNode == checkEnds.ID)
						{
							m_line.MarkEnds = btnClr_Ends.Enabled =
								checkPressed.Checked;
						}
						else
						{
							m_line.MarkJoints = btnClr_Joints.Enabled =
								checkPressed.Checked;
						}
						Invalidate();
					}
					else if (goCaught is NumericUpDown_GR && 
						numericWidth.Enabled && (
						nNode == NumericUpDown_GR.Node_Slider ||
						nNode == NumericUpDown_GR.Node_ArrowUp ||
						nNode == NumericUpDown_GR.Node_ArrowDown))
					{
						// The width is read only after the control's Release, so m_line gets the
						// final value of the slider or arrow step.
						numericWidth.Release();
						m_line.Width = numericWidth.Value;
						Invalidate();
					}
					// Buttons
					if (goCaught is Button_Drawing)
					{
						// btnPressed was set on the press, so it refers to the same drawing button
						// that is being released here.
						if (dMove <= 3 && btnPressed.Enabled &&
							nNode == Button_GR.Node_Body)
						{
							// Colour dialogs are modal; the mover is renewed once they close.
							if (idNode == btnClr_Line.ID)
							{
								ChangeColor_Segments();
							}
							else if (idNode == btnClr_Ends.ID)
							{
								ChangeColor_Ends();
							}
							else if (idNode == btnClr_Joints.ID)
							{
								ChangeColor_Joints();
							}
						}
						// A release on a drawing button always ends here, after the colour dialog
						// if one was shown, and skips the checks below.
						btnPressed.Pressed = false;
						RenewMover();
						return;
					}
					else if (goCaught is Button_Text)
					{
						if (dMove <= 3)
						{
							// Setting DialogResult closes the modal form; the caller then reads
							// the tuned line through Line.
							DialogResult = DialogResult.OK;
							return;
						}
						else
						{
							btnPressed.Pressed = false;
							Invalidate();
						}
					}
				}
				else if (e.Button == MouseButtons.Right &&
					dMove <= 3)
				{
					// Only the types listed here get a menu; a right click on the line, the style
					// selector or a drawing button sets none.
					if (goCaught is Group_ElasticFrame)
					{
						ContextMenuStrip = menuOnGroup;
					}
					else if (goCaught is NumericUpDown_GR)
					{
						ContextMenuStrip = menuOnNumeric;
					}
					else if (goCaught is CheckBox_GR)
					{
						ContextMenuStrip = menuOnCheckBox;
					}
					else if (goCaught is Button_Text)
					{
						ContextMenuStrip = menuOnTextBtn;
					}
					else if (goCaught is Info_Resizable)
					{
						ContextMenuStrip = menuOnInfo;
					}
				}
			}
			else // Release по "пустому"
			{
				if (e.Button == MouseButtons.Right && 
					dMove <= 3)
				{
					// A right click on empty space offers font and whole-form default view.
					ContextMenuStrip = menuOnEmpty;
				}
			}
		}
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			// Move returns true while an object is being dragged, and only then is a repaint
			// needed.
			if (mover.Move(e.Location))
			{
				Invalidate();
			}
		}
		//
		private void GroupsUpdate()
		{
			// Each group refits its frame to its elements' current bounds; this must run after any
			// change of the elements' size or font.
			groupLine.Update();
			groupEnds.Update();
			groupJoints.Update();
		}
		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			if (ContextMenuStrip != null)
			{
				CloseTuningForms();
				// The menu is shown where the mouse was pressed; any open tuning form is closed
				// first so only one is open at a time.
				ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
			}
		}
		/// <summary>
		/// Every element listed here may have a tuning form open from a Modify menu item; closing
		/// them prevents stale forms after a menu change or on exit.
		/// </summary>
		private void CloseTuningForms()
		{
			groupLine.CloseTuningForm();
			groupEnds.CloseTuningForm();
			groupJoints.CloseTuningForm();
			btnOK.CloseTuningForm();
			numericWidth.CloseTuningForm();
			checkEnds.CloseTuningForm();
			checkJoints.CloseTuningForm();
			info.CloseTuningForm();
		}
		/// <summary>
		/// The dialog starts from the current colour; Cancel leaves the line unchanged.
		/// </summary>
		private void ChangeColor_Segments()
		{
			ColorDialogWithTitle colDlg = new ColorDialogWithTitle();
			colDlg.Color = m_line.Color;
			colDlg.Title = "Line color";
			if (colDlg.ShowDialog() == DialogResult.OK)
			{
				m_line.Color = colDlg.Color;
				Invalidate();
			}
		}
		private void ChangeColor_Ends()
		{
			ColorDialogWithTitle colDlg = new ColorDialogWithTitle();
			colDlg.Color = m_line.Color_Ends;
			colDlg.Title = "End points color";
			if (colDlg.ShowDialog() == DialogResult.OK)
			{
				m_line.Color_Ends = colDlg.Color;
				Invalidate();
			}
		}
		private void ChangeColor_Joints()
		{
			ColorDialogWithTitle colDlg = new ColorDialogWithTitle();
			colDlg.Color = m_line.Color_Joints;
			colDlg.Title = "Joints color";
			if (colDlg.ShowDialog() == DialogResult.OK)
			{
				m_line.Color_Joints = colDlg.Color;
				Invalidate();
			}
		}
		//
		public Polyline Line
		{
			get { return m_line; }
		}
		/// <summary>
		/// groupPressed is always set here, because the group menu is offered only after a right
		/// press caught a group.
		/// </summary>
		private void Click_miModify_Group(object sender, EventArgs e)
		{
			groupPressed.Modify(new EventHandler(ParamsChanged), 
				PointToScreen(ptMouse_Up));
		}
		/// <summary>
		/// Callback from the tuning forms: it refits all group frames to changed elements and
		/// repaints.
		/// </summary>
		private void ParamsChanged(object sender, EventArgs ea)
		{
			GroupsUpdate();
			Invalidate();
		}
		/// <summary>
		/// Any group that is not the line or ends group is taken as the joints group.
		/// </summary>
		private void Click_miDefaultView_Group(object sender, EventArgs e)
		{
			if (groupPressed.ID == groupLine.ID)
			{
				// The group is rebuilt in place at its current location, with fresh inner
				// elements, so the mover must be renewed afterwards.
				DefaultView_groupLine(groupPressed.Location);
			}
			else if (groupPressed.ID == groupEnds.ID)
			{
				DefaultView_groupEnds(groupPressed.Location);
			}
			else
			{
				DefaultView_groupJoints(groupPressed.Location);
			}
			// The rebuilt group and elements replace the old objects in their fields, so the Mover
			// must register them again.
			RenewMover();
		}
		private void Click_miModify_TextBtn(object sender, EventArgs e)
		{
			btnOK.Modify(new EventHandler(ParamsChanged),
				PointToScreen(ptMouse_Up));
		}
		/// <summary>
		/// The tuning form is anchored 4 px left of and 3 px above the bottom-right corner of the
		/// control's main area.
		/// </summary>
		private void Click_miModify_Numeric(object sender, EventArgs e)
		{
			Point ptNear;
			RectangleF rectMain = numericWidth.MainElementArea;
			ptNear = Point.Round(new PointF(
				rectMain.Right - 4, rectMain.Bottom - 3));
			// Only groupLine contains the width control, so only that frame is refitted.
			numericWidth.Modify(new EventHandler(GroupLineChanged),
				PointToScreen(ptNear));
		}
		private void GroupLineChanged(object sender, EventArgs ea)
		{
			groupLine.Update();
			Invalidate();
		}
		private void Click_miModify_CheckBox(object sender, EventArgs e)
		{
			checkPressed.Modify(new EventHandler(ParamsChanged),
				PointToScreen(ptMouse_Up));
		}
		private void Click_miModify_Info(object sender, EventArgs e)
		{
			info.Modify(new EventHandler(ParamsChanged),
				PointToScreen(ptMouse_Up));
		}
		/// <summary>
		/// On OK the new font goes to the text elements, then the frames are refitted and the Mover
		/// renewed. Cancel changes nothing.
		/// </summary>
		private void Click_miFont(object sender, EventArgs e)
		{
			FontDialog fntDlg = new FontDialog();
			fntDlg.Font = fntSelected;
			if (fntDlg.ShowDialog() == DialogResult.OK)
			{
				fntSelected = fntDlg.Font;
				numericWidth.Font = fntSelected;
				checkEnds.Font = fntSelected;
				checkJoints.Font = fntSelected;
				btnOK.Font = fntSelected;
				// Groups are updated after the inner elements get the new font, because their
				// frames follow the elements' new sizes.
				GroupsUpdate();
				info.Font = fntSelected;
				RenewMover();
			}
		}
		/// <summary>
		/// Rebuilds the whole layout, resyncs the controls, then registers the new objects.
		/// </summary>
		private void Click_miDefaultView(object sender, EventArgs e)
		{
			DefaultView();
			UpdateView();
			RenewMover();
		}
		//
		private void SaveIntoRegistry()
		{
			// Form_Main.strRegKey gives the base path, and this form's name is appended to it.
			string strRegAddress = Form_Main.strRegKey + strAddRegKey;
			RegistryKey rkey = null;
			try
			{
				// CreateSubKey opens the key for writing, creating it first if needed.
				rkey = Registry.CurrentUser.CreateSubKey(strRegAddress);
				if (rkey != null)
				{
					string[] strs =
					{
						m_version.ToString(),
						ClientSize.Width.ToString(),
						ClientSize.Height.ToString(),
						fntSelected.Name.ToString(),
						fntSelected.SizeInPoints.ToString(),
						((int)fntSelected.Style).ToString(),
					};
					// The order here must match the order RestoreFromRegistry reads these six
					// strings.
					rkey.SetValue(nameMain, strs, RegistryValueKind.MultiString);

					// Every name used here must match the name RestoreFromRegistry reads with.
					m_line.IntoRegistry(rkey, "0");
					btnClr_Line.IntoRegistry(rkey, "btnClr_Line");
					numericWidth.IntoRegistry(rkey, "numericWidth");
					selectorStyle.IntoRegistry(rkey, "selectorStyle");
					groupLine.IntoRegistry(rkey, "groupLine");
					checkEnds.IntoRegistry(rkey, "checkEnds");
					btnClr_Ends.IntoRegistry(rkey, "btnClr_Ends");
					groupEnds.IntoRegistry(rkey, "groupEnds");
					checkJoints.IntoRegistry(rkey, "checkJoints");
					btnClr_Joints.IntoRegistry(rkey, "btnClr_Joints");
					groupJoints.IntoRegistry(rkey, "groupJoints");
					btnOK.IntoRegistry(rkey, "btnOK");
					info.IntoRegistry(rkey, "Info");
				}
			}
			catch { }
			finally
			{
				if (rkey != null)
				{
					rkey.Close();
				}
			}
		}
		/// <summary>
		/// Reads the objects in the same layout as SaveIntoRegistry and checks each step for null.
		/// Any failure returns early with bRestored still false, so OnLoad builds the defaults
		/// instead.
		/// </summary>
		private void RestoreFromRegistry()
		{
			// This path must name the same key that SaveIntoRegistry builds from
			// Form_Main.strRegKey, or nothing saved is ever read back.
			string strRegAddress = Auxi_DLL_Internal.PathDefinedByExecutable();
			strRegAddress += strAddRegKey;
			RegistryKey rkey = null;
			try
			{
				// OpenSubKey returns null when nothing was saved yet, and the method then leaves
				// everything to DefaultView.
				rkey = Registry.CurrentUser.OpenSubKey(strRegAddress);
				if (rkey != null)
				{
					// If the value is not a string array, the cast throws and the catch below ends
					// the restore.
					string[] strs =
						(string[])rkey.GetValue(nameMain);

					// Six entries are written by SaveIntoRegistry: version, client width, client
					// height, font name, font size in points, font style; any other count means an
					// unreadable layout, so the defaults are used.
					if (strs == null || strs.Length != 6)
					{
						return;
					}

					// A non-numeric version string makes ToInt32 throw, which the catch treats as
					// no saved layout.
					int iVer = Convert.ToInt32(strs[0]);
					// A layout saved by an older version is ignored, so a change to the set or
					// order of saved elements needs m_version raised.
					if (iVer < m_version)
					{
						return;
					}

					// The size comes from strs[1] and strs[2]; the font is built from strs[3] to
					// strs[5], and if ToFont yields null the current font is kept.
					ClientSize = Auxi_Convert.ToSize(strs, 1);
					fntSelected = Auxi_Convert.ToFont(strs, 3) ?? fntSelected;
					//
					m_line =
						Polyline.FromRegistry(
							this, mover, rkey, "0");
					// Each early return leaves bRestored false, and OnLoad then calls DefaultView,
					// which rebuilds every element, so objects already read here are simply
					// replaced.
					if (fntSelected == null || m_line == null)
						return;
					//
					btnClr_Line =
						Button_Drawing.FromRegistry(this, mover, rkey, 
							"btnClr_Line", Auxi_Drawing.ButtonTop_Rainbow);
					numericWidth =
						NumericUpDown_GR.FromRegistry(
							this, mover, rkey, "numericWidth");
					selectorStyle =
						LineStyleSelector.FromRegistry(
							this, mover, rkey, "selectorStyle");
					if (btnClr_Line == null || numericWidth == null ||
						selectorStyle == null)
						return;
					//
					groupLine =
						Group_ElasticFrame.FromRegistry(this, mover, rkey, 
							"groupLine",
							new Delegate_Bounds(ElemsArea_groupLine),
							new Delegate_Draw(DrawElems_groupLine),
							new Delegate_Move(SynchroMove_groupLine),
							new Delegate_IntoMover(IntoMover_groupLine));
					if (groupLine == null)
						return;
					//
					checkEnds = 
						CheckBox_GR.FromRegistry(this, mover, rkey, "checkEnds");
					btnClr_Ends =
						Button_Drawing.FromRegistry(this, mover, rkey, 
							"btnClr_Ends", Auxi_Drawing.ButtonTop_Rainbow);
					//
					if (checkEnds == null || btnClr_Ends == null)
						return;
					//
					groupEnds =
						Group_ElasticFrame.FromRegistry(
							this, mover, rkey, "groupEnds",
							new Delegate_Bounds(ElemsArea_groupEnds),
							new Delegate_Draw(DrawElems_groupEnds),
							new Delegate_Move(SynchroMove_groupEnds),
							new Delegate_IntoMover(IntoMover_groupEnds));
					if (groupEnds == null)
						return;
					//
					checkJoints = 
						CheckBox_GR.FromRegistry(this, mover, rkey, "checkJoints");
					btnClr_Joints = Button_Drawing.FromRegistry(
						this, mover, rkey, "btnClr_Joints", 
						Auxi_Drawing.ButtonTop_Rainbow);
					//
					if (checkJoints == null || btnClr_Joints == null)
						return;
					//
					groupJoints =
						Group_ElasticFrame.FromRegistry(
							this, mover, rkey, "groupJoints",
							new Delegate_Bounds(ElemsArea_groupJoints),
							new Delegate_Draw(DrawElems_groupJoints),
							new Delegate_Move(SynchroMove_groupJoints),
							new Delegate_IntoMover(IntoMover_groupJoints));
					if (groupJoints == null)
						return;
					//
					btnOK = Button_Text.FromRegistry(this, mover, rkey, "btnOK");
					info = Info_Resizable.FromRegistry(
						this, mover, rkey, "Info");
					// bRestored is set only after every field has been read successfully, so a
					// partial restore never counts as done.
					if (btnOK == null || info == null)
						return;
					//
					bRestored = true;
				}
			}
			catch { }
			finally
			{
				// The key is closed on every path, including early returns and exceptions.
				if (rkey != null)
				{
					rkey.Close();
				}
			}
		}
	}
}

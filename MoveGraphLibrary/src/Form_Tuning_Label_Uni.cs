/*
 * Lets the user tune the look of a Label_Uni. It shows a local preview copy of the source label,
 * surrounded by four movable groups of graphical controls: background transparency and colour,
 * text font, colour and alignment, frame visibility, type and colour, and comment font and colour.
 * Each edit is written to both the preview and the source label, and then Changed is raised. Every
 * on-screen element is registered with one Mover. OnMouseDown records what the mover caught, and
 * OnMouseUp acts on left clicks that moved at most 3 pixels or picks a context menu for right
 * clicks. The layout is rebuilt from the registry when a saved copy matches m_version, otherwise
 * by DefaultView, and it is saved again on closing. InitParams must run before the form loads,
 * because OnLoad and every handler read labelSrc.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace MoveGraphLibrary
{
	/// <summary>
	/// There is no OK or Cancel step: each change reaches the source label as soon as it is made,
	/// so closing the form keeps every edit.
	/// </summary>
	public class Form_Tuning_Label_Uni : System.Windows.Forms.Form
	{
		/// <summary>
		/// Written as the first item of the saved Main value. RestoreFromRegistry accepts a saved
		/// layout only when that item equals this number, so changing it makes every earlier saved
		/// layout fall back to DefaultView.
		/// </summary>
		private int		m_version								= 823;

		/// <summary>
		/// Raised through UpdateSourceForm after each edit has been applied to labelSrc, so whoever
		/// shows the source label can redraw it.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// Appended to the executable-dependent registry path to form the subkey that holds this
		/// form's layout under the current user.
		/// </summary>
		private const string strAddRegKey					= "Form_Tuning_Label_Uni";
		private const string nameMain						= "Main";

		/// <summary>
		/// Screen point passed to the constructor, used once in OnLoad to place the form.
		/// </summary>
		private System.Drawing.Point ptMouseInit;
		/// <summary>
		/// labelSrc is the label being edited. labelLocal is the preview drawn on this form, and it
		/// is kept in step by assigning each new value to both in one statement.
		/// </summary>
		private Label_Uni labelSrc						= null;
		private Label_Uni 	labelLocal						= null;

		/// <summary>
		/// Holds every movable element of the form, and decides which one a mouse press grabs;
		/// RenewMover fills it.
		/// </summary>
		private Mover mover;
		/// <summary>
		/// Down and up points of the last mouse press: a distance of at most 3 pixels between them
		/// counts as a click, context menus open at the down point, and Modify forms open at the up
		/// point.
		/// </summary>
		private System.Drawing.Point ptMouse_Down;
		private System.Drawing.Point ptMouse_Up;

		/// <summary>
		/// Draws the link lines from a group's frame to the part of the preview that group
		/// controls.
		/// </summary>
		private Pen pnLink									= new Pen(Color.Blue);

		/// <summary>
		/// Side length of the square logo button kept in the bottom-left corner of the client area.
		/// </summary>
		private float fLogoSide								= 20;

		/// <summary>
		/// fntSelected is the font for comments, check boxes and the list; fntTitleDefault is
		/// derived from it by FontTitleDefault.
		/// </summary>
		private Font fntSelected;
		private Font fntTitleDefault;

		/// <summary>
		/// Last objects pressed of each kind, stored in OnMouseDown; the release handler and the
		/// context-menu handlers act on them.
		/// </summary>
		private CheckBox_GR checkboxPressed						= null;
		private Button_GR btnPressed								= null;
		private Comment_ToRectangle cmntPressed					= null;
		private Group_ArbitraryElements groupPressed				= null;



		// Controls
		private Button_Drawing btnLogo;

		private Group_ArbitraryElements groupBack;
		private Button_Drawing btnClr_Back;
		private Trackbar_GR trackbar;
		private CheckBox_GR checkboxBackByDefault;

		private Group_ArbitraryElements groupText;
		private Button_Drawing btnFont_Text;
		private Button_Drawing btnClr_Text;
		private Rectangle_SizeRange_Commented rcAlign;


		private Group_ArbitraryElements groupFrame;
		private CheckBox_GR checkboxShowFrame;
		private ListBox_GR listboxFrameType;
		private Button_Drawing btnClr_Frame;

		private Group_ArbitraryElements groupCmnt;
		private Button_Drawing btnClr_Cmnt;
		private Button_Drawing btnFont_Cmnt;


		private CheckBox_GR checkboxAdjustHeight;



		/// <summary>
		/// Fills the cell of the alignment grid that matches the source label's current
		/// ContentAlignment.
		/// </summary>
		private SolidBrush brushTextAlign						= new SolidBrush(Color.Lime);

		/// <summary>
		/// Side of the square buttons; also sets the default alignment grid size, 3 * 30 by 30 *
		/// 3/2, which is 90 by 45.
		/// </summary>
		private int nBtnSize									= 30;

		/// <summary>
		/// Set to true only at the end of RestoreFromRegistry, after every element and all four
		/// groups were read back; otherwise OnLoad builds the default view.
		/// </summary>
		private bool bRestored;


		/// <summary>
		/// Stays false until OnLoad has created every element. ClientSize changes made during
		/// restore or DefaultView fire OnClientSizeChanged before btnLogo exists, and this flag
		/// keeps that handler from touching it.
		/// </summary>
		private bool bAfterInit								= false;
		private IContainer components;
		private ContextMenuStrip menuOnGroup;
		private ToolStripMenuItem miModify_Group;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem miDefaultView_Group;
		private ContextMenuStrip menuOnCheckBox;
		private ToolStripMenuItem miModify_CheckBox;
		private ContextMenuStrip menuOnTrackbar;
		private ToolStripMenuItem miModify_Trackbar;
		private ContextMenuStrip menuOnComment;
		private ToolStripMenuItem miFont_Cmnt;
		private ToolStripMenuItem miColor_Cmnt;
		private ContextMenuStrip menuOnEmpty;
		private ToolStripMenuItem miFont;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem miDefaultView;
		private ContextMenuStrip menuOnList;
		private ToolStripMenuItem miFont_List;


		/// <summary>
		/// The mover is created after InitializeComponent and bound to this form; the form's own
		/// font becomes the starting fntSelected, and the title font is derived from it.
		/// </summary>
		public Form_Tuning_Label_Uni(System.Drawing.Point ptMouseScreen)
		{
			InitializeComponent();

			ptMouseInit									= ptMouseScreen;

			mover										= new Mover(this);

			fntSelected									= this.Font;

			FontTitleDefault();
		}


		/// <summary>
		/// Registers this form as the source label's TuningForm; OnFormClosing sets that property
		/// back to null.
		/// </summary>
		public void InitParams(Label_Uni label_src)
		{
			labelSrc										= label_src;
			labelSrc.TuningForm							= this;

		}

		/// <summary>
		/// The order matters: restore or DefaultView creates every element, UpdateLocalLabel copies
		/// the source look into the preview, UpdateFormView creates the logo and syncs the control
		/// states, and RenewMover registers them all. Only then is bAfterInit set. The form is
		/// placed by the mouse point and three quarters of the primary monitor's size, for example
		/// 1440 by 810 for a 1920 by 1080 screen.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			RestoreFromRegistry();

			if (!bRestored)
			{
				DefaultView();
			}

			UpdateLocalLabel();
			UpdateFormView();

			RenewMover();

			bAfterInit									= true;

			Location									= Auxi_Common.FormPosition(this, ptMouseInit,
				(int)SystemInformation.PrimaryMonitorSize.Width * 3 / 4, (int)SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
		}



		/// <summary>
		/// Child Modify forms are closed first, then the label is detached from this form, and the
		/// layout is saved while all elements still exist.
		/// </summary>
		private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			CloseTuningForms();
			labelSrc.TuningForm							= null;

			SaveIntoRegistry();
		}

		/// <summary>
		/// Builds the layout from top to bottom. The comment group goes at the left margin and the
		/// preview goes to the right of and below it. The frame group goes to the right of the
		/// preview, level with the comment group's frame. The text group goes below the preview,
		/// the background group under the frame group at the text group's height, and the height
		/// check box goes under the lower of those two. The client size is then fitted to the
		/// rightmost and lowest element plus a 16-pixel margin.
		/// </summary>
		private void DefaultView()
		{
			float ptMargin	= 16;

			DefaultView_groupCmnt(new PointF(ptMargin, 30));
			// Moves the comment group down so that its title, which sticks out above the frame by
			// TitleProminence, stays 10 pixels inside the client area.
			groupCmnt.Location							= new PointF(ptMargin, groupCmnt.TitleProminence + 10);

			// The preview is a new 110 by 50 label with the text "Text" and the source's font,
			// text colour and frame type; the rest of its look is copied by UpdateLocalLabel.
			labelLocal									= new Label_Uni(this, mover, new RectangleF(groupCmnt.Right + 20, groupCmnt.Bottom + 30, 110, 50), "Text",
				labelSrc.Font, labelSrc.TextColor, labelSrc.FrameType);
			// A comment is always created so that later code can use labelLocal.Comment without a
			// null check; when the source has no visible comment it is created with default looks
			// and hidden.
			if (labelSrc.CommentInView)
			{
				labelLocal.SetComment(Side.N, SideAlignment.Left, "Comment", labelSrc.Comment.Font, labelSrc.Comment.Color);
			}
			else
			{
				labelLocal.SetComment(Side.N, SideAlignment.Left, "Comment");
				labelLocal.Comment.Visible				= false;
			}
			labelLocal.Comment.Rotatable				= false;
			UpdateLocalLabel();


			DefaultView_groupFrame(new PointF(labelLocal.Right + 30, groupCmnt.FrameArea.Top));

			DefaultView_groupText(new PointF(ptMargin, labelLocal.Bottom + 20));
			DefaultView_groupBack(new PointF(groupFrame.Left, groupText.FrameArea.Top));


			checkboxAdjustHeight							= new CheckBox_GR(this, mover, new PointF(100, Math.Max(groupText.Bottom, groupBack.Bottom) + 20), "Adjust height to font", fntSelected);


			ClientSize									= Size.Round(	new SizeF(Math.Max(groupFrame.Right, groupBack.Right) + ptMargin, checkboxAdjustHeight.Bottom + ptMargin));
		}


		/// <summary>
		/// Copies the main element's look from the source. When the source comment is in view, its
		/// visibility flags, font and colour are copied as well, and the angle is forced to 0 so
		/// the preview comment is shown unrotated at any source angle.
		/// </summary>
		private void UpdateLocalLabel()
		{
			labelLocal.CopyView_MainElement(labelSrc);

			if (labelSrc.CommentInView)
			{
				labelLocal.Comment.Visible				= labelSrc.Comment.Visible;
				labelLocal.Comment.VisibleAsMember		= labelSrc.Comment.VisibleAsMember;
				labelLocal.Comment.Angle					= 0;
				labelLocal.Comment.Copy_FontColor(labelSrc.Comment);
			}
			else
			{
				labelLocal.Comment.Visible				= false;
			}
		}


		/// <summary>
		/// Creates the logo button anew each call, fixed in the bottom-left corner; with a
		/// 351-pixel client height and fLogoSide 20 its top is at 330. Then it syncs the control
		/// states with the source label.
		/// </summary>
		private void UpdateFormView()
		{
			btnLogo										= new Button_Drawing(this, mover, new RectangleF(1, ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide),
				new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
			btnLogo.Resizing							= Resizing.None;
			btnLogo.Movable								= false;

			trackbar.Coefficient						= Auxi_Colours.Transparency(labelSrc.BackColor_Customized);
			checkboxBackByDefault.Checked				= labelSrc.BackByDefault;
			// The background colour button and the trackbar work only while "By default" is
			// unchecked.
			btnClr_Back.Enabled	= trackbar.Enabled		= !checkboxBackByDefault.Checked;

			// The list index is the integer value of RectFrameType, and OnMouseUp casts the index
			// back the same way.
			listboxFrameType.SelectedIndex				= (int)labelSrc.FrameType;
			checkboxShowFrame.Checked					= labelSrc.ShowFrame;
			listboxFrameType.Enabled					= checkboxShowFrame.Checked;
			// The frame colour can be chosen only when the frame is shown and its type is Line.
			btnClr_Frame.Enabled						= (checkboxShowFrame.Checked && labelSrc.FrameType == RectFrameType.Line);

			// Both comment buttons are disabled when the source label has no comment.
			btnClr_Cmnt.Enabled	= btnFont_Cmnt.Enabled	= labelSrc.CommentExist;

			checkboxAdjustHeight.Checked					= labelSrc.HeightAdjustmentToFont;
		}


		/// <summary>
		/// Keeps the logo pinned to the bottom-left corner when the client area is resized.
		/// </summary>
		private void OnClientSizeChanged(object sender, System.EventArgs e)
		{
			if (bAfterInit)
			{
				btnLogo.Location						= new PointF(1, ClientSize.Height - (fLogoSide + 1));
				Invalidate();
			}
		}



		/// <summary>
		/// Makes an italic title font 10 percent larger than fntSelected, for example 8.25 points
		/// becomes 9.075; DefaultView_groupFrame and DefaultView_groupCmnt use it.
		/// </summary>
		private void FontTitleDefault()
		{
			fntTitleDefault								= new Font(fntSelected.FontFamily, fntSelected.SizeInPoints * 1.1f, System.Drawing.FontStyle.Italic);
		}

		/// <summary>
		/// Creates the background controls: a trackbar showing the transparency of the source's
		/// custom background colour, labelled "0", "1" and "Transparency" at its ends and middle; a
		/// colour button placed 1.5 button widths, 45 pixels, left of the trackbar; and the "By
		/// default" check box below it. The group is created last with its four delegates.
		/// </summary>
		private void DefaultView_groupBack(System.Drawing.PointF ptLT)
		{
			Spaces spc										= new Spaces(this, fntSelected);

			double d										= Auxi_Colours.Transparency(labelSrc.BackColor_Customized);
			trackbar										= new Trackbar_GR(this, mover, Side.N, new PointF(60, 100), 140, d);
			SizeF szfTMP									= Auxi_Geometry.MeasureString(this, "Transparency", fntSelected);
			trackbar.AddComment(0, 6, TextBasis.N, "0", fntSelected, 0, this.ForeColor);
			trackbar.AddComment(1, 6, TextBasis.N, "1", fntSelected, 0, this.ForeColor);
			trackbar.AddComment(0.5, 6, TextBasis.N, "Transparency", fntSelected, 0, this.ForeColor);
			foreach (Comment_ToRectangle c in trackbar.Comments)
			{
				c.Rotatable									= false;
			}

			btnClr_Back									= new Button_Drawing(this, mover, new RectangleF(trackbar.FrameArea.Left - nBtnSize * 3/2, trackbar.FrameArea.Top, nBtnSize, nBtnSize),
				new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
			btnClr_Back.Resizing						= Resizing.None;

			checkboxBackByDefault						= new CheckBox_GR(this, mover, new PointF(btnClr_Back.RectAround.Left, trackbar.RectAround.Bottom + spc.Ver_betweenFrames),
				"By default", fntSelected);

			groupBack									= new Group_ArbitraryElements(this, mover, ptLT, "",
				new Delegate_Bounds(ElemsArea_groupBack),
				new Delegate_Draw(DrawElems_groupBack),
				new Delegate_Move(SynchroMove_groupBack),
				new Delegate_IntoMover(IntoMover_groupBack));


			// The states are set again here so that a group rebuilt from the "Default view
			// (group)" menu matches the source label.
			trackbar.Coefficient							= Auxi_Colours.Transparency(labelSrc.BackColor_Customized);
			checkboxBackByDefault.Checked					= labelSrc.BackByDefault;
			btnClr_Back.Enabled	= trackbar.Enabled			= !checkboxBackByDefault.Checked;
		}



		/// <summary>
		/// Creates the alignment grid, 90 by 45 and resizable between 60 and 400 in both
		/// directions, with the font button one button width plus spacing to its left and the text
		/// colour button below the font button.
		/// </summary>
		private void DefaultView_groupText(System.Drawing.PointF ptLT)
		{
			Spaces spc										= new Spaces(this, fntSelected);

			rcAlign											= new Rectangle_SizeRange_Commented(this, mover,
				new RectangleF(130, 100, 3 * nBtnSize, nBtnSize * 3/2),
				new RectRange(60, 400, 60, 400),
				new Delegate_Draw(Fill_rcAlign),
				Side.N, SideAlignment.Left, 3, "Alignment", fntSelected, 0, this.ForeColor);
			rcAlign.Comment.Rotatable						= false;

			btnFont_Text									= new Button_Drawing(this, mover, new RectangleF(rcAlign.Left - 
				(nBtnSize + spc.Hor_betweenFrames), rcAlign.RectAround.Top, nBtnSize, nBtnSize),
				new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
			btnFont_Text.Resizing							= Resizing.None;

			btnClr_Text										= new Button_Drawing(this, mover, new RectangleF(btnFont_Text.Left,
				btnFont_Text.Bottom + spc.VerMin, nBtnSize, nBtnSize),
				new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
			btnClr_Text.Resizing							= Resizing.None;

			groupText										= new Group_ArbitraryElements(this, mover, ptLT, "",
				new Delegate_Bounds(ElemsArea_groupText),
				new Delegate_Draw(DrawElems_groupText),
				new Delegate_Move(SynchroMove_groupText),
				new Delegate_IntoMover(IntoMover_groupText));
		}


		/// <summary>
		/// Draws the 3 by 3 alignment grid and fills the cell for the source label's alignment. The
		/// converted index gives the row by division and the column by remainder, so 5 gives row 1,
		/// column 2, the middle-right cell. Cell sizes are a third of the grid's main area, so they
		/// follow any resizing.
		/// </summary>
		private void Fill_rcAlign(System.Drawing.Graphics grfx)
		{
			int nTmp										= (int)Auxi_Convert.ContentAlignmentToRectBasic(labelSrc.ContentAlignment);
			int nRow										= nTmp / 3;
			int nCol										= nTmp % 3;
			RectangleF rcf									= rcAlign.MainElementArea;
			float wRc										= rcf.Width / 3;
			float hRc										= rcf.Height / 3;

			grfx.FillRectangle(new SolidBrush(BackColor), rcf);
			grfx.FillRectangle(brushTextAlign, rcf.Left + nCol * wRc, rcf.Top + nRow * hRc, wRc, hRc);
			grfx.DrawLine(Pens.DarkGray, rcf.Left, rcf.Top + hRc, rcf.Right, rcf.Top + hRc);
			grfx.DrawLine(Pens.DarkGray, rcf.Left, rcf.Top + 2 * hRc, rcf.Right, rcf.Top + 2 * hRc);
			grfx.DrawLine(Pens.DarkGray, rcf.Left + wRc, rcf.Top, rcf.Left + wRc, rcf.Bottom);
			grfx.DrawLine(Pens.DarkGray, rcf.Left + 2 * wRc, rcf.Top, rcf.Left + 2 * wRc, rcf.Bottom);
			grfx.DrawRectangle(Pens.DarkGray, Rectangle.Round(rcf));
		}


		/// <summary>
		/// Creates the "Show" check box, the frame type list below it and the frame colour button
		/// to the right of the list.
		/// </summary>
		private void DefaultView_groupFrame(System.Drawing.PointF ptLT)
		{
			Spaces spc										= new Spaces(this, fntSelected);

			checkboxShowFrame								= new CheckBox_GR(this, mover, new PointF(350, 100), "Show", fntSelected);
			string[] arrStr									= new string[] { "Line", "Sunken" };
			int nLenMax;
			// The list is as wide as its longest item plus a vertical scroll bar and 8 pixels; its
			// height of 70 is then replaced by OptimalHeight.
			float wListbox									= Auxi_Geometry.Strings_MeasureLongest(this, arrStr, fntSelected, out nLenMax).Width + SystemInformation.VerticalScrollBarWidth + 8;
			listboxFrameType								= new ListBox_GR(this, mover, new RectangleF(checkboxShowFrame.RectAround.Left, checkboxShowFrame.RectAround.Bottom + spc.Ver_betweenFrames, wListbox, 70),
				arrStr, fntSelected, 0);
			listboxFrameType.MaximumHeightLimit				= ListMaxHeight.Optimal;
			listboxFrameType.OptimalHeight();

			btnClr_Frame									= new Button_Drawing(this, mover, new RectangleF(listboxFrameType.Right + spc.Hor_betweenFrames, listboxFrameType.Top,
				nBtnSize, nBtnSize),
				new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
			btnClr_Frame.Resizing							= Resizing.None;

			groupFrame										= new Group_ArbitraryElements(this, mover, ptLT, new GroupParameters(this, fntTitleDefault), "Frame",
				new Delegate_Bounds(ElemsArea_groupFrame),
				new Delegate_Draw(DrawElems_groupFrame),
				new Delegate_Move(SynchroMove_groupFrame),
				new Delegate_IntoMover(IntoMover_groupFrame));


			listboxFrameType.SelectedIndex					= (int)labelSrc.FrameType;
			checkboxShowFrame.Checked						= labelSrc.ShowFrame;
			listboxFrameType.Enabled						= checkboxShowFrame.Checked;
			btnClr_Frame.Enabled							= (checkboxShowFrame.Checked && labelSrc.FrameType == RectFrameType.Line);
		}

		/// <summary>
		/// Places the comment colour and font buttons side by side 10 pixels inside ptLT, in a
		/// group with 16-pixel frame spaces on every side.
		/// </summary>
		private void DefaultView_groupCmnt(System.Drawing.PointF ptLT)
		{
			Spaces spc										= new Spaces(this, fntSelected);
			float yLine										= ptLT.Y + 10;

			btnClr_Cmnt										= new Button_Drawing(this, mover, new RectangleF(ptLT.X + 10, yLine, nBtnSize, nBtnSize),
				new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
			btnClr_Cmnt.Resizing							= Resizing.None;

			btnFont_Cmnt									= new Button_Drawing(this, mover, new RectangleF(btnClr_Cmnt.Right + spc.Hor_betweenFrames, yLine, nBtnSize, nBtnSize),
				new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
			btnFont_Cmnt.Resizing							= Resizing.None;

			GroupParameters grprm							= new GroupParameters(this, fntTitleDefault);
			grprm.FrameSpaces								= new float[]{16, 16, 16, 16};
			groupCmnt										= new Group_ArbitraryElements(this, mover, ptLT, grprm, "Comment",
				new Delegate_Bounds(ElemsArea_groupCmnt),
				new Delegate_Draw(DrawElems_groupCmnt),
				new Delegate_Move(SynchroMove_groupCmnt),
				new Delegate_IntoMover(IntoMover_groupCmnt));

			btnClr_Cmnt.Enabled	= btnFont_Cmnt.Enabled		= labelSrc.CommentExist;
		}


		/// <summary>
		/// Each group is built with four delegates: the union of its elements' areas, around which
		/// the group frame is set; drawing of the elements; moving them by the group's offset; and
		/// registering the group and its elements in the mover. This set serves the background
		/// group.
		/// </summary>
		private RectangleF ElemsArea_groupBack()
		{
			return RectangleF.Union(RectangleF.Union(btnClr_Back.RectAround, trackbar.RectAround), checkboxBackByDefault.RectAround);
		}

		private void SynchroMove_groupBack(int dx, int dy)
		{
			btnClr_Back.Move(dx, dy);
			checkboxBackByDefault.Move(dx, dy);
			trackbar.Move(dx, dy);
		}

		private void DrawElems_groupBack(Graphics grfx)
		{
			trackbar.Draw(grfx);
			checkboxBackByDefault.Draw(grfx);
			btnClr_Back.Draw(grfx);
		}

		/// <summary>
		/// Inserts the group and then each element at the same position iPos of the mover.
		/// </summary>
		private void IntoMover_groupBack(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupBack);
			trackbar.IntoMover(mv, iPos);
			checkboxBackByDefault.IntoMover(mv, iPos);
			btnClr_Back.IntoMover(mv, iPos);
		}


		/// <summary>
		/// Same four delegates for the text group: font button, text colour button and alignment
		/// grid.
		/// </summary>
		private RectangleF ElemsArea_groupText()
		{
			return RectangleF.Union(RectangleF.Union(btnFont_Text.RectAround, btnClr_Text.RectAround), rcAlign.RectAround);
		}

		private void SynchroMove_groupText(int dx, int dy)
		{
			btnFont_Text.Move(dx, dy);
			btnClr_Text.Move(dx, dy);
			rcAlign.Move(dx, dy);
		}

		private void DrawElems_groupText(Graphics grfx)
		{
			rcAlign.Draw(grfx);
			btnClr_Text.Draw(grfx);
			btnFont_Text.Draw(grfx);
		}

		private void IntoMover_groupText(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupText);
			rcAlign.IntoMover(mv, iPos);
			btnClr_Text.IntoMover(mv, iPos);
			btnFont_Text.IntoMover(mv, iPos);
		}


		/// <summary>
		/// Same four delegates for the frame group: check box, frame type list and frame colour
		/// button.
		/// </summary>
		private RectangleF ElemsArea_groupFrame()
		{
			return RectangleF.Union(RectangleF.Union(checkboxShowFrame.RectAround, btnClr_Frame.RectAround), listboxFrameType.RectAround);
		}

		private void SynchroMove_groupFrame(int dx, int dy)
		{
			checkboxShowFrame.Move(dx, dy);
			btnClr_Frame.Move(dx, dy);
			listboxFrameType.Move(dx, dy);
		}

		private void DrawElems_groupFrame(Graphics grfx)
		{
			listboxFrameType.Draw(grfx);
			checkboxShowFrame.Draw(grfx);
			btnClr_Frame.Draw(grfx);
		}

		private void IntoMover_groupFrame(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupFrame);
			listboxFrameType.IntoMover(mv, iPos);
			checkboxShowFrame.IntoMover(mv, iPos);
			btnClr_Frame.IntoMover(mv, iPos);
		}


		/// <summary>
		/// Same four delegates for the comment group, which has only its two buttons.
		/// </summary>
		private RectangleF ElemsArea_groupCmnt()
		{
			return RectangleF.Union(btnFont_Cmnt.RectAround, btnClr_Cmnt.RectAround);
		}

		private void SynchroMove_groupCmnt(int dx, int dy)
		{
			btnClr_Cmnt.Move(dx, dy);
			btnFont_Cmnt.Move(dx, dy);
		}

		private void DrawElems_groupCmnt(Graphics grfx)
		{
			btnClr_Cmnt.Draw(grfx);
			btnFont_Cmnt.Draw(grfx);
		}

		private void IntoMover_groupCmnt(Mover mv, int iPos)
		{
			mv.Insert(iPos, groupCmnt);
			btnClr_Cmnt.IntoMover(mv, iPos);
			btnFont_Cmnt.IntoMover(mv, iPos);
		}

		/// <summary>
		/// Clears the mover and registers every element again at position 0. It must follow
		/// anything that replaces element objects, such as the default-view methods and font
		/// changes, since the mover would otherwise keep the replaced ones.
		/// </summary>
		private void RenewMover()
		{
			mover.Clear();
			btnLogo.IntoMover(mover, 0);
			labelLocal.IntoMover(mover, 0);

			groupBack.IntoMover(mover, 0);
			groupText.IntoMover(mover, 0);
			groupFrame.IntoMover(mover, 0);
			groupCmnt.IntoMover(mover, 0);

			checkboxAdjustHeight.IntoMover(mover, 0);

			if (bAfterInit)
			{
				Invalidate();
			}
		}


		/// <summary>
		/// Draws each group and, when its area does not overlap the preview, a link line from the
		/// group's frame toward what it controls. The background group points near the preview, the
		/// text group points to the text centre, and the frame group points to where the ray toward
		/// its frame crosses the preview's main area, but only when the frame is shown. The comment
		/// group points to the comment centre, but only when a comment is in view.
		/// </summary>
		private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics grfx;
			System.Drawing.PointF pt;


			grfx											= e.Graphics;

			btnLogo.Draw(grfx);
			labelLocal.Draw(grfx);

			groupBack.Draw(grfx);
			if (RectangleF.Intersect(labelLocal.RectAround, groupBack.RectAround) == RectangleF.Empty)
			{
				pt											= Auxi_Geometry.Rectangle_PointOnCentralRay(labelLocal.RectAround, Auxi_Geometry.Middle(groupBack.RectAround), -8);
				groupBack.CentralRay_OutsideToFrame(grfx, pt, pnLink);
			}

			groupText.Draw(grfx);
			if (RectangleF.Intersect(labelLocal.RectAround, groupText.RectAround) == RectangleF.Empty)
			{
				groupText.CentralRay_OutsideToFrame(grfx, Auxi_Geometry.Middle(labelLocal.TextArea), pnLink);
			}

			groupFrame.Draw(grfx);
			if (labelSrc.ShowFrame && RectangleF.Intersect(labelLocal.RectAround, groupFrame.RectAround) == RectangleF.Empty)
			{
				pt											= Auxi_Geometry.Crossing_RectangleCentralRay(labelLocal.MainElementArea, Auxi_Geometry.Middle(groupFrame.FrameArea));
				groupFrame.CentralRay_OutsideToFrame(grfx, pt, pnLink);
			}

			groupCmnt.Draw(grfx);
			if (labelSrc.CommentInView && RectangleF.Intersect(labelLocal.RectAround, groupCmnt.RectAround) == RectangleF.Empty)
			{
				groupCmnt.CentralRay_OutsideToFrame(grfx, Auxi_Geometry.Middle(labelLocal.Comment.RectAround), pnLink);
			}

			checkboxAdjustHeight.Draw(grfx);
		}

		

		/// <summary>
		/// Records the press point and lets the mover catch an object. The type checks run in
		/// order, so a class that matches more than one check goes to the earlier branch. Groups,
		/// buttons, check boxes and comments are stored for the release and menu handlers.
		/// </summary>
		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ptMouse_Down									= e.Location;

			if (mover.Catch(e.Location, e.Button))
			{
				GraphicalObject MoverSource						= mover.CaughtSource;
				int MoverNode									= mover.CaughtNode;

				if (MoverSource is Label_Uni)
				{
					labelLocal.Press(e.Location, e.Button, MoverNode);
				}
				else if (MoverSource is Comment_toRectangle_Uni)
				{
					(MoverSource as Comment_toRectangle_Uni).Press(e.Location, e.Button, MoverNode);
				}
				else if (MoverSource is Rectangle_SizeRange_Commented)
				{
					rcAlign.Press(e.Location, e.Button, MoverNode);
				}
				else if (MoverSource is Group_ArbitraryElements)
				{
					groupPressed								= MoverSource as Group_ArbitraryElements;
					groupPressed.Press(e.Location, e.Button, MoverNode);
				}
				else if (MoverSource is Button_GR)
				{
					btnPressed									= MoverSource as Button_GR;
					btnPressed.Press(e.Location, e.Button, MoverNode);
					Invalidate();
				}
				else if (MoverSource is Trackbar_GR)
				{
					trackbar.Press(e.Location, e.Button, MoverNode);
				}
				else if (MoverSource is CheckBox_GR)
				{
					checkboxPressed								= MoverSource as CheckBox_GR;
					checkboxPressed.Press(e.Location, e.Button, MoverNode);
				}
				else if (MoverSource is ListBox_GR)
				{
					listboxFrameType.Press(e.Location, e.Button, MoverNode);
				}
				else if (MoverSource is Comment_ToRectangle)
				{
					cmntPressed								= MoverSource as Comment_ToRectangle;
					cmntPressed.Press(e.Location, e.Button, MoverNode);
				}
			}

			// Cleared on every press, so the assignment made on a right-button release counts as a
			// change, raises ContextMenuStripChanged and shows the menu.
			ContextMenuStrip								= null;
		}

		/// <summary>
		/// Acts on a released object only for a click, meaning at most 3 pixels between press and
		/// release. With the left button it changes a value; with the right button it picks a
		/// context menu. A right click on empty space opens menuOnEmpty.
		/// </summary>
		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ptMouse_Up									= e.Location;
			double dist										= Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

			int ni, nj;
			if (mover.Release(out ni, out nj))
			{
				GraphicalObject mvrSourceReleased				= mover.ReleasedSource;
				long lngSourceID								= mvrSourceReleased.ID;

				if (e.Button == MouseButtons.Left)
				{
					if (mvrSourceReleased is Button_GR && btnPressed.Enabled)
					{
						// A button fires only when its body was clicked; the action is chosen by
						// comparing the released object's ID with each button's ID.
						if (nj == Button_GR.Node_Body	&& dist <= 3)
						{
						if (lngSourceID == btnClr_Back.ID)
						{
							ChangeBackColor();
						}
						else if (lngSourceID == btnFont_Text.ID)
						{
							ChangeTextFont();
						}
						else if (lngSourceID == btnClr_Text.ID)
						{
							ChangeTextColor();
						}
						else if (lngSourceID == btnClr_Frame.ID)
						{
							ChangeFrameColor();
						}
						else if (lngSourceID == btnClr_Cmnt.ID)
						{
							ChangeCommentColor();
						}
						else if (lngSourceID == btnFont_Cmnt.ID)
						{
							ChangeCommentFont();
						}
						else if (lngSourceID == btnLogo.ID)
						{
							ShowAboutLibrary();
						}
						}
						btnPressed.Pressed						= false;
						RenewMover();
					}
					else if (mvrSourceReleased is CheckBox_GR && dist <= 3)
					{
						// The box is toggled first, and then its new state is applied. Only three
						// check boxes exist, so the final else branch handles "Adjust height to
						// font".
						checkboxPressed.Checked					= !checkboxPressed.Checked;
						if (lngSourceID == checkboxBackByDefault.ID)
						{
							labelLocal.BackByDefault = labelSrc.BackByDefault
								= checkboxBackByDefault.Checked;
							btnClr_Back.Enabled	= trackbar.Enabled
								= !checkboxBackByDefault.Checked;
						}
						else if (lngSourceID == checkboxShowFrame.ID)
						{
							listboxFrameType.Enabled	= checkboxShowFrame.Checked;
							btnClr_Frame.Enabled			= (checkboxShowFrame.Checked && labelSrc.FrameType == RectFrameType.Line);
							labelLocal.ShowFrame 		= labelSrc.ShowFrame
								= checkboxShowFrame.Checked;
						}
						else
						{
							labelLocal.HeightAdjustmentToFont= labelSrc.HeightAdjustmentToFont
								= checkboxPressed.Checked;
						}
						UpdateSourceForm();
						Invalidate();
					}
					else if (mvrSourceReleased is ListBox_GR)
					{
						// Selection works only while the list is enabled, which happens only while
						// the frame is shown. The chosen index is cast to RectFrameType, and the
						// frame colour button is enabled only for Line.
						if (dist <= 3 && listboxFrameType.Enabled && nj == ListBox_GR.Node_Body)
						{
							listboxFrameType.SelectByPoint(e.Location);
							int ind									= listboxFrameType.SelectedIndex;
							labelLocal.FrameType					= labelSrc.FrameType
								= (RectFrameType)ind;
							btnClr_Frame.Enabled = (labelSrc.FrameType == RectFrameType.Line);
							UpdateSourceForm();
						}
						Invalidate();
					}
					else if (mvrSourceReleased is Rectangle_SizeRange_Commented && dist <= 3)
					{
						RectangleF rctgl								= rcAlign.MainElementArea;
						float wTmp										= rctgl.Width / 3;
						float hTmp										= rctgl.Height / 3;
						// Row and column of the clicked cell, each clamped to 0..2. The alignment
						// value is 2 to the power of row * 4 + column, which gives the
						// System.Drawing.ContentAlignment flags. For example, a release 50 pixels
						// right of and 20 pixels below the top-left of a 90 by 45 grid gives
						// column 1 and row 1, so 2^5 = 32, MiddleCenter.
						int nRow										= Math.Min(Math.Max(0, Convert.ToInt32(Math.Floor((double)((ptMouse_Up.Y - rctgl.Top) / hTmp)))), 2);
						int nCol										= Math.Min(Math.Max(0, Convert.ToInt32(Math.Floor((double)((ptMouse_Up.X - rctgl.Left) / wTmp)))), 2);
						ContentAlignment enmTmp	= (ContentAlignment)(Convert.ToInt32(Math.Pow(2, ((nRow == 1 ? 4 : 0) + (nRow == 2 ? 8 : 0) + nCol))));
						labelLocal.ContentAlignment	= labelSrc.ContentAlignment
							= enmTmp;
						UpdateSourceForm();
						Invalidate();
					}
				}
				else if (e.Button == MouseButtons.Right)
				{
					if ((dist <= 3))
					{
						if (mvrSourceReleased is Group_ArbitraryElements)
						{
							ContextMenuStrip						= menuOnGroup;
						}
						else if (mvrSourceReleased is CheckBox_GR)
						{
							ContextMenuStrip						= menuOnCheckBox;
						}
						else if (mvrSourceReleased is ListBox_GR)
						{
							ContextMenuStrip						= menuOnList;
						}
						else if (mvrSourceReleased is Trackbar_GR)
						{
							ContextMenuStrip						= menuOnTrackbar;
						}
						else if (mvrSourceReleased is Comment_ToRectangle)
						{
							ContextMenuStrip						= menuOnComment;
						}
					}
				}
			}
			else if (e.Button == MouseButtons.Right && dist <= 3)
			{
				ContextMenuStrip									= menuOnEmpty;
			}
		}

		/// <summary>
		/// Raises Changed when it has any subscriber; each edit calls it after updating labelSrc.
		/// </summary>
		private void UpdateSourceForm()
		{
			if (Changed != null)
			{
				Changed(this, new EventArgs());
			}
		}

		/// <summary>
		/// Redraws whenever the mover moved something. When the trackbar slider is dragged, the
		/// source's custom background colour gets the new transparency, and that colour goes to
		/// both labels.
		/// </summary>
		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (mover.Move(e.Location))
			{
				GraphicalObject mvrSourceCaught					= mover.CaughtSource;
				int ii											= mover.CaughtNode;

				if (mvrSourceCaught is Trackbar_GR && ii == Trackbar_GR.Node_Slider)
				{
					Color clr										= Auxi_Colours.TransparentColor(labelSrc.BackColor_Customized, trackbar.Coefficient);
					labelLocal.BackColor_Customized			= labelSrc.BackColor_Customized	= clr;
					UpdateSourceForm();
				}
				Invalidate();
			}
		}



		/// <summary>
		/// Shows the newly assigned menu at the mouse-down point, after closing any open Modify
		/// forms of child elements; assigning null in OnMouseDown shows nothing.
		/// </summary>
		private void OnContextMenuChanged(object sender, System.EventArgs e)
		{
			if (ContextMenuStrip != null)
			{
				CloseTuningForms();
				ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
			}
		}

		/// <summary>
		/// Closes the Modify forms that the check boxes and groups may have open.
		/// </summary>
		private void CloseTuningForms()
		{
			checkboxBackByDefault.CloseTuningForm();
			checkboxShowFrame.CloseTuningForm();

			groupBack.CloseTuningForm();
			groupText.CloseTuningForm();
			groupFrame.CloseTuningForm();
			groupCmnt.CloseTuningForm();

			checkboxAdjustHeight.CloseTuningForm();
		}

		/// <summary>
		/// Passed to the Modify forms as their change callback: groups recompute their frames
		/// around the possibly resized elements, and the form redraws.
		/// </summary>
		private void ParamsChanged(object sender, EventArgs ea)
		{
			UpdateAllGroups();
			Invalidate();
		}

		private void UpdateAllGroups()
		{
			groupBack.Update();
			groupText.Update();
			groupFrame.Update();
			groupCmnt.Update();
		}


		/// <summary>
		/// The picked colour gets the trackbar's current transparency, so choosing a new colour
		/// keeps the transparency the slider shows.
		/// </summary>
		private void ChangeBackColor()
		{
			System.Windows.Forms.ColorDialog cld = new ColorDialog();
			cld.Color = labelSrc.BackColor_Customized;
			if (cld.ShowDialog() == DialogResult.OK)
			{
				Color clr										= cld.Color;
				Color clrTransparent							= Auxi_Colours.TransparentColor(clr, trackbar.Coefficient);
				labelLocal.BackColor_Customized					= labelSrc.BackColor_Customized	= clrTransparent;
				UpdateSourceForm();
			}
		}

		/// <summary>
		/// Like the other Change methods, it starts the dialog at the source's current value and,
		/// only on OK, writes the result to both labels and raises Changed.
		/// </summary>
		private void ChangeTextColor()
		{
			System.Windows.Forms.ColorDialog cld = new ColorDialog();
			cld.Color = labelSrc.TextColor;
			if (cld.ShowDialog() == DialogResult.OK)
			{
				labelLocal.TextColor = labelSrc.TextColor	= cld.Color;
				UpdateSourceForm();
			}
		}

		private void ChangeFrameColor()
		{
			System.Windows.Forms.ColorDialog cld = new ColorDialog();
			cld.Color = labelSrc.LineColor;
			if (cld.ShowDialog() == DialogResult.OK)
			{
				labelLocal.LineColor = labelSrc.LineColor	= cld.Color;
				UpdateSourceForm();
			}
		}

		private void ChangeTextFont()
		{
			System.Windows.Forms.FontDialog fnd				= new FontDialog();
			fnd.Font											= labelSrc.LabelFont;
			if (fnd.ShowDialog() == DialogResult.OK)
			{
				labelLocal.LabelFont = labelSrc.LabelFont	= fnd.Font;
				UpdateSourceForm();
			}
		}

		private void ChangeCommentColor()
		{
			System.Windows.Forms.ColorDialog cld = new ColorDialog();
			cld.Color = labelSrc.Comment.Color;
			if (cld.ShowDialog() == DialogResult.OK)
			{
				labelLocal.Comment.Color					=
					labelSrc.Comment.Color					= cld.Color;
				UpdateSourceForm();
			}
		}

		private void ChangeCommentFont()
		{
			System.Windows.Forms.FontDialog fnd				= new FontDialog();
			fnd.Font											= labelSrc.Comment.Font;
			if (fnd.ShowDialog() == DialogResult.OK)
			{
				labelLocal.Comment.Font						= labelSrc.Comment.Font
					= fnd.Font;
				UpdateSourceForm();
			}
		}

		/// <summary>
		/// Opens the library's about box modally, positioned by the logo button's centre in screen
		/// coordinates.
		/// </summary>
		private void ShowAboutLibrary()
		{
			Form_AboutLibrary frmABL						= new Form_AboutLibrary(PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
			frmABL.ShowDialog();
		}
	
		/// <summary>
		/// groupPressed was stored by OnMouseDown on the group that was right-clicked; its Modify
		/// form opens at the release point.
		/// </summary>
		private void Click_miModify_Group(object sender, EventArgs e)
		{
			groupPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
		}

		/// <summary>
		/// Rebuilds the right-clicked group, found by ID, at its current location. The final else
		/// covers groupCmnt, the only other group. New element objects are created, so the mover is
		/// renewed.
		/// </summary>
		private void Click_miDefaultView_Group(object sender, EventArgs e)
		{
			long ID										= groupPressed.ID;
			PointF pt									= groupPressed.Location;

			if (ID == groupBack.ID)
			{
				DefaultView_groupBack(pt);
			}
			else if (ID == groupText.ID)
			{
				DefaultView_groupText(pt);
			}
			else if (ID == groupFrame.ID)
			{
				DefaultView_groupFrame(pt);
			}
			else
			{
				DefaultView_groupCmnt(pt);
			}
			RenewMover();
		}

		private void Click_miModify_CheckBox(object sender, EventArgs e)
		{
			checkboxPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
		}

		/// <summary>
		/// The new font becomes fntSelected, but here it is applied only to the frame type list,
		/// whose height is then refitted and its groups updated.
		/// </summary>
		private void Click_miFont_List(object sender, EventArgs e)
		{
			FontDialog fnd = new FontDialog();
			fnd.Font									= fntSelected;
			if (fnd.ShowDialog() == DialogResult.OK)
			{
				fntSelected									= fnd.Font;
				listboxFrameType.Font						= fntSelected;
				listboxFrameType.MaximumHeightLimit			= ListMaxHeight.Optimal;
				listboxFrameType.OptimalHeight();
				UpdateAllGroups();
				RenewMover();
			}
		}

		private void Click_miModify_Trackbar(object sender, EventArgs e)
		{
			trackbar.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
		}

		/// <summary>
		/// cmntPressed is a comment caught on mouse down; commented elements exist only in the
		/// background group (trackbar labels) and the text group (alignment caption), so only those
		/// two groups are updated.
		/// </summary>
		private void Click_miFont_Cmnt(object sender, EventArgs e)
		{
			FontDialog fnd = new FontDialog();
			fnd.Font									= cmntPressed.Font;
			if (fnd.ShowDialog() == DialogResult.OK)
			{
				cmntPressed.Font						= fnd.Font;
				groupBack.Update();
				groupText.Update();
				Invalidate();
			}
		}

		/// <summary>
		/// Recolouring a comment does not change its size, so no group needs updating.
		/// </summary>
		private void Click_miColor_Cmnt(object sender, EventArgs e)
		{
			System.Windows.Forms.ColorDialog cld = new ColorDialog();
			cld.Color									= cmntPressed.Color;
			if (cld.ShowDialog() == DialogResult.OK)
			{
				cmntPressed.Color						= cld.Color;
				Invalidate();
			}
		}

		/// <summary>
		/// Applies the new font to every text-bearing element and group title, then updates all
		/// groups so their frames fit the new text sizes. The derived title font is recomputed too,
		/// which the frame and comment default views use.
		/// </summary>
		private void Click_miFont(object sender, EventArgs e)
		{
			FontDialog fnd = new FontDialog();
			fnd.Font									= fntSelected;
			if (fnd.ShowDialog() == DialogResult.OK)
			{
				fntSelected							= fnd.Font;
				FontTitleDefault();
				trackbar.CommentsFont				= fntSelected;
				checkboxBackByDefault.Font			= fntSelected;
				groupBack.GroupParameters.TitleFont	= fntSelected;
				groupText.GroupParameters.TitleFont	= fntSelected;
				rcAlign.Comment.Font				= fntSelected;
				groupFrame.GroupParameters.TitleFont	= fntSelected;
				checkboxShowFrame.Font				= fntSelected;
				listboxFrameType.Font				= fntSelected;
				groupCmnt.GroupParameters.TitleFont	= fntSelected;
				UpdateAllGroups();
				checkboxAdjustHeight.Font			= fntSelected;
				Invalidate();
			}
		}

		/// <summary>
		/// Rebuilds the whole form as OnLoad does when nothing was restored, ignoring any saved
		/// layout.
		/// </summary>
		private void Click_miDefaultView_Form(object sender, EventArgs e)
		{
			DefaultView();
			UpdateFormView();
			RenewMover();
		}




		/// <summary>
		/// Writes under the current user's registry: Main holds six strings, which are the version,
		/// client width and height, and fntSelected's name, size in points and style as an integer.
		/// Each element then saves itself under its own name. Any exception is swallowed, and the
		/// key is closed in finally.
		/// </summary>
		private void SaveIntoRegistry()
		{
			string key										= Auxi_DLL_Internal.PathDefinedByExecutable();
			key												+= strAddRegKey;

			Microsoft.Win32.RegistryKey regKey				= null;
			try
			{
				regKey										= Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key);
				if (regKey != null)
				{
					regKey.SetValue(nameMain, new string[] {	m_version.ToString(),
																ClientSize.Width.ToString(), ClientSize.Height.ToString(),
																fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString()},
						Microsoft.Win32.RegistryValueKind.MultiString);

										
					labelLocal.IntoRegistry(regKey, "labelLocal");

					groupBack.IntoRegistry(regKey, "groupBack");
					btnClr_Back.IntoRegistry(regKey, "btnClr_Back");
					trackbar.IntoRegistry(regKey, "trackbar");
					checkboxBackByDefault.IntoRegistry(regKey, "checkboxBackByDefault");

					groupText.IntoRegistry(regKey, "groupText");
					btnFont_Text.IntoRegistry(regKey, "btnFont_Text");
					btnClr_Text.IntoRegistry(regKey, "btnClr_Text");
					rcAlign.IntoRegistry(regKey, "rcAlign");

					groupFrame.IntoRegistry(regKey, "groupFrame");
					checkboxShowFrame.IntoRegistry(regKey, "checkboxShowFrame");
					listboxFrameType.IntoRegistry(regKey, "listboxFrameType");
					btnClr_Frame.IntoRegistry(regKey, "btnClr_Frame");

					groupCmnt.IntoRegistry(regKey, "groupCmnt");
					btnClr_Cmnt.IntoRegistry(regKey, "btnClr_Cmnt");
					btnFont_Cmnt.IntoRegistry(regKey, "btnFont_Cmnt");

					checkboxAdjustHeight.IntoRegistry(regKey, "checkboxAdjustHeight");
				}
			}
			catch(Exception ex)
			{
			}
			finally
			{
				if (regKey != null)
				{
					regKey.Close();
				}
			}
		}


		/// <summary>
		/// Accepts the saved layout only when Main has exactly six items and the first equals
		/// m_version. Elements are read so that each group's members exist before the group. An
		/// exception, such as Main not being a multi-string or a non-numeric version, also leaves
		/// bRestored false.
		/// </summary>
		private void RestoreFromRegistry()
		{
			string key										= Auxi_DLL_Internal.PathDefinedByExecutable();
			key												+= strAddRegKey;

			Microsoft.Win32.RegistryKey regKey				= null;
			string[] str;
			try
			{
				regKey										= Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key);
				if (regKey != null)
				{
					str										= (string[])regKey.GetValue(nameMain);
					if (str != null && str.Length == 6 && Convert.ToInt32(str[0]) == m_version)
					{
						// The size and font are read from the items in the order SaveIntoRegistry
						// wrote them, starting at items 1 and 3.
						ClientSize = Auxi_Convert.ToSize(str, 1);
						Font fntRead						= Auxi_Convert.ToFont(str, 3);
						fntSelected							= fntRead ?? fntSelected;

						// The preview keeps its saved position and size; OnLoad then copies the
						// source label's look onto it with UpdateLocalLabel.
						labelLocal							= Label_Uni.FromRegistry(this, mover, regKey, "labelLocal");
						checkboxAdjustHeight = CheckBox_GR.FromRegistry(this, mover, regKey, "checkboxAdjustHeight");

						// Every early return leaves bRestored false, so OnLoad rebuilds the whole
						// default view. ClientSize keeps the value read above, and fntSelected the font read above if there is one.
						// DefaultView sets ClientSize again but keeps fntSelected.
						if (fntRead == null || labelLocal == null || checkboxAdjustHeight == null)
						{
							return;
						}
						else
						{
							// Recomputed from the restored font, so later group default views use
							// a title font based on it.
							FontTitleDefault();

							btnClr_Back						= Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Back",
								new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
							trackbar							= Trackbar_GR.FromRegistry(this, mover, regKey, "trackbar");
							checkboxBackByDefault							= CheckBox_GR.FromRegistry(this, mover, regKey, "checkboxBackByDefault");

							if (btnClr_Back == null || trackbar == null || checkboxBackByDefault == null)
							{
								return;
							}
							else
							{
								groupBack						= Group_ArbitraryElements.FromRegistry(this, mover, regKey, "groupBack",
									new Delegate_Bounds(ElemsArea_groupBack),
									new Delegate_Draw(DrawElems_groupBack),
									new Delegate_Move(SynchroMove_groupBack),
									new Delegate_IntoMover(IntoMover_groupBack));
								if (groupBack == null)
								{
									return;
								}
							}

							btnFont_Text					= Button_Drawing.FromRegistry(this, mover, regKey, "btnFont_Text",
								new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
							btnClr_Text						= Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Text",
								new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
							rcAlign							= Rectangle_SizeRange_Commented.FromRegistry(this, mover, regKey, "rcAlign",
								new Delegate_Draw(Fill_rcAlign));
							if (btnFont_Text == null || btnClr_Text == null 
								|| rcAlign == null)
							{
								return;
							}
							else
							{
								groupText						= Group_ArbitraryElements.FromRegistry(this, mover, regKey, "groupText",
									new Delegate_Bounds(ElemsArea_groupText),
									new Delegate_Draw(DrawElems_groupText),
									new Delegate_Move(SynchroMove_groupText),
									new Delegate_IntoMover(IntoMover_groupText));
								if (groupText == null)
								{
									return;
								}
							}

							checkboxShowFrame						= CheckBox_GR.FromRegistry(this, mover, regKey, "checkboxShowFrame");
							listboxFrameType							= ListBox_GR.FromRegistry(this, mover, regKey, "listboxFrameType");
							btnClr_Frame					= Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Frame",
								new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
							if (checkboxShowFrame == null || listboxFrameType == null
								|| btnClr_Frame == null)
							{
								return;
							}
							else
							{
								groupFrame							= Group_ArbitraryElements.FromRegistry(this, mover, regKey, "groupFrame",
									new Delegate_Bounds(ElemsArea_groupFrame),
									new Delegate_Draw(DrawElems_groupFrame),
									new Delegate_Move(SynchroMove_groupFrame),
									new Delegate_IntoMover(IntoMover_groupFrame));
								if (groupFrame == null)
								{
									return;
								}
							}

							btnFont_Cmnt						= Button_Drawing.FromRegistry(this, mover, regKey, "btnFont_Cmnt",
								new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
							btnClr_Cmnt						= Button_Drawing.FromRegistry(this, mover, regKey, "btnClr_Cmnt",
								new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
							if (btnFont_Cmnt == null || btnClr_Cmnt == null)
							{
								return;
							}
							else
							{
								
								groupCmnt							= Group_ArbitraryElements.FromRegistry(this, mover, regKey, "groupCmnt",
									new Delegate_Bounds(ElemsArea_groupCmnt),
									new Delegate_Draw(DrawElems_groupCmnt),
									new Delegate_Move(SynchroMove_groupCmnt),
									new Delegate_IntoMover(IntoMover_groupCmnt));
								if (groupCmnt == null)
								{
									return;
								}
							}

							// Reached only after every element and all four groups were read back
							// without a null.
							bRestored							= true;
						}
					}
				}
			}
			catch(Exception ex)
			{
			}
			finally
			{
				if (regKey != null)
				{
					regKey.Close();
				}
			}
		}

		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Wires the form's load, size, paint, mouse, closing and context-menu events, and builds
		/// six context menus: group, check box, trackbar, comment, empty space and list.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Load += new System.EventHandler(this.OnLoad);
			this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new FormClosingEventHandler(OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.SuspendLayout();
			this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_Group = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnGroup.SuspendLayout();
			// 
			// menuOnGroup
			// 
			this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Group,
            this.toolStripSeparator3,
            this.miDefaultView_Group});
			this.menuOnGroup.Name = "menuOnGroup";
			this.menuOnGroup.ShowImageMargin = false;
			this.menuOnGroup.Size = new System.Drawing.Size(200, 54);
			// 
			// miModify_Group
			// 
			this.miModify_Group.Name = "miModify_Group";
			this.miModify_Group.Size = new System.Drawing.Size(199, 22);
			this.miModify_Group.Text = "Modify...";
			this.miModify_Group.Click += new System.EventHandler(this.Click_miModify_Group);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
			// 
			// miDefaultView_Group
			// 
			this.miDefaultView_Group.Name = "miDefaultView_Group";
			this.miDefaultView_Group.Size = new System.Drawing.Size(199, 22);
			this.miDefaultView_Group.Text = "Default view (group)";
			this.miDefaultView_Group.Click += new System.EventHandler(this.Click_miDefaultView_Group);
			this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnCheckBox.SuspendLayout();
			// 
			// menuOnCheckBox
			// 
			this.menuOnCheckBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_CheckBox});
			this.menuOnCheckBox.Name = "menuOnCheckBox";
			this.menuOnCheckBox.ShowImageMargin = false;
			this.menuOnCheckBox.Size = new System.Drawing.Size(125, 26);
			// 
			// miModify_CheckBox
			// 
			this.miModify_CheckBox.Name = "miModify_CheckBox";
			this.miModify_CheckBox.Size = new System.Drawing.Size(124, 22);
			this.miModify_CheckBox.Text = "Modify...";
			this.miModify_CheckBox.Click += new System.EventHandler(this.Click_miModify_CheckBox);
			this.menuOnTrackbar = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_Trackbar = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnTrackbar.SuspendLayout();
			// 
			// menuOnTrackbar
			// 
			this.menuOnTrackbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Trackbar});
			this.menuOnTrackbar.Name = "menuOnTrackbar";
			this.menuOnTrackbar.ShowImageMargin = false;
			this.menuOnTrackbar.Size = new System.Drawing.Size(125, 26);
			// 
			// miModify_Trackbar
			// 
			this.miModify_Trackbar.Name = "miModify_Trackbar";
			this.miModify_Trackbar.Size = new System.Drawing.Size(124, 22);
			this.miModify_Trackbar.Text = "Modify...";
			this.miModify_Trackbar.Click += new System.EventHandler(this.Click_miModify_Trackbar);
			this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
			this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnComment.SuspendLayout();
			// 
			// menuOnComment
			// 
			this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_Cmnt,
            this.miColor_Cmnt});
			this.menuOnComment.Name = "menuOnCmnt";
			this.menuOnComment.ShowImageMargin = false;
			this.menuOnComment.Size = new System.Drawing.Size(114, 48);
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
			this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnEmpty.SuspendLayout();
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
			this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView_Form);
			this.menuOnList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont_List = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnList.SuspendLayout();
			// 
			// menuOnList
			// 
			this.menuOnList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_List});
			this.menuOnList.Name = "menuOnList";
			this.menuOnList.ShowImageMargin = false;
			this.menuOnList.Size = new System.Drawing.Size(128, 48);
			// 
			// miFont_List
			// 
			this.miFont_List.Name = "miFont_List";
			this.miFont_List.Size = new System.Drawing.Size(127, 22);
			this.miFont_List.Text = "Font...";
			this.miFont_List.Click += new System.EventHandler(this.Click_miFont_List);
			// 
			// Form_Tuning_Label_Uni
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(535, 351);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Tuning_Label_Uni";
			this.ShowIcon = false;
			this.Text = "Label tuning";
			this.menuOnGroup.ResumeLayout(false);
			this.menuOnCheckBox.ResumeLayout(false);
			this.menuOnTrackbar.ResumeLayout(false);
			this.menuOnComment.ResumeLayout(false);
			this.menuOnEmpty.ResumeLayout(false);
			this.menuOnList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

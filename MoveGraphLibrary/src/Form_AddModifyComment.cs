/*
 * A dialog lets the user enter or edit a comment's text and choose its colour and font, and
 * returns them through CommentText, CommentClr and CommentFont. The text box, the colour and font
 * buttons, the OK button and the info area are movable graphical objects managed by a Mover. Mouse
 * down catches an object and mouse move drags it. Mouse up either treats a short press as a click
 * or picks a context menu by the type of object under the cursor. On load the layout is restored
 * from the registry or built by DefaultView, and on closing it is saved back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MoveGraphLibrary{
	
	public class Form_AddModifyComment : Form{
		/// <summary>
		/// Written as the first registry string on save; RestoreFromRegistry accepts saved data
		/// only when that string is 801.
		/// </summary>
		int m_version = 801;

		const string strAddRegKey = "Form_AddModifyComment";
		const string nameMain = "Main";

		CommentAction m_action;
		Mover mover;
		/// <summary>
		/// ptMouse_Down and ptMouse_Up measure how far the mouse travelled, to tell clicks from
		/// drags; ptMouseInit is the screen point used to place the form on load.
		/// </summary>
		Point ptMouse_Down, ptMouse_Up, ptMouseInit;
		Button_GR btnPressed;
		Button_Drawing btnLogo;
		Control_Solitary scText;
		Size sizeTextbox_default;
		Button_Drawing btnClr, btnFont;
		Button_Text btnOK;
		/// <summary>
		/// Side of the square logo button, which is kept one pixel from the left and bottom edges.
		/// </summary>
		float fLogoSide=20;

		string m_strComment;
		Font m_fntComment;
		Color m_clrComment;
		bool m_textChangeable;

		string txtInfo = "Menu can be called anywhere\nexcept the small buttons.";
		Info_Resizable info;

		int nBtnSize = 30;
		/// <summary>
		/// Stays false until OnLoad finishes, so OnClientSizeChanged and RenewMover skip their work
		/// while objects such as btnLogo may not yet exist.
		/// </summary>
		bool bAfterInit=false;
		/// <summary>
		/// Set only when every object was read from the registry; otherwise OnLoad falls back to
		/// DefaultView.
		/// </summary>
		bool bRestored=false;

		System.ComponentModel.IContainer components;
		TextBox textboxComment;
		ContextMenuStrip menuOnButton;
		ToolStripMenuItem miModify_Button;
		ContextMenuStrip menuOnInfo;
		ToolStripMenuItem miModify_Info;
		ContextMenuStrip menuOnEmpty;
		ToolStripMenuItem miDefaultView;
		ContextMenuStrip menuOnControl;
		ToolStripMenuItem miFont_Control;

		/// <summary>
		/// Only stores the arguments; the graphical objects are built in OnLoad. The text box's
		/// designer size (213×82) is captured here as the size DefaultView restores.
		/// </summary>
		public Form_AddModifyComment(
			Point ptMouseScreen, CommentAction action, string strTitle, string txt, Font fnt, Color clr, bool textChangeable
		){
			InitializeComponent();

			ptMouseInit=ptMouseScreen;

			m_action=action;
			Text=strTitle;
			mover=new Mover(this);

			m_strComment=txt;
			m_fntComment=fnt;
			m_clrComment=clr;
			m_textChangeable=textChangeable;

			sizeTextbox_default=textboxComment.Size;
		}//con.

		private void OnLoad(object sender, EventArgs e){
			// Either branch creates scText, info and the colour, font and OK buttons, which the
			// following lines need.
			RestoreFromRegistry();
			if(!bRestored)
				DefaultView();

			btnOK.Text=m_action== CommentAction.Modify? "Modify" : "Add";

			// The logo button is created on every load, is neither saved nor restored, and cannot
			// be moved or resized.
			btnLogo=new Button_Drawing(this, mover, new RectangleF(1f, ClientSize.Height-(fLogoSide+1), fLogoSide, fLogoSide), new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo) );
			btnLogo.Resizing=Resizing.None;
			btnLogo.Movable=false;

			textboxComment.Text			=m_strComment;
			textboxComment.ForeColor	=m_clrComment;
			textboxComment.Font			=m_fntComment;
			textboxComment.Enabled		=m_textChangeable;
			
			RenewMover();
			// Placement depends on ptMouseInit and on three quarters of the primary monitor's
			// width and height.
			Location=Auxi_Common.FormPosition(this, ptMouseInit,
				SystemInformation.PrimaryMonitorSize.Width*3/4, SystemInformation.PrimaryMonitorSize.Height*3/4, 4);

			bAfterInit=true;
		}//OnLoad

		private void OnFormClosing(object sender, FormClosingEventArgs e){
			CloseTuningForms();
			SaveIntoRegistry();
		}//OnFormClosing

		private void OnClientSizeChanged(object sender, EventArgs e){
			if(bAfterInit){
				// Keeps the logo pinned to the bottom-left corner: with a client area 300 pixels
				// high it sits at y = 300 − 21 = 279.
				btnLogo.Location=new PointF(1, ClientSize.Height-(fLogoSide+1));
				Invalidate();
			}
		}//OnClientSizeChanged

		private void DefaultView(){
			Spaces SC=new Spaces(this);
			// By default the text box sits at the standard margins with its designer size. The
			// colour and font buttons sit side by side two frame gaps below it, OK is
			// right-aligned with the text box, and the info area is below OK.
			textboxComment.Bounds=new Rectangle(SC.FormSideSpace, SC.FormTopSpace, sizeTextbox_default.Width, sizeTextbox_default.Height);
			scText=new Control_Solitary(this, mover, textboxComment);

			float	h=textboxComment.Bottom+2*SC.Ver_betweenFrames;

			btnClr=new Button_Drawing(this, mover, new RectangleF(SC.FormSideSpace, h, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow) );
			btnClr.Resizing=Resizing.None;

			btnFont=new Button_Drawing(this, mover, new RectangleF(btnClr.Right+SC.Hor_betweenFrames, h, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters) );
			btnFont.Resizing=Resizing.None;

			float w=3*nBtnSize;
			btnOK=new Button_Text(this, mover, new RectangleF(textboxComment.Right-w, h, w, nBtnSize), "OK");

			// When the view is reset from the menu, the info area keeps its current font; on first
			// load info may not exist yet, so the form's font is used.
			Font fInfo=bAfterInit? info.Font : Font;
			info=new Info_Resizable(this, mover, new PointF(fLogoSide+SC.Hor_betweenFrames, btnOK.Bottom+SC.Ver_betweenFrames), txtInfo, fInfo, Color.Yellow);

			// The client width covers the rightmost of OK and info plus two side margins; the
			// height reaches the bottom of info plus the bottom margin.
			ClientSize=Size.Round( new SizeF(Math.Max(btnOK.Right, info.Right)+2*SC.FormSideSpace, info.Bottom+SC.FormBtmSpace));
		}//DefaultView

		private void RenewMover(){
			// Objects are inserted at index 0 one by one, so the order of these lines sets their
			// order in the mover, and scText, added last, comes first.
			mover.Clear();
			btnLogo.IntoMover(mover, 0);
			mover.Insert(0, info);
			btnOK.IntoMover(mover, 0);
			btnFont.IntoMover(mover, 0);
			btnClr.IntoMover(mover, 0);
			scText.IntoMover(mover, 0);

			if(bAfterInit)
				Invalidate();
		}//RenewMover

		/// <summary>
		/// The text box is a real control and paints itself, so only the graphical objects are
		/// drawn here.
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e){
			Graphics g=e.Graphics;

			btnLogo.Draw(g);
			info.Draw(g);
			btnOK.Draw(g);
			btnFont.Draw(g);
			btnClr.Draw(g);
		}//OnPaint

		private void OnMouseDown(object sender, MouseEventArgs e){
			ptMouse_Down = e.Location;

			if(mover.Catch(e.Location, e.Button)){
				GraphicalObject pSrc=mover.CaughtSource;
				int nNode=mover.CaughtNode;

				if(pSrc is Button_GR){
					btnPressed=pSrc as Button_GR;
					btnPressed.Press(e.Location, e.Button, nNode);
					Invalidate();
				}else if(pSrc is Control_Solitary)
					scText.Press(e.Location, e.Button, nNode);
				else if(pSrc is Info_Resizable)
					info.Press(e.Location, e.Button, nNode);
			}//if catch
			// Cleared on every press so that assigning a menu in OnMouseUp always raises
			// ContextMenuStripChanged, even when the same menu is chosen twice in a row.
			ContextMenuStrip=null;
		}//OnMouseDown

		private void OnMouseUp(object sender, MouseEventArgs e){
			int nSrc, nNode;

			ptMouse_Up = e.Location;
			double dDistance=Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

			if(mover.Release(out nSrc, out nNode)){
				GraphicalObject r=mover.ReleasedSource;
				long lID=r.ID;
				if(e.Button==MouseButtons.Left){
					if(r is Button_GR && btnPressed.Enabled){
						btnPressed.Pressed=false;

						// A release within 3 pixels of the press point, on the button body, counts
						// as a click; longer moves were drags and trigger nothing. The OK button,
						// matched by elimination, sets DialogResult to OK.
						if(dDistance<=3 && nNode==Button_GR.Node_Body){
							if(lID==btnClr.ID)
								SelectColor();
							else if(lID==btnFont.ID)
								SelectFont();
							else if(lID==btnLogo.ID)
								ShowAboutLibrary();
							else
								DialogResult=DialogResult.OK;
						}//if dDistance

						RenewMover();
						return;
					}//if btn
				}else if(e.Button==MouseButtons.Right){
					// A right-click with no drag chooses a menu by the type of the released
					// object; setting ContextMenuStrip makes OnContextMenuChanged show that menu
					// at ptMouse_Up.
					if(dDistance<=3){
						if(r is Button_Text)
							ContextMenuStrip=menuOnButton;
						else if(r is Control_Solitary)
							ContextMenuStrip=menuOnControl;
						else if(r is Info_Resizable)
							ContextMenuStrip=menuOnInfo;
					}
				}//if right       
			}else{
				// A right-click on empty space offers only the default-view menu.
				if(e.Button==MouseButtons.Right){
					if(dDistance <= 3)
						ContextMenuStrip=menuOnEmpty;
				}
			}
		}//OnMouseUp

		private void OnMouseMove(object sender, MouseEventArgs e){
			if(mover.Move(e.Location)){
				Invalidate();
			}
		}//OnMouseMove

		private void OnContextMenuChanged(object sender, EventArgs e){
			// Ignores the null assignment made in OnMouseDown, and closes any tuning forms before
			// a menu opens.
			if(ContextMenuStrip!=null){
				CloseTuningForms();
				ContextMenuStrip.Show(PointToScreen(ptMouse_Up));
			}
		}//OnContextMenuChanged

		private void CloseTuningForms(){
			info.CloseTuningForm();
			btnOK.CloseTuningForm();
		}//CloseTuningForms

		private void ParamsChanged(object sender, EventArgs ea){
			Invalidate();
		}//ParamsChanged

		private void SelectColor(){
			ColorDialog cd=new ColorDialog();
			cd.Color=m_clrComment;
			if(cd.ShowDialog()==DialogResult.OK){
				m_clrComment=cd.Color;
				textboxComment.ForeColor=m_clrComment;
			}
		}//SelectColor

		private void SelectFont(){
			FontDialog fd=new FontDialog();
			fd.Font=m_fntComment;
			if(fd.ShowDialog()==DialogResult.OK){
				m_fntComment=fd.Font;
				textboxComment.Font=m_fntComment;
			}
		}//SelectFont

		public string CommentText{
			get{
				// Blank or whitespace-only input keeps the previous value, so clearing the box
				// returns the constructor's text or the last non-blank text read here.
				string strRes=textboxComment.Text.Trim();
				if(!string.IsNullOrEmpty(strRes))
					m_strComment=strRes;
				return m_strComment;
			}
		}//CommentText

		public Color CommentClr{
			get{
				return m_clrComment;
			}
		}//CommentClr

		public Font CommentFont{
			get{
				return m_fntComment;
			}
		}//CommentFont

		private void ShowAboutLibrary(){
			Form_AboutLibrary dlg=new Form_AboutLibrary(
				PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea)))
			);
			dlg.ShowDialog();
		}//ShowAboutLibrary

		private void Click_miModify_Button(object sender, EventArgs e){
			// Opens the tuning form just inside the bottom-right corner of OK, 4 pixels left of it
			// and 3 pixels up.
			Point pt=Point.Round(new PointF(btnOK.Right-4, btnOK.Bottom-3));
			btnOK.Modify(new EventHandler(ParamsChanged), PointToScreen(pt) );
		}//Click_miModify_Button

		/// <summary>
		/// Changes only the text box's display font; m_fntComment and CommentFont keep the font
		/// chosen through the font button.
		/// </summary>
		private void Click_miFont_Control(object sender, EventArgs e){
			FontDialog dlg=new FontDialog();
			dlg.Font=textboxComment.Font;
			if(dlg.ShowDialog()==DialogResult.OK){
				textboxComment.Font=dlg.Font;
				Invalidate();
			}
		}//Click_miFont_Control

		private void Click_miModify_Info(object sender, EventArgs e){
			info.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up) );
		}//Click_miModify_Info

		private void Click_miDefaultView(object sender, EventArgs e){
			DefaultView();
			// DefaultView creates a new OK button, so its caption and the mover registrations must
			// be renewed.
			btnOK.Text=m_action== CommentAction.Modify? "Modify" : "Add";
			RenewMover();
		}//Click_miDefaultView

		// Registry
		private void SaveIntoRegistry(){
			// The key is the executable-defined path plus strAddRegKey. Any registry error is
			// swallowed, and the key is closed in every case.
			string strMainRegKey=Auxi_DLL_Internal. PathDefinedByExecutable();     // Path to main registry key.

			strMainRegKey+=strAddRegKey;		//Add registry key.

			Microsoft.Win32.RegistryKey rKey=null;
			try{
				rKey=Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strMainRegKey);
				if(rKey!=null){
					// Main holds the version, width and height as strings; each object then writes
					// its own value under its own name.
					rKey.SetValue(nameMain,
						new string[]{
							m_version.ToString(),
							ClientSize.Width.ToString(), ClientSize.Height.ToString()
						},
						Microsoft.Win32.RegistryValueKind.MultiString
					);

					info.IntoRegistry(rKey, "Info");
					btnClr	.IntoRegistry(rKey, "btnClr");
					btnFont	.IntoRegistry(rKey, "btnFont");
					btnOK	.IntoRegistry(rKey, "btnOK");
					scText.IntoRegistry(rKey, "scText");
				}//if(rKey!=null)
			}catch{
			}finally{
				if(rKey!=null)
					rKey.Close();
			}
		}//SaveIntoRegistry

		private void RestoreFromRegistry(){
			string strMainRegKey=Auxi_DLL_Internal.PathDefinedByExecutable(); // Path to main registry key.
			strMainRegKey+=strAddRegKey;  // registry key

			Microsoft.Win32.RegistryKey rKey=null;
			try{
				rKey=Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strMainRegKey);
				if(rKey!=null){
					string[] sMain=(string[])rKey.GetValue(nameMain);
					// Requires exactly three strings, version, width and height, with the version
					// equal to 801.
					if(sMain!=null && sMain.Length==3 && Convert.ToInt32(sMain[0])==801){
						scText	=Control_Solitary.FromRegistry(this, mover, rKey, "scText", textboxComment);
						info	=Info_Resizable  .FromRegistry(this, mover, rKey, "Info");
						btnFont	=Button_Drawing .FromRegistry(this, mover, rKey, "btnFont", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters) );
						btnClr	=Button_Drawing .FromRegistry(this, mover, rKey, "btnClr",  new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow) );
						btnOK	=Button_Text    .FromRegistry(this, mover, rKey, "btnOK");

						// If any object is missing from the registry, bRestored stays false, so
						// OnLoad rebuilds every object with DefaultView and overwrites what was
						// read here.
						if(scText==null || info==null || btnClr==null || btnFont==null || btnOK==null)
							return; // bRestored stays false

						// Reads the saved width and height, which follow the version in Main.
						ClientSize=Auxi_Convert.ToSize(sMain, 1);
						bRestored=true;
					}//if sMain!=null
				}//if(rKey!=null)     
			}catch{
			}finally{
				if(rKey!=null)
					rKey.Close();
			}//finally
		}//RestoreFromRegistry

		protected override void Dispose(bool disposing){
			if(disposing && components!=null)
				components.Dispose();
			base.Dispose(disposing);
		}//Dispose

		/// <summary>
		/// Limits the text box to between 80×40 and 300×200 pixels, and wires the form's mouse,
		/// paint, load, resize, menu-change and closing handlers.
		/// </summary>
		private void InitializeComponent(){
			components=new System.ComponentModel.Container();
			textboxComment=new TextBox();
			menuOnButton=new ContextMenuStrip(components);
			miModify_Button=new ToolStripMenuItem();
			menuOnInfo=new ContextMenuStrip(components);
			miModify_Info=new ToolStripMenuItem();
			menuOnEmpty=new ContextMenuStrip(components);
			miDefaultView=new ToolStripMenuItem();
			menuOnControl=new ContextMenuStrip(components);
			miFont_Control=new ToolStripMenuItem();
			menuOnButton.SuspendLayout();
			menuOnInfo.SuspendLayout();
			menuOnEmpty.SuspendLayout();
			menuOnControl.SuspendLayout();
			SuspendLayout();

			// textboxComment
			textboxComment.ContextMenuStrip	=menuOnControl;
			textboxComment.Location			=new Point(12, 12);
			textboxComment.MaximumSize		=new Size(300, 200);
			textboxComment.MinimumSize		=new Size(80, 40);
			textboxComment.Multiline		=true;
			textboxComment.Name				="textboxComment";
			textboxComment.ScrollBars		=ScrollBars.Vertical;
			textboxComment.Size				=new Size(213, 82);
			textboxComment.TabIndex			=18;

			// menuOnButton
			menuOnButton.Items.AddRange(new ToolStripItem[]{ miModify_Button });
			menuOnButton.Name				="menuOnEmpty";
			menuOnButton.ShowImageMargin	=false;
			menuOnButton.Size				=new Size(125, 26);

			// miModify_Button
			miModify_Button.Name	="miModify_Button";
			miModify_Button.Size	=new Size(124, 22);
			miModify_Button.Text	="Modify...";
			miModify_Button.Click	+=new EventHandler(Click_miModify_Button);

			// menuOnInfo
			menuOnInfo.Items.AddRange(new ToolStripItem[]{ miModify_Info });
			menuOnInfo.Name				="menuOnInfo";
			menuOnInfo.ShowImageMargin	=false;
			menuOnInfo.Size				=new Size(125, 26);

			// miModify_Info
			miModify_Info.Name	="miModify_Info";
			miModify_Info.Size	=new Size(124, 22);
			miModify_Info.Text	="Modify...";
			miModify_Info.Click	+=new EventHandler(Click_miModify_Info);

			// menuOnEmpty
			menuOnEmpty.Items.AddRange(new ToolStripItem[]{ miDefaultView });
			menuOnEmpty.Name			="menuOnEmpty";
			menuOnEmpty.ShowImageMargin	=false;
			menuOnEmpty.Size			=new Size(146, 48);

			// miDefaultView
			miDefaultView.Name	="miDefaultView";
			miDefaultView.Size	=new Size(145, 22);
			miDefaultView.Text	="Default view";
			miDefaultView.Click	+=new EventHandler(Click_miDefaultView);

			// menuOnControl
			menuOnControl.Items.AddRange(new ToolStripItem[]{ miFont_Control });
			menuOnControl.Name				="menuOnControl_FuncText";
			menuOnControl.ShowImageMargin	=false;
			menuOnControl.Size				=new Size(111, 26);

			// miFont_Control
			miFont_Control.Name		="miFont_Control";
			miFont_Control.Size		=new Size(110, 22);
			miFont_Control.Text		="Font...";
			miFont_Control.Click	+=new EventHandler(Click_miFont_Control);

			// Form_AddModifyComment
			AutoScaleDimensions	=new SizeF(8f, 16f);
			AutoScaleMode		=AutoScaleMode.Font;
			ClientSize			=new Size(451, 338);
			Controls.Add(textboxComment);
			DoubleBuffered		=true;
			MaximizeBox			=false;
			MinimizeBox			=false;
			Name				=strAddRegKey;
			ShowIcon			=false;
			Text				=strAddRegKey;
			Load					+=new EventHandler(OnLoad);
			MouseUp					+=new MouseEventHandler(OnMouseUp);
			ClientSizeChanged		+=new EventHandler(OnClientSizeChanged);
			Paint					+=new PaintEventHandler(OnPaint);
			ContextMenuStripChanged	+=new EventHandler(OnContextMenuChanged);
			MouseDown				+=new MouseEventHandler(OnMouseDown);
			FormClosing				+=new FormClosingEventHandler(OnFormClosing);
			MouseMove				+=new MouseEventHandler(OnMouseMove);

			menuOnButton.ResumeLayout(false);
			menuOnInfo.ResumeLayout(false);
			menuOnEmpty.ResumeLayout(false);
			menuOnControl.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}//InitializeComponent
	}//cls Form_AddModifyComment
}

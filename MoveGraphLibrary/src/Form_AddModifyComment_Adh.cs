/*
 * A dialog that lets the user enter or edit a comment's text, color and font, and pick one of nine
 * anchor positions for it. The constructor stores the caller's values, and OnLoad either rebuilds
 * the layout from the registry or builds a default one. It then registers every element with the
 * Mover, which the mouse handlers use to catch, drag and release them. Short left clicks run the
 * color, font, logo and OK buttons or pick a grid cell, and short right clicks set
 * ContextMenuStrip, whose change event shows that menu. On closing, the layout is saved, and the
 * caller reads the results through the four properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	public class Form_AddModifyComment_Adh : Form
	{
		/// <summary>
		/// Side of the logo square in pixels; OnLoad and OnClientSizeChanged keep it one pixel from
		/// the left and bottom edges.
		/// </summary>
		float fLogoSide = 20f;
		int nBtnSize = 30;
		/// <summary>
		/// Written as the first string of the Main record; RestoreFromRegistry accepts a record
		/// only if that string converts to 801.
		/// </summary>
		int m_version = 801;
		/// <summary>
		/// Appended to the path from Auxi_DLL_Internal to form the HKEY_CURRENT_USER subkey that
		/// both save and restore use.
		/// </summary>
		const string strAddRegKey = "Form_AddModifyComment_Adh";
		/// <summary>
		/// Name of the six-string MultiString value that holds the version, client size and anchor
		/// font.
		/// </summary>
		const string nameMain = "Main";
		//
		CommentAction m_action;
		/// <summary>
		/// Holds every element the mouse can grab; RenewMover fills it, and the mouse handlers
		/// drive it through Catch, Move and Release.
		/// </summary>
		Mover mover;
		/// <summary>
		/// A down-to-up distance of 3 pixels or less counts as a click rather than a drag;
		/// ptMouse_Up also places context menus.
		/// </summary>
		Point ptMouseInit; Point ptMouse_Down, ptMouse_Up;
		//
		SolidBrush brushAnchor = new SolidBrush(Color.Lime);
		// Fixed elements
		Button_GR btnPressed; // pressed button
		/// <summary>
		/// Set only when a press catches a Comment_ToRectangle; the color menu item reads it.
		/// </summary>
		Comment_ToRectangle cmntPressed; // Comment for Anchor (Rectangle)
		Button_Drawing btnLogo;
		SolitaryControl scText;
		/// <summary>
		/// Taken in the constructor from the designer size, so DefaultView can reset the textbox to
		/// it later.
		/// </summary>
		Size sizeTextbox_default;
		Rectangle_SizeRange_Commented rcAnchor;
		Button_Drawing btnClr, btnFont;
		Button_Text btnOK;
		string txtInfo = "There are menus on some elements\nand at empty places.\nTuning of this information starts by\nthe left double click or through menu.";
		//
		TextBasis m_basisComment; // 0..8
		string m_strComment;
		Font m_fntComment; // Font of comment
		Font m_fntAnchor; // Font of RectComment
		Font m_fntButton; // Font of Buttons
		Color m_clrComment; // color of comment
		bool m_basisChangeable;
		bool m_textChangeable;
		//
		string[] strMarkNames;
		// Resizable info
		Info_Resizable info;
		/// <summary>
		/// Stays false until OnLoad finishes. Setting ClientSize in DefaultView fires
		/// OnClientSizeChanged before btnLogo exists, so this flag stops it from touching btnLogo.
		/// </summary>
		bool bAfterInit = false;
		/// <summary>
		/// Set only when every element was rebuilt from the registry; otherwise OnLoad falls back
		/// to DefaultView.
		/// </summary>
		bool bRestored = false;
		// Designer elements
		System.ComponentModel.IContainer components = null;
		TextBox textboxComment;
		ContextMenuStrip menuOnButton;
		ToolStripMenuItem miModify_Button;
		ContextMenuStrip menuOnComment;
		ToolStripMenuItem miFont_Cmnt;
		ToolStripMenuItem miColor_Cmnt;
		ContextMenuStrip menuOnRect;
		ToolStripMenuItem miFont;
		ContextMenuStrip menuOnEmpty;
		ToolStripMenuItem miDefaultView;
		ContextMenuStrip menuOnInfo;
		ToolStripMenuItem miModifyInfo;

		// The constructor:
		public Form_AddModifyComment_Adh( Point ptMouseScreen, CommentAction action, string strTitle, TextBasis textbasis, string txt, Font fnt, Color clr, bool basisChangeable, bool textChangeable )
		{
			// Must run first, because the size of textboxComment is read below.
			InitializeComponent();
			ptMouseInit = ptMouseScreen;
			// Parameters
			m_action = action ;
			this.Text = strTitle;
			mover = new Mover( this );
			m_basisComment = textbasis;
			m_strComment = txt ;
			m_fntComment = fnt ;
			m_clrComment = clr;
			m_basisChangeable = basisChangeable;
			m_textChangeable = textChangeable;
			// The anchor font may later be replaced by the one restored from the registry.
			m_fntAnchor = m_fntButton = this.Font;
			sizeTextbox_default = textboxComment.Size ;
			strMarkNames = Enum.GetNames( typeof( TextBasis ) );
		}
		//
		private void OnLoad( object sender, EventArgs e )
		{
			// Restore the view:
			RestoreFromRegistry();
			if( ! bRestored )
			{
				// The view is set by default:
				DefaultView();
			}
			//
			btnOK.Text = m_action == CommentAction.Modify ? "Modify": "Add";
			// Fixed elements:
			btnLogo = new Button_Drawing( this, mover, new RectangleF(1, ClientSize.Height - (fLogoSide+1), fLogoSide, fLogoSide), new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo) );
			btnLogo.Resizing = Resizing.None;
			btnLogo.Movable = false;
			textboxComment.Text = m_strComment;
			textboxComment.ForeColor = m_clrComment;
			textboxComment.Font = m_fntComment;
			//
			textboxComment.Enabled = m_textChangeable;
			// Must follow the creation of btnLogo, since RenewMover uses every element.
			RenewMover();
			// Set this Form's location:
			Location = Auxi_Common.FormPosition( this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width*3/4, SystemInformation.PrimaryMonitorSize.Height*3/4, 4 );
			bAfterInit = true;
		}
		// save the view
		void OnFormClosing( object sender, FormClosingEventArgs e )
		{
			// Tuning forms opened from info or btnOK are closed before the layout is written.
			CloseTuningForms();
			SaveIntoRegistry(); // Save the view
		}
		//
		void OnClientSizeChanged( object sender, EventArgs e )
		{
			if( bAfterInit )
			{
				// Example: with a client height of 300, the logo's top is 300 - 21 = 279.
				btnLogo.Location = new PointF( 1, ClientSize.Height - (fLogoSide+1) );
				Invalidate();
			}
		}
		/// <summary>
		/// Builds every element anew, each placed from the bounds of the one before: textbox, then
		/// the color and font buttons, anchor rectangle, OK button and info. The order of these
		/// steps matters. It ends by fitting ClientSize around them. The caller must run RenewMover
		/// afterwards so the mover holds the new objects.
		/// </summary>
		private void DefaultView()
		{
			Spaces spWindow = new Spaces( this, m_fntComment );
			// Create controls accurately according tho the chosen measures:
			textboxComment.Bounds = new Rectangle( spWindow.FormSideSpace, spWindow.FormTopSpace, sizeTextbox_default.Width, sizeTextbox_default.Height );
			// Wraps the real textbox so the mover can drag it along with the drawn elements.
			scText = new SolitaryControl( textboxComment );
			//
			btnClr = new Button_Drawing( this, mover, new RectangleF(spWindow.FormSideSpace, textboxComment.Bottom + spWindow.Ver_betweenFrames*2, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow) ) ;
			btnClr.Resizing = Resizing.None;
			btnFont = new Button_Drawing( this, mover, new RectangleF( btnClr.Left, btnClr.Bottom + spWindow.VerMin, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters) );
			btnFont.Resizing = Resizing.None;
			// Mark:
			rcAnchor = new Rectangle_SizeRange_Commented( this, mover, new RectangleF(btnClr.Right + spWindow.Hor_betweenFrames*2, btnClr.Top, 180, 90), new RectRange(60f, 400f, 60f, 400f), new Delegate_Draw(Fill_rcAnchor), Side.N, SideAlignment.Left, 2, "Anchor point", m_fntAnchor, 0, ForeColor ) ;
			float w = nBtnSize*3;
			// Right-aligned with rcAnchor: the width is 3*30 = 90, so the left edge is
			// rcAnchor.Right - 90.
			btnOK = new Button_Text( this, mover, new RectangleF( rcAnchor.Right - w, rcAnchor.Bottom + spWindow.Ver_betweenFrames, w, nBtnSize ), "Add", m_fntButton );
			// Info:
			info = new Info_Resizable( this, mover, new PointF(fLogoSide + spWindow.Hor_betweenFrames, btnOK.Bottom + spWindow.Ver_betweenFrames), txtInfo, Color.Yellow );
			// Set the size of client area:
			ClientSize = Size.Round( new SizeF( Math.Max(btnOK.Right, info.Right) + 2*spWindow.FormSideSpace, info.Bottom + spWindow.FormBtmSpace) );
		}
		/// <summary>
		/// Draw delegate for rcAnchor that paints a 3x3 grid and highlights the cell of the current
		/// basis. Example: basis 5 gives row 1 and column 2, the middle-right cell.
		/// </summary>
		private void Fill_rcAnchor( Graphics grfx )
		{
			int nTextBasis = (int)m_basisComment;
			int nRow = nTextBasis / 3;
			int nCol = nTextBasis % 3;
			RectangleF rect = rcAnchor.MainElementArea;
			float dx = rect.Width / 3f;
			float dy = rect.Height / 3f;
			grfx.FillRectangle( new SolidBrush(this.BackColor), rect ); // background
			grfx.FillRectangle( brushAnchor, rect.Left + nCol*dx, rect.Top + nRow*dy, dx, dy ); // mask for BasisComment
			grfx.DrawLine( Pens.DarkGray, rect.Left, rect.Top + dy, rect.Right, rect.Top + dy );
			grfx.DrawLine( Pens.DarkGray, rect.Left, rect.Top + 2*dy, rect.Right, rect.Top + 2*dy );
			grfx.DrawLine( Pens.DarkGray, rect.Left + dx, rect.Top, rect.Left + dx, rect.Bottom );
			grfx.DrawLine( Pens.DarkGray, rect.Left + 2*dx, rect.Top, rect.Left + 2*dx, rect.Bottom );
			grfx.DrawRectangle( Pens.DarkGray, Rectangle.Round(rect) );
			// Names (initials) of textbasises:
			float x, y;
			for( int r = 0; r < 3; r++ )
			{
				y = rect.Top + dy/2 + r*dy;
				for( int c = 0; c < 3; c++ )
				{
					x = rect.Left + dx/2 + dx*c;
					// Each label is centered at the middle of its cell, because TextBasis.M is
					// passed as the text basis.
					Auxi_Drawing.Text( grfx, strMarkNames[r*3+c], m_fntAnchor, 0, ForeColor, new PointF(x, y), TextBasis.M ) ;
				}
			}
		}
		//
		private void RenewMover()
		{
			// The mover is cleared and refilled after elements are replaced or a button is
			// released. Each element is inserted at position 0, so the order of these calls fixes
			// their order in the mover, with scText inserted last.
			mover.Clear();
			//
			btnLogo.IntoMover( mover, 0 );
			mover.Insert( 0, info );
			rcAnchor.IntoMover( mover, 0);
			btnOK.IntoMover( mover, 0 );
			btnFont.IntoMover( mover, 0 );
			btnClr.IntoMover( mover, 0);
			//
			mover.Insert( 0, scText ); // Text
			if( bAfterInit )
			{
				Invalidate();
			}
		}
		//
		private void OnPaint( object sender, PaintEventArgs e )
		{
			Graphics grfx = e.Graphics;
			// Later drawings cover earlier ones. The textbox is a real control and paints itself.
			btnLogo.Draw(grfx);
			info.Draw(grfx);
			rcAnchor.Draw(grfx);
			btnOK.Draw(grfx);
			btnFont.Draw(grfx);
			btnClr.Draw(grfx);
		}
		//
		private void OnMouseDown( object sender, MouseEventArgs e )
		{
			ptMouse_Down = e.Location;
			// Mover is called 1st
			if( mover.Catch( e.Location, e.Button ) ) // catch something
			{
				GraphicalObject obj = mover.CaughtSource;
				int node = mover.CaughtNode;
				// Remembered so OnMouseUp can check Enabled and clear Pressed on the same button.
				if( obj is Button_GR )
				{
					btnPressed = obj as Button_GR;
					btnPressed.Press( e.Location, e.Button, node );
					Invalidate();
				}
				else if( obj is Rectangle_SizeRange_Commented )
				{
					rcAnchor.Press( e.Location, e.Button, node );
				}
				else if( obj is Comment_ToRectangle )
				{
					cmntPressed = obj as Comment_ToRectangle;
					cmntPressed.Press( e.Location, e.Button, node );
				}
				else if( obj is Info_Resizable )
				{
					info.Press( e.Location, e.Button, node );
				}
			}
			// Clearing the menu on every press means the assignment in OnMouseUp always changes
			// the property, so OnContextMenuChanged fires even when the same menu is chosen twice.
			ContextMenuStrip = null;
		}
		//
		void OnMouseUp( object sender, MouseEventArgs e )
		{
			ptMouse_Up = e.Location;
			double d = Auxi_Geometry.Distance( ptMouse_Down, ptMouse_Up );
			int nOwner, node;
			if( mover.Release( out nOwner, out node ) ) // release something
			{
				GraphicalObject released = mover.ReleasedSource;
				long id = released.ID;
				if( e.Button == MouseButtons.Left )
				{
					// btnPressed is the button caught at the press, which is the same object being
					// released.
					if( released is Button_GR && btnPressed.Enabled )
					{
						// Only a near-still release on the button body acts; a longer move is just
						// a drag.
						if( d <= 3 && node == Button_GR.Node_Body )
						{
							if( id == btnClr.ID )
							{
								SelectColor();
							}
							else if( id == btnFont.ID )
							{
								SelectFont();
							}
							else if( id == btnLogo.ID )
							{
								ShowAboutLibrary();
							}
							else
							{
								// Any other button means OK; setting DialogResult closes a form
								// shown with ShowDialog.
								DialogResult = DialogResult.OK;
							}
						}
						btnPressed.Pressed = false;
						// Refresh after emerged separate Form
						RenewMover();
					}
					else if( released is Rectangle_SizeRange_Commented && m_basisChangeable )
					{
						if( d <= 3 )
						{
							RectangleF rect = rcAnchor.MainElementArea;
							// Example: with a height of 90 and a release 50 pixels below the top,
							// 50/90*3 = 1.67, which floors to row 1. The clamps keep releases on
							// the border within 0..2.
							int nRow = Math.Min( Math.Max(0, Convert.ToInt32(Math.Floor((ptMouse_Up.Y - rect.Top)/rect.Height*3))), 2 );
							int nCol = Math.Min( Math.Max(0, Convert.ToInt32(Math.Floor((ptMouse_Up.X - rect.Left)/rect.Width*3))), 2 );
							int nTextBasis = nRow*3 + nCol;
							nTextBasis = Math.Min( Math.Max(0, nTextBasis), 8);
							m_basisComment = (TextBasis)nTextBasis;
							Invalidate();
						}
					}
				}
				else if( e.Button == MouseButtons.Right )
				{
					if( d <= 3 ) // distance between down and up (small distance indeed)
					{
						// Only text buttons get a menu here; the other menus depend on the
						// released object's type.
						if( released is Button_Text )
						{
							ContextMenuStrip = menuOnButton;
						}
						else if( released is Rectangle_SizeRange_Commented )
						{
							ContextMenuStrip = menuOnRect;
						}
						else if( released is Comment_ToRectangle )
						{
							ContextMenuStrip = menuOnComment;
						}
						else if( released is Info_Resizable )
						{
							ContextMenuStrip = menuOnInfo;
						}
					}
				}
			}
			else if( e.Button == MouseButtons.Right )
			{
				// A short right click where nothing was caught shows the empty-place menu.
				if( d <= 3 ) // distance between down and up (small distance indeed)
				{
					ContextMenuStrip = menuOnEmpty;
				}
			}
		}
		//
		private void OnMouseMove( object sender, MouseEventArgs e )
		{
			if( mover.Move(e.Location) )
			{
				Invalidate();
			}
		}
		//
		private void OnMouseDoubleClick( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
			{
				// The second press of a double click has already gone through OnMouseDown, so
				// releasing here reports what it caught; only info reacts.
				if( mover.Release() )
				{
					if( mover.ReleasedSource is Info_Resizable )
					{
						info.Modify( new EventHandler(ParamsChanged), this.PointToScreen(e.Location) );
					}
				}
			}
			else
			{
				ContextMenuStrip = null;
			}
		}
		void OnContextMenuChanged( object sender, EventArgs e )
		{
			// The menu is shown here, at the release point, because OnMouseUp only assigns it.
			if( ContextMenuStrip != null )
			{
				CloseTuningForms();
				ContextMenuStrip.Show( this.PointToScreen(ptMouse_Up) );
			}
		}
		void CloseTuningForms()
		{
			info.CloseTuningForm();
			btnOK.CloseTuningForm() ;
		}
		void ParamsChanged( object sender, EventArgs ea )
		{
			Invalidate();
		}
		/// <summary>
		/// The new color is kept only on OK; it recolors the textbox at once and is returned
		/// through CommentClr.
		/// </summary>
		void SelectColor()
		{
			ColorDialog clrDlg = new ColorDialog();
			clrDlg.Color = m_clrComment;
			if( clrDlg.ShowDialog() == DialogResult.OK )
			{
				m_clrComment = clrDlg.Color;
				textboxComment.ForeColor = m_clrComment ;
			}
		}
		void SelectFont()
		{
			FontDialog fontDlg = new FontDialog();
			fontDlg.Font = m_fntComment;
			if( fontDlg.ShowDialog() == DialogResult.OK )
			{
				m_fntComment = fontDlg.Font ;
				textboxComment.Font = m_fntComment ;
			}
		}
		//
		public string CommentText
		{
			get
			{
				// Blank or whitespace-only text keeps the previous value. Example: "  " returns
				// the text passed to the constructor.
				string s = textboxComment.Text.Trim();
				if( ! String.IsNullOrEmpty(s) )
				{
					m_strComment = s;
				}
				return m_strComment;
			}
		}
		//
		public Color CommentClr
		{
			get { return m_clrComment; }
		}
		//
		public Font CommentFont
		{
			get { return m_fntComment; }
		}
		//
		public TextBasis CommentBasis
		{
			get { return m_basisComment; }
		}
		//
		void ShowAboutLibrary()
		{
			// Opens the about form at the logo's center, in screen coordinates.
			Form_AboutLibrary form = new Form_AboutLibrary(this.PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
			form.ShowDialog();
		}
		// Menus:
		private void Click_miModify_Button( object sender, EventArgs e )
		{
			// Opens the tuning form 4 pixels left of and 3 above btnOK's lower-right corner.
			Point ptScreen = Point.Round( new PointF(btnOK.Right - 4, btnOK.Bottom - 3) );
			btnOK.Modify( new EventHandler(ParamsChanged), this.PointToScreen(ptScreen) );
		}
		private void Click_miColor_Cmnt( object sender, EventArgs e )
		{
			ColorDialog clrDlg = new ColorDialog();
			clrDlg.Color = cmntPressed.Color;
			if( clrDlg.ShowDialog() == DialogResult.OK )
			{
				cmntPressed.Color = clrDlg.Color;
				Invalidate();
			}
		}
		private void Click_miFont_Rect( object sender, EventArgs e )
		{
			FontDialog fontDlg = new FontDialog();
			fontDlg.Font = m_fntAnchor;
			if( fontDlg.ShowDialog() == DialogResult.OK )
			{
				// One choice sets both the caption font of rcAnchor and m_fntAnchor, which the
				// grid labels use and SaveIntoRegistry stores.
				rcAnchor.Comment.Font = m_fntAnchor = fontDlg.Font;
				Invalidate();
			}
		}
		private void Click_miModifyInfo( object sender, EventArgs e )
		{
			info.Modify( new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up) );
		}
		private void Click_miDefaultView( object sender, EventArgs e )
		{
			// DefaultView builds the new OK button with m_fntButton, so the current button font
			// carries over.
			m_fntButton = btnOK.Font;
			DefaultView();
			// DefaultView labels the button "Add", so the text is set again from the action.
			btnOK.Text = m_action == CommentAction.Modify ? "Modify": "Add";
			RenewMover();
		}
#region Serialization
		/// <summary>
		/// Writes the Main record (version, client width and height, anchor font name, size in
		/// points and style as an int), then lets each element write its own values under its name.
		/// Any exception is swallowed, and the key is closed in finally.
		/// </summary>
		private void SaveIntoRegistry()
		{
			// This can be considered as application Child key in HKEY_CURRENT_USER registry.
			string strAddress = Auxi_DLL_Internal.PathDefinedByExecutable();
			strAddress += strAddRegKey;
			//
			// Save into the registry:
			Microsoft.Win32.RegistryKey regKey = null;
			try
			{
				regKey
					= Microsoft.Win32.Registry.CurrentUser
					.CreateSubKey( strAddress );
				//
				if( regKey != null )
				{
					// The main parameters:
					regKey.SetValue
						( nameMain,
						  new string[]
							{
								m_version.ToString(), // 
								ClientSize.Width.ToString(),
								ClientSize.Height.ToString(),
								m_fntAnchor.Name.ToString(),
								m_fntAnchor.SizeInPoints.ToString(),
								((int)m_fntAnchor.Style).ToString()
							}, Microsoft.Win32.RegistryValueKind.MultiString );
					// Resisable objects:
					info.IntoRegistry( regKey, "Info" );
					btnClr.IntoRegistry( regKey, "btnClr" );
					btnFont.IntoRegistry( regKey, "btnFont" );
					btnOK.IntoRegistry( regKey, "btnOK" );
					rcAnchor.IntoRegistry( regKey, "rcAnchor" );
					// Non-resizable
					scText.IntoRegistry( regKey, "scText" );
				}
			}
			catch
			{
			}
			finally
			{
				if( regKey != null ) { regKey.Close(); }
			}
		}
		//
		private void RestoreFromRegistry()
		{
			// This can be considered as application Child key in HKEY_CURRENT_USER registry.
			string strAddress = Auxi_DLL_Internal.PathDefinedByExecutable();
			strAddress += strAddRegKey;
			//
			// Restore from the registry:
			Microsoft.Win32.RegistryKey regKey = null;
			try
			{
				// Any failure leaves bRestored false, so OnLoad falls back to the default view.
				// OpenSubKey returns null when the key does not exist yet. A record is used only
				// if it has exactly six strings and the version matches.
				regKey
					= Microsoft.Win32.Registry.CurrentUser
					.OpenSubKey( strAddress );
				//
				if( regKey != null )
				{
					// The main parameters:
					string[] strMain = (string[]) regKey.GetValue( nameMain );
					//
					if( strMain != null && strMain.Length == 6 && Convert.ToInt32(strMain[0]) == 801 )
					{
						// Init'jl Font:
						m_fntAnchor = Auxi_Convert.ToFont( strMain, 3 ) ?? m_fntAnchor;
						// Create resizable objects:
						scText = SolitaryControl.FromRegistry( regKey, "scText", this.textboxComment );
						// If any element comes back null, the method returns before bRestored is
						// set, and DefaultView then replaces all of them.
						info = Info_Resizable.FromRegistry( this, mover, regKey, "Info" );
						btnFont = Button_Drawing.FromRegistry( this, mover, regKey, "btnFont", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters) );
						btnClr = Button_Drawing.FromRegistry( this, mover, regKey, "btnClr", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow) );
						btnOK = Button_Text.FromRegistry( this, mover, regKey, "btnOK" );
						rcAnchor = Rectangle_SizeRange_Commented.FromRegistry( this, mover, regKey, "rcAnchor", new Delegate_Draw(Fill_rcAnchor) );
						if(
							m_fntAnchor == null
							|| scText == null
							|| info == null
							|| btnClr == null
							|| btnFont == null
							|| btnOK == null
							|| rcAnchor == null
						  )
						{
							return; // use the default view
						}
						// Set the Size of client area using the restored info:
						ClientSize = Auxi_Convert.ToSize( strMain, 1 );
						// Set only after every element was rebuilt and ClientSize was taken from
						// strings 1 and 2.
						bRestored = true;
					}
				}
			}
			catch
			{
			}
			finally
			{
				if( regKey != null ) { regKey.Close(); }
			}
		}
#endregion
#region Designer
		/// <summary>
		/// Disposing the container also disposes the context menus created with it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		//
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.textboxComment = new TextBox();
			this.menuOnButton = new ContextMenuStrip( this.components );
			this.miModify_Button = new ToolStripMenuItem();
			this.menuOnComment = new ContextMenuStrip( this.components );
			this.miFont_Cmnt = new ToolStripMenuItem();
			this.miColor_Cmnt = new ToolStripMenuItem();
			this.menuOnRect = new ContextMenuStrip( this.components );
			this.miFont = new ToolStripMenuItem();
			this.menuOnEmpty = new ContextMenuStrip( this.components );
			this.miDefaultView = new ToolStripMenuItem();
			this.menuOnInfo = new ContextMenuStrip( this.components );
			this.miModifyInfo = new ToolStripMenuItem();
			this.menuOnButton.SuspendLayout();
			this.menuOnComment.SuspendLayout();
			this.menuOnRect.SuspendLayout();
			this.menuOnEmpty.SuspendLayout();
			this.menuOnInfo.SuspendLayout();
			this.SuspendLayout();
			// textboxComment
			this.textboxComment.Location = new Point( 12, 12 );
			this.textboxComment.MaximumSize = new Size( 300, 200 );
			this.textboxComment.MinimumSize = new Size( 80, 40 );
			this.textboxComment.Multiline = true;
			this.textboxComment.Name = "textboxComment";
			this.textboxComment.ScrollBars = ScrollBars.Vertical;
			this.textboxComment.Size = new Size( 213, 82 );
			this.textboxComment.TabIndex = 17;
			// menuOnButton
			this.menuOnButton.Items.AddRange( new ToolStripItem[] { this.miModify_Button } );
			this.menuOnButton.Name = "menuOnEmpty";
			this.menuOnButton.ShowImageMargin = false;
			this.menuOnButton.Size = new Size( 125, 26 );
			// miModify_Button
			this.miModify_Button.Name = "miModify_Button";
			this.miModify_Button.Size = new Size( 124, 22 );
			this.miModify_Button.Text = "Modify...";
			this.miModify_Button.Click += new EventHandler( this.Click_miModify_Button );
			// menuOnComment
			this.menuOnComment.Items.AddRange( new ToolStripItem[] { this.miFont_Cmnt, this.miColor_Cmnt } );
			this.menuOnComment.Name = "menuOnComment";
			this.menuOnComment.ShowImageMargin = false;
			this.menuOnComment.Size = new Size( 119, 48 );
			// miFont_Cmnt
			this.miFont_Cmnt.Name = "miFont_Cmnt";
			this.miFont_Cmnt.Size = new Size( 118, 22 );
			this.miFont_Cmnt.Text = "Font ...";
			this.miFont_Cmnt.Click += new EventHandler( this.Click_miFont_Rect );
			// miColor_Cmnt
			this.miColor_Cmnt.Name = "miColor_Cmnt";
			this.miColor_Cmnt.Size = new Size( 118, 22 );
			this.miColor_Cmnt.Text = "Color ...";
			this.miColor_Cmnt.Click += new EventHandler( this.Click_miColor_Cmnt );
			// menuOnRect
			this.menuOnRect.Items.AddRange( new ToolStripItem[] { this.miFont } );
			this.menuOnRect.Name = "menuOnRect";
			this.menuOnRect.ShowImageMargin = false;
			this.menuOnRect.Size = new Size( 111, 26 );
			// miFont
			this.miFont.Name = "miFont";
			this.miFont.Size = new Size( 110, 22 );
			this.miFont.Text = "Font...";
			this.miFont.Click += new EventHandler( this.Click_miFont_Rect );
			// menuOnEmpty
			this.menuOnEmpty.Items.AddRange( new ToolStripItem[] { this.miDefaultView } );
			this.menuOnEmpty.Name = "menuOnEmpty";
			this.menuOnEmpty.ShowImageMargin = false;
			this.menuOnEmpty.Size = new Size( 146, 48 );
			// miDefaultView
			this.miDefaultView.Name = "miDefaultView";
			this.miDefaultView.Size = new Size( 145, 22 );
			this.miDefaultView.Text = "Default view";
			this.miDefaultView.Click += new EventHandler( this.Click_miDefaultView );
			// menuOnInfo
			this.menuOnInfo.Items.AddRange( new ToolStripItem[] { this.miModifyInfo } );
			this.menuOnInfo.Name = "menuOnInfo";
			this.menuOnInfo.ShowImageMargin = false;
			this.menuOnInfo.Size = new Size( 125, 26 );
			// miModifyInfo
			this.miModifyInfo.Name = "miModifyInfo";
			this.miModifyInfo.Size = new Size( 124, 22 );
			this.miModifyInfo.Text = "Modify...";
			this.miModifyInfo.Click += new EventHandler( this.Click_miModifyInfo );
			// Form_AddModifyComment_Adh
			this.AutoScaleDimensions = new SizeF( 8f, 16f );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size( 580, 407 );
			this.Controls.Add( this.textboxComment );
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_AddModifyComment_Adh";
			this.ShowIcon = false;
			this.Text = "Form_AddModifyCommentAdh";
			this.Load += new EventHandler( this.OnLoad );
			this.MouseUp += new MouseEventHandler( this.OnMouseUp );
			this.MouseDoubleClick += new MouseEventHandler( this.OnMouseDoubleClick );
			this.ClientSizeChanged += new EventHandler( this.OnClientSizeChanged );
			this.Paint += new PaintEventHandler( this.OnPaint );
			this.ContextMenuStripChanged += new EventHandler( this.OnContextMenuChanged );
			this.MouseDown += new MouseEventHandler( this.OnMouseDown );
			this.FormClosing += new FormClosingEventHandler( this.OnFormClosing );
			this.MouseMove += new MouseEventHandler( this.OnMouseMove );
			this.menuOnButton.ResumeLayout( false );
			this.menuOnComment.ResumeLayout( false );
			this.menuOnRect.ResumeLayout( false );
			this.menuOnEmpty.ResumeLayout( false );
			this.menuOnInfo.ResumeLayout( false );
			this.ResumeLayout( false );
			this.PerformLayout();
		}
#endregion
    }
}

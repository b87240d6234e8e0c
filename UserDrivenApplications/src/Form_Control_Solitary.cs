/*
 * Lets the user move and resize ordinary buttons on a form through MoveGraphLibrary wrappers, next
 * to a resizable information panel and a small drawn button. On load the layout is read from a
 * per-user registry key when its saved version matches; otherwise DefaultView builds new wrappers.
 * RenewMover then queues the wrappers in the shared mover. Mouse down, move and up all go through
 * the mover, and a press and release within 3 pixels counts as a click. Right clicks assign a
 * context menu to the form, which OnContextMenuChanged shows at the press point, and closing the
 * form writes the whole state back to the registry.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using Drawing = System.Drawing;
using Microsoft.Win32;			// RegistryKey, Registry

using MoveGraphLibrary;
using Item = System.Object;

namespace UserDrivenApplications
{
	/// <summary>
	/// The form solves the next task:
	/// 1) few solitary rectandgular child control is placed on a form;
	/// 2) control controles resizing itself by means of MoveGraphLibrary.Control_Solitary_New class;
	/// 3) control can not be resized by self. But the form provides resisizing.
	/// </summary>
	public partial class Form_Control_Solitary : Form
	{

		/// <summary>
		/// Stored as the first saved string; RestoreFromRegistry ignores saved data whose first
		/// string differs, so changing this number discards every earlier saved layout.
		/// </summary>
		int m_version = 815;			// version of saved regisry's data
		/// <summary>
		/// Appended to the base registry path to form this form's own subkey, on both save and
		/// restore.
		/// </summary>
		private const string strAddRegKey = "Form_Control_Solitary";
		/// <summary>
		/// Name of the multi-string value that holds the seven form-level fields.
		/// </summary>
		private const string nameMain = "Main";

		/// <summary>
		/// Created in the constructor and handed to every wrapper; all mouse handlers catch, move
		/// and release objects through it.
		/// </summary>
		private Mover mover;
		/// <summary>
		/// Set on each mouse down; used for the click distance and as the screen position where
		/// context menus open.
		/// </summary>
		private Point ptMouse_Down;
		/// <summary>
		/// Set on each mouse up; the info panel's modify dialog opens at this point.
		/// </summary>
		private Point ptMouse_Up;

		/// <summary>
		/// A short left click on its body flips bShowCovers.
		/// </summary>
		Button_Drawing btnCover;
		Control_Solitary_New csWE;
		Control_Solitary_New csNS;
		Control_Solitary_New csNoResize;
		Control_Solitary_New csAny;			// no limitations of resizing is declared
		Control_Solitary_New csAllowsAny;	// user has full choise
		/// <summary>
		/// Set to the wrapper caught on the latest mouse down.
		/// </summary>
		Control_Solitary_New csPressed;

		/// <summary>
		/// Designer bounds of each button, captured so DefaultView can put the buttons back.
		/// </summary>
		Rectangle rcWE_default;
		Rectangle rcNS_default;
		Rectangle rcNoResize_default;
		Rectangle rcAny_default;
		Rectangle rcAllowsAny_default;

		/// <summary>
		/// Text shown in the information panel built by DefaultView.
		/// </summary>
		string txtInfo = "Controls can be moved by border and\nresized by small nodes near border.\nMenu can be called on this information,\non Yellow button, and at empty places.";
		Info_Resizable info;			// object can be moved and resized
		int nBtnSize = 30;				// dimension of "Show/hide covers" button

		/// <summary>
		/// Read by OnPaint to decide whether covers are drawn, and saved as the seventh registry
		/// string.
		/// </summary>
		bool bShowCovers;				// need to call carcases
		bool bAfterInit = false;		// to invalidate Form.Paint
		bool bRestored = false;			// returned after Registry

		public Form_Control_Solitary()
		{
			// required by the Designer
			this.InitializeComponent();

			// Real time init:
			this.mover = new Mover(this);
			// Read here, after InitializeComponent and before OnLoad, because a restore in OnLoad
			// can change the button bounds.
			this.rcWE_default = this.btnResizeWE.Bounds;
			this.rcNS_default = this.btnResizeNS.Bounds;
			this.rcNoResize_default = this.btnMoveNoResize.Bounds;
			this.rcAny_default = this.btnResizeAny.Bounds;
			this.rcAllowsAny_default = this.btnAllowsAny.Bounds;

		}

		/// <summary>
		/// At start
		/// </summary>
		void OnLoad(object sender, EventArgs e)
		{
			// Restore can return early after creating only some objects; bRestored then stays
			// false and DefaultView rebuilds all of them.
			this.RestoreFromRegistry();
			if (!bRestored)
			{
				this.DefaultView();
			}

			// Queues the wrappers created by either path; bAfterInit is still false here, so
			// RenewMover does not invalidate.
			this.RenewMover();
			bAfterInit = true;
		}

		/// <summary>
		/// At close of the main dialog
		/// </summary>
		void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// The info panel's tuning form is closed before the state is saved.
			this.CloseTuningForms();
			this.SaveIntoRegistry();
		}

		/// <summary>
		/// Default view. Sets controls to default view.
		/// </summary>
		void DefaultView()
		{
			// The side and top spaces of sp give the info panel's top-left corner.
			Spaces sp = new Spaces(this);

			this.info = new Info_Resizable(this, this.mover, new PointF(sp.FormSideSpace, sp.FormTopSpace), this.txtInfo, Color.LightYellow);
			// The square cover button is placed 50 pixels below the bottom of the info panel, with
			// nBtnSize as both width and height.
			this.btnCover = new Button_Drawing(this, this.mover, new RectangleF(sp.FormSideSpace, info.Bottom + 50, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_CoverSketch);
			this.btnCover.Resizing = Resizing.None;

			// Just in case. Positions of controls are defaulted by themselves at initianization:
			this.btnResizeWE.Bounds = this.rcWE_default;
			this.btnResizeNS.Bounds = this.rcNS_default;
			this.btnMoveNoResize.Bounds = this.rcNoResize_default;
			this.btnResizeAny.Bounds = this.rcAny_default;
			this.btnAllowsAny.Bounds = this.rcAllowsAny_default;

			this.csWE = new Control_Solitary_New(this, this.mover, this.btnResizeWE);
			this.csNS = new Control_Solitary_New(this, this.mover, this.btnResizeNS);
			this.csNoResize = new Control_Solitary_New(this, this.mover, this.btnMoveNoResize);
			this.csAny = new Control_Solitary_New(this, this.mover, this.btnResizeAny);
			// Only csAllowsAny gets an explicit starting Resizing, WE; its context menu lets the
			// user change it later.
			this.csAllowsAny = new Control_Solitary_New(this, this.mover, this.btnAllowsAny, Resizing.WE);

			// Called after csAllowsAny exists, because the caption is chosen from its Resizing.
			SetButtonText();

			this.ClientSize = new Size(790, 560);		// big size, but will be available on every display
		}

		/// <summary>
		/// Fills the mover's queue
		/// </summary>
		void RenewMover()
		{
			// Clearing first means wrappers left over from an earlier DefaultView do not stay
			// queued beside the new ones.
			this.mover.Clear();
			this.mover.Add(this.csWE);
			this.mover.Add(this.csAny);
			this.mover.Add(this.csNS);
			this.mover.Add(this.csAllowsAny);
			this.mover.Add(this.csNoResize);
			this.mover.Add(this.btnCover);

			this.mover.Add(this.info);

			// Skipped during OnLoad, where bAfterInit is still false.
			if (this.bAfterInit)
			{
				Invalidate();
			}
		}

		void OnPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			this.info.Draw(g);
			this.btnCover.Draw(g);

			 // Walks the queue from last to first; the type test skips the info panel and cover
			 // button, so only button wrappers get covers.
			 for (int i = mover.Count - 1; 0 <= i; --i)
			{
				Item item = this.mover[i].Source;
		        if (item is Control_Solitary_New)
		        {
					Control_Solitary_New cs = item as Control_Solitary_New;
					if (this.bShowCovers)
					{
						cs.DrawCover(g, this.mover);	// background rounded square with "tentacles"
					}
				}
			}

		}

		/// <summary>
		/// Catching and preparing of moving graphical object
		/// </summary>
		void OnMouseDown(object sender, MouseEventArgs e)
		{
			this.ptMouse_Down = e.Location;

			// Catch is true when a queued object is under the point; CaughtSource is that object
			// and CaughtNode the part that was grabbed.
			if (this.mover.Catch(e.Location, e.Button))
			{
				Item item = this.mover.CaughtSource;
				int nt =  this.mover.CaughtNode;

				if (item is Control_Solitary_New)
				{
					this.csPressed = item as Control_Solitary_New;
					this.csPressed.Press(e.Location, e.Button, nt);
				}
				else if (item is Button_GR)
				{
					// The pressed look is drawn on the next paint, hence the Invalidate.
					this.btnCover.Press(e.Location, e.Button, nt);
					Invalidate();
				}
				else if (item is Info_Resizable)
				{
					this.info.Press(e.Location, e.Button, nt);
				}
			}
			// Cleared on every press so that a later assignment in OnMouseUp always changes the
			// value and raises ContextMenuStripChanged, even when the same menu is chosen twice in
			// a row.
			this.ContextMenuStrip = null;
		}

		/// <summary>
		/// Performing the result of moving
		/// </summary>
		void OnMouseUp(object sender, MouseEventArgs e)
		{
			this.ptMouse_Up = e.Location;
			// A distance of 3 or less counts as a click: down at (10,10) and up at (12,12) gives
			// about 2.83, a click; up at (14,10) gives 4, a drag.
			double dDist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

			int nCatchIndex;
			int nCatchNode;
			if (this.mover.Release(out nCatchIndex, out nCatchNode))
			{
				Item item = this.mover.ReleasedSource;
				if (e.Button == MouseButtons.Left)
				{
					if (item is Button_GR)
					{
						// Only a click on the body flips the covers; a drag of the button still
						// clears its pressed look below.
						if (nCatchNode == Button_GR.Node_Body && dDist <= 3)
						{
							this.bShowCovers = !this.bShowCovers;
						}
						this.btnCover.Pressed = false;
						Invalidate();
					}
				}
				else if (e.Button == MouseButtons.Right)
				{
					if (dDist <= 3)
					{
						if (item is Info_Resizable)
						{
							// Assigning the menu raises OnContextMenuChanged, which shows it.
							this.ContextMenuStrip = this.menuOnInfo;
						}
					}
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				// Nothing was released, so a short right click landed on an empty place.
				if (dDist <= 3)
				{
						this.ContextMenuStrip = this.menuOnEmpty;
				}
			}
		}

		/// <summary>
		/// Goal object is moved
		/// </summary>
		void OnMouseMove(object sender, MouseEventArgs e)
		{
			// True when a caught object was moved, so the form repaints only then.
			if(mover.Move(e.Location))
			{
				this.Invalidate();
			}
		}

		void OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Releases whatever the double click caught and clears the cover button's pressed
				// look.
				if (this.mover.Release())
				{
					Item item = this.mover.ReleasedSource;
					// Change property on a double click is an UNWANTED effect
					if (item is Button_Drawing)
					{
						this.btnCover.Pressed = false;
						Invalidate();
					}
				}
			}
			else
			{
				// Any other button drops the form's menu.
				this.ContextMenuStrip = null;
			}
		}

		void OnContextMenuChanged(object sender, EventArgs e)
		{
			// Not null value js indication, taht context menu is just opened
			if (this.ContextMenuStrip != null)
			{
				// A tuning form left open is closed before the menu appears.
				this.CloseTuningForms();
				// The stored press point is in client coordinates, so it is converted to screen
				// coordinates for Show.
				this.ContextMenuStrip.Show(this.PointToScreen(this.ptMouse_Down));
			}
		}

		/// <summary>
		/// Closes all active tuning form unconditionally
		/// </summary>
		void CloseTuningForms()
		{
			this.info.CloseTuningForm();
		}

		void ParamsChanged(object sender, EventArgs ea)
		{
			Invalidate();
		}

		void MouseDown_control(object sender, MouseEventArgs e)
		{
			// Wired to the four buttons without their own menu; pressing one of them clears the
			// form's menu.
			this.ContextMenuStrip = null;
		}

		// ---------------  Control_Solitary_New behavior  -------------

		/// <summary>
		/// Shows the state of "Movable"
		/// </summary>
		void Opening_menuResizing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Items are looked up by the names set in InitializeComponent.
			ToolStripItemCollection coll = this.menuResizing.Items;
			((ToolStripMenuItem)coll["miMovable"]).Checked = this.csAllowsAny.Movable;
		}

		void Click_miMovable(object sender, EventArgs e)
		{
			csAllowsAny.Movable = !csAllowsAny.Movable;
			this.Invalidate();
		}

		/// <summary>
		/// Sets direction of ability of resizing for Control_Solitary_New
		/// </summary>
		void DropDownOpening_miResizing(object sender, EventArgs e)
		{
			ToolStripMenuItem miParent = (ToolStripMenuItem)sender;
			ToolStripItemCollection coll = miParent.DropDownItems;

			Resizing res = this.csAllowsAny.Resizing;

			// Directions ruled out by the control's minimum and maximum sizes are disabled; Any
			// has no case, so then all items keep their state.
			switch (this.csAllowsAny.ResizingFromMinMax)
			{
				case Resizing.None:
					coll["miAny"].Enabled = false;
					coll["miWE"].Enabled = false;
					coll["miNS"].Enabled = false;
					break;
				case Resizing.NS:
					coll["miAny"].Enabled = false;
					coll["miWE"].Enabled = false;
					break;
				case Resizing.WE:
					coll["miAny"].Enabled = false;
					coll["miNS"].Enabled = false;
					break;
			}

			((ToolStripMenuItem)coll["miNone"]).Checked = (res == Resizing.None);
			((ToolStripMenuItem)coll["miAny"]).Checked = (res == Resizing.Any);
			((ToolStripMenuItem)coll["miNS"]).Checked = (res == Resizing.NS);
			((ToolStripMenuItem)coll["miWE"]).Checked = (res == Resizing.WE);
		}

		void Click_miNone(object sender, EventArgs e)
		{
			this.csAllowsAny.Resizing = Resizing.None;		// only this direction of resizing will be used
			// Keeps the caption in step with the new Resizing; the caption is also saved to the
			// registry.
			this.SetButtonText();
			this.Invalidate();
		}

		void Click_miNS(object sender, EventArgs e)
		{
			this.csAllowsAny.Resizing = Resizing.NS;		// only this direction of resizing will be used
			this.SetButtonText();
			this.Invalidate();
		}

		void Click_miWE(object sender, EventArgs e)
		{
			this.csAllowsAny.Resizing = Resizing.WE;		// only this direction of resizing will be used
			this.SetButtonText();
			this.Invalidate();
		}

		void Click_miAny(object sender, EventArgs e)
		{
			this.csAllowsAny.Resizing = Resizing.Any;		// only this direction of resizing will be used
			this.SetButtonText();
			this.Invalidate();
		}

		/// <summary>
		/// Reflects new state
		/// </summary>
		void SetButtonText()
		{
			// The caption has two lines; an unlisted value leaves the text unchanged.
			switch (csAllowsAny.Resizing)
			{
				case Resizing.None:
					csAllowsAny.Control.Text = "Allows - Any" + "\n" + "Currently - None";
					break;
				case Resizing.NS:
					csAllowsAny.Control.Text = "Allows - Any" + "\n" + "Currently - NS";
					break;
				case Resizing.WE:
					csAllowsAny.Control.Text = "Allows - Any" + "\n" + "Currently - WE";
					break;
				case Resizing.Any:
					csAllowsAny.Control.Text = "Allows - Any" + "\n" + "Currently - Any";
					break;
				default:
					return;
			}
		}

		void Click_miModify_Info(object sender, EventArgs e)
		{
			// The dialog opens at the mouse-up point, and ParamsChanged repaints the form when its
			// settings change.
			this.info.Modify(new EventHandler(this.ParamsChanged), this.PointToScreen(this.ptMouse_Up));
		}

		void Click_miFont(object sender, EventArgs e)
		{
			// The dialog starts from csWE's font; a chosen font goes to all five buttons and the
			// info panel, not to the cover button.
			FontDialog fgInfo = new FontDialog();
			fgInfo.Font = this.csWE.Control.Font;
			if (fgInfo.ShowDialog() == DialogResult.OK)
			{
				this.csWE.Control.Font = fgInfo.Font;
				this.csNS.Control.Font = fgInfo.Font;
				this.csNoResize.Control.Font = fgInfo.Font;
				this.csAny.Control.Font = fgInfo.Font;
				this.csAllowsAny.Control.Font = fgInfo.Font;
				info.Font = fgInfo.Font;
				this.Invalidate();
			}
		}

		void Click_miDefaultView(object sender, EventArgs e)
		{
			// DefaultView creates new wrappers, so RenewMover must follow to replace the queued
			// ones.
			this.DefaultView();
			this.RenewMover();
		}

		void SaveIntoRegistry()
		{
			string strKey = Form_Main.strRegKey + strAddRegKey;
			RegistryKey rk = null;
			try
			{
				rk = Registry.CurrentUser.CreateSubKey(strKey);
				if (rk != null)
				{
					// Seven strings in a fixed order that RestoreFromRegistry reads by index: 0
					// version, 1 and 2 client size, 3 caption, 4 and 5 location, 6 covers flag.
					string[] strParams = new string[]
					{
						m_version.ToString(),
						this.ClientSize.Width.ToString(),
						this.ClientSize.Height.ToString(),
						this.btnAllowsAny.Text,
						this.Location.X.ToString(),
						this.Location.Y.ToString(),
						bShowCovers.ToString()
					};
					rk.SetValue(nameMain, strParams, RegistryValueKind.MultiString);

					// Each object writes under its own name in the same key; these names must
					// match the ones RestoreFromRegistry reads.
					this.info.IntoRegistry(rk, "Info");
					this.btnCover.IntoRegistry(rk, "btnCover");

					// ***** Controls
					this.csWE.IntoRegistry(rk, "csWE");
					this.csNS.IntoRegistry(rk, "csNS");
					this.csNoResize.IntoRegistry(rk, "csNoResize");
					this.csAny.IntoRegistry(rk, "csAny");
					this.csAllowsAny.IntoRegistry(rk, "csAllowsAny");
				}
			}
			catch
			{
				// An exception ends the save silently; the key is still closed in finally.
				;
			}
			finally
			{
				if (rk != null)
				{
					rk.Close();
				}
			}
		}

		void RestoreFromRegistry()
		{
			// The read path is built by Auxi_DLL_Internal.PathDefinedByExecutable plus the same
			// suffix used on save.
			string strKey = Auxi_DLL_Internal.PathDefinedByExecutable();
			strKey += strAddRegKey;
			RegistryKey rk = null;
			try
			{
				rk = Registry.CurrentUser.OpenSubKey(strKey);
				if (rk != null)
				{
					string[] strParams = (string[])rk.GetValue(nameMain);
					// Anything other than exactly seven strings with a matching version restores
					// nothing, leaving bRestored false.
					if (strParams != null && strParams.Length == 7
						&& Convert.ToInt32(strParams[0]) == this.m_version)
					{
						// Reads width and height from indices 1 and 2.
						ClientSize = Auxi_Convert.ToSize(strParams, 1);

						this.info = Info_Resizable.FromRegistry(this, this.mover, rk, "Info");
						this.btnCover = Button_Drawing.FromRegistry(this, this.mover, rk, "btnCover", Auxi_Drawing.ButtonTop_CoverSketch);

						if (this.info == null || this.btnCover == null)
						{
							// Returning here leaves bRestored false, so OnLoad calls DefaultView.
							return;
						}

						// ***** Controls
						this.csWE = Control_Solitary_New.FromRegistry(this, this.mover, rk, "csWE", this.btnResizeWE);
						this.csNS = Control_Solitary_New.FromRegistry(this, this.mover, rk, "csNS", this.btnResizeNS);
						this.csNoResize = Control_Solitary_New.FromRegistry(this, this.mover, rk, "csNoResize", this.btnMoveNoResize);
						this.csAny = Control_Solitary_New.FromRegistry(this, this.mover, rk, "csAny", this.btnResizeAny);
						// Each wrapper is rebuilt around the existing designer button it was saved
						// for.
						this.csAllowsAny = Control_Solitary_New.FromRegistry(this, this.mover, rk, "csAllowsAny", this.btnAllowsAny);
						if (this.csWE == null || this.csNS == null || this.csNoResize == null || this.csAny == null || this.csAllowsAny == null)
						{
							return;
						}
						// Other properties can be set only after full allocation
						this.btnAllowsAny.Text = strParams[3];

						// Reads X and Y from indices 4 and 5.
						Location = Auxi_Convert.ToPoint(strParams, 4);
						bShowCovers = Convert.ToBoolean(strParams[6]);

						this.bRestored = true;
					}
					rk.Close();
				}
			}
			catch
			{
				// A malformed string, such as a version that is not a number, ends up here with
				// bRestored still false.
				;
			}
			finally
			{
				if (rk != null)
				{
					rk.Close();
				}
			}
		}
	}
}

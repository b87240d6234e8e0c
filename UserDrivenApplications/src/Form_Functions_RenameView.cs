/*
 * Shows a dialog where the user picks one name from a list and types a replacement, with every
 * drawn element movable and restylable. The constructor stores the list and starting index; on
 * Load the layout comes from the current user's registry key or else from DefaultView, then
 * UpdateView fills the list and label and RenewMover registers the elements with the Mover. Short
 * left clicks select a name or call RenameAttempt, and short right clicks open a context menu
 * chosen by the kind of object released. Closing saves the layout back to the registry.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;       //to use List<> and Dictionary<,>
using Microsoft.Win32;
using MoveGraphLibrary;


namespace UserDrivenApplications
{
	/// <summary>
	/// Modal dialog whose caller reads NameDefined and NameOrder after it closes with
	/// DialogResult.OK.
	/// </summary>
	public class Form_Functions_RenameView : Form
	{
		#region Class-fields
		/// <summary>
		/// Appended to Form_Main.strRegKey to form the subkey under HKEY_CURRENT_USER where this
		/// form keeps its layout.
		/// </summary>
		private const string strAddRegKey = "Form_Functions_RenameView";
		/// <summary>
		/// Registry value name for the six-string array of version, client size and font.
		/// </summary>
		private const string nameGeneral = "General";
		const String txtInfo = "All names must be different";
		/// <summary>
		/// Created in the constructor before Load, because RestoreFromRegistry and DefaultView both
		/// pass it to the objects they create.
		/// </summary>
		private Mover mover;
		/// <summary>
		/// ptMouse_Up is also the screen anchor for context menus and for the label and info tuning
		/// forms.
		/// </summary>
		private Point ptMouse_Down, ptMouse_Up;
		private Font fntSelected = null;				//font used on the form
		/// <summary>
		/// Set on mouse down over a comment and read later by every comment menu handler, so those
		/// handlers act on whichever comment was pressed last.
		/// </summary>
		private Comment_ToRectangle cmntPressed;		//comment is taken under the cursor
		private List<String> strExistingNames;			//all used names
		private String strNewName;
		private Rectangle rcNewName_default;
		private int iExistingName_Before;				//number of the old name in the strExistingNames
		private int iExistingName_After;				//number of the new name in the strExistingNames
		/// <summary>
		/// Written as the first registry string; RestoreFromRegistry ignores saved data unless that
		/// string parses to 823.
		/// </summary>
		private int m_version = 823;
		/// <summary>
		/// bRestored tells OnLoad whether the registry supplied a complete layout; bAfterInit lets
		/// RenewMover repaint only once loading has finished.
		/// </summary>
		private bool bRestored = false, bAfterInit = false;
		#endregion
		#region Class-generated fields
		private System.ComponentModel.IContainer components;
		private Info_Resizable info;

		private System.Windows.Forms.ContextMenuStrip menuOnButton;
		private System.Windows.Forms.ToolStripMenuItem miModify_Button;
		private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
		private System.Windows.Forms.ToolStripMenuItem miFont;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem miDefaultView;
		private ListBox_GR listboxViews;
		private Label_GR labelName_Cur;
		private System.Windows.Forms.TextBox textboxNewName;
		private Control_FreeComment ccName_New;
		private Button_Text btnRename;
		private System.Windows.Forms.ContextMenuStrip menuOnList;
		private System.Windows.Forms.ToolStripMenuItem miFont_List;
		private System.Windows.Forms.ContextMenuStrip menuOnLabel;
		private System.Windows.Forms.ToolStripMenuItem miModify_Label;
		private System.Windows.Forms.ContextMenuStrip menuOnControl;
		private System.Windows.Forms.ToolStripMenuItem miFont_Control;
		private System.Windows.Forms.ContextMenuStrip menuOnInfo;
		private System.Windows.Forms.ToolStripMenuItem miModify_Info;
		private System.Windows.Forms.ContextMenuStrip menuOnComment;
		private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
		private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
		private System.Windows.Forms.ToolStripMenuItem miBasis_Cmnt;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem miHorizontal_Cmnt;
		#endregion

		#region Constructor
		/// <summary>
		/// An index outside 0..Count-1, or an empty list, becomes -1, meaning no current name; for
		/// example three names with iCurName 5 give -1. The list is stored as passed, not copied.
		/// </summary>
		public Form_Functions_RenameView(List<String> names, int iCurName)
		{
			InitializeComponent();

			this.mover = new Mover(this);
			strExistingNames = names;
			if ((strExistingNames.Count > 0) && (0 <= iCurName) && (iCurName < strExistingNames.Count))
			{
				iExistingName_Before = iCurName;
			}
			else
			{
				iExistingName_Before = -1;
			}
			// Starts equal to the original index, so NameOrder reports the original position if
			// the user never clicks the list.
			iExistingName_After = iExistingName_Before;
			fntSelected = this.Font;
			// Captured before any layout code moves the text box, so DefaultView can restore the
			// designer size.
			rcNewName_default = textboxNewName.Bounds;
		}
		#endregion

		#region Form events
		/// <summary>
		/// The order matters: restore or build the objects, fill them with the names, register them
		/// with the Mover, and only then allow RenewMover to invalidate.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			RestoreFromRegistry();
			if (!bRestored)
			{
				DefaultView();
			}
			this.UpdateView();
			RenewMover();
			bAfterInit = true;		//After this point renew mover will invalidate current form
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			CloseTuningForms();
			this.SaveIntoRegistry();
		}

		/// <summary>
		/// Recreates every graphical object and the form size from scratch; it runs when the
		/// registry restore fails and from the Default view menu item. A null fntSelected, which a
		/// failed registry font conversion can leave, falls back to the form font.
		/// </summary>
		private void DefaultView()
		{
			if (fntSelected == null)
			{
				fntSelected = this.Font;
			}
			Spaces spcBtm = new Spaces(this, fntSelected);
			float sinOfRotation = 0;

			float hTextFont = Auxi_Geometry.String_Measure(this, "SAMPLE", fntSelected).Height;

			listboxViews = new ListBox_GR(this, mover, new RectangleF(spcBtm.FormSideSpace, 40, 220, 140), strExistingNames.ToArray(), fntSelected, iExistingName_Before);
			listboxViews.SetComment(Side.N, SideAlignment.Left, 2, "Existing views", fntSelected, sinOfRotation, ForeColor);

			float xTmp = listboxViews.Right + spcBtm.Hor_betweenFrames;
			labelName_Cur = new Label_GR(this, mover, new RectangleF(xTmp, listboxViews.Top + hTextFont + 2, rcNewName_default.Width, hTextFont + 4),
										"to substitute", fntSelected, ForeColor, Side.N, SideAlignment.Left, 2, "Current name", fntSelected);
			textboxNewName.Size = rcNewName_default.Size;
			textboxNewName.Location = Point.Round(new PointF(xTmp, labelName_Cur.Bottom + spcBtm.Ver_betweenFrames + hTextFont + 2));
			ccName_New = new Control_FreeComment(this, mover, textboxNewName, Side.N, SideAlignment.Left, 2, "New name", fntSelected);

			float wButton = 100;
			float hButton = 30;
			// The button sits below the text box but never above the list bottom: with the list
			// bottom at 40 + 140 = 180 and a 30-high button, the top is at least 150, so the two
			// bottoms line up unless the text box reaches lower.
			btnRename = new Button_Text(this, mover, new RectangleF(textboxNewName.Right - wButton, Math.Max(textboxNewName.Bottom + spcBtm.Ver_betweenFrames, listboxViews.Bottom - hButton),
				wButton, hButton), "Rename", fntSelected);

			info = new Info_Resizable(this, mover, new PointF(spcBtm.FormSideSpace, Math.Max(listboxViews.Bottom, btnRename.Bottom) + spcBtm.Ver_betweenFrames), txtInfo, fntSelected, Color.Lime);
			// The client area extends to the farther right edge of the button or info plus a side
			// margin, and to the info bottom plus the bottom margin.
			ClientSize = Size.Round(new SizeF(Math.Max(btnRename.Right, info.Right) + spcBtm.FormSideSpace, info.Bottom + spcBtm.FormBtmSpace));
		}

		/// <summary>
		/// The label always shows the name at the original index, not the latest selection, so the
		/// user keeps seeing what is being replaced.
		/// </summary>
		private void UpdateView()
		{
			listboxViews.Items = strExistingNames;
			listboxViews.SelectedIndex = iExistingName_Before;
			labelName_Cur.Text = (iExistingName_Before >= 0) ? strExistingNames[iExistingName_Before] : "";
		}
		#endregion

		#region Auxiliary actions
		/// <summary>
		/// Clears and re-registers every object; it must run again whenever an object is recreated
		/// or its font or comment orientation changes its shape.
		/// </summary>
		private void RenewMover()
		{
			this.mover.Clear();

			info.IntoMover(this.mover, 0);
			this.listboxViews.IntoMover(this.mover, 0);
			this.labelName_Cur.IntoMover(this.mover, 0);
			this.btnRename.IntoMover(mover, 0);

			this.ccName_New.IntoMover(this.mover, 0);

			if (this.bAfterInit)
			{
				this.Invalidate();
			}
		}
		#endregion

		#region Mouse, paint
		private void OnPaint(object sender, PaintEventArgs e)
		{
			Graphics gfs = e.Graphics;
			info.Draw(gfs);
			this.listboxViews.Draw(gfs);
			this.labelName_Cur.Draw(gfs);
			this.btnRename.Draw(gfs);
			this.ccName_New.Draw(gfs);
		}

		/// <summary>
		/// Only the object the Mover caught gets Press. Resetting ContextMenuStrip to null here
		/// makes the assignment in OnMouseUp a real change that raises ContextMenuStripChanged,
		/// even when the same menu is chosen again.
		/// </summary>
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			this.ptMouse_Down = e.Location;

			if (mover.Catch(e.Location, e.Button, true))
			{
				GraphicalObject srcGO = this.mover.CaughtSource;
				int iSceneArea = this.mover.CaughtNode;
				if (srcGO is ListBox_GR)
				{
					this.listboxViews.Press(e.Location, e.Button, iSceneArea);
				}
				else if (srcGO is Label_GR)
				{
					this.labelName_Cur.Press(e.Location, e.Button, iSceneArea);
				}
				else if (srcGO is Button_Text)
				{
					this.btnRename.Press(e.Location, e.Button, iSceneArea);
					this.Invalidate();
				}
				else if (srcGO is Comment_ToRectangle)
				{
					this.cmntPressed = srcGO as Comment_ToRectangle;
					this.cmntPressed.Press(e.Location, e.Button, iSceneArea);
				}
				else if (srcGO is Info_Resizable)
				{
					this.info.Press(e.Location, e.Button, iSceneArea);
				}
			}
			this.ContextMenuStrip = null;
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			this.ptMouse_Up = e.Location;
			// A press and release within 3 pixels count as a click rather than a drag; for example
			// down at (10,10) and up at (12,12) gives about 2.83 and is a click, while up at
			// (14,10) gives 4 and is only a move.
			double distance = Auxi_Geometry.Distance(this.ptMouse_Down, this.ptMouse_Up);
			int iRlsSource, iRlsNode;
			if (this.mover.Release(out iRlsSource, out iRlsNode))
			{
				GraphicalObject rlsDO = this.mover.ReleasedSource;
				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					if (rlsDO is ListBox_GR)
					{
						// Only a click on the list body changes the selection; a drag of the list
						// just repaints.
						if ((distance <= 3) && (iRlsNode == ListBox_GR.Node_Body))
						{
							this.listboxViews.SelectByPoint(e.Location);
							this.iExistingName_After = this.listboxViews.SelectedIndex;
							if (this.iExistingName_After >= 0)
							{
								this.textboxNewName.Text = this.strExistingNames[this.iExistingName_After];
							}
							else
							{
								this.textboxNewName.Text = "";
							}
							// With no selected name the button is disabled, and a disabled button
							// ignores left releases in the branch below.
							this.btnRename.Enabled = this.iExistingName_After >= 0;
						}
						this.Invalidate();
					}
					else if ((rlsDO is Button_Text) && this.btnRename.Enabled)
					{
						if ((distance <= 3) && (iRlsNode == Button_Text.Node_Body))
						{
							this.RenameAttempt();
						}
						// The pressed look is cleared on every release, including drags that end
						// off the button.
						this.btnRename.Pressed = false;
						this.Invalidate();
					}
				}
				else if (e.Button == MouseButtons.Right)
				{
					if (distance <= 3)
					{
						if (rlsDO is Button_Text)
						{
							this.ContextMenuStrip = this.menuOnButton;
						}
						else if (rlsDO is Label_GR)
						{
							this.ContextMenuStrip = this.menuOnLabel;
						}
						else if (rlsDO is ListBox_GR)
						{
							this.ContextMenuStrip = this.menuOnList;
						}
						else if (rlsDO is Control_FreeComment)
						{
							this.ContextMenuStrip = this.menuOnControl;
						}
						else if (rlsDO is Comment_ToRectangle)
						{
							this.ContextMenuStrip = this.menuOnComment;
						}
						else if (rlsDO is Info_Resizable)
						{
							this.ContextMenuStrip = this.menuOnInfo;
						}
					}
				}
			}
			else
			{
				// A short right click on empty space opens the menu for the whole form.
				if (e.Button == MouseButtons.Right)
				{
					if (distance <= 3)
					{
						this.ContextMenuStrip = this.menuOnEmpty;
					}
				}
			}
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (this.mover.Move(e.Location))
			{
				this.Invalidate();
			}
		}

		/// <summary>
		/// Fires on each assignment from OnMouseUp and ignores the reset to null from OnMouseDown;
		/// any open tuning form is closed before the menu appears at the release point.
		/// </summary>
		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			if (this.ContextMenuStrip != null)
			{
				this.CloseTuningForms();
				this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
			}
		}

		private void CloseTuningForms()
		{
			this.labelName_Cur.CloseTuningForm();
			this.btnRename.CloseTuningForm();

			this.info.CloseTuningForm();
		}

		private void ParamsChanged(object sender, EventArgs ea)
		{
			this.Invalidate();
		}
		#endregion

		#region Renaming
		/// <summary>
		/// The text is trimmed and written back to the box. It succeeds only if it matches no
		/// listed name with a case-sensitive comparison, so typing the current name unchanged is
		/// also rejected. An empty or all-blank entry keeps the dialog open.
		/// </summary>
		private void RenameAttempt()
		{
			String strNewName_inText = this.textboxNewName.Text;
			if (String.IsNullOrEmpty(strNewName_inText.Trim()))
			{
				MessageBox.Show("Name for the view is not defined", "Undefined name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			this.textboxNewName.Text = strNewName_inText.Trim();
			this.strNewName = this.textboxNewName.Text;
			for (int ind = this.strExistingNames.Count - 1; ind >= 0; ind--)
			{
				if (String.Equals(this.strNewName, this.strExistingNames[ind]))
				{
					MessageBox.Show("Such name already exists. Type another name.", "Renaming the view", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Null until RenameAttempt succeeds.
		/// </summary>
		public String NameDefined
		{
			get { return this.strNewName; }
		}

		/// <summary>
		/// Index of the last name selected in the list, or the constructor's index if none was
		/// clicked; -1 when there was none.
		/// </summary>
		public int NameOrder
		{
			get { return this.iExistingName_After; }
		}
		#endregion

		#region Context menus
		private void Click_miFont_List(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.Font = this.listboxViews.Font;
			if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.listboxViews.Font = fd.Font;
				this.Invalidate();
			}
		}

		private void Click_miModify_Button(object sender, EventArgs e)
		{
			Point ptForClick = Point.Round(new PointF(this.btnRename.Right - 4, this.btnRename.Bottom - 3));
			this.btnRename.Modify(new EventHandler(this.ParamsChanged), this.PointToScreen(ptForClick));
		}

		private void Click_miModify_Label(object sender, EventArgs e)
		{
			this.labelName_Cur.Modify(new EventHandler(this.ParamsChanged), this.PointToScreen(this.ptMouse_Up));
		}

		private void Click_miFont_Control(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.Font = this.ccName_New.ControlFont;
			if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.ccName_New.ControlFont = fd.Font;
				// The control font changes the text box size and comment position, so the Mover
				// areas are rebuilt rather than only repainted.
				this.RenewMover();
			}
		}

		/// <summary>
		/// The check mark mirrors the orientation of the comment pressed most recently.
		/// </summary>
		private void Opening_menuOnComment(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ToolStripItemCollection items = this.menuOnComment.Items;
			((ToolStripMenuItem)(items["miHorizontal_Cmnt"])).Checked = this.cmntPressed.Horizontal;
		}

		private void Click_miFont_Cmnt(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.Font = this.cmntPressed.Font;
			if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// A comment whose parent is the text box comment control is changed through that
				// control's property instead of directly on the comment.
				if (cmntPressed.ParentID == ccName_New.ID)
				{
					ccName_New.CommentFont = fd.Font;
				}
				else
				{
					this.cmntPressed.Font = fd.Font;
				}
				this.Invalidate();
			}
		}

		private void Click_miColor_Cmnt(object sender, EventArgs e)
		{
			ColorDialog cd = new ColorDialog();
			cd.Color = this.cmntPressed.Color;
			if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.cmntPressed.Color = cd.Color;
				this.Invalidate();
			}
		}

		private void Click_miBasis_Cmnt(object sender, EventArgs e)
		{
			Form_BasisPointSelection frmbased = new Form_BasisPointSelection(this.PointToScreen(ptMouse_Up), this.cmntPressed.TextBasis);
			if (frmbased.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.cmntPressed.TextBasis = frmbased.SelectedBasis;
				this.Invalidate();
			}
		}

		private void Click_miHorizontal_Cmnt(object sender, EventArgs e)
		{
			if (this.cmntPressed.ParentID == ccName_New.ID)
			{
				ccName_New.CommentHorizontal = true;
			}
			else
			{
				this.cmntPressed.Horizontal = true;
			}
			// Making the comment horizontal changes its area, so the Mover is renewed; RenewMover
			// then repaints because loading has finished.
			this.RenewMover();
		}

		private void Click_miModify_Info(object sender, EventArgs e)
		{
			this.info.Modify(new EventHandler(this.ParamsChanged), this.PointToScreen(ptMouse_Up));
		}
		#endregion

		private void Click_miFont(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.Font = fntSelected;
			if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				fntSelected = fd.Font;
				// One font is applied to the label, comment control, list, button and info
				// together; the list and control fonts can later be changed on their own.
				labelName_Cur.Font = ccName_New.Font = listboxViews.Font = btnRename.Font = info.Font = fntSelected;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Discards the current positions and styles, then fills the names again and re-registers
		/// the new objects.
		/// </summary>
		private void Click_miDefaultView(object sender, EventArgs e)
		{
			DefaultView();
			UpdateView();
			RenewMover();
		}

		#region Registry
		/// <summary>
		/// Writes the six general strings, then lets each object store itself under its own value
		/// name. Any exception is swallowed, so a failed save never blocks closing, and the key is
		/// closed in finally.
		/// </summary>
		private void SaveIntoRegistry()
		{
			String strRegPath = Form_Main.strRegKey + strAddRegKey;
			RegistryKey rkForUser = null;
			try
			{
				rkForUser = Registry.CurrentUser.CreateSubKey(strRegPath);
				if (rkForUser != null)
				{
					String[] strMain ={m_version.ToString(),
									   this.ClientSize.Width.ToString(), this.ClientSize.Height.ToString(),
									   this.fntSelected.Name.ToString(), this.fntSelected.SizeInPoints.ToString(), ((int)this.fntSelected.Style).ToString()};
					rkForUser.SetValue(nameGeneral, strMain, RegistryValueKind.MultiString);
					this.info.IntoRegistry(rkForUser, "Info");
					this.labelName_Cur.IntoRegistry(rkForUser, "labelName_Cur");
					this.ccName_New.IntoRegistry(rkForUser, "ccName_New");
					this.listboxViews.IntoRegistry(rkForUser, "listboxViews");
					this.btnRename.IntoRegistry(rkForUser, "btnRename");
				}
			}
			catch
			{
            }
			finally
			{
				if (rkForUser != null)
				{
					rkForUser.Close();
				}
			}
		}

		private void RestoreFromRegistry()
		{
			String strRegPath = Form_Main.strRegKey + strAddRegKey;
			RegistryKey rkForUser = null;
			try
			{
				rkForUser = Registry.CurrentUser.OpenSubKey(strRegPath);
				if (rkForUser != null)
				{
					String[] strMain;
					strMain = (String[])rkForUser.GetValue(nameGeneral);
					// Data is ignored unless it is exactly six strings starting with version 823;
					// the size is read from indexes 1 and 2, and the font from indexes 3 to 5.
					if ((strMain == null) || (strMain.Length != 6) || Convert.ToInt32(strMain[0]) != 823)
					{
						return;
					}
					this.ClientSize = Auxi_Convert.ToSize(strMain, 1);
					this.fntSelected = Auxi_Convert.ToFont(strMain, 3);
					this.info = Info_Resizable.FromRegistry(this, mover, rkForUser, "Info");
					this.labelName_Cur = Label_GR.FromRegistry(this, mover, rkForUser, "labelName_Cur");
					this.ccName_New = Control_FreeComment.FromRegistry(this, mover, rkForUser, "ccName_New", this.textboxNewName);
					this.listboxViews = ListBox_GR.FromRegistry(this, mover, rkForUser, "listboxViews");
					this.btnRename = Button_Text.FromRegistry(this, mover, rkForUser, "btnRename");

					// If any object fails to restore, bRestored stays false and OnLoad rebuilds
					// everything with DefaultView, even though the client size may already be
					// changed.
					if ((info == null) || (fntSelected == null) || (labelName_Cur == null) || (ccName_New == null) || (listboxViews == null) || (btnRename == null))
					{
						return;
					}
					this.bRestored = true;
				}
			}
			catch
			{
			}
			finally
			{
				if (rkForUser != null)
				{
					rkForUser.Close();
				}
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Disposes the designer container, which owns the context menus.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the text box and context menus and wires the form events; the graphical objects
		/// are created later, in OnLoad.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menuOnButton = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_Button = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
			this.textboxNewName = new System.Windows.Forms.TextBox();
			this.menuOnControl = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont_Control = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont_List = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnLabel = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_Label = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
			this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
			this.miBasis_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.miHorizontal_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOnButton.SuspendLayout();
			this.menuOnEmpty.SuspendLayout();
			this.menuOnControl.SuspendLayout();
			this.menuOnList.SuspendLayout();
			this.menuOnLabel.SuspendLayout();
			this.menuOnInfo.SuspendLayout();
			this.menuOnComment.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuOnButton
			// 
			this.menuOnButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miModify_Button});
			this.menuOnButton.Name = "menuOnCmnt";
			this.menuOnButton.ShowImageMargin = false;
			this.menuOnButton.Size = new System.Drawing.Size(125, 26);
			// 
			// miModify_Button
			// 
			this.miModify_Button.Name = "miModify_Button";
			this.miModify_Button.Size = new System.Drawing.Size(124, 22);
			this.miModify_Button.Text = "Modify...";
			this.miModify_Button.Click += new System.EventHandler(this.Click_miModify_Button);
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
			this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);
			// 
			// textboxNewName
			// 
			this.textboxNewName.ContextMenuStrip = this.menuOnControl;
			this.textboxNewName.Location = new System.Drawing.Point(298, 94);
			this.textboxNewName.MaximumSize = new System.Drawing.Size(600, 50);
			this.textboxNewName.MinimumSize = new System.Drawing.Size(60, 20);
			this.textboxNewName.Name = "textboxNewName";
			this.textboxNewName.Size = new System.Drawing.Size(171, 22);
			this.textboxNewName.TabIndex = 145;
			// 
			// menuOnControl
			// 
			this.menuOnControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miFont_Control});
			this.menuOnControl.Name = "menuOnList";
			this.menuOnControl.ShowImageMargin = false;
			this.menuOnControl.Size = new System.Drawing.Size(111, 26);
			// 
			// miFont_Control
			// 
			this.miFont_Control.Name = "miFont_Control";
			this.miFont_Control.Size = new System.Drawing.Size(110, 22);
			this.miFont_Control.Text = "Font...";
			this.miFont_Control.Click += new System.EventHandler(this.Click_miFont_Control);
			// 
			// menuOnList
			// 
			this.menuOnList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miFont_List});
			this.menuOnList.Name = "menuOnList";
			this.menuOnList.ShowImageMargin = false;
			this.menuOnList.Size = new System.Drawing.Size(111, 26);
			// 
			// miFont_List
			// 
			this.miFont_List.Name = "miFont_List";
			this.miFont_List.Size = new System.Drawing.Size(110, 22);
			this.miFont_List.Text = "Font...";
			this.miFont_List.Click += new System.EventHandler(this.Click_miFont_List);
			// 
			// menuOnLabel
			// 
			this.menuOnLabel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miModify_Label});
			this.menuOnLabel.Name = "menuOnLabel";
			this.menuOnLabel.ShowImageMargin = false;
			this.menuOnLabel.Size = new System.Drawing.Size(125, 26);
			// 
			// miModify_Label
			// 
			this.miModify_Label.Name = "miModify_Label";
			this.miModify_Label.Size = new System.Drawing.Size(124, 22);
			this.miModify_Label.Text = "Modify...";
			this.miModify_Label.Click += new System.EventHandler(this.Click_miModify_Label);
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
			this.miColor_Cmnt,
			this.miBasis_Cmnt,
			this.toolStripSeparator2,
			this.miHorizontal_Cmnt});
			this.menuOnComment.Name = "menuOnList";
			this.menuOnComment.ShowCheckMargin = true;
			this.menuOnComment.ShowImageMargin = false;
			this.menuOnComment.Size = new System.Drawing.Size(237, 120);
			this.menuOnComment.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnComment);
			// 
			// miFont_Cmnt
			// 
			this.miFont_Cmnt.Name = "miFont_Cmnt";
			this.miFont_Cmnt.Size = new System.Drawing.Size(236, 22);
			this.miFont_Cmnt.Text = "Font...";
			this.miFont_Cmnt.Click += new System.EventHandler(this.Click_miFont_Cmnt);
			// 
			// miColor_Cmnt
			// 
			this.miColor_Cmnt.Name = "miColor_Cmnt";
			this.miColor_Cmnt.Size = new System.Drawing.Size(236, 22);
			this.miColor_Cmnt.Text = "Color...";
			this.miColor_Cmnt.Click += new System.EventHandler(this.Click_miColor_Cmnt);
			// 
			// miBasis_Cmnt
			// 
			this.miBasis_Cmnt.Name = "miBasis_Cmnt";
			this.miBasis_Cmnt.Size = new System.Drawing.Size(236, 22);
			this.miBasis_Cmnt.Text = "Basis...";
			this.miBasis_Cmnt.Click += new System.EventHandler(this.Click_miBasis_Cmnt);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(233, 6);
			// 
			// miHorizontal_Cmnt
			// 
			this.miHorizontal_Cmnt.Name = "miHorizontal_Cmnt";
			this.miHorizontal_Cmnt.Size = new System.Drawing.Size(236, 22);
			this.miHorizontal_Cmnt.Text = "Horizontal comment...";
			this.miHorizontal_Cmnt.Click += new System.EventHandler(this.Click_miHorizontal_Cmnt);
			// 
			// Form_Functions_RenameView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(619, 471);
			this.Controls.Add(this.textboxNewName);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Functions_RenameView";
			this.ShowIcon = false;
			this.Text = "Rename view";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.menuOnButton.ResumeLayout(false);
			this.menuOnEmpty.ResumeLayout(false);
			this.menuOnControl.ResumeLayout(false);
			this.menuOnList.ResumeLayout(false);
			this.menuOnLabel.ResumeLayout(false);
			this.menuOnInfo.ResumeLayout(false);
			this.menuOnComment.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

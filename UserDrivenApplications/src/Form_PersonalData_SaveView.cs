/*
 * Runs a dialog where the user types or picks a name to save a view under, and reports that name,
 * its position in the name list and whether it replaces an existing one. On load, the list box,
 * Save button and text box with its comment are rebuilt from the registry or laid out afresh, then
 * registered with a Mover that lets the user drag them. Mouse down, move and up go through the
 * Mover: a short left click selects a name or presses Save, and a short right click picks a
 * context menu for whatever is under the cursor. Fonts, colours and layout changed through these
 * menus are written back to the registry on closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using MoveGraphLibrary;
using Microsoft.Win32;

namespace UserDrivenApplications
{
    public partial class Form_PersonalData_SaveView : Form
    {
        private const string strAddRegKey = "Form_PersonalData_SaveView";
        private const string nameSizes = "Sizes";

        /// <summary>
        /// Null when the caller passed no names; otherwise the caller's list itself, read both for
        /// clicked selections and for the name search on Save.
        /// </summary>
        private List<string> m_items;
        private Mover mover;
        private Point ptMouse_Down;
        /// <summary>
        /// Where the last button was released; context menus and the basis-point form are opened at
        /// this point.
        /// </summary>
        private Point ptMouse_Up;
        private Font fntSelected;
        private ListBox_GR listboxNames;
        private Button_Text btnSave;
        private Control_FreeComment ccNewName;
        /// <summary>
        /// The comment last pressed or right-clicked; the comment menu handlers act on it.
        /// </summary>
        private Comment_ToRectangle cmntPressed;
        private Rectangle rcTextBox_default;
        private bool bReplace;
        private int iNameOrder;
        private string strNew;
        /// <summary>
        /// Stays false until OnLoad finishes, so RenewMover skips Invalidate while the form is
        /// still being built.
        /// </summary>
        private bool bAfterInit;
        private bool bRestored;

        /// <summary>
        /// The first string of the saved value must equal this number, or the stored layout is
        /// ignored and the default view is used.
        /// </summary>
        private int m_version = 801;
        public Form_PersonalData_SaveView(List<string> names)
        {
            InitializeComponent();

            mover = new Mover(this);

            if (names != null && names.Count > 0)
            {
                m_items = names;
            }
            else
            {
                m_items = null;
            }
                // The designer bounds of the text box are kept so DefaultView can restore its size
                // each time it is rerun.
                rcTextBox_default = textboxNewName.Bounds;
            fntSelected = this.Font;
        }
        private void OnLoad(object sender, EventArgs e)
        {
            // If reading fails or any restored object is null, bRestored stays false and
            // DefaultView rebuilds every object, replacing any that were partly restored.
            RestoreFromRegistry();
            if (!bRestored)
            {
                DefaultView();
            }
            listboxNames.Items = m_items;

            RenewMover();

            bAfterInit = true;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            SaveIntoRegistry();
        }

        /// <summary>
        /// Creates the three elements anew at fixed positions: the text box sits right of the list
        /// box by twice the horizontal gap and 30 pixels below its top, and the button is
        /// right-aligned with the text box just below it.
        /// </summary>
        private void DefaultView()
        {
            if (fntSelected == null) {
                fntSelected = this.Font;
            }
            Spaces spaces = new Spaces(this, fntSelected);
            //listboxNames
            listboxNames = new ListBox_GR(this, mover,
                new RectangleF(spaces.FormSideSpace, 40, 240, 100), m_items, fntSelected, -1);

            listboxNames.SetComment(Side.E, SideAlignment.Center, 4, 
                "Used names", fntSelected, 0, ForeColor);
            listboxNames.Comment.Rotatable = false;

            textboxNewName.Bounds = rcTextBox_default;
            textboxNewName.Font = fntSelected;
            textboxNewName.Location = Point.Round(new PointF(listboxNames.Right + 2 * spaces.Hor_betweenFrames, listboxNames.Top + 30));
            ccNewName = new Control_FreeComment(this, mover, textboxNewName, Side.E, SideAlignment.Center, 2, "New name", fntSelected);
            ccNewName.Comment.Rotatable = false;

            btnSave = new Button_Text(this, mover, new RectangleF(300, 200, 100, 30), "Save", fntSelected);
            btnSave.Location = new PointF(textboxNewName.Right - btnSave.RectAround.Width, textboxNewName.Bottom + spaces.Ver_betweenFrames);

            // The client area is sized to hold the text box with its comment on the right, and the
            // lowest of the list box and the button plus the bottom margin.
            ClientSize = Size.Round(new SizeF(ccNewName.RectAround.Right + spaces.FormSideSpace,
                Math.Max(listboxNames.Bottom, btnSave.Bottom) + spaces.FormBtmSpace));

        }
        /// <summary>
        /// Must run after objects are created or resized, because the Mover holds the covers it had
        /// when they were registered.
        /// </summary>
        private void RenewMover()
        {
            mover.Clear();
            listboxNames.IntoMover(mover, 0);
            btnSave.IntoMover(mover, 0);
            ccNewName.IntoMover(mover, 0);
            if (bAfterInit) {
                this.Invalidate();
            }
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            listboxNames.Draw(g);
            btnSave.Draw(g);
            ccNewName.Draw(g);
        }
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;

            // Objects are tested in Mover order, so the first registered covering the point
            // receives the press.
            if (mover.Catch(e.Location, e.Button, true)) {
                GraphicalObject go = mover.CaughtSource;
                int node = mover.CaughtNode;

                if (go is ListBox_GR) {
                    listboxNames.Press(e.Location, e.Button, node);
                }
                else if (go is Button_Text) {
                    btnSave.Press(e.Location, e.Button, node);
                    this.Invalidate();
                }
                else if (go is Comment_ToRectangle) {
                    cmntPressed = go as Comment_ToRectangle;
                    cmntPressed.Press(e.Location, e.Button, node);
                }
                else if (go is Control_FreeComment) {
                    ccNewName.Press(e.Location, e.Button, node);
                }
            }
            // Clearing the menu here lets the next assignment in OnMouseUp raise
            // ContextMenuStripChanged even if the same menu is chosen again.
            ContextMenuStrip = null;
        }
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            // A distance of 3 pixels or less between press and release counts as a click; larger
            // distances are drags and only move the object.
            double dwn_up = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            int source, node;
            if (mover.Release(out source, out node))
            {
                GraphicalObject go = mover.ReleasedSource;
                if (e.Button == MouseButtons.Left) {
                    if (go is ListBox_GR) {
                        if (dwn_up <= 3 && node == ListBox_GR.Node_Body)
                        {
                            listboxNames.SelectByPoint(e.Location);
                            if (listboxNames.SelectedIndex >= 0) {
                                // The selected index of the list box is used directly as an index
                                // into m_items, so both must hold the same items in the same
                                // order.
                                textboxNewName.Text = m_items[listboxNames.SelectedIndex];
                            }
                            else
                                textboxNewName.Text = "";
                        }
                        this.Invalidate();
                        return;
                    }

                    if (go is Button_Text && btnSave.Enabled) {
                        if (dwn_up <= 3 && node == Button_GR.Node_Body) {
                            // Leading and trailing spaces are removed, so a name of only spaces is
                            // rejected as empty.
                            strNew = textboxNewName.Text.Trim();
                            ButtonSaveReleased();
                        }
                        btnSave.Pressed = false;
                        this.Invalidate();
                        return;
                    }
                }
                else if (e.Button == MouseButtons.Right && dwn_up <= 3) {
                    if (go is Comment_ToRectangle) {
                        cmntPressed = go as Comment_ToRectangle;
                        ContextMenuStrip = menuOnComment;
                        return;
                    }
                    else if (go is ListBox_GR)
                    {
                        ContextMenuStrip = menuOnListBox;
                        return;
                    }
                    else if (go is Button_Text)
                    {
                        ContextMenuStrip = menuOnButton;
                        return;
                    }
                    else if (go is Control_FreeComment)
                    {
                        ContextMenuStrip = menuOnControl;
                        return;
                    }
                }
            }
            else {
                // A short right click that caught nothing opens the form-wide menu.
                if (e.Button == MouseButtons.Right && dwn_up <= 3)
                    ContextMenuStrip = menuOnEmpty;
            }
        }
        /// <summary>
        /// Finds where the new name falls in m_items, which is taken to be sorted in ascending
        /// String.Compare order. The loop stops at the first larger item, so for items Alpha and
        /// Gamma and new name Beta it stops at 1; if no item is larger, NameOrder equals the count.
        /// On an exact match the user is asked: Yes gives Replace true with NameOrder at the match,
        /// No returns and keeps the dialog open. With no list, NameOrder keeps its earlier value
        /// and Replace is false.
        /// </summary>
        private void ButtonSaveReleased()
        {
            if (String.IsNullOrEmpty(strNew))
            {
                MessageBox.Show("Name is not defined", "Saving view",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (m_items != null)
            {
                bReplace = false;
                for (iNameOrder = 0; iNameOrder < m_items.Count; iNameOrder++) {
                    int res = String.Compare(strNew, m_items[iNameOrder]);
                    if (res < 0)
                        break;
                    else if (res == 0) {
                        if (System.Windows.Forms.DialogResult.Yes ==
                            MessageBox.Show("Such name already exists.\nDo you want to continue and save under this name?", "Saving view",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) {
                            bReplace = true;
                        }
                        else
                            return;
                        break;
                    }
                }
            }

            // Setting OK before closing is how the caller learns that NewName, NameOrder and
            // Replace hold a valid choice.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mover.Move(e.Location))
            {
                this.Invalidate();
            }
        }
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (this.ContextMenuStrip != null)
            {
                // Any tuning form still open for the button is closed before a menu appears.
                btnSave.CloseTuningForm();

                // The menu is shown at the release point converted to screen coordinates.
                this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
            }
        }
        private void ParamsChanged(object sender, EventArgs ea)
        {
            this.Invalidate();
        }

        public bool Replace
        {
            get { return bReplace; }
        }
        public string NewName
        {
            get { return strNew; }
        }
        public int NameOrder
        {
            get { return iNameOrder; }
        }
        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = cmntPressed.Font;

            if (fd.ShowDialog() == DialogResult.OK) {
                // A comment whose parent is the list box takes the font directly; any other
                // comment is taken as the one on the text box and is changed through its owner so
                // the pair stays aligned.
                if (cmntPressed.ParentID == listboxNames.ID) {
                    cmntPressed.Font = fd.Font;
                }
                else
                    ccNewName.CommentFont = fd.Font;
                // Font changes alter sizes, so covers are re-registered rather than just
                // repainted.
                RenewMover();
            }
        }
        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = cmntPressed.Color;

            if (cd.ShowDialog() == DialogResult.OK) {
                cmntPressed.Color = cd.Color;
                this.Invalidate();
            }
        }
        private void Click_miBasis_Cmnt(object sender, EventArgs e)
        {
            // The selection form is opened at the click point and starts from the comment's
            // current basis.
            Form_BasisPointSelection sForm = new Form_BasisPointSelection(this.PointToScreen(ptMouse_Up), cmntPressed.TextBasis);
            if (sForm.ShowDialog() == DialogResult.OK) {
                cmntPressed.TextBasis = sForm.SelectedBasis;
            }
        }

        private void Click_miFont_ListBox(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = listboxNames.Font;

            if (fd.ShowDialog() == DialogResult.OK) {
                listboxNames.Font = fd.Font;
                this.Invalidate();
            }
        }

        private void Click_miModify_Button(object sender, EventArgs e)
        {
            // The tuning form opens near the lower right corner of the button; ParamsChanged
            // repaints as its settings change.
            Point pt = Point.Round(new PointF(btnSave.Right - 4, btnSave.Bottom - 3));
            btnSave.Modify(new EventHandler(ParamsChanged), this.PointToScreen(pt));
        }

        private void Click_miFont_Control(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();

            // The dialog starts from the text box font, but the chosen font is given to the whole
            // control-and-comment pair.
            fd.Font = ccNewName.ControlFont;

            if (fd.ShowDialog() == DialogResult.OK) {
                ccNewName.Font = fd.Font;
                RenewMover();
            }
        }

        /// <summary>
        /// The chosen font becomes the shared font for all three elements and is also what
        /// SaveIntoRegistry stores and DefaultView uses.
        /// </summary>
        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();

            fd.Font = fntSelected;

            if (fd.ShowDialog() == DialogResult.OK) {
                listboxNames.Font = fntSelected = fd.Font;
                ccNewName.Font = fntSelected;
                btnSave.Font = fntSelected;

                RenewMover();
            }
        }

        /// <summary>
        /// DefaultView creates new objects, so the Mover must be refilled with them.
        /// </summary>
        private void Click_miDefaultView(object sender, EventArgs e)
        {
            DefaultView();
            RenewMover();
        }

        private void SaveIntoRegistry()
        {
            // The form's key is a subkey name built by appending to the main form's registry key
            // string.
            string key = Form_Main.strRegKey + strAddRegKey;
            RegistryKey rk = null;

            try {
                rk = Registry.CurrentUser.CreateSubKey(key);
                if (rk != null) {
                    // Stored as six strings: version, client width, client height, font name, font
                    // size in points and font style as an integer; RestoreFromRegistry expects
                    // exactly this count and order.
                    rk.SetValue(nameSizes, new string[] { m_version.ToString(),
                        ClientSize.Width.ToString(), ClientSize.Height.ToString(),
                        fntSelected.Name.ToString(),
                        fntSelected.SizeInPoints.ToString(),
                        ((int)fntSelected.Style).ToString()
                    }, RegistryValueKind.MultiString);
                    listboxNames.IntoRegistry(rk, "listboxNames");
                    ccNewName.IntoRegistry(rk, "ccNewName");
                    btnSave.IntoRegistry(rk, "btnSave");
                }
            }
            catch { }
            finally {
                if (rk != null)
                    rk.Close();
            }
        }
        private void RestoreFromRegistry()
        {
            string key = Form_Main.strRegKey + strAddRegKey;
            RegistryKey rk = null;

            try {
                rk = Registry.CurrentUser.OpenSubKey(key);
                if (rk != null) {
                    string[] sa = (string[])rk.GetValue(nameSizes);
                    // A value of another length or version is skipped, leaving bRestored false.
                    if (sa != null && sa.Length == 6 && Convert.ToInt32(sa[0]) == m_version) {
                        ClientSize = Auxi_Convert.ToSize(sa, 1);
                        fntSelected = Auxi_Convert.ToFont(sa, 3);
                        listboxNames = ListBox_GR.FromRegistry(this, mover, rk, "listboxNames");
                        ccNewName = Control_FreeComment.FromRegistry(this, mover, rk, "ccNewName", textboxNewName);
                        btnSave = Button_Text.FromRegistry(this, mover, rk, "btnSave");

                        // Returning here leaves bRestored false even though some fields were
                        // already replaced; OnLoad then calls DefaultView, which recreates them.
                        if (fntSelected == null || listboxNames == null || ccNewName == null || btnSave == null)
                            return;
                        bRestored = true;
                    }
                }
            }
            catch { }
            finally {
                if (rk != null)
                    rk.Close();
            }
        }
    }
}

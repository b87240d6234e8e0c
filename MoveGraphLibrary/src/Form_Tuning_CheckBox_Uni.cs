/*
 * Implements a tuning dialog for a CheckBox_Uni: the user drags a mark around a square to choose
 * the side and alignment of the text, picks text alignment and spacing from lists, and changes
 * font and color through buttons. Every visible element is a graphical object drawn in OnPaint and
 * registered in a Mover, which catches, moves and releases it on mouse events. Each edit is
 * written straight into the source object and announced through the Changed event. Element layout
 * and the common font are saved under the current user's registry on closing and restored on
 * loading, falling back to DefaultView. InitParams must be called before the form loads, because
 * OnLoad reads the source object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

namespace MoveGraphLibrary
{
    public class Form_Tuning_CheckBox_Uni : Form
    {
        /// <summary>
        /// Appended to the path returned by Auxi_DLL_Internal.PathDefinedByExecutable to form the
        /// registry subkey used by SaveIntoRegistry and RestoreFromRegistry.
        /// </summary>
        const string strAddRegKey = "Form_Tuning_CheckBox_Uni";

        /// <summary>
        /// Written as the first entry of the main registry value; RestoreFromRegistry ignores saved
        /// data whose first entry differs, so changing this number discards every saved layout.
        /// </summary>
        static int g_version = 823;
        /// <summary>
        /// Name of the six-entry multi-string registry value holding version, client width and
        /// height, and font name, size and style.
        /// </summary>
        const string nameMain = "MainParams";

        /// <summary>
        /// Screen point passed to Auxi_Common.FormPosition in OnLoad to place the form.
        /// </summary>
        Point ptMouseInit;

        /// <summary>
        /// Side of the logo button in pixels; the logo sits in the bottom-left corner with a
        /// 1-pixel margin and is repositioned on every client size change.
        /// </summary>
        float fLogoSide = 20.0F;
        string txtInfo = "To set the relative position of square\nand text, move the square along the track\nand release it at the needed place.\nMenu can be called on some elements\nand at empty places.";
        /// <summary>
        /// Width and height of the color and font buttons.
        /// </summary>
        int nBtnSize = 30; 

        /// <summary>
        /// Raised by UpdateSourceForm after every edit written into the source check box, so the
        /// owner can react.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// The object being tuned; edits go directly into its properties, and its TuningForm points
        /// back here while the form is open.
        /// </summary>
        CheckBox_Uni m_chbox_src;

        /// <summary>
        /// Holds every element in catch order; RenewMover rebuilds its list whenever elements are
        /// recreated.
        /// </summary>
        Mover mover;

        /// <summary>
        /// The distance between these two points decides whether a release counts as a click (3
        /// pixels or less); menus appear at the press point, and Modify windows open at the release
        /// point.
        /// </summary>
        Point ptMouse_Down, ptMouse_Up;

        /// <summary>
        /// Common font for the info, list box, combo box and side-and-alignment element; saved to
        /// and restored from the registry.
        /// </summary>
        Font fntSelected;

        /// <summary>
        /// Button caught at mouse down; OnMouseUp checks its Enabled state and clears its Pressed
        /// flag.
        /// </summary>
        Button_GR btnPressed;
        Button_Drawing btnLogo, btnFont, btnColor;
        SideAndAlignment saa; // Side and Alignment
        ListBox_GR listboxAlignment;
        ComboBox_DDList comboDist;
        /// <summary>
        /// Comment caught at the last mouse down; all handlers of menuOnComment act on it.
        /// </summary>
        Comment_ToRectangle cmntPressed;
        /// <summary>
        /// Items of the spacing combo box; index i stands for a space of i + 1, so the range is 1
        /// to 8.
        /// </summary>
        String[] strSpaces;
        Info_Resizable info;

        /// <summary>
        /// Set only when every element was rebuilt from the registry; otherwise OnLoad calls
        /// DefaultView.
        /// </summary>
        bool bRestored;
        /// <summary>
        /// Stays false until OnLoad finishes, so OnClientSizeChanged does not touch btnLogo while
        /// DefaultView or the registry restore sets ClientSize before the logo exists.
        /// </summary>
        bool bAfterInit;

        private IContainer components;

        #region Context menus
        private ContextMenuStrip menuOnCombo;
        private ToolStripMenuItem miModify_Combo;
        private ContextMenuStrip menuOnComment;
        private ToolStripMenuItem miFont_Cmnt;
        private ToolStripMenuItem miColor_Cmnt;
        private ToolStripMenuItem miBasis;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem miHorizontal_Cmnt;
        private ContextMenuStrip menuOnTextInsideRectangle;
        private ToolStripMenuItem miFont_InnerText;
        private ToolStripMenuItem miColor_InnerText;
        private ContextMenuStrip menuOnInfo;
        private ToolStripMenuItem miModify_Info;
        private ContextMenuStrip menuOnEmpty;
        private ToolStripMenuItem miFont;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miDefaultView;
        private ContextMenuStrip menuOnListBox;
        private ToolStripMenuItem miFont_ListBox;
        #endregion

        /// <summary>
        /// Only stores the screen point and prepares shared objects; the elements themselves are
        /// built in OnLoad, after InitParams has supplied the source.
        /// </summary>
        public Form_Tuning_CheckBox_Uni(Point ptMouseScreen)
        {
            InitializeComponent();

            ptMouseInit = ptMouseScreen;

            // The mover must exist before any element is created, since every constructor and
            // FromRegistry call receives it.
            mover = new Mover(this);
            fntSelected = this.Font;
            strSpaces = new String[] {" 1", " 2", " 3", " 4", " 5", " 6", " 7", " 8"}; 
        }

        /// <summary>
        /// Links both ways: the source learns its tuning form, and OnFormClosing clears that link
        /// again.
        /// </summary>
        public void InitParams(CheckBox_Uni chbox_src)
        {
            m_chbox_src = chbox_src;

            m_chbox_src.TuningForm = this; 
        }

        /// <summary>
        /// Order matters: restoring or DefaultView creates the elements, UpdateFormView adds the
        /// logo and copies current values from the source, RenewMover registers everything, and
        /// only then is bAfterInit set.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            RestoreFromRegistry();
            if (bRestored == false)
            {
                DefaultView();
            }

            UpdateFormView();

            RenewMover();

            bAfterInit = true;

            // #Properly Set form position
            Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
        }

        /// <summary>
        /// Child tuning windows are closed and the source link dropped before the layout is saved.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            CloseTuningForms();

            m_chbox_src.TuningForm = null;

            SaveIntoRegistry();
        }

        /// <summary>
        /// The logo is rebuilt here every time because it is not saved to the registry and
        /// DefaultView does not create it.
        /// </summary>
        void UpdateFormView()
        {
            btnLogo = new Button_Drawing(this, mover, new RectangleF(1.0F, ClientSize.Height - (fLogoSide + 1.0F), fLogoSide, fLogoSide), new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;

            saa.Space = m_chbox_src.Space;
            // The mark position packs side and alignment into one number: 3 * side + alignment, so
            // side 1 with alignment 2 gives mark 5; OnMouseUp decodes it with / 3 and % 3.
            saa.MarkPosition = 3 * (int)m_chbox_src.CheckSide + (int)m_chbox_src.PartsAlignment;
            listboxAlignment.SelectedIndex = Convert.ToInt32(m_chbox_src.TextAlignment);
            // Text alignment matters only for multi-line text, so the list box is enabled only
            // when a line break appears after the first character.
            listboxAlignment.Enabled = m_chbox_src.Text.IndexOf('\n') > 0;
            // Space 3 selects index 2, the item " 3".
            comboDist.SelectedIndex = Convert.ToInt32(m_chbox_src.Space) - 1;
        }

        /// <summary>
        /// Keeps the logo pinned to the bottom-left corner as the client area changes.
        /// </summary>
        private void OnClientSizeChanged(object sender, EventArgs e)
        {
            if (bAfterInit == true)
            {
                btnLogo.Location = new PointF(1.0F, ClientSize.Height - (fLogoSide + 1.0F));
                Invalidate(); 
            }
        }

        /// <summary>
        /// Rebuilds all elements except the logo at default positions: buttons on top, the
        /// side-and-alignment element 40 pixels below the font button, list box and combo box 40
        /// pixels to its right, the info block below the lower of them, and finally sizes the
        /// client area to fit.
        /// </summary>
        void DefaultView()
        {            
            // Covers a registry restore that failed to read the font, which leaves fntSelected
            // null.
            if (fntSelected == null)
            {
                fntSelected = this.Font; 
            }

            Spaces spac = new Spaces(this, fntSelected);
            float yBtn = spac.FormTopSpace;
            
            btnColor = new Button_Drawing(this, mover, new RectangleF(spac.FormSideSpace, yBtn, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnColor.Resizing = Resizing.None;

            btnFont = new Button_Drawing(this, mover, new RectangleF(btnColor.Right + spac.Hor_betweenFrames, yBtn, nBtnSize, nBtnSize), new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
            btnFont.Resizing = Resizing.None; 
                
            // The element shows the square's side, which is the side opposite the text in the
            // source.
            saa = new SideAndAlignment(this, mover, new PointF(btnFont.Left, btnFont.Bottom + 40.0F), m_chbox_src.Space, "Text", fntSelected, this.ForeColor, Auxi_Common.OppositeSide( m_chbox_src.TextSide), m_chbox_src.PartsAlignment, MarkType.Square);

            float xLeft = saa.RectAround.Right + 40.0F;
            listboxAlignment = new ListBox_GR(this, mover, new RectangleF(xLeft, yBtn, 80.0F, 70.0F), 
                new string[] { "Near", "Center", "Far" }, fntSelected, -1);
            listboxAlignment.MaximumHeightLimit = ListMaxHeight.Optimal;
            listboxAlignment.OptimalHeight();
            listboxAlignment.SetComment(Side.E, SideAlignment.Center, "Text\nalignment", fntSelected); 

            // The initial selection index 2 is overwritten from the source by UpdateFormView.
            comboDist = new ComboBox_DDList(this, mover, new RectangleF(xLeft, listboxAlignment.Bottom + spac.Ver_betweenFrames, 60.0F, 100.0F), true, strSpaces, fntSelected, 2);
            comboDist.OptimalHeight(); 
            comboDist.SetComment(Side.E, SideAlignment.Center, 4.0F, "Space between\nsquare and text", fntSelected, 0.0, this.ForeColor);
            comboDist.DroppedDown = false; 
                        
            info = new Info_Resizable(this, mover, new PointF(40.0F, Math.Max(saa.RectAround.Bottom, comboDist.RectAround.Bottom) + spac.Ver_betweenFrames), txtInfo, fntSelected, Color.LightCyan);

            // Width reaches the rightmost of the info, combo and list box frames plus the side
            // margin; height ends below the info block plus the bottom margin.
            ClientSize = Size.Round(new SizeF(
                Math.Max(Math.Max(info.Right, comboDist.RectAround.Right), listboxAlignment.RectAround.Right) + spac.FormSideSpace,
                info.Bottom + spac.FormBtmSpace)); 
        }

        /// <summary>
        /// Every element goes in at position 0, so the final order inside the mover is the reverse
        /// of the order written here.
        /// </summary>
        void RenewMover()
        {
            mover.Clear();

            btnLogo.IntoMover(mover, 0);
            mover.Insert(0, info);
            saa.IntoMover(mover, 0);
            listboxAlignment.IntoMover(mover, 0);
            comboDist.IntoMover(mover, 0);
            btnFont.IntoMover(mover, 0);
            btnColor.IntoMover(mover, 0);

            // Skipped during OnLoad, where painting happens anyway once the form is shown.
            if (bAfterInit == true) { Invalidate(); }
        }

        /// <summary>
        /// Later calls paint over earlier ones where elements overlap.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            btnLogo.Draw(g);
            info.Draw(g);
            saa.Draw(g);
            listboxAlignment.Draw(g); 
            comboDist.Draw(g);
            btnFont.Draw(g);
            btnColor.Draw(g);
        }

        /// <summary>
        /// Dispatches the press to the caught element by its type; Button_GR is tested first, and
        /// the caught button and comment are remembered for OnMouseUp and the comment menu.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;

            if (mover.Catch(e.Location, e.Button) == true)
            {
                GraphicalObject source = mover.CaughtSource;
                int nDetail = mover.CaughtNode;

                if (source is Button_GR)
                {
                    btnPressed = source as Button_GR;
                    btnPressed.Press(e.Location, e.Button, nDetail);
                    Invalidate(); 
                }
                else if (source is ComboBox_DDList)
                {
                    comboDist.Press(e.Location, e.Button, nDetail);
                    Invalidate();
                }
                else if (source is ListBox_GR)
                {
                    listboxAlignment.Press(e.Location, e.Button, nDetail); 
                }
                else if (source is MarkOnTrack)
                {
                    (source as MarkOnTrack).Press(e.Location, e.Button, nDetail);
                }
                else if (source is SideAndAlignment)
                {
                    saa.Press(e.Location, e.Button, nDetail);
                }
                else if (source is Comment_ToRectangle)
                {
                    cmntPressed = source as Comment_ToRectangle;
                    cmntPressed.Press(e.Location, e.Button, nDetail); 
                }
                else if (source is Info_Resizable)
                {
                    info.Press(e.Location, e.Button, nDetail);
                }
            }
            // Clearing the menu here ensures that assigning a menu in OnMouseUp always changes the
            // property and fires OnContextMenuChanged, even if the same menu was used last time.
            ContextMenuStrip = null;
        }

        /// <summary>
        /// Acts on the released element: left button applies edits or button actions, a right click
        /// on an element or on empty space selects the context menu to show.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            double mousePath = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            int nSource;
            int nDetail;

            if (mover.Release(out nSource, out nDetail) == true)
            {
                GraphicalObject releaseSource = mover.ReleasedSource;
                long nID = releaseSource.ID; 

                if (e.Button == MouseButtons.Left)
                {
                    if (releaseSource is Button_GR && btnPressed.Enabled == true)
                    {
                        // A button action runs only on a click on its body; a longer drag merely
                        // moves the button.
                        if (nDetail == Button_GR.Node_Body && mousePath <= 3.0)
                        {
                            if (nID == btnFont.ID)
                            {
                                ChangeFont();
                            }
                            else if (nID == btnColor.ID)
                            {
                                ChangeColor();
                            }
                            else if (nID == btnLogo.ID)
                            {
                                ShowAboutLibrary(); 
                            }
                        }
                        // The button is released and the mover rebuilt whatever happened,
                        // including after a modal dialog.
                        btnPressed.Pressed = false;
                        RenewMover(); 
                    }
                    else if (releaseSource is ComboBox_DDList && comboDist.Enabled == true)
                    {
                        if (nDetail == ComboBox_DDList.Node_Arrow)
                        {
                            comboDist.ArrowPressed = false;
                            Invalidate(); 
                        }
                        else if (nDetail == ComboBox_DDList.Node_List && mousePath <= 3.0)
                        {                            
                            comboDist.SelectByPoint(e.Location);
                            if (comboDist.AutoHideOnClickSelect == true)
                            {
                                comboDist.DroppedDown = false; 
                            }

                            // Index to space: selecting " 4" at index 3 gives a space of 4, shown
                            // in the mark element and written to the source.
                            int nSpace = comboDist.SelectedIndex + 1;
                            saa.Space = nSpace;
                            Invalidate();

                            m_chbox_src.Space = nSpace;
                            UpdateSourceForm(); 
                        }
                    }
                    else if (releaseSource is ListBox_GR)
                    {
                        if (mousePath <= 3.0 && listboxAlignment.Enabled && nDetail == ListBox_GR.Node_Body)
                        {
                            listboxAlignment.SelectByPoint(e.Location);

                            // Indices 0, 1 and 2 map directly to StringAlignment Near, Center and
                            // Far.
                            if (0 <= listboxAlignment.SelectedIndex && listboxAlignment.SelectedIndex <= 2)
                            {
                                m_chbox_src.TextAlignment = (StringAlignment)listboxAlignment.SelectedIndex;
                                UpdateSourceForm(); 
                            }
                        }
                        Invalidate(); 
                    }
                    else if (releaseSource is MarkOnTrack)
                    {
                        // Snaps the dropped mark to a valid place before its position is read.
                        saa.AdjustMarkPosition();

                        int nMark = saa.MarkPosition;
                        // Decoding example: mark 7 gives side (Side)2 and alignment
                        // (SideAlignment)1; the text goes to the side opposite the square.
                        m_chbox_src.SetTextPosition(Auxi_Common.OppositeSide((Side)(nMark / 3)), (SideAlignment)(nMark % 3));
                        UpdateSourceForm(); 

                        Invalidate(); 
                    }
                }
                else if (e.Button == MouseButtons.Right && mousePath <= 3.0)
                {
                    if (releaseSource is ComboBox_DDList)
                    {
                        ContextMenuStrip = menuOnCombo;
                    }
                    else if (releaseSource is Comment_ToRectangle)
                    {
                        ContextMenuStrip = menuOnComment; 
                    }
                    else if (releaseSource is SideAndAlignment && nDetail == SideAndAlignment.Node_Text)
                    {
                        ContextMenuStrip = menuOnTextInsideRectangle;
                    }
                    else if (releaseSource is Info_Resizable)
                    {
                        ContextMenuStrip = menuOnInfo;
                    }
                }
            }
            else if (e.Button == MouseButtons.Right && mousePath <= 3.0)
            {
                // Mover.Release returned false, so the right click landed on empty space.
                ContextMenuStrip = menuOnEmpty;
            }
        }

        /// <summary>
        /// Raises Changed only when someone has subscribed.
        /// </summary>
        private void UpdateSourceForm()
        {
            if (Changed != null)
            {
                Changed(this, new EventArgs()); 
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Repaints only when the mover reports that a caught element moved.
            if (mover.Move(e.Location))
            {
                Invalidate(); 
            }            
        }

        /// <summary>
        /// Setting ContextMenuStrip in OnMouseUp is what triggers this handler; child tuning
        /// windows are closed first, and the menu opens at the press point converted to screen
        /// coordinates.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (ContextMenuStrip != null)
            {
                CloseTuningForms();

                ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
            }
        }

        /// <summary>
        /// The info block and combo box are the elements that open their own tuning windows through
        /// Modify.
        /// </summary>
        void CloseTuningForms()
        {
            info.CloseTuningForm();
            comboDist.CloseTuningForm(); 
        }

        // Changes
        private void ParamsChanged(object sender, EventArgs ea)
        {
            // Passed to the Modify windows of the info block and combo box, so each change made
            // there repaints this form.
            Invalidate(); 
        }

        // ChangeFont
        private void ChangeFont()
        {
            // The dialog starts from the source's font; only OK writes the new font back and
            // raises Changed.
            FontDialog dialog_font = new FontDialog();
            dialog_font.Font = m_chbox_src.Font;

            if (dialog_font.ShowDialog() == DialogResult.OK)
            {
                m_chbox_src.Font = dialog_font.Font;
                UpdateSourceForm(); 
            }
        }

        // ChangeColor
        private void ChangeColor()
        {
            // Same pattern as ChangeFont, for the source's color.
            ColorDialog dialog_col = new ColorDialog();
            dialog_col.Color = m_chbox_src.Color;

            if (dialog_col.ShowDialog() == DialogResult.OK)
            {
                m_chbox_src.Color = dialog_col.Color;
                UpdateSourceForm(); 
            }
        }

        void ShowAboutLibrary()
        {
            // The About dialog gets the screen point at the middle of the logo button.
            Form_AboutLibrary dialog = new Form_AboutLibrary(PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
            dialog.ShowDialog();
        }

        private void Click_miModify_Combo(object sender, EventArgs e)
        {
            // Opens the combo box's own tuning window at the release point of the right click.
            comboDist.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
        }

        private void Click_miFont_ListBox(object sender, EventArgs e)
        {
            // Changes only the list box's font, not fntSelected or the source.
            FontDialog dialog_font = new FontDialog();
            dialog_font.Font = listboxAlignment.Font;

            if (dialog_font.ShowDialog() == DialogResult.OK)
            {
                listboxAlignment.Font = dialog_font.Font; 
                Invalidate(); 
            }
        }

        private void Opening_menuOnComment(object sender, CancelEventArgs e)
        {
            // The check mark mirrors the current state of the comment caught at mouse down, looked
            // up by item name.
            ToolStripItemCollection itemsMenu = menuOnComment.Items;
            ((ToolStripMenuItem)itemsMenu["miHorizontal_Cmnt"]).Checked = cmntPressed.Horizontal; 
        }

        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog dialog_font = new FontDialog();
            // Acts on the comment caught at mouse down; menuOnComment is only shown after a right
            // click released on a comment.
            dialog_font.Font = cmntPressed.Font;

            if (dialog_font.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Font = dialog_font.Font;
                Invalidate();                 
            }
        }

        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog dialog_color = new ColorDialog();
            // Only OK changes the comment's color.
            dialog_color.Color = cmntPressed.Color;

            if (dialog_color.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Color = dialog_color.Color;
                Invalidate(); 
            }
        }

        private void Click_miAnchorPoint(object sender, EventArgs e)
        {
            // The basis dialog opens at the release point and starts from the comment's current
            // text basis.
            Form_BasisPointSelection frm = new Form_BasisPointSelection(PointToScreen(ptMouse_Up), cmntPressed.TextBasis);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.TextBasis = frm.SelectedBasis;
            }
        }

        private void Click_miHorizontal_Cmnt(object sender, EventArgs e)
        {
            // Forces the comment text horizontal, then repaints.
            cmntPressed.Horizontal = true;
            Invalidate(); 
        }

        private void Click_miFont_InnerText(object sender, EventArgs e)
        {
            FontDialog dialog_font = new FontDialog();
            // These two handlers restyle only the text inside the side-and-alignment element; the
            // source check box is unchanged.
            dialog_font.Font = saa.Font;

            if (dialog_font.ShowDialog() == DialogResult.OK)
            {
                saa.Font = dialog_font.Font;
                Invalidate(); 
            }
        }

        private void Click_miColor_InnerText(object sender, EventArgs e)
        {
            ColorDialog dialog_color = new ColorDialog();
            dialog_color.Color = saa.TextColor; 

            if (dialog_color.ShowDialog() == DialogResult.OK)
            {
                saa.TextColor = dialog_color.Color;
                Invalidate(); 
            }
        }

        private void Click_miModify_Info(object sender, EventArgs e)
        {
            // Opens the info block's own tuning window at the release point.
            info.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
        }

        // Font...
        private void Click_miFont(object sender, EventArgs e)
        {
            // The chosen font is applied to the four text-bearing elements but not to the buttons,
            // and it is saved with the layout.
            FontDialog dialog_font = new FontDialog();
            dialog_font.Font = fntSelected;
     
            if (dialog_font.ShowDialog() == DialogResult.OK)
            {
                fntSelected = dialog_font.Font;

                info.Font = fntSelected;
                listboxAlignment.Font = fntSelected;
                comboDist.Font = fntSelected;
                saa.Font = fntSelected; 
                Invalidate();
            }
        }

        private void Click_miDefaultView(object sender, EventArgs e)
        {
            // Discards all current positions and sizes; the rebuilt elements are then synced with
            // the source and registered again.
            DefaultView();

            UpdateFormView();
            RenewMover();
        }

        // Functions for working with the system register
        void SaveIntoRegistry()
        {
            // Stores six strings (version, width, height, font name, size in points, style as an
            // integer), then each element's own data under its own name; RestoreFromRegistry reads
            // the same names. Any exception is swallowed, and the key is always closed.
            string sKey = Auxi_DLL_Internal.PathDefinedByExecutable();
            sKey += strAddRegKey;

            RegistryKey regKey = null;
            try
            {
                regKey = Registry.CurrentUser.CreateSubKey(sKey);

                if (regKey != null)
                {
                    regKey.SetValue(nameMain, new string[] { 
                    g_version.ToString(),
                    ClientSize.Width.ToString(),
                    ClientSize.Height.ToString(),
                    fntSelected.Name,
                    fntSelected.SizeInPoints.ToString(),
                    ((int)fntSelected.Style).ToString() }, RegistryValueKind.MultiString);

                    info.IntoRegistry(regKey, "Info"); 
                    btnColor.IntoRegistry(regKey, "btnColor");
                    btnFont.IntoRegistry(regKey, "btnFont"); 
                    saa.IntoRegistry(regKey, "saa");
                    comboDist.IntoRegistry(regKey, "comboDist");
                    listboxAlignment.IntoRegistry(regKey, "listbox");
                }

            }
            catch { }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }
        }

        void RestoreFromRegistry()
        {
            // Reads the saved layout only when exactly six entries exist and the version matches;
            // a conversion error is caught, leaving bRestored false.
            string sKey = Auxi_DLL_Internal.PathDefinedByExecutable();
            sKey += strAddRegKey; 

            RegistryKey regKey = null; 
            try
            {
                regKey = Registry.CurrentUser.OpenSubKey(sKey);
                if (regKey != null)
                {
                    string[] sArr = (string[])regKey.GetValue(nameMain);
                    if (sArr != null && sArr.Length == 6 && Convert.ToInt32(sArr[0]) == g_version)
                    {
                        // ToSize reads entries 1 and 2, ToFont entries 3 to 5; bAfterInit is still
                        // false, so the resize handler does nothing here.
                        ClientSize = Auxi_Convert.ToSize(sArr, 1);
                        fntSelected = Auxi_Convert.ToFont(sArr, 3);
                        info = Info_Resizable.FromRegistry(this, mover, regKey, "Info");
                        btnColor = Button_Drawing.FromRegistry(this, mover, regKey, "btnColor", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                        btnFont = Button_Drawing.FromRegistry(this, mover, regKey, "btnFont", new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
                        saa = SideAndAlignment.FromRegistry(this, mover, regKey, "saa");
                        comboDist = ComboBox_DDList.FromRegistry(this, mover, regKey, "comboDist");
                        listboxAlignment = ListBox_GR.FromRegistry(this, mover, regKey, "listbox");

                        // If any element failed to load, bRestored stays false and OnLoad's
                        // DefaultView rebuilds every element, replacing partial results.
                        if (info == null || fntSelected == null || btnColor == null || btnFont == null || saa == null || comboDist == null || listboxAlignment == null)
                        {
                            return; 
                        }

                        bRestored = true; 
                    }
                }
            }
            catch { }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }
        }

        /// <summary>
        /// Disposes the container that owns the context menus.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates the context menus and attaches every form and menu event handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnCombo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Combo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miBasis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miHorizontal_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnTextInsideRectangle = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_InnerText = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_InnerText = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnListBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_ListBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCombo.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.menuOnTextInsideRectangle.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.menuOnListBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnCombo
            // 
            this.menuOnCombo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Combo});
            this.menuOnCombo.Name = "menuOnCmnt";
            this.menuOnCombo.ShowImageMargin = false;
            this.menuOnCombo.Size = new System.Drawing.Size(125, 26);
            // 
            // miModify_Combo
            // 
            this.miModify_Combo.Name = "miModify_Combo";
            this.miModify_Combo.Size = new System.Drawing.Size(124, 22);
            this.miModify_Combo.Text = "Modify...";
            this.miModify_Combo.Click += new System.EventHandler(this.Click_miModify_Combo);
            // 
            // menuOnComment
            // 
            this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_Cmnt,
            this.miColor_Cmnt,
            this.miBasis,
            this.toolStripSeparator4,
            this.miHorizontal_Cmnt});
            this.menuOnComment.Name = "menuOnCmnt";
            this.menuOnComment.ShowCheckMargin = true;
            this.menuOnComment.ShowImageMargin = false;
            this.menuOnComment.Size = new System.Drawing.Size(222, 98);
            this.menuOnComment.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnComment);
            // 
            // miFont_Cmnt
            // 
            this.miFont_Cmnt.Name = "miFont_Cmnt";
            this.miFont_Cmnt.Size = new System.Drawing.Size(221, 22);
            this.miFont_Cmnt.Text = "Font...";
            this.miFont_Cmnt.Click += new System.EventHandler(this.Click_miFont_Cmnt);
            // 
            // miColor_Cmnt
            // 
            this.miColor_Cmnt.Name = "miColor_Cmnt";
            this.miColor_Cmnt.Size = new System.Drawing.Size(221, 22);
            this.miColor_Cmnt.Text = "Color...";
            this.miColor_Cmnt.Click += new System.EventHandler(this.Click_miColor_Cmnt);
            // 
            // miBasis
            // 
            this.miBasis.Name = "miBasis";
            this.miBasis.Size = new System.Drawing.Size(221, 22);
            this.miBasis.Text = "Basis...";
            this.miBasis.Click += new System.EventHandler(this.Click_miAnchorPoint);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(218, 6);
            // 
            // miHorizontal_Cmnt
            // 
            this.miHorizontal_Cmnt.Name = "miHorizontal_Cmnt";
            this.miHorizontal_Cmnt.Size = new System.Drawing.Size(221, 22);
            this.miHorizontal_Cmnt.Text = "Horizontal comment";
            this.miHorizontal_Cmnt.Click += new System.EventHandler(this.Click_miHorizontal_Cmnt);
            // 
            // menuOnTextInsideRectangle
            // 
            this.menuOnTextInsideRectangle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_InnerText,
            this.miColor_InnerText});
            this.menuOnTextInsideRectangle.Name = "menuOnComment";
            this.menuOnTextInsideRectangle.ShowImageMargin = false;
            this.menuOnTextInsideRectangle.Size = new System.Drawing.Size(119, 48);
            // 
            // miFont_InnerText
            // 
            this.miFont_InnerText.Name = "miFont_InnerText";
            this.miFont_InnerText.Size = new System.Drawing.Size(118, 22);
            this.miFont_InnerText.Text = "Font ...";
            this.miFont_InnerText.Click += new System.EventHandler(this.Click_miFont_InnerText);
            // 
            // miColor_InnerText
            // 
            this.miColor_InnerText.Name = "miColor_InnerText";
            this.miColor_InnerText.Size = new System.Drawing.Size(118, 22);
            this.miColor_InnerText.Text = "Color ...";
            this.miColor_InnerText.Click += new System.EventHandler(this.Click_miColor_InnerText);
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
            // menuOnListBox
            // 
            this.menuOnListBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_ListBox});
            this.menuOnListBox.Name = "menuOnListBox";
            this.menuOnListBox.ShowImageMargin = false;
            this.menuOnListBox.Size = new System.Drawing.Size(128, 48);
            // 
            // miFont_ListBox
            // 
            this.miFont_ListBox.Name = "miFont_ListBox";
            this.miFont_ListBox.Size = new System.Drawing.Size(127, 22);
            this.miFont_ListBox.Text = "Font...";
            this.miFont_ListBox.Click += new System.EventHandler(this.Click_miFont_ListBox);
            // 
            // Form_Tuning_CheckBox_Uni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(591, 391);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_CheckBox_Uni";
            this.ShowIcon = false;
            this.Text = "CheckBox tuning";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnCombo.ResumeLayout(false);
            this.menuOnComment.ResumeLayout(false);
            this.menuOnTextInsideRectangle.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnListBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

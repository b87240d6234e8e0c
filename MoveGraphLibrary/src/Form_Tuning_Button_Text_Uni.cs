/*
 * Lets the user tune a Button_Text_Uni's font, text colour, background type and background colour,
 * with its controls drawn as graphical objects that are registered in a Mover and can be caught
 * and moved. InitParams must be called before the form loads, because OnLoad and
 * DefaultView_groupBack read the source button's BackType. OnLoad first tries to rebuild the
 * layout from the registry; if that fails it builds a default layout, and then it fills the Mover.
 * Mouse handlers send presses and clicks through the Mover, write each change directly into the
 * source button and raise Changed. On closing, the layout is saved back to the registry.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Security.Permissions;

namespace MoveGraphLibrary
{
    public partial class Form_Tuning_Button_Text_Uni : System.Windows.Forms.Form
    {
        #region Constructors and initializing

        /// <summary>
        /// The screen point is kept only so OnLoad can place the form near it. The Mover is created
        /// before anything that registers in it, and fntSelected and the title font get values here
        /// so that later layout code always has a font.
        /// </summary>
        public Form_Tuning_Button_Text_Uni(Point ptMouseScreen)
        {
            InitializeComponent();
            ptMouseInit = ptMouseScreen;
            mover = new Mover(this);
            fntSelected = this.Font;
            FontTitleDefault();
        }

        /// <summary>
        /// The back-link set on the source button is cleared again in OnFormClosing.
        /// </summary>
        public void InitParams(Button_Text_Uni btn_src)
        {
            btnSrc = btn_src;
            btnSrc.TuningForm = this;
        }

        #endregion

        #region Basic implementation

        /// <summary>
        /// The registry is tried first. If any part of the saved state is missing or invalid,
        /// bRestored stays false and DefaultView rebuilds every object.
        /// </summary>
        void OnLoad(object sender, System.EventArgs e)
        {
            RestoreFromRegistry();
            if (!bRestored)
            {
                // The logo button is created after this branch, so it exists in both the restored
                // and the default case.
                DefaultView();
            }
            //
            btnLogo = new Button_Drawing(this, mover,
                new RectangleF(1, this.ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide),
                new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
            // The logo sits 1 px from the left and bottom edges. For example, with a client height
            // of 591 and a side of 20, its top is 591 - 21 = 570.
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;
            //
            listboxBackType.SelectedIndex = Convert.ToInt32(btnSrc.BackType);
            // The list selection and this enabled state are taken from the source button even
            // after a restore, so the restored controls match the button's current BackType. A
            // colour can only be picked for the Unicolor type.
            btnClr_Back.Enabled = btnSrc.BackType == ButtonBackType.Unicolor;
            //
            RenewMover();
            // ready
            bAfterInit = true;
            // at its own place
            this.Location = Auxi_Common.FormPosition(this, ptMouseInit,
                SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
                SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
        }

        /// <summary>
        /// Open child tuning forms are closed before the back-link is cleared and the layout is
        /// saved.
        /// </summary>
        void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            CloseTuningForms();
            btnSrc.TuningForm = null;
            SaveIntoRegistry();
        }

        void OnClientSizeChanged(object sender, EventArgs e)
        {
            // Setting ClientSize in DefaultView or RestoreFromRegistry raises this event before
            // btnLogo exists. The flag skips those calls until OnLoad has finished.
            if (bAfterInit)
            {
                btnLogo.Location = new PointF(1,
                    this.ClientSize.Height - (fLogoSide + 1));
                this.Invalidate();
            }
        }

        #endregion

        #region View

        /// <summary>
        /// Side in pixels of the square logo button, used both to create it and to keep it at the
        /// bottom-left corner.
        /// </summary>
        float fLogoSide = 20;

        void FontTitleDefault()
        {
            // The title font is 10% larger than the selected font and italic. For example, a 10 pt
            // font gives an 11 pt title.
            fntTitleDefault = new Font(fntSelected.FontFamily,
                    fntSelected.SizeInPoints * 1.1f,
                    FontStyle.Italic);
        }

        /// <summary>
        /// Rebuilds all objects from scratch. groupText is built first so its title height is
        /// known, then it is moved down so the title fits under the top margin. groupBack goes to
        /// its right, aligned with groupText's frame top, and info goes below the lower of the two.
        /// The client area is then shrunk to wrap everything.
        /// </summary>
        void DefaultView()
        {
            // This guard matters after a failed restore, which can leave fntSelected null.
            if (fntSelected == null)
            {
                fntSelected = this.Font;
            }
            Spaces spaces = new Spaces(this, fntSelected);
            //
            float fLeft = spaces.FormSideSpace, fTop = 30;
            DefaultView_groupText(new PointF(fLeft, fTop));
            // The group is first built at y = 30 only to learn this title height. The next line
            // then sets its real position.
            float fProminence = groupText.TitleProminence;
            groupText.Location = new PointF(fLeft, spaces.FormTopSpace + fProminence);
            //
            DefaultView_groupBack(new PointF(groupText.Right + spaces.Hor_betweenFrames,
                groupText.FrameArea.Top));
            //
            info = new Info_Resizable(this, mover,
                new PointF(40, Math.Max(groupText.Bottom, groupBack.Bottom)
                + spaces.Ver_betweenFrames),
                txtInfo, fntSelected, Color.LightCyan);
            //
            this.ClientSize = Size.Round(new SizeF(Math.Max(info.Right, groupBack.Right)
                + spaces.FormSideSpace,
                info.Bottom + spaces.FormBtmSpace));
        }

        /// <summary>
        /// Two fixed-size buttons are placed side by side at ptLT. The group frame is then built
        /// around them through the ElemsArea callback, with 16 px on each of the four sides.
        /// </summary>
        void DefaultView_groupText(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, fntSelected);
            //
            // <1> buttons
            btnClr_Text = new Button_Drawing(this, mover,
                new RectangleF(ptLT.X, ptLT.Y, nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnClr_Text.Resizing = Resizing.None;
            btnFont = new Button_Drawing(this, mover,
                new RectangleF(btnClr_Text.Right + spaces.Hor_betweenFrames,
                    btnClr_Text.Top,
                    nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
            btnFont.Resizing = Resizing.None;
            // <2> group
            GroupGeneralParams GP = new GroupGeneralParams(this, new float[] { 16, 16, 16, 16 }, fntTitleDefault);
            groupText = new Group_ElasticFrame(this, mover, ptLT, GP, "Text",
                ElemsArea_groupText,
                DrawElems_groupText, SynchroMove_groupText, IntoMover_groupText);
        }

        /// <summary>
        /// The list is as wide as the longer of its two strings plus 8 px. It starts 30 px high and
        /// is then cut to its optimal height.
        /// </summary>
        void DefaultView_groupBack(PointF ptLT)
        {
            Spaces spaces = new Spaces(this, fntSelected);
            //
            int iSelLy;
            string[] aValues = new string[] { "Unicolored", "Gradient" };
            float fListW = Auxi_Geometry.Strings_MeasureLongest(this,
                aValues, fntSelected, out iSelLy).Width + 8;
            // The selected index is the integer value of BackType, and OnMouseUp casts the index
            // back to ButtonBackType. The order of the items in aValues must therefore match the
            // enum's values.
            listboxBackType = new ListBox_GR(this, mover,
                new RectangleF(ptLT.X + 10, ptLT.Y + 10, fListW, 30),
                aValues, fntSelected, (int)btnSrc.BackType);
            listboxBackType.MaximumHeightLimit = ListMaxHeight.Optimal;
            // This must come before the button is placed, because the button's top is taken from
            // the list.
            listboxBackType.OptimalHeight();
            // <1> button
            btnClr_Back = new Button_Drawing(this, mover,
                new RectangleF(listboxBackType.Right + 16,
                    listboxBackType.Top,
                    nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            //
            btnClr_Back.Enabled = btnSrc.BackType == ButtonBackType.Unicolor;
            // <2> group
            GroupGeneralParams GP = new GroupGeneralParams(this, new float[] { 16, 16, 16, 16 }, fntTitleDefault);
            // The group frame is derived from the union of the list and the colour button, which
            // is why both are created first.
            groupBack = new Group_ElasticFrame(this, mover, ptLT, GP, "Background",
                ElemsArea_groupBack,
                DrawElems_groupBack, SynchroMove_groupBack, IntoMover_groupBack);
        }

        #region group text

        /// <summary>
        /// The group calls this to learn the area its frame must enclose.
        /// </summary>
        RectangleF ElemsArea_groupText()
        {
            return RectangleF.Union(btnClr_Text.RectAround, btnFont.RectAround);
        }

        /// <summary>
        /// Called when the group moves, so its inner elements shift by the same offset.
        /// </summary>
        void SynchroMove_groupText(int dx, int dy)
        {
            btnClr_Text.Move(dx, dy);
            btnFont.Move(dx, dy);
        }

        void DrawElems_groupText(Graphics grfx)
        {
            btnClr_Text.Draw(grfx);
            btnFont.Draw(grfx);
        }

        /// <summary>
        /// The group is inserted first, then its elements at the same position iPos, the same
        /// pattern RenewMover uses with position 0.
        /// </summary>
        void IntoMover_groupText(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupText);
            //
            btnClr_Text.IntoMover(mv, iPos);
            btnFont.IntoMover(mv, iPos);
        }

        #endregion

        #region group back

        RectangleF ElemsArea_groupBack()
        {
            return RectangleF.Union(listboxBackType.RectAround, btnClr_Back.RectAround);
        }

        void SynchroMove_groupBack(int dx, int dy)
        {
            listboxBackType.Move(dx, dy);
            btnClr_Back.Move(dx, dy);
        }

        void DrawElems_groupBack(Graphics grfx)
        {
            listboxBackType.Draw(grfx);
            btnClr_Back.Draw(grfx);
        }

        /// <summary>
        /// The same insertion order as IntoMover_groupText, applied to the list and the colour
        /// button.
        /// </summary>
        void IntoMover_groupBack(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupBack);
            //
            listboxBackType.IntoMover(mv, iPos);
            btnClr_Back.IntoMover(mv, iPos);
        }

        #endregion

        /// <summary>
        /// The Mover is emptied and refilled each time objects are recreated or changed, so it
        /// never holds stale objects. Items go in at position 0 in this order: logo, info,
        /// groupText, groupBack. Repainting waits until loading has finished.
        /// </summary>
        void RenewMover()
        {
            mover.Clear();
            btnLogo.IntoMover(mover, 0);
            mover.Insert(0, info);
            groupText.IntoMover(mover, 0);
            groupBack.IntoMover(mover, 0);
            //
            if (bAfterInit)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Each group draws its own elements through the DrawElems callback it was given, so only
        /// four objects are drawn here.
        /// </summary>
        void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            //
            btnLogo.Draw(grfx);
            //
            info.Draw(grfx);
            //
            groupText.Draw(grfx);
            groupBack.Draw(grfx);
        }

        #endregion

        #region Mouse action

        /// <summary>
        /// The down point positions the context menu and the up point positions tuning forms. Their
        /// distance tells a click (3 px or less) from a drag.
        /// </summary>
        Point ptMouse_Down, ptMouse_Up;

        void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ptMouse_Down = e.Location;
            // Buttons and groups are remembered so that OnMouseUp and the menu commands know which
            // object was pressed.
            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject go = mover.CaughtSource;
                int iCaughtNode = mover.CaughtNode;
                if (go is Button_GR)
                {
                    btnPressed = go as Button_GR;
                    btnPressed.Press(e.Location, e.Button, iCaughtNode);
                    this.Invalidate();
                }
                else
                    if (go is ListBox_GR)
                    {
                        (go as ListBox_GR).Press(e.Location, e.Button, iCaughtNode);
                    }
                    else
                        //
                        if (go is Group_ElasticFrame)
                        {
                            groupPressed = go as Group_ElasticFrame;
                            groupPressed.Press(e.Location, e.Button, iCaughtNode);
                        }
                        else
                            if (go is Info_Resizable)
                            {
                                info.Press(e.Location, e.Button, iCaughtNode);
                            }
            }
            // Resetting to null means that assigning a menu in OnMouseUp always counts as a
            // change, so ContextMenuStripChanged fires even when the same menu is chosen twice in
            // a row.
            this.ContextMenuStrip = null;
        }

        void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            // For example, a press at (10,10) and release at (12,12) gives about 2.83, which
            // counts as a click, while a release at (14,10) gives 4, which counts as a drag.
            double distPtPt = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
            int iSrcNode, iSrcPart;
            if (mover.Release(out iSrcNode, out iSrcPart))
            {
                GraphicalObject go = mover.ReleasedSource;
                long lID = go.ID;
                if (e.Button == MouseButtons.Left)
                {
                    // btnPressed was set in OnMouseDown when a Button_GR was caught. A disabled
                    // button only falls through to the else branch.
                    if (go is Button_GR && btnPressed.Enabled)
                    {
                        // An action fires only for a release on the button's body within 3 px of
                        // the press. The button's ID picks the action.
                        if (iSrcPart == Button_GR.Node_Body && distPtPt <= 3)
                        {
                            if (lID == btnFont.ID)
                            {
                                ChangeFont();
                            }
                            else
                                if (lID == btnClr_Text.ID)
                                {
                                    ChangeTextColor();
                                }
                                else
                                    if (lID == btnClr_Back.ID)
                                    {
                                        ChangeBackColor();
                                    }
                                    else
                                        if (lID == btnLogo.ID)
                                        {
                                            ShowAboutLibrary();
                                        }
                        }
                        // The pressed state is cleared and the Mover rebuilt whether or not an
                        // action ran.
                        btnPressed.Pressed = false;
                        RenewMover();
                    }
                    else
                    {
                        //
                        if (go is ListBox_GR)
                        {
                            if (distPtPt <= 3 && listboxBackType.Enabled && iSrcPart == ListBox_GR.Node_Body)
                            {
                                // The selection is taken from the release point, then written to
                                // the source button. The colour button's enabled state follows the
                                // new type, and listeners are notified.
                                listboxBackType.SelectByPoint(e.Location);
                                int iSTate = listboxBackType.SelectedIndex;
                                btnSrc.BackType = (ButtonBackType)iSTate;
                                btnClr_Back.Enabled = btnSrc.BackType == ButtonBackType.Unicolor;
                                UpdateSourceForm();
                            }
                            this.Invalidate();
                        }
                    }
                }
                else
                    if (e.Button == MouseButtons.Right && distPtPt <= 3)
                    {
                        // A right click on a group or on info only assigns the menu.
                        // OnContextMenuChanged then shows it.
                        if (go is Group_ElasticFrame)
                        {
                            this.ContextMenuStrip = menuOnGroup;
                        }
                        else
                            if (go is Info_Resizable)
                            {
                                this.ContextMenuStrip = menuOnInfo;
                            }
                    }
            }
            else
                if (e.Button == MouseButtons.Right && distPtPt <= 3)
                {
                    // A right click that releases nothing gets the menu for empty places.
                    this.ContextMenuStrip = menuOnEmpty;
                }
        }

        /// <summary>
        /// Raises Changed with this form as sender, so the owner can redraw the source button.
        /// </summary>
        void UpdateSourceForm()
        {
            if (ae != null)
            {
                ae.Invoke(this, new EventArgs());
            }
        }

        void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The form repaints only when the Mover reports that something moved.
            if (mover.Move(e.Location))
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Groups recompute their frames after their contents or fonts change.
        /// </summary>
        void UpdateAllGroups()
        {
            groupText.Update();
            groupBack.Update();
        }

        void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (this.ContextMenuStrip != null)
            {
                // Open tuning forms are closed before the menu is shown at the press point.
                CloseTuningForms();
                this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
            }
        }

        void CloseTuningForms()
        {
            groupText.CloseTuningForm();
            groupBack.CloseTuningForm();
            info.CloseTuningForm();
        }

        /// <summary>
        /// Passed to the Modify calls of the groups and info, so that every change made in their
        /// tuning forms refits the frames and repaints.
        /// </summary>
        void ParamsChanged(object sender, EventArgs ea)
        {
            UpdateAllGroups();
            this.Invalidate();
        }

        /// <summary>
        /// The dialog starts from the button's current font. Only OK writes the font back and
        /// notifies listeners. ChangeTextColor and ChangeBackColor follow the same pattern.
        /// </summary>
        void ChangeFont()
        {
            FontDialog frmFont = new FontDialog();
            frmFont.Font = btnSrc.Font;
            if (frmFont.ShowDialog() == DialogResult.OK)
            {
                btnSrc.Font = frmFont.Font;
                UpdateSourceForm();
            }
        }

        void ChangeTextColor()
        {
            ColorDialog frmClrText = new ColorDialog();
            frmClrText.Color = btnSrc.TextColor;
            if (frmClrText.ShowDialog() == DialogResult.OK)
            {
                btnSrc.TextColor = frmClrText.Color;
                UpdateSourceForm();
            }
        }

        void ChangeBackColor()
        {
            ColorDialog frmClrBack = new ColorDialog();
            frmClrBack.Color = btnSrc.BackColor;
            if (frmClrBack.ShowDialog() == DialogResult.OK)
            {
                btnSrc.BackColor = frmClrBack.Color;
                UpdateSourceForm();
            }
        }

        /// <summary>
        /// The About form is centred on the logo's main area, converted to screen coordinates.
        /// </summary>
        void ShowAboutLibrary()
        {
            Form_AboutLibrary frmAbout = new Form_AboutLibrary(
                this.PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
            frmAbout.ShowDialog();
        }

        void Click_miModify_Group(object sender, EventArgs e)
        {
            groupPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// Any group other than groupText is treated as groupBack. The group is rebuilt at its
        /// current location, so the Mover must be refilled with the new objects.
        /// </summary>
        void Click_miDefaultView_Group(object sender, EventArgs e)
        {
            if (groupPressed.ID == groupText.ID)
            {
                DefaultView_groupText(groupPressed.Location);
            }
            else
            {
                DefaultView_groupBack(groupPressed.Location);
            }
            RenewMover();
        }

        void Click_miModify_Info(object sender, EventArgs e)
        {
            info.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// After a new font is chosen, the list is resized to its new optimal height before the
        /// groups are updated, so that groupBack's frame fits the resized list.
        /// </summary>
        void Click_miFont(object sender, EventArgs e)
        {
            FontDialog frmFont = new FontDialog();
            frmFont.Font = fntSelected;
            if (frmFont.ShowDialog() == DialogResult.OK)
            {
                fntSelected = frmFont.Font;
                FontTitleDefault();
                //
                groupText.TitleFont = fntSelected;
                //
                listboxBackType.Font = fntSelected;
                listboxBackType.MaximumHeightLimit = ListMaxHeight.Optimal;
                listboxBackType.OptimalHeight();
                //
                groupBack.TitleFont = fntSelected;
                //
                UpdateAllGroups();
                //
                info.Font = fntSelected;
                //
                RenewMover();
            }
        }

        /// <summary>
        /// DefaultView recreates every object except the logo, so the Mover is refilled.
        /// </summary>
        void Click_miDefaultView(object sender, EventArgs e)
        {
            DefaultView();
            RenewMover();
        }

        #endregion

        #region Serializing

        /// <summary>
        /// Appended to the path from Auxi_DLL_Internal.PathDefinedByExecutable to form the subkey
        /// under HKEY_CURRENT_USER.
        /// </summary>
        const string strAddRegKey = "Form_Tuning_Button_Text";
        const string nameMain = "MainParams";
        /// <summary>
        /// Written as the first of the six strings in the main value.
        /// </summary>
        private int m_version = 806;

        //
        void SaveIntoRegistry()
        {
            // The main value is a multi-string of six items: version, client width, client height,
            // font name, font size in points, and font style as an int. Each object then writes
            // its own values under its own name. Any exception is swallowed, and the key is closed
            // in finally.
            string regKeyPath = Auxi_DLL_Internal.PathDefinedByExecutable();
            regKeyPath += strAddRegKey;
            RegistryKey rkey = null;
            try
            {
                rkey = Registry.CurrentUser.CreateSubKey(regKeyPath);
                if (rkey != null)
                {
                    rkey.SetValue(nameMain, new string[]{ m_version.ToString(),
						this.ClientSize.Width.ToString(),
						this.ClientSize.Height.ToString(),
                        //
                        fntSelected.Name,
                        fntSelected.SizeInPoints.ToString(),
                        ((int)fntSelected.Style).ToString() },
                        RegistryValueKind.MultiString);
                    //
                    info.IntoRegistry(rkey, "Info");
                    //
                    // 1
                    btnClr_Text.IntoRegistry(rkey, "btnClr_Text");
                    btnFont.IntoRegistry(rkey, "btnFont");
                    groupText.IntoRegistry(rkey, "groupText");
                    //
                    // 2
                    listboxBackType.IntoRegistry(rkey, "listboxBackType");
                    btnClr_Back.IntoRegistry(rkey, "btnClr_Back");
                    groupBack.IntoRegistry(rkey, "groupBack");
                }
            }
            catch
            {
            }
            finally
            {
                if (rkey != null)
                {
                    rkey.Close();
                }
            }
        }

        void RestoreFromRegistry()
        {
            // Restores only when the main value has exactly six strings and the version 806. The
            // inner objects are read before the groups because the group callbacks use them. Each
            // early return leaves bRestored false so OnLoad falls back to DefaultView.
            string regKeyPath = Auxi_DLL_Internal.PathDefinedByExecutable();
            regKeyPath += strAddRegKey;
            RegistryKey rkey = null;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey(regKeyPath);
                if (rkey != null)
                {
                    string[] aProps = (string[])rkey.GetValue(nameMain);
                    if (aProps != null && aProps.Length == 6)
                    {
                        if (Convert.ToInt32(aProps[0]) == 806)
                        {
                            // Items 1 and 2 hold the size, and items 3 to 5 the font.
                            ClientSize = Auxi_Convert.ToSize(aProps, 1);
                            fntSelected = Auxi_Convert.ToFont(aProps, 3);
                            info = Info_Resizable.FromRegistry(this, mover, rkey, "Info");
                            // 1
                            btnClr_Text = Button_Drawing.FromRegistry(this, mover, rkey, "btnClr_Text",
                                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                            btnFont = Button_Drawing.FromRegistry(this, mover, rkey, "btnFont",
                                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
                            //
                            // 2
                            listboxBackType = ListBox_GR.FromRegistry(this, mover, rkey, "listboxBackType");
                            btnClr_Back = Button_Drawing.FromRegistry(this, mover, rkey, "btnClr_Back",
                                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                            // validity control
                            if (fntSelected == null ||
                                info == null ||
                                // 1
                                btnClr_Text == null || btnFont == null ||
                                // 2
                                listboxBackType == null || btnClr_Back == null)
                            {
                                return;
                            }
                            // Only runs once the font is known to be non-null, so the title font
                            // is derived from the restored font.
                            FontTitleDefault();
                            // 1
                            groupText = Group_ElasticFrame.FromRegistry(this, mover, rkey, "groupText",
                                ElemsArea_groupText,
                                DrawElems_groupText, SynchroMove_groupText, IntoMover_groupText);
                            // 2
                            groupBack = Group_ElasticFrame.FromRegistry(this, mover, rkey, "groupBack",
                                    ElemsArea_groupBack,
                                    DrawElems_groupBack, SynchroMove_groupBack, IntoMover_groupBack);
                            if (groupText == null || groupBack == null)
                            {
                                return;
                            }
                            // Set only when every object was restored.
                            bRestored = true;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (rkey != null)
                {
                    rkey.Close();
                }
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Side in pixels of every square button except the logo.
        /// </summary>
        private const int nBtnSize = 30;
        private const string txtInfo = "Menu can be called on this\ninformation and at empty places.";

        private Point ptMouseInit;

        /// <summary>
        /// Changed is backed by the ae field, which UpdateSourceForm invokes.
        /// </summary>
        public event System.EventHandler Changed
        {
            add { ae += value; }
            remove { ae -= value; }
        }
        EventHandler ae = null;

        /// <summary>
        /// The button being tuned. All changes are written straight into it.
        /// </summary>
        Button_Text_Uni btnSrc; // for source
        Mover mover;
        Button_GR btnPressed;

        /// <summary>
        /// The group caught by the last press, used by the group menu commands.
        /// </summary>
        Group_ElasticFrame groupPressed;
        ContextMenuStrip menuOnGroup;
        ToolStripMenuItem miModify_Group;
        ToolStripSeparator toolStripSeparator2;
        ToolStripMenuItem miDefaultView_Group;

        ContextMenuStrip menuOnInfo;
        ToolStripMenuItem miModify_Info;

        ContextMenuStrip menuOnEmpty;
        ToolStripMenuItem miFont;
        ToolStripSeparator toolStripSeparator1;
        ToolStripMenuItem miDefaultView;

        /// <summary>
        /// fntSelected is the form's working font. fntTitleDefault is derived from it by
        /// FontTitleDefault.
        /// </summary>
        Font fntSelected, fntTitleDefault;

        /// <summary>
        /// bRestored records a full restore from the registry. bAfterInit is set at the end of
        /// OnLoad and gates repaints and logo moves.
        /// </summary>
        bool bRestored, bAfterInit;

        #endregion

        #region Other

        Button_Drawing btnLogo;

        Group_ElasticFrame groupText;

        Button_Drawing btnFont, btnClr_Text;

        Group_ElasticFrame groupBack;
        ListBox_GR listboxBackType;
        Button_Drawing btnClr_Back;

        Info_Resizable info;
        #endregion
    }

}

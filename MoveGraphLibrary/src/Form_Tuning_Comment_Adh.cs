/*
 * Lets the user change a Comment_Adh's font, color and anchor point through a form made of movable
 * graphical objects: a color button, a font button, a 3×3 anchor grid with a caption, an info
 * panel and a logo button. Every object is registered in a Mover, and the mouse handlers pass
 * presses, drags and releases through it. A release that moved at most 3 pixels from the press
 * counts as a click. Layout and the form's own font are restored from the registry when a saved
 * record reads cleanly, otherwise DefaultView builds them, and they are saved back on closing.
 * InitParams must run before the form closes, because OnFormClosing dereferences the source
 * comment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    /// <summary> class for interactive tuning of Comment_Adh instance.
    /// At this, instance properties are not changed until OK
    /// </summary>
    public class Form_Tuning_Comment_Adh : Form {
        /// <summary>
        /// Appended to the executable-defined registry path, so saving and restoring address the
        /// same subkey.
        /// </summary>
        private const string strAddRegKey = "Form_Tuning_Comment_Adh";
        /// <summary>
        /// Name of the multi-string value holding the version, client size and form font.
        /// </summary>
        private const string nameMain = "MainParams";
		#region private fields
        /// <summary>
        /// Written as the first entry of the saved record; RestoreFromRegistry accepts a record
        /// only when that entry parses to 707.
        /// </summary>
        private int m_version = 707;
        /// <summary>
        /// Screen point given to the constructor; OnLoad uses it to place the form.
        /// </summary>
        private Point ptMouseInit;
        /// <summary> Event of changing the font or color of the source comment </summary>
        public event EventHandler Changed {
            // Handlers are kept in the private delegate m, which UpdateSourceForm invokes after an
            // accepted font or color dialog.
            add { m += value; }
            remove { m -= value; }
        }
        private EventHandler m;
        private Comment_Adh cmntSrc;
        private Mover mover;

        /// <summary>
        /// Recorded in OnMouseDown; its distance to ptMouse_Up separates clicks from drags, and the
        /// context menu opens here.
        /// </summary>
        private Point ptMouse_Down;
        private Point ptMouse_Up;

        private Button_Drawing btnLogo;
        private Button_Drawing btnClr;
        private Button_Drawing btnFont;
        private Rectangle_SizeRange_Commented rcAnchor;

        /// <summary>
        /// Font for the form's own texts (grid labels, grid caption, info panel), separate from the
        /// comment's font; it is saved to the registry.
        /// </summary>
        private Font fntSelected;
        private float fLogoSide = 20;
        private int nBtnSize = 30;

        /// <summary>
        /// Fills the highlighted cell of the anchor grid.
        /// </summary>
        private SolidBrush brushAnchor = new SolidBrush(Color.Lime);
        // Selected anchor as the index of the box in [0,8]
        private int iSel;

        /// <summary>
        /// TextBasis names in declaration order; Fill_rcAnchor labels cell k with entry k, so the
        /// enum needs at least nine names and cell k stands for enum value k.
        /// </summary>
        private string[] strMarkNames;

        /// <summary>
        /// Text placed in the info panel by DefaultView.
        /// </summary>
        private string txtInfo = "There is a menu at empty places";
        private Info_Resizable info;

        /// <summary>
        /// Set only when every restored piece is non-null; otherwise OnLoad builds the default
        /// layout.
        /// </summary>
        bool bRestored;
        /// <summary>
        /// Set at the end of OnLoad. ClientSize assignments during restore or DefaultView raise
        /// ClientSizeChanged before btnLogo exists, so this guard keeps OnClientSizeChanged from
        /// touching it.
        /// </summary>
        bool bAfterInit;

        #endregion//private fields

        public Form_Tuning_Comment_Adh(Point ptMouseScreen) {
            InitializeComponent();

            ptMouseInit = ptMouseScreen;
            mover = new Mover(this);
            fntSelected = this.Font;
            strMarkNames = Enum.GetNames(typeof(TextBasis));
        }
        /// <summary>
        /// Sets the comment's TuningForm back reference, which OnFormClosing clears. iSel takes the
        /// enum's integer value, so the highlighted cell matches the current basis.
        /// </summary>
        public void InitParams(Comment_Adh cmnt_src) {
            cmntSrc = cmnt_src;
            //
            cmntSrc.TuningForm = this;
            //
            iSel = (int)cmntSrc.TextBasis;
        }
        /// <summary>
        /// Restore or DefaultView must create the buttons, grid and info panel first. The logo
        /// comes afterwards because its position depends on the final ClientSize, and RenewMover
        /// needs all five objects.
        /// </summary>
        private void OnLoad(object sender, EventArgs e) {
            RestoreFromRegistry();
            if (!bRestored) {
                DefaultView();
            }
            //
            btnLogo = new Button_Drawing(
                this, mover,
                new RectangleF(1, this.ClientSize.Height - (fLogoSide + 1), fLogoSide, fLogoSide),
                new Delegate_DrawInRect(Auxi_Drawing.Draw_Logo));
            btnLogo.Resizing = Resizing.None;
            btnLogo.Movable = false;
            //
            RenewMover();
            //
            bAfterInit = true;
            //
            this.Location = Auxi_Common.FormPosition(
                this, this.ptMouseInit,
                SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
                SystemInformation.PrimaryMonitorSize.Height * 3 / 4,
                0
            );
        }

        /// <summary>
        /// Clears the back reference so the comment no longer points to a closed form, then saves
        /// the layout.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e) {
            cmntSrc.TuningForm = null;
            //
            SaveIntoRegistry();
        }

        /// <summary>
        /// Keeps the logo pinned to the bottom left: with a client height of 345 and fLogoSide 20,
        /// its top is at 324.
        /// </summary>
        private void OnClientSizeChanged(object sender, EventArgs e) {
            if (bAfterInit) {
                btnLogo.Location = new PointF(
                    1, ClientSize.Height - (fLogoSide + 1)
                );
                Invalidate();
            }
        }
        /// <summary>
        /// Creates new objects each time, replacing any earlier ones. btnFont goes under btnClr,
        /// the grid to their right, and the info panel below the lower of those. The client area is
        /// then sized to enclose them plus the form margins.
        /// </summary>
        private void DefaultView() {
            if (fntSelected == null) {
                fntSelected = this.Font;
            }
            //
            Spaces spcs = new Spaces(this, fntSelected);
            //
            float xIni = spcs.FormSideSpace;
            //
            btnClr = new Button_Drawing(
                this, mover,
                new RectangleF(xIni, spcs.FormTopSpace, nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
            btnFont = new Button_Drawing(
                this, mover,
                new RectangleF(
                    xIni, btnClr.Bottom + spcs.Ver_betweenFrames, nBtnSize, nBtnSize),
                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
            //
            btnClr.Resizing = Resizing.None;
            btnFont.Resizing = Resizing.None;
            //
            rcAnchor = new Rectangle_SizeRange_Commented(
                this, mover, new RectangleF(
                    btnClr.Right + 2 * spcs.Hor_betweenFrames,
                    (btnClr.Top + btnClr.Bottom) / 2,
                    180, 90), new RectRange(60, 400, 60, 400),
                    new Delegate_Draw(Fill_rcAnchor),
                Side.N, SideAlignment.Left, 2, "Anchor point",
                this.fntSelected, 0,
                this.ForeColor
            );
            //
            info = new Info_Resizable(
                this, mover,
                new PointF(
                    btnFont.Right,
                    Math.Max(btnFont.Bottom, rcAnchor.Bottom) + spcs.Ver_betweenFrames),
                txtInfo, fntSelected,
                Color.LightCyan
            );
            //
            ClientSize = Size.Round(new SizeF(
                Math.Max(info.Right, rcAnchor.Right) + spcs.FormSideSpace,
                info.Bottom + spcs.FormBtmSpace
            ));
        }
        /// <summary>
        /// Row is iSel / 3 and column is iSel % 3. For iSel 5 that is row 1, column 2; in a 180×90
        /// area the cells are 60×30, so the highlight starts 120 right of and 30 below the area's
        /// corner.
        /// </summary>
        private void Fill_rcAnchor(Graphics grfx) {
            int v = iSel / 3;
            int h = iSel % 3;
            //
            RectangleF rc = rcAnchor.MainElementArea;
            float fw = rc.Width / 3;
            float fh = rc.Height / 3;
            // Clears the whole area to the back color before highlighting, so the previous
            // selection disappears.
            grfx.FillRectangle(new SolidBrush(this.BackColor), rc);
            grfx.FillRectangle(
                brushAnchor,
                rc.Left + h * fw,
                rc.Top + v * fh,
                fw, fh
            );
            // Two horizontal and two vertical lines split the area into the 3×3 grid.
            grfx.DrawLine(Pens.DarkGray, rc.Left, rc.Top + fh, rc.Right, rc.Top + fh);
            grfx.DrawLine(Pens.DarkGray, rc.Left, rc.Top + 2 * fh, rc.Right, rc.Top + 2 * fh);
            grfx.DrawLine(Pens.DarkGray, rc.Left + fw, rc.Top, rc.Left + fw, rc.Bottom);
            grfx.DrawLine(Pens.DarkGray, rc.Left + 2 * fw, rc.Top, rc.Left + 2 * fw, rc.Bottom);
            grfx.DrawRectangle(Pens.DarkGray, Rectangle.Round(rc));
            //
            for (int ii = 0; ii < 3; ii++) {
                // Labels are centered in each cell with TextBasis.M; index ii*3+j uses the same
                // row-major order as iSel.
                float yy = rc.Top + fh / 2 + ii * fh;
                for (int j = 0; j < 3; j++) {
                    float xx = rc.Left + fw / 2 + fw * j;
                    Auxi_Drawing.Text(
                        grfx, strMarkNames[ii * 3 + j], fntSelected,
                        0, ForeColor, new PointF(xx, yy),
                        TextBasis.M
                    );
                }
            }
        }
        /// <summary>
        /// Needed after DefaultView, since the mover would otherwise still hold the replaced
        /// objects. Every call inserts at position 0, so later calls place their objects ahead of
        /// earlier ones.
        /// </summary>
        private void RenewMover() {
            mover.Clear();
            //
            btnLogo.IntoMover(mover, 0);
            mover.Insert(0, info);
            rcAnchor.IntoMover(mover, 0);
            btnFont.IntoMover(mover, 0);
            btnClr.IntoMover(mover, 0);
            //
            if (bAfterInit) {
                Invalidate();
            }
        }
        //
        private void OnPaint(object sender, PaintEventArgs e) {
            Graphics grfx = e.Graphics;
            //
            btnLogo.Draw(grfx);
            //
            info.Draw(grfx);
            rcAnchor.Draw(grfx);
            btnFont.Draw(grfx);
            btnClr.Draw(grfx);
        }
        //
        private void OnMouseDown(object sender, MouseEventArgs e) {
            // Stored for the click test in OnMouseUp and for placing the context menu.
            ptMouse_Down = e.Location;
            //
            if (mover.Catch(e.Location, e.Button)) {
                if (e.Button == MouseButtons.Left) {
                    GraphicalObject drw = mover.CaughtSource;
                    int iNode = mover.CaughtNode;
                    if (drw is Info_Resizable) {
                        info.Press(e.Location, e.Button, iNode);
                    } else if (drw is Button_GR) {
                        //
                        (drw as Button_GR).Press(e.Location, iNode);
                        Invalidate();
                        //
                    } else if (drw is Rectangle_SizeRange_Commented) {
                        rcAnchor.Press(e.Location, iNode);
                    }
                }
            }
            // Cleared on every press, so a menu appears only when OnMouseUp assigns it again;
            // assigning it raises ContextMenuStripChanged, which shows it.
            this.ContextMenuStrip = null; // Look for OnContextMenuChanged
        }

        private void OnMouseUp(object sender, MouseEventArgs e) {
            ptMouse_Up = e.Location;
            double dis = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
            //
            if (mover.Release(out int iRel, out int nRel)) {
                GraphicalObject objSrc = mover.ReleasedSource;
                long lID = objSrc.ID;
                if (e.Button == MouseButtons.Left) {
                    // A click counts only on the button body with at most 3 pixels of travel; a
                    // longer drag just leaves the button moved. The pressed state is reset either
                    // way.
                    if (objSrc is Button_GR && nRel == Button_GR.Node_Body
                        && dis <= 3) {
                        if (lID == btnFont.ID) {
                            ChangeFont();
                        } else if (lID == btnClr.ID) {
                            ChangeColor();
                        } else if (lID == btnLogo.ID) {
                            ShowAboutLibrary();
                        }
                        (objSrc as Button_GR).Pressed = false;
                        RenewMover();
                        return;
                    } else if (objSrc is Rectangle_SizeRange_Commented
                        && dis <= 3) {
                        // Maps the release point to a cell. With the area's top at 50 and height
                        // 90, fh is 30, and a release at Y 95 gives floor(45 / 30) = 1. The clamps
                        // keep points on or just beyond the border in rows and columns 0 to 2.
                        RectangleF rc = rcAnchor.MainElementArea;
                        float fw = rc.Width / 3;
                        float fh = rc.Height / 3;
                        int iRow = Math.Min(Math.Max(
                            0, Convert.ToInt32(Math.Floor((ptMouse_Up.Y - rc.Top) / fh))), 2);
                        int iCol = Math.Min(Math.Max(
                            0, Convert.ToInt32(Math.Floor((ptMouse_Up.X - rc.Left) / fw))), 2);
                        iSel = iRow * 3 + iCol;
                        iSel = Math.Min(Math.Max(0, iSel), 8);
                        this.Invalidate();
                        // Written straight to the source comment; unlike font and color, this path
                        // does not raise Changed.
                        cmntSrc.TextBasis = (TextBasis)iSel;
                        return;
                    }
                }
            } else if (e.Button == MouseButtons.Right && dis <= 3) {
                this.ContextMenuStrip = menuOnEmpty;
            }
        }
        private void UpdateSourceForm() {
            if (m != null) {
                m(this, new EventArgs());
            }
        }
        //
        private void OnMouseMove(object sender, MouseEventArgs e) {
            // Move returns true while an object is being moved; the form is then repainted.
            if (mover.Move(e.Location)) {
                Invalidate();
            }
        }
        //
        private void OnMouseDoubleClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                // A double click on the info panel opens its editor at the screen point, with
                // ParamsChanged as the callback that repaints.
                if (mover.Release()) {
                    GraphicalObject obj = mover.ReleasedSource;
                    if (obj is Info_Resizable) {
                        info.Modify(ParamsChanged, this.PointToScreen(e.Location));
                        return;
                    }
                }
            } else {
                this.ContextMenuStrip = null; // Look for OnContextMenuChanged
            }
        }
        /// <summary>
        /// The menu opens at the press point converted to screen coordinates.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e) {
            if (ContextMenuStrip != null) {
                ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
            }
        }
        private void ParamsChanged(object sender, EventArgs ea) {
            Invalidate();
        }
        /// <summary>
        /// The dialog starts with the comment's current font. OK writes to the source at once and
        /// raises Changed; Cancel leaves it untouched.
        /// </summary>
        private void ChangeFont() {
            FontDialog fntdlg = new FontDialog();
            fntdlg.Font = cmntSrc.Font;
            //
            if (fntdlg.ShowDialog() == DialogResult.OK) {
                cmntSrc.Font = fntdlg.Font;
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// Same pattern as ChangeFont, for the comment's color.
        /// </summary>
        private void ChangeColor() {
            ColorDialog clrdlg = new ColorDialog();
            clrdlg.Color = cmntSrc.Color;
            //
            if (clrdlg.ShowDialog() == DialogResult.OK) {
                cmntSrc.Color = clrdlg.Color;
                UpdateSourceForm();
            }
        }
        private void ShowAboutLibrary() {
            Form_AboutLibrary dlg = new Form_AboutLibrary(
                this.PointToScreen(
                    Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
            dlg.ShowDialog();
        }

        /// <summary>
        /// Changes only the form's own font, which the grid caption and labels use, not the
        /// comment's font.
        /// </summary>
        private void Click_miFont(object sender, EventArgs e) {
            FontDialog fd = new FontDialog();
            fd.Font = fntSelected;
            if (fd.ShowDialog() == DialogResult.OK) {
                rcAnchor.Comment.Font = fntSelected = fd.Font;
                Invalidate();
            }
        }

        /// <summary>
        /// Rebuilds with the current fntSelected; RenewMover then swaps the new objects into the
        /// mover. The logo is kept as it is.
        /// </summary>
        private void Click_miDefaultView(object sender, EventArgs e) {
            DefaultView();
            RenewMover();
        }

        /// <summary>
        /// Writes a six-entry record (version, client width, client height, font name, size in
        /// points, style as an integer), then each object writes under its own name. Any exception
        /// is swallowed, and the key is closed in finally.
        /// </summary>
        private void SaveIntoRegistry() {
            string path = Auxi_DLL_Internal.PathDefinedByExecutable();
            //
            path += strAddRegKey;
            RegistryKey rKey = null;
            try {
                rKey = Registry.CurrentUser.CreateSubKey(path);
                if (rKey != null) {
                    //
                    rKey.SetValue(nameMain, new string[]{ 
                        m_version.ToString(),
                        ClientSize.Width.ToString(),
                        ClientSize.Height.ToString(),
                        fntSelected.Name,
                        fntSelected.SizeInPoints.ToString(),
                        ((int)fntSelected.Style).ToString()
                    }, RegistryValueKind.MultiString);
                    info.IntoRegistry(rKey, "Info");
                    btnFont.IntoRegistry(rKey, "btnFont");
                    btnClr.IntoRegistry(rKey, "btnClr");
                    rcAnchor.IntoRegistry(rKey, "rcAnchor");
                    //                    
                }
                //
            } catch {
                ; // Ignore errors in saving into regitsry
            } finally {
                if (rKey != null) {
                    rKey.Close();
                }
            }
        }
        /// <summary>
        /// Accepts only a six-entry record whose first entry is 707; size is read from entry 1 on
        /// and the font from entry 3 on. If any piece comes back null, bRestored stays false and
        /// OnLoad falls back to DefaultView, which rebuilds everything and resets ClientSize.
        /// Exceptions from parsing or the cast are swallowed.
        /// </summary>
        private void RestoreFromRegistry() {
            string path = Auxi_DLL_Internal.PathDefinedByExecutable();
            //
            path += strAddRegKey;
            RegistryKey rKey = null;
            try {
                rKey = Registry.CurrentUser.OpenSubKey(path);
                if (rKey != null) {
                    //
                    string[] str = (string[])rKey.GetValue(nameMain);
                    if (str != null) {
                        //
                        if (str.Length == 6
                            && Convert.ToInt32(str[0]) == 707) {
                            //
                            ClientSize = Auxi_Convert.ToSize(str, 1);
                            //
                            fntSelected = Auxi_Convert.ToFont(str, 3);
                            //
                            info = Info_Resizable.FromRegistry(this, mover, rKey, "Info");
                            btnFont = Button_Drawing.FromRegistry(
                                this, mover, rKey, "btnFont",
                                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Letters));
                            btnClr = Button_Drawing.FromRegistry(
                                this, mover, rKey, "btnClr",
                                new Delegate_DrawInRect(Auxi_Drawing.ButtonTop_Rainbow));
                            rcAnchor = Rectangle_SizeRange_Commented.FromRegistry(
                                this, mover, rKey, "rcAnchor",
                                new Delegate_Draw(Fill_rcAnchor)
                            );
                            if (fntSelected == null || info == null
                                || btnFont == null || btnClr == null
                                || rcAnchor == null) {
                                return;
                            }
                            //
                            bRestored = true; // No reading errors found                                
                        }
                    }
                }
            } catch {
                ; // Ignore errors in reading registry
            } finally {
                if (rKey != null) {
                    rKey.Close();
                }
            }
        }

        #region Autogenerated
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Not attached permanently; OnMouseUp assigns it to ContextMenuStrip only for a right
        /// click on an empty place.
        /// </summary>
        private ContextMenuStrip menuOnEmpty;
        private ToolStripMenuItem miFont;
        private ToolStripMenuItem miDefaultView;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.miDefaultView});
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(146, 70);
            // 
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size(145, 22);
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler(this.Click_miFont);
            // 
            // miDefaultView
            // 
            this.miDefaultView.Name = "miDefaultView";
            this.miDefaultView.Size = new System.Drawing.Size(145, 22);
            this.miDefaultView.Text = "Default view";
            this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);
            // 
            // Form_Tuning_Comment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 345);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_Comment";
            this.ShowIcon = false;
            this.Text = "Comment tuning";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnEmpty.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

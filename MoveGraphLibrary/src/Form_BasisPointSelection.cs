/*
 * Shows a dialog for picking one of nine text bases from a 3x3 grid inside a movable, resizable
 * rectangle, with an OK button to confirm. The constructor stores the starting mouse point and the
 * current basis index. OnLoad restores the size, font and both elements from the current user's
 * registry, or builds the default layout, then registers both elements with the mover. The mouse
 * handlers pass presses to the mover, pick a cell or close with OK on a short left click, and
 * choose a context menu on a right click. Closing the form writes the layout back to the registry.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    public class Form_BasisPointSelection : Form {
        private const string strAddRegKey = "Form_BasisPointSelection";
        private const string nameMain = "Main";
        /// <summary>
        /// Saved as the first registry entry; a restore accepts saved data only when that entry
        /// equals this value, so changing it discards older saved layouts.
        /// </summary>
        private int m_version = 812;
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip menuOnRect;
        private ToolStripMenuItem miFont_Rect;
        private ContextMenuStrip menuOnButton;
        private ToolStripMenuItem miModify_Button;
        private ContextMenuStrip menuOnEmpty;
        private ToolStripMenuItem miFont;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miDefaultView;
        private System.Drawing.Point ptMouseInit;
        private Mover mover;
        private System.Drawing.Point ptMouse_Down;
        private System.Drawing.Point ptMouse_Up;
        private Button_Text btnOK;
        private Rectangle_SizeRange_Commented rcBasis;
        /// <summary>
        /// Selected cell index from 0 to 8 in row-major order (row = iSel / 3, column = iSel % 3),
        /// cast to and from TextBasis at the boundaries.
        /// </summary>
        private int iSel;
        private Font fntRect;
        private string[] strMarkNames;
        /// <summary>
        /// Stays false until OnLoad finishes, so RenewMover does not repaint during the first
        /// setup.
        /// </summary>
        private bool bAfterInit;
        /// <summary>
        /// Set only when the font, rectangle and button were all read back; otherwise OnLoad falls
        /// back to DefaultView.
        /// </summary>
        private bool bRestored;
        private SolidBrush brushBasis = new SolidBrush(Color.Lime);

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.menuOnRect = new ContextMenuStrip(this.components);
            this.miFont_Rect = new ToolStripMenuItem();
            this.menuOnButton = new ContextMenuStrip(this.components);
            this.miModify_Button = new ToolStripMenuItem();
            this.menuOnEmpty = new ContextMenuStrip(this.components);
            this.miFont = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.miDefaultView = new ToolStripMenuItem();
            this.menuOnRect.SuspendLayout();
            this.menuOnButton.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnRect
            // 
            this.menuOnRect.Items.AddRange(new ToolStripItem[] { this.miFont_Rect });
            this.menuOnRect.Name = "menuOnRect";
            this.menuOnRect.ShowImageMargin = false;
            this.menuOnRect.Size = new System.Drawing.Size(111, 26);
            // 
            // miFont_Rect
            // 
            this.miFont_Rect.Name = "miFont_Rect";
            this.miFont_Rect.Size = new System.Drawing.Size(110, 22);
            this.miFont_Rect.Text = "Font...";
            this.miFont_Rect.Click += new System.EventHandler(this.Click_miFont_Rect);
            // 
            // menuOnButton
            // 
            this.menuOnButton.Items.AddRange(new ToolStripItem[] { this.miModify_Button });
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
            this.menuOnEmpty.Items.AddRange(new ToolStripItem[] { this.miFont, this.toolStripSeparator1, this.miDefaultView });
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
            // Form_BasisPointSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 399);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = strAddRegKey;
            this.ShowIcon = false;
            this.Text = "Select text basis";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnRect.ResumeLayout(false);
            this.menuOnButton.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public Form_BasisPointSelection(System.Drawing.Point ptMouseScreen, TextBasis basis_txt) {
            InitializeComponent();
            ptMouseInit = ptMouseScreen;
            iSel = (int)basis_txt;
            mover = new Mover(this);
            fntRect = this.Font;
            // Cell labels are taken in enum declaration order; Fill_rcBasis reads indices 0 to 8
            // in the same r * 3 + c order as iSel.
            strMarkNames = Enum.GetNames(typeof(TextBasis));
        }

        private void OnLoad(object sender, EventArgs e) {
            // Order matters: restore first, build defaults only if that failed, and only then
            // RenewMover, which needs rcBasis and btnOK to exist.
            RestoreFromRegistry();
            if (!bRestored) {
                DefaultView();
            }
            RenewMover();
            bAfterInit = true;
            Location = Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 2);
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e) {
            SaveIntoRegistry();
        }

        private void DefaultView() {
            if (fntRect == null) {
                fntRect = this.Font;
            }
            // With d = 20 the rectangle is 240x120 at (20,20), bottom 140; the button sits at y
            // 170, bottom 200; the client size becomes (260 + 20, 200 + 20) = 280x220.
            int d = 20;
            rcBasis = new Rectangle_SizeRange_Commented(this, mover, new RectangleF((float)d, (float)d, 240f, 120f),
                new RectRange(60f, 400f, 60f, 400f), new Delegate_Draw(Fill_rcBasis));
            btnOK = new Button_Text(this, mover, new RectangleF(100f, rcBasis.Bottom + 30f, 100f, 30f), "OK");
            ClientSize = Size.Round(new SizeF(rcBasis.Right + d, btnOK.Bottom + d));
        }

        private void Fill_rcBasis(Graphics grfx) {
            // For example, iSel 5 gives row 1, column 2, the right cell of the middle row.
            int row = iSel / 3, column = iSel % 3;
            RectangleF rcg = rcBasis.MainElementArea;
            float width = rcg.Width / 3f, height = rcg.Height / 3f;

            // Clears the area first, then fills the highlight, and draws the grid lines last so
            // they stay visible over the highlight.
            grfx.FillRectangle(new SolidBrush(BackColor), rcg);
            grfx.FillRectangle(brushBasis, rcg.Left + column * width, rcg.Top + row * height, width, height);
            grfx.DrawLine(Pens.DarkGray, rcg.Left, rcg.Top + height, rcg.Right, rcg.Top + height);
            grfx.DrawLine(Pens.DarkGray, rcg.Left, rcg.Top + 2f * height, rcg.Right, rcg.Top + 2f * height);
            grfx.DrawLine(Pens.DarkGray, rcg.Left + width, rcg.Top, rcg.Left + width, rcg.Bottom);
            grfx.DrawLine(Pens.DarkGray, rcg.Left + 2f * width, rcg.Top, rcg.Left + 2f * width, rcg.Bottom);
            grfx.DrawRectangle(Pens.DarkGray, Rectangle.Round(rcg));
            {
                float x, y;
                for (int r = 0; r < 3; r++) {
                    y = rcg.Top + height / 2f + r * height;
                    for (int c = 0; c < 3; c++) {
                        x = rcg.Left + width / 2f + width * c;
                        // Each label is centred on its cell centre by using the M basis.
                        Auxi_Drawing.Text(grfx, strMarkNames[r * 3 + c], fntRect, 0.0, ForeColor, new PointF(x, y), TextBasis.M);
                    }
                }
            }
        }

        private void RenewMover() {
            // Clears and re-registers both elements; this is required whenever rcBasis or btnOK is
            // replaced, otherwise the mover keeps working with the old objects.
            mover.Clear();
            rcBasis.IntoMover(mover, 0);
            btnOK.IntoMover(mover, 0);
            if (bAfterInit) {
                Invalidate();
            }
        }

        private void OnPaint(object sender, PaintEventArgs e) {
            Graphics grfx = e.Graphics;
            rcBasis.Draw(grfx);
            btnOK.Draw(grfx);
        }

        private void OnMouseDown(object sender, MouseEventArgs e) {
            ptMouse_Down = e.Location;
            // Only a caught element is pressed, with the node number reported by the mover.
            if (mover.Catch(e.Location, e.Button)) {
                GraphicalObject gr = mover.CaughtSource;
                int n = mover.CaughtNode;
                if (gr is Rectangle_SizeRange_Commented) {
                    rcBasis.Press(e.Location, e.Button, n);
                } else if (gr is Button_GR) {
                    btnOK.Press(e.Location, e.Button, n);
                    Invalidate();
                }
            }
            // Reset on every press, so assigning the same menu again on release still counts as a
            // change and raises OnContextMenuChanged.
            ContextMenuStrip = null;
        }

        private void OnMouseUp(object sender, MouseEventArgs e) {
            ptMouse_Up = e.Location;
            // A release within 3 pixels of the press counts as a click; a longer distance is a
            // drag.
            double dis = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
            int n, s;
            if (mover.Release(out n, out s)) {
                GraphicalObject gr = mover.ReleasedSource;
                if (e.Button == MouseButtons.Left) {
                    if (gr is Button_GR) {
                        // The dialog closes with OK only on a click on the button body; after a
                        // drag the button is still unpressed and re-registered.
                        if (s == Button_GR.Node_Body && dis <= 3.0) {
                            DialogResult = DialogResult.OK;
                        }
                        btnOK.Pressed = false;
                        RenewMover();
                        return;
                    } else if (gr is Rectangle_SizeRange_Commented) {
                        if (dis <= 3.0) {
                            RectangleF rect = rcBasis.MainElementArea;
                            float w = rect.Width / 3f, h = rect.Height / 3f;
                            // Row and column come from flooring the offset and clamping it to
                            // 0..2. For example, with top 20 and height 120, h is 40 and a release
                            // at Y 105 gives floor(85 / 40) = 2, the bottom row; the clamp covers
                            // releases on or past the border.
                            int r = Math.Min(Math.Max(0, Convert.ToInt32(Math.Floor((ptMouse_Up.Y - rect.Top) / h))), 2);
                            int c = Math.Min(Math.Max(0, Convert.ToInt32(Math.Floor((ptMouse_Up.X - rect.Left) / w))), 2);
                            iSel = r * 3 + c;
                            iSel = Math.Min(Math.Max(0, iSel), 8);
                            Invalidate();
                            return;
                        }
                    }
                } else if (e.Button == MouseButtons.Right) {
                    if (dis <= 3.0) {
                        if (gr is Rectangle_SizeRange_Commented) {
                            ContextMenuStrip = menuOnRect;
                            return;
                        } else if (gr is Button_GR) {
                            ContextMenuStrip = menuOnButton;
                            return;
                        }
                    }
                }
            } else {
                // No element was caught, so a right click on empty space opens the general menu.
                if (e.Button == MouseButtons.Right) {
                    if (dis <= 3.0) {
                        ContextMenuStrip = menuOnEmpty;
                        return;
                    }
                }
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e) {
            if (mover.Move(e.Location)) {
                Invalidate();
            }
        }

        private void OnContextMenuChanged(object sender, EventArgs e) {
            // Only a non-null assignment opens a menu, at the mouse-down point; the reset to null
            // in OnMouseDown shows nothing. The button's tuning form is closed first.
            if (ContextMenuStrip != null) {
                btnOK.CloseTuningForm();
                ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
            }
        }

        private void ParamsChanged(object sender, EventArgs ea) {
            Invalidate();
        }

        public TextBasis SelectedBasis {
            get { return (TextBasis)iSel; }
        }

        private void Click_miFont_Rect(object sender, EventArgs e) {
            FontDialog fdlg = new FontDialog();
            fdlg.Font = fntRect;
            if (fdlg.ShowDialog() == DialogResult.OK) {
                fntRect = fdlg.Font;
                Invalidate();
            }
        }

        private void Click_miModify_Button(object sender, EventArgs e) {
            System.Drawing.Point ptComDlg = Point.Round(new PointF(btnOK.Right - 4f, btnOK.Bottom - 3f));
            // Opens the button's tuning near its lower right corner; ParamsChanged repaints the
            // form when its parameters change.
            btnOK.Modify(new EventHandler(this.ParamsChanged), PointToScreen(ptComDlg));
        }

        private void Click_miFont(object sender, EventArgs e) {
            FontDialog fdlg = new FontDialog();
            fdlg.Font = fntRect;
            if (fdlg.ShowDialog() == DialogResult.OK) {
                // Unlike the rectangle's menu, this font goes to both the grid labels and the
                // button.
                btnOK.Font = fntRect = fdlg.Font;
                Invalidate();
            }
        }

        private void Click_miDefaultView(object sender, EventArgs e) {
            // DefaultView creates new elements, so the mover must be refilled.
            DefaultView();
            RenewMover();
        }

        private void SaveIntoRegistry() {
            string regPath = Auxi_DLL_Internal.PathDefinedByExecutable();
            regPath += strAddRegKey;
            RegistryKey regkey = null;
            // Any exception while writing is swallowed, and the key is closed in finally.
            try {
                regkey = Registry.CurrentUser.CreateSubKey(regPath);
                if (regkey != null) {
                    // Six entries in this order: version, width, height, font name, size in
                    // points, style as int. The restore checks for exactly six entries and reads
                    // the size from index 1 and the font from index 3.
                    regkey.SetValue(nameMain, new string[] { m_version.ToString(),
                        ClientSize.Width.ToString(), ClientSize.Height.ToString(),
                        fntRect.Name.ToString(), fntRect.SizeInPoints.ToString(), ((int)fntRect.Style).ToString() },
                        RegistryValueKind.MultiString);
                    rcBasis.IntoRegistry(regkey, "rcBasis");
                    btnOK.IntoRegistry(regkey, "btnOK");
                }
            } catch {
            } finally {
                if (regkey != null) {
                    regkey.Close();
                }
            }
        }

        private void RestoreFromRegistry() {
            string regPath = Auxi_DLL_Internal.PathDefinedByExecutable();
            regPath += strAddRegKey;
            RegistryKey regkey = null;
            try {
                regkey = Registry.CurrentUser.OpenSubKey(regPath);
                if (regkey != null) {
                    string[] strs = (string[])regkey.GetValue(nameMain);
                    // A non-numeric version entry throws here; the catch swallows it and bRestored
                    // stays false.
                    if (strs != null && strs.Length == 6 && Convert.ToInt32(strs[0]) == m_version) {
                        // ClientSize and fntRect are set before the null check, so an early return
                        // still keeps them. DefaultView then rebuilds the elements and the size
                        // but replaces the font only if it is null.
                        ClientSize = Auxi_Convert.ToSize(strs, 1);
                        fntRect = Auxi_Convert.ToFont(strs, 3);
                        rcBasis = Rectangle_SizeRange_Commented.FromRegistry(this, mover, regkey, "rcBasis", new Delegate_Draw(Fill_rcBasis));
                        btnOK = Button_Text.FromRegistry(this, mover, regkey, "btnOK");
                        if (((null == fntRect) || (null == rcBasis)) || (null == btnOK)) {
                            return;
                        }
                        bRestored = true;
                    }
                }
            } catch {
            } finally {
                if (regkey != null) {
                    regkey.Close();
                }
            }
        }
    }
}
